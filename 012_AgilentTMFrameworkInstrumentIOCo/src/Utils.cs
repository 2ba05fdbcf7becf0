using System;
using System.Runtime.InteropServices;

using CS = Ivi.ConfigServer.Interop;


namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// Configuration store helpers.
	/// </summary>
	internal sealed class Utils
	{
		/// <summary>
		/// The private constructor keeps this a static-only helper.
		/// </summary>
		private Utils()
		{
		}

		// Function that reads the config store from then file and, if need be, copies the ProcessedDefaultLocation
		internal static CS.IviConfigStore LoadConfigStore(string storePath)
		{
			CS.IviConfigStore store = null;

			// Create a Configstore object and connect to the XML file.
			// If storePath is null or an empty string then make the call 
			// to Deserialize using the default store path.

			try
			{
				store = new CS.IviConfigStoreClass();

				if( (storePath == null) || (storePath.Length == 0) )
				{
					// Use the Process Location of the store if it is set, otherwise use the Master Store

					string procStore = store.ProcessDefaultLocation;
				
					// A process default location set earlier takes precedence over the master
					// store for calls without an explicit path.
					if( procStore != string.Empty )
						storePath = procStore;
					else
						storePath = store.MasterLocation;
				}
				else
				{
					// copy the path to the defaultLocation if it hasn't already been set
					string procStore = store.ProcessDefaultLocation;

					// The first explicit path becomes the process default, but only when none is
					// set yet; later calls with another path do not overwrite it.
					if( procStore == string.Empty )
						store.ProcessDefaultLocation = storePath;
				}

				// Open the physical store
				store.Deserialize(storePath);

			}
			catch( COMException comEx )
			{
				// No logical name is known at load time, so an empty string is passed for the
				// message.
				System.Exception teEx = Utils.TranslateCOMException(comEx, string.Empty);
				if(teEx != comEx)
					throw teEx;
				else
					throw;
			}

			// The caller owns the returned RCW and must release it, as every factory does in its
			// finally block.
			return store;
		}


		// Method to translate IVI configstore exceptions to more user-friendly C#
		// exceptions
		internal static System.Exception TranslateCOMException(System.Runtime.InteropServices.COMException ex, string logicalName)
		{
			// ErrorCode is a signed int, so the codes below are cast with unchecked.
			switch( ex.ErrorCode )
			{
				// Only this code gets a message that names the logical name; it becomes
				// IviItemDoesNotExistException.
				case unchecked((int)0x80041207): // Names do not exist messages

					string errorFormat = ResMgr.GetString("IVI_LogicalNameNotFound");
					string errorMssg = string.Format(errorFormat, logicalName);
					return new IviItemDoesNotExistException(errorMssg, ex);
				
				// These codes keep the store's own message but are wrapped as
				// IviConfigStoreException, with the original as InnerException.
				case unchecked((int)0x80041200): // The remaining error mssgs in the range 0x8004:1200 through 0x8004:1209. Catch all of
				case unchecked((int)0x80041201): // the operatonal-type errors. We do not expect any to occur during a normal open.
				case unchecked((int)0x80041202):
				case unchecked((int)0x80041203):
				case unchecked((int)0x80041204):
				case unchecked((int)0x80041205):
				case unchecked((int)0x80041206):
				case unchecked((int)0x80041208):
				case unchecked((int)0x80041209):
					return new IviConfigStoreException(ex.Message, ex);

				// Callers compare the result by reference to this argument to decide between
				// rethrowing it and throwing the translation.
				default:
					// No translation found. Return exception as-is,
					return ex;
			}
		}

	}
	// End Utilities
	

}
