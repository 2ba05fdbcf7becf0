namespace Agilent.TMToolkit.VSWizards {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Agilent.TMFramework.InternalUtils;
	using Agilent.TMFramework.InternalUtils.WinForms;
	using Agilent.TMToolkit.Utils;

	using Ivi.ConfigServer.Interop;

	using EnvDTE;


	/// <summary>
	/// Summary description for DirectIoConfigSessionPage.
	/// </summary>
	internal partial class DirectIoConfigSessionPage : Agilent.TMFramework.InternalUtils.WinForms.InteriorPage {
		private Agilent.TMToolkit.Utils.DirectIOLogicalNameSessionEditor m_directIOLogicalNameSessionEditor;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox m_SaveConfigFileCheckBox;

		private Agilent.TMFramework.InternalUtils.WinForms.WizardPage m_fromPage;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public DirectIoConfigSessionPage() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Records the page we came from, so Back can return straight to it. The parent is cast
		/// with 'as', so under any other wizard type 'parent' is null and the first member access
		/// throws.
		/// </summary>
		protected override void OnEnteringPageForward(Agilent.TMFramework.InternalUtils.WinForms.WizardPage fromPage) {
			m_fromPage = fromPage;

			NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

			m_SaveConfigFileCheckBox.Checked = parent.SaveConfigStore;

			// Get ready to edit
			IviHardwareAsset hardAsset = parent.IviHardwareAsset;
			IviConfigStore configStore = parent.IviConfigStore;

			// get the name of the DriverType for which we are supposed to create a session
			SessionDriverType driverType = parent.SessionDriverTypeBeingCreated;
			// Only DirectIO sessions are edited here. Any other type means the wizard routed here
			// by mistake, so entering the page throws.
			if (driverType != SessionDriverType.DirectIO) {
				throw new InvalidOperationException("Internal Error:  Bad SessionDriverType " + ConfigStoreUtils.SessionDriverTypeString(driverType) +
					"for this WizardPage");
			}

			// Set up the edit control
			m_directIOLogicalNameSessionEditor.Setup(configStore, hardAsset, "DirectIO");
		}
		
		/// <summary>
		/// Back goes to the page recorded on entry, not to whatever page the framework would pick.
		/// </summary>
		protected override void OnLeavingPageBackward(ref Agilent.TMFramework.InternalUtils.WinForms.WizardPage toPage, ref bool cancel) {
			// Pretend we are leaving straight through
			toPage = m_fromPage;
		}

		protected override void OnLeavingPageForward(ref Agilent.TMFramework.InternalUtils.WinForms.WizardPage toPage, ref bool cancel) {
			NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

			// The checkbox value is stored before validation, so it is kept even if validation
			// keeps the user on this page.
			parent.SaveConfigStore = m_SaveConfigFileCheckBox.Checked;
			IviConfigStore configStore = parent.IviConfigStore;

			// First validate and accept the changes from the page - don't move on if this page is not correct
			if (!m_directIOLogicalNameSessionEditor.Validate(true)) {
				// Validation failed: stay here. Nothing is handed to the parent.
				toPage = this;
				return;
			}

			IviLogicalName ivilogicalName = null;
			IviSession ivisession = null;

			try {
				// Accept fills both refs. Any exception passes unchanged to the caller.
				m_directIOLogicalNameSessionEditor.Accept(ref ivilogicalName, ref ivisession);
			} catch (Exception ex) {
				string msg = ex.Message;
				throw;
			}

			IviHardwareAsset hardwareAsset = parent.IviHardwareAsset;

			// The session is bound to the wizard's hardware asset before the parent receives it.
			// The finish page later adds this session and name to the store.
			ivisession.HardwareAsset = hardwareAsset;
			parent.IviLogicalName = ivilogicalName;
			parent.IviSession = ivisession;

			// Next move on to the results page - our checker validated we are OK
			if (parent.CodeGenAllowed) {
				// Without code generation there is no code page, so go straight to the finish
				// page.
				toPage = parent.GenCodePage;
			} else {
				toPage = parent.FinishPage;
			}
		}

		private void groupBox1_Enter(object sender, System.EventArgs e) {
		
		}
	}
}
