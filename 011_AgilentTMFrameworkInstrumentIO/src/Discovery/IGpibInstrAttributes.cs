/*
 * Adds settable GPIB primary and secondary addresses, both held as short, to the shared instrument
 * attributes.
 */
namespace Agilent.TMFramework.InstrumentIO.Discovery
{
	public interface IGpibInstrAttributes : IInstrAttributes
	{
        short PrimaryAddress
        {
            get;
            set;
        }
        short SecondaryAddress
        {
            get;
            set;
        }
	}
}
