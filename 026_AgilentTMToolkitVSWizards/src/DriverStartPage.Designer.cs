namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;

	// Designer half: creates and lays out the controls this page declares.
	internal partial class DriverStartPage
	{
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.TitleText = "New Driver Session Wizard";
			this.Name = "DriverStartPage";
			this.ResumeLayout(false);
		}
	}
}
