/*
 * Hosts the instrument explorer in a window and does all of its work in the Shown handler, once
 * the window is up. There it loads a store, prints the node tree, discovers and identifies
 * instruments, and prints the tree again. Two timers stand in for the user: one answers the
 * identify dialog, and one closes the window.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO.Configuration;

namespace Examples
{
    // Shows the instrument explorer on a configuration store (argument, else the master store from
    // IVI_CONFIG_MASTER_STORE, else IviConfigurationStore.xml beside the program), then finds the
    // instruments of the simulated VISA bus and identifies them (*IDN?). The identify dialog is
    // accepted after a moment and the window closes after 10 s, unless "wait" is given.
    public static class P024
    {
        public static void Run(string[] args)
        {
            bool wait = Array.IndexOf(args, "wait") >= 0;
            // The first argument is the store unless it is "wait": "wait" alone gives null, and
            // "a.xml wait" gives a.xml.
            string store = args.Length > 0 && args[0] != "wait" ? args[0] : null;
            Form form = new Form { Text = "Instrument Explorer (example 024)", Width = 520, Height = 560 };
            InstrumentExplorer explorer = new InstrumentExplorer { Dock = DockStyle.Fill };
            Label status = new Label { Dock = DockStyle.Bottom, Height = 20 };
            form.Controls.Add(explorer);
            form.Controls.Add(status);
            // Shows each progress report from the explorer in the status line at the bottom.
            explorer.ProgressUpdate += (s, e) => status.Text = e.PercentComplete + "% " + e.Message;
            form.Shown += delegate
            {
                // The first argument takes precedence, then the master store if
                // IVI_CONFIG_MASTER_STORE is set, and last the file beside the program.
                if (store != null) explorer.LoadConfigStore(store);
                else if (Environment.GetEnvironmentVariable("IVI_CONFIG_MASTER_STORE") != null) explorer.LoadMasterStore();
                else explorer.LoadConfigStore(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IviConfigurationStore.xml"));
                Print(explorer, explorer.TreeView.Nodes, "");
                if (!wait)
                {
                    // The timer starts before the identify call, because it has to answer the
                    // dialog while that call has it open.
                    Timer ok = new Timer { Interval = 1500 };
                    ok.Tick += delegate
                    {
                        // The timer keeps ticking every 1.5 s until it finds the dialog; setting
                        // DialogResult then closes it as if OK had been pressed.
                        foreach (Form f in Application.OpenForms)
                            if (f is SelectAddressesToIdnDialog) { ok.Stop(); f.DialogResult = DialogResult.OK; break; }
                    };
                    ok.Start();
                }
                // Identification runs only when discovery returns true.
                if (explorer.DiscoverInstruments())
                    explorer.IdentifyDetectedInstruments(form);
                Console.WriteLine("after discovery and identification:");
                Print(explorer, explorer.TreeView.Nodes, "");
                if (!wait)
                {
                    Timer close = new Timer { Interval = 10000 };
                    // A one-shot timer: it stops itself before closing the form.
                    close.Tick += delegate { close.Stop(); form.Close(); };
                    close.Start();
                }
            };
            Application.Run(form);
        }

        /// <summary>
        /// Walks the tree depth-first, indenting each level by two more spaces and its details by
        /// four.
        /// </summary>
        static void Print(InstrumentExplorer explorer, TreeNodeCollection nodes, string indent)
        {
            foreach (TreeNode node in nodes)
            {
                Console.WriteLine(indent + node.Text + "  [" + node.GetType().Name + "]");
                NameValueCollection details = explorer.GetTreeNodeDetails(node);
                // Enumerating a NameValueCollection yields its keys.
                foreach (string key in details)
                    Console.WriteLine(indent + "    " + key + ": " + details[key]);
                Print(explorer, node.Nodes, indent + "  ");
            }
        }
    }
}
