using System;
using System.Windows.Forms;
using PtpViewControl;

namespace Examples
{
    // Opens the PTP advanced settings dialog as a caller would, presses Update after a moment
    // (or waits for the user with "wait") and prints what the caller reads back.
    public static class P017
    {
        public static void Run(string[] args)
        {
            AdvancedSettingsDialog dlg = new AdvancedSettingsDialog();
            dlg.DomainTextBox.Text = "0";
            dlg.Priority1TextBox.Text = "128";
            dlg.ClockAccuracyComboBox.SelectedIndex = 0;
            dlg.TimeSourceComboBox.SelectedIndex = 0;
            if (Array.IndexOf(args, "wait") < 0)
            {
                Timer t = new Timer { Interval = 1500 };
                t.Tick += delegate { t.Stop(); ((IButtonControl)dlg.AcceptButton).PerformClick(); };
                t.Start();
            }
            DialogResult r = dlg.ShowDialog();
            Console.WriteLine("result: " + r);
            Console.WriteLine("domain: " + dlg.DomainTextBox.Text + ", priority1: " + dlg.Priority1TextBox.Text);
            Console.WriteLine("clock accuracy: " + dlg.ClockAccuracyComboBox.SelectedItem + " (of " + dlg.ClockAccuracyComboBox.Items.Count + ")");
            Console.WriteLine("time source: " + dlg.TimeSourceComboBox.SelectedItem + " (of " + dlg.TimeSourceComboBox.Items.Count + ")");
        }
    }
}
