using System;
using System.Resources;
using System.Globalization;
using Microsoft.Win32;

namespace Agilent.TMFramework.Configuration
{
	//--------------------------------------------------------------
	// This module provides an easy way to access strings in a
	// resource file when you're certain those strings are available.
	//
	// The ResourceManager is created the first time the strings are
	// needed. The ResourceManager instance is then kept in a static
	// member variable.
	//
	// Since the ResourceManager is stored in a static member variable,
	// all the resource strings should be able to share it. The only
	// thing that could cause a problem is having strings with the
	// same name in multiple assemblies.
	//--------------------------------------------------------------
	internal sealed class ResMgr
	{
		//--------------------------------------------------------------
		private static ResourceManager s_rm = null;

		// Private constructor keeps class from getting instantiated
		private ResMgr()
		{
		}

		//--------------------------------------------------------------
		internal static ResourceManager ResourceManager
		{
			// Returns the shared instance, creating it on first use; every caller in this class
			// sees the same ResourceManager.
			get
			{
				// Reading s_rm without the lock is only a fast path; InitResourceManager checks
				// again under the lock before creating.
				if (s_rm == null)
					return InitResourceManager();
				else
					return s_rm;
			}
		}

		//--------------------------------------------------------------
		// Initializes the ResourceManager. The ResourceManager
		// corresponding to the class's namespace is extracted from the
		// assembly.
		//
		// returns: ResoureManager instance corresponding to the
		// class's namespace.
		//--------------------------------------------------------------
		private static ResourceManager InitResourceManager()
		{
			// Double-checked creation: the outer test avoids taking the lock once s_rm is set, the
			// inner test under the lock keeps two racing threads from each building a
			// ResourceManager.
			if (s_rm == null)
			{
				Type t = typeof(ResMgr);
				// Locks on the Type object, so any other code that locks typeof(ResMgr) shares
				// this lock.
				lock(t)
				{
					// Another thread may have created the instance while this one waited for the
					// lock.
					if (s_rm == null)
					{
						// ASSUMPTION: class's namespace identical to resources file name
						string name = t.Namespace + ".Res";
						// assemblies may get reused, just specify assembly name
						s_rm = new ResourceManager(name, t.Module.Assembly);
					}
				}
			}
			// Always non-null here, whether this call or an earlier one created it.
			return s_rm;
		}

		//--------------------------------------------------------------
		// Gets the localized string embedded in the assembly's resource
		// file
		//
		// name: name (key) corresponding to the localized string to be
		// extracted
		//
		// returns: localized string matching the key 'name'
		//--------------------------------------------------------------
		internal static string GetString(string name)
		{
			// GetString and the other lookups below call InitResourceManager for its side effect
			// and then read s_rm directly, which it has set by the time it returns.
			if (s_rm == null)
				InitResourceManager();
			// A key missing from the resources gives null rather than an exception, so
			// string.Format callers would then fail on a null format.
			return s_rm.GetString(name);
		}

		//--------------------------------------------------------------
		// Same as GetString(string name) with an explicit culture.
		//--------------------------------------------------------------
		internal static string GetString(string name, CultureInfo culture)
		{
			if (s_rm == null)
				InitResourceManager();
			return s_rm.GetString(name, culture);
		}

		//--------------------------------------------------------------
		// Gets the object embedded in the assembly's resource
		// file
		//
		// name: name (key) corresponding to the object to be
		// extracted
		//
		// returns: object matching the key 'name'
		//--------------------------------------------------------------
		internal static object GetObject(string name)
		{
			if (s_rm == null)
				InitResourceManager();
			return s_rm.GetObject(name);
		}

		//--------------------------------------------------------------
		// Same as GetObject(string name) with an explicit culture.
		//--------------------------------------------------------------
		internal static object GetObject(string name, CultureInfo culture)
		{
			if (s_rm == null)
				InitResourceManager();
			return s_rm.GetObject(name, culture);
		}


		//--------------------------------------------------------------
		// Resource Keys.
		// These constants are the resource file keys. The symbolic name
		// is used to hopefully reduce errors in comparing the actual
		// keys.
		//--------------------------------------------------------------
		internal static string ArgumentStringCannotBeNull
		{
			// Each property below wraps one key; the property name and the key text differ for
			// several of them, so match on the string literal when editing resources.
			get { return GetString("ArgumentStringCannotBeNull"); }
		}

		//--------------------------------------------------------------
		internal static string ArgumentStringIsEmpty
		{
			get { return GetString("ArgumentStringIsEmpty"); }
		}

		//--------------------------------------------------------------
		internal static string ThresholdSwitchTooLow
		{
			get { return GetString("ThresholdSwitch_ThresholdTooLow"); }
		}

		//--------------------------------------------------------------
		internal static string ResultsSwitchLevelTooLow
		{
			get { return GetString("ResultsLevelSwitch_LevelTooLow"); }
		}

		//--------------------------------------------------------------
		internal static string ResultsSwitchLevelTooHigh
		{
			get { return GetString("ResultsLevelSwitch_LevelTooHigh"); }
		}

		//--------------------------------------------------------------
		internal static string PolicyNameNotFound
		{
			get { return GetString("PolicyNameNotFound"); }
		}

		//--------------------------------------------------------------
		internal static string OverrideDescription
		{
			get { return GetString("PolicyOverrideDescription"); }
		}

		//--------------------------------------------------------------
		// Switch Listing descriptions
		//--------------------------------------------------------------
		internal static string DefaultSwitchListing
		{
			get {return GetString("PolicySelector_DefaultSwitchListing");}
		}

		//--------------------------------------------------------------
		// Switch Listing descriptions
		//--------------------------------------------------------------
		internal static string SwitchListingMissingPolicy
		{
			// The key text is looked up exactly as written here and must match the resource file
			// character for character.
			get {return GetString("PolicySelector_witchListingMissingPolicy");}
		}
	}
}
