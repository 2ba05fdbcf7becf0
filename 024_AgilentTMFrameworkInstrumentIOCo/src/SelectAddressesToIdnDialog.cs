/*
 * Shows a dialog that lists addresses as check-box tree nodes and reports which ones the user
 * leaves checked. The caller passes parallel arrays of addresses and initial check states, then
 * reads SelectedAddresses, whose entries follow the same order. Select All and Unselect All set
 * every node at once. The More Info button toggles a read-only text box by growing or shrinking
 * the form, and m_moreInfoDisplayed records which state is current.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO.Configuration; // access to resource manager

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	public class SelectAddressesToIdnDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label m_addressesLabel;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_selectAllButton;
		private System.Windows.Forms.Button m_unselectAllButton;
		private System.Windows.Forms.TreeView m_addressesTreeView;
		private System.Windows.Forms.Button m_moreInfoButton;
		private System.Windows.Forms.Button m_closeButton;
		private System.Windows.Forms.TextBox m_moreInfoTextBox;

		/// <summary>
		/// Starts false to match the closed-state button text the constructor sets; only
		/// m_moreInfoButton_Click changes it.
		/// </summary>
		private bool m_moreInfoDisplayed = false;

		/// <summary>
		/// Node i is added in array order, so SelectedAddresses[i] answers for addresses[i].
		/// selected must be at least as long as addresses, or indexing throws; extra entries are
		/// ignored.
		/// </summary>
		public SelectAddressesToIdnDialog( string[] addresses, bool[] selected )
		{
			InitializeComponent();

			// default behavior is that More Info dialog should be closed
			m_moreInfoButton.Text = SR.GetString("IdnDlg_MoreInfoClosed");

			// add tree nodes for the addresses
			for (int i = 0; i < addresses.Length; i++)
			{
				System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode(addresses[i]);
				node.Checked = selected[i];
				m_addressesTreeView.Nodes.Add(node);
			}

			// OK button default; bug 7147
			m_okButton.Focus();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null) )
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectAddressesToIdnDialog));
			this.m_addressesLabel = new System.Windows.Forms.Label();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_closeButton = new System.Windows.Forms.Button();
			this.m_selectAllButton = new System.Windows.Forms.Button();
			this.m_unselectAllButton = new System.Windows.Forms.Button();
			this.m_addressesTreeView = new System.Windows.Forms.TreeView();
			this.m_moreInfoButton = new System.Windows.Forms.Button();
			this.m_moreInfoTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_addressesLabel
			// 
			this.m_addressesLabel.AccessibleDescription = ((string)(resources.GetObject("m_addressesLabel.AccessibleDescription")));
			this.m_addressesLabel.AccessibleName = ((string)(resources.GetObject("m_addressesLabel.AccessibleName")));
			this.m_addressesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_addressesLabel.Anchor")));
			this.m_addressesLabel.AutoSize = ((bool)(resources.GetObject("m_addressesLabel.AutoSize")));
			this.m_addressesLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_addressesLabel.Dock")));
			this.m_addressesLabel.Enabled = ((bool)(resources.GetObject("m_addressesLabel.Enabled")));
			this.m_addressesLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_addressesLabel.Font")));
			this.m_addressesLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_addressesLabel.Image")));
			this.m_addressesLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_addressesLabel.ImageAlign")));
			this.m_addressesLabel.ImageIndex = ((int)(resources.GetObject("m_addressesLabel.ImageIndex")));
			this.m_addressesLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_addressesLabel.ImeMode")));
			this.m_addressesLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_addressesLabel.Location")));
			this.m_addressesLabel.Name = "m_addressesLabel";
			this.m_addressesLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_addressesLabel.RightToLeft")));
			this.m_addressesLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_addressesLabel.Size")));
			this.m_addressesLabel.TabIndex = ((int)(resources.GetObject("m_addressesLabel.TabIndex")));
			this.m_addressesLabel.Text = resources.GetString("m_addressesLabel.Text");
			this.m_addressesLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_addressesLabel.TextAlign")));
			this.m_addressesLabel.Visible = ((bool)(resources.GetObject("m_addressesLabel.Visible")));
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = ((string)(resources.GetObject("m_okButton.AccessibleDescription")));
			this.m_okButton.AccessibleName = ((string)(resources.GetObject("m_okButton.AccessibleName")));
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
			this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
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
			// 
			// m_closeButton
			// 
			this.m_closeButton.AccessibleDescription = ((string)(resources.GetObject("m_closeButton.AccessibleDescription")));
			this.m_closeButton.AccessibleName = ((string)(resources.GetObject("m_closeButton.AccessibleName")));
			this.m_closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_closeButton.Anchor")));
			this.m_closeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_closeButton.BackgroundImage")));
			this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_closeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_closeButton.Dock")));
			this.m_closeButton.Enabled = ((bool)(resources.GetObject("m_closeButton.Enabled")));
			this.m_closeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_closeButton.FlatStyle")));
			this.m_closeButton.Font = ((System.Drawing.Font)(resources.GetObject("m_closeButton.Font")));
			this.m_closeButton.Image = ((System.Drawing.Image)(resources.GetObject("m_closeButton.Image")));
			this.m_closeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_closeButton.ImageAlign")));
			this.m_closeButton.ImageIndex = ((int)(resources.GetObject("m_closeButton.ImageIndex")));
			this.m_closeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_closeButton.ImeMode")));
			this.m_closeButton.Location = ((System.Drawing.Point)(resources.GetObject("m_closeButton.Location")));
			this.m_closeButton.Name = "m_closeButton";
			this.m_closeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_closeButton.RightToLeft")));
			this.m_closeButton.Size = ((System.Drawing.Size)(resources.GetObject("m_closeButton.Size")));
			this.m_closeButton.TabIndex = ((int)(resources.GetObject("m_closeButton.TabIndex")));
			this.m_closeButton.Text = resources.GetString("m_closeButton.Text");
			this.m_closeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_closeButton.TextAlign")));
			this.m_closeButton.Visible = ((bool)(resources.GetObject("m_closeButton.Visible")));
			// 
			// m_selectAllButton
			// 
			this.m_selectAllButton.AccessibleDescription = ((string)(resources.GetObject("m_selectAllButton.AccessibleDescription")));
			this.m_selectAllButton.AccessibleName = ((string)(resources.GetObject("m_selectAllButton.AccessibleName")));
			this.m_selectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_selectAllButton.Anchor")));
			this.m_selectAllButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_selectAllButton.BackgroundImage")));
			this.m_selectAllButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_selectAllButton.Dock")));
			this.m_selectAllButton.Enabled = ((bool)(resources.GetObject("m_selectAllButton.Enabled")));
			this.m_selectAllButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_selectAllButton.FlatStyle")));
			this.m_selectAllButton.Font = ((System.Drawing.Font)(resources.GetObject("m_selectAllButton.Font")));
			this.m_selectAllButton.Image = ((System.Drawing.Image)(resources.GetObject("m_selectAllButton.Image")));
			this.m_selectAllButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_selectAllButton.ImageAlign")));
			this.m_selectAllButton.ImageIndex = ((int)(resources.GetObject("m_selectAllButton.ImageIndex")));
			this.m_selectAllButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_selectAllButton.ImeMode")));
			this.m_selectAllButton.Location = ((System.Drawing.Point)(resources.GetObject("m_selectAllButton.Location")));
			this.m_selectAllButton.Name = "m_selectAllButton";
			this.m_selectAllButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_selectAllButton.RightToLeft")));
			this.m_selectAllButton.Size = ((System.Drawing.Size)(resources.GetObject("m_selectAllButton.Size")));
			this.m_selectAllButton.TabIndex = ((int)(resources.GetObject("m_selectAllButton.TabIndex")));
			this.m_selectAllButton.Text = resources.GetString("m_selectAllButton.Text");
			this.m_selectAllButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_selectAllButton.TextAlign")));
			this.m_selectAllButton.Visible = ((bool)(resources.GetObject("m_selectAllButton.Visible")));
			this.m_selectAllButton.Click += new System.EventHandler(this.m_selectAllButton_Click);
			// 
			// m_unselectAllButton
			// 
			this.m_unselectAllButton.AccessibleDescription = ((string)(resources.GetObject("m_unselectAllButton.AccessibleDescription")));
			this.m_unselectAllButton.AccessibleName = ((string)(resources.GetObject("m_unselectAllButton.AccessibleName")));
			this.m_unselectAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_unselectAllButton.Anchor")));
			this.m_unselectAllButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_unselectAllButton.BackgroundImage")));
			this.m_unselectAllButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_unselectAllButton.Dock")));
			this.m_unselectAllButton.Enabled = ((bool)(resources.GetObject("m_unselectAllButton.Enabled")));
			this.m_unselectAllButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_unselectAllButton.FlatStyle")));
			this.m_unselectAllButton.Font = ((System.Drawing.Font)(resources.GetObject("m_unselectAllButton.Font")));
			this.m_unselectAllButton.Image = ((System.Drawing.Image)(resources.GetObject("m_unselectAllButton.Image")));
			this.m_unselectAllButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_unselectAllButton.ImageAlign")));
			this.m_unselectAllButton.ImageIndex = ((int)(resources.GetObject("m_unselectAllButton.ImageIndex")));
			this.m_unselectAllButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_unselectAllButton.ImeMode")));
			this.m_unselectAllButton.Location = ((System.Drawing.Point)(resources.GetObject("m_unselectAllButton.Location")));
			this.m_unselectAllButton.Name = "m_unselectAllButton";
			this.m_unselectAllButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_unselectAllButton.RightToLeft")));
			this.m_unselectAllButton.Size = ((System.Drawing.Size)(resources.GetObject("m_unselectAllButton.Size")));
			this.m_unselectAllButton.TabIndex = ((int)(resources.GetObject("m_unselectAllButton.TabIndex")));
			this.m_unselectAllButton.Text = resources.GetString("m_unselectAllButton.Text");
			this.m_unselectAllButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_unselectAllButton.TextAlign")));
			this.m_unselectAllButton.Visible = ((bool)(resources.GetObject("m_unselectAllButton.Visible")));
			this.m_unselectAllButton.Click += new System.EventHandler(this.m_unselectAllButton_Click);
			// 
			// m_addressesTreeView
			// 
			this.m_addressesTreeView.AccessibleDescription = ((string)(resources.GetObject("m_addressesTreeView.AccessibleDescription")));
			this.m_addressesTreeView.AccessibleName = ((string)(resources.GetObject("m_addressesTreeView.AccessibleName")));
			this.m_addressesTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_addressesTreeView.Anchor")));
			this.m_addressesTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_addressesTreeView.BackgroundImage")));
			this.m_addressesTreeView.CheckBoxes = true;
			this.m_addressesTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_addressesTreeView.Dock")));
			this.m_addressesTreeView.Enabled = ((bool)(resources.GetObject("m_addressesTreeView.Enabled")));
			this.m_addressesTreeView.Font = ((System.Drawing.Font)(resources.GetObject("m_addressesTreeView.Font")));
			this.m_addressesTreeView.ImageIndex = ((int)(resources.GetObject("m_addressesTreeView.ImageIndex")));
			this.m_addressesTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_addressesTreeView.ImeMode")));
			this.m_addressesTreeView.Indent = ((int)(resources.GetObject("m_addressesTreeView.Indent")));
			this.m_addressesTreeView.ItemHeight = ((int)(resources.GetObject("m_addressesTreeView.ItemHeight")));
			this.m_addressesTreeView.Location = ((System.Drawing.Point)(resources.GetObject("m_addressesTreeView.Location")));
			this.m_addressesTreeView.Name = "m_addressesTreeView";
			this.m_addressesTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_addressesTreeView.RightToLeft")));
			this.m_addressesTreeView.SelectedImageIndex = ((int)(resources.GetObject("m_addressesTreeView.SelectedImageIndex")));
			this.m_addressesTreeView.ShowLines = false;
			this.m_addressesTreeView.ShowPlusMinus = false;
			this.m_addressesTreeView.ShowRootLines = false;
			this.m_addressesTreeView.Size = ((System.Drawing.Size)(resources.GetObject("m_addressesTreeView.Size")));
			this.m_addressesTreeView.TabIndex = ((int)(resources.GetObject("m_addressesTreeView.TabIndex")));
			this.m_addressesTreeView.Text = resources.GetString("m_addressesTreeView.Text");
			this.m_addressesTreeView.Visible = ((bool)(resources.GetObject("m_addressesTreeView.Visible")));
			// 
			// m_moreInfoButton
			// 
			this.m_moreInfoButton.AccessibleDescription = ((string)(resources.GetObject("m_moreInfoButton.AccessibleDescription")));
			this.m_moreInfoButton.AccessibleName = ((string)(resources.GetObject("m_moreInfoButton.AccessibleName")));
			this.m_moreInfoButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_moreInfoButton.Anchor")));
			this.m_moreInfoButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_moreInfoButton.BackgroundImage")));
			this.m_moreInfoButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_moreInfoButton.Dock")));
			this.m_moreInfoButton.Enabled = ((bool)(resources.GetObject("m_moreInfoButton.Enabled")));
			this.m_moreInfoButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_moreInfoButton.FlatStyle")));
			this.m_moreInfoButton.Font = ((System.Drawing.Font)(resources.GetObject("m_moreInfoButton.Font")));
			this.m_moreInfoButton.Image = ((System.Drawing.Image)(resources.GetObject("m_moreInfoButton.Image")));
			this.m_moreInfoButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_moreInfoButton.ImageAlign")));
			this.m_moreInfoButton.ImageIndex = ((int)(resources.GetObject("m_moreInfoButton.ImageIndex")));
			this.m_moreInfoButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_moreInfoButton.ImeMode")));
			this.m_moreInfoButton.Location = ((System.Drawing.Point)(resources.GetObject("m_moreInfoButton.Location")));
			this.m_moreInfoButton.Name = "m_moreInfoButton";
			this.m_moreInfoButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_moreInfoButton.RightToLeft")));
			this.m_moreInfoButton.Size = ((System.Drawing.Size)(resources.GetObject("m_moreInfoButton.Size")));
			this.m_moreInfoButton.TabIndex = ((int)(resources.GetObject("m_moreInfoButton.TabIndex")));
			this.m_moreInfoButton.Text = resources.GetString("m_moreInfoButton.Text");
			this.m_moreInfoButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_moreInfoButton.TextAlign")));
			this.m_moreInfoButton.Visible = ((bool)(resources.GetObject("m_moreInfoButton.Visible")));
			this.m_moreInfoButton.Click += new System.EventHandler(this.m_moreInfoButton_Click);
			// 
			// m_moreInfoTextBox
			// 
			this.m_moreInfoTextBox.AccessibleDescription = ((string)(resources.GetObject("m_moreInfoTextBox.AccessibleDescription")));
			this.m_moreInfoTextBox.AccessibleName = ((string)(resources.GetObject("m_moreInfoTextBox.AccessibleName")));
			this.m_moreInfoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_moreInfoTextBox.Anchor")));
			this.m_moreInfoTextBox.AutoSize = ((bool)(resources.GetObject("m_moreInfoTextBox.AutoSize")));
			this.m_moreInfoTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_moreInfoTextBox.BackgroundImage")));
			this.m_moreInfoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_moreInfoTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_moreInfoTextBox.Dock")));
			this.m_moreInfoTextBox.Enabled = ((bool)(resources.GetObject("m_moreInfoTextBox.Enabled")));
			this.m_moreInfoTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_moreInfoTextBox.Font")));
			this.m_moreInfoTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_moreInfoTextBox.ImeMode")));
			this.m_moreInfoTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_moreInfoTextBox.Location")));
			this.m_moreInfoTextBox.MaxLength = ((int)(resources.GetObject("m_moreInfoTextBox.MaxLength")));
			this.m_moreInfoTextBox.Multiline = ((bool)(resources.GetObject("m_moreInfoTextBox.Multiline")));
			this.m_moreInfoTextBox.Name = "m_moreInfoTextBox";
			this.m_moreInfoTextBox.PasswordChar = ((char)(resources.GetObject("m_moreInfoTextBox.PasswordChar")));
			this.m_moreInfoTextBox.ReadOnly = true;
			this.m_moreInfoTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_moreInfoTextBox.RightToLeft")));
			this.m_moreInfoTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_moreInfoTextBox.ScrollBars")));
			this.m_moreInfoTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_moreInfoTextBox.Size")));
			this.m_moreInfoTextBox.TabIndex = ((int)(resources.GetObject("m_moreInfoTextBox.TabIndex")));
			this.m_moreInfoTextBox.Text = resources.GetString("m_moreInfoTextBox.Text");
			this.m_moreInfoTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_moreInfoTextBox.TextAlign")));
			this.m_moreInfoTextBox.Visible = ((bool)(resources.GetObject("m_moreInfoTextBox.Visible")));
			this.m_moreInfoTextBox.WordWrap = ((bool)(resources.GetObject("m_moreInfoTextBox.WordWrap")));
			// 
			// SelectAddressesToIdnDialog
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
			this.CancelButton = this.m_closeButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_moreInfoButton,
																		  this.m_addressesTreeView,
																		  this.m_unselectAllButton,
																		  this.m_selectAllButton,
																		  this.m_closeButton,
																		  this.m_okButton,
																		  this.m_addressesLabel,
																		  this.m_moreInfoTextBox});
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
			this.Name = "SelectAddressesToIdnDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Builds a new array from the nodes' current check states each time it is read; with no
		/// addresses it returns an empty array.
		/// </summary>
		public bool[] SelectedAddresses
		{
			get
			{
				int numAddresses = m_addressesTreeView.Nodes.Count;
				bool[] selectedArray = new bool[numAddresses];
				for (int i=0;i<numAddresses;i++)
				{
					selectedArray[i] = m_addressesTreeView.Nodes[i].Checked;
				}

				return selectedArray;
			}
		}

		private void m_selectAllButton_Click(object sender, System.EventArgs e)
		{
			// check every tree node
			foreach (TreeNode node in m_addressesTreeView.Nodes)
			{
				node.Checked = true;
			}
		}

		private void m_unselectAllButton_Click(object sender, System.EventArgs e)
		{
			// uncheck every tree node
			foreach (TreeNode node in m_addressesTreeView.Nodes)
			{
				node.Checked = false;
			}
		}

		#region More Info
		private void m_moreInfoButton_Click(object sender, System.EventArgs e)
		{
			int originalButtonTop = m_moreInfoButton.Top;
			// The 8 pixels add a margin to the text box height; for a box 80 high, the form grows
			// or shrinks by 88.
			int height = m_moreInfoTextBox.Height + 8;

			// need to turn off the anchor for the button and the tree view
			m_addressesTreeView.Anchor = m_addressesTreeView.Anchor & ~System.Windows.Forms.AnchorStyles.Bottom;
			// Clearing the Bottom anchor keeps the resize below from stretching the tree view or
			// moving the button; both anchors are restored afterwards.
			m_moreInfoButton.Anchor = m_moreInfoButton.Anchor & ~System.Windows.Forms.AnchorStyles.Bottom;

			// close the More Info dialog on second button click
			if (m_moreInfoDisplayed)
			{
				// MinimumSize shrinks before Size so the old minimum does not clamp the smaller
				// height.
				MinimumSize = new System.Drawing.Size(MinimumSize.Width, MinimumSize.Height - height);
				Size = new System.Drawing.Size(Width, Height - height);
				m_addressesTreeView.Anchor = m_addressesTreeView.Anchor | System.Windows.Forms.AnchorStyles.Bottom;
				m_moreInfoButton.Anchor = m_moreInfoButton.Anchor | System.Windows.Forms.AnchorStyles.Bottom;
				m_moreInfoButton.Location = new Point(m_moreInfoButton.Left, originalButtonTop);
				m_moreInfoTextBox.Visible = false;
				m_moreInfoButton.Text = SR.GetString("IdnDlg_MoreInfoClosed");
				m_moreInfoDisplayed = false;
			}
			else // open the dialog
			{
				// Size grows before MinimumSize so the raised minimum never exceeds the current
				// height.
				Size = new System.Drawing.Size(Width, Height + height);
				MinimumSize = new System.Drawing.Size(MinimumSize.Width, MinimumSize.Height + height);
				m_addressesTreeView.Anchor = m_addressesTreeView.Anchor | System.Windows.Forms.AnchorStyles.Bottom;
				m_moreInfoButton.Anchor = m_moreInfoButton.Anchor | System.Windows.Forms.AnchorStyles.Bottom;
				m_moreInfoButton.Location = new Point(m_moreInfoButton.Left, originalButtonTop);
				m_moreInfoTextBox.Visible = true;
				m_moreInfoButton.Text = SR.GetString("IdnDlg_MoreInfoOpened");
				m_moreInfoDisplayed = true;
			}
		}
		#endregion
	}
}
