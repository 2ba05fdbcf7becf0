using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Agilent.VEE.Utils;

namespace Examples
{
    // Plays the VEE host's part for the runtime's managed half (part 034) as far as no host
    // callback is reached: host property records behind a property proxy and their converters,
    // the point-type and line-type drop-downs, the PE check, WrapLines, the instrument sample
    // lookup and the process stats log. Everything else calls back into the host (README).
    // Run: cd bin && xvfb-run -a mono Examples.exe 034 [screenshot.png]
    public static class P034
    {
        public static unsafe void Run(string[] args)
        {
            // Host property records: a line type, a point type (the default property), an enum and
            // a property list holding the first two.
            _property* line = Property("LineType", "Line Type", propType.propALINETYPE, 0);
            _property* point = Property("PointType", "Point Type", propType.propAPOINTTYPE, 1);
            _property* mode = Property("Mode", "Mode", propType.propAPROPENUM, 0);
            _property* list = Property("Trace", "Trace 1", propType.propAVEEPROPLIST, 0);
            SortedList modes = new SortedList { { 0, "Off" }, { 1, "On" } };
            VeePropList trace = new VeePropList(null, new[] {
                new VeePropertyDescriptor(line, null, false, null, null, null),
                new VeePropertyDescriptor(point, null, false, null, null, null) });
            VeePropertyProxy proxy = new VeePropertyProxy(null, new[] {
                new VeePropertyDescriptor(mode, null, true, modes, null, null),
                new VeePropertyDescriptor(list, null, false, null, trace, null) });

            Console.WriteLine("default property: " + proxy.GetDefaultProperty());
            foreach (PropertyDescriptor d in proxy.GetProperties())
                Console.WriteLine("{0} ({1}): {2}, {3}, read-only {4}", d.DisplayName, d.Name, d.PropertyType.Name, d.Converter.GetType().Name, d.IsReadOnly);
            PropertyDescriptor traceDesc = proxy.GetProperties()["Trace"];
            Console.WriteLine("Trace shows as \"{0}\" with {1} children; its default: {2}", traceDesc.Converter.ConvertToString(traceDesc.GetValue(proxy)),
                traceDesc.Converter.GetProperties(traceDesc.GetValue(proxy)).Count, trace.GetDefaultProperty().DisplayName);
            ArrayList modeValues = new ArrayList(proxy.GetProperties()["Mode"].Converter.GetStandardValues());
            Console.WriteLine("Mode values: " + string.Join(", ", (string[])modeValues.ToArray(typeof(string))));

            TypeConverter lineConv = trace.GetProperties()["LineType"].Converter, pointConv = trace.GetProperties()["PointType"].Converter;
            foreach (string name in new[] { "Solid", "Dot", "DashDot", "dashdotdot" })
            {
                object index = lineConv.ConvertFromString(name);
                Console.WriteLine("line \"{0}\" -> index {1} -> \"{2}\"", name, index, lineConv.ConvertToString(index));
            }
            foreach (string name in new[] { "Point", "Diamond", "Xbox", "hourglass", "nonsense" })
            {
                object type = pointConv.ConvertFromString(name);
                Console.WriteLine("point \"{0}\" -> type {1} -> \"{2}\"", name, type, pointConv.ConvertToString(type));
            }

            string bin = Path.GetDirectoryName(typeof(VeePropertyProxy).Assembly.Location);
            Console.WriteLine("isManaged(veeRun.dll) = " + Module.isManaged(Path.Combine(bin, "veeRun.dll")));
            Console.WriteLine("isManaged(/bin/sh) = " + Module.isManaged("/bin/sh"));
            Console.Write("WrapLines(\"abcdefgh\\nxy\", 3):\n" + Module.WrapLines("abcdefgh\nxy", 3));

            // The host keeps an InstrSampleFinder (027) behind a GCHandle and asks it per IDN.
            string examples = Path.Combine(Path.GetTempPath(), "p034_examples");
            string dir = Path.Combine(examples, InstrSampleFinder.InstrumentSamplesDirName);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "dmm.xml"), "<InstrSampleSnippet xmlns='urn:InstrSampleSnippet'><Sample filename='dmm.vee'>" +
                "<Description>reads a dmm</Description><LogicalInstrument name='dmm'><Instrument idn='ACME,DMM100,0,1.0'/></LogicalInstrument></Sample></InstrSampleSnippet>");
            GCHandle finder = GCHandle.Alloc(new InstrSampleFinder(examples, new ArrayList()));
            IntPtr idn = Marshal.StringToHGlobalAnsi("ACME,DMM100,0,1.0");
            void* info = Module.InstrSampleFinderXmlFileInfoForIdn(((IntPtr)finder).ToPointer(), (sbyte*)idn, null);
            InstrSampleXmlInfo sample = (InstrSampleXmlInfo)((GCHandle)new IntPtr(info)).Target;
            Console.WriteLine("sample for ACME,DMM100: {0} ({1})", sample.SampleFileName, sample.LogicalInstrName);

            Module.set_ForceOutputEveryNIterations(5);
            for (int i = 1; i <= 10; i++)
                Module.LogProcessStats(i);

            // The drop-downs the point-type and line-type editors show.
            Form form = new Form { Text = "veeRun drop-downs", ClientSize = new Size(360, 340) };
            form.Controls.Add(new PointTypeControl(15) { Bounds = new Rectangle(10, 10, 160, 320) });
            form.Controls.Add(new LineTypeControl(4) { Bounds = new Rectangle(190, 10, 160, 110) });
            if (args.Length > 0)
            {
                Timer timer = new Timer { Interval = 1500 };
                timer.Tick += delegate
                {
                    timer.Stop();
                    using (Bitmap shot = new Bitmap(form.Width, form.Height))
                    {
                        using (Graphics g = Graphics.FromImage(shot))
                            g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                        shot.Save(args[0]);
                    }
                    form.Close();
                };
                timer.Start();
            }
            Application.Run(form);
        }

        // The host is a 32-bit process and the descriptors read its names through 32-bit addresses,
        // so the records live below 4 GB here too (mmap at a free low address).
        [DllImport("libc")]
        static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);
        static unsafe byte* s_low, s_lowEnd;

        static unsafe byte* LowAlloc(int size)
        {
            if (s_low == null || s_low + size > s_lowEnd)
            {
                // PROT_READ|WRITE, MAP_PRIVATE|ANONYMOUS|FIXED_NOREPLACE; -1 where the address is taken.
                for (long at = 0x10000000; (long)(s_low = (byte*)mmap(new IntPtr(at), (UIntPtr)65536, 3, 0x100022, -1, IntPtr.Zero)) == -1; at += 0x1000000) { }
                s_lowEnd = s_low + 65536;
            }
            byte* p = s_low;
            s_low += (size + 7) & ~7;
            return p;
        }

        static unsafe sbyte* LowString(string s)
        {
            byte* p = LowAlloc(s.Length + 1);
            for (int i = 0; i < s.Length; i++) p[i] = (byte)s[i];
            p[s.Length] = 0;
            return (sbyte*)p;
        }

        static unsafe _property* Property(string name, string displayName, propType kind, int isDefault)
        {
            _property* p = (_property*)LowAlloc(sizeof(_property));
            p->mName = LowString(name);
            p->mDisplayName = LowString(displayName);
            p->mPropBits = (int)kind;
            p->mDefault = isDefault;
            p->mDefaultValue = null;
            return p;
        }
    }
}
