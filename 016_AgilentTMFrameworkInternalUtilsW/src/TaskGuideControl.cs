/*
 * Hosts a WinForms user control that shows guide pages read from XML. Each named context becomes a
 * list of header, label, local-link and URL-link definitions, and the current one is drawn as a
 * vertical stack of child controls under a caption bar that holds a close button, a page picker
 * and back/forward buttons. Pages arrive through the constructors or AddPages, either by a
 * hand-written XmlTextReader pass or by schema-validated XmlSerializer deserialization, and are
 * stored in m_contextPages by context name. Selecting a page clears the old children into per-type
 * caches, records history on the back/forward stacks and lays out the new page. Registered state
 * items decide which links are visible, and a change to one of them restacks the active controls.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Resources;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
	#region TaskGuide UserControl Code

	/// <summary>
	/// Every constructor runs Initialize, InitializeComponent, InitializeToolTips and then
	/// InitializePages, and the order matters: InitializeToolTips reads text that
	/// InitializeComponent assigns, and InitializePages positions controls that must already exist.
	/// Most setters below compare old and new values and reflow or raise their Changed event only
	/// on a real change.
	/// </summary>
	public class TaskGuideControl : System.Windows.Forms.UserControl
	{
		#region Code

		/// <summary>
		/// Default for CaptionText and the caption label's first text; UpdateCaption falls back to
		/// CaptionText whenever no page name is appended.
		/// </summary>
		private const string c_title = "Task Guide";
		/// <summary>
		/// Joined to this type's namespace to form the manifest resource name of the embedded
		/// schema, giving "{namespace}.GuideDefinition.xsd" in ValidatingDeserialize.
		/// </summary>
		private const string c_schemaFileName = "GuideDefinition.xsd";
		private const string c_definitionFileName = "GuideDefinition.xml";

		/// <summary>
		/// Natural width of the caption text, measured by LayoutHeader with AutoSize on; the
		/// caption label is never made narrower than this, and it equals the client width when the
		/// caption is hidden.
		/// </summary>
		private int m_minimumCaptionLabelWidth = 0;
		/// <summary>
		/// History of page names: the top of m_backPageStack is BackPage and the top of
		/// m_forwardPageStack is ForwardPage. Back moves the current name onto the forward stack,
		/// Forward does the reverse, and choosing a page through CurrentPage empties the forward
		/// stack.
		/// </summary>
		private Stack m_backPageStack;
		private Stack m_forwardPageStack;
		/// <summary>
		/// Children laid out for the current page, in definition order, including ones hidden by
		/// state items; ClearPage empties it into the caches, and FindIndexOfControl reports
		/// positions in this list to link click handlers.
		/// </summary>
		private ArrayList m_activeControls = null;
		/// <summary>
		/// State items registered through AddStateItem; a link is visible only when every item here
		/// matches it.
		/// </summary>
		private ArrayList m_stateItems = null;
		/// <summary>
		/// Pools of hidden, already-added child controls per kind. ClearPage fills them and the
		/// NewTaskGuide*Control methods take from the end, so the most recently released control is
		/// reused first; pooled controls stay in this.Controls.
		/// </summary>
		private ArrayList m_headerCache = null;
		private ArrayList m_labelCache = null;
		private ArrayList m_localLinkCache = null;
		private ArrayList m_urlLinkCache = null;
		/// <summary>
		/// Read by LayoutHeader to show or hide the header parts and by the layout methods to pick
		/// the first free row.
		/// </summary>
		private bool m_closeButtonVisible = true;
		private bool m_captionVisible = true;
		private bool m_pageNavigatorVisible = true;
		/// <summary>
		/// Fonts and colors for page children are applied only when a NewTaskGuide*Control method
		/// builds or reuses a child, so changes reach existing children when a page is next laid
		/// out.
		/// </summary>
		private Font m_headerFont;
		private Color m_headerColor;
		private Font m_labelFont ;
		private Color m_labelColor;
		private Font m_localLinkFont;
		private Color m_localLinkColor;
		private Font m_urlLinkFont;
		private Color m_urlLinkColor;
		/// <summary>
		/// Stored tool tip texts, kept apart from the buttons so that ClearPage can reapply them
		/// and so that text set while ShowToolTips is false still applies later.
		/// </summary>
		private string m_closeButtonToolTipText = String.Empty;
		private string m_taskButtonToolTipText = String.Empty;
		private string m_backButtonToolTipText = String.Empty;
		private string m_forwardButtonToolTipText = String.Empty;
		/// <summary>
		/// Set while the pointer is over the close button; the button's Paint handler then leaves
		/// out the outer frame.
		/// </summary>
		private bool m_mouseOverClose = false;
		private string m_captionText = c_title;
		/// <summary>
		/// Drawn by CaptionLabel_Paint only when CaptionBorderStyle is FixedSingle and this color
		/// differs from the caption back color.
		/// </summary>
		private Color m_captionBorderColor = System.Drawing.SystemColors.ActiveCaptionText ;
		private BorderStyle m_captionBorderStyle = BorderStyle.None;
		/// <summary>
		/// When true, UpdateCaption adds the current page name to the caption text.
		/// </summary>
		private bool m_decorateCaption = true;
		private bool m_showToolTips = true;

		/// <summary>
		/// Page definitions keyed by contextName; a later context with the same name replaces an
		/// earlier one. Hashtable order is unspecified, so the page menu and GetPageNames do not
		/// follow the XML order.
		/// </summary>
		private Hashtable m_contextPages = null;
		/// <summary>
		/// Name of the displayed page; empty means no page. Names set through CurrentPage are
		/// trimmed first.
		/// </summary>
		private string m_currentPageName = String.Empty;		
		
		/// <summary>
		/// Schema set built from the embedded schema on the first validating load and reused by
		/// later validating loads of this instance.
		/// </summary>
		private System.Xml.Schema.XmlSchemaCollection m_schemaCollection = null;
		/// <summary>
		/// Icon sources handed to link controls when they are defined; changing them does not
		/// relayout the current page.
		/// </summary>
		private System.Windows.Forms.ImageList m_imageList = null;
		private string[] m_imageNames = null;

		private System.Windows.Forms.Button m_closeTaskGuideButton;
		private System.Windows.Forms.Label m_captionLabel;
		private System.Windows.Forms.ToolTip m_toolTip;
		private System.Windows.Forms.Panel m_pageNavigatorPanel;
		private System.Windows.Forms.ContextMenu m_pageMenu;
		private System.Windows.Forms.ImageList m_pageNavigatorImageList;
		private System.Windows.Forms.ToolBar m_pageToolBar;
		private System.Windows.Forms.ToolBar m_navigationToolBar;
		private System.Windows.Forms.ToolBarButton m_backPageButton;
		private System.Windows.Forms.ToolBarButton m_forwardPageButton;
		private System.Windows.Forms.ToolBarButton m_taskPageButton;

		// button face pens used for 3-D effect
		private Pen m_captionForePen = null ;
		/// <summary>
		/// Both caption pens are created on demand by CaptionForePen and CaptionBackPen and set
		/// back to null by ReleasePens whenever a caption color changes, so the next paint uses the
		/// new color.
		/// </summary>
		private Pen m_captionBackPen = null ;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Without data the control still runs InitializePages so that the header is laid out; the
		/// page table stays empty and the task button is disabled.
		/// </summary>
		public TaskGuideControl()
		{
			this.Initialize();
			InitializeComponent();
			this.InitializeToolTips();
			this.InitializePages(null,false);	
		}

		/// <summary>
		/// The null check comes after the child controls are built. A stream that fails to parse
		/// throws nothing here: InitializePages catches the error and leaves an empty guide.
		/// </summary>
		public TaskGuideControl(System.IO.Stream dataStream)
		{
			this.Initialize();
			InitializeComponent();
			this.InitializeToolTips();
			if (dataStream == null)
			{
				throw new ArgumentNullException("dataStream");
			}
			InitializePages(dataStream,false);	
		}

		/// <summary>
		/// Same as the stream constructor, but validating selects the schema-checked XmlSerializer
		/// path instead of the fast reader.
		/// </summary>
		public TaskGuideControl(System.IO.Stream dataStream,bool validating)
		{
			this.Initialize();
			InitializeComponent();
			this.InitializeToolTips();
			if (dataStream == null)
			{
				throw new ArgumentNullException("dataStream");
			}
			InitializePages(dataStream,validating);	
		}

		/// <summary>
		/// Creates the stacks, page table, caches and default fonts, so that AdjustControls, which
		/// OnResize calls, finds them even if a resize happens while InitializeComponent sizes the
		/// control.
		/// </summary>
		private void Initialize()
		{
			this.m_captionVisible = true;
			this.m_captionBorderColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_captionBorderStyle = BorderStyle.None;
			this.m_pageNavigatorVisible = true;
			this.m_backPageStack = new Stack();
			this.m_forwardPageStack = new Stack();
			this.m_closeButtonVisible = true;
			this.m_captionForePen = null;
			this.m_captionBackPen = null;
			// These fonts match the DefaultValue attributes on HeaderFont, LabelFont,
			// LocalLinkFont and UrlLinkFont.
			this.m_headerFont = new Font("Tahoma",9.75f,FontStyle.Bold,GraphicsUnit.Point);
			this.m_headerColor = System.Drawing.SystemColors.ControlText;
			this.m_labelFont = new Font("Tahoma",8.25f,FontStyle.Regular,GraphicsUnit.Point);
			this.m_labelColor = System.Drawing.SystemColors.ControlText;
			this.m_localLinkFont = new Font("Tahoma",8.25f,FontStyle.Regular,GraphicsUnit.Point);
			this.m_localLinkColor = System.Drawing.Color.Blue;
			this.m_urlLinkFont = new Font("Tahoma",8.25f,FontStyle.Regular,GraphicsUnit.Point);
			this.m_urlLinkColor = System.Drawing.Color.Blue;
			this.m_activeControls = new ArrayList();
			this.m_stateItems = new ArrayList();
			this.m_contextPages = new System.Collections.Hashtable();
			this.m_currentPageName = String.Empty;
			this.m_headerCache = new ArrayList();
			this.m_labelCache = new ArrayList();
			this.m_localLinkCache = new ArrayList();
			this.m_urlLinkCache = new ArrayList();
		}

		/// <summary>
		/// Copies the texts that InitializeComponent put on the buttons into the stored fields, so
		/// ClearPage can restore them after it clears every tool tip.
		/// </summary>
		private void InitializeToolTips()
		{
			this.m_showToolTips = true;
			this.m_closeButtonToolTipText = this.m_toolTip.GetToolTip(this.m_closeTaskGuideButton);
			this.m_taskButtonToolTipText = this.m_taskPageButton.ToolTipText;
			this.m_backButtonToolTipText = this.m_backPageButton.ToolTipText;
			this.m_forwardButtonToolTipText = this.m_forwardPageButton.ToolTipText;
		}

		/// <summary>
		/// Loads the initial pages, then lays out the header and the page with layout suspended.
		/// </summary>
		private void InitializePages(System.IO.Stream dataStream, bool validating)
		{
			try
			{
				if (dataStream != null)
				{
					this.AddPages(dataStream,validating);
				}
			}
			catch
			{
				// The fast reader may already have stored some contexts before failing; clearing
				// them means a failed load shows no pages at all instead of a partial set.
				m_contextPages.Clear();
			}
			SuspendLayout();
			try
			{
				// The header goes first because LayoutControls finds its first row from the Bottom
				// of the caption label, close button and navigator panel.
				LayoutHeader();
				LayoutControls();
			}
			finally
			{
				ResumeLayout();
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the cached pens, disposes the designer container (tool tip and image list),
			// clears the page into the caches and detaches from every state item so that no
			// ValueChanged handler still points at this control.
			if( disposing )
			{
				ReleasePens();
				if(components != null)
				{
					components.Dispose();
				}
				ClearContent();
				ClearStateItems();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TaskGuideControl));
			this.m_closeTaskGuideButton = new System.Windows.Forms.Button();
			this.m_captionLabel = new System.Windows.Forms.Label();
			this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_pageToolBar = new System.Windows.Forms.ToolBar();
			this.m_taskPageButton = new System.Windows.Forms.ToolBarButton();
			this.m_pageMenu = new System.Windows.Forms.ContextMenu();
			this.m_pageNavigatorImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_pageNavigatorPanel = new System.Windows.Forms.Panel();
			this.m_navigationToolBar = new System.Windows.Forms.ToolBar();
			this.m_backPageButton = new System.Windows.Forms.ToolBarButton();
			this.m_forwardPageButton = new System.Windows.Forms.ToolBarButton();
			this.m_pageNavigatorPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_closeTaskGuideButton
			// 
			this.m_closeTaskGuideButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_closeTaskGuideButton.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_closeTaskGuideButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.m_closeTaskGuideButton.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.m_closeTaskGuideButton.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_closeTaskGuideButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_closeTaskGuideButton.Location = new System.Drawing.Point(232, 4);
			this.m_closeTaskGuideButton.Name = "m_closeTaskGuideButton";
			this.m_closeTaskGuideButton.Size = new System.Drawing.Size(18, 18);
			this.m_closeTaskGuideButton.TabIndex = 4;
			this.m_toolTip.SetToolTip(this.m_closeTaskGuideButton, "Click to close the task guide");
			this.m_closeTaskGuideButton.Click += new System.EventHandler(this.CloseButton_Click);
			this.m_closeTaskGuideButton.MouseLeave += new System.EventHandler(this.CloseTaskGuideButton_MouseLeave);
			this.m_closeTaskGuideButton.Paint += new System.Windows.Forms.PaintEventHandler(this.CloseTaskGuideButton_Paint);
			this.m_closeTaskGuideButton.MouseEnter += new System.EventHandler(this.CloseTaskGuideButton_MouseEnter);
			// 
			// m_captionLabel
			// 
			this.m_captionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_captionLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_captionLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_captionLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_captionLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_captionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_captionLabel.Location = new System.Drawing.Point(0, 0);
			this.m_captionLabel.Name = "m_captionLabel";
			this.m_captionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_captionLabel.Size = new System.Drawing.Size(256, 24);
			this.m_captionLabel.TabIndex = 0;
			this.m_captionLabel.Text = c_title;
			this.m_captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_captionLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.CaptionLabel_Paint);
			// 
			// m_toolTip
			// 
			this.m_toolTip.ShowAlways = true;
			// 
			// m_pageToolBar
			// 
			this.m_pageToolBar.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.m_pageToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.m_pageToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
															 this.m_taskPageButton});
			this.m_pageToolBar.ButtonSize = new System.Drawing.Size(20, 20);
			this.m_pageToolBar.Divider = false;
			this.m_pageToolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.m_pageToolBar.DropDownArrows = true;
			this.m_pageToolBar.ImageList = this.m_pageNavigatorImageList;
			this.m_pageToolBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_pageToolBar.Location = new System.Drawing.Point(0, 0);
			this.m_pageToolBar.Name = "m_pageToolBar";
			this.m_pageToolBar.ShowToolTips = true;
			this.m_pageToolBar.Size = new System.Drawing.Size(72, 26);
			this.m_pageToolBar.TabIndex = 2;
			this.m_pageToolBar.TabStop = true;
			this.m_pageToolBar.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.m_toolTip.SetToolTip(this.m_pageToolBar, "Select task guide page");
			this.m_pageToolBar.Wrappable = false;
			this.m_pageToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBar_ButtonClick);
			// 
			// m_taskPageButton
			// 
			this.m_taskPageButton.DropDownMenu = this.m_pageMenu;
			this.m_taskPageButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.m_taskPageButton.Text = "Task";
			this.m_taskPageButton.ToolTipText = "Click to select task page";
			// 
			// m_pageMenu
			// 
			this.m_pageMenu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			// 
			// m_pageNavigatorImageList
			// 
			this.m_pageNavigatorImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.m_pageNavigatorImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.m_pageNavigatorImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_pageNavigatorImageList.ImageStream")));
			this.m_pageNavigatorImageList.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(0)), ((System.Byte)(254)));
			// 
			// m_pageNavigatorPanel
			// 
			this.m_pageNavigatorPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pageNavigatorPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_pageNavigatorPanel.Controls.Add(this.m_navigationToolBar);
			this.m_pageNavigatorPanel.Controls.Add(this.m_pageToolBar);
			this.m_pageNavigatorPanel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_pageNavigatorPanel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_pageNavigatorPanel.Location = new System.Drawing.Point(112, 0);
			this.m_pageNavigatorPanel.Name = "m_pageNavigatorPanel";
			this.m_pageNavigatorPanel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_pageNavigatorPanel.Size = new System.Drawing.Size(120, 24);
			this.m_pageNavigatorPanel.TabIndex = 1;
			this.m_pageNavigatorPanel.Visible = false;
			// 
			// m_navigationToolBar
			// 
			this.m_navigationToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.m_navigationToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
															  this.m_backPageButton,
															  this.m_forwardPageButton});
			this.m_navigationToolBar.ButtonSize = new System.Drawing.Size(20, 20);
			this.m_navigationToolBar.Divider = false;
			this.m_navigationToolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.m_navigationToolBar.DropDownArrows = true;
			this.m_navigationToolBar.ImageList = this.m_pageNavigatorImageList;
			this.m_navigationToolBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.m_navigationToolBar.Location = new System.Drawing.Point(72, 0);
			this.m_navigationToolBar.Name = "m_navigationToolBar";
			this.m_navigationToolBar.ShowToolTips = true;
			this.m_navigationToolBar.Size = new System.Drawing.Size(48, 26);
			this.m_navigationToolBar.TabIndex = 3;
			this.m_navigationToolBar.TabStop = true;
			this.m_navigationToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.m_navigationToolBar_ButtonClick);
			// 
			// m_backPageButton
			// 
			this.m_backPageButton.ImageIndex = 1;
			this.m_backPageButton.ToolTipText = "Click arrow for previous task page";
			// 
			// m_forwardPageButton
			// 
			this.m_forwardPageButton.ImageIndex = 0;
			this.m_forwardPageButton.ToolTipText = "Click arrow for next task page";
			// 
			// TaskGuideControl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.m_pageNavigatorPanel);
			this.Controls.Add(this.m_closeTaskGuideButton);
			this.Controls.Add(this.m_captionLabel);
			this.Name = "TaskGuideControl";
			this.Size = new System.Drawing.Size(256, 392);
			this.Load += new System.EventHandler(this.TaskGuideControl_Load);
			this.m_pageNavigatorPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        [DefaultValue(true)]
        [Browsable(true)]
        [Description("Indicates whether tool tips will be shown.")]
        [Category("Behavior")]
        public bool ShowToolTips
        {
            get
            {
                return this.m_showToolTips;
            }
            set
            {
                // Only stores the flag; the button and link tool tips follow it the next time
                // ClearPage or a NewTaskGuide*Control method runs, so texts already shown stay
                // until then.
                if (this.m_showToolTips != value)
                {
                    this.m_showToolTips = value;
                    this.OnShowToolTipsChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the ShowToolTips property on the task guide changes.")]
        public event System.EventHandler ShowToolTipsChanged;

        /// <summary>
        /// Raises the event only when a handler is attached; the other On...Changed methods that
        /// follow use the same check.
        /// </summary>
        protected virtual void OnShowToolTipsChanged(System.EventArgs e)
        {
            if (this.ShowToolTipsChanged != null)
            {
                this.ShowToolTipsChanged((object)this, e);
            }
        }

        [Category("Display")]
        [Browsable(true)]
        [Description("Indicates whether the top caption is visible.")]
        [DefaultValue(true)]
        public bool CaptionVisible
        {
            get
            {
                return this.m_captionVisible;
            }
            set
            {
                // Hiding or showing the caption moves the first page row, so the header is laid
                // out again and the children are restacked.
                if (this.m_captionVisible != value)
                {
                    this.m_captionVisible = value;
                    this.LayoutHeader();
                    this.AdjustControls();
                    this.OnCaptionVisibleChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the CaptionVisible property on the task guide changes.")]
        public event System.EventHandler CaptionVisibleChanged;

        protected virtual void OnCaptionVisibleChanged(System.EventArgs e)
        {
            if (this.CaptionVisibleChanged != null)
            {
                this.CaptionVisibleChanged((object)this, e);
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue("Task Guide")]
        [Description("Indicates the text displayed in the top caption.")]
        public string CaptionText
        {
            get
            {
                return this.m_captionText;
            }
            set
            {
                // Null is rejected, but an empty string is accepted; with DecorateCaption on, an
                // empty CaptionText makes the caption show the page name alone.
                if (value == null)
                {
                    throw new ArgumentNullException("CaptionText", string.Format(ResMgr.ArgumentStringCannotBeNull, "Caption Text"));
                }
                if (this.m_captionText != value)
                {
                    this.m_captionText = value;
                    if (this.m_captionText != null)
                    {
                        // Rebuilds the visible caption from the new text and the current page
                        // name.
                        this.UpdateCaption(this.m_currentPageName);
                    }
                    this.OnCaptionTextChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the CaptionText property on the task guide changes.")]
        public event System.EventHandler CaptionTextChanged;

        protected virtual void OnCaptionTextChanged(System.EventArgs e)
        {
            if (this.CaptionTextChanged != null)
            {
                this.CaptionTextChanged((object)this, e);
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Indicates whether the text displayed in the top caption will include the current page name.")]
        public bool DecorateCaption
        {
            get
            {
                return this.m_decorateCaption;
            }
            set
            {
                if (this.m_decorateCaption != value)
                {
                    // The caption is rebuilt at once, with or without the page name.
                    this.m_decorateCaption = value;
                    this.UpdateCaption(this.m_currentPageName);
                    this.OnDecorateCaptionChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the DecorateCaption property on the task guide changes.")]
        public event System.EventHandler DecorateCaptionChanged;

        protected virtual void OnDecorateCaptionChanged(System.EventArgs e)
        {
            if (this.DecorateCaptionChanged != null)
            {
                this.DecorateCaptionChanged((object)this, e);
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "Microsoft Sans Serif, 8.25pt, style=Bold")]
        [Description("Indicates the Font used for the top caption.")]
        public Font CaptionFont
        {
            get
            {
                return this.m_captionLabel.Font;
            }
            set
            {
                // Equals compares the font values, so assigning an equal font does nothing.
                if (!this.m_captionLabel.Font.Equals((object)value))
                {
                    this.m_captionLabel.Font = value;
                    // The navigator panel and page toolbar get a Regular copy at the same point
                    // size, so a bold caption font of 10pt gives 10pt Regular toolbar text.
                    this.m_pageNavigatorPanel.Font = new Font(value.FontFamily, value.SizeInPoints, FontStyle.Regular, GraphicsUnit.Point);
                    this.m_pageToolBar.Font = new Font(value.FontFamily, value.SizeInPoints, FontStyle.Regular, GraphicsUnit.Point);
                    // A new font changes the caption label's natural size, which LayoutHeader
                    // measures, and that moves every row below.
                    this.LayoutHeader();
                    this.AdjustControls();
                    this.OnCaptionFontChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the CaptionFont property on the task guide changes.")]
        public event System.EventHandler CaptionFontChanged;

        protected virtual void OnCaptionFontChanged(System.EventArgs e)
        {
            if (this.CaptionFontChanged != null)
            {
                this.CaptionFontChanged((object)this, e);
            }
        }

        [Category("Color")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "ActiveCaption")]
        [Description("Indicates the background color of the top caption area")]
        public Color CaptionBackColor
        {
            get
            {
                return this.m_captionLabel.BackColor;
            }
            set
            {
                // Colors are compared by ToArgb, so a named color and an unnamed color with the
                // same ARGB value count as equal and cause no update.
                if (this.m_captionLabel.BackColor.ToArgb() != value.ToArgb())
                {
                    this.m_captionLabel.BackColor = value;
                    // The new color is copied to every header part so the caption bar looks like
                    // one strip.
                    this.m_pageNavigatorPanel.BackColor = this.CaptionBackColor;
                    this.m_pageToolBar.BackColor = this.CaptionBackColor;
                    this.m_navigationToolBar.BackColor = this.CaptionBackColor;
                    this.m_closeTaskGuideButton.BackColor = this.CaptionBackColor;
                    // The pens cached for the close button were made with the old color; releasing
                    // them makes the next paint create new ones.
                    this.ReleasePens();
                    this.m_captionLabel.Invalidate();
                    this.OnCaptionBackColorChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the CaptionBackColor property on the task guide changes.")]
        public event System.EventHandler CaptionBackColorChanged;

        protected virtual void OnCaptionBackColorChanged(System.EventArgs e)
        {
            if (this.CaptionBackColorChanged != null)
            {
                this.CaptionBackColorChanged((object)this, e);
            }
        }

        [Category("Color")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "ActiveCaptionText")]
        [Description("Indicates the foreground color of the top caption area.")]
        public Color CaptionForeColor
        {
            get
            {
                return this.m_captionLabel.ForeColor;
            }
            set
            {
                if (this.m_captionLabel.ForeColor.ToArgb() != value.ToArgb())
                {
                    this.m_captionLabel.ForeColor = value;
                    this.m_pageNavigatorPanel.ForeColor = this.CaptionForeColor;
                    this.m_pageToolBar.ForeColor = this.CaptionForeColor;
                    this.m_navigationToolBar.ForeColor = this.CaptionForeColor;
                    this.m_closeTaskGuideButton.ForeColor = this.CaptionForeColor;
                    // The control's own ForeColor also follows the caption fore color.
                    this.ForeColor = this.CaptionForeColor;
                    this.ReleasePens();
                    this.m_captionLabel.Invalidate();
                    this.OnCaptionForeColorChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the CaptionForeColor property on the task guide changes.")]
        public event System.EventHandler CaptionForeColorChanged;

        protected virtual void OnCaptionForeColorChanged(System.EventArgs e)
        {
            if (this.CaptionForeColorChanged != null)
            {
                this.CaptionForeColorChanged((object)this, e);
            }
        }

        [Category("Color")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "ActiveCaptionText")]
        [Description("Indicates the border line color of the top caption area for the fixed single border style.")]
        public Color CaptionBorderColor
        {
            get
            {
                return this.m_captionBorderColor;
            }
            set
            {
                // Only repaints the caption; the color is used by CaptionLabel_Paint.
                if (this.m_captionBorderColor.ToArgb() != value.ToArgb())
                {
                    this.m_captionBorderColor = value;
                    this.m_captionLabel.Invalidate();
                    this.OnCaptionBorderColorChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the CaptionBorderColor property on the task guide changes.")]
        public event System.EventHandler CaptionBorderColorChanged;

        protected virtual void OnCaptionBorderColorChanged(System.EventArgs e)
        {
            if (this.CaptionBorderColorChanged != null)
            {
                this.CaptionBorderColorChanged((object)this, e);
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(BorderStyle.None)]
        [Description("Indicates the border style for the caption area of the task guide")]
        public BorderStyle CaptionBorderStyle
        {
            get
            {
                return this.m_captionBorderStyle;
            }
            set
            {
                if (this.m_captionBorderStyle != value)
                {
                    this.m_captionBorderStyle = value;
                    // FixedSingle is drawn by CaptionLabel_Paint in CaptionBorderColor, so the
                    // label's own border is turned off for it; any other style, such as Fixed3D,
                    // is passed to the label.
                    if (this.m_captionBorderStyle == BorderStyle.None || this.m_captionBorderStyle == BorderStyle.FixedSingle)
                    {
                        this.m_captionLabel.BorderStyle = BorderStyle.None;
                    }
                    else
                    {
                        this.m_captionLabel.BorderStyle = this.m_captionBorderStyle;
                    }
                    this.m_captionLabel.Invalidate();
                    this.OnCaptionBorderStyleChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the CaptionBorderStyle property on the task guide.")]
        public event System.EventHandler CaptionBorderStyleChanged;

        protected virtual void OnCaptionBorderStyleChanged(System.EventArgs e)
        {
            if (this.CaptionBorderStyleChanged != null)
            {
                this.CaptionBorderStyleChanged((object)this, e);
            }
        }

        [Category("Display")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Indicates whether the page selector is visible.")]
        public bool NavigatorVisible
        {
            get
            {
                return this.m_pageNavigatorVisible;
            }
            set
            {
                if (this.m_pageNavigatorVisible != value)
                {
                    // The navigator's visibility changes the first page row, so the header and
                    // children are laid out again.
                    this.m_pageNavigatorVisible = value;
                    this.LayoutHeader();
                    this.AdjustControls();
                    this.OnPageNavigatorVisibleChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the PageNavigatorVisible property on the task guide changes.")]
        public event System.EventHandler PageNavigatorVisibleChanged;

        protected virtual void OnPageNavigatorVisibleChanged(System.EventArgs e)
        {
            if (this.PageNavigatorVisibleChanged != null)
            {
                this.PageNavigatorVisibleChanged((object)this, e);
            }
        }

        [Category("Display")]
        [Browsable(true)]
        [DefaultValue("Click arrow for previous task")]
        [Description("Specifies the back button tool tip text used when ShowToolTips is true.")]
        public string BackButtonToolTipText
        {
            get
            {
                return this.m_backButtonToolTipText;
            }
            set
            {
                // UpdateNavigationButtonState rewrites this text from the back page name on every
                // navigation update, so a value set here lasts only until the next one.
                if (value == null)
                {
                    throw new ArgumentNullException("NavigatorToolTipText");
                }
                if (this.m_backButtonToolTipText != value)
                {
                    this.m_backButtonToolTipText = value;
                    if (this.m_showToolTips)
                    {
                        this.m_backPageButton.ToolTipText = this.m_backButtonToolTipText;
                    }
                    this.OnBackButtonToolTipTextChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the BackButtonToolTipText property on the task guide changes.")]
        public event System.EventHandler BackButtonToolTipTextChanged;

        protected virtual void OnBackButtonToolTipTextChanged(System.EventArgs e)
        {
            if (this.BackButtonToolTipTextChanged != null)
            {
                this.BackButtonToolTipTextChanged((object)this, e);
            }
        }

        [Category("Display")]
        [Browsable(true)]
        [DefaultValue("Click arrow for next task")]
        [Description("Specifies the forward button tool tip text used when ShowToolTips is true.")]
        public string ForwardButtonToolTipText
        {
            get
            {
                return this.m_forwardButtonToolTipText;
            }
            set
            {
                // Like the back button text, this is overwritten by UpdateNavigationButtonState
                // with the forward page name.
                if (value == null)
                {
                    throw new ArgumentNullException("NavigatorToolTipText");
                }
                if (this.m_forwardButtonToolTipText != value)
                {
                    this.m_forwardButtonToolTipText = value;
                    if (this.m_showToolTips)
                    {
                        this.m_forwardPageButton.ToolTipText = this.m_forwardButtonToolTipText;
                    }
                    this.OnForwardButtonToolTipTextChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the ForwardButtonToolTipText property on the task guide changes.")]
        public event System.EventHandler ForwardButtonToolTipTextChanged;

        protected virtual void OnForwardButtonToolTipTextChanged(System.EventArgs e)
        {
            if (this.ForwardButtonToolTipTextChanged != null)
            {
                this.ForwardButtonToolTipTextChanged((object)this, e);
            }
        }

        [Category("Display")]
        [Browsable(true)]
        [DefaultValue("Click to select task page")]
        [Description("Specifies the task button tool tip text used when ShowToolTips is true.")]
        public string TaskButtonToolTipText
        {
            get
            {
                return this.m_taskButtonToolTipText;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("NavigatorToolTipText");
                }
                // Stored always; pushed to the task button only while ShowToolTips is true,
                // otherwise ClearPage applies it once tool tips are on.
                if (this.m_taskButtonToolTipText != value)
                {
                    this.m_taskButtonToolTipText = value;
                    if (this.m_showToolTips)
                    {
                        this.m_taskPageButton.ToolTipText = this.m_taskButtonToolTipText;
                    }
                    this.OnTaskButtonToolTipTextChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the TaskButtonToolTipText property on the task guide changes.")]
        public event System.EventHandler TaskButtonToolTipTextChanged;

        protected virtual void OnTaskButtonToolTipTextChanged(System.EventArgs e)
        {
            if (this.TaskButtonToolTipTextChanged != null)
            {
                this.TaskButtonToolTipTextChanged((object)this, e);
            }
        }

        [Category("Display")]
        [Browsable(true)]
        [DefaultValue("Click to close the task guide")]
        [Description("Specifies the close button tool tip text used when ShowToolTips is true.")]
        public string CloseButtonToolTipText
        {
            get
            {
                return this.m_closeButtonToolTipText;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("CloseButtonToolTipText");
                }
                // The close button's tip is held by the shared ToolTip component rather than on a
                // ToolBarButton, so it is set through SetToolTip.
                if (this.m_closeButtonToolTipText != value)
                {
                    this.m_closeButtonToolTipText = value;
                    if (this.m_showToolTips)
                    {
                        this.m_toolTip.SetToolTip(this.m_closeTaskGuideButton, this.m_closeButtonToolTipText);
                    }
                    this.OnCloseButtonToolTipTextChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the CloseButtonToolTipText property on the task guide changes.")]
        public event System.EventHandler CloseButtonToolTipTextChanged;

        protected virtual void OnCloseButtonToolTipTextChanged(System.EventArgs e)
        {
            if (this.CloseButtonToolTipTextChanged != null)
            {
                this.CloseButtonToolTipTextChanged((object)this, e);
            }
        }

        [Category("Display")]
        [Browsable(true)]
        [DefaultValue(true)]
        [Description("Indicates whether the close button is visible.")]
        public bool CloseButtonVisible
        {
            get
            {
                return this.m_closeButtonVisible;
            }
            set
            {
                // LayoutHeader reserves width for the close button only while it is visible, so
                // the navigator panel moves right when it is hidden.
                if (this.m_closeButtonVisible != value)
                {
                    this.m_closeButtonVisible = value;
                    this.LayoutHeader();
                    this.AdjustControls();
                    this.OnCloseButtonVisibleChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the CloseButtonVisible property on the task guide changes.")]
        public event System.EventHandler CloseButtonVisibleChanged;

        protected virtual void OnCloseButtonVisibleChanged(System.EventArgs e)
        {
            if (this.CloseButtonVisibleChanged != null)
            {
                this.CloseButtonVisibleChanged((object)this, e);
            }
        }

        [Category("Color")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "ControlText")]
        [Description("Indicates the text color of the headers labels displayed in a task guide page.")]
        public Color HeaderColor
        {
            get
            {
                return this.m_headerColor;
            }
            set
            {
                // Only invalidates; headers already on the page keep their ForeColor until the
                // page is built again.
                if (this.m_headerColor.ToArgb() != value.ToArgb())
                {
                    this.m_headerColor = value;
                    this.Invalidate();
                    this.OnHeaderColorChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the HeaderColor property on the task guide changes.")]
        public event System.EventHandler HeaderColorChanged;

        protected virtual void OnHeaderColorChanged(System.EventArgs e)
        {
            if (this.HeaderColorChanged != null)
            {
                this.HeaderColorChanged((object)this, e);
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "Tahoma, 9.75pt, style=Bold")]
        [Description("Indicates the Font used for header labels in a task guide page")]
        public Font HeaderFont
        {
            get
            {
                return this.m_headerFont;
            }
            set
            {
                // Font setters compare with Equals and then reflow existing children through
                // AdjustControls; the new font reaches children when the page is next built.
                if (this.m_headerFont.Equals((object)value))
                {
                    return;
                }
                this.m_headerFont = value;
                this.LayoutHeader();
                this.AdjustControls();
                this.OnHeaderFontChanged(new EventArgs());
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the HeaderFont property on the task guide changes.")]
        public event System.EventHandler HeaderFontChanged;

        protected virtual void OnHeaderFontChanged(System.EventArgs e)
        {
            if (this.HeaderFontChanged != null)
            {
                this.HeaderFontChanged((object)this, e);
            }
        }

        [Category("Color")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "ControlText")]
        [Description("Indicates the text color of the labels in a task guide page.")]
        public Color LabelColor
        {
            get
            {
                return this.m_labelColor;
            }
            set
            {
                if (this.m_labelColor.ToArgb() != value.ToArgb())
                {
                    this.m_labelColor = value;
                    this.Invalidate();
                    this.OnLabelColorChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the LabelColor property on the task guide changes.")]
        public event System.EventHandler LabelColorChanged;

        protected virtual void OnLabelColorChanged(System.EventArgs e)
        {
            if (this.LabelColorChanged != null)
            {
                this.LabelColorChanged((object)this, e);
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "Tahoma, 8.25pt")]
        [Description("Indicates the Font used for labels in a task guide page.")]
        public Font LabelFont
        {
            get
            {
                return this.m_labelFont;
            }
            set
            {
                if (this.m_labelFont.Equals((object)value))
                {
                    return;
                }
                // Label heights are recomputed by AdjustControls from RecommendedHeight at the
                // current width.
                this.m_labelFont = value;
                this.AdjustControls();
                this.OnLabelFontChanged(new EventArgs());
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the LabelFont property on the task guide changes.")]
        public event System.EventHandler LabelFontChanged;

        protected virtual void OnLabelFontChanged(System.EventArgs e)
        {
            if (this.LabelFontChanged != null)
            {
                this.LabelFontChanged((object)this, e);
            }
        }

        [Category("Color")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Blue")]
        [Description("Indicates the text color of the local links in a task guide page.")]
        public Color LocalLinkColor
        {
            get
            {
                return this.m_localLinkColor;
            }
            set
            {
                if (this.m_localLinkColor.ToArgb() != value.ToArgb())
                {
                    this.m_localLinkColor = value;
                    this.Invalidate();
                    this.OnLocalLinkColorChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the LocalLinkColor property on the task guide changes.")]
        public event System.EventHandler LocalLinkColorChanged;

        protected virtual void OnLocalLinkColorChanged(System.EventArgs e)
        {
            if (this.LocalLinkColorChanged != null)
            {
                this.LocalLinkColorChanged((object)this, e);
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "Tahoma, 8.25pt")]
        [Description("Indicates the Font used for local links in a task guide page")]
        public Font LocalLinkFont
        {
            get
            {
                return this.m_localLinkFont;
            }
            set
            {
                if (this.m_localLinkFont.Equals((object)value))
                {
                    return;
                }
                this.m_localLinkFont = value;
                this.AdjustControls();
                this.OnLocalLinkFontChanged(new EventArgs());
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the LocalLinkFont property on the task guide changes.")]
        public event System.EventHandler LocalLinkFontChanged;

        protected virtual void OnLocalLinkFontChanged(System.EventArgs e)
        {
            if (this.LocalLinkFontChanged != null)
            {
                this.LocalLinkFontChanged((object)this, e);
            }
        }

        [Category("Color")]
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Blue")]
        [Description("Indicates the text color of the universal resource locator links in a task guide page.")]
        public Color UrlLinkColor
        {
            get
            {
                return this.m_urlLinkColor;
            }
            set
            {
                if (this.m_urlLinkColor.ToArgb() != value.ToArgb())
                {
                    this.m_urlLinkColor = value;
                    this.Invalidate();
                    this.OnUrlLinkColorChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the UrlLinkColor property on the task guide changes.")]
        public event System.EventHandler UrlLinkColorChanged;

        protected virtual void OnUrlLinkColorChanged(System.EventArgs e)
        {
            if (this.UrlLinkColorChanged != null)
            {
                this.UrlLinkColorChanged((object)this, e);
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(typeof(Font), "Tahoma, 8.25pt")]
        [Description("Indicates the Font used for universal resource locator links in a task guide page.")]
        public Font UrlLinkFont
        {
            get
            {
                return this.m_urlLinkFont;
            }
            set
            {
                if (this.m_urlLinkFont.Equals((object)value))
                {
                    return;
                }
                this.m_urlLinkFont = value;
                this.AdjustControls();
                this.OnUrlLinkFontChanged(new EventArgs());
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the UrlLinkFont property on the task guide changes.")]
        public event System.EventHandler UrlLinkFontChanged;

        protected virtual void OnUrlLinkFontChanged(System.EventArgs e)
        {
            if (this.UrlLinkFontChanged != null)
            {
                this.UrlLinkFontChanged((object)this, e);
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [DefaultValue((string)null)]
        [Description("The image list used to provide icons for a task guide page.")]
        public ImageList ImageList
        {
            get
            {
                return this.m_imageList;
            }
            set
            {
                // No relayout happens here; the list is passed to links when a page is next laid
                // out.
                this.m_imageList = value;
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [Description("Defines names associated with the image list.")]
        public string[] ImageNames
        {
            get
            {
                // Substitutes an empty array the first time it is read while unset, so callers
                // never get null from this getter.
                if (this.m_imageNames == null)
                {
                    this.m_imageNames = new string[0];
                }
                return this.m_imageNames;
            }
            set
            {
                this.m_imageNames = value;
            }
        }

        [Browsable(false)]
        [Description("Gets or sets the name of the current page displayed.")]
        public string CurrentPage
        {
            get
            {
                return this.m_currentPageName;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("CurrentPage");
                }
                // Names are trimmed, so " Setup " selects "Setup", and setting the name already
                // shown does nothing.
                value = value.Trim();
                if (value == this.m_currentPageName)
                {
                    return;
                }
                // After the new page is shown and CurrentPageChanged is raised, the old name is
                // pushed onto the back stack and the forward stack is emptied. Example: at A,
                // select B gives back [A]; Back returns to A with forward [B]; then select C
                // pushes A and empties forward.
                string text1 = this.m_currentPageName;
                this.m_currentPageName = value;
                // The new page may not be in the table; SelectCurrentContextPage then raises
                // LoadPage so a handler can add it.
                this.SelectCurrentContextPage();
                this.OnCurrentPageChanged(new EventArgs());
                if (text1 == null)
                {
                    return;
                }
                // When there was no previous page, nothing is recorded in history.
                if (text1.Length <= 0)
                {
                    return;
                }
                // If the old name is already on top of the back stack, it is not pushed again and
                // the forward stack is kept.
                if (text1 != this.BackPage)
                {
                    this.ClearForwardPages();
                    this.BackPage = text1;
                }
                this.UpdateNavigationButtonState();
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the CurrentPage property on the task guide changes.")]
        public event System.EventHandler CurrentPageChanged;

        protected virtual void OnCurrentPageChanged(System.EventArgs e)
        {
            if (this.CurrentPageChanged != null)
            {
                this.CurrentPageChanged((object)this, e);
            }
        }

        [Category("Behavior")]
        [Browsable(true)]
        [Description("Occurs when the current context page is changed to a missing page.")]
        public event System.EventHandler LoadPage;

        /// <summary>
        /// Raised by SelectCurrentContextPage when the current name has no context; a handler can
        /// call AddPages, and the table is checked once more afterwards.
        /// </summary>
        protected virtual void OnLoadPage(System.EventArgs e)
        {
            if (this.LoadPage != null)
            {
                this.LoadPage((object)this, e);
            }
        }

        /// <summary>
        /// Returns a snapshot of the context names in Hashtable order; empty when no pages are
        /// loaded.
        /// </summary>
        public string[] GetPageNames()
        {
            ArrayList list1 = new ArrayList();
            foreach (string text1 in this.m_contextPages.Keys)
            {
                list1.Add(text1);
            }
            string[] textArray1 = (string[])list1.ToArray(typeof(string));
            return textArray1;
        }

        [Category("Behavior")]
        [Browsable(false)]
        [DefaultValue("")]
        [Description("Provides for 'go back' functionality found on the navigator bar.")]
        public string BackPage
        {
            get
            {
                // Returns an empty string rather than null when there is no history.
                if (this.m_backPageStack.Count == 0)
                {
                    return "";
                }
                return this.m_backPageStack.Peek().ToString();
            }
            // Pushes a trimmed, non-empty name unless it equals the current top. Example: top "A",
            // set "A" does nothing; set " B " pushes "B" and raises BackPageChanged.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("BackPage");
                }
                value = value.Trim();
                if (value.Length == 0)
                {
                    throw new ArgumentException(string.Format(ResMgr.ArgumentStringCannotBeEmpty, "page name"), "BackPage");
                }
                string text1 = "";
                if (this.m_backPageStack.Count > 0)
                {
                    text1 = this.m_backPageStack.Peek().ToString();
                }
                if (text1 != value)
                {
                    this.m_backPageStack.Push(value);
                    this.OnBackPageChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the name of the 'go back' page changes.")]
        public event System.EventHandler BackPageChanged;

        protected virtual void OnBackPageChanged(System.EventArgs e)
        {
            if (this.BackPageChanged != null)
            {
                this.BackPageChanged((object)this, e);
            }
        }

        [Category("Behavior")]
        [Browsable(false)]
        [DefaultValue("")]
        [Description("Provides for 'go forward' functionality found on the navigator bar.")]
        public string ForwardPage
        {
            get
            {
                if (this.m_forwardPageStack.Count == 0)
                {
                    return "";
                }
                return this.m_forwardPageStack.Peek().ToString();
            }
            // Mirrors BackPage for the forward stack; Back uses this setter, so ForwardPageChanged
            // is raised here when a name is pushed.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("ForwardPage");
                }
                value = value.Trim();
                if (value.Length == 0)
                {
                    throw new ArgumentException(string.Format(ResMgr.ArgumentStringCannotBeEmpty, "page name"), "ForwardPage");
                }
                string text1 = "";
                if (this.m_forwardPageStack.Count > 0)
                {
                    text1 = this.m_forwardPageStack.Peek().ToString();
                }
                if (text1 != value)
                {
                    this.m_forwardPageStack.Push(value);
                    this.OnForwardPageChanged(new EventArgs());
                }
            }
        }

        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the name of the 'go forward' page changes.")]
        public event System.EventHandler ForwardPageChanged;

        protected virtual void OnForwardPageChanged(System.EventArgs e)
        {
            if (this.ForwardPageChanged != null)
            {
                this.ForwardPageChanged((object)this, e);
            }
        }

        /// <summary>
        /// There is no duplicate check: adding the same item twice stores it twice and subscribes
        /// StateValueChanged twice. The page is not laid out again; the item counts at the next
        /// layout or value change.
        /// </summary>
        public void AddStateItem(TaskGuideStateItem stateItem)
        {
            if (stateItem == null)
            {
                throw new ArgumentNullException("stateItem");
            }
            this.m_stateItems.Add(stateItem);
            stateItem.ValueChanged += new System.EventHandler(this.StateValueChanged);
        }

        /// <summary>
        /// Each pass removes one subscription, so an item added twice loses both subscriptions; the
        /// list is then emptied.
        /// </summary>
        public void ClearStateItems()
        {
            foreach (TaskGuideStateItem item1 in this.m_stateItems)
            {
                item1.ValueChanged -= new System.EventHandler(this.StateValueChanged);
            }
            this.m_stateItems.Clear();
        }

        /// <summary>
        /// The name is cleared without raising CurrentPageChanged; the children go to the caches,
        /// the page table and both stacks are emptied, and the buttons are disabled to match.
        /// </summary>
        public void ClearContent()
        {
            this.m_currentPageName = "";
            this.ClearPage();
            this.m_contextPages.Clear();
            this.ClearBackPages();
            this.ClearForwardPages();
            this.UpdateNavigationButtonState();
        }

        /// <summary>
        /// Raises BackPageChanged only when there was something to clear.
        /// </summary>
        private void ClearBackPages()
        {
            if (this.m_backPageStack.Count == 0)
            {
                return;
            }
            this.m_backPageStack.Clear();
            this.OnBackPageChanged(new EventArgs());
        }

        private void ClearForwardPages()
        {
            if (this.m_forwardPageStack.Count == 0)
            {
                return;
            }
            this.m_forwardPageStack.Clear();
            this.OnForwardPageChanged(new EventArgs());
        }

        /// <summary>
        /// Pops the top back name and shows it, pushing the page it leaves onto the forward stack.
        /// Example: back [A, B] with B on top, current C: after Back the current page is B, back is
        /// [A] and forward is [C].
        /// </summary>
        public void Back()
        {
            if (this.m_backPageStack.Count <= 0)
            {
                return;
            }
            string text1 = this.m_backPageStack.Pop().ToString();
            if (text1 == null)
            {
                return;
            }
            if (text1.Length <= 0)
            {
                return;
            }
            // A popped name equal to the current page is dropped and nothing else changes.
            if (text1 == this.m_currentPageName)
            {
                return;
            }
            string text2 = this.m_currentPageName;
            this.m_currentPageName = text1;
            this.SelectCurrentContextPage();
            // CurrentPageChanged comes before BackPageChanged, and ForwardPageChanged follows from
            // the ForwardPage setter.
            this.OnCurrentPageChanged(new EventArgs());
            this.OnBackPageChanged(new EventArgs());
            if (text2 != null && text2.Length > 0)
            {
                this.ForwardPage = text2;
            }
            this.UpdateNavigationButtonState();
        }

        /// <summary>
        /// Mirror of Back: pops the forward top, shows it and pushes the page it leaves onto the
        /// back stack.
        /// </summary>
        public void Forward()
        {
            if (this.m_forwardPageStack.Count <= 0)
            {
                return;
            }
            string text1 = this.m_forwardPageStack.Pop().ToString();
            if (text1 == null)
            {
                return;
            }
            if (text1.Length <= 0)
            {
                return;
            }
            if (text1 == this.m_currentPageName)
            {
                return;
            }
            string text2 = this.m_currentPageName;
            this.m_currentPageName = text1;
            this.SelectCurrentContextPage();
            this.OnCurrentPageChanged(new EventArgs());
            this.OnForwardPageChanged(new EventArgs());
            if (text2 != null && text2.Length > 0)
            {
                this.BackPage = text2;
            }
            this.UpdateNavigationButtonState();
        }

        public void AddPages(string fileName)
        {
            this.AddPages(fileName,false);
        }

        public void AddPages(string fileName, bool validating)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }
            // The stream is handed to the same parser as the stream overloads, which closes it
            // through the reader's Close.
            System.IO.Stream stream1 = new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read);
            this.AddPages(stream1,validating);
        }

        public void AddPages(System.IO.Stream dataStream)
        {
            this.AddPages(dataStream,false);
        }

        /// <summary>
        /// New contexts are merged into the table, replacing same-named ones, and the page menu is
        /// rebuilt from the whole table. The displayed page is not laid out again. On failure the
        /// fast path keeps contexts read before the error, while the validating path adds nothing.
        /// </summary>
        public void AddPages(System.IO.Stream dataStream,bool validating)
        {
            if (validating)
            {
                ValidatingDeserialize(dataStream);
            }
            else
            {
                FastReader(dataStream);
            }
            LoadPageMenu();
        }

        /// <summary>
        /// Expects a TaskGuide root holding only Context elements; anything else raises a
        /// SerializationException, which is wrapped below. A null resolver keeps the parser from
        /// fetching anything outside the stream.
        /// </summary>
        private void FastReader(System.IO.Stream dataStream)
        {
            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(dataStream);
                reader.XmlResolver = null;
                // With whitespace dropped, the loops below see elements and end tags directly; an
                // XML comment directly under the root still reaches ReadContext and is rejected
                // because its name is not Context.
                reader.WhitespaceHandling = WhitespaceHandling.None;  
				reader.MoveToContent();
 
                // <TaskGuide>
                if (!reader.IsStartElement("TaskGuide"))
                {
                    throw new System.Runtime.Serialization.SerializationException(ResMgr.ElementNotExpected(reader.Name, "TaskGuide", reader.LineNumber, reader.LinePosition)); 
                }
                reader.ReadStartElement("TaskGuide");
				
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    ContextType context1 = ReadContext(reader);
                    if (context1 != null)
                    {
                        // Contexts are stored as soon as each is read, so a later error leaves the
                        // earlier ones in the table.
                        this.m_contextPages[context1.contextName] = context1;
                    }
                }
                reader.ReadEndElement();
            }
            catch (System.Exception e)
            {
                // Every failure, including a null stream and the element checks above, becomes an
                // ApplicationException with the original as inner exception.
                throw new ApplicationException(ResMgr.ErrorConstructingTaskGuideContext,e);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Reads one Context element: contextName is required, navBack defaults to empty.
        /// IsEmptyElement is captured before ReadStartElement because afterwards the reader is on
        /// the next node. An empty Context gets null Items, which LayoutControls shows as a blank
        /// page.
        /// </summary>
        private ContextType ReadContext(XmlTextReader reader)
        {
            string nodeName = reader.Name;
            if (nodeName != "Context")
            {
                throw new System.Runtime.Serialization.SerializationException(ResMgr.ElementNotExpected(nodeName, "Context", reader.LineNumber, reader.LinePosition));
            }
            bool nodeEmpty = reader.IsEmptyElement;
            string contextName = reader.GetAttribute("contextName");
            if (contextName == null)
            {
                throw new System.Runtime.Serialization.SerializationException(ResMgr.AttributeMissing("contextName", reader.LineNumber, reader.LinePosition));
            }
            string navBack = reader.GetAttribute("navBack");
            if (navBack == null)
            {
                navBack = string.Empty;
            }

            // <Context>
            reader.ReadStartElement();

            ContextType context1 = new ContextType();
            context1.contextName = contextName;
            context1.navBack = navBack;

            // Text, comments and other non-element nodes between items are skipped; each element
            // becomes one entry, null for unknown kinds, which LayoutControls later skips.
            if (!nodeEmpty)
            {
                reader.MoveToContent();
                ArrayList pageItems1 = new ArrayList();
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        object item1 = ReadPageItem(reader);
                        pageItems1.Add(item1);
                    }
                    else
                    {
                        reader.Read();
                    }
                }
                reader.ReadEndElement();
                context1.Items = pageItems1.ToArray();
            }

            return context1;
        }

        /// <summary>
        /// Reads any supported child element whatever the item kind, then builds the object by
        /// element name. The three text elements share one variable, so if more than one appears,
        /// the last one wins.
        /// </summary>
        private object ReadPageItem(XmlTextReader reader)
        {
            object retObj = null;

            // <Header> or <LocalLink> or other page component xml start element
            string nodeName = reader.Name;
            string localName = string.Empty;

            localName = XmlConvert.DecodeName(nodeName);

            string headerIcon = reader.GetAttribute("icon");
            if (headerIcon == null)
            {
                headerIcon = "";
            }
 
            // Captured before the reader leaves the start tag; for a self-closing item the loop
            // and end-tag read are skipped.
            bool itemEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();

            reader.MoveToContent();
            string linkText = "";
            string linkTip = "";
            string actionName = "";
            string helpTopic = "";
            HelpType helpContext = HelpType.none;
            string deviceDescriptor = "";
            string selectWhen = "";

			bool nodeEmpty = false;

			while (!itemEmpty && reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string elemName = reader.Name;
					// For a self-closing child such as <LinkText/>, ReadStartElement consumes it
					// whole, so no content is read and the text stays empty.
					nodeEmpty = reader.IsEmptyElement;

                    if (elemName == "LinkText" || elemName == "LabelText" || elemName == "HeaderText")
                    {
                        reader.ReadStartElement();
						if(!nodeEmpty)
						{
							reader.MoveToContent();
							linkText = reader.ReadString();
							reader.ReadEndElement();
						}
                    }
                    else if (elemName == "LinkTip" || elemName == "LabelTip" || elemName == "HeaderTip")
                    {
                        reader.ReadStartElement();
						if(!nodeEmpty)
						{
							reader.MoveToContent();
							linkTip = reader.ReadString();
							reader.ReadEndElement();
						}
                    }
                    else if (elemName == "URL")
                    {
                        reader.ReadStartElement();
						if(!nodeEmpty)
						{
							reader.MoveToContent();
							reader.ReadString();
							reader.ReadEndElement();
						}
                    }
                    else if (elemName == "Action")
                    {
                        // Attributes are read while the reader is still on the Action start tag.
                        // An unknown showHelpContext value makes Enum.Parse throw, which fails the
                        // whole load; matching ignores case, so "Topic" and "topic" parse alike.
                        actionName = reader.GetAttribute("actionName");
                        if (actionName == null)
                        {
                            actionName = "";
                        }
                        helpTopic = reader.GetAttribute("helpTopic");
                        if (helpTopic == null)
                        {
                            helpTopic = "";
                        }
                        string helpContextString = reader.GetAttribute("showHelpContext");
                        if (helpContextString != null)
                        {
                            helpContext = (HelpType)Enum.Parse(typeof(HelpType), helpContextString, true);
                        }
                        deviceDescriptor = reader.GetAttribute("deviceDescriptor");
                        if (deviceDescriptor == null)
                        {
                            deviceDescriptor = "";
                        }
                        selectWhen = reader.GetAttribute("selectWhen");
                        if (selectWhen == null)
                        {
                            selectWhen = "";
                        }

                        // Action content is not read: after MoveToContent the next node must be
                        // its end tag, so only an empty or whitespace-only Action is accepted.
                        reader.ReadStartElement();
						if(!nodeEmpty)
						{
							reader.MoveToContent();
							reader.ReadEndElement();
						}
                    }
                    else
                    {
                        // Any other child element fails the whole load.
                        throw new System.Runtime.Serialization.SerializationException(ResMgr.ElementNotExpected(nodeName, "Header", reader.LineNumber, reader.LinePosition)); 
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // </Header> or </LocalLink> </UrlLink> or other page component
            if (!itemEmpty)
            {
                reader.ReadEndElement();
            }
            // Labels keep only the text, while headers and links also take the icon, and links
            // take the Action. Example: <LocalLink icon="x"><LinkText>Run</LinkText><Action
            // actionName="go"/></LocalLink> gives LinkText "Run", iconSpecified true,
            // actionNameSpecified true and showHelpContextSpecified false.
            if (localName == "Header")
            {
                HeaderType header = new HeaderType();
                header.icon = headerIcon;
                header.iconSpecified = (headerIcon.Length > 0);
                header.HeaderText = linkText;
                header.HeaderTip = linkTip;
                retObj = header;
            }
            else if (localName == "Label")
            {
                LabelType label = new LabelType();
                label.LabelText = linkText;
                retObj = label;
            }
            else if (localName == "LocalLink")
            {
                LocalLinkType link = new LocalLinkType();
                link.LinkText = linkText;
                link.LinkTip = linkTip;
                link.icon = headerIcon;
                link.iconSpecified = (headerIcon.Length > 0);
                link.Action = this.NewActionType(actionName, helpTopic, helpContext, selectWhen, deviceDescriptor);
                retObj = link;
            }
            else if (localName == "UrlLink")
            {
                UrlLinkType link = new UrlLinkType();
                link.LinkText = linkText;
                link.LinkTip = linkTip;
                link.icon = headerIcon;
                link.iconSpecified = (headerIcon.Length > 0);
                link.Action = this.NewActionType(actionName, helpTopic, helpContext, selectWhen, deviceDescriptor);
                retObj = link;
            }
            else
            {
                // Unknown item names produce null instead of an error, after their content has
                // been consumed.
                return null;
            }

            return retObj;
		}

        /// <summary>
        /// Sets each ...Specified flag from whether the value is present (non-empty text, or a help
        /// context other than none); helpTopic and deviceDescriptor are copied without flags.
        /// </summary>
        private ActionType NewActionType(string actionName, string helpTopic, HelpType helpContext, string selectWhen,
            string deviceDescriptor)
        {
            ActionType action = new ActionType();
            action.actionName = actionName;
            action.actionNameSpecified = (actionName.Length > 0);
            action.helpTopic = helpTopic;
            action.selectWhen = selectWhen;
            action.selectWhenSpecified = (selectWhen.Length > 0);
            action.deviceDescriptor = deviceDescriptor;
            action.showHelpContext = helpContext;
            action.showHelpContextSpecified = (helpContext != HelpType.none);
            return action;
        }

        /// <summary>
        /// Deserializes the whole stream into a TaskGuide through a schema-validating reader and
        /// only then copies its contexts into the table, so an error leaves the table unchanged.
        /// </summary>
        private void ValidatingDeserialize(System.IO.Stream dataStream)
        {
            if (dataStream == null)
            {
                throw new ArgumentNullException("data");
            }

            if (this.m_schemaCollection == null)
            {
                try
                {
                    // Example: a namespace N gives the resource name "N.GuideDefinition.xsd".
                    string resourceName1 = string.Format("{0}.{1}", GetType().Namespace, c_schemaFileName);
                    System.IO.Stream stream1 = GetType().Assembly.GetManifestResourceStream(resourceName1);
                    if (stream1 == null)
                    {
                        throw new ApplicationException(ResMgr.ErrorLoadingSchemaDefinition);
                    }
                    System.Xml.Schema.XmlSchemaCollection collection1 = new System.Xml.Schema.XmlSchemaCollection();
                    System.Xml.Schema.XmlSchema schema1 = System.Xml.Schema.XmlSchema.Read(stream1,new ValidationEventHandler(SchemaValidationEventHandler));
                    collection1.Add(schema1);
                    // The set is cached only after a successful load, so a failed schema load is
                    // tried again on the next validating call.
                    this.m_schemaCollection = collection1;
                }
                catch (System.Exception e)
                {
                    throw new ApplicationException(ResMgr.ErrorLoadingSchemaDefinition,e);
                }
            }

            XmlValidatingReader reader = null;
            TaskGuide taskGuide = null;
            try
            {
                XmlTextReader xmlReader = new XmlTextReader(dataStream);
                xmlReader.XmlResolver = null;
                reader = new XmlValidatingReader(xmlReader);
                // A null resolver would make the validator skip the schema collection too, so a
                // resolver that fetches nothing from outside is used instead.
                reader.XmlResolver = new System.Xml.Resolvers.XmlPreloadedResolver(System.Xml.Resolvers.XmlKnownDtds.None);
                reader.ValidationEventHandler += new ValidationEventHandler(this.ReaderValidationEventHandler);
                reader.ValidationType = System.Xml.ValidationType.Schema;
                // Validation errors surface through ReaderValidationEventHandler, which throws and
                // stops deserialization; the catch below wraps that in an ApplicationException.
                reader.Schemas.Add(m_schemaCollection);
                XmlSerializer serializer = new XmlSerializer(typeof(TaskGuide));
                taskGuide = (TaskGuide)serializer.Deserialize(reader);
            }
            catch(System.Exception e)
            {
                throw new ApplicationException(ResMgr.ErrorConstructingTaskGuideContext,e);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            if (taskGuide == null)
            {
                return;
            }
            // Same-named contexts replace existing entries, as in the fast reader.
            foreach (ContextType context1 in taskGuide.Items)
            {
                if (context1 != null)
                {
                    this.m_contextPages[context1.contextName] = context1;
                }
            }
        }

        /// <summary>
        /// Any message while reading the embedded schema, including a warning, stops the schema
        /// load.
        /// </summary>
        private void SchemaValidationEventHandler(object sender, ValidationEventArgs e)
        {
            throw new ApplicationException(string.Format(ResMgr.SchemaValidationEventHandlerError,e.Message));
        }

        /// <summary>
        /// Only errors stop the load; warnings are ignored.
        /// </summary>
        private void ReaderValidationEventHandler(object sender, ValidationEventArgs eventArg)
        {
            if (eventArg.Severity == XmlSeverityType.Error)
            {
                throw new ApplicationException(string.Format(ResMgr.ValidationEventHandlerError, eventArg.Message));
            }
        }

        /// <summary>
        /// With DecorateCaption on and a page name, an empty CaptionText shows just the name, and
        /// otherwise ResMgr.TaskguideCaptionFormat joins CaptionText and the name. With
        /// DecorateCaption off or no page, CaptionText is shown alone.
        /// </summary>
        private void UpdateCaption(string pageName)
        {
            string text1 = this.m_captionLabel.Text;
            if (this.m_decorateCaption && pageName != null && pageName.Length > 0)
            {
                if (this.CaptionText.Length == 0)
                {
                    this.m_captionLabel.Text = pageName;
                }
                else
                {
                    this.m_captionLabel.Text = string.Format(ResMgr.TaskguideCaptionFormat, this.CaptionText, pageName);
                }
            }
            else
            {
                this.m_captionLabel.Text = this.CaptionText;
            }

            // The header is laid out again only when the text changed, because LayoutHeader
            // measures the label's natural width to set its minimum width.
            if (!text1.Equals(this.m_captionLabel.Text))
            {
                // since caption label text changed 
                // width potentially changed relayout control
                LayoutHeader();
            }
        }

        /// <summary>
        /// The old children are released and the caption updated before the lookup, so a page that
        /// cannot be found still shows its name over a blank area. LoadPage is raised at most once
        /// per selection.
        /// </summary>
        private void SelectCurrentContextPage()
        {
            this.ClearPage();
            this.UpdateCaption(this.m_currentPageName);
            if (this.m_currentPageName == null || this.m_currentPageName.Length == 0)
            {
                return;
            }
            ContextType context1 = (ContextType) this.m_contextPages[this.m_currentPageName];
            if (context1 == null)
            {
                this.OnLoadPage(new EventArgs());
                context1 = (ContextType) this.m_contextPages[this.m_currentPageName];
                if (context1 == null)
                {
                    return;
                }
            }

            // LayoutControls calls ClearPage again, which then finds the active list already
            // empty.
            this.LayoutControls();
            this.UpdateNavigationButtonState();
        }

        /// <summary>
        /// Hides header, label and link children and returns them to their pools; any other control
        /// is removed and disposed. Pooled controls stay in this.Controls so reuse needs no add.
        /// </summary>
        private void ClearPage()
        {
            if (m_activeControls == null)
            {
                return;
            }

            for (int i=0; i < m_activeControls.Count; i++)
            {
				Control c = (Control)m_activeControls[i];
            
                c.Visible = false;
                if (c is TaskGuideHeaderControl)
                {
					c.Visible = false;
                    m_headerCache.Add(c);
                }
                else if (c is TaskGuideLabelControl)
                {
					c.Visible = false;
                    m_labelCache.Add(c);
                }
                else if (c is TaskGuideLocalLinkControl)
                {
					c.Visible = false;
					m_localLinkCache.Add(c);
                }
                else if (c is TaskGuideUrlLinkControl)
                {
					c.Visible = false;
                    m_urlLinkCache.Add(c);
                }
                else
                {
                    this.Controls.Remove(c);
                    c.Dispose();
                }
            }
            // clear references
            m_activeControls.Clear();
            // RemoveAll also drops tips on pooled links, so reused ones start with none; the close
            // button tip is then restored, and the button texts are reapplied only when
            // ShowToolTips is true.
            m_toolTip.RemoveAll();
            m_taskPageButton.ToolTipText = String.Empty;
            m_backPageButton.ToolTipText = String.Empty;
            m_forwardPageButton.ToolTipText = String.Empty;
            if (m_showToolTips)
            {
                m_toolTip.SetToolTip(m_closeTaskGuideButton,this.m_closeButtonToolTipText);
                m_taskPageButton.ToolTipText = this.m_taskButtonToolTipText;
                m_backPageButton.ToolTipText = this.m_backButtonToolTipText;
                m_forwardPageButton.ToolTipText = this.m_forwardButtonToolTipText;
            }
        }

        /// <summary>
        /// One menu item per context name; choosing an item sets CurrentPage to the item's text.
        /// </summary>
        private void LoadPageMenu()
        {
            m_pageMenu.MenuItems.Clear();
            foreach (DictionaryEntry entry1 in m_contextPages)
            {
                m_pageMenu.MenuItems.Add(new MenuItem(entry1.Key.ToString(), new EventHandler(this.PageMenuItem_Clicked)));
            }
        }

        private void PageMenuItem_Clicked(object sender, EventArgs e)
        {
            MenuItem item1 = sender as MenuItem;
            if (item1 == null)
            {
                return;
            }
            this.CurrentPage = item1.Text;
        }

        /// <summary>
        /// Reuses the last pooled header or creates one, hidden, and adds it to Controls;
        /// LayoutControls decides its visibility afterwards.
        /// </summary>
        private TaskGuideHeaderControl NewTaskGuideHeaderControl(HeaderType definition, int currentYPosition)
        {
            TaskGuideHeaderControl header1 = null;
            if (m_headerCache.Count == 0)
            {
                header1 = new TaskGuideHeaderControl();
				header1.Visible = false;
                this.Controls.Add(header1);
            }
            else
            {
                header1 = (TaskGuideHeaderControl) m_headerCache[m_headerCache.Count-1];
                m_headerCache.RemoveAt(m_headerCache.Count-1);
            }

            header1.Define(definition);
            header1.Top = currentYPosition;
            header1.Font = m_headerFont;
            // The header takes this control's BackColor at build time.
            header1.BackColor = this.BackColor;
            header1.ForeColor = m_headerColor;
            header1.Anchor = ((System.Windows.Forms.AnchorStyles.Left) | (System.Windows.Forms.AnchorStyles.Top));
            m_activeControls.Add(header1);
            return header1;
        }

        /// <summary>
        /// Text is reset first so that a reused label whose new definition has no text does not
        /// keep the previous page's text.
        /// </summary>
        private TaskGuideLabelControl NewTaskGuideLabelControl(LabelType definition, int currentYPosition, int width)
        {
            TaskGuideLabelControl label1 = null;
            if (m_labelCache.Count == 0)
            {
                label1 = new TaskGuideLabelControl();
				label1.Visible = false;
                this.Controls.Add(label1);
            }
            else
            {
                label1 = (TaskGuideLabelControl) m_labelCache[m_labelCache.Count-1];
                m_labelCache.RemoveAt(m_labelCache.Count-1);
            }

            label1.Define(definition);
            label1.Text = string.Empty;
            if (definition.LabelText != null)
            {
                label1.Text = definition.LabelText;
            }
            label1.Top = currentYPosition;
            label1.Font = m_labelFont;
            label1.ForeColor = m_labelColor;
            label1.Anchor = ((System.Windows.Forms.AnchorStyles.Left) | (System.Windows.Forms.AnchorStyles.Top));
            label1.AutoSize = false;
            label1.Width = width;
            // The height is read from RecommendedHeight after Font, AutoSize and Width are set, so
            // the read happens with the final values in place.
            label1.Height = label1.RecommendedHeight;
            m_activeControls.Add(label1);
            return label1;
        }

        /// <summary>
        /// LinkClicked is subscribed only when a link is created, and pooled links keep that
        /// subscription. A reused link's tip is cleared before Define and read back afterwards,
        /// then applied when tool tips are on.
        /// </summary>
        private TaskGuideLocalLinkControl NewTaskGuideLocalLinkControl(LocalLinkType definition, ImageList imageList, string[] imageNames, int currentYPosition, int width)
        {
            TaskGuideLocalLinkControl link1 = null;
            if (m_localLinkCache.Count == 0)
            {
                link1 = new TaskGuideLocalLinkControl();
                link1.LinkClicked += new System.EventHandler(this.LocalLink_Clicked);
				link1.Visible = false;
                this.Controls.Add(link1);
            }
            else
            {
                link1 = (TaskGuideLocalLinkControl) m_localLinkCache[m_localLinkCache.Count-1];
                m_localLinkCache.RemoveAt(m_localLinkCache.Count-1);
                link1.ToolTipText = "";
            }

            link1.Define(definition,imageList,imageNames);
            link1.Top = currentYPosition;
            link1.Font = m_localLinkFont;
            link1.ForeColor = m_localLinkColor;
            link1.Anchor = ((System.Windows.Forms.AnchorStyles.Left) | (System.Windows.Forms.AnchorStyles.Top));
            link1.AutoSize = false;
            link1.Width = width;
            link1.Height = link1.RecommendedHeight;
            string tip1 = link1.ToolTipText;
            if (m_showToolTips)
            {
                this.SetToolTips(m_toolTip,link1,tip1);
            }
            m_activeControls.Add(link1);
            return link1;
        }

        /// <summary>
        /// Same pooling and tip handling as local links, with clicks routed to UrlLink_Clicked.
        /// </summary>
        private TaskGuideUrlLinkControl NewTaskGuideUrlLinkControl(UrlLinkType definition, ImageList imageList, string[] imageNames, int currentYPosition, int width)
        {
            TaskGuideUrlLinkControl link1 = null;
            if (m_urlLinkCache.Count == 0)
            {
                link1 = new TaskGuideUrlLinkControl();
                link1.LinkClicked += new System.EventHandler(this.UrlLink_Clicked);
				link1.Visible = false;
                this.Controls.Add(link1);
            }
            else
            {
                link1 = (TaskGuideUrlLinkControl) m_urlLinkCache[m_urlLinkCache.Count-1];
                link1.ToolTipText = "";
                m_urlLinkCache.RemoveAt(m_urlLinkCache.Count-1);
            }

            link1.Define(definition,imageList,imageNames);
            link1.Top = currentYPosition;
            link1.Font = m_urlLinkFont;
            link1.ForeColor = m_urlLinkColor;
            link1.Anchor = ((System.Windows.Forms.AnchorStyles.Left) | (System.Windows.Forms.AnchorStyles.Top));
            link1.AutoSize = false;
            link1.Width = width;
            link1.Height = link1.RecommendedHeight;
            string tip1 = link1.ToolTipText;
            if (m_showToolTips)
            {
                this.SetToolTips(m_toolTip,link1, tip1);
            }	
            m_activeControls.Add(link1);
            return link1;
        }

        /// <summary>
        /// Lays out the caption bar with a 1-pixel gap. Example with a client width of 256, a
        /// natural caption height of 13, a button height of 20 and toolbars of 72 and 48: caption
        /// height 22, close button at left 235, navigator from left 115 with width 120.
        /// </summary>
        private void LayoutHeader()
        {
			int c = 1;  // horizontal & vertical integer container gaps
            if (m_activeControls == null)
            {
                m_activeControls = new ArrayList();
            }
            int top1 = this.ClientRectangle.Y;
            m_captionLabel.Visible = this.m_captionVisible;
            m_pageNavigatorPanel.Visible = this.m_pageNavigatorVisible;
            m_closeTaskGuideButton.Visible = this.m_closeButtonVisible;
            m_closeTaskGuideButton.Top = top1;
            m_minimumCaptionLabelWidth = this.ClientSize.Width;
            // AutoSize is switched on only to measure the natural text size, then off so the label
            // can be stretched.
            m_captionLabel.AutoSize = true; 
            int labelHeight = m_captionLabel.Height;
            if( m_captionVisible == true)
            {
                 m_minimumCaptionLabelWidth = m_captionLabel.Width;                
            }
            m_captionLabel.AutoSize = false;
            m_captionLabel.Top = 0;
            m_captionLabel.Left = 0;
            // The bar is 1.7 times the natural height, truncated: 13 gives 22.
            int labelHeight1 = (int) (labelHeight * 1.7);
            m_captionLabel.Height = labelHeight1;
            m_captionLabel.Width = this.ClientSize.Width;
            if (m_captionLabel.Width < m_minimumCaptionLabelWidth)
            {
                m_captionLabel.Width = m_minimumCaptionLabelWidth;
            }

            Rectangle bounds1 = this.m_backPageButton.Rectangle;
            int height1 = bounds1.Height;

            // Centres the square close button in the bar: (22 - 20) / 2 = 1.
            int centerY = (m_captionLabel.Height - height1)/2; // container is computed
            m_closeTaskGuideButton.Top = centerY;
            m_closeTaskGuideButton.Left = this.ClientSize.Width - height1 - c;
            m_closeTaskGuideButton.Height = height1;
            m_closeTaskGuideButton.Width = height1;
            m_pageNavigatorPanel.Height = this.m_backPageButton.Rectangle.Height;

            centerY = (m_captionLabel.Height - height1)/2;
            if (centerY < 0)
            {
                centerY = 0;
            }
            m_pageNavigatorPanel.Top = this.m_captionLabel.Top + centerY;

            int width2 = this.ClientSize.Width;
            // The navigator sits to the left of the close button only while the close button is
            // visible; otherwise it reaches the right edge less the gap.
            if (m_closeButtonVisible)
            {
                width2 -= height1; 
            }
            int left1 = width2 - this.m_navigationToolBar.Width - this.m_pageToolBar.Width - c;
            // The panel width is clamped at zero when the toolbars are wider than the space left.
            int width3 = width2 - left1 - c;
            if (width3 < 0)
            {
                width3 = 0;
            } 
            m_pageNavigatorPanel.Left = left1;
            m_pageNavigatorPanel.Width = width3;
            m_pageToolBar.Left = 0;
            m_navigationToolBar.Left = m_pageToolBar.Width;
            m_pageNavigatorPanel.Invalidate();
            m_pageToolBar.Invalidate();
            m_navigationToolBar.Invalidate();
            this.UpdateNavigationButtonState();
        }
        
        /// <summary>
        /// Rebuilds the current page from its definitions and stacks visible children down from the
        /// first free row. A missing page or empty Items leaves only the header; the early returns
        /// still pass through ResumeLayout.
        /// </summary>
        private void LayoutControls()
        {
            ClearPage();	 	
			SuspendLayout();
			try
			{
				// Tab order continues after the close button: with its TabIndex of 4, the first
				// definition gets 5. The counter also advances for skipped entries.
				int sequenceOrderingCounter = m_closeTaskGuideButton.TabIndex;
				int width = this.ClientSize.Width;
				int top = this.ClientRectangle.Y;
			
				// The last visible header part in this sequence sets the first row, not the lowest
				// one.
				if (m_captionVisible)
				{
					top = m_captionLabel.Bottom;
				}
				if (m_closeButtonVisible)
				{
					top = m_closeTaskGuideButton.Bottom;
				}
				if (m_pageNavigatorVisible)
				{        
					top = m_pageNavigatorPanel.Bottom;
				}

				if (!m_contextPages.Contains(m_currentPageName))
				{
					return;
				}
			
				ContextType context1 = (ContextType) m_contextPages[m_currentPageName];
				if (context1 == null || context1.Items == null)
				{
					return;
				}

				for (int i=0; i < context1.Items.Length; i++)
				{
					Control child = null;
					object definition = context1.Items[i];

					sequenceOrderingCounter++;
				
					if (definition is HeaderType)
					{
						child = this.NewTaskGuideHeaderControl(definition as HeaderType,top);
					}
					else if (definition is LabelType)
					{

						child = this.NewTaskGuideLabelControl(definition as LabelType,top,width);
					}
					else if (definition is LocalLinkType)
					{
						child = this.NewTaskGuideLocalLinkControl(definition as LocalLinkType,this.m_imageList,this.m_imageNames,top,width);
					}
					else if (definition is UrlLinkType)
					{
						child = this.NewTaskGuideUrlLinkControl(definition as UrlLinkType,this.m_imageList,this.m_imageNames,top,width);
					}
					else
					{
						continue;
					}
				
					if (child != null)
					{
						// Headers and labels are always visible here; links must match every state
						// item. Hidden children get no position and take no vertical space.
						bool visible1 = this.ControlVisibility(child);
						if (visible1)
						{
							top = this.SetControlPosition(top,width,child);	
						}
						child.Visible = visible1;
						child.TabIndex = sequenceOrderingCounter;
					}
				}
				// Repaints the children as well as this control.
				this.Invalidate(true);
			}
			finally
			{
				ResumeLayout();
			}
        }

        /// <summary>
        /// Restacks the existing children after a resize or appearance change without checking
        /// visibility again. Labels and links take the client width and their recommended height,
        /// while headers are only widened.
        /// </summary>
        private void AdjustControls()
        {
            int width1 = this.ClientSize.Width;
            int top1 = this.ClientRectangle.Y;

            if (m_captionVisible)
            {
                top1 = m_captionLabel.Bottom;
            }
            if (m_closeButtonVisible)
            {
                top1 = m_closeTaskGuideButton.Bottom;
            }
            if (m_pageNavigatorVisible)
            {        
                top1 = m_pageNavigatorPanel.Bottom;
            }

            // Keeps the visible caption label at least as wide as its text measured by
            // LayoutHeader.
            if (m_captionLabel.Visible && m_captionLabel.Width < this.m_minimumCaptionLabelWidth)
            {
                m_captionLabel.Width = m_minimumCaptionLabelWidth;
            }

            if (m_activeControls == null)
            {
                return;
            }
            foreach (Control c1 in m_activeControls)
            {
                if (c1 == null)
                {
                    continue;
                }
                if (c1 is TaskGuideHeaderControl)
                {
                    if (c1.Width < width1)
                    {
                        c1.Width = width1;
                    }
                }
                else if (c1 is TaskGuideLabelControl)
                {
                    TaskGuideLabelControl r1 = c1 as TaskGuideLabelControl;
                    r1.Width = width1;
                    r1.Height = r1.RecommendedHeight;
                }
                else if (c1 is TaskGuideLocalLinkControl)
                {
                    TaskGuideLocalLinkControl link1 = c1 as TaskGuideLocalLinkControl;
                    link1.Width = width1;
                    link1.Height = link1.RecommendedHeight;
                }
                else if (c1 is TaskGuideUrlLinkControl)
                {
                    TaskGuideUrlLinkControl link2 = c1 as TaskGuideUrlLinkControl;
                    link2.Width = width1;
                    link2.Height = link2.RecommendedHeight;
                }
                else
                {
                    continue;
                }
                if (c1.Visible)
                {
                    top1 = this.SetControlPosition(top1,width1,c1);	
                }
            }
        }

        /// <summary>
        /// Enables back and forward only while their stacks hold names, and the task button only
        /// while pages are loaded. The back and forward tips are rewritten through their setters,
        /// so their Changed events fire when the text differs.
        /// </summary>
        private void UpdateNavigationButtonState()
        {
            m_forwardPageButton.Enabled = !(m_forwardPageStack.Count == 0);
            this.ForwardButtonToolTipText = this.ForwardPage.Length == 0 ? "" : string.Format(ResMgr.TaskguideForwardButtonToolTip, ForwardPage);
            m_backPageButton.Enabled = !(m_backPageStack.Count == 0);
            this.BackButtonToolTipText = this.BackPage.Length == 0 ? "" : string.Format(ResMgr.TaskguideBackButtonToolTip, BackPage);
            m_taskPageButton.Enabled = !(m_contextPages.Count == 0);
        }

        /// <summary>
        /// Called when one state item changes; visibility is recomputed for that item and the
        /// visible children are restacked at their current widths.
        /// </summary>
        private void UpdateControlPositions(TaskGuideStateItem stateItem)
        {
            int top1 = this.ClientRectangle.Y;
            if (m_captionVisible)
            {
                top1 = m_captionLabel.Bottom;
            }
            if (m_closeButtonVisible)
            {
                top1 = m_closeTaskGuideButton.Bottom;
            }
            if (m_pageNavigatorVisible)
            {
                top1 = m_pageNavigatorPanel.Bottom;
            }
            if (m_activeControls == null)
            {
                return;
            }
            this.SuspendLayout();
            foreach (Control c1 in m_activeControls)
            {
                // Only the state item that changed is evaluated here; each link keeps its results
                // for the other items from earlier calls.
                bool visible1 = this.ControlVisibility(c1,stateItem);
                c1.Visible = visible1;
                if (visible1)
                {
                    // The width is kept; only the location moves.
                    top1 = this.SetControlPosition(top1,c1);	
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// AND over every state item; with no state items every child is visible. The loop goes on
        /// after a failed match, so Matches still runs for each item.
        /// </summary>
        private bool ControlVisibility(Control control)
        {
            if (m_stateItems == null)
            {
                return false;
            }
            bool retBool = true;
            foreach (TaskGuideStateItem stateItem in m_stateItems)
            {
                if (!this.ControlVisibility(control,stateItem))
                {
                    retBool = false;
                }
            }
            return retBool;
        }

        private bool ControlVisibility(TaskGuideLocalLinkControl link)
        {
            if (link == null)
            {
                return false;
            }

            if (m_stateItems == null)
            {
                return false;
            }
            bool retBool = true;
            foreach (TaskGuideStateItem stateItem in m_stateItems)
            {
                if (!this.ControlVisibility(link,stateItem))
                {
                    retBool = false;
                }
            }
            return retBool;
        }

        private bool ControlVisibility(TaskGuideUrlLinkControl link)
        {
            if (link == null)
            {
                return false;
            }

            if (m_stateItems == null)
            {
                return false;
            }
            bool retBool = true;
            foreach (TaskGuideStateItem stateItem in m_stateItems)
            {
                if (!this.ControlVisibility(link,stateItem))
                {
                    retBool = false;
                }
            }
            return retBool;
        }

        /// <summary>
        /// Dispatches on the runtime type, so a child held as Control reaches the link-specific
        /// checks; every other kind is visible.
        /// </summary>
        private bool ControlVisibility(Control control, TaskGuideStateItem stateItem)
        {
            if (control is TaskGuideLocalLinkControl)
            {
                return this.ControlVisibility(control as TaskGuideLocalLinkControl,stateItem);
            }
            if (control is TaskGuideUrlLinkControl)
            {
                return this.ControlVisibility(control as TaskGuideUrlLinkControl,stateItem);	
            }
            // else it is not a local or url link and does not have a visibility with variable state
            return true; 
        }

        /// <summary>
        /// The result comes entirely from the link's Matches for this item.
        /// </summary>
        private bool ControlVisibility(TaskGuideLocalLinkControl link, TaskGuideStateItem stateItem)
        {
            if (link == null)
            {
                return false;
            }
            return link.Matches(stateItem);
        }

        private bool ControlVisibility(TaskGuideUrlLinkControl link, TaskGuideStateItem stateItem)
        {
            if (link == null)
            {
                return false;
            }
            return link.Matches(stateItem);
        }

        /// <summary>
        /// The tip is set on the control and its direct children so that hovering over an inner
        /// part still shows it; deeper descendants get none.
        /// </summary>
        private void SetToolTips(ToolTip toolTipControl, Control control,string tip)
        {
            foreach (Control c in control.Controls)
            {
                toolTipControl.SetToolTip(c,tip);
            }
            toolTipControl.SetToolTip(control,tip);
        }

        /// <summary>
        /// Stretches the control to the given width while keeping its height, then positions it.
        /// </summary>
        private int SetControlPosition(int y, int width, Control control)
        {
            control.Size = new System.Drawing.Size(width,control.Size.Height);
            return this.SetControlPosition(y,control);
        }

		/// <summary>
		/// Places the control at y plus its vertical offset and returns the next free y, which adds
		/// twice the offset below it. Example for a label 16 high at y 30: top 32, next y 50; a
		/// header 20 high at y 30: top 35, next y 65.
		/// </summary>
		private int SetControlPosition(int y, Control control)
		{
            int top1 = y + GetControlVerticalOffset(control);
            int left1 = GetControlHorizontalOffset(control);
            control.Location = new System.Drawing.Point(left1,top1);
            int retInt = top1 + control.Height + (GetControlVerticalOffset(control) * 2);
			return retInt;
		}

        /// <summary>
        /// Vertical spacing per kind: 5 for headers, 2 for labels and links, 0 for anything else.
        /// </summary>
        private int GetControlVerticalOffset(Control control)
        {
            int offset = 0;
            if (control is TaskGuideHeaderControl)
            {
                offset = 5;
            }
            else if (control is TaskGuideLabelControl)
            {
                offset = 2;
            }
            else if (control is TaskGuideLocalLinkControl)
            {
                offset = 2;	
            }
            else if (control is TaskGuideUrlLinkControl)
            {
                offset = 2;		
            }
            return offset;
        }

        /// <summary>
        /// Every known kind is indented by 2 pixels; anything else sits at 0.
        /// </summary>
        private int GetControlHorizontalOffset(Control c)
        {
            int offset = 0;
            if (c is TaskGuideHeaderControl)
            {
                offset = 2;
            }
            else if (c is TaskGuideLabelControl)
            {
                offset = 2;
            }
            else if (c is TaskGuideLocalLinkControl)
            {
                offset = 2;	
            }
            else if (c is TaskGuideUrlLinkControl)
            {
                offset = 2;		
            }
            return offset;
        }

        public event EventHandler CloseButtonClicked;

        /// <summary>
        /// The sender passed on is the close button, not this control; the control does not hide
        /// itself.
        /// </summary>
        protected virtual void OnCloseButtonClicked(object sender, System.EventArgs e)
        {
            if (this.CloseButtonClicked != null)
            {
                this.CloseButtonClicked(sender, e);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            OnCloseButtonClicked(sender, e);
        }

        public event TaskGuideLocalLinkClickedEventHandler LocalLinkClicked;

        protected virtual void OnLocalLinkClicked(object sender, TaskGuideLocalLinkClickEventArgs eventArg)
        {
            if (this.LocalLinkClicked != null)
            {
                this.LocalLinkClicked(sender, eventArg);
            }
        }

        /// <summary>
        /// The index counts every active child in page order, headers, labels and hidden links
        /// included, so a page of Header, Label, LocalLink gives 2. Unknown definitions are not
        /// counted, and a link not on the page gives -1.
        /// </summary>
        private void LocalLink_Clicked(object sender, EventArgs e)
        {
            TaskGuideLocalLinkControl link1 = sender as TaskGuideLocalLinkControl;
            OnLocalLinkClicked(sender,new TaskGuideLocalLinkClickEventArgs(link1,this.FindIndexOfControl(link1)));
        }

        public event TaskGuideUrlLinkClickedEventHandler UrlLinkClicked;

        protected virtual void OnUrlLinkClicked(object sender, TaskGuideUrlLinkClickEventArgs eventArg)
        {
            if (this.UrlLinkClicked != null)
            {
                this.UrlLinkClicked(sender, eventArg);
            }
        }

        private void UrlLink_Clicked(object sender, EventArgs e)
        {
            TaskGuideUrlLinkControl link1 = sender as TaskGuideUrlLinkControl;
            OnUrlLinkClicked(sender,new TaskGuideUrlLinkClickEventArgs(link1,this.FindIndexOfControl(link1)));
        }

        /// <summary>
        /// Reference comparison over m_activeControls; -1 when the control is not active.
        /// </summary>
        private int FindIndexOfControl(Control control)
        {
            int i=0;
            foreach (Control c in m_activeControls)
            {
                if (control == c)
                {
                    return i;
                }
                i++;	
            }
            return -1;
        }

        /// <summary>
        /// Clicking the task button opens a modal page list; a non-empty choice confirmed with OK
        /// becomes CurrentPage and goes through its history handling.
        /// </summary>
        private void ToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            TaskGuidePageSelectionDialog dialog1 = new TaskGuidePageSelectionDialog(this.GetPageNames());
            dialog1.ShowDialog(this);
            if (dialog1.DialogResult == DialogResult.OK)
            {
                string str1 = dialog1.SelectedPage;
                if (str1 == null)
                {
                    return;
                }
                if (str1.Length == 0)
                {
                    return;
                }
                this.CurrentPage = str1;
            }
        }

        /// <summary>
        /// Clicks on other buttons of this toolbar are ignored.
        /// </summary>
        private void m_navigationToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button == this.m_backPageButton)
            {
                this.Back();
            }
            else if (e.Button == this.m_forwardPageButton)
            {
                this.Forward();
            }
        }

        /// <summary>
        /// The changed item is taken from sender and passed on so that only that item is evaluated
        /// again.
        /// </summary>
        private void StateValueChanged(object sender, EventArgs e)
        {
            TaskGuideStateItem item1 = sender as TaskGuideStateItem;
            if (sender == null)
            {
                return;
            }
            if (m_activeControls == null)
            {
                return;
            }
            this.UpdateControlPositions(item1);	
        }

        /// <summary>
        /// Draws a 1-pixel frame that leaves out the four corner pixels. Example at width 256 and
        /// height 22: the rectangle is 0,0,255,21 and the top edge runs from x 1 to 254. It draws
        /// only for FixedSingle and when the border color differs from the back color.
        /// </summary>
        private void CaptionLabel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (this.m_captionLabel == null)
            {
                return;
            }
            if (m_captionBorderStyle != BorderStyle.FixedSingle)
            {
                return;
            }
            if (m_captionBorderColor.ToArgb() == m_captionLabel.BackColor.ToArgb())
            {
                return;
            }
            // A new pen per paint, disposed in the finally block.
            Pen pen1 = new System.Drawing.Pen(this.m_captionBorderColor,1f);
            Rectangle rect1;
            try
            {
                rect1 = new System.Drawing.Rectangle(0,0,this.ClientRectangle.Width-1,m_captionLabel.Height-1);
                e.Graphics.DrawLine(pen1,rect1.Left+1,rect1.Top,rect1.Right-1,rect1.Top);
                e.Graphics.DrawLine(pen1,rect1.Left+1,rect1.Bottom,rect1.Right-1,rect1.Bottom);
                e.Graphics.DrawLine(pen1,rect1.Left,rect1.Top+1,rect1.Left,rect1.Bottom-1);
                e.Graphics.DrawLine(pen1,rect1.Right,rect1.Top+1,rect1.Right,rect1.Bottom-1);
            }
            finally
            {
                if (pen1 != null)
                {
                    pen1.Dispose();
                }
            }
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // Restacks children to the new width.
            this.AdjustControls();
        }

        private void CloseTaskGuideButton_MouseEnter(object sender, EventArgs e)
        {
            this.m_mouseOverClose = true;
        }

        private void CloseTaskGuideButton_MouseLeave(object sender, EventArgs e)
        {
            this.m_mouseOverClose = false;
        }

        /// <summary>
        /// Paints over the popup button. Without hover, the outer frame is drawn in the back color;
        /// an inner square inset by 4 is always drawn, then a cross three pixels thick. With 18x18
        /// the inset square is 4,4,9,9, shrunk to 5,5,7,7 for the cross.
        /// </summary>
        private void CloseTaskGuideButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Rectangle rect1 = new Rectangle(0,0,this.m_closeTaskGuideButton.Width-1, this.m_closeTaskGuideButton.Height-1);
            if (!m_mouseOverClose)
            {
                e.Graphics.DrawLine(CaptionBackPen,rect1.Left,rect1.Top,rect1.Right,rect1.Top); 
                e.Graphics.DrawLine(CaptionBackPen,rect1.Right,rect1.Top,rect1.Right,rect1.Bottom); 	
                e.Graphics.DrawLine(CaptionBackPen,rect1.Right,rect1.Bottom,rect1.Left,rect1.Bottom); 	
                e.Graphics.DrawLine(CaptionBackPen,rect1.Left,rect1.Bottom,rect1.Left,rect1.Top); 	

            }
            rect1.Inflate(-4,-4);

            e.Graphics.DrawLine(CaptionBackPen,rect1.Left,rect1.Top,rect1.Right,rect1.Top); 
            e.Graphics.DrawLine(CaptionBackPen,rect1.Right,rect1.Top,rect1.Right,rect1.Bottom); 	
            e.Graphics.DrawLine(CaptionBackPen,rect1.Right,rect1.Bottom,rect1.Left,rect1.Bottom); 	
            e.Graphics.DrawLine(CaptionBackPen,rect1.Left,rect1.Bottom,rect1.Left,rect1.Top); 	
            Pen pen = this.CaptionForePen;
            if (this.m_pageNavigatorVisible)
            {
                // While the navigator is visible, the cross uses the system text color instead of
                // the caption fore color.
                pen = SystemPens.ControlText;
            }
            // Shrinks the cross box by 1 when it is narrower than 10, otherwise by the amount over
            // 10 on each side.
            int inflateWidth = 10 - rect1.Width;
            if (inflateWidth > 0)
            {
                inflateWidth = (-1);
            }
            int inflateHeight = 10 - rect1.Height;
            if (inflateHeight > 0)
            {
                inflateHeight = (-1);
            }


            rect1.Inflate(inflateWidth,inflateHeight);
            e.Graphics.DrawLine(pen,rect1.Left,rect1.Top,rect1.Right,rect1.Bottom); 
            e.Graphics.DrawLine(pen,rect1.Left,rect1.Bottom,rect1.Right,rect1.Top); 	
            // The cross is drawn again one pixel left and one right of centre, making each stroke
            // three pixels wide.
            rect1.X -= 1;
            e.Graphics.DrawLine(pen,rect1.Left,rect1.Top,rect1.Right,rect1.Bottom); 
            e.Graphics.DrawLine(pen,rect1.Left,rect1.Bottom,rect1.Right,rect1.Top); 	
            rect1.X += 2;
            e.Graphics.DrawLine(pen,rect1.Left,rect1.Top,rect1.Right,rect1.Bottom); 
            e.Graphics.DrawLine(pen,rect1.Left,rect1.Bottom,rect1.Right,rect1.Top); 	
        }

        /// <summary>
        /// Disposes the cached pens and sets them to null so the lazy getters build new ones in the
        /// current caption colors.
        /// </summary>
        private void ReleasePens()
        {
            if (m_captionForePen != null)
            {
                m_captionForePen.Dispose();
            }
            this.m_captionForePen = null;
            if (m_captionBackPen != null)
            {
                m_captionBackPen.Dispose();
            }
            this.m_captionBackPen = null;
        }

        private void TaskGuideControl_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Built on first use from CaptionForeColor and kept until ReleasePens.
        /// </summary>
        private System.Drawing.Pen CaptionForePen
        {
           get
            {
                if (m_captionForePen == null)
                {
                    m_captionForePen = new Pen(CaptionForeColor,1f);
                }
                return m_captionForePen;
            }
        }

        /// <summary>
        /// Built on first use from CaptionBackColor and kept until ReleasePens.
        /// </summary>
        private System.Drawing.Pen CaptionBackPen
        {
            get
            {
                if (m_captionBackPen == null)
                {
                    m_captionBackPen = new Pen(CaptionBackColor,1f);
                }
                return m_captionBackPen;
            }
        }
        #endregion
	}

	#endregion
}
