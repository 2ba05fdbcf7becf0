/*
 * Shows a modal form in which the VXIplug&play session of one logical name from an IVI
 * configuration store is edited through an embedded editor control. The constructor checks both
 * arguments, builds the controls from resources, titles the window with the logical name's Name,
 * caches the current session and hands the store and name to the editor's Setup. On OK the editor
 * is validated, and only valid input is taken through the editor's Accept, which replaces the
 * cached name and session and closes with OK. Cancel closes through its button's Cancel result and
 * leaves the cached values as they were.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ivi.ConfigServer.Interop;
using Agilent.TMToolkit.Utils;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
    /// <summary>
    /// Dialog used to edit the VXIplug&amp;play session of a logical name
    /// in the IVI configuration store.
    /// </summary>
    internal class VxipnpLogicalNameSessionDialog : Form
    {
        private Button m_okButton;
        private Button m_cancelButton;
        private VxipnpLogicalNameSessionEditor m_vxipnpLogicalNameSessionEditor;

        private IviConfigStore m_configStore;
        /// <summary>
        /// This field and the session field below change together, only on a valid OK click; until
        /// then they hold the constructor's inputs.
        /// </summary>
        private IviLogicalName m_iviLogicalName;
        private IviSession m_iviSession;

        private Container components = null;

        /// <summary>
        /// Initializes the dialog for the given logical name.
        /// </summary>
        /// <param name="configStore">The configuration store that holds the logical name.</param>
        /// <param name="logicalName">The logical name whose session is edited.</param>
        [CLSCompliant(false)]
        public VxipnpLogicalNameSessionDialog(IviConfigStore configStore, IviLogicalName logicalName)
        {
            if (configStore == null)
            {
                throw new ArgumentNullException("configStore");
            }
            if (logicalName == null)
            {
                throw new ArgumentNullException("logicalName");
            }

            // This call must come before the title and Setup: it creates the editor control, and
            // it sets Text from resources, which the formatted title below then overwrites.
            InitializeComponent();

            string titleFormat = SR.GetString("VxipnpSessionEditorDialogTitle");
            this.Text = string.Format(titleFormat, ((IIviLogicalName)logicalName).Name);

            m_configStore = configStore;
            m_iviLogicalName = logicalName;
            // The session is read here; the IviSession property returns this value until an edit is accepted.
            m_iviSession = ((IIviLogicalName)m_iviLogicalName).Session;

            // Setup needs the editor control created by InitializeComponent.
            m_vxipnpLogicalNameSessionEditor.Setup(m_configStore, m_iviLogicalName);
        }

        /// <summary>
        /// The session of the edited logical name.
        /// </summary>
        [CLSCompliant(false)]
        public IviSession IviSession
        {
            get
            {
                return m_iviSession;
            }
        }

        /// <summary>
        /// The edited logical name.
        /// </summary>
        [CLSCompliant(false)]
        public IviLogicalName IviLogicalName
        {
            get
            {
                return m_iviLogicalName;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VxipnpLogicalNameSessionDialog));
            this.m_okButton = new Button();
            this.m_cancelButton = new Button();
            this.m_vxipnpLogicalNameSessionEditor = new VxipnpLogicalNameSessionEditor();
            this.SuspendLayout();
            //
            // m_okButton
            //
            this.m_okButton.AccessibleDescription = (string)resources.GetObject("m_okButton.AccessibleDescription");
            this.m_okButton.AccessibleName = (string)resources.GetObject("m_okButton.AccessibleName");
            this.m_okButton.Anchor = (AnchorStyles)resources.GetObject("m_okButton.Anchor");
            this.m_okButton.BackgroundImage = (Image)resources.GetObject("m_okButton.BackgroundImage");
            this.m_okButton.Dock = (DockStyle)resources.GetObject("m_okButton.Dock");
            this.m_okButton.Enabled = (bool)resources.GetObject("m_okButton.Enabled");
            this.m_okButton.FlatStyle = (FlatStyle)resources.GetObject("m_okButton.FlatStyle");
            this.m_okButton.Font = (Font)resources.GetObject("m_okButton.Font");
            this.m_okButton.Image = (Image)resources.GetObject("m_okButton.Image");
            this.m_okButton.ImageAlign = (ContentAlignment)resources.GetObject("m_okButton.ImageAlign");
            this.m_okButton.ImageIndex = (int)resources.GetObject("m_okButton.ImageIndex");
            this.m_okButton.ImeMode = (ImeMode)resources.GetObject("m_okButton.ImeMode");
            this.m_okButton.Location = (Point)resources.GetObject("m_okButton.Location");
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.RightToLeft = (RightToLeft)resources.GetObject("m_okButton.RightToLeft");
            this.m_okButton.Size = (Size)resources.GetObject("m_okButton.Size");
            this.m_okButton.TabIndex = (int)resources.GetObject("m_okButton.TabIndex");
            this.m_okButton.Text = resources.GetString("m_okButton.Text");
            this.m_okButton.TextAlign = (ContentAlignment)resources.GetObject("m_okButton.TextAlign");
            this.m_okButton.Visible = (bool)resources.GetObject("m_okButton.Visible");
            this.m_okButton.Click += new EventHandler(this.m_okButton_Click);
            //
            // m_cancelButton
            //
            this.m_cancelButton.AccessibleDescription = (string)resources.GetObject("m_cancelButton.AccessibleDescription");
            this.m_cancelButton.AccessibleName = (string)resources.GetObject("m_cancelButton.AccessibleName");
            this.m_cancelButton.Anchor = (AnchorStyles)resources.GetObject("m_cancelButton.Anchor");
            this.m_cancelButton.BackgroundImage = (Image)resources.GetObject("m_cancelButton.BackgroundImage");
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Dock = (DockStyle)resources.GetObject("m_cancelButton.Dock");
            this.m_cancelButton.Enabled = (bool)resources.GetObject("m_cancelButton.Enabled");
            this.m_cancelButton.FlatStyle = (FlatStyle)resources.GetObject("m_cancelButton.FlatStyle");
            this.m_cancelButton.Font = (Font)resources.GetObject("m_cancelButton.Font");
            this.m_cancelButton.Image = (Image)resources.GetObject("m_cancelButton.Image");
            this.m_cancelButton.ImageAlign = (ContentAlignment)resources.GetObject("m_cancelButton.ImageAlign");
            this.m_cancelButton.ImageIndex = (int)resources.GetObject("m_cancelButton.ImageIndex");
            this.m_cancelButton.ImeMode = (ImeMode)resources.GetObject("m_cancelButton.ImeMode");
            this.m_cancelButton.Location = (Point)resources.GetObject("m_cancelButton.Location");
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.RightToLeft = (RightToLeft)resources.GetObject("m_cancelButton.RightToLeft");
            this.m_cancelButton.Size = (Size)resources.GetObject("m_cancelButton.Size");
            this.m_cancelButton.TabIndex = (int)resources.GetObject("m_cancelButton.TabIndex");
            this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
            this.m_cancelButton.TextAlign = (ContentAlignment)resources.GetObject("m_cancelButton.TextAlign");
            this.m_cancelButton.Visible = (bool)resources.GetObject("m_cancelButton.Visible");
            //
            // m_vxipnpLogicalNameSessionEditor
            //
            this.m_vxipnpLogicalNameSessionEditor.AccessibleDescription = (string)resources.GetObject("m_vxipnpLogicalNameSessionEditor.AccessibleDescription");
            this.m_vxipnpLogicalNameSessionEditor.AccessibleName = (string)resources.GetObject("m_vxipnpLogicalNameSessionEditor.AccessibleName");
            this.m_vxipnpLogicalNameSessionEditor.Anchor = (AnchorStyles)resources.GetObject("m_vxipnpLogicalNameSessionEditor.Anchor");
            this.m_vxipnpLogicalNameSessionEditor.AutoScroll = (bool)resources.GetObject("m_vxipnpLogicalNameSessionEditor.AutoScroll");
            this.m_vxipnpLogicalNameSessionEditor.AutoScrollMargin = (Size)resources.GetObject("m_vxipnpLogicalNameSessionEditor.AutoScrollMargin");
            this.m_vxipnpLogicalNameSessionEditor.AutoScrollMinSize = (Size)resources.GetObject("m_vxipnpLogicalNameSessionEditor.AutoScrollMinSize");
            this.m_vxipnpLogicalNameSessionEditor.BackgroundImage = (Image)resources.GetObject("m_vxipnpLogicalNameSessionEditor.BackgroundImage");
            this.m_vxipnpLogicalNameSessionEditor.Dock = (DockStyle)resources.GetObject("m_vxipnpLogicalNameSessionEditor.Dock");
            this.m_vxipnpLogicalNameSessionEditor.Enabled = (bool)resources.GetObject("m_vxipnpLogicalNameSessionEditor.Enabled");
            this.m_vxipnpLogicalNameSessionEditor.Font = (Font)resources.GetObject("m_vxipnpLogicalNameSessionEditor.Font");
            this.m_vxipnpLogicalNameSessionEditor.ImeMode = (ImeMode)resources.GetObject("m_vxipnpLogicalNameSessionEditor.ImeMode");
            this.m_vxipnpLogicalNameSessionEditor.Location = (Point)resources.GetObject("m_vxipnpLogicalNameSessionEditor.Location");
            this.m_vxipnpLogicalNameSessionEditor.Name = "m_vxipnpLogicalNameSessionEditor";
            this.m_vxipnpLogicalNameSessionEditor.RightToLeft = (RightToLeft)resources.GetObject("m_vxipnpLogicalNameSessionEditor.RightToLeft");
            this.m_vxipnpLogicalNameSessionEditor.Size = (Size)resources.GetObject("m_vxipnpLogicalNameSessionEditor.Size");
            this.m_vxipnpLogicalNameSessionEditor.TabIndex = (int)resources.GetObject("m_vxipnpLogicalNameSessionEditor.TabIndex");
            this.m_vxipnpLogicalNameSessionEditor.Visible = (bool)resources.GetObject("m_vxipnpLogicalNameSessionEditor.Visible");
            //
            // VxipnpLogicalNameSessionDialog
            //
            this.AcceptButton = this.m_okButton;
            this.AccessibleDescription = (string)resources.GetObject("$this.AccessibleDescription");
            this.AccessibleName = (string)resources.GetObject("$this.AccessibleName");
            this.Anchor = (AnchorStyles)resources.GetObject("$this.Anchor");
            this.AutoScaleBaseSize = (Size)resources.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (Size)resources.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (Size)resources.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = (Size)resources.GetObject("$this.ClientSize");
            this.Controls.AddRange(new Control[] {
                this.m_vxipnpLogicalNameSessionEditor,
                this.m_cancelButton,
                this.m_okButton});
            this.Dock = (DockStyle)resources.GetObject("$this.Dock");
            this.Enabled = (bool)resources.GetObject("$this.Enabled");
            this.Font = (Font)resources.GetObject("$this.Font");
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.ImeMode = (ImeMode)resources.GetObject("$this.ImeMode");
            this.Location = (Point)resources.GetObject("$this.Location");
            this.MaximizeBox = false;
            this.MaximumSize = (Size)resources.GetObject("$this.MaximumSize");
            this.MinimizeBox = false;
            this.MinimumSize = (Size)resources.GetObject("$this.MinimumSize");
            this.Name = "VxipnpLogicalNameSessionDialog";
            this.RightToLeft = (RightToLeft)resources.GetObject("$this.RightToLeft");
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = (FormStartPosition)resources.GetObject("$this.StartPosition");
            this.Text = resources.GetString("$this.Text");
            this.Visible = (bool)resources.GetObject("$this.Visible");
            this.ResumeLayout(false);
        }
        #endregion

        // Summary:
        //		Validates the editor contents and accepts them; the dialog
        //		stays open when validation fails.
        private void m_okButton_Click(object sender, EventArgs e)
        {
            // When validation fails, the handler returns before Accept, so both cached fields keep
            // their values.
            bool isValid = m_vxipnpLogicalNameSessionEditor.Validate(true);
            if (!isValid)
            {
                // The OK button carries no DialogResult (Mono closes a dialog as soon as a button
                // sets one), so the dialog stays open and the user can correct the input.
                this.DialogResult = DialogResult.None;
                return;
            }

            IviLogicalName acceptedLogicalName = null;
            IviSession acceptedSession = null;
            // Accept fills both locals through ref. Whatever it writes, null included, replaces
            // the cached pair, so the IviLogicalName and IviSession properties report it after the
            // dialog closes.
            m_vxipnpLogicalNameSessionEditor.Accept(ref acceptedLogicalName, ref acceptedSession);
            m_iviLogicalName = acceptedLogicalName;
            m_iviSession = acceptedSession;
            // Set here, as the OK button carries none; a valid click closes with OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
