/*
 * A Windows Forms user control for choosing a sort column from a drop-down list and a sort
 * direction from two radio buttons. The drop-down holds a "(none)" entry at position 0 ahead of
 * the column names, so ColumnIndex adds or subtracts one to convert between caller indices, where
 * -1 means no column, and list positions. Changes to the caption text or to the caption or
 * separator visibility all call RealignControls, as do resize and load. RealignControls places the
 * separator line after the caption and stretches it across the control. The column list must be
 * loaded before ColumnIndex is set, because the setter checks the index against the stored
 * columns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsVisualization
{
    /// <summary>
    /// Implements a table sorting control that picks a sort column and direction.
    /// </summary>
    internal class ResultsTableSortPicker : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// These flags are only applied to the child controls when RealignControls runs, so they
        /// can differ from the controls' Visible values until then.
        /// </summary>
        private bool m_captionVisible;
        private bool m_separatorVisible;
        /// <summary>
        /// Stays null until a column list is supplied; while it is null, ColumnIndex accepts only
        /// -1.
        /// </summary>
        private string[] m_columns;

        private System.Windows.Forms.RadioButton m_sortAcending;
        private System.Windows.Forms.RadioButton m_sortDescending;
        private System.Windows.Forms.Label m_caption;
        private System.Windows.Forms.GroupBox m_separator;
        private System.Windows.Forms.ComboBox m_columnChoices;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Initializes a new instance of the ResultsTableSortPicker class.
        /// </summary>
        public ResultsTableSortPicker()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Initialize members.
            m_captionVisible = true;
            m_separatorVisible = true;
            m_columns = null;
        }

        /// <summary>
        /// Initializes a new instance of the ResultsTableSortPicker class.
        /// </summary>
        /// <param name="columns">The column list initially displayed.</param>
        /// <param name="selected">The referenced column that defines the initial sort column - this can be -1
        /// to indicate no initial sort column is selected.</param>
        /// <param name="ascending">Flag indicating whether the sort is initially ascending.</param>
        public ResultsTableSortPicker(string[] columns, int selected, bool ascending)
        {
            // Validate parameters
            if (columns == null)
            {
                throw new ArgumentNullException("columns");
            }
            // Valid values run from -1 to Length - 1; with three columns, -1 through 2 pass, and
            // -2 or 3 throw.
            if ((selected < -1) || (selected >= columns.Length))
            {
                throw new ArgumentOutOfRangeException("selected");
            }

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Initialize members.
            m_captionVisible = true;
            m_separatorVisible = true;
            // The order here matters: m_columns must be set before ColumnIndex, whose setter
            // checks the index against m_columns.Length. LoadUpColumns must fill the list first so
            // that position selected + 1 exists.
            m_columns = columns;

            this.LoadUpColumns(columns);
            this.ColumnIndex = selected;
            this.Ascending = ascending;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // Call the base dispose function.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsTableSortPicker));
            this.m_columnChoices = new System.Windows.Forms.ComboBox();
            this.m_sortAcending = new System.Windows.Forms.RadioButton();
            this.m_sortDescending = new System.Windows.Forms.RadioButton();
            this.m_caption = new System.Windows.Forms.Label();
            this.m_separator = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // m_columnChoices
            // 
            this.m_columnChoices.AccessibleDescription = resources.GetString("m_columnChoices.AccessibleDescription");
            this.m_columnChoices.AccessibleName = resources.GetString("m_columnChoices.AccessibleName");
            this.m_columnChoices.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_columnChoices.Anchor")));
            this.m_columnChoices.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_columnChoices.BackgroundImage")));
            this.m_columnChoices.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_columnChoices.Dock")));
            this.m_columnChoices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_columnChoices.Enabled = ((bool)(resources.GetObject("m_columnChoices.Enabled")));
            this.m_columnChoices.Font = ((System.Drawing.Font)(resources.GetObject("m_columnChoices.Font")));
            this.m_columnChoices.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_columnChoices.ImeMode")));
            this.m_columnChoices.IntegralHeight = ((bool)(resources.GetObject("m_columnChoices.IntegralHeight")));
            this.m_columnChoices.ItemHeight = ((int)(resources.GetObject("m_columnChoices.ItemHeight")));
            this.m_columnChoices.Location = ((System.Drawing.Point)(resources.GetObject("m_columnChoices.Location")));
            this.m_columnChoices.MaxDropDownItems = ((int)(resources.GetObject("m_columnChoices.MaxDropDownItems")));
            this.m_columnChoices.MaxLength = ((int)(resources.GetObject("m_columnChoices.MaxLength")));
            this.m_columnChoices.Name = "m_columnChoices";
            this.m_columnChoices.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_columnChoices.RightToLeft")));
            this.m_columnChoices.Size = ((System.Drawing.Size)(resources.GetObject("m_columnChoices.Size")));
            this.m_columnChoices.TabIndex = ((int)(resources.GetObject("m_columnChoices.TabIndex")));
            this.m_columnChoices.Text = resources.GetString("m_columnChoices.Text");
            this.m_columnChoices.Visible = ((bool)(resources.GetObject("m_columnChoices.Visible")));
            // 
            // m_sortAcending
            // 
            this.m_sortAcending.AccessibleDescription = resources.GetString("m_sortAcending.AccessibleDescription");
            this.m_sortAcending.AccessibleName = resources.GetString("m_sortAcending.AccessibleName");
            this.m_sortAcending.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_sortAcending.Anchor")));
            this.m_sortAcending.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_sortAcending.Appearance")));
            this.m_sortAcending.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_sortAcending.BackgroundImage")));
            this.m_sortAcending.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sortAcending.CheckAlign")));
            this.m_sortAcending.Checked = true;
            this.m_sortAcending.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_sortAcending.Dock")));
            this.m_sortAcending.Enabled = ((bool)(resources.GetObject("m_sortAcending.Enabled")));
            this.m_sortAcending.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_sortAcending.FlatStyle")));
            this.m_sortAcending.Font = ((System.Drawing.Font)(resources.GetObject("m_sortAcending.Font")));
            this.m_sortAcending.Image = ((System.Drawing.Image)(resources.GetObject("m_sortAcending.Image")));
            this.m_sortAcending.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sortAcending.ImageAlign")));
            this.m_sortAcending.ImageIndex = ((int)(resources.GetObject("m_sortAcending.ImageIndex")));
            this.m_sortAcending.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_sortAcending.ImeMode")));
            this.m_sortAcending.Location = ((System.Drawing.Point)(resources.GetObject("m_sortAcending.Location")));
            this.m_sortAcending.Name = "m_sortAcending";
            this.m_sortAcending.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_sortAcending.RightToLeft")));
            this.m_sortAcending.Size = ((System.Drawing.Size)(resources.GetObject("m_sortAcending.Size")));
            this.m_sortAcending.TabIndex = ((int)(resources.GetObject("m_sortAcending.TabIndex")));
            this.m_sortAcending.TabStop = true;
            this.m_sortAcending.Text = resources.GetString("m_sortAcending.Text");
            this.m_sortAcending.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sortAcending.TextAlign")));
            this.m_sortAcending.Visible = ((bool)(resources.GetObject("m_sortAcending.Visible")));
            // 
            // m_sortDescending
            // 
            this.m_sortDescending.AccessibleDescription = resources.GetString("m_sortDescending.AccessibleDescription");
            this.m_sortDescending.AccessibleName = resources.GetString("m_sortDescending.AccessibleName");
            this.m_sortDescending.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_sortDescending.Anchor")));
            this.m_sortDescending.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_sortDescending.Appearance")));
            this.m_sortDescending.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_sortDescending.BackgroundImage")));
            this.m_sortDescending.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sortDescending.CheckAlign")));
            this.m_sortDescending.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_sortDescending.Dock")));
            this.m_sortDescending.Enabled = ((bool)(resources.GetObject("m_sortDescending.Enabled")));
            this.m_sortDescending.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_sortDescending.FlatStyle")));
            this.m_sortDescending.Font = ((System.Drawing.Font)(resources.GetObject("m_sortDescending.Font")));
            this.m_sortDescending.Image = ((System.Drawing.Image)(resources.GetObject("m_sortDescending.Image")));
            this.m_sortDescending.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sortDescending.ImageAlign")));
            this.m_sortDescending.ImageIndex = ((int)(resources.GetObject("m_sortDescending.ImageIndex")));
            this.m_sortDescending.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_sortDescending.ImeMode")));
            this.m_sortDescending.Location = ((System.Drawing.Point)(resources.GetObject("m_sortDescending.Location")));
            this.m_sortDescending.Name = "m_sortDescending";
            this.m_sortDescending.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_sortDescending.RightToLeft")));
            this.m_sortDescending.Size = ((System.Drawing.Size)(resources.GetObject("m_sortDescending.Size")));
            this.m_sortDescending.TabIndex = ((int)(resources.GetObject("m_sortDescending.TabIndex")));
            this.m_sortDescending.Text = resources.GetString("m_sortDescending.Text");
            this.m_sortDescending.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sortDescending.TextAlign")));
            this.m_sortDescending.Visible = ((bool)(resources.GetObject("m_sortDescending.Visible")));
            // 
            // m_caption
            // 
            this.m_caption.AccessibleDescription = resources.GetString("m_caption.AccessibleDescription");
            this.m_caption.AccessibleName = resources.GetString("m_caption.AccessibleName");
            this.m_caption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_caption.Anchor")));
            this.m_caption.AutoSize = ((bool)(resources.GetObject("m_caption.AutoSize")));
            this.m_caption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_caption.Dock")));
            this.m_caption.Enabled = ((bool)(resources.GetObject("m_caption.Enabled")));
            this.m_caption.Font = ((System.Drawing.Font)(resources.GetObject("m_caption.Font")));
            this.m_caption.Image = ((System.Drawing.Image)(resources.GetObject("m_caption.Image")));
            this.m_caption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_caption.ImageAlign")));
            this.m_caption.ImageIndex = ((int)(resources.GetObject("m_caption.ImageIndex")));
            this.m_caption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_caption.ImeMode")));
            this.m_caption.Location = ((System.Drawing.Point)(resources.GetObject("m_caption.Location")));
            this.m_caption.Name = "m_caption";
            this.m_caption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_caption.RightToLeft")));
            this.m_caption.Size = ((System.Drawing.Size)(resources.GetObject("m_caption.Size")));
            this.m_caption.TabIndex = ((int)(resources.GetObject("m_caption.TabIndex")));
            this.m_caption.Text = resources.GetString("m_caption.Text");
            this.m_caption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_caption.TextAlign")));
            this.m_caption.Visible = ((bool)(resources.GetObject("m_caption.Visible")));
            // 
            // m_separator
            // 
            this.m_separator.AccessibleDescription = resources.GetString("m_separator.AccessibleDescription");
            this.m_separator.AccessibleName = resources.GetString("m_separator.AccessibleName");
            this.m_separator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_separator.Anchor")));
            this.m_separator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_separator.BackgroundImage")));
            this.m_separator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_separator.Dock")));
            this.m_separator.Enabled = ((bool)(resources.GetObject("m_separator.Enabled")));
            this.m_separator.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_separator.Font = ((System.Drawing.Font)(resources.GetObject("m_separator.Font")));
            this.m_separator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_separator.ImeMode")));
            this.m_separator.Location = ((System.Drawing.Point)(resources.GetObject("m_separator.Location")));
            this.m_separator.Name = "m_separator";
            this.m_separator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_separator.RightToLeft")));
            this.m_separator.Size = ((System.Drawing.Size)(resources.GetObject("m_separator.Size")));
            this.m_separator.TabIndex = ((int)(resources.GetObject("m_separator.TabIndex")));
            this.m_separator.TabStop = false;
            this.m_separator.Text = resources.GetString("m_separator.Text");
            this.m_separator.Visible = ((bool)(resources.GetObject("m_separator.Visible")));
            // 
            // ResultsTableSortPicker
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.m_separator,
                                                                          this.m_caption,
                                                                          this.m_sortDescending,
                                                                          this.m_sortAcending,
                                                                          this.m_columnChoices});
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ResultsTableSortPicker";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Indicates the text displayed in the top caption.
        /// </summary>
        [Category("Appearance"), Description("Indicates the text displayed in the top caption."), DefaultValue("Sort  by"), Browsable(true)]
        public string CaptionText
        {
            get
            {
                return m_caption.Text;
            }
            set
            {
                // Only null is rejected; an empty string is accepted as a caption.
                if (value == null)
                {
                    throw new ArgumentNullException("Caption", ResMgr.ArgumentStringCannotBeNull("Caption"));
                }

                m_caption.Text = value;

                // Align controls, in case caption new size changes
                this.RealignControls();
            }
        }

        /// <summary>
        /// Indicates whether the top caption is visible.
        /// </summary>
        [Category("Display"), Description("Indicates whether the top caption is visible."), DefaultValue(true), Browsable(true)]
        public bool CaptionVisible
        {
            get
            {
                return m_captionVisible;
            }
            set
            {
                // The caption's Visible property is updated only inside RealignControls, which
                // also moves the separator to where the caption was.
                m_captionVisible = value;

                // Align controls, in case caption is being hidden
                this.RealignControls();
            }
        }

        /// <summary>
        /// Indicates the separator line is displayed after the caption text.
        /// </summary>
        [Category("Display"), Description("Indicates the separator line is displayed after the caption text."), DefaultValue(true), Browsable(true)]
        public bool SeparatorVisible
        {
            get
            {
                return m_separatorVisible;
            }
            set
            {
                m_separatorVisible = value;

                // Align controls, in case separator is being hidden
                this.RealignControls();
            }
        }

        /// <summary>
        /// Indicates whether the sort is ascending.
        /// </summary>
        [Category("Display"), Description("Indicates the separator line is displayed after the caption text."), DefaultValue(true), Browsable(true)]
        public bool Ascending
        {
            get
            {
                return m_sortAcending.Checked;
            }
            set
            {
                // Both buttons are assigned explicitly, so exactly one is checked after any
                // assignment.
                m_sortAcending.Checked = value;
                m_sortDescending.Checked = !value;
            }
        }

        /// <summary>
        /// Holds the currently available columns, as a string list.
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        public string[] Columns
        {
            get
            {
                return m_columns;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Columns", ResMgr.ArgumentStringCannotBeNull("Columns"));
                }

                // After the list is reloaded, the selection is reset to none, so an old index
                // cannot end up pointing at a different column.
                m_columns = value;

                // Initialize column list
                this.LoadUpColumns(m_columns);

                // Set selected index to (none)
                this.ColumnIndex = -1;
            }
        }

        /// <summary>
        /// Indicates the selected column index (zero-based index, which corresponds to the Columns array).
        /// -1 indicates nothing is selected.
        /// </summary>
        [Browsable(false), DefaultValue(-1)]
        public int ColumnIndex
        {
            get
            {
                // No selection and the "(none)" entry both map to -1. For example, SelectedIndex 0
                // gives -1, and SelectedIndex 3 gives column 2.
                if (m_columnChoices.SelectedIndex == -1)
                {
                    return -1;
                }
                else
                {
                    // Because of the addition of the '(none)' item, subtract one from selected index
                    return m_columnChoices.SelectedIndex - 1;
                }
            }
            set
            {
                if (value < -1)
                {
                    throw new ArgumentOutOfRangeException("ColumnIndex");
                }

                // With three columns, the accepted values are -1 to 2. With no column list, the
                // only position that exists is "(none)", so only -1 passes.
                if (m_columns != null)
                {
                    if (value >= m_columns.Length)
                    {
                        throw new ArgumentOutOfRangeException("ColumnIndex");
                    }
                }
                else
                {
                    if (value > -1)
                    {
                        throw new ArgumentOutOfRangeException("ColumnIndex");
                    }
                }

                // Because of the addition of the '(none)' item, add one to the selected index, to make item 
                // selection correct.
                m_columnChoices.SelectedIndex = value + 1;

                // A value of -1 selects the "(none)" entry at position 0, and the selected text is
                // also cleared.
                if (value == -1) 
                {
                    m_columnChoices.SelectedText = "";
                }
            }
        }

        /// <summary>
        /// Loads up the arrays list.
        /// </summary>
        /// <param name="columns">String array of columns</param>
        private void LoadUpColumns(string[] columns)
        {
            // Clear out existing item list
            m_columnChoices.Items.Clear();

            // Add the none item
            m_columnChoices.Items.Add("(none)");

            // Loop through and add the given string names to the combobox item list
            foreach (string column in columns)
            {
                // Names are added exactly as given, with duplicates or empty strings kept. Each
                // name lands one position after its array index because "(none)" comes first.
                m_columnChoices.Items.Add(column);
            }
        }

        /// <summary>
        /// Call this function whenever the size of the user control changes, or the caption appearance changes,
        /// in order to resize controls so they fit within the window.
        /// </summary>
        private void RealignControls()
        {
            // Resize separator lines
            m_separator.Visible = m_separatorVisible;
            m_caption.Visible = m_captionVisible;

            if (m_captionVisible)
            {
                // The separator starts 5 pixels past the caption's right edge; a caption with Left
                // 8 and Width 40 puts the separator at Left 53.
                m_separator.Left = m_caption.Left + m_caption.Width + 5;
            }
            else
            {
                // With the caption hidden, the separator starts where the caption would have
                // started, taking over its space.
                m_separator.Left = m_caption.Left;
            }
            // The right margin is twice the caption's left offset. For a control 200 wide, with
            // caption Left 8 and separator Left 53, the width is 200 - 53 - 16 = 131.
            m_separator.Width = this.Width - m_separator.Left - (m_caption.Left * 2);
        }

        /// <summary>
        /// Called during resize, used to resize controls so they always fit within the given window.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Layout is updated before the base call, which raises the Resize event, so handlers
            // see the child controls already repositioned.
            this.RealignControls();

            base.OnResize(e);
        }

        /// <summary>
        /// Callback that occurs when the control is loaded. We align controls in case the initial size of the control
        /// is not proper.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The first alignment happens here because the designer-loaded sizes and positions are
            // not adjusted to the control's actual width until RealignControls runs.
            this.RealignControls();

            base.OnLoad(e);
        }
    } // End of class

} // End of namespace
