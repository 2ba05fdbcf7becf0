/*
 * Shows a block of code in a read-only text box and, when the paste button is clicked, inserts it
 * at the text selection of the active Visual Studio document through EnvDTE, then reformats it.
 * Setup must be called first to supply the text, the DTE object and a language. The language is
 * used only by the help dialog opened from the link label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EnvDTE;

namespace Agilent.TMToolkit.VSWizards
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class PasteCodeDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_pasteButton;
		private System.Windows.Forms.TextBox m_textBox;
		private System.Windows.Forms.LinkLabel m_linkLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private DTE m_parentDTE;
		private string m_language;

		public PasteCodeDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PasteCodeDialog));
			this.m_pasteButton = new System.Windows.Forms.Button();
			this.m_textBox = new System.Windows.Forms.TextBox();
			this.m_linkLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// m_pasteButton
			// 
			this.m_pasteButton.AccessibleDescription = resources.GetString("m_pasteButton.AccessibleDescription");
			this.m_pasteButton.AccessibleName = resources.GetString("m_pasteButton.AccessibleName");
			this.m_pasteButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pasteButton.Anchor")));
			this.m_pasteButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pasteButton.BackgroundImage")));
			this.m_pasteButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pasteButton.Dock")));
			this.m_pasteButton.Enabled = ((bool)(resources.GetObject("m_pasteButton.Enabled")));
			this.m_pasteButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_pasteButton.FlatStyle")));
			this.m_pasteButton.Font = ((System.Drawing.Font)(resources.GetObject("m_pasteButton.Font")));
			this.m_pasteButton.Image = ((System.Drawing.Image)(resources.GetObject("m_pasteButton.Image")));
			this.m_pasteButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_pasteButton.ImageAlign")));
			this.m_pasteButton.ImageIndex = ((int)(resources.GetObject("m_pasteButton.ImageIndex")));
			this.m_pasteButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pasteButton.ImeMode")));
			this.m_pasteButton.Location = ((System.Drawing.Point)(resources.GetObject("m_pasteButton.Location")));
			this.m_pasteButton.Name = "m_pasteButton";
			this.m_pasteButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pasteButton.RightToLeft")));
			this.m_pasteButton.Size = ((System.Drawing.Size)(resources.GetObject("m_pasteButton.Size")));
			this.m_pasteButton.TabIndex = ((int)(resources.GetObject("m_pasteButton.TabIndex")));
			this.m_pasteButton.Text = resources.GetString("m_pasteButton.Text");
			this.m_pasteButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_pasteButton.TextAlign")));
			this.m_pasteButton.Visible = ((bool)(resources.GetObject("m_pasteButton.Visible")));
			this.m_pasteButton.Click += new System.EventHandler(this.m_pasteButton_Click);
			// 
			// m_textBox
			// 
			this.m_textBox.AccessibleDescription = resources.GetString("m_textBox.AccessibleDescription");
			this.m_textBox.AccessibleName = resources.GetString("m_textBox.AccessibleName");
			this.m_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_textBox.Anchor")));
			this.m_textBox.AutoSize = ((bool)(resources.GetObject("m_textBox.AutoSize")));
			this.m_textBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_textBox.BackgroundImage")));
			this.m_textBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_textBox.Dock")));
			this.m_textBox.Enabled = ((bool)(resources.GetObject("m_textBox.Enabled")));
			this.m_textBox.Font = ((System.Drawing.Font)(resources.GetObject("m_textBox.Font")));
			this.m_textBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_textBox.ImeMode")));
			this.m_textBox.Location = ((System.Drawing.Point)(resources.GetObject("m_textBox.Location")));
			this.m_textBox.MaxLength = ((int)(resources.GetObject("m_textBox.MaxLength")));
			this.m_textBox.Multiline = ((bool)(resources.GetObject("m_textBox.Multiline")));
			this.m_textBox.Name = "m_textBox";
			this.m_textBox.PasswordChar = ((char)(resources.GetObject("m_textBox.PasswordChar")));
			this.m_textBox.ReadOnly = true;
			this.m_textBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_textBox.RightToLeft")));
			this.m_textBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_textBox.ScrollBars")));
			this.m_textBox.Size = ((System.Drawing.Size)(resources.GetObject("m_textBox.Size")));
			this.m_textBox.TabIndex = ((int)(resources.GetObject("m_textBox.TabIndex")));
			this.m_textBox.TabStop = false;
			this.m_textBox.Text = resources.GetString("m_textBox.Text");
			this.m_textBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_textBox.TextAlign")));
			this.m_textBox.Visible = ((bool)(resources.GetObject("m_textBox.Visible")));
			this.m_textBox.WordWrap = ((bool)(resources.GetObject("m_textBox.WordWrap")));
			// 
			// m_linkLabel
			// 
			this.m_linkLabel.AccessibleDescription = resources.GetString("m_linkLabel.AccessibleDescription");
			this.m_linkLabel.AccessibleName = resources.GetString("m_linkLabel.AccessibleName");
			this.m_linkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_linkLabel.Anchor")));
			this.m_linkLabel.AutoSize = ((bool)(resources.GetObject("m_linkLabel.AutoSize")));
			this.m_linkLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_linkLabel.Dock")));
			this.m_linkLabel.Enabled = ((bool)(resources.GetObject("m_linkLabel.Enabled")));
			this.m_linkLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_linkLabel.Font")));
			this.m_linkLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_linkLabel.Image")));
			this.m_linkLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_linkLabel.ImageAlign")));
			this.m_linkLabel.ImageIndex = ((int)(resources.GetObject("m_linkLabel.ImageIndex")));
			this.m_linkLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_linkLabel.ImeMode")));
			this.m_linkLabel.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("m_linkLabel.LinkArea")));
			this.m_linkLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_linkLabel.Location")));
			this.m_linkLabel.Name = "m_linkLabel";
			this.m_linkLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_linkLabel.RightToLeft")));
			this.m_linkLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_linkLabel.Size")));
			this.m_linkLabel.TabIndex = ((int)(resources.GetObject("m_linkLabel.TabIndex")));
			this.m_linkLabel.TabStop = true;
			this.m_linkLabel.Text = resources.GetString("m_linkLabel.Text");
			this.m_linkLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_linkLabel.TextAlign")));
			this.m_linkLabel.Visible = ((bool)(resources.GetObject("m_linkLabel.Visible")));
			this.m_linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_linkLabel_LinkClicked);
			// 
			// PasteCodeDialog
			// 
			this.AcceptButton = this.m_pasteButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_linkLabel,
																		  this.m_textBox,
																		  this.m_pasteButton});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "PasteCodeDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
		#endregion

		[System.CLSCompliant(false)]
		public void Setup(string pasteText, DTE dte, string language)
		{
			// An empty string is rejected with the same exception as null.
			if(pasteText == null || pasteText == String.Empty)
				throw new ArgumentNullException("pasteText");

			if(dte == null)
				throw new ArgumentNullException("dte");

			m_textBox.Text = pasteText;
			m_parentDTE = dte;
			m_language = language;
		}

		private void m_pasteButton_Click(object sender, System.EventArgs e)
		{
			Document activeDocument = m_parentDTE.ActiveDocument;

			if(activeDocument == null)
				return;

			object obj = activeDocument.Selection;
			if(obj == null)
				return;

			TextSelection selection = obj as TextSelection;

			if(selection == null)
				return;

			// Collapses doubled carriage returns, so "a\r\r\nb" becomes "a\r\nb".
			string CrToEol = m_textBox.Text.Replace("\r\r\n", "\r\n");

			try
			{
				selection.Insert(CrToEol, 16);
				selection.SmartFormat();
			}
			catch(Exception ex)
			{
				string title = ResMgr.GetString("PasteCodeFailed_Title");
				string message = ResMgr.GetString("PasteCodeFailed");
				string msg = String.Format(message, ex.Message.ToString());
				MessageBox.Show(this, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Closes whether the insert succeeded or failed. The early returns above leave the
				// dialog open.
				this.Close();
			}
		}

		private void m_linkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			HelpOnCodePasteDialog helpDialog = new HelpOnCodePasteDialog();
			helpDialog.Setup(m_language);
			helpDialog.TopMost = true;
			// Shown modeless and topmost so the help stays visible while this dialog remains
			// usable.
			helpDialog.Show();
		}
	}
}
