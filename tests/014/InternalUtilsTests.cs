/*
 * Unit tests for the configuration-store helpers. They cover converting session driver types to
 * and from their stored text, and the data-component managers that read and write typed values on
 * IVI sessions. They also cover the IVI-C driver finder, which looks for driver files under the
 * IVI root and matches instrument models to prefixes. Finally, they check the install-path helpers
 * that root project references in the registered install or in a developer tree. Several tests
 * change process-wide state, the registry or an environment variable, and put it back in finally;
 * the IVI root is set once and then reused.
 */
using System;
using System.IO;
using Agilent.TMFramework.InternalUtils;
using Ivi.ConfigServer.Interop;
using Microsoft.Win32;
using Xunit;

namespace Tests.P014
{
    public class SessionDriverTypeTests
    {
        [Fact]
        public void StoredTextParsesBackAndTheWinFormsTextDoesNot()
        {
            // Every enum value must come back unchanged after converting to its stored text and
            // back.
            foreach (SessionDriverType t in Enum.GetValues(typeof(SessionDriverType)))
                Assert.Equal(t, ConfigStoreUtils.SessionDriverTypeOf(ConfigStoreUtils.SessionDriverTypeString(t)));
            // The WinForms form doubles the ampersand, because WinForms reads a single & as a
            // mnemonic marker; that display text does not parse back.
            Assert.Equal("VXIplug&&play", ConfigStoreUtils.SessionDriverTypeStringWinForms(SessionDriverType.Vxipnp));
            Assert.Throws<ArgumentException>(() => ConfigStoreUtils.SessionDriverTypeOf("VXIplug&&play"));
        }

        [Fact]
        public void LogicalNameTypeIsUnknownUntilSetAndVxipnpNeedsAPrefix()
        {
            IviLogicalName ln = new IviLogicalNameClass();
            ln.Name = "Dmm";
            ln.Session = new IviSessionClass();
            Assert.Equal(SessionDriverType.Unknown, ConfigStoreUtils.SessionDriverTypeOf(ln));
            Assert.Equal(0, ln.Session.DataComponents.Count);   // a plain read adds nothing

            SessionDriverTypeManager.SetSessionTypeDataComponentValue(ln.Session, "VXIplug&play");
            // The type text alone is not enough for VXIplug&play; the session also needs a prefix.
            Assert.Equal(SessionDriverType.Unknown, ConfigStoreUtils.SessionDriverTypeOf(ln));
            VxipnpSessionDriverTypeManager.SetPrefixDataComponentValue(ln.Session, "ag34401");
            // Once the prefix is set, the same logical name reports the VXIplug&play type.
            Assert.Equal(SessionDriverType.Vxipnp, ConfigStoreUtils.SessionDriverTypeOf(ln));
        }
    }

    public class SessionDriverTypeManagerTests
    {
        [Fact]
        public void ComponentsAreCreatedWithDefaultsAndSurviveTheStoreFile()
        {
            IviSession session = new IviSessionClass();
            session.Name = "Scope";
            // Each getter on a fresh session creates its component with a default: timeout 2000,
            // not locked, and id query on.
            Assert.Equal(2000, DirectIoSessionDriverTypeManager.GetTimeoutDataComponentValue(session));
            Assert.False(DirectIoSessionDriverTypeManager.GetLockedDataComponentValue(session));
            Assert.True(IviCSessionDriverTypeManager.GetIdQueryDataComponentValue(session));
            DirectIoSessionDriverTypeManager.SetOpenTimeoutDataComponentValue(session, 5000);
            DirectIoSessionDriverTypeManager.SetLockedDataComponentValue(session, true);
            // IVI-C and IVI-COM share the VXIplug&play components.
            IviComSessionDriverTypeManager.SetResetDataComponentValue(session, false);
            IviCSessionDriverTypeManager.SetTypeNameDataComponentValue(session, "Vendor.Dmm");
            // Setting the session type adds one more component, alongside the driver settings
            // above.
            SessionDriverTypeManager.SetSessionTypeDataComponentValue(session, "IVI-C");

            IviConfigStore store = new IviConfigStoreClass();
            store.Sessions.Add(session);
            string file = Path.GetTempFileName();
            try
            {
                store.Serialize(file);
                IviConfigStore read = new IviConfigStoreClass();
                // Reading the file back into a new store shows that the components were written to
                // it.
                read.Deserialize(file);
                IviSession s = read.Sessions["Scope"];
                Assert.Equal(5000, DirectIoSessionDriverTypeManager.GetOpenTimeoutDataComponentValue(s));
                Assert.Equal(2000, DirectIoSessionDriverTypeManager.GetTimeoutDataComponentValue(s));
                Assert.True(DirectIoSessionDriverTypeManager.GetLockedDataComponentValue(s));
                Assert.False(VxipnpSessionDriverTypeManager.GetResetDataComponentValue(s));
                Assert.Equal("Vendor.Dmm", VxipnpSessionDriverTypeManager.GetTypeNameDataComponentValue(s));
                Assert.Equal("IVI-C", SessionDriverTypeManager.GetSessionTypeDataComponentValue(s));
                // Seven components: timeout, locked, id query, open timeout, reset, type name and
                // session type. Writes through the IVI-C, IVI-COM and VXIplug&play managers land
                // on shared components rather than adding copies.
                Assert.Equal(7, s.DataComponents.Count);
            }
            finally { File.Delete(file); }
        }
    }

    public class DriverFinderTests
    {
        // The IVI root comes from the machine's (here Mono's) registry and is cached once read.
        static string IviRoot()
        {
            // A fresh root is registered only when none is known yet; once read, the value is
            // cached, so later calls reuse the first root.
            if (IviCDriverFinder.IviCDriverBaseDir.Length == 0)
            {
                // A unique folder name keeps this root apart from any earlier run's files.
                string dir = Path.Combine(Path.GetTempPath(), "ivi-root-" + Guid.NewGuid().ToString("N"));
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\IVI"))
                    key.SetValue("IVIStandardRootDir", dir);
            }
            return IviCDriverFinder.IviCDriverBaseDir;
        }

        static IviSoftwareModule Module(string prefix, string models, params string[] files)
        {
            foreach (string f in files)
            {
                // Each pattern is formatted with the prefix, so "Drivers/{0}/{0}.fp" with prefix
                // p3458 gives Drivers/p3458/p3458.fp; an empty file is enough for the finder.
                string path = Path.Combine(IviRoot(), string.Format(f, prefix));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, "");
            }
            IviSoftwareModule m = new IviSoftwareModuleClass();
            m.Name = prefix + " driver";
            m.Prefix = prefix;
            m.SupportedInstrumentModels = models;
            return m;
        }

        [Fact]
        public void OnlyModulesWithFpDllAndHeaderAreIviCDriversAndModelsPickThePrefix()
        {
            // A random prefix keeps these modules apart from files that other runs left under the
            // shared IVI root.
            string p = "t" + Guid.NewGuid().ToString("N").Substring(0, 6);
            IviConfigStore store = new IviConfigStoreClass();
            // The dmm module uses the Bin and Include folders, the 3458 module keeps all its files
            // in its Drivers folder, and the noh module has no header.
            store.SoftwareModules.Add(Module(p + "dmm", "34401A, 34410A", "Drivers/{0}/{0}.fp", "Bin/{0}_32.dll", "Include/{0}.h"));
            store.SoftwareModules.Add(Module(p + "3458", "", "Drivers/{0}/{0}.fp", "Drivers/{0}/{0}.dll", "Drivers/{0}/{0}.h"));
            store.SoftwareModules.Add(Module(p + "noh", "E4980A", "Drivers/{0}/{0}.fp", "Bin/{0}.dll"));

            IviCDriverFinder finder = new IviCDriverFinder(store);
            // Only the two modules with an .fp file, a DLL and a header qualify; the expected
            // order is the reverse of the order in which they were added.
            Assert.Equal(new[] { p + "3458", p + "dmm" }, finder.DriverPrefixes);
            // The dmm module's model list contains 34410A, so that module's prefix is picked.
            Assert.Equal(p + "dmm", finder.IviCDriverPrefixForInstrument("Agilent 34410A"));
            // No model list matches: the prefix that holds the model number wins.
            Assert.Equal(p + "3458", finder.IviCDriverPrefixForInstrument("HP 3458A"));
            // E4980A is listed only on the module without a header, which is not a driver, so no
            // prefix is returned.
            Assert.Equal("", finder.IviCDriverPrefixForInstrument("E4980A"));
            Assert.Null(finder.GetIviSoftwareModule(p + "noh"));
            // Looking a module up by prefix returns the store's own module object, found under its
            // module name.
            Assert.Same(store.SoftwareModules[p + "dmm driver"], finder.GetIviSoftwareModule(p + "dmm"));
        }

        [Fact]
        public void StrictPrefixMatchMustStartThePrefix()
        {
            string[] prefixes = { "hp34401", "ag34410" };
            // Loose matching accepts ag34410 for 34410A even though the prefix does not start with
            // the model text.
            Assert.Equal("ag34410", DriverFinderUtils.PrefixForModelInfo(prefixes, "34410A", false));
            // Strict matching needs the model text at the start of the prefix, and neither prefix
            // starts with 34410A.
            Assert.Equal("", DriverFinderUtils.PrefixForModelInfo(prefixes, "34410A", true));
            // AG34410 matches the start of ag34410, so the comparison ignores case.
            Assert.Equal("ag34410", DriverFinderUtils.PrefixForModelInfo(prefixes, "AG34410", true));
        }
    }

    public class InstallPathTests
    {
        [Fact]
        public void ReferencesAreRootedInTheRegisteredInstallExceptThePlaceholder()
        {
            // The install key is named after this assembly's major, minor and build numbers.
            Version v = typeof(InstallPaths).Assembly.GetName().Version;
            string keyName = string.Format(@"Software\Agilent\TMFramework\v{0}.{1}.{2}", v.Major, v.Minor, v.Build);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
                key.SetValue("InstallDir", "/opt/tmf");
            try
            {
                string[] ns = null, refs = null; bool[] copyLocal = null;
                // Copies the VXIplug&play default namespaces, references and copy-local flags into
                // new arrays.
                ConfigStoreUtils.CopyDefaultProjectInfoVpp(ref ns, ref refs, ref copyLocal);
                // Rewrites the references in place as full paths under the install's Assemblies
                // folder.
                ConfigStoreUtils.SetupProjectReferencesDirectories(null, refs, null, null);
                string dir = Path.Combine("/opt/tmf", "Assemblies");
                Assert.Equal(Path.Combine(dir, "Agilent.TMFramework.InstrumentDriverInterop.dll"), refs[0]);
                Assert.Equal(Path.Combine(dir, "Agilent.TMFramework.InstrumentIO.Configuration.dll"), refs[2]);
                // The placeholder entry is not given a path.
                Assert.Equal("<AssemblyName>", refs[3]);
                // The shared defaults are untouched.
                Assert.Equal("Agilent.TMFramework.InstrumentDriverInterop", ConfigStoreUtils.DefaultProjectReferencesVxipnp[0]);
            }
            finally { Registry.LocalMachine.DeleteSubKey(keyName); }
        }

        [Fact]
        public void WithoutAnInstallTheDeveloperTreeIsUsed()
        {
            // The old value is saved so finally can restore it, including when it is null.
            string old = Environment.GetEnvironmentVariable("SWOOSH_ROOT");
            Environment.SetEnvironmentVariable("SWOOSH_ROOT", "/src");
            try
            {
                // The path is built by appending backslash-separated folders to the variable's
                // value, even on a platform whose separator is '/'.
                Assert.Equal("/src\\swoosh\\Src\\BuiltComponents\\Debug\\", InstallPaths.GetTMFrameworkAssembliesDir());
                // The redist bin folder resolves to the same folder.
                Assert.Equal(InstallPaths.GetTMFrameworkAssembliesDir(), InstallPaths.GetTMToolkitRedistBinDir());
            }
            finally { Environment.SetEnvironmentVariable("SWOOSH_ROOT", old); }
        }
    }
}
