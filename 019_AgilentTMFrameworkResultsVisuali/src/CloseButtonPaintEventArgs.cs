/*
 * Packages what is needed to paint a close button: the Graphics and clip rectangle of an existing
 * paint event plus the button's bounds, ButtonState and hover flag, all fixed at construction and
 * read-only.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsVisualization
{
    class CloseButtonPaintEventArgs : PaintEventArgs
    {
        readonly Rectangle m_bounds;
        readonly ButtonState m_state;
        readonly bool m_hover;

        /// <summary>
        /// Passes on e's Graphics and ClipRectangle, so drawing lands on the same surface and clip
        /// area as the original paint event.
        /// </summary>
        public CloseButtonPaintEventArgs(PaintEventArgs e, Rectangle bounds, ButtonState state, bool hover)
            :
                base(e.Graphics, e.ClipRectangle)
        {
            m_bounds = bounds;
            m_state = state;
            m_hover = hover;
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
