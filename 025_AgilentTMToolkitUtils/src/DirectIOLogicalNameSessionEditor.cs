/*
 * A Windows Forms control that edits a logical name and its direct-IO session: name, description,
 * open timeout, timeout and a locked flag, checked against an IVI configuration store. A caller
 * first calls one of the Setup overloads. The create overloads build a fresh logical name and a
 * session bound to a hardware asset, and the edit overload loads an existing logical name and its
 * session. Validate checks the text fields and shows error icons next to them. Accept then writes
 * the field values into the logical name and session objects and hands them back through ref
 * parameters. Accept parses the timeouts without checking them, so Validate should return true
 * before Accept is called.
 */
namespace Agilent.TMToolkit.Utils{
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ivi.ConfigServer.Interop;
using Agilent.TMFramework.InstrumentIO.Configuration;
using Agilent.TMFramework.InternalUtils;

public class DirectIOLogicalNameSessionEditor : System.Windows.Forms.UserControl
{
    private System.Windows.Forms.ErrorProvider m_errorProvider;
    private System.Windows.Forms.CheckBox m_lockedCheckBox;
    private System.Windows.Forms.Label m_openTimeoutLabel;
    private System.Windows.Forms.TextBox m_openTimeoutTextBox;
    private System.Windows.Forms.TextBox m_timeoutTextBox;
    private System.Windows.Forms.Label m_timeoutLabel;
    private System.Windows.Forms.TextBox m_logicalNameTextBox;
    private System.Windows.Forms.TextBox m_logicalNameDescriptionTextBox;
    private System.Windows.Forms.Label m_logicalNameLabel;
    private System.Windows.Forms.Label m_logicalNameDescriptionLabel;
    /// <summary>
    /// Set only by Setup, so Validate and Accept treat a null value as "Setup not yet called".
    /// </summary>
    private IviConfigStore m_configStore;
    private IviLogicalName m_logicalName;
    private IviSession m_session;
    /// <summary>
    /// Null when editing an existing logical name; set only on the create path.
    /// </summary>
    private IviHardwareAsset m_hardwareAsset;
    /// <summary>
    /// True after the edit overload of Setup. Validate uses it to accept a name that matches the
    /// one being edited.
    /// </summary>
    private bool m_editingExistingLogicalName;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public DirectIOLogicalNameSessionEditor()
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        // Managed components are released only on explicit disposal, not when called from a
        // finalizer.
        if( disposing )
        {
            if (components != null) 
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DirectIOLogicalNameSessionEditor));
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider();
            this.m_logicalNameLabel = new System.Windows.Forms.Label();
            this.m_logicalNameDescriptionLabel = new System.Windows.Forms.Label();
            this.m_logicalNameTextBox = new System.Windows.Forms.TextBox();
            this.m_logicalNameDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.m_lockedCheckBox = new System.Windows.Forms.CheckBox();
            this.m_openTimeoutLabel = new System.Windows.Forms.Label();
            this.m_openTimeoutTextBox = new System.Windows.Forms.TextBox();
            this.m_timeoutTextBox = new System.Windows.Forms.TextBox();
            this.m_timeoutLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("m_errorProvider.Icon")));
            // 
            // m_logicalNameLabel
            // 
            this.m_logicalNameLabel.AccessibleDescription = ((string)(resources.GetObject("m_logicalNameLabel.AccessibleDescription")));
            this.m_logicalNameLabel.AccessibleName = ((string)(resources.GetObject("m_logicalNameLabel.AccessibleName")));
            this.m_logicalNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_logicalNameLabel.Anchor")));
            this.m_logicalNameLabel.AutoSize = ((bool)(resources.GetObject("m_logicalNameLabel.AutoSize")));
            this.m_logicalNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_logicalNameLabel.Dock")));
            this.m_logicalNameLabel.Enabled = ((bool)(resources.GetObject("m_logicalNameLabel.Enabled")));
            this.m_errorProvider.SetError(this.m_logicalNameLabel, resources.GetString("m_logicalNameLabel.Error"));
            this.m_logicalNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_logicalNameLabel.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_logicalNameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_logicalNameLabel.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_logicalNameLabel, ((int)(resources.GetObject("m_logicalNameLabel.IconPadding"))));
            this.m_logicalNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_logicalNameLabel.Image")));
            this.m_logicalNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_logicalNameLabel.ImageAlign")));
            this.m_logicalNameLabel.ImageIndex = ((int)(resources.GetObject("m_logicalNameLabel.ImageIndex")));
            this.m_logicalNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_logicalNameLabel.ImeMode")));
            this.m_logicalNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_logicalNameLabel.Location")));
            this.m_logicalNameLabel.Name = "m_logicalNameLabel";
            this.m_logicalNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_logicalNameLabel.RightToLeft")));
            this.m_logicalNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_logicalNameLabel.Size")));
            this.m_logicalNameLabel.TabIndex = ((int)(resources.GetObject("m_logicalNameLabel.TabIndex")));
            this.m_logicalNameLabel.Text = resources.GetString("m_logicalNameLabel.Text");
            this.m_logicalNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_logicalNameLabel.TextAlign")));
            this.m_logicalNameLabel.Visible = ((bool)(resources.GetObject("m_logicalNameLabel.Visible")));
            // 
            // m_logicalNameDescriptionLabel
            // 
            this.m_logicalNameDescriptionLabel.AccessibleDescription = ((string)(resources.GetObject("m_logicalNameDescriptionLabel.AccessibleDescription")));
            this.m_logicalNameDescriptionLabel.AccessibleName = ((string)(resources.GetObject("m_logicalNameDescriptionLabel.AccessibleName")));
            this.m_logicalNameDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_logicalNameDescriptionLabel.Anchor")));
            this.m_logicalNameDescriptionLabel.AutoSize = ((bool)(resources.GetObject("m_logicalNameDescriptionLabel.AutoSize")));
            this.m_logicalNameDescriptionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_logicalNameDescriptionLabel.Dock")));
            this.m_logicalNameDescriptionLabel.Enabled = ((bool)(resources.GetObject("m_logicalNameDescriptionLabel.Enabled")));
            this.m_errorProvider.SetError(this.m_logicalNameDescriptionLabel, resources.GetString("m_logicalNameDescriptionLabel.Error"));
            this.m_logicalNameDescriptionLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_logicalNameDescriptionLabel.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_logicalNameDescriptionLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_logicalNameDescriptionLabel.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_logicalNameDescriptionLabel, ((int)(resources.GetObject("m_logicalNameDescriptionLabel.IconPadding"))));
            this.m_logicalNameDescriptionLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_logicalNameDescriptionLabel.Image")));
            this.m_logicalNameDescriptionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_logicalNameDescriptionLabel.ImageAlign")));
            this.m_logicalNameDescriptionLabel.ImageIndex = ((int)(resources.GetObject("m_logicalNameDescriptionLabel.ImageIndex")));
            this.m_logicalNameDescriptionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_logicalNameDescriptionLabel.ImeMode")));
            this.m_logicalNameDescriptionLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_logicalNameDescriptionLabel.Location")));
            this.m_logicalNameDescriptionLabel.Name = "m_logicalNameDescriptionLabel";
            this.m_logicalNameDescriptionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_logicalNameDescriptionLabel.RightToLeft")));
            this.m_logicalNameDescriptionLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_logicalNameDescriptionLabel.Size")));
            this.m_logicalNameDescriptionLabel.TabIndex = ((int)(resources.GetObject("m_logicalNameDescriptionLabel.TabIndex")));
            this.m_logicalNameDescriptionLabel.Text = resources.GetString("m_logicalNameDescriptionLabel.Text");
            this.m_logicalNameDescriptionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_logicalNameDescriptionLabel.TextAlign")));
            this.m_logicalNameDescriptionLabel.Visible = ((bool)(resources.GetObject("m_logicalNameDescriptionLabel.Visible")));
            // 
            // m_logicalNameTextBox
            // 
            this.m_logicalNameTextBox.AccessibleDescription = ((string)(resources.GetObject("m_logicalNameTextBox.AccessibleDescription")));
            this.m_logicalNameTextBox.AccessibleName = ((string)(resources.GetObject("m_logicalNameTextBox.AccessibleName")));
            this.m_logicalNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_logicalNameTextBox.Anchor")));
            this.m_logicalNameTextBox.AutoSize = ((bool)(resources.GetObject("m_logicalNameTextBox.AutoSize")));
            this.m_logicalNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_logicalNameTextBox.BackgroundImage")));
            this.m_logicalNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_logicalNameTextBox.Dock")));
            this.m_logicalNameTextBox.Enabled = ((bool)(resources.GetObject("m_logicalNameTextBox.Enabled")));
            this.m_errorProvider.SetError(this.m_logicalNameTextBox, resources.GetString("m_logicalNameTextBox.Error"));
            this.m_logicalNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_logicalNameTextBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_logicalNameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_logicalNameTextBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_logicalNameTextBox, ((int)(resources.GetObject("m_logicalNameTextBox.IconPadding"))));
            this.m_logicalNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_logicalNameTextBox.ImeMode")));
            this.m_logicalNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_logicalNameTextBox.Location")));
            this.m_logicalNameTextBox.MaxLength = ((int)(resources.GetObject("m_logicalNameTextBox.MaxLength")));
            this.m_logicalNameTextBox.Multiline = ((bool)(resources.GetObject("m_logicalNameTextBox.Multiline")));
            this.m_logicalNameTextBox.Name = "m_logicalNameTextBox";
            this.m_logicalNameTextBox.PasswordChar = ((char)(resources.GetObject("m_logicalNameTextBox.PasswordChar")));
            this.m_logicalNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_logicalNameTextBox.RightToLeft")));
            this.m_logicalNameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_logicalNameTextBox.ScrollBars")));
            this.m_logicalNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_logicalNameTextBox.Size")));
            this.m_logicalNameTextBox.TabIndex = ((int)(resources.GetObject("m_logicalNameTextBox.TabIndex")));
            this.m_logicalNameTextBox.Text = resources.GetString("m_logicalNameTextBox.Text");
            this.m_logicalNameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_logicalNameTextBox.TextAlign")));
            this.m_logicalNameTextBox.Visible = ((bool)(resources.GetObject("m_logicalNameTextBox.Visible")));
            this.m_logicalNameTextBox.WordWrap = ((bool)(resources.GetObject("m_logicalNameTextBox.WordWrap")));
            // 
            // m_logicalNameDescriptionTextBox
            // 
            this.m_logicalNameDescriptionTextBox.AccessibleDescription = ((string)(resources.GetObject("m_logicalNameDescriptionTextBox.AccessibleDescription")));
            this.m_logicalNameDescriptionTextBox.AccessibleName = ((string)(resources.GetObject("m_logicalNameDescriptionTextBox.AccessibleName")));
            this.m_logicalNameDescriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_logicalNameDescriptionTextBox.Anchor")));
            this.m_logicalNameDescriptionTextBox.AutoSize = ((bool)(resources.GetObject("m_logicalNameDescriptionTextBox.AutoSize")));
            this.m_logicalNameDescriptionTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_logicalNameDescriptionTextBox.BackgroundImage")));
            this.m_logicalNameDescriptionTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_logicalNameDescriptionTextBox.Dock")));
            this.m_logicalNameDescriptionTextBox.Enabled = ((bool)(resources.GetObject("m_logicalNameDescriptionTextBox.Enabled")));
            this.m_errorProvider.SetError(this.m_logicalNameDescriptionTextBox, resources.GetString("m_logicalNameDescriptionTextBox.Error"));
            this.m_logicalNameDescriptionTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_logicalNameDescriptionTextBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_logicalNameDescriptionTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_logicalNameDescriptionTextBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_logicalNameDescriptionTextBox, ((int)(resources.GetObject("m_logicalNameDescriptionTextBox.IconPadding"))));
            this.m_logicalNameDescriptionTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_logicalNameDescriptionTextBox.ImeMode")));
            this.m_logicalNameDescriptionTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_logicalNameDescriptionTextBox.Location")));
            this.m_logicalNameDescriptionTextBox.MaxLength = ((int)(resources.GetObject("m_logicalNameDescriptionTextBox.MaxLength")));
            this.m_logicalNameDescriptionTextBox.Multiline = ((bool)(resources.GetObject("m_logicalNameDescriptionTextBox.Multiline")));
            this.m_logicalNameDescriptionTextBox.Name = "m_logicalNameDescriptionTextBox";
            this.m_logicalNameDescriptionTextBox.PasswordChar = ((char)(resources.GetObject("m_logicalNameDescriptionTextBox.PasswordChar")));
            this.m_logicalNameDescriptionTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_logicalNameDescriptionTextBox.RightToLeft")));
            this.m_logicalNameDescriptionTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_logicalNameDescriptionTextBox.ScrollBars")));
            this.m_logicalNameDescriptionTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_logicalNameDescriptionTextBox.Size")));
            this.m_logicalNameDescriptionTextBox.TabIndex = ((int)(resources.GetObject("m_logicalNameDescriptionTextBox.TabIndex")));
            this.m_logicalNameDescriptionTextBox.Text = resources.GetString("m_logicalNameDescriptionTextBox.Text");
            this.m_logicalNameDescriptionTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_logicalNameDescriptionTextBox.TextAlign")));
            this.m_logicalNameDescriptionTextBox.Visible = ((bool)(resources.GetObject("m_logicalNameDescriptionTextBox.Visible")));
            this.m_logicalNameDescriptionTextBox.WordWrap = ((bool)(resources.GetObject("m_logicalNameDescriptionTextBox.WordWrap")));
            // 
            // m_lockedCheckBox
            // 
            this.m_lockedCheckBox.AccessibleDescription = ((string)(resources.GetObject("m_lockedCheckBox.AccessibleDescription")));
            this.m_lockedCheckBox.AccessibleName = ((string)(resources.GetObject("m_lockedCheckBox.AccessibleName")));
            this.m_lockedCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lockedCheckBox.Anchor")));
            this.m_lockedCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_lockedCheckBox.Appearance")));
            this.m_lockedCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_lockedCheckBox.BackgroundImage")));
            this.m_lockedCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lockedCheckBox.CheckAlign")));
            this.m_lockedCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lockedCheckBox.Dock")));
            this.m_lockedCheckBox.Enabled = ((bool)(resources.GetObject("m_lockedCheckBox.Enabled")));
            this.m_errorProvider.SetError(this.m_lockedCheckBox, resources.GetString("m_lockedCheckBox.Error"));
            this.m_lockedCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_lockedCheckBox.FlatStyle")));
            this.m_lockedCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_lockedCheckBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_lockedCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_lockedCheckBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_lockedCheckBox, ((int)(resources.GetObject("m_lockedCheckBox.IconPadding"))));
            this.m_lockedCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_lockedCheckBox.Image")));
            this.m_lockedCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lockedCheckBox.ImageAlign")));
            this.m_lockedCheckBox.ImageIndex = ((int)(resources.GetObject("m_lockedCheckBox.ImageIndex")));
            this.m_lockedCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lockedCheckBox.ImeMode")));
            this.m_lockedCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_lockedCheckBox.Location")));
            this.m_lockedCheckBox.Name = "m_lockedCheckBox";
            this.m_lockedCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lockedCheckBox.RightToLeft")));
            this.m_lockedCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_lockedCheckBox.Size")));
            this.m_lockedCheckBox.TabIndex = ((int)(resources.GetObject("m_lockedCheckBox.TabIndex")));
            this.m_lockedCheckBox.Text = resources.GetString("m_lockedCheckBox.Text");
            this.m_lockedCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lockedCheckBox.TextAlign")));
            this.m_lockedCheckBox.Visible = ((bool)(resources.GetObject("m_lockedCheckBox.Visible")));
            // 
            // m_openTimeoutLabel
            // 
            this.m_openTimeoutLabel.AccessibleDescription = ((string)(resources.GetObject("m_openTimeoutLabel.AccessibleDescription")));
            this.m_openTimeoutLabel.AccessibleName = ((string)(resources.GetObject("m_openTimeoutLabel.AccessibleName")));
            this.m_openTimeoutLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_openTimeoutLabel.Anchor")));
            this.m_openTimeoutLabel.AutoSize = ((bool)(resources.GetObject("m_openTimeoutLabel.AutoSize")));
            this.m_openTimeoutLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_openTimeoutLabel.Dock")));
            this.m_openTimeoutLabel.Enabled = ((bool)(resources.GetObject("m_openTimeoutLabel.Enabled")));
            this.m_errorProvider.SetError(this.m_openTimeoutLabel, resources.GetString("m_openTimeoutLabel.Error"));
            this.m_openTimeoutLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_openTimeoutLabel.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_openTimeoutLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_openTimeoutLabel.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_openTimeoutLabel, ((int)(resources.GetObject("m_openTimeoutLabel.IconPadding"))));
            this.m_openTimeoutLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_openTimeoutLabel.Image")));
            this.m_openTimeoutLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_openTimeoutLabel.ImageAlign")));
            this.m_openTimeoutLabel.ImageIndex = ((int)(resources.GetObject("m_openTimeoutLabel.ImageIndex")));
            this.m_openTimeoutLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_openTimeoutLabel.ImeMode")));
            this.m_openTimeoutLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_openTimeoutLabel.Location")));
            this.m_openTimeoutLabel.Name = "m_openTimeoutLabel";
            this.m_openTimeoutLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_openTimeoutLabel.RightToLeft")));
            this.m_openTimeoutLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_openTimeoutLabel.Size")));
            this.m_openTimeoutLabel.TabIndex = ((int)(resources.GetObject("m_openTimeoutLabel.TabIndex")));
            this.m_openTimeoutLabel.Text = resources.GetString("m_openTimeoutLabel.Text");
            this.m_openTimeoutLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_openTimeoutLabel.TextAlign")));
            this.m_openTimeoutLabel.Visible = ((bool)(resources.GetObject("m_openTimeoutLabel.Visible")));
            // 
            // m_openTimeoutTextBox
            // 
            this.m_openTimeoutTextBox.AccessibleDescription = ((string)(resources.GetObject("m_openTimeoutTextBox.AccessibleDescription")));
            this.m_openTimeoutTextBox.AccessibleName = ((string)(resources.GetObject("m_openTimeoutTextBox.AccessibleName")));
            this.m_openTimeoutTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_openTimeoutTextBox.Anchor")));
            this.m_openTimeoutTextBox.AutoSize = ((bool)(resources.GetObject("m_openTimeoutTextBox.AutoSize")));
            this.m_openTimeoutTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_openTimeoutTextBox.BackgroundImage")));
            this.m_openTimeoutTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_openTimeoutTextBox.Dock")));
            this.m_openTimeoutTextBox.Enabled = ((bool)(resources.GetObject("m_openTimeoutTextBox.Enabled")));
            this.m_errorProvider.SetError(this.m_openTimeoutTextBox, resources.GetString("m_openTimeoutTextBox.Error"));
            this.m_openTimeoutTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_openTimeoutTextBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_openTimeoutTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_openTimeoutTextBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_openTimeoutTextBox, ((int)(resources.GetObject("m_openTimeoutTextBox.IconPadding"))));
            this.m_openTimeoutTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_openTimeoutTextBox.ImeMode")));
            this.m_openTimeoutTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_openTimeoutTextBox.Location")));
            this.m_openTimeoutTextBox.MaxLength = ((int)(resources.GetObject("m_openTimeoutTextBox.MaxLength")));
            this.m_openTimeoutTextBox.Multiline = ((bool)(resources.GetObject("m_openTimeoutTextBox.Multiline")));
            this.m_openTimeoutTextBox.Name = "m_openTimeoutTextBox";
            this.m_openTimeoutTextBox.PasswordChar = ((char)(resources.GetObject("m_openTimeoutTextBox.PasswordChar")));
            this.m_openTimeoutTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_openTimeoutTextBox.RightToLeft")));
            this.m_openTimeoutTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_openTimeoutTextBox.ScrollBars")));
            this.m_openTimeoutTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_openTimeoutTextBox.Size")));
            this.m_openTimeoutTextBox.TabIndex = ((int)(resources.GetObject("m_openTimeoutTextBox.TabIndex")));
            this.m_openTimeoutTextBox.Text = resources.GetString("m_openTimeoutTextBox.Text");
            this.m_openTimeoutTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_openTimeoutTextBox.TextAlign")));
            this.m_openTimeoutTextBox.Visible = ((bool)(resources.GetObject("m_openTimeoutTextBox.Visible")));
            this.m_openTimeoutTextBox.WordWrap = ((bool)(resources.GetObject("m_openTimeoutTextBox.WordWrap")));
            // 
            // m_timeoutTextBox
            // 
            this.m_timeoutTextBox.AccessibleDescription = ((string)(resources.GetObject("m_timeoutTextBox.AccessibleDescription")));
            this.m_timeoutTextBox.AccessibleName = ((string)(resources.GetObject("m_timeoutTextBox.AccessibleName")));
            this.m_timeoutTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_timeoutTextBox.Anchor")));
            this.m_timeoutTextBox.AutoSize = ((bool)(resources.GetObject("m_timeoutTextBox.AutoSize")));
            this.m_timeoutTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_timeoutTextBox.BackgroundImage")));
            this.m_timeoutTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_timeoutTextBox.Dock")));
            this.m_timeoutTextBox.Enabled = ((bool)(resources.GetObject("m_timeoutTextBox.Enabled")));
            this.m_errorProvider.SetError(this.m_timeoutTextBox, resources.GetString("m_timeoutTextBox.Error"));
            this.m_timeoutTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_timeoutTextBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_timeoutTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_timeoutTextBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_timeoutTextBox, ((int)(resources.GetObject("m_timeoutTextBox.IconPadding"))));
            this.m_timeoutTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_timeoutTextBox.ImeMode")));
            this.m_timeoutTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_timeoutTextBox.Location")));
            this.m_timeoutTextBox.MaxLength = ((int)(resources.GetObject("m_timeoutTextBox.MaxLength")));
            this.m_timeoutTextBox.Multiline = ((bool)(resources.GetObject("m_timeoutTextBox.Multiline")));
            this.m_timeoutTextBox.Name = "m_timeoutTextBox";
            this.m_timeoutTextBox.PasswordChar = ((char)(resources.GetObject("m_timeoutTextBox.PasswordChar")));
            this.m_timeoutTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_timeoutTextBox.RightToLeft")));
            this.m_timeoutTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_timeoutTextBox.ScrollBars")));
            this.m_timeoutTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_timeoutTextBox.Size")));
            this.m_timeoutTextBox.TabIndex = ((int)(resources.GetObject("m_timeoutTextBox.TabIndex")));
            this.m_timeoutTextBox.Text = resources.GetString("m_timeoutTextBox.Text");
            this.m_timeoutTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_timeoutTextBox.TextAlign")));
            this.m_timeoutTextBox.Visible = ((bool)(resources.GetObject("m_timeoutTextBox.Visible")));
            this.m_timeoutTextBox.WordWrap = ((bool)(resources.GetObject("m_timeoutTextBox.WordWrap")));
            // 
            // m_timeoutLabel
            // 
            this.m_timeoutLabel.AccessibleDescription = ((string)(resources.GetObject("m_timeoutLabel.AccessibleDescription")));
            this.m_timeoutLabel.AccessibleName = ((string)(resources.GetObject("m_timeoutLabel.AccessibleName")));
            this.m_timeoutLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_timeoutLabel.Anchor")));
            this.m_timeoutLabel.AutoSize = ((bool)(resources.GetObject("m_timeoutLabel.AutoSize")));
            this.m_timeoutLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_timeoutLabel.Dock")));
            this.m_timeoutLabel.Enabled = ((bool)(resources.GetObject("m_timeoutLabel.Enabled")));
            this.m_errorProvider.SetError(this.m_timeoutLabel, resources.GetString("m_timeoutLabel.Error"));
            this.m_timeoutLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_timeoutLabel.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_timeoutLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_timeoutLabel.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_timeoutLabel, ((int)(resources.GetObject("m_timeoutLabel.IconPadding"))));
            this.m_timeoutLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_timeoutLabel.Image")));
            this.m_timeoutLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_timeoutLabel.ImageAlign")));
            this.m_timeoutLabel.ImageIndex = ((int)(resources.GetObject("m_timeoutLabel.ImageIndex")));
            this.m_timeoutLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_timeoutLabel.ImeMode")));
            this.m_timeoutLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_timeoutLabel.Location")));
            this.m_timeoutLabel.Name = "m_timeoutLabel";
            this.m_timeoutLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_timeoutLabel.RightToLeft")));
            this.m_timeoutLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_timeoutLabel.Size")));
            this.m_timeoutLabel.TabIndex = ((int)(resources.GetObject("m_timeoutLabel.TabIndex")));
            this.m_timeoutLabel.Text = resources.GetString("m_timeoutLabel.Text");
            this.m_timeoutLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_timeoutLabel.TextAlign")));
            this.m_timeoutLabel.Visible = ((bool)(resources.GetObject("m_timeoutLabel.Visible")));
            // 
            // DirectIOLogicalNameSessionEditor
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.m_timeoutTextBox,
                                                                          this.m_timeoutLabel,
                                                                          this.m_openTimeoutTextBox,
                                                                          this.m_openTimeoutLabel,
                                                                          this.m_lockedCheckBox,
                                                                          this.m_logicalNameDescriptionTextBox,
                                                                          this.m_logicalNameTextBox,
                                                                          this.m_logicalNameDescriptionLabel,
                                                                          this.m_logicalNameLabel});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.m_errorProvider.SetError(this, resources.GetString("$this.Error"));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.m_errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "DirectIOLogicalNameSessionEditor";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.ResumeLayout(false);

    }
    #endregion

    // Initialize to create a new IviLogicalName
    [CLSCompliant(false)]
    public void Setup(IviConfigStore configStore, IviHardwareAsset hardwareAsset, string defaultValueBase)
    {
        // Create mode: both arguments must be non-null; defaultValueBase may be null or empty to
        // leave the name fields as they are.
        if(configStore==null)
        {
            throw new System.ArgumentNullException("configStore");
        }
        
        if(hardwareAsset==null)
        {
            throw new System.ArgumentNullException("hardwareAsset");
        }

        m_configStore = configStore;
        m_hardwareAsset = hardwareAsset;

        m_editingExistingLogicalName = false;
        
        // create the data components
        m_logicalName = new IviLogicalNameClass();
        // The new session is bound to the given hardware asset right away. The edit path keeps
        // whatever binding the existing session has.
        m_session = new IviSessionClass();
        m_session.HardwareAsset = m_hardwareAsset;
        
        // fill in the default values if defaultValueBase is specified
        if(defaultValueBase!=null && defaultValueBase!=string.Empty)
        {
            // If "Scope" is taken, this yields "Scope #1", then "Scope #2", and so on, until
            // NameExists reports a free name.
            string name = GenerateUniqueLogicalName(m_configStore, defaultValueBase);
            string description = string.Format(ResMgr.GetString("Default_Description"), name);
            // Name and description are set before the copy below, which only touches the timeout
            // and locked controls, so these values are not overwritten.
            m_logicalNameTextBox.Text = name;
            m_logicalNameDescriptionTextBox.Text = description;
        }

        // copy the data component values to the UI
        CopyDataComponentValuesToControls();        
    }
    
    [CLSCompliant(false)]
    // Initialize to create a new IviLogicalName
    public void Setup(IviConfigStore configStore, IviHardwareAsset hardwareAsset)
    {
        this.Setup(configStore, hardwareAsset, null);
    }

    // Initialize to edit an existing IviLogicalName
    [CLSCompliant(false)]
    public void Setup(IviConfigStore configStore, IviLogicalName logicalName)
    {
        if(configStore==null)
        {
            throw new System.ArgumentNullException("configStore");
        }
        
        if(logicalName==null)
        {
            throw new System.ArgumentNullException("logicalName");
        }

        m_configStore = configStore;
        m_logicalName = logicalName;
        // The session comes from the logical name itself. A logical name without one cannot be
        // edited, so Setup throws before changing any mode flag.
        m_session = m_logicalName.Session;
        
        if(m_session==null)
        {
            string message = string.Format(
                                           ResMgr.GetString("LogicalNameHasNoSession"),
                                           m_logicalName.Name);
            throw new IviInvalidItemException(message);
        }

        // no hardwareasset will be set for an existing logicalName and session
        m_hardwareAsset = null;

        // Because of this flag, Validate does not report the edited item's own unchanged name as a
        // duplicate.
        m_editingExistingLogicalName = true;

        // copy the data component values to the UI
        m_logicalNameTextBox.Text = m_logicalName.Name;
        m_logicalNameDescriptionTextBox.Text = m_logicalName.Description;
        CopyDataComponentValuesToControls();
    }

    // Provide a way to let the caller get the created/edited data when 
    // the user accepts successfully
    [CLSCompliant(false)]
    public void Accept(ref IviLogicalName logicalName, ref IviSession session)
    {
        // Guards against use before Setup; m_configStore is assigned only there.
        if(m_configStore == null)
        {
            throw new System.InvalidOperationException("Internal Error: Must call Setup() first");
        }


        string sessionName = m_logicalNameTextBox.Text;
        // The name is assigned only when it differs, and the logical name and session always
        // receive the same name, which is why NameExists checks both collections.
        if(sessionName!=m_logicalName.Name)
        {
            m_logicalName.Name = sessionName;
            m_session.Name = sessionName;
        }

        string sessionDescription= m_logicalNameDescriptionTextBox.Text;
        // The description is written unconditionally to both objects.
        m_logicalName.Description = sessionDescription;
        m_session.Description = sessionDescription;
        
        // copy the UI values to the data components
        CopyControlValuesToDataComponents();
        
        // assign to the ref params
        logicalName = m_logicalName;
        session = m_session;
    }
        

    // validate the user-specified values for logical name
    public bool Validate(bool displayValidationFailures)
    {
        if(m_configStore == null)
        {
            throw new System.InvalidOperationException("Internal Error: Must call Setup() first");
        }
        
        // validate the session name
        string sessionNameErrorString = string.Empty;
        string sessionNameText = m_logicalNameTextBox.Text;
        bool sessionNameIsValid = true;
        // An empty name fails with its own message before any lookup in the store.
        if(sessionNameText.Length==0)
        {
            sessionNameIsValid = false;
            sessionNameErrorString =
                ResMgr.GetString("SessionEditor_NameEmpty");
        }
        else if(NameExists(sessionNameText))
        {
            // Be careful in the case when the sessionName we are testing
            // is the same as the existing sessionName that we are editing.
            // this is ok also.
            if(!m_editingExistingLogicalName ||
                m_logicalName.Name!=sessionNameText)
            { 
                // Reached when the name already exists and either a new item is being created, or
                // the edited item's name was changed to another existing name. For example,
                // editing "A" and keeping "A" passes, but renaming it to an existing "B" fails.
                sessionNameIsValid = false;
                sessionNameErrorString =
                    string.Format(ResMgr.GetString("SessionEditor_NameExists"),
                    sessionNameText);
            }
        }

        // validate the timeout
        string timeoutErrorString = string.Empty;
        string timeoutText = m_timeoutTextBox.Text;
        bool timeoutIsValid = true;
        if(timeoutText.Length==0)
        {
            timeoutIsValid = false;
            timeoutErrorString =
                ResMgr.GetString("SessionEditor_TimeoutEmpty");
        }
        else
        {
            // try parsing an int
            try
            {
                // Only the parse outcome matters and the value is discarded. int.Parse accepts a
                // sign and surrounding whitespace, so "-5" passes. A value outside the Int32 range
                // throws, and the catch-all marks it invalid.
                int.Parse(timeoutText);
            }
            catch
            {
                timeoutIsValid = false;
                timeoutErrorString =
                    ResMgr.GetString("SessionEditor_TimeoutInvalid");
            }
        }

        // validate the open timeout
        string openTimeoutErrorString = string.Empty;
        string openTimeoutText = m_openTimeoutTextBox.Text;
        bool openTimeoutIsValid = true;
        if(openTimeoutText.Length==0)
        {
            openTimeoutIsValid = false;
            openTimeoutErrorString = 
                ResMgr.GetString("SessionEditor_TimeoutEmpty");
        }
        else
        {
            // try parsing an int
            try
            {
                // Same rules as the timeout field, and it reuses the same error message keys.
                int.Parse(openTimeoutText);
            }
            catch
            {
                openTimeoutIsValid = false;
                openTimeoutErrorString =
                    ResMgr.GetString("SessionEditor_TimeoutInvalid");
            }
        }

        
        // set the errors
        m_errorProvider.SetError(m_logicalNameTextBox, sessionNameErrorString);
        // An empty error string clears any icon left from an earlier Validate call, so each call
        // fully refreshes all three fields.
        m_errorProvider.SetIconAlignment(m_logicalNameTextBox, ErrorIconAlignment.MiddleLeft);

        m_errorProvider.SetError(m_timeoutTextBox, timeoutErrorString);
        m_errorProvider.SetIconAlignment(m_timeoutTextBox, ErrorIconAlignment.MiddleLeft);

        m_errorProvider.SetError(m_openTimeoutTextBox, openTimeoutErrorString);
        m_errorProvider.SetIconAlignment(m_openTimeoutTextBox, ErrorIconAlignment.MiddleLeft);


        // All three checks run before this combined result, so every invalid field shows its icon
        // at once rather than only the first one.
        return sessionNameIsValid && timeoutIsValid && openTimeoutIsValid;
    }

    // helper function to determine if a logicalname (session name) already exists
    private bool NameExists(string name)     
    {
        // A name counts as taken if a session or a logical name of that name can be looked up,
        // because Accept gives both the same name.
        try
        {
            // The indexer throws when the name is absent. Any exception is treated as "not found"
            // and falls through to the next lookup.
            IviSession existingSession = m_configStore.Sessions[name];
            return true;
        }
        catch
        {
            // not found when we looked it up
        }
        try
        {
            // A logical name can exist without a session of the same name, so this second lookup
            // is needed.
            IviLogicalName existingLogicalName = m_configStore.LogicalNames[name];
            return true;
        }
        catch
        {
        }
        // Free only if neither lookup succeeded.
        return false;
    }

    private string GenerateUniqueLogicalName(IviConfigStore configStore, string defaultBase)
    {
        string name = defaultBase;
    
        int count = 1;
        // The loop stops as soon as a candidate is free. The counter starts at 1, so the first
        // suffixed try is " #1".
        while(this.NameExists(name))
        {
            name = defaultBase + " #" + count;
            count++;
        }

        return name;
    }
    
    /// <summary>
    /// Uses int.Parse without a guard. Non-numeric text throws here, which is why Accept relies on
    /// a prior successful Validate.
    /// </summary>
    private void CopyControlValuesToDataComponents()
    {
        // copy the open timeout value

        string openTimeoutText = m_openTimeoutTextBox.Text;
        int openTimeout = int.Parse(openTimeoutText);
        // The open timeout, timeout and locked values are stored on the session through the driver
        // type manager, not on the logical name.
        DirectIoSessionDriverTypeManager.SetOpenTimeoutDataComponentValue(m_session, openTimeout);

        // copy the timeout value
        string timeoutText = m_timeoutTextBox.Text;
        int timeout = int.Parse(timeoutText);
        DirectIoSessionDriverTypeManager.SetTimeoutDataComponentValue(m_session, timeout);

        // copy the locked value

        bool locked = m_lockedCheckBox.Checked;
        DirectIoSessionDriverTypeManager.SetLockedDataComponentValue(m_session, locked);
    }
    
    private void CopyDataComponentValuesToControls()
    {
        // copy the open timeout value
        int openTimeout = Agilent.TMFramework.InternalUtils.DirectIoSessionDriverTypeManager.GetOpenTimeoutDataComponentValue(m_session);
        // The text box receives the stored value in its default integer format, which Validate and
        // the parse above accept.
        m_openTimeoutTextBox.Text = openTimeout.ToString();

        // copy the timeout value
        int timeout = Agilent.TMFramework.InternalUtils.DirectIoSessionDriverTypeManager.GetTimeoutDataComponentValue(m_session);
        m_timeoutTextBox.Text = timeout.ToString();


        // copy the locked value
        bool locked = DirectIoSessionDriverTypeManager.GetLockedDataComponentValue(m_session);
        // Reverse of CopyControlValuesToDataComponents. Both Setup paths call it after filling the
        // name fields, so the controls show the session's current values.
        m_lockedCheckBox.Checked = locked;
    }
}
}
