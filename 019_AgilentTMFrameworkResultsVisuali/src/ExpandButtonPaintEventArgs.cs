/*
 * Packages what is needed to paint an expand button: the Graphics and clip rectangle of an
 * existing paint event, the button's bounds, ButtonState and hover flag, plus flags for whether it
 * has a parent and has children. Every value is set once in the constructor and read back through
 * read-only properties.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsVisualization
{
    class ExpandButtonPaintEventArgs : PaintEventArgs
    {
        readonly Rectangle m_bounds;
        readonly ButtonState m_state;
        readonly bool m_hover;

        readonly bool m_hasParent = false;
        readonly bool m_hasChildren = false;

        /// <summary>
        /// The base call reuses e's Graphics and ClipRectangle. The constructor always overwrites
        /// the false field initializers, so the arguments alone decide both flags.
        /// </summary>
        public ExpandButtonPaintEventArgs(PaintEventArgs e, Rectangle bounds, ButtonState state, bool hover,
                                          bool hasParent, bool hasChildren)
            :
                base(e.Graphics, e.ClipRectangle)
        {
            m_hasParent = hasParent;
            m_hasChildren = hasChildren;
            m_bounds = bounds;
            m_state = state;
            m_hover = hover;
        }

        public bool HasParent
        {
            get
            {
                return m_hasParent;
            }
        }

        public bool HasChildren
        {
            get
            {
                return m_hasChildren;
            }
        }

        public Rectangle Bounds
        {
            get
            {
                return m_bounds;
            }
        }

        public ButtonState State
        {
            get
            {
                return m_state;
            }
        }

        public bool Hover
        {
            get
            {
                return m_hover;
            }
        }
    }
}
