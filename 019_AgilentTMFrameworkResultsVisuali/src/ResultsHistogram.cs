/*
 * Shows a histogram and a panel of statistics for one column of a results table, and keeps them
 * current while results arrive. Each row reported through OnUpdateResult is added to
 * SinglePassStatistics, which keeps running sums of the value and its powers plus averaged limits,
 * and a Windows Forms timer then refreshes the labels from these running figures. Once the data
 * has stopped changing and the control reports Idle, FinalizeStatistics creates a
 * SecondPassStatistics object. That object reads the table again on a background thread and hands
 * its results back to the UI thread through Invoke. The State enum, moved forward by the timer,
 * OnUpdateResult and the completion callback, decides which step runs next and lets a stale pass
 * be discarded. Property setters and the properties dialog change what is shown, and
 * RealignControls lays out the title, graph and two-column statistics panel.
 */
#region --- Using Directives ---

using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Data.OleDb;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Agilent.TMFramework.ResultsVisualization;
using Agilent.TMFramework.DataVisualization;
using Agilent.TMFramework.ResultsManagement;

#endregion

namespace Agilent.TMFramework.ResultsVisualization
{
    #region --- ResultsHistogram Class ---

    /// <summary>
    /// Displays a histogram for a single column in a results table, along with important statistics.
    /// </summary>
    [ToolboxBitmapAttribute(typeof(ResultsHistogram))]
    public partial class ResultsHistogram : ResultsControl
    {
        #region --- Constants ---

        /// <summary>
        /// The amount of time in milliseconds that the results should not change until the final computations are done.
        /// This is the time that the histogram engine needs to wait until it is sure the test program has stopped processing results
        /// and is idle.  Otherwise a long "second pass" could be canceled unnecessarily, wasting a lot of time and CPU resources.
        /// </summary>
        private int c_timeSlice = 200;

        /// <summary>
        /// if we have less than this amount of resuls, don't do anything.
        /// </summary>
        private int c_enoughSamples = 0;

        /// <summary>
        /// Default value.
        /// </summary>
        private string c_valueColumnName = "Value";

        /// <summary>
        /// The default name of the minimum limit column.
        /// </summary>
        private string c_minimumLimitColumnName = "Limits.Minimum";

        /// <summary>
        /// The default name of the maximum limit column.
        /// </summary>
        private string c_maximumLimitColumnName = "Limits.Maximum";

        /// <summary>
        /// Default value.
        /// </summary>
        private string c_defaultStatsFormat = "A6";

        /// <summary>
        /// Default value.
        /// </summary>
        private int c_numberOfBuckets = 11;

        /// <summary>
        /// Sets the over-scaling factor for inner buckets.
        /// The inner bucket range is the standard deviation divided by this factor.
        /// A larger factor makes the buckets narrower.
        /// If the limits are scaled to keep them visible, and the Cpk is low, this
        /// will not help much.
        /// </summary>
        private double c_bucketSizeFactor = 1.0;

        #endregion

        #region --- Member Variables ---

        /// <summary>
        /// Count of rows whose value cell held a ResultField, including rows whose value was NaN or
        /// infinite. It feeds the progress label and the enough-samples test, while the statistics'
        /// own sample count leaves those non-finite values out.
        /// </summary>
        private int m_processed;
        /// <summary>
        /// Running statistics built as each result arrives. The constructor creates the object
        /// once, and OnClearResults empties it in place rather than replacing it.
        /// </summary>
        private SinglePassStatistics m_runningStatistics;
        /// <summary>
        /// The current background pass, or null when none has started or the last one was dropped.
        /// UpdateStatisticsFinished compares the reporting pass against this reference, so only the
        /// latest pass can change the display.
        /// </summary>
        private SecondPassStatistics m_secondPassStatistics;

        /// <summary>
        /// Width of one histogram bar in value units. It stays NaN until a second pass finishes,
        /// which keeps the bar range label showing the not-available tag.
        /// </summary>
        private double m_barRange;

        /// <summary>
        /// The step the histogram is in. HistoTimer_Tick, OnUpdateResult, InvalidateHistogram and
        /// the second-pass callback all rely on the numeric order of the State enum.
        /// </summary>
        private ResultsHistogram.State m_state;

        /// <summary>
        /// Format specifier that StatsFormat inserts into a "{0:...}" pattern for every number in
        /// the statistics panel.
        /// </summary>
        private string m_statsFormat;
        /// <summary>
        /// Smallest width the statistics group may shrink to. Zero means not yet captured;
        /// RealignControls records the group's designer width here on its first full run.
        /// </summary>
        private int m_statsMinimumWidth;

        /// <summary>
        /// Name of the column to chart. An empty string makes SelectedColumn follow the viewer's
        /// current column instead.
        /// </summary>
        private string m_valueColumn;
        /// <summary>
        /// Explicit limit column names. When a name is empty, MinimumColumn and MaximumColumn fall
        /// back to the default limit columns, but only while the charted column is the default
        /// value column.
        /// </summary>
        private string m_minimumLimitColumn;
        private string m_maximumLimitColumn;

        /// <summary>
        /// When false, UpdateStatisticsFinished passes NaN limits to the graph, so no limit lines
        /// are drawn.
        /// </summary>
        private bool m_limitLinesVisible;
        /// <summary>
        /// Read by FinalizeStatistics to decide whether to widen the buckets so both limits fit on
        /// the graph.
        /// </summary>
        private bool m_scaleToLimits;
        /// <summary>
        /// Set while the properties dialog applies its settings one after another. Each setter's
        /// RealignControls call then returns at once, and the layout is done a single time
        /// afterwards.
        /// </summary>
        private bool m_realignSuspend;
        /// <summary>
        /// The display flags below are mirrored by public properties, and RealignControls reads
        /// them through those properties to show, hide and place the controls.
        /// </summary>
        private bool m_titleVisible;
        private bool m_graphVisible;
        private bool m_xAxisVisible;
        private bool m_yAxisVisible;
        private bool m_barOutlineVisible;
        private bool m_statisticsVisible;
        private bool m_meanVisible;
        private bool m_standardDeviationVisible;
        private bool m_processCapabilityIndexVisible;
        private bool m_normalityVisible;
        private bool m_minimumLimitVisible;

        private bool m_maximumLimitVisible;
        private bool m_barRangeVisible;
        private bool m_maxCountVisible;
        private bool m_samplesVisible;
        private bool m_progressVisible;

        private System.Windows.Forms.GroupBox m_statisticsGroup;
        /// <summary>
        /// Drives the update cycle: each Tick runs HistoTimer_Tick. The components container owns
        /// the timer, so disposing the container also disposes the timer.
        /// </summary>
        private System.Windows.Forms.Timer m_histoTimer;
        private System.Windows.Forms.Label m_titleLabel;
        /// <summary>
        /// Each statistic has a pair of labels. The *TextLabel caption sits right-aligned in the
        /// left column and the *Label value sits in the right column; RealignControls places both.
        /// </summary>
        private System.Windows.Forms.Label m_normalityLabel;
        private System.Windows.Forms.Label m_normalityTextLabel;
        private System.Windows.Forms.Label m_processCapabilityIndexLabel;
        private System.Windows.Forms.Label m_processCapabilityIndexTextLabel;
        private System.Windows.Forms.Label m_maximumLabel;
        private System.Windows.Forms.Label m_maximumTextLabel;
        private System.Windows.Forms.Label m_minimumLabel;
        private System.Windows.Forms.Label m_minimumTextLabel;
        private System.Windows.Forms.Label m_barRangeLabel;
        private System.Windows.Forms.Label m_barRangeTextLabel;
        private System.Windows.Forms.Label m_maxCountLabel;
        private System.Windows.Forms.Label m_maxCountTextLabel;
        private System.Windows.Forms.Label m_standardDeviationLabel;
        private System.Windows.Forms.Label m_standardDeviationTextLabel;
        private System.Windows.Forms.Label m_processedLabel;
        private System.Windows.Forms.Label m_processedTextLabel;
        private System.Windows.Forms.Label m_meanLabel;
        private System.Windows.Forms.Label m_samplesLabel;
        private System.Windows.Forms.Label m_samplesTextLabel;
        private System.Windows.Forms.Label m_meanTextLabel;
        private System.Windows.Forms.Panel m_statisticsPanel;
        /// <summary>
        /// Draws the histogram. Several public properties forward straight to it, and
        /// UpdateStatisticsFinished gives it the bucket counts, mean, deviation and limits.
        /// </summary>
        private HistogramGraph m_histogramGraph;
        private System.ComponentModel.IContainer components;

        #endregion

        #region --- Constructor ---

        /// <summary>
        /// Constructor.
        /// </summary>
        public ResultsHistogram()
        {
            // Starts below the threshold, so the timer has nothing to do until a result arrives.
            m_state = State.NotEnoughData;

            // Charts the default value column until ValueColumnName changes it. The limit columns
            // start empty so that the automatic fallback applies.
            m_valueColumn       = c_valueColumnName;
            m_minimumLimitColumn = string.Empty;
            m_maximumLimitColumn = string.Empty;

            // Zero tells RealignControls to take the designer width of the statistics group as the
            // minimum on its first run.
            m_statsMinimumWidth     = 0;

            // These defaults agree with the DefaultValue attribute on each property; the designer
            // compares against those attributes to decide which values differ from the default.
            m_titleVisible = true;
            m_graphVisible = true;
            m_xAxisVisible = true;
            m_yAxisVisible = true;
            m_barOutlineVisible = true;
            m_statisticsVisible = true;
            m_meanVisible = true;
            m_standardDeviationVisible = true;
            m_processCapabilityIndexVisible = true;
            m_normalityVisible = false;
            m_minimumLimitVisible = false;

            m_maximumLimitVisible = false;
            m_barRangeVisible = true;
            m_maxCountVisible = false;
            m_samplesVisible = true;
            m_progressVisible = false;

            m_limitLinesVisible = true;
            m_scaleToLimits     = false;

            // Layout runs normally except during the dialog's batch of property changes.
            m_realignSuspend = false;

            // Runs after the flags are set because assigning Size inside it can raise OnResize,
            // which calls RealignControls and reads those flags.
            InitializeComponent();

            this.CanDialogProperties = true;

            // NaN until a second pass supplies a bucket width.
            m_barRange = double.NaN;

            // The running statistics object lives as long as the control. No second pass exists
            // yet.
            m_runningStatistics = new SinglePassStatistics();
            m_secondPassStatistics = null;

            m_statsFormat = c_defaultStatsFormat;
        }

        #endregion


        #region  --- Dispose ---
        protected override void Dispose(bool disposing)
        {
            // Managed objects are only touched on the explicit disposing path.
            if (disposing)
            {
                // A running second pass is stopped so it does not report to a disposed control.
                if (m_secondPassStatistics != null)
                {
                    m_secondPassStatistics.Abort();
                }
                // The container holds the timer, so disposing it stops further ticks from reaching
                // a disposed control.
                if(components!=null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region  --- InitializeComponent ---
		/// <summary>
		/// Designer-generated setup. Most properties are loaded from the class's resource file
		/// through ResourceManager. The timer's Tick is wired to HistoTimer_Tick with a 200 ms
		/// interval, the same as c_timeSlice. The graph, title and statistics group are added to
		/// this control while layout is suspended.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsHistogram));
            this.m_statisticsGroup = new System.Windows.Forms.GroupBox();
            this.m_statisticsPanel = new System.Windows.Forms.Panel();
            this.m_normalityLabel = new System.Windows.Forms.Label();
            this.m_normalityTextLabel = new System.Windows.Forms.Label();
            this.m_processCapabilityIndexLabel = new System.Windows.Forms.Label();
            this.m_processCapabilityIndexTextLabel = new System.Windows.Forms.Label();
            this.m_maximumLabel = new System.Windows.Forms.Label();
            this.m_maximumTextLabel = new System.Windows.Forms.Label();
            this.m_minimumLabel = new System.Windows.Forms.Label();
            this.m_minimumTextLabel = new System.Windows.Forms.Label();
            this.m_barRangeLabel = new System.Windows.Forms.Label();
            this.m_barRangeTextLabel = new System.Windows.Forms.Label();
            this.m_maxCountLabel = new System.Windows.Forms.Label();
            this.m_maxCountTextLabel = new System.Windows.Forms.Label();
            this.m_standardDeviationLabel = new System.Windows.Forms.Label();
            this.m_standardDeviationTextLabel = new System.Windows.Forms.Label();
            this.m_processedLabel = new System.Windows.Forms.Label();
            this.m_processedTextLabel = new System.Windows.Forms.Label();
            this.m_meanLabel = new System.Windows.Forms.Label();
            this.m_samplesLabel = new System.Windows.Forms.Label();
            this.m_samplesTextLabel = new System.Windows.Forms.Label();
            this.m_meanTextLabel = new System.Windows.Forms.Label();
            this.m_histoTimer = new System.Windows.Forms.Timer(this.components);
            this.m_titleLabel = new System.Windows.Forms.Label();
            this.m_histogramGraph = new Agilent.TMFramework.ResultsVisualization.HistogramGraph();
            this.m_statisticsGroup.SuspendLayout();
            this.m_statisticsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_statisticsGroup
            // 
            this.m_statisticsGroup.AccessibleDescription = resources.GetString("m_statisticsGroup.AccessibleDescription");
            this.m_statisticsGroup.AccessibleName = resources.GetString("m_statisticsGroup.AccessibleName");
            this.m_statisticsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_statisticsGroup.Anchor")));
            this.m_statisticsGroup.BackColor = System.Drawing.SystemColors.Control;
            this.m_statisticsGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_statisticsGroup.BackgroundImage")));
            this.m_statisticsGroup.Controls.Add(this.m_statisticsPanel);
            this.m_statisticsGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_statisticsGroup.Dock")));
            this.m_statisticsGroup.Enabled = ((bool)(resources.GetObject("m_statisticsGroup.Enabled")));
            this.m_statisticsGroup.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_statisticsGroup.Font = ((System.Drawing.Font)(resources.GetObject("m_statisticsGroup.Font")));
            this.m_statisticsGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_statisticsGroup.ImeMode")));
            this.m_statisticsGroup.Location = ((System.Drawing.Point)(resources.GetObject("m_statisticsGroup.Location")));
            this.m_statisticsGroup.Name = "m_statisticsGroup";
            this.m_statisticsGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_statisticsGroup.RightToLeft")));
            this.m_statisticsGroup.Size = ((System.Drawing.Size)(resources.GetObject("m_statisticsGroup.Size")));
            this.m_statisticsGroup.TabIndex = ((int)(resources.GetObject("m_statisticsGroup.TabIndex")));
            this.m_statisticsGroup.TabStop = false;
            this.m_statisticsGroup.Text = resources.GetString("m_statisticsGroup.Text");
            this.m_statisticsGroup.Visible = ((bool)(resources.GetObject("m_statisticsGroup.Visible")));
            // 
            // m_statisticsPanel
            // 
            this.m_statisticsPanel.AccessibleDescription = resources.GetString("m_statisticsPanel.AccessibleDescription");
            this.m_statisticsPanel.AccessibleName = resources.GetString("m_statisticsPanel.AccessibleName");
            this.m_statisticsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_statisticsPanel.Anchor")));
            this.m_statisticsPanel.AutoScroll = ((bool)(resources.GetObject("m_statisticsPanel.AutoScroll")));
            this.m_statisticsPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_statisticsPanel.AutoScrollMargin")));
            this.m_statisticsPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_statisticsPanel.AutoScrollMinSize")));
            this.m_statisticsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_statisticsPanel.BackgroundImage")));
            this.m_statisticsPanel.Controls.Add(this.m_normalityLabel);
            this.m_statisticsPanel.Controls.Add(this.m_normalityTextLabel);
            this.m_statisticsPanel.Controls.Add(this.m_processCapabilityIndexLabel);
            this.m_statisticsPanel.Controls.Add(this.m_processCapabilityIndexTextLabel);
            this.m_statisticsPanel.Controls.Add(this.m_maximumLabel);
            this.m_statisticsPanel.Controls.Add(this.m_maximumTextLabel);
            this.m_statisticsPanel.Controls.Add(this.m_minimumLabel);
            this.m_statisticsPanel.Controls.Add(this.m_minimumTextLabel);
            this.m_statisticsPanel.Controls.Add(this.m_barRangeLabel);
            this.m_statisticsPanel.Controls.Add(this.m_barRangeTextLabel);
            this.m_statisticsPanel.Controls.Add(this.m_maxCountLabel);
            this.m_statisticsPanel.Controls.Add(this.m_maxCountTextLabel);
            this.m_statisticsPanel.Controls.Add(this.m_standardDeviationLabel);
            this.m_statisticsPanel.Controls.Add(this.m_standardDeviationTextLabel);
            this.m_statisticsPanel.Controls.Add(this.m_processedLabel);
            this.m_statisticsPanel.Controls.Add(this.m_processedTextLabel);
            this.m_statisticsPanel.Controls.Add(this.m_meanLabel);
            this.m_statisticsPanel.Controls.Add(this.m_samplesLabel);
            this.m_statisticsPanel.Controls.Add(this.m_samplesTextLabel);
            this.m_statisticsPanel.Controls.Add(this.m_meanTextLabel);
            this.m_statisticsPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_statisticsPanel.Dock")));
            this.m_statisticsPanel.Enabled = ((bool)(resources.GetObject("m_statisticsPanel.Enabled")));
            this.m_statisticsPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_statisticsPanel.Font")));
            this.m_statisticsPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_statisticsPanel.ImeMode")));
            this.m_statisticsPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_statisticsPanel.Location")));
            this.m_statisticsPanel.Name = "m_statisticsPanel";
            this.m_statisticsPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_statisticsPanel.RightToLeft")));
            this.m_statisticsPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_statisticsPanel.Size")));
            this.m_statisticsPanel.TabIndex = ((int)(resources.GetObject("m_statisticsPanel.TabIndex")));
            this.m_statisticsPanel.Text = resources.GetString("m_statisticsPanel.Text");
            this.m_statisticsPanel.Visible = ((bool)(resources.GetObject("m_statisticsPanel.Visible")));
            // 
            // m_normalityLabel
            // 
            this.m_normalityLabel.AccessibleDescription = resources.GetString("m_normalityLabel.AccessibleDescription");
            this.m_normalityLabel.AccessibleName = resources.GetString("m_normalityLabel.AccessibleName");
            this.m_normalityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_normalityLabel.Anchor")));
            this.m_normalityLabel.AutoSize = ((bool)(resources.GetObject("m_normalityLabel.AutoSize")));
            this.m_normalityLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_normalityLabel.Dock")));
            this.m_normalityLabel.Enabled = ((bool)(resources.GetObject("m_normalityLabel.Enabled")));
            this.m_normalityLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_normalityLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_normalityLabel.Font")));
            this.m_normalityLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_normalityLabel.Image")));
            this.m_normalityLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_normalityLabel.ImageAlign")));
            this.m_normalityLabel.ImageIndex = ((int)(resources.GetObject("m_normalityLabel.ImageIndex")));
            this.m_normalityLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_normalityLabel.ImeMode")));
            this.m_normalityLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_normalityLabel.Location")));
            this.m_normalityLabel.Name = "m_normalityLabel";
            this.m_normalityLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_normalityLabel.RightToLeft")));
            this.m_normalityLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_normalityLabel.Size")));
            this.m_normalityLabel.TabIndex = ((int)(resources.GetObject("m_normalityLabel.TabIndex")));
            this.m_normalityLabel.Text = resources.GetString("m_normalityLabel.Text");
            this.m_normalityLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_normalityLabel.TextAlign")));
            this.m_normalityLabel.Visible = ((bool)(resources.GetObject("m_normalityLabel.Visible")));
            // 
            // m_normalityTextLabel
            // 
            this.m_normalityTextLabel.AccessibleDescription = resources.GetString("m_normalityTextLabel.AccessibleDescription");
            this.m_normalityTextLabel.AccessibleName = resources.GetString("m_normalityTextLabel.AccessibleName");
            this.m_normalityTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_normalityTextLabel.Anchor")));
            this.m_normalityTextLabel.AutoSize = ((bool)(resources.GetObject("m_normalityTextLabel.AutoSize")));
            this.m_normalityTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_normalityTextLabel.Dock")));
            this.m_normalityTextLabel.Enabled = ((bool)(resources.GetObject("m_normalityTextLabel.Enabled")));
            this.m_normalityTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_normalityTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_normalityTextLabel.Font")));
            this.m_normalityTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_normalityTextLabel.Image")));
            this.m_normalityTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_normalityTextLabel.ImageAlign")));
            this.m_normalityTextLabel.ImageIndex = ((int)(resources.GetObject("m_normalityTextLabel.ImageIndex")));
            this.m_normalityTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_normalityTextLabel.ImeMode")));
            this.m_normalityTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_normalityTextLabel.Location")));
            this.m_normalityTextLabel.Name = "m_normalityTextLabel";
            this.m_normalityTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_normalityTextLabel.RightToLeft")));
            this.m_normalityTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_normalityTextLabel.Size")));
            this.m_normalityTextLabel.TabIndex = ((int)(resources.GetObject("m_normalityTextLabel.TabIndex")));
            this.m_normalityTextLabel.Text = resources.GetString("m_normalityTextLabel.Text");
            this.m_normalityTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_normalityTextLabel.TextAlign")));
            this.m_normalityTextLabel.Visible = ((bool)(resources.GetObject("m_normalityTextLabel.Visible")));
            // 
            // m_processCapabilityIndexLabel
            // 
            this.m_processCapabilityIndexLabel.AccessibleDescription = resources.GetString("m_processCapabilityIndexLabel.AccessibleDescription");
            this.m_processCapabilityIndexLabel.AccessibleName = resources.GetString("m_processCapabilityIndexLabel.AccessibleName");
            this.m_processCapabilityIndexLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_processCapabilityIndexLabel.Anchor")));
            this.m_processCapabilityIndexLabel.AutoSize = ((bool)(resources.GetObject("m_processCapabilityIndexLabel.AutoSize")));
            this.m_processCapabilityIndexLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_processCapabilityIndexLabel.Dock")));
            this.m_processCapabilityIndexLabel.Enabled = ((bool)(resources.GetObject("m_processCapabilityIndexLabel.Enabled")));
            this.m_processCapabilityIndexLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_processCapabilityIndexLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_processCapabilityIndexLabel.Font")));
            this.m_processCapabilityIndexLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_processCapabilityIndexLabel.Image")));
            this.m_processCapabilityIndexLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_processCapabilityIndexLabel.ImageAlign")));
            this.m_processCapabilityIndexLabel.ImageIndex = ((int)(resources.GetObject("m_processCapabilityIndexLabel.ImageIndex")));
            this.m_processCapabilityIndexLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_processCapabilityIndexLabel.ImeMode")));
            this.m_processCapabilityIndexLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_processCapabilityIndexLabel.Location")));
            this.m_processCapabilityIndexLabel.Name = "m_processCapabilityIndexLabel";
            this.m_processCapabilityIndexLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_processCapabilityIndexLabel.RightToLeft")));
            this.m_processCapabilityIndexLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_processCapabilityIndexLabel.Size")));
            this.m_processCapabilityIndexLabel.TabIndex = ((int)(resources.GetObject("m_processCapabilityIndexLabel.TabIndex")));
            this.m_processCapabilityIndexLabel.Text = resources.GetString("m_processCapabilityIndexLabel.Text");
            this.m_processCapabilityIndexLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_processCapabilityIndexLabel.TextAlign")));
            this.m_processCapabilityIndexLabel.Visible = ((bool)(resources.GetObject("m_processCapabilityIndexLabel.Visible")));
            // 
            // m_processCapabilityIndexTextLabel
            // 
            this.m_processCapabilityIndexTextLabel.AccessibleDescription = resources.GetString("m_processCapabilityIndexTextLabel.AccessibleDescription");
            this.m_processCapabilityIndexTextLabel.AccessibleName = resources.GetString("m_processCapabilityIndexTextLabel.AccessibleName");
            this.m_processCapabilityIndexTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_processCapabilityIndexTextLabel.Anchor")));
            this.m_processCapabilityIndexTextLabel.AutoSize = ((bool)(resources.GetObject("m_processCapabilityIndexTextLabel.AutoSize")));
            this.m_processCapabilityIndexTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_processCapabilityIndexTextLabel.Dock")));
            this.m_processCapabilityIndexTextLabel.Enabled = ((bool)(resources.GetObject("m_processCapabilityIndexTextLabel.Enabled")));
            this.m_processCapabilityIndexTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_processCapabilityIndexTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_processCapabilityIndexTextLabel.Font")));
            this.m_processCapabilityIndexTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_processCapabilityIndexTextLabel.Image")));
            this.m_processCapabilityIndexTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_processCapabilityIndexTextLabel.ImageAlign")));
            this.m_processCapabilityIndexTextLabel.ImageIndex = ((int)(resources.GetObject("m_processCapabilityIndexTextLabel.ImageIndex")));
            this.m_processCapabilityIndexTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_processCapabilityIndexTextLabel.ImeMode")));
            this.m_processCapabilityIndexTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_processCapabilityIndexTextLabel.Location")));
            this.m_processCapabilityIndexTextLabel.Name = "m_processCapabilityIndexTextLabel";
            this.m_processCapabilityIndexTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_processCapabilityIndexTextLabel.RightToLeft")));
            this.m_processCapabilityIndexTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_processCapabilityIndexTextLabel.Size")));
            this.m_processCapabilityIndexTextLabel.TabIndex = ((int)(resources.GetObject("m_processCapabilityIndexTextLabel.TabIndex")));
            this.m_processCapabilityIndexTextLabel.Text = resources.GetString("m_processCapabilityIndexTextLabel.Text");
            this.m_processCapabilityIndexTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_processCapabilityIndexTextLabel.TextAlign")));
            this.m_processCapabilityIndexTextLabel.Visible = ((bool)(resources.GetObject("m_processCapabilityIndexTextLabel.Visible")));
            // 
            // m_maximumLabel
            // 
            this.m_maximumLabel.AccessibleDescription = resources.GetString("m_maximumLabel.AccessibleDescription");
            this.m_maximumLabel.AccessibleName = resources.GetString("m_maximumLabel.AccessibleName");
            this.m_maximumLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximumLabel.Anchor")));
            this.m_maximumLabel.AutoSize = ((bool)(resources.GetObject("m_maximumLabel.AutoSize")));
            this.m_maximumLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximumLabel.Dock")));
            this.m_maximumLabel.Enabled = ((bool)(resources.GetObject("m_maximumLabel.Enabled")));
            this.m_maximumLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_maximumLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_maximumLabel.Font")));
            this.m_maximumLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_maximumLabel.Image")));
            this.m_maximumLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumLabel.ImageAlign")));
            this.m_maximumLabel.ImageIndex = ((int)(resources.GetObject("m_maximumLabel.ImageIndex")));
            this.m_maximumLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximumLabel.ImeMode")));
            this.m_maximumLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_maximumLabel.Location")));
            this.m_maximumLabel.Name = "m_maximumLabel";
            this.m_maximumLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximumLabel.RightToLeft")));
            this.m_maximumLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_maximumLabel.Size")));
            this.m_maximumLabel.TabIndex = ((int)(resources.GetObject("m_maximumLabel.TabIndex")));
            this.m_maximumLabel.Text = resources.GetString("m_maximumLabel.Text");
            this.m_maximumLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumLabel.TextAlign")));
            this.m_maximumLabel.Visible = ((bool)(resources.GetObject("m_maximumLabel.Visible")));
            // 
            // m_maximumTextLabel
            // 
            this.m_maximumTextLabel.AccessibleDescription = resources.GetString("m_maximumTextLabel.AccessibleDescription");
            this.m_maximumTextLabel.AccessibleName = resources.GetString("m_maximumTextLabel.AccessibleName");
            this.m_maximumTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximumTextLabel.Anchor")));
            this.m_maximumTextLabel.AutoSize = ((bool)(resources.GetObject("m_maximumTextLabel.AutoSize")));
            this.m_maximumTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximumTextLabel.Dock")));
            this.m_maximumTextLabel.Enabled = ((bool)(resources.GetObject("m_maximumTextLabel.Enabled")));
            this.m_maximumTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_maximumTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_maximumTextLabel.Font")));
            this.m_maximumTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_maximumTextLabel.Image")));
            this.m_maximumTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumTextLabel.ImageAlign")));
            this.m_maximumTextLabel.ImageIndex = ((int)(resources.GetObject("m_maximumTextLabel.ImageIndex")));
            this.m_maximumTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximumTextLabel.ImeMode")));
            this.m_maximumTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_maximumTextLabel.Location")));
            this.m_maximumTextLabel.Name = "m_maximumTextLabel";
            this.m_maximumTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximumTextLabel.RightToLeft")));
            this.m_maximumTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_maximumTextLabel.Size")));
            this.m_maximumTextLabel.TabIndex = ((int)(resources.GetObject("m_maximumTextLabel.TabIndex")));
            this.m_maximumTextLabel.Text = resources.GetString("m_maximumTextLabel.Text");
            this.m_maximumTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumTextLabel.TextAlign")));
            this.m_maximumTextLabel.Visible = ((bool)(resources.GetObject("m_maximumTextLabel.Visible")));
            // 
            // m_minimumLabel
            // 
            this.m_minimumLabel.AccessibleDescription = resources.GetString("m_minimumLabel.AccessibleDescription");
            this.m_minimumLabel.AccessibleName = resources.GetString("m_minimumLabel.AccessibleName");
            this.m_minimumLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_minimumLabel.Anchor")));
            this.m_minimumLabel.AutoSize = ((bool)(resources.GetObject("m_minimumLabel.AutoSize")));
            this.m_minimumLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_minimumLabel.Dock")));
            this.m_minimumLabel.Enabled = ((bool)(resources.GetObject("m_minimumLabel.Enabled")));
            this.m_minimumLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_minimumLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_minimumLabel.Font")));
            this.m_minimumLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_minimumLabel.Image")));
            this.m_minimumLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_minimumLabel.ImageAlign")));
            this.m_minimumLabel.ImageIndex = ((int)(resources.GetObject("m_minimumLabel.ImageIndex")));
            this.m_minimumLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_minimumLabel.ImeMode")));
            this.m_minimumLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_minimumLabel.Location")));
            this.m_minimumLabel.Name = "m_minimumLabel";
            this.m_minimumLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_minimumLabel.RightToLeft")));
            this.m_minimumLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_minimumLabel.Size")));
            this.m_minimumLabel.TabIndex = ((int)(resources.GetObject("m_minimumLabel.TabIndex")));
            this.m_minimumLabel.Text = resources.GetString("m_minimumLabel.Text");
            this.m_minimumLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_minimumLabel.TextAlign")));
            this.m_minimumLabel.Visible = ((bool)(resources.GetObject("m_minimumLabel.Visible")));
            // 
            // m_minimumTextLabel
            // 
            this.m_minimumTextLabel.AccessibleDescription = resources.GetString("m_minimumTextLabel.AccessibleDescription");
            this.m_minimumTextLabel.AccessibleName = resources.GetString("m_minimumTextLabel.AccessibleName");
            this.m_minimumTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_minimumTextLabel.Anchor")));
            this.m_minimumTextLabel.AutoSize = ((bool)(resources.GetObject("m_minimumTextLabel.AutoSize")));
            this.m_minimumTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_minimumTextLabel.Dock")));
            this.m_minimumTextLabel.Enabled = ((bool)(resources.GetObject("m_minimumTextLabel.Enabled")));
            this.m_minimumTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_minimumTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_minimumTextLabel.Font")));
            this.m_minimumTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_minimumTextLabel.Image")));
            this.m_minimumTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_minimumTextLabel.ImageAlign")));
            this.m_minimumTextLabel.ImageIndex = ((int)(resources.GetObject("m_minimumTextLabel.ImageIndex")));
            this.m_minimumTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_minimumTextLabel.ImeMode")));
            this.m_minimumTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_minimumTextLabel.Location")));
            this.m_minimumTextLabel.Name = "m_minimumTextLabel";
            this.m_minimumTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_minimumTextLabel.RightToLeft")));
            this.m_minimumTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_minimumTextLabel.Size")));
            this.m_minimumTextLabel.TabIndex = ((int)(resources.GetObject("m_minimumTextLabel.TabIndex")));
            this.m_minimumTextLabel.Text = resources.GetString("m_minimumTextLabel.Text");
            this.m_minimumTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_minimumTextLabel.TextAlign")));
            this.m_minimumTextLabel.Visible = ((bool)(resources.GetObject("m_minimumTextLabel.Visible")));
            // 
            // m_barRangeLabel
            // 
            this.m_barRangeLabel.AccessibleDescription = resources.GetString("m_barRangeLabel.AccessibleDescription");
            this.m_barRangeLabel.AccessibleName = resources.GetString("m_barRangeLabel.AccessibleName");
            this.m_barRangeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_barRangeLabel.Anchor")));
            this.m_barRangeLabel.AutoSize = ((bool)(resources.GetObject("m_barRangeLabel.AutoSize")));
            this.m_barRangeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_barRangeLabel.Dock")));
            this.m_barRangeLabel.Enabled = ((bool)(resources.GetObject("m_barRangeLabel.Enabled")));
            this.m_barRangeLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_barRangeLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_barRangeLabel.Font")));
            this.m_barRangeLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_barRangeLabel.Image")));
            this.m_barRangeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_barRangeLabel.ImageAlign")));
            this.m_barRangeLabel.ImageIndex = ((int)(resources.GetObject("m_barRangeLabel.ImageIndex")));
            this.m_barRangeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_barRangeLabel.ImeMode")));
            this.m_barRangeLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_barRangeLabel.Location")));
            this.m_barRangeLabel.Name = "m_barRangeLabel";
            this.m_barRangeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_barRangeLabel.RightToLeft")));
            this.m_barRangeLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_barRangeLabel.Size")));
            this.m_barRangeLabel.TabIndex = ((int)(resources.GetObject("m_barRangeLabel.TabIndex")));
            this.m_barRangeLabel.Text = resources.GetString("m_barRangeLabel.Text");
            this.m_barRangeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_barRangeLabel.TextAlign")));
            this.m_barRangeLabel.Visible = ((bool)(resources.GetObject("m_barRangeLabel.Visible")));
            // 
            // m_barRangeTextLabel
            // 
            this.m_barRangeTextLabel.AccessibleDescription = resources.GetString("m_barRangeTextLabel.AccessibleDescription");
            this.m_barRangeTextLabel.AccessibleName = resources.GetString("m_barRangeTextLabel.AccessibleName");
            this.m_barRangeTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_barRangeTextLabel.Anchor")));
            this.m_barRangeTextLabel.AutoSize = ((bool)(resources.GetObject("m_barRangeTextLabel.AutoSize")));
            this.m_barRangeTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_barRangeTextLabel.Dock")));
            this.m_barRangeTextLabel.Enabled = ((bool)(resources.GetObject("m_barRangeTextLabel.Enabled")));
            this.m_barRangeTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_barRangeTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_barRangeTextLabel.Font")));
            this.m_barRangeTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_barRangeTextLabel.Image")));
            this.m_barRangeTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_barRangeTextLabel.ImageAlign")));
            this.m_barRangeTextLabel.ImageIndex = ((int)(resources.GetObject("m_barRangeTextLabel.ImageIndex")));
            this.m_barRangeTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_barRangeTextLabel.ImeMode")));
            this.m_barRangeTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_barRangeTextLabel.Location")));
            this.m_barRangeTextLabel.Name = "m_barRangeTextLabel";
            this.m_barRangeTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_barRangeTextLabel.RightToLeft")));
            this.m_barRangeTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_barRangeTextLabel.Size")));
            this.m_barRangeTextLabel.TabIndex = ((int)(resources.GetObject("m_barRangeTextLabel.TabIndex")));
            this.m_barRangeTextLabel.Text = resources.GetString("m_barRangeTextLabel.Text");
            this.m_barRangeTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_barRangeTextLabel.TextAlign")));
            this.m_barRangeTextLabel.Visible = ((bool)(resources.GetObject("m_barRangeTextLabel.Visible")));
            // 
            // m_maxCountLabel
            // 
            this.m_maxCountLabel.AccessibleDescription = resources.GetString("m_maxCountLabel.AccessibleDescription");
            this.m_maxCountLabel.AccessibleName = resources.GetString("m_maxCountLabel.AccessibleName");
            this.m_maxCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maxCountLabel.Anchor")));
            this.m_maxCountLabel.AutoSize = ((bool)(resources.GetObject("m_maxCountLabel.AutoSize")));
            this.m_maxCountLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maxCountLabel.Dock")));
            this.m_maxCountLabel.Enabled = ((bool)(resources.GetObject("m_maxCountLabel.Enabled")));
            this.m_maxCountLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_maxCountLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_maxCountLabel.Font")));
            this.m_maxCountLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_maxCountLabel.Image")));
            this.m_maxCountLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maxCountLabel.ImageAlign")));
            this.m_maxCountLabel.ImageIndex = ((int)(resources.GetObject("m_maxCountLabel.ImageIndex")));
            this.m_maxCountLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maxCountLabel.ImeMode")));
            this.m_maxCountLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_maxCountLabel.Location")));
            this.m_maxCountLabel.Name = "m_maxCountLabel";
            this.m_maxCountLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maxCountLabel.RightToLeft")));
            this.m_maxCountLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_maxCountLabel.Size")));
            this.m_maxCountLabel.TabIndex = ((int)(resources.GetObject("m_maxCountLabel.TabIndex")));
            this.m_maxCountLabel.Text = resources.GetString("m_maxCountLabel.Text");
            this.m_maxCountLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maxCountLabel.TextAlign")));
            this.m_maxCountLabel.Visible = ((bool)(resources.GetObject("m_maxCountLabel.Visible")));
            // 
            // m_maxCountTextLabel
            // 
            this.m_maxCountTextLabel.AccessibleDescription = resources.GetString("m_maxCountTextLabel.AccessibleDescription");
            this.m_maxCountTextLabel.AccessibleName = resources.GetString("m_maxCountTextLabel.AccessibleName");
            this.m_maxCountTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maxCountTextLabel.Anchor")));
            this.m_maxCountTextLabel.AutoSize = ((bool)(resources.GetObject("m_maxCountTextLabel.AutoSize")));
            this.m_maxCountTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maxCountTextLabel.Dock")));
            this.m_maxCountTextLabel.Enabled = ((bool)(resources.GetObject("m_maxCountTextLabel.Enabled")));
            this.m_maxCountTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_maxCountTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_maxCountTextLabel.Font")));
            this.m_maxCountTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_maxCountTextLabel.Image")));
            this.m_maxCountTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maxCountTextLabel.ImageAlign")));
            this.m_maxCountTextLabel.ImageIndex = ((int)(resources.GetObject("m_maxCountTextLabel.ImageIndex")));
            this.m_maxCountTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maxCountTextLabel.ImeMode")));
            this.m_maxCountTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_maxCountTextLabel.Location")));
            this.m_maxCountTextLabel.Name = "m_maxCountTextLabel";
            this.m_maxCountTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maxCountTextLabel.RightToLeft")));
            this.m_maxCountTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_maxCountTextLabel.Size")));
            this.m_maxCountTextLabel.TabIndex = ((int)(resources.GetObject("m_maxCountTextLabel.TabIndex")));
            this.m_maxCountTextLabel.Text = resources.GetString("m_maxCountTextLabel.Text");
            this.m_maxCountTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maxCountTextLabel.TextAlign")));
            this.m_maxCountTextLabel.Visible = ((bool)(resources.GetObject("m_maxCountTextLabel.Visible")));
            // 
            // m_standardDeviationLabel
            // 
            this.m_standardDeviationLabel.AccessibleDescription = resources.GetString("m_standardDeviationLabel.AccessibleDescription");
            this.m_standardDeviationLabel.AccessibleName = resources.GetString("m_standardDeviationLabel.AccessibleName");
            this.m_standardDeviationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_standardDeviationLabel.Anchor")));
            this.m_standardDeviationLabel.AutoSize = ((bool)(resources.GetObject("m_standardDeviationLabel.AutoSize")));
            this.m_standardDeviationLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_standardDeviationLabel.Dock")));
            this.m_standardDeviationLabel.Enabled = ((bool)(resources.GetObject("m_standardDeviationLabel.Enabled")));
            this.m_standardDeviationLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_standardDeviationLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_standardDeviationLabel.Font")));
            this.m_standardDeviationLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_standardDeviationLabel.Image")));
            this.m_standardDeviationLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_standardDeviationLabel.ImageAlign")));
            this.m_standardDeviationLabel.ImageIndex = ((int)(resources.GetObject("m_standardDeviationLabel.ImageIndex")));
            this.m_standardDeviationLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_standardDeviationLabel.ImeMode")));
            this.m_standardDeviationLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_standardDeviationLabel.Location")));
            this.m_standardDeviationLabel.Name = "m_standardDeviationLabel";
            this.m_standardDeviationLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_standardDeviationLabel.RightToLeft")));
            this.m_standardDeviationLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_standardDeviationLabel.Size")));
            this.m_standardDeviationLabel.TabIndex = ((int)(resources.GetObject("m_standardDeviationLabel.TabIndex")));
            this.m_standardDeviationLabel.Text = resources.GetString("m_standardDeviationLabel.Text");
            this.m_standardDeviationLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_standardDeviationLabel.TextAlign")));
            this.m_standardDeviationLabel.Visible = ((bool)(resources.GetObject("m_standardDeviationLabel.Visible")));
            // 
            // m_standardDeviationTextLabel
            // 
            this.m_standardDeviationTextLabel.AccessibleDescription = resources.GetString("m_standardDeviationTextLabel.AccessibleDescription");
            this.m_standardDeviationTextLabel.AccessibleName = resources.GetString("m_standardDeviationTextLabel.AccessibleName");
            this.m_standardDeviationTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_standardDeviationTextLabel.Anchor")));
            this.m_standardDeviationTextLabel.AutoSize = ((bool)(resources.GetObject("m_standardDeviationTextLabel.AutoSize")));
            this.m_standardDeviationTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_standardDeviationTextLabel.Dock")));
            this.m_standardDeviationTextLabel.Enabled = ((bool)(resources.GetObject("m_standardDeviationTextLabel.Enabled")));
            this.m_standardDeviationTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_standardDeviationTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_standardDeviationTextLabel.Font")));
            this.m_standardDeviationTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_standardDeviationTextLabel.Image")));
            this.m_standardDeviationTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_standardDeviationTextLabel.ImageAlign")));
            this.m_standardDeviationTextLabel.ImageIndex = ((int)(resources.GetObject("m_standardDeviationTextLabel.ImageIndex")));
            this.m_standardDeviationTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_standardDeviationTextLabel.ImeMode")));
            this.m_standardDeviationTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_standardDeviationTextLabel.Location")));
            this.m_standardDeviationTextLabel.Name = "m_standardDeviationTextLabel";
            this.m_standardDeviationTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_standardDeviationTextLabel.RightToLeft")));
            this.m_standardDeviationTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_standardDeviationTextLabel.Size")));
            this.m_standardDeviationTextLabel.TabIndex = ((int)(resources.GetObject("m_standardDeviationTextLabel.TabIndex")));
            this.m_standardDeviationTextLabel.Text = resources.GetString("m_standardDeviationTextLabel.Text");
            this.m_standardDeviationTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_standardDeviationTextLabel.TextAlign")));
            this.m_standardDeviationTextLabel.Visible = ((bool)(resources.GetObject("m_standardDeviationTextLabel.Visible")));
            // 
            // m_processedLabel
            // 
            this.m_processedLabel.AccessibleDescription = resources.GetString("m_processedLabel.AccessibleDescription");
            this.m_processedLabel.AccessibleName = resources.GetString("m_processedLabel.AccessibleName");
            this.m_processedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_processedLabel.Anchor")));
            this.m_processedLabel.AutoSize = ((bool)(resources.GetObject("m_processedLabel.AutoSize")));
            this.m_processedLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_processedLabel.Dock")));
            this.m_processedLabel.Enabled = ((bool)(resources.GetObject("m_processedLabel.Enabled")));
            this.m_processedLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_processedLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_processedLabel.Font")));
            this.m_processedLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_processedLabel.Image")));
            this.m_processedLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_processedLabel.ImageAlign")));
            this.m_processedLabel.ImageIndex = ((int)(resources.GetObject("m_processedLabel.ImageIndex")));
            this.m_processedLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_processedLabel.ImeMode")));
            this.m_processedLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_processedLabel.Location")));
            this.m_processedLabel.Name = "m_processedLabel";
            this.m_processedLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_processedLabel.RightToLeft")));
            this.m_processedLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_processedLabel.Size")));
            this.m_processedLabel.TabIndex = ((int)(resources.GetObject("m_processedLabel.TabIndex")));
            this.m_processedLabel.Text = resources.GetString("m_processedLabel.Text");
            this.m_processedLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_processedLabel.TextAlign")));
            this.m_processedLabel.Visible = ((bool)(resources.GetObject("m_processedLabel.Visible")));
            // 
            // m_processedTextLabel
            // 
            this.m_processedTextLabel.AccessibleDescription = resources.GetString("m_processedTextLabel.AccessibleDescription");
            this.m_processedTextLabel.AccessibleName = resources.GetString("m_processedTextLabel.AccessibleName");
            this.m_processedTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_processedTextLabel.Anchor")));
            this.m_processedTextLabel.AutoSize = ((bool)(resources.GetObject("m_processedTextLabel.AutoSize")));
            this.m_processedTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_processedTextLabel.Dock")));
            this.m_processedTextLabel.Enabled = ((bool)(resources.GetObject("m_processedTextLabel.Enabled")));
            this.m_processedTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_processedTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_processedTextLabel.Font")));
            this.m_processedTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_processedTextLabel.Image")));
            this.m_processedTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_processedTextLabel.ImageAlign")));
            this.m_processedTextLabel.ImageIndex = ((int)(resources.GetObject("m_processedTextLabel.ImageIndex")));
            this.m_processedTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_processedTextLabel.ImeMode")));
            this.m_processedTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_processedTextLabel.Location")));
            this.m_processedTextLabel.Name = "m_processedTextLabel";
            this.m_processedTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_processedTextLabel.RightToLeft")));
            this.m_processedTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_processedTextLabel.Size")));
            this.m_processedTextLabel.TabIndex = ((int)(resources.GetObject("m_processedTextLabel.TabIndex")));
            this.m_processedTextLabel.Text = resources.GetString("m_processedTextLabel.Text");
            this.m_processedTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_processedTextLabel.TextAlign")));
            this.m_processedTextLabel.Visible = ((bool)(resources.GetObject("m_processedTextLabel.Visible")));
            // 
            // m_meanLabel
            // 
            this.m_meanLabel.AccessibleDescription = resources.GetString("m_meanLabel.AccessibleDescription");
            this.m_meanLabel.AccessibleName = resources.GetString("m_meanLabel.AccessibleName");
            this.m_meanLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_meanLabel.Anchor")));
            this.m_meanLabel.AutoSize = ((bool)(resources.GetObject("m_meanLabel.AutoSize")));
            this.m_meanLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_meanLabel.Dock")));
            this.m_meanLabel.Enabled = ((bool)(resources.GetObject("m_meanLabel.Enabled")));
            this.m_meanLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_meanLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_meanLabel.Font")));
            this.m_meanLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_meanLabel.Image")));
            this.m_meanLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_meanLabel.ImageAlign")));
            this.m_meanLabel.ImageIndex = ((int)(resources.GetObject("m_meanLabel.ImageIndex")));
            this.m_meanLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_meanLabel.ImeMode")));
            this.m_meanLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_meanLabel.Location")));
            this.m_meanLabel.Name = "m_meanLabel";
            this.m_meanLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_meanLabel.RightToLeft")));
            this.m_meanLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_meanLabel.Size")));
            this.m_meanLabel.TabIndex = ((int)(resources.GetObject("m_meanLabel.TabIndex")));
            this.m_meanLabel.Text = resources.GetString("m_meanLabel.Text");
            this.m_meanLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_meanLabel.TextAlign")));
            this.m_meanLabel.Visible = ((bool)(resources.GetObject("m_meanLabel.Visible")));
            // 
            // m_samplesLabel
            // 
            this.m_samplesLabel.AccessibleDescription = resources.GetString("m_samplesLabel.AccessibleDescription");
            this.m_samplesLabel.AccessibleName = resources.GetString("m_samplesLabel.AccessibleName");
            this.m_samplesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_samplesLabel.Anchor")));
            this.m_samplesLabel.AutoSize = ((bool)(resources.GetObject("m_samplesLabel.AutoSize")));
            this.m_samplesLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_samplesLabel.Dock")));
            this.m_samplesLabel.Enabled = ((bool)(resources.GetObject("m_samplesLabel.Enabled")));
            this.m_samplesLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_samplesLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_samplesLabel.Font")));
            this.m_samplesLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_samplesLabel.Image")));
            this.m_samplesLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_samplesLabel.ImageAlign")));
            this.m_samplesLabel.ImageIndex = ((int)(resources.GetObject("m_samplesLabel.ImageIndex")));
            this.m_samplesLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_samplesLabel.ImeMode")));
            this.m_samplesLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_samplesLabel.Location")));
            this.m_samplesLabel.Name = "m_samplesLabel";
            this.m_samplesLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_samplesLabel.RightToLeft")));
            this.m_samplesLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_samplesLabel.Size")));
            this.m_samplesLabel.TabIndex = ((int)(resources.GetObject("m_samplesLabel.TabIndex")));
            this.m_samplesLabel.Text = resources.GetString("m_samplesLabel.Text");
            this.m_samplesLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_samplesLabel.TextAlign")));
            this.m_samplesLabel.Visible = ((bool)(resources.GetObject("m_samplesLabel.Visible")));
            // 
            // m_samplesTextLabel
            // 
            this.m_samplesTextLabel.AccessibleDescription = resources.GetString("m_samplesTextLabel.AccessibleDescription");
            this.m_samplesTextLabel.AccessibleName = resources.GetString("m_samplesTextLabel.AccessibleName");
            this.m_samplesTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_samplesTextLabel.Anchor")));
            this.m_samplesTextLabel.AutoSize = ((bool)(resources.GetObject("m_samplesTextLabel.AutoSize")));
            this.m_samplesTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_samplesTextLabel.Dock")));
            this.m_samplesTextLabel.Enabled = ((bool)(resources.GetObject("m_samplesTextLabel.Enabled")));
            this.m_samplesTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_samplesTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_samplesTextLabel.Font")));
            this.m_samplesTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_samplesTextLabel.Image")));
            this.m_samplesTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_samplesTextLabel.ImageAlign")));
            this.m_samplesTextLabel.ImageIndex = ((int)(resources.GetObject("m_samplesTextLabel.ImageIndex")));
            this.m_samplesTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_samplesTextLabel.ImeMode")));
            this.m_samplesTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_samplesTextLabel.Location")));
            this.m_samplesTextLabel.Name = "m_samplesTextLabel";
            this.m_samplesTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_samplesTextLabel.RightToLeft")));
            this.m_samplesTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_samplesTextLabel.Size")));
            this.m_samplesTextLabel.TabIndex = ((int)(resources.GetObject("m_samplesTextLabel.TabIndex")));
            this.m_samplesTextLabel.Text = resources.GetString("m_samplesTextLabel.Text");
            this.m_samplesTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_samplesTextLabel.TextAlign")));
            this.m_samplesTextLabel.Visible = ((bool)(resources.GetObject("m_samplesTextLabel.Visible")));
            // 
            // m_meanTextLabel
            // 
            this.m_meanTextLabel.AccessibleDescription = resources.GetString("m_meanTextLabel.AccessibleDescription");
            this.m_meanTextLabel.AccessibleName = resources.GetString("m_meanTextLabel.AccessibleName");
            this.m_meanTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_meanTextLabel.Anchor")));
            this.m_meanTextLabel.AutoSize = ((bool)(resources.GetObject("m_meanTextLabel.AutoSize")));
            this.m_meanTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_meanTextLabel.Dock")));
            this.m_meanTextLabel.Enabled = ((bool)(resources.GetObject("m_meanTextLabel.Enabled")));
            this.m_meanTextLabel.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_meanTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_meanTextLabel.Font")));
            this.m_meanTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_meanTextLabel.Image")));
            this.m_meanTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_meanTextLabel.ImageAlign")));
            this.m_meanTextLabel.ImageIndex = ((int)(resources.GetObject("m_meanTextLabel.ImageIndex")));
            this.m_meanTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_meanTextLabel.ImeMode")));
            this.m_meanTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_meanTextLabel.Location")));
            this.m_meanTextLabel.Name = "m_meanTextLabel";
            this.m_meanTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_meanTextLabel.RightToLeft")));
            this.m_meanTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_meanTextLabel.Size")));
            this.m_meanTextLabel.TabIndex = ((int)(resources.GetObject("m_meanTextLabel.TabIndex")));
            this.m_meanTextLabel.Text = resources.GetString("m_meanTextLabel.Text");
            this.m_meanTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_meanTextLabel.TextAlign")));
            this.m_meanTextLabel.Visible = ((bool)(resources.GetObject("m_meanTextLabel.Visible")));
            // 
            // m_histoTimer
            // 
            this.m_histoTimer.Interval = 200;
            this.m_histoTimer.Tick += new System.EventHandler(this.HistoTimer_Tick);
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
            // m_histogramGraph
            // 
            this.m_histogramGraph.AccessibleDescription = resources.GetString("m_histogramGraph.AccessibleDescription");
            this.m_histogramGraph.AccessibleName = resources.GetString("m_histogramGraph.AccessibleName");
            this.m_histogramGraph.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_histogramGraph.Anchor")));
            this.m_histogramGraph.AutoScroll = ((bool)(resources.GetObject("m_histogramGraph.AutoScroll")));
            this.m_histogramGraph.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_histogramGraph.AutoScrollMargin")));
            this.m_histogramGraph.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_histogramGraph.AutoScrollMinSize")));
            this.m_histogramGraph.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_histogramGraph.BackgroundImage")));
            this.m_histogramGraph.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_histogramGraph.Dock")));
            this.m_histogramGraph.Enabled = ((bool)(resources.GetObject("m_histogramGraph.Enabled")));
            this.m_histogramGraph.Font = ((System.Drawing.Font)(resources.GetObject("m_histogramGraph.Font")));
            this.m_histogramGraph.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_histogramGraph.ImeMode")));
            this.m_histogramGraph.Location = ((System.Drawing.Point)(resources.GetObject("m_histogramGraph.Location")));
            this.m_histogramGraph.MinimumLineColor = System.Drawing.Color.OrangeRed;
            this.m_histogramGraph.Name = "m_histogramGraph";
            this.m_histogramGraph.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_histogramGraph.RightToLeft")));
            this.m_histogramGraph.Size = ((System.Drawing.Size)(resources.GetObject("m_histogramGraph.Size")));
            this.m_histogramGraph.TabIndex = ((int)(resources.GetObject("m_histogramGraph.TabIndex")));
            this.m_histogramGraph.Visible = ((bool)(resources.GetObject("m_histogramGraph.Visible")));
            // 
            // ResultsHistogram
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Caption = "Histogram";
            this.Controls.Add(this.m_histogramGraph);
            this.Controls.Add(this.m_titleLabel);
            this.Controls.Add(this.m_statisticsGroup);
            this.Description = "Presents a histogram and statistics about the selected column";
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ResultsHistogram";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.m_statisticsGroup.ResumeLayout(false);
            this.m_statisticsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            }
        #endregion



        #region --- Property Access ---

        /// <summary>
        /// Determines whether the title is displayed or not.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the title is displayed or not.")]
        public bool TitleVisible
        {
            get
            {
                
                return m_titleVisible;
            }
            set
            {
                // The equality check keeps repeated assignments from laying out the control again
                // or raising TitleVisibleChanged.
                if(m_titleVisible!=value)
                {
                    m_titleVisible = value;
                    // RealignControls both shows or hides the title label and moves the graph and
                    // statistics group up or down by the title's height.
                    this.RealignControls();
                    this.OnTitleVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the TitleVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the TitleVisible property on the graph or report changes.")]
        public event System.EventHandler TitleVisibleChanged;

        /// <summary>
        /// Raises the TitleVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTitleVisibleChanged(System.EventArgs e)
        {
            // Handlers run synchronously on the caller's thread; with no subscriber nothing is
            // raised. The other raisers below follow the same pattern.
            if (this.TitleVisibleChanged != null)
                this.TitleVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the graph is displayed or not.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the graph is displayed or not.")]
        public bool GraphVisible
        {
            get
            {
                
                return m_graphVisible;
            }
            set
            {
                if(m_graphVisible!=value)
                {
                    m_graphVisible = value;
                    // Hiding the graph also makes RealignControls move the statistics group to the
                    // graph's left edge, so the group takes the freed space.
                    this.RealignControls();
                    this.OnGraphVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the GraphVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the GraphVisible property on the graph or report changes.")]
        public event System.EventHandler GraphVisibleChanged;

        /// <summary>
        /// Raises the GraphVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnGraphVisibleChanged(System.EventArgs e)
        {
            if (this.GraphVisibleChanged != null)
                this.GraphVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the X axis information is displayed on the graph or not.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the X axis information is displayed on the graph or not.")]
        public bool XAxisVisible
        {
            get
            {
                
                return m_xAxisVisible;
            }
            set
            {
                if(m_xAxisVisible!=value)
                {
                    m_xAxisVisible = value;
                    // The flag reaches the graph only through RealignControls, which copies it to
                    // m_histogramGraph.XAxisVisible. While m_realignSuspend is set, the graph
                    // keeps its old setting until the final realign.
                    this.RealignControls();
                    this.OnXAxisVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the XAxisVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the XAxisVisible property on the graph or report changes.")]
        public event System.EventHandler XAxisVisibleChanged;

        /// <summary>
        /// Raises the XAxisVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnXAxisVisibleChanged(System.EventArgs e)
        {
            if (this.XAxisVisibleChanged != null)
                this.XAxisVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the Y axis information is displayed on the graph or not.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the Y axis information is displayed on the graph or not.")]
        public bool YAxisVisible
        {
            get
            {
                
                return m_yAxisVisible;
            }
            set
            {
                if(m_yAxisVisible!=value)
                {
                    m_yAxisVisible = value;
                    // Same path as XAxisVisible: RealignControls copies the flag onto the graph.
                    this.RealignControls();
                    this.OnYAxisVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the YAxisVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the YAxisVisible property on the graph or report changes.")]
        public event System.EventHandler YAxisVisibleChanged;

        /// <summary>
        /// Raises the YAxisVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnYAxisVisibleChanged(System.EventArgs e)
        {
            if (this.YAxisVisibleChanged != null)
                this.YAxisVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether a bar outline is displayed or not.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether a bar outline is displayed or not.")]
        public bool BarOutlineVisible
        {
            get
            {
                
                return m_barOutlineVisible;
            }
            set
            {
                if(m_barOutlineVisible!=value)
                {
                    m_barOutlineVisible = value;
                    // Also applied to the graph by RealignControls rather than set on it directly.
                    this.RealignControls();
                    this.OnBarOutlineVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the BarOutlineVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the BarOutlineVisible property on the graph or report changes.")]
        public event System.EventHandler BarOutlineVisibleChanged;

        /// <summary>
        /// Raises the BarOutlineVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBarOutlineVisibleChanged(System.EventArgs e)
        {
            if (this.BarOutlineVisibleChanged != null)
                this.BarOutlineVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the statistics are displayed or not.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the statistics are displayed or not.")]
        public bool StatisticsVisible
        {
            get
            {
                
                return m_statisticsVisible;
            }
            set
            {
                if(m_statisticsVisible!=value)
                {
                    m_statisticsVisible = value;
                    // When the statistics are hidden, RealignControls gives the graph the full
                    // inner width instead of subtracting the panel width.
                    this.RealignControls();
                    this.OnStatisticsVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the StatisticsVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the StatisticsVisible property on the graph or report changes.")]
        public event System.EventHandler StatisticsVisibleChanged;

        /// <summary>
        /// Raises the StatisticsVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnStatisticsVisibleChanged(System.EventArgs e)
        {
            if (this.StatisticsVisibleChanged != null)
                this.StatisticsVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the mean is displayed in the statistics area.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the mean is displayed in the statistics area.")]
        public bool MeanVisible
        {
            get
            {
                
                return m_meanVisible;
            }
            set
            {
                if(m_meanVisible!=value)
                {
                    m_meanVisible = value;
                    // Changing any row's visibility reflows the panel: the rows below move up or
                    // down, and the rules for half-row gaps between groups are applied again.
                    this.RealignControls();
                    this.OnMeanVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the MeanVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the MeanVisible property on the graph or report changes.")]
        public event System.EventHandler MeanVisibleChanged;

        /// <summary>
        /// Raises the MeanVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMeanVisibleChanged(System.EventArgs e)
        {
            if (this.MeanVisibleChanged != null)
                this.MeanVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the standard deviation is displayed in the statistics area.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the standard deviation is displayed in the statistics area.")]
        public bool StandardDeviationVisible
        {
            get
            {
                
                return m_standardDeviationVisible;
            }
            set
            {
                if(m_standardDeviationVisible!=value)
                {
                    m_standardDeviationVisible = value;
                    // Hiding a row can also narrow a column, because only the widths of visible
                    // labels count toward it.
                    this.RealignControls();
                    this.OnStandardDeviationVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the StandardDeviationVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the StandardDeviationVisible property on the graph or report changes.")]
        public event System.EventHandler StandardDeviationVisibleChanged;

        /// <summary>
        /// Raises the StandardDeviationVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnStandardDeviationVisibleChanged(System.EventArgs e)
        {
            if (this.StandardDeviationVisibleChanged != null)
                this.StandardDeviationVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the process capability index (Cpk) is displayed in the statistics area.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the process capability index (Cpk) is displayed in the statistics area.")]
        public bool CpkVisible
        {
            get
            {
                
                return m_processCapabilityIndexVisible;
            }
            set
            {
                if(m_processCapabilityIndexVisible!=value)
                {
                    // The public name is CpkVisible but the value is stored in
                    // m_processCapabilityIndexVisible. UpdateStatisticsFinished also reads that
                    // field to decide whether to refresh the Cpk label.
                    m_processCapabilityIndexVisible = value;
                    this.RealignControls();
                    this.OnCpkVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the CpkVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the CpkVisible property on the graph or report changes.")]
        public event System.EventHandler CpkVisibleChanged;

        /// <summary>
        /// Raises the CpkVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCpkVisibleChanged(System.EventArgs e)
        {
            if (this.CpkVisibleChanged != null)
                this.CpkVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the normality is displayed in the statistics area.
        /// </summary>
        [DefaultValue(false), Browsable(true), Category("Appearance"), Description("Determines whether the normality is displayed in the statistics area.")]
        public bool NormalityVisible
        {
            get
            {
                
                return m_normalityVisible;
            }
            set
            {
                if(m_normalityVisible!=value)
                {
                    // UpdateStatisticsFinished rewrites the normality label only while this is
                    // true. If the row is hidden during a second pass, the label keeps its earlier
                    // text until the labels are next refreshed.
                    m_normalityVisible = value;
                    this.RealignControls();
                    this.OnNormalityVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the NormalityVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the NormalityVisible property on the graph or report changes.")]
        public event System.EventHandler NormalityVisibleChanged;

        /// <summary>
        /// Raises the NormalityVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnNormalityVisibleChanged(System.EventArgs e)
        {
            if (this.NormalityVisibleChanged != null)
                this.NormalityVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the minimum limit is displayed in the statistics area.
        /// </summary>
        [DefaultValue(false), Browsable(true), Category("Appearance"), Description("Determines whether the minimum limit is displayed in the statistics area.")]
        public bool MinimumLimitVisible
        {
            get
            {
                
                return m_minimumLimitVisible;
            }
            set
            {
                if(m_minimumLimitVisible!=value)
                {
                    // The minimum limit, maximum limit and bar range rows form the middle group.
                    // The first visible one gets a half-row gap when a statistics row comes before
                    // it.
                    m_minimumLimitVisible = value;
                    this.RealignControls();
                    this.OnMinimumLimitVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the MinimumLimitVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the MinimumLimitVisible property on the graph or report changes.")]
        public event System.EventHandler MinimumLimitVisibleChanged;

        /// <summary>
        /// Raises the MinimumLimitVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMinimumLimitVisibleChanged(System.EventArgs e)
        {
            if (this.MinimumLimitVisibleChanged != null)
                this.MinimumLimitVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the maximum limit is displayed in the statistics area.
        /// </summary>
        [DefaultValue(false), Browsable(true), Category("Appearance"), Description("Determines whether the maximum limit is displayed in the statistics area.")]
        public bool MaximumLimitVisible
        {
            get
            {
                
                return m_maximumLimitVisible;
            }
            set
            {
                if(m_maximumLimitVisible!=value)
                {
                    m_maximumLimitVisible = value;
                    this.RealignControls();
                    this.OnMaximumLimitVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the MaximumLimitVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the MaximumLimitVisible property on the graph or report changes.")]
        public event System.EventHandler MaximumLimitVisibleChanged;

        /// <summary>
        /// Raises the MaximumLimitVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMaximumLimitVisibleChanged(System.EventArgs e)
        {
            if (this.MaximumLimitVisibleChanged != null)
                this.MaximumLimitVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the bar range is displayed in the statistics area.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the bar range is displayed in the statistics area.")]
        public bool BarRangeVisible
        {
            get
            {
                
                return m_barRangeVisible;
            }
            set
            {
                if(m_barRangeVisible!=value)
                {
                    // For spacing in RealignControls, the bar range row belongs to the same group
                    // as the limit rows.
                    m_barRangeVisible = value;
                    this.RealignControls();
                    this.OnBarRangeVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the BarRangeVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the BarRangeVisible property on the graph or report changes.")]
        public event System.EventHandler BarRangeVisibleChanged;

        /// <summary>
        /// Raises the BarRangeVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBarRangeVisibleChanged(System.EventArgs e)
        {
            if (this.BarRangeVisibleChanged != null)
                this.BarRangeVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the maximum count is displayed in the statistics area.
        /// </summary>
        [DefaultValue(false), Browsable(true), Category("Appearance"), Description("Determines whether the maximum count is displayed in the statistics area.")]
        public bool MaximumCountVisible
        {
            get
            {
                
                return m_maxCountVisible;
            }
            set
            {
                if(m_maxCountVisible!=value)
                {
                    // Only FinalizeStatistics and UpdateStatisticsFinished set the maximum count
                    // text; UpdateLabels does not touch it.
                    m_maxCountVisible = value;
                    this.RealignControls();
                    this.OnMaximumCountVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the MaximumCountVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the MaximumCountVisible property on the graph or report changes.")]
        public event System.EventHandler MaximumCountVisibleChanged;

        /// <summary>
        /// Raises the MaximumCountVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMaximumCountVisibleChanged(System.EventArgs e)
        {
            if (this.MaximumCountVisibleChanged != null)
                this.MaximumCountVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the number of samples is displayed in the statistics area.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the number of samples is displayed in the statistics area.")]
        public bool SamplesVisible
        {
            get
            {
                
                return m_samplesVisible;
            }
            set
            {
                if(m_samplesVisible!=value)
                {
                    // The samples row counts only finite values that were accepted into the
                    // running statistics.
                    m_samplesVisible = value;
                    this.RealignControls();
                    this.OnSamplesVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the SamplesVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the SamplesVisible property on the graph or report changes.")]
        public event System.EventHandler SamplesVisibleChanged;

        /// <summary>
        /// Raises the SamplesVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSamplesVisibleChanged(System.EventArgs e)
        {
            if (this.SamplesVisibleChanged != null)
                this.SamplesVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the progress is displayed in the statistics area.
        /// </summary>
        [DefaultValue(false), Browsable(true), Category("Appearance"), Description("Determines whether the progress is displayed in the statistics area.")]
        public bool ProgressVisible
        {
            get
            {
                
                return m_progressVisible;
            }
            set
            {
                if(m_progressVisible!=value)
                {
                    // The progress row shows m_processed, which also counts rows whose value was
                    // NaN or infinite, so it can be larger than the samples row.
                    m_progressVisible = value;
                    this.RealignControls();
                    this.OnProgressVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the ProgressVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the ProgressVisible property on the graph or report changes.")]
        public event System.EventHandler ProgressVisibleChanged;

        /// <summary>
        /// Raises the ProgressVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnProgressVisibleChanged(System.EventArgs e)
        {
            if (this.ProgressVisibleChanged != null)
                this.ProgressVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines how numbers are formatted along the X axis.
        /// </summary>
        [DefaultValue("A4"), Browsable(true), Category("Appearance"), Description("Determines how numbers are formatted along the X axis.")]
        public string XAxisFormat
        {
            get
            {
                // The format is stored on the graph itself; this control keeps no copy.
                return this.m_histogramGraph.XAxisFormat;
            }
            set
            {
                // Null is rejected with an ArgumentException. Other strings are trimmed first, so
                // " N2 " and "N2" count as the same value and raise no change event.
                if(value==null)
                    throw new System.ArgumentException("XAxisFormat", ResMgr.ArgumentStringCannotBeNull("XAxisFormat"));
                value = value.Trim();
                if(this.m_histogramGraph.XAxisFormat!=value)
                {
                    this.m_histogramGraph.XAxisFormat = value;
                    this.OnXAxisFormatChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the XAxisFormat property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the XAxisFormat property on the graph or report changes.")]
        public event System.EventHandler XAxisFormatChanged;

        /// <summary>
        /// Raises the XAxisFormatChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnXAxisFormatChanged(System.EventArgs e)
        {
            if (this.XAxisFormatChanged != null)
                this.XAxisFormatChanged(this, e);
        }

        /// <summary>
        /// Determines how numbers are formatted along the Y axis.
        /// </summary>
        [DefaultValue("N0"), Browsable(true), Category("Appearance"), Description("Determines how numbers are formatted along the Y axis.")]
        public string YAxisFormat
        {
            get
            {
                return this.m_histogramGraph.YAxisFormat;
            }
            set
            {
                // Same rules as XAxisFormat: null throws, and the value is trimmed before it is
                // compared.
                if(value==null)
                    throw new System.ArgumentException("YAxisFormat", ResMgr.ArgumentStringCannotBeNull("YAxisFormat"));
                value = value.Trim();
                if(this.m_histogramGraph.YAxisFormat!=value)
                {
                    this.m_histogramGraph.YAxisFormat = value;
                    this.OnYAxisFormatChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the YAxisFormat property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the YAxisFormat property on the graph or report changes.")]
        public event System.EventHandler YAxisFormatChanged;

        /// <summary>
        /// Raises the YAxisFormatChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnYAxisFormatChanged(System.EventArgs e)
        {
            if (this.YAxisFormatChanged != null)
                this.YAxisFormatChanged(this, e);
        }

        /// <summary>
        /// Determines how numbers are formatted in the statistics area.
        /// </summary>
        [DefaultValue("A6"), Browsable(true), Category("Appearance"), Description("Determines how numbers are formatted along the X axis.")]
        public string StatisticsFormat
        {
            get
            {
                
                return this.m_statsFormat;
            }
            set
            {
                // Null is rejected; otherwise the trimmed string is kept in m_statsFormat for
                // StatsFormat.
                if(value==null)
                    throw new System.ArgumentException("StatisitcsFormat", ResMgr.ArgumentStringCannotBeNull("StatisitcsFormat"));
                value = value.Trim();
                if(this.m_statsFormat!=value)
                {
                    this.m_statsFormat = value;
                    // The labels are rewritten before RealignControls, which reads their current
                    // widths to size the two columns.
                    this.UpdateLabels();
                    this.RealignControls();
                    this.OnStatisticsFormatChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the StatisticsFormat property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the StatisticsFormat property on the graph or report changes.")]
        public event System.EventHandler StatisticsFormatChanged;

        /// <summary>
        /// Raises the StatisticsFormatChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnStatisticsFormatChanged(System.EventArgs e)
        {
            if (this.StatisticsFormatChanged != null)
                this.StatisticsFormatChanged(this, e);
        }

        /// <summary>
        /// Determines the column used to display the histogram.
        /// </summary>
        [DefaultValue("Value"), Browsable(true), Category("Behavior"), Description("Determines the column used to display the histogram.")]
        public string ValueColumnName
        {
            get
            {
                return (m_valueColumn);
            }
            set
            {
                // Null throws ArgumentNullException. An empty string is accepted and tells
                // SelectedColumn to follow the viewer's current column.
                if (value == null)
                    throw new System.ArgumentNullException("ValueColumnName", ResMgr.ArgumentStringCannotBeNull("ValueColumnName"));
                if (m_valueColumn != value)
                {
                    m_valueColumn = value;
                    // Clear is called because the statistics already gathered belong to the old
                    // column.
                    Clear();
                    this.OnValueColumnNameChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the ValueColumnName property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the ValueColumnName property on the graph or report changes.")]
        public event System.EventHandler ValueColumnNameChanged;

        /// <summary>
        /// Raises the ValueColumnNameChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnValueColumnNameChanged(System.EventArgs e)
        {
            // Raised after Clear has been called for the new column.
            if (this.ValueColumnNameChanged != null)
                this.ValueColumnNameChanged(this, e);
        }

        /// <summary>
		/// Determines the column used to display the minimum limits line in the histogram.
		/// </summary>
		[DefaultValue(""), Browsable(true), Category("Behavior"), Description("Determines the column used to display the minimum limits line in the histogram.")]
        public string MinimumLimitColumnName
        {
            get
            {
                return m_minimumLimitColumn;
            }
            set
            {
                // An empty string is allowed; MinimumColumn then falls back to the default limit
                // column while the default value column is charted.
                if (value == null)
                    throw new System.ArgumentNullException("MinimumLimitColumnName", ResMgr.ArgumentStringCannotBeNull("MinimumLimitColumnName"));
                if (value != m_minimumLimitColumn)
                {
                    m_minimumLimitColumn = value;
                    // Changing where limits come from makes the averaged limits gathered so far
                    // meaningless, hence Clear.
                    Clear();
                    this.OnMinimumLimitColumnNameChanged(new System.EventArgs());
                }
            }
        }
        
		/// <summary>
		/// Occurs when the MinimumLimitColumnName property changes.
		/// </summary>
		[Browsable(true), Category("Property Changed"), Description("Occurs when the MinimumLimitColumnName property on the graph or report changes.")]
        public event System.EventHandler MinimumLimitColumnNameChanged;

        /// <summary>
        /// Raises the MinimumLimitChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMinimumLimitColumnNameChanged(System.EventArgs e)
        {
            if (this.MinimumLimitColumnNameChanged != null)
                this.MinimumLimitColumnNameChanged(this, e);
        }

        /// <summary>
        /// Determines the column used to display the maximum limits line in the histogram.
        /// </summary>
		[DefaultValue(""), Browsable(true), Category("Behavior"), Description("Determines the column used to display the maximum limits line in the histogram.")]
        public string MaximumLimitColumnName
        {
            get
            {
                return m_maximumLimitColumn;
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("MaximumLimitColumnName", ResMgr.ArgumentStringCannotBeNull("MaximumLimitColumnName"));
                if (value != m_maximumLimitColumn)
                {
                    m_maximumLimitColumn = value;
                    // Same handling as MinimumLimitColumnName, for the maximum limit.
                    Clear();
                    this.OnMaximumLimitColumnNameChanged(new System.EventArgs());
                }
            }
        }
        
        /// <summary>
        /// Occurs when the MaximumLimitColumnName property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the MaximumLimitColumnName property on the graph or report changes.")]
        public event System.EventHandler MaximumLimitColumnNameChanged;

        /// <summary>
        /// Raises the MaximumLimitChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMaximumLimitColumnNameChanged(System.EventArgs e)
        {
            if (this.MaximumLimitColumnNameChanged != null)
                this.MaximumLimitColumnNameChanged(this, e);
        }

        /// <summary>
        /// Determines whether the limit lines are displayed on the graph.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the limit lines are displayed on the graph.")]
        public bool LimitLinesVisible
        {
            get
            {
                
                return m_limitLinesVisible;
            }
            set
            {
                if(m_limitLinesVisible!=value)
                {
                    // Limits reach the graph only through UpdateStatisticsFinished, as NaN when
                    // the lines are hidden. InvalidateHistogram is therefore needed so a new
                    // second pass adds or removes the lines.
                    m_limitLinesVisible = value;
                    this.RealignControls();
                    this.InvalidateHistogram();
                    this.OnLimitLinesVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the LimitLinesVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the LimitLinesVisible property on the graph or report changes.")]
        public event System.EventHandler LimitLinesVisibleChanged;

        /// <summary>
        /// Raises the LimitLinesVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnLimitLinesVisibleChanged(System.EventArgs e)
        {
            if (this.LimitLinesVisibleChanged != null)
                this.LimitLinesVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the normal curve is displayed on the graph.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the normal curve is displayed on the graph.")]
        public bool NormalCurveVisible
        {
            get
            {
                
                return m_histogramGraph.NormalCurveVisible;
            }
            set
            {
                // The flag is stored on the graph. InvalidateHistogram then schedules a fresh
                // second pass once the data is idle.
                if(value!=m_histogramGraph.NormalCurveVisible)
                {
                    m_histogramGraph.NormalCurveVisible = value;
                    this.InvalidateHistogram();
                    this.OnNormalCurveVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the NormalCurveVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the NormalCurveVisible property on the graph or report changes.")]
        public event System.EventHandler NormalCurveVisibleChanged;

        /// <summary>
        /// Raises the NormalCurveVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnNormalCurveVisibleChanged(System.EventArgs e)
        {
            if (this.NormalCurveVisibleChanged != null)
                this.NormalCurveVisibleChanged(this, e);
        }

        /// <summary>
        /// Determines whether the mean vertical line is displayed on the graph.
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance"), Description("Determines whether the mean vertical line is displayed on the graph.")]
        public bool MeanLineVisible
        {
            get
            {
                
                return m_histogramGraph.MeanLineVisible;
            }
            set
            {
                if(value != m_histogramGraph.MeanLineVisible)
                {
                    m_histogramGraph.MeanLineVisible = value;
                    this.InvalidateHistogram();
                    this.OnMeanLineVisibleChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the MeanLineVisible property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the MeanLineVisible property on the graph or report changes.")]
        public event System.EventHandler MeanLineVisibleChanged;

        /// <summary>
        /// Raises the MeanLineVisibleChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMeanLineVisibleChanged(System.EventArgs e)
        {
            if (this.MeanLineVisibleChanged != null)
                this.MeanLineVisibleChanged(this, e);
        }

        /// <summary>
		/// Determines whether the buckets are widened so that the limits stay visible on the graph.
		/// </summary>
		[DefaultValue(false), Browsable(true), Category("Behavior"), Description("Determines whether the number of samples is displayed in the statistics area.")]
        public bool ScaleToLimits
        {
            get
            {
                
                return m_scaleToLimits;
            }
            set
            {
                if(m_scaleToLimits!=value)
                {
                    // The bucket width is chosen in FinalizeStatistics, so a new pass must run
                    // before the graph shows the change.
                    m_scaleToLimits = value;
                    this.RealignControls();
                    this.InvalidateHistogram();
                    this.OnScaleToLimitsChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the ScaleToLimits property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the ScaleToLimits property on the graph or report changes.")]
        public event System.EventHandler ScaleToLimitsChanged;

        /// <summary>
        /// Raises the ScaleToLimitsChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnScaleToLimitsChanged(System.EventArgs e)
        {
            if (this.ScaleToLimitsChanged != null)
                this.ScaleToLimitsChanged(this, e);
        }

        /// <summary>
        /// Determines the color of the histogram bar as displayed in the graph.
        /// </summary>
        [DefaultValue(typeof(Color), "LightBlue"), Browsable(true), Category("Color"), Description("Determines the color of the histogram bar as displayed in the graph")]
        public Color BarColor
        {
            get
            {
                
                return m_histogramGraph.BarColor;
            }
            set
            {
                // Changing the bar color calls Clear. The curve and mean line colors only
                // invalidate the histogram instead.
                if(value!=m_histogramGraph.BarColor)
                {
                    m_histogramGraph.BarColor = value;
                    this.Clear();
                    this.OnBarColorChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the BarColor property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the BarColor property on the graph or report changes.")]
        public event System.EventHandler BarColorChanged;

        /// <summary>
        /// Raises the BarColorChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBarColorChanged(System.EventArgs e)
        {
            if (this.BarColorChanged != null)
                this.BarColorChanged(this, e);
        }

        /// <summary>
        /// Determines the color of the histogram bar outline as displayed in the graph.
        /// </summary>
        [DefaultValue(typeof(Color), "SteelBlue"), Browsable(true), Category("Color"), Description("Determines the color of the histogram bar outline as displayed in the graph.")]
        public Color BarOutlineColor
        {
            get
            {
                
                return m_histogramGraph.BarOutlineColor;
            }
            set
            {
                if(value!=m_histogramGraph.BarOutlineColor)
                {
                    m_histogramGraph.BarOutlineColor = value;
                    this.Clear();
                    this.OnBarOutlineColorChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the BarOutlineColor property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the BarOutlineColor property on the graph or report changes.")]
        public event System.EventHandler BarOutlineColorChanged;

        /// <summary>
        /// Raises the BarOutlineColorChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnBarOutlineColorChanged(System.EventArgs e)
        {
            if (this.BarOutlineColorChanged != null)
                this.BarOutlineColorChanged(this, e);
        }

        /// <summary>
        /// Determines the color of the normal curve line as displayed in the graph.
        /// </summary>
        [DefaultValue(typeof(Color), "Black"), Browsable(true), Category("Color"), Description("Determines the color of the normal curve line as displayed in the graph.")]
        public Color NormalCurveColor
        {
            get
            {
                
                return m_histogramGraph.NormalCurveColor;
            }
            set
            {
                if(value!=m_histogramGraph.NormalCurveColor)
                {
                    m_histogramGraph.NormalCurveColor = value;
                    // This only moves the state back to DataStable if a second pass was running or
                    // finished; earlier states are left unchanged.
                    this.InvalidateHistogram();
                    this.OnNormalCurveColorChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the NormalCurveColor property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the NormalCurveColor property on the graph or report changes.")]
        public event System.EventHandler NormalCurveColorChanged;

        /// <summary>
        /// Raises the NormalCurveColorChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnNormalCurveColorChanged(System.EventArgs e)
        {
            if (this.NormalCurveColorChanged != null)
                this.NormalCurveColorChanged(this, e);
        }

        /// <summary>
        /// Determines the color of the mean line as displayed in the graph.
        /// </summary>
        [DefaultValue(typeof(Color), "Black"), Browsable(true), Category("Color"), Description("Determines the color of the mean line as displayed in the graph.")]
        public Color MeanLineColor
        {
            get
            {
                
                return m_histogramGraph.MeanLineColor;
            }
            set
            {
                if(value!=m_histogramGraph.MeanLineColor)
                {
                    m_histogramGraph.MeanLineColor = value;
                    this.InvalidateHistogram();
                    this.OnMeanLineColorChanged(new System.EventArgs());
                }
            }                
        }

        /// <summary>
        /// Occurs when the MeanLineColor property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the MeanLineColor property on the graph or report changes.")]
        public event System.EventHandler MeanLineColorChanged;

        /// <summary>
        /// Raises the MeanLineColorChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMeanLineColorChanged(System.EventArgs e)
        {
            if (this.MeanLineColorChanged != null)
                this.MeanLineColorChanged(this, e);
        }

        /// <summary>
        /// Determines the color of the minimum limit line as displayed in the plotting area of the graph.
        /// </summary>
        [DefaultValue(typeof(Color), "DarkOrange"), Browsable(true), Category("Color"), Description("Determines the color of the minimum limit line as displayed in the plotting area of the graph.")]
        public Color MinimumLineColor
        {
            get
            {
                
                return m_histogramGraph.MinimumLineColor;
            }
            set
            {
                if(value!=m_histogramGraph.MinimumLineColor)
                {
                    // Like the bar colors, the limit line colors call Clear rather than
                    // InvalidateHistogram.
                    m_histogramGraph.MinimumLineColor = value;
                    this.Clear();
                    this.OnMinimumLineColorChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the MinimumLineColor property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the MinimumLineColor property on the graph or report changes.")]
        public event System.EventHandler MinimumLineColorChanged;

        /// <summary>
        /// Raises the MinimumLineColorChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMinimumLineColorChanged(System.EventArgs e)
        {
            if (this.MinimumLineColorChanged != null)
                this.MinimumLineColorChanged(this, e);
        }

        /// <summary>
        /// Determines the color of the maximum limit line as displayed in the plotting area of the graph.
        /// </summary>
        [DefaultValue(typeof(Color), "Red"), Browsable(true), Category("Color"), Description("Determines the color of the maximum limit line as displayed in the plotting area of the graph.")]
        public Color MaximumLineColor
        {
            get
            {
                
                return m_histogramGraph.MaximumLineColor;
            }
            set
            {
                if(value!=m_histogramGraph.MaximumLineColor)
                {
                    m_histogramGraph.MaximumLineColor = value;
                    this.Clear();
                    this.OnMaximumLineColorChanged(new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the MaximumLineColor property changes.
        /// </summary>
        [Browsable(true), Category("Property Changed"), Description("Occurs when the MaximumLineColor property on the graph or report changes.")]
        public event System.EventHandler MaximumLineColorChanged;

        /// <summary>
        /// Raises the MaximumLineColorChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMaximumLineColorChanged(System.EventArgs e)
        {
            if (this.MaximumLineColorChanged != null)
                this.MaximumLineColorChanged(this, e);
        }        
        
        #endregion

        #region --- Event Handling ---

        /// <summary>
        /// Shows the properties dialog of the histogram and applies the settings when the user accepts them.
        /// </summary>
        /// <param name="selectTab">The tab to select when the dialog opens.</param>
        /// <returns>The result of the dialog.</returns>
        protected override DialogResult OnShowPropertiesDialog(string selectTab)
        {
            ResultsHistogramPropertiesDialog dialog = new ResultsHistogramPropertiesDialog(DataTable, selectTab);
            // Every setting is copied into the dialog so it opens showing the current values.
            dialog.TitleVisible = TitleVisible;
            dialog.GraphVisible = GraphVisible;
            dialog.XAxisVisible = XAxisVisible;
            dialog.YAxisVisible = YAxisVisible;
            dialog.BarOutlineVisible = BarOutlineVisible;
            dialog.StatisticsVisible = StatisticsVisible;
            dialog.MeanVisible = MeanVisible;
            dialog.StandardDeviationVisible = StandardDeviationVisible;
            dialog.CpkVisible = CpkVisible;
            dialog.NormalityVisible = NormalityVisible;
            dialog.MinimumLimitVisible = MinimumLimitVisible;
            dialog.MaximumLimitVisible = MaximumLimitVisible;
            dialog.BarRangeVisible = BarRangeVisible;
            dialog.MaximumCountVisible = MaximumCountVisible;
            dialog.SamplesVisible = SamplesVisible;
            dialog.ProgressVisible = ProgressVisible;
            dialog.StatisticsFormat = StatisticsFormat;
            dialog.XAxisFormat = XAxisFormat;
            dialog.YAxisFormat = YAxisFormat;
            dialog.ValueColumnName = ValueColumnName;
            dialog.BarColor = BarColor;
            dialog.BarOutlineColor = BarOutlineColor;
            dialog.NormalCurveColor = NormalCurveColor;
            dialog.MeanLineColor = MeanLineColor;
            dialog.NormalCurveVisible = NormalCurveVisible;
            dialog.MeanLineVisible = MeanLineVisible;
            dialog.LimitLinesVisible = LimitLinesVisible;
            dialog.MinimumLimitColumnName = MinimumLimitColumnName;
            dialog.MaximumLimitColumnName = MaximumLimitColumnName;
            dialog.MinimumLineColor = MinimumLineColor;
            dialog.MaximumLineColor = MaximumLineColor;
            dialog.ScaleToLimits = ScaleToLimits;

            // Shown modally; the call returns once the user closes the dialog.
            DialogResult result = dialog.ShowDialog(this);
            if (dialog.DialogResult == DialogResult.OK)
            {
                // Suspends layout so the setters below, each of which calls RealignControls, skip
                // it. One realign happens after m_realignSuspend is cleared.
                m_realignSuspend = true;
                TitleVisible = dialog.TitleVisible;
                GraphVisible = dialog.GraphVisible;
                XAxisVisible = dialog.XAxisVisible;
                YAxisVisible = dialog.YAxisVisible;
                BarOutlineVisible = dialog.BarOutlineVisible;
                StatisticsVisible = dialog.StatisticsVisible;
                MeanVisible = dialog.MeanVisible;
                StandardDeviationVisible = dialog.StandardDeviationVisible;
                CpkVisible = dialog.CpkVisible;
                NormalityVisible = dialog.NormalityVisible;
                MinimumLimitVisible = dialog.MinimumLimitVisible;
                MaximumLimitVisible = dialog.MaximumLimitVisible;
                BarRangeVisible = dialog.BarRangeVisible;
                MaximumCountVisible = dialog.MaximumCountVisible;
                SamplesVisible = dialog.SamplesVisible;
                ProgressVisible = dialog.ProgressVisible;

                // Each format is applied in its own try block. If the new value is rejected, the
                // previous one is written back and the remaining settings are still applied.
                string previousFormat = StatisticsFormat;
                try
                {
                    StatisticsFormat = dialog.StatisticsFormat;
                }
                catch
                {
                    StatisticsFormat = previousFormat;
                }
                previousFormat = XAxisFormat;
                try
                {
                    XAxisFormat = dialog.XAxisFormat;
                }
                catch
                {
                    XAxisFormat = previousFormat;
                }
                previousFormat = YAxisFormat;
                try
                {
                    YAxisFormat = dialog.YAxisFormat;
                }
                catch
                {
                    YAxisFormat = previousFormat;
                }

                // ValueColumnName, the limit column names and several colors call Clear when they
                // change, so accepting the dialog with a different column discards the statistics
                // collected so far.
                ValueColumnName = dialog.ValueColumnName;
                BarColor = dialog.BarColor;
                BarOutlineColor = dialog.BarOutlineColor;
                NormalCurveColor = dialog.NormalCurveColor;
                MeanLineColor = dialog.MeanLineColor;
                NormalCurveVisible = dialog.NormalCurveVisible;
                MeanLineVisible = dialog.MeanLineVisible;
                LimitLinesVisible = dialog.LimitLinesVisible;
                MinimumLimitColumnName = dialog.MinimumLimitColumnName;
                MaximumLimitColumnName = dialog.MaximumLimitColumnName;
                MinimumLineColor = dialog.MinimumLineColor;
                MaximumLineColor = dialog.MaximumLineColor;
                ScaleToLimits = dialog.ScaleToLimits;
                // Layout is turned back on before the explicit RealignControls call below.
                m_realignSuspend = false;

                // The graph, title and labels are reset once. DataChanged is then set so the next
                // timer tick refreshes the labels and a later idle tick starts a new second pass.
                m_histogramGraph.Clear();
                UpdateTitleCaption();
                UpdateLabels();
                RealignControls();
                m_state = State.DataChanged;
            }
            // The dialog is disposed whether or not the user pressed OK; the method returns the
            // value ShowDialog gave.
            dialog.Dispose();
            return result;
        }

		/// <summary>
		/// Called when the ResultsTableViewerChanged event occurs, prior to that actually being raised.
		/// </summary>
        /// <param name="e">Contains important information about the ResultsTableViewerChanged event.</param>
		protected override void OnResultsTableViewerChanged(EventArgs e)
		{
            // Subscribes to the new viewer's column changes so the histogram can react when it is
            // following the current column.
            this.ResultsTableViewer.CurrentColumnIndexChanged+=new System.EventHandler(this.ResultsTableViewer_CurrentColumnIndexChanged);
			base.OnResultsTableViewerChanged (e);
		}

		/// <summary>
		/// Called when the ResultsTableViewer's current column changes.
		/// </summary>
        private void ResultsTableViewer_CurrentColumnIndexChanged(object owner, System.EventArgs e)
        {
            // Only matters when no column is fixed. With an empty ValueColumnName, SelectedColumn
            // follows the viewer, so the old statistics are cleared and the graph and title are
            // reset.
            if (m_valueColumn.Length == 0)
            {
                Clear();
                m_histogramGraph.Clear();
                UpdateTitleCaption();
            }
        }

        /// <summary>
        /// Called when the ClearResults event occurs, prior to that actually being raised.
        /// </summary>
		/// <param name="e">Contains important information about the ClearResults event.</param>
        protected override void OnClearResults(EventArgs e)
        {
            // Resets all gathered state before the base class continues: the processed count, the
            // running sums, any background pass, the bar width, the graph, the title and the
            // labels.
            m_processed = 0;
            m_runningStatistics.Clear();
            if (m_secondPassStatistics != null)
            {
                // Abort only sets a flag, and the worker stops at its next row check. Dropping the
                // reference below also makes any late callback fail the identity test in
                // UpdateStatisticsFinished.
                m_secondPassStatistics.Abort();
                m_secondPassStatistics.Clear();
            }
            m_secondPassStatistics = null;
            m_barRange = double.NaN;

            m_histogramGraph.Clear();

            UpdateTitleCaption();
            UpdateLabels();

            base.OnClearResults (e);
        }

        /// <summary>
        /// Resolves the column to chart: the explicit ValueColumnName, else the viewer's current
        /// column, else the column named by c_valueColumnName. It returns null when the name is not
        /// in the table or any lookup throws, for example when DataTable or ResultsTableViewer is
        /// unavailable. Example: with ValueColumnName empty and the viewer on "Gain", the column
        /// Gain is returned.
        /// </summary>
        private DataColumn SelectedColumn
        {
            get
            {
                DataColumn selectedColumn = null;
                try 
                {
                    string valueColumn = m_valueColumn;
                    if (valueColumn == null) valueColumn = "";
                    if (valueColumn.Length == 0) 
                    {
                        valueColumn = this.ResultsTableViewer.CurrentColumnName;
                        if (valueColumn == null) valueColumn = "";
                        if (valueColumn.Length == 0)
                        {
                            valueColumn = c_valueColumnName;
                        }
                    }

                    // DataColumnCollection's string indexer returns null for an unknown name
                    // rather than throwing.
                    selectedColumn = DataTable.Columns[valueColumn];
                }
                catch 
                {
                }
                return selectedColumn;
            }
        }

        /// <summary>
        /// An explicit MinimumLimitColumnName wins, even if the table has no such column, in which
        /// case the result is null. Otherwise a limit column is used only when the charted column
        /// is named "Value", and then "Limits.Minimum" is looked up. Example: charting "Gain" with
        /// no explicit name gives null, so no minimum limit is read.
        /// </summary>
        private DataColumn MinimumColumn
        {
            get
            {
                try
                {
                    if (m_minimumLimitColumn != null && m_minimumLimitColumn.Length != 0)
                    {
                        return DataTable.Columns[m_minimumLimitColumn];
                    }

                    DataColumn dc = SelectedColumn;
                    if (dc == null) return null;

                    string columnName = dc.ColumnName;
                    if (columnName == null) columnName = "";
                    if (columnName == c_valueColumnName)
                    {
                        return DataTable.Columns[c_minimumLimitColumnName];
                    }
                }
                catch
                {
                }

                return null;
            }
        }

        /// <summary>
        /// Mirror of MinimumColumn for the maximum limit, with "Limits.Maximum" as the fallback
        /// name.
        /// </summary>
        private DataColumn MaximumColumn
        {
            get
            {
                try
                {
                    if (m_maximumLimitColumn != null && m_maximumLimitColumn.Length != 0)
                    {
                        return DataTable.Columns[m_maximumLimitColumn];
                    }

                    DataColumn dc = SelectedColumn;
                    if (dc == null) return null;

                    string columnName = dc.ColumnName;
                    if (columnName == null) columnName = "";
                    if (columnName == c_valueColumnName)
                    {
                        return DataTable.Columns[c_maximumLimitColumnName];
                    }
                }
                catch
                {
                }

                return null;
            }
        }

		/// <summary>
		/// Called when the UpdateResult event occurs, prior to that actually being raised.
		/// </summary>
		/// <param name="e">Contains important information about the UpdateResult event.</param>
        protected override void OnUpdateResult(UpdateResultEventArgs e)
        {
            // Handles one new or changed row: reads the charted value and its limits from the row
            // and adds them to the running statistics. If there is no chartable column or the cell
            // is not a ResultField, the method returns before reaching the base method.
            DataColumn dc = SelectedColumn;
            if (dc == null) return;

            DataRow dr = DataTable.Rows[e.RowIndex];
            if (dr == null) return;

            ResultField rf = dr[dc] as ResultField;
            if (rf == null) return;

            // Counted before the finiteness test, so NaN or infinite values raise the processed
            // count but not the samples count.
            m_processed++;

            double value = rf.ToDouble();
            // A non-finite value is not added, and that row's limits are not read; the base method
            // still runs.
            if (IsExtreme(value)) 
            {
                base.OnUpdateResult (e);
                return;
            }

            // Limits default to NaN. Average.AddValue ignores NaN, so rows without limits do not
            // pull the averaged limits toward zero.
            double minimumLimit = double.NaN;
            double maximumLimit = double.NaN;
            dc = MinimumColumn;
            DataColumn dc2 = MaximumColumn;
            if (dc != null)
            {
                rf = dr[dc] as ResultField;
                if (rf != null) 
                {
                    minimumLimit = rf.ToDouble();
                }
            }
            if (dc2 != null)
            {
                rf = dr[dc2] as ResultField;
                if (rf != null) 
                {
                    maximumLimit = rf.ToDouble();
                }
            }

            // The limits are averaged across rows, so the displayed limits are those averages
            // rather than the last row's values.
            m_runningStatistics.AddValue(value, minimumLimit, maximumLimit);
            // With c_enoughSamples at 0, the first counted row already moves the state to
            // DataChanged. This also replaces SecondPassProcessing, so UpdateStatisticsFinished
            // ignores a pass that was in flight.
            if (m_processed > c_enoughSamples)
            {
                m_state = State.DataChanged;
            }
            else
            { 
                m_state = State.NotEnoughData;
            }

            // Starts the timer on the first result. A running timer is left alone, so a burst of
            // results does not keep pushing back the next tick.
            if (!m_histoTimer.Enabled) 
            {
                // The interval comes from c_timeSlice; both it and the designer value are 200 ms.
                m_histoTimer.Interval = c_timeSlice;
                m_histoTimer.Enabled = true;
            }

            base.OnUpdateResult (e);
        }

        /// <summary>
        /// Invalidates the histogram, causing a new histogram to be computed.
        /// </summary>
        private void InvalidateHistogram()
        {
            // Only SecondPassProcessing and SecondPassFinished rank above DataStable. Those drop
            // back so the next idle tick runs FinalizeStatistics again; lower states are left
            // unchanged.
            if (m_state > State.DataStable) 
            {
                m_state = State.DataStable;
            }            
        }

        /// <summary>
        /// Sets the title that appears on the top of the histogram given the information available in the DataTable.
        /// </summary>
        private void UpdateTitleCaption()
        {
            if (m_titleLabel == null) return; // Avoid Designer problems
            // While the title is hidden its text is not refreshed.
            if (!m_titleLabel.Visible) return;

            // Without a table a generic title is shown. With a table but no resolvable column, a
            // title with directions is shown.
            DataTable dataTable = DataTable;
            if (dataTable == null)
            {
                m_titleLabel.Text = ResMgr.HistogramTitle;
                return;
            }

            DataColumn dc = SelectedColumn;
            if (dc == null)
            {
                m_titleLabel.Text = ResMgr.HistogramTitleWithDirections;
                return;
            }

            // Example: caption "Gain" on column "Value" gives "Gain  --  Value". An empty caption
            // shows just the column name, and a caption equal to the name shows it once.
            string caption = dc.Caption;
            string columnName = dc.ColumnName;
            if (caption == String.Empty)
            {
                m_titleLabel.Text = columnName;
                return;
            }
            if (caption == columnName)
            {
                m_titleLabel.Text = caption;
                return;
            }
            m_titleLabel.Text = caption + "  --  " + columnName;
        }

        /// <summary>
        /// Updates all the labels on the histogram with the current information.
        /// </summary>
        private void UpdateLabels()
        {
            // Refreshes every value label from the running statistics. Counts use the general
            // format, the other values go through StatsFormat, and NaN or infinite results show
            // the not-available tag. Called by the timer after new data and by StatisticsFormat,
            // OnClearResults and the dialog.
            m_samplesLabel.Text = m_runningStatistics.Samples.ToString("g");
            m_processedLabel.Text = m_processed.ToString("g");

            double mean = m_runningStatistics.Mean;
            if (IsExtreme(mean))
            {
                m_meanLabel.Text = ResMgr.NotAvailableTag;
            }
            else
            {
                m_meanLabel.Text = StatsFormat(mean);
            }
            double dev = m_runningStatistics.StandardDeviation;
            if (IsExtreme(dev))
            {
                m_standardDeviationLabel.Text = ResMgr.NotAvailableTag;
            }
            else
            {
                m_standardDeviationLabel.Text = StatsFormat(dev);
            }
            double normality = m_runningStatistics.Normality;
            if (IsExtreme(normality))
            {
                m_normalityLabel.Text = ResMgr.NotAvailableTag;
            }
            else
            {
                m_normalityLabel.Text = StatsFormat(normality);
            }

            // The limits shown are averages of the limits taken from every row that had a finite
            // value and carried a finite limit.
            double minimumLimit = m_runningStatistics.MinimumLimit;
            if (IsExtreme(minimumLimit))
            {
                m_minimumLabel.Text = ResMgr.NotAvailableTag;
            }
            else
            {
                m_minimumLabel.Text = StatsFormat(minimumLimit);
            }

            double maximumLimit = m_runningStatistics.MaximumLimit;
            if (IsExtreme(maximumLimit))
            {
                m_maximumLabel.Text = ResMgr.NotAvailableTag;
            }
            else
            {
                m_maximumLabel.Text = StatsFormat(maximumLimit);
            }

            // Cpk uses the averaged limits just read, so it is NaN when neither limit column
            // supplied a value.
            double pci = m_runningStatistics.ProcessCapabilityIndex(
                minimumLimit,
                maximumLimit);
            if (IsExtreme(pci))
            {
                m_processCapabilityIndexLabel.Text = ResMgr.NotAvailableTag;
            }
            else
            {
                m_processCapabilityIndexLabel.Text = StatsFormat(pci);
            }

            // Stays not-available until a second pass has set m_barRange.
            if (IsExtreme(m_barRange))
            {
                m_barRangeLabel.Text = ResMgr.NotAvailableTag;
            }
            else
            {
                m_barRangeLabel.Text = StatsFormat(m_barRange);
            }
        }

        /// <summary>
        /// Distribute the labels again given the new values and formatting information.
        /// </summary>
        private void RealignControls()
        {
            // Lays out the whole control in four steps. First the graph and statistics group are
            // placed vertically, depending on the title. Then the horizontal split is set from the
            // widest visible captions and values. Next each piece is shown or hidden. Last come
            // the rows inside the statistics panel. The group is always 24 pixels shorter than the
            // graph.
            int statisticsGroupMinTop = 24;
            
            // The null checks make the method return during construction, before
            // InitializeComponent has created the child controls.
            if (m_titleLabel == null) return;
            if (m_histogramGraph == null) return;
            if (m_statisticsGroup == null) return;
            if (m_realignSuspend) return;

            // The first full run captures the group's designer width as its minimum.
            if (m_statsMinimumWidth == 0)
            {
                m_statsMinimumWidth = m_statisticsGroup.Width;
            }

            // Example: with the title at Top 8 and Bottom 28 and a control height of 300,
            // topWithTitle is 33. The graph height is then 300 − 33 − 8 = 259 and the group height
            // 259 − 24 = 235. Without the title the graph gets 300 − 16 = 284.
            int top = m_titleLabel.Top;
            int topWithTitle = m_titleLabel.Bottom + 5;
            if (TitleVisible)
            {
                m_histogramGraph.Top = topWithTitle;
                m_histogramGraph.Height = this.Height - topWithTitle - top;
                m_statisticsGroup.Top = topWithTitle;
                m_statisticsGroup.Height = this.Height - topWithTitle - top - statisticsGroupMinTop;
            }
            else
            {
                m_histogramGraph.Top = top;
                m_histogramGraph.Height = this.Height - top*2;
                m_statisticsGroup.Top = top;
                m_statisticsGroup.Height = this.Height - top*2 - statisticsGroupMinTop;
            }

            // The left column width is the width of the widest visible caption label; rows that
            // are hidden do not count.
            int leftWidth = 0;
            leftWidth = FindWidestVisible(m_meanTextLabel, leftWidth, MeanVisible);
            leftWidth = FindWidestVisible(m_standardDeviationTextLabel, leftWidth, StandardDeviationVisible);
            leftWidth = FindWidestVisible(m_processCapabilityIndexTextLabel, leftWidth, CpkVisible);
            leftWidth = FindWidestVisible(m_normalityTextLabel, leftWidth, NormalityVisible);
            leftWidth = FindWidestVisible(m_minimumTextLabel, leftWidth, MinimumLimitVisible);
            leftWidth = FindWidestVisible(m_maximumTextLabel, leftWidth, MaximumLimitVisible);
            leftWidth = FindWidestVisible(m_barRangeTextLabel, leftWidth, BarRangeVisible);
            leftWidth = FindWidestVisible(m_maxCountTextLabel, leftWidth, MaximumCountVisible);
            leftWidth = FindWidestVisible(m_samplesTextLabel, leftWidth, SamplesVisible);
            leftWidth = FindWidestVisible(m_processedTextLabel, leftWidth, ProgressVisible);

            int rightWidth = 0;
            rightWidth = FindWidestVisible(m_meanLabel, rightWidth, MeanVisible);
            rightWidth = FindWidestVisible(m_standardDeviationLabel, rightWidth, StandardDeviationVisible);
            rightWidth = FindWidestVisible(m_processCapabilityIndexLabel, rightWidth, CpkVisible);
            rightWidth = FindWidestVisible(m_normalityLabel, rightWidth, NormalityVisible);
            rightWidth = FindWidestVisible(m_minimumLabel, rightWidth, MinimumLimitVisible);
            rightWidth = FindWidestVisible(m_maximumLabel, rightWidth, MaximumLimitVisible);
            rightWidth = FindWidestVisible(m_barRangeLabel, rightWidth, BarRangeVisible);
            rightWidth = FindWidestVisible(m_maxCountLabel, rightWidth, MaximumCountVisible);
            rightWidth = FindWidestVisible(m_samplesLabel, rightWidth, SamplesVisible);
            rightWidth = FindWidestVisible(m_processedLabel, rightWidth, ProgressVisible);

            // The graph's designer left offset is reused as the margin on both sides.
            int innerBorder = m_histogramGraph.Left;
            int calculatedWidth = this.Width - innerBorder*2;
            int labelSpacing = 15;

            // Example: control width 500 with margin 8 gives 484 available. Captions 90 wide and
            // values 70 wide give 90 + 70 + 15 = 175, which is kept between the captured minimum
            // and 484. The graph then gets 484 − 175 = 309, and the group starts at its right
            // edge, 317, with width 500 − 317 − 8 = 175.
            int fullWidth = leftWidth + rightWidth + labelSpacing;
            if (fullWidth < m_statsMinimumWidth) fullWidth = m_statsMinimumWidth;
            if (fullWidth > calculatedWidth) fullWidth = calculatedWidth;
          
            if (StatisticsVisible) 
            {
                m_histogramGraph.Width = calculatedWidth - fullWidth;
            }
            else 
            {
                m_histogramGraph.Width = calculatedWidth;
            }
            // When the graph is hidden, the group starts where the graph would and stretches to
            // the right margin.
            if (GraphVisible) 
            {
                m_statisticsGroup.Left = m_histogramGraph.Right;
            }
            else
            {
                m_statisticsGroup.Left = m_histogramGraph.Left;
            }
            m_statisticsGroup.Width = this.Width - m_statisticsGroup.Left - innerBorder;

            // Visibility is applied after the sizes, for the title, graph and group, and the axis
            // and outline flags are passed on to the graph.
            m_titleLabel.Visible = TitleVisible;
            m_histogramGraph.Visible = GraphVisible;
            m_statisticsGroup.Visible = StatisticsVisible;
            m_histogramGraph.XAxisVisible = XAxisVisible;
            m_histogramGraph.YAxisVisible = YAxisVisible;
            m_histogramGraph.BarOutlineVisible = BarOutlineVisible;
            
            // The panel sits 3 pixels inside the group and one caption height down. Its height is
            // provisional and is replaced at the end from the position of the last row.
            m_statisticsPanel.Left   = m_statisticsGroup.ClientRectangle.Left + 3;
            m_statisticsPanel.Top    = m_meanTextLabel.Height;
            m_statisticsPanel.Width  = m_statisticsGroup.ClientRectangle.Width  - 6;
            m_statisticsPanel.Height = m_statisticsGroup.Height - m_statisticsPanel.Top*2;

            // Rows start from the mean label's designer Top and all share its height.
            top = m_meanLabel.Top;
            int height = m_meanLabel.Height;
            // 15 / 4 is integer division, so the left margin is 3 pixels.
            int leftColumnLeft  = labelSpacing / 4;
            int leftColumnWidth = leftWidth;
            int rightColumnLeft  = leftColumnLeft + leftColumnWidth;
            int rightColumnWidth = m_statisticsPanel.Width - rightColumnLeft - labelSpacing / 4;

            // These flags record which of the three row groups (statistics; limits and bar range;
            // counts) already has a visible row. They decide where the half-row gaps go.
            bool statsAlready     = false;
            bool limitsAlready    = false;
            bool underLineAlready = false;

            m_meanTextLabel.Visible = MeanVisible;
            m_meanLabel.Visible     = MeanVisible;
            if (MeanVisible) 
            {
                top = Align(m_meanTextLabel, m_meanLabel,
                    top, height,
                    leftColumnLeft, leftColumnWidth, rightColumnLeft);
                statsAlready = true;
            }

            m_standardDeviationTextLabel.Visible = StandardDeviationVisible;
            m_standardDeviationLabel.Visible     = StandardDeviationVisible;
            if (StandardDeviationVisible) 
            {
                top = Align(m_standardDeviationTextLabel, m_standardDeviationLabel,
                    top, height,
                    leftColumnLeft, leftColumnWidth, rightColumnLeft);
                statsAlready = true;
            }

            m_processCapabilityIndexTextLabel.Visible = CpkVisible;
            m_processCapabilityIndexLabel.Visible     = CpkVisible;
            if (CpkVisible) 
            {
                top = Align(m_processCapabilityIndexTextLabel, m_processCapabilityIndexLabel,
                    top, height,
                    leftColumnLeft, leftColumnWidth, rightColumnLeft);
                statsAlready = true;
            }

            m_normalityTextLabel.Visible = NormalityVisible;
            m_normalityLabel.Visible     = NormalityVisible;
            if (NormalityVisible) 
            {
                top = Align(m_normalityTextLabel, m_normalityLabel,
                    top, height,
                    leftColumnLeft, leftColumnWidth, rightColumnLeft);
                statsAlready = true;
            }

            m_minimumTextLabel.Visible = MinimumLimitVisible;
            m_minimumLabel.Visible     = MinimumLimitVisible;
            if (MinimumLimitVisible) 
            {
                // A half-row gap separates the first visible limit-group row from any statistics
                // above it. limitsAlready stops later limit rows from adding another gap.
                if (statsAlready && !limitsAlready) top += height/2;

                top = Align(m_minimumTextLabel, m_minimumLabel,
                    top, height,
                    leftColumnLeft, leftColumnWidth, rightColumnLeft);
                limitsAlready = true;
            }
            
            m_maximumTextLabel.Visible = MaximumLimitVisible;
            m_maximumLabel.Visible     = MaximumLimitVisible;
            if (MaximumLimitVisible) 
            {
                if (statsAlready && !limitsAlready) top += height/2;

                top = Align(m_maximumTextLabel, m_maximumLabel,
                    top, height,
                    leftColumnLeft, leftColumnWidth, rightColumnLeft);
                limitsAlready = true;
            }
                        
            m_barRangeTextLabel.Visible = BarRangeVisible;
            m_barRangeLabel.Visible     = BarRangeVisible;
            if (BarRangeVisible) 
            {
                if (statsAlready && !limitsAlready) top += height/2;

                top = Align(m_barRangeTextLabel, m_barRangeLabel,
                    top, height,
                    leftColumnLeft, leftColumnWidth, rightColumnLeft);
                limitsAlready = true;
            }
            
            m_maxCountTextLabel.Visible = MaximumCountVisible;
            m_maxCountLabel.Visible     = MaximumCountVisible;
            if (MaximumCountVisible) 
            {
                // The count group gets one half-row gap before its first visible row when either
                // earlier group has rows.
                if (statsAlready || limitsAlready) 
                {
                    if (!underLineAlready) 
                    {
                        top += height/2;
                    }
                }

                top = Align(m_maxCountTextLabel, m_maxCountLabel,
                    top, height,
                    leftColumnLeft, leftColumnWidth, rightColumnLeft);
                underLineAlready = true;
            }
            
            m_samplesTextLabel.Visible = SamplesVisible;
            m_samplesLabel.Visible     = SamplesVisible;
            if (SamplesVisible) 
            {
                if (statsAlready || limitsAlready) 
                {
                    if (!underLineAlready) 
                    {
                        top += height/2;
                    }
                }
                m_samplesTextLabel.Visible = true;
                top = Align(m_samplesTextLabel, m_samplesLabel,
                    top, height,
                    leftColumnLeft, leftColumnWidth, rightColumnLeft);
                underLineAlready = true;
            }

            m_processedTextLabel.Visible = ProgressVisible;
            m_processedLabel.Visible     = ProgressVisible;
            if (ProgressVisible) 
            {
                if (statsAlready || limitsAlready) 
                {
                    if (!underLineAlready) 
                    {
                        top += height/2;
                    }
                }

                top = Align(m_processedTextLabel, m_processedLabel,
                    top, height,
                    leftColumnLeft, leftColumnWidth, rightColumnLeft);
                underLineAlready = true;
            }

            // top already points past the last row plus 2 pixels, so adding one more height leaves
            // a blank row's worth at the bottom. Example: last row at 50 with height 13 gives top
            // 65 and a panel height of 78.
            m_statisticsPanel.Height = top + height;
            m_statisticsPanel.Width  = rightColumnLeft + rightColumnWidth + 1;
        }

		/// <summary>
		/// Searches for a label that should be positioned in the column on the right.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="maxWidth"></param>
		/// <param name="visible"></param>
		/// <returns></returns>
        private int FindWidestVisible(Control control, int maxWidth, bool visible)
        {
            // Returns the larger of maxWidth and the control's width, ignoring hidden rows.
            // Chaining the calls gives the widest visible label in a column, or 0 when none is
            // visible.
            if(!visible) return maxWidth;
            if (control.Width > maxWidth) maxWidth = control.Width;
            return maxWidth;
        }

		/// <summary>
		/// Align the label on the left to the left and right edges of the column and
		/// the value on the right appropriately.
		/// </summary>
		/// <param name="label"></param>
		/// <param name="value"></param>
		/// <param name="top"></param>
		/// <param name="height"></param>
		/// <param name="leftColumnLeft"></param>
		/// <param name="leftColumnWidth"></param>
		/// <param name="rightColumnLeft"></param>
		/// <returns></returns>
        private int Align(Control label, Control value, int top, int height,
            int leftColumnLeft, int leftColumnWidth, int rightColumnLeft)
        {
            // Right-aligns the caption so its right edge is at leftColumnLeft + leftColumnWidth,
            // and puts the value at rightColumnLeft. It returns the next row's top with a 2-pixel
            // gap; example: top 20 and height 13 give 35.
            label.Top = top;
            label.Left = leftColumnLeft + leftColumnWidth - label.Width;
            label.Height = height;
            value.Top = top;
            value.Left = rightColumnLeft;
            value.Height = height;

            return top + height + 2;
        }

        /// <summary>
        /// A single pass calculation is not as accurate as a multiple-pass approach.
        /// When the program is idle, start this extra pass.
        /// </summary>
        private void FinalizeStatistics()
        {
            // Runs only from DataStable. Switching to SecondPassProcessing first keeps the next
            // tick from starting another pass.
            if (m_state != State.DataStable) return;

            m_state = State.SecondPassProcessing;
            // Any previous pass is told to stop and is dropped, so its late callback is ignored.
            if (m_secondPassStatistics != null)
            {
                m_secondPassStatistics.Abort();
                m_secondPassStatistics.Clear();
            }
            m_secondPassStatistics = null;
            
            DataTable dataTable = DataTable;
            DataColumn dc = SelectedColumn;
            // Clears the graph and resets the bar-range and maximum-count labels to not-available
            // while the new pass runs.
            m_histogramGraph.Clear();
            UpdateTitleCaption();
            m_maxCountLabel.Text = ResMgr.NotAvailableTag;
            m_barRange = double.NaN;
            m_barRangeLabel.Text = ResMgr.NotAvailableTag;

            // A snapshot of the running statistics is handed to the pass. Results arriving later
            // set DataChanged, and the pass's result is then discarded.
            double mean = m_runningStatistics.Mean;
            double deviation = m_runningStatistics.StandardDeviation;
            double normality = m_runningStatistics.Normality;
            double minimumLimit = m_runningStatistics.MinimumLimit;
            double maximumLimit = m_runningStatistics.MaximumLimit;
            double processCapabilityIndex = m_runningStatistics.ProcessCapabilityIndex(minimumLimit, maximumLimit);
            // Without a finite mean and deviation no pass starts; one sample, for instance, gives
            // a NaN deviation. The state stays SecondPassProcessing, so later ticks do nothing
            // until new data, InvalidateHistogram or the dialog changes it.
            if (IsExtreme(mean)) return;
            if (IsExtreme(deviation)) return;

            // With c_bucketSizeFactor at 1.0, each bar is one standard deviation wide.
            double bucketRange = deviation / c_bucketSizeFactor;
            // Widening applies only when both limits are finite. Example: mean 10, limits 4 and
            // 13, deviation 1. The farther limit is 6 away, so 6 × 2.1 / (11 − 2) = 1.4 replaces
            // 1.0. Eleven bars of 1.4 centred on the mean span 7.7 on each side, covering both
            // limits.
            if (m_scaleToLimits && !IsExtreme(minimumLimit) && !IsExtreme(maximumLimit)) 
            {
                double range = maximumLimit - mean;
                if (mean - minimumLimit > range) 
                {
                    range = mean - minimumLimit;
                }

                double scaledBucketRange = (range * 2.1) / (c_numberOfBuckets - 2);
                if (bucketRange < scaledBucketRange)
                {
                    bucketRange = scaledBucketRange;
                }
            }

            if (m_state != State.SecondPassProcessing) return;
            // Constructing the object starts its background thread at once, at this control's
            // Priority. The control itself is passed as the ISynchronizeInvoke, so the completion
            // delegate runs on the UI thread.
            m_secondPassStatistics = new SecondPassStatistics(
                mean, minimumLimit, maximumLimit, deviation, normality, processCapabilityIndex, 
                bucketRange,
                c_numberOfBuckets,
                dataTable, dc,
                this.Priority,
                this,
                this.UpdateStatisticsFinished);                
        }

        /// <summary>
        /// This delegate is for notification of the secondPassStatisitic being done.
        /// </summary>
        private delegate void UpdateStatisticsFinishedDelegate(SecondPassStatistics secondPassStatistics);

        /// <summary>
        /// Called to transfer the finalized statistics to the display labels.
        /// </summary>
        private void UpdateStatisticsFinished(SecondPassStatistics secondPassStatistics)
        {
            // Runs on the UI thread, called through Invoke by the worker once it has read every
            // row. It copies the pass's figures into the labels and gives the graph its bars.
            try
            {
                // A pass that was replaced or dropped no longer matches the current reference and
                // is ignored. So is a pass overtaken by new data, where the state is no longer
                // SecondPassProcessing.
                if (secondPassStatistics != m_secondPassStatistics) return;
                if (m_state != State.SecondPassProcessing) return;

                double maximumLimit = double.NaN;
                double minimumLimit = double.NaN;
                // Limits reach the graph only when limit lines are on; otherwise NaN is passed.
                if (m_limitLinesVisible)
                {
                    maximumLimit = secondPassStatistics.MaximumLimit;
                    minimumLimit = secondPassStatistics.MinimumLimit;
                }
                long maxCount = secondPassStatistics.MaxSingleBucketCount;
                m_maxCountLabel.Text = maxCount.ToString("g");
                // The deviation is the first-pass value the pass was built with, written again
                // here in the current format.
                double dev = secondPassStatistics.StandardDeviation;
                m_standardDeviationLabel.Text = StatsFormat(dev);
                double pci;
                if (m_processCapabilityIndexVisible) 
                {
                    pci = secondPassStatistics.ProcessCapabilityIndex;
                    if (IsExtreme(pci))
                    {
                        m_processCapabilityIndexLabel.Text = ResMgr.NotAvailableTag;
                    }
                    else
                    {
                        m_processCapabilityIndexLabel.Text = StatsFormat(pci);
                    }
                }

                double normality;
                if (m_normalityVisible) 
                {
                    normality = secondPassStatistics.Normality;
                    if (IsExtreme(normality))
                    {
                        m_normalityLabel.Text = ResMgr.NotAvailableTag;
                    }
                    else
                    {
                        m_normalityLabel.Text = StatsFormat(normality);
                    }
                }

                // A zero or negative bucket width is replaced with 1 before it is shown and passed
                // to the graph.
                m_barRange = secondPassStatistics.BucketRange;
                if (m_barRange <= 0) 
                {
                    m_barRange = 1; // Can never be zero!
                }
                m_barRangeLabel.Text = StatsFormat(m_barRange);

                // The bars are centred on the mean; the same value is passed as both mean and
                // midpoint.
                double midpoint = secondPassStatistics.Mean;
                double mean = midpoint;
                int[] bucketCounts = secondPassStatistics.BucketCounts;
                m_histogramGraph.UpdateHistogram(
                    mean, minimumLimit, maximumLimit, midpoint, dev,
                    bucketCounts, m_barRange);
                // Realigns because label texts, and with them label widths, may have changed.
                this.RealignControls();
                if (m_state == State.SecondPassProcessing)
                {
                    m_state = State.SecondPassFinished;
                }
            }
            catch (System.Threading.ThreadStateException)
            {
            }
        }

        /// <summary>
        /// Get the formatted string out of a double.
        /// </summary>
        /// <param name="value">The number to format</param>
        /// <returns>The formatted string.</returns>
        private string StatsFormat(double value)
        {
            // Builds a composite format such as "{0:" + m_statsFormat + "}" and formats with
            // EngineeringFormatter.Default as the provider. If the specifier makes String.Format
            // throw, the error tag is shown instead.
            string formatted;
            try
            {
                formatted = String.Format(EngineeringFormatter.Default, "{0:" + m_statsFormat + "}", value);
            }
            catch
            {
                formatted = ResMgr.FormatErrorTag;
            }

            return formatted;
        }

		/// <summary>
		/// Called when the timer ticks. We should figure out what needs to be done then.
		/// </summary>
        private void HistoTimer_Tick(object sender, EventArgs e)
        {
            // A two-step cycle, at most one step per tick. The first tick after new data refreshes
            // the labels and marks the data stable. A later tick starts the second pass, if the
            // control reports Idle and no new data has arrived in between.
            if (m_state == State.DataChanged) 
            {
                UpdateLabels();
                m_state = State.DataStable;
                return;
            }
            if (m_state == State.DataStable && Idle)
            {
                FinalizeStatistics();
                return;
            }
        }

		/// <summary>
		/// Called when the control is resized.
		/// </summary>
		/// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The layout depends on the control's size, so every resize reflows it.
            RealignControls();
        }

		/// <summary>
		/// Called when the control is loaded.
		/// </summary>
		/// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs the first layout once the control is loaded and its real size is known.
            RealignControls();
        }

		/// <summary>
		/// Checks whether a value is extreme such as NaN or Infinity.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
        private bool IsExtreme(double value)
        {
            // NaN and both infinities count as extreme; every statistic is checked this way before
            // it is displayed or used further.
            if (double.IsNaN(value)) return true;
            if (double.IsInfinity(value)) return true;
            return false;
        }

		/// <summary>
		/// This class keeps track of the average of a series of numbers while keeping the number of samples and the sum.
		/// </summary>
        internal class Average
        {
            /// <summary>
            /// Two estimates are kept side by side: an incrementally updated mean and a plain
            /// running sum. Mean prefers the sum.
            /// </summary>
            internal double m_mean;
            internal double m_sum;
            internal int m_samples;

            /// <summary>
            /// Constructor.
            /// </summary>
            public Average()
            {
                // Starts at zero samples with mean and sum 0.
                Clear();
            }

            /// <summary>
            /// Empties the statistics.
            /// </summary>
            public void Clear()
            {
                m_mean = 0;
                m_sum = 0;
                m_samples = 0;
            }

            /// <summary>
            /// Marks certain statistics as not valid.  This usually happens when we lose
            /// the precision after an arithmetic operation.
            /// </summary>
            public void Invalidate()
            {
                // Once invalidated, the mean is NaN and AddValue ignores every later value, so the
                // sample count stops growing too. Only Clear undoes this.
                m_mean = double.NaN;
                m_sum = double.NaN;
            }

            /// <summary>
            /// Updates the average to include the new value.
            /// </summary>
            /// <param name="value"></param>
            public void AddValue(double value)
            {
                // Non-finite inputs are dropped without being counted.
                if (IsExtreme(value)) return;
                if (IsExtreme(m_mean)) return;

                // Example: after values 2 and 4, m_mean goes 0 × (0/1) + 2/1 = 2, then 2 × (1/2) +
                // 4/2 = 3; m_sum is 6 and m_samples is 2.
                double oldSamples = m_samples;
                double newSamples = m_samples + 1;
                m_mean = m_mean * (oldSamples / newSamples) + value / newSamples;
                if (!IsExtreme(m_sum)) 
                {
                    try 
                    {
                        m_sum += value;
                    }
                    catch
                    {
                        m_sum = Double.NaN;
                    }
                }
                m_samples++;
            }

            /// <summary>
            /// Gets the average in the highest possible precision.
            /// </summary>
            public double Mean
            {
                get
                {
                    // Sum divided by the count. With zero samples, 0/0 gives NaN, and an
                    // invalidated sum also gives NaN. For the example above the result is 6 / 2 =
                    // 3.
                    try
                    {
                        return m_sum / m_samples;
                    }
                    catch
                    {
                        return m_mean;
                    }
                }
            }

            /// <summary>
            /// Gets the number of samples.
            /// </summary>
            public int Samples
            {
                get
                {
                    return m_samples;
                }
            }

            /// <summary>
            /// Gets the sum of all the points in the graph.
            /// </summary>
            public double Sum
            {
                get
                {
                    // NaN once invalidated; SinglePassStatistics checks this before using the sum.
                    return m_sum;
                }
            }

            /// <summary>
            /// Checks if a value is extreme such as NaN or Infinity.
            /// </summary>
            /// <param name="value">The value to check.</param>
            /// <returns>True if extreme.</returns>
            private bool IsExtreme(double value)
            {
                if (double.IsNaN(value)) return true;
                if (double.IsInfinity(value)) return true;
                return false;
            }
        }

		/// <summary>
		/// This class gathers statistics in one pass only, while the results arrive.
        /// It is less precise than the second pass, but is available during the test run.
		/// </summary>
        private class SinglePassStatistics
        {
            /// <summary>
            /// The sums of these four averages (value, square, cube, fourth power) feed the
            /// standard deviation and the single-pass normality.
            /// </summary>
            private Average m_values;           // V_n=V_{n-1}[(n-1)/n]+V/n
            private Average m_squares;          // S_n=S_{n-1}[(n-1)/n]+SV/n
            private Average m_cubes;            // C_n=C_{n-1}[(n-1)/n]+CV/n
            private Average m_quads;            // Q_n=Q_{n-1}[(n-1)/n]+QV/n
            /// <summary>
            /// Averages of the per-row limits. Rows without a finite limit are skipped by
            /// Average.AddValue.
            /// </summary>
            private Average m_minimumLimit;
            private Average m_maximumLimit;

            /// <summary>
            /// The extremes start at the opposite sentinels, so the first value replaces both.
            /// </summary>
            private double m_maximum;
            private double m_minimum;

            /// <summary>
            /// Constructor.
            /// </summary>
            public SinglePassStatistics()
            {
                // Six averages created once and reused through Clear.
                m_values = new Average();
                m_squares = new Average();
                m_cubes = new Average();
                m_quads = new Average();
                m_minimumLimit = new Average();
                m_maximumLimit = new Average();
                Clear();
            }

            /// <summary>
            /// Clears all the statistics and resets them to their default values.
            /// </summary>
            public void Clear()
            {
                m_values.Clear();
                m_squares.Clear();
                m_cubes.Clear();
                m_quads.Clear();
                m_minimumLimit.Clear();
                m_maximumLimit.Clear();
                // Sentinels chosen so any finite value is both larger than m_maximum and smaller
                // than m_minimum.
                m_maximum = double.MinValue;
                m_minimum = double.MaxValue;
            }

		    /// <summary>
		    /// Used to add a single result to the statistics.
		    /// </summary>
		    /// <param name="value"></param>
		    /// <param name="minimumLimit"></param>
		    /// <param name="maximumLimit"></param>
            public void AddValue(double value, double minimumLimit, double maximumLimit)
            {
                // Non-finite values are ignored entirely. The limits are passed on even when NaN,
                // and the limit averages drop them.
                if (IsExtreme(value)) return;

                if (value > m_maximum) m_maximum = value;
                if (value < m_minimum) m_minimum = value;
                
                m_values.AddValue(value);
                m_minimumLimit.AddValue(minimumLimit);
                m_maximumLimit.AddValue(maximumLimit);
                
                // Each power is built from the one before: x² first, then x³ = x·x², then x⁴ =
                // (x²)². If x² overflows to infinity (for example x = 1e200), the squares average
                // skips that value while cubes and quads are invalidated, and they stay invalid
                // until Clear.
                double s = double.NaN;
                try
                {
                    s = value * value;
                    m_squares.AddValue(s); 
                }
                catch
                {
                    m_squares.Invalidate();
                    s = double.NaN;                    
                }

                double c = double.NaN;
                if (IsExtreme(s)) 
                {
                    m_cubes.Invalidate();
                }
                else
                {
                    try
                    {
                        c = value * s;
                        m_cubes.AddValue(c);       
                    }
                    catch
                    {
                        m_cubes.Invalidate();
                        c = double.NaN;
                    }
                }
                // If x³ failed, x⁴ is not attempted.
                if (IsExtreme(c))
                {
                    m_quads.Invalidate();
                    return;
                }

                try
                {
                    // x⁴ can also overflow to infinity; Average.AddValue then drops it without
                    // invalidating the quads.
                    m_quads.AddValue(s*s);
                }
                catch
                {
                    m_quads.Invalidate();
                }
            }

        	/// <summary>
            /// Gets the mean of the histogram in the highest precision possible.
        	/// </summary>
            public double Mean
            {
                get
                {
                    return m_values.Mean;
                }
            }

        	/// <summary>
            /// Gets the standard deviation of the histogram in a highest precision possible.
        	/// </summary>
            public double StandardDeviation
            {
                get
                {
                    // Zero samples gives NaN. One sample gives 0/0 below, which is NaN as well.
                    if (m_values.Samples == 0) return double.NaN;

                    // Improved method:
                    // http://mathworld.wolfram.com/StandardDeviation.html
                    // SD  = sqrt{[n*sum(x_i^2)-(sum(x_i))^2]/[n(n-1)]}
                    //     = sqrt{[sum(x_i^2)/n-mean^2]*[n/(n-1)]}
                    //     = sqrt{n*sum(x_i^2)-(sum(x_i))^2/[n(n-1)]}

                    double n = m_values.Samples;
                    // Example: values 2 and 4 give n = 2, Σx = 6 and Σx² = 20, so |2·20 − 36| /
                    // (2·1) = 2 and the deviation is √2 ≈ 1.414. Abs keeps rounding errors from
                    // producing the square root of a small negative number.
                    double x = m_values.Sum;
                    double xx = m_squares.Sum;
                    if (!IsExtreme(x) && !IsExtreme(xx))
                    {
                        try
                        {
                            return System.Math.Sqrt( System.Math.Abs(n * xx - (x * x)) / (n * (n - 1)) );
                        }
                        catch
                        {
                        }
                    }
                    
                    // Old method:
                    // http://mathworld.wolfram.com/StandardDeviation.html
                    // SD  = sqrt{[n*sum(x_i^2)-(sum(x_i))^2]/[n(n-1)]}
                    //     = sqrt{[sum(x_i^2)/n-mean^2]*[n/(n-1)]}
                    //     = sqrt{n*sum(x_i^2)-(sum(x_i))^2/[n(n-1)]}
                    double mean = m_values.Mean;
                    // Used when either sum has overflowed or been invalidated. This path works
                    // from the mean of the squares and the mean instead.
                    double meanSq = m_squares.Mean;
                    if (!IsExtreme(m_squares.Mean) && !IsExtreme(mean))
                    {
                        try
                        {
                            return System.Math.Sqrt( System.Math.Abs(meanSq - mean*mean) * (n / (n - 1)) );
                        }
                        catch
                        {
                        }
                    }
                    return double.NaN;
                }
            }

        	/// <summary>
        	/// Gets the process capability index of the histogram statistically.
        	/// </summary>
		    /// <param name="minimumLimit">The minimum limit value.</param>
		    /// <param name="maximumLimit">The maximum limit value.</param>
        	/// <returns></returns>
            public double ProcessCapabilityIndex(double minimumLimit, double maximumLimit)
            {
                // Cpk from the running mean and deviation. It is NaN when either is unusable or
                // the deviation is not positive.
                double mean = Mean;
                if (IsExtreme(mean)) return double.NaN;
                double deviation = StandardDeviation;
                if (IsExtreme(deviation)) return double.NaN;
                if (deviation <= 0) return double.NaN;

                try
                {
                    double max = 0;
                    double min = double.NaN;
                    // Example: mean 10, deviation 1, limits 4 and 13. The upper side is (13 −
                    // 10)/3 = 1.0 and the lower side (10 − 4)/3 = 2.0; the smaller, 1.0, is
                    // returned. With one finite limit, that side alone is returned; with none, the
                    // result is NaN.
                    if (!IsExtreme(minimumLimit) && !IsExtreme(maximumLimit))
                    {
                        max = (maximumLimit - mean) / (deviation * 3);
                        min = (mean-minimumLimit)/(deviation * 3);
                        if (min > max) min = max;
                        return min;
                    }
                    else if (IsExtreme(minimumLimit) && !IsExtreme(maximumLimit))
                    {
                        return (maximumLimit - mean) / (deviation * 3);
                    }
                    else if (!IsExtreme(minimumLimit) && IsExtreme(maximumLimit))
                    {
                        return (mean-minimumLimit)/(deviation * 3);
                    }
                }
                catch
                {
                }
                return double.NaN;
            }

		    /// <summary>
		    /// Gets the producability of the histogram in a statistically method.
		    /// </summary>
		    /// <param name="minimumLimit">The minimum limit.</param>
		    /// <param name="maximumLimit">The maximum limit.</param>
		    /// <returns>The producability.</returns>
            public double Producability(double minimumLimit, double maximumLimit)
            {
                // Converts each limit to its distance from the mean in tenths of a standard
                // deviation, truncated toward zero and clamped to −40..40. Those counts are looked
                // up in Normal, and counts above zero are mirrored as 100 − Normal(−count). With
                // both limits the difference of the two lookups is returned.
                double mean = Mean;
                if (IsExtreme(mean)) return double.NaN;
                double deviation = StandardDeviation;
                if (IsExtreme(deviation)) return double.NaN;
                if (deviation <= 0) return double.NaN;

                try
                {
                    int lowcount = 0;
                    int highcount = 0;
                    double lowsd = 0;
                    double highsd = 0;
                    double temp = 0;
                    if (!IsExtreme(minimumLimit) && !IsExtreme(maximumLimit))
                    {
                        // Example: mean 10, deviation 1, limits 8.05 and 12.05 give counts −19 and
                        // 20. lowsd = Normal(−19) = 2.9 and highsd = 100 − Normal(−20) = 97.7, so
                        // the result is 97.7 − 2.9 = 94.8.
                        temp = (minimumLimit - mean) / deviation / 0.1;
                        if (temp < -40)
                        {
                            lowcount = -40;
                        }
                        else if (temp > 40)
                        {
                            lowcount = 40;
                        }
                        else
                        {
                            lowcount = (int)temp;
                        }
                        temp = (maximumLimit - mean) / deviation / 0.1;
                        if (temp < -40)
                        {
                            highcount = -40;
                        }
                        else if (temp > 40)
                        {
                            highcount = 40;
                        }
                        else
                        {
                            highcount = (int)temp;
                        }
                        if (lowcount <= 0)
                        {
                            lowsd = Normal(lowcount);
                        }
                        else
                        {
                            lowsd = 100 - Normal(-lowcount);
                        }
                        if (highcount <= 0)
                        {
                            highsd = Normal(highcount);
                        }
                        else
                        {
                            highsd = 100 - Normal(-highcount);
                        }
                        return highsd - lowsd;
                    }
                    else if (IsExtreme(minimumLimit)&&!IsExtreme(maximumLimit)) 
                    {
                        // With only the maximum limit, the single lookup for that limit is
                        // returned.
                        temp = (maximumLimit - mean) / deviation / 0.1;
                        if (temp < -40)
                        {
                            highcount = -40;
                        }
                        else if (temp > 40)
                        {
                            highcount = 40;
                        }
                        else
                        {
                            highcount = (int)temp;
                        }
                        if (highcount <= 0)
                        {
                            highsd = Normal(highcount);
                            return highsd;
                        }
                        else
                        {
                            highsd = Normal(-highcount);
                            return 100 - highsd;
                        }
                    }
                    else if (!IsExtreme(minimumLimit) && IsExtreme(maximumLimit)) 
                    {
                        // With only the minimum limit the lookup is mirrored: 100 − Normal(count)
                        // for counts at or below zero, and Normal(−count) for counts above.
                        temp = (minimumLimit - mean) / deviation / 0.1;
                        if (temp < -40)
                        {
                            lowcount = -40;
                        }
                        else if (temp > 40)
                        {
                            lowcount = 40;
                        }
                        else
                        {
                            lowcount = (int)temp;
                        }
                        if (lowcount <= 0)
                        {
                            lowsd = Normal(lowcount);
                            return 100 - lowsd;
                        }
                        else
                        {
                            lowsd = Normal(-lowcount);
                            return lowsd;
                        }
                    }
                }
                catch
                {
                }
                return double.NaN;
            }

        	/// <summary>
        	/// Gets the normality of the histogram statistically.
        	/// </summary>
        	/// <returns></returns>
            public double Normality
            {
                get
                {
                    // Needs at least one sample, finite sums of the first four powers, a finite
                    // non-zero mean and a finite deviation; otherwise the result is NaN.
                    double samples = m_values.Samples;
                    if (samples == 0) return double.NaN;

                    double x = m_values.Sum;
                    if (IsExtreme(x)) return double.NaN;
                    double xx = m_squares.Sum;
                    if (IsExtreme(xx)) return double.NaN;
                    double xxx = m_cubes.Sum;
                    if (IsExtreme(xxx)) return double.NaN;
                    double xxxx = m_quads.Sum;
                    if (IsExtreme(xxxx)) return double.NaN;
                    double mean = Mean;
                    if (IsExtreme(mean)) return double.NaN;
                    if (mean == 0) return double.NaN;

                    double sd = StandardDeviation;
                    if (IsExtreme(sd)) return double.NaN;
                    
                    try
                    {
                        // temp is n·Σx² − (Σx)². A zero or negative value, as when all values are
                        // equal, returns NaN before anything is divided by it.
                        double temp = samples * xx - System.Math.Pow(x, 2.0);
                        if (temp <= 0) return double.NaN;
                        // Skewness = (n²Σx³ − 3nΣxΣx² + 2(Σx)³) / temp^1.5, all taken from the raw
                        // power sums.
                        double skewness = System.Math.Pow(samples, 2.0) * xxx;
                        skewness -= 3.0 * samples * x * xx;
                        skewness += 2.0 * System.Math.Pow(x, 3);
                        skewness /= System.Math.Pow(temp, 1.5);
                        // The kurtosis numerator is n³Σx⁴ − 4n²ΣxΣx³ + 6n(Σx)²Σx² − 3(Σx)⁴. A
                        // non-positive value returns NaN, because its logarithm is taken below.
                        double kurtosis = System.Math.Pow(samples, 3.0) * xxxx;
                        kurtosis -= System.Math.Pow(samples, 2.0) * 4.0 * x * xxx;
                        kurtosis += samples * 6.0 * System.Math.Pow(x, 2.0) * xx;
                        kurtosis -= System.Math.Pow(x, 4.0) * 3.0;
                        if (kurtosis <= 0) return double.NaN;
                        kurtosis /= System.Math.Pow(temp, 2);
                        // The skewness and the log of the kurtosis are each scaled by terms in the
                        // sample count, squared and summed. The sum is divided by the constant
                        // 4.605.
                        double a = System.Math.Sqrt(samples) * skewness / System.Math.Sqrt(6);
                        double w = System.Math.Log(3) + System.Math.Log(samples) / 2 - System.Math.Log(3 + samples) / 2;
                        double d = System.Math.Sqrt(System.Math.Log(3 + samples) - (System.Math. Log(samples)));
                        if (d == 0) return double.NaN;
                        double delta = (System.Math.Log(kurtosis) - w) / d;
                        double df = a * a + delta * delta;
                        return df / 4.605;
                    }
                    catch
                    {
                    }
                    return double.NaN;
                }
            }

            /// <summary>
            /// Gets the samples in the histogram.
            /// </summary>
            public int Samples
            {
                get
                {
                    // Counts only finite values accepted by the value average.
                    return m_values.Samples;
                }
            }

            /// <summary>
            /// The minimum value seen.
            /// </summary>
            public double Minimum
            {
                get
                {
                    // Reports NaN rather than the sentinel while there are no samples.
                    if (Samples == 0) return double.NaN;
                    return m_minimum;
                }
            }

            /// <summary>
            /// The maximum value seen.
            /// </summary>
            public double Maximum
            {
                get
                {
                    if (Samples == 0) return double.NaN;
                    return m_maximum;
                }
            }

            /// <summary>
            /// Gets the average value of the minimum limits.
            /// </summary>
            public double MinimumLimit
            {
                get
                {
                    // NaN when no row supplied a finite minimum limit.
                    if (m_minimumLimit.Samples == 0) return double.NaN;
                    return m_minimumLimit.Mean;
                }
            }

            /// <summary>
            /// Gets the average value of the maximum limits.
            /// </summary>
            public double MaximumLimit
            {
                get
                {
                    // NaN when no row supplied a finite maximum limit.
                    if (m_maximumLimit.Samples == 0) return double.NaN;
                    return m_maximumLimit.Mean;
                }
            }

		    /// <summary>
		    /// Gets the normal limit of a sample.
		    /// </summary>
		    /// <param name="x">The sample number.</param>
		    /// <returns>The normality limit.</returns>
            private static double Normal(int x)
            {
                // A lookup keyed by whole numbers from 0 down to −39. Every other argument,
                // including positive ones and −40, falls to the default and returns 0.
                // Producability only ever passes counts from −40 to 0.
                double temp;
                switch (x)
                {
                    case 0:
                        temp = 50;
                        break;
                    case -1:
                        temp = 46.0;
                        break;
                    case -2:
                        temp = 42.1;
                        break;
                    case -3:
                        temp = 38.2;
                        break;
                    case -4:
                        temp = 34.5;
                        break;
                    case -5:
                        temp = 30.8;
                        break;
                    case -6:
                        temp = 27.4;
                        break;
                    case -7:
                        temp = 24.2;
                        break;
                    case -8:
                        temp = 21.2;
                        break;
                    case -9:
                        temp = 18.4;
                        break;
                    case -10:
                        temp = 15.9;
                        break;
                    case -11:
                        temp = 13.6;
                        break;
                    case -12:
                        temp = 11.5;
                        break;
                    case -13:
                        temp = 9.7;
                        break;
                    case -14:
                        temp = 8.1;
                        break;
                    case -15:
                        temp = 6.7;
                        break;
                    case -16:
                        temp = 5.5;
                        break;
                    case -17:
                        temp = 4.5;
                        break;
                    case -18:
                        temp = 3.6;
                        break;
                    case -19:
                        temp = 2.9;
                        break;
                    case -20:
                        temp = 2.3;
                        break;
                    case -21:
                        temp = 1.8;
                        break;
                    case -22:
                        temp = 1.4;
                        break;
                    case -23:
                        temp = 1.1;
                        break;
                    case -24:
                        temp = 0.8;
                        break;
                    case -25:
                        temp = 0.6;
                        break;
                    case -26:
                        temp = 0.5;
                        break;
                    case -27:
                        temp = 0.4;
                        break;
                    case -28:
                        temp = 0.3;
                        break;
                    case -29:
                        temp = 0.2;
                        break;
                    case -30:
                        temp = 0.1;
                        break;
                    case -31:
                        temp = 0.1;
                        break;
                    case -32:
                        temp = 0.1;
                        break;
                    case -33:
                        temp = 0.05;
                        break;
                    case -34:
                        temp = 0.03;
                        break;
                    case -35:
                        temp = 0.02;
                        break;
                    case -36:
                        temp = 0.02;
                        break;
                    case -37:
                        temp = 0.01;
                        break;
                    case -38:
                        temp = 0.01;
                        break;
                    case -39:
                        temp = 0.01;
                        break;
                    default:
                        temp = 0;
                        break;
                }
                return temp;
            }

            /// <summary>
            /// Checks if a value is extreme such as NaN or Infinity.
            /// </summary>
            /// <param name="value">The value to check.</param>
            /// <returns>True if extreme.</returns>
            private bool IsExtreme(double value)
            {
                if (double.IsNaN(value)) return true;
                if (double.IsInfinity(value)) return true;
                return false;
            }
        }

		/// <summary>
		/// This is a second pass calculation for the histogram statistics.
		/// We want to compute the W-test if it's possible, and we know the exact mean, but don't know the contents of the buckets yet.
        /// This class is formed after the first pass is done and everything goes from there.
		/// </summary>
        private partial class SecondPassStatistics
        {
            /// <summary>
            /// Index of the column that UpdateStatistics reads as a bool in each row; rows where it
            /// is false are skipped.
            /// </summary>
            private const int c_useColumn = 0;

            // Parameters to control the W-test
            private const int c_wTestMaximum = 50;
            /// <summary>
            /// WTest runs only for more than c_wTestMinimum and at most c_wTestMaximum values.
            /// Outside that range Normality falls back to the single-pass figure.
            /// </summary>
            private const int c_wTestMinimum = 3;

            // Values from the single pass get passed in to preserve them.
            private double m_mean;
            /// <summary>
            /// Carried over unchanged from the first pass and returned by the properties of the
            /// same name.
            /// </summary>
            private double m_standardDeviation;
            private double m_processCapabilityIndex;
            private double m_singlePassNormality;

            /// <summary>
            /// Values for the W-test, with capacity preset to the maximum. WTest sorts this list in
            /// place.
            /// </summary>
            private ArrayList m_wTestValues; // 50 max.
            private double m_bucketRange;
            /// <summary>
            /// Sized in the constructor from numberOfBuckets; its length is what NumberOfBuckets
            /// reports.
            /// </summary>
            private int[] m_bucketCounts;
            private int m_singleBucketMaxCount;

            // This is the source of the values we are to compute this class for.
            private DataTable m_table;
            private DataColumn m_column;

            // To estimate these statistics we need to know the limits of the column.
            private double m_minimumLimit;
            private double m_maximumLimit;

            // How far along in this process the class is.
            private int m_lastRow;

            // This can help us abort this and finish up quicker.
            private bool m_abort;

            // This interface is for updating the user interface in a thread-safe manner.
            private System.ComponentModel.ISynchronizeInvoke m_synchronizingObject;

            // This delegate is for notification of the process being done.
            private UpdateStatisticsFinishedDelegate m_statisticsFinishedDelegate;

		    /// <summary>
            /// Constructor
		    /// </summary>
            /// <param name="mean">The mean value</param>
		    /// <param name="minimumLimit">The minimum limits</param>
		    /// <param name="maximumLimit">The maximum limits</param>
		    /// <param name="standardDeviation">The standard deviation</param>
		    /// <param name="normality">The normality</param>
		    /// <param name="processCapabilityIndex">The process capabilty inex</param>
		    /// <param name="bucketRange">The range of each bucket</param>
		    /// <param name="numberOfBuckets">The number of buckets</param>
		    /// <param name="table">The datatable containing the results</param>
		    /// <param name="selectedColumn">The selected column in the table</param>
		    /// <param name="priority">The priority of the thread</param>
		    /// <param name="synchronizingObject">The sync object</param>
		    /// <param name="doneDelegate">The delegate to call when the statistics are updated.</param>
            public SecondPassStatistics(
                double mean, double minimumLimit, double maximumLimit, double standardDeviation, 
                double normality, double processCapabilityIndex, double bucketRange, 
                int numberOfBuckets,                 
                DataTable table, DataColumn selectedColumn, 
                System.Threading.ThreadPriority priority, 
                System.ComponentModel.ISynchronizeInvoke synchronizingObject, 
                UpdateStatisticsFinishedDelegate doneDelegate)
            {
                // A synchronizing object is required because completion is reported through its
                // Invoke.
                if (synchronizingObject == null) throw new System.ArgumentNullException("synchronizingObject");

                m_abort = false;
                // The array must exist before Clear, which loops over NumberOfBuckets, that is
                // m_bucketCounts.Length.
                m_bucketCounts = new Int32[numberOfBuckets];
                // Clear zeroes the mean and the bucket range, so the real values are assigned
                // after it.
                Clear();
                m_mean = mean;
                m_standardDeviation = standardDeviation;
                m_processCapabilityIndex = processCapabilityIndex;
                m_singlePassNormality = normality;

                m_wTestValues = new ArrayList(c_wTestMaximum);
                
                m_bucketRange = bucketRange;

                m_table = table;
                // Fixes the last row to visit at the table's current size; rows added after the
                // pass starts are not read. This replaces the −1 that Clear set.
                m_lastRow = m_table.Rows.Count - 1;
                m_column = selectedColumn;

                m_minimumLimit = minimumLimit;
                m_maximumLimit = maximumLimit;

                m_synchronizingObject = synchronizingObject;
                m_statisticsFinishedDelegate = doneDelegate;
                // The worker thread starts before the constructor returns, so every field it reads
                // is assigned above this call.
                StartUpdatingSecondPassResults(priority);
            }

            /// <summary>
            /// Empties the statistics.
            /// </summary>
            public void Clear()
            {
                // Besides zeroing the counts, setting m_lastRow to −1 ends the worker's loop at
                // its next check, since the row index is then no longer below LastRow.
                m_lastRow = -1;
                m_mean = 0;
                m_bucketRange = 0;
                for (int i = 0; i < NumberOfBuckets; i++)
                {
                    m_bucketCounts[i] = 0;
                }
                m_singleBucketMaxCount = 0;
            }

        	/// <summary>
        	/// Gets the LastRow that was processed in this calculation.
        	/// </summary>
            public int LastRow
            {
                get
                {
                    return m_lastRow;
                }
            }

        	/// <summary>
        	/// Aborts this calculation.
        	/// </summary>
            public void Abort()
            {
                // Only sets a flag. ThreadedSecondPassUpdate checks it before each row and before
                // reporting.
                m_abort = true;
            }

        	/// <summary>
        	/// Gets the Mean of the histogram.
        	/// </summary>
            public double Mean
            {
                get
                {
                    return m_mean;
                }
            }

        	/// <summary>
        	/// Gets the Standard Deviation of the histogram.
        	/// </summary>
            public double StandardDeviation
            {
                get
                {
                    return m_standardDeviation;
                }
            }

        	/// <summary>
        	/// Gets the ProcessCapabilityIndex of the histogram.
        	/// </summary>
             public double ProcessCapabilityIndex
            {
                get
                {
                    return m_processCapabilityIndex;
                }
            }

        	/// <summary>
        	/// Gets the Normality of the histogram by the W-test.
        	/// </summary>
            public double Normality
            {
                get
                {
                    // Tries the W-test first. A NaN result, from too few or too many values, falls
                    // back on the single-pass normality; the percentage WTest sets is not used
                    // here.
                    double percentage = double.NaN;
                    double wTestResult = WTest(ref percentage);
                    if (!double.IsNaN(wTestResult)) 
                    {
                        return wTestResult;
                    }
                    return m_singlePassNormality;
                }
            }

            /// <summary>
            /// Implementation of the W-test for normality
            /// </summary>
            /// <param name="percentage"></param>
            /// <returns></returns>
            private double WTest(ref double percentage)
            {
                // Sorts the collected values ascending, then computes h = Σ a_i·(x[n−1−i] − x[i])
                // for i below n/2, with coefficients starting at s_wFactor[s_wFactorOffset[n−1]].
                // Then W = h² / σ² / (n − 1), using the first-pass deviation.
                if (m_wTestValues == null) return double.NaN;
                int samples = m_wTestValues.Count;
                if (samples <= c_wTestMinimum) return double.NaN;
                if (samples > c_wTestMaximum) return double.NaN;
                m_wTestValues.Sort();
                double standardDeviation = StandardDeviation;
                
                double h = 0;
                // n/2 is integer division. For n = 7 the loop runs for i = 0, 1 and 2 and uses
                // s_wFactor[10..12], since s_wFactorOffset[6] is 10.
                double h2 = samples/2;
                int i;
                for (i=0; i<h2; i++)
                {
                    h +=  s_wFactor[i+s_wFactorOffset[samples-1]] *
                        (Convert.ToDouble(m_wTestValues[samples-i-1])-
                        Convert.ToDouble(m_wTestValues[i]));
                }
                double wTest = h*h/(standardDeviation*standardDeviation)/(samples-1);
                // Scans row n − 3 of s_wPValue from column 1 while the entry is below W, stopping
                // at column 9 at the latest; percentage takes s_wPercent at the column before the
                // stop. Example: n = 4 and W = 0.94 pass .707, .748, .792 and .935 and stop at
                // .987 in column 5, giving s_wPercent[4] = 50.
                for (i=1; i<10 && s_wPValue[samples-3,i]<wTest; i++);
                
                percentage = s_wPercent[i-1];
                return wTest;
            }

            /// <summary>
            /// Gets the Column that is used in the histogram.
            /// </summary>
            public string ColumnCaption
            {
                get
                {
                    // Without a column, both name properties return an empty string rather than
                    // null.
                    if (m_column == null) return "";
                    return m_column.Caption;
                }
            }

            /// <summary>
            /// Gets the ColumnName that is used in the histogram.
            /// </summary>
            public string ColumnName
            {
                get
                {
                    if (m_column == null) return "";
                    return m_column.ColumnName;
                }
            }

            /// <summary>
            /// Gets the average of the minimum limits in the column.
            /// </summary>
            public double MinimumLimit
            {
                get
                {
                    return m_minimumLimit;
                }
            }

            /// <summary>
            /// Gets the average of the maximum limits in the column.
            /// </summary>
            public double MaximumLimit
            {
                get
                {
                    return m_maximumLimit;
                }
            }

            /// <summary>
            /// Gets the number of buckets calculated in the second pass.
            /// </summary>
            public int NumberOfBuckets
            {
                get
                {
                    return m_bucketCounts.Length;
                }
            }

            /// <summary>
            /// Gets the range of each of the buckets in the histogram.
            /// </summary>
            public double BucketRange
            {
                get
                {
                    return m_bucketRange;
                }
            }

            /// <summary>
            /// Gets the maximumc count of any one bucket.
            /// </summary>
            public int MaxSingleBucketCount
            {
                get
                {
                    return m_singleBucketMaxCount;
                }
            }

		    /// <summary>
		    /// Gets the count of a specific bucket.
		    /// </summary>
		    /// <param name="bucket">The bucket number.</param>
		    /// <returns>The count of items in the bucket.</returns>
            public int GetBucketCount(int bucket)
            {
                // Buckets are numbered from 0 to NumberOfBuckets − 1; any other index throws
                // ArgumentOutOfRangeException.
                if (bucket < 0 || bucket >= NumberOfBuckets) 
                {
                    throw new System.ArgumentOutOfRangeException("bucket");
                }
                return m_bucketCounts[bucket];
            }

            /// <summary>
            /// Gets the count of bucket.
            /// </summary>
            public int[] BucketCounts
            {
                get
                {
                    // Returns the internal array itself, not a copy, so the caller sees the same
                    // counts this object holds.
                    return m_bucketCounts;
                }
            }

            /// <summary>
            /// Finds the correct bucket.
            /// </summary>
            /// <param name="value">The sample value</param>
            /// <param name="midPoint">The midpoint</param>
            /// <param name="bucketRange">The bucket range</param>
            /// <returns>The bucket</returns>
            private int FindBucket(double value, double midPoint, double bucketRange)
            {
                // Maps a value to a bucket by its offset from the midpoint, in bucket widths,
                // counted from the centre 11/2.0 = 5.5 when there are 11 buckets. The result is
                // truncated and clamped to the valid range. Example: midpoint 10 and width 1.4.
                // Value 12 gives 5.5 + 1.43 = 6.93, so bucket 6. Value 0 gives −1.64, which
                // truncates to −1 and is clamped to 0.
                int bucket = 0;
                int buckets = NumberOfBuckets;
                double middleBucket = buckets / 2.0;
                if (bucketRange > 0) 
                {
                    double difference = value - midPoint;
                    double factor = difference / bucketRange;
                    double indexedBucket = middleBucket + factor;
                    bucket = (int) indexedBucket;
                    if (bucket > NumberOfBuckets-1)
                    {
                        bucket = NumberOfBuckets-1;
                    }
                    else if (bucket < 0)
                    {
                        bucket = 0;
                    }
                }
                else 
                {
                    // Without a positive width every value lands in the middle bucket, 5 of 11.
                    bucket = NumberOfBuckets / 2;
                }
                return bucket;
            }

		    /// <summary>
		    /// Processes a single row of results being new.
		    /// </summary>
		    /// <param name="row"></param>
            public void UpdateStatistics(int row)
            {
                // Reads one row on the worker thread. The row is skipped when it is out of range,
                // its flag column is false, the charted cell is not a ResultField or its value is
                // not finite. Any exception also just skips the row.
                DataTable dataTable = m_table;
                if (dataTable == null) return;
                if (row < 0) return;
                try
                {
                    if (row >= dataTable.Rows.Count) return;
                    DataColumn dc = m_column;
                    if (dc == null) return;

                    DataRow dr = dataTable.Rows[row];
                    if (dr == null) return;
                    // The unboxing cast throws if the cell is DBNull or not a bool; the catch
                    // below then skips the row.
                    bool use = (bool) dr[c_useColumn];
                    if (!use) return;
                    ResultField rf = dr[dc] as ResultField;
                    if (rf == null) return;

                    double value = rf.ToDouble();
                    if (IsExtreme(value)) return;

                    // Second-pass calculations only here...
                    AddValue(value);
			    }
                catch (Exception)
                {
                }
            }

		    /// <summary>
		    /// This begins this Statistics update.
		    ///</summary>
		    /// <param name="priority">The priority of the thread</param>
            private void StartUpdatingSecondPassResults(System.Threading.ThreadPriority priority)
            {
                // A background thread, so it does not keep the process alive on exit. It is named,
                // and runs at the priority the control supplied.
                Thread updateThread = new Thread(new ThreadStart(ThreadedSecondPassUpdate));
                updateThread.Name = "Histogram Final Statistics";
                updateThread.Priority = priority;
                updateThread.IsBackground = true;
                try 
                {
                    // A ThreadStateException from Start is swallowed. The pass then has no worker
                    // and never reports back.
                    updateThread.Start();
                }
                catch (System.Threading.ThreadStateException)
                {
                }
            }                      
             

		    /// <summary>
		    /// This is the method that is called from another thread to do the statistical calulations in the background.
		    /// </summary>
            private void ThreadedSecondPassUpdate()
            {
                // Processes rows 0 to LastRow in order, checking m_abort before each one. With
                // LastRow at −1, as for an empty table, the loop does nothing and the result is
                // reported at once.
                SecondPassStatistics statistics = this;
                if (statistics == null) return;
                int row = -1;
                while (row < this.LastRow && !m_abort)
                {
                    row++;
                    statistics.UpdateStatistics(row);
                }
                // Reports only when the loop ran to the end. Invoke blocks the worker until
                // UpdateStatisticsFinished has run on the UI thread.
                if (!m_abort && m_statisticsFinishedDelegate != null)
                {
                    // The control can be closed between the abort check and the call.
                    try
                    {
                        m_synchronizingObject.Invoke(m_statisticsFinishedDelegate, new object[]{this});
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                    catch (InvalidOperationException)
                    {
                    }
                }
            }

            /// <summary>
            /// Checks if a value is extreme such as NaN or Infinity.
            /// </summary>
            /// <param name="value">The value to check.</param>
            /// <returns>True if extreme.</returns>
            private bool IsExtreme(double value)
            {
                if (double.IsNaN(value)) return true;
                if (double.IsInfinity(value)) return true;
                return false;
            }

            /// <summary>
            /// The array of offset for the W-table factor(u) by n.
            /// </summary>
            private static int[] s_wFactorOffset = new int[]{
                0,1,2,3,5,7,10,13,17,21,
                26,31,37,43,50,57,65,73,82,91,
                101,111,122,133,145,157,170,183,197,211,
                226,241,257,273,290,307,325,343,362,381,
                401,421,442,463,485,507,530,553,577,601
            };

            /// <summary>
            /// Given the P value, find the percent value of the result.
            /// </summary>
            private static double[] s_wPercent = new double[]{
//1	    2	    5	    10	    50	    90	    95	    98	    99	    100 
1,	    2,	    5,	    10,	    50,	    90,	    95,	    98,	    99,	    100
            };
            
            /// <summary>
            /// Wtest factor c(u) array
            /// </summary>
            private static double[] s_wFactor = new double[]{
0.0000,     0.7071,     0.7071,     0.6872,     0.1677,     0.6646,     0.2413,     0.6431,     0.2806,     0.0875,
0.6233,     0.3031,     0.1401,     0.6052,     0.3164,     0.1743,     0.0561,     0.5888,     0.3244,     0.1976,
0.0947,     0.5739,     0.3291,     0.2141,     0.1224,     0.0399,     0.5601,     0.3315,     0.2260,     0.1429,
0.0695,     0.5475,     0.3325,     0.2347,     0.1586,     0.0922,     0.0303,     0.5359,     0.3325,     0.2412,
0.1707,     0.1099,     0.0539,     0.5251,     0.3318,     0.2460,     0.1802,     0.1240,     0.0727,     0.0240,
0.5150,     0.3306,     0.2495,     0.1878,     0.1353,     0.0880,     0.0433,     0.5056,     0.3290,     0.2521,
0.1939,     0.1447,     0.1005,     0.0593,     0.0196,     0.4968,     0.3273,     0.2540,     0.1988,     0.1524,
0.1109,     0.0725,     0.0359,     0.4886,     0.3253,     0.2553,     0.2027,     0.1587,     0.1197,     0.0837,
0.0496,     0.0163,     0.4808,     0.3232,     0.2561,     0.2059,     0.1641,     0.1271,     0.0932,     0.0612,
0.0303,     0.4734,     0.3211,     0.2565,     0.2085,     0.1686,     0.1334,     0.1013,     0.0711,     0.0422,
0.0140,     0.4643,     0.3185,     0.2578,     0.2119,     0.1736,     0.1399,     0.1092,     0.0804,     0.0530,
0.0263,     0.4590,     0.3156,     0.2571,     0.2131,     0.1764,     0.1443,     0.1150,     0.0878,     0.0618,
0.0368,     0.0122,     0.4542,     0.3126,     0.2563,     0.2139,     0.1787,     0.1480,     0.1201,     0.0941,
0.0696,     0.0459,     0.0228,     0.4493,     0.3098,     0.2554,     0.2145,     0.1807,     0.1512,     0.1245,
0.0997,     0.0764,     0.0539,     0.0321,     0.0107,     0.4450,     0.3069,     0.2543,     0.2148,     0.1822,
0.1539,     0.1283,     0.1046,     0.0823,     0.0610,     0.0403,     0.0200,     0.4407,     0.3043,     0.2533,
0.2151,     0.1836,     0.1563,     0.1316,     0.1089,     0.0876,     0.0672,     0.0476,     0.0284,     0.0094,
0.4366,     0.3018,     0.2522,     0.2152,     0.1848,     0.1584,     0.1346,     0.1128,     0.0923,     0.0728,
0.0540,     0.0358,     0.0178,     0.4328,     0.2992,     0.2510,     0.2151,     0.1857,     0.1601,     0.1372,
0.1162,     0.0965,     0.0778,     0.0598,     0.0424,     0.0253,     0.0084,     0.4291,     0.2968,     0.2499,
0.2150,     0.1864,     0.1616,     0.1395,     0.1192,     0.1002,     0.0822,     0.0650,     0.0483,     0.0320,
0.0159,     0.4254,     0.2944,     0.2487,     0.2148,     0.1870,     0.1630,     0.1415,     0.1219,     0.1036,
0.0862,     0.0697,     0.0537,     0.0381,     0.0227,     0.0076,     0.4220,     0.2921,     0.2475,     0.2145,
0.1874,     0.1641,     0.1433,     0.1243,     0.1066,     0.0899,     0.0739,     0.0585,     0.0435,     0.0289,
0.0144,     0.4188,     0.2898,     0.2463,     0.2141,     0.1878,     0.1651,     0.1449,     0.1265,     0.1093,
0.0931,     0.0777,     0.0629,     0.0485,     0.0344,     0.0206,     0.0068,     0.4156,     0.2876,     0.2451,
0.2137,     0.1880,     0.1660,     0.1463,     0.1284,     0.1118,     0.0961,     0.0812,     0.0669,     0.0530,
0.0395,     0.0262,     0.0131,     0.4127,     0.2854,     0.2439,     0.2132,     0.1882,     0.1667,     0.1475,
0.1301,     0.1140,     0.0988,     0.0844,     0.0706,     0.0572,     0.0441,     0.0314,     0.0187,     0.0062,
0.4096,     0.2834,     0.2427,     0.2127,     0.1883,     0.1673,     0.1487,     0.1317,     0.1160,     0.1013,
0.0873,     0.0739,     0.0610,     0.0484,     0.0361,     0.0239,     0.0119,     0.4068,     0.2813,     0.2415,
0.2121,     0.1883,     0.1678,     0.1496,     0.1331,     0.1179,     0.1036,     0.0900,     0.0770,     0.0645,
0.0523,     0.0404,     0.0287,     0.0172,     0.0057,     0.4040,     0.2794,     0.2403,     0.2116,     0.1883,
0.1683,     0.1505,     0.1344,     0.1196,     0.1056,     0.0924,     0.0798,     0.0677,     0.0559,     0.0444,
0.0331,     0.0220,     0.0110,     0.4015,     0.2774,     0.2391,     0.2110,     0.1881,     0.1686,     0.1513,
0.1356,     0.1211,     0.1075,     0.0947,     0.0824,     0.0706,     0.0592,     0.0481,     0.0372,     0.0264,
0.0158,     0.0053,     0.3989,     0.2755,     0.2380,     0.2104,     0.1880,     0.1689,     0.1520,     0.1366,
0.1225,     0.1092,     0.0967,     0.0848,     0.0733,     0.0622,     0.0515,     0.0409,     0.0305,     0.0203,
0.0101,     0.3964,     0.2737,     0.2368,     0.2098,     0.1878,     0.1691,     0.1526,     0.1376,     0.1237,
0.1108,     0.0986,     0.0870,     0.0759,     0.0651,     0.0546,     0.0444,     0.0343,     0.0244,     0.0146,
0.0049,     0.3940,     0.2719,     0.2357,     0.2091,     0.1876,     0.1693,     0.1531,     0.1384,     0.1249,
0.1123,     0.1004,     0.0891,     0.0782,     0.0677,     0.0575,     0.0476,     0.0379,     0.0283,     0.0188,
0.0094,     0.3917,     0.2701,     0.2345,     0.2085,     0.1874,     0.1694,     0.1535,     0.1392,     0.1259,
0.1136,     0.1020,     0.0909,     0.0804,     0.0701,     0.0602,     0.0506,     0.0411,     0.0318,     0.0227,
0.0136,     0.0045,     0.3894,     0.2684,     0.2334,     0.2078,     0.1871,     0.1695,     0.1539,     0.1398,
0.1269,     0.1149,     0.1035,     0.0927,     0.0824,     0.0724,     0.0628,     0.0534,     0.0442,     0.0352,
0.0263,     0.0175,     0.0087,     0.3872,     0.2667,     0.2323,     0.2072,     0.1868,     0.1695,     0.1542,
0.1405,     0.1278,     0.1160,     0.1049,     0.0943,     0.0842,     0.0745,     0.0651,     0.0560,     0.0471,
0.0383,     0.0296,     0.0211,     0.0126,     0.0042,     0.3850,     0.2651,     0.2313,     0.2065,     0.1865,
0.1695,     0.1545,     0.1410,     0.1286,     0.1170,     0.1062,     0.0959,     0.0860,     0.0765,     0.0673,
0.0584,     0.0497,     0.0412,     0.0328,     0.0245,     0.0163,     0.0081,     0.3830,     0.2635,     0.2302,
0.2058,     0.1862,     0.1695,     0.1548,     0.1415,     0.1293,     0.1180,     0.1073,     0.0972,     0.0876,
0.0783,     0.0694,     0.0607,     0.0522,     0.0439,     0.0357,     0.0277,     0.0197,     0.0118,     0.0039,
0.3808,     0.2620,     0.2291,     0.2052,     0.1859,     0.1695,     0.1550,     0.1420,     0.1300,     0.1189,
0.1085,     0.0986,     0.0892,     0.0801,     0.0713,     0.0628,     0.0546,     0.0465,     0.0385,     0.0307,
0.0229,     0.0153,     0.0076,     0.3789,     0.2604,     0.2281,     0.2045,     0.1855,     0.1693,     0.1551,
0.1423,     0.1306,     0.1197,     0.1095,     0.0998,     0.0906,     0.0817,     0.0731,     0.0648,     0.0568,
0.0489,     0.0411,     0.0335,     0.0259,     0.0185,     0.0111,     0.0037,     0.3770,     0.2589,     0.2271,
0.2038,     0.1851,     0.1692,     0.1553,     0.1427,     0.1312,     0.1205,     0.1105,     0.1010,     0.0919,
0.0832,     0.0748,     0.0667,     0.0588,     0.0511,     0.0436,     0.0361,     0.0288,     0.0215,     0.0143,
0.0071,     0.3751,     0.2574,     0.2260,     0.2032,     0.1847,     0.1691,     0.1554,     0.1430,     0.1317,
0.1212,     0.1113,     0.1020,     0.0932,     0.0846,     0.0764,     0.0685,     0.0608,     0.0532,     0.0459,
0.0386,     0.0314,     0.0244,     0.0174,     0.0104,     0.0035
            };
            
            /// <summary>
            /// The lookup table for the actual normality.
            /// </summary>
            private static double[,] s_wPValue = new double[,]{
                //1.000	0.999	0.995	0.990	0.950	0.500	0.100	0.050	0.020	0.010
//1
{.753,   .756,   .767,   .789,   .959,    .998,   .999,   1,      1,      1},
{.687,   .707,   .748,   .792,   .935,    .987,   .992,   .996,   .997,   1},
{.686,   .715,   .762,   .806,   .927,    .979,   .986,   .991,   .993,   1},
{.713,   .743,   .788,   .826,   .927,    .974,   .981,   .986,   .989,   1},
{.730,   .760,   .803,   .838,   .928,    .972,   .979,   .985,   .988,   1},
{.749,   .778,   .818,   .851,   .932,    .972,   .978,   .984,   .987,   1},
{.764,   .791,   .829,   .859,   .935,    .972,   .978,   .984,   .986,   1},
{.781,   .806,   .842,   .869,   .938,    .972,   .978,   .983,   .986,   1},
{.792,   .817,   .850,   .876,   .940,    .973,   .979,   .984,   .986,   1},
{.805,   .828,   .859,   .883,   .943,    .973,   .979,   .984,   .986,   1},
//11
{.814,   .837,   .866,   .889,   .945,    .974,   .979,   .984,   .986,   1},
{.825,   .846,   .874,   .895,   .947,    .975,   .980,   .984,   .986,   1},
{.835,   .855,   .881,   .901,   .950,    .975,   .980,   .984,   .987,   1},
{.844,   .863,   .887,   .906,   .952,    .976,   .981,   .985,   .987,   1},
{.851,   .869,   .892,   .910,   .954,    .977,   .981,   .985,   .987,   1},
{.858,   .874,   .897,   .914,   .956,    .978,   .982,   .986,   .988,   1},
{.863,   .879,   .901,   .917,   .957,    .978,   .982,   .986,   .988,   1},
{.868,   .884,   .905,   .920,   .959,    .979,   .983,   .986,   .988,   1},
{.873,   .888,   .908,   .923,   .960,    .980,   .983,   .987,   .989,   1},
{.878,   .892,   .911,   .926,   .961,    .980,   .984,   .987,   .989,   1},
//21
{.881,   .895,   .914,   .928,   .962,    .981,   .984,   .987,   .989,   1},
{.884,   .898,   .916,   .930,   .963,    .981,   .984,   .987,   .989,   1},
{.888,   .901,   .918,   .931,   .964,    .981,   .985,   .988,   .989,   1},
{.891,   .904,   .920,   .933,   .965,    .982,   .985,   .988,   .989,   1},
{.894,   .906,   .923,   .935,   .965,    .982,   .985,   .988,   .990,   1},
{.896,   .908,   .924,   .936,   .966,    .982,   .985,   .988,   .990,   1},
{.898,   .910,   .926,   .937,   .966,    .982,   .985,   .988,   .990,   1},
{.900,   .912,   .927,   .939,   .967,    .983,   .985,   .988,   .990,   1},
{.902,   .914,   .929,   .940,   .967,    .983,   .986,   .988,   .990,   1},
{.904,   .915,   .930,   .941,   .968,    .983,   .986,   .988,   .990,   1},
//31
{.906,   .917,   .931,   .942,   .968,    .983,   .986,   .989,   .990,   1},
{.908,   .919,   .933,   .943,   .969,    .983,   .986,   .989,   .990,   1},
{.910,   .920,   .934,   .944,   .969,    .984,   .986,   .989,   .990,   1},
{.912,   .922,   .935,   .945,   .970,    .984,   .986,   .989,   .990,   1},
{.914,   .924,   .936,   .946,   .970,    .984,   .987,   .989,   .990,   1},
{.916,   .925,   .938,   .947,   .971,    .984,   .987,   .989,   .990,   1},
{.917,   .927,   .939,   .948,   .971,    .984,   .987,   .989,   .991,   1},
{.919,   .928,   .940,   .949,   .972,    .985,   .987,   .989,   .991,   1},
{.920,   .929,   .941,   .950,   .972,    .985,   .987,   .989,   .991,   1},
{.922,   .930,   .942,   .951,   .972,    .985,   .987,   .989,   .991,   1},
//41
{.923,   .932,   .943,   .951,   .973,    .985,   .987,   .990,   .991,   1},
{.924,   .933,   .944,   .952,   .973,    .985,   .987,   .990,   .991,   1},
{.926,   .934,   .945,   .953,   .973,    .985,   .988,   .990,   .991,   1},
{.927,   .935,   .945,   .953,   .974,    .985,   .988,   .990,   .991,   1},
{.928,   .936,   .946,   .954,   .974,    .985,   .988,   .990,   .991,   1},
{.929,   .937,   .947,   .954,   .974,    .985,   .988,   .990,   .991,   1},
{.929,   .937,   .947,   .955,   .974,    .985,   .988,   .990,   .991,   1},
{.930,   .938,   .947,   .955,   .974,    .985,   .988,   .990,   .991,   1}
};
        }

        #endregion

        #region --- Auxilary Types ---

		/// <summary>
		/// Various states of the histogram.
		/// </summary>
        private enum State
        {
            /// <summary>
            /// The numeric order matters: InvalidateHistogram compares with greater-than, so both
            /// second-pass states must stay above DataStable.
            /// </summary>
            NotEnoughData = 0,
            /// <summary>
            /// Set by OnUpdateResult; the next tick refreshes the labels and moves on.
            /// </summary>
            DataChanged = 1,
            /// <summary>
            /// Labels are current; the control waits for Idle before starting a second pass.
            /// </summary>
            DataStable = 2,
            /// <summary>
            /// A background pass is running. Any new result moves the state back, and the pass's
            /// result is then discarded.
            /// </summary>
            SecondPassProcessing = 3,
            /// <summary>
            /// Remains until new data, InvalidateHistogram or the properties dialog changes the
            /// state.
            /// </summary>
            SecondPassFinished = 4
        }

        #endregion
    }

    #endregion
}
