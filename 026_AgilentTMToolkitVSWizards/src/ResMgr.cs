using System;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace Agilent.TMToolkit.VSWizards
{
    /// <summary>
    /// ResMgr provides a simple way to access strings from your assembly's 
    /// main resource.
    /// </summary>
    sealed class ResMgr
    {
        private static ResourceManager s_rm;

        //no one can create one of these
        private ResMgr() { }

        /// <summary>
        /// Creates the resource manager for the main resource on first use.
        /// </summary>
        private static ResourceManager InitResourceManager()
        {
            // The manager is created once, on first use. The second check inside the lock stops
            // threads arriving together from each creating one.
            if (s_rm == null)
            {
                Type type = typeof(ResMgr);
				lock (type)
				{
					if (s_rm == null)
					{
						// Get resource manager for the main resource file.
						string ns = type.Namespace + ".Res";

						// The base name is the namespace plus ".Res", looked up in this assembly.
						// Renaming either the namespace or the resource breaks every lookup.
						s_rm = new ResourceManager(ns, type.Module.Assembly);
					}
				}
            }
            return s_rm;
        }

        internal static string GetString(string name)
        {
            // Creates the manager lazily on the first call.
            if (s_rm == null)
                InitResourceManager();
            return s_rm.GetString(name);
        }

        internal static string GetString(string name, CultureInfo culture)
        {
            if (s_rm == null)
                InitResourceManager();
            return s_rm.GetString(name, culture);
        }

        internal static object GetObject(string name)
        {
            if ( s_rm == null )
                InitResourceManager();
            return s_rm.GetObject(name);
        }

        internal static object GetObject(string name, CultureInfo culture)
        {
            if ( s_rm == null )
                InitResourceManager();
            return s_rm.GetObject(name, culture);
        }
    }
}
