using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Properties used to display the trace legend.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TraceLegend : InformationDisplay
	{
		/// <summary>
		/// Constructs a new TraceLegend object with default property settings.
		/// </summary>
		public TraceLegend()
		{
			Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular);
			FontColor = Color.Black;
			BackColor = SystemColors.ControlLight;
			SideOfPlotArea = AnchorStyles.Left;
			Visible = false;
		}

		/// <summary>
		/// Constructs a new TraceLegend object.
		/// </summary>
		/// <param name="color">the legend background color</param>
		/// <param name="fontColor">trace legend text color</param>
		/// <param name="font">trace legend text font</param>
		/// <param name="point">upper left point of the trace legend</param>
		/// <param name="size">the trace legend size</param>
		/// <param name="visible">a flag specifying whether the legend is visible</param>
		/// <param name="border">the border line to surround the trace legend</param>
		public TraceLegend(Color color, Color fontColor, Font font, Point point, Size size, bool visible, Line border)
		{
			BackColor = color;
			FontColor = fontColor;
			Font = font;
			Visible = visible;
			SideOfPlotArea = AnchorStyles.Left;

			Location = new Point(point.X, point.Y);
			Size = new Size(size.Width, size.Height);

			Border = border;			
		}


		/// <summary>
		/// Gets or sets a value indicating whether the trace legend is visible.
		/// </summary>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		public override bool Visible
		{
			get { return base.Visible; }
			set
			{
				int xMove = 0;
				if (base.Visible != value)
				{
					base.Visible = value;

					if (Parent != null && SideOfPlotArea == AnchorStyles.Left)
					{
						// change trace legend visibility
						if (base.Visible)
						{
							// trace legend to show 
							// determine y axis caption position
							if (!Parent.YAxis.Caption.IsVertical)
							{
								if (Parent.YAxis.Caption.Position == ContentAlignment.MiddleLeft)
								{
									Parent.YAxis.Caption.Position = ContentAlignment.TopLeft;
								}
								// xMove tops the left margin up to 78. Example: margin 50 gives
								// xMove 28, new margin 50 + 70 + 28 = 148.
								xMove = (78 - Parent.MarginLeft);
								Parent.MarginLeft = Parent.MarginLeft + 70 + xMove;
							}
							else
							{
								xMove = 78 - Parent.MarginLeft;
								// With a vertical caption the margin ends at 156 for any starting
								// value, 8 more than with a horizontal caption.
								Parent.MarginLeft = Parent.MarginLeft + 78 + xMove;
							}
						}
						else
						{
							// trace legend to hide 
							if (Parent.MarginLeft >= 148)
							{
								Parent.MarginLeft = Parent.MarginLeft - 70;
							}
						}
						Parent.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Returns a string representation of the trace legend based on the current settings.
		/// </summary>
		/// <returns>String containing representative string values</returns>
		public override string ToString()
		{
			return string.Format("Visible={0}", Visible);
		}
		internal void DrawTraceLegend(Graphics g, GraphBase parent)
		{
			SolidBrush backBrush = new SolidBrush(BackColor);
			SolidBrush foreBrush = new SolidBrush(FontColor);
			// Brushes and pen are GDI objects and are disposed in the finally block even when
			// drawing throws.
			Pen penTraceLegend = new Pen(Border.Color, Border.Thickness);
			penTraceLegend.DashStyle = Border.DashStyle;

			try
			{
				string title = "Trace Legend";

				g.FillRectangle(backBrush, parent.TraceLegend.Bound);
				if (Border.Visible) g.DrawRectangle(penTraceLegend, parent.TraceLegend.Bound);
				// LineCount is reset and LineHeight measured from the title on every draw.
				this.LineCount = 0;

				SizeF sz = g.MeasureString(title, this.Font);
				this.LineHeight = sz.Height;

			}
			finally
			{
				if (backBrush != null) backBrush.Dispose();
				if (foreBrush != null) foreBrush.Dispose();
				if (penTraceLegend != null) penTraceLegend.Dispose();
			}
		}
	}
}
