/*
 * Shared base for the GPIB, TCP/IP, USB and VXI attribute interfaces; interface type and number
 * are read-only.
 */
namespace Agilent.TMFramework.InstrumentIO.Discovery
{
	public interface IInstrAttributes
	{
		VisaInterfaceType InterfaceType { get;}
		int InterfaceNumber { get;}

		string TulipInterfaceName { get; set;} 
	}
}
