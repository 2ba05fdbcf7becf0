using System;
using System.Drawing;
using System.Resources;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Scaling of the trace data to pixels and the trace's row in the legend.
	/// </summary>
	public abstract partial class Trace
	{
		internal ResourceManager ResMgr
		{
			get
			{
				return Agilent.TMFramework.DataVisualization.ResMgr.ResourceManager;
			}
		}

		/// <summary>
		/// Fills ScaledPointArray with the pixel positions of the first PointCount points, each
		/// axis scaled linearly or logarithmically after its coordinate style.
		/// </summary>
		internal void Scaling(float[] xData, float[] yData, GraphBase parent)
		{
			PrepareScaledPointArray();
			bool xLinear = parent.XAxis.CoordStyle == CoordStyle.Linear;
			bool yLinear = parent.YAxis.CoordStyle == CoordStyle.Linear;
			for (int i = 0; i < PointCount; i++)
			{
				m_scaledPointArray[i] = new Point(
					xLinear ? parent.Scaler.XDataFToPix(xData[i]) : parent.Scaler.XLogDataToPix(xData[i]),
					yLinear ? parent.Scaler.YDataFToPix(yData[i]) : parent.Scaler.YLogDataToPix(yData[i]));
			}
		}

		internal void Scaling(double[] xData, double[] yData, GraphBase parent)
		{
			PrepareScaledPointArray();
			bool xLinear = parent.XAxis.CoordStyle == CoordStyle.Linear;
			bool yLinear = parent.YAxis.CoordStyle == CoordStyle.Linear;
			for (int i = 0; i < PointCount; i++)
			{
				m_scaledPointArray[i] = new Point(
					xLinear ? parent.Scaler.XDataToPix(xData[i]) : parent.Scaler.XLogDataToPix(xData[i]),
					yLinear ? parent.Scaler.YDataToPix(yData[i]) : parent.Scaler.YLogDataToPix(yData[i]));
			}
		}

		private void PrepareScaledPointArray()
		{
			if (m_scaledPointArray == null || m_scaledPointArray.Length != PointCount)
				m_scaledPointArray = new Point[PointCount];
		}

		/// <summary>
		/// Draws this trace's row in the trace legend, a line (and point) sample followed by the
		/// name, below the rows already drawn.
		/// </summary>
		internal void DrawTrcInfo(Graphics g, GraphBase parent)
		{
			if (!Visible)
				return;
			TraceLegend legend = parent.TraceLegend;
			int x = legend.Location.X + 4;
			int y = legend.Location.Y + 2 + (int)(legend.LineCount * legend.LineHeight);
			int yMid = y + (int)(legend.LineHeight / 2);
			using (Pen linePen = new Pen(Line.Color, Line.Thickness))
			{
				linePen.DashStyle = Line.DashStyle;
				if (Line.Visible)
					g.DrawLine(linePen, x, yMid, x + 20, yMid);
			}
			if (Points.Visible)
			{
				using (Pen pointPen = new Pen(Points.Color, Points.LineThickness))
					m_utility.DrawShape(g, pointPen, new Point(x + 10, yMid), Points.Type, Points.Size);
			}
			using (SolidBrush brush = new SolidBrush(legend.FontColor))
				g.DrawString(DisplayName, legend.Font, brush, x + 24, y);
			legend.LineCount++;
		}
	}
}
