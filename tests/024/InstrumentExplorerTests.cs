/*
 * Drives the instrument explorer control, hosted on a shown form, against a store file written
 * fresh for each test. It checks the tree the explorer builds, the details it reports, and its
 * edits, deletions, discovery and identification. WithDialog answers the modal dialogs the
 * explorer opens from a timer, finding each dialog among the open forms and working its controls
 * by name. Find and Asset locate assets by their address, so the checks do not depend on node
 * order.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO.Configuration;
using Ivi.ConfigServer.Interop;
using Xunit;

namespace Tests.P024
{
    // The explorer on store files of the configuration-store stand-in and on the simulated VISA bus
    // (stubs/native/visa32/visa32.conf beside the binaries).
    public class InstrumentExplorerTests : IDisposable
    {
        /// <summary>
        /// Holds three assets: two on the GPIB0 interface and one whose address is not a VISA
        /// address. It also holds one Direct I/O session with a 5000 timeout on the first asset,
        /// and one logical name that points at that session. Single quotes keep the verbatim string
        /// readable and become double quotes when the file is written.
        /// </summary>
        const string Store = @"<IviConfigStore><SoftwareModules /><HardwareAssets>
  <HardwareAsset Name='34401A' Description='' IOResourceDescriptor='GPIB0::22::INSTR' />
  <HardwareAsset Name='Old' Description='' IOResourceDescriptor='GPIB0::9::INSTR' />
  <HardwareAsset Name='Ext' Description='' IOResourceDescriptor='COM7 custom port' /></HardwareAssets>
 <Sessions><Session Name='Dmm' Description='' HardwareAsset='34401A'>
  <String Name='AgTMFx_SessionType' Description='' ReadOnly='false' UsedInSession='None' Value='DirectIO' />
  <Integer Name='Timeout' Description='' ReadOnly='false' UsedInSession='None' Value='5000' /></Session></Sessions>
 <LogicalNames><LogicalName Name='Dmm' Description='' Session='Dmm' /></LogicalNames></IviConfigStore>";

        /// <summary>
        /// A unique folder per instance. xUnit creates a new instance for each test, so every test
        /// gets its own store file, and Dispose removes it along with any .bak file that saving
        /// leaves.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "p024-" + Guid.NewGuid().ToString("N"));
        readonly string m_path;
        readonly Form m_form = new Form();
        readonly InstrumentExplorer m_explorer = new InstrumentExplorer { Dock = DockStyle.Fill };

        public InstrumentExplorerTests()
        {
            Directory.CreateDirectory(m_dir);
            m_path = Path.Combine(m_dir, "store.xml");
            File.WriteAllText(m_path, Store.Replace('\'', '"'));
            m_form.Controls.Add(m_explorer);
            // Showing the form creates the window handles of the explorer and its tree view before
            // a test loads a store or opens a dialog.
            m_form.Show();
        }

        public void Dispose()
        {
            m_form.Dispose();
            Directory.Delete(m_dir, true);
        }

        TreeNode Root { get { return m_explorer.TreeView.Nodes[0]; } }

        /// <summary>
        /// Depth-first, pre-order search over the whole tree: a node is tested before its children,
        /// the first match wins, and null comes back when nothing matches.
        /// </summary>
        static TreeNode Find(TreeNodeCollection nodes, Func<TreeNode, bool> match)
        {
            foreach (TreeNode n in nodes)
            {
                if (match(n)) return n;
                TreeNode found = Find(n.Nodes, match);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Matches on the exact address string of the node's hardware asset, not on the node text,
        /// so renamed assets are still found; an absent address yields null.
        /// </summary>
        HardwareAssetTreeNode Asset(string address)
        {
            return (HardwareAssetTreeNode)Find(m_explorer.TreeView.Nodes,
                n => n is HardwareAssetTreeNode && ((HardwareAssetTreeNode)n).IviHardwareAsset.IOResourceDescriptor == address);
        }

        // Runs action while a timer answers the first modal dialog that opens, then (if given)
        // answers again on a later tick, through the dialog's own message loop, if one is open.
        static void WithDialog(Action<Form> answer, Action action, Action<Form> then = null)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while action is
            // blocked in ShowDialog, whose modal loop dispatches the ticks.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                // A tick may come before the dialog exists or while it is still hidden; such ticks
                // are ignored and the timer keeps running.
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dlg == null || !dlg.Visible) return;
                // The handlers are shifted before next runs, so each is used at most once. The
                // first visible dialog gets answer, a later tick gets then, and the timer stops
                // once nothing is left.
                Action<Form> next = answer;
                answer = then;
                then = null;
                if (answer == null) t.Stop();
                next(dlg);
            };
            t.Start();
            // Stopping and disposing in finally keeps the timer from answering dialogs of a later
            // test, even when action throws.
            try { action(); } finally { t.Stop(); t.Dispose(); }
        }

        static Control Named(Control parent, string name)
        {
            // Searches all nested controls; Single throws if the name is missing or appears twice,
            // so a renamed control fails the test at once.
            return parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void TreeIsBuiltFromStoreFile()
        {
            m_explorer.LoadConfigStore(m_path);

            Assert.Equal(m_path, m_explorer.CurrentStoreLocation);
            Assert.False(m_explorer.IsModified);
            // Both GPIB assets share one interface node, and the non-VISA folder is not an
            // interface node, so exactly one InterfaceTreeNode sits under the root.
            TreeNode gpib = Root.Nodes.OfType<InterfaceTreeNode>().Single();
            Assert.Equal("GPIB0", gpib.Text);
            HardwareAssetTreeNode dmm = Asset("GPIB0::22::INSTR");
            Assert.Same(gpib, dmm.Parent);
            // The node text is the asset name plus a short form of its address: GPIB0::22::INSTR
            // shows as "(::22)".
            Assert.Equal("34401A (::22)", dmm.Text);
            Assert.Equal("Dmm", dmm.Nodes.OfType<LogicalNameTreeNode>().Single().Text);
            // an address VISA can't parse goes to the non-VISA folder
            Assert.Equal("Non-VISA Addresses", Asset("COM7 custom port").Parent.Text);
            Assert.Equal("Unknown", m_explorer.GetTreeNodeDetails(dmm)["Connection Status"]);
            Assert.Equal(m_path, m_explorer.GetTreeNodeDetails(Root)["Configuration Store Path"]);
        }

        [Fact]
        public void ReloadedNonVisaAddressesStayInTheTree()
        {
            m_explorer.LoadConfigStore(m_path);
            m_explorer.LoadConfigStore(m_path);
            // After a second load, the non-VISA folder still hangs directly under the new root, so
            // it is rebuilt along with the rest of the tree.
            Assert.Same(Root, Asset("COM7 custom port").Parent.Parent);
        }

        [Fact]
        public void StoreErrorsBecomeIviConfigStoreExceptions()
        {
            Assert.Throws<IviConfigStoreException>(() => m_explorer.LoadConfigStore(Path.Combine(m_dir, "missing.xml")));
            // A store is loaded first, so the save failure comes from the path alone.
            m_explorer.LoadConfigStore(m_path);
            Assert.Throws<IviConfigStoreException>(() => m_explorer.SaveConfigStore(Path.Combine(m_dir, "no", "dir", "s.xml")));
        }

        [Fact]
        public void LogicalNameEditedDeletedSavedAndReloaded()
        {
            m_explorer.LoadConfigStore(m_path);
            // a second load releases the first store (a managed object, not a COM one)
            m_explorer.LoadConfigStore(m_path);
            LogicalNameTreeNode node = Find(Root.Nodes, n => n is LogicalNameTreeNode) as LogicalNameTreeNode;

            // edit through the Direct I/O session dialog: an empty name is refused, a new one taken
            WithDialog(dlg =>
            {
                Named(dlg, "m_logicalNameTextBox").Text = "";
                ((Button)Named(dlg, "m_okButton")).PerformClick();
                // After OK with an empty name the dialog is still shown, which is how the refusal
                // is detected; the second OK then closes it.
                Assert.True(dlg.Visible);
                Named(dlg, "m_logicalNameTextBox").Text = "Meter";
                Named(dlg, "m_timeoutTextBox").Text = "7000";
                ((Button)Named(dlg, "m_okButton")).PerformClick();
            }, () => m_explorer.DisplayEditLogicalNameDialog(node));
            Assert.Equal("Meter", node.Text);
            Assert.True(m_explorer.IsModified);

            // a second logical name on the same asset, then the first one deleted with the Delete key
            IviConfigStore store = m_explorer.ConfigStore;
            // The new session and logical name go into the store first and only then into the tree
            // through AddIviLogicalNameToUI.
            IviSession session = new IviSessionClass { Name = "Spare", HardwareAsset = store.HardwareAssets["34401A"] };
            IviLogicalName spare = new IviLogicalNameClass { Name = "Spare", Session = session };
            store.Sessions.Add(session);
            store.LogicalNames.Add(spare);
            m_explorer.AddIviLogicalNameToUI(spare);
            m_explorer.TreeView.SelectedNode = node;
            // OnKeyDown is protected, so reflection raises the Delete key on the tree view while
            // the edited node is selected.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(m_explorer.TreeView, new object[] { new KeyEventArgs(Keys.Delete) });

            m_explorer.SaveConfigStore();
            Assert.True(File.Exists(Path.ChangeExtension(m_path, ".bak")));
            m_explorer.LoadConfigStore(m_path);
            // Only Spare remains among both names and sessions, so deleting the logical name also
            // removed its session before the save.
            Assert.Equal(new[] { "Spare" }, m_explorer.ConfigStore.LogicalNames.Cast<IviLogicalName>().Select(n => n.Name));
            Assert.Equal(new[] { "Spare" }, m_explorer.ConfigStore.Sessions.Cast<IviSession>().Select(n => n.Name));
            Assert.Equal("Spare", Asset("GPIB0::22::INSTR").Nodes[0].Text);
        }

        [Fact]
        public void IviComLogicalNameEditorReportsLogicalNameErrors()
        {
            // Switching the stored session type to IVI-COM makes the edit dialog host the IVI
            // logical name editor instead of the Direct I/O fields.
            File.WriteAllText(m_path, File.ReadAllText(m_path).Replace("Value=\"DirectIO\"", "Value=\"IVI-COM\""));
            m_explorer.LoadConfigStore(m_path);
            LogicalNameTreeNode node = Find(Root.Nodes, n => n is LogicalNameTreeNode) as LogicalNameTreeNode;
            string error = null;
            WithDialog(dlg =>
            {
                Control editor = Named(dlg, "m_iviLogicalNameEditor");
                Control name = Named(editor, "m_nameTextBox");
                name.Text = "";
                ((Button)Named(dlg, "m_okButton")).PerformClick();
                // The editor's ErrorProvider is private, so reflection reads the message it set on
                // the name box.
                ErrorProvider errors = (ErrorProvider)editor.GetType()
                    .GetField("m_errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
                error = errors.GetError(name);
                // Setting DialogResult closes the modal dialog as a cancel, so the node keeps its
                // old text.
                dlg.DialogResult = DialogResult.Cancel;
            }, () => m_explorer.DisplayEditLogicalNameDialog(node));
            Assert.Equal("The logical name must not be empty.", error);
            Assert.Equal("Dmm", node.Text);
        }

        [Fact]
        public void AddInstrumentWithAFailedCheckStaysOpenAndAddsNothingUntilCorrected()
        {
            m_explorer.LoadConfigStore(m_path);
            int assetsAfterFailedCheck = -1;
            bool corrected = false;
            WithDialog(dlg =>
            {
                Named(dlg, "m_nameTextBox").Text = "";
                ((Button)Named(dlg, "m_okButton")).PerformClick();
                // Counted inside the first answer, while the dialog is still open after the failed
                // check. 3 is the store's original asset count, so nothing was added.
                assetsAfterFailedCheck = m_explorer.ConfigStore.HardwareAssets.Count;
            }, () => m_explorer.DisplayAddHardwareAssetDialog(), dlg =>
            {
                corrected = true;
                Named(dlg, "m_nameTextBox").Text = "Scope";
                Named(dlg, "m_addressTextBox").Text = "GPIB0::5::INSTR";
                ((Button)Named(dlg, "m_okButton")).PerformClick();
            });
            Assert.Equal(3, assetsAfterFailedCheck);
            Assert.True(corrected);
            Assert.Equal("GPIB0::5::INSTR", m_explorer.ConfigStore.HardwareAssets["Scope"].IOResourceDescriptor);
            Assert.Equal("Scope (::5)", Asset("GPIB0::5::INSTR").Text);
        }

        [Fact]
        public void DiscoveredInstrumentsAreMergedAndIdentified()
        {
            m_explorer.LoadConfigStore(m_path);
            int progress = 0;
            m_explorer.ProgressUpdate += (s, e) => progress++;

            Assert.True(m_explorer.DiscoverInstruments());
            Assert.True(progress > 0);
            Assert.True(m_explorer.IsModified);
            Assert.Equal("Connected", m_explorer.GetTreeNodeDetails(Asset("GPIB0::22::INSTR"))["Connection Status"]);
            // a stored asset the bus doesn't answer for
            Assert.Equal("Not connected", m_explorer.GetTreeNodeDetails(Asset("GPIB0::9::INSTR"))["Connection Status"]);
            // An asset found on the bus but absent from the store is added under a generated name
            // that starts with Instrument.
            HardwareAssetTreeNode vxi = Asset("VXI0::24::INSTR");
            Assert.StartsWith("Instrument", vxi.IviHardwareAsset.Name);
            Assert.Equal("24", m_explorer.GetTreeNodeDetails(vxi)["Logical Address"]);
            Assert.Equal("Message based", m_explorer.GetTreeNodeDetails(vxi)["Device Class"]);
            Assert.Equal("TCPIP0", Asset("TCPIP0::localhost::inst0::INSTR").Parent.Text);

            WithDialog(dlg => dlg.DialogResult = DialogResult.OK,
                () => m_explorer.IdentifyDetectedInstruments(m_form));

            // new assets are named after their reply, stored ones keep their names
            HardwareAssetTreeNode fgen = Asset("GPIB0::5::INSTR");
            // A new asset's name is the first two comma fields of its reply joined by a space,
            // while the stored asset at GPIB0::22 keeps its name.
            Assert.Equal("Simulated Instruments 33120A", fgen.IviHardwareAsset.Name);
            Assert.Equal("Simulated Instruments,33120A,0,8.0-5.0-1.0", m_explorer.GetTreeNodeDetails(fgen)["IDN Response"]);
            Assert.Equal("Connected and identified", m_explorer.GetTreeNodeDetails(fgen)["Connection Status"]);
            Assert.Equal("34401A", Asset("GPIB0::22::INSTR").IviHardwareAsset.Name);

            // the details saved with the store give the make and model
            m_explorer.SaveConfigStore();
            m_explorer.LoadConfigStore(m_path);
            Assert.Contains("E1411B", m_explorer.GetInstrumentIdentification(Asset("VXI0::24::INSTR")));
            Assert.Equal("Simulated Instruments,33120A,0,8.0-5.0-1.0",
                m_explorer.GetTreeNodeDetails(Asset("GPIB0::5::INSTR"))["IDN Response"]);
        }

        [Fact]
        public void IdentifyUncheckedOrClosedLeavesInstrumentsUnidentified()
        {
            m_explorer.LoadConfigStore(m_path);
            Assert.True(m_explorer.DiscoverInstruments());

            WithDialog(dlg =>
            {
                ((Button)Named(dlg, "m_unselectAllButton")).PerformClick();
                TreeView list = (TreeView)Named(dlg, "m_addressesTreeView");
                list.Nodes.Cast<TreeNode>().Single(n => n.Text == "GPIB0::5::INSTR").Checked = true;
                dlg.DialogResult = DialogResult.OK;
            }, () => m_explorer.IdentifyDetectedInstruments(m_form));
            Assert.Equal("Simulated Instruments 33120A", Asset("GPIB0::5::INSTR").IviHardwareAsset.Name);
            Assert.Equal("Instrument", Asset("VXI0::24::INSTR").IviHardwareAsset.Name.Split(' ')[0]);

            // Cancelling identifies nothing: the VXI asset's status stays Connected rather than
            // Connected and identified.
            WithDialog(dlg => dlg.DialogResult = DialogResult.Cancel,
                () => m_explorer.IdentifyDetectedInstruments(m_form));
            Assert.Equal("Connected", m_explorer.GetTreeNodeDetails(Asset("VXI0::24::INSTR"))["Connection Status"]);
        }
    }
}
