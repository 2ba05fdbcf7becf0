/*
 * Adds settable VXI placement and identity: mainframe and device logical addresses and slot number
 * as shorts, device class, and manufacturer, model and description strings.
 */
namespace Agilent.TMFramework.InstrumentIO.Discovery
{
	public interface IVxiInstrAttributes : IInstrAttributes
	{
        short MainframeLogicalAddress
        {
            get;
            set;
        }

        short LogicalAddress
        {
            get;
            set;
        }

        short SlotNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Takes one of the five VisaVxiDeviceClass values, Memory through Other.
        /// </summary>
        VisaVxiDeviceClass DeviceClass
        {
            get;
            set;
        }

        /// <summary>
        /// This has the same name and type as ManufacturerName on the USB interface, but each
        /// interface declares it on its own.
        /// </summary>
        string ManufacturerName
        {
            get;
            set;
        }

        string ModelName
        {
            get;
            set;
        }

        string ModelDescription
        {
            get;
            set;
        }
	}
}
