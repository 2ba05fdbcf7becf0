/*
 * Describes one manufacturer with a string id, its parsed integer form, a name, an abbreviation
 * and the collection of its devices.
 */
namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	public class VxiManufacturerInfo
	{
		private string m_id;
		private int m_idNum;
		private string m_name;
		private string m_abbr;
		private VxiDeviceInfoCollection m_vxiDeviceInfos;
		
		/// <summary>
		/// Leaves every field unset, including the device collection, so VxiDevices is null until
		/// it is assigned.
		/// </summary>
		public VxiManufacturerInfo()
		{
		}

		/// <summary>
		/// The abbreviation defaults to string.Empty here.
		/// </summary>
		public VxiManufacturerInfo(string id, string name) : this(id, name, string.Empty)
		{
		}
		
		public VxiManufacturerInfo(string id, string name, string abbr)
		{
			m_id = id;
			m_name = name;
			m_abbr = abbr;
			// A null or non-numeric id sets IdNum to 0, so lookups by id 0 can return this
			// manufacturer.
			try
			{
				m_idNum = int.Parse(id);
			}
			catch
			{
				m_idNum = 0;
			}
			m_vxiDeviceInfos = new VxiDeviceInfoCollection();
		}
		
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
	}
}
