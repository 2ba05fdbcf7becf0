namespace Agilent.TMToolkit.Utils
{
    partial class VxipnpLogicalNameSessionEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VxipnpLogicalNameSessionEditor));
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider();
            this.m_logicalNameLabel = new System.Windows.Forms.Label();
            this.m_logicalNameDescriptionLabel = new System.Windows.Forms.Label();
            this.m_logicalNameTextBox = new System.Windows.Forms.TextBox();
            this.m_logicalNameDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.m_resetCheckBox = new System.Windows.Forms.CheckBox();
            this.m_idQueryCheckBox = new System.Windows.Forms.CheckBox();
            this.m_prefixTextBox = new System.Windows.Forms.TextBox();
            this.m_prefixLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.DataMember = null;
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
            // m_resetCheckBox
            // 
            this.m_resetCheckBox.AccessibleDescription = ((string)(resources.GetObject("m_resetCheckBox.AccessibleDescription")));
            this.m_resetCheckBox.AccessibleName = ((string)(resources.GetObject("m_resetCheckBox.AccessibleName")));
            this.m_resetCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_resetCheckBox.Anchor")));
            this.m_resetCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_resetCheckBox.Appearance")));
            this.m_resetCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_resetCheckBox.BackgroundImage")));
            this.m_resetCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_resetCheckBox.CheckAlign")));
            this.m_resetCheckBox.Checked = true;
            this.m_resetCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_resetCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_resetCheckBox.Dock")));
            this.m_resetCheckBox.Enabled = ((bool)(resources.GetObject("m_resetCheckBox.Enabled")));
            this.m_errorProvider.SetError(this.m_resetCheckBox, resources.GetString("m_resetCheckBox.Error"));
            this.m_resetCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_resetCheckBox.FlatStyle")));
            this.m_resetCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_resetCheckBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_resetCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_resetCheckBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_resetCheckBox, ((int)(resources.GetObject("m_resetCheckBox.IconPadding"))));
            this.m_resetCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_resetCheckBox.Image")));
            this.m_resetCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_resetCheckBox.ImageAlign")));
            this.m_resetCheckBox.ImageIndex = ((int)(resources.GetObject("m_resetCheckBox.ImageIndex")));
            this.m_resetCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_resetCheckBox.ImeMode")));
            this.m_resetCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_resetCheckBox.Location")));
            this.m_resetCheckBox.Name = "m_resetCheckBox";
            this.m_resetCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_resetCheckBox.RightToLeft")));
            this.m_resetCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_resetCheckBox.Size")));
            this.m_resetCheckBox.TabIndex = ((int)(resources.GetObject("m_resetCheckBox.TabIndex")));
            this.m_resetCheckBox.Text = resources.GetString("m_resetCheckBox.Text");
            this.m_resetCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_resetCheckBox.TextAlign")));
            this.m_resetCheckBox.Visible = ((bool)(resources.GetObject("m_resetCheckBox.Visible")));
            // 
            // m_idQueryCheckBox
            // 
            this.m_idQueryCheckBox.AccessibleDescription = ((string)(resources.GetObject("m_idQueryCheckBox.AccessibleDescription")));
            this.m_idQueryCheckBox.AccessibleName = ((string)(resources.GetObject("m_idQueryCheckBox.AccessibleName")));
            this.m_idQueryCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_idQueryCheckBox.Anchor")));
            this.m_idQueryCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_idQueryCheckBox.Appearance")));
            this.m_idQueryCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_idQueryCheckBox.BackgroundImage")));
            this.m_idQueryCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_idQueryCheckBox.CheckAlign")));
            this.m_idQueryCheckBox.Checked = true;
            this.m_idQueryCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_idQueryCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_idQueryCheckBox.Dock")));
            this.m_idQueryCheckBox.Enabled = ((bool)(resources.GetObject("m_idQueryCheckBox.Enabled")));
            this.m_errorProvider.SetError(this.m_idQueryCheckBox, resources.GetString("m_idQueryCheckBox.Error"));
            this.m_idQueryCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_idQueryCheckBox.FlatStyle")));
            this.m_idQueryCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_idQueryCheckBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_idQueryCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_idQueryCheckBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_idQueryCheckBox, ((int)(resources.GetObject("m_idQueryCheckBox.IconPadding"))));
            this.m_idQueryCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_idQueryCheckBox.Image")));
            this.m_idQueryCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_idQueryCheckBox.ImageAlign")));
            this.m_idQueryCheckBox.ImageIndex = ((int)(resources.GetObject("m_idQueryCheckBox.ImageIndex")));
            this.m_idQueryCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_idQueryCheckBox.ImeMode")));
            this.m_idQueryCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_idQueryCheckBox.Location")));
            this.m_idQueryCheckBox.Name = "m_idQueryCheckBox";
            this.m_idQueryCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_idQueryCheckBox.RightToLeft")));
            this.m_idQueryCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_idQueryCheckBox.Size")));
            this.m_idQueryCheckBox.TabIndex = ((int)(resources.GetObject("m_idQueryCheckBox.TabIndex")));
            this.m_idQueryCheckBox.Text = resources.GetString("m_idQueryCheckBox.Text");
            this.m_idQueryCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_idQueryCheckBox.TextAlign")));
            this.m_idQueryCheckBox.Visible = ((bool)(resources.GetObject("m_idQueryCheckBox.Visible")));
            // 
            // m_prefixTextBox
            // 
            this.m_prefixTextBox.AccessibleDescription = ((string)(resources.GetObject("m_prefixTextBox.AccessibleDescription")));
            this.m_prefixTextBox.AccessibleName = ((string)(resources.GetObject("m_prefixTextBox.AccessibleName")));
            this.m_prefixTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_prefixTextBox.Anchor")));
            this.m_prefixTextBox.AutoSize = ((bool)(resources.GetObject("m_prefixTextBox.AutoSize")));
            this.m_prefixTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_prefixTextBox.BackgroundImage")));
            this.m_prefixTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_prefixTextBox.Dock")));
            this.m_prefixTextBox.Enabled = ((bool)(resources.GetObject("m_prefixTextBox.Enabled")));
            this.m_errorProvider.SetError(this.m_prefixTextBox, resources.GetString("m_prefixTextBox.Error"));
            this.m_prefixTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_prefixTextBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_prefixTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_prefixTextBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_prefixTextBox, ((int)(resources.GetObject("m_prefixTextBox.IconPadding"))));
            this.m_prefixTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_prefixTextBox.ImeMode")));
            this.m_prefixTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_prefixTextBox.Location")));
            this.m_prefixTextBox.MaxLength = ((int)(resources.GetObject("m_prefixTextBox.MaxLength")));
            this.m_prefixTextBox.Multiline = ((bool)(resources.GetObject("m_prefixTextBox.Multiline")));
            this.m_prefixTextBox.Name = "m_prefixTextBox";
            this.m_prefixTextBox.PasswordChar = ((char)(resources.GetObject("m_prefixTextBox.PasswordChar")));
            this.m_prefixTextBox.ReadOnly = true;
            this.m_prefixTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_prefixTextBox.RightToLeft")));
            this.m_prefixTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_prefixTextBox.ScrollBars")));
            this.m_prefixTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_prefixTextBox.Size")));
            this.m_prefixTextBox.TabIndex = ((int)(resources.GetObject("m_prefixTextBox.TabIndex")));
            this.m_prefixTextBox.Text = resources.GetString("m_prefixTextBox.Text");
            this.m_prefixTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_prefixTextBox.TextAlign")));
            this.m_prefixTextBox.Visible = ((bool)(resources.GetObject("m_prefixTextBox.Visible")));
            this.m_prefixTextBox.WordWrap = ((bool)(resources.GetObject("m_prefixTextBox.WordWrap")));
            // 
            // m_prefixLabel
            // 
            this.m_prefixLabel.AccessibleDescription = ((string)(resources.GetObject("m_prefixLabel.AccessibleDescription")));
            this.m_prefixLabel.AccessibleName = ((string)(resources.GetObject("m_prefixLabel.AccessibleName")));
            this.m_prefixLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_prefixLabel.Anchor")));
            this.m_prefixLabel.AutoSize = ((bool)(resources.GetObject("m_prefixLabel.AutoSize")));
            this.m_prefixLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_prefixLabel.Dock")));
            this.m_prefixLabel.Enabled = ((bool)(resources.GetObject("m_prefixLabel.Enabled")));
            this.m_errorProvider.SetError(this.m_prefixLabel, resources.GetString("m_prefixLabel.Error"));
            this.m_prefixLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_prefixLabel.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_prefixLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_prefixLabel.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_prefixLabel, ((int)(resources.GetObject("m_prefixLabel.IconPadding"))));
            this.m_prefixLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_prefixLabel.Image")));
            this.m_prefixLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_prefixLabel.ImageAlign")));
            this.m_prefixLabel.ImageIndex = ((int)(resources.GetObject("m_prefixLabel.ImageIndex")));
            this.m_prefixLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_prefixLabel.ImeMode")));
            this.m_prefixLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_prefixLabel.Location")));
            this.m_prefixLabel.Name = "m_prefixLabel";
            this.m_prefixLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_prefixLabel.RightToLeft")));
            this.m_prefixLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_prefixLabel.Size")));
            this.m_prefixLabel.TabIndex = ((int)(resources.GetObject("m_prefixLabel.TabIndex")));
            this.m_prefixLabel.Text = resources.GetString("m_prefixLabel.Text");
            this.m_prefixLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_prefixLabel.TextAlign")));
            this.m_prefixLabel.Visible = ((bool)(resources.GetObject("m_prefixLabel.Visible")));
            // 
            // VxipnpLogicalNameSessionEditor
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.m_prefixTextBox,
                        this.m_prefixLabel,
                        this.m_idQueryCheckBox,
                        this.m_resetCheckBox,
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
            this.Name = "VxipnpLogicalNameSessionEditor";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.ResumeLayout(false);

        }
        #endregion
    }
}
