using System;
using System.Resources;
using System.Globalization;
using System.Reflection;

// Resource manager class. Similar to the *.strings resource type in Cocoa. This class
// defines a static function that user code can call to obtain the value of given string
// literal key. 
namespace Agilent.TMFramework.InstrumentIO.Configuration
{

	/// <summary>
	/// Resource lookups go through one lazily created ResourceManager shared by every caller in the
	/// process.
	/// </summary>
	internal sealed class ResMgr
	{
		// the resource manager object to do all the work
		private static ResourceManager s_rm;

		// In order to make this class ollback/interlocked critical, we make the constructor private.
		// Internal user code cannot create an instance of ResMgr - only access the static property
		// and member functions. This is useful because we must guarantee that all updates to the
		// static resource manager be MTA.
		private ResMgr()
		{
		}

		/// <summary>
		/// Reading the property triggers creation, so callers never see a null manager.
		/// </summary>
		internal static ResourceManager ResourceManager
		{
			get
			{
				if( s_rm == null)
					InitResourceManager(); 

				return s_rm;
			}
		}

		/// <summary>
		/// The field is checked again inside the lock so racing threads create only one manager.
		/// </summary>
		private static ResourceManager InitResourceManager()
		{

			if(s_rm == null)
			{
				Type thisClass = typeof(ResMgr);

				// The lock is taken on the Type object, so any other code that locks
				// typeof(ResMgr) shares this lock.
				lock(thisClass)
				{
					if(s_rm == null)
					{
						// get the name of the resource file for this module
						string rName = thisClass.Namespace + ".Res";
						// The base name is the namespace plus ".Res", so the embedded resource
						// must keep that name or every lookup returns nothing.
						s_rm = new ResourceManager(rName, thisClass.Module.Assembly);

					}
				}
			}
			return s_rm;
		}

		///////////////////////////////////////////////////////////////////////////
		// static member functions
		//
		//////////////////////////////////////////////////////////////////////////

		// Wrapper function for accessing a string resource value.
		// 
		// This method simply wraps the GetString method of the static resource manager.
		// If the resource manager has not been initialized by the call then it is initialized
		// before forwarding the request along. The root name is already known from the enclosing copilation unit. 
		// The culture is obtained for the current running thread.
		//
		internal static string GetString(string name)
		{	
			// GetString returns null for a missing key, and String.Format in the factories then
			// throws ArgumentNullException.
			if(s_rm == null)
				InitResourceManager();

			return s_rm.GetString(name);
		}

		// Version of above that uses an explicit culture
		internal static string GetString(string name,CultureInfo culture)
		{
			// With an explicit culture, lookup falls back through parent cultures to the neutral
			// resources.
			if(s_rm == null)
				InitResourceManager();

			return s_rm.GetString(name,culture);
		}

		internal static object GetObject(string name)
		{
			if(s_rm == null)
				InitResourceManager();

			return s_rm.GetObject(name);
		}

		internal static object GetObject(string name, CultureInfo culture)
		{
			if(s_rm == null)
				InitResourceManager();

			return s_rm.GetObject(name, culture);
		}


	} //End ResMgr
}
