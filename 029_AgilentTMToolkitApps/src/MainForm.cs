/*
 * Hosts the main window of an instrument configuration tool: an InstrumentExplorer tree and a
 * details pane, with menus and a toolbar that open, save and search a configuration store. Main
 * wires global exception handlers and runs the form. On first activation the form loads saved
 * options, then loads either an alternate store file or the master store. Tree selection and node
 * changes feed RefreshDetailsPane and UpdateNodeDetails, which fill and resize the read-only
 * details text box. Discovery swaps the details panels for a temporary progress control and locks
 * most commands until it ends, while the nested ExceptionHandlers class holds the product name and
 * owner window that all error reporting shares.
 */
namespace Agilent.TMToolkit.Apps
{
	using System;
	using System.Resources;
	using System.Reflection;
	using System.Windows.Forms;
	using Agilent.TMFramework.InstrumentIO.Configuration;
	using Agilent.TMFramework.InstrumentIO;
	using Agilent.TMFramework.InternalUtils.WinForms;
	using Agilent.TMFramework.InternalUtils;
	using Agilent.TMToolkit.VSWizards;
	using Ivi.ConfigServer.Interop;


	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Directory of the executing assembly, filled in the constructor; LaunchInteractiveIO
		/// starts InteractiveIO.exe from here.
		/// </summary>
		private string								m_assemblyPath = string.Empty;
		private System.ComponentModel.IContainer	components;
		private System.Windows.Forms.MainMenu		m_mainMenu;
		private System.Windows.Forms.MenuItem		m_fileMenuItem;
		private System.Windows.Forms.MenuItem		m_exitMenuItem;
		private System.Windows.Forms.ToolBar		m_toolBar;
		private System.Windows.Forms.ImageList		m_toolBarImageList;
		private System.Windows.Forms.ToolBarButton	m_findToolBarButton;
		private System.Windows.Forms.ToolBarButton	m_cancelFindToolBarButton;
		private System.Windows.Forms.ToolBarButton	m_addInstrumentToolBarButton;
		private System.Windows.Forms.ToolBarButton	m_toolBarSeparator1;
		private System.Windows.Forms.ToolBarButton	m_optionsToolBarButton;
		private System.Windows.Forms.ToolBarButton	m_saveToolBarButton;
		private System.Windows.Forms.ToolBarButton	m_toolBarSeparator2;
		private System.Windows.Forms.ToolBarButton	m_toolBarSeparator3;
		private System.Windows.Forms.ToolBarButton	m_openToolBarButton;
		private System.Windows.Forms.Panel			m_taskPanel;
		private System.Windows.Forms.Label			m_detailsTitleLabel;
		private System.Windows.Forms.TextBox		m_detailsTextBox;
		private System.Windows.Forms.ContextMenu	m_saveContextMenu;
		private System.Windows.Forms.ContextMenu	m_openContextMenu;
		private System.Windows.Forms.MenuItem		m_helpMenuItem;
		private System.Windows.Forms.MenuItem		m_helpTopicsMenuItem;
		private System.Windows.Forms.MenuItem		m_aboutMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem		m_openMasterConfigMenuItem;
		private System.Windows.Forms.MenuItem		m_openConfigMenuItem;
		private System.Windows.Forms.MenuItem		m_fileOpenMasterConfigMenuItem;
		private System.Windows.Forms.MenuItem		m_fileOpenConfigMenuItem;
		private System.Windows.Forms.MenuItem		m_fileSaveMenuItem;
		private System.Windows.Forms.MenuItem		m_fileSaveAsMenuItem;
		private System.Windows.Forms.MenuItem		m_toolsMenuItem;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem		m_toolsFindMenuItem;
		private System.Windows.Forms.MenuItem		m_toolsCancelFindMenuItem;
		private System.Windows.Forms.MenuItem		m_toolsAddInstrMenuItem;
		private System.Windows.Forms.MenuItem		m_toolsOptionsMenuItem;
		private System.Windows.Forms.Panel			m_detailsTextPanel;
		private System.Windows.Forms.Splitter		m_splitter;
		private System.Windows.Forms.Panel			m_detailsTitlePanel;
		/// <summary>
		/// Exists only while DiscoverInstruments runs; it is null at other times, and progress
		/// events that arrive then are dropped.
		/// </summary>
		private ProgressControl						m_progressControl = null;
		private InstrumentExplorer					m_instrumentExplorer;
		/// <summary>
		/// Options loaded on first activation, or defaults if loading threw; the same instance is
		/// handed to the options dialog.
		/// </summary>
		private InstrumentExplorerOptions			m_options = null;
		/// <summary>
		/// Makes the startup load in OnActivated run once, however many times the form is activated
		/// or shown.
		/// </summary>
		private bool								m_activated = false;
		/// <summary>
		/// Node whose context menu was last opened; the Interactive IO and driver-session click
		/// handlers act on it, so it must be set by the popup before those items are clicked.
		/// </summary>
		private System.Windows.Forms.TreeNode       m_treeNode = null;
		private System.Windows.Forms.MenuItem m_saveContextMenuItem;
		private System.Windows.Forms.MenuItem m_saveAsContextMenuItem;
		/// <summary>
		/// Win32 SendMessage, used only to query the details text box for its line count.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("User32.dll")]
		private static extern IntPtr SendMessage(
			IntPtr hwnd, uint Msg, UIntPtr wParam, IntPtr lParam);

		public MainForm()
		{
			// The owner window is set before anything else, so config-store error boxes raised
			// from here on are parented to this form.
			MainForm.ExceptionHandlers.OwnerWindow = this;
			
			InitializeComponent();

			if (m_assemblyPath == string.Empty)
			{
				// Location is the full path of the assembly file, so GetDirectoryName leaves only
				// its folder.
				m_assemblyPath = System.IO.Path.GetDirectoryName(this.GetType().Module.Assembly.Location);
			}

			// These subscriptions connect the explorer to the form: popups extend the context
			// menu, progress goes to the progress control, node changes and selection refresh the
			// details pane, and deletes ask for confirmation.
			m_instrumentExplorer.ContextMenuPopup	+=new ContextMenuPopupEventHandler(this.ContextMenuPopupEventHandler);
			m_instrumentExplorer.ProgressUpdate		+= new TMFramework.ProgressUpdateEventHandler(this.DiscoveryProgressUpdateEventHandler);
			m_instrumentExplorer.TreeNodeModified	+=new System.Windows.Forms.TreeViewEventHandler(this.IeTreeNodeModifiedEventHandler);
			m_instrumentExplorer.DeletingNode		+=new System.Windows.Forms.TreeViewCancelEventHandler(this.IeTreeViewDeletingNodeEventHandler);
			m_instrumentExplorer.TreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.IeTreeViewAfterSelectEventHandler);
		}

		protected override void OnActivated(System.EventArgs e)
		{
			// Later activations return here, so the options and the store are loaded only once per
			// form.
			if (m_activated)
				return;
			m_activated = true;

			try
			{
				// A failure to load options is ignored at this point; the defaults are used.
				m_options = InstrumentExplorerOptions.Load();
			}
			catch(Exception)
			{
				m_options = new InstrumentExplorerOptions();
			}

			// A config-store error is shown as a warning and the form stays open with nothing
			// loaded; any other exception is not caught here.
			try
			{
				if (m_options.UseAlternateConfigFile)
				{
					m_instrumentExplorer.LoadConfigStore(m_options.AltertnateConfigFileName);
				}
				else
				{
					m_instrumentExplorer.LoadMasterStore();
				}
			}
			catch(IviConfigStoreException ex)
			{
				ExceptionHandlers.HandleIviConfigStoreException(ex);
			}
		}

		/// <summary>
		/// Mono under X11 with no window manager never activates a window: the first showing
		/// counts as the first activation there (the flag keeps it to one load).
		/// </summary>
		protected override void OnShown(System.EventArgs e)
		{
			// Routing through OnActivated reuses its guard, so whichever of the two events comes
			// first does the load and the other returns at once.
			base.OnShown(e);
			OnActivated(e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the progress control and dialogs are
			// disposed where they are created.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
          this.components = new System.ComponentModel.Container();
          System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
          this.m_instrumentExplorer = new Agilent.TMFramework.InstrumentIO.Configuration.InstrumentExplorer();
          this.m_fileMenuItem = new System.Windows.Forms.MenuItem();
          this.m_fileOpenMasterConfigMenuItem = new System.Windows.Forms.MenuItem();
          this.m_fileOpenConfigMenuItem = new System.Windows.Forms.MenuItem();
          this.menuItem2 = new System.Windows.Forms.MenuItem();
          this.m_fileSaveMenuItem = new System.Windows.Forms.MenuItem();
          this.m_fileSaveAsMenuItem = new System.Windows.Forms.MenuItem();
          this.menuItem5 = new System.Windows.Forms.MenuItem();
          this.m_exitMenuItem = new System.Windows.Forms.MenuItem();
          this.m_mainMenu = new System.Windows.Forms.MainMenu();
          this.m_toolsMenuItem = new System.Windows.Forms.MenuItem();
          this.m_toolsFindMenuItem = new System.Windows.Forms.MenuItem();
          this.m_toolsCancelFindMenuItem = new System.Windows.Forms.MenuItem();
          this.menuItem4 = new System.Windows.Forms.MenuItem();
          this.m_toolsAddInstrMenuItem = new System.Windows.Forms.MenuItem();
          this.menuItem7 = new System.Windows.Forms.MenuItem();
          this.m_toolsOptionsMenuItem = new System.Windows.Forms.MenuItem();
          this.m_helpMenuItem = new System.Windows.Forms.MenuItem();
          this.m_helpTopicsMenuItem = new System.Windows.Forms.MenuItem();
          this.m_aboutMenuItem = new System.Windows.Forms.MenuItem();
          this.m_toolBar = new System.Windows.Forms.ToolBar();
          this.m_findToolBarButton = new System.Windows.Forms.ToolBarButton();
          this.m_cancelFindToolBarButton = new System.Windows.Forms.ToolBarButton();
          this.m_toolBarSeparator1 = new System.Windows.Forms.ToolBarButton();
          this.m_openToolBarButton = new System.Windows.Forms.ToolBarButton();
          this.m_openContextMenu = new System.Windows.Forms.ContextMenu();
          this.m_openMasterConfigMenuItem = new System.Windows.Forms.MenuItem();
          this.m_openConfigMenuItem = new System.Windows.Forms.MenuItem();
          this.m_saveToolBarButton = new System.Windows.Forms.ToolBarButton();
          this.m_saveContextMenu = new System.Windows.Forms.ContextMenu();
          this.m_saveContextMenuItem = new System.Windows.Forms.MenuItem();
          this.m_saveAsContextMenuItem = new System.Windows.Forms.MenuItem();
          this.m_toolBarSeparator2 = new System.Windows.Forms.ToolBarButton();
          this.m_addInstrumentToolBarButton = new System.Windows.Forms.ToolBarButton();
          this.m_toolBarSeparator3 = new System.Windows.Forms.ToolBarButton();
          this.m_optionsToolBarButton = new System.Windows.Forms.ToolBarButton();
          this.m_toolBarImageList = new System.Windows.Forms.ImageList(this.components);
          this.m_taskPanel = new System.Windows.Forms.Panel();
          this.m_detailsTextPanel = new System.Windows.Forms.Panel();
          this.m_detailsTextBox = new System.Windows.Forms.TextBox();
          this.m_detailsTitlePanel = new System.Windows.Forms.Panel();
          this.m_detailsTitleLabel = new System.Windows.Forms.Label();
          this.m_splitter = new System.Windows.Forms.Splitter();
          this.m_taskPanel.SuspendLayout();
          this.m_detailsTextPanel.SuspendLayout();
          this.m_detailsTitlePanel.SuspendLayout();
          this.SuspendLayout();
          // 
          // m_instrumentExplorer
          // 
          this.m_instrumentExplorer.AccessibleDescription = resources.GetString("m_instrumentExplorer.AccessibleDescription");
          this.m_instrumentExplorer.AccessibleName = resources.GetString("m_instrumentExplorer.AccessibleName");
          this.m_instrumentExplorer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_instrumentExplorer.Anchor")));
          this.m_instrumentExplorer.AutoScroll = ((bool)(resources.GetObject("m_instrumentExplorer.AutoScroll")));
          this.m_instrumentExplorer.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_instrumentExplorer.AutoScrollMargin")));
          this.m_instrumentExplorer.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_instrumentExplorer.AutoScrollMinSize")));
          this.m_instrumentExplorer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_instrumentExplorer.BackgroundImage")));
          this.m_instrumentExplorer.ConfirmOnShiftDelete = false;
          this.m_instrumentExplorer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_instrumentExplorer.Dock")));
          this.m_instrumentExplorer.Enabled = ((bool)(resources.GetObject("m_instrumentExplorer.Enabled")));
          this.m_instrumentExplorer.Font = ((System.Drawing.Font)(resources.GetObject("m_instrumentExplorer.Font")));
          this.m_instrumentExplorer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_instrumentExplorer.ImeMode")));
          this.m_instrumentExplorer.Location = ((System.Drawing.Point)(resources.GetObject("m_instrumentExplorer.Location")));
          this.m_instrumentExplorer.Name = "m_instrumentExplorer";
          this.m_instrumentExplorer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_instrumentExplorer.RightToLeft")));
          this.m_instrumentExplorer.Size = ((System.Drawing.Size)(resources.GetObject("m_instrumentExplorer.Size")));
          this.m_instrumentExplorer.TabIndex = ((int)(resources.GetObject("m_instrumentExplorer.TabIndex")));
          this.m_instrumentExplorer.Visible = ((bool)(resources.GetObject("m_instrumentExplorer.Visible")));
          // 
          // m_fileMenuItem
          // 
          this.m_fileMenuItem.Enabled = ((bool)(resources.GetObject("m_fileMenuItem.Enabled")));
          this.m_fileMenuItem.Index = 0;
          this.m_fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_fileOpenMasterConfigMenuItem,
            this.m_fileOpenConfigMenuItem,
            this.menuItem2,
            this.m_fileSaveMenuItem,
            this.m_fileSaveAsMenuItem,
            this.menuItem5,
            this.m_exitMenuItem});
          this.m_fileMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_fileMenuItem.Shortcut")));
          this.m_fileMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_fileMenuItem.ShowShortcut")));
          this.m_fileMenuItem.Text = resources.GetString("m_fileMenuItem.Text");
          this.m_fileMenuItem.Visible = ((bool)(resources.GetObject("m_fileMenuItem.Visible")));
          // 
          // m_fileOpenMasterConfigMenuItem
          // 
          this.m_fileOpenMasterConfigMenuItem.Enabled = ((bool)(resources.GetObject("m_fileOpenMasterConfigMenuItem.Enabled")));
          this.m_fileOpenMasterConfigMenuItem.Index = 0;
          this.m_fileOpenMasterConfigMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_fileOpenMasterConfigMenuItem.Shortcut")));
          this.m_fileOpenMasterConfigMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_fileOpenMasterConfigMenuItem.ShowShortcut")));
          this.m_fileOpenMasterConfigMenuItem.Text = resources.GetString("m_fileOpenMasterConfigMenuItem.Text");
          this.m_fileOpenMasterConfigMenuItem.Visible = ((bool)(resources.GetObject("m_fileOpenMasterConfigMenuItem.Visible")));
          this.m_fileOpenMasterConfigMenuItem.Click += new System.EventHandler(this.OpenMasterStoreMenuItemClickHandler);
          // 
          // m_fileOpenConfigMenuItem
          // 
          this.m_fileOpenConfigMenuItem.Enabled = ((bool)(resources.GetObject("m_fileOpenConfigMenuItem.Enabled")));
          this.m_fileOpenConfigMenuItem.Index = 1;
          this.m_fileOpenConfigMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_fileOpenConfigMenuItem.Shortcut")));
          this.m_fileOpenConfigMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_fileOpenConfigMenuItem.ShowShortcut")));
          this.m_fileOpenConfigMenuItem.Text = resources.GetString("m_fileOpenConfigMenuItem.Text");
          this.m_fileOpenConfigMenuItem.Visible = ((bool)(resources.GetObject("m_fileOpenConfigMenuItem.Visible")));
          this.m_fileOpenConfigMenuItem.Click += new System.EventHandler(this.OpenConfigStoreMenuItemClickHandler);
          // 
          // menuItem2
          // 
          this.menuItem2.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled")));
          this.menuItem2.Index = 2;
          this.menuItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut")));
          this.menuItem2.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut")));
          this.menuItem2.Text = resources.GetString("menuItem2.Text");
          this.menuItem2.Visible = ((bool)(resources.GetObject("menuItem2.Visible")));
          // 
          // m_fileSaveMenuItem
          // 
          this.m_fileSaveMenuItem.Enabled = ((bool)(resources.GetObject("m_fileSaveMenuItem.Enabled")));
          this.m_fileSaveMenuItem.Index = 3;
          this.m_fileSaveMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_fileSaveMenuItem.Shortcut")));
          this.m_fileSaveMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_fileSaveMenuItem.ShowShortcut")));
          this.m_fileSaveMenuItem.Text = resources.GetString("m_fileSaveMenuItem.Text");
          this.m_fileSaveMenuItem.Visible = ((bool)(resources.GetObject("m_fileSaveMenuItem.Visible")));
          this.m_fileSaveMenuItem.Click += new System.EventHandler(this.SaveMenuItemClickHandler);
          // 
          // m_fileSaveAsMenuItem
          // 
          this.m_fileSaveAsMenuItem.Enabled = ((bool)(resources.GetObject("m_fileSaveAsMenuItem.Enabled")));
          this.m_fileSaveAsMenuItem.Index = 4;
          this.m_fileSaveAsMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_fileSaveAsMenuItem.Shortcut")));
          this.m_fileSaveAsMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_fileSaveAsMenuItem.ShowShortcut")));
          this.m_fileSaveAsMenuItem.Text = resources.GetString("m_fileSaveAsMenuItem.Text");
          this.m_fileSaveAsMenuItem.Visible = ((bool)(resources.GetObject("m_fileSaveAsMenuItem.Visible")));
          this.m_fileSaveAsMenuItem.Click += new System.EventHandler(this.SaveAsMenuItemClickHandler);
          // 
          // menuItem5
          // 
          this.menuItem5.Enabled = ((bool)(resources.GetObject("menuItem5.Enabled")));
          this.menuItem5.Index = 5;
          this.menuItem5.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem5.Shortcut")));
          this.menuItem5.ShowShortcut = ((bool)(resources.GetObject("menuItem5.ShowShortcut")));
          this.menuItem5.Text = resources.GetString("menuItem5.Text");
          this.menuItem5.Visible = ((bool)(resources.GetObject("menuItem5.Visible")));
          // 
          // m_exitMenuItem
          // 
          this.m_exitMenuItem.Enabled = ((bool)(resources.GetObject("m_exitMenuItem.Enabled")));
          this.m_exitMenuItem.Index = 6;
          this.m_exitMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_exitMenuItem.Shortcut")));
          this.m_exitMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_exitMenuItem.ShowShortcut")));
          this.m_exitMenuItem.Text = resources.GetString("m_exitMenuItem.Text");
          this.m_exitMenuItem.Visible = ((bool)(resources.GetObject("m_exitMenuItem.Visible")));
          this.m_exitMenuItem.Click += new System.EventHandler(this.ExitMenuItemClick);
          // 
          // m_mainMenu
          // 
          this.m_mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_fileMenuItem,
            this.m_toolsMenuItem,
            this.m_helpMenuItem});
          this.m_mainMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_mainMenu.RightToLeft")));
          // 
          // m_toolsMenuItem
          // 
          this.m_toolsMenuItem.Enabled = ((bool)(resources.GetObject("m_toolsMenuItem.Enabled")));
          this.m_toolsMenuItem.Index = 1;
          this.m_toolsMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_toolsFindMenuItem,
            this.m_toolsCancelFindMenuItem,
            this.menuItem4,
            this.m_toolsAddInstrMenuItem,
            this.menuItem7,
            this.m_toolsOptionsMenuItem});
          this.m_toolsMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_toolsMenuItem.Shortcut")));
          this.m_toolsMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_toolsMenuItem.ShowShortcut")));
          this.m_toolsMenuItem.Text = resources.GetString("m_toolsMenuItem.Text");
          this.m_toolsMenuItem.Visible = ((bool)(resources.GetObject("m_toolsMenuItem.Visible")));
          // 
          // m_toolsFindMenuItem
          // 
          this.m_toolsFindMenuItem.Enabled = ((bool)(resources.GetObject("m_toolsFindMenuItem.Enabled")));
          this.m_toolsFindMenuItem.Index = 0;
          this.m_toolsFindMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_toolsFindMenuItem.Shortcut")));
          this.m_toolsFindMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_toolsFindMenuItem.ShowShortcut")));
          this.m_toolsFindMenuItem.Text = resources.GetString("m_toolsFindMenuItem.Text");
          this.m_toolsFindMenuItem.Visible = ((bool)(resources.GetObject("m_toolsFindMenuItem.Visible")));
          this.m_toolsFindMenuItem.Click += new System.EventHandler(this.FindInstrumentsMenuItemClick);
          // 
          // m_toolsCancelFindMenuItem
          // 
          this.m_toolsCancelFindMenuItem.Enabled = ((bool)(resources.GetObject("m_toolsCancelFindMenuItem.Enabled")));
          this.m_toolsCancelFindMenuItem.Index = 1;
          this.m_toolsCancelFindMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_toolsCancelFindMenuItem.Shortcut")));
          this.m_toolsCancelFindMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_toolsCancelFindMenuItem.ShowShortcut")));
          this.m_toolsCancelFindMenuItem.Text = resources.GetString("m_toolsCancelFindMenuItem.Text");
          this.m_toolsCancelFindMenuItem.Visible = ((bool)(resources.GetObject("m_toolsCancelFindMenuItem.Visible")));
          this.m_toolsCancelFindMenuItem.Click += new System.EventHandler(this.CancelFindInstrumentsMenuItemClick);
          // 
          // menuItem4
          // 
          this.menuItem4.Enabled = ((bool)(resources.GetObject("menuItem4.Enabled")));
          this.menuItem4.Index = 2;
          this.menuItem4.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem4.Shortcut")));
          this.menuItem4.ShowShortcut = ((bool)(resources.GetObject("menuItem4.ShowShortcut")));
          this.menuItem4.Text = resources.GetString("menuItem4.Text");
          this.menuItem4.Visible = ((bool)(resources.GetObject("menuItem4.Visible")));
          // 
          // m_toolsAddInstrMenuItem
          // 
          this.m_toolsAddInstrMenuItem.Enabled = ((bool)(resources.GetObject("m_toolsAddInstrMenuItem.Enabled")));
          this.m_toolsAddInstrMenuItem.Index = 3;
          this.m_toolsAddInstrMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_toolsAddInstrMenuItem.Shortcut")));
          this.m_toolsAddInstrMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_toolsAddInstrMenuItem.ShowShortcut")));
          this.m_toolsAddInstrMenuItem.Text = resources.GetString("m_toolsAddInstrMenuItem.Text");
          this.m_toolsAddInstrMenuItem.Visible = ((bool)(resources.GetObject("m_toolsAddInstrMenuItem.Visible")));
          this.m_toolsAddInstrMenuItem.Click += new System.EventHandler(this.AddInstrumentMenuItemClick);
          // 
          // menuItem7
          // 
          this.menuItem7.Enabled = ((bool)(resources.GetObject("menuItem7.Enabled")));
          this.menuItem7.Index = 4;
          this.menuItem7.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem7.Shortcut")));
          this.menuItem7.ShowShortcut = ((bool)(resources.GetObject("menuItem7.ShowShortcut")));
          this.menuItem7.Text = resources.GetString("menuItem7.Text");
          this.menuItem7.Visible = ((bool)(resources.GetObject("menuItem7.Visible")));
          // 
          // m_toolsOptionsMenuItem
          // 
          this.m_toolsOptionsMenuItem.Enabled = ((bool)(resources.GetObject("m_toolsOptionsMenuItem.Enabled")));
          this.m_toolsOptionsMenuItem.Index = 5;
          this.m_toolsOptionsMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_toolsOptionsMenuItem.Shortcut")));
          this.m_toolsOptionsMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_toolsOptionsMenuItem.ShowShortcut")));
          this.m_toolsOptionsMenuItem.Text = resources.GetString("m_toolsOptionsMenuItem.Text");
          this.m_toolsOptionsMenuItem.Visible = ((bool)(resources.GetObject("m_toolsOptionsMenuItem.Visible")));
          this.m_toolsOptionsMenuItem.Click += new System.EventHandler(this.OptionsMenuItemClick);
          // 
          // m_helpMenuItem
          // 
          this.m_helpMenuItem.Enabled = ((bool)(resources.GetObject("m_helpMenuItem.Enabled")));
          this.m_helpMenuItem.Index = 2;
          this.m_helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_helpTopicsMenuItem,
            this.m_aboutMenuItem});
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
          this.m_helpTopicsMenuItem.Click += new System.EventHandler(this.HelpTopicsMenuItemClick);
          // 
          // m_aboutMenuItem
          // 
          this.m_aboutMenuItem.Enabled = ((bool)(resources.GetObject("m_aboutMenuItem.Enabled")));
          this.m_aboutMenuItem.Index = 1;
          this.m_aboutMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_aboutMenuItem.Shortcut")));
          this.m_aboutMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_aboutMenuItem.ShowShortcut")));
          this.m_aboutMenuItem.Text = resources.GetString("m_aboutMenuItem.Text");
          this.m_aboutMenuItem.Visible = ((bool)(resources.GetObject("m_aboutMenuItem.Visible")));
          this.m_aboutMenuItem.Click += new System.EventHandler(this.HelpAboutMenuItemClick);
          // 
          // m_toolBar
          // 
          this.m_toolBar.AccessibleDescription = resources.GetString("m_toolBar.AccessibleDescription");
          this.m_toolBar.AccessibleName = resources.GetString("m_toolBar.AccessibleName");
          this.m_toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_toolBar.Anchor")));
          this.m_toolBar.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("m_toolBar.Appearance")));
          this.m_toolBar.AutoSize = ((bool)(resources.GetObject("m_toolBar.AutoSize")));
          this.m_toolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_toolBar.BackgroundImage")));
          this.m_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.m_findToolBarButton,
            this.m_cancelFindToolBarButton,
            this.m_toolBarSeparator1,
            this.m_openToolBarButton,
            this.m_saveToolBarButton,
            this.m_toolBarSeparator2,
            this.m_addInstrumentToolBarButton,
            this.m_toolBarSeparator3,
            this.m_optionsToolBarButton});
          this.m_toolBar.ButtonSize = ((System.Drawing.Size)(resources.GetObject("m_toolBar.ButtonSize")));
          this.m_toolBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_toolBar.Dock")));
          this.m_toolBar.DropDownArrows = ((bool)(resources.GetObject("m_toolBar.DropDownArrows")));
          this.m_toolBar.Enabled = ((bool)(resources.GetObject("m_toolBar.Enabled")));
          this.m_toolBar.Font = ((System.Drawing.Font)(resources.GetObject("m_toolBar.Font")));
          this.m_toolBar.ImageList = this.m_toolBarImageList;
          this.m_toolBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_toolBar.ImeMode")));
          this.m_toolBar.Location = ((System.Drawing.Point)(resources.GetObject("m_toolBar.Location")));
          this.m_toolBar.Name = "m_toolBar";
          this.m_toolBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_toolBar.RightToLeft")));
          this.m_toolBar.ShowToolTips = ((bool)(resources.GetObject("m_toolBar.ShowToolTips")));
          this.m_toolBar.Size = ((System.Drawing.Size)(resources.GetObject("m_toolBar.Size")));
          this.m_toolBar.TabIndex = ((int)(resources.GetObject("m_toolBar.TabIndex")));
          this.m_toolBar.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("m_toolBar.TextAlign")));
          this.m_toolBar.Visible = ((bool)(resources.GetObject("m_toolBar.Visible")));
          this.m_toolBar.Wrappable = ((bool)(resources.GetObject("m_toolBar.Wrappable")));
          this.m_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBarButtonClickHandler);
          // 
          // m_findToolBarButton
          // 
          this.m_findToolBarButton.Enabled = ((bool)(resources.GetObject("m_findToolBarButton.Enabled")));
          this.m_findToolBarButton.ImageIndex = ((int)(resources.GetObject("m_findToolBarButton.ImageIndex")));
          this.m_findToolBarButton.Text = resources.GetString("m_findToolBarButton.Text");
          this.m_findToolBarButton.ToolTipText = resources.GetString("m_findToolBarButton.ToolTipText");
          this.m_findToolBarButton.Visible = ((bool)(resources.GetObject("m_findToolBarButton.Visible")));
          // 
          // m_cancelFindToolBarButton
          // 
          this.m_cancelFindToolBarButton.Enabled = ((bool)(resources.GetObject("m_cancelFindToolBarButton.Enabled")));
          this.m_cancelFindToolBarButton.ImageIndex = ((int)(resources.GetObject("m_cancelFindToolBarButton.ImageIndex")));
          this.m_cancelFindToolBarButton.Text = resources.GetString("m_cancelFindToolBarButton.Text");
          this.m_cancelFindToolBarButton.ToolTipText = resources.GetString("m_cancelFindToolBarButton.ToolTipText");
          this.m_cancelFindToolBarButton.Visible = ((bool)(resources.GetObject("m_cancelFindToolBarButton.Visible")));
          // 
          // m_toolBarSeparator1
          // 
          this.m_toolBarSeparator1.Enabled = ((bool)(resources.GetObject("m_toolBarSeparator1.Enabled")));
          this.m_toolBarSeparator1.ImageIndex = ((int)(resources.GetObject("m_toolBarSeparator1.ImageIndex")));
          this.m_toolBarSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
          this.m_toolBarSeparator1.Text = resources.GetString("m_toolBarSeparator1.Text");
          this.m_toolBarSeparator1.ToolTipText = resources.GetString("m_toolBarSeparator1.ToolTipText");
          this.m_toolBarSeparator1.Visible = ((bool)(resources.GetObject("m_toolBarSeparator1.Visible")));
          // 
          // m_openToolBarButton
          // 
          this.m_openToolBarButton.DropDownMenu = this.m_openContextMenu;
          this.m_openToolBarButton.Enabled = ((bool)(resources.GetObject("m_openToolBarButton.Enabled")));
          this.m_openToolBarButton.ImageIndex = ((int)(resources.GetObject("m_openToolBarButton.ImageIndex")));
          this.m_openToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
          this.m_openToolBarButton.Text = resources.GetString("m_openToolBarButton.Text");
          this.m_openToolBarButton.ToolTipText = resources.GetString("m_openToolBarButton.ToolTipText");
          this.m_openToolBarButton.Visible = ((bool)(resources.GetObject("m_openToolBarButton.Visible")));
          // 
          // m_openContextMenu
          // 
          this.m_openContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_openMasterConfigMenuItem,
            this.m_openConfigMenuItem});
          this.m_openContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_openContextMenu.RightToLeft")));
          // 
          // m_openMasterConfigMenuItem
          // 
          this.m_openMasterConfigMenuItem.Enabled = ((bool)(resources.GetObject("m_openMasterConfigMenuItem.Enabled")));
          this.m_openMasterConfigMenuItem.Index = 0;
          this.m_openMasterConfigMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_openMasterConfigMenuItem.Shortcut")));
          this.m_openMasterConfigMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_openMasterConfigMenuItem.ShowShortcut")));
          this.m_openMasterConfigMenuItem.Text = resources.GetString("m_openMasterConfigMenuItem.Text");
          this.m_openMasterConfigMenuItem.Visible = ((bool)(resources.GetObject("m_openMasterConfigMenuItem.Visible")));
          this.m_openMasterConfigMenuItem.Click += new System.EventHandler(this.OpenMasterStoreMenuItemClickHandler);
          // 
          // m_openConfigMenuItem
          // 
          this.m_openConfigMenuItem.Enabled = ((bool)(resources.GetObject("m_openConfigMenuItem.Enabled")));
          this.m_openConfigMenuItem.Index = 1;
          this.m_openConfigMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_openConfigMenuItem.Shortcut")));
          this.m_openConfigMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_openConfigMenuItem.ShowShortcut")));
          this.m_openConfigMenuItem.Text = resources.GetString("m_openConfigMenuItem.Text");
          this.m_openConfigMenuItem.Visible = ((bool)(resources.GetObject("m_openConfigMenuItem.Visible")));
          this.m_openConfigMenuItem.Click += new System.EventHandler(this.OpenConfigStoreMenuItemClickHandler);
          // 
          // m_saveToolBarButton
          // 
          this.m_saveToolBarButton.DropDownMenu = this.m_saveContextMenu;
          this.m_saveToolBarButton.Enabled = ((bool)(resources.GetObject("m_saveToolBarButton.Enabled")));
          this.m_saveToolBarButton.ImageIndex = ((int)(resources.GetObject("m_saveToolBarButton.ImageIndex")));
          this.m_saveToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
          this.m_saveToolBarButton.Text = resources.GetString("m_saveToolBarButton.Text");
          this.m_saveToolBarButton.ToolTipText = resources.GetString("m_saveToolBarButton.ToolTipText");
          this.m_saveToolBarButton.Visible = ((bool)(resources.GetObject("m_saveToolBarButton.Visible")));
          // 
          // m_saveContextMenu
          // 
          this.m_saveContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_saveContextMenuItem,
            this.m_saveAsContextMenuItem});
          this.m_saveContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_saveContextMenu.RightToLeft")));
          // 
          // m_saveContextMenuItem
          // 
          this.m_saveContextMenuItem.Enabled = ((bool)(resources.GetObject("m_saveContextMenuItem.Enabled")));
          this.m_saveContextMenuItem.Index = 0;
          this.m_saveContextMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_saveContextMenuItem.Shortcut")));
          this.m_saveContextMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_saveContextMenuItem.ShowShortcut")));
          this.m_saveContextMenuItem.Text = resources.GetString("m_saveContextMenuItem.Text");
          this.m_saveContextMenuItem.Visible = ((bool)(resources.GetObject("m_saveContextMenuItem.Visible")));
          this.m_saveContextMenuItem.Click += new System.EventHandler(this.SaveMenuItemClickHandler);
          // 
          // m_saveAsContextMenuItem
          // 
          this.m_saveAsContextMenuItem.Enabled = ((bool)(resources.GetObject("m_saveAsContextMenuItem.Enabled")));
          this.m_saveAsContextMenuItem.Index = 1;
          this.m_saveAsContextMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_saveAsContextMenuItem.Shortcut")));
          this.m_saveAsContextMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_saveAsContextMenuItem.ShowShortcut")));
          this.m_saveAsContextMenuItem.Text = resources.GetString("m_saveAsContextMenuItem.Text");
          this.m_saveAsContextMenuItem.Visible = ((bool)(resources.GetObject("m_saveAsContextMenuItem.Visible")));
          this.m_saveAsContextMenuItem.Click += new System.EventHandler(this.SaveAsMenuItemClickHandler);
          // 
          // m_toolBarSeparator2
          // 
          this.m_toolBarSeparator2.Enabled = ((bool)(resources.GetObject("m_toolBarSeparator2.Enabled")));
          this.m_toolBarSeparator2.ImageIndex = ((int)(resources.GetObject("m_toolBarSeparator2.ImageIndex")));
          this.m_toolBarSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
          this.m_toolBarSeparator2.Text = resources.GetString("m_toolBarSeparator2.Text");
          this.m_toolBarSeparator2.ToolTipText = resources.GetString("m_toolBarSeparator2.ToolTipText");
          this.m_toolBarSeparator2.Visible = ((bool)(resources.GetObject("m_toolBarSeparator2.Visible")));
          // 
          // m_addInstrumentToolBarButton
          // 
          this.m_addInstrumentToolBarButton.Enabled = ((bool)(resources.GetObject("m_addInstrumentToolBarButton.Enabled")));
          this.m_addInstrumentToolBarButton.ImageIndex = ((int)(resources.GetObject("m_addInstrumentToolBarButton.ImageIndex")));
          this.m_addInstrumentToolBarButton.Text = resources.GetString("m_addInstrumentToolBarButton.Text");
          this.m_addInstrumentToolBarButton.ToolTipText = resources.GetString("m_addInstrumentToolBarButton.ToolTipText");
          this.m_addInstrumentToolBarButton.Visible = ((bool)(resources.GetObject("m_addInstrumentToolBarButton.Visible")));
          // 
          // m_toolBarSeparator3
          // 
          this.m_toolBarSeparator3.Enabled = ((bool)(resources.GetObject("m_toolBarSeparator3.Enabled")));
          this.m_toolBarSeparator3.ImageIndex = ((int)(resources.GetObject("m_toolBarSeparator3.ImageIndex")));
          this.m_toolBarSeparator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
          this.m_toolBarSeparator3.Text = resources.GetString("m_toolBarSeparator3.Text");
          this.m_toolBarSeparator3.ToolTipText = resources.GetString("m_toolBarSeparator3.ToolTipText");
          this.m_toolBarSeparator3.Visible = ((bool)(resources.GetObject("m_toolBarSeparator3.Visible")));
          // 
          // m_optionsToolBarButton
          // 
          this.m_optionsToolBarButton.Enabled = ((bool)(resources.GetObject("m_optionsToolBarButton.Enabled")));
          this.m_optionsToolBarButton.ImageIndex = ((int)(resources.GetObject("m_optionsToolBarButton.ImageIndex")));
          this.m_optionsToolBarButton.Text = resources.GetString("m_optionsToolBarButton.Text");
          this.m_optionsToolBarButton.ToolTipText = resources.GetString("m_optionsToolBarButton.ToolTipText");
          this.m_optionsToolBarButton.Visible = ((bool)(resources.GetObject("m_optionsToolBarButton.Visible")));
          // 
          // m_toolBarImageList
          // 
          this.m_toolBarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
          this.m_toolBarImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_toolBarImageList.ImageSize")));
          this.m_toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_toolBarImageList.ImageStream")));
          this.m_toolBarImageList.TransparentColor = System.Drawing.Color.Transparent;
          // 
          // m_taskPanel
          // 
          this.m_taskPanel.AccessibleDescription = resources.GetString("m_taskPanel.AccessibleDescription");
          this.m_taskPanel.AccessibleName = resources.GetString("m_taskPanel.AccessibleName");
          this.m_taskPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_taskPanel.Anchor")));
          this.m_taskPanel.AutoScroll = ((bool)(resources.GetObject("m_taskPanel.AutoScroll")));
          this.m_taskPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_taskPanel.AutoScrollMargin")));
          this.m_taskPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_taskPanel.AutoScrollMinSize")));
          this.m_taskPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(131)))), ((int)(((byte)(219)))));
          this.m_taskPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_taskPanel.BackgroundImage")));
          this.m_taskPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.m_detailsTextPanel,
            this.m_detailsTitlePanel});
          this.m_taskPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_taskPanel.Dock")));
          this.m_taskPanel.Enabled = ((bool)(resources.GetObject("m_taskPanel.Enabled")));
          this.m_taskPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_taskPanel.Font")));
          this.m_taskPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_taskPanel.ImeMode")));
          this.m_taskPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_taskPanel.Location")));
          this.m_taskPanel.Name = "m_taskPanel";
          this.m_taskPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_taskPanel.RightToLeft")));
          this.m_taskPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_taskPanel.Size")));
          this.m_taskPanel.TabIndex = ((int)(resources.GetObject("m_taskPanel.TabIndex")));
          this.m_taskPanel.Text = resources.GetString("m_taskPanel.Text");
          this.m_taskPanel.Visible = ((bool)(resources.GetObject("m_taskPanel.Visible")));
          // 
          // m_detailsTextPanel
          // 
          this.m_detailsTextPanel.AccessibleDescription = resources.GetString("m_detailsTextPanel.AccessibleDescription");
          this.m_detailsTextPanel.AccessibleName = resources.GetString("m_detailsTextPanel.AccessibleName");
          this.m_detailsTextPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_detailsTextPanel.Anchor")));
          this.m_detailsTextPanel.AutoScroll = ((bool)(resources.GetObject("m_detailsTextPanel.AutoScroll")));
          this.m_detailsTextPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_detailsTextPanel.AutoScrollMargin")));
          this.m_detailsTextPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_detailsTextPanel.AutoScrollMinSize")));
          this.m_detailsTextPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(223)))), ((int)(((byte)(247)))));
          this.m_detailsTextPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_detailsTextPanel.BackgroundImage")));
          this.m_detailsTextPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.m_detailsTextBox});
          this.m_detailsTextPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_detailsTextPanel.Dock")));
          this.m_detailsTextPanel.Enabled = ((bool)(resources.GetObject("m_detailsTextPanel.Enabled")));
          this.m_detailsTextPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_detailsTextPanel.Font")));
          this.m_detailsTextPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_detailsTextPanel.ImeMode")));
          this.m_detailsTextPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_detailsTextPanel.Location")));
          this.m_detailsTextPanel.Name = "m_detailsTextPanel";
          this.m_detailsTextPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_detailsTextPanel.RightToLeft")));
          this.m_detailsTextPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_detailsTextPanel.Size")));
          this.m_detailsTextPanel.TabIndex = ((int)(resources.GetObject("m_detailsTextPanel.TabIndex")));
          this.m_detailsTextPanel.Text = resources.GetString("m_detailsTextPanel.Text");
          this.m_detailsTextPanel.Visible = ((bool)(resources.GetObject("m_detailsTextPanel.Visible")));
          // 
          // m_detailsTextBox
          // 
          this.m_detailsTextBox.AccessibleDescription = resources.GetString("m_detailsTextBox.AccessibleDescription");
          this.m_detailsTextBox.AccessibleName = resources.GetString("m_detailsTextBox.AccessibleName");
          this.m_detailsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_detailsTextBox.Anchor")));
          this.m_detailsTextBox.AutoSize = ((bool)(resources.GetObject("m_detailsTextBox.AutoSize")));
          this.m_detailsTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(223)))), ((int)(((byte)(247)))));
          this.m_detailsTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_detailsTextBox.BackgroundImage")));
          this.m_detailsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
          this.m_detailsTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_detailsTextBox.Dock")));
          this.m_detailsTextBox.Enabled = ((bool)(resources.GetObject("m_detailsTextBox.Enabled")));
          this.m_detailsTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_detailsTextBox.Font")));
          this.m_detailsTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
          this.m_detailsTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_detailsTextBox.ImeMode")));
          this.m_detailsTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_detailsTextBox.Location")));
          this.m_detailsTextBox.MaxLength = ((int)(resources.GetObject("m_detailsTextBox.MaxLength")));
          this.m_detailsTextBox.Multiline = ((bool)(resources.GetObject("m_detailsTextBox.Multiline")));
          this.m_detailsTextBox.Name = "m_detailsTextBox";
          this.m_detailsTextBox.PasswordChar = ((char)(resources.GetObject("m_detailsTextBox.PasswordChar")));
          this.m_detailsTextBox.ReadOnly = true;
          this.m_detailsTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_detailsTextBox.RightToLeft")));
          this.m_detailsTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_detailsTextBox.ScrollBars")));
          this.m_detailsTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_detailsTextBox.Size")));
          this.m_detailsTextBox.TabIndex = ((int)(resources.GetObject("m_detailsTextBox.TabIndex")));
          this.m_detailsTextBox.TabStop = false;
          this.m_detailsTextBox.Text = resources.GetString("m_detailsTextBox.Text");
          this.m_detailsTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_detailsTextBox.TextAlign")));
          this.m_detailsTextBox.Visible = ((bool)(resources.GetObject("m_detailsTextBox.Visible")));
          this.m_detailsTextBox.WordWrap = ((bool)(resources.GetObject("m_detailsTextBox.WordWrap")));
          // 
          // m_detailsTitlePanel
          // 
          this.m_detailsTitlePanel.AccessibleDescription = resources.GetString("m_detailsTitlePanel.AccessibleDescription");
          this.m_detailsTitlePanel.AccessibleName = resources.GetString("m_detailsTitlePanel.AccessibleName");
          this.m_detailsTitlePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_detailsTitlePanel.Anchor")));
          this.m_detailsTitlePanel.AutoScroll = ((bool)(resources.GetObject("m_detailsTitlePanel.AutoScroll")));
          this.m_detailsTitlePanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_detailsTitlePanel.AutoScrollMargin")));
          this.m_detailsTitlePanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_detailsTitlePanel.AutoScrollMinSize")));
          this.m_detailsTitlePanel.BackColor = System.Drawing.Color.White;
          this.m_detailsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_detailsTitlePanel.BackgroundImage")));
          this.m_detailsTitlePanel.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.m_detailsTitleLabel});
          this.m_detailsTitlePanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_detailsTitlePanel.Dock")));
          this.m_detailsTitlePanel.Enabled = ((bool)(resources.GetObject("m_detailsTitlePanel.Enabled")));
          this.m_detailsTitlePanel.Font = ((System.Drawing.Font)(resources.GetObject("m_detailsTitlePanel.Font")));
          this.m_detailsTitlePanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_detailsTitlePanel.ImeMode")));
          this.m_detailsTitlePanel.Location = ((System.Drawing.Point)(resources.GetObject("m_detailsTitlePanel.Location")));
          this.m_detailsTitlePanel.Name = "m_detailsTitlePanel";
          this.m_detailsTitlePanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_detailsTitlePanel.RightToLeft")));
          this.m_detailsTitlePanel.Size = ((System.Drawing.Size)(resources.GetObject("m_detailsTitlePanel.Size")));
          this.m_detailsTitlePanel.TabIndex = ((int)(resources.GetObject("m_detailsTitlePanel.TabIndex")));
          this.m_detailsTitlePanel.Text = resources.GetString("m_detailsTitlePanel.Text");
          this.m_detailsTitlePanel.Visible = ((bool)(resources.GetObject("m_detailsTitlePanel.Visible")));
          // 
          // m_detailsTitleLabel
          // 
          this.m_detailsTitleLabel.AccessibleDescription = resources.GetString("m_detailsTitleLabel.AccessibleDescription");
          this.m_detailsTitleLabel.AccessibleName = resources.GetString("m_detailsTitleLabel.AccessibleName");
          this.m_detailsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_detailsTitleLabel.Anchor")));
          this.m_detailsTitleLabel.AutoSize = ((bool)(resources.GetObject("m_detailsTitleLabel.AutoSize")));
          this.m_detailsTitleLabel.BackColor = System.Drawing.Color.White;
          this.m_detailsTitleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_detailsTitleLabel.Dock")));
          this.m_detailsTitleLabel.Enabled = ((bool)(resources.GetObject("m_detailsTitleLabel.Enabled")));
          this.m_detailsTitleLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_detailsTitleLabel.Font")));
          this.m_detailsTitleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(93)))), ((int)(((byte)(198)))));
          this.m_detailsTitleLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_detailsTitleLabel.Image")));
          this.m_detailsTitleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_detailsTitleLabel.ImageAlign")));
          this.m_detailsTitleLabel.ImageIndex = ((int)(resources.GetObject("m_detailsTitleLabel.ImageIndex")));
          this.m_detailsTitleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_detailsTitleLabel.ImeMode")));
          this.m_detailsTitleLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_detailsTitleLabel.Location")));
          this.m_detailsTitleLabel.Name = "m_detailsTitleLabel";
          this.m_detailsTitleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_detailsTitleLabel.RightToLeft")));
          this.m_detailsTitleLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_detailsTitleLabel.Size")));
          this.m_detailsTitleLabel.TabIndex = ((int)(resources.GetObject("m_detailsTitleLabel.TabIndex")));
          this.m_detailsTitleLabel.Text = resources.GetString("m_detailsTitleLabel.Text");
          this.m_detailsTitleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_detailsTitleLabel.TextAlign")));
          this.m_detailsTitleLabel.Visible = ((bool)(resources.GetObject("m_detailsTitleLabel.Visible")));
          // 
          // m_splitter
          // 
          this.m_splitter.AccessibleDescription = resources.GetString("m_splitter.AccessibleDescription");
          this.m_splitter.AccessibleName = resources.GetString("m_splitter.AccessibleName");
          this.m_splitter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_splitter.Anchor")));
          this.m_splitter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_splitter.BackgroundImage")));
          this.m_splitter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_splitter.Dock")));
          this.m_splitter.Enabled = ((bool)(resources.GetObject("m_splitter.Enabled")));
          this.m_splitter.Font = ((System.Drawing.Font)(resources.GetObject("m_splitter.Font")));
          this.m_splitter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_splitter.ImeMode")));
          this.m_splitter.Location = ((System.Drawing.Point)(resources.GetObject("m_splitter.Location")));
          this.m_splitter.MinExtra = ((int)(resources.GetObject("m_splitter.MinExtra")));
          this.m_splitter.MinSize = ((int)(resources.GetObject("m_splitter.MinSize")));
          this.m_splitter.Name = "m_splitter";
          this.m_splitter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_splitter.RightToLeft")));
          this.m_splitter.Size = ((System.Drawing.Size)(resources.GetObject("m_splitter.Size")));
          this.m_splitter.TabIndex = ((int)(resources.GetObject("m_splitter.TabIndex")));
          this.m_splitter.TabStop = false;
          this.m_splitter.Visible = ((bool)(resources.GetObject("m_splitter.Visible")));
          // 
          // MainForm
          // 
          this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
          this.AccessibleName = resources.GetString("$this.AccessibleName");
          this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
          this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
          this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
          this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
          this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
          this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
          this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
          this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.m_instrumentExplorer,
            this.m_splitter,
            this.m_taskPanel,
            this.m_toolBar});
          this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
          this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
          this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
          this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
          this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
          this.Menu = this.m_mainMenu;
          this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
          this.Name = "MainForm";
          this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
          this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
          this.Text = resources.GetString("$this.Text");
          this.Visible = ((bool)(resources.GetObject("$this.Visible")));
          this.m_taskPanel.ResumeLayout(false);
          this.m_detailsTextPanel.ResumeLayout(false);
          this.m_detailsTitlePanel.ResumeLayout(false);
          this.ResumeLayout(false);
        }
		#endregion Windows Form Designer generated code

		/// <summary>
		/// Main entry-point for the process
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The product name is set before the handlers are wired and the form is built, so
			// every error box and report has a title.
			ExceptionHandlers.ProductName = ResMgr.GetString("ProductName");
			// Registered before the form is constructed, so an exception thrown from the MainForm
			// constructor also reaches HandleException.
			AppDomain.CurrentDomain.UnhandledException +=
				new UnhandledExceptionEventHandler(ExceptionHandlers.AppDomainUnhandledException);
			// Exceptions that escape UI event handlers, such as the menu click handlers that have
			// no catch, arrive here instead of ending the process unreported.
			System.Windows.Forms.Application.ThreadException +=
				new System.Threading.ThreadExceptionEventHandler(ExceptionHandlers.ThreadException);

			System.Windows.Forms.Application.Run(new MainForm());
		}

		/// <summary>
		/// Yes saves and then closes, unless the save was cancelled or failed; No closes without
		/// saving, and Cancel keeps the form open. Any exception raised while prompting is ignored,
		/// and the close goes ahead.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// With nothing modified, the prompt is skipped and the close proceeds.
			if( m_instrumentExplorer.IsModified )
			{
				try
				{
					string message = ResMgr.GetString("SaveConfigStoreBeforeExit");

					DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(
						this,
						message,
						this.Text,
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Question);
				
					if (dlgResult == DialogResult.Yes)
					{
						// Save falls back to SaveAs when there is no store location, so the user
						// may still cancel; IsModified stays true in that case or after a failed
						// save, which cancels the close.
						this.Save();
						if (m_instrumentExplorer.IsModified)
							e.Cancel = true;
					}
					else if (dlgResult == DialogResult.Cancel)
					{
						e.Cancel = true;
					}
				}
				catch(Exception)
				{
				}
			}
		}

		#region Event Handlers
		private void OpenMasterStoreMenuItemClickHandler(object sender, System.EventArgs e)
		{
			OpenMasterStore();
		}

		private void OpenConfigStoreMenuItemClickHandler(object sender, System.EventArgs e)
		{
			this.Open();
		}

		private void SaveMenuItemClickHandler(object sender, System.EventArgs e)
		{
			this.Save();
		}

		private void SaveAsMenuItemClickHandler(object sender, System.EventArgs e)
		{
			this.SaveAs();
		}

		private void ExitMenuItemClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FindInstrumentsMenuItemClick(object sender, System.EventArgs e)
		{
			DiscoverInstruments();
		}

		private void CancelFindInstrumentsMenuItemClick(object sender, System.EventArgs e)
		{
			m_instrumentExplorer.CancelOperation();
		}

		private void AddInstrumentMenuItemClick(object sender, System.EventArgs e)
		{
			m_instrumentExplorer.DisplayAddHardwareAssetDialog();
		}

		private void OptionsMenuItemClick(object sender, System.EventArgs e)
		{
			this.DisplayOptionsDialog();
		}

		private void HelpTopicsMenuItemClick(object sender, System.EventArgs e)
		{
			// The help file is looked up beside the executable with its extension swapped, for
			// example dir\Tool.exe becomes dir\Tool.chm.
			string helpFile = this.GetType().Module.Assembly.Location;
			helpFile = System.IO.Path.ChangeExtension(helpFile, ".chm");
			Help.ShowHelp(this, helpFile);
		}

		private void HelpAboutMenuItemClick(object sender, System.EventArgs e)
		{
			TMFramework.InternalUtils.WinForms.AboutBoxForm aboutForm = null;
			// Any exception, including one from loading the embedded bitmap, skips the dialog with
			// no message; the finally block still disposes the form.
			try
			{
				aboutForm = new TMFramework.InternalUtils.WinForms.AboutBoxForm();
				aboutForm.Icon = this.Icon;
				aboutForm.Text = String.Format(
					ResMgr.GetString("AboutBox_Title"), this.Text);
				aboutForm.AboutText = ResMgr.GetString("AboutBox_Desc");

				// The bitmap is an embedded resource whose name is this form type's namespace
				// followed by .AboutBox.bmp.
				string imageResource = this.GetType().Namespace + ".AboutBox.bmp";
				System.IO.Stream stream = this.GetType().Module.Assembly.GetManifestResourceStream(imageResource);
				System.Drawing.Bitmap image = new System.Drawing.Bitmap(stream);
				// The stream is closed right after the Bitmap is built from it.
				stream.Close();
				aboutForm.PictureBox.Image = image;

				aboutForm.ShowDialog(this);
			}
			catch(Exception)
			{
			}
			finally
			{
				if (aboutForm != null)
				{
					aboutForm.Dispose();
				}
			}
		}

		private void ToolBarButtonClickHandler(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Config-store errors only show a warning, but any other exception goes to
			// HandleException, which also exits the application.
			try
			{
				// The Open button goes straight to the master store; opening a file is reached
				// only through its drop-down menu or the File menu.
				if (e.Button == m_openToolBarButton)
				{
					OpenMasterStore();
				}
				else if (e.Button == m_saveToolBarButton)
				{
					Save();
				}
				else if (e.Button == m_findToolBarButton)
				{
					DiscoverInstruments();
				}
				else if (e.Button == m_cancelFindToolBarButton)
				{
					m_instrumentExplorer.CancelOperation();
				}
				else if (e.Button == m_addInstrumentToolBarButton)
				{
					m_instrumentExplorer.DisplayAddHardwareAssetDialog();
				}
				else if (e.Button == m_optionsToolBarButton)
				{
					this.DisplayOptionsDialog();
				}
			}
			catch(IviConfigStoreException ex)
			{
				ExceptionHandlers.HandleIviConfigStoreException(ex);
			}
			catch(Exception ex)
			{
				ExceptionHandlers.HandleException(ex);
			}
		}

		private void ContextMenuPopupEventHandler(object sender, Agilent.TMFramework.InstrumentIO.Configuration.ContextMenuPopupEventArgs e)
		{
			// The node is saved before the menu is shown, because the added items' click handlers
			// read it later.
			m_treeNode = e.TreeNode;

			// A node with no parent is the tree root, which gets only a Find Instruments entry
			// appended at the end.
			if (e.TreeNode.Parent == null)
			{
				string caption = ResMgr.GetString("CtxMnu_FindInstruments");
				MenuItem menuItem = new MenuItem(caption, new System.EventHandler(FindInstrumentsMenuItemClick));
				e.ContextMenu.MenuItems.Add( menuItem );
			}

			else if(e.TreeNode is HardwareAssetTreeNode)
			{
				// Both items are inserted at the same index, two above the end, so the second
				// pushes the first down. With 5 items the index is 3: Interactive IO goes to 3,
				// then Create Driver Session takes 3 and Interactive IO moves to 4, leaving the
				// original last two items below them.
				int itemIndex = e.ContextMenu.MenuItems.Count - 2;
				string caption;
				MenuItem menuItem;

				caption = ResMgr.GetString("CtxMnu_InterativeIO");
				menuItem = new MenuItem(caption, new EventHandler(this.InteractiveIOMenuItemOnClickEventHandler));
				e.ContextMenu.MenuItems.Add(itemIndex, menuItem );

				caption = ResMgr.GetString("CtxMnu_CreateDriverSession");
				menuItem = new MenuItem(caption, new EventHandler(this.InstrumentSessionWizardMenuItemOnClickEventHandler));
				e.ContextMenu.MenuItems.Add(itemIndex, menuItem );
			}
		}
		
		private void InteractiveIOMenuItemOnClickEventHandler(object sender, System.EventArgs e)
		{
			LaunchInteractiveIO(m_treeNode);
		}

		private void InstrumentSessionWizardMenuItemOnClickEventHandler(object sender, System.EventArgs e)
		{
			LaunchInstrumentSessionWizard(m_treeNode);
		}

		private void DiscoveryProgressUpdateEventHandler(object sender, TMFramework.ProgressUpdateEventArgs e)
		{
			if (m_progressControl == null)
				return;

			m_progressControl.UpdateProgress(e.Message, e.PercentComplete);
		}

		private void IeTreeViewAfterSelectEventHandler(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			RefreshDetailsPane(e.Node);
		}

		/// <summary>
		/// Only the details text is rebuilt here; the pane title is left as it was.
		/// </summary>
		private void IeTreeNodeModifiedEventHandler(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			System.Collections.Specialized.NameValueCollection details = m_instrumentExplorer.GetTreeNodeDetails(e.Node);
			this.UpdateNodeDetails(details);
		}

		private void IeTreeViewDeletingNodeEventHandler(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			string message;
			if (e.Node is HardwareAssetTreeNode)
				message = ResMgr.GetString("Dlg_DeleteHardwareAssetNode");
			else if (e.Node is LogicalNameTreeNode)
				message = ResMgr.GetString("Dlg_DeleteLogicalNameNode");
			else
				message = ResMgr.GetString("Dlg_DeleteNode");
					
			string caption = ResMgr.GetString("ProductName");

			DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(
				this,
				message,
				caption,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning);

			// Only an explicit No cancels the deletion; Yes lets the explorer remove the node.
			if (dlgResult == DialogResult.No)
				e.Cancel = true;
		}

		#endregion

		#region Private Methods
		private void OpenMasterStore()
		{
			try
			{
				// Yes saves first, No discards the changes, and Cancel returns with the current
				// store still loaded.
				if( m_instrumentExplorer.IsModified )
				{
					DialogResult dlgResult = DisplayFileModifiedDialog();
				
					if (dlgResult == DialogResult.Cancel)
						return;
					else if (dlgResult == DialogResult.Yes)
						this.Save();
				}

				m_instrumentExplorer.LoadMasterStore();
			}
			catch(IviConfigStoreException ex)
			{
				ExceptionHandlers.HandleIviConfigStoreException(ex);
			}
			catch(Exception ex)
			{
				ExceptionHandlers.HandleException(ex);
			}
		}

		private void Open()
		{
			System.Windows.Forms.OpenFileDialog openFileDlg = null;
			try
			{
				if( m_instrumentExplorer.IsModified )
				{
					DialogResult dlgResult = DisplayFileModifiedDialog();
					
					if (dlgResult == DialogResult.Cancel)
						return;
					else if (dlgResult == DialogResult.Yes)
						this.Save();
				}

				// The dialog is created only after the modified-store prompt, so a Cancel there
				// leaves openFileDlg null and the finally block skips disposal.
				openFileDlg = new OpenFileDialog();
				string format = ResMgr.GetString("OpenFileDlg_FilterText");
				// The filter pattern comes from resources and must accept three placeholders,
				// filled with the xml, bak and all-files pairs.
				openFileDlg.Filter = String.Format(format, "(*.xml)|*.xml", "(*.bak)|*.bak", "(*.*)|*.*");
				openFileDlg.Title = ResMgr.GetString("OpenFileDlg_Title");
				openFileDlg.DefaultExt = "xml";
				openFileDlg.Multiselect = false;

				if ((openFileDlg.ShowDialog(this) == DialogResult.OK) )
				{
					// Nothing is loaded if the user closes the file dialog without choosing a
					// file.
					m_instrumentExplorer.LoadConfigStore(openFileDlg.FileName);
				}
			}
			catch(IviConfigStoreException ex)
			{
				ExceptionHandlers.HandleIviConfigStoreException(ex);
			}
			catch(Exception ex)
			{
				ExceptionHandlers.HandleException(ex);
			}
			finally
			{
				if (openFileDlg != null)
				{
					openFileDlg.Dispose();
				}
			}
		}
		
		private void Save()
		{
			string storeLocation = m_instrumentExplorer.CurrentStoreLocation;
			// A store with no location, null or empty, cannot be saved in place, so the user is
			// asked for a file name instead.
			if ((storeLocation == null) || (storeLocation.Length == 0))
			{
				this.SaveAs();
				return;
			}

			try
			{
				m_instrumentExplorer.SaveConfigStore();
			}
			catch(IviConfigStoreException ex)
			{
				ExceptionHandlers.HandleIviConfigStoreException(ex);
			}
			catch(Exception ex)
			{
				ExceptionHandlers.HandleException(ex);
			}
		}

		private void SaveAs()
		{
			// The dialog is built outside the try, and the finally block always disposes it.
			System.Windows.Forms.SaveFileDialog saveFileDlg = new SaveFileDialog();
			string format = ResMgr.GetString("OpenFileDlg_FilterText");
			saveFileDlg.Filter = String.Format(format, "(*.xml)|*.xml", "(*.bak)|*.bak", "(*.*)|*.*");
			saveFileDlg.Title = ResMgr.GetString("SaveFileDlg_Title");
			saveFileDlg.DefaultExt = "xml";
			try
			{
				if (saveFileDlg.ShowDialog(this) == DialogResult.OK)
				{
					// Saving under a new name goes through the explorer, so later Save calls use
					// whatever CurrentStoreLocation it records.
					m_instrumentExplorer.SaveConfigStore(saveFileDlg.FileName);
				}
			}
			catch(IviConfigStoreException ex)
			{
				ExceptionHandlers.HandleIviConfigStoreException(ex);
			}
			catch(Exception ex)
			{
				ExceptionHandlers.HandleException(ex);
			}
			finally
			{
				saveFileDlg.Dispose();
			}
		}

		private void DiscoverInstruments()
		{
			try
			{
				// The progress control takes the title panel's position and width while both
				// details panels are hidden, so it occupies the same slot during discovery.
				m_taskPanel.SuspendLayout();
				System.Drawing.Point panelLocation = m_detailsTitlePanel.Location;
				int width = m_detailsTitlePanel.Width;
				m_detailsTitlePanel.Visible = false;
				m_detailsTextPanel.Visible = false;

				//create progress control
				m_progressControl = new ProgressControl();
				m_progressControl.Title = ResMgr.GetString("FindProgress_Title");
				m_progressControl.Location = panelLocation;
				m_progressControl.Size = new System.Drawing.Size(width, m_progressControl.Height);
				m_progressControl.Anchor = System.Windows.Forms.AnchorStyles.Left
					| System.Windows.Forms.AnchorStyles.Right
					| System.Windows.Forms.AnchorStyles.Top;
				m_taskPanel.Controls.Add( m_progressControl );
				m_taskPanel.ResumeLayout(true);
				// Update paints the new control right away rather than waiting for the message
				// loop.
				m_progressControl.Update();

				ConfigureUIForDiscoverInstruments (true);
				
				// Identification runs only when discovery returns true, and the progress title
				// changes first so the user sees which phase is running.
				if( m_instrumentExplorer.DiscoverInstruments() )
				{
					m_progressControl.Title = ResMgr.GetString("IdentifyProgress_Title");
					m_instrumentExplorer.IdentifyDetectedInstruments(this);
				}
				// The selected node's details are refreshed afterwards, since discovery may have
				// changed them.
				RefreshDetailsPane(m_instrumentExplorer.TreeView.SelectedNode);
			}
			catch (TMFramework.InstrumentIO.VisaNewerVersionRequiredException ex)
			{
				// Only the two VISA exceptions are handled here, shown as a warning after two line
				// breaks; any other exception leaves this method after the finally block runs.
				string message = ex.Message + "\n\n";
				message += ResMgr.GetString("AgilentVisaNewerVersionRequired");

				MessageBox.Show(
					this,
					message,
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
			catch (TMFramework.InstrumentIO.VisaNotInstalledException ex)
			{
				string message = ex.Message + "\n\n";
				message += ResMgr.GetString("AgilentVisaNotInstalledError");

				MessageBox.Show(
					this,
					message,
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
			finally
			{
				// Cleanup runs on every path, so the commands are re-enabled and the details
				// panels return even after an exception.
				this.ConfigureUIForDiscoverInstruments (false);
				
				System.Drawing.Point panelLocation = m_detailsTitlePanel.Location;
				int width = m_detailsTitlePanel.Width;
				m_taskPanel.SuspendLayout();
				if (m_progressControl != null)
				{
					// The panels return to the progress control's final position and width, which
					// can differ from the starting ones because it was anchored left, right and
					// top and may have been stretched meanwhile.
					panelLocation = m_progressControl.Location;
					width = m_progressControl.Width;
					m_taskPanel.Controls.Remove(m_progressControl);
					m_progressControl.Dispose();
					m_progressControl = null;
				}

				m_detailsTitlePanel.Location = panelLocation;
				m_detailsTitlePanel.Size = new System.Drawing.Size(width, m_detailsTitlePanel.Height);
				// The text panel is placed directly below the title panel, for example at Y = 40
				// when the title panel sits at Y = 10 and is 30 high.
				m_detailsTextPanel.Location = new System.Drawing.Point(
					panelLocation.X,
					panelLocation.Y + m_detailsTitlePanel.Height);
				m_detailsTextPanel.Size = new System.Drawing.Size(width, m_detailsTextPanel.Height);
				m_detailsTitlePanel.Visible = true;
				m_detailsTextPanel.Visible = true;
				m_taskPanel.ResumeLayout(true);
			}
		}

		private void ConfigureUIForDiscoverInstruments(bool starting)
		{
			m_openToolBarButton.Enabled = !starting;
			m_saveToolBarButton.Enabled = !starting;
			m_findToolBarButton.Enabled = !starting;
			m_optionsToolBarButton.Enabled = !starting;
			m_addInstrumentToolBarButton.Enabled = !starting;

			// Every item one level below each top menu is toggled, including Exit and the Help
			// items.
			foreach(MenuItem topMenuItem in m_mainMenu.MenuItems)
			{
				foreach(MenuItem subMenuItem in topMenuItem.MenuItems)
				{
					subMenuItem.Enabled = !starting;
				}
			}
			// This must follow the loop, which has just set Cancel Find to the same state as
			// everything else; it is the one item enabled only while discovery runs.
			m_toolsCancelFindMenuItem.Enabled = starting;
			m_cancelFindToolBarButton.Enabled = starting;

			// Update repaints the toolbar immediately, so the changed button states show before
			// the long call that follows.
			m_toolBar.Update();
		}

		private void RefreshDetailsPane(System.Windows.Forms.TreeNode node)
		{
			// With no node selected, the pane keeps its previous contents.
			if (node == null)
				return;

			// The order of the type checks matters: a node without a parent gets the root title
			// only if it is none of the three typed nodes.
			if (node is InterfaceTreeNode)
			{
				m_detailsTitleLabel.Text = ResMgr.GetString("Details_Interface");
			}
			else if (node is HardwareAssetTreeNode)
			{
				m_detailsTitleLabel.Text = ResMgr.GetString("Details_Instrument");
			}
			else if (node is LogicalNameTreeNode)
			{
				LogicalNameTreeNode lNode = (LogicalNameTreeNode) node;
				SessionDriverType driverType =
					ConfigStoreUtils.SessionDriverTypeOf(lNode.IviLogicalName);
				// Logical names that use a DirectIO session get their own title; every other
				// driver type shares the driver title.
				if (driverType == SessionDriverType.DirectIO)
					m_detailsTitleLabel.Text = ResMgr.GetString("Details_LogicalName_DirectIO");
				else
					m_detailsTitleLabel.Text = ResMgr.GetString("Details_LogicalName_Driver");
			}
			else if (node.Parent == null)
			{
				m_detailsTitleLabel.Text = ResMgr.GetString ("Details_ConfigServerRoot");
			}
			else
			{
				m_detailsTitleLabel.Text = ResMgr.GetString("Details");
			}
			
			System.Collections.Specialized.NameValueCollection detailsShownInPane = m_instrumentExplorer.GetTreeNodeDetails(node);
			this.UpdateNodeDetails(detailsShownInPane);
		}

		private void UpdateNodeDetails(System.Collections.Specialized.NameValueCollection details)
		{
			// A null collection leaves the previous text and height in place.
			if (details == null)
				return;

			System.Collections.ArrayList lines = new System.Collections.ArrayList(10);
			for(int i = 0; i < details.Count; i++)
			{
				// Each entry becomes one line of the form key, colon, value, in the collection's
				// own order.
				string detail = String.Format("{0}: {1}", details.GetKey(i), details[i]);
				lines.Add(detail);
			}
			m_detailsTextBox.Lines = (string[]) lines.ToArray(typeof(string));

			// EM_GETLINECOUNT returns the number of display lines, which counts wrapped lines and
			// returns 1 for an empty control.
			uint EM_GETLINECOUNT = 0xba;
            IntPtr result = SendMessage(m_detailsTextBox.Handle, EM_GETLINECOUNT,
                System.UIntPtr.Zero, System.IntPtr.Zero);

			int linecount = result.ToInt32 ();
            // The larger of the wrapped-line count and the entry count is used. With 3 entries
            // wrapping to 5 lines, Font.Height 13 gives 65 pixels; with no entries, the floor of 2
            // lines gives 26.
            linecount = Math.Max (linecount, lines.Count);
			int requiredHeight = Math.Max (2, linecount)*m_detailsTextBox.Font.Height;
			// The panel and the box are given the same height so the whole text shows without the
			// panel clipping it.
			m_detailsTextPanel.Height = requiredHeight;
			m_detailsTextBox.Height = requiredHeight;
			return;

		}

		private void LaunchInteractiveIO(System.Windows.Forms.TreeNode m_treeNode)
		{
			HardwareAssetTreeNode node = m_treeNode as HardwareAssetTreeNode;
			// Only hardware-asset nodes that have an asset object can be opened; anything else
			// returns without a message.
			if (node == null) return;

			if (node.IviHardwareAsset == null) return;

			try
			{
				// The asset's I/O resource descriptor is passed as the command-line argument to
				// InteractiveIO.exe.
				System.Diagnostics.Process.Start(
					System.IO.Path.Combine(m_assemblyPath, "InteractiveIO.exe"),
					node.IviHardwareAsset.IOResourceDescriptor);
			}
			catch (Exception ex)
			{
				// A failed launch opens the error-report dialog but, unlike HandleException, does
				// not exit the application.
				ErrorReporter error = new ErrorReporter("Toolkit:TMToolkit_ErrorReport@support.example", this.Text, ex);
				ErrorReporterForm errorDialog = new ErrorReporterForm(error); 
				errorDialog.ShowDialog();
			}
		}
		private void LaunchInstrumentSessionWizard(System.Windows.Forms.TreeNode m_treeNode)
		{
			Ivi.ConfigServer.Interop.IviHardwareAsset iviHardwareAsset = null;
			Ivi.ConfigServer.Interop.IviLogicalName iviLogicalName = null;
				
			//if the asset has interchangeability information then we know the identity
			//of the instrument and effectively what driver is present.  In this 
			//case we will pass the driver name and programatic identifier to 
			//the NewDriverSessionWizard so that it does not prompt
			//the user for the model name/model name substring of the instrument.
			bool createdNewStore = false;
			// This stays null when the explorer shows the master store itself, telling the wizard
			// no alternate store is in use.
			string alternateMasterStoreLocation = null;
			string instrumentIdentification = String.Empty;
			
			if (m_treeNode is Agilent.TMFramework.InstrumentIO.Configuration.HardwareAssetTreeNode)
			{	
				Agilent.TMFramework.InstrumentIO.Configuration.HardwareAssetTreeNode node = 
					(Agilent.TMFramework.InstrumentIO.Configuration.HardwareAssetTreeNode) m_treeNode;

				iviHardwareAsset = node.IviHardwareAsset;
				// Identification is fetched only for hardware assets; for logical names, and for
				// any other node, it stays an empty string.
				instrumentIdentification = m_instrumentExplorer.GetInstrumentIdentification(node);
			}
			else if (m_treeNode is Agilent.TMFramework.InstrumentIO.Configuration.LogicalNameTreeNode)
			{	
				Agilent.TMFramework.InstrumentIO.Configuration.LogicalNameTreeNode node = 
					(Agilent.TMFramework.InstrumentIO.Configuration.LogicalNameTreeNode) m_treeNode;

				iviLogicalName = node.IviLogicalName;
			}
			
			string masterStoreLocation = string.Empty; 

			try
			{
				// If reading the master store location throws, the error is shown and the wizard
				// never starts.
				masterStoreLocation = m_instrumentExplorer.MasterStoreLocation;
			}
			catch(IviConfigStoreException ex)
			{
				ExceptionHandlers.HandleIviConfigStoreException(ex);
				return;			
			}

			string currentStoreLocation = m_instrumentExplorer.CurrentStoreLocation;
			// The comparison ignores case, so paths that differ only in letter case count as the
			// master store.
			if (String.Compare(masterStoreLocation, currentStoreLocation, true) != 0)
			{
				alternateMasterStoreLocation = currentStoreLocation;
			}

			// The wizard reads these nine slots by position and may write back into them: slot 3
			// can return a new logical name, and slot 5 reports whether it created a new store.
			object[] contextParams = new object[9];
					
			contextParams[0]=this.m_instrumentExplorer.ConfigStore;
			contextParams[1]=alternateMasterStoreLocation;
			contextParams[2]=iviHardwareAsset;
			contextParams[3]=iviLogicalName;
			contextParams[4]=instrumentIdentification;
			contextParams[5]=createdNewStore;
			contextParams[6]=null;
			contextParams[7]=null;
			contextParams[8]=null;

			try
			{
				Agilent.TMToolkit.VSWizards.NewDriverSessionWizard newDriverSessionWizard
					= new NewDriverSessionWizard();

				// The result starts as failure, so if the wizard leaves it unchanged, nothing is
				// added to the tree or saved.
				EnvDTE.wizardResult result = EnvDTE.wizardResult.wizardResultFailure;

				object[] objP = new object[0];
				newDriverSessionWizard.Execute(null, 0, ref contextParams, ref objP,ref result); 
	
				if (result == EnvDTE.wizardResult.wizardResultSuccess)
				{
					if (m_treeNode is Agilent.TMFramework.InstrumentIO.Configuration.HardwareAssetTreeNode)
					{
						// A new logical name is added to the tree only when the wizard started
						// from a hardware asset; when it started from a logical-name node, the
						// tree is not updated here.
						iviLogicalName = contextParams[3] as Ivi.ConfigServer.Interop.IviLogicalName;

						if (iviLogicalName != null)
						{
							m_instrumentExplorer.AddIviLogicalNameToUI(iviLogicalName);
						}
					}

					createdNewStore = (bool)contextParams[5];
					// When the wizard reports a new store, it is saved right away through Save,
					// which may fall back to SaveAs.
					if (createdNewStore == true)
						Save();
				}

			}
			catch(Exception ex)
			{
				ErrorReporter error = new ErrorReporter("Toolkit:TMToolkit_ErrorReport@support.example", this.Text, ex);
				ErrorReporterForm errorDialog = new ErrorReporterForm(error); 
				errorDialog.ShowDialog();
			}
		}

		private void DisplayOptionsDialog()
		{
			OptionsDialog optionsForm = null;
			try
			{
				// The dialog receives the shared options object itself, and any exception reaches
				// the caller after the dialog is disposed.
				optionsForm = new OptionsDialog(m_options);
				optionsForm.ShowDialog(this);
			}
			finally
			{
				if (optionsForm != null)
				{
					optionsForm.Dispose();
				}
			}
		}

		private DialogResult DisplayFileModifiedDialog()
		{
			string message = ResMgr.GetString("SaveModifiedConfiguration");
			string caption = ResMgr.GetString("ProductName");

			DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(
				this,
				message,
				caption,
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question);

			return dlgResult;
		}

		#endregion

		#region Exception Handlers
		internal class ExceptionHandlers
		{
			/// <summary>
			/// Both fields are static and shared by every caller: Main sets the product name and
			/// the MainForm constructor sets the owner window.
			/// </summary>
			private static string	s_productName = string.Empty;
			private static System.Windows.Forms.IWin32Window s_ownerWindow = null;

			public static string ProductName
			{
				get
				{
					return s_productName;
				}
				set
				{
					// A null value is stored as an empty string, so message boxes and reports
					// never get a null title.
					s_productName = (value != null ? value : string.Empty);
				}
			}

			public static System.Windows.Forms.IWin32Window OwnerWindow
			{
				get
				{
					return s_ownerWindow;
				}
				set
				{
					s_ownerWindow = value;
				}
			}

			public static void AppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
			{
				//ThreadAbortExceptions can occur naturally.
				if ((!e.IsTerminating) && (e.ExceptionObject is System.Threading.ThreadAbortException) )
					return;

				HandleException((Exception) e.ExceptionObject);
			}

			public static void ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
			{
				HandleException(e.Exception);
			}

			public static void HandleException(Exception ex)
			{
				// Every call ends the application once the error-report dialog closes, whichever
				// handler or catch block called it.
				ErrorReporter error = new ErrorReporter("Toolkit:TMToolkit_ErrorReport@support.example", s_productName, ex);
				ErrorReporterForm errorDialog = new ErrorReporterForm(error); 
				errorDialog.ShowDialog();
				System.Windows.Forms.Application.Exit();
			}

			public static void HandleIviConfigStoreException(IviConfigStoreException ex)
			{
				string message = ex.Message;				

				// Without an owner window the box has no parent; in both cases the message is a
				// warning and the application keeps running.
				if (s_ownerWindow != null)
				{
					System.Windows.Forms.MessageBox.Show(
						s_ownerWindow,
						message,
						s_productName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(
						message,
						s_productName,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Warning);
				}
			}
		}
		#endregion
	}
}
