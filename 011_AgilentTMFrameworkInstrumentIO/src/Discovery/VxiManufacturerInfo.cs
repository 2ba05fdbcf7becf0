namespace Agilent.TMFramework.InstrumentIO.Discovery 
{
	/// <summary>
	/// Stores manufacturer-specific IDs.
	/// </summary>
	internal class VxiManufacturerInfo
	{

		// m_id - the ID for the manufacturer.  It is a decimal number
		//    expressed as a string, as VxiDatabase.xml holds it.
		private string m_id;
		/// <summary>
		/// Numeric form of m_id. It is 0 when the id string is not a decimal integer.
		/// </summary>
		private int m_idNum;

		// m_name - the name of the manufacturer
		private string m_name;

		// m_abbr - the abbreviation for the manufacturer
		private string m_abbr;

		// m_vxiDeviceInfos, a dictionary of all the devices for this manufacturer
		private VxiDeviceInfoCollection m_vxiDeviceInfos;

		#region Constructors

		// No args - for the serializer
		public VxiManufacturerInfo()
		{
		}

		/// <summary>
		/// The abbreviation defaults to an empty string, not null.
		/// </summary>
		public VxiManufacturerInfo(string id, string name)
			: this(id, name, string.Empty)
		{
		}

		public VxiManufacturerInfo(string id, string name, string abbr)
		{
			m_id = id;
			m_name = name;
			m_abbr = abbr;

			// Any parse failure, including a null id, gives IdNum 0 instead of an exception.
			try
			{
				m_idNum = int.Parse(id);
			}
			catch
			{
				m_idNum = 0;
			}

			// Constructed instances start with an empty device collection. The no-argument
			// constructor leaves it null until VxiDevices is set.
			m_vxiDeviceInfos = new VxiDeviceInfoCollection();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Setting Id does not update IdNum. Only the constructor keeps the two in step.
		/// </summary>
		public string Id
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id = value;
			}
		}

		public int IdNum
		{
			get
			{
				return m_idNum;
			}
			set
			{
				m_idNum = value;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public string Abbreviation
		{
			get
			{
				return m_abbr;
			}
			set
			{
				m_abbr = value;
			}
		}

		public VxiDeviceInfoCollection VxiDevices
		{
			get
			{
				return m_vxiDeviceInfos;
			}
			set
			{
				m_vxiDeviceInfos = value;
			}
		}

		#endregion

	}
}
