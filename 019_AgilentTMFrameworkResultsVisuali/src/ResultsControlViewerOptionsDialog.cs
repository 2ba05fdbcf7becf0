/*
 * Holds a modal options form whose checkboxes control toolbar buttons, toolbar text and tooltips,
 * each exposed as a bool property. A caller can preset the properties, show the dialog, and read
 * them back when it returns OK. The "show toolbar" checkbox gates all of the toolbar checkboxes:
 * UpdateEnableStates enables or disables them, and it runs on load and on every change of that
 * box. The size produced by the resource layout is captured at construction and reapplied on load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// Options dialog for the results control viewer.
	/// </summary>
	internal class ResultsControlViewerOptionsDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Form height and width captured right after InitializeComponent. OnLoad writes them back,
		/// so the dialog opens at the resource-defined size even if Height or Width changed in
		/// between.
		/// </summary>
		private int m_height;
		private int m_width;
		private System.Windows.Forms.CheckBox m_showToolBarOption;
		private System.Windows.Forms.Panel m_toolbarPanel;
		private System.Windows.Forms.CheckBox m_selectGraphOption;
		private System.Windows.Forms.CheckBox m_propertiesOption;
		private System.Windows.Forms.CheckBox m_pageSetupOption;
		private System.Windows.Forms.CheckBox m_printPreviewOption;
		private System.Windows.Forms.CheckBox m_printOption;
		private System.Windows.Forms.CheckBox m_saveOption;
		private System.Windows.Forms.CheckBox m_optionsOption;
		private System.Windows.Forms.CheckBox m_showToolBarTextOption;
		private System.Windows.Forms.CheckBox m_tooltipOption;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ResultsControlViewerOptionsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_height = Height;
			m_width = Width;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsControlViewerOptionsDialog));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_showToolBarOption = new System.Windows.Forms.CheckBox();
			this.m_tooltipOption = new System.Windows.Forms.CheckBox();
			this.m_toolbarPanel = new System.Windows.Forms.Panel();
			this.m_printPreviewOption = new System.Windows.Forms.CheckBox();
			this.m_pageSetupOption = new System.Windows.Forms.CheckBox();
			this.m_showToolBarTextOption = new System.Windows.Forms.CheckBox();
			this.m_selectGraphOption = new System.Windows.Forms.CheckBox();
			this.m_saveOption = new System.Windows.Forms.CheckBox();
			this.m_printOption = new System.Windows.Forms.CheckBox();
			this.m_propertiesOption = new System.Windows.Forms.CheckBox();
			this.m_optionsOption = new System.Windows.Forms.CheckBox();
			this.m_toolbarPanel.SuspendLayout();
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
			// m_showToolBarOption
			// 
			this.m_showToolBarOption.AccessibleDescription = resources.GetString("m_showToolBarOption.AccessibleDescription");
			this.m_showToolBarOption.AccessibleName = resources.GetString("m_showToolBarOption.AccessibleName");
			this.m_showToolBarOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_showToolBarOption.Anchor")));
			this.m_showToolBarOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_showToolBarOption.Appearance")));
			this.m_showToolBarOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_showToolBarOption.BackgroundImage")));
			this.m_showToolBarOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showToolBarOption.CheckAlign")));
			this.m_showToolBarOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_showToolBarOption.Dock")));
			this.m_showToolBarOption.Enabled = ((bool)(resources.GetObject("m_showToolBarOption.Enabled")));
			this.m_showToolBarOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_showToolBarOption.FlatStyle")));
			this.m_showToolBarOption.Font = ((System.Drawing.Font)(resources.GetObject("m_showToolBarOption.Font")));
			this.m_showToolBarOption.Image = ((System.Drawing.Image)(resources.GetObject("m_showToolBarOption.Image")));
			this.m_showToolBarOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showToolBarOption.ImageAlign")));
			this.m_showToolBarOption.ImageIndex = ((int)(resources.GetObject("m_showToolBarOption.ImageIndex")));
			this.m_showToolBarOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_showToolBarOption.ImeMode")));
			this.m_showToolBarOption.Location = ((System.Drawing.Point)(resources.GetObject("m_showToolBarOption.Location")));
			this.m_showToolBarOption.Name = "m_showToolBarOption";
			this.m_showToolBarOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_showToolBarOption.RightToLeft")));
			this.m_showToolBarOption.Size = ((System.Drawing.Size)(resources.GetObject("m_showToolBarOption.Size")));
			this.m_showToolBarOption.TabIndex = ((int)(resources.GetObject("m_showToolBarOption.TabIndex")));
			this.m_showToolBarOption.Text = resources.GetString("m_showToolBarOption.Text");
			this.m_showToolBarOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showToolBarOption.TextAlign")));
			this.m_showToolBarOption.Visible = ((bool)(resources.GetObject("m_showToolBarOption.Visible")));
			this.m_showToolBarOption.CheckedChanged += new System.EventHandler(this.ShowToolBarOption_CheckedChanged);
			// 
			// m_tooltipOption
			// 
			this.m_tooltipOption.AccessibleDescription = resources.GetString("m_tooltipOption.AccessibleDescription");
			this.m_tooltipOption.AccessibleName = resources.GetString("m_tooltipOption.AccessibleName");
			this.m_tooltipOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_tooltipOption.Anchor")));
			this.m_tooltipOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_tooltipOption.Appearance")));
			this.m_tooltipOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_tooltipOption.BackgroundImage")));
			this.m_tooltipOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_tooltipOption.CheckAlign")));
			this.m_tooltipOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_tooltipOption.Dock")));
			this.m_tooltipOption.Enabled = ((bool)(resources.GetObject("m_tooltipOption.Enabled")));
			this.m_tooltipOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_tooltipOption.FlatStyle")));
			this.m_tooltipOption.Font = ((System.Drawing.Font)(resources.GetObject("m_tooltipOption.Font")));
			this.m_tooltipOption.Image = ((System.Drawing.Image)(resources.GetObject("m_tooltipOption.Image")));
			this.m_tooltipOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_tooltipOption.ImageAlign")));
			this.m_tooltipOption.ImageIndex = ((int)(resources.GetObject("m_tooltipOption.ImageIndex")));
			this.m_tooltipOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_tooltipOption.ImeMode")));
			this.m_tooltipOption.Location = ((System.Drawing.Point)(resources.GetObject("m_tooltipOption.Location")));
			this.m_tooltipOption.Name = "m_tooltipOption";
			this.m_tooltipOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_tooltipOption.RightToLeft")));
			this.m_tooltipOption.Size = ((System.Drawing.Size)(resources.GetObject("m_tooltipOption.Size")));
			this.m_tooltipOption.TabIndex = ((int)(resources.GetObject("m_tooltipOption.TabIndex")));
			this.m_tooltipOption.Text = resources.GetString("m_tooltipOption.Text");
			this.m_tooltipOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_tooltipOption.TextAlign")));
			this.m_tooltipOption.Visible = ((bool)(resources.GetObject("m_tooltipOption.Visible")));
			// 
			// m_toolbarPanel
			// 
			this.m_toolbarPanel.AccessibleDescription = resources.GetString("m_toolbarPanel.AccessibleDescription");
			this.m_toolbarPanel.AccessibleName = resources.GetString("m_toolbarPanel.AccessibleName");
			this.m_toolbarPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_toolbarPanel.Anchor")));
			this.m_toolbarPanel.AutoScroll = ((bool)(resources.GetObject("m_toolbarPanel.AutoScroll")));
			this.m_toolbarPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_toolbarPanel.AutoScrollMargin")));
			this.m_toolbarPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_toolbarPanel.AutoScrollMinSize")));
			this.m_toolbarPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_toolbarPanel.BackgroundImage")));
			this.m_toolbarPanel.Controls.Add(this.m_printPreviewOption);
			this.m_toolbarPanel.Controls.Add(this.m_pageSetupOption);
			this.m_toolbarPanel.Controls.Add(this.m_showToolBarTextOption);
			this.m_toolbarPanel.Controls.Add(this.m_selectGraphOption);
			this.m_toolbarPanel.Controls.Add(this.m_saveOption);
			this.m_toolbarPanel.Controls.Add(this.m_printOption);
			this.m_toolbarPanel.Controls.Add(this.m_propertiesOption);
			this.m_toolbarPanel.Controls.Add(this.m_optionsOption);
			this.m_toolbarPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_toolbarPanel.Dock")));
			this.m_toolbarPanel.Enabled = ((bool)(resources.GetObject("m_toolbarPanel.Enabled")));
			this.m_toolbarPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_toolbarPanel.Font")));
			this.m_toolbarPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_toolbarPanel.ImeMode")));
			this.m_toolbarPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_toolbarPanel.Location")));
			this.m_toolbarPanel.Name = "m_toolbarPanel";
			this.m_toolbarPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_toolbarPanel.RightToLeft")));
			this.m_toolbarPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_toolbarPanel.Size")));
			this.m_toolbarPanel.TabIndex = ((int)(resources.GetObject("m_toolbarPanel.TabIndex")));
			this.m_toolbarPanel.Text = resources.GetString("m_toolbarPanel.Text");
			this.m_toolbarPanel.Visible = ((bool)(resources.GetObject("m_toolbarPanel.Visible")));
			// 
			// m_printPreviewOption
			// 
			this.m_printPreviewOption.AccessibleDescription = resources.GetString("m_printPreviewOption.AccessibleDescription");
			this.m_printPreviewOption.AccessibleName = resources.GetString("m_printPreviewOption.AccessibleName");
			this.m_printPreviewOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_printPreviewOption.Anchor")));
			this.m_printPreviewOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_printPreviewOption.Appearance")));
			this.m_printPreviewOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_printPreviewOption.BackgroundImage")));
			this.m_printPreviewOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_printPreviewOption.CheckAlign")));
			this.m_printPreviewOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_printPreviewOption.Dock")));
			this.m_printPreviewOption.Enabled = ((bool)(resources.GetObject("m_printPreviewOption.Enabled")));
			this.m_printPreviewOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_printPreviewOption.FlatStyle")));
			this.m_printPreviewOption.Font = ((System.Drawing.Font)(resources.GetObject("m_printPreviewOption.Font")));
			this.m_printPreviewOption.Image = ((System.Drawing.Image)(resources.GetObject("m_printPreviewOption.Image")));
			this.m_printPreviewOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_printPreviewOption.ImageAlign")));
			this.m_printPreviewOption.ImageIndex = ((int)(resources.GetObject("m_printPreviewOption.ImageIndex")));
			this.m_printPreviewOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_printPreviewOption.ImeMode")));
			this.m_printPreviewOption.Location = ((System.Drawing.Point)(resources.GetObject("m_printPreviewOption.Location")));
			this.m_printPreviewOption.Name = "m_printPreviewOption";
			this.m_printPreviewOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_printPreviewOption.RightToLeft")));
			this.m_printPreviewOption.Size = ((System.Drawing.Size)(resources.GetObject("m_printPreviewOption.Size")));
			this.m_printPreviewOption.TabIndex = ((int)(resources.GetObject("m_printPreviewOption.TabIndex")));
			this.m_printPreviewOption.Text = resources.GetString("m_printPreviewOption.Text");
			this.m_printPreviewOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_printPreviewOption.TextAlign")));
			this.m_printPreviewOption.Visible = ((bool)(resources.GetObject("m_printPreviewOption.Visible")));
			// 
			// m_pageSetupOption
			// 
			this.m_pageSetupOption.AccessibleDescription = resources.GetString("m_pageSetupOption.AccessibleDescription");
			this.m_pageSetupOption.AccessibleName = resources.GetString("m_pageSetupOption.AccessibleName");
			this.m_pageSetupOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pageSetupOption.Anchor")));
			this.m_pageSetupOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_pageSetupOption.Appearance")));
			this.m_pageSetupOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pageSetupOption.BackgroundImage")));
			this.m_pageSetupOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_pageSetupOption.CheckAlign")));
			this.m_pageSetupOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pageSetupOption.Dock")));
			this.m_pageSetupOption.Enabled = ((bool)(resources.GetObject("m_pageSetupOption.Enabled")));
			this.m_pageSetupOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_pageSetupOption.FlatStyle")));
			this.m_pageSetupOption.Font = ((System.Drawing.Font)(resources.GetObject("m_pageSetupOption.Font")));
			this.m_pageSetupOption.Image = ((System.Drawing.Image)(resources.GetObject("m_pageSetupOption.Image")));
			this.m_pageSetupOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_pageSetupOption.ImageAlign")));
			this.m_pageSetupOption.ImageIndex = ((int)(resources.GetObject("m_pageSetupOption.ImageIndex")));
			this.m_pageSetupOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pageSetupOption.ImeMode")));
			this.m_pageSetupOption.Location = ((System.Drawing.Point)(resources.GetObject("m_pageSetupOption.Location")));
			this.m_pageSetupOption.Name = "m_pageSetupOption";
			this.m_pageSetupOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pageSetupOption.RightToLeft")));
			this.m_pageSetupOption.Size = ((System.Drawing.Size)(resources.GetObject("m_pageSetupOption.Size")));
			this.m_pageSetupOption.TabIndex = ((int)(resources.GetObject("m_pageSetupOption.TabIndex")));
			this.m_pageSetupOption.Text = resources.GetString("m_pageSetupOption.Text");
			this.m_pageSetupOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_pageSetupOption.TextAlign")));
			this.m_pageSetupOption.Visible = ((bool)(resources.GetObject("m_pageSetupOption.Visible")));
			// 
			// m_showToolBarTextOption
			// 
			this.m_showToolBarTextOption.AccessibleDescription = resources.GetString("m_showToolBarTextOption.AccessibleDescription");
			this.m_showToolBarTextOption.AccessibleName = resources.GetString("m_showToolBarTextOption.AccessibleName");
			this.m_showToolBarTextOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_showToolBarTextOption.Anchor")));
			this.m_showToolBarTextOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_showToolBarTextOption.Appearance")));
			this.m_showToolBarTextOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_showToolBarTextOption.BackgroundImage")));
			this.m_showToolBarTextOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showToolBarTextOption.CheckAlign")));
			this.m_showToolBarTextOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_showToolBarTextOption.Dock")));
			this.m_showToolBarTextOption.Enabled = ((bool)(resources.GetObject("m_showToolBarTextOption.Enabled")));
			this.m_showToolBarTextOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_showToolBarTextOption.FlatStyle")));
			this.m_showToolBarTextOption.Font = ((System.Drawing.Font)(resources.GetObject("m_showToolBarTextOption.Font")));
			this.m_showToolBarTextOption.Image = ((System.Drawing.Image)(resources.GetObject("m_showToolBarTextOption.Image")));
			this.m_showToolBarTextOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showToolBarTextOption.ImageAlign")));
			this.m_showToolBarTextOption.ImageIndex = ((int)(resources.GetObject("m_showToolBarTextOption.ImageIndex")));
			this.m_showToolBarTextOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_showToolBarTextOption.ImeMode")));
			this.m_showToolBarTextOption.Location = ((System.Drawing.Point)(resources.GetObject("m_showToolBarTextOption.Location")));
			this.m_showToolBarTextOption.Name = "m_showToolBarTextOption";
			this.m_showToolBarTextOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_showToolBarTextOption.RightToLeft")));
			this.m_showToolBarTextOption.Size = ((System.Drawing.Size)(resources.GetObject("m_showToolBarTextOption.Size")));
			this.m_showToolBarTextOption.TabIndex = ((int)(resources.GetObject("m_showToolBarTextOption.TabIndex")));
			this.m_showToolBarTextOption.Text = resources.GetString("m_showToolBarTextOption.Text");
			this.m_showToolBarTextOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_showToolBarTextOption.TextAlign")));
			this.m_showToolBarTextOption.Visible = ((bool)(resources.GetObject("m_showToolBarTextOption.Visible")));
			// 
			// m_selectGraphOption
			// 
			this.m_selectGraphOption.AccessibleDescription = resources.GetString("m_selectGraphOption.AccessibleDescription");
			this.m_selectGraphOption.AccessibleName = resources.GetString("m_selectGraphOption.AccessibleName");
			this.m_selectGraphOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_selectGraphOption.Anchor")));
			this.m_selectGraphOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_selectGraphOption.Appearance")));
			this.m_selectGraphOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_selectGraphOption.BackgroundImage")));
			this.m_selectGraphOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_selectGraphOption.CheckAlign")));
			this.m_selectGraphOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_selectGraphOption.Dock")));
			this.m_selectGraphOption.Enabled = ((bool)(resources.GetObject("m_selectGraphOption.Enabled")));
			this.m_selectGraphOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_selectGraphOption.FlatStyle")));
			this.m_selectGraphOption.Font = ((System.Drawing.Font)(resources.GetObject("m_selectGraphOption.Font")));
			this.m_selectGraphOption.Image = ((System.Drawing.Image)(resources.GetObject("m_selectGraphOption.Image")));
			this.m_selectGraphOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_selectGraphOption.ImageAlign")));
			this.m_selectGraphOption.ImageIndex = ((int)(resources.GetObject("m_selectGraphOption.ImageIndex")));
			this.m_selectGraphOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_selectGraphOption.ImeMode")));
			this.m_selectGraphOption.Location = ((System.Drawing.Point)(resources.GetObject("m_selectGraphOption.Location")));
			this.m_selectGraphOption.Name = "m_selectGraphOption";
			this.m_selectGraphOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_selectGraphOption.RightToLeft")));
			this.m_selectGraphOption.Size = ((System.Drawing.Size)(resources.GetObject("m_selectGraphOption.Size")));
			this.m_selectGraphOption.TabIndex = ((int)(resources.GetObject("m_selectGraphOption.TabIndex")));
			this.m_selectGraphOption.Text = resources.GetString("m_selectGraphOption.Text");
			this.m_selectGraphOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_selectGraphOption.TextAlign")));
			this.m_selectGraphOption.Visible = ((bool)(resources.GetObject("m_selectGraphOption.Visible")));
			// 
			// m_saveOption
			// 
			this.m_saveOption.AccessibleDescription = resources.GetString("m_saveOption.AccessibleDescription");
			this.m_saveOption.AccessibleName = resources.GetString("m_saveOption.AccessibleName");
			this.m_saveOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_saveOption.Anchor")));
			this.m_saveOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_saveOption.Appearance")));
			this.m_saveOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_saveOption.BackgroundImage")));
			this.m_saveOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_saveOption.CheckAlign")));
			this.m_saveOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_saveOption.Dock")));
			this.m_saveOption.Enabled = ((bool)(resources.GetObject("m_saveOption.Enabled")));
			this.m_saveOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_saveOption.FlatStyle")));
			this.m_saveOption.Font = ((System.Drawing.Font)(resources.GetObject("m_saveOption.Font")));
			this.m_saveOption.Image = ((System.Drawing.Image)(resources.GetObject("m_saveOption.Image")));
			this.m_saveOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_saveOption.ImageAlign")));
			this.m_saveOption.ImageIndex = ((int)(resources.GetObject("m_saveOption.ImageIndex")));
			this.m_saveOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_saveOption.ImeMode")));
			this.m_saveOption.Location = ((System.Drawing.Point)(resources.GetObject("m_saveOption.Location")));
			this.m_saveOption.Name = "m_saveOption";
			this.m_saveOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_saveOption.RightToLeft")));
			this.m_saveOption.Size = ((System.Drawing.Size)(resources.GetObject("m_saveOption.Size")));
			this.m_saveOption.TabIndex = ((int)(resources.GetObject("m_saveOption.TabIndex")));
			this.m_saveOption.Text = resources.GetString("m_saveOption.Text");
			this.m_saveOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_saveOption.TextAlign")));
			this.m_saveOption.Visible = ((bool)(resources.GetObject("m_saveOption.Visible")));
			// 
			// m_printOption
			// 
			this.m_printOption.AccessibleDescription = resources.GetString("m_printOption.AccessibleDescription");
			this.m_printOption.AccessibleName = resources.GetString("m_printOption.AccessibleName");
			this.m_printOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_printOption.Anchor")));
			this.m_printOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_printOption.Appearance")));
			this.m_printOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_printOption.BackgroundImage")));
			this.m_printOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_printOption.CheckAlign")));
			this.m_printOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_printOption.Dock")));
			this.m_printOption.Enabled = ((bool)(resources.GetObject("m_printOption.Enabled")));
			this.m_printOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_printOption.FlatStyle")));
			this.m_printOption.Font = ((System.Drawing.Font)(resources.GetObject("m_printOption.Font")));
			this.m_printOption.Image = ((System.Drawing.Image)(resources.GetObject("m_printOption.Image")));
			this.m_printOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_printOption.ImageAlign")));
			this.m_printOption.ImageIndex = ((int)(resources.GetObject("m_printOption.ImageIndex")));
			this.m_printOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_printOption.ImeMode")));
			this.m_printOption.Location = ((System.Drawing.Point)(resources.GetObject("m_printOption.Location")));
			this.m_printOption.Name = "m_printOption";
			this.m_printOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_printOption.RightToLeft")));
			this.m_printOption.Size = ((System.Drawing.Size)(resources.GetObject("m_printOption.Size")));
			this.m_printOption.TabIndex = ((int)(resources.GetObject("m_printOption.TabIndex")));
			this.m_printOption.Text = resources.GetString("m_printOption.Text");
			this.m_printOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_printOption.TextAlign")));
			this.m_printOption.Visible = ((bool)(resources.GetObject("m_printOption.Visible")));
			// 
			// m_propertiesOption
			// 
			this.m_propertiesOption.AccessibleDescription = resources.GetString("m_propertiesOption.AccessibleDescription");
			this.m_propertiesOption.AccessibleName = resources.GetString("m_propertiesOption.AccessibleName");
			this.m_propertiesOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_propertiesOption.Anchor")));
			this.m_propertiesOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_propertiesOption.Appearance")));
			this.m_propertiesOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_propertiesOption.BackgroundImage")));
			this.m_propertiesOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_propertiesOption.CheckAlign")));
			this.m_propertiesOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_propertiesOption.Dock")));
			this.m_propertiesOption.Enabled = ((bool)(resources.GetObject("m_propertiesOption.Enabled")));
			this.m_propertiesOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_propertiesOption.FlatStyle")));
			this.m_propertiesOption.Font = ((System.Drawing.Font)(resources.GetObject("m_propertiesOption.Font")));
			this.m_propertiesOption.Image = ((System.Drawing.Image)(resources.GetObject("m_propertiesOption.Image")));
			this.m_propertiesOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_propertiesOption.ImageAlign")));
			this.m_propertiesOption.ImageIndex = ((int)(resources.GetObject("m_propertiesOption.ImageIndex")));
			this.m_propertiesOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_propertiesOption.ImeMode")));
			this.m_propertiesOption.Location = ((System.Drawing.Point)(resources.GetObject("m_propertiesOption.Location")));
			this.m_propertiesOption.Name = "m_propertiesOption";
			this.m_propertiesOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_propertiesOption.RightToLeft")));
			this.m_propertiesOption.Size = ((System.Drawing.Size)(resources.GetObject("m_propertiesOption.Size")));
			this.m_propertiesOption.TabIndex = ((int)(resources.GetObject("m_propertiesOption.TabIndex")));
			this.m_propertiesOption.Text = resources.GetString("m_propertiesOption.Text");
			this.m_propertiesOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_propertiesOption.TextAlign")));
			this.m_propertiesOption.Visible = ((bool)(resources.GetObject("m_propertiesOption.Visible")));
			// 
			// m_optionsOption
			// 
			this.m_optionsOption.AccessibleDescription = resources.GetString("m_optionsOption.AccessibleDescription");
			this.m_optionsOption.AccessibleName = resources.GetString("m_optionsOption.AccessibleName");
			this.m_optionsOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_optionsOption.Anchor")));
			this.m_optionsOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_optionsOption.Appearance")));
			this.m_optionsOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_optionsOption.BackgroundImage")));
			this.m_optionsOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optionsOption.CheckAlign")));
			this.m_optionsOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_optionsOption.Dock")));
			this.m_optionsOption.Enabled = ((bool)(resources.GetObject("m_optionsOption.Enabled")));
			this.m_optionsOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_optionsOption.FlatStyle")));
			this.m_optionsOption.Font = ((System.Drawing.Font)(resources.GetObject("m_optionsOption.Font")));
			this.m_optionsOption.Image = ((System.Drawing.Image)(resources.GetObject("m_optionsOption.Image")));
			this.m_optionsOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optionsOption.ImageAlign")));
			this.m_optionsOption.ImageIndex = ((int)(resources.GetObject("m_optionsOption.ImageIndex")));
			this.m_optionsOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_optionsOption.ImeMode")));
			this.m_optionsOption.Location = ((System.Drawing.Point)(resources.GetObject("m_optionsOption.Location")));
			this.m_optionsOption.Name = "m_optionsOption";
			this.m_optionsOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_optionsOption.RightToLeft")));
			this.m_optionsOption.Size = ((System.Drawing.Size)(resources.GetObject("m_optionsOption.Size")));
			this.m_optionsOption.TabIndex = ((int)(resources.GetObject("m_optionsOption.TabIndex")));
			this.m_optionsOption.Text = resources.GetString("m_optionsOption.Text");
			this.m_optionsOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optionsOption.TextAlign")));
			this.m_optionsOption.Visible = ((bool)(resources.GetObject("m_optionsOption.Visible")));
			// 
			// ResultsControlViewerOptionsDialog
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
			this.Controls.Add(this.m_toolbarPanel);
			this.Controls.Add(this.m_tooltipOption);
			this.Controls.Add(this.m_showToolBarOption);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_cancelButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ResultsControlViewerOptionsDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.m_toolbarPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each property reads or writes a checkbox's Checked state directly. Setting ShowToolBar
		/// raises CheckedChanged, which refreshes the enable states as if the user had clicked the
		/// box.
		/// </summary>
		public bool ShowToolBar
		{
			get
			{
				return m_showToolBarOption.Checked;
			}
			set
			{
				m_showToolBarOption.Checked = value;
			}
		}

		public bool ToolBarSelectGraphButtonVisible
		{
			get
			{
				return m_selectGraphOption.Checked;
			}
			set
			{
				m_selectGraphOption.Checked = value;
			}
		}

		public bool ToolBarPageSetupButtonVisible
		{
			get
			{
				return m_pageSetupOption.Checked;
			}
			set
			{
				m_pageSetupOption.Checked = value;
			}
		}

		public bool ToolBarPrintPreviewButtonVisible
		{
			get
			{
				return m_printPreviewOption.Checked;
			}
			set
			{
				m_printPreviewOption.Checked = value;
			}
		}

		public bool ToolBarPrintButtonVisible
		{
			get
			{
				return m_printOption.Checked;
			}
			set
			{
				m_printOption.Checked = value;
			}
		}

		public bool ToolBarSaveButtonVisible
		{
			get
			{
				return m_saveOption.Checked;
			}
			set
			{
				m_saveOption.Checked = value;
			}
		}

		public bool ToolBarPropertiesButtonVisible
		{
			get
			{
				return m_propertiesOption.Checked;
			}
			set
			{
				m_propertiesOption.Checked = value;
			}
		}

		public bool ToolBarOptionsButtonVisible
		{
			get
			{
				return m_optionsOption.Checked;
			}
			set
			{
				m_optionsOption.Checked = value;
			}
		}

		public bool ShowToolBarText
		{
			get
			{
				return m_showToolBarTextOption.Checked;
			}
			set
			{
				m_showToolBarTextOption.Checked = value;
			}
		}

		public bool ShowToolTips
		{
			get
			{
				return m_tooltipOption.Checked;
			}
			set
			{
				m_tooltipOption.Checked = value;
			}
		}

		/// <summary>
		/// All eight checkboxes in the toolbar panel are enabled only while the show-toolbar box is
		/// checked; the tooltip box is left alone. Disabling a box does not clear its Checked
		/// value, so the getters still return the user's earlier choices when the toolbar is off.
		/// </summary>
		private void UpdateEnableStates ()
		{
			m_selectGraphOption.Enabled			= m_showToolBarOption.Checked;
			m_pageSetupOption.Enabled			= m_showToolBarOption.Checked;
			m_printPreviewOption.Enabled		= m_showToolBarOption.Checked;
			m_printOption.Enabled				= m_showToolBarOption.Checked;
			m_saveOption.Enabled				= m_showToolBarOption.Checked;
			m_propertiesOption.Enabled			= m_showToolBarOption.Checked;
			m_optionsOption.Enabled				= m_showToolBarOption.Checked;
			m_showToolBarTextOption.Enabled		= m_showToolBarOption.Checked;
		}
		
		private void Ok_Click(object sender, System.EventArgs e)
		{
			// Sets OK explicitly, so the caller of ShowDialog can tell this path apart from the
			// Cancel button, whose DialogResult is Cancel.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// The size is restored and the enable states are set before base.OnLoad raises the
			// Load event, so any Load handler sees the final layout and states.
			Height = m_height;
			Width = m_width;

			UpdateEnableStates();

			base.OnLoad (e);
	  }

		/// <summary>
		/// Wired to the show-toolbar checkbox in InitializeComponent.
		/// </summary>
		private void ShowToolBarOption_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateEnableStates();
		}

		private void SortOption_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateEnableStates();
		}
	}
}
