namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;

	// Designer half: creates and lays out the controls this page declares.
	public partial class SelectPrefixTemplatePage
	{
		private void InitializeComponent()
		{
			this.m_longLabel = new Label();
			this.m_shortLabel = new Label();
			this.m_comboBox = new ComboBox();
			this.m_moreInfoTextBox = new TextBox();
			this.m_linkLabel = new LinkLabel();
			this.SuspendLayout();
			this.m_longLabel.Location = new Point(20, 76);
			this.m_longLabel.Size = new Size(500, 44);
			this.m_longLabel.Text = "Select the driver to use with this instrument.";
			this.m_shortLabel.Location = new Point(20, 126);
			this.m_shortLabel.Size = new Size(500, 18);
			this.m_shortLabel.Text = "Select a prefix:";
			this.m_comboBox.Location = new Point(20, 146);
			this.m_comboBox.Size = new Size(320, 21);
			this.m_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_comboBox_SelectedIndexChanged);
			this.m_moreInfoTextBox.Location = new Point(20, 178);
			this.m_moreInfoTextBox.Size = new Size(500, 80);
			this.m_moreInfoTextBox.Multiline = true;
			this.m_moreInfoTextBox.ReadOnly = true;
			this.m_moreInfoTextBox.TabStop = false;
			this.m_linkLabel.Location = new Point(20, 266);
			this.m_linkLabel.Size = new Size(300, 18);
			this.m_linkLabel.Text = "Find instrument drivers on the web";
			this.m_linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_linkLabel_LinkClicked);
			this.Controls.AddRange(new Control[] {
				this.m_longLabel, this.m_shortLabel, this.m_comboBox, this.m_moreInfoTextBox, this.m_linkLabel});
			this.Name = "SelectPrefixTemplatePage";
			this.Size = new Size(540, 410);
			this.ResumeLayout(false);
		}
	}
}
