/*
 * Shows a small dialog with a label, a text box and OK and Cancel buttons, all laid out and
 * captioned from the form's localized resources; callers preset or read the typed text through
 * ResourceName.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMToolkit.Apps
{
	#region File Header
	// File:        ResourceDlg.cs
	// Purpose:     To provide code for an add resource dialog
	// Create Date: 04/06/2004
	//
	#endregion

	public class ResourceDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_resourceLabel;
		private System.Windows.Forms.TextBox m_resourceTextBox;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		
		private System.ComponentModel.Container components = null;

		public ResourceDlg()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so it overrides the icon loaded from resources.
			this.Icon = null;
		}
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

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResourceDlg));
			this.m_resourceLabel = new System.Windows.Forms.Label();
			this.m_resourceTextBox = new System.Windows.Forms.TextBox();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_resourceLabel
			// 
			this.m_resourceLabel.AccessibleDescription = ((string)(resources.GetObject("m_resourceLabel.AccessibleDescription")));
			this.m_resourceLabel.AccessibleName = ((string)(resources.GetObject("m_resourceLabel.AccessibleName")));
			this.m_resourceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_resourceLabel.Anchor")));
			this.m_resourceLabel.AutoSize = ((bool)(resources.GetObject("m_resourceLabel.AutoSize")));
			this.m_resourceLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_resourceLabel.Dock")));
			this.m_resourceLabel.Enabled = ((bool)(resources.GetObject("m_resourceLabel.Enabled")));
			this.m_resourceLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_resourceLabel.Font")));
			this.m_resourceLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_resourceLabel.Image")));
			this.m_resourceLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_resourceLabel.ImageAlign")));
			this.m_resourceLabel.ImageIndex = ((int)(resources.GetObject("m_resourceLabel.ImageIndex")));
			this.m_resourceLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_resourceLabel.ImeMode")));
			this.m_resourceLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_resourceLabel.Location")));
			this.m_resourceLabel.Name = "m_resourceLabel";
			this.m_resourceLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_resourceLabel.RightToLeft")));
			this.m_resourceLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_resourceLabel.Size")));
			this.m_resourceLabel.TabIndex = ((int)(resources.GetObject("m_resourceLabel.TabIndex")));
			this.m_resourceLabel.Text = resources.GetString("m_resourceLabel.Text");
			this.m_resourceLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_resourceLabel.TextAlign")));
			this.m_resourceLabel.Visible = ((bool)(resources.GetObject("m_resourceLabel.Visible")));
			// 
			// m_resourceTextBox
			// 
			this.m_resourceTextBox.AccessibleDescription = ((string)(resources.GetObject("m_resourceTextBox.AccessibleDescription")));
			this.m_resourceTextBox.AccessibleName = ((string)(resources.GetObject("m_resourceTextBox.AccessibleName")));
			this.m_resourceTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_resourceTextBox.Anchor")));
			this.m_resourceTextBox.AutoSize = ((bool)(resources.GetObject("m_resourceTextBox.AutoSize")));
			this.m_resourceTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_resourceTextBox.BackgroundImage")));
			this.m_resourceTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_resourceTextBox.Dock")));
			this.m_resourceTextBox.Enabled = ((bool)(resources.GetObject("m_resourceTextBox.Enabled")));
			this.m_resourceTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_resourceTextBox.Font")));
			this.m_resourceTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_resourceTextBox.ImeMode")));
			this.m_resourceTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_resourceTextBox.Location")));
			this.m_resourceTextBox.MaxLength = ((int)(resources.GetObject("m_resourceTextBox.MaxLength")));
			this.m_resourceTextBox.Multiline = ((bool)(resources.GetObject("m_resourceTextBox.Multiline")));
			this.m_resourceTextBox.Name = "m_resourceTextBox";
			this.m_resourceTextBox.PasswordChar = ((char)(resources.GetObject("m_resourceTextBox.PasswordChar")));
			this.m_resourceTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_resourceTextBox.RightToLeft")));
			this.m_resourceTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_resourceTextBox.ScrollBars")));
			this.m_resourceTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_resourceTextBox.Size")));
			this.m_resourceTextBox.TabIndex = ((int)(resources.GetObject("m_resourceTextBox.TabIndex")));
			this.m_resourceTextBox.Text = resources.GetString("m_resourceTextBox.Text");
			this.m_resourceTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_resourceTextBox.TextAlign")));
			this.m_resourceTextBox.Visible = ((bool)(resources.GetObject("m_resourceTextBox.Visible")));
			this.m_resourceTextBox.WordWrap = ((bool)(resources.GetObject("m_resourceTextBox.WordWrap")));
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = ((string)(resources.GetObject("m_okButton.AccessibleDescription")));
			this.m_okButton.AccessibleName = ((string)(resources.GetObject("m_okButton.AccessibleName")));
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
			this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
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
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.AccessibleDescription = ((string)(resources.GetObject("m_cancelButton.AccessibleDescription")));
			this.m_cancelButton.AccessibleName = ((string)(resources.GetObject("m_cancelButton.AccessibleName")));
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
			// ResourceDlg
			// 
			this.AcceptButton = this.m_okButton;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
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
																																	this.m_resourceTextBox,
																																	this.m_resourceLabel});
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
			this.Name = "ResourceDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Passes straight through to the text box, untrimmed; Enter or OK closes with
		/// DialogResult.OK.
		/// </summary>
		public string ResourceName
		{
			get{return m_resourceTextBox.Text;}
			set{m_resourceTextBox.Text = value;}
		}
	}
}
