/*
 * Runs driver wrapper generation on a background thread while a wizard page shows its progress,
 * then sorts the generator's combined log into info, warning and compile tabs. Entering the page
 * forward builds an IviCWrapperGenerator or a VxipnpWrapperGenerator through overridable factory
 * methods, hands it to WrapDriverThreadWorker, and pumps window events until that thread ends.
 * Progress events raised on the worker thread are marshalled to the UI thread through BeginInvoke.
 * A non-zero exit code or an incomplete run shows a failure message and an error-report dialog;
 * otherwise Next is enabled. Subclasses must override Prefix, SessionDriverType, NextPage and the
 * generator factories, because the base versions throw.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using Microsoft.VisualBasic;

using Agilent.TMFramework;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMFramework.InstrumentDriverInterop.Design;
using Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils;

using EnvDTE;
using VSLangProj;

namespace Agilent.TMToolkit.VSWizards
{
	/// <summary>
	/// Wizard page that shows the progress and the results of wrapping a driver.
	/// </summary>
	[ComVisibleAttribute(false)]
	public class WrapStatusTemplatePage : InteriorPage
	{
		#region Initialization Code

	    /// <summary> 
	    /// Required designer variable.
	    /// </summary>
	    private System.ComponentModel.IContainer components = null;
	    public WrapStatusTemplatePage()
	    {
		    /// <remarks>
		    /// This call is required by the Windows Form Designer.
		    /// </remarks>
		    InitializeComponent();
	
		    // Next stays disabled until a wrap run succeeds.
		    NextButtonInitiallyEnabled = false;
	    }
	
	    /// <summary>
	    /// Clean up any resources being used.
	    /// </summary>
	    protected override void Dispose( bool disposing )
	    {
		    if ( disposing )
		    {
			    if ( components != null )
			    {
				    components.Dispose();
			    }
		    }
		    base.Dispose( disposing );
	    }
	
	    private void InitializeComponent()
	    {
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WrapStatusTemplatePage));
		    this.m_progressBar = new System.Windows.Forms.ProgressBar();
		    this.m_parseInfoTextBox = new System.Windows.Forms.TextBox();
		    this.m_cancelParseButton = new System.Windows.Forms.Button();
		    this.m_statusLabel = new System.Windows.Forms.Label();
		    this.m_resultsLabel = new System.Windows.Forms.Label();
		    this.m_tabControl = new System.Windows.Forms.TabControl();
		    this.m_parseInfoTabPage = new System.Windows.Forms.TabPage();
		    this.m_parseWarningsTabPage = new System.Windows.Forms.TabPage();
		    this.m_parseWarningsTextBox = new System.Windows.Forms.TextBox();
		    this.m_parseErrorsTabPage = new System.Windows.Forms.TabPage();
		    this.m_parseErrorsTextBox = new System.Windows.Forms.TextBox();
		    this.m_compileTabPage = new System.Windows.Forms.TabPage();
		    this.m_compileTextBox = new System.Windows.Forms.TextBox();
		    this.m_tabControl.SuspendLayout();
		    this.m_parseInfoTabPage.SuspendLayout();
		    this.m_parseWarningsTabPage.SuspendLayout();
		    this.m_parseErrorsTabPage.SuspendLayout();
		    this.m_compileTabPage.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // m_progressBar
		    // 
		    resources.ApplyResources(this.m_progressBar, "m_progressBar");
		    this.m_progressBar.Name = "m_progressBar";
		    // 
		    // m_parseInfoTextBox
		    // 
		    resources.ApplyResources(this.m_parseInfoTextBox, "m_parseInfoTextBox");
		    this.m_parseInfoTextBox.Name = "m_parseInfoTextBox";
		    this.m_parseInfoTextBox.ReadOnly = true;
		    this.m_parseInfoTextBox.TabStop = false;
		    // 
		    // m_cancelParseButton
		    // 
		    resources.ApplyResources(this.m_cancelParseButton, "m_cancelParseButton");
		    this.m_cancelParseButton.Name = "m_cancelParseButton";
		    this.m_cancelParseButton.Click += new System.EventHandler(this.m_cancelParseButton_Click);
		    // 
		    // m_statusLabel
		    // 
		    this.m_statusLabel.AutoSize = true;
		    this.m_statusLabel.FlatStyle = FlatStyle.System;
		    resources.ApplyResources(this.m_statusLabel, "m_statusLabel");
		    this.m_statusLabel.Name = "m_statusLabel";
		    // 
		    // m_resultsLabel
		    // 
		    this.m_resultsLabel.AutoSize = true;
		    this.m_resultsLabel.FlatStyle = FlatStyle.System;
		    resources.ApplyResources(this.m_resultsLabel, "m_resultsLabel");
		    this.m_resultsLabel.Name = "m_resultsLabel";
		    // 
		    // m_tabControl
		    // 
		    resources.ApplyResources(this.m_tabControl, "m_tabControl");
		    this.m_tabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
																       this.m_parseInfoTabPage,
																       this.m_parseWarningsTabPage,
																       this.m_parseErrorsTabPage,
																       this.m_compileTabPage});
		    this.m_tabControl.Name = "m_tabControl";
		    this.m_tabControl.SelectedIndex = 0;
		    // 
		    // m_parseInfoTabPage
		    // 
		    resources.ApplyResources(this.m_parseInfoTabPage, "m_parseInfoTabPage");
		    this.m_parseInfoTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																	     this.m_parseInfoTextBox});
		    this.m_parseInfoTabPage.Name = "m_parseInfoTabPage";
		    // 
		    // m_parseWarningsTabPage
		    // 
		    resources.ApplyResources(this.m_parseWarningsTabPage, "m_parseWarningsTabPage");
		    this.m_parseWarningsTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																		 this.m_parseWarningsTextBox});
		    this.m_parseWarningsTabPage.Name = "m_parseWarningsTabPage";
		    // 
		    // m_parseWarningsTextBox
		    // 
		    resources.ApplyResources(this.m_parseWarningsTextBox, "m_parseWarningsTextBox");
		    this.m_parseWarningsTextBox.Name = "m_parseWarningsTextBox";
		    this.m_parseWarningsTextBox.ReadOnly = true;
		    this.m_parseWarningsTextBox.TabStop = false;
		    // 
		    // m_parseErrorsTabPage
		    // 
		    resources.ApplyResources(this.m_parseErrorsTabPage, "m_parseErrorsTabPage");
		    this.m_parseErrorsTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																	       this.m_parseErrorsTextBox});
		    this.m_parseErrorsTabPage.Name = "m_parseErrorsTabPage";
		    // 
		    // m_parseErrorsTextBox
		    // 
		    resources.ApplyResources(this.m_parseErrorsTextBox, "m_parseErrorsTextBox");
		    this.m_parseErrorsTextBox.Name = "m_parseErrorsTextBox";
		    this.m_parseErrorsTextBox.ReadOnly = true;
		    this.m_parseErrorsTextBox.TabStop = false;
		    // 
		    // m_compileTabPage
		    // 
		    resources.ApplyResources(this.m_compileTabPage, "m_compileTabPage");
		    this.m_compileTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																       this.m_compileTextBox});
		    this.m_compileTabPage.Name = "m_compileTabPage";
		    // 
		    // m_compileTextBox
		    // 
		    resources.ApplyResources(this.m_compileTextBox, "m_compileTextBox");
		    this.m_compileTextBox.Name = "m_compileTextBox";
		    this.m_compileTextBox.ReadOnly = true;
		    this.m_compileTextBox.TabStop = false;
		    // 
		    // WrapStatusTemplatePage
		    // 
		    resources.ApplyResources(this, "$this");
		    this.Controls.AddRange(new System.Windows.Forms.Control[] {
														  this.m_tabControl,
														  this.m_resultsLabel,
														  this.m_statusLabel,
														  this.m_cancelParseButton,
														  this.m_progressBar});
		    this.ImageSizeMode = PictureBoxSizeMode.StretchImage;
		    this.Name = "WrapStatusTemplatePage";
		    this.m_tabControl.ResumeLayout(false);
		    this.m_parseInfoTabPage.ResumeLayout(false);
		    this.m_parseWarningsTabPage.ResumeLayout(false);
		    this.m_parseErrorsTabPage.ResumeLayout(false);
		    this.m_compileTabPage.ResumeLayout(false);
		    this.ResumeLayout(false);
	    }

		#endregion

		#region User Customizable Properties
		/// <summary>
		/// Used for the header text, the generator factories and the .h/.fp paths in the error
		/// report; the base getter throws, so any subclass that reaches this page must override it.
		/// </summary>
		protected virtual string Prefix
		{
			get
		{
			throw new System.NotImplementedException("Property Prefix was not Implemented");
		}
		}
	
		protected virtual bool GenerateXmlFile
		{
			get
			{
				throw new System.NotImplementedException("Property GenerateXmlFile was not Implemented");
			}
		}
		#endregion
	
		#region Virtual User Customizable Methods
		protected virtual VxipnpWrapperGenerator NewVxipnpWrapperGenerator(string prefix)
		{
			throw new System.NotImplementedException("Method NewWrapperGenerator was not Implemented");
		}

		protected virtual IviCWrapperGenerator NewIviCWrapperGenerator(string prefix)
		{
			throw new System.NotImplementedException("Method NewIviCWrapperGenerator was not Implemented");
		}
		#endregion
	
		#region Virtual Properties
		protected virtual WizardPage NextPage
		{
			get
			{
				throw new System.NotImplementedException("Property WizardPage was not Implemented");
			}
		}
		protected virtual SessionDriverType SessionDriverType
		{
			get
			{
				throw new System.NotImplementedException("Property SessionDriverType was not Implemented");
			}
		}
		#endregion

		#region WizardPage NextPage Event Handling Methods
		protected override void OnEnteringPageBackward(WizardPage fromPage)
		{
			// Next is enabled here only after a successful run, so returning from a later page
			// means the wrapper already exists and the run is not repeated.
			this.NextButtonEnabled = true;
		}

		/// <summary>
		/// Runs the wrapper generation for Prefix on a worker thread while the page keeps
		/// pumping events, then sorts the log into the tabs. Next is enabled only when the
		/// wrapper was built; a failure offers the error report.
		/// </summary>
		protected override void OnEnteringPageForward(WizardPage fromPage)
		{
			m_fromPage = fromPage;
			// The first entry saves the unformatted header texts; without this, a second entry
			// would call String.Format on an already formatted subheader and lose its {0} (type)
			// and {1} (prefix) placeholders.
			if (m_origHeaderText == null)
			{
				m_origHeaderText = HeaderText;
				m_origSubHeaderText = SubHeaderText;
			}
			string prefix = this.Prefix;
			string typeStr = ConfigStoreUtils.SessionDriverTypeString(this.SessionDriverType);
			HeaderText = m_origHeaderText;
			SubHeaderText = String.Format(m_origSubHeaderText, typeStr, prefix);
			m_tabControl.Visible = false;
			m_resultsLabel.Text = String.Empty;
			m_parseInfoTextBox.Text = m_parseWarningsTextBox.Text = m_parseErrorsTextBox.Text = m_compileTextBox.Text = String.Empty;
			m_progressBar.Value = 0;
			NextButtonEnabled = false;

			StringWriter log = new StringWriter();
			// The session driver type chooses which generator and worker constructor are used; any
			// value other than IviC takes the Vxipnp path.
			if (this.SessionDriverType == SessionDriverType.IviC)
			{
				IviCWrapperGenerator generator = NewIviCWrapperGenerator(prefix);
				// The handler is attached before the thread starts, so no progress event is
				// missed.
				generator.WrapperProgress += new ProgressUpdateEventHandler(WrapProgressEventHandler);
				m_wrapperWorker = new WrapDriverThreadWorker(generator, log);
			}
			else
			{
				VxipnpWrapperGenerator generator = NewVxipnpWrapperGenerator(prefix);
				generator.WrapperProgress += new ProgressUpdateEventHandler(WrapProgressEventHandler);
				m_wrapperWorker = new WrapDriverThreadWorker(generator, log);
			}

			m_cancelParseButton.Enabled = true;
			System.Threading.Thread thread = new System.Threading.Thread(new ThreadStart(m_wrapperWorker.ThreadProc));
			thread.Start();
			// Pumping messages keeps the page responsive, so Cancel clicks and queued progress
			// updates are handled while this method waits; the thread is polled every 20 ms.
			while (thread.IsAlive)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			// Drains progress updates that were queued just before the thread finished.
			Application.DoEvents();
			m_cancelParseButton.Enabled = false;

			// The exception text has no warning or information prefix, so ParseLogResults places
			// it on the compile tab.
			if (m_wrapperWorker.Exception != null)
				log.WriteLine(m_wrapperWorker.Exception.Message);
			ParseLogResults(log.ToString(), typeStr, true);

			// ParseLogResults has already set a completed message; on failure this line replaces
			// it before the report dialog reads m_resultsLabel.
			if (m_wrapperWorker.ExitCode != 0 || !m_wrapperWorker.IsComplete)
			{
				m_resultsLabel.Text = String.Format(ResMgr.GetString("WRAP_FAILED_RESULT_X"), typeStr, prefix);
				SendErrorReportDialog(typeStr);
			}
			else
			{
				NextButtonEnabled = true;
			}
		}

		protected override void OnLeavingPageBackward(ref WizardPage toPage, ref bool cancelLeave)
		{
			// Goes back to whatever page led here rather than a fixed page.
			toPage = m_fromPage;
		}
	    
		protected override void OnLeavingPageForward(ref WizardPage toPage, ref bool cancelLeave)
		{
			toPage = this.NextPage;
		}
		#endregion
	
		#region Generator Event Handling Methods
	    
		/// <summary> NOTE!! This is called from a different thread!
		/// </summary>
		private void WrapProgressEventHandler(object sender, ProgressUpdateEventArgs e)
		{
			// Clamped to 0..100 before reaching the progress bar; for example -5 becomes 0 and 130
			// becomes 100.
			int progress = Math.Max(0, e.PercentComplete);
			progress = Math.Min(100, progress);
			// Delegate things to the VS gui thread
			GuiThreadParseProgressDelegate parseDelegate = new GuiThreadParseProgressDelegate(GuiThreadProgressUpdate);
			object[] parseDelegateParams = new object[] {new ProgressUpdateEventArgs(e.Message, progress)};
			// We're not waiting on our delegate
			this.BeginInvoke(parseDelegate, parseDelegateParams);
		}
		#endregion

		#region Thread Worker Class
		/// <summary>
		/// Wraps exactly one generator, chosen by constructor, and records its return value;
		/// m_parsingVpp tells Cancel and PerformWork which generator field is set.
		/// </summary>
		private class WrapDriverThreadWorker : ThreadWorker
	    {	    
		    private VxipnpWrapperGenerator m_vppWrapperGenerator;
		    private IviCWrapperGenerator m_iviCWrapperGenerator;
		    private TextWriter m_parseResults;
		    private bool m_parsingVpp;
	    
		    private int m_exitCode;
	    
		    public WrapDriverThreadWorker(VxipnpWrapperGenerator wrapperGenerator, TextWriter parseResults)
		    {
			    m_vppWrapperGenerator = wrapperGenerator;
			    m_parseResults = parseResults;
			    m_parsingVpp = true;
		    }

		    public WrapDriverThreadWorker(IviCWrapperGenerator wrapperGenerator, TextWriter parseResults)
		    {
			    m_iviCWrapperGenerator = wrapperGenerator;
			    m_parseResults = parseResults;
			    m_parsingVpp = false;
		    }
	    
		    /// <summary>
		    /// Returns at once if already cancelled or no worker thread exists.
		    /// </summary>
		    public override void Cancel()
		    {
			    if (m_cancelled || this.WorkerThread == null) return;
			    m_cancelled = true;
		    
			    // The Cancel() call just sets a flag.  Wait a while to let the generator get the flag and clean up.
			    if (m_parsingVpp)
				    m_vppWrapperGenerator.CancelWrapperGeneration();
			    else
				    m_iviCWrapperGenerator.CancelWrapperGeneration();
			    // The generator only sees a flag, so this waits ten seconds before aborting; since
			    // the click handler runs inside the DoEvents loop, the page is frozen for that
			    // time.
			    System.Threading.Thread.Sleep(10 * 1000);
		    
			    // If it's still going, abort it with extreme prejudice.
			    lock(this)
			    {
				    if (this.WorkerThread != null)
					    this.WorkerThread.Abort();
			    }
		    }

		    public override void PerformWork()
		    {
			    if (m_parsingVpp)
			    {
				    // One writer receives all four log streams, so every message lands in one log
				    // that ParseLogResults later splits by line prefix.
				    m_exitCode = m_vppWrapperGenerator.GenerateWrapper(null, null, null,
				    null, m_parseResults, m_parseResults, m_parseResults, m_parseResults);
			    } else {
				    m_exitCode = m_iviCWrapperGenerator.GenerateWrapper(null, null, null,
					    null, m_parseResults, m_parseResults, m_parseResults, m_parseResults);
			    }
		    }
	    
		    /// <summary>
		    /// OnEnteringPageForward treats zero as success.
		    /// </summary>
		    public int ExitCode
		    {
			    get
			    {
				    return m_exitCode;
			    }
		    }
	    }
		#endregion
		
		#region GUI Event Handler Stuff
		/// <summary>
		/// If a worker exists, this sets the Cancel flag in the worker thread.
		/// </summary>
	    private void m_cancelParseButton_Click(object sender, System.EventArgs e)
	    {
		    // No worker exists before the page is first entered forward.
		    if (m_wrapperWorker == null) return;
		    // Exceptions from Cancel, including those raised by aborting the thread, are ignored.
		    try
		    {
			    m_wrapperWorker.Cancel();
		    }
		    catch(Exception)
		    {
		    }
	    }
		#endregion
	
		#region Misc Methods

		/// <summary>
		/// Builds a report from the page texts, the errors and compile tabs, and the wrapped
		/// driver's .h and .fp files when present, then shows it in ErrorReporterForm; any
		/// exception ends it silently.
		/// </summary>
		private void SendErrorReportDialog( string typeStr )
		{
			string errorMessage;
			
			try
			{
				////////////////////////////////////////////////////////////
				// ErrorReportForm code
				//
			    
				errorMessage = this.HeaderText + "\n" +
					this.SubHeaderText;
			    
				errorMessage += "\n" + m_resultsLabel.Text;

				errorMessage += "\n" + m_parseErrorsTextBox.Text;
				errorMessage += "\n" + m_compileTextBox.Text;

				// Now, append the h and .fp files.
				string wrappedDriverName = this.Prefix;
				// The path where the driver lives
				string driverRootDir = VxipnpDriverFinder.VxipnpDriverBaseDir;
				string wrapperRootDir = Path.Combine(driverRootDir, wrappedDriverName);

				// The header is looked for first under the driver base directory in a folder named
				// after the prefix, then in that base directory's include folder.
				string includeFileName = Path.Combine(wrapperRootDir, wrappedDriverName + ".h");
				if (File.Exists(includeFileName) == false)
				{
					// Maybe just inside the root directory?
					string altWrapperRootDir = Path.Combine(driverRootDir, "include");
					includeFileName = Path.Combine(altWrapperRootDir, wrappedDriverName + ".h");
				}

				string fpFileName = Path.Combine(wrapperRootDir, wrappedDriverName + ".fp");
				if (File.Exists(includeFileName))
				{
					FileStream file = File.OpenRead(includeFileName);
					long length = file.Length;
					StreamReader reader = new StreamReader(file);
					string fileContents = reader.ReadToEnd();

					errorMessage += "\n\nInclude File " + includeFileName + "\n";
					errorMessage += fileContents;
				}
				if (File.Exists(fpFileName))
				{
					FileStream fpFile = File.OpenRead(fpFileName);
					long fpFileLen = fpFile.Length;
					BinaryReader fpReader = new BinaryReader(fpFile);
					byte[] fpFileData = fpReader.ReadBytes((int)fpFileLen);
					StringWriter fpFileStrWriter = new StringWriter();
					XmlTextWriter fpXmlTextWriter = new XmlTextWriter(fpFileStrWriter);
					// The .fp file is read as raw bytes, so it is added as Base64 text to keep the
					// report a plain string.
					fpXmlTextWriter.WriteBase64(fpFileData, 0, (int)fpFileLen);
					string fpFileContents = fpFileStrWriter.ToString();

					errorMessage += "\n\nFp File " + fpFileName + " in Base64\n";
					errorMessage += fpFileContents;
				}

				// The report is tagged with the page's Name, "WrapStatusTemplatePage" unless a
				// subclass changes it.
				ErrorReporter reporter = new ErrorReporter(
					"Toolkit:ErrorReport@reports.example",
					this.Name,
					errorMessage);
				ErrorReporterForm form = new ErrorReporterForm(reporter);
				string typeString = String.Format(ResMgr.GetString("VppParseError_ReporterHeader"), typeStr);
				form.HeaderLabel.Text = typeString;
				form.ShowDialog();
			} 
			catch
			{ // Just don't do anything.
			}
		}
		
		/// <summary>See note on WrapProgressEventHandler() above.</summary>
	    private delegate void GuiThreadParseProgressDelegate(ProgressUpdateEventArgs e);
	    /// <summary>
	    /// Runs on the UI thread only, through BeginInvoke from WrapProgressEventHandler.
	    /// </summary>
	    private void GuiThreadProgressUpdate(ProgressUpdateEventArgs e)
	    {
		    m_statusLabel.Text = e.Message;
		    m_progressBar.Value = e.PercentComplete;
	    }
	    
		/// <summary>
		/// Sorts log lines by localized prefix: lines starting with the warning prefix go to the
		/// warnings tab, the information prefix to the info tab, and other non-empty lines to the
		/// compile tab when parseNonWarningInfo is true. For example "W...\r\nI...\r\n\r\nlink
		/// failed" gives one warning, one info line and one compile message, and the blank line is
		/// dropped.
		/// </summary>
		private void ParseLogResults(string results, string typeStr, bool parseNonWarningInfo)
		{
			string warning = ResMgr.GetString("LOG_WARNING");
			string info = ResMgr.GetString("LOG_INFORMATION");
			    
			string[] lines = results.Split('\n');
			StringCollection warnings = new StringCollection();
			StringCollection infoStrings = new StringCollection();
			StringCollection messages = new StringCollection();

			foreach (string line in lines)
			{
				// Remove any carriage returns at the end of the line
				string trimmedLine = line;
				if (trimmedLine.EndsWith("\r"))
				{
					// Splitting on '\n' leaves the '\r' from CRLF line ends, which would otherwise
					// stay in the text box lines.
					trimmedLine =line.Substring(0, trimmedLine.Length - 1);
				}
		    
				// The warning prefix is tested first, so a line matching both prefixes counts as a
				// warning.
				if (trimmedLine.StartsWith(warning))
				{
					warnings.Add(trimmedLine);
				}
				else if (trimmedLine.StartsWith(info))
				{
					infoStrings.Add(trimmedLine);
				}
				else if (parseNonWarningInfo && trimmedLine != ""){
					messages.Add(trimmedLine);
				}
			}
		    
			// Any warning selects the warning variant of the completed message; both variants take
			// the type string and the prefix.
			if (warnings.Count > 0)
			{
				m_resultsLabel.Text = String.Format(ResMgr.GetString("WRAP_COMPLETED_RESULT_WARN_X"), typeStr, this.Prefix);
			}
			else
			{
				m_resultsLabel.Text = String.Format(ResMgr.GetString("WRAP_COMPLETED_RESULT_INFO_X"),  typeStr, this.Prefix);
			}

			m_tabControl.Visible = true;

			// Tabs are selected in order info, warnings, compile, so the last non-empty category
			// stays visible; with both warnings and compile messages the compile tab is shown.
			if (infoStrings.Count > 0)
			{
				m_tabControl.SelectedTab = m_parseInfoTabPage;
				string[] lines2 = new string[infoStrings.Count];
				infoStrings.CopyTo(lines2, 0);
				m_parseInfoTextBox.Lines = lines2;
			}
		    
			if (warnings.Count > 0)
			{
				m_tabControl.SelectedTab = m_parseWarningsTabPage;
				string[] lines2 = new string[warnings.Count];
				warnings.CopyTo(lines2, 0);
				m_parseWarningsTextBox.Lines = lines2;
			}

			if (parseNonWarningInfo && messages.Count > 0)
			{
				m_tabControl.SelectedTab = m_compileTabPage;
				string[] lines2 = new string[messages.Count];
				messages.CopyTo(lines2, 0);
				m_compileTextBox.Lines = lines2;
			}
		}

		#endregion
		
		#region Variables
		private System.Windows.Forms.ProgressBar m_progressBar;
		private System.Windows.Forms.Button m_cancelParseButton;
		private System.Windows.Forms.Label m_statusLabel;
		private System.Windows.Forms.Label m_resultsLabel;
		private System.Windows.Forms.TabControl m_tabControl;
		private System.Windows.Forms.TabPage m_compileTabPage;
		private System.Windows.Forms.TabPage m_parseErrorsTabPage;
		private System.Windows.Forms.TabPage m_parseWarningsTabPage;
		private System.Windows.Forms.TabPage m_parseInfoTabPage;
		private System.Windows.Forms.TextBox m_parseInfoTextBox;
		private System.Windows.Forms.TextBox m_parseWarningsTextBox;
		private System.Windows.Forms.TextBox m_parseErrorsTextBox;
		private System.Windows.Forms.TextBox m_compileTextBox;
		//Declare variables for thread.
		private WrapDriverThreadWorker m_wrapperWorker;
		/// <summary>
		/// Null until the first forward entry; holds the header and the subheader format string
		/// taken from the designer.
		/// </summary>
		private string m_origHeaderText;
		private string m_origSubHeaderText;
		/// <summary>
		/// Set on each forward entry and used as the target of backward navigation.
		/// </summary>
		private WizardPage m_fromPage;
	    #endregion
	}
}
