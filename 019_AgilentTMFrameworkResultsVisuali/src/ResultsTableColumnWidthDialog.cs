/*
 * A modal dialog lets the user set a table column's width as a number of characters while callers
 * read and write it in pixels. ColumnWidth converts pixels to characters by dividing by
 * CharacterWidth and converts back by multiplying by m_characterWidth. Both setters clamp the
 * character count to the spin box's range of 1 to 255. The constructor sets the pixel width before
 * the header font, so the font setter can recompute the count from the stored pixel value.
 */
using System;

namespace Agilent.TMFramework.ResultsVisualization
{
    /// <summary>
    /// Dialog box that is invoked when user wants to change the width of table columns.
    /// </summary>
    internal partial class ResultsTableColumnWidthDialog : System.Windows.Forms.Form
    {
        #region private members
        private System.Windows.Forms.NumericUpDown m_widthText;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.Button m_okButton;
        private System.Drawing.Font m_columnHeaderFont = null;
        private decimal m_characterWidth = 0;
        private System.Windows.Forms.Label m_columnWidthLabel;
        private System.Windows.Forms.Label m_charactersLabel;
        private int m_height;
        private int m_width;
        /// <summary>
        /// Last pixel width given to ColumnWidth, kept so that changing the header font can
        /// recompute the character count from it.
        /// </summary>
        private int m_pixels = 0;
        private System.ComponentModel.Container components = null;

        #endregion

        #region constructors
        public ResultsTableColumnWidthDialog
            (int columnWidth, System.Drawing.Font headerFont)
        {
            InitializeComponent();

            m_characterWidth = 0 - 1;
            ColumnWidth = columnWidth;
            ColumnHeaderFont = headerFont;

            // Gives the characters label the same height and top as the width label, so the two
            // sit on one row.
            m_charactersLabel.Height = m_columnWidthLabel.Height;
            m_charactersLabel.Top = m_columnWidthLabel.Top;
            
            // The size at the end of construction is saved here and applied again in OnLoad.
            m_height = Height;
            m_width = Width;
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Indicates the font used by the column header.
        /// </summary>
        public System.Drawing.Font ColumnHeaderFont
        {
            get
            {
                return m_columnHeaderFont;
            }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("ColumnHeaderFont");
                m_columnHeaderFont = value;
                // Sets m_characterWidth to -1 before CharacterWidth is read for the new font. The
                // stored pixel width is then converted with that result and clamped like the
                // ColumnWidth setter.
                m_characterWidth = 0 - 1;
                decimal charwidth = m_pixels / CharacterWidth;
                if(charwidth < m_widthText.Minimum)
                    charwidth = m_widthText.Minimum;
                if(charwidth > m_widthText.Maximum)
                    charwidth = m_widthText.Maximum;
                m_widthText.Value = charwidth;
            } // set
        } // ColumnHeaderFont

        /// <summary>
        /// Indicates the new width of the column being changed.
        /// </summary>
        /// <remarks>
        /// This is in pixels.
        /// </remarks>
        public int ColumnWidth
        {
            get
            {
                // decimal.ToInt32 truncates toward zero, so 7 times 12.5 gives 87.5 and returns
                // 87.
                int pixels = decimal.ToInt32(m_characterWidth * m_widthText.Value);
                return pixels;
            } // get
            set
            {
                // Negative widths are rejected, while zero is accepted and clamps up to the
                // minimum of 1.
                if(value < 0)
                    throw new ArgumentOutOfRangeException
                        ("ColumnWidth", ResMgr.ColumnWidthOutOfRange);
                m_pixels = value;
                // For example, 80 pixels at 8 per character gives 10, and 3000 pixels gives 375,
                // which is clamped to 255.
                decimal charwidth = (decimal)value / CharacterWidth;
                if(charwidth < m_widthText.Minimum)
                    charwidth = m_widthText.Minimum;
                if(charwidth > m_widthText.Maximum)
                    charwidth = m_widthText.Maximum;
                m_widthText.Value = charwidth;
            } // set
        } // ColumnWidth

        // user clicks on OK, set the value
        private void Ok_Click(object sender, System.EventArgs e)
        {
            decimal width = m_widthText.Value;
            // Returns without closing when the sender is not a Button.
            if(sender as System.Windows.Forms.Button == null)
                return;
            if(width < 1 && width > 255)
            {
                System.Windows.Forms.MessageBox.Show(this,
                    ResMgr.ColumnCharacterWidthOutOfRange,
                    ResMgr.ColumnCharacterWidthOutOfRangeMsgBoxCaption);
            } // if
            else
            {
                // Setting DialogResult to OK tells the caller to read ColumnWidth; Cancel is set
                // on the cancel button by the designer code.
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            } // else
        } // Ok_Click

        // when user enters text, the text get selected
        private void WidthText_Enter(object sender, System.EventArgs e)
        {
            // Selects the first 20 characters, which covers the whole text, since values go up to
            // 255.00. Typing then replaces the old value.
            m_widthText.Select(0, 20);
        } // WidthText_Enter

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources
                = new System.Resources.ResourceManager(typeof(ResultsTableColumnWidthDialog));
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_widthText = new System.Windows.Forms.NumericUpDown();
            this.m_columnWidthLabel = new System.Windows.Forms.Label();
            this.m_charactersLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_widthText)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.AccessibleDescription
                = resources.GetString("m_cancelButton.AccessibleDescription");
            this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
            this.m_cancelButton.BackgroundImage
                = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
            this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
            this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
            this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
            this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
            this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
            this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
            this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
            this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
            this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
            this.m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
            this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
            this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
            this.m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
            // 
            // m_okButton
            // 
            this.m_okButton.AccessibleDescription = resources.GetString("m_okButton.AccessibleDescription");
            this.m_okButton.AccessibleName = resources.GetString("m_okButton.AccessibleName");
            this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
            this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
            this.m_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
            this.m_okButton.Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
            this.m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
            this.m_okButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
            this.m_okButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
            this.m_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
            this.m_okButton.ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
            this.m_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
            this.m_okButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
            this.m_okButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
            this.m_okButton.TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
            this.m_okButton.Text = resources.GetString("m_okButton.Text");
            this.m_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
            this.m_okButton.Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
            this.m_okButton.Click += new System.EventHandler(this.Ok_Click);
            // 
            // m_widthText
            // 
            this.m_widthText.AccessibleDescription = resources.GetString("m_widthText.AccessibleDescription");
            this.m_widthText.AccessibleName = resources.GetString("m_widthText.AccessibleName");
            this.m_widthText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_widthText.Anchor")));
            this.m_widthText.DecimalPlaces = 2;
            this.m_widthText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_widthText.Dock")));
            this.m_widthText.Enabled = ((bool)(resources.GetObject("m_widthText.Enabled")));
            this.m_widthText.Font = ((System.Drawing.Font)(resources.GetObject("m_widthText.Font")));
            this.m_widthText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_widthText.ImeMode")));
            this.m_widthText.Location = ((System.Drawing.Point)(resources.GetObject("m_widthText.Location")));
            this.m_widthText.Maximum = new decimal(new int[] {
                                                                 255,
                                                                 0,
                                                                 0,
                                                                 0});
            this.m_widthText.Minimum = new decimal(new int[] {
                                                                 1,
                                                                 0,
                                                                 0,
                                                                 0});
            this.m_widthText.Name = "m_widthText";
            this.m_widthText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_widthText.RightToLeft")));
            this.m_widthText.Size = ((System.Drawing.Size)(resources.GetObject("m_widthText.Size")));
            this.m_widthText.TabIndex = ((int)(resources.GetObject("m_widthText.TabIndex")));
            this.m_widthText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_widthText.TextAlign")));
            this.m_widthText.ThousandsSeparator = ((bool)(resources.GetObject("m_widthText.ThousandsSeparator")));
            this.m_widthText.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_widthText.UpDownAlign")));
            this.m_widthText.Value = new decimal(new int[] {
                                                               1,
                                                               0,
                                                               0,
                                                               0});
            this.m_widthText.Visible = ((bool)(resources.GetObject("m_widthText.Visible")));
            this.m_widthText.Enter += new System.EventHandler(this.WidthText_Enter);
            // 
            // m_columnWidthLabel
            // 
            this.m_columnWidthLabel.AccessibleDescription = resources.GetString("m_columnWidthLabel.AccessibleDescription");
            this.m_columnWidthLabel.AccessibleName = resources.GetString("m_columnWidthLabel.AccessibleName");
            this.m_columnWidthLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_columnWidthLabel.Anchor")));
            this.m_columnWidthLabel.AutoSize = ((bool)(resources.GetObject("m_columnWidthLabel.AutoSize")));
            this.m_columnWidthLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_columnWidthLabel.Dock")));
            this.m_columnWidthLabel.Enabled = ((bool)(resources.GetObject("m_columnWidthLabel.Enabled")));
            this.m_columnWidthLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_columnWidthLabel.Font")));
            this.m_columnWidthLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_columnWidthLabel.Image")));
            this.m_columnWidthLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_columnWidthLabel.ImageAlign")));
            this.m_columnWidthLabel.ImageIndex = ((int)(resources.GetObject("m_columnWidthLabel.ImageIndex")));
            this.m_columnWidthLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_columnWidthLabel.ImeMode")));
            this.m_columnWidthLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_columnWidthLabel.Location")));
            this.m_columnWidthLabel.Name = "m_columnWidthLabel";
            this.m_columnWidthLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_columnWidthLabel.RightToLeft")));
            this.m_columnWidthLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_columnWidthLabel.Size")));
            this.m_columnWidthLabel.TabIndex = ((int)(resources.GetObject("m_columnWidthLabel.TabIndex")));
            this.m_columnWidthLabel.Text = resources.GetString("m_columnWidthLabel.Text");
            this.m_columnWidthLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_columnWidthLabel.TextAlign")));
            this.m_columnWidthLabel.Visible = ((bool)(resources.GetObject("m_columnWidthLabel.Visible")));
            // 
            // m_charactersLabel
            // 
            this.m_charactersLabel.AccessibleDescription = resources.GetString("m_charactersLabel.AccessibleDescription");
            this.m_charactersLabel.AccessibleName = resources.GetString("m_charactersLabel.AccessibleName");
            this.m_charactersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_charactersLabel.Anchor")));
            this.m_charactersLabel.AutoSize = ((bool)(resources.GetObject("m_charactersLabel.AutoSize")));
            this.m_charactersLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_charactersLabel.Dock")));
            this.m_charactersLabel.Enabled = ((bool)(resources.GetObject("m_charactersLabel.Enabled")));
            this.m_charactersLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_charactersLabel.Font")));
            this.m_charactersLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_charactersLabel.Image")));
            this.m_charactersLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_charactersLabel.ImageAlign")));
            this.m_charactersLabel.ImageIndex = ((int)(resources.GetObject("m_charactersLabel.ImageIndex")));
            this.m_charactersLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_charactersLabel.ImeMode")));
            this.m_charactersLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_charactersLabel.Location")));
            this.m_charactersLabel.Name = "m_charactersLabel";
            this.m_charactersLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_charactersLabel.RightToLeft")));
            this.m_charactersLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_charactersLabel.Size")));
            this.m_charactersLabel.TabIndex = ((int)(resources.GetObject("m_charactersLabel.TabIndex")));
            this.m_charactersLabel.Text = resources.GetString("m_charactersLabel.Text");
            this.m_charactersLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_charactersLabel.TextAlign")));
            this.m_charactersLabel.Visible = ((bool)(resources.GetObject("m_charactersLabel.Visible")));
            // 
            // ResultsTableColumnWidthDialog
            // 
            this.AcceptButton = this.m_okButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.m_charactersLabel);
            this.Controls.Add(this.m_columnWidthLabel);
            this.Controls.Add(this.m_widthText);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "ResultsTableColumnWidthDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            ((System.ComponentModel.ISupportInitialize)(this.m_widthText)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
          // Applies the size saved at the end of the constructor before the base load runs.
          Height = m_height;
          Width = m_width;

          base.OnLoad (e);
        }
    }
}
