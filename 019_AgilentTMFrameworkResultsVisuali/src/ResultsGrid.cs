/*
 * Shows a results DataTable in a WinForms DataGrid through a DataView. Each row has a boolean
 * "Use" flag, and the column set can expand into or collapse to parent columns through
 * ResultsDataColumn.Parent. SetupDataSource binds a table by reusing or creating a
 * DataGridTableStyle named after it, and DataColumns_Changed fills that style's GridColumnStyles
 * (m_activeColumnStyles) from table preferences. CurrentColumn holds the selected header and its
 * button state: mouse handlers move that state, OnPaint draws from it and OnClick acts on it, all
 * sized by ColumnHeaderSizes. PrintingPages lays out pages for PrintDocument_PrintPage. Bulk edits
 * unbind DataSource and bind it again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.Drawing.Printing;
using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.ResultsVisualization
{
    /// <summary>
    /// Until SetupDataSource binds a table, m_activeColumnStyles, m_dataView and m_dataColumns are
    /// null. Most members check for this or catch the exception and return a neutral value (0, -1,
    /// null or false). Row and name arguments are still checked and throw.
    /// </summary>
    internal class ResultsGrid : DataGrid
    {
        /// <summary>
        /// HitTestColumnHeader returns one of these to tell which part of a column header a point
        /// falls on.
        /// </summary>
        private enum ColumnButtonHitInfo : short
        {
            None = 0,
            ExpandButton = 1,
            ColumnButton = 2,
            CloseButton = 3
        }

        /// <summary>
        /// The order of these values matters. Code tests "&lt;= ButtonPushed" (header acts as one
        /// plain button, no glyphs hit-tested or drawn) and "&gt; Selected" (a hover or push
        /// state). AnimateHeader also uses ++ and -- to step between each Pushed value and the
        /// PushedAway value right after it, so those pairs must stay adjacent.
        /// </summary>
        private enum ColumnButtonState : short
        {
            None = 0,
            ButtonDrag = 1,
            ButtonPushed = 2,
            Selected = 3,
            Renaming = 4,
            ExpandHover = 5,
            ExpandPushed = 6,
            ExpandPushedAway = 7,
            CloseHover = 8,
            ClosePushed = 9,
            ClosePushedAway = 10
        }

        /// <summary>
        /// Sort steps this from None to Ascending, then alternates between Descending and
        /// Ascending. OnCurrentColumnIndexChanged sets it back to None, so the first click on a
        /// newly selected header always sorts ascending.
        /// </summary>
        private enum SortDirection : short
        {
            None = 0,
            Ascending = 1,
            Descending = 2
        }

        /// <summary>
        /// Tracks which column header is selected and which button state it shows. It caches
        /// whether that column can expand or collapse and whether it is the Use column. Every
        /// change of state or index repaints the header rectangle taken from the shared
        /// ColumnHeaderSizes.
        /// </summary>
        private class CurrentColumn
        {
            /// <summary>
            /// -1 means no column is selected; Width, Left and GetRectangle then fall back to the
            /// defaults of ColumnHeaderSizes.
            /// </summary>
            private int m_index = -1;
            private bool m_canExpand = false;
            private bool m_canCollapse = false;
            private bool m_isUse = false;

            private ResultsGrid m_owner = null;
            private ColumnHeaderSizes m_sizes = null;
            private ColumnButtonState m_columnButtonState = ColumnButtonState.None;

            public CurrentColumn(ResultsGrid owner, ColumnHeaderSizes sizes)
            {
                if (owner == null)
                {
                    throw new ArgumentNullException("owner");
                }
                m_owner = owner;
                
                if (sizes == null)
                {
                    throw new ArgumentNullException("sizes");
                }
                m_sizes = sizes;
                
                m_columnButtonState = ColumnButtonState.None;
            }

            public int Index
            {
                get
                {
                    return m_index;
                }

                // An out-of-range value becomes -1; for example, with 4 columns a value of 7
                // clears the selection. With no table bound, the call is ignored and the old index
                // stays.
                set
                {
                    int newIdx = -1;

                    if (m_owner.m_activeColumnStyles == null)
                    {
                        return;
                    }
                    if (value >= -1 &&
                        value < m_owner.m_activeColumnStyles.Count)
                    {
                        newIdx = value;
                    }

                    if (m_index != newIdx)
                    {
                        // State None is set while m_index still names the old column, because the
                        // ButtonState setter invalidates the rectangle at the current index; this
                        // erases the old header's highlight.
                        ButtonState = ColumnButtonState.None;
                        m_index = newIdx;
                        // The flags are cached here and read during painting and mouse tracking,
                        // so later changes to the column set need Refresh to update them.
                        m_canExpand = m_owner.CanExpandColumn(m_index);
                        m_canCollapse = m_owner.CanCollapseColumn(m_index);
                        m_isUse = (m_index == m_owner.FindColumnIndex(c_useColumn));
                        // This raises CurrentColumnIndexChanged after the new index and flags are
                        // in place, so handlers see the new column. It also resets the sort
                        // direction.
                        m_owner.OnCurrentColumnIndexChanged(new EventArgs());
                        // Setting Selected after the index moves repaints the newly selected
                        // header. When the new index is -1, no rectangle is invalidated.
                        ButtonState = ColumnButtonState.Selected;
                    }
                    else
                    {
                        // When the same index is assigned again, a -1 index clears all flags. A
                        // real column is put back to Selected, which ends any pushed or hover
                        // state.
                        if (m_index == -1)
                        {
                            m_canExpand = false;
                            m_canCollapse = false;
                            m_isUse = false;
                            ButtonState = ColumnButtonState.None;
                        }
                        else
                        {
                            ButtonState = ColumnButtonState.Selected;
                        }
                    }
                }
            }

            public ColumnButtonState ButtonState
            {
                get
                {
                    return m_columnButtonState;
                }

                // Repaints only when the state really changes and a column is selected, so
                // repeated assignments of the same state from mouse-move handling cost nothing.
                set
                {
                    if (value != m_columnButtonState)
                    {
                        m_columnButtonState = value;
                        
                        if (m_index != -1)
                        {
                            m_owner.Invalidate(m_sizes.GetRectangle(m_index));
                        }
                    }
                }
            }

            public int Height
            {
                get
                {
                    return m_sizes.Height;
                }
            }

            public int Top
            {
                get
                {
                    return m_sizes.Top;
                }
            }

            /// <summary>
            /// Width and Left read the live column style and cell bounds on every call, unlike
            /// Height and Top, which are cached in ColumnHeaderSizes.
            /// </summary>
            public int Width
            {
                get
                {
                    return m_sizes.Width(m_index);
                }
            }

            public int Left
            {
                get
                {
                    return m_sizes.Left(m_index);
                }
            }

            public Rectangle GetRectangle()
            {
                return m_sizes.GetRectangle(m_index);
            }

            public bool CanExpand
            {
                get
                {
                    return m_canExpand;
                }
            }

            public bool CanCollapse
            {
                get
                {
                    return m_canCollapse;
                }
            }

            public bool IsUse
            {
                get
                {
                    return m_isUse;
                }
            }

            public void Invalidate()
            {
                if (m_index != -1)
                {
                    m_owner.Invalidate(m_sizes.GetRectangle(m_index));
                }
            }

            /// <summary>
            /// Recomputes the expand and collapse flags and repaints without changing the index,
            /// firing the index event or updating IsUse.
            /// </summary>
            public void Refresh()
            {
                if (m_owner == null)
                {
                    return;
                }
                if (m_owner.m_activeColumnStyles == null)
                {
                    return;
                }
                Invalidate();
                m_canExpand = m_owner.CanExpandColumn(m_index);
                m_canCollapse = m_owner.CanCollapseColumn(m_index);
            }
        }

        /// <summary>
        /// Finds the vertical band the column headers take up. It probes HitTest down the control
        /// at x = 1 and caches the top and height until Refresh forces a new scan. Column positions
        /// and widths are not cached; they come from the live column styles and cell bounds.
        /// </summary>
        private class ColumnHeaderSizes
        {
            /// <summary>
            /// 0 height and -1 top mean "not measured"; any read while either is unset triggers a
            /// scan.
            /// </summary>
            private int m_columnHeaderHeight = 0;
            private int m_columnHeaderTop = -1;
            
            private ResultsGrid m_owner = null;

            public ColumnHeaderSizes(ResultsGrid owner)
            {
                m_owner = owner;
            }

            public int Height
            {
                get
                {
                    if (m_columnHeaderHeight == 0)
                    {
                        UpdateColumnHeaderSizes();
                    }
                    return m_columnHeaderHeight;
                }
            }

            public int Top
            {
                get
                {
                    if (m_columnHeaderTop == -1)
                    {
                        UpdateColumnHeaderSizes();
                    }
                    return m_columnHeaderTop;
                }
            }

            public int Bottom
            {
                get
                {
                    if (m_columnHeaderTop == -1)
                    {
                        UpdateColumnHeaderSizes();
                    }
                    return m_columnHeaderTop + m_columnHeaderHeight;
                }
            }

            /// <summary>
            /// Returns 0 for any failure, such as no table bound or an index outside the column
            /// styles.
            /// </summary>
            public int Width(int index)
            {
                try
                {
                    return m_owner.m_activeColumnStyles[index].Width;
                }
                catch (Exception)
                {
                    return 0;
                }
            }

            /// <summary>
            /// The x position comes from the bounds of the cell in row 0, so it depends on the grid
            /// having at least one row; on any failure it returns 1.
            /// </summary>
            public int Left(int index)
            {
                try
                {
                    Rectangle rect = new Rectangle(1, 1, 0, 0);
                    rect = m_owner.GetCellBounds(0, index);
                    return rect.X;
                }
                catch (Exception)
                {
                    return 1;
                }
            }

            /// <summary>
            /// Returns the (1, 1, 0, 0) placeholder while the header height is unknown or zero, for
            /// example when the grid has no rows below the header to end the scan.
            /// </summary>
            public Rectangle GetRectangle(int index)
            {
                Rectangle rect = new Rectangle(1, 1, 0, 0);
                if (Height == 0)
                {
                    return rect;
                }

                rect.X = Left(index);
                rect.Width = Width(index);
                rect.Y = Top;
                rect.Height = Height;

                return rect;
            }

            public void Refresh()
            {
                UpdateColumnHeaderSizes(true);
            }

            private void UpdateColumnHeaderSizes()
            {
                UpdateColumnHeaderSizes(false);
            }

            /// <summary>
            /// Walks y from 1 to the control height. A caption hit moves the header start to just
            /// below it. The first hit that is not None, Caption, ColumnResize or ColumnHeader
            /// marks where the header ends. Example: caption covers y 1..20 and the first cell is
            /// at y 41, so top is 21 and height is 41 - 21 = 20.
            /// </summary>
            private void UpdateColumnHeaderSizes(bool forcedReset)
            {
                if (m_owner == null)
                {
                    return;
                }
                if (forcedReset)
                {
                    m_columnHeaderHeight = 0;
                    m_columnHeaderTop = -1;
                }
                else
                {
                    // Without a forced reset, a scan runs only while one of the two values is
                    // still unset.
                    if ((m_columnHeaderHeight != 0) &&
                        (m_columnHeaderTop != -1))
                    {
                        return;
                    }
                }

                Point point = new Point(1, 1);
                int headerStartPointY = -1;

                for (int i = 1; i <= m_owner.Height; i++)
                {
                    point.Y = i;
                    DataGrid.HitTestInfo hit = m_owner.HitTest(point);
                    if(hit.Type == DataGrid.HitTestType.Caption)
                    {
                        headerStartPointY = i + 1;
                    }

                    if ((hit.Type != DataGrid.HitTestType.None) &&
                        (hit.Type != DataGrid.HitTestType.Caption) &&
                        (hit.Type != DataGrid.HitTestType.ColumnResize) &&
                        (hit.Type != DataGrid.HitTestType.ColumnHeader))
                    {
                        // With no caption above, the header starts at 0, so the height is simply
                        // the y of the first cell.
                        if (headerStartPointY == -1)
                        {
                            headerStartPointY = 0;
                        }
                        m_columnHeaderTop = headerStartPointY;
                        m_columnHeaderHeight = i - headerStartPointY;
                        // If the loop ends without such a hit, the sentinels stay and the next
                        // read of Height or Top scans again.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Holds the layout and row cursor for one print or preview run. The constructor snapshots
        /// paper size, margins, header and row heights, and column widths scaled to the paper
        /// width. PrintDocument_PrintPage then reads cell rectangles and calls NextRow until each
        /// page is full.
        /// </summary>
        private class PrintingPages
        {
            private int m_row = 0;
            private int m_lastRow = 0;
            private int m_page = 5;
            private int m_pageRow = 0;
            private bool m_landscape = false;
            private int m_top = 0;
            private int m_left = 5;
            private int m_height = 0;
            private int m_width = 0;
            private int m_headerHeight = 0;
            private int m_headerWidth = 0;
            private int m_cellHeight = 0;
            private int m_footerHeight = 0;
            /// <summary>
            /// Divisor applied to every on-screen column width so the whole row fits across the
            /// paper; it is never below 1.
            /// </summary>
            private float m_cellWidthReducer = 1.0f;
            private Rectangle[] m_headerBounds = null;
            private PrintRange m_range = PrintRange.AllPages;
            private int m_rowsPerPage = 1;
            private int m_useColumnIndex = -1;
            
            private ResultsGrid m_owner = null;
            
            /// <summary>
            /// Returns early, leaving the field defaults, when there is no owner or no column
            /// styles; PageCount and the bounds methods then work from those defaults.
            /// </summary>
            public PrintingPages(ResultsGrid owner)
            {
                m_owner = owner;
                if (m_owner == null)
                {
                    return;
                }
                if (m_owner.m_activeColumnStyles == null)
                {
                    return;
                }
                if (m_owner.m_activeColumnStyles.Count <= 0)
                {
                    return;
                }
                
                m_page = 1;
                m_row = 0;
                m_pageRow = 0;

                PrintDocument document = m_owner.m_printDocument;
                m_landscape = document.DefaultPageSettings.Landscape;
                
                // In landscape the long side of the paper runs down the page. The printable height
                // is the paper width minus the left and right margins, and the left margin serves
                // as the top. Portrait example: paper height 1100 with 100 top and 100 bottom
                // margins gives m_height 900.
                if (m_landscape == true)
                {
                    m_top = document.DefaultPageSettings.Margins.Left;
                    m_height = document.DefaultPageSettings.PaperSize.Width;
                    m_height -= document.DefaultPageSettings.Margins.Left;
                    m_height -= document.DefaultPageSettings.Margins.Right;
                }
                else
                {
                    m_top = document.DefaultPageSettings.Margins.Top;
                    m_height = document.DefaultPageSettings.PaperSize.Height;
                    m_height -= document.DefaultPageSettings.Margins.Top;
                    m_height -= document.DefaultPageSettings.Margins.Bottom;
                }

                // The on-screen header height is reused on paper. If it was never measured (no
                // rows shown), twice the font height is used instead.
                m_headerHeight = m_owner.m_columnHeaderSizes.Height;
                if (m_headerHeight <= 0)
                {
                    m_headerHeight = m_owner.Font.Height * 2;
                }
                try
                {
                    // The row height comes from the first grid row. An empty grid throws, and the
                    // header height is used instead.
                    m_cellHeight = m_owner.GetCellBounds(0, 0).Height;
                }
                catch (IndexOutOfRangeException)
                {
                    m_cellHeight = m_headerHeight;
                }
                
                m_footerHeight = m_owner.Font.Height;

                // Two rows are kept back from the integer quotient. Example: m_height 900, header
                // 40, rows 16 high gives 860 / 16 = 53, minus 2 = 51 rows per page.
                m_rowsPerPage = (m_height - m_headerHeight) / m_cellHeight - 2;

                int totalColumnWidth = 0;
                int i;
                for (i = 0; i < m_owner.m_activeColumnStyles.Count; i++)
                {
                    totalColumnWidth += m_owner.m_columnHeaderSizes.Width(i);
                }

                m_left = 5;

                int paperWidth;
                if (m_landscape)
                {
                    paperWidth = document.DefaultPageSettings.PaperSize.Height - 10;
                }
                else
                {
                    paperWidth = document.DefaultPageSettings.PaperSize.Width - 10;
                }

                // Example: columns totalling 1600 px on paper 850 px wide (840 after the 10 px
                // allowance) give a reducer of about 1.905, so each column prints at about 52% of
                // its screen width.
                m_cellWidthReducer =
                    ((float)totalColumnWidth /
                    (float)paperWidth);
                                
                // A row narrower than the paper is not stretched. Instead it is centered: for 600
                // px of columns on 840 px, m_left is (840 - 600) / 2 = 120.
                if (m_cellWidthReducer < 1)
                {
                    m_left = (paperWidth - totalColumnWidth) / 2;
                    m_cellWidthReducer = 1;
                }

                m_headerBounds = new Rectangle[m_owner.m_activeColumnStyles.Count];
                m_headerWidth = 0;
                for (i = 0; i < m_owner.m_activeColumnStyles.Count; i++)
                {
                    // Each header starts from its on-screen rectangle. It is then moved to the
                    // page top, placed after the previous headers, and its width is divided by the
                    // reducer.
                    m_headerBounds[i] = m_owner.m_columnHeaderSizes.GetRectangle(i);
                    m_headerBounds[i].Y = m_top;
                    m_headerBounds[i].X = m_left + m_headerWidth;
                    m_headerBounds[i].Width = (int)(m_headerBounds[i].Width / m_cellWidthReducer);
                    // The running width uses the scaled width before the extra pixel, so each
                    // drawn rectangle overlaps its right neighbour by one pixel and adjoining
                    // borders share a line.
                    m_headerWidth += m_headerBounds[i].Width;
                    m_headerBounds[i].Width += 1;
                    if (m_headerBounds[i].Height == 0)
                    {
                        m_headerBounds[i].Height = m_headerHeight;
                    }
                }

                // Cached so that Selection printing can test the Use flag of each row without
                // looking up the column again.
                m_useColumnIndex = m_owner.FindColumnIndex(c_useColumn);
                
                m_lastRow = m_owner.RowCount - 1;
                m_range = document.PrinterSettings.PrintRange;
                // For a Selection print the cursor starts before row 0, so GetNextAvailableRow
                // lands on the first row that qualifies.
                if (m_range == PrintRange.Selection)
                {
                    m_row = -1;
                    m_row = GetNextAvailableRow();
                }
                else if (m_range == PrintRange.SomePages)
                {
                    // Page ranges are turned into row ranges using the full rows-per-page count.
                    // Example: pages 2..3 with 53 rows per page start at row 53 and stop at row
                    // 158, or at the last row if that comes first.
                    m_page = document.PrinterSettings.FromPage;
                    m_row = (m_page - 1) * m_rowsPerPage;
                    
                    m_lastRow = document.PrinterSettings.ToPage * m_rowsPerPage - 1;
                    if (m_lastRow >= m_owner.RowCount)
                    {
                        m_lastRow = m_owner.RowCount - 1;
                    }
                }
            }

            /// <summary>
            /// Counts pages from row 0 up to m_lastRow. Example: 120 rows at 51 per page gives
            /// ceil(120 / 51) = 3. For a SomePages range m_lastRow is the range end, so the count
            /// runs from the first page, not from FromPage.
            /// </summary>
            public int PageCount
            {
                get
                {
                    if (m_owner == null)
                    {
                        return 0;
                    }

                    int pageCount = (int)Math.Ceiling((float)(m_lastRow + 1) / (float)m_rowsPerPage);
                    return pageCount;
                }
            }

            public int PageNumber
            {
                get
                {
                    return m_page;
                }

                set
                {
                    if (m_owner == null)
                    {
                        return;
                    }

                    if (value > PageCount)
                    {
                        value = PageCount;
                    }
                }
            }

            public int PageRow
            {
                get
                {
                    return m_pageRow;
                }
            }

            public int CurrentRow
            {
                get
                {
                    return m_row;
                }
            }

            /// <summary>
            /// Moves the cursor to the next printable row. It returns true when the current page is
            /// full or no rows remain, which ends the row loop in PrintDocument_PrintPage. Example:
            /// with 51 rows per page, the 51st call on a page sets m_pageRow back to 0, raises
            /// m_page and returns true.
            /// </summary>
            public bool NextRow()
            {
                if (m_row > m_lastRow)
                {
                    return true;
                }

                m_row = GetNextAvailableRow();
                // Running past m_lastRow returns true without touching m_pageRow, so the caller
                // sees CurrentRow > LastRow and stops asking for pages.
                if (m_row > m_lastRow)
                {
                    return true;
                }

                m_pageRow++;
                // m_pageRow counts from 0 and rolls over when it reaches m_rowsPerPage.
                if (m_pageRow >= m_rowsPerPage)
                {
                    m_page++;
                    m_pageRow = 0;
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Returns the next row after m_row that should print, or a value past m_lastRow when
            /// none remains. Outside Selection printing every row qualifies. For Selection: without
            /// a Use column, rows selected in the grid qualify. With a Use column, rows whose flag
            /// is true qualify, and a value that is not a bool (such as DBNull) also counts.
            /// </summary>
            private int GetNextAvailableRow()
            {
                int currentRow = m_row;

                if (currentRow > m_lastRow)
                {
                    return currentRow;
                }

                bool canPrint = false;
                while (canPrint == false)
                {
                    currentRow ++;
                    if (currentRow > m_lastRow)
                    {
                        return currentRow;
                    }

                    if (m_range != PrintRange.Selection)
                    {
                        return currentRow;
                    }

                    if (m_useColumnIndex == -1)
                    {
                        try
                        {
                            // IsSelected on a row the grid cannot index throws
                            // IndexOutOfRangeException; that row is treated as not selected and
                            // the scan goes on.
                            canPrint = m_owner.IsSelected(currentRow);
                        }
                        catch (IndexOutOfRangeException)
                        {
                            canPrint = false;
                        }
                        continue;
                    }
                    
                    object o = m_owner[currentRow, m_useColumnIndex];
                    if ((o is bool) == false)
                    {
                        return currentRow;
                    }

                    canPrint = (bool)o;
                }

                return currentRow;
            }

            public int LastRow
            {
                get
                {
                    return m_lastRow;
                }
            }

            /// <summary>
            /// Rows stack under the header by their position on the current page. Example: page top
            /// 100, header 40, rows 16 high, m_pageRow 3 gives y = 100 + 40 + 48 = 188. An invalid
            /// column index returns the (1, 1, 0, 0) placeholder.
            /// </summary>
            public Rectangle GetCellBounds(int columnIndex)
            {
                Rectangle rect = new Rectangle(1, 1, 0, 0);
                if (columnIndex < 0 ||
                    columnIndex >= m_headerBounds.Length)
                {
                    return rect;
                }

                rect.Y = m_headerBounds[columnIndex].Y + m_headerHeight + (m_pageRow * m_cellHeight);
                rect.X = m_headerBounds[columnIndex].X;
                rect.Height = m_cellHeight;
                rect.Width = m_headerBounds[columnIndex].Width;
                
                return rect;
            }

            /// <summary>
            /// Uses the stored x and width of the header, but the common header height rather than
            /// the stored rectangle's height.
            /// </summary>
            public Rectangle GetHeaderBounds(int columnIndex)
            {
                Rectangle rect = new Rectangle(1, 1, 0, 0);
                if (columnIndex < 0 ||
                    columnIndex >= m_headerBounds.Length)
                {
                    return rect;
                }

                rect.Y = m_headerBounds[columnIndex].Y;
                rect.X = m_headerBounds[columnIndex].X;
                rect.Height = m_headerHeight;
                rect.Width = m_headerBounds[columnIndex].Width;
                
                return rect;
            }

            /// <summary>
            /// Spans from the left edge of the first header to the right edge of the last one.
            /// PrintPage uses it to draw the line under the header row.
            /// </summary>
            public Rectangle GetHeaderBounds()
            {
                try
                {
                    Rectangle rect2 = GetHeaderBounds(m_owner.m_activeColumnStyles.Count - 1);
                    Rectangle rect1 = GetHeaderBounds(0);
                    rect1.Width = (rect2.Left + rect2.Width) - rect1.Left;
                    return rect1;
                }
                catch (Exception)
                {
                    return new Rectangle(1, 1, 0, 0);
                }
            }

            /// <summary>
            /// Placed at m_top + m_height, just below the printable rows, and as tall as one line
            /// of the grid font.
            /// </summary>
            public Rectangle GetFooterBounds()
            {
                return new Rectangle(
                    m_left,
                    m_top + m_height,
                    m_width,
                    m_footerHeight);
            }
        }

        /// <summary>
        /// Order matters here. m_columnHeaderSizes must exist before CurrentColumn is built,
        /// because its constructor throws on a null sizes object.
        /// </summary>
        public ResultsGrid() : base()
        {
            InitializeComponent();

            m_dataTable = null;
            m_dataView = null;
            m_dataTableName = string.Empty;
            m_dataColumns = null;

            // preferences
            m_preferences = new ResultsTablePreferences(20);
            // The preferences know this grid as their owner. DataColumns_Changed reads them to
            // decide width, caption and visibility of each new column.
            m_preferences.Owner = this;

            // active context information
            m_activeStyle = null;
            m_activeColumnStyles = null;

            // current row information
            m_lastRowIndex = -1;

            // column tracking
            m_columnHeaderSizes = new ColumnHeaderSizes(this);
            m_currentColumn = new CurrentColumn(this, m_columnHeaderSizes);
            m_headerButtonsFlat = false;
            m_headerRemoveButtonVisible = true;
            m_headerExpandButtonVisible = true;
            
            m_mouseDownTrackResizeColumnHeader = null;
            // The data fields below stay empty until SetupDataSource, so header painting and hit
            // tests find no selected column.
            m_currentColumn.ButtonState = ColumnButtonState.None;

            m_showToolTips = true;
            
            // repaint objects
            m_foreBrush = null;
            m_backBrush = null;
            m_alternatingBackBrush = null;
            m_headerForeBrush = null;
            m_headerBackBrush = null;
            m_gridLinePen = null;

            // suppress internal paint handling in favor of our events
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
            
            // UpdateStyles applies the new style bits to the already created control.
            this.UpdateStyles();
            
            // drag columns
            m_mouseDownPoint = Point.Empty;
            m_mouseDownDataRowView = null;
            m_mouseDownUseValue = true;
            m_mouseDownTrackDragDelta = 0;
            m_mouseDownTrackDragColumnHeader = null;
            m_multiSelectStartingRow = -1;

            m_columnHeaderContextMenu = null;
            // The menu the base control holds at construction is captured here; from then on the
            // ContextMenu override keeps any menu in this field instead of the base.
            m_contextMenu = base.ContextMenu;

            // now add the drag button was added at design time it did not persist
            Controls.Add(m_dragButton);
            m_dragButton.BringToFront();
            m_dragButton.Visible = false;
            m_dragCursor = Cursors.Hand;
            
            // Sorting
            base.AllowSorting = false;
            m_headerClickSorting = false;
            m_sortDirection = SortDirection.None;

            // printing
            m_printPages = null;
        }

        /// <summary>
        /// Disposes the cached brushes and pen, then the component container, which holds the
        /// tooltip created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseBrushesAndPens();
                
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The print, preview and page-setup dialogs all share m_printDocument, so a page setup
        /// change applies to both printing and preview. BeginPrint and PrintPage are wired here.
        /// AllowSelection and AllowSomePages turn on the two print ranges that PrintingPages
        /// handles.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ResourceManager resources = new ResourceManager(typeof(ResultsGrid));
            this.m_toolTip = new ToolTip(this.components);
            this.m_dragButton = new Button();
            this.m_printDocument = new PrintDocument();
            this.m_printDialog = new PrintDialog();
            this.m_printPreviewDialog = new PrintPreviewDialog();
            this.m_pageSetupDialog = new PageSetupDialog();
            ((ISupportInitialize)(this)).BeginInit();

            this.m_toolTip.ShowAlways = true;
            this.m_dragButton.Location = new Point(424, 17);
            this.m_dragButton.Name = "m_dragButton";
            this.m_dragButton.TabIndex = 0;
            this.m_dragButton.TabStop = false;
            this.m_dragButton.Visible = false;
            this.m_printDocument.BeginPrint += new PrintEventHandler(this.PrintDocument_BeginPrint);
            this.m_printDocument.PrintPage += new PrintPageEventHandler(this.PrintDocument_PrintPage);
            this.m_printDialog.AllowSelection = true;
            this.m_printDialog.AllowSomePages = true;
            this.m_printDialog.Document = this.m_printDocument;
            this.m_printPreviewDialog.AutoScrollMargin = new Size(0, 0);
            this.m_printPreviewDialog.AutoScrollMinSize = new Size(0, 0);
            this.m_printPreviewDialog.ClientSize = new Size(400, 300);
            this.m_printPreviewDialog.Document = this.m_printDocument;
            this.m_printPreviewDialog.Enabled = true;
            this.m_printPreviewDialog.Icon = ((Icon)(resources.GetObject("m_printPreviewDialog.Icon")));
            this.m_printPreviewDialog.Location = new Point(163, 17);
            this.m_printPreviewDialog.MinimumSize = new Size(375, 250);
            this.m_printPreviewDialog.Name = "m_printPreviewDialog";
            this.m_printPreviewDialog.TransparencyKey = Color.Empty;
            this.m_printPreviewDialog.Visible = false;
            this.m_pageSetupDialog.Document = this.m_printDocument;
            this.Size = new Size(472, 336);

            ((ISupportInitialize)(this)).EndInit();
        }
        #endregion
        #region RowCount Public Properties

        /// <summary>
        /// Counts rows in the view, not the table, so it reflects the current sort; it is 0 while
        /// no table is bound.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RowCount
        {
            get
            {
                if (m_dataView == null)
                {
                    return 0;
                }
                return m_dataView.Count;
            }
        }

        #endregion
        #region CurrentRowIndexChanged Event

        //
        // CurrentRowIndexChanged method and event declarations
        //
        [Category("Property Changed"), Browsable(true), Description("Occurs after the current row has been changed for the data grid")]
        public event EventHandler CurrentRowIndexChanged;

        //
        // event invokator
        //
        protected virtual void OnCurrentRowIndexChanged(EventArgs e)
        {
            if (CurrentRowIndexChanged != null)
            {
                CurrentRowIndexChanged(this, e);
            }
        }
        #endregion

        #region Use Column Public Properties and Event

        /// <summary>
        /// Reads the flag from table column 0 rather than by name, so the Use column must be the
        /// table's first column. The row is a view position. A value that cannot be cast to bool,
        /// such as DBNull, reads as false. With no table bound RowCount is 0, so any row throws
        /// before the view check.
        /// </summary>
        public bool IsUseChecked(int row)
        {
            if ((row < 0) || (row >= RowCount))
            {
                throw new ArgumentOutOfRangeException("row", ResMgr.RowIndexIsOutOfRange);
            }
            if (m_dataView == null)
            {
                return false;
            }
            DataRow dataRow = (DataRow)m_dataView[row].Row;
            if (dataRow == null)
            {
                return false;
            }

            bool use = false;
            
            try
            {
                use = (bool)dataRow[c_useColumnDataTableIndex];
            }
            catch (Exception)
            {
                return false;
            }

            return use;
        }

        public void CheckUseOnRow(int row)
        {
            if ((row < 0) || (row >= RowCount))
            {
                throw new ArgumentOutOfRangeException("row", ResMgr.RowIndexIsOutOfRange);
            }
            CheckUseOnRow(row, true);
        }

        /// <summary>
        /// Writes only when the flag differs, so UseColumnValueChanged fires once per real change.
        /// A failure such as a DBNull cast is swallowed and leaves the row unchanged.
        /// </summary>
        private void CheckUseOnRow(int row, bool check)
        {
            if ((row < 0) || (row >= RowCount))
            {
                throw new ArgumentOutOfRangeException("row", ResMgr.RowIndexIsOutOfRange);
            }
            if (m_dataView == null)
            {
                return;
            }
            DataRow dataRow = (DataRow)m_dataView[row].Row;
            if (dataRow == null)
            {
                return;
            }
            try
            {
                if ((bool)dataRow[c_useColumnDataTableIndex] != check)
                {
                    dataRow[c_useColumnDataTableIndex] = check;
                    OnUseColumnValueChanged(new EventArgs());
                }
            }
            catch (Exception)
            {
            }
        }

        public void UncheckUseOnRow(int row)
        {
            if ((row < 0) || (row >= RowCount))
            {
                throw new ArgumentOutOfRangeException("row", ResMgr.RowIndexIsOutOfRange);
            }
            CheckUseOnRow(row, false);
        }

        /// <summary>
        /// Raised at most once per bulk change (CheckUseOnSelectedRows) and once per single row
        /// toggle.
        /// </summary>
        private void OnUseColumnValueChanged(EventArgs e)
        {
            if (UseColumnValueChanged != null)
            {
                UseColumnValueChanged(this, e);
            }
        }

        [Browsable(true), Description("Occurs when the 'Use' column on one or more rows changes."), Category("Action")]
        public event EventHandler UseColumnValueChanged;

        /// <summary>
        /// True as soon as one selected row has Use unchecked. It scans every row in the view, and
        /// any exception ends the scan with false.
        /// </summary>
        [Browsable(false), Category("Behavior"), Description("Indicates when the results table supports checking the 'Use' column on the selected rows."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
        public bool CanCheckUseOnSelectedRows
        {
            get
            {
                if (m_dataView == null)
                {
                    return false;
                }
                int rowCount = this.RowCount;
                if (rowCount <= 0)
                {
                    return false;
                }
                try
                {
                    for (int j = 0; j < rowCount; j++)
                    {
                        if (((bool)this.IsSelected(j)) &&
                            (((bool)this.IsUseChecked(j)) == false))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return false;
            }
        }

        /// <summary>
        /// Mirror of CanCheckUseOnSelectedRows: true as soon as one selected row has Use checked.
        /// </summary>
        [Description("Indicates when the results table supports unchecking the 'Use' column on the selected rows."), DefaultValue(false), Category("Behavior"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool CanUncheckUseOnSelectedRows
        {
            get
            {
                if (m_dataView == null)
                {
                    return false;
                }
                int rowCount = this.RowCount;
                if (rowCount <= 0)
                {
                    return false;
                }
                try
                {
                    for (int j = 0; j < rowCount; j++)
                    {
                        if (((bool)this.IsSelected(j)) &&
                            (((bool)this.IsUseChecked(j)) == true))
                        {
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                }
                return false;
            }
        }

        public void CheckUseOnSelectedRows()
        {
            CheckUseOnSelectedRows(true);
        }

        /// <summary>
        /// Selected rows are split into those that need the new value and those that already have
        /// it. The grid then writes the changes and selects both groups again by DataRow. Matching
        /// by DataRow rather than view position keeps the right rows selected even if the write
        /// reorders the view, for example when it is sorted on Use. Any exception is swallowed, and
        /// the cursor is restored in finally.
        /// </summary>
        private void CheckUseOnSelectedRows(bool use)
        {
            Cursor oldCursor = Cursor.Current;
            int rowCount = RowCount;
            try
            {
                // The wait cursor appears only for grids of more than 5000 rows.
                if (rowCount > c_useWaitCursorThreshold)
                {
                    Cursor.Current = Cursors.WaitCursor;
                }

                ArrayList restoreUseValue = new ArrayList(1000);
                ArrayList skipUseValue = new ArrayList(1000);

                for (int i = 0; i < rowCount; i++)
                {
                    if ((bool)IsSelected(i))
                    {
                        if ((bool)IsUseChecked(i) != use)
                        {
                            restoreUseValue.Add((DataRow)m_dataView[i].Row);
                        }
                        else
                        {
                            skipUseValue.Add((DataRow)m_dataView[i].Row);
                        }
                    }
                }

                // For more than 500 changed rows the grid is unbound, so it does not react to each
                // single write. It is rebound afterwards, and the current row is selected and made
                // current again.
                if (restoreUseValue.Count > c_useChangingThreshold)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    DataSource = null;
                }

                foreach (DataRow dataRow in restoreUseValue)
                {
                    dataRow[c_useColumnDataTableIndex] = use;
                }

                if (restoreUseValue.Count > c_useChangingThreshold)
                {
                    DataSource = m_dataView;
                    int currentRow = CurrentRowIndex;
                    if (currentRow >= 0)
                    {
                        this.Select(currentRow);
                        CurrentCell = new DataGridCell(currentRow, CurrentColumnIndex);
                    }
                }

                // Loops on RowCount again, not the saved count. A row the grid cannot select
                // throws IndexOutOfRangeException, which is ignored.
                for (int i = 0; i < RowCount; i++)
                {
                    DataRow dataRow = (DataRow)m_dataView[i].Row;
                    if (restoreUseValue.Contains(dataRow) ||
                        skipUseValue.Contains(dataRow))
                    {
                        try
                        {
                            this.Select(i);
                        }
                        catch (IndexOutOfRangeException)
                        {
                        }
                    }
                }
                // The event fires once for the whole batch, and only when at least one row
                // changed.
                if (restoreUseValue.Count > 0)
                {
                    OnUseColumnValueChanged(new EventArgs());
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            Refresh();
        }

        public void UncheckUseOnSelectedRows()
        {
            CheckUseOnSelectedRows(false);
        }
        #endregion
        #region Copy, Get, Set Public Methods

        /// <summary>
        /// Builds tab-separated text of every selected row across all active columns, including
        /// Use. Each row ends with "\n", and each value uses the same Format and FormatInfo as its
        /// grid column. Example: two selected rows of Use and Freq give "True\t1.5\nFalse\t2.0\n".
        /// If IsSelected throws for a row, the text gathered so far goes to the clipboard and the
        /// copy stops.
        /// </summary>
        public void Copy()
        {
            if (DataSource == null)
            {
                return;
            }

            StringBuilder formattedRows = new StringBuilder(10000);
            
            for (int i = 0; i < RowCount; i++)
            {
                try
                {
                    if (this.IsSelected(i) == false)
                    {
                        continue;
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    Clipboard.SetDataObject(formattedRows.ToString());
                    return;
                }

                for (int j = 0; j < ColumnCount; j++)
                {
                    DataGridTextBoxColumn column =
                        m_activeColumnStyles[j] as DataGridTextBoxColumn;

                    object cell = SafeAccess(i, j);
                    string output = string.Empty;
                    
                    IFormattable formattable = cell as IFormattable;
                    if ((formattable != null) && (column != null))
                    {
                        output = formattable.ToString(column.Format, column.FormatInfo);
                    }
                    else
                    {
                        output = cell.ToString();
                    }

                    if (j != 0)
                    {
                        formattedRows.Append("\t");
                    }
                    formattedRows.Append(output);
                }

                formattedRows.Append("\n");
            }

            Clipboard.SetDataObject(formattedRows.ToString());
        }

        #region Helpers from DataViewControl

        /// <summary>
        /// Reads through the grid first, by view row and column-style position. If the grid is
        /// unbound or the read fails, it reads the DataRow from the view by the column style's
        /// MappingName. Bulk operations that leave DataSource null can still read values this way.
        /// </summary>
        private object SafeAccess(int rowIndex, int columnIndex)
        {
            object o = null;
            if (DataSource != null)
            {
                try
                {
                    o = this[rowIndex, columnIndex];
                    return o;
                }
                catch
                {
                }
            }
            
            if (m_dataView == null)
            {
                return null;
            }
            DataRow dataRow = (DataRow)m_dataView[rowIndex].Row;
            if (dataRow == null)
            {
                return null;
            }
            try
            {
                o = dataRow[m_activeColumnStyles[columnIndex].MappingName];
            }
            catch (IndexOutOfRangeException)
            {
            }
            return o;
        }
        #endregion    
        #region Get Row Values

        /// <summary>
        /// Formats values with the grid's largest display length, 32767 characters.
        /// </summary>
        internal object[] GetRowValues(int rowIndex, bool useOnly)
        {
            return GetRowValues(rowIndex, c_maxTextLengthDisplayedInGrid, useOnly);
        }

        /// <summary>
        ///  the rowIndex is NOT the index in the table - it is the rowIndex in the DataGrid/DataView view
        /// </summary>
        internal object[] GetRowValues(int rowIndex, int maxLength, bool useOnly)
        {
            // Returns one formatted string per column, skipping column 0 (the Use column). It
            // returns null when there are no rows, when useOnly is set and the row's Use flag is
            // false, or when fewer than 3 columns exist: with 2 columns rowValueCount is 1, which
            // also returns null.
            if (RowCount <= 0)
            {
                return null;
            }
            if (m_dataView == null)
            {
                return null;
            }

            if ((rowIndex < 0) ||
                (rowIndex >= RowCount))
            {
                throw new ArgumentOutOfRangeException("rowIndex", ResMgr.RowIndexIsOutOfRange);
            }

            try
            {
                int rowValueCount = ColumnCount - 1;
                if (rowValueCount <= 1)
                {
                    return null;
                }

                bool use = true;
                if (useOnly == true)
                {
                    use = IsUseChecked(rowIndex);
                }

                if (use == false)
                {
                    return null;
                }

                object[] rowValues = new object[rowValueCount];

                for (int i = 1; i < ColumnCount; i++)
                {
                    DataGridTextBoxColumn column =
                        m_activeColumnStyles[i] as DataGridTextBoxColumn;

                    object value = null;
                    string text = null;
                    try
                    {
                        value = SafeAccess(rowIndex, i);
                        IFormattable formattable = value as IFormattable;
                        if (formattable != null)
                        {
                            if (column != null)
                            {
                                text = formattable.ToString(column.Format, column.FormatInfo);
                            }
                            else
                            {
                                text = value.ToString();
                            }
                            
                        }
                        else
                        {
                            text = value.ToString();
                        }
                    }
                    catch (IndexOutOfRangeException)
                    {
                        text = string.Empty;
                    }
                    
                    // Long text is cut to maxLength - 3 characters plus "...". Example: maxLength
                    // 10 and "0123456789AB" give "0123456...".
                    if (text.Length > maxLength)
                    {
                        text = text.Substring(0, maxLength - 3) + "...";
                    }

                    rowValues[i - 1] = text;
                }

                return rowValues;
            }
            catch (Exception)
            {
            }
            return null;
        }

        #endregion

        #endregion

        /// <summary>
        /// True only while rows exist and the view is bound as DataSource; Copy itself returns at
        /// once when DataSource is null.
        /// </summary>
        public bool CanCopy
        {
            get
            {
                if ((RowCount > 0) && (m_dataView != null) &&
                    DataSource != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Read only when painting header buttons; setting it does not repaint, so the change shows
        /// on the next header repaint.
        /// </summary>
        [Browsable(true), DefaultValue(false), Category("Appearance"), Description("Indicates whether the table header buttons have flat appearance")]
        public bool HeaderButtonsFlat
        {
            get
            {
                return m_headerButtonsFlat;
            }
            set
            {
                m_headerButtonsFlat = value;
            }
        }

        /// <summary>
        /// When false, the ToolTipText setter turns every tooltip into empty text, which removes
        /// it.
        /// </summary>
        [Category("Behavior"), Description("Indicates whether tool tips will be shown for the column headers."), DefaultValue(true), Browsable(true)]
        public bool ShowToolTips
        {
            get
            {
                return m_showToolTips;
            }
            set
            {
                m_showToolTips = value;
            }
        }


        #region CurrentColumnIndexChanged Event

        //
        // CurrentColumnIndexChanged method and event declarations
        //
        [Category("Property Changed"), Description("Occurs after the current selected column has been changed for the data grid"), Browsable(true)]
        public event EventHandler CurrentColumnIndexChanged;

        //
        // event invokator
        //
        protected virtual void OnCurrentColumnIndexChanged(EventArgs e)
        {
            // Resetting the direction here means a header click on a newly selected column always
            // sorts ascending first.
            m_sortDirection = SortDirection.None;
            if (CurrentColumnIndexChanged != null)
            {
                CurrentColumnIndexChanged(this, e);
            }
        }
        #endregion
        #region Manage Columns Events and Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentColumnIndex
        {
            get
            {
                return m_currentColumn.Index;
            }
            set
            {
                m_currentColumn.Index = value;
            }
        }

        /// <summary>
        /// Returns an empty rectangle when no column is selected. Otherwise a header scrolled
        /// partly off the left is cut at x = 0, and its width is cut so the right edge does not
        /// pass the control's Right.
        /// </summary>
        public Rectangle GetCurrentColumnHeaderBounds()
        {
            if (m_currentColumn.Index == -1)
            {
                return new Rectangle();
            }
            Rectangle columnRect = m_currentColumn.GetRectangle();
            if (columnRect.Left < 0)
            {
                columnRect.X = 0;
            }
            if (columnRect.Right > Right)
            {
                columnRect.Width = Right - columnRect.Left;
            }
            return columnRect;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ColumnCount
        {
            get
            {
                if (m_activeColumnStyles == null)
                {
                    return 0;
                }
                return m_activeColumnStyles.Count;
            }
        }

        // -1 means the column width is invalid
        public int GetColumnWidth(int index)
        {
            try
            {
                DataGridColumnStyle column = m_activeColumnStyles[index];
                return column.Width;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        // -1 means the column width is invalid
        public double GetColumnWidthInCharacters(int index)
        {
            try
            {
                DataGridColumnStyle column = m_activeColumnStyles[index];
                using (Graphics g = CreateGraphics())
                {
                    g.PageUnit = GraphicsUnit.Pixel;
                    SizeF characterSize = g.MeasureString(
                        "0", Font,
                        1024, StringFormat.GenericTypographic);
                    double widthInCharacters = (double)column.Width / (double)characterSize.Width;
                    return widthInCharacters;
                }
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// A negative width becomes 0. Changing the width fires WidthChanged, and
        /// Column_WidthChanged then copies it to the data column. A bad index is ignored.
        /// </summary>
        public void SetColumnWidth(int index, int width)
        {
            try
            {
                if (width < 0)
                {
                    width = 0;
                }
                DataGridColumnStyle column = m_activeColumnStyles[index];
                column.Width = width;
            }
            catch (Exception)
            {
            }
        }

        public string GetColumnName(int index)
        {
            try
            {
                DataGridColumnStyle column = m_activeColumnStyles[index];
                return column.MappingName;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public string GetCaptionName(int index)
        {
            try
            {
                DataGridColumnStyle column = m_activeColumnStyles[index];
                return column.HeaderText;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The HeaderTextChanged handler copies the new caption back to the data column; a bad
        /// index is ignored.
        /// </summary>
        public void SetCaptionName(int index, string captionName)
        {
            if (captionName == null)
            {
                throw new ArgumentNullException("captionName", ResMgr.ArgumentStringCannotBeNull("caption name"));
            }

            try
            {
                DataGridColumnStyle column = m_activeColumnStyles[index];
                column.HeaderText = captionName;
                Invalidate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Matches MappingName with case-sensitive string equality. It returns -1 when the name is
        /// absent or no table is bound, because enumerating the null collection throws and is
        /// caught.
        /// </summary>
        public int FindColumnIndex(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", ResMgr.ArgumentStringCannotBeNull("column name"));
            }

            try
            {
                int index = 0;
                foreach (DataGridColumnStyle column in m_activeColumnStyles)
                {
                    if (column.MappingName == name)
                    {
                        return index;
                    }
                    index++;
                }
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Looks the style up by mapping name through the collection indexer; any failure gives
        /// null.
        /// </summary>
        public DataGridColumnStyle FindColumn(string columnName)
        {
            if (columnName == null)
            {
                throw new ArgumentNullException("columnName", ResMgr.ArgumentStringCannotBeNull("column name"));
            }

            try
            {
                return m_activeColumnStyles[columnName];
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// The selected header and its button state, shared by painting, mouse and keyboard
        /// handlers; the constructor replaces this null at once.
        /// </summary>
        private CurrentColumn m_currentColumn = null;
    
        [Category("Display"), DefaultValue(true), Description("Indicates the table column header shows a close button."), Browsable(true)]
        public bool HeaderRemoveButtonVisible
        {
            get
            {
                return m_headerRemoveButtonVisible;
            }
            set
            {
                m_headerRemoveButtonVisible = value;
            }
        }

        [Category("Display"), Description("Indicates the table column header shows a expand button."), Browsable(true), DefaultValue(true)]
        public bool HeaderExpandButtonVisible
        {
            get
            {
                return m_headerExpandButtonVisible;
            }
            set
            {
                m_headerExpandButtonVisible = value;
            }
        }

        /// <summary>
        /// Removes from the last column down, so the remaining indexes do not shift under the loop.
        /// The Use column is always kept.
        /// </summary>
        public void ClearColumns()
        {
            int useColumnIndex = FindColumnIndex(c_useColumn);
            for (int i = ColumnCount - 1; i >= 0; i--)
            {
                if (i != useColumnIndex)
                {
                    RemoveColumn(i);
                }
            }
        }

        /// <summary>
        /// The name must belong to a ResultsDataColumn of the bound table; otherwise -1 is returned
        /// and nothing changes.
        /// </summary>
        public int InsertColumn(int index, string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", ResMgr.ArgumentStringCannotBeNull("column name"));
            }
            ResultsDataColumn dataColumn = FindDataColumn(name);
            if (dataColumn == null)
            {
                return -1;
            }
            return InsertDataColumn(index, dataColumn);
        }

        /// <summary>
        /// False for an empty grid, an index out of range, or the Use column.
        /// </summary>
        public bool CanRemoveColumn(int index)
        {
            if (ColumnCount == 0)
            {
                return false;
            }
            return (index >= 0) && (index < ColumnCount) &&
                !(index == FindColumnIndex(c_useColumn));
        }

        /// <summary>
        /// Index -1 and the Use column are ignored. The width and caption handlers are detached
        /// first, so the removed style no longer writes back to its data column. Only removing the
        /// selected column itself clears the selection; removing a column to its left leaves
        /// m_currentColumn.Index at the same position. Any exception is swallowed.
        /// </summary>
        public void RemoveColumn(int index)
        {
            try
            {
                if (index == -1)
                {
                    return;
                }
                if (index == FindColumnIndex(c_useColumn))
                {
                    return;
                }
                DataGridColumnStyle column = m_activeColumnStyles[index];
                if(column != null)
                {
                    column.WidthChanged -= new EventHandler(Column_WidthChanged);
                    column.HeaderTextChanged -= new EventHandler(Column_HeaderTextChanged);
                }
                // Mono's grid lays out only the column styles it bound when it was given its
                // data source, so it is unbound while they change and given the view again.
                object source = DataSource;
                DataSource = null;
                m_activeColumnStyles.RemoveAt(index);
                DataSource = source;
                if (index == m_currentColumn.Index)
                {
                    m_currentColumn.Index = -1;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a read-only column style from the data column, inserts it at a position and
        /// returns that position, or -1 on any failure. Boolean data gets a check-box column; all
        /// other data gets a text column using the data column's own format. If the data column has
        /// no FormatInfo, the text column uses a ResultFieldFormat with the c_customFormat string.
        /// </summary>
        private int InsertDataColumn(int location, ResultsDataColumn dataColumn)
        {
            if (dataColumn == null)
            {
                throw new ArgumentNullException("dataColumn");
            }
            try
            {
                int width = dataColumn.Width;
                string format = dataColumn.Format;
                DataGridColumnStyle newColumn = null;
                if (dataColumn.DataType.Equals(typeof(bool)))
                {
                    DataGridBoolColumn boolColumn = new DataGridBoolColumn();
                    boolColumn.AllowNull = false;
                    boolColumn.NullValue = null;
                    boolColumn.FalseValue = false;
                    boolColumn.TrueValue = true;
                    boolColumn.MappingName = dataColumn.ColumnName;
                    boolColumn.HeaderText = dataColumn.Caption;
                    // The grid toggles flags itself (OnMouseUp); a column editor would commit its
                    // own value into the current row, unchecking the first row of a new table.
                    boolColumn.ReadOnly = true;
                    newColumn = boolColumn;
                }
                else
                {
                    DataGridTextBoxColumn textColumn = new ResultsGridTextBoxColumn();
                    textColumn.MappingName = dataColumn.ColumnName;
                    textColumn.HeaderText = dataColumn.Caption;
                    textColumn.Alignment = dataColumn.Alignment;
                    textColumn.ReadOnly = true;
                    textColumn.TextBox.BorderStyle = BorderStyle.Fixed3D;
                    textColumn.NullText = string.Empty;
                    // FormatInfo is tested rather than Format, so a data column with a Format but
                    // no FormatInfo still gets the ResultFieldFormat.
                    if (dataColumn.FormatInfo == null)
                    {
                        ResultFieldFormat resultFieldFormat = new ResultFieldFormat(dataColumn);
                        textColumn.FormatInfo = resultFieldFormat;
                        textColumn.Format = c_customFormat;	// use custom format for ResultFieldFormat
                    }
                    else
                    {
                        textColumn.Format = dataColumn.Format;
                        textColumn.FormatInfo = dataColumn.FormatInfo;
                    }
                    newColumn = textColumn;
                }
                // The width is set before the handlers are attached, so this first assignment is
                // not written back to the data column as a new width.
                newColumn.Width = width;
                newColumn.WidthChanged += new EventHandler(Column_WidthChanged);
                newColumn.HeaderTextChanged += new EventHandler(Column_HeaderTextChanged);

                int numberOfColumns = m_activeColumnStyles.Count;
                // -1 means append after the last column.
                if (location == -1)
                {
                    location = numberOfColumns;
                }

                // The styles collection is rebuilt instead of inserted into: the tail from
                // location on is removed, the new style is added, and the tail is added back.
                // Example: 5 columns and location 2 remove columns 2, 3 and 4, then give new, 2,
                // 3, 4. A location past the count makes the array length negative, which is caught
                // and returns -1.
                DataGridColumnStyle[] removedData = new DataGridColumnStyle[numberOfColumns - location];
                object source = DataSource;
                DataSource = null;
                for (int i = 0; i < (numberOfColumns - location); i++)
                {
                    removedData[i] = m_activeColumnStyles[location];
                    m_activeColumnStyles.RemoveAt(location);
                }

                m_activeColumnStyles.Add(newColumn);
                m_activeColumnStyles.AddRange(removedData);
                DataSource = source;

                return location;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// True when any data column names this column as its Parent, so expanding it has something
        /// to show.
        /// </summary>
        public bool CanExpandColumn(int index)
        {
            if (index < 0 || index >= m_activeColumnStyles.Count)
            {
                return false;
            }
            try
            {
                ResultsDataColumn currentColumn =
                    m_dataColumns[GetColumnName(index)] as ResultsDataColumn;
                if (currentColumn == null)
                {
                    return false;
                }

                foreach (ResultsDataColumn column in m_dataColumns)
                {
                    if (currentColumn == column.Parent)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// expands the column at index
        /// </summary>
        /// (RETURN) (-1) if there was no column exanded or the index of the new selected column
        public int ExpandColumn(int index)
        {
            if (index < 0 || index >= m_activeColumnStyles.Count)
            {
                return -1;
            }
            try
            {
                string currentColumnName = GetColumnName(index);
                ResultsDataColumn currentColumn = m_dataColumns[currentColumnName] as ResultsDataColumn;
                if (currentColumn == null)
                {
                    return -1;
                }

                ResultsDataColumn primaryExtension = null;
                foreach (ResultsDataColumn column in m_dataColumns)
                {
                    if (currentColumn == column.Parent)
                    {
                        if (primaryExtension == null)
                        {
                            RemoveColumn(FindColumnIndex(currentColumnName));
                        }
                        InsertColumn(index, column.ColumnName);
                        if (primaryExtension == null)
                        {
                            primaryExtension = column;
                        }
                        index++;
                    }
                }

                if (primaryExtension != null)
                {
                    return FindColumnIndex(primaryExtension.ColumnName);
                }
            }
            catch (Exception)
            {
            }
            return -1;
        }

        /// <summary>
        /// True when the column has a Parent to collapse into.
        /// </summary>
        public bool CanCollapseColumn(int index)
        {
            if (index < 0 || index >= m_activeColumnStyles.Count)
            {
                return false;
            }
            try
            {
                ResultsDataColumn currentColumn =
                    m_dataColumns[GetColumnName(index)] as ResultsDataColumn;
                if (currentColumn == null)
                {
                    return false;
                }
                if (currentColumn.Parent != null)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Calls CollapseColumn on each visible child of dataColumn. Each call puts dataColumn back
        /// and removes that child with its siblings, going deeper first through CollapseColumn's
        /// own recursion.
        /// </summary>
        private void CollapseChildrenOfDataColumn(ResultsDataColumn dataColumn)
        {
            foreach (ResultsDataColumn column in m_dataColumns)
            {
                if (column.Parent == dataColumn)
                {
                    int currentColumnIndex = FindColumnIndex(column.ColumnName);
                    if (currentColumnIndex != -1)
                    {
                        CollapseColumn(currentColumnIndex);
                    }
                }
            }
        }

        /// <summary>
        /// collapses the column at the specified index
        /// </summary>
        /// (RETURN) -1 if there is no parent column to this one or the parent columns new index
        public int CollapseColumn(int index)
        {
            if (index < 0 || index >= m_activeColumnStyles.Count)
            {
                return -1;
            }
            try
            {
                ResultsDataColumn currentColumn = m_dataColumns[GetColumnName(index)] as ResultsDataColumn;
                if (currentColumn == null)
                {
                    return -1;
                }
                ResultsDataColumn parentColumn = currentColumn.Parent;
                if (parentColumn == null)
                {
                    return -1;
                }

                InsertColumn(index, parentColumn.ColumnName);
                foreach (ResultsDataColumn column in m_dataColumns)
                {
                    if (column.Parent == parentColumn)
                    {
                        CollapseChildrenOfDataColumn(column);
                        RemoveColumn(FindColumnIndex(column.ColumnName));
                    }
                }

                return FindColumnIndex(parentColumn.ColumnName);
            }
            catch (Exception)
            {
            }
            return -1;
        }

        #endregion
        #region Internal Table Maintenance

        /// <summary>
        /// Copies the grid's current colors, fonts and header visibility into the bound table
        /// style. It drops the cached brushes and pen so printing builds new ones from the new
        /// colors.
        /// </summary>
        internal void RefreshTable()
        {
            if (m_activeStyle != null)
            {
                m_activeStyle.ColumnHeadersVisible = ColumnHeadersVisible;
                m_activeStyle.HeaderFont = HeaderFont;
                m_activeStyle.HeaderBackColor = HeaderBackColor;
                m_activeStyle.HeaderForeColor = HeaderForeColor;
                m_activeStyle.BackColor = BackColor;
                m_activeStyle.ForeColor = ForeColor;
                m_activeStyle.SelectionBackColor = SelectionBackColor;
                m_activeStyle.SelectionForeColor = SelectionForeColor;
                m_activeStyle.AlternatingBackColor = AlternatingBackColor;

                ReleaseBrushesAndPens();
            }
        }

        /// <summary>
        /// Disposes and clears each cached drawing object; the ForeBrush and related properties
        /// create them again on next use.
        /// </summary>
        private void ReleaseBrushesAndPens()
        {
            if (m_foreBrush != null)
            {
                m_foreBrush.Dispose();
            }
            m_foreBrush = null;

            if (m_backBrush != null)
            {
                m_backBrush.Dispose();
            }
            m_backBrush = null;

            if (m_alternatingBackBrush != null)
            {
                m_alternatingBackBrush.Dispose();
            }
            m_alternatingBackBrush = null;

            if (m_headerForeBrush != null)
            {
                m_headerForeBrush.Dispose();
            }
            m_headerForeBrush = null;

            if (m_headerBackBrush != null)
            {
                m_headerBackBrush.Dispose();
            }
            m_headerBackBrush = null;

            if (m_gridLinePen != null)
            {
                m_gridLinePen.Dispose();
            }
            m_gridLinePen = null;
        }

        #endregion
        #region Manage Sorting Properties

        [DefaultValue(false), Description("Indicates whether the grid can be resorted by clicking on a column header."), Category("Behavior"), Browsable(true)]
        public bool HeaderClickSorting
        {
            get
            {
                return m_headerClickSorting;
            }
            set
            {
                m_headerClickSorting = value;
            }
        }

        /// <summary>
        /// Does nothing unless a table is bound and HeaderClickSorting is on. An exception from
        /// DataView.Sort, for example when the table has no column named c_timeColumn, passes to
        /// the caller after the cursor is restored.
        /// </summary>
        private void Sort(string columnName)
        {
            if (m_dataView == null)
            {
                return;
            }
            if (m_headerClickSorting == false)
            {
                return;
            }

            if (m_sortDirection == SortDirection.None)
            {
                m_sortDirection = SortDirection.Ascending;
            }
            else
            {
                if (m_sortDirection == SortDirection.Ascending)
                {
                    m_sortDirection = SortDirection.Descending;
                }
                else
                {
                    // m_sortDirection == SortDirection.Descending
                    m_sortDirection = SortDirection.Ascending;
                }
            }

            bool ascending = (m_sortDirection == SortDirection.Ascending);
            string sortDir = c_descending;
            if (ascending == true)
            {
                sortDir = c_ascending;
            }

            // do the sort - with busy cursor
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Time ascending is always the secondary key. Example: "Freq DESC, Time ASC".
                // Mono's grid repaints neither its rows nor its edit box for a sorted view, so it is
                // unbound while the view sorts and given it again.
                object source = DataSource;
                DataSource = null;
                m_dataView.Sort = string.Format("{0} {1}, {2} {3}", columnName, sortDir, c_timeColumn, c_ascending);
                DataSource = source;
            }
            finally
            {
                Cursor.Current = oldCursor;
            }

            // sorting is special we need to as if we are sorting
            ColumnSortedEventArgs e = new ColumnSortedEventArgs(columnName, ascending);
            OnColumnSorted(e);
        }

        [Category("Action"), Description("Occurs after a the current column has been sorted by clicking on the column header."), Browsable(true)]
        public event ColumnSortedEventHandler ColumnSorted;

        protected virtual void OnColumnSorted(ColumnSortedEventArgs e)
        {
            if (ColumnSorted != null)
            {
                ColumnSorted(this, e);
            }
        }

        /// <summary>
        /// The preference list created in the constructor. DataColumns_Changed reads it for width,
        /// caption and visibility when a column arrives.
        /// </summary>
        public ResultsTablePreferences Preferences
        {
            get
            {
                return m_preferences;
            }
        }

        /// <summary>
        /// Returns null when the name is not a column of the bound table or that column is not a
        /// ResultsDataColumn.
        /// </summary>
        public ResultsDataColumn FindDataColumn(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", ResMgr.ArgumentStringCannotBeNull("column name"));
            }

            try
            {
                return m_dataColumns[name] as ResultsDataColumn;
            }
            catch (Exception)
            {
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Binds a new table, or none, and returns the view it shows. RemoveOldEvents runs first
        /// because it needs the old columns, styles and table to detach handlers. A null table
        /// leaves every field empty but does not change DataSource. A table style already
        /// registered under the same name is reused with its column styles. DataSource is set
        /// before the columns are replayed through DataColumns_Changed, which adds a style for each
        /// ResultsDataColumn by preference.
        /// </summary>
        internal DataView SetupDataSource(DataTable dataTable)
        {
            RemoveOldEvents();

            m_dataTable = dataTable;

            m_activeStyle = null;
            m_activeColumnStyles = null;
            m_dataColumns = null;

            m_dataTableName = string.Empty;
            m_dataView = null;
            m_multiSelectStartingRow = -1;
            m_lastRowIndex = -1;

            if (dataTable == null)
            {
                return m_dataView;
            }

            m_dataView = new DataView(m_dataTable);
            if (m_dataView == null)
            {
                return null;
            }

            m_dataTableName = dataTable.TableName;
            if (m_dataTableName == null)
            {
                return m_dataView;
            }

            m_dataColumns = m_dataTable.Columns;
            if (m_dataColumns == null)
            {
                return m_dataView;
            }

            if (TableStyles.Contains(m_dataTableName))
            {
                m_activeStyle = TableStyles[m_dataTableName];
            }
            else
            {
                m_activeStyle = new DataGridTableStyle();
                m_activeStyle.MappingName = m_dataTableName;
                m_activeStyle.PreferredColumnWidth = c_defaultColumnWidth;
                m_activeStyle.ColumnHeadersVisible = ColumnHeadersVisible;
                m_activeStyle.RowHeadersVisible = true;
                m_activeStyle.RowHeaderWidth = 0;
                m_activeStyle.AllowSorting = false;
                m_activeStyle.HeaderFont = HeaderFont;
                m_activeStyle.HeaderForeColor = HeaderForeColor;
                m_activeStyle.HeaderBackColor = HeaderBackColor;
                m_activeStyle.BackColor = BackColor;
                m_activeStyle.ForeColor = ForeColor;
                m_activeStyle.SelectionBackColor = SelectionBackColor;
                m_activeStyle.SelectionForeColor = SelectionForeColor;
                ReleaseBrushesAndPens();
                TableStyles.Add(m_activeStyle);
            }
            m_activeColumnStyles = m_activeStyle.GridColumnStyles;

            // The view refuses new and deleted rows, so the grid shows no new-row line and the
            // user cannot delete rows.
            m_dataView.AllowNew = false;
            m_dataView.AllowDelete = false;

            DataSource = m_dataView;

            // Existing columns are passed through the same Add handler as columns added later, so
            // both follow the same visibility and placement rules.
            m_dataColumns.CollectionChanged += new CollectionChangeEventHandler(DataColumns_Changed);
            foreach (DataColumn column in m_dataColumns)
            {
                DataColumns_Changed(m_dataColumns,
                    new CollectionChangeEventArgs(CollectionChangeAction.Add, column));
            }

            ResultsTable resultsTable = m_dataTable as ResultsTable;
            if (resultsTable != null)
            {
                // The table can announce bulk loads. The grid unbinds for their length and binds
                // again when they end.
                resultsTable.BeginLoadResults += new EventHandler(Table_BeginLoadData);
                resultsTable.EndLoadResults += new EventHandler(Table_EndLoadData);
            }
            return m_dataView;
        }

        /// <summary>
        /// Each -= builds a new delegate. This still removes the handler added earlier, because
        /// delegates compare equal on target and method.
        /// </summary>
        private void RemoveOldEvents()
        {
            if (m_activeColumnStyles != null)
            {
                foreach (DataGridColumnStyle columns in m_activeColumnStyles)
                {
                    if (columns != null)
                    {
                        columns.WidthChanged -= new EventHandler(Column_WidthChanged);
                        columns.HeaderTextChanged -= new EventHandler(Column_HeaderTextChanged);
                    }
                }
            }
            if (m_dataColumns != null)
            {
                m_dataColumns.CollectionChanged -= new CollectionChangeEventHandler(DataColumns_Changed);
            }
            if (m_dataTable != null)
            {
                ResultsTable resultsTable = m_dataTable as ResultsTable;
                if (resultsTable != null)
                {
                    resultsTable.BeginLoadResults -= new EventHandler(Table_BeginLoadData);
                    resultsTable.EndLoadResults -= new EventHandler(Table_EndLoadData);
                }
            }
        }

        /// <summary>
        /// Unbinding for the whole load keeps the grid from reacting to every row added.
        /// </summary>
        private void Table_BeginLoadData(object sender, EventArgs e)
        {
            DataSource = null;
        }

        /// <summary>
        /// Rebinding moves the grid back to the first row unless the current row is restored. The
        /// row index from CurrentRowIndex is selected and made current again, keeping the selected
        /// header's column.
        /// </summary>
        private void Table_EndLoadData(object sender, EventArgs e)
        {
            DataSource = m_dataView;
            int currentRow = CurrentRowIndex;
            if (currentRow >= 0)
            {
                this.Select(currentRow);
                CurrentCell = new DataGridCell(currentRow, CurrentColumnIndex);
            }
        }

        // we need to make the change happen in the owning thread
        private void DataColumns_Changed(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            if (InvokeRequired)
            {
                CollectionChangeEventHandler method = new CollectionChangeEventHandler(DataColumns_Changed);
                Invoke(method, new object[] { sender, e });
                return;
            }

            try
            {
                if (e.Action == CollectionChangeAction.Add)
                {
                    ResultsDataColumn dataColumn = e.Element as ResultsDataColumn;
                    // A column that is not a ResultsDataColumn is taken out of the table again, so
                    // the table holds only ResultsDataColumns.
                    if (dataColumn == null)
                    {
                        DataColumn column = e.Element as DataColumn;
                        if (column != null)
                        {
                            m_dataColumns.Remove(column);
                        }
                        return;
                    }
                    // A style already present under this name, for example one from a reused table
                    // style, is dropped so the column arrives once, with current settings.
                    int index = FindColumnIndex(dataColumn.ColumnName);
                    if (index != -1)
                    {
                        RemoveColumn(index);
                    }

                    ResultsTablePreference item = null;
                    if (m_preferences.Contains(dataColumn.ColumnName))
                    {
                        item = m_preferences[dataColumn.ColumnName];
                    }

                    ResultsDataColumn parent = dataColumn.Parent;
                    // A stored preference first updates the data column. The column is then
                    // appended only if the preference says it is visible.
                    if (item != null)
                    {
                        item.UpdateDataColumn(dataColumn);
                        if (item.Visible == true)
                        {
                            InsertDataColumn(-1, dataColumn);
                        }
                    }
                    else
                    {
                        // Without a preference, top-level columns are always appended. A child is
                        // added only while its parent is hidden and at least one sibling is shown;
                        // it goes right after the last shown sibling. Example: with C1 at 4 and C2
                        // at 5 shown, a new C3 goes to 6. Otherwise it stays hidden until its
                        // parent is expanded.
                        if (parent == null)
                        {
                            InsertDataColumn(-1, dataColumn);
                        }
                        else
                        {
                            int parentColumnListIndex = FindColumnIndex(parent.ColumnName);
                            if (parentColumnListIndex == -1)
                            {
                                int lastSiblingIndex = -1;
                                foreach (ResultsDataColumn sibling in m_dataColumns)
                                {
                                    if (sibling.Parent == parent)
                                    {
                                        int siblingIndex = FindColumnIndex(sibling.ColumnName);
                                        if (siblingIndex != -1)
                                        {
                                            lastSiblingIndex = siblingIndex;
                                        }
                                    }
                                }
                                if (lastSiblingIndex != -1)
                                {
                                    InsertDataColumn(lastSiblingIndex + 1, dataColumn);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #region PrintDialog

        /// <summary>
        /// Not null only while a preview, print dialog or print run is in progress;
        /// PrintDocument_PrintPage does nothing while it is null.
        /// </summary>
        private ResultsGrid.PrintingPages m_printPages = null;
        private PageSetupDialog m_pageSetupDialog;
        private PrintPreviewDialog m_printPreviewDialog;
        private PrintDialog m_printDialog;
        private PrintDocument m_printDocument;

        internal void ShowPageSetupDialog()
        {
            this.m_pageSetupDialog.ShowDialog(this);
        }

        /// <summary>
        /// Does nothing unless a table with columns is bound. The layout is built before the dialog
        /// opens and cleared once it closes. BeginPrint builds a new layout each time the preview
        /// renders the document.
        /// </summary>
        internal void ShowPrintPreviewDialog()
        {
            if (m_dataView == null)
            {
                return;
            }
            if (m_activeColumnStyles == null)
            {
                return;
            }
            if (m_activeColumnStyles.Count <= 0)
            {
                return;
            }

            m_printPages = new PrintingPages(this);

            m_printPreviewDialog.ShowDialog(this);

            m_printPages = null;
        }

        internal void ShowPrintDialog()
        {
            if (m_dataView == null)
            {
                return;
            }
            if (m_activeColumnStyles == null)
            {
                return;
            }
            if (m_activeColumnStyles.Count <= 0)
            {
                return;
            }

            // The range is reset to AllPages before the layout is built, so PageCount spans all
            // rows. That count sets the page limits the dialog offers.
            m_printDialog.PrinterSettings.PrintRange = PrintRange.AllPages;
            m_printPages = new PrintingPages(this);
            
            int pageCount = m_printPages.PageCount;
            m_printDialog.PrinterSettings.MinimumPage = 1;
            m_printDialog.PrinterSettings.MaximumPage = pageCount;
            m_printDialog.PrinterSettings.FromPage = 1;
            m_printDialog.PrinterSettings.ToPage = pageCount;

            DialogResult result = m_printDialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                try
                {
                    // Print raises BeginPrint, which builds a new PrintingPages with the range the
                    // user picked. A failure is reported in a warning box instead of an exception.
                    m_printDocument.Print();
                }
                catch
                {
                    MessageBox.Show(this, ResMgr.PrintFailedErrorMessage, ResMgr.PrintFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// A new layout per run starts the row cursor at the beginning of the chosen range. This
        /// includes each preview render, which would otherwise continue from where the last run
        /// stopped.
        /// </summary>
        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            m_printPages = new PrintingPages(this);
        }

        private void PrintDocument_EndPrint(object sender, PrintEventArgs e)
        {
            m_printPages = new PrintingPages(this);
        }

        /// <summary>
        /// Prints one page. It draws the header row, then data rows until NextRow reports a full
        /// page or no rows left. Rows alternate between the back and alternating colors. A footer
        /// follows. HasMorePages stays true while the cursor has not passed the last row. With no
        /// layout, style or rows, it ends the job with no more pages.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (m_printPages == null ||
                m_activeStyle == null ||
                m_activeColumnStyles == null ||
                RowCount <= 0)
            {
                e.HasMorePages = false;
                return;
            }

            int page = m_printPages.PageNumber;
            int startRow = m_printPages.CurrentRow;
            
            Rectangle headerBounds = m_printPages.GetHeaderBounds();
            Rectangle footerBounds = m_printPages.GetFooterBounds();

            StringFormat format = new StringFormat(StringFormat.GenericDefault);
            format.FormatFlags = StringFormatFlags.NoWrap;

            for (int i = 0; i < m_activeColumnStyles.Count; i++)
            {
                Rectangle headerCellBounds = m_printPages.GetHeaderBounds(i);
                string headerText = m_activeColumnStyles[i].HeaderText;
                e.Graphics.FillRectangle(HeaderBackBrush, headerCellBounds);
                DrawCenterText(e.Graphics, headerText, this.HeaderFont, HeaderForeBrush, headerCellBounds, format);
                e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, headerCellBounds);
            }
            
            bool alternatingBackground = false;
            // The row loop is skipped entirely when the cursor is already past the last row.
            bool canPrint = (m_printPages.CurrentRow > m_printPages.LastRow);
            while (canPrint == false)
            {
                for (int i = 0; i < m_activeColumnStyles.Count; i++)
                {
                    Rectangle dataCellBounds = m_printPages.GetCellBounds(i);
                    string cellText = GetFormattedCellText(m_printPages.CurrentRow, i);
                    
                    // The extra pixel makes each cell's border touch the next cell's, matching the
                    // overlap of the header rectangles.
                    dataCellBounds.Width += 1;
                    e.Graphics.FillRectangle(BackBrush, dataCellBounds); // corrects for last column
                    if (alternatingBackground == true)
                    {
                        e.Graphics.FillRectangle(AlternatingBackBrush, dataCellBounds);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(BackBrush, dataCellBounds);
                    }

                    DrawCenterText(e.Graphics, cellText, this.Font, ForeBrush, dataCellBounds, format);
                    e.Graphics.DrawRectangle(GridLinePen, dataCellBounds);
                }
                
                canPrint = m_printPages.NextRow();
                alternatingBackground = !alternatingBackground;
            }
            e.Graphics.DrawLine(SystemPens.ControlDarkDark,
                headerBounds.Left, headerBounds.Bottom,
                headerBounds.Right, headerBounds.Bottom);

            // After the loop the cursor sits one past the last printed row, which is that row's
            // 1-based number. Example: rows 0 to 50 on page 1 give the arguments 1, 1 and 51.
            string text = string.Format(ResMgr.ResultTablePrintPageFooter,
                page, startRow + 1, m_printPages.CurrentRow);
            e.Graphics.DrawString(text, this.Font, ForeBrush, footerBounds, format);
            e.HasMorePages = m_printPages.CurrentRow <= m_printPages.LastRow;
        }

        /// <summary>
        /// Offsets only vertically; horizontal placement is left to the StringFormat. Example: a 20
        /// px rectangle and a 13 px font give (20 - 13) / 2 - 1 = 2 px from the top. A font taller
        /// than the rectangle gives offset 0.
        /// </summary>
        private void DrawCenterText(
            Graphics graphics, string text,
            Font font, Brush brush, Rectangle rectangle,
            StringFormat format)
        {
            int baseOffset = (rectangle.Height - font.Height) / 2 - 1;
            if (baseOffset < 0)
            {
                baseOffset = 0;
            }
            
            rectangle.Y += baseOffset;
            rectangle.Height -= baseOffset;
            graphics.DrawString(text, font, brush, rectangle, format);
        }

        /// <summary>
        /// Formats a cell as GetRowValues does, with the column's Format and FormatInfo when it is
        /// a text column. Any failure gives an empty string.
        /// </summary>
        private string GetFormattedCellText(int rowIndex, int columnIndex)
        {
            string text = string.Empty;
            try
            {
                DataGridTextBoxColumn column =
                    m_activeColumnStyles[columnIndex] as DataGridTextBoxColumn;

                object value = null;
                try
                {
                    value = SafeAccess(rowIndex, columnIndex);
                    IFormattable formattable = value as IFormattable;
                    if (formattable != null)
                    {
                        if (column != null)
                        {
                            text = formattable.ToString(column.Format, column.FormatInfo);
                        }
                        else
                        {
                            text = value.ToString();
                        }
                    }
                    else
                    {
                        text = value.ToString();
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    text = string.Empty;
                }
            }
            catch (Exception)
            {
            }
            return text;
        }

        #endregion

        #region Keystrokes

        /// <summary>
        /// Space toggles Use. With Ctrl it flips only the current row. Without Ctrl, every selected
        /// row is set to the opposite of the current row's value, so a mixed selection becomes
        /// uniform. Other keys without Shift go to the base first, and then the current row is
        /// selected. Keys with Shift go only to the base, which extends the selection.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            Keys keyCode = e.KeyCode;
            Keys modifierKeys = ModifierKeys;
            bool controlPressed = (modifierKeys & Keys.Control) == Keys.Control;
            bool shiftPressed = (modifierKeys & Keys.Shift) == Keys.Shift;
            
            // A Space that fails the check below (no current row or no bound view) goes to the
            // base handler at the end.
            if (keyCode == Keys.Space)
            {
                int currentRow = this.CurrentCell.RowNumber;
                if ((currentRow >= 0) &&
                    (m_dataView != null) &&
                    (DataSource != null))
                {
                    Cursor oldCursor = Cursor.Current;
                    int rowCount = RowCount;
                    try
                    {
                        if (rowCount > c_useWaitCursorThreshold)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                        }
                        bool use = IsUseChecked(currentRow);
                        use = !use;
                        if (controlPressed == true)
                        {
                            CheckUseOnRow(currentRow, use);
                        }
                        else
                        {
                            CheckUseOnSelectedRows(use);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        Cursor.Current = oldCursor;
                    }
                    e.Handled = true;
                }
            }
            else if (shiftPressed == false)
            {
                base.OnKeyUp(e);
                if ((RowCount > 0) &&
                    (DataSource != null))
                {
                    try
                    {
                        int currentRow = this.CurrentCell.RowNumber;
                        if (currentRow >= 0)
                        {
                            this.Select(currentRow);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return;
            }

            base.OnKeyUp(e);
        }
        #endregion
        #region Paint the column headers

        /// <summary>
        /// Cached header band shared with CurrentColumn; OnCaptionVisibleChanged and OnFontChanged
        /// force it to measure again.
        /// </summary>
        private ColumnHeaderSizes m_columnHeaderSizes = null;
        private bool m_headerButtonsFlat = false;
        private bool m_showToolTips;
        private string m_toolTipText = null;
        private bool m_headerRemoveButtonVisible = true;
        private bool m_headerExpandButtonVisible = true;

        /// <summary>
        /// Hit tests the point and then classifies it within the column header.
        /// </summary>
        private ColumnButtonHitInfo HitTestColumnHeader(Point position)
        {
            DataGrid.HitTestInfo hit = HitTest(position);
            return HitTestColumnHeader(hit, position);
        }

        /// <summary>
        /// While the selected header is in a state up to ButtonPushed, any header hit counts as the
        /// whole ColumnButton. Otherwise the column found under the point is split: a close zone at
        /// the right, min(height, width) wide, and an expand zone at the left, min(height, width -
        /// that) wide. Example: 100 x 20 gives expand [L, L+20] and close [R-20, R]. A 30 x 20
        /// header gives expand [L, L+10] and close [R-20, R]. The middle returns None.
        /// </summary>
        private ColumnButtonHitInfo HitTestColumnHeader(DataGrid.HitTestInfo hit, Point position)
        {
            ColumnButtonHitInfo retval = ColumnButtonHitInfo.None;
            if (hit == null)
            {
                hit = HitTest(position);
            }

            ColumnButtonState state = m_currentColumn.ButtonState;
            if (state <= ColumnButtonState.ButtonPushed)
            {
                if (hit.Type == DataGrid.HitTestType.ColumnHeader)
                {
                    retval = ColumnButtonHitInfo.ColumnButton;
                }
            }
            else
            {
                Rectangle columnRect = m_columnHeaderSizes.GetRectangle(hit.Column);
                if (hit.Type == DataGrid.HitTestType.ColumnHeader)
                {
                    int minimumSize = columnRect.Height;
                    if (minimumSize > columnRect.Width)
                    {
                        minimumSize = columnRect.Width;
                    }
                    int transitionSize = columnRect.Height;
                    if (transitionSize > (columnRect.Width - minimumSize))
                    {
                        transitionSize = columnRect.Width - minimumSize;
                    }
                    if (transitionSize < 0)
                    {
                        transitionSize = 0;
                    }

                    if ((position.X >= columnRect.Left) &&
                        (position.X <= (columnRect.Left + transitionSize)))
                    {
                        retval = ColumnButtonHitInfo.ExpandButton;
                    }
                    else if ((position.X <= columnRect.Right) &&
                        (position.X >= (columnRect.Right - minimumSize)))
                    {
                        retval = ColumnButtonHitInfo.CloseButton;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Null is rejected. With ShowToolTips off any text becomes empty. SetToolTip is called
        /// only when the text changes, and empty text is passed as null to remove the tooltip.
        /// </summary>
        private string ToolTipText
        {
            get
            {
                return m_toolTipText;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("ToolTipText", ResMgr.ArgumentStringCannotBeNull("ToolTipText"));
                }
                if (ShowToolTips == false)
                {
                    value = string.Empty;
                }
                if (m_toolTipText != value)
                {
                    m_toolTipText = value;
                    if (value.Length == 0)
                    {
                        value = null;
                    }
                    m_toolTip.SetToolTip(this, value);
                }
            }
        }

        /// <summary>
        /// First, if a glyph is pushed, moving more than one header height from the press point, on
        /// either axis, steps it to PushedAway. Moving back within that distance steps it back.
        /// Example: height 20 and a 25 px move turn ClosePushed into ClosePushedAway. Then the
        /// state under the pointer sets the tooltip and the hover state. A glyph is hovered only on
        /// the selected header, and only when that glyph is enabled and visible.
        /// </summary>
        private void AnimateHeader(Point mousePoint)
        {
            ColumnButtonState state = m_currentColumn.ButtonState;
            bool wasPushed =
                (state == ColumnButtonState.ClosePushed) ||
                (state == ColumnButtonState.ExpandPushed);

            bool wasPushedAway =
                (state == ColumnButtonState.ClosePushedAway) ||
                (state == ColumnButtonState.ExpandPushedAway);
            
            if (wasPushed || wasPushedAway)
            {
                if (Math.Abs(m_mouseDownPoint.X - mousePoint.X) > m_columnHeaderSizes.Height ||
                    Math.Abs(m_mouseDownPoint.Y - mousePoint.Y) > m_columnHeaderSizes.Height)
                {
                    // drag happened
                    if (wasPushed)
                    {
                        state++;
                    }
                }
                else if (wasPushedAway)
                {
                    // drag did not happen
                    state--;
                }
                m_currentColumn.ButtonState = state;
            }

            // The second step works on the local state, which the first step may have changed.
            DataGrid.HitTestInfo hit = HitTest(mousePoint.X, mousePoint.Y);
            if (hit.Type == DataGrid.HitTestType.ColumnHeader &&
                hit.Column == m_currentColumn.Index)
            {
                if (state == ColumnButtonState.Selected ||
                    state == ColumnButtonState.ExpandHover ||
                    state == ColumnButtonState.CloseHover)
                {
                    ColumnButtonHitInfo infoType = HitTestColumnHeader(hit, mousePoint);
                    if ((infoType == ColumnButtonHitInfo.ExpandButton) &&
                        (m_currentColumn.CanExpand == true) && 
                        HeaderExpandButtonVisible == true)
                    {
                        ToolTipText = ResMgr.ClickToExpand(GetColumnName(hit.Column));
                        m_currentColumn.ButtonState = ColumnButtonState.ExpandHover;
                    }
                    else if ((infoType == ColumnButtonHitInfo.CloseButton) &&
                        (HeaderRemoveButtonVisible == true) &&
                        (m_currentColumn.IsUse == false))
                    {
                        ToolTipText = ResMgr.ClickToRemove(GetColumnName(hit.Column));
                        m_currentColumn.ButtonState = ColumnButtonState.CloseHover;
                    }
                    else
                    {
                        string columnName = GetColumnName(hit.Column);
                        if (columnName == c_useColumn)
                        {
                            ToolTipText = ResMgr.CheckRowsAreUsed;
                        }
                        else if (m_headerClickSorting == true)
                        {
                            ToolTipText = ResMgr.ClickToSort(columnName);
                        }
                        else
                        {
                            ToolTipText = ResMgr.ColumnToolTip(columnName);
                        }
                        m_currentColumn.ButtonState = ColumnButtonState.Selected;
                    }
                }
                else
                {
                    // A pushed or dragged header keeps its state and shows no tooltip.
                    ToolTipText = string.Empty;
                }
            }
            else if (hit.Type == DataGrid.HitTestType.ColumnHeader)
            {
                string columnName = GetColumnName(hit.Column);
                if (columnName == c_useColumn)
                {
                    ToolTipText = ResMgr.CheckRowsAreUsed;
                }
                else
                {
                    ToolTipText = ResMgr.ClickToSelect(columnName);
                }
                // Hovering another header leaves the glyphs of the selected one, so their hover
                // highlight is dropped.
                if ((state == ColumnButtonState.ExpandHover) ||
                    (state == ColumnButtonState.CloseHover))
                {
                    m_currentColumn.ButtonState = ColumnButtonState.Selected;
                }
            }
            else
            {
                ToolTipText = string.Empty;
                if ((state == ColumnButtonState.ExpandHover) ||
                    (state == ColumnButtonState.CloseHover))
                {
                    m_currentColumn.ButtonState = ColumnButtonState.Selected;
                }
            }
        }

        /// <summary>
        /// Runs only after a left press on the middle of the selected header. Once the pointer
        /// moves beyond the system drag size, it shows the floating header and starts a move with
        /// the column name as text data. The Use column cannot be dragged. DoDragDrop returns only
        /// after the drop or cancel, so the cleanup after it runs once the drag is over.
        /// </summary>
        private void TrackHeaderDragDrop(Point mousePoint)
        {
            if (m_mouseDownTrackDragColumnHeader == null)
            {
                return;
            }
            if (m_activeColumnStyles == null)
            {
                return;
            }

            if (Math.Abs(m_mouseDownPoint.X - mousePoint.X) > SystemInformation.DragSize.Width ||
                Math.Abs(m_mouseDownPoint.Y - mousePoint.Y) > SystemInformation.DragSize.Height)
            {
                // drag happened
                string columnName = GetColumnName(m_mouseDownTrackDragColumnHeader.Column);
                if (columnName != c_useColumn)
                {
                    DragColumn(m_mouseDownTrackDragColumnHeader.Column,
                         m_mouseDownPoint, mousePoint);
                    DoDragDrop(columnName, DragDropEffects.Move);
                    m_currentColumn.ButtonState = ColumnButtonState.Selected;
                    EndColumnDrag();
                    m_mouseDownTrackDragColumnHeader = null;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point currentMousePoint = new Point(e.X, e.Y);
            AnimateHeader(currentMousePoint);
            // Mono also sends the moves of its own drag loop, with no button down.
            if (e.Button == MouseButtons.Left) TrackHeaderDragDrop(currentMousePoint);
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Leaving the control drops any hover state on the header glyphs back to Selected.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            ColumnButtonState state = m_currentColumn.ButtonState;
            if ((state == ColumnButtonState.ExpandHover) ||
                (state == ColumnButtonState.CloseHover))
            {
                m_currentColumn.ButtonState = ColumnButtonState.Selected;
            }
            base.OnMouseLeave(e);
        }

        #endregion
        #region Track the mouse down events

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The press point, the row under it with its Use value, and the header under it are
            // kept for OnMouseMove, OnMouseUp, OnClick and OnDoubleClick.
            m_mouseDownPoint = new Point(e.X, e.Y);
            m_mouseDownDataRowView = null;
            m_mouseDownTrackDragColumnHeader = null;
            m_mouseDownTrackResizeColumnHeader = null;
            DataGrid.HitTestInfo hit = HitTest(e.X, e.Y);

            if (hit.Type == DataGrid.HitTestType.Cell)
            {
                m_mouseDownDataRowView = (DataRowView)m_dataView[hit.Row];
                // The Use value at press time is kept; OnMouseUp writes its opposite, whatever the
                // base grid did in between.
                m_mouseDownUseValue = (bool)m_mouseDownDataRowView[c_useColumn];
            }
            else if (hit.Type == DataGrid.HitTestType.ColumnResize)
            {
                m_mouseDownTrackResizeColumnHeader = hit;
            }
            else if (hit.Type == DataGrid.HitTestType.ColumnHeader)
            {
                // A press on another header, or any but a left press, selects that column. A
                // left press on the selected header pushes its expand or close button, or the
                // header itself, which sorts on click; the header can also be dragged away.
                ColumnButtonHitInfo info = HitTestColumnHeader(hit, m_mouseDownPoint);
                if (hit.Column != m_currentColumn.Index || e.Button != MouseButtons.Left)
                {
                    m_currentColumn.Index = hit.Column;
                }
                else if (info == ColumnButtonHitInfo.ExpandButton && m_currentColumn.CanExpand && HeaderExpandButtonVisible)
                {
                    m_currentColumn.ButtonState = ColumnButtonState.ExpandPushed;
                }
                else if (info == ColumnButtonHitInfo.CloseButton && HeaderRemoveButtonVisible && !m_currentColumn.IsUse)
                {
                    m_currentColumn.ButtonState = ColumnButtonState.ClosePushed;
                }
                else
                {
                    m_currentColumn.ButtonState = ColumnButtonState.ButtonPushed;
                    m_mouseDownTrackDragColumnHeader = hit;
                }
            }

            // The base control never shows the menus, because the ContextMenu property keeps the
            // cell menu to itself. A right press leaves the selected rows, which the cell menu
            // acts on, alone; Mono's grid would select the pressed cell instead.
            if (e.Button != MouseButtons.Right)
            {
                base.OnMouseDown(e);
                return;
            }
            // A right press on a header shows the header menu; anywhere else it shows the cell
            // menu. Either may be null.
            ContextMenu menu = (hit.Type == DataGrid.HitTestType.ColumnHeader) ? m_columnHeaderContextMenu : m_contextMenu;
            if (menu != null)
            {
                menu.Show(this, m_mouseDownPoint);
            }
        }

        #endregion
        #region Track the mouse up events

        /// <summary>
        /// A left release first puts any pushed or hover state back to Selected. A plain click on a
        /// cell, with no Ctrl or Shift, is handled here: the base handles it, the Use flag may
        /// toggle, and the selection is reduced to the current row. Ctrl and Shift clicks go only
        /// to the base handler, so it can build a multi-row selection.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ColumnButtonState state = m_currentColumn.ButtonState;
                
                // States up to ButtonPushed also end a pending header drag, because the press that
                // could start one is over.
                if (m_currentColumn.ButtonState <= ColumnButtonState.ButtonPushed)
                {
                    m_mouseDownTrackDragColumnHeader = null;
                    m_currentColumn.ButtonState = ColumnButtonState.Selected;
                }
                else if (state > ColumnButtonState.Selected)
                {
                    m_currentColumn.ButtonState = ColumnButtonState.Selected;
                }

                DataGrid.HitTestInfo hit = HitTest(e.X, e.Y);
                if (hit.Type == DataGrid.HitTestType.Cell)
                {
                    bool controlPressed = ((ModifierKeys & Keys.Control) == Keys.Control);
                    bool shiftPressed = ((ModifierKeys & Keys.Shift) == Keys.Shift);

                    // The released cell becomes current before the base handler sees the release.
                    CurrentCell = new DataGridCell(hit.Row, hit.Column);

                    // check if the mouse down was on a check box (to work aroudn a bug in datagrid when changing cursel)
                    if ((controlPressed == false) &&
                        (shiftPressed == false) &&
                        (DataSource != null))
                    {
                        base.OnMouseUp(e);
                        int useColumnIndex = FindColumnIndex(c_useColumn);
                        
                        // The flag toggles only when press and release both fall on the same Use
                        // cell and the pressed DataRow is still the current row. Its value becomes
                        // the opposite of what it was at press time.
                        if (useColumnIndex == hit.Column)
                        {
                            hit = HitTest(m_mouseDownPoint);
                            if (hit.Row == CurrentCell.RowNumber)
                            {
                                if (hit.Column == CurrentCell.ColumnNumber)
                                {
                                    if (m_mouseDownDataRowView != null)
                                    {
                                        bool use = (bool)m_mouseDownDataRowView[c_useColumn];
                                        if (m_mouseDownDataRowView.Row == ((DataRowView)m_dataView[CurrentCell.RowNumber]).Row)
                                        {
                                            m_mouseDownDataRowView[c_useColumn] = !m_mouseDownUseValue;
                                            OnUseColumnValueChanged(new EventArgs());
                                            Refresh();
                                        }
                                    }
                                }
                            }
                        }
                        ResetSelection();
                        int currentRowIndex = this.CurrentCell.RowNumber;
                        try
                        {
                            if (currentRowIndex >= 0)
                            {
                                this.Select(currentRowIndex);
                            }
                        }
                        catch (IndexOutOfRangeException)
                        {
                        }
                        
                        // If the pressed row is no longer at the current position, for example
                        // when the view is sorted on Use and the toggle reordered it, the grid
                        // finds the row's new position and makes it the current and only selected
                        // row.
                        if (m_mouseDownDataRowView != null)
                        {
                            if (m_mouseDownDataRowView.Row != ((DataRowView)m_dataView[CurrentCell.RowNumber]).Row)
                            {
                                int rowCount = RowCount;
                                try
                                {
                                    for (int i = 0; i < rowCount; i++)
                                    {
                                        if (((DataRowView)m_dataView[i]).Row == m_mouseDownDataRowView.Row)
                                        {
                                            this.CurrentCell = new DataGridCell(i, this.CurrentCell.ColumnNumber);
                                            ResetSelection();
                                            currentRowIndex = this.CurrentCell.RowNumber;
                                            if (currentRowIndex >= 0)
                                            {
                                                this.Select(currentRowIndex);
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        return;
                    }
                }
            }
            
            base.OnMouseUp(e);
        }

        #endregion
        #region Context Menus

        /// <summary>
        /// Shown by OnMouseDown on a right press over a column header; null shows nothing.
        /// </summary>
        [DefaultValue(null), Category("Behavior"), Browsable(true), Description("The shortcut menu to display when the user right clicks on the column headers")]
        public ContextMenu HeaderContextMenu
        {
            get
            {
                return m_columnHeaderContextMenu;
            }
            set
            {
                m_columnHeaderContextMenu = value;
            }
        }

        /// <summary>
        /// The setter stores the menu only in the grid's own field, so the base control never has a
        /// menu. OnMouseDown shows this menu on right presses outside the headers.
        /// </summary>
        [Browsable(true), Description("The shortcut menu to display when the user right clicks on data grid cells"), DefaultValue(null), Category("Behavior")]
        public override ContextMenu ContextMenu
        {
            get
            {
                return m_contextMenu;
            }
            set
            {
                m_contextMenu = value;
            }
        }
        #endregion
        #region Drag and Drop Columns

        /// <summary>
        /// During a move drag the drag cursor replaces the system drag cursors; other effects keep
        /// the defaults.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);

            if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                e.UseDefaultCursors = false;
                Cursor.Current = m_dragCursor;
            }
            else
            {
                e.UseDefaultCursors = true;
            }
        }

        /// <summary>
        /// While a header drag from this grid is running, the floating header follows the pointer.
        /// The move is allowed only over a header or resize border on the header row, not on the
        /// Use column, and only when the drag data names a column of the table. Other drags hide
        /// the floating header.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            
            Point formMousePosition = PointToClient(new Point(e.X, e.Y));
            
            if (m_mouseDownTrackDragColumnHeader != null)
            {
                DragColumn(
                    m_mouseDownTrackDragColumnHeader.Column, 
                    m_mouseDownPoint, 
                    formMousePosition);
                
                DataGrid.HitTestInfo hit = HitTest(formMousePosition.X, formMousePosition.Y);
                e.Effect = DragDropEffects.None;
                if ((hit.Type == DataGrid.HitTestType.ColumnHeader || 
                    hit.Type == DataGrid.HitTestType.ColumnResize))
                {
                    if (hit.Row != -1)
                    {
                        return;
                    }
                    if (hit.Column == FindColumnIndex(c_useColumn))
                    {
                        return;
                    }

                    string columnName = null;
                    try
                    {
                        columnName = e.Data.GetData(DataFormats.Text).ToString();
                        if (columnName == null)
                        {
                            return;
                        }
                        if (FindDataColumn(columnName) == null)
                        {
                            return;
                        }
                        e.Effect = DragDropEffects.Move;
                        Cursor.Current = m_dragCursor;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                EndColumnDrag();
            }
        }

        /// <summary>
        /// Dropping on a resize border inserts after the column left of it. Dropping on the dragged
        /// column's own place changes nothing. Otherwise the column is removed first and inserted
        /// at the drop index, which has shifted if the column came from the left. Example:
        /// [U,a,b,c,d,e]: dragging b onto e gives [U,a,c,d,e,b]; dragging e onto b gives
        /// [U,a,e,b,c,d].
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            Point formMousePosition = PointToClient(new Point(e.X, e.Y));
            DataGrid.HitTestInfo hit = HitTest(formMousePosition.X, formMousePosition.Y);
            if (hit.Type == DataGrid.HitTestType.ColumnHeader || 
                hit.Type == DataGrid.HitTestType.ColumnResize)
            {
                EndColumnDrag();

                int index = hit.Column;
                if (hit.Type == DataGrid.HitTestType.ColumnResize)
                {
                    index ++;
                }
                if (m_mouseDownTrackDragColumnHeader != null &&
                    index == m_mouseDownTrackDragColumnHeader.Column)
                {
                    m_currentColumn.ButtonState = ColumnButtonState.Selected;
                    m_mouseDownTrackDragColumnHeader = null;
                    base.OnDragDrop(e);
                    return;
                }

                string displayName = e.Data.GetData(DataFormats.Text).ToString();
                
                if (m_mouseDownTrackDragColumnHeader != null &&
                    index != m_mouseDownTrackDragColumnHeader.Column)
                {
                    RemoveColumn(FindColumnIndex(displayName));
                }
                
                // A drop whose text names a column with no style here is inserted without any
                // removal. The inserted column becomes the selected header.
                int newColumnIndex = InsertColumn(index, displayName);
                base.OnDragDrop(e);

                m_mouseDownTrackDragColumnHeader = null;
                m_currentColumn.Index = newColumnIndex;
            }
        }

        /// <summary>
        /// Entering shows the floating header at the press point, before any move.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            Point formMousePosition = PointToClient(new Point(e.X, e.Y));
            
            if (m_mouseDownTrackDragColumnHeader != null)
            {
                DragColumn(m_mouseDownTrackDragColumnHeader.Column, m_mouseDownPoint, m_mouseDownPoint);
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            EndColumnDrag();
            base.OnDragLeave(e);
        }

        /// <summary>
        /// On the first call of a drag, the offset of the press within the header is remembered so
        /// the floating header keeps that offset under the pointer. Example: header left 100, press
        /// at x 130, so delta 30; with the pointer at 250 the button's Left is this.Left + 220.
        /// Colors and text come from the table style and the dragged column.
        /// </summary>
        private void DragColumn(int index, Point from, Point to)
        {
            if (m_activeColumnStyles == null)
            {
                return;
            }
            if (index < 0 || index >= m_activeColumnStyles.Count)
            {
                return;
            }
            if (m_mouseDownTrackDragDelta == 0)
            {
                m_mouseDownTrackDragDelta = from.X - m_columnHeaderSizes.Left(index);
            }

            m_dragButton.ForeColor = m_activeStyle.HeaderForeColor;
            m_dragButton.BackColor = m_activeStyle.HeaderBackColor;
            m_dragButton.Width = m_columnHeaderSizes.Width(index);
            m_dragButton.Text = m_activeColumnStyles[index].HeaderText;
            m_dragButton.Height = m_columnHeaderSizes.Height;
            m_dragButton.Left = this.Left + to.X - m_mouseDownTrackDragDelta;
            m_dragButton.Top = to.Y + 2;
            m_dragButton.Visible = true;
            m_dragButton.BringToFront();
        }

        /// <summary>
        /// Hides the floating header and clears the offset so the next drag measures it again.
        /// </summary>
        private void EndColumnDrag()
        {
            m_dragButton.Visible = false;
            m_mouseDownTrackDragDelta = 0;
        }

        /// <summary>
        /// Showing or hiding the caption moves the header band, so the cached top and height are
        /// measured again.
        /// </summary>
        protected override void OnCaptionVisibleChanged(EventArgs e)
        {
            base.OnCaptionVisibleChanged(e);
            m_columnHeaderSizes.Refresh();
        }

        /// <summary>
        /// A font change can change the header height, so the cached sizes are measured again.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            m_columnHeaderSizes.Refresh();
        }

        #endregion
        #region setting the preference widths

        /// <summary>
        /// Stores the width on the ResultsDataColumn, for example for saving preferences. Names
        /// that are unknown or not ResultsDataColumns are ignored.
        /// </summary>
        private void SetRecommendedColumnWidth(string name, int width)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", ResMgr.ArgumentStringCannotBeNull("column name"));
            }

            try
            {
                ResultsDataColumn column = m_dataColumns[name] as ResultsDataColumn;
                if (column == null)
                {
                    return;
                }
                column.Width = width;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A double click that began on a column resize border in the header row stores that
        /// column's width, as it stands after the base handling, on its data column. The resize
        /// track is then cleared.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);

            if (m_mouseDownTrackResizeColumnHeader != null)
            {
                if (m_activeColumnStyles == null)
                {
                    return;
                }

                if (m_mouseDownTrackResizeColumnHeader.Row != -1)
                {
                    return;
                }

                string name = GetColumnName(m_mouseDownTrackResizeColumnHeader.Column);
                if (name == null)
                {
                    return;
                }
                
                DataGridColumnStyle column = FindColumn(name);
                if (column == null)
                {
                    return;
                }
                SetRecommendedColumnWidth(name, column.Width);

                m_mouseDownTrackResizeColumnHeader = null;
            }
        }

        /// <summary>
        /// Every width change of a column style, whether by dragging a border or by SetColumnWidth,
        /// is copied to its data column. Calls from other threads are marshalled to the control's
        /// thread first.
        /// </summary>
        private void Column_WidthChanged(object sender, EventArgs e)
        {
            DataGridColumnStyle column = sender as DataGridColumnStyle;
            if (column == null)
            {
                return;
            }

            if (InvokeRequired)
            {
                EventHandler method = new EventHandler(Column_WidthChanged);
                Invoke(method, new object[] { sender, e });
                return;
            }

            if (column.MappingName == null)
            {
                return;
            }

            SetRecommendedColumnWidth(column.MappingName, column.Width);
        }

        /// <summary>
        /// Keeps the data column's caption equal to the grid header text; styles whose data column
        /// is missing or not a ResultsDataColumn are skipped.
        /// </summary>
        private void Column_HeaderTextChanged(object sender, EventArgs e)
        {
            DataGridColumnStyle column = sender as DataGridColumnStyle;
            if (column == null)
            {
                return;
            }
            if (InvokeRequired)
            {
                EventHandler method = new EventHandler(Column_HeaderTextChanged);
                Invoke(method, new object[] { sender, e });
                return;
            }
            if (column.MappingName == null)
            {
                return;
            }
            if ((m_dataColumns != null) &&
                m_dataColumns.Contains(column.MappingName))
            {
                ResultsDataColumn dataColumn = m_dataColumns[column.MappingName] as ResultsDataColumn;
                if (dataColumn == null)
                {
                    return;
                }
                dataColumn.Caption = column.HeaderText;
            }
        }

        #endregion
        #region overridden methods

        /// <summary>
        /// Raises CurrentRowIndexChanged on the first paint that finds rows while m_lastRowIndex is
        /// still -1. After that, OnCurrentCellChanged keeps the index up to date.
        /// </summary>
        private void RowCheck()
        {
            if (m_lastRowIndex >= 0)
            {
                return;
            }
            if(m_dataView == null)
            {
                return;
            }
            if(m_dataView.Count <= 0)
            {
                return;
            }

            if (m_lastRowIndex >= 0)
            {
                return;
            }

            if (m_lastRowIndex != this.CurrentCell.RowNumber)
            {
                OnCurrentRowIndexChanged(new EventArgs());
                m_lastRowIndex = this.CurrentCell.RowNumber;
            }
        }

        /// <summary>
        /// The base grid paints first. In flat mode, separators and header border lines are added.
        /// Then the selected header, if visible and in a state above None, is overdrawn as a flat
        /// button. The close glyph is a square at the right and the expand glyph a square at the
        /// left, both inset by 2 px, with the text between them. Example: a 100 x 20 header gives
        /// 16 x 16 glyphs and text 64 px wide from L+20.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            RowCheck();

            Rectangle paintRect = e.ClipRectangle;
            if (paintRect.X < m_columnHeaderSizes.Height)
            {
                paintRect.X = m_columnHeaderSizes.Top;
            }
            
            PaintEventArgs eStd = new PaintEventArgs(e.Graphics, paintRect);
            base.OnPaint(eStd);

            if (this.ColumnHeadersVisible == false)
            {
                return;
            }

            // Index of the last column the grid reports as visible; the selected header is drawn
            // only within this range.
            int lastVisibleColumnIndex = this.FirstVisibleColumn + this.VisibleColumnCount - 1;
            const int DROP_SHADOW = 2;

            // Flat mode draws a dark line at the right of each visible header but the last, and
            // lines along the header band's top and bottom.
            if (FlatMode)
            {
                for (int i = this.FirstVisibleColumn; i < lastVisibleColumnIndex; i++)
                {
                    Rectangle rect = m_columnHeaderSizes.GetRectangle(i);
                    rect.Height -= 1;
                    e.Graphics.DrawLine(
                        SystemPens.ControlDark,
                        rect.Right, rect.Top,
                        rect.Right, rect.Bottom);
                }

                e.Graphics.DrawLine(
                    SystemPens.ControlDark,
                    1, m_columnHeaderSizes.Bottom - 1,
                    ClientSize.Width, m_columnHeaderSizes.Bottom - 1);
                e.Graphics.DrawLine(
                    SystemPens.ControlDark,
                    1, m_columnHeaderSizes.Top,
                    ClientSize.Width, m_columnHeaderSizes.Top);
            }

            if (((m_currentColumn.Index >= this.FirstVisibleColumn) &&
                (m_currentColumn.Index <= lastVisibleColumnIndex)) &&
                ((m_currentColumn.ButtonState > ColumnButtonState.None)))
            {
                try
                {
                    Rectangle columnRect = m_currentColumn.GetRectangle();
                    if (columnRect.IntersectsWith(e.ClipRectangle) == true)
                    {
                        Rectangle textRect = columnRect;
                        Rectangle buttonRect = columnRect;
                        if (HeaderRemoveButtonVisible == true && m_currentColumn.IsUse == false)
                        {
                            buttonRect.Width = buttonRect.Height;
                            buttonRect.X = columnRect.X + columnRect.Width - buttonRect.Width;
                            buttonRect.Inflate(
                                    -DROP_SHADOW,
                                    -DROP_SHADOW);

                            textRect.Width -= buttonRect.Width;
                        }
                        else
                        {
                            buttonRect = new Rectangle();
                        }

                        bool addExpandButton = m_currentColumn.CanExpand;
                        bool addCollapseButton = m_currentColumn.CanCollapse;
                        Rectangle expandButtonRect = columnRect;
                        if ((addExpandButton == true) && (HeaderExpandButtonVisible == true))
                        {
                            expandButtonRect = columnRect;
                            expandButtonRect.Width = expandButtonRect.Height;
                            expandButtonRect.X = columnRect.X;
                            expandButtonRect.Inflate(
                                    -DROP_SHADOW,
                                    -DROP_SHADOW);

                            textRect.X = expandButtonRect.X + expandButtonRect.Width;
                            textRect.Width -= expandButtonRect.Width;
                        }
                        else
                        {
                            expandButtonRect = new Rectangle();
                        }

                        textRect.Inflate(
                            -DROP_SHADOW,
                            -DROP_SHADOW);

                        if (FlatMode == true)
                        {
                            columnRect.Inflate(0, -1);
                        }

                        ControlPaint.DrawButton(
                            e.Graphics,
                            columnRect,
                            ButtonState.Flat);

                        // The expand glyph is drawn only in hover or push states, and only if it
                        // is narrower than the space the close glyph leaves.
                        if ((addExpandButton == true) &&
                            (m_currentColumn.ButtonState > ColumnButtonState.ButtonPushed &&
                            (HeaderExpandButtonVisible == true) &&
                            (expandButtonRect.Width < columnRect.Width - buttonRect.Width)))
                        {
                            bool expandHover = false;
                            if (m_currentColumn.ButtonState == ColumnButtonState.ExpandHover)
                            {
                                expandHover = true;
                            }

                            ButtonState expandButtonFlat = ButtonState.Normal;
                            if (m_headerButtonsFlat == true)
                            {
                                expandButtonFlat = ButtonState.Flat;
                            }

                            if (m_currentColumn.ButtonState == ColumnButtonState.ExpandPushed)
                            {
                                expandButtonFlat |= ButtonState.Pushed;
                            }
                            
                            ExpandButtonPaintEventArgs e2 = new ExpandButtonPaintEventArgs(
                                e, expandButtonRect, expandButtonFlat,
                                expandHover, addCollapseButton, addExpandButton); 
                            OnPaintExpandButton(e2);
                        }

                        // The header text uses the table style's header font and the system
                        // control-text color, with wrapping off.
                        string text = m_activeColumnStyles[m_currentColumn.Index].HeaderText;
                        StringFormat format = new StringFormat(StringFormat.GenericDefault);
                        format.FormatFlags |= StringFormatFlags.NoWrap;
                        e.Graphics.DrawString(
                            text,
                            m_activeStyle.HeaderFont,
                            SystemBrushes.ControlText,
                            textRect,
                            format);

                        // The close glyph is never drawn on the Use column, which cannot be
                        // removed.
                        if (m_currentColumn.ButtonState > ColumnButtonState.ButtonPushed &&
                            (HeaderRemoveButtonVisible == true) &&
                            (m_currentColumn.IsUse == false) &&
                            (buttonRect.Width < columnRect.Width))
                        {
                            bool closeHover = false;
                            if (m_currentColumn.ButtonState == ColumnButtonState.CloseHover)
                            {
                                closeHover = true;
                            }

                            ButtonState closeButtonFlat = ButtonState.Normal;
                            if (m_headerButtonsFlat == true)
                            {
                                closeButtonFlat = ButtonState.Flat;
                            }

                            if (m_currentColumn.ButtonState == ColumnButtonState.ClosePushed)
                            {
                                closeButtonFlat |= ButtonState.Pushed;
                            }

                            CloseButtonPaintEventArgs e2 = new CloseButtonPaintEventArgs(e, buttonRect, closeButtonFlat, closeHover);
                            OnPaintCloseButton(e2);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The state that OnMouseDown set decides the action. An expand push expands the column and
        /// selects its first child. A close push removes the column and selects the same position,
        /// or the one before if the last column went. Example: 5 columns, close index 4, select 3.
        /// A push on the header body sorts by that column. Afterwards the grid's current cell moves
        /// to the selected column.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            bool buttonPushed = (m_currentColumn.ButtonState == ColumnButtonState.ButtonPushed);
            bool closePushed = (m_currentColumn.ButtonState == ColumnButtonState.ClosePushed);
            bool expandButtonPushed = (m_currentColumn.ButtonState == ColumnButtonState.ExpandPushed);
            m_currentColumn.ButtonState = ColumnButtonState.Selected;

            if (expandButtonPushed == true)
            {
                int newIndex = ExpandColumn(m_currentColumn.Index);
                if (newIndex != -1)
                {
                    m_currentColumn.Index = newIndex;
                }
            }
            else if (closePushed == true)
            {
                int currentIndex = m_currentColumn.Index;
                RemoveColumn(m_currentColumn.Index);
                if (currentIndex == ColumnCount)
                {
                    currentIndex--;
                }
                if (currentIndex >= 0)
                {
                    m_currentColumn.Index = currentIndex;
                }
            }
            else if (buttonPushed == true)
            {
                Sort(GetColumnName(m_currentColumn.Index));
            }

            // Re-runs hover and tooltip handling at the press point, so the header shows the right
            // glyph state after the change.
            AnimateHeader(m_mouseDownPoint);
            base.OnClick(e);
            
            if (m_currentColumn == null)
            {
                return;
            }

            if (m_currentColumn.Index < 0)
            {
                return;
            }

            if (this.CurrentCell.ColumnNumber != m_currentColumn.Index)
            {
                this.CurrentCell = new DataGridCell(this.CurrentCell.RowNumber, m_currentColumn.Index);
            }
        }

        /// <summary>
        /// The selected header follows the current cell's column. A change of row raises
        /// CurrentRowIndexChanged before the base grid's handling.
        /// </summary>
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            m_currentColumn.Index = this.CurrentCell.ColumnNumber;
            
            if (m_lastRowIndex != this.CurrentCell.RowNumber)
            {
                OnCurrentRowIndexChanged(new EventArgs());
                m_lastRowIndex = this.CurrentCell.RowNumber;
            }
            
            base.OnCurrentCellChanged(e);
        }

        /// <summary>
        /// A Tab without Ctrl is consumed and sent again as Ctrl+Tab, keeping Shift, so the grid
        /// receives Ctrl+Tab instead of a plain Tab.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (((int)keyData & (int)Keys.KeyCode) == (int)Keys.Tab &&
                ((int)keyData & (int)Keys.Control) == 0)
            {
                bool shiftKeyDown = ((int)keyData & (int)Keys.Shift) > 0;
                if (shiftKeyDown == true)
                {
                    SendKeys.Send("^+{TAB}"); 
                }
                else
                {
                    SendKeys.Send("^{TAB}");
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
        #region Draw the Expand/Close Buttons Events

        //
        // PaintCloseButton method and event declarations
        //
        [Browsable(true), Description("Occurs when the close button in the column header needs to be repainted."), Category("Appearance")]
        internal event PaintCloseButtonEventHandler PaintCloseButton;

        //
        // event invokator
        //
        protected virtual void OnPaintCloseButton(CloseButtonPaintEventArgs e)
        {
            SetStyle(
              ControlStyles.DoubleBuffer,
              true);
            Rectangle bounds = e.Bounds;
            ButtonState retState = e.State;
            if (PaintCloseButton != null)
            {
                PaintCloseButton(this, e);
                return;
            }

            e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
            if ((retState & ButtonState.Flat) == ButtonState.Flat && e.Hover)
            {
                retState &= ~ButtonState.Flat;
            }
            if ((retState & ButtonState.Flat) == ButtonState.Flat &&
                (retState & ButtonState.Pushed) == ButtonState.Pushed)
            {
                retState &= ~ButtonState.Flat;
            }
            ControlPaint.DrawButton(e.Graphics, bounds, retState);

            bounds.Width -= 1;
            bounds.Height -= 1;
            if ((e.State & ButtonState.Flat) == ButtonState.Flat && !e.Hover)
            {
                e.Graphics.DrawRectangle(SystemPens.Control, bounds);
            }

            // The bounds are square (header-height sized), so the second diagonal can mix height
            // and width and still mirror the first.
            int border = 3;
            int shadow = 2;
            bounds.Inflate(-border, -border);
            bounds.Width -= 1;
            bounds.Height -= 1;
            for (int i = 0; i < shadow; i++)
            {
                Point from = new Point(bounds.X + i, bounds.Y);
                Point to = new Point(bounds.X + bounds.Width + i, bounds.Y + bounds.Height);
                e.Graphics.DrawLine(SystemPens.ControlText, from, to);
                from = new Point(bounds.X + bounds.Height + i, bounds.Y);
                to = new Point(bounds.X + i, bounds.Y + bounds.Width);
                e.Graphics.DrawLine(SystemPens.ControlText, from, to);
            }

        }

        //
        // draws a double arrow
        //
        internal void DrawArrow(Graphics graphics, Rectangle bounds, int offset, bool left)
        {
            Point arrowFrom;
            Point arrowTo;

            int fromOffset = offset;
            if (left)
            {
                fromOffset += bounds.Width / 3;
            }

            int toOffset = offset;
            if (!left)
            {
                toOffset += bounds.Width / 3;
            }

            arrowFrom = new Point(bounds.X + toOffset, bounds.Y);
            arrowTo = new Point(bounds.X + fromOffset, bounds.Y + bounds.Height / 2);
            graphics.DrawLine(SystemPens.ControlText, arrowFrom, arrowTo);

            arrowFrom = new Point(bounds.X + fromOffset, bounds.Y + bounds.Height / 2);
            arrowTo = new Point(bounds.X + toOffset, bounds.Y + bounds.Height);
            graphics.DrawLine(SystemPens.ControlText, arrowFrom, arrowTo);

            arrowFrom = new Point(bounds.X + toOffset, bounds.Y);
            arrowTo = new Point(bounds.X + toOffset, bounds.Y + bounds.Height);
            graphics.DrawLine(SystemPens.ControlText, arrowFrom, arrowTo);
        }

        [Browsable(true), Description("Occurs when the expand button in the column header needs to be repainted."), Category("Appearance")]
        internal event PaintExpandButtonEventHandler PaintExpandButton;

        //
        // event invokator
        //

        protected virtual void OnPaintExpandButton(ExpandButtonPaintEventArgs e)
        {
            
            Rectangle bounds = e.Bounds;
            ButtonState retState = e.State;
            if (PaintExpandButton != null)
            {
                PaintExpandButton(this, e);
                return;
            }

            e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
            if ((retState & ButtonState.Flat) == ButtonState.Flat && e.Hover)
            {
                retState &= ~ButtonState.Flat;
            }
            if ((retState & ButtonState.Flat) == ButtonState.Flat &&
                (retState & ButtonState.Pushed) == ButtonState.Pushed)
            {
                retState &= ~ButtonState.Flat;
            }
            ControlPaint.DrawButton(e.Graphics, bounds, retState);

            bounds.Width -= 1;
            bounds.Height -= 1;
            if ((e.State & ButtonState.Flat) == ButtonState.Flat && !e.Hover)
            {
                e.Graphics.DrawRectangle(SystemPens.Control, bounds);
            }

            if (e.HasChildren)
            {
                int offset = 1;
                bounds.Inflate(-offset, -bounds.Height / 4);
                bounds.Width -= offset;
                bounds.Height -= 1;
                int toOffset = bounds.Width / 2 + offset;

                // offset is 1, so this loop draws each arrow once.
                for (int i = 0; i < offset; i++)
                {
                    DrawArrow(e.Graphics, bounds, i, false);
                    DrawArrow(e.Graphics, bounds, toOffset + i, true);
                }
            }
        
        }

        /// <summary>
        /// The brushes and pen are created on first use from the bound table style, so they need
        /// m_activeStyle set. ReleaseBrushesAndPens clears them when colors change.
        /// </summary>
        private SolidBrush ForeBrush
        {
            get
            {
                if (m_foreBrush == null)
                {
                    m_foreBrush = new SolidBrush(m_activeStyle.ForeColor);
                }
                return m_foreBrush;
            }
        }

        private SolidBrush BackBrush
        {
            get
            {
                if (m_backBrush == null)
                {
                    m_backBrush = new SolidBrush(m_activeStyle.BackColor);
                }
                return m_backBrush;
            }
        }

        private SolidBrush AlternatingBackBrush
        {
            get
            {
                if (m_alternatingBackBrush == null)
                {
                    m_alternatingBackBrush = new SolidBrush(m_activeStyle.AlternatingBackColor);
                }
                return m_alternatingBackBrush;
            }
        }

        private SolidBrush HeaderForeBrush
        {
            get
            {
                if (m_headerForeBrush == null)
                {
                    m_headerForeBrush = new SolidBrush(m_activeStyle.HeaderForeColor);
                }
                return m_headerForeBrush;
            }
        }

        private SolidBrush HeaderBackBrush
        {
            get
            {
                if (m_headerBackBrush == null)
                {
                    m_headerBackBrush = new SolidBrush(m_activeStyle.HeaderBackColor);
                }
                return m_headerBackBrush;
            }
        }

        private Pen GridLinePen
        {
            get
            {
                if (m_gridLinePen == null)
                {
                    m_gridLinePen = new Pen(m_activeStyle.GridLineColor, 1);
                }
                return m_gridLinePen;
            }
        }

        #endregion        

        #region Member Variables

        /// <summary>
        /// Longest text GetRowValues keeps without cutting it down.
        /// </summary>
        private const int c_maxTextLengthDisplayedInGrid = 32767;
        private const string c_customFormat = "Cf";
        private const int c_columnHeaderRow = -1;
        /// <summary>
        /// Width given to the new table style for columns that have no width of their own.
        /// </summary>
        private const int c_defaultColumnWidth = 100;
        private const string c_timeColumn = "Time";
        private const string c_useColumn = "Use";
        /// <summary>
        /// Table position of the Use column, read by IsUseChecked and written by CheckUseOnRow and
        /// CheckUseOnSelectedRows.
        /// </summary>
        private const int c_useColumnDataTableIndex = 0;
        /// <summary>
        /// Above this many rows, Use changes show a wait cursor.
        /// </summary>
        private const int c_useWaitCursorThreshold = 5000;
        /// <summary>
        /// Above this many changed rows, CheckUseOnSelectedRows unbinds the grid while it writes.
        /// </summary>
        private const int c_useChangingThreshold = 500;
        private const string c_descending = "DESC";
        private const string c_ascending = "ASC";

        private DataTable m_dataTable;
        private DataView m_dataView;
        private string m_dataTableName;
        private DataColumnCollection m_dataColumns;
        private DataGridTableStyle m_activeStyle;
        private GridColumnStylesCollection m_activeColumnStyles;
        /// <summary>
        /// Current row last reported through CurrentRowIndexChanged; -1 until the first paint with
        /// rows or the first cell change.
        /// </summary>
        private int m_lastRowIndex;
        private Point m_mouseDownPoint;
        /// <summary>
        /// Set only by a left press on the body of the selected header. Cleared by the next press,
        /// a release, a drop or the end of a drag.
        /// </summary>
        private DataGrid.HitTestInfo m_mouseDownTrackDragColumnHeader;
        /// <summary>
        /// Set by a press on a column resize border; OnDoubleClick uses it to store the resized
        /// width.
        /// </summary>
        private DataGrid.HitTestInfo m_mouseDownTrackResizeColumnHeader;
        private ToolTip m_toolTip;
        private int m_multiSelectStartingRow;
        /// <summary>
        /// View row under the last press on a cell, kept so OnMouseUp can find the same DataRow
        /// after the view reorders.
        /// </summary>
        private DataRowView m_mouseDownDataRowView;
        private bool m_mouseDownUseValue;
        private ContextMenu m_columnHeaderContextMenu;
        private ContextMenu m_contextMenu;
        /// <summary>
        /// Offset of the press inside the dragged header; 0 means it has not been measured for the
        /// current drag.
        /// </summary>
        private int m_mouseDownTrackDragDelta;
        private Cursor m_dragCursor;
        private Button m_dragButton;
        private bool m_headerClickSorting;
        private SortDirection m_sortDirection;

        private ResultsTablePreferences m_preferences = null;
        private SolidBrush m_foreBrush = null;
        private SolidBrush m_backBrush = null;
        private SolidBrush m_alternatingBackBrush = null;
        private SolidBrush m_headerForeBrush = null;
        private SolidBrush m_headerBackBrush = null;
        private Pen m_gridLinePen = null;
        private IContainer components = null;

        #endregion
   }
}
