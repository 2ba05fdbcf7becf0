/*
 * Holds the horizontal scroll bar settings of a StripChart for property-grid editing under the
 * "Graph" category. The constructor snapshots the scroll bar's location and size and the chart's
 * size. The Location and Size setters write new copies back to HScrollBar, while LargeChange and
 * SmallChange only store the value and invalidate the chart. Value is read directly from the
 * scroll bar each time.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Agilent.TMFramework.DataVisualization
{
	internal class ScrollBarStyle 
	{
		#region Private Members
		/// <summary>
		/// The constructor dereferences this chart, so it must be non-null there; the Parent setter
		/// can later set it to null.
		/// </summary>
		private StripChart m_parent;
		private Size m_size;
		private Point m_location;
		private int m_smallChange;
		private int m_largeChange;
		private int m_parentWidth;
		private int m_parentHeight; 
		#endregion;

		internal ScrollBarStyle(StripChart parent)
		{
			m_parent = parent;
			m_location = parent.HScrollBar.Location;
			m_size = parent.HScrollBar.Size;
			// These match the DefaultValue(10) attributes, so the designer treats an unchanged
			// value as the default.
			m_smallChange = 10;
			m_largeChange = 10;
			// Snapshot taken here; these change only through the ParentWidth and ParentHeight
			// setters.
			m_parentWidth = parent.Size.Width;
			m_parentHeight = parent.Size.Height;
		}

		#region Properties
		[Category("Graph")]
		[Description(" HScrollBar's location.")]
		public Point Location
		{
			get
			{
				return m_location;
			}
			set
			{
				// An equal value returns early, so the scroll bar is not written again.
				if (m_location == value)
				{
					return;
				}
				m_location = value;

				if (m_parent != null)
				{
					m_parent.HScrollBar.Location = new Point(m_location.X, m_location.Y);
				}
			}
		}

		[Category("Graph")]
		[Description(" HScrollBar's Size.")]
		public Size Size
		{
			get
			{
				return m_size;
			}
			set
			{
				if (m_size == value)
				{
					return;
				}
				m_size = value;

				if (m_parent != null)
				{
					m_parent.HScrollBar.Size = new Size(m_size.Width, m_size.Height);
				}
			}
		}

		[Category("Graph")]
		[DefaultValue(10)]
		[Description(" The value to be added to or subtracted from the Value property when the scroll box is moved a large distance")]
		public int LargeChange
		{
			get
			{
				return m_largeChange;
			}
			set
			{
				if (m_largeChange == value)
				{
					return;
				}
				// The value is only stored; this setter does not pass it to HScrollBar, it just
				// requests a repaint of the chart.
				m_largeChange = value;
				if (Parent != null)
				{
					Parent.Invalidate();
				}
			}
		}

		[Category("Graph")]
		[DefaultValue(10)]
		[Description(" The value to be added to or subtracted from the Value property when the scroll box is moved a small distance")]
		public int SmallChange
		{
			get
			{
				return m_smallChange;
			}
			set
			{
				if (m_smallChange == value)
				{
					return;
				}
				m_smallChange = value;
				if (Parent != null)
				{
					Parent.Invalidate();
				}
			}
		}

		public int Value
		{
			get
			{
				// Returns -1 when no chart is attached, since otherwise the value comes from the
				// chart's scroll bar.
				if (Parent == null)
				{
					return -1;
				}
				return Parent.HScrollBar.Value;
			}
		}

		internal StripChart Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
                m_parent = value;
			} 
		}

		internal int ParentWidth
		{
			get
			{
				return m_parentWidth;
			}
			set
			{
				m_parentWidth = value;
			}
		}

		internal int ParentHeight
		{
			get
			{
				return m_parentHeight;
			}
			set
			{
				m_parentHeight = value;
			}
		}
		#endregion Properties
	}
}
