using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
	/// <summary>
	/// This class contains all common functionality associated with a WizardPage.
	/// </summary>
	[ToolboxItem(false)]
	public class WizardPage : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The parent wizard.
		/// </summary>
		private Wizard m_parentWizard;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Defaults to true. This class only stores the value and never applies it to a button
		/// itself.
		/// </summary>
		private bool m_nextButtonInitiallyEnabled = true;
		
		/// <summary>
		/// Initializes a new instance of the WizardPage class.
		/// </summary>
		public WizardPage()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardPage));
			// 
			// WizardPage
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "WizardPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));

		}
		#endregion

		/// <summary>
		/// Get/Set the parent wizard stateManager.
		/// </summary>
		/// 
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Wizard ParentWizard
		{
			// Every button property below dereferences this wizard. It must be assigned before any
			// of them is read or set, or they throw NullReferenceException.
			get{ return m_parentWizard; }
			set{ m_parentWizard = value; }
		}
        
		/// <summary>
		/// Get/Set the cancel button enabled property.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CancelButtonEnabled
		{
			// The wizard's CancelButton is cast to Button, so the cast throws if it holds some
			// other button type.
			get{ return ((Button)m_parentWizard.CancelButton).Enabled; }
			set{ ((Button)m_parentWizard.CancelButton).Enabled = value; }
		}

		/// <summary>
		/// Get/Set the back button enabled property.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool BackButtonEnabled
		{
			get{ return m_parentWizard.BackButton.Enabled; }
			set{ m_parentWizard.BackButton.Enabled = value; }
		}

		/// <summary>
		/// Get/Set the next button enabled property.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool NextButtonEnabled
		{
			get{ return m_parentWizard.NextButton.Enabled; }
			set
			{
				// get the current page and the total number of pages
				int totalPages = m_parentWizard.Pages.Count;
				// On the last page this setter drives the Finish button instead of Next. With 3
				// pages, index 2 sets Finish while index 0 or 1 sets Next. With no pages, the
				// limit is -1, so Finish is always set. The getter always reads Next, so on the
				// last page it need not return the value just set.
				int currentPage = m_parentWizard.CurrentPageIndex;

				// if this is not the last page then enable or disable the next button.
				if(currentPage < totalPages-1)
					m_parentWizard.NextButton.Enabled = value;
				else
					m_parentWizard.FinishButton.Enabled = value;
			}
		}

		/// <summary>
		/// Get/Set the finish button enabled property.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool FinishButtonEnabled
		{
			get{ return m_parentWizard.FinishButton.Enabled; }
			set{ m_parentWizard.FinishButton.Enabled = value; }
		}

		/// <summary>
		/// Get/Set next button enabled property for when help is activated or when the page is initialized.
		/// </summary>
		public bool NextButtonInitiallyEnabled
		{
			get{ return m_nextButtonInitiallyEnabled; }
			set{ m_nextButtonInitiallyEnabled = value; }
		}

		/// <summary>
		/// Gets control when leaving page in the forward direction.
		/// </summary>
		/// <param name="toPage">Page that is being accessed.</param>
		/// <param name="cancelLeave">Indicates whether page will not be left.</param>
		protected internal virtual void OnLeavingPageForward(ref WizardPage toPage, ref bool cancelLeave)
		{
		}

		/// <summary>
		/// Gets control when leaving page in the backward direction.
		/// </summary>
		/// <param name="toPage">Page that is being accessed.</param>
		/// <param name="cancelLeave">Indicates whether page will not be left.</param>
		protected internal virtual void OnLeavingPageBackward(ref WizardPage toPage, ref bool cancelLeave)
		{
		}

		/// <summary>
		/// Gets control when entering a page in the forward direction.
		/// </summary>
		/// <param name="fromPage">Page that is being left.</param>
		protected internal virtual void OnEnteringPageForward(WizardPage fromPage)
		{
		}

		/// <summary>
		/// Gets control when entering a page in the backward direction.
		/// </summary>
		/// <param name="fromPage">Page that is being left.</param>
		protected internal virtual void OnEnteringPageBackward(WizardPage fromPage)
		{
		}
	}
}
