/*
 * Lazily builds one shared ResourceManager for this assembly and forwards string and object
 * lookups to it, with or without a culture. Each accessor builds the manager on first use, so
 * callers need no setup call.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Reflection;

namespace Agilent.TMFramework.InternalUtils
{
    internal sealed class ResMgr
    {
        private static ResourceManager s_rm;

        private ResMgr()
        { // prevent instantiation
        }

        /// <summary>
        /// The outer null test skips the lock once the manager exists. The inner test stops two
        /// threads that both saw null from each creating one.
        /// </summary>
        private static ResourceManager InitResourceManager()
        {
            if (null == s_rm)
            {
                Type thisType = typeof(ResMgr);
                lock (thisType)
                {
                    if (null == s_rm)
                    {
                        // The base name is this namespace plus ".Res", so resources must be
                        // embedded as Agilent.TMFramework.InternalUtils.Res.
                        s_rm = new ResourceManager(thisType.Namespace + ".Res", thisType.Module.Assembly);
                    }
                }
            }
            return s_rm;
        }

        internal static string GetString(string name)
        {
            if (null == s_rm)
            {
                InitResourceManager();
            }
            return s_rm.GetString(name);
        }

        internal static string GetString(string name, CultureInfo culture)
        {
            if (null == s_rm)
            {
                InitResourceManager();
            }
            return s_rm.GetString(name, culture);
        }

        internal static object GetObject(string name)
        {
            if (null == s_rm)
            {
                InitResourceManager();
            }
            return s_rm.GetObject(name);
        }

        internal static object GetObject(string name, CultureInfo culture)
        {
            if (null == s_rm)
            {
                InitResourceManager();
            }
            return s_rm.GetObject(name, culture);
        }
    }
}
