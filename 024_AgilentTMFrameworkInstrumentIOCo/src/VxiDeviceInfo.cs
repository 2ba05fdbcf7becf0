/*
 * Describes one device model as settable properties, keeping the model id both as the given string
 * and, when it parses, as an integer.
 */
namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	public class VxiDeviceInfo
	{
		private string m_modelId;
		private int m_modelIdNum;
		private string m_name;
		private string m_description;
		private string m_manufacturerName;
		private string m_manufacturerId;
		
		public VxiDeviceInfo(int modelId)
		{
		}

		public VxiDeviceInfo(string modelId, string name, string description)
		{
			m_modelId = modelId;
			m_name = name;
			m_description = description;
			// A null model id, or one that int.Parse rejects, is swallowed here and leaves IdNum
			// at 0. For example, "12" gives 12 but "12a" gives 0.
			try
			{
				m_modelIdNum = int.Parse(modelId);
			}
			catch {}
		}
		
		/// <summary>
		/// Setting Id does not reparse it, so Id and IdNum can drift apart after construction.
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
	}//end class VxiDeviceInfo
}
