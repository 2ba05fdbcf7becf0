/*
 * Runs a modal dialog for editing one results-table column's caption, width, formatting and
 * alignment. The caller passes current values to the constructor, shows the dialog and, after OK,
 * reads the same properties back. Width comes in as pixels, is shown as a character count clamped
 * to the up-down range of 1 to 255, and is returned by multiplying back by the per-character
 * width. Date-time and numeric format strings live in two fields that share one text box, switched
 * by a drop-down. UpdateEnable keeps the enabled state of the controls in step with the column
 * name and the chosen radio buttons after each change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using static Agilent.TMFramework.ResultsManagement.Results;

namespace Agilent.TMFramework.ResultsVisualization {
	/// <summary>
	/// Summary description for ResultsTableColumnPropertiesDialog.
	/// </summary>
	internal partial class ResultsTableColumnPropertiesDialog : System.Windows.Forms.Form {
		/// <summary>
		/// Indexes into the format-kind drop-down; FormatTextChanged and
		/// FormatKindSelectedIndexChanged use them to pick which stored format string the text box
		/// edits.
		/// </summary>
		private const int c_dateTimeChoice = 0;
		private const int c_numericChoice = 1;
		private const int c_enumerationChoice = 2;
		/// <summary>
		/// A column with this name gets the whole formatting group disabled by UpdateEnable.
		/// </summary>
		private const string c_useColumn = "Use";
		/// <summary>
		/// Form size captured at the end of the constructor and reapplied in OnLoad.
		/// </summary>
		private int m_height, m_width;
		/// <summary>
		/// Both strings persist while the user switches the drop-down, so each kind keeps its own
		/// text.
		/// </summary>
		private string m_numericFormat, m_dateTimeFormat;
		private string m_columnName = null;
		/// <summary>
		/// Base window caption from the designer; ColumnName rebuilds the caption from it so the
		/// name is never appended twice.
		/// </summary>
		private string m_title = "";
		private System.Drawing.Font m_columnHeaderFont = null;
		/// <summary>
		/// Pixels per character; -1 marks it as needing recalculation after a font change.
		/// </summary>
		private decimal m_characterWidth = 0;
		/// <summary>
		/// Last pixel width given to ColumnWidth, kept so a later font change can recompute the
		/// character count.
		/// </summary>
		private int m_pixels = 0;
		/// <summary>
		/// Required designer variable.
		/// </summary>

		private System.Windows.Forms.Label m_columnWidthLabel;
		private System.Windows.Forms.NumericUpDown m_widthText;
		private System.Windows.Forms.Label m_widthCharactersLabel;
		private System.Windows.Forms.Label m_columnNameLabel;
		private System.Windows.Forms.TextBox m_columnCaptionText;
		private System.Windows.Forms.GroupBox m_formattingChoices;
		private System.Windows.Forms.Panel m_formattingOptionsPanel;
		private System.Windows.Forms.RadioButton m_defaultFormattingOption;
		private System.Windows.Forms.RadioButton m_customFormattingOption;
		private System.Windows.Forms.ComboBox m_formatKind;
		private System.Windows.Forms.TextBox m_formatText;
		private System.Windows.Forms.GroupBox m_separator1;
		private System.Windows.Forms.CheckBox m_conciseOption;
		private System.Windows.Forms.GroupBox m_separator2;
		private System.Windows.Forms.Panel m_alignmentPanel;
		private System.Windows.Forms.Label m_alignmentLabel;
		private System.Windows.Forms.RadioButton m_leftJustifyOption;
		private System.Windows.Forms.RadioButton m_centerJustifyOption;
		private System.Windows.Forms.RadioButton m_rightJustifyOption;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.CheckBox m_useValueFieldDecorationOption;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		// Constructor...
		// ==============
		public ResultsTableColumnPropertiesDialog(string name, string caption, 
			System.Drawing.Font headerFont, int columnWidth,
			HorizontalAlignment alignment, string dateTimeFormat, string numericFormat, bool useValueFieldDecorations, bool verbose) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Remember the title of this dialog box - used later when truncating it for long names...
			// ==========================================================
			m_title = Text;

			// Set the initial character width...
			// ==================================
			m_characterWidth = -1;

			// Indirectly changes the caption of the dialog box...
			// ===================================================
			ColumnName = name;

			// The caption setter stores the text untrimmed; only the getter trims.
			ColumnCaption = caption;

			// Set column width and format...Order is important here. 
			// The string format values contribute to the previous calculation of the 
			// character widths and therefore the column width...
			// ==========================================
			ColumnWidth = columnWidth;

			// Must follow ColumnWidth: the font setter recomputes the character count from the
			// m_pixels that ColumnWidth just stored. For example, 120 pixels at 8 pixels per
			// character shows 15.
			ColumnHeaderFont = headerFont;

			// Set before the formats. If true it checks the default radio, but a non-empty format
			// then checks the custom radio, which unchecks default in the same panel, so a
			// supplied format wins.
			UseValueFieldDecorations = useValueFieldDecorations;
			DateTimeFormat = dateTimeFormat;
			NumericFormat = numericFormat;

			Verbose = verbose;

			Alignment = alignment;

			// The getter returns "" unless the custom radio is checked. Changing the index fires
			// FormatKindSelectedIndexChanged, which loads the matching stored string into the text
			// box. With no format given, the date-time kind is shown.
			if (DateTimeFormat.Length > 0) {
				m_formatKind.SelectedIndex = c_dateTimeChoice;
			} else if (NumericFormat.Length > 0) {
				m_formatKind.SelectedIndex = c_numericChoice;
			} else {
				m_formatKind.SelectedIndex = c_dateTimeChoice;
			}

			// Captured after every setter has run, so OnLoad can restore exactly this size.
			m_height = Height;
			m_width = Width;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only managed disposal releases the designer container; the base call runs in both
			// cases.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsTableColumnPropertiesDialog));
            this.m_columnWidthLabel = new System.Windows.Forms.Label();
            this.m_widthText = new System.Windows.Forms.NumericUpDown();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_columnNameLabel = new System.Windows.Forms.Label();
            this.m_columnCaptionText = new System.Windows.Forms.TextBox();
            this.m_formattingChoices = new System.Windows.Forms.GroupBox();
            this.m_formattingOptionsPanel = new System.Windows.Forms.Panel();
            this.m_useValueFieldDecorationOption = new System.Windows.Forms.CheckBox();
            this.m_defaultFormattingOption = new System.Windows.Forms.RadioButton();
            this.m_customFormattingOption = new System.Windows.Forms.RadioButton();
            this.m_formatKind = new System.Windows.Forms.ComboBox();
            this.m_formatText = new System.Windows.Forms.TextBox();
            this.m_separator1 = new System.Windows.Forms.GroupBox();
            this.m_conciseOption = new System.Windows.Forms.CheckBox();
            this.m_separator2 = new System.Windows.Forms.GroupBox();
            this.m_alignmentPanel = new System.Windows.Forms.Panel();
            this.m_leftJustifyOption = new System.Windows.Forms.RadioButton();
            this.m_centerJustifyOption = new System.Windows.Forms.RadioButton();
            this.m_rightJustifyOption = new System.Windows.Forms.RadioButton();
            this.m_alignmentLabel = new System.Windows.Forms.Label();
            this.m_widthCharactersLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_widthText)).BeginInit();
            this.m_formattingChoices.SuspendLayout();
            this.m_formattingOptionsPanel.SuspendLayout();
            this.m_alignmentPanel.SuspendLayout();
            this.SuspendLayout();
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
            // m_cancelButton
            // 
            this.m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
            this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
            this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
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
            // m_columnNameLabel
            // 
            this.m_columnNameLabel.AccessibleDescription = resources.GetString("m_columnNameLabel.AccessibleDescription");
            this.m_columnNameLabel.AccessibleName = resources.GetString("m_columnNameLabel.AccessibleName");
            this.m_columnNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_columnNameLabel.Anchor")));
            this.m_columnNameLabel.AutoSize = ((bool)(resources.GetObject("m_columnNameLabel.AutoSize")));
            this.m_columnNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_columnNameLabel.Dock")));
            this.m_columnNameLabel.Enabled = ((bool)(resources.GetObject("m_columnNameLabel.Enabled")));
            this.m_columnNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_columnNameLabel.Font")));
            this.m_columnNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_columnNameLabel.Image")));
            this.m_columnNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_columnNameLabel.ImageAlign")));
            this.m_columnNameLabel.ImageIndex = ((int)(resources.GetObject("m_columnNameLabel.ImageIndex")));
            this.m_columnNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_columnNameLabel.ImeMode")));
            this.m_columnNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_columnNameLabel.Location")));
            this.m_columnNameLabel.Name = "m_columnNameLabel";
            this.m_columnNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_columnNameLabel.RightToLeft")));
            this.m_columnNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_columnNameLabel.Size")));
            this.m_columnNameLabel.TabIndex = ((int)(resources.GetObject("m_columnNameLabel.TabIndex")));
            this.m_columnNameLabel.Text = resources.GetString("m_columnNameLabel.Text");
            this.m_columnNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_columnNameLabel.TextAlign")));
            this.m_columnNameLabel.Visible = ((bool)(resources.GetObject("m_columnNameLabel.Visible")));
            // 
            // m_columnCaptionText
            // 
            this.m_columnCaptionText.AccessibleDescription = resources.GetString("m_columnCaptionText.AccessibleDescription");
            this.m_columnCaptionText.AccessibleName = resources.GetString("m_columnCaptionText.AccessibleName");
            this.m_columnCaptionText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_columnCaptionText.Anchor")));
            this.m_columnCaptionText.AutoSize = ((bool)(resources.GetObject("m_columnCaptionText.AutoSize")));
            this.m_columnCaptionText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_columnCaptionText.BackgroundImage")));
            this.m_columnCaptionText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_columnCaptionText.Dock")));
            this.m_columnCaptionText.Enabled = ((bool)(resources.GetObject("m_columnCaptionText.Enabled")));
            this.m_columnCaptionText.Font = ((System.Drawing.Font)(resources.GetObject("m_columnCaptionText.Font")));
            this.m_columnCaptionText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_columnCaptionText.ImeMode")));
            this.m_columnCaptionText.Location = ((System.Drawing.Point)(resources.GetObject("m_columnCaptionText.Location")));
            this.m_columnCaptionText.MaxLength = ((int)(resources.GetObject("m_columnCaptionText.MaxLength")));
            this.m_columnCaptionText.Multiline = ((bool)(resources.GetObject("m_columnCaptionText.Multiline")));
            this.m_columnCaptionText.Name = "m_columnCaptionText";
            this.m_columnCaptionText.PasswordChar = ((char)(resources.GetObject("m_columnCaptionText.PasswordChar")));
            this.m_columnCaptionText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_columnCaptionText.RightToLeft")));
            this.m_columnCaptionText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_columnCaptionText.ScrollBars")));
            this.m_columnCaptionText.Size = ((System.Drawing.Size)(resources.GetObject("m_columnCaptionText.Size")));
            this.m_columnCaptionText.TabIndex = ((int)(resources.GetObject("m_columnCaptionText.TabIndex")));
            this.m_columnCaptionText.Text = resources.GetString("m_columnCaptionText.Text");
            this.m_columnCaptionText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_columnCaptionText.TextAlign")));
            this.m_columnCaptionText.Visible = ((bool)(resources.GetObject("m_columnCaptionText.Visible")));
            this.m_columnCaptionText.WordWrap = ((bool)(resources.GetObject("m_columnCaptionText.WordWrap")));
            // 
            // m_formattingChoices
            // 
            this.m_formattingChoices.AccessibleDescription = resources.GetString("m_formattingChoices.AccessibleDescription");
            this.m_formattingChoices.AccessibleName = resources.GetString("m_formattingChoices.AccessibleName");
            this.m_formattingChoices.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_formattingChoices.Anchor")));
            this.m_formattingChoices.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_formattingChoices.BackgroundImage")));
            this.m_formattingChoices.Controls.Add(this.m_formattingOptionsPanel);
            this.m_formattingChoices.Controls.Add(this.m_separator1);
            this.m_formattingChoices.Controls.Add(this.m_conciseOption);
            this.m_formattingChoices.Controls.Add(this.m_separator2);
            this.m_formattingChoices.Controls.Add(this.m_alignmentPanel);
            this.m_formattingChoices.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_formattingChoices.Dock")));
            this.m_formattingChoices.Enabled = ((bool)(resources.GetObject("m_formattingChoices.Enabled")));
            this.m_formattingChoices.Font = ((System.Drawing.Font)(resources.GetObject("m_formattingChoices.Font")));
            this.m_formattingChoices.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_formattingChoices.ImeMode")));
            this.m_formattingChoices.Location = ((System.Drawing.Point)(resources.GetObject("m_formattingChoices.Location")));
            this.m_formattingChoices.Name = "m_formattingChoices";
            this.m_formattingChoices.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_formattingChoices.RightToLeft")));
            this.m_formattingChoices.Size = ((System.Drawing.Size)(resources.GetObject("m_formattingChoices.Size")));
            this.m_formattingChoices.TabIndex = ((int)(resources.GetObject("m_formattingChoices.TabIndex")));
            this.m_formattingChoices.TabStop = false;
            this.m_formattingChoices.Text = resources.GetString("m_formattingChoices.Text");
            this.m_formattingChoices.Visible = ((bool)(resources.GetObject("m_formattingChoices.Visible")));
            // 
            // m_formattingOptionsPanel
            // 
            this.m_formattingOptionsPanel.AccessibleDescription = resources.GetString("m_formattingOptionsPanel.AccessibleDescription");
            this.m_formattingOptionsPanel.AccessibleName = resources.GetString("m_formattingOptionsPanel.AccessibleName");
            this.m_formattingOptionsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_formattingOptionsPanel.Anchor")));
            this.m_formattingOptionsPanel.AutoScroll = ((bool)(resources.GetObject("m_formattingOptionsPanel.AutoScroll")));
            this.m_formattingOptionsPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_formattingOptionsPanel.AutoScrollMargin")));
            this.m_formattingOptionsPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_formattingOptionsPanel.AutoScrollMinSize")));
            this.m_formattingOptionsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_formattingOptionsPanel.BackgroundImage")));
            this.m_formattingOptionsPanel.Controls.Add(this.m_useValueFieldDecorationOption);
            this.m_formattingOptionsPanel.Controls.Add(this.m_defaultFormattingOption);
            this.m_formattingOptionsPanel.Controls.Add(this.m_customFormattingOption);
            this.m_formattingOptionsPanel.Controls.Add(this.m_formatKind);
            this.m_formattingOptionsPanel.Controls.Add(this.m_formatText);
            this.m_formattingOptionsPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_formattingOptionsPanel.Dock")));
            this.m_formattingOptionsPanel.Enabled = ((bool)(resources.GetObject("m_formattingOptionsPanel.Enabled")));
            this.m_formattingOptionsPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_formattingOptionsPanel.Font")));
            this.m_formattingOptionsPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_formattingOptionsPanel.ImeMode")));
            this.m_formattingOptionsPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_formattingOptionsPanel.Location")));
            this.m_formattingOptionsPanel.Name = "m_formattingOptionsPanel";
            this.m_formattingOptionsPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_formattingOptionsPanel.RightToLeft")));
            this.m_formattingOptionsPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_formattingOptionsPanel.Size")));
            this.m_formattingOptionsPanel.TabIndex = ((int)(resources.GetObject("m_formattingOptionsPanel.TabIndex")));
            this.m_formattingOptionsPanel.Text = resources.GetString("m_formattingOptionsPanel.Text");
            this.m_formattingOptionsPanel.Visible = ((bool)(resources.GetObject("m_formattingOptionsPanel.Visible")));
            // 
            // m_useValueFieldDecorationOption
            // 
            this.m_useValueFieldDecorationOption.AccessibleDescription = resources.GetString("m_useValueFieldDecorationOption.AccessibleDescription");
            this.m_useValueFieldDecorationOption.AccessibleName = resources.GetString("m_useValueFieldDecorationOption.AccessibleName");
            this.m_useValueFieldDecorationOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_useValueFieldDecorationOption.Anchor")));
            this.m_useValueFieldDecorationOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_useValueFieldDecorationOption.Appearance")));
            this.m_useValueFieldDecorationOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_useValueFieldDecorationOption.BackgroundImage")));
            this.m_useValueFieldDecorationOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_useValueFieldDecorationOption.CheckAlign")));
            this.m_useValueFieldDecorationOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_useValueFieldDecorationOption.Dock")));
            this.m_useValueFieldDecorationOption.Enabled = ((bool)(resources.GetObject("m_useValueFieldDecorationOption.Enabled")));
            this.m_useValueFieldDecorationOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_useValueFieldDecorationOption.FlatStyle")));
            this.m_useValueFieldDecorationOption.Font = ((System.Drawing.Font)(resources.GetObject("m_useValueFieldDecorationOption.Font")));
            this.m_useValueFieldDecorationOption.Image = ((System.Drawing.Image)(resources.GetObject("m_useValueFieldDecorationOption.Image")));
            this.m_useValueFieldDecorationOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_useValueFieldDecorationOption.ImageAlign")));
            this.m_useValueFieldDecorationOption.ImageIndex = ((int)(resources.GetObject("m_useValueFieldDecorationOption.ImageIndex")));
            this.m_useValueFieldDecorationOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_useValueFieldDecorationOption.ImeMode")));
            this.m_useValueFieldDecorationOption.Location = ((System.Drawing.Point)(resources.GetObject("m_useValueFieldDecorationOption.Location")));
            this.m_useValueFieldDecorationOption.Name = "m_useValueFieldDecorationOption";
            this.m_useValueFieldDecorationOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_useValueFieldDecorationOption.RightToLeft")));
            this.m_useValueFieldDecorationOption.Size = ((System.Drawing.Size)(resources.GetObject("m_useValueFieldDecorationOption.Size")));
            this.m_useValueFieldDecorationOption.TabIndex = ((int)(resources.GetObject("m_useValueFieldDecorationOption.TabIndex")));
            this.m_useValueFieldDecorationOption.Text = resources.GetString("m_useValueFieldDecorationOption.Text");
            this.m_useValueFieldDecorationOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_useValueFieldDecorationOption.TextAlign")));
            this.m_useValueFieldDecorationOption.Visible = ((bool)(resources.GetObject("m_useValueFieldDecorationOption.Visible")));
            // 
            // m_defaultFormattingOption
            // 
            this.m_defaultFormattingOption.AccessibleDescription = resources.GetString("m_defaultFormattingOption.AccessibleDescription");
            this.m_defaultFormattingOption.AccessibleName = resources.GetString("m_defaultFormattingOption.AccessibleName");
            this.m_defaultFormattingOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_defaultFormattingOption.Anchor")));
            this.m_defaultFormattingOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_defaultFormattingOption.Appearance")));
            this.m_defaultFormattingOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_defaultFormattingOption.BackgroundImage")));
            this.m_defaultFormattingOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_defaultFormattingOption.CheckAlign")));
            this.m_defaultFormattingOption.Checked = true;
            this.m_defaultFormattingOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_defaultFormattingOption.Dock")));
            this.m_defaultFormattingOption.Enabled = ((bool)(resources.GetObject("m_defaultFormattingOption.Enabled")));
            this.m_defaultFormattingOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_defaultFormattingOption.FlatStyle")));
            this.m_defaultFormattingOption.Font = ((System.Drawing.Font)(resources.GetObject("m_defaultFormattingOption.Font")));
            this.m_defaultFormattingOption.Image = ((System.Drawing.Image)(resources.GetObject("m_defaultFormattingOption.Image")));
            this.m_defaultFormattingOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_defaultFormattingOption.ImageAlign")));
            this.m_defaultFormattingOption.ImageIndex = ((int)(resources.GetObject("m_defaultFormattingOption.ImageIndex")));
            this.m_defaultFormattingOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_defaultFormattingOption.ImeMode")));
            this.m_defaultFormattingOption.Location = ((System.Drawing.Point)(resources.GetObject("m_defaultFormattingOption.Location")));
            this.m_defaultFormattingOption.Name = "m_defaultFormattingOption";
            this.m_defaultFormattingOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_defaultFormattingOption.RightToLeft")));
            this.m_defaultFormattingOption.Size = ((System.Drawing.Size)(resources.GetObject("m_defaultFormattingOption.Size")));
            this.m_defaultFormattingOption.TabIndex = ((int)(resources.GetObject("m_defaultFormattingOption.TabIndex")));
            this.m_defaultFormattingOption.TabStop = true;
            this.m_defaultFormattingOption.Text = resources.GetString("m_defaultFormattingOption.Text");
            this.m_defaultFormattingOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_defaultFormattingOption.TextAlign")));
            this.m_defaultFormattingOption.Visible = ((bool)(resources.GetObject("m_defaultFormattingOption.Visible")));
            this.m_defaultFormattingOption.CheckedChanged += new System.EventHandler(this.DefaultFormattingOption_CheckedChanged);
            // 
            // m_customFormattingOption
            // 
            this.m_customFormattingOption.AccessibleDescription = resources.GetString("m_customFormattingOption.AccessibleDescription");
            this.m_customFormattingOption.AccessibleName = resources.GetString("m_customFormattingOption.AccessibleName");
            this.m_customFormattingOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_customFormattingOption.Anchor")));
            this.m_customFormattingOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_customFormattingOption.Appearance")));
            this.m_customFormattingOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_customFormattingOption.BackgroundImage")));
            this.m_customFormattingOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_customFormattingOption.CheckAlign")));
            this.m_customFormattingOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_customFormattingOption.Dock")));
            this.m_customFormattingOption.Enabled = ((bool)(resources.GetObject("m_customFormattingOption.Enabled")));
            this.m_customFormattingOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_customFormattingOption.FlatStyle")));
            this.m_customFormattingOption.Font = ((System.Drawing.Font)(resources.GetObject("m_customFormattingOption.Font")));
            this.m_customFormattingOption.Image = ((System.Drawing.Image)(resources.GetObject("m_customFormattingOption.Image")));
            this.m_customFormattingOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_customFormattingOption.ImageAlign")));
            this.m_customFormattingOption.ImageIndex = ((int)(resources.GetObject("m_customFormattingOption.ImageIndex")));
            this.m_customFormattingOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_customFormattingOption.ImeMode")));
            this.m_customFormattingOption.Location = ((System.Drawing.Point)(resources.GetObject("m_customFormattingOption.Location")));
            this.m_customFormattingOption.Name = "m_customFormattingOption";
            this.m_customFormattingOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_customFormattingOption.RightToLeft")));
            this.m_customFormattingOption.Size = ((System.Drawing.Size)(resources.GetObject("m_customFormattingOption.Size")));
            this.m_customFormattingOption.TabIndex = ((int)(resources.GetObject("m_customFormattingOption.TabIndex")));
            this.m_customFormattingOption.Text = resources.GetString("m_customFormattingOption.Text");
            this.m_customFormattingOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_customFormattingOption.TextAlign")));
            this.m_customFormattingOption.Visible = ((bool)(resources.GetObject("m_customFormattingOption.Visible")));
            this.m_customFormattingOption.CheckedChanged += new System.EventHandler(this.CustomFormattingOption_CheckedChanged);
            // 
            // m_formatKind
            // 
            this.m_formatKind.AccessibleDescription = resources.GetString("m_formatKind.AccessibleDescription");
            this.m_formatKind.AccessibleName = resources.GetString("m_formatKind.AccessibleName");
            this.m_formatKind.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_formatKind.Anchor")));
            this.m_formatKind.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_formatKind.BackgroundImage")));
            this.m_formatKind.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_formatKind.Dock")));
            this.m_formatKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_formatKind.Enabled = ((bool)(resources.GetObject("m_formatKind.Enabled")));
            this.m_formatKind.Font = ((System.Drawing.Font)(resources.GetObject("m_formatKind.Font")));
            this.m_formatKind.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_formatKind.ImeMode")));
            this.m_formatKind.IntegralHeight = ((bool)(resources.GetObject("m_formatKind.IntegralHeight")));
            this.m_formatKind.ItemHeight = ((int)(resources.GetObject("m_formatKind.ItemHeight")));
            this.m_formatKind.Items.AddRange(new object[] {
            resources.GetString("m_formatKind.Items"),
            resources.GetString("m_formatKind.Items1")});
            this.m_formatKind.Location = ((System.Drawing.Point)(resources.GetObject("m_formatKind.Location")));
            this.m_formatKind.MaxDropDownItems = ((int)(resources.GetObject("m_formatKind.MaxDropDownItems")));
            this.m_formatKind.MaxLength = ((int)(resources.GetObject("m_formatKind.MaxLength")));
            this.m_formatKind.Name = "m_formatKind";
            this.m_formatKind.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_formatKind.RightToLeft")));
            this.m_formatKind.Size = ((System.Drawing.Size)(resources.GetObject("m_formatKind.Size")));
            this.m_formatKind.TabIndex = ((int)(resources.GetObject("m_formatKind.TabIndex")));
            this.m_formatKind.Text = resources.GetString("m_formatKind.Text");
            this.m_formatKind.Visible = ((bool)(resources.GetObject("m_formatKind.Visible")));
            this.m_formatKind.SelectedIndexChanged += new System.EventHandler(this.FormatKindSelectedIndexChanged);
            // 
            // m_formatText
            // 
            this.m_formatText.AccessibleDescription = resources.GetString("m_formatText.AccessibleDescription");
            this.m_formatText.AccessibleName = resources.GetString("m_formatText.AccessibleName");
            this.m_formatText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_formatText.Anchor")));
            this.m_formatText.AutoSize = ((bool)(resources.GetObject("m_formatText.AutoSize")));
            this.m_formatText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_formatText.BackgroundImage")));
            this.m_formatText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_formatText.Dock")));
            this.m_formatText.Enabled = ((bool)(resources.GetObject("m_formatText.Enabled")));
            this.m_formatText.Font = ((System.Drawing.Font)(resources.GetObject("m_formatText.Font")));
            this.m_formatText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_formatText.ImeMode")));
            this.m_formatText.Location = ((System.Drawing.Point)(resources.GetObject("m_formatText.Location")));
            this.m_formatText.MaxLength = ((int)(resources.GetObject("m_formatText.MaxLength")));
            this.m_formatText.Multiline = ((bool)(resources.GetObject("m_formatText.Multiline")));
            this.m_formatText.Name = "m_formatText";
            this.m_formatText.PasswordChar = ((char)(resources.GetObject("m_formatText.PasswordChar")));
            this.m_formatText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_formatText.RightToLeft")));
            this.m_formatText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_formatText.ScrollBars")));
            this.m_formatText.Size = ((System.Drawing.Size)(resources.GetObject("m_formatText.Size")));
            this.m_formatText.TabIndex = ((int)(resources.GetObject("m_formatText.TabIndex")));
            this.m_formatText.Text = resources.GetString("m_formatText.Text");
            this.m_formatText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_formatText.TextAlign")));
            this.m_formatText.Visible = ((bool)(resources.GetObject("m_formatText.Visible")));
            this.m_formatText.WordWrap = ((bool)(resources.GetObject("m_formatText.WordWrap")));
            this.m_formatText.TextChanged += new System.EventHandler(this.FormatTextChanged);
            // 
            // m_separator1
            // 
            this.m_separator1.AccessibleDescription = resources.GetString("m_separator1.AccessibleDescription");
            this.m_separator1.AccessibleName = resources.GetString("m_separator1.AccessibleName");
            this.m_separator1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_separator1.Anchor")));
            this.m_separator1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_separator1.BackgroundImage")));
            this.m_separator1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_separator1.Dock")));
            this.m_separator1.Enabled = ((bool)(resources.GetObject("m_separator1.Enabled")));
            this.m_separator1.Font = ((System.Drawing.Font)(resources.GetObject("m_separator1.Font")));
            this.m_separator1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_separator1.ImeMode")));
            this.m_separator1.Location = ((System.Drawing.Point)(resources.GetObject("m_separator1.Location")));
            this.m_separator1.Name = "m_separator1";
            this.m_separator1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_separator1.RightToLeft")));
            this.m_separator1.Size = ((System.Drawing.Size)(resources.GetObject("m_separator1.Size")));
            this.m_separator1.TabIndex = ((int)(resources.GetObject("m_separator1.TabIndex")));
            this.m_separator1.TabStop = false;
            this.m_separator1.Text = resources.GetString("m_separator1.Text");
            this.m_separator1.Visible = ((bool)(resources.GetObject("m_separator1.Visible")));
            // 
            // m_conciseOption
            // 
            this.m_conciseOption.AccessibleDescription = resources.GetString("m_conciseOption.AccessibleDescription");
            this.m_conciseOption.AccessibleName = resources.GetString("m_conciseOption.AccessibleName");
            this.m_conciseOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_conciseOption.Anchor")));
            this.m_conciseOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_conciseOption.Appearance")));
            this.m_conciseOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_conciseOption.BackgroundImage")));
            this.m_conciseOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_conciseOption.CheckAlign")));
            this.m_conciseOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_conciseOption.Dock")));
            this.m_conciseOption.Enabled = ((bool)(resources.GetObject("m_conciseOption.Enabled")));
            this.m_conciseOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_conciseOption.FlatStyle")));
            this.m_conciseOption.Font = ((System.Drawing.Font)(resources.GetObject("m_conciseOption.Font")));
            this.m_conciseOption.Image = ((System.Drawing.Image)(resources.GetObject("m_conciseOption.Image")));
            this.m_conciseOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_conciseOption.ImageAlign")));
            this.m_conciseOption.ImageIndex = ((int)(resources.GetObject("m_conciseOption.ImageIndex")));
            this.m_conciseOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_conciseOption.ImeMode")));
            this.m_conciseOption.Location = ((System.Drawing.Point)(resources.GetObject("m_conciseOption.Location")));
            this.m_conciseOption.Name = "m_conciseOption";
            this.m_conciseOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_conciseOption.RightToLeft")));
            this.m_conciseOption.Size = ((System.Drawing.Size)(resources.GetObject("m_conciseOption.Size")));
            this.m_conciseOption.TabIndex = ((int)(resources.GetObject("m_conciseOption.TabIndex")));
            this.m_conciseOption.Text = resources.GetString("m_conciseOption.Text");
            this.m_conciseOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_conciseOption.TextAlign")));
            this.m_conciseOption.Visible = ((bool)(resources.GetObject("m_conciseOption.Visible")));
            // 
            // m_separator2
            // 
            this.m_separator2.AccessibleDescription = resources.GetString("m_separator2.AccessibleDescription");
            this.m_separator2.AccessibleName = resources.GetString("m_separator2.AccessibleName");
            this.m_separator2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_separator2.Anchor")));
            this.m_separator2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_separator2.BackgroundImage")));
            this.m_separator2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_separator2.Dock")));
            this.m_separator2.Enabled = ((bool)(resources.GetObject("m_separator2.Enabled")));
            this.m_separator2.Font = ((System.Drawing.Font)(resources.GetObject("m_separator2.Font")));
            this.m_separator2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_separator2.ImeMode")));
            this.m_separator2.Location = ((System.Drawing.Point)(resources.GetObject("m_separator2.Location")));
            this.m_separator2.Name = "m_separator2";
            this.m_separator2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_separator2.RightToLeft")));
            this.m_separator2.Size = ((System.Drawing.Size)(resources.GetObject("m_separator2.Size")));
            this.m_separator2.TabIndex = ((int)(resources.GetObject("m_separator2.TabIndex")));
            this.m_separator2.TabStop = false;
            this.m_separator2.Text = resources.GetString("m_separator2.Text");
            this.m_separator2.Visible = ((bool)(resources.GetObject("m_separator2.Visible")));
            // 
            // m_alignmentPanel
            // 
            this.m_alignmentPanel.AccessibleDescription = resources.GetString("m_alignmentPanel.AccessibleDescription");
            this.m_alignmentPanel.AccessibleName = resources.GetString("m_alignmentPanel.AccessibleName");
            this.m_alignmentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_alignmentPanel.Anchor")));
            this.m_alignmentPanel.AutoScroll = ((bool)(resources.GetObject("m_alignmentPanel.AutoScroll")));
            this.m_alignmentPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_alignmentPanel.AutoScrollMargin")));
            this.m_alignmentPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_alignmentPanel.AutoScrollMinSize")));
            this.m_alignmentPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_alignmentPanel.BackgroundImage")));
            this.m_alignmentPanel.Controls.Add(this.m_leftJustifyOption);
            this.m_alignmentPanel.Controls.Add(this.m_centerJustifyOption);
            this.m_alignmentPanel.Controls.Add(this.m_rightJustifyOption);
            this.m_alignmentPanel.Controls.Add(this.m_alignmentLabel);
            this.m_alignmentPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_alignmentPanel.Dock")));
            this.m_alignmentPanel.Enabled = ((bool)(resources.GetObject("m_alignmentPanel.Enabled")));
            this.m_alignmentPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_alignmentPanel.Font")));
            this.m_alignmentPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_alignmentPanel.ImeMode")));
            this.m_alignmentPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_alignmentPanel.Location")));
            this.m_alignmentPanel.Name = "m_alignmentPanel";
            this.m_alignmentPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_alignmentPanel.RightToLeft")));
            this.m_alignmentPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_alignmentPanel.Size")));
            this.m_alignmentPanel.TabIndex = ((int)(resources.GetObject("m_alignmentPanel.TabIndex")));
            this.m_alignmentPanel.Text = resources.GetString("m_alignmentPanel.Text");
            this.m_alignmentPanel.Visible = ((bool)(resources.GetObject("m_alignmentPanel.Visible")));
            // 
            // m_leftJustifyOption
            // 
            this.m_leftJustifyOption.AccessibleDescription = resources.GetString("m_leftJustifyOption.AccessibleDescription");
            this.m_leftJustifyOption.AccessibleName = resources.GetString("m_leftJustifyOption.AccessibleName");
            this.m_leftJustifyOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_leftJustifyOption.Anchor")));
            this.m_leftJustifyOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_leftJustifyOption.Appearance")));
            this.m_leftJustifyOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_leftJustifyOption.BackgroundImage")));
            this.m_leftJustifyOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_leftJustifyOption.CheckAlign")));
            this.m_leftJustifyOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_leftJustifyOption.Dock")));
            this.m_leftJustifyOption.Enabled = ((bool)(resources.GetObject("m_leftJustifyOption.Enabled")));
            this.m_leftJustifyOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_leftJustifyOption.FlatStyle")));
            this.m_leftJustifyOption.Font = ((System.Drawing.Font)(resources.GetObject("m_leftJustifyOption.Font")));
            this.m_leftJustifyOption.Image = ((System.Drawing.Image)(resources.GetObject("m_leftJustifyOption.Image")));
            this.m_leftJustifyOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_leftJustifyOption.ImageAlign")));
            this.m_leftJustifyOption.ImageIndex = ((int)(resources.GetObject("m_leftJustifyOption.ImageIndex")));
            this.m_leftJustifyOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_leftJustifyOption.ImeMode")));
            this.m_leftJustifyOption.Location = ((System.Drawing.Point)(resources.GetObject("m_leftJustifyOption.Location")));
            this.m_leftJustifyOption.Name = "m_leftJustifyOption";
            this.m_leftJustifyOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_leftJustifyOption.RightToLeft")));
            this.m_leftJustifyOption.Size = ((System.Drawing.Size)(resources.GetObject("m_leftJustifyOption.Size")));
            this.m_leftJustifyOption.TabIndex = ((int)(resources.GetObject("m_leftJustifyOption.TabIndex")));
            this.m_leftJustifyOption.Text = resources.GetString("m_leftJustifyOption.Text");
            this.m_leftJustifyOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_leftJustifyOption.TextAlign")));
            this.m_leftJustifyOption.Visible = ((bool)(resources.GetObject("m_leftJustifyOption.Visible")));
            // 
            // m_centerJustifyOption
            // 
            this.m_centerJustifyOption.AccessibleDescription = resources.GetString("m_centerJustifyOption.AccessibleDescription");
            this.m_centerJustifyOption.AccessibleName = resources.GetString("m_centerJustifyOption.AccessibleName");
            this.m_centerJustifyOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_centerJustifyOption.Anchor")));
            this.m_centerJustifyOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_centerJustifyOption.Appearance")));
            this.m_centerJustifyOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_centerJustifyOption.BackgroundImage")));
            this.m_centerJustifyOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_centerJustifyOption.CheckAlign")));
            this.m_centerJustifyOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_centerJustifyOption.Dock")));
            this.m_centerJustifyOption.Enabled = ((bool)(resources.GetObject("m_centerJustifyOption.Enabled")));
            this.m_centerJustifyOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_centerJustifyOption.FlatStyle")));
            this.m_centerJustifyOption.Font = ((System.Drawing.Font)(resources.GetObject("m_centerJustifyOption.Font")));
            this.m_centerJustifyOption.Image = ((System.Drawing.Image)(resources.GetObject("m_centerJustifyOption.Image")));
            this.m_centerJustifyOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_centerJustifyOption.ImageAlign")));
            this.m_centerJustifyOption.ImageIndex = ((int)(resources.GetObject("m_centerJustifyOption.ImageIndex")));
            this.m_centerJustifyOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_centerJustifyOption.ImeMode")));
            this.m_centerJustifyOption.Location = ((System.Drawing.Point)(resources.GetObject("m_centerJustifyOption.Location")));
            this.m_centerJustifyOption.Name = "m_centerJustifyOption";
            this.m_centerJustifyOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_centerJustifyOption.RightToLeft")));
            this.m_centerJustifyOption.Size = ((System.Drawing.Size)(resources.GetObject("m_centerJustifyOption.Size")));
            this.m_centerJustifyOption.TabIndex = ((int)(resources.GetObject("m_centerJustifyOption.TabIndex")));
            this.m_centerJustifyOption.Text = resources.GetString("m_centerJustifyOption.Text");
            this.m_centerJustifyOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_centerJustifyOption.TextAlign")));
            this.m_centerJustifyOption.Visible = ((bool)(resources.GetObject("m_centerJustifyOption.Visible")));
            // 
            // m_rightJustifyOption
            // 
            this.m_rightJustifyOption.AccessibleDescription = resources.GetString("m_rightJustifyOption.AccessibleDescription");
            this.m_rightJustifyOption.AccessibleName = resources.GetString("m_rightJustifyOption.AccessibleName");
            this.m_rightJustifyOption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_rightJustifyOption.Anchor")));
            this.m_rightJustifyOption.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_rightJustifyOption.Appearance")));
            this.m_rightJustifyOption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_rightJustifyOption.BackgroundImage")));
            this.m_rightJustifyOption.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rightJustifyOption.CheckAlign")));
            this.m_rightJustifyOption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_rightJustifyOption.Dock")));
            this.m_rightJustifyOption.Enabled = ((bool)(resources.GetObject("m_rightJustifyOption.Enabled")));
            this.m_rightJustifyOption.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_rightJustifyOption.FlatStyle")));
            this.m_rightJustifyOption.Font = ((System.Drawing.Font)(resources.GetObject("m_rightJustifyOption.Font")));
            this.m_rightJustifyOption.Image = ((System.Drawing.Image)(resources.GetObject("m_rightJustifyOption.Image")));
            this.m_rightJustifyOption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rightJustifyOption.ImageAlign")));
            this.m_rightJustifyOption.ImageIndex = ((int)(resources.GetObject("m_rightJustifyOption.ImageIndex")));
            this.m_rightJustifyOption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_rightJustifyOption.ImeMode")));
            this.m_rightJustifyOption.Location = ((System.Drawing.Point)(resources.GetObject("m_rightJustifyOption.Location")));
            this.m_rightJustifyOption.Name = "m_rightJustifyOption";
            this.m_rightJustifyOption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_rightJustifyOption.RightToLeft")));
            this.m_rightJustifyOption.Size = ((System.Drawing.Size)(resources.GetObject("m_rightJustifyOption.Size")));
            this.m_rightJustifyOption.TabIndex = ((int)(resources.GetObject("m_rightJustifyOption.TabIndex")));
            this.m_rightJustifyOption.Text = resources.GetString("m_rightJustifyOption.Text");
            this.m_rightJustifyOption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rightJustifyOption.TextAlign")));
            this.m_rightJustifyOption.Visible = ((bool)(resources.GetObject("m_rightJustifyOption.Visible")));
            // 
            // m_alignmentLabel
            // 
            this.m_alignmentLabel.AccessibleDescription = resources.GetString("m_alignmentLabel.AccessibleDescription");
            this.m_alignmentLabel.AccessibleName = resources.GetString("m_alignmentLabel.AccessibleName");
            this.m_alignmentLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.m_alignmentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_alignmentLabel.Anchor")));
            this.m_alignmentLabel.AutoSize = ((bool)(resources.GetObject("m_alignmentLabel.AutoSize")));
            this.m_alignmentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_alignmentLabel.Dock")));
            this.m_alignmentLabel.Enabled = ((bool)(resources.GetObject("m_alignmentLabel.Enabled")));
            this.m_alignmentLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_alignmentLabel.Font")));
            this.m_alignmentLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_alignmentLabel.Image")));
            this.m_alignmentLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_alignmentLabel.ImageAlign")));
            this.m_alignmentLabel.ImageIndex = ((int)(resources.GetObject("m_alignmentLabel.ImageIndex")));
            this.m_alignmentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_alignmentLabel.ImeMode")));
            this.m_alignmentLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_alignmentLabel.Location")));
            this.m_alignmentLabel.Name = "m_alignmentLabel";
            this.m_alignmentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_alignmentLabel.RightToLeft")));
            this.m_alignmentLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_alignmentLabel.Size")));
            this.m_alignmentLabel.TabIndex = ((int)(resources.GetObject("m_alignmentLabel.TabIndex")));
            this.m_alignmentLabel.Text = resources.GetString("m_alignmentLabel.Text");
            this.m_alignmentLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_alignmentLabel.TextAlign")));
            this.m_alignmentLabel.Visible = ((bool)(resources.GetObject("m_alignmentLabel.Visible")));
            // 
            // m_widthCharactersLabel
            // 
            this.m_widthCharactersLabel.AccessibleDescription = resources.GetString("m_widthCharactersLabel.AccessibleDescription");
            this.m_widthCharactersLabel.AccessibleName = resources.GetString("m_widthCharactersLabel.AccessibleName");
            this.m_widthCharactersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_widthCharactersLabel.Anchor")));
            this.m_widthCharactersLabel.AutoSize = ((bool)(resources.GetObject("m_widthCharactersLabel.AutoSize")));
            this.m_widthCharactersLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_widthCharactersLabel.Dock")));
            this.m_widthCharactersLabel.Enabled = ((bool)(resources.GetObject("m_widthCharactersLabel.Enabled")));
            this.m_widthCharactersLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_widthCharactersLabel.Font")));
            this.m_widthCharactersLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_widthCharactersLabel.Image")));
            this.m_widthCharactersLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_widthCharactersLabel.ImageAlign")));
            this.m_widthCharactersLabel.ImageIndex = ((int)(resources.GetObject("m_widthCharactersLabel.ImageIndex")));
            this.m_widthCharactersLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_widthCharactersLabel.ImeMode")));
            this.m_widthCharactersLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_widthCharactersLabel.Location")));
            this.m_widthCharactersLabel.Name = "m_widthCharactersLabel";
            this.m_widthCharactersLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_widthCharactersLabel.RightToLeft")));
            this.m_widthCharactersLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_widthCharactersLabel.Size")));
            this.m_widthCharactersLabel.TabIndex = ((int)(resources.GetObject("m_widthCharactersLabel.TabIndex")));
            this.m_widthCharactersLabel.Text = resources.GetString("m_widthCharactersLabel.Text");
            this.m_widthCharactersLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_widthCharactersLabel.TextAlign")));
            this.m_widthCharactersLabel.Visible = ((bool)(resources.GetObject("m_widthCharactersLabel.Visible")));
            // 
            // ResultsTableColumnPropertiesDialog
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
            this.Controls.Add(this.m_columnNameLabel);
            this.Controls.Add(this.m_columnCaptionText);
            this.Controls.Add(this.m_widthCharactersLabel);
            this.Controls.Add(this.m_columnWidthLabel);
            this.Controls.Add(this.m_widthText);
            this.Controls.Add(this.m_formattingChoices);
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
            this.Name = "ResultsTableColumnPropertiesDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            ((System.ComponentModel.ISupportInitialize)(this.m_widthText)).EndInit();
            this.m_formattingChoices.ResumeLayout(false);
            this.m_formattingOptionsPanel.ResumeLayout(false);
            this.m_alignmentPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void UpdateEnable() {
			// The decoration checkbox is also enabled only under default formatting and when the
			// column is not the value column itself. The format drop-down and text go with the
			// custom radio, and the concise option with its absence.
			m_formattingChoices.Enabled		= (m_columnName != c_useColumn);

			// Don't let the value column have another format option...
			// ========================================================
			m_useValueFieldDecorationOption.Enabled		= m_defaultFormattingOption.Checked && 
				(m_columnName != Names.Value);

			m_formatKind.Enabled = m_customFormattingOption.Checked;
			m_formatText.Enabled = m_customFormattingOption.Checked;
			m_conciseOption.Enabled = !m_customFormattingOption.Checked;
		}

		// These are called from a parent dialog in which the user chooses to check which object
		// properties are available for including in the summary table. The format and character width 
		// are chosen by this child dialog and passed back to the parent using these values...

		public string ColumnCaption {
			get {
				// Trimmed on read, so a caption of spaces comes back empty, which Ok_Click
				// rejects.
				return m_columnCaptionText.Text.Trim();
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("ColumnCaption", ResMgr.ArgumentStringCannotBeNull("ColumnCaption"));
				}
				m_columnCaptionText.Text = value;
			}
		}

		public string ColumnName {
			get {
				return m_columnName;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("ColumnName", ResMgr.ArgumentStringCannotBeNull("ColumnName"));
				}
				// Resets to the base title first so repeated calls do not stack. Name "  Gain "
				// yields title + " - Gain"; an all-space name leaves the bare title.
				Text = m_title;
				m_columnName = value.Trim();
				if (m_columnName.Length > 0) {
					Text = Text + " - " + m_columnName;
				}
			}
		}


		//===================================================================
		// The column character width and the pixel width are different concepts.
		// Column width is expressed in characters, where each character in the
		// font is given the width of the widest character. Therefore the value
		// of a column width is expressed as the number of characters that would
		// fit in a column, not a width in pixels...

		// Accordingly, we re-calculate the character width if the user changes the
		// font...

		public Font ColumnHeaderFont {
			get {
				return m_columnHeaderFont;
			}
			set {
				m_columnHeaderFont = value;
				// Invalidate...
				m_characterWidth = -1;
				// Same pixel-to-character conversion and clamping as the ColumnWidth setter, using
				// the stored pixel width.
				decimal chars = ((decimal) m_pixels) / CharacterWidth;
				if (chars < m_widthText.Minimum) chars = m_widthText.Minimum;
				if (chars > m_widthText.Maximum) chars = m_widthText.Maximum;
				m_widthText.Value = chars;
			}
		}

		public int ColumnWidth {
			get {
				// Converts the character count back to pixels, using the cached per-character
				// width as it stands.
				int i = decimal.ToInt32(m_characterWidth * m_widthText.Value);
				return i;
			}
			set {
				// Zero is allowed; it converts to 0 characters and is raised to the minimum of 1.
				if (value < 0) {
                    throw new ArgumentOutOfRangeException("Pixels", ResMgr.ColumnWidthOutOfRange);
				}
				m_pixels = value;

				// Now that we have the whole column width controlled by the occurrence of 
				// the wide character, recalculate the character_width...
				// =============================================================
				decimal chars = ((decimal) value) / CharacterWidth;
				if (chars < m_widthText.Minimum) chars = m_widthText.Minimum;
				if (chars > m_widthText.Maximum) chars = m_widthText.Maximum;
				m_widthText.Value = chars;
			}
		}

		public string DateTimeFormat {
			get {
				// Under default formatting this returns "" even if a string is stored, so callers
				// see no custom format.
				if (!m_customFormattingOption.Checked) {
					return "";
				}
				return m_dateTimeFormat;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("DateTimeFormat", ResMgr.ArgumentStringCannotBeNull("DateTimeFormat"));
				}
				// A non-empty format forces the custom radio. An empty one only selects default
				// when neither radio is checked, leaving an existing choice alone.
				m_dateTimeFormat = value.Trim();
				if (m_dateTimeFormat.Length > 0) {
					m_customFormattingOption.Checked = true;
				} else if (!m_customFormattingOption.Checked && !m_defaultFormattingOption.Checked) {
					m_defaultFormattingOption.Checked = true;
				}
				UpdateEnable();
			}
		}

		public string NumericFormat {
			get {
				// Mirrors DateTimeFormat: "" unless the custom radio is checked.
				if (!m_customFormattingOption.Checked) {
					return "";
				}
				return m_numericFormat;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("NumericFormat", ResMgr.ArgumentStringCannotBeNull("NumericFormat"));
				}
				m_numericFormat = value.Trim();
				if (m_numericFormat.Length > 0) {
					m_customFormattingOption.Checked = true;
				} else if (!m_customFormattingOption.Checked && !m_defaultFormattingOption.Checked) {
					m_defaultFormattingOption.Checked = true;
				}
				UpdateEnable();
			}
		}

		public bool UseValueFieldDecorations {
			get {
				// Decorations apply only under default formatting; with custom formatting this is
				// false whatever the checkbox shows.
				if (!m_defaultFormattingOption.Checked) {
					return false;
				}
				return m_useValueFieldDecorationOption.Checked;
			}
			set {
				// As a rule if we are told to use defaults for value fields,
				// assume we should be checked to use defaults...
				if (value) m_defaultFormattingOption.Checked = true;
				m_useValueFieldDecorationOption.Checked = value;
				UpdateEnable();
			}
		}


		public bool Verbose {
			get {
				// Stored inverted in the concise checkbox.
				return !m_conciseOption.Checked;
			}
			set {
				m_conciseOption.Checked = !value;
			}
		}

		public HorizontalAlignment Alignment {
			get {
				if (m_leftJustifyOption.Checked) {
					return HorizontalAlignment.Left;
				} else if (m_centerJustifyOption.Checked) {
					return HorizontalAlignment.Center;
				} else {
					// Right is also the result when neither Left nor Center is checked.
					return HorizontalAlignment.Right;
				}
			}
			set {
				if (value == HorizontalAlignment.Left) {
					m_leftJustifyOption.Checked = true;
				} else if (value == HorizontalAlignment.Center) {
					m_centerJustifyOption.Checked = true;
				} else {
					// Any value other than Left or Center selects right alignment.
					m_rightJustifyOption.Checked = true;
				}
			}
		}

		private void Ok_Click(object sender, System.EventArgs e) {
			string captionStr = m_columnCaptionText.Text.Trim();

			decimal width = m_widthText.Value;

			Button choice = sender as Button;
			// Only a Button sender proceeds; otherwise the dialog stays open with no message.
			if (choice == null) return;

			// An empty or all-space caption keeps the dialog open after the message.
			if (captionStr.Length == 0) {
                MessageBox.Show(this, ResMgr.EmptyColumnCaption, 
                    ResMgr.EmptyColumnCaptionMsgBoxCaption);
				return;
			}


			if (width < 1 && width > 255) {
                MessageBox.Show(this, ResMgr.ColumnCharacterWidthOutOfRange, 
                    ResMgr.ColumnCharacterWidthOutOfRangeMsgBoxCaption);
				return;
			} else {
				// Cancel needs no handler because the designer gives that button
				// DialogResult.Cancel.
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void WidthText_Enter(object sender, System.EventArgs e) {
			// Selects the current text on entry so typing replaces the number rather than
			// appending to it.
			m_widthText.Select(0, 20);
		}

		private void DefaultFormattingOption_CheckedChanged(object sender, System.EventArgs e) {
			UpdateEnable();
		}

		private void CustomFormattingOption_CheckedChanged(object sender, System.EventArgs e) {
			UpdateEnable();
		}

		private void AlternateFieldFormattingOption_CheckedChanged(object sender, System.EventArgs e) {
			UpdateEnable();
		}

		protected override void OnLoad (System.EventArgs e) {
			// Reapplies the size recorded at the end of the constructor before the base load logic
			// runs.
			Height = m_height;
			Width = m_width;

			base.OnLoad(e);
		}

		private void FormatTextChanged(object sender, System.EventArgs e) {
			// Writes the edited text, trimmed, back into whichever format the drop-down currently
			// selects. For any other index the stored formats are left untouched.
			if (m_formatKind.SelectedIndex == c_dateTimeChoice) {
				m_dateTimeFormat = m_formatText.Text.Trim();
			} else if (m_formatKind.SelectedIndex == c_numericChoice) {
				m_numericFormat = m_formatText.Text.Trim();
			}
		}

		private void FormatKindSelectedIndexChanged(object sender, System.EventArgs e) {
			if (m_formatKind.SelectedIndex == c_dateTimeChoice) {
				// Switching kinds reloads the text box, which fires FormatTextChanged and writes
				// the same string back, trimmed. Any other index shows placeholder text that
				// FormatTextChanged does not store.
				m_formatText.Text = m_dateTimeFormat;
			} else if (m_formatKind.SelectedIndex == c_numericChoice) {
				m_formatText.Text = m_numericFormat;
			} else {
				m_formatText.Text = "Not Available";
			}
		}
	}
}
