// Stand-in for the Excel interop assemblies (the Excel host over COM, in both namespaces the
// callers use: the old "Excel" and Microsoft.Office.Interop.Excel). Excel itself is not rebuilt:
// a workbook is one sheet of cells kept in memory; cell formats are only held; SaveAs writes the
// cells it was given to the named file as tab-delimited text, one line per row from row 1 to the
// last row used, and one field per column from A to the last column used.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>The cells of one worksheet, shared by both interop namespaces.</summary>
    internal class CellStore
    {
        private readonly Dictionary<long, object> m_cells = new Dictionary<long, object>();
        private int m_rows, m_columns;

        /// <summary>Parses an A1-style reference ("B12") into 1-based row and column.</summary>
        internal static void Parse(object reference, out int row, out int column)
        {
            // Only plain references such as B12 parse here. Excel also takes absolute ones such as
            // $B$12, and range text such as A1:B2 as one argument, but here both fail in int.Parse
            // below.
            string text = Convert.ToString(reference, CultureInfo.InvariantCulture).ToUpperInvariant();
            int i = 0;
            column = 0;
            while (i < text.Length && text[i] >= 'A' && text[i] <= 'Z')
            {
                column = column * 26 + (text[i++] - 'A' + 1);
            }
            row = int.Parse(text.Substring(i), CultureInfo.InvariantCulture);
            if (row < 1 || column < 1)
            {
                throw new ArgumentException("Bad cell reference: " + text);
            }
        }

        /// <summary>Sets the cells from the first to the last reference: an array fills them
        /// row by row, any other value goes into every cell.</summary>
        internal void Set(object first, object last, object value)
        {
            int r1, c1, r2, c2;
            Parse(first, out r1, out c1);
            Parse(last ?? first, out r2, out c2);
            Array values = value as Array;
            int n = 0;
            for (int r = Math.Min(r1, r2); r <= Math.Max(r1, r2); r++)
            {
                for (int c = Math.Min(c1, c2); c <= Math.Max(c1, c2); c++)
                {
                    object cell = value;
                    if (values != null)
                    {
                        // A one-dimensional array is spread row by row over the whole range, and
                        // cells past its end get null. Excel instead repeats a one-dimensional
                        // array on each row and shows #N/A past its end.
                        cell = n < values.Length ? values.GetValue(n) : null;
                        n++;
                    }
                    m_cells[((long)r << 16) | (uint)c] = cell;
                    m_rows = Math.Max(m_rows, r);
                    m_columns = Math.Max(m_columns, c);
                }
            }
        }

        internal void Save(string fileName)
        {
            StringBuilder text = new StringBuilder();
            for (int r = 1; r <= m_rows; r++)
            {
                for (int c = 1; c <= m_columns; c++)
                {
                    object cell;
                    if (c > 1)
                    {
                        text.Append('\t');
                    }
                    if (m_cells.TryGetValue(((long)r << 16) | (uint)c, out cell))
                    {
                        text.Append(Convert.ToString(cell, CultureInfo.InvariantCulture).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' '));
                    }
                }
                text.Append("\r\n");
            }
            File.WriteAllText(fileName, text.ToString());
        }
    }

    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115, xlDot = -4118, xlLineStyleNone = -4142 }
    public enum XlSaveAsAccessMode { xlExclusive = 3, xlNoChange = 1, xlShared = 2 }
    public enum XlSaveConflictResolution { xlLocalSessionChanges = 2, xlOtherSessionChanges = 3, xlUserResolution = 1 }

    public interface Application
    {
        Workbooks Workbooks { get; }
        bool Visible { get; set; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks m_workbooks = new Workbooks();
        public Workbooks Workbooks { get { return m_workbooks; } }
        public bool Visible { get; set; }
        /// <summary>
        /// Does nothing here, while Excel closes the application.
        /// </summary>
        public void Quit() { }
    }

    public class Workbooks
    {
        public _Workbook Add(object template) { return new _Workbook(); }
    }

    public class _Workbook
    {
        private readonly Sheets m_sheets = new Sheets();
        public Sheets Worksheets { get { return m_sheets; } }
        public void Close(object saveChanges, object fileName, object routeWorkbook) { }
        /// <summary>
        /// Every format and option argument is ignored and tab-delimited text is always written,
        /// while Excel saves in the format asked.
        /// </summary>
        public void SaveAs(object fileName, object fileFormat, object password, object writeResPassword, object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution, object addToMru, object textCodepage, object textVisualLayout, object local)
        {
            m_sheets[1].Cells.Save((string)fileName);
        }
    }

    public class Sheets
    {
        private readonly _Worksheet m_sheet = new _Worksheet();
        /// <summary>
        /// Only the number 1 is accepted. Excel also takes a sheet name, which throws here in
        /// Convert.ToInt32.
        /// </summary>
        public _Worksheet this[object index] { get { return Convert.ToInt32(index) == 1 ? m_sheet : throw new ArgumentOutOfRangeException("index"); } }
    }

    public class _Worksheet
    {
        internal readonly CellStore Cells = new CellStore();
        public Range get_Range(object cell1, object cell2) { return new Range(Cells, cell1, cell2); }
        public RangeIndexer Range { get { return new RangeIndexer(this); } }
    }

    /// <summary>Worksheet.Range[cell1, cell2].</summary>
    public class RangeIndexer
    {
        private readonly _Worksheet m_sheet;
        internal RangeIndexer(_Worksheet sheet) { m_sheet = sheet; }
        public Range this[object cell1, object cell2] { get { return m_sheet.get_Range(cell1, cell2); } }
    }

    public class Range
    {
        private readonly CellStore m_cells;
        private readonly object m_first, m_last;
        private object m_value;
        internal Range(CellStore cells, object first, object last) { m_cells = cells; m_first = first; m_last = last; }
        /// <summary>
        /// The getter gives back the last value assigned through this Range object, not the cells'
        /// current contents as Excel does.
        /// </summary>
        public object Value2 { get { return m_value; } set { m_value = value; m_cells.Set(m_first, m_last, value); } }
        public object ColumnWidth { get; set; }
        public Interior Interior { get; } = new Interior();
        public Font Font { get; } = new Font();
        public Borders Borders { get; } = new Borders();
    }

    public class Interior { public object Color { get; set; } }
    public class Font { public object Name { get; set; } public object Size { get; set; } public object Color { get; set; } public object Bold { get; set; } }
    public class Borders { public object LineStyle { get; set; } public object Color { get; set; } }
}

// The old interop namespace: the same objects under their old names, over the same cells.
namespace Excel
{
    using Microsoft.Office.Interop.Excel;

    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115, xlDot = -4118, xlLineStyleNone = -4142 }
    public enum XlSaveAsAccessMode { xlExclusive = 3, xlNoChange = 1, xlShared = 2 }
    public enum XlSaveConflictResolution { xlLocalSessionChanges = 2, xlOtherSessionChanges = 3, xlUserResolution = 1 }

    public interface Application
    {
        Workbooks Workbooks { get; }
        bool Visible { get; set; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks m_workbooks = new Workbooks();
        public Workbooks Workbooks { get { return m_workbooks; } }
        public bool Visible { get; set; }
        public void Quit() { }
    }

    public class Workbooks
    {
        public _Workbook Add(object template) { return new _Workbook(); }
    }

    public class _Workbook
    {
        private readonly Sheets m_sheets = new Sheets();
        public Sheets Worksheets { get { return m_sheets; } }
        public void Close(object saveChanges, object fileName, object routeWorkbook) { }
        public void SaveAs(object fileName, object fileFormat, object password, object writeResPassword, object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution, object addToMru, object textCodepage, object textVisualLayout)
        {
            ((_Worksheet)m_sheets.get_Item(1)).Cells.Save((string)fileName);
        }
    }

    public class Sheets
    {
        private readonly _Worksheet m_sheet = new _Worksheet();
        public object get_Item(object index) { return Convert.ToInt32(index) == 1 ? m_sheet : throw new ArgumentOutOfRangeException("index"); }
    }

    public class _Worksheet
    {
        internal readonly CellStore Cells = new CellStore();
        public Range get_Range(object cell1, object cell2) { return new Range(Cells, cell1, cell2); }
    }

    public class Range
    {
        private readonly CellStore m_cells;
        private readonly object m_first, m_last;
        private object m_value;
        internal Range(CellStore cells, object first, object last) { m_cells = cells; m_first = first; m_last = last; }
        public object Value { get { return m_value; } set { m_value = value; m_cells.Set(m_first, m_last, value); } }
        public object ColumnWidth { get; set; }
        public Interior Interior { get; } = new Interior();
        public Font Font { get; } = new Font();
        public Borders Borders { get; } = new Borders();
    }

    public class Interior { public object Color { get; set; } }
    public class Font { public object Name { get; set; } public object Size { get; set; } public object Color { get; set; } public object Bold { get; set; } }
    public class Borders { public object LineStyle { get; set; } public object Color { get; set; } }
}
