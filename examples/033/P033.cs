/*
 * Drives the vee2net dialogs and member calls the way a host would, printing each result. Run
 * first builds a native assembly list for the assembly that declares Meter. Before each modal
 * dialog it arms Pick, whose timer waits for the dialog to be visible, selects a tree node and
 * presses the accept button, so each ShowDotNet call returns with its ref outputs filled in.
 * Arguments and results of member calls travel as native VARIANTs made by Variant, and one return
 * slot serves both calls. Host supplies the help and event-handler callbacks that Vee2Net receives
 * when it is constructed.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Examples
{
    // Plays the VEE host's part for vee2net (part 033): builds the assembly list the host hands
    // in, opens the select-type, select-member and edit-member dialogs (a timer picks like a user
    // would), invokes members through VARIANTs and routes an event to a host user function.
    // Run: cd bin && xvfb-run -a mono Examples.exe 033
    public static class P033
    {
        public static void Run(string[] args)
        {
            Vee2Net vee2Net = new Vee2Net(new Host(), null);
            // Only the top-level types of this assembly end up in the list.
            IntPtr assemblyInfos = HostAssemblyList(vee2Net, typeof(Meter).Assembly);

            string aqn = null, path = null;
            // Pick must be armed before the call, because ShowDotNetSelectTypeDlg runs a modal
            // dialog and returns only when it closes; the timer ticks inside that modal loop.
            Pick(delegate(Form f) { Select(FindTree(f).Nodes, "Meter"); });
            vee2Net.ShowDotNetSelectTypeDlg(assemblyInfos, "Examples.Meter", ref aqn, ref path);
            Console.WriteLine("type: " + aqn);

            string member = null, prefix = null; bool isSet = false, isStatic = false;
            Pick(delegate(Form f) { Select(FindTree(f).Nodes, "Scale(reading, factor)"); });
            IntPtr h = vee2Net.ShowDotNetSelectMemberDlg(IntPtr.Zero, aqn, path, false, ref member, ref prefix, ref isSet, ref isStatic);
            Console.WriteLine("member: " + member + (isStatic ? " (static)" : ""));

            bool nop = false;
            ArrayList code = null, names = new ArrayList(), dirs = null, types = null, shapes = null;
            // With no pick action, the edit dialog is accepted as it opens, with the initial
            // values given in the next call.
            Pick(null);
            vee2Net.ShowDotNetEditMemberDlg(IntPtr.Zero, aqn, path, member, new ArrayList(new string[] {"2.5", "4"}), prefix, "meter",
                0, 0, 0, isStatic ? 1 : 0, ref nop, ref code, ref names, ref dirs, ref types, ref shapes);
            Console.WriteLine("code: " + (code == null ? "(cancelled)" : (string)code[0]) + "  terminal types: " + String.Join(",", (string[])types.ToArray(typeof(string))));

            // Invoke Meter.Scale(2.5, 4) and meter.Read("V") as the host would.
            IntPtr[] vargs = { Variant(2.5), Variant(4.0) };
            // Variant(null) gives an empty VARIANT used as the output slot; it is read back after
            // each call, so the second call overwrites the first result.
            IntPtr ret = Variant(null);
            short flags = 1;
            string returnType = null;
            // Both arguments are passed as doubles so they match Scale(double, double); 2.5 * 4
            // gives 10.
            vee2Net.InvokeStaticMember(Marshal.GetIUnknownForObject(typeof(Meter)), ref flags, "Scale", vargs, 2, 0, ret, ref returnType);
            Console.WriteLine("Meter.Scale(2.5, 4) = " + Marshal.GetObjectForNativeVariant(ret));
            Meter meter = new Meter();
            IntPtr pUnk = Marshal.GetIUnknownForObject(meter);
            vee2Net.InvokeMember(IntPtr.Zero, null, pUnk, IntPtr.Zero, ref flags, "Read", new IntPtr[] { Variant("V") }, 1, 0, ret, ref returnType);
            Console.WriteLine("meter.Read(\"V\") = " + Marshal.GetObjectForNativeVariant(ret));

            // Route the meter's Overload event to the host user function "meter_Overload".
            vee2Net.GetVee2NetEvent().AddToEvent(pUnk, new IntPtr(7), new string[] { "meter_Overload" });
            // Read raises Overload only for "overload" and only while a handler is attached, so
            // this call exercises the connection that AddToEvent set up.
            meter.Read("overload");
        }

        // The host's callback object (the runtime's Managed2Vee).
        public class Host
        {
            public void ShowHelp(string topic) { Console.WriteLine("help: " + topic); }
            public void ShowHelp(IntPtr hWnd, string assembly, string ns, string cls, string name) { Console.WriteLine("help: " + ns + "." + cls); }
            public void CallEventHandler(IntPtr id, string userFunction, object[] args)
            {
                Console.WriteLine("host user function " + userFunction + " called for connection " + id + " with " + args.Length + " arguments");
            }
        }

        // Builds the native list the host passes: one tagASSEMBLYINFO with its types in the classes list.
        static IntPtr HostAssemblyList(Vee2Net vee2Net, Assembly assembly)
        {
            ManagedAssemblyInfo info = vee2Net.GetAssemblyReflector().QueryBasicAssemblyInfo(assembly);
            IntPtr asm = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(tagASSEMBLYINFO)));
            // The block is zeroed byte by byte, so every field not written below reads as null or
            // zero.
            for (int i = 0; i < Marshal.SizeOf(typeof(tagASSEMBLYINFO)); i++)
                Marshal.WriteByte(asm, i, 0);
            Write(asm, typeof(tagASSEMBLYINFO), "name", Marshal.StringToHGlobalAnsi(info.Name));
            Write(asm, typeof(tagASSEMBLYINFO), "displayName", Marshal.StringToHGlobalAnsi(info.DisplayName));
            Write(asm, typeof(tagASSEMBLYINFO), "location", Marshal.StringToHGlobalAnsi(info.FileName));
            IntPtr list = IntPtr.Zero;
            // Each node is prepended to the list, so the finished list runs in the reverse of the
            // dictionary's enumeration order.
            foreach (ManagedTypeInfo ti in info.ManagedTypeInfos.Values)
            {
                if ((ti.TypeKind & TypeKind.IsNested) != 0)
                    continue;
                IntPtr node = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(tagASSEMTYPEINFO)));
                Write(node, typeof(tagASSEMTYPEINFO), "next", list);
                Write(node, typeof(tagASSEMTYPEINFO), "name", Marshal.StringToHGlobalAnsi(ti.Name));
                Write(node, typeof(tagASSEMTYPEINFO), "type", ti.Type);
                Write(node, typeof(tagASSEMTYPEINFO), "classInfo", IntPtr.Zero);
                // Only an exact match counts: an interface gives 0, a struct 2 and an enum 3,
                // while every other value, including combined flags, gives 1.
                int kind = ti.TypeKind == TypeKind.IsInterface ? 0 : ti.TypeKind == TypeKind.IsStruct ? 2 : ti.TypeKind == TypeKind.IsEnum ? 3 : 1;
                Marshal.WriteInt32(node, (int)Marshal.OffsetOf(typeof(tagASSEMTYPEINFO), "asmTypeKind"), kind);
                list = node;
            }
            Write(asm, typeof(tagASSEMBLYINFO), "classes", list);
            return asm;
        }

        static void Write(IntPtr p, Type t, string field, IntPtr value)
        {
            Marshal.WriteIntPtr(p, (int)Marshal.OffsetOf(t, field), value);
        }

        static IntPtr Variant(object value)
        {
            // 24 bytes is the size of a VARIANT in a 64-bit process, and more than the 16 it needs
            // in a 32-bit one.
            IntPtr v = Marshal.AllocHGlobal(24);
            Marshal.GetNativeVariantForObject(value, v);
            return v;
        }

        // When the next dialog is shown, runs pick on it and presses its accept button.
        static void Pick(Action<Form> pick)
        {
            Timer timer = new Timer();
            timer.Interval = 1500;
            timer.Tick += delegate
            {
                // Stopping first keeps the timer from firing again while pick and the click run.
                timer.Stop();
                // The most recently opened form is taken as the dialog; while none is open or it
                // is not yet visible, the timer restarts and tries again 1.5 seconds later.
                Form f = Application.OpenForms.Count == 0 ? null : Application.OpenForms[Application.OpenForms.Count - 1];
                if (f == null || !f.Visible) { timer.Start(); return; }
                if (pick != null) pick(f);
                ((Button)f.AcceptButton).PerformClick();
            };
            timer.Start();
        }

        static TreeView FindTree(Control c)
        {
            foreach (Control child in c.Controls)
            {
                // Depth-first: a child that is itself a TreeView wins, otherwise that child's own
                // controls are searched; the result is null when the control tree holds no
                // TreeView.
                TreeView tv = child as TreeView ?? FindTree(child);
                if (tv != null) return tv;
            }
            return null;
        }

        static bool Select(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode n in nodes)
            {
                // Matches the exact node text, so a member entry must be given with its parameter
                // list, as in "Scale(reading, factor)"; the first match in depth-first order is
                // selected.
                if (n.Text == text) { n.TreeView.SelectedNode = n; return true; }
                if (Select(n.Nodes, text)) return true;
            }
            return false;
        }
    }

    // The test type the host browses.
    public class Meter
    {
        public event EventHandler Overload;
        public double Range { get; set; } = 10;
        public double Read(string function)
        {
            if (function == "overload" && Overload != null) Overload(this, EventArgs.Empty);
            // Returns 1.25 for "V" and 0 for any other function, including "overload".
            return function == "V" ? 1.25 : 0;
        }
        public static double Scale(double reading, double factor) { return reading * factor; }
    }
}
