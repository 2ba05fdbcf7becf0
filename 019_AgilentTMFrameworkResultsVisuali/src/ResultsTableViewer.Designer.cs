using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.DataVisualization;
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Diagnostics;

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// Main window of ResultsVisualization
	/// </summary>
	public partial class ResultsTableViewer : System.Windows.Forms.UserControl
	{
        #region " Private Component Stuff "
        #region " Windows Form Designer generated code "

        /// <summary>
        /// Button ImageIndex values come from resources, so reordering images in the stream changes
        /// which icon each button shows. Pixels of the TransparentColor (254, 0, 254) are drawn
        /// transparent.
        /// </summary>
        private System.Windows.Forms.ImageList     m_toolBarImageList;
        private ResultsGrid m_resultsGrid;
        private System.Windows.Forms.Panel         m_resultsPanel;
        private System.Windows.Forms.Label         m_captionLabel;
        private System.Windows.Forms.ToolBar       m_toolBar;
        /// <summary>
        /// The index of each button is its position in the Buttons.AddRange list, with separators
        /// counted. Inserting, removing or reordering an entry shifts every later index, so
        /// index-based lookups must change with it.
        /// </summary>
        private System.Windows.Forms.ToolBarButton m_columnsToolBarButton;     // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_expandToolBarButton;      // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_collapseToolBarButton;    // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_removeToolBarButton;      // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_renameToolBarButton;      // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_propertiesToolBarButton;  // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_separator1;               // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_sortColumnsToolBarButton;  // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_separator2;               // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_pageSetupToolBarButton;   // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_printPreviewToolBarButton;// must be accessed by index
        private System.Windows.Forms.ToolBarButton m_printToolBarButton;       // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_exportToolBarButton;      // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_separator3;               // must be accessed by index
        private System.Windows.Forms.ToolBarButton m_optionsToolBarButton;     // must be accessed by index
        /// <summary>
        /// Rename commits through the KeyPress and Validated handlers.
        /// </summary>
        private System.Windows.Forms.TextBox       m_renameTextBox;
        /// <summary>
        /// This one menu is shared by the caption label, the toolbar and the grid's column headers,
        /// so its Popup handler runs for right-clicks on all three.
        /// </summary>
        private System.Windows.Forms.ContextMenu   m_dataGridHeaderMenu;
        private System.Windows.Forms.ContextMenu   m_columnsToolBarButtonMenu;
        private System.Windows.Forms.ContextMenu   m_sortColumnsToolBarButtonMenu;
        /// <summary>
        /// Only the grid cells use this menu, separate from the header menu.
        /// </summary>
        private System.Windows.Forms.ContextMenu   m_dataGridCellMenu;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsTableViewer));
            this.m_toolBarImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_resultsPanel = new System.Windows.Forms.Panel();
            this.m_captionLabel = new System.Windows.Forms.Label();
            this.m_dataGridHeaderMenu = new System.Windows.Forms.ContextMenu();
            this.m_toolBar = new System.Windows.Forms.ToolBar();
            this.m_columnsToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_columnsToolBarButtonMenu = new System.Windows.Forms.ContextMenu();
            this.m_expandToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_collapseToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_removeToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_renameToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_propertiesToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_separator1 = new System.Windows.Forms.ToolBarButton();
            this.m_sortColumnsToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_sortColumnsToolBarButtonMenu = new System.Windows.Forms.ContextMenu();
            this.m_separator2 = new System.Windows.Forms.ToolBarButton();
            this.m_pageSetupToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_printPreviewToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_printToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_exportToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_separator3 = new System.Windows.Forms.ToolBarButton();
            this.m_optionsToolBarButton = new System.Windows.Forms.ToolBarButton();
            this.m_resultsGrid = new ResultsGrid();
            this.m_dataGridCellMenu = new System.Windows.Forms.ContextMenu();
            this.m_renameTextBox = new System.Windows.Forms.TextBox();
            this.m_resultsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_resultsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // m_toolBarImageList
            // 
            this.m_toolBarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.m_toolBarImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_toolBarImageList.ImageSize")));
            this.m_toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_toolBarImageList.ImageStream")));
            this.m_toolBarImageList.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(0)))), ((int)(((byte)(254)))));
            // 
            // m_resultsPanel
            // 
            this.m_resultsPanel.AccessibleDescription = resources.GetString("m_resultsPanel.AccessibleDescription");
            this.m_resultsPanel.AccessibleName = resources.GetString("m_resultsPanel.AccessibleName");
            this.m_resultsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_resultsPanel.Anchor")));
            this.m_resultsPanel.AutoScroll = ((bool)(resources.GetObject("m_resultsPanel.AutoScroll")));
            this.m_resultsPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_resultsPanel.AutoScrollMargin")));
            this.m_resultsPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_resultsPanel.AutoScrollMinSize")));
            this.m_resultsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_resultsPanel.BackgroundImage")));
            this.m_resultsPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_resultsPanel.Controls.Add(this.m_captionLabel);
            this.m_resultsPanel.Controls.Add(this.m_toolBar);
            this.m_resultsPanel.Controls.Add(this.m_resultsGrid);
            this.m_resultsPanel.Controls.Add(this.m_renameTextBox);
            this.m_resultsPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_resultsPanel.Dock")));
            this.m_resultsPanel.Enabled = ((bool)(resources.GetObject("m_resultsPanel.Enabled")));
            this.m_resultsPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_resultsPanel.Font")));
            this.m_resultsPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_resultsPanel.ImeMode")));
            this.m_resultsPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_resultsPanel.Location")));
            this.m_resultsPanel.Name = "m_resultsPanel";
            this.m_resultsPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_resultsPanel.RightToLeft")));
            this.m_resultsPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_resultsPanel.Size")));
            this.m_resultsPanel.TabIndex = ((int)(resources.GetObject("m_resultsPanel.TabIndex")));
            this.m_resultsPanel.Text = resources.GetString("m_resultsPanel.Text");
            this.m_resultsPanel.Visible = ((bool)(resources.GetObject("m_resultsPanel.Visible")));
            this.m_resultsPanel.Resize += new System.EventHandler(this.MainPanel_Resize);
            // 
            // m_captionLabel
            // 
            this.m_captionLabel.AccessibleDescription = resources.GetString("m_captionLabel.AccessibleDescription");
            this.m_captionLabel.AccessibleName = resources.GetString("m_captionLabel.AccessibleName");
            this.m_captionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_captionLabel.Anchor")));
            this.m_captionLabel.AutoSize = ((bool)(resources.GetObject("m_captionLabel.AutoSize")));
            this.m_captionLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_captionLabel.ContextMenu = this.m_dataGridHeaderMenu;
            this.m_captionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_captionLabel.Dock")));
            this.m_captionLabel.Enabled = ((bool)(resources.GetObject("m_captionLabel.Enabled")));
            this.m_captionLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_captionLabel.Font")));
            this.m_captionLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_captionLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_captionLabel.Image")));
            this.m_captionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_captionLabel.ImageAlign")));
            this.m_captionLabel.ImageIndex = ((int)(resources.GetObject("m_captionLabel.ImageIndex")));
            this.m_captionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_captionLabel.ImeMode")));
            this.m_captionLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_captionLabel.Location")));
            this.m_captionLabel.Name = "m_captionLabel";
            this.m_captionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_captionLabel.RightToLeft")));
            this.m_captionLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_captionLabel.Size")));
            this.m_captionLabel.TabIndex = ((int)(resources.GetObject("m_captionLabel.TabIndex")));
            this.m_captionLabel.Text = resources.GetString("m_captionLabel.Text");
            this.m_captionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_captionLabel.TextAlign")));
            this.m_captionLabel.Visible = ((bool)(resources.GetObject("m_captionLabel.Visible")));
            this.m_captionLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.CaptionLabel_Paint);
            // 
            // m_dataGridHeaderMenu
            // 
            this.m_dataGridHeaderMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_dataGridHeaderMenu.RightToLeft")));
            this.m_dataGridHeaderMenu.Popup += new System.EventHandler(this.DataGridColumnMenu_Popup);
            // 
            // m_toolBar
            // 
            this.m_toolBar.AccessibleDescription = resources.GetString("m_toolBar.AccessibleDescription");
            this.m_toolBar.AccessibleName = resources.GetString("m_toolBar.AccessibleName");
            this.m_toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_toolBar.Anchor")));
            this.m_toolBar.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("m_toolBar.Appearance")));
            this.m_toolBar.AutoSize = ((bool)(resources.GetObject("m_toolBar.AutoSize")));
            this.m_toolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_toolBar.BackgroundImage")));
            this.m_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                          this.m_columnsToolBarButton,
                                                                                          this.m_expandToolBarButton,
                                                                                          this.m_collapseToolBarButton,
                                                                                          this.m_removeToolBarButton,
                                                                                          this.m_renameToolBarButton,
                                                                                          this.m_propertiesToolBarButton,
                                                                                          this.m_separator1,
                                                                                          this.m_sortColumnsToolBarButton,
                                                                                          this.m_separator2,
                                                                                          this.m_pageSetupToolBarButton,
                                                                                          this.m_printPreviewToolBarButton,
                                                                                          this.m_printToolBarButton,
                                                                                          this.m_exportToolBarButton,
                                                                                          this.m_separator3,
                                                                                          this.m_optionsToolBarButton});
            this.m_toolBar.ButtonSize = ((System.Drawing.Size)(resources.GetObject("m_toolBar.ButtonSize")));
            this.m_toolBar.ContextMenu = this.m_dataGridHeaderMenu;
            this.m_toolBar.Divider = false;
            this.m_toolBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_toolBar.Dock")));
            this.m_toolBar.DropDownArrows = ((bool)(resources.GetObject("m_toolBar.DropDownArrows")));
            this.m_toolBar.Enabled = ((bool)(resources.GetObject("m_toolBar.Enabled")));
            this.m_toolBar.Font = ((System.Drawing.Font)(resources.GetObject("m_toolBar.Font")));
            this.m_toolBar.ImageList = this.m_toolBarImageList;
            this.m_toolBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_toolBar.ImeMode")));
            this.m_toolBar.Location = ((System.Drawing.Point)(resources.GetObject("m_toolBar.Location")));
            this.m_toolBar.Name = "m_toolBar";
            this.m_toolBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_toolBar.RightToLeft")));
            this.m_toolBar.ShowToolTips = ((bool)(resources.GetObject("m_toolBar.ShowToolTips")));
            this.m_toolBar.Size = ((System.Drawing.Size)(resources.GetObject("m_toolBar.Size")));
            this.m_toolBar.TabIndex = ((int)(resources.GetObject("m_toolBar.TabIndex")));
            this.m_toolBar.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("m_toolBar.TextAlign")));
            this.m_toolBar.Visible = ((bool)(resources.GetObject("m_toolBar.Visible")));
            this.m_toolBar.Wrappable = ((bool)(resources.GetObject("m_toolBar.Wrappable")));
            this.m_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar_ButtonClick);
            // 
            // m_columnsToolBarButton
            // 
            this.m_columnsToolBarButton.DropDownMenu = this.m_columnsToolBarButtonMenu;
            this.m_columnsToolBarButton.Enabled = ((bool)(resources.GetObject("m_columnsToolBarButton.Enabled")));
            this.m_columnsToolBarButton.ImageIndex = ((int)(resources.GetObject("m_columnsToolBarButton.ImageIndex")));
            this.m_columnsToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.m_columnsToolBarButton.Text = resources.GetString("m_columnsToolBarButton.Text");
            this.m_columnsToolBarButton.ToolTipText = resources.GetString("m_columnsToolBarButton.ToolTipText");
            this.m_columnsToolBarButton.Visible = ((bool)(resources.GetObject("m_columnsToolBarButton.Visible")));
            // 
            // m_columnsToolBarButtonMenu
            // 
            this.m_columnsToolBarButtonMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_columnsToolBarButtonMenu.RightToLeft")));
            this.m_columnsToolBarButtonMenu.Popup += new System.EventHandler(this.ColumnsToolBarButtonMenu_Popup);
            // 
            // m_expandToolBarButton
            // 
            this.m_expandToolBarButton.Enabled = ((bool)(resources.GetObject("m_expandToolBarButton.Enabled")));
            this.m_expandToolBarButton.ImageIndex = ((int)(resources.GetObject("m_expandToolBarButton.ImageIndex")));
            this.m_expandToolBarButton.Text = resources.GetString("m_expandToolBarButton.Text");
            this.m_expandToolBarButton.ToolTipText = resources.GetString("m_expandToolBarButton.ToolTipText");
            this.m_expandToolBarButton.Visible = ((bool)(resources.GetObject("m_expandToolBarButton.Visible")));
            // 
            // m_collapseToolBarButton
            // 
            this.m_collapseToolBarButton.Enabled = ((bool)(resources.GetObject("m_collapseToolBarButton.Enabled")));
            this.m_collapseToolBarButton.ImageIndex = ((int)(resources.GetObject("m_collapseToolBarButton.ImageIndex")));
            this.m_collapseToolBarButton.Text = resources.GetString("m_collapseToolBarButton.Text");
            this.m_collapseToolBarButton.ToolTipText = resources.GetString("m_collapseToolBarButton.ToolTipText");
            this.m_collapseToolBarButton.Visible = ((bool)(resources.GetObject("m_collapseToolBarButton.Visible")));
            // 
            // m_removeToolBarButton
            // 
            this.m_removeToolBarButton.Enabled = ((bool)(resources.GetObject("m_removeToolBarButton.Enabled")));
            this.m_removeToolBarButton.ImageIndex = ((int)(resources.GetObject("m_removeToolBarButton.ImageIndex")));
            this.m_removeToolBarButton.Text = resources.GetString("m_removeToolBarButton.Text");
            this.m_removeToolBarButton.ToolTipText = resources.GetString("m_removeToolBarButton.ToolTipText");
            this.m_removeToolBarButton.Visible = ((bool)(resources.GetObject("m_removeToolBarButton.Visible")));
            // 
            // m_renameToolBarButton
            // 
            this.m_renameToolBarButton.Enabled = ((bool)(resources.GetObject("m_renameToolBarButton.Enabled")));
            this.m_renameToolBarButton.ImageIndex = ((int)(resources.GetObject("m_renameToolBarButton.ImageIndex")));
            this.m_renameToolBarButton.Text = resources.GetString("m_renameToolBarButton.Text");
            this.m_renameToolBarButton.ToolTipText = resources.GetString("m_renameToolBarButton.ToolTipText");
            this.m_renameToolBarButton.Visible = ((bool)(resources.GetObject("m_renameToolBarButton.Visible")));
            // 
            // m_propertiesToolBarButton
            // 
            this.m_propertiesToolBarButton.Enabled = ((bool)(resources.GetObject("m_propertiesToolBarButton.Enabled")));
            this.m_propertiesToolBarButton.ImageIndex = ((int)(resources.GetObject("m_propertiesToolBarButton.ImageIndex")));
            this.m_propertiesToolBarButton.Text = resources.GetString("m_propertiesToolBarButton.Text");
            this.m_propertiesToolBarButton.ToolTipText = resources.GetString("m_propertiesToolBarButton.ToolTipText");
            this.m_propertiesToolBarButton.Visible = ((bool)(resources.GetObject("m_propertiesToolBarButton.Visible")));
            // 
            // m_separator1
            // 
            this.m_separator1.Enabled = ((bool)(resources.GetObject("m_separator1.Enabled")));
            this.m_separator1.ImageIndex = ((int)(resources.GetObject("m_separator1.ImageIndex")));
            this.m_separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.m_separator1.Text = resources.GetString("m_separator1.Text");
            this.m_separator1.ToolTipText = resources.GetString("m_separator1.ToolTipText");
            this.m_separator1.Visible = ((bool)(resources.GetObject("m_separator1.Visible")));
            // 
            // m_sortColumnsToolBarButton
            // 
            this.m_sortColumnsToolBarButton.DropDownMenu = this.m_sortColumnsToolBarButtonMenu;
            this.m_sortColumnsToolBarButton.Enabled = ((bool)(resources.GetObject("m_sortColumnsToolBarButton.Enabled")));
            this.m_sortColumnsToolBarButton.ImageIndex = ((int)(resources.GetObject("m_sortColumnsToolBarButton.ImageIndex")));
            this.m_sortColumnsToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.m_sortColumnsToolBarButton.Text = resources.GetString("m_sortColumnsToolBarButton.Text");
            this.m_sortColumnsToolBarButton.ToolTipText = resources.GetString("m_sortColumnsToolBarButton.ToolTipText");
            this.m_sortColumnsToolBarButton.Visible = ((bool)(resources.GetObject("m_sortColumnsToolBarButton.Visible")));
            // 
            // m_sortColumnsToolBarButtonMenu
            // 
            this.m_sortColumnsToolBarButtonMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_sortColumnsToolBarButtonMenu.RightToLeft")));
            this.m_sortColumnsToolBarButtonMenu.Popup += new System.EventHandler(this.SortColumnsToolBarButtonMenu_Popup);
            // 
            // m_separator2
            // 
            this.m_separator2.Enabled = ((bool)(resources.GetObject("m_separator2.Enabled")));
            this.m_separator2.ImageIndex = ((int)(resources.GetObject("m_separator2.ImageIndex")));
            this.m_separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.m_separator2.Text = resources.GetString("m_separator2.Text");
            this.m_separator2.ToolTipText = resources.GetString("m_separator2.ToolTipText");
            this.m_separator2.Visible = ((bool)(resources.GetObject("m_separator2.Visible")));
            // 
            // m_pageSetupToolBarButton
            // 
            this.m_pageSetupToolBarButton.Enabled = ((bool)(resources.GetObject("m_pageSetupToolBarButton.Enabled")));
            this.m_pageSetupToolBarButton.ImageIndex = ((int)(resources.GetObject("m_pageSetupToolBarButton.ImageIndex")));
            this.m_pageSetupToolBarButton.Text = resources.GetString("m_pageSetupToolBarButton.Text");
            this.m_pageSetupToolBarButton.ToolTipText = resources.GetString("m_pageSetupToolBarButton.ToolTipText");
            this.m_pageSetupToolBarButton.Visible = ((bool)(resources.GetObject("m_pageSetupToolBarButton.Visible")));
            // 
            // m_printPreviewToolBarButton
            // 
            this.m_printPreviewToolBarButton.Enabled = ((bool)(resources.GetObject("m_printPreviewToolBarButton.Enabled")));
            this.m_printPreviewToolBarButton.ImageIndex = ((int)(resources.GetObject("m_printPreviewToolBarButton.ImageIndex")));
            this.m_printPreviewToolBarButton.Text = resources.GetString("m_printPreviewToolBarButton.Text");
            this.m_printPreviewToolBarButton.ToolTipText = resources.GetString("m_printPreviewToolBarButton.ToolTipText");
            this.m_printPreviewToolBarButton.Visible = ((bool)(resources.GetObject("m_printPreviewToolBarButton.Visible")));
            // 
            // m_printToolBarButton
            // 
            this.m_printToolBarButton.Enabled = ((bool)(resources.GetObject("m_printToolBarButton.Enabled")));
            this.m_printToolBarButton.ImageIndex = ((int)(resources.GetObject("m_printToolBarButton.ImageIndex")));
            this.m_printToolBarButton.Text = resources.GetString("m_printToolBarButton.Text");
            this.m_printToolBarButton.ToolTipText = resources.GetString("m_printToolBarButton.ToolTipText");
            this.m_printToolBarButton.Visible = ((bool)(resources.GetObject("m_printToolBarButton.Visible")));
            // 
            // m_exportToolBarButton
            // 
            this.m_exportToolBarButton.Enabled = ((bool)(resources.GetObject("m_exportToolBarButton.Enabled")));
            this.m_exportToolBarButton.ImageIndex = ((int)(resources.GetObject("m_exportToolBarButton.ImageIndex")));
            this.m_exportToolBarButton.Text = resources.GetString("m_exportToolBarButton.Text");
            this.m_exportToolBarButton.ToolTipText = resources.GetString("m_exportToolBarButton.ToolTipText");
            this.m_exportToolBarButton.Visible = ((bool)(resources.GetObject("m_exportToolBarButton.Visible")));
            // 
            // m_separator3
            // 
            this.m_separator3.Enabled = ((bool)(resources.GetObject("m_separator3.Enabled")));
            this.m_separator3.ImageIndex = ((int)(resources.GetObject("m_separator3.ImageIndex")));
            this.m_separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.m_separator3.Text = resources.GetString("m_separator3.Text");
            this.m_separator3.ToolTipText = resources.GetString("m_separator3.ToolTipText");
            this.m_separator3.Visible = ((bool)(resources.GetObject("m_separator3.Visible")));
            // 
            // m_optionsToolBarButton
            // 
            this.m_optionsToolBarButton.Enabled = ((bool)(resources.GetObject("m_optionsToolBarButton.Enabled")));
            this.m_optionsToolBarButton.ImageIndex = ((int)(resources.GetObject("m_optionsToolBarButton.ImageIndex")));
            this.m_optionsToolBarButton.Text = resources.GetString("m_optionsToolBarButton.Text");
            this.m_optionsToolBarButton.ToolTipText = resources.GetString("m_optionsToolBarButton.ToolTipText");
            this.m_optionsToolBarButton.Visible = ((bool)(resources.GetObject("m_optionsToolBarButton.Visible")));
            // 
            // m_resultsGrid
            // 
            this.m_resultsGrid.AccessibleDescription = resources.GetString("m_resultsGrid.AccessibleDescription");
            this.m_resultsGrid.AccessibleName = resources.GetString("m_resultsGrid.AccessibleName");
            this.m_resultsGrid.AllowDrop = true;
            this.m_resultsGrid.AllowNavigation = false;
            this.m_resultsGrid.AllowSorting = false;
            this.m_resultsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_resultsGrid.Anchor")));
            this.m_resultsGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_resultsGrid.BackgroundImage")));
            this.m_resultsGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_resultsGrid.CaptionFont = ((System.Drawing.Font)(resources.GetObject("m_resultsGrid.CaptionFont")));
            this.m_resultsGrid.CaptionText = resources.GetString("m_resultsGrid.CaptionText");
            this.m_resultsGrid.CaptionVisible = false;
            this.m_resultsGrid.ContextMenu = this.m_dataGridCellMenu;
            this.m_resultsGrid.DataMember = "";
            this.m_resultsGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_resultsGrid.Dock")));
            this.m_resultsGrid.Enabled = ((bool)(resources.GetObject("m_resultsGrid.Enabled")));
            this.m_resultsGrid.Font = ((System.Drawing.Font)(resources.GetObject("m_resultsGrid.Font")));
            this.m_resultsGrid.HeaderContextMenu = this.m_dataGridHeaderMenu;
            this.m_resultsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_resultsGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_resultsGrid.ImeMode")));
            this.m_resultsGrid.Location = ((System.Drawing.Point)(resources.GetObject("m_resultsGrid.Location")));
            this.m_resultsGrid.Name = "m_resultsGrid";
            this.m_resultsGrid.ParentRowsVisible = false;
            this.m_resultsGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_resultsGrid.RightToLeft")));
            this.m_resultsGrid.RowHeaderWidth = 0;
            this.m_resultsGrid.SelectionBackColor = System.Drawing.SystemColors.Control;
            this.m_resultsGrid.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.m_resultsGrid.Size = ((System.Drawing.Size)(resources.GetObject("m_resultsGrid.Size")));
            this.m_resultsGrid.TabIndex = ((int)(resources.GetObject("m_resultsGrid.TabIndex")));
            this.m_resultsGrid.Visible = ((bool)(resources.GetObject("m_resultsGrid.Visible")));
            this.m_resultsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ResultsGridKeyDown);
            this.m_resultsGrid.ColumnSorted += new Agilent.TMFramework.ResultsVisualization.ColumnSortedEventHandler(this.ResultsGridColumnSorted);
            this.m_resultsGrid.CurrentColumnIndexChanged += new System.EventHandler(this.ResultsGridCurrentColumnIndexChanged);
            this.m_resultsGrid.UseColumnValueChanged += new System.EventHandler(this.ResultsGridUseColumnCheckedChange);
            this.m_resultsGrid.CurrentRowIndexChanged += new System.EventHandler(this.ResultsGridCurrentRowIndexChanged);
            // 
            // m_dataGridCellMenu
            // 
            this.m_dataGridCellMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_dataGridCellMenu.RightToLeft")));
            this.m_dataGridCellMenu.Popup += new System.EventHandler(this.DataGridCellMenu_Popup);
            // 
            // m_renameTextBox
            // 
            this.m_renameTextBox.AccessibleDescription = resources.GetString("m_renameTextBox.AccessibleDescription");
            this.m_renameTextBox.AccessibleName = resources.GetString("m_renameTextBox.AccessibleName");
            this.m_renameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_renameTextBox.Anchor")));
            this.m_renameTextBox.AutoSize = ((bool)(resources.GetObject("m_renameTextBox.AutoSize")));
            this.m_renameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_renameTextBox.BackgroundImage")));
            this.m_renameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_renameTextBox.Dock")));
            this.m_renameTextBox.Enabled = ((bool)(resources.GetObject("m_renameTextBox.Enabled")));
            this.m_renameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_renameTextBox.Font")));
            this.m_renameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_renameTextBox.ImeMode")));
            this.m_renameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_renameTextBox.Location")));
            this.m_renameTextBox.MaxLength = ((int)(resources.GetObject("m_renameTextBox.MaxLength")));
            this.m_renameTextBox.Multiline = ((bool)(resources.GetObject("m_renameTextBox.Multiline")));
            this.m_renameTextBox.Name = "m_renameTextBox";
            this.m_renameTextBox.PasswordChar = ((char)(resources.GetObject("m_renameTextBox.PasswordChar")));
            this.m_renameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_renameTextBox.RightToLeft")));
            this.m_renameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_renameTextBox.ScrollBars")));
            this.m_renameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_renameTextBox.Size")));
            this.m_renameTextBox.TabIndex = ((int)(resources.GetObject("m_renameTextBox.TabIndex")));
            this.m_renameTextBox.Text = resources.GetString("m_renameTextBox.Text");
            this.m_renameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_renameTextBox.TextAlign")));
            this.m_renameTextBox.Visible = ((bool)(resources.GetObject("m_renameTextBox.Visible")));
            this.m_renameTextBox.WordWrap = ((bool)(resources.GetObject("m_renameTextBox.WordWrap")));
            this.m_renameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RenameColumnInplaceKeyPressed);
            this.m_renameTextBox.Validated += new System.EventHandler(this.RenameColumnInplaceValidated);
            // 
            // ResultsTableViewer
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_resultsPanel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ResultsTableViewer";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.m_resultsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_resultsGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Gives the assembly the grid created in InitializeComponent. It is null until that runs.
        /// </summary>
        internal ResultsGrid ResultsGrid
        {
            get
            {
                return m_resultsGrid; 
            }
        }
	}
}
