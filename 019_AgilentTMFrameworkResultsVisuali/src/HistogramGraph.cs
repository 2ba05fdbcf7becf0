using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.TMFramework.DataVisualization;

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// Control used to display information using a histogram.
	/// </summary>
	internal class HistogramGraph : UserControl
	{
		/// <summary>
		/// Specifies the number of curve drawing points the normal curve contains.
		/// </summary>
		private const int c_normalCurveDrawingPoints = 100;
		
		/// <summary>
		/// The individual bar heights
		/// </summary>
		private int[] m_barCounts;

		/// <summary>
		/// The amount of units represented by one bar
		/// </summary>
		private double m_barRange;

		/// <summary>
		/// The median of the results data
		/// </summary>
		private double m_median;

		/// <summary>
		/// The mean value of the results data
		/// </summary>
		private double m_mean;

		/// <summary>
		/// The lower limit of the results data
		/// </summary>
		private double m_minimumLimit;

		/// <summary>
		/// The upper limit of the results data
		/// </summary>
		private double m_maximumLimit;

		/// <summary>
		/// The standard deviation of the results data
		/// </summary>
		private double m_standardDeviation;

		#region UserControl Component Declarations

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The graph.
		/// </summary>
		private XYGraph m_xyGraph;

		/// <summary>
		/// The minimum limit line trace
		/// </summary>
		private XYTrace m_minimumLimitTrace;

		/// <summary>
		/// The normal curve trace.
		/// </summary>
		private XYTrace m_normalCurveTrace;

		/// <summary>
		/// The histogram bars trace.
		/// </summary>
		private XYTrace m_histogramBarsTrace;

		/// <summary>
		/// The maximum limit line trace
		/// </summary>
		private XYTrace m_maximumLimitTrace;

		/// <summary>
		/// The mean line trace
		/// </summary>
		private XYTrace m_meanTrace;

		#endregion

		
		#region HistogramGraph Constructor, Destructor, Initialization, Uninitialization
		
		/// <summary>
		/// Custom constructor used to create a new object.
		/// </summary>
		/// <param name="defaultBarCount">The number of default bars in the Histogram</param>
		internal HistogramGraph(int defaultBarCount)
		{
			Initialize(defaultBarCount);
		}

		/// <summary>
		/// General constructor use to create a new object.
		/// </summary>
		public HistogramGraph()
		{
			// Eleven default bars match the divisor used for the default bar range in Initialize.
			Initialize(11);
		}

		/// <summary>
		/// Helper for constructors used to initialize a new object.
		/// </summary>
		private void Initialize(int defaultBarCount)
		{
			// The default bar count fixes the length of the initial histogram, which NumberOfBars
			// reports until the first update.
			m_barCounts = new int[defaultBarCount];

			// required for windows form designer support
			InitializeComponent();

			this.m_xyGraph.KeyboardEnabled = false;
			this.m_xyGraph.MouseMode = MouseMode.ZoomButGraticule;

			// Note that the axes must be zet up BEFORE the statistics are initialized.  This is because the Axes min and max values
			// are used in the calculation of the statistics.
			
			// set these to default values
			m_median = (this.m_xyGraph.XAxis.MaxValue + this.m_xyGraph.XAxis.MinValue) / 2.0;
			// By default the mean line coincides with the median.
			m_mean = m_median;
			// the standard deviation is set to 1/6 of the range
			m_standardDeviation = (this.m_xyGraph.XAxis.MaxValue - this.m_xyGraph.XAxis.MinValue) / 6.0;
			m_barRange = (this.m_xyGraph.XAxis.MaxValue + System.Math.Abs(this.m_xyGraph.XAxis.MinValue)) / 11.0;
			// The default limits sit at ±1.5 standard deviations. With the standard deviation at a
			// sixth of the axis span, that is a quarter of the span either side of the centre.
			m_minimumLimit = m_median - m_standardDeviation * 1.5;
			m_maximumLimit = m_median + m_standardDeviation * 1.5;

			double maxCount;
			maxCount = this.m_xyGraph.YAxis.MaxValue - this.m_xyGraph.YAxis.MinValue;
			// The peak is kept one below the Y range so the tallest default bar stays inside the
			// plot.
			maxCount = maxCount - 1;

			double curValue = this.m_xyGraph.XAxis.MinValue;
			// The first and last default bars fall exactly on the X axis ends. For example, an
			// axis of 0..10 with 11 bars gives a step of 1.
			double inc = (this.m_xyGraph.XAxis.MaxValue - this.m_xyGraph.XAxis.MinValue) / (defaultBarCount - 1);
			
			for (int i = 0; i < defaultBarCount; i++)
			{
				double d = curValue - m_median;
				// This is a Gaussian scaled so that its peak equals maxCount at the median, not a
				// unit-area density. At one standard deviation from the median the height is about
				// 0.607 * maxCount.
				double step = maxCount * System.Math.Pow(System.Math.E, -d * d / (2.0 * m_standardDeviation * m_standardDeviation));
				m_barCounts[i] = (int)step;
				curValue += inc;
			}
		}

		/// <summary>
		/// Releases the resources used by the control.
		/// </summary>
		/// <param name="disposing">Indicates whether or not the object is disposing</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion HistogramGraph Constructor, Destructor, Initialization, Uninitialization


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HistogramGraph));
			this.m_xyGraph = new XYGraph();
			this.m_histogramBarsTrace = new XYTrace(new Line(Color.LightSteelBlue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, true), new FillBar(Color.LightBlue, 15, new Line(Color.SteelBlue, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, false), true, 0, 1, true), new Shape(Color.DimGray, ShapeStyle.Cross, ShapeSize.Regular, 1, false, true, true), true, "HistogramBars");
			this.m_minimumLimitTrace = new XYTrace(new Line(Color.OrangeRed, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new FillBar(Color.DarkOrange, 1, new Line(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true), new Shape(Color.MistyRose, ShapeStyle.Diamond, ShapeSize.Regular, 1, false, true, true), true, "LowLimit");
			this.m_meanTrace = new XYTrace(new Line(Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new FillBar(Color.Black, 1, new Line(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true), new Shape(Color.BlanchedAlmond, ShapeStyle.Box, ShapeSize.Regular, 1, false, true, true), true, "Median");
			this.m_maximumLimitTrace = new XYTrace(new Line(Color.Red, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new FillBar(Color.Red, 1, new Line(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true), new Shape(Color.Gold, ShapeStyle.Star, ShapeSize.Regular, 1, false, true, true), true, "HighLimit");
			this.m_normalCurveTrace = new XYTrace(new Line(Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new FillBar(Color.Black, 1, new Line(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true), new Shape(Color.Beige, ShapeStyle.Triangle, ShapeSize.Regular, 1, false, true, true), true, "Result");
			this.SuspendLayout();
			// 
			// m_xyGraph
			// 
			this.m_xyGraph.AccessibleDescription = resources.GetString("m_xyGraph.AccessibleDescription");
			this.m_xyGraph.AccessibleName = resources.GetString("m_xyGraph.AccessibleName");
			this.m_xyGraph.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_xyGraph.Anchor")));
			this.m_xyGraph.AutoScroll = ((bool)(resources.GetObject("m_xyGraph.AutoScroll")));
			this.m_xyGraph.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_xyGraph.AutoScrollMargin")));
			this.m_xyGraph.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_xyGraph.AutoScrollMinSize")));
			this.m_xyGraph.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_xyGraph.BackgroundImage")));
			this.m_xyGraph.ContextMenuEnabled = false;
			this.m_xyGraph.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_xyGraph.Dock")));
			this.m_xyGraph.Enabled = ((bool)(resources.GetObject("m_xyGraph.Enabled")));
			this.m_xyGraph.Font = ((System.Drawing.Font)(resources.GetObject("m_xyGraph.Font")));
			this.m_xyGraph.Graticule.Color = System.Drawing.SystemColors.ActiveCaption;
			this.m_xyGraph.Graticule.TickStyle = System.Windows.Forms.AnchorStyles.None;
			this.m_xyGraph.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_xyGraph.ImeMode")));
			this.m_xyGraph.Location = ((System.Drawing.Point)(resources.GetObject("m_xyGraph.Location")));
			this.m_xyGraph.MarginBottom = 25;
			this.m_xyGraph.MarginLeft = 50;
			this.m_xyGraph.MarginRight = 25;
			this.m_xyGraph.MarginTop = 5;
			this.m_xyGraph.MarkerDisplay.BackColor = System.Drawing.SystemColors.Window;
			this.m_xyGraph.MarkerDisplay.Border = new Line(System.Drawing.SystemColors.Control, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false);
			this.m_xyGraph.MarkerDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.m_xyGraph.MarkerDisplay.Location = new System.Drawing.Point(3, 2);
			this.m_xyGraph.MarkerDisplay.Size = new System.Drawing.Size(151, -1);
			this.m_xyGraph.MarkerDisplay.Visible = true;
			this.m_xyGraph.Name = "m_xyGraph";
			this.m_xyGraph.PlotArea.BackColor = System.Drawing.Color.WhiteSmoke;
			this.m_xyGraph.PlotArea.Border = new Line(System.Drawing.Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, false);
			this.m_xyGraph.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_xyGraph.RightToLeft")));
			this.m_xyGraph.Size = ((System.Drawing.Size)(resources.GetObject("m_xyGraph.Size")));
			this.m_xyGraph.TabIndex = ((int)(resources.GetObject("m_xyGraph.TabIndex")));
			this.m_xyGraph.Title.AutoSize = false;
			this.m_xyGraph.Title.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.m_xyGraph.Title.ForeColor = System.Drawing.Color.Black;
			this.m_xyGraph.Title.Location = new System.Drawing.Point(50, -13);
			this.m_xyGraph.Title.Position = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_xyGraph.Title.Size = new System.Drawing.Size(0, 0);
			this.m_xyGraph.Title.Text = "";
			this.m_xyGraph.Title.Visible = false;
			this.m_xyGraph.TraceLegend.Border = new Line(System.Drawing.SystemColors.Control, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false);
			this.m_xyGraph.TraceLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.m_xyGraph.TraceLegend.Location = new System.Drawing.Point(8, 84);
			this.m_xyGraph.TraceLegend.Size = new System.Drawing.Size(93, 183);
			this.m_xyGraph.Traces.AddRange(new XYTrace[] {
															 this.m_histogramBarsTrace,
															 this.m_minimumLimitTrace,
															 this.m_meanTrace,
															 this.m_maximumLimitTrace,
															 this.m_normalCurveTrace});
			this.m_xyGraph.Visible = ((bool)(resources.GetObject("m_xyGraph.Visible")));
			this.m_xyGraph.XAxis.AutomaticScaling = false;
			this.m_xyGraph.XAxis.AutoScaleMargin = 10;
			this.m_xyGraph.XAxis.Caption.ForeColor = System.Drawing.Color.Black;
			this.m_xyGraph.XAxis.Caption.Location = new System.Drawing.Point(187, 250);
			this.m_xyGraph.XAxis.Caption.Position = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_xyGraph.XAxis.Caption.Size = new System.Drawing.Size(67, 14);
			this.m_xyGraph.XAxis.Caption.Text = "Result Value";
			this.m_xyGraph.XAxis.Caption.Visible = false;
			this.m_xyGraph.XAxis.Color = System.Drawing.SystemColors.ControlDark;
			this.m_xyGraph.XAxis.MajorTickSpacing = 10;
			this.m_xyGraph.XAxis.TickLabels.Color = System.Drawing.SystemColors.ControlText;
			this.m_xyGraph.XAxis.TickLabels.TicksPerLabel = 3;
			this.m_xyGraph.XAxis.YIntercept = -10;
			this.m_xyGraph.YAxis.AutomaticScaling = false;
			this.m_xyGraph.YAxis.Caption.AutoSize = false;
			this.m_xyGraph.YAxis.Caption.ForeColor = System.Drawing.Color.Black;
			this.m_xyGraph.YAxis.Caption.Location = new System.Drawing.Point(9, 89);
			this.m_xyGraph.YAxis.Caption.Position = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_xyGraph.YAxis.Caption.Size = new System.Drawing.Size(15, 34);
			this.m_xyGraph.YAxis.Caption.Text = "Count";
			this.m_xyGraph.YAxis.Caption.Vertical = true;
			this.m_xyGraph.YAxis.Caption.Visible = false;
			this.m_xyGraph.YAxis.Color = System.Drawing.SystemColors.Control;
			this.m_xyGraph.YAxis.MajorTickSpacing = 4.5;
			this.m_xyGraph.YAxis.MinValue = 0;
			this.m_xyGraph.YAxis.TickLabels.Color = System.Drawing.SystemColors.ControlText;
			this.m_xyGraph.YAxis.TickLabels.Format = "N0";
			this.m_xyGraph.YAxis.XIntercept = -101;
			// 
			// m_histogramBarsTrace
			// 
			this.m_histogramBarsTrace.DisplayName = "HistogramBars";
			this.m_histogramBarsTrace.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.LightBlue, 15, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.SteelBlue, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, false), true, 0, 1, true);
			this.m_histogramBarsTrace.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.LightSteelBlue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, true);
			this.m_histogramBarsTrace.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.DimGray, Agilent.TMFramework.DataVisualization.ShapeStyle.Cross, Agilent.TMFramework.DataVisualization.ShapeSize.Regular, 1, false, true, true);
			// 
			// m_minimumLimitTrace
			// 
			this.m_minimumLimitTrace.DisplayName = "LowLimit";
			this.m_minimumLimitTrace.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.DarkOrange, 1, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true);
			this.m_minimumLimitTrace.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.OrangeRed, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
			this.m_minimumLimitTrace.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.MistyRose, Agilent.TMFramework.DataVisualization.ShapeStyle.Diamond, Agilent.TMFramework.DataVisualization.ShapeSize.Regular, 1, false, true, true);
			// 
			// m_meanTrace
			// 
			this.m_meanTrace.DisplayName = "Median";
			this.m_meanTrace.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.Black, 1, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true);
			this.m_meanTrace.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
			this.m_meanTrace.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.BlanchedAlmond, Agilent.TMFramework.DataVisualization.ShapeStyle.Box, Agilent.TMFramework.DataVisualization.ShapeSize.Regular, 1, false, true, true);
			// 
			// m_maximumLimitTrace
			// 
			this.m_maximumLimitTrace.DisplayName = "HighLimit";
			this.m_maximumLimitTrace.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.Red, 1, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true);
			this.m_maximumLimitTrace.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Red, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
			this.m_maximumLimitTrace.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.Gold, Agilent.TMFramework.DataVisualization.ShapeStyle.Star, Agilent.TMFramework.DataVisualization.ShapeSize.Regular, 1, false, true, true);
			// 
			// m_normalCurveTrace
			// 
			this.m_normalCurveTrace.DisplayName = "Result";
			this.m_normalCurveTrace.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.Black, 1, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true);
			this.m_normalCurveTrace.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Black, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
			this.m_normalCurveTrace.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.Beige, Agilent.TMFramework.DataVisualization.ShapeStyle.Triangle, Agilent.TMFramework.DataVisualization.ShapeSize.Regular, 1, false, true, true);
			// 
			// HistogramGraph
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_xyGraph);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "HistogramGraph";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}


		#region HistogramGraph Properties
		
		/// <summary>
		/// Gets or sets whether information on the x-axis should be displayed.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(true),
		Category("Appearance"),
		Description("Determines whether the x axis information is displayed on the graph or not")
		]
		public bool XAxisVisible
		{
			get
			{
				return this.m_xyGraph.XAxis.Visible;
			}
			set
			{
				this.m_xyGraph.XAxis.Visible = value;
			}
		}

		/// <summary>
		/// Gets or sets whether information on the y-axis should be displayed.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(true),
		Category("Appearance"),
		Description("Determines whether the y axis information is displayed on the graph or not")
		]
		public bool YAxisVisible
		{
			get
			{
				return this.m_xyGraph.YAxis.Visible;
			}
			set
			{
				this.m_xyGraph.YAxis.Visible = value;
			}
		}

		/// <summary>
		/// Gets or sets how numbers on the x-axis should be displayed.
		/// </summary>
		/// See <c>System.String.Format</c> for complete explanation.
		[
		Browsable(true),
		DefaultValue("A4"),
		Category("Appearance"),
		Description("Determines how numbers will be formatted along the x axis.")
		]
		public string XAxisFormat
		{
			get
			{
				return this.m_xyGraph.XAxis.TickLabels.Format;
			}
			set
			{
				// Only null is rejected. An empty string is passed to the axis unchanged.
				if (value == null)
				{
					throw new ArgumentException("XAxisFormat", ResMgr.ArgumentStringCannotBeNull("XAxisFormat"));
				}
				this.m_xyGraph.XAxis.TickLabels.Format = value;
			}
		}

		/// <summary>
		/// Gets or sets how numbers along the y-axis should be displayed.
		/// </summary>
		/// See <c>System.String.Format</c> for complete explanation.
		[
		Browsable(true),
		DefaultValue("N0"),
		Category("Appearance"),
		Description("Determines whether the y axis information is displayed on the graph or not")
		]
		public string YAxisFormat
		{
			get
			{
				return this.m_xyGraph.YAxis.TickLabels.Format;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentException("YAxisFormat", ResMgr.ArgumentStringCannotBeNull("YAxisFormat"));
				}
				this.m_xyGraph.YAxis.TickLabels.Format = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the histogram bars should have an outline
		/// </summary>
		[
		Browsable(true),
		DefaultValue(true),
		Category("Appearance"),
		Description("Determines whether the histogram bars will have an outline")
		]
		public bool BarOutlineVisible
		{
			get
			{
				return this.m_histogramBarsTrace.FillBarStyle.Border.Visible;
			}
			set
			{
				this.m_histogramBarsTrace.FillBarStyle.Border.Visible = value;
			}
		}

		/// <summary>
		/// Gets or sets if the normal curve will be drawn.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(true),
		Category("Appearance"),
		Description("Determines whether the normal distribution curve will be drawn")
		]
		public bool NormalCurveVisible
		{
			get
			{
				return this.m_normalCurveTrace.Line.Visible;
			}
			set
			{
				this.m_normalCurveTrace.Line.Visible = value;
			}
		}

		/// <summary>
		/// Gets or sets whether a vertical line should drawn at the mean value.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(true),
		Category("Appearance"),
		Description("Determines whether a vertical line will drawn at the mean")
		]
		public bool MeanLineVisible
		{
			get
			{
				return this.m_meanTrace.Line.Visible;
			}
			set
			{
				this.m_meanTrace.Line.Visible = value;
			}
		}

		/// <summary>
		/// Gets or sets the histogram bars color.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(typeof(Color), "LightBlue"),
		Category("Color"),
		Description("Determines the color of the histogram bar as displayed in the graph")
		]
		public Color BarColor
		{
			get
			{
				return this.m_histogramBarsTrace.FillBarStyle.Color;
			}
			set
			{
				this.m_histogramBarsTrace.FillBarStyle.Color = value;
			}
		}

		/// <summary>
		/// Gets or sets the histogram bars outline color.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(typeof(Color), "SteelBlue"),
		Category("Color"),
		Description("Determines the color of the histogram bar outline as displayed in the graph")
		]
		public Color BarOutlineColor
		{
			get
			{
				return this.m_histogramBarsTrace.FillBarStyle.Border.Color;
			}
			set
			{
				this.m_histogramBarsTrace.FillBarStyle.Border.Color = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the normal curve color.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(typeof(Color), "Black"),
		Category("Color"),
		Description("Determines the color of the normal curve line as displayed in the graph")
		]
		public Color NormalCurveColor
		{
			get
			{
				return this.m_normalCurveTrace.Line.Color;
			}
			set
			{
				this.m_normalCurveTrace.Line.Color = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the mean line color.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(typeof(Color), "Black"),
		Category("Color"),
		Description("Determines the color of the mean line as displayed in the graph")
		]
		public Color MeanLineColor
		{
			get
			{
				return this.m_meanTrace.Line.Color;
			}
			set
			{
				this.m_meanTrace.Line.Color = value;
			}
		}

		/// <summary>
		/// Gets or sets the minimum limit line color.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(typeof(Color), "DarkOrange"),
		Category("Color"),
		Description("Determines the color of the minimum limit line as displayed in the plotting area of the graph")
		]
		public Color MinimumLineColor
		{
			get
			{
				return this.m_minimumLimitTrace.Line.Color;
			}
			set
			{
				this.m_minimumLimitTrace.Line.Color = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum limit line color.
		/// </summary>
		[
		Browsable(true),
		DefaultValue(typeof(Color), "Red"),
		Category("Color"),
		Description("Determines the color of the maximum limit line as displayed in the plotting area of the graph")
		]
		public Color MaximumLineColor
		{
			get
			{
				return this.m_maximumLimitTrace.Line.Color;
			}
			set
			{
				this.m_maximumLimitTrace.Line.Color = value;
			}
		}

		/// <summary>
		/// Gets individual histogram bar heights 
		/// </summary>
		/// <value>An array of the count for each bar</value>
		[
		Browsable(false),
		]
		public int[] BarCounts 
		{
			get 
			{
				return m_barCounts;
			}
		}

		/// <summary>
		/// Gets number of histogram bars
		/// </summary>
		/// <value>The number of histogram bars</value>
		[
		Browsable(false)
		]
		public int NumberOfBars 
		{
			get
			{
				return this.m_barCounts.Length;
			}
		}

		/// <summary>
		/// Gets the standard deviation of the data population
		/// </summary>
		[
		Browsable(false)
		]
		public double StandardDeviation
		{
			get
			{
				return this.m_standardDeviation;
			}
		}

		/// <summary>
		/// Gets the histogram bar granularity
		/// </summary>
		[
		Browsable(false)
		]
		public double BarRange
		{
			get
			{
				return this.m_barRange;
			}
		}

		/// <summary>
		/// Gets the total number of samples.
		/// </summary>
		[
		Browsable(false)
		]
		public int Samples
		{
			get
			{
				int samples = 0;
				foreach (int i in this.m_barCounts)
				{
					samples += i;
				}
				return samples;
			}
		}

		/// <summary>
		/// Gets the maximum count for the histograms.
		/// </summary>
		[
		Browsable(false)
		]
		public int MaximumCount
		{
			get
			{
				// An empty array, or one with no positive count, yields 0.
				int maxCount = 0;
				foreach (int i in this.m_barCounts)
				{
					if (i > maxCount)
					{
						maxCount = i;
					}
				}
				return maxCount;
			}
		}

		#endregion HistogramGraph Properties


		/// <summary>
		/// Clears all values and updates the histogram
		/// </summary>
		public void Clear()
		{
			for (int i = 0; i < this.m_barCounts.Length; i ++)
			{
				this.m_barCounts[i] = 0;
			}
			
			m_standardDeviation = 0.0;
			m_median = 0.0;
			m_mean = 0.0;
			// NaN limits make DrawLowLimit and DrawHighLimit hide their lines.
			m_maximumLimit = double.NaN;
			m_minimumLimit = double.NaN;
			// A range of 1 keeps UpdateAxisLabels from returning early, so the axes are still
			// shown after clearing.
			m_barRange = 1;
			
			this.UpdateHistogram(m_median, m_minimumLimit, m_maximumLimit, m_mean, m_standardDeviation, m_barCounts, m_barRange);
		}


		/// <summary>
		/// Updates The <c>HistogramGraph</c> using the specified statistics.
		/// </summary>
		/// <param name="mean">The mean of the data.</param>
		/// <param name="standardDeviation">The standard deviation of the data.</param>
		/// <param name="barCounts">The individual bar heights</param>
		/// <param name="barRange">The amount of units represented by one bar</param>
		public void UpdateHistogram(double mean, double standardDeviation, int[] barCounts, double barRange)
		{
			// The mean doubles as the median here. The NaN limits make the low and high limit
			// lines hidden.
			this.UpdateHistogram(mean, double.NaN, double.NaN, mean, standardDeviation, barCounts, barRange);
		}


		/// <summary>
		/// Updates The <c>HistogramGraph</c> using the specified statistics.
		/// </summary>
		/// <param name="median">The median of the data.</param>
		/// <param name="minimumLimit">The minimum limit of the data.</param>
		/// <param name="maximumLimit">The maximum limit of the data.</param>
		/// <param name="mean">The mean of the data.</param>
		/// <param name="standardDeviation">The standard deviation of the data.</param>
		/// <param name="barCounts">The individual bar heights</param>
		/// <param name="barRange">The amount of units represented by one bar</param>
		public void UpdateHistogram(double median, double minimumLimit, double maximumLimit, double mean, double standardDeviation, int[] barCounts, double barRange)
		{
			if (barCounts == null)
			{
				throw new System.ArgumentNullException("barCounts");
			}
			// Only an exact zero is replaced, so that later divisions and tick spacing stay valid.
			// NaN and infinity pass through and are handled by IsExtreme in the drawing methods.
			if (barRange == 0)
			{
				barRange = 1;
			}
			m_standardDeviation = standardDeviation;
			// The caller's array is kept by reference, not copied. BarCounts returns this same
			// array, and Clear zeroes it in place.
			m_barCounts = barCounts;
			m_barRange = barRange;
			m_median = median;
			m_mean = mean;
			m_minimumLimit = minimumLimit;
			m_maximumLimit = maximumLimit;
			// The axes must be rescaled before anything is drawn. The curve, the bars and the
			// three lines all read the X axis Min/Max or the Y axis MaxValue set here.
			this.UpdateAxisLabels(m_median, barCounts.Length, barRange, this.MaximumCount);
			this.DrawNormalCurve(m_mean, standardDeviation);
			this.DrawHistogramBars(barCounts, barRange);
			this.DrawLowLimit(m_minimumLimit);
			this.DrawMean(m_mean);
			this.DrawHighLimit(m_maximumLimit);
			// Replot the graph.
			this.m_xyGraph.PlotAll();
		}


		/// <summary>
		/// This member overrides <see cref="UserControl.OnLoad"/>. 
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// Update the control
			this.UpdateHistogram(m_median, m_minimumLimit, m_maximumLimit, m_mean, m_standardDeviation, m_barCounts, m_barRange);
			// Force a redraw
			this.m_xyGraph.PlotAll();
			// Invoke the base methods
			base.OnLoad (e);
		}

		/// <summary>
		/// This member overrides <see cref="Control.OnResize"/>. 
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// OnResize can run during InitializeComponent, before the graph and the traces exist.
			if ((null != this.m_xyGraph) && (null != this.m_histogramBarsTrace))
			{
				int[] barCounts = this.BarCounts;
				//	We should always have enough room for at least one bar
				if (null != barCounts)
				{
					int numberOfBars = barCounts.Length;
					if (numberOfBars == 0)
					{
						numberOfBars = 1;
					}
					// Integer pixel division spreads the plot width evenly over the bars. An empty
					// bar array is counted as one bar to avoid dividing by zero.
					this.m_histogramBarsTrace.FillBarStyle.Width = this.m_xyGraph.PlotArea.Size.Width / numberOfBars;
				}
			}
		}

		/// <summary>
		/// Updates the axis labels to fit the data.
		/// </summary>
		/// <param name="midPoint">The point of the middle of the graph.</param>
		/// <param name="numberOfBars">The number of bars.</param>
		/// <param name="barRange">The amount to increment between each value.</param>
		/// <param name="maxCount">The maximum of the histogram bar counts.</param>
		private void UpdateAxisLabels(double midPoint, int numberOfBars, double barRange, int maxCount)
		{
			// Both axes are hidden first, so any early return below leaves them hidden. A
			// successful update always shows them again, overriding XAxisVisible and YAxisVisible.
			this.m_xyGraph.XAxis.Visible = false;
			this.m_xyGraph.YAxis.Visible = false;
			// NaN
			if (this.IsExtreme(barRange))
			{
				return;
			}
			// Zero Division error
			if (barRange == 0)
			{
				return;
			}
			// We need at least one bin
			if (numberOfBars < 1)
			{
				return;
			}
			// This uses NumberOfBars, which already reflects the new barCounts because m_barCounts
			// is assigned above. For example, 11 bars, barRange 2 and midPoint 50 give radius 11
			// and an axis from 39 to 61.
			double radius = this.NumberOfBars * barRange / 2.0;
			// center the range on the mid point
			double minValue = midPoint - radius;
			double maxValue = midPoint + radius;

			// Lower the minimum first so that the new maximum is accepted even if it lies below the old minimum.
			this.m_xyGraph.XAxis.MinValue = double.MinValue;
			this.m_xyGraph.XAxis.MaxValue = maxValue;
			this.m_xyGraph.XAxis.MinValue = minValue;
			this.m_xyGraph.XAxis.YIntercept = 0;
			this.m_xyGraph.XAxis.MajorTickSpacing = barRange;
			// The Y axis is drawn one bar width to the left of the first bar.
			this.m_xyGraph.YAxis.XIntercept = minValue - barRange;
			this.m_xyGraph.YAxis.MinValue = 0;
			// The extra count of headroom keeps the tallest bar below the top edge. It also makes
			// the range at least 1 when all counts are zero.
			this.m_xyGraph.YAxis.MaxValue = maxCount + 1;
			// This uses integer division, aiming at about five ticks. For example, a maxCount of
			// 12 gives spacing 2, and anything under 5 falls back to 1.
			int increaseAmount = maxCount / 5;
			if (increaseAmount <= 0)
			{
				increaseAmount = 1;
			}
			this.m_xyGraph.YAxis.MajorTickSpacing = increaseAmount;
			this.m_xyGraph.XAxis.Visible = true;
			this.m_xyGraph.YAxis.Visible = true;
		}

		/// <summary>
		/// Draws a vertical line to mark the low limit of the data.
		/// </summary>
		/// <param name="value">The indicator value.</param>
		private void DrawLowLimit(double value)
		{
			// The trace is hidden first so that a NaN or infinite value leaves no stale line from
			// an earlier update.
			this.m_minimumLimitTrace.Visible = false;
			// NaN
			if (this.IsExtreme(value))
			{
				return;
			}
			double[] xValues = new double[2];
			double[] yValues = new double[2];

			xValues[0] = value;
			xValues[1] = xValues[0];
			yValues[0] = 0;
			// Each limit or mean line spans from zero to the current top of the Y axis, so the
			// axis must be scaled before the line is drawn.
			yValues[1] = this.m_xyGraph.YAxis.MaxValue;

			// Update and display the line.
			this.m_minimumLimitTrace.SetData(xValues, yValues);
			this.m_minimumLimitTrace.Visible = true;
		}

		/// <summary>
		/// Draws a vertical line to mark the mean of the data.
		/// </summary>
		/// <param name="value">The indicator value.</param>
		private void DrawMean(double value)
		{
			// The trace is hidden first so that a NaN or infinite mean leaves no stale line.
			this.m_meanTrace.Visible = false;
			// NaN
			if (this.IsExtreme(value))
			{
				return;
			}
			double[] xValues = new double[2];
			double[] yValues = new double[2];

			xValues[0] = value;
			xValues[1] = xValues[0];
			yValues[0] = 0;
			yValues[1] = this.m_xyGraph.YAxis.MaxValue;

			// Update and display the line.
			this.m_meanTrace.SetData(xValues, yValues);
			this.m_meanTrace.Visible = true;
		}

		/// <summary>
		/// Draws a vertical line to display the high limit.
		/// </summary>
		/// <param name="value">The indicator value.</param>
		private void DrawHighLimit(double value)
		{
			// The trace is hidden first so that a NaN or infinite limit leaves no stale line.
			this.m_maximumLimitTrace.Visible = false;
			// NaN
			if (this.IsExtreme(value))
			{
				return;
			}
			double[] xValues = new double[2];
			double[] yValues = new double[2];

			xValues[0] = value;
			xValues[1] = xValues[0];
			yValues[0] = 0;
			yValues[1] = this.m_xyGraph.YAxis.MaxValue;

			// Update and display the line.
			this.m_maximumLimitTrace.SetData(xValues, yValues);
			this.m_maximumLimitTrace.Visible = true;
		}

		/// <summary>
		/// Calculates the points for the normal curve, updates the curve trace, and displays the trace.
		/// </summary>
		/// <param name="mean">The mean value of the data to base the curve from.</param>
		/// <param name="standardDeviation">The standard deviation of the data to base the curve from.</param>
		private void DrawNormalCurve(double mean, double standardDeviation)
		{
			// The trace is hidden first, so any early return leaves the previous curve invisible.
			this.m_normalCurveTrace.Visible = false;
			// NaN
			if (this.IsExtreme(standardDeviation))
			{
				return;
			}
			if (this.IsExtreme(mean))
			{
				return;
			}
			// This check is reached only for finite values. NaN and infinity have already returned
			// quietly, and only a negative value throws.
			if (standardDeviation < 0)
			{
				throw new System.ArgumentOutOfRangeException("standardDeviation", ResMgr.StandardDeviationOutOfRange);
			}
			double[] xValues = new double[c_normalCurveDrawingPoints];
			double[] yValues = new double[c_normalCurveDrawingPoints];

			// This number denotes the height of the peak of the graph
			double maxCount = this.MaximumCount;

			// We can use this to space out our points.
			double currentXValue = this.m_xyGraph.XAxis.MinValue;
			// Space all the curve point values evenly
			double increaseAmount = (this.m_xyGraph.XAxis.MaxValue - this.m_xyGraph.XAxis.MinValue)/c_normalCurveDrawingPoints;
			// The points run from MinValue up to one step short of MaxValue.
			for (int i = 0; i < c_normalCurveDrawingPoints; i ++)
			{
				// Get the x value.
				xValues[i] = currentXValue;
				// Get the yvalue
				if (standardDeviation == 0)
				{
					// A zero standard deviation has no spread to draw. The trace is still filled
					// with zeros but stays hidden below.
					yValues[i] = 0;
				} 
				else
				{
					try
					{
						double d = currentXValue - mean;
						// Generate the curve
						yValues[i] = maxCount * System.Math.Pow(System.Math.E, -d * d / (2.0 * standardDeviation * standardDeviation));
					}
					catch
					{
						yValues[i] = 0;
					}
				}
				currentXValue += increaseAmount;
			}

			this.m_normalCurveTrace.SetData(xValues, yValues);

			// Display the normal curve only if we have a useful distribution
			if (standardDeviation != 0)
			{
				this.m_normalCurveTrace.Visible = true;
			}
		}

		/// <summary>
		/// Calculates and displays the bars in the graph.
		/// </summary>
		/// <param name="barCounts">The bar heights.</param>
		/// <param name="barRange">The amount of units represented by one bar.</param>
		private void DrawHistogramBars(int[] barCounts, double barRange)
		{
			// The trace is hidden first, so any early return leaves no stale bars.
			this.m_histogramBarsTrace.Visible = false;
			// NaN
			if (this.IsExtreme(barRange))
			{
				return;
			}
			// No bins to draw
			if (barCounts == null)
			{
				return;
			}
			int numberOfBars = barCounts.Length;
			// don't make us try to draw zero bars
			if (numberOfBars == 0)
			{
				numberOfBars = 1;
			}
			// The same pixel width is used as in OnResize, so bars keep touching after an update.
			this.m_histogramBarsTrace.FillBarStyle.Width = this.m_xyGraph.PlotArea.Size.Width / numberOfBars;
			double[] xValues = new double[numberOfBars];
			double[] yValues = new double[numberOfBars];

			// find out how much to increment the x value for each bar.
			double valueIncrease = (this.m_xyGraph.XAxis.MaxValue - this.m_xyGraph.XAxis.MinValue)/numberOfBars;

			// This is the current x value, using half a value increase so the first bar starts on the left.
			double currentXValue = this.m_xyGraph.XAxis.MinValue + valueIncrease/2;
			for (int i = 0; i < numberOfBars; i ++)
			{
				// Get the new x value.
				xValues[i] = currentXValue;

				// Get the bar height.
				yValues[i] = (i < barCounts.Length) ? barCounts[i] : 0;

				// Increase the x value.
				currentXValue += valueIncrease;
			}
			// Update and display the trace.
			this.m_histogramBarsTrace.SetData(xValues, yValues);
			this.m_histogramBarsTrace.Visible = true;
		}

		/// <summary>
		/// Determines whether a double is a legal value or not.
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <returns><c>True</c> if the value is NaN or infinite, <c>false</c> if it is usable.</returns>
		private bool IsExtreme(double value)
		{
			// get NaN out: this is important.  The initial state is for double.NaN to be set 
			// because we don't know the limits at startup.
			if (double.IsNaN(value))
			{
				return true;
			}
			// get PositiveInfinity and NegativeInfinity out
			if (double.IsInfinity(value))
			{
				return true;
			}
			// we're working with a usable value!
			return false;
		}
	}
}
