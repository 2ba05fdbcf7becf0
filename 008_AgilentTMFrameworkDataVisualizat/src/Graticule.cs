/*
 * Holds the styling of a graph's grid lines and edge ticks, and paints them onto a Graphics for a
 * parent GraphBase. Each setter stores a changed value and, once a parent is attached, invalidates
 * only the plot area so the next paint uses it. DrawGraticule is the entry point. It makes one pen
 * from XColor for vertical lines and the top and bottom edges, and one from YColor for horizontal
 * lines and the left and right edges. It draws the grid lines at grid thickness and dash style,
 * then reuses both pens solid at Thickness for the edge ticks. Every grid and edge routine
 * branches on the axis CoordStyle: linear ones step by MajorTick.Spacing from a value aligned to
 * the other axis's intercept and map it through the parent's Scaler, and log ones draw the
 * multiples 1..9 of each decade, clipped to the plot area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Draws the grid lines and edge ticks of a graph's plot area.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class Graticule
	{
		/// <summary>
		/// Graph whose axes, margins, plot area and scaler the draw routines read; while it is null
		/// the setters only store values.
		/// </summary>
		GraphBase m_parent;
		Color m_color;
		/// <summary>
		/// Pen width for grid lines only. The Thickness setter overwrites it, while GridThickness
		/// changes it alone, so the grid can differ from the edge ticks until Thickness is set
		/// again.
		/// </summary>
		float m_gridThickness = 1;
		/// <summary>
		/// Colour of the pen for vertical grid lines and top and bottom edge ticks; m_yColor serves
		/// horizontal lines and the left and right edges.
		/// </summary>
		Color m_xColor;
		Color m_yColor;
		DashStyle m_gridDashStyle;
		/// <summary>
		/// Pen width used for the edge ticks once the grid lines are drawn.
		/// </summary>
		float m_thickness = 1;
		AnchorStyles m_tickStyle;
		GridStyle m_gridStyle;
		/// <summary>
		/// Pixel row of the horizontal edge the current X routine works on. Each linear routine
		/// sets it before use, so it carries nothing between calls; m_gXInterceptPix is the same
		/// for the left or right column.
		/// </summary>
		int m_gYInterceptPix;
		int m_gXInterceptPix;
		/// <summary>
		/// Draws every linear grid line and tick through DrawTick.
		/// </summary>
		Utility m_utility;

		/// <summary>
		/// Creates a default graticule object.
		/// </summary>
		public Graticule() 
		{
			// Defaults give no grid lines but silver ticks on all four edges.
			this.m_color = Color.Silver;
			this.m_xColor = Color.Silver;
			this.m_yColor = Color.Silver;
			this.m_gridDashStyle = DashStyle.Solid;
			this.m_gYInterceptPix = 0;
			this.m_gridStyle = GridStyle.None;
			this.m_tickStyle = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			this.m_utility = new Utility();
		}
		
		/// <summary>
		/// Creates a graticule object with specific parameters.
		/// </summary>
		public Graticule(Color color, DashStyle lineStyle, AnchorStyles tickStyle, GridStyle gridStyle, float thick, Color xColor, Color yColor) 
		{
			this.m_color = color; //[Graph].Grid.Color
			this.m_xColor = xColor;
			this.m_yColor = yColor;
			// Goes through the property setters, so a Custom dash style or a non-positive
			// thickness throws here too. If thick equals the initial 1 the setter is skipped, and
			// the grid thickness stays 1 as well.
			this.GridDashStyle = lineStyle;
			this.Thickness = thick;
			this.m_gridStyle = gridStyle;
			this.m_tickStyle = tickStyle;
			this.m_utility = new Utility();
		}

		[Description("Ticking Style at the verticle and horizontal edge of graticule.")]
		[DefaultValue(AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top)]
		public AnchorStyles TickStyle
		{
            get { return this.m_tickStyle; }
            set
            { 
				// Every setter follows this pattern: store only on change, then repaint just the
				// plot area if a graph is attached.
				if (this.m_tickStyle != value)
				{
					this.m_tickStyle = value;
					if (this.Parent != null)
					{
						this.Parent.Invalidate(this.Parent.PlotArea.Bound);
					}
				}
            }
		}

		[Description("Gridding Style at the verticle and horizontal direction of graticule")]
		[DefaultValue(GridStyle.None)]
		[NotifyParentProperty(true)]
		public GridStyle GridStyle
		{
            get { return this.m_gridStyle; }
            set
            { 
				if (this.m_gridStyle != value)
				{
					this.m_gridStyle = value;
					if (this.Parent != null)
					{
						this.Parent.Invalidate(this.Parent.PlotArea.Bound);
					}
				}
            }
		}

		[Description("The color of the graticule lines.")]
		[DefaultValue(typeof(Color), "Silver")]
		[NotifyParentProperty(true)]
		public Color Color
		{
			get { return this.m_color; }
			set 
			{ 
				if (this.m_color == value)
				{
					return;
				}
				// Once Color changes, any XColor or YColor set separately is replaced. Each of
				// those setters may also invalidate before the final invalidate below.
				this.m_color = value; 
				// The per-axis colours follow Color, with or without a parent attached.
				this.XColor = value;
				this.YColor = value;
				if (this.Parent != null)
				{
					this.Parent.Invalidate(this.Parent.PlotArea.Bound);
				}
			}
		}

		[Description("Indicates selected dash style in the DashStyle Enumeration when drawing a line. ")]
		[DefaultValue(DashStyle.Solid)]
        public DashStyle GridDashStyle
		{
            get { return this.m_gridDashStyle; }
            set
            { 
				if (this.m_gridDashStyle != value)
				{
					//DashStyle.Custom is illegal value for GridDashstyle
					if (value == DashStyle.Custom)
					{
						// Thrown before storing, so the previous style stays in force.
						throw new ArgumentException(ResMgr.GetString("InvalidDashStyle"));
					}				

					this.m_gridDashStyle = value;
					
					if (this.Parent != null)
					{
						this.Parent.Invalidate(this.Parent.PlotArea.Bound);
					}
				}
			}
		}

		[Description("Line thickness, in float data type")]
		[DefaultValue(1f)]
		public float Thickness
		{
            get { return this.m_thickness; }
            set
            { 
				if (this.m_thickness != value)
				{
					// Zero or negative widths throw before anything is stored. The check runs only
					// when the value differs, so assigning the current value never throws.
					if (value <=0)
					{
						throw new ArgumentException(ResMgr.GetString("RequirePositive"));
					}
					this.m_thickness = value;
					// Setting Thickness also resets the grid line width, so GridThickness must be
					// assigned after Thickness to make them differ.
					this.m_gridThickness = value;
					if (this.Parent != null)
					{
						this.Parent.Invalidate(this.Parent.PlotArea.Bound);
					}
				}
            }
		}

		public override string ToString()
		{
			return string.Format("GridStyle={0}, Color={1}",this.GridStyle, this.Color);
		}

		/// <summary>
		/// Assigned by the owning graph. DrawHorzGrid reads YAxis through this property rather than
		/// its parent argument, so it must be set before drawing.
		/// </summary>
		internal GraphBase Parent
		{
			get { return m_parent; }
			set { m_parent = value; }
		}

		[DefaultValue(1f)]
		[Description("Line thickness, in float data type")]
		[Category("Graph")]
		internal float GridThickness
		{
			get
			{
				return this.m_gridThickness;
			}
			set
			{
				if (this.m_gridThickness != value)
				{
					this.m_gridThickness = value;
					if (this.Parent != null)
					{
						this.Parent.Invalidate(this.Parent.PlotArea.Bound);
					}
				}
			}
		}

		internal Utility Utility
		{
			get{return this.m_utility;}
		}

		internal Color XColor
		{
			get
			{
				return this.m_xColor;
			}
			set
			{
				if (this.m_xColor != value)
				{
					this.m_xColor = value;
					if (this.Parent != null)
					{
						this.Parent.Invalidate(this.Parent.PlotArea.Bound);
					}
				}
			}
		}

		internal Color YColor
		{
			get
			{
				return this.m_yColor;
			}
			set
			{
				if (this.m_yColor != value)
				{
					this.m_yColor = value;
					if (this.Parent != null)
					{
						this.Parent.Invalidate(this.Parent.PlotArea.Bound);
					}
				}
			}
		}

		#region draw graticule
		/// <summary>
		/// Order matters: grid lines come first with grid width and dash, then the same pens are
		/// switched to solid at Thickness so edge ticks are drawn over them.
		/// </summary>
		internal void DrawGraticule(Graphics g, GraphBase parent)
		{	
			// The using blocks dispose both pens even if drawing throws.
			using (Pen xpen = new Pen(this.m_xColor, this.m_gridThickness))
			{
				using (Pen ypen = new Pen(this.m_yColor, this.m_gridThickness))
				{				
					xpen.DashStyle = this.m_gridDashStyle;
					ypen.DashStyle = this.m_gridDashStyle;
					
					if (this.m_gridStyle == GridStyle.Both|| this.m_gridStyle == GridStyle.VerticalOnly)
					{				
						DrawVertGrid(g, parent, xpen);
					}
					if (this.m_gridStyle == GridStyle.Both|| this.m_gridStyle == GridStyle.HorizontalOnly)
					{
						DrawHorzGrid(g, parent, ypen);
					}
				
					// Edge ticks are always solid, whatever GridDashStyle holds.
					xpen.Width = this.m_thickness;
					xpen.DashStyle = DashStyle.Solid;
					ypen.Width = this.m_thickness;
					ypen.DashStyle = DashStyle.Solid;

					// TickStyle is a flag set; each edge is tested on its own, so any combination,
					// including none, works.
					if ((this.m_tickStyle & AnchorStyles.Top) == AnchorStyles.Top)
					{				
						this.DrawTopHorzEdge(g, parent, xpen); 
					}
					if ((this.m_tickStyle & AnchorStyles.Left) == AnchorStyles.Left)
					{
						this.DrawLeftVertEdge(g, parent, ypen);  
					}
					
					if ((this.m_tickStyle & AnchorStyles.Bottom) == AnchorStyles.Bottom)
					{
						this.DrawBottomHorzEdge(g, parent, xpen);
					}
					if ((this.m_tickStyle & AnchorStyles.Right) == AnchorStyles.Right)
					{
						this.DrawRightVertEdge(g, parent, ypen);
					}
				}
			}
		}

		//Main part: Draw Grid Line
		private void DrawVertGrid(Graphics g, GraphBase parent, Pen pen)
		{
			//We need to know whether the X axis and y Axis are in log or linear coordinate system
			if (parent.XAxis.CoordStyle == CoordStyle.Linear)
			{
				DrawVertGridLinear(g, parent, pen);
			}
			else
			{
				DrawVertGridLog(g, parent, pen);
			}
		}
        
		/// <summary>
		/// Unlike DrawVertGrid, this reads YAxis from this.Parent rather than the parent argument;
		/// both are expected to be the same graph.
		/// </summary>
		private void DrawHorzGrid(Graphics g, GraphBase parent, Pen pen)
		{
			//We need to know whether the X axis and y Axis are in log or linear coordinate system
			if (this.Parent.YAxis.CoordStyle == CoordStyle.Linear)
			{
				DrawHorzGridLinear(g, parent, pen);
			}
			else
			{
				DrawHorzGridLog(g, parent, pen);
			}
		}

		//Border
		private void DrawTopHorzEdge(Graphics g, GraphBase parent, Pen pen)
		{
			// Top and bottom edges follow the X axis scale, left and right edges follow the Y axis
			// scale.
			if (parent.XAxis.CoordStyle == CoordStyle.Linear)
				DrawXGridTopMajorTicksLinear(g, parent, pen);
			else
				DrawXGridTopMajorTicksLog(g,parent,pen);
		}

		private void DrawBottomHorzEdge(Graphics g, GraphBase parent, Pen pen)
		{
			if (parent.XAxis.CoordStyle == CoordStyle.Linear)
				DrawXGridBottomMajorTicksLinear(g, parent, pen);
			else
				DrawXGridBottomMajorTicksLog(g, parent, pen);	
		}

		//Border
		private void DrawLeftVertEdge(Graphics g, GraphBase parent, Pen pen)
		{
			if (parent.YAxis.CoordStyle == CoordStyle.Linear)
				DrawYGridLeftMajorTicksLinear(g, parent, pen);
			else
				DrawYGridLeftMajorTicksLog(g, parent, pen);
		}

		private void DrawRightVertEdge(Graphics g, GraphBase parent, Pen pen)
		{
			if (parent.YAxis.CoordStyle == CoordStyle.Linear)
				DrawYGridRightMajorTicksLinear(g, parent, pen);
			else
				DrawYGridRightMajorTicksLog(g,parent, pen);
		}

		#region Draw Linear Grid Line
		//Gridding lines
		private void DrawVertGridLinear(Graphics g, GraphBase Parent, Pen pen)
		{
			//-1 because last tick is drawn at maax - 1
			this.m_gYInterceptPix = Parent.MarginTop + Parent.PlotArea.Size.Height -1; 
			// Number of whole spacings across the range plus one: min 0, max 10, spacing 2 gives
			// 6, so the loop below runs 7 times.
			int numMajorTicks = (int)((Parent.XAxis.MaxValue - Parent.XAxis.MinValue)/ Parent.XAxis.MajorTick.Spacing) + 1;
			int x2 = 0;
			// Names don't match roles: x2 and y1 hold the column, y2 the top row and x1 the bottom
			// row, passed to DrawTick as column, top, column, bottom.
			int x1 = this.m_gYInterceptPix;
			int y1 = x2;
			int y2 = Parent.MarginTop;
			double gridLineData = 0;
			pen.Alignment = PenAlignment.Center;

			// Starts at a grid value at or below MinValue, aligned to multiples of Spacing from
			// the Y axis's XIntercept. With XIntercept 0, MinValue 2.5, Spacing 1 the first branch
			// gives 0 + 1*2 = 2. With XIntercept 5 the second gives 5 + 1*(-2 - 1) = 2, since the
			// cast truncates -2.5 toward zero. Without a Y axis the start is 0.
			if (Parent.YAxis != null)
			{
				if (Parent.YAxis.XIntercept <= Parent.XAxis.MinValue)
					gridLineData = Parent.YAxis.XIntercept + Parent.XAxis.MajorTick.Spacing * (int)((Parent.XAxis.MinValue - Parent.YAxis.XIntercept) / Parent.XAxis.MajorTick.Spacing);
				else
					gridLineData = Parent.YAxis.XIntercept + Parent.XAxis.MajorTick.Spacing * ((int)((Parent.XAxis.MinValue - Parent.YAxis.XIntercept) / Parent.XAxis.MajorTick.Spacing) - 1);
			}

			// The value is advanced before each pixel is computed, so the first pass draws with
			// the column still 0 and later passes draw at start + i*Spacing.
			for (int i = 0; i <= numMajorTicks; ++i)
			{
				this.m_utility.DrawTick(g, pen, x2, y2, y1, x1);	
				gridLineData += Parent.XAxis.MajorTick.Spacing;
				if (Parent.XAxis.CoordStyle == CoordStyle.Linear)
				{
					x2 = Parent.Scaler.XDataToPix(gridLineData);
				}
				else
				{
					x2 = Parent.Scaler.XLogDataToPix(gridLineData);
				}
				y1 = x2;
			}		
		}

		private void DrawXGridTopMajorTicksLinear(Graphics g, GraphBase Parent, Pen pen)
		{
			// Refreshes the axis's stored pixel range as a side effect before drawing; the bottom
			// routine does the same.
			Parent.XAxis.MinPix = Parent.XAxis.GetMinPix(Parent);
			Parent.XAxis.MaxPix = Parent.XAxis.GetMaxPix(Parent);
			
			//Position Of Axes
			this.m_gYInterceptPix = Parent.MarginTop; 
			int numMajorTicks = (int)((Parent.XAxis.MaxValue - Parent.XAxis.MinValue)/ Parent.XAxis.MajorTick.Spacing) + 1;
			int x2 = 0;
			// Major ticks reach extent pixels on both sides of the edge: length 5 and thickness 1
			// give 5 + 1 = 6, spanning top-6 to top+6. This uses the graticule Thickness, while
			// the bottom edge uses XAxis.Thickness.
			int extent = Parent.XAxis.MajorTick.Length + (int)(this.Thickness * 2 - 1);
			int y2 = this.m_gYInterceptPix - extent;
			int y1 = Parent.XAxis.MinPix;
			int x1 = this.m_gYInterceptPix + extent; 

			int minorx2;
			// Minor ticks cross the edge by MinorTickLength, with one extra pixel on the inside,
			// downwards.
			int minorTickTopPix = this.m_gYInterceptPix - Parent.XAxis.MinorTickLength;
			int minorx1;
			int minorTickBottomPix = this.m_gYInterceptPix + Parent.XAxis.MinorTickLength + 1;
		
			double gridLineData = 0;
			pen.Alignment = PenAlignment.Center;

			if (Parent.YAxis != null)
			{ 
				if (Parent.YAxis.XIntercept <= Parent.XAxis.MinValue)
					gridLineData = Parent.YAxis.XIntercept + Parent.XAxis.MajorTick.Spacing * (int)((Parent.XAxis.MinValue - Parent.YAxis.XIntercept) / Parent.XAxis.MajorTick.Spacing);
				else
					gridLineData = Parent.YAxis.XIntercept + Parent.XAxis.MajorTick.Spacing * ((int)((Parent.XAxis.MinValue - Parent.YAxis.XIntercept) / Parent.XAxis.MajorTick.Spacing) - 1);
			}

			// One pass more than the grid routine. The i == 0 pass skips the major tick because x2
			// has no pixel yet, but still draws the minor ticks after the start value.
			for (int i = 0; i <= numMajorTicks + 1; ++i)
			{		
				if (i > 0)
				{
					this.m_utility.DrawTick(g, pen, x2, y2, y1, x1);
				}

				//minor
				for (int j = 0; j < Parent.XAxis.MinorTicksPerMajorTick; ++j)
				{
					double minorGridLineData = gridLineData;
					// Each spacing is split into MinorTicksPerMajorTick steps with j+1 running
					// 1..n, so the last step lands on the next major position: spacing 10 with 5
					// minors gives offsets 2, 4, 6, 8, 10.
					minorGridLineData = minorGridLineData + (Parent.XAxis.MajorTick.Spacing / Parent.XAxis.MinorTicksPerMajorTick) * (j+1);

					if (Parent.XAxis.CoordStyle == CoordStyle.Linear)
					{
						minorx2 = Parent.Scaler.XDataToPix(minorGridLineData);
					}
					else
					{
						minorx2 = Parent.Scaler.XLogDataToPix(minorGridLineData);
					}
					minorx1 = minorx2;
					m_utility.DrawTick(g, pen, minorx2, minorTickTopPix, minorx1, minorTickBottomPix);	
				}
				
				//go to next tick position
				gridLineData += Parent.XAxis.MajorTick.Spacing;
				if (Parent.XAxis.CoordStyle == CoordStyle.Linear)
				{
					x2 = Parent.Scaler.XDataToPix(gridLineData);
				}
				else
				{
					x2 = Parent.Scaler.XLogDataToPix(gridLineData);
				}				
				y1 = x2;
			}		
		}

		private void DrawXGridBottomMajorTicksLinear(Graphics g, GraphBase Parent, Pen pen)
		{
			// The edge is the last row of the plot area.
			this.m_gYInterceptPix = Parent.MarginTop + Parent.PlotArea.Size.Height - 1; 
			Parent.XAxis.MinPix = Parent.XAxis.GetMinPix(Parent);
			Parent.XAxis.MaxPix = Parent.XAxis.GetMaxPix(Parent);
			//-1 because last tick is drawn at maax - 1
			int numMajorTicks = (int)((Parent.XAxis.MaxValue - Parent.XAxis.MinValue)/ Parent.XAxis.MajorTick.Spacing) + 1;
			int x2 = 0;
			int extent = Parent.XAxis.MajorTick.Length + (int)(Parent.XAxis.Thickness * 2 - 1);
			int y2 = this.m_gYInterceptPix - extent;
			int y1 = Parent.XAxis.MinPix;
			int x1 = this.m_gYInterceptPix + extent; 

			int minorx2;
			// Mirrors the top edge: the extra pixel is on the inside, above the bottom edge.
			int minorTickTopPix = this.m_gYInterceptPix - (Parent.XAxis.MinorTickLength + 1);
			int minorx1;
			int minorTickBottomPix = this.m_gYInterceptPix + Parent.XAxis.MinorTickLength;
		
			double gridLineData = 0;
			pen.Alignment = PenAlignment.Center;

			if (Parent.YAxis != null)
			{ 
				if (Parent.YAxis.XIntercept <= Parent.XAxis.MinValue)
					gridLineData = Parent.YAxis.XIntercept + Parent.XAxis.MajorTick.Spacing * (int)((Parent.XAxis.MinValue - Parent.YAxis.XIntercept) / Parent.XAxis.MajorTick.Spacing);
				else
					gridLineData = Parent.YAxis.XIntercept + Parent.XAxis.MajorTick.Spacing * ((int)((Parent.XAxis.MinValue - Parent.YAxis.XIntercept) / Parent.XAxis.MajorTick.Spacing) - 1);
			}

			for (int i = 0; i <= numMajorTicks + 1; ++i)
			{		
				if (i > 0)
				{
					this.m_utility.DrawTick(g, pen, x2, y2, y1, x1);
				}

				//minor
				for (int j = 0; j < Parent.XAxis.MinorTicksPerMajorTick; ++j)
				{
					double minorGridLineData = gridLineData;
					minorGridLineData = minorGridLineData + (Parent.XAxis.MajorTick.Spacing / Parent.XAxis.MinorTicksPerMajorTick) * (j+1);

					if (Parent.XAxis.CoordStyle == CoordStyle.Linear)
					{
						minorx2 = Parent.Scaler.XDataToPix(minorGridLineData);
					}
					else
					{
						minorx2 = Parent.Scaler.XLogDataToPix(minorGridLineData);
					}
					minorx1 = minorx2;
					m_utility.DrawTick(g, pen, minorx2, minorTickTopPix, minorx1, minorTickBottomPix);	
				}
				
				//go to next tick position
				gridLineData += Parent.XAxis.MajorTick.Spacing;
				if (Parent.XAxis.CoordStyle == CoordStyle.Linear)
				{
					x2 = Parent.Scaler.XDataToPix(gridLineData);
				}
				else
				{
					x2 = Parent.Scaler.XLogDataToPix(gridLineData);
				}
				y1 = x2;
			}		
		}

		//From Left (from top to bottom)
		private void DrawHorzGridLinear(Graphics g , GraphBase Parent, Pen pen)
		{
			//Location of horizontal axis
			this.m_gXInterceptPix = Parent.MarginLeft;
			int numMajorTicks = (int)((Parent.YAxis.MaxValue - Parent.YAxis.MinValue)/ Parent.YAxis.MajorTick.Spacing) + 1;
			int x1 = 0; 
			// Lines run from MarginLeft to MarginLeft + Width, passed as left, row, right, row.
			int left = this.m_gXInterceptPix;
			int right = left + Parent.PlotArea.Size.Width;
			int y1 = x1;
			double gridLineData = 0;
			pen.Alignment = PenAlignment.Center;

			// Same alignment as the vertical grid, but anchored to the X axis's YIntercept along
			// the Y range.
			if (Parent.XAxis != null)
			{
				if (Parent.XAxis.YIntercept <= Parent.YAxis.MinValue)
					gridLineData = Parent.XAxis.YIntercept + Parent.YAxis.MajorTick.Spacing * (int)((Parent.YAxis.MinValue - Parent.XAxis.YIntercept) / Parent.YAxis.MajorTick.Spacing);
				else
					gridLineData = Parent.XAxis.YIntercept + Parent.YAxis.MajorTick.Spacing * ((int)((Parent.YAxis.MinValue - Parent.XAxis.YIntercept) / Parent.YAxis.MajorTick.Spacing) - 1);
			}

			// As in the vertical grid, the first pass draws at row 0 before any value is
			// converted.
			for (int i = 0; i <= numMajorTicks; ++i)
			{
                this.m_utility.DrawTick(g, pen, left, x1, right, y1);	
				gridLineData += Parent.YAxis.MajorTick.Spacing;
				if (Parent.YAxis.CoordStyle == CoordStyle.Linear)
				{
					x1 = Parent.Scaler.YDataToPix(gridLineData);
				}
				else
				{
					x1 = Parent.Scaler.YLogDataToPix(gridLineData);
				}
				y1 = x1;
			}
		}

		//Left Major Ticks
		//Left Grid
		private void DrawYGridLeftMajorTicksLinear(Graphics g, GraphBase Parent, Pen pen)
		{
			//Location of horizontal axis
			this.m_gXInterceptPix = Parent.MarginLeft;
			// Refreshes the Y axis's stored pixel range before drawing.
			Parent.YAxis.MinPix = Parent.YAxis.GetMinPix(Parent);
			Parent.YAxis.MaxPix = Parent.YAxis.GetMaxPix(Parent);					
			
			int numMajorTicks = (int)((Parent.YAxis.MaxValue - Parent.YAxis.MinValue)/ Parent.YAxis.MajorTick.Spacing) + 1;	
			// Same extent formula with YAxis.Thickness. Here x2 and y2 are the left and right ends
			// of a major tick, and x1 and y1 hold its row.
			int extent = Parent.YAxis.MajorTick.Length + (int)(Parent.YAxis.Thickness * 2 - 1 );
			int x2 = this.m_gXInterceptPix - extent;
			int x1 = 0; 
			int y1 = x1;
			int y2 = this.m_gXInterceptPix + extent;
			
			int minorx2 = this.m_gXInterceptPix - Parent.YAxis.MinorTickLength;
			int minory2;
			// Minor ticks reach one pixel further to the right, into the plot area.
			int minorx1 = this.m_gXInterceptPix + Parent.YAxis.MinorTickLength + 1;
			int minory1;
			double gridLineData = 0;
			pen.Alignment = PenAlignment.Center;

			if (Parent.XAxis != null)
			{
				if (Parent.XAxis.YIntercept <= Parent.YAxis.MinValue)
					gridLineData = Parent.XAxis.YIntercept + Parent.YAxis.MajorTick.Spacing * (int)((Parent.YAxis.MinValue - Parent.XAxis.YIntercept) / Parent.YAxis.MajorTick.Spacing);
				else
					gridLineData = Parent.XAxis.YIntercept + Parent.YAxis.MajorTick.Spacing * ((int)((Parent.YAxis.MinValue - Parent.XAxis.YIntercept) / Parent.YAxis.MajorTick.Spacing) - 1);
			}

			// Unlike the X edges, the loop runs only to numMajorTicks, one pass fewer.
			for (int i = 0; i <= numMajorTicks; ++i)
			{
				if (i > 0)
				{
					this.m_utility.DrawTick(g, pen, x2, x1, y2, y1);
				}
				
				//minor horizontal
				for (int j = 0; j < Parent.YAxis.MinorTicksPerMajorTick; ++j)
				{
					double minorGridLineData = gridLineData;
					minorGridLineData = minorGridLineData + (Parent.YAxis.MajorTick.Spacing / Parent.YAxis.MinorTicksPerMajorTick) * (j+1);

					if (Parent.YAxis.CoordStyle == CoordStyle.Linear)
					{
						minory2 = Parent.Scaler.YDataToPix(minorGridLineData);
					}
					else
					{
						minory2 = Parent.Scaler.YLogDataToPix(minorGridLineData);
					}
					minory1 = minory2;
					m_utility.DrawTick(g, pen, minorx2, minory2, minorx1, minory1);	
				}

				//go to next tick position
				gridLineData += Parent.YAxis.MajorTick.Spacing;
				if (Parent.YAxis.CoordStyle == CoordStyle.Linear)
				{
					x1 = Parent.Scaler.YDataToPix(gridLineData);
				}
				else
				{
					x1 = Parent.Scaler.YLogDataToPix(gridLineData);
				}
				y1 = x1;
			}
		}


		//Right Major Ticks
		//Right Grid
		private void DrawYGridRightMajorTicksLinear(Graphics g, GraphBase Parent, Pen pen)
		{
			//Location of horizontal axis
			this.m_gXInterceptPix = Parent.MarginLeft + Parent.PlotArea.Size.Width;
			Parent.YAxis.MinPix = Parent.YAxis.GetMinPix(Parent);
			Parent.YAxis.MaxPix = Parent.YAxis.GetMaxPix(Parent);					
			
			int numMajorTicks = (int)((Parent.YAxis.MaxValue - Parent.YAxis.MinValue)/ Parent.YAxis.MajorTick.Spacing) + 1;	
			int extent = Parent.YAxis.MajorTick.Length + (int)(Parent.YAxis.Thickness * 2 - 1 );
			int x2 = this.m_gXInterceptPix - extent;
			int x1 = 0; 
			int y1 = x1;
			int y2 = this.m_gXInterceptPix + extent;
			
			// The right edge column is MarginLeft + Width; minor ticks reach one extra pixel to
			// the left, into the plot area.
			int minorx2 = this.m_gXInterceptPix - (Parent.YAxis.MinorTickLength + 1);
			int minory2;
			int minorx1 = this.m_gXInterceptPix + Parent.YAxis.MinorTickLength;
			int minory1;
			double gridLineData = 0;
			pen.Alignment = PenAlignment.Center;

			if (Parent.XAxis != null)
			{
				if (Parent.XAxis.YIntercept <= Parent.YAxis.MinValue)
					gridLineData = Parent.XAxis.YIntercept + Parent.YAxis.MajorTick.Spacing * (int)((Parent.YAxis.MinValue - Parent.XAxis.YIntercept) / Parent.YAxis.MajorTick.Spacing);
				else
					gridLineData = Parent.XAxis.YIntercept + Parent.YAxis.MajorTick.Spacing * ((int)((Parent.YAxis.MinValue - Parent.XAxis.YIntercept) / Parent.YAxis.MajorTick.Spacing) - 1);
			}

			for (int i = 0; i <= numMajorTicks; ++i)
			{
				if (i > 0)
				{
					this.m_utility.DrawTick(g, pen, x2, x1, y2, y1);
				}
				
				//minor horizontal
				for (int j = 0; j < Parent.YAxis.MinorTicksPerMajorTick; ++j)
				{
					double minorGridLineData = gridLineData;
					minorGridLineData = minorGridLineData + (Parent.YAxis.MajorTick.Spacing / Parent.YAxis.MinorTicksPerMajorTick) * (j+1);

					if (Parent.YAxis.CoordStyle == CoordStyle.Linear)
					{
						minory2 = Parent.Scaler.YDataToPix(minorGridLineData);
					}
					else
					{
						minory2 = Parent.Scaler.YLogDataToPix(minorGridLineData);
					}
					minory1 = minory2;
					m_utility.DrawTick(g, pen, minorx2, minory2, minorx1, minory1);	
				}

				//go to next tick position
				gridLineData += Parent.YAxis.MajorTick.Spacing;
				if (Parent.YAxis.CoordStyle == CoordStyle.Linear)
				{
					x1 = Parent.Scaler.YDataToPix(gridLineData);
				}
				else
				{
					x1 = Parent.Scaler.YLogDataToPix(gridLineData);
				}
				y1 = x1;
			}
		}

		/// <summary>
		/// Vertical log lines cover the same rows as the linear vertical grid, MarginTop through
		/// the last plot row.
		/// </summary>
		private void GetVertLogGridLineBounds(GraphBase parent, out int top, out int bottom)
		{
			top = parent.MarginTop;
			bottom = top + parent.PlotArea.Size.Height - 1;
		}

		private void DrawVertGridLog(Graphics g, GraphBase parent, Pen pen)
		{
			int topMaj;
			int botMaj;
			GetVertLogGridLineBounds(parent, out topMaj, out botMaj);
			// For the full grid, major and minor lines both span the whole height.
			DrawVertLogLines(g, parent, pen, topMaj, botMaj, topMaj, botMaj);
		}


		//It is Top Horz Edge
		private void DrawXGridTopMajorTicksLog(Graphics g, GraphBase parent, Pen pen)
		{
			int top;
			int bottom;
			GetVertLogGridLineBounds(parent, out top, out bottom);
			// Log edge ticks start at the edge and reach only inward by the tick length, unlike
			// linear ticks, which cross the edge.
			int topMaj = top + parent.XAxis.MajorTickLength;
			int topMin = top + parent.XAxis.MinorTickLength;
			DrawVertLogLines(g, parent, pen, top, topMaj, top, topMin);
		}

		private void DrawXGridBottomMajorTicksLog(Graphics g, GraphBase parent, Pen pen)
		{
			int top;
			int bottom;
			GetVertLogGridLineBounds(parent, out top, out bottom);
			// Mirrored: ticks rise from the bottom row by their lengths.
			int botMaj = bottom - parent.XAxis.MajorTickLength;
			int botMin = bottom - parent.XAxis.MinorTickLength;
			DrawVertLogLines(g, parent, pen, botMaj, bottom, botMin, bottom);
		}

		/// <summary>
		/// Builds log X tick values: multiples 1..9 of each power of ten, from the decade
		/// containing MinValue up to the first value above MaxValue. For MinValue 3 and MaxValue
		/// 200: startDec 1, endDec 1000, 3 decades, 27 slots. Values 1..9, 10..90, 100 and 200 fill
		/// 20 slots before 300 exceeds the max, and those 20 are returned. Values below MinValue,
		/// here 1 and 2, are kept.
		/// </summary>
		internal static double[] GetXAxisLogDataValues(GraphBase parent)
		{
			double min = parent.XAxis.MinValue;
			double max = parent.XAxis.MaxValue;
			double logMin = Math.Log10(min);
			double logMax = Math.Log10(max);
			double startDec = Math.Pow(10.0, Math.Floor(logMin));
			double endDec = Math.Pow(10.0, Math.Ceiling(logMax));
			// Adding 0.5 rounds the exponent difference instead of truncating it, so a result like
			// 2.9999 still counts as 3 decades.
			int decadeCount = (int) (Math.Log10(endDec) - Math.Log10(startDec) + 0.5);

			double [] all = new double[decadeCount * 9];
			double dec = startDec;
			int j = 0;
			for (; j<all.Length; j++)
			{
				// Slot j gets multiplier (j % 9) + 1, and the decade grows tenfold after
				// multiplier 9, so every index with j % 9 == 0 is a power of ten.
				int tickInDecade = (j % 9) + 1;
				double val = dec*(tickInDecade);
				if (val > max)
				{
					break;
				}
				all[j] = val;
				if (tickInDecade == 9)
				{
					dec *= 10.0;
				}
			}
			// Trims to the filled values; if the loop never breaks, j equals the full length.
			double[] x = new double[j];
			Array.Copy(all, x, j);
			return x;
		} // GetXAxisLogDataValues

		/// <summary>
		/// Used by the log grid and both log X edge routines. topMaj/botMaj bound lines at powers
		/// of ten and topMin/botMin bound the rest, so one loop yields long and short ticks.
		/// </summary>
		internal static void DrawVertLogLines(Graphics g, GraphBase parent, Pen pen, int topMaj, int botMaj, int topMin, int botMin)
		{
			pen.Alignment = PenAlignment.Center;
			
			// The caller's clip is restored in finally, so the plot-area clip does not affect
			// later drawing, even after an exception.
			Region oldClip = g.Clip;
			try
			{
				g.SetClip(parent.PlotArea.Bound);

				// The array begins at a power of ten, so i % 9 == 0 picks exactly the decade
				// values as major lines.
				double [] x = GetXAxisLogDataValues(parent);
				for (int i=0; i<x.Length; i++)
				{
					int pix = parent.Scaler.XLogDataToPix(x[i]);

					//	draw major tick?
					int top = i%9==0 ? topMaj : topMin;
					int bot = i%9==0 ? botMaj : botMin;
					g.DrawLine(pen, new Point(pix, top), new Point(pix, bot));
				}
			} 
			finally 
			{
				// clean up
				g.Clip = oldClip;
			}
		} // DrawVertLogLines


		/// <summary>
		/// Horizontal log lines and edge ticks stay between MarginLeft and two pixels short of the
		/// plot's right edge.
		/// </summary>
		private void GetHorzLogGridLineBounds(GraphBase parent, out int left, out int right)
		{
			left = parent.MarginLeft;

			//	we use -2 instead of -1 because that's what we use for the main (large rect) Graph border.
			right = left + parent.PlotArea.Size.Width - 2;
		}
		private void DrawHorzGridLog(Graphics g, GraphBase parent, Pen pen)
		{
			int left;
			int right;
			GetHorzLogGridLineBounds(parent, out left, out right);
			DrawHorzLogLines(g, parent, pen, left, right, left, right);
		}

		private void DrawYGridLeftMajorTicksLog(Graphics g, GraphBase parent, Pen pen)
		{
			int left;
			int right;
			GetHorzLogGridLineBounds(parent, out left, out right);
			// Left ticks reach inward from the left bound by the major or minor tick length.
			int leftMaj = left + parent.YAxis.MajorTickLength;
			int leftMin = left + parent.YAxis.MinorTickLength;
			DrawHorzLogLines(g, parent, pen, left, leftMaj, left, leftMin);
		}

		private void DrawYGridRightMajorTicksLog(Graphics g, GraphBase parent, Pen pen)
		{
			int left;
			int right;
			GetHorzLogGridLineBounds(parent, out left, out right);
			// Right ticks end at the inset right bound and reach left by their lengths.
			int rightMaj = right - parent.YAxis.MajorTickLength;
			int rightMin = right - parent.YAxis.MinorTickLength;
			DrawHorzLogLines(g, parent, pen, rightMaj, right, rightMin, right);
		}

		/// <summary>
		/// Same construction as GetXAxisLogDataValues over the Y range, with the same rule that
		/// every ninth entry is a power of ten.
		/// </summary>
		internal static double[] GetYAxisLogDataValues(GraphBase parent)
		{
			double min = parent.YAxis.MinValue;
			double max = parent.YAxis.MaxValue;
			double logMin = Math.Log10(min);
			double logMax = Math.Log10(max);
			double startDec = Math.Pow(10.0, Math.Floor(logMin));
			double endDec = Math.Pow(10.0, Math.Ceiling(logMax));
			int decadeCount = (int) (Math.Log10(endDec) - Math.Log10(startDec) + 0.5);

			double [] all = new double[decadeCount * 9];
			double dec = startDec;
			int j = 0;
			for (; j<all.Length; j++)
			{
				int tickInDecade = (j % 9) + 1;
				double val = dec*(tickInDecade);
				if (val > max)
				{
					break;
				}
				all[j] = val;
				if (tickInDecade == 9)
				{
					dec *= 10.0;
				}
			}
			double[] y = new double[j];
			Array.Copy(all, y, j);
			return y;
		} // GetYAxisLogDataValues

		/// <summary>
		/// Horizontal counterpart of DrawVertLogLines: each value maps to a row via YLogDataToPix,
		/// and its line runs from the major or minor left bound to the matching right bound,
		/// clipped to the plot area.
		/// </summary>
		internal static void DrawHorzLogLines(Graphics g, GraphBase parent, Pen pen, int leftMaj, int rightMaj, int leftMin, int rightMin)
		{
			pen.Alignment = PenAlignment.Center;
			
			Region oldClip = g.Clip;
			try
			{
				g.SetClip(parent.PlotArea.Bound);

				double [] y = GetYAxisLogDataValues(parent);
				for (int i=0; i<y.Length; i++)
				{
					int pix = parent.Scaler.YLogDataToPix(y[i]);

					//	draw major tick?
					int left = i%9==0 ? leftMaj : leftMin;
					int right = i%9==0 ? rightMaj : rightMin;
					g.DrawLine(pen, new Point(left, pix), new Point(right, pix));
				}
			} 
			finally 
			{
				// clean up
				g.Clip = oldClip;
			}
		} // DrawHorzLogLines

		#endregion draw grid lines
		#endregion draw graticule
	}
}
