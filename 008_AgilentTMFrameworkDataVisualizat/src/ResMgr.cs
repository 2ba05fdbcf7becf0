namespace Agilent.TMFramework.DataVisualization
{
    using System;
    using System.Reflection;
    using System.Resources;
    using System.Globalization;

    /// <summary>
    /// Utility class to manage the retrieval of resources
    /// </summary>
    internal sealed class ResMgr
    {
        /// <summary>
        /// Created on first use and then shared by every lookup for the life of the process.
        /// </summary>
        private static ResourceManager s_rm = null;

        private ResMgr()
        {
            // make sure no one constructs this... static methods only
        }

        // Member Functions
        // ----------------

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (s_rm==null)
                {
                    InitResourceManager();
                }
                return s_rm;
            }
        }

        // Initialize the resource manager
        // -
        private static ResourceManager InitResourceManager()
        {
            // The unlocked check skips the lock once the manager exists. The second check inside
            // the lock stops two racing threads from each creating one.
            if (s_rm==null)
            {
                Type resType = typeof(ResMgr);
                lock (resType)
                {
                    if (s_rm==null)
                    {
                        // The base name must match the embedded resources name. If no neutral
                        // resources exist under it, lookups throw
                        // MissingManifestResourceException.
                        String resFile = resType.Namespace + ".Res";  // e.g. Agilent.TMFramework.DataVisualization.Res
                        s_rm = new ResourceManager(resFile, resType.Module.Assembly);
                    }
                }
            }
            // Callers ignore this value and read s_rm directly.
            return s_rm;
        }

        // Get a String resource by name
        // -- this is equivalent to resourceManager.GetString(name)
        //
        // This method is NOT thread-safe... access synchronization is required
        internal static String GetString(String name)
        {
            if (s_rm==null)
            {
                InitResourceManager();
            }
            // Uses the current UI culture; a missing key yields null.
            return s_rm.GetString(name);
        }

        // Get a String resource by name
        // -- this is equivalent to resourceManager.GetString(name, culture)
        //
        // This method is NOT thread-safe... access synchronization is required
        internal static String GetString(String name, CultureInfo culture)
        {
            if (s_rm==null)
            {
                InitResourceManager();
            }
            // A null culture falls back to the current UI culture.
            return s_rm.GetString(name, culture);
        }

        // Get an Object resource by name
        // -- this is equivalent to resourceManager.GetObject(name)
        //
        // This method is NOT thread-safe... access synchronization is required
        internal static Object GetObject(String name)
        {
            if (s_rm==null)
            {
                InitResourceManager();
            }
            return s_rm.GetObject(name);
        }

        // Get an Object resource by name
        // -- this is equivalent to resourceManager.GetObject(name, culture)
        //
        // This method is NOT thread-safe... access synchronization is required
        internal static Object GetObject(String name, CultureInfo culture)
        {
            if (s_rm==null)
            {
                InitResourceManager();
            }
            return s_rm.GetObject(name, culture);
        }
    }
}
