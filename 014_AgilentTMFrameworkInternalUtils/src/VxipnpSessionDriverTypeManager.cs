/*=============================================================================

    This file has functions for getting and setting the DataComponents
    used by VXIPnP IviSession based VXIPnP drivers.

 =============================================================================*/

using System;
using System.Runtime.InteropServices;
using Ivi.ConfigServer.Interop;

namespace Agilent.TMFramework.InternalUtils
{
    /// <summary>
    /// Reads and writes four named data components on an IVI session, creating each on first
    /// access. Each Get and Set looks the component up by name; if the lookup throws a
    /// COMException, the matching private Create method adds the component with a default value.
    /// </summary>
    public sealed class VxipnpSessionDriverTypeManager
    {
		// this class has only static methods
        private VxipnpSessionDriverTypeManager()
        {}

        #region Reset
		private static IviBoolean CreateResetDataComponent(IviSession session)
        {
    		if(session == null)
                throw new ArgumentNullException("session");

    		string dcName = "Reset";

    		// Make sure the component does not already exist.
			try
            {
                // This should throw an exception if the component does not exist.
                IviDataComponent component = (IviDataComponent)session.DataComponents[dcName];
                // This line is reached only when the lookup succeeded. InvalidOperationException
                // is not a COMException, so it leaves the method instead of being swallowed below.
                throw new InvalidOperationException("Existing Data Component " + dcName);
            }
			catch(COMException){}

			// A new Reset component defaults to true, so a session without one reads as true.
			IviBoolean reset = new IviBooleanClass();
			reset.Name = dcName;
			reset.ReadOnly = false;
			// "None" is set both here and after every lookup, so any component this class touches
			// ends up with UsedInSession set to "None".
			reset.UsedInSession = "None";
			reset.Value = true;
    		session.DataComponents.Add(reset);
			return reset;
		}

		[CLSCompliant(false)]
		public static bool GetResetDataComponentValue(IviSession session)
        {
    		if(session == null)
                throw new ArgumentNullException("session");
			IviBoolean reset = null;
    		string dcName = "Reset";
			try
			{
				// A missing name raises a COMException and leaves reset null. A component of
				// another type fails the cast with InvalidCastException, which is not caught.
				reset = (IviBoolean)session.DataComponents[dcName];
                reset.UsedInSession = "None";
			}
			catch(COMException){}

            // Get has a side effect: reading a session that lacks the component adds it to that
            // session.
            if(reset == null)
                reset = CreateResetDataComponent(session);

            return reset.Value;
		}

		[CLSCompliant(false)]
        public static void SetResetDataComponentValue(IviSession session, bool val)
        {
    		if(session == null)
                throw new ArgumentNullException("session");
			IviBoolean reset = null;
    		string dcName = "Reset";
    		try
			{
				reset = (IviBoolean)session.DataComponents[dcName];
                reset.UsedInSession = "None";
    		}
			catch(COMException){}

            if(reset == null)
                reset = CreateResetDataComponent(session);

            // The value is written to the component object held in the session's collection.
            reset.Value = val;
		}
        #endregion

        #region IdQuery
		/// <summary>
		/// Uses the same create-if-missing logic as Reset, under the name "Id Query", which
		/// contains a space.
		/// </summary>
		private static IviBoolean CreateIdQueryDataComponent(IviSession session)
        {
    		if(session == null)
                throw new ArgumentNullException("session");

    		string dcName = "Id Query";

    		// Make sure the component does not already exist.
			try
            {
                // This should throw an exception if the component does not exist.
                IviDataComponent component = (IviDataComponent)session.DataComponents[dcName];
                throw new InvalidOperationException("Existing Data Component " + dcName);
            }
			catch(COMException){}

			IviBoolean idQuery = new IviBooleanClass();
			idQuery.Name = dcName;
			idQuery.ReadOnly = false;
			idQuery.UsedInSession = "None";
			// Id Query also defaults to true for a new component.
			idQuery.Value = true;
    		session.DataComponents.Add(idQuery);
			return idQuery;
		}

		[CLSCompliant(false)]
        public static bool GetIdQueryDataComponentValue(IviSession session)
        {
    		if(session == null)
                throw new ArgumentNullException("session");
			IviBoolean comp = null;
    		string dcName = "Id Query";
			try
			{
				comp = (IviBoolean)session.DataComponents[dcName];
                comp.UsedInSession = "None";
			}
			catch(COMException){}

            if(comp == null)
                comp = CreateIdQueryDataComponent(session);

            return comp.Value;
		}

		[CLSCompliant(false)]
        public static void SetIdQueryDataComponentValue(IviSession session, bool val)
        {
    		if(session == null)
                throw new ArgumentNullException("session");
			IviBoolean comp = null;
    		string dcName = "Id Query";
    		try
			{
				comp = (IviBoolean)session.DataComponents[dcName];
                comp.UsedInSession = "None";
    		}
			catch(COMException){}

            if(comp == null)
                comp = CreateIdQueryDataComponent(session);

            comp.Value = val;
		}
        #endregion

        #region Prefix
		/// <summary>
		/// A new string component starts as an empty string, not null.
		/// </summary>
		private static IviString CreatePrefixDataComponent(IviSession session)
        {
    		if(session == null)
                throw new ArgumentNullException("session");

    		string dcName = "Prefix";

    		// Make sure the component does not already exist.
			try
            {
                // This should throw an exception if the component does not exist.
                IviDataComponent component = (IviDataComponent)session.DataComponents[dcName];
                throw new InvalidOperationException("Existing Data Component " + dcName);
            }
			catch(COMException){}

			IviString stringComp = new IviStringClass();
			stringComp.Name = dcName;
			stringComp.ReadOnly = false;
			stringComp.UsedInSession = "None";
			stringComp.Value = string.Empty;
    		session.DataComponents.Add(stringComp);
			return stringComp;
		}

		[CLSCompliant(false)]
        public static string GetPrefixDataComponentValue(IviSession session)
        {
    		if(session == null)
                throw new ArgumentNullException("session");
			IviString comp = null;
    		string dcName = "Prefix";
    		try
            {
				comp = (IviString)session.DataComponents[dcName];
                string val = comp.Value;
                comp.UsedInSession = "None";
			}
			catch(COMException){}

            // As with Reset, reading creates the component when it is absent, so a session that
            // had no Prefix returns an empty string.
            if(comp == null)
                comp = CreatePrefixDataComponent(session);

            return comp.Value;
		}

		[CLSCompliant(false)]
        public static void SetPrefixDataComponentValue(IviSession session, string val)
        {
    		if(session == null)
                throw new ArgumentNullException("session");
			IviString comp = null;
    		string dcName = "Prefix";
    		try
			{
				comp = (IviString)session.DataComponents[dcName];
                string val2 = comp.Value;
                comp.UsedInSession = "None";
    		}
			catch(COMException){}

            if(comp == null)
                comp = CreatePrefixDataComponent(session);

            // val is stored as given, with no null-to-empty conversion here.
            comp.Value = val;
		}
        #endregion

        #region TypeName
		/// <summary>
		/// TypeName follows the Prefix pattern exactly, with a component name that has no space.
		/// </summary>
		private static IviString CreateTypeNameDataComponent(IviSession session)
        {
    		if(session == null)
                throw new ArgumentNullException("session");

    		string dcName = "TypeName";

    		// Make sure the component does not already exist.
			try
            {
                // This should throw an exception if the component does not exist.
                IviDataComponent component = (IviDataComponent)session.DataComponents[dcName];
                throw new InvalidOperationException("Existing Data Component " + dcName);
            }
			catch(COMException){}

			IviString stringComp = new IviStringClass();
			stringComp.Name = dcName;
			stringComp.ReadOnly = false;
			stringComp.UsedInSession = "None";
			stringComp.Value = string.Empty;
    		session.DataComponents.Add(stringComp);
			return stringComp;
		}

		[CLSCompliant(false)]
        public static string GetTypeNameDataComponentValue(IviSession session)
        {
    		if(session == null)
                throw new ArgumentNullException("session");
			IviString comp = null;
    		string dcName = "TypeName";
    		try
            {
				comp = (IviString)session.DataComponents[dcName];
                string val = comp.Value;
                comp.UsedInSession = "None";
			}
			catch(COMException){}

            if(comp == null)
                comp = CreateTypeNameDataComponent(session);

            // Returns empty for a session whose TypeName component was only just created.
            return comp.Value;
		}

		[CLSCompliant(false)]
        public static void SetTypeNameDataComponentValue(IviSession session, string val)
        {
    		if(session == null)
                throw new ArgumentNullException("session");
			IviString comp = null;
    		string dcName = "TypeName";
    		try
			{
				comp = (IviString)session.DataComponents[dcName];
                string val2 = comp.Value;
                comp.UsedInSession = "None";
    		}
			catch(COMException){}

            if(comp == null)
                comp = CreateTypeNameDataComponent(session);

            // The new value replaces the current one.
            comp.Value = val;
		}
        #endregion
    }
}
