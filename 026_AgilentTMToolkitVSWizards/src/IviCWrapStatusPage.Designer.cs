namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;

	// Designer half: creates and lays out the controls this page declares.
	internal partial class IviCWrapStatusPage
	{
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Name = "IviCWrapStatusPage";
			this.ResumeLayout(false);
		}
	}
}
