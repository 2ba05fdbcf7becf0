using System;
using System.ComponentModel;
using System.Windows.Forms;

using Ivi.ConfigServer.Interop;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMToolkit.Utils;

namespace Agilent.TMToolkit.VSWizards
{
    internal partial class VxipnpConfigSessionPage : InteriorPage
    {
        VxipnpLogicalNameSessionEditor m_vxipnpLogicalNameSessionEditor;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox m_SaveConfigFileCheckBox;

        /// <summary>
        /// Back returns to whichever page led forward to this one.
        /// </summary>
        WizardPage m_fromPage = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public VxipnpConfigSessionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        // Inherited abstract members
        protected override void OnEnteringPageForward(WizardPage fromPage)
        {
            // Recorded only on forward entry; that is the page Back returns to.
            m_fromPage = fromPage;

            NewDriverSessionWizard wizard = ParentWizard as NewDriverSessionWizard;
            m_SaveConfigFileCheckBox.Checked = wizard.SaveConfigStore;

            IviConfigStore configStore = wizard.IviConfigStore;
            IviHardwareAsset hardwareAsset = wizard.IviHardwareAsset;

            SessionDriverType type = wizard.SessionDriverTypeBeingCreated;
            // This page only edits VXIplug&play sessions; any other type reaching it is an
            // internal error.
            if (type != SessionDriverType.Vxipnp)
            {
                throw new InvalidOperationException("Internal Error:  Bad SessionDriverType " + 
                    ConfigStoreUtils.SessionDriverTypeString(type) + "for this WizardPage");
            }

            string name = wizard.Prefix;
            // The driver prefix is passed for both name arguments.
            m_vxipnpLogicalNameSessionEditor.Setup(configStore, hardwareAsset, name, name);
        }

        protected override void OnLeavingPageBackward(ref WizardPage toPage, ref bool cancelLeave)
        {
            toPage = m_fromPage;
        }
        

        protected override void OnLeavingPageForward(ref WizardPage toPage, ref bool cancelLeave)
        {
            // Need to add all the necessary config store information and write it out 

            // Process the user entry...

            NewDriverSessionWizard wizard = ParentWizard as NewDriverSessionWizard;
            // Stored before validation, so the checkbox choice is kept even if leaving is
            // cancelled below.
            wizard.SaveConfigStore = m_SaveConfigFileCheckBox.Checked;
            // Get Config Store
            IviConfigStore configStore = wizard.IviConfigStore;

            // Set up the Logical name, Soft Option String, and Session
            bool success = m_vxipnpLogicalNameSessionEditor.Validate(true);
            // Invalid entries keep the user on this page to correct them.
            if (!success)
            {
                cancelLeave = true;
                return;
            }
            IviLogicalName iviLogicalName = null;
            IviSession iviSession = null;
            try
            {
                // Accept fills both references. Any exception propagates, so a failed accept never
                // leaves the page.
                m_vxipnpLogicalNameSessionEditor.Accept(ref iviLogicalName, ref iviSession);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;	// a very common exception is that the driver uses device sharing,
                    // and has an invalid RangeLists (SetAttributeValidValues)
                throw;
            }

            // Now add assignment(s) in the Config Store registry
            IviHardwareAsset hardwareAsset = wizard.IviHardwareAsset;
            // Links the new session to the instrument's hardware asset in the config store.
            iviSession.HardwareAsset = hardwareAsset;

            // Kept on the wizard for the code generation and finish steps.
            wizard.IviLogicalName = iviLogicalName;
            wizard.IviSession = iviSession;

            string savedClassName = null;
            string savedNameSpace = null;
            wizard.GetClassNameNameSpaceFromAssembly(ref savedClassName, ref savedNameSpace);
            // Null and empty both count as failure for either value.
            if (savedClassName == string.Empty || savedNameSpace == string.Empty || savedClassName == null || savedNameSpace == null)
            {   // e.g., VxipnpDataNotFoundException
                
                wizard.MessageBoxBadAssembly(ref savedClassName, ref savedNameSpace);
 
                // Disabled and cancelled together, so the user must change the entry before
                // continuing.
                NextButtonEnabled = false;  // user doesn't have the chance to edit the Logical
                // Name you could get Bad Assembly same name as project name
                cancelLeave = true; // let user make edits (can't continue) 
                return;
            }
            // For example, namespace "MyNs" and class "Scope" give "MyNs.Scope".
            string concatenatedName = savedNameSpace + "." + savedClassName;

            // Records the fully qualified type name on the session for later use.
            VxipnpSessionDriverTypeManager.SetTypeNameDataComponentValue(iviSession, concatenatedName);


            // Normal exit
            if (wizard.CodeGenAllowed)
            {
                toPage = wizard.GenCodePage;
            }
            else
            {
                toPage = wizard.FinishPage;
            }
        }

    }
}
