/*
 * Turns the key constants declared here into localized text or objects read from the assembly's
 * embedded resource table. The table name is built from the class's namespace plus ".Res". One
 * shared instance holding the ResourceManager is created on first use, and every static lookup
 * goes through it. Overloads without a culture pass null, which ResourceManager treats as the
 * current UI culture. Placeholders are filled in only when an entry is found and arguments are
 * given.
 */
using System;
using System.Globalization;
using System.Resources;

namespace Agilent.TMFramework.InstrumentIO
{
    /// <summary>
    /// Loads localized strings from the assembly's resources.
    /// </summary>
    internal sealed class SR
    {
        /// <summary>
        /// Each constant's value equals its own name, so the resource table must hold an entry with
        /// exactly that key for the lookup to find anything.
        /// </summary>
        internal const string UnrecognizedVisaAddress = "UnrecognizedVisaAddress";
        internal const string OnlyInstrResourceClassSupported = "OnlyInstrResourceClassSupported";
        internal const string OnlyInstrAndSocketResourceClassSupported = "OnlyInstrAndSocketResourceClassSupported";
        internal const string Arg_InvalidIndexCountCombo = "Arg_InvalidIndexCountCombo";
        internal const string Arg_MustBeGreaterThanZero = "Arg_MustBeGreaterThanZero";
        internal const string VisaResName_InvalidResourceName = "VisaResName_InvalidResourceName";
        internal const string VisaResName_UnknownResType = "VisaResName_UnknownResType";
        internal const string VisaResComparerArgEx_TypeNotString = "VisaResComparerArgEx_TypeNotString";
        internal const string VisaException_MessageFormat = "VisaException_MessageFormat";
        internal const string Ex_CantCallMethodOnSrqThread = "Ex_CantCallMethodOnSrqThread";
        internal const string ObjectDisposedException_MessageFormat = "ObjectDisposedException_MessageFormat";
        internal const string ArgEx_InvalidPreamble = "ArgEx_InvalidPreamble";
        internal const string ArgEx_UnrecognizedInterfaceType = "ArgEx_UnrecognizedInterfaceType";
        internal const string Srq_NotSupportedBySocket = "Srq_NotSupportedBySocket";
        internal const string ReadSTB_NotSupportedBySocket = "ReadSTB_NotSupportedBySocket";
        internal const string Discovery_OperationCancelled = "Discovery_OperationCancelled";
        internal const string Discovery_VisaNotFound = "Discovery_VisaNotFound";
        internal const string Discovery_VisaNewerVersionRequired = "Discovery_VisaNewerVersionRequired";
        internal const string Discovery_OpenDefaultRmFailed = "Discovery_OpenDefaultRmFailed";
        internal const string Discovery_IdnFailed = "Discovery_IdnFailed";
        internal const string Discovery_QueryRmProgressUpdate = "Discovery_QueryRmProgressUpdate";
        internal const string Discovery_FoundResourceProgressUpdate = "Discovery_FoundResourceProgressUpdate";
        internal const string Discovery_QueryAttrProgressUpdate = "Discovery_QueryAttrProgressUpdate";
        internal const string Discovery_DetectCompleteProgressUpdate = "Discovery_DetectCompleteProgressUpdate";
        internal const string Discovery_IdentifyProgressUpdate = "Discovery_IdentifyProgressUpdate";
        internal const string Discovery_None = "Discovery_None";
        internal const string Discovery_Unknown = "Discovery_Unknown";
        internal const string Discovery_DefaultLogicalName = "Discovery_DefaultLogicalName";
        internal const string Discovery_GpibInterfaceNodeExtraInfo = "Discovery_GpibInterfaceNodeExtraInfo";
        internal const string Discovery_GpibVxiInterfaceNodeExtraInfo = "Discovery_GpibVxiInterfaceNodeExtraInfo";

        /// <summary>
        /// Set once in the private constructor and only read afterwards, so all threads share the
        /// same manager and its culture cache.
        /// </summary>
        private ResourceManager m_rm;
        /// <summary>
        /// Created lazily by GetLoader and written only while the lock is held.
        /// </summary>
        private static SR s_loader;

        private SR()
        {
            // The class is sealed, so this is always SR, and the resource name becomes
            // "Agilent.TMFramework.InstrumentIO.Res".
            Type thisType = this.GetType();
            string resourceName = thisType.Namespace + ".Res";
            this.m_rm = new ResourceManager(resourceName, thisType.Module.Assembly);
        }

        private static SR GetLoader()
        {
            // The unlocked check skips the lock once the instance exists; the second check inside
            // the lock stops two threads that both saw null from each building a loader.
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

        public static string GetString(string name)
        {
            return GetString((CultureInfo)null, name);
        }

        public static string GetString(string name, params object[] args)
        {
            return GetString((CultureInfo)null, name, args);
        }

        public static string GetString(CultureInfo culture, string name)
        {
            SR loader = GetLoader();
            if (loader == null)
            {
                return null;
            }
            // ResourceManager falls back through parent cultures to the neutral resources and
            // returns null when no level holds the key.
            return loader.m_rm.GetString(name, culture);
        }

        public static string GetString(CultureInfo culture, string name, params object[] args)
        {
            string text = GetString(culture, name);
            // A missing entry is returned as null instead of being passed to string.Format, which
            // would throw on a null format.
            if (text == null)
            {
                return null;
            }
            // A call such as GetString(name) with no extra arguments arrives here with an empty
            // array, so the text is returned as stored, and any literal braces in it are left
            // alone.
            if (args != null && args.Length > 0)
            {
                // A null culture makes string.Format use the current culture for numbers. It
                // throws FormatException if the text names more placeholders than there are
                // arguments.
                text = string.Format(culture, text, args);
            }
            return text;
        }

        public static object GetObject(string name)
        {
            return GetObject((CultureInfo)null, name);
        }

        public static object GetObject(CultureInfo culture, string name)
        {
            SR loader = GetLoader();
            if (loader == null)
            {
                return null;
            }
            // Returns non-string resources as stored; the caller casts to the expected type.
            return loader.m_rm.GetObject(name, culture);
        }
    }
}
