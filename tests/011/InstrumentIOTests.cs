/*
 * Integration tests for the InstrumentIO library, run against the simulated VISA bus, whose
 * configured instruments supply the expected IDN strings, addresses and attributes. DirectIO tests
 * cover text, list and IEEE block formatting, service requests, locking, VISA errors, socket
 * limits and disposal. VisaResourceName and VisaResourceNameComparer tests cover how names are
 * parsed, compared and sorted. InstrumentFinder tests cover discovery, per-interface searches,
 * attribute queries and IDN identification with cancellation. Waveform tests build data from a
 * preamble string. Most session tests call Clear first so each starts from an empty device buffer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.InstrumentIO.Discovery;
using Agilent.TMFramework.InstrumentIO.InstrumentSupport;
using Xunit;

namespace Tests.P011
{
    // These run on the simulated bus of the visa32 stand-in, with the instruments listed in
    // stubs/native/visa32/visa32.conf (copied beside the binaries).
    public class DirectIOTests
    {
        [Fact]
        public void WritesAndReadsTextNumberListsAndIeeeBlocks()
        {
            // The using block disposes the session even when an assertion fails.
            using (DirectIO io = new DirectIO("GPIB0::5::INSTR"))
            {
                io.Clear();
                io.WriteLine("*IDN?");
                // Read returns the response without its trailing newline.
                Assert.Equal("Simulated Instruments,33120A,0,8.0-5.0-1.0", io.Read());

                // The simulated instrument sends back what it receives, so each write is checked
                // by reading it back.
                io.WriteList(new double[] { 1.5, -2, 0.003 });
                Assert.Equal(new double[] { 1.5, -2, 0.003 }, io.ReadListAsDoubleArray());

                // The separator applies both to formatting the written list and to splitting the
                // read one.
                io.ListSeparator = ";";
                io.WriteList(new int[] { 7, 8 });
                Assert.Equal(new int[] { 7, 8 }, io.ReadListAsInt32Array());

                io.WriteIeeeBlock(new short[] { 1, -2, 300 });
                Assert.Equal(new short[] { 1, -2, 300 }, io.ReadIeeeBlockAsInt16Array());

                // The byte order setting decides how block elements are laid out on the bus.
                io.InstrumentByteOrder = InstrumentByteOrder.LittleEndian;
                io.WriteIeeeBlock(new short[] { 258 });
                // Trace: 258 is 0x0102, which little-endian order puts on the bus as bytes 2 then
                // 1, after the header "#12" (one length digit, length 2) and before the newline.
                Assert.Equal(new byte[] { (byte)'#', (byte)'1', (byte)'2', 2, 1, (byte)'\n' }, io.UnbufferedRead(100));

                io.WriteNumber(12.75);
                // Reading 12.75 as Int32 gives 12, so the value is truncated rather than rounded
                // to 13.
                Assert.Equal(12, io.ReadNumberAsInt32());
            }
        }

        [Fact]
        public void ServiceRequestIsRaisedWithTheStatusByte()
        {
            using (DirectIO io = new DirectIO("TCPIP0::localhost::inst0::INSTR"))
            {
                io.Clear();
                io.WriteLine("*CLS");
                ManualResetEvent raised = new ManualResetEvent(false);
                short statusByte = 0;
                // The event can be raised on another thread, so the handler only records the byte
                // and signals the wait below.
                ServiceRequestEventHandler handler = delegate(object sender, ServiceRequestEventArgs e)
                {
                    statusByte = e.StatusByte;
                    raised.Set();
                };
                io.ServiceRequest += handler;
                // Operation complete sets ESR bit 0, enabled into ESB, which requests service.
                io.WriteLine("*ESE 1;*SRE 32;*OPC");
                Assert.True(raised.WaitOne(5000));
                // 0x60 is the request-service bit 0x40 plus the event status summary bit 0x20,
                // both of which must be set.
                Assert.Equal(0x60, statusByte & 0x60);
                // The handler is removed and the enable registers are reset so that later tests on
                // this instrument get no service requests.
                io.ServiceRequest -= handler;
                io.WriteLine("*CLS;*SRE 0;*ESE 0");
            }
        }

        [Fact]
        public void InvalidOrUnsupportedAddressesAreRefused()
        {
            // A resource name with too many fields is not valid.
            Assert.Throws<ArgumentException>(() => new DirectIO("GPIB0::22::FOO::BAR"));
            // VXI INSTR is a valid name, but DirectIO only talks to GPIB, ASRL, USB and TCPIP.
            Assert.Throws<ArgumentException>(() => new DirectIO("VXI0::24::INSTR"));
            // GPIB primary addresses run from 0 to 30, so 31 fails when the name is parsed.
            Assert.Throws<VisaResourceNameFormatException>(() => new VisaResourceName("GPIB0::31::INSTR"));
            // Nothing answers at address 9; the VISA status code becomes ErrorCode, and the
            // message carries it in hex.
            VisaException ex = Assert.Throws<VisaException>(() => new DirectIO("GPIB0::9::INSTR"));
            Assert.Equal(VisaStatus.ErrorResourceNotFound, ex.ErrorCode);
            Assert.Contains("0xBFFF0011", ex.Message);
        }

        [Fact]
        public void VisaErrorsBecomeVisaExceptions()
        {
            // Reading with no query pending times out on this USB instrument.
            using (DirectIO io = new DirectIO("USB0::2391::1031::MY40000003::0::INSTR"))
            {
                io.Clear();
                VisaException ex = Assert.Throws<VisaException>(() => io.Read());
                Assert.Equal(VisaStatus.ErrorTimeout, ex.ErrorCode);
                // Only the property for the session's own interface is filled in; the others are
                // null.
                Assert.Equal(2391, io.Usb.ManufacturerID);
                Assert.Null(io.Gpib);
            }
        }

        [Fact]
        public void LockedInstrumentRefusesOtherSessionsUntilUnlocked()
        {
            // The second constructor argument opens the owner with a lock, so the other session is
            // refused until Unlock.
            using (DirectIO owner = new DirectIO("GPIB0::22::INSTR", true))
            using (DirectIO other = new DirectIO("GPIB0::22::INSTR"))
            {
                Assert.True(owner.Locked);
                VisaException ex = Assert.Throws<VisaException>(() => other.WriteLine("*IDN?"));
                Assert.Equal(VisaStatus.ErrorResourceLocked, ex.ErrorCode);
                owner.Unlock();
                other.Clear();
                other.WriteLine("*IDN?");
                Assert.StartsWith("Simulated Instruments,34401A", other.Read());
            }
        }

        [Fact]
        public void SocketSessionsEndReadsAtTheTermCharAndHaveNoStatusByte()
        {
            using (DirectIO io = new DirectIO("TCPIP0::localhost::5025::SOCKET"))
            {
                io.Clear();
                // Socket sessions have termination character detection on by default, so Read
                // stops at the newline.
                Assert.True(io.TerminationCharacterEnabled);
                Assert.Equal(5025, io.Socket.Port);
                io.WriteLine("*IDN?");
                Assert.Equal("Simulated Instruments,E4440A,MY40000002,A.08.01", io.Read());
                // Sockets have no status byte, so both reading it and subscribing to
                // ServiceRequest throw NotSupportedException.
                Assert.Throws<NotSupportedException>(() => io.ReadStatusByte());
                Assert.Throws<NotSupportedException>(() => io.ServiceRequest += delegate { });
            }
        }

        [Fact]
        public void UnknownCommandQueuesAnErrorThatSystErrReadsOnce()
        {
            using (DirectIO io = new DirectIO("GPIB0::5::INSTR"))
            {
                io.Clear();
                // The unknown command puts an error into the queue, and each SYST:ERR? removes one
                // entry, so the second query reports no error.
                io.WriteLine("*CLS;*FOO");
                io.WriteLine("SYST:ERR?");
                Assert.Equal("-100,\"Command error\"", io.Read());
                io.WriteLine("SYST:ERR?");
                Assert.Equal("+0,\"No error\"", io.Read());
            }
        }

        [Fact]
        public void DisposedSessionThrowsObjectDisposed()
        {
            DirectIO io = new DirectIO("ASRL1::INSTR");
            io.Dispose();
            // Disposing twice is allowed; only later I/O throws.
            io.Dispose();
            Assert.Throws<ObjectDisposedException>(() => io.Write("*CLS"));
        }
    }

    public class ResourceNameTests
    {
        [Fact]
        public void NamesAddressingTheSameResourceAreEqual()
        {
            // Omitted parts default to board 0 and INSTR, and interface names compare without
            // regard to case.
            Assert.True(new VisaResourceName("GPIB::22") == new VisaResourceName("gpib0::22::INSTR"));
            // A TCPIP INSTR name without a device name means inst0, and host names compare without
            // regard to case.
            Assert.True(new VisaResourceName("TCPIP0::localhost::INSTR") == new VisaResourceName("TCPIP0::LOCALHOST::inst0::INSTR"));
            // USB codes may be hex or decimal: 0x0957 is 2391 and 0x0407 is 1031.
            Assert.True(new VisaResourceName("USB0::0x0957::0x0407::MY1::INSTR") == new VisaResourceName("USB::2391::1031::MY1"));
            // A secondary address makes it a different resource.
            Assert.True(new VisaResourceName("GPIB0::22::INSTR") != new VisaResourceName("GPIB0::22::1::INSTR"));

            VisaResourceName socket = new VisaResourceName("TCPIP1::myhost::5025::SOCKET");
            Assert.Equal(VisaResourceType.Socket, socket.ResourceType);
            Assert.Equal(1, socket.InterfaceNumber);
            Assert.Equal("myhost", socket.TcpipHostAddress);
            Assert.False(socket.TcpipDeviceNamePresent);

            // An alias known to VISA stands for its resource.
            VisaResourceName alias = new VisaResourceName("dmm");
            Assert.Equal("dmm", alias.Alias);
            Assert.Equal(22, alias.GpibPrimaryAddress);
            // TryParse returns null where the constructor would throw, both for an unknown alias
            // and for a serial name with an extra field.
            Assert.Null(VisaResourceName.TryParse("nosuchalias"));
            Assert.Null(VisaResourceName.TryParse("ASRL1::2::INSTR"));
        }

        [Fact]
        public void DirectIOSupportsOnlyMessageBasedInstrAndSocketNames()
        {
            Assert.True(DirectIO.SupportsVisaResourceName("ASRL3::INSTR"));
            Assert.True(DirectIO.SupportsVisaResourceName("TCPIP0::host::7::SOCKET"));
            // Interface names and GPIB-VXI resources are not supported by DirectIO.
            Assert.False(DirectIO.SupportsVisaResourceName("GPIB0::INTFC"));
            Assert.False(DirectIO.SupportsVisaResourceName("GPIB-VXI0::8::INSTR"));
            Assert.False(DirectIO.SupportsVisaResourceName("garbage::"));
        }

        [Fact]
        public void ComparerOrdersNumbersByValueAndRefusesNonStrings()
        {
            List<string> names = new List<string> { "GPIB0::22::INSTR", "GPIB1::3::INSTR", "GPIB0::5::INSTR" };
            // Numeric fields compare by value, so address 5 sorts before 22 (plain string order
            // would put 22 first), and board 0 comes before board 1.
            names.Sort(new VisaResourceNameComparer().Compare);
            Assert.Equal(new[] { "GPIB0::5::INSTR", "GPIB0::22::INSTR", "GPIB1::3::INSTR" }, names);
            // Compare takes objects and refuses one that is not a string.
            Assert.Throws<ArgumentException>(() => new VisaResourceNameComparer().Compare("GPIB0::5::INSTR", 5));
        }
    }

    public class InstrumentFinderTests
    {
        [Fact]
        public void FindsAllResourcesSortedWithTheirAttributes()
        {
            using (InstrumentFinder finder = new InstrumentFinder())
            {
                int lastPercent = -1;
                finder.FindResourcesProgress += delegate(object s, Agilent.TMFramework.ProgressUpdateEventArgs e) { lastPercent = e.PercentComplete; };
                string[] names = finder.FindAllInstrResources();
                // The names come back in this order, and the attribute checks below rely on these
                // indexes.
                Assert.Equal(new[] { "ASRL1::INSTR", "GPIB-VXI0::8::INSTR", "GPIB0::5::INSTR", "GPIB0::22::INSTR",
                    "TCPIP0::localhost::inst0::INSTR", "USB0::2391::1031::MY40000003::0::INSTR", "VXI0::24::INSTR" }, names);
                Assert.Equal(100, lastPercent);

                // The results line up with the names, and each entry is the attribute subclass for
                // its interface.
                InstrAttributes[] attrs = finder.GetInstrAttributes(names);
                GpibInstrAttributes gpib = Assert.IsType<GpibInstrAttributes>(attrs[3]);
                Assert.Equal(22, gpib.PrimaryAddress);
                Assert.Equal("dmm", gpib.Alias);
                Assert.Equal("GPIB0::22::INSTR", gpib.ExpandedResourceName);
                VxiInstrAttributes vxi = Assert.IsType<VxiInstrAttributes>(attrs[6]);
                Assert.Equal(24, vxi.LogicalAddress);
                Assert.Equal("Simulated VXI", vxi.ManufacturerName);
                Assert.Equal("E1411B", vxi.ModelName);
                GpibVxiInstrAttributes gpibVxi = Assert.IsType<GpibVxiInstrAttributes>(attrs[1]);
                Assert.Equal("E1326B", gpibVxi.ModelName);
                Assert.Equal(0, gpibVxi.ParentInterfaceNumber);
                UsbInstrAttributes usb = Assert.IsType<UsbInstrAttributes>(attrs[5]);
                Assert.Equal(1031, usb.ModelCode);
                Assert.Equal("MY40000003", usb.UsbSerialNumber);
                Assert.Equal("inst0", Assert.IsType<TcpipInstrAttributes>(attrs[4]).DeviceName);
            }
        }

        [Fact]
        public void InterfaceSearchesKeepToTheirInterface()
        {
            using (InstrumentFinder finder = new InstrumentFinder())
            {
                // A GPIB search does not return the GPIB-VXI resource.
                Assert.Equal(new[] { "GPIB0::5::INSTR", "GPIB0::22::INSTR" }, finder.FindAllGpibInstrResources());
                Assert.Equal(new[] { "VXI0::24::INSTR" }, finder.FindAllVxiInstrResources());
                // A pattern that matches nothing gives an empty array.
                Assert.Empty(finder.FindResources("PXI?*INSTR"));
                // Attributes are available only for INSTR resources, so a SOCKET name is refused.
                Assert.Throws<ArgumentException>(() => finder.GetInstrAttributes("TCPIP0::localhost::5025::SOCKET"));
            }
        }

        [Fact]
        public void IdentifiesInstrumentsWithIdn()
        {
            using (InstrumentFinder finder = new InstrumentFinder())
            {
                // Aliases are accepted, and the IDN replies come back in the order of the input
                // names.
                string[] ids = finder.IdentifyInstrResources(new[] { "GPIB0::5::INSTR", "dmm" });
                Assert.Equal(new[] { "Simulated Instruments,33120A,0,8.0-5.0-1.0", "Simulated Instruments,34401A,0,11-5-2" }, ids);
            }
        }

        [Fact]
        public void BadNamesDoNotStopIdentificationOfTheOthers()
        {
            using (InstrumentFinder finder = new InstrumentFinder())
            {
                // A missing device, an unparsable name and an interface name each give a null
                // entry, while the serial instrument after them is still identified.
                string[] ids = finder.IdentifyInstrResources(new[] { "GPIB0::9::INSTR", "not a name", "GPIB0::INTFC", "ASRL1::INSTR" });
                Assert.Null(ids[0]);
                Assert.Null(ids[1]);
                Assert.Null(ids[2]);
                Assert.Equal("Simulated Instruments,E3631A,0,2.1-5.0-1.0", ids[3]);
            }
        }

        [Fact]
        public void CancelStopsIdentification()
        {
            using (InstrumentFinder finder = new InstrumentFinder())
            {
                string last = null;
                finder.IdentifyInstrResourcesProgress += delegate(object s, Agilent.TMFramework.ProgressUpdateEventArgs e)
                {
                    last = e.Message;
                    // Cancelling from the first progress report lets the current resource finish,
                    // and the remaining ones stay null.
                    finder.CancelIdentifyInstrResourcesInvocation();
                };
                string[] ids = finder.IdentifyInstrResources(new[] { "GPIB0::5::INSTR", "ASRL1::INSTR" });
                Assert.NotNull(ids[0]);
                Assert.Null(ids[1]);
                Assert.Equal("Operation cancelled.", last);
            }
        }
    }

    public class WaveformDataTests
    {
        // FORMAT, TYPE, POINTS, COUNT, XINC, XORG, XREF, YINC, YORG, YREF
        private const string Preamble = "0,0,4,1,0.001,-0.002,0,0.5,1,128";

        [Fact]
        public void PreambleGivesTimeSpacingAndVoltages()
        {
            Agilent5460XWaveformData data = new Agilent5460XWaveformData(new byte[] { 128, 130, 126, 128 }, Preamble);
            Assert.Equal(0.001, data.TimeBetweenPoints, 12);
            Assert.Equal(-0.002, data.StartTime, 12);
            Assert.Equal(new double[] { 1, 2, 0, 1 }, data.YData);

            // This variant takes the same samples as space-separated text.
            Agilent548XXWaveformData text = new Agilent548XXWaveformData("128 130 126 128", Preamble);
            Assert.Equal(0.001, text.TimeBetweenPoints, 12);
        }

        [Fact]
        public void PreambleIsReadTheSameUnderACommaDecimalCulture()
        {
            System.Globalization.CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as the decimal separator, so preamble numbers must be parsed
            // independently of the current culture to give the same results.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                byte[] raw = { 128, 130, 126, 128 };
                foreach (Agilent.TMFramework.IWaveformData data in new Agilent.TMFramework.IWaveformData[] {
                    new Agilent5460XWaveformData(raw, Preamble), new Agilent5461XWaveformData(raw, Preamble),
                    new Agilent5462XWaveformData(raw, Preamble), new Agilent5464XWaveformData(raw, Preamble),
                    new Agilent548XXWaveformData(raw, Preamble) })
                {
                    Assert.Equal(-0.002, data.StartTime, 12);
                    Assert.Equal(new double[] { 1, 2, 0, 1 }, data.YData);
                }
            }
            finally
            {
                // The culture is restored in finally so later tests on this thread are not
                // affected.
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void ShortPreambleOrSinglePointIsRefused()
        {
            // Both a preamble with only three fields and a single data point are refused.
            Assert.Throws<ArgumentException>(() => new Agilent5460XWaveformData(new byte[] { 1, 2 }, "0,0,2"));
            Assert.Throws<ArgumentException>(() => new Agilent5460XWaveformData(new byte[] { 1 }, Preamble));
        }
    }
}
