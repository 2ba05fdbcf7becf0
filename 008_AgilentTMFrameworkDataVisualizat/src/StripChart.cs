using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Its designer reports the traces as associated components so they are handled together with
	/// the chart.
	/// </summary>
	[DesignerAttribute(typeof(Agilent.TMFramework.DataVisualization.StripChart.StripChartDesigner))]
	[DefaultProperty("Traces")]
	[ToolboxBitmap(typeof(Agilent.TMFramework.DataVisualization.StripChart))]
	public sealed class StripChart : Agilent.TMFramework.DataVisualization.GraphBase
	{
		/// <summary>
		/// Define the initial value of bottom margin for any
		/// new instance of a StripChart.
		/// </summary>
		private const int INITMARGINBTM = 50;

		/// <summary>
		/// Define the vertical distance between the bottom of the horizontal scroll bar (HScrollBar)
		/// and the top of the x-axis caption.
		/// </summary>
		private const int SPACEBTOXAXISCAPTION = 2;

		/// <summary>
		/// Default buffer size for a StripChart graph (2000).
		/// </summary>
		private const int DEFAULTBUFFERSIZE = 2000;

		/// <summary>  
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The time instance that data was started acquiring.
		/// </summary>
		private System.DateTime m_startTime;

		/// <summary>
		/// After initialization (reverse of Dispose).
		/// </summary>
		private bool m_afterInit;

		/// <summary>
		/// Holds the traces that are plotted, scrolled, buffered and disposed with the chart.
		/// </summary>
		private StripChartTraceCollection m_stripTraceCollection;

		/// <summary>
		/// The only scroll bar used in this chart. When you add data, it will be scrolled.
		/// </summary>
		private System.Windows.Forms.HScrollBar m_hScrollBar;

		/// <summary>
		/// The small style in which the horizontal scroll bar (HScrollBar) will be.
		/// </summary>
		private ScrollBarStyle m_scrollBarStyle;

		/// <summary>
		/// The last plotted trace.
		/// </summary>
		private StripChartTrace m_lastPlottedTrace;

		private double m_timeBetweenPoints;
		private System.Windows.Forms.Label minLabel;
		private System.Windows.Forms.Label maxLabel;
		/// <summary>
		/// Copied to every trace when BufferSize is set, so traces added afterwards keep their own
		/// size.
		/// </summary>
		private int m_buffSize;

		/// <summary>
		/// This defines the value by which the scroll bar is incremented/decremented during
		/// a class "small" change event.
		/// </summary>
		private const int c_smallChangeDivisor = 20;

		/// <summary>
		/// Creates a strip chart with an empty trace collection, a 2000-point buffer and a
		/// horizontal scroll bar under the plot area.
		/// </summary>
		public StripChart()
		{
			InitializeComponent();
			this.GraphType = GraphType.StripChart;
			m_stripTraceCollection = new StripChartTraceCollection(this);
			TracesInternal = m_stripTraceCollection;
			m_buffSize = DEFAULTBUFFERSIZE;
			m_timeBetweenPoints = 1.0;
			this.Title.Text = "StripChart";
			this.m_hScrollBar.Size = new Size(this.PlotArea.Size.Width, this.m_hScrollBar.Size.Height);
			this.MarginBottom = INITMARGINBTM;
			m_scrollBarStyle = new ScrollBarStyle(this);
			m_afterInit = true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// Traces are disposed with the chart because each belongs to this chart's
				// collection.
				int i;
				// Dispose traces in this StripChart.
				for (i = 0; i < Traces.Count; ++i)
				{
					Traces[i].Dispose();
				} //end for
			}
			base.Dispose( disposing );
		} // end StripChart.Dispose

		/// <summary>
		/// Collection of user's Traces to be drawn. 
		/// </summary>
		[ DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		[Category("Graph Appearance")]
		[Description("Collection of the Trace that holds Markers and data display configurations for each data channel.")]
		public StripChartTraceCollection Traces
		{
			get
			{
				return this.m_stripTraceCollection;
			} // end get
		} // end StripChart.Traces

		/// <summary>
		/// Gets or sets the left margin of this StripChart.
		/// </summary>
		public override int MarginLeft
		{
			get
			{
				return base.MarginLeft;
			}
			set
			{
				// Scroll bar shifts by the same amount as the margin so it stays aligned under the
				// plot area.
				int increment = value - base.MarginLeft;
				base.MarginLeft = value;
				this.m_hScrollBar.Size = new Size(this.PlotArea.Size.Width, this.m_hScrollBar.Size.Height);
				// If we don't do this the HScrollBar will move to the right corner of graph.
				this.m_hScrollBar.Location = new Point( this.m_hScrollBar.Location.X + increment, 
					this.m_hScrollBar.Location.Y);
				this.Invalidate();
			} // end set
		} // end StripChart.MarginLeft

		/// <summary>
		/// Gets or sets the right margin of StripChart.
		/// </summary>
		public override int MarginRight
		{
			get
			{
				return base.MarginRight;
			} // end get
			set
			{
				int increment = value - base.MarginRight;
				base.MarginRight = value;
				// Only the width follows the plot area; the left edge is unchanged because the
				// right margin does not move it.
				this.m_hScrollBar.Size = new Size(this.PlotArea.Size.Width, this.m_hScrollBar.Size.Height);
			} // end set
		} // end StripChart.MarginRight


		/// <summary>
		/// Gets or sets the bottom margin of StripChart.
		/// </summary>
		public override int MarginBottom
		{
			get
			{
				return base.MarginBottom;
			} // end get
			set
			{
				int increment = value - base.MarginBottom;
				base.MarginBottom = value;
				// Before initialization the scroll bar position is left alone, since the setter
				// can run while the control is still being built.
				if (this.m_afterInit)
				{
					// A larger bottom margin raises the plot bottom, so the scroll bar moves up by
					// the same amount.
					this.m_hScrollBar.Location = new Point(this.m_hScrollBar.Location.X, this.m_hScrollBar.Location.Y - increment);
					this.Invalidate();
				}
			} // end set
		} // end StripChart.MarginBottom

		[DescriptionAttribute(" The horizontal scrolling bar for panning the StripChart."), 
		CategoryAttribute("StripChart")] 
		internal HScrollBar HScrollBar
		{
			get
			{
				return this.m_hScrollBar;
			} // end get
			set
			{
				this.m_hScrollBar = value;
				this.Invalidate();
			} // end set
		} // end StripChart.HScrollBar 


		/// <summary>
		/// Value of delta time (s) between two plotted points.
		/// </summary>
		[DescriptionAttribute("Time interval between two plotted points."), 
		DefaultValue(1.0), CategoryAttribute("StripChart")] 
		public double TimeBetweenPoints
		{
			get
			{
				return m_timeBetweenPoints;
			} // end get
			set
			{
				if(m_timeBetweenPoints != value)
				{
					m_timeBetweenPoints = value;
				} // end if
			} // end set
		} // end StripChart.TimeBetweenPoints 


		/// <summary>
		/// Size of buffer to buffer the data received.
		/// Only when the number of data received reaches this size, the buffered data will be drawn.
		/// </summary>
		[CategoryAttribute("StripChart")] 
		[DescriptionAttribute("Size of buffer to buffer the data received. ")]
		public int BufferSize
		{
			get
			{
				return m_buffSize;
			} // end get
			set
			{
				// Zero or negative sizes are rejected before any trace is changed.
				if (value < 1)
				{
					throw new ArgumentOutOfRangeException(ResMgr.GetString("RequirePositive"));
				}
				this.m_buffSize = value;
				if (Traces.Count != 0)
				{
					int i;
					for (i = 0; i < Traces.Count; i++)
					{
						 Traces[i].BufferSize = value;
					} // end for
				} // end if
			} // end set
		} // end StripChart.BufferSize 

		/// <summary>
		/// The default value of buffer for a StripChart Graph (Initial value is 2000). 
		/// When a StripChart draws default number of data, it will shift out the first data
		/// and draw the data added to buffer.
		/// </summary>
		internal static int DefaultBufferSize
		{
			get
			{
				return DEFAULTBUFFERSIZE;
			} // end get
		} // end StripChart.DefaultBufferSize

		/// <summary>
		/// Gets or sets the time at which the first data is added. 
		/// </summary>
		internal System.DateTime StartTime
		{
			get
			{
				return this.m_startTime;
			} // end get
			set
			{
				this.m_startTime = value;
			} // end set
		} // end StripChart.StartTime

		public void PlotDefaultTrace(System.Double yData)
		{
			// Assumes the default trace exists at index 0; an empty collection throws.
			this.Traces[0].SetData(yData);
			this.PlotAll();
		} // end StripChart.PlotDefaultTrace()

		public void PlotDefaultTrace(System.Double[] yData)
		{
			this.Traces[0].SetData(yData);
			this.PlotAll();
		} // end StripChart.PlotDefaultTrace()

		public override void PlotAll()
		{
			++this.PlotCnt;
			// Plot start time is recorded only on the first plot.
			if (GraphType.StripChart == this.GraphType && 1 == this.PlotCnt) // When first time plotting.
			{
				this.InitPlotTime = System.DateTime.Now;
			} // end if

			this.SetXYMinMaxInGraph();

			// Captured before the axis moves: the view follows new data only if the user was
			// already at the right end. With value 90, large change 11 and maximum 100, 101 >= 100
			// counts as at the end.
			bool wasAtMax = this.m_hScrollBar.Value + this.m_hScrollBar.LargeChange >= this.m_hScrollBar.Maximum;

			if (wasAtMax)
			{
				// Width of the view in points, counted inclusively, so a window from 0 to 99 has
				// width 100.
				double diff = this.XAxis.MaxValue - this.XAxis.MinValue + 1;
				double max = this.GetMaxXValueOfAllTraces();

				// Keeps the window width and puts its right edge at the newest X, so a 100-point
				// window ending at 250 runs from 151 to 250.
				this.XAxis.MinV = System.Math.Max(max, this.XAxis.MaxValue) - diff + 1;
				this.XAxis.MaxV = System.Math.Max(max, this.XAxis.MaxValue); 
			}
			// Because XMax and XMin changes, we should update the ScrollBar.
			this.UpdateScrollBar();

			if (wasAtMax)
			{

				// Move the scroll bar to maximum to state that the plot it the one latest added data,
				//  because when we update the <c>ScrollBar</c> the
				//  Maximum and Minimum value will change while the value
				//  will not follow it to always stay the same position respect to Minimum.
				//  For example, assume that the maximum and minimum value before updating
				//  the <c>ScrollBar</c> is 2 and 1, and the value is 2 meaning we are at max. Then when doing the update
				//  the maximum and min will change, possibily to 10 and 8, while the value will stay 2, so that is no
				//  what we want. That's why we let the statement below to decide.
				this.m_hScrollBar.Value = this.m_hScrollBar.Maximum - this.m_hScrollBar.LargeChange + 1;
			}

			this.DataPlotted = true;

			// Case 1: Only the Xaxis is automatic scalling, then we should auto scale the XAxis.
			if (this.XAxis.AutomaticScaling && ! this.YAxis.AutomaticScaling)
			{
				this.AutoScaleX();
			}
				// Case 2: Only the Yaxis is automatic scalling, then we should auto scale the YAxis.
			else if (this.YAxis.AutomaticScaling && ! this.XAxis.AutomaticScaling)
			{
				this.AutoScaleY();
			}
				// Case 3: Both the Xaxis and the Yaxis are automatic scalling, then we should auto scale both axes.
			else if (this.XAxis.AutomaticScaling && this.YAxis.AutomaticScaling)
			{
				this.AutoScaleXY();
			}

			// Saved after scaling so a later reset returns to the view shown now.
			this.SaveInitXYAxisState();
		} // end StripChart.PlotAll()

		/// <summary>
		/// Clear data in buffer and reset this StripChart so that it draws the data from 0 X-axis. 
		/// </summary>
		public void ClearBuffer()
		{
			// Keeps the current window width while moving the view back to start at zero.
			double diff = this.XAxis.MaxValue - this.XAxis.MinValue + 1;
			this.XAxis.MinV = 0;
			this.XAxis.MaxV = this.XAxis.MinValue + diff - 1;

			int i;
			for (i = 0; i < this.Traces.Count; ++i)
			{
			    this.Traces[i].ClearBuffer();
			} // end for

			this.Invalidate();
		} // end StripChart.ClearBuffer() 

		internal void ResetXMinMax()
		{
			this.XAxis.MinValue = this.XAxis.InitMinValue;
			this.XAxis.MaxValue = this.XAxis.InitMaxValue;
		} // end StripChart.ResetXMinMax()

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			
			// Width and height are compared with the last values stored in the style, so each
			// adjustment runs only when that dimension actually changed.
			if (null != this.m_scrollBarStyle)
			{
				// Resize and reposition horizontal scroll bar when width of graph
				//  is changed.
				if (this.Size.Width != this.m_scrollBarStyle.ParentWidth)
				{
					this.m_scrollBarStyle.ParentWidth = this.Size.Width;
					this.m_scrollBarStyle.Size = new Size(this.PlotArea.Size.Width, this.m_scrollBarStyle.Size.Height);
					// Only used to adjust the RightMargin of the graph
					this.maxLabel.Location = new Point(this.maxLabel.Location.X + this.m_deltaXOnResize, this.maxLabel.Location.Y);
				} // end if

				// Resize and reposition horizontal scroll bar when height of graph
				//  is changed.
				if (this.Size.Height != this.m_scrollBarStyle.ParentHeight)
				{
					this.m_scrollBarStyle.ParentHeight = this.Size.Height;
					// Scroll bar sits just below the X-axis caption, with the fixed gap between
					// them.
					int HScrollBarTop = this.XAxis.Caption.Location.Y + this.XAxis.Caption.Size.Height + SPACEBTOXAXISCAPTION;
					this.m_scrollBarStyle.Location = new Point(this.m_hScrollBar.Location.X, HScrollBarTop);
					this.minLabel.Location = new Point(this.minLabel.Location.X, this.minLabel.Location.Y + this.m_deltaYOnResize);
					this.maxLabel.Location = new Point(this.maxLabel.Location.X, this.maxLabel.Location.Y + this.m_deltaYOnResize);
				} // end if
			} // end if
		} // end StripChart.OnResize()

		internal override void OnMouseDownEnableMarkerTracking(MouseEventArgs e)
		{
			// Switch the mouse mode to MoveMarker only when marker interaction is enabled.
            if(Agilent.TMFramework.DataVisualization.MouseMode.EnableAll == this.MouseMode ||
                Agilent.TMFramework.DataVisualization.MouseMode.EnableMarker == this.MouseMode)
			{
				// Tracking starts only when the press lands on a marker; otherwise the mouse mode
				// is not changed.
				Marker trackedMkr = this.MouseCoveredMarker;
				
				//Continue MarkerMove only if the mouse is over a marker:
				if(trackedMkr != null)
				{
					// Only one marker tracks at a time, so the previous one is turned off first.
					if(this.TrackableMarker != null)
					{
						this.TrackableMarker.TrackingEnabled = false;
					}
					this.TrackableMarker = trackedMkr;
					this.TrackableMarker.TrackingEnabled = true;

					this.MouseModeInternal = MouseModeInternal.MoveMarker;
				}
			}
		} // end StripChart.OnMouseDownEnableMarkerTracking()

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_hScrollBar = new System.Windows.Forms.HScrollBar();
			this.minLabel = new System.Windows.Forms.Label();
			this.maxLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();

		
			this.m_hScrollBar.Location = new System.Drawing.Point(64, 210);
			this.m_hScrollBar.Name = "m_hScrollBar";
			this.m_hScrollBar.Size = new System.Drawing.Size(250, 14);
			this.m_hScrollBar.TabIndex = 0;
			this.m_hScrollBar.Scroll +=new ScrollEventHandler(HandleHScrollBarScrollEvent);
			// 	
			// minLabel
			// 
			this.minLabel.Location = new System.Drawing.Point(112, 512);
			this.minLabel.Name = "minLabel";
			this.minLabel.Size = new System.Drawing.Size(56, 16);
			this.minLabel.TabIndex = 1;
			this.minLabel.Text = "Min";
			// 	
			// maxLabel
			// 
			this.maxLabel.Location = new System.Drawing.Point(504, 512);
			this.maxLabel.Name = "maxLabel";
			this.maxLabel.Size = new System.Drawing.Size(48, 16);
			this.maxLabel.TabIndex = 2;
			this.maxLabel.Text = "Max";
			this.maxLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.maxLabel,
																		  this.minLabel,
																		  this.m_hScrollBar});
			this.Name = "StripChart";
			this.ResumeLayout(false);
		} // end StripChart.InitializeComponent()

		internal override void DrawTracesAndInfoAreas(System.Drawing.Graphics g)
		{
			// Locate the HScrollBar before graph reaches the drawing state.
			int HScrollBarTop = this.XAxis.Caption.Location.Y + this.XAxis.Caption.Size.Height + SPACEBTOXAXISCAPTION;
			// Repositioned on every draw because the caption position can change with layout; it
			// must happen before the base class draws.
			this.m_hScrollBar.Location = new Point(this.PlotArea.Location.X, HScrollBarTop);

			base.DrawTracesAndInfoAreas (g);
		} // end StripChart.DrawTracesAndInfoAreas()

		internal override int ToDataPointIndex(int j)
		{
			int realIndex = j;
			// Convert the index for markers.
			if (null != TrackableMarker && 
				null != TrackableMarker.ParentTrace &&
				null != Traces[TrackableMarker.ParentTrace.TraceIndex])
			{
				realIndex = Traces[TrackableMarker.ParentTrace.TraceIndex].BufferIndexFromDataIndex(j, this);
			}
			return realIndex;
		} // end StripChart.ToDataPointIndex()

		private void HandleHScrollBarScrollEvent(object sender, ScrollEventArgs e)
		{
			// Do nothing when value not changed.
			if (e.NewValue == this.m_hScrollBar.Value)
			{
				return;
			} // end if
			else
			{
				// Clamped to the scroll bar range so the X axis never pans outside the data.
				e.NewValue = System.Math.Max(e.NewValue, this.m_hScrollBar.Minimum);
				e.NewValue = System.Math.Min(e.NewValue, this.m_hScrollBar.Maximum);
				// Panning keeps the window width and only moves its start to the scroll value.
				double diff = this.XAxis.MaxValue - this.XAxis.MinValue + 1;
				this.XAxis.MinV = e.NewValue;
				this.XAxis.MaxV = e.NewValue + diff - 1;
				this.Invalidate();
			} // end else
		} // end StripChart.HandleHScrollBarScrollEvent()


		public void UpdateScrollBar()
		{
			double minX = this.GetMinXValueOfAllTraces();
			// Range covers both the data and the current view, so the thumb stays valid when the
			// view extends past the data.
			this.m_hScrollBar.Minimum = (int)System.Math.Min(minX, this.XAxis.MinValue);
			double maxX = this.GetMaxXValueOfAllTraces();
			this.m_hScrollBar.Maximum = (int)System.Math.Max(maxX, this.XAxis.MaxValue);
			// Thumb size equals the visible width in points, inclusive; an X range of 0 to 99
			// gives 100.
			this.m_hScrollBar.LargeChange = (int)(XAxis.MaxValue - XAxis.MinValue + 1);
			// A small step is one twentieth of the view, at least 1. A view of 100 gives 5; a view
			// of 10 gives 1.
			this.m_hScrollBar.SmallChange = System.Math.Max(1, this.m_hScrollBar.LargeChange / c_smallChangeDivisor);
		} // end StripChart.UpdateScrollBar()

		private double GetMinXValueOfAllTraces()
		{
			// Int32.MaxValue acts as the no-data result; with no points in any trace it is
			// returned as is and is larger than any view minimum.
			double minValue = System.Int32.MaxValue;
			foreach (StripChartTrace trace in Traces)
			{
				// Logical index 0 is mapped to its buffer slot, since the oldest sample need not
				// be at array position 0 once the buffer wraps.
				if (0 != trace.PointCount && 
					trace.XDataD[trace.BufferIndexFromDataIndex(0, this)] < minValue)
				{
					minValue = trace.XDataD[trace.BufferIndexFromDataIndex(0, this)];
				} // end if
			} // end foreach
			return minValue;
		} // end StripChart.GetMinXValueOfAllTraces()

		private double GetMaxXValueOfAllTraces()
		{
			// Int32.MinValue is the no-data result, so with empty traces the current axis maximum
			// wins in UpdateScrollBar.
			double maxValue = (double)System.Int32.MinValue;
			foreach (StripChartTrace trace in Traces)
			{
				if (0 != trace.PointCount && 
					trace.XDataD[trace.BufferIndexFromDataIndex(trace.PointCount - 1, this)] > maxValue)
				{
					maxValue = trace.XDataD[trace.BufferIndexFromDataIndex(trace.PointCount - 1, this)];
				} // end if
			} // end foreach
			return maxValue;
		} // end StripChart.GetMaxXValueOfAllTraces()

		internal override Marker GetMkrOnMouse(int eX, int eY)
		{
            double mouseXVal = this.Scaler.XPixToData(eX);
            double mouseYVal = this.Scaler.YPixToData(eY);
			int index1 = 0;
			int index2 = 0;
			bool found = false;

			if (Traces.Count != 0)
			{
				found = false;
				int pointIndex;
				double mkrX = 0.0, mkrY = 0.0, mkrDistance;
				// Despite the name, this is compared with a distance in data units, because both
				// points were converted from pixels before measuring.
				double maxDistanceInPixel = 10;
				for (index1 = 0; index1 < Traces.Count; ++index1)
				{
					for (index2 = 0; index2 < Traces[index1].Markers.Count; ++index2)
					{
						if (Traces[index1].Markers[index2].Visible && 
							null != Traces[index1].ScaledPointArray)
						{
							// A trace that has drawn nothing counts as a hit and returns its
							// current marker.
							if (Traces[index1].ScaledPointArray.Length == 0)
							{
								found = true;
								break;
							}
							pointIndex = Traces[index1].Markers[index2].PointIndex;
							if(null != Traces[index1].XDataD &&
								null != Traces[index1].YDataD)
							{
								mkrX = Traces[index1].XDataD[pointIndex];
								mkrY = Traces[index1].YDataD[pointIndex];
							}
							else if(null != Traces[index1].XDataF &&
								null != Traces[index1].YDataF)
							{
								mkrX = Traces[index1].XDataF[pointIndex];
								mkrY = Traces[index1].YDataF[pointIndex];							
							}
							
							mkrDistance = System.Math.Sqrt(System.Math.Abs(mkrX - mouseXVal) * System.Math.Abs(mkrX - mouseXVal)
								+ System.Math.Abs(mkrY - mouseYVal) * System.Math.Abs(mkrY - mouseYVal));

							// While marker dragging is on, any visible marker counts as a hit
							// regardless of distance.
							if (mkrDistance <= maxDistanceInPixel || MouseMovingMkrEnabled)
							{
								if(DraggingMode.DrawBox != this.DraggingMode &&
                                Agilent.TMFramework.DataVisualization.DraggingMode.DrawVector != this.DraggingMode)
								{
									this.Cursor = Cursors.Hand;
								}
								found = true;
								break;
							}
							else
							{
								if(DraggingMode.DrawBox == this.DraggingMode)
								{
									this.Cursor = Cursors.Cross;
								}
								else
								{
                                    this.Cursor = Cursors.Default;
								}
							}
						} // end if
					}
					if (found)
						break;
				}
			}
			// Indices are valid only when found is set; the loops leave them past the end
			// otherwise.
			if (!found)
				return null;

			return Traces[index1].Markers[index2];
		} // end StripChart.GetMkrOnMouse()

		internal override Trace CreateTrace()
		{
			return new StripChartTrace();	
		} // end StripChart.CreateTrace()

		internal override void SetXYMinMaxInGraph()
		{
			// Reset variables. 
			base.ResetMinMax();
			// Go through all traces.
			for (int i = 0; i < Traces.Count; ++i)
			{
				StripChartTrace stripTrace = Traces[i];
				if (null != stripTrace && null != stripTrace.XDataD)
				{
					// A trace that has data but is not ready does not become the last plotted
					// trace.
					if (stripTrace.ReadyToPlot)
					{
						m_lastPlottedTrace = stripTrace;
					}

					// Hidden traces do not affect the axis range but can still be the last plotted
					// trace.
					if (stripTrace.Visible)
					{
						if (stripTrace.XMinDouble < this.XMin)
						{
							this.XMin = stripTrace.XMinDouble;
						}

						if (stripTrace.XMaxDouble > this.XMax)
						{
							this.XMax = stripTrace.XMaxDouble;
						}

						if (stripTrace.YMinDouble < this.YMin)
						{
							this.YMin = stripTrace.YMinDouble;
						}

						if (stripTrace.YMaxDouble > this.YMax)
						{
							this.YMax = stripTrace.YMaxDouble;
						}
					}
				} // end if
			} // end for
		} // end StripChart.SetXYMinMaxInGraph()
	
		internal override void MoveMarkerByMouseMove(MouseEventArgs e)
		{
			// If trackedMkr exists, not knowing yet whether it's
			//  currently really tracking.
			if (null != TrackableMarker && MouseMovingMkrEnabled)
			{
                double curMouseX = this.Scaler.XPixToData(e.X);
                double curMouseY = this.Scaler.YPixToData(e.Y);
				
				double curMkrX = 0.0, curMkrY = 0.0;
				double curDistance = 0.0, minDistance = System.Double.MaxValue;
				if (null != TrackableMarker.ParentTrace)
				{
					// It is possible that the trace currently displayed is not ready.
					for (int i = 0; i < TrackableMarker.ParentTrace.PlottedPointCount; ++i)
					{
						if (TrackableMarker.Visible)
						{
							if (null != TrackableMarker.ParentTrace.XDataD &&
								null != TrackableMarker.ParentTrace.YDataD)
							{
								curMkrX = TrackableMarker.ParentTrace.XDataD[i];
								curMkrY = TrackableMarker.ParentTrace.YDataD[i];
							}
							else if (null != TrackableMarker.ParentTrace.XDataF &&
								null != TrackableMarker.ParentTrace.YDataF)
							{
								curMkrX = TrackableMarker.ParentTrace.XDataF[i];
								curMkrY = TrackableMarker.ParentTrace.YDataF[i];
							}

							curDistance = System.Math.Sqrt(System.Math.Abs(curMkrX - curMouseX) * 
								System.Math.Abs(curMkrX - curMouseX) + 
								System.Math.Abs(curMkrY - curMouseY) * 
								System.Math.Abs(curMkrY - curMouseY));

							minDistance = System.Math.Min(minDistance, curDistance);
							// Ties move to the later point, because equality with the running
							// minimum also holds for equal distances.
							if (curDistance == minDistance)
							{
								TrackableMarker.PointIndex = i;
								TrackableMarker.MoveLinkedMarkers();
							}
						} // end if
					} // end for
				} // end if
			} // end if
		} // end StripChart.MoveMarkerByMouseMove()
		
		/// <summary>
		/// Class for StripChart Designer.
		/// </summary>
		internal class StripChartDesigner : ControlDesigner
		{
            /// <summary>
            /// Gets the associated traces for a designer
            /// </summary>
			public override System.Collections.ICollection AssociatedComponents 
			{
				get
				{
					// Exposing the traces as associated components lets the designer copy and
					// delete them together with the chart.
					StripChart plot = (StripChart) Component;                    
					return plot.Traces;
				}
			} // end StripChartDesigner.AssociatedComponents
		} // end class StripChartDesigner
	} // end class StripChart

	/// <summary>
	/// Represents an internal class for converting <c>StripChartTrace</c> objects
	/// into others representations or from others representations to <c>StripChartTrace</c> objects.
	/// Generally speaking, we do not need to use this class explictly. It works with properties pages.
	/// </summary>
	internal class StripChartTraceConverter : TypeConverter 
	{
		/// <summary>
		/// Returns whether this converter can convert the object to the specified type.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
		{
			if (destinationType == typeof(string) || 
					destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
			{
				return true;
			} // end if

			return base.CanConvertTo(context, destinationType);
		} // end StripChartTraceConverter.CanConvertTo()

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, 
										 System.Globalization.CultureInfo culture, 
										 object value, 
										 Type destinationType) 
		{
			if (destinationType == typeof(string)) 
			{
				StripChartTrace trace = (StripChartTrace) value;
				// Index 0 is the default trace and gets a fixed label.
				if (trace.TraceIndex == 0)
				{
					return "StripChartTrace<Default>";
				}
				else
				{
					return string.Format("DisplayName:{0}", trace.DisplayName);
				}
			}
			
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
			{
				Type[] types = new Type[]{typeof(Agilent.TMFramework.DataVisualization.Line), typeof(Agilent.TMFramework.DataVisualization.FillBar), 
										  typeof(Shape), typeof(bool), typeof(string)}; 
				// Must match the five-argument StripChartTrace constructor; otherwise
				// GetConstructor returns null and designer code generation fails.
				System.Reflection.ConstructorInfo ctor = typeof(StripChartTrace).GetConstructor(types); 
				StripChartTrace traceObj = (StripChartTrace) value;
				// Argument order follows the constructor: line, fill bar, points, visibility,
				// display name.
				object[] args = new object[]{traceObj.Line, traceObj.FillBars, traceObj.Points, traceObj.Visible, traceObj.DisplayName}; 
				
				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, args);
			}
			
			return base.ConvertTo(context, culture, value, destinationType);
		} // end StripChartTraceConverter.ConvertTo()

		/// <summary>
		/// Retrieves whether this object supports properties, using the specified context.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) 
		{
			return true;
		} // end StripChartTraceConverter.GetPropertiesSupport()

		/// <summary>
		/// Retrieves the properties for this type of component.
		/// </summary>
		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, 
																	   object value, 
																	   Attribute[] attributes) 
		{
			return System.ComponentModel.TypeDescriptor.GetProperties(value, attributes);
		} // end StripChartTraceConverter.GetProperties()
	} // end class StripChartTraceConverter
} // end namespace
