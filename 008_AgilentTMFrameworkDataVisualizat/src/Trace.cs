/*
 * Trace keeps one plotted data series, stored as float or double X/Y arrays, together with its
 * line, point-shape, fill-bar and marker styles. DrawTrace first turns the data into pixel points
 * through ScalingXYDataArray, then paints bars, connecting line, point shapes and markers from
 * that same scaled array. InitDrawInfo is called per trace with its index: it attaches the graph,
 * draws legend info, assigns default styles and a placeholder pattern in design mode, then draws
 * marker info and registers marker context-menu items. The Parent setter pushes the owning graph
 * into every style object, and most property setters repaint through it once it is set.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace Agilent.TMFramework.DataVisualization
{
	[DesignTimeVisible(false)]
	[DefaultProperty("Markers"), ToolboxItem(false)]
	public abstract partial class Trace : System.ComponentModel.Component
	{
		/// <summary>
		/// Owning graph; null until Initialize or the Parent setter runs, so setters test it before
		/// invalidating.
		/// </summary>
		private GraphBase m_parent;
		private string m_displayName;
		private Line m_line;
		private FillBar m_fillBars;
		private Shape m_points;
		private bool m_visible;
		private MarkerCollection m_markers;

		/// <summary>
		/// Only one X/Y pair is drawn, chosen by m_dataSetType: Float uses these float arrays,
		/// Double and Complex use the double arrays below.
		/// </summary>
		private float[] m_xDataF;
		private float[] m_yDataF;

		private double[] m_xDataD;
		private double[] m_yDataD;

		private DataSetType m_dataSetType;
		private bool m_isDefault;
		/// <summary>
		/// Pixel positions produced by scaling, indexed like the data; bars, shapes and markers
		/// read entries 0 to PointCount - 1 from it.
		/// </summary>
		private Point[] m_scaledPointArray;
		/// <summary>
		/// Number of valid points; drawing loops and the delta methods use this count rather than
		/// the array lengths.
		/// </summary>
		private int m_pointCount = 0;
		
		/// <summary>
		/// Float bounds stay at zero until ResetMinMax sets them to sentinels.
		/// </summary>
		private float m_xMinFloat;
		private float m_xMaxFloat;
		private float m_yMinFloat;
		private float m_yMaxFloat;

		/// <summary>
		/// The constructor starts each minimum at MaxValue and each maximum at MinValue so the
		/// first compared sample replaces both.
		/// </summary>
		private double m_xMinDouble;
		private double m_xMaxDouble;
		private double m_yMinDouble;
		private double m_yMaxDouble;
			
		private string m_designName;
		private int m_trcIdx = 0;
		private Utility m_utility;

		private bool m_dataPlotted;
		private bool m_readyToPlot;

		/// <summary>
		/// Builds default styles: visible yellow solid line, hidden deep-sky-blue cross points,
		/// default fill bars, an empty marker collection and double data type.
		/// </summary>
		public Trace()
		{
			m_displayName = "";
			m_isDefault = false;

			m_utility = new Utility();
			m_visible = true;
			m_points = new Shape();
			m_points.IsPoints = true;
			m_points.Visible = false;
			m_points.Color = System.Drawing.Color.DeepSkyBlue;
			m_points.Type = ShapeStyle.Cross;
			m_points.Size = ShapeSize.Smaller;
			m_fillBars = new Agilent.TMFramework.DataVisualization.FillBar();
 
			m_pointCount = 0;
			// m_parent is still null here; the Parent setter later hands the graph to this
			// collection.
			m_markers = new MarkerCollection(m_parent);
			m_markers.ParentTrace = this;

			m_dataSetType = DataSetType.Double;
			m_xMaxDouble = Double.MinValue;
			m_yMaxDouble = Double.MinValue;
			m_xMinDouble = Double.MaxValue;
			m_yMinDouble = Double.MaxValue;

			m_line = new Agilent.TMFramework.DataVisualization.Line();
			m_line.Color = System.Drawing.Color.Yellow;
			m_line.Thickness = 1;
			m_line.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			
			m_dataPlotted = false;
			m_readyToPlot = false;
		}

		/// <summary>
		/// Setting Parent first propagates the graph to line, points, bars and markers before the
		/// index is stored.
		/// </summary>
		internal virtual void Initialize(GraphBase parent, int traceIndex)
		{
			this.Parent = parent;

			this.TraceIndex = traceIndex;
		}

		#region Properties
		
		/// <summary>
		/// Used to set or get the Trace name.
		/// One can assign a name for the trace for displaying in the legend.
		/// It will be cleared from legend, if you change it to blank.
		/// </summary>
		[DefaultValue("Trace1"),
		Category("Graph"),
		Description("The name of the Trace for displaying.")]
		public string DisplayName 
		{
			get 
			{
				return m_displayName;
			}
			set 
			{
				// Only a real change resets LongestMkrHeader to 0, so DrawMkrInfos can rebuild the
				// widest marker header from the new names on the next paint.
				if (m_displayName != value)
				{
					m_displayName = value;
					if (m_parent != null)
					{
						this.Parent.MarkerDisplay.LongestMkrHeader = 0;
						this.Parent.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Indicates whether the whole Trace is visible. When Trace is Visible,
		/// it will appears as what the property shows. Or it will not appear as
		/// what the property shows. No matter what the property shows as, the plot
		/// of the data will not be removed, it'll just be invisible. Also the marker
		/// plotted on the Trace will not be removed.
		/// </summary>
		[DefaultValue(true), 
		Category("Graph"),
		Description("Indicates whether the whole Trace (including Line, Bars / DrawnPoint) is visible or invisible.")]
		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				// Every marker is set to the trace's new visibility, so showing the trace again
				// also shows markers that had been hidden one by one.
				if(m_visible != value)
				{
					m_visible = value;

					//change the visibility of markers
					for(int i=0;i<this.Markers.Count;i++)
					{
						this.Markers[i].Visible = value;
					}

					if (m_parent != null)
						this.Parent.Invalidate();
				}
			}
		}

		/// <summary>
		/// The line used to connect the points of Trace.
		/// </summary>
		[Category("Graph"),
		Description(" Specifies the line drawing style of the trace."),
		System.ComponentModel.TypeConverter(typeof(LineConverter))]
		public Line Line
		{
			get
			{
				return m_line;
			}
			set
			{
				// The new line gets the graph only when one exists; otherwise the Parent setter
				// supplies it later.
				if(m_line != value)
				{
					m_line = value;
					
					if(Parent != null)
					{
						m_line.Parent = Parent;
						Parent.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// The symbol drawn at each point of Trace. 
		/// </summary>
		[Category("Graph"),
		Description("Specifies the drawn Points at each point of the Trace."),
		System.ComponentModel.TypeConverter(typeof(ShapeConverter)),]
		public Shape Points
		{
			get
			{
				return m_points;
			}
			set
			{
				// Parent and IsPoints are applied before the comparison, so they are set even when
				// the same object is assigned again; a repaint follows only for a different
				// object.
				value.Parent = Parent;
				value.IsPoints = true;

				if(m_points != value)
				{
					m_points = value;
                    if (m_parent != null)
						this.Parent.Invalidate();
				}
			}
		}

		/// <summary>
		/// Returning false keeps the designer from writing the obsolete FillBars property;
		/// FillBarStyle carries the same value.
		/// </summary>
		private bool ShouldSerializeFillBars()
		{
			return false;
		}

		/// <summary>
		/// The FillBar drawn at each point of Trace. 
		/// </summary>
		[BrowsableAttribute(false), 
		System.ObsoleteAttribute("Please use the FillBarStyle property instead."),
		System.ComponentModel.TypeConverter(typeof(FillBarConverter)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FillBar FillBars
		{
			get
			{
				// Both accessors forward to FillBarStyle, so the two properties always share one
				// object.
				return FillBarStyle;
			}
			set
			{
				this.FillBarStyle = value;
			}
		}

		/// <summary>
		/// The FillBar drawn at each point of Trace. 
		/// </summary>
		[Category("Graph"),
		Description("Specifies the FillBar drawn at the point of Trace."),
		System.ComponentModel.TypeConverter(typeof(FillBarConverter)),]
		public FillBar FillBarStyle
		{
			get
			{
				return m_fillBars;
			}
			set
			{
				// No equality check here: every assignment attaches the graph to the bar and its
				// border and repaints.
				m_fillBars = value;
				m_fillBars.Parent = this.Parent;
				m_fillBars.Border.Parent = this.Parent;
                
				if (m_parent != null)
					this.Parent.Invalidate();
			}
		}

		/// <summary>
		/// Indicates number of points in a trace that has been plotted.
		///		You can use this property to check how many points are
		///		still being drawn after zooming in based on PointCount property.
		/// </summary>
		[Browsable(false)]
		public int PlottedPointCount
		{
			get
			{
				// Currently reports the same value as PointCount.
				return PointCount;
			}
		}

		/// <summary>
		/// Marker colection is a collection of Marker object. It enables 
		/// one to added more than one marker to a Trace. Marker can help 
		///	you to track particular point in a Trace.
		/// </summary>
		[Category("Graph"), 
		Description("Markers to track data points in trace. They are Added through collection editor."),
		System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
		System.ComponentModel.Editor(typeof(MarkerCollectionEditor), typeof(UITypeEditor))]
		public MarkerCollection Markers
		{
			get
			{
				return m_markers;
			}
			set
			{
                // The assigned collection is bound to this trace and its graph before it replaces
                // the old one.
                value.Parent = Parent;
				value.ParentTrace = this;
				m_markers = value;
			}
		}

		/// <summary>
		/// This method returns an array of Y values, corresponding to each data point
		/// in the current trace subtracting the data points in the referenced trace
		/// </summary>
		public double[] GetDeltaYArray(Trace referencedTrace)
		{
			// Null reference gives null. With an empty reference, this trace's own double Y array
			// is returned as the same array, or its float Y values are copied. With both traces
			// filled, overlapping indexes are subtracted, the longer trace's tail is kept, and a
			// longer reference's tail is negated. Example: this {5,7,9}, reference {1,2} gives
			// {4,5,9}; this {5}, reference {1,2,3} gives {4,-2,-3}.
			double sumOfData = 0, sumOfRefData = 0;
			int minPointCount, maxPointCount;
			double[] yValue = new double[this.PointCount];

			if(referencedTrace == null)
				return null;

			if(referencedTrace.PointCount == 0)
			{
				if(YDataD != null && DataSetType != DataSetType.Float)
					return YDataD;
				else if(YDataF != null)
				{
					yValue = new double[this.PointCount];
					for (int i=0; i<this.PointCount; i++)
					{
						yValue[i] = YDataF[i];
					}
					return yValue;
				}

			}
			// If this trace is empty, a negated copy of the reference's Y data is returned.
			if(this.PointCount == 0)
			{
				if(referencedTrace.YDataD != null && referencedTrace.DataSetType != DataSetType.Float)
				{
					yValue = new double[referencedTrace.PointCount];
					for (int i=0; i<referencedTrace.PointCount; i++)
					{
						yValue[i] = -referencedTrace.YDataD[i];
					}
					return yValue;
				}
				else if(referencedTrace.YDataF != null)
				{
					yValue = new double[referencedTrace.PointCount];
					for (int i=0; i<referencedTrace.PointCount; i++)
					{
						yValue[i] = -referencedTrace.YDataF[i];
					}
					return yValue;
				}

			}

			// The result spans the longer trace; the shorter length marks where real subtraction
			// stops.
			minPointCount = m_utility.GetMinIntOf(this.PointCount, referencedTrace.PointCount);
			maxPointCount = m_utility.GetMaxIntOf(this.PointCount, referencedTrace.PointCount);

			yValue = new double[maxPointCount];

			for(int i=0; i < maxPointCount; i++)
			{
				if(i < minPointCount)
				{
					// Each trace's own DataSetType picks its array, so a float trace can be
					// compared with a double one.
					if(this.DataSetType == DataSetType.Float)
						sumOfData = this.YDataF[i];
					else
						sumOfData = this.YDataD[i];

					if(referencedTrace.DataSetType == DataSetType.Float)
						sumOfRefData = referencedTrace.YDataF[i];
					else
						sumOfRefData = referencedTrace.YDataD[i];

					// When both traces are empty and hold no arrays, every early branch is skipped
					// and maxPointCount is 0, giving an empty array.
					yValue[i] = sumOfData - sumOfRefData;
				}
				else if(this.PointCount > referencedTrace.PointCount)
				{
					if(this.DataSetType == DataSetType.Float)
						yValue[i] = YDataF[i];
					else
						yValue[i] = YDataD[i];
				}
				else
				{
					if(referencedTrace.DataSetType == DataSetType.Float)
						yValue[i] = -1 * referencedTrace.YDataF[i];
					else
						yValue[i] = -1 * referencedTrace.YDataD[i];
				}
			}

			return yValue;
		}

		/// <summary>
		/// This method returns an array of X values, corresponding to each data point
		/// in the current trace subtracting the data points in the referenced trace
		/// </summary>
		public double[] GetDeltaXArray(Trace referencedTrace)
		{
			// Same case rules and tail handling as GetDeltaYArray, applied to X values.
			double sumOfData = 0, sumOfRefData = 0;
			int minPointCount, maxPointCount;
			double[] xValue = new double[this.PointCount];

			if(referencedTrace == null)
				return null;

			// These rules mirror GetDeltaYArray. An empty reference returns this trace's X array
			// itself, and an empty self returns a negated copy of the reference's X array.
			if(referencedTrace.PointCount == 0)
			{
				if(XDataD != null && DataSetType != DataSetType.Float)
					return XDataD;
				else if(XDataF != null)
				{
					xValue = new double[this.PointCount];
					for (int i=0; i<this.PointCount; i++)
					{
						xValue[i] = XDataF[i];
					}
					return xValue;
				}
			}
			if(this.PointCount == 0)
			{
				if(referencedTrace.XDataD != null && referencedTrace.DataSetType != DataSetType.Float)
				{
					xValue = new double[referencedTrace.PointCount];
					for (int i=0; i<referencedTrace.PointCount; i++)
					{
						xValue[i] = -referencedTrace.XDataD[i];
					}
					return xValue;
				}
				else if(referencedTrace.XDataF != null)
				{
					xValue = new double[referencedTrace.PointCount];
					for (int i=0; i<referencedTrace.PointCount; i++)
					{
						xValue[i] = -referencedTrace.XDataF[i];
					}
					return xValue;
				}
			}

			// Example: this X {10,20,30}, reference X {1,2} gives {9,18,30}.
			minPointCount = m_utility.GetMinIntOf(this.PointCount, referencedTrace.PointCount);
			maxPointCount = m_utility.GetMaxIntOf(this.PointCount, referencedTrace.PointCount);

			xValue = new double[maxPointCount];
			
			for(int i=0; i < maxPointCount; i++)
			{
				if(i < minPointCount)
				{
					if(this.DataSetType == DataSetType.Float)
						sumOfData = this.XDataF[i];
					else
						sumOfData = this.XDataD[i];

					if(referencedTrace.DataSetType == DataSetType.Float)
						sumOfRefData = referencedTrace.XDataF[i];
					else
						sumOfRefData = referencedTrace.XDataD[i];

					// Overlapping indexes hold the plain difference, whatever data type each trace
					// uses.
					xValue[i] = sumOfData - sumOfRefData;
				}
				else if(this.PointCount > referencedTrace.PointCount)
				{
					if(this.DataSetType == DataSetType.Float)
						xValue[i] = XDataF[i];
					else
						xValue[i] = XDataD[i];
				}
				else
				{
					if(referencedTrace.DataSetType == DataSetType.Float)
						xValue[i] = -1 * referencedTrace.XDataF[i];
					else
						xValue[i] = -1 * referencedTrace.XDataD[i];
				}
			}

			return xValue;
		}

		#endregion

		#region internal properties
		internal bool IsDefault
		{
			set
			{
				m_isDefault = value;
			}
			get
			{
				return m_isDefault;
			}
		}

		internal Utility Utility
		{
			get
			{
				return m_utility;
			}
			set
			{
				m_utility = value;
			}
		}

		/// <summary>
		/// The setter pushes the graph into FillBarStyle, Points, Line and Markers, so none of them
		/// may be null when it runs.
		/// </summary>
		internal virtual GraphBase Parent 
		{
			get
			{
				return m_parent;
			}
			set
			{
				m_parent = value; 
				this.FillBarStyle.Parent = value;
				this.Points.Parent = value;
				this.Line.Parent = value;
				this.Markers.Parent = value;
			}
		}

		/// <summary>
		/// Only a change is forwarded; the graph's DataPlotted flag follows this trace and just the
		/// plot area is repainted.
		/// </summary>
		internal bool DataPlotted
		{
			set
			{
				if (m_dataPlotted != value)
				{
					m_dataPlotted = value;
					//update parent when first data point plotted or last data point erased
					if (this.Parent != null)
					{
						this.Parent.DataPlotted = value;
						this.Parent.Invalidate(this.Parent.PlotArea.Bound);
					}
				}
			}
			get
			{
				return m_dataPlotted;
			}
		}

		internal bool ReadyToPlot
		{
			set
			{
				m_readyToPlot = value;
			}
			get
			{
				return m_readyToPlot;
			}
		}

		internal string DesignName
		{
			get
			{
				return m_designName;
			}
			set
			{
				m_designName = value;
			}
		}

		internal int TraceIndex
		{
			get
			{
				return m_trcIdx;
			}
			set
			{
				m_trcIdx = value;
			}
		}

		/// <summary>
		/// Setting the count first clamps marker indexes so markers cannot point past the new point
		/// range, then repaints.
		/// </summary>
		internal int PointCount
		{
			get
			{
				return m_pointCount;
			}
			set
			{
				m_pointCount = value;
				VerifyMarkerPointIndex();

				if (m_parent != null)
					this.Parent.Invalidate();
			}
		}

		internal float[] XDataF
		{
			get
			{
				return m_xDataF;
			}
			set
			{
				m_xDataF = value;
			}
		}

		internal float[] YDataF
		{
			get
			{
				return m_yDataF;
			}
			set
			{
				m_yDataF = value;
			}
		}

		internal double[] XDataD
		{
			get
			{
				return m_xDataD;
			}
			set
			{
				m_xDataD = value;
			}
		}

		internal double[] YDataD
		{
			get
			{
				return m_yDataD;
			}
			set
			{
				m_yDataD = value;
			}
		}

		internal Point[] ScaledPointArray
		{
			set
			{
				m_scaledPointArray = value;
			}
			get
			{
				return m_scaledPointArray;
			}
		}

		internal DataSetType DataSetType
		{
			set
			{
				m_dataSetType = value;
			}	
			get
			{
				return m_dataSetType;
			}
		}
		
		internal float XMinFloat
		{
			set
			{
				m_xMinFloat = value;
			}
			get
			{
				return m_xMinFloat;
			}
		}

		internal float XMaxFloat
		{
			set
			{
				m_xMaxFloat = value;
			}
			get
			{
				return m_xMaxFloat;
			}
		}

		internal float YMinFloat
		{
			set
			{
				m_yMinFloat = value;
			}
			get
			{
				return m_yMinFloat;
			}
		}

		internal float YMaxFloat
		{
			set
			{
				m_yMaxFloat = value;
			}
			get
			{
				return m_yMaxFloat;
			}
		}

		internal double XMinDouble
		{
			set
			{
				m_xMinDouble = value;
			}
			get
			{
				return m_xMinDouble;
			}
		}

		internal double XMaxDouble
		{
			set
			{
				m_xMaxDouble = value;
			}
			get
			{
				return m_xMaxDouble;
			}
		}

		internal double YMinDouble
		{
			set
			{
				m_yMinDouble = value;
			}
			get
			{
				return m_yMinDouble;
			}
		}

		internal double YMaxDouble
		{
			set
			{
				m_yMaxDouble = value;
			}
			get
			{
				return m_yMaxDouble;
			}
		}
		#endregion

		/// <summary>
		/// Any marker whose PointIndex is at or beyond PointCount moves to 0. Example: count drops
		/// from 10 to 4, a marker at 6 goes to 0 and one at 3 stays. With a count of 0 every marker
		/// goes to 0.
		/// </summary>
		internal void VerifyMarkerPointIndex()
		{
			for(int i=0;i<this.Markers.Count;i++)
			{
				if(Markers[i].PointIndex >= this.PointCount)
					Markers[i].PointIndex = 0;
			}
		}

		/// <summary>
		/// The sample pattern starts inside the plot area past both major tick lengths plus 2
		/// pixels, and each trace index moves it 11 pixels lower; index 2 sits 22 pixels below
		/// index 0.
		/// </summary>
		internal void DrawTraceOnDesigner(Graphics g, GraphBase parent, int idx)
		{
			Point point = new Point(parent.PlotArea.Location.X + parent.YAxis.MajorTick.Length + 2, 
									parent.PlotArea.Location.Y + parent.XAxis.MajorTick.Length + 2 + idx * 11);
			
			// Hidden traces draw nothing, but the start point is computed first regardless.
			if (!this.Visible)
				return;

			this.DrawTrcDesignView(g, parent, point);
		}
			
		/// <summary>
		/// Draws a repeating design-time sample across the plot width: each pass lays a 19-pixel
		/// flat run, a triangular peak 9 pixels high and 38 pixels wide, point shapes on the run,
		/// one at the peak top and a fill-bar line under the peak. The pass count is width / 20 in
		/// integer division passed through Utility.IntHalfUp; a 400-pixel width passes 20. Pens are
		/// released in the finally block.
		/// </summary>
		private void DrawTrcDesignView(Graphics g, GraphBase parent, Point point)
		{
			Pen linePen = new Pen(this.Line.Color, this.Line.Thickness);
			linePen.DashStyle = this.Line.DashStyle;
			Pen pen1 = new Pen(this.FillBarStyle.Color, this.FillBarStyle.Width);
			Pen pen2 = new Pen(this.Points.Color, this.Points.LineThickness);
			int xCord = point.X;
			int yCord = point.Y;
			int lenPerSign = 20;
			int width = parent.PlotArea.Size.Width;
			int repeatedTimes = this.Utility.IntHalfUp(width / lenPerSign);
			try
			{
				for(int idx=0; idx < repeatedTimes; idx++)
				{					
					if (this.Line.Visible)
					{
						g.DrawLine(linePen, new Point(xCord, yCord + (lenPerSign / 2) - 4), 
												   new Point(xCord + lenPerSign - 1, yCord + (lenPerSign / 2) - 4));
                        
						// The peak is skipped only on the final pass when there are more than two
						// passes, so the pattern ends on a flat run.
						if((idx != repeatedTimes -1) || (idx <= 1))
						{
							g.DrawLine(linePen, new Point(xCord + lenPerSign, yCord + (lenPerSign / 2) - 4), 
								new Point(xCord + lenPerSign - 1 + (lenPerSign / 4 * 2),  yCord + 2 - 5));

							g.DrawLine(linePen, new Point(xCord + lenPerSign - 1 + (lenPerSign / 4 * 2),  yCord + 2 - 5),
								new Point(xCord + lenPerSign - 1 + lenPerSign - 1, yCord + (lenPerSign / 2) - 4));
						}
					}

					if (this.Points.Visible)
					{
						this.Utility.DrawShape(g, pen2, new Point(xCord + (lenPerSign/4 * 2), yCord + (lenPerSign / 2) - 4), 
							this.Points.Type, this.Points.Size);
						
						this.Utility.DrawShape(g, pen2, new Point(xCord , yCord + (lenPerSign / 2) - 4), 
							this.Points.Type, this.Points.Size);

						this.Utility.DrawShape(g, pen2, new Point(xCord + lenPerSign - 1 , yCord + (lenPerSign / 2) - 4), 
							this.Points.Type, this.Points.Size);
					}

					// x advances 19 pixels, not 20, so adjacent flat runs and peaks share an end
					// pixel.
					xCord += lenPerSign - 1;

					// Same condition as the peak test above: the final pass stops before drawing
					// the peak point and bar.
					if ((idx == repeatedTimes -1) && (idx > 1))
						break;

					if (this.Points.Visible)
						this.Utility.DrawShape(g, pen2, new Point(xCord + (lenPerSign/4 * 2), yCord + 2 - 5), 
							this.Points.Type, this.Points.Size);

					if (this.FillBarStyle.Visible)
						g.DrawLine(pen1, new Point(xCord + (lenPerSign / 4 * 2), yCord + 2 - 5), 
							new Point(xCord + (lenPerSign/4 * 2), yCord + 5));

					// The second 19-pixel step moves past the peak to the start of the next flat
					// run.
					xCord	+= lenPerSign - 1;
				}
			}
			finally
			{
				if(linePen != null)
					linePen.Dispose();
				if(pen1 != null)
					pen1.Dispose();
				if(pen2 != null)
					pen2.Dispose();
			}
		}

		/// <summary>
		/// Picks an arc width from the shape size (20, 18, 16, 14 or 12 pixels), then draws an
		/// upper half-arc followed by a lower half-arc to its right, forming a wave.
		/// </summary>
		private void DrawTrcDesignLine40(Graphics g, Pen pen, Point point, ShapeSize shapeSize)
		{
			int XCord = point.X;
			int YCord = point.Y;

			int lenPerSign = 20;
			if (shapeSize == ShapeSize.Large)
				lenPerSign = 20;
			if (shapeSize == ShapeSize.Medium)
				lenPerSign = 18;
			if (shapeSize == ShapeSize.Small)
				lenPerSign = 16;
			if (shapeSize == ShapeSize.Smaller)
				lenPerSign = 14;
			if (shapeSize == ShapeSize.Smallest)
				lenPerSign = 12;

			// A start of 180 degrees with a 180-degree sweep runs over the top of the ellipse; the
			// next arc, starting at 0, runs under it.
			g.DrawArc(pen, new Rectangle(new Point(XCord, YCord - 2), 
				new Size(lenPerSign - 1, lenPerSign - 4 - 1)), 180, 180);

			g.DrawArc(pen, new Rectangle(new Point(XCord + lenPerSign, YCord - 2), 
				new Size(lenPerSign - 1, lenPerSign - 4 - 1)), 0, 180);
		}

		/// <summary>
		/// Places six shapes at fixed offsets with lenPerSign / 4 = 5: x offsets 2, 10, 18, 22, 29
		/// and 37, with y offsets +1, -3, +2, +9, +13 and +10.
		/// </summary>
		private void DrawTrcDesignPnt(Graphics g, Pen pen, Point point, ShapeStyle shape, ShapeSize shapeSize)
		{
			int XCord = point.X;
			int YCord = point.Y;
			int lenPerSign = 20;

		
			this.Utility.DrawShape(g, pen, new Point(XCord + ((lenPerSign/4) - 5 + 2), YCord + 4 - 3), 
				shape, shapeSize);

			this.Utility.DrawShape(g, pen, new Point(XCord + (lenPerSign/4 * 2), YCord + 2 - 5), 
				shape, shapeSize);

			this.Utility.DrawShape(g, pen, new Point(XCord + ((lenPerSign/4 * 3) + 3), YCord + 4 - 2), 
				shape, shapeSize);

			this.Utility.DrawShape(g, pen, new Point(XCord + ((lenPerSign/4 * 3) + 3 + 4), YCord + 4 - 3 + 8), 
				shape, shapeSize);

			this.Utility.DrawShape(g, pen, new Point(XCord + ((lenPerSign/4 * 5) + 4), YCord + 2 - 5 + 16), 
				shape, shapeSize);

			this.Utility.DrawShape(g, pen, new Point(XCord + ((lenPerSign/4 * 6) + 3 + 4), YCord + 4 + 6), 
				shape, shapeSize);
		}
				
		/// <summary>
		/// Draws vertical lines at the same six x offsets as DrawTrcDesignPnt, each from that
		/// point's height to y + 5; the last three start below y + 5, so their lines run upward.
		/// </summary>
		private void DrawTrcDesignBar(Graphics g, Pen pen, Point point)
		{
			int XCord = point.X;
			int YCord = point.Y;
			int lenPerSign = 20;

			g.DrawLine(pen, new Point(XCord + ((lenPerSign/4) - 5 + 2), YCord + 4 - 3),
				new Point(XCord + ((lenPerSign/4) - 5 + 2), YCord + 5));

			g.DrawLine(pen, new Point(XCord + (lenPerSign/4 * 2), YCord + 2 - 5),
				new Point(XCord + (lenPerSign/4 * 2), YCord + 5));

			g.DrawLine(pen, new Point(XCord + ((lenPerSign/4 * 3) + 3), YCord + 4 - 2),
				new Point(XCord + ((lenPerSign/4 * 3) + 3), YCord + 5));
			
			g.DrawLine(pen, new Point(XCord + ((lenPerSign/4 * 3) + 3 + 4), YCord + 4 - 3 + 8),
				new Point(XCord + ((lenPerSign/4 * 3) + 3 + 4), YCord + 5));

			g.DrawLine(pen, new Point(XCord + ((lenPerSign/4 * 5) + 4), YCord + 2 - 5 + 16),
				new Point(XCord + ((lenPerSign/4 * 5) + 4), YCord + 5));

			g.DrawLine(pen, new Point(XCord + ((lenPerSign/4 * 6) + 3 + 4), YCord + 4 + 6),
				new Point(XCord + ((lenPerSign/4 * 6) + 3 + 4), YCord + 5));
		}

		/// <summary>
		/// Order matters: scaling refreshes m_scaledPointArray before any drawing, and bars go
		/// first so the line, shapes and markers paint over them.
		/// </summary>
		internal void DrawTrace(Graphics g, GraphBase parent)
		{
			if (!Visible)
				return;

			this.ScalingXYDataArray(parent);

			if (this.FillBarStyle.Visible)
			{
				// Bars drop to the pixel row of the X axis's Y intercept, copied in before each
				// bar pass.
				this.FillBarStyle.YBaseLine = parent.XAxis.YIntercept;
				DrawBars(g, parent);
			}

			if (this.m_line.Visible)
			{
				Pen linePen = new Pen(this.m_line.Color, this.m_line.Thickness);
				linePen.DashStyle = this.m_line.DashStyle;
				try
				{
					DrawTraceLine(g, parent, linePen);
				}
				finally
				{
					if (linePen != null)
						linePen.Dispose();
				}
			}
						
			// Point shapes are drawn at the first PointCount scaled positions with a pen released
			// in finally.
			if (this.Points.Visible)
			{
				Pen pen = new Pen(this.Points.Color, this.Points.LineThickness);
				try
				{
					for (int i = 0; i < this.PointCount; i++)
					{
						m_utility.DrawShape(g, pen, 
							this.m_scaledPointArray[i],
							this.Points.Type, this.Points.Size);
					}
				}
				finally
				{
					if (pen != null)
						pen.Dispose();
				}
			}
			
			if (this.Markers.Count != 0)
			  DrawMarkers(g, parent);
		}

		/// <summary>
		/// Virtual so derived traces can connect points differently; the base connects every entry
		/// in the scaled array in order.
		/// </summary>
		internal virtual void DrawTraceLine(Graphics g, GraphBase parent, Pen pen)
		{
			g.DrawLines(pen, this.m_scaledPointArray);
		}

		/// <summary>
		/// This method is to draw the bars on each X with the height based on its Y value.
		/// </summary>
		private void DrawBars(Graphics g, GraphBase parent)
		{
			// Each bar is a single line whose pen width is the bar width, running from the data
			// point down to the baseline pixel.
			Pen pen1 = new Pen(this.FillBarStyle.Color, (float)this.FillBarStyle.Width);
			Pen pen2 = new Pen(this.FillBarStyle.Border.Color, this.FillBarStyle.Border.Thickness);
			pen2.DashStyle = FillBarStyle.Border.DashStyle;
			try
			{
				// The half width is truncated to an int for the border's pixel offsets.
				float halfWidth = (FillBarStyle.Width)/2;
				int halfWidthInt = (int)halfWidth;
				int yOrg = parent.Scaler.YDataToPix(FillBarStyle.YBaseLine);

				for (int i=0; i < this.PointCount; i++)
				{
					// DataPointsPerBar thins the bars: with 3, bars appear at points 0, 3, 6 and
					// so on.
					if(i % FillBarStyle.DataPointsPerBar == 0)
					{
						g.DrawLine(pen1, this.m_scaledPointArray[i], new Point(this.m_scaledPointArray[i].X, yOrg));

						// The border traces the left edge, right edge and top of each bar, at half
						// the width on either side of the point.
						if(FillBarStyle.Border.Visible)
						{
							g.DrawLine(pen2, new Point(m_scaledPointArray[i].X - halfWidthInt, m_scaledPointArray[i].Y), 
								new Point(m_scaledPointArray[i].X - (int)halfWidth, yOrg));

							g.DrawLine(pen2, new Point(m_scaledPointArray[i].X + halfWidthInt, m_scaledPointArray[i].Y), 
								new Point(m_scaledPointArray[i].X + halfWidthInt, yOrg));

							g.DrawLine(pen2, new Point(m_scaledPointArray[i].X - halfWidthInt, m_scaledPointArray[i].Y), 
								new Point(m_scaledPointArray[i].X + halfWidthInt, m_scaledPointArray[i].Y));
						}
					}
				}
			}
			finally
			{
				if(pen1 != null)
					pen1.Dispose();
				if(pen2 != null)
					pen2.Dispose();
			}
		}

		/// <summary>
		/// Draws all markers for the trace
		/// </summary>
		internal virtual void DrawMarkers(Graphics g, GraphBase parent)
		{
			// The clip grows by 6 pixels plus the thickest marker on each side so glyphs near the
			// edge are not cut. Example: ScalingBound at (50,40) sized 300x200 with thickness 2
			// gives a clip at (42,32) sized 316x216.
			Point clipLocation = new Point(parent.PlotArea.ScalingBound.Location.X - 6 - parent.MaxMkrThickness, 
										   parent.PlotArea.ScalingBound.Y - 6 - parent.MaxMkrThickness);
			Size clipSize = new Size(parent.PlotArea.ScalingBound.Size.Width + 12 + 2 * parent.MaxMkrThickness, 
									 parent.PlotArea.ScalingBound.Size.Height + 12 + 2 * parent.MaxMkrThickness);
			g.SetClip(new Rectangle(clipLocation, clipSize));

			for (int i = 0; i < this.Markers.Count; i++)
			{
				this.Markers[i].ParentTrace = this;
				// A marker is drawn only when it is visible and its scaled point lies inside the
				// plot area.
				if (this.Markers[i].Visible && 
					parent.IsInPlotArea(this.ScaledPointArray[this.Markers[i].PointIndex].X, 
										this.ScaledPointArray[this.Markers[i].PointIndex].Y))
				{
					this.Markers[i].DrawMarker(g, this.Markers[i].PointIndex, this, parent);
				}
			}

			// The clip goes back to the plain scaling bound for whatever is drawn next.
			g.SetClip(parent.PlotArea.ScalingBound);
		}

		/// <summary>
		/// For each marker: binds it to this trace, sets a default name and shape in design mode,
		/// runs one-time unit formatting, draws its info when visible, and adds a context-menu
		/// entry once.
		/// </summary>
		internal void DrawMkrInfos(Graphics g, GraphBase parent)
		{
			for (int i = 0; i < this.Markers.Count; i++)
			{
				this.Markers[i].ParentTrace = this;
				if (parent.IsDesignMode)
				{
					if (this.Markers[i].DisplayName == "")
						this.Markers[i].DisplayName = string.Format("{0}{1}", this.ResMgr.GetString("MkrNamePrefix"), i+1);
					// MarkerCount is read before this marker increments it, so the value runs on
					// across all traces drawn so far and gives each marker its own starting shape.
					this.Markers[i].Shape.SetInitShapeType(parent.MarkerCount);
				}
				// MkrInfoInit is cleared after the first call, so formatting runs once until it is
				// set again.
				if (this.Markers[i].MkrInfoInit)
				{
					this.Markers[i].InitMkrFormatUnits(parent);
					this.Markers[i].MkrInfoInit = false;
				}
				if (this.Markers[i].Visible)
				{
					this.Markers[i].DrawMkrInfo(g, parent, this, i);
					// LongestMkrHeader only grows here; the DisplayName setter resets it to 0.
					parent.MarkerDisplay.LongestMkrHeader = 
						this.Utility.GetMaxFrom(this.Markers[i].MkrHeaderWidth, parent.MarkerDisplay.LongestMkrHeader);
				}
				// The count rises for every marker, visible or not.
				parent.MarkerCount += 1;

				// CtxtMenuAdded keeps repaints from adding duplicate menu entries; m_mkrCmTable
				// maps the item back to its marker for the click handler.
				if (!this.Markers[i].CtxtMenuAdded)
				{
					MenuItem mi = new MenuItem(string.Format("{0} {1} {2}", this.Markers[i].DisplayName, 
						this.ResMgr.GetString("On"),
						this.DisplayName), new EventHandler(this.OnViewMarkerClicked));
					parent.m_mkrCmTable.Add(mi, Markers[i]);
					parent.m_viewMarkerMenuItem.MenuItems.Add(mi);
					this.Markers[i].CtxtMenuAdded = true;
				}
			}
		}

		/// <summary>
		/// Looks up the clicked item's marker only if the item is still in the view-marker menu; if
		/// the marker's trace is ready and its data position is outside the visible plot area,
		/// moves its PointIndex to the index returned by GetPntIdxAt1stViewablePosition.
		/// </summary>
		private void OnViewMarkerClicked(object sender, System.EventArgs e)
		{
			MenuItem mi = (MenuItem) sender;
			Marker mkr = null;
			if (this.Parent != null)
			{
				//get the marker
				for (int i = 0; i < this.Parent.m_viewMarkerMenuItem.MenuItems.Count; i++)
				{
					if (mi == this.Parent.m_viewMarkerMenuItem.MenuItems[i])
					{
						mkr = (Marker) Parent.m_mkrCmTable[mi];
						break;
					}
				}
				//change the pointIndex to the nearest point to first view port
				if ( mkr != null &&
					 mkr.ParentTrace.ReadyToPlot && 
					 !this.Parent.IsInPlotAreaFromData(mkr.X, mkr.Y) )
					 	mkr.PointIndex = mkr.GetPntIdxAt1stViewablePosition(mkr.ParentTrace, Parent);
			}
		}

		/// <summary>
		/// Returns the cached name when present; otherwise scans the container's public and
		/// non-public instance fields for one whose type can hold the item and whose value is that
		/// same reference, caches the field name and returns it, or returns null when none matches.
		/// </summary>
		internal string GetFieldName(object item, Hashtable componentNames, Control container)
		{
			if(componentNames.Contains(item))
				return (string)componentNames[item];
			FieldInfo[] fields = container.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | 
														   BindingFlags.Public);
			Type itemType = item.GetType();
			for (int i = 0; i < fields.Length; i++)
			{
				if (fields[i].FieldType.IsAssignableFrom(itemType) && 
					fields[i].GetValue(container) == item)
				{
					componentNames[item] = fields[i].Name;
					return fields[i].Name;
				}
			}
			return null;
		}

		/// <summary>
		/// This method is for scaling the data array to the point array for drawing.
		/// </summary>
		internal virtual void ScalingXYDataArray(GraphBase parent)
		{
			// Complex data scales from the double arrays just like Double; any other type leaves
			// the scaled array as it was.
			if(m_dataSetType == DataSetType.Float)
				this.Scaling(m_xDataF,m_yDataF, parent);
			else if(m_dataSetType == DataSetType.Double)
				this.Scaling(m_xDataD,m_yDataD, parent);
			else if(m_dataSetType == DataSetType.Complex)
				this.Scaling(m_xDataD,m_yDataD, parent);
		}

		/// <summary>
		/// Sets every bound to its opposite extreme so the next min/max scan replaces each one with
		/// real data.
		/// </summary>
		internal void ResetMinMax()
		{
			this.XMinFloat = Single.MaxValue;
			this.XMaxFloat = Single.MinValue;
			this.YMinFloat = Single.MaxValue;
			this.YMaxFloat = Single.MinValue;

			this.XMinDouble = Double.MaxValue;
			this.XMaxDouble = Double.MinValue;
			this.YMinDouble = Double.MaxValue;
			this.YMaxDouble = Double.MinValue;
		}

		/// <summary>
		/// The index and graph are set first because legend, design defaults and marker drawing all
		/// read them; each section sets its own clip before drawing.
		/// </summary>
		internal void InitDrawInfo(Graphics g, GraphBase parent, int i)
		{
			this.TraceIndex = i;
			this.Parent = parent;
			if (parent.TraceLegend.Visible)
			{
				g.SetClip(parent.TraceLegend.Bound);
				DrawTrcInfo(g, parent);
			}
			if(parent.IsDesignMode)
				DesignModeInit(g, parent, i);
			// Marker info is clipped to the marker display when it is shown, and to the scaling
			// bound otherwise.
			if (!parent.MarkerDisplay.Visible)
				g.SetClip(parent.PlotArea.ScalingBound);
			else
				g.SetClip(parent.MarkerDisplay.Bound);
			DrawMkrInfos(g, parent);
		}

		internal void DesignModeInit(Graphics g, GraphBase parent, int i)
		{
			InitDisplayName(i);
			// The seeds are offset by 0, 5 and 10 so the line, points and bars of one trace start
			// from different colors and shapes.
			this.Line.SetInitColor(i);
			this.Points.SetInitShapeColor(i + 5);
			this.Points.SetInitShapeType(i + 5);
			this.FillBarStyle.SetInitColor(i + 10);
			g.SetClip(parent.PlotArea.Bound);
			DrawTraceOnDesigner(g, parent, i);
		}
		internal void InitDisplayName(int i)
		{
			if (this.DisplayName == "")
			{
				//the first trace, displayname should be "Trace"; 
				//otherwise "DisplayName + i", for instance, "Trace2", "Trace3"
				if (i == 0)
					this.DisplayName = this.ResMgr.GetString("DefaultTrace");
				else
					this.DisplayName = string.Format("{0}{1}", this.ResMgr.GetString("TraceNamePrefix"), i);
				// DesignName keeps the name assigned here; a name set by the user is left alone
				// because this block runs only for a blank name.
				this.DesignName = this.DisplayName;
			}
		}
	}
}
