using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// The slice of ResultsTableViewer that joins the grid to the toolbar, the menus and the
	/// listener: column state, header text, in-place rename, and the event handlers.
	/// </summary>
	public partial class ResultsTableViewer : UserControl
	{
		// Backing fields of the events declared in .4.cs and .6.cs.
		private EventHandler eb, ec, ed, ee, ef, eg, eh, ei, ej, ek, el, em, en, eo, ep, eq, er, es, et, eu, ev;
		private EventHandler fr, fs;

		/// <summary>The column being renamed in place, -1 when no rename is open.</summary>
		private int m_renameColumnIndex = -1;

		#region Table

		/// <summary>
		/// The column preferences (caption, width, visibility, format) of the grid.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ResultsTablePreferences Preferences
		{
			get { return m_resultsGrid.Preferences; }
		}

		/// <summary>
		/// The table of captured results shown by this viewer.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTable DataTable
		{
			get { return m_dataTable; }
		}

		/// <summary>
		/// Clears the results captured by the shared listener, and so this table.
		/// </summary>
		public void ClearCapture()
		{
			if (m_listener != null)
			{
				m_listener.ClearCapture();
			}
		}

		[Category("Property Changed")]
		[Description("Occurs when the captured results of the table have been cleared.")]
		public event EventHandler TableCleared;

		protected virtual void OnTableCleared(EventArgs e)
		{
			if (TableCleared != null)
			{
				TableCleared(this, e);
			}
		}

		#endregion

		#region Column helpers

		private string GetColumnName(int index)
		{
			return m_resultsGrid.GetColumnName(index);
		}

		private string GetCaptionName(int index)
		{
			return m_resultsGrid.GetCaptionName(index);
		}

		private bool CanExpandColumn(int index)
		{
			return m_resultsGrid.CanExpandColumn(index);
		}

		private bool CanCollapseColumn(int index)
		{
			return m_resultsGrid.CanCollapseColumn(index);
		}

		private bool CanRemoveColumn(int index)
		{
			return m_resultsGrid.CanRemoveColumn(index);
		}

		/// <summary>
		/// Shows the column width dialog for a column and applies the width on OK.
		/// </summary>
		private void ShowColumnWidthDialog(int index)
		{
			if (index < 0 || index >= ColumnCount)
			{
				return;
			}
			ResultsTableColumnWidthDialog dialog = new ResultsTableColumnWidthDialog(m_resultsGrid.GetColumnWidth(index), HeaderFont);
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				m_resultsGrid.SetColumnWidth(index, dialog.ColumnWidth);
			}
		}

		/// <summary>
		/// The caption shows the table title followed by the caption of the current column.
		/// </summary>
		private void UpdateHeaderText(int index)
		{
			string column = (index < 0 || index >= ColumnCount) ? null : GetCaptionName(index);
			m_captionLabel.Text = column == null ? m_captionText : ResMgr.TableDecorationHeader(m_captionText, column);
		}

		#endregion

		#region Editor state

		/// <summary>
		/// Enables the toolbar buttons for the column at index and raises the Can...Changed
		/// events whose value changed.
		/// </summary>
		private void RefreshEditorColumnState(int index)
		{
			bool enabled = Enabled && !m_loading;
			bool column = index >= 0 && index < ColumnCount;
			m_expandToolBarButton.Enabled = enabled && CanExpandColumn(index);
			m_collapseToolBarButton.Enabled = enabled && CanCollapseColumn(index);
			m_removeToolBarButton.Enabled = enabled && CanRemoveColumn(index);
			m_renameToolBarButton.Enabled = enabled && column;
			m_propertiesToolBarButton.Enabled = enabled && column;
			m_columnsToolBarButton.Enabled = enabled && CanDialogColumns;
			m_sortColumnsToolBarButton.Enabled = enabled && CanSort;
			m_optionsToolBarButton.Enabled = Enabled;
			NotifyCanDialogColumnsChanged(CanDialogColumns);
			NotifyCanSortChanged(CanSort);
			RefreshRowContentState();
		}

		/// <summary>
		/// Refreshes what depends on the current row: copying the selection.
		/// </summary>
		private void RefreshEditorRowState(int row)
		{
			NotifyCanCopyChanged(CanCopy);
		}

		/// <summary>
		/// Refreshes what depends on the rows held: export and printing.
		/// </summary>
		private void RefreshRowContentState()
		{
			bool enabled = Enabled && !m_loading;
			m_exportToolBarButton.Enabled = enabled && CanExport;
			bool canPrint = enabled && CanPrint;
			m_printToolBarButton.Enabled = canPrint;
			m_printPreviewToolBarButton.Enabled = canPrint;
			m_pageSetupToolBarButton.Enabled = canPrint;
			NotifyCanExportChanged(CanExport);
			NotifyCanPrintChanged(CanPrint);
			NotifyCanSortChanged(CanSort);
		}

		#endregion

		#region Rename in place

		/// <summary>
		/// Opens a text box over the header of the column at index to edit its caption.
		/// </summary>
		private void BeginRenameColumnInplace(int index)
		{
			if (m_loading || index < 0 || index >= ColumnCount)
			{
				return;
			}
			EndRenameColumnInplace(true);
			Rectangle bounds = m_resultsGrid.GetCurrentColumnHeaderBounds();
			Point location = PointToClient(m_resultsGrid.PointToScreen(bounds.Location));
			m_renameColumnIndex = index;
			m_renameTextBox.Bounds = new Rectangle(location.X, location.Y, Math.Max(bounds.Width, 40), m_renameTextBox.Height);
			m_renameTextBox.Text = GetCaptionName(index);
			m_renameTextBox.Visible = true;
			m_renameTextBox.BringToFront();
			m_renameTextBox.Focus();
			m_renameTextBox.SelectAll();
		}

		/// <summary>
		/// Closes an open in-place rename. With commit, a non-empty text becomes the caption.
		/// </summary>
		private void EndRenameColumnInplace(bool commit)
		{
			// Hiding the focused text box makes it lose focus and be validated again; the flag
			// keeps that second pass from ending the rename twice.
			if (m_renameColumnIndex == -1 || (c_doubleLeaveProblem && m_doubleLeaveProblem))
			{
				return;
			}
			m_doubleLeaveProblem = true;
			try
			{
				int index = m_renameColumnIndex;
				m_renameColumnIndex = -1;
				string caption = m_renameTextBox.Text.Trim();
				if (commit && caption.Length != 0 && index < ColumnCount)
				{
					m_resultsGrid.SetCaptionName(index, caption);
					UpdateHeaderText(m_resultsGrid.CurrentColumnIndex);
				}
				m_renameTextBox.Visible = false;
				m_resultsGrid.Focus();
			}
			finally
			{
				m_doubleLeaveProblem = false;
			}
		}

		private void RenameColumnInplaceKeyPressed(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Return)
			{
				EndRenameColumnInplace(true);
				e.Handled = true;
			}
			else if (e.KeyChar == (char)Keys.Escape)
			{
				EndRenameColumnInplace(false);
				e.Handled = true;
			}
		}

		private void RenameColumnInplaceValidated(object sender, EventArgs e)
		{
			EndRenameColumnInplace(true);
		}

		#endregion

		#region Handlers

		private void ResultsGridKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2)
			{
				BeginRenameColumnInplace(m_resultsGrid.CurrentColumnIndex);
				e.Handled = true;
			}
		}

		private void ResultsGridColumnSorted(object sender, ColumnSortedEventArgs e)
		{
			m_sorter.ColumnClickSort(e.ColumnName, e.Ascending);
			RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
		}

		private void SortAscendingMenuItem_Clicked(object sender, EventArgs e)
		{
			SortCurrentColumn(true);
		}

		private void SortDescendingMenuItem_Clicked(object sender, EventArgs e)
		{
			SortCurrentColumn(false);
		}

		private void SortCurrentColumn(bool ascending)
		{
			m_sortAscending = ascending;
			m_sortColumnsToolBarButton.ImageIndex = ascending ? c_sortAscendingImage : c_sortDescendingImage;
			if (m_resultsGrid.CurrentColumnIndex != -1)
			{
				m_sorter.Sort(m_resultsGrid.CurrentColumnIndex, ascending);
			}
			RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
		}

		private void SortMenuItem_Clicked(object sender, EventArgs e)
		{
			m_sorter.ShowDialog(this);
			RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
		}

		private void ColumnsToolBarButtonMenu_Popup(object sender, EventArgs e)
		{
			// The drop-down offers the column items of the header menu, in their current state.
			DataGridColumnMenu_Popup(sender, e);
			m_columnsToolBarButtonMenu.MenuItems.Clear();
			foreach (MenuItem item in new MenuItem[] { m_columnExpandMenuItem, m_columnCollapseMenuItem, m_columnRemoveMenuItem, m_columnsMenuItem, m_columnWidthMenuItem, m_columnRenameMenuItem, m_columnPropertiesMenuItem })
			{
				m_columnsToolBarButtonMenu.MenuItems.Add(item.CloneMenu());
			}
		}

		private void SortColumnsToolBarButtonMenu_Popup(object sender, EventArgs e)
		{
			int index = m_resultsGrid.CurrentColumnIndex;
			m_sortAscendingMenuItem.Enabled = m_sorter.CanSortColumn(index, true) && !m_loading;
			m_sortDescendingMenuItem.Enabled = m_sorter.CanSortColumn(index, false) && !m_loading;
			m_sortOrderMenuItem.Enabled = ColumnCount > 0 && !m_loading;
		}

		private void ToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			int index = m_resultsGrid.CurrentColumnIndex;
			switch (m_toolBar.Buttons.IndexOf(e.Button))
			{
				case c_columnsToolBarButton:
					ShowColumnsDialog();
					break;
				case c_expandToolBarButton:
					m_resultsGrid.ExpandColumn(index);
					break;
				case c_collapseToolBarButton:
					m_resultsGrid.CollapseColumn(index);
					break;
				case c_removeToolBarButton:
					m_resultsGrid.RemoveColumn(index);
					break;
				case c_renameToolBarButton:
					BeginRenameColumnInplace(index);
					return;
				case c_propertiesToolBarButton:
					ShowColumnPropertiesDialog(index);
					break;
				case c_sortToolBarButton:
					if (index == -1)
					{
						m_sorter.ShowDialog(this);
					}
					else
					{
						m_sorter.Sort(index, m_sortAscending);
					}
					break;
				case c_pageSetupToolBarButton:
					ShowPageSetupDialog();
					break;
				case c_printPreviewToolBarButton:
					ShowPrintPreviewDialog();
					break;
				case c_printToolBarButton:
					ShowPrintDialog();
					break;
				case c_exportToolBarButton:
					ShowExportDialog(m_exportOnlyMarkedAsUse);
					break;
				case c_optionsToolBarButton:
					ShowOptionsDialog();
					break;
			}
			RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
		}

		private void DataColumns_Changed(object sender, CollectionChangeEventArgs e)
		{
			RunOnControlThread(delegate { RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex); });
		}

		private void Table_BeginLoadData(object sender, EventArgs e)
		{
			RunOnControlThread(delegate
			{
				m_loading = true;
				EndRenameColumnInplace(false);
				RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
			});
		}

		private void Table_EndLoadData(object sender, EventArgs e)
		{
			RunOnControlThread(delegate
			{
				m_loading = false;
				RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
				RefreshEditorRowState(m_resultsGrid.CurrentRowIndex);
			});
		}

		private void Listener_CaptureCleared(object sender, EventArgs e)
		{
			RunOnControlThread(delegate
			{
				RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
				RefreshEditorRowState(-1);
				OnTableCleared(EventArgs.Empty);
			});
		}

		private void Listener_CaptureRecordKindChanged(object sender, EventArgs e)
		{
			RunOnControlThread(delegate
			{
				UpdateHeaderText(m_resultsGrid.CurrentColumnIndex);
				RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
			});
		}

		/// <summary>
		/// The listener and the table raise their events on the publishing thread.
		/// </summary>
		private void RunOnControlThread(MethodInvoker action)
		{
			if (InvokeRequired)
			{
				BeginInvoke(action);
			}
			else
			{
				action();
			}
		}

		#endregion
	}
}
