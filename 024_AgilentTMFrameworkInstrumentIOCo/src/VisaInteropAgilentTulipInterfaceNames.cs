namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// Interface names that VISA reports in the vendor attribute 0x0FFF802C
	/// (InstrAttributes.TulipInterfaceName), compared with to tell a local USB488 interface and
	/// a GPIB-USB adapter from LAN-connected ones.
	/// </summary>
	internal sealed class VisaInteropAgilentTulipInterfaceNames
	{
		private VisaInteropAgilentTulipInterfaceNames() {}

		/// <summary>A GPIB interface on a USB adapter.</summary>
		internal const string GpibUsb82357 = "GPIB-USB0";

		/// <summary>The local USB (USBTMC/USB488) interface.</summary>
		internal const string Usb488 = "USB0";
	}
}
