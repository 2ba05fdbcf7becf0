/*
 * Fills in the data hooks of GenCodeTemplatePage for a page hosted in NewDriverSessionWizard.
 * Nearly every override casts ParentWizard to that wizard and reads or writes the matching wizard
 * member. The session driver type, prefix, IVI session objects, project, references and clipboard
 * choices therefore live in the wizard, not in the page. The page's own state is the session
 * factory checkbox. It is loaded from the wizard when the page is entered going forward and stored
 * back when the page is left going forward. Toggling it asks the base page to rebuild its
 * clipboard text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMFramework.InstrumentDriverInterop.Design;
using EnvDTE;
using EnvDTE80;
using Ivi.ConfigServer.Interop;

namespace Agilent.TMToolkit.VSWizards
{
	internal partial class GenCodePage : Agilent.TMToolkit.VSWizards.GenCodeTemplatePage
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Its checked state is the page's answer for UseSessionFactory and is copied to and from
		/// the wizard during forward navigation.
		/// </summary>
		private CheckBox m_useSessionFactoryCheckBox;

		public GenCodePage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		//-----------------------------------------------------------------------------
		// overridden methods from base class that connect to the owning page for data
		//-----------------------------------------------------------------------------
		protected override bool HaveSessionDriverType
		{
			// Constant true, so this page always reports that a session driver type is available
			// through the property below.
			get { return true;}
		}

		/// <summary>
		/// Both accessors go to SessionDriverTypeBeingCreated on the wizard, so a value set by the
		/// template is kept in the wizard rather than in this page.
		/// </summary>
		protected override Agilent.TMFramework.InternalUtils.SessionDriverType SessionDriverType
		{
			get 
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				return wiz.SessionDriverTypeBeingCreated;
			}

			set 
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				wiz.SessionDriverTypeBeingCreated = value;						
			}
		}

		protected override bool HaveConfigStoreCapability
		{
			get { return true;}
		}

		protected override string IviConfigStorePath
		{
			get 
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				return wiz.IviConfigStorePath; 
			}
		}

		protected override string Prefix
		{
			get 
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				return wiz.Prefix; 
			}
			set 
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				wiz.Prefix = value; 
			}
		}

		/// <summary>
		/// Builds the class and namespace names from the driver's type name, which is read from the
		/// wizard's IviSession.
		/// </summary>
		protected override void GetClassNameNameSpace(ref string className, ref string nameSpace) 
		{
			NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
			Ivi.ConfigServer.Interop.IviSession session = wiz.IviSession;
			SessionDriverType sessionDriverTypeBeingCreated = wiz.SessionDriverTypeBeingCreated;
			string typeName = null;

			// Only the Vxipnp driver type reads the type name through the Vxipnp manager; every
			// other driver type uses the IviC manager.
			if (sessionDriverTypeBeingCreated == SessionDriverType.Vxipnp)
			{
				typeName = VxipnpSessionDriverTypeManager.GetTypeNameDataComponentValue(session);
			}
			else
			{
				typeName = IviCSessionDriverTypeManager.GetTypeNameDataComponentValue(session);
			}
			// Splits at the last dot: for Lib.Drivers.Scope the index is 11, so nameSpace becomes
			// Lib.Drivers and className becomes Scope.
			int index = typeName.LastIndexOf(".");
			nameSpace = typeName.Substring(0,index);
			className = typeName.Substring(index+1);
		}

		protected override string[] ProjectReferences
		{
			get 
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				return  wiz.ProjectReferencesForSessionDriverType();
			}
		}

		protected override string[] ProjectImportNamespaces
		{
			get 
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				return wiz.ProjectImportNamespacesForSessionDriverType();
			}
		}

		protected override void SetAssemblyNameNamespace(string className, string nameSpace)
		{
			NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
			wiz.SetAssemblyNameNamespace(className, nameSpace);		
		}

		/// <summary>
		/// Reads the checkbox directly, even while it is disabled; the value stored in the wizard
		/// on leaving also requires the box to be enabled.
		/// </summary>
		protected override bool UseSessionFactory
		{
			get { return this.m_useSessionFactoryCheckBox.Checked; }
		}

		protected override IviComDriverFinder IviComDriverFinder
		{
			get 
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				return wiz.IviComDriverFinder;
			}
		}

		[CLSCompliant(false)]
		protected override void GetIviInfo(ref Ivi.ConfigServer.Interop.IviHardwareAsset hwAsset, 
			ref Ivi.ConfigServer.Interop.IviLogicalName logicalName,
			ref Ivi.ConfigServer.Interop.IviSession session)
        {
			// All three ref outputs are overwritten with the wizard's current IVI objects,
			// whatever the caller passed in.
			NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
			hwAsset = wiz.IviHardwareAsset;
			logicalName = wiz.IviLogicalName;
			session = wiz.IviSession;
		}

		[CLSCompliant(false)]
		protected override EnvDTE.DTE DTE
		{
			get 
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				return wiz.DTE; 
			}
		}

        protected override bool EnableBackButton
		{
			get
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				// Back is enabled only while the wizard is creating a new session.
				if (wiz.CreatingNewSession == true)
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Write-only: the template hands the chosen project to the wizard, which keeps it.
		/// </summary>
		[CLSCompliant(false)]
		protected override EnvDTE.Project Project
		{
			set
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				wiz.Project = value;
			}
		}
        
		protected override bool AddReferences
		{
			set
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				wiz.AddReferences = value;
			}
		}
        
		protected override bool CalledFromDragDrop
		{
			get
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				return wiz.CalledFromDragDrop;
			}
		}

		/// <summary>
		/// The clipboard flag and text are write-only here and are simply forwarded to the wizard.
		/// </summary>
		protected override bool CopyToClipboard
		{
			set
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				wiz.CopyToClipboard = value;
			}
		}

		protected override string CopyToClipboardData
		{
			set
			{
				NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
				wiz.CopyToClipboardData = value;
			}
		}


		protected override bool CanLookupSessionDataComponents
		{
			get
			{
				return true;
			}
		}

		#region messages to-from the derived page
		//-----------------------------------------------------------------------------
		// messages to-from the derived page.  Template pages may talk to the
		// page class they are embedded into
		//-----------------------------------------------------------------------------
		protected override void ReGenerateClipboardText()
		{
			// Delegates to the base class's text generation so that the clipboard text is rebuilt
			// from the current settings, including UseSessionFactory.
			GenerateIoClipboardText();
		}
		#endregion

		#region WizardPage overridden methods
		protected override void OnEnteringPageForward(Agilent.TMFramework.InternalUtils.WinForms.WizardPage fromPage)
		{
			// always call the base class
			base.OnEnteringPageForward(fromPage);
			
			// do local work
			NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
			// Restores the checkbox from the wizard each time the page is entered going forward,
			// after the base class has done its own entry work.
			this.m_useSessionFactoryCheckBox.Checked = wiz.UseSessionFactory;
		}

		protected override void OnLeavingPageForward(ref Agilent.TMFramework.InternalUtils.WinForms.WizardPage toPage, ref bool cancelLeave)
		{
			// always call the base class
			base.OnLeavingPageForward (ref toPage, ref cancelLeave);

			// do local work
			NewDriverSessionWizard wiz = ParentWizard as NewDriverSessionWizard;
			// Stores true only if the box is both checked and enabled, so a box that is checked
			// but disabled records false.
			wiz.UseSessionFactory = this.m_useSessionFactoryCheckBox.Checked && m_useSessionFactoryCheckBox.Enabled;		
		}
		#endregion 
		
		/// <summary>
		/// Rebuilds the clipboard text whenever the box toggles, so the generated code follows the
		/// session factory choice.
		/// </summary>
		private void m_useSessionFactoryCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ReGenerateClipboardText();
		}
	}
}
