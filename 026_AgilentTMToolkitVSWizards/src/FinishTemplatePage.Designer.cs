namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;

	// Designer half: creates and lays out the controls this page declares.
	public partial class FinishTemplatePage
	{
		private void InitializeComponent()
		{
			this.m_summaryLabel = new Label();
			this.m_summaryTextBox = new TextBox();
			this.SuspendLayout();
			this.m_summaryLabel.Location = new Point(16, 72);
			this.m_summaryLabel.Size = new Size(500, 18);
			this.m_summaryLabel.Text = "When you click Finish, the wizard will:";
			this.m_summaryTextBox.Location = new Point(16, 92);
			this.m_summaryTextBox.Size = new Size(508, 300);
			this.m_summaryTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.m_summaryTextBox.Multiline = true;
			this.m_summaryTextBox.ReadOnly = true;
			this.m_summaryTextBox.ScrollBars = ScrollBars.Vertical;
			this.m_summaryTextBox.TabStop = false;
			this.Controls.AddRange(new Control[] { this.m_summaryLabel, this.m_summaryTextBox });
			this.Name = "FinishTemplatePage";
			this.Size = new Size(540, 410);
			this.ResumeLayout(false);
		}
	}
}
