/*
 * Presents a dialog that runs the tlbimp command-line tool to build a .NET wrapper DLL from a
 * chosen COM source file. On load it looks for the tool, trying a fixed path, two registry values,
 * the assembly directory and the application base in turn, and closes with Abort if none of them
 * exists. Entering a source enables the destination controls, and editing the destination enables
 * OK. OK writes the tool's output to a uniquely named DLL in the application base, then, on a zero
 * exit code, moves it over the destination and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Text;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// A Windows Dialog that invokes the tlbimp command-line utility to
	/// generate .NET wrappers for COM APIs.
	/// </summary>
	public class TlbImportDialog : System.Windows.Forms.Form
	{ 
		#region Fields
		private System.Windows.Forms.Label m_dllSourceLabel;
		private System.Windows.Forms.TextBox m_dllSourceTextBox;
		private System.Windows.Forms.Button m_browseSourceButton;
		private System.Windows.Forms.Label m_destinationLabel;
		private System.Windows.Forms.TextBox m_destinationTextBox;
		private System.Windows.Forms.Button m_destinationBrowse;
		private System.Windows.Forms.Button m_okayButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.OpenFileDialog openSourceFileDialog;
		private System.Windows.Forms.SaveFileDialog saveDestinationFileDialog;
		/// <summary>
		/// First candidate for the tool; TlbImportDialog_Load replaces it with the first existing
		/// path it finds, and m_okayButton_Click launches whatever value it holds then.
		/// </summary>
		private string m_tlbImpFileName = @"C:\Program Files\Microsoft Visual Studio .NET 2003\SDK\v1.1\bin\tlbimp.exe";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Subkey under HKEY_LOCAL_MACHINE whose SDK install-root values GetPathToTlbImp reads.
		/// </summary>
		private const string c_dotNetKey = @"SOFTWARE\Microsoft\.NETFramework";		

		// Constants from winbase.h
		private const int ERROR_FILE_NOT_FOUND = 2;
		/// <summary>
		/// Compared with Win32Exception.NativeErrorCode in m_okayButton_Click to choose the message
		/// shown when the tool cannot be started.
		/// </summary>
		private const int ERROR_ACCESS_DENIED = 5;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new TlbImportDialog.
		/// </summary>
		public TlbImportDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Constructors

		#region Event Handlers

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TlbImportDialog));
			this.m_dllSourceLabel = new System.Windows.Forms.Label();
			this.m_dllSourceTextBox = new System.Windows.Forms.TextBox();
			this.m_browseSourceButton = new System.Windows.Forms.Button();
			this.m_destinationLabel = new System.Windows.Forms.Label();
			this.m_destinationTextBox = new System.Windows.Forms.TextBox();
			this.m_destinationBrowse = new System.Windows.Forms.Button();
			this.m_okayButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.openSourceFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveDestinationFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// m_dllSourceLabel
			// 
			this.m_dllSourceLabel.AccessibleDescription = resources.GetString("m_dllSourceLabel.AccessibleDescription");
			this.m_dllSourceLabel.AccessibleName = resources.GetString("m_dllSourceLabel.AccessibleName");
			this.m_dllSourceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_dllSourceLabel.Anchor")));
			this.m_dllSourceLabel.AutoSize = ((bool)(resources.GetObject("m_dllSourceLabel.AutoSize")));
			this.m_dllSourceLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_dllSourceLabel.Dock")));
			this.m_dllSourceLabel.Enabled = ((bool)(resources.GetObject("m_dllSourceLabel.Enabled")));
			this.m_dllSourceLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_dllSourceLabel.Font")));
			this.m_dllSourceLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_dllSourceLabel.Image")));
			this.m_dllSourceLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_dllSourceLabel.ImageAlign")));
			this.m_dllSourceLabel.ImageIndex = ((int)(resources.GetObject("m_dllSourceLabel.ImageIndex")));
			this.m_dllSourceLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_dllSourceLabel.ImeMode")));
			this.m_dllSourceLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_dllSourceLabel.Location")));
			this.m_dllSourceLabel.Name = "m_dllSourceLabel";
			this.m_dllSourceLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_dllSourceLabel.RightToLeft")));
			this.m_dllSourceLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_dllSourceLabel.Size")));
			this.m_dllSourceLabel.TabIndex = ((int)(resources.GetObject("m_dllSourceLabel.TabIndex")));
			this.m_dllSourceLabel.Text = resources.GetString("m_dllSourceLabel.Text");
			this.m_dllSourceLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_dllSourceLabel.TextAlign")));
			this.m_dllSourceLabel.Visible = ((bool)(resources.GetObject("m_dllSourceLabel.Visible")));
			// 
			// m_dllSourceTextBox
			// 
			this.m_dllSourceTextBox.AccessibleDescription = resources.GetString("m_dllSourceTextBox.AccessibleDescription");
			this.m_dllSourceTextBox.AccessibleName = resources.GetString("m_dllSourceTextBox.AccessibleName");
			this.m_dllSourceTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_dllSourceTextBox.Anchor")));
			this.m_dllSourceTextBox.AutoSize = ((bool)(resources.GetObject("m_dllSourceTextBox.AutoSize")));
			this.m_dllSourceTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_dllSourceTextBox.BackgroundImage")));
			this.m_dllSourceTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_dllSourceTextBox.Dock")));
			this.m_dllSourceTextBox.Enabled = ((bool)(resources.GetObject("m_dllSourceTextBox.Enabled")));
			this.m_dllSourceTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_dllSourceTextBox.Font")));
			this.m_dllSourceTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_dllSourceTextBox.ImeMode")));
			this.m_dllSourceTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_dllSourceTextBox.Location")));
			this.m_dllSourceTextBox.MaxLength = ((int)(resources.GetObject("m_dllSourceTextBox.MaxLength")));
			this.m_dllSourceTextBox.Multiline = ((bool)(resources.GetObject("m_dllSourceTextBox.Multiline")));
			this.m_dllSourceTextBox.Name = "m_dllSourceTextBox";
			this.m_dllSourceTextBox.PasswordChar = ((char)(resources.GetObject("m_dllSourceTextBox.PasswordChar")));
			this.m_dllSourceTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_dllSourceTextBox.RightToLeft")));
			this.m_dllSourceTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_dllSourceTextBox.ScrollBars")));
			this.m_dllSourceTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_dllSourceTextBox.Size")));
			this.m_dllSourceTextBox.TabIndex = ((int)(resources.GetObject("m_dllSourceTextBox.TabIndex")));
			this.m_dllSourceTextBox.Text = resources.GetString("m_dllSourceTextBox.Text");
			this.m_dllSourceTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_dllSourceTextBox.TextAlign")));
			this.m_dllSourceTextBox.Visible = ((bool)(resources.GetObject("m_dllSourceTextBox.Visible")));
			this.m_dllSourceTextBox.WordWrap = ((bool)(resources.GetObject("m_dllSourceTextBox.WordWrap")));
			this.m_dllSourceTextBox.TextChanged += new System.EventHandler(this.m_dllSourceTextBox_TextChanged);
			// 
			// m_browseSourceButton
			// 
			this.m_browseSourceButton.AccessibleDescription = resources.GetString("m_browseSourceButton.AccessibleDescription");
			this.m_browseSourceButton.AccessibleName = resources.GetString("m_browseSourceButton.AccessibleName");
			this.m_browseSourceButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_browseSourceButton.Anchor")));
			this.m_browseSourceButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_browseSourceButton.BackgroundImage")));
			this.m_browseSourceButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_browseSourceButton.Dock")));
			this.m_browseSourceButton.Enabled = ((bool)(resources.GetObject("m_browseSourceButton.Enabled")));
			this.m_browseSourceButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_browseSourceButton.FlatStyle")));
			this.m_browseSourceButton.Font = ((System.Drawing.Font)(resources.GetObject("m_browseSourceButton.Font")));
			this.m_browseSourceButton.Image = ((System.Drawing.Image)(resources.GetObject("m_browseSourceButton.Image")));
			this.m_browseSourceButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_browseSourceButton.ImageAlign")));
			this.m_browseSourceButton.ImageIndex = ((int)(resources.GetObject("m_browseSourceButton.ImageIndex")));
			this.m_browseSourceButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_browseSourceButton.ImeMode")));
			this.m_browseSourceButton.Location = ((System.Drawing.Point)(resources.GetObject("m_browseSourceButton.Location")));
			this.m_browseSourceButton.Name = "m_browseSourceButton";
			this.m_browseSourceButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_browseSourceButton.RightToLeft")));
			this.m_browseSourceButton.Size = ((System.Drawing.Size)(resources.GetObject("m_browseSourceButton.Size")));
			this.m_browseSourceButton.TabIndex = ((int)(resources.GetObject("m_browseSourceButton.TabIndex")));
			this.m_browseSourceButton.Text = resources.GetString("m_browseSourceButton.Text");
			this.m_browseSourceButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_browseSourceButton.TextAlign")));
			this.m_browseSourceButton.Visible = ((bool)(resources.GetObject("m_browseSourceButton.Visible")));
			this.m_browseSourceButton.Click += new System.EventHandler(this.m_browseSourceButton_Click);
			// 
			// m_destinationLabel
			// 
			this.m_destinationLabel.AccessibleDescription = resources.GetString("m_destinationLabel.AccessibleDescription");
			this.m_destinationLabel.AccessibleName = resources.GetString("m_destinationLabel.AccessibleName");
			this.m_destinationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_destinationLabel.Anchor")));
			this.m_destinationLabel.AutoSize = ((bool)(resources.GetObject("m_destinationLabel.AutoSize")));
			this.m_destinationLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_destinationLabel.Dock")));
			this.m_destinationLabel.Enabled = ((bool)(resources.GetObject("m_destinationLabel.Enabled")));
			this.m_destinationLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_destinationLabel.Font")));
			this.m_destinationLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_destinationLabel.Image")));
			this.m_destinationLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_destinationLabel.ImageAlign")));
			this.m_destinationLabel.ImageIndex = ((int)(resources.GetObject("m_destinationLabel.ImageIndex")));
			this.m_destinationLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_destinationLabel.ImeMode")));
			this.m_destinationLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_destinationLabel.Location")));
			this.m_destinationLabel.Name = "m_destinationLabel";
			this.m_destinationLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_destinationLabel.RightToLeft")));
			this.m_destinationLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_destinationLabel.Size")));
			this.m_destinationLabel.TabIndex = ((int)(resources.GetObject("m_destinationLabel.TabIndex")));
			this.m_destinationLabel.Text = resources.GetString("m_destinationLabel.Text");
			this.m_destinationLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_destinationLabel.TextAlign")));
			this.m_destinationLabel.Visible = ((bool)(resources.GetObject("m_destinationLabel.Visible")));
			// 
			// m_destinationTextBox
			// 
			this.m_destinationTextBox.AccessibleDescription = resources.GetString("m_destinationTextBox.AccessibleDescription");
			this.m_destinationTextBox.AccessibleName = resources.GetString("m_destinationTextBox.AccessibleName");
			this.m_destinationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_destinationTextBox.Anchor")));
			this.m_destinationTextBox.AutoSize = ((bool)(resources.GetObject("m_destinationTextBox.AutoSize")));
			this.m_destinationTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_destinationTextBox.BackgroundImage")));
			this.m_destinationTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_destinationTextBox.Dock")));
			this.m_destinationTextBox.Enabled = ((bool)(resources.GetObject("m_destinationTextBox.Enabled")));
			this.m_destinationTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_destinationTextBox.Font")));
			this.m_destinationTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_destinationTextBox.ImeMode")));
			this.m_destinationTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_destinationTextBox.Location")));
			this.m_destinationTextBox.MaxLength = ((int)(resources.GetObject("m_destinationTextBox.MaxLength")));
			this.m_destinationTextBox.Multiline = ((bool)(resources.GetObject("m_destinationTextBox.Multiline")));
			this.m_destinationTextBox.Name = "m_destinationTextBox";
			this.m_destinationTextBox.PasswordChar = ((char)(resources.GetObject("m_destinationTextBox.PasswordChar")));
			this.m_destinationTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_destinationTextBox.RightToLeft")));
			this.m_destinationTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_destinationTextBox.ScrollBars")));
			this.m_destinationTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_destinationTextBox.Size")));
			this.m_destinationTextBox.TabIndex = ((int)(resources.GetObject("m_destinationTextBox.TabIndex")));
			this.m_destinationTextBox.Text = resources.GetString("m_destinationTextBox.Text");
			this.m_destinationTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_destinationTextBox.TextAlign")));
			this.m_destinationTextBox.Visible = ((bool)(resources.GetObject("m_destinationTextBox.Visible")));
			this.m_destinationTextBox.WordWrap = ((bool)(resources.GetObject("m_destinationTextBox.WordWrap")));
			this.m_destinationTextBox.TextChanged += new System.EventHandler(this.m_destinationTextBox_TextChanged);
			// 
			// m_destinationBrowse
			// 
			this.m_destinationBrowse.AccessibleDescription = resources.GetString("m_destinationBrowse.AccessibleDescription");
			this.m_destinationBrowse.AccessibleName = resources.GetString("m_destinationBrowse.AccessibleName");
			this.m_destinationBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_destinationBrowse.Anchor")));
			this.m_destinationBrowse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_destinationBrowse.BackgroundImage")));
			this.m_destinationBrowse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_destinationBrowse.Dock")));
			this.m_destinationBrowse.Enabled = ((bool)(resources.GetObject("m_destinationBrowse.Enabled")));
			this.m_destinationBrowse.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_destinationBrowse.FlatStyle")));
			this.m_destinationBrowse.Font = ((System.Drawing.Font)(resources.GetObject("m_destinationBrowse.Font")));
			this.m_destinationBrowse.Image = ((System.Drawing.Image)(resources.GetObject("m_destinationBrowse.Image")));
			this.m_destinationBrowse.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_destinationBrowse.ImageAlign")));
			this.m_destinationBrowse.ImageIndex = ((int)(resources.GetObject("m_destinationBrowse.ImageIndex")));
			this.m_destinationBrowse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_destinationBrowse.ImeMode")));
			this.m_destinationBrowse.Location = ((System.Drawing.Point)(resources.GetObject("m_destinationBrowse.Location")));
			this.m_destinationBrowse.Name = "m_destinationBrowse";
			this.m_destinationBrowse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_destinationBrowse.RightToLeft")));
			this.m_destinationBrowse.Size = ((System.Drawing.Size)(resources.GetObject("m_destinationBrowse.Size")));
			this.m_destinationBrowse.TabIndex = ((int)(resources.GetObject("m_destinationBrowse.TabIndex")));
			this.m_destinationBrowse.Text = resources.GetString("m_destinationBrowse.Text");
			this.m_destinationBrowse.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_destinationBrowse.TextAlign")));
			this.m_destinationBrowse.Visible = ((bool)(resources.GetObject("m_destinationBrowse.Visible")));
			this.m_destinationBrowse.Click += new System.EventHandler(this.m_destinationBrowse_Click);
			// 
			// m_okayButton
			// 
			this.m_okayButton.AccessibleDescription = resources.GetString("m_okayButton.AccessibleDescription");
			this.m_okayButton.AccessibleName = resources.GetString("m_okayButton.AccessibleName");
			this.m_okayButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okayButton.Anchor")));
			this.m_okayButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okayButton.BackgroundImage")));
			this.m_okayButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okayButton.Dock")));
			this.m_okayButton.Enabled = ((bool)(resources.GetObject("m_okayButton.Enabled")));
			this.m_okayButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okayButton.FlatStyle")));
			this.m_okayButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okayButton.Font")));
			this.m_okayButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okayButton.Image")));
			this.m_okayButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okayButton.ImageAlign")));
			this.m_okayButton.ImageIndex = ((int)(resources.GetObject("m_okayButton.ImageIndex")));
			this.m_okayButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okayButton.ImeMode")));
			this.m_okayButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okayButton.Location")));
			this.m_okayButton.Name = "m_okayButton";
			this.m_okayButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okayButton.RightToLeft")));
			this.m_okayButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okayButton.Size")));
			this.m_okayButton.TabIndex = ((int)(resources.GetObject("m_okayButton.TabIndex")));
			this.m_okayButton.Text = resources.GetString("m_okayButton.Text");
			this.m_okayButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okayButton.TextAlign")));
			this.m_okayButton.Visible = ((bool)(resources.GetObject("m_okayButton.Visible")));
			this.m_okayButton.Click += new System.EventHandler(this.m_okayButton_Click);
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
			this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
			// 
			// openSourceFileDialog
			// 
			this.openSourceFileDialog.DefaultExt = "dll";
			this.openSourceFileDialog.Filter = resources.GetString("openSourceFileDialog.Filter");
			this.openSourceFileDialog.Title = resources.GetString("openSourceFileDialog.Title");
			// 
			// saveDestinationFileDialog
			// 
			this.saveDestinationFileDialog.DefaultExt = "dll";
			this.saveDestinationFileDialog.Filter = resources.GetString("saveDestinationFileDialog.Filter");
			this.saveDestinationFileDialog.Title = resources.GetString("saveDestinationFileDialog.Title");
			// 
			// TlbImportDialog
			// 
			this.AcceptButton = this.m_okayButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okayButton);
			this.Controls.Add(this.m_destinationBrowse);
			this.Controls.Add(this.m_destinationTextBox);
			this.Controls.Add(this.m_destinationLabel);
			this.Controls.Add(this.m_browseSourceButton);
			this.Controls.Add(this.m_dllSourceTextBox);
			this.Controls.Add(this.m_dllSourceLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "TlbImportDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.TlbImportDialog_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Candidates are tried in order, each only while isValid is still false, so the first
		/// existing path wins and later probes are skipped; an empty string from GetPathToTlbImp
		/// makes File.Exists false and falls through to the next one.
		/// </summary>
		private void TlbImportDialog_Load(object sender, System.EventArgs e)
		{
			bool isValid = File.Exists(m_tlbImpFileName);
			if(!isValid)
			{
				m_tlbImpFileName = GetPathToTlbImp(c_dotNetKey, "sdkInstallRootv1.1");
				isValid = File.Exists(m_tlbImpFileName);
			}
			if(!isValid)
			{
				m_tlbImpFileName = GetPathToTlbImp(c_dotNetKey, "sdkInstallRoot");
				isValid = File.Exists(m_tlbImpFileName);
			}
			if(!isValid)
			{
				m_tlbImpFileName = Path.Combine(SequenceHost.DefaultAssemblyDir, @"\Bin\TlbImp.Exe");
				isValid = File.Exists(m_tlbImpFileName);
			}
			if(!isValid)
			{
				m_tlbImpFileName = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, @"TlbImp.Exe");
				isValid = File.Exists(m_tlbImpFileName);
			}
			if(!isValid)
			{
				string message = "Unable to find TlbImp.exe.\r\n" +
					"To repair, install the .NET SDK to its default directory or copy " +
					"TlbImp.Exe to the application directory.";
				MessageBox.Show(this, message, "TlbImp.exe Not Found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Abort lets the caller tell a missing tool apart from the user pressing Cancel.
				this.DialogResult = DialogResult.Abort;
				this.Close();
			}
			// The destination stays unavailable until m_dllSourceTextBox_TextChanged fires, so a
			// destination is only picked once a source has been entered.
			m_destinationBrowse.Enabled = false;
			m_destinationTextBox.Enabled = false;
		}

		/// <summary>
		/// Joins the registry value with Bin\tlbimp.exe, so an install root of C:\SDK gives
		/// C:\SDK\Bin\tlbimp.exe; a missing key, a missing or empty value, or any exception
		/// (including a non-string value failing the cast) yields string.Empty instead of throwing.
		/// </summary>
		private string GetPathToTlbImp(string subKeyName, string valueName)
		{
			try
			{
				using(RegistryKey key = Registry.LocalMachine.OpenSubKey(subKeyName))
				{
					if(key == null)
					{
						return string.Empty;
					}
					string path = (string) key.GetValue(valueName);
					if(path == null || path == string.Empty)
					{
						return string.Empty;
					}
					return Path.Combine(path, @"Bin\tlbimp.exe");
				}
			}
			catch
			{
				return string.Empty;
			}
		}


		/// <summary>
		/// Reads a redirected stream to its end on a separate thread.
		/// </summary>
		private class StreamDrain
		{
			private StreamReader m_reader;
			/// <summary>
			/// Stays empty until Run returns, so it is read only after the draining thread has been
			/// joined.
			/// </summary>
			public string Text = string.Empty;
			public StreamDrain(StreamReader reader) { m_reader = reader; }
			public void Run() { Text = m_reader.ReadToEnd(); }
		}

		private void m_destinationBrowse_Click(object sender, System.EventArgs e)
		{
			// The suggested name comes from the source file, so C:\com\Scope.ocx leads to
			// ScopeNETWrapper.dll in the bin folder.
			string newDllName = Path.GetFileNameWithoutExtension(m_dllSourceTextBox.Text);
            string binDir = SequenceHost.DefaultAssemblyDir + @"\bin";
			// When sited in a SequenceHost that has a definition file, the bin folder is placed
			// next to that file instead of under the default assembly directory.
			if(Site != null && Site.Component is SequenceHost)
			{
				SequenceHost host = Site.Component as SequenceHost;
				if(host.DefinitionFileName != null && host.DefinitionFileName.Length > 0)
				{
					binDir = Path.GetDirectoryName(host.DefinitionFileName) + @"\bin";
				}
			}
			// Default to the bin directory under the sequence directory and file name and type.
			if(!File.Exists(binDir))
			{
				Directory.CreateDirectory(binDir);
			}
			saveDestinationFileDialog.FileName = binDir + "\\" + newDllName + "NETWrapper.dll";
			if( saveDestinationFileDialog.ShowDialog() == DialogResult.OK )
			{
				m_destinationTextBox.Text = saveDestinationFileDialog.FileName;
			}
		}

		private void m_browseSourceButton_Click(object sender, System.EventArgs e)
		{
			if(openSourceFileDialog.ShowDialog() == DialogResult.OK)
			{
				m_dllSourceTextBox.Text = openSourceFileDialog.FileName;
			}
		}

		private void m_okayButton_Click(object sender, System.EventArgs e)
		{
			// These text boxes should only be enabled if the Source .ocx and Destination .dll
			//  boxes both manage to contain text (they contain text by default) therefore
			//  (the boxes contain files or file paths) the checks below are redundant, but 
			//  are here in case the user does something silly like delete the text in the boxes.
			if( m_dllSourceTextBox.Text.Length > 0 
				&& m_destinationTextBox.Text.Length > 0 )
			{
				string tempFile = null;
				
				try
				{
					Cursor = Cursors.WaitCursor;

					// Break up source path into pieces, add component.
					int appendValue = 1;
					// Only the destination's base name is used for the temporary file; for
					// My-Wrapper.v2.dll this gives My-Wrapper.v2, which the loop turns into
					// My_Wrapper_v2.
					string baseDestination = Path.GetFileNameWithoutExtension( m_destinationTextBox.Text );

					StringBuilder strbldr = new StringBuilder();
					// Replace non alpha-numeric chars for file names to prevent tlbimp from crashing
					int i;
					for (i=0; i < baseDestination.Length; i++)
					{
						if (Char.IsLetterOrDigit(baseDestination, i))
						{
							strbldr.Append(baseDestination[i]);
						}
						else
						{
							strbldr.Append("_");
						}
					}
					baseDestination = strbldr.ToString();

					// Figure out if we have a file that already exists, if so
					//  it gets a number appended to it.  Keep appending till we
					// find a unique name

					tempFile = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, baseDestination + ".dll");
					// If Scope.dll already exists, Scope1.dll, Scope2.dll and so on are tried
					// until a free name is found, with appendValue advancing after each try.
					while( File.Exists(tempFile) )
					{
						tempFile = 
							Path.Combine(Path.GetDirectoryName(tempFile), baseDestination + appendValue.ToString() + ".dll");
						appendValue ++;
					}

					// Invoke tlbimp
					Process process = new Process();
					process.StartInfo.UseShellExecute = false;
					process.StartInfo.CreateNoWindow = true;
					process.StartInfo.RedirectStandardError = true;
					process.StartInfo.RedirectStandardOutput = true;
					// Quotes are stripped from the source so the whole path can sit inside one
					// pair of quotes, as can the /out target.
					process.StartInfo.Arguments = '"' + m_dllSourceTextBox.Text.Replace("\"", "") + "\" /out:\"" + tempFile + "\"";
					process.StartInfo.FileName = m_tlbImpFileName;
					process.Start();

					// Read error and output streams while tlbimp runs so neither pipe fills.
					StreamDrain errorDrain = new StreamDrain(process.StandardError);
					Thread errorThread = new Thread(new ThreadStart(errorDrain.Run));
					errorThread.Start();
					// Standard output is read on this thread while the error stream drains on the
					// other; ReadToEnd returns once the tool closes its output, and Join
					// guarantees errorDrain.Text is complete before it is used.
					string output = process.StandardOutput.ReadToEnd();
					errorThread.Join();
					string errorOutput = errorDrain.Text;

					// Waits for the process to exit so that ExitCode can be read.
					while(!process.HasExited)
					{
						Thread.Sleep(5);
					}

					if(process.ExitCode != 0)
					{
						MessageBox.Show(this, errorOutput, "Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(this, errorOutput + output, "Import Succeeded", MessageBoxButtons.OK, MessageBoxIcon.Information);

						// The existing destination is removed first because File.Move will not
						// overwrite a file.
						if( File.Exists( m_destinationTextBox.Text ) )
						{
							File.Delete( m_destinationTextBox.Text );
						}
						File.Move( tempFile, m_destinationTextBox.Text );
						DialogResult = DialogResult.OK;
						Close();
					}
				}
				catch( Win32Exception w32e)
				{
					if(w32e.NativeErrorCode == ERROR_FILE_NOT_FOUND)
					{
						MessageBox.Show(this, w32e.Message + ". Check the path.", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else if(w32e.NativeErrorCode == ERROR_ACCESS_DENIED)
					{
						MessageBox.Show(this, w32e.Message + ". You do not have permission to print this file.", "Access Denied", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(this, w32e.Message, "Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				catch( Exception ee)
				{
					MessageBox.Show(this, ee.Message, "Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					// After a successful move the temporary file no longer exists, so this removes
					// only what a failed or aborted import left behind.
					if( tempFile != null && File.Exists(tempFile) )
					{
						File.Delete ( tempFile );
					}
				}

				// Sits outside the try, so the cursor is restored after any caught exception as
				// well as after success.
				Cursor = Cursors.Default;
			}
		}
        
		private void m_cancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Any change, including clearing the box, enables the destination controls.
		/// </summary>
		private void m_dllSourceTextBox_TextChanged(object sender, System.EventArgs e)
		{
			m_destinationBrowse.Enabled = true;
			m_destinationTextBox.Enabled = true;
		}

		private void m_destinationTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// OK becomes available as soon as the destination text changes; m_okayButton_Click
			// itself rechecks that both boxes are non-empty.
			m_okayButton.Enabled = true;
		}

		#endregion Event Handlers
	}
}
