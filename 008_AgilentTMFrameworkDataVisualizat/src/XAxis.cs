using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Represents the x axis in a graph control.  Inherits from Agilent.TMFramework.DataVisualization.Axis.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class XAxis : Axis
	{
		#region Member Variables

		private int m_yInterceptPix;
		private int m_gYInterceptPix;
		private double m_yIntercept;
		private SizeF m_maxValueTextSize = new SizeF(0,0);
		private Point m_maxValueTextLctn;
		private SizeF m_minValueTextSize = new SizeF(0,0);
		private Point m_minValueTextLctn;
		private SizeF m_1stLabelTextSize = new SizeF(0,0);
		private int m_lastLabelX = int.MinValue;

		#endregion

		/// <summary>
		/// Creates an x axis; its caption is centred below the plot area.
		/// </summary>
		public XAxis()
		{
			IsAxisX = true;
			Caption.Text = "X Axis";
			Caption.Position = ContentAlignment.BottomCenter;
		}

		#region Internal Methods

		/// <summary>
		/// Draws the MinValue and MaxValue labels under the two ends of the axis and keeps their
		/// sizes and locations, which the tick labels are kept clear of.
		/// </summary>
		internal void DrawXMinMaxLabels(Graphics g, GraphBase parent)
		{
			if (!TickLabels.Visible)
				return;
			string minText = GetTickLabelStringForDataValue(MinValue);
			string maxText = GetTickLabelStringForDataValue(MaxValue);
			m_minValueTextSize = g.MeasureString(minText, TickLabels.Font);
			m_maxValueTextSize = g.MeasureString(maxText, TickLabels.Font);
			int y = parent.MarginTop + parent.PlotArea.Size.Height + TickLabels.Offset;
			m_minValueTextLctn = new Point(Math.Max(0, parent.MarginLeft - (int)(m_minValueTextSize.Width / 2)), y);
			m_maxValueTextLctn = new Point(Math.Min(parent.Width - (int)m_maxValueTextSize.Width, parent.MarginLeft + parent.PlotArea.Size.Width - (int)(m_maxValueTextSize.Width / 2)), y);
			parent.XTickLabelssBound = new Rectangle(m_minValueTextLctn.X, y, m_maxValueTextLctn.X + (int)m_maxValueTextSize.Width - m_minValueTextLctn.X, (int)m_maxValueTextSize.Height);
			using (SolidBrush brush = new SolidBrush(TickLabels.Color))
			{
				g.DrawString(minText, TickLabels.Font, brush, m_minValueTextLctn);
				g.DrawString(maxText, TickLabels.Font, brush, m_maxValueTextLctn);
			}
		}

		/// <summary>
		/// Draws the x axis.
		/// </summary>
		internal void DrawAxisX(System.Drawing.Graphics g, GraphBase parent)
		{	
			// there might be padding between the plot area and the control edge
			MinPix = GetMinPix(parent);
			MaxPix = GetMaxPix(parent);

			// If the intercept lies more than 1000 axis spans from zero, it is reset to MinValue
			// so the y pixel conversion below stays in range; a zero span makes the ratio infinite
			// or NaN, and NaN fails this test.
			if(Math.Abs(YIntercept) / (MaxValue-MinValue) > 1000)
				YIntercept = MinValue;

			// The axis line is placed by the y axis scale, so a log y axis needs the log
			// conversion even when this axis is linear.
			if(parent.YAxis.CoordStyle == CoordStyle.Log)
				this.m_gYInterceptPix = parent.Scaler.YLogDataToPix(YIntercept);
		
			else
				this.m_gYInterceptPix = parent.Scaler.YDataToPix(YIntercept);
		
			if (Visible)
			{
				using (Pen axisPen = new Pen(Color, Thickness))
				using(Pen graticulePen = new Pen(parent.Graticule.Color, parent.Graticule.Thickness))
				{
					axisPen.DashStyle = DashStyle;
					if (Thickness > 1)
					{
						axisPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
					}
					// is y intercept within the plot
					if (this.m_gYInterceptPix >= parent.MarginTop)
					{
						if (this.m_gYInterceptPix <= parent.MarginTop + parent.PlotArea.Size.Height)
						{
							g.DrawLine(axisPen, new Point(MinPix, m_gYInterceptPix), new Point(MaxPix, m_gYInterceptPix));
						}
					}
					//draw ticks no labels
					this.DrawXMajorTicks(g, parent, axisPen, graticulePen);

					//draw ticks with labels, 2nd time
					if(IsLoopBreakByTicksPerLabelSet)
					{
						// A second pass runs only when the first pass broke out after raising
						// TicksPerLabelV; it redraws ticks and labels with the new spacing.
						DrawXMajorTicks(g, parent, axisPen, graticulePen);
					}
				}
			}
		}

		#endregion
		#region Private Methods

		private void DrawXMajorTicks(System.Drawing.Graphics g, GraphBase parent, Pen axisPen, Pen graticulePen)
		{
			if(this.CoordStyle == CoordStyle.Linear)
				DrawXMajorTicksLinear(g, parent, axisPen, graticulePen);
			else
				DrawXMajorTicksLog(g, parent, axisPen, graticulePen);
		}

		private void DrawXMajorTicksLinear(System.Drawing.Graphics g, GraphBase parent, Pen pen, Pen graticulePen)
		{
		
			//reset tick label loop break
			if(IsLoopBreakByTicksPerLabelSet)
				IsLoopBreakByTicksPerLabelSet = false;

			// Preset draw major ticks and tick labels
			int tickCount = (int)((MaxValue - MinValue) / MajorTick.Spacing); 
			//major tick x pix coordinate 
			int xUp = 0, xDown = 0; 
			// major tick y pix coordinate 
			int yUp = this.m_gYInterceptPix - (MajorTick.Length + (int)(this.Thickness - 1));
			int yDown = this.m_gYInterceptPix + (MajorTick.Length + (int)(this.Thickness - 1));
			// minor tick x pix coordinate 
			int xMinorUp, xMinorDown;
			// minor tick y pix coordinate
			int yMinorUp = this.m_gYInterceptPix - this.MinorTickLength;
			int yMinorDown = this.m_gYInterceptPix + this.MinorTickLength;

			double xUnit = 0.0, xMinor;

			//this is previous tick x coordinate for (i+1) th tick x coordinate
			int xUp2 = 0, xDown2 = 0;

			//Draw Tick labels. major tick labels
			string valueText = xUnit.ToString();
			string labelText = valueText + parent.XAxis.TickLabels.Units;
			SizeF textSize = g.MeasureString(labelText, parent.XAxis.TickLabels.Font);
			int xLabels = 0;
			int yLabels = parent.PlotArea.Size.Height + parent.MarginTop + TickLabels.Offset;
			SolidBrush brush = new SolidBrush(parent.XAxis.TickLabels.Color);
            double widTotal = textSize.Width / 2;
			// Estimated from the width of the label for 0 only; the label call recomputes it from
			// each real label.
			double maxLabelCount = (parent.PlotArea.Size.Width - textSize.Width) / textSize.Width;
			int minTickCntPerLabel = (int)(tickCount / maxLabelCount);
			

			pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
			m_lastLabelX = int.MinValue;

			// start at the first major tick at or before the minimum value, aligned to the y axis intercept
			if (parent.YAxis != null)
			{
				// The start value stays on the grid of spacing steps from the y axis intercept.
				// Example: intercept 0, spacing 2, MinValue 5 gives 0 + 2*2 = 4. When the
				// intercept is above MinValue one extra step back is taken so the start is not
				// after MinValue.
				if (parent.YAxis.XIntercept <= MinValue)
					xUnit = parent.YAxis.XIntercept + this.MajorTick.Spacing * (int)((MinValue - parent.YAxis.XIntercept) / this.MajorTick.Spacing);
				else
					xUnit = parent.YAxis.XIntercept + this.MajorTick.Spacing * ((int)((MinValue - parent.YAxis.XIntercept) / this.MajorTick.Spacing) - 1);
			}

			try
			{
				// Loop through each x-axis tick.
				for (int i = 0; i <= tickCount + 1; i++)
				{
					// Pixel positions lag one tick behind xUnit: tick i is drawn at the position
					// computed at the end of iteration i-1, which is why i == 0 draws no major
					// tick.
					xUp = xUp2;
					xDown = xDown2; 

					// Draw major ticks  
					if (i > 0)
					{
						// Draw a tick on the axis
						if (xUp > parent.MarginLeft)
						{
						
							if (xUp < parent.PlotArea.Size.Width + parent.MarginLeft)
							{
								// Ticks are drawn only while the crossing point lies within the y
								// axis range, so the axis line and its ticks vanish together.
								if(this.YIntercept >= parent.YAxis.MinValue && this.YIntercept <= parent.YAxis.MaxValue)
									DrawEachXTick(g, pen, parent, MajorTickLength, xUp, xDown, yUp, yDown);
							}
						}
					}
					if (this.TickLabels.Visible)
					{
						// A true return means labels would overlap and TicksPerLabelV has been
						// raised. In design mode or when not anchored top-left the loop stops and
						// the outer method redraws; when anchored top-left the same tick is
						// retried with i-- while each break has raised TicksPerLabelV.
						int ticksPerLabelBefore = this.TickLabels.TicksPerLabelV;
						if(this.DrawTickLabelsReturnBreak(g, brush, graticulePen, xUnit, xUp, tickCount, valueText, labelText,  i, widTotal, maxLabelCount, minTickCntPerLabel, textSize, xLabels, yLabels))
						{
							if(parent.IsDesignMode)
							{
								IsLoopBreakByTicksPerLabelSet = true;
								break;
							}
							else if(parent.Anchor == (AnchorStyles.Top|AnchorStyles.Left) && this.TickLabels.TicksPerLabelV != ticksPerLabelBefore)
							{
								i--;
								continue;
							}
							else
							{
								IsLoopBreakByTicksPerLabelSet = true;
								break;
							}
						}
					}

					//draw minor ticks
					for (int j = 0; j < this.MinorTicksPerMajorTick; j++)
					{	
						xMinor = xUnit;
						// Minor ticks are spaced evenly between this major value and the next;
						// integer spacing divided by the count uses double division because
						// Spacing is double.
						xMinor += this.MajorTick.Spacing / MinorTicksPerMajorTick * (j+1 );
				
						if(this.CoordStyle == CoordStyle.Linear)
							xMinorUp = parent.Scaler.XDataToPix(xMinor);
						else
							xMinorUp = parent.Scaler.XLogDataToPix(xMinor);

						xMinorDown = xMinorUp;

						if (xMinorUp > parent.MarginLeft)
						{
							if (xMinorUp + 1 < parent.PlotArea.Size.Width + parent.MarginLeft)
							{
								if(this.YIntercept >= parent.YAxis.MinValue && this.YIntercept <= parent.YAxis.MaxValue)
								    DrawEachXTick(g, pen, parent, MinorTickLength, xMinorUp, xMinorDown, yMinorUp, yMinorDown);
							}
						}
				
					}

					xUnit = xUnit + this.MajorTick.Spacing;

					if(this.CoordStyle == CoordStyle.Linear)
						xUp2 = parent.Scaler.XDataToPix(xUnit);
					else
						xUp2 = parent.Scaler.XLogDataToPix(xUnit);

					xDown2 = xUp2;
				}
			}
			finally
			{
				if (brush != null)
					brush.Dispose();
			}

		}


		private void DrawXMajorTicksLog(System.Drawing.Graphics g, GraphBase parent, Pen pen, Pen graticulePen)
		{
			//draw grid style lines

			int majorTicYUp = this.m_gYInterceptPix - (MajorTickLength + (int)((float)(Thickness-1) / 2));
			int majorTickYDown = this.m_gYInterceptPix + (MajorTickLength + (int)((float)(Thickness-1) / 2)) + 1;

			int minorTickYUp = this.m_gYInterceptPix - (MinorTickLength + (int)((float)(Thickness-1) / 2));
			int minorTickYDown = this.m_gYInterceptPix + (MinorTickLength + (int)((float)(Thickness-1) / 2)) + 1;

			Graticule.DrawVertLogLines(g, parent, pen, majorTicYUp, majorTickYDown, minorTickYUp, minorTickYDown);

			//draw tick labels
			if(this.TickLabels.Visible)
			{
				double[] xAxisPossibleDataValues = Graticule.GetXAxisLogDataValues(parent);
				if(xAxisPossibleDataValues.Length>0)
				{
					using(Pen labelDashGridPen = (Pen)graticulePen.Clone())
					{
						using(SolidBrush brush = new SolidBrush(this.TickLabels.Color))
						{
						
						
							labelDashGridPen.Color = brush.Color;
							//measure single char string size 
							string oneCharString = "abefilrwABEFILRW";
							float avrgLabelSize; 
							float halfAvrgLabelSize;

					
							SizeF oneCharSize = g.MeasureString(oneCharString, this.TickLabels.Font);
							// Average character width from a mixed sample, used as the gap added
							// to the right of every label box.
							avrgLabelSize = oneCharSize.Width / oneCharString.Length;
							halfAvrgLabelSize = avrgLabelSize;

							ArrayList throughAvailableSpace = new ArrayList();

							// The min and max value labels are placed elsewhere; their boxes seed
							// the occupied list so no tick label is drawn over them.
							RectangleF minValueTextBounds = new RectangleF(m_minValueTextLctn, m_minValueTextSize);
							RectangleF maxValueTextBounds = new RectangleF(m_maxValueTextLctn, m_maxValueTextSize);

							minValueTextBounds.Width += halfAvrgLabelSize;
							maxValueTextBounds.X -= halfAvrgLabelSize;		

							throughAvailableSpace.Add(minValueTextBounds);
							throughAvailableSpace.Add(maxValueTextBounds);

							// Values come in groups of 9 per decade, so every 9th entry is a
							// decade (major) value.
							for(int i = 0; i < xAxisPossibleDataValues.Length; i+=(9))//the i=i+(9) is magic number. 9 represents minor ticks after each mjoar tick
							{
								if(xAxisPossibleDataValues[i]>this.MinValue)
								{
									int majorTickPixLocation = parent.Scaler.XLogDataToPix(xAxisPossibleDataValues[i]);

									// as the min and max values are already drawn out, 
									//do not draw min and max log major tick labels. 

									string tickLabelString = this.GetTickLabelStringForDataValue(xAxisPossibleDataValues[i]);
									SizeF tickLabelStringSize = g.MeasureString(tickLabelString, this.TickLabels.Font);

									PointF tickLabelLocation = new PointF(majorTickPixLocation - (tickLabelStringSize.Width / 2), minValueTextBounds.Y);

									RectangleF tickTextBounds = new RectangleF(tickLabelLocation, tickLabelStringSize);
									tickTextBounds.Width += halfAvrgLabelSize;
									bool intersect = false;

									foreach(RectangleF itickTextBounds in throughAvailableSpace)
									{
										intersect = tickTextBounds.IntersectsWith(itickTextBounds);

										if(intersect)
											break;
									}
									if(!intersect)
									{								
										g.DrawString(tickLabelString, this.TickLabels.Font, brush, tickTextBounds);
										g.DrawLine(labelDashGridPen, new Point(majorTickPixLocation, parent.PlotArea.Bound.Bottom), new Point(majorTickPixLocation, (int)tickTextBounds.Y+1));
										throughAvailableSpace.Add(tickTextBounds);
									
									}
								
								}

							}//loop'for' end
							//for minor ticks
							for(int i=4; i<xAxisPossibleDataValues.Length;i+=9)
							{
								if(xAxisPossibleDataValues[i]>this.MinValue)
								{
									if((i%9)!=0)
									{
									
										int minorTickPixLocation = parent.Scaler.XLogDataToPix(xAxisPossibleDataValues[i]);
									
										string minorTickLabelString = this.GetTickLabelStringForDataValue(xAxisPossibleDataValues[i]);
										SizeF minorTickLabelStringSize = g.MeasureString(minorTickLabelString, this.TickLabels.Font);

										PointF minorTickLabelLocation = new PointF(minorTickPixLocation - (minorTickLabelStringSize.Width / 2), minValueTextBounds.Y);

										RectangleF minorTextBounds = new RectangleF(minorTickLabelLocation, minorTickLabelStringSize);
										minorTextBounds.Width += halfAvrgLabelSize;
										bool intersect = false;


										foreach(RectangleF itickTextBounds in throughAvailableSpace)
										{
											intersect = minorTextBounds.IntersectsWith(itickTextBounds);

											if(intersect)
												break;
										}
										if(!intersect)
										{
											g.DrawString(minorTickLabelString, this.TickLabels.Font, brush, minorTextBounds);
											g.DrawLine(labelDashGridPen, new Point(minorTickPixLocation, parent.PlotArea.Bound.Bottom), new Point(minorTickPixLocation, (int)minorTextBounds.Y+1));
											throughAvailableSpace.Add(minorTextBounds);
										}
									}
								}
							}
							bool boolbreak = false;
							// The first pass only checks whether all remaining values fit; if any
							// overlaps, the pass stops and nothing is drawn, so these labels
							// appear all together or not at all. The second pass draws them.
							for(int looptwice = 0; looptwice <= 1; looptwice++)
							{
								for(int i = 1; i < xAxisPossibleDataValues.Length; i++)
								{

									if(xAxisPossibleDataValues[i]>this.MinValue)
									{
										if((i%9)!=0)
										{
											// Middle values were handled by the previous loop and
											// are skipped here.
											if(i>=4 && ((i-4)%9==0))
												continue;

											int labelPixLocation = parent.Scaler.XLogDataToPix(xAxisPossibleDataValues[i]);

											// as the min and max values are already drawn out, 
											//do not draw min and max log minor tick labels. 

											string labelString = this.GetTickLabelStringForDataValue(xAxisPossibleDataValues[i]);
											
											SizeF labelStringSize = g.MeasureString(labelString, this.TickLabels.Font);
											
											PointF labelLocation = new PointF(labelPixLocation - (labelStringSize.Width / 2), minValueTextBounds.Y);
											
											RectangleF labelTextBounds = new RectangleF(labelLocation, labelStringSize);
											labelTextBounds.Width += halfAvrgLabelSize; 

											if(looptwice ==0)
											{
												foreach(RectangleF itickTextBounds in throughAvailableSpace)
												{
													boolbreak = labelTextBounds.IntersectsWith(itickTextBounds);

													if(boolbreak)
														break;
												}
												if(boolbreak) //if no need to go through available space
													break;

												throughAvailableSpace.Add(labelTextBounds);
											}
											else
											{
												
												g.DrawString(labelString, this.TickLabels.Font, brush, labelTextBounds);
												g.DrawLine(labelDashGridPen, new Point(labelPixLocation, parent.PlotArea.Bound.Bottom), new Point(labelPixLocation, (int)labelTextBounds.Y+1));
											}
					
										}
								
									}

								}
							
								if(boolbreak)//if no need to go through next loop
									break;

							}
						}// end of using, brush
					}//end of using labelDashGridPen
				}
			}//if display tick labels region end
		}//end of method

		private bool DrawTickLabelsReturnBreak(System.Drawing.Graphics g, SolidBrush brush, Pen pen, double xUnit, int xUp, int tickCount, string valueText, string labelText, int i, double widTotal, double maxLabelCount, int minTickCntPerLabel, SizeF textSize, int xLabels, int yLabels)
		{
			// When the current spacing would leave fewer than about three labels, it is cut to a
			// third, but only before the spacing has been fixed once.
			if(this.TickLabels.TicksPerLabelV > tickCount-3 
				&& this.TickLabels.TicksPerLabelV >=3
				&& !TicksPerLabelIsSet)
				this.TickLabels.TicksPerLabelV /= 3;

			//if there are less ticks, number of ticks per tick label should be 1
			if(tickCount<=3 && !TicksPerLabelIsSet)
				this.TickLabels.TicksPerLabelV = 1;

			// Label only every TicksPerLabelV-th tick and never the first, which lies at or before
			// MinValue.
			if ((i % this.TickLabels.TicksPerLabelV == 0) && (i != 0))
			{
				// Display tick labels different loop.

				//String formatting
				string newFormatString = "{0:" + this.TickLabels.ParsedFormat + "}";
				if(this.TickLabels.FormatProvider != null)
				{
					valueText = string.Format(this.TickLabels.FormatProvider, newFormatString, xUnit);
				}
				else
				{
					valueText = string.Format(newFormatString,xUnit);
				}

				labelText = valueText + this.TickLabels.Units;

				textSize = g.MeasureString(labelText, this.TickLabels.Font);

				xLabels = xUp - (int)(textSize.Width / 2);		

				// Calculate the number of ticks required in order to fit the tick labels
				// into the x-axis area.  
						
				maxLabelCount = (Parent.PlotArea.Size.Width - textSize.Width) / textSize.Width;
			
				// Example: 50 ticks and room for 10 labels gives at least 5 ticks per label.
				minTickCntPerLabel = (int)((tickCount) / maxLabelCount);

				// Draw tick labels
				if (xLabels  < m_lastLabelX + PreviousLabelSize.Width + m_labelMinSpacing)
				{
				
					// Before drawing the label, check to make sure there is room
					// for the label so that the last label doesn't overlap the first
					// label.

					if(this.TickLabels.TicksPerLabelV <= minTickCntPerLabel)
					{
						this.TickLabels.TicksPerLabelV += 1;
						return true;
					}
				}
				else
				{
					// only set initial TicksPerLabelVertical
					if(!this.TicksPerLabelIsSet)
					{
						if(minTickCntPerLabel == 0)
							this.TickLabels.TicksPerLabelV = 1;
						else
						{
							this.TickLabels.TicksPerLabelV = minTickCntPerLabel + 1;
						}
					}
				}

				//after drawing all labels, check to make sure there is room
				//for the label so that the last label doesn't overlap the first
				//label.

				if(widTotal > (Parent.PlotArea.Size.Width - m_maxValueTextSize.Width/2 - m_minValueTextSize.Width/2))
				{
					if(!this.TicksPerLabelIsSet)//if ticksperlabel values is not set
						this.TickLabels.TicksPerLabelV += 1;

					return true;
				}

				// Draw the tick label as long as it is not at control boundary
				if ((xUnit != MaxValue) && (xUnit != MinValue))
				{
					// Draw the tick label as long as it fits between minValue and maxValue Text.
					if (((float)m_maxValueTextLctn.X >= (xLabels + textSize.Width + m_labelMinSpacing))&&( xLabels >= (m_minValueTextLctn.X + m_minValueTextSize.Width + m_labelMinSpacing)))
					{
					
					
						g.DrawString(labelText, this.TickLabels.Font, brush, new RectangleF(new Point(xLabels, yLabels), textSize));
						
					
						g.DrawLine(pen, new Point(xUp, yLabels - this.TickLabels.Offset + 2), 
							new Point(xUp, yLabels - this.TickLabels.Offset + 2 - this.TickLabels.Offset));
					
					
					
						widTotal += textSize.Width + m_labelMinSpacing;

						// Records where this label started so the next label can be checked for
						// overlap against it plus minimum spacing.
						m_lastLabelX = xLabels;
						this.PreviousLabelSize = new SizeF(textSize.Width, textSize.Height);
					}
				}
			}
			// After the first call, automatic spacing adjustments above stop except the overlap
			// raise, so later calls keep a stable spacing.
			TicksPerLabelIsSet = true;
			return false;

		}
		// Draws a single tick on the x axis, on the side of the axis that lies inside the plot area.
		private void DrawEachXTick(System.Drawing.Graphics g, Pen pen, GraphBase parent, int tickLength, int xUp, int xDown, int yUp, int yDown)
		{	
			//find the YAxis start point ( intercept point) and end points
			double maxMinY = 0;
			double minMaxY =0;

					//linear
			if((int)parent.YAxis.CoordStyle == (int)CoordStyle.Linear)
			{
				// The y range within one tick length of either end; an intercept there draws the
				// tick only toward the inside of the plot.
				minMaxY = parent.YAxis.MinValue + parent.Scaler.YPixToYDelta(tickLength);
						
				maxMinY = parent.YAxis.MaxValue - parent.Scaler.YPixToYDelta(tickLength);
			}
					//log
			else
			{
				// In log mode the limits are found by converting pixels; larger pixel values are
				// lower on screen, so MaxPix less the length gives the bottom limit.
				minMaxY = parent.Scaler.YPixToLogData((int)(parent.YAxis.GetMaxPix(parent)) - tickLength);
						
				maxMinY = parent.Scaler.YPixToLogData((int)(parent.YAxis.GetMinPix(parent)) + tickLength);
				
			}

					//draw tick line on minY side of plot area

			if(this.YIntercept >= parent.YAxis.MinValue && this.YIntercept <= minMaxY)
			{
					
				this.Utility.DrawTick(g, pen, xUp, yUp, xDown, yDown-tickLength);
			}
					
					//draw tick line on maxMinY side of plot area
			else if(this.YIntercept <= parent.YAxis.MaxValue && this.YIntercept >= maxMinY)
			{
				this.Utility.DrawTick(g, pen, xUp, yUp+tickLength, xDown, yDown);

			}
					//propagate tick lines
				else{
						this.Utility.DrawTick(g, pen, xUp, yUp, xDown, yDown);
					}
			

		}

		#endregion

		#region Public Properties

		internal int YInterceptPix
		{
			get 
			{ 
				return m_yInterceptPix;
				 
			}

			set
			{ 
				//if new y pix has changed
				if (m_yInterceptPix != value)
				{

					m_yInterceptPix = value;

					// if has a parent
					if (Parent != null)
					{
						((System.Windows.Forms.Control)Parent).Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Gets the y intercept in pixels.
		/// </summary>
		/// <value>
		/// Returns a number representing the y-intercept in pixels.
		/// </value>
		internal int YInterceptPixDerived
		{
			get { return YInterceptPix; }
		}

			

		/// <summary>
		/// Gets or sets where the X axis intercepts the Y axis.
		/// </summary>
		/// <value>
		/// Returns a number representing the y intercept.
		/// </value>
		[DefaultValue(0.0)]
		[Description("Where the X axis intercepts the Y axis.")]
		public double YIntercept
		{
			// set method for 'YIntercept' value

			set 
			{
				// if this value is already the same as 'value', back out now
				if (m_yIntercept == value)
				{
					return;
				}
	
				// set the value
				m_yIntercept = value;

				// if has a parent
				if (Parent != null)
				{
					((System.Windows.Forms.Control)Parent).Invalidate();
				}
			}

			// get method for 'YIntercept' value

			get { return m_yIntercept; }
		}

		#endregion
	}
}
