/*
 * Shows help text for four driver types: the user picks a type with a radio button and the
 * matching RTF document, embedded in the executing assembly, appears in a read-only rich text box.
 * The constructor fetches the four resource streams into static fields shared by every instance,
 * then checks the first radio button. Checking a button raises its CheckedChanged handler, which
 * passes the matching SessionDriverType to SetRadioButton. SetRadioButton picks the stream,
 * rewinds it and loads it into the box.
 */
namespace Agilent.TMToolkit.VSWizards
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Text;
	using System.IO;
    using System.Reflection;
	using Agilent.TMFramework.InternalUtils;

	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class HelpOnDriverTypesDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// These streams are static and are not disposed here, so each later dialog reuses the same
        /// stream objects.
        /// </summary>
        static private Stream s_directIoStream = null;
        static private Stream s_vppStream = null;
        static private Stream s_iviCStream = null;
        static private Stream s_iviComStream = null;
        private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Label m_label;
		private System.Windows.Forms.RadioButton m_directIORadioButton;
		private System.Windows.Forms.RadioButton m_vppRadioButton;
		private System.Windows.Forms.RadioButton m_iviCRadioButton;
		private System.Windows.Forms.RadioButton m_iviComRadioButton;
		private System.Windows.Forms.RichTextBox m_richTextBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal HelpOnDriverTypesDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Only the first stream is tested, so if that resource comes back null, all four are
			// fetched again at the next construction.
			if (s_directIoStream == null)
			{
				Assembly assembly = Assembly.GetExecutingAssembly();

				s_directIoStream = assembly.GetManifestResourceStream("Agilent.TMToolkit.VSWizards.DirectIO.rtf");
				s_vppStream = assembly.GetManifestResourceStream("Agilent.TMToolkit.VSWizards.Vxipnp.rtf");
				s_iviCStream = assembly.GetManifestResourceStream("Agilent.TMToolkit.VSWizards.IviC.rtf");
				s_iviComStream = assembly.GetManifestResourceStream("Agilent.TMToolkit.VSWizards.IviCom.rtf");
			}

			// This must come after the streams are loaded, because checking the button raises its
			// handler, which reads them.
			m_directIORadioButton.Checked = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (HelpOnDriverTypesDialog));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_directIORadioButton = new System.Windows.Forms.RadioButton();
			this.m_label = new System.Windows.Forms.Label();
			this.m_vppRadioButton = new System.Windows.Forms.RadioButton();
			this.m_iviCRadioButton = new System.Windows.Forms.RadioButton();
			this.m_iviComRadioButton = new System.Windows.Forms.RadioButton();
			this.m_richTextBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = ((string) (resources.GetObject("m_okButton.AccessibleDescription")));
			this.m_okButton.AccessibleName = ((string) (resources.GetObject("m_okButton.AccessibleName")));
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("m_okButton.Anchor")));
			this.m_okButton.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("m_okButton.BackgroundImage")));
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_okButton.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("m_okButton.Dock")));
			this.m_okButton.Enabled = ((bool) (resources.GetObject("m_okButton.Enabled")));
			this.m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject("m_okButton.FlatStyle")));
			this.m_okButton.Font = ((System.Drawing.Font) (resources.GetObject("m_okButton.Font")));
			this.m_okButton.Image = ((System.Drawing.Image) (resources.GetObject("m_okButton.Image")));
			this.m_okButton.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_okButton.ImageAlign")));
			this.m_okButton.ImageIndex = ((int) (resources.GetObject("m_okButton.ImageIndex")));
			this.m_okButton.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("m_okButton.ImeMode")));
			this.m_okButton.Location = ((System.Drawing.Point) (resources.GetObject("m_okButton.Location")));
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("m_okButton.RightToLeft")));
			this.m_okButton.Size = ((System.Drawing.Size) (resources.GetObject("m_okButton.Size")));
			this.m_okButton.TabIndex = ((int) (resources.GetObject("m_okButton.TabIndex")));
			this.m_okButton.Text = resources.GetString("m_okButton.Text");
			this.m_okButton.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_okButton.TextAlign")));
			this.m_okButton.Visible = ((bool) (resources.GetObject("m_okButton.Visible")));
			this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
			// 
			// m_directIORadioButton
			// 
			this.m_directIORadioButton.AccessibleDescription = ((string) (resources.GetObject("m_directIORadioButton.AccessibleDescription")));
			this.m_directIORadioButton.AccessibleName = ((string) (resources.GetObject("m_directIORadioButton.AccessibleName")));
			this.m_directIORadioButton.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("m_directIORadioButton.Anchor")));
			this.m_directIORadioButton.Appearance = ((System.Windows.Forms.Appearance) (resources.GetObject("m_directIORadioButton.Appearance")));
			this.m_directIORadioButton.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("m_directIORadioButton.BackgroundImage")));
			this.m_directIORadioButton.CheckAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_directIORadioButton.CheckAlign")));
			this.m_directIORadioButton.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("m_directIORadioButton.Dock")));
			this.m_directIORadioButton.Enabled = ((bool) (resources.GetObject("m_directIORadioButton.Enabled")));
			this.m_directIORadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject("m_directIORadioButton.FlatStyle")));
			this.m_directIORadioButton.Font = ((System.Drawing.Font) (resources.GetObject("m_directIORadioButton.Font")));
			this.m_directIORadioButton.Image = ((System.Drawing.Image) (resources.GetObject("m_directIORadioButton.Image")));
			this.m_directIORadioButton.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_directIORadioButton.ImageAlign")));
			this.m_directIORadioButton.ImageIndex = ((int) (resources.GetObject("m_directIORadioButton.ImageIndex")));
			this.m_directIORadioButton.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("m_directIORadioButton.ImeMode")));
			this.m_directIORadioButton.Location = ((System.Drawing.Point) (resources.GetObject("m_directIORadioButton.Location")));
			this.m_directIORadioButton.Name = "m_directIORadioButton";
			this.m_directIORadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("m_directIORadioButton.RightToLeft")));
			this.m_directIORadioButton.Size = ((System.Drawing.Size) (resources.GetObject("m_directIORadioButton.Size")));
			this.m_directIORadioButton.TabIndex = ((int) (resources.GetObject("m_directIORadioButton.TabIndex")));
			this.m_directIORadioButton.Text = resources.GetString("m_directIORadioButton.Text");
			this.m_directIORadioButton.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_directIORadioButton.TextAlign")));
			this.m_directIORadioButton.Visible = ((bool) (resources.GetObject("m_directIORadioButton.Visible")));
			this.m_directIORadioButton.CheckedChanged += new System.EventHandler(this.m_directIORadioButton_CheckedChanged);
			// 
			// m_label
			// 
			this.m_label.AccessibleDescription = ((string) (resources.GetObject("m_label.AccessibleDescription")));
			this.m_label.AccessibleName = ((string) (resources.GetObject("m_label.AccessibleName")));
			this.m_label.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("m_label.Anchor")));
			this.m_label.AutoSize = ((bool) (resources.GetObject("m_label.AutoSize")));
			this.m_label.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("m_label.Dock")));
			this.m_label.Enabled = ((bool) (resources.GetObject("m_label.Enabled")));
			this.m_label.Font = ((System.Drawing.Font) (resources.GetObject("m_label.Font")));
			this.m_label.Image = ((System.Drawing.Image) (resources.GetObject("m_label.Image")));
			this.m_label.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_label.ImageAlign")));
			this.m_label.ImageIndex = ((int) (resources.GetObject("m_label.ImageIndex")));
			this.m_label.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("m_label.ImeMode")));
			this.m_label.Location = ((System.Drawing.Point) (resources.GetObject("m_label.Location")));
			this.m_label.Name = "m_label";
			this.m_label.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("m_label.RightToLeft")));
			this.m_label.Size = ((System.Drawing.Size) (resources.GetObject("m_label.Size")));
			this.m_label.TabIndex = ((int) (resources.GetObject("m_label.TabIndex")));
			this.m_label.Text = resources.GetString("m_label.Text");
			this.m_label.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_label.TextAlign")));
			this.m_label.Visible = ((bool) (resources.GetObject("m_label.Visible")));
			// 
			// m_vppRadioButton
			// 
			this.m_vppRadioButton.AccessibleDescription = ((string) (resources.GetObject("m_vppRadioButton.AccessibleDescription")));
			this.m_vppRadioButton.AccessibleName = ((string) (resources.GetObject("m_vppRadioButton.AccessibleName")));
			this.m_vppRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("m_vppRadioButton.Anchor")));
			this.m_vppRadioButton.Appearance = ((System.Windows.Forms.Appearance) (resources.GetObject("m_vppRadioButton.Appearance")));
			this.m_vppRadioButton.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("m_vppRadioButton.BackgroundImage")));
			this.m_vppRadioButton.CheckAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_vppRadioButton.CheckAlign")));
			this.m_vppRadioButton.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("m_vppRadioButton.Dock")));
			this.m_vppRadioButton.Enabled = ((bool) (resources.GetObject("m_vppRadioButton.Enabled")));
			this.m_vppRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject("m_vppRadioButton.FlatStyle")));
			this.m_vppRadioButton.Font = ((System.Drawing.Font) (resources.GetObject("m_vppRadioButton.Font")));
			this.m_vppRadioButton.Image = ((System.Drawing.Image) (resources.GetObject("m_vppRadioButton.Image")));
			this.m_vppRadioButton.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_vppRadioButton.ImageAlign")));
			this.m_vppRadioButton.ImageIndex = ((int) (resources.GetObject("m_vppRadioButton.ImageIndex")));
			this.m_vppRadioButton.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("m_vppRadioButton.ImeMode")));
			this.m_vppRadioButton.Location = ((System.Drawing.Point) (resources.GetObject("m_vppRadioButton.Location")));
			this.m_vppRadioButton.Name = "m_vppRadioButton";
			this.m_vppRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("m_vppRadioButton.RightToLeft")));
			this.m_vppRadioButton.Size = ((System.Drawing.Size) (resources.GetObject("m_vppRadioButton.Size")));
			this.m_vppRadioButton.TabIndex = ((int) (resources.GetObject("m_vppRadioButton.TabIndex")));
			this.m_vppRadioButton.Text = resources.GetString("m_vppRadioButton.Text");
			this.m_vppRadioButton.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_vppRadioButton.TextAlign")));
			this.m_vppRadioButton.Visible = ((bool) (resources.GetObject("m_vppRadioButton.Visible")));
			this.m_vppRadioButton.CheckedChanged += new System.EventHandler(this.m_vppRadioButton_CheckedChanged);
			// 
			// m_iviCRadioButton
			// 
			this.m_iviCRadioButton.AccessibleDescription = ((string) (resources.GetObject("m_iviCRadioButton.AccessibleDescription")));
			this.m_iviCRadioButton.AccessibleName = ((string) (resources.GetObject("m_iviCRadioButton.AccessibleName")));
			this.m_iviCRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("m_iviCRadioButton.Anchor")));
			this.m_iviCRadioButton.Appearance = ((System.Windows.Forms.Appearance) (resources.GetObject("m_iviCRadioButton.Appearance")));
			this.m_iviCRadioButton.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("m_iviCRadioButton.BackgroundImage")));
			this.m_iviCRadioButton.CheckAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_iviCRadioButton.CheckAlign")));
			this.m_iviCRadioButton.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("m_iviCRadioButton.Dock")));
			this.m_iviCRadioButton.Enabled = ((bool) (resources.GetObject("m_iviCRadioButton.Enabled")));
			this.m_iviCRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject("m_iviCRadioButton.FlatStyle")));
			this.m_iviCRadioButton.Font = ((System.Drawing.Font) (resources.GetObject("m_iviCRadioButton.Font")));
			this.m_iviCRadioButton.Image = ((System.Drawing.Image) (resources.GetObject("m_iviCRadioButton.Image")));
			this.m_iviCRadioButton.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_iviCRadioButton.ImageAlign")));
			this.m_iviCRadioButton.ImageIndex = ((int) (resources.GetObject("m_iviCRadioButton.ImageIndex")));
			this.m_iviCRadioButton.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("m_iviCRadioButton.ImeMode")));
			this.m_iviCRadioButton.Location = ((System.Drawing.Point) (resources.GetObject("m_iviCRadioButton.Location")));
			this.m_iviCRadioButton.Name = "m_iviCRadioButton";
			this.m_iviCRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("m_iviCRadioButton.RightToLeft")));
			this.m_iviCRadioButton.Size = ((System.Drawing.Size) (resources.GetObject("m_iviCRadioButton.Size")));
			this.m_iviCRadioButton.TabIndex = ((int) (resources.GetObject("m_iviCRadioButton.TabIndex")));
			this.m_iviCRadioButton.Text = resources.GetString("m_iviCRadioButton.Text");
			this.m_iviCRadioButton.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_iviCRadioButton.TextAlign")));
			this.m_iviCRadioButton.Visible = ((bool) (resources.GetObject("m_iviCRadioButton.Visible")));
			this.m_iviCRadioButton.CheckedChanged += new System.EventHandler(this.m_iviCRadioButton_CheckedChanged);
			// 
			// m_iviComRadioButton
			// 
			this.m_iviComRadioButton.AccessibleDescription = ((string) (resources.GetObject("m_iviComRadioButton.AccessibleDescription")));
			this.m_iviComRadioButton.AccessibleName = ((string) (resources.GetObject("m_iviComRadioButton.AccessibleName")));
			this.m_iviComRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("m_iviComRadioButton.Anchor")));
			this.m_iviComRadioButton.Appearance = ((System.Windows.Forms.Appearance) (resources.GetObject("m_iviComRadioButton.Appearance")));
			this.m_iviComRadioButton.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("m_iviComRadioButton.BackgroundImage")));
			this.m_iviComRadioButton.CheckAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_iviComRadioButton.CheckAlign")));
			this.m_iviComRadioButton.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("m_iviComRadioButton.Dock")));
			this.m_iviComRadioButton.Enabled = ((bool) (resources.GetObject("m_iviComRadioButton.Enabled")));
			this.m_iviComRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle) (resources.GetObject("m_iviComRadioButton.FlatStyle")));
			this.m_iviComRadioButton.Font = ((System.Drawing.Font) (resources.GetObject("m_iviComRadioButton.Font")));
			this.m_iviComRadioButton.Image = ((System.Drawing.Image) (resources.GetObject("m_iviComRadioButton.Image")));
			this.m_iviComRadioButton.ImageAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_iviComRadioButton.ImageAlign")));
			this.m_iviComRadioButton.ImageIndex = ((int) (resources.GetObject("m_iviComRadioButton.ImageIndex")));
			this.m_iviComRadioButton.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("m_iviComRadioButton.ImeMode")));
			this.m_iviComRadioButton.Location = ((System.Drawing.Point) (resources.GetObject("m_iviComRadioButton.Location")));
			this.m_iviComRadioButton.Name = "m_iviComRadioButton";
			this.m_iviComRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("m_iviComRadioButton.RightToLeft")));
			this.m_iviComRadioButton.Size = ((System.Drawing.Size) (resources.GetObject("m_iviComRadioButton.Size")));
			this.m_iviComRadioButton.TabIndex = ((int) (resources.GetObject("m_iviComRadioButton.TabIndex")));
			this.m_iviComRadioButton.Text = resources.GetString("m_iviComRadioButton.Text");
			this.m_iviComRadioButton.TextAlign = ((System.Drawing.ContentAlignment) (resources.GetObject("m_iviComRadioButton.TextAlign")));
			this.m_iviComRadioButton.Visible = ((bool) (resources.GetObject("m_iviComRadioButton.Visible")));
			this.m_iviComRadioButton.CheckedChanged += new System.EventHandler(this.m_iviComRadioButton_CheckedChanged);
			// 
			// m_richTextBox
			// 
			this.m_richTextBox.AccessibleDescription = ((string) (resources.GetObject("m_richTextBox.AccessibleDescription")));
			this.m_richTextBox.AccessibleName = ((string) (resources.GetObject("m_richTextBox.AccessibleName")));
			this.m_richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("m_richTextBox.Anchor")));
			this.m_richTextBox.AutoSize = ((bool) (resources.GetObject("m_richTextBox.AutoSize")));
			this.m_richTextBox.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("m_richTextBox.BackgroundImage")));
			this.m_richTextBox.BulletIndent = ((int) (resources.GetObject("m_richTextBox.BulletIndent")));
			this.m_richTextBox.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("m_richTextBox.Dock")));
			this.m_richTextBox.Enabled = ((bool) (resources.GetObject("m_richTextBox.Enabled")));
			this.m_richTextBox.Font = ((System.Drawing.Font) (resources.GetObject("m_richTextBox.Font")));
			this.m_richTextBox.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("m_richTextBox.ImeMode")));
			this.m_richTextBox.Location = ((System.Drawing.Point) (resources.GetObject("m_richTextBox.Location")));
			this.m_richTextBox.MaxLength = ((int) (resources.GetObject("m_richTextBox.MaxLength")));
			this.m_richTextBox.Multiline = ((bool) (resources.GetObject("m_richTextBox.Multiline")));
			this.m_richTextBox.Name = "m_richTextBox";
			this.m_richTextBox.ReadOnly = true;
			this.m_richTextBox.RightMargin = ((int) (resources.GetObject("m_richTextBox.RightMargin")));
			this.m_richTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("m_richTextBox.RightToLeft")));
			this.m_richTextBox.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars) (resources.GetObject("m_richTextBox.ScrollBars")));
			this.m_richTextBox.Size = ((System.Drawing.Size) (resources.GetObject("m_richTextBox.Size")));
			this.m_richTextBox.TabIndex = ((int) (resources.GetObject("m_richTextBox.TabIndex")));
			this.m_richTextBox.Text = resources.GetString("m_richTextBox.Text");
			this.m_richTextBox.Visible = ((bool) (resources.GetObject("m_richTextBox.Visible")));
			this.m_richTextBox.WordWrap = ((bool) (resources.GetObject("m_richTextBox.WordWrap")));
			this.m_richTextBox.ZoomFactor = ((float) (resources.GetObject("m_richTextBox.ZoomFactor")));
			// 
			// HelpOnDriverTypesDialog
			// 
			this.AcceptButton = this.m_okButton;
			this.AccessibleDescription = ((string) (resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string) (resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size) (resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool) (resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size) (resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size) (resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_okButton;
			this.ClientSize = ((System.Drawing.Size) (resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_richTextBox,
																		  this.m_iviComRadioButton,
																		  this.m_iviCRadioButton,
																		  this.m_vppRadioButton,
																		  this.m_label,
																		  this.m_directIORadioButton,
																		  this.m_okButton});
			this.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("$this.Dock")));
			this.Enabled = ((bool) (resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font) (resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point) (resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size) (resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size) (resources.GetObject("$this.MinimumSize")));
			this.Name = "HelpOnDriverTypesDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition) (resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool) (resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
		#endregion

		private void m_directIORadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged also fires on the button being unchecked, and this test ignores that
			// event, so text loads once per selection.
			if (m_directIORadioButton.Checked)
			{
				SetRadioButton(SessionDriverType.DirectIO);
			}	
		}

		private void m_vppRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_vppRadioButton.Checked)
			{
				SetRadioButton(SessionDriverType.Vxipnp);
			}
		}

		private void m_iviCRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_iviCRadioButton.Checked)
			{
				SetRadioButton(SessionDriverType.IviC);
			}
		}

		private void m_iviComRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_iviComRadioButton.Checked)
			{
				SetRadioButton(SessionDriverType.IviCom);
			}
		}

		private void SetRadioButton(SessionDriverType type)
		{
			Stream stream = null;
			switch (type)
			{
				case SessionDriverType.DirectIO :
					stream = s_directIoStream;
					break;

				case SessionDriverType.Vxipnp :
					stream = s_vppStream;
					break;

				case SessionDriverType.IviC :
					stream = s_iviCStream;
					break;

				case SessionDriverType.IviCom :
					stream = s_iviComStream;
					break;

				default :
					throw new InvalidOperationException("Internal error - unknown SessionDriverType");
			}

			// If a resource is missing, its stream is null and the box keeps whatever text it
			// already showed.
			if (stream != null)
			{
				m_richTextBox.Clear();
				// A shared stream is left at its end by the previous load, so without this rewind
				// a second selection of the same type would load nothing.
				stream.Position = 0;
				m_richTextBox.LoadFile(stream, RichTextBoxStreamType.RichText);
			}
		}

		private void m_okButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
