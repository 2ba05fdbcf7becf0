/*
 * Defines the wizard's start page. The page holds a picture box beside a white panel, and the
 * panel carries a background image, a title label and a read-only, borderless body text box.
 * InitializeComponent builds these controls and loads their layout, fonts, text and most other
 * settings from the class's resource file, so per-language resources can change them. The public
 * properties pass straight through to the child controls without keeping their own copies.
 * Designer attributes place them under the Wizard category in the property grid, and the title and
 * body text are marked localizable.
 */
namespace Agilent.TMFramework.InternalUtils.WinForms
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	

	/// <summary>
	/// Wizard start page.
	/// </summary>
	[ToolboxItem(false)]
	public class StartPage :
		WizardPage
	{
		/// <summary>
		/// Panel that displays a background image and that houses the
		/// title and body controls.
		/// </summary>
		private System.Windows.Forms.Panel	m_rightPanel;

		/// <summary>
		/// Body text displayed on this page.
		/// </summary>
		private System.Windows.Forms.TextBox	m_bodyTextBox;

		/// <summary>
		/// Title text displayed on this page.
		/// </summary>
		private System.Windows.Forms.Label	m_titleLabel;

		/// <summary>
		/// Contains image for this page
		/// </summary>
		private System.Windows.Forms.PictureBox m_pictureBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public StartPage()
		{
			// This must run before any property is used, because each property reaches into a
			// child control that stays null until it is created here.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
 			// Managed components are released only on an explicit Dispose call (disposing true);
 			// base.Dispose runs in both cases.
 			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StartPage));
			this.m_rightPanel = new System.Windows.Forms.Panel();
			this.m_bodyTextBox = new System.Windows.Forms.TextBox();
			this.m_titleLabel = new System.Windows.Forms.Label();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_rightPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_rightPanel
			// 
			this.m_rightPanel.AccessibleDescription = ((string)(resources.GetObject("m_rightPanel.AccessibleDescription")));
			this.m_rightPanel.AccessibleName = ((string)(resources.GetObject("m_rightPanel.AccessibleName")));
			this.m_rightPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_rightPanel.Anchor")));
			this.m_rightPanel.AutoScroll = ((bool)(resources.GetObject("m_rightPanel.AutoScroll")));
			this.m_rightPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_rightPanel.AutoScrollMargin")));
			this.m_rightPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_rightPanel.AutoScrollMinSize")));
			this.m_rightPanel.BackColor = System.Drawing.Color.White;
			this.m_rightPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_rightPanel.BackgroundImage")));
			this.m_rightPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.m_bodyTextBox,
																					   this.m_titleLabel});
			this.m_rightPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_rightPanel.Dock")));
			this.m_rightPanel.Enabled = ((bool)(resources.GetObject("m_rightPanel.Enabled")));
			this.m_rightPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_rightPanel.Font")));
			this.m_rightPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_rightPanel.ImeMode")));
			this.m_rightPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_rightPanel.Location")));
			this.m_rightPanel.Name = "m_rightPanel";
			this.m_rightPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_rightPanel.RightToLeft")));
			this.m_rightPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_rightPanel.Size")));
			this.m_rightPanel.TabIndex = ((int)(resources.GetObject("m_rightPanel.TabIndex")));
			this.m_rightPanel.Text = resources.GetString("m_rightPanel.Text");
			this.m_rightPanel.Visible = ((bool)(resources.GetObject("m_rightPanel.Visible")));
			// 
			// m_bodyTextBox
			// 
			this.m_bodyTextBox.AccessibleDescription = ((string)(resources.GetObject("m_bodyTextBox.AccessibleDescription")));
			this.m_bodyTextBox.AccessibleName = ((string)(resources.GetObject("m_bodyTextBox.AccessibleName")));
			this.m_bodyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_bodyTextBox.Anchor")));
			this.m_bodyTextBox.AutoSize = ((bool)(resources.GetObject("m_bodyTextBox.AutoSize")));
			this.m_bodyTextBox.BackColor = System.Drawing.Color.White;
			this.m_bodyTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_bodyTextBox.BackgroundImage")));
			this.m_bodyTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_bodyTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_bodyTextBox.Dock")));
			this.m_bodyTextBox.Enabled = ((bool)(resources.GetObject("m_bodyTextBox.Enabled")));
			this.m_bodyTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_bodyTextBox.Font")));
			this.m_bodyTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_bodyTextBox.ImeMode")));
			this.m_bodyTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_bodyTextBox.Location")));
			this.m_bodyTextBox.MaxLength = ((int)(resources.GetObject("m_bodyTextBox.MaxLength")));
			this.m_bodyTextBox.Multiline = ((bool)(resources.GetObject("m_bodyTextBox.Multiline")));
			this.m_bodyTextBox.Name = "m_bodyTextBox";
			this.m_bodyTextBox.PasswordChar = ((char)(resources.GetObject("m_bodyTextBox.PasswordChar")));
			this.m_bodyTextBox.ReadOnly = true;
			this.m_bodyTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_bodyTextBox.RightToLeft")));
			this.m_bodyTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_bodyTextBox.ScrollBars")));
			this.m_bodyTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_bodyTextBox.Size")));
			this.m_bodyTextBox.TabIndex = ((int)(resources.GetObject("m_bodyTextBox.TabIndex")));
			this.m_bodyTextBox.TabStop = false;
			this.m_bodyTextBox.Text = resources.GetString("m_bodyTextBox.Text");
			this.m_bodyTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_bodyTextBox.TextAlign")));
			this.m_bodyTextBox.Visible = ((bool)(resources.GetObject("m_bodyTextBox.Visible")));
			this.m_bodyTextBox.WordWrap = ((bool)(resources.GetObject("m_bodyTextBox.WordWrap")));
			// 
			// m_titleLabel
			// 
			this.m_titleLabel.AccessibleDescription = ((string)(resources.GetObject("m_titleLabel.AccessibleDescription")));
			this.m_titleLabel.AccessibleName = ((string)(resources.GetObject("m_titleLabel.AccessibleName")));
			this.m_titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_titleLabel.Anchor")));
			this.m_titleLabel.AutoSize = ((bool)(resources.GetObject("m_titleLabel.AutoSize")));
			this.m_titleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_titleLabel.Dock")));
			this.m_titleLabel.Enabled = ((bool)(resources.GetObject("m_titleLabel.Enabled")));
			this.m_titleLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_titleLabel.Font")));
			this.m_titleLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_titleLabel.Image")));
			this.m_titleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.ImageAlign")));
			this.m_titleLabel.ImageIndex = ((int)(resources.GetObject("m_titleLabel.ImageIndex")));
			this.m_titleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_titleLabel.ImeMode")));
			this.m_titleLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_titleLabel.Location")));
			this.m_titleLabel.Name = "m_titleLabel";
			this.m_titleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_titleLabel.RightToLeft")));
			this.m_titleLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_titleLabel.Size")));
			this.m_titleLabel.TabIndex = ((int)(resources.GetObject("m_titleLabel.TabIndex")));
			this.m_titleLabel.Text = resources.GetString("m_titleLabel.Text");
			this.m_titleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.TextAlign")));
			this.m_titleLabel.Visible = ((bool)(resources.GetObject("m_titleLabel.Visible")));
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.AccessibleDescription = ((string)(resources.GetObject("m_pictureBox.AccessibleDescription")));
			this.m_pictureBox.AccessibleName = ((string)(resources.GetObject("m_pictureBox.AccessibleName")));
			this.m_pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pictureBox.Anchor")));
			this.m_pictureBox.BackColor = System.Drawing.Color.Navy;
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
			// StartPage
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_pictureBox,
																		  this.m_rightPanel});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "StartPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.m_rightPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Title on this page.
		/// </summary>
		[Category("Wizard")]
		[Description("The text that appears at the top of the page.")]
		[Localizable(true)]
		public string TitleText
		{
			get
			{
				return m_titleLabel.Text;
			}

			set
			{
				m_titleLabel.Text = value;
			}
		}

		/// <summary>
		/// Body text on this page.
		/// </summary>
		[Category("Wizard")]
		[Description("The body text that appears in the middle of the page.")]
		[Localizable(true)]
		public string[] BodyText
		{
			get
			{
				// This maps to TextBox.Lines, so each array element shows as one line; setting
				// {"Welcome", "Click Next"} gives a two-line body.
				return m_bodyTextBox.Lines;
			}

			set
			{
				m_bodyTextBox.Lines = value;
			}
		}

		/// <summary>
		/// Image contained in page
		/// </summary>
		[Category("Wizard")]
		[Description("The image to put in the picture box that appears on the left side of the page.")]
		public Image Image
		{
			get
			{
				return m_pictureBox.Image;
			}
			set
			{
				m_pictureBox.Image = value;
			}
		}

		/// <summary>
		/// Property: ImageSizeMode
		/// </summary>
		[Category("Wizard")]
		[Description("Controls how the picture box that appears on the left side of the page controls image placement and sizing.")]
		public PictureBoxSizeMode ImageSizeMode
		{
			get
			{
				return m_pictureBox.SizeMode;
			}
			set
			{
				m_pictureBox.SizeMode = value;
			}
		}

		/// <summary>
		/// Property: ImageBackColor
		/// </summary>
		[Category("Wizard")]
		[Description("The background color for the picture box that appears on the left side of the page.")]
		public Color ImageBackColor
		{
			get
			{
				return m_pictureBox.BackColor;
			}

			set
			{
				m_pictureBox.BackColor = value;
			}
		}
	}
}
