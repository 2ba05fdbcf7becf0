/*
 * Adds settable network identity to the shared attributes: IP address, host name and device name
 * as strings, plus the VISA interface protocol.
 */
namespace Agilent.TMFramework.InstrumentIO.Discovery
{
	public interface ITcpipInstrAttributes : IInstrAttributes
	{
        string IpAddress
        {
            get;
            set;
        }
        string HostName
        {
            get;
            set;
        }
        string DeviceName
        {
            get;
            set;
        }
        AgVisaInterfaceProtocol InterfaceProtocol
        {
            get;
            set;
        }
        /// <summary>
        /// This is separate from the inherited read-only InterfaceType and can be set, though it
        /// uses the same enum.
        /// </summary>
        VisaInterfaceType RemoteInterfaceType
        {
            get;
            set;
        }
	
	}
}
