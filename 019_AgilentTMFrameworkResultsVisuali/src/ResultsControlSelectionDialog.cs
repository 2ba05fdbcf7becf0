/*
 * Lets the user pick a ResultsControl from a quick-pick list and, in an expanded mode, edit that
 * list from a list of all available controls. Both ArrayLists passed in are bound to ListBoxes and
 * used in place, so the caller's quick-pick list changes as the user adds, removes or reorders
 * entries. QuickPickControls and AvailableControls hand back those same instances. Each list's
 * Enter handler clears the other list's selection, and each SelectedIndexChanged handler refreshes
 * the button states and the read-only caption and description boxes. Accepting reads the choice
 * back from the caption box through SelectedControl, appends it to the quick picks if no entry
 * there has the same caption, and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Agilent.TMFramework.ResultsVisualization
{   
	/// <summary>
	/// The form opens compact with the advanced panel hidden; Cancel ends it through the
	/// designer-set DialogResult.Cancel, and only AcceptAndClose sets OK.
	/// </summary>
	internal class ResultsControlSelectionDialog : System.Windows.Forms.Form
	{
        private const string c_extendedPropertyWidth = "Width";

        /// <summary>
        /// Caller-owned list of every control that can be added; this dialog only reads it, and it
        /// is bound to m_availableControlsList.
        /// </summary>
        private System.Collections.ArrayList m_availableControls;
        /// <summary>
        /// Caller-owned list that the dialog reorders, inserts into and removes from in place; it
        /// is bound to m_quickPickControlsList.
        /// </summary>
        private System.Collections.ArrayList m_quickPickControls;
        /// <summary>
        /// Compact form size captured in the constructor and applied in OnLoad.
        /// </summary>
        private int m_height;
        private int m_width;

        private System.Windows.Forms.Label m_quickPickControlsLabel;
        private System.Windows.Forms.ListBox m_quickPickControlsList;
        private System.Windows.Forms.Button m_moveUpButton;
        private System.Windows.Forms.Button m_moveDownButton;
        private System.Windows.Forms.Button m_propertiesButton;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.TextBox m_controlKindText;
        private System.Windows.Forms.TextBox m_controlDescriptionText;
        private System.Windows.Forms.Label m_controlKindLabel;
        private System.Windows.Forms.Label m_controlDescriptionLabel;
        private System.Windows.Forms.Panel m_advancedPanel;
        private System.Windows.Forms.Button m_removeButton;
        private System.Windows.Forms.Button m_addButton;
        private System.Windows.Forms.Label m_availableControlsLabel;
        private System.Windows.Forms.ListBox m_availableControlsList;
        private System.Windows.Forms.Button m_advancedButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Both lists must be non-null. The select argument may be null or absent from
        /// quickPickControls, and then no selection is set here. Binding happens after
        /// InitializeComponent because the ListBoxes do not exist before it.
        /// </summary>
        public ResultsControlSelectionDialog(ArrayList availableControls, ArrayList quickPickControls, ResultsControl select)
        {
            if (availableControls == null)
                throw new System.ArgumentNullException("availableControls");
            if (quickPickControls == null)
                throw new System.ArgumentNullException("quickPickControls");

            InitializeComponent();

            m_availableControls = availableControls;
            m_quickPickControls = quickPickControls;

            m_availableControlsList.DataSource = availableControls;
            // Both ListBoxes display each item's Caption property.
            m_availableControlsList.DisplayMember = "Caption";

            m_quickPickControlsList.DataSource = quickPickControls;
            m_quickPickControlsList.DisplayMember = "Caption";

            // Initialize for non-advanced mode
            m_advancedPanel.Visible = false;
            // The compact width mirrors the list's left margin to the right of the advanced
            // button: with the list at x=8 and the button's right edge at 300, the form is 308
            // wide.
            m_width = m_advancedButton.Right + m_quickPickControlsList.Left;
            m_advancedButton.Visible = true;
            m_moveUpButton.Visible = false;
            m_moveDownButton.Visible = false;

            if (select != null)
            {
                int currentListIndex = 0;
                // Matches by reference, not by caption, and stops at the first hit.
                foreach (ResultsControl control in m_quickPickControls)
                {
                    if (control == select)
                    {
                        m_quickPickControlsList.SelectedIndex = currentListIndex;
                        break;
                    }
                    currentListIndex++;
                }             
            }

            // Read after InitializeComponent, so it holds the designer height that OnLoad
            // reapplies.
            m_height = this.Height;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container; the base call runs in both
			// cases.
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
			    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsControlSelectionDialog));
			    this.m_okButton = new System.Windows.Forms.Button();
			    this.m_cancelButton = new System.Windows.Forms.Button();
			    this.m_quickPickControlsLabel = new System.Windows.Forms.Label();
			    this.m_quickPickControlsList = new System.Windows.Forms.ListBox();
			    this.m_moveUpButton = new System.Windows.Forms.Button();
			    this.m_moveDownButton = new System.Windows.Forms.Button();
			    this.m_propertiesButton = new System.Windows.Forms.Button();
			    this.m_controlKindText = new System.Windows.Forms.TextBox();
			    this.m_controlDescriptionText = new System.Windows.Forms.TextBox();
			    this.m_controlKindLabel = new System.Windows.Forms.Label();
			    this.m_controlDescriptionLabel = new System.Windows.Forms.Label();
			    this.m_advancedPanel = new System.Windows.Forms.Panel();
			    this.m_removeButton = new System.Windows.Forms.Button();
			    this.m_addButton = new System.Windows.Forms.Button();
			    this.m_availableControlsLabel = new System.Windows.Forms.Label();
			    this.m_availableControlsList = new System.Windows.Forms.ListBox();
			    this.m_advancedButton = new System.Windows.Forms.Button();
			    this.m_advancedPanel.SuspendLayout();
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
			    // m_quickPickControlsLabel
			    // 
			    this.m_quickPickControlsLabel.AccessibleDescription = resources.GetString("m_quickPickControlsLabel.AccessibleDescription");
			    this.m_quickPickControlsLabel.AccessibleName = resources.GetString("m_quickPickControlsLabel.AccessibleName");
			    this.m_quickPickControlsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_quickPickControlsLabel.Anchor")));
			    this.m_quickPickControlsLabel.AutoSize = ((bool)(resources.GetObject("m_quickPickControlsLabel.AutoSize")));
			    this.m_quickPickControlsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_quickPickControlsLabel.Dock")));
			    this.m_quickPickControlsLabel.Enabled = ((bool)(resources.GetObject("m_quickPickControlsLabel.Enabled")));
			    this.m_quickPickControlsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_quickPickControlsLabel.Font")));
			    this.m_quickPickControlsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_quickPickControlsLabel.Image")));
			    this.m_quickPickControlsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_quickPickControlsLabel.ImageAlign")));
			    this.m_quickPickControlsLabel.ImageIndex = ((int)(resources.GetObject("m_quickPickControlsLabel.ImageIndex")));
			    this.m_quickPickControlsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_quickPickControlsLabel.ImeMode")));
			    this.m_quickPickControlsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_quickPickControlsLabel.Location")));
			    this.m_quickPickControlsLabel.Name = "m_quickPickControlsLabel";
			    this.m_quickPickControlsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_quickPickControlsLabel.RightToLeft")));
			    this.m_quickPickControlsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_quickPickControlsLabel.Size")));
			    this.m_quickPickControlsLabel.TabIndex = ((int)(resources.GetObject("m_quickPickControlsLabel.TabIndex")));
			    this.m_quickPickControlsLabel.Text = resources.GetString("m_quickPickControlsLabel.Text");
			    this.m_quickPickControlsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_quickPickControlsLabel.TextAlign")));
			    this.m_quickPickControlsLabel.Visible = ((bool)(resources.GetObject("m_quickPickControlsLabel.Visible")));
			    // 
			    // m_quickPickControlsList
			    // 
			    this.m_quickPickControlsList.AccessibleDescription = resources.GetString("m_quickPickControlsList.AccessibleDescription");
			    this.m_quickPickControlsList.AccessibleName = resources.GetString("m_quickPickControlsList.AccessibleName");
			    this.m_quickPickControlsList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_quickPickControlsList.Anchor")));
			    this.m_quickPickControlsList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_quickPickControlsList.BackgroundImage")));
			    this.m_quickPickControlsList.ColumnWidth = ((int)(resources.GetObject("m_quickPickControlsList.ColumnWidth")));
			    this.m_quickPickControlsList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_quickPickControlsList.Dock")));
			    this.m_quickPickControlsList.Enabled = ((bool)(resources.GetObject("m_quickPickControlsList.Enabled")));
			    this.m_quickPickControlsList.Font = ((System.Drawing.Font)(resources.GetObject("m_quickPickControlsList.Font")));
			    this.m_quickPickControlsList.HorizontalExtent = ((int)(resources.GetObject("m_quickPickControlsList.HorizontalExtent")));
			    this.m_quickPickControlsList.HorizontalScrollbar = ((bool)(resources.GetObject("m_quickPickControlsList.HorizontalScrollbar")));
			    this.m_quickPickControlsList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_quickPickControlsList.ImeMode")));
			    this.m_quickPickControlsList.IntegralHeight = ((bool)(resources.GetObject("m_quickPickControlsList.IntegralHeight")));
			    this.m_quickPickControlsList.ItemHeight = ((int)(resources.GetObject("m_quickPickControlsList.ItemHeight")));
			    this.m_quickPickControlsList.Location = ((System.Drawing.Point)(resources.GetObject("m_quickPickControlsList.Location")));
			    this.m_quickPickControlsList.Name = "m_quickPickControlsList";
			    this.m_quickPickControlsList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_quickPickControlsList.RightToLeft")));
			    this.m_quickPickControlsList.ScrollAlwaysVisible = ((bool)(resources.GetObject("m_quickPickControlsList.ScrollAlwaysVisible")));
			    this.m_quickPickControlsList.Size = ((System.Drawing.Size)(resources.GetObject("m_quickPickControlsList.Size")));
			    this.m_quickPickControlsList.TabIndex = ((int)(resources.GetObject("m_quickPickControlsList.TabIndex")));
			    this.m_quickPickControlsList.Visible = ((bool)(resources.GetObject("m_quickPickControlsList.Visible")));
			    this.m_quickPickControlsList.DoubleClick += new System.EventHandler(this.VisibleColumnsList_DoubleClick);
			    this.m_quickPickControlsList.Enter += new System.EventHandler(this.VisibleColumnsList_Enter);
			    this.m_quickPickControlsList.SelectedIndexChanged += new System.EventHandler(this.VisibleColumnsList_SelectedIndexChanged);
			    // 
			    // m_moveUpButton
			    // 
			    this.m_moveUpButton.AccessibleDescription = resources.GetString("m_moveUpButton.AccessibleDescription");
			    this.m_moveUpButton.AccessibleName = resources.GetString("m_moveUpButton.AccessibleName");
			    this.m_moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_moveUpButton.Anchor")));
			    this.m_moveUpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_moveUpButton.BackgroundImage")));
			    this.m_moveUpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_moveUpButton.Dock")));
			    this.m_moveUpButton.Enabled = ((bool)(resources.GetObject("m_moveUpButton.Enabled")));
			    this.m_moveUpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_moveUpButton.FlatStyle")));
			    this.m_moveUpButton.Font = ((System.Drawing.Font)(resources.GetObject("m_moveUpButton.Font")));
			    this.m_moveUpButton.Image = ((System.Drawing.Image)(resources.GetObject("m_moveUpButton.Image")));
			    this.m_moveUpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_moveUpButton.ImageAlign")));
			    this.m_moveUpButton.ImageIndex = ((int)(resources.GetObject("m_moveUpButton.ImageIndex")));
			    this.m_moveUpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_moveUpButton.ImeMode")));
			    this.m_moveUpButton.Location = ((System.Drawing.Point)(resources.GetObject("m_moveUpButton.Location")));
			    this.m_moveUpButton.Name = "m_moveUpButton";
			    this.m_moveUpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_moveUpButton.RightToLeft")));
			    this.m_moveUpButton.Size = ((System.Drawing.Size)(resources.GetObject("m_moveUpButton.Size")));
			    this.m_moveUpButton.TabIndex = ((int)(resources.GetObject("m_moveUpButton.TabIndex")));
			    this.m_moveUpButton.Text = resources.GetString("m_moveUpButton.Text");
			    this.m_moveUpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_moveUpButton.TextAlign")));
			    this.m_moveUpButton.Visible = ((bool)(resources.GetObject("m_moveUpButton.Visible")));
			    this.m_moveUpButton.Click += new System.EventHandler(this.MoveUp_Click);
			    // 
			    // m_moveDownButton
			    // 
			    this.m_moveDownButton.AccessibleDescription = resources.GetString("m_moveDownButton.AccessibleDescription");
			    this.m_moveDownButton.AccessibleName = resources.GetString("m_moveDownButton.AccessibleName");
			    this.m_moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_moveDownButton.Anchor")));
			    this.m_moveDownButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_moveDownButton.BackgroundImage")));
			    this.m_moveDownButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_moveDownButton.Dock")));
			    this.m_moveDownButton.Enabled = ((bool)(resources.GetObject("m_moveDownButton.Enabled")));
			    this.m_moveDownButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_moveDownButton.FlatStyle")));
			    this.m_moveDownButton.Font = ((System.Drawing.Font)(resources.GetObject("m_moveDownButton.Font")));
			    this.m_moveDownButton.Image = ((System.Drawing.Image)(resources.GetObject("m_moveDownButton.Image")));
			    this.m_moveDownButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_moveDownButton.ImageAlign")));
			    this.m_moveDownButton.ImageIndex = ((int)(resources.GetObject("m_moveDownButton.ImageIndex")));
			    this.m_moveDownButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_moveDownButton.ImeMode")));
			    this.m_moveDownButton.Location = ((System.Drawing.Point)(resources.GetObject("m_moveDownButton.Location")));
			    this.m_moveDownButton.Name = "m_moveDownButton";
			    this.m_moveDownButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_moveDownButton.RightToLeft")));
			    this.m_moveDownButton.Size = ((System.Drawing.Size)(resources.GetObject("m_moveDownButton.Size")));
			    this.m_moveDownButton.TabIndex = ((int)(resources.GetObject("m_moveDownButton.TabIndex")));
			    this.m_moveDownButton.Text = resources.GetString("m_moveDownButton.Text");
			    this.m_moveDownButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_moveDownButton.TextAlign")));
			    this.m_moveDownButton.Visible = ((bool)(resources.GetObject("m_moveDownButton.Visible")));
			    this.m_moveDownButton.Click += new System.EventHandler(this.MoveDown_Click);
			    // 
			    // m_propertiesButton
			    // 
			    this.m_propertiesButton.AccessibleDescription = resources.GetString("m_propertiesButton.AccessibleDescription");
			    this.m_propertiesButton.AccessibleName = resources.GetString("m_propertiesButton.AccessibleName");
			    this.m_propertiesButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_propertiesButton.Anchor")));
			    this.m_propertiesButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_propertiesButton.BackgroundImage")));
			    this.m_propertiesButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_propertiesButton.Dock")));
			    this.m_propertiesButton.Enabled = ((bool)(resources.GetObject("m_propertiesButton.Enabled")));
			    this.m_propertiesButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_propertiesButton.FlatStyle")));
			    this.m_propertiesButton.Font = ((System.Drawing.Font)(resources.GetObject("m_propertiesButton.Font")));
			    this.m_propertiesButton.Image = ((System.Drawing.Image)(resources.GetObject("m_propertiesButton.Image")));
			    this.m_propertiesButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_propertiesButton.ImageAlign")));
			    this.m_propertiesButton.ImageIndex = ((int)(resources.GetObject("m_propertiesButton.ImageIndex")));
			    this.m_propertiesButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_propertiesButton.ImeMode")));
			    this.m_propertiesButton.Location = ((System.Drawing.Point)(resources.GetObject("m_propertiesButton.Location")));
			    this.m_propertiesButton.Name = "m_propertiesButton";
			    this.m_propertiesButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_propertiesButton.RightToLeft")));
			    this.m_propertiesButton.Size = ((System.Drawing.Size)(resources.GetObject("m_propertiesButton.Size")));
			    this.m_propertiesButton.TabIndex = ((int)(resources.GetObject("m_propertiesButton.TabIndex")));
			    this.m_propertiesButton.Text = resources.GetString("m_propertiesButton.Text");
			    this.m_propertiesButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_propertiesButton.TextAlign")));
			    this.m_propertiesButton.Visible = ((bool)(resources.GetObject("m_propertiesButton.Visible")));
			    this.m_propertiesButton.Click += new System.EventHandler(this.Properties_Click);
			    // 
			    // m_controlKindText
			    // 
			    this.m_controlKindText.AccessibleDescription = resources.GetString("m_controlKindText.AccessibleDescription");
			    this.m_controlKindText.AccessibleName = resources.GetString("m_controlKindText.AccessibleName");
			    this.m_controlKindText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_controlKindText.Anchor")));
			    this.m_controlKindText.AutoSize = ((bool)(resources.GetObject("m_controlKindText.AutoSize")));
			    this.m_controlKindText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_controlKindText.BackgroundImage")));
			    this.m_controlKindText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			    this.m_controlKindText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_controlKindText.Dock")));
			    this.m_controlKindText.Enabled = ((bool)(resources.GetObject("m_controlKindText.Enabled")));
			    this.m_controlKindText.Font = ((System.Drawing.Font)(resources.GetObject("m_controlKindText.Font")));
			    this.m_controlKindText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_controlKindText.ImeMode")));
			    this.m_controlKindText.Location = ((System.Drawing.Point)(resources.GetObject("m_controlKindText.Location")));
			    this.m_controlKindText.MaxLength = ((int)(resources.GetObject("m_controlKindText.MaxLength")));
			    this.m_controlKindText.Multiline = ((bool)(resources.GetObject("m_controlKindText.Multiline")));
			    this.m_controlKindText.Name = "m_controlKindText";
			    this.m_controlKindText.PasswordChar = ((char)(resources.GetObject("m_controlKindText.PasswordChar")));
			    this.m_controlKindText.ReadOnly = true;
			    this.m_controlKindText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_controlKindText.RightToLeft")));
			    this.m_controlKindText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_controlKindText.ScrollBars")));
			    this.m_controlKindText.Size = ((System.Drawing.Size)(resources.GetObject("m_controlKindText.Size")));
			    this.m_controlKindText.TabIndex = ((int)(resources.GetObject("m_controlKindText.TabIndex")));
			    this.m_controlKindText.TabStop = false;
			    this.m_controlKindText.Text = resources.GetString("m_controlKindText.Text");
			    this.m_controlKindText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_controlKindText.TextAlign")));
			    this.m_controlKindText.Visible = ((bool)(resources.GetObject("m_controlKindText.Visible")));
			    this.m_controlKindText.WordWrap = ((bool)(resources.GetObject("m_controlKindText.WordWrap")));
			    // 
			    // m_controlDescriptionText
			    // 
			    this.m_controlDescriptionText.AccessibleDescription = resources.GetString("m_controlDescriptionText.AccessibleDescription");
			    this.m_controlDescriptionText.AccessibleName = resources.GetString("m_controlDescriptionText.AccessibleName");
			    this.m_controlDescriptionText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_controlDescriptionText.Anchor")));
			    this.m_controlDescriptionText.AutoSize = ((bool)(resources.GetObject("m_controlDescriptionText.AutoSize")));
			    this.m_controlDescriptionText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_controlDescriptionText.BackgroundImage")));
			    this.m_controlDescriptionText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			    this.m_controlDescriptionText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_controlDescriptionText.Dock")));
			    this.m_controlDescriptionText.Enabled = ((bool)(resources.GetObject("m_controlDescriptionText.Enabled")));
			    this.m_controlDescriptionText.Font = ((System.Drawing.Font)(resources.GetObject("m_controlDescriptionText.Font")));
			    this.m_controlDescriptionText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_controlDescriptionText.ImeMode")));
			    this.m_controlDescriptionText.Location = ((System.Drawing.Point)(resources.GetObject("m_controlDescriptionText.Location")));
			    this.m_controlDescriptionText.MaxLength = ((int)(resources.GetObject("m_controlDescriptionText.MaxLength")));
			    this.m_controlDescriptionText.Multiline = ((bool)(resources.GetObject("m_controlDescriptionText.Multiline")));
			    this.m_controlDescriptionText.Name = "m_controlDescriptionText";
			    this.m_controlDescriptionText.PasswordChar = ((char)(resources.GetObject("m_controlDescriptionText.PasswordChar")));
			    this.m_controlDescriptionText.ReadOnly = true;
			    this.m_controlDescriptionText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_controlDescriptionText.RightToLeft")));
			    this.m_controlDescriptionText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_controlDescriptionText.ScrollBars")));
			    this.m_controlDescriptionText.Size = ((System.Drawing.Size)(resources.GetObject("m_controlDescriptionText.Size")));
			    this.m_controlDescriptionText.TabIndex = ((int)(resources.GetObject("m_controlDescriptionText.TabIndex")));
			    this.m_controlDescriptionText.TabStop = false;
			    this.m_controlDescriptionText.Text = resources.GetString("m_controlDescriptionText.Text");
			    this.m_controlDescriptionText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_controlDescriptionText.TextAlign")));
			    this.m_controlDescriptionText.Visible = ((bool)(resources.GetObject("m_controlDescriptionText.Visible")));
			    this.m_controlDescriptionText.WordWrap = ((bool)(resources.GetObject("m_controlDescriptionText.WordWrap")));
			    // 
			    // m_controlKindLabel
			    // 
			    this.m_controlKindLabel.AccessibleDescription = resources.GetString("m_controlKindLabel.AccessibleDescription");
			    this.m_controlKindLabel.AccessibleName = resources.GetString("m_controlKindLabel.AccessibleName");
			    this.m_controlKindLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_controlKindLabel.Anchor")));
			    this.m_controlKindLabel.AutoSize = ((bool)(resources.GetObject("m_controlKindLabel.AutoSize")));
			    this.m_controlKindLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_controlKindLabel.Dock")));
			    this.m_controlKindLabel.Enabled = ((bool)(resources.GetObject("m_controlKindLabel.Enabled")));
			    this.m_controlKindLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_controlKindLabel.Font")));
			    this.m_controlKindLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_controlKindLabel.Image")));
			    this.m_controlKindLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_controlKindLabel.ImageAlign")));
			    this.m_controlKindLabel.ImageIndex = ((int)(resources.GetObject("m_controlKindLabel.ImageIndex")));
			    this.m_controlKindLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_controlKindLabel.ImeMode")));
			    this.m_controlKindLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_controlKindLabel.Location")));
			    this.m_controlKindLabel.Name = "m_controlKindLabel";
			    this.m_controlKindLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_controlKindLabel.RightToLeft")));
			    this.m_controlKindLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_controlKindLabel.Size")));
			    this.m_controlKindLabel.TabIndex = ((int)(resources.GetObject("m_controlKindLabel.TabIndex")));
			    this.m_controlKindLabel.Text = resources.GetString("m_controlKindLabel.Text");
			    this.m_controlKindLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_controlKindLabel.TextAlign")));
			    this.m_controlKindLabel.Visible = ((bool)(resources.GetObject("m_controlKindLabel.Visible")));
			    // 
			    // m_controlDescriptionLabel
			    // 
			    this.m_controlDescriptionLabel.AccessibleDescription = resources.GetString("m_controlDescriptionLabel.AccessibleDescription");
			    this.m_controlDescriptionLabel.AccessibleName = resources.GetString("m_controlDescriptionLabel.AccessibleName");
			    this.m_controlDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_controlDescriptionLabel.Anchor")));
			    this.m_controlDescriptionLabel.AutoSize = ((bool)(resources.GetObject("m_controlDescriptionLabel.AutoSize")));
			    this.m_controlDescriptionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_controlDescriptionLabel.Dock")));
			    this.m_controlDescriptionLabel.Enabled = ((bool)(resources.GetObject("m_controlDescriptionLabel.Enabled")));
			    this.m_controlDescriptionLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_controlDescriptionLabel.Font")));
			    this.m_controlDescriptionLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_controlDescriptionLabel.Image")));
			    this.m_controlDescriptionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_controlDescriptionLabel.ImageAlign")));
			    this.m_controlDescriptionLabel.ImageIndex = ((int)(resources.GetObject("m_controlDescriptionLabel.ImageIndex")));
			    this.m_controlDescriptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_controlDescriptionLabel.ImeMode")));
			    this.m_controlDescriptionLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_controlDescriptionLabel.Location")));
			    this.m_controlDescriptionLabel.Name = "m_controlDescriptionLabel";
			    this.m_controlDescriptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_controlDescriptionLabel.RightToLeft")));
			    this.m_controlDescriptionLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_controlDescriptionLabel.Size")));
			    this.m_controlDescriptionLabel.TabIndex = ((int)(resources.GetObject("m_controlDescriptionLabel.TabIndex")));
			    this.m_controlDescriptionLabel.Text = resources.GetString("m_controlDescriptionLabel.Text");
			    this.m_controlDescriptionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_controlDescriptionLabel.TextAlign")));
			    this.m_controlDescriptionLabel.Visible = ((bool)(resources.GetObject("m_controlDescriptionLabel.Visible")));
			    // 
			    // m_advancedPanel
			    // 
			    this.m_advancedPanel.AccessibleDescription = resources.GetString("m_advancedPanel.AccessibleDescription");
			    this.m_advancedPanel.AccessibleName = resources.GetString("m_advancedPanel.AccessibleName");
			    this.m_advancedPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_advancedPanel.Anchor")));
			    this.m_advancedPanel.AutoScroll = ((bool)(resources.GetObject("m_advancedPanel.AutoScroll")));
			    this.m_advancedPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_advancedPanel.AutoScrollMargin")));
			    this.m_advancedPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_advancedPanel.AutoScrollMinSize")));
			    this.m_advancedPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_advancedPanel.BackgroundImage")));
			    this.m_advancedPanel.Controls.Add(this.m_removeButton);
			    this.m_advancedPanel.Controls.Add(this.m_addButton);
			    this.m_advancedPanel.Controls.Add(this.m_availableControlsLabel);
			    this.m_advancedPanel.Controls.Add(this.m_availableControlsList);
			    this.m_advancedPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_advancedPanel.Dock")));
			    this.m_advancedPanel.Enabled = ((bool)(resources.GetObject("m_advancedPanel.Enabled")));
			    this.m_advancedPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_advancedPanel.Font")));
			    this.m_advancedPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_advancedPanel.ImeMode")));
			    this.m_advancedPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_advancedPanel.Location")));
			    this.m_advancedPanel.Name = "m_advancedPanel";
			    this.m_advancedPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_advancedPanel.RightToLeft")));
			    this.m_advancedPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_advancedPanel.Size")));
			    this.m_advancedPanel.TabIndex = ((int)(resources.GetObject("m_advancedPanel.TabIndex")));
			    this.m_advancedPanel.Text = resources.GetString("m_advancedPanel.Text");
			    this.m_advancedPanel.Visible = ((bool)(resources.GetObject("m_advancedPanel.Visible")));
			    this.m_advancedPanel.Click += new System.EventHandler(this.AdvancedButton_Click);
			    // 
			    // m_removeButton
			    // 
			    this.m_removeButton.AccessibleDescription = resources.GetString("m_removeButton.AccessibleDescription");
			    this.m_removeButton.AccessibleName = resources.GetString("m_removeButton.AccessibleName");
			    this.m_removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_removeButton.Anchor")));
			    this.m_removeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_removeButton.BackgroundImage")));
			    this.m_removeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_removeButton.Dock")));
			    this.m_removeButton.Enabled = ((bool)(resources.GetObject("m_removeButton.Enabled")));
			    this.m_removeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_removeButton.FlatStyle")));
			    this.m_removeButton.Font = ((System.Drawing.Font)(resources.GetObject("m_removeButton.Font")));
			    this.m_removeButton.Image = ((System.Drawing.Image)(resources.GetObject("m_removeButton.Image")));
			    this.m_removeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_removeButton.ImageAlign")));
			    this.m_removeButton.ImageIndex = ((int)(resources.GetObject("m_removeButton.ImageIndex")));
			    this.m_removeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_removeButton.ImeMode")));
			    this.m_removeButton.Location = ((System.Drawing.Point)(resources.GetObject("m_removeButton.Location")));
			    this.m_removeButton.Name = "m_removeButton";
			    this.m_removeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_removeButton.RightToLeft")));
			    this.m_removeButton.Size = ((System.Drawing.Size)(resources.GetObject("m_removeButton.Size")));
			    this.m_removeButton.TabIndex = ((int)(resources.GetObject("m_removeButton.TabIndex")));
			    this.m_removeButton.Text = resources.GetString("m_removeButton.Text");
			    this.m_removeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_removeButton.TextAlign")));
			    this.m_removeButton.Visible = ((bool)(resources.GetObject("m_removeButton.Visible")));
			    this.m_removeButton.Click += new System.EventHandler(this.Remove_Click);
			    // 
			    // m_addButton
			    // 
			    this.m_addButton.AccessibleDescription = resources.GetString("m_addButton.AccessibleDescription");
			    this.m_addButton.AccessibleName = resources.GetString("m_addButton.AccessibleName");
			    this.m_addButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_addButton.Anchor")));
			    this.m_addButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_addButton.BackgroundImage")));
			    this.m_addButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_addButton.Dock")));
			    this.m_addButton.Enabled = ((bool)(resources.GetObject("m_addButton.Enabled")));
			    this.m_addButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_addButton.FlatStyle")));
			    this.m_addButton.Font = ((System.Drawing.Font)(resources.GetObject("m_addButton.Font")));
			    this.m_addButton.Image = ((System.Drawing.Image)(resources.GetObject("m_addButton.Image")));
			    this.m_addButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_addButton.ImageAlign")));
			    this.m_addButton.ImageIndex = ((int)(resources.GetObject("m_addButton.ImageIndex")));
			    this.m_addButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_addButton.ImeMode")));
			    this.m_addButton.Location = ((System.Drawing.Point)(resources.GetObject("m_addButton.Location")));
			    this.m_addButton.Name = "m_addButton";
			    this.m_addButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_addButton.RightToLeft")));
			    this.m_addButton.Size = ((System.Drawing.Size)(resources.GetObject("m_addButton.Size")));
			    this.m_addButton.TabIndex = ((int)(resources.GetObject("m_addButton.TabIndex")));
			    this.m_addButton.Text = resources.GetString("m_addButton.Text");
			    this.m_addButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_addButton.TextAlign")));
			    this.m_addButton.Visible = ((bool)(resources.GetObject("m_addButton.Visible")));
			    this.m_addButton.Click += new System.EventHandler(this.Add_Click);
			    // 
			    // m_availableControlsLabel
			    // 
			    this.m_availableControlsLabel.AccessibleDescription = resources.GetString("m_availableControlsLabel.AccessibleDescription");
			    this.m_availableControlsLabel.AccessibleName = resources.GetString("m_availableControlsLabel.AccessibleName");
			    this.m_availableControlsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_availableControlsLabel.Anchor")));
			    this.m_availableControlsLabel.AutoSize = ((bool)(resources.GetObject("m_availableControlsLabel.AutoSize")));
			    this.m_availableControlsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_availableControlsLabel.Dock")));
			    this.m_availableControlsLabel.Enabled = ((bool)(resources.GetObject("m_availableControlsLabel.Enabled")));
			    this.m_availableControlsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_availableControlsLabel.Font")));
			    this.m_availableControlsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_availableControlsLabel.Image")));
			    this.m_availableControlsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_availableControlsLabel.ImageAlign")));
			    this.m_availableControlsLabel.ImageIndex = ((int)(resources.GetObject("m_availableControlsLabel.ImageIndex")));
			    this.m_availableControlsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_availableControlsLabel.ImeMode")));
			    this.m_availableControlsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_availableControlsLabel.Location")));
			    this.m_availableControlsLabel.Name = "m_availableControlsLabel";
			    this.m_availableControlsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_availableControlsLabel.RightToLeft")));
			    this.m_availableControlsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_availableControlsLabel.Size")));
			    this.m_availableControlsLabel.TabIndex = ((int)(resources.GetObject("m_availableControlsLabel.TabIndex")));
			    this.m_availableControlsLabel.Text = resources.GetString("m_availableControlsLabel.Text");
			    this.m_availableControlsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_availableControlsLabel.TextAlign")));
			    this.m_availableControlsLabel.Visible = ((bool)(resources.GetObject("m_availableControlsLabel.Visible")));
			    // 
			    // m_availableControlsList
			    // 
			    this.m_availableControlsList.AccessibleDescription = resources.GetString("m_availableControlsList.AccessibleDescription");
			    this.m_availableControlsList.AccessibleName = resources.GetString("m_availableControlsList.AccessibleName");
			    this.m_availableControlsList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_availableControlsList.Anchor")));
			    this.m_availableControlsList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_availableControlsList.BackgroundImage")));
			    this.m_availableControlsList.ColumnWidth = ((int)(resources.GetObject("m_availableControlsList.ColumnWidth")));
			    this.m_availableControlsList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_availableControlsList.Dock")));
			    this.m_availableControlsList.Enabled = ((bool)(resources.GetObject("m_availableControlsList.Enabled")));
			    this.m_availableControlsList.Font = ((System.Drawing.Font)(resources.GetObject("m_availableControlsList.Font")));
			    this.m_availableControlsList.HorizontalExtent = ((int)(resources.GetObject("m_availableControlsList.HorizontalExtent")));
			    this.m_availableControlsList.HorizontalScrollbar = ((bool)(resources.GetObject("m_availableControlsList.HorizontalScrollbar")));
			    this.m_availableControlsList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_availableControlsList.ImeMode")));
			    this.m_availableControlsList.IntegralHeight = ((bool)(resources.GetObject("m_availableControlsList.IntegralHeight")));
			    this.m_availableControlsList.ItemHeight = ((int)(resources.GetObject("m_availableControlsList.ItemHeight")));
			    this.m_availableControlsList.Location = ((System.Drawing.Point)(resources.GetObject("m_availableControlsList.Location")));
			    this.m_availableControlsList.Name = "m_availableControlsList";
			    this.m_availableControlsList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_availableControlsList.RightToLeft")));
			    this.m_availableControlsList.ScrollAlwaysVisible = ((bool)(resources.GetObject("m_availableControlsList.ScrollAlwaysVisible")));
			    this.m_availableControlsList.Size = ((System.Drawing.Size)(resources.GetObject("m_availableControlsList.Size")));
			    this.m_availableControlsList.TabIndex = ((int)(resources.GetObject("m_availableControlsList.TabIndex")));
			    this.m_availableControlsList.Visible = ((bool)(resources.GetObject("m_availableControlsList.Visible")));
			    this.m_availableControlsList.DoubleClick += new System.EventHandler(this.AvailableFieldsList_DoubleClick);
			    this.m_availableControlsList.Enter += new System.EventHandler(this.AvailableFieldsList_Enter);
			    this.m_availableControlsList.SelectedIndexChanged += new System.EventHandler(this.AvailableFieldsList_SelectedIndexChanged);
			    // 
			    // m_advancedButton
			    // 
			    this.m_advancedButton.AccessibleDescription = resources.GetString("m_advancedButton.AccessibleDescription");
			    this.m_advancedButton.AccessibleName = resources.GetString("m_advancedButton.AccessibleName");
			    this.m_advancedButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_advancedButton.Anchor")));
			    this.m_advancedButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_advancedButton.BackgroundImage")));
			    this.m_advancedButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_advancedButton.Dock")));
			    this.m_advancedButton.Enabled = ((bool)(resources.GetObject("m_advancedButton.Enabled")));
			    this.m_advancedButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_advancedButton.FlatStyle")));
			    this.m_advancedButton.Font = ((System.Drawing.Font)(resources.GetObject("m_advancedButton.Font")));
			    this.m_advancedButton.Image = ((System.Drawing.Image)(resources.GetObject("m_advancedButton.Image")));
			    this.m_advancedButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_advancedButton.ImageAlign")));
			    this.m_advancedButton.ImageIndex = ((int)(resources.GetObject("m_advancedButton.ImageIndex")));
			    this.m_advancedButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_advancedButton.ImeMode")));
			    this.m_advancedButton.Location = ((System.Drawing.Point)(resources.GetObject("m_advancedButton.Location")));
			    this.m_advancedButton.Name = "m_advancedButton";
			    this.m_advancedButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_advancedButton.RightToLeft")));
			    this.m_advancedButton.Size = ((System.Drawing.Size)(resources.GetObject("m_advancedButton.Size")));
			    this.m_advancedButton.TabIndex = ((int)(resources.GetObject("m_advancedButton.TabIndex")));
			    this.m_advancedButton.Text = resources.GetString("m_advancedButton.Text");
			    this.m_advancedButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_advancedButton.TextAlign")));
			    this.m_advancedButton.Visible = ((bool)(resources.GetObject("m_advancedButton.Visible")));
			    this.m_advancedButton.Click += new System.EventHandler(this.AdvancedButton_Click);
			    // 
			    // ResultsControlSelectionDialog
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
			    this.Controls.Add(this.m_advancedPanel);
			    this.Controls.Add(this.m_advancedButton);
			    this.Controls.Add(this.m_controlDescriptionLabel);
			    this.Controls.Add(this.m_controlKindLabel);
			    this.Controls.Add(this.m_controlDescriptionText);
			    this.Controls.Add(this.m_controlKindText);
			    this.Controls.Add(this.m_propertiesButton);
			    this.Controls.Add(this.m_moveDownButton);
			    this.Controls.Add(this.m_moveUpButton);
			    this.Controls.Add(this.m_quickPickControlsLabel);
			    this.Controls.Add(this.m_quickPickControlsList);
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
			    this.Name = "ResultsControlSelectionDialog";
			    this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			    this.ShowInTaskbar = false;
			    this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			    this.Text = resources.GetString("$this.Text");
			    this.Load += new System.EventHandler(this.ResultsControlSelectionDialog_Load);
			    this.m_advancedPanel.ResumeLayout(false);
			    this.ResumeLayout(false);

		    }
		#endregion

        /// <summary>
        /// The same instance passed to the constructor, so it carries every in-place edit the user
        /// made.
        /// </summary>
        public ArrayList QuickPickControls
        {
            get 
            {
                return m_quickPickControls;
            }
        }

        public ArrayList AvailableControls
        {
            get 
            {
                return m_availableControls;
            }
        }

        /// <summary>
        /// Finds the selection by caption: the text in m_controlKindText is compared with each
        /// available control's Caption and the first equal one is returned. Returns null when the
        /// box is empty or no available control has that caption, so a quick pick that is missing
        /// from the available list cannot be returned.
        /// </summary>
        public ResultsControl SelectedControl
        {
            get 
            {
                string caption = m_controlKindText.Text;

                if (caption == null)
                    return null;

                if (caption.Length == 0)
                    return null;

                for (int index = 0; index < m_availableControls.Count; index++)
                {
                    ResultsControl control = m_availableControls[index] as ResultsControl;
                    if (control != null && caption == control.Caption)
                        return control;
                }

                return null;
            }
        }

        private void RealignControls()
        {
        }

        /// <summary>
        /// Re-evaluated after selection changes. Each predicate receives the list's SelectedIndex,
        /// which is -1 when nothing is selected, so every button tied to that list is disabled.
        /// </summary>
        private void UpdateButtonStates()
        {
            m_moveUpButton.Enabled = CanMoveUp(m_quickPickControlsList.SelectedIndex);
            m_moveDownButton.Enabled = CanMoveDown(m_quickPickControlsList.SelectedIndex);
            m_addButton.Enabled = CanAdd(m_availableControlsList.SelectedIndex);
            m_removeButton.Enabled = CanRemove(m_quickPickControlsList.SelectedIndex);
            m_propertiesButton.Enabled = CanDialogProperties(m_quickPickControlsList.SelectedIndex);
        }

        /// <summary>
        /// ArrayList raises no change events, so the bound ListBox only shows inserts, removals and
        /// swaps after the CurrencyManager for that same list refreshes.
        /// </summary>
        private void UpdateVisibleList()
        {
            BindingManagerBase bindingManager = m_quickPickControlsList.BindingContext[m_quickPickControls];
            CurrencyManager m = (CurrencyManager) bindingManager;
            if (m != null)
            {
                m.Refresh();
            }
        }

        /// <summary>
        /// Same refresh for the available list, keyed on the m_availableControls instance.
        /// </summary>
        private void UpdateAvailableList()
        {
            BindingManagerBase bindingManager = m_availableControlsList.BindingContext[m_availableControls];
            CurrencyManager m = (CurrencyManager)bindingManager;
            if (m != null)
            {
                m.Refresh();
            }
        }

        /// <summary>
        /// Out-of-range indexes, including -1, and non-ResultsControl items leave both boxes
        /// unchanged rather than clearing them.
        /// </summary>
        private void UpdateTextBoxesForQuickPickControls(int index)
        {
            if (index < 0 || index >= m_quickPickControls.Count) 
                return;

            ResultsControl control = m_quickPickControls[index] as ResultsControl;

            if (control == null) 
                return;

            m_controlKindText.Text = control.Caption;
            m_controlDescriptionText.Text = control.Description;
        }

        /// <summary>
        /// Same rule as for quick picks, reading from the available list.
        /// </summary>
        private void UpdateTextBoxesForAvailableControls(int index)
        {
            if (index < 0 || index >= m_availableControls.Count) 
                return;

            ResultsControl control = m_availableControls[index] as ResultsControl;

            if (control == null) 
                return;
    
            m_controlKindText.Text = control.Caption;
            m_controlDescriptionText.Text = control.Description;
        }

        /// <summary>
        /// True only for 0 to Count-2: with three items, indexes 0 and 1 can move down and 2
        /// cannot.
        /// </summary>
        private bool CanMoveDown(int index)
        {
            if (index < 0 || index >= m_quickPickControls.Count - 1)
                return false;

            return true;
        }

        /// <summary>
        /// True only for 1 to Count-1, so the first item can never move up.
        /// </summary>
        private bool CanMoveUp(int index)
        {
            if (index < 1 || index >= m_quickPickControls.Count)
                return false;

            return true;
        }

        /// <summary>
        /// After the range and type checks, defers to the control's own CanDialogProperties.
        /// </summary>
        private bool CanDialogProperties(int index)
        {
            if (index < 0 || index >= m_quickPickControls.Count) 
                return false;

            ResultsControl control = m_quickPickControls[index] as ResultsControl;

            if (control == null) 
                return false;
        
            return control.CanDialogProperties;
        }

        private bool CanRemove(int index)
        {
            if (index < 0 || index >= m_quickPickControls.Count)
                return false;

            return true;
        }

        /// <summary>
        /// Rejects a control whose Caption already appears among the quick picks, keeping captions
        /// unique there even for distinct instances.
        /// </summary>
        private bool CanAdd(int index)
        {
            if (index < 0 || index >= m_availableControls.Count) 
                return false;

            ResultsControl control = m_availableControls[index] as ResultsControl;
            
            if (control == null)
                return false;

            string caption = control.Caption;

            for (int existingIndex = 0; existingIndex < m_quickPickControls.Count; existingIndex++)
            {
                ResultsControl existing = m_quickPickControls[existingIndex] as ResultsControl;
                if (existing != null && caption == existing.Caption)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Entering the available list clears the quick-pick selection so only one list drives the
        /// text boxes. If nothing is selected and items exist, choosing index 0 raises
        /// SelectedIndexChanged, which already updates buttons and text, so the method returns
        /// early.
        /// </summary>
        private void AvailableFieldsList_Enter(object sender, System.EventArgs e)
        {
            m_quickPickControlsList.ClearSelected();
            m_quickPickControlsList.ClearSelected();

            if (m_availableControlsList.SelectedIndex == -1 && m_availableControlsList.Items.Count > 0)
            {
                m_availableControlsList.SelectedIndex = 0;
                return;
            }

            UpdateTextBoxesForAvailableControls(-1);
            // Reached when a selection exists or the list is empty; buttons are re-evaluated
            // because the other list's selection was just cleared.
            UpdateButtonStates();
        }

        /// <summary>
        /// Mirror of AvailableFieldsList_Enter for the quick-pick list.
        /// </summary>
        private void VisibleColumnsList_Enter(object sender, System.EventArgs e)
        {
            m_availableControlsList.ClearSelected();
            m_availableControlsList.ClearSelected();

            if (m_quickPickControlsList.SelectedIndex == -1 && m_quickPickControlsList.Items.Count > 0)
            {
                m_quickPickControlsList.SelectedIndex = 0;
                return;
            }

            UpdateTextBoxesForQuickPickControls(-1);
            UpdateButtonStates();
        }

        private void MoveUp_Click(object sender, System.EventArgs e)
        {
            int index = m_quickPickControlsList.SelectedIndex;

            if (!CanMoveUp(index))
                return;

            // Swaps the item with its upper neighbour: with index 2 selected, items 2 and 1
            // exchange and index 1 is reselected so the same item stays highlighted.
            object tempItem = m_quickPickControls[index - 1];
            m_quickPickControls[index - 1] = m_quickPickControls[index];
            m_quickPickControls[index] = tempItem;

            // The refresh comes before setting SelectedIndex so the ListBox already shows the new
            // order.
            UpdateVisibleList();
            m_quickPickControlsList.SelectedIndex = index - 1;
        }

        private void MoveDown_Click(object sender, System.EventArgs e)
        {
            int index = m_quickPickControlsList.SelectedIndex;

            if (!CanMoveDown(index))
                return;

            // Same swap toward the end of the list.
            object tempItem = m_quickPickControls[index + 1];
            m_quickPickControls[index + 1] = m_quickPickControls[index];
            m_quickPickControls[index] = tempItem;

            UpdateVisibleList();
            m_quickPickControlsList.SelectedIndex = index + 1;
        }

        /// <summary>
        /// Inserts the selected available control in front of the selected quick pick, or appends
        /// when none is selected. Example: quick picks A,B,C with B selected and X added give
        /// A,X,B,C with X selected.
        /// </summary>
        private void Add()
        {
            int availableIndex = m_availableControlsList.SelectedIndex;
            int visibleIndex = m_quickPickControlsList.SelectedIndex;

            if (!CanAdd(availableIndex))
                return;

            if (visibleIndex < 0)
                visibleIndex = m_quickPickControls.Count;

            ResultsControl control = m_availableControls[availableIndex] as ResultsControl;

            if (control == null)
                return;

            m_quickPickControls.Insert(visibleIndex, control);

            UpdateVisibleList();
            UpdateAvailableList();

            m_quickPickControlsList.Select();
            m_quickPickControlsList.SelectedIndex = visibleIndex;
            m_quickPickControlsList.Select();
            m_quickPickControlsList.Select();
        }

        private void Add_Click(object sender, System.EventArgs e)
        {
            Add();
        }

        /// <summary>
        /// Removes the selected quick pick, then selects a neighbour, or moves to the available
        /// list when no quick picks remain.
        /// </summary>
        private void Remove()
        {
            int visibleIndex = m_quickPickControlsList.SelectedIndex;
            
            if (visibleIndex < 0)
                return;

            // Starting value, replaced below by the position of the first available entry whose
            // Caption matches the removed control.
            int availableIndex = m_availableControls.Count;

            ResultsControl control = m_quickPickControls[visibleIndex] as ResultsControl;

            if (control == null)
                return;

            // ArrayList.Remove deletes the first element that Equals control.
            m_quickPickControls.Remove(control);

            string caption = control.Caption;

            for (int index = 0; index < m_availableControls.Count; index++)
            {
                ResultsControl existing = m_availableControls[index] as ResultsControl;
                if(existing != null && caption == existing.Caption)
                {
                    availableIndex = index;
                    break;
                }
            }
            
            UpdateVisibleList();
            UpdateAvailableList();

            // Clamps the old index to the shrunken list: removing index 2 of three items leaves
            // two, so index 1 is selected; removing the only item gives -1.
            while(visibleIndex > -1 && visibleIndex >= m_quickPickControlsList.Items.Count)
                visibleIndex--;

            if (visibleIndex > -1)
            {
                m_quickPickControlsList.Select();
                m_quickPickControlsList.SelectedIndex = visibleIndex;
                m_quickPickControlsList.Select();
                m_quickPickControlsList.Select();
            }
            else
            {
                m_availableControlsList.Select();
                m_availableControlsList.SelectedIndex = availableIndex;
                m_availableControlsList.Select();
                m_availableControlsList.Select();
            }
        }

        private void Remove_Click(object sender, System.EventArgs e)
        {
            Remove();
        }

        /// <summary>
        /// Only OK from the control's own dialog triggers a refresh, since the edit may change its
        /// Caption or Description.
        /// </summary>
        private void ShowPropertiesDialog()
        {
            int index = m_quickPickControlsList.SelectedIndex;

            if (index == -1)
                return;

            ResultsControl control = m_quickPickControls[index] as ResultsControl;

            if(control == null)
                return;

            if(control.ShowPropertiesDialog("") == DialogResult.OK)
            {
                UpdateVisibleList();
                UpdateTextBoxesForQuickPickControls(m_quickPickControlsList.SelectedIndex);
            }
        }

        private void Properties_Click(object sender, System.EventArgs e)
        {
            ShowPropertiesDialog();
        }

        private void VisibleColumnsList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtonStates();
            UpdateTextBoxesForQuickPickControls(m_quickPickControlsList.SelectedIndex);
        }

        /// <summary>
        /// Double-click accepts what the text boxes show, which the click's SelectedIndexChanged
        /// has already set.
        /// </summary>
        private void VisibleColumnsList_DoubleClick(object sender, System.EventArgs e)
        {
            if (m_quickPickControlsList.SelectedIndex >= 0)
                AcceptAndClose();
        }

        private void AvailableFieldsList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtonStates();
            UpdateTextBoxesForAvailableControls(m_availableControlsList.SelectedIndex);
        }

        private void AvailableFieldsList_DoubleClick(object sender, System.EventArgs e)
        {
            if (m_availableControlsList.SelectedIndex >= 0)
                AcceptAndClose();
        }

        /// <summary>
        /// Widens the form so the advanced panel sits one pixel right of the quick-pick list, and
        /// shows the move buttons, which exist only in this mode. Disabling the advanced button
        /// stops a second expansion; the panel's own Click is wired to this handler as well.
        /// </summary>
        private void AdvancedButton_Click(object sender, System.EventArgs e)
        {
            this.Width = m_quickPickControlsList.Right + m_advancedPanel.Width;
            m_advancedPanel.Visible = true;
            m_advancedPanel.Left = m_quickPickControlsList.Right + 1;
            
            m_advancedButton.BringToFront();
            m_advancedButton.Enabled = false;

            m_moveUpButton.Visible = true;
            m_moveDownButton.Visible = true;

            // Runs after the move buttons appear so their Enabled state matches the current
            // selection.
            UpdateButtonStates();

            m_availableControlsList.Select();
            UpdateTextBoxesForAvailableControls(m_availableControlsList.SelectedIndex);
            m_availableControlsList.Select();
            m_availableControlsList.Select();
        }

        private void Ok_Click(object sender, System.EventArgs e)
        {
            AcceptAndClose();
        }

        /// <summary>
        /// Closes with OK even when SelectedControl is null; only the quick-pick addition is
        /// skipped then. The duplicate test compares Caption, as CanAdd does.
        /// </summary>
        private void AcceptAndClose()
        {
            ResultsControl control = this.SelectedControl;

            if (control != null)
            {
                string caption = control.Caption;                

                bool found = false;

                for (int index = 0; index < m_quickPickControls.Count; index++)
                {
                    ResultsControl existing = m_quickPickControls[index] as ResultsControl;
                    if (existing != null && caption == existing.Caption)
                    {
                        found = true;
                        break;
                    }
                }

                if(!found)
                    m_quickPickControls.Add(control);
            }

            // On a modal form, setting DialogResult already ends the dialog; Close also covers
            // modeless use.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The compact size is applied before base.OnLoad raises Load, replacing the designer's
        /// ClientSize.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.Height = m_height;
            this.Width = m_width;

            RealignControls();
            base.OnLoad (e);
        }

        private void ResultsControlSelectionDialog_Load(object sender, System.EventArgs e)
        {

        }
	}
}
