/*
 * A WinForms user control that edits an IVI-C logical name together with its driver session in an
 * IviConfigStore. One Setup overload starts a new logical name and session bound to a hardware
 * asset, with default option values and an optional generated unique name. The other loads an
 * existing logical name, checks that its session, software module and prefix are present, and
 * copies the session's values into the controls. Validate checks the typed name, and Accept writes
 * the control values into the held logical name and session and hands both back by reference.
 * Setup must run before Validate or Accept, which throw InvalidOperationException while
 * m_configStore is still null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ivi.ConfigServer.Interop;
using Agilent.TMFramework.InstrumentIO.Configuration;
using Agilent.TMFramework.InternalUtils;

namespace Agilent.TMToolkit.Utils
{
	public class IviCLogicalNameSessionEditor : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ErrorProvider m_errorProvider;
		private System.Windows.Forms.TextBox m_logicalNameTextBox;
		private System.Windows.Forms.TextBox m_logicalNameDescriptionTextBox;
		private System.Windows.Forms.Label m_logicalNameLabel;
		private System.Windows.Forms.Label m_logicalNameDescriptionLabel;
		private System.Windows.Forms.CheckBox m_cacheCheckBox;
		private System.Windows.Forms.TextBox m_driverSetupTextBox;
		private System.Windows.Forms.Label m_driversetupLabel;
		private System.Windows.Forms.CheckBox m_interchangeCheckCheckBox;
		private System.Windows.Forms.CheckBox m_queryInstrStatusCheckBox;
		private System.Windows.Forms.CheckBox m_rangeCheckCheckBox;
		private System.Windows.Forms.CheckBox m_simulateCheckBox;
		private System.Windows.Forms.CheckBox m_recordCoercionsCheckBox;
		private System.Windows.Forms.Label m_prefixLabel;
		private System.Windows.Forms.TextBox m_prefixTextBox;
		private System.Windows.Forms.CheckBox m_idQueryCheckBox;
		private System.Windows.Forms.CheckBox m_resetCheckBox;

		private IviConfigStore m_configStore;
		private IviLogicalName m_logicalName;
		private IIviDriverSession m_session;
		/// <summary>
		/// Set by the new-entry Setup and assigned to the new session; set to null when an existing
		/// logical name is loaded.
		/// </summary>
		private IviHardwareAsset m_hardwareAsset;
		/// <summary>
		/// True only after the Setup overload for an existing logical name; lets Validate accept a
		/// name that already exists when it is the edited entry's own name.
		/// </summary>
		private bool m_editingExistingLogicalName;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public IviCLogicalNameSessionEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IviCLogicalNameSessionEditor));
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider();
            this.m_logicalNameLabel = new System.Windows.Forms.Label();
            this.m_logicalNameDescriptionLabel = new System.Windows.Forms.Label();
            this.m_logicalNameTextBox = new System.Windows.Forms.TextBox();
            this.m_logicalNameDescriptionTextBox = new System.Windows.Forms.TextBox();
            this.m_cacheCheckBox = new System.Windows.Forms.CheckBox();
            this.m_driverSetupTextBox = new System.Windows.Forms.TextBox();
            this.m_driversetupLabel = new System.Windows.Forms.Label();
            this.m_interchangeCheckCheckBox = new System.Windows.Forms.CheckBox();
            this.m_queryInstrStatusCheckBox = new System.Windows.Forms.CheckBox();
            this.m_rangeCheckCheckBox = new System.Windows.Forms.CheckBox();
            this.m_simulateCheckBox = new System.Windows.Forms.CheckBox();
            this.m_recordCoercionsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_prefixLabel = new System.Windows.Forms.Label();
            this.m_prefixTextBox = new System.Windows.Forms.TextBox();
            this.m_idQueryCheckBox = new System.Windows.Forms.CheckBox();
            this.m_resetCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("m_errorProvider.Icon")));
            // 
            // m_logicalNameLabel
            // 
            this.m_logicalNameLabel.AccessibleDescription = resources.GetString("m_logicalNameLabel.AccessibleDescription");
            this.m_logicalNameLabel.AccessibleName = resources.GetString("m_logicalNameLabel.AccessibleName");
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
            this.m_logicalNameDescriptionLabel.AccessibleDescription = resources.GetString("m_logicalNameDescriptionLabel.AccessibleDescription");
            this.m_logicalNameDescriptionLabel.AccessibleName = resources.GetString("m_logicalNameDescriptionLabel.AccessibleName");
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
            this.m_logicalNameTextBox.AccessibleDescription = resources.GetString("m_logicalNameTextBox.AccessibleDescription");
            this.m_logicalNameTextBox.AccessibleName = resources.GetString("m_logicalNameTextBox.AccessibleName");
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
            this.m_logicalNameDescriptionTextBox.AccessibleDescription = resources.GetString("m_logicalNameDescriptionTextBox.AccessibleDescription");
            this.m_logicalNameDescriptionTextBox.AccessibleName = resources.GetString("m_logicalNameDescriptionTextBox.AccessibleName");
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
            // m_cacheCheckBox
            // 
            this.m_cacheCheckBox.AccessibleDescription = resources.GetString("m_cacheCheckBox.AccessibleDescription");
            this.m_cacheCheckBox.AccessibleName = resources.GetString("m_cacheCheckBox.AccessibleName");
            this.m_cacheCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cacheCheckBox.Anchor")));
            this.m_cacheCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_cacheCheckBox.Appearance")));
            this.m_cacheCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cacheCheckBox.BackgroundImage")));
            this.m_cacheCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cacheCheckBox.CheckAlign")));
            this.m_cacheCheckBox.Checked = true;
            this.m_cacheCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_cacheCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cacheCheckBox.Dock")));
            this.m_cacheCheckBox.Enabled = ((bool)(resources.GetObject("m_cacheCheckBox.Enabled")));
            this.m_errorProvider.SetError(this.m_cacheCheckBox, resources.GetString("m_cacheCheckBox.Error"));
            this.m_cacheCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cacheCheckBox.FlatStyle")));
            this.m_cacheCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_cacheCheckBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_cacheCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_cacheCheckBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_cacheCheckBox, ((int)(resources.GetObject("m_cacheCheckBox.IconPadding"))));
            this.m_cacheCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_cacheCheckBox.Image")));
            this.m_cacheCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cacheCheckBox.ImageAlign")));
            this.m_cacheCheckBox.ImageIndex = ((int)(resources.GetObject("m_cacheCheckBox.ImageIndex")));
            this.m_cacheCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cacheCheckBox.ImeMode")));
            this.m_cacheCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_cacheCheckBox.Location")));
            this.m_cacheCheckBox.Name = "m_cacheCheckBox";
            this.m_cacheCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cacheCheckBox.RightToLeft")));
            this.m_cacheCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_cacheCheckBox.Size")));
            this.m_cacheCheckBox.TabIndex = ((int)(resources.GetObject("m_cacheCheckBox.TabIndex")));
            this.m_cacheCheckBox.Text = resources.GetString("m_cacheCheckBox.Text");
            this.m_cacheCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cacheCheckBox.TextAlign")));
            this.m_cacheCheckBox.Visible = ((bool)(resources.GetObject("m_cacheCheckBox.Visible")));
            // 
            // m_driverSetupTextBox
            // 
            this.m_driverSetupTextBox.AccessibleDescription = resources.GetString("m_driverSetupTextBox.AccessibleDescription");
            this.m_driverSetupTextBox.AccessibleName = resources.GetString("m_driverSetupTextBox.AccessibleName");
            this.m_driverSetupTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_driverSetupTextBox.Anchor")));
            this.m_driverSetupTextBox.AutoSize = ((bool)(resources.GetObject("m_driverSetupTextBox.AutoSize")));
            this.m_driverSetupTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_driverSetupTextBox.BackgroundImage")));
            this.m_driverSetupTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_driverSetupTextBox.Dock")));
            this.m_driverSetupTextBox.Enabled = ((bool)(resources.GetObject("m_driverSetupTextBox.Enabled")));
            this.m_errorProvider.SetError(this.m_driverSetupTextBox, resources.GetString("m_driverSetupTextBox.Error"));
            this.m_driverSetupTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_driverSetupTextBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_driverSetupTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_driverSetupTextBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_driverSetupTextBox, ((int)(resources.GetObject("m_driverSetupTextBox.IconPadding"))));
            this.m_driverSetupTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_driverSetupTextBox.ImeMode")));
            this.m_driverSetupTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_driverSetupTextBox.Location")));
            this.m_driverSetupTextBox.MaxLength = ((int)(resources.GetObject("m_driverSetupTextBox.MaxLength")));
            this.m_driverSetupTextBox.Multiline = ((bool)(resources.GetObject("m_driverSetupTextBox.Multiline")));
            this.m_driverSetupTextBox.Name = "m_driverSetupTextBox";
            this.m_driverSetupTextBox.PasswordChar = ((char)(resources.GetObject("m_driverSetupTextBox.PasswordChar")));
            this.m_driverSetupTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_driverSetupTextBox.RightToLeft")));
            this.m_driverSetupTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_driverSetupTextBox.ScrollBars")));
            this.m_driverSetupTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_driverSetupTextBox.Size")));
            this.m_driverSetupTextBox.TabIndex = ((int)(resources.GetObject("m_driverSetupTextBox.TabIndex")));
            this.m_driverSetupTextBox.Text = resources.GetString("m_driverSetupTextBox.Text");
            this.m_driverSetupTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_driverSetupTextBox.TextAlign")));
            this.m_driverSetupTextBox.Visible = ((bool)(resources.GetObject("m_driverSetupTextBox.Visible")));
            this.m_driverSetupTextBox.WordWrap = ((bool)(resources.GetObject("m_driverSetupTextBox.WordWrap")));
            // 
            // m_driversetupLabel
            // 
            this.m_driversetupLabel.AccessibleDescription = resources.GetString("m_driversetupLabel.AccessibleDescription");
            this.m_driversetupLabel.AccessibleName = resources.GetString("m_driversetupLabel.AccessibleName");
            this.m_driversetupLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_driversetupLabel.Anchor")));
            this.m_driversetupLabel.AutoSize = ((bool)(resources.GetObject("m_driversetupLabel.AutoSize")));
            this.m_driversetupLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_driversetupLabel.Dock")));
            this.m_driversetupLabel.Enabled = ((bool)(resources.GetObject("m_driversetupLabel.Enabled")));
            this.m_errorProvider.SetError(this.m_driversetupLabel, resources.GetString("m_driversetupLabel.Error"));
            this.m_driversetupLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_driversetupLabel.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_driversetupLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_driversetupLabel.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_driversetupLabel, ((int)(resources.GetObject("m_driversetupLabel.IconPadding"))));
            this.m_driversetupLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_driversetupLabel.Image")));
            this.m_driversetupLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_driversetupLabel.ImageAlign")));
            this.m_driversetupLabel.ImageIndex = ((int)(resources.GetObject("m_driversetupLabel.ImageIndex")));
            this.m_driversetupLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_driversetupLabel.ImeMode")));
            this.m_driversetupLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_driversetupLabel.Location")));
            this.m_driversetupLabel.Name = "m_driversetupLabel";
            this.m_driversetupLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_driversetupLabel.RightToLeft")));
            this.m_driversetupLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_driversetupLabel.Size")));
            this.m_driversetupLabel.TabIndex = ((int)(resources.GetObject("m_driversetupLabel.TabIndex")));
            this.m_driversetupLabel.Text = resources.GetString("m_driversetupLabel.Text");
            this.m_driversetupLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_driversetupLabel.TextAlign")));
            this.m_driversetupLabel.Visible = ((bool)(resources.GetObject("m_driversetupLabel.Visible")));
            // 
            // m_interchangeCheckCheckBox
            // 
            this.m_interchangeCheckCheckBox.AccessibleDescription = resources.GetString("m_interchangeCheckCheckBox.AccessibleDescription");
            this.m_interchangeCheckCheckBox.AccessibleName = resources.GetString("m_interchangeCheckCheckBox.AccessibleName");
            this.m_interchangeCheckCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_interchangeCheckCheckBox.Anchor")));
            this.m_interchangeCheckCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_interchangeCheckCheckBox.Appearance")));
            this.m_interchangeCheckCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_interchangeCheckCheckBox.BackgroundImage")));
            this.m_interchangeCheckCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_interchangeCheckCheckBox.CheckAlign")));
            this.m_interchangeCheckCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_interchangeCheckCheckBox.Dock")));
            this.m_interchangeCheckCheckBox.Enabled = ((bool)(resources.GetObject("m_interchangeCheckCheckBox.Enabled")));
            this.m_errorProvider.SetError(this.m_interchangeCheckCheckBox, resources.GetString("m_interchangeCheckCheckBox.Error"));
            this.m_interchangeCheckCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_interchangeCheckCheckBox.FlatStyle")));
            this.m_interchangeCheckCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_interchangeCheckCheckBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_interchangeCheckCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_interchangeCheckCheckBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_interchangeCheckCheckBox, ((int)(resources.GetObject("m_interchangeCheckCheckBox.IconPadding"))));
            this.m_interchangeCheckCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_interchangeCheckCheckBox.Image")));
            this.m_interchangeCheckCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_interchangeCheckCheckBox.ImageAlign")));
            this.m_interchangeCheckCheckBox.ImageIndex = ((int)(resources.GetObject("m_interchangeCheckCheckBox.ImageIndex")));
            this.m_interchangeCheckCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_interchangeCheckCheckBox.ImeMode")));
            this.m_interchangeCheckCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_interchangeCheckCheckBox.Location")));
            this.m_interchangeCheckCheckBox.Name = "m_interchangeCheckCheckBox";
            this.m_interchangeCheckCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_interchangeCheckCheckBox.RightToLeft")));
            this.m_interchangeCheckCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_interchangeCheckCheckBox.Size")));
            this.m_interchangeCheckCheckBox.TabIndex = ((int)(resources.GetObject("m_interchangeCheckCheckBox.TabIndex")));
            this.m_interchangeCheckCheckBox.Text = resources.GetString("m_interchangeCheckCheckBox.Text");
            this.m_interchangeCheckCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_interchangeCheckCheckBox.TextAlign")));
            this.m_interchangeCheckCheckBox.Visible = ((bool)(resources.GetObject("m_interchangeCheckCheckBox.Visible")));
            // 
            // m_queryInstrStatusCheckBox
            // 
            this.m_queryInstrStatusCheckBox.AccessibleDescription = resources.GetString("m_queryInstrStatusCheckBox.AccessibleDescription");
            this.m_queryInstrStatusCheckBox.AccessibleName = resources.GetString("m_queryInstrStatusCheckBox.AccessibleName");
            this.m_queryInstrStatusCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_queryInstrStatusCheckBox.Anchor")));
            this.m_queryInstrStatusCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_queryInstrStatusCheckBox.Appearance")));
            this.m_queryInstrStatusCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_queryInstrStatusCheckBox.BackgroundImage")));
            this.m_queryInstrStatusCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_queryInstrStatusCheckBox.CheckAlign")));
            this.m_queryInstrStatusCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_queryInstrStatusCheckBox.Dock")));
            this.m_queryInstrStatusCheckBox.Enabled = ((bool)(resources.GetObject("m_queryInstrStatusCheckBox.Enabled")));
            this.m_errorProvider.SetError(this.m_queryInstrStatusCheckBox, resources.GetString("m_queryInstrStatusCheckBox.Error"));
            this.m_queryInstrStatusCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_queryInstrStatusCheckBox.FlatStyle")));
            this.m_queryInstrStatusCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_queryInstrStatusCheckBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_queryInstrStatusCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_queryInstrStatusCheckBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_queryInstrStatusCheckBox, ((int)(resources.GetObject("m_queryInstrStatusCheckBox.IconPadding"))));
            this.m_queryInstrStatusCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_queryInstrStatusCheckBox.Image")));
            this.m_queryInstrStatusCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_queryInstrStatusCheckBox.ImageAlign")));
            this.m_queryInstrStatusCheckBox.ImageIndex = ((int)(resources.GetObject("m_queryInstrStatusCheckBox.ImageIndex")));
            this.m_queryInstrStatusCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_queryInstrStatusCheckBox.ImeMode")));
            this.m_queryInstrStatusCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_queryInstrStatusCheckBox.Location")));
            this.m_queryInstrStatusCheckBox.Name = "m_queryInstrStatusCheckBox";
            this.m_queryInstrStatusCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_queryInstrStatusCheckBox.RightToLeft")));
            this.m_queryInstrStatusCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_queryInstrStatusCheckBox.Size")));
            this.m_queryInstrStatusCheckBox.TabIndex = ((int)(resources.GetObject("m_queryInstrStatusCheckBox.TabIndex")));
            this.m_queryInstrStatusCheckBox.Text = resources.GetString("m_queryInstrStatusCheckBox.Text");
            this.m_queryInstrStatusCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_queryInstrStatusCheckBox.TextAlign")));
            this.m_queryInstrStatusCheckBox.Visible = ((bool)(resources.GetObject("m_queryInstrStatusCheckBox.Visible")));
            // 
            // m_rangeCheckCheckBox
            // 
            this.m_rangeCheckCheckBox.AccessibleDescription = resources.GetString("m_rangeCheckCheckBox.AccessibleDescription");
            this.m_rangeCheckCheckBox.AccessibleName = resources.GetString("m_rangeCheckCheckBox.AccessibleName");
            this.m_rangeCheckCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_rangeCheckCheckBox.Anchor")));
            this.m_rangeCheckCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_rangeCheckCheckBox.Appearance")));
            this.m_rangeCheckCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_rangeCheckCheckBox.BackgroundImage")));
            this.m_rangeCheckCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rangeCheckCheckBox.CheckAlign")));
            this.m_rangeCheckCheckBox.Checked = true;
            this.m_rangeCheckCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_rangeCheckCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_rangeCheckCheckBox.Dock")));
            this.m_rangeCheckCheckBox.Enabled = ((bool)(resources.GetObject("m_rangeCheckCheckBox.Enabled")));
            this.m_errorProvider.SetError(this.m_rangeCheckCheckBox, resources.GetString("m_rangeCheckCheckBox.Error"));
            this.m_rangeCheckCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_rangeCheckCheckBox.FlatStyle")));
            this.m_rangeCheckCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_rangeCheckCheckBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_rangeCheckCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_rangeCheckCheckBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_rangeCheckCheckBox, ((int)(resources.GetObject("m_rangeCheckCheckBox.IconPadding"))));
            this.m_rangeCheckCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_rangeCheckCheckBox.Image")));
            this.m_rangeCheckCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rangeCheckCheckBox.ImageAlign")));
            this.m_rangeCheckCheckBox.ImageIndex = ((int)(resources.GetObject("m_rangeCheckCheckBox.ImageIndex")));
            this.m_rangeCheckCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_rangeCheckCheckBox.ImeMode")));
            this.m_rangeCheckCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_rangeCheckCheckBox.Location")));
            this.m_rangeCheckCheckBox.Name = "m_rangeCheckCheckBox";
            this.m_rangeCheckCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_rangeCheckCheckBox.RightToLeft")));
            this.m_rangeCheckCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_rangeCheckCheckBox.Size")));
            this.m_rangeCheckCheckBox.TabIndex = ((int)(resources.GetObject("m_rangeCheckCheckBox.TabIndex")));
            this.m_rangeCheckCheckBox.Text = resources.GetString("m_rangeCheckCheckBox.Text");
            this.m_rangeCheckCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rangeCheckCheckBox.TextAlign")));
            this.m_rangeCheckCheckBox.Visible = ((bool)(resources.GetObject("m_rangeCheckCheckBox.Visible")));
            // 
            // m_simulateCheckBox
            // 
            this.m_simulateCheckBox.AccessibleDescription = resources.GetString("m_simulateCheckBox.AccessibleDescription");
            this.m_simulateCheckBox.AccessibleName = resources.GetString("m_simulateCheckBox.AccessibleName");
            this.m_simulateCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_simulateCheckBox.Anchor")));
            this.m_simulateCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_simulateCheckBox.Appearance")));
            this.m_simulateCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_simulateCheckBox.BackgroundImage")));
            this.m_simulateCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_simulateCheckBox.CheckAlign")));
            this.m_simulateCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_simulateCheckBox.Dock")));
            this.m_simulateCheckBox.Enabled = ((bool)(resources.GetObject("m_simulateCheckBox.Enabled")));
            this.m_errorProvider.SetError(this.m_simulateCheckBox, resources.GetString("m_simulateCheckBox.Error"));
            this.m_simulateCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_simulateCheckBox.FlatStyle")));
            this.m_simulateCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_simulateCheckBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_simulateCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_simulateCheckBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_simulateCheckBox, ((int)(resources.GetObject("m_simulateCheckBox.IconPadding"))));
            this.m_simulateCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_simulateCheckBox.Image")));
            this.m_simulateCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_simulateCheckBox.ImageAlign")));
            this.m_simulateCheckBox.ImageIndex = ((int)(resources.GetObject("m_simulateCheckBox.ImageIndex")));
            this.m_simulateCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_simulateCheckBox.ImeMode")));
            this.m_simulateCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_simulateCheckBox.Location")));
            this.m_simulateCheckBox.Name = "m_simulateCheckBox";
            this.m_simulateCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_simulateCheckBox.RightToLeft")));
            this.m_simulateCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_simulateCheckBox.Size")));
            this.m_simulateCheckBox.TabIndex = ((int)(resources.GetObject("m_simulateCheckBox.TabIndex")));
            this.m_simulateCheckBox.Text = resources.GetString("m_simulateCheckBox.Text");
            this.m_simulateCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_simulateCheckBox.TextAlign")));
            this.m_simulateCheckBox.Visible = ((bool)(resources.GetObject("m_simulateCheckBox.Visible")));
            // 
            // m_recordCoercionsCheckBox
            // 
            this.m_recordCoercionsCheckBox.AccessibleDescription = resources.GetString("m_recordCoercionsCheckBox.AccessibleDescription");
            this.m_recordCoercionsCheckBox.AccessibleName = resources.GetString("m_recordCoercionsCheckBox.AccessibleName");
            this.m_recordCoercionsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_recordCoercionsCheckBox.Anchor")));
            this.m_recordCoercionsCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_recordCoercionsCheckBox.Appearance")));
            this.m_recordCoercionsCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_recordCoercionsCheckBox.BackgroundImage")));
            this.m_recordCoercionsCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_recordCoercionsCheckBox.CheckAlign")));
            this.m_recordCoercionsCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_recordCoercionsCheckBox.Dock")));
            this.m_recordCoercionsCheckBox.Enabled = ((bool)(resources.GetObject("m_recordCoercionsCheckBox.Enabled")));
            this.m_errorProvider.SetError(this.m_recordCoercionsCheckBox, resources.GetString("m_recordCoercionsCheckBox.Error"));
            this.m_recordCoercionsCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_recordCoercionsCheckBox.FlatStyle")));
            this.m_recordCoercionsCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_recordCoercionsCheckBox.Font")));
            this.m_errorProvider.SetIconAlignment(this.m_recordCoercionsCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_recordCoercionsCheckBox.IconAlignment"))));
            this.m_errorProvider.SetIconPadding(this.m_recordCoercionsCheckBox, ((int)(resources.GetObject("m_recordCoercionsCheckBox.IconPadding"))));
            this.m_recordCoercionsCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_recordCoercionsCheckBox.Image")));
            this.m_recordCoercionsCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_recordCoercionsCheckBox.ImageAlign")));
            this.m_recordCoercionsCheckBox.ImageIndex = ((int)(resources.GetObject("m_recordCoercionsCheckBox.ImageIndex")));
            this.m_recordCoercionsCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_recordCoercionsCheckBox.ImeMode")));
            this.m_recordCoercionsCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_recordCoercionsCheckBox.Location")));
            this.m_recordCoercionsCheckBox.Name = "m_recordCoercionsCheckBox";
            this.m_recordCoercionsCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_recordCoercionsCheckBox.RightToLeft")));
            this.m_recordCoercionsCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_recordCoercionsCheckBox.Size")));
            this.m_recordCoercionsCheckBox.TabIndex = ((int)(resources.GetObject("m_recordCoercionsCheckBox.TabIndex")));
            this.m_recordCoercionsCheckBox.Text = resources.GetString("m_recordCoercionsCheckBox.Text");
            this.m_recordCoercionsCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_recordCoercionsCheckBox.TextAlign")));
            this.m_recordCoercionsCheckBox.Visible = ((bool)(resources.GetObject("m_recordCoercionsCheckBox.Visible")));
            // 
            // m_prefixLabel
            // 
            this.m_prefixLabel.AccessibleDescription = resources.GetString("m_prefixLabel.AccessibleDescription");
            this.m_prefixLabel.AccessibleName = resources.GetString("m_prefixLabel.AccessibleName");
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
            // m_prefixTextBox
            // 
            this.m_prefixTextBox.AccessibleDescription = resources.GetString("m_prefixTextBox.AccessibleDescription");
            this.m_prefixTextBox.AccessibleName = resources.GetString("m_prefixTextBox.AccessibleName");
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
            // m_idQueryCheckBox
            // 
            this.m_idQueryCheckBox.AccessibleDescription = resources.GetString("m_idQueryCheckBox.AccessibleDescription");
            this.m_idQueryCheckBox.AccessibleName = resources.GetString("m_idQueryCheckBox.AccessibleName");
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
            // m_resetCheckBox
            // 
            this.m_resetCheckBox.AccessibleDescription = resources.GetString("m_resetCheckBox.AccessibleDescription");
            this.m_resetCheckBox.AccessibleName = resources.GetString("m_resetCheckBox.AccessibleName");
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
            // IviCLogicalNameSessionEditor
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.m_resetCheckBox,
            this.m_idQueryCheckBox,
            this.m_prefixTextBox,
            this.m_prefixLabel,
            this.m_simulateCheckBox,
            this.m_recordCoercionsCheckBox,
            this.m_rangeCheckCheckBox,
            this.m_queryInstrStatusCheckBox,
            this.m_interchangeCheckCheckBox,
            this.m_driverSetupTextBox,
            this.m_driversetupLabel,
            this.m_cacheCheckBox,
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
            this.Name = "IviCLogicalNameSessionEditor";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Prepares a fresh logical name and driver session. Both a null and an empty prefix throw
		/// ArgumentNullException, and the prefix is shown in the read-only prefix box.
		/// </summary>
		[CLSCompliant(false)]
		public void Setup(IviConfigStore configStore, IviHardwareAsset hardwareAsset, string prefix, string defaultValueBase)
		{
			if (configStore == null)
				throw new ArgumentNullException("configStore");
			if (hardwareAsset == null)
				throw new ArgumentNullException("hardwareAsset");
			if (prefix == null)
				throw new ArgumentNullException("prefix");
			if (prefix == String.Empty)
				throw new ArgumentNullException("prefix");

			m_configStore = configStore;
			m_hardwareAsset = hardwareAsset;
			m_editingExistingLogicalName = false;
			m_logicalName = new IviLogicalNameClass();
			m_session = new IviDriverSessionClass();
			m_session.HardwareAsset = m_hardwareAsset;
			// With a null or empty base, the name and description boxes keep whatever text they
			// already hold.
			if ((defaultValueBase != null) && (defaultValueBase != ""))
			{
				// For example, if base "Scope" and "Scope #1" are both taken, the generated name
				// is "Scope #2".
				string defaultName = GenerateUniqueLogicalName(m_configStore, defaultValueBase);
				string defaultDescription = String.Format(ResMgr.GetString("Default_Description"), defaultName);
				m_logicalNameTextBox.Text = defaultName;
				m_logicalNameDescriptionTextBox.Text = defaultDescription;
			}

			m_prefixTextBox.Text = prefix;

			// Runs last so the option controls hold the new-session defaults whichever branch was
			// taken above.
			SetControlDefaultValues();
		}

		/// <summary>
		/// Same as the four-argument overload with no default name, so the name boxes are not
		/// filled in.
		/// </summary>
		[CLSCompliant(false)]
		public void Setup(IviConfigStore configStore, IviHardwareAsset hardwareAsset, string prefix)
		{
			Setup(configStore, hardwareAsset, prefix, null);
		}

		/// <summary>
		/// Loads an existing entry for editing. Each missing piece (driver session, software
		/// module, non-empty prefix) throws IviInvalidItemException with a localized message naming
		/// the logical name.
		/// </summary>
		[CLSCompliant(false)]
		public void Setup(IviConfigStore configStore, IviLogicalName logicalName)
		{
			if (configStore == null)
				throw new ArgumentNullException("configStore");
			if (logicalName == null)
				throw new ArgumentNullException("logicalName");

			string msg;
			m_configStore = configStore;
			m_logicalName = logicalName;
			// The as cast yields null when the session is not a driver session, which is reported
			// as having no session.
			m_session = m_logicalName.Session as IIviDriverSession;
			if (m_session == null)
			{
				msg = string.Format(ResMgr.GetString("LogicalNameHasNoSession"), m_logicalName.Name);
				throw new IviInvalidItemException(msg);
			}
			
			IviSoftwareModule softMod = m_session.SoftwareModule;
			if (softMod == null)
			{
				msg = string.Format(ResMgr.GetString("SessionHasNoSoftwareModule"), m_logicalName.Name);
				throw new IviInvalidItemException(msg);
			}

			string prefix = softMod.Prefix;
			if ((prefix == null)||(prefix == String.Empty))
			{
				msg = string.Format(ResMgr.GetString("SoftwareModuleHasNoPrefix"), softMod.Name, m_logicalName.Name);
				throw new IviInvalidItemException(msg);
			}
	
			m_prefixTextBox.Text = prefix;
			m_hardwareAsset = null;
			m_editingExistingLogicalName = true;
			m_logicalNameTextBox.Text = m_logicalName.Name;
			m_logicalNameDescriptionTextBox.Text = m_logicalName.Description;

			CopyIviDriverSessionValuesToControls();
		}

		/// <summary>
		/// Copies the edited values into the held objects and returns them through the ref
		/// parameters. It does not validate the name itself.
		/// </summary>
		[CLSCompliant(false)]
		public void Accept(ref IviLogicalName logicalName, ref IIviDriverSession session)
		{
			if (m_configStore == null)
				throw new InvalidOperationException("Internal Error: Must call Setup() first");
			
			string ln = m_logicalNameTextBox.Text;
			// Both the logical name and the session are renamed together, and only when the text
			// differs from the current name.
			if (ln != m_logicalName.Name)
			{
				m_logicalName.Name = ln;
				m_session.Name = ln;
			}

			string desc = m_logicalNameDescriptionTextBox.Text;
			m_logicalName.Description = desc;
			m_session.Description = desc;

			CopyControlValuesToIviDriverSession();

			logicalName = m_logicalName;
			session = m_session;
		}

		/// <summary>
		/// Returns false when the name is empty or already used by another session or logical name.
		/// The message shown by the error provider is empty on success, which clears any earlier
		/// error icon.
		/// </summary>
		public bool Validate(bool displayValidationFailures)
		{
			if (m_configStore == null)
				throw new InvalidOperationException("Internal Error: Must call Setup() first");

			string errorMessage = "";
			string logicalName = m_logicalNameTextBox.Text;
			
			bool validationResult = true;

			// Make sure the logical name is not empty.
			if (logicalName.Length == 0)
			{
				validationResult = false;
				errorMessage = ResMgr.GetString("SessionEditor_NameEmpty");
			}

			// Make sure the name does not exist.
			else if (NameExists(logicalName))
			{
				// An existing name passes only when editing and it is the entry's current name,
				// e.g. editing "DMM1" and leaving it as "DMM1".
				if (!m_editingExistingLogicalName || (m_logicalName.Name != logicalName))
				{
					validationResult = false;
					errorMessage = String.Format(ResMgr.GetString("SessionEditor_NameExists"), logicalName);
				}
			}

			m_errorProvider.SetError(m_logicalNameTextBox, errorMessage);
			m_errorProvider.SetIconAlignment(m_logicalNameTextBox, ErrorIconAlignment.MiddleLeft);

			return validationResult;
		}

		/// <summary>
		/// Looks the name up as a session first, then as a logical name. A lookup that throws
		/// counts as not found, so any exception from the store reads as the name being free.
		/// </summary>
		private bool NameExists(string name)
		{
			try
			{
				IviSession testSession = (IviSession) m_configStore.Sessions[name];
				return true;
			}
			catch
			{
			}

			try
			{
				IviLogicalName testLogicalName = (IviLogicalName) m_configStore.LogicalNames[name];
				return true;
			}
			catch
			{
			}

			return false;
		}

		/// <summary>
		/// Tries the base name, then base plus " #1", " #2" and so on, until NameExists reports no
		/// session or logical name with that name.
		/// </summary>
		private string GenerateUniqueLogicalName(IviConfigStore configStore, string defaultBase)
		{
			string currentGeneratedName = defaultBase;
			int pass = 1;
			while (NameExists(currentGeneratedName))
			{
				currentGeneratedName = defaultBase + " #" + pass;
				pass++;
			}

			return currentGeneratedName;
		}

		/// <summary>
		/// New-session defaults: reset, ID query, cache and range check on; interchange check,
		/// status query, coercion recording and simulation off; empty driver setup.
		/// </summary>
		private void SetControlDefaultValues()
		{
			m_resetCheckBox.Checked = true;
			m_idQueryCheckBox.Checked = true;		
			m_cacheCheckBox.Checked = true;
			m_interchangeCheckCheckBox.Checked = false;
			m_queryInstrStatusCheckBox.Checked = false;
			m_rangeCheckCheckBox.Checked = true;
			m_recordCoercionsCheckBox.Checked = false;
			m_simulateCheckBox.Checked = false;
			m_driverSetupTextBox.Text = string.Empty;
		}

		/// <summary>
		/// Most options are read from session properties. ID query and reset are read through
		/// IviCSessionDriverTypeManager, which needs the session as an IviSession.
		/// </summary>
		private void CopyIviDriverSessionValuesToControls()
		{
			m_driverSetupTextBox.Text = m_session.DriverSetup;
			m_cacheCheckBox.Checked = m_session.Cache;
			m_interchangeCheckCheckBox.Checked = m_session.InterchangeCheck;
			m_queryInstrStatusCheckBox.Checked = m_session.QueryInstrStatus;
			m_rangeCheckCheckBox.Checked = m_session.RangeCheck;
			m_recordCoercionsCheckBox.Checked = m_session.RecordCoercions;
			m_simulateCheckBox.Checked = m_session.Simulate;

			bool useIdQuery = IviCSessionDriverTypeManager.GetIdQueryDataComponentValue((IviSession) m_session);
			m_idQueryCheckBox.Checked = useIdQuery;

			bool useReset = IviCSessionDriverTypeManager.GetResetDataComponentValue((IviSession) m_session);
			m_resetCheckBox.Checked = useReset;
		}

		/// <summary>
		/// The reverse of CopyIviDriverSessionValuesToControls, writing the same options back to
		/// the same places, including ID query and reset through IviCSessionDriverTypeManager.
		/// </summary>
		private void CopyControlValuesToIviDriverSession()
		{
			m_session.DriverSetup = m_driverSetupTextBox.Text;
			m_session.Cache = m_cacheCheckBox.Checked;
			m_session.InterchangeCheck = m_interchangeCheckCheckBox.Checked;
			m_session.QueryInstrStatus = m_queryInstrStatusCheckBox.Checked;
			m_session.RangeCheck = m_rangeCheckCheckBox.Checked;
			m_session.RecordCoercions = m_recordCoercionsCheckBox.Checked;
			m_session.Simulate = m_simulateCheckBox.Checked;
			
			bool useIdQuery = m_idQueryCheckBox.Checked;
			IviCSessionDriverTypeManager.SetIdQueryDataComponentValue((IviSession) m_session, useIdQuery);
			
			bool useReset = m_resetCheckBox.Checked;
			IviCSessionDriverTypeManager.SetResetDataComponentValue((IviSession) m_session, useReset);
		}
	}
}
