/*=============================================================================

	This file has helpers shared by the driver finders: picking a driver
	prefix for an instrument model, and checking for a driver's files.

=============================================================================*/

using System;
using System.IO;

namespace Agilent.TMFramework.InternalUtils
{
	/// <summary>
	/// Static helpers for the VXIplug&amp;play, IVI-C and IVI-COM driver finders.
	/// </summary>
	public sealed class DriverFinderUtils
	{
		private DriverFinderUtils() {}

		/// <summary>
		/// Returns the first prefix that contains the instrument name, ignoring case; failing that,
		/// the name without its trailing letters ("34401A" -> "34401"), and then also without its
		/// leading letters ("HP 34401A" -> "34401"). In strict mode a prefix must start with the
		/// name. Returns an empty string when nothing matches.
		/// </summary>
		public static string PrefixForModelInfo(string[] prefixes, string instrument, bool strict)
		{
			string name = instrument.Trim().ToLower();
			string match = ArrayLookUp(prefixes, name, strict);
			if(match.Length == 0)
			{
				name = StripTrailingAlpha(name);
				match = ArrayLookUp(prefixes, name, strict);
			}
			if(match.Length == 0)
				match = ArrayLookUp(prefixes, StripLeadingAlpha(name).Trim(), strict);
			return match;
		}

		/// <summary>
		/// Whether the driver DLL exists, searched in the same order as the wrapper generator:
		/// driversDir\prefix\prefix_32.dll, binDir\prefix_32.dll, then the same with prefix.dll.
		/// </summary>
		public static bool VppIviCDllExists(string driversDir, string binDir, string prefix)
		{
			string driverDir = Path.Combine(driversDir, prefix);
			return File.Exists(Path.Combine(driverDir, prefix + "_32.dll"))
				|| File.Exists(Path.Combine(binDir, prefix + "_32.dll"))
				|| File.Exists(Path.Combine(driverDir, prefix + ".dll"))
				|| File.Exists(Path.Combine(binDir, prefix + ".dll"));
		}

		/// <summary>
		/// Whether the driver header exists, in includeDir or in driversDir\prefix.
		/// </summary>
		public static bool VppIviCHExists(string driversDir, string includeDir, string prefix)
		{
			return File.Exists(Path.Combine(includeDir, prefix + ".h"))
				|| File.Exists(Path.Combine(Path.Combine(driversDir, prefix), prefix + ".h"));
		}

		private static string StripTrailingAlpha(string name)
		{
			int indexOfLastNumeric = name.LastIndexOfAny(s_numerics);
			if(indexOfLastNumeric >= 0)
				return name.Substring(0, indexOfLastNumeric + 1);
			return name;
		}

		private static string StripLeadingAlpha(string name)
		{
			int indexOfFirstNumeric = name.IndexOfAny(s_numerics);
			if(indexOfFirstNumeric > 0)
				return name.Substring(indexOfFirstNumeric);
			return name;
		}

		// name must be lowercase already.
		private static string ArrayLookUp(string[] nameList, string name, bool strict)
		{
			if(name.Length > 0)
			{
				foreach(string driver in nameList)
				{
					int indexFound = driver.ToLower().IndexOf(name);
					if(indexFound == 0 || (indexFound > 0 && !strict))
						return driver;
				}
			}
			return String.Empty;
		}

		private static readonly char[] s_numerics = new char[]{'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
	}
}
