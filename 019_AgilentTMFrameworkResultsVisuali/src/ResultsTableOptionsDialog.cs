/*
 * Builds a modal settings dialog for a results table, with a toolbar tab and a table tab. Every
 * check box, the sort-count box and four colors are exposed as read/write properties, so a caller
 * sets them, shows the dialog, and reads them back when ShowDialog returns OK. The four color
 * buttons share one ColorDialog, and the colors they pick are written onto the preview grid's
 * table style or the grid itself, so the sample rows show the effect at once. UpdateEnableStates
 * ties the toolbar sub-options to the show-toolbar check box. It runs on load and whenever the
 * show-toolbar or sort check box changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace Agilent.TMFramework.ResultsVisualization {
    /// <summary>
    /// Summary description for ResultsTableOptionsDialog.
    /// </summary>
    internal class ResultsTableOptionsDialog : System.Windows.Forms.Form {
        /// <summary>
        /// Three-column table of fixed sample rows, built in the constructor and bound to the
        /// preview grid so color choices have rows to show on.
        /// </summary>
        private System.Data.DataTable m_samples;
        /// <summary>
        /// Form size read right after InitializeComponent has applied the resources; OnLoad writes
        /// it, together with m_width, back onto the form.
        /// </summary>
        private int m_height;
        private int m_width;
        private System.Windows.Forms.TabControl m_tabControl;
        /// <summary>
        /// Holds the show-toolbar and tooltip check boxes plus m_toolbarPanel; only the panel's
        /// contents depend on the show-toolbar state.
        /// </summary>
        private System.Windows.Forms.TabPage m_toolBarPage;
        private System.Windows.Forms.CheckBox m_showToolBarOption;
        /// <summary>
        /// Groups the per-button toolbar options, the text option and the sort-count box, which
        /// UpdateEnableStates turns on and off.
        /// </summary>
        private System.Windows.Forms.Panel m_toolbarPanel;
        private System.Windows.Forms.CheckBox m_columnsOption;
        private System.Windows.Forms.CheckBox m_expandOption;
        private System.Windows.Forms.CheckBox m_collapseOption;
        private System.Windows.Forms.CheckBox m_removeOption;
        private System.Windows.Forms.CheckBox m_renameOption;
        private System.Windows.Forms.CheckBox m_propertiesOption;
        private System.Windows.Forms.CheckBox m_sortOption;
        /// <summary>
        /// Designer limits this to 1 through 10 with a starting value of 3; MaximumSort reads and
        /// writes it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown m_sortColumns;
        private System.Windows.Forms.Label m_maximumSortLabel;
        private System.Windows.Forms.CheckBox m_optionsOption;
        private System.Windows.Forms.CheckBox m_showToolBarTextOption;
        private System.Windows.Forms.CheckBox m_exportOption;
        private System.Windows.Forms.CheckBox m_pageSetupOption;
        private System.Windows.Forms.CheckBox m_printOption;
        private System.Windows.Forms.CheckBox m_printPreviewOption;
        private System.Windows.Forms.CheckBox m_tooltipOption;
        /// <summary>
        /// Holds the column-header options and the colors group; nothing on this page is affected
        /// by UpdateEnableStates.
        /// </summary>
        private System.Windows.Forms.TabPage m_tablePage;
        private System.Windows.Forms.Label m_sampleLabel;
        private System.Windows.Forms.DataGrid m_sampleGrid;
        /// <summary>
        /// Table style used by the sample grid; GridForeColor, GridBackColor and GridAltBackColor
        /// read and write this style rather than the grid itself. Its column styles are
        /// dataGridTextBoxColumn1 to 3.
        /// </summary>
        private System.Windows.Forms.DataGridTableStyle m_dataGridStyle;
        private System.Windows.Forms.DataGridTextBoxColumn m_dataGridColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn m_dataGridColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn m_dataGridColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn m_dataGridColumn4;
        private System.Windows.Forms.DataGridTextBoxColumn m_dataGridColumn5;
        private System.Windows.Forms.GroupBox m_colorsGroupBox;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.CheckBox m_columnHeaderSortOption;
        private System.Windows.Forms.CheckBox m_columnHeaderExpandOption;
        private System.Windows.Forms.CheckBox m_columnHeaderRemoveOption;
        private System.Windows.Forms.Button m_foreColorButton;
        private System.Windows.Forms.Button m_backColorButton;
        private System.Windows.Forms.Button m_alternatingBackColorButton;
        /// <summary>
        /// One dialog shared by all four color buttons; its custom colors are rebuilt before each
        /// showing.
        /// </summary>
        private System.Windows.Forms.ColorDialog m_colorDialog;
        private System.Windows.Forms.Button m_backgroundColorButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Sets up default state.
        /// </summary>
        internal ResultsTableOptionsDialog() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Saved here and reapplied in OnLoad, so the load-time size is the one the resources
            // gave the form.
            m_height = this.Height;
            m_width  = this.Width;

            //fill the sample grid
            m_samples = new DataTable();
            // Each sample row below supplies one value for each of these three columns, in the
            // same order. The grid's column styles pick which columns to show by the MappingName
            // values loaded from resources.
            m_samples.Columns.Add("Name");
            m_samples.Columns.Add("Value");
            m_samples.Columns.Add("Status");
            m_samples.Rows.Add(new object[] {"Power", "2.34300 milliWatts", "Pass"});
            m_samples.Rows.Add(new object[] {"Power", "2.36700 milliWatts", "Fail"});
            m_samples.Rows.Add(new object[] {"Power", "2.34300 milliWatts", "Pass"});
            m_samples.Rows.Add(new object[] {"Power", "2.33340 milliWatts", "Pass"});
            m_samples.Rows.Add(new object[] {"Power", "2.39900 milliWatts", "Pass"});
            // Bound only after all five rows exist. The grid takes its rows from this table, and
            // its look comes from m_dataGridStyle.
            m_sampleGrid.DataSource = m_samples;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Owned components are released only on an explicit dispose. The base call runs in
            // both cases so the form's own handles are freed.
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            var resources   = new System.ComponentModel.ComponentResourceManager(typeof(ResultsTableOptionsDialog));
            m_okButton      = new System.Windows.Forms.Button();
            m_cancelButton  = new System.Windows.Forms.Button();
            this.m_showToolBarOption = new System.Windows.Forms.CheckBox();
            this.m_tooltipOption = new System.Windows.Forms.CheckBox();
            this.m_columnHeaderSortOption = new System.Windows.Forms.CheckBox();
            this.m_toolbarPanel = new System.Windows.Forms.Panel();
            this.m_pageSetupOption = new System.Windows.Forms.CheckBox();
            this.m_printPreviewOption = new System.Windows.Forms.CheckBox();
            this.m_printOption = new System.Windows.Forms.CheckBox();
            this.m_exportOption = new System.Windows.Forms.CheckBox();
            this.m_showToolBarTextOption = new System.Windows.Forms.CheckBox();
            this.m_columnsOption = new System.Windows.Forms.CheckBox();
            this.m_sortColumns = new System.Windows.Forms.NumericUpDown();
            this.m_sortOption = new System.Windows.Forms.CheckBox();
            this.m_renameOption = new System.Windows.Forms.CheckBox();
            this.m_expandOption = new System.Windows.Forms.CheckBox();
            this.m_removeOption = new System.Windows.Forms.CheckBox();
            this.m_collapseOption = new System.Windows.Forms.CheckBox();
            this.m_propertiesOption = new System.Windows.Forms.CheckBox();
            this.m_maximumSortLabel = new System.Windows.Forms.Label();
            this.m_optionsOption = new System.Windows.Forms.CheckBox();
            this.m_columnHeaderExpandOption = new System.Windows.Forms.CheckBox();
            this.m_columnHeaderRemoveOption = new System.Windows.Forms.CheckBox();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_toolBarPage = new System.Windows.Forms.TabPage();
            this.m_tablePage = new System.Windows.Forms.TabPage();
            this.m_colorsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_backgroundColorButton = new System.Windows.Forms.Button();
            this.m_foreColorButton = new System.Windows.Forms.Button();
            this.m_backColorButton = new System.Windows.Forms.Button();
            this.m_sampleGrid = new System.Windows.Forms.DataGrid();
            this.m_dataGridStyle = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.m_alternatingBackColorButton = new System.Windows.Forms.Button();
            this.m_sampleLabel = new System.Windows.Forms.Label();
            this.m_dataGridColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.m_dataGridColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.m_dataGridColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.m_dataGridColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.m_dataGridColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.m_colorDialog = new System.Windows.Forms.ColorDialog();
            this.m_toolbarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_sortColumns)).BeginInit();
            this.m_tabControl.SuspendLayout();
            this.m_toolBarPage.SuspendLayout();
            this.m_tablePage.SuspendLayout();
            this.m_colorsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_sampleGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Click += new System.EventHandler(this.Ok_Click);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            // 
            // m_showToolBarOption
            // 
            resources.ApplyResources(this.m_showToolBarOption, "m_showToolBarOption");
            this.m_showToolBarOption.Name = "m_showToolBarOption";
            this.m_showToolBarOption.CheckedChanged += new System.EventHandler(this.ShowToolBarOption_CheckedChanged);
            // 
            // m_tooltipOption
            // 
            resources.ApplyResources(this.m_tooltipOption, "m_tooltipOption");
            this.m_tooltipOption.Name = "m_tooltipOption";
            // 
            // m_columnHeaderSortOption
            // 
            resources.ApplyResources(this.m_columnHeaderSortOption, "m_columnHeaderSortOption");
            this.m_columnHeaderSortOption.Name = "m_columnHeaderSortOption";
            // 
            // m_toolbarPanel
            // 
            resources.ApplyResources(this.m_toolbarPanel, "m_toolbarPanel");
            this.m_toolbarPanel.Controls.Add(this.m_pageSetupOption);
            this.m_toolbarPanel.Controls.Add(this.m_printPreviewOption);
            this.m_toolbarPanel.Controls.Add(this.m_printOption);
            this.m_toolbarPanel.Controls.Add(this.m_exportOption);
            this.m_toolbarPanel.Controls.Add(this.m_showToolBarTextOption);
            this.m_toolbarPanel.Controls.Add(this.m_columnsOption);
            this.m_toolbarPanel.Controls.Add(this.m_sortColumns);
            this.m_toolbarPanel.Controls.Add(this.m_sortOption);
            this.m_toolbarPanel.Controls.Add(this.m_renameOption);
            this.m_toolbarPanel.Controls.Add(this.m_expandOption);
            this.m_toolbarPanel.Controls.Add(this.m_removeOption);
            this.m_toolbarPanel.Controls.Add(this.m_collapseOption);
            this.m_toolbarPanel.Controls.Add(this.m_propertiesOption);
            this.m_toolbarPanel.Controls.Add(this.m_maximumSortLabel);
            this.m_toolbarPanel.Controls.Add(this.m_optionsOption);
            this.m_toolbarPanel.Name = "m_toolbarPanel";
            // 
            // m_pageSetupOption
            // 
            resources.ApplyResources(this.m_pageSetupOption, "m_pageSetupOption");
            this.m_pageSetupOption.Name = "m_pageSetupOption";
            // 
            // m_printPreviewOption
            // 
            resources.ApplyResources(this.m_printPreviewOption, "m_printPreviewOption");
            this.m_printPreviewOption.Name = "m_printPreviewOption";
            // 
            // m_printOption
            // 
            resources.ApplyResources(this.m_printOption, "m_printOption");
            this.m_printOption.Name = "m_printOption";
            // 
            // m_exportOption
            // 
            resources.ApplyResources(this.m_exportOption, "m_exportOption");
            this.m_exportOption.Name = "m_exportOption";
            // 
            // m_showToolBarTextOption
            // 
            resources.ApplyResources(this.m_showToolBarTextOption, "m_showToolBarTextOption");
            this.m_showToolBarTextOption.Name = "m_showToolBarTextOption";
            // 
            // m_columnsOption
            // 
            resources.ApplyResources(this.m_columnsOption, "m_columnsOption");
            this.m_columnsOption.Name = "m_columnsOption";
            // 
            // m_sortColumns
            // 
            resources.ApplyResources(this.m_sortColumns, "m_sortColumns");
            this.m_sortColumns.Maximum = new decimal(new int[] {
                                                                   10,
                                                                   0,
                                                                   0,
                                                                   0});
            this.m_sortColumns.Minimum = new decimal(new int[] {
                                                                   1,
                                                                   0,
                                                                   0,
                                                                   0});
            this.m_sortColumns.Name = "m_sortColumns";
            this.m_sortColumns.Value = new decimal(new int[] {
                                                                 3,
                                                                 0,
                                                                 0,
                                                                 0});
            // 
            // m_sortOption
            // 
            resources.ApplyResources(this.m_sortOption, "m_sortOption");
            this.m_sortOption.Name = "m_sortOption";
            this.m_sortOption.CheckedChanged += new System.EventHandler(this.SortOption_CheckedChanged);
            // 
            // m_renameOption
            // 
            resources.ApplyResources(this.m_renameOption, "m_renameOption");
            this.m_renameOption.Name = "m_renameOption";
            // 
            // m_expandOption
            // 
            resources.ApplyResources(this.m_expandOption, "m_expandOption");
            this.m_expandOption.Name = "m_expandOption";
            // 
            // m_removeOption
            // 
            resources.ApplyResources(this.m_removeOption, "m_removeOption");
            this.m_removeOption.Name = "m_removeOption";
            // 
            // m_collapseOption
            // 
            resources.ApplyResources(this.m_collapseOption, "m_collapseOption");
            this.m_collapseOption.Name = "m_collapseOption";
            // 
            // m_propertiesOption
            // 
            resources.ApplyResources(this.m_propertiesOption, "m_propertiesOption");
            this.m_propertiesOption.Name = "m_propertiesOption";
            // 
            // m_maximumSortLabel
            // 
            resources.ApplyResources(this.m_maximumSortLabel, "m_maximumSortLabel");
            this.m_maximumSortLabel.Name = "m_maximumSortLabel";
            // 
            // m_optionsOption
            // 
            resources.ApplyResources(this.m_optionsOption, "m_optionsOption");
            this.m_optionsOption.Name = "m_optionsOption";
            // 
            // m_columnHeaderExpandOption
            // 
            resources.ApplyResources(this.m_columnHeaderExpandOption, "m_columnHeaderExpandOption");
            this.m_columnHeaderExpandOption.Name = "m_columnHeaderExpandOption";
            // 
            // m_columnHeaderRemoveOption
            // 
            resources.ApplyResources(this.m_columnHeaderRemoveOption, "m_columnHeaderRemoveOption");
            this.m_columnHeaderRemoveOption.Name = "m_columnHeaderRemoveOption";
            // 
            // m_tabControl
            // 
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Controls.Add(this.m_toolBarPage);
            this.m_tabControl.Controls.Add(this.m_tablePage);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            // 
            // m_toolBarPage
            // 
            resources.ApplyResources(this.m_toolBarPage, "m_toolBarPage");
            this.m_toolBarPage.Controls.Add(this.m_toolbarPanel);
            this.m_toolBarPage.Controls.Add(this.m_showToolBarOption);
            this.m_toolBarPage.Controls.Add(this.m_tooltipOption);
            this.m_toolBarPage.Name = "m_toolBarPage";
            // 
            // m_tablePage
            // 
            resources.ApplyResources(this.m_tablePage, "m_tablePage");
            this.m_tablePage.Controls.Add(this.m_colorsGroupBox);
            this.m_tablePage.Controls.Add(this.m_sampleLabel);
            this.m_tablePage.Controls.Add(this.m_columnHeaderSortOption);
            this.m_tablePage.Controls.Add(this.m_columnHeaderExpandOption);
            this.m_tablePage.Controls.Add(this.m_columnHeaderRemoveOption);
            this.m_tablePage.Name = "m_tablePage";
            // 
            // m_colorsGroupBox
            // 
            resources.ApplyResources(this.m_colorsGroupBox, "m_colorsGroupBox");
            this.m_colorsGroupBox.Controls.Add(this.m_backgroundColorButton);
            this.m_colorsGroupBox.Controls.Add(this.m_foreColorButton);
            this.m_colorsGroupBox.Controls.Add(this.m_backColorButton);
            this.m_colorsGroupBox.Controls.Add(this.m_sampleGrid);
            this.m_colorsGroupBox.Controls.Add(this.m_alternatingBackColorButton);
            this.m_colorsGroupBox.Name = "m_colorsGroupBox";
            this.m_colorsGroupBox.TabStop = false;
            // 
            // m_backgroundColorButton
            // 
            resources.ApplyResources(this.m_backgroundColorButton, "m_backgroundColorButton");
            this.m_backgroundColorButton.Name = "m_backgroundColorButton";
            this.m_backgroundColorButton.Click += new System.EventHandler(this.BackgroundColorButton_Click);
            // 
            // m_foreColorButton
            // 
            resources.ApplyResources(this.m_foreColorButton, "m_foreColorButton");
            this.m_foreColorButton.Name = "m_foreColorButton";
            this.m_foreColorButton.Click += new System.EventHandler(this.ForeColorButton_Click);
            // 
            // m_backColorButton
            // 
            resources.ApplyResources(this.m_backColorButton, "m_backColorButton");
            this.m_backColorButton.Name = "m_backColorButton";
            this.m_backColorButton.Click += new System.EventHandler(this.BackColorButton_Click);
            // 
            // m_sampleGrid
            // 
            resources.ApplyResources(this.m_sampleGrid, "m_sampleGrid");
            this.m_sampleGrid.AllowNavigation = false;
            this.m_sampleGrid.AllowSorting = false;
            this.m_sampleGrid.CaptionVisible = false;
            this.m_sampleGrid.DataMember = "";
            this.m_sampleGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_sampleGrid.Name = "m_sampleGrid";
            this.m_sampleGrid.RowHeadersVisible = false;
            this.m_sampleGrid.TabStop = false;
            this.m_sampleGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
                                                                                                     this.m_dataGridStyle});
            // 
            // m_dataGridStyle
            // 
            this.m_dataGridStyle.AllowSorting = false;
            this.m_dataGridStyle.DataGrid = this.m_sampleGrid;
            this.m_dataGridStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                                                                                                               this.dataGridTextBoxColumn1,
                                                                                                               this.dataGridTextBoxColumn2,
                                                                                                               this.dataGridTextBoxColumn3});
            resources.ApplyResources(this.m_dataGridStyle, "m_dataGridStyle");
            this.m_dataGridStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_dataGridStyle.MappingName = "";
            this.m_dataGridStyle.RowHeadersVisible = false;
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.Format = "";
            this.dataGridTextBoxColumn1.FormatInfo = null;
            resources.ApplyResources(this.dataGridTextBoxColumn1, "dataGridTextBoxColumn1");
            this.dataGridTextBoxColumn1.MappingName = resources.GetString("dataGridTextBoxColumn1.MappingName");
            this.dataGridTextBoxColumn1.NullText = resources.GetString("dataGridTextBoxColumn1.NullText");
            this.dataGridTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.Format = "";
            this.dataGridTextBoxColumn2.FormatInfo = null;
            resources.ApplyResources(this.dataGridTextBoxColumn2, "dataGridTextBoxColumn2");
            this.dataGridTextBoxColumn2.MappingName = resources.GetString("dataGridTextBoxColumn2.MappingName");
            this.dataGridTextBoxColumn2.NullText = resources.GetString("dataGridTextBoxColumn2.NullText");
            this.dataGridTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.Format = "";
            this.dataGridTextBoxColumn3.FormatInfo = null;
            resources.ApplyResources(this.dataGridTextBoxColumn3, "dataGridTextBoxColumn3");
            this.dataGridTextBoxColumn3.MappingName = resources.GetString("dataGridTextBoxColumn3.MappingName");
            this.dataGridTextBoxColumn3.NullText = resources.GetString("dataGridTextBoxColumn3.NullText");
            this.dataGridTextBoxColumn3.ReadOnly = true;
            // 
            // m_alternatingBackColorButton
            // 
            resources.ApplyResources(this.m_alternatingBackColorButton, "m_alternatingBackColorButton");
            this.m_alternatingBackColorButton.Name = "m_alternatingBackColorButton";
            this.m_alternatingBackColorButton.Click += new System.EventHandler(this.AlternatingBackColorButton_Click);
            // 
            // m_sampleLabel
            // 
            resources.ApplyResources(this.m_sampleLabel, "m_sampleLabel");
            this.m_sampleLabel.Name = "m_sampleLabel";
            // 
            // m_dataGridColumn1
            // 
            this.m_dataGridColumn1.Format = "";
            this.m_dataGridColumn1.FormatInfo = null;
            resources.ApplyResources(this.m_dataGridColumn1, "m_dataGridColumn1");
            this.m_dataGridColumn1.MappingName = resources.GetString("m_dataGridColumn1.MappingName");
            this.m_dataGridColumn1.NullText = resources.GetString("m_dataGridColumn1.NullText");
            this.m_dataGridColumn1.ReadOnly = true;
            // 
            // m_dataGridColumn2
            // 
            this.m_dataGridColumn2.Format = "";
            this.m_dataGridColumn2.FormatInfo = null;
            resources.ApplyResources(this.m_dataGridColumn2, "m_dataGridColumn2");
            this.m_dataGridColumn2.MappingName = resources.GetString("m_dataGridColumn2.MappingName");
            this.m_dataGridColumn2.NullText = resources.GetString("m_dataGridColumn2.NullText");
            this.m_dataGridColumn2.ReadOnly = true;
            // 
            // m_dataGridColumn3
            // 
            this.m_dataGridColumn3.Format = "";
            this.m_dataGridColumn3.FormatInfo = null;
            resources.ApplyResources(this.m_dataGridColumn3, "m_dataGridColumn3");
            this.m_dataGridColumn3.MappingName = resources.GetString("m_dataGridColumn3.MappingName");
            this.m_dataGridColumn3.NullText = resources.GetString("m_dataGridColumn3.NullText");
            this.m_dataGridColumn3.ReadOnly = true;
            // 
            // m_dataGridColumn4
            // 
            this.m_dataGridColumn4.Format = "";
            this.m_dataGridColumn4.FormatInfo = null;
            resources.ApplyResources(this.m_dataGridColumn4, "m_dataGridColumn4");
            this.m_dataGridColumn4.MappingName = resources.GetString("m_dataGridColumn4.MappingName");
            this.m_dataGridColumn4.NullText = resources.GetString("m_dataGridColumn4.NullText");
            this.m_dataGridColumn4.ReadOnly = true;
            // 
            // m_dataGridColumn5
            // 
            this.m_dataGridColumn5.Format = "";
            this.m_dataGridColumn5.FormatInfo = null;
            resources.ApplyResources(this.m_dataGridColumn5, "m_dataGridColumn5");
            this.m_dataGridColumn5.MappingName = resources.GetString("m_dataGridColumn5.MappingName");
            this.m_dataGridColumn5.NullText = resources.GetString("m_dataGridColumn5.NullText");
            this.m_dataGridColumn5.ReadOnly = true;
            // 
            // m_colorDialog
            // 
            this.m_colorDialog.AnyColor = true;
            this.m_colorDialog.Color = System.Drawing.Color.Transparent;
            // 
            // ResultsTableOptionsDialog
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_tabControl);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResultsTableOptionsDialog";
            this.ShowInTaskbar = false;
            this.m_toolbarPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_sortColumns)).EndInit();
            this.m_tabControl.ResumeLayout(false);
            this.m_toolBarPage.ResumeLayout(false);
            this.m_tablePage.ResumeLayout(false);
            this.m_colorsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_sampleGrid)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// See whether to show the toolbar.
        /// </summary>
        public bool ShowToolBar {
            get {
                return m_showToolBarOption.Checked;
            }
            set {
                // If the value changes, CheckedChanged fires and UpdateEnableStates runs. Setting
                // the current value again fires nothing.
                m_showToolBarOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the columns toolbar button.
        /// </summary>
        public bool ToolBarColumnsButtonVisible {
            get {
                return m_columnsOption.Checked;
            }
            set {
                m_columnsOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the expand toolbar button.
        /// </summary>
        public bool ToolBarExpandButtonVisible {
            get {
                return m_expandOption.Checked;
            }
            set {
                m_expandOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the collapse toolbar button.
        /// </summary>
        public bool ToolBarCollapseButtonVisible {
            get {
                return m_collapseOption.Checked;
            }
            set {
                m_collapseOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the remove toolbar button.
        /// </summary>
        public bool ToolBarRemoveButtonVisible {
            get {
                return m_removeOption.Checked;
            }
            set {
                m_removeOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the rename toolbar button.
        /// </summary>
        public bool ToolBarRenameButtonVisible {
            get {
                return m_renameOption.Checked;
            }
            set {
                m_renameOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the properties toolbar button.
        /// </summary>
        public bool ToolBarPropertiesButtonVisible {
            get {
                return m_propertiesOption.Checked;
            }
            set {
                m_propertiesOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the sort toolbar button.
        /// </summary>
        public bool ToolBarSortButtonVisible {
            get {
                return m_sortOption.Checked;
            }
            set {
                m_sortOption.Checked = value;
            }
        }

        /// <summary>
        /// See the maximum number of columns that can be sorted.
        /// </summary>
        public int MaximumSort {
            get {
                // The control's limits of 1 to 10 keep this within int range. Any fraction would
                // be truncated toward zero.
                return Decimal.ToInt32(m_sortColumns.Value);
            }
            set {
                // Matches the control's designer limits so an out-of-range value fails with this
                // message. For example, 0 or 11 throws, while 1 and 10 are accepted.
                if (value < 1 || value > 10) {
                    throw new ArgumentOutOfRangeException("MaximumSort", ResMgr.MaximumSortOutOfRange);
                }
                // The int converts implicitly to decimal for the control.
                m_sortColumns.Value = value;
            }
        }

        /// <summary>
        /// See whether to show the export toolbar button.
        /// </summary>
        public bool ToolBarExportButtonVisible {
            get {
                return m_exportOption.Checked;
            }
            set {
                m_exportOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the page setup toolbar button.
        /// </summary>
        public bool ToolBarPageSetupButtonVisible {
            get {
                return m_pageSetupOption.Checked;
            }
            set {
                m_pageSetupOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the print toolbar button.
        /// </summary>
        public bool ToolBarPrintButtonVisible {
            get {
                return m_printOption.Checked;
            }
            set {
                m_printOption.Checked = value;
            }
        }
        
        /// <summary>
        /// See whether to show the print preview toolbar button.
        /// </summary>
        public bool ToolBarPrintPreviewButtonVisible {
            get {
                return m_printPreviewOption.Checked;
            }
            set {
                m_printPreviewOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the options toolbar button.
        /// </summary>
        public bool ToolBarOptionsButtonVisible {
            get {
                return m_optionsOption.Checked;
            }
            set {
                m_optionsOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show any text on the toolbar buttons.
        /// </summary>
        public bool ShowToolBarText {
            get {
                return m_showToolBarTextOption.Checked;
            }
            set {
                m_showToolBarTextOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show tooltips.
        /// </summary>
        public bool ShowToolTips {
            get {
                return m_tooltipOption.Checked;
            }
            set {
                m_tooltipOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to allow sorting by clicking the column headers.
        /// </summary>
        public bool HeaderClickSorting {
            get {
                return m_columnHeaderSortOption.Checked;
            }
            set {
                m_columnHeaderSortOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the header's expand button.
        /// </summary>
        public bool HeaderExpandButtonVisible {
            get {
                return m_columnHeaderExpandOption.Checked;
            }
            set {
                m_columnHeaderExpandOption.Checked = value;
            }
        }

        /// <summary>
        /// See whether to show the header's remove button.
        /// </summary>
        public bool HeaderRemoveButtonVisible {
            get {
                return m_columnHeaderRemoveOption.Checked;
            }
            set {
                m_columnHeaderRemoveOption.Checked = value;
            }
        }

        /// <summary>
        /// See the grid's foreground color.
        /// </summary>
        public Color GridForeColor {
            get {
                // Reads the table style, not the grid, because the style's colors are what the
                // sample rows are drawn with.
                return m_dataGridStyle.ForeColor;
            }
            set {
                m_dataGridStyle.ForeColor = value;
            }
        }

        /// <summary>
        /// See the grid's background color.
        /// </summary>
        public Color GridBackColor {
            get {
                return m_dataGridStyle.BackColor;
            }
            set {
                m_dataGridStyle.BackColor = value;
            }
        }

        /// <summary>
        /// See the grid's background color.
        /// </summary>
        public Color BackgroundColor {
            get {
                // Unlike the three style colors, this is the grid control's own background color,
                // for the area not covered by rows.
                return m_sampleGrid.BackgroundColor;
            }
            set {
                m_sampleGrid.BackgroundColor = value;
            }
        }

        /// <summary>
        /// See the grid's alternating background color.
        /// </summary>
        public Color GridAltBackColor {
            get {
                return m_dataGridStyle.AlternatingBackColor;
            }
            set {
                m_dataGridStyle.AlternatingBackColor = value;
            }
        }

        /// <summary>
        /// Enables or disables various controls.
        /// </summary>
        private void UpdateEnableStates() {
            // Each toolbar sub-option below can be changed only while the toolbar itself is to be
            // shown. Their checked values are kept when they are disabled.
            m_columnsOption.Enabled = m_showToolBarOption.Checked;
            m_expandOption.Enabled = m_showToolBarOption.Checked;
            m_collapseOption.Enabled = m_showToolBarOption.Checked;
            m_removeOption.Enabled = m_showToolBarOption.Checked;
            m_renameOption.Enabled = m_showToolBarOption.Checked;
            m_propertiesOption.Enabled = m_showToolBarOption.Checked;
            m_sortOption.Enabled = m_showToolBarOption.Checked;
            // Needs both the sort option checked and the sort option enabled. The line above must
            // run first so Enabled is current. Example: toolbar off and sort checked gives true &&
            // false, so the count and its label are disabled.
            m_sortColumns.Enabled = m_sortOption.Checked && m_sortOption.Enabled;
            m_maximumSortLabel.Enabled = m_sortOption.Checked && m_sortOption.Enabled;
            m_pageSetupOption.Enabled = m_showToolBarOption.Checked;
            m_printOption.Enabled = m_showToolBarOption.Checked;
            m_printPreviewOption.Enabled = m_showToolBarOption.Checked;
            m_exportOption.Enabled = m_showToolBarOption.Checked;
            m_optionsOption.Enabled = m_showToolBarOption.Checked;
            m_showToolBarTextOption.Enabled = m_showToolBarOption.Checked;
        }

        /// <summary>
        /// This is the the ok handler.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e">Any event arguments.</param>
        private void Ok_Click(object sender, EventArgs e) {
            // The caller checks for OK before reading the properties. The Cancel button already
            // returns Cancel through its designer DialogResult, so it needs no handler.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// This is the the onload handler.
        /// </summary>
        /// <param name="e">Any event arguments.</param>
        protected override void OnLoad(EventArgs e) {
            // Puts back the size saved in the constructor before the form first appears.
            Height = m_height;
            Width = m_width;

            // Runs before base.OnLoad so the enabled states match whatever values the caller set
            // before showing. A setter that left Checked unchanged would not have triggered the
            // update.
            UpdateEnableStates();
            base.OnLoad (e);
        }

        /// <summary>
        /// This is the foreground handler.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e">Any event arguments.</param>
        private void ForeColorButton_Click(object sender, EventArgs e) {
            // Refreshes the custom-color slots first, so the palette offers the four colors
            // currently in use.
            UpdateCustomColors();
            // Opens the picker on the current fore color. Cancelling leaves the style untouched
            // because it is only written on OK.
            m_colorDialog.Color = m_dataGridStyle.ForeColor;
            if (m_colorDialog.ShowDialog(this) == DialogResult.OK) {
                m_dataGridStyle.ForeColor = m_colorDialog.Color;
            }
        }

        /// <summary>
        /// This is the background handler.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e">Any event arguments.</param>
        private void BackColorButton_Click(object sender, EventArgs e) {
            // Same steps as the fore-color handler, applied to the table style's row back color.
            UpdateCustomColors();
            m_colorDialog.Color = m_dataGridStyle.BackColor;
            if (m_colorDialog.ShowDialog(this) == DialogResult.OK) {
                m_dataGridStyle.BackColor = m_colorDialog.Color;
            }
        }

        /// <summary>
        /// This is the backgroundcolor handler.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e">Any event arguments.</param>
        private void BackgroundColorButton_Click(object sender, EventArgs e) {
            // Same steps, but applied to the grid control's background rather than to the table
            // style.
            UpdateCustomColors();
            m_colorDialog.Color = m_sampleGrid.BackgroundColor;
            if (m_colorDialog.ShowDialog(this) == DialogResult.OK) {
                m_sampleGrid.BackgroundColor = m_colorDialog.Color;
            }
        }

        /// <summary>
        /// This is the backcolor handler.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e">Any event arguments.</param>
        private void AlternatingBackColorButton_Click(object sender, EventArgs e) {
            // Same steps, applied to the style's color for alternating rows.
            UpdateCustomColors();
            m_colorDialog.Color = m_dataGridStyle.AlternatingBackColor;
            if (m_colorDialog.ShowDialog(this) == DialogResult.OK) {
                m_dataGridStyle.AlternatingBackColor = m_colorDialog.Color;
            }
        }

        /// <summary>
        /// Updates the user's custom colors.
        /// </summary>
        private void UpdateCustomColors() {
            // Fills the first four custom slots in a fixed order: fore color, back color, grid
            // background, then alternating back color.
            m_colorDialog.CustomColors = new int[4] { ColorToColorRef(m_dataGridStyle.ForeColor), ColorToColorRef(m_dataGridStyle.BackColor), ColorToColorRef(m_sampleGrid.BackgroundColor), ColorToColorRef(m_dataGridStyle.AlternatingBackColor) };
        }

        /// <summary>
        /// Converts a Color to a ColorRef.
        /// </summary>
        /// <param name="color">The color to be converted.</param>
        /// <returns>a colorref</returns>
        private int ColorToColorRef(Color color) {
            // Packs red into the low byte, green into the next and blue into the third, and drops
            // alpha. For example, R=0x12, G=0x34 and B=0x56 give 0x12 + 0x3400 + 0x560000 =
            // 0x563412.
            return (color.R + (color.G << 8) + (color.B << 16));
        }

        /// <summary>
        /// Enables or disables various controls.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e">Any event arguments.</param>
        private void ShowToolBarOption_CheckedChanged(object sender, EventArgs e) {
            // Turning the toolbar on or off changes which sub-options can be edited.
            UpdateEnableStates();
        }
		
        /// <summary>
        /// Enables or disables various controls.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e">Any event arguments.</param>
        private void SortOption_CheckedChanged(object sender, EventArgs e) {
            // Checking or clearing sort changes whether the sort-count box and its label are
            // enabled.
            UpdateEnableStates();
        }
    }
}
