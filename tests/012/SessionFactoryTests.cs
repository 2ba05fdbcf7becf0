/*
 * Checks the session factories end to end. Each test builds logical names, sessions and hardware
 * assets in an in-memory IVI configuration store, writes the store to a temporary file, and asks a
 * factory to open a logical name from that file. The factory must follow the logical name to its
 * session and the session to its asset address, read the session's data components, and then
 * either open a DirectIO connection or load a compiled driver wrapper type by name. xUnit creates
 * a new instance for each test, so each test gets its own store and temporary file, which Dispose
 * removes. Lookup failures must surface as the config store's exception types.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using Agilent.TMFramework.InstrumentDriverInterop;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.InstrumentIO.Configuration;
using Agilent.TMFramework.InternalUtils;
using Ivi.ConfigServer.Interop;
using Microsoft.CSharp;
using Xunit;

namespace Tests.P012
{
    public class SessionFactoryTests : IDisposable
    {
        /// <summary>
        /// Path.GetTempFileName creates the empty file when the instance is built; Serialize
        /// overwrites it and Dispose deletes it.
        /// </summary>
        readonly string m_file = Path.GetTempFileName();
        /// <summary>
        /// The factories never see this object, only the file it is serialized to, so every change
        /// must come before Serialize.
        /// </summary>
        readonly IviConfigStore m_store = new IviConfigStoreClass();

        public void Dispose() { File.Delete(m_file); }

        // A logical name with its session and hardware asset, typed as the instrument explorer does.
        IviSession Add(string name, string type, string address)
        {
            // The asset carries the I/O address the factories open, the session points at the
            // asset and the logical name points at the session, so a name reaches its address in
            // two hops.
            IviHardwareAsset asset = new IviHardwareAssetClass();
            asset.Name = name + " asset";
            asset.IOResourceDescriptor = address;
            m_store.HardwareAssets.Add(asset);
            IviSession session = new IviSessionClass();
            session.Name = name;
            session.HardwareAsset = asset;
            // The session type text decides which factory accepts the session; the tests pass
            // stored forms such as "DirectIO" and "VXIplug&play".
            SessionDriverTypeManager.SetSessionTypeDataComponentValue(session, type);
            m_store.Sessions.Add(session);
            IviLogicalName ln = new IviLogicalNameClass();
            ln.Name = name;
            ln.Session = session;
            m_store.LogicalNames.Add(ln);
            return session;
        }

        // Builds a driver wrapper assembly into the test folder, where Assembly.Load finds it.
        static void BuildWrapper(string fileName, string source)
        {
            // The wrapper is written next to the test assemblies because that folder is where
            // Assembly.Load probes.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // It references System.dll and the interop assembly from the same folder so that the
            // wrapper class can derive from the driver base classes.
            CompilerParameters p = new CompilerParameters(new[] { "System.dll",
                Path.Combine(dir, "Agilent.TMFramework.InstrumentDriverInterop.dll") }, Path.Combine(dir, fileName));
            CompilerResults r = new CSharpCodeProvider().CompileAssemblyFromSource(p, source);
            // The failure message is the first compiler error, or empty when there are no errors.
            Assert.False(r.Errors.HasErrors, r.Errors.Count > 0 ? r.Errors[0].ToString() : "");
        }

        [Fact]
        public void DirectIOOpensTheSessionAddressWithItsTimeouts()
        {
            // The simulated instrument at GPIB0::22 answers *IDN? with an identity that contains
            // the model number checked below.
            IviSession s = Add("Dmm", "DirectIO", "GPIB0::22::INSTR");
            // All three DirectIO components are set explicitly so the factory reads these values
            // rather than creating defaults; only the I/O timeout, 3500 ms, can be seen on the
            // opened connection.
            DirectIoSessionDriverTypeManager.SetLockedDataComponentValue(s, false);
            DirectIoSessionDriverTypeManager.SetOpenTimeoutDataComponentValue(s, 1000);
            DirectIoSessionDriverTypeManager.SetTimeoutDataComponentValue(s, 3500);
            m_store.Serialize(m_file);

            using (DirectIO io = DirectIOSessionFactory.CreateDirectIO("Dmm", m_file))
            {
                Assert.Equal(3500, io.Timeout);
                // A query round trip shows that the connection went to the session's address.
                io.WriteLine("*IDN?");
                Assert.Contains("34401A", io.Read());
            }
        }

        [Fact]
        public void VxipnpSessionCreatesTheWrapperClass()
        {
            // The wrapper file name is derived from the driver prefix that the session names
            // below, which is how the factory finds the assembly; the class keeps the (resource,
            // id query, reset) constructor that the factory calls.
            BuildWrapper(VxipnpWrapperUtils.WrapperFileName("t012dmm"), @"
                namespace Wrapped { public class T012Dmm : Agilent.TMFramework.InstrumentDriverInterop.VxipnpDriver {
                    public T012Dmm(string r, bool id, bool reset) : base(r, id, reset) {} } }");
            IviSession s = Add("Vpp", "VXIplug&play", "GPIB0::5::INSTR");
            VxipnpSessionDriverTypeManager.SetPrefixDataComponentValue(s, "t012dmm");
            // This must match the full name of the compiled class, because the factory creates
            // this type and not the base VxipnpDriver.
            VxipnpSessionDriverTypeManager.SetTypeNameDataComponentValue(s, "Wrapped.T012Dmm");
            // Id query and reset are set to opposite values so the test shows that each flag
            // reaches its own constructor argument.
            VxipnpSessionDriverTypeManager.SetIdQueryDataComponentValue(s, false);
            VxipnpSessionDriverTypeManager.SetResetDataComponentValue(s, true);
            m_store.Serialize(m_file);

            using (VxipnpDriver d = VxipnpDriverSessionFactory.CreateDriver("Vpp", m_file))
            {
                Assert.Equal("Wrapped.T012Dmm", d.GetType().FullName);
                // For VXIplug&play the resource name passed to the wrapper is the hardware asset
                // address.
                Assert.Equal("GPIB0::5::INSTR", d.ResourceName);
                Assert.False(d.IdQueryOnInit);
                Assert.True(d.ResetOnInit);
            }
        }

        [Fact]
        public void IviCSessionPassesTheLogicalNameToTheWrapper()
        {
            BuildWrapper(IviCWrapperUtils.WrapperFileName("t012ivic"), @"
                namespace Wrapped { public class T012IviC : Agilent.TMFramework.InstrumentDriverInterop.IviCDriver {
                    public T012IviC(string r, bool id, bool reset) : base(r, id, reset) {} } }");
            IviSession s = Add("IviDmm", "IVI-C", "GPIB0::22::INSTR");
            // An IVI-C session takes its prefix from its software module rather than from a
            // session data component, so the module is registered in the store and attached to the
            // session.
            IviSoftwareModule m = new IviSoftwareModuleClass();
            m.Name = "t012ivic";
            m.Prefix = "t012ivic";
            m_store.SoftwareModules.Add(m);
            s.SoftwareModule = m;
            IviCSessionDriverTypeManager.SetTypeNameDataComponentValue(s, "Wrapped.T012IviC");
            IviCSessionDriverTypeManager.SetIdQueryDataComponentValue(s, true);
            IviCSessionDriverTypeManager.SetResetDataComponentValue(s, false);
            m_store.Serialize(m_file);

            using (IviCDriver d = IviCDriverSessionFactory.CreateDriver("IviDmm", m_file))
            {
                // Unlike the VXIplug&play case, the IVI-C wrapper receives the logical name, not
                // the asset address.
                Assert.Equal("IviDmm", d.ResourceName);
                Assert.True(d.IdQueryOnInit);
                Assert.False(d.ResetOnInit);
            }
        }

        [Fact]
        public void StoreLookupFailuresBecomeConfigStoreExceptions()
        {
            // Dmm is a DirectIO name, and Vpp is a VXIplug&play name whose prefix is never set.
            Add("Dmm", "DirectIO", "GPIB0::22::INSTR");
            IviSession noPrefix = Add("Vpp", "VXIplug&play", "GPIB0::5::INSTR");
            m_store.Serialize(m_file);

            // A name that is absent from the store fails with that name quoted in the message.
            IviItemDoesNotExistException missing = Assert.Throws<IviItemDoesNotExistException>(
                () => DirectIOSessionFactory.CreateDirectIO("Nope", m_file));
            Assert.Contains("\"Nope\"", missing.Message);
            // A name whose session has the wrong type fails with a message naming the session type
            // the factory wanted.
            IncompatibleSessionException wrong = Assert.Throws<IncompatibleSessionException>(
                () => VxipnpDriverSessionFactory.CreateDriver("Dmm", m_file));
            Assert.Equal("The session of the logical name \"Dmm\" is not a VXIplug&play session.", wrong.Message);
            // A VXIplug&play session without a prefix counts as no VXIplug&play session.
            Assert.Throws<IncompatibleSessionException>(() => VxipnpDriverSessionFactory.CreateDriver("Vpp", m_file));
            // An unreadable store is a store error, not a missing name.
            IviConfigStoreException bad = Assert.Throws<IviConfigStoreException>(
                () => DirectIOSessionFactory.CreateDirectIO("Dmm", m_file + ".absent"));
            Assert.IsNotType<IviItemDoesNotExistException>(bad);
        }

        [Fact]
        public void TheFirstExplicitStoreBecomesTheProcessDefault()
        {
            IviSession s = Add("Dmm", "DirectIO", "GPIB0::22::INSTR");
            DirectIoSessionDriverTypeManager.GetLockedDataComponentValue(s);      // creates the defaults
            DirectIoSessionDriverTypeManager.GetOpenTimeoutDataComponentValue(s);
            DirectIoSessionDriverTypeManager.GetTimeoutDataComponentValue(s);
            m_store.Serialize(m_file);
            // An empty store saved to a second file, used to tell the two paths apart.
            string other = Path.GetTempFileName();
            new IviConfigStoreClass().Serialize(other);
            // This clears any process-wide default so that the next explicit path becomes the
            // first one.
            m_store.ProcessDefaultLocation = "";
            try
            {
                // The first call that passes a path sets the process default to that file.
                DirectIOSessionFactory.CreateDirectIO("Dmm", m_file).Dispose();
                // An explicit path is still honoured after the default is set: the other store is
                // empty, so Dmm is missing there.
                Assert.Throws<IviItemDoesNotExistException>(() => DirectIOSessionFactory.CreateDirectIO("Dmm", other));
                // Without a path the first store is used again, not the later one.
                DirectIOSessionFactory.CreateDirectIO("Dmm").Dispose();
                // The default still holds the first path even though a second path was used in
                // between.
                Assert.Equal(m_file, m_store.ProcessDefaultLocation);
            }
            finally { m_store.ProcessDefaultLocation = ""; File.Delete(other); }
        }
    }
}
