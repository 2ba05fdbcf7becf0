/*
 * Builds a wizard page whose white top panel holds a header label, a sub-header label, a picture
 * box and a separator group box, with most layout and text read from the class's resource file.
 * The public properties read and write straight through to those child controls, so they only work
 * once the constructor has run InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
	/// <summary>
	/// ToolboxItem(false) keeps this page out of the designer toolbox.
	/// </summary>
	[ToolboxItem(false)]
	public class InteriorPage : WizardPage
	{
		#region non-integrated code

		#region Fields

		private System.Windows.Forms.Panel					m_topPanel;
		private System.Windows.Forms.GroupBox				m_separatorGroupBox;
		private System.Windows.Forms.Label					m_headerLabel;
		private System.Windows.Forms.Label					m_subHeaderLabel;
		private System.Windows.Forms.PictureBox				m_pictureBox;
		
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	
		public InteriorPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion
	
		#region Clean up any resources being used

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base call also disposes the child controls in Controls, including the top panel
			// and its children.
			base.Dispose( disposing );
		}

		#endregion
		
		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InteriorPage));
			this.m_topPanel = new System.Windows.Forms.Panel();
			this.m_subHeaderLabel = new System.Windows.Forms.Label();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_headerLabel = new System.Windows.Forms.Label();
			this.m_separatorGroupBox = new System.Windows.Forms.GroupBox();
			this.m_topPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_topPanel
			// 
			this.m_topPanel.AccessibleDescription = resources.GetString("m_topPanel.AccessibleDescription");
			this.m_topPanel.AccessibleName = resources.GetString("m_topPanel.AccessibleName");
			this.m_topPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_topPanel.Anchor")));
			this.m_topPanel.AutoScroll = ((bool)(resources.GetObject("m_topPanel.AutoScroll")));
			this.m_topPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_topPanel.AutoScrollMargin")));
			this.m_topPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_topPanel.AutoScrollMinSize")));
			this.m_topPanel.BackColor = System.Drawing.Color.White;
			this.m_topPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_topPanel.BackgroundImage")));
			this.m_topPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.m_subHeaderLabel,
																					  this.m_pictureBox,
																					  this.m_headerLabel,
																					  this.m_separatorGroupBox});
			this.m_topPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_topPanel.Dock")));
			this.m_topPanel.Enabled = ((bool)(resources.GetObject("m_topPanel.Enabled")));
			this.m_topPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_topPanel.Font")));
			this.m_topPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_topPanel.ImeMode")));
			this.m_topPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_topPanel.Location")));
			this.m_topPanel.Name = "m_topPanel";
			this.m_topPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_topPanel.RightToLeft")));
			this.m_topPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_topPanel.Size")));
			this.m_topPanel.TabIndex = ((int)(resources.GetObject("m_topPanel.TabIndex")));
			this.m_topPanel.Text = resources.GetString("m_topPanel.Text");
			this.m_topPanel.Visible = ((bool)(resources.GetObject("m_topPanel.Visible")));
			// 
			// m_subHeaderLabel
			// 
			this.m_subHeaderLabel.AccessibleDescription = resources.GetString("m_subHeaderLabel.AccessibleDescription");
			this.m_subHeaderLabel.AccessibleName = resources.GetString("m_subHeaderLabel.AccessibleName");
			this.m_subHeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_subHeaderLabel.Anchor")));
			this.m_subHeaderLabel.AutoSize = ((bool)(resources.GetObject("m_subHeaderLabel.AutoSize")));
			this.m_subHeaderLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_subHeaderLabel.Dock")));
			this.m_subHeaderLabel.Enabled = ((bool)(resources.GetObject("m_subHeaderLabel.Enabled")));
			this.m_subHeaderLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_subHeaderLabel.Font")));
			this.m_subHeaderLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_subHeaderLabel.Image")));
			this.m_subHeaderLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_subHeaderLabel.ImageAlign")));
			this.m_subHeaderLabel.ImageIndex = ((int)(resources.GetObject("m_subHeaderLabel.ImageIndex")));
			this.m_subHeaderLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_subHeaderLabel.ImeMode")));
			this.m_subHeaderLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_subHeaderLabel.Location")));
			this.m_subHeaderLabel.Name = "m_subHeaderLabel";
			this.m_subHeaderLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_subHeaderLabel.RightToLeft")));
			this.m_subHeaderLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_subHeaderLabel.Size")));
			this.m_subHeaderLabel.TabIndex = ((int)(resources.GetObject("m_subHeaderLabel.TabIndex")));
			this.m_subHeaderLabel.Text = resources.GetString("m_subHeaderLabel.Text");
			this.m_subHeaderLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_subHeaderLabel.TextAlign")));
			this.m_subHeaderLabel.Visible = ((bool)(resources.GetObject("m_subHeaderLabel.Visible")));
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.AccessibleDescription = resources.GetString("m_pictureBox.AccessibleDescription");
			this.m_pictureBox.AccessibleName = resources.GetString("m_pictureBox.AccessibleName");
			this.m_pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pictureBox.Anchor")));
			this.m_pictureBox.BackColor = System.Drawing.Color.White;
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
			// m_headerLabel
			// 
			this.m_headerLabel.AccessibleDescription = resources.GetString("m_headerLabel.AccessibleDescription");
			this.m_headerLabel.AccessibleName = resources.GetString("m_headerLabel.AccessibleName");
			this.m_headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_headerLabel.Anchor")));
			this.m_headerLabel.AutoSize = ((bool)(resources.GetObject("m_headerLabel.AutoSize")));
			this.m_headerLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_headerLabel.Dock")));
			this.m_headerLabel.Enabled = ((bool)(resources.GetObject("m_headerLabel.Enabled")));
			this.m_headerLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_headerLabel.Font")));
			this.m_headerLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_headerLabel.Image")));
			this.m_headerLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_headerLabel.ImageAlign")));
			this.m_headerLabel.ImageIndex = ((int)(resources.GetObject("m_headerLabel.ImageIndex")));
			this.m_headerLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_headerLabel.ImeMode")));
			this.m_headerLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_headerLabel.Location")));
			this.m_headerLabel.Name = "m_headerLabel";
			this.m_headerLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_headerLabel.RightToLeft")));
			this.m_headerLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_headerLabel.Size")));
			this.m_headerLabel.TabIndex = ((int)(resources.GetObject("m_headerLabel.TabIndex")));
			this.m_headerLabel.Text = resources.GetString("m_headerLabel.Text");
			this.m_headerLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_headerLabel.TextAlign")));
			this.m_headerLabel.Visible = ((bool)(resources.GetObject("m_headerLabel.Visible")));
			// 
			// m_separatorGroupBox
			// 
			this.m_separatorGroupBox.AccessibleDescription = resources.GetString("m_separatorGroupBox.AccessibleDescription");
			this.m_separatorGroupBox.AccessibleName = resources.GetString("m_separatorGroupBox.AccessibleName");
			this.m_separatorGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_separatorGroupBox.Anchor")));
			this.m_separatorGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_separatorGroupBox.BackgroundImage")));
			this.m_separatorGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_separatorGroupBox.Dock")));
			this.m_separatorGroupBox.Enabled = ((bool)(resources.GetObject("m_separatorGroupBox.Enabled")));
			this.m_separatorGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_separatorGroupBox.Font")));
			this.m_separatorGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_separatorGroupBox.ImeMode")));
			this.m_separatorGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_separatorGroupBox.Location")));
			this.m_separatorGroupBox.Name = "m_separatorGroupBox";
			this.m_separatorGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_separatorGroupBox.RightToLeft")));
			this.m_separatorGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_separatorGroupBox.Size")));
			this.m_separatorGroupBox.TabIndex = ((int)(resources.GetObject("m_separatorGroupBox.TabIndex")));
			this.m_separatorGroupBox.TabStop = false;
			this.m_separatorGroupBox.Text = resources.GetString("m_separatorGroupBox.Text");
			this.m_separatorGroupBox.Visible = ((bool)(resources.GetObject("m_separatorGroupBox.Visible")));
			// 
			// InteriorPage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_topPanel});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "InteriorPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.m_topPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Because HeaderText and SubHeaderText are Localizable, the designer stores their values
		/// in the resource file instead of in code.
		/// </summary>
		[Category("Wizard"), Description("Topmost one-line Verb what this page does"), Localizable(true)]
		public string HeaderText
		{
			get
			{
				return m_headerLabel.Text;
			}
			set
			{
				m_headerLabel.Text = value;
			}
		}

		[Category("Wizard"), Description("Two line description of what this page does"), Localizable(true)]
		public string SubHeaderText
		{
			get
			{
				return m_subHeaderLabel.Text;
			}
			set
			{
				m_subHeaderLabel.Text = value;
			}
		}

		[Category("Wizard"), Description("The image to put in the picture box that appears on the left side of the page.")]
		public System.Drawing.Image Image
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
		/// ImageSizeMode changes only how the picture box draws its Image; the box keeps its own
		/// size.
		/// </summary>
		[Category("Wizard"), Description("Controls how the picture box that appears on the left side of the page controls image placement and sizing.")]
		public System.Windows.Forms.PictureBoxSizeMode ImageSizeMode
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
		/// Only the picture box's color changes; the top panel stays white, as set in
		/// InitializeComponent.
		/// </summary>
		[Category("Wizard"), Description("The background color for the picture box that appears on the left side of the page.")]
		public System.Drawing.Color ImageBackColor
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
