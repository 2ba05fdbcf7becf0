/*
 * A user control that shows captured results in a grid, with a toolbar and header and cell context
 * menus for sorting, column handling, copying, use/ignore marking and export. The constructor
 * looks up the listener named "ResultsTableListener" in Results.Listeners, or creates and
 * registers it. It gets a DataTable from that listener and binds it to the grid, and the returned
 * DataView is shared with the column sorter. Configuration code maps app.config keys onto this
 * control's properties by reflection, and turns the "preferences" entries into per-column
 * ResultsTablePreference objects. Dispose detaches from the listener and unregisters it once it
 * holds no tables.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework;
using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.ResultsVisualization
{
	[ToolboxBitmap(typeof(ResultsTableViewer))]
	public partial class ResultsTableViewer : UserControl
	{
		private const int                       c_maxTextSaveForExcel = 512;
		private const string                    c_title = "Results";
        private const string                    c_listenerName = "ResultsTableListener";
        /// <summary>
        /// Row index given to RefreshEditorColumnState in the constructor; -1 is below every data
        /// row index.
        /// </summary>
        private const int                       c_columnHeaderRow = -1;
        /// <summary>
        /// Toolbar button index constants; separators take 6, 8 and 13, so the button indices are
        /// not contiguous.
        /// </summary>
        private const int						c_columnsToolBarButton = 0;
		private const int						c_expandToolBarButton = 1;
		private const int						c_collapseToolBarButton = 2;
		private const int						c_removeToolBarButton = 3;
		private const int						c_renameToolBarButton = 4;
		private const int						c_propertiesToolBarButton = 5;
		private const int						c_separatorToolBar1 = 6;
		private const int						c_sortToolBarButton = 7;
		private const int						c_separatorToolBar2 = 8;		
		private const int						c_pageSetupToolBarButton = 9;
		private const int						c_printPreviewToolBarButton = 10;
		private const int						c_printToolBarButton = 11;
		private const int						c_exportToolBarButton = 12;
		private const int						c_separatorToolBar3 = 13;
		private const int                       c_optionsToolBarButton = 14;

		private const int						c_sortAscendingImage = 6;
		private const int						c_sortDescendingImage = 7; 
		private const int						c_greyOffsetImage = 13;

		private const bool						c_doubleLeaveProblem = true;
		private const string					c_useColumn = "Use";

		/// <summary>
		/// Listener shared through Results.Listeners under c_listenerName; several viewers can hold
		/// the same instance, which is why Dispose locks it.
		/// </summary>
		private ResultsTableListener			m_listener = null;
		/// <summary>
		/// Table handed out by the listener and renamed c_title; Dispose hands it back through
		/// RemoveTable.
		/// </summary>
		private DataTable						m_dataTable = null;
		/// <summary>
		/// View returned by the grid's SetupDataSource; the same view is passed to m_sorter.
		/// </summary>
		private DataView						m_dataView = null;
		private bool							m_loading = false;
        /// <summary>
        /// Both match arrays are null when passed to GetDataTable in the constructor.
        /// </summary>
        private ResultsTableRecordMatch[]       m_recordMatch = null;
        private ResultsTableStartRecordMatch[]  m_startRecordMatch = null;
        /// <summary>
        /// Separator passed to GetDataTable; the constructor sets it to ".".
        /// </summary>
        private string							m_fieldSeparator = null;
		private string							m_defaultExportFile = string.Empty;
		private string							m_defaultExportDirectory = string.Empty;
        private ResultsReplayProgressDialog      m_progressDialog = null;
		private bool							m_exportOnlyMarkedAsUse = true;
        private object                          m_worksheet = null;
        private bool							m_includeHeaders = true;
        /// <summary>
        /// Created once in the constructor and bound to UpdateProgressDialog and
        /// CloseProgressDialog, so the same delegate instances are reused.
        /// </summary>
        private ResultsTableViewer.UpdateProgressDelegate	m_updateProgressDelegate = null;
        private ResultsTableViewer.CloseProgressDelegate	m_closeProgressDelegate = null;

        /// <summary>
        /// The constructor assigns these visibility flags again, with the same values as these
        /// initializers.
        /// </summary>
        private bool                            m_captionVisible = true;
        private bool                            m_toolBarVisible = true;
        private bool                            m_toolBarExpandButtonVisible = false;
        private bool                            m_toolBarCollapseButtonVisible = false;
        private bool                            m_toolBarRemoveButtonVisible = false;
        private bool                            m_toolBarRenameButtonVisible = false;
        private bool                            m_toolBarPropertiesButtonVisible = true;
        private bool                            m_toolBarColumnsButtonVisible = true;
        private bool                            m_toolBarSortButtonVisible = true;
        private bool                            m_toolBarExportButtonVisible = true;
        private bool                            m_toolBarPageSetupButtonVisible = false;
        private bool                            m_toolBarPrintPreviewButtonVisible = false;
        private bool                            m_toolBarPrintButtonVisible = true;
        private bool                            m_toolBarOptionsButtonVisible = true;

        /// <summary>
        /// The constructor resets this to c_title, which holds the same text.
        /// </summary>
        private string                          m_captionText = "Results";
        private Color                           m_captionBorderColor = SystemColors.ActiveCaptionText;
        private BorderStyle                     m_captionBorderStyle = BorderStyle.None;
        private int                             m_minimumCaptionLabelWidth = 0;

		// ***** Sorting Variables.
		private bool							m_sortAscending = true;
		private MenuItem						m_sortAscendingMenuItem = null;
		private MenuItem						m_sortDescendingMenuItem = null;
		private MenuItem						m_sortOrderMenuItem = null;
		private ResultsTableColumnSorter		m_sorter = null;

		// ***** Column Header Context Menu Variables.
		private MenuItem						m_columnSortAscendingMenuItem = null;
		private MenuItem						m_columnSortDescendingMenuItem = null;
		private MenuItem						m_columnSortMenuItem = null;
		private MenuItem						m_columnExpandMenuItem = null;
		private MenuItem						m_columnCollapseMenuItem = null;
		private MenuItem						m_columnRemoveMenuItem = null;
		private MenuItem						m_columnsMenuItem = null;
		private MenuItem						m_columnWidthMenuItem = null;
		private MenuItem						m_columnRenameMenuItem = null;
		private MenuItem						m_columnPropertiesMenuItem = null;
		private MenuItem						m_columnOptionsMenuItem = null;

		// ***** Cell Context Menu Variables.
		private MenuItem						m_rowCopyMenuItem = null;
		private MenuItem						m_rowUseMenuItem = null;
		private MenuItem						m_rowIgnoreMenuItem = null;
		private MenuItem						m_cellOptionsMenuItem = null;

        private string                          m_expandToolBarButtonText = string.Empty;
        private string                          m_collapseToolBarButtonText = string.Empty;
        private string                          m_removeToolBarButtonText = string.Empty;
        private string                          m_renameToolBarButtonText = string.Empty;
        private string                          m_propertiesToolBarButtonText = string.Empty;
        private string                          m_columnsToolBarButtonText = string.Empty;
        private string                          m_sortColumnsToolBarButtonText = string.Empty;
        private string                          m_exportToolBarButtonText = string.Empty;
        private string                          m_pageSetupToolBarButtonText = string.Empty;
        private string                          m_printPreviewToolBarButtonText = string.Empty;
        private string                          m_printToolBarButtonText = string.Empty;
        private string                          m_optionsToolBarButtonText = string.Empty;

		// ***** Remember state variables.
		private bool							m_lastCanCopy = false;
		private bool							m_lastCanDialogColumns = false;
		private bool							m_lastCanSort = false;
		private bool							m_lastCanPrint = false;
		private bool							m_lastCanExport = false;

        //***** Designer variables
        private bool                            m_doubleLeaveProblem = false;

		/// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

		public ResultsTableViewer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Runs after InitializeComponent because it works on the grid that call creates.
            RefreshEditorColumnState(c_columnHeaderRow);
            
            m_fieldSeparator = ".";
            
            m_listener = null;
			// Any exception from the lookup is swallowed, leaving m_listener null so the next
			// block creates one.
			try
			{
				m_listener = Results.Listeners[c_listenerName] as ResultsTableListener;
			}
			catch
			{
			}
			// Creation and registration errors are swallowed too; the listener is added under
			// c_listenerName so later viewers find and share it.
			try
			{
                if (m_listener == null)
				{
					m_listener = new ResultsTableListener();
					m_listener.Name = c_listenerName;
					Results.Listeners.Add(m_listener);
				} 
			}
			catch
			{
			}

            m_captionVisible = true;
            m_toolBarVisible = true;
            m_toolBarExpandButtonVisible = false;
            m_toolBarCollapseButtonVisible = false;
            m_toolBarRemoveButtonVisible = false;
            m_toolBarRenameButtonVisible = false;
            m_toolBarPropertiesButtonVisible = true;
            m_toolBarColumnsButtonVisible = true;
            m_toolBarSortButtonVisible = true;
            m_toolBarExportButtonVisible = true;
            m_toolBarPageSetupButtonVisible = false;
            m_toolBarPrintPreviewButtonVisible = false;
            m_toolBarPrintButtonVisible = true;
            m_toolBarOptionsButtonVisible = true;

            // The grid hides its header expand button and shows its remove button.
            m_resultsGrid.HeaderExpandButtonVisible = false;
            m_resultsGrid.HeaderRemoveButtonVisible = true;
            m_toolBar.ShowToolTips = true;
            // Toolbar text is saved before ShowToolBarText is set, so the ClearToolBarText and
            // RestoreToolBarText calls at the end of the constructor have saved text to put back.
            SaveToolBarText();
            ShowToolBarText = true;

			// The rename box is brought in front of the grid but kept hidden until it is needed.
			m_renameTextBox.BringToFront();
			m_renameTextBox.Visible = false;
			m_renameTextBox.TabStop = true;
			m_doubleLeaveProblem = false;

            m_recordMatch = null;
            m_startRecordMatch = null;

			// The table is requested with no record or start-record matches, the "." separator,
			// true, and this viewer as the last argument.
			m_dataTable = m_listener.GetDataTable(m_recordMatch, m_startRecordMatch, m_fieldSeparator, true, this);
			m_dataTable.TableName = c_title;

            // Column additions and removals on the table reach DataColumns_Changed.
            DataColumnCollection columns = m_dataTable.Columns;
            if (columns != null)
            {
    			columns.CollectionChanged += new CollectionChangeEventHandler(DataColumns_Changed);
            }
			if (m_listener != null)
			{
				// Dispose removes these handlers with new delegates on the same methods; delegate
				// equality by target and method makes that removal work.
				m_listener.CaptureCleared += new EventHandler(Listener_CaptureCleared);
			}
            if (m_listener != null)
            {
                m_listener.CaptureRecordKindChanged += new EventHandler(Listener_CaptureRecordKindChanged);
            }

			// Header menu groups: sort, column expand/collapse/remove/add,
			// width/rename/properties, then options. Each "-" item shows as a separator. The sort
			// items share their handlers with the toolbar sort menu built below.
			m_columnSortAscendingMenuItem = new MenuItem(ResMgr.ContextMenuSortAscendingTitle, new EventHandler(SortAscendingMenuItem_Clicked));
			m_columnSortDescendingMenuItem = new MenuItem(ResMgr.ContextMenuSortDescendingTitle, new EventHandler(SortDescendingMenuItem_Clicked));
			m_columnSortMenuItem = new MenuItem(ResMgr.ContextMenuSortTitle, new EventHandler(SortMenuItem_Clicked));
			m_dataGridHeaderMenu.MenuItems.Add(m_columnSortAscendingMenuItem);
			m_dataGridHeaderMenu.MenuItems.Add(m_columnSortDescendingMenuItem);
			m_dataGridHeaderMenu.MenuItems.Add(m_columnSortMenuItem);
			m_dataGridHeaderMenu.MenuItems.Add(new MenuItem("-"));

			m_columnExpandMenuItem = new MenuItem(ResMgr.ContextMenuExpandColumnTitle, new EventHandler(ExpandColumnMenuItem_Clicked));
			m_columnCollapseMenuItem = new MenuItem(ResMgr.ContextMenuCollapseColumnTitle, new EventHandler(CollapseColumnMenuItem_Clicked));
			m_columnRemoveMenuItem = new MenuItem(ResMgr.ContextMenuRemoveColumnTitle, new EventHandler(RemoveColumnMenuItem_Clicked));
			m_columnsMenuItem = new MenuItem(ResMgr.ContextMenuAddColumnTitle, new EventHandler(ColumnsMenuItem_Clicked));
			m_dataGridHeaderMenu.MenuItems.Add(m_columnExpandMenuItem);
			m_dataGridHeaderMenu.MenuItems.Add(m_columnCollapseMenuItem);
			m_dataGridHeaderMenu.MenuItems.Add(m_columnRemoveMenuItem);
			m_dataGridHeaderMenu.MenuItems.Add(m_columnsMenuItem);
			m_dataGridHeaderMenu.MenuItems.Add(new MenuItem("-"));

			m_columnWidthMenuItem = new MenuItem(ResMgr.ContextMenuColumnWidthTitle, new EventHandler(ColumnWidthMenuItem_Clicked));
			m_columnRenameMenuItem = new MenuItem(ResMgr.ContextMenuRenameColumnTitle, new EventHandler(RenameColumnMenuItem_Clicked));
			m_columnPropertiesMenuItem = new MenuItem(ResMgr.ContextMenuPropertiesTitle, new EventHandler(ColumnProperties_Clicked));
			m_dataGridHeaderMenu.MenuItems.Add(m_columnWidthMenuItem);
			m_dataGridHeaderMenu.MenuItems.Add(m_columnRenameMenuItem);
			m_dataGridHeaderMenu.MenuItems.Add(m_columnPropertiesMenuItem);
			m_dataGridHeaderMenu.MenuItems.Add(new MenuItem("-"));

			m_columnOptionsMenuItem = new MenuItem(ResMgr.ContextMenuOptionsTitle, new EventHandler(ColumnOptions_Clicked));
			m_dataGridHeaderMenu.MenuItems.Add(m_columnOptionsMenuItem);

			// Cell menu: copy, then use and ignore for the selected rows, then options.
			m_rowCopyMenuItem = new MenuItem(ResMgr.ContextMenuCopyTitle, new EventHandler(CopyRow_Clicked));
			m_dataGridCellMenu.MenuItems.Add(m_rowCopyMenuItem);
            m_dataGridCellMenu.MenuItems.Add(new MenuItem("-"));

			m_rowUseMenuItem = new MenuItem(ResMgr.ContextMenuUseSelectedRowsTitle, new EventHandler(UseRow_Clicked));
			m_dataGridCellMenu.MenuItems.Add(m_rowUseMenuItem);

			m_rowIgnoreMenuItem = new MenuItem(ResMgr.ContextMenuIgnoreSelectedRowsTitle, new EventHandler(IgnoreRow_Clicked));
			m_dataGridCellMenu.MenuItems.Add(m_rowIgnoreMenuItem);
            m_dataGridCellMenu.MenuItems.Add(new MenuItem("-"));

			// Same handler as the header menu's options item, so both menus open the same options.
			m_cellOptionsMenuItem = new MenuItem(ResMgr.ContextMenuOptionsTitle, new EventHandler(ColumnOptions_Clicked));
			m_dataGridCellMenu.MenuItems.Add(m_cellOptionsMenuItem);

			m_lastCanCopy = false;
			m_lastCanDialogColumns = false;
			m_lastCanSort = false;
			m_lastCanPrint = false;
			m_lastCanExport = false;

			m_defaultExportFile = string.Empty;
			m_defaultExportDirectory = string.Empty;
            m_progressDialog = null;
			m_updateProgressDelegate = new UpdateProgressDelegate(UpdateProgressDialog);
			m_closeProgressDelegate = new CloseProgressDelegate(CloseProgressDialog);

            m_exportOnlyMarkedAsUse = true;
            m_worksheet = null;
            m_includeHeaders = true;

			// Must follow GetDataTable: the grid binds to the table and returns the view that the
			// sorter below needs.
			m_dataView = m_resultsGrid.SetupDataSource(m_dataTable);
			m_loading = false;
			// Only a ResultsTable raises the load begin/end events; a plain DataTable skips these
			// subscriptions.
			ResultsTable resultsTable = m_dataTable as ResultsTable;
			if (resultsTable != null)
			{
				resultsTable.BeginLoadResults += new EventHandler(Table_BeginLoadData);
				resultsTable.EndLoadResults += new EventHandler(Table_EndLoadData);
			}

			m_sorter = new ResultsTableColumnSorter(m_resultsGrid, m_dataView, 3);

			// The grid's built-in sorting is turned off; sorting goes through m_sorter and the
			// sort menus.
			m_resultsGrid.AllowSorting = false;
			m_sortAscendingMenuItem = new MenuItem(ResMgr.ContextMenuAscendingTitle, new EventHandler(SortAscendingMenuItem_Clicked));
			m_sortDescendingMenuItem = new MenuItem(ResMgr.ContextMenuDecendingTitle, new EventHandler(SortDescendingMenuItem_Clicked));
			m_sortOrderMenuItem = new MenuItem(ResMgr.ContextMenuMultipleColumnsTitle, new EventHandler(SortMenuItem_Clicked));
			m_sortAscending = true;
			m_sortColumnsToolBarButtonMenu.MenuItems.Add(m_sortAscendingMenuItem);
			m_sortColumnsToolBarButtonMenu.MenuItems.Add(m_sortDescendingMenuItem);
			m_sortColumnsToolBarButtonMenu.MenuItems.Add(m_sortOrderMenuItem);

			m_captionBorderColor = SystemColors.ActiveCaptionText;
			m_captionBorderStyle = BorderStyle.None;
			m_captionText = c_title;
			// Header text is built for the grid's current column once the caption fields are set.
			UpdateHeaderText(m_resultsGrid.CurrentColumnIndex);

			// Toolbar text is cleared and then restored from what SaveToolBarText stored earlier.
			ClearToolBarText();
			RestoreToolBarText();
		}

        /// <summary>
		/// Default configuration settings used when the app.config file holds none:
        /// an empty "preferences" section.
		/// </summary>
		internal static IDictionary InitialConfigurationSettings
		{
			get
			{
				// A new pair of dictionaries is built on each get. HybridDictionary(true) compares
				// keys case-insensitively, so "Preferences" also matches.
				HybridDictionary preferences = new HybridDictionary(true);
				HybridDictionary settings = new HybridDictionary(true);
				settings.Add("preferences", preferences);
				return settings;
			}
		}

        /// <summary>
		/// This member initializes the control with the settings registered in the app.config 
        /// file for the "agilent.tmFramework.resultsVisualization/resultsTableViewer" section.
		/// </summary>
		private void SetupPropertiesFromConfig()
		{
			// Expects the section to come back as a dictionary of subsection dictionaries; any
			// other shape fails the cast and yields null.
			IDictionary settings = ConfigurationSettings.GetConfig("agilent.tmFramework.resultsVisualization") as IDictionary;
			if (settings != null)
			{
				settings = settings["resultsTableViewer"] as IDictionary;
			}
			// A missing section or subsection falls back to the defaults, which hold only an empty
			// "preferences" entry.
			if (settings == null)
			{
				settings = InitialConfigurationSettings;
			}
			Type type = typeof(ResultsTableViewer);
            foreach (DictionaryEntry entry in settings)
			{
				string keyName = entry.Key.ToString();
				// The "preferences" entry holds per-column settings rather than a property of this
				// control.
				if (keyName == "preferences")
                {
					SetupColumnsFromConfig(entry.Value as IDictionary);
				}
				else
                {
					// Keys name public properties of this control. If there is no exact match, the
					// first letter is upper-cased and the lookup is retried, so "captionText"
					// finds CaptionText. Keys that still match nothing are skipped.
					PropertyInfo propertyInfo = type.GetProperty(keyName);
					if (propertyInfo == null)
					{
						string newKeyName = keyName.Substring(0, 1).ToUpper() + keyName.Remove(0, 1);
						propertyInfo = type.GetProperty(newKeyName);
						if (propertyInfo == null)
						{
							continue;
						}
					}
					// Visible and Enabled are not set by config.
					if ( (keyName != "Visible") &&  (keyName != "Enabled") )
					{
						// Convert.ChangeType turns the config value into the property type, for
						// example the string "false" into a bool. Conversion or setter failures
						// are swallowed, so that property keeps its current value.
						try
						{
							Type propertyType = propertyInfo.PropertyType;
							propertyInfo.SetValue(this, Convert.ChangeType(entry.Value, propertyType), null);
						}
						catch
						{
						}
					}
				}
			}
		}

        /// <summary>
		/// This member initializes the columns with the settings registered in the app.config 
        /// file for the "agilent.tmFramework.resultsVisualization/resultsTableViewer/preferences" section.
		/// </summary>
		private void SetupColumnsFromConfig(IDictionary settings)
		{
			// A null preferences dictionary leaves every column unchanged.
			if (settings == null)
            {
				return;
			}
			foreach (DictionaryEntry entry in settings)
            {
				// Column keys are trimmed, so " Voltage " and "Voltage" name the same column;
				// blank keys and non-dictionary values are skipped.
				String columnName = entry.Key.ToString();
				if (columnName == null)
                {
					continue;
				}
				columnName = columnName.Trim();
				if (columnName.Length == 0)
                {
					continue;
				}
				IDictionary columnSettings = entry.Value as IDictionary;
				if (columnSettings == null)
                {
					continue;
				}
				// An existing preference for the column is updated in place; a new one is created
				// only when the grid has none.
				ResultsTablePreference preference = m_resultsGrid.Preferences[columnName];
				if (preference == null)
                {
					preference = new ResultsTablePreference();
				}
				Type type = typeof(ResultsTablePreference);
				foreach (DictionaryEntry columnEntry in columnSettings)
				{
					string keyName = columnEntry.Key.ToString();
					// Same lookup as for the control: exact name first, then with the first letter
					// upper-cased; unmatched keys are skipped.
					PropertyInfo propertyInfo = type.GetProperty(keyName);
					if (propertyInfo == null)
					{
						string newKeyName = keyName.Substring(0, 1).ToUpper() + keyName.Remove(0, 1);
						propertyInfo = type.GetProperty(newKeyName);
						if (propertyInfo == null)
						{
							continue;
						}
					}
					// A value that will not convert or set is ignored, and the remaining keys for
					// the column are still applied.
					try
					{
						Type propertyType = propertyInfo.PropertyType;
						propertyInfo.SetValue(preference, Convert.ChangeType(columnEntry.Value, propertyType), null);
					}
					catch
					{
					}
				}
				// The preference is written back to the grid even when it already came from there.
				// Errors from the assignment are swallowed, so one bad column does not stop the
				// rest.
				try
				{
					m_resultsGrid.Preferences[columnName] = preference;
				}
                catch
                {
                }
			}
		}

		/// <summary>
        /// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_listener != null)
				{
					// Locked because other viewers may share this listener and detach from it at
					// the same time.
					lock (m_listener)
					{
						m_listener.CaptureCleared -= new EventHandler(Listener_CaptureCleared);
                        m_listener.CaptureRecordKindChanged -= new EventHandler(Listener_CaptureRecordKindChanged);
                        // The table is handed back first, so TableCount below no longer counts
                        // this viewer.
                        if (m_dataTable != null)
                        {
                            m_listener.RemoveTable(m_dataTable);
                        }
						// Once no viewer holds a table, the listener is unregistered, and the next
						// viewer constructed creates a new one.
						if (m_listener.TableCount == 0)
						{
							Results.Listeners.Remove(m_listener);
						}
					}
				}
				if (components != null)
                {
                    components.Dispose();
				}
			}
			// Called whether or not disposing is true, so the base control always releases its own
			// resources.
			base.Dispose(disposing);
		}
	}
}
