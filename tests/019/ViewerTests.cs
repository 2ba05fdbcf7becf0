/*
 * Provides the shared helpers for the P019 tests and tests the results table viewer with them.
 * Show builds a shown form with a bound viewer, Publish sends one test's measurement records
 * through the static Results API, and WaitFor or WaitForRows pump the message loop until the
 * viewer has caught up. Field and Call reach private fields and non-public methods by reflection.
 * Each test follows the same order: show, publish, wait, then work the grid, menus, exports or
 * dialogs and assert, with the form disposed at the end.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework.DataVisualization;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.ResultsVisualization;
using Xunit;

namespace Tests.P019
{
    public class ViewerTests
    {
        // A shown form with a table viewer; the viewer registers the shared table listener.
        internal static Form Show(out ResultsTableViewer viewer, params Control[] more)
        {
            Form form = new Form();
            // Kept inside the default 640x480 virtual screen: a control's image is copied from it.
            form.StartPosition = FormStartPosition.Manual;
            form.Location = Point.Empty;
            form.ClientSize = new Size(600, 440);
            viewer = new ResultsTableViewer();
            viewer.Dock = DockStyle.Top;
            viewer.Height = 200;
            foreach (Control c in more)
            {
                // Bound before the graphs load: unbound, they would make a hidden viewer of
                // their own, whose table keeps the shared listener (and its rows) alive.
                if (c is ResultsControl) ((ResultsControl)c).ResultsTableViewer = viewer;
                if (c is ResultsControlViewer) ((ResultsControlViewer)c).ResultsTableViewer = viewer;
                c.Dock = DockStyle.Fill;
                form.Controls.Add(c);
            }
            // Added after the other controls: WinForms docks the last-added control first, so the
            // viewer claims its 200-pixel top strip before Fill controls take the rest.
            form.Controls.Add(viewer);
            form.Show();
            // One pass of the message loop lets the form finish its first layout and painting
            // before a test publishes.
            Application.DoEvents();
            return form;
        }

        internal static void Publish(params double[] values)
        {
            // Every measurement published until the end record belongs to this test, and the end
            // record takes the id the start returned.
            ResultsRecordId test = Results.OpenStartTestRecord("Rails");
            Results.Publish();
            foreach (double v in values)
            {
                Results.OpenMeasurementRecord("Rail", v, SiPrefix.none, "V", 4);
                // Each value gets the inclusive limits 4.7 to 5.3 and a judgment computed here:
                // 5.25 is Pass, while 4.6 would be Fail.
                Results.AddLimitsCheck(4.7, 5.3, ResultsComparison.Inclusive, v >= 4.7 && v <= 5.3 ? ResultsJudgment.Pass : ResultsJudgment.Fail);
                Results.Publish();
            }
            Results.OpenEndTestRecord(test, ResultsExecutionStatus.Complete, ResultsJudgment.Pass);
            Results.Publish();
        }

        // Waits until the viewer shows n rows and has finished loading them.
        internal static void WaitForRows(ResultsTableViewer viewer, int n)
        {
            // For n = 3 this needs three rows and CanExport true; for n = 0, after a clear, it
            // needs no rows and CanExport false.
            WaitFor(() => viewer.RowCount == n && viewer.CanExport == (n > 0));
        }

        internal static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // A last pump and recheck let a condition that turns true right at the 15-second
            // deadline still pass; otherwise the test fails with "timed out".
            Application.DoEvents();
            Assert.True(done(), "timed out");
        }

        internal static T Field<T>(object o, string name)
        {
            // GetField with NonPublic does not return private fields declared in base classes, so
            // each type up the chain is searched; the first match, nearest the runtime type, wins.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        static object Call(object o, string name, params object[] args)
        {
            // Looks up a non-public instance method by name alone, so an overloaded name would
            // throw AmbiguousMatchException, and anything the method throws comes back wrapped in
            // a TargetInvocationException.
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        static int Column(ResultsTableViewer viewer, string name)
        {
            // Gives -1 for a column that isn't there, which the removal check relies on.
            return Field<ResultsGrid>(viewer, "m_resultsGrid").FindColumnIndex(name);
        }

        static MenuItem HeaderItem(ResultsTableViewer viewer, string text)
        {
            // Texts are matched with their ampersand mnemonics, as in "Sort &Descending"; an
            // unknown text throws ArgumentException.
            foreach (MenuItem item in Field<ContextMenu>(viewer, "m_dataGridHeaderMenu").MenuItems)
                if (item.Text == text) return item;
            throw new ArgumentException(text);
        }

        [Fact]
        public void PublishedRowsAppearInTheTable()
        {
            ResultsTableViewer viewer;
            using (Form form = Show(out viewer))
            {
                Publish(4.9, 5.0, 5.2);
                WaitForRows(viewer, 3);
                Assert.True(Column(viewer, "Value") >= 0);
                DataTable table = viewer.DataTable;
                // Row 2 is the third published value, 5.2; cells hold ResultField objects, not
                // plain doubles.
                Assert.Equal(5.2, ((ResultField)table.Rows[2]["Value"]).ToDouble(), 6);

                // Clearing empties the capture, so the wait is for zero rows with export turned
                // off.
                viewer.ClearCapture();
                WaitForRows(viewer, 0);
            }
        }

        [Fact]
        public void ClicksAndMenusUseSortRenameAndRemove()
        {
            ResultsTableViewer viewer;
            using (Form form = Show(out viewer))
            {
                Publish(5.0, 5.2, 4.8);
                WaitForRows(viewer, 3);
                ResultsGrid grid = Field<ResultsGrid>(viewer, "m_resultsGrid");
                DataView view = Field<DataView>(viewer, "m_dataView");
                int value = Column(viewer, "Value");

                // A click on a row's Use box toggles it.
                Rectangle use = grid.GetCellBounds(1, Column(viewer, "Use"));
                // The click lands at the center of row 1's Use cell.
                Point useBox = new Point(use.X + use.Width / 2, use.Y + use.Height / 2);
                Click(grid, useBox);
                Assert.False(grid.IsUseChecked(1));
                Click(grid, useBox);
                Assert.True(grid.IsUseChecked(1));

                // The first click on a header selects its column, the next one sorts by it.
                viewer.HeaderClickSorting = true;
                Rectangle cell = grid.GetCellBounds(0, value);
                // Four pixels above row 0's cell lies in the column header.
                Point header = new Point(cell.X + cell.Width / 2, cell.Y - 4);
                Click(grid, header);
                Assert.Equal(value, grid.CurrentColumnIndex);
                Click(grid, header);
                // Published as 5.0, 5.2, 4.8, the view's rows 0 to 2 now read 4.8, 5.0, 5.2 after
                // the ascending sort.
                Assert.Equal(new[] { 4.8, 5.0, 5.2 }, new[] { 0, 1, 2 }.Select(r => ((ResultField)view[r]["Value"]).ToDouble()));

                HeaderItem(viewer, "Sort &Descending").PerformClick();
                Application.DoEvents();
                Assert.Equal(new[] { 5.2, 5.0, 4.8 }, new[] { 0, 1, 2 }.Select(r => ((ResultField)view[r]["Value"]).ToDouble()));

                // In-place rename: Escape keeps the caption, Enter takes the new one.
                TextBox box = Field<TextBox>(viewer, "m_renameTextBox");
                string before = grid.GetCaptionName(value);
                // The rename methods are non-public and are driven through Call; Escape is passed
                // as its key code cast to char.
                Call(viewer, "BeginRenameColumnInplace", value);
                box.Text = "Volts";
                Call(viewer, "RenameColumnInplaceKeyPressed", box, new KeyPressEventArgs((char)Keys.Escape));
                Assert.Equal(before, grid.GetCaptionName(value));
                Call(viewer, "BeginRenameColumnInplace", value);
                Assert.True(box.Visible);
                box.Text = "Volts";
                // '\r' is the character an Enter key press delivers.
                Call(viewer, "RenameColumnInplaceKeyPressed", box, new KeyPressEventArgs('\r'));
                Assert.False(box.Visible);
                Assert.Equal("Volts", grid.GetCaptionName(value));
                Assert.Contains("Volts", Field<Label>(viewer, "m_captionLabel").Text);

                int columns = viewer.ColumnCount;
                HeaderItem(viewer, "&Remove Column").PerformClick();
                Assert.Equal(columns - 1, viewer.ColumnCount);
                Assert.Equal(-1, Column(viewer, "Value"));
            }
        }

        // A left click as the grid receives it: press, click, release.
        static void Click(ResultsGrid grid, Point p)
        {
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
            // The protected handlers are called directly, in the order a real click raises them,
            // so the grid sees press, click and release without real mouse input.
            Call(grid, "OnMouseDown", e);
            Call(grid, "OnClick", e);
            Call(grid, "OnMouseUp", e);
        }

        [Fact]
        public void ExportsCsvAndExcelFiles()
        {
            ResultsTableViewer viewer;
            // A fresh directory named with a GUID keeps runs apart; it is deleted with its
            // contents at the end.
            string dir = Path.Combine(Path.GetTempPath(), "p019-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (Form form = Show(out viewer))
            {
                Publish(4.9, 5.1);
                WaitForRows(viewer, 2);
                string csv = Path.Combine(dir, "t.csv"), xls = Path.Combine(dir, "t.xls");

                // The result must be one header line plus one line per row, 3 for two rows.
                Assert.True(viewer.ExportTextFile(csv, ",", false, true));
                string[] lines = File.ReadAllLines(csv);
                Assert.Equal(3, lines.Length);
                Assert.Equal("Time,Name,Value,Limits", lines[0]);
                Assert.Contains("5.1", lines[2]);

                // The export asks whether to open the file in Excel; the answer is No.
                bool saved = AnswerMessageBoxes(() => viewer.ExportExcelFile(xls, false));
                Assert.True(saved);
                // The spreadsheet file is read as text, one tab-separated line per row with the
                // header first, so two rows again give 3 lines.
                string[] cells = File.ReadAllLines(xls);
                Assert.Equal(3, cells.Length);
                string[] header = cells[0].Split('\t');
                Assert.DoesNotContain("Use", header);
                int v = Array.IndexOf(header, "Value");
                Assert.True(v >= 0);
                // Value is found by its header name, so the check doesn't depend on column order.
                Assert.StartsWith("4.9", cells[1].Split('\t')[v]);

                // A file that can't be written is reported, not counted as saved.
                Assert.False(AnswerMessageBoxes(() => viewer.NewExportExcelFile(Path.Combine(dir, "no", "t.xls"))));
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ExcelCellReferencesPassColumnZ()
        {
            ResultsTableViewer viewer = new ResultsTableViewer();
            Assert.Equal(new[] { "A1", "Z3", "AA2", "AB1", "IV9" },
                new[] { Tuple.Create(1, 1), Tuple.Create(3, 26), Tuple.Create(2, 27), Tuple.Create(1, 28), Tuple.Create(9, 256) }
                .Select(t => (string)Call(viewer, "ColumnRangeSpec", t.Item1, t.Item2)));
            // Disposed directly, since the viewer was never put on a form.
            viewer.Dispose();
        }

        [Fact]
        public void ColumnWidthDialogKeepsPixelsAcrossFonts()
        {
            using (ResultsTableColumnWidthDialog dialog = new ResultsTableColumnWidthDialog(140, new Font(FontFamily.GenericSansSerif, 8)))
            {
                NumericUpDown characters = Field<NumericUpDown>(dialog, "m_widthText");
                decimal smallCharacters = characters.Value;
                // The dialog shows the width as a character count, so the pixel width read back
                // can round below 140; 125 to 140 is accepted.
                int small = dialog.ColumnWidth;
                // Doubling the font size should roughly halve the characters that fit; the check
                // only asks for fewer than 75 percent of the old count.
                dialog.ColumnHeaderFont = new Font(FontFamily.GenericSansSerif, 16);
                // The same 140 pixels hold fewer characters of the larger font.
                Assert.True(characters.Value < smallCharacters * 0.75m, characters.Value + " of " + smallCharacters);
                Assert.InRange(small, 125, 140);
                // After the font change the pixel width must still lie within 115 to 140.
                Assert.InRange(dialog.ColumnWidth, 115, 140);
            }
        }

        [Fact]
        public void EnumFieldTakesABareNumericFormat()
        {
            // The field is created through ResultField's non-public static New(string), found by
            // reflection with that exact parameter list, and named "Day".
            ResultField field = (ResultField)typeof(ResultField).GetMethod("New", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(string) }, null).Invoke(null, new object[] { "Day" });
            // DayOfWeek.Friday has the underlying value 5, with Sunday at 0, so the numeric format
            // D3 pads it to "005".
            field.Value = DayOfWeek.Friday;
            ICustomFormatter format = new ResultFieldFormat("", "D3", false, false);
            Assert.Equal("005", format.Format("Cf", field, null));
        }

        // Runs an action that shows message boxes, closing each one as it opens.
        internal static bool AnswerMessageBoxes(Func<bool> action)
        {
            // A WinForms timer ticks on this thread, so it fires while a message box's modal loop
            // runs inside action.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // Each tick closes at most one form, the first open one whose type name is
                // MessageBoxForm; a second box waits for a later tick, 200 ms on.
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm") { f.Close(); break; }
            };
            timer.Start();
            try { return action(); }
            finally { timer.Dispose(); }
        }
    }
}
