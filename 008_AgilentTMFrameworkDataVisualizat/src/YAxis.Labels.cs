using System;
using System.Drawing;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Construction and tick label drawing of the y axis.
	/// </summary>
	public partial class YAxis
	{
		private int m_lastLabelY = int.MaxValue;

		/// <summary>
		/// Creates a y axis; its caption is drawn vertically, left of the plot area.
		/// </summary>
		public YAxis()
		{
			IsAxisX = false;
			Caption.Text = "Y Axis";
			Caption.Vertical = true;
			Caption.Position = ContentAlignment.MiddleLeft;
		}

		/// <summary>
		/// Draws the MinValue label at the bottom and the MaxValue label at the top of the axis,
		/// right-aligned left of the plot area, and keeps their sizes and locations, which the
		/// tick labels are kept clear of.
		/// </summary>
		internal void DrawYMinMaxLabels(Graphics g, GraphBase parent)
		{
			if (!TickLabels.Visible)
				return;
			string minText = GetTickLabelStringForDataValue(MinValue);
			string maxText = GetTickLabelStringForDataValue(MaxValue);
			m_minValueTextSize = g.MeasureString(minText, TickLabels.Font);
			m_maxValueTextSize = g.MeasureString(maxText, TickLabels.Font);
			int right = parent.MarginLeft - TickLabels.Offset;
			m_minValueTextLctn = new Point(right - (int)m_minValueTextSize.Width, parent.MarginTop + parent.PlotArea.Size.Height - (int)m_minValueTextSize.Height);
			m_maxValueTextLctn = new Point(right - (int)m_maxValueTextSize.Width, parent.MarginTop);
			int left = Math.Min(m_minValueTextLctn.X, m_maxValueTextLctn.X);
			parent.YTickLabelssBound = new Rectangle(left, parent.MarginTop, right - left, parent.PlotArea.Size.Height);
			m_lastLabelY = m_minValueTextLctn.Y;
			using (SolidBrush brush = new SolidBrush(TickLabels.Color))
			{
				g.DrawString(minText, TickLabels.Font, brush, m_minValueTextLctn);
				g.DrawString(maxText, TickLabels.Font, brush, m_maxValueTextLctn);
			}
		}

		/// <summary>
		/// Draws the label of tick i (bottom to top) when it falls on the label spacing and fits
		/// between the labels already drawn; a label that would overlap raises the spacing. Returns
		/// true to stop the tick loop, which happens once the labels reach the MaxValue label.
		/// </summary>
		private bool DrawTickLabelsReturnBreak(Graphics g, SolidBrush brush, Pen pen, double yUnit, int yUp, int tickCount, string valueText, string labelText, int i, double htTotal, double maxLabelCount, int minTickCntPerLabel, SizeF textSize, int xLabels, int yLabels)
		{
			// Each pass starts with the spacing from how many label rows fit the plot height.
			if (i == 0)
			{
				this.TickLabels.TicksPerLabelV = (tickCount <= 3) ? 1 : minTickCntPerLabel + 1;
				m_lastLabelY = m_minValueTextLctn.Y;
			}

			if ((i % this.TickLabels.TicksPerLabelV == 0) && (i != 0) && (yUnit != MaxValue) && (yUnit != MinValue))
			{
				string newFormatString = "{0:" + this.TickLabels.ParsedFormat + "}";
				if (this.TickLabels.FormatProvider != null)
					valueText = string.Format(this.TickLabels.FormatProvider, newFormatString, yUnit);
				else
					valueText = string.Format(newFormatString, yUnit);
				labelText = valueText + this.TickLabels.Units;
				textSize = g.MeasureString(labelText, this.TickLabels.Font);

				xLabels = Parent.MarginLeft - this.TickLabels.Offset - (int)textSize.Width;
				yLabels = yUp - (int)(textSize.Height / 2);

				// Past the MaxValue label nothing more fits.
				if (yLabels < m_maxValueTextLctn.Y + m_maxValueTextSize.Height + m_labelMinSpacing)
					return yLabels + textSize.Height < m_maxValueTextLctn.Y;

				if (yLabels + textSize.Height + m_labelMinSpacing > m_lastLabelY)
				{
					this.TickLabels.TicksPerLabelV += 1;
					return false;
				}
				g.DrawString(labelText, this.TickLabels.Font, brush, new RectangleF(new Point(xLabels, yLabels), textSize));
				g.DrawLine(pen, new Point(Parent.MarginLeft - this.TickLabels.Offset + 1, yUp), new Point(Parent.MarginLeft - 1, yUp));
				m_lastLabelY = yLabels;
			}
			return false;
		}
	}
}
