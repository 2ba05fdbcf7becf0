/*
 * Wraps an asset editor control in a modal dialog that either creates a new IVI hardware asset in
 * a config store or edits one passed in. Every constructor chains to the four-argument one, which
 * picks add mode when the asset is null and edit mode otherwise, then sets the title and seeds the
 * editor to match. On OK the editor validates its entries and, on success, yields an asset. Only
 * in add mode is that asset stored and added to the store. The IviHardwareAsset property then
 * returns the asset for the caller to read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
    /// <summary>
    /// Provides functionality to add or edit IVI hardware assets.  This is a wrapper
    /// class around <see cref="IviHardwareAssetEditor"/>.
    /// </summary>
    internal class IviHardwareAssetEditorDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// No DialogResult is set here; the click handler sets it after validation, while the
        /// cancel button gets DialogResult.Cancel directly.
        /// </summary>
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;

        /// <summary>
        /// Created in InitializeComponent, so Setup can be called on it only after that call.
        /// </summary>
        private IviHardwareAssetEditor m_iviHardwareAssetEditor;
		private Ivi.ConfigServer.Interop.IviConfigStore m_configStore;
		private Ivi.ConfigServer.Interop.IviHardwareAsset m_hardwareAsset;
        /// <summary>
        /// Set once in the constructor from whether an asset was passed; it decides whether OK adds
        /// a new asset to the store.
        /// </summary>
        private bool m_editingExistingAsset;

		/// <summary>
        /// Creates a new dialog box.  The resource name in the IVI hardware asset editor is
        /// initialized to an empty string.
        /// </summary>
        /// <param name="configStore"></param>
        [CLSCompliant(false)]
        public IviHardwareAssetEditorDialog(Ivi.ConfigServer.Interop.IviConfigStore configStore)
            : this(configStore, string.Empty)
        {
        }

        /// <summary>
        /// Creates a new dialog box.
        /// </summary>
        /// <param name="configStore"></param>
        /// <param name="defaultResourceName"></param>
        [CLSCompliant(false)]
        public IviHardwareAssetEditorDialog(Ivi.ConfigServer.Interop.IviConfigStore configStore, string defaultResourceName)
            : this(configStore, null, defaultResourceName)
        {
        }

        /// <summary>
        /// Creates a new dialog box.  The resource name in the IVI hardware asset editor is
        /// initialized to an empty string.
        /// </summary>
        /// <param name="configStore"></param>
        /// <param name="hardwareAsset"></param>
        [CLSCompliant(false)]
        public IviHardwareAssetEditorDialog(Ivi.ConfigServer.Interop.IviConfigStore configStore, Ivi.ConfigServer.Interop.IviHardwareAsset hardwareAsset)
            : this(configStore, hardwareAsset, string.Empty)
        {
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Creates a new dialog box.
        /// </summary>
        /// <param name="configStore"></param>
        /// <param name="hardwareAsset"></param>
        /// <param name="defaultResourceName"></param>
        [CLSCompliant(false)]
        public IviHardwareAssetEditorDialog(Ivi.ConfigServer.Interop.IviConfigStore configStore, Ivi.ConfigServer.Interop.IviHardwareAsset hardwareAsset, string defaultResourceName)
        {
			// Checked before InitializeComponent, so a null store throws before any controls are
			// built.
			if ( configStore == null )
			{
				throw new System.ArgumentNullException("configStore");
			}

            // Must run before the Setup calls below, because it is what creates
            // m_iviHardwareAssetEditor.
            InitializeComponent();

		    m_configStore = configStore;
            m_hardwareAsset = hardwareAsset;

            // are we adding a new item or editing an existing item?
            if (m_hardwareAsset == null)
            {
                this.Text = SR.GetString("IviHwAssetEditorDlg_Add");
                m_editingExistingAsset = false;
                // The shorter constructors pass string.Empty here, so the resource name starts
                // blank unless a caller supplies one.
                m_iviHardwareAssetEditor.Setup(m_configStore, SR.GetString("DefaultHwAssetName"), defaultResourceName);
            }
            else
            {
                string titleWithAssetName = SR.GetString("IviHwAssetEditorDlg_Edit");
                // The edit title resource is used as a format string, with the asset's name as its
                // only argument.
                this.Text = string.Format(titleWithAssetName, m_hardwareAsset.Name);
                m_editingExistingAsset = true;
                m_iviHardwareAssetEditor.Setup(m_configStore, m_hardwareAsset);
            }
        }

	    /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child components are released only on an explicit Dispose, not when called with
            // disposing false.
            if ( disposing )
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IviHardwareAssetEditorDialog));
            this.m_iviHardwareAssetEditor = new IviHardwareAssetEditor();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_iviHardwareAssetEditor
            // 
            this.m_iviHardwareAssetEditor.AccessibleDescription = ((string)(resources.GetObject("m_iviHardwareAssetEditor.AccessibleDescription")));
            this.m_iviHardwareAssetEditor.AccessibleName = ((string)(resources.GetObject("m_iviHardwareAssetEditor.AccessibleName")));
            this.m_iviHardwareAssetEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_iviHardwareAssetEditor.Anchor")));
            this.m_iviHardwareAssetEditor.AutoScroll = ((bool)(resources.GetObject("m_iviHardwareAssetEditor.AutoScroll")));
            this.m_iviHardwareAssetEditor.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_iviHardwareAssetEditor.AutoScrollMargin")));
            this.m_iviHardwareAssetEditor.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_iviHardwareAssetEditor.AutoScrollMinSize")));
            this.m_iviHardwareAssetEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_iviHardwareAssetEditor.BackgroundImage")));
            this.m_iviHardwareAssetEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_iviHardwareAssetEditor.Dock")));
            this.m_iviHardwareAssetEditor.Enabled = ((bool)(resources.GetObject("m_iviHardwareAssetEditor.Enabled")));
            this.m_iviHardwareAssetEditor.Font = ((System.Drawing.Font)(resources.GetObject("m_iviHardwareAssetEditor.Font")));
            this.m_iviHardwareAssetEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_iviHardwareAssetEditor.ImeMode")));
            this.m_iviHardwareAssetEditor.Location = ((System.Drawing.Point)(resources.GetObject("m_iviHardwareAssetEditor.Location")));
            this.m_iviHardwareAssetEditor.Name = "m_iviHardwareAssetEditor";
            this.m_iviHardwareAssetEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_iviHardwareAssetEditor.RightToLeft")));
            this.m_iviHardwareAssetEditor.Size = ((System.Drawing.Size)(resources.GetObject("m_iviHardwareAssetEditor.Size")));
            this.m_iviHardwareAssetEditor.TabIndex = ((int)(resources.GetObject("m_iviHardwareAssetEditor.TabIndex")));
            this.m_iviHardwareAssetEditor.Visible = ((bool)(resources.GetObject("m_iviHardwareAssetEditor.Visible")));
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
            // IviHardwareAssetEditorDialog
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
                                                                           this.m_cancelButton,
                                                                           this.m_okButton,
                                                                           this.m_iviHardwareAssetEditor});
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
            this.Name = "IviHardwareAssetEditorDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.ResumeLayout(false);
        }
		#endregion

        private void m_okButton_Click(object sender, System.EventArgs e)
        {
            // On failure, return leaves the dialog open so the user can correct the entries.
            if ( ! m_iviHardwareAssetEditor.Validate(true) )
            {
                // The OK button carries no DialogResult (Mono closes a dialog as soon as a button
                // sets one), so the dialog stays open and the user can correct the entries.
                this.DialogResult = DialogResult.None;
                return;
            }

			// Reached only after validation passes. In edit mode the returned asset is not stored,
			// so m_hardwareAsset stays the object the caller passed in.
			Ivi.ConfigServer.Interop.IviHardwareAsset asset = m_iviHardwareAssetEditor.Accept();

            // if we're not editing an existing asset, then we need to add the one we've just created
            if ( ! m_editingExistingAsset )
            {
				m_hardwareAsset = asset;
				// Done only in add mode, so editing never adds the same asset to the store twice.
				m_configStore.HardwareAssets.Add(m_hardwareAsset);
            }

            // Setting a result other than None closes the modal dialog and is what ShowDialog
            // returns.
            this.DialogResult = DialogResult.OK;
            return;
        }

        /// <summary>
        /// Returns the configured IVI hardware asset
        /// </summary>
        [CLSCompliant(false)]
        public Ivi.ConfigServer.Interop.IviHardwareAsset IviHardwareAsset
        {
            get
            {
                // Null in add mode until OK succeeds; in edit mode, the asset given to the
                // constructor.
                return m_hardwareAsset;
            }
        }
    }
}
