/*
 * Lets the user manage the columns of the results grid and export its contents to delimited text
 * or to an Excel workbook. The column dialogs read names and captions from m_resultsGrid and wrap
 * the matching ResultsDataColumn objects in ResultsTablePreference instances. They then write the
 * edits back to the grid and the data table. Export starts at ShowExportDialog, which probes for
 * Excel, settles the file name and format, and then hands off to ExportTextFile or
 * ExportExcelFile; a successful export stores its folder and file name as the next defaults. The
 * older-Excel path writes headers on the calling thread and rows either inline or on a background
 * thread, sharing m_worksheet, m_exportOnlyMarkedAsUse and m_progressDialog with the row writer,
 * where a null m_worksheet is the cancel signal. The export methods do nothing or return false
 * while m_loading is set.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.ResultsVisualization
{
    public partial class ResultsTableViewer : UserControl
    {
        /// <summary>
        /// Changes only the caption shown for a column; the column name passed to the dialog is
        /// left as it is. An out-of-range index, or a column whose caption or name comes back null,
        /// ends the method silently.
        /// </summary>
        public void ShowColumnRenameDialog(int index)
        {
            if (index < 0 || index >= this.ColumnCount)
            {
                return;
            }

            string oldColumnCaption = this.m_resultsGrid.GetCaptionName(index);
            if (oldColumnCaption == null)
            {
                return;
            }

            string columnName = this.m_resultsGrid.GetColumnName(index);
            if (columnName == null)
            {
                return;
            }

            ResultsTableColumnRenameDialog dialog = new ResultsTableColumnRenameDialog(columnName, oldColumnCaption);
            dialog.ShowDialog(this);

            if (dialog.DialogResult == DialogResult.OK)
            {
                // The columnName variable is reused to hold the new caption. A null or empty
                // caption is ignored, so the old caption stays.
                columnName = dialog.ColumnCaption;
                if (columnName != null && columnName.Length != 0)
                {
                    m_resultsGrid.SetCaptionName(index, columnName);
                }
            }
        }

        /// <summary>
        /// Opens the properties dialog for the grid's current column. The overload does the range
        /// check, so an invalid current index does nothing.
        /// </summary>
        public void ShowColumnPropertiesDialog()
        {
            if (this.m_resultsGrid == null)
            {
                return;
            }

            ShowColumnPropertiesDialog(m_resultsGrid.CurrentColumnIndex);
        }

        public void ShowColumnPropertiesDialog(int index)
        {
            if (this.m_resultsGrid == null)
            {
                return;
            }

            if (index < 0 || index >= this.ColumnCount)
            {
                return;
            }

            // The data column is looked up by name and wrapped in a preference. After OK it is
            // looked up again, and the edited settings are pushed into both the data column and
            // the grid column. Then the grid and its child controls are repainted.
            string columnName = this.m_resultsGrid.GetColumnName(index);
            ResultsTablePreference pref = new ResultsTablePreference(this.m_resultsGrid.FindDataColumn(columnName));
            if (pref.ShowDialog(this.m_resultsGrid) == DialogResult.OK)
            {
                pref.UpdateDataColumn(this.m_resultsGrid.FindDataColumn(columnName), this.m_resultsGrid.FindColumn(columnName));
                this.m_resultsGrid.Invalidate(true);
            }
        }

        /// <summary>
        /// Builds two lists of ResultsTablePreference for the columns dialog: data-table columns
        /// not shown in the grid, sorted by name, and the shown columns in grid order. c_useColumn
        /// is left out of both lists. On OK the grid columns are rebuilt from the dialog's chosen
        /// fields.
        /// </summary>
        public void ShowColumnsDialog()
        {
            if (!this.CanDialogColumns)
            {
                return;
            }

            ArrayList available = new ArrayList();
            ArrayList visible = new ArrayList();

            for (int i = 0; i < this.m_dataTable.Columns.Count; i++)
            {
                string column = this.m_dataTable.Columns[i].ColumnName;
                // A data-table column counts as available only when the grid has no column with
                // that name.
                if (column != c_useColumn && this.m_resultsGrid.FindColumnIndex(column) == -1)
                {
                    // Insertion sort by name: the new preference goes before the first entry whose
                    // Name sorts after it. Example: with available = [Alpha, Gamma], "Beta"
                    // compares greater than Alpha and less than Gamma, so it is inserted at index
                    // 1.
                    bool inserted = false;
                    for (int j = 0; j < available.Count; j++)
                    {
                        ResultsTablePreference pref = available[j] as ResultsTablePreference;
                        if (pref != null)
                        {
                            if (String.Compare(column, pref.Name) < 0)
                            {
                                ResultsDataColumn dataColumn = this.m_dataTable.Columns[column] as ResultsDataColumn;
                                if (dataColumn != null)
                                {
                                    available.Insert(j, new ResultsTablePreference(dataColumn));
                                }
                                // Columns that are not ResultsDataColumn are skipped on both
                                // paths. Setting inserted here also keeps them from being appended
                                // below.
                                inserted = true;
                                break;
                            }
                        }
                    }
                    // No existing entry sorts after this name, or the list is empty, so the
                    // preference goes at the end.
                    if (!inserted)
                    {
                        ResultsDataColumn dataColumn = this.m_dataTable.Columns[column] as ResultsDataColumn;
                        if (dataColumn != null)
                        {
                            available.Add(new ResultsTablePreference(dataColumn));
                        }
                    }
                }
            }

            // Visible columns keep the grid's left-to-right order.
            for (int i = 0; i < this.ColumnCount; i++)
            {
                string column = this.m_resultsGrid.GetColumnName(i);
                if (column != c_useColumn)
                {
                    ResultsDataColumn dataColumn = this.m_dataTable.Columns[column] as ResultsDataColumn;
                    if (dataColumn != null)
                    {
                        visible.Add(new ResultsTablePreference(dataColumn));
                    }
                }
            }

            ResultsTableColumnsDialog dialog = new ResultsTableColumnsDialog(this, available, visible);
            dialog.ShowDialog(this);
            if (dialog.DialogResult == DialogResult.OK)
            {
                // dialog.Fields replaces the visible list with the user's chosen fields and order.
                // The selected column is compared with == against each of these preferences below.
                visible = dialog.Fields;
                ResultsTablePreference newSelectedColumn = dialog.SelectedColumn;
                // The grid columns are cleared and rebuilt. fieldLength is the column count left
                // after clearing and serves as the insertion offset.
                this.m_resultsGrid.ClearColumns();
                int fieldLength = this.m_resultsGrid.ColumnCount;
                // Preferences of the columns that are not shown are registered with the grid and
                // applied to their data columns, but no grid column is inserted for them.
                for (int i = 0; i < available.Count; i++)
                {
                    ResultsTablePreference pref = (ResultsTablePreference)available[i];
                    this.m_resultsGrid.Preferences.Add(pref);

                    ResultsDataColumn dataColumn = this.m_dataTable.Columns[pref.Name] as ResultsDataColumn;
                    if (dataColumn != null)
                    {
                        pref.UpdateDataColumn(dataColumn);
                    }
                }

                // Each chosen field is marked visible, registered, applied to its data column and
                // inserted as a grid column in dialog order. The field matching the dialog's
                // selected column becomes the current column.
                for (int i = 0; i < visible.Count; i++)
                {
                    ResultsTablePreference pref = (ResultsTablePreference)visible[i];
                    pref.Visible = true;
                    this.m_resultsGrid.Preferences.Add(pref);

                    ResultsDataColumn dataColumn = this.m_dataTable.Columns[pref.Name] as ResultsDataColumn;
                    if (dataColumn != null)
                    {
                        pref.UpdateDataColumn(dataColumn);
                    }

                    this.m_resultsGrid.InsertColumn(i + fieldLength, pref.Name);
                    if (newSelectedColumn == pref)
                    {
                        this.m_resultsGrid.CurrentColumnIndex = i;
                    }
                }
            }
        }

        /// <summary>
        /// Remembered directory for the export dialog; an empty value leaves the dialog's own
        /// initial directory. Null is rejected. The change event fires only when the value differs,
        /// including when ShowExportDialog stores the folder of a successful export.
        /// </summary>
        [DefaultValue("")]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("Provides a default directory for exporting results table information to a file.")]
        public string DefaultExportDirectory
        {
            get
            {
                return this.m_defaultExportDirectory;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("DefaultExportDirectory", ResMgr.ArgumentStringCannotBeNull("DefaultExportDirectory"));
                }
                if (value != this.m_defaultExportDirectory)
                {
                    this.m_defaultExportDirectory = value;
                    OnDefaultExportDirectoryChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Handlers are kept in the fr delegate field, which OnDefaultExportDirectoryChanged
        /// invokes.
        /// </summary>
        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the DefaultExportDirectory property on the results table changes.")]
        public event EventHandler DefaultExportDirectoryChanged
        {
            add
            {
                fr += value;
            }
            remove
            {
                fr -= value;
            }
        }

        /// <summary>
        /// Raises DefaultExportDirectoryChanged when any handler is attached. Overrides should call
        /// the base method to keep the event raised.
        /// </summary>
        protected virtual void OnDefaultExportDirectoryChanged(EventArgs e)
        {
            if (fr != null)
            {
                fr(this, e);
            }
        }

        /// <summary>
        /// Remembered file name for the export dialog; its extension picks the initially selected
        /// filter, and an empty value falls back to the name ResultsTable. Null is rejected, and
        /// the event fires only on a real change.
        /// </summary>
        [DefaultValue("ResultsTable")]
        [Category("Behavior")]
        [Browsable(true)]
        [Description("Provides a default file name for exporting the results table to file.")]
        public string DefaultExportFile
        {
            get
            {
                return this.m_defaultExportFile;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("DefaultExportFile", ResMgr.ArgumentStringCannotBeNull("DefaultExportFile"));
                }
                if (value != this.m_defaultExportFile)
                {
                    this.m_defaultExportFile = value;
                    OnDefaultExportFileChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Handlers are kept in the fs delegate field, which OnDefaultExportFileChanged invokes.
        /// </summary>
        [Category("Property Changed")]
        [Browsable(true)]
        [Description("Occurs when the DefaultExportFile property on the results table changes.")]
        public event EventHandler DefaultExportFileChanged
        {
            add
            {
                fs += value;
            }
            remove
            {
                fs -= value;
            }
        }

        /// <summary>
        /// Raises DefaultExportFileChanged when any handler is attached.
        /// </summary>
        protected virtual void OnDefaultExportFileChanged(EventArgs e)
        {
            if (fs != null)
            {
                fs(this, e);
            }
        }

        /// <summary>
        /// Decides whether to offer the Excel format before showing the dialog. The older-Excel
        /// probe runs first, and only if it throws is the newer probe tried. If that one also
        /// throws, Excel stays off. When the older probe returns false without throwing, the newer
        /// probe is not consulted.
        /// </summary>
        public void ShowExportDialog(bool onlyMarkedAsUse)
        {
            if (this.m_loading)
            {
                return;
            }

            bool useExcel = false;
            try
            {
                useExcel = this.OldExcelPresent;
            }
            catch (FileNotFoundException)
            {
                try
                {
                    useExcel = this.NewExcelPresent;
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
                try
                {
                    useExcel = this.NewExcelPresent;
                }
                catch (Exception)
                {
                }
            }

            ShowExportDialog(onlyMarkedAsUse, useExcel);
        }

        /// <summary>
        /// Shows the save dialog and adjusts the chosen name to match the selected filter. It asks
        /// before overwriting, then exports in the chosen format. On success it stores the folder
        /// and file name as the next defaults.
        /// </summary>
        private void ShowExportDialog(bool onlyMarkedAsUse, bool useExcel)
        {
            if (this.m_loading)
            {
                return;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();

            // The offset, if Excel is used, is 1; if not, it's 0
            int fileFilterOffset = 0;
            if (useExcel)
            {
                fileFilterOffset = 1;
            }

            // The Excel entry is put first only when Excel is offered, and that is what shifts
            // every other filter index by one.
            string excelFilter = string.Empty;
            if (useExcel)
            {
                excelFilter = ResMgr.FileDialogExcelFiles + " (*.xls)|*.xls|";
            }
            saveFileDialog.Title = ResMgr.FileDialogTitle;
            // FilterIndex is one-based. With Excel the filters are xls=1, txt=2, csv=3, all=4 and
            // the offset is 1; without Excel they are txt=1, csv=2, all=3 and the offset is 0. So
            // the offset itself is Excel, offset+1 text, offset+2 CSV and offset+3 All files.
            saveFileDialog.Filter = excelFilter + ResMgr.FileDialogTextFiles + " (*.txt)|*.txt|" + ResMgr.FileDialogCsvFiles + " (*.csv)|*.csv|" + ResMgr.FileDialogAllFiles + " (*.*)|*.*";
            if (this.m_defaultExportDirectory.Length != 0)
            {
                saveFileDialog.InitialDirectory = this.m_defaultExportDirectory;
            }

            // With no remembered file the name is ResultsTable. Excel is preselected when offered,
            // and CSV otherwise.
            if (this.m_defaultExportFile.Length == 0)
            {
                saveFileDialog.FileName = "ResultsTable";
                if (useExcel)
                {
                    saveFileDialog.DefaultExt = "xls";
                    saveFileDialog.FilterIndex = fileFilterOffset;
                }
                else
                {
                    saveFileDialog.DefaultExt = "csv";
                    saveFileDialog.FilterIndex = fileFilterOffset + 2;
                }
            }
            else
            {
                // A remembered name selects the filter by its extension. .xls selects Excel only
                // when Excel is offered. Any other extension, or .xls without Excel, selects All
                // files with a txt default extension.
                saveFileDialog.FileName = this.m_defaultExportFile;
                if (useExcel && this.m_defaultExportFile.EndsWith(".xls"))
                {
                    saveFileDialog.DefaultExt = "xls";
                    saveFileDialog.FilterIndex = fileFilterOffset;
                }
                else if (this.m_defaultExportFile.EndsWith(".txt"))
                {
                    saveFileDialog.DefaultExt = "txt";
                    saveFileDialog.FilterIndex = fileFilterOffset + 1;
                }
                else if (this.m_defaultExportFile.EndsWith(".csv"))
                {
                    saveFileDialog.DefaultExt = "csv";
                    saveFileDialog.FilterIndex = fileFilterOffset + 2;
                }
                else
                {
                    saveFileDialog.DefaultExt = "txt";
                    saveFileDialog.FilterIndex = fileFilterOffset + 3;
                }
            }

            saveFileDialog.AddExtension = true;
            // The dialog's own overwrite prompt is off because the name can still change below;
            // the overwrite check is made after the name is adjusted.
            saveFileDialog.OverwritePrompt = false;

            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            string fileName = saveFileDialog.FileName.Trim();
            int filterIndex = saveFileDialog.FilterIndex;
            string newDirectory = null;
            string newFileName = null;

            // Handle the scenario where we'll get a quoted string with one file name
            if (fileName.Length > 2 && fileName.StartsWith("\"") && fileName.EndsWith("\""))
            {
                // A quoted name is used as typed, with the quotes removed, and skips the extension
                // fixes below.
                fileName = fileName.Substring(1, fileName.Length - 2);
            }
            else if (useExcel && filterIndex == fileFilterOffset)
            {
                // Excel filter: .xls is appended unless already present. A trailing dot gets only
                // the letters, so "data." becomes "data.xls".
                if (!fileName.EndsWith(".xls"))
                {
                    if (fileName.EndsWith("."))
                    {
                        fileName += "xls";
                    }
                    else
                    {
                        fileName += ".xls";
                    }
                }
            }
            else if (filterIndex == fileFilterOffset + 2)
            {
                // CSV filter: a name ending in .csv or .txt is kept as typed. Otherwise .csv is
                // appended, so "run1" becomes "run1.csv".
                if (!fileName.EndsWith(".csv") && !fileName.EndsWith(".txt"))
                {
                    if (fileName.EndsWith("."))
                    {
                        fileName += "csv";
                    }
                    else
                    {
                        fileName += ".csv";
                    }
                }
            }
            else if (!fileName.EndsWith(".xls") && !fileName.EndsWith(".txt"))
            {
                // Text and All files filters keep names ending in .xls or .txt and append .txt to
                // the rest. A .xls name here is later written as tab-separated text after a
                // warning.
                if (fileName.EndsWith("."))
                {
                    fileName += "txt";
                }
                else
                {
                    fileName += ".txt";
                }
            }

            string onlyFileName = System.IO.Path.GetFileName(fileName);
            // The overwrite question defaults to No, and any answer but Yes cancels the export.
            if (File.Exists(fileName))
            {
                string msgBoxCaption = ResMgr.TableViewExportToFileCaption;
                DialogResult msgBoxResult = MessageBox.Show(this, ResMgr.FileAlreadyExistsPrompt(onlyFileName), msgBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (msgBoxResult != DialogResult.Yes)
                {
                    return;
                }
            }

            // The format follows the filter, not the extension. The Excel filter goes to
            // ExportExcelFile, and CSV uses the current culture's list separator. The remaining
            // filters write tab-separated text.
            if (useExcel && filterIndex == fileFilterOffset)
            {
                if (ExportExcelFile(fileName, onlyMarkedAsUse))
                {
                    newDirectory = Path.GetDirectoryName(fileName);
                    newFileName = Path.GetFileName(fileName);
                }
            }
            else if (filterIndex == fileFilterOffset + 2)
            {
                string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                if (ExportTextFile(fileName, separator, onlyMarkedAsUse, this.m_includeHeaders))
                {
                    newDirectory = Path.GetDirectoryName(fileName);
                    newFileName = Path.GetFileName(fileName);
                }
            }
            else
            {
                // Writing tab-separated text under a .xls name first asks for confirmation, with
                // Yes as the default button.
                if (fileName.EndsWith(".xls"))
                {
                    DialogResult saveConfirmation = MessageBox.Show(this, ResMgr.LossOfExcelFormatInformationPrompt(onlyFileName, ResMgr.TabDelimitedFileFormatType), ResMgr.TableViewExportToFileCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    if (saveConfirmation != DialogResult.Yes)
                    {
                        return;
                    }
                }
                if (ExportTextFile(fileName, "\t", onlyMarkedAsUse, this.m_includeHeaders))
                {
                    newDirectory = Path.GetDirectoryName(fileName);
                    newFileName = Path.GetFileName(fileName);
                }
            }
            // newDirectory and newFileName stay null when the export failed, so the defaults
            // change only after a successful write. Assigning them through the properties raises
            // their change events.
            if (newDirectory != null)
            {
                this.DefaultExportDirectory = newDirectory;
            }
            if (newFileName != null)
            {
                this.DefaultExportFile = newFileName;
            }
        }

        /// <summary>
        /// Writes the grid to a delimited text file and returns true on success. Any exception,
        /// including I/O errors, is shown in a message box and yields false.
        /// m_exportOnlyMarkedAsUse is stored for the row calls, and the wait cursor is restored in
        /// every case.
        /// </summary>
        public bool ExportTextFile(string fileName, string separator, bool onlyMarkedAsUse, bool includeHeaders)
        {
            if (this.m_loading)
            {
                return false;
            }

            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // An existing file is deleted first. When called from ShowExportDialog, the
                // overwrite has already been confirmed.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                int columnCount = this.m_resultsGrid.ColumnCount;
                int rowCount = this.m_resultsGrid.RowCount;

                this.m_exportOnlyMarkedAsUse = onlyMarkedAsUse;

                StreamWriter writer = new StreamWriter(fileName);
                // The header row uses captions rather than column names and skips c_useColumn.
                // firstColumn puts separators only between written values.
                if (includeHeaders)
                {
                    bool firstColumn = true;
                    for (int i = 0; i < columnCount; i++)
                    {
                        if (GetColumnName(i) != c_useColumn)
                        {
                            if (!firstColumn)
                            {
                                writer.Write(separator);
                            }
                            writer.Write(GetCaptionName(i));
                            firstColumn = false;
                        }
                    }
                    writer.WriteLine(String.Empty);
                }
                for (int i = 0; i < rowCount; i++)
                {
                    // A null result from GetRowValues writes no line for that row. Every written
                    // value is quoted as needed for the separator.
                    object[] values = this.m_resultsGrid.GetRowValues(i, this.m_exportOnlyMarkedAsUse);
                    if (values != null)
                    {
                        bool firstColumn = true;
                        foreach (object value in values)
                        {
                            if (!firstColumn)
                            {
                                writer.Write(separator);
                            }
                            writer.Write(QuoteTextValue(value.ToString(), separator));
                            firstColumn = false;
                        }
                        writer.WriteLine(String.Empty);
                    }
                }
                writer.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ResMgr.FileDialogCouldNotSaveFile(ex.Message), ResMgr.FileDialogCouldNotSaveFileMsgBoxCaption(System.IO.Path.GetFileName(fileName)));
                Cursor.Current = oldCursor;
                return false;
            }
            finally
            {
                Cursor.Current = oldCursor;
            }

            return true;
        }

        /// <summary>
        /// Wraps a value in double quotes when it contains the separator, a double quote, CR or LF,
        /// and doubles any inner quotes. Example with separator ",": a,"b" becomes "a,""b""", while
        /// plain text is returned unchanged. An empty separator never counts as present.
        /// </summary>
        private static string QuoteTextValue(string text, string separator)
        {
            bool hasSeparator = separator.Length != 0 && text.IndexOf(separator, StringComparison.Ordinal) >= 0;
            if (hasSeparator || text.IndexOf('"') >= 0 || text.IndexOf('\r') >= 0 || text.IndexOf('\n') >= 0)
            {
                return "\"" + text.Replace("\"", "\"\"") + "\"";
            }
            return text;
        }

        /// <summary>
        /// Writes an Excel workbook. The older interop is preferred when its probe returns true,
        /// and the newer one is used when the older probe throws and the newer probe succeeds.
        /// Returns false while loading or when neither applies. m_exportOnlyMarkedAsUse is set
        /// first for the row writers.
        /// </summary>
        public bool ExportExcelFile(string fileName, bool onlyMarkedAsUse)
        {
            if (this.m_loading)
            {
                return false;
            }

            bool useExcel = false, useNewExcel = false;
            this.m_exportOnlyMarkedAsUse = onlyMarkedAsUse;
            try
            {
                useExcel = this.OldExcelPresent;
            }
            catch (FileNotFoundException)
            {
                try
                {
                    useNewExcel = this.NewExcelPresent;
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
                try
                {
                    useNewExcel = this.NewExcelPresent;
                }
                catch (Exception)
                {
                }
            }
 
            if (useExcel)
            {
                return this.OldExportExcelFile(fileName);
            }
            else if (useNewExcel)
            {
                return this.NewExportExcelFile(fileName);
            }
 
            return false;
        }

        #region Excel

        /// <summary>
        /// Closes the progress dialog from any thread; off the UI thread it goes back through
        /// m_closeProgressDelegate via Invoke. Setting DialogResult to OK before closing keeps
        /// OldExportExcelFile off its cancel path.
        /// </summary>
        private void CloseProgressDialog()
        {
            if (this.m_progressDialog != null)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(this.m_closeProgressDelegate);
                }
                else
                {
                    this.m_progressDialog.DialogResult = DialogResult.OK;
                    this.m_progressDialog.Close();
                }
            }
        }

        /// <summary>
        /// Moves the progress bar to the given source row, marshalling through
        /// m_updateProgressDelegate when called from the worker thread. With no dialog open, as in
        /// an inline export, it does nothing.
        /// </summary>
        private void UpdateProgressDialog(int row)
        {
            if (this.m_progressDialog != null)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(this.m_updateProgressDelegate, new object[] { row });
                }
                else
                {
                    this.m_progressDialog.Value = row;
                }
            }
        }

        /// <summary>
        /// Writes data rows to m_worksheet with the older interop, either on the worker thread or
        /// inline. Row 1 holds the headers, so data starts at row 2. Each exported row gets the
        /// grid font, alternating back colors and light gray borders. A null m_worksheet is the
        /// cancel signal, checked after each exported row.
        /// </summary>
        private void ThreadSafeOldExcelExportRows()
        {
            DateTime startSaveTime = DateTime.Now;
            int destRow = 2;

            try
            {
                bool alternate = true;
                int rowCount = this.m_resultsGrid.RowCount;

                Excel._Worksheet worksheet = (Excel._Worksheet)this.m_worksheet;
                for (int sourceRow = 0; sourceRow < rowCount; sourceRow++)
                {
                    // Values are fetched with the c_maxTextSaveForExcel text limit. A null result
                    // means the row is not exported and takes no worksheet row.
                    object[] values = this.m_resultsGrid.GetRowValues(sourceRow, c_maxTextSaveForExcel, this.m_exportOnlyMarkedAsUse);
                    if (values != null)
                    {
                        // Rows past 65536 are counted but not written, so destRow still shows how
                        // many rows would have been needed.
                        if (destRow <= 65536)
                        {
                            // Put the data in there ...
                            Excel.Range range = worksheet.get_Range(ColumnRangeSpec(destRow, 1), ColumnRangeSpec(destRow, values.Length));
                          
                            // The row spans columns 1 through values.Length. alternate starts
                            // true, so the first exported row uses GridBackColor, the next
                            // GridAltBackColor, and so on.
                            range.Value = values;
                            
                            Excel.Interior interior = range.Interior;
                            if (alternate)
                            {
                                interior.Color = ColorToExcelColor(this.GridBackColor);
                            }
                            else
                            {
                                interior.Color = ColorToExcelColor(this.GridAltBackColor);
                            }
                            alternate = !alternate;

                            Excel.Font font = range.Font;
                            font.Name = this.GridFont.Name;
                            font.Size = this.GridFont.Size;
                            font.Color = ColorToExcelColor(this.GridForeColor);

                            Excel.Borders border = range.Borders;
                            border.LineStyle = Excel.XlLineStyle.xlContinuous;
                            border.Color = ColorToExcelColor(Color.LightGray);
                        }

                        destRow++;

                        // Someone cancelled
                        if (this.m_worksheet == null)
                        {
                            return;
                        }
                    }

                    // Progress is reported for every source row, skipped ones included, matching
                    // the dialog's range of 0 to RowCount.
                    UpdateProgressDialog(sourceRow);
                }
            }
            finally
            {
                // This block also runs after a cancel. Total time is padded to at least 500 ms
                // before the dialog closes; a 120 ms export, for example, sleeps another 380 ms.
                TimeSpan span = DateTime.Now.Subtract(startSaveTime);
                if (span.TotalMilliseconds < 500)
                {
                    Thread.Sleep(500 - (int)span.TotalMilliseconds);
                }
                // When rows were dropped, the user is told destRow - 1, the last worksheet row
                // needed including the header. For example, 70000 exported rows leave destRow at
                // 70002 and report 70001.
                if (destRow > 65536)
                {
                    MessageBox.Show(this.m_progressDialog, ResMgr.TooManyRowsForExcelPrompt(destRow - 1), ResMgr.TableViewExportToFileCaption);
                }
                CloseProgressDialog();
            }
        }

        /// <summary>
        /// This function works for Excel 2000 and 2003; Excel 2007 and 2010 deviate from this 
        /// model and are no longer supported by this function.
        /// </summary>
        /// <remarks>
        /// Excel version 2003 has a constraint of 65536 rows per worksheet and version 2010 a 
        /// constraint of 1048576 rows per worksheet. This function does not take into account
        /// Excel 2010, therefore any data beyond row #65536 will be truncated per this function.
        /// </remarks>
        internal bool OldExportExcelFile(string fileName)
        {
            if (this.m_loading)
            {
                return false;
            }

            bool success = true;
            object missingOptional = Missing.Value;
            Excel.Application excelApplication = null;

            // Excel is started through COM. Any failure to create it returns false without a
            // message.
            try
            {
                excelApplication = new Excel.ApplicationClass();
            }
            catch
            {
            }
            if (excelApplication == null)
            {
                return false;
            }

            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The wait cursor is restored in finally even when a missing workbook collection,
                // workbook, sheet collection or first sheet makes this return false.
                Excel.Workbooks workbooks = excelApplication.Workbooks;
                if (workbooks == null)
                {
                    return false;
                }

                Excel._Workbook workbook = workbooks.Add(missingOptional);
                if (workbook == null)
                {
                    return false;
                }

                Excel.Sheets sheets = workbook.Worksheets;
                if (sheets == null)
                {
                    return false;
                }

                // The first sheet is kept in m_worksheet, which the row writer shares and which
                // also serves as its cancel flag.
                this.m_worksheet = (Excel._Worksheet)sheets.get_Item(1);
                if (this.m_worksheet == null)
                {
                    return false;
                }

                // Any existing file is removed before SaveAs writes it.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                int fieldLength = this.m_resultsGrid.ColumnCount;
                int rowLength = this.m_resultsGrid.RowCount;

                int writeColumn = 1;

                // At most 256 source columns get headers, the column limit of worksheets in these
                // Excel versions.
                if (fieldLength > 256)
                {
                    fieldLength = 256;
                }
                // writeColumn advances only for written headers, so skipping c_useColumn keeps the
                // headers contiguous from the first column. Each header cell gets the header
                // colors, a bold header font, the grid column's width in characters and light gray
                // borders.
                for (int sourceColumn = 0; sourceColumn < fieldLength; sourceColumn++)
                {
                    if (GetColumnName(sourceColumn) != c_useColumn)
                    {
                        string captionName = m_resultsGrid.GetCaptionName(sourceColumn);
                        Excel.Range range = ((Excel._Worksheet)this.m_worksheet).get_Range(ColumnRangeSpec(1, writeColumn), ColumnRangeSpec(1, writeColumn));
                        
                        Excel.Interior interior = range.Interior;
                        interior.Color = ColorToExcelColor(this.HeaderBackColor);

                        range.Value = captionName;

                        Excel.Font font = range.Font;
                        font.Bold = true;
                        font.Name = this.HeaderFont.Name;
                        font.Size = this.HeaderFont.Size;
                        font.Color = ColorToExcelColor(this.HeaderForeColor);

                        range.ColumnWidth = m_resultsGrid.GetColumnWidthInCharacters(sourceColumn);

                        Excel.Borders border = range.Borders;
                        border.LineStyle = Excel.XlLineStyle.xlContinuous;
                        border.Color = ColorToExcelColor(Color.LightGray);

                        writeColumn++;
                    }
                }

                // More than 75 rows are written on a background thread while a modal progress
                // dialog runs here. Smaller tables are written inline with no dialog.
                if (rowLength > 75)
                {
                    Thread worker = new Thread(new ThreadStart(this.ThreadSafeOldExcelExportRows));
                    worker.Name = "Export to Excel";
                    worker.Priority = ThreadPriority.Normal;
                    worker.IsBackground = true;

                    this.m_progressDialog = new ResultsReplayProgressDialog(0, rowLength);
                    try
                    {
                        worker.Start();
                        this.m_progressDialog.ShowDialog(this);
                        // A Cancel result clears m_worksheet so the worker stops after its current
                        // row, then waits 100 ms and aborts the worker if it is still alive. It
                        // then closes the workbook unsaved, quits Excel and returns false.
                        if (this.m_progressDialog.DialogResult == DialogResult.Cancel)
                        {
                            this.m_worksheet = null;

                            Thread.Sleep(100);
                            try
                            {
                                if (worker.IsAlive)
                                {
                                    worker.Abort();
                                }
                            }
                            catch
                            {
                            }

                            workbook.Close(false, missingOptional, missingOptional);
                            if (excelApplication != null)
                            {
                                excelApplication.Quit();
                            }
                            return false;
                        }
                    }
                    catch (Exception)
                    {
                        // If starting the thread or showing the dialog throws, the rows are
                        // written inline instead.
                        ThreadSafeOldExcelExportRows();
                    }
                    finally
                    {
                        // The dialog is disposed and cleared, so UpdateProgressDialog and
                        // CloseProgressDialog become no-ops afterwards.
                        this.m_progressDialog.Dispose();
                        this.m_progressDialog = null;
                    }
                }
                else
                {
                    ThreadSafeOldExcelExportRows();
                }

                try
                {
                    // Must stay as optional missing values.
                    workbook.SaveAs(fileName, missingOptional, missingOptional, missingOptional, missingOptional, missingOptional, Excel.XlSaveAsAccessMode.xlNoChange, Excel.XlSaveConflictResolution.xlLocalSessionChanges, true, missingOptional, missingOptional);
                    DialogResult viewInExcel = MessageBox.Show(this, ResMgr.TableViewExcelPrompt, ResMgr.TableViewExportToFileCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    // Yes makes Excel visible and returns at once, leaving the workbook open and
                    // Excel running. Otherwise the workbook is closed without saving again, and
                    // Excel is quit below.
                    if (viewInExcel == DialogResult.Yes)
                    {
                        excelApplication.Visible = true;
                        return true;
                    }
                }
                catch (COMException ex)
                {
                    // A COM error from SaveAs is shown and sets success to false, but the workbook
                    // is still closed afterwards.
                    MessageBox.Show(this, ResMgr.FileDialogCouldNotSaveFile(ex.Message), ResMgr.FileDialogCouldNotSaveFileMsgBoxCaption(System.IO.Path.GetFileName(fileName)));
                    success = false;
                }

                workbook.Close(false, missingOptional, missingOptional);
            }
            catch (Exception ex)
            {
                // Any other error is shown with the generic save-error caption.
                MessageBox.Show(this, ex.Message, ResMgr.FileSaveErrorMsgBoxCaption);
                success = false;
            }
            finally
            {
                Cursor.Current = oldCursor;
            }

            // Quits Excel after the save attempt or a caught error. The cancel and view-in-Excel
            // paths return before this point.
            if (excelApplication != null)
            {
                excelApplication.Quit();
            }
            return success;
        }

        /// <summary>
        /// Does the same job as ThreadSafeOldExcelExportRows, built on the
        /// Microsoft.Office.Interop.Excel types. It writes data from row 2 with the 65536-row cap
        /// and alternating colors. It uses the same m_worksheet cancel signal, the same 500 ms
        /// minimum and the same closing steps.
        /// </summary>
        private void ThreadSafeNewExcelExportRows()
        {
            DateTime startSaveTime = DateTime.Now;
            int destRow = 2;

            try
            {
                bool alternate = true;
                int rowCount = this.m_resultsGrid.RowCount;

                Microsoft.Office.Interop.Excel._Worksheet worksheet = (Microsoft.Office.Interop.Excel._Worksheet)this.m_worksheet;
                for (int sourceRow = 0; sourceRow < rowCount; sourceRow++)
                {
                    object[] values = this.m_resultsGrid.GetRowValues(sourceRow, c_maxTextSaveForExcel, this.m_exportOnlyMarkedAsUse);
                    if (values != null)
                    {
                        if (destRow <= 65536)
                        {
                            // Put the data in there ...
                            Microsoft.Office.Interop.Excel.Range range = worksheet.get_Range(ColumnRangeSpec(destRow, 1), ColumnRangeSpec(destRow, values.Length));

                            // Cells are filled through Value2, where the older writer sets Value.
                            range.Value2 = values;

                            Microsoft.Office.Interop.Excel.Interior interior = range.Interior;
                            if (alternate)
                            {
                                interior.Color = ColorToExcelColor(this.GridBackColor);
                            }
                            else
                            {
                                interior.Color = ColorToExcelColor(this.GridAltBackColor);
                            }
                            alternate = !alternate;

                            Microsoft.Office.Interop.Excel.Font font = range.Font;
                            font.Name = this.GridFont.Name;
                            font.Size = this.GridFont.Size;
                            font.Color = ColorToExcelColor(this.GridForeColor);

                            Microsoft.Office.Interop.Excel.Borders border = range.Borders;
                            border.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous;
                            border.Color = ColorToExcelColor(Color.LightGray);
                        }

                        destRow++;

                        // Someone cancelled
                        if (this.m_worksheet == null)
                        {
                            return;
                        }
                    }

                    // Progress is reported for every source row, skipped ones included.
                    UpdateProgressDialog(sourceRow);
                }
            }
            finally
            {
                TimeSpan span = DateTime.Now.Subtract(startSaveTime);
                if (span.TotalMilliseconds < 500)
                {
                    Thread.Sleep(500 - (int)span.TotalMilliseconds);
                }
                // When rows were dropped, the reported count is destRow - 1, the last row needed
                // including the header.
                if (destRow > 65536)
                {
                    MessageBox.Show(this.m_progressDialog, ResMgr.TooManyRowsForExcelPrompt(destRow - 1), ResMgr.TableViewExportToFileCaption);
                }
                CloseProgressDialog();
            }
        }

        #endregion
    }
}
