/*
 * Connects the shared wrapper-status template page to the New Driver Session wizard. Each override
 * reads its value from the parent NewDriverSessionWizard: the prefix, whether to generate an XML
 * file, the driver type being created and which page comes next. When the template asks for a
 * wrapper generator, this page builds one and also stores it on the wizard.
 */
using System.Windows.Forms;

using Agilent.TMFramework.InstrumentDriverInterop.Design;
using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMFramework.InternalUtils;


namespace Agilent.TMToolkit.VSWizards
{
    /// <summary>
    /// This is the wrapper status page for the Driver Session wizard.
    /// </summary>
    internal partial class VxipnpWrapStatusPage : WrapStatusTemplatePage
    {
        #region constructors

        public VxipnpWrapStatusPage() : base()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();

            this.NextButtonInitiallyEnabled = false;
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region overrides

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components starts as null and is only non-null if designer code assigns it, so
                // the check avoids a NullReferenceException.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override string Prefix
        {
            get
            {
                // The cast throws InvalidCastException if the page is hosted by any other wizard
                // type; every override here relies on it.
                NewDriverSessionWizard wizard = (NewDriverSessionWizard)this.ParentWizard;
                return wizard.Prefix;
            }
        }

        protected override bool GenerateXmlFile
        {
            get
            {
                NewDriverSessionWizard wizard = (NewDriverSessionWizard)this.ParentWizard;
                return wizard.VxipnpGenerateXmlFile;
            }
        }

        /// <summary>
        /// Creates a new wrapper generator
        /// </summary>
        protected override VxipnpWrapperGenerator NewVxipnpWrapperGenerator(string prefix)
        {
            NewDriverSessionWizard wizard = (NewDriverSessionWizard)this.ParentWizard;
            VxipnpWrapperGenerator g = new VxipnpWrapperGenerator(prefix);
            // Storing the generator on the wizard as well as returning it means the wizard and the
            // template share one instance. Each call replaces any generator stored earlier.
            wizard.VxipnpWrapperGenerator = g;
            return g;
        }

        protected override WizardPage NextPage
        {
            get
            {
                NewDriverSessionWizard wizard = (NewDriverSessionWizard)this.ParentWizard;
                return wizard.VxipnpConfigSessionPage;
            }
        }

        protected override SessionDriverType SessionDriverType
        {
            get
            {
                NewDriverSessionWizard wizard = (NewDriverSessionWizard)this.ParentWizard;
                return wizard.SessionDriverTypeBeingCreated;
            }
        }

        #endregion

    }

}
