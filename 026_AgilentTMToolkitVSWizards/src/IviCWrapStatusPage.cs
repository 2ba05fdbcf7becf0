/*
 * Fills in the settings of a shared wrap-status wizard page for IVI-C drivers by reading each one
 * from the parent wizard, which is cast to NewDriverSessionWizard. The prefix, the XML-file flag,
 * the next page and the driver type all come from that wizard. The wrapper generator this page
 * creates is also assigned to the wizard. The page starts with its Next button disabled.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.Win32;

using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMFramework.InstrumentDriverInterop.Design;
using Agilent.TMToolkit.Utils;

namespace Agilent.TMToolkit.VSWizards
{
	/// <summary>
	/// Wizard page showing the status of wrapping an IVI-C driver.
	/// </summary>
	internal partial class IviCWrapStatusPage : WrapStatusTemplatePage
	{
		/// <summary>
		/// Designer container; it is disposed in Dispose only when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public IviCWrapStatusPage()
		{
			// This call is required by the Windows Form designer.
			InitializeComponent();

			// Do not initialize next button as enabled.
			this.NextButtonInitiallyEnabled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on explicit disposal, but the base Dispose runs either
			// way.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        protected override string Prefix
        {
            get
            {
                // This needs ParentWizard to be a NewDriverSessionWizard; otherwise the as-cast
                // gives null and the next line throws.
                NewDriverSessionWizard wizard = this.ParentWizard as NewDriverSessionWizard;
                return wizard.Prefix;
            }
        }

        protected override bool GenerateXmlFile
        {
            get
            {
                NewDriverSessionWizard wizard = this.ParentWizard as NewDriverSessionWizard;
                return wizard.VxipnpGenerateXmlFile;
            }
        }

        protected override IviCWrapperGenerator NewIviCWrapperGenerator(string prefix)
        {
            NewDriverSessionWizard wizard = this.ParentWizard as NewDriverSessionWizard;
            IviCWrapperGenerator gen = new IviCWrapperGenerator(prefix);
            // The new generator is assigned to the wizard before it is returned.
            wizard.IviCWrapperGenerator = gen;
            return gen;
        }

        protected override WizardPage NextPage
        {
            get
            {
                NewDriverSessionWizard wizard = this.ParentWizard as NewDriverSessionWizard;
                return wizard.IviCConfigSessionPage;
            }
        }

        protected override SessionDriverType SessionDriverType
        {
            get
            {
                NewDriverSessionWizard wizard = this.ParentWizard as NewDriverSessionWizard;
                return wizard.SessionDriverTypeBeingCreated;
            }
        }
    }
}
