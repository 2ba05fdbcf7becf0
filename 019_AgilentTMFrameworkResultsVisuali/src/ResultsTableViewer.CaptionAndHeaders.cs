using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Agilent.TMFramework.ResultsVisualization
{
    public partial class ResultsTableViewer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Occurs when the ToolBarPageSetupButtonVisible property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the ToolBarPageSetupButtonVisible property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler ToolBarPageSetupButtonVisibleChanged
        {
            // Each event has its own private delegate field in place of an EventHandlerList.
            // Subscribing and unsubscribing go through the delegate's += and -=, which are not
            // synchronised across threads.
            add { eb += value; }
            remove { eb -= value; }
        }

        /// <summary>
        /// Raises the ToolBarPageSetupButtonVisibleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnToolBarPageSetupButtonVisibleChanged(EventArgs e)
        {
            // With no subscribers the field is null, so it is checked before invoking. All the
            // On... raisers follow this same pattern.
            if(null != eb)
            {
                // Handlers run synchronously on the caller's thread, which is normally the UI
                // thread because they are raised from property setters. A handler that throws
                // makes the property setter throw after the new value has already been stored.
                eb(this, e);
            }
        }

        /// <summary>
        /// Indicates whether the tool bar print preview button for the grid is visible.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(false)]
        [Description("Indicates whether the tool bar print preview button for the grid is visible.")]
        [Browsable(true)]
        public bool ToolBarPrintPreviewButtonVisible
        {
            get
            {
                return m_toolBarPrintPreviewButtonVisible;
            }
            set
            {
                // Each toolbar visibility setter returns early when the value is unchanged, so
                // RealignControls and the change event run only on a real change. The same pattern
                // is used in the other setters.
                if(m_toolBarPrintPreviewButtonVisible != value)
                {
                    m_toolBarPrintPreviewButtonVisible = value;
                    // The layout is realigned before the event is raised so that handlers see the
                    // final positions of the controls.
                    RealignControls();
                    OnToolBarPrintPreviewButtonVisibleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the ToolBarPrintPreviewButtonVisible property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the ToolBarPrintPreviewButtonVisible property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler ToolBarPrintPreviewButtonVisibleChanged
        {
            add { ec += value; }
            remove { ec -= value; }
        }

        /// <summary>
        /// Raises the ToolBarPrintPreviewButtonVisibleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnToolBarPrintPreviewButtonVisibleChanged(EventArgs e)
        {
            if(null != ec)
            {
                ec(this, e);
            }
        }

        /// <summary>
        /// Indicates whether the tool bar print button for the grid is visible.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [Description("Indicates whether the tool bar print button for the grid is visible.")]
        [Browsable(true)]
        public bool ToolBarPrintButtonVisible
        {
            get
            {
                return m_toolBarPrintButtonVisible;
            }
            set
            {
                if(m_toolBarPrintButtonVisible != value)
                {
                    m_toolBarPrintButtonVisible = value;
                    RealignControls();
                    OnToolBarPrintButtonVisibleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the ToolBarPrintButtonVisible property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the ToolBarPrintButtonVisible property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler ToolBarPrintButtonVisibleChanged
        {
            add { ed += value; }
            remove { ed -= value; }
        }

        /// <summary>
        /// Raises the ToolBarPrintButtonVisibleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnToolBarPrintButtonVisibleChanged(EventArgs e)
        {
            if(null != ed)
            {
                ed(this, e);
            }
        }

        /// <summary>
        /// Indicates whether the tool bar export button for the grid is visible.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [Description("Indicates whether the tool bar export button for the grid is visible.")]
        [Browsable(true)]
        public bool ToolBarExportButtonVisible
        {
            get
            {
                return m_toolBarExportButtonVisible;
            }
            set
            {
                if(m_toolBarExportButtonVisible != value)
                {
                    m_toolBarExportButtonVisible = value;
                    RealignControls();
                    OnToolBarExportButtonVisibleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the ToolBarExportButtonVisible property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the ToolBarExportButtonVisible property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler ToolBarExportButtonVisibleChanged
        {
            add { ee += value; }
            remove { ee -= value; }
        }

        /// <summary>
        /// Raises the ToolBarExportButtonVisibleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnToolBarExportButtonVisibleChanged(EventArgs e)
        {
            if(null != ee)
            {
                ee(this, e);
            }
        }

        /// <summary>
        /// Indicates whether the tool bar options button for the grid is visible.
        /// </summary>
        [Category("ToolBar")]
        [DefaultValue(true)]
        [Description("Indicates whether the tool bar options button for the grid is visible.")]
        [Browsable(true)]
        public bool ToolBarOptionsButtonVisible
        {
            get
            {
                return m_toolBarOptionsButtonVisible;
            }
            set
            {
                if(m_toolBarOptionsButtonVisible != value)
                {
                    m_toolBarOptionsButtonVisible = value;
                    RealignControls();
                    OnToolBarOptionsButtonVisibleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the ToolBarOptionsButtonVisible property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the ToolBarOptionsButtonVisible property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler ToolBarOptionsButtonVisibleChanged
        {
            add { ef += value; }
            remove { ef -= value; }
        }

        /// <summary>
        /// Raises the ToolBarOptionsButtonVisibleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnToolBarOptionsButtonVisibleChanged(EventArgs e)
        {
            if(null != ef)
            {
                ef(this, e);
            }
        }

        /// <summary>
        /// Indicates whether the top caption is visible.
        /// </summary>
        [Category("Display")]
        [DefaultValue(true)]
        [Description("Indicates whether the top caption is visible.")]
        [Browsable(true)]
        public bool CaptionVisible
        {
            get
            {
                return m_captionVisible;
            }
            set
            {
                if(m_captionVisible != value)
                {
                    // Hiding the caption frees vertical space for the grid, which RealignControls
                    // takes up.
                    m_captionVisible = value;
                    RealignControls();
                    OnCaptionVisibleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the CaptionVisible property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the CaptionVisible property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler CaptionVisibleChanged
        {
            add { eg += value; }
            remove { eg -= value; }
        }

        /// <summary>
        /// Raises the CaptionVisibleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnCaptionVisibleChanged(EventArgs e)
        {
            if(null != eg)
            {
                eg(this, e);
            }
        }

        /// <summary>
        /// Indicates the text displayed in the top caption.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue("Results")]
        [Description("Indicates the text displayed in the top caption.")]
        [Browsable(true)]
        public string CaptionText
        {
            get
            {
                return m_captionText;
            }
            set
            {
                // Null is rejected before comparing, so m_captionText is never null. The caption
                // rendering code can rely on that, while an empty string is still accepted.
                if(null == value)
                {
                    throw new ArgumentNullException("CaptionText", ResMgr.ArgumentStringCannotBeNull("caption text"));
                }
                if(m_captionText != value)
                {
                    m_captionText = value;
                    // The caption text is not pushed straight to a label. The header text is
                    // rebuilt from the grid's current column, so the caption shown may combine
                    // this text with column-specific text.
                    UpdateHeaderText(m_resultsGrid.CurrentColumnIndex);
                    OnCaptionTextChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the CaptionText property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the CaptionText property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler CaptionTextChanged
        {
            add { eh += value; }
            remove { eh -= value; }
        }

        /// <summary>
        /// Raises the CaptionTextChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnCaptionTextChanged(EventArgs e)
        {
            if(null != eh)
            {
                eh(this, e);
            }
        }

        /// <summary>
        /// Indicates the Font used for the top caption.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Font), "Microsoft Sans Serif, 8.25pt, style=Bold")]
        [Description("Indicates the Font used for the top caption.")]
        [Browsable(true)]
        public Font CaptionFont
        {
            get
            {
                return m_captionLabel.Font;
            }
            set
            {
                // Font.Equals compares value (family, size, style, unit), so assigning an equal
                // but separate Font instance is ignored. A null value makes Equals return false,
                // so null is passed on to the label.
                if (!m_captionLabel.Font.Equals(value))
                {
                    m_captionLabel.Font = value;
                    // The caption height can depend on the font, so the layout is recalculated
                    // before subscribers are told of the change.
                    RealignControls();
                    OnCaptionFontChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the CaptionFont property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the CaptionFont property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler CaptionFontChanged
        {
            add { ei += value; }
            remove { ei -= value; }
        }

        /// <summary>
        /// Raises the CaptionFontChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnCaptionFontChanged(EventArgs e)
        {
            if(null != ei)
            {
                ei(this, e);
            }
        }

        /// <summary>
        /// Indicates the background color of the top caption area
        /// </summary>
        [Category("Color")]
        [DefaultValue(typeof(Color), "ActiveCaption")]
        [Description("Indicates the background color of the top caption area")]
        [Browsable(true)]
        public Color CaptionBackColor
        {
            get
            {
                return m_captionLabel.BackColor;
            }
            set
            {
                // Colors are compared by ARGB value rather than with Equals, so a named colour and
                // an unnamed colour with the same channels count as equal. For example, setting
                // Color.FromArgb(255, 0, 0) over Color.Red raises no event.
                if (m_captionLabel.BackColor.ToArgb() != value.ToArgb())
                {
                    m_captionLabel.BackColor = value;
                    OnCaptionBackColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the CaptionBackColor property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the CaptionBackColor property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler CaptionBackColorChanged
        {
            add { ej += value; }
            remove { ej -= value; }
        }

        /// <summary>
        /// Raises the CaptionBackColorChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnCaptionBackColorChanged(EventArgs e)
        {
            if(null != ej)
            {
                ej(this, e);
            }
        }

        /// <summary>
        /// Indicates the foreground color of the top caption area.
        /// </summary>
        [Category("Color")]
        [DefaultValue(typeof(Color), "ActiveCaptionText")]
        [Description("Indicates the foreground color of the top caption area.")]
        [Browsable(true)]
        public Color CaptionForeColor
        {
            get
            {
                return m_captionLabel.ForeColor;
            }
            set
            {
                // The ARGB comparison means a same-valued colour of a different kind (named,
                // system or plain) is ignored. The label keeps its original Color object and no
                // event fires.
                if (m_captionLabel.ForeColor.ToArgb() != value.ToArgb())
                {
                    m_captionLabel.ForeColor = value;
                    // The label is invalidated explicitly so a repaint happens even if caption
                    // painting code, rather than the label itself, draws the text.
                    m_captionLabel.Invalidate();
                    OnCaptionForeColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the CaptionForeColor property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the CaptionForeColor property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler CaptionForeColorChanged
        {
            add { ek += value; }
            remove { ek -= value; }
        }

        /// <summary>
        /// Raises the CaptionForeColorChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnCaptionForeColorChanged(EventArgs e)
        {
            if(null != ek)
            {
                ek(this, e);
            }
        }

        /// <summary>
        /// Indicates the border line color of the top caption area for the fixed single border style.
        /// </summary>
        [Category("Color")]
        [DefaultValue(typeof(Color), "ActiveCaptionText")]
        [Description("Indicates the border line color of the top caption area for the fixed single border style.")]
        [Browsable(true)]
        public Color CaptionBorderColor
        {
            get
            {
                return m_captionBorderColor;
            }
            set
            {
                // m_captionBorderColor is only a field, and nothing else reacts when it changes.
                // The invalidate is the only thing that makes the new colour show, and only while
                // CaptionBorderStyle is FixedSingle.
                if (m_captionBorderColor.ToArgb() != value.ToArgb())
                {
                    m_captionBorderColor = value;
                    m_captionLabel.Invalidate();
                    OnCaptionBorderColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the CaptionBorderColor property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the CaptionBorderColor property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler CaptionBorderColorChanged
        {
            add { el += value; }
            remove { el -= value; }
        }

        /// <summary>
        /// Raises the CaptionBorderColorChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnCaptionBorderColorChanged(EventArgs e)
        {
            if(null != el)
            {
                el(this, e);
            }
        }

        /// <summary>
        /// Indicates the border style for the caption area of results table.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(System.Windows.Forms.BorderStyle.None)]
        [Description("Indicates the border style for the caption area of results table.")]
        [Browsable(true)]
        public BorderStyle CaptionBorderStyle
        {
            get
            {
                return m_captionBorderStyle;
            }
            set
            {
                if (m_captionBorderStyle != value)
                {
                    m_captionBorderStyle = value;
                    // None and FixedSingle both leave the label with no native border. For
                    // FixedSingle the line is expected to be drawn in CaptionBorderColor by
                    // caption painting code, so m_captionBorderStyle must keep the requested value
                    // even though the label's own style differs.
                    if (m_captionBorderStyle == System.Windows.Forms.BorderStyle.None || m_captionBorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
                    {
                        m_captionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    }
                    else
                    {
                        // Only Fixed3D reaches this branch, and it is passed straight to the
                        // label, whose native 3D border is used as is. CaptionBorderColor then has
                        // no visible effect.
                        m_captionLabel.BorderStyle = m_captionBorderStyle;
                    }
                    // A change between None and FixedSingle leaves the label's BorderStyle
                    // unchanged, so setting it would not repaint. This explicit invalidate is what
                    // makes the custom single-line border appear or disappear.
                    m_captionLabel.Invalidate();
                    OnCaptionBorderStyleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the CaptionBorderStyle property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the CaptionBorderStyle property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler CaptionBorderStyleChanged
        {
            add { em += value; }
            remove { em -= value; }
        }

        /// <summary>
        /// Raises the CaptionBorderStyleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnCaptionBorderStyleChanged(EventArgs e)
        {
            if(null != em)
            {
                em(this, e);
            }
        }

        /// <summary>
        /// Indicates the border style for the results table.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(System.Windows.Forms.BorderStyle.Fixed3D)]
        [Description("Indicates the border style for the results table.")]
        [Browsable(true)]
        public BorderStyle BorderStyle
        {
            get
            {
                // The value is read back from the panel, so any assignment made to the panel
                // elsewhere is reflected here.
                return m_resultsPanel.BorderStyle;
            }
            set
            {
                // This border belongs to the panel that holds the grid, not to the caption, so it
                // is independent of CaptionBorderStyle.
                if(m_resultsPanel.BorderStyle != value)
                {
                    m_resultsPanel.BorderStyle = value;
                    OnBorderStyleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the BorderStyle property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the BorderStyle property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler BorderStyleChanged
        {
            add { en += value; }
            remove { en -= value; }
        }

        /// <summary>
        /// Raises the BorderStyleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnBorderStyleChanged(EventArgs e)
        {
            if(null != en)
            {
                en(this, e);
            }
        }

        /// <summary>
        /// Indicates whether the table headers have a flat appearance.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Indicates whether the table headers have a flat appearance.")]
        [Browsable(true)]
        public bool HeadersFlat
        {
            get
            {
                // FlatMode lives on the grid, so the getter and setter read and write it directly
                // with no local copy.
                return m_resultsGrid.FlatMode;
            }
            set
            {
                if(m_resultsGrid.FlatMode != value)
                {
                    m_resultsGrid.FlatMode = value;
                    OnHeadersFlatChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the HeadersFlat property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the HeadersFlat property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler HeadersFlatChanged
        {
            add { eo += value; }
            remove { eo -= value; }
        }

        /// <summary>
        /// Raises the HeadersFlatChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnHeadersFlatChanged(EventArgs e)
        {
            if(null != eo)
            {
                eo(this, e);
            }
        }

        /// <summary>
        /// Indicates whether the table header buttons have a flat appearance.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        [Description("Indicates whether the table header buttons have a flat appearance.")]
        [Browsable(true)]
        public bool HeaderButtonsFlat
        {
            get
            {
                // This is held on the grid, as with FlatMode.
                return m_resultsGrid.HeaderButtonsFlat;
            }
            set
            {
                if(m_resultsGrid.HeaderButtonsFlat != value)
                {
                    m_resultsGrid.HeaderButtonsFlat = value;
                    OnHeaderButtonsFlatChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the HeaderButtonsFlat property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the HeaderButtonsFlat property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler HeaderButtonsFlatChanged
        {
            add { ep += value; }
            remove { ep -= value; }
        }

        /// <summary>
        /// Raises the HeaderButtonsFlatChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnHeaderButtonsFlatChanged(EventArgs e)
        {
            if(null != ep)
            {
                ep(this, e);
            }
        }

        /// <summary>
        /// Indicates the table column header shows a close button.
        /// </summary>
        [Category("Display")]
        [DefaultValue(true)]
        [Description("Indicates the table column header shows a close button.")]
        [Browsable(true)]
        public bool HeaderRemoveButtonVisible
        {
            get
            {
                return m_resultsGrid.HeaderRemoveButtonVisible;
            }
            set
            {
                if(m_resultsGrid.HeaderRemoveButtonVisible != value)
                {
                    m_resultsGrid.HeaderRemoveButtonVisible = value;
                    // Showing or hiding the remove button changes the layout, so the controls are
                    // realigned. The expand button setter below does not realign.
                    RealignControls();
                    OnHeaderRemoveButtonVisibleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the HeaderRemoveButtonVisible property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the HeaderRemoveButtonVisible property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler HeaderRemoveButtonVisibleChanged
        {
            add { eq += value; }
            remove { eq -= value; }
        }

        /// <summary>
        /// Raises the HeaderRemoveButtonVisibleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnHeaderRemoveButtonVisibleChanged(EventArgs e)
        {
            if(null != eq)
            {
                eq(this, e);
            }
        }

        /// <summary>
        /// Indicates the table column header shows an expand button.
        /// </summary>
        [Category("Display")]
        [DefaultValue(false)]
        [Description("Indicates the table column header shows an expand button.")]
        [Browsable(true)]
        public bool HeaderExpandButtonVisible
        {
            get
            {
                return m_resultsGrid.HeaderExpandButtonVisible;
            }
            set
            {
                if(m_resultsGrid.HeaderExpandButtonVisible != value)
                {
                    m_resultsGrid.HeaderExpandButtonVisible = value;
                    // Unlike the remove button, no RealignControls or RefreshTable call follows,
                    // so any change to the grid's appearance depends on the grid's own setter.
                    OnHeaderExpandButtonVisibleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the HeaderExpandButtonVisible property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the HeaderExpandButtonVisible property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler HeaderExpandButtonVisibleChanged
        {
            add { er += value; }
            remove { er -= value; }
        }

        /// <summary>
        /// Raises the HeaderExpandButtonVisibleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnHeaderExpandButtonVisibleChanged(EventArgs e)
        {
            if(null != er)
            {
                er(this, e);
            }
        }

        /// <summary>
        /// Indicates whether the column headers are visible.
        /// </summary>
        [Category("Display")]
        [DefaultValue(true)]
        [Description("Indicates whether the column headers are visible.")]
        [Browsable(true)]
        public bool HeadersVisible
        {
            get
            {
                return m_resultsGrid.ColumnHeadersVisible;
            }
            set
            {
                if(m_resultsGrid.ColumnHeadersVisible != value)
                {
                    // ColumnHeadersVisible is the grid's own state, so this control keeps no
                    // separate field for it.
                    m_resultsGrid.ColumnHeadersVisible = value;
                    m_resultsGrid.RefreshTable();
                    OnHeadersVisibleChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the HeadersVisible property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the HeadersVisible property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler HeadersVisibleChanged
        {
            add { es += value; }
            remove { es -= value; }
        }

        /// <summary>
        /// Raises the HeadersVisibleChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnHeadersVisibleChanged(EventArgs e)
        {
            if(null != es)
            {
                es(this, e);
            }
        }

        /// <summary>
        /// Indicates the Font used for the column headers.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(typeof(Font), "Microsoft Sans Serif, 8.25pt")]
        [Description("Indicates the Font used for the column headers.")]
        [Browsable(true)]
        public Font HeaderFont
        {
            get
            {
                return m_resultsGrid.HeaderFont;
            }
            set
            {
                // A null value makes Equals return false, so null would be passed to both the grid
                // and the rename box. An equal font given as a new instance is ignored.
                if(!m_resultsGrid.HeaderFont.Equals(value))
                {
                    m_resultsGrid.HeaderFont = value;
                    // The rename text box is kept on the same font as the headers so that an
                    // in-place rename lines up with the header text it edits.
                    m_renameTextBox.Font = value;
                    // The grid does not redraw itself when its header font, colours or visibility
                    // change, so every header setter calls RefreshTable before raising its event.
                    m_resultsGrid.RefreshTable();
                    OnHeaderFontChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the HeaderFont property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the HeaderFont property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler HeaderFontChanged
        {
            add { et += value; }
            remove { et -= value; }
        }

        /// <summary>
        /// Raises the HeaderFontChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnHeaderFontChanged(EventArgs e)
        {
            if(null != et)
            {
                et(this, e);
            }
        }

        /// <summary>
        /// Indicates the background color of the column header area.
        /// </summary>
        [Category("Color")]
        [DefaultValue(typeof(Color), "Control")]
        [Description("Indicates the background color of the column header area.")]
        [Browsable(true)]
        public Color HeaderBackColor
        {
            get
            {
                return m_resultsGrid.HeaderBackColor;
            }
            set
            {
                // This compares by ARGB value, the same as the caption colour setters.
                if (m_resultsGrid.HeaderBackColor.ToArgb() != value.ToArgb())
                {
                    m_resultsGrid.HeaderBackColor = value;
                    m_resultsGrid.RefreshTable();
                    OnHeaderBackColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the HeaderBackColor property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the HeaderBackColor property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler HeaderBackColorChanged
        {
            add { eu += value; }
            remove { eu -= value; }
        }

        /// <summary>
        /// Raises the HeaderBackColorChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnHeaderBackColorChanged(EventArgs e)
        {
            if(null != eu)
            {
                eu(this, e);
            }
        }

        /// <summary>
        /// Indicates the foreground color of the column headers.
        /// </summary>
        [Category("Color")]
        [DefaultValue(typeof(Color), "ControlText")]
        [Description("Indicates the foreground color of the column headers.")]
        [Browsable(true)]
        public Color HeaderForeColor
        {
            get
            {
                return m_resultsGrid.HeaderForeColor;
            }
            set
            {
                if (m_resultsGrid.HeaderForeColor.ToArgb() != value.ToArgb())
                {
                    m_resultsGrid.HeaderForeColor = value;
                    m_resultsGrid.RefreshTable();
                    OnHeaderForeColorChanged(new EventArgs());
                }
            }
        }

        /// <summary>
        /// Occurs when the HeaderForeColor property on the results table changes.
        /// </summary>
        [Category("Property Changed")]
        [Description("Occurs when the HeaderForeColor property on the results table changes.")]
        [Browsable(true)]
        public event EventHandler HeaderForeColorChanged
        {
            add { ev += value; }
            remove { ev -= value; }
        }

        /// <summary>
        /// Raises the HeaderForeColorChanged event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnHeaderForeColorChanged(EventArgs e)
        {
            if(null != ev)
            {
                ev(this, e);
            }
        }
    }
}
