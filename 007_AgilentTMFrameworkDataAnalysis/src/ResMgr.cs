/*
 * Lazily builds one shared ResourceManager over this class's assembly and serves string and object
 * lookups, with or without a culture, from it. Every accessor checks the static field and
 * initialises it on first use, so callers need no setup order.
 */
namespace Agilent.TMFramework.DataAnalysis 
{
internal sealed class ResMgr
{
	private static System.Resources.ResourceManager s_rm = null;
	private ResMgr() {}

	internal static System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if (s_rm == null) 
			{
				InitResourceManager ();
			}
			return s_rm;
		}
	}

	private static System.Resources.ResourceManager InitResourceManager ()
	{
		if (s_rm == null) 
		{
			System.Type type = typeof (ResMgr);
			lock (type)
			{
				// Rechecked under the lock because another thread may have built the manager while
				// this one waited.
				if (s_rm == null) 
				{
					// Here this resolves to "Agilent.TMFramework.DataAnalysis.Res".
					string resName = type.Namespace + ".Res";
					s_rm = new System.Resources.ResourceManager (resName, type.Module.Assembly);
				}
			}
		}
		return s_rm;
	}

	internal static string GetString(string name)
	{
		if (s_rm == null) 
		{
			InitResourceManager ();
		}
		return s_rm.GetString(name);
	}
	internal static string GetString(string name, System.Globalization.CultureInfo culture)
	{
		if (s_rm == null) 
		{
			InitResourceManager ();
		}
        return s_rm.GetString(name, culture);
	}
	internal static object GetObject(string name)
	{
		if (s_rm == null) 
		{
			InitResourceManager ();
		}
		return s_rm.GetObject(name);
	}
	internal static object GetObject(string name, System.Globalization.CultureInfo culture)
	{
		if (s_rm == null) 
		{
			InitResourceManager ();
		}
        return s_rm.GetObject(name, culture);
	}
}
}
