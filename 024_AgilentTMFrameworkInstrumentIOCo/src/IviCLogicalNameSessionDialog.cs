/*
 * Shows a dialog form that edits the session of one IVI logical name. The constructor rejects a
 * null store or name, or a name without a session, then builds the title from the name and its
 * session driver type and hands both to the embedded editor control. OK runs the editor's
 * validation; only on success does it call Accept and close with DialogResult.OK, while Cancel
 * closes through the button's own DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Ivi.ConfigServer.Interop;
using Agilent.TMToolkit.Utils;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InstrumentIO;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{   
    internal class IviCLogicalNameSessionDialog : System.Windows.Forms.Form
    {	
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private IviCLogicalNameSessionEditor m_iviCLogicalNameSessionEditor;

		private IviConfigStore m_configStore;
		private IviLogicalName m_iviLogicalName;
		private IIviDriverSession m_iviSession;

        private System.ComponentModel.Container components = null;

		[CLSCompliant(false)]
		public IviCLogicalNameSessionDialog(IviConfigStore configStore, IviLogicalName logicalName)
        {
			if (configStore == null)
				throw new ArgumentNullException("configStore");
			if (logicalName == null)
				throw new ArgumentNullException("logicalName");
			if (logicalName.Session == null)
			{
				string msg = string.Format(SR.GetString("LogicalNameHasNoSession"), logicalName.Name);
				throw new IviInvalidItemException(msg);
			}

            // Must run before the title and Setup lines: it creates the editor control and assigns
            // a title from resources that would otherwise overwrite the one built below.
            InitializeComponent();

			SessionDriverType sessionType = ConfigStoreUtils.SessionDriverTypeOf(logicalName);
			string titleFormatString = SR.GetString("xxSessionEditorDialogTitle");
			string sessionTypeString = ConfigStoreUtils.SessionDriverTypeString(sessionType);
			this.Text = string.Format(titleFormatString, logicalName.Name, sessionTypeString); 

			m_configStore = configStore;
			m_iviLogicalName = logicalName;
			// The as cast leaves this null when the session is not an IIviDriverSession, and the
			// IviSession property then returns null.
			m_iviSession = m_iviLogicalName.Session as IIviDriverSession;

			m_iviCLogicalNameSessionEditor.Setup(m_configStore, m_iviLogicalName);
        }       

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null) 
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
		#region Windows Form Designer generated code
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IviCLogicalNameSessionDialog));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_iviCLogicalNameSessionEditor = new Agilent.TMToolkit.Utils.IviCLogicalNameSessionEditor();
			this.SuspendLayout();
			// 
			// _okButton
			// 
			this.m_okButton.AccessibleDescription = ((string)(resources.GetObject("_okButton.AccessibleDescription")));
			this.m_okButton.AccessibleName = ((string)(resources.GetObject("_okButton.AccessibleName")));
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_okButton.Anchor")));
			this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_okButton.BackgroundImage")));
			this.m_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_okButton.Dock")));
			this.m_okButton.Enabled = ((bool)(resources.GetObject("_okButton.Enabled")));
			this.m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_okButton.FlatStyle")));
			this.m_okButton.Font = ((System.Drawing.Font)(resources.GetObject("_okButton.Font")));
			this.m_okButton.Image = ((System.Drawing.Image)(resources.GetObject("_okButton.Image")));
			this.m_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_okButton.ImageAlign")));
			this.m_okButton.ImageIndex = ((int)(resources.GetObject("_okButton.ImageIndex")));
			this.m_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_okButton.ImeMode")));
			this.m_okButton.Location = ((System.Drawing.Point)(resources.GetObject("_okButton.Location")));
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_okButton.RightToLeft")));
			this.m_okButton.Size = ((System.Drawing.Size)(resources.GetObject("_okButton.Size")));
			this.m_okButton.TabIndex = ((int)(resources.GetObject("_okButton.TabIndex")));
			this.m_okButton.Text = resources.GetString("_okButton.Text");
			this.m_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_okButton.TextAlign")));
			this.m_okButton.Visible = ((bool)(resources.GetObject("_okButton.Visible")));
			this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
			// 
			// _cancelButton
			// 
			this.m_cancelButton.AccessibleDescription = ((string)(resources.GetObject("_cancelButton.AccessibleDescription")));
			this.m_cancelButton.AccessibleName = ((string)(resources.GetObject("_cancelButton.AccessibleName")));
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_cancelButton.Anchor")));
			this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_cancelButton.BackgroundImage")));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_cancelButton.Dock")));
			this.m_cancelButton.Enabled = ((bool)(resources.GetObject("_cancelButton.Enabled")));
			this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("_cancelButton.FlatStyle")));
			this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("_cancelButton.Font")));
			this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("_cancelButton.Image")));
			this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_cancelButton.ImageAlign")));
			this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("_cancelButton.ImageIndex")));
			this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_cancelButton.ImeMode")));
			this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("_cancelButton.Location")));
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_cancelButton.RightToLeft")));
			this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("_cancelButton.Size")));
			this.m_cancelButton.TabIndex = ((int)(resources.GetObject("_cancelButton.TabIndex")));
			this.m_cancelButton.Text = resources.GetString("_cancelButton.Text");
			this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("_cancelButton.TextAlign")));
			this.m_cancelButton.Visible = ((bool)(resources.GetObject("_cancelButton.Visible")));
			// 
			// _iviCLogicalNameSessionEditor
			// 
			this.m_iviCLogicalNameSessionEditor.AccessibleDescription = ((string)(resources.GetObject("_iviCLogicalNameSessionEditor.AccessibleDescription")));
			this.m_iviCLogicalNameSessionEditor.AccessibleName = ((string)(resources.GetObject("_iviCLogicalNameSessionEditor.AccessibleName")));
			this.m_iviCLogicalNameSessionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("_iviCLogicalNameSessionEditor.Anchor")));
			this.m_iviCLogicalNameSessionEditor.AutoScroll = ((bool)(resources.GetObject("_iviCLogicalNameSessionEditor.AutoScroll")));
			this.m_iviCLogicalNameSessionEditor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("_iviCLogicalNameSessionEditor.AutoScrollMargin")));
			this.m_iviCLogicalNameSessionEditor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("_iviCLogicalNameSessionEditor.AutoScrollMinSize")));
			this.m_iviCLogicalNameSessionEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_iviCLogicalNameSessionEditor.BackgroundImage")));
			this.m_iviCLogicalNameSessionEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("_iviCLogicalNameSessionEditor.Dock")));
			this.m_iviCLogicalNameSessionEditor.Enabled = ((bool)(resources.GetObject("_iviCLogicalNameSessionEditor.Enabled")));
			this.m_iviCLogicalNameSessionEditor.Font = ((System.Drawing.Font)(resources.GetObject("_iviCLogicalNameSessionEditor.Font")));
			this.m_iviCLogicalNameSessionEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("_iviCLogicalNameSessionEditor.ImeMode")));
			this.m_iviCLogicalNameSessionEditor.Location = ((System.Drawing.Point)(resources.GetObject("_iviCLogicalNameSessionEditor.Location")));
			this.m_iviCLogicalNameSessionEditor.Name = "m_iviCLogicalNameSessionEditor";
			this.m_iviCLogicalNameSessionEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("_iviCLogicalNameSessionEditor.RightToLeft")));
			this.m_iviCLogicalNameSessionEditor.Size = ((System.Drawing.Size)(resources.GetObject("_iviCLogicalNameSessionEditor.Size")));
			this.m_iviCLogicalNameSessionEditor.TabIndex = ((int)(resources.GetObject("_iviCLogicalNameSessionEditor.TabIndex")));
			this.m_iviCLogicalNameSessionEditor.Visible = ((bool)(resources.GetObject("_iviCLogicalNameSessionEditor.Visible")));
			// 
			// IviCLogicalNameSessionDialog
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
                                                                          this.m_iviCLogicalNameSessionEditor,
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
			this.Name = "IviCLogicalNameSessionDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

        }
		#endregion
		
		private void m_okButton_Click(object sender, System.EventArgs e)
		{
			bool ok = m_iviCLogicalNameSessionEditor.Validate(true);
			if (!ok)
			{
				// The OK button carries no DialogResult (Mono closes a dialog as soon as a button
				// sets one), so the dialog stays open and the input can be corrected.
				this.DialogResult = DialogResult.None;
				return;
			}

			// accept edits because validation succeeded
			IviLogicalName chainedLogicalName = null;
			IIviDriverSession chainedSession = null;
			// The chained name and session come back through ref but are not used after this call.
			m_iviCLogicalNameSessionEditor.Accept(ref chainedLogicalName, ref chainedSession);

			this.DialogResult = DialogResult.OK;
		}

		[CLSCompliant(false)]
		public IviSession IviSession
		{
			get {return (IviSession) m_iviSession;}
		}

		[CLSCompliant(false)]
		public IviLogicalName IviLogicalName
		{
			get {return m_iviLogicalName;}
		}
	}
}
