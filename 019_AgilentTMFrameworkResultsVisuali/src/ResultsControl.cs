namespace Agilent.TMFramework.ResultsVisualization
{
    using System;
    using System.IO;
    using System.Data;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Threading;
    using System.Drawing.Printing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The ResultsControl class is an user control that consumes results
    /// and performs some sort of activity based on results.
    /// </summary>
    /// <remarks>
    /// It is objects of the ResultsControl class that are listed in the
    /// available graph choices.  This class can also be used as a base for
    /// all other graph objects.
    /// </remarks>
    public class ResultsControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// private variables
        /// </summary>
        private const int c_useColumn = 0;

        private string m_caption;
        private string m_description;
        private ResultsTableViewer m_tableViewer;
        private ResultsControlViewer m_controlHost;
        private ResultsControlTableDialog m_tableDialog;
        private System.EventHandler m_tableCleared;
        private System.EventHandler m_useColumnValueChanged;
        private bool m_suspended;
        private bool m_idle;
        private bool m_canCut, m_canCopy, m_canPaste, m_canDelete, m_canPrint;
        private bool m_canSave;
        private bool m_canDialogProperties;
        private bool m_disposed;
        private System.Threading.ThreadPriority m_priority;
        private int m_updateVersion;
        private System.Threading.Thread m_updateThread;
        private int m_lastProcessedRow;

        private System.Windows.Forms.MenuItem m_graphsMenuItem;
        private System.Windows.Forms.MenuItem m_graphsSeparatorMenuItem;
        private System.Windows.Forms.ContextMenu m_contextMenu;
        private System.Windows.Forms.MenuItem m_pageSetupMenuItem;
        private System.Windows.Forms.MenuItem m_printPreviewMenuItem;
        private System.Windows.Forms.MenuItem m_printMenuItem;
        private System.Windows.Forms.MenuItem m_saveMenuItem;
        private System.Windows.Forms.MenuItem m_copyMenuItem;
        private System.Windows.Forms.MenuItem m_viewTableMenuItem;
        private System.Windows.Forms.MenuItem m_suspendMenuItem;
        private System.Windows.Forms.MenuItem m_propertiesMenuItem;
        private System.Windows.Forms.MenuItem m_optionsSeparatorMenuItem;
        private System.Windows.Forms.MenuItem m_optionsMenuItem;
        private System.Windows.Forms.PrintDialog           m_printDialog;              // Printing dialog used while Printing
        private System.Windows.Forms.PrintPreviewDialog    m_printPreviewDialog;       // Printing dialog used while Print Preview
        private System.Windows.Forms.PageSetupDialog       m_pageSetupDialog;          // Printing dialog used while Printing
        private System.Drawing.Printing.PrintDocument m_privatePrintDocument;          // initially default to contorl specific printing
        private System.Drawing.Printing.PrintDocument m_currentPrintDocument;          // used by all dialogs == privatePrintDocment OR some global print document

        private System.Windows.Forms.Timer m_bitbltTimer;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Constructor for ResultsControl if there is no argument
        /// </summary>
        protected ResultsControl()
        {
            // Set membership data
            m_controlHost = null;
            m_tableViewer = null;
            m_tableDialog = null;

            m_description = "This control presents results data to the user in grapical form";
            m_caption = this.GetType().Name;

            // Controls start suspended, and OnLoad lifts this at run time, so no worker runs
            // before the control is loaded.
            m_suspended = true;			    // default to suspended
            m_idle = true;			        // started out idle
            m_canCut = false;               // default to false
            m_canCopy = true;               // default to true
            m_canPaste = false;             // default to false
            m_canDelete = false;            // default to false
            m_canPrint = true;              // default to true
            m_canSave = true;               // default to true
            m_canDialogProperties = false;  // must explicitly set to true

            // Workers compare against this number. Any increment, done by Clear, abandons work
            // queued under older values.
            m_updateVersion = 0;						// monotonically increment this number to cause thread to abandon update
            m_updateThread = null;						// no thread yet
            m_priority = ThreadPriority.BelowNormal;	// start with a low priority
            m_disposed = false;

            // -1 means no row processed yet, so the first row handed out is row 0.
            m_lastProcessedRow = -1;

            // Setup table viewer to subcribe to results table viewer event calls
            m_tableCleared = null;
            m_useColumnValueChanged = null;

            // Windows Form Designer generated code
            InitializeComponent();

            m_graphsMenuItem          = null;
            m_graphsSeparatorMenuItem = null;

            m_copyMenuItem      = new System.Windows.Forms.MenuItem(ResMgr.ContextMenuCopyTitle,            new System.EventHandler(this.CopyMenuItem_Clicked));
            m_contextMenu.MenuItems.Add(m_copyMenuItem);
            m_contextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
            m_pageSetupMenuItem     = new System.Windows.Forms.MenuItem(ResMgr.ContextMenuPageSetupTitle,       new System.EventHandler(this.PageSetupMenuItem_Clicked));
            m_contextMenu.MenuItems.Add(m_pageSetupMenuItem);
            m_printPreviewMenuItem  = new System.Windows.Forms.MenuItem(ResMgr.ContextMenuPrintPreviewTitle,    new System.EventHandler(this.PrintPreviewMenuItem_Clicked));
            m_contextMenu.MenuItems.Add(m_printPreviewMenuItem);
            m_printMenuItem         = new System.Windows.Forms.MenuItem(ResMgr.ContextMenuPrintTitle,           new System.EventHandler(this.PrintMenuItem_Clicked));
            m_contextMenu.MenuItems.Add(m_printMenuItem);
            m_saveMenuItem          = new System.Windows.Forms.MenuItem(ResMgr.ContextMenuSaveTitle,            new System.EventHandler(this.SaveMenuItem_Clicked));
            m_contextMenu.MenuItems.Add(m_saveMenuItem);
            m_contextMenu.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));
            m_suspendMenuItem       = new System.Windows.Forms.MenuItem(ResMgr.ContextMenuSuspendedTitle,       new System.EventHandler(this.SuspendMenuItem_Clicked));
            m_contextMenu.MenuItems.Add(m_suspendMenuItem);
            m_viewTableMenuItem     = new System.Windows.Forms.MenuItem(ResMgr.ContextMenuViewTableTitle,       new System.EventHandler(this.ViewTableMenuItem_Clicked));
            m_contextMenu.MenuItems.Add(m_viewTableMenuItem);
            m_propertiesMenuItem    = new System.Windows.Forms.MenuItem(ResMgr.ContextMenuPropertiesTitle,      new System.EventHandler(this.PropertiesMenuItem_Clicked));
            m_contextMenu.MenuItems.Add(m_propertiesMenuItem);

            // start up empty of these menu items as well, waiting for them to be initialized by our main control host
            m_optionsSeparatorMenuItem = null;
            m_optionsMenuItem = null;

            // Printing starts on the private document. SetPrintDocument may switch to a shared
            // one, moving the print event handlers with it.
            m_currentPrintDocument = m_privatePrintDocument; // default to this control specific printdocument, but may be changed at any time to be shared since printing build from bitmap images does take memory.

            m_memoryImage = null;
        }

        /// <summary>
        /// Base class for ResultsControl.
        /// </summary>
        /// <param name="disposing">Standard parameter.  True indicates we are disposing the handle, false if by the GC</param>
        protected override void Dispose(bool disposing)
        {
            // if we are being disposed more than once, ignore calls after first disposal
            if (m_disposed)
                return;

            // make sure nothing else calls us after we begin to start disposing of things that would cause NullReferenceExceptions
            m_disposed = true;

            ///////////////////////
            // Manual disposal : //
            ///////////////////////

            // If being deliberately (by developer) Dispose()'d proceed to clean up other items in the
            // control which hold reference to other objects or are component objects.
            if (disposing)
            {
                // shutdown the table viewer if any
                if (m_tableDialog != null)
                {
                    // Close(true) is the same call used elsewhere to shut the private dialog for
                    // good when the control is torn down or its viewer replaced.
                    m_tableDialog.Close(true);
                    m_tableDialog = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            /////////////////////////
            // Automatic disposal: //
            /////////////////////////

            // Let the base class handle any automatic disposal / deallocation
            base.Dispose(disposing);

            // clean up any other managed items
            // The important thing is that autocleanup does not occur for deliberate dispose calls
            // If it is done in the previous IF it will not occur.  If this is done after the BASE
            // Perform a safety clean up loop, to make sure finalization, GC, and threading do not overlap
            try
            {
                // Worker shutdown runs after base.Dispose and outside the disposing branch, so it
                // happens on both explicit disposal and finalization.
                if(m_updateThread != null && m_updateThread.IsAlive)
                {
                    m_updateThread.Interrupt();

                    // wait up to 0.5 seconds for thread to die
                    for(int i=1;i<20;i++)
                    {
                        System.Threading.Thread.Sleep(25);
                        if (!m_updateThread.IsAlive)
                            break;
                    }

                    // abort if thread refused to die
                    if(m_updateThread.IsAlive)
                    {
                        m_updateThread.Abort();
                    }

                    // don't let multiple dispose calls lead to multiple instances
                    // of same thread dying
                    m_updateThread = null;
                }
            }
            // catch any exceptions, such as ThreadAbortException for this thread (as in the case where ResultsControl is the running thread), interrupting thread state, or accessing aborted thread
            catch {} // ignore exceptions

            // Dispose of our own managed, database, or unmanged resources
            m_caption        = null;
            m_description    = null;
            // -1 never equals a version captured by a worker (versions start at 0 and only
            // increase), so any in-flight Invoke'd helper drops its work.
            m_updateVersion  = -1;          // just to be safe and blank out these variables a bit
        }

        // Required by the designer
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsControl));

            this.m_contextMenu = new System.Windows.Forms.ContextMenu();
            this.m_printDialog = new System.Windows.Forms.PrintDialog();
            this.m_privatePrintDocument = new System.Drawing.Printing.PrintDocument();
            this.m_printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.m_pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            this.m_bitbltTimer = new System.Windows.Forms.Timer(this.components);

            //
            // m_contextMenu
            //
            this.m_contextMenu.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_contextMenu.Popup += new System.EventHandler( this.ContextMenu_Popup );

            //
            // m_printDialog
            //
            this.m_printDialog.Document = this.m_privatePrintDocument;

            //
            // m_printDocument
            //
            this.m_privatePrintDocument.BeginPrint += new PrintEventHandler(BeginPrintEventHandler);
            this.m_privatePrintDocument.EndPrint += new PrintEventHandler(EndPrintEventHandler);
            this.m_privatePrintDocument.PrintPage += new PrintPageEventHandler(PrintPageEventHandler);

            //
            // m_printPreviewDialog
            //
            this.m_printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.m_printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.m_printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.m_printPreviewDialog.Document = this.m_privatePrintDocument;
            this.m_printPreviewDialog.Enabled = true;
            this.m_printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("m_printPreviewDialog.Icon")));
            this.m_printPreviewDialog.Location = new System.Drawing.Point(269, 17);
            this.m_printPreviewDialog.MinimumSize = new System.Drawing.Size(375, 250);
            this.m_printPreviewDialog.Name = "m_printPreviewDialog";
            this.m_printPreviewDialog.TransparencyKey = System.Drawing.Color.Empty;
            this.m_printPreviewDialog.Visible = false;

            //
            // m_pageSetupDialog
            //
            this.m_pageSetupDialog.Document = this.m_privatePrintDocument;

            //
            // m_bitbltTimer
            //
            this.m_bitbltTimer.Interval = 10;
            this.m_bitbltTimer.Tick += new EventHandler(m_bitbltTimer_Tick);

            //
            // ResultsControl
            //
            this.ContextMenu = this.m_contextMenu;
            this.Name = "ResultsControl";
            this.Size = new System.Drawing.Size(352, 240);
        }

        /// <summary>
        /// Indicates some descriptive information about what is shown in the results graph or report.
        /// </summary>
        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue("User Results Aware Control")]
        [Description("Indicates the short name used to describe the kind for report or graph.")]
        public virtual string Caption
        {
            get
            {
                return m_caption;
            }

            set
            {
                if (m_disposed)
                    return;

                // Null is rejected, but an empty string is accepted. After disposal the setter
                // silently ignores the value.
                if (value == null)
                    throw new System.ArgumentNullException("Caption", ResMgr.ArgumentStringCannotBeNull("Caption"));

                m_caption = value;
            }
        }

        /// <summary>
        /// Indicates some descriptive information about the results graph or report and what it is used for
        /// </summary>
        [Browsable(true),
        Category("Appearance"),
        Description("Indicates the brief description used to describe the purpose of the report or graph."),
        DefaultValue("Results aware control presents results in a graphical nature")]
        public virtual string Description
        {
            get
            {
                return m_description;
            }

            set
            {
                if (m_disposed)
                    return;

                if (value == null)
                    throw new System.ArgumentNullException("Description", ResMgr.ArgumentStringCannotBeNull("Description"));

                m_description = value;
            }
        }

        /// <summary>
        /// Determines the Thread Priority of the Result Table.
        /// </summary>
        [Browsable(true),
        Category("Behavior"),
        Description("Specifies the priority used to update the graph or report"),
        DefaultValue(ThreadPriority.BelowNormal)]
        public virtual ThreadPriority Priority
        {
            get
            {
                return m_priority;
            }

            set
            {
                if (m_disposed)
                    return;

                // Setting the field does not raise PriorityChanged and does not alter a running
                // thread.
                m_priority = value;
            }
        }

        /// <summary>
        /// Occurs when the background priority of the graph or report changes.
        /// </summary>
        [Browsable(true),
        Category("Property Changed"),
        Description("Occurs when the background priority property on the graph or report changes.")]
        public event System.EventHandler PriorityChanged;

        /// <summary>
        /// Indicates that the background priority property on the graph or report changes.
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnPriorityChanged(EventArgs e)
        {
            if (PriorityChanged != null)
            {
                PriorityChanged(this, e);
            }
        }

        /// <summary>
        /// Indicates the TableViewer to use for the
        /// </summary>
        [Category("Behavior"),
        DefaultValue(null),
        Description("Specifies a ResultsTableViewer control to bind to for displaying results."),
        Browsable(true)]
        public ResultsTableViewer ResultsTableViewer
        {
            // Get references to resultsTableViewer dynamically for Propertygrids and Properties
            // Browser to get a !useful! string representation of properties, subproperties
            get
            {
                // If there is no results table viewer set, setup our own
                // private table and wire it up to this control.
                if (m_tableViewer == null)
                {
                    // Reading the getter with no viewer assigned builds a hidden private table
                    // dialog and subscribes to it. Even a designer or property-grid read has this
                    // side effect.
                    SetupPrivateTableViewer();
                    m_tableCleared           = new System.EventHandler(Table_Cleared);
                    m_useColumnValueChanged  = new System.EventHandler(Table_UseColumnValueChanged);
                    m_tableViewer.TableCleared          += m_tableCleared;
                    m_tableViewer.UseColumnValueChanged += m_useColumnValueChanged;
                    // This is raised from inside a getter, so ResultsTableViewerChanged handlers
                    // must not read ResultsTableViewer expecting a different result.
                    OnResultsTableViewerChanged(new EventArgs());

                }

                // Return the table viewer we use
                return m_tableViewer;
            }

            set
            {
                if (m_disposed)
                    return;

                // return immediately if nothing changes
                if (m_tableViewer == value)
                    return;

                // make a copy and set it to true
                bool savedSuspended = UpdatesAreSuspended;	// get old setting, don't want control starting up if it was suspended before this call
                UpdatesAreSuspended = true;

                // destroy any references to an old table viewer (if present)
                if (m_tableViewer != null)
                {
                    if (m_tableCleared != null)
                    {
                        m_tableViewer.TableCleared -= m_tableCleared;
                    }
                    m_tableCleared = null;

                    if (m_useColumnValueChanged != null)
                    {
                        m_tableViewer.UseColumnValueChanged -= m_useColumnValueChanged;
                    }
                    m_useColumnValueChanged = null;

                    // Clearing resets the version and row position so the new table is graphed
                    // from row 0.
                    Clear();
                }

                // store new table
                m_tableViewer = value;
                // Any private dialog is closed once an external viewer is assigned.
                // IsResultsViewerExternal then reports true, and the view-table menu item
                // disappears.
                if (m_tableDialog != null)
                {
                    m_tableDialog.Close(true);
                    m_tableDialog = null;
                }

                // setup new table if present
                if (m_tableViewer != null)
                {
                    m_tableCleared = new System.EventHandler(Table_Cleared);
                    m_tableViewer.TableCleared += m_tableCleared;
                    m_useColumnValueChanged = new System.EventHandler(Table_UseColumnValueChanged);
                    m_tableViewer.UseColumnValueChanged += m_useColumnValueChanged;
                }

                // okay, finished processing this event
                OnResultsTableViewerChanged(new EventArgs());

                // restore graphing option, respect user setting independant of table change
                UpdatesAreSuspended = savedSuspended;
            }
        }

        private void Table_Cleared(object sender, System.EventArgs e)
        {
            // A cleared table resets the graph. Clear tolerates being called twice, as when both
            // the table event and a direct call fire.
            Clear();
        }
        private void Table_UseColumnValueChanged(object sender, System.EventArgs e)
        {
            OnUseColumnValueChanged(e);
        }
        /// <summary>
        /// Occurs when the 'Use' column value changes
        /// on one or more rows in the results table
        /// </summary>
        [Browsable(true),
        Category("Action"),
        Description("Occurs each time the 'Use' column value changes on one or more rows in the results table. Default action is to clear the graph.")]
        public event System.EventHandler UseColumnValueChanged;
        /// <summary>
        /// Indicates that the 'Use' column value changes
        /// on one or more rows in the results table.
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected void OnUseColumnValueChanged(EventArgs e)
        {
            // A change to any row's Use flag redraws from scratch, since rows already drawn may
            // now be excluded or included.
            Clear();
            if (UseColumnValueChanged != null)
            {
                UseColumnValueChanged(this, e);
            }
        }

        /// <summary>
        /// Just in case someone destroys our table viewer, we should
        /// regenerate a table to be complete safe.
        /// </summary>
        private void SetupPrivateTableViewer()
        {
            if (m_tableDialog != null)
            {
                m_tableDialog.Close(true);
            }

            m_tableDialog = new ResultsControlTableDialog();
            m_tableViewer = m_tableDialog.ResultsTableViewer;

            m_tableDialog.ShowInTaskbar = false;
            System.Drawing.Size tmpSize = m_tableDialog.Size;
            m_tableDialog.Size = new System.Drawing.Size(0, 0);
            m_tableDialog.Show();
            m_tableDialog.Hide();

            // Hide at this point so that the user never sees it, it is for internal purposes only
            m_tableDialog.Size = tmpSize;
            m_tableDialog.ShowInTaskbar = true;
        }

        /// <summary>
        /// Indicate if we are using a private results table viewer
        /// or an external one being managed by another party
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsResultsViewerExternal
        {
            get
            {
                // External means there is no private dialog. This is also true before the getter
                // has ever created the private one.
                return (m_tableDialog == null);
            }
        }

        /// <summary>
        /// Occurs when the result table viewer is changed for the control.
        /// </summary>
        [Browsable(true),
        Category("Property Changed"),
        Description("Occurs when the result table viewer is changed for the control.")]
        public event System.EventHandler ResultsTableViewerChanged;
        /// <summary>
        /// Indicates that the result table viewer is changed for the control.
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnResultsTableViewerChanged(EventArgs e)
        {
            if (ResultsTableViewerChanged != null)
            {
                ResultsTableViewerChanged(this, e);
            }
        }

        /// <summary>
        /// Gets a a reference to the data table inside of the ResultsTableViewer the control is using
        /// </summary>
        /// <remarks>
        /// Derived classes can obtain dynamic updates (assuming table is not null) by running their update
        /// loop against the live table as it refreshes itself or by resubscribing to the RowChanged event
        /// whenever the table has changed.  Each time updating must be restarted, it is easiest to use the
        /// OnTableCleared method.  These methods ensure that both table can be empty or contain data at
        /// creation time or at any time after creation.  The ResultsTableViewer property setter will also
        /// call the OnTableCleared method, so changing the control's table refernece during its lifetime
        /// is here also alloted for by the class architecture.
        /// </remarks>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected DataTable DataTable
        {
            get
            {
                // Going through the property creates a private viewer on first use, so this
                // returns null only if the viewer has no table.
                ResultsTableViewer rtv = ResultsTableViewer;
                if (rtv == null)
                    return null;
                else
                    return rtv.DataTable;
            }
        }

        /// <summary>
        /// Gets and sets the host control where ResultsControls live (may be null)
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal ResultsControlViewer Host
        {
            get
            {
                return m_controlHost;
            }

            set
            {
                // update host
                m_controlHost = value;

                //
                // If being placed in a host control, add a new section to this controls
                // context menu based on the host's abilities.  Otherwise remove those memnu items.
                //

                // make changes based on new value of m_controlHost
                if (m_controlHost == null)
                {
                    // Graph menu item
                    if (m_graphsMenuItem != null)
                    {
                        m_contextMenu.MenuItems.Remove(m_graphsSeparatorMenuItem);
                        m_contextMenu.MenuItems.Remove(m_graphsMenuItem);
                        m_graphsSeparatorMenuItem = null;
                        m_graphsMenuItem = null;
                    }

                    // Options menu item
                    if (m_optionsMenuItem != null)
                    {
                        m_contextMenu.MenuItems.Remove(m_optionsSeparatorMenuItem);
                        m_contextMenu.MenuItems.Remove(m_optionsMenuItem);
                        m_optionsSeparatorMenuItem = null;
                        m_optionsMenuItem = null;
                        return;
                    }
                }
                else
                {
                    // Setup graph related contect menus - now ALWAYS PUT BEFORE the rest of the menu items, to make more dynamic

                    System.Windows.Forms.MenuItem[] curContent;
                    int count=0;

                    // Graph menu item
                    if (m_graphsMenuItem == null)
                    {
                        // copy old order, in case graphs settings inserts graph before us, thus messing up following inserts
                        curContent = new System.Windows.Forms.MenuItem[m_contextMenu.MenuItems.Count];
                        foreach (MenuItem mi in m_contextMenu.MenuItems)
                        {
                            curContent[count] = mi;
                            count++;
                        }

                        m_contextMenu.MenuItems.Clear();

                        m_graphsMenuItem          = new System.Windows.Forms.MenuItem(ResMgr.ContextMenuSelectGraphTitle,     new System.EventHandler(this.GraphsMenuItem_Clicked));
                        m_contextMenu.MenuItems.Add(m_graphsMenuItem);
                        m_graphsSeparatorMenuItem = new System.Windows.Forms.MenuItem("-");
                        m_contextMenu.MenuItems.Add(m_graphsSeparatorMenuItem);

                        // readd previous content, after inserts completed, finally stuffing directly into linked list properly (without the sync issues)
                        m_contextMenu.MenuItems.AddRange(curContent);
                    }

                    // Options menu item
                    if (m_optionsMenuItem == null)
                    {
                        // The options entry and its separator always go at the end of the menu.
                        m_optionsSeparatorMenuItem = new System.Windows.Forms.MenuItem("-");
                        m_contextMenu.MenuItems.Add(m_optionsSeparatorMenuItem);
                        m_optionsMenuItem = new System.Windows.Forms.MenuItem(ResMgr.ContextMenuOptionsTitle,              new System.EventHandler(this.OptionsMenuItem_Clicked));
                        m_contextMenu.MenuItems.Add(m_optionsMenuItem);
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether the control is still updating or if all
        /// the results in the viewer is completely graphed.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Idle
        {
            get
            {
                return m_idle;
            }
        }

        /// <summary>
        /// Indicates whether the graph or report should be updated dynamically as results
        /// are added to the results table.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UpdatesAreSuspended
        {
            get
            {
                return m_suspended;
            }

            set
            {
                if (m_disposed)
                    return;

                // return immediately if nothing changes
                if (m_suspended == value)
                {
                    return;
                }

                // The flag is stored before notification, so OnUpdatesAreSuspendedChanged handlers
                // and the worker loop already see the new value.
                m_suspended = value;

                // if we are starting up, then need to make sure thread is started
                    DataTable t = DataTable;

                // any time we receive a control signal (or on startup) we will say
                // that we are not idle to force an update on the display
                SafeOnUpdatesAreSuspendedChanged(m_updateVersion);
            }
        }

        /// <summary>
        /// Occurs when the updates are to be suspended or restarted
        /// </summary>
        [Browsable(true),
        Category("Property Changed"),
        Description("Occurs when the UpdatesAreSuspended property on the graph or report changes.")]
        public event System.EventHandler UpdatesAreSuspendedChanged;
        /// <summary>
        /// Indicates that the updates should be suspended or restarted
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnUpdatesAreSuspendedChanged(EventArgs e)
        {
            if (UpdatesAreSuspendedChanged != null)
            {
                UpdatesAreSuspendedChanged(this, e);
            }
        }

        /// <summary>
        /// Specifies whether this ResultsControl supports a cut operation
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Category("Behavior"),
        DefaultValue(false),
        Description("Indicates when the graph or report supports a cut operation.")]
        public virtual bool CanCut
        {
            get
            {
                if (m_disposed)
                    return false;

                return m_canCut;
            }

            set
            {
                if (m_disposed)
                    return;

                // can only set if it will change the value of CanCut
                if (m_canCut != value)
                {
                    m_canCut = value;
                    OnCanCutChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs whenever the CanCut property is changed on the graph or report
        /// </summary>
        [Browsable(true),
        Category("Property Changed"),
        Description("Occurs when the CanCut property on the graph or report changes.")]
        public event EventHandler CanCutChanged;

        /// <summary>
        /// Occurs whenever the CanCut property is changed on a graph or report
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnCanCutChanged(EventArgs e)
        {
            if (CanCutChanged != null)
            {
                CanCutChanged(this, e);
            }
        }


        /// <summary>
        /// Specifies whether this ResultsControl supports a copy operation
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Category("Behavior"),
        DefaultValue(true),
        Description("Indicates when the graph or report supports a copy operation.")]
        public virtual bool CanCopy
        {
            get
            {
                if (m_disposed)
                    return false;

                return m_canCopy;
            }

            set
            {
                if (m_disposed)
                    return;

                // can only set if it will change the value of CanCopy
                if (m_canCopy != value)
                {
                    m_canCopy = value;
                    OnCanCopyChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs whenever the CanCopy property is changed on the graph or report
        /// </summary>
        [Browsable(true),
        Category("Property Changed"),
        Description("Occurs when the CanCopy property on the graph or report changes.")]
        public event EventHandler CanCopyChanged;

        /// <summary>
        /// Occurs whenever the CanCopy property is changed on a graph or report
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnCanCopyChanged(EventArgs e)
        {
            if (CanCopyChanged != null)
            {
                CanCopyChanged(this, e);
            }
        }

        /// <summary>
        /// Specifies whether this ResultsControl supports a paste operation
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Category("Behavior"),
        DefaultValue(false),
        Description("Indicates when the graph or report supports a paste operation.")]
        public virtual bool CanPaste
        {
            get
            {
                if (m_disposed)
                    return false;

                return m_canPaste;
            }

            set
            {
                if (m_disposed)
                    return;

                // can only set if it will change the value of CanPaste
                if (m_canPaste != value)
                {
                    m_canPaste = value;
                    OnCanPasteChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Indicates that the CanPaste property value is being changed
        /// to a new value.
        /// </summary>
        [Browsable(true),
        Category("Property Changed"),
        Description("Occurs when the CanPaste property on the graph or report changes.")]
        public event EventHandler CanPasteChanged;

        /// <summary>
        /// Occurs whenever the CanPaste property is changed on a graph or report
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnCanPasteChanged(EventArgs e)
        {
            if (CanPasteChanged != null)
            {
                CanPasteChanged(this, e);
            }
        }

        /// <summary>
        /// Specifies whether this ResultsControl supports a delete operation
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Category("Behavior"),
        DefaultValue(false),
        Description("Indicates when the graph or report supports a delete operation.")]
        public virtual bool CanDelete
        {
            get
            {
                if (m_disposed)
                    return false;

                return m_canDelete;
            }

            set
            {
                if (m_disposed)
                    return;

                // can only set if it will change the value of CanDelete
                if (m_canDelete != value)
                {
                    m_canDelete = value;
                    OnCanDeleteChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Indicates that the CanDelete property value is being changed
        /// to a new value.
        /// </summary>
        [Browsable(true),
        Category("Property Changed"),
        Description("Occurs when the CanDelete property on the graph or report changes.")]
        public event EventHandler CanDeleteChanged;

        /// <summary>
        /// Occurs whenever the CanDelete property is changed on a graph or report
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnCanDeleteChanged(EventArgs e)
        {
            if (CanDeleteChanged != null)
            {
                CanDeleteChanged(this, e);
            }
        }

        /// <summary>
        /// Specifies whether this ResultsControl supports a print operation
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Category("Behavior"),
        DefaultValue(true),
        Description("Indicates when the graph or report supports a print operation.")]
        public virtual bool CanPrint
        {
            get
            {
                if (m_disposed)
                    return false;

                return m_canPrint;
            }

            set
            {
                if (m_disposed)
                    return;

                // can only set if it will change the value of CanPrint
                if (m_canPrint != value)
                {
                    m_canPrint = value;
                    OnCanPrintChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Indicates that the CanPrint property value is being changed
        /// to a new value.
        /// </summary>
        [Browsable(true),
        Category("Property Changed"),
        Description("Occurs when the CanPrint property on the graph or report changes.")]
        public event EventHandler CanPrintChanged;

        /// <summary>
        /// Occurs whenever the CanPrint property is changed on a graph or report
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnCanPrintChanged(EventArgs e)
        {
            if (CanPrintChanged != null)
            {
                CanPrintChanged(this, e);
            }
        }

        /// <summary>
        /// Create Parent printing surface, essentially we need to have our own private pallete of 100% size
        /// where we draw the graph onto and then we purely resize/center the outcome, never affecting the graph itself.
        /// Offering settings would allow users to change various number of sizing statistics with regards to the
        /// graph -theroetically we could do this, although practically not very useful AND, paling surface
        /// would still need maximum dims to stay accurate.
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected PrintDocument PrintDocument
        {
            get
            {
                return m_currentPrintDocument;
            }
        }

        /// <summary>
        /// Allow derived classes to call this method to set new
        /// </summary>
        /// <param name="printDocument"></param>
        internal void SetPrintDocument(PrintDocument printDocument)
        {
            // if null, reset back to private print document
            if (printDocument == null)
            {
                // Passing null restores the control's own document, which always carries this
                // control's print handlers.
                printDocument = m_privatePrintDocument;
            }

            // destroy reference to original document
            if (m_currentPrintDocument != null)
            {
                // unsubscribe from events of old (default) document
                m_currentPrintDocument.BeginPrint -= new PrintEventHandler(BeginPrintEventHandler);
                m_currentPrintDocument.EndPrint   -= new PrintEventHandler(EndPrintEventHandler);
                m_currentPrintDocument.PrintPage  -= new PrintPageEventHandler(PrintPageEventHandler);
            }

            m_currentPrintDocument = printDocument;

            // add reference to new print document if not null
            if (m_currentPrintDocument != null)
            {
                // subscribe to useful events of new document
                m_currentPrintDocument.BeginPrint += new PrintEventHandler(BeginPrintEventHandler);
                m_currentPrintDocument.EndPrint   += new PrintEventHandler(EndPrintEventHandler);
                m_currentPrintDocument.PrintPage  += new PrintPageEventHandler(PrintPageEventHandler);
            }

            // subscribe to all of the existing dialogs
            m_pageSetupDialog.Document  = m_currentPrintDocument;
            m_printPreviewDialog.Document  = m_currentPrintDocument;
            m_printDialog.Document  = m_currentPrintDocument;
        }

        /// <summary>
        /// Specifies whether this ResultsControl supports a save operation
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Category("Behavior"),
        DefaultValue(true),
        Description("Indicates when the graph or report supports a save to file operation.")]
        public virtual bool CanSave
        {
            get
            {
                if (m_disposed)
                    return false;

                return m_canSave;
            }

            set
            {
                if (m_disposed)
                    return;

                // can only set if it will change the value of CanSave
                if (m_canSave != value)
                {
                    m_canSave = value;
                    OnCanSaveChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Indicates that the CanSave property value is being changed
        /// to a new value.
        /// </summary>
        [Browsable(true),
        Category("Property Changed"),
        Description("Occurs when the CanSave property on the graph or report changes.")]
        public event EventHandler CanSaveChanged;

        /// <summary>
        /// Occurs whenever the CanSave property is changed on a graph or report
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnCanSaveChanged(EventArgs e)
        {
            if (CanSaveChanged != null)
            {
                CanSaveChanged(this, e);
            }
        }

        /// <summary>
        /// Specifies whether this ResultsControl provides a properties dialog
        /// </summary>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Category("Behavior"),
        DefaultValue(false),
        Description("Indicates when the graph or report provides a dialog for its properties.")]
        public virtual bool CanDialogProperties
        {
            get
            {
                if (m_disposed)
                    return false;

                return m_canDialogProperties;
            }

            set
            {
                if (m_disposed)
                    return;

                // can only set if it will change the value of CanDialogProperties
                if (m_canDialogProperties != value)
                {
                    m_canDialogProperties = value;
                    OnCanDialogPropertiesChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Indicates that the CanDialogProperties property value is being changed
        /// to a new value.
        /// </summary>
        [Browsable(true),
        Category("Property Changed"),
        Description("Occurs when the CanDialogProperties property on the graph or report changes.")]
        public event EventHandler CanDialogPropertiesChanged;

        /// <summary>
        /// Occurs whenever the CanDialogProperties property is changed on a graph or report
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnCanDialogPropertiesChanged(EventArgs e)
        {
            if (CanDialogPropertiesChanged != null)
            {
                CanDialogPropertiesChanged(this, e);
            }
        }

        /// <summary>
        /// Clears any drawings done by the results control.
        /// </summary>
        /// <remarks>
        /// This method invokes this event handler EVEN IF the control is
        /// not subscribed to the ResultsTableViewer.TableCleared event. If
        /// the control is subscribed to that event, then this method might
        /// get called twice - once when that event is triggered and once because
        /// the ResultsControl.Clear method is called.
        /// </remarks>
        public void Clear()
        {
            if (m_disposed)
                return;

            // important, let thread safety override other virtual methods in derived classes
            ResultsControl c = this;
            // The lock is taken on the control instance, the same object that StartUpdatingResults
            // locks, so creating a worker and resetting the row position never interleave.
            System.Threading.Monitor.Enter(c);
            try
            {
                // silence anything coming back from cleared table until finished
                bool savedSuspended = UpdatesAreSuspended;
                // Updates are suspended while clearing so a resumed worker cannot push rows
                // between the reset and the ClearResults event. Restoring the saved value
                // afterwards restarts the worker if it had been running.
                UpdatesAreSuspended = true;

                // Bumping the version is what stops an existing worker. It exits at its next
                // version check rather than being killed. Interlocked makes the increment atomic
                // with respect to the worker's reads.
                System.Threading.Interlocked.Increment(ref m_updateVersion);	// signal any previous update to shut down
                // The old thread reference is dropped, not joined. The abandoned worker exits on
                // its own once it sees the new version, and a new thread can be created right away
                // because the reference is null.
                m_updateThread = null;
                m_lastProcessedRow = -1;
                // The current version is passed after the increment, so this clear is not
                // discarded by its own version check.
                SafeOnClearResults(m_updateVersion);    // assumes update already suspended

                UpdatesAreSuspended = savedSuspended;
            }
            finally
            {
                System.Threading.Monitor.Exit(c);
            }
        }

        /// <summary>
        /// Clears any previously captured structured results in the Results Table Viewer.
        /// </summary>
        public void ClearCapture()
        {
            if (m_disposed)
                return;

            ResultsTableViewer t = ResultsTableViewer;
            if (t == null)
                return;
            // This only forwards to the viewer. With no viewer available it does nothing.
            t.ClearCapture();
        }


        /// <summary>
        /// Occurs when the results are cleared visually
        /// </summary>
        [Browsable(true),
        Category("Action"),
        Description("Occurs when the updating is stopped and the graph or report is being cleared.")]
        public event System.EventHandler ClearResults;
        /// <summary>
        /// Called when the results are cleared visually
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void OnClearResults(EventArgs e)
        {
            if (ClearResults != null)
            {
                ClearResults(this, e);
            }
        }

        /// <summary>
        /// Starts the thread will cause updates to occur
        /// </summary>
        private void StartUpdatingResults()
        {
            if (m_disposed)
                return;

            // if suspended, dont start it
            if (m_suspended)
                return;

            // this method is also used to fire off a thread if there are
            // more rows to process

            if (m_updateThread != null && m_updateThread.IsAlive)
                return;

            // important, let thread safety override other virtual methods in derived classes
            ResultsControl c = this;
            System.Threading.Monitor.Enter(c);
            try
            {
                // setup a thread to update the graph
                m_updateThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.ThreadedUpdate));
                // The thread name is the caption, which is useful in a debugger. Background
                // threads never keep the process alive on exit.
                m_updateThread.Name = m_caption;
                // Priority is read only here, when the thread is created. Changing Priority
                // affects the next started worker, not the one already running.
                m_updateThread.Priority = m_priority;
                m_updateThread.IsBackground = true;

                // explicit start over, we only restart it if there's more
                // data to be plotted
                try
                {
                    m_updateThread.Start();
                }
                catch (System.Exception)
                {
                    // if update thread already running, we catch exception and just confirm
                    // that there is indeed an update thread running
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(c);
            }
        }

        /// <summary>
        /// Occurs each time a row is available
        /// </summary>
        /// <remarks>Override to implement graphing the row</remarks>
        [Browsable(true),
        Category("Action"),
        Description("Occurs each time a result row becomes available for inclusion in the graph or chart.")]
        public event UpdateResultEventHandler UpdateResult;
        /// <summary>
        /// Called when a new result is reported by the ResultsTableViewer
        /// </summary>
        /// <param name="e">A object of type UpdateResultEventArgs</param>
        protected virtual void OnUpdateResult(UpdateResultEventArgs e)
        {
            if (UpdateResult != null)
            {
                UpdateResult(this, e);
            }
        }
        /// <summary>
        /// Performs the the cut action if CanCut returns true
        /// </summary>
        public void Cut()
        {
            if (CanCut)
            {
                OnCut();
            }
        }
        /// <summary>
        /// Performs the OnCut handler
        /// </summary>
        protected virtual void OnCut()
        {
        }


        /// <summary>
        /// Performs the the copy action if CanCopy returns true
        /// </summary>
        public void Copy()
        {
            if (CanCopy)
            {
                OnCopy();
            }
        }
        /// <summary>
        /// Performs the OnCopy handler
        /// </summary>
        protected virtual void OnCopy()
        {
            // create a bitmap of this control
            m_memoryImage = null;
            // Capturing the screen is deferred to the timer tick, which runs on the UI thread
            // after pending paints. DoEvents pumps messages until the tick stores a new image.
            // This only works when called on the UI thread; elsewhere the Forms timer cannot fire.
            m_bitbltTimer.Enabled = true;   // AFTER destroying old m_memoryImage, then start timer again which will then temporarily allocate memory to build a new bitmap image of this control
            while (m_memoryImage == null)
                System.Windows.Forms.Application.DoEvents();


            // copy image to clipboard
            System.Windows.Forms.Clipboard.SetDataObject(m_memoryImage);
        }
        /// <summary>
        /// Performs the the paste action if CanPaste returns true
        /// </summary>
        public void Paste()
        {
            if (CanPaste)
            {
                OnPaste();
            }
        }
        /// <summary>
        /// Performs the OnPaste handler
        /// </summary>
        protected virtual void OnPaste()
        {
        }
        /// <summary>
        /// Performs the the delete action if CanDelete returns true
        /// </summary>
        public void Delete()
        {
            if (CanDelete)
            {
                OnDelete();
            }
        }
        /// <summary>
        /// Performs the OnDelete handler
        /// </summary>
        protected virtual void OnDelete()
        {
        }

        /// <summary>
        /// Prepares to begin printing by capturing an image of this control.
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void BeginPrint(System.Drawing.Printing.PrintEventArgs e)
        {
            // The image is captured once per print job, in BeginPrint. Every page and the preview
            // draw this same snapshot, and EndPrint disposes it.
            m_memoryImage = null;
            m_bitbltTimer.Enabled = true;   // AFTER destroying old m_memoryImage, then start timer again which will then temporarily allocate memory to build a new bitmap image of this control
            while (m_memoryImage == null)   // wait until BitBlt timer is complete and allocates bitmap image of control to memoryImage
                System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Ends printing by destroying the memory image
        /// </summary>
        /// <param name="e">Standard EventArgs</param>
        protected virtual void EndPrint(System.Drawing.Printing.PrintEventArgs e)
        {
            // This assumes BeginPrint stored an image for the same document. EndPrint without a
            // matching BeginPrint would find null here.
            m_memoryImage.Dispose();
            m_memoryImage = null;
        }

        /// <summary>
        /// The actual page printing section.
        /// </summary>
        /// <param name="e">PrintPageEventArgs, contains things like page dimensions, etc.</param>
        /// <remarks>Base Class prints screen image confined to parent to parent printing rectangle</remarks>
        protected virtual void PrintPage(System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Confine to parent
            int top    = e.MarginBounds.Top;
            int height = e.MarginBounds.Height;
            int left   = e.MarginBounds.Left;
            int width  = e.MarginBounds.Width;
            // The image keeps the control's aspect ratio inside the margins. For example, with a
            // 400x200 control (ratio 2) and margins 650x900, 650/2 = 325 fits under 900, so the
            // image is drawn at 650x325. A control with zero height gives an infinite ratio.
            double ratio = (double)this.Width / (double)this.Height;
            if (width / ratio > height)
            {
                width  = (int)(height * ratio);
            }
            else
            {
                // The image is anchored at the top-left margin corner, not centered.
                height = (int)(width / ratio);
            }

            // Draw memory image to printer g
            e.Graphics.DrawImage(m_memoryImage, left, top, width, height);
        }

        private void BeginPrintEventHandler(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            BeginPrint(e);
        }

        private void EndPrintEventHandler(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            EndPrint(e);
        }

        private void PrintPageEventHandler(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            PrintPage(e);
        }

        /// <summary>
        /// Displays the save dialog for this results control
        /// </summary>
        public void ShowSaveDialog()
        {
            if (CanSave)
            {
                OnSave();
            }
        }
        /// <summary>
        /// Allows the derived control to provide additional or completely
        /// overridden behaviors for the Save method.
        /// </summary>
        protected virtual void OnSave()
        {
            // Create new save file dialog
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

            saveFileDialog.Filter = "24-bit Bitmap (*.bmp)|*.bmp|GIF (*.gif)|*.gif|JPEG (*.jpg,*.jpeg)|*.jpg;*.jpeg|PNG (*.png)|*.png|TIFF (*.tiff)|*.tiff|All Files (*.*)|*.*";

            // Show the dialog and save the image to the location specified
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                System.Drawing.Imaging.ImageFormat selectedImageFormat;
                string fileName = saveFileDialog.FileName;
                string fileExt = System.IO.Path.GetExtension(fileName);

                // The format follows the typed extension, compared case-insensitively. An unknown
                // extension or none at all falls back to BMP while keeping the name as typed.
                if (string.Compare(fileExt, ".bmp", true) == 0) selectedImageFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                else if (string.Compare(fileExt, ".png", true) == 0) selectedImageFormat = System.Drawing.Imaging.ImageFormat.Png;
                else if (string.Compare(fileExt, ".gif", true) == 0) selectedImageFormat = System.Drawing.Imaging.ImageFormat.Gif;
                else if (string.Compare(fileExt, ".jpeg", true) == 0 || string.Compare(fileExt, ".jpg", true) == 0) selectedImageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                else if (string.Compare(fileExt, ".tiff", true) == 0) selectedImageFormat = System.Drawing.Imaging.ImageFormat.Tiff;
                else selectedImageFormat = System.Drawing.Imaging.ImageFormat.Bmp;

                // call the SaveImage method to allow inherited classes to override functionality
                SaveImage(saveFileDialog.FileName, selectedImageFormat);
            }
        }
        /// <summary>
        /// Saves an image of the control to a file
        /// </summary>
        /// <param name="fileName">The name of the file to save the image to</param>
        /// <param name="format">The format to save the image</param>
        protected virtual void SaveImage(string fileName, System.Drawing.Imaging.ImageFormat format)
        {
            // create a fresh bitmap of this control
            m_memoryImage = null;
            m_bitbltTimer.Enabled = true;   // AFTER destroying old m_memoryImage, then start timer again which will then temporarily allocate memory to build a new bitmap image of this control
            while (m_memoryImage == null)   // wait until BitBlt timer is complete and allocates bitmap image of control to memoryImage
                System.Windows.Forms.Application.DoEvents();

            // The image is kept after saving and replaced on the next capture. Only EndPrint
            // disposes it.
            m_memoryImage.Save(fileName, format);
        }
        /// <summary>
        /// Allows printing of the control or enables the page setup menu.
        /// </summary>
        public void ShowPageSetupDialog()
        {
            // Page Setup-only if allowed to print, but at least there should be an installed printer
            if (CanPrint && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
            {
                m_pageSetupDialog.ShowDialog();
            }
        }
        /// <summary>
        /// Allows Print Preview of the control.
        /// </summary>
        public void ShowPrintPreviewDialog()
        {
            // Page Setup-only if allowed to print, but at least there should be an installed printer
            if (CanPrint && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
            {
                m_printPreviewDialog.ShowDialog();
            }
        }
        /// <summary>
        /// Allows printing of the control or enables the print menu.
        /// </summary>
        public void ShowPrintDialog()
        {
            // Print-only if allowed to print
            // and also do NOT invoke print dialog if we have no installed printers or we crash with printing
            if (CanPrint && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
            {
                // Print runs only after OK. Any failure from the printer, such as a driver or
                // spooler error, is reported in a warning box instead of propagating.
                if (m_printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        m_currentPrintDocument.Print();
                    }
                    catch
                    {
                        // Kill #210890 - Need verbose error message if printing not working
                        System.Windows.Forms.MessageBox.Show(this, ResMgr.PrintFailedErrorMessage, ResMgr.PrintFailedCaption ,MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Displays the properties dialog for this results control.
        /// </summary>
        /// <returns>DialogResult from OnShowPropertiesDialog</returns>
        public System.Windows.Forms.DialogResult ShowPropertiesDialog()
        {
            if (CanDialogProperties)
            {
                // An empty tab name asks the dialog not to preselect a tab.
                return OnShowPropertiesDialog(string.Empty);    // force it not to display any particular tab
            }

            return System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Displays the properties dialog for this results control.
        /// </summary>
        /// <returns>DialogResult from OnShowPropertiesDialog</returns>
        public System.Windows.Forms.DialogResult ShowPropertiesDialog(string selectTab)
        {
            if (CanDialogProperties)
            {
                return OnShowPropertiesDialog(selectTab);
            }

            return System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Allows the derived control to provide additional or completely
        /// overridden behaviors for the ShowPropertiesDialog method.
        /// </summary>
        /// <returns>Dialog Result status suitable for testing results of dialog with</returns>
        protected virtual System.Windows.Forms.DialogResult OnShowPropertiesDialog(string selectTab)
        {
            // no default properties available
            return System.Windows.Forms.DialogResult.None;
        }

        /// <summary>
        /// Displays the results table viewer dialog for this results control.
        /// </summary>
        /// <remarks>If the results table viewer is an external one that has been already
        /// set, this method will do nothing instead of displaying the table viewer</remarks>
        public void ShowResultsTableDialog()
        {
            _ = this.ResultsTableViewer; // first check to ensure there is a results table viewer

            // After the getter, m_tableDialog is null only when an external viewer is in use. In
            // that case there is nothing of ours to show.
            if (m_tableDialog == null)
                return;

            // update the title to match the name of this control
            m_tableDialog.Text = ResMgr.ResultsTableDialogTitle(this.Caption);

            m_tableDialog.Show();
            // Show alone does not restore a minimized window, so the dialog is restored and
            // brought forward explicitly.
            if (m_tableDialog.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                m_tableDialog.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }

            m_tableDialog.BringToFront();
        }

        public void CloseResultsTableDialog()
        {
            if (m_tableDialog == null)
            {
                return;
            }

            m_tableDialog.Close();
        }

        /// <summary>
        /// Handles the ContextMenu.Popup event
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            if (m_graphsMenuItem != null)
                m_graphsMenuItem.Enabled = this.CanDialogHostGraphs;


            // Check for devices before enabling Print, Print Preview, and Pagesetup because
            // the PrintDialog XP halts/locks without feedback and doesn't crash
            m_pageSetupMenuItem.Enabled   = CanPrint && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0;
            m_printPreviewMenuItem.Enabled= CanPrint && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0;
            m_printMenuItem.Enabled       = CanPrint && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0;
            m_saveMenuItem.Enabled        = this.CanSave;
            m_copyMenuItem.Enabled = this.CanCopy;
            // Suspend is always available, and its check mark mirrors the current state.
            m_suspendMenuItem.Enabled     = true;
            m_suspendMenuItem.Checked     = UpdatesAreSuspended;
            m_propertiesMenuItem.Enabled  = this.CanDialogProperties;

            if (m_viewTableMenuItem != null)
            {
                // The table view is offered only for the private dialog. An external viewer
                // belongs to its owner.
                m_viewTableMenuItem.Visible = !this.IsResultsViewerExternal;
                m_viewTableMenuItem.Enabled = !this.IsResultsViewerExternal;
            }

            if (m_optionsMenuItem != null)
                m_optionsMenuItem.Enabled = this.CanDialogHostOptions;
        }

        /// <summary>
        /// Handles the PageSetup Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void PageSetupMenuItem_Clicked(object sender, EventArgs e)
        {
            // Check for devices before enabling Print, Print Preview, and Pagesetup because
            // the PrintDialog XP halts/locks without feedback and doesn't crash
            if (CanPrint && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
            {
                ShowPageSetupDialog();
            }
        }

        /// <summary>
        /// Handles the Print Preview Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void PrintPreviewMenuItem_Clicked(object sender, EventArgs e)
        {
            // Check for devices before enabling Print, Print Preview, and Pagesetup because
            // the PrintDialog XP halts/locks without feedback and doesn't crash
            if (CanPrint && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
            {
                ShowPrintPreviewDialog();
            }
        }

        /// <summary>
        /// Handles the Print Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void PrintMenuItem_Clicked(object sender, EventArgs e)
        {
            // Check for devices before enabling Print, Print Preview, and Pagesetup because
            // the PrintDialog XP halts/locks without feedback and doesn't crash
            if (CanPrint && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
            {
                ShowPrintDialog();
            }
        }


        /// <summary>
        /// Handles the Save Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void SaveMenuItem_Clicked(object sender, EventArgs e)
        {
            if (this.CanSave)
            {
                this.ShowSaveDialog();
            }
        }

        /// <summary>
        /// Handles the Suspend Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void SuspendMenuItem_Clicked(object sender, EventArgs e)
        {
            if (UpdatesAreSuspended)
            {
                UpdatesAreSuspended = false;
            }
            else
            {
                UpdatesAreSuspended = true;
            }
        }

        /// <summary>
        /// Handles the Cut Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void CutMenuItem_Clicked(object sender, EventArgs e)
        {
            if (CanCut)
            {
                Cut();
            }
        }

        /// <summary>
        /// Handles the Copy Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void CopyMenuItem_Clicked(object sender, EventArgs e)
        {
            if (CanCopy)
            {
                Copy();
            }
        }

        /// <summary>
        /// Handles the Paste Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void PasteMenuItem_Clicked(object sender, EventArgs e)
        {
            if (CanPaste)
            {
                Paste();
            }
        }

        /// <summary>
        /// Handles the Delete Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void DeleteMenuItem_Clicked(object sender, EventArgs e)
        {
            if (CanDelete)
            {
                Delete();
            }
        }

        /// <summary>
        /// Handles the Properties Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void PropertiesMenuItem_Clicked(object sender, EventArgs e)
        {
            if (CanDialogProperties)
            {
                ShowPropertiesDialog("");   // empty param tells it to avoid selecting a specific tab
            }
        }

        /// <summary>
        /// Indicates if graph options are available to this results graph control. (Host Control availability for dialogs)
        /// </summary>
        private bool CanDialogHostOptions
        {
            get
            {
                // if the control has a host control, its dialogs are configured and host becomes available
                return m_controlHost != null;
            }
        }

        /// <summary>
        /// Indicates if graph settings are available to this results graph control. (Host Control availability for dialogs)
        /// </summary>
        private bool CanDialogHostGraphs
        {
            get
            {
                // if the control has a host control, its dialogs are configured and host becomes available
                return m_controlHost != null;
            }
        }

        /// <summary>
        /// Handles the Options Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void OptionsMenuItem_Clicked(object sender, EventArgs e)
        {
            // The host null check is repeated because the host can be detached between menu popup
            // and click.
            if (CanDialogHostOptions && m_controlHost != null)
            {
                m_controlHost.ShowOptionsDialog();
            }
        }

        /// <summary>
        /// Handles the Graph Menu on the ResultsGraph's ContextMenu (will be non-null only if we belong to a host
        /// control that actually manages graphs and owns graphs)
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void GraphsMenuItem_Clicked(object sender, EventArgs e)
        {
            if (CanDialogHostGraphs && m_controlHost != null)
            {
                m_controlHost.ShowSelectGraphDialog();
            }
        }

        /// <summary>
        /// Handles the ViewTable Menu on the ResultsGraph's ContextMenu
        /// </summary>
        /// <param name="sender">Standard Object</param>
        /// <param name="e">Standard EventArgs</param>
        private void ViewTableMenuItem_Clicked(object sender, EventArgs e)
        {
            if (!IsResultsViewerExternal)
            {
                ShowResultsTableDialog();
            }
        }

        /// <summary>
        /// Single threaded graphing of results
        /// </summary>
        private void ThreadedUpdate()
        {
            // store the current update version so we can detect when this update is abandoned
            int workingOnVersion = m_updateVersion;

            // The worker resumes from the last row already handed out, so a restart after a pause
            // does not replay rows that were already graphed. Clear resets this to -1 to start
            // from row 0 again.
            int lastRow = 0;
            int rowToProcess = m_lastProcessedRow;

            // determine and store the last row from the result table
            lastRow = GetLastRow(workingOnVersion);

            // try as long as we have some valid rows to process, all of them being
            // initialized, and these routines will adapt to new rows, thanks
            // to our safety first around the GetLastRow method above, which also
            // protects against .Count race conditions even if further messages
            // are in our queue, after we shutdown gracefully

            while(workingOnVersion==m_updateVersion && !m_suspended)
            {
                // lastRow is an index, not a count (Rows.Count - 1). With 3 rows, lastRow is 2,
                // and rows 0, 1 and 2 are sent as rowToProcess goes from -1 up to 2. A result of
                // -1 (no table or interrupted) means nothing is processed.
                if (rowToProcess < lastRow)
                {
                    m_idle = false;

                    // now process the row in the table that is used by this control
                    // notice we passed the starting row, and we will monitor for
                    // an interrupt from the controlling (this) thread, and abort
                    // if interrupt occurs

                    // increment rowtoprocess now before performing update, so it does not
                    // get processed again by our race condition code
                    rowToProcess++;

                    // send results to be plotted
                    SafeOnUpdateResult(workingOnVersion, rowToProcess);

                    // flag that we processed this row already for race conditions and update checking
                    lock (this)
                    {
                        if (workingOnVersion == m_updateVersion)
                            m_lastProcessedRow = rowToProcess;
                    }
                }
                else
                {
                    // there is no extra work to do, we could set idle to true now and let control update as needed
                    // OR we could extend the window of up to date processing by waiting to be sure that we will not
                    // receive any more commands from the system we would be reading the results more evenly, instead of
                    // these constant window updates to catch up

                    // continue this process until the df4, task or procedure is done and our refresh rate is up
                    try
                    {
                        // When caught up, the thread polls every 300 ms for new rows instead of
                        // exiting. Thread.Interrupt from Dispose wakes this sleep early, and the
                        // catch swallows the ThreadInterruptedException.
                        System.Threading.Thread.Sleep(300);
                    }
                    catch(System.Exception)
                    {
                        // this is okay, someone could have broken us out of our sleep, but this doesn't bother us, just ignore it
                    }

                    // obey shutdown and time outs naturally, since graph is constantly being updated, but our update loop was
                    // typically being ignored, instead of killing things off swiftly
                    if(m_disposed)
                        return;

                    // The version is checked before and after GetLastRow, because that call
                    // marshals to the UI thread, where Clear may run and bump the version in
                    // between.
                    if (workingOnVersion != m_updateVersion)
                        return;

                    // update our row count
                    lastRow = GetLastRow(workingOnVersion);

                    if (workingOnVersion != m_updateVersion)
                        return;

                    // Idle becomes true only after a fresh row count confirms nothing is pending.
                    // A row that arrives during the sleep keeps the control busy.
                    if (rowToProcess >= lastRow)
                    {
                        // if we are up to date, set idle flag now
                        m_idle = true;
                    }
                }
            }


            // Leaving the loop for any reason (suspension, a version change, or the table running
            // dry after suspension) always reports idle.
            m_idle = true; // finally idle if we aborted
        }

        /// <summary>
        /// Defined in order to Invoke this method in the thread.
        /// </summary>
        /// <param name="version"></param>
        private delegate int GetLastRowDelegate(int version);

        /// <summary>
        /// Helper method for accessing the number rows in a version-safe
        /// and thread-safe manner.
        /// </summary>
        /// <param name="updateVersion">The version of updates in progress</param>
        /// <returns>The number or rows in the current result set</returns>
        private int GetLastRow(int updateVersion)
        {
            // check to see if the update has been interupted.  If interupted, send
            // back -1 as the result.
            int ret;

            // uses the GUI thread, so lock out all events during thread (table viewer or "dataTable") access
            if (InvokeRequired)
            {
                try
                {
                    // Use Invoke() instead of BeginInvoke() to block until completed
                    ret = (int)Invoke(new GetLastRowDelegate(GetLastRow), new object[]{updateVersion});
                }
                catch (System.Exception)
                {
                    // Any failure to marshal, such as a disposed handle or a window being torn
                    // down, is reported as -1. The worker then sees no rows instead of throwing.
                    ret = -1; // testing just revealed a deadlock condition if we repeatedly popup and hide the graphing webtest applet
                }
            }
            else
            {
                // if updateVersion has been incremented, then stop this update
                if (updateVersion != this.m_updateVersion) return -1;

                try
                {
                    // try to get data table, and row
                    DataTable dt = DataTable;

                    if (dt == null)
                    {
                        ret = -1;
                    }
                    else
                    {
                        ret = dt.Rows.Count - 1;
                    }
                }
                catch (System.Exception)
                {
                    ret = -1; // testing just revealed a deadlock condition if we repeatedly popup and hide the graphing webtest applet
                }
            }

            return ret;
        }

        /// <summary>
        /// Defined in order to Invoke this method in the thread.
        /// </summary>
        /// <param name="version"></param>
        private delegate void ClearResultsDelegate(int version);

        /// <summary>
        /// We invoked the objects OnClearResults handler in the thread to ensure
        /// we do not send a message to a non-existant handler.
        /// </summary>
        /// <param name="updateVersion"></param>
        private void SafeOnClearResults(int updateVersion)
        {
            // All three Safe* helpers follow the same pattern. Off the UI thread they re-invoke
            // themselves through Invoke and return. On the UI thread they first drop the call if
            // the version moved on, then raise the event. Exceptions are swallowed, so a handler
            // fault or a closed window never reaches the worker.
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new ClearResultsDelegate(SafeOnClearResults), new object[]{updateVersion});
                }
                catch (System.Exception)
                {
                    // we really should not worry about results being lost if we abort at this point
                }
                return;
            }
            else
            {
                // if updateVersion has been incremented, then stop this update
                if (updateVersion != this.m_updateVersion) return;
            }

            // if a thread is killed while executing the next lines, the worst that happens
            // is that the display isn't cleared, and no foul.  This placement means that we don't miss
            // relevant results here
            try
            {
                OnClearResults(new EventArgs());
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Defined in order to Invoke this method in the thread.
        /// </summary>
        /// <param name="version"></param>
        private delegate void UpdateResultDelegate(int version, int row);

        /// <summary>
        /// We invoked the objects OnUpdateResult handler in the thread to ensure
        /// we do not send a message to a non-existant handler.
        /// </summary>
        /// <param name="updateVersion"></param>
        private void SafeOnUpdateResult(int updateVersion, int row)
        {
            if (InvokeRequired)
            {
                try
                {
                    // The row index and version travel together, so a row queued before a Clear is
                    // discarded on arrival instead of being drawn onto the cleared graph.
                    Invoke(new UpdateResultDelegate(SafeOnUpdateResult), new object[]{updateVersion, row});
                }
                catch (System.Exception)
                {
                    // we really should not worry about results being lost if we abort at this point
                }
                return;
            }
            else
            {
                // Check if interrupted
                if (updateVersion != this.m_updateVersion) return;
            }

            // Critical sections entered after possible thread deaths
            try
            {
                // Column 0 of each row must hold a bool 'Use' flag. Rows with false are skipped
                // silently. A non-bool value or a row index past the end lands in the catch and is
                // skipped as well.
                DataRow r = this.DataTable.Rows[row];

                // execute graph updating event if "Use" value is true for this result row
                bool use = (bool)r[c_useColumn];
                if (use)
                {
                    // Derived controls receive only the row index and read the row themselves.
                    // This runs on the UI thread, so they may touch controls directly.
                    OnUpdateResult(new UpdateResultEventArgs(row));
                }
            }
            catch (System.Exception)
            {
                // we really should not worry about results being lost if we abort at this point
            }
        }

        /// <summary>
        /// Defined in order to Invoke this method in the thread.
        /// </summary>
        /// <param name="version"></param>
        private delegate void UpdatesAreSuspendedChangedDelegate(int version);

        /// <summary>
        /// We invoked the objects OnUpdatesAreSuspendedChanged handler in the thread to ensure
        /// we do not send a message to a non-existant handler.
        /// </summary>
        /// <param name="updateVersion"></param>
        private void SafeOnUpdatesAreSuspendedChanged(int updateVersion)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new UpdatesAreSuspendedChangedDelegate(SafeOnUpdatesAreSuspendedChanged), new object[]{updateVersion});
                }
                catch (System.Exception)
                {
                    // we really should not worry about results being lost if we abort at this point
                }
                return;
            }
            else
            {
                // if updateVersion has been incremented, then stop this update
                if (updateVersion != this.m_updateVersion) return;
            }

            // if a thread is killed while executing the next lines, the worst that happens
            // is that the display isn't cleared, and no foul.  This placement ensures that
            // the state in m_suspended and StartUpdatingResults is in agreement
            try
            {
                // The event is raised before any thread starts. If a handler throws, the return
                // below also skips starting the worker.
                OnUpdatesAreSuspendedChanged(new EventArgs());
            }
            catch (System.Exception)
            {
                return;
            }

            // (re) start update thread if we aren't suspended anymore
            if (m_suspended == false)
                StartUpdatingResults();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);

            if(! this.DesignMode)
            {
                // start off un-suspended (let events flow) now that everything is loaded up for any controls being created in designmode
                // Posted: under Mono OnLoad can run while the handle is still being created, before
                // Invoke reaches this thread, and the worker would update the control on its own.
                BeginInvoke(new MethodInvoker(delegate { this.UpdatesAreSuspended = false; }));
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Ctrl+C is routed through Copy, which respects CanCopy. The base handler still runs
            // afterwards.
            if(e.Control && e.KeyCode == Keys.C)
            {
                Copy();
                e.Handled = true;
            }
            base.OnKeyDown (e);
        }

        /// <summary>
        /// Memory image of the ResultsControl, used when printing, copy paste, saving
        /// </summary>
        private System.Drawing.Image m_memoryImage = null;

        /// <summary>
        /// Expose the underlying win32 methods we use in this control, putting as close to BitBlt definition, as possible, as well
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        static extern bool BitBlt(IntPtr hDestinationDC, int nDestinationXCoordinate, int nDestinationYCoordinate, int nDestinationWidth, int nDestinationHeight, IntPtr hSourceDC, int nSourceXCoordinate, int nSourceYCoordinate, int dwRasterOperationCode);

        /// <summary>
        /// The timer is one-shot. It disables itself, copies the client area from the screen DC
        /// into a bitmap of the same size, and publishes it through m_memoryImage, which the
        /// waiting loops poll.
        /// </summary>
        private void m_bitbltTimer_Tick(object sender, System.EventArgs e)
        {
            // stop the timer
            m_bitbltTimer.Enabled = false;

            // Create the memory image
            Image image = null;
            using (Graphics sourceGraphics = CreateGraphics())
            {
                System.Diagnostics.Debug.Assert(sourceGraphics != null);

                // Bitmap(width, height, Graphics) takes the screen's resolution, so the copy keeps
                // the on-screen DPI.
                image = new Bitmap(Width, Height, sourceGraphics);
                System.Diagnostics.Debug.Assert(image != null);

                // Get the device context of the graphics for re-use by driver for speed
                using (Graphics destinationGraphics = Graphics.FromImage(image))
                {
                    System.Diagnostics.Debug.Assert(destinationGraphics != null);

                    // Copy the display dc into the memory image dc
                    // Set SourceCopy for destination + source = source
                    IntPtr destHdc = sourceGraphics.GetHdc();
                    IntPtr sourceHdc = destinationGraphics.GetHdc();
                    // SourceCopy copies pixels verbatim. Only what is currently visible is
                    // captured, so parts of the control covered by other windows come out as
                    // whatever covers them.
                    BitBlt(sourceHdc, 0, 0, ClientRectangle.Width, ClientRectangle.Height, destHdc, 0, 0, (int)System.Drawing.CopyPixelOperation.SourceCopy);

                    // Release device context
                    sourceGraphics.ReleaseHdc(destHdc);
                    destinationGraphics.ReleaseHdc(sourceHdc);
                }

                // Store the image for printing, copying and saving
                m_memoryImage = image;
            }
        }
    }
}
