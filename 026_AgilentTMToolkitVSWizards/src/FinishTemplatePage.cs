namespace Agilent.TMToolkit.VSWizards {
	using System;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;
	using System.Collections.Specialized;

	using Agilent.TMFramework.InternalUtils;
	using Agilent.TMFramework.InternalUtils.WinForms;

	using Ivi.ConfigServer.Interop;

	using EnvDTE;
	using VSLangProj;

	[ComVisible(false)]
	public partial class FinishTemplatePage : Agilent.TMFramework.InternalUtils.WinForms.InteriorPage {
		private System.Windows.Forms.Label m_summaryLabel;
		private System.Windows.Forms.TextBox m_summaryTextBox;

		private Agilent.TMFramework.InternalUtils.WinForms.WizardPage m_fromPage;

		/// <summary>
		/// Holds the help file to copy when leaving forward. An empty string means no copy. It is
		/// reset on every forward entry.
		/// </summary>
		private string m_copyVppF1HelpFileName;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FinishTemplatePage() {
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

		// Pure Virtual functions - these must be overriden in a derived class '
		
		// should we create a driver session?
		protected virtual bool CreateDriverSession {
			get {
				throw new NotImplementedException("Get Property CreateDriverSession was not Implemented");
			}
		}

		// should we save the config store?
		protected virtual bool SaveConfigStore {
			get {
				throw new NotImplementedException("Get Property SaveConfigStore was not Implemented");
			}
		}

		// driver session info
		protected virtual bool UseSessionFactory {
			get {
				throw new NotImplementedException("Get Property UseSessionFactory was not Implemented");
			}
		}
		
		protected virtual SessionDriverType SessionDriverType {
			get {
				throw new NotImplementedException("Get Property SessionDriverType was not Implemented");
			}
		}
		
		protected virtual string Prefix {
			get {
				throw new NotImplementedException("Get Property Prefix was not Implemented");
			}
		}

		/// <summary>
		/// Pairs by index with ProjectReferencesCopyLocal. Both arrays must have the same length,
		/// or leaving forward throws.
		/// </summary>
		protected virtual string[] ProjectReferences {
			get {
				throw new NotImplementedException("Property ProjectReferences was not Implemented");
			}
		}

		protected virtual bool[] ProjectReferencesCopyLocal {
			get {
				throw new NotImplementedException("Property ProjectReferencesCopyLocal was not Implemented");
			}
		}

		[CLSCompliant(false)]
		protected virtual void GetIviSessionInfo(ref IviLogicalName logicalName, ref IviSession session) {
			throw new NotImplementedException("Method GetIviSessionInfo was not Implemented");
		}

		[CLSCompliant(false)]
		protected virtual IviConfigStore IviConfigStore {
			get {
				throw new NotImplementedException("Property IviConfigStore was not Implemented");
			}
		}
		
		[CLSCompliant(false)]
		protected virtual Project Project {
			get {
				throw new NotImplementedException("Property Project was not Implemented");
			}
		}

		protected virtual bool AddReferencesAllowed {
			get {
				throw new NotImplementedException("Property AddReferencesAllowed was not Implemented");
			}
		}

		protected virtual bool AddReferences {
			get {
				throw new NotImplementedException("Property AddReferences was not Implemented");
			}
		}

		[CLSCompliant(false)]
		protected virtual DTE DTE {
			get {
				throw new NotImplementedException("Property DTE was not Implemented");
			}
		}

		protected virtual bool CalledFromDragDrop {
			get {
				throw new NotImplementedException("Property CalledFromDragDrop was not Implemented");
			}
		}

		[CLSCompliant(false)]
		protected virtual TextPoint DragDropStartPoint {
			get {
				throw new NotImplementedException("Property DragDropStartPoint was not Implemented");
			}
		}

		[CLSCompliant(false)]
		protected virtual TextPoint DragDropStopPoint {
			get {
				throw new NotImplementedException("Property DragDropStopPoint was not Implemented");
			}
		}
	
		[CLSCompliant(false)]
		protected virtual string DragDropReplacementPattern {
			get {
				throw new NotImplementedException("Property DragDropReplacementPattern was not Implemented");
			}
		}

		// Do we want to copy to the clipboard?
		protected virtual bool CodeGenAllowed {
			get {
				throw new NotImplementedException("Property CodeGenAllowed was not Implemented");
			}
		}

		protected virtual bool CopyToClipboard {
			get {
				throw new NotImplementedException("Property CopyToClipboard was not Implemented");
			}
		}

		protected virtual string CopyToClipboardData {
			get {
				throw new NotImplementedException("Property CopyToClipboardData was not Implemented");
			}
		}

		// this will allow us to retrieve the logical name if the user closed the 'paste' window
		// and didn't paste anything in the VB window
		protected virtual void SetContextParams() {
			throw new NotImplementedException("Method SetContextParams was not Implemented");
		}

		/// <summary>
		/// Only builds the summary text. The config store, project and editor are changed only in
		/// OnLeavingPageForward.
		/// </summary>
		protected override void OnEnteringPageForward(Agilent.TMFramework.InternalUtils.WinForms.WizardPage fromPage) {
			m_fromPage = fromPage;

			// Using the info in the ParentWizard, report what we are doing...
			string headerText = null;
			if (CreateDriverSession) {
				headerText = ResMgr.GetString("Finish_CreateDriverSession_Header");
			} else {
				headerText = ResMgr.GetString("Finish_GenerateCode_Header");
			}
			HeaderText = headerText;

			// lets build summary text to explain what will be done and check to see what we have selected to do
			// collect the substrings in a string collection to build an array for TextBox.Lines
			StringCollection strings = new StringCollection();

			// some unmanaged resource string we will use...
			string titleString = null;

			if (CreateDriverSession) {
				AddCreateSessionInfo(strings);
				strings.Add(" ");
			}

			// Add the project references to the project
			if (AddReferencesAllowed) {
				if (AddReferences) {
					Project aProject = Project;
					if (aProject != null) {
						// Add References
						string taiStr = ResMgr.GetString("Finish_Add_Project_Reference_Header");
						string str = string.Format(taiStr, aProject.Name);
						strings.Add(str);

						// add the drivers we are adding as references
						string indent = "  ";
						// Only file names are shown here. The full paths are what get added as
						// references.
						foreach (string prf in ProjectReferences) {
							string fnf = Path.GetFileName(prf);
							strings.Add(indent + fnf);
						}
					} else {
						string str = ResMgr.GetString("Finish_Add_Project_Reference_Header_None");
						strings.Add(str);
					}
				} else {
					string str = ResMgr.GetString("Finish_Add_Project_Reference_Header_None");
					strings.Add(str);
				}
			}

			if (CodeGenAllowed) {
				strings.Add(" ");

				// Add a tip about Copy to Clipboard
				if (CopyToClipboard) {
					// Shouldn't happen unless called from CreateDriverSession
					
					if (CalledFromDragDrop) {
						titleString = ResMgr.GetString("Finish_DragDrop_Add");
					} else {				
						titleString = ResMgr.GetString("Finish_LaunchPasteToolWindow");
					}
					strings.Add(titleString);
				} else {
					if (CalledFromDragDrop) {
						titleString = ResMgr.GetString("Finish_DragDrop_No_Add");
					} else {
						titleString = ResMgr.GetString("Finish_No_LaunchPasteToolWindow");
					}
					strings.Add(titleString);
				}
			}

			// Copy instrument driver F1 help if one was created
			m_copyVppF1HelpFileName = string.Empty;
			// Reset on every entry so that a file chosen on an earlier pass is not copied if the
			// file or folder has since gone.
			if (CreateDriverSession) {
				if (SessionDriverType == SessionDriverType.Vxipnp) {
					// get the help file name;
					string prefix = Prefix;
					string preExistingWrapperDll = VxipnpWrapperUtils.PathToExistingWrapper(prefix);
					string userCreatedWrapperDll = VxipnpWrapperUtils.UserCreatedWrapperFullFileName(prefix);
					// if we will be building a wrapper...
					if (preExistingWrapperDll != userCreatedWrapperDll) {
						// The pre-wrapped help is copied only when a new wrapper will be built.
						// That is the case when the existing-wrapper path differs from the
						// user-created one.
						string helpFileName = VxipnpWrapperUtils.F1HelpPreWrappedFullFileName(prefix);
						// if we find the help file...
						if (File.Exists(helpFileName)) {
							// see if we can find a F1 help directory for VisualStudio
							string f1HelpDir = this.VisualStudioF1HelpDir(this.DTE);
							// A null DTE gives an empty folder path. Directory.Exists returns
							// false for it, so nothing is queued for copying.
							if (Directory.Exists(f1HelpDir)) {
								// setup so we will copy the file
								m_copyVppF1HelpFileName = helpFileName;

								// add a blank line
								strings.Add(" ");

								// tell the user we will copy the help file...
								string filenameOnly = Path.GetFileName(m_copyVppF1HelpFileName);
								titleString = string.Format(ResMgr.GetString("Finish_F1Help_CopyingFile"), filenameOnly, f1HelpDir);
								strings.Add(titleString);
							}
						}
					}

				}
			}

			// Extract our results into a new array.
			int cnt = strings.Count;
			// TextBox.Lines takes a string array, so the collection is copied out.
			string[] lines = new string[cnt];
			strings.CopyTo(lines, 0);

			// load the result into the control
			m_summaryTextBox.Lines = lines;
		}
		
		protected override void OnLeavingPageBackward(ref Agilent.TMFramework.InternalUtils.WinForms.WizardPage toPage, ref bool cancelLeave) {
			// Pretend we are leaving straight through
			toPage = m_fromPage;
		}

		/// <summary>
		/// Steps run in this order: store the session, copy the help file, add references, insert
		/// the code, then call SetContextParams.
		/// </summary>
		protected override void OnLeavingPageForward(ref Agilent.TMFramework.InternalUtils.WinForms.WizardPage toPage, ref bool cancelLeave) {
			// Perform Actions needed to complete the Wizard...
			if (CreateDriverSession) {
				SessionDriverType driverType = this.SessionDriverType;
			
				try {
					IviLogicalName logicalName = null;
					IviSession session = null;
					this.GetIviSessionInfo(ref logicalName, ref session);
					IviConfigStore configStore = this.IviConfigStore;
					try {
						string sessionType = ConfigStoreUtils.SessionDriverTypeString(driverType);
						// The session type is written into the session before the session enters
						// the store.
						SessionDriverTypeManager.SetSessionTypeDataComponentValue(session, sessionType);

						// The session is added before the logical name is pointed at it and added.
						// If either Add fails, for example because the names already exist from an
						// earlier pass, the failure is swallowed and the remaining steps still
						// run.
						configStore.Sessions.Add(session);
						logicalName.Session = session; 
						configStore.LogicalNames.Add(logicalName);
					} catch (Exception) {
						// It's our fault for calling twice with the same names
						// so ignore it
					}
				} catch(Exception) {
					// Failures getting the session info or the store still reach the caller.
					throw;
				}

				// Copy the help file if appropriate...
				if (m_copyVppF1HelpFileName != string.Empty) {
					// Copying the help is best effort. Any failure, including an existing
					// destination file, is ignored.
					try {
						// Be sure we still have the help file...
						if (File.Exists(m_copyVppF1HelpFileName)) {
							// see if we can find a F1 help directory for VisualStudio
							string f1HelpDir = this.VisualStudioF1HelpDir(this.DTE);
							if (Directory.Exists(f1HelpDir)) {
								string filenameOnly = Path.GetFileName(m_copyVppF1HelpFileName);
								// For example, "<helpdir>\\drv.hlp" is copied to
								// "<f1HelpDir>\\drv.hlp".
								string destFileName = Path.Combine(f1HelpDir, filenameOnly);

								// let it fail if this file already exists
								File.Copy(m_copyVppF1HelpFileName, destFileName);
							}
						}
					} catch(Exception) {
						// Just ignore the exception
					}
				}
			}

			// Add the project references to the project
			if (AddReferencesAllowed) {
				if (AddReferences) {
					Project aProject = Project;
					if (aProject != null) {
						// Add References
						VSProject vsProject = aProject.Object as VSProject;
						if (vsProject != null) {
							string[] projectRefs = ProjectReferences;
							bool[] projectRefsCopyLocal = ProjectReferencesCopyLocal;
							// Each reference needs its own CopyLocal flag.
							if (projectRefs.Length != projectRefsCopyLocal.Length) {
								throw new InvalidOperationException("Internal Error: bad values for ProjectReferences and copyLocals");
							}
							int forCnt = projectRefsCopyLocal.Length;
							for(int i=0; i<forCnt; ++i) {
								string projDllName = projectRefs[i];
								try {
									// Each reference is added on its own. A failure shows a
									// warning and the loop continues with the next one.
									Reference projectReference = vsProject.References.Add(projDllName);
									projectReference.CopyLocal = projectRefsCopyLocal[i];
								} catch(Exception ex) {
									string msg = string.Format(ResMgr.GetString("Finish_AddReferenceFailed"), projDllName, ex.Message.ToString());
									string title = ResMgr.GetString("Finish_AddReferenceFailed_Title");
									MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
								}
							}
						}
					}
				}
			}
			
			 
			if (CodeGenAllowed) {
				if (CalledFromDragDrop) {
					// Do the insert
					TextPoint covTagPoint = this.DragDropStartPoint;
					EditPoint editPoint = covTagPoint.CreateEditPoint();
					string textToInsert = CopyToClipboardData;
					// Workaround a bug in the skeleton editor that inserted too much newlines
					string textToInsert2 = textToInsert.Replace("\r\r\n", "\r\n");
					editPoint.Insert(textToInsert2);
					// Insert leaves the edit point at the end of the new text. Formatting
					// therefore covers the whole inserted block, from the drop start point to that
					// end.
					editPoint.SmartFormat(covTagPoint);
				}
			}

			// setting us back to the parent's values - will get set later in the wizard
			if (CreateDriverSession) {
				SetContextParams();
			}
		}

		// Helper functions private to this class
		private string VisualStudioF1HelpDir(DTE aDTE) {
			// An empty result makes both Directory.Exists checks fail, which turns off help
			// copying.
			if (aDTE == null) {
				return string.Empty;
			}
			// For example, "X:\\VS\\Common7\\IDE\\devenv.exe" gives
			// "X:\\VS\\Common7\\IDE\\HTML\\XMLLinks\\1033".
			string installDir = Path.GetDirectoryName(aDTE.FullName);
			string relf1HelpDir = @"HTML\XMLLinks\1033";
			string f1HelpDir = Path.Combine(installDir, relf1HelpDir);
			return f1HelpDir;
		}
		
		/// <summary>
		/// Requires GetIviSessionInfo to return a non-null logical name. Its Name and Description
		/// are read without a check.
		/// </summary>
		private void AddCreateSessionInfo(StringCollection coll) {
			string indent = "  ";

			// one header line
			string titleString = ResMgr.GetString("Creating_Session_Header");
			coll.Add(titleString);

			// driver type
			SessionDriverType driverType = this.SessionDriverType;
			string driverTypeString = ConfigStoreUtils.SessionDriverTypeString(driverType);
			AddResString("Creating_Session_DriverType", coll, indent, driverTypeString);

			IviLogicalName logicalName = null;
			IviSession session = null;
			this.GetIviSessionInfo(ref logicalName, ref session);

			AddResString("Creating_Session_LogicalName", coll, indent, logicalName.Name);
			AddResString("Creating_Session_LogicalDescription", coll, indent, logicalName.Description);
			
			if (CreateDriverSession) {
				if (SaveConfigStore) {
					coll.Add(" ");
					titleString = ResMgr.GetString("AutoSaveConfigStore_yes");
					coll.Add(titleString);
				} else {
					coll.Add(" ");
					titleString = ResMgr.GetString("AutoSaveConfigStore_no");
					coll.Add(titleString);

					// Tell them to save the config store to persist the settings
					if (CopyToClipboard) {
						// The indent is argument {0} of the resource format.
						titleString = string.Format(ResMgr.GetString("AutoSaveConfigStore_no2"), indent);
						coll.Add(titleString);
					}
				}
			}
		}

		/// <summary>
		/// The resource must be a format string where {0} is the indent and {1} is the value. For
		/// example, "{0}Name: {1}" with "  " and "Dev1" gives "  Name: Dev1".
		/// </summary>
		void AddResString(string res, StringCollection coll, string indent, string val) {
			string fmt = ResMgr.GetString(res);
			string str = string.Format(fmt, indent, val);
			coll.Add(str);
		}
	}
}
