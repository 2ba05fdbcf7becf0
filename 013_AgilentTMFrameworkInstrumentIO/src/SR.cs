/*
 * Lazily builds one shared SR whose ResourceManager reads the "<namespace>.Res" resources of this
 * assembly. Each static GetString and GetObject overload goes through GetLoader and looks
 * resources up by name. A null culture is passed straight on to ResourceManager, which then uses
 * the current UI culture. The constants hold key names.
 */
using System;
using System.Resources;
using System.Globalization;

namespace Agilent.TMFramework.InstrumentIO
{
	// Provides access to the localized string resources of this namespace.
	internal sealed class SR
	{
		internal const string ControlName = "ControlName";
		internal const string NotConnected = "NotConnected";
		
		internal const string DeviceClear = "DeviceClear";
		internal const string ReadStatusByte = "ReadStatusByte";

		#region String resources
		internal const string InteractiveIoException_MessageFormat = "InteractiveIoException_MessageFormat";
		#endregion
		
		private SR()
		{
			// Create a resource manager.
			Type sr = this.GetType();
			String rmName = sr.Namespace + ".Res";
			m_rm = new ResourceManager(rmName, sr.Module.Assembly);
		}

		private static SR GetLoader()
		{
			// Double-checked locking: the outer test skips the lock once the loader exists. The
			// inner test stops two threads that both saw null from building two loaders.
			if (s_loader == null)
			{
				lock (typeof(SR))
				{
					if (s_loader == null)
					{
						s_loader = new SR();
					}
				}
			}

			return s_loader;
		}

		internal static String GetString(String name)
		{
			return GetString(null, name);
		}

		internal static String GetString(String name, params object[] args)
		{
			return GetString(null, name, args);
		}

		internal static String GetString(CultureInfo culture, String name)
		{
			SR ex = GetLoader();

			if (ex == null)
			{
				return null;
			}

			return ex.m_rm.GetString(name, culture);
		}

		internal static String GetString(CultureInfo culture, String name, params object[] args)
		{
			String rs = GetString(culture, name);

			// A name with no resource gives null here, so callers get null instead of a formatting
			// error.
			if (rs == null)
			{
				return null;
			}

			// Text is formatted only when arguments are given, so a resource with literal braces
			// comes back unchanged for a plain lookup.
			if ((args != null) && (args.Length > 0))
			{
				return String.Format(culture, rs, args);
			}

			return rs;
		}

		internal static Object GetObject(String name)
		{
			return GetObject(null, name);
		}

		internal static Object GetObject(CultureInfo culture, String name)
		{
			SR ex = GetLoader();

			if (ex == null)
			{
				return null;
			}

			return ex.m_rm.GetObject(name, culture);
		}

		#region Data Members
		private ResourceManager m_rm;
		private static SR s_loader;
		#endregion
	}
}
