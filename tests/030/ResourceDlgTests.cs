/*
 * Sets a VISA-style resource name on a ResourceDlg, shows the dialog, and checks that the same
 * name reads back unchanged.
 */
using Agilent.TMToolkit.Apps;
using Xunit;

namespace Tests.P030
{
    public class ResourceDlgTests
    {
        [Fact]
        public void ResourceNameRoundTripsThroughTheTextBox()
        {
            using (ResourceDlg dlg = new ResourceDlg())
            {
                dlg.ResourceName = "GPIB0::22::INSTR";
                dlg.Show();
                Assert.Equal("GPIB0::22::INSTR", dlg.ResourceName);
            }
        }
    }
}
