/*
 * Maps an instrument name to an IVI-COM driver prefix using a sorted table of driver records keyed
 * by prefix. The lookup first tries each driver's comma-separated model list, then falls back to a
 * looser search over the prefix keys. The static helpers trim letters around model numbers and
 * find the first list entry containing a name.
 */
using System;
using System.Collections;
using System.Reflection;

using Ivi.ConfigServer.Interop;
using Ivi.SessionFactory.Interop;

public partial class IviComFinder : MarshalByRefObject
{
	private IIviConfigStore m_configStore;
	static private string m_iviDrverCatId;
	private const BindingFlags m_getPropertyFlags = BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.Instance;
	private const BindingFlags m_invokeMethodFlags = BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Instance;
	private string m_iviRootDir;
	/// <summary>
	/// Keyed by driver prefix; each value is an IviComInfo whose Prefix and SupportedModels the
	/// instrument lookup reads.
	/// </summary>
	private SortedList m_iviComDrivers;

	#region "combat: prefix&moudel"
	public string[] DriverPrefixes
	{
		get
		{
			// Keys come out in the SortedList's sorted order, so the array is ordered by prefix.
			string[] driverPrefixes = new string[m_iviComDrivers.Count];
			IList iviPrefixKeys = m_iviComDrivers.GetKeyList();
			if (iviPrefixKeys != null)
				iviPrefixKeys.CopyTo(driverPrefixes, 0);

			return driverPrefixes;
		}
	}

	public string IviComDriverPrefixForInstrument(string instrumentName)
	{
		string instrument = instrumentName.ToLower();
		string modelPrefix = null;
		bool found = false;
		IList comInfo = m_iviComDrivers.GetValueList();
		// Drivers are tried in key order and the first matching model ends both loops, so an
		// earlier prefix wins over a later one claiming the same model.
		for (int i = 0; i < comInfo.Count && !found; i++)
		{
			IviComInfo drvInfo = (IviComInfo)comInfo[i];
			string[] models = drvInfo.SupportedModels.Split(new char[]{','});
			for (int j=0; j < models.Length; j++)
			{
				string model = (string)(models[j]);
				// Matches when the instrument name ends with the model, case-insensitively:
				// "agilent 34401a" matches " 34401A". An empty model list matches nothing.
				if (model.Trim().Length > 0 && instrument.EndsWith(model.Trim().ToLower()))
				{
					modelPrefix = drvInfo.Prefix;
					found = true;
					break;
				}
			}
		}
		if (!found)
			modelPrefix = PrefixForModelInfo(DriverPrefixes, instrumentName, false);
		return modelPrefix;
	}

	#endregion

	#region "combat-string array look up"
	static string StripTrailingAlpha(string name)
	{
		string alphalessName = name;
		char[] numerics = new char[]{'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
		
		// Cuts after the last digit: "34401A" gives "34401"; a name with no digit is returned
		// unchanged.
		int indexOfLastNumeric = name.LastIndexOfAny(numerics);
		if (indexOfLastNumeric >= 0)
		{
			alphalessName = name.Substring(0, indexOfLastNumeric + 1);
		}
		return alphalessName;
	}
	static string StripLeadingAlpha(string name)
	{
		string alphalessName = name;
		char[] numerics = new char[]{'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
		int indexOfFirstNumeric = name.IndexOfAny(numerics);
		// Greater than zero, not zero, so a name already starting with a digit, or with none, is
		// returned as is, while "HP34401" gives "34401".
		if (indexOfFirstNumeric > 0)
		{
			alphalessName = name.Substring(indexOfFirstNumeric);
		}
		return alphalessName;
	}
	private static string ArrayLookUp(string[] nameList, string name, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool strict)
	{
		string match = string.Empty;
		if (name.Length > 0)
		{
			for (int i = 0; i < nameList.Length; i++)
			{
				string driver = nameList[i];
				// Only the driver is lowercased, so name must already be lowercase to match.
				int indexFound = driver.ToLower().IndexOf(name);
				if (indexFound >= 0)
				{
					// Strict needs the name at the start of the driver: "hp" matches "hp34401" but
					// not "xhp1", and a hit elsewhere keeps the search going. Returns the empty
					// string when nothing matches or name is empty.
					if (strict) 
					{
						if (indexFound == 0)
						{
							match = driver;
							break;
						}
					}
					else
					{
						match = driver;
						break;
					}
				}
			}
		}
		return match;
	}
	#endregion
}
