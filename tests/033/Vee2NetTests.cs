/*
 * Tests the Vee2Net bridge from several sides. These cover reflecting an assembly's types and
 * members, calling members with values passed as native VARIANTs, and converting host values to
 * CLR types. They also cover routing CLR events to a host object, reading XML doc comments,
 * finding IVI-COM driver prefixes in a config store, copying assemblies, and building the
 * select-type dialog from unmanaged structures. Sample supplies each kind of member, and Host
 * records event calls.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Ivi.ConfigServer.Interop;
using Xunit;

namespace Tests.P033
{
    /// <summary>
    /// Holds one of each member kind that the reflector classifies: event, property, instance
    /// method, method with an out parameter, and static method.
    /// </summary>
    public class Sample
    {
        public event EventHandler Changed;
        public int Value { get; set; }
        public int Add(int a, int b) { return a + b; }
        public void Split(double x, out double half) { half = x / 2; }
        public static string Join(string a, string b) { return a + b; }
        public void Raise() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    public class Host
    {
        public ArrayList Calls = new ArrayList();
        /// <summary>
        /// Records each call as the handler name and the id joined with "@", so a test can check
        /// both values passed.
        /// </summary>
        public void CallEventHandler(IntPtr id, string userFunction, object[] args) { Calls.Add(userFunction + "@" + id); }
    }

    public class Vee2NetTests
    {
        /// <summary>
        /// Allocates unmanaged memory for one VARIANT and fills it from the value.
        /// </summary>
        static IntPtr Variant(object value)
        {
            IntPtr v = Marshal.AllocHGlobal(24);
            Marshal.GetNativeVariantForObject(value, v);
            return v;
        }

        /// <summary>
        /// A Type target goes through InvokeStaticMember, and any other target through InvokeMember
        /// with the object's IUnknown. The result is read back from the ret VARIANT, which starts
        /// empty from null.
        /// </summary>
        static object Invoke(Vee2Net v, object target, short flags, string name, params object[] args)
        {
            IntPtr[] vargs = Array.ConvertAll(args, Variant);
            IntPtr ret = Variant(null);
            string type = null;
            if (target is Type)
                v.InvokeStaticMember(Marshal.GetIUnknownForObject(target), ref flags, name, vargs, vargs.Length, 0, ret, ref type);
            else
                v.InvokeMember(IntPtr.Zero, null, Marshal.GetIUnknownForObject(target), IntPtr.Zero, ref flags, name, vargs, vargs.Length, 0, ret, ref type);
            return Marshal.GetObjectForNativeVariant(ret);
        }

        [Fact]
        public void ReflectsTypesAndMembers()
        {
            AssemblyReflector r = new AssemblyReflector();
            ManagedAssemblyInfo info = r.QueryBasicAssemblyInfo(typeof(Sample).Assembly);
            ManagedTypeInfo ti = (ManagedTypeInfo)info.ManagedTypeInfos[typeof(Sample).FullName];
            Assert.Equal(TypeKind.IsClass, ti.TypeKind);
            Assert.Equal(new[] { "Changed" }, ti.ClassInfo.EventNames);
            // ti.Type holds a GCHandle as an IntPtr whose target is the Type itself; the dialog
            // test writes the same value into an unmanaged record.
            Assert.Same(typeof(Sample), ((GCHandle)ti.Type).Target);
            Assert.Contains("Tests", info.TopLevelNamespaces.ToArray());

            ArrayList members = r.QueryAssemblyBrowseInfo(typeof(Sample), DetailLevel.Basic, 0);
            Hashtable kinds = new Hashtable();
            // Keys each listed member by its display name, which includes parameter names and
            // marks out parameters.
            foreach (ManagedBrowseInfo mbi in members) kinds[mbi.Name] = mbi.MemberKind;
            // The implicit constructor is listed as Sample(), with kStatic set besides
            // kConstructor.
            Assert.Equal(MemberKinds.kConstructor | MemberKinds.kStatic, kinds["Sample()"]);
            Assert.Equal(MemberKinds.kMethod, kinds["Add(a, b)"]);
            // Split, which returns void, also carries kSub, while Add, which returns Int32, is
            // kMethod alone.
            Assert.Equal(MemberKinds.kMethod | MemberKinds.kSub, kinds["Split(x, out half)"]);
            Assert.Equal(MemberKinds.kMethod | MemberKinds.kStatic, kinds["Join(a, b)"]);
            Assert.Equal(MemberKinds.kProperty, kinds["Value"]);
            Assert.Equal(MemberKinds.kEvent, kinds["Changed"]);
            // Property accessors are not listed as members of their own.
            Assert.False(kinds.ContainsKey("get_Value"));
            Assert.Equal("Int32 Add(Int32 a, Int32 b)", r.QueryMemberString(typeof(Sample).GetMethod("Add"), 0, 1));

            // Members reached through a property: instance members only, no constructors.
            foreach (ManagedBrowseInfo mbi in r.QueryAssemblyBrowseInfo(typeof(Sample), DetailLevel.Full, 1))
                Assert.Equal(0, mbi.MemberKind & (MemberKinds.kStatic | MemberKinds.kConstructor));
            // At CreateOnly level one entry is listed; Sample declares no constructor of its own.
            Assert.Single(r.QueryAssemblyBrowseInfo(typeof(Sample), DetailLevel.CreateOnly, 0));
        }

        [Fact]
        public void InvokesStaticAndInstanceMembers()
        {
            Vee2Net v = new Vee2Net(null, null);
            // The flags as these calls use them: 1 calls a method, 4 sets a property and 2 reads
            // one.
            Assert.Equal("ab", Invoke(v, typeof(Sample), 1, "Join", "a", "b"));
            Sample s = new Sample();
            // "add" finds Add, so name matching ignores case.
            Assert.Equal(5, Invoke(v, s, 1, "add", 2, 3));
            Invoke(v, s, 4, "Value", 9);
            Assert.Equal(9, Invoke(v, s, 2, "Value"));

            // An out argument is written back to its VARIANT when the host expects outputs.
            IntPtr[] vargs = { Variant(3.0), Variant(0.0) };
            short flags = 1; string type = null;
            // The 1 after the argument count asks for out values to be written back, and
            // IntPtr.Zero passes no return VARIANT.
            v.InvokeMember(IntPtr.Zero, null, Marshal.GetIUnknownForObject(s), IntPtr.Zero, ref flags, "Split", vargs, 2, 1, IntPtr.Zero, ref type);
            Assert.Equal(1.5, Marshal.GetObjectForNativeVariant(vargs[1]));
            // An unknown name throws MissingMemberException.
            Assert.Throws<MissingMemberException>(() => Invoke(v, s, 1, "NoSuchMethod"));
        }

        [Fact]
        public void ConvertsHostValues()
        {
            Vee2Net v = new Vee2Net(null, null);
            // The type goes in as its IUnknown; a result of 1 means convertible and 0 means not.
            Func<Type, int> supported = t => v.IsConvertToClrTypeSupported(Marshal.GetIUnknownForObject(t));
            Assert.Equal(1, supported(typeof(int)));
            Assert.Equal(1, supported(typeof(DateTime)));
            Assert.Equal(0, supported(typeof(IntPtr)));
            Assert.Equal(0, supported(typeof(int[])));
            Assert.Equal(0, supported(typeof(Sample)));

            Func<Type, object, object> convert = (t, value) =>
                Marshal.GetObjectForIUnknown(v.ConvertToClrType(Marshal.GetIUnknownForObject(t), Variant(value)));
            // 3.7 becomes 4, so a double converts to int by rounding, not truncation.
            Assert.Equal(4, convert(typeof(int), 3.7));
            // A string is parsed into the target type.
            Assert.Equal((short)12, convert(typeof(short), "12"));
            // Host time: seconds, two days before tick 0.
            Assert.Equal(new DateTime(TimeSpan.TicksPerDay), convert(typeof(DateTime), 3 * 86400.0));
            // 300 does not fit in a byte, so the conversion throws instead of wrapping.
            Assert.Throws<OverflowException>(() => convert(typeof(byte), 300));
        }

        [Fact]
        public void RoutesEventsThroughGeneratedBridge()
        {
            Host host = new Host();
            Vee2NetEvent events = new Vee2Net(host, null).GetVee2NetEvent();
            Sample s = new Sample();
            IntPtr unk = Marshal.GetIUnknownForObject(s);
            // Hooks Sample's Changed event under id 5; the result is 1 for the one handler name
            // given.
            Assert.Equal(1, events.AddToEvent(unk, new IntPtr(5), new[] { "s_Changed" }));
            s.Raise();
            // Raising the event calls the host with the handler name and the id that were given.
            Assert.Equal(new object[] { "s_Changed@5" }, host.Calls.ToArray());

            // Removing returns 1 the first time and 0 once nothing is hooked, and the Raise in
            // between adds no call.
            Assert.Equal(1, events.RemoveFromEvent(unk));
            s.Raise();
            Assert.Single(host.Calls);
            Assert.Equal(0, events.RemoveFromEvent(unk));
            // A name that matches no event of Sample hooks nothing and returns 0.
            Assert.Equal(0, events.AddToEvent(unk, new IntPtr(5), new[] { "s_NoSuchEvent" }));
        }

        [Fact]
        public void FindsDocComment()
        {
            string dir = Path.Combine(Path.GetTempPath(), "p033doc");
            Directory.CreateDirectory(dir);
            // The doc file sits beside the code base under the same name with an .xml extension,
            // as Lib.xml beside Lib.dll.
            File.WriteAllText(Path.Combine(dir, "Lib.xml"),
                "<doc><members><member name=\"M:Tests.P033.Sample.Add(System.Int32,System.Int32)\"><summary>\n  Adds   two numbers.\n</summary></member>" +
                "<member name=\"M:Tests.P033.Sample.Split(System.Double,System.Double@)\"><summary>Halves.</summary></member></members></doc>");
            XMLDocParser p = new XMLDocParser();
            string codeBase = Path.Combine(dir, "Lib.dll");
            // Line breaks and runs of spaces in the summary collapse to single spaces, and the
            // ends are trimmed.
            Assert.Equal("Adds two numbers.", p.Query(codeBase, typeof(Sample).GetMethod("Add")));
            Assert.Equal("Halves.", p.Query(codeBase, typeof(Sample).GetMethod("Split")));
            // A member with no entry, and a code base with no doc file, both give null.
            Assert.Null(p.Query(codeBase, typeof(Sample).GetMethod("Raise")));
            Assert.Null(p.Query(Path.Combine(dir, "Missing.dll"), typeof(Sample).GetMethod("Add")));
        }

        [Fact]
        public void FindsIviComDriverPrefix()
        {
            string file = Path.Combine(Path.GetTempPath(), "p033store.xml");
            IviConfigStoreClass store = new IviConfigStoreClass();
            store.SoftwareModules.Add(new IviSoftwareModuleClass { Name = "AgDmm", Prefix = "AgDmm", ProgID = "AgDmm.AgDmm", SupportedInstrumentModels = "34401A, 34410A" });
            store.SoftwareModules.Add(new IviSoftwareModuleClass { Name = "Ag34970", Prefix = "Ag34970", ProgID = "Ag34970.Ag34970" });
            store.SoftwareModules.Add(new IviSoftwareModuleClass { Name = "CDriver", Prefix = "ag5000" });
            store.Serialize(file);
            // The store is found through this environment variable; the finally block puts the old
            // value back.
            string old = Environment.GetEnvironmentVariable(IviConfigStoreClass.MasterLocationVariable);
            Environment.SetEnvironmentVariable(IviConfigStoreClass.MasterLocationVariable, file);
            try
            {
                IviComFinder finder = new IviComFinder();
                // CDriver, which has no ProgID, is left out, and the two prefixes come back as
                // Ag34970 then AgDmm, not in the order they were added.
                Assert.Equal(new[] { "Ag34970", "AgDmm" }, finder.DriverPrefixes);
                Assert.Equal("AgDmm", finder.IviComDriverPrefixForInstrument("Agilent 34410A"));
                // Ag34970 lists no models, yet it is chosen for a 34970A.
                Assert.Equal("Ag34970", finder.IviComDriverPrefixForInstrument("HP 34970A"));
                // No match gives the empty string, not null.
                Assert.Equal("", finder.IviComDriverPrefixForInstrument("DSO5034"));
            }
            finally
            {
                Environment.SetEnvironmentVariable(IviConfigStoreClass.MasterLocationVariable, old);
            }
        }

        [Fact]
        public void CopyReportsFailure()
        {
            string src = Path.GetTempFileName();
            string dir = Path.Combine(Path.GetTempPath(), "p033copy");
            Directory.CreateDirectory(dir);
            // Success returns 1 and puts the file under its own name; a missing target folder or
            // source gives 0 rather than an exception.
            Assert.Equal(1, Vee2NetUtils.CopyAssemblyToDirectory(dir, src));
            Assert.True(File.Exists(Path.Combine(dir, Path.GetFileName(src))));
            Assert.Equal(0, Vee2NetUtils.CopyAssemblyToDirectory(Path.Combine(dir, "missing"), src));
            Assert.Equal(0, Vee2NetUtils.CopyAssemblyToDirectory(dir, src + ".none"));
        }

        [Fact]
        public void SelectTypeDialogListsHostTypes()
        {
            Vee2Net v = new Vee2Net(null, null);
            ManagedTypeInfo ti = (ManagedTypeInfo)v.GetAssemblyReflector().QueryBasicAssemblyInfo(typeof(Sample).Assembly).ManagedTypeInfos[typeof(Sample).FullName];
            // Builds a tagASSEMTYPEINFO by hand: zeroed by StructureToPtr of a default value, then
            // name, type handle and kind written at their field offsets.
            IntPtr type = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(tagASSEMTYPEINFO)));
            Marshal.StructureToPtr(new tagASSEMTYPEINFO(), type, false);
            Marshal.WriteIntPtr(type, (int)Marshal.OffsetOf(typeof(tagASSEMTYPEINFO), "name"), Marshal.StringToHGlobalAnsi(typeof(Sample).FullName));
            Marshal.WriteIntPtr(type, (int)Marshal.OffsetOf(typeof(tagASSEMTYPEINFO), "type"), ti.Type);
            Marshal.WriteInt32(type, (int)Marshal.OffsetOf(typeof(tagASSEMTYPEINFO), "asmTypeKind"), (int)tagASSEMTYPEKIND.classKind);
            // The assembly record named Tests points its interfaces field at that single type
            // record.
            IntPtr asm = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(tagASSEMBLYINFO)));
            Marshal.StructureToPtr(new tagASSEMBLYINFO(), asm, false);
            Marshal.WriteIntPtr(asm, (int)Marshal.OffsetOf(typeof(tagASSEMBLYINFO), "name"), Marshal.StringToHGlobalAnsi("Tests"));
            Marshal.WriteIntPtr(asm, (int)Marshal.OffsetOf(typeof(tagASSEMBLYINFO), "interfaces"), type);

            // The full name passed in selects that type in the tree, as the last assertion checks.
            Form dlg = v.GetSelectTypeDlg(asm, typeof(Sample).FullName);
            TreeView tree = null;
            // The TreeView sits three levels of controls below the form; the first one found is
            // kept.
            foreach (Control c in dlg.Controls) foreach (Control d in c.Controls) foreach (Control e in d.Controls) tree = tree ?? e as TreeView;
            TreeNode ns = tree.Nodes[0].Nodes[0];
            Assert.Equal("Tests.P033", ns.Text);
            TypeNode tn = (TypeNode)ns.Nodes[0];
            Assert.Equal("Sample", tn.Text);
            Assert.Equal("class", tn.Kind);
            Assert.Same(tn, tree.SelectedNode);
        }
    }
}
