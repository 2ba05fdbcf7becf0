/*
 * Holds the descriptive data gathered for one discovered instrument resource, as plain
 * per-instance records that only store values. An abstract base keeps what every resource has: its
 * resource name, an expanded name and alias, and an interface type and number fixed at
 * construction. One subclass per bus kind adds that bus's own fields. Classes that also implement
 * ITcpipInstrAttributes each declare their own copies of the network fields, so a single record
 * can carry bus data and remote host data together. A fresh record holds -1, String.Empty or
 * Unknown in most fields until a caller assigns a value.
 */
using System;
using System.Runtime.InteropServices;


namespace Agilent.TMFramework.InstrumentIO.Discovery
{
	/// <summary>
	/// Base for every attribute record. Because it is abstract, callers always build one of the
	/// concrete subclasses below, and each of those passes its three constructor arguments straight
	/// through to this constructor.
	/// </summary>
	public abstract class InstrAttributes : IInstrAttributes
	{
		private string m_resourceName;
		private string m_expandedResourceName;

		private string m_alias;
		private VisaInterfaceType m_interfaceType;
		private int m_interfaceNumber;

		//Tulip non-standard attributes
		private string m_tulipInterfaceName;
		
		/// <summary>
		/// The resource name is stored exactly as given, null included. The expanded name, alias
		/// and TulipInterfaceName start as String.Empty instead. Interface type and number are
		/// assigned only here.
		/// </summary>
		public InstrAttributes(string resourceName, VisaInterfaceType interfaceType, int interfaceNumber)
		{
			m_resourceName = resourceName;
			m_expandedResourceName = String.Empty;
			m_alias = String.Empty;
			m_interfaceType = interfaceType;
			m_interfaceNumber = interfaceNumber;
			m_tulipInterfaceName = String.Empty;
		}

		public string ResourceName
		{
			get
			{
				return m_resourceName;
			}
			set
			{
				m_resourceName = value;
			}
		}

		public string ExpandedResourceName
		{
			get
			{
				return m_expandedResourceName;
			}
			set
			{
				m_expandedResourceName = value;
			}
		}

		public string Alias
		{
			get
			{
				return m_alias;
			}
			set
			{
				m_alias = value;
			}
		}

		/// <summary>
		/// There is no setter, so a record cannot be moved to another interface type after it is
		/// built; describing a different type needs a new record.
		/// </summary>
		public VisaInterfaceType InterfaceType
		{
			get
			{
				return m_interfaceType;
			}
		}

		/// <summary>
		/// Fixed at construction like InterfaceType, since no setter exists.
		/// </summary>
		public int InterfaceNumber
		{
			get
			{
				return m_interfaceNumber;
			}
		}

		//Tulip attributes
		public string TulipInterfaceName
		{
			get
			{
				return m_tulipInterfaceName;
			}
			set
			{
				// Null is turned into String.Empty, so this getter never returns null. The other
				// string setters in this file store whatever they are given, null included.
				m_tulipInterfaceName = ((value == null) ? String.Empty : value);
			}
		}
	}

	/// <summary>
	/// Adds no fields or members to the base. It gives serial resources a concrete type of their
	/// own, since the base class cannot be instantiated.
	/// </summary>
	public class AsrlInstrAttributes : InstrAttributes
	{
		public AsrlInstrAttributes(string resourceName, VisaInterfaceType interfaceType, int interfaceNumber) : base(resourceName, interfaceType, interfaceNumber)
		{
		}
	}

	/// <summary>
	/// Implements both the GPIB and TCP/IP attribute interfaces, so one record carries primary and
	/// secondary bus addresses alongside IP address, host name, device name, protocol and remote
	/// interface type.
	/// </summary>
	public class GpibInstrAttributes : InstrAttributes, IGpibInstrAttributes, ITcpipInstrAttributes
	{
		private short m_primaryAddress;
		private short m_secondaryAddress;
		private AgVisaInterfaceProtocol m_interfaceProtocol;
		private VisaInterfaceType m_remoteInterfaceType;
		private string m_ipAddress;
		private string m_hostName;
		private string m_deviceName;

		public GpibInstrAttributes(string resourceName, VisaInterfaceType interfaceType, int interfaceNumber) : base(resourceName, interfaceType, interfaceNumber)
		{
			// -1 is the starting value for both addresses until a caller sets them; the VXI,
			// GPIB-VXI and USB records use the same -1 starting value for their short numeric
			// fields.
			m_primaryAddress = -1;
			m_secondaryAddress = -1;
			// m_remoteInterfaceType is not assigned in this constructor, so RemoteInterfaceType
			// returns the enum's default value until a caller sets it.
			m_interfaceProtocol = AgVisaInterfaceProtocol.Unknown;
			m_ipAddress = String.Empty;
			m_hostName = String.Empty;
			m_deviceName = String.Empty;
		}

		public short PrimaryAddress 
		{ 
			get 
			{ 
				return m_primaryAddress; 
			} 
			set 
			{ 
				m_primaryAddress = value; 
			} 
		}

		public short SecondaryAddress 
		{ 
			get 
			{ 
				return m_secondaryAddress; 
			} 
			set 
			{ 
				m_secondaryAddress = value; 
			} 
		}

		public string IpAddress 
		{ 
			get 
			{ 
				return m_ipAddress; 
			} 
			set 
			{ 
				m_ipAddress = value; 
			} 
		}

		public string HostName 
		{ 
			get 
			{ 
				return m_hostName; 
			} 
			set 
			{ 
				m_hostName = value; 
			} 
		}
		
		public string DeviceName 
		{ 
			get 
			{ 
				return m_deviceName;
			} 
			set 
			{ 
				m_deviceName = value;
			} 
		}

		public AgVisaInterfaceProtocol InterfaceProtocol 
		{ 
			get 
			{ 
				return m_interfaceProtocol; 
			} 
			set 
			{ 
				m_interfaceProtocol = value; 
			} 
		}

		public VisaInterfaceType RemoteInterfaceType 
		{ 
			get 
			{ 
				return m_remoteInterfaceType; 
			} 
			set 
			{ 
				m_remoteInterfaceType = value; 
			} 
		}
	}

	/// <summary>
	/// Record for VXI resources: mainframe and own logical address, slot number, device class, and
	/// manufacturer and model text.
	/// </summary>
	public class VxiInstrAttributes : InstrAttributes, IVxiInstrAttributes
	{
		private short m_mainframeLogicalAddress;
		private short m_logicalAddress;
		private short m_slotNumber;
		private VisaVxiDeviceClass m_deviceClass;
		private string m_manufacturerName;
		private string m_modelName;
		private string m_modelDesc;
		
		public VxiInstrAttributes(string resourceName, VisaInterfaceType interfaceType, int interfaceNumber) : base(resourceName, interfaceType, interfaceNumber)
		{
			// The three location numbers start at -1. m_deviceClass is left at its enum default
			// because no line here assigns it.
			m_mainframeLogicalAddress = -1;
			m_logicalAddress = -1;
			m_slotNumber = -1;
			m_manufacturerName = String.Empty;
			m_modelName = String.Empty;
			m_modelDesc = String.Empty;
		}

		public short MainframeLogicalAddress 
		{ 
			get 
			{ 
				return m_mainframeLogicalAddress; 
			} 
			set 
			{ 
				m_mainframeLogicalAddress = value; 
			} 
		}

		public short LogicalAddress 
		{ 
			get 
			{ 
				return m_logicalAddress; 
			} 
			set 
			{ 
				m_logicalAddress = value; 
			} 
		}

		public short SlotNumber 
		{ 
			get 
			{ 
				return m_slotNumber; 
			} 
			set 
			{ 
				m_slotNumber = value; 
			} 
		}

		public VisaVxiDeviceClass DeviceClass 
		{ 
			get 
			{ 
				return m_deviceClass; 
			} 
			set 
			{ 
				m_deviceClass = value; 
			} 
		}

		public string ManufacturerName 
		{ 
			get 
			{ 
				return m_manufacturerName; 
			} 
			set 
			{ 
				m_manufacturerName = value; 
			} 
		}

		public string ModelName 
		{ 
			get 
			{ 
				return m_modelName; 
			} 
			set 
			{ 
				m_modelName = value; 
			} 
		}

		public string ModelDescription 
		{ 
			get 
			{ 
				return m_modelDesc; 
			} 
			set 
			{ 
				m_modelDesc = value; 
			} 
		}
	}

	/// <summary>
	/// Extends the VXI record rather than GpibInstrAttributes, so it has all VXI fields plus its
	/// own GPIB primary address, secondary address and parent interface number. These fields are
	/// separate from the same-named ones in GpibInstrAttributes, and the two classes share no code
	/// for them.
	/// </summary>
	public class GpibVxiInstrAttributes : VxiInstrAttributes, IGpibVxiInstrAttributes
	{
		private short m_primaryAddress;
		private short m_secondaryAddress;
		private short m_parentInterfaceNumber;
        
		public GpibVxiInstrAttributes(string resourceName, VisaInterfaceType interfaceType, int interfaceNumber) : base(resourceName, interfaceType, interfaceNumber)
		{
			// The VXI base constructor has already set its own fields to -1 and String.Empty
			// before this body runs; these three GPIB fields also start at -1.
			m_primaryAddress = -1;
			m_secondaryAddress = -1;
			m_parentInterfaceNumber = -1;
		}

		public short PrimaryAddress 
		{ 
			get 
			{ 
				return m_primaryAddress; 
			} 
			set 
			{ 
				m_primaryAddress = value; 
			} 
		}

		public short SecondaryAddress 
		{ 
			get 
			{ 
				return m_secondaryAddress; 
			} 
			set 
			{ 
				m_secondaryAddress = value; 
			} 
		}

		public short ParentInterfaceNumber 
		{ 
			get 
			{ 
				return m_parentInterfaceNumber; 
			} 
			set 
			{ 
				m_parentInterfaceNumber = value; 
			} 
		}
	}

	/// <summary>
	/// Network-only record. It declares the same five network fields that GpibInstrAttributes and
	/// UsbInstrAttributes declare separately, so any change to how TCP/IP data is stored has to be
	/// repeated in all three classes.
	/// </summary>
	public class TcpipInstrAttributes : InstrAttributes, ITcpipInstrAttributes
	{
		private string m_ipAddress;
		private string m_hostName;
		private string m_deviceName;
		private AgVisaInterfaceProtocol m_interfaceProtocol;
		private VisaInterfaceType m_remoteInterfaceType;

		public TcpipInstrAttributes(string resourceName, VisaInterfaceType interfaceType, int interfaceNumber) : base(resourceName, interfaceType, interfaceNumber)
		{
			m_ipAddress = String.Empty;
			m_hostName = String.Empty;
			m_deviceName = String.Empty;
			// As in the GPIB record, m_remoteInterfaceType is not assigned and keeps its enum
			// default.
			m_interfaceProtocol = AgVisaInterfaceProtocol.Unknown;
		}

		public string IpAddress 
		{ 
			get 
			{ 
				return m_ipAddress; 
			} 
			set 
			{ 
				m_ipAddress = value; 
			} 
		}

		public string HostName 
		{ 
			get 
			{ 
				return m_hostName; 
			} 
			set 
			{ 
				m_hostName = value; 
			} 
		}
		
		public string DeviceName 
		{ 
			get 
			{ 
				return m_deviceName;
			} 
			set 
			{ 
				m_deviceName = value;
			} 
		}

		public AgVisaInterfaceProtocol InterfaceProtocol 
		{ 
			get 
			{ 
				return m_interfaceProtocol; 
			} 
			set 
			{ 
				m_interfaceProtocol = value; 
			} 
		}

		public VisaInterfaceType RemoteInterfaceType 
		{ 
			get 
			{ 
				return m_remoteInterfaceType; 
			} 
			set 
			{ 
				m_remoteInterfaceType = value; 
			} 
		}
	}

	/// <summary>
	/// Implements ITcpipInstrAttributes as well as IUsbInstrAttributes, so it stores USB identity
	/// (interface number, serial number, manufacturer ID, model code, names and a 488.2 flag) plus
	/// the network fields.
	/// </summary>
	public class UsbInstrAttributes : InstrAttributes, IUsbInstrAttributes, ITcpipInstrAttributes
	{
		private short m_usbInterfaceNumber;
		private string m_usbSerialNumber;
		private int m_manufacturerID;
		private int m_modelCode;		
		private string m_manufacturerName;
		private string m_modelName;
		private bool m_is4882Compliant;
		private AgVisaInterfaceProtocol m_interfaceProtocol;
		private VisaInterfaceType m_remoteInterfaceType;
		private string	m_ipAddress;
		private	string	m_hostName;
		private	string	m_deviceName;

		public UsbInstrAttributes(string resourceName, VisaInterfaceType interfaceType, int interfaceNumber) : base(resourceName, interfaceType, interfaceNumber)
		{
			// Numbers start at -1 and text at String.Empty. m_is4882Compliant starts false and
			// m_remoteInterfaceType at its enum default, because neither is assigned here.
			m_usbInterfaceNumber = -1;
			m_usbSerialNumber = String.Empty;
			m_manufacturerID = -1;
			m_modelCode = -1;
			m_manufacturerName = String.Empty;
			m_modelName = String.Empty;
			m_interfaceProtocol = AgVisaInterfaceProtocol.Unknown;
			m_ipAddress = String.Empty;
			m_hostName = String.Empty;
			m_deviceName = String.Empty;
		}

		public short UsbInterfaceNumber 
		{ 
			get 
			{ 
				return m_usbInterfaceNumber; 
			} 
			set 
			{ 
				m_usbInterfaceNumber = value; 
			} 
		}

		public string UsbSerialNumber 
		{ 
			get 
			{ 
				return m_usbSerialNumber; 
			} 
			set 
			{ 
				m_usbSerialNumber = value; 
			} 
		}

		/// <summary>
		/// An int rather than a short, unlike most numeric fields in this file; it reads -1 until a
		/// caller assigns it.
		/// </summary>
		public int ManufacturerID 
		{ 
			get 
			{ 
				return m_manufacturerID; 
			} 
			set 
			{ 
				m_manufacturerID = value; 
			} 
		}

		public int ModelCode 
		{ 
			get 
			{ 
				return m_modelCode; 
			} 
			set 
			{ 
				m_modelCode = value; 
			} 
		}

		public string ManufacturerName 
		{ 
			get 
			{ 
				return m_manufacturerName; 
			} 
			set 
			{ 
				m_manufacturerName = value; 
			} 
		}

		public string ModelName 
		{ 
			get 
			{ 
				return m_modelName; 
			} 
			set 
			{ 
				m_modelName = value; 
			} 
		}

		public bool Is4882Compliant 
		{ 
			get 
			{ 
				return m_is4882Compliant; 
			} 
			set 
			{ 
				m_is4882Compliant = value; 
			} 
		}

		public string IpAddress 
		{ 
			get 
			{ 
				return m_ipAddress; 
			} 
			set 
			{ 
				m_ipAddress = value; 
			} 
		}

		public string HostName 
		{ 
			get 
			{ 
				return m_hostName; 
			} 
			set 
			{ 
				m_hostName = value; 
			} 
		}
		
		public string DeviceName 
		{ 
			get 
			{ 
				return m_deviceName;
			} 
			set 
			{ 
				m_deviceName = value;
			} 
		}

		public AgVisaInterfaceProtocol InterfaceProtocol 
		{ 
			get 
			{ 
				return m_interfaceProtocol; 
			} 
			set 
			{ 
				m_interfaceProtocol = value; 
			} 
		}

		public VisaInterfaceType RemoteInterfaceType 
		{ 
			get 
			{ 
				return m_remoteInterfaceType; 
			} 
			set 
			{ 
				m_remoteInterfaceType = value; 
			} 
		}
	}
}
