/*
 * Lazily creates one shared ResourceManager for the assembly's Res resources and exposes string
 * and object lookups through it. Every accessor checks the static field and calls
 * InitResourceManager first, so callers need no setup call.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Resources;

namespace Agilent.TMToolkit.Apps
{
    /// <summary>
    /// A class to wrap the ResourceManager class
    /// </summary>
    internal sealed class ResMgr
    {
        private static ResourceManager s_rm;

        /// <summary>
        /// The private constructor prevents instances, since all members are static.
        /// </summary>
        private ResMgr() { }
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (s_rm == null)
                    InitResourceManager();

                return s_rm;
            }
        }
        private static ResourceManager InitResourceManager()
        {
            if (s_rm == null)
            {
                Type type = typeof(ResMgr);
                // The field is tested again inside the lock, so two threads arriving together
                // create only one manager.
                lock (type)
                {
                    if (s_rm == null)
                    {
                        // "Res" is the name of the .resx file
                        string resFileName = type.Namespace + ".Res";
                        // The base name is the class namespace plus .Res, looked up in the
                        // assembly that declares this class.
                        s_rm = new ResourceManager(resFileName, type.Module.Assembly);
                    }
                }
            }
            return s_rm;
        }

        internal static string GetString(string name)
        {
            if (s_rm == null)
                InitResourceManager();

            return s_rm.GetString(name);
        }
        /// <summary>
        /// A null culture makes ResourceManager use the current UI culture.
        /// </summary>
        internal static string GetString(string name, CultureInfo culture)
        {
            if (s_rm == null)
                InitResourceManager();

            return s_rm.GetString(name, culture);
        }
        internal static object GetObject(string name)
        {
            if (s_rm == null)
                InitResourceManager();

            return s_rm.GetObject(name);
        }
        internal static object GetObject(string name, CultureInfo culture)
        {
            if (s_rm == null)
                InitResourceManager();

            return s_rm.GetObject(name, culture);
        }
    }
}
