/*
 * Shows a modal dialog that hosts a DirectIOLogicalNameSessionEditor for one IVI logical name and
 * puts that name into the window title. The constructor passes the config store and the logical
 * name to the editor. OK asks the editor to validate its input. Only valid input is committed, and
 * then the dialog closes with OK. Cancel closes through the DialogResult set on its button. The
 * session is read from the logical name once, at construction.
 */
namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Agilent.TMToolkit.Utils;

	using Ivi.ConfigServer.Interop;

	internal class DirectIoLogicalNameSessionDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button	m_okButton;
		private System.Windows.Forms.Button	m_cancelButton;
		private DirectIOLogicalNameSessionEditor m_directIOLogicalNameSessionEditor;

		private IviConfigStore			m_configStore			= null;
		private IviLogicalName			m_iviLogicalName		= null; 
		private IviSession				m_iviSession			= null; 
		private System.ComponentModel.Container components = null;

		#region Constructor, Destructor, and Server Startup

		[CLSCompliant(false)]
		public DirectIoLogicalNameSessionDialog(IviConfigStore configStore, IviLogicalName logicalName)
		{
			// Both arguments are checked before any control is built, so a null never reaches the
			// title formatting or the editor's Setup.
			if (configStore == null)
			{
				throw new System.ArgumentNullException("configStore");
			}
			else if (logicalName == null)
			{
				throw new System.ArgumentNullException("logicalName");
			}

			InitializeComponent();
		
			string strTitle = SR.GetString("DirectIOSessionEditorDialogTitle");

			// The logical name's Name is format argument 0 of the localized title pattern.
			this.Text = string.Format(strTitle, logicalName.Name);

			m_configStore       = configStore;
			m_iviLogicalName	= logicalName;
			// The IviSession property returns this value, taken from the logical name when the
			// dialog was built.
			m_iviSession		= m_iviLogicalName.Session;

			// This must run after InitializeComponent, which creates the editor control.
			m_directIOLogicalNameSessionEditor.Setup(m_configStore, m_iviLogicalName);
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DirectIoLogicalNameSessionDialog));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_directIOLogicalNameSessionEditor = new Agilent.TMToolkit.Utils.DirectIOLogicalNameSessionEditor();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			((System.Windows.Forms.Control)(this.m_okButton)).AccessibleDescription = ((string)(resources.GetObject("m_okButton.AccessibleDescription")));
			((System.Windows.Forms.Control)(this.m_okButton)).AccessibleName = ((string)(resources.GetObject("m_okButton.AccessibleName")));
			((System.Windows.Forms.Control)(this.m_okButton)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
			((System.Windows.Forms.Control)(this.m_okButton)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
			((System.Windows.Forms.Control)(this.m_okButton)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
			((System.Windows.Forms.Control)(this.m_okButton)).Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.m_okButton)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
			((System.Windows.Forms.Control)(this.m_okButton)).Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
			((System.Windows.Forms.ButtonBase)(this.m_okButton)).Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
			((System.Windows.Forms.ButtonBase)(this.m_okButton)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.m_okButton)).ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.m_okButton)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
			((System.Windows.Forms.Control)(this.m_okButton)).Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
			((System.Windows.Forms.Control)(this.m_okButton)).Name = "m_okButton";
			((System.Windows.Forms.Control)(this.m_okButton)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
			((System.Windows.Forms.Control)(this.m_okButton)).Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
			((System.Windows.Forms.Control)(this.m_okButton)).TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
			((System.Windows.Forms.Control)(this.m_okButton)).Text = resources.GetString("m_okButton.Text");
			((System.Windows.Forms.ButtonBase)(this.m_okButton)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
			((System.Windows.Forms.Control)(this.m_okButton)).Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
			this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
			// 
			// m_cancelButton
			// 
			((System.Windows.Forms.Control)(this.m_cancelButton)).AccessibleDescription = ((string)(resources.GetObject("m_cancelButton.AccessibleDescription")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).AccessibleName = ((string)(resources.GetObject("m_cancelButton.AccessibleName")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			((System.Windows.Forms.Control)(this.m_cancelButton)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
			((System.Windows.Forms.ButtonBase)(this.m_cancelButton)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
			((System.Windows.Forms.ButtonBase)(this.m_cancelButton)).Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
			((System.Windows.Forms.ButtonBase)(this.m_cancelButton)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(this.m_cancelButton)).ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(this.m_cancelButton)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).Name = "m_cancelButton";
			((System.Windows.Forms.Control)(this.m_cancelButton)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).Text = resources.GetString("m_cancelButton.Text");
			((System.Windows.Forms.ButtonBase)(this.m_cancelButton)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
			((System.Windows.Forms.Control)(this.m_cancelButton)).Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
			// 
			// m_directIOLogicalNameSessionEditor
			// 
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).AccessibleDescription = ((string)(resources.GetObject("m_directIOLogicalNameSessionEditor.AccessibleDescription")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).AccessibleName = ((string)(resources.GetObject("m_directIOLogicalNameSessionEditor.AccessibleName")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_directIOLogicalNameSessionEditor.Anchor")));
			((System.Windows.Forms.ScrollableControl)(this.m_directIOLogicalNameSessionEditor)).AutoScroll = ((bool)(resources.GetObject("m_directIOLogicalNameSessionEditor.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(this.m_directIOLogicalNameSessionEditor)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_directIOLogicalNameSessionEditor.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(this.m_directIOLogicalNameSessionEditor)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_directIOLogicalNameSessionEditor.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_directIOLogicalNameSessionEditor.BackgroundImage")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_directIOLogicalNameSessionEditor.Dock")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).Enabled = ((bool)(resources.GetObject("m_directIOLogicalNameSessionEditor.Enabled")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).Font = ((System.Drawing.Font)(resources.GetObject("m_directIOLogicalNameSessionEditor.Font")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_directIOLogicalNameSessionEditor.ImeMode")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).Location = ((System.Drawing.Point)(resources.GetObject("m_directIOLogicalNameSessionEditor.Location")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).Name = "m_directIOLogicalNameSessionEditor";
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_directIOLogicalNameSessionEditor.RightToLeft")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).Size = ((System.Drawing.Size)(resources.GetObject("m_directIOLogicalNameSessionEditor.Size")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).TabIndex = ((int)(resources.GetObject("m_directIOLogicalNameSessionEditor.TabIndex")));
			((System.Windows.Forms.Control)(this.m_directIOLogicalNameSessionEditor)).Visible = ((bool)(resources.GetObject("m_directIOLogicalNameSessionEditor.Visible")));
			// 
			// DirectIoLogicalNameSessionDialog
			// 
			this.AcceptButton = this.m_okButton;
			((System.Windows.Forms.Form)(this)).AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			((System.Windows.Forms.Form)(this)).AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			((System.Windows.Forms.Form)(this)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			((System.Windows.Forms.Form)(this)).AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			((System.Windows.Forms.Form)(this)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			((System.Windows.Forms.Form)(this)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			((System.Windows.Forms.Form)(this)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			((System.Windows.Forms.Form)(this)).ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			((System.Windows.Forms.Form)(this)).Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                        this.m_directIOLogicalNameSessionEditor,
                                                                                                        this.m_cancelButton,
                                                                                                        this.m_okButton});
			((System.Windows.Forms.Form)(this)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			((System.Windows.Forms.Form)(this)).Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			((System.Windows.Forms.Form)(this)).Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			((System.Windows.Forms.Form)(this)).Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			((System.Windows.Forms.Form)(this)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			((System.Windows.Forms.Form)(this)).Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			((System.Windows.Forms.Form)(this)).MaximizeBox = false;
			((System.Windows.Forms.Form)(this)).MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			((System.Windows.Forms.Form)(this)).MinimizeBox = false;
			((System.Windows.Forms.Form)(this)).MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			((System.Windows.Forms.Form)(this)).Name = "DirectIoLogicalNameSessionDialog";
			((System.Windows.Forms.Form)(this)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			((System.Windows.Forms.Form)(this)).ShowInTaskbar = false;
			((System.Windows.Forms.Form)(this)).SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.Windows.Forms.Form)(this)).StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			((System.Windows.Forms.Form)(this)).Text = resources.GetString("$this.Text");
			((System.Windows.Forms.Form)(this)).Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		private void m_okButton_Click(object sender, System.EventArgs e)
		{
			bool bValid = m_directIOLogicalNameSessionEditor.Validate(true);
			// The OK button carries no DialogResult (Mono closes a dialog as soon as a button sets
			// one), so the dialog stays open and the user can correct the input.
			if (!bValid)
			{
				// The properties are not valid.
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				// Returning here skips Accept, so invalid input is never committed.
				return;
			}

			IviLogicalName	iviLogName = null;
			IviSession		iviSession = null;

			m_directIOLogicalNameSessionEditor.Accept(ref iviLogName, ref iviSession);

			// Setting a DialogResult on a modal form closes it, and ShowDialog returns OK.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		#endregion

		#region Properties

		[CLSCompliant(false)]
		public IviSession IviSession
		{
			get
			{
				return m_iviSession;
			}
		} 
    
		[CLSCompliant(false)]
		public IviLogicalName IviLogicalName
		{
			get
			{
				return m_iviLogicalName;
			}
		}

		#endregion
	}
}
