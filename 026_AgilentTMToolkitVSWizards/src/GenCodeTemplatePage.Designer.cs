namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;

	// Designer half: creates and lays out the controls this page declares.
	public partial class GenCodeTemplatePage
	{
		private void InitializeComponent()
		{
			this.m_addReferencesCheckBox = new CheckBox();
			this.m_projectReferencesComboBox = new ComboBox();
			this.m_launchPasteToolCheckBox = new CheckBox();
			this.m_dicLabel = new Label();
			this.m_addToClipboardTextBox = new TextBox();
			this.SuspendLayout();
			this.m_addReferencesCheckBox.Location = new Point(16, 72);
			this.m_addReferencesCheckBox.Size = new Size(200, 22);
			this.m_addReferencesCheckBox.Text = "Add references to project:";
			this.m_addReferencesCheckBox.Checked = true;
			this.m_addReferencesCheckBox.CheckedChanged += new System.EventHandler(this.m_addReferencesCheckBox_CheckedChanged);
			this.m_projectReferencesComboBox.Location = new Point(220, 72);
			this.m_projectReferencesComboBox.Size = new Size(296, 21);
			this.m_projectReferencesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_projectReferencesComboBox.SelectedIndexChanged += new System.EventHandler(this.m_projectReferencesComboBox_SelectedIndexChanged);
			this.m_launchPasteToolCheckBox.Location = new Point(16, 100);
			this.m_launchPasteToolCheckBox.Size = new Size(500, 22);
			this.m_launchPasteToolCheckBox.Text = "Open the paste-code window when the wizard finishes";
			this.m_launchPasteToolCheckBox.Checked = true;
			this.m_launchPasteToolCheckBox.CheckedChanged += new System.EventHandler(this.m_launchPasteToolCheckBox_CheckedChanged);
			this.m_dicLabel.Location = new Point(16, 126);
			this.m_dicLabel.Size = new Size(500, 18);
			this.m_dicLabel.Text = "Code that opens the driver session:";
			this.m_addToClipboardTextBox.Location = new Point(16, 144);
			this.m_addToClipboardTextBox.Size = new Size(508, 250);
			this.m_addToClipboardTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_addToClipboardTextBox.Multiline = true;
			this.m_addToClipboardTextBox.ReadOnly = true;
			this.m_addToClipboardTextBox.WordWrap = false;
			this.m_addToClipboardTextBox.ScrollBars = ScrollBars.Both;
			this.m_addToClipboardTextBox.Font = new Font(FontFamily.GenericMonospace, 8.25F);
			this.Controls.AddRange(new Control[] {
				this.m_addReferencesCheckBox, this.m_projectReferencesComboBox, this.m_launchPasteToolCheckBox,
				this.m_dicLabel, this.m_addToClipboardTextBox});
			this.Name = "GenCodeTemplatePage";
			this.Size = new Size(540, 410);
			this.ResumeLayout(false);
		}
	}
}
