/*
 * Parses a VISA address into its interface, board number, resource class and per-interface fields,
 * and builds an expanded form with the upper-case prefix, an explicit board number, hex USB ids,
 * the default TCPIP device and USB interface, and the class spelled out. Equals and GetHashCode
 * compare that expanded form without regard to case. The constructor tries the grammar first, and
 * only when that fails asks VISA, through ResolveAlias, whether the text is an alias and parses
 * the name VISA returns. TryParse and IsValid turn the constructor's format errors into null or
 * false.
 */
using System;
using System.Globalization;
using System.Text;

namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// A parsed VISA resource name (address), such as GPIB0::22::INSTR, TCPIP0::host::inst0::INSTR,
	/// TCPIP0::host::5025::SOCKET, USB0::2391::1031::MY123::INSTR, ASRL1::INSTR or VXI0::24::INSTR.
	/// A name that does not follow the grammar is looked up as a VISA alias.
	/// </summary>
	public class VisaResourceName
	{
		/// <summary>
		/// Kept exactly as passed in, untrimmed, and returned by ToString.
		/// </summary>
		private string m_resourceName;
		/// <summary>
		/// Stays empty unless the name had to be resolved as an alias; it then holds the trimmed
		/// alias.
		/// </summary>
		private string m_alias = String.Empty;
		private string m_expanded;
		private VisaInterfaceType m_interfaceType;
		private int m_interfaceNumber;
		private VisaResourceType m_resourceType = VisaResourceType.Instr;
		/// <summary>
		/// -1 marks an address the name did not give. GPIB and VXI addresses are parsed without a
		/// sign, so a parsed value is never negative, and the Present properties test for &gt;= 0.
		/// </summary>
		private int m_gpibPrimary = -1;
		private int m_gpibSecondary = -1;
		private int m_vxiLogicalAddress = -1;
		private string m_tcpipHost;
		private string m_tcpipDevice;
		private int m_tcpipPort = -1;
		private int m_usbManufacturerId = -1;
		private int m_usbModelCode = -1;
		private string m_usbSerialNumber;
		private int m_usbInterfaceNumber = -1;

		public VisaResourceName(string resourceName)
		{
			if (resourceName == null)
				throw new ArgumentNullException("resourceName");
			m_resourceName = resourceName;
			if (!Parse(resourceName.Trim()))
			{
				string expanded = ResolveAlias(resourceName.Trim());
				// A failed alias lookup and an alias whose target does not parse both end in this
				// same format exception.
				if (expanded == null || !Parse(expanded))
					throw new VisaResourceNameFormatException(SR.GetString(SR.VisaResName_InvalidResourceName, resourceName));
				m_alias = resourceName.Trim();
			}
		}

		/// <summary>Returns null, instead of throwing, when the name is not a valid resource name.</summary>
		public static VisaResourceName TryParse(string resourceName)
		{
			// A RAW class inside Parse also throws VisaResourceNameFormatException, so it yields
			// null here as well.
			try
			{
				return new VisaResourceName(resourceName);
			}
			catch (VisaResourceNameFormatException)
			{
				return null;
			}
			catch (ArgumentNullException)
			{
				return null;
			}
		}

		public static bool IsValid(string resourceName)
		{
			return TryParse(resourceName) != null;
		}

		public string ResourceName { get { return m_resourceName; } }
		public string Alias { get { return m_alias; } }
		public string UnaliasedExpandedResourceName { get { return m_expanded; } }
		public VisaInterfaceType InterfaceType { get { return m_interfaceType; } }
		public int InterfaceNumber { get { return m_interfaceNumber; } }
		public VisaResourceType ResourceType { get { return m_resourceType; } }
		public int GpibPrimaryAddress { get { return m_gpibPrimary; } }
		public int GpibSecondaryAddress { get { return m_gpibSecondary; } }
		public bool GpibSecondaryAddressPresent { get { return m_gpibSecondary >= 0; } }
		public int VxiLogicalAddress { get { return m_vxiLogicalAddress; } }
		public bool VxiLogicalAddressPresent { get { return m_vxiLogicalAddress >= 0; } }
		public string TcpipHostAddress { get { return m_tcpipHost; } }
		public bool TcpipHostAddressPresent { get { return m_tcpipHost != null; } }
		public string TcpipDeviceName { get { return m_tcpipDevice; } }
		public bool TcpipDeviceNamePresent { get { return m_tcpipDevice != null; } }
		public int TcpipPort { get { return m_tcpipPort; } }
		public int UsbManufacturerID { get { return m_usbManufacturerId; } }
		public int UsbModelCode { get { return m_usbModelCode; } }
		public string UsbSerialNumber { get { return m_usbSerialNumber; } }
		public int UsbInterfaceNumber { get { return m_usbInterfaceNumber; } }

		public override string ToString()
		{
			return m_resourceName;
		}

		/// <summary>Two names are equal when they address the same resource, whatever their spelling.</summary>
		public override bool Equals(object obj)
		{
			VisaResourceName other = obj as VisaResourceName;
			// Because the expanded forms are compared, 'gpib::22' equals 'GPIB0::22::INSTR', and
			// an alias equals the resource it stands for.
			return ((object)other != null) && string.Compare(m_expanded, other.m_expanded, true, CultureInfo.InvariantCulture) == 0;
		}

		public override int GetHashCode()
		{
			// Upper-casing matches the case-insensitive Equals, so names that compare equal hash
			// alike.
			return m_expanded.ToUpperInvariant().GetHashCode();
		}

		public static bool operator ==(VisaResourceName a, VisaResourceName b)
		{
			// Casting to object keeps the null test from calling this operator again.
			if ((object)a == null)
				return (object)b == null;
			return a.Equals(b);
		}

		public static bool operator !=(VisaResourceName a, VisaResourceName b)
		{
			return !(a == b);
		}

		/// <summary>
		/// FindIndex takes the first prefix that matches, so GPIB-VXI must come before GPIB, which
		/// it also starts with; the index of a prefix selects its interface type in s_types.
		/// </summary>
		private static readonly string[] s_prefixes = { "GPIB-VXI", "GPIB", "VXI", "ASRL", "TCPIP", "USB" };
		private static readonly VisaInterfaceType[] s_types = { VisaInterfaceType.GpibVxi, VisaInterfaceType.Gpib, VisaInterfaceType.Vxi, VisaInterfaceType.Asrl, VisaInterfaceType.TcpIp, VisaInterfaceType.Usb };

		private bool Parse(string name)
		{
			int p = Array.FindIndex(s_prefixes, delegate(string s) { return name.StartsWith(s, StringComparison.OrdinalIgnoreCase); });
			if (p < 0)
				return false;
			// For example, 'GPIB0::22::INSTR' leaves '0::22::INSTR', which splits into 0, 22 and
			// INSTR; an empty first field, as in 'GPIB::22', keeps board number 0.
			string[] fields = name.Substring(s_prefixes[p].Length).Split(new string[] { "::" }, StringSplitOptions.None);
			m_interfaceType = s_types[p];
			if (fields[0].Length > 0 && !TryNumber(fields[0], false, out m_interfaceNumber))
				return false;
			int n = fields.Length - 1;
			if (n > 0)
			{
				string last = fields[n].ToUpperInvariant();
				// The index is cast to VisaResourceType, so this list must follow the enum's
				// order; when the last field is no class, the class stays INSTR and 'GPIB0::22'
				// reads as 'GPIB0::22::INSTR'.
				int type = Array.IndexOf(new string[] { "BACKPLANE", "INSTR", "INTFC", "MEMACC", "SERVANT", "SOCKET" }, last);
				if (type >= 0)
				{
					m_resourceType = (VisaResourceType)type;
					n--;
				}
				else if (last == "RAW")
					throw new VisaResourceNameFormatException(SR.GetString(SR.VisaResName_UnknownResType, name));
			}
			string[] a = new string[n];
			Array.Copy(fields, 1, a, 0, n);
			// An empty address field, as in 'GPIB0::::INSTR', rejects the name.
			if (Array.IndexOf(a, String.Empty) >= 0)
				return false;
			bool ok;
			switch (m_interfaceType)
			{
				case VisaInterfaceType.Gpib:
					// GPIB INSTR takes a primary address and an optional secondary address, each
					// from 0 to 30; INTFC and SERVANT take no address.
					ok = m_resourceType == VisaResourceType.Instr
						? (n == 1 || n == 2) && TryAddress(a[0], 30, out m_gpibPrimary) && (n == 1 || TryAddress(a[1], 30, out m_gpibSecondary))
						: n == 0 && (m_resourceType == VisaResourceType.Intfc || m_resourceType == VisaResourceType.Servant);
					break;
				case VisaInterfaceType.Vxi:
				case VisaInterfaceType.GpibVxi:
					// VXI INSTR needs one logical address from 0 to 255; BACKPLANE may carry one,
					// and the other classes except SOCKET and INTFC take none.
					ok = m_resourceType == VisaResourceType.Instr
						? n == 1 && TryAddress(a[0], 255, out m_vxiLogicalAddress)
						: (n == 0 && m_resourceType != VisaResourceType.Socket && m_resourceType != VisaResourceType.Intfc)
						|| (n == 1 && m_resourceType == VisaResourceType.Backplane && TryAddress(a[0], 255, out m_vxiLogicalAddress));
					break;
				case VisaInterfaceType.Asrl:
					ok = n == 0 && m_resourceType == VisaResourceType.Instr;
					break;
				case VisaInterfaceType.TcpIp:
					// SOCKET needs a host and a port from 0 to 65535; INSTR needs a host and an
					// optional device name that defaults to inst0; SERVANT takes no fields.
					if (m_resourceType == VisaResourceType.Socket)
						ok = n == 2 && TryAddress(a[1], 65535, out m_tcpipPort);
					else
						ok = (m_resourceType == VisaResourceType.Instr && (n == 1 || n == 2)) || (n == 0 && m_resourceType == VisaResourceType.Servant);
					if (ok && n > 0)
					{
						m_tcpipHost = a[0];
						if (m_resourceType == VisaResourceType.Instr)
							m_tcpipDevice = n == 2 ? a[1] : "inst0";
					}
					break;
				case VisaInterfaceType.Usb:
					// USB needs a manufacturer id, a model code and a serial number, plus an
					// optional decimal interface number; the two ids may be decimal or 0x hex.
					ok = m_resourceType == VisaResourceType.Instr && (n == 3 || n == 4)
						&& TryNumber(a[0], true, out m_usbManufacturerId) && TryNumber(a[1], true, out m_usbModelCode)
						&& (n == 3 || TryNumber(a[3], false, out m_usbInterfaceNumber));
					if (ok)
					{
						m_usbSerialNumber = a[2];
						// For example, 2391 and 1031 become 0x0957 and 0x0407, so decimal and hex
						// spellings expand to the same text.
						a[0] = string.Format(CultureInfo.InvariantCulture, "0x{0:X4}", m_usbManufacturerId);
						a[1] = string.Format(CultureInfo.InvariantCulture, "0x{0:X4}", m_usbModelCode);
					}
					break;
				default:
					ok = false;
					break;
			}
			if (!ok)
				return false;
			StringBuilder expanded = new StringBuilder(s_prefixes[p] + m_interfaceNumber);
			foreach (string field in a)
				expanded.Append("::").Append(field);
			// A TCPIP address with only a host gains its default device: TCPIP0::host::INSTR
			// expands to TCPIP0::host::inst0::INSTR.
			if (m_interfaceType == VisaInterfaceType.TcpIp && m_resourceType == VisaResourceType.Instr && n == 1)
				expanded.Append("::").Append(m_tcpipDevice);
			// A missing USB interface number is written as 0, giving
			// USB0::0x0957::0x0407::MY123::0::INSTR.
			if (m_interfaceType == VisaInterfaceType.Usb && n == 3)
				expanded.Append("::0");
			expanded.Append("::").Append(m_resourceType.ToString().ToUpperInvariant());
			m_expanded = expanded.ToString();
			return true;
		}

		private static bool TryNumber(string text, bool allowHex, out int value)
		{
			if (allowHex && text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				return int.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
			// NumberStyles.None rejects signs, spaces and separators, so '+5' or ' 5' fail to
			// parse.
			return int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
		}

		private static bool TryAddress(string text, int max, out int value)
		{
			return TryNumber(text, false, out value) && value <= max;
		}

		/// <summary>
		/// Asks VISA for the resource that an alias stands for; null when VISA is absent or the
		/// name is no alias.
		/// </summary>
		private static string ResolveAlias(string name)
		{
			// Empty text, or text containing '::', is treated as no alias, and VISA is not opened
			// for it.
			if (name.Length == 0 || name.IndexOf("::") >= 0)
				return null;
			int rm = 0;
			try
			{
				if (VisaInteropUtil.Failed(VisaInterop.viOpenDefaultRM(ref rm)))
					return null;
				short type = 0, number = 0;
				StringBuilder rsrcClass = new StringBuilder(VisaInterop.VI_FIND_BUFLEN);
				StringBuilder expanded = new StringBuilder(VisaInterop.VI_FIND_BUFLEN);
				StringBuilder alias = new StringBuilder(VisaInterop.VI_FIND_BUFLEN);
				int status = VisaInterop.viParseRsrcEx(rm, name, ref type, ref number, rsrcClass, expanded, alias);
				// A non-empty alias output shows that VISA recognised the name as an alias; only
				// then is the expanded name returned.
				return VisaInteropUtil.Succeeded(status) && alias.Length > 0 ? expanded.ToString() : null;
			}
			catch (DllNotFoundException)
			{
				// When visa32 or its entry point is missing, the name is simply treated as
				// invalid.
				return null;
			}
			catch (EntryPointNotFoundException)
			{
				return null;
			}
			finally
			{
				// Closes the resource manager session whenever one was handed back, including
				// after an early return.
				if (rm != 0)
					VisaInterop.viClose(rm);
			}
		}
	}
}
