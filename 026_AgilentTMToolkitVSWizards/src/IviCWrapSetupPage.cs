using System;
using System.ComponentModel;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;


namespace Agilent.TMToolkit.VSWizards
{
	internal partial class IviCWrapSetupPage : WrapSetupTemplatePage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public IviCWrapSetupPage()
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
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Superclass Overrides

		protected override string Prefix
		{
			get
			{
				NewDriverSessionWizard w = ParentWizard as NewDriverSessionWizard;
				return w.Prefix;
			}
		}

		/// <summary>
		/// Set-only. The value is forwarded to the wizard's VXIPNP XML flag.
		/// </summary>
		protected override bool GenerateXmlFile
		{
			// not used for IVI-C, but must be set non-NULL
			set
			{
				NewDriverSessionWizard w = ParentWizard as NewDriverSessionWizard;
				w.VxipnpGenerateXmlFile = value;
			}
		}

		protected override WizardPage NextPage
		{
			get
			{
				NewDriverSessionWizard w = ParentWizard as NewDriverSessionWizard;
				return w.IviCWrapStatusPage;
			}
		}

		/// <summary>
		/// No check is made here. The value is whatever type the wizard is currently creating.
		/// </summary>
		protected override SessionDriverType SessionDriverType
		{
			get
			{
				NewDriverSessionWizard w = ParentWizard as NewDriverSessionWizard;

				// must be IVI-C or VXIPNP - depending on what the user has picked....
				return w.SessionDriverTypeBeingCreated;
			}
		}

		protected override void OnEnteringPageForward(WizardPage fromPage)
		{
			NewDriverSessionWizard w = ParentWizard as NewDriverSessionWizard;
			
			// This check runs before the base entry logic, so the base class never sets up this
			// page when code generation is off.
			if(!w.CodeGenAllowed)
				throw new InvalidOperationException("Internal Error - should not get to DriverWrapper from standalone InstrExplorer");

			base.OnEnteringPageForward(fromPage);
		}

		#endregion

	}
}
