using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;


namespace Agilent.TMToolkit.VSWizards
{
	internal partial class IviCConfigSessionPage : InteriorPage
	{
		private Agilent.TMToolkit.Utils.IviCLogicalNameSessionEditor m_iviCLogicalNameSessionEditor;
		 
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox m_SaveConfigFileCheckBox;

		private WizardPage m_fromPage;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// IviCConfigSessionPage constructor.
		/// </summary>
		public IviCConfigSessionPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			
		}

		/// <summary>
		/// Cleans up any resources being used.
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
		/// <summary>
		/// Only IVI-C and IVI driver sessions are valid here. Any other type throws after the base
		/// entry logic has run, before the header or editor is set up.
		/// </summary>
		protected override void OnEnteringPageForward(WizardPage fromPage)
		{
			base.OnEnteringPageForward (fromPage);

			// The page that led here is kept because Back returns to it, not to a fixed page.
			m_fromPage = fromPage;
			NewDriverSessionWizard w = ParentWizard as NewDriverSessionWizard;
			m_SaveConfigFileCheckBox.Checked = w.SaveConfigStore;
			
			Ivi.ConfigServer.Interop.IviConfigStore configStore = w.IviConfigStore;
			Ivi.ConfigServer.Interop.IviHardwareAsset hwAsset = w.IviHardwareAsset;
			SessionDriverType type = w.SessionDriverTypeBeingCreated;
			if(	(type != SessionDriverType.IviC ) && (type != SessionDriverType.IviCom)	)
				throw new InvalidOperationException(	"Internal Error: Bad SessionDriverType " + 
						ConfigStoreUtils.SessionDriverTypeString(type) + 
						"for this WizardPage"					);
		
			string prefix = w.Prefix;
			string tmpl = ResMgr.GetString("Ivi_ConfigSession_Header");
			string sessionType = ConfigStoreUtils.SessionDriverTypeString(type);
			this.HeaderText = string.Format(tmpl, sessionType);
			// The driver prefix is passed for both prefix arguments.
			m_iviCLogicalNameSessionEditor.Setup(configStore, hwAsset, prefix, prefix);
		}


		protected override void OnLeavingPageBackward(ref WizardPage toPage, ref bool cancelLeave)
		{
			// Go back where we came from....
			toPage = m_fromPage;
		}

		protected override void OnLeavingPageForward(ref WizardPage toPage, ref bool cancelLeave)
		{
			NewDriverSessionWizard w = ParentWizard as NewDriverSessionWizard;
			// The checkbox choice is saved before validation, so it is kept even when leaving is
			// cancelled.
			w.SaveConfigStore = m_SaveConfigFileCheckBox.Checked;
			
			Ivi.ConfigServer.Interop.IviConfigStore configStore = w.IviConfigStore;
			
			// A failed check keeps the user on this page, and nothing is accepted or stored on the
			// wizard.
			bool success = m_iviCLogicalNameSessionEditor.Validate(true);
			if(success == false)
			{
				cancelLeave = true;
				return;
			}

			Ivi.ConfigServer.Interop.IviLogicalName ln = null;
			Ivi.ConfigServer.Interop.IIviDriverSession ids = null;

			try
			{
				// Accept fills both the logical name and the driver session. Later steps use the
				// session without a null check.
				m_iviCLogicalNameSessionEditor.Accept(ref ln, ref ids);
			}
			catch(System.Exception e)
			{
				string s = e.Message;
				throw;
			}

			Ivi.ConfigServer.Interop.IviHardwareAsset hwAsset = w.IviHardwareAsset;

			ids.HardwareAsset = hwAsset;


			SessionDriverType sessionType = w.SessionDriverTypeBeingCreated;
			
			string prefix = w.Prefix;


			// Set the IviSoftwareModule type (IviC, IviDriver)
			Ivi.ConfigServer.Interop.IviSoftwareModule iviSoftwareModule = null;
			try
			{
				// The entry check allows only two types, so the COM finder handles IVI driver
				// sessions.
				if(sessionType == SessionDriverType.IviC)
				{
					iviSoftwareModule = w.IviCDriverFinder.GetIviSoftwareModule(prefix);
				}
				else
				{
					iviSoftwareModule = w.IviComDriverFinder.GetIviSoftwareModule(prefix);
				}
			}
			catch(System.Runtime.InteropServices.COMException)
			{
				// Driver has either been uninstalled or is no longer registered : error!
				throw;
			}
			catch(Exception)
			{
				// Should never happen
				throw;
			}

			ids.SoftwareModule = iviSoftwareModule;


			// Hold on to those objects for later use.....
			w.IviLogicalName = ln;
			// This cast assumes the accepted driver session also implements IviSession.
			w.IviSession = (Ivi.ConfigServer.Interop.IviSession) ids;

			// For IVI-C, An IVI Component's TypeName data component value is set to the name of the IviSession
			if(sessionType == SessionDriverType.IviC)
			{
				string driverClassName = string.Empty;
				string driverNamespace =  string.Empty;
				
				// get the name space and class name from the selected assembly
				w.GetClassNameNameSpaceFromAssembly(ref driverClassName, ref driverNamespace);
				// The logical name and session are already stored on the wizard when this cancels.
				// Next stays disabled until something enables it again.
				if(driverClassName == string.Empty || driverNamespace ==  string.Empty)
				{
					// Something went wrong while getting class name or namespace
					w.MessageBoxBadAssembly(ref driverClassName, ref driverNamespace);
					NextButtonEnabled = false;
					cancelLeave = true;
					return;
				}

				// For example, namespace "Ns" and class "Drv" give "Ns.Drv".
				string iviComponentName = driverNamespace + @"." + driverClassName; 

				// we have to set the TypeName custom component value on the driver session's ids to the iviComponent name
				// we do this with the IviCSessionDriverTypeManager
				// NOTE: we do not fire the IviSessionChanged event because the ConfigEditor
				// is not initilaized to support fireing that event
				Agilent.TMFramework.InternalUtils.IviCSessionDriverTypeManager.SetTypeNameDataComponentValue((Ivi.ConfigServer.Interop.IviSession) ids, iviComponentName);
			}

			// Code generation may be disallowed. In that case the wizard skips straight to the
			// finish page.
			if(w.CodeGenAllowed)
				toPage = w.GenCodePage;
			else
				toPage = w.FinishPage;
		}
		#endregion

		private void IviCConfigSessionPage_Load(object sender, System.EventArgs e)
		{
		
		}

	}
}
