/*
 * Drives the new driver session wizard on copies of a store file, walking its pages from a timer
 * that records each page type and presses a button the test chooses. Walk passes a context array
 * to Execute, reads back the returned logical name and the save flag, and writes the store only
 * when that flag is set. Other tests drive the wrap status page directly. InstallSimDmm sets up
 * registry roots, driver files and a pre-generated wrapper so the simdmm driver can be picked in
 * the wizard.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Ivi.ConfigServer.Interop;
using Agilent.TMFramework;
using Agilent.TMFramework.InstrumentDriverInterop.Design;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMToolkit.VSWizards;
using Xunit;

namespace Tests.P026
{
    // The wizard as the instrument explorer runs it: Execute(null, 0, ...) on a store file.
    public class NewDriverSessionWizardTests
    {
        /// <summary>
        /// One shared folder for all tests; copies and generated files are overwritten on each run,
        /// not removed.
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "t026");

        // Runs the wizard; act is called on each page shown (page, wizard) and returns the button to press.
        static object[] Walk(string storePath, string model, Func<WizardPage, NewDriverSessionWizard, Button> act, List<string> pages)
        {
            IviConfigStore store = new IviConfigStoreClass();
            store.Deserialize(storePath);
            // Context slots used here are: 0 the store, 1 its path, 2 the asset the session is
            // for, 3 the slot that receives the new logical name, 4 the model that drivers are
            // matched against, and 5 the save flag read back after the run.
            object[] ctx = { store, storePath, store.HardwareAssets["34401A"], null, model, false, null, null, null };
            object[] custom = new object[0];
            EnvDTE.wizardResult result = EnvDTE.wizardResult.wizardResultFailure;
            NewDriverSessionWizard wizard = new NewDriverSessionWizard();
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                // The timer is stopped while a page is handled, so a slow click cannot let a
                // second tick press another button; it restarts only when the button was neither
                // Finish nor Cancel.
                t.Stop();
                if (!wizard.Visible) return;
                pages.Add(wizard.CurrentPage.GetType().Name);
                // More than twelve pages means the walk is not reaching the end, so Cancel is
                // pressed to let Execute return.
                Button b = pages.Count > 12 ? wizard.WizardCancelButton : act(wizard.CurrentPage, wizard);
                b.PerformClick();
                if (b != wizard.FinishButton && b != wizard.WizardCancelButton) t.Start();
            };
            t.Start();
            wizard.Execute(null, 0, ref ctx, ref custom, ref result);
            t.Stop();
            // The wizard only reports whether the store should be saved; writing the file is left
            // to the caller, here Walk.
            if (true.Equals(ctx[5]))
                store.Serialize(storePath);
            return ctx;
        }

        static T Field<T>(object obj, string name)
        {
            // Climbs the base types because GetField with NonPublic does not return private fields
            // declared on a base class.
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null) return (T)f.GetValue(obj);
            }
            throw new MissingFieldException(name);
        }

        static string CopyStore(string name)
        {
            Directory.CreateDirectory(Root);
            string path = Path.Combine(Root, name);
            // Overwriting restores the original store on every run, since the shared folder keeps
            // earlier copies.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IviConfigurationStore.xml"), path, true);
            return path;
        }

        static Button NextOrFinish(WizardPage page, NewDriverSessionWizard w)
        {
            // Pages are told apart by type name: the finish page gets Finish, and every other page
            // gets Next.
            return page.GetType().Name == "FinishPage" ? w.FinishButton : w.NextButton;
        }

        [Fact]
        public void DirectIoSessionIsAddedToTheStoreAndReturned()
        {
            string path = CopyStore("dio.xml");
            List<string> pages = new List<string>();
            bool nextWithPlaceholder = true;
            object[] ctx = Walk(path, "NoSuchModel", (page, w) =>
            {
                if (page is SelectSessionTypePage)
                {
                    // no installed driver fits the model: the placeholder keeps Next off until Direct I/O is chosen
                    nextWithPlaceholder = w.NextButton.Enabled;
                    Field<RadioButton>(page, "m_directIoRadioButton").Checked = true;
                }
                return NextOrFinish(page, w);
            }, pages);

            // Read on the session type page before the radio button was set.
            Assert.False(nextWithPlaceholder);
            Assert.Equal(new[] { "DriverStartPage", "SelectSessionTypePage", "DirectIoConfigSessionPage", "FinishPage" }, pages);
            IviLogicalName returned = (IviLogicalName)ctx[3];
            Assert.Equal(true, ctx[5]);
            IviConfigStore saved = new IviConfigStoreClass();
            saved.Deserialize(path);
            IviLogicalName name = saved.LogicalNames[returned.Name];
            Assert.Equal("34401A", name.Session.HardwareAsset.Name);
            // The copied store holds one logical name, so the one added by the wizard makes two.
            Assert.Equal(2, saved.LogicalNames.Count);
        }

        [Fact]
        public void UncheckedSaveBoxIsReportedBack()
        {
            string path = CopyStore("nosave.xml");
            object[] ctx = Walk(path, null, (page, w) =>
            {
                if (page is SelectSessionTypePage)
                    Field<RadioButton>(page, "m_directIoRadioButton").Checked = true;
                if (page.GetType().Name == "DirectIoConfigSessionPage")
                    Field<CheckBox>(page, "m_SaveConfigFileCheckBox").Checked = false;
                return NextOrFinish(page, w);
            }, new List<string>());
            // The logical name is still returned, but with the save flag false Walk leaves the
            // file at its original single name.
            Assert.NotNull(ctx[3]);
            Assert.Equal(false, ctx[5]);
            IviConfigStore saved = new IviConfigStoreClass();
            saved.Deserialize(path);
            Assert.Equal(1, saved.LogicalNames.Count);
        }

        [Fact]
        public void VxipnpSessionNamesTheGeneratedWrapperClass()
        {
            string path = CopyStore("vpp.xml");
            InstallSimDmm(false);
            List<string> pages = new List<string>();
            Walk(path, null, (page, w) =>
            {
                if (page is SelectSessionTypePage)
                {
                    ComboBox combo = Field<ComboBox>(page, "m_comboBox");
                    foreach (object item in combo.Items)
                        if (item.ToString().StartsWith("simdmm - ")) combo.SelectedItem = item;
                }
                return NextOrFinish(page, w);
            }, pages);

            Assert.Equal(new[] { "DriverStartPage", "SelectSessionTypePage", "VxipnpConfigSessionPage", "FinishPage" }, pages);
            string xml = File.ReadAllText(path);
            // The ampersand is escaped in the XML, hence the &amp; in the expected session type.
            Assert.Contains("VXIplug&amp;play", xml);
            // The wrapper class is named after the driver prefix with its first letter
            // capitalized.
            Assert.Contains("Agilent.TMFramework.InstrumentDriverInterop.VxipnpWrappers.Simdmm", xml);
        }

        [Fact]
        public void IviCSessionNamesItsSoftwareModuleAndWrapperClass()
        {
            string path = CopyStore("ivic.xml");
            InstallSimDmm(true);
            IviConfigStore store = new IviConfigStoreClass();
            store.Deserialize(path);
            // The IVI-C session needs a software module with a prefix, so one is added to the
            // store file before the wizard reads it.
            store.SoftwareModules.Add(new IviSoftwareModuleClass { Name = "simdmm", Prefix = "simdmm" });
            store.Serialize(path);
            List<string> pages = new List<string>();
            Walk(path, null, (page, w) =>
            {
                if (page is SelectSessionTypePage)
                {
                    ComboBox combo = Field<ComboBox>(page, "m_comboBox");
                    foreach (object item in combo.Items)
                        if (item.ToString() == "simdmm - IVI-C") combo.SelectedItem = item;
                }
                return NextOrFinish(page, w);
            }, pages);

            Assert.Equal(new[] { "DriverStartPage", "SelectSessionTypePage", "IviCConfigSessionPage", "FinishPage" }, pages);
            string xml = File.ReadAllText(path);
            Assert.Contains("SoftwareModule=\"simdmm\"", xml);
            Assert.Contains("Value=\"IVI-C\"", xml);
            Assert.Contains("Agilent.TMFramework.InstrumentDriverInterop.IviCWrappers.Simdmm", xml);
        }

        [Fact]
        public void WrapProgressOutOfRangeIsClampedOnTheBar()
        {
            WrapStatusTemplatePage page = new WrapStatusTemplatePage();
            // Reading Handle creates the page's window; DoEvents below lets queued UI work run
            // before the bar is read.
            IntPtr h = page.Handle;
            MethodInfo m = typeof(WrapStatusTemplatePage).GetMethod("WrapProgressEventHandler", BindingFlags.Instance | BindingFlags.NonPublic);
            m.Invoke(page, new object[] { this, new ProgressUpdateEventArgs("over", 150) });
            Application.DoEvents();
            // 150 is clamped to the bar's top, 100, and -5 below is clamped to its bottom, 0.
            Assert.Equal(100, Field<ProgressBar>(page, "m_progressBar").Value);
            m.Invoke(page, new object[] { this, new ProgressUpdateEventArgs("under", -5) });
            Application.DoEvents();
            Assert.Equal(0, Field<ProgressBar>(page, "m_progressBar").Value);
        }

        // The VXIplug&play wrap status page on a driver whose close function takes a parameter
        // that its panel lacks.
        class BrokenDriverWrapPage : WrapStatusTemplatePage
        {
            public string H, Fp;
            /// <summary>
            /// The overrides make the page wrap a VXIplug&amp;play driver with prefix simdmm from
            /// the test's own header and panel files.
            /// </summary>
            protected override string Prefix { get { return "simdmm"; } }
            protected override SessionDriverType SessionDriverType { get { return SessionDriverType.Vxipnp; } }
            protected override VxipnpWrapperGenerator NewVxipnpWrapperGenerator(string prefix) { return new VxipnpWrapperGenerator(prefix, H, Fp, "simdmm_32.dll"); }
            /// <summary>
            /// Calls the protected entry hook, which starts the wrap as if the wizard had moved
            /// forward to this page.
            /// </summary>
            public void Enter() { OnEnteringPageForward(null); }
        }

        [Fact]
        public void FailedWrapSaysSoAndSortsTheLogIntoTheTabs()
        {
            Directory.CreateDirectory(Root);
            string h = Path.Combine(Root, "broken.h"), fp = Path.Combine(Root, "broken.fp");
            // The header is the shipped one with an extra parameter added to the close function.
            File.WriteAllText(h, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "simdmm.h")).Replace("simdmm_close (ViSession vi)", "simdmm_close (ViSession vi, ViInt32 mode)"));
            Examples.FpFile.Write(fp, "simdmm", "Simulated DMM", Examples.FpFile.SimDmmPanels(true));
            BrokenDriverWrapPage page = new BrokenDriverWrapPage { H = h, Fp = fp };
            IntPtr handle = page.Handle;
            Wizard wizard = new Wizard();
            wizard.Pages.Add(page);
            string report = null;
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                // The error report window appears while Enter runs; its report is captured and the
                // window closed so the run can go on.
                foreach (Form f in Application.OpenForms)
                    if (f is ErrorReporterForm) { report = ((ErrorReporterForm)f).ErrorReporter.ErrorReport; f.Close(); break; }
            };
            t.Start();
            page.Enter();
            t.Stop();

            string failed = "The VXIplug&play wrapper for simdmm could not be generated.";
            Assert.Equal(failed, Field<Label>(page, "m_resultsLabel").Text);
            Assert.Contains(failed, report);
            // Informational messages land in the parse tab and none in the compile tab, which is
            // how the log is sorted.
            Assert.Contains("Information: Function 'simdmm_init' translated to 'Init'.", Field<TextBox>(page, "m_parseInfoTextBox").Lines);
            Assert.DoesNotContain(Field<TextBox>(page, "m_compileTextBox").Lines, l => l.StartsWith("Information:"));
        }

        // simdmm installed as a VXIplug&play or IVI-C driver (part 009's header and function
        // panels), its wrapper generated beforehand as the wizard does inside Visual Studio.
        // The driver root is read from the registry once a process, so a root that another test
        // registered first is the one used.
        static void InstallSimDmm(bool iviC)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(iviC ? @"SOFTWARE\IVI" : @"SOFTWARE\VXIPNP_Alliance\VXIPNP\CurrentVersion"))
                key.SetValue(iviC ? "IVIStandardRootDir" : "VXIPNPPATH", Path.Combine(Root, iviC ? "ivi" : "vxipnp"));
            // The root is read back from the driver finder rather than taken from the value just
            // written, because the finder may already hold a root from an earlier test; for
            // VXIplug&play the parent of the base folder is used.
            string root = iviC ? IviCDriverFinder.IviCDriverBaseDir : Path.GetDirectoryName(VxipnpDriverFinder.VxipnpDriverBaseDir);
            string drv = Path.Combine(root, iviC ? "Drivers/simdmm" : "WinNT/simdmm");
            Directory.CreateDirectory(drv);
            Directory.CreateDirectory(Path.Combine(root, iviC ? "Bin" : "WinNT/Bin"));
            string wrappers = Path.Combine(Root, "tmfw/Driver Wrappers");
            Directory.CreateDirectory(wrappers);
            File.Copy(Path.Combine(bin, "simdmm.h"), Path.Combine(drv, "simdmm.h"), true);
            string fp = Path.Combine(drv, "simdmm.fp");
            Examples.FpFile.Write(fp, "simdmm", "Simulated DMM", Examples.FpFile.SimDmmPanels(true));
            File.WriteAllText(Path.Combine(root, iviC ? "Bin/simdmm_32.dll" : "WinNT/Bin/simdmm_32.dll"), "");
            // The framework install key is versioned by the major, minor and build of its utility
            // assembly. It points at the tmfw folder, whose Driver Wrappers subfolder receives the
            // wrapper below.
            Version v = Assembly.Load("Agilent.TMFramework.InternalUtils").GetName().Version;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(string.Format(@"Software\Agilent\TMFramework\v{0}.{1}.{2}", v.Major, v.Minor, v.Build)))
                key.SetValue("InstallDir", Path.Combine(Root, "tmfw"));
            string h = Path.Combine(drv, "simdmm.h");
            // The IVI-C generator derives from the VXIplug&play one, so a single variable holds
            // either.
            VxipnpWrapperGenerator gen = iviC ? new IviCWrapperGenerator("simdmm", h, fp, "simdmm_32.dll") : new VxipnpWrapperGenerator("simdmm", h, fp, "simdmm_32.dll");
            int rc = gen.GenerateWrapper(null, null, Path.Combine(wrappers, iviC ? "simdmm.dll" : "simdmmVpp.dll"), null);
            // A nonzero return code means the wrapper was not generated, and setup fails here.
            Assert.Equal(0, rc);
        }
    }
}
