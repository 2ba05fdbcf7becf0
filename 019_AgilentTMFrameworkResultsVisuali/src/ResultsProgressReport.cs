/*
 * A results control that turns each incoming measurement into a normalized position between its
 * minimum and maximum limits and draws it on a strip chart, next to two flat traces at -1 and +1
 * that mark those limits. OnUpdateResult computes the point and appends it to a pending buffer
 * under a lock on m_stripChart. PlotTimer_Elapsed later moves the pending points into the chart
 * traces and redraws. Property setters raise their Changed events and either reset the data
 * through the base Clear or re-apply layout and colors through RealignControls. ClearChart must
 * run only after InitializeComponent has created the chart and the timer.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;

using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.DataVisualization;


namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// Summary description for ResultsProgressReport.
	/// </summary>
	[ToolboxBitmap(typeof(ResultsProgressReport))]
	public class ResultsProgressReport : ResultsControl
	{
		/// <summary>
		/// Default value column; its paired limit columns are used automatically only when this
		/// column is the one being plotted.
		/// </summary>
		private string c_valueColumnName          = "Value";
		private string c_minimumLimitColumnName   = "Limits.Minimum";
		private string c_maximumLimitColumnName   = "Limits.Maximum";
		/// <summary>
		/// Normalized values are clamped to plus or minus this value, which keeps them inside the
		/// fixed Y axis range of -2 to 2.
		/// </summary>
		private double c_hardLimit                = 1.99;
		/// <summary>
		/// Milliseconds used both as the plot timer interval and as the pause in ClearChart.
		/// </summary>
		private int    c_plotInterval             = 300;


		/// <summary>
		/// Length of the pending buffers and the strip chart's BufferSize; allowed range is 1 to
		/// 5000.
		/// </summary>
		private int m_maximumSampleSize;
		/// <summary>
		/// Becomes the X axis maximum, so it sets how many points are visible at once; allowed
		/// range is 1 to 500.
		/// </summary>
		private int m_sampleWindowSize;

		/// <summary>
		/// Normalized values waiting to be plotted; only entries below m_speedBufferNext are
		/// pending.
		/// </summary>
		private double[] m_speedBufferValues;
		/// <summary>
		/// Filled with -1 and +1 so the limit traces draw flat lines where the minimum and maximum
		/// limits land after normalization.
		/// </summary>
		private double[] m_speedBufferMinimums;
		private double[] m_speedBufferMaximums;
		private int      m_speedBufferNext;

		/// <summary>
		/// An empty string means the plotted column follows the viewer's current column (see
		/// SelectedColumnName).
		/// </summary>
		private string m_valueColumn;
		/// <summary>
		/// When empty, MinimumColumn and MaximumColumn pick a limit column only when the plotted
		/// column is "Value".
		/// </summary>
		private string m_minimumLimitColumn;
		private string m_maximumLimitColumn;

		private bool   m_titleVisible;
		private bool   m_limitLinesVisible;

		private System.Drawing.Color m_valueLineColor;
		private System.Drawing.Color m_minimumLineColor;
		private System.Drawing.Color m_maximumLineColor;

		private System.Windows.Forms.Label			m_titleLabel;
		private System.Windows.Forms.Panel			m_stripChartPanel;
		private Agilent.TMFramework.DataVisualization.StripChart	m_stripChart;
		private Agilent.TMFramework.DataVisualization.StripChartTrace m_stripChartTraceValues;
		private Agilent.TMFramework.DataVisualization.StripChartTrace m_stripChartTraceMinimum;
		private Agilent.TMFramework.DataVisualization.StripChartTrace m_stripChartTraceMaximum;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Timers.Timer m_plotTimer;

		/// <summary>
		/// Fields are set before InitializeComponent because RealignControls, reached through
		/// ClearChart, reads them. ClearChart comes last because it locks m_stripChart and uses
		/// m_plotTimer, which do not exist until InitializeComponent has run.
		/// </summary>
		public ResultsProgressReport()
		{
			this.m_valueColumn        = c_valueColumnName;
			this.m_minimumLimitColumn = String.Empty;
			this.m_maximumLimitColumn = String.Empty;
			this.m_valueLineColor     = Color.DodgerBlue;
			this.m_minimumLineColor   = Color.DarkOrange;
			this.m_maximumLineColor   = Color.Red;
			this.m_maximumSampleSize  = 100;
			this.m_sampleWindowSize   = 50;
			this.m_titleVisible       = true;
			this.m_limitLinesVisible  = true;

			InitializeComponent();

			this.CanDialogProperties  = true;

			this.ClearChart();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the chart controls are children added
			// to Controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Results chart methods
		/// <summary>
		/// Stops the plot timer and resets its interval to 300 ms, replacing the designer's 500. It
		/// then blocks the calling thread for that interval while holding the lock, drops all
		/// pending points and empties the chart buffer.
		/// </summary>
		private void ClearChart()
		{
			lock (this.m_stripChart)
			{
				this.m_plotTimer.Enabled = false;
				this.m_plotTimer.Interval = c_plotInterval;
				Thread.Sleep((int)this.m_plotTimer.Interval);
				this.m_speedBufferNext = 0;
				this.m_stripChart.ClearBuffer();
				
				// Arrays are reallocated only when MaximumSampleSize has changed. Otherwise the
				// old values remain, but they are ignored because m_speedBufferNext is now 0.
				if( (this.m_speedBufferValues == null) || 
				   (this.m_speedBufferValues.Length != this.m_maximumSampleSize) )
				{
					this.m_speedBufferValues = new double[this.m_maximumSampleSize];
					this.m_speedBufferMinimums = new double[this.m_maximumSampleSize];
					this.m_speedBufferMaximums = new double[this.m_maximumSampleSize];

					for(int i = 0; i < this.m_maximumSampleSize; i++)
					{
						this.m_speedBufferMinimums[i] = -1;
						this.m_speedBufferMaximums[i] = 1;
					}
				}

				// Pushes the current sizes, colors and title visibility into the chart and lays it
				// out again.
				this.RealignControls();
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsProgressReport));
            this.m_titleLabel = new System.Windows.Forms.Label();
            this.m_stripChartPanel = new System.Windows.Forms.Panel();
            this.m_stripChart = new Agilent.TMFramework.DataVisualization.StripChart();
            this.m_stripChartTraceValues = new Agilent.TMFramework.DataVisualization.StripChartTrace();
            this.m_stripChartTraceMinimum = new Agilent.TMFramework.DataVisualization.StripChartTrace();
            this.m_stripChartTraceMaximum = new Agilent.TMFramework.DataVisualization.StripChartTrace();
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
            this.m_stripChart.Graticule.Color = System.Drawing.Color.DarkGray;
            this.m_stripChart.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_stripChart.ImeMode")));
            this.m_stripChart.KeyboardEnabled = false;
            this.m_stripChart.Location = ((System.Drawing.Point)(resources.GetObject("m_stripChart.Location")));
            this.m_stripChart.MarginBottom = 50;
            this.m_stripChart.MarginLeft = 24;
            this.m_stripChart.MarginRight = 24;
            this.m_stripChart.MarginTop = 10;
            this.m_stripChart.MarkerDisplay.Border = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Silver);
            this.m_stripChart.MarkerDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.m_stripChart.MarkerDisplay.Location = new System.Drawing.Point(3, 2);
            this.m_stripChart.MarkerDisplay.Size = new System.Drawing.Size(3018, -8);
            this.m_stripChart.MouseMode = Agilent.TMFramework.DataVisualization.MouseMode.Zoom;
            this.m_stripChart.Name = "m_stripChart";
            this.m_stripChart.PlotArea.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_stripChart.PlotArea.Border = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.WhiteSmoke);
            this.m_stripChart.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_stripChart.RightToLeft")));
            this.m_stripChart.Size = ((System.Drawing.Size)(resources.GetObject("m_stripChart.Size")));
            this.m_stripChart.TabIndex = ((int)(resources.GetObject("m_stripChart.TabIndex")));
            this.m_stripChart.Title.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.m_stripChart.Title.ForeColor = System.Drawing.Color.Black;
            this.m_stripChart.Title.Location = new System.Drawing.Point(208, -8);
            this.m_stripChart.Title.Position = System.Drawing.ContentAlignment.TopCenter;
            this.m_stripChart.Title.Size = new System.Drawing.Size(32, 14);
            this.m_stripChart.Title.Text = "Normalized Progress";
            this.m_stripChart.Title.Visible = false;
            this.m_stripChart.TraceLegend.Border = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Silver);
            this.m_stripChart.TraceLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.m_stripChart.TraceLegend.Location = new System.Drawing.Point(8, 38);
            this.m_stripChart.TraceLegend.Size = new System.Drawing.Size(93, 97);
            this.m_stripChart.Traces.AddRange(new Agilent.TMFramework.DataVisualization.StripChartTrace[] {
            this.m_stripChartTraceValues,
            this.m_stripChartTraceMinimum,
            this.m_stripChartTraceMaximum});
            this.m_stripChart.Visible = ((bool)(resources.GetObject("m_stripChart.Visible")));
            this.m_stripChart.XAxis.AutomaticScaling = false;
            this.m_stripChart.XAxis.Caption.ForeColor = System.Drawing.Color.Black;
            this.m_stripChart.XAxis.Caption.Location = new System.Drawing.Point(208, 164);
            this.m_stripChart.XAxis.Caption.Position = System.Drawing.ContentAlignment.MiddleRight;
            this.m_stripChart.XAxis.Caption.Size = new System.Drawing.Size(32, 14);
            this.m_stripChart.XAxis.Caption.Text = "Index";
            this.m_stripChart.XAxis.Caption.Visible = false;
            this.m_stripChart.XAxis.Color = System.Drawing.Color.Silver;
            this.m_stripChart.XAxis.MajorTickSpacing = 5;
            this.m_stripChart.XAxis.MaxValue = 50;
            this.m_stripChart.XAxis.MinValue = 0;
            this.m_stripChart.XAxis.TickLabels.Color = System.Drawing.SystemColors.ControlText;
            this.m_stripChart.XAxis.TickLabels.Format = "G";
            this.m_stripChart.XAxis.TickLabels.TicksPerLabel = 5;
            this.m_stripChart.YAxis.AutomaticScaling = false;
            this.m_stripChart.YAxis.AutoScaleMargin = 10;
            this.m_stripChart.YAxis.Caption.ForeColor = System.Drawing.Color.Black;
            this.m_stripChart.YAxis.Caption.Location = new System.Drawing.Point(-39, 73);
            this.m_stripChart.YAxis.Caption.Position = System.Drawing.ContentAlignment.TopRight;
            this.m_stripChart.YAxis.Caption.Size = new System.Drawing.Size(32, 14);
            this.m_stripChart.YAxis.Caption.Text = "YAxis";
            this.m_stripChart.YAxis.Caption.Vertical = true;
            this.m_stripChart.YAxis.Caption.Visible = false;
            this.m_stripChart.YAxis.Color = System.Drawing.Color.Silver;
            this.m_stripChart.YAxis.MajorTickSpacing = 0.5;
            this.m_stripChart.YAxis.MaxValue = 2;
            this.m_stripChart.YAxis.MinValue = -2;
            this.m_stripChart.YAxis.TickLabels.Color = System.Drawing.SystemColors.ControlText;
            this.m_stripChart.YAxis.TickLabels.Visible = false;
            this.m_stripChart.YAxis.Visible = false;
            // 
            // m_stripChartTraceValues
            // 
            this.m_stripChartTraceValues.DisplayName = "Values";
            this.m_stripChartTraceValues.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.SlateBlue, 1, false, 0, Agilent.TMFramework.DataVisualization.FillStyle.TraceColorWithHatchedPattern, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.SlateBlue, 1F, Agilent.TMFramework.DataVisualization.LineDashStyle.Solid, false, false));
            this.m_stripChartTraceValues.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.SlateBlue, 1F, Agilent.TMFramework.DataVisualization.LineDashStyle.Solid, true, true);
            this.m_stripChartTraceValues.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.SlateBlue, Agilent.TMFramework.DataVisualization.ShapeStyle.Solid, Agilent.TMFramework.DataVisualization.ShapeSize.Large);
            // 
            // m_stripChartTraceMinimum
            // 
            this.m_stripChartTraceMinimum.DisplayName = "Minimum";
            this.m_stripChartTraceMinimum.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.Red, 1, false, 0, Agilent.TMFramework.DataVisualization.FillStyle.TraceColorWithHatchedPattern, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Red, 1F, Agilent.TMFramework.DataVisualization.LineDashStyle.Solid, false, false));
            this.m_stripChartTraceMinimum.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Red, 1F, Agilent.TMFramework.DataVisualization.LineDashStyle.Solid, true, true);
            this.m_stripChartTraceMinimum.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.Red, Agilent.TMFramework.DataVisualization.ShapeStyle.Solid, Agilent.TMFramework.DataVisualization.ShapeSize.Large);
            // 
            // m_stripChartTraceMaximum
            // 
            this.m_stripChartTraceMaximum.DisplayName = "Maximum";
            this.m_stripChartTraceMaximum.FillBarStyle = new Agilent.TMFramework.DataVisualization.FillBar(System.Drawing.Color.DarkOrange, 1, false, 0, Agilent.TMFramework.DataVisualization.FillStyle.TraceColorWithHatchedPattern, new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.Blue, 1F, Agilent.TMFramework.DataVisualization.LineDashStyle.Solid, false, false));
            this.m_stripChartTraceMaximum.Line = new Agilent.TMFramework.DataVisualization.Line(System.Drawing.Color.DarkOrange, 1F, Agilent.TMFramework.DataVisualization.LineDashStyle.Solid, true, true);
            this.m_stripChartTraceMaximum.Points = new Agilent.TMFramework.DataVisualization.Shape(System.Drawing.Color.DarkOrange, Agilent.TMFramework.DataVisualization.ShapeStyle.Solid, Agilent.TMFramework.DataVisualization.ShapeSize.Large);
            // 
            // m_plotTimer
            // 
            this.m_plotTimer.Interval = 500;
            this.m_plotTimer.SynchronizingObject = this;
            this.m_plotTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.PlotTimer_Elapsed);
            // 
            // ResultsProgressReport
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Caption = "Normalized Progress";
            this.Controls.Add(this.m_titleLabel);
            this.Controls.Add(this.m_stripChartPanel);
            this.Description = "The normalized progress chart plots the measurement values normalized to a fixed h" +
                "igh and low limit line.  If no limits are provided, the value is always plotted" +
                " in the center.";
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ResultsProgressReport";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.m_stripChartPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_plotTimer)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		#region Component Properties
		[
		Category("Appearance"),
		Browsable(true),
		Description("Determines whether the title is displayed or not."),
		DefaultValue(true)
		]
		public bool TitleVisible
		{
			get
			{
				return this.m_titleVisible;
			}
			set
			{
				// Title visibility only changes layout, so the data is kept and Clear is not
				// called.
				if(this.m_titleVisible != value)
				{
					this.m_titleVisible = value;
					this.RealignControls();

					this.OnTitleVisibleChanged(EventArgs.Empty);
				}
			}
		}

		[
		Category("Property Changed"),
		Browsable(true),
		Description("Occurs when the TitleVisible property on the graph or report changes.")
		]
		public event EventHandler TitleVisibleChanged;

		/// <summary>
		/// Each On...Changed method below raises its event only when there are subscribers.
		/// </summary>
		protected virtual void OnTitleVisibleChanged(EventArgs e)
		{
			if(this.TitleVisibleChanged != null)
				this.TitleVisibleChanged(this,e);		
		}


		[
		Category("Behavior"),
		Browsable(true),
		Description("Determines the column used to display the normalized progress chart."),
		DefaultValue("Value")
		]
		public string ValueColumnName
		{
			get
			{
				return this.m_valueColumn;
			}
			set
			{
				// Null is rejected, but an empty string is allowed and means "follow the viewer's
				// selected column".
				if(value == null) 
					throw new ArgumentNullException("ValueColumnName",ResMgr.ArgumentStringCannotBeNull("ValueColumnName"));

				if(this.m_valueColumn != value) 
				{
					this.m_valueColumn = value;

					this.Clear();

					this.OnValueColumnNameChanged(EventArgs.Empty);
				}
			}
		}

		[
		Category("Property Changed"),
		Browsable(true),
		Description("Occurs when the ValueColumnName property on the graph or report changes.")
		]
		public event EventHandler ValueColumnNameChanged;

		protected virtual void OnValueColumnNameChanged(EventArgs e)
		{
			if(this.ValueColumnNameChanged != null)
				this.ValueColumnNameChanged(this,e);
		}


		[
		Category("Appearance"),
		Browsable(true),
		Description("Determines how many values will be cached on the strip chart."),
		DefaultValue(100)
		]
		public int MaximumSampleSize
		{
			get
			{
				return this.m_maximumSampleSize;
			}
			set
			{
				// If the window is larger than the new maximum, the window is shrunk first. For
				// example, with window 50, setting 20 makes the window 20. The window setter then
				// sees the old maximum of 100, which is not less than 20, so it does not call back
				// into this setter.
				if( (value < 1) || (value > 5000) ) 
					throw new ArgumentOutOfRangeException("MaximumSampleSize",ResMgr.MaximumSampleSizeOutOfRange);

				if(this.m_maximumSampleSize != value) 
				{
					if(this.SampleWindowSize > value)
							this.SampleWindowSize = value;

					this.m_maximumSampleSize = value;

					this.Clear();

					this.OnMaximumSampleSizeChanged(EventArgs.Empty);
				}
			}
		}

		[
		Category("Property Changed"),
		Browsable(true),
		Description("Occurs when the MaximumSampleSize property on the graph or report changes.")
		]
		public event EventHandler MaximumSampleSizeChanged;

		protected virtual void OnMaximumSampleSizeChanged(EventArgs e)
		{
			if(this.MaximumSampleSizeChanged != null)
				this.MaximumSampleSizeChanged(this,e);
		}


		[
		Category("Appearance"),
		Browsable(true),
		Description("Determines how many values will be visible on the strip chart without scrolling."),
		DefaultValue(50)
		]
		public int SampleWindowSize
		{
			get
			{
				return this.m_sampleWindowSize;
			}
			set
			{
				// A window larger than the current maximum raises the maximum first. For example,
				// window 200 with maximum 100 sets the maximum to 200. That setter sees the old
				// window, which is not larger, so the two setters do not recurse. Because the
				// window is capped at 500, this never pushes the maximum past 5000.
				if( (value < 1) || (value > 500) )
					throw new ArgumentOutOfRangeException("SampleWindowSize",ResMgr.SampleWindowSizeOutOfRange);
				
				if(this.m_sampleWindowSize != value) 
				{
					if(this.MaximumSampleSize < value)
							this.MaximumSampleSize = value;

					this.m_sampleWindowSize = value;

					this.Clear();

					this.OnSampleWindowSizeChanged(EventArgs.Empty);
				}
			}
		}

		[
		Category("Property Changed"),
		Browsable(true),
		Description("Occurs when the SampleWindowSize property on the graph or report changes.")
		]
		public event EventHandler SampleWindowSizeChanged;

		protected virtual void OnSampleWindowSizeChanged(EventArgs e)
		{
			if(this.SampleWindowSizeChanged != null)
				this.SampleWindowSizeChanged(this,e);
		}

		[
		Category("Color"),
		Browsable(true),
		Description("Determines the color of the value line as displayed in the plotting area of the graph."),
		DefaultValue(typeof(Color), "DodgerBlue")
		]
		public Color ValueLineColor
		{
			get
			{
				return this.m_valueLineColor;
			}
			set
			{
				// The new color reaches the trace lines only through RealignControls, which
				// ClearChart calls.
				if(value != this.m_valueLineColor) 
				{
					this.m_valueLineColor = value;

					this.Clear();

					this.OnValueLineColorChanged(EventArgs.Empty);
				}
			}
		}

		[
		Category("Property Changed"),
		Browsable(true),
		Description("Occurs when the ValueLineColor property on the graph or report changes.")
		]
		public event EventHandler ValueLineColorChanged;

		protected virtual void OnValueLineColorChanged(EventArgs e)
		{
			if(this.ValueLineColorChanged != null)
				this.ValueLineColorChanged(this,e);
		}


		[
		Category("Color"),
		Browsable(true),
		Description("Determines the color of the minimum limit line as displayed in the plotting area of the graph."),
		DefaultValue(typeof(Color), "DarkOrange")
		]
		public Color MinimumLineColor
		{
			get
			{
				return this.m_minimumLineColor;
			}
			set
			{
				if(value != this.m_minimumLineColor) 
				{
					this.m_minimumLineColor = value;

					this.Clear();

					this.OnMinimumLineColorChanged(EventArgs.Empty);
				}
			}
		}

		[
		Category("Property Changed"),
		Browsable(true),
		Description("Occurs when the MinimumLineColor property on the graph or report changes.")
		]
		public event EventHandler MinimumLineColorChanged;

		protected virtual void OnMinimumLineColorChanged(EventArgs e)
		{
			if(this.MinimumLineColorChanged != null)
				this.MinimumLineColorChanged(this,e);
		}


		[
		Category("Color"),
		Browsable(true),
		Description("Determines the color of the maximum limit line as displayed in the plotting area of the graph."),
		DefaultValue(typeof(Color), "Red")
		]
		public Color MaximumLineColor
		{
			get
			{
				return this.m_maximumLineColor;
			}
			set
			{
				if(value != this.m_maximumLineColor) 
				{
					this.m_maximumLineColor = value;

					this.Clear();

					this.OnMaximumLineColorChanged(EventArgs.Empty);
				}
			}
		}

		[
		Category("Property Changed"),
		Browsable(true),
		Description("Occurs when the MaximumLineColor property on the graph or report changes.")
		]
		public event EventHandler MaximumLineColorChanged;

		protected virtual void OnMaximumLineColorChanged(EventArgs e)
		{
			if(this.MaximumLineColorChanged != null)
				this.MaximumLineColorChanged(this,e);
		}


		[
		Category("Behavior"),
		Browsable(true),
		Description("Determines the column used as a minimum limit to normalize the value on the chart."),
		DefaultValue("")
		]
		public string MinimumLimitColumnName
		{
			get
			{
				return this.m_minimumLimitColumn;
			}
			set
			{
				if(value == null) 
					throw new ArgumentNullException("MinimumLimitColumnName",ResMgr.ArgumentStringCannotBeNull("MinimumLimitColumnName"));

				if(value != this.m_minimumLimitColumn) 
				{
					m_minimumLimitColumn = value;
					
					this.Clear();

					this.OnMinimumLimitColumnNameChanged(EventArgs.Empty);
				}
			}
		}

		[
		Category("Property Changed"),
		Browsable(true),
		Description("Occurs when the MinimumLimitColumnName property on the graph or report changes.")
		]
		public event EventHandler MinimumLimitColumnNameChanged;

		protected virtual void OnMinimumLimitColumnNameChanged(EventArgs e)
		{
			if(this.MinimumLimitColumnNameChanged != null)
				this.MinimumLimitColumnNameChanged(this,e);
		}


		[
		Category("Behavior"),
		Browsable(true),
		Description("Determines the column used as a maximum limit to normalize the value on the chart."),
		DefaultValue("")
		]
		public string MaximumLimitColumnName
		{
			get
			{
				return this.m_maximumLimitColumn;
			}
			set
			{
				if(value == null) 
					throw new ArgumentNullException("MaximumLimitColumnName",ResMgr.ArgumentStringCannotBeNull("MaximumLimitColumnName"));

				if(value != this.m_maximumLimitColumn) 
				{
					m_maximumLimitColumn = value;
					
					this.Clear();

					this.OnMaximumLimitColumnNameChanged(EventArgs.Empty);
				}
			}
		}

		[
		Category("Property Changed"),
		Browsable(true),
		Description("Occurs when the MaximumLimitColumnName property on the graph or report changes.")
		]
		public event EventHandler MaximumLimitColumnNameChanged;

		protected virtual void OnMaximumLimitColumnNameChanged(EventArgs e)
		{
			if(this.MaximumLimitColumnNameChanged != null)
				this.MaximumLimitColumnNameChanged(this,e);
		}


		[
		Category("Appearance"),
		Browsable(true),
		Description("Determines whether the limit lines are displayed on the graph."),
		DefaultValue(true)
		]
		public bool LimitLinesVisible
		{
			get
			{
				return this.m_limitLinesVisible;
			}
			set
			{
				// Limit arrays are sent to their traces only while this is true, so turning it off
				// leaves those traces without new points.
				if(this.m_limitLinesVisible != value)
				{
					this.m_limitLinesVisible = value;

					this.Clear();

					this.OnLimitLinesVisibleChanged(EventArgs.Empty);
				}
			}
		}

		[
		Category("Property Changed"),
		Browsable(true),
		Description("Occurs when the LimitLinesVisible property on the graph or report changes.")
		]
		public event EventHandler LimitLinesVisibleChanged;

		protected virtual void OnLimitLinesVisibleChanged(EventArgs e)
		{
			if(this.LimitLinesVisibleChanged != null)
				this.LimitLinesVisibleChanged(this,e);		
		}

		#endregion

		/// <summary>
		/// Copies every setting into the dialog and copies them back only when the dialog ends with
		/// OK. The dialog is disposed whatever the result.
		/// </summary>
		protected override DialogResult OnShowPropertiesDialog(string selectTab)
		{
			DataTable dataTable		= this.DataTable;

			ResultsProgressPropertiesDialog dlg;

			dlg = new ResultsProgressPropertiesDialog(dataTable,selectTab);
			dlg.TitleVisible              = this.TitleVisible;
			dlg.MaximumSampleSize         = this.MaximumSampleSize;
			dlg.SampleWindowSize          = this.SampleWindowSize;
			dlg.ValueColumnName           = this.ValueColumnName;
			dlg.ValueLineColor            = this.ValueLineColor;
			dlg.LimitLinesVisible         = this.LimitLinesVisible;
			dlg.MinimumLimitColumnName    = this.MinimumLimitColumnName;
			dlg.MaximumLimitColumnName    = this.MaximumLimitColumnName;
			dlg.MinimumLineColor          = this.MinimumLineColor;
			dlg.MaximumLineColor          = this.MaximumLineColor;
			DialogResult dialogResult     = dlg.ShowDialog(this);

			if(dlg.DialogResult == DialogResult.OK)
			{
				this.TitleVisible = dlg.TitleVisible;
				// The two sample sizes are applied in order, each inside a try. If a setter
				// throws, the previous value is put back and the remaining settings are still
				// applied. Because each setter may adjust the other, the final pair can differ
				// from what the dialog shows.
				int currentMaximumSampleSize = this.MaximumSampleSize;

				try
				{
					this.MaximumSampleSize = dlg.MaximumSampleSize;
				}
				catch
				{
					this.MaximumSampleSize = currentMaximumSampleSize;
				}

				// The same local is reused here to hold the previous window size.
				currentMaximumSampleSize = this.SampleWindowSize;

				try
				{
					this.SampleWindowSize = dlg.SampleWindowSize;
				}
				catch
				{
					this.SampleWindowSize = currentMaximumSampleSize;
				}

				this.ValueColumnName          = dlg.ValueColumnName;
				this.ValueLineColor           = dlg.ValueLineColor;
				this.LimitLinesVisible        = dlg.LimitLinesVisible;
				this.MinimumLimitColumnName   = dlg.MinimumLimitColumnName;
				this.MaximumLimitColumnName   = dlg.MaximumLimitColumnName;
				this.MinimumLineColor         = dlg.MinimumLineColor;
				this.MaximumLineColor         = dlg.MaximumLineColor;

				// The caption is refreshed after all settings are applied, because it depends on
				// the chosen value column.
				this.UpdateTitleCaption();
				this.RealignControls();
			}

			dlg.Dispose();

			return dialogResult;
		}

		/// <summary>
		/// Subscribes to column selection changes on each new viewer, so a control that follows the
		/// current column can react.
		/// </summary>
		protected override void OnResultsTableViewerChanged(EventArgs e)
		{
			this.ResultsTableViewer.CurrentColumnIndexChanged += new EventHandler(this.ResultsTableViewer_CurrentColumnIndexChanged);

			base.OnResultsTableViewerChanged(e);
		}

		/// <summary>
		/// Only matters when no explicit value column is set, because only then does the plotted
		/// column depend on the viewer's selection.
		/// </summary>
		private void ResultsTableViewer_CurrentColumnIndexChanged(object owner, EventArgs e)
		{
			if(this.m_valueColumn.Length == 0)
			{
				this.Clear();
				this.UpdateTitleCaption();
			}
		}

		/// <summary>
		/// Resetting the results also discards pending chart points and the chart buffer.
		/// </summary>
		protected override void OnClearResults(EventArgs e)
		{
			this.ClearChart();

			base.OnClearResults(e);
		}

		/// <summary>
		/// Resolves the plotted column name in this order: the explicit ValueColumnName, then the
		/// viewer's current column, then "Value". It never returns null or an empty string.
		/// </summary>
		private String SelectedColumnName
		{
			get
			{
				string ret = this.m_valueColumn;

				if(ret == null)
					ret = "";

				if(ret.Length == 0)
				{
					ret = this.ResultsTableViewer.CurrentColumnName;

					if(ret == null)
						ret = "";

					if(ret.Length == 0)
						ret = c_valueColumnName;
				}

				return ret;
			}
		}
		/// <summary>
		/// Returns null when the column is missing or the lookup throws, for example while no table
		/// is attached.
		/// </summary>
		private DataColumn SelectedColumn
		{
			get
			{
				DataColumn ret = null;

				try
				{
					ret = this.DataTable.Columns[this.SelectedColumnName];
				}
				catch{}

				return ret;
			}
		}
		/// <summary>
		/// An explicit minimum column name always wins. Otherwise "Limits.Minimum" is used only for
		/// the default "Value" column. Any other column gets null, its minimum stays NaN, and its
		/// points are plotted at 0.
		/// </summary>
		private DataColumn MinimumColumn
		{
			get
			{
				try
				{
					if( (this.m_minimumLimitColumn != null) && (this.m_minimumLimitColumn.Length        > 0) )
						return this.DataTable.Columns[this.m_minimumLimitColumn];

					string resultName = this.SelectedColumnName;

					if(resultName == null)
						return null;

					if(resultName.Length == 0)
						return null;

					if(resultName == c_valueColumnName)
						return this.DataTable.Columns[this.c_minimumLimitColumnName];
				}
				catch{}

				return null;
			}
		}
		/// <summary>
		/// Mirrors MinimumColumn, using the maximum name and "Limits.Maximum".
		/// </summary>
		private DataColumn MaximumColumn
		{
			get
			{
				try
				{
					if( (this.m_maximumLimitColumn != null) && (this.m_maximumLimitColumn.Length > 0) )
						return this.DataTable.Columns[this.m_maximumLimitColumn];

					string resultName = this.SelectedColumnName;

					if(resultName == null)
						return null;

					if(resultName.Length == 0)
						return null;

					if(resultName == c_valueColumnName)
						return this.DataTable.Columns[this.c_maximumLimitColumnName];
				}
				catch{}

				return null;
			}
		}

		/// <summary>
		/// Normalizes the value in the updated row so that the minimum limit maps to -1 and the
		/// maximum to +1. For example, with min 10, max 20 and value 15, the delta is 10, the
		/// average is 15 and the result is 0; a value of 20 gives (20-15)/5 = 1, and a value of 40
		/// gives 5, which is clamped to 1.99. A NaN value adds no point, but the base handler still
		/// runs.
		/// </summary>
		protected override void OnUpdateResult(UpdateResultEventArgs e)
		{
			DataColumn valueColumn = this.SelectedColumn;

			if(valueColumn == null)
				return;

			DataRow dataRow = this.DataTable.Rows[e.RowIndex];

			if(dataRow == null)
				return;

			ResultField resultField = dataRow[valueColumn] as ResultField;

			if(resultField == null)
				return;

			double resultValue = resultField.ToDouble();

			if(!double.IsNaN(resultValue))
			{
				double normalizedValue = 0;
				double resultMinimum   = double.NaN;
				double resultMaximum   = double.NaN;
				double resultAverage, resultDelta;

				DataColumn minimumColumn = this.MinimumColumn;
				DataColumn maximumColumn = this.MaximumColumn;
				
				if(minimumColumn != null)
				{
					resultField = dataRow[minimumColumn] as ResultField;

					if(resultField != null)
						resultMinimum = resultField.ToDouble();
				}

				if(maximumColumn != null)
				{
					resultField = dataRow[maximumColumn] as ResultField;

					if(resultField != null)
						resultMaximum = resultField.ToDouble();
				}

				// When the maximum is +infinity: a value of +infinity plots at 1, an additional
				// -infinity minimum plots at 0, and any other case plots at -1.
				if(double.IsPositiveInfinity(resultMaximum)) // Infinite maximum
				{
					if(double.IsPositiveInfinity(resultValue)) // Infinite maximum and value
						normalizedValue = 1; 

					else if(double.IsNegativeInfinity(resultMinimum)) // Infinite minimum
						normalizedValue = 0; 

					else
						normalizedValue = -1; 
				}
				else if(double.IsNegativeInfinity(resultMinimum)) // Infinite minimum
				{
					// When only the minimum is -infinity: a value of -infinity plots at -1 and any
					// other value plots at 1. The middle branch cannot be reached here, because a
					// +infinity maximum was handled above.
					if(double.IsNegativeInfinity(resultValue)) // Infinite minimum and value
						normalizedValue = -1; 

					else if(double.IsPositiveInfinity(resultMaximum)) // Infinite maximum
						normalizedValue = 0; 

					else
						normalizedValue = 1; 
				}
				else if(double.IsPositiveInfinity(resultValue)) // Infinite value
				{
					// An infinite value with finite or missing limits is pinned to the clamp edge.
					normalizedValue = this.c_hardLimit; 
				}
				else if(double.IsNegativeInfinity(resultValue)) // Infinite value
				{
					normalizedValue = -this.c_hardLimit; 
				}
				else if(!double.IsNaN(resultMinimum) && !double.IsNaN(resultMaximum))// Both minimum and maximum non-infinite
				{
					try
					{
						// Equal limits give a delta of 0, so the division is skipped and the point
						// stays at 0. A missing limit (NaN) falls through to the final else, which
						// also gives 0.
						resultDelta = resultMaximum - resultMinimum;

						if(resultDelta != 0)
						{
							resultAverage = resultMinimum + (resultDelta / 2);
							normalizedValue = (resultValue-resultAverage)/(resultDelta/2);

							if(normalizedValue > this.c_hardLimit)
								normalizedValue = this.c_hardLimit;

							if(normalizedValue < -this.c_hardLimit)
								normalizedValue = -this.c_hardLimit;
						}
					}
					catch{normalizedValue = 0;}
				}
				else
					normalizedValue = 0;


				// The lock keeps this append from overlapping the timer's flush and ClearChart.
				lock (this.m_stripChart)
				{

					this.m_speedBufferValues[this.m_speedBufferNext] = normalizedValue;
					this.m_speedBufferNext += 1;

					// A full buffer is handed to the traces as whole arrays at once instead of one
					// point at a time, and then restarts from index 0.
					if(this.m_speedBufferNext == this.m_speedBufferValues.Length)
					{
								
						this.m_plotTimer.Enabled = false;
						this.m_plotTimer.Interval = c_plotInterval;

						if(this.m_limitLinesVisible)
						{
							this.m_stripChartTraceMinimum.SetData(this.m_speedBufferMinimums);
							this.m_stripChartTraceMaximum.SetData(this.m_speedBufferMaximums);
						}

						this.m_stripChartTraceValues.SetData(this.m_speedBufferValues);
						this.m_speedBufferNext = 0;
					}

					// Enabling the timer makes PlotTimer_Elapsed draw the pending points later,
					// after the timer interval.
					this.m_plotTimer.Enabled = true;
				}			
		
			}

			base.OnUpdateResult(e);
		}


		/// <summary>
		/// Runs on the control's thread because the timer's SynchronizingObject is the control. It
		/// switches the timer off, so it fires once per burst of updates, adds each pending point
		/// to the traces and then redraws everything.
		/// </summary>
		private void PlotTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			lock (this.m_stripChart)
			{
				this.m_plotTimer.Enabled = false;
					
				for(int i = 0; i < this.m_speedBufferNext; i++)
				{
					if(this.m_limitLinesVisible)
					{
						this.m_stripChartTraceMinimum.SetData(this.m_speedBufferMinimums[i]);
						this.m_stripChartTraceMaximum.SetData(this.m_speedBufferMaximums[i]);
					}

					this.m_stripChartTraceValues.SetData(this.m_speedBufferValues[i]);
				}
				this.m_speedBufferNext=0;

				this.m_stripChart.PlotAll();
			}			
		}
		
		/// <summary>
		/// Does nothing while the title label is hidden. It shows a generic title when no table is
		/// attached, and a title with directions when the plotted column cannot be found.
		/// </summary>
		private void UpdateTitleCaption() 
		{
			if(this.m_titleLabel == null)
				return;

			if(!this.m_titleLabel.Visible)
				return;
			
			DataTable dataTable = this.DataTable;
			
			if(dataTable == null)
			{
				this.m_titleLabel.Text = ResMgr.NormalizedProgressTitle;
				return;
			}

			DataColumn valueColumn	= this.SelectedColumn;

			if(valueColumn == null)
			{
				this.m_titleLabel.Text = ResMgr.NormalizedProgressTitleWithDirections;
				return;
			}

			string header = valueColumn.Caption;
			string columnName = valueColumn.ColumnName;
			
			// An empty column caption shows the column name and returns early. A caption equal to
			// the name shows it once; otherwise both are shown as "caption  --  name". Only these
			// last two cases bring the label to the front.
			if(header == string.Empty)
			{
				m_titleLabel.Text = columnName;
				return;
			}

			else if(header == columnName)
				m_titleLabel.Text = header;

			else
				m_titleLabel.Text = header + "  --  " + columnName;

			m_titleLabel.BringToFront();
		}

		/// <summary>
		/// Returns early until the designer has created all three controls, which can happen during
		/// construction.
		/// </summary>
		private void RealignControls() 
		{
			if(this.m_titleLabel == null)
				return;

			if(this.m_stripChartPanel == null)
				return;

			if(this.m_stripChart == null)
				return;

			this.m_titleLabel.Visible = this.TitleVisible;

			this.m_stripChart.BufferSize = this.m_maximumSampleSize;
			this.m_stripChartTraceMaximum.Line.Color = this.m_maximumLineColor;
			this.m_stripChartTraceMinimum.Line.Color = this.m_minimumLineColor;
			this.m_stripChartTraceValues.Line.Color = this.m_valueLineColor;
			this.m_stripChart.XAxis.MaxValue = this.m_sampleWindowSize;
			// At 3.98 (twice 1.99), the X axis crossing lies outside the fixed -2 to 2 Y range.
			this.m_stripChart.XAxis.YIntercept = this.c_hardLimit*2;

			// The label's top offset is reused as the margin. For example, with label Top 4 and
			// Bottom 20, a visible title gives a panel Top of 25 and a Height of this.Height minus
			// 29. A hidden title gives a Top of 4 and a Height of this.Height minus 8, and leaves
			// Left and Width unchanged.
			int stripChartPanelTop = this.m_titleLabel.Top;
			int stripChartPanelBottom = this.m_titleLabel.Bottom + 5;

			if(this.TitleVisible)
			{
				this.m_stripChartPanel.Top    = stripChartPanelBottom;
				this.m_stripChartPanel.Height = this.Height - stripChartPanelBottom - stripChartPanelTop;
				this.m_stripChartPanel.Left   = 0;
				this.m_stripChartPanel.Width  = this.Width;
			}
			else
			{
				this.m_stripChartPanel.Top    = stripChartPanelTop;
				this.m_stripChartPanel.Height = this.Height - stripChartPanelTop*2;
			}

			this.m_stripChart.Top  = 0;
			this.m_stripChart.Height = this.m_stripChartPanel.Height;
			this.m_stripChart.Left = 0;
			// The chart is 5 px narrower than the panel.
			this.m_stripChart.Width = this.m_stripChartPanel.Width - 5;
		}

		/// <summary>
		/// Returns true for NaN and for either infinity, and false for every finite number.
		/// </summary>
		private bool IsExtreme(double value)
		{
			if(Double.IsNaN(value))
				return true;
			else if(Double.IsInfinity(value))
				return true;
			else
				return false;
		}
	}
}
