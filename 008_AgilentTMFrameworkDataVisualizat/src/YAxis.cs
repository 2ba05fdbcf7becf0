/*
 * Draws the vertical axis of a 2D graph: the axis line at the pixel column of its X intercept,
 * major and minor ticks, and tick labels. DrawAxisY is the entry point. It recomputes the pixel
 * range and the intercept column (m_gXInterceptPix), which every tick method then reads, so it
 * must run before them. DrawYMajorTicks picks the linear or log path by CoordStyle. The linear
 * path steps data values aligned to the X axis's YIntercept, while the log path takes its values
 * from Graticule and places labels so they do not overlap. Setting XIntercept or XInterceptPix
 * invalidates the parent graph so it redraws.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Defines an vertical axis that defines the Y range of a 2D graph.
	/// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectConverter)),
    ]
    public partial class YAxis : Axis
	{
		#region Variables
		/// <summary>
		/// Data value, in X axis units, of the column where this axis line is drawn.
		/// </summary>
		private double m_xIntercept = 0;
		private int m_xInterceptPix = 0;
		/// <summary>
		/// Pixel column of XIntercept, recomputed on each DrawAxisY call and shared by all tick
		/// drawing methods.
		/// </summary>
		private int m_gXInterceptPix = 0;

		/// <summary>
		/// The log label pass turns the min and max label sizes and locations into its first two
		/// exclusion rectangles.
		/// </summary>
		private SizeF m_maxValueTextSize = new SizeF(0,0);
		private Point m_maxValueTextLctn = new Point(0, 0);
		private SizeF m_minValueTextSize = new SizeF(0,0);
		private Point m_minValueTextLctn = new Point(0, 0);
		private SizeF m_1stLabelTextSize = new SizeF(0,0);
		private Point m_1stLabelTextLctn = new Point(0, 0);
		#endregion
		#region Properties
		/// <summary>
		/// Where the Y axis intercepts the X axis.
		/// </summary>
		/// <value>
		/// The default settings is 0.
		/// </value>
		[DefaultValue((double) 0), 
        Description("Where the Y axis intercepts the X axis."),
        ]
		public double XIntercept
		{
			get
			{
				return m_xIntercept;
			}
			set
			{
				// Skipping equal values avoids invalidating, and so repainting, the parent when
				// nothing changed.
				if (m_xIntercept==value)
				{
					return;
				}
				m_xIntercept = value;
				if (Parent != null)
				{
					Parent.Invalidate();
				}
			}
		}
		/// <summary>
		/// Unlike XIntercept, this setter invalidates the parent even when the value is unchanged.
		/// </summary>
		internal int XInterceptPix{get{return m_xInterceptPix;}set{m_xInterceptPix = value; if (Parent != null){Parent.Invalidate();}}}
		internal int XInterceptPixDerived
		{
            get { return XInterceptPix; }
		}
		#endregion

		#region Drawing
		/// <summary>
		/// Recomputes MinPix and MaxPix so size changes are picked up. The check below resets
		/// XIntercept to MinValue when its magnitude exceeds 1000 times the Y range, e.g. a range
		/// of 0 to 10 with XIntercept 20000 gives 2000 &gt; 1000. That reset goes through the
		/// property and so also invalidates the parent.
		/// </summary>
		internal void DrawAxisY(Graphics g, GraphBase parent)
		{
			MinPix = GetMinPix(parent);
			MaxPix = GetMaxPix(parent);

			// XIntercept should be at a valid Y value (no waiting for scaling to sort that out). 
			// Since there is a chance that the XIntercept value may be far off, I have hard coded 
			// a "sanity check" to reset the XIntercept value if the values are more than a magnitude off.
			if (Math.Abs(XIntercept) / (MaxValue - MinValue) > 1000)
				XIntercept = MinValue;

			// Figure out where the XIntercept is at a pixel level
			if(parent.XAxis.CoordStyle == CoordStyle.Log)
				m_gXInterceptPix = parent.Scaler.XLogDataToPix(XIntercept);
			else
				m_gXInterceptPix = parent.Scaler.XDataToPix(XIntercept);

            // Draw the major ticks
			if(Visible)
			{
				// Both pens are owned here and disposed in the finally block, so the tick methods
				// that receive them must not dispose them.
				Pen axisPen = new Pen(Color,Thickness);
				Pen graticulePen = new Pen(Parent.Graticule.Color, Parent.Graticule.Thickness);
				axisPen.DashStyle = DashStyle;
				// Inset alignment keeps a thick line's width on one side of its path instead of
				// centred on it.
				if (Thickness>1)
				{
					axisPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
				}
				try
				{
					Pen pen = axisPen;
					// The axis line is drawn only when its column lies within the plot width
					// widened by one major tick length on each side, e.g. MarginLeft 50, width 400
					// and tick length 5 allow 45 < x < 455. Ticks are drawn either way.
					if (m_gXInterceptPix > (parent.MarginLeft - MajorTick.Length))
						if (m_gXInterceptPix < (parent.MarginLeft + parent.PlotArea.Size.Width + MajorTick.Length)) 
							g.DrawLine(pen, new Point(m_gXInterceptPix, MinPix), new Point(m_gXInterceptPix , MaxPix));

					DrawYMajorTicks(g, parent, axisPen, graticulePen);
				}
				finally 
				{
					if (axisPen != null) 
						axisPen.Dispose();
					if (graticulePen != null) 
						graticulePen.Dispose();
				}
			}
		}

		private void DrawYMajorTicks(Graphics g, GraphBase parent, Pen axisPen, Pen graticulePen)
		{
			if (CoordStyle == CoordStyle.Linear)
				DrawYMajorTicksLinear(g, parent, axisPen, graticulePen);
			else 
				DrawYMajorTicksLog(g, parent, axisPen, graticulePen);
		}

		/// <summary>
		/// numTicks is the truncated range over spacing plus one, e.g. 0 to 10 with spacing 2 gives
		/// 6. The loop runs one extra time because the start value can sit below MinValue.
		/// </summary>
		private void DrawYMajorTicksLinear(Graphics g, GraphBase parent, Pen pen, Pen graticulePen)
		{
			int numTicks = (int)((MaxValue - MinValue) / MajorTick.Spacing) + 1;
			int halfMajLen = MajorTick.Length + (int)(Thickness-1);
			// x and xy are the left and right ends of a major tick, centred on the intercept
			// column and widened by the pen thickness beyond one.
			int x = m_gXInterceptPix - halfMajLen;
			int y = 0;
			int xy = m_gXInterceptPix + halfMajLen;
			// y starts at 0, and the first iteration skips its major tick. Each later iteration
			// draws the tick whose pixel row was computed at the end of the previous one.
			int majY2 = y, minY1 = 0, minY2 = 0;
			double modB, AxisVal = 0;
			
			int halfMinLen = MinorTickLength;
			int minYBot;
			int minX = m_gXInterceptPix - halfMinLen;
			int minXY = m_gXInterceptPix + halfMinLen;

            // Set up the labels on the left or right hand side, in the margin.
			string modAString = AxisVal.ToString();
			// AxisVal is still 0 here, so the label height comes from measuring "0" plus units.
			// nLabels is (plot height - label height) / label height, e.g. 300 and 15 give 19, and
			// labelSkipValue is numTicks / 19 truncated.
			string modAStringWithUnits = modAString + parent.YAxis.TickLabels.Units;
			SizeF labelSize = g.MeasureString(modAStringWithUnits, parent.YAxis.TickLabels.Font);
			double labelHalfHt = labelSize.Height/2;
			double nLabels = ((parent.PlotArea.Size.Height-labelSize.Height)/ labelSize.Height);
			int labelSkipValue = (int)(numTicks / nLabels);
			SolidBrush solidBrush = new SolidBrush(parent.YAxis.TickLabels.Color);
			// Resets alignment to Center, overriding the Inset set in DrawAxisY for thick pens.
			pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;

			// Find the minimum y value
			if (parent.XAxis != null)
			{
				// Aligns the start to YIntercept + n * Spacing. For example, YIntercept 0,
				// MinValue 3 and spacing 2 start at 2. YIntercept 5 with MinValue 3 gives
				// (int)(-1) - 1 = -2 steps, so the start is 1. With no X axis the start stays 0.
				if (parent.XAxis.YIntercept <= MinValue )  
					AxisVal = parent.XAxis.YIntercept + MajorTick.Spacing * (int)((MinValue - parent.XAxis.YIntercept) / MajorTick.Spacing);
				else 
					AxisVal = parent.XAxis.YIntercept + MajorTick.Spacing * ((int)((MinValue - parent.XAxis.YIntercept) / MajorTick.Spacing)-1);
			}

			int m;
			for (m=0; m<numTicks+1; m++)
			{
				// Screen y grows downward, so y > MarginTop means the row lies below the top
				// margin. The inner test also requires the row to be above the plot bottom and
				// XIntercept to be inside the X range.
				if (m>0 && y > parent.MarginTop) // Make sure we do not draw a tick where it start at the x axis or lower
				{
					if (y <= parent.PlotArea.Size.Height + parent.MarginTop && XIntercept >= parent.XAxis.MinValue && XIntercept <= parent.XAxis.MaxValue) 
						DrawEachYTick(g, pen, parent, MajorTickLength, x, xy, y, majY2);					
				}
				// Draw label ticks
				if (TickLabels.Visible)
				{
					// A true result ends the whole method, so no further major ticks, minor ticks
					// or labels are drawn.
					if (DrawTickLabelsReturnBreak(g, solidBrush, graticulePen, AxisVal, y,
						numTicks, modAString, modAStringWithUnits, m, labelHalfHt, 
						nLabels, labelSkipValue, labelSize, minY1, minY2))
						return;
				}

				// Draw minor ticks
				int j;
				// Minor ticks sit at fractions (j+1)/MinorTicksPerMajorTick of the spacing above
				// the current major value.
				for (j=0; j<MinorTicksPerMajorTick; j++)
				{
					modB = AxisVal;
					modB += MajorTick.Spacing / MinorTicksPerMajorTick * (j + 1);
					
					if(CoordStyle == CoordStyle.Linear)
						y= parent.Scaler.YDataToPix(modB);
					else 
						y= parent.Scaler.YLogDataToPix(modB);
					
					// The same row is passed for both ends, so the minor tick is a horizontal
					// line.
					minYBot = y;
					
					if (y > parent.MarginTop) // make sure we do not draw a tick where it start at the x axis or lower
					{
						if (y <= (parent.PlotArea.Size.Height + parent.MarginTop) && XIntercept >= parent.XAxis.MinValue && XIntercept <= parent.XAxis.MaxValue) 
							DrawEachYTick(g, pen, parent, MinorTickLength, minX, minXY, y, minYBot);
					}
				}				
				// Advances to the next major value. Its row becomes both y and majY2, so next
				// iteration's major tick is horizontal too.
				AxisVal += MajorTick.Spacing;
				
				if(CoordStyle == CoordStyle.Linear)
					y= parent.Scaler.YDataToPix(AxisVal);
				else 
					y= parent.Scaler.YLogDataToPix(AxisVal);
				
				majY2 = y;
			}
		}

        /// <summary>
        /// Unlike the linear path, only half of the extra pen thickness widens the ticks here, and
        /// the upper bound gets one more pixel.
        /// </summary>
        private void DrawYMajorTicksLog(Graphics g, GraphBase parent, Pen pen, Pen graticulePen)
        {
            // creat temporary graticule variables to pass to the horzonital log lines
		    int majLen = this.MajorTickLength + (int)((Thickness - 1)/2);
		    int majBot = (m_gXInterceptPix - majLen);
		    int majTop = (m_gXInterceptPix + majLen + 1);
		    int minLen = MinorTickLength + (int)((Thickness - 1)/2);
		    int minBot = (m_gXInterceptPix - minLen);
		    int minTop = (m_gXInterceptPix + minLen + 1);

            // Draw the major ticks
            Graticule.DrawHorzLogLines(g, parent, pen, majBot, majTop, minBot, minTop);
        
            // Draw the label ticks
            if (TickLabels.Visible)
            {
                // The label loops step through this array in groups of nine. Index k % 9 == 0 is
                // labelled first, k % 9 == 4 second, and the rest last.
                double[] logYArrayVal = Graticule.GetYAxisLogDataValues(parent);
                if (logYArrayVal.Length <= 0)
                    return;
                    
                // The cloned pen takes the label colour without altering the caller's graticule
                // pen. The using blocks dispose the clone and the brush.
                using (Pen penClone = (Pen)graticulePen.Clone())
                using (SolidBrush brush = new SolidBrush(this.TickLabels.Color))
                {
                    penClone.Color = brush.Color;
                    float halfTxtHeight = this.TickLabels.Font.Height/2;
                    // Every label drawn adds its rectangle here, and later labels that intersect
                    // any stored rectangle are skipped. Earlier passes therefore win space.
                    // Heights are padded by half a font height to keep a gap.
                    ArrayList overlapList = new ArrayList(); // to avoid drawing overlapping powers ever 9 main Log tick (drawn horz gridline as well)
                    RectangleF minLblOverlapRect = new RectangleF(m_minValueTextLctn, m_minValueTextSize); // add this to avoid overlap with min
                    RectangleF maxLblOverlapRect = new RectangleF(m_maxValueTextLctn, m_maxValueTextSize); // add this to avoid overlap with max
                    minLblOverlapRect.Height += halfTxtHeight;
                    maxLblOverlapRect.Height += halfTxtHeight;
                    overlapList.Add(minLblOverlapRect);
                    overlapList.Add(maxLblOverlapRect);
        
                    // Draw powers of 10
                    for (int k=0; k<logYArrayVal.Length; k+=9)
                    {
                        // Only values strictly above MinValue get a label.
                        if (logYArrayVal[k] > MinValue)
                        {
                            int yPix = parent.Scaler.YLogDataToPix(logYArrayVal[k]);
                            string labelText = GetTickLabelStringForDataValue(logYArrayVal[k]);

                            SizeF textSize = g.MeasureString(labelText, this.TickLabels.Font);
                            // Labels are right-aligned to the right edge of the min value label
                            // rectangle and vertically centred on the tick row.
                            PointF drawLoc = new PointF(minLblOverlapRect.Right - textSize.Width, yPix - textSize.Height/2);
                            RectangleF outRect = new RectangleF(drawLoc, textSize);
                            outRect.Height += halfTxtHeight;
                            bool overlapFlag = false;
                            foreach (RectangleF rect in overlapList)
                            {
                                overlapFlag = outRect.IntersectsWith(rect);
                                if (overlapFlag)
                                    break;
                            }
                            if (!overlapFlag)
                            {
                                g.DrawString(labelText, this.TickLabels.Font, brush, outRect);
                                // A leader line runs from just right of the label to one pixel
                                // left of the plot area, in the label colour.
                                g.DrawLine(penClone, new Point((int)outRect.Right+1, yPix), new Point(parent.PlotArea.Bound.Left-1, yPix));
                                overlapList.Add(outRect);
                            }
                        }
                    }

                    // Draw x4 
                    for (int k=4; k<logYArrayVal.Length; k+=9)
                    {
                        if (logYArrayVal[k] > MinValue && (k%9) != 0)
                        {
                            int yPix = parent.Scaler.YLogDataToPix(logYArrayVal[k]);
                            string labelText = GetTickLabelStringForDataValue(logYArrayVal[k]);

                            SizeF textSize = g.MeasureString(labelText, this.TickLabels.Font);
                            PointF drawLoc = new PointF(minLblOverlapRect.Right - textSize.Width, yPix - textSize.Height/2);
                            RectangleF outRect = new RectangleF(drawLoc, textSize);
                            outRect.Height += halfTxtHeight;
                            bool overlapFlag = false;
                            foreach (RectangleF rect in overlapList)
                            {
                                overlapFlag = outRect.IntersectsWith(rect);
                                if (overlapFlag)
                                    break;
                            }
                            if (!overlapFlag)
                            {
                                g.DrawString(labelText, this.TickLabels.Font, brush, outRect);
                                g.DrawLine(penClone, new Point((int)outRect.Right+1, yPix), new Point(parent.PlotArea.Bound.Left-1, yPix));
                                overlapList.Add(outRect);
                            }
                        }
                    }

                    // Draw 1, 2, 3, and 5 or greater
                    for(int j=0; j<2; j++)
                    {
                        // Pass 0 tests each remaining label and reserves its rectangle, so these
                        // labels must also clear each other. Pass 1 draws them. A single overlap
                        // in pass 0 ends both loops, so this group is drawn completely or not at
                        // all.
                        bool overlapFlag = false;
                        for (int k=1; k<logYArrayVal.Length; k++)
                        {
                            if (logYArrayVal[k] > MinValue && (k%9) != 0)
                            {
                                // Excludes the k % 9 == 4 entries already handled by the previous
                                // loop.
                                if ((k < 4) || ((k-4)%9) != 0)
                                {
                                
                                    int yPix = parent.Scaler.YLogDataToPix(logYArrayVal[k]);
                                    string labelText = GetTickLabelStringForDataValue(logYArrayVal[k]);

                                    SizeF textSize = g.MeasureString(labelText, this.TickLabels.Font);
                                    PointF drawLoc = new PointF(minLblOverlapRect.Right - textSize.Width, yPix - textSize.Height/2);
                                    RectangleF outRect = new RectangleF(drawLoc, textSize);
                                    outRect.Height += halfTxtHeight;
                                    overlapFlag = false;
                                    if (j==0)
                                    {
                                        foreach (RectangleF rect in overlapList)
                                        {
                                            overlapFlag = outRect.IntersectsWith(rect);
                                            if (overlapFlag)
                                                break;
                                        }
                                        if (overlapFlag) 
                                            break;
                                        overlapList.Add(outRect);
                                    }
                                    else //j==1
                                    {
                                        g.DrawString(labelText, this.TickLabels.Font, brush, outRect);
                                        g.DrawLine(penClone, new Point((int)outRect.Right+1, yPix), new Point(parent.PlotArea.Bound.Left-1, yPix));
                                    }
                                }
                            }
                        }
                        // Leaving here after an overlap skips pass 1, so none of this group is
                        // drawn.
                        if (overlapFlag) 
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// min and max are the X data values one tick length inside each end of the X range. When
        /// XIntercept falls within that band at the left end, the tick's left part is dropped; at
        /// the right end, its right part is dropped. This keeps the tick from extending past the X
        /// range. For example, a linear X axis from 0 to 100 where tickLength maps to 2.5 units
        /// gives min 2.5, so XIntercept 1 draws only from the intercept rightward.
        /// </summary>
        private void DrawEachYTick(Graphics g, Pen pen, GraphBase parent, int tickLength, int xLeft, int xRight, int yLeft, int yRight)
        {
            double min = 0;
            double max = 0;
            if (parent.XAxis.CoordStyle == CoordStyle.Linear)
            {
                min = parent.XAxis.MinValue + parent.Scaler.XPixToXDelta(tickLength);
                max = parent.XAxis.MaxValue - parent.Scaler.XPixToXDelta(tickLength);
            }
            else
            {
                min = parent.Scaler.XPixToLogData(parent.XAxis.GetMinPix(parent) + tickLength);
                max = parent.Scaler.XPixToLogData(parent.XAxis.GetMaxPix(parent) - tickLength);
            }
            if (XIntercept >= parent.XAxis.MinValue && XIntercept <= min)
                Utility.DrawTick(g, pen, xLeft + tickLength, yLeft, xRight, yRight);
            else if (XIntercept <= parent.XAxis.MaxValue && XIntercept >= max)
                Utility.DrawTick(g, pen, xLeft, yLeft, xRight- tickLength, yRight);
            else 
                Utility.DrawTick(g, pen, xLeft, yLeft, xRight, yRight);
        }
        #endregion
    }
}
