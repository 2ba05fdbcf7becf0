using System;
using System.Collections;
using Ivi.ConfigServer.Interop;
using Agilent.TMFramework.InternalUtils;

public partial class IviComFinder
{
	/// <summary>
	/// Reads the master IVI configuration store and keeps its IVI-COM drivers (software modules
	/// with a prefix and a ProgID), keyed and so sorted by prefix.
	/// </summary>
	public IviComFinder()
	{
		m_configStore = new IviConfigStoreClass();
		m_configStore.Deserialize(m_configStore.MasterLocation);
		m_iviComDrivers = new SortedList();
		foreach (IviSoftwareModule module in m_configStore.SoftwareModules)
		{
			if (module.Prefix.Length > 0 && module.ProgID.Length > 0)
				m_iviComDrivers[module.Prefix] = new IviComInfo(module.Prefix, module.ProgID, module.SupportedInstrumentModels);
		}
	}

	static string PrefixForModelInfo(string[] prefixes, string name, bool strict)
	{
		return DriverFinderUtils.PrefixForModelInfo(prefixes, name, strict);
	}
}
