/*
 * Looks up localized strings and objects from the resource set embedded in this assembly and named
 * after the namespace plus ".Res". A single lazily created loader holds the ResourceManager. Every
 * public overload goes through GetLoader and then a culture-aware lookup, and string lookups can
 * be formatted with arguments. The three constants are resource keys.
 */
namespace Agilent.TMFramework.VeeInterop {
    using System.Resources;
    using System.Reflection;
    using System;
    using System.Globalization;

    internal sealed class SR {
        internal const string Ex_WaveformLengthOneNotSupported = "Ex_WaveformLengthOneNotSupported";
        internal const string Ex_WaveformStartTimeMustBeZero = "Ex_WaveformStartTimeMustBeZero";
        internal const string Ex_SpectrumLengthOneNotSupported = "Ex_SpectrumLengthOneNotSupported";

        private ResourceManager m_rm;
        private static SR s_loader;

        private SR() {
            Type t = this.GetType();
            // Base name example: namespace Agilent.TMFramework.VeeInterop gives
            // "Agilent.TMFramework.VeeInterop.Res".
            string assemblyLib = t.Namespace + ".Res";
            m_rm = new ResourceManager(assemblyLib, t.Module.Assembly);
        }

        private static SR GetLoader() {
            if (s_loader == null) {
                // The second null check under the lock means that when two threads race past the
                // first check, only one creates the loader.
                lock (typeof(SR)) {
                    if (s_loader == null)
                        s_loader = new SR();
                }
            }
            return s_loader;
        }

        public static string GetString(string name) {
            return GetString(null, name);
        }

        public static string GetString(string name, params object[] args) {
            return GetString(null, name, args);
        }

        public static string GetString(CultureInfo culture, string name) {
            SR sys = GetLoader();
            if (sys == null) {
                return null;
            }

            // A null culture makes ResourceManager use the current UI culture; an unknown name
            // yields null.
            return sys.m_rm.GetString(name, culture);
        }

        public static string GetString(CultureInfo culture, string name, params object[] args) {
            string s = GetString(culture, name);
            if (s == null) {
                return null;
            }

            // Formatting happens only when arguments are given, so braces in an unformatted string
            // are returned untouched.
            if (args != null && args.Length > 0) {
                s = string.Format(culture, s, args);
            }

            return s;
        }

        public static object GetObject(string name) {
            return GetObject(null, name);
        }

        public static object GetObject(CultureInfo culture, string name) {
            SR sys = GetLoader();
            if (sys == null) {
                return null;
            }

            return sys.m_rm.GetObject(name, culture);
        }
    }
}
