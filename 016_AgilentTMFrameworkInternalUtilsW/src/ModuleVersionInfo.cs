/*
 * Lists every module loaded in the current process, with its file version, assembly version and
 * last-write time, in a user control. ResMgr lazily builds one shared ResourceManager and wraps
 * string lookups by key. ModuleVersionInfo fills the list once in OnLoad and can move rows whose
 * names start with a configurable prefix to the top. Column clicks toggle a per-column sort order,
 * and the nested ItemSorter reads the control's private sort column, prefix and order array to
 * compare rows. Selected rows can be copied to the clipboard as fixed-width text through the
 * context menu or Ctrl+C.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Text;
using System.Resources;

namespace Agilent.TMFramework.InternalUtils.WinForms
{

/// <summary>
/// Static-only holder for resource lookups; the private constructor keeps it from being
/// instantiated.
/// </summary>
internal sealed class ResMgr
{
	private ResMgr() {}

	internal static ResourceManager ResourceManager
	{
		// Goes through InitResourceManager, so the first read creates the shared manager.
		get { return InitResourceManager(); }
	}

	///////////////////////////////////////////////////////////////////////
	// Member variables

	private static ResourceManager s_rm;


	///////////////////////////////////////////////////////////////////////
	// Member functions

	private static ResourceManager InitResourceManager()
	{
		// Double-checked locking: the outer test skips the lock once s_rm exists, and the inner
		// test stops a second thread that waited on the lock from creating another manager.
		if (s_rm == null)
		{
			Type resType = typeof(ResMgr);
			lock (resType)
			{
				if (s_rm == null)
				{
					// The base name is the namespace plus ".Res", here
					// "Agilent.TMFramework.InternalUtils.WinForms.Res", looked up in the assembly
					// that holds ResMgr.
					string resFileName = resType.Namespace + ".Res";
					s_rm = new ResourceManager(resFileName, resType.Module.Assembly);
				}
			}
		}
		return s_rm;
	}

	//
	// Wraps the GetString() methods in the ResourceManager class
	//

	internal static string GetString(string name)
	{
		// Makes sure s_rm is set before it is dereferenced; a key that is not in the resources
		// gives null.
		if (s_rm == null)
			InitResourceManager();
		return s_rm.GetString(name);
	}

	internal static string GetString(string name, System.Globalization.CultureInfo culture)
	{
		if (s_rm == null)
			InitResourceManager();
		return s_rm.GetString(name, culture);
	}

	//
	// Wraps the GetObject() methods in the ResourceManager class
	//

	internal static object GetObject(string name)
	{
		if (s_rm == null) InitResourceManager();
		return s_rm.GetObject(name);
	}

	internal static object GetObject(string name, System.Globalization.CultureInfo culture)
	{
		if (s_rm == null) InitResourceManager();
		return s_rm.GetObject(name, culture);
	}

	
	//
	// Resource accessors
	//
		                
	internal static string StepStatus
	{
		get { return GetString("StepStatus"); }
	}


	internal static string ItemSorterEx_WrongType
	{
		get { return GetString("ItemSorterEx_WrongType"); }
	}


	internal static string ErrorConnectionFailed
	{
		get { return GetString("ErrorConnectionFailed"); }
	}


	internal static string ErrorConnectionStatus
	{
		get { return GetString("ErrorConnectionStatus"); }
	}


	internal static string ErrorUploadStatus
	{
		get { return GetString("ErrorUploadStatus"); }
	}

	
	internal static string ErrorReportSuccess
	{
		get { return GetString("ErrorReportSuccess"); }
	}
	

	internal static string ErrorReportFailed
	{
		get { return GetString("ErrorReportFailed"); }
	}
	

	internal static string AboutBox_VerInfoOpened
	{
		get { return GetString("AboutBox_VerInfoOpened"); }
	}


	internal static string AboutBox_VerInfoClosed
	{
		get { return GetString("AboutBox_VerInfoClosed"); }
	}


	internal static string ClipboardCopy_ModuleNameHdr
	{
		// The property name drops the "ModuleVerInfo_" prefix that the resource key carries.
		get { return GetString("ModuleVerInfo_ClipboardCopy_ModuleNameHdr"); }
	}


	internal static string ClipboardCopy_FileVersionHdr
	{
		get { return GetString("ModuleVerInfo_ClipboardCopy_FileVersionHdr"); }
	}


	internal static string ClipboardCopy_AssemblyVersionHdr
	{
		get { return GetString("ModuleVerInfo_ClipboardCopy_AssemblyVersionHdr"); }
	}


	internal static string ClipboardCopy_DateHdr
	{
		get { return GetString("ModuleVerInfo_ClipboardCopy_DateHdr"); }
	}


	// =========== Taskguide ===========

	internal static string ValidationEventHandlerError
	{
		get { return GetString("TaskGuide_ValidationEventHandlerError"); }
	}


	internal static string SchemaValidationEventHandlerError
	{
		get { return GetString("TaskGuide_SchemaValidationEventHandlerError"); }
	}


	internal static string ErrorConstructingTaskGuideContext
	{
		get { return GetString("TaskGuide_ErrorConstructingTaskGuideContext"); }
	}


	internal static string ErrorOpeningTaskGuideDefinition
	{
		get { return GetString("TaskGuide_ErrorOpeningTaskGuideDefinition"); }
	}


	internal static string BadXmlElementFound
	{
		get { return GetString("TaskGuide_BadXmlElementFound"); }
	}


	internal static string ErrorGettingResourceStream
	{
		get { return GetString("TaskGuide_ErrorGettingResourceStream"); }
	}


	internal static string ErrorLoadingSchemaDefinition
	{
		get { return GetString("TaskGuide_ErrorLoadingSchemaDefinition"); }
	}


	internal static string MissingContextNameAttribute
	{
		get { return GetString("TaskGuide_MissingContextNameAttribute"); }
	}


	internal static string ArgumentStringCannotBeNull
	{
		get { return GetString("TaskGuide_ArgumentStringCannotBeNull"); }
	}


	internal static string ArgumentStringCannotBeEmpty
	{
		get { return GetString("TaskGuide_ArgumentStringCannotBeEmpty"); }
	}


	internal static string TaskguideCaptionFormat
	{
		get { return GetString("TaskGuide_CaptionHeaderFormat"); }
	}


	internal static string TaskguideForwardButtonToolTip
	{
		get { return GetString("TaskGuide_ForwardButtonToolTip"); }
	}


	internal static string TaskguideBackButtonToolTip
	{
		get { return GetString("TaskGuide_BackButtonToolTip"); }
	}


	internal static string ElementNotExpected(string found, string expected, int line, int position)
	{
		// The resource text must use placeholders {0} to {3}, which are filled in the order found,
		// expected, line, position; a higher index makes string.Format throw FormatException.
		return string.Format(GetString("TaskGuide_ElementNotExpected"), found, expected, line, position);
	}


	internal static string AttributeMissing(string attribute, int line, int position)
	{
		// Same pattern with three arguments: {0} attribute, {1} line, {2} position.
		return string.Format(GetString("TaskGuide_AttributeMissing"), attribute, line, position);
	}
}

public class ModuleVersionInfo : System.Windows.Forms.UserControl
{
	private System.Windows.Forms.ColumnHeader m_fileVersionColumnHeader;
	private System.Windows.Forms.ColumnHeader m_dateColumnHeader;
	private System.Windows.Forms.ColumnHeader m_assemblyVersionColumnHeader;
	private System.Windows.Forms.ListView m_modulesListView;
	private System.Windows.Forms.ColumnHeader m_moduleNameColumnHeader;

	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;
	
	/// <summary>
	/// Never null, because the ModulePrefix setter turns null into an empty string.
	/// </summary>
	private string m_modulePrefix;
	/// <summary>
	/// Rows matched against the prefix in OnLoad, kept in the order they were added.
	/// </summary>
	private ArrayList m_prefixItems;
	/// <summary>
	/// Column index that ItemSorter compares on; it starts at 0, the module name column.
	/// </summary>
	private int m_sortColumn;
	private ItemSorter m_itemSorter;
	private System.Windows.Forms.ContextMenu m_contextMenu;
	private System.Windows.Forms.MenuItem m_copyMenuItem;
	/// <summary>
	/// One sort order per column, indexed by column number; entries start as None except column 0.
	/// </summary>
	private System.Windows.Forms.SortOrder[] m_lastSortOrder;

	public ModuleVersionInfo()
	{
		// This call is required by the Windows.Forms Designer.
		InitializeComponent();

		m_modulePrefix = string.Empty;
		m_prefixItems = new ArrayList();

		// Created after InitializeComponent because it needs the list view that method builds.
		m_itemSorter = new ItemSorter(this, m_modulesListView);
		m_modulesListView.ListViewItemSorter = m_itemSorter;
		m_lastSortOrder = new SortOrder[m_modulesListView.Columns.Count];
		// Column 0 starts as the designer's Ascending, so the first click on the name column gives
		// Descending, while the other columns start as None and give Ascending.
		m_lastSortOrder[0] = m_modulesListView.Sorting;
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing) {
			if ( components != null ) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ModuleVersionInfo));
			this.m_modulesListView = new System.Windows.Forms.ListView();
			this.m_moduleNameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_fileVersionColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_assemblyVersionColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_dateColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.m_contextMenu = new System.Windows.Forms.ContextMenu();
			this.m_copyMenuItem = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// m_modulesListView
			// 
			this.m_modulesListView.AccessibleDescription = ((string)(resources.GetObject("m_modulesListView.AccessibleDescription")));
			this.m_modulesListView.AccessibleName = ((string)(resources.GetObject("m_modulesListView.AccessibleName")));
			this.m_modulesListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("m_modulesListView.Alignment")));
			this.m_modulesListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_modulesListView.Anchor")));
			this.m_modulesListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_modulesListView.BackgroundImage")));
			this.m_modulesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.m_moduleNameColumnHeader,
																								 this.m_fileVersionColumnHeader,
																								 this.m_assemblyVersionColumnHeader,
																								 this.m_dateColumnHeader});
			this.m_modulesListView.ContextMenu = this.m_contextMenu;
			this.m_modulesListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_modulesListView.Dock")));
			this.m_modulesListView.Enabled = ((bool)(resources.GetObject("m_modulesListView.Enabled")));
			this.m_modulesListView.Font = ((System.Drawing.Font)(resources.GetObject("m_modulesListView.Font")));
			this.m_modulesListView.FullRowSelect = true;
			this.m_modulesListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_modulesListView.ImeMode")));
			this.m_modulesListView.LabelWrap = ((bool)(resources.GetObject("m_modulesListView.LabelWrap")));
			this.m_modulesListView.Location = ((System.Drawing.Point)(resources.GetObject("m_modulesListView.Location")));
			this.m_modulesListView.Name = "m_modulesListView";
			this.m_modulesListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_modulesListView.RightToLeft")));
			this.m_modulesListView.Size = ((System.Drawing.Size)(resources.GetObject("m_modulesListView.Size")));
			this.m_modulesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_modulesListView.TabIndex = ((int)(resources.GetObject("m_modulesListView.TabIndex")));
			this.m_modulesListView.Text = resources.GetString("m_modulesListView.Text");
			this.m_modulesListView.View = System.Windows.Forms.View.Details;
			this.m_modulesListView.Visible = ((bool)(resources.GetObject("m_modulesListView.Visible")));
			this.m_modulesListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModulesListBoxKeyDownHandler);
			this.m_modulesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ColumnClickHandler);
			// 
			// m_moduleNameColumnHeader
			// 
			this.m_moduleNameColumnHeader.Text = resources.GetString("m_moduleNameColumnHeader.Text");
			this.m_moduleNameColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_moduleNameColumnHeader.TextAlign")));
			this.m_moduleNameColumnHeader.Width = ((int)(resources.GetObject("m_moduleNameColumnHeader.Width")));
			// 
			// m_fileVersionColumnHeader
			// 
			this.m_fileVersionColumnHeader.Text = resources.GetString("m_fileVersionColumnHeader.Text");
			this.m_fileVersionColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_fileVersionColumnHeader.TextAlign")));
			this.m_fileVersionColumnHeader.Width = ((int)(resources.GetObject("m_fileVersionColumnHeader.Width")));
			// 
			// m_assemblyVersionColumnHeader
			// 
			this.m_assemblyVersionColumnHeader.Text = resources.GetString("m_assemblyVersionColumnHeader.Text");
			this.m_assemblyVersionColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_assemblyVersionColumnHeader.TextAlign")));
			this.m_assemblyVersionColumnHeader.Width = ((int)(resources.GetObject("m_assemblyVersionColumnHeader.Width")));
			// 
			// m_dateColumnHeader
			// 
			this.m_dateColumnHeader.Text = resources.GetString("m_dateColumnHeader.Text");
			this.m_dateColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_dateColumnHeader.TextAlign")));
			this.m_dateColumnHeader.Width = ((int)(resources.GetObject("m_dateColumnHeader.Width")));
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.m_copyMenuItem});
			this.m_contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_contextMenu.RightToLeft")));
			this.m_contextMenu.Popup += new System.EventHandler(this.ConextMenuPopupHandler);
			// 
			// m_copyMenuItem
			// 
			this.m_copyMenuItem.Enabled = ((bool)(resources.GetObject("m_copyMenuItem.Enabled")));
			this.m_copyMenuItem.Index = 0;
			this.m_copyMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("m_copyMenuItem.Shortcut")));
			this.m_copyMenuItem.ShowShortcut = ((bool)(resources.GetObject("m_copyMenuItem.ShowShortcut")));
			this.m_copyMenuItem.Text = resources.GetString("m_copyMenuItem.Text");
			this.m_copyMenuItem.Visible = ((bool)(resources.GetObject("m_copyMenuItem.Visible")));
			this.m_copyMenuItem.Click += new System.EventHandler(this.CopyMenuItemClickHandler);
			// 
			// ModuleVersionInfo
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_modulesListView});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ModuleVersionInfo";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
	#endregion

	[DescriptionAttribute("Modules starting with this string are displayed at top of list.  NOTE: Setting this value will disable automatic sorting of the list.")]
	[CategoryAttribute("Behavior")]
    [DefaultValue("")]
	public string ModulePrefix
	{
		get
		{
			return m_modulePrefix;
		}
		set
		{
			if (value != null && value != string.Empty)
			{
				// A non-empty prefix turns off the list view's own sorting so the prefix-first
				// order built in OnLoad is kept; an empty or null prefix restores Ascending.
				m_modulesListView.Sorting = SortOrder.None;
			}
			else
			{
				m_modulesListView.Sorting = SortOrder.Ascending;
			}
			m_modulePrefix = (value != null ? value : string.Empty);
		}
	}

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int SortColumn
	{
		get
		{
			return m_sortColumn;
		}
		set
		{
			// Accepts only 0 to Columns.Count - 1, which is 0 to 3 with the four designer columns.
			if (value < 0 || value >= m_modulesListView.Columns.Count)
			{
				throw new ArgumentOutOfRangeException("SortColumn");
			}
			m_sortColumn = value;
		}
	}

	public void SetColumnSortOrder(int column, SortOrder sortOrder)
	{
		if (column < 0 || column >= m_modulesListView.Columns.Count)
		{
			throw new ArgumentOutOfRangeException("column");
		}
		// Presets the order that ColumnClickHandler toggles from and ItemSorter reads.
		m_lastSortOrder[column] = sortOrder;
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		// In the designer the host process's modules are not listed.
		if (this.Site != null && this.Site.DesignMode)
		{
			return;
		}

		// The saved cursor is restored in finally even if listing throws.
		Cursor currentCursor = this.Cursor;
		try
		{
			this.Cursor = Cursors.WaitCursor;

			// Matching is case-insensitive because both the prefix and each module name are
			// lowercased.
			string prefix = m_modulePrefix.ToLower();

			// Maps a module's full path to its assembly's version text; when two assemblies report
			// the same path, the first one seen is kept.
			Hashtable assemblyPathHash = new Hashtable(Process.GetCurrentProcess().Modules.Count);
			AppDomain appDomain = AppDomain.CurrentDomain;
			Assembly[] assemblies = appDomain.GetAssemblies();
			foreach (Assembly assembly in assemblies)
			{
				Module[] modules = assembly.GetModules(true);
				foreach (Module module in modules)
				{
					if (!assemblyPathHash.Contains(module.FullyQualifiedName))
					{
						assemblyPathHash.Add(module.FullyQualifiedName, assembly.GetName().Version.ToString());
					}
				}
			}

			foreach (ProcessModule pm in Process.GetCurrentProcess().Modules)
			{
				// Subitems are added as name, file version, assembly version, date to match column
				// order, since the sorter and the copy code index SubItems 0 to 3.
				ListViewItem item = new ListViewItem();
				item.Text = pm.ModuleName;

				// FileVersion
				FileVersionInfo fileVersionInfo = pm.FileVersionInfo;
				// Built from the numeric parts, for example 5, 1, 2600, 0 gives "5.1.2600.0".
				string fileVersion = string.Format("{0}.{1}.{2}.{3}",
					fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart, fileVersionInfo.FileBuildPart, fileVersionInfo.FilePrivatePart);
				item.SubItems.Add(fileVersion);

				// AssemblyVersion
				// Modules that are not .NET assemblies will not be found in the hash table
				if (assemblyPathHash.Contains(pm.FileName))
				{
					string assemblyVersion = (string)assemblyPathHash[pm.FileName];
					item.SubItems.Add(assemblyVersion);
				}
				else
				{
					item.SubItems.Add("");
				}

				// Date
				DateTime dateTime = File.GetLastWriteTime(pm.FileName);
				// Zero-padded, year-first text, so comparing the strings orders the date column by
				// time.
				string date = dateTime.ToString("yyyy-MM-dd  HH:mm:ss tt");
				item.SubItems.Add(date);

				m_modulesListView.Items.Add(item);

				string lowerModuleName = pm.ModuleName.ToLower();
				// An empty prefix matches no module.
				if (prefix != string.Empty && lowerModuleName.StartsWith(prefix))
				{
					m_prefixItems.Add(item);
				}
			}

			// Move items with prefix to top of list
			for (int ndx = m_prefixItems.Count; ndx > 0; --ndx)
			{
				// Walking from last to first and inserting each at index 0 keeps the matches in
				// their original order: for matches A, B, C, C goes first, then B before it, then
				// A, giving A, B, C.
				ListViewItem item = (ListViewItem)m_prefixItems[ndx - 1];
				m_modulesListView.Items.Remove(item);
				m_modulesListView.Items.Insert(0, item);
			}
		}
		finally
		{
			this.Cursor = currentCursor;
		}
	}

	private void ColumnClickHandler(object sender, System.Windows.Forms.ColumnClickEventArgs e)
	{
		// The clicked column becomes the sort column before its order is toggled.
		m_sortColumn = e.Column;
		// Any order other than Ascending becomes Ascending, and Ascending becomes Descending.
		if (m_lastSortOrder[m_sortColumn] == SortOrder.None || m_lastSortOrder[m_sortColumn] != SortOrder.Ascending)
		{
			m_lastSortOrder[m_sortColumn] = SortOrder.Ascending;
		}
		else
		{
			m_lastSortOrder[m_sortColumn] = SortOrder.Descending;
		}

		// Re-sorts through ItemSorter, which reads the state just updated.
		m_modulesListView.Sort();
	}

	private void ConextMenuPopupHandler(object sender, System.EventArgs e)
	{
		// Copy is enabled only while at least one row is selected.
		if (m_modulesListView.SelectedItems.Count > 0)
		{
			m_copyMenuItem.Enabled = true;
		}
		else
		{
			m_copyMenuItem.Enabled = false;
		}
	}

	private void CopyMenuItemClickHandler(object sender, System.EventArgs e)
	{
		CopySelectedItemsToClipboard();
	}

	private void ModulesListBoxKeyDownHandler(object sender, System.Windows.Forms.KeyEventArgs e)
	{
		// Ctrl+A selects every row, and Ctrl+C does the same as the Copy menu item.
		if (e.Control && e.KeyCode == Keys.A)
		{
			foreach (ListViewItem item in m_modulesListView.Items)
			{
				item.Selected = true;
			}
		}
		else if (e.Control && e.KeyCode == Keys.C)
		{
			CopySelectedItemsToClipboard();
		}
	}

	private void CopySelectedItemsToClipboard()
	{
		if (m_modulesListView.SelectedItems.Count > 0)
		{
			StringBuilder sb = new StringBuilder();

			string hdr1 = ResMgr.ClipboardCopy_ModuleNameHdr;
			string hdr2 = ResMgr.ClipboardCopy_FileVersionHdr;
			string hdr3 = ResMgr.ClipboardCopy_AssemblyVersionHdr;
			string hdr4 = ResMgr.ClipboardCopy_DateHdr;
			// Header and rows are left-aligned in widths 60, 20, 20 and 25, joined by spaces and
			// ended with CRLF; longer values are not cut, so they push the later columns right.
			sb.AppendFormat("{0,-60} {1,-20} {2,-20} {3,-25}\r\n", hdr1, hdr2, hdr3, hdr4);
			
			foreach (ListViewItem item in m_modulesListView.SelectedItems)
			{
				ListViewItem.ListViewSubItemCollection subItems = item.SubItems;
			
				// A comma follows each of the first three values, for example "app.exe," padded to
				// 60 characters.
				string item1 = subItems[0].Text + ",";
				string item2 = subItems[1].Text + ",";
				string item3 = subItems[2].Text + ",";
				string item4 = subItems[3].Text;
				sb.AppendFormat("{0,-60} {1,-20} {2,-20} {3,-25}\r\n", item1, item2, item3, item4);
			}

			string text = sb.ToString();
			// the Clipboard might be busy...
			try
			{
				// Passing true asks for the data to stay on the clipboard after the application
				// exits; if setting it throws, the exception is swallowed and nothing is copied.
				Clipboard.SetDataObject(text, true);
			}
			catch (ExternalException) { /* Not much to do at this point */ }
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// Nested so it can read the control's private sort column, prefix and sort-order fields.
	/// </summary>
	private class ItemSorter : IComparer
	{

		public ItemSorter(ModuleVersionInfo parent, ListView listView)
		{
			m_parent = parent;
			m_listView = listView;
		}

		public int Compare(object x, object y)
		{
			// Both arguments must be ListViewItem; otherwise an ArgumentException names the
			// argument that failed.
			ListViewItem item1 = x as ListViewItem;
			ListViewItem item2 = y as ListViewItem;
			if (item1 == null)
			{
				throw new ArgumentException(ResMgr.ItemSorterEx_WrongType, "x");
			}
			if (item2 == null)
			{
				throw new ArgumentException(ResMgr.ItemSorterEx_WrongType, "y");
			}

			// [IComparable] but string anyway
			int sortColumn = m_parent.m_sortColumn;
			IComparable item1Text = (IComparable)item1.SubItems[sortColumn].Text;
			IComparable item2Text = (IComparable)item2.SubItems[sortColumn].Text;

			// When sorting by name with a prefix, a matching row comes before a non-matching one
			// in either direction; with prefix "abc", "abcCore.dll" against "zlib.dll" gives -1
			// even when sorting Descending.
			if (sortColumn == 0 && m_parent.m_modulePrefix != string.Empty)
			{
				string prefix = m_parent.m_modulePrefix.ToLower();
				if (item1.SubItems[0].Text.ToLower().StartsWith(prefix) && !item2.SubItems[0].Text.ToLower().StartsWith(prefix))
				{
					return -1;
				}
				else
					if (item2.SubItems[0].Text.ToLower().StartsWith(prefix) && !item1.SubItems[0].Text.ToLower().StartsWith(prefix))
				{
					return 1;
				}
			}

			// Any order other than Ascending, None included, swaps the operands and sorts
			// descending.
			if (m_parent.m_lastSortOrder[sortColumn] == SortOrder.Ascending)
			{
				return item1Text.CompareTo(item2Text);
			}
			else
			{
				return item2Text.CompareTo(item1Text);
			}
		}

		private ModuleVersionInfo m_parent;
		private ListView m_listView;
	}
}
}
