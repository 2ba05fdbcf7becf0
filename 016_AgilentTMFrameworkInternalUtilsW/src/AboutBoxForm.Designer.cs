using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
	public class AboutBoxForm : System.Windows.Forms.Form
	{
	

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.Button m_closeButton;
		private System.Windows.Forms.Label m_modulesLabel;
		private System.Windows.Forms.Label m_versionLabel;
		private System.Windows.Forms.Button m_versionInfoButton;
		private System.Windows.Forms.Label m_versionHdrLabel;
		private System.Windows.Forms.PictureBox m_pictureBox;
		private Agilent.TMFramework.InternalUtils.WinForms.ModuleVersionInfo m_moduleVersionInfo;

		private bool m_versionInfoDisplayed = false;
		private int m_minHeightVersionInfoClosed;
		private int m_minHeightVersionInfoOpened;
		private int m_lastVersionInfoOpenedHeight = -1;
		private int m_lastVersionInfoClosedHeight = -1;
		private System.Windows.Forms.Label m_aboutTextLabel;

		#region Constructors

		public AboutBoxForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Get the version of the executing assembly
			System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
			System.Reflection.AssemblyName name = asm.GetName();
			System.Version ver = name.Version;

			// Display the version string
			m_versionLabel.Text = ver.ToString();

			// Compute how tall the dialog is with all version info closed (leaving out version data).
			m_minHeightVersionInfoClosed = 
				System.Windows.Forms.SystemInformation.FrameBorderSize.Height
				+ System.Windows.Forms.SystemInformation.CaptionHeight
				+ m_versionInfoButton.Bottom
				+ 16;//for padding
      
			m_minHeightVersionInfoOpened = 
				m_versionInfoButton.Bottom
				+ 230;
     
			this.MaximumSize = new Size(System.Windows.Forms.SystemInformation.MaxWindowTrackSize.Width, m_minHeightVersionInfoClosed);

			// Fix it at closed at startup
			this.Size = new Size(this.Width, m_minHeightVersionInfoClosed);
		}
		#endregion

		#region Cleanup
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutBoxForm));
			this.m_closeButton = new System.Windows.Forms.Button();
			this.m_moduleVersionInfo = new Agilent.TMFramework.InternalUtils.WinForms.ModuleVersionInfo();
			this.m_modulesLabel = new System.Windows.Forms.Label();
			this.m_versionLabel = new System.Windows.Forms.Label();
			this.m_versionHdrLabel = new System.Windows.Forms.Label();
			this.m_versionInfoButton = new System.Windows.Forms.Button();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_aboutTextLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_closeButton
			// 
			this.m_closeButton.AccessibleDescription = ((string)(resources.GetObject("m_closeButton.AccessibleDescription")));
			this.m_closeButton.AccessibleName = ((string)(resources.GetObject("m_closeButton.AccessibleName")));
			this.m_closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_closeButton.Anchor")));
			this.m_closeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_closeButton.BackgroundImage")));
			this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_closeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_closeButton.Dock")));
			this.m_closeButton.Enabled = ((bool)(resources.GetObject("m_closeButton.Enabled")));
			this.m_closeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_closeButton.FlatStyle")));
			this.m_closeButton.Font = ((System.Drawing.Font)(resources.GetObject("m_closeButton.Font")));
			this.m_closeButton.Image = ((System.Drawing.Image)(resources.GetObject("m_closeButton.Image")));
			this.m_closeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_closeButton.ImageAlign")));
			this.m_closeButton.ImageIndex = ((int)(resources.GetObject("m_closeButton.ImageIndex")));
			this.m_closeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_closeButton.ImeMode")));
			this.m_closeButton.Location = ((System.Drawing.Point)(resources.GetObject("m_closeButton.Location")));
			this.m_closeButton.Name = "m_closeButton";
			this.m_closeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_closeButton.RightToLeft")));
			this.m_closeButton.Size = ((System.Drawing.Size)(resources.GetObject("m_closeButton.Size")));
			this.m_closeButton.TabIndex = ((int)(resources.GetObject("m_closeButton.TabIndex")));
			this.m_closeButton.Text = resources.GetString("m_closeButton.Text");
			this.m_closeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_closeButton.TextAlign")));
			this.m_closeButton.Visible = ((bool)(resources.GetObject("m_closeButton.Visible")));
			this.m_closeButton.Click += new System.EventHandler(this.m_closeButton_Click);
			// 
			// m_moduleVersionInfo
			// 
			this.m_moduleVersionInfo.AccessibleDescription = ((string)(resources.GetObject("m_moduleVersionInfo.AccessibleDescription")));
			this.m_moduleVersionInfo.AccessibleName = ((string)(resources.GetObject("m_moduleVersionInfo.AccessibleName")));
			this.m_moduleVersionInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_moduleVersionInfo.Anchor")));
			this.m_moduleVersionInfo.AutoScroll = ((bool)(resources.GetObject("m_moduleVersionInfo.AutoScroll")));
			this.m_moduleVersionInfo.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_moduleVersionInfo.AutoScrollMargin")));
			this.m_moduleVersionInfo.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_moduleVersionInfo.AutoScrollMinSize")));
			this.m_moduleVersionInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_moduleVersionInfo.BackgroundImage")));
			this.m_moduleVersionInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_moduleVersionInfo.Dock")));
			this.m_moduleVersionInfo.Enabled = ((bool)(resources.GetObject("m_moduleVersionInfo.Enabled")));
			this.m_moduleVersionInfo.Font = ((System.Drawing.Font)(resources.GetObject("m_moduleVersionInfo.Font")));
			this.m_moduleVersionInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_moduleVersionInfo.ImeMode")));
			this.m_moduleVersionInfo.Location = ((System.Drawing.Point)(resources.GetObject("m_moduleVersionInfo.Location")));
			this.m_moduleVersionInfo.ModulePrefix = "Agilent.TMFramework";
			this.m_moduleVersionInfo.Name = "m_moduleVersionInfo";
			this.m_moduleVersionInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_moduleVersionInfo.RightToLeft")));
			this.m_moduleVersionInfo.Size = ((System.Drawing.Size)(resources.GetObject("m_moduleVersionInfo.Size")));
			this.m_moduleVersionInfo.TabIndex = ((int)(resources.GetObject("m_moduleVersionInfo.TabIndex")));
			this.m_moduleVersionInfo.Visible = ((bool)(resources.GetObject("m_moduleVersionInfo.Visible")));
			// 
			// m_modulesLabel
			// 
			this.m_modulesLabel.AccessibleDescription = ((string)(resources.GetObject("m_modulesLabel.AccessibleDescription")));
			this.m_modulesLabel.AccessibleName = ((string)(resources.GetObject("m_modulesLabel.AccessibleName")));
			this.m_modulesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_modulesLabel.Anchor")));
			this.m_modulesLabel.AutoSize = ((bool)(resources.GetObject("m_modulesLabel.AutoSize")));
			this.m_modulesLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_modulesLabel.Dock")));
			this.m_modulesLabel.Enabled = ((bool)(resources.GetObject("m_modulesLabel.Enabled")));
			this.m_modulesLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_modulesLabel.Font")));
			this.m_modulesLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_modulesLabel.Image")));
			this.m_modulesLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_modulesLabel.ImageAlign")));
			this.m_modulesLabel.ImageIndex = ((int)(resources.GetObject("m_modulesLabel.ImageIndex")));
			this.m_modulesLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_modulesLabel.ImeMode")));
			this.m_modulesLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_modulesLabel.Location")));
			this.m_modulesLabel.Name = "m_modulesLabel";
			this.m_modulesLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_modulesLabel.RightToLeft")));
			this.m_modulesLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_modulesLabel.Size")));
			this.m_modulesLabel.TabIndex = ((int)(resources.GetObject("m_modulesLabel.TabIndex")));
			this.m_modulesLabel.Text = resources.GetString("m_modulesLabel.Text");
			this.m_modulesLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_modulesLabel.TextAlign")));
			this.m_modulesLabel.Visible = ((bool)(resources.GetObject("m_modulesLabel.Visible")));
			// 
			// m_versionLabel
			// 
			this.m_versionLabel.AccessibleDescription = ((string)(resources.GetObject("m_versionLabel.AccessibleDescription")));
			this.m_versionLabel.AccessibleName = ((string)(resources.GetObject("m_versionLabel.AccessibleName")));
			this.m_versionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_versionLabel.Anchor")));
			this.m_versionLabel.AutoSize = ((bool)(resources.GetObject("m_versionLabel.AutoSize")));
			this.m_versionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_versionLabel.Dock")));
			this.m_versionLabel.Enabled = ((bool)(resources.GetObject("m_versionLabel.Enabled")));
			this.m_versionLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_versionLabel.Font")));
			this.m_versionLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_versionLabel.Image")));
			this.m_versionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_versionLabel.ImageAlign")));
			this.m_versionLabel.ImageIndex = ((int)(resources.GetObject("m_versionLabel.ImageIndex")));
			this.m_versionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_versionLabel.ImeMode")));
			this.m_versionLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_versionLabel.Location")));
			this.m_versionLabel.Name = "m_versionLabel";
			this.m_versionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_versionLabel.RightToLeft")));
			this.m_versionLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_versionLabel.Size")));
			this.m_versionLabel.TabIndex = ((int)(resources.GetObject("m_versionLabel.TabIndex")));
			this.m_versionLabel.Text = resources.GetString("m_versionLabel.Text");
			this.m_versionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_versionLabel.TextAlign")));
			this.m_versionLabel.Visible = ((bool)(resources.GetObject("m_versionLabel.Visible")));
			// 
			// m_versionHdrLabel
			// 
			this.m_versionHdrLabel.AccessibleDescription = ((string)(resources.GetObject("m_versionHdrLabel.AccessibleDescription")));
			this.m_versionHdrLabel.AccessibleName = ((string)(resources.GetObject("m_versionHdrLabel.AccessibleName")));
			this.m_versionHdrLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_versionHdrLabel.Anchor")));
			this.m_versionHdrLabel.AutoSize = ((bool)(resources.GetObject("m_versionHdrLabel.AutoSize")));
			this.m_versionHdrLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_versionHdrLabel.Dock")));
			this.m_versionHdrLabel.Enabled = ((bool)(resources.GetObject("m_versionHdrLabel.Enabled")));
			this.m_versionHdrLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_versionHdrLabel.Font")));
			this.m_versionHdrLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_versionHdrLabel.Image")));
			this.m_versionHdrLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_versionHdrLabel.ImageAlign")));
			this.m_versionHdrLabel.ImageIndex = ((int)(resources.GetObject("m_versionHdrLabel.ImageIndex")));
			this.m_versionHdrLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_versionHdrLabel.ImeMode")));
			this.m_versionHdrLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_versionHdrLabel.Location")));
			this.m_versionHdrLabel.Name = "m_versionHdrLabel";
			this.m_versionHdrLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_versionHdrLabel.RightToLeft")));
			this.m_versionHdrLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_versionHdrLabel.Size")));
			this.m_versionHdrLabel.TabIndex = ((int)(resources.GetObject("m_versionHdrLabel.TabIndex")));
			this.m_versionHdrLabel.Text = resources.GetString("m_versionHdrLabel.Text");
			this.m_versionHdrLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_versionHdrLabel.TextAlign")));
			this.m_versionHdrLabel.Visible = ((bool)(resources.GetObject("m_versionHdrLabel.Visible")));
			// 
			// m_versionInfoButton
			// 
			this.m_versionInfoButton.AccessibleDescription = ((string)(resources.GetObject("m_versionInfoButton.AccessibleDescription")));
			this.m_versionInfoButton.AccessibleName = ((string)(resources.GetObject("m_versionInfoButton.AccessibleName")));
			this.m_versionInfoButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_versionInfoButton.Anchor")));
			this.m_versionInfoButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_versionInfoButton.BackgroundImage")));
			this.m_versionInfoButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_versionInfoButton.Dock")));
			this.m_versionInfoButton.Enabled = ((bool)(resources.GetObject("m_versionInfoButton.Enabled")));
			this.m_versionInfoButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_versionInfoButton.FlatStyle")));
			this.m_versionInfoButton.Font = ((System.Drawing.Font)(resources.GetObject("m_versionInfoButton.Font")));
			this.m_versionInfoButton.Image = ((System.Drawing.Image)(resources.GetObject("m_versionInfoButton.Image")));
			this.m_versionInfoButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_versionInfoButton.ImageAlign")));
			this.m_versionInfoButton.ImageIndex = ((int)(resources.GetObject("m_versionInfoButton.ImageIndex")));
			this.m_versionInfoButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_versionInfoButton.ImeMode")));
			this.m_versionInfoButton.Location = ((System.Drawing.Point)(resources.GetObject("m_versionInfoButton.Location")));
			this.m_versionInfoButton.Name = "m_versionInfoButton";
			this.m_versionInfoButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_versionInfoButton.RightToLeft")));
			this.m_versionInfoButton.Size = ((System.Drawing.Size)(resources.GetObject("m_versionInfoButton.Size")));
			this.m_versionInfoButton.TabIndex = ((int)(resources.GetObject("m_versionInfoButton.TabIndex")));
			this.m_versionInfoButton.Text = resources.GetString("m_versionInfoButton.Text");
			this.m_versionInfoButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_versionInfoButton.TextAlign")));
			this.m_versionInfoButton.Visible = ((bool)(resources.GetObject("m_versionInfoButton.Visible")));
			this.m_versionInfoButton.Click += new System.EventHandler(this.m_versionInfoButton_Click);
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.AccessibleDescription = ((string)(resources.GetObject("m_pictureBox.AccessibleDescription")));
			this.m_pictureBox.AccessibleName = ((string)(resources.GetObject("m_pictureBox.AccessibleName")));
			this.m_pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pictureBox.Anchor")));
			this.m_pictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pictureBox.BackgroundImage")));
			this.m_pictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pictureBox.Dock")));
			this.m_pictureBox.Enabled = ((bool)(resources.GetObject("m_pictureBox.Enabled")));
			this.m_pictureBox.Font = ((System.Drawing.Font)(resources.GetObject("m_pictureBox.Font")));
			this.m_pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBox.Image")));
			this.m_pictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pictureBox.ImeMode")));
			this.m_pictureBox.Location = ((System.Drawing.Point)(resources.GetObject("m_pictureBox.Location")));
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pictureBox.RightToLeft")));
			this.m_pictureBox.Size = ((System.Drawing.Size)(resources.GetObject("m_pictureBox.Size")));
			this.m_pictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_pictureBox.SizeMode")));
			this.m_pictureBox.TabIndex = ((int)(resources.GetObject("m_pictureBox.TabIndex")));
			this.m_pictureBox.TabStop = false;
			this.m_pictureBox.Text = resources.GetString("m_pictureBox.Text");
			this.m_pictureBox.Visible = ((bool)(resources.GetObject("m_pictureBox.Visible")));
			// 
			// m_aboutTextLabel
			// 
			this.m_aboutTextLabel.AccessibleDescription = ((string)(resources.GetObject("m_aboutTextLabel.AccessibleDescription")));
			this.m_aboutTextLabel.AccessibleName = ((string)(resources.GetObject("m_aboutTextLabel.AccessibleName")));
			this.m_aboutTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_aboutTextLabel.Anchor")));
			this.m_aboutTextLabel.AutoSize = ((bool)(resources.GetObject("m_aboutTextLabel.AutoSize")));
			this.m_aboutTextLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_aboutTextLabel.Dock")));
			this.m_aboutTextLabel.Enabled = ((bool)(resources.GetObject("m_aboutTextLabel.Enabled")));
			this.m_aboutTextLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_aboutTextLabel.Font")));
			this.m_aboutTextLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_aboutTextLabel.Image")));
			this.m_aboutTextLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_aboutTextLabel.ImageAlign")));
			this.m_aboutTextLabel.ImageIndex = ((int)(resources.GetObject("m_aboutTextLabel.ImageIndex")));
			this.m_aboutTextLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_aboutTextLabel.ImeMode")));
			this.m_aboutTextLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_aboutTextLabel.Location")));
			this.m_aboutTextLabel.Name = "m_aboutTextLabel";
			this.m_aboutTextLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_aboutTextLabel.RightToLeft")));
			this.m_aboutTextLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_aboutTextLabel.Size")));
			this.m_aboutTextLabel.TabIndex = ((int)(resources.GetObject("m_aboutTextLabel.TabIndex")));
			this.m_aboutTextLabel.Text = resources.GetString("m_aboutTextLabel.Text");
			this.m_aboutTextLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_aboutTextLabel.TextAlign")));
			this.m_aboutTextLabel.Visible = ((bool)(resources.GetObject("m_aboutTextLabel.Visible")));
			// 
			// AboutBoxForm
			// 
			this.AcceptButton = this.m_closeButton;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_closeButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_aboutTextLabel,
																		  this.m_pictureBox,
																		  this.m_versionInfoButton,
																		  this.m_versionHdrLabel,
																		  this.m_versionLabel,
																		  this.m_modulesLabel,
																		  this.m_moduleVersionInfo,
																		  this.m_closeButton});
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
			this.Name = "AboutBoxForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
		#endregion

		#region Accessors


		public System.Windows.Forms.PictureBox PictureBox
		{
			get { return m_pictureBox; }
		}


		#endregion


		#region Member methods

		/// <summary>
		/// Accessor for the VersionInfo text
		/// </summary>
		public string VersionInfo 
		{
			get  { return m_versionLabel.Text; }
			set { m_versionLabel.Text = value ?? string.Empty; }
		}

		/// <summary>
		/// Accessor for the AboutText text
		/// </summary>
		public string AboutText 
		{
			get  { return m_aboutTextLabel.Text; }
			set { m_aboutTextLabel.Text = value ?? string.Empty; }
		}

		#endregion

		#region Event handlers

		private void m_closeButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void m_versionInfoButton_Click(object sender, System.EventArgs e)
		{
			if (m_versionInfoDisplayed)
			{
				// Capture the height of the dialog with the version info open
				m_lastVersionInfoOpenedHeight = Height;
				MinimumSize = new Size(MinimumSize.Width, m_minHeightVersionInfoClosed);

				Size =  new Size(Width, m_lastVersionInfoClosedHeight);
				this.MaximumSize = new Size(System.Windows.Forms.SystemInformation.MaxWindowTrackSize.Width, m_minHeightVersionInfoClosed);

				m_modulesLabel.Visible = false;
				m_moduleVersionInfo.Visible = false;

				m_versionInfoButton.Text = ResMgr.AboutBox_VerInfoOpened;
				m_versionInfoDisplayed = false;
			}
			else
			{
				// Capture the height of the dialog with the version info closed
				m_lastVersionInfoClosedHeight = Height;

				int newHeight = m_lastVersionInfoOpenedHeight;
				// If this is zero or less (or not large enough), use our 
				// sensible default.
            
				newHeight = Math.Max(newHeight, m_minHeightVersionInfoOpened);
				// Also -- if the form is already larger, well don't shrink it
				newHeight = Math.Max(newHeight, Height);

				this.MaximumSize = new Size(System.Windows.Forms.SystemInformation.MaxWindowTrackSize.Width, System.Windows.Forms.SystemInformation.MaxWindowTrackSize.Height);
				Size =  new Size(Width, newHeight);
				MinimumSize = new Size(MinimumSize.Width, m_minHeightVersionInfoOpened);

				Cursor c = this.Cursor;
				this.Cursor = Cursors.WaitCursor;
				try
				{        
					m_modulesLabel.Visible = true;
					m_moduleVersionInfo.Visible = true;
				}
				finally
				{
					this.Cursor = c;
				}

				m_versionInfoButton.Text = ResMgr.AboutBox_VerInfoClosed;
				m_versionInfoDisplayed = true;
			}
        
		}

		#endregion
	}
}
