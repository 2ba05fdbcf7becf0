using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources ;
using System.Diagnostics ;

using EnvDTE ;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
	/// <summary>
	/// This class implements a generic wizard dialog to be used by
	/// wizards that you author to appear in Visual Studio.NET.
	/// It is designed to act as a base class for wizards that you author.
	/// It also has a provision to be used directly.
	/// When using directly, you need to add some pages to the Pages property and
	/// set the StartingPageIndex property. Refer to the sample for more details.
	/// </summary>
	public class Wizard : System.Windows.Forms.Form, IDTWizard
	{
		/// <summary>
		/// This boolean controls whether the wizard will append information about
		/// the current step to its caption.
		/// </summary>
		private bool							m_appendStepStatus = true ;
		/// <summary>
		/// This boolean controls whether the wizard will attempt to automatically
		/// re-size each page to fit within the wizard's client area.
		/// </summary>
		private bool							m_autoSizePages = true ;
		/// <summary>
		/// This button re-displays the previous page.
		/// </summary>
		private System.Windows.Forms.Button		m_backButton;
		/// <summary>
		/// This button validates the entries on the current page and moves to the next one.
		/// </summary>
		private System.Windows.Forms.Button		m_nextButton;
		/// <summary>
		/// This button cancels the wizard, possibly discarding all configuration information entered.
		/// </summary>
		private System.Windows.Forms.Button		m_cancelButton;
		/// <summary>
		/// This button completes the wizard and dismisses its user interface.
		/// Note that this button has some special behvaiors such as the DialogResult
		/// being set and the AcceptButton being assigned to it.
		/// </summary>
		private System.Windows.Forms.Button		m_finishButton;
		/// <summary>
		/// This group box is used just to separate the two sets of buttons, each positioned to appropriated sides of the wizard.
		/// This box is styled to appear as a horizontal line across the wizard, and serves no functional or behavioral purposes.
		/// </summary>
		private System.Windows.Forms.GroupBox	m_separatorGroupBox;
		/// <summary>
		/// Holds the "StepStatus" format string, kept apart from the designer resources.
		/// </summary>
		private ResourceManager					m_rm ;
		/// <summary>
		/// Caller's EnvDTE.DTE object instance.
		/// </summary>
		private DTE								m_dte ;
		/// <summary>
		/// Owner window of the calling process.
		/// </summary>
		private int								m_ownerWindow ;
		/// <summary>
		/// Caller's contextParams
		/// </summary>
		private object[]						m_contextParams ;
		/// <summary>
		/// Caller's customParam
		/// </summary>
		private object[]						m_customParams ;
		/// <summary>
		/// Caller's wizardResult
		/// </summary>
		private EnvDTE.wizardResult				m_wizardResult ;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// This wizard advances through different wizard pages during execution.
		/// This instance tracks which page we're currently on.
		/// </summary>
		private int								m_currentPageIndex = 0 ;
		/// <summary>
		/// This instance member holds the currently active collection of wizard pages
		/// that are used by this form.
		/// </summary>
		private WizardPageCollection			m_pages ;
		/// <summary>
		/// This instance holds the Hashtable that is used to track the state of the wizard
		/// as it is transitioning between wizard pages.
		/// </summary>
		private Hashtable						m_sessionState;
		/// <summary>
		/// Default constructor.
		/// </summary>
		public Wizard ()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Load the metaphor resource manager
			Type type = typeof (Wizard) ;
			// The base name is the namespace plus ".Res", for example
			// "Agilent.TMFramework.InternalUtils.WinForms.Res". It must match an embedded resource
			// in this assembly, or reading "StepStatus" fails.
			string baseName = type.Namespace + ".Res";
			m_rm = new ResourceManager (baseName, type.Module.Assembly);

			// Create default collection of wizard pages
			m_pages = new WizardPageCollection (this);

			// Build the initial session state
			m_sessionState = new Hashtable();

			// SetSheet up some defaults
			MinimumSize = new Size (500,387);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer.
			if( disposing )
			{
				// components may be null, so it is disposed only if it was created.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Wizard));
			this.m_backButton = new System.Windows.Forms.Button();
			this.m_nextButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_separatorGroupBox = new System.Windows.Forms.GroupBox();
			this.m_finishButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// BackButton
			// 
			this.m_backButton.AccessibleDescription = ((string)(resources.GetObject("m_backButton.AccessibleDescription")));
			this.m_backButton.AccessibleName = ((string)(resources.GetObject("m_backButton.AccessibleName")));
			this.m_backButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_backButton.Anchor")));
			this.m_backButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_backButton.BackgroundImage")));
			this.m_backButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_backButton.Dock")));
			this.m_backButton.Enabled = ((bool)(resources.GetObject("m_backButton.Enabled")));
			this.m_backButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_backButton.FlatStyle")));
			this.m_backButton.Font = ((System.Drawing.Font)(resources.GetObject("m_backButton.Font")));
			this.m_backButton.Image = ((System.Drawing.Image)(resources.GetObject("m_backButton.Image")));
			this.m_backButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_backButton.ImageAlign")));
			this.m_backButton.ImageIndex = ((int)(resources.GetObject("m_backButton.ImageIndex")));
			this.m_backButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_backButton.ImeMode")));
			this.m_backButton.Location = ((System.Drawing.Point)(resources.GetObject("m_backButton.Location")));
			this.m_backButton.Name = "m_backButton";
			this.m_backButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_backButton.RightToLeft")));
			this.m_backButton.Size = ((System.Drawing.Size)(resources.GetObject("m_backButton.Size")));
			this.m_backButton.TabIndex = ((int)(resources.GetObject("m_backButton.TabIndex")));
			this.m_backButton.Text = resources.GetString("m_backButton.Text");
			this.m_backButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_backButton.TextAlign")));
			this.m_backButton.Visible = ((bool)(resources.GetObject("m_backButton.Visible")));
			this.m_backButton.Click += new System.EventHandler(this.OnBackButtonClick);
			// 
			// NextButton
			// 
			this.m_nextButton.AccessibleDescription = ((string)(resources.GetObject("m_nextButton.AccessibleDescription")));
			this.m_nextButton.AccessibleName = ((string)(resources.GetObject("m_nextButton.AccessibleName")));
			this.m_nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_nextButton.Anchor")));
			this.m_nextButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_nextButton.BackgroundImage")));
			this.m_nextButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_nextButton.Dock")));
			this.m_nextButton.Enabled = ((bool)(resources.GetObject("m_nextButton.Enabled")));
			this.m_nextButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_nextButton.FlatStyle")));
			this.m_nextButton.Font = ((System.Drawing.Font)(resources.GetObject("m_nextButton.Font")));
			this.m_nextButton.Image = ((System.Drawing.Image)(resources.GetObject("m_nextButton.Image")));
			this.m_nextButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_nextButton.ImageAlign")));
			this.m_nextButton.ImageIndex = ((int)(resources.GetObject("m_nextButton.ImageIndex")));
			this.m_nextButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_nextButton.ImeMode")));
			this.m_nextButton.Location = ((System.Drawing.Point)(resources.GetObject("m_nextButton.Location")));
			this.m_nextButton.Name = "m_nextButton";
			this.m_nextButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_nextButton.RightToLeft")));
			this.m_nextButton.Size = ((System.Drawing.Size)(resources.GetObject("m_nextButton.Size")));
			this.m_nextButton.TabIndex = ((int)(resources.GetObject("m_nextButton.TabIndex")));
			this.m_nextButton.Text = resources.GetString("m_nextButton.Text");
			this.m_nextButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_nextButton.TextAlign")));
			this.m_nextButton.Visible = ((bool)(resources.GetObject("m_nextButton.Visible")));
			this.m_nextButton.Click += new System.EventHandler(this.OnNextButtonClick);
			// 
			// CancelButton
			// 
			this.m_cancelButton.AccessibleDescription = ((string)(resources.GetObject("m_cancelButton.AccessibleDescription")));
			this.m_cancelButton.AccessibleName = ((string)(resources.GetObject("m_cancelButton.AccessibleName")));
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
			this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
			this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
			this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
			this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
			this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
			this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
			this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
			this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
			this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
			this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
			this.m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
			this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
			this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
			this.m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
			// 
			// m_separatorGroupBox
			// 
			this.m_separatorGroupBox.AccessibleDescription = ((string)(resources.GetObject("m_separatorGroupBox.AccessibleDescription")));
			this.m_separatorGroupBox.AccessibleName = ((string)(resources.GetObject("m_separatorGroupBox.AccessibleName")));
			this.m_separatorGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_separatorGroupBox.Anchor")));
			this.m_separatorGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_separatorGroupBox.BackgroundImage")));
			this.m_separatorGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_separatorGroupBox.Dock")));
			this.m_separatorGroupBox.Enabled = ((bool)(resources.GetObject("m_separatorGroupBox.Enabled")));
			this.m_separatorGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_separatorGroupBox.Font")));
			this.m_separatorGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_separatorGroupBox.ImeMode")));
			this.m_separatorGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_separatorGroupBox.Location")));
			this.m_separatorGroupBox.Name = "m_separatorGroupBox";
			this.m_separatorGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_separatorGroupBox.RightToLeft")));
			this.m_separatorGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_separatorGroupBox.Size")));
			this.m_separatorGroupBox.TabIndex = ((int)(resources.GetObject("m_separatorGroupBox.TabIndex")));
			this.m_separatorGroupBox.TabStop = false;
			this.m_separatorGroupBox.Text = resources.GetString("m_separatorGroupBox.Text");
			this.m_separatorGroupBox.Visible = ((bool)(resources.GetObject("m_separatorGroupBox.Visible")));
			// 
			// FinishButton
			// 
			this.m_finishButton.AccessibleDescription = ((string)(resources.GetObject("m_finishButton.AccessibleDescription")));
			this.m_finishButton.AccessibleName = ((string)(resources.GetObject("m_finishButton.AccessibleName")));
			this.m_finishButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_finishButton.Anchor")));
			this.m_finishButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_finishButton.BackgroundImage")));
			this.m_finishButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_finishButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_finishButton.Dock")));
			this.m_finishButton.Enabled = ((bool)(resources.GetObject("m_finishButton.Enabled")));
			this.m_finishButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_finishButton.FlatStyle")));
			this.m_finishButton.Font = ((System.Drawing.Font)(resources.GetObject("m_finishButton.Font")));
			this.m_finishButton.Image = ((System.Drawing.Image)(resources.GetObject("m_finishButton.Image")));
			this.m_finishButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_finishButton.ImageAlign")));
			this.m_finishButton.ImageIndex = ((int)(resources.GetObject("m_finishButton.ImageIndex")));
			this.m_finishButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_finishButton.ImeMode")));
			this.m_finishButton.Location = ((System.Drawing.Point)(resources.GetObject("m_finishButton.Location")));
			this.m_finishButton.Name = "m_finishButton";
			this.m_finishButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_finishButton.RightToLeft")));
			this.m_finishButton.Size = ((System.Drawing.Size)(resources.GetObject("m_finishButton.Size")));
			this.m_finishButton.TabIndex = ((int)(resources.GetObject("m_finishButton.TabIndex")));
			this.m_finishButton.Text = resources.GetString("m_finishButton.Text");
			this.m_finishButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_finishButton.TextAlign")));
			this.m_finishButton.Visible = ((bool)(resources.GetObject("m_finishButton.Visible")));
			this.m_finishButton.Click += new System.EventHandler(this.OnFinishButtonClick);
			// 
			// Wizard
			// 
			this.AcceptButton = this.m_nextButton;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_finishButton,
																		  this.m_separatorGroupBox,
																		  this.m_cancelButton,
																		  this.m_nextButton,
																		  this.m_backButton});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "Wizard";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
		#endregion

		#region Public accessible properties
		/// <summary>
		/// Page collection used by this wizard.
		/// </summary>
		[Browsable(false)]
		public virtual WizardPageCollection		Pages
		{
			get	{ return m_pages ; }
			// Assigning null installs an empty collection, so Pages never returns null.
			set { m_pages = (value == null ? new WizardPageCollection (this) : value) ; }
		}

		/// <summary>
		/// Holds the state that is shared between wizard pages
		/// while the wizard transitions from page to page.
		/// </summary>
		[Browsable(false)]
		public virtual Hashtable				SessionState
		{
			get { return m_sessionState; }
		}

		/// <summary>
		/// The page at CurrentPageIndex, or null when Pages is empty.
		/// </summary>
		[Browsable(false)]
		public WizardPage						CurrentPage
		{
			get
			{
				// With no pages there is no current page, so null is returned instead of indexing.
				if (m_pages.Count == 0)
					return null;
				return m_pages[m_currentPageIndex];
			}
		}
		/// <summary>
		/// This wizard advances through different wizard pages during execution.
		/// This instance tracks which page we're currently on.
		/// </summary>
		[Browsable(false)]
		public int								CurrentPageIndex
		{
			get { return m_currentPageIndex ;}
		}
		/// <summary>
		/// Wizard advances through different wizard pages.  This property controls which
		/// wizard pages the wizard will first display when it is launched.
		/// </summary>
		[Browsable(false)]
		public virtual int						StartingPageIndex
		{
			// Always 0 here. Derived wizards override this to start elsewhere, and OnLoad reads it
			// on every load.
			get { return 0 ; }
		}

		/// <summary>
		/// Gets or sets a boolean indicating whether the WizardBase class should
		/// automatically resize each page to fit the size of the wizard window.
		/// </summary>
		[Category ("Wizard")]
		[Description ("Gets or sets a boolean indicating whether the WizardBase class should " +
					  "automatically resize each page to fit the size of the wizard window.")]
		public bool AutoSizePages
		{
			get { return m_autoSizePages ;}
			set { m_autoSizePages = value ;}
		}
		/// <summary>
		/// Gets or sets a boolean indicating whether the text ' - Step n of m'
		/// is appended to the wizard's title bar text.
		/// </summary>
		[Category ("Wizard")]
		[Description ("Gets or sets a boolean indicating whether the text ' - Step n of m' is appended" +
					  "to the wizard's title bar text.")]
		public bool AppendStepStatus
		{
			get { return m_appendStepStatus ;}
			set { m_appendStepStatus = value ;}
		}

		/// <summary>
		/// Provides access to the user interface element providing a back button on the wizard user interface.
		/// </summary>
		[Browsable(false)]
		public virtual Button					BackButton
		{
			get { return m_backButton ;}
		}
		/// <summary>
		/// Provides access to the user interface element providing a next button on the wizard user interface.
		/// </summary>
		[Browsable(false)]
		public virtual Button					NextButton
		{
			get { return m_nextButton ;}
		}

		/// <summary>
		/// Provides access to the user interface element providing a finish button on the wizard user interface.
		/// </summary>
		[Browsable(false)]
		public virtual Button					FinishButton
		{
			get { return m_finishButton ;}
		}

		/// <summary>
		/// Provides access to the user interface element providing a cancel button on the wizard user interface.
		/// </summary>
		[Browsable(false)]
		public virtual Button					WizardCancelButton
		{
			get { return m_cancelButton ;}
		}
		#endregion

		#region Private methods used to support the operation of this wizard form
		/// <summary>
		/// This method appends status information about the current step to the wizard's caption.
		/// </summary>
		protected virtual void AppendStepStatusToTitle (string stepStatus)
		{
			string title = Text ;
			// The first two characters of stepStatus mark where an earlier step status starts, so
			// stepStatus must hold at least two characters or Substring throws. The earlier status
			// is cut off only if the title also ends with the same last character. For example,
			// the title "Setup - Step 1 of 3" and the status " - Step 2 of 3" give the fragment "
			// -" at index 5, and the result is "Setup - Step 2 of 3".
			string foundFragment = stepStatus.Substring (0, 2) ;
			// Find the fragment
			int i = title.LastIndexOf (foundFragment) ;
			// Check the last characters too
			if (i != -1 && title[title.Length-1] == stepStatus[stepStatus.Length-1])
			{
				// Erase it
				title = title.Substring (0, i) ;
			}
            this.Text = title + stepStatus;

		}
		#endregion

		#region Internal wizard loader and navigation control methods
		/// <summary>
		/// See <see cref="System.Windows.Forms.Form.OnLoad"/> for more information.
		/// </summary>
		protected override void OnLoad (EventArgs e)
		{
			base.OnLoad (e) ;
			// Don't do anything if the control is currently being edited
			if (Site != null && Site.DesignMode)
				return ;

            // Reset the page index so that each time we show a wizard it begins at the beginning
            m_currentPageIndex = StartingPageIndex;

			// Determine starting page as defined by derived classes
            WizardPage currentPage = m_pages[m_currentPageIndex];
            // null is passed because no page came before the first one. This runs before the page
            // is added to the form.
            currentPage.OnEnteringPageForward(null);

			SuspendLayout() ;
			// Every page must be a UserControl, or this cast throws InvalidCastException.
			UserControl content = (UserControl) currentPage ;
			content.Location = new Point (0,0) ;
			if (m_autoSizePages)
			{
				// The height stops at the separator's top so the page fills the area above the
				// line and the buttons. The anchors keep that fit when the form is resized.
				content.Size = new Size (ClientSize.Width, m_separatorGroupBox.Top) ;
				content.Anchor = AnchorStyles.Left|AnchorStyles.Right|AnchorStyles.Top|AnchorStyles.Bottom ;
			}
			Controls.Add (content) ;
			ResumeLayout (true) ;
            // Disable the Back button, WE'RE ON THE FIRST PAGE
			m_backButton.Enabled = false ;

            // Enable Next button, enforcing 'Next button initially enabled' property
            if (!currentPage.NextButtonInitiallyEnabled) 
            {
                m_nextButton.Enabled = false;
                m_finishButton.Enabled = false;
            }
            else if (m_currentPageIndex < m_pages.Count - 1) // let the user click Next to get to the rest of the wizard pages
            {
                m_nextButton.Enabled = true;
                m_finishButton.Enabled = false;
            }
            else
            {
                m_nextButton.Enabled = false;
                m_finishButton.Enabled = true;
            }
			content.Focus() ;

			// OK if we're appending status information
			if (m_appendStepStatus)
			{
				string stepStatus = m_rm.GetString ("StepStatus") ;
				// Placeholder {0} is the 1-based step and {1} is the page count, so index 0 of 3
				// pages reads as step 1 of 3.
				string formattedStepStatus = String.Format (stepStatus, m_currentPageIndex+1, m_pages.Count) ;
				// Append it
				AppendStepStatusToTitle (formattedStepStatus) ;
			}
		}

		/// <summary>
		/// Moves to the previous page, or to whatever page the current page chooses.
		/// </summary>
		protected virtual void OnBackButtonClick (object sender, EventArgs e)
		{
			WizardPage currentPage = m_pages[m_currentPageIndex] ;
			// Math.Max clamps the index at 0, so on the first page the destination is the current
			// page, and the click does nothing unless the page's handler picks another
			// destination.
			WizardPage destinationPage = m_pages[System.Math.Max (m_currentPageIndex - 1, 0)] ;
			bool cancelEventProcessing = false ; // can client cancel this operation?
            // The page may replace destinationPage or set the cancel flag. Both are passed by ref
            // and read only after this call returns.
            currentPage.OnLeavingPageBackward(ref destinationPage, ref cancelEventProcessing);

            // Did the page cancel the action of moving to a new page?
            if (cancelEventProcessing == true) 
                return;

            if (destinationPage == currentPage)
                return;

			// Re-enable the next button as needed
			m_nextButton.Enabled = true ;
			// Finish may have been the accept button on the last page, so Enter is pointed back at
			// Next here.
			AcceptButton = m_nextButton ;
			// Disable the finish button for sure
			m_finishButton.Enabled = false ;
            // Enforce 'Next button initially enabled' property
            if (!destinationPage.NextButtonInitiallyEnabled) 
                m_nextButton.Enabled = false;

			// Switch to the new page
			m_currentPageIndex = m_pages.IndexOf (destinationPage) ;

			// Disable the back button if we're on the first page
			if (m_currentPageIndex == 0)
			{
				m_backButton.Enabled = false ;
			}

			// We want to allow the derived classes to do processing here
			// for example they may need to setup the content page based
			// on earlier contributions
			SuspendLayout() ;
			UserControl newPage = (UserControl) destinationPage ;
			newPage.Location = new Point (0,0) ;
			if (m_autoSizePages)
			{
				newPage.Size = new Size (ClientSize.Width, m_separatorGroupBox.Top) ;
				newPage.Anchor = AnchorStyles.Left|AnchorStyles.Right|AnchorStyles.Top|AnchorStyles.Bottom ;
			}
			UserControl oldPage = (UserControl) currentPage ;
			Controls.Remove (oldPage) ;
			Controls.Add (newPage) ;
            // The page is told it is being entered after it joins Controls but before layout
            // resumes, so any changes it makes are laid out in one pass.
            destinationPage.OnEnteringPageBackward(currentPage);
			ResumeLayout (true) ;
			newPage.Focus() ;

			// OK if we're appending status information
			if (m_appendStepStatus)
			{
				string stepStatus = m_rm.GetString ("StepStatus") ;
				string formattedStepStatus = String.Format (stepStatus, m_currentPageIndex+1, m_pages.Count) ;
				// Append it
				AppendStepStatusToTitle (formattedStepStatus) ;
			}
		}

		/// <summary>
		/// Moves to the next page, or to whatever page the current page chooses. It updates the
		/// buttons, swaps the controls and refreshes the title.
		/// </summary>
		protected virtual void OnNextButtonClick (object sender, EventArgs e)
		{
			WizardPage currentPage = m_pages[m_currentPageIndex] ;
			// This assumes a later page exists. Next is disabled when the last page is reached, so
			// this is normally not reached from there.
			WizardPage destinationPage = m_pages[(m_currentPageIndex)+1] ;
			bool cancelEventProcessing = false ; // can client cancel this operation?
			currentPage.OnLeavingPageForward (ref destinationPage, ref cancelEventProcessing) ;

			// Did the page cancel the action of moving to a new page?
			if (cancelEventProcessing == true)
				return ;

			if (destinationPage == currentPage)
				return ;

			// Switch to the new page
			m_currentPageIndex = m_pages.IndexOf (destinationPage) ;

			// Back button can be clicked
			m_backButton.Enabled = true ;
			// We could be on the last page
			if (m_currentPageIndex == (m_pages.Count-1))
			{
				m_finishButton.Enabled = true ;
				m_nextButton.Enabled = false ;
				AcceptButton = m_finishButton ;
			}
            // Enforce 'Next button initially enabled' property
            if (!destinationPage.NextButtonInitiallyEnabled) 
            {
                m_finishButton.Enabled = false;
                m_nextButton.Enabled = false;
            }

			// We want to allow the derived classes to do processing here
			// for example they may need to setup the content page based
			// on earlier contributions
			SuspendLayout() ;
			UserControl newPage = (UserControl) destinationPage ;
			newPage.Location = new Point (0,0) ;
			if (m_autoSizePages)
			{
				newPage.Size = new Size (ClientSize.Width, m_separatorGroupBox.Top) ;
				newPage.Anchor = AnchorStyles.Left|AnchorStyles.Right|AnchorStyles.Top|AnchorStyles.Bottom ;
			}
			UserControl oldPage = (UserControl) currentPage ;
			Controls.Remove (oldPage) ;
			Controls.Add (newPage) ;
            // The page is told it is being entered after it joins Controls but before layout
            // resumes. currentPage is passed so the page can tell where it came from.
            destinationPage.OnEnteringPageForward(currentPage);
			ResumeLayout (true) ;
			newPage.Focus() ;

			// OK if we're appending status information
			if (m_appendStepStatus)
			{
				string stepStatus = m_rm.GetString ("StepStatus") ;
				string formattedStepStatus = String.Format (stepStatus, m_currentPageIndex+1, m_pages.Count) ;
				// Append it
				AppendStepStatusToTitle (formattedStepStatus) ;
			}
		}

		/// <summary>
		/// The form is hidden first, and it closes with OK only if the last page does not cancel;
		/// if it cancels, the form is shown again.
		/// </summary>
		protected virtual void OnFinishButtonClick (object sender, EventArgs e)
		{
			WizardPage currentPage = m_pages[m_currentPageIndex] ;
			// No destination page when leaving the last page
			WizardPage destinationPage = null ;
			// Hide the wizard now so we don't see screen flashes
			Hide() ;
			// Ask the page if it wants to do anything now
			bool canceled = false ; // can client cancel this operation?
			// A null destination tells the page there is no next page. Setting canceled stops the
			// dialog from closing.
			currentPage.OnLeavingPageForward (ref destinationPage, ref canceled) ;

			// Wizard can be cancelled at this point
			if (canceled == true)
			{
				Show() ;
				return ;
			}

			// Confirm event processing
			DialogResult = DialogResult.OK ;
			Close() ;
		}
		#endregion

		#region IDTWizard implementation

		//************************* IDTWizard Implementation ***************************************/

		/// <summary>
		/// This method is now public to allow it to be called from app domains other than
		/// the current one.
		/// Access this method through reflection using the name "Execute"
		/// </summary>
        [CLSCompliant(false)]
		public virtual void Execute (
			object		application,
			int			hwndOwner,
			ref object[]	contextParams,
			ref object[]	customParams,
			ref EnvDTE.wizardResult retval)
		{
			// application must be a DTE, or this cast throws InvalidCastException.
			m_dte			= (DTE) application ;
			m_ownerWindow	= hwndOwner ;
			m_contextParams = contextParams ;
			m_customParams	= customParams ;
			// The incoming retval is kept here before it is overwritten below.
			m_wizardResult	= retval ;
			// Begin by setting retval to 0
			retval = EnvDTE.wizardResult.wizardResultFailure ;

			// result starts as Cancel, so if ShowDialog throws, the error report is shown and the
			// IDE still receives wizardResultCancel. retval stays wizardResultFailure only for
			// results other than OK or Cancel.
			DialogResult result = DialogResult.Cancel ;
			try
			{
				// A zero handle means no owner, so the dialog is shown without one.
				if (hwndOwner != 0)
				{
					Win32WindowImpl win = new Win32WindowImpl(hwndOwner);
					result = ShowDialog (win) ;
				}
				else
				{
					result = ShowDialog () ;
				}
			}
            // DevStudio integration - the behavior of this is not ideal.
            catch (System.Exception e) 
            {
                ErrorReporter er = new ErrorReporter("Toolkit:error.reports@mail.example", this.Text, e);
                ErrorReporterForm erf = new ErrorReporterForm(er);
                erf.ShowDialog();
            }

			switch (result)
			{
                // DevStudio is silly for cancelled, it pops up another Wizard :-)
				case DialogResult.Cancel:
					retval = EnvDTE.wizardResult.wizardResultCancel ;
					break ;
				case DialogResult.OK:
					retval = EnvDTE.wizardResult.wizardResultSuccess ;
					break ;
				default:
					break ;
			}
		}
		/// <summary>
		/// The interface declares the owner handle as IntPtr; callers that use the int form
		/// (such as Execute(null, 0, ...)) reach the same method.
		/// </summary>
		void IDTWizard.Execute (object application, IntPtr hwndOwner, ref object[] contextParams,
			ref object[] customParams, ref EnvDTE.wizardResult retval)
		{
			Execute (application, hwndOwner.ToInt32 (), ref contextParams, ref customParams, ref retval) ;
		}
        [CLSCompliant(false)]
		public EnvDTE.DTE DTE
		{
			get { return m_dte ;}
		}
		public object[] ContextParams
		{
			get { return m_contextParams ;}
		}
		public object[] CustomParams
		{
			get { return m_customParams ;}
		}
        [CLSCompliant(false)]
		public EnvDTE.wizardResult WizardResult
		{
			get { return m_wizardResult ;}
			set { m_wizardResult = value; }
		}
		#endregion

        /// <summary>
        /// This simple win32 window implementation class is used to 
        /// provide the proper constructor when creating the user interface
        /// for the DotNet wizard
        /// </summary>
        private class Win32WindowImpl : IWin32Window
        {
            // The handle must not be zero.  It must be a proper window handle
            // otherwise there will be problems with dialog sequencing
            IntPtr m_windowHandle;

            public Win32WindowImpl(int handle)
            {
                m_windowHandle = new IntPtr(handle);
            }

            #region IWin32Window interface implementation
            /// <summary>
            /// The owner handle passed to ShowDialog.
            /// </summary>
            public IntPtr Handle 
            {
                get 
                {
                    return m_windowHandle;
                }
            }
            #endregion
        }
	}
}
