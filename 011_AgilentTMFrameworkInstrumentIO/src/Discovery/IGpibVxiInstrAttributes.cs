/*
 * Joins the VXI and GPIB attribute interfaces, adding a settable ParentInterfaceNumber.
 */
namespace Agilent.TMFramework.InstrumentIO.Discovery
{
	public interface IGpibVxiInstrAttributes : IVxiInstrAttributes, IGpibInstrAttributes
	{
        short ParentInterfaceNumber
        {
            get;
            set;
        }
	}
}
