using System;
using System.Windows.Forms;
using Agilent.TMToolkit.Apps;

namespace Examples
{
    // Opens the add-resource dialog with an initial entry, presses OK after a moment
    // (or waits for the user with "wait") and prints the resource name the caller reads back.
    public static class P030
    {
        public static void Run(string[] args)
        {
            ResourceDlg dlg = new ResourceDlg();
            dlg.ResourceName = args.Length > 0 && args[0] != "wait" ? args[0] : "TCPIP0::localhost::inst0::INSTR";
            if (Array.IndexOf(args, "wait") < 0)
            {
                Timer t = new Timer { Interval = 1500 };
                t.Tick += delegate { t.Stop(); dlg.DialogResult = DialogResult.OK; };
                t.Start();
            }
            DialogResult r = dlg.ShowDialog();
            Console.WriteLine("result: " + r + ", resource name: " + dlg.ResourceName);
        }
    }
}
