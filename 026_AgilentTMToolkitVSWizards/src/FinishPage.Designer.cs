namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;

	// Designer half: creates and lays out the controls this page declares.
	internal partial class FinishPage
	{
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "FinishPage";
			this.ResumeLayout(false);
		}
	}
}
