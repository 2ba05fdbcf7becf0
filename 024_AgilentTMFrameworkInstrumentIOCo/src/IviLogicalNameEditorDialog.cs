/*
 * A modal form that edits one IVI logical name by hosting an IviLogicalNameEditor control. The
 * constructor rejects a null store or name, builds the controls, caches the name's current session
 * and passes the store and name to the editor's Setup. When OK is clicked, the editor validates
 * its entries. If validation fails, the dialog stays open. Otherwise the editor's Accept applies
 * the edit, the session is read again and the dialog closes with OK. Cancel closes it through the
 * button's Cancel DialogResult, and callers then read IviSession and IviLogicalName.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Resources;
using Ivi.ConfigServer.Interop;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	internal class IviLogicalNameEditorDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private IviLogicalNameEditor m_iviLogicalNameEditor;

		private Ivi.ConfigServer.Interop.IviConfigStore m_configStore;
		private Ivi.ConfigServer.Interop.IviLogicalName m_iviLogicalName;
		private Ivi.ConfigServer.Interop.IviSession m_iviSession;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		[CLSCompliant(false)]
		public IviLogicalNameEditorDialog(Ivi.ConfigServer.Interop.IviConfigStore configStore, Ivi.ConfigServer.Interop.IviLogicalName logicalName)
		{
			// Both arguments are checked before InitializeComponent, so a null fails before any
			// control is built.
			if(configStore == null)
			{	
				throw new ArgumentNullException("configStore");
			}

			if(logicalName == null)
			{	
				throw new ArgumentNullException("logicalName");
			}

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_configStore = configStore;
			m_iviLogicalName = logicalName;

			// Read here and refreshed when OK applies the edit, so IviSession reports the session
			// currently held by the logical name.
			m_iviSession = ((Ivi.ConfigServer.Interop.IIviLogicalName)m_iviLogicalName).Session;
			m_iviLogicalNameEditor.Setup(m_configStore, m_iviLogicalName, false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IviLogicalNameEditorDialog)); 
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_iviLogicalNameEditor = new IviLogicalNameEditor();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = ((string)(resources.GetObject("m_okButton.AccessibleDescription")));
			this.m_okButton.AccessibleName = ((string)(resources.GetObject("m_okButton.AccessibleName")));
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
			// m_iviLogicalNameEditor
			// 
			this.m_iviLogicalNameEditor.AccessibleDescription = ((string)(resources.GetObject("m_iviLogicalNameEditor.AccessibleDescription")));
			this.m_iviLogicalNameEditor.AccessibleName = ((string)(resources.GetObject("m_iviLogicalNameEditor.AccessibleName")));
			this.m_iviLogicalNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_iviLogicalNameEditor.Anchor")));
			this.m_iviLogicalNameEditor.AutoScroll = ((bool)(resources.GetObject("m_iviLogicalNameEditor.AutoScroll")));
			this.m_iviLogicalNameEditor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_iviLogicalNameEditor.AutoScrollMargin")));
			this.m_iviLogicalNameEditor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_iviLogicalNameEditor.AutoScrollMinSize")));
			this.m_iviLogicalNameEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_iviLogicalNameEditor.BackgroundImage")));
			this.m_iviLogicalNameEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_iviLogicalNameEditor.Dock")));
			this.m_iviLogicalNameEditor.Enabled = ((bool)(resources.GetObject("m_iviLogicalNameEditor.Enabled")));
			this.m_iviLogicalNameEditor.Font = ((System.Drawing.Font)(resources.GetObject("m_iviLogicalNameEditor.Font")));
			this.m_iviLogicalNameEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_iviLogicalNameEditor.ImeMode")));
			this.m_iviLogicalNameEditor.Location = ((System.Drawing.Point)(resources.GetObject("m_iviLogicalNameEditor.Location")));
			this.m_iviLogicalNameEditor.Name = "m_iviLogicalNameEditor";
			this.m_iviLogicalNameEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_iviLogicalNameEditor.RightToLeft")));
			this.m_iviLogicalNameEditor.Size = ((System.Drawing.Size)(resources.GetObject("m_iviLogicalNameEditor.Size")));
			this.m_iviLogicalNameEditor.TabIndex = ((int)(resources.GetObject("m_iviLogicalNameEditor.TabIndex")));
			this.m_iviLogicalNameEditor.Visible = ((bool)(resources.GetObject("m_iviLogicalNameEditor.Visible")));
			// 
			// IviLogicalNameEditorDialog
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
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_iviLogicalNameEditor,
																		  this.m_cancelButton,
																		  this.m_okButton});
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
			this.Name = "IviLogicalNameEditorDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);
		}
		#endregion


		#region Event handlers
		private void m_okButton_Click(object sender, System.EventArgs e)
		{
			// The embedded editor alone decides validity; its result is the only thing that keeps
			// the dialog open.
			bool isValid = m_iviLogicalNameEditor.Validate(true);

			if(!isValid)
			{
				// The OK button carries no DialogResult (Mono closes a dialog as soon as a button
				// sets one), so the dialog stays open and the entries can be corrected.
				this.DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}

			// Accept the changes
			// IviLogicalNames cannot be edited individually, so ignore the returned logical name.
			IviLogicalName newLogicalName = m_iviLogicalNameEditor.Accept();
			m_iviSession = ((Ivi.ConfigServer.Interop.IIviLogicalName)m_iviLogicalName).Session;

			// On a modal form, setting DialogResult closes it and makes ShowDialog return OK.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		#endregion // Event handlers

		#region Properties
		[CLSCompliant(false)]
		public Ivi.ConfigServer.Interop.IviSession IviSession
		{
			get
			{
				// Keeps the session read at construction until OK succeeds; Cancel leaves it
				// unchanged.
				return m_iviSession;
			}
		}

		[CLSCompliant(false)]
		public Ivi.ConfigServer.Interop.IviLogicalName IviLogicalName
		{
			get
			{
				// Always the object passed to the constructor; OK never replaces it, because
				// Accept's return value is discarded.
				return m_iviLogicalName;
			}
		}
		#endregion // Properties
	} // IviLogicalNameEditorDialog
}// Agilent.TMFramework.InstrumentIO.Configuration
