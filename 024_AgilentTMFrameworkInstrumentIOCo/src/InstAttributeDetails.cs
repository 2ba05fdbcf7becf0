namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	using System.Collections.Specialized;

    using Agilent.TMFramework.InstrumentIO.Discovery ;


	/// <summary>
	/// Static helper only; the private constructor blocks instantiation.
	/// </summary>
	public class InstAttributeDetails
	{
		private InstAttributeDetails()
		{

		}

		/// <summary>
		/// Gets the associated instrument attribute information to show in the details pane 
		/// of instrument explorer
		/// </summary>
		/// <param name="instrAttributes">The object encapsulating the instrument attribute 
		/// information.</param>
		public static NameValueCollection GetInstrAttributesDetails(InstrAttributes instrAttributes)
		{
			// NameValueCollection keeps insertion order, so the order of the Add calls is the
			// order rows appear in. Adding an existing key appends to it, and Get then returns the
			// values joined with commas.
			NameValueCollection details = new NameValueCollection();
			
			// The instrument attribute info is null. (This can happen if there was error reading
			// the instrument attribute information.)
			if (instrAttributes == null)
			{
				// Callers always receive a collection, never null, so they can bind it without
				// checking.
				return details;
			}

			// The combined GPIB-VXI type is tested first so it gets both VXI and GPIB rows even if
			// it also matches a later test.
			if (instrAttributes is GpibVxiInstrAttributes)
			{
				GpibVxiInstrAttributes gpibVxi = instrAttributes as GpibVxiInstrAttributes;
				AddGpibVxiInstrDetails(gpibVxi, details);
			}
			else if (instrAttributes is GpibInstrAttributes)
			{
				GpibInstrAttributes gpib = instrAttributes as GpibInstrAttributes;
				AddGpibInstrDetails(gpib, details);
			}
			else if (instrAttributes is VxiInstrAttributes)
			{
				VxiInstrAttributes vxi = instrAttributes as VxiInstrAttributes;
				AddVxiInstrDetails(vxi, details);
			}
			else if (instrAttributes is TcpipInstrAttributes)
			{
				TcpipInstrAttributes tcpip = instrAttributes as TcpipInstrAttributes;
				AddTcpipInstrDetails(tcpip, details);
			}
			else if (instrAttributes is AsrlInstrAttributes)
			{
				AsrlInstrAttributes asrl = instrAttributes as AsrlInstrAttributes;
				AddAsrlInstrDetails(asrl, details);
			}
			else if (instrAttributes is UsbInstrAttributes)
			{
				UsbInstrAttributes usb = instrAttributes as UsbInstrAttributes;
				AddUsbInstrDetails(usb, details);
			}

			// A type matching none of the branches yields an empty collection, the same as null
			// input.
			return details;
		}

		private static void AddGpibInstrDetails(
			GpibInstrAttributes gpib, NameValueCollection details)
		{
			//
			// Common to all instrument interfaces:

			AddInstrAttributesDetails(gpib, details);

			//
			// GPIB:
			
			AddGpibAttributesDetails(gpib, details);

			// If the interface protocol is VXI-11, add those attributes----because 
			// the instrument may be connected to a VXI-11 server, and then it requires
			// the interface protocol info to allow connecting to the VXI-11/GPIB-VXI server.
			if (gpib.InterfaceProtocol != AgVisaInterfaceProtocol.Unknown)
			{
				// Any value other than Unknown adds the protocol row plus host name, IP address
				// and device name rows.
				AddAgIntfProtocolAttributeDetail(gpib, details);
				AddTcpipAttributesDetails(gpib, details);
			}
		}

		private static void AddGpibVxiInstrDetails(
			GpibVxiInstrAttributes gpibVxi, NameValueCollection details)
		{
			//
			// Common to all instrument interfaces:

			AddInstrAttributesDetails(gpibVxi, details);

			//
			// VXI:
			
			AddVxiAttributesDetails(gpibVxi, details);

			//
			// GPIB:
			
			AddGpibAttributesDetails(gpibVxi, details);
		}

		private static void AddVxiInstrDetails(VxiInstrAttributes vxi, NameValueCollection details)
		{
			//
			// Common to all instrument interfaces:

			AddInstrAttributesDetails(vxi, details);

			//
			// VXI:

			AddVxiAttributesDetails(vxi, details);
		}

		private static void AddTcpipInstrDetails(
			TcpipInstrAttributes tcpip, NameValueCollection details)
		{
			//
			// Common to all instrument interfaces:

			AddInstrAttributesDetails(tcpip, details);

			//
			// TCPIP:

			AddTcpipAttributesDetails(tcpip, details);

			//
			// AG TCPIP:

			AddAgIntfProtocolAttributeDetail(tcpip, details);
			// The remote interface row is added only for TCPIP instruments, never for GPIB ones
			// reached over a protocol.
			AddAgRemoteIntfAttributeDetail(tcpip, details);
		}

		private static void AddAsrlInstrDetails(
			AsrlInstrAttributes asrl, NameValueCollection details)
		{
			//
			// Common to all instrument interfaces:

			AddInstrAttributesDetails(asrl, details);
		}

		private static void AddUsbInstrDetails(
			UsbInstrAttributes usb, NameValueCollection details)
		{
			//
			// Common to all instrument interfaces:

			AddInstrAttributesDetails(usb, details);

			//
			// USB:

			AddUsbAttributesDetails(usb, details);
		}

		//
		// Common to all instrument interfaces:

		private static void AddInstrAttributesDetails(
			InstrAttributes instr, NameValueCollection details)
		{
			details.Add(SR.GetString("Discovery_DetailsResource"), instr.ResourceName);

			// Alias must be non-null here. The expanded name is shown only when an alias exists.
			if (instr.Alias.Length > 0)
			{
				details.Add(SR.GetString("Discovery_ExpandedResourceName"), 
					instr.ExpandedResourceName);
			}
		}

		//
		// GPIB:

		private static void AddGpibAttributesDetails(
			IGpibInstrAttributes gpib, NameValueCollection details)
		{
			string sValue;

			// TMFX-618---Since the device does not have a way to report
			// back the LAA status, for ISA and GPIB-VXI 1394 cards---the LAA
			// is returned as "-1". VISA is lying saying that VI_ATTR_GPIB_PRIMARY_ADDR
			// is 30, when in fact it doesn't know what it is. So in this case
			// indicate that we don't know what the Primary Address is.

			if (gpib.PrimaryAddress == -1)
			{
				sValue = SR.GetString("Discovery_Unknown");
			}
			else
			{
				sValue = gpib.PrimaryAddress.ToString();
			}

			details.Add(SR.GetString("Discovery_DetailsPrimaryAddress"), sValue);

			// For the secondary address, -1 reads as "None" rather than "Unknown".
			if (gpib.SecondaryAddress == -1)
			{
				sValue = SR.GetString("Discovery_None");
			}
			else
			{
				sValue = gpib.SecondaryAddress.ToString();
			}

			details.Add(SR.GetString("Discovery_DetailsSecondaryAddress"), sValue);
		}

		//
		// VXI:

		private static void AddVxiAttributesDetails(
			IVxiInstrAttributes vxi, NameValueCollection details)
		{
			string sValue;

			// TMFX-618---Same reason as in the comment above.

			if (vxi.LogicalAddress == -1)
			{
				sValue = SR.GetString("Discovery_Unknown");
			}
			else
			{
				sValue = vxi.LogicalAddress.ToString(); 
			}

			details.Add(SR.GetString("Discovery_DetailsLogicalAddress"), sValue);

			// A slot number of -1 is shown as unknown, the same as a logical address of -1.
			if (vxi.SlotNumber == -1)
			{
				sValue = SR.GetString("Discovery_Unknown");
			}
			else
			{
				sValue = vxi.SlotNumber.ToString(); 
			}

			details.Add(SR.GetString("Discovery_DetailsSlotNumber"), sValue);

			// TMFX-618--Same reason as in the comment above.

			if (vxi.LogicalAddress == -1)
			{
				sValue = SR.GetString("Discovery_Unknown");
			}
			else
			{
				sValue = vxi.MainframeLogicalAddress.ToString(); 
			}

			details.Add(SR.GetString("Discovery_DetailsMainframeLogicalAddress"), sValue);
			details.Add(SR.GetString("Discovery_DetailsDeviceClass"), GetVxiClassDescription(
				vxi.DeviceClass));
			details.Add(SR.GetString("Discovery_DetailsManfName"), vxi.ManufacturerName);
			details.Add(SR.GetString("Discovery_DetailsModelName"), vxi.ModelName);
			details.Add(SR.GetString("Discovery_DetailsModelDesc"), vxi.ModelDescription);
		}

		//
		// TCPIP:

		private static void AddTcpipAttributesDetails(
			ITcpipInstrAttributes tcpip, NameValueCollection details)
		{
			details.Add(SR.GetString("Discovery_DetailsHostname"), tcpip.HostName);
			details.Add(SR.GetString("Discovery_DetailsIpAddress"), tcpip.IpAddress);
			details.Add(SR.GetString("Discovery_DetailsDeviceName"), tcpip.DeviceName);
		}

		//
		// USB:

		private static void AddUsbAttributesDetails(
			IUsbInstrAttributes usb, NameValueCollection details)
		{
			details.Add(SR.GetString("Discovery_DetailsManfName"), usb.ManufacturerName);
			details.Add(SR.GetString("Discovery_DetailsModelName"), usb.ModelName);
			details.Add(SR.GetString("Discovery_DetailsUsbSerialNumber"), usb.UsbSerialNumber);
			details.Add(SR.GetString("Discovery_DetailsUsbInterfaceNumber"), 
				usb.UsbInterfaceNumber.ToString());
		}

		//
		// Agilent TCPIP INTFC:

		// If this attribute matches one of SICL_LAN, VXI-11, etc... then this attribute
		// will alert the user that they'll have to adjust (or consult the Instrument
		// Manual) in how to program the Agilent Generic LAN instrument. 
		private static void AddAgIntfProtocolAttributeDetail(
			ITcpipInstrAttributes tcpip, NameValueCollection details)
		{
			// The default covers Unknown and any value not tested below. Protocol names are fixed
			// strings and are not localized.
			string sValue = SR.GetString("Discovery_Unknown"); // AgVisaInterfaceProtocol.Unknown: 
			if (tcpip.InterfaceProtocol == AgVisaInterfaceProtocol.SiclLan)
			{
				sValue = "SICL-LAN";
			}
			else if (tcpip.InterfaceProtocol == AgVisaInterfaceProtocol.Vxi11)
			{
				sValue = "VXI-11";
			}
			
			details.Add(SR.GetString("Discovery_DetailsInterfaceProtocol"), sValue);
		}

		// This attribute may tell the user what kind of interface the instrument is
		// behind the Agilent TCPIP: GPIB, VXI, ASRL.
		private static void AddAgRemoteIntfAttributeDetail(
			ITcpipInstrAttributes tcpip, NameValueCollection details)
		{
			// Remote types other than GPIB, ASRL and VXI, including TCPIP and USB, are shown as
			// unknown.
			string sValue = SR.GetString("Discovery_Unknown");
			if (tcpip.RemoteInterfaceType == VisaInterfaceType.Gpib)
			{
				sValue = "GPIB";
			}
			else if (tcpip.RemoteInterfaceType == VisaInterfaceType.Asrl)
			{
				sValue = "ASRL";
			}
			else if (tcpip.RemoteInterfaceType == VisaInterfaceType.Vxi)
			{
				sValue = "VXI";
			}

			details.Add(SR.GetString("Discovery_DetailsRemoteInterfaceType"), sValue);
		}

		/// <summary>
		/// Maps a VXI device class to a localized label. Any class not listed falls back to
		/// "Unknown" rather than throwing.
		/// </summary>
		private static string GetVxiClassDescription(
			VisaVxiDeviceClass deviceClass)
		{
			string sDesc;

            switch(deviceClass)
            {
				case VisaVxiDeviceClass.Extended: 
					sDesc = SR.GetString("Discovery_DetailsVxiClassExtended");
					break; 
				case VisaVxiDeviceClass.Memory: 
					sDesc = SR.GetString("Discovery_DetailsVxiClassMemory");
					break; 
				case VisaVxiDeviceClass.Message: 
					sDesc = SR.GetString("Discovery_DetailsVxiClassMessage");
					break; 
				case VisaVxiDeviceClass.Other: 
					sDesc = SR.GetString("Discovery_DetailsVxiClassOther");
					break; 
				case VisaVxiDeviceClass.Register: 
					sDesc = SR.GetString("Discovery_DetailsVxiClassRegister");
					break; 
				default:
					sDesc = SR.GetString("Discovery_Unknown");
					break;
			}

			return sDesc;
		}
	}
}
