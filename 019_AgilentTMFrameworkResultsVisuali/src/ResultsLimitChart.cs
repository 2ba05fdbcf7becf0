using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.DataVisualization;

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// Plots result values along with their limit lines.
	/// </summary>
	[ToolboxBitmap(typeof(ResultsLimitChart))]
	public class ResultsLimitChart : ResultsControl
	{

		// Private storage for the designer
		/// <summary>
		/// Storage for plotted samples
		/// </summary>
		private int m_maximumSampleSize;
		private int m_sampleWindowSize;
		private double[] m_speedBufferValues;
		private double[] m_speedBufferMinimums;
		private double[] m_speedBufferMaximums;
		private int m_speedBufferNext;

		private string m_valueColumn;
		private string m_minimumLimitColumn;
		private string m_maximumLimitColumn;
		private bool m_titleVisible;
		private bool m_xAxisVisible;
		private bool m_yAxisVisible;
		private bool m_limitLinesVisible;
		private Color m_valueLineColor;
		private Color m_minimumLineColor;
		private Color m_maximumLineColor;
		private bool m_cleared;
		private bool m_droppingLimits;

		private System.Windows.Forms.Label m_titleLabel;
		private System.Windows.Forms.Panel m_stripChartPanel;
		private Agilent.TMFramework.DataVisualization.StripChart m_stripChart;
		private Agilent.TMFramework.DataVisualization.StripChartTrace m_stripChartTraceValues;
		private Agilent.TMFramework.DataVisualization.StripChartTrace m_stripChartTraceMinimum;
		private Agilent.TMFramework.DataVisualization.StripChartTrace m_stripChartTraceMaximum;
		private System.Timers.Timer m_plotTimer;

	
		// Strings, doubles, ints, and other constants
		/// <summary>
		/// Default column header name to display
		/// </summary>
		private string c_valueColumnName = "Value";

		/// <summary>
		/// Default column header name to lower limit line
		/// </summary>
		private string c_minimumLimitColumnName = "Limits.Minimum";

		/// <summary>
		/// Default column header name to upper limit line
		/// </summary>
		private string c_maximumLimitColumnName = "Limits.Maximum";
		/// <summary>
		/// Clamp bounds for Protect, one tenth of double.MaxValue in magnitude.
		/// </summary>
		private double c_maxChartable = 1.7976931348623158E+307d;
		private double c_minChartable = -1.7976931348623158E+307d;
		/// <summary>
		/// Milliseconds. Applied to the plot timer whenever it is stopped.
		/// </summary>
		private int c_plotInterval = 300; 

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		
		/// <summary>
		/// Creates a new limit chart
		/// </summary>
		public ResultsLimitChart()
		{
			// set the properties to empty
			m_valueColumn = c_valueColumnName;
			// Empty means the default limit column names are used while the value column is
			// "Value".
			m_minimumLimitColumn = string.Empty;
			m_maximumLimitColumn = string.Empty;
			m_valueLineColor = Color.DodgerBlue;
			m_minimumLineColor = Color.DarkOrange;
			m_maximumLineColor = Color.Red;
			// Matches the designer's BufferSize of 2000, and RealignControls copies this to the
			// chart.
			m_maximumSampleSize = 2000;
			// Matches the designer's XAxis.MaxValue of 50.
			m_sampleWindowSize = 50;
			m_titleVisible = true;
			m_xAxisVisible = true;
			m_yAxisVisible = true;
			m_limitLinesVisible = true;

			// required for designer support
			InitializeComponent();

			CanDialogProperties = true;
			// Must follow InitializeComponent, because ClearChart locks on m_stripChart and uses
			// m_plotTimer, both created there, and it allocates the sample buffers.
			ClearChart();
		}

		/// <summary>
		/// clean up any resources being used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	
		/// <summary>
		/// Stops the timer, discards buffered and plotted data, and reapplies settings to the
		/// chart. The Sleep blocks the caller for c_plotInterval (300 ms) on every clear. The
		/// arrays are reallocated only when MaximumSampleSize has changed; otherwise they are
		/// reused and overwritten from index 0.
		/// </summary>
		private void ClearChart()
		{
			lock(m_stripChart)
			{
				// stop the plotting timer
				m_plotTimer.Enabled = false;
				// The interval is reset to c_plotInterval at every stop, which overrides the 500
				// set in the designer code.
				m_plotTimer.Interval = c_plotInterval;

				// give enough time for the timer to be done processing to date
				System.Threading.Thread.Sleep((int) m_plotTimer.Interval);

				// reset the current position within the plot
				m_speedBufferNext = 0;

				// clear the array space
				m_stripChart.ClearBuffer();

				// get ready for any new data
				if(m_speedBufferValues == null || m_speedBufferValues.Length != m_maximumSampleSize)
				{
					m_speedBufferValues = new double[m_maximumSampleSize];
					m_speedBufferMinimums = new double[m_maximumSampleSize];
					m_speedBufferMaximums = new double[m_maximumSampleSize];
				}

				// redisplay the values
				RealignControls();
				// Limits are re-evaluated after every clear. Capturing starts only when
				// LimitLinesVisible is true.
				m_droppingLimits = !m_limitLinesVisible;
				m_cleared = true;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// This function constructs the GUI.  It is maintained by the designer.
		/// Do not modify the contents
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsLimitChart));
			this.m_titleLabel = new System.Windows.Forms.Label();
			this.m_stripChartPanel = new System.Windows.Forms.Panel();
			this.m_stripChart = new Agilent.TMFramework.DataVisualization.StripChart();
			this.m_stripChartTraceValues = new Agilent.TMFramework.DataVisualization.StripChartTrace(new Agilent.TMFramework.DataVisualization.Line(Color.SlateBlue, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new Agilent.TMFramework.DataVisualization.FillBar(Color.SlateBlue, 1, new Agilent.TMFramework.DataVisualization.Line(Color.SlateBlue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true), new Agilent.TMFramework.DataVisualization.Shape(Color.SlateBlue, Agilent.TMFramework.DataVisualization.ShapeStyle.Dot, Agilent.TMFramework.DataVisualization.ShapeSize.Medium, 1f, false, true, true), true, "Values");
			this.m_stripChartTraceMinimum = new Agilent.TMFramework.DataVisualization.StripChartTrace(new Agilent.TMFramework.DataVisualization.Line(Color.Red, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new Agilent.TMFramework.DataVisualization.FillBar(Color.Red, 1, new Agilent.TMFramework.DataVisualization.Line(Color.Red, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true), new Agilent.TMFramework.DataVisualization.Shape(Color.Red, Agilent.TMFramework.DataVisualization.ShapeStyle.Dot, Agilent.TMFramework.DataVisualization.ShapeSize.Medium, 1f, false, true, true), true, "Minimum");
			this.m_stripChartTraceMaximum = new Agilent.TMFramework.DataVisualization.StripChartTrace(new Agilent.TMFramework.DataVisualization.Line(Color.DarkOrange, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, true), new Agilent.TMFramework.DataVisualization.FillBar(Color.DarkOrange, 1, new Agilent.TMFramework.DataVisualization.Line(Color.Blue, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true), new Agilent.TMFramework.DataVisualization.Shape(Color.DarkOrange, Agilent.TMFramework.DataVisualization.ShapeStyle.Dot, Agilent.TMFramework.DataVisualization.ShapeSize.Medium, 1f, false, true, true), true, "Maximum");
			this.m_plotTimer = new System.Timers.Timer();
			this.m_stripChartPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_plotTimer)).BeginInit();
			this.SuspendLayout();
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.AccessibleDescription = resources.GetString("m_titleLabel.AccessibleDescription");
			this.m_titleLabel.AccessibleName = resources.GetString("m_titleLabel.AccessibleName");
			this.m_titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_titleLabel.Anchor")));
			this.m_titleLabel.AutoSize = ((bool)(resources.GetObject("m_titleLabel.AutoSize")));
			this.m_titleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_titleLabel.Dock")));
			this.m_titleLabel.Enabled = ((bool)(resources.GetObject("m_titleLabel.Enabled")));
			this.m_titleLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_titleLabel.Font")));
			this.m_titleLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_titleLabel.Image")));
			this.m_titleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.ImageAlign")));
			this.m_titleLabel.ImageIndex = ((int)(resources.GetObject("m_titleLabel.ImageIndex")));
			this.m_titleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_titleLabel.ImeMode")));
			this.m_titleLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_titleLabel.Location")));
			this.m_titleLabel.Name = "m_titleLabel";
			this.m_titleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_titleLabel.RightToLeft")));
			this.m_titleLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_titleLabel.Size")));
			this.m_titleLabel.TabIndex = ((int)(resources.GetObject("m_titleLabel.TabIndex")));
			this.m_titleLabel.Text = resources.GetString("m_titleLabel.Text");
			this.m_titleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.TextAlign")));
			this.m_titleLabel.Visible = ((bool)(resources.GetObject("m_titleLabel.Visible")));
			// 
			// m_stripChartPanel
			// 
			this.m_stripChartPanel.AccessibleDescription = resources.GetString("m_stripChartPanel.AccessibleDescription");
			this.m_stripChartPanel.AccessibleName = resources.GetString("m_stripChartPanel.AccessibleName");
			this.m_stripChartPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_stripChartPanel.Anchor")));
			this.m_stripChartPanel.AutoScroll = ((bool)(resources.GetObject("m_stripChartPanel.AutoScroll")));
			this.m_stripChartPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_stripChartPanel.AutoScrollMargin")));
			this.m_stripChartPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_stripChartPanel.AutoScrollMinSize")));
			this.m_stripChartPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_stripChartPanel.BackgroundImage")));
			this.m_stripChartPanel.Controls.Add(this.m_stripChart);
			this.m_stripChartPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_stripChartPanel.Dock")));
			this.m_stripChartPanel.Enabled = ((bool)(resources.GetObject("m_stripChartPanel.Enabled")));
			this.m_stripChartPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_stripChartPanel.Font")));
			this.m_stripChartPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_stripChartPanel.ImeMode")));
			this.m_stripChartPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_stripChartPanel.Location")));
			this.m_stripChartPanel.Name = "m_stripChartPanel";
			this.m_stripChartPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_stripChartPanel.RightToLeft")));
			this.m_stripChartPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_stripChartPanel.Size")));
			this.m_stripChartPanel.TabIndex = ((int)(resources.GetObject("m_stripChartPanel.TabIndex")));
			this.m_stripChartPanel.Text = resources.GetString("m_stripChartPanel.Text");
			this.m_stripChartPanel.Visible = ((bool)(resources.GetObject("m_stripChartPanel.Visible")));
			// 
			// m_stripChart
			// 
			this.m_stripChart.AccessibleDescription = resources.GetString("m_stripChart.AccessibleDescription");
			this.m_stripChart.AccessibleName = resources.GetString("m_stripChart.AccessibleName");
			this.m_stripChart.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_stripChart.Anchor")));
			this.m_stripChart.AutoScroll = ((bool)(resources.GetObject("m_stripChart.AutoScroll")));
			this.m_stripChart.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_stripChart.AutoScrollMargin")));
			this.m_stripChart.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_stripChart.AutoScrollMinSize")));
			this.m_stripChart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_stripChart.BackgroundImage")));
			this.m_stripChart.BufferSize = 2000;
			this.m_stripChart.ContextMenuEnabled = false;
			this.m_stripChart.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_stripChart.Dock")));
			this.m_stripChart.Enabled = ((bool)(resources.GetObject("m_stripChart.Enabled")));
			this.m_stripChart.Font = ((System.Drawing.Font)(resources.GetObject("m_stripChart.Font")));
			this.m_stripChart.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_stripChart.ImeMode")));
			this.m_stripChart.KeyboardEnabled = false;
			this.m_stripChart.Location = ((System.Drawing.Point)(resources.GetObject("m_stripChart.Location")));
			this.m_stripChart.MarginBottom = 50;
			this.m_stripChart.MarginLeft = 75;
			this.m_stripChart.MarginRight = 32;
			this.m_stripChart.MarginTop = 10;
			this.m_stripChart.MarkerDisplay.Border = new Agilent.TMFramework.DataVisualization.Line(Color.Silver, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false);
			this.m_stripChart.MarkerDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8);
			this.m_stripChart.MarkerDisplay.Location = new System.Drawing.Point(3, 2);
			this.m_stripChart.MarkerDisplay.Size = new System.Drawing.Size(2410, -8);
			this.m_stripChart.MouseMode = Agilent.TMFramework.DataVisualization.MouseMode.ZoomRegion;
			this.m_stripChart.Name = "m_stripChart";
			this.m_stripChart.PlotArea.BackColor = Color.WhiteSmoke;
			this.m_stripChart.PlotArea.Border = new Agilent.TMFramework.DataVisualization.Line(Color.WhiteSmoke, 1, System.Drawing.Drawing2D.DashStyle.Solid, true, false);
			this.m_stripChart.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_stripChart.RightToLeft")));
			this.m_stripChart.Size = ((System.Drawing.Size)(resources.GetObject("m_stripChart.Size")));
			this.m_stripChart.TabIndex = ((int)(resources.GetObject("m_stripChart.TabIndex")));
			this.m_stripChart.Title.Font = new System.Drawing.Font("Tahoma", 9, System.Drawing.FontStyle.Bold);
			this.m_stripChart.Title.ForeColor = Color.Black;
			this.m_stripChart.Title.Location = new System.Drawing.Point(75, -8);
			this.m_stripChart.Title.Position = System.Drawing.ContentAlignment.TopCenter;
			this.m_stripChart.Title.Size = new System.Drawing.Size(32, 14);
			this.m_stripChart.Title.Text = "Normalized Progress";
			this.m_stripChart.Title.Visible = false;
			this.m_stripChart.TraceLegend.Border = new Agilent.TMFramework.DataVisualization.Line(Color.Silver, 1, System.Drawing.Drawing2D.DashStyle.Solid, false, false);
			this.m_stripChart.TraceLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8);
			this.m_stripChart.TraceLegend.Location = new System.Drawing.Point(8, 38);
			this.m_stripChart.TraceLegend.Size = new System.Drawing.Size(93, 97);
			this.m_stripChart.Traces.AddRange(new Agilent.TMFramework.DataVisualization.StripChartTrace[] {
																															  this.m_stripChartTraceValues,
																															  this.m_stripChartTraceMinimum,
																															  this.m_stripChartTraceMaximum});
			this.m_stripChart.Visible = ((bool)(resources.GetObject("m_stripChart.Visible")));
			this.m_stripChart.XAxis.AutomaticScaling = false;
			this.m_stripChart.XAxis.Caption.ForeColor = Color.Black;
			this.m_stripChart.XAxis.Caption.Location = new System.Drawing.Point(230, 164);
			this.m_stripChart.XAxis.Caption.Position = System.Drawing.ContentAlignment.BottomCenter;
			this.m_stripChart.XAxis.Caption.Size = new System.Drawing.Size(32, 14);
			this.m_stripChart.XAxis.Caption.Text = "Index";
			this.m_stripChart.XAxis.Caption.Visible = false;
			this.m_stripChart.XAxis.Color = Color.Silver;
			this.m_stripChart.XAxis.MajorTickSpacing = 5;
			this.m_stripChart.XAxis.MaxValue = 50;
			this.m_stripChart.XAxis.TickLabels.Color = SystemColors.ControlText;
			this.m_stripChart.XAxis.TickLabels.Format = "G";
			this.m_stripChart.XAxis.TickLabels.TicksPerLabel = 5;
			this.m_stripChart.YAxis.AutomaticScaling = true;
			this.m_stripChart.YAxis.AutoScaleMargin = 5;
			this.m_stripChart.YAxis.Caption.ForeColor = Color.Black;
			this.m_stripChart.YAxis.Caption.Location = new System.Drawing.Point(12, 93);
			this.m_stripChart.YAxis.Caption.Position = System.Drawing.ContentAlignment.MiddleCenter;
			this.m_stripChart.YAxis.Caption.Size = new System.Drawing.Size(32, 14);
			this.m_stripChart.YAxis.Caption.Text = "YAxis";
			this.m_stripChart.YAxis.Caption.Vertical = true;
			this.m_stripChart.YAxis.Caption.Visible = false;
			this.m_stripChart.YAxis.Color = Color.Silver;
			this.m_stripChart.YAxis.MajorTickSpacing = 14;
			this.m_stripChart.YAxis.TickLabels.Color = SystemColors.ControlText;
			this.m_stripChart.YAxis.TickLabels.TicksPerLabel = 8;
			// 
			// m_stripChartTraceValues
			// 
			this.m_stripChartTraceValues.DisplayName = "Values";
			this.m_stripChartTraceValues.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.SlateBlue, 1, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.SlateBlue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true);
			this.m_stripChartTraceValues.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.SlateBlue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
			this.m_stripChartTraceValues.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.SlateBlue, Agilent.TMFramework.DataVisualization.ShapeStyle.Dot, Agilent.TMFramework.DataVisualization.ShapeSize.Medium, 1F, false, true, true);
			// 
			// m_stripChartTraceMinimum
			// 
			this.m_stripChartTraceMinimum.DisplayName = "Minimum";
			this.m_stripChartTraceMinimum.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.Red, 1, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Red, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true);
			this.m_stripChartTraceMinimum.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Red, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
			this.m_stripChartTraceMinimum.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.Red, Agilent.TMFramework.DataVisualization.ShapeStyle.Dot, Agilent.TMFramework.DataVisualization.ShapeSize.Medium, 1F, false, true, true);
			// 
			// m_stripChartTraceMaximum
			// 
			this.m_stripChartTraceMaximum.DisplayName = "Maximum";
			this.m_stripChartTraceMaximum.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.DarkOrange, 1, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Blue, 1F, System.Drawing.Drawing2D.DashStyle.Solid, false, false), false, 0, 1, true);
			this.m_stripChartTraceMaximum.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.DarkOrange, 1F, System.Drawing.Drawing2D.DashStyle.Solid, true, true);
			this.m_stripChartTraceMaximum.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.DarkOrange, Agilent.TMFramework.DataVisualization.ShapeStyle.Dot, Agilent.TMFramework.DataVisualization.ShapeSize.Medium, 1F, false, true, true);
			// 
			// m_plotTimer
			// 
			this.m_plotTimer.Interval = 500;
			this.m_plotTimer.SynchronizingObject = this;
			this.m_plotTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.PlotTimer_Elapsed);
			// 
			// ResultsLimitChart
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Caption = "Limit Chart";
			this.Controls.Add(this.m_titleLabel);
			this.Controls.Add(this.m_stripChartPanel);
			this.Description = "The limit chart plots the values as they are collected for a given column of dat" +
				"a along with any available limits.  The chart is scaled to display all values.";
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ResultsLimitChart";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.m_stripChartPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_plotTimer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Display


		/// <summary>
		/// Whether or not to display the title of this graph
		/// </summary>
		/// <value>
		/// Whether or not to display the title, one of the following:
		///		**True -- Display Title
		///		*False -- Don't Display Title
		/// </value>
		/// <remarks>
		/// The Title is defined on the Results Table Viewer and comes from the TitleColumn.
		/// </remarks>		
		[Category("Appearance"), Description("Determines whether the title is displayed or not."), Browsable(true), DefaultValue(true)]
		public bool TitleVisible
		{
			get
			{
				return m_titleVisible;
			}
			set
			{
				if(m_titleVisible != value)
				{
					m_titleVisible = value;
					// Layout only. Plotted data is kept, unlike the column and colour setters,
					// which call Clear.
					RealignControls();
					OnTitleVisibleChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the TitleVisible property on the graph or report changes.")]
		public event System.EventHandler TitleVisibleChanged;

		protected virtual void OnTitleVisibleChanged(EventArgs e)
		{
			if (TitleVisibleChanged != null)
			{
				TitleVisibleChanged(this, e);
			}
		}


		/// <summary>
		/// Whether or not to display the X-Axis information the graph
		/// </summary>
		/// <value>
		/// Whether or not to display the X-Axis, one of the following:
		///		**True -- Display X-Axis
		///		*False -- Don't Display X-Axis
		/// </value>
		/// <remarks>
		/// The X-Axis information is all found on the m_stripChart object.
		/// </remarks>		
		[Category("Appearance"), Description("Determines whether the X axis information is displayed on the graph or not."), Browsable(true), DefaultValue(true)]
		public bool XAxisVisible
		{
			get
			{
				return m_xAxisVisible;
			}
			set
			{
				if(m_xAxisVisible != value)
				{
					m_xAxisVisible = value;
					RealignControls();
					OnXAxisVisibleChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the XAxisVisible property on the graph or report changes.")]
		public event System.EventHandler XAxisVisibleChanged;

		protected virtual void OnXAxisVisibleChanged(EventArgs e)
		{
			if (XAxisVisibleChanged != null)
			{
				XAxisVisibleChanged(this, e);
			}
		}


		/// <summary>
		/// Whether or not to display the Y-Axis information the graph
		/// </summary>
		/// <value>
		/// Whether or not to display the Y-Axis, one of the following:
		///		**True -- Display Y-Axis
		///		*False -- Don't Display Y-Axis
		/// </value>
		/// <remarks>
		/// The Y-Axis information is all found on the m_stripChart object.
		/// </remarks>		
		[Category("Appearance"), Description("Determines whether the Y axis information is displayed on the graph or not."), Browsable(true), DefaultValue(true)]
		public bool YAxisVisible
		{
			get
			{
				return m_yAxisVisible;
			}
			set
			{
				if(m_yAxisVisible != value)
				{
					m_yAxisVisible = value;
					RealignControls();
					OnYAxisVisibleChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the YAxisVisible property on the graph or report changes.")]
		public event System.EventHandler YAxisVisibleChanged;

		protected virtual void OnYAxisVisibleChanged(EventArgs e)
		{
			if ( YAxisVisibleChanged != null)
			{
				YAxisVisibleChanged(this, e);
			}
		}


		/// <summary>
		/// Displays the Column to display in the Values Chart
		/// </summary>
		/// <value>
		/// The name of the column to display, a string corresponding to the names of the columns.  This
		/// value by default should be Value.
		/// </value>
		/// <remarks>
		/// The chart is cleared and refilled from the new column.
		/// </remarks>		
		[Category("Behavior"), Description("Determines the column used to display the limit chart."), Browsable(true), DefaultValue("Value")]
		public string ValueColumnName
		{
			get
			{
				return m_valueColumn;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("ValueColumnName", ResMgr.ArgumentStringCannotBeNull("ValueColumnName"));
				if(m_valueColumn != value)
				{
					m_valueColumn = value;
					// Discards the data plotted from the previous column.
					Clear();
					OnValueColumnNameChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the ValueColumnName property on the graph or report changes.")]
		public event System.EventHandler ValueColumnNameChanged;

		protected virtual void OnValueColumnNameChanged(EventArgs e)
		{
			if (ValueColumnNameChanged != null)
			{
				ValueColumnNameChanged(this, e);
			}
		}

		/// <summary>
		/// Determines how many values are cached on the chart
		/// </summary>
		/// <value>
		/// The number of cached values, a number from 1 to 5000
		/// </value>
		/// <remarks>
		/// The chart buffer is resized to the new number of cached values.
		/// </remarks>		
		[Category("Appearance"), Description("Determines how many values will be cached on the limit chart."), Browsable(true), DefaultValue(2000)]
		public int MaximumSampleSize
		{
			get
			{
				return m_maximumSampleSize;
			}
			set
			{
				// check to confirm it is within range
				if(value < 1 || value > 5000)
					throw new ArgumentOutOfRangeException("MaximumSampleSize", ResMgr.MaximumSampleSizeOutOfRange);

				// save the new value
				if(m_maximumSampleSize != value)
				{
					// prevent the zoom from exceeding the max sample size
					if (SampleWindowSize > value)
						SampleWindowSize = value;

					// The window is lowered before the new size is stored, so its setter still
					// sees the old MaximumSampleSize and does not call back here. Example: with
					// size 2000 and window 50, a new size of 30 sets the window to 30 first. Both
					// setters call Clear, so one change can clear twice.
					m_maximumSampleSize = value;
					Clear();
					OnMaximumSampleSizeChanged(EventArgs.Empty);
				}
			}
		}

		/// <remarks />
		[Browsable(true), Category("Property Changed"), Description("Occurs when the MaximumSampleSize property on the graph or report changes.")]
		public event System.EventHandler MaximumSampleSizeChanged;

		/// <remarks />
		protected virtual void OnMaximumSampleSizeChanged(EventArgs e)
		{
			if (MaximumSampleSizeChanged != null)
			{
				MaximumSampleSizeChanged(this, e);
			}
		}

		/// <summary>
		/// Determines how many values are plotted simultaneously on the chart
		/// </summary>
		/// <value>
		/// The number of visible values, a number from 1 to 500
		/// </value>
		/// <remarks>
		/// The X-Axis of the chart is updated with the new number of visible values.
		/// </remarks>		
		[Category("Appearance"), Description("Determines how many values will be visible on the limit chart without scrolling."), Browsable(true), DefaultValue(50)]
		public int SampleWindowSize
		{
			get
			{
				return m_sampleWindowSize;
			}
			set
			{
				// check to confirm it is within range
				if(value < 1 || value > 500)
					throw new ArgumentOutOfRangeException("SampleWindowSize", ResMgr.SampleWindowSizeOutOfRange);

				// save the new value
				if(m_sampleWindowSize != value)
				{
					// prevent the zoom from exceeding the max sample size
					if (MaximumSampleSize < value)
						MaximumSampleSize = value;

					// Raising the window past the sample size first raises MaximumSampleSize. For
					// example, window 400 with size 300 sets the size to 400. That setter's window
					// check sees the old window and does not recurse.
					m_sampleWindowSize = value;
					Clear();
					OnSampleWindowSizeChanged(EventArgs.Empty);
				}
			}
		}

		/// <remarks />
		[Browsable(true), Category("Property Changed"), Description("Occurs when the SampleWindowSize property on the graph or report changes.")]
		public event System.EventHandler SampleWindowSizeChanged;

		/// <remarks />
		protected virtual void OnSampleWindowSizeChanged(EventArgs e)
		{
			if (SampleWindowSizeChanged != null)
			{
				SampleWindowSizeChanged(this, e);
			}
		}

		/// <summary>
		/// Color of the value line
		/// </summary>
		/// <value>
		/// The line color of the value line, a System.Drawing.Color.
		/// </value>
		/// <remarks>
		/// The plot display is updated to reflect the new value
		/// </remarks>
		[Category("Color"), Description("Determines the color of the value line as displayed in the plotting area of the graph."), Browsable(true), DefaultValue(typeof(Color), "DodgerBlue")]
		public System.Drawing.Color ValueLineColor
		{
			get
			{
				return m_valueLineColor;
			}
			set
			{
				if(value != m_valueLineColor)
				{
					m_valueLineColor = value;
					// The colour reaches the trace only in RealignControls.
					Clear();
					OnValueLineColorChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the ValueLineColor property on the graph or report changes.")]
		public event System.EventHandler ValueLineColorChanged;

		protected virtual void OnValueLineColorChanged(EventArgs e)
		{
			if (ValueLineColorChanged != null)
			{
				ValueLineColorChanged(this, e);
			}
		}


		/// <summary>
		/// Color of the lower limit line
		/// </summary>
		/// <value>
		/// The line color of the lower limit, a System.Drawing.Color.
		/// </value>
		/// <remarks>
		/// The plot display is updated to reflect the new value
		/// </remarks>
		[Category("Color"), Description("Determines the color of the minimum limit line as displayed in the plotting area of the graph"), Browsable(true), DefaultValue(typeof(Color), "DarkOrange")]
		public System.Drawing.Color MinimumLineColor
		{
			get
			{
				return m_minimumLineColor;
			}
			set
			{
				if(value != m_minimumLineColor)
				{
					m_minimumLineColor = value;
					Clear();
					OnMinimumLineColorChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the MinimumLineColor property on the graph or report changes.")]
		public event System.EventHandler MinimumLineColorChanged;

		protected virtual void OnMinimumLineColorChanged(EventArgs e)
		{
			if (MinimumLineColorChanged != null)
			{
				MinimumLineColorChanged(this, e);
			}
		}


		/// <summary>
		/// Color of the upper limit line
		/// </summary>
		/// <value>
		/// The line color of the upper limit, a System.Drawing.Color.
		/// </value>
		/// <remarks>
		/// The plot display is updated to reflect the new value
		/// </remarks>
		[Category("Color"), Description("Determines the color of the maximum limit line as displayed in the plotting area of the graph."), Browsable(true), DefaultValue(typeof(Color), "Red")]
		public System.Drawing.Color MaximumLineColor
		{
			get
			{
				return m_maximumLineColor;
			}
			set
			{
				if(value != m_maximumLineColor)
				{
					m_maximumLineColor = value;
					Clear();
					OnMaximumLineColorChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the MaximumLineColor property on the graph or report changes.")]
		public event System.EventHandler MaximumLineColorChanged;

		protected virtual void OnMaximumLineColorChanged(EventArgs e)
		{
			if (MaximumLineColorChanged != null)
			{
				MaximumLineColorChanged(this, e);
			}
		}

		/// <summary>
		/// The column name used for the lower limit line
		/// </summary>
		/// <value>
		/// The column name containing the lower limit line values, a string value corresponding to a valid
		/// column name, by default this property is blank.  If no column is specified and the chart column
		/// is Value, then the column Limits.Minimum is used for the lower limit line.
		/// </value>
		/// <remarks>
		/// The values will be updated based on the new specified column.
		/// </remarks>
		[Category("Behavior"), Description("Determines the column used to display the minimum limits line in the limit chart."), Browsable(true), DefaultValue("")]
		public string MinimumLimitColumnName
		{
			get
			{
				return m_minimumLimitColumn;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("MinimumLimitColumnName", ResMgr.ArgumentStringCannotBeNull("MinimumLimitColumnName"));
				if(value != m_minimumLimitColumn)
				{
					m_minimumLimitColumn = value;
					Clear();
					OnMinimumLimitColumnNameChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the MinimumLimitColumnName property on the graph or report changes.")]
		public event System.EventHandler MinimumLimitColumnNameChanged;

		protected virtual void OnMinimumLimitColumnNameChanged(EventArgs e)
		{
			if (MinimumLimitColumnNameChanged != null)
			{
				MinimumLimitColumnNameChanged(this, e);
			}
		}


		/// <summary>
		/// The column name used for the upper limit line
		/// </summary>
		/// <value>
		/// The column name containing the upper limit line values, a string value corresponding to a valid
		/// column name, by default this property is blank.  If no column is specified and the chart column
		/// is Value, then the column Limits.Maximum is used for the upper limit line.
		/// </value>
		/// <remarks>
		/// The values will be updated based on the new specified column.
		/// </remarks>
		[Category("Behavior"), Description("Determines the column used to display the maximum limits line in the limit chart."), Browsable(true), DefaultValue("")]
		public string MaximumLimitColumnName
		{
			get
			{
				return m_maximumLimitColumn;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("MaximumLimitColumnName", ResMgr.ArgumentStringCannotBeNull("MaximumLimitColumnName"));
				if(value != m_maximumLimitColumn)
				{
					m_maximumLimitColumn = value;
					Clear();
					OnMaximumLimitColumnNameChanged(EventArgs.Empty);
				}
			}
		}

		/// <remarks />
		[Browsable(true), Category("Property Changed"), Description("Occurs when the MaximumLimitColumnName property on the graph or report changes.")]
		public event System.EventHandler MaximumLimitColumnNameChanged;

		/// <remarks />
		protected virtual void OnMaximumLimitColumnNameChanged(EventArgs e)
		{
			if (MaximumLimitColumnNameChanged != null)
			{
				MaximumLimitColumnNameChanged(this, e);
			}
		}


		/// <summary>
		/// The format used to display the X-Axis labels
		/// </summary>
		/// <value>
		/// The format string to use, a valid string supported by the ToString method
		/// on System.Double.
		/// </value>
		/// <remarks>
		/// The X-Axis labels are updated to reflect the new format.
		/// </remarks>
		[Category("Appearance"), Description("Determines how numbers are formatted along the X axis."), Browsable(true), DefaultValue("N0")]
		public string XAxisFormat
		{
			get
			{
				return m_stripChart.XAxis.TickLabels.Format;
			}
			set
			{
				if (value == null)
					throw new ArgumentException("XAxisFormat", ResMgr.ArgumentStringCannotBeNull("XAxisFormat"));
				// Trimmed before the comparison, so " N0 " and "N0" count as the same value and
				// raise no event.
				value = value.Trim();
				if(m_stripChart.XAxis.TickLabels.Format != value)
				{
					m_stripChart.XAxis.TickLabels.Format = value;
					OnXAxisFormatChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the XAxisFormat property on the graph or report changes.")]
		public event System.EventHandler XAxisFormatChanged;

		protected virtual void OnXAxisFormatChanged(EventArgs e)
		{
			if (XAxisFormatChanged != null)
			{
				XAxisFormatChanged(this, e);
			}
		}

		/// <summary>
		/// The format used to display the Y-Axis labels
		/// </summary>
		/// <value>
		/// The format string to use, a valid string supported by the ToString method
		/// on System.Double.
		/// </value>
		/// <remarks>
		/// The Y-Axis labels are updated to reflect the new format.
		/// </remarks>
		[Category("Appearance"), Description("Determines how numbers are formatted along the Y axis."), Browsable(true), DefaultValue("A4")]
		public string YAxisFormat
		{
			get
			{
				return m_stripChart.YAxis.TickLabels.Format;
			}
			set
			{
				if (value == null)
					throw new ArgumentException("YAxisFormat", ResMgr.ArgumentStringCannotBeNull("YAxisFormat"));
				value = value.Trim();
				if(m_stripChart.YAxis.TickLabels.Format != value)
				{
					m_stripChart.YAxis.TickLabels.Format = value;
					OnYAxisFormatChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the YAxisFormat property on the graph or report changes.")]
		public event System.EventHandler YAxisFormatChanged;

		protected virtual void OnYAxisFormatChanged(EventArgs e)
		{
			if (YAxisFormatChanged != null)
			{
				YAxisFormatChanged(this, e);
			}
		}

		/// <summary>
		/// Whether the control should plot the limit (threshold) lines on the chart
		/// </summary>
		/// <value>
		/// True or false if the control should plot any limit (threshold) lines.
		/// The default value is true.
		/// </value>
		/// <remarks>
		/// The display is updated to reflect whether the limit lines are plotted or not.
		/// </remarks>
		[Category("Appearance"), Description("Determines whether the limit lines are displayed on the graph."), Browsable(true), DefaultValue(true)]
		public bool LimitLinesVisible
		{
			get
			{
				return m_limitLinesVisible;
			}
			set
			{
				if(m_limitLinesVisible != value)
				{
					m_limitLinesVisible = value;
					// ClearChart sets m_droppingLimits from this flag, so limits start or stop
					// being captured only after a clear.
					Clear();
					OnLimitLinesVisibleChanged(EventArgs.Empty);
				}
			}
		}

		[Browsable(true), Category("Property Changed"), Description("Occurs when the LimitLinesVisible property on the graph or report changes.")]
		public event System.EventHandler LimitLinesVisibleChanged;

		protected virtual void OnLimitLinesVisibleChanged(EventArgs e)
		{
			if (LimitLinesVisibleChanged != null)
			{
				LimitLinesVisibleChanged(this, e);
			}
		}
		#endregion
	
		#region Dialogs

		/// <summary>
		/// User interface hook to display the properties of the control
		/// </summary>
		protected override DialogResult OnShowPropertiesDialog(string selectTab)
		{
			// The dialog starts from the current values. On OK, each value goes back through its
			// setter, which raises a change event only when the value differs.
			ResultsLimitChartPropertiesDialog dlg = new ResultsLimitChartPropertiesDialog(DataTable, selectTab);
			dlg.TitleVisible = TitleVisible;
			dlg.XAxisVisible = XAxisVisible;
			dlg.XAxisFormat = XAxisFormat;
			dlg.YAxisVisible = YAxisVisible;
			dlg.YAxisFormat = YAxisFormat;
			dlg.MaximumSampleSize = MaximumSampleSize;
			dlg.SampleWindowSize = SampleWindowSize;
			dlg.ValueColumnName = ValueColumnName;
			dlg.ValueLineColor = ValueLineColor;
			dlg.LimitLinesVisible = LimitLinesVisible;
			dlg.MinimumLimitColumnName = MinimumLimitColumnName;
			dlg.MaximumLimitColumnName = MaximumLimitColumnName;
			dlg.MinimumLineColor = MinimumLineColor;
			dlg.MaximumLineColor = MaximumLineColor;

			// if the dialog was accepted
			DialogResult dialogResult = dlg.ShowDialog(this);
			if (dlg.DialogResult == DialogResult.OK)
			{
				// update the local data
				TitleVisible = dlg.TitleVisible;
				XAxisVisible = dlg.XAxisVisible;
				string oldXAxisFormat = XAxisFormat;
				try
				{
					XAxisFormat = dlg.XAxisFormat;
				}
				catch
				{
					// restore the current value instead
					XAxisFormat = oldXAxisFormat;
				}
				YAxisVisible = dlg.YAxisVisible;
				oldXAxisFormat = YAxisFormat;
				try
				{
					YAxisFormat = dlg.YAxisFormat;
				}
				catch
				{
					// restore the current value instead
					YAxisFormat = oldXAxisFormat;
				}
				// Setting identical values for these properties does not throw the event.
				// These will already be set by the datatable set number of rows when they are
				// called in reverse order.  In that case, the current values are already set correctly.
				int oldmaximum = MaximumSampleSize;
				// An out-of-range size throws in the setter before anything changes. The catch
				// writes back the old value, which is equal and so has no effect.
				try
				{
					MaximumSampleSize = dlg.MaximumSampleSize;
				}
				catch
				{
					// restore the current value instead
					MaximumSampleSize = oldmaximum;
				}
				oldmaximum = SampleWindowSize;
				try
				{
					SampleWindowSize = dlg.SampleWindowSize;
				}
				catch
				{
					// restore the current value instead
					SampleWindowSize = oldmaximum;
				}
				// Setting identical values does negative testing because of the validation in the set method
				ValueColumnName = dlg.ValueColumnName;
				ValueLineColor = dlg.ValueLineColor;
				LimitLinesVisible = dlg.LimitLinesVisible;
				MinimumLimitColumnName = dlg.MinimumLimitColumnName;
				MaximumLimitColumnName = dlg.MaximumLimitColumnName;
				MinimumLineColor = dlg.MinimumLineColor;
				MaximumLineColor = dlg.MaximumLineColor;
		
				// Refreshes the title and layout once, after all properties are applied.
				UpdateTitleCaption();
				RealignControls();
			}
			dlg.Dispose();
			return dialogResult;
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Subscribes on every viewer change and assumes ResultsTableViewer is not null at this
		/// point.
		/// </summary>
		protected override void OnResultsTableViewerChanged(EventArgs e)
		{
			ResultsTableViewer.CurrentColumnIndexChanged +=
				new System.EventHandler(ResultsTableViewer_CurrentColumnIndexChanged);

			base.OnResultsTableViewerChanged(e);
		}


		/// <summary>
		/// Only an empty ValueColumnName follows the viewer's selection, so only then does a
		/// selection change clear the chart.
		/// </summary>
		private void ResultsTableViewer_CurrentColumnIndexChanged(object owner, EventArgs e)
		{
			if (m_valueColumn.Length == 0)
			{
				Clear();
				UpdateTitleCaption();
			}
		}

		/// <summary>
		/// ClearChart, with its 300 ms wait, finishes before the title is refreshed.
		/// </summary>
		protected override void OnClearResults(EventArgs e)
		{
			ClearChart();
			UpdateTitleCaption();
			base.OnClearResults(e);
		}

		/// <summary>
		/// Falls back from ValueColumnName to the viewer's current column, then to "Value".
		/// ValueColumnName rejects only null, so an empty string selects the viewer's column.
		/// </summary>
		private string SelectedColumnName
		{
			get
			{
				string s = m_valueColumn;
				if (s == null)
					s = "";
				if (s.Length == 0)
				{
					s = ResultsTableViewer.CurrentColumnName;
					if (s == null)
						s = "";
					if (s.Length == 0)
						s = c_valueColumnName;
				}
				return s;
			}
		}

		private DataColumn SelectedColumn
		{
			get
			{
				DataColumn column = null;
				try
				{
					// DataColumnCollection returns null for an unknown name. The catch also turns
					// any exception, such as one from a null DataTable, into null.
					column = DataTable.Columns[SelectedColumnName];
				}
				catch
				{}
				return column;
			}
		}
		/// <summary>
		/// An explicit MinimumLimitColumnName wins. Without one, only a plotted column named
		/// "Value" gets the default "Limits.Minimum". Any other column, or an exception, gives
		/// null.
		/// </summary>
		private DataColumn MinimumColumn
		{
			get
			{
				try
				{
					if (m_minimumLimitColumn != null && m_minimumLimitColumn.Length != 0)
						return DataTable.Columns[m_minimumLimitColumn];

					string s = SelectedColumnName;
					if (s == null)
						return null;
					if (s.Length == 0)
						return null;
					if (s == c_valueColumnName)
						return DataTable.Columns[c_minimumLimitColumnName];
				}
				catch
				{}
				return null;
			}
		}
		/// <summary>
		/// Same rule as MinimumColumn, with "Limits.Maximum" as the default.
		/// </summary>
		private DataColumn MaximumColumn
		{
			get
			{
				try
				{
					if (m_maximumLimitColumn != null && m_maximumLimitColumn.Length != 0)
						return DataTable.Columns[m_maximumLimitColumn];	

					string s = SelectedColumnName;
					if (s == null)
						return null;
					if (s.Length == 0)
						return null;
					if (s == c_valueColumnName)
						return DataTable.Columns[c_maximumLimitColumnName];
				}
				catch
				{}
				return null;
			}
		}
	
		/// <summary>
		/// Buffers one value per updated row, plus its limits, under the same lock the timer
		/// handler takes. Drawing is deferred to the plot timer, which runs on the UI thread
		/// through SynchronizingObject. Rows without the column, or whose cell is not a
		/// ResultField, return before base.OnUpdateResult. NaN values skip buffering but still
		/// reach the base.
		/// </summary>
		protected override void OnUpdateResult(UpdateResultEventArgs e)
		{
			// which column?
			DataColumn dataColumn = SelectedColumn;
			if (dataColumn == null)
				return;

			// get the data row
			DataRow dataRow = DataTable.Rows[e.RowIndex];
			if (dataRow == null)
				return;

			// get the value
			ResultField resultField = dataRow[dataColumn] as ResultField;
			if (resultField == null)
				return;

			// get the double
			double value = resultField.ToDouble();

			// local variables
			double lowerLimit;
			double upperLimit;
			DataColumn limitColumn1;
			DataColumn limitColumn2;

			// lock the object
			lock(m_stripChart)
			{
				// valid value?
				if (!double.IsNaN(value))
				{
					// update the title caption?
					if (m_cleared)
						UpdateTitleCaption();
				
					// store it in the buffer
					m_speedBufferValues[m_speedBufferNext] = Protect(value);

					// capture the limits as needed
					if (!m_droppingLimits)
					{
						// get ready
						lowerLimit = double.NaN;
						// A limit stays NaN when its column or ResultField is absent, and Protect
						// passes NaN through.
						upperLimit = double.NaN;
						// An explicit column name wins. Otherwise, limits are looked up by the
						// default names only when the plotted column is "Value".
						limitColumn1 = MinimumColumn;
						limitColumn2 = MaximumColumn;

						// limit columns valid?
						if (m_cleared && limitColumn1 == null && limitColumn2 == null)
                        {
                            // m_droppingLimits is reset only by ClearChart, from
                            // LimitLinesVisible. Once it is set here, it stays set until the next
                            // clear.
                            m_droppingLimits = true;
                        }						
						else
						{
							// check the first one
							if (limitColumn1 != null)
							{
								resultField = dataRow[limitColumn1] as ResultField;
								if (resultField != null)
									lowerLimit = resultField.ToDouble();
							}

							// check the second one
							if (limitColumn2 != null)
							{
								resultField = dataRow[limitColumn2] as ResultField;
								if (resultField != null)
									upperLimit = resultField.ToDouble();
							}

							// map 'em
							m_speedBufferMinimums[m_speedBufferNext] = Protect(lowerLimit);
							m_speedBufferMaximums[m_speedBufferNext] = Protect(upperLimit);
						}
					}

					// advance
					m_speedBufferNext++;
					// The buffer length equals MaximumSampleSize, so a full buffer is handed to
					// the traces as whole arrays. With the default 2000, storing at index 1999
					// brings the index to 2000, and the block is flushed here instead of point by
					// point in the timer.
					if (m_speedBufferNext == m_speedBufferValues.Length)
					{
						// assume we need to stop rendering
						m_plotTimer.Enabled = false;
						m_plotTimer.Interval = c_plotInterval;

						// map 'em
						if (!m_droppingLimits)
						{
							m_stripChartTraceMinimum.SetData(m_speedBufferMinimums);
							m_stripChartTraceMaximum.SetData(m_speedBufferMaximums);
						}
						m_stripChartTraceValues.SetData(m_speedBufferValues);

						// reset the index
						m_speedBufferNext = 0;
						// m_cleared is set again only by ClearChart. Until then, each incoming
						// value refreshes the title.
						m_cleared = false;
					}

					// restart the plot timer
					m_plotTimer.Enabled = true;
				}
			}

			// base
			base.OnUpdateResult(e);
		}

		/// <summary>
		/// Clamps to plus or minus 1.7976931348623158E+307, which is one tenth of double.MaxValue,
		/// so infinities become finite chart values. NaN passes through unchanged, because every
		/// comparison with NaN is false.
		/// </summary>
		private double Protect(double value)
		{
			if (value < c_minChartable)
				value = c_minChartable;
			if (value > c_maxChartable)
				value = c_maxChartable;
			return value;
		}
	
		#endregion

		/// <summary>
		/// Runs on the UI thread through SynchronizingObject. Feeds the buffered points one at a
		/// time, limits before values, then redraws and rescales Y once per batch.
		/// </summary>
		private void PlotTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			lock(m_stripChart)
			{
				// stop the plotting timer
				m_plotTimer.Enabled = false;
				m_plotTimer.Interval = c_plotInterval;

				// plot the remaining data
				for(int x = 0; x < m_speedBufferNext; x++)
				{
					if (!m_droppingLimits)
					{
						// map 'em
						m_stripChartTraceMinimum.SetData(m_speedBufferMinimums[x]);
						m_stripChartTraceMaximum.SetData(m_speedBufferMaximums[x]);
					}
					m_stripChartTraceValues.SetData(m_speedBufferValues[x]);
				}

				// reset the current position within the plot
				m_speedBufferNext = 0;

				// force the update
				m_stripChart.PlotAll();
				m_stripChart.AutoScaleY();
				m_cleared = false;
			}
		}

		/// <summary>
		/// Skipped while the label is hidden, so the text changes only while the title is shown. An
		/// empty caption shows the column name. A caption equal to the name shows it once, and a
		/// different caption shows "Caption  --  Name".
		/// </summary>
		private void UpdateTitleCaption()
		{
			// if we do not exist, bail
			if (m_titleLabel == null)
				return;

			// if we are invisible, bail
			if (!m_titleLabel.Visible)
				return;
	
			// get the data table
			DataTable dataTable = DataTable;
			if (dataTable == null)
			{
				m_titleLabel.Text = ResMgr.LimitChartTitle;
				return;
			}

			// valid column?
			DataColumn dataColumn = SelectedColumn;
			if (dataColumn == null)
			{
				m_titleLabel.Text = ResMgr.LimitChartTitle;
				return;
			}

			// get the captions
			string text = dataColumn.Caption;
			string text2 = dataColumn.ColumnName;

			// which to display?
			if (text == string.Empty)
			{
				m_titleLabel.Text = text2;
				return;
			}
			if (text == text2)
				m_titleLabel.Text = text;
			else
				m_titleLabel.Text = text + "  --  " + text2;

			// bring to front
			m_titleLabel.BringToFront();
		}

		/// <summary>
		/// Pushes colours, buffer size and window size to the chart, then lays out the title and
		/// panel. Returns quietly while any control is still null.
		/// </summary>
		private void RealignControls()
		{
			// interlock
			if (m_titleLabel == null)
				return;
			if (m_stripChartPanel == null)
				return;
			if (m_stripChart == null)
				return;
	
			// base
			int headingTop = m_titleLabel.Top;
			// Leaves a 5-pixel gap under the title. Example: a title with Top 4 and Bottom 20
			// gives headingBottom 25 and a panel height of Height - 29, so the bottom margin
			// equals the title's top.
			int headingBottom = m_titleLabel.Bottom + (5);

			// set various properties		
			m_stripChartTraceMaximum.Line.Color = m_maximumLineColor;
			m_stripChartTraceMinimum.Line.Color = m_minimumLineColor;
			m_stripChartTraceValues.Line.Color = m_valueLineColor;
			// Keeps the chart buffer the same length as the sample buffers filled in
			// OnUpdateResult.
			m_stripChart.BufferSize = m_maximumSampleSize;
			m_stripChart.XAxis.MaxValue = m_sampleWindowSize;
			// Puts the X axis at the clamp floor, which no protected value goes below.
			m_stripChart.XAxis.YIntercept = c_minChartable;

			// layout strip chart
			if (TitleVisible)
			{
				// layout within the remainder
				m_stripChartPanel.Top = headingBottom;
				m_stripChartPanel.Height = Height - (headingBottom) - (headingTop);
				m_stripChartPanel.Left = 0;
				m_stripChartPanel.Width = Width;
			}
			else
			{
				// take the entire space minus the top and bottom
				m_stripChartPanel.Top = headingTop;
				// Without a title, only Top and Height change; Left and Width keep their earlier
				// values.
				m_stripChartPanel.Height = Height - (headingTop * 2);
			}
			// make visible
			m_titleLabel.Visible = TitleVisible;
			m_stripChart.XAxis.Visible = XAxisVisible;
			m_stripChart.YAxis.Visible = YAxisVisible;

			// align
			m_stripChart.Top = 0;
			m_stripChart.Height = m_stripChartPanel.Height;
			m_stripChart.Left = 0;
			m_stripChart.Width = m_stripChartPanel.Width;
		}
	}
}
