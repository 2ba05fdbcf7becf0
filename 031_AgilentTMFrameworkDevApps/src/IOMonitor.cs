/*
 * Runs a single-instance Windows Forms front end for an I/O trace control. Main installs
 * process-wide exception handlers, then either raises an existing window that has the same title
 * or runs the form. The form turns menu and toolbar clicks into calls on the embedded
 * IOMonitorControl. It keeps the trace options, the per-layer trace and view flags, the file paths
 * and the dialog positions in fields. Those fields are filled from the control's defaults when the
 * control loads, overlaid from an XML config file under the common application data folder, and
 * written back to that file when the form closes. Background notices that the event source is gone
 * are marshalled onto the GUI thread before they touch the UI.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing.Printing;
using Agilent.TMFramework.InstrumentIO.Tracing;
using Agilent.TMFramework.InternalUtils.WinForms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;

namespace Agilent.TMFramework.DevApps
{
	public class IOMonitor : System.Windows.Forms.Form
	{
		#region class definitions
		/// <summary>
		/// Shows one dialog per unhandled exception and lets the user continue, break into an
		/// attached debugger, or file an error report and end the application.
		/// </summary>
		internal class IOMonitorExceptionHandler
		{
			private string m_messageCaption = "Agilent IO Monitor";

			public IOMonitorExceptionHandler()
			{
			}

			//root exception handler for all other threads in the application domain
			public void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
			{
				HandleException((Exception)(e.ExceptionObject));
			}

			//root exception handler for *TM GUI thread, also the thread that Main runs.
			public void ThreadExceptionHandler(object sender, System.Threading.ThreadExceptionEventArgs e)
			{
				HandleException(e.Exception);
			}

			/// <summary>
			/// Without a debugger the dialog offers OK or Cancel, with Cancel as the default
			/// button; with one it offers Abort, Retry and Ignore, with Abort as the default. OK
			/// and Ignore return and let the program run on, Retry breaks into the debugger, and
			/// Cancel or Abort lead to the error report and Application.Exit.
			/// </summary>
			private void HandleException(Exception ex)
			{
				MessageBoxButtons okButton = MessageBoxButtons.OKCancel;
				MessageBoxDefaultButton defButton = MessageBoxDefaultButton.Button2;
				MessageBoxIcon iconStyle = MessageBoxIcon.Exclamation;
				string answerMessage = "\n\n* Press OK to continue\n* Press Cancel to terminate and send an error report";
				// Abort is not a good option to give to use a user, since it will then
				// Kill off the whole program.

				if (Debugger.IsAttached)
				{
					//launching within debugger: don't want to break out to Debugger on bad exception because may have threads

					okButton = MessageBoxButtons.AbortRetryIgnore;
					defButton = MessageBoxDefaultButton.Button1;
					answerMessage = "\n\n* Press Abort to terminate and send an error report\n* Press Retry to debug\n* Press Ignore to continue";
				}

				// Display the exception message using a message box.

				string messageLabel = ex.Message+answerMessage;
				DialogResult result = DialogResult.OK;
				result = MessageBox.Show(messageLabel, m_messageCaption, okButton,iconStyle, defButton);
				if ((result == DialogResult.Ignore) || (result == DialogResult.OK))
				{
					return;
				}
				else if (result == DialogResult.Retry)
				{
					// If no debugger is attached by the time Retry is chosen, nothing happens and
					// the program continues.
					if (Debugger.IsAttached)
						Debugger.Break();
				}
				else
				{
					//some sort of kill
					ErrorReporter er = new ErrorReporter("Toolkit:TMToolkit_ErrorReport@errors.example", m_messageCaption, ex);
					// The report dialog is modal, so Application.Exit only runs after the user
					// closes it.
					ErrorReporterForm erf = new ErrorReporterForm(er);
					erf.ShowDialog();
					//Exceptions thrown by other threads won't be killed off by just calling Close on the GUI thread so
					//we brute force this kill.
					Application.Exit();
				}
			}
		}		//need Main getting run to be aware of this class for GUI exceptions to work.



        #endregion

		#region win32 interop methods
		/// <summary>
		/// Win32 window functions that Main uses to find and raise an already running instance;
		/// window handles are passed as int, and FindWindow returns 0 when no window matches.
		/// </summary>
		[DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int FindWindow(
			string lpClassName,
			string lpWindowName
			);

		[DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int GetLastActivePopup(
			int hwndOwnder 
			);

		[DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int BringWindowToTop(
			int hwnd 
			);

		[DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int OpenIcon(
			int hwnd 
			);

		[DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int IsIconic(
			int hwnd 
			);

		[DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int ShowWindow(
			int hwnd, 
			int nCmdShow 
			);

		[DllImport("user32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		internal static extern int SetForegroundWindow(
			int hwnd 
			);
		#endregion

		#region Application Entry Method
		/// <summary>
		/// Windows Forms needs a single-threaded apartment for the common file and print dialogs
		/// this form shows.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Thread.CurrentThread.Name = "GUI";
			//setup application-wide exception handlers
			IOMonitorExceptionHandler eh = new IOMonitorExceptionHandler();
			AppDomain d = AppDomain.CurrentDomain;
			// Both handlers are hooked before Application.Run, so exceptions from the GUI message
			// loop and from other threads reach the same dialog.
			d.UnhandledException += new UnhandledExceptionEventHandler(eh.UnhandledExceptionHandler);
			Application.ThreadException += new ThreadExceptionEventHandler(eh.ThreadExceptionHandler);

			// Single-instance check: a window with this exact title is taken to be another running
			// copy, so it is brought forward instead of a second form being started.
			int wnd = FindWindow(null, "Agilent IO Monitor");
			if (wnd != 0) 
			{
				// A minimized window is shown and restored first; a window that is not minimized
				// is only raised. Either way it is then made the foreground window.
				int state = IsIconic(wnd);
				if (state != 0) 
				{
					ShowWindow(wnd, 5);
					OpenIcon(wnd);
				}  
				else 
				{
					BringWindowToTop(wnd);
				}
				SetForegroundWindow(wnd);
			} 
			else
			{
				Application.Run(new IOMonitor());
			}
		}
		#endregion

		/// <summary>
		/// Matches the signature of EventObjectNotConnectedUiUpdate, so that method can be passed
		/// to Control.Invoke with one boxed bool argument.
		/// </summary>
		public delegate void EventNotConnectedDelegate(bool enableStartTrace);

		#region Event handlers
		/// <summary>
		/// Reports a lost event-server connection: OK keeps the application running, and Cancel,
		/// which is the default button, exits it.
		/// </summary>
		private void ConnectionFailedHandler()
		{
			MessageBoxButtons okButton = MessageBoxButtons.OKCancel;
			MessageBoxDefaultButton defButton = MessageBoxDefaultButton.Button2;
			MessageBoxIcon iconStyle = MessageBoxIcon.Exclamation;
			string answerMessage = "\n\n* Press OK to continue\n* Press Cancel to terminate";

			// Display the exception message using a message box.
			string messageLabel = m_rm.GetString ("EventServerConnectFailed") + answerMessage;
			DialogResult result = DialogResult.OK;
			result = MessageBox.Show(this, messageLabel, m_rm.GetString ("IOMonitorTitle") , okButton, iconStyle, defButton);
			
			if (result == DialogResult.OK)
			{
				return;
			}
			else
			{
				System.Windows.Forms.Application.Exit ();
			}
		}


		/// <summary>
		/// Called by the control through the EventNotConnectedHandler registered in
		/// IoMonitorControlLoad, possibly from a non-GUI thread. Invoke runs the UI update on the
		/// form's thread and blocks the caller until it is done; the bool travels boxed in a
		/// one-element object array.
		/// </summary>
		public void EventObjectNotConnected (bool enableStartTrace)
		{
			// this routine was made in response to the event source dying while the trace was running
			Object[] args = new Object [1];
			args[0] = enableStartTrace;

			EventNotConnectedDelegate d = new EventNotConnectedDelegate (EventObjectNotConnectedUiUpdate);
			// this might be called from the SHUTDOWN BEFORE ANYTHING HAS BEEN STARTED.
			Invoke (d, args);
		}
		
		/// <summary>
		/// Runs on the GUI thread. The dialog comes first, so choosing Cancel exits; otherwise
		/// Start in both the menu and the toolbar is enabled or disabled by the flag. StartTrace
		/// passes false, so after a failed start Start stays disabled until Stop resets the UI.
		/// </summary>
		public void EventObjectNotConnectedUiUpdate (bool enableStartTrace)
		{			
			ConnectionFailedHandler ();
			m_startMenuItem.Enabled = enableStartTrace;
			m_startToolBarButton.Enabled = enableStartTrace;
		}
		#endregion

		#region Menu event handlers

		/// <summary>
		/// Like most handlers here, it first clears the control's StartInfoDisplayed flag, which
		/// InitializeComponent sets true, and then delegates to a helper shared with the toolbar.
		/// </summary>
		private void OpenMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;
			OpenFile();
		}

		private void SaveMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;
			SaveListViewToFile (false);
		}

		private void SaveAsMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;
			SaveListViewToFile (true);
		}

		private void LogToFileMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;
			SaveLogToFile (false);
		}
		private void LogToFileAsMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;
			SaveLogToFile (true);
		}

		private void PrintMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;
			DoPrint ();
		}

		private void ExitMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;
			Close ();
		}
		/// <summary>
		/// Returns false only when the list has changes and the user answers No; with no changes,
		/// or on Yes, it returns true without saving anything.
		/// </summary>
		private bool CheckSaveBeforeExit ()
		{
			if (m_ioMonitorControl.ListViewChanged)
			{
				// display message
				string message = m_rm.GetString ("DlgMsg_SaveBeforeExit");
				string caption = m_rm.GetString ("IOMonitorTitle");
				DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (result == DialogResult.No)
					return false; 
			}
			return true;
		}
		/// <summary>
		/// The dialog gets the current name and flag arrays plus this form and the resource
		/// manager. Its last position is remembered after the first showing and reused, whether it
		/// was closed with OK or not. On OK the new view flags go to the control first and are then
		/// copied element by element into m_viewEnabledFlags, which must be at least as long as the
		/// dialog's array.
		/// </summary>
		private void ViewByIOLayersMenuItemClick(object sender, System.EventArgs e)
		{
			ViewByLayersDialog viewByLayersDialog = new ViewByLayersDialog (m_viewLayerNames, m_viewEnabledFlags, m_traceLayerNames, m_traceEnabledFlags, this, m_rm);
			if (m_haveViewByLayersDialogLocation)
				viewByLayersDialog.Location = m_viewByLayersDialogLocation;
			DialogResult dr = viewByLayersDialog.ShowDialog ();
			m_haveViewByLayersDialogLocation = true;
			m_viewByLayersDialogLocation = viewByLayersDialog.Location;
			if (dr == DialogResult.OK)
			{
				m_ioMonitorControl.ViewEnabledFlagChanged (viewByLayersDialog.ViewEnabledFlags);
				viewByLayersDialog.ViewEnabledFlags.CopyTo (m_viewEnabledFlags, 0);
			}
		}

		private void StartMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;
			StartTrace ();
		}

		/// <summary>
		/// Unlike the other menu handlers, Stop leaves StartInfoDisplayed as it is.
		/// </summary>
		private void StopMenuItemClick(object sender, System.EventArgs e)
		{
			StopTrace ();
		}

		private void ClearDisplayMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;
			ClearDisplay ();
		}

		private void OptionsMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;
			DoOptionsDialog();
		}

		private void AboutHelpTopicsMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;

			try
			{
				// The help file is looked for beside the assembly, with the same base name and a
				// .chm extension; a program at C:\Apps\IOMonitor.exe looks for
				// C:\Apps\IOMonitor.chm. Any exception while opening it shows a fixed not-found
				// message.
				string helpFilePath = this.GetType().Module.Assembly.Location;
				helpFilePath = Path.ChangeExtension (helpFilePath, ".chm");
				Help.ShowHelp(this, helpFilePath);
			}
			catch
			{
				MessageBox.Show ("IOMonitor help file cannot be found.", m_rm.GetString ("HelpTitle"), MessageBoxButtons.OK);
			}

		}

		private void AboutMenuItemClick(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;

			// Fills the about box from resources and from an embedded bitmap named after this
			// type's namespace plus AboutBox.bmp. Any failure, including a missing resource
			// stream, is swallowed and the box is simply not shown; the using block disposes the
			// form either way.
			using (AboutBoxForm a = new AboutBoxForm ())
			{
				try
				{
					a.Icon = this.Icon;
					a.Text = string.Format(m_rm.GetString("AboutBox_Title"), m_rm.GetString("IOMonitorTitle"));
					a.AboutText = m_rm.GetString ("AboutBox_Desc");
					string picturePath = this.GetType().Namespace + ".AboutBox.bmp";
					Stream s = this.GetType().Module.Assembly.GetManifestResourceStream(picturePath);
					Bitmap b = new Bitmap(s);
					s.Close();
					a.PictureBox.Image = b;
					a.ShowDialog(this);
				}
				catch (Exception)
				{
				}
			}	// Dispose for about box form happens here.
		}
		#endregion

		#region Button event handlers
		/// <summary>
		/// One handler serves all toolbar buttons, matched by reference. Save here is the plain
		/// save, which only prompts when no file has been chosen yet. The separator buttons match
		/// nothing and only clear the start info flag.
		/// </summary>
		private void ToobarButtonButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;

			if ( e.Button == this.m_openToolBarButton)
				OpenFile();
			else if (e.Button == this.m_saveToolBarButton)
				SaveListViewToFile (false);
			else if (e.Button == this.m_printToolBarButton)
				DoPrint ();
			else if (e.Button == this.m_startToolBarButton)
				StartTrace ();
			else if (e.Button == this.m_stopToolBarButton)
				StopTrace ();
			else if (e.Button == this.m_optionsToolBarButton)
				DoOptionsDialog();
			else if (e.Button == this.m_clearDisplayToolBarButton)
				ClearDisplay();
		}
		#endregion
		
		#region Main form load and app shutdown handlers
		/// <summary>
		/// Order matters. The control's defaults come first and fill the layer name, ID and flag
		/// arrays by reference, because SetFlags inside RestoreConfigFromXmlFile can only set flags
		/// for names already in m_traceLayerNames. The restored values are pushed back into the
		/// control only when the config file was read without error. The disconnect handler is
		/// registered before MainFormLoaded is called.
		/// </summary>
		private void IoMonitorControlLoad(object sender, System.EventArgs e)
		{
			// this gets called AFTER the IoMonitor (GUI side) app loads
			m_ioMonitorControl.GetIoMonitorDefault (ref m_traceLayerNames, ref m_traceLayerIDs, ref m_viewLayerNames, ref m_viewLayerIDs, ref m_traceEnabledFlags, ref m_viewEnabledFlags, ref m_maxlistViewItems, ref m_maxLogFileSize, ref m_continueAfterEventBufferFull, ref m_parameterBufferSize, ref m_logToFileEnabled);
			if (RestoreConfigFromXmlFile () == true)
			{
				m_ioMonitorControl.InitializeState (m_traceEnabledFlags, m_viewEnabledFlags, ref m_maxlistViewItems, ref m_maxLogFileSize, m_continueAfterEventBufferFull, ref m_parameterBufferSize);
			}
			EventNotConnectedHandler ench = new EventNotConnectedHandler (EventObjectNotConnected);
			m_ioMonitorControl.SetEventNotConnectedHandler (ench);
			m_ioMonitorControl.MainFormLoaded ();
		}

		private void IoMonitorClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only changed, non-blank traces prompt. Cancel or a failed save keeps the form open
			// and writes no config. Every other path stops the control and then saves the config.
			e.Cancel = false;
			// Confirm user wants to close
			if ( m_ioMonitorControl.ListViewChanged == true && !m_ioMonitorControl.MainListViewBlank)
			{
				// display message
				string message = m_rm.GetString ("DlgMsg_SaveBeforeExit");
				string caption = m_rm.GetString ("IOMonitorTitle");
				// No discards the list. Yes goes through the Save As dialog, and m_saveFailed
				// decides the outcome; SaveListViewToFile resets it on entry and sets it only when
				// writing throws.
				DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				if (result == DialogResult.No)
				{
					m_ioMonitorControl.ExitMenuItemClicked ();
					SaveConfigToXmlFile ();
				}

				else if (result == DialogResult.Yes)
				{
					SaveListViewToFile (true);
					if (m_saveFailed)
						e.Cancel = true;
					else
					{
						m_ioMonitorControl.ExitMenuItemClicked ();
						SaveConfigToXmlFile ();
					}
				}
				else
					e.Cancel = true;
			}
			else
			{
				// Shutdown the form
				m_ioMonitorControl.ExitMenuItemClicked ();
				SaveConfigToXmlFile ();
			}
		}

		#endregion

		#region F1 help handler
		/// <summary>
		/// F1 help is handed straight to the control, with the original sender and event arguments.
		/// </summary>
		private void IoMonitorHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			m_ioMonitorControl.IOMonitorHelpRequested (sender, hlpevent);
		}		
		#endregion

		#region constructors

		/// <summary>
		/// CustomInitialize must run after InitializeComponent, because it enables and disables the
		/// menu items and toolbar buttons created there.
		/// </summary>
		public IOMonitor()
		{
			//
			// Required designer stuff
			//
			InitializeComponent();
			CustomInitialize();
		}

		/// <summary>
		/// Disposing the container also disposes the image list that was created with it; the base
		/// class disposes the child controls.
		/// </summary>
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

		#endregion

		#region Windows Form Designer generated code

		// required local vars from designer
		private System.Windows.Forms.MainMenu m_mainMenu;
		private System.Windows.Forms.MenuItem m_fileMenuItem;
		private System.Windows.Forms.MenuItem m_openMenuItem;
		private System.Windows.Forms.MenuItem m_saveMenuItem;
		private System.Windows.Forms.MenuItem m_saveAsMenuItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem m_logToFileMenuItem;
		private System.Windows.Forms.MenuItem m_logToFileAsMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem m_printMenuItem;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem m_exitMenuItem;
		private System.Windows.Forms.MenuItem m_viewMenuItem;
		private System.Windows.Forms.MenuItem m_viewByLayersMenuItem;
		private System.Windows.Forms.MenuItem m_monitorMenuItem;
		private System.Windows.Forms.MenuItem m_startMenuItem;
		private System.Windows.Forms.MenuItem m_stopMenuItem;
		private System.Windows.Forms.MenuItem m_clearDisplayMenuItem;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem m_optionsMenuItem;
		private System.Windows.Forms.MenuItem m_helpMenuItem;
		private System.Windows.Forms.MenuItem m_helpTopicsMenuItem;
		private System.Windows.Forms.MenuItem m_helpVISAMenuItem;
		private System.Windows.Forms.MenuItem m_helpSICLMenuItem;
		private System.Windows.Forms.MenuItem m_helpAboutMenuItem;
		private System.Windows.Forms.ImageList m_toolBarImageList;
		private System.Windows.Forms.ToolBar m_mainToolBar;
		private System.Windows.Forms.ToolBarButton m_openToolBarButton;
		private System.Windows.Forms.ToolBarButton m_saveToolBarButton;
		private System.Windows.Forms.ToolBarButton m_printToolBarButton;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton m_startToolBarButton;
		private System.Windows.Forms.ToolBarButton m_stopToolBarButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton m_clearDisplayToolBarButton;
		private System.Windows.Forms.ToolBarButton m_optionsToolBarButton;
		private System.Windows.Forms.StatusBar m_ioMonitorStatusBar;
		private Agilent.TMFramework.InstrumentIO.Tracing.IOMonitorControl m_ioMonitorControl;
		private System.ComponentModel.IContainer components;

        			/// <summary>
        			/// Builds the menus, toolbar, status bar and trace control, reading almost
        			/// every property from the form's localized resources, so text, sizes,
        			/// shortcuts and visibility come from the resource file rather than this code.
        			/// Menu Index values fix the order of items. The last lines wire Closing, Load
        			/// and HelpRequested on the form, while the control's own Load event is wired
        			/// to IoMonitorControlLoad.
        			/// </summary>
        			private void InitializeComponent()
				{
					this.components = new System.ComponentModel.Container();
					System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IOMonitor));
					this.m_optionsMenuItem = new System.Windows.Forms.MenuItem();
					this.m_printToolBarButton = new System.Windows.Forms.ToolBarButton();
					this.m_stopToolBarButton = new System.Windows.Forms.ToolBarButton();
					this.menuItem2 = new System.Windows.Forms.MenuItem();
					this.m_toolBarImageList = new System.Windows.Forms.ImageList(this.components);
					this.m_viewByLayersMenuItem = new System.Windows.Forms.MenuItem();
					this.m_stopMenuItem = new System.Windows.Forms.MenuItem();
					this.m_mainMenu = new System.Windows.Forms.MainMenu();
					this.m_fileMenuItem = new System.Windows.Forms.MenuItem();
					this.m_openMenuItem = new System.Windows.Forms.MenuItem();
					this.m_saveMenuItem = new System.Windows.Forms.MenuItem();
					this.m_saveAsMenuItem = new System.Windows.Forms.MenuItem();
					this.menuItem1 = new System.Windows.Forms.MenuItem();
					this.m_logToFileMenuItem = new System.Windows.Forms.MenuItem();
					this.m_logToFileAsMenuItem = new System.Windows.Forms.MenuItem();
					this.m_printMenuItem = new System.Windows.Forms.MenuItem();
					this.menuItem3 = new System.Windows.Forms.MenuItem();
					this.m_exitMenuItem = new System.Windows.Forms.MenuItem();
					this.m_viewMenuItem = new System.Windows.Forms.MenuItem();
					this.m_monitorMenuItem = new System.Windows.Forms.MenuItem();
					this.m_startMenuItem = new System.Windows.Forms.MenuItem();
					this.menuItem5 = new System.Windows.Forms.MenuItem();
					this.m_clearDisplayMenuItem = new System.Windows.Forms.MenuItem();
					this.menuItem4 = new System.Windows.Forms.MenuItem();
					this.m_helpMenuItem = new System.Windows.Forms.MenuItem();
					this.m_helpTopicsMenuItem = new System.Windows.Forms.MenuItem();
					this.m_helpVISAMenuItem = new System.Windows.Forms.MenuItem();
					this.m_helpSICLMenuItem = new System.Windows.Forms.MenuItem();
					this.m_helpAboutMenuItem = new System.Windows.Forms.MenuItem();
					this.m_openToolBarButton = new System.Windows.Forms.ToolBarButton();
					this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
					this.m_mainToolBar = new System.Windows.Forms.ToolBar();
					this.m_saveToolBarButton = new System.Windows.Forms.ToolBarButton();
					this.m_startToolBarButton = new System.Windows.Forms.ToolBarButton();
					this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
					this.m_clearDisplayToolBarButton = new System.Windows.Forms.ToolBarButton();
					this.m_optionsToolBarButton = new System.Windows.Forms.ToolBarButton();
					this.m_ioMonitorStatusBar = new System.Windows.Forms.StatusBar();
					this.m_ioMonitorControl = new Agilent.TMFramework.InstrumentIO.Tracing.IOMonitorControl();
					this.SuspendLayout();
					// 
					// m_optionsMenuItem
					// 
					this.m_optionsMenuItem.Enabled = ((bool)(resources.GetObject("m_optionsMenuItem.Enabled")));
					this.m_optionsMenuItem.Index = 5;
					this.m_optionsMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_optionsMenuItem.Shortcut")));
					this.m_optionsMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_optionsMenuItem.ShowShortcut")));
					this.m_optionsMenuItem.Text = resources.GetString("m_optionsMenuItem.Text");
					this.m_optionsMenuItem.Visible = ((bool)(resources.GetObject("m_optionsMenuItem.Visible")));
					this.m_optionsMenuItem.Click += new System.EventHandler(this.OptionsMenuItemClick);
					// 
					// m_printToolBarButton
					// 
					this.m_printToolBarButton.Enabled = ((bool)(resources.GetObject("m_printToolBarButton.Enabled")));
					this.m_printToolBarButton.ImageIndex = ((int)(resources.GetObject("m_printToolBarButton.ImageIndex")));
					this.m_printToolBarButton.Text = resources.GetString("m_printToolBarButton.Text");
					this.m_printToolBarButton.ToolTipText = resources.GetString("m_printToolBarButton.ToolTipText");
					this.m_printToolBarButton.Visible = ((bool)(resources.GetObject("m_printToolBarButton.Visible")));
					// 
					// m_stopToolBarButton
					// 
					this.m_stopToolBarButton.Enabled = ((bool)(resources.GetObject("m_stopToolBarButton.Enabled")));
					this.m_stopToolBarButton.ImageIndex = ((int)(resources.GetObject("m_stopToolBarButton.ImageIndex")));
					this.m_stopToolBarButton.Text = resources.GetString("m_stopToolBarButton.Text");
					this.m_stopToolBarButton.ToolTipText = resources.GetString("m_stopToolBarButton.ToolTipText");
					this.m_stopToolBarButton.Visible = ((bool)(resources.GetObject("m_stopToolBarButton.Visible")));
					// 
					// menuItem2
					// 
					this.menuItem2.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled")));
					this.menuItem2.Index = 6;
					this.menuItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut")));
					this.menuItem2.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut")));
					this.menuItem2.Text = resources.GetString("menuItem2.Text");
					this.menuItem2.Visible = ((bool)(resources.GetObject("menuItem2.Visible")));
					// 
					// m_toolBarImageList
					// 
					this.m_toolBarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
					this.m_toolBarImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_toolBarImageList.ImageSize")));
					this.m_toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_toolBarImageList.ImageStream")));
					this.m_toolBarImageList.TransparentColor = System.Drawing.Color.Transparent;
					// 
					// m_viewByLayersMenuItem
					// 
					this.m_viewByLayersMenuItem.Enabled = ((bool)(resources.GetObject("m_viewByLayersMenuItem.Enabled")));
					this.m_viewByLayersMenuItem.Index = 0;
					this.m_viewByLayersMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_viewByLayersMenuItem.Shortcut")));
					this.m_viewByLayersMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_viewByLayersMenuItem.ShowShortcut")));
					this.m_viewByLayersMenuItem.Text = resources.GetString("m_viewByLayersMenuItem.Text");
					this.m_viewByLayersMenuItem.Visible = ((bool)(resources.GetObject("m_viewByLayersMenuItem.Visible")));
					this.m_viewByLayersMenuItem.Click += new System.EventHandler(this.ViewByIOLayersMenuItemClick);
					// 
					// m_stopMenuItem
					// 
					this.m_stopMenuItem.Enabled = ((bool)(resources.GetObject("m_stopMenuItem.Enabled")));
					this.m_stopMenuItem.Index = 1;
					this.m_stopMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_stopMenuItem.Shortcut")));
					this.m_stopMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_stopMenuItem.ShowShortcut")));
					this.m_stopMenuItem.Text = resources.GetString("m_stopMenuItem.Text");
					this.m_stopMenuItem.Visible = ((bool)(resources.GetObject("m_stopMenuItem.Visible")));
					this.m_stopMenuItem.Click += new System.EventHandler(this.StopMenuItemClick);
					// 
					// m_mainMenu
					// 
					this.m_mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.m_fileMenuItem,
																								this.m_viewMenuItem,
																								this.m_monitorMenuItem,
																								this.m_helpMenuItem});
					this.m_mainMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_mainMenu.RightToLeft")));
					// 
					// m_fileMenuItem
					// 
					this.m_fileMenuItem.Enabled = ((bool)(resources.GetObject("m_fileMenuItem.Enabled")));
					this.m_fileMenuItem.Index = 0;
					this.m_fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.m_openMenuItem,
																								   this.m_saveMenuItem,
																								   this.m_saveAsMenuItem,
																								   this.menuItem1,
																								   this.m_logToFileMenuItem,
																								   this.m_logToFileAsMenuItem,
																								   this.menuItem2,
																								   this.m_printMenuItem,
																								   this.menuItem3,
																								   this.m_exitMenuItem});
					this.m_fileMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_fileMenuItem.Shortcut")));
					this.m_fileMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_fileMenuItem.ShowShortcut")));
					this.m_fileMenuItem.Text = resources.GetString("m_fileMenuItem.Text");
					this.m_fileMenuItem.Visible = ((bool)(resources.GetObject("m_fileMenuItem.Visible")));
					// 
					// m_openMenuItem
					// 
					this.m_openMenuItem.Enabled = ((bool)(resources.GetObject("m_openMenuItem.Enabled")));
					this.m_openMenuItem.Index = 0;
					this.m_openMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_openMenuItem.Shortcut")));
					this.m_openMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_openMenuItem.ShowShortcut")));
					this.m_openMenuItem.Text = resources.GetString("m_openMenuItem.Text");
					this.m_openMenuItem.Visible = ((bool)(resources.GetObject("m_openMenuItem.Visible")));
					this.m_openMenuItem.Click += new System.EventHandler(this.OpenMenuItemClick);
					// 
					// m_saveMenuItem
					// 
					this.m_saveMenuItem.Enabled = ((bool)(resources.GetObject("m_saveMenuItem.Enabled")));
					this.m_saveMenuItem.Index = 1;
					this.m_saveMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_saveMenuItem.Shortcut")));
					this.m_saveMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_saveMenuItem.ShowShortcut")));
					this.m_saveMenuItem.Text = resources.GetString("m_saveMenuItem.Text");
					this.m_saveMenuItem.Visible = ((bool)(resources.GetObject("m_saveMenuItem.Visible")));
					this.m_saveMenuItem.Click += new System.EventHandler(this.SaveMenuItemClick);
					// 
					// m_saveAsMenuItem
					// 
					this.m_saveAsMenuItem.Enabled = ((bool)(resources.GetObject("m_saveAsMenuItem.Enabled")));
					this.m_saveAsMenuItem.Index = 2;
					this.m_saveAsMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_saveAsMenuItem.Shortcut")));
					this.m_saveAsMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_saveAsMenuItem.ShowShortcut")));
					this.m_saveAsMenuItem.Text = resources.GetString("m_saveAsMenuItem.Text");
					this.m_saveAsMenuItem.Visible = ((bool)(resources.GetObject("m_saveAsMenuItem.Visible")));
					this.m_saveAsMenuItem.Click += new System.EventHandler(this.SaveAsMenuItemClick);
					// 
					// menuItem1
					// 
					this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
					this.menuItem1.Index = 3;
					this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
					this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
					this.menuItem1.Text = resources.GetString("menuItem1.Text");
					this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
					// 
					// m_logToFileMenuItem
					// 
					this.m_logToFileMenuItem.Enabled = ((bool)(resources.GetObject("m_logToFileMenuItem.Enabled")));
					this.m_logToFileMenuItem.Index = 4;
					this.m_logToFileMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_logToFileMenuItem.Shortcut")));
					this.m_logToFileMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_logToFileMenuItem.ShowShortcut")));
					this.m_logToFileMenuItem.Text = resources.GetString("m_logToFileMenuItem.Text");
					this.m_logToFileMenuItem.Visible = ((bool)(resources.GetObject("m_logToFileMenuItem.Visible")));
					this.m_logToFileMenuItem.Click += new System.EventHandler(this.LogToFileMenuItemClick);
					// 
					// m_logToFileAsMenuItem
					// 
					this.m_logToFileAsMenuItem.Enabled = ((bool)(resources.GetObject("m_logToFileAsMenuItem.Enabled")));
					this.m_logToFileAsMenuItem.Index = 5;
					this.m_logToFileAsMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_logToFileAsMenuItem.Shortcut")));
					this.m_logToFileAsMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_logToFileAsMenuItem.ShowShortcut")));
					this.m_logToFileAsMenuItem.Text = resources.GetString("m_logToFileAsMenuItem.Text");
					this.m_logToFileAsMenuItem.Visible = ((bool)(resources.GetObject("m_logToFileAsMenuItem.Visible")));
					this.m_logToFileAsMenuItem.Click += new System.EventHandler(this.LogToFileAsMenuItemClick);
					// 
					// m_printMenuItem
					// 
					this.m_printMenuItem.Enabled = ((bool)(resources.GetObject("m_printMenuItem.Enabled")));
					this.m_printMenuItem.Index = 7;
					this.m_printMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_printMenuItem.Shortcut")));
					this.m_printMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_printMenuItem.ShowShortcut")));
					this.m_printMenuItem.Text = resources.GetString("m_printMenuItem.Text");
					this.m_printMenuItem.Visible = ((bool)(resources.GetObject("m_printMenuItem.Visible")));
					this.m_printMenuItem.Click += new System.EventHandler(this.PrintMenuItemClick);
					// 
					// menuItem3
					// 
					this.menuItem3.Enabled = ((bool)(resources.GetObject("menuItem3.Enabled")));
					this.menuItem3.Index = 8;
					this.menuItem3.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem3.Shortcut")));
					this.menuItem3.ShowShortcut = ((bool)(resources.GetObject("menuItem3.ShowShortcut")));
					this.menuItem3.Text = resources.GetString("menuItem3.Text");
					this.menuItem3.Visible = ((bool)(resources.GetObject("menuItem3.Visible")));
					// 
					// m_exitMenuItem
					// 
					this.m_exitMenuItem.Enabled = ((bool)(resources.GetObject("m_exitMenuItem.Enabled")));
					this.m_exitMenuItem.Index = 9;
					this.m_exitMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_exitMenuItem.Shortcut")));
					this.m_exitMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_exitMenuItem.ShowShortcut")));
					this.m_exitMenuItem.Text = resources.GetString("m_exitMenuItem.Text");
					this.m_exitMenuItem.Visible = ((bool)(resources.GetObject("m_exitMenuItem.Visible")));
					this.m_exitMenuItem.Click += new System.EventHandler(this.ExitMenuItemClick);
					// 
					// m_viewMenuItem
					// 
					this.m_viewMenuItem.Enabled = ((bool)(resources.GetObject("m_viewMenuItem.Enabled")));
					this.m_viewMenuItem.Index = 1;
					this.m_viewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.m_viewByLayersMenuItem});
					this.m_viewMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_viewMenuItem.Shortcut")));
					this.m_viewMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_viewMenuItem.ShowShortcut")));
					this.m_viewMenuItem.Text = resources.GetString("m_viewMenuItem.Text");
					this.m_viewMenuItem.Visible = ((bool)(resources.GetObject("m_viewMenuItem.Visible")));
					// 
					// m_monitorMenuItem
					// 
					this.m_monitorMenuItem.Enabled = ((bool)(resources.GetObject("m_monitorMenuItem.Enabled")));
					this.m_monitorMenuItem.Index = 2;
					this.m_monitorMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									  this.m_startMenuItem,
																									  this.m_stopMenuItem,
																									  this.menuItem5,
																									  this.m_clearDisplayMenuItem,
																									  this.menuItem4,
																									  this.m_optionsMenuItem});
					this.m_monitorMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_monitorMenuItem.Shortcut")));
					this.m_monitorMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_monitorMenuItem.ShowShortcut")));
					this.m_monitorMenuItem.Text = resources.GetString("m_monitorMenuItem.Text");
					this.m_monitorMenuItem.Visible = ((bool)(resources.GetObject("m_monitorMenuItem.Visible")));
					// 
					// m_startMenuItem
					// 
					this.m_startMenuItem.Enabled = ((bool)(resources.GetObject("m_startMenuItem.Enabled")));
					this.m_startMenuItem.Index = 0;
					this.m_startMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_startMenuItem.Shortcut")));
					this.m_startMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_startMenuItem.ShowShortcut")));
					this.m_startMenuItem.Text = resources.GetString("m_startMenuItem.Text");
					this.m_startMenuItem.Visible = ((bool)(resources.GetObject("m_startMenuItem.Visible")));
					this.m_startMenuItem.Click += new System.EventHandler(this.StartMenuItemClick);
					// 
					// menuItem5
					// 
					this.menuItem5.Enabled = ((bool)(resources.GetObject("menuItem5.Enabled")));
					this.menuItem5.Index = 2;
					this.menuItem5.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem5.Shortcut")));
					this.menuItem5.ShowShortcut = ((bool)(resources.GetObject("menuItem5.ShowShortcut")));
					this.menuItem5.Text = resources.GetString("menuItem5.Text");
					this.menuItem5.Visible = ((bool)(resources.GetObject("menuItem5.Visible")));
					// 
					// m_clearDisplayMenuItem
					// 
					this.m_clearDisplayMenuItem.Enabled = ((bool)(resources.GetObject("m_clearDisplayMenuItem.Enabled")));
					this.m_clearDisplayMenuItem.Index = 3;
					this.m_clearDisplayMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_clearDisplayMenuItem.Shortcut")));
					this.m_clearDisplayMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_clearDisplayMenuItem.ShowShortcut")));
					this.m_clearDisplayMenuItem.Text = resources.GetString("m_clearDisplayMenuItem.Text");
					this.m_clearDisplayMenuItem.Visible = ((bool)(resources.GetObject("m_clearDisplayMenuItem.Visible")));
					this.m_clearDisplayMenuItem.Click += new System.EventHandler(this.ClearDisplayMenuItemClick);
					// 
					// menuItem4
					// 
					this.menuItem4.Enabled = ((bool)(resources.GetObject("menuItem4.Enabled")));
					this.menuItem4.Index = 4;
					this.menuItem4.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem4.Shortcut")));
					this.menuItem4.ShowShortcut = ((bool)(resources.GetObject("menuItem4.ShowShortcut")));
					this.menuItem4.Text = resources.GetString("menuItem4.Text");
					this.menuItem4.Visible = ((bool)(resources.GetObject("menuItem4.Visible")));
					// 
					// m_helpMenuItem
					// 
					this.m_helpMenuItem.Enabled = ((bool)(resources.GetObject("m_helpMenuItem.Enabled")));
					this.m_helpMenuItem.Index = 3;
					this.m_helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									this.m_helpTopicsMenuItem,
																									this.m_helpVISAMenuItem,
																									this.m_helpSICLMenuItem,
																									this.m_helpAboutMenuItem});
					this.m_helpMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_helpMenuItem.Shortcut")));
					this.m_helpMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_helpMenuItem.ShowShortcut")));
					this.m_helpMenuItem.Text = resources.GetString("m_helpMenuItem.Text");
					this.m_helpMenuItem.Visible = ((bool)(resources.GetObject("m_helpMenuItem.Visible")));
					// 
					// m_helpTopicsMenuItem
					// 
					this.m_helpTopicsMenuItem.Enabled = ((bool)(resources.GetObject("m_helpTopicsMenuItem.Enabled")));
					this.m_helpTopicsMenuItem.Index = 0;
					this.m_helpTopicsMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_helpTopicsMenuItem.Shortcut")));
					this.m_helpTopicsMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_helpTopicsMenuItem.ShowShortcut")));
					this.m_helpTopicsMenuItem.Text = resources.GetString("m_helpTopicsMenuItem.Text");
					this.m_helpTopicsMenuItem.Visible = ((bool)(resources.GetObject("m_helpTopicsMenuItem.Visible")));
					this.m_helpTopicsMenuItem.Click += new System.EventHandler(this.AboutHelpTopicsMenuItemClick);
					// 
					// m_helpVISAMenuItem
					// 
					this.m_helpVISAMenuItem.Enabled = ((bool)(resources.GetObject("m_helpVISAMenuItem.Enabled")));
					this.m_helpVISAMenuItem.Index = 1;
					this.m_helpVISAMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_helpVISAMenuItem.Shortcut")));
					this.m_helpVISAMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_helpVISAMenuItem.ShowShortcut")));
					this.m_helpVISAMenuItem.Text = resources.GetString("m_helpVISAMenuItem.Text");
					this.m_helpVISAMenuItem.Visible = ((bool)(resources.GetObject("m_helpVISAMenuItem.Visible")));
					this.m_helpVISAMenuItem.Click += new System.EventHandler(this.m_helpVISAMenuItem_Click);
					// 
					// m_helpSICLMenuItem
					// 
					this.m_helpSICLMenuItem.Enabled = ((bool)(resources.GetObject("m_helpSICLMenuItem.Enabled")));
					this.m_helpSICLMenuItem.Index = 2;
					this.m_helpSICLMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_helpSICLMenuItem.Shortcut")));
					this.m_helpSICLMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_helpSICLMenuItem.ShowShortcut")));
					this.m_helpSICLMenuItem.Text = resources.GetString("m_helpSICLMenuItem.Text");
					this.m_helpSICLMenuItem.Visible = ((bool)(resources.GetObject("m_helpSICLMenuItem.Visible")));
					this.m_helpSICLMenuItem.Click += new System.EventHandler(this.m_helpSICLMenuItem_Click);
					// 
					// m_helpAboutMenuItem
					// 
					this.m_helpAboutMenuItem.Enabled = ((bool)(resources.GetObject("m_helpAboutMenuItem.Enabled")));
					this.m_helpAboutMenuItem.Index = 3;
					this.m_helpAboutMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_helpAboutMenuItem.Shortcut")));
					this.m_helpAboutMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_helpAboutMenuItem.ShowShortcut")));
					this.m_helpAboutMenuItem.Text = resources.GetString("m_helpAboutMenuItem.Text");
					this.m_helpAboutMenuItem.Visible = ((bool)(resources.GetObject("m_helpAboutMenuItem.Visible")));
					this.m_helpAboutMenuItem.Click += new System.EventHandler(this.AboutMenuItemClick);
					// 
					// m_openToolBarButton
					// 
					this.m_openToolBarButton.Enabled = ((bool)(resources.GetObject("m_openToolBarButton.Enabled")));
					this.m_openToolBarButton.ImageIndex = ((int)(resources.GetObject("m_openToolBarButton.ImageIndex")));
					this.m_openToolBarButton.Text = resources.GetString("m_openToolBarButton.Text");
					this.m_openToolBarButton.ToolTipText = resources.GetString("m_openToolBarButton.ToolTipText");
					this.m_openToolBarButton.Visible = ((bool)(resources.GetObject("m_openToolBarButton.Visible")));
					// 
					// toolBarButton1
					// 
					this.toolBarButton1.Enabled = ((bool)(resources.GetObject("toolBarButton1.Enabled")));
					this.toolBarButton1.ImageIndex = ((int)(resources.GetObject("toolBarButton1.ImageIndex")));
					this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
					this.toolBarButton1.Text = resources.GetString("toolBarButton1.Text");
					this.toolBarButton1.ToolTipText = resources.GetString("toolBarButton1.ToolTipText");
					this.toolBarButton1.Visible = ((bool)(resources.GetObject("toolBarButton1.Visible")));
					// 
					// m_mainToolBar
					// 
					this.m_mainToolBar.AccessibleDescription = ((string)(resources.GetObject("m_mainToolBar.AccessibleDescription")));
					this.m_mainToolBar.AccessibleName = ((string)(resources.GetObject("m_mainToolBar.AccessibleName")));
					this.m_mainToolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_mainToolBar.Anchor")));
					this.m_mainToolBar.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("m_mainToolBar.Appearance")));
					this.m_mainToolBar.AutoSize = ((bool)(resources.GetObject("m_mainToolBar.AutoSize")));
					this.m_mainToolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_mainToolBar.BackgroundImage")));
					this.m_mainToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																									 this.m_openToolBarButton,
																									 this.m_saveToolBarButton,
																									 this.m_printToolBarButton,
																									 this.toolBarButton1,
																									 this.m_startToolBarButton,
																									 this.m_stopToolBarButton,
																									 this.toolBarButton2,
																									 this.m_clearDisplayToolBarButton,
																									 this.m_optionsToolBarButton});
					this.m_mainToolBar.ButtonSize = ((System.Drawing.Size)(resources.GetObject("m_mainToolBar.ButtonSize")));
					this.m_mainToolBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_mainToolBar.Dock")));
					this.m_mainToolBar.DropDownArrows = ((bool)(resources.GetObject("m_mainToolBar.DropDownArrows")));
					this.m_mainToolBar.Enabled = ((bool)(resources.GetObject("m_mainToolBar.Enabled")));
					this.m_mainToolBar.Font = ((System.Drawing.Font)(resources.GetObject("m_mainToolBar.Font")));
					this.m_mainToolBar.ImageList = this.m_toolBarImageList;
					this.m_mainToolBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_mainToolBar.ImeMode")));
					this.m_mainToolBar.Location = ((System.Drawing.Point)(resources.GetObject("m_mainToolBar.Location")));
					this.m_mainToolBar.Name = "m_mainToolBar";
					this.m_mainToolBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_mainToolBar.RightToLeft")));
					this.m_mainToolBar.ShowToolTips = ((bool)(resources.GetObject("m_mainToolBar.ShowToolTips")));
					this.m_mainToolBar.Size = ((System.Drawing.Size)(resources.GetObject("m_mainToolBar.Size")));
					this.m_mainToolBar.TabIndex = ((int)(resources.GetObject("m_mainToolBar.TabIndex")));
					this.m_mainToolBar.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("m_mainToolBar.TextAlign")));
					this.m_mainToolBar.Visible = ((bool)(resources.GetObject("m_mainToolBar.Visible")));
					this.m_mainToolBar.Wrappable = ((bool)(resources.GetObject("m_mainToolBar.Wrappable")));
					this.m_mainToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToobarButtonButtonClick);
					// 
					// m_saveToolBarButton
					// 
					this.m_saveToolBarButton.Enabled = ((bool)(resources.GetObject("m_saveToolBarButton.Enabled")));
					this.m_saveToolBarButton.ImageIndex = ((int)(resources.GetObject("m_saveToolBarButton.ImageIndex")));
					this.m_saveToolBarButton.Text = resources.GetString("m_saveToolBarButton.Text");
					this.m_saveToolBarButton.ToolTipText = resources.GetString("m_saveToolBarButton.ToolTipText");
					this.m_saveToolBarButton.Visible = ((bool)(resources.GetObject("m_saveToolBarButton.Visible")));
					// 
					// m_startToolBarButton
					// 
					this.m_startToolBarButton.Enabled = ((bool)(resources.GetObject("m_startToolBarButton.Enabled")));
					this.m_startToolBarButton.ImageIndex = ((int)(resources.GetObject("m_startToolBarButton.ImageIndex")));
					this.m_startToolBarButton.Text = resources.GetString("m_startToolBarButton.Text");
					this.m_startToolBarButton.ToolTipText = resources.GetString("m_startToolBarButton.ToolTipText");
					this.m_startToolBarButton.Visible = ((bool)(resources.GetObject("m_startToolBarButton.Visible")));
					// 
					// toolBarButton2
					// 
					this.toolBarButton2.Enabled = ((bool)(resources.GetObject("toolBarButton2.Enabled")));
					this.toolBarButton2.ImageIndex = ((int)(resources.GetObject("toolBarButton2.ImageIndex")));
					this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
					this.toolBarButton2.Text = resources.GetString("toolBarButton2.Text");
					this.toolBarButton2.ToolTipText = resources.GetString("toolBarButton2.ToolTipText");
					this.toolBarButton2.Visible = ((bool)(resources.GetObject("toolBarButton2.Visible")));
					// 
					// m_clearDisplayToolBarButton
					// 
					this.m_clearDisplayToolBarButton.Enabled = ((bool)(resources.GetObject("m_clearDisplayToolBarButton.Enabled")));
					this.m_clearDisplayToolBarButton.ImageIndex = ((int)(resources.GetObject("m_clearDisplayToolBarButton.ImageIndex")));
					this.m_clearDisplayToolBarButton.Text = resources.GetString("m_clearDisplayToolBarButton.Text");
					this.m_clearDisplayToolBarButton.ToolTipText = resources.GetString("m_clearDisplayToolBarButton.ToolTipText");
					this.m_clearDisplayToolBarButton.Visible = ((bool)(resources.GetObject("m_clearDisplayToolBarButton.Visible")));
					// 
					// m_optionsToolBarButton
					// 
					this.m_optionsToolBarButton.Enabled = ((bool)(resources.GetObject("m_optionsToolBarButton.Enabled")));
					this.m_optionsToolBarButton.ImageIndex = ((int)(resources.GetObject("m_optionsToolBarButton.ImageIndex")));
					this.m_optionsToolBarButton.Text = resources.GetString("m_optionsToolBarButton.Text");
					this.m_optionsToolBarButton.ToolTipText = resources.GetString("m_optionsToolBarButton.ToolTipText");
					this.m_optionsToolBarButton.Visible = ((bool)(resources.GetObject("m_optionsToolBarButton.Visible")));
					// 
					// m_ioMonitorStatusBar
					// 
					this.m_ioMonitorStatusBar.AccessibleDescription = ((string)(resources.GetObject("m_ioMonitorStatusBar.AccessibleDescription")));
					this.m_ioMonitorStatusBar.AccessibleName = ((string)(resources.GetObject("m_ioMonitorStatusBar.AccessibleName")));
					this.m_ioMonitorStatusBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_ioMonitorStatusBar.Anchor")));
					this.m_ioMonitorStatusBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_ioMonitorStatusBar.BackgroundImage")));
					this.m_ioMonitorStatusBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_ioMonitorStatusBar.Dock")));
					this.m_ioMonitorStatusBar.Enabled = ((bool)(resources.GetObject("m_ioMonitorStatusBar.Enabled")));
					this.m_ioMonitorStatusBar.Font = ((System.Drawing.Font)(resources.GetObject("m_ioMonitorStatusBar.Font")));
					this.m_ioMonitorStatusBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_ioMonitorStatusBar.ImeMode")));
					this.m_ioMonitorStatusBar.Location = ((System.Drawing.Point)(resources.GetObject("m_ioMonitorStatusBar.Location")));
					this.m_ioMonitorStatusBar.Name = "m_ioMonitorStatusBar";
					this.m_ioMonitorStatusBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_ioMonitorStatusBar.RightToLeft")));
					this.m_ioMonitorStatusBar.Size = ((System.Drawing.Size)(resources.GetObject("m_ioMonitorStatusBar.Size")));
					this.m_ioMonitorStatusBar.TabIndex = ((int)(resources.GetObject("m_ioMonitorStatusBar.TabIndex")));
					this.m_ioMonitorStatusBar.Text = resources.GetString("m_ioMonitorStatusBar.Text");
					this.m_ioMonitorStatusBar.Visible = ((bool)(resources.GetObject("m_ioMonitorStatusBar.Visible")));
					this.m_ioMonitorStatusBar.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.m_ioMonitorStatusBar_PanelClick);
					// 
					// m_ioMonitorControl
					// 
					this.m_ioMonitorControl.AccessibleDescription = ((string)(resources.GetObject("m_ioMonitorControl.AccessibleDescription")));
					this.m_ioMonitorControl.AccessibleName = ((string)(resources.GetObject("m_ioMonitorControl.AccessibleName")));
					this.m_ioMonitorControl.AllowAnyValue = false;
					this.m_ioMonitorControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_ioMonitorControl.Anchor")));
					this.m_ioMonitorControl.AutoScroll = ((bool)(resources.GetObject("m_ioMonitorControl.AutoScroll")));
					this.m_ioMonitorControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_ioMonitorControl.AutoScrollMargin")));
					this.m_ioMonitorControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_ioMonitorControl.AutoScrollMinSize")));
					this.m_ioMonitorControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_ioMonitorControl.BackgroundImage")));
					this.m_ioMonitorControl.BufferDetailListViewColumnWidths = new int[] {
																							 70,
																							 140,
																							 80};
					this.m_ioMonitorControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_ioMonitorControl.Dock")));
					this.m_ioMonitorControl.Enabled = ((bool)(resources.GetObject("m_ioMonitorControl.Enabled")));
					this.m_ioMonitorControl.Font = ((System.Drawing.Font)(resources.GetObject("m_ioMonitorControl.Font")));
					this.m_ioMonitorControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_ioMonitorControl.ImeMode")));
					this.m_ioMonitorControl.Location = ((System.Drawing.Point)(resources.GetObject("m_ioMonitorControl.Location")));
					this.m_ioMonitorControl.MainListViewColumnWidths = new int[] {
																					 100,
																					 86,
																					 80,
																					 80,
																					 90,
																					 100,
																					 50,
																					 80};
					this.m_ioMonitorControl.MainListViewHeight = 347;
					this.m_ioMonitorControl.Name = "m_ioMonitorControl";
					this.m_ioMonitorControl.ParamDetailListViewColumnWidths = new int[] {
																							80,
																							80,
																							120};
					this.m_ioMonitorControl.ParamDetailListViewWidth = 480;
					this.m_ioMonitorControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_ioMonitorControl.RightToLeft")));
					this.m_ioMonitorControl.Size = ((System.Drawing.Size)(resources.GetObject("m_ioMonitorControl.Size")));
					this.m_ioMonitorControl.StartInfoDisplayed = true;
					this.m_ioMonitorControl.TabIndex = ((int)(resources.GetObject("m_ioMonitorControl.TabIndex")));
					this.m_ioMonitorControl.Visible = ((bool)(resources.GetObject("m_ioMonitorControl.Visible")));
					this.m_ioMonitorControl.Load += new System.EventHandler(this.IoMonitorControlLoad);
					// 
					// IOMonitor
					// 
					this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
					this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
					this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
					this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
					this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
					this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
					this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
					this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
					this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
					this.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.m_ioMonitorStatusBar,
																				  this.m_ioMonitorControl,
																				  this.m_mainToolBar});
					this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
					this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
					this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
					this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
					this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
					this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
					this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
					this.Menu = this.m_mainMenu;
					this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
					this.Name = "IOMonitor";
					this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
					this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
					this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
					this.Text = resources.GetString("$this.Text");
					this.Visible = ((bool)(resources.GetObject("$this.Visible")));
					this.Closing += new System.ComponentModel.CancelEventHandler(this.IoMonitorClosing);
					this.Load += new System.EventHandler(this.IoMonitorLoad);
					this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.IoMonitorHelpRequested);
					this.ResumeLayout(false);

				}

		#endregion
		#region Member variables

		/// <summary>
		/// Resource manager for UI strings, created in CustomInitialize before anything reads it.
		/// </summary>
		private System.Resources.ResourceManager m_rm;
		/// <summary>
		/// The default paths sit in the TEMP folder; the current paths start from them and may be
		/// replaced from the config file or a file dialog.
		/// </summary>
		private string m_defaultSaveFilePath;
		private string m_saveFilePath;
		private string m_defaultLogFilePath;
		private string m_logFilePath;
		private System.Drawing.Point m_optionsDialogLocation;
		private System.Drawing.Point m_viewByLayersDialogLocation;
		/// <summary>
		/// Full path of the XML settings file read at load and written on close.
		/// </summary>
		private string m_configFileName;

		/// <summary>
		/// Stays false until a save dialog is accepted, so the first plain Save still asks for a
		/// file name.
		/// </summary>
		private bool m_haveSaveFile = false;
		/// <summary>
		/// Result of the latest SaveListViewToFile call; IoMonitorClosing and ClearDisplay read it
		/// to decide whether to go on.
		/// </summary>
		private bool m_saveFailed = false;
		/// <summary>
		/// Same role as m_haveSaveFile, for the trace log file.
		/// </summary>
		private bool m_haveLogFile = false;
		/// <summary>
		/// Whether tracing is also logged to m_logFilePath; kept in step with the Log to File menu
		/// check mark.
		/// </summary>
		private bool m_logToFileEnabled = false;
		
		/// <summary>
		/// When true, clearing a changed, non-empty list first asks whether to save it.
		/// </summary>
		private bool m_confirmClearActionChecked = false;
		/// <summary>
		/// Starting values only; GetIoMonitorDefault and the config file overwrite them at load.
		/// </summary>
		private int m_maxlistViewItems = 100;
		
		private long m_maxLogFileSize = 1024;
		private bool m_continueAfterEventBufferFull = true;
		private bool[] m_traceEnabledFlags = new bool[]{};	// trace flags only get initialized with a get-op from the mainform-->controlcontrol-->listviewcontrol
		private bool[] m_viewEnabledFlags = new bool[]{};
		
		/// <summary>
		/// Names, IDs and flags are parallel arrays indexed by layer. They stay empty until
		/// IoMonitorControlLoad fills them, so loops and copies over them do nothing before that.
		/// </summary>
		private string[] m_traceLayerNames = new string[]{};
		private string[] m_viewLayerNames = new string[]{};
		private int[] m_traceLayerIDs = new int[]{};
		private int[] m_viewLayerIDs = new int[]{};
		private int m_parameterBufferSize = 64;
		private bool m_haveOptionsDialogLocation = false;
		/// <summary>
		/// Set after the first showing of the view-by-layers dialog; from then on its last location
		/// is reused.
		/// </summary>
		private bool m_haveViewByLayersDialogLocation = false;
		#endregion
		#region Custom initialization code


        /// <summary>
        /// Sets up the resource manager, the config path and the default file paths, then puts the
        /// UI in the stopped state.
        /// </summary>
        private void CustomInitialize()
		{
			// Get common resource manager reference
            System.String manifestResourceName = "Agilent.TMFramework.DevApps.TextStrings";
            m_rm = new System.Resources.ResourceManager(manifestResourceName, this.GetType().Assembly);

			// Get default directory for save file
			string ioMonPath = Path.Combine (Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Agilent TMToolkit");

			// The shared settings folder is created on first run, so SaveConfigToXmlFile can write
			// into it.
			if (!Directory.Exists(ioMonPath))
				Directory.CreateDirectory (ioMonPath);
			m_configFileName = Path.Combine (ioMonPath, "IOMonitorConfig.xml");

			// Without a TEMP variable the defaults fall back to the root of the current drive,
			// giving \IoMonDump.xml and \tracelog.xml.
			string tempFilePath = Environment.GetEnvironmentVariable("TEMP");
			if (tempFilePath == null)
				tempFilePath = @"\";
			m_defaultSaveFilePath = Path.Combine (tempFilePath, "IoMonDump.xml");
			m_defaultLogFilePath = Path.Combine (tempFilePath, "tracelog.xml");
			m_saveFilePath = m_defaultSaveFilePath;
			m_logFilePath  = m_defaultLogFilePath;
			// Set initial state of the UI
			SetUiToStopState (true);

			// Read and Set saved settings
			RestoreSettings ();
		}

		private void RestoreSettings ()
		{
		}
		#endregion
		
		#region Helper functions
		/// <summary>
		/// Copies the trace flags over the view flags so that each traced layer starts out visible;
		/// CopyTo needs m_viewEnabledFlags to be at least as long as m_traceEnabledFlags. It then
		/// switches the UI to running and tells the control to start. If the control reports no
		/// connected event source afterwards, the failure dialog is shown and Start is disabled.
		/// </summary>
		private void StartTrace ()
		{
			m_traceEnabledFlags.CopyTo (m_viewEnabledFlags, 0);
			SetUiToStopState (false);
			this.Text = m_rm.GetString ("IOMonitorTitle");
			m_ioMonitorStatusBar.Text = m_rm.GetString ("StartTracing");
			m_ioMonitorControl.RunButtonClicked ();
			if (!m_ioMonitorControl.EventSourcesConnected)
			{
				EventObjectNotConnectedUiUpdate (false);
			}
		}

		/// <summary>
		/// The UI is put back into the stopped state before the control is told to stop.
		/// </summary>
		private void StopTrace ()
		{
			this.Text = m_rm.GetString ("IOMonitorTitle");
			m_ioMonitorStatusBar.Text = "";
			SetUiToStopState (true);
			m_ioMonitorControl.StopButtonClicked ();
		}

		/// <summary>
		/// Asks only when the list has changed, is not blank and the confirm option is on;
		/// otherwise it clears at once. Yes goes through Save As and clears only if that save did
		/// not fail, No clears without saving, and Cancel leaves the list as it is.
		/// </summary>
		private void ClearDisplay ()
		{
			// Verify if want to clear display
			if (m_ioMonitorControl.ListViewChanged == true && !m_ioMonitorControl.MainListViewBlank && m_confirmClearActionChecked)
			{
				// display message
				string message = m_rm.GetString ("DlgMsg_SaveBeforeClear");
				string caption = m_rm.GetString ("IOMonitorTitle");
				DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				if (result == DialogResult.Yes)
				{
					SaveListViewToFile (true);
					if (!m_saveFailed)
						m_ioMonitorControl.ClearDisplayMenuItemClicked ();
				}
			
				else if (result == DialogResult.No)
				{
					m_ioMonitorControl.ClearDisplayMenuItemClicked ();
				}
			}
			else
			{
				m_ioMonitorControl.ClearDisplayMenuItemClicked ();
			}
		}

		/// <summary>
		/// Loading replaces the current list. After a file is picked, ClearDisplay gives the user
		/// the chance to save, and the direct ClearDisplayMenuItemClicked call empties the list
		/// even when that prompt was cancelled.
		/// </summary>
		private void OpenFile()
		{
			OpenFileDialog od = new OpenFileDialog ();
			od.Filter = m_rm.GetString ("DlgMsg_OpenFileFilter");
			od.CheckFileExists = true;
			od.Title = m_rm.GetString ("DlgMsg_OpenLogFile");
			od.RestoreDirectory = true;
			od.ValidateNames = true;
			DialogResult result = od.ShowDialog ();
			if (result == DialogResult.OK)
			{
				// Clear the main list view, calls io control directly to make sure the listbox is cleared
				ClearDisplay ();
				m_ioMonitorControl.ClearDisplayMenuItemClicked ();

				// Open Log file and load contents into main list view
				try
				{
					string[] viewLayerNames = new string[0];
					bool[] viewLayerEnabledFlags = new bool[0];
					// Every view flag, in the arrays returned by ViewLayerState and in this form's
					// own array, is set true, so every layer in the loaded file is shown. The
					// title bar and status bar show the file name during the load and are reset
					// after it. Exceptions from loading are only written to the trace output.
					m_ioMonitorControl.ViewLayerState (ref viewLayerNames, ref viewLayerEnabledFlags);
					BinaryArrayAllSet (viewLayerEnabledFlags, true);
					BinaryArrayAllSet (m_viewEnabledFlags, true);
					m_ioMonitorStatusBar.Text = m_rm.GetString ("FileLoad") + od.FileName;
					this.Text = m_rm.GetString ("IOMonitorTitle") + "     " + m_rm.GetString ("FileLoad") + od.FileName;
					m_ioMonitorControl.LoadFromFile (od.FileName);
					this.Text = m_rm.GetString ("IOMonitorTitle");
					m_ioMonitorStatusBar.Text = "";
				}
				catch (System.Exception ex)
				{
					Trace.WriteLine (ex.Message);
				}
			}
		}

		/// <summary>
		/// Sets every element in place; an empty array is left as it is.
		/// </summary>
		private void BinaryArrayAllSet (bool[] binArray, bool bval)
		{
			for (int i=0; i<binArray.Length;i++)
			{
				binArray[i] = bval;
			}
		}

		/// <summary>
		/// A dialog is shown when no save file has been chosen yet or when saveAs is true;
		/// otherwise the list goes straight to m_saveFilePath. The dialog starts at the current
		/// path, which is the TEMP default until the config file or an earlier save replaces it.
		/// Cancelling the dialog writes nothing and leaves m_saveFailed false. Only an exception
		/// from SaveToFile sets it, after the message has been traced and shown in an error box.
		/// </summary>
		private void SaveListViewToFile( bool saveAs )
		{
			bool okToSave = false;
			m_saveFailed = false;
			if (!m_haveSaveFile || saveAs)
			{
				SaveFileDialog sd = new SaveFileDialog();
				sd.Filter = m_rm.GetString ("DlgMsg_OpenFileFilter");
				sd.FilterIndex = 1;
				sd.FileName = m_saveFilePath;
				if (saveAs == true)
					sd.Title = m_rm.GetString ("DlgMsg_SaveAs");
				else
					sd.Title = m_rm.GetString ("DlgMsg_Save");
				sd.RestoreDirectory = true;
				sd.ValidateNames = true;
				sd.OverwritePrompt = true;
				DialogResult result = sd.ShowDialog ();
				if (result == DialogResult.OK)
				{
					m_saveFilePath = sd.FileName;
					m_haveSaveFile = true;
					okToSave = true;
				}
			}
			else
				okToSave = true;
			
			// Save to the file
			if (okToSave)
			{
				try
				{
					m_ioMonitorControl.SaveToFile (m_saveFilePath);
				}
				catch (System.Exception ex)
				{
					Trace.WriteLine (ex.Message);
					m_saveFailed = true;
					MessageBox.Show (this, ex.Message, m_rm.GetString ("IOMonitorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Works as a toggle with three cases. If logging is checked, it is turned off, even for
		/// Log As. If no log file has been chosen or logAs is true, the dialog picks one and turns
		/// logging on; cancelling leaves it off. Otherwise the flag is flipped for the known file;
		/// with a file already chosen and logging off, a plain Log to File turns it back on without
		/// asking.
		/// </summary>
		private void SaveLogToFile (bool logAs)
		{
			if ( this.m_logToFileMenuItem.Checked == true)
			{
				m_logToFileEnabled = false;
				this.m_logToFileMenuItem.Checked = false;
				m_ioMonitorStatusBar.Text = "";
			}
			else if (!m_haveLogFile || logAs)
			{
				SaveFileDialog sd = new SaveFileDialog();
				sd.FileName = m_logFilePath;
				sd.Filter = m_rm.GetString ("DlgMsg_OpenFileFilter");
				sd.OverwritePrompt = true;
				if (logAs == true)
					sd.Title = m_rm.GetString ("DlgMsg_LogToFileAs");
				else
					sd.Title = m_rm.GetString ("DlgMsg_LogToFile");
				sd.RestoreDirectory = true;
				sd.ValidateNames = true;
				DialogResult result = sd.ShowDialog ();
				if (result == DialogResult.OK)
				{
					m_logFilePath = sd.FileName;
					m_haveLogFile = true;
					m_logToFileEnabled = true;
					this.m_logToFileMenuItem.Checked = true;
					m_ioMonitorStatusBar.Text = String.Format (m_rm.GetString ("StatusBar_Logging"), m_logFilePath);
				}
			}
			else
			{
				m_logToFileEnabled = !m_logToFileEnabled;
				this.m_logToFileMenuItem.Checked = m_logToFileEnabled;
				if (m_logToFileEnabled)
					m_ioMonitorStatusBar.Text = String.Format (m_rm.GetString ("StatusBar_Logging"), m_logFilePath);
				else
					m_ioMonitorStatusBar.Text = "";
			}
			// this routine is called for logging to a file at startup. This can not be be performed
			// at startup, since the IO Monitor control is still being intialized at startup.  Plus, if
			// there is a large enough History buffer of data that was saved, there could be lots of data 
			// to save to the log file when starting up.
			try
			{
				// Runs on every path, including a cancelled dialog, so the control always gets the
				// current on or off state and path; errors only go to the trace output.
				m_ioMonitorControl.SaveLogToFile (m_logToFileEnabled, m_logFilePath);
			}
			catch (System.Exception ex)
			{
				Trace.WriteLine (ex.Message);
			}
		}

		/// <summary>
		/// The dialog is seeded from the current fields and the log path. On OK the values are
		/// copied back. Logging is applied to the control and shown in the menu check and status
		/// bar before the full option set is sent through TraceOptionsChanged. On Cancel nothing
		/// changes except the remembered dialog location.
		/// </summary>
		private void DoOptionsDialog ()
		{
			OptionsDialog dlg = new OptionsDialog (m_traceLayerNames, 
				m_traceEnabledFlags, 
				m_maxlistViewItems, 
				m_parameterBufferSize, 
				m_maxLogFileSize, 
				m_logToFileEnabled, 
				m_confirmClearActionChecked, 
				m_continueAfterEventBufferFull,
				m_rm);
			dlg.LoggingFilePath = m_logFilePath;
			DialogResult result = dlg.ShowDialog();
			m_haveOptionsDialogLocation = true;
			m_optionsDialogLocation = dlg.Location;

			m_optionsDialogLocation = dlg.Location;
			if (result == DialogResult.OK)
			{
				m_traceEnabledFlags = dlg.TraceEnabledFlags;				
				m_confirmClearActionChecked = dlg.ConfirmClearAction;
				m_maxlistViewItems = dlg.HistoryBufferSize;
				m_parameterBufferSize = dlg.ParameterBufferSize;
				m_logToFileEnabled = dlg.LoggingToFileEnabled;
				m_logFilePath = dlg.LoggingFilePath;
				m_ioMonitorControl.SaveLogToFile (m_logToFileEnabled, m_logFilePath);
				this.m_logToFileMenuItem.Checked = m_logToFileEnabled;
				if (m_logToFileEnabled)
					m_ioMonitorStatusBar.Text = String.Format (m_rm.GetString ("StatusBar_Logging"), m_logFilePath);
				else
					m_ioMonitorStatusBar.Text = "";
					
				m_continueAfterEventBufferFull = dlg.ContinueAfterEventBufferFull;
				m_maxLogFileSize = dlg.MaxLogFileSize;
				m_ioMonitorControl.TraceOptionsChanged (m_traceEnabledFlags, m_traceLayerNames, m_maxlistViewItems, m_maxLogFileSize, m_confirmClearActionChecked, m_continueAfterEventBufferFull, m_parameterBufferSize);
			}
		}

		#endregion

		#region UI initialization and update routines
		/// <summary>
		/// Enable/Disable UI controls depending on if user has trace running or not.
		/// </summary>
		/// <param name="stoppedState"></param>
		private void SetUiToStopState (bool stoppedState)
		{
			// File menu
			
			m_openMenuItem.Enabled = stoppedState;
			m_saveMenuItem.Enabled = stoppedState;
			m_saveAsMenuItem.Enabled = stoppedState;
			m_logToFileMenuItem.Enabled = stoppedState;
			m_logToFileAsMenuItem.Enabled = stoppedState;
			m_printMenuItem.Enabled = stoppedState;
			m_exitMenuItem.Enabled = stoppedState;
			
			// View Menu
			m_viewByLayersMenuItem.Enabled = stoppedState;

			// Monitor Menu
			
			m_startMenuItem.Enabled = stoppedState;
			// Stop is set to the opposite of Start, in the menu and on the toolbar, so exactly one
			// of them is enabled when this method returns.
			m_stopMenuItem.Enabled = !stoppedState;

			m_optionsMenuItem.Enabled = stoppedState;

			// Help 
			m_helpTopicsMenuItem.Enabled = true;
			// Help items are not tied to the trace state. Clear Display is not touched here at
			// all, so it stays usable while tracing.
			m_helpAboutMenuItem.Enabled = true;

			// toolbar
			this.m_openToolBarButton.Enabled =stoppedState;
			this.m_saveToolBarButton.Enabled=stoppedState;
			this.m_printToolBarButton.Enabled=stoppedState;
			this.m_startToolBarButton.Enabled=stoppedState;
			this.m_stopToolBarButton.Enabled =!stoppedState;
			this.m_optionsToolBarButton.Enabled=stoppedState;
		}
		#endregion
		/// <summary>
		/// Shows a print dialog bound to a new PrintDocument, with print-to-file and page ranges
		/// turned off. Only on OK does the control print into that document, and any exception is
		/// only traced.
		/// </summary>
		private void DoPrint( )
		{
            //Print a list 
            PrintDocument pd = new PrintDocument();

            PrintDialog pdlg = new PrintDialog(); 
			pdlg.Document = pd;
			pdlg.AllowPrintToFile = false;
			pdlg.AllowSelection = true;
			pdlg.AllowSomePages = false;
            
            PageSettings ps = new PageSettings();

			// Show the dialog
            DialogResult pdlgResult = pdlg.ShowDialog();
			if (pdlgResult != DialogResult.OK)
				return;

            try
            {
                m_ioMonitorControl.PrintMenuItemClicked(pd);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

		}

		/// <summary>
		/// Returns true only when the file exists and the outer parse completes. Window size, trace
		/// settings and layer flags are applied as they are read, so a bad value part-way through
		/// leaves the earlier ones set while the method returns false. The two list view sections
		/// have their own empty catch, so an error there loses only that section. Attribute names
		/// are compared in lower case, so the capitalized names that SaveConfigToXmlFile writes are
		/// found.
		/// </summary>
		private bool RestoreConfigFromXmlFile ()
		{
			// Make sure file exists
			bool gotConfig = false;
			if ( System.IO.File.Exists (m_configFileName) )
			{
				try
				{
					int elementIndex;
					XmlDocument doc = new XmlDocument ();
					// A null XmlResolver keeps the document from fetching any external DTD or
					// entity while it loads.
					doc.XmlResolver = null;
					doc.Load (m_configFileName);
					XmlNodeList nodeList;
					
					// Restore Window Size
					XmlAttributeCollection atts;
					nodeList = doc.GetElementsByTagName ("WindowSize");
					foreach ( XmlElement e in nodeList )
					{
						atts = e.Attributes;
						foreach ( XmlAttribute a in atts )
						{
							switch (a.Name.ToLower())
							{
								case "width":
									elementIndex = int.Parse (a.Value);
									// Saved sizes are clamped to between half and one and a half
									// times the current size. With a 600-pixel-wide form, a saved
									// width of 200 becomes 300 and 1000 becomes 900.
									if (elementIndex < this.Width/2)
										elementIndex = this.Width/2;
									else if (elementIndex > this.Width*3/2)
										elementIndex = this.Width*3/2;
									this.Width = elementIndex;
									break;
								case "height":
									elementIndex = int.Parse (a.Value);
									if (elementIndex < this.Height/2)
										elementIndex = this.Height/2;
									else if (elementIndex > this.Height*3/2)
										elementIndex = this.Height*3/2;
									this.Height = elementIndex;
									break;
							}
						}
					}

					// Restore Trace Setting
					nodeList = doc.GetElementsByTagName ("TraceSettings");
					foreach ( XmlElement e in nodeList )
					{
						atts = e.Attributes;
						foreach ( XmlAttribute a in atts )
						{
							switch (a.Name.ToLower())
							{
								case "maxlistviewitems":
									// A value that does not parse throws and ends the restore,
									// which then returns false. MaxLogFileSize is parsed as an int
									// before it is stored in the long field.
									m_maxlistViewItems = int.Parse (a.Value);
									break;
								case "parambuffersize":
									m_parameterBufferSize = int.Parse (a.Value);
									break;
								case "maxlogfilesize":
									m_maxLogFileSize = int.Parse (a.Value);
									break;
								case "continueaftereventbufferfull":
									m_continueAfterEventBufferFull = Boolean.Parse (a.Value);
									break;
								case "savefilepath":
									m_saveFilePath = a.Value;
									break;
								case "logfilepath":
									m_logFilePath = a.Value;
									break;
							}
						}
					}
					
					// Each TraceLayer element is matched by name to the layers the control
					// reports. Any attribute other than the two flags is taken as the name, and a
					// missing flag defaults to true. SetFlags ignores names the control does not
					// report.
					nodeList = doc.GetElementsByTagName ("TraceLayer");
					foreach ( XmlElement e in nodeList )
					{
						bool traceEnabled=true;
						bool viewEnabled=true;
						string layerName = string.Empty;
						atts = e.Attributes;
						foreach ( XmlAttribute a in atts )
						{
							switch (a.Name.ToLower())
							{
								case "traceenabled":
									traceEnabled = Boolean.Parse (a.Value);
									break;
								case "viewenabled":
									viewEnabled = Boolean.Parse (a.Value);
									break;
								default:
									layerName = a.Value;
									break;
							}
						}
						SetFlags(layerName, traceEnabled, viewEnabled);
					}
					
					// Restore Main ListView Settings
					try
					{
						nodeList = doc.GetElementsByTagName ("MainListView");
						foreach ( XmlElement e in nodeList )
						{
							atts = e.Attributes;
							int columnCount = 0;
							foreach ( XmlAttribute a in atts )
							{
								switch (a.Name.ToLower())
								{
									case "columns":
										columnCount = int.Parse (a.Value);
										break;
									case "height":
										m_ioMonitorControl.MainListViewHeight = int.Parse (a.Value);
										break;
								}
							}
					
							// The Columns count sizes the width array, and each child's Position
							// selects the slot that its Width fills. Position must come before
							// Width on the same element, as SaveConfigToXmlFile writes them. A
							// column with no entry keeps width 0.
							if (columnCount >0)
							{
								int[] columnWidths = new int[columnCount];
								int columnPosition=0;
								foreach (XmlNode c in e.ChildNodes)
								{
									atts = c.Attributes;
									foreach (XmlAttribute a in atts)
									{
										switch (a.Name.ToLower())
										{
											case "position":
												columnPosition = int.Parse (a.Value);
												break;
											case "width":
												columnWidths[columnPosition] = int.Parse (a.Value);
												break;
										}
									}
								}
								// Set the main list view with the columns widths
								m_ioMonitorControl.MainListViewColumnWidths = columnWidths;
							}

						}
					}
					catch
					{
					}

					// Restore param detail ListView Settings
					try
					{
						nodeList = doc.GetElementsByTagName ("ParameterListView");
						foreach ( XmlElement e in nodeList )
						{
							atts = e.Attributes;
							int columnCount = 0;
							foreach ( XmlAttribute a in atts )
							{
								switch (a.Name.ToLower())
								{
									case "columns":
										columnCount = int.Parse (a.Value);
										break;
									case "width":
										m_ioMonitorControl.ParamDetailListViewWidth = int.Parse (a.Value);
										break;
								}
							}
					
							// Same layout as the main list view, except that Width here sets the
							// pane width rather than a height.
							if (columnCount >0)
							{
								int[] columnWidths = new int[columnCount];
								int columnPosition=0;
								foreach (XmlNode c in e.ChildNodes)
								{
									atts = c.Attributes;
									foreach (XmlAttribute a in atts)
									{
										switch (a.Name.ToLower())
										{
											case "position":
												columnPosition = int.Parse (a.Value);
												break;
											case "width":
												columnWidths[columnPosition] = int.Parse (a.Value);
												break;
										}
									}
								}
								// Set the Param Detail list view with the columns widths
								m_ioMonitorControl.ParamDetailListViewColumnWidths = columnWidths;
							}
						}
					}
					catch
					{
					}
					gotConfig = true; // no exception, restored as much as we could
				}
				catch (System.Exception)
				{
					// corrupt info in config file, continue with defaults
				}
			}
			return gotConfig;
		}

		/// <summary>
		/// Rebuilds the whole settings file from the current fields and the control's list view
		/// sizes, then overwrites m_configFileName. Any exception ends the save without a message.
		/// </summary>
		private void SaveConfigToXmlFile ()
		{
			try
			{
				int i;
				
				// load xml document framework
				XmlDocument doc = new XmlDocument ();
				doc.LoadXml ("<?xml version='1.0' ?><IOMonitorSettings></IOMonitorSettings>");
				
				// Save main window position
				XmlNode root = doc.DocumentElement;
				XmlNode windowSizeNode = doc.CreateNode ("element", "WindowSize", "");
				XmlAttribute attr = doc.CreateAttribute ("Height");
				attr.Value = this.Height.ToString ();
				windowSizeNode.Attributes.Append (attr);
				attr = doc.CreateAttribute ("Width");
				attr.Value = this.Width.ToString ();
				windowSizeNode.Attributes.Append (attr);
				root.AppendChild (windowSizeNode);
				
				// Save Trace Settings
				XmlNode traceSettingsNode = doc.CreateNode ("element", "TraceSettings", "");
				attr = doc.CreateAttribute ("MaxListViewItems");
				attr.Value = m_maxlistViewItems.ToString ();
				traceSettingsNode.Attributes.Append (attr);
				attr = doc.CreateAttribute ("ParamBufferSize");
				attr.Value = m_parameterBufferSize.ToString ();
				traceSettingsNode.Attributes.Append (attr);
				attr = doc.CreateAttribute ("MaxLogFileSize");
				attr.Value = m_maxLogFileSize.ToString ();
				traceSettingsNode.Attributes.Append (attr);
				attr = doc.CreateAttribute ("ContinueAfterEventBufferFull");
				attr.Value = m_continueAfterEventBufferFull.ToString ();
				traceSettingsNode.Attributes.Append (attr);
				attr = doc.CreateAttribute ("SaveFilePath");
				attr.Value = m_saveFilePath;
				traceSettingsNode.Attributes.Append (attr);
				attr = doc.CreateAttribute ("LogFilePath");
				attr.Value = m_logFilePath;
				traceSettingsNode.Attributes.Append (attr);
				root.AppendChild (traceSettingsNode);
				
				// Save Trace Layer settings
				XmlNode traceLayerSettingsNode = doc.CreateNode ("element", "TraceLayers", "");
				root.AppendChild (traceLayerSettingsNode);
				for (i=0; i< m_traceLayerNames.Length; i++)
				{
					XmlNode traceLayerNode = doc.CreateNode ("element", "TraceLayer", "");
					XmlAttribute layerAtt = doc.CreateAttribute ("Name");
					layerAtt.Value = m_traceLayerNames[i];
					traceLayerNode.Attributes.Append (layerAtt);
					XmlAttribute traceEnabledAtt = doc.CreateAttribute ("TraceEnabled");
					traceEnabledAtt.Value = m_traceEnabledFlags[i].ToString ();
					traceLayerNode.Attributes.Append (traceEnabledAtt);
					XmlAttribute viewEnabledAtt = doc.CreateAttribute ("ViewEnabled");
					viewEnabledAtt.Value = m_viewEnabledFlags[i].ToString ();
					traceLayerNode.Attributes.Append (viewEnabledAtt);
					traceLayerSettingsNode.AppendChild (traceLayerNode);
				}
				
				// Save Main ListView colomn widths
				int [] mainListViewColumns = m_ioMonitorControl.MainListViewColumnWidths;
                
				XmlNode mainListViewNode = doc.CreateNode("element", "MainListView", "");
					XmlAttribute mainListViewColumnsAtt = doc.CreateAttribute ("Columns");
					mainListViewColumnsAtt.Value = mainListViewColumns.Length.ToString ();
					mainListViewNode.Attributes.Append (mainListViewColumnsAtt);
					XmlAttribute mainListViewHeightAtt = doc.CreateAttribute ("Height");
					mainListViewHeightAtt.Value = m_ioMonitorControl.MainListViewHeight.ToString ();
					mainListViewNode.Attributes.Append (mainListViewHeightAtt);
					root.AppendChild (mainListViewNode);
					// Positions are written in order 0, 1, 2 and so on, each before its width,
					// which is what RestoreConfigFromXmlFile expects.
					for (i=0; i<mainListViewColumns.Length; i++)
					{
						XmlNode columnNode = doc.CreateNode ("element", "Column", "");
						XmlAttribute mainListViewColumnPosAtt = doc.CreateAttribute ("Position");
						mainListViewColumnPosAtt.Value = i.ToString ();
						columnNode.Attributes.Append (mainListViewColumnPosAtt);
						XmlAttribute mainListViewColumnWidthAtt = doc.CreateAttribute ("Width");
						mainListViewColumnWidthAtt.Value = mainListViewColumns[i].ToString ();
						columnNode.Attributes.Append (mainListViewColumnWidthAtt);
						mainListViewNode.AppendChild (columnNode);
					}
                
				// Save Param Detail ListView colomn widths
				int [] paramDetailListViewColumns = m_ioMonitorControl.ParamDetailListViewColumnWidths;
                
				XmlNode  paramDetailListViewNode= doc.CreateNode("element", "ParameterListView", "");
				XmlAttribute paramDetailListViewColumnsAtt = doc.CreateAttribute ("Columns");
					paramDetailListViewColumnsAtt.Value = paramDetailListViewColumns.Length.ToString ();
					paramDetailListViewNode.Attributes.Append (paramDetailListViewColumnsAtt);
					// The saved pane width is capped at 30 pixels less than the form width; a
					// 600-pixel form with a 700-pixel pane saves 570.
					XmlAttribute paramDetailListViewWidthAtt = doc.CreateAttribute ("Width");
				// make sure window not too narrow
					paramDetailListViewWidthAtt.Value = 
					Math.Min (this.Width - 30, m_ioMonitorControl.ParamDetailListViewWidth).ToString ();
					paramDetailListViewNode.Attributes.Append (paramDetailListViewWidthAtt);
					root.AppendChild (paramDetailListViewNode);
					for (i=0; i<paramDetailListViewColumns.Length; i++)
					{
						XmlNode columnNode = doc.CreateNode ("element", "Column", "");
						XmlAttribute paramDetailListViewColumnPosAtt = doc.CreateAttribute ("Position");
						paramDetailListViewColumnPosAtt.Value = i.ToString ();
						columnNode.Attributes.Append (paramDetailListViewColumnPosAtt);
						XmlAttribute paramDetailListViewColumnWidthAtt = doc.CreateAttribute ("Width");
						paramDetailListViewColumnWidthAtt.Value = paramDetailListViewColumns[i].ToString ();
						columnNode.Attributes.Append (paramDetailListViewColumnWidthAtt);
						paramDetailListViewNode.AppendChild (columnNode);
					}
				
					doc.Save (m_configFileName);
			}
			catch (System.Exception)
			{
				// just don't save settings
			}
		}

		/// <summary>
		/// Applies restored flags to the layer with a matching name; a name that is not found,
		/// including an empty one, changes nothing.
		/// </summary>
		private void SetFlags (string layerName, bool traceEnabled, bool viewEnabled)
		{
			int index = FindEntry (m_traceLayerNames, layerName);
			if (index >= 0)
			{
				m_traceEnabledFlags[index] = traceEnabled;
				m_viewEnabledFlags[index] = viewEnabled;
			}
		}

		/// <summary>
		/// Case-insensitive linear search that returns the first matching index, or -1 when the
		/// array is empty or nothing matches.
		/// </summary>
		private int FindEntry (string[] strArray, string searchString)
		{
			int index = -1;
			for (int i=0; i<strArray.Length; i++)
			{
				if (string.Compare (strArray[i], searchString, true) == 0)
				{
					index = i;
					break;
				}
			}
			return index;
		}
        
		//<summary>Message handler for status bar panel clicks.</summary>
		//<parameter name="sender">[ref: System.Object] Object which sent this message.</parameter>
		//<parameter name="e">[ref: System.Windows.Forms.StatusBarPanelClickEventArgs] Event arguments.</parameter>
		private void m_ioMonitorStatusBar_PanelClick(object sender, System.Windows.Forms.StatusBarPanelClickEventArgs e)
		{
		}

		//<summary>Message handler for form Load messages.</summary>
		//<parameter name="sender">[ref: System.Object] Object which sent this message.</parameter>
		//<parameter name="e">[ref: System.EventArgs] Event arguments.</parameter>
		private void IoMonitorLoad(object sender, System.EventArgs e)
		{
			// Under Mono the control's Load, which restores the settings, runs before the form's
			// autoscaling, which then multiplies the restored window and pane sizes. Restoring them
			// again here, after it, keeps them as saved.
			RestoreConfigFromXmlFile ();
		}
        
		#region VISA help

		/// <summary>
		/// Finds the help folder from a registry value under HKEY_LOCAL_MACHINE\SOFTWARE, joined
		/// with the agvisa subfolder, and opens visa.hlp if it exists, else visa.chm. A missing key
		/// makes OpenSubKey return null and the next call throw. That lands in the catch and shows
		/// the not-found message, as does any other failure, including a missing FrameworkPath
		/// value.
		/// </summary>
		private void m_helpVISAMenuItem_Click(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;

			try
			{
				RegistryKey rk = Registry.LocalMachine;
				RegistryKey sk = rk.OpenSubKey("SOFTWARE");
				RegistryKey ask = sk.OpenSubKey("VXIPNP_Alliance");
				RegistryKey bsk = ask.OpenSubKey("VXIPNP");
				RegistryKey osk = bsk.OpenSubKey("CurrentVersion");
			
				string baseDir=(string) osk.GetValue("FrameworkPath");
				baseDir=Path.Combine(baseDir, "agvisa");

				string helpFilePath=Path.Combine(baseDir, "visa.hlp");
				if(!File.Exists(helpFilePath))
				{
					helpFilePath=Path.Combine(baseDir, "visa.chm");
				}

				Help.ShowHelp(this, helpFilePath);
			}
			catch
			{
				MessageBox.Show ("Agilent VISA help file cannot be found.", m_rm.GetString ("HelpTitle"), MessageBoxButtons.OK);
			}
		}

		#endregion

		#region SICL help

		/// <summary>
		/// Same lookup as the VISA help, but it reads BaseDir from a different registry path and
		/// uses that folder directly, preferring sicl.hlp over sicl.chm.
		/// </summary>
		private void m_helpSICLMenuItem_Click(object sender, System.EventArgs e)
		{
			if (m_ioMonitorControl.StartInfoDisplayed)
				m_ioMonitorControl.StartInfoDisplayed = false;

			try
			{
				RegistryKey rk = Registry.LocalMachine;
				RegistryKey sk = rk.OpenSubKey("SOFTWARE");
				RegistryKey ask = sk.OpenSubKey("Agilent");
				RegistryKey bsk = ask.OpenSubKey("IO Libraries");
				RegistryKey osk = bsk.OpenSubKey("CurrentVersion");
			
				string baseDir=(string) osk.GetValue("BaseDir");
				string helpFilePath=Path.Combine(baseDir, "sicl.hlp");
				if(!File.Exists(helpFilePath))
				{
					helpFilePath=Path.Combine(baseDir, "sicl.chm");
				}
				Help.ShowHelp(this, helpFilePath);
			}
			catch
			{
				MessageBox.Show ("Agilent SICL help file cannot be found.", m_rm.GetString ("HelpTitle"), MessageBoxButtons.OK);
			}
		}

		#endregion


	}

}
