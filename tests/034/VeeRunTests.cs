/*
 * Tests the VEE utilities that run without the host: the line and point type converters, a
 * property proxy over host records built here, the PE managed-code check, line wrapping, the
 * instrument sample lookup and process stats logging. Host records are built in unsafe code from a
 * bump allocator over memory mapped at a low address. Names are copied into that memory as
 * null-terminated byte strings, and the records reach VeePropertyDescriptor through Descriptor. Pe
 * writes temporary PE images, and Lines captures traced output; the stats test changes static
 * Module settings and restores them in a finally block.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Agilent.VEE.Utils;
using Xunit;

namespace Tests.P034
{
    // What runs without the VEE host: the converters' mappings, the property proxy over host
    // records made here, the PE check, WrapLines, the sample lookup and the stats log.
    public unsafe class VeeRunTests
    {
        [Fact]
        public void LineAndPointTypeNamesMapBothWays()
        {
            // Each converter maps a name to its index in a fixed table and back, so the arrays
            // below must list the names in table order.
            TypeConverter line = new VeeLineTypeConverter(), point = new VeePointTypeConverter();
            string[] lines = { "Solid", "Point", "Dot", "Dash", "DashDot", "DashDotDot" };
            for (int i = 0; i < lines.Length; i++)
            {
                // Parsing ignores case: lower-cased names still give their index.
                Assert.Equal(i, line.ConvertFromString(lines[i].ToLower()));
                Assert.Equal(lines[i], line.ConvertToString(i));
            }
            string[] points = { "Point", "Diamond", "Box", "X", "Plus", "Spike", "Fill", "Triangle", "Table", "Star",
                                "Octagon", "UpArrow", "Splat", "I", "Y", "Xbox", "Z", "Hourglass" };
            for (int i = 0; i < points.Length; i++)
            {
                // Upper-cased names cover the other direction of case.
                Assert.Equal(i, point.ConvertFromString(points[i].ToUpper()));
                Assert.Equal(points[i], point.ConvertToString(i));
            }
            // Unknown names read as the first entry, and out-of-range values show as it.
            Assert.Equal(0, line.ConvertFromString("Wavy"));
            // Six line names fill indexes 0 to 5, so 9 is out of range.
            Assert.Equal("Solid", line.ConvertToString(9));
            Assert.Equal(0, point.ConvertFromString("Circle"));
            // Eighteen point names fill 0 to 17, so 18 is the first index past the end.
            Assert.Equal("Point", point.ConvertToString(18));
        }

        [Fact]
        public void ProxyOverHostRecordsGivesTypesConvertersEditorsAndDefault()
        {
            // Each record holds a name, a display name, its kind in the property bits and a
            // default flag, all in low memory from LowAlloc.
            _property* mode = Property("Mode", "Mode", propType.propAPROPENUM, 0);
            _property* font = Property("Font", "Title Font", propType.propAFONT, 0);
            _property* line = Property("LineType", "Line Type", propType.propALINETYPE, 1);
            _property* point = Property("PointType", "Point Type", propType.propAPOINTTYPE, 1);
            _property* trace = Property("Trace", "Trace 1", propType.propAVEEPROPLIST, 0);
            VeePropList traceList = new VeePropList(null, new[] { Descriptor(point, false, null, null) });
            // Only Mode is read-only and has an enum table, keyed 2 "On" and 1 "Off".
            VeePropertyProxy proxy = new VeePropertyProxy(null, new[] {
                Descriptor(mode, true, new SortedList { { 2, "On" }, { 1, "Off" } }, null),
                Descriptor(font, false, null, null),
                Descriptor(line, false, null, null),
                Descriptor(trace, false, null, traceList) });

            // The first record flagged default wins; the names come from the host record.
            Assert.Equal("Line Type", proxy.GetDefaultProperty().DisplayName);
            // Even with a BrowsableAttribute.No filter all four descriptors come back.
            PropertyDescriptorCollection props = proxy.GetProperties(new Attribute[] { BrowsableAttribute.No });
            Assert.Equal(4, props.Count);
            Assert.True(props["Mode"].IsReadOnly);
            // An enum property is exposed as its string label, not its number.
            Assert.Equal(typeof(string), props["Mode"].PropertyType);
            // The standard values follow the SortedList key order, 1 then 2, so Off comes before
            // On whatever the insertion order.
            Assert.Equal(new[] { "Off", "On" }, props["Mode"].Converter.GetStandardValues().Cast<string>());
            Assert.IsType<VeeFontEditor>(props["Font"].GetEditor(typeof(UITypeEditor)));
            Assert.Equal(typeof(VeeFont), props["Font"].PropertyType);
            Assert.IsType<VeeLineTypeConverter>(props["LineType"].Converter);
            Assert.IsType<VeeLineTypeEditor>(props["LineType"].GetEditor(typeof(UITypeEditor)));
            Assert.False(props["LineType"].CanResetValue(proxy));

            // A property list is its own value, shown by the name of the property holding it and
            // expanding to its own descriptors.
            PropertyDescriptor traceDesc = props["Trace"];
            Assert.Same(traceList, traceDesc.GetValue(proxy));
            // Building the descriptor sets the list's ParentDescriptor, linking the list to the
            // property that holds it.
            Assert.Same(traceDesc, traceList.ParentDescriptor);
            Assert.Equal("Trace 1", traceDesc.Converter.ConvertToString(traceList));
            // The converter expands the list into its own descriptors, here the single point
            // descriptor.
            PropertyDescriptor child = Assert.Single(traceDesc.Converter.GetProperties(traceList).Cast<PropertyDescriptor>());
            Assert.IsType<VeePointTypeConverter>(child.Converter);
            Assert.Same(proxy, proxy.GetPropertyOwner(traceDesc));
        }

        [Fact]
        public void PropertyListArraysLinkEveryElementBack()
        {
            // Empty lists are enough, since only the back links and the type are checked.
            VeePropList a = new VeePropList(null, new VeePropertyDescriptor[0]), b = new VeePropList(null, new VeePropertyDescriptor[0]);
            // The last constructor argument takes an array of lists, and the single sub-list
            // argument is null.
            VeePropertyDescriptor d = new VeePropertyDescriptor(Property("Traces", "Traces", propType.propAVEEPROPLISTARRAY, 0),
                null, false, null, null, new[] { a, b });
            Assert.Same(d, a.ParentDescriptor);
            Assert.Same(d, b.ParentDescriptor);
            // A list-array property reports System.Array as its type.
            Assert.Equal(typeof(Array), d.PropertyType);
        }

        [Fact]
        public void IsManagedReadsTheClrDirectoryOfPe32AndPe32Plus()
        {
            // The managed assembly under test, read from disk, must count as managed.
            Assert.True(Module.isManaged(typeof(VeePropertyProxy).Assembly.Location));
            // A PE32 image with no data directory entry set has no CLR header, so it is not
            // managed.
            Assert.False(Module.isManaged(Pe(0x10B, 232, false)));
            // Offsets count from the PE signature: 24 bytes for signature and file header, then
            // 112 bytes of PE32+ optional fields and 14 eight-byte entries reach the CLR entry at
            // 248. In PE32 the fields take 96 bytes, giving 232.
            Assert.True(Module.isManaged(Pe(0x20B, 248, true)));
            // A native PE32+ file: the import address table sits where PE32 keeps the CLR entry.
            Assert.False(Module.isManaged(Pe(0x20B, 232, true)));
            // A text file with no MZ header must yield false.
            string notPe = Path.GetTempFileName();
            File.WriteAllText(notPe, "#!/bin/sh\n");
            Assert.False(Module.isManaged(notPe));
        }

        [Fact]
        public void WrapLinesBreaksEachLineAtTheLimit()
        {
            // Each input line is cut into pieces of at most the limit, each ending in CRLF.
            // "abcdefgh" gives abc, def and gh, then "xy", then the closing CRLF.
            Assert.Equal("abc\r\ndef\r\ngh\r\nxy\r\n\r\n", Module.WrapLines("abcdefgh\nxy", 3));
            // A line exactly at the limit does not produce an empty extra piece.
            Assert.Equal("abc\r\n\r\n", Module.WrapLines("abc", 3));
            // Empty lines are dropped; the result always ends with an extra CRLF.
            Assert.Equal("a\r\nb\r\n\r\n", Module.WrapLines("a\n\nb", 5));
            Assert.Equal("\r\n", Module.WrapLines("", 5));
        }

        [Fact]
        public void SampleLookupGoesThroughTheHostsFinderHandle()
        {
            // A unique folder per run keeps runs from seeing each other's samples.
            string examples = Path.Combine(Path.GetTempPath(), "p034_" + Guid.NewGuid().ToString("N"));
            string dir = Path.Combine(examples, InstrSampleFinder.InstrumentSamplesDirName);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "dmm.xml"), "<InstrSampleSnippet xmlns='urn:InstrSampleSnippet'><Sample filename='dmm.vee'>" +
                "<Description>reads a dmm</Description><LogicalInstrument name='dmm'><Instrument idn='ACME,DMM100,0,1.0'/></LogicalInstrument></Sample></InstrSampleSnippet>");
            // The finder reaches the lookup as a GCHandle pointer, and the handle keeps it alive
            // until Free.
            GCHandle finder = GCHandle.Alloc(new InstrSampleFinder(examples, new ArrayList()));
            try
            {
                // The lower-cased idn still finds the sample whose XML gives it in upper case.
                void* info = Lookup(finder, "acme,dmm100,0,1.0");
                // The result is itself a GCHandle to an InstrSampleXmlInfo, which the caller
                // frees.
                InstrSampleXmlInfo sample = (InstrSampleXmlInfo)((GCHandle)new IntPtr(info)).Target;
                Assert.Equal("dmm.vee", sample.SampleFileName);
                ((GCHandle)new IntPtr(info)).Free();
                // An empty idn matches nothing and gives a null pointer.
                Assert.True(Lookup(finder, "") == null);
            }
            finally
            {
                finder.Free();
            }
            Assert.True(Module.InstrSampleFinderXmlFileInfoForIdn(null, null, null) == null);
        }

        [Fact]
        public void StatsAreLoggedEveryNthIterationOrWhenForced()
        {
            // Trace.Listeners is process-wide, so the listener is removed in finally.
            Lines lines = new Lines();
            Trace.Listeners.Add(lines);
            try
            {
                // Zero turns the interval trigger off, leaving only the every-third-iteration
                // rule.
                Module.set_ForceOutputOnInterval(0);
                Module.set_ForceOutputEveryNIterations(3);
                // With N = 3, iterations 1 to 6 log only at 3 and 6.
                for (int i = 1; i <= 6; i++)
                    Module.LogProcessStats(i);
                // Passing true logs 7 even though it is not a multiple of 3.
                Module.LogProcessStatsEx(7, true);
                // Each line starts "Iteration N:", so the text before the first colon names the
                // call that logged it.
                Assert.Equal(new[] { "Iteration 3", "Iteration 6", "Iteration 7" }, lines.Written.Select(l => l.Substring(0, l.IndexOf(':'))));
                Assert.Contains("(peak ", lines.Written[0]);

                // With both triggers off only forced calls log; an interval brings them back.
                lines.Written.Clear();
                Module.set_ForceOutputEveryNIterations(0);
                Module.LogProcessStats(9);
                Assert.Empty(lines.Written);
                Module.set_ForceOutputOnInterval(1);
                // The sleep lets the interval pass before call 10, and the single line shows that
                // call then logs.
                System.Threading.Thread.Sleep(5);
                Module.LogProcessStats(10);
                Assert.Single(lines.Written);
            }
            finally
            {
                Trace.Listeners.Remove(lines);
                // The settings are static on Module, so they are set back to every 10 iterations
                // with no interval.
                Module.set_ForceOutputEveryNIterations(10);
                Module.set_ForceOutputOnInterval(0);
            }
        }

        /// <summary>
        /// Only WriteLine is recorded, one entry per line, and Write is ignored.
        /// </summary>
        class Lines : TraceListener
        {
            public readonly System.Collections.Generic.List<string> Written = new System.Collections.Generic.List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message) { Written.Add(message); }
        }

        static void* Lookup(GCHandle finder, string idn)
        {
            // The idn is copied into unmanaged memory as a null-terminated ANSI string and freed
            // after the call, so the pointer is valid only during it.
            IntPtr str = Marshal.StringToHGlobalAnsi(idn);
            // The handle's IntPtr value is passed as the opaque finder pointer, and the third
            // argument is null.
            try { return Module.InstrSampleFinderXmlFileInfoForIdn(((IntPtr)finder).ToPointer(), (sbyte*)str, null); }
            finally { Marshal.FreeHGlobal(str); }
        }

        // A minimal PE header: optional header magic and one nonzero data directory entry.
        static string Pe(int magic, int directoryOffset, bool directorySet)
        {
            // 1024 zero bytes cover every offset written here, the highest being 0x80 + 248.
            byte[] file = new byte[1024];
            file[0] = (byte)'M'; file[1] = (byte)'Z';
            // Offset 60 is e_lfanew, the file offset of the PE signature, here 0x80.
            file[60] = 0x80;
            file[0x80] = (byte)'P'; file[0x81] = (byte)'E';
            // The optional header begins 24 bytes after the signature, and its magic is stored
            // little-endian.
            file[0x80 + 24] = (byte)magic; file[0x80 + 25] = (byte)(magic >> 8);
            if (directorySet)
                file[0x80 + directoryOffset] = 0x20;
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, file);
            return path;
        }

        static VeePropertyDescriptor Descriptor(_property* p, bool readOnly, SortedList enums, VeePropList sub)
        {
            // The second argument and the list array are always null here.
            return new VeePropertyDescriptor(p, null, readOnly, enums, sub, null);
        }

        // The host is a 32-bit process and the descriptors read its names through 32-bit
        // addresses, so the records are made below 4 GB (mmap at a free low address).
        [DllImport("libc")]
        static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);
        /// <summary>
        /// These are the bump pointer and the end of the chunk mapped last.
        /// </summary>
        static byte* s_low, s_lowEnd;

        static byte* LowAlloc(int size)
        {
            // A new 64 KB chunk is mapped on first use or when a request would run past the end,
            // and the old chunk's remainder is left unused.
            if (s_low == null || s_low + size > s_lowEnd)
            {
                // PROT_READ|WRITE, MAP_PRIVATE|ANONYMOUS|FIXED_NOREPLACE; -1 where the address is taken.
                for (long at = 0x18000000; (long)(s_low = (byte*)mmap(new IntPtr(at), (UIntPtr)65536, 3, 0x100022, -1, IntPtr.Zero)) == -1; at += 0x1000000) { }
                s_lowEnd = s_low + 65536;
            }
            byte* p = s_low;
            // Sizes round up to 8 so each record stays 8-aligned: a 13-byte request advances the
            // pointer by 16.
            s_low += (size + 7) & ~7;
            return p;
        }

        static sbyte* LowString(string s)
        {
            // One extra byte holds the terminating zero.
            byte* p = LowAlloc(s.Length + 1);
            // Only each char's low byte is kept, so names must be ASCII to read back unchanged.
            for (int i = 0; i < s.Length; i++) p[i] = (byte)s[i];
            p[s.Length] = 0;
            return (sbyte*)p;
        }

        static _property* Property(string name, string displayName, propType kind, int isDefault)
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
