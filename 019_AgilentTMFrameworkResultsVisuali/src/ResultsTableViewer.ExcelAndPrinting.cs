/*
 * Adds behaviour to the results table control: exporting the grid to a new Excel workbook through
 * COM interop, probing whether Excel can start, passing page setup, print and copy requests to the
 * inner grid, and handling menus, resizing and caption painting. Export writes styled header cells
 * on the calling thread. It then fills rows either directly or, for larger tables, on a background
 * thread while a modal progress dialog runs, before saving and optionally leaving Excel open. Most
 * entry points return early while m_loading is set or the grid is missing, and menu items are
 * disabled under the same conditions.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Agilent.TMFramework.ResultsManagement;
namespace Agilent.TMFramework.ResultsVisualization
{
	public partial class ResultsTableViewer : UserControl
	{
		#region Private Methods

		#region Excel 2007 export

		/// <summary>
		/// Returns true when the file was saved. Returns false while loading, when Excel cannot be
		/// started, when a workbook object comes back null, when the user cancels the progress
		/// dialog, or when saving fails. After a successful save the user is asked whether to open
		/// the result: Yes leaves Excel running and visible, while No closes the workbook and quits
		/// Excel.
		/// </summary>
		internal bool NewExportExcelFile(string fileName)
		{
			if(m_loading) { return false; }

			bool success = true;
			// Missing.Value is passed for each optional COM argument so Excel applies its own
			// defaults.
			object missing = System.Reflection.Missing.Value;

			Microsoft.Office.Interop.Excel.Application excelApplication = null;
			try
			{
				// Any failure to create the COM server is swallowed and becomes the false return
				// just below.
				excelApplication = new Microsoft.Office.Interop.Excel.ApplicationClass();
			}
			catch { }

			if(excelApplication == null) { return false; }

			// Saved so the finally block can restore the cursor whichever path leaves the try.
			Cursor currentCursor = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				
				Microsoft.Office.Interop.Excel.Workbooks workbooks = excelApplication.Workbooks;
				if(workbooks == null) { return false; }
				
				Microsoft.Office.Interop.Excel._Workbook excelWorkbook = workbooks.Add(missing);
				if(excelWorkbook == null) { return false; }

				Microsoft.Office.Interop.Excel.Sheets sheets = excelWorkbook.Worksheets;
				if(sheets == null) { return false; }

				// Excel sheet collections are 1-based, so this is the first sheet; it is held in
				// the m_worksheet field, which the cancel path below clears.
				m_worksheet = (Microsoft.Office.Interop.Excel._Worksheet)sheets[1];
				if(m_worksheet == null) { return false; }

				// The existing file is removed first so SaveAs later has no file already at that
				// path.
				if(File.Exists(fileName))
				{
					File.Delete(fileName);
				}

				// Export column headers
				// Note: Excel only allows 256 columns.
				int numColumns = m_resultsGrid.ColumnCount;
				int numRows = m_resultsGrid.RowCount;
				int dataColumn = 1;

				// The cap counts grid columns, including any skipped c_useColumn column, so fewer
				// than 256 Excel columns may be written; 256 is also the widest column
				// ColumnRangeSpec's two letters reach ("IV").
				if(numColumns > 256) { numColumns = 256; }

				for (int i = 0; i < numColumns; ++i)
				{
					// Columns named c_useColumn are left out, and dataColumn advances only for
					// written columns, so Excel columns stay contiguous while i follows grid
					// positions. Example: if grid column 0 is skipped, grid column 1 lands in
					// "A1".
					if (GetColumnName(i) != c_useColumn)
					{
						string caption = m_resultsGrid.GetCaptionName(i);

						// The range starts and ends at the same cell, so each header is a single
						// cell in row 1.
						Microsoft.Office.Interop.Excel.Range r = ((Microsoft.Office.Interop.Excel._Worksheet)m_worksheet).Range[ColumnRangeSpec(1,dataColumn), ColumnRangeSpec(1,dataColumn)];
						Microsoft.Office.Interop.Excel.Interior excelInterior = r.Interior;
						// Excel takes colours as BGR-packed integers, hence the conversion.
						excelInterior.Color = ColorToExcelColor(HeaderBackColor);
						r.Value2 = caption;

						Microsoft.Office.Interop.Excel.Font excelFont = r.Font;
						excelFont.Bold = true;
						excelFont.Name = HeaderFont.Name;
						excelFont.Size = HeaderFont.Size;
						excelFont.Color = ColorToExcelColor(HeaderForeColor);
						// The grid supplies the width in characters, the unit Excel's ColumnWidth
						// uses.
						r.ColumnWidth = m_resultsGrid.GetColumnWidthInCharacters(i);

						Microsoft.Office.Interop.Excel.Borders excelBorders = r.Borders;
						excelBorders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous; 
						excelBorders.Color = ColorToExcelColor(Color.LightGray);

						dataColumn++;
					}
				}

				// Export all row data
				if(numRows > 75)
				{
					// Tables over 75 rows are filled on a background thread so the modal progress
					// dialog can run here; smaller ones are filled directly on this thread below.
					// IsBackground keeps the thread from holding the process open.
					Thread workerThread = new Thread(new ThreadStart(ThreadSafeNewExcelExportRows));
					workerThread.Name = "Export to Excel";
					workerThread.Priority = ThreadPriority.Highest;
					workerThread.IsBackground = true;

					// Progress spans 0 to numRows; the field is set only while the dialog exists
					// and is cleared in the finally block.
					m_progressDialog = new ResultsReplayProgressDialog(0, numRows);
					try
					{
						workerThread.Start();
						// ShowDialog blocks this thread until the dialog closes; a Cancel result
						// means the user stopped the export.
						m_progressDialog.ShowDialog(this);
						if(m_progressDialog.DialogResult == DialogResult.Cancel)
						{
							// On cancel the worksheet field is cleared and the worker gets a short
							// pause, then is aborted if still alive. The workbook is then closed
							// unsaved before Excel quits.
							m_worksheet = null;
							Thread.Sleep(100);
							try { if(workerThread.IsAlive) { workerThread.Abort(); } }
							catch { }
							
							excelWorkbook.Close(false,missing,missing);
							if(excelApplication != null) { excelApplication.Quit(); }
							return false;
						}
					}
					catch(Exception)	// Just in case the thread busts in creation
					{
						// If starting the thread or showing the dialog throws, the rows are
						// exported synchronously instead.
						ThreadSafeNewExcelExportRows();
					}
					finally
					{
						m_progressDialog.Dispose();
						m_progressDialog = null;						
					}
				}
				else
				{
					ThreadSafeNewExcelExportRows();
				}

				try	// Save the file
				{
					// Saves with exclusive access, resolves conflicts in favour of this session's
					// changes and adds the file to Excel's recent list.
					excelWorkbook.SaveAs(fileName,missing,missing,missing,missing,missing,Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive,Microsoft.Office.Interop.Excel.XlSaveConflictResolution.xlLocalSessionChanges,true,missing,missing,missing);
					DialogResult result = MessageBox.Show(this,ResMgr.TableViewExcelPrompt,ResMgr.TableViewExportToFileCaption,MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
					// Yes returns at once without closing the workbook or quitting, so Excel stays
					// open on the new file.
					if(result == DialogResult.Yes)
					{
						excelApplication.Visible = true;
						return true;
					}
				}
				catch(System.Runtime.InteropServices.COMException ex)
				{
					// A COM failure reports Excel's error code, then Excel is made visible and
					// left running with the workbook.
					MessageBox.Show(this,ResMgr.FileDialogCouldNotSaveFile(ResMgr.ExcelCouldNotSaveFile(ex.ErrorCode)),ResMgr.FileDialogCouldNotSaveFileMsgBoxCaption(Path.GetFileName(fileName)));
					success = false;
					excelApplication.Visible = true;
					return false;
				}
				catch(Exception)
				{
					// Any other save failure reports code -1 and likewise leaves Excel visible and
					// running.
					MessageBox.Show(this,ResMgr.ExcelCouldNotSaveFile(-1),ResMgr.FileDialogCouldNotSaveFileMsgBoxCaption(Path.GetFileName(fileName)));
					excelApplication.Visible = true;
					return false;
				}

				// Reached only when the user answers No: the already-saved workbook is closed
				// without saving again, and Excel quits below.
				excelWorkbook.Close(false,missing,missing);
			}
			catch(Exception ex)
			{
				// Errors while building the sheet are shown, and execution continues to quit Excel
				// and return false.
				MessageBox.Show(this,ex.Message,ResMgr.FileSaveErrorMsgBoxCaption);
				success = false;
			}
			finally { Cursor.Current = currentCursor; }

			if(excelApplication != null) { excelApplication.Quit(); }

			return success;
		}

		/// <summary>
		/// Probes the interop referenced as Excel by creating an application and quitting it at
		/// once. Each read launches an Excel instance, and any exception yields false.
		/// </summary>
		internal bool OldExcelPresent
		{
			get
			{
				try
				{
					Excel.Application app = new Excel.ApplicationClass();
					if(app != null) { app.Quit(); return true; }
				}
				catch(FileNotFoundException) { }
				catch(Exception) { }

				return false;
			}
		}

		/// <summary>
		/// Same launch-and-quit probe for the Microsoft.Office.Interop.Excel library that
		/// NewExportExcelFile uses.
		/// </summary>
		internal bool NewExcelPresent
		{
			get
			{
				try
				{
					Microsoft.Office.Interop.Excel.Application app = new Microsoft.Office.Interop.Excel.ApplicationClass();
					if(app != null) { app.Quit(); return true; }
				}
				catch { }
				return false;
			}
		}

		/// <summary>
		/// Builds an A1-style reference from a 1-based row and column; passing 0 for either omits
		/// that part, and at most two letters are produced. Example: row 1, column 28 gives
		/// 64+27/26 = 'A' and 65+27%26 = 'B', so "AB1"; column 26 gives just "Z".
		/// </summary>
		private string ColumnRangeSpec(int row,int column)
		{
			StringBuilder rangeSpec = new StringBuilder(10);
			if(column != 0)
			{
				if(column > 26)
				{
					rangeSpec.Append((char)(64+(column-1)/26));
				}
				rangeSpec.Append((char)(65+(column-1)%26));
			}
			if(row != 0)
			{
				rangeSpec.Append(row);
			}
			return rangeSpec.ToString();
		}

		/// <summary>
		/// Red goes in the low byte, green in the next and blue in the third, the order Excel's
		/// Color properties read. Example: pure red (255,0,0) gives 255; pure blue gives 16711680.
		/// </summary>
		private int ColorToExcelColor(Color color)
		{
			return color.R+(color.G << 8)+(color.B << 16);
		}

		#endregion

		#region Invoke methods

		/// <summary>
		/// Delegate types in the Invoke region: one takes a row number, the other takes nothing.
		/// </summary>
		private delegate void UpdateProgressDelegate(int row);
		private delegate void CloseProgressDelegate();

		#endregion

		#endregion
		
		#region Public Methods

		/// <summary>
		/// Does nothing without a grid or when no printer is installed; unlike the print dialogs it
		/// checks neither m_loading nor CanPrint.
		/// </summary>
		public void ShowPageSetupDialog()
		{
			if(m_resultsGrid == null) { return; }
			if(PrinterSettings.InstalledPrinters.Count == 0) { return; }
			m_resultsGrid.ShowPageSetupDialog();
		}

		/// <summary>
		/// Shows a Windows Print Preview dialog for the ResultsGrid.
		/// </summary>
		public void ShowPrintPreviewDialog()
		{
			if(m_resultsGrid == null) { return; }
			// Ignored while data is loading or when CanPrint is false.
			if(m_loading) { return; }
			if(!CanPrint) { return; }
			m_resultsGrid.ShowPrintPreviewDialog();
		}
 
		/// <summary>
		/// Shows a Windows Print dialog for the ResultsGrid.
		/// </summary>
		public void ShowPrintDialog()
		{
			if(m_resultsGrid == null) { return; }
			if(m_loading) { return; }
			if(!CanPrint) { return; }
			m_resultsGrid.ShowPrintDialog();
		}
		
		/// <summary>
		/// Shows the options dialog for the ResultsTableViewer control.
		/// </summary>
        public void ShowOptionsDialog()
        {
            // Every option is copied into the dialog and copied back only on OK, so any other
            // result leaves settings unchanged; Invalidate(true) repaints child controls as well,
            // so new colours and toolbar settings show.
            ResultsTableOptionsDialog dialog = new ResultsTableOptionsDialog();
            dialog.ShowToolBar = ToolBarVisible;
            dialog.ToolBarExpandButtonVisible = ToolBarExpandButtonVisible;
            dialog.ToolBarCollapseButtonVisible = ToolBarCollapseButtonVisible;
            dialog.ToolBarRemoveButtonVisible = ToolBarRemoveButtonVisible;
            dialog.ToolBarRenameButtonVisible = ToolBarRenameButtonVisible;
            dialog.ToolBarPropertiesButtonVisible = ToolBarPropertiesButtonVisible;
            dialog.ToolBarColumnsButtonVisible = ToolBarColumnsButtonVisible;
            dialog.ToolBarSortButtonVisible = ToolBarSortButtonVisible;
            dialog.MaximumSort = MaximumSort;
            dialog.ToolBarExportButtonVisible = ToolBarExportButtonVisible;
            dialog.ToolBarPageSetupButtonVisible = ToolBarPageSetupButtonVisible;
            dialog.ToolBarPrintButtonVisible = ToolBarPrintButtonVisible;
            dialog.ToolBarPrintPreviewButtonVisible = ToolBarPrintPreviewButtonVisible;
            dialog.ToolBarOptionsButtonVisible = ToolBarOptionsButtonVisible;
            dialog.ShowToolBarText = ShowToolBarText;
            dialog.ShowToolTips = ShowToolTips;
            dialog.HeaderClickSorting = HeaderClickSorting;
            dialog.HeaderExpandButtonVisible = HeaderExpandButtonVisible;
            dialog.HeaderRemoveButtonVisible = HeaderRemoveButtonVisible;
            dialog.GridForeColor = GridForeColor;
            dialog.GridBackColor = GridBackColor;
            dialog.BackgroundColor = BackgroundColor;
            dialog.GridAltBackColor = GridAltBackColor;

            dialog.ShowDialog(this);
            if (dialog.DialogResult == DialogResult.OK)
            {
                ToolBarVisible = dialog.ShowToolBar;
                ToolBarExpandButtonVisible = dialog.ToolBarExpandButtonVisible;
                ToolBarCollapseButtonVisible = dialog.ToolBarCollapseButtonVisible;
                ToolBarRemoveButtonVisible = dialog.ToolBarRemoveButtonVisible;
                ToolBarRenameButtonVisible = dialog.ToolBarRenameButtonVisible;
                ToolBarPropertiesButtonVisible = dialog.ToolBarPropertiesButtonVisible;
                ToolBarColumnsButtonVisible = dialog.ToolBarColumnsButtonVisible;
                ToolBarSortButtonVisible = dialog.ToolBarSortButtonVisible;
                MaximumSort = dialog.MaximumSort;
                ToolBarExportButtonVisible = dialog.ToolBarExportButtonVisible;
                ToolBarPageSetupButtonVisible = dialog.ToolBarPageSetupButtonVisible;
                ToolBarPrintButtonVisible = dialog.ToolBarPrintButtonVisible;
                ToolBarPrintPreviewButtonVisible = dialog.ToolBarPrintPreviewButtonVisible;
                ToolBarOptionsButtonVisible = dialog.ToolBarOptionsButtonVisible;
                ShowToolBarText = dialog.ShowToolBarText;
                ShowToolTips = dialog.ShowToolTips;
                HeaderClickSorting = dialog.HeaderClickSorting;
                HeaderExpandButtonVisible = dialog.HeaderExpandButtonVisible;
                HeaderRemoveButtonVisible = dialog.HeaderRemoveButtonVisible;
                GridForeColor = dialog.GridForeColor;
                GridBackColor = dialog.GridBackColor;
                BackgroundColor = dialog.BackgroundColor;
                GridAltBackColor = dialog.GridAltBackColor;
                Invalidate(true);
            }
        }

		/// <summary>
		/// Copies to the selected text in the ResultsGrid.
		/// </summary>
		public void Copy()
		{
			if(m_resultsGrid == null) { return; }
			// Copying is ignored while data is loading.
			if(m_loading) { return; }
			m_resultsGrid.Copy();
		}

		#endregion

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
            // Configuration and layout are applied before base.OnLoad raises the Load event, so
            // Load handlers see the configured, aligned control.
            SetupPropertiesFromConfig();
			RealignControls();
			base.OnLoad(e);
		}

		protected override void OnResize(EventArgs e)
		{
			// Any in-place column rename is ended before resizing, and the current column's editor
			// state is refreshed.
			EndRenameColumnInplace(true);
			RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
			base.OnResize(e);
		}

		#endregion
		
		#region Events

		private void MainPanel_Resize(object sender, EventArgs e)
		{
			// The caption follows the panel's client width but never narrows below
			// m_minimumCaptionLabelWidth.
			m_captionLabel.Width = this.m_resultsPanel.ClientSize.Width;
			if(m_captionLabel.Width < m_minimumCaptionLabelWidth) { m_captionLabel.Width = m_minimumCaptionLabelWidth; }
		}

        private void DataGridCellMenu_Popup(object sender, EventArgs e)
        {
            // Row actions are disabled while loading; the options item is enabled at all times.
            m_rowCopyMenuItem.Enabled = CanCopy && !m_loading;
            m_rowUseMenuItem.Enabled = CanCheckUseOnSelectedRows && !m_loading;
            m_rowIgnoreMenuItem.Enabled = CanUncheckUseOnSelectedRows && !m_loading;
            m_cellOptionsMenuItem.Enabled = true;
        }

        private void DataGridColumnMenu_Popup(object sender, EventArgs e)
        {
            // Items acting on the current column are disabled when there is none (index -1) or
            // while loading; the options item is always enabled.
            m_columnSortAscendingMenuItem.Enabled = m_sorter.CanSortColumn(m_resultsGrid.CurrentColumnIndex, true) && !m_loading;
            m_columnSortDescendingMenuItem.Enabled = m_sorter.CanSortColumn(m_resultsGrid.CurrentColumnIndex, false) && !m_loading;
            m_columnSortMenuItem.Enabled = ColumnCount > 0 && !m_loading;
            m_columnExpandMenuItem.Enabled = CanExpandColumn(m_resultsGrid.CurrentColumnIndex) && !m_loading;
            m_columnCollapseMenuItem.Enabled = CanCollapseColumn(m_resultsGrid.CurrentColumnIndex) && !m_loading;
            m_columnRemoveMenuItem.Enabled = CanRemoveColumn(m_resultsGrid.CurrentColumnIndex) && !m_loading;
            m_columnsMenuItem.Enabled = m_dataTable.Columns.Count > 0 && !m_loading;
            m_columnWidthMenuItem.Enabled = m_resultsGrid.CurrentColumnIndex != -1 && !m_loading;
            m_columnRenameMenuItem.Enabled = m_resultsGrid.CurrentColumnIndex != -1 && !m_loading;
            m_columnPropertiesMenuItem.Enabled = m_resultsGrid.CurrentColumnIndex != -1 && !m_loading;
            m_columnOptionsMenuItem.Enabled = true;
        }

        /// <summary>
        /// Each column menu action works on the grid's current column and then refreshes the editor
        /// column state so it matches the change.
        /// </summary>
        private void ExpandColumnMenuItem_Clicked(object sender, EventArgs e)
        {
            m_resultsGrid.ExpandColumn(m_resultsGrid.CurrentColumnIndex);
            RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
        }

        private void CollapseColumnMenuItem_Clicked(object sender, EventArgs e)
        {
            m_resultsGrid.CollapseColumn(m_resultsGrid.CurrentColumnIndex);
            RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
        }

        private void RemoveColumnMenuItem_Clicked(object sender, EventArgs e)
        {
            m_resultsGrid.RemoveColumn(m_resultsGrid.CurrentColumnIndex);
            RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
        }

        private void ColumnsMenuItem_Clicked(object sender, EventArgs e)
        {
            ShowColumnsDialog();
            RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
        }

        private void ColumnWidthMenuItem_Clicked(object sender, EventArgs e)
        {
            ShowColumnWidthDialog(m_resultsGrid.CurrentColumnIndex);
            RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
        }

        private void RenameColumnMenuItem_Clicked(object sender, EventArgs e)
        {
            ShowColumnRenameDialog(m_resultsGrid.CurrentColumnIndex);
            RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
        }

        private void ColumnProperties_Clicked(object sender, EventArgs e)
        {
            ShowColumnPropertiesDialog();
            RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
        }

        private void ColumnOptions_Clicked(object sender, EventArgs e)
        {
            ShowOptionsDialog();
            RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
        }

        private void CaptionLabel_Paint(object sender, PaintEventArgs e)
		{
			// A border is drawn only for FixedSingle style and only when its colour differs from
			// the label background; colours are compared by ARGB because Color equality also
			// compares names.
			if(m_captionLabel == null) { return; }
			if(m_captionBorderStyle != BorderStyle.FixedSingle) { return; }
			if(m_captionBorderColor.ToArgb() == m_captionLabel.BackColor.ToArgb()) { return; }

			Pen borderPen = new Pen(m_captionBorderColor,1f);
			try
			{
				// Right and bottom sit one pixel in because drawn lines include their end pixels.
				// Each line stops one pixel short of the ends, so the four corner pixels stay
				// unpainted.
				Rectangle r = new Rectangle(0,0,this.m_resultsPanel.ClientSize.Width-1,m_captionLabel.Height-1);
				e.Graphics.DrawLine(borderPen,r.Left+1,r.Top,r.Right-1,r.Top);
				e.Graphics.DrawLine(borderPen,r.Left+1,r.Bottom,r.Right-1,r.Bottom);
				e.Graphics.DrawLine(borderPen,r.Left,r.Top+1,r.Left,r.Bottom-1);
				e.Graphics.DrawLine(borderPen,r.Right,r.Top+1,r.Right,r.Bottom-1);
			}
			finally
			{
				if(borderPen != null) { borderPen.Dispose(); }
			}
		}
		
		/// <summary>
		/// Lets other code in the assembly move focus forward or back, as the Tab key would.
		/// </summary>
		internal void Tab(bool forward)
		{
			ProcessTabKey(forward);
		}

        protected override void OnEnabledChanged(EventArgs e)
        {
            // The base handler runs first, then the editor column state is refreshed if the grid
            // exists.
            base.OnEnabledChanged(e);
            if (m_resultsGrid != null)
            {
                RefreshEditorColumnState(m_resultsGrid.CurrentColumnIndex);
            }
        }

		#endregion
	}
}
