/*
 * Represents one marker placed on a point of a trace. It holds the point index, the X/Y values
 * read from the trace's data arrays, the shape and optional cross-hair lines drawn at that point,
 * and the format, unit and provider settings used to print its values. Property setters validate
 * input and ask the owning graph (ParentTrace.Parent) to repaint, either the whole control or only
 * the old and new marker rectangles. DrawMarker paints the marker on the plot, and DrawMkrInfo
 * paints its readout rows, each advancing the shared MarkerDisplay.LineCount. Formats and units
 * start as the sentinel "DEFAULT" until InitMkrFormatUnits replaces them per graph type.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace Agilent.TMFramework.DataVisualization
{
	#region Marker class

	/// <summary>
	/// Marker uses to show a marker at waveform.
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(MarkerConverter))]
	public class Marker
	{
		#region Public methods

		/// <summary>
		/// Creates an instance of Marker class with no parameter.
		/// </summary>
		public Marker()
		{
			// Shape goes through its property, which marks it as a marker shape and copies
			// this.Parent, still null here, into it; nothing repaints because ParentTrace is not
			// set yet.
			Shape = new DataVisualization.Shape();
			m_mkrShape.ParentMarker = this;
			m_vLine = new Line(); 
			m_hLine = new Line(); 
			
			// Both cursor lines start hidden, so a new marker shows only its shape.
			m_vLine.Visible = false;
			m_hLine.Visible = false;
			// Set through the property; with no parent trace yet it only stores the flag.
			Visible = true; 

			m_isReferenced = false;
			m_trackingEnabled = false;
			m_pointIndex = 0;
			m_lastPntIdx = 0;
			m_x = 0;
			m_y = 0;
			m_deltaMarkers = new MarkerCollection();
			m_deltaMarkers.IsDeltaMarkers = true;
			m_linkedMarkers = new MarkerCollection();
			m_linkedMarkers.IsLinkedMarkers = true;
			m_mkrInfoInit = true;
			m_utility = new Utility();

			m_name = "";
			// The "DEFAULT" strings are placeholders that InitMkrFormatUnits later swaps for units
			// and formats that depend on the graph type.
			m_xFormat = "DEFAULT";
			m_xUnits = "DEFAULT";
			m_xFormatter = new EngineeringFormatter();
			m_yFormat = "DEFAULT";
			m_yUnits = "DEFAULT";
			m_yFormatter = new EngineeringFormatter();
			m_mkrHeaderWidth = 0;
			m_ctxtMenuAdded = false;
		}

		/// <summary>
		/// Creates an instance of Marker class with 
		/// specified shape, line, visible, x-data format,
		/// x-data unit, y-data format, y-data unit and displayed name.
		/// </summary>
		/// <param name="shape">shape</param>
		/// <param name="hLine">Horizontal line</param>
		/// <param name="vLine">Vertical line</param>
		/// <param name="visible">visible</param>
		/// <param name="xFormat">x-data format</param>
		/// <param name="xUnit">x-data unit</param>
		/// <param name="yFormat">y-data format</param>
		/// <param name="yUnit">y-data unit</param>
		/// <param name="displayName">displayed name</param>
		public Marker(Shape shape, Line hLine, Line vLine, bool visible, string xFormat, string xUnit, string yFormat, string yUnit, string displayName)
		{
			// The given shape goes through the Shape setter, the caller's lines are used as they
			// are, and visible is stored directly, so nothing is repainted.
			Shape = shape;
			m_mkrShape.IsMarkerShape = true;
			
			m_visible = visible;
			m_vLine = vLine;
			m_hLine = hLine;
			m_xFormat = xFormat;
			m_xUnits = xUnit;
			m_yFormat = yFormat;
			m_yUnits = yUnit;
			m_mkrInfoInit = true;

			m_trackingEnabled = false;
			m_utility = new Utility();
			m_deltaMarkers = new MarkerCollection();
			m_deltaMarkers.IsDeltaMarkers = true;
			m_linkedMarkers = new MarkerCollection();
			m_linkedMarkers.IsLinkedMarkers = true;

			m_name = displayName;
			m_xFormat = xFormat;
			m_xUnits = xUnit;
			m_xFormatter = new EngineeringFormatter();
			m_yFormat = yFormat;
			m_yUnits = yUnit;
			m_yFormatter = new EngineeringFormatter();
			m_mkrHeaderWidth = 0;
			m_ctxtMenuAdded = false;
		}
		#endregion

		#region Writable properties

		/// <summary>
		/// Gets and sets the name of Marker.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.DefaultValue("Mkr1"),
		System.ComponentModel.Description("Name of the Marker.")]
		public string DisplayName
		{
			get{return m_name;}
			set
			{
				// Only a real change does any work. The name is part of the header text drawn by
				// DrawMkrInfo, so the marker display's stored LongestMkrHeader is cleared before
				// the repaint.
				if (m_name != value)
				{
					m_name = value;
					if (ParentTrace != null)
						if (ParentTrace.Parent != null)
						{
							ParentTrace.Parent.MarkerDisplay.LongestMkrHeader = 0;
							ParentTrace.Parent.Invalidate();
						}
				}
			}
		}

		/// <summary>
		/// Gets and sets the format string of XData.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.DefaultValue("A4"),
		System.ComponentModel.Description("Format String of the Marker's XData.")]
		public string XFormat
		{
			get{return m_xFormat;}
			set
			{
				if (m_xFormat != value)
				{
					try
					{
						// Builds a composite format such as "{0:A4}" for the value "A4" and
						// formats 0.0 with it as a trial; the result is discarded and only a
						// FormatException matters.
						string tempFmt = string.Format("{{0:{0}}}", value);
						// The trial uses the current X provider, so whether a custom specifier
						// passes depends on that provider. Replacing the provider later does not
						// recheck the stored format.
						if (XFormatProvider == null)
						{
							string.Format(tempFmt, 0.0);
						}
						else
						{
							IFormatProvider fp = XFormatProvider;
							string fmt = tempFmt;
							object[] args = {0.0};
							string.Format(fp, fmt, args);
						}
					}
					catch (FormatException e)
					{
						// On failure the stored format stays as it was, and the caller gets an
						// ArgumentException carrying the localized prefix plus the original
						// message. Other exception types pass through unchanged.
						throw new ArgumentException(ResMgr.GetString("InvalidFormat") + e.Message);
					}
					// Stored only after the trial succeeded, then the whole graph repaints.
					m_xFormat = value;

					if (ParentTrace != null)
						if (ParentTrace.Parent != null)
							ParentTrace.Parent.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the format string of YData.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.DefaultValue("A4"),
		System.ComponentModel.Description("Format String of the Marker's YData.")]
		public string YFormat
		{
			get{return m_yFormat;}
			set
			{
				if (m_yFormat != value)
				{
					try
					{
						// Same trial formatting as XFormat, but with the Y provider.
						string tempFmt = string.Format("{{0:{0}}}", value);
						if (YFormatProvider == null)
						{
							string.Format(tempFmt, 0.0);
						}
						else
						{
							IFormatProvider fp = YFormatProvider;
							string fmt = tempFmt;
							object[] args = {0.0};
							string.Format(fp, fmt, args);
						}
					}
					catch (FormatException e)
					{
						throw new ArgumentException(ResMgr.GetString("InvalidFormat") + e.Message);
					}
					m_yFormat = value;
					if (ParentTrace != null)
						if (ParentTrace.Parent != null)
							ParentTrace.Parent.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the unit string of XData.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Unit String of the Marker's XData.")]
		public string XUnits
		{
			get{return m_xUnits;}
			set
			{
				// Units are not validated. They are appended verbatim right after the formatted
				// number, so any separating space must be part of the string.
				if (m_xUnits != value)
				{
					m_xUnits = value;
					if (ParentTrace != null)
						if (ParentTrace.Parent != null)
							ParentTrace.Parent.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the unit string of YData.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.DefaultValue(""),
		System.ComponentModel.Description("Unit String of the Marker's YData.")]
		public string YUnits
		{
			get{return m_yUnits;}
			set
			{
				if (m_yUnits != value)
				{
					m_yUnits = value;
					
					if (ParentTrace != null)
						if (ParentTrace.Parent != null)
							ParentTrace.Parent.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the NumberFormat of XData.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.Browsable(false),
		System.ComponentModel.Description("FormatProvider of the Marker's XData.")]
		public IFormatProvider XFormatProvider
		{
			get{return m_xFormatter;}
			set
			{
				// Reference comparison, so assigning the same provider object does nothing. Null
				// is accepted; the formatting helpers then fall back to the current culture.
				if ( m_xFormatter != value )
				{
					m_xFormatter = value;

					if (ParentTrace != null)
						if (ParentTrace.Parent != null)
							ParentTrace.Parent.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the format provider of YData.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.Browsable(false),
		System.ComponentModel.Description("FormatProvider of the Marker's YData.")]
		public IFormatProvider YFormatProvider
		{
			get{return m_yFormatter;}
			set
			{
				if ( m_yFormatter != value )
				{
					m_yFormatter = value;

					if (ParentTrace != null)
						if (ParentTrace.Parent != null)
							ParentTrace.Parent.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets and sets the shape that draws at current point.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.TypeConverterAttribute(typeof(ShapeConverter)),
		System.ComponentModel.Description("Shape of Marker drawn at the current point.")]
		public DataVisualization.Shape Shape
		{
			get{return m_mkrShape;}
			set
			{
				// These two assignments run before the equality check, so even reassigning the
				// current shape refreshes its Parent. A null value throws a NullReferenceException
				// here.
				value.IsMarkerShape = true;
				value.Parent = this.Parent;
				if (m_mkrShape != value)
				{
					m_mkrShape = value;

					if ((ParentTrace != null))
					{
						// When a parent trace exists, the shape's Parent is overwritten with the
						// trace's graph rather than this marker's own Parent.
						m_mkrShape.Parent = ParentTrace.Parent;
						if (ParentTrace.Parent != null)
						{
							ParentTrace.Parent.Invalidate();
						}
					}
					else
					{
						// Without a trace, the marker's own Parent, which DrawMkrInfo assigns, is
						// repainted if it is set.
						if(Parent!=null)
							Parent.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Gets and sets the vertical line drawn at marker's position..
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.TypeConverterAttribute(typeof(LineConverter)),
		System.ComponentModel.Description("Vertical Line of MarkerCursor.")]
		public Line VerticalLine
		{
			get
			{
				return m_vLine;
			}
			set
			{
				if (m_vLine != value)
				{
					m_vLine = value;
					// The new line is linked to a graph only when the marker already sits on a
					// trace within a graph; otherwise the line keeps whatever Parent it had.
					if ((ParentTrace != null) && (ParentTrace.Parent != null))
					{
						m_vLine.Parent = ParentTrace.Parent;
						ParentTrace.Parent.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Horizontal line of MarkerCursor.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.TypeConverterAttribute(typeof(LineConverter)),
		System.ComponentModel.Description("Vertical Line of MarkerCursor.")]
		public Line HorizontalLine
		{
			get
			{
				return m_hLine;
			}
			set
			{
				if (m_hLine != value)
				{
					m_hLine = value;
					// Same linking rule as VerticalLine.
					if ((ParentTrace != null) && (ParentTrace.Parent != null))
					{
						m_hLine.Parent = ParentTrace.Parent;
						ParentTrace.Parent.Invalidate();
					}
				}
			}
		}
		#endregion

		#region Readable properties
		/// <summary>
		/// The Marker's XData.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.Browsable(false),
		System.ComponentModel.DefaultValue(0),
		System.ComponentModel.Description(" Get the Marker's current XData Value.")]
		public double X
		{
			// Updated by the PointIndex setter and by DrawMkrInfo; there is no setter.
			get{return m_x;}
		}

		/// <summary>
		/// The Marker's YData.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.Browsable(false),
		System.ComponentModel.DefaultValue(0),
		System.ComponentModel.Description(" Get the Marker's current YData Value.")]
		public double Y
		{
			get{return m_y;}
		}

		/// <summary>
		/// Gets and sets whether to visible the marker.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.DefaultValue(false),
		System.ComponentModel.Description("Indicates whether the marker is visible or invisible.")]
		public bool Visible
		{
			get{return m_visible;}
			set
			{
				if (m_visible != value)
				{
					m_visible = value;
					// Only the marker's last shape rectangle and the marker display area are
					// invalidated, not the whole graph.
					if ((ParentTrace != null) && (ParentTrace.Parent != null))
					{
						ParentTrace.Parent.Invalidate(ShapeRect);
						ParentTrace.Parent.Invalidate(ParentTrace.Parent.MarkerDisplay.Bound);
					}
				}
			}
		}

		/// <summary>
		/// Gets the delta markers associated with this Marker.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public MarkerCollection DeltaMarkers
		{
			get
			{
				// The collection is flagged IsDeltaMarkers in both constructors. DrawMkrInfo
				// prints each non-null entry's difference from this marker.
				return m_deltaMarkers;
			}
		}

		/// <summary>
		/// Gets all of the Marker which have same PointIndex.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public MarkerCollection LinkedMarkers
		{
			get
			{
				// MoveLinkedMarkers copies this marker's PointIndex into each entry.
				return m_linkedMarkers;
			}
		}

		/// <summary>
		/// Gets and sets has Tracking Enabled.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All),
		System.ComponentModel.Description("Indicates whether the marker has Tracking Enabled.")]
		internal bool TrackingEnabled
		{
			get{return m_trackingEnabled;}
			set
			{
				// The flag is stored even without a parent trace, but the graph is told only when
				// both ParentTrace and its Parent exist.
				m_trackingEnabled = value;
				if (ParentTrace != null)
				{
					if (m_trackingEnabled == true)
					{
						if (ParentTrace.Parent != null)
						{
							// A graph keeps one trackable marker. The previous one is switched off
							// through its own setter before this marker takes its place.
							if (ParentTrace.Parent.TrackableMarker != null)
							{
								ParentTrace.Parent.TrackableMarker.TrackingEnabled = false;
							}
							ParentTrace.Parent.TrackableMarker = this;
						}
					}
					else
					{
						if (ParentTrace.Parent != null)
						{
							ParentTrace.Parent.TrackableMarker = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets and sets the index of datapoint that the marker on.
		/// </summary>
		[System.ComponentModel.Category("Graph"),
		System.ComponentModel.DefaultValue(0),
		System.ComponentModel.Description("The Position Index of Marker at this marker's parent trace.")]
		public int PointIndex
		{
			get{return m_pointIndex;}
			set
			{
				// The previous index is kept so the old marker rectangle can be invalidated below.
				m_lastPntIdx = m_pointIndex;
				m_pointIndex = value;
				
				if (ParentTrace != null)
				{
					// Indexes past the end are clamped only once the trace is ready to plot. For
					// example, with 100 points, 150 becomes 99. Negative values are not clamped.
					if ((m_pointIndex >= ParentTrace.PointCount) && (ParentTrace.ReadyToPlot))
					{
						m_pointIndex = ParentTrace.PointCount - 1;
					}

					// The XDataF/YDataF arrays are read when the type is Float and XDataD/YDataD
					// otherwise; when the chosen arrays are null, X and Y keep their old values.
					if (ParentTrace.DataSetType == DataSetType.Float)
					{
						if ((ParentTrace.XDataF != null) && (ParentTrace.YDataF != null))
						{
							m_x = ParentTrace.XDataF[m_pointIndex];
							m_y = ParentTrace.YDataF[m_pointIndex];
						}
					}
					else 
					{
						if ((ParentTrace.XDataD != null) && (ParentTrace.YDataD != null))
						{
							m_x = ParentTrace.XDataD[m_pointIndex];
							m_y = ParentTrace.YDataD[m_pointIndex];
						}
					}

					if (ParentTrace.Parent != null)
					{
						int left = 0;
						int top = 0;

						if (ParentTrace.ScaledPointArray != null)
						{
							// The 17 by 13 box, grown by twice the line thickness, is placed 8
							// pixels up and left of the scaled point and then shifted again by
							// twice the thickness. For a point at (50,40) with thickness 1, the
							// rectangle starts at (40,30) with size 19 by 15.
							left = ParentTrace.ScaledPointArray[m_pointIndex].X - 8;
							top = ParentTrace.ScaledPointArray[m_pointIndex].Y - 8;
							m_curRect = new System.Drawing.Rectangle(new Point(left - (int)(Shape.LineThickness * 2), top - (int)(Shape.LineThickness * 2)), new Size(17 + (int)(Shape.LineThickness*2), 13 + (int)(Shape.LineThickness*2)));

							// left and top are reused for the previous index, giving srect, the
							// area the marker occupied before the move.
							left = ParentTrace.ScaledPointArray[m_lastPntIdx].X - 8;
							top = ParentTrace.ScaledPointArray[m_lastPntIdx].Y - 8;
						}
						// If ScaledPointArray is null, left and top stay 0 and m_curRect keeps its
						// last value.
						System.Drawing.Rectangle srect = new System.Drawing.Rectangle(new Point(left - (int)(Shape.LineThickness * 2), top - (int)(Shape.LineThickness * 2)), new Size(17 + (int)(Shape.LineThickness*2), 13 + (int)(Shape.LineThickness*2)));

						// Small targeted repaints are used only when no cursor line is shown and
						// the outline is at most 1 pixel thick. Otherwise the whole graph is
						// invalidated, since cursor lines run out to the axis pixel bounds.
						if ((!this.VerticalLine.Visible && !this.HorizontalLine.Visible))
						{
							if (Shape.LineThickness <= 1)
							{
								ParentTrace.Parent.Invalidate(srect);
								ParentTrace.Parent.Invalidate(m_curRect);
								ParentTrace.Parent.Invalidate(ParentTrace.Parent.MarkerDisplay.Bound);
							}
							else
							{
								ParentTrace.Parent.Invalidate();
							}
						}
						else
						{
							ParentTrace.Parent.Invalidate();
						}
					}
				}
				
			}
		}
		#endregion

		#region Attributes and properties for internal using only
		//Attributes for internal use
		private bool m_mkrInfoInit;
		private string m_name;
		private bool m_isReferenced;
		/// <summary>
		/// The *Internal unit fields hold the units set through XUnitsInternal and YUnitsInternal,
		/// alongside the displayed units.
		/// </summary>
		private string m_xFormat,m_xUnits ="",m_xUnitsInternal;
		private IFormatProvider m_xFormatter;
		private string m_yFormat,m_yUnits = "",m_yUnitsInternal;
		private IFormatProvider m_yFormatter;
		/// <summary>
		/// Width of the widest header text measured in the last DrawMkrInfo call.
		/// </summary>
		private double m_mkrHeaderWidth;

		/// <summary>
		/// Gets and sets the origin unit.
		/// </summary>
		internal string XUnitsInternal
		{
			get{return m_xUnitsInternal;}
			// The chained assignment sets both the internal and the displayed units and skips the
			// XUnits setter, so no repaint is requested.
			set{m_xUnitsInternal = m_xUnits = value;}
		}

		/// <summary>
		/// Gets and sets the origin unit.
		/// </summary>
		internal string YUnitsInternal
		{
			get{return m_yUnitsInternal;}
			// Same as XUnitsInternal, for Y.
			set{m_yUnitsInternal = m_yUnits = value;}
		}

		internal double MkrHeaderWidth
		{
			get
			{
				return m_mkrHeaderWidth;
			}
			set
			{
				m_mkrHeaderWidth = value;
			}
		}

		/// <summary>
		/// Assigned by DrawMkrInfo on every call and copied into the shape by the Shape setter. It
		/// stays null until something assigns it, since neither constructor does.
		/// </summary>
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

		/// <summary>
		/// Every repainting setter checks this for null first, so a marker not yet on a trace only
		/// stores values.
		/// </summary>
		internal Trace ParentTrace
		{
			get
			{
				return m_parentTrace;
			}
			set
			{
				m_parentTrace = value;
			}
		}

		internal bool CtxtMenuAdded
		{
			get
			{
				return m_ctxtMenuAdded;
			}
			set
			{
				m_ctxtMenuAdded = value;
			}
		}

		internal bool MkrInfoInit
		{
			set{ m_mkrInfoInit = value;}
			get{ return m_mkrInfoInit;}
		}

		internal bool IsReferenced
		{
			set{ m_isReferenced = value;}
			get{ return m_isReferenced;}
		}
		
		private GraphBase m_parent;
		private Trace m_parentTrace;
		private int m_mkrIdx=0;				
		private Shape m_mkrShape;
		private Line m_vLine;					
		private Line m_hLine;				
		private bool m_visible;					
		/// <summary>
		/// Rectangle around the marker at its current point, computed by the PointIndex setter.
		/// Visible invalidates it and ShapeRect exposes it.
		/// </summary>
		private System.Drawing.Rectangle m_curRect;
		private bool m_trackingEnabled;			
		/// <summary>
		/// m_lastPntIdx holds the index from before the latest PointIndex assignment.
		/// </summary>
		private int m_pointIndex, m_lastPntIdx;
		private double m_x;						
		private double m_y;					
		private MarkerCollection m_deltaMarkers;
		private MarkerCollection m_linkedMarkers;
		private bool m_ctxtMenuAdded;
		private Utility m_utility;

		internal int MarkerIndex
		{
			set
			{
				m_mkrIdx = value;
			}
			get
			{
				return m_mkrIdx;
			}
		}

		internal System.Drawing.Rectangle ShapeRect
		{
			set
			{
			   m_curRect = value;
			}
			get
			{
				return m_curRect;
			}
		}
		#endregion
		#region Internal methods

		internal int GetPntIdxAt1stViewablePosition(Trace parentTrace, GraphBase parent)
		{
			// Walks the scaled points in order and takes the first one inside the plot area,
			// converting its position with ToDataPointIndex. The field is written directly, so
			// there is no clamping, no X/Y refresh and no repaint. If no point is visible, the
			// current index is returned unchanged.
			for (int i = 0; i < parentTrace.PointCount; i++)
			{
				if (parent.IsInPlotArea(parentTrace.ScaledPointArray[i].X, parentTrace.ScaledPointArray[i].Y))
				{
					m_pointIndex = parent.ToDataPointIndex(i);
					break;
				}
			}
			return m_pointIndex;
		}

		internal void DrawMarker(Graphics g, int pointIndex, Trace parentTrace, GraphBase parent)
		{
			// Pens for the shape and both cursor lines are created up front and released in
			// finally, even if drawing throws.
			Pen pen = new Pen(Shape.Color, Shape.LineThickness);

			Pen pen1 = new Pen(this.HorizontalLine.Color, this.HorizontalLine.Thickness);
			pen1.DashStyle = this.HorizontalLine.DashStyle;
			Pen pen2 = new Pen(this.VerticalLine.Color, this.VerticalLine.Thickness);
			pen2.DashStyle = this.VerticalLine.DashStyle;
			try
			{
				if (Shape.Visible == true)
				{
					//Draw Marker
					m_utility.DrawShape(g, pen, parentTrace.ScaledPointArray[pointIndex], Shape.Type, Shape.Size);
				}

				
				// The cursor is anchored at the scaled position of the pointIndex argument, not at
				// the PointIndex property.
				int xLoc = parentTrace.ScaledPointArray[pointIndex].X;
				int yLoc = parentTrace.ScaledPointArray[pointIndex].Y;

				//Draw Cursor
				if ((this.HorizontalLine.Visible == true) || (this.VerticalLine.Visible == true))
				{
					// pen1 (horizontal style) and pen2 (vertical style) are passed in that order.
					// Cursor lines are drawn even when the shape itself is hidden.
					DrawCursor(g, pen1, pen2, xLoc, yLoc);
				}
			}
			finally
			{
				if (pen!=null)
					pen.Dispose();
				if (pen1!=null)
					pen1.Dispose();
				if (pen2!=null)
					pen2.Dispose();
			}
		}

		internal void DrawMarkerAtPoint(Graphics g, Trace parentTrace, GraphBase parent, System.Drawing.Point point)
		{
			Pen pen = new Pen(Shape.Color, Shape.LineThickness);
			try
			{
				// Unlike the marker-display variant, this draws even when Shape.Visible is false.
				m_utility.DrawShape(g, pen, point, Shape.Type, Shape.Size);
			}
			finally{pen.Dispose();}
		}

		internal void DrawMarkerAtPointOfMarkerDisplay(Graphics g, Trace parentTrace, GraphBase parent, System.Drawing.Point point)
		{
			// A hidden shape leaves the readout row without a glyph, but DrawMkrInfo still draws
			// the text.
			if (Shape.Visible == false)
				return;

			Pen pen = new Pen(Shape.Color, Shape.LineThickness);
			try
			{
				m_utility.DrawShape(g, pen, point, Shape.Type, Shape.Size);
			}
			finally{pen.Dispose();}
		}

		internal void DrawMkrInfo(Graphics g, GraphBase parent , Trace parentTrace, int mkrIdx)
		{
			// The graph passed in becomes this marker's Parent, so the Shape setter and later
			// calls see it.
			this.Parent = parent;  
			SolidBrush brush_tColor = new SolidBrush(parentTrace.Line.Color);
			SolidBrush brush_mColor = new SolidBrush(this.Shape.Color);
			SolidBrush back_Color = new SolidBrush(this.Parent.MarkerDisplay.BackColor);
			SolidBrush child_Color = new SolidBrush(this.Parent.MarkerDisplay.FontColor);

			// Each row's vertical position is Location.Y plus LineCount times LineHeight, so the
			// row placement comes from the shared MarkerDisplay state.
			PointF pos = new PointF(this.Parent.MarkerDisplay.Location.X, 
				this.Parent.MarkerDisplay.Location.Y + this.Parent.MarkerDisplay.LineCount * this.Parent.MarkerDisplay.LineHeight);
			// The name text starts 19 pixels right of the display's left edge. The glyph point
			// below lands 8 pixels left of that, at Location.X + 11, and 6 pixels down.
			PointF mkr_pos = new PointF(this.Parent.MarkerDisplay.Location.X + 13 + 6, 
				this.Parent.MarkerDisplay.Location.Y + this.Parent.MarkerDisplay.LineCount * this.Parent.MarkerDisplay.LineHeight);

			RectangleF mkr_rect = new RectangleF(pos, (SizeF)this.Parent.MarkerDisplay.Size);
			RectangleF mkrDesc_rect = new RectangleF(mkr_pos, (SizeF)this.Parent.MarkerDisplay.Size);

			// do draw mkr
			System.Drawing.Point point = new Point((int)(mkr_pos.X - 6 - 2), (int)(mkr_pos.Y + 6));
			// Visible gates the glyph, and DrawMarkerAtPointOfMarkerDisplay also checks
			// Shape.Visible.
			if (this.Visible == true)
			{
				this.DrawMarkerAtPointOfMarkerDisplay(g, parentTrace, parent, point);
			}

			// mkr desc pos 1
			PointF xValue_pos = new PointF(this.Parent.MarkerDisplay.XBound.Location.X,
				this.Parent.MarkerDisplay.XBound.Location.Y + this.Parent.MarkerDisplay.LineCount * this.Parent.MarkerDisplay.LineHeight);
			PointF yValue_pos = new PointF(this.Parent.MarkerDisplay.YBound.Location.X,
				this.Parent.MarkerDisplay.YBound.Location.Y + this.Parent.MarkerDisplay.LineCount * this.Parent.MarkerDisplay.LineHeight);

			RectangleF xValue_rect = new RectangleF(xValue_pos, this.Parent.MarkerDisplay.XBound.Size);
			RectangleF yValue_rect = new RectangleF(yValue_pos, this.Parent.MarkerDisplay.YBound.Size);

			// mkrname
			string mkrDesc = string.Format("{0} {1} {2}", this.DisplayName, ResMgr.GetString("On"), parentTrace.DisplayName);
			SizeF descSize = g.MeasureString(mkrDesc, this.Parent.MarkerDisplay.Font);
			// The measured header width is kept in MkrHeaderWidth; delta rows below can only
			// increase it.
			this.MkrHeaderWidth = descSize.Width;

			// The double arrays are read first and the float arrays afterwards, so when both exist
			// the float value wins. With neither, the value stays 0. Values come from the
			// parentTrace argument.
			double x=0, y=0;

			// get trace's value
			if (parentTrace.XDataD != null)
			{
				x = parentTrace.XDataD[this.PointIndex];
			}
			if (parentTrace.XDataF != null)
			{
				x = parentTrace.XDataF[this.PointIndex];
			}
			if (parentTrace.YDataD != null)
			{
				y = parentTrace.YDataD[this.PointIndex];
			}
			if (parentTrace.YDataF != null)
			{
				y = parentTrace.YDataF[this.PointIndex];
			}
			// X and Y are refreshed from the data on every readout, independently of the
			// PointIndex setter.
			m_x = x;
			m_y = y;

			// mkr value string
			string xValue_str = FormattedValue(x, "  X:", this.XFormatProvider, this.XFormat, this.XUnits);
			string yValue_str = FormattedValue(y, "  Y:", this.YFormatProvider, this.YFormat, this.YUnits);

			// All text uses the font-colour brush. Each value is clipped to its column width and
			// to one LineHeight.
			try
			{
				// draw name
				g.DrawString(mkrDesc, this.Parent.MarkerDisplay.Font, child_Color, mkrDesc_rect);

				// draw mkrs' value
				g.DrawString(xValue_str, this.Parent.MarkerDisplay.Font, child_Color, 
					new RectangleF(xValue_rect.Location, new SizeF(xValue_rect.Size.Width, this.Parent.MarkerDisplay.LineHeight)));
				g.DrawString(yValue_str, this.Parent.MarkerDisplay.Font, child_Color, 
					new RectangleF(yValue_rect.Location, new SizeF(yValue_rect.Size.Width, this.Parent.MarkerDisplay.LineHeight)));

				// Advances the shared row counter so the next row, whether a delta marker or
				// another marker's readout, goes below this one.
				this.Parent.MarkerDisplay.LineCount++;

				#region delta mkrs
				// delta mkrs
				if ((this.DeltaMarkers.Count != 0)
					&& (this.ParentTrace.Parent.DataPlotted == true)/*there is data*/)
				{
					// Delta rows are drawn only once the graph reports DataPlotted. Null entries
					// are skipped without using a row.
					double[] dX = new double[this.DeltaMarkers.Count];
					double[] dY = new double[this.DeltaMarkers.Count];
					// These are declared outside the loop, so a delta marker whose trace has no
					// data arrays reuses the previous entry's values.
					double tempDstX = 0;
					double tempDstY = 0;

					for (int i = 0; i < this.DeltaMarkers.Count; i++)
					{
						if (this.DeltaMarkers[i] != null)
						{
							// get dmkrs' value
							if (this.DeltaMarkers[i].ParentTrace.XDataD != null)
							{
								tempDstX = this.DeltaMarkers[i].ParentTrace.XDataD[this.DeltaMarkers[i].PointIndex];
							}
							if (this.DeltaMarkers[i].ParentTrace.XDataF != null)
							{
								tempDstX = this.DeltaMarkers[i].ParentTrace.XDataF[this.DeltaMarkers[i].PointIndex];
							}
							if (this.DeltaMarkers[i].ParentTrace.YDataD != null)
							{
								tempDstY = this.DeltaMarkers[i].ParentTrace.YDataD[this.DeltaMarkers[i].PointIndex];
							}
							if (this.DeltaMarkers[i].ParentTrace.YDataF != null)
							{
								tempDstY = this.DeltaMarkers[i].ParentTrace.YDataF[this.DeltaMarkers[i].PointIndex];
							}

							// do dmkrs' marker pos
							mkr_pos = new PointF(this.Parent.MarkerDisplay.Location.X + 13 + 6, 
								this.Parent.MarkerDisplay.Location.Y + this.Parent.MarkerDisplay.LineCount * this.Parent.MarkerDisplay.LineHeight);
							// Each delta row reads "To", then the delta marker's glyph, then its
							// name. The glyph is placed 6 pixels past the measured width of "To".
							string middleStr = "To";
							SizeF middleSize = g.MeasureString(middleStr, this.Parent.MarkerDisplay.Font);
							PointF middlePT = new PointF(this.Parent.MarkerDisplay.Location.X + 13 + 6, mkr_pos.Y);
							RectangleF middle_rect = new RectangleF(middlePT, new Size(30,20));
							
							point = new Point((int)(middlePT.X + 6 + middleSize.Width), (int)(mkr_pos.Y + 6));
							// draw dmkrs' marker
							this.DeltaMarkers[i].DrawMarkerAtPointOfMarkerDisplay(g, this.DeltaMarkers[i].ParentTrace, this.DeltaMarkers[i].ParentTrace.Parent, point);
					

							// The name starts 6 pixels right of the glyph point.
							PointF tempPT = new PointF(point.X + 6, mkr_pos.Y);
							mkrDesc_rect = new RectangleF(tempPT, (SizeF)this.Parent.MarkerDisplay.Size);

							// dmkrs' desc pos 2
							xValue_pos = new PointF(this.Parent.MarkerDisplay.XBound.Location.X,
								this.Parent.MarkerDisplay.XBound.Location.Y + this.Parent.MarkerDisplay.LineCount * this.Parent.MarkerDisplay.LineHeight);
							yValue_pos = new PointF(this.Parent.MarkerDisplay.YBound.Location.X,
								this.Parent.MarkerDisplay.YBound.Location.Y + this.Parent.MarkerDisplay.LineCount * this.Parent.MarkerDisplay.LineHeight);

							xValue_rect = new RectangleF(xValue_pos, this.Parent.MarkerDisplay.XBound.Size);
							yValue_rect = new RectangleF(yValue_pos, this.Parent.MarkerDisplay.YBound.Size);

							// dmkrs name
							mkrDesc = string.Format("{0} On {1}", this.DeltaMarkers[i].DisplayName, this.DeltaMarkers[i].ParentTrace.DisplayName);		
							string headerStr = middleStr + mkrDesc;
							SizeF tempSize = g.MeasureString(headerStr, this.Parent.MarkerDisplay.Font);
							// The header width becomes the larger of this row's "To" plus name
							// text and the widest so far.
							this.MkrHeaderWidth = this.Parent.Utility.GetMaxFrom(tempSize.Width, this.MkrHeaderWidth);

							// Differences are delta marker minus this marker. With this marker at
							// x = 2.0 and a delta marker at x = 5.5, dX is 3.5 and prints without
							// a sign. Reversed, it prints as the magnitude 3.5 with " - " after
							// the prefix.
							dX[i] = tempDstX - x;
							dY[i] = tempDstY - y;
							// dmkrs' value string
							xValue_str = FormattedValue(dX[i], "dX:", this.XFormatProvider, this.XFormat, this.XUnits);
							yValue_str = FormattedValue(dY[i], "dY:", this.YFormatProvider, this.YFormat, this.YUnits);

							// draw mkrs' name 
							g.DrawString(middleStr, this.Parent.MarkerDisplay.Font, child_Color, middle_rect);
							g.DrawString(mkrDesc, this.Parent.MarkerDisplay.Font, child_Color, mkrDesc_rect);
							
							// draw mkrs' value
							g.DrawString(xValue_str, this.Parent.MarkerDisplay.Font, child_Color, 
								new RectangleF(xValue_rect.Location, new SizeF(xValue_rect.Size.Width, this.Parent.MarkerDisplay.LineHeight)));
							g.DrawString(yValue_str, this.Parent.MarkerDisplay.Font, child_Color, 
								new RectangleF(yValue_rect.Location, new SizeF(yValue_rect.Size.Width, this.Parent.MarkerDisplay.LineHeight)));

							// One row per drawn delta marker.
							this.Parent.MarkerDisplay.LineCount++;
						}
					}
				}
				#endregion
			}
			finally
			{
				// All four brushes are disposed here whether or not drawing succeeded.
				if (brush_mColor != null)
					brush_mColor.Dispose();
				if (brush_tColor != null)
					brush_tColor.Dispose();
				if (child_Color != null)
					child_Color.Dispose();
				if (back_Color != null)
					back_Color.Dispose();
			}
		}
		#endregion
		#region Private methods
		private void DrawCursor(Graphics g, System.Drawing.Pen pen, System.Drawing.Pen vPen, int x, int y)
		{
			// Gap in pixels left on each side of the point for the cursor lines, by shape size:
			// Large 6, Medium 5, Small 4, Smaller 3, Smallest 2. Any other size keeps 6.
			int smallCursorPix = 6;
			if (this.Shape.Size == ShapeSize.Large)
			{
				smallCursorPix = 6;
			}
			if (this.Shape.Size == ShapeSize.Medium)
			{
				smallCursorPix = 5;
			}
			if (this.Shape.Size == ShapeSize.Small)
			{
				smallCursorPix = 4;
			}
			if (this.Shape.Size == ShapeSize.Smaller)
			{
				smallCursorPix = 3;
			}
			if (this.Shape.Size == ShapeSize.Smallest)
			{
				smallCursorPix = 2;
			}

			// A visible shape gets a gap so the lines stop short of it; a hidden shape lets the
			// lines meet at the point.
			if (this.Shape.Visible == true)
			{
				DrawCursorExcludeShape(g, pen, vPen, x, y, smallCursorPix);
			}
			else
			{
				DrawCursorIncludeShape(g, pen, vPen, x, y);
			}
		}
		#endregion

		#region Internal Methods

		internal void MoveLinkedMarkers()
		{
			// Linked markers follow this marker's index through their own PointIndex setter, which
			// refreshes their X/Y and repaints. A linked marker whose trace has no more than
			// PointIndex points is left where it is.
			if (this.LinkedMarkers.Count != 0)
			{
				for (int i = 0; i < this.LinkedMarkers.Count; i++)
				{
					if (this.PointIndex < this.LinkedMarkers[i].ParentTrace.PointCount)
					{
						this.LinkedMarkers[i].PointIndex = this.PointIndex;
					}
				}
			}
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// pen draws the horizontal line and vPen the vertical one, matching the order DrawCursor
		/// receives them.
		/// </summary>
		private void DrawCursorExcludeShape(Graphics g, System.Drawing.Pen pen, System.Drawing.Pen vPen , int x, int y, int pix)
		{
			// Each axis line is drawn as two segments running from the axis pixel bounds toward
			// the point and stopping pix pixels short. With pix 4 at (100,50), the vertical pieces
			// end at y 54 and 46 and the horizontal ones at x 96 and 104.
			if (this.VerticalLine.Visible == true)
			{
				g.DrawLine(vPen, new Point(x, ParentTrace.Parent.YAxis.MaxPix),
					new Point(x, y + pix));
				g.DrawLine(vPen, new Point(x, ParentTrace.Parent.YAxis.MinPix),
					new Point(x, y - pix));
			}

			if (this.HorizontalLine.Visible == true)
			{
				g.DrawLine(pen, new Point(x - pix, y), 
					new Point(ParentTrace.Parent.XAxis.MinPix, y));
				g.DrawLine(pen, new Point(x + pix, y), 
					new Point(ParentTrace.Parent.XAxis.MaxPix, y));
			}			
		}

		private void DrawCursorIncludeShape(Graphics g, System.Drawing.Pen pen, System.Drawing.Pen vPen , int x, int y)
		{
			// Same segments as above, but both run right up to the point, so they meet where the
			// hidden shape would be.
			if (this.VerticalLine.Visible == true)
			{
				g.DrawLine(vPen, new Point(x, ParentTrace.Parent.YAxis.MaxPix),
					new Point(x,  y));
				g.DrawLine(vPen, new Point(x, ParentTrace.Parent.YAxis.MinPix),
					new Point(x, y));
			}

			if (this.HorizontalLine.Visible == true)
			{
				g.DrawLine(pen, new Point(x, y), 
					new Point(ParentTrace.Parent.XAxis.MinPix, y));
				g.DrawLine(pen, new Point(x, y), 
					new Point(ParentTrace.Parent.XAxis.MaxPix, y));
			}
		}

		internal void InitMkrFormatUnits(GraphBase parent)
		{
			// Only values still equal to the "DEFAULT" sentinel are replaced, so anything set
			// explicitly survives. Assignments go through the property setters, so each new format
			// is trial-formatted, may throw ArgumentException, and repaints the graph if the
			// marker is attached.
			if (parent.GraphType == GraphType.WaveformGraph)
			{
				if (XUnits == "DEFAULT")
				{
					XUnits = "s";
				}
				if(YUnits == "DEFAULT")
				{
					YUnits = "V";
				}

				if (XFormat == "DEFAULT")
				{
					XFormat = "A4";
				}
				if (YFormat == "DEFAULT")
				{
					YFormat = "A4";
				}
			}
			else if(parent.GraphType == GraphType.XYGraph)
			{
				// XY graphs get no units and a "G" X format.
				if(XUnits =="DEFAULT")
				{
					XUnits = "";
				}
				if(YUnits == "DEFAULT")
				{
					YUnits = "";
				}

				if(XFormat == "DEFAULT")
				{
					XFormat = "G";
				}
				if(YFormat == "DEFAULT")
				{
					YFormat = "A4";
				}
			}
			else if (parent.GraphType == GraphType.MagnitudeSpectrumGraph)
			{
				// Magnitude spectra label X in Hz and use "Mt4" for Y.
				if (XUnits == "DEFAULT")
				{
					XUnits = "Hz";
				}
				if(YUnits == "DEFAULT")
				{
					YUnits = "";
				}

				if (XFormat == "DEFAULT")
				{
					XFormat = "A4";
				}
				if (YFormat == "DEFAULT")
				{
					YFormat = "Mt4";
				}
			}
			else if (parent.GraphType == GraphType.PhaseSpectrumGraph)
			{
				if (XUnits == "DEFAULT")
				{
					XUnits = "Hz";
				}
				if(YUnits == "DEFAULT")
				{
					// The leading space is part of the unit because units are appended directly
					// after the number.
					YUnits = " rad";
				}
				if (XFormat == "DEFAULT")
				{
					XFormat = "A4";
				}
				if (YFormat == "DEFAULT")
				{
					YFormat = "Mt4";
				}
			}
			else if (parent.GraphType == GraphType.StripChart)
			{
				// Strip charts get the same units and formats as XY graphs.
				if (XUnits == "DEFAULT")
				{
					XUnits = "";
				}
				if (YUnits == "DEFAULT")
				{
					YUnits = "";
				}
				if (XFormat == "DEFAULT")
				{
					XFormat = "G";
				}
				if (YFormat == "DEFAULT")
				{
					YFormat = "A4";
				}
			}
			else
			{
				// Any other graph type gets no units and "A4" for both axes.
				if (XUnits == "DEFAULT")
				{
					XUnits = "";
				}
				if(YUnits == "DEFAULT")
				{
					YUnits = "";
				}

				if (XFormat == "DEFAULT")
				{
					XFormat = "A4";
				}
				if (YFormat == "DEFAULT")
				{
					YFormat = "A4";
				}
			}
		}

		private string FormattedValue(double x, string prefix, IFormatProvider formatProvider, string format, string unit)
		{
			string value, content;
			// The magnitude is formatted and the sign is rendered separately. For x = -0.25 with
			// prefix "  X:" and unit "V", the result is "  X: - " followed by the formatted 0.25
			// and "V". Non-negative values get three spaces instead of the " - ".
			double tempV = Math.Abs(x);

			value = this.GetFormattedValueNearBound(formatProvider, format, tempV);
			// pay attention the sequence
			value = value + unit;

			if (x >= 0)
			{
				content = string.Format("{0}   {1}", prefix, value);
			}
			else
			{
				content = string.Format("{0} - {1}", prefix, value);
			}
			return content;
		}

		private string FormattedStripChartXValue(double x, string prefix, IFormatProvider formatProvider, string format, string unit, GraphBase parent)
		{
			double d = 0;
			DateTime time = new DateTime(1753,1,1,0,0,0,0);
			string tempStrFm = "";
			string value = "";
			string content = "";
			// An empty unit means x is milliseconds since the graph's InitPlotTime, printed as a
			// date-time with the given format and the graph's CultureInfo. The unit "s" divides by
			// 1000, so 2500 becomes 2.5 before formatting. Any other unit leaves the value empty,
			// so only the unit is shown.
			if (unit == "")
			{
				tempStrFm = format;
				time = parent.InitPlotTime.AddMilliseconds(x);
				value = time.ToString(tempStrFm, parent.CultureInfo);

			}
			else if (unit == "s")
			{
				tempStrFm = string.Format("{{0:{0}}}", format);
				d = x / 1000;
				if (formatProvider != null)
				{
					IFormatProvider fp = formatProvider;
					string fmt = tempStrFm;
					object[] args = {d};
					value = string.Format(fp, fmt, args);
				}
				else
				{
					value = string.Format(tempStrFm, d);
				}
			}
			// pay attention the sequence
			value += unit;

			if (x >= 0)
			{
				content = string.Format("{0}   {1}", prefix, value);
			}
			else
			{
				content = string.Format("{0} - {1}", prefix, value);
			}
			return content;
		}

		private string FormattedStripChartDeltaXValue(double x, string prefix, IFormatProvider formatProvider, string format, string unit)
		{
			double d = 0;
			DateTime time = new DateTime(1753,1,1,0,0,0,0);
			string tempStrFm = "";
			string value = "";
			string content = "";
			// For strip charts, an empty unit is turned into seconds: the format is forced to
			// "A4", the unit becomes "s", and x is divided by 1000.
			if (unit == "" && this.Parent.GraphType == GraphType.StripChart)
			{
				format = "A4";
				tempStrFm = string.Format("{{0:{0}}}", format);

				unit = "s";
				d = x / 1000;
				if (formatProvider != null)
				{
					IFormatProvider fp = formatProvider;
					string fmt = tempStrFm;
					object[] args = {d};
					value = string.Format(fp, fmt, args);
				}
				else
				{
					value = string.Format(tempStrFm, d);
				}
			}
			else if(unit == "s" && this.Parent.GraphType == GraphType.StripChart)
			{
				tempStrFm = string.Format("{{0:{0}}}", format);
				d = x / 1000;
				if (formatProvider != null)
				{
					IFormatProvider fp = formatProvider;
					string fmt = tempStrFm;
					object[] args = {d};
					value = string.Format(fp, fmt, args);
				}
				else
				{
					value = string.Format(tempStrFm, d);
				}
			}
			else
			{
				// Outside strip charts, the absolute value is formatted, so the sign appears only
				// through the " - " separator added below.
				tempStrFm = string.Format("{{0:{0}}}", format);
				if (formatProvider != null)
				{
					if (x >= 0)
					{
						IFormatProvider fp = formatProvider;
						string fmt = tempStrFm;
						object[] args = {x};
						value = string.Format(fp, fmt, args);
					}
					else
					{
						IFormatProvider fp = formatProvider;
						string fmt = tempStrFm;
						object[] args = {-x};
						value = string.Format(fp, fmt, args);
					}
				}
				else
				{
					if (x >= 0)
					{
						value = string.Format(tempStrFm, x);
					}
					else
					{
						value = string.Format(tempStrFm, -x);
					}
				}
			}
			
			// pay attention the sequence
			value += unit;

			if (x >= 0)
			{
				content = string.Format("{0}   {1}", prefix, value);
			}
			else
			{
				content = string.Format("{0} - {1}", prefix, value);
			}

			return content;
		}
		
		internal string GetFormattedValueNearBound(IFormatProvider formatProvider, string format, double min)
		{
			// The parameter min is the value to print; FormattedValue passes an absolute value.
			string value = "";
			
				// Values beyond ±1e300 are printed in standard exponential notation without the
				// provider. A leading A, M, m or S specifier is rewritten to "E" plus its digits,
				// skipping a second letter "t", so "A4" and "Mt4" both become "E4". Other
				// specifiers are used as given.
				if ((min < -1e+300) || (min > 1e+300))
				{
					// For these letters the format needs at least two characters, and an empty
					// format throws at Substring before any letter is checked.
					if ((format.Substring(0,1) == "A") || (format.Substring(0,1) == "M" || (format.Substring(0,1) == "m") || (format.Substring(0,1) == "S")))
					{
						int l = 1;
						string nr =  "1";

						int fLength = format.Length;
						if (format.Substring(1,1) == "t")
						{
							l = fLength - 2;
							nr = format.Substring(2,l);
							format = "E" + nr;
						}
						else
						{
							l = fLength -1;
							nr = format.Substring(1,l);
							format = "E" + nr;
						}
					}
					format = String.Format("{{0:{0}}}", format);
					value = String.Format(format, min);
				}
				else
				{
					// In range, the value goes through the caller's provider, or through the
					// current culture when that provider is null.
					format = String.Format("{{0:{0}}}", format);
					if (formatProvider != null)
					{
						IFormatProvider fp = formatProvider;
						string fmt = format;
						object[] args = {min};
						value = string.Format(fp, fmt, args);
					}
					else
					{
						value = String.Format(format, min);
					}
				}				
			return value;
		}
		#endregion	
	}
	#endregion
}
