/*
 * Shows read-only rich-text help about pasting generated code, choosing one of two RTF documents
 * embedded in the assembly. The constructor loads both resource streams into static fields that
 * all instances share. Setup must then be called with a language identifier to pick and load the
 * matching document into the text box. The close button closes the form and also serves as both
 * the Accept and the Cancel button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;
using System.Runtime.InteropServices;




namespace Agilent.TMToolkit.VSWizards
{
	/// <summary>
	/// Summary description for HelpOnCodePasteDialog.
	/// </summary>
	[ComVisible(false)] // hidden to clients because getting the ArgumentException doesn't work
	public class HelpOnCodePasteDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_closeButton;
		private System.Windows.Forms.RichTextBox m_richTextBox;

		/// <summary>
		/// These streams are shared by every dialog and kept open; each Setup rewinds the chosen
		/// one before reading it again.
		/// </summary>
		private static System.IO.Stream   s_vbStream = null;
		private static System.IO.Stream   s_csStream = null;

		private System.ComponentModel.Container components = null;

		//-----------------------------------------------------------------------------
		// constructor / destructor
		//-----------------------------------------------------------------------------
		public HelpOnCodePasteDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// load the resources for the file to be displayed
			if (s_vbStream == null)
			{
				// Runs only while s_vbStream is null, so normally both streams are fetched once;
				// if the VB resource is missing, the next construction tries again.
				Assembly assy = System.Reflection.Assembly.GetExecutingAssembly();
				s_vbStream  = assy.GetManifestResourceStream("Agilent.TMToolkit.VSWizards.PasteCodeVB.rtf");
				s_csStream  = assy.GetManifestResourceStream("Agilent.TMToolkit.VSWizards.PasteCodeCS.rtf");
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		public void Setup(string language)
		{
			// The first and third identifiers select the VB document and the second selects the C#
			// one. Any other value throws InvalidOperationException before the text box is
			// touched.
			Stream docStream = null;

			// set up rich text box for language choose
			if (language == "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}") 
			{
				docStream = s_vbStream;
			}
			else if (language == "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}") 
			{
				docStream = s_csStream;
			}
			else if (language == "{B5E9BD32-6D3E-4B5D-925E-8A43B79820B4}") 
			{
				docStream = s_vbStream;
			}
			else
			{
				throw new System.InvalidOperationException("Internal error - unsupported CodeModelLanguageConstants");
			}

			// A null stream, from a resource that was not found, leaves the box's current text in
			// place.
			if (null != docStream)
			{
				this.m_richTextBox.Clear();
                // Rewinding is needed because an earlier Setup on this shared stream may have left
                // its position at the end.
                docStream.Position = 0;
				this.m_richTextBox.LoadFile(docStream, RichTextBoxStreamType.RichText);				
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HelpOnCodePasteDialog));
			this.m_richTextBox = new System.Windows.Forms.RichTextBox();
			this.m_closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_richTextBox
			// 
			this.m_richTextBox.AccessibleDescription = ((string)(resources.GetObject("m_richTextBox.AccessibleDescription")));
			this.m_richTextBox.AccessibleName = ((string)(resources.GetObject("m_richTextBox.AccessibleName")));
			this.m_richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_richTextBox.Anchor")));
			this.m_richTextBox.AutoSize = ((bool)(resources.GetObject("m_richTextBox.AutoSize")));
			this.m_richTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_richTextBox.BackgroundImage")));
			this.m_richTextBox.BulletIndent = ((int)(resources.GetObject("m_richTextBox.BulletIndent")));
			this.m_richTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_richTextBox.Dock")));
			this.m_richTextBox.Enabled = ((bool)(resources.GetObject("m_richTextBox.Enabled")));
			this.m_richTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_richTextBox.Font")));
			this.m_richTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_richTextBox.ImeMode")));
			this.m_richTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_richTextBox.Location")));
			this.m_richTextBox.MaxLength = ((int)(resources.GetObject("m_richTextBox.MaxLength")));
			this.m_richTextBox.Multiline = ((bool)(resources.GetObject("m_richTextBox.Multiline")));
			this.m_richTextBox.Name = "m_richTextBox";
			this.m_richTextBox.ReadOnly = true;
			this.m_richTextBox.RightMargin = ((int)(resources.GetObject("m_richTextBox.RightMargin")));
			this.m_richTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_richTextBox.RightToLeft")));
			this.m_richTextBox.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("m_richTextBox.ScrollBars")));
			this.m_richTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_richTextBox.Size")));
			this.m_richTextBox.TabIndex = ((int)(resources.GetObject("m_richTextBox.TabIndex")));
			this.m_richTextBox.Text = resources.GetString("m_richTextBox.Text");
			this.m_richTextBox.Visible = ((bool)(resources.GetObject("m_richTextBox.Visible")));
			this.m_richTextBox.WordWrap = ((bool)(resources.GetObject("m_richTextBox.WordWrap")));
			this.m_richTextBox.ZoomFactor = ((float)(resources.GetObject("m_richTextBox.ZoomFactor")));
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
			// HelpOnCodePasteDialog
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
																		  this.m_closeButton,
																		  this.m_richTextBox});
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
			this.Name = "HelpOnCodePasteDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
		#endregion



		private void m_closeButton_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is already Cancel, so a modal caller sees Cancel after
			// this close.
			this.Close();
		}
	}
}
