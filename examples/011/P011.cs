/*
 * Finds every instrument resource on the VISA bus, then reads its attributes and its *IDN? reply.
 * The attribute and identity arrays line up with the names array by index. The printout adds extra
 * details for VXI, GPIB, USB and TCPIP resources. If at least one instrument is found, a DirectIO
 * session then opens on the first argument or on the first resource name. It sends *IDN? and a
 * register set-and-query command, and reads the replies.
 */
using System;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.InstrumentIO.Discovery;

namespace Examples
{
    // Part 011: lists the instruments on the VISA bus (the simulated one of stubs/native/visa32,
    // configured by bin/visa32.conf or $VISA32_CONF) with their attributes, identifies them with
    // *IDN?, then queries the first one through DirectIO.
    // Run: mono Examples.exe 011
    public static class P011
    {
        public static void Run(string[] args)
        {
            using (InstrumentFinder finder = new InstrumentFinder())
            {
                string[] names = finder.FindAllInstrResources();
                // attrs and ids are indexed by the same i as names below, so each index describes
                // the same resource in all three arrays.
                InstrAttributes[] attrs = finder.GetInstrAttributes(names);
                string[] ids = finder.IdentifyInstrResources(names);
                Console.WriteLine("{0} instruments found:", names.Length);
                for (int i = 0; i < names.Length; i++)
                {
                    string extra = string.Empty;
                    // The interface checks run in the order VXI, GPIB, USB, TCPIP and the first
                    // match wins. Other attribute kinds get no extra text.
                    if (attrs[i] is IVxiInstrAttributes)
                        extra = string.Format(" [VXI LA {0}, slot {1}, {2} {3}]", ((IVxiInstrAttributes)attrs[i]).LogicalAddress, ((IVxiInstrAttributes)attrs[i]).SlotNumber, ((IVxiInstrAttributes)attrs[i]).ManufacturerName, ((IVxiInstrAttributes)attrs[i]).ModelName);
                    else if (attrs[i] is IGpibInstrAttributes)
                        extra = string.Format(" [GPIB address {0}]", ((IGpibInstrAttributes)attrs[i]).PrimaryAddress);
                    else if (attrs[i] is IUsbInstrAttributes)
                        extra = string.Format(" [USB {0} {1}, serial {2}]", ((IUsbInstrAttributes)attrs[i]).ManufacturerName, ((IUsbInstrAttributes)attrs[i]).ModelName, ((IUsbInstrAttributes)attrs[i]).UsbSerialNumber);
                    else if (attrs[i] is ITcpipInstrAttributes)
                        extra = string.Format(" [host {0}, device {1}]", ((ITcpipInstrAttributes)attrs[i]).HostName, ((ITcpipInstrAttributes)attrs[i]).DeviceName);
                    // The alias is shown only when it is non-empty.
                    string alias = attrs[i].Alias.Length > 0 ? " alias " + attrs[i].Alias : string.Empty;
                    // The resource name and interface type are left-aligned in columns 38 and 8
                    // characters wide.
                    Console.WriteLine("  {0,-38} {1,-8}{2}{3}", names[i], attrs[i].InterfaceType, alias, extra);
                    Console.WriteLine("      *IDN? -> {0}", ids[i]);
                }
                // With no resources found, no DirectIO session is opened, even if an address was
                // given as an argument.
                if (names.Length == 0)
                    return;
                using (DirectIO io = new DirectIO(args.Length > 0 ? args[0] : names[0]))
                {
                    io.WriteLine("*IDN?");
                    Console.WriteLine("DirectIO {0}: *IDN? -> {1}", io.Address, io.Read());
                    // The IEEE 488.2 commands set the event status enable register to 1 and the
                    // service request enable register to 32. The two queries then read both back
                    // in one response.
                    io.WriteLine("*ESE 1;*SRE 32;*ESE?;*SRE?");
                    // The status byte is read only when io.Socket is null; for a socket session a
                    // fixed text is printed instead.
                    Console.WriteLine("DirectIO *ESE 1;*SRE 32;*ESE?;*SRE? -> {0}, status byte {1}", io.Read(), io.Socket != null ? "not read for a socket session" : io.ReadStatusByte().ToString());
                }
            }
        }
    }
}
