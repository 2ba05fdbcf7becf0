/*
 * Shows the advanced settings dialog and checks the item counts the test expects in its two combo
 * boxes. Pressing its accept button must leave DialogResult set to OK.
 */
using System.Windows.Forms;
using PtpViewControl;
using Xunit;

namespace Tests.P017
{
    public class AdvancedSettingsDialogTests
    {
        [Fact]
        public void OpensWithTheClockListsAndUpdateAccepts()
        {
            using (AdvancedSettingsDialog dlg = new AdvancedSettingsDialog())
            {
                dlg.Show();
                Assert.Equal(19, dlg.ClockAccuracyComboBox.Items.Count);
                Assert.Equal(8, dlg.TimeSourceComboBox.Items.Count);
                ((IButtonControl)dlg.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
        }
    }
}
