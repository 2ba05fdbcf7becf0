/*
 * Drives the instrument explorer's main window in-process, reaching its private fields and
 * handlers by reflection. For each test the constructor writes a master store XML file to a fresh
 * temp folder, points IVI_CONFIG_MASTER_STORE at it and clears two option values under the current
 * user's registry key; Dispose restores the variable and the saved values and deletes the folder.
 * Tests call Start to show the form, trigger actions whose modal dialogs WithDialogs answers from
 * a timer, then check the tree, the details pane, the store file and IsModified. Since each dialog
 * blocks the calling thread, every answer runs inside that dialog's message loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO.Configuration;
using Agilent.TMToolkit.Apps;
using Agilent.TMToolkit.VSWizards;
using Microsoft.Win32;
using Xunit;

namespace Tests.P029
{
    // The instrument explorer's window on a master store file of the configuration-store stand-in
    // (IVI_CONFIG_MASTER_STORE) and the simulated VISA bus; modal dialogs are answered by a timer.
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Two hardware assets: one on GPIB0::22 with a Direct I/O session and the logical name
        /// Dmm, and one on GPIB0::5 with none.
        /// </summary>
        const string Store = @"<IviConfigStore><SoftwareModules /><HardwareAssets>
  <HardwareAsset Name='34401A' Description='Bench multimeter' IOResourceDescriptor='GPIB0::22::INSTR' />
  <HardwareAsset Name='33120A' Description='' IOResourceDescriptor='GPIB0::5::INSTR' /></HardwareAssets>
 <Sessions><Session Name='Dmm' Description='' HardwareAsset='34401A'>
  <String Name='AgTMFx_SessionType' Description='' ReadOnly='false' UsedInSession='None' Value='DirectIO' /></Session></Sessions>
 <LogicalNames><LogicalName Name='Dmm' Description='' Session='Dmm' /></LogicalNames></IviConfigStore>";
        const string OptionsKey = @"Software\Agilent\TMToolkit\2.0";
        /// <summary>
        /// Going by their names and the options tests, the first says whether to start on an
        /// alternate file and the second holds that file's path.
        /// </summary>
        static readonly string[] OptionNames = { "InstrumentExplorer_UseAltConfigFile", "InstrumentExplorer_AltConfigFileName" };

        readonly string m_dir = Path.Combine(Path.GetTempPath(), "p029-" + Guid.NewGuid().ToString("N"));
        readonly string m_master;
        /// <summary>
        /// Captured by the field initializer, before the constructor overwrites the variable, so
        /// Dispose can put it back; restoring null removes it.
        /// </summary>
        readonly string m_oldMaster = Environment.GetEnvironmentVariable("IVI_CONFIG_MASTER_STORE");
        /// <summary>
        /// Each option's previous value, null when it was absent, so Dispose rewrites only values
        /// that existed.
        /// </summary>
        readonly Dictionary<string, object> m_savedOptions = new Dictionary<string, object>();
        MainForm m_form;

        public MainFormTests()
        {
            Directory.CreateDirectory(m_dir);
            m_master = Path.Combine(m_dir, "master.xml");
            // Single quotes become double quotes, so the file holds attribute text such as
            // LogicalName Name="..." that the session test searches for.
            File.WriteAllText(m_master, Store.Replace('\'', '"'));
            Environment.SetEnvironmentVariable("IVI_CONFIG_MASTER_STORE", m_master);
            // the user's options are put aside: the explorer starts on the master store
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OptionsKey))
                foreach (string name in OptionNames)
                {
                    // GetValue returns null for a missing value, and DeleteValue with false does
                    // not throw when there is nothing to delete.
                    m_savedOptions[name] = key.GetValue(name);
                    key.DeleteValue(name, false);
                }
        }

        public void Dispose()
        {
            // The form is disposed before the folder holding its store is deleted.
            if (m_form != null) m_form.Dispose();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OptionsKey))
                foreach (string name in OptionNames)
                {
                    key.DeleteValue(name, false);
                    // Values that were absent before stay deleted, including any a test wrote.
                    if (m_savedOptions[name] != null) key.SetValue(name, m_savedOptions[name]);
                }
            Environment.SetEnvironmentVariable("IVI_CONFIG_MASTER_STORE", m_oldMaster);
            // The recursive delete also removes alternate stores and any .bak files written during
            // the test.
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Shows the form without running a message loop and pumps pending messages once, so its
        /// startup work has been processed before the test inspects the tree.
        /// </summary>
        MainForm Start()
        {
            m_form = new MainForm();
            m_form.Show();
            Application.DoEvents();
            return m_form;
        }

        /// <summary>
        /// Reads a private instance field of MainForm by name; a wrong name makes GetField return
        /// null and the call throw NullReferenceException.
        /// </summary>
        T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_form);
        }

        /// <summary>
        /// Invokes a private instance method of MainForm; exceptions it throws arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        void Call(string method, params object[] args)
        {
            typeof(MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_form, args);
        }

        InstrumentExplorer Explorer { get { return Field<InstrumentExplorer>("m_instrumentExplorer"); } }

        /// <summary>
        /// Walks the tree depth first, each parent before its children, lazily through nested
        /// iterators.
        /// </summary>
        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in All(n.Nodes)) yield return c;
            }
        }

        /// <summary>
        /// Finds the asset node by its I/O resource descriptor; null when absent, and
        /// SingleOrDefault throws if two nodes share the address.
        /// </summary>
        HardwareAssetTreeNode Asset(string address)
        {
            return All(Explorer.TreeView.Nodes).OfType<HardwareAssetTreeNode>()
                .SingleOrDefault(n => n.IviHardwareAsset.IOResourceDescriptor == address);
        }

        // Runs action while a timer answers each modal dialog that opens, in order; returns their titles.
        static List<string> WithDialogs(Action action, params Action<Form>[] answers)
        {
            List<string> seen = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            Form last = null;
            Timer t = new Timer { Interval = 150 };
            t.Tick += delegate
            {
                // Picks the most recently opened visible modal form, so a message box raised over
                // another dialog is answered before the dialog beneath it.
                Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                // Skipping the form just answered stops one dialog from taking two answers while
                // it is still closing; once the queue is empty further dialogs stay open and keep
                // action from returning.
                if (dlg == null || dlg == last || queue.Count == 0) return;
                last = dlg;
                seen.Add(dlg.Text);
                // Each answer receives the dialog and usually sets its DialogResult, which closes
                // a modal form.
                queue.Dequeue()(dlg);
            };
            t.Start();
            // The timer is stopped and disposed even when action throws, so it cannot answer
            // another test's dialogs.
            try { action(); } finally { t.Stop(); t.Dispose(); }
            return seen;
        }

        static Action<Form> Answer(DialogResult result)
        {
            return dlg => dlg.DialogResult = result;
        }

        [Fact]
        public void StartShowsTheMasterStoreTree()
        {
            Start();
            Assert.Equal(m_master, Explorer.CurrentStoreLocation);
            // The node text joins the asset name with the middle of its address: 34401A on
            // GPIB0::22::INSTR gives 34401A (::22).
            Assert.Equal("34401A (::22)", Asset("GPIB0::22::INSTR").Text);
            Assert.NotNull(Asset("GPIB0::5::INSTR"));
            // No search runs at startup, so its cancel button is disabled.
            Assert.False(Field<ToolBarButton>("m_cancelFindToolBarButton").Enabled);
        }

        [Fact]
        public void SelectingNodesFillsTheDetailsPane()
        {
            Start();
            Label title = Field<Label>("m_detailsTitleLabel");
            TextBox text = Field<TextBox>("m_detailsTextBox");

            Explorer.TreeView.SelectedNode = Asset("GPIB0::22::INSTR");
            Assert.Equal("Instrument Details", title.Text);
            Assert.Contains("I/O Resource Descriptor: GPIB0::22::INSTR", text.Lines);
            // The text panel must be tall enough to show every details line at the box's font
            // height.
            Assert.True(Field<Panel>("m_detailsTextPanel").Height >= text.Lines.Length * text.Font.Height);

            // a Direct I/O session gets its own title
            Explorer.TreeView.SelectedNode = All(Explorer.TreeView.Nodes).OfType<LogicalNameTreeNode>().Single();
            Assert.Equal("Direct I/O Session Details", title.Text);
            // The first root node stands for the configuration store itself.
            Explorer.TreeView.SelectedNode = Explorer.TreeView.Nodes[0];
            Assert.Equal("Configuration Store Details", title.Text);
        }

        [Fact]
        public void FindInstrumentsAddsAndIdentifiesTheSimulatedOnes()
        {
            Start();
            // DiscoverInstruments scans the simulated bus and opens one dialog, answered with OK;
            // the asserts below show it added the instrument found on ASRL1.
            List<string> dialogs = WithDialogs(() => Call("DiscoverInstruments"), Answer(DialogResult.OK));

            Assert.Single(dialogs);
            HardwareAssetTreeNode found = Asset("ASRL1::INSTR");
            Assert.Equal("Simulated Instruments E3631A", found.IviHardwareAsset.Name);
            Assert.True(Explorer.IsModified);
            // the progress panel is gone and the window is usable again
            Assert.Null(Field<UserControl>("m_progressControl"));
            Assert.True(Field<Panel>("m_detailsTitlePanel").Visible);
            Assert.True(Field<ToolBarButton>("m_findToolBarButton").Enabled);
            // Like the toolbar button, the cancel-find menu item reflects that the search has
            // ended.
            Assert.False(Field<MenuItem>("m_toolsCancelFindMenuItem").Enabled);
        }

        [Fact]
        public void ToolbarSaveWritesTheStoreThatOpenMasterReads()
        {
            Start();
            WithDialogs(() => Call("DiscoverInstruments"), Answer(DialogResult.OK));
            ToolBar bar = Field<ToolBar>("m_toolBar");
            // Calling the toolbar handler with the save button's event args takes the same path as
            // clicking Save.
            Call("ToolBarButtonClickHandler", bar,
                new ToolBarButtonClickEventArgs(Field<ToolBarButton>("m_saveToolBarButton")));

            Assert.False(Explorer.IsModified);
            Assert.Contains("ASRL1::INSTR", File.ReadAllText(m_master));
            // A backup of the previous file is expected, either as master.xml.bak beside it or as
            // some other .bak in the folder.
            Assert.True(File.Exists(m_master + ".bak") || Directory.GetFiles(m_dir, "*.bak").Length > 0);

            // Reopening the master store rereads the file, so the found asset is still there only
            // if it was written.
            Call("OpenMasterStoreMenuItemClickHandler", null, EventArgs.Empty);
            Assert.NotNull(Asset("ASRL1::INSTR"));
        }

        [Fact]
        public void OpenMasterOnAModifiedStoreAsksFirst()
        {
            Start();
            // Discovery leaves the store modified, which is what makes OpenMasterStore ask before
            // replacing it.
            WithDialogs(() => Call("DiscoverInstruments"), Answer(DialogResult.OK));

            // Cancel keeps the unsaved instruments
            WithDialogs(() => Call("OpenMasterStore"), Answer(DialogResult.Cancel));
            Assert.NotNull(Asset("ASRL1::INSTR"));
            // No drops them
            WithDialogs(() => Call("OpenMasterStore"), Answer(DialogResult.No));
            // Answering No reloads the master store without saving, so neither the tree nor the
            // file holds the found asset.
            Assert.Null(Asset("ASRL1::INSTR"));
            Assert.DoesNotContain("ASRL1", File.ReadAllText(m_master));
        }

        [Fact]
        public void SavingAStoreWithoutPathAsksForAFileInsteadOfFailing()
        {
            // before the first showing the window holds a new store that has no file yet
            m_form = new MainForm();
            // Reading Handle creates the window's handle while the form is still unshown, so it
            // can own the dialogs that follow.
            IntPtr handle = m_form.Handle;
            WithDialogs(() => Call("DiscoverInstruments"), Answer(DialogResult.OK));
            Assert.True(Explorer.IsModified);
            Assert.True(string.IsNullOrEmpty(Explorer.CurrentStoreLocation));

            // Yes to "save changes" opens Save As (cancelled here), then the master store loads
            List<string> dialogs = WithDialogs(() => Call("OpenMasterStore"),
                Answer(DialogResult.Yes), Answer(DialogResult.Cancel));
            // Cancelling Save As leaves the store unsaved, yet the master store still replaces it.
            Assert.Equal(new[] { "Instrument Explorer", "Save Configuration File As" }, dialogs);
            Assert.Equal(m_master, Explorer.CurrentStoreLocation);
            Assert.Null(Asset("ASRL1::INSTR"));
        }

        [Fact]
        public void ExitOnAModifiedStoreAsks()
        {
            Start();
            WithDialogs(() => Call("DiscoverInstruments"), Answer(DialogResult.OK));

            // Cancel at the save prompt aborts the exit and keeps the window; Yes saves to the
            // master file and then hides the window.
            WithDialogs(() => Call("ExitMenuItemClick", null, EventArgs.Empty), Answer(DialogResult.Cancel));
            Assert.True(m_form.Visible);
            WithDialogs(() => Call("ExitMenuItemClick", null, EventArgs.Empty), Answer(DialogResult.Yes));
            Assert.Contains("ASRL1::INSTR", File.ReadAllText(m_master));
            Assert.False(m_form.Visible);
        }

        [Fact]
        public void ExitWhoseSaveFailsKeepsTheWindow()
        {
            Start();
            WithDialogs(() => Call("DiscoverInstruments"), Answer(DialogResult.OK));
            // the store's folder is gone by the time it is saved
            typeof(InstrumentExplorer).GetField("m_configStorePath", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(Explorer, Path.Combine(m_dir, "gone", "master.xml"));

            // With the private store path pointing into a folder that does not exist the save
            // fails; the second dialog is answered with OK, after which the exit is abandoned and
            // the store stays modified.
            List<string> dialogs = WithDialogs(() => Call("ExitMenuItemClick", null, EventArgs.Empty),
                Answer(DialogResult.Yes), Answer(DialogResult.OK));
            Assert.Equal(2, dialogs.Count);
            Assert.True(m_form.Visible);
            Assert.True(Explorer.IsModified);
        }

        [Fact]
        public void DeletingANodeAsksForConfirmation()
        {
            Start();
            HardwareAssetTreeNode node = Asset("GPIB0::5::INSTR");
            // The handler gets cancellable args: No at the confirmation sets Cancel, and Yes
            // leaves it false so the tree may delete the node.
            TreeViewCancelEventArgs e = new TreeViewCancelEventArgs(node, false, TreeViewAction.Unknown);
            List<string> dialogs = WithDialogs(() => Call("IeTreeViewDeletingNodeEventHandler", null, e), Answer(DialogResult.No));
            Assert.Single(dialogs);
            Assert.True(e.Cancel);

            // A fresh args object is needed because the first one's Cancel is already true.
            e = new TreeViewCancelEventArgs(node, false, TreeViewAction.Unknown);
            WithDialogs(() => Call("IeTreeViewDeletingNodeEventHandler", null, e), Answer(DialogResult.Yes));
            Assert.False(e.Cancel);
        }

        /// <summary>
        /// Calls the explorer's private popup handler as the tree would when a menu opens over the
        /// node, letting it change the items of the given menu.
        /// </summary>
        void Popup(TreeNode node, ContextMenu menu)
        {
            typeof(InstrumentExplorer).GetMethod("OnContextMenuPopup", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Explorer, new object[] { new ContextMenuPopupEventArgs(menu, node) });
        }

        [Fact]
        public void TreeMenuStartsInteractiveIOWithTheAddress()
        {
            Start();
            ContextMenu rootMenu = new ContextMenu();
            Popup(Explorer.TreeView.Nodes[0], rootMenu);
            // Over the root node the menu ends up with Find Instruments as its only item.
            Assert.Equal(new[] { "Find Instruments" }, rootMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text));

            // The menu starts as Properties, separator, Delete; after the popup, the items after
            // the first read Create Driver Session..., Interactive IO..., separator, Delete, so
            // two entries are inserted behind Properties.
            ContextMenu menu = new ContextMenu(new[] { new MenuItem("Properties"), new MenuItem("-"), new MenuItem("Delete") });
            Popup(Asset("GPIB0::22::INSTR"), menu);
            Assert.Equal(new[] { "Create Driver Session...", "Interactive IO...", "-", "Delete" },
                menu.MenuItems.Cast<MenuItem>().Skip(1).Select(m => m.Text));

            // Recording the existing process ids lets the loop consider only processes started by
            // the click.
            int[] before = Process.GetProcesses().Select(p => p.Id).ToArray();
            // Index 2 is Interactive IO..., which starts a separate program given the asset's
            // address.
            menu.MenuItems[2].PerformClick();
            Process started = null;
            // Polls up to 50 times, 100 ms apart, for a new process whose /proc command line, with
            // NUL-separated arguments, has InteractiveIO.exe followed directly by the address.
            for (int i = 0; i < 50 && started == null; i++)
            {
                started = Process.GetProcesses().Where(p => !before.Contains(p.Id)).FirstOrDefault(p =>
                {
                    // A process that exits between listing and reading throws IOException and is
                    // skipped.
                    try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("InteractiveIO.exe\0GPIB0::22::INSTR"); }
                    catch (IOException) { return false; }
                });
                if (started == null) System.Threading.Thread.Sleep(100);
            }
            Assert.NotNull(started);
            // Ends the started program so it does not outlive the test.
            started.Kill();
        }

        [Fact]
        public void CreateDriverSessionAddsTheLogicalNameAndSaves()
        {
            Start();
            HardwareAssetTreeNode node = Asset("GPIB0::22::INSTR");
            ContextMenu menu = new ContextMenu(new[] { new MenuItem("Properties"), new MenuItem("-"), new MenuItem("Delete") });
            // The popup inserts Create Driver Session... at index 1, which the click below uses.
            Popup(node, menu);

            // the wizard's pages: Direct I/O chosen, then Next until Finish
            Timer t = new Timer { Interval = 150 };
            // Counts pages passed so that a wizard that never reaches its finish page is cancelled
            // after ten.
            int steps = 0;
            t.Tick += delegate
            {
                NewDriverSessionWizard w = Application.OpenForms.OfType<NewDriverSessionWizard>().FirstOrDefault(f => f.Visible);
                if (w == null) return;
                // On the session-type page the Direct I/O option is checked through its private
                // field before moving on.
                if (w.CurrentPage is SelectSessionTypePage)
                    ((RadioButton)typeof(SelectSessionTypePage).GetField("m_directIoRadioButton",
                        BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w.CurrentPage)).Checked = true;
                // last is true on the finish page, or once more than ten steps have passed, in
                // which case Cancel is clicked instead of Finish.
                bool last = w.CurrentPage.GetType().Name == "FinishPage" || ++steps > 10;
                Button b = last ? (steps > 10 ? w.WizardCancelButton : w.FinishButton) : w.NextButton;
                // The click is posted so it runs after this tick returns, inside the wizard's own
                // loop, and the page change it causes is done before the next tick.
                w.BeginInvoke(new MethodInvoker(b.PerformClick));
                if (last) t.Stop();
            };
            t.Start();
            // PerformClick returns only once the wizard closes; the finally stops the timer even
            // if it throws.
            try { menu.MenuItems[1].PerformClick(); } finally { t.Stop(); t.Dispose(); }

            // The new logical name is the asset's child other than Dmm; its name in the file and
            // IsModified being false show that finishing the wizard saved the store.
            LogicalNameTreeNode added = node.Nodes.OfType<LogicalNameTreeNode>().Single(n => n.Text != "Dmm");
            Assert.Contains("LogicalName Name=\"" + added.Text + "\"", File.ReadAllText(m_master));
            Assert.False(Explorer.IsModified);
        }

        [Fact]
        public void AboutShowsTheBoxWithItsPicture()
        {
            Start();
            bool picture = false;
            List<string> dialogs = WithDialogs(() => Call("HelpAboutMenuItemClick", null, EventArgs.Empty), dlg =>
            {
                // The dialog is cast to the about-box form to check that its picture box holds an
                // image; Close then ends the modal dialog.
                picture = ((Agilent.TMFramework.InternalUtils.WinForms.AboutBoxForm)dlg).PictureBox.Image != null;
                dlg.Close();
            });
            Assert.Equal(new[] { "About Instrument Explorer" }, dialogs);
            Assert.True(picture);
        }

        /// <summary>
        /// Finds the named button anywhere inside the dialog; the name must match exactly one
        /// control.
        /// </summary>
        static void Click(Form dlg, string button)
        {
            // clicked after the timer's tick returns, so a message box it opens is answered too
            Button b = (Button)dlg.Controls.Find(button, true).Single();
            dlg.BeginInvoke(new MethodInvoker(b.PerformClick));
        }

        [Fact]
        public void OptionsChooseTheAlternateFileLoadedAtNextStart()
        {
            string alt = Path.Combine(m_dir, "alt.xml");
            // The alternate store differs from the master only in the second asset's address,
            // GPIB0::7 instead of GPIB0::5, so the tree shows which file was loaded.
            File.WriteAllText(alt, Store.Replace('\'', '"').Replace("GPIB0::5::", "GPIB0::7::"));
            Start();
            List<string> dialogs = WithDialogs(() => Call("OptionsMenuItemClick", null, EventArgs.Empty), dlg =>
            {
                ((RadioButton)dlg.Controls.Find("m_defConfigAltRadioButton", true).Single()).Checked = true;
                dlg.Controls.Find("m_altConfigTextBox", true).Single().Text = alt;
                // OK is posted rather than clicked, so anything it opens, such as a warning, is
                // answered by the next tick.
                Click(dlg, "m_okButton");
            });
            Assert.Single(dialogs);
            // Disposing this form ends the first session; the next Start builds a new MainForm
            // that reads the options written to the registry.
            m_form.Dispose();

            Start();
            Assert.Equal(alt, Explorer.CurrentStoreLocation);
            Assert.NotNull(Asset("GPIB0::7::INSTR"));
        }

        [Fact]
        public void OptionsRefuseAMissingAlternateFile()
        {
            Start();
            bool stayedOpen = false;
            // The first answer fills in a path that does not exist and posts OK; the second
            // handles the warning that opens over the Options dialog.
            List<string> dialogs = WithDialogs(() => Call("OptionsMenuItemClick", null, EventArgs.Empty), dlg =>
            {
                ((RadioButton)dlg.Controls.Find("m_defConfigAltRadioButton", true).Single()).Checked = true;
                dlg.Controls.Find("m_altConfigTextBox", true).Single().Text = Path.Combine(m_dir, "none.xml");
                Click(dlg, "m_okButton");
            }, warning =>
            {
                // Checked while the warning is up: Options is still visible, so a missing file
                // keeps it open.
                stayedOpen = Application.OpenForms.Cast<Form>().Any(f => f.Text == "Options" && f.Visible);
                warning.DialogResult = DialogResult.OK;
                Form options = Application.OpenForms.Cast<Form>().First(f => f.Text == "Options");
                // Cancel is posted to Options so it takes effect after the warning closes and
                // control is back in the Options loop.
                options.BeginInvoke(new MethodInvoker(() => options.DialogResult = DialogResult.Cancel));
            });
            Assert.Equal(new[] { "Options", "File Not Found" }, dialogs);
            Assert.True(stayedOpen);
            // Cancelling leaves the use-alternate value unset, as the constructor deleted it and
            // nothing was written afterwards.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(OptionsKey))
                Assert.Null(key.GetValue(OptionNames[0]));
        }

        [Fact]
        public void UnreadableOptionsFallBackToTheMasterStore()
        {
            // Writes a string the explorer cannot use as that option before the form starts; the
            // explorer must still open the master store.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OptionsKey))
                key.SetValue(OptionNames[0], "yes");
            Start();
            Assert.Equal(m_master, Explorer.CurrentStoreLocation);
            Assert.NotNull(Asset("GPIB0::22::INSTR"));
        }
    }
}
