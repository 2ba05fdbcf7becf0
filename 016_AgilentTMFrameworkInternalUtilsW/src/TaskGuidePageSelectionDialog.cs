/*
 * A modal page picker: the constructor sorts the page names into the list box and selects the
 * first one, and OK, Enter or a double-click close the dialog with DialogResult.OK, after which
 * SelectedPage reads the highlighted name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
	/// <summary>
	/// Lets the user pick one of the task guide's pages; SelectedPage holds the choice after OK.
	/// </summary>
	internal class TaskGuidePageSelectionDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox m_pageListBox;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;

		internal TaskGuidePageSelectionDialog(string[] pageNames)
		{
			InitializeComponent();
			// Sorts the caller's array in place, so the caller also sees the new order.
			Array.Sort(pageNames);
			m_pageListBox.Items.AddRange(pageNames);
			if (pageNames.Length > 0)
			{
				m_pageListBox.SelectedIndex = 0;
			}
		}

		internal string SelectedPage
		{
			// Null when the list is empty, since nothing is then selected.
			get { return m_pageListBox.SelectedItem as string; }
		}

		private void InitializeComponent()
		{
			this.m_pageListBox = new System.Windows.Forms.ListBox();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.m_pageListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_pageListBox.Location = new System.Drawing.Point(8, 8);
			this.m_pageListBox.Size = new System.Drawing.Size(256, 160);
			this.m_pageListBox.DoubleClick += new System.EventHandler(this.PageListBox_DoubleClick);
			this.m_okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Location = new System.Drawing.Point(108, 176);
			this.m_okButton.Size = new System.Drawing.Size(75, 23);
			this.m_okButton.Text = "OK";
			this.m_cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(189, 176);
			this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_cancelButton.Text = "Cancel";
			this.AcceptButton = this.m_okButton;
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(272, 207);
			this.Controls.Add(this.m_pageListBox);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_cancelButton);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Select Task Guide Page";
			this.ResumeLayout(false);
		}

		private void PageListBox_DoubleClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
	}
}
