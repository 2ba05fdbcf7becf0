/// <summary>
/// Holds three strings, a prefix, a ProgId and a supported-models text, which the constructor sets
/// once and which are exposed only through read-only properties.
/// </summary>
public class IviComInfo
{
	public IviComInfo (string prefix, string progId, string supportedModels)
	{
		m_prefix = prefix;
		m_progId = progId;
		m_supportedModels = supportedModels;
	}

	private string m_prefix;
	public string Prefix
	{
		get
		{
			return m_prefix;
		}
	}

	private string m_progId;
	public string ProgId
	{
		get
		{
			return m_progId;
		}
	}

	private string m_supportedModels;
	public string SupportedModels
	{
		get
		{
			return m_supportedModels;
		}
	}
}
