/*
 * Shows a modal list of the samples in an InstrSampleXmlInfoCollection, one row per entry with its
 * file name, comma-joined supported ID strings and description, and reports which row the user
 * picked. The constructor builds the controls, stores the collection and fills the list in
 * enumeration order. Selecting or double-clicking a single row records its position in
 * m_selectedIndex and enables OK. Double-click also closes the dialog. Callers read SelectedIndex
 * after it closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.VEE.Utils
{
	public class InstrSampleSelectionDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays -1 until a single row has been selected.
		/// </summary>
		private int m_selectedIndex = -1;
		private InstrSampleXmlInfoCollection m_cltn;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.ListView m_listView;
		private System.Windows.Forms.ColumnHeader m_sampleNameCol;
		private System.Windows.Forms.ColumnHeader m_descriptionCol;
		private System.Windows.Forms.ColumnHeader m_supportsInstrsCol;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public InstrSampleSelectionDialog(InstrSampleXmlInfoCollection cltn, string title)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_cltn = cltn;
			// Runs after InitializeComponent, which sets Enabled from resources, so OK starts
			// disabled whatever the resource holds.
			m_okButton.Enabled = false;
			this.Text = title;
			SetupListViewInformation();
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InstrSampleSelectionDialog));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_listView = new System.Windows.Forms.ListView();
			this.m_sampleNameCol = new System.Windows.Forms.ColumnHeader();
			this.m_supportsInstrsCol = new System.Windows.Forms.ColumnHeader();
			this.m_descriptionCol = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = resources.GetString("m_okButton.AccessibleDescription");
			this.m_okButton.AccessibleName = resources.GetString("m_okButton.AccessibleName");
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
			this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
			this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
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
			this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
			// 
			// m_listView
			// 
			this.m_listView.AccessibleDescription = resources.GetString("m_listView.AccessibleDescription");
			this.m_listView.AccessibleName = resources.GetString("m_listView.AccessibleName");
			this.m_listView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("m_listView.Alignment")));
			this.m_listView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_listView.Anchor")));
			this.m_listView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_listView.BackgroundImage")));
			this.m_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.m_sampleNameCol,
																						  this.m_supportsInstrsCol,
																						  this.m_descriptionCol});
			this.m_listView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_listView.Dock")));
			this.m_listView.Enabled = ((bool)(resources.GetObject("m_listView.Enabled")));
			this.m_listView.Font = ((System.Drawing.Font)(resources.GetObject("m_listView.Font")));
			this.m_listView.FullRowSelect = true;
			this.m_listView.GridLines = true;
			this.m_listView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_listView.ImeMode")));
			this.m_listView.LabelWrap = ((bool)(resources.GetObject("m_listView.LabelWrap")));
			this.m_listView.Location = ((System.Drawing.Point)(resources.GetObject("m_listView.Location")));
			this.m_listView.MultiSelect = false;
			this.m_listView.Name = "m_listView";
			this.m_listView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_listView.RightToLeft")));
			this.m_listView.Size = ((System.Drawing.Size)(resources.GetObject("m_listView.Size")));
			this.m_listView.TabIndex = ((int)(resources.GetObject("m_listView.TabIndex")));
			this.m_listView.Text = resources.GetString("m_listView.Text");
			this.m_listView.View = System.Windows.Forms.View.Details;
			this.m_listView.Visible = ((bool)(resources.GetObject("m_listView.Visible")));
			this.m_listView.DoubleClick += new System.EventHandler(this.m_listView_DoubleClick);
			this.m_listView.SelectedIndexChanged += new System.EventHandler(this.m_listView_SelectedIndexChanged);
			// 
			// m_sampleNameCol
			// 
			this.m_sampleNameCol.Text = resources.GetString("m_sampleNameCol.Text");
			this.m_sampleNameCol.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_sampleNameCol.TextAlign")));
			this.m_sampleNameCol.Width = ((int)(resources.GetObject("m_sampleNameCol.Width")));
			// 
			// m_supportsInstrsCol
			// 
			this.m_supportsInstrsCol.Text = resources.GetString("m_supportsInstrsCol.Text");
			this.m_supportsInstrsCol.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_supportsInstrsCol.TextAlign")));
			this.m_supportsInstrsCol.Width = ((int)(resources.GetObject("m_supportsInstrsCol.Width")));
			// 
			// m_descriptionCol
			// 
			this.m_descriptionCol.Text = resources.GetString("m_descriptionCol.Text");
			this.m_descriptionCol.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_descriptionCol.TextAlign")));
			this.m_descriptionCol.Width = ((int)(resources.GetObject("m_descriptionCol.Width")));
			// 
			// InstrSampleSelectionDialog
			// 
			this.AcceptButton = this.m_okButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.m_listView);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_cancelButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "InstrSampleSelectionDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion

		private void SetupListViewInformation()
		{
			m_listView.Items.Clear();
			ListViewItem item;
			string allIdnStrings;
			foreach (InstrSampleXmlInfo info in m_cltn)
			{
				item = new ListViewItem();
				item.Text = info.SampleFileName;
				allIdnStrings = string.Empty;
				foreach (string idnString in info.IdnStringsSupported)
				{
					// Joins IDs with ", ". For example, "A" then "B" gives "A, B", and an empty
					// list leaves the column blank.
					if (allIdnStrings == string.Empty)
						allIdnStrings = idnString;
					else
						allIdnStrings += ", " + idnString;
				}
				// Sub-items follow the column order set in InitializeComponent: name, supported
				// IDs, description.
				item.SubItems.Add(allIdnStrings);
				item.SubItems.Add(info.Description);
				m_listView.Items.Add(item);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int SelectedIndex
		{
			get { return m_selectedIndex; }
		}

		private void m_listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListView.SelectedIndexCollection coll = m_listView.SelectedIndices;
			// An empty selection returns early, leaving the previous index and the enabled OK
			// button in place.
			if (coll.Count == 0)
				return;
			if (coll.Count > 1)
				return;
			m_selectedIndex = coll[0];
			m_okButton.Enabled = true;
		}

		private void m_listView_DoubleClick(object sender, System.EventArgs e)
		{
			ListView.SelectedIndexCollection coll = m_listView.SelectedIndices;
			if (coll.Count == 0)
				return;
			if (coll.Count > 1)
				return;
			m_selectedIndex = coll[0];
			m_okButton.Enabled = true;
			// Setting DialogResult on a modal form closes it, so a double-click accepts in one
			// step.
			this.DialogResult = DialogResult.OK;
		}

		private void m_okButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void m_cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

	}
}
