using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace Agilent.TMFramework.InternalUtils.WinForms {
	/// <summary>
	/// Summary description for TaskGuideUrlLinkControl.
	/// </summary>
	internal class TaskGuideUrlLinkControl : System.Windows.Forms.UserControl {
		private System.Windows.Forms.PictureBox m_pictureBox;
		private System.Windows.Forms.LinkLabel m_linkLabel;
		private System.EventHandler linkClicked;
		private int m_autoWidth = 0;
		private int m_autoHeight = 0;

		private string m_linkAction = null;
		private string m_url = string.Empty;
		private string m_toolTipText = string.Empty;
		private HelpType m_helpContext = HelpType.none;
		private string m_helpTopic = "";
		private string m_showWhen = "";
		/// <summary>
		/// Null only until Define or ShowWhen sets rules; while null, Matches returns true.
		/// </summary>
		private TaskGuideRule[] m_rules = null;
		private bool[] m_matches = null;

		internal TaskGuideUrlLinkControl() {
			InitializeComponent();
			this.m_linkLabel.Text = string.Empty;
			this.m_url = string.Empty;
			this.m_pictureBox.Visible = false;
		}

		internal TaskGuideUrlLinkControl(UrlLinkType definition, ImageList imageList, string[] imageNames) {
			InitializeComponent();
			Define(definition, imageList, imageNames);
		}

		internal void Define(UrlLinkType definition, ImageList imageList, string[] imageNames) {
			this.m_linkLabel.Text = string.Empty;
			this.m_toolTipText = string.Empty;
			if(definition.LinkText != null) {
				this.m_linkLabel.Text = definition.LinkText;
			}
			this.m_url = string.Empty;
			if(definition.URL != null) {
				this.m_url = definition.URL;
			}
			this.m_linkAction = string.Empty;
			if(definition.Action.actionName != null) {
				this.m_linkAction = definition.Action.actionName.ToString();
			}
			// The help topic and help kind are only replaced when given, so values from an earlier
			// Define or from the properties are kept.
			if(definition.Action.helpTopic != null) {
				this.m_helpTopic = definition.Action.helpTopic;
			}
			if(definition.Action.showHelpContextSpecified) {
				this.m_helpContext = definition.Action.showHelpContext;
			}
			this.m_pictureBox.Visible = false;
			// imageNames and imageList are matched by position. Names are compared after trimming,
			// with case. If the name is found at a position past the last image, the icon stays
			// hidden.
			if(definition.iconSpecified && imageList != null && imageNames != null) {
				string trimmed = definition.icon.ToString().Trim();
				int index = 0;
				foreach(string name in imageNames) {
					if(name.Trim().Equals(trimmed)) {
						if(index >= imageList.Images.Count) {
							break;
						}
						this.m_pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
						// Images larger than the 24 by 24 picture box in either direction are
						// stretched to fit; smaller ones are centred.
						if(imageList.Images[index].Size.Height > 24 || imageList.Images[index].Size.Width > 24) {
							this.m_pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
						}
						this.m_pictureBox.Image = imageList.Images[index];
						this.m_pictureBox.Visible = true;
						break;
					}
					index++;
				}
			}
			if(definition.LinkTip != null && definition.LinkTip.Length > 0) {
				this.m_toolTipText = definition.LinkTip;
			}
			// Unlike the ShowWhen setter, this value is not trimmed before the rules are built.
			this.m_showWhen = definition.Action.selectWhen;
			if(this.m_showWhen == null) {
				this.m_showWhen = string.Empty;
			}
			SetRules(m_showWhen);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		#region Designer Code ===============================================================================================================================================
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TaskGuideUrlLinkControl));
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_linkLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.m_pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBox.Image")));
			this.m_pictureBox.Location = new System.Drawing.Point(0, 0);
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.Size = new System.Drawing.Size(24, 24);
			this.m_pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.m_pictureBox.TabIndex = 0;
			this.m_pictureBox.TabStop = false;
			this.m_pictureBox.Click += new System.EventHandler(this.PictureBox_Click);
			// 
			// linkLabel
			// 
			this.m_linkLabel.ActiveLinkColor = System.Drawing.Color.BlueViolet;
			this.m_linkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.m_linkLabel.LinkColor = System.Drawing.Color.Blue;
			this.m_linkLabel.Location = new System.Drawing.Point(32, 0);
			this.m_linkLabel.Name = "m_linkLabel";
			this.m_linkLabel.Size = new System.Drawing.Size(176, 24);
			this.m_linkLabel.TabIndex = 1;
			this.m_linkLabel.TabStop = true;
			this.m_linkLabel.Text = "Univeral resource locator";
			this.m_linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_linkLabel.UseMnemonic = false;
			this.m_linkLabel.VisitedLinkColor = System.Drawing.Color.Blue;
			this.m_linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabel_LinkClicked);
			// 
			// TaskGuideUrlLinkControl
			// 
			this.Controls.Add(this.m_linkLabel);
			this.Controls.Add(this.m_pictureBox);
			this.Name = "TaskGuideUrlLinkControl";
			this.Size = new System.Drawing.Size(208, 24);
			this.ResumeLayout(false);
		}
		#endregion Designer Code

		/// <summary>
		/// Gets or sets the text associated with this control.
		/// </summary>
		[
		Category("Appearance"),
		Description("The text to display as the link text"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public override string Text {
			get {
				return this.m_linkLabel.Text;
			}
			set {
				if(value == null) {
					throw new ArgumentNullException("Text");
				}
				// Save the text in the object so that it can be used if the font changes.
				SetText(value);
			}
		}

		/// <summary>
		/// Gets or sets the icon to be shown to the left of the link text.
		/// </summary>
		[
		Category("Appearance"),
		Description("The icon to place at the left of the link text"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public Image Icon {
			get {
				return this.m_pictureBox.Image;
			}
			set {
				this.m_pictureBox.Image = value;
			}
		}

		/// <summary>
		/// Gets or sets a description for the tool tip associated with the Link Label
		/// </summary>
		[
		Browsable(true),
		Category("Appearance"),
		Description("The tool tip text provided for the link"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public string ToolTipText {
			get {
				return m_toolTipText;
			}
			set {
				if(value == null) {
					throw new ArgumentNullException("ToolTipText");
				}
				m_toolTipText = value;
			}
		}

		/// <summary>
		/// Gets or sets the font of the text to be displayed.
		/// </summary>
		/// <value>
		/// The font to apply to the text displayed by the control.
		/// The default is the value of the <see cref="P:System.Windows.Forms.Control.DefaultFont"/> property.
		/// </value>
		[
		Browsable(true),
		Category("Appearance"),
		DefaultValue(typeof(Font), "Tahoma, 8.25pt"),
		Description("Selects the font of the text displayed in the label"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public override Font Font {
			get {
				return base.Font;
			}
			set {
				base.Font = value;
				// Set the text again to recalculate the boundaries.
				SetText(this.Text);
			}
		}

		/// <summary>
		/// Gets or sets the color of the link text to be displayed.
		/// </summary>
		/// <value>
		/// The color to apply to the link text displayed by the control.
		/// </value>
		[
		Browsable(true),
		Category("Appearance"),
		DefaultValue(typeof(Color), "Blue"),
		Description("Selects the color of the text displayed in the label"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public override Color ForeColor {
			get {
				return m_linkLabel.LinkColor;
			}
			set {
				// All three link colours are set, so active and visited links look the same as
				// normal ones.
				m_linkLabel.LinkColor = value;
				m_linkLabel.ActiveLinkColor = value;
				m_linkLabel.VisitedLinkColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the URL that will be opened when this link is clicked.
		/// </summary>
		[
		Browsable(true),
		Category("Behavior"),
		Description("The URL reference that will be opened when this link is clicked"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public string Url {
			set {
				this.m_url = value;
			}
			get {
				return this.m_url;
			}
		}

		/// <summary>
		/// Gets or sets the rules used to decide when to show this link.
		/// </summary>
		[
		Browsable(true),
		Category("Behavior"),
		Description("The rules used to decide when to show this link."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public string ShowWhen {
			set {
				if(value == null) {
					throw new ArgumentNullException("ShowWhen");
				}
				m_showWhen = value.Trim();
				SetRules(m_showWhen);
			}
			get {
				return m_showWhen;
			}
		}

		/// <summary>
		/// Gets or sets the action that is taken when the link is clicked.
		/// </summary>
		[
		Browsable(true),
		Category("Behavior"),
		Description("The action to be performed when the link is is clicked"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public string Action {
			set {
				this.m_linkAction = value;
			}
			get {
				return this.m_linkAction;
			}
		}

		/// <summary>
		/// Gets or sets the help topic for the link.
		/// </summary>
		[
		Browsable(true),
		Category("Behavior"),
		Description("Specifies a help topic for the the link."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public string HelpTopic {
			set {
				this.m_helpTopic = value;
			}
			get {
				return this.m_helpTopic;
			}
		}

		/// <summary>
		/// Gets or sets the kind of help to provide when the link is clicked.
		/// </summary>
		[
		Browsable(true),
		Category("Behavior"),
		Description("Specifies the kind of help for the link."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public HelpType HelpKind {
			set {
				this.m_helpContext = value;
			}
			get {
				return this.m_helpContext;
			}
		}

		/// <summary>
		/// A true value indicates that the Height of the control automatically adjusts to be the same as the Height of the text used by the current Font.
		/// </summary>
		[
		DefaultValue(false),
		Category("Appearance"),
		Description("The text value displayed as the header"),
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		]
		public bool AutoSize {
			set {
				m_linkLabel.AutoSize = value;
			}
			get {
				return m_linkLabel.AutoSize;
			}
		}

		/// <summary>
		/// Gets the height that would accommodate the full text of the current label.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public int RecommendedHeight {
			get {
				// A zero or negative width would divide by zero below, so the single-line height
				// is returned instead.
				if(m_linkLabel.Width <= 0) {
					return m_autoHeight;
				}
				// We can use multiple lines if required, so minHeight is the picture box height
				int minHeight = this.m_pictureBox.Height;
				if(m_autoHeight > minHeight) {
					minHeight = m_autoHeight;
				}
				// Estimates wrapped lines from the single-line width measured in SetText. For
				// example, m_autoWidth 400 and label width 176 give 400/176 + 1 = 3 lines. With
				// m_autoHeight 14 that is 3*14 + 14/2 = 49 pixels.
				int neededLines = ((m_autoWidth / m_linkLabel.Width) + 1);
				int neededHeight = minHeight;
				// This getter also changes the label's alignment: middle for one line, top for
				// several.
				m_linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				if(neededLines > 1) {
					m_linkLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
					neededHeight = (neededLines * m_autoHeight) + (m_autoHeight / 2);
					if(neededHeight < minHeight) {
						neededHeight = minHeight;
					}
				}
				return neededHeight;
			}
		}
		/// <summary>
		/// Occurs when the local link control text is clicked.
		/// </summary>
		[
		Browsable(true),
		Category("Property Changed"),
		Description("Occurs when the local link control text is clicked.")
		]
		public event EventHandler LinkClicked {
			add {
				// The delegate is changed under a lock on the control so concurrent add and remove
				// calls do not lose handlers.
				lock(this) {
					linkClicked += value;
				}
			}
			remove {
				lock(this) {
					linkClicked -= value;
				}
			}
		}

		/// <summary>
		/// Each rule keeps its last result in m_matches across calls, and only rules whose Name
		/// equals item.Name are re-evaluated. The result is therefore true only once every rule has
		/// matched some item fed in so far. A control built with the parameterless constructor has
		/// no rules and always matches.
		/// </summary>
		internal bool Matches(TaskGuideStateItem item) {
			if(m_rules == null) {
				return true;
			}
			bool overallMatch = true;
			bool anyMatch = false;
			int index = 0;
			// The loop visits every rule, so each call returns the combined state of all rules,
			// not just the rule for this item.
			foreach(TaskGuideRule rule in m_rules) {
				if(rule.Name == item.Name) {
					m_matches[index] = rule.Matches(item.Value);
				}
				if(m_matches[index] == false) {
					overallMatch = false;
				}
				if(overallMatch == false) {
					if(anyMatch) {
						break;
					}
				}
				index++;
			}
			return overallMatch;
		}

		/// <summary>
		/// Measures the natural single-line size of the text by turning on AutoSize with a Top|Left
		/// anchor. It then restores the saved AutoSize, size and anchor so the visible layout is
		/// left as it was.
		/// </summary>
		private void SetText(string text) {
			AnchorStyles oldAnchor = this.m_linkLabel.Anchor;
			bool oldAutoSize = this.m_linkLabel.AutoSize;
			int oldWidth = this.m_linkLabel.Width;
			int oldHeight = this.m_linkLabel.Height;
			this.m_linkLabel.AutoSize = true;
			this.m_linkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			this.m_linkLabel.Text = text;
			m_autoWidth = this.m_linkLabel.Width;
			m_autoHeight = this.m_linkLabel.Height;
			this.m_linkLabel.AutoSize = oldAutoSize;
			this.m_linkLabel.Width = oldWidth;
			this.m_linkLabel.Height = oldHeight;
			this.m_linkLabel.Anchor = oldAnchor;
		}

		/// <summary>
		/// Rules are separated by commas. m_rules and m_matches always get the same length and are
		/// indexed together. Every rule starts unmatched, so changing ShowWhen resets all earlier
		/// results.
		/// </summary>
		private void SetRules(string ruleString) {
			// An empty string still splits into one element, so one rule is always built.
			string[] ruleStrings = ruleString.Split(new char[] {','});
			m_rules = new TaskGuideRule[ruleStrings.Length];
			m_matches = new bool[ruleStrings.Length];
			int index = 0;
			foreach(string strRule in ruleStrings) {
				TaskGuideRule rule = new TaskGuideRule(strRule);
				m_rules[index] = rule;
				m_matches[index] = false;
				index++;
			}
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.LinkLabel.LinkClicked"/> event.
		/// </summary>
		/// <param name="e">
		/// An <see cref="T:System.EventArgs"/> that contains the event data 
		/// </param>
		protected virtual void OnLinkClicked(EventArgs e) {
			if(linkClicked != null) {
				linkClicked(this, e);
			}
		}

		/// <summary>
		/// Handles the click event from the icon that might be displayed to the left of the link text.
		/// </summary>
		/// <param name="sender">The object that raised this event.</param>
		/// <param name="e">Event arguments.</param>
		private void PictureBox_Click(object sender, System.EventArgs e) {
			// Clicking the icon raises the same event as clicking the text, with empty event
			// arguments.
			OnLinkClicked(new System.EventArgs());
		}

		/// <summary>
		/// Handles the click event from the link entry.
		/// </summary>
		/// <param name="sender">The object that raised this event.</param>
		/// <param name="e">Event arguments.</param>
		private void LinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			OnLinkClicked(new System.EventArgs());
		}
	}


	/// <summary>
	/// Base class for things that work on separate threads, intended for use with WorkerThreadPopupForm.
	/// </summary>
	public abstract class ThreadWorker {
		#region Public methods

		/// <summary>
		/// Performs the work of the worker thread.
		/// </summary>
		public abstract void PerformWork();

		#endregion Public methods

		#region Accessors

		/// <summary>
		/// Gets the thread the object is performing its work on, <b>null</b> if not yet started or finished.
		/// </summary>
		public virtual System.Threading.Thread WorkerThread {
			get { return m_workerThread; }
		}

		/// <summary>
		/// Gets the exception thrown by the worker thread.
		/// </summary>
		public virtual Exception Exception {
			get { return m_exception; }
		}

		/// <summary>
		/// Gets whether or not the object has completed its work.
		/// </summary>
		public virtual bool IsComplete {
			get { return m_isComplete; }
		}

		/// <summary>
		/// Gets or sets whether or not the operation has been cancelled.
		/// </summary>
		public virtual bool Cancelled {
			set { m_cancelled = value; }
			get { return m_cancelled; }
		}

		/// <summary>
		/// Gets whether or not the worker thread has been aborted
		/// </summary>
		public virtual bool Aborted {
			get { return m_aborted; }
		}

		#endregion Accessors

		#region Public non-accessor methods

		/// <summary>
		/// Cancels the process
		/// </summary>
		public virtual void Cancel() {
			// The early return skips work when already cancelled or not running. The thread is
			// checked again under the lock because ThreadProc clears it under the same lock when
			// it finishes.
			if (m_cancelled || m_workerThread == null) return;
			m_cancelled = true;
			System.Threading.Thread thread;
			lock(this)
			{
				thread = m_workerThread;
			}
			// Abort raises ThreadAbortException inside PerformWork, which ThreadProc records
			// as Aborted; IsComplete then stays false.
			if (thread != null) thread.Abort();
		}

		/// <summary>
		/// Not intended to be called by users, is called by the WorkerThreadPopupForm to start the working thread.
		/// </summary>
		public virtual void ThreadProc() {
			lock(this)
			{
				// The thread is stored under the lock so Cancel sees either the running thread or
				// null.
				m_workerThread = System.Threading.Thread.CurrentThread;
			}
			try {
				try{
					// Exactly one outcome is recorded per run: IsComplete, Exception or Aborted.
					// Other exceptions are stored, not rethrown, so callers must check Exception.
					m_isComplete = false;
					PerformWork();
					m_isComplete = true;
				}catch(System.Threading.ThreadAbortException) {	// Don't care
					// The runtime raises an abort exception again after this block ends, but the
					// finally block still clears the thread.
					m_aborted = true;
				}catch(Exception e) {
					m_exception = e;
				}
			}finally {
				// Clearing the thread under the lock means a later Cancel finds null and does not
				// abort a thread that has moved on.
				lock(this)
				{
					m_workerThread = null;
				}
			}
		}

		#endregion Public non-accessor methods

		#region Protected members

		/// <summary>
		///		An exception thrown in the thread, if any.
		/// </summary>
		protected System.Exception m_exception;
		/// <summary>Whether or not the object has completed its work.</summary>
		protected bool m_isComplete = false;
		/// <summary>Whether the operation has been cancelled.</summary>
		protected bool m_cancelled = false;
		/// <summary>Whether the operation has been aborted.</summary>
		protected bool m_aborted = false;

		/// <summary>
		///		The worker thread this shell is being executed on, if any.
		/// </summary>
		protected System.Threading.Thread m_workerThread;

		/// <summary>
		/// Constructor
		/// </summary>
		protected ThreadWorker() {
		}

		#endregion Protected members
	}

}
