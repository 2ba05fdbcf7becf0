/*
 * Runs a fixed-size modal dialog that edits limit chart settings: title and axis visibility, axis
 * format strings, sample sizes, a value column, optional minimum and maximum limit columns, and
 * three line colours. The constructor fills three drop-down lists from the columns of a DataTable
 * and selects the tab whose text matches a given string. Callers set the public properties before
 * showing the dialog and read them back after it returns OK. Most properties read and write the
 * controls directly, while the colours live in fields changed through the colour buttons. Checkbox
 * changes re-run UpdateEnableStates, and OK checks the format strings and sample sizes before
 * closing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsVisualization
{
	internal class ResultsLimitChartPropertiesDialog : Form
	{
		
		public ResultsLimitChartPropertiesDialog( DataTable table, string selectTab )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Captures the size the designer resources gave the form so OnLoad can put the form
			// back to exactly this size when it is shown.
			m_height = Height;
			m_width = Width;


			DataColumnCollection columns = null;
			if (table != null)
				columns = table.Columns;

			// Each list starts with a fixed entry whose caption and column name are empty. The
			// getters return "" for it, and the setters fall back to it, so index 0 always exists.
			m_valueColumnSelection.Items.Add(new ColumnSelection(ResMgr.GraphsUseSelectedColumnItem, "", ""));
			m_minimumColumnSelection.Items.Add(new ColumnSelection(ResMgr.GraphsAutomaticSelectionColumnItem, "", ""));
			m_maximumColumnSelection.Items.Add(new ColumnSelection(ResMgr.GraphsAutomaticSelectionColumnItem, "", ""));
			
			if (columns != null)
			{
				string label;
				foreach (DataColumn column in columns)
				{
					// A caption that differs from the column name gets the name in brackets, e.g.
					// caption "Voltage" with name "V1" becomes "Voltage  [V1]". When the caption
					// equals the name, only the caption is shown.
					label = column.Caption;
					if (column.Caption != column.ColumnName)
						label += "  [" + column.ColumnName + "]";

					m_valueColumnSelection.Items.Add(new ColumnSelection(label, column.Caption, column.ColumnName));
					m_minimumColumnSelection.Items.Add(new ColumnSelection(label, column.Caption, column.ColumnName));
					m_maximumColumnSelection.Items.Add(new ColumnSelection(label, column.Caption, column.ColumnName));
				}
			}

			// Safe even when the table is null or has no columns, because the fixed first entry
			// was added above.
			m_valueColumnSelection.SelectedIndex = 0;
			m_minimumColumnSelection.SelectedIndex = 0;
			m_maximumColumnSelection.SelectedIndex = 0;

			m_valueLineColor = Color.Transparent;
			m_maximumLineColor = Color.Transparent;
			m_minimumLineColor = Color.Transparent;

			// If no page text matches, the designer's selection of index 0 stays. If several pages
			// match, the last one wins.
			int index = 0;
			foreach ( TabPage page in m_tabs.TabPages )
			{
				if ( page.Text == selectTab )
					m_tabs.SelectedIndex = index;

				index++;
			}
				
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsLimitChartPropertiesDialog));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_maximumSampleSizeLabel = new System.Windows.Forms.Label();
			this.m_sampleWindowSize = new System.Windows.Forms.NumericUpDown();
			this.m_maximumSampleLabel = new System.Windows.Forms.Label();
			this.m_maximumSampleSize = new System.Windows.Forms.NumericUpDown();
			this.m_tabs = new System.Windows.Forms.TabControl();
			this.m_apperancePage = new System.Windows.Forms.TabPage();
			this.m_graphSizePanel = new System.Windows.Forms.Panel();
			this.m_sampleWindowSizeLabel = new System.Windows.Forms.Label();
			this.m_sampleWindowLabel = new System.Windows.Forms.Label();
			this.m_showTitleOption = new System.Windows.Forms.CheckBox();
			this.m_graphPanel = new System.Windows.Forms.Panel();
			this.m_xAxisFormatText = new System.Windows.Forms.TextBox();
			this.m_yAxisFormatText = new System.Windows.Forms.TextBox();
			this.m_xAxisFormatLabel = new System.Windows.Forms.Label();
			this.m_yAxisFormatLabel = new System.Windows.Forms.Label();
			this.m_yAxisOption = new System.Windows.Forms.CheckBox();
			this.m_xAxisOption = new System.Windows.Forms.CheckBox();
			this.m_behaviorPage = new System.Windows.Forms.TabPage();
			this.m_limitsOption = new System.Windows.Forms.CheckBox();
			this.m_limitsPanel = new System.Windows.Forms.Panel();
			this.m_maximumLineColorButton = new System.Windows.Forms.Button();
			this.m_minimumLineColorButton = new System.Windows.Forms.Button();
			this.m_minimumColumnSelection = new System.Windows.Forms.ComboBox();
			this.m_minimumLimitLabel = new System.Windows.Forms.Label();
			this.m_maximumColumnSelection = new System.Windows.Forms.ComboBox();
			this.m_maximumLimitLabel = new System.Windows.Forms.Label();
			this.m_valueColumnSelectionPanel = new System.Windows.Forms.Panel();
			this.m_valueLineColorButton = new System.Windows.Forms.Button();
			this.m_valueColumnSelection = new System.Windows.Forms.ComboBox();
			this.m_valueColumnLabel = new System.Windows.Forms.Label();
			this.m_colorDialog = new System.Windows.Forms.ColorDialog();
			((System.ComponentModel.ISupportInitialize)(this.m_sampleWindowSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_maximumSampleSize)).BeginInit();
			this.m_tabs.SuspendLayout();
			this.m_apperancePage.SuspendLayout();
			this.m_graphSizePanel.SuspendLayout();
			this.m_graphPanel.SuspendLayout();
			this.m_behaviorPage.SuspendLayout();
			this.m_limitsPanel.SuspendLayout();
			this.m_valueColumnSelectionPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = resources.GetString("m_okButton.AccessibleDescription");
			this.m_okButton.AccessibleName = resources.GetString("m_okButton.AccessibleName");
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
			this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
			this.m_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
			this.m_okButton.Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
			this.m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
			this.m_okButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
			this.m_okButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
			this.m_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
			this.m_okButton.ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
			this.m_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
			this.m_okButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
			this.m_okButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
			this.m_okButton.TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
			this.m_okButton.Text = resources.GetString("m_okButton.Text");
			this.m_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
			this.m_okButton.Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
			this.m_okButton.Click += new System.EventHandler(this.Ok_Click);
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
			this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
			this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
			this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
			this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
			this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
			this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
			this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
			this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
			this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
			this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
			this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
			this.m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
			this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
			this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
			this.m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
			// 
			// m_maximumSampleSizeLabel
			// 
			this.m_maximumSampleSizeLabel.AccessibleDescription = resources.GetString("m_maximumSampleSizeLabel.AccessibleDescription");
			this.m_maximumSampleSizeLabel.AccessibleName = resources.GetString("m_maximumSampleSizeLabel.AccessibleName");
			this.m_maximumSampleSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximumSampleSizeLabel.Anchor")));
			this.m_maximumSampleSizeLabel.AutoSize = ((bool)(resources.GetObject("m_maximumSampleSizeLabel.AutoSize")));
			this.m_maximumSampleSizeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximumSampleSizeLabel.Dock")));
			this.m_maximumSampleSizeLabel.Enabled = ((bool)(resources.GetObject("m_maximumSampleSizeLabel.Enabled")));
			this.m_maximumSampleSizeLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_maximumSampleSizeLabel.Font")));
			this.m_maximumSampleSizeLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_maximumSampleSizeLabel.Image")));
			this.m_maximumSampleSizeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumSampleSizeLabel.ImageAlign")));
			this.m_maximumSampleSizeLabel.ImageIndex = ((int)(resources.GetObject("m_maximumSampleSizeLabel.ImageIndex")));
			this.m_maximumSampleSizeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximumSampleSizeLabel.ImeMode")));
			this.m_maximumSampleSizeLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_maximumSampleSizeLabel.Location")));
			this.m_maximumSampleSizeLabel.Name = "m_maximumSampleSizeLabel";
			this.m_maximumSampleSizeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximumSampleSizeLabel.RightToLeft")));
			this.m_maximumSampleSizeLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_maximumSampleSizeLabel.Size")));
			this.m_maximumSampleSizeLabel.TabIndex = ((int)(resources.GetObject("m_maximumSampleSizeLabel.TabIndex")));
			this.m_maximumSampleSizeLabel.Text = resources.GetString("m_maximumSampleSizeLabel.Text");
			this.m_maximumSampleSizeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumSampleSizeLabel.TextAlign")));
			this.m_maximumSampleSizeLabel.Visible = ((bool)(resources.GetObject("m_maximumSampleSizeLabel.Visible")));
			// 
			// m_sampleWindowSize
			// 
			this.m_sampleWindowSize.AccessibleDescription = resources.GetString("m_sampleWindowSize.AccessibleDescription");
			this.m_sampleWindowSize.AccessibleName = resources.GetString("m_sampleWindowSize.AccessibleName");
			this.m_sampleWindowSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_sampleWindowSize.Anchor")));
			this.m_sampleWindowSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_sampleWindowSize.Dock")));
			this.m_sampleWindowSize.Enabled = ((bool)(resources.GetObject("m_sampleWindowSize.Enabled")));
			this.m_sampleWindowSize.Font = ((System.Drawing.Font)(resources.GetObject("m_sampleWindowSize.Font")));
			this.m_sampleWindowSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_sampleWindowSize.ImeMode")));
			this.m_sampleWindowSize.Location = ((System.Drawing.Point)(resources.GetObject("m_sampleWindowSize.Location")));
			this.m_sampleWindowSize.Maximum = new System.Decimal(new int[] {
																			   500,
																			   0,
																			   0,
																			   0});
			this.m_sampleWindowSize.Minimum = new System.Decimal(new int[] {
																			   31,
																			   0,
																			   0,
																			   0});
			this.m_sampleWindowSize.Name = "m_sampleWindowSize";
			this.m_sampleWindowSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_sampleWindowSize.RightToLeft")));
			this.m_sampleWindowSize.Size = ((System.Drawing.Size)(resources.GetObject("m_sampleWindowSize.Size")));
			this.m_sampleWindowSize.TabIndex = ((int)(resources.GetObject("m_sampleWindowSize.TabIndex")));
			this.m_sampleWindowSize.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_sampleWindowSize.TextAlign")));
			this.m_sampleWindowSize.ThousandsSeparator = ((bool)(resources.GetObject("m_sampleWindowSize.ThousandsSeparator")));
			this.m_sampleWindowSize.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_sampleWindowSize.UpDownAlign")));
			this.m_sampleWindowSize.Value = new System.Decimal(new int[] {
																			 50,
																			 0,
																			 0,
																			 0});
			this.m_sampleWindowSize.Visible = ((bool)(resources.GetObject("m_sampleWindowSize.Visible")));
			// 
			// m_maximumSampleLabel
			// 
			this.m_maximumSampleLabel.AccessibleDescription = resources.GetString("m_maximumSampleLabel.AccessibleDescription");
			this.m_maximumSampleLabel.AccessibleName = resources.GetString("m_maximumSampleLabel.AccessibleName");
			this.m_maximumSampleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximumSampleLabel.Anchor")));
			this.m_maximumSampleLabel.AutoSize = ((bool)(resources.GetObject("m_maximumSampleLabel.AutoSize")));
			this.m_maximumSampleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximumSampleLabel.Dock")));
			this.m_maximumSampleLabel.Enabled = ((bool)(resources.GetObject("m_maximumSampleLabel.Enabled")));
			this.m_maximumSampleLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_maximumSampleLabel.Font")));
			this.m_maximumSampleLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_maximumSampleLabel.Image")));
			this.m_maximumSampleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumSampleLabel.ImageAlign")));
			this.m_maximumSampleLabel.ImageIndex = ((int)(resources.GetObject("m_maximumSampleLabel.ImageIndex")));
			this.m_maximumSampleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximumSampleLabel.ImeMode")));
			this.m_maximumSampleLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_maximumSampleLabel.Location")));
			this.m_maximumSampleLabel.Name = "m_maximumSampleLabel";
			this.m_maximumSampleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximumSampleLabel.RightToLeft")));
			this.m_maximumSampleLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_maximumSampleLabel.Size")));
			this.m_maximumSampleLabel.TabIndex = ((int)(resources.GetObject("m_maximumSampleLabel.TabIndex")));
			this.m_maximumSampleLabel.Text = resources.GetString("m_maximumSampleLabel.Text");
			this.m_maximumSampleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumSampleLabel.TextAlign")));
			this.m_maximumSampleLabel.Visible = ((bool)(resources.GetObject("m_maximumSampleLabel.Visible")));
			// 
			// m_maximumSampleSize
			// 
			this.m_maximumSampleSize.AccessibleDescription = resources.GetString("m_maximumSampleSize.AccessibleDescription");
			this.m_maximumSampleSize.AccessibleName = resources.GetString("m_maximumSampleSize.AccessibleName");
			this.m_maximumSampleSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximumSampleSize.Anchor")));
			this.m_maximumSampleSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximumSampleSize.Dock")));
			this.m_maximumSampleSize.Enabled = ((bool)(resources.GetObject("m_maximumSampleSize.Enabled")));
			this.m_maximumSampleSize.Font = ((System.Drawing.Font)(resources.GetObject("m_maximumSampleSize.Font")));
			this.m_maximumSampleSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximumSampleSize.ImeMode")));
			this.m_maximumSampleSize.Location = ((System.Drawing.Point)(resources.GetObject("m_maximumSampleSize.Location")));
			this.m_maximumSampleSize.Maximum = new System.Decimal(new int[] {
																				5000,
																				0,
																				0,
																				0});
			this.m_maximumSampleSize.Minimum = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				0});
			this.m_maximumSampleSize.Name = "m_maximumSampleSize";
			this.m_maximumSampleSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximumSampleSize.RightToLeft")));
			this.m_maximumSampleSize.Size = ((System.Drawing.Size)(resources.GetObject("m_maximumSampleSize.Size")));
			this.m_maximumSampleSize.TabIndex = ((int)(resources.GetObject("m_maximumSampleSize.TabIndex")));
			this.m_maximumSampleSize.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_maximumSampleSize.TextAlign")));
			this.m_maximumSampleSize.ThousandsSeparator = ((bool)(resources.GetObject("m_maximumSampleSize.ThousandsSeparator")));
			this.m_maximumSampleSize.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_maximumSampleSize.UpDownAlign")));
			this.m_maximumSampleSize.Value = new System.Decimal(new int[] {
																			 500,
																			 0,
																			 0,
																			 0});
			this.m_maximumSampleSize.Visible = ((bool)(resources.GetObject("m_maximumSampleSize.Visible")));
			// 
			// m_tabs
			// 
			this.m_tabs.AccessibleDescription = resources.GetString("m_tabs.AccessibleDescription");
			this.m_tabs.AccessibleName = resources.GetString("m_tabs.AccessibleName");
			this.m_tabs.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("m_tabs.Alignment")));
			this.m_tabs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_tabs.Anchor")));
			this.m_tabs.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("m_tabs.Appearance")));
			this.m_tabs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_tabs.BackgroundImage")));
			this.m_tabs.Controls.Add(this.m_apperancePage);
			this.m_tabs.Controls.Add(this.m_behaviorPage);
			this.m_tabs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_tabs.Dock")));
			this.m_tabs.Enabled = ((bool)(resources.GetObject("m_tabs.Enabled")));
			this.m_tabs.Font = ((System.Drawing.Font)(resources.GetObject("m_tabs.Font")));
			this.m_tabs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_tabs.ImeMode")));
			this.m_tabs.ItemSize = ((System.Drawing.Size)(resources.GetObject("m_tabs.ItemSize")));
			this.m_tabs.Location = ((System.Drawing.Point)(resources.GetObject("m_tabs.Location")));
			this.m_tabs.Name = "m_tabs";
			this.m_tabs.Padding = ((System.Drawing.Point)(resources.GetObject("m_tabs.Padding")));
			this.m_tabs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_tabs.RightToLeft")));
			this.m_tabs.SelectedIndex = 0;
			this.m_tabs.ShowToolTips = ((bool)(resources.GetObject("m_tabs.ShowToolTips")));
			this.m_tabs.Size = ((System.Drawing.Size)(resources.GetObject("m_tabs.Size")));
			this.m_tabs.TabIndex = ((int)(resources.GetObject("m_tabs.TabIndex")));
			this.m_tabs.Text = resources.GetString("m_tabs.Text");
			this.m_tabs.Visible = ((bool)(resources.GetObject("m_tabs.Visible")));
			// 
			// m_apperancePage
			// 
			this.m_apperancePage.AccessibleDescription = resources.GetString("m_apperancePage.AccessibleDescription");
			this.m_apperancePage.AccessibleName = resources.GetString("m_apperancePage.AccessibleName");
			this.m_apperancePage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_apperancePage.Anchor")));
			this.m_apperancePage.AutoScroll = ((bool)(resources.GetObject("m_apperancePage.AutoScroll")));
			this.m_apperancePage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_apperancePage.AutoScrollMargin")));
			this.m_apperancePage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_apperancePage.AutoScrollMinSize")));
			this.m_apperancePage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_apperancePage.BackgroundImage")));
			this.m_apperancePage.Controls.Add(this.m_graphSizePanel);
			this.m_apperancePage.Controls.Add(this.m_showTitleOption);
			this.m_apperancePage.Controls.Add(this.m_graphPanel);
			this.m_apperancePage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_apperancePage.Dock")));
			this.m_apperancePage.Enabled = ((bool)(resources.GetObject("m_apperancePage.Enabled")));
			this.m_apperancePage.Font = ((System.Drawing.Font)(resources.GetObject("m_apperancePage.Font")));
			this.m_apperancePage.ImageIndex = ((int)(resources.GetObject("m_apperancePage.ImageIndex")));
			this.m_apperancePage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_apperancePage.ImeMode")));
			this.m_apperancePage.Location = ((System.Drawing.Point)(resources.GetObject("m_apperancePage.Location")));
			this.m_apperancePage.Name = "m_apperancePage";
			this.m_apperancePage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_apperancePage.RightToLeft")));
			this.m_apperancePage.Size = ((System.Drawing.Size)(resources.GetObject("m_apperancePage.Size")));
			this.m_apperancePage.TabIndex = ((int)(resources.GetObject("m_apperancePage.TabIndex")));
			this.m_apperancePage.Text = resources.GetString("m_apperancePage.Text");
			this.m_apperancePage.ToolTipText = resources.GetString("m_apperancePage.ToolTipText");
			this.m_apperancePage.Visible = ((bool)(resources.GetObject("m_apperancePage.Visible")));
			// 
			// m_graphSizePanel
			// 
			this.m_graphSizePanel.AccessibleDescription = resources.GetString("m_graphSizePanel.AccessibleDescription");
			this.m_graphSizePanel.AccessibleName = resources.GetString("m_graphSizePanel.AccessibleName");
			this.m_graphSizePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_graphSizePanel.Anchor")));
			this.m_graphSizePanel.AutoScroll = ((bool)(resources.GetObject("m_graphSizePanel.AutoScroll")));
			this.m_graphSizePanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_graphSizePanel.AutoScrollMargin")));
			this.m_graphSizePanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_graphSizePanel.AutoScrollMinSize")));
			this.m_graphSizePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_graphSizePanel.BackgroundImage")));
			this.m_graphSizePanel.Controls.Add(this.m_sampleWindowSizeLabel);
			this.m_graphSizePanel.Controls.Add(this.m_sampleWindowLabel);
			this.m_graphSizePanel.Controls.Add(this.m_maximumSampleLabel);
			this.m_graphSizePanel.Controls.Add(this.m_maximumSampleSize);
			this.m_graphSizePanel.Controls.Add(this.m_maximumSampleSizeLabel);
			this.m_graphSizePanel.Controls.Add(this.m_sampleWindowSize);
			this.m_graphSizePanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_graphSizePanel.Dock")));
			this.m_graphSizePanel.Enabled = ((bool)(resources.GetObject("m_graphSizePanel.Enabled")));
			this.m_graphSizePanel.Font = ((System.Drawing.Font)(resources.GetObject("m_graphSizePanel.Font")));
			this.m_graphSizePanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_graphSizePanel.ImeMode")));
			this.m_graphSizePanel.Location = ((System.Drawing.Point)(resources.GetObject("m_graphSizePanel.Location")));
			this.m_graphSizePanel.Name = "m_graphSizePanel";
			this.m_graphSizePanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_graphSizePanel.RightToLeft")));
			this.m_graphSizePanel.Size = ((System.Drawing.Size)(resources.GetObject("m_graphSizePanel.Size")));
			this.m_graphSizePanel.TabIndex = ((int)(resources.GetObject("m_graphSizePanel.TabIndex")));
			this.m_graphSizePanel.Text = resources.GetString("m_graphSizePanel.Text");
			this.m_graphSizePanel.Visible = ((bool)(resources.GetObject("m_graphSizePanel.Visible")));
			// 
			// m_sampleWindowSizeLabel
			// 
			this.m_sampleWindowSizeLabel.AccessibleDescription = resources.GetString("m_sampleWindowSizeLabel.AccessibleDescription");
			this.m_sampleWindowSizeLabel.AccessibleName = resources.GetString("m_sampleWindowSizeLabel.AccessibleName");
			this.m_sampleWindowSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_sampleWindowSizeLabel.Anchor")));
			this.m_sampleWindowSizeLabel.AutoSize = ((bool)(resources.GetObject("m_sampleWindowSizeLabel.AutoSize")));
			this.m_sampleWindowSizeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_sampleWindowSizeLabel.Dock")));
			this.m_sampleWindowSizeLabel.Enabled = ((bool)(resources.GetObject("m_sampleWindowSizeLabel.Enabled")));
			this.m_sampleWindowSizeLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_sampleWindowSizeLabel.Font")));
			this.m_sampleWindowSizeLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_sampleWindowSizeLabel.Image")));
			this.m_sampleWindowSizeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sampleWindowSizeLabel.ImageAlign")));
			this.m_sampleWindowSizeLabel.ImageIndex = ((int)(resources.GetObject("m_sampleWindowSizeLabel.ImageIndex")));
			this.m_sampleWindowSizeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_sampleWindowSizeLabel.ImeMode")));
			this.m_sampleWindowSizeLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_sampleWindowSizeLabel.Location")));
			this.m_sampleWindowSizeLabel.Name = "m_sampleWindowSizeLabel";
			this.m_sampleWindowSizeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_sampleWindowSizeLabel.RightToLeft")));
			this.m_sampleWindowSizeLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_sampleWindowSizeLabel.Size")));
			this.m_sampleWindowSizeLabel.TabIndex = ((int)(resources.GetObject("m_sampleWindowSizeLabel.TabIndex")));
			this.m_sampleWindowSizeLabel.Text = resources.GetString("m_sampleWindowSizeLabel.Text");
			this.m_sampleWindowSizeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sampleWindowSizeLabel.TextAlign")));
			this.m_sampleWindowSizeLabel.Visible = ((bool)(resources.GetObject("m_sampleWindowSizeLabel.Visible")));
			// 
			// m_sampleWindowLabel
			// 
			this.m_sampleWindowLabel.AccessibleDescription = resources.GetString("m_sampleWindowLabel.AccessibleDescription");
			this.m_sampleWindowLabel.AccessibleName = resources.GetString("m_sampleWindowLabel.AccessibleName");
			this.m_sampleWindowLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_sampleWindowLabel.Anchor")));
			this.m_sampleWindowLabel.AutoSize = ((bool)(resources.GetObject("m_sampleWindowLabel.AutoSize")));
			this.m_sampleWindowLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_sampleWindowLabel.Dock")));
			this.m_sampleWindowLabel.Enabled = ((bool)(resources.GetObject("m_sampleWindowLabel.Enabled")));
			this.m_sampleWindowLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_sampleWindowLabel.Font")));
			this.m_sampleWindowLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_sampleWindowLabel.Image")));
			this.m_sampleWindowLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sampleWindowLabel.ImageAlign")));
			this.m_sampleWindowLabel.ImageIndex = ((int)(resources.GetObject("m_sampleWindowLabel.ImageIndex")));
			this.m_sampleWindowLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_sampleWindowLabel.ImeMode")));
			this.m_sampleWindowLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_sampleWindowLabel.Location")));
			this.m_sampleWindowLabel.Name = "m_sampleWindowLabel";
			this.m_sampleWindowLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_sampleWindowLabel.RightToLeft")));
			this.m_sampleWindowLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_sampleWindowLabel.Size")));
			this.m_sampleWindowLabel.TabIndex = ((int)(resources.GetObject("m_sampleWindowLabel.TabIndex")));
			this.m_sampleWindowLabel.Text = resources.GetString("m_sampleWindowLabel.Text");
			this.m_sampleWindowLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sampleWindowLabel.TextAlign")));
			this.m_sampleWindowLabel.Visible = ((bool)(resources.GetObject("m_sampleWindowLabel.Visible")));
			// 
			// m_showTitleOption
			// 
			this.m_showTitleOption.AccessibleDescription = resources.GetString("m_showTitleOption.AccessibleDescription");
			this.m_showTitleOption.AccessibleName = resources.GetString("m_showTitleOption.AccessibleName");
			this.m_showTitleOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_showTitleOption.Anchor")));
			this.m_showTitleOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_showTitleOption.Appearance")));
			this.m_showTitleOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_showTitleOption.BackgroundImage")));
			this.m_showTitleOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showTitleOption.CheckAlign")));
			this.m_showTitleOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_showTitleOption.Dock")));
			this.m_showTitleOption.Enabled = ((bool)(resources.GetObject("m_showTitleOption.Enabled")));
			this.m_showTitleOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_showTitleOption.FlatStyle")));
			this.m_showTitleOption.Font = ((System.Drawing.Font)(resources.GetObject("m_showTitleOption.Font")));
			this.m_showTitleOption.Image = ((System.Drawing.Image)(resources.GetObject("m_showTitleOption.Image")));
			this.m_showTitleOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showTitleOption.ImageAlign")));
			this.m_showTitleOption.ImageIndex = ((int)(resources.GetObject("m_showTitleOption.ImageIndex")));
			this.m_showTitleOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_showTitleOption.ImeMode")));
			this.m_showTitleOption.Location = ((System.Drawing.Point)(resources.GetObject("m_showTitleOption.Location")));
			this.m_showTitleOption.Name = "m_showTitleOption";
			this.m_showTitleOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_showTitleOption.RightToLeft")));
			this.m_showTitleOption.Size = ((System.Drawing.Size)(resources.GetObject("m_showTitleOption.Size")));
			this.m_showTitleOption.TabIndex = ((int)(resources.GetObject("m_showTitleOption.TabIndex")));
			this.m_showTitleOption.Text = resources.GetString("m_showTitleOption.Text");
			this.m_showTitleOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showTitleOption.TextAlign")));
			this.m_showTitleOption.Visible = ((bool)(resources.GetObject("m_showTitleOption.Visible")));
			// 
			// m_graphPanel
			// 
			this.m_graphPanel.AccessibleDescription = resources.GetString("m_graphPanel.AccessibleDescription");
			this.m_graphPanel.AccessibleName = resources.GetString("m_graphPanel.AccessibleName");
			this.m_graphPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_graphPanel.Anchor")));
			this.m_graphPanel.AutoScroll = ((bool)(resources.GetObject("m_graphPanel.AutoScroll")));
			this.m_graphPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_graphPanel.AutoScrollMargin")));
			this.m_graphPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_graphPanel.AutoScrollMinSize")));
			this.m_graphPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_graphPanel.BackgroundImage")));
			this.m_graphPanel.Controls.Add(this.m_xAxisFormatText);
			this.m_graphPanel.Controls.Add(this.m_yAxisFormatText);
			this.m_graphPanel.Controls.Add(this.m_xAxisFormatLabel);
			this.m_graphPanel.Controls.Add(this.m_yAxisFormatLabel);
			this.m_graphPanel.Controls.Add(this.m_yAxisOption);
			this.m_graphPanel.Controls.Add(this.m_xAxisOption);
			this.m_graphPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_graphPanel.Dock")));
			this.m_graphPanel.Enabled = ((bool)(resources.GetObject("m_graphPanel.Enabled")));
			this.m_graphPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_graphPanel.Font")));
			this.m_graphPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_graphPanel.ImeMode")));
			this.m_graphPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_graphPanel.Location")));
			this.m_graphPanel.Name = "m_graphPanel";
			this.m_graphPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_graphPanel.RightToLeft")));
			this.m_graphPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_graphPanel.Size")));
			this.m_graphPanel.TabIndex = ((int)(resources.GetObject("m_graphPanel.TabIndex")));
			this.m_graphPanel.Text = resources.GetString("m_graphPanel.Text");
			this.m_graphPanel.Visible = ((bool)(resources.GetObject("m_graphPanel.Visible")));
			// 
			// m_xAxisFormatText
			// 
			this.m_xAxisFormatText.AccessibleDescription = resources.GetString("m_xAxisFormatText.AccessibleDescription");
			this.m_xAxisFormatText.AccessibleName = resources.GetString("m_xAxisFormatText.AccessibleName");
			this.m_xAxisFormatText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_xAxisFormatText.Anchor")));
			this.m_xAxisFormatText.AutoSize = ((bool)(resources.GetObject("m_xAxisFormatText.AutoSize")));
			this.m_xAxisFormatText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_xAxisFormatText.BackgroundImage")));
			this.m_xAxisFormatText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_xAxisFormatText.Dock")));
			this.m_xAxisFormatText.Enabled = ((bool)(resources.GetObject("m_xAxisFormatText.Enabled")));
			this.m_xAxisFormatText.Font = ((System.Drawing.Font)(resources.GetObject("m_xAxisFormatText.Font")));
			this.m_xAxisFormatText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_xAxisFormatText.ImeMode")));
			this.m_xAxisFormatText.Location = ((System.Drawing.Point)(resources.GetObject("m_xAxisFormatText.Location")));
			this.m_xAxisFormatText.MaxLength = ((int)(resources.GetObject("m_xAxisFormatText.MaxLength")));
			this.m_xAxisFormatText.Multiline = ((bool)(resources.GetObject("m_xAxisFormatText.Multiline")));
			this.m_xAxisFormatText.Name = "m_xAxisFormatText";
			this.m_xAxisFormatText.PasswordChar = ((char)(resources.GetObject("m_xAxisFormatText.PasswordChar")));
			this.m_xAxisFormatText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_xAxisFormatText.RightToLeft")));
			this.m_xAxisFormatText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_xAxisFormatText.ScrollBars")));
			this.m_xAxisFormatText.Size = ((System.Drawing.Size)(resources.GetObject("m_xAxisFormatText.Size")));
			this.m_xAxisFormatText.TabIndex = ((int)(resources.GetObject("m_xAxisFormatText.TabIndex")));
			this.m_xAxisFormatText.Text = resources.GetString("m_xAxisFormatText.Text");
			this.m_xAxisFormatText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_xAxisFormatText.TextAlign")));
			this.m_xAxisFormatText.Visible = ((bool)(resources.GetObject("m_xAxisFormatText.Visible")));
			this.m_xAxisFormatText.WordWrap = ((bool)(resources.GetObject("m_xAxisFormatText.WordWrap")));
			// 
			// m_yAxisFormatText
			// 
			this.m_yAxisFormatText.AccessibleDescription = resources.GetString("m_yAxisFormatText.AccessibleDescription");
			this.m_yAxisFormatText.AccessibleName = resources.GetString("m_yAxisFormatText.AccessibleName");
			this.m_yAxisFormatText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_yAxisFormatText.Anchor")));
			this.m_yAxisFormatText.AutoSize = ((bool)(resources.GetObject("m_yAxisFormatText.AutoSize")));
			this.m_yAxisFormatText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_yAxisFormatText.BackgroundImage")));
			this.m_yAxisFormatText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_yAxisFormatText.Dock")));
			this.m_yAxisFormatText.Enabled = ((bool)(resources.GetObject("m_yAxisFormatText.Enabled")));
			this.m_yAxisFormatText.Font = ((System.Drawing.Font)(resources.GetObject("m_yAxisFormatText.Font")));
			this.m_yAxisFormatText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_yAxisFormatText.ImeMode")));
			this.m_yAxisFormatText.Location = ((System.Drawing.Point)(resources.GetObject("m_yAxisFormatText.Location")));
			this.m_yAxisFormatText.MaxLength = ((int)(resources.GetObject("m_yAxisFormatText.MaxLength")));
			this.m_yAxisFormatText.Multiline = ((bool)(resources.GetObject("m_yAxisFormatText.Multiline")));
			this.m_yAxisFormatText.Name = "m_yAxisFormatText";
			this.m_yAxisFormatText.PasswordChar = ((char)(resources.GetObject("m_yAxisFormatText.PasswordChar")));
			this.m_yAxisFormatText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_yAxisFormatText.RightToLeft")));
			this.m_yAxisFormatText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_yAxisFormatText.ScrollBars")));
			this.m_yAxisFormatText.Size = ((System.Drawing.Size)(resources.GetObject("m_yAxisFormatText.Size")));
			this.m_yAxisFormatText.TabIndex = ((int)(resources.GetObject("m_yAxisFormatText.TabIndex")));
			this.m_yAxisFormatText.Text = resources.GetString("m_yAxisFormatText.Text");
			this.m_yAxisFormatText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_yAxisFormatText.TextAlign")));
			this.m_yAxisFormatText.Visible = ((bool)(resources.GetObject("m_yAxisFormatText.Visible")));
			this.m_yAxisFormatText.WordWrap = ((bool)(resources.GetObject("m_yAxisFormatText.WordWrap")));
			// 
			// m_xAxisFormatLabel
			// 
			this.m_xAxisFormatLabel.AccessibleDescription = resources.GetString("m_xAxisFormatLabel.AccessibleDescription");
			this.m_xAxisFormatLabel.AccessibleName = resources.GetString("m_xAxisFormatLabel.AccessibleName");
			this.m_xAxisFormatLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_xAxisFormatLabel.Anchor")));
			this.m_xAxisFormatLabel.AutoSize = ((bool)(resources.GetObject("m_xAxisFormatLabel.AutoSize")));
			this.m_xAxisFormatLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_xAxisFormatLabel.Dock")));
			this.m_xAxisFormatLabel.Enabled = ((bool)(resources.GetObject("m_xAxisFormatLabel.Enabled")));
			this.m_xAxisFormatLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_xAxisFormatLabel.Font")));
			this.m_xAxisFormatLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_xAxisFormatLabel.Image")));
			this.m_xAxisFormatLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_xAxisFormatLabel.ImageAlign")));
			this.m_xAxisFormatLabel.ImageIndex = ((int)(resources.GetObject("m_xAxisFormatLabel.ImageIndex")));
			this.m_xAxisFormatLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_xAxisFormatLabel.ImeMode")));
			this.m_xAxisFormatLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_xAxisFormatLabel.Location")));
			this.m_xAxisFormatLabel.Name = "m_xAxisFormatLabel";
			this.m_xAxisFormatLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_xAxisFormatLabel.RightToLeft")));
			this.m_xAxisFormatLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_xAxisFormatLabel.Size")));
			this.m_xAxisFormatLabel.TabIndex = ((int)(resources.GetObject("m_xAxisFormatLabel.TabIndex")));
			this.m_xAxisFormatLabel.Text = resources.GetString("m_xAxisFormatLabel.Text");
			this.m_xAxisFormatLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_xAxisFormatLabel.TextAlign")));
			this.m_xAxisFormatLabel.Visible = ((bool)(resources.GetObject("m_xAxisFormatLabel.Visible")));
			// 
			// m_yAxisFormatLabel
			// 
			this.m_yAxisFormatLabel.AccessibleDescription = resources.GetString("m_yAxisFormatLabel.AccessibleDescription");
			this.m_yAxisFormatLabel.AccessibleName = resources.GetString("m_yAxisFormatLabel.AccessibleName");
			this.m_yAxisFormatLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_yAxisFormatLabel.Anchor")));
			this.m_yAxisFormatLabel.AutoSize = ((bool)(resources.GetObject("m_yAxisFormatLabel.AutoSize")));
			this.m_yAxisFormatLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_yAxisFormatLabel.Dock")));
			this.m_yAxisFormatLabel.Enabled = ((bool)(resources.GetObject("m_yAxisFormatLabel.Enabled")));
			this.m_yAxisFormatLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_yAxisFormatLabel.Font")));
			this.m_yAxisFormatLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_yAxisFormatLabel.Image")));
			this.m_yAxisFormatLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_yAxisFormatLabel.ImageAlign")));
			this.m_yAxisFormatLabel.ImageIndex = ((int)(resources.GetObject("m_yAxisFormatLabel.ImageIndex")));
			this.m_yAxisFormatLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_yAxisFormatLabel.ImeMode")));
			this.m_yAxisFormatLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_yAxisFormatLabel.Location")));
			this.m_yAxisFormatLabel.Name = "m_yAxisFormatLabel";
			this.m_yAxisFormatLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_yAxisFormatLabel.RightToLeft")));
			this.m_yAxisFormatLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_yAxisFormatLabel.Size")));
			this.m_yAxisFormatLabel.TabIndex = ((int)(resources.GetObject("m_yAxisFormatLabel.TabIndex")));
			this.m_yAxisFormatLabel.Text = resources.GetString("m_yAxisFormatLabel.Text");
			this.m_yAxisFormatLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_yAxisFormatLabel.TextAlign")));
			this.m_yAxisFormatLabel.Visible = ((bool)(resources.GetObject("m_yAxisFormatLabel.Visible")));
			// 
			// m_yAxisOption
			// 
			this.m_yAxisOption.AccessibleDescription = resources.GetString("m_yAxisOption.AccessibleDescription");
			this.m_yAxisOption.AccessibleName = resources.GetString("m_yAxisOption.AccessibleName");
			this.m_yAxisOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_yAxisOption.Anchor")));
			this.m_yAxisOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_yAxisOption.Appearance")));
			this.m_yAxisOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_yAxisOption.BackgroundImage")));
			this.m_yAxisOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_yAxisOption.CheckAlign")));
			this.m_yAxisOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_yAxisOption.Dock")));
			this.m_yAxisOption.Enabled = ((bool)(resources.GetObject("m_yAxisOption.Enabled")));
			this.m_yAxisOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_yAxisOption.FlatStyle")));
			this.m_yAxisOption.Font = ((System.Drawing.Font)(resources.GetObject("m_yAxisOption.Font")));
			this.m_yAxisOption.Image = ((System.Drawing.Image)(resources.GetObject("m_yAxisOption.Image")));
			this.m_yAxisOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_yAxisOption.ImageAlign")));
			this.m_yAxisOption.ImageIndex = ((int)(resources.GetObject("m_yAxisOption.ImageIndex")));
			this.m_yAxisOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_yAxisOption.ImeMode")));
			this.m_yAxisOption.Location = ((System.Drawing.Point)(resources.GetObject("m_yAxisOption.Location")));
			this.m_yAxisOption.Name = "m_yAxisOption";
			this.m_yAxisOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_yAxisOption.RightToLeft")));
			this.m_yAxisOption.Size = ((System.Drawing.Size)(resources.GetObject("m_yAxisOption.Size")));
			this.m_yAxisOption.TabIndex = ((int)(resources.GetObject("m_yAxisOption.TabIndex")));
			this.m_yAxisOption.Text = resources.GetString("m_yAxisOption.Text");
			this.m_yAxisOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_yAxisOption.TextAlign")));
			this.m_yAxisOption.Visible = ((bool)(resources.GetObject("m_yAxisOption.Visible")));
			this.m_yAxisOption.CheckedChanged += new System.EventHandler(this.Dependent_CheckedChanged);
			// 
			// m_xAxisOption
			// 
			this.m_xAxisOption.AccessibleDescription = resources.GetString("m_xAxisOption.AccessibleDescription");
			this.m_xAxisOption.AccessibleName = resources.GetString("m_xAxisOption.AccessibleName");
			this.m_xAxisOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_xAxisOption.Anchor")));
			this.m_xAxisOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_xAxisOption.Appearance")));
			this.m_xAxisOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_xAxisOption.BackgroundImage")));
			this.m_xAxisOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_xAxisOption.CheckAlign")));
			this.m_xAxisOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_xAxisOption.Dock")));
			this.m_xAxisOption.Enabled = ((bool)(resources.GetObject("m_xAxisOption.Enabled")));
			this.m_xAxisOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_xAxisOption.FlatStyle")));
			this.m_xAxisOption.Font = ((System.Drawing.Font)(resources.GetObject("m_xAxisOption.Font")));
			this.m_xAxisOption.Image = ((System.Drawing.Image)(resources.GetObject("m_xAxisOption.Image")));
			this.m_xAxisOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_xAxisOption.ImageAlign")));
			this.m_xAxisOption.ImageIndex = ((int)(resources.GetObject("m_xAxisOption.ImageIndex")));
			this.m_xAxisOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_xAxisOption.ImeMode")));
			this.m_xAxisOption.Location = ((System.Drawing.Point)(resources.GetObject("m_xAxisOption.Location")));
			this.m_xAxisOption.Name = "m_xAxisOption";
			this.m_xAxisOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_xAxisOption.RightToLeft")));
			this.m_xAxisOption.Size = ((System.Drawing.Size)(resources.GetObject("m_xAxisOption.Size")));
			this.m_xAxisOption.TabIndex = ((int)(resources.GetObject("m_xAxisOption.TabIndex")));
			this.m_xAxisOption.Text = resources.GetString("m_xAxisOption.Text");
			this.m_xAxisOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_xAxisOption.TextAlign")));
			this.m_xAxisOption.Visible = ((bool)(resources.GetObject("m_xAxisOption.Visible")));
			this.m_xAxisOption.CheckedChanged += new System.EventHandler(this.Dependent_CheckedChanged);
			// 
			// m_behaviorPage
			// 
			this.m_behaviorPage.AccessibleDescription = resources.GetString("m_behaviorPage.AccessibleDescription");
			this.m_behaviorPage.AccessibleName = resources.GetString("m_behaviorPage.AccessibleName");
			this.m_behaviorPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_behaviorPage.Anchor")));
			this.m_behaviorPage.AutoScroll = ((bool)(resources.GetObject("m_behaviorPage.AutoScroll")));
			this.m_behaviorPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_behaviorPage.AutoScrollMargin")));
			this.m_behaviorPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_behaviorPage.AutoScrollMinSize")));
			this.m_behaviorPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_behaviorPage.BackgroundImage")));
			this.m_behaviorPage.Controls.Add(this.m_limitsOption);
			this.m_behaviorPage.Controls.Add(this.m_limitsPanel);
			this.m_behaviorPage.Controls.Add(this.m_valueColumnSelectionPanel);
			this.m_behaviorPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_behaviorPage.Dock")));
			this.m_behaviorPage.Enabled = ((bool)(resources.GetObject("m_behaviorPage.Enabled")));
			this.m_behaviorPage.Font = ((System.Drawing.Font)(resources.GetObject("m_behaviorPage.Font")));
			this.m_behaviorPage.ImageIndex = ((int)(resources.GetObject("m_behaviorPage.ImageIndex")));
			this.m_behaviorPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_behaviorPage.ImeMode")));
			this.m_behaviorPage.Location = ((System.Drawing.Point)(resources.GetObject("m_behaviorPage.Location")));
			this.m_behaviorPage.Name = "m_behaviorPage";
			this.m_behaviorPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_behaviorPage.RightToLeft")));
			this.m_behaviorPage.Size = ((System.Drawing.Size)(resources.GetObject("m_behaviorPage.Size")));
			this.m_behaviorPage.TabIndex = ((int)(resources.GetObject("m_behaviorPage.TabIndex")));
			this.m_behaviorPage.Text = resources.GetString("m_behaviorPage.Text");
			this.m_behaviorPage.ToolTipText = resources.GetString("m_behaviorPage.ToolTipText");
			this.m_behaviorPage.Visible = ((bool)(resources.GetObject("m_behaviorPage.Visible")));
			// 
			// m_limitsOption
			// 
			this.m_limitsOption.AccessibleDescription = resources.GetString("m_limitsOption.AccessibleDescription");
			this.m_limitsOption.AccessibleName = resources.GetString("m_limitsOption.AccessibleName");
			this.m_limitsOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_limitsOption.Anchor")));
			this.m_limitsOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_limitsOption.Appearance")));
			this.m_limitsOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_limitsOption.BackgroundImage")));
			this.m_limitsOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_limitsOption.CheckAlign")));
			this.m_limitsOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_limitsOption.Dock")));
			this.m_limitsOption.Enabled = ((bool)(resources.GetObject("m_limitsOption.Enabled")));
			this.m_limitsOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_limitsOption.FlatStyle")));
			this.m_limitsOption.Font = ((System.Drawing.Font)(resources.GetObject("m_limitsOption.Font")));
			this.m_limitsOption.Image = ((System.Drawing.Image)(resources.GetObject("m_limitsOption.Image")));
			this.m_limitsOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_limitsOption.ImageAlign")));
			this.m_limitsOption.ImageIndex = ((int)(resources.GetObject("m_limitsOption.ImageIndex")));
			this.m_limitsOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_limitsOption.ImeMode")));
			this.m_limitsOption.Location = ((System.Drawing.Point)(resources.GetObject("m_limitsOption.Location")));
			this.m_limitsOption.Name = "m_limitsOption";
			this.m_limitsOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_limitsOption.RightToLeft")));
			this.m_limitsOption.Size = ((System.Drawing.Size)(resources.GetObject("m_limitsOption.Size")));
			this.m_limitsOption.TabIndex = ((int)(resources.GetObject("m_limitsOption.TabIndex")));
			this.m_limitsOption.Text = resources.GetString("m_limitsOption.Text");
			this.m_limitsOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_limitsOption.TextAlign")));
			this.m_limitsOption.Visible = ((bool)(resources.GetObject("m_limitsOption.Visible")));
			this.m_limitsOption.CheckedChanged += new System.EventHandler(this.Dependent_CheckedChanged);
			// 
			// m_limitsPanel
			// 
			this.m_limitsPanel.AccessibleDescription = resources.GetString("m_limitsPanel.AccessibleDescription");
			this.m_limitsPanel.AccessibleName = resources.GetString("m_limitsPanel.AccessibleName");
			this.m_limitsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_limitsPanel.Anchor")));
			this.m_limitsPanel.AutoScroll = ((bool)(resources.GetObject("m_limitsPanel.AutoScroll")));
			this.m_limitsPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_limitsPanel.AutoScrollMargin")));
			this.m_limitsPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_limitsPanel.AutoScrollMinSize")));
			this.m_limitsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_limitsPanel.BackgroundImage")));
			this.m_limitsPanel.Controls.Add(this.m_maximumLineColorButton);
			this.m_limitsPanel.Controls.Add(this.m_minimumLineColorButton);
			this.m_limitsPanel.Controls.Add(this.m_minimumColumnSelection);
			this.m_limitsPanel.Controls.Add(this.m_minimumLimitLabel);
			this.m_limitsPanel.Controls.Add(this.m_maximumColumnSelection);
			this.m_limitsPanel.Controls.Add(this.m_maximumLimitLabel);
			this.m_limitsPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_limitsPanel.Dock")));
			this.m_limitsPanel.Enabled = ((bool)(resources.GetObject("m_limitsPanel.Enabled")));
			this.m_limitsPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_limitsPanel.Font")));
			this.m_limitsPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_limitsPanel.ImeMode")));
			this.m_limitsPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_limitsPanel.Location")));
			this.m_limitsPanel.Name = "m_limitsPanel";
			this.m_limitsPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_limitsPanel.RightToLeft")));
			this.m_limitsPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_limitsPanel.Size")));
			this.m_limitsPanel.TabIndex = ((int)(resources.GetObject("m_limitsPanel.TabIndex")));
			this.m_limitsPanel.Text = resources.GetString("m_limitsPanel.Text");
			this.m_limitsPanel.Visible = ((bool)(resources.GetObject("m_limitsPanel.Visible")));
			// 
			// m_maximumLineColorButton
			// 
			this.m_maximumLineColorButton.AccessibleDescription = resources.GetString("m_maximumLineColorButton.AccessibleDescription");
			this.m_maximumLineColorButton.AccessibleName = resources.GetString("m_maximumLineColorButton.AccessibleName");
			this.m_maximumLineColorButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximumLineColorButton.Anchor")));
			this.m_maximumLineColorButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_maximumLineColorButton.BackgroundImage")));
			this.m_maximumLineColorButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximumLineColorButton.Dock")));
			this.m_maximumLineColorButton.Enabled = ((bool)(resources.GetObject("m_maximumLineColorButton.Enabled")));
			this.m_maximumLineColorButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_maximumLineColorButton.FlatStyle")));
			this.m_maximumLineColorButton.Font = ((System.Drawing.Font)(resources.GetObject("m_maximumLineColorButton.Font")));
			this.m_maximumLineColorButton.Image = ((System.Drawing.Image)(resources.GetObject("m_maximumLineColorButton.Image")));
			this.m_maximumLineColorButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumLineColorButton.ImageAlign")));
			this.m_maximumLineColorButton.ImageIndex = ((int)(resources.GetObject("m_maximumLineColorButton.ImageIndex")));
			this.m_maximumLineColorButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximumLineColorButton.ImeMode")));
			this.m_maximumLineColorButton.Location = ((System.Drawing.Point)(resources.GetObject("m_maximumLineColorButton.Location")));
			this.m_maximumLineColorButton.Name = "m_maximumLineColorButton";
			this.m_maximumLineColorButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximumLineColorButton.RightToLeft")));
			this.m_maximumLineColorButton.Size = ((System.Drawing.Size)(resources.GetObject("m_maximumLineColorButton.Size")));
			this.m_maximumLineColorButton.TabIndex = ((int)(resources.GetObject("m_maximumLineColorButton.TabIndex")));
			this.m_maximumLineColorButton.Text = resources.GetString("m_maximumLineColorButton.Text");
			this.m_maximumLineColorButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumLineColorButton.TextAlign")));
			this.m_maximumLineColorButton.Visible = ((bool)(resources.GetObject("m_maximumLineColorButton.Visible")));
			this.m_maximumLineColorButton.Click += new System.EventHandler(this.MaximumLineColorButton_Click);
			// 
			// m_minimumLineColorButton
			// 
			this.m_minimumLineColorButton.AccessibleDescription = resources.GetString("m_minimumLineColorButton.AccessibleDescription");
			this.m_minimumLineColorButton.AccessibleName = resources.GetString("m_minimumLineColorButton.AccessibleName");
			this.m_minimumLineColorButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_minimumLineColorButton.Anchor")));
			this.m_minimumLineColorButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_minimumLineColorButton.BackgroundImage")));
			this.m_minimumLineColorButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_minimumLineColorButton.Dock")));
			this.m_minimumLineColorButton.Enabled = ((bool)(resources.GetObject("m_minimumLineColorButton.Enabled")));
			this.m_minimumLineColorButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_minimumLineColorButton.FlatStyle")));
			this.m_minimumLineColorButton.Font = ((System.Drawing.Font)(resources.GetObject("m_minimumLineColorButton.Font")));
			this.m_minimumLineColorButton.Image = ((System.Drawing.Image)(resources.GetObject("m_minimumLineColorButton.Image")));
			this.m_minimumLineColorButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_minimumLineColorButton.ImageAlign")));
			this.m_minimumLineColorButton.ImageIndex = ((int)(resources.GetObject("m_minimumLineColorButton.ImageIndex")));
			this.m_minimumLineColorButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_minimumLineColorButton.ImeMode")));
			this.m_minimumLineColorButton.Location = ((System.Drawing.Point)(resources.GetObject("m_minimumLineColorButton.Location")));
			this.m_minimumLineColorButton.Name = "m_minimumLineColorButton";
			this.m_minimumLineColorButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_minimumLineColorButton.RightToLeft")));
			this.m_minimumLineColorButton.Size = ((System.Drawing.Size)(resources.GetObject("m_minimumLineColorButton.Size")));
			this.m_minimumLineColorButton.TabIndex = ((int)(resources.GetObject("m_minimumLineColorButton.TabIndex")));
			this.m_minimumLineColorButton.Text = resources.GetString("m_minimumLineColorButton.Text");
			this.m_minimumLineColorButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_minimumLineColorButton.TextAlign")));
			this.m_minimumLineColorButton.Visible = ((bool)(resources.GetObject("m_minimumLineColorButton.Visible")));
			this.m_minimumLineColorButton.Click += new System.EventHandler(this.MinimumLineColorButton_Click);
			// 
			// m_minimumColumnSelection
			// 
			this.m_minimumColumnSelection.AccessibleDescription = resources.GetString("m_minimumColumnSelection.AccessibleDescription");
			this.m_minimumColumnSelection.AccessibleName = resources.GetString("m_minimumColumnSelection.AccessibleName");
			this.m_minimumColumnSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_minimumColumnSelection.Anchor")));
			this.m_minimumColumnSelection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_minimumColumnSelection.BackgroundImage")));
			this.m_minimumColumnSelection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_minimumColumnSelection.Dock")));
			this.m_minimumColumnSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_minimumColumnSelection.Enabled = ((bool)(resources.GetObject("m_minimumColumnSelection.Enabled")));
			this.m_minimumColumnSelection.Font = ((System.Drawing.Font)(resources.GetObject("m_minimumColumnSelection.Font")));
			this.m_minimumColumnSelection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_minimumColumnSelection.ImeMode")));
			this.m_minimumColumnSelection.IntegralHeight = ((bool)(resources.GetObject("m_minimumColumnSelection.IntegralHeight")));
			this.m_minimumColumnSelection.ItemHeight = ((int)(resources.GetObject("m_minimumColumnSelection.ItemHeight")));
			this.m_minimumColumnSelection.Location = ((System.Drawing.Point)(resources.GetObject("m_minimumColumnSelection.Location")));
			this.m_minimumColumnSelection.MaxDropDownItems = ((int)(resources.GetObject("m_minimumColumnSelection.MaxDropDownItems")));
			this.m_minimumColumnSelection.MaxLength = ((int)(resources.GetObject("m_minimumColumnSelection.MaxLength")));
			this.m_minimumColumnSelection.Name = "m_minimumColumnSelection";
			this.m_minimumColumnSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_minimumColumnSelection.RightToLeft")));
			this.m_minimumColumnSelection.Size = ((System.Drawing.Size)(resources.GetObject("m_minimumColumnSelection.Size")));
			this.m_minimumColumnSelection.TabIndex = ((int)(resources.GetObject("m_minimumColumnSelection.TabIndex")));
			this.m_minimumColumnSelection.Text = resources.GetString("m_minimumColumnSelection.Text");
			this.m_minimumColumnSelection.Visible = ((bool)(resources.GetObject("m_minimumColumnSelection.Visible")));
			// 
			// m_minimumLimitLabel
			// 
			this.m_minimumLimitLabel.AccessibleDescription = resources.GetString("m_minimumLimitLabel.AccessibleDescription");
			this.m_minimumLimitLabel.AccessibleName = resources.GetString("m_minimumLimitLabel.AccessibleName");
			this.m_minimumLimitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_minimumLimitLabel.Anchor")));
			this.m_minimumLimitLabel.AutoSize = ((bool)(resources.GetObject("m_minimumLimitLabel.AutoSize")));
			this.m_minimumLimitLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_minimumLimitLabel.Dock")));
			this.m_minimumLimitLabel.Enabled = ((bool)(resources.GetObject("m_minimumLimitLabel.Enabled")));
			this.m_minimumLimitLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_minimumLimitLabel.Font")));
			this.m_minimumLimitLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_minimumLimitLabel.Image")));
			this.m_minimumLimitLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_minimumLimitLabel.ImageAlign")));
			this.m_minimumLimitLabel.ImageIndex = ((int)(resources.GetObject("m_minimumLimitLabel.ImageIndex")));
			this.m_minimumLimitLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_minimumLimitLabel.ImeMode")));
			this.m_minimumLimitLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_minimumLimitLabel.Location")));
			this.m_minimumLimitLabel.Name = "m_minimumLimitLabel";
			this.m_minimumLimitLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_minimumLimitLabel.RightToLeft")));
			this.m_minimumLimitLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_minimumLimitLabel.Size")));
			this.m_minimumLimitLabel.TabIndex = ((int)(resources.GetObject("m_minimumLimitLabel.TabIndex")));
			this.m_minimumLimitLabel.Text = resources.GetString("m_minimumLimitLabel.Text");
			this.m_minimumLimitLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_minimumLimitLabel.TextAlign")));
			this.m_minimumLimitLabel.Visible = ((bool)(resources.GetObject("m_minimumLimitLabel.Visible")));
			// 
			// m_maximumColumnSelection
			// 
			this.m_maximumColumnSelection.AccessibleDescription = resources.GetString("m_maximumColumnSelection.AccessibleDescription");
			this.m_maximumColumnSelection.AccessibleName = resources.GetString("m_maximumColumnSelection.AccessibleName");
			this.m_maximumColumnSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximumColumnSelection.Anchor")));
			this.m_maximumColumnSelection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_maximumColumnSelection.BackgroundImage")));
			this.m_maximumColumnSelection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximumColumnSelection.Dock")));
			this.m_maximumColumnSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_maximumColumnSelection.Enabled = ((bool)(resources.GetObject("m_maximumColumnSelection.Enabled")));
			this.m_maximumColumnSelection.Font = ((System.Drawing.Font)(resources.GetObject("m_maximumColumnSelection.Font")));
			this.m_maximumColumnSelection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximumColumnSelection.ImeMode")));
			this.m_maximumColumnSelection.IntegralHeight = ((bool)(resources.GetObject("m_maximumColumnSelection.IntegralHeight")));
			this.m_maximumColumnSelection.ItemHeight = ((int)(resources.GetObject("m_maximumColumnSelection.ItemHeight")));
			this.m_maximumColumnSelection.Location = ((System.Drawing.Point)(resources.GetObject("m_maximumColumnSelection.Location")));
			this.m_maximumColumnSelection.MaxDropDownItems = ((int)(resources.GetObject("m_maximumColumnSelection.MaxDropDownItems")));
			this.m_maximumColumnSelection.MaxLength = ((int)(resources.GetObject("m_maximumColumnSelection.MaxLength")));
			this.m_maximumColumnSelection.Name = "m_maximumColumnSelection";
			this.m_maximumColumnSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximumColumnSelection.RightToLeft")));
			this.m_maximumColumnSelection.Size = ((System.Drawing.Size)(resources.GetObject("m_maximumColumnSelection.Size")));
			this.m_maximumColumnSelection.TabIndex = ((int)(resources.GetObject("m_maximumColumnSelection.TabIndex")));
			this.m_maximumColumnSelection.Text = resources.GetString("m_maximumColumnSelection.Text");
			this.m_maximumColumnSelection.Visible = ((bool)(resources.GetObject("m_maximumColumnSelection.Visible")));
			// 
			// m_maximumLimitLabel
			// 
			this.m_maximumLimitLabel.AccessibleDescription = resources.GetString("m_maximumLimitLabel.AccessibleDescription");
			this.m_maximumLimitLabel.AccessibleName = resources.GetString("m_maximumLimitLabel.AccessibleName");
			this.m_maximumLimitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximumLimitLabel.Anchor")));
			this.m_maximumLimitLabel.AutoSize = ((bool)(resources.GetObject("m_maximumLimitLabel.AutoSize")));
			this.m_maximumLimitLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximumLimitLabel.Dock")));
			this.m_maximumLimitLabel.Enabled = ((bool)(resources.GetObject("m_maximumLimitLabel.Enabled")));
			this.m_maximumLimitLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_maximumLimitLabel.Font")));
			this.m_maximumLimitLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_maximumLimitLabel.Image")));
			this.m_maximumLimitLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumLimitLabel.ImageAlign")));
			this.m_maximumLimitLabel.ImageIndex = ((int)(resources.GetObject("m_maximumLimitLabel.ImageIndex")));
			this.m_maximumLimitLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximumLimitLabel.ImeMode")));
			this.m_maximumLimitLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_maximumLimitLabel.Location")));
			this.m_maximumLimitLabel.Name = "m_maximumLimitLabel";
			this.m_maximumLimitLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximumLimitLabel.RightToLeft")));
			this.m_maximumLimitLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_maximumLimitLabel.Size")));
			this.m_maximumLimitLabel.TabIndex = ((int)(resources.GetObject("m_maximumLimitLabel.TabIndex")));
			this.m_maximumLimitLabel.Text = resources.GetString("m_maximumLimitLabel.Text");
			this.m_maximumLimitLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumLimitLabel.TextAlign")));
			this.m_maximumLimitLabel.Visible = ((bool)(resources.GetObject("m_maximumLimitLabel.Visible")));
			// 
			// m_valueColumnSelectionPanel
			// 
			this.m_valueColumnSelectionPanel.AccessibleDescription = resources.GetString("m_valueColumnSelectionPanel.AccessibleDescription");
			this.m_valueColumnSelectionPanel.AccessibleName = resources.GetString("m_valueColumnSelectionPanel.AccessibleName");
			this.m_valueColumnSelectionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_valueColumnSelectionPanel.Anchor")));
			this.m_valueColumnSelectionPanel.AutoScroll = ((bool)(resources.GetObject("m_valueColumnSelectionPanel.AutoScroll")));
			this.m_valueColumnSelectionPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_valueColumnSelectionPanel.AutoScrollMargin")));
			this.m_valueColumnSelectionPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_valueColumnSelectionPanel.AutoScrollMinSize")));
			this.m_valueColumnSelectionPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_valueColumnSelectionPanel.BackgroundImage")));
			this.m_valueColumnSelectionPanel.Controls.Add(this.m_valueLineColorButton);
			this.m_valueColumnSelectionPanel.Controls.Add(this.m_valueColumnSelection);
			this.m_valueColumnSelectionPanel.Controls.Add(this.m_valueColumnLabel);
			this.m_valueColumnSelectionPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_valueColumnSelectionPanel.Dock")));
			this.m_valueColumnSelectionPanel.Enabled = ((bool)(resources.GetObject("m_valueColumnSelectionPanel.Enabled")));
			this.m_valueColumnSelectionPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_valueColumnSelectionPanel.Font")));
			this.m_valueColumnSelectionPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_valueColumnSelectionPanel.ImeMode")));
			this.m_valueColumnSelectionPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_valueColumnSelectionPanel.Location")));
			this.m_valueColumnSelectionPanel.Name = "m_valueColumnSelectionPanel";
			this.m_valueColumnSelectionPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_valueColumnSelectionPanel.RightToLeft")));
			this.m_valueColumnSelectionPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_valueColumnSelectionPanel.Size")));
			this.m_valueColumnSelectionPanel.TabIndex = ((int)(resources.GetObject("m_valueColumnSelectionPanel.TabIndex")));
			this.m_valueColumnSelectionPanel.Text = resources.GetString("m_valueColumnSelectionPanel.Text");
			this.m_valueColumnSelectionPanel.Visible = ((bool)(resources.GetObject("m_valueColumnSelectionPanel.Visible")));
			// 
			// m_valueLineColorButton
			// 
			this.m_valueLineColorButton.AccessibleDescription = resources.GetString("m_valueLineColorButton.AccessibleDescription");
			this.m_valueLineColorButton.AccessibleName = resources.GetString("m_valueLineColorButton.AccessibleName");
			this.m_valueLineColorButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_valueLineColorButton.Anchor")));
			this.m_valueLineColorButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_valueLineColorButton.BackgroundImage")));
			this.m_valueLineColorButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_valueLineColorButton.Dock")));
			this.m_valueLineColorButton.Enabled = ((bool)(resources.GetObject("m_valueLineColorButton.Enabled")));
			this.m_valueLineColorButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_valueLineColorButton.FlatStyle")));
			this.m_valueLineColorButton.Font = ((System.Drawing.Font)(resources.GetObject("m_valueLineColorButton.Font")));
			this.m_valueLineColorButton.Image = ((System.Drawing.Image)(resources.GetObject("m_valueLineColorButton.Image")));
			this.m_valueLineColorButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_valueLineColorButton.ImageAlign")));
			this.m_valueLineColorButton.ImageIndex = ((int)(resources.GetObject("m_valueLineColorButton.ImageIndex")));
			this.m_valueLineColorButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_valueLineColorButton.ImeMode")));
			this.m_valueLineColorButton.Location = ((System.Drawing.Point)(resources.GetObject("m_valueLineColorButton.Location")));
			this.m_valueLineColorButton.Name = "m_valueLineColorButton";
			this.m_valueLineColorButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_valueLineColorButton.RightToLeft")));
			this.m_valueLineColorButton.Size = ((System.Drawing.Size)(resources.GetObject("m_valueLineColorButton.Size")));
			this.m_valueLineColorButton.TabIndex = ((int)(resources.GetObject("m_valueLineColorButton.TabIndex")));
			this.m_valueLineColorButton.Text = resources.GetString("m_valueLineColorButton.Text");
			this.m_valueLineColorButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_valueLineColorButton.TextAlign")));
			this.m_valueLineColorButton.Visible = ((bool)(resources.GetObject("m_valueLineColorButton.Visible")));
			this.m_valueLineColorButton.Click += new System.EventHandler(this.ValueLineColorButton_Click);
			// 
			// m_valueColumnSelection
			// 
			this.m_valueColumnSelection.AccessibleDescription = resources.GetString("m_valueColumnSelection.AccessibleDescription");
			this.m_valueColumnSelection.AccessibleName = resources.GetString("m_valueColumnSelection.AccessibleName");
			this.m_valueColumnSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_valueColumnSelection.Anchor")));
			this.m_valueColumnSelection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_valueColumnSelection.BackgroundImage")));
			this.m_valueColumnSelection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_valueColumnSelection.Dock")));
			this.m_valueColumnSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_valueColumnSelection.Enabled = ((bool)(resources.GetObject("m_valueColumnSelection.Enabled")));
			this.m_valueColumnSelection.Font = ((System.Drawing.Font)(resources.GetObject("m_valueColumnSelection.Font")));
			this.m_valueColumnSelection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_valueColumnSelection.ImeMode")));
			this.m_valueColumnSelection.IntegralHeight = ((bool)(resources.GetObject("m_valueColumnSelection.IntegralHeight")));
			this.m_valueColumnSelection.ItemHeight = ((int)(resources.GetObject("m_valueColumnSelection.ItemHeight")));
			this.m_valueColumnSelection.Location = ((System.Drawing.Point)(resources.GetObject("m_valueColumnSelection.Location")));
			this.m_valueColumnSelection.MaxDropDownItems = ((int)(resources.GetObject("m_valueColumnSelection.MaxDropDownItems")));
			this.m_valueColumnSelection.MaxLength = ((int)(resources.GetObject("m_valueColumnSelection.MaxLength")));
			this.m_valueColumnSelection.Name = "m_valueColumnSelection";
			this.m_valueColumnSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_valueColumnSelection.RightToLeft")));
			this.m_valueColumnSelection.Size = ((System.Drawing.Size)(resources.GetObject("m_valueColumnSelection.Size")));
			this.m_valueColumnSelection.TabIndex = ((int)(resources.GetObject("m_valueColumnSelection.TabIndex")));
			this.m_valueColumnSelection.Text = resources.GetString("m_valueColumnSelection.Text");
			this.m_valueColumnSelection.Visible = ((bool)(resources.GetObject("m_valueColumnSelection.Visible")));
			// 
			// m_valueColumnLabel
			// 
			this.m_valueColumnLabel.AccessibleDescription = resources.GetString("m_valueColumnLabel.AccessibleDescription");
			this.m_valueColumnLabel.AccessibleName = resources.GetString("m_valueColumnLabel.AccessibleName");
			this.m_valueColumnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_valueColumnLabel.Anchor")));
			this.m_valueColumnLabel.AutoSize = ((bool)(resources.GetObject("m_valueColumnLabel.AutoSize")));
			this.m_valueColumnLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_valueColumnLabel.Dock")));
			this.m_valueColumnLabel.Enabled = ((bool)(resources.GetObject("m_valueColumnLabel.Enabled")));
			this.m_valueColumnLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_valueColumnLabel.Font")));
			this.m_valueColumnLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_valueColumnLabel.Image")));
			this.m_valueColumnLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_valueColumnLabel.ImageAlign")));
			this.m_valueColumnLabel.ImageIndex = ((int)(resources.GetObject("m_valueColumnLabel.ImageIndex")));
			this.m_valueColumnLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_valueColumnLabel.ImeMode")));
			this.m_valueColumnLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_valueColumnLabel.Location")));
			this.m_valueColumnLabel.Name = "m_valueColumnLabel";
			this.m_valueColumnLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_valueColumnLabel.RightToLeft")));
			this.m_valueColumnLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_valueColumnLabel.Size")));
			this.m_valueColumnLabel.TabIndex = ((int)(resources.GetObject("m_valueColumnLabel.TabIndex")));
			this.m_valueColumnLabel.Text = resources.GetString("m_valueColumnLabel.Text");
			this.m_valueColumnLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_valueColumnLabel.TextAlign")));
			this.m_valueColumnLabel.Visible = ((bool)(resources.GetObject("m_valueColumnLabel.Visible")));
			// 
			// m_colorDialog
			// 
			this.m_colorDialog.AnyColor = true;
			this.m_colorDialog.Color = System.Drawing.Color.Transparent;
			// 
			// ResultsLimitChartPropertiesDialog
			// 
			this.AcceptButton = this.m_okButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.m_tabs);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_cancelButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ResultsLimitChartPropertiesDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			((System.ComponentModel.ISupportInitialize)(this.m_sampleWindowSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_maximumSampleSize)).EndInit();
			this.m_tabs.ResumeLayout(false);
			this.m_apperancePage.ResumeLayout(false);
			this.m_graphSizePanel.ResumeLayout(false);
			this.m_graphPanel.ResumeLayout(false);
			this.m_behaviorPage.ResumeLayout(false);
			this.m_limitsPanel.ResumeLayout(false);
			this.m_valueColumnSelectionPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Public Members/Interfaces
		public bool TitleVisible 
		{
			get
			{
				return m_showTitleOption.Checked;
			}
			set
			{
				m_showTitleOption.Checked = value;
			}
		}

		public bool XAxisVisible 
		{
			get
			{
				return m_xAxisOption.Checked;
			}
			set
			{
				m_xAxisOption.Checked = value;
			}
		}

		public string XAxisFormat 
		{
			get
			{
				return m_xAxisFormatText.Text;
			}
			set
			{
				m_xAxisFormatText.Text = value;
			}
		}

		public bool YAxisVisible 
		{
			get
			{
				return m_yAxisOption.Checked;
			}
			set
			{
				m_yAxisOption.Checked = value;
			}
		}

		public string YAxisFormat 
		{
			get
			{
				return m_yAxisFormatText.Text;
			}
			set
			{
				m_yAxisFormatText.Text = value;
			}
		}

		public int MaximumSampleSize 
		{
			get
			{
				// Value is a decimal and is truncated to int. The setter is held to the designer
				// range of 1 to 5000, and NumericUpDown throws for values outside its Minimum and
				// Maximum.
				return (int) m_maximumSampleSize.Value;
			}
			set
			{
				m_maximumSampleSize.Value = value;
			}
		}

		public int SampleWindowSize 
		{
			get
			{
				// Designer range is 31 to 500 with a default of 50, so setting a value below 31
				// throws.
				return (int) m_sampleWindowSize.Value;
			}
			set
			{
				m_sampleWindowSize.Value = value;
			}
		}

		public string ValueColumnName
		{
			get
			{
				if (m_valueColumnSelection == null)
					return "";

				// SelectedItem is null when nothing is selected, and the fixed first entry carries
				// an empty name, so both cases yield "".
				ColumnSelection selection = m_valueColumnSelection.SelectedItem as ColumnSelection;

				if (selection == null)
					return "";

				return selection.ColumnName;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("ValueColumnName", ResMgr.ArgumentStringCannotBeNull("ValueColumnName"));

				// Compares names exactly and selects the first match. A name not in the list
				// selects the fixed first entry instead of leaving the old selection.
				foreach (ColumnSelection candidate in m_valueColumnSelection.Items)
				{
					if (candidate.ColumnName == value)
					{
						m_valueColumnSelection.SelectedItem = candidate;
						return;
					}
				}
				m_valueColumnSelection.SelectedIndex = 0;
			}
		}

		public bool LimitLinesVisible
		{
			get
			{
				return m_limitsOption.Checked;
			}
			set
			{
				m_limitsOption.Checked = value;
			}
		}

		/// <summary>
		/// The colour is only stored here and handed to the colour dialog; it starts as
		/// Color.Transparent.
		/// </summary>
		public Color ValueLineColor
		{
			get
			{
				return m_valueLineColor;
			}
			set
			{
				m_valueLineColor = value;
			}
		}
		
		public Color MinimumLineColor
		{
			get
			{
				return m_minimumLineColor;
			}
			set
			{
				m_minimumLineColor = value;
			}
		}
		
		public Color MaximumLineColor
		{
			get
			{
				return m_maximumLineColor;
			}
			set
			{
				m_maximumLineColor = value;
			}
		}

		public string MinimumLimitColumnName
		{
			get
			{
				if (m_minimumColumnSelection == null)
					return "";

				ColumnSelection selection = m_minimumColumnSelection.SelectedItem as ColumnSelection;

				if (selection == null)
					return "";

				return selection.ColumnName;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("MinimumLimitColumnName", ResMgr.ArgumentStringCannotBeNull("MinimumLimitColumnName"));

				foreach (ColumnSelection candidate in m_minimumColumnSelection.Items)
				{
					if (candidate.ColumnName == value)
					{
						m_minimumColumnSelection.SelectedItem = candidate;
						return;
					}
				}
				m_minimumColumnSelection.SelectedIndex = 0;
			}
		}

		public string MaximumLimitColumnName
		{
			get
			{
				if (m_maximumColumnSelection == null)
					return "";

				ColumnSelection selection = m_maximumColumnSelection.SelectedItem as ColumnSelection;

				if (selection == null)
					return "";

				return selection.ColumnName;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("MaximumLimitColumnName", ResMgr.ArgumentStringCannotBeNull("MaximumLimitColumnName"));

				foreach (ColumnSelection candidate in m_maximumColumnSelection.Items)
				{
					if (candidate.ColumnName == value)
					{
						m_maximumColumnSelection.SelectedItem = candidate;
						return;
					}
				}
				m_maximumColumnSelection.SelectedIndex = 0;
			}
		}

		#endregion

		#region Private Members/Interfaces

		#region Event Handlers
		private void Ok_Click(object sender, EventArgs e)
		{
			//
			// Check if data is good
			//
			try
			{
				// Formats a sample double with EngineeringFormatter to see whether the Y format
				// string is accepted. Any exception counts as invalid and keeps the dialog open.
				double sampleValue = 3.1415926537;
				string.Format(EngineeringFormatter.Default, "{0:" + YAxisFormat + "}", sampleValue);
			}
			catch
			{
				MessageBox.Show(this, ResMgr.InvalidFormatString("Y Axis"), ResMgr.InvalidFormatStringMsgBoxCaption);
				return;
			}

			try
			{
				// The X format is tested with an integer sample, unlike the Y format.
				int sampleValue = 123456789;
				string.Format(EngineeringFormatter.Default, "{0:" + XAxisFormat + "}", sampleValue);
			}
			catch
			{
				MessageBox.Show(this, ResMgr.InvalidFormatString("X Axis"), ResMgr.InvalidFormatStringMsgBoxCaption );
				return;
			}
				
			// The window may not exceed the maximum sample size. For example, a maximum of 40 with
			// a window of 50 is rejected, while the defaults of 500 and 50 pass.
			if ( MaximumSampleSize < SampleWindowSize )
			{
				MessageBox.Show( this, ResMgr.SampleWindowSizeExceedsSampleSize,
					ResMgr.SampleWindowSizeExceedsSampleSizeMsgBoxCaption );
				return;
			}

			// Reached only after all three checks pass; Cancel closes through the button's own
			// DialogResult.
			DialogResult = DialogResult.OK;
			Close();

		}

		protected override void OnLoad(EventArgs e)
		{
			Height = m_height;
			Width = m_width;

			// Runs once at load so that checkbox values set through the properties before showing
			// are reflected in which controls are enabled.
			UpdateEnableStates();

			base.OnLoad (e);
		}

		private void UpdateEnableStates()
		{
			m_valueColumnSelection.Enabled = (m_valueColumnSelection.Items.Count >= 0);
			m_valueColumnLabel.Enabled = (m_valueColumnSelection.Items.Count >= 0);
			m_minimumColumnSelection.Enabled = (m_minimumColumnSelection.Items.Count >= 0);
			m_minimumLimitLabel.Enabled = (m_minimumColumnSelection.Items.Count >= 0);
			m_maximumColumnSelection.Enabled = (m_maximumColumnSelection.Items.Count >= 0);
			m_maximumLimitLabel.Enabled = (m_maximumColumnSelection.Items.Count >= 0);
			
			m_xAxisOption.Enabled = true;
			// The format label and text box follow their axis checkbox, so formats can only be
			// edited while that axis is shown.
			m_xAxisFormatLabel.Enabled = m_xAxisOption.Checked;
			m_xAxisFormatText.Enabled = m_xAxisOption.Checked;
			m_yAxisOption.Enabled = true;
			m_yAxisFormatLabel.Enabled = m_yAxisOption.Checked;
			m_yAxisFormatText.Enabled = m_yAxisOption.Checked;
			
			// Disabling the panel also disables everything inside it: both limit column lists and
			// the minimum and maximum colour buttons.
			m_limitsPanel.Enabled = m_limitsOption.Checked;
		}
		
		private void Dependent_CheckedChanged(object sender, EventArgs e) 
		{
			UpdateEnableStates();
		}
		
		
		private void ValueLineColorButton_Click(object sender, EventArgs e)
		{
			// Refreshes the custom colour slots before each opening so the three current line
			// colours can be picked from them.
			UpdateCustomColors();
			
			m_colorDialog.Color = ValueLineColor;
			if (m_colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				ValueLineColor = m_colorDialog.Color;
			}
		}
		
		private void MinimumLineColorButton_Click(object sender, EventArgs e)
		{
			UpdateCustomColors();
			
			m_colorDialog.Color = MinimumLineColor;
			if (m_colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				MinimumLineColor = m_colorDialog.Color;
			}
		}
		
		private void MaximumLineColorButton_Click(object sender, EventArgs e)
		{
			UpdateCustomColors();
			
			m_colorDialog.Color = MaximumLineColor;
			if (m_colorDialog.ShowDialog(this) == DialogResult.OK)
			{
				MaximumLineColor = m_colorDialog.Color;
			}
		}
		
		#endregion
		
		private void UpdateCustomColors()
		{
			// Slot order is minimum, value, maximum, regardless of which button opened the dialog.
			m_colorDialog.CustomColors = new int[3] {
				ColorToColorRef(MinimumLineColor),
				ColorToColorRef(ValueLineColor),
				ColorToColorRef(MaximumLineColor)
			};
		}
		
		private int ColorToColorRef(Color color)
		{
			// Packs the colour as a Win32 COLORREF with red in the low byte and alpha dropped. For
			// example, R=255, G=128, B=0 gives 255 + 32768 + 0 = 33023, and Color.Transparent
			// (R=G=B=255) gives 16777215.
			return color.R + (color.G << 8) + (color.B << 16);
		}
		

		#endregion


		/// <summary>
		/// Size saved after InitializeComponent and reapplied in OnLoad.
		/// </summary>
		private int m_height;
		private	int	m_width;
		/// <summary>
		/// Line colours chosen through the colour buttons; they are not kept in any control.
		/// </summary>
		private Color m_valueLineColor;
		private Color m_maximumLineColor;
		private Color m_minimumLineColor;
		private Button m_okButton;
		private Button m_cancelButton;
		private Label m_maximumSampleSizeLabel;
		private NumericUpDown m_sampleWindowSize;
		private Label m_maximumSampleLabel;
		private NumericUpDown m_maximumSampleSize;
		private TabControl m_tabs;
		private TabPage m_apperancePage;
		private CheckBox m_showTitleOption;
		private Panel m_graphPanel;
		private TabPage m_behaviorPage;
		private CheckBox m_limitsOption;
		private Panel m_limitsPanel;
		private ComboBox m_minimumColumnSelection;
		private Label m_minimumLimitLabel;
		private ComboBox m_maximumColumnSelection;
		private Label m_maximumLimitLabel;
		private Panel m_valueColumnSelectionPanel;
		private ComboBox m_valueColumnSelection;
		private Label m_valueColumnLabel;
		private Panel m_graphSizePanel;
		private TextBox m_xAxisFormatText;
		private TextBox m_yAxisFormatText;
		private Label m_xAxisFormatLabel;
		private Label m_yAxisFormatLabel;
		private CheckBox m_yAxisOption;
		private CheckBox m_xAxisOption;
		private Label m_sampleWindowLabel;
		private Label m_sampleWindowSizeLabel;
		private Button m_valueLineColorButton;
		private Button m_maximumLineColorButton;
		private Button m_minimumLineColorButton;
		private ColorDialog m_colorDialog;
		/// <summary>
		/// Designer component container, disposed in Dispose when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
	}
}
