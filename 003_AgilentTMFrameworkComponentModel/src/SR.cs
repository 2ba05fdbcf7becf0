using System;
using System.Resources;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// Internal helper class for the string resources of this assembly
	/// (resource set Agilent.TMFramework.ComponentModel.Res).
	/// </summary>
	internal sealed class SR
	{
		private static ResourceManager m_rm;

		private SR()
		{
		}

		private static ResourceManager ResourceManager
		{
			get
			{
				if (m_rm == null)
				{
					m_rm = new ResourceManager(typeof(SR).Namespace + ".Res", typeof(SR).Module.Assembly);
				}
				return m_rm;
			}
		}

		/// <summary>
		/// Returns the specified string resource.
		/// </summary>
		public static string GetString(string name)
		{
			return ResourceManager.GetString(name, null);
		}

		/// <summary>
		/// Returns the specified string resource formatted with the given arguments.
		/// </summary>
		public static string GetString(string name, params object[] args)
		{
			string format = ResourceManager.GetString(name, null);
			if (format == null)
			{
				return null;
			}
			if (args != null && args.Length > 0)
			{
				format = string.Format(null, format, args);
			}
			return format;
		}
	}
}
