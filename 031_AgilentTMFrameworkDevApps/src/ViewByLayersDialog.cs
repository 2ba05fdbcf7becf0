/*
 * Presents a modal checklist where the user picks which view layers to show, and hands the choices
 * back through ViewEnabledFlags. The full constructor copies the caller's layer names and flags,
 * then replaces the designer's list items with one checkbox per view layer. Check states are
 * reread into m_viewEnabledFlags when OK is pressed, when the selection changes, and when the
 * property is read. Both the OK handler and the selection handler refuse to accept a state with
 * zero layers checked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Agilent.TMFramework.DevApps
{
	/// <summary>
	/// Summary description for ViewByLayersDialog.
	/// </summary>
	public class ViewByLayersDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_viewByLayersLabel;
		private System.Windows.Forms.CheckedListBox m_viewByLayersCheckedListBox;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private IOMonitor m_mainForm;
		private ResourceManager m_rm;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// m_viewEnabledFlags is indexed in step with the list box items, so its slot i always
		/// describes checkbox i.
		/// </summary>
		private string[] m_viewLayerNames;
		private bool[] m_viewEnabledFlags;
		private string[] m_traceLayerNames;
		private bool[] m_traceEnabledFlags;
		private string[] m_viewSubLayerNames;

		public ViewByLayersDialog()
		{
			InitializeComponent();
			// Sized from the designer's item list, which holds five entries, since this path never
			// rebuilds the list.
			m_viewEnabledFlags = new bool[m_viewByLayersCheckedListBox.Items.Count];
			m_rm = new ResourceManager("Agilent.TMFramework.DevApps.TextStrings", typeof(ViewByLayersDialog).Assembly);
		}

		public ViewByLayersDialog(IOMonitor parent) : this()
		{
			m_mainForm = parent;
		}
		public ViewByLayersDialog(string[] viewLayerNames, bool[] viewEnabledFlags, string[] traceLayerNames,
			bool[] traceEnabledFlags, IOMonitor mainform, ResourceManager rm)
		{
			InitializeComponent();

			m_mainForm = mainform;
			m_rm = rm;
			// Each array is copied, so later edits to the caller's arrays do not change the
			// dialog's state.
			m_viewLayerNames = new string[viewLayerNames.Length];
			viewLayerNames.CopyTo(m_viewLayerNames, 0);
			m_viewEnabledFlags = new bool[viewEnabledFlags.Length];
			viewEnabledFlags.CopyTo(m_viewEnabledFlags, 0);
			m_traceLayerNames = new string[traceLayerNames.Length];
			traceLayerNames.CopyTo(m_traceLayerNames, 0);
			m_traceEnabledFlags = new bool[traceEnabledFlags.Length];
			traceEnabledFlags.CopyTo(m_traceEnabledFlags, 0);
			// Sized to the full view count, but only the leading slots get filled, one per enabled
			// layer; the remaining slots stay null.
			m_viewSubLayerNames = new string[viewLayerNames.Length];
			InitializedCheckedListbox(viewLayerNames, viewEnabledFlags, traceLayerNames, traceEnabledFlags);
		}
		/// <summary>
		/// Clean up any resources being used.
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


		private void InitializeComponent()
		{
		
			ResourceManager resources = new System.Resources.ResourceManager(typeof(ViewByLayersDialog));
			this.m_viewByLayersCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_viewByLayersLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_viewByLayersCheckedListBox
			// 
			this.m_viewByLayersCheckedListBox.AccessibleDescription = ((string)(resources.GetObject("m_viewByLayersCheckedListBox.AccessibleDescription")));
			this.m_viewByLayersCheckedListBox.AccessibleName = ((string)(resources.GetObject("m_viewByLayersCheckedListBox.AccessibleName")));
			this.m_viewByLayersCheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_viewByLayersCheckedListBox.Anchor")));
			this.m_viewByLayersCheckedListBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_viewByLayersCheckedListBox.BackgroundImage")));
			this.m_viewByLayersCheckedListBox.CheckOnClick = true;
			this.m_viewByLayersCheckedListBox.ColumnWidth = ((int)(resources.GetObject("m_viewByLayersCheckedListBox.ColumnWidth")));
			this.m_viewByLayersCheckedListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_viewByLayersCheckedListBox.Dock")));
			this.m_viewByLayersCheckedListBox.Enabled = ((bool)(resources.GetObject("m_viewByLayersCheckedListBox.Enabled")));
			this.m_viewByLayersCheckedListBox.Font = ((System.Drawing.Font)(resources.GetObject("m_viewByLayersCheckedListBox.Font")));
			this.m_viewByLayersCheckedListBox.HorizontalExtent = ((int)(resources.GetObject("m_viewByLayersCheckedListBox.HorizontalExtent")));
			this.m_viewByLayersCheckedListBox.HorizontalScrollbar = ((bool)(resources.GetObject("m_viewByLayersCheckedListBox.HorizontalScrollbar")));
			this.m_viewByLayersCheckedListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_viewByLayersCheckedListBox.ImeMode")));
			this.m_viewByLayersCheckedListBox.IntegralHeight = ((bool)(resources.GetObject("m_viewByLayersCheckedListBox.IntegralHeight")));
			this.m_viewByLayersCheckedListBox.Items.AddRange(new object[] {
																			  resources.GetString("m_viewByLayersCheckedListBox.Items.Items"),
																			  resources.GetString("m_viewByLayersCheckedListBox.Items.Items1"),
																			  resources.GetString("m_viewByLayersCheckedListBox.Items.Items2"),
																			  resources.GetString("m_viewByLayersCheckedListBox.Items.Items3"),
																			  resources.GetString("m_viewByLayersCheckedListBox.Items.Items4")});
			this.m_viewByLayersCheckedListBox.Location = ((System.Drawing.Point)(resources.GetObject("m_viewByLayersCheckedListBox.Location")));
			this.m_viewByLayersCheckedListBox.Name = "m_viewByLayersCheckedListBox";
			this.m_viewByLayersCheckedListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_viewByLayersCheckedListBox.RightToLeft")));
			this.m_viewByLayersCheckedListBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("m_viewByLayersCheckedListBox.ScrollAlwaysVisible")));
			this.m_viewByLayersCheckedListBox.Size = ((System.Drawing.Size)(resources.GetObject("m_viewByLayersCheckedListBox.Size")));
			this.m_viewByLayersCheckedListBox.TabIndex = ((int)(resources.GetObject("m_viewByLayersCheckedListBox.TabIndex")));
			this.m_viewByLayersCheckedListBox.Visible = ((bool)(resources.GetObject("m_viewByLayersCheckedListBox.Visible")));
			this.m_viewByLayersCheckedListBox.SelectedIndexChanged += new System.EventHandler(this.ViewByLayersCheckedListBoxSelectedIndexChanged);
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = ((string)(resources.GetObject("m_okButton.AccessibleDescription")));
			this.m_okButton.AccessibleName = ((string)(resources.GetObject("m_okButton.AccessibleName")));
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
			this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
			this.m_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
			this.m_okButton.Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
			this.m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
			this.m_okButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
			this.m_okButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
			this.m_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
			this.m_okButton.ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
			this.m_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
			this.m_okButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
			this.m_okButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
			this.m_okButton.TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
			this.m_okButton.Text = resources.GetString("m_okButton.Text");
			this.m_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
			this.m_okButton.Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
			this.m_okButton.Click += new System.EventHandler(this.OkButtonClick);
			// 
			// m_cancelButton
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
			this.m_cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
			// 
			// m_viewByLayersLabel
			// 
			this.m_viewByLayersLabel.AccessibleDescription = ((string)(resources.GetObject("m_viewByLayersLabel.AccessibleDescription")));
			this.m_viewByLayersLabel.AccessibleName = ((string)(resources.GetObject("m_viewByLayersLabel.AccessibleName")));
			this.m_viewByLayersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_viewByLayersLabel.Anchor")));
			this.m_viewByLayersLabel.AutoSize = ((bool)(resources.GetObject("m_viewByLayersLabel.AutoSize")));
			this.m_viewByLayersLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_viewByLayersLabel.Dock")));
			this.m_viewByLayersLabel.Enabled = ((bool)(resources.GetObject("m_viewByLayersLabel.Enabled")));
			this.m_viewByLayersLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_viewByLayersLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_viewByLayersLabel.Font")));
			this.m_viewByLayersLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_viewByLayersLabel.Image")));
			this.m_viewByLayersLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_viewByLayersLabel.ImageAlign")));
			this.m_viewByLayersLabel.ImageIndex = ((int)(resources.GetObject("m_viewByLayersLabel.ImageIndex")));
			this.m_viewByLayersLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_viewByLayersLabel.ImeMode")));
			this.m_viewByLayersLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_viewByLayersLabel.Location")));
			this.m_viewByLayersLabel.Name = "m_viewByLayersLabel";
			this.m_viewByLayersLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_viewByLayersLabel.RightToLeft")));
			this.m_viewByLayersLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_viewByLayersLabel.Size")));
			this.m_viewByLayersLabel.TabIndex = ((int)(resources.GetObject("m_viewByLayersLabel.TabIndex")));
			this.m_viewByLayersLabel.Text = resources.GetString("m_viewByLayersLabel.Text");
			this.m_viewByLayersLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_viewByLayersLabel.TextAlign")));
			this.m_viewByLayersLabel.Visible = ((bool)(resources.GetObject("m_viewByLayersLabel.Visible")));
			// 
			// ViewByLayersDialog
			// 
			this.AcceptButton = this.m_okButton;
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
																		  this.m_cancelButton,
																		  this.m_okButton,
																		  this.m_viewByLayersCheckedListBox,
																		  this.m_viewByLayersLabel});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ViewByLayersDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ViewByLayersDialogHelpRequested);
			this.ResumeLayout(false);

		}

		private void OkButtonClick(object sender, System.EventArgs e)
		{
			// Refreshes the flags from the checkboxes and counts them, so OK is refused while
			// nothing is checked.
			if(GetViewLayerFlags() == 0)
			{
				System.Windows.Forms.MessageBox.Show(m_rm.GetString("ViewByDlg_MustSelectOneLayer"));
				return;
			}
			ShowSelectedViews();
			// Setting DialogResult on a modally shown form closes it and returns OK to the caller.
			this.DialogResult = DialogResult.OK;
		}

		private void CancelButtonClick(object sender, System.EventArgs e)
		{
		}

		private void ViewByLayersDialogHelpRequested(object sender, System.Windows.Forms.HelpEventArgs e)
		{
		}

		private void ViewByLayersCheckedListBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(GetViewLayerFlags() == 0)
			{
				System.Windows.Forms.MessageBox.Show(m_rm.GetString("ViewByDlg_MustSelectOneLayer"), m_rm.GetString("ViewByLayersDialog"));
				// Re-checks the currently selected item so that at least one layer stays checked.
				m_viewByLayersCheckedListBox.SetItemChecked(m_viewByLayersCheckedListBox.SelectedIndex, true);
			}
		}

		private void ApplyButtonClick(object sender, System.EventArgs e)
		{
			ShowSelectedViews();
		}

		private void ShowSelectedViews()
		{
		}

		private void InitializedCheckedListbox(string[] viewLayerNames, bool[] viewEnabledFlags, string[] traceLayerNames,
			bool[] traceEnabledFlags)
		{
			bool itemChecked = false;
			int viewDisplaySubLayerIndex = 0;
			// A fixed table of four display labels, indexed by layer position, so each view layer
			// index must be below four.
			string[] outPutDisplayNames = new string[]{"VISA-COM","Agilent VISA", "SICL",
														  "SICL Detail"};

			this.m_viewByLayersCheckedListBox.Items.Clear();
			for (int i = 0; i < viewLayerNames.Length; i++)
			{
				itemChecked = viewEnabledFlags[i];
				m_viewByLayersCheckedListBox.Items.Add(outPutDisplayNames[i], itemChecked);
				if(viewEnabledFlags[i])
				{
					// Enabled layers are packed in order; for example, names [A,B,C] with flags
					// [false,true,true] give [B,C,null].
					m_viewSubLayerNames[viewDisplaySubLayerIndex++] = viewLayerNames[i];
				}
			}
		}

		private int GetViewLayerFlags()
		{
			int numOfEntriesSelected = 0;

			for (int i = 0; i < m_viewEnabledFlags.Length; i++)
			{
				// Clears every flag first, so an item that is no longer checked is reset to false.
				m_viewEnabledFlags[i] = false;
			}
			for (int i = 0; i < this.m_viewByLayersCheckedListBox.Items.Count; i++)
			{
				if(m_viewByLayersCheckedListBox.GetItemCheckState(i) == CheckState.Checked)
				{
					m_viewEnabledFlags[i] = true;
					numOfEntriesSelected++;
				}
			}
			// For example, with items 0 and 2 of four checked, the flags become
			// [true,false,true,false] and the result is 2.
			return numOfEntriesSelected;
		}

		public bool[] ViewEnabledFlags
		{
			
			get
				{
					for (int i = 0; i < this.m_viewByLayersCheckedListBox.Items.Count; i++)
					{
						m_viewEnabledFlags[i] = m_viewByLayersCheckedListBox.GetItemCheckState(i) == CheckState.Checked ? true : false;
					}
				
					// Returns the dialog's own array, not a copy, so the caller sees the values
					// refreshed on each read.
					return m_viewEnabledFlags;
				}
		}

	}
}
