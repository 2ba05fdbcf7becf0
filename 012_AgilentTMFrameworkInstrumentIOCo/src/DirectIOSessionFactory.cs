using System;
using System.Runtime.InteropServices;

using CS = Ivi.ConfigServer.Interop;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// Creates DirectIO sessions from logical names in the configuration store.
	/// </summary>
	public sealed class DirectIOSessionFactory
	{
		/// <summary>
		/// The private constructor keeps this a static-only factory; every entry point is a static
		/// method.
		/// </summary>
		private DirectIOSessionFactory()
		{
		}

		/// <summary>
		/// Creates a DirectIO session using the session information contained in the configuration store.
		/// </summary>
		/// <param name="logicalName">A logical name string to create DirectIO from.</param>
		/// <returns>An already open DirectIO session to the hardware associated with the logical name.</returns>
		/// <example>
		/// This example demonstrates how to use a logical name to create a DirectIO session:
		/// <code>
		/// using System;
		/// using Ivi.ConfigServer.Interop;
		/// using Agilent.TMFramework.InstrumentIO;
		/// using Agilent.TMFramework.InstrumentIO.Configuration;
		///
		/// class LNExampleDirectIO
		/// {
		///     [STAThread]
		///     static void Main ()
		///     {
		///        DirectIO instr = null;
		///
		///        try {
		///           // Call the factory routine to create a DirectIO session based on the information
		///           // in the Configuration Store.
		///           instr = DirectIOSessionFactory.CreateDirectIO("MyTest");
		///           try {
		///              // Use the DirectIO
		///              instr.WriteString("DEVICE:TRIGGER");
		///              string result = instr.ReadString();
		///              } finally {
		///              // Release the session resource when you are finished.
		///              instr.Dispose();
		///              }
		///           } catch(System.Runtime.InteropServices.COMException e){
		///              Console.WriteLine(Utils.FormatCOMException(e));
		///           }
		///        catch(System.Exception e){
		///           Console.WriteLine(Utils.FormatException(e));
		///        }
		///     }
		///  }
		/// </code>
		/// </example>
		public static DirectIO CreateDirectIO(string logicalName)
		{
			// A null store path makes LoadConfigStore use the process default location, or the
			// master store when that is empty.
			return CreateDirectIO(logicalName, null);
		}

		/// <summary>
		/// Creates a DirectIO session using the session information contained in the configuration store.
		/// </summary>
		/// <param name="logicalName">A logical name string to create DirectIO from.</param>
		/// <param name="configurationStorePath"> Full path to the configuration store</param>
		/// <returns>An already open DirectIO session to the hardware associated with the logical name.</returns>
		/// <example>
		/// This example demonstrates how to use a logical name to create a DirectIO session using
		/// a custom configuration store:
		/// <code>
		/// using System;
		/// using Ivi.ConfigServer.Interop;
		/// using Agilent.TMFramework.InstrumentIO;
		/// using Agilent.TMFramework.InstrumentIO.Configuration;
		///
		/// class FPExampleDirectIO
		/// {
		///     [STAThread]
		///     static void Main ()
		///     {
		///        string configFile = "C:\\Program Files\\Agilent\\MyConfigStore.xml";
		///        DirectIO instr = null;
		///
		///        try {
		///           // Call the factory routine to create a DirectIO session based on the information
		///           // in the Configuration Store.
		///           instr = DirectIOSessionFactory.CreateDirectIO("MyTest", configFile);
		///           try {
		///              // Use the DirectIO
		///              instr.WriteString("DEVICE:TRIGGER");
		///              string result = instr.ReadString();
		///              } finally {
		///              // Release the session resource when you are finished.
		///              instr.Dispose();
		///              }
		///           } catch(System.Runtime.InteropServices.COMException e){
		///              Console.WriteLine(Utils.FormatCOMException(e));
		///           }
		///        catch(System.Exception e){
		///           Console.WriteLine(Utils.FormatException(e));
		///        }
		///     }
		///  }
		/// </code>
		/// </example>
		public static DirectIO CreateDirectIO(string logicalName, string configurationStorePath)
		{
			DirectIO retDrv = null;
			
			CS.IviConfigStore store = null;

			try
			{
				// The store is assigned before any lookup so the finally block can release it even
				// when a later step throws.
				store = Utils.LoadConfigStore(configurationStorePath);

				CS.IIviLogicalNameCollection lnColl = store.LogicalNames;
				CS.IviLogicalName ln;
				CS.IviSession session;
				string sessionName;

				// Lookup the logical name in the collection. If no entry exists then
				// a runtime exception ("Item does not exist") is thrown.
				ln = lnColl[logicalName];

				// Make sure the storePath contains a valid session.
				session = ln.Session;
				// A logical name can exist without a session, so this case is reported as an
				// invalid item rather than surfacing later as a null reference.
				if( session == null )
				{
					sessionName = ResMgr.GetString("IVI_SessionIsNull");
					string mssg = String.Format(sessionName, ln.Name);
					throw new IviInvalidItemException(mssg);
				}

				// Make sure this session is the correct type 
				Agilent.TMFramework.InternalUtils.SessionDriverType drvrType = Agilent.TMFramework.InternalUtils.ConfigStoreUtils.SessionDriverTypeOf(ln);
				// The kind check runs before any data component is read, because a session of
				// another kind need not carry the components read below.
				if(drvrType != Agilent.TMFramework.InternalUtils.SessionDriverType.DirectIO)
				{
					string typeName = ResMgr.GetString("IVI_DirectIOSwModuleDesc");
					string mssg2 = ResMgr.GetString("IVI_WrongSessionType");
					string mssg3 = String.Format(mssg2, logicalName, typeName);
					throw new IncompatibleSessionException(mssg3);
				}
				// extract the DirectIO resource descriptor.
				string directIOdriverDescriptor = session.HardwareAsset.IOResourceDescriptor;
				// get data components for the session
				CS.IviDataComponentCollection comColl = session.DataComponents;
				// extract the "lockObject" IviBoolean
				string lockName = "Locked";
				// The cast assumes the "Locked" component is stored as a boolean; a missing name
				// or a different type throws here.
				CS.IviBoolean lockedObj = (CS.IviBoolean)comColl[lockName];
				bool lockStat = lockedObj.Value;

				// get the Final open parameter
				string openTOutName = "Open Timeout";
				// The open timeout is only passed to the constructor, while the "Timeout" value
				// below is applied after the session is open.
				CS.IviInteger tempInt = (CS.IviInteger)comColl[openTOutName];
				int openTimeoutVal = tempInt.Value;

				// get the Initial timeout parameter
				string toutName = "Timeout";
				tempInt = (CS.IviInteger)comColl[toutName];
				int timeoutVal = tempInt.Value;


				// call driver's constructor to open the session.
				retDrv = new DirectIO(directIOdriverDescriptor, lockStat, openTimeoutVal);
				// Timeout is set after construction, so it governs later I/O and not the open
				// itself.
				retDrv.Timeout = timeoutVal;
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
				// Only the codes that TranslateCOMException knows are replaced; any other
				// COMException is rethrown with "throw;" so its original stack trace survives.
				System.Exception teEx = Utils.TranslateCOMException(e, logicalName);
				if(teEx != e)
					throw teEx;
				else
					throw;
			}
			finally
			{
				// Release our RCW
				if(store != null && Marshal.IsComObject(store))
					Marshal.ReleaseComObject(store);

			}

			// Reaching this line means the constructor returned, so the session handed back is
			// already open.
			return retDrv;
			
		}
	}
}
