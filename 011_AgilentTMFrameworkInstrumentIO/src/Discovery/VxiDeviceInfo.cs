namespace Agilent.TMFramework.InstrumentIO.Discovery 
{
	/// <summary>
	/// Stores all device-specific information.
	/// </summary>
	internal class VxiDeviceInfo
	{
		// m_modelId - a unique id for the device.  Its a decimal number, as
		//    VxiDatabase.xml holds it.
		private string m_modelId;
		/// <summary>
		/// Numeric form of m_modelId. Only the three-argument constructor sets it, and it stays 0
		/// when the id is not a decimal integer.
		/// </summary>
		private int m_modelIdNum;

		// m_name - The name of the device
		private string m_name;

		// m_manufacturerName - The name of the devices manufacturer
		private string m_manufacturerName;

		// m_manufacturerId - The manufacturer ID
		private string			m_manufacturerId;

		// m_description - The manufacturer's description of the device
		private string m_description;


		
		#region Constructors

		public VxiDeviceInfo(int modelId)
		{
		}

		/// <summary>
		/// ManufacturerName and ManufacturerId stay null here and have to be set through their
		/// properties.
		/// </summary>
		public VxiDeviceInfo(string modelId, string name, string description)
		{
			m_modelId = modelId;
			m_name = name;
			m_description = description;

			// Any parse failure, including a null modelId, is swallowed, which leaves m_modelIdNum
			// at 0.
			try
			{
				m_modelIdNum = int.Parse(modelId);
			}
			catch
			{
			}
		}

		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// Setting Id does not update IdNum. Only the constructor derives one from the other.
		/// </summary>
		public string Id
		{
			get
			{
				return m_modelId;
			}
			set
			{
				m_modelId = value;
			}
		}

		public int IdNum
		{
			get
			{
				return m_modelIdNum;
			}
			set
			{
				m_modelIdNum = value;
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

		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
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

		public string ManufacturerId
		{
			get
			{
				return m_manufacturerId;
			}
			set
			{
				m_manufacturerId = value;
			}
		}

		#endregion
	}
}
