using System;
using System.Globalization;
using System.Resources;

namespace Agilent.TMFramework
{

	/// <summary>
	/// A helper class to allow access to the string resources in this assembly.
	/// </summary>
	internal sealed class ResMgr
	{
		static ResourceManager s_rm;

		private ResMgr()
		{
		}

		/// <summary>
		/// Exposes the private ResourceManager in case a more advanced operation needs to be performed.
		/// </summary>
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (s_rm == null)
				{
					InitResourceManager();
				}
				return s_rm;
			}
		}

		/// <summary>
		/// Double-checked creation under a lock on the type. The first null test avoids taking the
		/// lock once the manager exists.
		/// </summary>
		static ResourceManager InitResourceManager()
		{
			if (s_rm == null)
			{
				Type resourceType = typeof(ResMgr);
				lock (resourceType)
				{
					if (s_rm == null)
					{
						// Resources are looked up under the namespace of this class plus ".Res",
						// in the assembly that defines it.
						string resourceBaseName = resourceType.Namespace + ".Res";
						s_rm = new ResourceManager(resourceBaseName, resourceType.Module.Assembly);
					}
				}
			}
			return s_rm;
		}

		/// <summary>
		/// Every accessor below creates the manager on first use, so no separate initialisation
		/// call is needed.
		/// </summary>
		internal static string GetString(string name)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetString(name);
		}

		internal static string GetString(string name, CultureInfo culture)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetString(name, culture);
		}

		internal static object GetObject(string name)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetObject(name);
		}

		internal static object GetObject(string name, CultureInfo culture)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetObject(name, culture);
		}
	}
}
