/*
 * Hands the finish step of the new-driver-session wizard its settings by reading each one from the
 * parent NewDriverSessionWizard at the moment it is asked, so the page keeps no copies.
 * FinishTemplatePage's virtual members all throw NotImplementedException, and this class overrides
 * each of them. The base then uses these values in order: OnEnteringPageForward builds the summary
 * text from them. OnLeavingPageForward adds the session and logical name to the config store, adds
 * project references and inserts drag-drop code. It ends with SetContextParams. The page must be
 * hosted by a NewDriverSessionWizard; otherwise the as-cast gives null and each member throws
 * NullReferenceException.
 */
namespace Agilent.TMToolkit.VSWizards {
	using System;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Agilent.TMFramework.InternalUtils;
	using Agilent.TMFramework.InternalUtils.WinForms;

	using Ivi.ConfigServer.Interop;

	using EnvDTE;
	using VSLangProj;

	// will be a concrete class
	[System.Runtime.InteropServices.ComVisible(false)]
	internal partial class FinishPage : FinishTemplatePage {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FinishPage() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// This flag controls whether the base shows and stores the session and logical name,
		/// copies the F1 help and calls SetContextParams.
		/// </summary>
		protected override bool CreateDriverSession {
			get {
				// every wizardpage can get to it's parent wizard like this...
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.CreatingNewSession;
			}
		}

		protected override bool SaveConfigStore {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.SaveConfigStore;
			}
		}

		protected override bool UseSessionFactory {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.UseSessionFactory;
			}
		}
		
		/// <summary>
		/// The base copies an F1 help file only when this is Vxipnp and a wrapper will be built.
		/// </summary>
		protected override SessionDriverType SessionDriverType {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.SessionDriverTypeBeingCreated;
			}
		}
		
		protected override string Prefix {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.Prefix;
			}
		}

		/// <summary>
		/// The base pairs this array by index with ProjectReferencesCopyLocal and throws
		/// InvalidOperationException if the lengths differ. For example, reference 1 gets
		/// copy-local flag 1.
		/// </summary>
		protected override string[] ProjectReferences {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.ProjectReferencesForSessionDriverType();
			}
		}

		protected override bool[] ProjectReferencesCopyLocal {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.ProjectReferencesCopyLocalForSessionDriverType();
			}
		}

		[CLSCompliant(false)]
		protected override DTE DTE {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.DTE;
			}
		}

		[CLSCompliant(false)]
		protected override void GetIviSessionInfo(ref IviLogicalName logicalName, ref IviSession session) {
			NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

			logicalName = parent.IviLogicalName;
			session = parent.IviSession;
		}

		[CLSCompliant(false)]
		protected override IviConfigStore IviConfigStore {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.IviConfigStore;
			}
		}
		
		[CLSCompliant(false)]
		protected override Project Project {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.Project;
			}
		}

		/// <summary>
		/// AddReferencesAllowed reuses CodeGenAllowed, so references are listed and added only when
		/// code generation is allowed; AddReferences then decides.
		/// </summary>
		protected override bool AddReferencesAllowed {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.CodeGenAllowed;
			}
		}

		protected override bool AddReferences {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.AddReferences;
			}
		}

		// Do we want to copy to the clipboard?
		protected override bool CodeGenAllowed {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.CodeGenAllowed;
			}
		}

		protected override bool CalledFromDragDrop {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.CalledFromDragDrop;
			}
		}

		/// <summary>
		/// Used only when CodeGenAllowed and CalledFromDragDrop are both true. The base inserts
		/// CopyToClipboardData here, replacing each "\r\r\n" with "\r\n", and then smart-formats
		/// from this point.
		/// </summary>
		[CLSCompliant(false)]
		protected override TextPoint DragDropStartPoint {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.DragDropStartPoint;
			}
		}

		[CLSCompliant(false)]
		protected override TextPoint DragDropStopPoint {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.DragDropStopPoint;
			}
		}
	
		[CLSCompliant(false)]
		protected override string DragDropReplacementPattern {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;
				
				return parent.DragDropReplacementPattern;
			}
		}

		protected override bool CopyToClipboard {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;
				
				return parent.CopyToClipboard;
			}
		}

		protected override string CopyToClipboardData {
			get {
				NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;

				return parent.CopyToClipboardData;
			}
		}

		/// <summary>
		/// The base calls this last, and only when a session is created, so the logical name goes
		/// back through the parent after the config store and project are updated.
		/// </summary>
		protected override void SetContextParams() {
			NewDriverSessionWizard parent = base.ParentWizard as NewDriverSessionWizard;
			parent.ReturnIviLogicalName();
		}
	}
}
