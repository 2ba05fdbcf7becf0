/*
 * Hosts one chart or report at a time inside a bordered panel, beneath an optional caption label
 * and tool bar. On load, viewer settings are copied from the configuration section onto this
 * control's public properties. The graph list is then built by creating each configured
 * ResultsControl type through reflection and binding it to a shared ResultsTableViewer. Selecting
 * a graph suspends and hides the previous one and moves the capability event subscriptions and the
 * shared PrintDocument to the new one. Tool bar clicks, context menu items and the public command
 * methods all reach the active graph only after checking its capability flags. Capability change
 * events fire only on transitions recorded in cached fields, and RealignControls recomputes the
 * stacked layout whenever a visibility or font setting changes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;
using System.Drawing.Printing;
using System.Threading;
using System.Reflection;

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// The results control viewer can show a table of similiar chart and report controls.
	/// It supports editing of title area graphic properties and manages the visibility of the available charts and reports.
	/// </summary>
	[ToolboxBitmapAttribute(typeof(ResultsControlViewer))]
	public class ResultsControlViewer : System.Windows.Forms.UserControl
	{
		// private constants and data

		private const string c_title = "Graphs and Reports";
		/// <summary>
		/// Requested visibility of the caption and tool bar. RealignControls copies these onto the
		/// child controls, so the children's Visible values are derived from these fields and not
		/// the other way round.
		/// </summary>
		private bool m_captionVisible = true;
        private bool m_toolBarVisible = true;

		/// <summary>
		/// Positions of the buttons in m_toolBar.Buttons, in the order InitializeComponent adds
		/// them. ToolBar_ButtonClick switches on IndexOf, so reordering the buttons means changing
		/// these numbers to match. The two separators occupy positions 2 and 7 even though clicking
		/// them does nothing.
		/// </summary>
		private const int c_selectGraphToolBarButton = 0;
		private const int c_propertiesToolBarButton = 1;
		private const int c_separatorToolBar1 = 2;
		private const int c_pageSetupToolBarButton = 3;
		private const int c_printPreviewToolBarButton = 4;
		private const int c_printToolBarButton = 5;
		private const int c_saveToolBarButton = 6;
		private const int c_separatorToolBar2 = 7;
		private const int c_optionsToolBarButton = 8;
		/// <summary>
		/// Distance in m_toolBarImageList between a button's normal image and its greyed image.
		/// UpdateImage adds or subtracts it, so a button that uses image 3 shows image 10 while it
		/// is disabled.
		/// </summary>
		private const int c_greyOffsetImage = 7;
		/// <summary>
		/// Requested visibility of each tool bar button. RealignControls applies these and also
		/// derives the two separators from them. Save, page setup and print preview start hidden.
		/// </summary>
		private bool m_toolBarSelectGraphButtonVisible = true;
		private bool m_toolBarSaveButtonVisible = false;
		private bool m_toolBarPageSetupButtonVisible = false;
		private bool m_toolBarPrintPreviewButtonVisible = false;
		private bool m_toolBarPrintButtonVisible = true;
		private bool m_toolBarPropertiesButtonVisible = true;
		private bool m_toolBarOptionsButtonVisible = true;

		/// <summary>
		/// Fixed part of the header. UpdateHeaderText appends the active graph's caption after it.
		/// </summary>
		private string m_captionText = c_title;
		private Color m_captionBorderColor = SystemColors.ActiveCaptionText;
		private BorderStyle m_captionBorderStyle = BorderStyle.None;
		/// <summary>
		/// Lower bound for the caption width. RealignControls resets it to the panel's client
		/// width, and MainPanel_Resize reuses it.
		/// </summary>
		private int m_minimumCaptionLabelWidth = 0;
		/// <summary>
		/// Saved button labels. ClearToolBarText removes the text and RestoreToolBarText puts it
		/// back from here. An empty string means nothing was saved, and that button's text is left
		/// alone on restore.
		/// </summary>
		private string m_selectGraphToolBarButtonText = "";
		private string m_propertiesToolBarButtonText = "";
		private string m_pageSetupToolBarButtonText = "";
		private string m_printPreviewToolBarButtonText = "";
		private string m_printToolBarButtonText = "";
		private string m_saveToolBarButtonText = "";
		private string m_optionsToolBarButtonText = "";

		/// <summary>
		/// Border settings for the graph area. A FixedSingle border is painted by GraphBorder_Paint
		/// in this color rather than by the panel itself.
		/// </summary>
		private Color m_graphBorderColor = SystemColors.AppWorkspace;
		private BorderStyle m_graphBorderStyle = BorderStyle.None;

		/// <summary>
		/// Update priority pushed to every loaded graph, both when set and when LoadResultControls
		/// creates a graph.
		/// </summary>
		private ThreadPriority m_priority;
		/// <summary>
		/// Last capability values reported through the Can...Changed and UpdatesAreSuspendedChanged
		/// events. The Notify methods compare against these, so each event fires once per
		/// transition rather than on every RefreshEditorState call.
		/// </summary>
		private bool m_lastCanDialogProperties = false;
		private bool m_lastCanCut = false;
		private bool m_lastCanCopy = false;
		private bool m_lastCanPaste = false;
		private bool m_lastCanDelete = false;
		private bool m_lastCanPrint = false;
		private bool m_lastCanSave = false;
		private bool m_lastUpdatesAreSuspended = false;

		/// <summary>
		/// Context menu entries kept as fields so ContextMenu_Popup can enable or check them each
		/// time the menu opens.
		/// </summary>
		private MenuItem m_selectGraphMenuItem = null;
		private MenuItem m_pageSetupMenuItem = null;
		private MenuItem m_printPreviewMenuItem = null;
		private MenuItem m_printMenuItem = null;
		private MenuItem m_saveMenuItem = null;
		private MenuItem m_copyMenuItem = null;
		private MenuItem m_suspendMenuItem = null;
		private MenuItem m_propertiesMenuItem = null;
		private MenuItem m_optionsMenuItem = null;

		/// <summary>
		/// m_resultControls holds every graph LoadResultControls created; m_quickPickControls holds
		/// those offered in the select-graph drop-down. Both lists are replaced wholesale when the
		/// selection dialog closes with OK.
		/// </summary>
		private ArrayList m_resultControls;
		private ArrayList m_quickPickControls;
		/// <summary>
		/// The graph currently shown, or null when none is shown, which includes the time the
		/// private table viewer fills the panel. Every command and capability property reads this
		/// field.
		/// </summary>
		private ResultsControl m_activeControl;
		private ResultsTableViewer m_tableViewer;
		/// <summary>
		/// True only when the ResultsTableViewer getter created the viewer itself and placed it
		/// inside m_resultsControlPanel. Such a viewer gets its own drop-down entry, and it is
		/// removed from the panel when a caller assigns a different viewer.
		/// </summary>
		private bool m_usingPrivateTableViewer;

		private System.Windows.Forms.ToolBar m_toolBar;
		private System.Windows.Forms.ToolBarButton m_selectGraphToolBarButton;
		private System.Windows.Forms.ToolBarButton m_propertiesToolBarButton;
		private System.Windows.Forms.ToolBarButton m_separator1;
		private System.Windows.Forms.ToolBarButton m_pageSetupToolBarButton;
		private System.Windows.Forms.ToolBarButton m_printPreviewToolBarButton;
		private System.Windows.Forms.ToolBarButton m_printToolBarButton;
		private System.Windows.Forms.ToolBarButton m_saveToolBarButton;
		private System.Windows.Forms.ToolBarButton m_separator2;
		private System.Windows.Forms.ToolBarButton m_optionsToolBarButton;
		private System.Windows.Forms.Panel m_resultsPanel;
		private System.Windows.Forms.Panel m_resultsControlPanel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu m_contextMenu;
		private System.Windows.Forms.ContextMenu m_selectGraphToolBarButtonMenu;
		private System.Windows.Forms.Label m_captionLabel;
		private System.Windows.Forms.ImageList m_toolBarImageList;
		private System.Drawing.Printing.PrintDocument m_printDocument;

		/// <summary>
		/// The constructor that sets up the results control viewer.
		/// All of the default smart graphs and reports are included if available with references to the other library assemblies used by the application.
		/// </summary>
		public ResultsControlViewer()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// A capacity of 20 only avoids early resizing; the lists grow beyond it as needed.
			m_resultControls = new ArrayList(20);
			m_quickPickControls = new ArrayList(20);
			m_activeControl = null;
			m_tableViewer = null;
			m_usingPrivateTableViewer = false;
			m_priority = System.Threading.ThreadPriority.Normal;

			m_captionVisible = true;
			m_toolBarVisible = true;
			m_toolBarSelectGraphButtonVisible = true;
			m_toolBarPageSetupButtonVisible = false;
			m_toolBarPrintPreviewButtonVisible = false;
			m_toolBarPrintButtonVisible = true;
			m_toolBarSaveButtonVisible = false;
			m_toolBarPropertiesButtonVisible = true;
			m_toolBarOptionsButtonVisible = true;
			m_captionBorderColor = SystemColors.ActiveCaptionText;
			m_captionBorderStyle = BorderStyle.None;

			// SaveToolBarText captures the labels loaded from resources before anything can clear
			// them. The ShowToolBarText setter acts only if the current state differs from true.
			m_toolBar.ShowToolTips = true;
			SaveToolBarText();
			ShowToolBarText = true;

			m_graphBorderColor = SystemColors.AppWorkspace;
			m_graphBorderStyle = BorderStyle.None;

			// The context menu entries are built here rather than in InitializeComponent, with
			// titles from ResMgr. Each "-" entry is a separator.
			m_selectGraphMenuItem = new MenuItem(
				ResMgr.ContextMenuSelectGraphTitle, new System.EventHandler(SelectGraphMenuItem_Clicked));
			m_contextMenu.MenuItems.Add(m_selectGraphMenuItem);
			m_contextMenu.MenuItems.Add(new MenuItem("-"));
			m_copyMenuItem = new MenuItem(ResMgr.ContextMenuCopyTitle, new System.EventHandler(CopyMenuItem_Clicked));
			m_contextMenu.MenuItems.Add(m_copyMenuItem);
			m_contextMenu.MenuItems.Add(new MenuItem("-"));
			m_pageSetupMenuItem = new MenuItem(ResMgr.ContextMenuPageSetupTitle, new System.EventHandler(PageSetupMenuItem_Clicked));
			m_contextMenu.MenuItems.Add(m_pageSetupMenuItem);
			m_printPreviewMenuItem = new MenuItem(ResMgr.ContextMenuPrintPreviewTitle, new System.EventHandler(PrintPreviewMenuItem_Clicked));
			m_contextMenu.MenuItems.Add(m_printPreviewMenuItem);
			m_printMenuItem = new MenuItem(ResMgr.ContextMenuPrintTitle, new System.EventHandler(PrintMenuItem_Clicked));
			m_contextMenu.MenuItems.Add(m_printMenuItem);
			m_saveMenuItem = new MenuItem(ResMgr.ContextMenuSaveTitle, new System.EventHandler(SaveMenuItem_Clicked));
			m_contextMenu.MenuItems.Add(m_saveMenuItem);
			m_contextMenu.MenuItems.Add(new MenuItem("-"));
			m_suspendMenuItem = new MenuItem(ResMgr.ContextMenuSuspendedTitle, new System.EventHandler(SuspendMenuItem_Clicked));
			m_contextMenu.MenuItems.Add(m_suspendMenuItem);
			m_propertiesMenuItem = new MenuItem(ResMgr.ContextMenuPropertiesTitle, new System.EventHandler(PropertiesMenuItem_Clicked));
			m_contextMenu.MenuItems.Add(m_propertiesMenuItem);
			m_contextMenu.MenuItems.Add(new MenuItem("-"));
			m_optionsMenuItem = new MenuItem(ResMgr.ContextMenuOptionsTitle, new System.EventHandler(OptionsMenuItem_Clicked));
			m_contextMenu.MenuItems.Add(m_optionsMenuItem);

			// Every cached capability starts false, so the first RefreshEditorState raises change
			// events only for capabilities that report true.
			m_lastCanDialogProperties = false;
			m_lastCanCut = false;
			m_lastCanCopy = false;
			m_lastCanPaste = false;
			m_lastCanDelete = false;
			m_lastCanPrint = false;
			m_lastCanSave = false;
			m_lastUpdatesAreSuspended = false;
			// Clearing and then restoring the text returns the tool bar's ButtonSize to its
			// automatic value along the way, so the button sizes are recomputed for the restored
			// labels. RestoreToolBarText then calls RealignControls to lay out the whole control.
			ClearToolBarText();
			RestoreToolBarText();
			RealignControls();
		}

        internal static IDictionary InitialConfigurationSettings
        {
            get
            {
                // Each graph entry works as follows: "name" becomes the caption, "type" must
                // resolve through Type.GetType to a ResultsControl subclass, and "visible" decides
                // whether the graph appears in the quick-pick drop-down.
                HybridDictionary normalizedProgressReport = new HybridDictionary();
                normalizedProgressReport["name"] = "Normalized Progress";
                normalizedProgressReport["type"] = "Agilent.TMFramework.ResultsVisualization.ResultsProgressReport";
                normalizedProgressReport["visible"] = "true";
                HybridDictionary resultsHistogram = new HybridDictionary();
                resultsHistogram["name"] = "Histogram";
                resultsHistogram["type"] = "Agilent.TMFramework.ResultsVisualization.ResultsHistogram";
                resultsHistogram["visible"] = "true";
                HybridDictionary resultsLimitChart = new HybridDictionary();
                resultsLimitChart["name"] = "Limit Chart";
                resultsLimitChart["type"] = "Agilent.TMFramework.ResultsVisualization.ResultsLimitChart";
                resultsLimitChart["visible"] = "true";
                HybridDictionary resultsControlExample = new HybridDictionary();
                resultsControlExample["name"] = "Example Custom Chart";
                resultsControlExample["type"] = "Agilent.TMFramework.ResultsVisualization.ResultsControlExample";
                // The example chart is still created and listed, but it stays out of the
                // quick-pick drop-down, because only the exact string "true" marks a graph for it.
                resultsControlExample["visible"] = "false";
                // Each key in the graphs table matches its entry's "name". With only four entries
                // a HybridDictionary stays list-backed, so the graphs enumerate in the order they
                // are added here.
                HybridDictionary graphs = new HybridDictionary();
                graphs.Add("Normalized Progress", normalizedProgressReport);
                graphs.Add("Histogram", resultsHistogram);
                graphs.Add("Limit Chart", resultsLimitChart);
                graphs.Add("Example Custom Chart", resultsControlExample);
                HybridDictionary settings = new HybridDictionary();
                // "default" names the caption that is selected after loading. It takes effect only
                // if it matches the caption of a graph in the quick-pick list.
                settings.Add("default", "Normalized Progress");
                settings.Add("graphs", graphs);
                return settings;
            }
        }

		/// <summary>
		/// Copies the top-level entries of the resultsControlViewer configuration onto this
		/// control's public properties by reflection. The graph entries are handled later by
		/// LoadResultControls.
		/// </summary>
		private void SetupPropertiesFromConfig()
		{
			// If the section is not an IDictionary, or it has no resultsControlViewer dictionary,
			// the built-in settings are used instead. Those settings contain only "graphs" and
			// "default", so in that case no property is set here.
			IDictionary d = ConfigurationSettings.GetConfig("agilent.tmFramework.resultsVisualization") as IDictionary;
			if (d != null) d = d["resultsControlViewer"] as IDictionary;
            if (d == null) d = InitialConfigurationSettings;
			Type t = typeof(ResultsControlViewer);
			foreach (DictionaryEntry kvp in d)
			{
				string name = kvp.Key.ToString();
				// These two keys are consumed by LoadResultControls and are not property names.
				if (name == "graphs" || name == "default")
					continue;
				// The lookup is case-sensitive. A camel-case key such as "captionText" misses on
				// the first try and is retried as "CaptionText". Keys that name no public property
				// are skipped.
				PropertyInfo pi = t.GetProperty(name);
				if (pi == null)
				{
					string newName = name.Substring(0,1).ToUpper() + name.Remove(0,1);
					pi = t.GetProperty(newName);
					if (pi == null)
						continue;
				}
				if (name == "Visible" || name == "Enabled")
					continue;
				try
				{
					// Config values arrive as strings, so Convert.ChangeType handles targets such
					// as bool, int or string, where "true" becomes true. Conversions that throw,
					// such as those to enum or Color properties, leave the property unchanged
					// without any report.
					Type pt = pi.PropertyType;
					pi.SetValue(this, Convert.ChangeType(kvp.Value, pt), null);
				}
				catch { }
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; it owns the image list. Child controls
			// are disposed by the base class.
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsControlViewer));
			this.m_resultsPanel = new System.Windows.Forms.Panel();
			this.m_contextMenu = new System.Windows.Forms.ContextMenu();
			this.m_captionLabel = new System.Windows.Forms.Label();
			this.m_resultsControlPanel = new System.Windows.Forms.Panel();
			this.m_toolBar = new System.Windows.Forms.ToolBar();
			this.m_selectGraphToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_selectGraphToolBarButtonMenu = new System.Windows.Forms.ContextMenu();
			this.m_propertiesToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_separator1 = new System.Windows.Forms.ToolBarButton();
			this.m_pageSetupToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_printPreviewToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_printToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_saveToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_separator2 = new System.Windows.Forms.ToolBarButton();
			this.m_optionsToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_toolBarImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_printDocument = new System.Drawing.Printing.PrintDocument();
			this.m_resultsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_resultsPanel
			// 
			this.m_resultsPanel.AccessibleDescription = resources.GetString("m_resultsPanel.AccessibleDescription");
			this.m_resultsPanel.AccessibleName = resources.GetString("m_resultsPanel.AccessibleName");
			this.m_resultsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_resultsPanel.Anchor")));
			this.m_resultsPanel.AutoScroll = ((bool)(resources.GetObject("m_resultsPanel.AutoScroll")));
			this.m_resultsPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_resultsPanel.AutoScrollMargin")));
			this.m_resultsPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_resultsPanel.AutoScrollMinSize")));
			this.m_resultsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_resultsPanel.BackgroundImage")));
			this.m_resultsPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_resultsPanel.ContextMenu = this.m_contextMenu;
			this.m_resultsPanel.Controls.Add(this.m_captionLabel);
			this.m_resultsPanel.Controls.Add(this.m_resultsControlPanel);
			this.m_resultsPanel.Controls.Add(this.m_toolBar);
			this.m_resultsPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_resultsPanel.Dock")));
			this.m_resultsPanel.Enabled = ((bool)(resources.GetObject("m_resultsPanel.Enabled")));
			this.m_resultsPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_resultsPanel.Font")));
			this.m_resultsPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_resultsPanel.ImeMode")));
			this.m_resultsPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_resultsPanel.Location")));
			this.m_resultsPanel.Name = "m_resultsPanel";
			this.m_resultsPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_resultsPanel.RightToLeft")));
			this.m_resultsPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_resultsPanel.Size")));
			this.m_resultsPanel.TabIndex = ((int)(resources.GetObject("m_resultsPanel.TabIndex")));
			this.m_resultsPanel.Text = resources.GetString("m_resultsPanel.Text");
			this.m_resultsPanel.Visible = ((bool)(resources.GetObject("m_resultsPanel.Visible")));
			this.m_resultsPanel.Resize += new System.EventHandler(this.MainPanel_Resize);
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_contextMenu.RightToLeft")));
			this.m_contextMenu.Popup += new System.EventHandler(this.ContextMenu_Popup);
			// 
			// m_captionLabel
			// 
			this.m_captionLabel.AccessibleDescription = resources.GetString("m_captionLabel.AccessibleDescription");
			this.m_captionLabel.AccessibleName = resources.GetString("m_captionLabel.AccessibleName");
			this.m_captionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_captionLabel.Anchor")));
			this.m_captionLabel.AutoSize = ((bool)(resources.GetObject("m_captionLabel.AutoSize")));
			this.m_captionLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_captionLabel.ContextMenu = this.m_contextMenu;
			this.m_captionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_captionLabel.Dock")));
			this.m_captionLabel.Enabled = ((bool)(resources.GetObject("m_captionLabel.Enabled")));
			this.m_captionLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_captionLabel.Font")));
			this.m_captionLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_captionLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_captionLabel.Image")));
			this.m_captionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_captionLabel.ImageAlign")));
			this.m_captionLabel.ImageIndex = ((int)(resources.GetObject("m_captionLabel.ImageIndex")));
			this.m_captionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_captionLabel.ImeMode")));
			this.m_captionLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_captionLabel.Location")));
			this.m_captionLabel.Name = "m_captionLabel";
			this.m_captionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_captionLabel.RightToLeft")));
			this.m_captionLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_captionLabel.Size")));
			this.m_captionLabel.TabIndex = ((int)(resources.GetObject("m_captionLabel.TabIndex")));
			this.m_captionLabel.Text = resources.GetString("m_captionLabel.Text");
			this.m_captionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_captionLabel.TextAlign")));
			this.m_captionLabel.Visible = ((bool)(resources.GetObject("m_captionLabel.Visible")));
			this.m_captionLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.CaptionLabel_Paint);
			// 
			// m_resultsControlPanel
			// 
			this.m_resultsControlPanel.AccessibleDescription = resources.GetString("m_resultsControlPanel.AccessibleDescription");
			this.m_resultsControlPanel.AccessibleName = resources.GetString("m_resultsControlPanel.AccessibleName");
			this.m_resultsControlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_resultsControlPanel.Anchor")));
			this.m_resultsControlPanel.AutoScroll = ((bool)(resources.GetObject("m_resultsControlPanel.AutoScroll")));
			this.m_resultsControlPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_resultsControlPanel.AutoScrollMargin")));
			this.m_resultsControlPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_resultsControlPanel.AutoScrollMinSize")));
			this.m_resultsControlPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.m_resultsControlPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_resultsControlPanel.BackgroundImage")));
			this.m_resultsControlPanel.ContextMenu = this.m_contextMenu;
			this.m_resultsControlPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_resultsControlPanel.Dock")));
			this.m_resultsControlPanel.Enabled = ((bool)(resources.GetObject("m_resultsControlPanel.Enabled")));
			this.m_resultsControlPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_resultsControlPanel.Font")));
			this.m_resultsControlPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_resultsControlPanel.ImeMode")));
			this.m_resultsControlPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_resultsControlPanel.Location")));
			this.m_resultsControlPanel.Name = "m_resultsControlPanel";
			this.m_resultsControlPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_resultsControlPanel.RightToLeft")));
			this.m_resultsControlPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_resultsControlPanel.Size")));
			this.m_resultsControlPanel.TabIndex = ((int)(resources.GetObject("m_resultsControlPanel.TabIndex")));
			this.m_resultsControlPanel.Text = resources.GetString("m_resultsControlPanel.Text");
			this.m_resultsControlPanel.Visible = ((bool)(resources.GetObject("m_resultsControlPanel.Visible")));
			this.m_resultsControlPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.GraphBorder_Paint);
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
																						  this.m_selectGraphToolBarButton,
																						  this.m_propertiesToolBarButton,
																						  this.m_separator1,
																						  this.m_pageSetupToolBarButton,
																						  this.m_printPreviewToolBarButton,
																						  this.m_printToolBarButton,
																						  this.m_saveToolBarButton,
																						  this.m_separator2,
																						  this.m_optionsToolBarButton});
			this.m_toolBar.ButtonSize = ((System.Drawing.Size)(resources.GetObject("m_toolBar.ButtonSize")));
			this.m_toolBar.ContextMenu = this.m_contextMenu;
			this.m_toolBar.Divider = false;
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
			this.m_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar_ButtonClick);
			// 
			// m_selectGraphToolBarButton
			// 
			this.m_selectGraphToolBarButton.DropDownMenu = this.m_selectGraphToolBarButtonMenu;
			this.m_selectGraphToolBarButton.Enabled = ((bool)(resources.GetObject("m_selectGraphToolBarButton.Enabled")));
			this.m_selectGraphToolBarButton.ImageIndex = ((int)(resources.GetObject("m_selectGraphToolBarButton.ImageIndex")));
			this.m_selectGraphToolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.m_selectGraphToolBarButton.Text = resources.GetString("m_selectGraphToolBarButton.Text");
			this.m_selectGraphToolBarButton.ToolTipText = resources.GetString("m_selectGraphToolBarButton.ToolTipText");
			this.m_selectGraphToolBarButton.Visible = ((bool)(resources.GetObject("m_selectGraphToolBarButton.Visible")));
			// 
			// m_selectGraphToolBarButtonMenu
			// 
			this.m_selectGraphToolBarButtonMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_selectGraphToolBarButtonMenu.RightToLeft")));
			this.m_selectGraphToolBarButtonMenu.Popup += new System.EventHandler(this.SelectGraphToolBarButtonMenu_Popup);
			// 
			// m_propertiesToolBarButton
			// 
			this.m_propertiesToolBarButton.Enabled = ((bool)(resources.GetObject("m_propertiesToolBarButton.Enabled")));
			this.m_propertiesToolBarButton.ImageIndex = ((int)(resources.GetObject("m_propertiesToolBarButton.ImageIndex")));
			this.m_propertiesToolBarButton.Text = resources.GetString("m_propertiesToolBarButton.Text");
			this.m_propertiesToolBarButton.ToolTipText = resources.GetString("m_propertiesToolBarButton.ToolTipText");
			this.m_propertiesToolBarButton.Visible = ((bool)(resources.GetObject("m_propertiesToolBarButton.Visible")));
			// 
			// m_separator1
			// 
			this.m_separator1.Enabled = ((bool)(resources.GetObject("m_separator1.Enabled")));
			this.m_separator1.ImageIndex = ((int)(resources.GetObject("m_separator1.ImageIndex")));
			this.m_separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.m_separator1.Text = resources.GetString("m_separator1.Text");
			this.m_separator1.ToolTipText = resources.GetString("m_separator1.ToolTipText");
			this.m_separator1.Visible = ((bool)(resources.GetObject("m_separator1.Visible")));
			// 
			// m_pageSetupToolBarButton
			// 
			this.m_pageSetupToolBarButton.Enabled = ((bool)(resources.GetObject("m_pageSetupToolBarButton.Enabled")));
			this.m_pageSetupToolBarButton.ImageIndex = ((int)(resources.GetObject("m_pageSetupToolBarButton.ImageIndex")));
			this.m_pageSetupToolBarButton.Text = resources.GetString("m_pageSetupToolBarButton.Text");
			this.m_pageSetupToolBarButton.ToolTipText = resources.GetString("m_pageSetupToolBarButton.ToolTipText");
			this.m_pageSetupToolBarButton.Visible = ((bool)(resources.GetObject("m_pageSetupToolBarButton.Visible")));
			// 
			// m_printPreviewToolBarButton
			// 
			this.m_printPreviewToolBarButton.Enabled = ((bool)(resources.GetObject("m_printPreviewToolBarButton.Enabled")));
			this.m_printPreviewToolBarButton.ImageIndex = ((int)(resources.GetObject("m_printPreviewToolBarButton.ImageIndex")));
			this.m_printPreviewToolBarButton.Text = resources.GetString("m_printPreviewToolBarButton.Text");
			this.m_printPreviewToolBarButton.ToolTipText = resources.GetString("m_printPreviewToolBarButton.ToolTipText");
			this.m_printPreviewToolBarButton.Visible = ((bool)(resources.GetObject("m_printPreviewToolBarButton.Visible")));
			// 
			// m_printToolBarButton
			// 
			this.m_printToolBarButton.Enabled = ((bool)(resources.GetObject("m_printToolBarButton.Enabled")));
			this.m_printToolBarButton.ImageIndex = ((int)(resources.GetObject("m_printToolBarButton.ImageIndex")));
			this.m_printToolBarButton.Text = resources.GetString("m_printToolBarButton.Text");
			this.m_printToolBarButton.ToolTipText = resources.GetString("m_printToolBarButton.ToolTipText");
			this.m_printToolBarButton.Visible = ((bool)(resources.GetObject("m_printToolBarButton.Visible")));
			// 
			// m_saveToolBarButton
			// 
			this.m_saveToolBarButton.Enabled = ((bool)(resources.GetObject("m_saveToolBarButton.Enabled")));
			this.m_saveToolBarButton.ImageIndex = ((int)(resources.GetObject("m_saveToolBarButton.ImageIndex")));
			this.m_saveToolBarButton.Text = resources.GetString("m_saveToolBarButton.Text");
			this.m_saveToolBarButton.ToolTipText = resources.GetString("m_saveToolBarButton.ToolTipText");
			this.m_saveToolBarButton.Visible = ((bool)(resources.GetObject("m_saveToolBarButton.Visible")));
			// 
			// m_separator2
			// 
			this.m_separator2.Enabled = ((bool)(resources.GetObject("m_separator2.Enabled")));
			this.m_separator2.ImageIndex = ((int)(resources.GetObject("m_separator2.ImageIndex")));
			this.m_separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.m_separator2.Text = resources.GetString("m_separator2.Text");
			this.m_separator2.ToolTipText = resources.GetString("m_separator2.ToolTipText");
			this.m_separator2.Visible = ((bool)(resources.GetObject("m_separator2.Visible")));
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
			this.m_toolBarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.m_toolBarImageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_toolBarImageList.ImageSize")));
			this.m_toolBarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_toolBarImageList.ImageStream")));
			this.m_toolBarImageList.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(0)), ((System.Byte)(254)));
			// 
			// ResultsControlViewer
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_resultsPanel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ResultsControlViewer";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ResultsControlViewer_Load);
			this.m_resultsPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stacks the caption, tool bar and graph panel from top to bottom inside m_resultsPanel,
		/// which is sized to fill this control's client area.
		/// </summary>
		private void RealignControls()
		{
			// Nothing is laid out while the outer panel is hidden. Settings changed during that
			// time take effect on the next call after the panel is visible.
			if (!m_resultsPanel.Visible)
				return;

			m_resultsPanel.Left = 0;
			m_resultsPanel.Width = ClientSize.Width;
			m_resultsPanel.Top = 0;
			m_resultsPanel.Height = ClientSize.Height;

			m_captionLabel.Visible = m_captionVisible;
			m_minimumCaptionLabelWidth = m_resultsPanel.ClientSize.Width;
			if (m_captionLabel.Visible)
			{
				// Switching AutoSize on and then off makes the label fit its font and text once;
				// the height is then enlarged by 30 percent. A 13-pixel label becomes (int)16.9,
				// which is 16 pixels. Because the label re-fits first on every call, repeated
				// layouts do not compound the factor.
				m_captionLabel.AutoSize = true;
				m_captionLabel.AutoSize = false;
				m_captionLabel.Top = 0;
				m_captionLabel.Left = 0;
				m_captionLabel.Height = (int)(m_captionLabel.Height*1.3);
				m_captionLabel.Width = m_resultsPanel.ClientSize.Width;
				if (m_captionLabel.Width < m_minimumCaptionLabelWidth)
					m_captionLabel.Width = m_minimumCaptionLabelWidth;
			}

            m_toolBar.Visible = m_toolBarVisible;
			if (m_toolBar.Visible)
			{
				m_toolBar.AutoSize = false;
				m_toolBar.Left = 0;
				m_toolBar.Width = m_resultsPanel.ClientSize.Width;
				// The tool bar sits directly under the caption, or at the very top when the
				// caption is hidden.
				if (m_captionLabel.Visible)
					m_toolBar.Top = m_captionLabel.Bottom;
				else
					m_toolBar.Top = 0;
				// Separators show only between groups that actually have visible buttons. With the
				// defaults (select, properties and print shown), both separators show. Hiding
				// properties hides separator 2, and separator 1 then stays only if a page setup,
				// preview, print or save button remains.
				bool someColumnsShown = m_toolBarSelectGraphButtonVisible || m_toolBarPropertiesButtonVisible;
				bool someToolShown = m_toolBarPageSetupButtonVisible || m_toolBarPrintPreviewButtonVisible ||
					m_toolBarPrintButtonVisible || m_toolBarSaveButtonVisible;
				bool someToolRightShown = m_toolBarPropertiesButtonVisible;
				m_selectGraphToolBarButton.Visible = m_toolBarSelectGraphButtonVisible;
				m_propertiesToolBarButton.Visible = m_toolBarPropertiesButtonVisible;
				m_separator1.Visible = (someColumnsShown && (someToolShown || someToolRightShown));
				m_separator2.Visible = (someToolShown && someToolRightShown);
				m_pageSetupToolBarButton.Visible = m_toolBarPageSetupButtonVisible;
				m_printPreviewToolBarButton.Visible = m_toolBarPrintPreviewButtonVisible;
				m_printToolBarButton.Visible = m_toolBarPrintButtonVisible;
				m_saveToolBarButton.Visible = m_toolBarSaveButtonVisible;
				m_optionsToolBarButton.Visible = m_toolBarOptionsButtonVisible;
			}

			// The graph panel fills whatever height is left below the caption and tool bar,
			// clamped at zero. A 300-pixel client height with a 28-pixel tool bar and a 16-pixel
			// caption leaves 256 pixels.
			if (m_resultsControlPanel.Visible)
			{
				m_resultsControlPanel.Left = m_resultsPanel.Left;
				m_resultsControlPanel.Width = m_resultsPanel.ClientSize.Width;
				if (m_toolBar.Visible)
					m_resultsControlPanel.Top = m_toolBar.Bottom;
				else if (m_captionLabel.Visible)
					m_resultsControlPanel.Top = m_captionLabel.Bottom;
				else
					m_resultsControlPanel.Top = 0;
				int h = m_resultsPanel.ClientSize.Height;
				if (m_toolBar.Visible)
					h -= m_toolBar.Height;
				if (m_captionLabel.Visible)
					h -= m_captionLabel.Height;
				if (h < 0) h = 0;
				m_resultsControlPanel.Height = h;
			}
		}

		/// <summary>
		/// Indicates whether the tool bar for the result control viewer is visible.
		/// </summary>
		[Category("Display"), DefaultValue(true), Browsable(true), Description("Indicates whether the tool bar for the result control viewer is visible.")]
		public bool ToolBarVisible
		{
			get { return m_toolBarVisible; }
			set
			{
				// Like the other setters in this class, this one relayouts and raises its event
				// only when the value actually changes.
				if (m_toolBarVisible != value)
				{
					m_toolBarVisible = value;
					RealignControls();
					OnToolBarVisibleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarVisible property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarVisible property on the results control viewer changes.")]
		public event System.EventHandler ToolBarVisibleChanged;
		/// <summary>
		/// This protected method is called when the ToolBarVisible property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnToolBarVisibleChanged(EventArgs e)
		{
			// The event is raised only when a handler is attached. Every On...Changed method in
			// this class follows the same pattern.
			if (ToolBarVisibleChanged != null)
				ToolBarVisibleChanged(this, e);
		}

		/// <summary>
		/// Indicates which Font is used for the tool bar labels.
		/// </summary>
		[Category("Appearance"), Browsable(true), Description("Indicates which Font is used for the tool bar labels."), DefaultValue(typeof(System.Drawing.Font), "Microsoft Sans Serif, 8.25pt")]
		public System.Drawing.Font ToolBarFont
		{
			get { return m_toolBar.Font; }
			set
			{
				// A new font changes the tool bar's height, so the layout is redone.
				// RefreshEditorState also re-applies the buttons' enabled states and images.
				if (!m_toolBar.Font.Equals(value))
				{
					m_toolBar.Font = value;
					RefreshEditorState();
					RealignControls();
					OnToolBarFontChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarFont property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarFont property on the results control viewer changes.")]
		public event System.EventHandler ToolBarFontChanged;
		/// <summary>
		/// This protected method is called when the ToolBarFont property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnToolBarFontChanged(EventArgs e)
		{
			if (ToolBarFontChanged != null)
				ToolBarFontChanged(this, e);
		}

		/// <summary>
		/// Indicates the background color of the top tool bar area
		/// </summary>
		[Category("Color"), Browsable(true), Description("Indicates the background color of the top tool bar area"), DefaultValue(typeof(System.Drawing.Color), "Control")]
		public Color ToolBarBackColor
		{
			get { return m_toolBar.BackColor; }
			set
			{
				// Colors are compared by ARGB value, so a named color and an unnamed color with
				// the same components count as equal and raise no event. Color.Red and
				// Color.FromArgb(255, 0, 0) are such a pair.
				if (m_toolBar.BackColor.ToArgb() != value.ToArgb())
				{
					m_toolBar.BackColor = value;
					OnToolBarBackColorChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarBackColor property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarBackColor property on the results control viewer changes.")]
		public event System.EventHandler ToolBarBackColorChanged;
		/// <summary>
		/// This protected method is called when the ToolBarBackColor property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnToolBarBackColorChanged(EventArgs e)
		{
			if (ToolBarBackColorChanged != null)
				ToolBarBackColorChanged(this, e);
		}

		/// <summary>
		/// Indicates the foreground color of the top tool bar area.
		/// </summary>
		[Category("Color"), Browsable(true), Description("Indicates the foreground color of the top tool bar area."), DefaultValue(typeof(System.Drawing.Color), "ControlText")]
		public Color ToolBarForeColor
		{
			get { return m_toolBar.ForeColor; }
			set
			{
				if (m_toolBar.ForeColor.ToArgb() != value.ToArgb())
				{
					m_toolBar.ForeColor = value;
					// The tool bar is repainted so the button text picks up the new color.
					m_toolBar.Invalidate();
					OnToolBarForeColorChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarForeColor property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarForeColor property on the results control viewer changes.")]
		public event System.EventHandler ToolBarForeColorChanged;
		/// <summary>
		/// This protected method is called when the ToolBarForeColor property changes.
		/// </summary>
		protected virtual void OnToolBarForeColorChanged(EventArgs e)
		{
			if (ToolBarForeColorChanged != null)
				ToolBarForeColorChanged(this, e);
		}

		/// <summary>
		/// Indicates whether tool tips will be shown.
		/// </summary>
		[Category("Behavior"), Browsable(true), Description("Indicates whether tool tips will be shown."), DefaultValue(true)]
		public bool ShowToolTips
		{
			get { return m_toolBar.ShowToolTips; }
			set
			{
				if (m_toolBar.ShowToolTips != value)
				{
					m_toolBar.ShowToolTips = value;
					OnShowToolTipsChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ShowToolTips property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ShowToolTips property on the results control viewer changes.")]
		public event System.EventHandler ShowToolTipsChanged;
		/// <summary>
		/// This protected method is called when the ShowToolTips property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnShowToolTipsChanged(EventArgs e)
		{
			if (ShowToolTipsChanged != null)
				ShowToolTipsChanged(this, e);
		}

		/// <summary>
		/// Copies the current button labels into the backing strings. Null labels are skipped, so a
		/// cleared button never overwrites a saved label.
		/// </summary>
		private void SaveToolBarText()
		{
			if (m_selectGraphToolBarButton.Text != null)
				m_selectGraphToolBarButtonText = m_selectGraphToolBarButton.Text;
			if (m_propertiesToolBarButton.Text != null)
				m_propertiesToolBarButtonText = m_propertiesToolBarButton.Text;
			if (m_pageSetupToolBarButton.Text != null)
				m_pageSetupToolBarButtonText = m_pageSetupToolBarButton.Text;
			if (m_printPreviewToolBarButton.Text != null)
				m_printPreviewToolBarButtonText = m_printPreviewToolBarButton.Text;
			if (m_printToolBarButton.Text != null)
				m_printToolBarButtonText = m_printToolBarButton.Text;
			if (m_saveToolBarButton.Text != null)
				m_saveToolBarButtonText = m_saveToolBarButton.Text;
			if (m_optionsToolBarButton.Text != null)
				m_optionsToolBarButtonText = m_optionsToolBarButton.Text;
		}

		/// <summary>
		/// Puts the saved labels back. A backing string that is still empty was never saved, so
		/// that button keeps whatever text it has.
		/// </summary>
		private void RestoreToolBarText()
		{
			if (m_selectGraphToolBarButtonText.Length > 0)
				m_selectGraphToolBarButton.Text = m_selectGraphToolBarButtonText;
			if (m_propertiesToolBarButtonText.Length > 0)
				m_propertiesToolBarButton.Text = m_propertiesToolBarButtonText;
			if (m_pageSetupToolBarButtonText.Length > 0)
				m_pageSetupToolBarButton.Text = m_pageSetupToolBarButtonText;
			if (m_printPreviewToolBarButtonText.Length > 0)
				m_printPreviewToolBarButton.Text = m_printPreviewToolBarButtonText;
			if (m_printToolBarButtonText.Length > 0)
				m_printToolBarButton.Text = m_printToolBarButtonText;
			if (m_saveToolBarButtonText.Length > 0)
				m_saveToolBarButton.Text = m_saveToolBarButtonText;
			if (m_optionsToolBarButtonText.Length > 0)
				m_optionsToolBarButton.Text = m_optionsToolBarButtonText;
			// Hiding the options button and showing it again, ending at its requested visibility,
			// makes the tool bar re-lay out its buttons after the text change.
			m_optionsToolBarButton.Visible = false;
			m_optionsToolBarButton.Visible = m_toolBarOptionsButtonVisible;
			RealignControls();
		}

		/// <summary>
		/// Saves the labels first so that ShowToolBarText can bring them back later, then removes
		/// the text from every button.
		/// </summary>
		private void ClearToolBarText()
		{
			SaveToolBarText();
			// A null label on the select-graph button means an earlier call already cleared the
			// text, so the other buttons are left untouched.
			if (m_selectGraphToolBarButton.Text == null)
				return;	// already cleared
			if (m_selectGraphToolBarButton.Text.Length > 0)
				m_selectGraphToolBarButton.Text = null;
			if (m_pageSetupToolBarButton.Text.Length > 0)
				m_pageSetupToolBarButton.Text = null;
			if (m_printPreviewToolBarButton.Text.Length > 0)
				m_printPreviewToolBarButton.Text = null;
			if (m_printToolBarButton.Text.Length > 0)
				m_printToolBarButton.Text = null;
			if (m_saveToolBarButton.Text.Length > 0)
				m_saveToolBarButton.Text = null;
			if (m_propertiesToolBarButton.Text.Length > 0)
				m_propertiesToolBarButton.Text = null;
			if (m_optionsToolBarButton.Text.Length > 0)
				m_optionsToolBarButton.Text = null;
			m_optionsToolBarButton.Visible = false;
			// Returning ButtonSize to its automatic value lets the buttons shrink to fit their
			// images once the text is gone.
			m_toolBar.ButtonSize = System.Drawing.Size.Empty;
			m_optionsToolBarButton.Visible = m_toolBarOptionsButtonVisible;
			RealignControls();
		}

		/// <summary>
		/// Indicates whether tool bar buttons will show text labels.
		/// </summary>
		[Category("Display"), Browsable(true), Description("Indicates whether tool bar buttons will show text labels."), DefaultValue(true)]
		public bool ShowToolBarText
		{
			// Decided by the select-graph button alone: text counts as shown when that button has
			// a non-empty label.
			get { return m_selectGraphToolBarButton.Text.Length > 0; }
			set
			{
				if (ShowToolBarText != value)
				{
					if (value)
						RestoreToolBarText();
					else
						ClearToolBarText();
					OnShowToolBarTextChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ShowToolBarText property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ShowToolBarText property on the results control viewer changes.")]
		public event System.EventHandler ShowToolBarTextChanged;
		/// <summary>
		/// This protected method is called when the ShowToolBarText property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnShowToolBarTextChanged(EventArgs e)
		{
			if (ShowToolBarTextChanged != null)
				ShowToolBarTextChanged(this, e);
		}
	
		/// <summary>
		/// Indicates whether the tool bar select graph button is visible.
		/// </summary>
		[Category("ToolBar"), Browsable(true), Description("Indicates whether the tool bar select graph button is visible."), DefaultValue(true)]
		public bool ToolBarSelectGraphButtonVisible
		{
			get { return m_toolBarSelectGraphButtonVisible; }
			set
			{
				if (m_toolBarSelectGraphButtonVisible != value)
				{
					m_toolBarSelectGraphButtonVisible = value;
					// Button visibility changes go through RealignControls because the separators
					// depend on which combination of buttons is visible.
					RealignControls();
					OnToolBarSelectGraphButtonVisibleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarSelectGraphButtonVisible property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarSelectGraphButtonVisible property on the results control viewer changes.")]
		public event System.EventHandler ToolBarSelectGraphButtonVisibleChanged;
		/// <summary>
		/// This protected method is called when the ToolBarSelectGraphButtonVisible property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnToolBarSelectGraphButtonVisibleChanged(EventArgs e)
		{
			if (ToolBarSelectGraphButtonVisibleChanged != null)
				ToolBarSelectGraphButtonVisibleChanged(this, e);
		}

		/// <summary>
		/// Indicates whether the tool bar print page setup button is visible.
		/// </summary>
		[Category("ToolBar"), Browsable(true), Description("Indicates whether the tool bar print page setup button is visible."), DefaultValue(false)]
		public bool ToolBarPageSetupButtonVisible
		{
			get { return m_toolBarPageSetupButtonVisible; }
			set
			{
				if (m_toolBarPageSetupButtonVisible != value)
				{
					m_toolBarPageSetupButtonVisible = value;
					RealignControls();
					OnToolBarPageSetupButtonVisibleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarPageSetupButtonVisible property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarPageSetupButtonVisible property on the results control viewer changes.")]
		public event System.EventHandler ToolBarPageSetupButtonVisibleChanged;
		/// <summary>
		/// This protected method is called when the ToolBarPageSetupButtonVisible property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnToolBarPageSetupButtonVisibleChanged(EventArgs e)
		{
			if (ToolBarPageSetupButtonVisibleChanged != null)
				ToolBarPageSetupButtonVisibleChanged(this, e);
		}

		/// <summary>
		/// Indicates whether the tool bar print preview button is visible.
		/// </summary>
		[Category("ToolBar"), Browsable(true), Description("Indicates whether the tool bar print preview button is visible."), DefaultValue(false)]
		public bool ToolBarPrintPreviewButtonVisible
		{
			get { return m_toolBarPrintPreviewButtonVisible; }
			set
			{
				if (m_toolBarPrintPreviewButtonVisible != value)
				{
					m_toolBarPrintPreviewButtonVisible = value;
					RealignControls();
					OnToolBarPrintPreviewButtonVisibleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarPrintPreviewButtonVisible property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarPrintPreviewButtonVisible property on the results control viewer changes.")]
		public event System.EventHandler ToolBarPrintPreviewButtonVisibleChanged;
		/// <summary>
		/// This protected method is called when the ToolBarPrintPreviewButtonVisible property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnToolBarPrintPreviewButtonVisibleChanged(EventArgs e)
		{
			if (ToolBarPrintPreviewButtonVisibleChanged != null)
				ToolBarPrintPreviewButtonVisibleChanged(this, e);
		}

		/// <summary>
		/// Indicates whether the tool bar print button is visible.
		/// </summary>
		[Category("ToolBar"), Browsable(true), Description("Indicates whether the tool bar print button is visible."), DefaultValue(true)]
		public bool ToolBarPrintButtonVisible
		{
			get { return m_toolBarPrintButtonVisible; }
			set
			{
				if (m_toolBarPrintButtonVisible != value)
				{
					m_toolBarPrintButtonVisible = value;
					RealignControls();
					OnToolBarPrintButtonVisibleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarPrintButtonVisible property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarPrintButtonVisible property on the results control viewer changes.")]
		public event System.EventHandler ToolBarPrintButtonVisibleChanged;
		/// <summary>
		/// This protected method is called when the ToolBarPrintButtonVisible property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnToolBarPrintButtonVisibleChanged(EventArgs e)
		{
			if (ToolBarPrintButtonVisibleChanged != null)
				ToolBarPrintButtonVisibleChanged(this, e);
		}

		/// <summary>
		/// Indicates whether the tool bar save button is visible.
		/// </summary>
		[Category("ToolBar"), Browsable(true), Description("Indicates whether the tool bar save button is visible."), DefaultValue(false)]
		public bool ToolBarSaveButtonVisible
		{
			get { return m_toolBarSaveButtonVisible; }
			set
			{
				if (m_toolBarSaveButtonVisible != value)
				{
					m_toolBarSaveButtonVisible = value;
					RealignControls();
					OnToolBarSaveButtonVisibleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarSaveButtonVisible property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarSaveButtonVisible property on the results control viewer changes.")]
		public event System.EventHandler ToolBarSaveButtonVisibleChanged;
		/// <summary>
		/// This protected method is called when the ToolBarSaveButtonVisible property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnToolBarSaveButtonVisibleChanged(EventArgs e)
		{
			if (ToolBarSaveButtonVisibleChanged != null)
				ToolBarSaveButtonVisibleChanged(this, e);
		}
	
		/// <summary>
		/// Indicates whether the tool bar graph properties button is visible.
		/// </summary>
		[Category("ToolBar"), Browsable(true), Description("Indicates whether the tool bar graph properties button is visible."), DefaultValue(true)]
		public bool ToolBarPropertiesButtonVisible
		{
			get { return m_toolBarPropertiesButtonVisible; }
			set
			{
				if (m_toolBarPropertiesButtonVisible != value)
				{
					// The properties button counts both in the left-hand group and as the
					// right-hand tool in the separator rules, so toggling it can change both
					// separators.
					m_toolBarPropertiesButtonVisible = value;
					RealignControls();
					OnToolBarPropertiesButtonVisibleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarPropertiesButtonVisible property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarPropertiesButtonVisible property on the results control viewer changes.")]
		public event System.EventHandler ToolBarPropertiesButtonVisibleChanged;
		/// <summary>
		/// This protected method is called when the ToolBarPropertiesButtonVisible property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnToolBarPropertiesButtonVisibleChanged(EventArgs e)
		{
			if (ToolBarPropertiesButtonVisibleChanged != null)
				ToolBarPropertiesButtonVisibleChanged(this, e);
		}

		/// <summary>
		/// Indicates whether the tool bar options button is visible.
		/// </summary>
		[Category("ToolBar"), Browsable(true), Description("Indicates whether the tool bar options button is visible."), DefaultValue(true)]
		public bool ToolBarOptionsButtonVisible
		{
			get { return m_toolBarOptionsButtonVisible; }
			set
			{
				if (m_toolBarOptionsButtonVisible != value)
				{
					// The options button plays no part in the separator rules in RealignControls.
					m_toolBarOptionsButtonVisible = value;
					RealignControls();
					OnToolBarOptionsButtonVisibleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the ToolBarOptionsButtonVisible property on the results control viewere changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ToolBarOptionsButtonVisible property on the results control viewere changes.")]
		public event System.EventHandler ToolBarOptionsButtonVisibleChanged;
		/// <summary>
		/// This protected method is called when the ToolBarOptionsButtonVisible property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnToolBarOptionsButtonVisibleChanged(EventArgs e)
		{
			if (ToolBarOptionsButtonVisibleChanged != null)
				ToolBarOptionsButtonVisibleChanged(this, e);
		}

		/// <summary>
		/// Indicates whether the top caption is visible.
		/// </summary>
		[Category("Display"), Browsable(true), Description("Indicates whether the top caption is visible."), DefaultValue(true)]
		public bool CaptionVisible
		{
			get { return m_captionVisible; }
			set
			{
				if (m_captionVisible != value)
				{
					m_captionVisible = value;
					RealignControls();
					OnCaptionVisibleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the CaptionVisible property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CaptionVisible property on the results control viewer changes.")]
		public event System.EventHandler CaptionVisibleChanged;
		/// <summary>
		/// This protected method is called when the CaptionVisible property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCaptionVisibleChanged(EventArgs e)
		{
			if (CaptionVisibleChanged != null)
				CaptionVisibleChanged(this, e);
		}

		/// <summary>
		/// Indicates the text displayed in the top caption.
		/// </summary>
		[Category("Appearance"), Browsable(true), Description("Indicates the text displayed in the top caption."), DefaultValue(c_title)]
		public string CaptionText
		{
			get { return m_captionText; }
			set
			{
				// A null caption is rejected. An empty string is accepted and leaves only the
				// active graph's suffix in the header.
				if (value == null)
					throw new ArgumentNullException("CaptionText", ResMgr.ArgumentStringCannotBeNull("CaptionText"));
				if (m_captionText != value)
				{
					m_captionText = value;
					// The label shows this text followed by the active graph's caption, so the
					// whole header is rebuilt rather than assigned directly.
					UpdateHeaderText(m_activeControl);
					OnCaptionTextChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the CaptionText property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CaptionText property on the results control viewer changes.")]
		public event System.EventHandler CaptionTextChanged;
		/// <summary>
		/// This protected method is called when the CaptionText property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCaptionTextChanged(EventArgs e)
		{
			if (CaptionTextChanged != null)
				CaptionTextChanged(this, e);
		}

		/// <summary>
		/// Indicates the Font used for the top caption.
		/// </summary>
		[Category("Appearance"), Browsable(true), Description("Indicates the Font used for the top caption."), DefaultValue(typeof(System.Drawing.Font), "Microsoft Sans Serif, 8.25pt, style=Bold")]
		public System.Drawing.Font CaptionFont
		{
			get { return m_captionLabel.Font; }
			set
			{
				if (!m_captionLabel.Font.Equals(value))
				{
					// The caption height comes from its font, so the stack below it has to be
					// repositioned.
					m_captionLabel.Font = value;
					RealignControls();
					OnCaptionFontChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the CaptionFont property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CaptionFont property on the results control viewer changes.")]
		public event System.EventHandler CaptionFontChanged;
		/// <summary>
		/// This protected method is called when the CaptionFont property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCaptionFontChanged(EventArgs e)
		{
			if (CaptionFontChanged != null)
				CaptionFontChanged(this, e);
		}

		/// <summary>
		/// Indicates the background color of the top caption area
		/// </summary>
		[Category("Color"), Browsable(true), Description("Indicates the background color of the top caption area"), DefaultValue(typeof(System.Drawing.Color), "ActiveCaption")]
		public Color CaptionBackColor
		{
			get { return m_captionLabel.BackColor; }
			set
			{
				if (m_captionLabel.BackColor.ToArgb() != value.ToArgb())
				{
					m_captionLabel.BackColor = value;
					OnCaptionBackColorChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the CaptionBackColor property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CaptionBackColor property on the results control viewer changes.")]
		public event System.EventHandler CaptionBackColorChanged;
		/// <summary>
		/// This protected method is called when the CaptionBackColor property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCaptionBackColorChanged(EventArgs e)
		{
			if (CaptionBackColorChanged != null)
				CaptionBackColorChanged(this, e);
		}

		/// <summary>
		/// Indicates the foreground color of the top caption area.
		/// </summary>
		[Category("Color"), Browsable(true), Description("Indicates the foreground color of the top caption area."), DefaultValue(typeof(System.Drawing.Color), "ActiveCaptionText")]
		public Color CaptionForeColor
		{
			get { return m_captionLabel.ForeColor; }
			set
			{
				if (m_captionLabel.ForeColor.ToArgb() != value.ToArgb())
				{
					m_captionLabel.ForeColor = value;
					m_captionLabel.Invalidate();
					OnCaptionForeColorChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the CaptionForeColor property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CaptionForeColor property on the results control viewer changes.")]
		public event System.EventHandler CaptionForeColorChanged;
		/// <summary>
		/// This protected method is called when the CaptionForeColor property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCaptionForeColorChanged(EventArgs e)
		{
			if (CaptionForeColorChanged != null)
				CaptionForeColorChanged(this, e);
		}

		/// <summary>
		/// Indicates the border line color of the top caption area for the fixed single border style.
		/// </summary>
		[Category("Color"), Browsable(true), Description("Indicates the border line color of the top caption area for the fixed single border style."), DefaultValue(typeof(System.Drawing.Color), "ActiveCaptionText")]
		public Color CaptionBorderColor
		{
			get { return m_captionBorderColor; }
			set
			{
				if (m_captionBorderColor.ToArgb() != value.ToArgb())
				{
					// This color is used only when CaptionBorderStyle is FixedSingle, by
					// CaptionLabel_Paint.
					m_captionBorderColor = value;
					m_captionLabel.Invalidate();
					OnCaptionBorderColorChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the CaptionBorderColor property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CaptionBorderColor property on the results control viewer changes.")]
		public event System.EventHandler CaptionBorderColorChanged;
		/// <summary>
		/// This protected method is called when the CaptionBorderColor property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCaptionBorderColorChanged(EventArgs e)
		{
			if (CaptionBorderColorChanged != null)
				CaptionBorderColorChanged(this, e);
		}

		/// <summary>
		/// Indicates the border style for the caption area of the results control viewer
		/// </summary>
		[Category("Appearance"), Browsable(true), Description("Indicates the border style for the caption area of the results control viewer"), DefaultValue(BorderStyle.None)]
		public BorderStyle CaptionBorderStyle
		{
			get { return m_captionBorderStyle; }
			set
			{
				if (m_captionBorderStyle != value)
				{
					m_captionBorderStyle = value;
					// FixedSingle is not passed on to the label. The label stays borderless, and
					// CaptionLabel_Paint draws a one-pixel border in CaptionBorderColor instead.
					// Fixed3D is applied to the label directly.
					if (m_captionBorderStyle == BorderStyle.None || m_captionBorderStyle == BorderStyle.FixedSingle)
						m_captionLabel.BorderStyle = BorderStyle.None;
					else
						m_captionLabel.BorderStyle = m_captionBorderStyle;
					m_captionLabel.Invalidate();
					OnCaptionBorderStyleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the CaptionBorderStyle property on the results table changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CaptionBorderStyle property on the results table changes.")]
		public event System.EventHandler CaptionBorderStyleChanged;
		/// <summary>
		/// This protected method is called when the CaptionBorderStyle property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCaptionBorderStyleChanged(EventArgs e)
		{
			if (CaptionBorderStyleChanged != null)
				CaptionBorderStyleChanged(this, e);
		}

		/// <summary>
		/// Indicates the border line color of the top graph area for the fixed single border style.
		/// </summary>
		[Category("Color"), Browsable(true), Description("Indicates the border line color of the top graph area for the fixed single border style."), DefaultValue(typeof(System.Drawing.Color), "AppWorkspace")]
		public Color GraphBorderColor
		{
			get { return m_graphBorderColor; }
			set
			{
				if (m_graphBorderColor.ToArgb() != value.ToArgb())
				{
					m_graphBorderColor = value;
					m_resultsControlPanel.Invalidate();
					OnGraphBorderColorChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the GraphBorderColor property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the GraphBorderColor property on the results control viewer changes.")]
		public event System.EventHandler GraphBorderColorChanged;
		/// <summary>
		/// This protected method is called when the GraphBorderColor property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnGraphBorderColorChanged(EventArgs e)
		{
			if (GraphBorderColorChanged != null)
				GraphBorderColorChanged(this, e);
		}

		/// <summary>
		/// Indicates whether the results graph or report should have a border.
		/// </summary>
		[Category("Appearance"), Browsable(true), Description("Indicates whether the results graph or report should have a border."), DefaultValue(BorderStyle.None)]
		public BorderStyle GraphBorderStyle
		{
			get { return m_graphBorderStyle; }
			set
			{
				if (m_graphBorderStyle != value)
				{
					m_graphBorderStyle = value;
					// The graph panel works the same way: FixedSingle leaves the panel borderless
					// for GraphBorder_Paint to draw, and Fixed3D is applied natively.
					if (m_graphBorderStyle == BorderStyle.None || m_graphBorderStyle == BorderStyle.FixedSingle)
						m_resultsControlPanel.BorderStyle = BorderStyle.None;
					else
						m_resultsControlPanel.BorderStyle = m_graphBorderStyle;
					m_resultsControlPanel.Invalidate();
					OnGraphBorderStyleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the GraphBorderStyle property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the GraphBorderStyle property on the results control viewer changes.")]
		public event System.EventHandler GraphBorderStyleChanged;
		/// <summary>
		/// This protected method is called when the GraphBorderStyle property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnGraphBorderStyleChanged(EventArgs e)
		{
			if (GraphBorderStyleChanged != null)
				GraphBorderStyleChanged(this, e);
		}

		/// <summary>
		/// Indicates whether or not the results viewer control should have a border.
		/// </summary>
		[Category("Appearance"), Browsable(true), Description("Indicates whether or not the results viewer control should have a border."), DefaultValue(System.Windows.Forms.BorderStyle.Fixed3D)]
		public BorderStyle BorderStyle
		{
			get { return m_resultsPanel.BorderStyle; }
			set
			{
				if (m_resultsPanel.BorderStyle != value)
				{
					// The border belongs to the outer panel that holds everything, not to the
					// UserControl itself.
					m_resultsPanel.BorderStyle = value;
					OnBorderStyleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Occurs when the BorderStyle property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the BorderStyle property on the results control viewer changes.")]
		public event System.EventHandler BorderStyleChanged;
		/// <summary>
		/// This protected method is called when the BorderStyle property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnBorderStyleChanged(EventArgs e)
		{
			if (BorderStyleChanged != null)
				BorderStyleChanged(this, e);
		}

		/// <summary>
		/// Indicates the Font used to display text in the control
		/// </summary>
		[Browsable(true), Description("Indicates the Font used to display text in the control"), Category("Appearance"), DefaultValue(typeof(System.Drawing.Font), "Microsoft Sans Serif, 8.25pt")]
		public override System.Drawing.Font Font
		{
			get { return base.Font; }
			set
			{
				// The layout is recomputed after every font assignment, without comparing to the
				// old font and without raising a change event.
				base.Font = value;
				RealignControls();
			}
		}

		/// <summary>
		/// Specifies a ResultsTableViewer control to bind to for displaying results.
		/// </summary>
		[Category("Behavior"), Browsable(true), Description("Specifies a ResultsTableViewer control to bind to for displaying results."), DefaultValue("ResultsControl"), Bindable(true)]
		public ResultsTableViewer ResultsTableViewer
		{
			get
			{
				// Reading this property has a side effect. When no viewer is bound, a private
				// ResultsTableViewer is created, added to the graph panel and bound to every
				// loaded graph, so the getter never returns null.
				if (m_tableViewer == null)
				{
					m_usingPrivateTableViewer = true;
					m_tableViewer = new ResultsTableViewer();
					m_tableViewer.CaptionText = "Results Table Viewer";
					m_resultsControlPanel.Controls.Add(m_tableViewer);
					foreach (ResultsControl resultControl in m_resultControls)
						resultControl.ResultsTableViewer = m_tableViewer;
				}
				return m_tableViewer;
			}
			set
			{
				// Assigning the viewer already bound does nothing. Otherwise any private viewer is
				// taken out of the panel, and the new value, which may be null, is bound to all
				// loaded graphs. A later read while null is stored creates a fresh private viewer.
				if (m_tableViewer == value)
					return;
				if (m_usingPrivateTableViewer && m_tableViewer != null)
					m_resultsControlPanel.Controls.Remove(m_tableViewer);
				m_tableViewer = value;
				m_usingPrivateTableViewer = false;
				foreach (ResultsControl resultControl in m_resultControls)
					resultControl.ResultsTableViewer = m_tableViewer;
			}
		}

		/// <summary>
		/// Specifies the priority used to update the selected graph or report.
		/// </summary>
        [Category("Behavior"), Browsable(true), Description("Specifies the priority used to update the selected graph or report."), DefaultValue(ThreadPriority.Normal)]
		public virtual ThreadPriority Priority
		{
			get { return m_priority; }
			set
			{
				// The priority is pushed to every loaded graph even when it has not changed, but
				// ThreadPriorityChanged fires only on a real change.
				ThreadPriority oldPriority = m_priority;
				m_priority = value;
				foreach (ResultsControl resultControl in m_resultControls)
					resultControl.Priority = m_priority;
				if (m_priority != oldPriority)
					OnThreadPriorityChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// Occurs when the ThreadPriority property on the graphs or reports changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the ThreadPriority property on the graphs or reports changes.")]
		public event System.EventHandler ThreadPriorityChanged;
		/// <summary>
		/// This protected method is called when this property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnThreadPriorityChanged(EventArgs e)
		{
			if (ThreadPriorityChanged != null)
				ThreadPriorityChanged(this, e);
		}

		/// <summary>
		/// This read-only property indicates when the selected graph or report supports updates that are suspended.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UpdatesAreSuspended
		{
			get
			{
				// The field is read once into a local so the null check and the call use the same
				// reference; the getters and commands below follow the same pattern. With no
				// active graph, this property reports true.
				ResultsControl activeControl = m_activeControl;
				if (activeControl == null)
					return true;
				return activeControl.UpdatesAreSuspended;
			}
		}
		// Called internally to notify changes in read-only property.
		private void NotifyUpdatesAreSuspendedChanged(bool value)
		{
			// Compares against the cached value so that the event fires only on a transition.
			// RefreshEditorState calls methods of this kind on every refresh.
			if (m_lastUpdatesAreSuspended == value)
				return;
			m_lastUpdatesAreSuspended = value;
			OnUpdatesAreSuspendedChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs when the UpdatesAreSuspended property on the selected graph or report changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the UpdatesAreSuspended property on the selected graph or report changes.")]
		public event System.EventHandler UpdatesAreSuspendedChanged;
		/// <summary>
		/// This protected method is called when this property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnUpdatesAreSuspendedChanged(EventArgs e)
		{
			if (UpdatesAreSuspendedChanged != null)
				UpdatesAreSuspendedChanged(this, e);
		}

		/// <summary>
		/// This read-only property indicates when the selected graph or report supports a cut operation.
		/// </summary>
		[Category("Behavior"), Browsable(false), Description("Indicates when selected the graph or report supports a cut operation."), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CanCut
		{
			get
			{
				ResultsControl activeControl = m_activeControl;
				if (activeControl == null)
					return true;
				return activeControl.CanCut;
			}
		}
		// Called internally to notify changes in read-only property.
		private void NotifyCanCutChanged(bool value)
		{
			if (m_lastCanCut == value)
				return;
			m_lastCanCut = value;
			OnCanCutChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs when the CanCut property for the selected graph or report changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CanCut property for the selected graph or report changes.")]
		public event System.EventHandler CanCutChanged;
		/// <summary>
		/// This protected method is called when this property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCanCutChanged(EventArgs e)
		{
			if (CanCutChanged != null)
				CanCutChanged(this, e);
		}

		/// <summary>
		/// This read-only property indicates when the selected graph or report supports a copy operation.
		/// </summary>
		[Category("Behavior"), Browsable(false), Description("Indicates when the selected graph or report supports a copy operation."), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CanCopy
		{
			get
			{
				ResultsControl activeControl = m_activeControl;
				if (activeControl == null)
					return true;
				return activeControl.CanCopy;
			}
		}
		// Called internally to notify changes in read-only property.
		private void NotifyCanCopyChanged(bool value)
		{
			if (m_lastCanCopy == value)
				return;
			m_lastCanCopy = value;
			OnCanCopyChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs when the CanCopy property on the selected graph or report changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CanCopy property on the selected graph or report changes.")]
		public event System.EventHandler CanCopyChanged;
		/// <summary>
		/// This protected method is called when this property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCanCopyChanged(EventArgs e)
		{
			if (CanCopyChanged != null)
				CanCopyChanged(this, e);
		}

		/// <summary>
		/// This read-only property indicates when the selected graph or report supports a paste operation.
		/// </summary>
		[Category("Behavior"), Browsable(false), Description("Indicates when the selected graph or report supports a paste operation."), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CanPaste
		{
			get
			{
				ResultsControl activeControl = m_activeControl;
				if (activeControl == null)
					return true;
				return activeControl.CanPaste;
			}
		}
		// Called internally to notify changes in read-only property.
		private void NotifyCanPasteChanged(bool value)
		{
			if (m_lastCanPaste == value)
				return;
			m_lastCanPaste = value;
			OnCanPasteChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs when the CanPaste property on the selected graph or report changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CanPaste property on the selected graph or report changes.")]
		public event System.EventHandler CanPasteChanged;
		/// <summary>
		/// This protected method is called when this property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCanPasteChanged(EventArgs e)
		{
			if (CanPasteChanged != null)
				CanPasteChanged(this, e);
		}

		/// <summary>
		/// This read-only property indicates when the selected graph or report supports a delete operation.
		/// </summary>
		[Category("Behavior"), Browsable(false), Description("Indicates when the selected graph or report supports a delete operation."), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CanDelete
		{
			get
			{
				ResultsControl activeControl = m_activeControl;
				if (activeControl == null)
					return true;
				return activeControl.CanDelete;
			}
		}
		// Called internally to notify changes in read-only property.
		private void NotifyCanDeleteChanged(bool value)
		{
			if (m_lastCanDelete == value)
				return;
			m_lastCanDelete = value;
			OnCanDeleteChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs when the CanDelete property on the selected graph or report changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CanDelete property on the selected graph or report changes.")]
		public event System.EventHandler CanDeleteChanged;
		/// <summary>
		/// This protected method is called when this property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCanDeleteChanged(EventArgs e)
		{
			if (CanDeleteChanged != null)
				CanDeleteChanged(this, e);
		}

		/// <summary>
		/// This read-only property indicates when the selected graph or report provides a dialog for its properties.
		/// </summary>
		[Category("Behavior"), Browsable(false), Description("Indicates when the selected graph or report provides a dialog for its properties."), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CanDialogProperties
		{
			get
			{
				// With no graph selected this reports false, which keeps the properties button
				// disabled.
				ResultsControl activeControl = m_activeControl;
				if (activeControl == null)
					return false;
				return activeControl.CanDialogProperties;
			}
		}
		// Called internally to notify changes in read-only property.
		private void NotifyCanDialogPropertiesChanged(bool value)
		{
			if (m_lastCanDialogProperties == value)
				return;
			m_lastCanDialogProperties = value;
			OnCanDialogPropertiesChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs when the CanDialogProperties property on the selected graph or report changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CanDialogProperties property on the selected graph or report changes.")]
		public event System.EventHandler CanDialogPropertiesChanged;
		/// <summary>
		/// This protected method is called when this property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCanDialogPropertiesChanged(EventArgs e)
		{
			if (CanDialogPropertiesChanged != null)
				CanDialogPropertiesChanged(this, e);
		}

		/// <summary>
		/// This read-only property indicates when the selected graph or report supports a print operation.
		/// </summary>
		[Category("Behavior"), Browsable(false), Description("Indicates when the selected graph or report supports a print operation."), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CanPrint
		{
			get
			{
				ResultsControl activeControl = m_activeControl;
				if (activeControl == null)
					return false;
				// Printing also needs at least one installed printer. With none, the print buttons
				// and menu items stay disabled even when the graph itself can print. The printer
				// list is queried on every read.
				return activeControl.CanPrint && System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0;
			}
		}
		// Called internally to notify changes in read-only property.
		private void NotifyCanPrintChanged(bool value)
		{
			if (m_lastCanPrint == value)
				return;
			m_lastCanPrint = value;
			OnCanPrintChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs when the CanPrint property on the selected graph or report changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CanPrint property on the selected graph or report changes.")]
		public event System.EventHandler CanPrintChanged;
		/// <summary>
		/// This protected method is called when this property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCanPrintChanged(EventArgs e)
		{
			if (CanPrintChanged != null)
				CanPrintChanged(this, e);
		}

		/// <summary>
		/// This read-only property indicates when the selected graph or report supports a save to file operation.
		/// </summary>
		[Category("Behavior"), Browsable(false), Description("Indicates when the selected graph or report supports a save to file operation."), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CanSave
		{
			get
			{
				ResultsControl activeControl = m_activeControl;
				if (activeControl == null)
					return false;
				return activeControl.CanSave;
			}
		}
		// Called internally to notify changes in read-only property.
		private void NotifyCanSaveChanged(bool value)
		{
			if (m_lastCanSave == value)
				return;
			m_lastCanSave = value;
			OnCanSaveChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Occurs when the CanSave property on the selected graph or report changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the CanSave property on the selected graph or report changes.")]
		public event System.EventHandler CanSaveChanged;
		/// <summary>
		/// This protected method is called when this property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCanSaveChanged(EventArgs e)
		{
			if (CanSaveChanged != null)
				CanSaveChanged(this, e);
		}

		/// <summary>
		/// Shows the properties dialog for the selected graph or report.
		/// </summary>
		public void ShowPropertiesDialog()
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			// Nothing happens without an active graph or when the graph offers no dialog. An empty
			// tab name is passed, just as on the tool bar and menu paths.
			if (activeControl.CanDialogProperties)
				activeControl.ShowPropertiesDialog("");
		}

		/// <summary>
		/// Shows the properties dialog for the selected graph or report and focusses on the named tab.
		/// </summary>
		public void ShowPropertiesDialog(string selectTab)
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (activeControl.CanDialogProperties)
				activeControl.ShowPropertiesDialog(selectTab);
		}

		/// <summary>
		/// Shows the page setup dialog for the printer used by the selected graph or report.
		/// </summary>
		public void ShowPageSetupDialog()
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			// Goes through CanPrint rather than the graph's own flag, so the printer check also
			// applies here and in the two print methods below.
			if (!CanPrint)
				return;
			activeControl.ShowPageSetupDialog();
		}

		/// <summary>
		/// Shows the print preview dialog for the selected graph or report.
		/// </summary>
		public void ShowPrintPreviewDialog()
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (!CanPrint)
				return;
			activeControl.ShowPrintPreviewDialog();
		}

		/// <summary>
		/// Shows the print dialog for the selected graph or report.
		/// </summary>
		public void ShowPrintDialog()
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (!CanPrint)
				return;
			activeControl.ShowPrintDialog();
		}

		/// <summary>
		/// Shows the Microsoft save as image dialog for the selected graph or report.
		/// </summary>
		public void ShowSaveDialog()
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			// Does nothing without an active graph or when the graph cannot save.
			if (activeControl.CanSave)
				activeControl.ShowSaveDialog();
		}

		/// <summary>
		/// Cuts to the clipboard as image the selected graph or report.
		/// </summary>
		public void Cut()
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			// Each edit command forwards to the active graph only after checking the matching
			// capability. Calling one with nothing selected, or for an unsupported operation,
			// silently does nothing.
			if (activeControl.CanCut)
				activeControl.Cut();
		}

		/// <summary>
		/// Copies to the clipboard as image the selected graph or report.
		/// </summary>
		public void Copy()
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (activeControl.CanCopy)
				activeControl.Copy();
		}

		/// <summary>
		/// Clears the selected graph or report and pastes as image from the clipboard.
		/// </summary>
		public void Paste()
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (activeControl.CanPaste)
				activeControl.Paste();
		}

		/// <summary>
		/// Clears and removes the selected graph or report from the results control viewer.
		/// </summary>
		public void Delete()
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (activeControl.CanDelete)
				activeControl.Delete();
		}

		/// <summary>
		/// Shows the results control viewer settings user interface.
		/// </summary>
		public void ShowOptionsDialog()
		{
			// The dialog is filled from the current settings, and its values are written back only
			// when it closes with OK. Each setter raises its change event only for values that
			// differ.
			ResultsControlViewerOptionsDialog dialog = new ResultsControlViewerOptionsDialog();
			dialog.ShowToolBar = ToolBarVisible;
			dialog.ToolBarSelectGraphButtonVisible = ToolBarSelectGraphButtonVisible;
			dialog.ToolBarPageSetupButtonVisible = ToolBarPageSetupButtonVisible;
			dialog.ToolBarPrintPreviewButtonVisible = ToolBarPrintPreviewButtonVisible;
			dialog.ToolBarPrintButtonVisible = ToolBarPrintButtonVisible;
			dialog.ToolBarSaveButtonVisible = ToolBarSaveButtonVisible;
			dialog.ToolBarPropertiesButtonVisible = ToolBarPropertiesButtonVisible;
			dialog.ToolBarOptionsButtonVisible = ToolBarOptionsButtonVisible;
			dialog.ShowToolBarText = ShowToolBarText;
			dialog.ShowToolTips = ShowToolTips;
			// ShowDialog with this control as owner blocks until the dialog closes; DialogResult
			// is read afterwards.
			dialog.ShowDialog(this);
			if (dialog.DialogResult == DialogResult.OK)
			{
				ToolBarVisible = dialog.ShowToolBar;
				ToolBarSelectGraphButtonVisible = dialog.ToolBarSelectGraphButtonVisible;
				ToolBarSaveButtonVisible = dialog.ToolBarSaveButtonVisible;
				ToolBarPageSetupButtonVisible = dialog.ToolBarPageSetupButtonVisible;
				ToolBarPrintPreviewButtonVisible = dialog.ToolBarPrintPreviewButtonVisible;
				ToolBarPrintButtonVisible = dialog.ToolBarPrintButtonVisible;
				ToolBarPropertiesButtonVisible = dialog.ToolBarPropertiesButtonVisible;
				ToolBarOptionsButtonVisible = dialog.ToolBarOptionsButtonVisible;
				ShowToolBarText = dialog.ShowToolBarText;
				ShowToolTips = dialog.ShowToolTips;
				// Invalidate(true) repaints all children, so changed tool bar text and visibility
				// show at once.
				Invalidate(true);
			}
		}

		/// <summary>
		/// Shows the user interface to select a new graph or report.
		/// </summary>
		public void ShowSelectGraphDialog()
		{
			// The graphs are loaded first in case the dialog opens before the Load event has
			// populated them. LoadResultControls returns at once when any graph already exists.
			LoadResultControls();
			ArrayList allControls = new ArrayList(m_resultControls);
			ArrayList quickPickControls = new ArrayList(m_quickPickControls);
			// The dialog works on a copy of the full list, so its edits reach m_resultControls
			// only through the OK branch. That branch replaces both lists, rebuilds the drop-down
			// and shows the chosen graph.
			ResultsControlSelectionDialog dialog = new ResultsControlSelectionDialog(allControls, m_quickPickControls, m_activeControl);
			dialog.ShowDialog(this);
			if (dialog.DialogResult == DialogResult.OK)
			{
				m_resultControls = new ArrayList(dialog.AvailableControls);
				m_quickPickControls = new ArrayList(dialog.QuickPickControls);
				UpdateQuickPickDropDown(m_quickPickControls);
				SelectResultsControl(dialog.SelectedControl);
			}
		}

		/// <summary>
		/// The read-only property SelectedGraph indicates the graph or report currently bound to the viewer.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ResultsControl SelectedGraph
		{
			get { return this.m_activeControl; }
		}
		/// <summary>
		/// Switches the displayed graph; null leaves the panel empty. Re-selecting the current
		/// graph also runs the whole sequence, tearing the graph down and setting it up again.
		/// </summary>
		private void SelectResultsControl(ResultsControl selected)
		{
			// The private table viewer shares the panel with the graphs, so it is hidden whenever
			// a graph is selected or the selection is cleared.
			if (m_usingPrivateTableViewer && m_tableViewer != null)
				m_tableViewer.Visible = false;
			if (m_activeControl != null)
			{
				// The outgoing graph is suspended and cleared, it gives up the shared
				// PrintDocument and its capability events are unsubscribed. This stops a hidden
				// graph from updating or triggering RefreshEditorState. These -= lines must mirror
				// the += lines below exactly.
				m_activeControl.UpdatesAreSuspended = true;
				m_activeControl.Clear();
				m_activeControl.Visible = false;
				m_activeControl.SetPrintDocument(null);
				m_activeControl.CanDialogPropertiesChanged -= new EventHandler(this.CanChanged);
				m_activeControl.CanCutChanged -= new EventHandler(this.CanChanged);
				m_activeControl.CanCopyChanged -= new EventHandler(this.CanChanged);
				m_activeControl.CanPasteChanged -= new EventHandler(this.CanChanged);
				m_activeControl.CanDeleteChanged -= new EventHandler(this.CanChanged);
				m_activeControl.CanPrintChanged -= new EventHandler(this.CanChanged);
				m_activeControl.CanSaveChanged -= new EventHandler(this.CanChanged);
			}
			if (selected != null)
			{
				selected.Visible = true;
				selected.BringToFront();
				// The graph is placed one pixel in from the top-left and 3 pixels are trimmed from
				// its size, leaving room for the one-pixel border GraphBorder_Paint draws. In a
				// 400 by 300 client area, the graph is 397 by 297 at (1,1). The anchors keep that
				// margin as the panel resizes.
				selected.Top = 1;
				selected.Left = 1;
				selected.Width = m_resultsControlPanel.ClientSize.Width - 3;
				selected.Height = m_resultsControlPanel.ClientSize.Height - 3;
				selected.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
				selected.UpdatesAreSuspended = false;
				// Only the active graph holds m_printDocument, so the page setup, preview and
				// print dialogs act on the visible graph.
				selected.SetPrintDocument(m_printDocument);
			}
			// The header is rebuilt from the argument before m_activeControl changes. With null,
			// the " -- caption" suffix is dropped.
			UpdateHeaderText(selected);
			m_activeControl = selected;
			if (m_activeControl == null)
			{
				// An empty panel is painted AppWorkspace, while a selected graph sits on this
				// control's BackColor. GraphBorder_Paint skips drawing when the border color
				// equals the panel color, so the default AppWorkspace border is invisible on an
				// empty panel.
				m_resultsControlPanel.BackColor = SystemColors.AppWorkspace;
				m_toolBar.BorderStyle = BorderStyle.None;
			}
			else
			{
				m_resultsControlPanel.BackColor = this.BackColor;
				m_activeControl.CanDialogPropertiesChanged += new EventHandler(this.CanChanged);
				m_activeControl.CanCutChanged += new EventHandler(this.CanChanged);
				m_activeControl.CanCopyChanged += new EventHandler(this.CanChanged);
				m_activeControl.CanPasteChanged += new EventHandler(this.CanChanged);
				m_activeControl.CanDeleteChanged += new EventHandler(this.CanChanged);
				m_activeControl.CanPrintChanged += new EventHandler(this.CanChanged);
				m_activeControl.CanSaveChanged += new EventHandler(this.CanChanged);
			}
			// Button states and SelectedGraphChanged are refreshed on every call, including a
			// re-selection of the same graph.
			RefreshEditorState();

			OnSelectedGraphChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Occurs when the SelectedGraph property on the results control viewer changes.
		/// </summary>
		[Category("Property Changed"), Browsable(true), Description("Occurs when the SelectedGraph property on the results control viewer changes.")]
		public event System.EventHandler SelectedGraphChanged;
		/// <summary>
		/// This protected method is called when this property changes.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnSelectedGraphChanged(EventArgs e)
		{
			if (SelectedGraphChanged != null)
				SelectedGraphChanged(this, e);
		}

		/// <summary>
		/// Recomputes each tool bar button's enabled state and image from the active graph's
		/// capabilities combined with this control's Enabled, and raises capability events for
		/// values that changed. It runs after selection changes, capability events from the active
		/// graph, Enabled changes, font changes and dialog closes.
		/// </summary>
		private void RefreshEditorState()
		{
			m_selectGraphToolBarButton.Enabled = this.Enabled;
			UpdateImage(m_selectGraphToolBarButton);

			m_propertiesToolBarButton.Enabled = CanDialogProperties && this.Enabled;
			UpdateImage(m_propertiesToolBarButton);

			NotifyCanDialogPropertiesChanged(CanDialogProperties);
			NotifyCanCutChanged(CanCut);
			NotifyCanCopyChanged(CanCopy);
			NotifyCanPasteChanged(CanPaste);
			NotifyCanDeleteChanged(CanDelete);

			// CanPrint is read once and reused for the three print buttons, because every read
			// enumerates the installed printers.
			bool canPrint = CanPrint;
			m_pageSetupToolBarButton.Enabled = canPrint && this.Enabled;
			UpdateImage(m_pageSetupToolBarButton);

			m_printPreviewToolBarButton.Enabled = canPrint && this.Enabled;
			UpdateImage(m_printPreviewToolBarButton);

			m_printToolBarButton.Enabled = canPrint && this.Enabled;
			UpdateImage(m_printToolBarButton);
			NotifyCanPrintChanged(canPrint);

			bool canSave = CanSave;
			m_saveToolBarButton.Enabled = canSave && this.Enabled;
			UpdateImage(m_saveToolBarButton);
			NotifyCanSaveChanged(CanSave);

			m_optionsToolBarButton.Enabled = this.Enabled;
			UpdateImage(m_optionsToolBarButton);
		}

		/// <summary>
		/// Swaps a button between its normal and greyed image using the fixed offset. The range
		/// checks make repeated calls harmless: with enabled state, index 2 stays at 2; once
		/// disabled, it becomes 9 and stays 9.
		/// </summary>
		private void UpdateImage(ToolBarButton button)
		{
			if (button.Enabled)
			{
				if (button.ImageIndex < c_greyOffsetImage)
					return;
				button.ImageIndex -= c_greyOffsetImage;
			}
			else
			{
				if (button.ImageIndex >= c_greyOffsetImage)
					return;
				button.ImageIndex += c_greyOffsetImage;
			}
		}

		/// <summary>
		/// Builds the header text with a leading space. With the default caption and a graph titled
		/// Histogram, the header reads " Graphs and Reports -- Histogram"; with no graph it reads "
		/// Graphs and Reports".
		/// </summary>
		private void UpdateHeaderText(ResultsControl control)
		{
			string selected = "";
			if (control != null)
				selected = " -- " + control.Caption;
			m_captionLabel.Text = " " + m_captionText + selected;
		}

		/// <summary>
		/// Identifies the clicked button by its position rather than by reference, so the c_
		/// constants must follow the AddRange order. Each branch rechecks the active graph's
		/// capability, and the print branches also require an installed printer, so clicks that
		/// reach an unavailable feature are ignored.
		/// </summary>
		private void ToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			ResultsControl activeControl = m_activeControl;
			int index = m_toolBar.Buttons.IndexOf(e.Button);
			switch (index)
			{
				case c_selectGraphToolBarButton:
					this.ShowSelectGraphDialog();
					break;
				case c_saveToolBarButton:
					if (activeControl == null || !activeControl.CanSave)
						return;
					activeControl.ShowSaveDialog();
					break;
				case c_pageSetupToolBarButton:
					if (activeControl == null || !activeControl.CanPrint || PrinterSettings.InstalledPrinters.Count <= 0)
						return;
					activeControl.ShowPageSetupDialog();
					break;
				case c_printPreviewToolBarButton:
					if (activeControl == null || !activeControl.CanPrint || PrinterSettings.InstalledPrinters.Count <= 0)
						return;
					activeControl.ShowPrintPreviewDialog();
					break;
				case c_printToolBarButton:
					if (activeControl == null || !activeControl.CanPrint || PrinterSettings.InstalledPrinters.Count <= 0)
						return;
					activeControl.ShowPrintDialog();
					break;
				case c_propertiesToolBarButton:
					if (activeControl == null || !activeControl.CanDialogProperties)
						return;
					activeControl.ShowPropertiesDialog("");
					break;
				case c_optionsToolBarButton:
					// The options dialog may change visibility and text, so the button states and
					// images are refreshed afterwards.
					ShowOptionsDialog();
					RefreshEditorState();
					break;
				// Separators raise ButtonClick too; they fall through to the default branch and do
				// nothing.
				case c_separatorToolBar1:	// fall through
				case c_separatorToolBar2:	// fall through
				default:
					break;
			}
		}

		/// <summary>
		/// Builds the graph list from configuration just once. It returns early when any graph
		/// already exists, so configuration is not re-read later.
		/// </summary>
		private void LoadResultControls()
		{
			if (m_resultControls.Count > 0)
				return;
			// Reading the property creates a private table viewer when none is bound, so the
			// graphs created below receive a viewer.
			ResultsTableViewer resultsTableViewer = this.ResultsTableViewer;
			if (m_tableViewer == null)
				return;
			// The section lookup and fallback are the same as in SetupPropertiesFromConfig.
			IDictionary d = ConfigurationSettings.GetConfig("agilent.tmFramework.resultsVisualization") as IDictionary;
			if (d != null) d = d["resultsControlViewer"] as IDictionary;
            if (d == null) d = InitialConfigurationSettings;
			// The preferred caption is read before the code descends into the graphs table, and is
			// used after the loop.
			string preferredControl = d["default"] as string;
			if (d != null)
			{
				d = d["graphs"] as IDictionary;
				if (d != null)
					foreach (DictionaryEntry kvp in d)
					{
						bool quickPick = false;
						// Any exception while creating or configuring an entry is swallowed by the
						// empty catch at the end of this try. That includes the
						// ConfigurationExceptions thrown below for a missing, unknown or
						// unsuitable type. A bad entry is skipped and the remaining entries still
						// load.
						try
						{
							IDictionary kvpDictionary = kvp.Value as IDictionary;
							if (kvpDictionary == null) continue;
							string type = null;
							if (kvpDictionary.Contains("type"))
								type = kvpDictionary["type"] as string;
							if (type == null || type.Trim().Length == 0)
								throw new ConfigurationException(ResMgr.ConfigAttributeIsRequired("type"));
							// The name must be resolvable by Type.GetType, and a type that is not
							// a ResultsControl is rejected before any instance is created.
							Type t = Type.GetType(type);
							if (t == null)
								throw new ConfigurationException(ResMgr.ConfigCouldNotFindType(type));
							if (!typeof(ResultsControl).IsAssignableFrom(t))
								throw new ConfigurationException(ResMgr.ConfigTypeIsNotResultsControl(type));
							// Activator.CreateInstance needs a public parameterless constructor;
							// without one it throws and the entry is skipped.
							ResultsControl c = Activator.CreateInstance(t) as ResultsControl;
							if (c == null) continue;
							foreach (DictionaryEntry kvp2 in kvpDictionary)
							{
								string name = kvp2.Key.ToString();
								if (name == "type")
									continue;
								// "name" sets a trimmed caption when the value is not blank.
								// Because "name" is not "visible", it also reaches the reflection
								// branch, where the retry as "Name" sets the control's Name. An
								// entry named "  Histogram " gets the caption "Histogram" but the
								// Name "  Histogram ".
								if (name == "name")
								{
									string newName = kvp2.Value.ToString();
									newName = newName.Trim();
									if (newName.Length > 0)
										c.Caption = newName;
								}
								// "visible" only sets the quick-pick flag, and only the exact
								// lowercase string "true" counts. A value of "True" leaves the
								// graph out of the drop-down.
								if (name == "visible")
									quickPick = (kvp2.Value.ToString() == "true");
								else
								{
									// Other keys are matched to public properties of the graph's
									// own type the same way as the viewer's settings: the exact
									// name first, then the name with its first letter capitalized.
									// Values that cannot be converted are ignored.
									PropertyInfo pi = t.GetProperty(name);
									if (pi == null)
									{
										string newName = name.Substring(0,1).ToUpper() + name.Remove(0,1);
										pi = t.GetProperty(newName);
										if (pi == null)
											continue;
									}
									if (name == "Visible" || name == "Enabled")
										continue;
									try
									{
										Type pt = pi.PropertyType;
										pi.SetValue(c, Convert.ChangeType(kvp2.Value, pt), null);
									}
									catch { }
								}
							}

							// A new graph whose caption matches an already loaded one replaces it.
							// The older graph is suspended, cleared, hidden and removed from both
							// lists and from the panel. The break is required because the list is
							// modified inside the foreach.
							foreach (ResultsControl existingControl in m_resultControls)
								if (existingControl.Caption == c.Caption)
								{
									existingControl.UpdatesAreSuspended = true;
									existingControl.Clear();
									existingControl.Visible = false;
									m_resultControls.Remove(existingControl);
									m_quickPickControls.Remove(existingControl);
									m_resultsControlPanel.Controls.Remove(existingControl);
									break;
								}
							// Each new graph starts hidden and takes the viewer's priority and
							// table viewer, with this control as its Host. SelectResultsControl
							// gives it its real position and size later.
							c.Left = 0;
							c.Top = 2;
							c.Priority = m_priority;
							c.ResultsTableViewer = m_tableViewer;
							c.Host = this;
							c.Visible = false;
							string newControlName = c.Name;
							System.Text.StringBuilder newControlNameBuilder = new System.Text.StringBuilder();
							for (int i=0; i<newControlName.Length; i++)
							{
								bool keepIt = (newControlNameBuilder.Length == 0 ?
									Char.IsLetter(newControlName, i) :
									Char.IsLetterOrDigit(newControlName, i));
								if (keepIt)
									newControlNameBuilder.Append(newControlName[i]);
							}
							newControlName = newControlNameBuilder.ToString();
							if (newControlName.Length == 0)
								newControlName = "ResultsControl";
							bool search = true;
							string trial = newControlName;
							int attempt = 0;
							while (search)
							{
								search = false;
								foreach (Control checkControl in m_resultControls)
									if (checkControl.Name.Equals(trial))
									{
										search = true;
										break;
									}
								if (search)
								{
									attempt ++;
									trial = newControlName + attempt.ToString();
								}
							}
							newControlName = trial;
							// Graphs are added to the full list and the panel in configuration
							// order, and to the quick-pick list when flagged.
							m_resultControls.Add(c);
							m_resultsControlPanel.Controls.Add(c);
							if (quickPick)
								m_quickPickControls.Add(c);
						}
						catch { }
					}
			}
			// The drop-down is rebuilt, then the graph whose caption equals "default" is selected,
			// provided it is in the quick-pick list. Otherwise nothing is selected and the panel
			// stays empty.
			UpdateQuickPickDropDown(m_quickPickControls);
			ResultsControl preferred = null;
			foreach (ResultsControl c in m_quickPickControls)
				if (preferredControl != null && preferredControl == c.Caption)
				{
					preferred = c;
					break;
				}
			SelectResultsControl(preferred);
		}

		/// <summary>
		/// This protected member loads and configures results control viewer using the TMFramework section of the config file.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// Configuration, layout and button states are set before base.OnLoad raises Load,
			// whose handler then creates the graphs. This order means the configured viewer
			// properties are in place before the first graph is selected.
			SetupPropertiesFromConfig();
			RealignControls();
			RefreshEditorState();
			base.OnLoad(e);
		}

		private void ResultsControlViewer_Load(object sender, System.EventArgs e)
		{
			// Runs from the Load event raised inside base.OnLoad, after SetupPropertiesFromConfig
			// has applied the configured properties.
			LoadResultControls();
			RealignControls();
		}

		private void MainPanel_Resize(object sender, System.EventArgs e)
		{
			// Only the caption width follows a resize of the outer panel; the other positions are
			// set by RealignControls.
			m_captionLabel.Width = m_resultsPanel.ClientSize.Width;
			if (m_captionLabel.Width < m_minimumCaptionLabelWidth)
				m_captionLabel.Width = m_minimumCaptionLabelWidth;
		}

		/// <summary>
		/// Pass-through to indicate when the results control viewer is enabled or disabled.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Every button's enabled state takes this.Enabled into account, so enabling or
			// disabling the viewer refreshes all of them.
			RefreshEditorState();
		}

		/// <summary>
		/// This member is called when a key is down within the results control viewer.
		/// It passes the standard copy command through to the selected graph or report.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Ctrl+C copies the active graph. The key is marked handled before the base method
			// raises KeyDown to subscribers.
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.C)
			{
				Copy();
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		private void CanChanged(object sender, EventArgs e)
		{
			// This single handler serves every capability event of the active graph.
			RefreshEditorState();
		}

		private void ContextMenu_Popup(object sender, System.EventArgs e)
		{
			// Menu enablement is computed each time the menu opens, from the same capability
			// properties the tool bar uses, so it reflects the graph that is active at that
			// moment.
			m_selectGraphMenuItem.Enabled = true;
			m_pageSetupMenuItem.Enabled = CanPrint;
			m_printPreviewMenuItem.Enabled = CanPrint;
			m_printMenuItem.Enabled = CanPrint;
			m_saveMenuItem.Enabled = CanSave;
			m_copyMenuItem.Enabled = CanCopy;
			m_suspendMenuItem.Enabled = true;
			// The suspend item is checked only when there is an active graph with suspended
			// updates, even though the UpdatesAreSuspended property reports true when there is no
			// graph.
			m_suspendMenuItem.Checked = m_activeControl != null && m_activeControl.UpdatesAreSuspended;
			m_propertiesMenuItem.Enabled = CanDialogProperties;
			m_optionsMenuItem.Enabled = true;
		}

		private void SelectGraphMenuItem_Clicked(object sender, System.EventArgs e)
		{
			ShowSelectGraphDialog();
			// The selection dialog can change the active graph, so the button states are refreshed
			// afterwards.
			RefreshEditorState();
		}

		/// <summary>
		/// Rebuilds the drop-down from scratch. When the private table viewer exists, its entry and
		/// a separator come first, followed by one item per quick-pick graph in list order. Items
		/// are matched back to graphs by caption text, and LoadResultControls keeps captions unique
		/// by replacing duplicates.
		/// </summary>
		private void UpdateQuickPickDropDown(ArrayList quickPickControls)
		{
			MenuItem newMenuItem = null;
			m_selectGraphToolBarButtonMenu.MenuItems.Clear();
			if (m_usingPrivateTableViewer && m_tableViewer != null)
			{
				newMenuItem = new MenuItem(m_tableViewer.CaptionText, new System.EventHandler(SelectTableViewerMenuItem_Clicked));
				m_selectGraphToolBarButtonMenu.MenuItems.Add(newMenuItem);
				m_selectGraphToolBarButtonMenu.MenuItems.Add(new MenuItem("-"));
			}
			foreach (ResultsControl c in quickPickControls)
			{
				newMenuItem = new MenuItem(c.Caption, new System.EventHandler(this.SelectGraphButtonMenuItem_Clicked));
				m_selectGraphToolBarButtonMenu.MenuItems.Add(newMenuItem);
			}
		}

		private void SelectGraphToolBarButtonMenu_Popup(object sender, System.EventArgs e)
		{
			foreach (MenuItem menuItem in m_selectGraphToolBarButtonMenu.MenuItems)
			{
				// An item is checked when its text equals the active graph's caption, or when it
				// is the private table viewer's entry while no graph is active.
				menuItem.Checked = (m_activeControl != null && m_activeControl.Caption == menuItem.Text) ||
					(m_usingPrivateTableViewer && m_tableViewer != null && m_activeControl == null && m_tableViewer.CaptionText == menuItem.Text);
			}
		}

		private void SelectGraphButtonMenuItem_Clicked(object sender, System.EventArgs e)
		{
			// Handles clicks only from menu items.
			MenuItem menuItem = sender as MenuItem;
			if (menuItem == null)
				return;
			ResultsControl selected = null;
			// Looks the clicked caption up in the full list but excludes the active graph.
			// Clicking the graph already shown therefore finds nothing, and the selection is
			// cleared.
			foreach (ResultsControl c in m_resultControls)
				if (c.Caption == menuItem.Text && c != m_activeControl)
					selected = c;
			SelectResultsControl(selected);
		}

		private void SelectTableViewerMenuItem_Clicked(object sender, System.EventArgs e)
		{
			// Clearing the graph selection first hides the previous graph and the viewer. The
			// viewer is then shown in the graph slot with the same one-pixel inset, and its own
			// caption and tool bar are switched off.
			SelectResultsControl(null);
			if (m_tableViewer == null)
				return;
			// SelectResultsControl(null) painted the panel AppWorkspace; the table gets this
			// control's back color instead.
			m_resultsControlPanel.BackColor = this.BackColor;
			m_tableViewer.Visible = true;
			m_tableViewer.BringToFront();
			m_tableViewer.Top = 1;
			m_tableViewer.Left = 1;
			m_tableViewer.Width = m_resultsControlPanel.ClientSize.Width - 3;
			m_tableViewer.Height = m_resultsControlPanel.ClientSize.Height - 3;
			m_tableViewer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
			m_tableViewer.CaptionVisible = false;
			m_tableViewer.ToolBarVisible = false;
			UpdateHeaderText(null);
			RefreshEditorState();
		}

		private void PageSetupMenuItem_Clicked(object sender, System.EventArgs e)
		{
			// The print-related menu items go through the public methods, which also require an
			// installed printer.
			ShowPageSetupDialog();
		}

		private void PrintPreviewMenuItem_Clicked(object sender, System.EventArgs e)
		{
			ShowPrintPreviewDialog();
		}

		private void PrintMenuItem_Clicked(object sender, System.EventArgs e)
		{
			ShowPrintDialog();
		}

		private void SaveMenuItem_Clicked(object sender, System.EventArgs e)
		{
			// Saving uses the active graph's own CanSave check.
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (activeControl.CanSave)
				activeControl.ShowSaveDialog();
		}

		private void CutMenuItem_Clicked(object sender, System.EventArgs e)
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (activeControl.CanCut)
				activeControl.Cut();
		}

		private void CopyMenuItem_Clicked(object sender, System.EventArgs e)
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (activeControl.CanCopy)
				activeControl.Copy();
		}

		private void PasteMenuItem_Clicked(object sender, System.EventArgs e)
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (activeControl.CanPaste)
				activeControl.Paste();
		}

		private void DeleteMenuItem_Clicked(object sender, System.EventArgs e)
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (activeControl.CanDelete)
				activeControl.Delete();
		}

		private void PropertiesMenuItem_Clicked(object sender, System.EventArgs e)
		{
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			if (activeControl.CanDialogProperties)
				activeControl.ShowPropertiesDialog("");
		}

		private void SuspendMenuItem_Clicked(object sender, System.EventArgs e)
		{
			// Toggles live updates on the active graph. The check mark is refreshed the next time
			// the menu opens.
			ResultsControl activeControl = m_activeControl;
			if (activeControl == null)
				return;
			activeControl.UpdatesAreSuspended = !activeControl.UpdatesAreSuspended;
		}
		
		private void OptionsMenuItem_Clicked(object sender, System.EventArgs e)
		{
			// The options dialog can change tool bar visibility and text, so the button states are
			// refreshed afterwards.
			ShowOptionsDialog();
			RefreshEditorState();
		}

		/// <summary>
		/// Draws the FixedSingle caption border by hand in CaptionBorderColor, since other styles
		/// are handled by the label itself. Nothing is drawn when the border color equals the
		/// label's back color.
		/// </summary>
		private void CaptionLabel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (m_captionLabel == null)
				return;
			if (m_captionBorderStyle != BorderStyle.FixedSingle)
				return;
			if (m_captionBorderColor.ToArgb() == m_captionLabel.BackColor.ToArgb())
				return;
			Pen pen = new Pen(m_captionBorderColor, 1.0F);
			try
			{
				// The rectangle spans the outer panel's client width rather than the label's, and
				// the corner pixels are left undrawn. For a width of 200 and a height of 20, the
				// top line runs from x=1 to x=198 at y=0 and the left line from y=1 to y=18 at
				// x=0.
				Rectangle clip = new Rectangle(0, 0, m_resultsPanel.ClientSize.Width-1, m_captionLabel.Height-1);
				e.Graphics.DrawLine(pen, clip.Left + 1, clip.Top, clip.Right - 1, clip.Top);
				e.Graphics.DrawLine(pen, clip.Left + 1, clip.Bottom, clip.Right - 1, clip.Bottom);
				e.Graphics.DrawLine(pen, clip.Left, clip.Top + 1, clip.Left, clip.Bottom - 1);
				e.Graphics.DrawLine(pen, clip.Right, clip.Top + 1, clip.Right, clip.Bottom - 1);
			}
			finally
			{
				// The pen is disposed in finally, so it is released even if drawing throws.
				if (pen != null) pen.Dispose();
			}
		}

		/// <summary>
		/// Draws the graph-area border: a full one-pixel outline for FixedSingle, or, when the
		/// panel has no native border, a graph is active and the tool bar is visible, a single line
		/// along the top edge beneath the tool bar. Nothing is drawn when the color equals the
		/// panel's back color.
		/// </summary>
		private void GraphBorder_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (m_resultsControlPanel == null) return;
			if (m_toolBar == null) return;
			if (m_graphBorderColor.ToArgb() == m_resultsControlPanel.BackColor.ToArgb())
				return;
			if (m_graphBorderStyle == BorderStyle.FixedSingle)
			{
				Pen pen = new Pen(m_graphBorderColor, 1.0F);
				try
				{
					// Uses the panel's outer Width and Height, with the same corner-skipping lines
					// as the caption border.
					Rectangle clip = new Rectangle(0, 0, m_resultsControlPanel.Width-1, m_resultsControlPanel.Height-1);
					e.Graphics.DrawLine(pen, clip.Left + 1, clip.Top, clip.Right - 1, clip.Top);
					e.Graphics.DrawLine(pen, clip.Left + 1, clip.Bottom, clip.Right - 1, clip.Bottom);
					e.Graphics.DrawLine(pen, clip.Left, clip.Top + 1, clip.Left, clip.Bottom - 1);
					e.Graphics.DrawLine(pen, clip.Right, clip.Top + 1, clip.Right, clip.Bottom - 1);
				}
				finally
				{
					if (pen != null) pen.Dispose();
				}
			}
			else if (m_resultsControlPanel.BorderStyle == BorderStyle.None && m_activeControl != null && m_toolBar.Visible)
			{
				Pen pen = new Pen(m_graphBorderColor, 1.0F);
				try
				{
					// The separating line spans the full panel width along row 0.
					e.Graphics.DrawLine(pen, 0, 0, m_resultsControlPanel.Width, 0);
				}
				finally
				{
					if (pen != null) pen.Dispose();
				}
			}
		}
	}
}
