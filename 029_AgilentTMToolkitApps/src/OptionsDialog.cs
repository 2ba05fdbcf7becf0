/*
 * Modal dialog for choosing between the master configuration file and an alternate file, writing
 * the choice back into the options object it was given. The constructor copies the options into
 * the radio buttons and text box. Checking or unchecking the alternate radio button enables or
 * disables the path box and browse button. OK checks that the alternate file exists, then writes
 * both values into the options and saves them; Cancel closes through the form's CancelButton.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Agilent.TMToolkit.Apps
{
	/// <summary>
	/// Summary description for OptionsDialog.
	/// </summary>
	internal class OptionsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox m_defConfigGroupBox;
		private System.Windows.Forms.RadioButton m_defConfigMasterRadioButton;
		private System.Windows.Forms.RadioButton m_defConfigAltRadioButton;
		private System.Windows.Forms.TextBox m_altConfigTextBox;
		private System.Windows.Forms.Button m_browseButton;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		/// <summary>
		/// Shared with the caller: OK writes straight into this object, so the caller sees the
		/// changes even without reading this dialog's properties.
		/// </summary>
		InstrumentExplorerOptions m_options;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public OptionsDialog(InstrumentExplorerOptions options)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_options = options;
			if (options.UseAlternateConfigFile)
			{
				m_defConfigMasterRadioButton.Checked = false;
				m_defConfigAltRadioButton.Checked = true;
				// The stored path is shown in both branches, so switching to the alternate option
				// later brings back the last path.
				m_altConfigTextBox.Text = options.AltertnateConfigFileName;
			}
			else
			{
				m_defConfigMasterRadioButton.Checked = true;
				m_defConfigAltRadioButton.Checked = false;
				m_altConfigTextBox.Text = options.AltertnateConfigFileName;
				// Disabled explicitly so the controls start in the state the CheckedChanged
				// handler keeps afterwards.
				m_altConfigTextBox.Enabled = false;
				m_browseButton.Enabled = false;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OptionsDialog));
			this.m_defConfigGroupBox = new System.Windows.Forms.GroupBox();
			this.m_browseButton = new System.Windows.Forms.Button();
			this.m_altConfigTextBox = new System.Windows.Forms.TextBox();
			this.m_defConfigAltRadioButton = new System.Windows.Forms.RadioButton();
			this.m_defConfigMasterRadioButton = new System.Windows.Forms.RadioButton();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_defConfigGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_defConfigGroupBox
			// 
			this.m_defConfigGroupBox.AccessibleDescription = resources.GetString("m_defConfigGroupBox.AccessibleDescription");
			this.m_defConfigGroupBox.AccessibleName = resources.GetString("m_defConfigGroupBox.AccessibleName");
			this.m_defConfigGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_defConfigGroupBox.Anchor")));
			this.m_defConfigGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_defConfigGroupBox.BackgroundImage")));
			this.m_defConfigGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                               this.m_browseButton,
                                                                                               this.m_altConfigTextBox,
                                                                                               this.m_defConfigAltRadioButton,
                                                                                               this.m_defConfigMasterRadioButton});
			this.m_defConfigGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_defConfigGroupBox.Dock")));
			this.m_defConfigGroupBox.Enabled = ((bool)(resources.GetObject("m_defConfigGroupBox.Enabled")));
			this.m_defConfigGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_defConfigGroupBox.Font")));
			this.m_defConfigGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_defConfigGroupBox.ImeMode")));
			this.m_defConfigGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_defConfigGroupBox.Location")));
			this.m_defConfigGroupBox.Name = "m_defConfigGroupBox";
			this.m_defConfigGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_defConfigGroupBox.RightToLeft")));
			this.m_defConfigGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_defConfigGroupBox.Size")));
			this.m_defConfigGroupBox.TabIndex = ((int)(resources.GetObject("m_defConfigGroupBox.TabIndex")));
			this.m_defConfigGroupBox.TabStop = false;
			this.m_defConfigGroupBox.Text = resources.GetString("m_defConfigGroupBox.Text");
			this.m_defConfigGroupBox.Visible = ((bool)(resources.GetObject("m_defConfigGroupBox.Visible")));
			// 
			// m_browseButton
			// 
			this.m_browseButton.AccessibleDescription = resources.GetString("m_browseButton.AccessibleDescription");
			this.m_browseButton.AccessibleName = resources.GetString("m_browseButton.AccessibleName");
			this.m_browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_browseButton.Anchor")));
			this.m_browseButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_browseButton.BackgroundImage")));
			this.m_browseButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_browseButton.Dock")));
			this.m_browseButton.Enabled = ((bool)(resources.GetObject("m_browseButton.Enabled")));
			this.m_browseButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_browseButton.FlatStyle")));
			this.m_browseButton.Font = ((System.Drawing.Font)(resources.GetObject("m_browseButton.Font")));
			this.m_browseButton.Image = ((System.Drawing.Image)(resources.GetObject("m_browseButton.Image")));
			this.m_browseButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_browseButton.ImageAlign")));
			this.m_browseButton.ImageIndex = ((int)(resources.GetObject("m_browseButton.ImageIndex")));
			this.m_browseButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_browseButton.ImeMode")));
			this.m_browseButton.Location = ((System.Drawing.Point)(resources.GetObject("m_browseButton.Location")));
			this.m_browseButton.Name = "m_browseButton";
			this.m_browseButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_browseButton.RightToLeft")));
			this.m_browseButton.Size = ((System.Drawing.Size)(resources.GetObject("m_browseButton.Size")));
			this.m_browseButton.TabIndex = ((int)(resources.GetObject("m_browseButton.TabIndex")));
			this.m_browseButton.Text = resources.GetString("m_browseButton.Text");
			this.m_browseButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_browseButton.TextAlign")));
			this.m_browseButton.Visible = ((bool)(resources.GetObject("m_browseButton.Visible")));
			this.m_browseButton.Click += new System.EventHandler(this.m_browseButton_Click);
			// 
			// m_altConfigTextBox
			// 
			this.m_altConfigTextBox.AccessibleDescription = resources.GetString("m_altConfigTextBox.AccessibleDescription");
			this.m_altConfigTextBox.AccessibleName = resources.GetString("m_altConfigTextBox.AccessibleName");
			this.m_altConfigTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_altConfigTextBox.Anchor")));
			this.m_altConfigTextBox.AutoSize = ((bool)(resources.GetObject("m_altConfigTextBox.AutoSize")));
			this.m_altConfigTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_altConfigTextBox.BackgroundImage")));
			this.m_altConfigTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_altConfigTextBox.Dock")));
			this.m_altConfigTextBox.Enabled = ((bool)(resources.GetObject("m_altConfigTextBox.Enabled")));
			this.m_altConfigTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_altConfigTextBox.Font")));
			this.m_altConfigTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_altConfigTextBox.ImeMode")));
			this.m_altConfigTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_altConfigTextBox.Location")));
			this.m_altConfigTextBox.MaxLength = ((int)(resources.GetObject("m_altConfigTextBox.MaxLength")));
			this.m_altConfigTextBox.Multiline = ((bool)(resources.GetObject("m_altConfigTextBox.Multiline")));
			this.m_altConfigTextBox.Name = "m_altConfigTextBox";
			this.m_altConfigTextBox.PasswordChar = ((char)(resources.GetObject("m_altConfigTextBox.PasswordChar")));
			this.m_altConfigTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_altConfigTextBox.RightToLeft")));
			this.m_altConfigTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_altConfigTextBox.ScrollBars")));
			this.m_altConfigTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_altConfigTextBox.Size")));
			this.m_altConfigTextBox.TabIndex = ((int)(resources.GetObject("m_altConfigTextBox.TabIndex")));
			this.m_altConfigTextBox.Text = resources.GetString("m_altConfigTextBox.Text");
			this.m_altConfigTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_altConfigTextBox.TextAlign")));
			this.m_altConfigTextBox.Visible = ((bool)(resources.GetObject("m_altConfigTextBox.Visible")));
			this.m_altConfigTextBox.WordWrap = ((bool)(resources.GetObject("m_altConfigTextBox.WordWrap")));
			// 
			// m_defConfigAltRadioButton
			// 
			this.m_defConfigAltRadioButton.AccessibleDescription = resources.GetString("m_defConfigAltRadioButton.AccessibleDescription");
			this.m_defConfigAltRadioButton.AccessibleName = resources.GetString("m_defConfigAltRadioButton.AccessibleName");
			this.m_defConfigAltRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_defConfigAltRadioButton.Anchor")));
			this.m_defConfigAltRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_defConfigAltRadioButton.Appearance")));
			this.m_defConfigAltRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_defConfigAltRadioButton.BackgroundImage")));
			this.m_defConfigAltRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_defConfigAltRadioButton.CheckAlign")));
			this.m_defConfigAltRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_defConfigAltRadioButton.Dock")));
			this.m_defConfigAltRadioButton.Enabled = ((bool)(resources.GetObject("m_defConfigAltRadioButton.Enabled")));
			this.m_defConfigAltRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_defConfigAltRadioButton.FlatStyle")));
			this.m_defConfigAltRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("m_defConfigAltRadioButton.Font")));
			this.m_defConfigAltRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_defConfigAltRadioButton.Image")));
			this.m_defConfigAltRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_defConfigAltRadioButton.ImageAlign")));
			this.m_defConfigAltRadioButton.ImageIndex = ((int)(resources.GetObject("m_defConfigAltRadioButton.ImageIndex")));
			this.m_defConfigAltRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_defConfigAltRadioButton.ImeMode")));
			this.m_defConfigAltRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_defConfigAltRadioButton.Location")));
			this.m_defConfigAltRadioButton.Name = "m_defConfigAltRadioButton";
			this.m_defConfigAltRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_defConfigAltRadioButton.RightToLeft")));
			this.m_defConfigAltRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_defConfigAltRadioButton.Size")));
			this.m_defConfigAltRadioButton.TabIndex = ((int)(resources.GetObject("m_defConfigAltRadioButton.TabIndex")));
			this.m_defConfigAltRadioButton.Text = resources.GetString("m_defConfigAltRadioButton.Text");
			this.m_defConfigAltRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_defConfigAltRadioButton.TextAlign")));
			this.m_defConfigAltRadioButton.Visible = ((bool)(resources.GetObject("m_defConfigAltRadioButton.Visible")));
			this.m_defConfigAltRadioButton.CheckedChanged += new System.EventHandler(this.m_defConfigAltRadioButton_CheckedChanged);
			// 
			// m_defConfigMasterRadioButton
			// 
			this.m_defConfigMasterRadioButton.AccessibleDescription = resources.GetString("m_defConfigMasterRadioButton.AccessibleDescription");
			this.m_defConfigMasterRadioButton.AccessibleName = resources.GetString("m_defConfigMasterRadioButton.AccessibleName");
			this.m_defConfigMasterRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_defConfigMasterRadioButton.Anchor")));
			this.m_defConfigMasterRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_defConfigMasterRadioButton.Appearance")));
			this.m_defConfigMasterRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_defConfigMasterRadioButton.BackgroundImage")));
			this.m_defConfigMasterRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_defConfigMasterRadioButton.CheckAlign")));
			this.m_defConfigMasterRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_defConfigMasterRadioButton.Dock")));
			this.m_defConfigMasterRadioButton.Enabled = ((bool)(resources.GetObject("m_defConfigMasterRadioButton.Enabled")));
			this.m_defConfigMasterRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_defConfigMasterRadioButton.FlatStyle")));
			this.m_defConfigMasterRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("m_defConfigMasterRadioButton.Font")));
			this.m_defConfigMasterRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_defConfigMasterRadioButton.Image")));
			this.m_defConfigMasterRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_defConfigMasterRadioButton.ImageAlign")));
			this.m_defConfigMasterRadioButton.ImageIndex = ((int)(resources.GetObject("m_defConfigMasterRadioButton.ImageIndex")));
			this.m_defConfigMasterRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_defConfigMasterRadioButton.ImeMode")));
			this.m_defConfigMasterRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_defConfigMasterRadioButton.Location")));
			this.m_defConfigMasterRadioButton.Name = "m_defConfigMasterRadioButton";
			this.m_defConfigMasterRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_defConfigMasterRadioButton.RightToLeft")));
			this.m_defConfigMasterRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_defConfigMasterRadioButton.Size")));
			this.m_defConfigMasterRadioButton.TabIndex = ((int)(resources.GetObject("m_defConfigMasterRadioButton.TabIndex")));
			this.m_defConfigMasterRadioButton.Text = resources.GetString("m_defConfigMasterRadioButton.Text");
			this.m_defConfigMasterRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_defConfigMasterRadioButton.TextAlign")));
			this.m_defConfigMasterRadioButton.Visible = ((bool)(resources.GetObject("m_defConfigMasterRadioButton.Visible")));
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
			this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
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
			// OptionsDialog
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.m_cancelButton,
                                                                          this.m_okButton,
                                                                          this.m_defConfigGroupBox});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "OptionsDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.m_defConfigGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public bool AltConfigSelected
		{
			get { return m_defConfigAltRadioButton.Checked ; }
		}
		
		/// <summary>
		/// Returns the text box contents even when the master option is selected.
		/// </summary>
		public string ConfigFileName
		{
			get { return m_altConfigTextBox.Text; }
		}

		private void m_defConfigAltRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// This handler is wired only to the alternate radio button, so the sender is always
			// that button.
			RadioButton rb = sender as RadioButton;
			m_altConfigTextBox.Enabled = rb.Checked;
			m_browseButton.Enabled = rb.Checked;
		}

		private void m_browseButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog odlg = new OpenFileDialog();
			try
			{
				string fString = ResMgr.GetString("OpenFileDlg_FilterText");
				odlg.Filter = string.Format(fString, "(*.xml)|*.xml","(*.bak)|*.bak","(*.*)|*.*");
				odlg.Title = ResMgr.GetString("SelectConfigFileDlg_Title");
				odlg.DefaultExt = "xml";
				odlg.Multiselect = false;
				if ( odlg.ShowDialog (this) == DialogResult.OK)
				{
					m_altConfigTextBox.Text = odlg.FileName;
				}
			}
			finally
			{
				// Disposed in finally so the file picker is released even if showing it throws.
				odlg.Dispose();
			}
		}

		private void m_okButton_Click(object sender, System.EventArgs e)
		{
			string file = m_altConfigTextBox.Text;
			// The existence check runs only in alternate mode, so in master mode an empty or
			// missing path is still stored.
			if (m_defConfigAltRadioButton.Checked && !File.Exists(file))
			{
				string msg = string.Format( ResMgr.GetString("IeOptionsDlg_FileMustExist"), file);
				string title = ResMgr.GetString("IeOptionsDlg_FileMustExist_Title");
				MessageBox.Show(this,msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Returning without setting DialogResult keeps the dialog open so the user can
				// correct the path.
				return;
			}
			m_options.UseAlternateConfigFile = m_defConfigAltRadioButton.Checked;
			m_options.AltertnateConfigFileName = file;
			try
			{
				m_options.Save();
			}
			catch (Exception ex)
			{
				string msg = ResMgr.GetString("IeOptionsDlg_SaveError");
				msg += "\n\n" + ex.Message;
				MessageBox.Show(this, msg, this.Text, MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			// Reached even when saving failed, so the dialog closes with OK while the options
			// object already holds the new values.
			this.DialogResult = DialogResult.OK;
		}
	}
}
