using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.TMFramework.InstrumentIO.Configuration;
using Agilent.TMFramework.InternalUtils;

namespace Agilent.TMToolkit.Utils
{
    /// <summary> 
    /// Editor for an IVI-Vxipnp Style logical name and underlying session
    /// </summary>
    public partial class VxipnpLogicalNameSessionEditor : System.Windows.Forms.UserControl
    {
        #region Session-Control Synchronization Members
        private System.Windows.Forms.ErrorProvider m_errorProvider;

        private System.Windows.Forms.TextBox m_logicalNameTextBox;
        private System.Windows.Forms.TextBox m_logicalNameDescriptionTextBox;
        private System.Windows.Forms.Label m_logicalNameLabel;
        private System.Windows.Forms.Label m_logicalNameDescriptionLabel;
        private System.Windows.Forms.CheckBox m_resetCheckBox;
        private System.Windows.Forms.CheckBox m_idQueryCheckBox;
        private System.Windows.Forms.TextBox m_prefixTextBox;
        private System.Windows.Forms.Label m_prefixLabel;

        // Configuration objects
        private Ivi.ConfigServer.Interop.IviConfigStore m_configStore;
        private Ivi.ConfigServer.Interop.IviLogicalName m_logicalName;
        private Ivi.ConfigServer.Interop.IviSession m_session;
        private Ivi.ConfigServer.Interop.IviHardwareAsset m_hardwareAsset;
        private bool m_editingExistingLogicalName;
        #endregion

        #region Constructors and Designer support code

        /// <summary>
        /// Constructor
        /// </summary>
        public VxipnpLogicalNameSessionEditor()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public Set/Get-Methods
        /// <summary>
        /// Setup the editor for editing a new logical name
        /// </summary>
        /// <param name="configStore"> Configuration store to validate logical name against</param>
        /// <param name="hardwareAsset"> Hardware asset for new session</param>
        /// <param name="prefix"> Prefix for all properties.  Cannot be edited by user.</param>
        /// <param name="defaultValueBase"> Base for the generated default logical name</param>
        [CLSCompliant(false)]
        public void Setup(Ivi.ConfigServer.Interop.IviConfigStore configStore, Ivi.ConfigServer.Interop.IviHardwareAsset hardwareAsset, string prefix, string defaultValueBase)
        {
            if (configStore == null)
                throw new System.ArgumentNullException("configStore");
            else if (hardwareAsset == null)
                throw new System.ArgumentNullException("hardwareAsset");
            else if (prefix == null)
                throw new System.ArgumentNullException("prefix");
            else if (prefix == string.Empty)
                throw new System.ArgumentNullException("prefix");

            m_configStore = configStore;
            m_hardwareAsset = hardwareAsset;
            m_editingExistingLogicalName = false;
            // New, empty logical name and session objects; nothing is added to the store by this
            // method. The logical name gets its name and description only in Accept.
            m_logicalName = new Ivi.ConfigServer.Interop.IviLogicalNameClass();
            m_session = new Ivi.ConfigServer.Interop.IviSessionClass();
            m_session.HardwareAsset = m_hardwareAsset;

            // Initialize the logical name and description
            if (null != defaultValueBase && defaultValueBase != string.Empty)
            {
                string logicalName = GenerateUniqueLogicalName(configStore, defaultValueBase);
                // The resource string is a format with {0}, which is filled with the generated
                // name.
                string logicalNameDescription = String.Format(Agilent.TMToolkit.Utils.ResMgr.GetString("Default_Description"), logicalName);
                m_logicalNameTextBox.Text = logicalName;
                m_logicalNameDescriptionTextBox.Text = logicalNameDescription;
            }

            // Initialize controls with (default) data component values
            CopyDataComponentValuesToControls();
            // Runs after CopyDataComponentValuesToControls because that call sets the prefix box
            // from the new empty session. The prefix passed in here must win over it.
            m_prefixTextBox.Text = prefix; 
        }

        [CLSCompliant(false)]
        public void Setup(Ivi.ConfigServer.Interop.IviConfigStore configStore, Ivi.ConfigServer.Interop.IviHardwareAsset hardwareAsset, string prefix)
        {
            Setup(configStore, hardwareAsset, prefix, null);
        }

        /// <summary>
        /// Setup the editor for editing an existing logical name
        /// </summary>
        /// <param name="configStore"> Configuration store to validate logical name against</param>
        /// <param name="logicalName"> Existing logical name.  Must already have a session associate with it</param>
        [CLSCompliant(false)]
        public void Setup(Ivi.ConfigServer.Interop.IviConfigStore configStore, Ivi.ConfigServer.Interop.IviLogicalName logicalName)
        {
            if (configStore == null)
                throw new System.ArgumentNullException("configStore");
            else if (logicalName == null)
                throw new System.ArgumentNullException("logicalName");

            m_configStore = configStore;
            m_logicalName = logicalName;
            // The session comes from the existing logical name. Without one, the editor cannot
            // work, so this throws before any control is changed.
            m_session = m_logicalName.Session;

            if (m_session == null)
            {
                string message = String.Format(ResMgr.GetString("LogicalNameHasNoSession"), m_logicalName.Name);
                throw new IviInvalidItemException(message);
            }
            // In edit mode there is no hardware asset to set, because the existing session already
            // carries its own.
            m_hardwareAsset = null;
            m_editingExistingLogicalName = true;
            m_logicalNameTextBox.Text = m_logicalName.Name;
            m_logicalNameDescriptionTextBox.Text = m_logicalName.Description;

            // Initialize controls with (default) data component values
            CopyDataComponentValuesToControls();
        }

        /// <summary>
        /// Copies changes made in editor to underlying logical name and session.
        /// </summary>
        /// <param name="logicalName">The resulting logical name</param> 
        /// <param name="session">The resulting session</param> 
        [CLSCompliant(false)]
        public void Accept(ref Ivi.ConfigServer.Interop.IviLogicalName logicalName, ref Ivi.ConfigServer.Interop.IviSession session)
        {
            // Setup sets m_configStore, so a null value here means no overload of Setup has run
            // yet.
            if (m_configStore == null)
                throw new System.InvalidOperationException("Internal Error: Must call Setup() first");

            string name = m_logicalNameTextBox.Text;
            // The name is written only when it changes, so an edited entry keeps its stored name
            // object when the user leaves the name alone. Both the logical name and the session
            // get the same new name.
            if (name != m_logicalName.Name)
            {
                m_logicalName.Name = name;
                m_session.Name = name;
            }
            string description = m_logicalNameDescriptionTextBox.Text;
            // The description is written to both objects on every call, even when it is unchanged.
            m_logicalName.Description = description;
            m_session.Description = description;

            // This pushes the reset, identity-query and prefix values into the session. Nothing is
            // saved to m_configStore here, so storing the result is left to the caller.
            CopyControlValuesToDataComponents();
                        
            logicalName = m_logicalName;
            session = m_session;
        }
        #endregion

        #region UI Validation
        /// <summary>
        /// Whether the current set of data entered by user is valid.  Indicates failures using ErrorProvider and
        /// returns false if a failure is found
        /// </summary>
        /// <param name="displayValidationFailures">Not used; the error provider is always updated</param>
        public bool Validate(bool displayValidationFailures)
        {
            if (m_configStore == null)
                throw new System.InvalidOperationException("Internal Error: Must call Setup() first");

            // The empty string is set in every passing case too, so SetError clears any icon left
            // by an earlier failed check.
            string errorMessage = string.Empty;
            string logicalNameText = m_logicalNameTextBox.Text;
            bool valid = true;
            // An empty name is rejected before the store lookup, so NameExists is never called
            // with "".
            if (logicalNameText.Length == 0)
            {
                // Has to be a name
                valid = false;
                errorMessage = ResMgr.GetString("SessionEditor_NameEmpty");
            }
            else if (this.NameExists(logicalNameText))
            {
                // A name that is already in the store is still valid when it is the unchanged name
                // of the entry being edited. Otherwise editing an existing entry without renaming
                // it would always fail validation.
                if (m_editingExistingLogicalName == false || m_logicalName.Name != logicalNameText)
                {
                    // Don't already have a session with that name
                    valid = false;
                    errorMessage = String.Format(ResMgr.GetString("SessionEditor_NameExists"), logicalNameText);
                }
            }

            // Show UI
            m_errorProvider.SetError(m_logicalNameTextBox, errorMessage);
            // The icon alignment is set on every call to Validate, whether or not there is an
            // error.
            m_errorProvider.SetIconAlignment(m_logicalNameTextBox, ErrorIconAlignment.MiddleLeft);

            return valid;
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// NameExists() returns true if the specified Session or LogicalName is already in the Config Store.
        /// </summary>
        private bool NameExists(string name)
        {
            try
            {
                // The collection indexer throws when the name is absent, so a throw here means
                // "not found". Any other failure is treated the same way and makes the name look
                // free.
                Ivi.ConfigServer.Interop.IviSession session = (Ivi.ConfigServer.Interop.IviSession)this.m_configStore.Sessions[name];
                return true;
            }
            catch 
            {
                try
                {
                    // Session names and logical names are checked together. A name used by either
                    // one counts as taken, because Accept gives both objects the same name.
                    Ivi.ConfigServer.Interop.IviLogicalName logicalName = (Ivi.ConfigServer.Interop.IviLogicalName)this.m_configStore.LogicalNames[name];
                    return true;
                }
                catch 
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Find a unique name to plop in editor.  Will match pattern of defaultBase + " #" + i.
        /// </summary>
        /// <param name="configStore"> IviConfigStore to check against for duplicates</param>
        /// <param name="defaultBase"> Base of pattern for generation</param>
        private string GenerateUniqueLogicalName(Ivi.ConfigServer.Interop.IviConfigStore configStore, string defaultBase)
        {
            string result = defaultBase;
            // There is no upper bound, and the loop ends only when a free name is found. The first
            // try is the bare base, then base #1, base #2, and so on. For example, with "Scope"
            // and "Scope #1" taken, the result is "Scope #2".
            for (int i = 1; ; i++)
            {
                if (! this.NameExists(result))
                    break;
                result = defaultBase + " #" + i;
            }
            return result;
        }

        /// <summary>
        /// Copies UI values to corresponding data component values
        /// </summary>
        private void CopyControlValuesToDataComponents()
        {
            bool checkBoxValue = m_idQueryCheckBox.Checked;
            VxipnpSessionDriverTypeManager.SetIdQueryDataComponentValue(m_session, checkBoxValue);
            checkBoxValue = m_resetCheckBox.Checked;
            VxipnpSessionDriverTypeManager.SetResetDataComponentValue(m_session, checkBoxValue);
            string text = m_prefixTextBox.Text;
            VxipnpSessionDriverTypeManager.SetPrefixDataComponentValue(m_session, text);
        }

        /// <summary>
        /// Copies data component values to corresponding UI values
        /// </summary>
        private void CopyDataComponentValuesToControls()
        {
            bool checkBoxValue = VxipnpSessionDriverTypeManager.GetIdQueryDataComponentValue(m_session);
            m_idQueryCheckBox.Checked = checkBoxValue;
            checkBoxValue = VxipnpSessionDriverTypeManager.GetResetDataComponentValue(m_session);
            m_resetCheckBox.Checked = checkBoxValue;
            string text = VxipnpSessionDriverTypeManager.GetPrefixDataComponentValue(m_session);
            m_prefixTextBox.Text = text;
        }
        #endregion
    }
}
