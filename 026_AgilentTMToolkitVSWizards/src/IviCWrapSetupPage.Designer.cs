namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;

	// Designer half: creates and lays out the controls this page declares.
	internal partial class IviCWrapSetupPage
	{
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "IviCWrapSetupPage";
			this.ResumeLayout(false);
		}
	}
}
