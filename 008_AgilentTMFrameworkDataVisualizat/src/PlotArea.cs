using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.DataVisualization
{
	#region PlotArea class

    /// <summary>
    /// A class used to paint plot area as well as to
    /// provide a facility to configure its appearances.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class PlotArea
	{
		#region Private members
		private GraphBase m_parent;
		private Color m_plotAreaColor;
		/// <summary>
		/// When set, this brush takes precedence over BackColor and is owned by the caller, so it
		/// is not disposed here.
		/// </summary>
		private Brush m_plotAreaBrush;
		private Point m_location;
		private Size m_size;
		private Line m_border;
		private Rectangle m_plotAreaBound;
        private Rectangle m_scalingBound;
		private int m_width;
		private int m_height;

		/// <summary>
		/// State recorded when tick spacing was first changed externally, kept as a size and
		/// spacing pair per axis.
		/// </summary>
		private int m_sizeWAtInitTickSpaceChangeByOut;
		private int m_sizeHAtInitTickSpaceChangeByOut;
		private double m_xSpaceAtInitTickSpaceChangeByOut;
		private double m_ySpaceAtInitTickSpaceChangeByOut;

		private bool m_isInitXTickSpaceChangeByOut;
		private bool m_isInitYTickSpaceChangeByOut;
		#endregion

		public PlotArea()
		{
			m_plotAreaColor = Color.Black;
			m_border = new Line();
		}

		#region Properties

		#region BackColor
		/// <summary>
		/// The background color of the PlotArea.
		/// </summary>
		[Description("The background color of the PlotArea."),
		DefaultValue(typeof(Color),"Black"),
		NotifyParentProperty(true)]
		public Color BackColor
		{
			get
			{
				return m_plotAreaColor;
			}
			set
			{
				if(m_plotAreaColor == value)
					return;
				m_plotAreaColor = value;
				if(m_parent != null)
					m_parent.Invalidate();
			}
		}
		#endregion

		#region Border
		/// <summary>
		/// Specifies the line drawing style at the border of PlotArea.
		/// </summary>
		[Description("Specifies the line drawing style at the border of PlotArea.")]
		public Line Border
		{
			get
			{
				return m_border;
			}
			set
			{
				if(m_border == value)
					return;
				m_border = value;
				if(Parent != null)
					Parent.Invalidate();
			}
		}

		#endregion

		#region Location

		/// <summary>
		/// Gets the location of the upper left hand corner of the PlotArea.
		/// </summary>
		[Description("Gets the location of the upper left hand corner of the PlotArea.")]
		public Point Location
		{
			get
			{
				return LocationD;
			}
		}

		#endregion

		#region Size
		/// <summary>
		/// Gets the size of the PlotArea.
		/// </summary>
		[Description("Gets the size of the PlotArea.")]
		public Size Size
		{
			get
			{
				return SizeD;
			}
		}

		#endregion

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)]
		public Brush BackgroundBrush
		{
			get
			{
				return m_plotAreaBrush;
			}
			set
			{
				if (m_plotAreaBrush == value)
					return;
				m_plotAreaBrush = value;
				if (m_parent != null)
					m_parent.Invalidate();
			}
		}

		#endregion

		#region ToString()

		/// <summary>
		/// Overrides the ToString() method and prints out describing PlotArea properties.
		/// </summary>
		/// <returns>Descrides the  PlotArea object.</returns>
		public override string ToString()
		{
			return String.Format("BackColor={0}", BackColor);
		}

		#endregion

		#region Internal Properties

		internal GraphBase Parent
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

		internal Rectangle Bound
		{
			get
			{
				return m_plotAreaBound;
			}
			set
			{
				m_plotAreaBound = value;
			}
		}

        internal Rectangle ScalingBound
        {
            get
            {
                return m_scalingBound;
            }
            set
            {
                m_scalingBound = value;
            }
        }


		internal int ParentWidth
		{
			get
			{
				return m_width;
			}
			set
			{
				m_width = value;
			}
		}

		internal int ParentHeight
		{
			get
			{
				return m_height;
			}
			set
			{
				m_height = value;
			}
		}
		internal Size SizeD
		{
			get
			{
				return m_size;
			}
			set
			{
				m_size = value;
				UpdateBounds();
			}
		}

		internal Point LocationD
		{
			get
			{
				return m_location;
            }
			set
			{
				m_location = value;
				UpdateBounds();
			}
        }

		/// <summary>
		/// Bound is the whole plot area; ScalingBound is the part inside the graticule, where the
		/// scaler maps data and traces are clipped.
		/// </summary>
		private void UpdateBounds()
		{
			int t = (m_parent != null && m_parent.Graticule != null) ? (int)m_parent.Graticule.Thickness : 1;
			m_plotAreaBound = new Rectangle(m_location, m_size);
			m_scalingBound = new Rectangle(m_location.X + t, m_location.Y + t, m_size.Width - 2 * t, m_size.Height - 2 * t);
		}

		#endregion

		#region DrawPlotAreaBackGround Method


		/// <summary>
		/// This method draw a background for PlotArea
		/// </summary>
		internal void DrawPlotAreaBackground(Graphics g, GraphBase parent)
		{
		 
			Brush bgBrush;
			if(m_plotAreaBrush != null)
			{
				bgBrush = m_plotAreaBrush;
			}
			else
			{
				// A temporary brush is created only when no custom brush is set; the finally block
				// disposes only this temporary one.
				bgBrush = new SolidBrush(BackColor);
			}

			Pen drawPen = new Pen(Border.Color, Border.Thickness);
			// Outset alignment draws the border outside the rectangle so that it does not cover
			// the filled interior.
			drawPen.Alignment = PenAlignment.Outset;
			
			
			Pen slicePen = new Pen(Color.Silver);

			try
			{
                // The fill is inset by the graticule thickness on every side. For example, with a
                // thickness of 2, a 300x200 area at (10,10) fills 296x196 at (12,12).
                g.FillRectangle(bgBrush, new Rectangle(
                    new Point(Location.X + (int)Parent.Graticule.Thickness, Location.Y + (int)Parent.Graticule.Thickness),
                    new Size(Size.Width - (int)(2 * Parent.Graticule.Thickness), 
                             Size.Height - (int)(2 * Parent.Graticule.Thickness))));

                if (Border.Visible)
                {
                    // The width and height are reduced by 1 because DrawRectangle spans width+1 by
                    // height+1 pixels.
                    g.DrawRectangle(drawPen, new Rectangle(
                        new Point(Location.X, Location.Y),
                        new Size(Size.Width-1, Size.Height-1)));
                }
			}
			finally
			{
				if(bgBrush != null && m_plotAreaBrush == null)
					bgBrush.Dispose();
				if(slicePen != null)
					slicePen.Dispose();
				if(drawPen != null)
					drawPen.Dispose();
			}
		}
		#endregion
 
		#endregion
	}
}
