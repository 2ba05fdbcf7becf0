/*
 * Supplies a fallback service provider: the first read creates one by reflection from a fixed type
 * name, callers may replace it, and GetService forwards lookups to it or returns null when none
 * exists.
 */
using System;

namespace Agilent.TMFramework.ComponentModel.Utility
{
    public abstract class TmDefaultServiceProvider
    {
        private const string m_DefaultServiceManagerTypeName = "Agilent.TMFramework.ComponentModel.BaseServiceManager";

        private static IServiceProvider m_DefaultServiceProvider = null;
        public static IServiceProvider DefaultServiceProvider
        {
            get
            {
                if (m_DefaultServiceProvider == null)
                {
                    // Without an assembly name, Type.GetType searches only the calling assembly
                    // and mscorlib; if nothing is found the getter returns null and tries again on
                    // the next read.
                    Type defaultServiceManagerType = Type.GetType(m_DefaultServiceManagerTypeName);
                    if (defaultServiceManagerType != null)
                    {
                        m_DefaultServiceProvider = (IServiceProvider)Activator.CreateInstance(defaultServiceManagerType);
                    }
                }
                return m_DefaultServiceProvider;
            }
            set
            {
                m_DefaultServiceProvider = value;
            }
        }

        public static bool HasDefaultServiceProvider
        {
            get
            {
                // Reads the field directly, so this stays false until the getter or setter has
                // produced a provider.
                return (m_DefaultServiceProvider == null) ? false : true;
            }
        }

        public static object GetService(Type serviceType)
        {
            IServiceProvider defaultServiceProvider = DefaultServiceProvider;
            if (defaultServiceProvider != null)
            {
                return defaultServiceProvider.GetService(serviceType);
            }
            return null;
        }
    }
}
