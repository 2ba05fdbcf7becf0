/*
 * Builds a modal dialog with one sort picker per incoming selection, stacked vertically in a
 * scrolling panel and seeded with a column index (or -1) and a direction. The constructor lays out
 * the pickers and records a desired size, which OnLoad applies with the height capped at 80% of
 * the primary screen's working area. Ok_Click keeps the dialog open while two pickers share a
 * column. Once it closes with OK, Update copies the chosen columns, compacted to the front, into
 * the caller's arrays.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.TMFramework.ResultsManagement;


namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// Dialog letting the User choose the results table columns to sort by,
	/// and the direction of each sort.
	/// </summary>
	internal class ResultsTableColumnSortDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// The vertical location of each successive picker as buildup of
		/// the dialog occurs.
		/// </summary>

		private int c_top = 10;

		/// <summary>
		/// Kept so Update and Ok_Click can turn a picker's ColumnIndex back into a column name.
		/// </summary>
		private string[] m_columnNames = null;
		private ResultsTableSortPicker[] m_pickers = null;
	    /// <summary>
	    /// Desired form size, computed in the constructor and applied in OnLoad.
	    /// </summary>
	    private int m_height = 0;
        private int m_width = 0;

        private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.Panel m_optionsPanel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates a new instance of a <see cref="ResultsTableColumnSortDialog"/>.
		/// </summary>
		/// <param name="columnNames">
		/// The names of the data columns in a results table.
		/// </param>
		/// <param name="selected">
		/// The indexes of the result table data columns selected for sorting.
		/// A -1 indicated "no-column" chosen.
		/// </param>
		/// <param name="ascending">
		/// The ascending / descending order for sorting by the results
		/// table data columns.
		/// </param>

		internal ResultsTableColumnSortDialog (string[] columnNames, int[] selected,
											   bool[] ascending)
		{
			// Must run first, because the loop below reads m_optionsPanel.Width and
			// m_okButton.Height.
			InitializeComponent();
			
			if (columnNames == null)
				throw new ArgumentNullException("columnNames");
			if (selected == null)
				throw new ArgumentNullException("selected");
			if (ascending == null)
				throw new ArgumentNullException("ascending");

			//////////////////////////////////////////////

			m_columnNames = columnNames;

			// One picker per entry in selected. If ascending is shorter, ascending[i] throws
			// inside the try and that slot stays null.
			m_pickers = new ResultsTableSortPicker[selected.Length];

			int top = c_top;

			for (int i=0; i<selected.Length; i++)
			{
	            try
	            {
		            
					ResultsTableSortPicker picker;

					picker = new ResultsTableSortPicker(columnNames,
																selected[i], ascending[i]);
                        
					picker.Anchor = (AnchorStyles.Left |
										AnchorStyles.Top |
										AnchorStyles.Right);

					// Each picker starts where the previous one ended. With c_top at 10 and
					// pickers 30 pixels high, they land at 10, 40 and 70.
					picker.Location = new Point(0,top);
					// Width matches the panel, and the Left|Right anchor keeps it stretched as the
					// panel resizes.
					picker.Size = new Size(m_optionsPanel.Width, picker.Height);
					picker.TabIndex = i;

					top = picker.Top + picker.Height;

					// Only the first picker gets the primary caption; later ones get the secondary
					// one.
					if (i==0)
						picker.CaptionText = ResMgr.SortByLabel;
					else
						picker.CaptionText = ResMgr.NthSortByLabel;

					m_pickers[i] = picker;
	            }
	            catch
	            {
	            }
			}

			m_optionsPanel.Controls.AddRange(m_pickers);

			// Leaves room for three button heights below the last picker. For example, top 100 and
			// a 23-pixel button give 169.
			m_height = top + m_okButton.Height * 3;
			// Captured after InitializeComponent so OnLoad can restore the designer width.
			m_width  = base.Width;
		}

		protected override void OnLoad(EventArgs e)
		{
            /////////////////////////////////////////////
            // make sure dialog doesn't get too tall...

            Rectangle screen = Screen.PrimaryScreen.WorkingArea;

            // On a 1000-pixel working area, a 900-pixel request becomes 800.
            if (m_height > screen.Height * 0.8)
            {
                base.Height = (int)(screen.Height * 0.8);
            }
            else
            {
                base.Height = m_height;
            }

            base.Width = m_width;

            /////////////////////////////////////////////
            
            base.OnLoad (e);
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

			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources =
				new System.Resources.ResourceManager(typeof(ResultsTableColumnSortDialog));

			m_okButton = new System.Windows.Forms.Button();
			m_cancelButton = new System.Windows.Forms.Button();
			m_optionsPanel = new System.Windows.Forms.Panel();
			SuspendLayout();

			// 
			// m_okButton
			// 
			((System.Windows.Forms.Control)(m_okButton)).AccessibleDescription = ((string)(resources.GetObject("m_okButton.AccessibleDescription")));
			((System.Windows.Forms.Control)(m_okButton)).AccessibleName = ((string)(resources.GetObject("m_okButton.AccessibleName")));
			((System.Windows.Forms.Control)(m_okButton)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
			((System.Windows.Forms.Control)(m_okButton)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
			((System.Windows.Forms.Control)(m_okButton)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
			((System.Windows.Forms.Control)(m_okButton)).Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
			((System.Windows.Forms.ButtonBase)(m_okButton)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
			((System.Windows.Forms.Control)(m_okButton)).Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
			((System.Windows.Forms.ButtonBase)(m_okButton)).Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
			((System.Windows.Forms.ButtonBase)(m_okButton)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(m_okButton)).ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(m_okButton)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
			((System.Windows.Forms.Control)(m_okButton)).Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
			((System.Windows.Forms.Control)(m_okButton)).Name = "m_okButton";
			((System.Windows.Forms.Control)(m_okButton)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
			((System.Windows.Forms.Control)(m_okButton)).Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
			((System.Windows.Forms.Control)(m_okButton)).TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
			((System.Windows.Forms.Control)(m_okButton)).Text = resources.GetString("m_okButton.Text");
			((System.Windows.Forms.ButtonBase)(m_okButton)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
			((System.Windows.Forms.Control)(m_okButton)).Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
			((System.Windows.Forms.Control)(m_okButton)).Click += new System.EventHandler(Ok_Click);
			// 
			// m_cancelButton
			// 
			((System.Windows.Forms.Control)(m_cancelButton)).AccessibleDescription = ((string)(resources.GetObject("m_cancelButton.AccessibleDescription")));
			((System.Windows.Forms.Control)(m_cancelButton)).AccessibleName = ((string)(resources.GetObject("m_cancelButton.AccessibleName")));
			((System.Windows.Forms.Control)(m_cancelButton)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
			((System.Windows.Forms.Control)(m_cancelButton)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
			m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			((System.Windows.Forms.Control)(m_cancelButton)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
			((System.Windows.Forms.Control)(m_cancelButton)).Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
			((System.Windows.Forms.ButtonBase)(m_cancelButton)).FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
			((System.Windows.Forms.Control)(m_cancelButton)).Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
			((System.Windows.Forms.ButtonBase)(m_cancelButton)).Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
			((System.Windows.Forms.ButtonBase)(m_cancelButton)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
			((System.Windows.Forms.ButtonBase)(m_cancelButton)).ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
			((System.Windows.Forms.ButtonBase)(m_cancelButton)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
			((System.Windows.Forms.Control)(m_cancelButton)).Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
			((System.Windows.Forms.Control)(m_cancelButton)).Name = "m_cancelButton";
			((System.Windows.Forms.Control)(m_cancelButton)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
			((System.Windows.Forms.Control)(m_cancelButton)).Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
			((System.Windows.Forms.Control)(m_cancelButton)).TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
			((System.Windows.Forms.Control)(m_cancelButton)).Text = resources.GetString("m_cancelButton.Text");
			((System.Windows.Forms.ButtonBase)(m_cancelButton)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
			((System.Windows.Forms.Control)(m_cancelButton)).Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
			// 
			// m_optionsPanel
			// 
			((System.Windows.Forms.Control)(m_optionsPanel)).AccessibleDescription = ((string)(resources.GetObject("m_optionsPanel.AccessibleDescription")));
			((System.Windows.Forms.Control)(m_optionsPanel)).AccessibleName = ((string)(resources.GetObject("m_optionsPanel.AccessibleName")));
			((System.Windows.Forms.Control)(m_optionsPanel)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_optionsPanel.Anchor")));
			((System.Windows.Forms.ScrollableControl)(m_optionsPanel)).AutoScroll = ((bool)(resources.GetObject("m_optionsPanel.AutoScroll")));
			((System.Windows.Forms.ScrollableControl)(m_optionsPanel)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_optionsPanel.AutoScrollMargin")));
			((System.Windows.Forms.ScrollableControl)(m_optionsPanel)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_optionsPanel.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(m_optionsPanel)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_optionsPanel.BackgroundImage")));
			((System.Windows.Forms.Control)(m_optionsPanel)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_optionsPanel.Dock")));
			((System.Windows.Forms.Control)(m_optionsPanel)).Enabled = ((bool)(resources.GetObject("m_optionsPanel.Enabled")));
			((System.Windows.Forms.Control)(m_optionsPanel)).Font = ((System.Drawing.Font)(resources.GetObject("m_optionsPanel.Font")));
			((System.Windows.Forms.Control)(m_optionsPanel)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_optionsPanel.ImeMode")));
			((System.Windows.Forms.Control)(m_optionsPanel)).Location = ((System.Drawing.Point)(resources.GetObject("m_optionsPanel.Location")));
			((System.Windows.Forms.Control)(m_optionsPanel)).Name = "m_optionsPanel";
			((System.Windows.Forms.Control)(m_optionsPanel)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_optionsPanel.RightToLeft")));
			((System.Windows.Forms.Control)(m_optionsPanel)).Size = ((System.Drawing.Size)(resources.GetObject("m_optionsPanel.Size")));
			((System.Windows.Forms.Control)(m_optionsPanel)).TabIndex = ((int)(resources.GetObject("m_optionsPanel.TabIndex")));
			((System.Windows.Forms.Control)(m_optionsPanel)).Text = resources.GetString("m_optionsPanel.Text");
			((System.Windows.Forms.Control)(m_optionsPanel)).Visible = ((bool)(resources.GetObject("m_optionsPanel.Visible")));
			// 
			// ResultsTableColumnSortDialog
			// 
			this.AcceptButton = m_okButton;
			((System.Windows.Forms.Control)(this)).AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			((System.Windows.Forms.Control)(this)).AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			((System.Windows.Forms.Form)(this)).AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			((System.Windows.Forms.Form)(this)).AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			((System.Windows.Forms.Form)(this)).AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			((System.Windows.Forms.Control)(this)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(m_optionsPanel);
			this.Controls.Add(m_okButton);
			this.Controls.Add(m_cancelButton);
			((System.Windows.Forms.Control)(this)).Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			((System.Windows.Forms.Form)(this)).FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			((System.Windows.Forms.Form)(this)).Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			((System.Windows.Forms.Control)(this)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			((System.Windows.Forms.Control)(this)).Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			((System.Windows.Forms.Form)(this)).MaximizeBox = false;
			((System.Windows.Forms.Form)(this)).MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			((System.Windows.Forms.Form)(this)).MinimizeBox = false;
			((System.Windows.Forms.Form)(this)).MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			((System.Windows.Forms.Control)(this)).Name = "ResultsTableColumnSortDialog";
			((System.Windows.Forms.Control)(this)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			((System.Windows.Forms.Form)(this)).ShowInTaskbar = false;
			((System.Windows.Forms.Form)(this)).StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			((System.Windows.Forms.Control)(this)).Text = resources.GetString("$this.Text");
			ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Updates two arrays based upon User selections within the dialog.
		/// </summary>
		/// <param name="sortColumns">
		/// This array receives the names of any update result table columns
		/// that the User chose within the dialog. This array is filled up
		/// until all selected columns are exhausted, after which any remaining
		/// array elements are set to 'null'.
		/// </param>
		/// <param name="ascending">
		/// This array receives '<c>true</c>' for any piece of data returned in
		/// the <paramref name="sortColumns"/> array if the User wants that
		/// data sorted in an 'ascending' order, and is '<c>false</c>' if the
		/// User wants that data sorted in a 'descending' order. This array is
		/// filled up until all selected columns are exhausted, after which
		/// any remaining array elements are set to '<c>true</c>'.
		/// </param>

		public void Update (string[] sortColumns, bool[] ascending)
		{
			// Any exception ends the copy silently, for example more chosen columns than
			// sortColumns can hold, leaving the arrays partly written.
			try
			{
				int next = 0;

				for (int i=0; i<m_pickers.Length; i++)
				{
					int j = m_pickers[i].ColumnIndex;

					// A -1 picker is skipped and later choices move up, so pickers [2, -1, 5] fill
					// slots 0 and 1 with columns 2 and 5.
					if (j != -1)
					{
						sortColumns[next] = m_columnNames[j];
						ascending[next]	  = m_pickers[i].Ascending;

						next++;
					}
				}

				// Trailing slots are reset to null and ascending so earlier criteria do not
				// survive.
				for (int i=next; i<sortColumns.Length; i++)
				{
					sortColumns[i] = null;
					ascending[i]   = true;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Event handler to handle clicking on the OK button.
		/// </summary>
		/// <param name="sender">
		/// The source of the event (in this case, the OK button).
		/// </param>
		/// <param name="e">
		/// The event arguments.
		/// </param>

		private void Ok_Click (object sender, System.EventArgs e)
		{
			if (m_pickers == null)
				return;

			///////////////////////////////////////
			// check for duplicate column names...

			string name = "";
			ResultsTableSortPicker existing = null;

			// Compares every picker that has a column with every other picker. The last match
			// found wins, so with pickers [3, 1, 3] existing ends as the third picker.
			foreach (ResultsTableSortPicker picker1 in m_pickers)
			{
				int index1 = picker1.ColumnIndex;

				if (index1 != -1)
				{
					foreach (ResultsTableSortPicker picker2 in m_pickers)
					{
						// A reference comparison, so a picker is never matched against itself.
						if (picker2 != picker1)
						{
							if (picker2.ColumnIndex == index1)
							{
								name     = m_columnNames[picker1.ColumnIndex];
								existing = picker1;
							}
						}
					}
				}
			}

			if (existing != null)
			{
				MessageBox.Show(this,
								ResMgr.DuplicateColumnSelected(name),
								ResMgr.DuplicateColumnSelectedMsgBoxCaption);
				// Focus moves to the offending picker, and returning here leaves the dialog open
				// for correction.
				existing.Focus();
				return;
			}

			///////////////////////////////////////
			// accept selections...

			this.DialogResult = DialogResult.OK;
			// DialogResult is set before Close so the caller sees OK.
			this.Close();
		}
	}
}
