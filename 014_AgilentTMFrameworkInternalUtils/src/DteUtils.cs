/*=============================================================================

	This file has utility functions useful for DTE implementations.

 =============================================================================*/

using System;
using System.Globalization;

namespace Agilent.TMFramework.InternalUtils
{
	public sealed class DteUtils
	{
		public static bool IsVisualStudioVersion71OrGreater(string versionString)
		{
			try
			{
				// Parsed with the invariant culture so "7.10" reads as 7.1 regardless of the
				// machine's decimal separator.
				double version = Double.Parse(versionString, CultureInfo.InvariantCulture);
				// VS7 version is 7.0
				// VS 71 version is 7.10
				if(version >= 7.1)
					return true;
				else
					return false;
			}
			catch(FormatException)
			{}

			// try a string compare - "7.10" should be returned for VS 71
			const string ver71 = "7.10";

			// Reached only for unparsable strings; this is an ordinal-culture string comparison,
			// so it is lexical rather than numeric.
			if(String.Compare(versionString, ver71) < 0)
				return false;
			else
				return true;
		}
	}
}
