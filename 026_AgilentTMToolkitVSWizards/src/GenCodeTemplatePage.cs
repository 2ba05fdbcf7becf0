using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

using System.Windows.Forms;

using Microsoft.Win32;

using Ivi.ConfigServer.Interop;	// For IviHardwareAsset and IviLogicalname

using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;

using SessionDriverType = Agilent.TMFramework.InternalUtils.SessionDriverType;
using EnvDTE;
using VSLangProj;

namespace Agilent.TMToolkit.VSWizards	
{
	[ComVisible(false)]
	public partial class GenCodeTemplatePage : InteriorPage
	{
		private System.Windows.Forms.CheckBox m_addReferencesCheckBox;
		private System.Windows.Forms.ComboBox m_projectReferencesComboBox;
		private System.Windows.Forms.TextBox m_addToClipboardTextBox;
		private System.Windows.Forms.Label m_dicLabel;
		private System.Windows.Forms.CheckBox m_launchPasteToolCheckBox;
		private Hashtable m_projects;
		private System.ComponentModel.IContainer components = null;
		private bool m_wantExtraSpaceBetweenLaunchToolAndPreviewLabel = false;
		private Agilent.TMFramework.InternalUtils.WinForms.WizardPage m_fromPage = null;

		// Code model language ids
		private static class Language
		{
			/// <summary>
			/// These are compared with CodeModel.Language by exact string equality.
			/// </summary>
			public const string VB = "{B5E9BD33-6D3E-4B5D-925E-8A43B79820B4}";
			public const string CSharp = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";
			public const string Cpp = "{B5E9BD32-6D3E-4B5D-925E-8A43B79820B4}";
			public const string ManagedCpp = "{B5E9BD36-6D3E-4B5D-925E-8A43B79820B4}";
		}

		public GenCodeTemplatePage()
		{
			InitializeComponent();

			m_projects	 = new Hashtable();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The base members throw NotImplementedException; a derived page must override every
		/// member this page reads.
		/// </summary>
		protected virtual bool HaveSessionDriverType
		{
			get 
			{
				throw new NotImplementedException("Get Property HaveSessionDriverType was not Implemented");
			}
		}

		protected virtual SessionDriverType SessionDriverType
		{
			get
			{
				throw new NotImplementedException("Get Property SessionDriverType was not Implemented");
			}
			set
			{
				throw new NotImplementedException("Set Property SessionDriverType was not Implemented");
			}
		}

		protected virtual void GetClassNameNameSpace(ref string className, ref string nameSpace)
		{
			throw new NotImplementedException("Method GetClassNameNameSpace was not Implemented");
		}

		protected virtual bool HaveConfigStoreCapability
		{
			get 
			{
				throw new NotImplementedException("Get Property HaveConfigStoreCapability was not Implemented");
			}
		}

		protected virtual string IviConfigStorePath
		{
			get 
			{
				throw new NotImplementedException("Get Property IviConfigStorePath was not Implemented");
			}
		}

		protected virtual string Prefix
		{
			set
			{
				throw new NotImplementedException("Get Property Prefix was not Implemented");
			}
			get
			{
				throw new NotImplementedException("Set Property Prefix was not Implemented");
			}
		}

		protected virtual string[] ProjectReferences
		{
			get
			{
				throw new NotImplementedException("Property ProjectReferences was not Implemented");
			}
		}

		protected virtual string[] ProjectImportNamespaces
		{
			get
			{
				throw new NotImplementedException("Property ProjectImportNamespaces was not Implemented");
			}
		}

		protected virtual string ClassName
		{
			get
			{
				throw new NotImplementedException("Property ClassName was not Implemented");
			}
		}

		
		protected virtual void SetAssemblyNameNamespace(string className, string nameSpace)
		{
			throw new NotImplementedException("Method SetAssemblyNameNamespace was not Implemented");
		}
	
		protected virtual bool UseSessionFactory
		{
			get
			{
				throw new NotImplementedException("Property UseSessionFactory was not Implemented");
			}
		}

		protected virtual IviComDriverFinder IviComDriverFinder
		{
			get
			{
				throw new NotImplementedException("Property IviComDriverFinder was not Implemented");
			}
		}
		
		[CLSCompliant(false)]
		protected virtual void GetIviInfo(ref IviHardwareAsset hwAsset, ref IviLogicalName logicalName, ref IviSession session)
		{
			throw new NotImplementedException("Method GetIviInfo was not Implemented");
		}

		[CLSCompliant(false)]
		protected virtual DTE DTE
		{
			get
			{
				throw new NotImplementedException("Property DTE was not Implemented");
			}
		}

		protected virtual bool EnableBackButton
		{
			get
			{
				throw new NotImplementedException("Property EnableBackButton was not Implemented");
			}
		}

		[CLSCompliant(false)]
		protected virtual EnvDTE.Project Project
		{
			set
			{
				throw new NotImplementedException("Property Project was not Implemented");
			}
		}

		protected virtual bool AddReferences
		{
			set
			{
				throw new NotImplementedException("Property DoAddReferences was not Implemented");
			}
		}

		protected virtual bool CalledFromDragDrop
		{
			get
			{
				throw new NotImplementedException("Property CalledFromDragDrop was not Implemented");
			}
		}

		protected virtual bool CopyToClipboard
		{
			set
			{
				throw new NotImplementedException("Property DoCopyToClipboard was not Implemented");
			}
		}

		protected virtual string CopyToClipboardData
		{
			set
			{
				throw new NotImplementedException("Property CopyToClipboardData was not Implemented");
			}
		}

		protected virtual bool CanLookupSessionDataComponents
		{
			get 
			{
				throw new NotImplementedException("Property CanLookupSessionDataComponents was not Implemented");
			}
		}

		protected virtual string VeeNamespace
		{
			get
			{
				// should not have to implement, unless using Vee.
				throw new NotImplementedException("Property VeeNamespace was not Implemented");
			}
		}

		protected override void OnEnteringPageForward(Agilent.TMFramework.InternalUtils.WinForms.WizardPage fromPage)
		{
			// set this here, but only use LastPage
			NextButtonInitiallyEnabled = true;

			// record the page we are coming from, so we can go back to the right page
			m_fromPage = fromPage;

			// never show checkbox, we do the function implicitly when drag-drop
			if( CalledFromDragDrop )
			{
				// In drag-drop the snippet is copied without asking, so the box is hidden.
				m_launchPasteToolCheckBox.Visible = false;
			}

			if( HaveSessionDriverType )
			{
				SessionDriverType sessionDriverType = SessionDriverType;
				string s1 = ConfigStoreUtils.SessionDriverTypeString(sessionDriverType);
				string s2 = ResMgr.GetString("GenCode_Label");

				if (sessionDriverType == SessionDriverType.DirectIO)
				{
					string s = ConfigStoreUtils.SessionDriverTypeString(sessionDriverType);

				}
			}

			if (!EnableBackButton)
			{
				BackButtonEnabled = false;
			}

			// Rebuild the list of project from the project references.

			m_projects.Clear();
			// Both collections are cleared together so that every combo item keeps a matching
			// entry in m_projects.
			m_projectReferencesComboBox.Items.Clear();

			bool haveProject = false;

			DTE dte = this.DTE;
			if( dte != null)
			{
				EnvDTE.Solution solution = dte.Solution;
				string projectName = String.Empty;

				// This has a project list if file is open.  
				if( solution.Projects.Count == 0)
				{
					m_addReferencesCheckBox.Checked = false;
					m_addReferencesCheckBox.Enabled = false;
				}
				else
				{
					Project curProj;
					bool okProj;

					// The enumerator is walked by hand and disposed in finally when it implements
					// IDisposable, matching what foreach does.
					IEnumerator enumerator = solution.Projects.GetEnumerator();
					try
					{
						while( enumerator.MoveNext() )
						{
							curProj = (Project) enumerator.Current;

							okProj = IsSupportedLanguage(curProj);
							if(okProj)
							{
								projectName = curProj.Name;
								m_projectReferencesComboBox.Items.Add(curProj.Name);
								// Project names are the keys both here and in the combo box, and
								// the two stay in step. Hashtable.Add throws if two supported
								// projects share a name.
								m_projects.Add(curProj.Name, curProj);
							}
						}
					}
					finally
					{
						IDisposable disposableEnumerator = enumerator as IDisposable;
						if( disposableEnumerator != null )
						{
							disposableEnumerator.Dispose();
						}
					}
				
					// try selecting the active project
					Array activeProjects = (Array) dte.ActiveSolutionProjects;
					// Only the first active project is tried. It is selected only if it passed the
					// language filter and is in the list.
					if( activeProjects.Length > 0 )
					{
						// if language not good, this won't work.
						Project activeProj = activeProjects.GetValue(0) as Project; 
						if( activeProj != null)
						{
							int index = m_projectReferencesComboBox.Items.IndexOf(activeProj.Name);
							if( index >= 0 )	// select it
							{
								// Setting the index fires SelectedIndexChanged, which regenerates
								// the snippet for this project's language. The items were just
								// cleared, so the index always changes.
								m_projectReferencesComboBox.SelectedIndex = index;

								haveProject = true;
							}
						}
					}
				}
			}

			// With no usable project, both options are forced off and the text is regenerated
			// here. SelectedIndexChanged never fired, so it would otherwise not be regenerated.
			if( !haveProject)
			{
				m_addReferencesCheckBox.Checked = false;
				m_addReferencesCheckBox.Enabled = false;

				m_launchPasteToolCheckBox.Checked = false;
				m_launchPasteToolCheckBox.Enabled = false;

				ReGenerateClipboardText();

				// Context-dependent title:
				if( SupportManagedCpp() )
				{
					// C#, Visual Basic.NET, Managed C++
					SubHeaderText = ResMgr.GetString("GenCode_SubHeader_WithOutProject_VBCSMCpp");
					HeaderText = ResMgr.GetString("GenCode_Header_WithOutProject");
				}
				else
				{
					SubHeaderText = ResMgr.GetString("GenCode_SubHeader_WithOutProject_VBCS");
					HeaderText = ResMgr.GetString("GenCode_Header_WithOutProject");
				}
			}
			else
			{
				SubHeaderText = ResMgr.GetString("GenCode_SubHeader_WithProject");
				HeaderText = ResMgr.GetString("GenCode_Header_WithProject");
			}
		}
		
		protected override void OnEnteringPageBackward(Agilent.TMFramework.InternalUtils.WinForms.WizardPage fromPage)
		{
			if( !EnableBackButton )
			{
				BackButtonEnabled = false;
			}
		}

		protected override void OnLeavingPageBackward(ref Agilent.TMFramework.InternalUtils.WinForms.WizardPage toPage, ref bool cancelLeave)
		{
			// Back always returns to the page recorded on forward entry, not to the wizard's
			// default previous page.
			toPage = m_fromPage;
		}
  
		// Called before page is left.
		// The leavingPage is the page that is being left,
		// and toPage is the page that is being switched to.
		// May change the value of toPage if you must go somewhere else.
		// Set cancelLeave to true if you do not want to leave.
		protected override void OnLeavingPageForward(ref Agilent.TMFramework.InternalUtils.WinForms.WizardPage toPage, ref bool cancelLeave)
		{
			// If addReferences is checked, set the project member (this may cause problems if the user
			// shifts focus while this page is showing.  If we can, we should only validate on page change,
			// maybe like Next or Previous being pushed or page change.)

			if( m_addReferencesCheckBox.Enabled && m_addReferencesCheckBox.Checked)
			{
				// get project from project list.
				
				string projName = (string)m_projectReferencesComboBox.SelectedItem;
				EnvDTE.Project projObj = (EnvDTE.Project) m_projects[projName];

				Project = projObj;
			}
			else
			{
				Project = null;
			}

			// An option counts only when its box is both enabled and checked.
			AddReferences = m_addReferencesCheckBox.Enabled && m_addReferencesCheckBox.Checked;
			CopyToClipboard = m_launchPasteToolCheckBox.Checked && m_launchPasteToolCheckBox.Enabled;
			CopyToClipboardData = m_addToClipboardTextBox.Text;

			if( HaveSessionDriverType )
			{
				if( LaunchPasteToolChecked )
				{
					SessionDriverType sessionDrvType = SessionDriverType;
				
					if( sessionDrvType == SessionDriverType.Vxipnp ||
						sessionDrvType == SessionDriverType.IviC )
					{
						// Check if dlls are in path.  VXI is necessary, IviC is not.
						string systemPath = System.Environment.GetEnvironmentVariable("PATH");
						// If PATH is not set at all, no check is made and no warning is shown.
						if (systemPath != null)
						{
							systemPath = systemPath.ToLower();

							if( sessionDrvType == SessionDriverType.Vxipnp )
							{
								string dir = VxipnpDriverFinder.VxipnpDriverBinDir;

								// PATH and the folder are both lowercased, so the match ignores
								// case. It is a plain substring test: any PATH text containing the
								// folder counts as found, including a longer folder that starts
								// with it.
								string dir1 = dir.ToLower(); // we always want to search for this

								// if this succeeds, then we must have prefix_32.dll in our PATH
								int findingOne = systemPath.IndexOf( dir1 );

								// Now there is a nasty long vs short path thing to deal with.
								// In in Windows XP, SystemRoot and ProgramFiles(x86) dirs are "Program Files"
								// by default.  However, the short path is progra~1, and as long as you 
								// use this path to specify the prefix directory, it does not fail.
								// However, careful here:  if you specify Program Files in the PATH variable, 
								// Windows XP always returns the long path via  Environment::GetFolderPath() 
								// (not by specifying the short path here.)  It is somewhat unpredictable then as
								// which version we will have in our PATH, and our indexOf fails.
								// So, the following is a work-around which we need. 

								if( findingOne < 0)
								{
									// Both strings are already lowercased, so only the
									// all-lowercase form needs replacing. For example "c:\program
									// files\vendor\bin" is retried as "c:\progra~1\vendor\bin",
									// which covers a PATH entry written in short form.
									string dir2 = dir1.Replace("program files", "progra~1");

									findingOne = systemPath.IndexOf( dir2 );
								}

								if( findingOne < 0 )
								{
									string msgTemplate = ResMgr.GetString("VisaBin_NotInPath");
									string prefixName = System.IO.Path.Combine(dir, "prefix_32.dll");

									string message = String.Format(msgTemplate, prefixName, dir);
									string title = ResMgr.GetString("VisaBin_NotInPath_Title");

									MessageBoxButtons buttons = MessageBoxButtons.OK;
									MessageBoxIcon icon = MessageBoxIcon.Warning;
									
									MessageBox.Show(this, message, title, buttons, icon);
								}
							}

							else if( sessionDrvType == SessionDriverType.IviC )
							{
								// Check if dlls are in path.  VXI is necessary, IviC is not.
								string dir = IviCDriverFinder.IviCDriverBinDir;

								// Lowercased for the same case-insensitive substring test against
								// PATH as in the VXIplug&play branch.
								string dir1 = dir.ToLower(); // we always want to search for this

								// if this succeeds, then we must have prefix_32.dll in our PATH
								int findingOne = systemPath.IndexOf( dir1 );

								// Now there is a nasty long vs short path thing to deal with.
								// In in Windows XP, SystemRoot and ProgramFiles(x86) dirs are "Program Files"
								// by default.  However, the short path is progra~1, and as long as you 
								// use this path to specify the prefix directory, it does not fail.
								// However, careful here:  if you specify Program Files in the PATH variable, 
								// Windows XP always returns the long path via  Environment::GetFolderPath() 
								// (not by specifying the short path here.)  It is somewhat unpredictable then as
								// which version we will have in our PATH, and our indexOf fails.
								// So, the following is a work-around which we need. 

								if( findingOne < 0)
								{
									// Same short-path retry as the VXIplug&play branch. For
									// example "c:\program files\ivi\bin" is retried as
									// "c:\progra~1\ivi\bin".
									string dir2 = dir1.Replace("program files", "progra~1");

									findingOne = systemPath.IndexOf( dir2 );
								}

								if( findingOne < 0 )
								{
									string msgTemplate = ResMgr.GetString("IviCBin_NotInPath");
									string prefixName = System.IO.Path.Combine(dir, "prefix_32.dll");

									string message = String.Format(msgTemplate, prefixName, dir);
									string title = ResMgr.GetString("IviCBin_NotInPath_Title");

									MessageBoxButtons buttons = MessageBoxButtons.OK;
									MessageBoxIcon icon = MessageBoxIcon.Warning;
									
									MessageBox.Show(this, message, title, buttons, icon);
								}
							}
						}
					} // if application
				} // if launchtool
			} // if HaveSessionDriverType
		}

		// The wizard can have its own behavior if it does not want the 
		// user to launch the BIN directory

		protected bool LaunchPasteToolChecked
		{
			get
			{
				return m_launchPasteToolCheckBox.Checked;
			}
		}

		#region Public properties

		[Localizable(true),
		Category("Wizard"),
		Description("Want extra space (1 checkbox height) between 'Launch Tool' and Preview Label.")]
		public bool ExtraSpaceBetweenLaunchToolAndPreviewLabel
		{
			get
			{
				return m_wantExtraSpaceBetweenLaunchToolAndPreviewLabel;
			}
			set
			{
				// move the preview label and text box down to make room
				// for an extra checkbox.

				if ( value != m_wantExtraSpaceBetweenLaunchToolAndPreviewLabel )
				{
					m_wantExtraSpaceBetweenLaunchToolAndPreviewLabel = value;
					if ( m_wantExtraSpaceBetweenLaunchToolAndPreviewLabel == true )
					{
						// The label sits 4 pixels below the checkbox, plus 24 pixels for one extra
						// checkbox row. The text box shrinks by the same 24 pixels, so its bottom
						// edge stays put.
						m_dicLabel.Top = m_launchPasteToolCheckBox.Bottom + 4 + 24;
						m_addToClipboardTextBox.Top = m_dicLabel.Bottom;
						// make room
						m_addToClipboardTextBox.Height = m_addToClipboardTextBox.Height - 24;
					}
					else
					{
						// This reverses the extra-space layout exactly. Because the setter acts
						// only when the value changes, repeated sets never accumulate offsets.
						m_dicLabel.Top = m_launchPasteToolCheckBox.Bottom + 4;
						m_addToClipboardTextBox.Top = m_dicLabel.Bottom;
						m_addToClipboardTextBox.Height = m_addToClipboardTextBox.Height + 24;
					}
				}
			}
		}

		#endregion


		#region Overrides

		protected virtual void m_launchPasteToolCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void m_addReferencesCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The project list is usable only while references are to be added.
			m_projectReferencesComboBox.Enabled = m_addReferencesCheckBox.Checked;
		}

		private void m_projectReferencesComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ReGenerateClipboardText();
		}


		#endregion

		#region Utilities

		/// <summary>
		/// Derived pages must override this. It runs on entry when there is no project, and on
		/// every project selection change.
		/// </summary>
		protected virtual void ReGenerateClipboardText()
		{
			throw new NotImplementedException("Set Property SessionDriverType was not Implemented");
		}


		protected void GenerateVeeClipboardText()
		{
			//
			// Programmer, here is the vee clipboard code:
			//

			StringWriter generatedClipboardCode = new StringWriter();

			string langProjType = null;
			GetProjectLanguage(ref langProjType);
			string langCommentPrefix = string.Empty;
			string langUsingImports = string.Empty;
			string langStatementSuffix = string.Empty;
			string langTypeNamePtr = string.Empty;
			string langInstanceMethodDeref = string.Empty;
			string langStaticMethodDeref = string.Empty;
			string langStringType = string.Empty;

			// for pure VealBasic, semi-col suffix is ommited, langStatementSuffix remains "".

			SetLanguageValues(langProjType, ref langCommentPrefix, ref langUsingImports,
				ref langStatementSuffix, ref langTypeNamePtr, ref langInstanceMethodDeref, ref langStaticMethodDeref, ref langStringType);

			// VisualStudio.NET classes
			string veeComponentClass = this.VeeNamespace + "." + ClassName;
			string veeDriverName = "my" + ClassName;

			// C++ snippets need "::" for namespace separators.
			if( langProjType == Language.ManagedCpp || langProjType == Language.Cpp)
			{
				// C++ uses :: operator for static namespace references 
				veeComponentClass = veeComponentClass.Replace(".", "::");
			}

			// Comment
			string commentText = langCommentPrefix + ResMgr.GetString("LANG_CREATE_INIT_VEE_LIB_VARIABLE_COMMENT1");
			// Resource strings are used as composite format strings here, with {0} as the
			// component class. Any literal brace in them must be doubled, or WriteLine throws
			// FormatException.
			generatedClipboardCode.WriteLine(commentText, veeComponentClass);
			commentText = langCommentPrefix + ResMgr.GetString("LANG_CREATE_INIT_VEE_LIB_VARIABLE_COMMENT2");
			generatedClipboardCode.WriteLine(commentText, veeComponentClass);
			commentText = langCommentPrefix + ResMgr.GetString("LANG_CREATE_INIT_VEE_LIB_VARIABLE_COMMENT3");
			generatedClipboardCode.WriteLine(commentText, veeComponentClass);

			// VB declares and creates the variable in two statements.
			if( langProjType == Language.VB)
			{
				// declare
				generatedClipboardCode.WriteLine("Dim " + veeDriverName + " as " + veeComponentClass);

				generatedClipboardCode.WriteLine(veeDriverName + " = New " + veeComponentClass + "()");
			}
			else
			{
				// declare AND create.
				generatedClipboardCode.WriteLine(veeComponentClass + langTypeNamePtr + " " + veeDriverName + ";");

				generatedClipboardCode.WriteLine(veeDriverName + " = new " + veeComponentClass + "();");
			}

			// A blank line
			generatedClipboardCode.WriteLine(string.Empty);

			// comment
			commentText = langCommentPrefix + ResMgr.GetString("LANG_ADD_MORE_LIBRARY1");
			generatedClipboardCode.WriteLine(commentText);

			// Lines are split on '\n' because the text box takes its content as an array of lines.
			m_addToClipboardTextBox.Lines = generatedClipboardCode.ToString().Split('\n');

			generatedClipboardCode.Close();
		}

		protected void GenerateIoClipboardText()
		{
			// The text box is cleared first, so every early return below leaves it empty.
			m_addToClipboardTextBox.Clear();

			IviHardwareAsset hwAsset = null;
			IviLogicalName logicalName = null;
			IviSession session = null;
			GetIviInfo(ref hwAsset, ref logicalName, ref session);

			StringWriter generatedClipboardCode = new StringWriter();

			string projLanguage = null;
			GetProjectLanguage(ref projLanguage);
			SessionDriverType driverType = SessionDriverType;

			string driverClass = String.Empty; 
			string instrClass = null; 
			string driverVar = null;

			switch(driverType)
			{
				case SessionDriverType.DirectIO:
					// TM core
					string tmCore = "Agilent.TMFramework.InstrumentIO";
					driverClass = tmCore + ".DirectIO";
					instrClass = driverClass;
					driverVar = "myDirectIO";
					break;

				case SessionDriverType.Vxipnp:
					// we require a new wrapper.  Check that the classname and namespace are ok.
					string nameSpace = string.Empty;
					GetClassNameNameSpace(ref driverClass, ref nameSpace);
					// An empty class name or namespace aborts generation. Next starts disabled and
					// no snippet is shown.
					if (driverClass == string.Empty || nameSpace == string.Empty)
					{
						// the request is invalid
						NextButtonInitiallyEnabled = false;
						return;
					}

					string loadPath = VxipnpWrapperUtils.PathToExistingWrapper(Prefix);
					SetAssemblyNameNamespace(loadPath, nameSpace);

					// assign variables
					instrClass = nameSpace + "." + driverClass;
					driverVar = "my" + driverClass;
					break;
				case SessionDriverType.IviC:
					// we require a new wrapper.  Check that the classname and namespace are ok.
					nameSpace = null;
					GetClassNameNameSpace(ref driverClass, ref nameSpace);
					if (driverClass == string.Empty || nameSpace == string.Empty)
					{
						// the request is invalid
						NextButtonInitiallyEnabled = false;
						return;
					}

					string loadPath2 = IviCWrapperUtils.PathToExistingWrapper(Prefix);
					SetAssemblyNameNamespace(loadPath2, nameSpace);

					// assign variables
					instrClass = nameSpace + "." + driverClass;
					driverVar = "my" + driverClass;

					break;

				case SessionDriverType.IviCom:
					// check that the class name and namespace are ok
					string progId = Prefix;
					// An empty ProgID aborts generation in the same way.
					if( progId == string.Empty)
					{
						NextButtonInitiallyEnabled = false;
						return;
					}

					IviComDriverFinder driverFinder = IviComDriverFinder;
					string driverPath = driverFinder.GetDriverPath(progId);
					string driverName = System.IO.Path.GetFileName(driverPath);

					IviComDriverInteropAssemblyInfo interopInfo = null;

					// Failure to read interop information is reported, disables Next and leaves no
					// snippet.
					try
					{
						interopInfo = driverFinder.GetInteropAssemblyInfo(progId);
					}
					catch (Exception ex)
					{
						// likely a bad config store.	
						string title = ResMgr.GetString("GenCodePage_InvalidConfigStore_Title");
						string message = ResMgr.GetString("GenCodePage_InvalidConfigStore");
						message = string.Format(message, progId, ex.Message);

						MessageBoxButtons buttons = MessageBoxButtons.OK;
						MessageBoxIcon icon = MessageBoxIcon.Exclamation;

						MessageBox.Show(message, title, buttons, icon);

						NextButtonInitiallyEnabled = false;
						return;
					}

					instrClass = interopInfo.TypeName;
					driverClass = interopInfo.CoclassName;

					// The namespace is everything before the last dot of the coclass name. For
					// example "A.B.Foo" gives "A.B". A name with no dot gives an empty namespace.
					int lastDot1 = driverClass.LastIndexOf('.');
					string tempNs;
					if( lastDot1 >= 0 )
					{
						tempNs = driverClass.Substring(0, lastDot1);
					}
					else
					{
						tempNs = string.Empty;
					}

					SetAssemblyNameNamespace(driverPath, tempNs);

                    // Don't localize this.
					driverVar = "my";
					
					// Last dot separates namespace from class name.

					int lastDot3 = instrClass.LastIndexOf('.');
					if ( lastDot3 >= 0 )
					{
						// The variable name is "my" plus the text after the last dot. For example
						// "Ns.IFoo" gives "myIFoo". A trailing dot leaves just "my".
						int nextPos = lastDot3 + 1;
						if ( nextPos < instrClass.Length )
						{
							driverVar += instrClass.Substring(nextPos, instrClass.Length - nextPos);
						}
					}
					else
					{
						driverVar += instrClass;
					}

					break;

				default:
					// Any driver type not handled above is treated as an internal error.
					throw new InvalidOperationException("Internal Error: Bad DriverType " + driverType);
			}

			// do language specific stuff

			string langCommentPrefix = string.Empty;
			string langUsingImports = string.Empty;
			string langStatementSuffix = string.Empty;
			string langTypeNamePtr = string.Empty;
			string langInstanceMethodDeref = string.Empty;
			string langStaticMethodDeref = string.Empty;
			string langStringType = string.Empty;

			SetLanguageValues(projLanguage, ref langCommentPrefix, ref langUsingImports, ref langStatementSuffix,
				ref langTypeNamePtr, ref langInstanceMethodDeref, ref langStaticMethodDeref, ref langStringType);

			// assess other constants based on language.
			// C++ uses :: for namespaces.
			string tmCorePrefix = "Agilent.TMFramework.InstrumentIO.Configuration.";
			// This runs after driverVar has been built from the dotted names, so the variable name
			// never contains "::". The trailing dot of tmCorePrefix becomes "::", so later
			// concatenation still yields "…::Configuration::DirectIOSessionFactory".
			if (projLanguage == Language.ManagedCpp || projLanguage == Language.Cpp)
			{
				instrClass = instrClass.Replace(".", "::");
				driverClass = driverClass.Replace(".", "::");
				tmCorePrefix = tmCorePrefix.Replace(".", "::");
			}

			// Wrapper comment

			string commentText = null;
			string sessionDriverTypeString = ConfigStoreUtils.SessionDriverTypeString(driverType);
			if( driverType == SessionDriverType.Vxipnp || driverType == SessionDriverType.IviC ||
				driverType == SessionDriverType.IviCom )
			{
				// Only the wrapped driver types get " wrapper" appended; DirectIO keeps the plain
				// type text.
				sessionDriverTypeString = sessionDriverTypeString + " wrapper";
			}

			commentText = langCommentPrefix + ResMgr.GetString("LANG_CREATE_INIT_VARIABLE_COMMENT_X");

			// {0} in this resource is the driver type text, for example "... wrapper" for the
			// three wrapped types.
			generatedClipboardCode.WriteLine(commentText, sessionDriverTypeString);

			string ioResourceDescriptor = hwAsset.IOResourceDescriptor;

			if (ioResourceDescriptor == null || ioResourceDescriptor == string.Empty)
			{
				// With no I/O resource descriptor, a placeholder address is emitted for the user
				// to edit.
				ioResourceDescriptor = "GPIB0::??::INSTR";
			}

			string logicalJustQuoted = logicalName.Name;

			// get factory string in case we use it.

			string factoryString = string.Empty;

			if( UseSessionFactory)
			{
				string path = IviConfigStorePath;

				if( projLanguage == Language.VB )
				{
					// A null path leaves factoryString null, and concatenating null adds nothing,
					// so the factory call then takes only the logical name. VB string literals do
					// not treat backslash as an escape, so the path is inserted as is.
					factoryString = path == null ? null : ", \"" + path + "\"";
				}
				else if( projLanguage == Language.CSharp)
				{
					// verbatim string, no escaping needed
					factoryString = path == null ? null : ", @\"" + path + "\"";
				}
				else 
				{
					// escape the backslash for C type projects
					if( path != null )
					{
						// C-family string literals need each backslash doubled. For example
						// C:\a\b.xml becomes C:\\a\\b.xml.
						path = path.Replace(@"\", @"\\");
					}

					factoryString = path == null ? null : ", \"" + path + "\"";
				}				
			}

			switch(driverType)
			{
				case SessionDriverType.DirectIO:
				{

					if (UseSessionFactory)
					{
						commentText = ResMgr.GetString("LANG_Comment_UseConfigStore");	
						generatedClipboardCode.WriteLine(langCommentPrefix + commentText);

						string dioFactoryClass = tmCorePrefix + "DirectIOSessionFactory";
						string factoryMethod = "CreateDirectIO";

						if( projLanguage == Language.VB)
						{
							generatedClipboardCode.WriteLine("Dim " + driverVar + " as " + instrClass);

							generatedClipboardCode.WriteLine(driverVar + " =  " + dioFactoryClass + langInstanceMethodDeref + factoryMethod + "(\"" + logicalJustQuoted + "\"" + factoryString + ")");
						}
						else
						{
							// C++/CLI uses :: for classnames. 
							generatedClipboardCode.WriteLine(instrClass + langTypeNamePtr + " " + driverVar + ";");

							// The factory class and the method are split over two lines. In C++
							// the first line ends with "::".
							generatedClipboardCode.WriteLine(driverVar + " =  " + dioFactoryClass + langStaticMethodDeref);
							generatedClipboardCode.WriteLine(factoryMethod + "(\"" + logicalJustQuoted + "\"" + factoryString + ");");

						}
					}
					else
					{
						// get the dio settings from the driver that was specified.
						// They will be default unless the user changes the defaults (for advanced users)
						// The one exception is the LockedOnOpen flag of DirectIO.  NI VISA cannot handle it,
						// so we must default it to false.
						int openTimeoutMs = DirectIoSessionDriverTypeManager.GetOpenTimeoutDataComponentValue(session);
						string openTimeoutMsStr = openTimeoutMs.ToString();

						bool lockedOnOpenValue = DirectIoSessionDriverTypeManager.GetLockedDataComponentValue(session);
						// Lowercase true and false work in all three target languages, since VB
						// keywords ignore case.
						string lockedOnOpen = lockedOnOpenValue ? "true" : "false";

						// The I/O timeout is emitted as a separate assignment after construction,
						// not as a constructor argument.
						int timeoutMs = DirectIoSessionDriverTypeManager.GetTimeoutDataComponentValue(session);
						string timeoutMsStr = timeoutMs.ToString();

						commentText = ResMgr.GetString("LANG_Comment_UseHardCodedValues");	
						generatedClipboardCode.WriteLine(langCommentPrefix + commentText);

						if( projLanguage == Language.VB)
						{
							generatedClipboardCode.WriteLine("Dim " + driverVar + " as " + driverClass);
						
							generatedClipboardCode.WriteLine(driverVar + " = New " + driverClass + "(\"" + ioResourceDescriptor + "\", " + lockedOnOpen + ", " + openTimeoutMsStr + ")");
						}
						else
						{
							// C++/CLI uses :: for classnames. 
							generatedClipboardCode.WriteLine(driverClass + langTypeNamePtr + " " + driverVar + ";");
						
							generatedClipboardCode.WriteLine(driverVar + " = new " + driverClass + "(\"" + ioResourceDescriptor + "\", " + lockedOnOpen + ", " + openTimeoutMsStr + ");");
						}

						// separate the instantiation from the timeout.
						generatedClipboardCode.WriteLine(driverVar + langInstanceMethodDeref + "Timeout = " + timeoutMsStr + langStatementSuffix);
					}

					// Bogus line for readability
					generatedClipboardCode.WriteLine(string.Empty);	

					commentText = langCommentPrefix + ResMgr.GetString("LANG_ADD_MORE_DIRECTIO1");	
					generatedClipboardCode.WriteLine(commentText, driverVar);

					// {0} is the variable and {1} the dereference, for example "//
					// myDirectIO.WriteLine("*IDN?");".
					generatedClipboardCode.WriteLine(langCommentPrefix + "{0}{1}WriteLine(\"*IDN?\")" + langStatementSuffix, driverVar, langInstanceMethodDeref);

					if( projLanguage == Language.VB)
					{
						// These sample lines carry their own comment marker instead of
						// langCommentPrefix, because the marker must match the branch's language.
						generatedClipboardCode.WriteLine("' Dim response As String = {0}.Read()" + langStatementSuffix, driverVar);
					}
					else
					{
						generatedClipboardCode.WriteLine("// {0}{1} response = {2}{3}Read()" + langStatementSuffix, langStringType, langTypeNamePtr, driverVar, langInstanceMethodDeref);
					}
				} break;

				case SessionDriverType.Vxipnp:
				case SessionDriverType.IviC:
				{
					// do this stuff just for Vxipnp, 
					// we can be more certain that ID Query = true, Reset = true.
					bool canLookupSessionDataComponents = true;
					// Without session data lookup, ID query and reset both default to true.
					bool doReset = true;

					string factoryClass = null;
					string factoryMethod = "CreateDriver";

					if( CanLookupSessionDataComponents)
					{
						if( driverType == SessionDriverType.Vxipnp )
						{
							canLookupSessionDataComponents = VxipnpSessionDriverTypeManager.GetIdQueryDataComponentValue(session);
							doReset = VxipnpSessionDriverTypeManager.GetResetDataComponentValue(session);
							factoryClass = tmCorePrefix + "VxipnpDriverSessionFactory";
						}
						else
						{
							canLookupSessionDataComponents = IviCSessionDriverTypeManager.GetIdQueryDataComponentValue(session);
							doReset = IviCSessionDriverTypeManager.GetResetDataComponentValue(session);
							factoryClass = tmCorePrefix + "IviCDriverSessionFactory";
						}
					}

					string idQuery = canLookupSessionDataComponents ? "true" : "false";
					string doResetStr = doReset ? "true" : "false";

					if (UseSessionFactory)
					{
						commentText = ResMgr.GetString("LANG_Comment_UseConfigStore");	
						generatedClipboardCode.WriteLine(langCommentPrefix + commentText);

						if( projLanguage == Language.VB)
						{
							generatedClipboardCode.WriteLine("Dim " + driverVar + " as " + instrClass);

							// The VB line continuation " _" must end this line so that the
							// argument list on the next line belongs to the same statement.
							generatedClipboardCode.WriteLine(driverVar + " = CType(" + factoryClass + "." + factoryMethod + "( _");

							generatedClipboardCode.WriteLine("\"" + logicalJustQuoted + "\"" + factoryString + "), " + instrClass + ")");
						}
						else if( projLanguage == Language.CSharp)
						{
							generatedClipboardCode.WriteLine(instrClass + langTypeNamePtr + " " + driverVar + ";");

							generatedClipboardCode.WriteLine(driverVar + " = (" + instrClass + ")");

							generatedClipboardCode.WriteLine(factoryClass + langStaticMethodDeref + factoryMethod + "(\"" + logicalJustQuoted + "\"" + factoryString + ");");
						}
						else
						{
							// C++/CLI uses :: for classnames. 
							generatedClipboardCode.WriteLine(instrClass + langTypeNamePtr + " " + driverVar + ";");

							// __try_cast is Managed Extensions syntax; it throws if the factory
							// result is not of the requested type.
							generatedClipboardCode.WriteLine(driverVar + " = __try_cast<" + instrClass + langTypeNamePtr + ">(");

							generatedClipboardCode.WriteLine(factoryClass + langStaticMethodDeref + factoryMethod + "(\"" + logicalJustQuoted + "\"" + factoryString + "))" + langStatementSuffix);

						}
					}
					else
					{
						if( HaveConfigStoreCapability)
						{
							commentText = ResMgr.GetString("LANG_Comment_UseHardCodedValues");	
							generatedClipboardCode.WriteLine(langCommentPrefix + commentText);
						}
						else
						{
							commentText = ResMgr.GetString("LANG_Comment_Vpp_InsertYourValues");	
							generatedClipboardCode.WriteLine(langCommentPrefix + commentText);
						}

						if( projLanguage == Language.VB)
						{
							generatedClipboardCode.WriteLine("Dim " + driverVar + " as " + instrClass);

							generatedClipboardCode.WriteLine(driverVar + " = New " + instrClass + "(\"" + ioResourceDescriptor + "\", " + idQuery + ", " + doResetStr + ")");
						}
						else
						{
							// C++/CLI uses :: for classnames. 
							generatedClipboardCode.WriteLine(instrClass + langTypeNamePtr + " " + driverVar + ";");

							generatedClipboardCode.WriteLine(driverVar + " = new " + instrClass + "(\"" + ioResourceDescriptor + "\", " + idQuery + ", " + doResetStr + ");");
						}
					}

					generatedClipboardCode.WriteLine(string.Empty);

					commentText = langCommentPrefix + ResMgr.GetString("LANG_ADD_MORE_DRIVER");	
					generatedClipboardCode.WriteLine(commentText, driverVar);

					generatedClipboardCode.WriteLine(langCommentPrefix + "{0}{1}Reset()" + langStatementSuffix, driverVar, langInstanceMethodDeref);
					break;
				}

				case SessionDriverType.IviCom:
				{	
					bool idQueryValue = true;
					bool resetValue = true;

					string driverInitializeMethod = "CreateDriver";

					// if users do not specify the custom component, this is what they get:
					idQueryValue = IviComSessionDriverTypeManager.GetIdQueryDataComponentValue(session);
					resetValue = IviComSessionDriverTypeManager.GetResetDataComponentValue(session);

					// Both values always come from the session, so the true initializers above
					// never reach the output.
					string idQuery = idQueryValue ? "true" : "false";
					string resetStr = resetValue ? "true" : "false";
		
					if (UseSessionFactory)
					{
						commentText = ResMgr.GetString("LANG_Comment_Vpp_UseConfigStore");
						generatedClipboardCode.WriteLine(langCommentPrefix + commentText);

						string iviComFactoryClass = tmCorePrefix + "IviComDriverSessionFactory";

						if( projLanguage == Language.VB)
						{
							generatedClipboardCode.WriteLine("Dim " + driverVar + " as " + instrClass);

							generatedClipboardCode.WriteLine(driverVar + " = CType(" + iviComFactoryClass + "." + driverInitializeMethod + "( _");

							generatedClipboardCode.WriteLine("\"" + logicalJustQuoted + "\"" + factoryString + "), " + instrClass + ")");
						}
						else if( projLanguage == Language.CSharp)
						{
							generatedClipboardCode.WriteLine(instrClass + langTypeNamePtr + " " + driverVar + langStatementSuffix);

							generatedClipboardCode.WriteLine(driverVar + " = (" + instrClass + ")");

							generatedClipboardCode.WriteLine(iviComFactoryClass + langStaticMethodDeref + driverInitializeMethod + "(\"" + logicalJustQuoted + "\"" + factoryString + ")" + langStatementSuffix);

						}
						else
						{

							// C++/CLI uses :: for classnames. 
							generatedClipboardCode.WriteLine(instrClass + langTypeNamePtr + " " + driverVar + langStatementSuffix);

							generatedClipboardCode.WriteLine(driverVar + " = __try_cast<" + instrClass + langTypeNamePtr + ">(");

							generatedClipboardCode.WriteLine(iviComFactoryClass + langStaticMethodDeref + driverInitializeMethod + "(\"" + logicalJustQuoted + "\"" + factoryString + "))" + langStatementSuffix);
						}
					}
					else
					{		
						commentText = ResMgr.GetString("LANG_Comment_Vpp_UseHardCodedValues");
						generatedClipboardCode.WriteLine(langCommentPrefix + commentText);

						// the instantiation method depends on the language
						driverInitializeMethod = "Initialize";
						// The variable is declared as the interop type name but created from the
						// coclass. A separate Initialize call then opens the session.
						if( projLanguage == Language.VB )
						{
							generatedClipboardCode.WriteLine("Dim " + driverVar + " as " + instrClass);

							generatedClipboardCode.WriteLine(driverVar + " = New " + driverClass + "()");

							generatedClipboardCode.WriteLine(driverVar + langInstanceMethodDeref + driverInitializeMethod + "(\"" + ioResourceDescriptor + "\", " + idQuery + ", " + resetStr + ", Nothing)");
						}
						else
						{
							// C++/CLI uses :: for classnames. 
							string comNullPtr = langStringType + langStaticMethodDeref + "Empty";

							// C++/CLI uses :: for classnames. 
							generatedClipboardCode.WriteLine(instrClass + langTypeNamePtr + " " + driverVar + ";");

							generatedClipboardCode.WriteLine(driverVar + " = new " + driverClass + "();");

							// The last Initialize argument is Nothing in VB and String.Empty, or
							// System::String::Empty, in the other languages.
							generatedClipboardCode.WriteLine(driverVar + langInstanceMethodDeref + driverInitializeMethod + "(\"" + ioResourceDescriptor + "\", " + idQuery + ", " + resetStr + ", " + comNullPtr + ");");
						}
					}

					generatedClipboardCode.WriteLine(string.Empty);

					commentText = langCommentPrefix + ResMgr.GetString("LANG_ADD_MORE_DRIVER");	
					generatedClipboardCode.WriteLine(commentText, driverVar);

					// {1} appears twice, so the dereference is repeated. This gives
					// "myX.Utility.Reset()" in VB or C#, and "myX->Utility->Reset()" in C++.
					generatedClipboardCode.WriteLine(langCommentPrefix + "{0}{1}Utility{1}Reset()" + langStatementSuffix, driverVar, langInstanceMethodDeref);
					break;
				}
			}

			// WriteLine ends every line with Environment.NewLine, so splitting on '\n' gives one
			// entry per written line plus an empty last entry.
			m_addToClipboardTextBox.Lines = generatedClipboardCode.ToString().Split('\n');

			generatedClipboardCode.Close();
		}

		private bool SupportManagedCpp()
		{
			// Managed C++ support depends on the host Visual Studio version.
			DTE dte = DTE;
			bool ok = dte != null && DteUtils.IsVisualStudioVersion71OrGreater(dte.Version);

			return ok;
		}

		private bool IsSupportedLanguage(EnvDTE.Project proj)
		{
			bool ok = false;

			CodeModel codeModel = null;
			try
			{
				// A project whose CodeModel throws NotImplementedException is treated as
				// unsupported. Any other exception propagates.
				codeModel = proj.CodeModel;
			}
			catch(NotImplementedException)
			{
				// C++ project throws NotImplementedException
			}

			if( codeModel != null)
			{
				string projectLanguage = codeModel.Language;
				// A plain C++ language id is accepted only when Managed C++ is supported and the
				// project uses Managed Extensions.
				if( projectLanguage == Language.VB || projectLanguage == Language.CSharp )
				{
					ok = true;
				}
				else if( projectLanguage == Language.Cpp )
				{
					// we only want to support Managed C++ projects
					if( SupportManagedCpp() )
					{
						ok = IsVCProjectManagedCpp(proj);
					}
				}
			}
			
			return ok;
		}

		private bool IsVCProjectManagedCpp(EnvDTE.Project proj)
		{
			// from Microsoft
			string projectName = proj.Name;
			ConfigurationManager cfgMgr = proj.ConfigurationManager;

			if( cfgMgr != null)
			{
				Configuration activeCfg = cfgMgr.ActiveConfiguration;
				
				if( activeCfg != null)
				{
					Properties cfgProps = activeCfg.Properties;

					// Get the Property indicating Managed Extensions status 
					Property prop = cfgProps.Item("ManagedExtensions");
					
					// If a VC project, Managed will exist
					if( prop != null)
					{
						// Return Managed Extensions status
						bool isManaged = (bool) prop.Value;
						
						// A VC project reports its Managed Extensions setting here; other projects
						// fall through to false.
						return isManaged;
					}
				}
			}
            
			// Returns false if not a VC project or not Managed
			return false;
		}

		private void SetLanguageValues(string language, ref string langCommentPrefix, ref string langUsingImports, 
			ref string langStatementSuffix, ref string langTypeNamePtr, ref string langInstanceMethodDeref, ref string langStaticMethodDeref, ref string langStringType)
		{
			// do language C# and VB specific stuff

			if( language == Language.VB)
			{
				langCommentPrefix = "' ";
				langUsingImports = "Imports";
				// no suffix
				// no type ptr
				langInstanceMethodDeref = ".";
				langStaticMethodDeref = ".";
				langStringType = "String";
			}
			else  // C#, C++
			{
				langCommentPrefix = "// ";
				langUsingImports = "using";
				langStatementSuffix = ";";
				
				if( language == Language.ManagedCpp || language == Language.Cpp)
				{
					langInstanceMethodDeref = "->";
					langStaticMethodDeref = "::";
					// The "*" is the managed pointer in declarations, for example "Ns::IFoo*
					// myFoo;".
					langTypeNamePtr = "*";
					langStringType = "System::String";
				} // if Managed C++
				else // C#
				{
					langInstanceMethodDeref = ".";
					langStaticMethodDeref = ".";
					langStringType = "String";
				} 
			} //if !VB
		}

		private void GetProjectLanguage(ref string language)
		{
			// default language is VB
			language = null;

			// No selection, or an unrecognised language, falls back to VB, so callers always get
			// one of the four ids.
			string projName = (string)m_projectReferencesComboBox.SelectedItem;
			if( projName != null )
			{
				// search the projects
				EnvDTE.Project proj = (EnvDTE.Project) m_projects[projName];
				language = proj.CodeModel.Language;
			
				if( language != Language.VB &&
					language != Language.CSharp && 
					language != Language.ManagedCpp &&
					language != Language.Cpp)
				{
					language = Language.VB;	// if not found, treat it like VB.
				}
			}
			else
			{
				// It it not in the map, because there is no such project,
				// which is allowed.
				language = Language.VB;
			}
		}

		#endregion
		
	}
}
