/*
 * Part of the ResultsTableViewer user control that exposes the inner results grid (m_resultsGrid)
 * to designers and callers through properties, methods and events. Most setters follow one
 * pattern: compare the new value with the grid's current one, apply it only when it differs,
 * refresh or realign, then raise the matching XxxChanged event through a protected virtual On
 * method that subclasses can override. The Can properties report false while the grid is missing
 * or m_loading is set. Their Notify helpers keep the last reported value so a change event fires
 * only when that value flips. Grid row, column and 'Use' events are handled here, refreshed
 * locally and then re-raised with this control as sender, and the context-menu handlers act on the
 * selected rows.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;
using Microsoft.Win32;
using Agilent.TMFramework.DataVisualization;
namespace Agilent.TMFramework.ResultsVisualization
{
    public partial class ResultsTableViewer : System.Windows.Forms.UserControl
    {
        /// <devdoc> 
        ///Indicates whether the results table can be sorted through click on the column header.
        /// </devdoc>
        [
        DefaultValue(false),
        Category("Behavior"),
        Browsable(true),
        Description("Indicates whether the grid can be re-sorted by clicking on a column header.")
        ]
        public bool HeaderClickSorting
        {
            // Reads straight from the grid, so the value always matches the grid even if the
            // grid's flag was changed elsewhere.
            get
            {
                return m_resultsGrid.HeaderClickSorting;
            }
            set
            {
                // Setting the same value is a no-op: no refresh and no event.
                if (m_resultsGrid.HeaderClickSorting != value)
                {
                    m_resultsGrid.HeaderClickSorting = value;
                    // The table is redrawn before listeners are told, so a handler sees the grid
                    // already in its new sorting mode.
                    m_resultsGrid.RefreshTable();
                    OnHeaderClickSortingChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raised only after HeaderClickSorting has actually changed and the grid has been
        /// refreshed.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the HeaderClickSorting property on the results table changes.")
        ]
        public event System.EventHandler HeaderClickSortingChanged;

        /// <summary>
        /// Invokes the HeaderClickSortingChanged handlers with this control as sender; nothing
        /// happens when no handler is attached.
        /// </summary>
        protected virtual void OnHeaderClickSortingChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (HeaderClickSortingChanged != null)
            {
                HeaderClickSortingChanged(this, e);
            }//if
        }//OnHeaderClickSortingChanged

        [
        DefaultValue(3),
        Category("Behavior"),
        Browsable(true),
        Description("Indicates the maximum number of columns that can be sorted at one time.")
        ]
        public int MaximumSort
        {
            // The current maximum lives on the sorter object, not on the control, so replacing the
            // sorter also changes what this getter reports.
            get
            {
                return m_sorter.Maximum;
            }
            set
            {
                // Values below 1, or above the c_printPreviewToolBarButton constant, throw before
                // any state is touched, so a rejected value leaves the old sorter in place.
                if (value < 1 || value > c_printPreviewToolBarButton)
                {
                    throw new ArgumentOutOfRangeException("MaximumSort", ResMgr.MaximumSortOutOfRange);
                }
                // An equal value keeps the existing sorter. For example, setting 3 when the
                // maximum is already 3 creates nothing and raises no event.
                if (m_sorter.Maximum != value)
                {
                    // Create a new Sorter since we are primarily changing the size here
                    m_sorter = new ResultsTableColumnSorter(m_resultsGrid, m_dataView, value);

                    // Only the grid, the data view and the new maximum are passed to the new
                    // sorter, so the event fires after the old sorter object has been dropped.
                    OnMaximumSortChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raised only when the maximum actually changes, which is also when a fresh sorter has
        /// been built.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the MaximumSort property on the results table changes.")
        ]
        public event System.EventHandler MaximumSortChanged;

        /// <summary>
        /// Invokes the MaximumSortChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnMaximumSortChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (MaximumSortChanged != null)
            {
                MaximumSortChanged(this, e);
            }//if
        }//OnMaximumSortChanged

        #region FONT/COLOR PROPERTIES

        /// <devdoc>
        /// Indicates the Font used for the grid cells.
        /// Indicates the background color of the grid cells area.
        /// Indicates the background color of the grid cells area for a ledger appearance.
        /// Indicates the foreground color of the top tool bar area.
        /// Indicates the background color of a selected row.
        /// Indicates the color of the text in one or more selected rows.
        /// Indicates the background color of the table. The area not occupied by grid cells.
        /// </devdoc>
        [
        Category("Appearance"),
        Browsable(true),
        Description("Indicates the Font used for the grid cells."),
        DefaultValue(typeof(System.Drawing.Font), "Microsoft Sans Serif, 8.25pt")
        ]
        public Font GridFont
        {
            // The font is the grid's own Font, not the user control's.
            get
            {
                return m_resultsGrid.Font;
            }
            set
            {
                // Font.Equals compares the font's properties, not the reference, so assigning a
                // new Font with the same family, size and style raises no event.
                if (!m_resultsGrid.Font.Equals(value))
                {
                    m_resultsGrid.Font = value;
                    // A font change affects layout, so the surrounding controls are realigned
                    // rather than just redrawing the table.
                    RealignControls();
                    OnGridFontChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raised after the grid font has changed and the controls have been realigned.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the GridFont property on the results table changes.")
        ]
        public event System.EventHandler GridFontChanged;

        /// <summary>
        /// Invokes the GridFontChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnGridFontChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (GridFontChanged != null)
            {
                GridFontChanged(this, e);
            }//if
        }//OnGridFontChanged

        [
        Category("Color"),
        Browsable(true),
        Description("Indicates the background color of the grid cells area"),
        DefaultValue(typeof(System.Drawing.Color), "Window")
        ]
        public Color GridBackColor
        {
            // Returns the grid's cell background color.
            get
            {
                return m_resultsGrid.BackColor;
            }
            set
            {
                // Colors are compared by ARGB value, not Color.Equals. Color.White and
                // Color.FromArgb(255, 255, 255) count as equal here, so switching between a named
                // and an unnamed form of the same color raises no event.
                if (m_resultsGrid.BackColor.ToArgb() != value.ToArgb())
                {
                    m_resultsGrid.BackColor = value;
                    // The table is refreshed so cells repaint with the new color before listeners
                    // run.
                    m_resultsGrid.RefreshTable();
                    OnGridBackColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raised only when the ARGB value of the cell background color changes.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the GridBackColor property on the results table changes.")
        ]
        public event System.EventHandler GridBackColorChanged;

        /// <summary>
        /// Invokes the GridBackColorChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnGridBackColorChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (GridBackColorChanged != null)
            {
                GridBackColorChanged(this, e);
            }//if
        }//OnGridBackColorChanged

        [
        Category("Color"),
        Browsable(true),
        Description("Indicates the alternating background color of the grid cells area for a ledger appearance"),
        DefaultValue(typeof(System.Drawing.Color), "Window")
        ]
        public Color GridAltBackColor
        {
            // Maps to the grid's AlternatingBackColor, the second color of the ledger banding.
            get
            {
                return m_resultsGrid.AlternatingBackColor;
            }
            set
            {
                // Compared by ARGB, like the other color setters, so only a real color difference
                // counts as a change.
                if (m_resultsGrid.AlternatingBackColor.ToArgb() != value.ToArgb())
                {
                    m_resultsGrid.AlternatingBackColor = value;
                    // The table is refreshed so the alternating rows repaint at once.
                    m_resultsGrid.RefreshTable();
                    OnGridAltBackColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raised only when the alternating color's ARGB value changes.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the GridAlternatingBackColor property on the results table changes.")
        ]
        public event System.EventHandler GridAltBackColorChanged;

        /// <summary>
        /// Invokes the GridAltBackColorChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnGridAltBackColorChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (GridAltBackColorChanged != null)
            {
                GridAltBackColorChanged(this, e);
            }//if
        }//OnGridAltBackColorChanged

        [
        Category("Color"),
        Browsable(true),
        Description("Indicates the foreground color of the top tool bar area."),
        DefaultValue(typeof(System.Drawing.Color), "WindowText")
        ]
        public Color GridForeColor
        {
            // Returns the grid's ForeColor.
            get
            {
                return m_resultsGrid.ForeColor;
            }
            set
            {
                // Compared by ARGB, so a named color and an equal unnamed one are the same value
                // here.
                if (m_resultsGrid.ForeColor.ToArgb() != value.ToArgb())
                {
                    m_resultsGrid.ForeColor = value;
                    // The table is refreshed so existing text is redrawn in the new color.
                    m_resultsGrid.RefreshTable();
                    OnGridForeColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raised only when the ARGB value of the grid foreground color changes.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the GridForeColor property on the results table changes.")
        ]
        public event System.EventHandler GridForeColorChanged;

        /// <summary>
        /// Invokes the GridForeColorChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnGridForeColorChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (GridForeColorChanged != null)
            {
                GridForeColorChanged(this, e);
            }//if
        }//OnGridForeColorChanged

        [
        Category("Color"),
        Browsable(true),
        Description("Indicates the background color of a selected row."),
        DefaultValue(typeof(System.Drawing.Color), "Control")
        ]
        public Color SelectionBackColor
        {
            get
            {
                // Returns the grid's background color for selected rows.
                return m_resultsGrid.SelectionBackColor;
            }
            set
            {
                // Compared by ARGB, so only a different color value triggers a refresh and the
                // event.
                if (m_resultsGrid.SelectionBackColor.ToArgb() != value.ToArgb())
                {
                    m_resultsGrid.SelectionBackColor = value;
                    // Selected rows are already drawn, so the table is refreshed for them to take
                    // the new color.
                    m_resultsGrid.RefreshTable();
                    OnSelectionBackColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raised only when the selected-row background color changes by ARGB value.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the SelectionBackColor property on the results table changes.")
        ]
        public event System.EventHandler SelectionBackColorChanged;

        /// <summary>
        /// Invokes the SelectionBackColorChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnSelectionBackColorChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (SelectionBackColorChanged != null)
            {
                SelectionBackColorChanged(this, e);
            }//if
        }//OnSelectionBackColorChanged

        [
        Category("Color"),
        Browsable(true),
        Description("Indicates the color of the text in one or more selected rows."),
        DefaultValue(typeof(System.Drawing.Color), "WindowText")
        ]
        public Color SelectionForeColor
        {
            get
            {
                // Returns the grid's text color for selected rows.
                return m_resultsGrid.SelectionForeColor;
            }
            set
            {
                // Compared by ARGB, so only a different color value triggers a refresh and the
                // event.
                if (m_resultsGrid.SelectionForeColor.ToArgb() != value.ToArgb())
                {
                    m_resultsGrid.SelectionForeColor = value;
                    // The table is refreshed so selected rows redraw their text in the new color.
                    m_resultsGrid.RefreshTable();
                    OnSelectionForeColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raised only when the selected-row text color changes by ARGB value.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the SelectionForeColor property on the results table changes.")
        ]
        public event System.EventHandler SelectionForeColorChanged;

        /// <summary>
        /// Invokes the SelectionForeColorChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnSelectionForeColorChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (SelectionForeColorChanged != null)
            {
                SelectionForeColorChanged(this, e);
            }//if
        }//OnSelectionForeColorChanged

        [
        Category("Color"),
        Browsable(true),
        Description("Indicates the background color of the table. The area not occupied by grid cells."),
        DefaultValue(typeof(System.Drawing.Color), "AppWorkspace")
        ]
        public Color BackgroundColor
        {
            get
            {
                // Returns the color of the grid area not covered by cells.
                return m_resultsGrid.BackgroundColor;
            }
            set
            {
                // Compared by ARGB like the other colors. Unlike the cell colors, this setter does
                // not call RefreshTable; the value is only assigned to the grid.
                if (m_resultsGrid.BackgroundColor.ToArgb() != value.ToArgb())
                {
                    m_resultsGrid.BackgroundColor = value;
                    OnBackgroundColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raised only when the ARGB value of the empty-area color changes.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the BackgroundColor property on the results table changes.")
        ]
        public event System.EventHandler BackgroundColorChanged;

        /// <summary>
        /// Invokes the BackgroundColorChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnBackgroundColorChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (BackgroundColorChanged != null)
            {
                BackgroundColorChanged(this, e);
            }//if
        }//OnBackgroundColorChanged

        #endregion

        #region CAN X

        /// <devdoc>
        /// Indicates when the results table supports a copy operation.
        /// </devdoc>
        [
        DefaultValue(false),
        Category("Behavior"),
        Browsable(false),
        Description("Indicates when the results table supports a copy operation."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual bool CanCopy
        {
            // Copying is reported as unavailable while the grid is absent or data is loading;
            // otherwise the grid's own CanCopy decides.
            get
            {
                if (m_resultsGrid == null)
                {
                    return false;
                }
                if (m_loading)
                {
                    return false;
                }
                return m_resultsGrid.CanCopy;
            }
        }

        /// <summary>
        /// Callers pass the freshly computed value. m_lastCanCopy holds what listeners last heard,
        /// so repeated calls with the same value stay silent and CanCopyChanged fires once per flip
        /// from false to true or back.
        /// </summary>
        private void NotifyCanCopyChanged(bool value)
        {
            if (m_lastCanCopy == value)
            {
                return;
            }
            m_lastCanCopy = value;
            OnCanCopyChanged(new EventArgs());
        }

        /// <summary>
        /// Raised only through NotifyCanCopyChanged, so it marks a real change of the cached state
        /// rather than each recomputation.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the CanCopy property on the results table changes.")
        ]
        public event System.EventHandler CanCopyChanged;

        /// <summary>
        /// Invokes the CanCopyChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnCanCopyChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (CanCopyChanged != null)
            {
                CanCopyChanged(this, e);
            }//if
        }//OnCanCopyChanged

        /// <devdoc>
        /// Indicates when the results table supports a print operation.
        /// </devdoc>
        [
        DefaultValue(false),
        Category("Behavior"),
        Browsable(false),
        Description("Indicates when the results table supports a print operation."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual bool CanPrint
        {
            // Besides the grid and loading checks, printing needs at least one row, one column and
            // one printer installed on the machine. For example, a 10 by 4 table on a machine with
            // no printers still reports false.
            get
            {
                if (m_resultsGrid == null)
                {
                    return false;
                }
                if (m_loading)
                {
                    return false;
                }
                return (m_resultsGrid.RowCount > 0) &&
                    (m_resultsGrid.ColumnCount > 0) &&
                    System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0;
            }
        }

        /// <summary>
        /// Raises CanPrintChanged only when the passed value differs from m_lastCanPrint, then
        /// stores it as the new baseline.
        /// </summary>
        private void NotifyCanPrintChanged(bool value)
        {
            if (m_lastCanPrint == value)
            {
                return;
            }
            m_lastCanPrint = value;
            OnCanPrintChanged(new EventArgs());
        }

        /// <summary>
        /// Raised only through NotifyCanPrintChanged when the cached print state flips.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the CanPrint property on the results table changes.")
        ]
        public event System.EventHandler CanPrintChanged;

        /// <summary>
        /// Invokes the CanPrintChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnCanPrintChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (CanPrintChanged != null)
            {
                CanPrintChanged(this, e);
            }//if
        }//OnCanPrintChanged

        /// <devdoc>
        /// Indicates when the results table supports a export operation.
        /// </devdoc>
        [
        DefaultValue(false),
        Category("Behavior"),
        Browsable(false),
        Description("Indicates when the results table supports a export operation."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual bool CanExport
        {
            // Export has the same rules as print except that no printer is needed, so a table with
            // at least one row and one column can be exported on a machine without printers.
            get
            {
                if (m_resultsGrid == null)
                {
                    return false;
                }
                if (m_loading)
                {
                    return false;
                }
                return (m_resultsGrid.RowCount > 0) &&
                    (m_resultsGrid.ColumnCount > 0);
            }
        }

        /// <summary>
        /// Raises CanExportChanged only when the passed value differs from m_lastCanExport, which
        /// then holds the new value.
        /// </summary>
        private void NotifyCanExportChanged(bool value)
        {
            if (m_lastCanExport == value)
            {
                return;
            }
            m_lastCanExport = value;
            OnCanExportChanged(new EventArgs());
        }

        /// <summary>
        /// Raised only through NotifyCanExportChanged when the cached export state flips.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the CanExport property on the table changes.")
        ]
        public event System.EventHandler CanExportChanged;

        /// <summary>
        /// Invokes the CanExportChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnCanExportChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (CanExportChanged != null)
            {
                CanExportChanged(this, e);
            }//if
        }//OnCanExportChanged

        /// <devdoc>
        /// Indicates when the results table supports a column management dialog.
        /// </devdoc>
        [
        DefaultValue(false),
        Category("Behavior"),
        Browsable(false),
        Description("Indicates when the results table supports a column management dialog."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual bool CanDialogColumns
        {
            // Checks m_dataTable, not the grid, so the column dialog is available as soon as the
            // data table has a column, even if it has no rows.
            get
            {
                if (m_dataTable == null)
                {
                    return false;
                }
                if (m_loading)
                {
                    return false;
                }
                return (m_dataTable.Columns.Count > 0);
            }
        }

        /// <summary>
        /// Raises CanDialogColumnsChanged only when the passed value differs from
        /// m_lastCanDialogColumns, which then holds the new value.
        /// </summary>
        private void NotifyCanDialogColumnsChanged(bool value)
        {
            if (m_lastCanDialogColumns == value)
            {
                return;
            }
            m_lastCanDialogColumns = value;
            OnCanDialogColumnsChanged(new EventArgs());
        }

        /// <summary>
        /// Raised only through NotifyCanDialogColumnsChanged when the cached state flips.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the CanDialogColumns property on the results table changes.")
        ]
        public event System.EventHandler CanDialogColumnsChanged;

        /// <summary>
        /// Invokes the CanDialogColumnsChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnCanDialogColumnsChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (CanDialogColumnsChanged != null)
            {
                CanDialogColumnsChanged(this, e);
            }//if
        }//OnCanDialogColumnsChanged

        /// <devdoc>
        /// Indicates when the results table supports a sort columns dialog.
        /// </devdoc>
        [
        DefaultValue(false),
        Category("Behavior"),
        Browsable(false),
        Description("Indicates when the results table supports a sort columns dialog."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public virtual bool CanSort
        {
            // Sorting needs the grid, no load in progress, at least one row and at least one
            // column. An empty table returns false at the row check before columns are looked at.
            get
            {
                if (m_resultsGrid == null)
                {
                    return false;
                }
                if (m_loading)
                {
                    return false;
                }
                if (m_resultsGrid.RowCount == 0)
                {
                    return false;
                }
                return (this.ColumnCount > 0);
            }
        }

        /// <summary>
        /// Raises CanSortChanged only when the passed value differs from m_lastCanSort, which then
        /// holds the new value.
        /// </summary>
        private void NotifyCanSortChanged(bool value)
        {
            if (m_lastCanSort == value)
            {
                return;
            }
            m_lastCanSort = value;
            OnCanSortChanged(new EventArgs());
        }

        /// <summary>
        /// Raised only through NotifyCanSortChanged when the cached sort state flips.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the CanSort property on the results table changes.")
        ]
        public event System.EventHandler CanSortChanged;

        /// <summary>
        /// Invokes the CanSortChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnCanSortChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (CanSortChanged != null)
            {
                CanSortChanged(this, e);
            }//if
        }//OnCanSortChanged

        #endregion

        #region INDICATES

        /// <devdoc>
        /// Indicates the number of rows in the results table.
        /// </devdoc>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public int RowCount
        {
            // Counts the rows the grid currently shows.
            get
            {
                return m_resultsGrid.RowCount;
            }
        }

        /// <devdoc>
        /// Indicates the number of columns in the results table.
        /// </devdoc>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public int ColumnCount
        {
            // Counts the grid's columns; CanSort reads this property as well.
            get
            {
                return m_resultsGrid.ColumnCount;
            }
        }

        /// <devdoc>
        /// Indicates the name of the currently selected column.
        /// </devdoc>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public string CurrentColumnName
        {
            // The grid reports -1 when no column is current, which is returned here as an empty
            // string rather than passed to GetColumnName.
            get
            {
                int index = m_resultsGrid.CurrentColumnIndex;
                if (index == -1)
                {
                    return string.Empty;
                }
                return m_resultsGrid.GetColumnName(index);
            }
        }

        /// <devdoc>
        /// Indicates the caption ofthe currently selected column.
        /// </devdoc>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public string CurrentColumnCaption
        {
            // Returns the displayed caption, which can differ from the column name given by
            // CurrentColumnName.
            get
            {
                int index = m_resultsGrid.CurrentColumnIndex;
                if (index == -1)
                {
                    return string.Empty;
                }
                return m_resultsGrid.GetCaptionName(index);
            }
            // With no current column (index -1) the new caption is dropped silently, with no
            // exception.
            set
            {
                int index = m_resultsGrid.CurrentColumnIndex;
                if (index == -1)
                {
                    return;
                }
                m_resultsGrid.SetCaptionName(index, value);
            }
        }

        /// <summary>
        /// Raised after this control has updated the header text and editor state for the new
        /// column.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs after the currently selected column has been changed for the data grid.")
        ]
        public event System.EventHandler CurrentColumnIndexChanged;

        /// <summary>
        /// Reads the new index once and uses it for the header text and editor column state. Any
        /// in-place column rename is then ended with true, and only after that are outside
        /// listeners notified.
        /// </summary>
        private void ResultsGridCurrentColumnIndexChanged(object sender, System.EventArgs e)
        {
            int index = m_resultsGrid.CurrentColumnIndex;

            UpdateHeaderText(index);
            RefreshEditorColumnState(index);
            EndRenameColumnInplace(true);

            // Forward
            OnCurrentColumnIndexChanged(e);
        }

        /// <summary>
        /// Invokes the CurrentColumnIndexChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnCurrentColumnIndexChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (CurrentColumnIndexChanged != null)
            {
                CurrentColumnIndexChanged(this, e);
            }//if
        }//OnCurrentColumnIndexChanged

        /// <devdoc>
        /// Indicates the index of the currently selected column.
        /// </devdoc>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public int CurrentColumnIndex
        {
            get
            {
                return m_resultsGrid.CurrentColumnIndex;
            }
            // Accepts only 0 to ColumnCount - 1. With 5 columns, 5 throws, and with no columns
            // every value throws.
            set
            {
                if (value < 0 || value >= m_resultsGrid.ColumnCount)
                {
                    throw new ArgumentOutOfRangeException("CurrentColumnIndex", ResMgr.ColumnIndexOutOfRange);
                }
                m_resultsGrid.CurrentColumnIndex = value;
            }
        }

        /// <devdoc>
        /// Indicates the index of the currently selected row.
        /// </devdoc>
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public int CurrentRowIndex
        {
            get
            {
                return m_resultsGrid.CurrentRowIndex;
            }
            // Accepts only 0 to RowCount - 1, so an empty table rejects every index, including 0.
            set
            {
                if (value < 0 || value >= m_resultsGrid.RowCount)
                {
                    throw new ArgumentOutOfRangeException("CurrentRowIndex", ResMgr.RowIndexIsOutOfRange);
                }
                m_resultsGrid.CurrentRowIndex = value;
            }
        }

        /// <summary>
        /// Refreshes the editor's state for the new row and then the row content state, so both are
        /// current before CurrentRowIndexChanged reaches listeners.
        /// </summary>
        private void ResultsGridCurrentRowIndexChanged(object sender, System.EventArgs e)
        {
            int row = m_resultsGrid.CurrentRowIndex;
            RefreshEditorRowState(row);
            RefreshRowContentState();

            // Forward
            OnCurrentRowIndexChanged(e);
        }

        /// <summary>
        /// Raised after the row-dependent state of this control has been refreshed.
        /// </summary>
        [
        Category("Property Changed"),
        Browsable(true),
        Description("Occurs when the CurrentRowIndex property on the results table changes.")
        ]
        public event System.EventHandler CurrentRowIndexChanged;

        /// <summary>
        /// Invokes the CurrentRowIndexChanged handlers, if any, with this control as sender.
        /// </summary>
        protected virtual void OnCurrentRowIndexChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (CurrentRowIndexChanged != null)
            {
                CurrentRowIndexChanged(this, e);
            }//if
        }//OnCurrentRowIndexChanged

        /// <devdoc>
        /// Programmatically select a row in the results table.
        /// </devdoc>
        public void Select(int row)
        {
            // Passes the index to the grid unchecked; unlike CurrentRowIndex, no range check
            // happens here.
            m_resultsGrid.Select(row);
        }

        /// <devdoc>
        /// Indicates if a row in the results table is currently selected.
        /// </devdoc>
        public bool IsSelected(int row)
        {
            // Asks the grid directly whether the row is selected, with no range check here.
            return m_resultsGrid.IsSelected(row);
        }

        /// <summary>
        /// Removes the row from the selection through the grid, with no range check here.
        /// </summary>
        public void UnSelect(int row)
        {
            m_resultsGrid.UnSelect(row);
        }

        /// <devdoc>
        /// Indicates when a check has been placed in the 'Use' column on a row of the results table.
        /// </devdoc>
        public bool IsUseChecked(int row)
        {
            // Returns false, rather than throwing, while the grid is absent or data is loading.
            if (m_resultsGrid == null)
            {
                return false;
            }
            if (m_loading)
            {
                return false;
            }
            return m_resultsGrid.IsUseChecked(row);
        }

        /// <devdoc>
        /// Programmatically check the 'Use' column on a row of the results table.
        /// </devdoc>
        public void CheckUseOnRow(int row)
        {
            // Does nothing while the grid is absent or data is loading.
            if (m_resultsGrid == null)
            {
                return;
            }
            if (m_loading)
            {
                return;
            }
            m_resultsGrid.CheckUseOnRow(row);
        }

        /// <devdoc>
        /// Programmatically check the 'Use' column on one or more selected rows of the results table.
        /// </devdoc>
        public void CheckUseOnSelectedRows()
        {
            // Does nothing while the grid is absent or loading; otherwise the grid checks 'Use' on
            // every selected row.
            if (m_resultsGrid == null)
            {
                return;
            }
            if (m_loading)
            {
                return;
            }
            m_resultsGrid.CheckUseOnSelectedRows();
        }

        [
        DefaultValue(false),
        Category("Behavior"),
        Browsable(false),
        Description("Indicates when the results table supports checking the 'Use' column on the selected rows."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public bool CanCheckUseOnSelectedRows
        {
            // False while the grid is absent or loading; otherwise the grid decides.
            get
            {
                if (m_resultsGrid == null)
                {
                    return false;
                }
                if (m_loading)
                {
                    return false;
                }
                return m_resultsGrid.CanCheckUseOnSelectedRows;
            }
        }


        /// <devdoc>
        /// Programmatically uncheck the 'Use' column on a row of the results table.
        /// </devdoc>
        public void UncheckUseOnRow(int row)
        {
            // Calls the grid directly, without the null and loading checks used by the other 'Use'
            // methods.
            m_resultsGrid.UncheckUseOnRow(row);
        }

        /// <devdoc>
        /// Programmatically uncheck the 'Use' column on one or more selected rows of the results table.
        /// </devdoc>
        public void UncheckUseOnSelectedRows()
        {
            // Does nothing while the grid is absent or loading; otherwise the grid unchecks 'Use'
            // on every selected row.
            if (m_resultsGrid == null)
            {
                return;
            }
            if (m_loading)
            {
                return;
            }
            m_resultsGrid.UncheckUseOnSelectedRows();
        }

        [
        DefaultValue(false),
        Category("Behavior"),
        Browsable(false),
        Description("Indicates when the results table supports unchecking the 'Use' column on the selected rows."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public bool CanUncheckUseOnSelectedRows
        {
            // False while the grid is absent or loading; otherwise the grid decides.
            get
            {
                if (m_resultsGrid == null)
                {
                    return false;
                }
                if (m_loading)
                {
                    return false;
                }
                return m_resultsGrid.CanUncheckUseOnSelectedRows;
            }
        }

        /// <summary>
        /// Fires once for each change notice from the grid, whether one row or several rows
        /// changed.
        /// </summary>
        [
        Category("Action"),
        Browsable(true),
        Description("Occurs when the 'Use' column on one or more rows changes.")
        ]
        public event System.EventHandler UseColumnValueChanged;

        /// <summary>
        /// Private, unlike the other On methods, so subclasses cannot override how this event is
        /// raised.
        /// </summary>
        private void OnUseColumnValueChanged(EventArgs e)
        {
            // If there are Listeners associated with this event,
            // call all Listeners
            if (UseColumnValueChanged != null)
            {
                UseColumnValueChanged(this, e);
            }//if
        }//OnUseColumnValueChanged

        /// <summary>
        /// A new EventArgs is sent instead of the grid's one, and this control becomes the sender.
        /// </summary>
        private void ResultsGridUseColumnCheckedChange(object sender, System.EventArgs e)
        {
            OnUseColumnValueChanged(new EventArgs());
        }

        #endregion INDICATES

        #region CONTEXT MENU

        /// <summary>
        /// An IndexOutOfRangeException from the copy is caught and ignored, so the menu click ends
        /// quietly; any other exception still propagates.
        /// </summary>
        private void CopyRow_Clicked(object sender, EventArgs e)
        {
            try
            {
                m_resultsGrid.Copy();
            }
            catch (IndexOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Calls the grid directly, so this menu path skips the null and loading checks of the
        /// public CheckUseOnSelectedRows.
        /// </summary>
        private void UseRow_Clicked(object sender, EventArgs e)
        {
            m_resultsGrid.CheckUseOnSelectedRows();
        }

        /// <summary>
        /// Calls the grid directly to uncheck 'Use' on the selected rows, skipping the checks of
        /// the public UncheckUseOnSelectedRows.
        /// </summary>
        private void IgnoreRow_Clicked(object sender, EventArgs e)
        {
            m_resultsGrid.UncheckUseOnSelectedRows();
        }
        #endregion CONTEXT MENU
    }
}
