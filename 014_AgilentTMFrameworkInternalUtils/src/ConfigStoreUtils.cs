/*
 * Maps session driver types to and from display strings, holds default project reference and
 * import-namespace lists per driver type, and reads and writes named data components on IVI
 * configuration store sessions. Each Get/Set accessor looks a component up by name in
 * session.DataComponents and treats a COMException from that lookup as "absent", after which a
 * private Create method adds the component with a default value.
 * SessionDriverTypeOf(IviLogicalName) combines these pieces: it checks for the session type
 * component, parses its string, and downgrades VXIplug&play to Unknown when the prefix component
 * is empty. The default project arrays are copied out by the CopyDefaultProjectInfo methods and
 * then rewritten into assembly file paths by SetupProjectReferencesDirectories, which leaves a
 * trailing placeholder entry alone for driver types that need one.
 */
using Ivi.ConfigServer.Interop;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.InternalUtils
{
    public sealed class ConfigStoreUtils
    {
        /// <summary>
        /// The private constructor blocks instantiation; every member of the class is static or
        /// const.
        /// </summary>
        private ConfigStoreUtils() {}

		/// <summary>
		/// Name of the string data component that stores the session driver type, read and written
		/// by SessionDriverTypeManager and checked by SessionDriverTypeOf(IviLogicalName).
		/// </summary>
		public const String SessionTypeDataComponentName = "AgTMFx_SessionType";

        /// <summary>
        /// Names of the DirectIO session data components; the two timeout components are created
        /// with the value 2000 when first accessed.
        /// </summary>
        public const String DirectIoLockedDataComponentName = "Locked";
        public const String DirectIoOpenTimeoutDataComponentName = "Open Timeout";
        public const String DirectIoTimeoutDataComponentName = "Timeout";

        /// <summary>
        /// Component names for VXIplug&amp;play sessions; the IVI-C and IVI-COM managers below
        /// reach Reset, Id Query and TypeName through VxipnpSessionDriverTypeManager, so those
        /// driver types share these components.
        /// </summary>
        public const String VxipnpIdQueryDataComponentName = "Id Query";
        public const String VxipnpResetDataComponentName = "Reset";
		public const String VxipnpPrefixDataComponentName = "Prefix";
        public const String VxipnpTypeNameDataComponentName = "TypeName";

        public const string DirectIoNamespaceName = "Agilent.TMFramework.InstrumentIO";


/// <summary>
/// References and copy-local flags are parallel arrays, so index i of one pairs with index i of the
/// other. DirectIO has no placeholder entry, matching ProjectReferencesNeedsAssemblyName returning
/// false for it. SetupProjectReferencesDirectories rewrites the arrays it is given, so the
/// CopyDefaultProjectInfo methods hand out fresh copies to keep these defaults intact.
/// </summary>
public static string[] DefaultProjectReferencesDirectIO = new string[] { DirectIoNamespaceName, "Agilent.TMFramework.InstrumentIO.Configuration" };
public static bool[] DefaultProjectReferencesCopyLocalDirectIO = new bool[] { false, false };
public static string[] DefaultProjectImportNamespacesDirectIO = new string[] { DirectIoNamespaceName, "Agilent.TMFramework.InstrumentIO.Configuration" };

/// <summary>
/// The last entry "&lt;AssemblyName&gt;" must stay last: SetupProjectReferencesDirectories turns
/// every entry but the last into a path for this type. It is also the only entry whose copy-local
/// flag is true.
/// </summary>
public static string[] DefaultProjectReferencesVxipnp = new string[] { "Agilent.TMFramework.InstrumentDriverInterop", DirectIoNamespaceName, "Agilent.TMFramework.InstrumentIO.Configuration", "<AssemblyName>" };
public static bool[] DefaultProjectReferencesCopyLocalVxipnp = new bool[] { false, false, false, true };
/// <summary>
/// The trailing "&lt;NameSpace&gt;" entry corresponds to ProjectImportNamespacesNeedsNameSpace
/// returning true for VXIplug&amp;play.
/// </summary>
public static string[] DefaultProjectImportNamespacesVxipnp = new string[] { "Agilent.TMFramework.InstrumentDriverInterop", DirectIoNamespaceName, "Agilent.TMFramework.InstrumentIO.Configuration", "<NameSpace>" };


/// <summary>
/// Same entries as the VXIplug&amp;play lists in a different order; the placeholder still has to be
/// the final element for the count-minus-one logic in SetupProjectReferencesDirectories.
/// </summary>
public static string[] DefaultProjectReferencesIviC = new string[] { DirectIoNamespaceName, "Agilent.TMFramework.InstrumentIO.Configuration", "Agilent.TMFramework.InstrumentDriverInterop", "<AssemblyName>" };
public static bool[] DefaultProjectReferencesCopyLocalIviC = new bool[] { false, false, false, true };
public static string[] DefaultProjectImportNamespacesIviC = new string[] { DirectIoNamespaceName, "Agilent.TMFramework.InstrumentIO.Configuration", "Agilent.TMFramework.InstrumentDriverInterop", "<NameSpace>" };


/// <summary>
/// Only two entries: the first is converted to a path and the placeholder is left, so a one-entry
/// or empty list here would lose or skip a real reference.
/// </summary>
public static string[] DefaultProjectReferencesIviCom = new string[] { "Agilent.TMFramework.InstrumentIO.Configuration", "<AssemblyName>" };
public static bool[] DefaultProjectReferencesCopyLocalIviCom = new bool[] { false, true };
public static string[] DefaultProjectImportNamespacesIviCom = new string[] { "Agilent.TMFramework.InstrumentIO.Configuration", "<NameSpace>" };



        /// <summary>
        /// The returned strings are exactly the ones SessionDriverTypeOf(string) accepts, so a
        /// value stored with this method parses back to the same enum. An enum value outside the
        /// five cases, such as an integer cast, throws ArgumentException.
        /// </summary>
        public static string SessionDriverTypeString (SessionDriverType type)
        {
            switch (type)
            {
                case SessionDriverType.DirectIO: return "DirectIO";
                case SessionDriverType.IviC: return "IVI-C";
                case SessionDriverType.IviCom: return "IVI-COM";
                case SessionDriverType.Vxipnp: return "VXIplug&play";
                case SessionDriverType.Unknown: return "Unknown";
                default: throw new ArgumentException("Unknown SessionDriverType", "type");
            }
        }
        /// <summary>
        /// Doubles the ampersand because Windows Forms treats a single &amp; in control text as a
        /// mnemonic marker, so "VXIplug&amp;&amp;play" displays as "VXIplug&amp;play". This output
        /// is not accepted by SessionDriverTypeOf(string).
        /// </summary>
        public static string SessionDriverTypeStringWinForms (SessionDriverType type)
        {
            switch (type)
            {
                case SessionDriverType.DirectIO: return "DirectIO";
                case SessionDriverType.IviC: return "IVI-C";
                case SessionDriverType.IviCom: return "IVI-COM";
                case SessionDriverType.Vxipnp: return "VXIplug&&play";
                case SessionDriverType.Unknown: return "Unknown";
                default: throw new ArgumentException("Unknown SessionDriverType", "type");
            }
        }

        [CLSCompliant(false)]
        public static SessionDriverType SessionDriverTypeOf (string typeString)
        {
            // The match is exact and case-sensitive; "ivi-c" or a null string matches no case and
            // reaches the throw, whose message includes the rejected text.
            switch (typeString)
            {
                case "DirectIO": return SessionDriverType.DirectIO;
                case "IVI-C": return SessionDriverType.IviC;
                case "IVI-COM": return SessionDriverType.IviCom;
                case "VXIplug&play": return SessionDriverType.Vxipnp;
                case "Unknown": return SessionDriverType.Unknown;
            }
            throw new ArgumentException("Unknown SessionDriverType " + typeString, "typeString");
        }

        [CLSCompliant(false)]
        public static SessionDriverType SessionDriverTypeOf(IviLogicalName logicalName)
        {
            // Both the logical name and its session must be present; a missing session is reported
            // as an ArgumentException on logicalName.
            if (logicalName == null) throw new ArgumentNullException("logicalName");
            Ivi.ConfigServer.Interop.IviSession session = logicalName.Session;
            if (session == null) throw new ArgumentException("logicalName.Session is null", "logicalName");
            // Checking first keeps this read from going through GetSessionTypeDataComponentValue's
            // create path, which would add the component to a session that lacks it.
            bool hasData = SessionDriverTypeManager.HasSessionTypeDataComponent(session);

            if (!hasData) return SessionDriverType.Unknown;

            string val = SessionDriverTypeManager.GetSessionTypeDataComponentValue(session);

            // An empty stored value means no type has been chosen. Any other string outside the
            // known five makes SessionDriverTypeOf(string) throw rather than return Unknown.
            if (val == String.Empty) return SessionDriverType.Unknown;

            SessionDriverType sessType = SessionDriverTypeOf(val);

            // A VXIplug&play session also needs a non-empty prefix to count as typed. For example,
            // a stored "VXIplug&play" with Prefix "" yields Unknown, while Prefix "ag34401" keeps
            // Vxipnp.
            if (sessType == SessionDriverType.Vxipnp)
            {
                string prefix = VxipnpSessionDriverTypeManager.GetPrefixDataComponentValue(session);
                if (prefix == String.Empty) sessType = SessionDriverType.Unknown;
            }

            return sessType;
        }

        /// <summary>
        /// Replaces each ref argument with a new array of the default length holding copies of the
        /// defaults, ignoring whatever the caller passed in. The result is meant to be edited
        /// afterwards, for instance by SetupProjectReferencesDirectories.
        /// </summary>
        public static void CopyDefaultProjectInfoDirectIO(ref string[] projectImportNamespacesDirectIO, ref string[] projectReferencesDirectIO, ref bool[] projectReferencesCopyLocalDirectIO)
        {
            projectImportNamespacesDirectIO = new string[DefaultProjectImportNamespacesDirectIO.Length];
            DefaultProjectImportNamespacesDirectIO.CopyTo(projectImportNamespacesDirectIO, 0);

            projectReferencesDirectIO = new string[DefaultProjectReferencesDirectIO.Length];
            DefaultProjectReferencesDirectIO.CopyTo(projectReferencesDirectIO, 0);

            projectReferencesCopyLocalDirectIO = new bool[DefaultProjectReferencesCopyLocalDirectIO.Length];
            DefaultProjectReferencesCopyLocalDirectIO.CopyTo(projectReferencesCopyLocalDirectIO, 0);
        }
        /// <summary>
        /// Same copy pattern for the VXIplug&amp;play defaults, including the
        /// "&lt;AssemblyName&gt;" and "&lt;NameSpace&gt;" placeholders.
        /// </summary>
        public static void CopyDefaultProjectInfoVpp(ref string[] projectImportNamespacesVxipnp, ref string[] projectReferencesVxipnp, ref bool[] projectReferencesCopyLocalVxipnp)
        {
            projectImportNamespacesVxipnp = new string[DefaultProjectImportNamespacesVxipnp.Length];
            DefaultProjectImportNamespacesVxipnp.CopyTo(projectImportNamespacesVxipnp, 0);

            projectReferencesVxipnp = new string[DefaultProjectReferencesVxipnp.Length];
            DefaultProjectReferencesVxipnp.CopyTo(projectReferencesVxipnp, 0);

            projectReferencesCopyLocalVxipnp = new bool[DefaultProjectReferencesCopyLocalVxipnp.Length];
            DefaultProjectReferencesCopyLocalVxipnp.CopyTo(projectReferencesCopyLocalVxipnp, 0);
        }
        /// <summary>
        /// Same copy pattern for the IVI-C defaults.
        /// </summary>
        public static void CopyDefaultProjectInfoIviC(ref string[] projectImportNamespacesIviC, ref string[] projectReferencesIviC, ref bool[] projectReferencesCopyLocalIviC)
        {
            projectImportNamespacesIviC = new string[DefaultProjectImportNamespacesIviC.Length];
            DefaultProjectImportNamespacesIviC.CopyTo(projectImportNamespacesIviC, 0);

            projectReferencesIviC = new string[DefaultProjectReferencesIviC.Length];
            DefaultProjectReferencesIviC.CopyTo(projectReferencesIviC, 0);

            projectReferencesCopyLocalIviC = new bool[DefaultProjectReferencesCopyLocalIviC.Length];
            DefaultProjectReferencesCopyLocalIviC.CopyTo(projectReferencesCopyLocalIviC, 0);
        }
        /// <summary>
        /// Same copy pattern for the IVI-COM defaults.
        /// </summary>
        public static void CopyDefaultProjectInfoIviCom(ref string[] projectImportNamespacesIviCom, ref string[] projectReferencesIviCom, ref bool[] projectReferencesCopyLocalIviCom)
        {
            projectImportNamespacesIviCom = new string[DefaultProjectImportNamespacesIviCom.Length];
            DefaultProjectImportNamespacesIviCom.CopyTo(projectImportNamespacesIviCom, 0);

            projectReferencesIviCom = new string[DefaultProjectReferencesIviCom.Length];
            DefaultProjectReferencesIviCom.CopyTo(projectReferencesIviCom, 0);

            projectReferencesCopyLocalIviCom = new bool[DefaultProjectReferencesCopyLocalIviCom.Length];
            DefaultProjectReferencesCopyLocalIviCom.CopyTo(projectReferencesCopyLocalIviCom, 0);
        }

        /// <summary>
        /// True exactly for the types whose default import list ends in the "&lt;NameSpace&gt;"
        /// placeholder; Unknown and any other value fall to false.
        /// </summary>
        public static bool ProjectImportNamespacesNeedsNameSpace(SessionDriverType type)
        {
            switch(type)
            {
                case SessionDriverType.DirectIO: return false;
                case SessionDriverType.Vxipnp:  return true;
                case SessionDriverType.IviC: return true;
                case SessionDriverType.IviCom: return true;
                default: return false;
            }
        }

        /// <summary>
        /// True exactly for the types whose default reference list ends in "&lt;AssemblyName&gt;";
        /// SetupProjectReferencesDirectories uses this to decide whether to exclude the last entry.
        /// </summary>
        public static bool ProjectReferencesNeedsAssemblyName(SessionDriverType type)
        {
            switch(type)
            {
                case SessionDriverType.DirectIO: return false;
                case SessionDriverType.Vxipnp:  return true;
                case SessionDriverType.IviC: return true;
                case SessionDriverType.IviCom: return true;
                default: return false;
            }
        }

        /// <summary>
        /// Rewrites each non-null array in place, appending ".dll" to every entry and prefixing the
        /// framework assemblies directory. For example, DirectIO's
        /// "Agilent.TMFramework.InstrumentIO" becomes Path.Combine(dir,
        /// "Agilent.TMFramework.InstrumentIO.dll"). Calling it twice on the same array appends
        /// ".dll" again and nests paths, so pass freshly copied defaults once. A null array is
        /// skipped. An empty array with the placeholder rule gives refCount -1, so the loop simply
        /// does not run.
        /// </summary>
        public static void SetupProjectReferencesDirectories(string[] projectReferencesDirectIO,
                                                      string[] projectReferencesVxipnp,
                                                      string[] projectReferencesIviC,
                                                      string[] projectReferencesIviCom)
        {
            // The directory is fetched once and shared by all four arrays.
            string tmFrameworkAssembliesDir = InstallPaths.GetTMFrameworkAssembliesDir();

            if (projectReferencesDirectIO != null)
            {
                int refCount = projectReferencesDirectIO.Length;
                // DirectIO needs no assembly name, so every DirectIO entry is converted.
                if (ProjectReferencesNeedsAssemblyName(SessionDriverType.DirectIO)) refCount--;

                for (int i = 0; i < refCount; i++)
                {
                    string str = projectReferencesDirectIO[i] + ".dll";
                    string newRefStr = Path.Combine(tmFrameworkAssembliesDir, str);
                    projectReferencesDirectIO[i] = newRefStr;
                }
            }

            if (projectReferencesVxipnp != null)
            {
                int refCount = projectReferencesVxipnp.Length;
                // Drops the last index so the "<AssemblyName>" placeholder is left for the caller
                // to replace.
                if (ProjectReferencesNeedsAssemblyName(SessionDriverType.Vxipnp)) refCount--;

                for (int i = 0; i < refCount; i++)
                {
                    string str = projectReferencesVxipnp[i] + ".dll";
                    string newRefStr = Path.Combine(tmFrameworkAssembliesDir, str);
                    projectReferencesVxipnp[i] = newRefStr;
                }
            }
            if (projectReferencesIviC != null)
            {
                int refCount = projectReferencesIviC.Length;
                // Same exclusion for IVI-C, whose placeholder is also last.
                if (ProjectReferencesNeedsAssemblyName(SessionDriverType.IviC)) refCount--;

                for (int i = 0; i < refCount; i++)
                {
                    string str = projectReferencesIviC[i] + ".dll";
                    string newRefStr = Path.Combine(tmFrameworkAssembliesDir, str);
                    projectReferencesIviC[i] = newRefStr;
                }
            }
            if (projectReferencesIviCom != null)
            {
                int refCount = projectReferencesIviCom.Length;
                // For the two-entry IVI-COM list this converts only index 0.
                if (ProjectReferencesNeedsAssemblyName(SessionDriverType.IviCom)) refCount--;

                for (int i = 0; i < refCount; i++)
                {
                    string str = projectReferencesIviCom[i] + ".dll";
                    string newRefStr = Path.Combine(tmFrameworkAssembliesDir, str);
                    projectReferencesIviCom[i] = newRefStr;
                }
            }
        }

    }

    /// <summary>
    /// Reads and writes the session type string component, creating it with the value "Unknown"
    /// when a session lacks it.
    /// </summary>
    public sealed class SessionDriverTypeManager
    {
        private SessionDriverTypeManager() {}

        /// <summary>
        /// The indexer lookup is used as an existence probe. If it returns, the component already
        /// exists and InvalidOperationException is thrown; that exception is not a COMException, so
        /// it escapes the catch. A COMException means the name is absent and creation proceeds.
        /// </summary>
        private static IviString CreateSessionTypeDataComponent(IviSession session)
        {
            if (session == null) throw new ArgumentNullException("session");
            
            string name = ConfigStoreUtils.SessionTypeDataComponentName;

            try
            {
                object tmp = session.DataComponents[name];
                throw new System.InvalidOperationException("Existing Data Component " + name);
            }
            catch (COMException)
            { /* Nothing to do right now */ }

            IviString sessionTypeData = new IviStringClass();
            sessionTypeData.Name = name;
            sessionTypeData.ReadOnly = false;
            sessionTypeData.UsedInSession = "None";
            // New components start as "Unknown", which SessionDriverTypeOf(string) parses back to
            // SessionDriverType.Unknown.
            sessionTypeData.Value = ConfigStoreUtils.SessionDriverTypeString(SessionDriverType.Unknown);
            session.DataComponents.Add(sessionTypeData);
            return sessionTypeData;
        }

        [CLSCompliant(false)]
        public static bool HasSessionTypeDataComponent(IviSession session)
        {
            if (session == null) throw new ArgumentNullException("session");
            
            IviString sessionTypeData = null;

            try
            {
                // A missing name raises COMException and leaves the variable null, so the method
                // returns false without creating anything. A component of another type makes the
                // cast throw InvalidCastException, which is not caught.
                sessionTypeData = (IviString)session.DataComponents[ConfigStoreUtils.SessionTypeDataComponentName];
            }
            catch(COMException)
            {
                // ignoring it
            }
            if (sessionTypeData == null)
                return false;
            return true;
        }
        [CLSCompliant(false)]
        public static string GetSessionTypeDataComponentValue(IviSession session)
        {
            if (session == null) throw new ArgumentNullException("session");
            
            IviString sessionTypeData = null;

            try
            {
                sessionTypeData = (IviString)session.DataComponents[ConfigStoreUtils.SessionTypeDataComponentName];
                // Reading Value and resetting UsedInSession to "None" happen on every read of an
                // existing component. A COMException from these steps is swallowed, and since the
                // variable is already set, no new component is created.
                string tmp = sessionTypeData.Value;
                sessionTypeData.UsedInSession = "None";
            }
            catch(COMException)
            {
                // ignoring it
            }
            // A missing component is created here, so a fresh session returns "Unknown" and from
            // then on holds the component.
            if (sessionTypeData == null)
                sessionTypeData = CreateSessionTypeDataComponent(session);

            return sessionTypeData.Value;
        }
        [CLSCompliant(false)]
        public static void SetSessionTypeDataComponentValue(IviSession session, string val)
        {
            if (session == null) throw new ArgumentNullException("session");
            
            IviString sessionTypeData = null;

            try
            {
                // Same lookup as the getter; a missing component is created with "Unknown" and
                // then overwritten.
                sessionTypeData = (IviString)session.DataComponents[ConfigStoreUtils.SessionTypeDataComponentName];
                string tmp = sessionTypeData.Value;
                sessionTypeData.UsedInSession = "None";
            }
            catch(COMException)
            {
                // ignoring it
            }
            if (sessionTypeData == null)
                sessionTypeData = CreateSessionTypeDataComponent(session);

            // No validation happens here: any string is stored, but a value outside the five known
            // names later makes SessionDriverTypeOf(IviLogicalName) throw.
            sessionTypeData.Value = val;
        }

    
    }

    /// <summary>
    /// Handles the Locked, Open Timeout and Timeout components of DirectIO sessions, using the same
    /// look up, else create with a default pattern as SessionDriverTypeManager.
    /// </summary>
    public sealed class DirectIoSessionDriverTypeManager
    {
        private DirectIoSessionDriverTypeManager() {}

        private static IviBoolean CreateLockedDataComponent(IviSession session)
        {
            if (session == null) throw new ArgumentNullException("session");

            string name = ConfigStoreUtils.DirectIoLockedDataComponentName;

            try
            {
                // Existence probe as in CreateSessionTypeDataComponent; an existing component
                // causes InvalidOperationException.
                object tmp = session.DataComponents[name];
                throw new System.InvalidOperationException("Existing Data Component " + name);
            }
            catch (COMException)
            { /* Nothing to do right now */ }

            IviBoolean lockedData = new IviBooleanClass();
            lockedData.Name = name;
            lockedData.ReadOnly = false;
            lockedData.UsedInSession = "None";
            // A newly created Locked component starts as false, so the getter returns false for a
            // session that never had it.
            lockedData.Value = false;
            session.DataComponents.Add(lockedData);
            return lockedData;
        }
        [CLSCompliant(false)]
        public static bool GetLockedDataComponentValue(IviSession session)
        {
            if (session == null) throw new ArgumentNullException("session");

            IviBoolean lockedData = null;
			const String name = ConfigStoreUtils.DirectIoLockedDataComponentName;

            try
            {
                // Besides the lookup, the getter reads Value and resets UsedInSession to "None" on
                // an existing component, swallowing any COMException from those steps.
                lockedData = (IviBoolean)session.DataComponents[name];
                bool tmp = lockedData.Value;
                lockedData.UsedInSession = "None";
            }
            catch(COMException)
            {
                // ignoring it
            }
            if (lockedData == null)
                lockedData = CreateLockedDataComponent(session);

            return lockedData.Value;
        }
        [CLSCompliant(false)]
        public static void SetLockedDataComponentValue(IviSession session, bool val)
        {
            if (session == null) throw new ArgumentNullException("session");

            IviBoolean lockedData = null;
            const String name = ConfigStoreUtils.DirectIoLockedDataComponentName;

            try
            {
                // A missing component is first created as false and then set to val.
                lockedData = (IviBoolean)session.DataComponents[name];
                bool tmp = lockedData.Value;
                lockedData.UsedInSession = "None";
            }
            catch(COMException)
            {
                // ignoring it
            }
            if (lockedData == null)
                lockedData = CreateLockedDataComponent(session);

            lockedData.Value = val;
        }
        private static IviInteger CreateOpenTimeoutDataComponent(IviSession session)
        {
            if (session == null) throw new ArgumentNullException("session");

            string name = ConfigStoreUtils.DirectIoOpenTimeoutDataComponentName;

            try
            {
                object tmp = session.DataComponents[name];
                throw new System.InvalidOperationException("Existing Data Component " + name);
            }
            catch (COMException)
            { /* Nothing to do right now */ }

            IviInteger oTimeoutData = new IviIntegerClass();
            oTimeoutData.Name = name;
            oTimeoutData.ReadOnly = false;
            oTimeoutData.UsedInSession = "None";
            // Default used when the component is missing; the getter on a fresh session returns
            // 2000.
            oTimeoutData.Value = 2000;
            session.DataComponents.Add(oTimeoutData);
            return oTimeoutData;
        }
        [CLSCompliant(false)]
        public static int GetOpenTimeoutDataComponentValue(IviSession session)
        {
            if (session == null) throw new ArgumentNullException("session");

            IviInteger oTimeoutData = null;
            const String name = ConfigStoreUtils.DirectIoOpenTimeoutDataComponentName;

            try
            {
                // Unlike the Locked accessors, the timeout accessors only look the component up
                // and do not touch Value or UsedInSession inside the try.
                oTimeoutData = (IviInteger)session.DataComponents[name];
            }
            catch(COMException)
            {
                // ignoring it
            }
            if (oTimeoutData == null)
                oTimeoutData = CreateOpenTimeoutDataComponent(session);

            // Returns 2000 for a session that lacked the component, after adding it.
            return oTimeoutData.Value;
        }
        [CLSCompliant(false)]
        public static void SetOpenTimeoutDataComponentValue(IviSession session, int val)
        {
            if (session == null) throw new ArgumentNullException("session");

            IviInteger oTimeoutData = null;
            const String name = ConfigStoreUtils.DirectIoOpenTimeoutDataComponentName;

            try
            {
                oTimeoutData = (IviInteger)session.DataComponents[name];
            }
            catch(COMException)
            {
                // ignoring it
            }
            if (oTimeoutData == null)
                oTimeoutData = CreateOpenTimeoutDataComponent(session);

            // The value is stored as given, with no range check, so zero or negative values pass
            // through.
            oTimeoutData.Value = val;
        }
        private static IviInteger CreateTimeoutDataComponent(IviSession session)
        {
            if (session == null) throw new ArgumentNullException("session");

            string name = ConfigStoreUtils.DirectIoTimeoutDataComponentName;

            try
            {
                object tmp = session.DataComponents[name];
                throw new System.InvalidOperationException("Existing Data Component " + name);
            }
            catch (COMException)
            { /* Nothing to do right now */ }

            IviInteger timeoutData = new IviIntegerClass();
            timeoutData.Name = name;
            timeoutData.ReadOnly = false;
            timeoutData.UsedInSession = "None";
            // Same 2000 default as Open Timeout, held in its own component named "Timeout".
            timeoutData.Value = 2000;
            session.DataComponents.Add(timeoutData);
            return timeoutData;
        }
        [CLSCompliant(false)]
        public static int GetTimeoutDataComponentValue(IviSession session)
        {
            if (session == null) throw new ArgumentNullException("session");

            IviInteger timeoutData = null;
            const String name = ConfigStoreUtils.DirectIoTimeoutDataComponentName;

            try
            {
                timeoutData = (IviInteger)session.DataComponents[name];
            }
            catch(COMException)
            {
                // ignoring it
            }
            if (timeoutData == null)
                timeoutData = CreateTimeoutDataComponent(session);

            // Missing component gives 2000, as with Open Timeout.
            return timeoutData.Value;
        }
        [CLSCompliant(false)]
        public static void SetTimeoutDataComponentValue(IviSession session, int val)
        {
            if (session == null) throw new ArgumentNullException("session");

            IviInteger timeoutData = null;
            const String name = ConfigStoreUtils.DirectIoTimeoutDataComponentName;

            try
            {
                timeoutData = (IviInteger)session.DataComponents[name];
            }
            catch(COMException)
            {
                // ignoring it
            }
            if (timeoutData == null)
                timeoutData = CreateTimeoutDataComponent(session);

            // Stored unchecked, as with SetOpenTimeoutDataComponentValue.
            timeoutData.Value = val;
        }
    }

    /// <summary>
    /// Every accessor forwards to VxipnpSessionDriverTypeManager, so IVI-C sessions read and write
    /// the same components, with the same defaults, as VXIplug&amp;play sessions.
    /// </summary>
    public sealed class IviCSessionDriverTypeManager
    {
        private IviCSessionDriverTypeManager() {}

        [CLSCompliant(false)]
        public static bool GetResetDataComponentValue(IviSession session)
        {
            return VxipnpSessionDriverTypeManager.GetResetDataComponentValue(session);
        }
        [CLSCompliant(false)]
        public static void SetResetDataComponentValue(IviSession session, bool val)
        {
            VxipnpSessionDriverTypeManager.SetResetDataComponentValue(session, val);
        }
        [CLSCompliant(false)]
        public static bool GetIdQueryDataComponentValue(IviSession session)
        {
            return VxipnpSessionDriverTypeManager.GetIdQueryDataComponentValue(session);
        }
        [CLSCompliant(false)]
        public static void SetIdQueryDataComponentValue(IviSession session, bool val)
        {
            VxipnpSessionDriverTypeManager.SetIdQueryDataComponentValue(session, val);
        }
        
        /// <summary>
        /// TypeName is forwarded like Reset and Id Query; the IVI-COM manager below has no TypeName
        /// accessors.
        /// </summary>
        [CLSCompliant(false)]
        public static string GetTypeNameDataComponentValue (IviSession session)
        {
            return VxipnpSessionDriverTypeManager.GetTypeNameDataComponentValue(session);
        }

        [CLSCompliant(false)]
        public static void SetTypeNameDataComponentValue (IviSession session, string val)
        {
            VxipnpSessionDriverTypeManager.SetTypeNameDataComponentValue(session, val);
        }

    }

    /// <summary>
    /// Forwards only the Reset and Id Query accessors to VxipnpSessionDriverTypeManager, so those
    /// settings behave identically for IVI-COM, IVI-C and VXIplug&amp;play sessions.
    /// </summary>
    public sealed class IviComSessionDriverTypeManager
    {
        private IviComSessionDriverTypeManager() {}

        [CLSCompliant(false)]
        public static bool GetResetDataComponentValue(IviSession session)
        {
            return VxipnpSessionDriverTypeManager.GetResetDataComponentValue(session);
        }
        [CLSCompliant(false)]
        public static void SetResetDataComponentValue(IviSession session, bool val)
        {
            VxipnpSessionDriverTypeManager.SetResetDataComponentValue(session, val);
        }
        [CLSCompliant(false)]
        public static bool GetIdQueryDataComponentValue(IviSession session)
        {
            return VxipnpSessionDriverTypeManager.GetIdQueryDataComponentValue(session);
        }
        [CLSCompliant(false)]
        public static void SetIdQueryDataComponentValue(IviSession session, bool val)
        {
            VxipnpSessionDriverTypeManager.SetIdQueryDataComponentValue(session, val);
        }
    }

}
