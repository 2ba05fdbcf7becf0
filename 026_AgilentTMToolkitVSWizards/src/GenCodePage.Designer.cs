namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;

	// Designer half: the session-factory check box goes in the extra row the base page leaves
	// below its paste-tool check box.
	internal partial class GenCodePage
	{
		private void InitializeComponent()
		{
			this.m_useSessionFactoryCheckBox = new CheckBox();
			this.SuspendLayout();
			this.ExtraSpaceBetweenLaunchToolAndPreviewLabel = true;
			this.m_useSessionFactoryCheckBox.Location = new Point(16, 124);
			this.m_useSessionFactoryCheckBox.Size = new Size(500, 22);
			this.m_useSessionFactoryCheckBox.Text = "Open the session through the IVI session factory";
			this.m_useSessionFactoryCheckBox.CheckedChanged += new System.EventHandler(this.m_useSessionFactoryCheckBox_CheckedChanged);
			this.Controls.Add(this.m_useSessionFactoryCheckBox);
			this.Name = "GenCodePage";
			this.ResumeLayout(false);
		}
	}
}
