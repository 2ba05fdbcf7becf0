/*
 * Adds settable USB identity: a 488.2 compliance flag, numeric manufacturer and model codes with
 * their names, and interface and serial numbers.
 */
namespace Agilent.TMFramework.InstrumentIO.Discovery
{
	public interface IUsbInstrAttributes : IInstrAttributes
	{
		bool Is4882Compliant
		{
			get;
			set;
		}
		int ManufacturerID
		{
			get;
			set;
		}
		string ManufacturerName
		{
			get;
			set;
		}
		int ModelCode
		{
			get;
			set;
		}
		string ModelName
		{
			get;
			set;
		}
		/// <summary>
		/// This is a short, separate from the inherited int InterfaceNumber.
		/// </summary>
		short UsbInterfaceNumber
		{
			get;
			set;
		}
		string UsbSerialNumber
		{
			get;
			set;
		}

	}
}
