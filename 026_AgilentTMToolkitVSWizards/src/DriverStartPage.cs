namespace Agilent.TMToolkit.VSWizards {
	using System.ComponentModel;
	using System.Windows.Forms;

	using Agilent.TMFramework.InternalUtils.WinForms;

	/// <summary>
	/// Summary description for StartPage.
	/// </summary>
	internal partial class DriverStartPage : Agilent.TMFramework.InternalUtils.WinForms.StartPage {

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		public DriverStartPage() {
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
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The body text depends on CodeGenAllowed. Both variants have three entries; the shorter
		/// one pads with an empty line (Mono's TextBox.Lines rejects a null line).
		/// </summary>
		protected override void OnEnteringPageForward(WizardPage fromPage) {
			NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;
			if (parent.CodeGenAllowed) {
				base.BodyText = new string[3] {
					ResMgr.GetString("StartPage_Text_Intro_GenCode"),
					ResMgr.GetString("StartPage_Text_OpenProject"),
					ResMgr.GetString("StartPage_Text_ClickNext"),
				};
			} else {
				// Two real lines plus an empty entry keep the array length at three.
				base.BodyText = new string[3] {
					ResMgr.GetString("StartPage_Text_Intro"),
					ResMgr.GetString("StartPage_Text_ClickNext"),
					string.Empty,
				};
			}

			// Must Call this at the end of the code, since it saves off our 'fromPage' -
			// our home grown code above may block our forward progress based on 'fromPage'
			base.OnEnteringPageForward(fromPage);
		}
	}
}
