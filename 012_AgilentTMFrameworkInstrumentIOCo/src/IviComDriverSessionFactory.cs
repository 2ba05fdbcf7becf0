using System;
using System.Runtime.InteropServices;

using CS = Ivi.ConfigServer.Interop;
using Ivi.Driver.Interop;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// Creates IviCom instrument drivers from logical names in the configuration store.
	/// </summary>
	public sealed class IviComDriverSessionFactory
	{
		/// <summary>
		/// The private constructor keeps this a static-only factory.
		/// </summary>
		private IviComDriverSessionFactory()
		{

		}

		/// <summary>
		/// Creates a IviCom instrument driver instance using the session information contained in the configuration store.
		/// </summary>
		/// <param name="logicalName">The IVI logical name used to look up the session information.</param>
		/// <returns>A IviCom driver instance.</returns>
		public static object CreateDriver(string logicalName)
		{
			return CreateDriver(logicalName, null);
		}

		/// <summary>
		/// Creates a IviCom instrument driver instance using the session information contained in a configuration store file.
		/// </summary>
		/// <param name="logicalName">The IVI logical name used to look up the session information.</param>
		/// <param name="configurationStorePath">The path of the IVI Configuration store file.</param>
		/// <returns>A IviCom driver instance.</returns>
		public static object CreateDriver(string logicalName, string configurationStorePath)
		{
			Ivi.Driver.Interop.IIviDriver retDrv = null;
			
			CS.IviConfigStore store = null;

			try
			{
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
				if( session == null )
				{
					sessionName = ResMgr.GetString("IVI_SessionIsNull");
					string mssg = String.Format(sessionName, ln.Name);
					throw new IviInvalidItemException(mssg);
				}

				// Make sure this session is the correct type 
				Agilent.TMFramework.InternalUtils.SessionDriverType drvrType = Agilent.TMFramework.InternalUtils.ConfigStoreUtils.SessionDriverTypeOf(ln);
				if(drvrType != Agilent.TMFramework.InternalUtils.SessionDriverType.IviCom)
				{
					string typeName = ResMgr.GetString("IVI_IviComSwModuleDesc");
					string mssg2 = ResMgr.GetString("IVI_WrongSessionType");
					string mssg3 = String.Format(mssg2, logicalName, typeName);
					throw new IncompatibleSessionException(mssg3);
				}
				// extract the ProgID from the IviSoftwareModule
				CS.IviSoftwareModule swMod = session.SoftwareModule;
				// The ProgID comes from the software module, so a missing module is reported
				// before any COM activation is tried.
				if( swMod == null )
				{
					sessionName = string.Format(ResMgr.GetString("IVI_SoftwareModuleIsNull"), ln.Name);
					throw new IviInvalidItemException(sessionName);
				}
				// instantiate the driver
				Type driverType = System.Type.GetTypeFromProgID(swMod.ProgID);
				// The created COM object must implement IIviDriver, or the cast throws
				// InvalidCastException, which is not translated.
				retDrv = (IIviDriver)Activator.CreateInstance(driverType);
				// When the instance is null, null is returned uninitialized and no store settings
				// are read.
				if( retDrv != null )
				{
					CS.IviDataComponentCollection comColl = session.DataComponents;
					CS.IviBoolean tempObj;

					// extract the "IdQuery" IviBoolean
					string idQueryName = "Id Query";
					tempObj = (CS.IviBoolean)comColl[idQueryName];
					bool idQueryVal = tempObj.Value;

					// extract the "Reset" IviBoolean
					string resetName = "Reset";
					tempObj = (CS.IviBoolean)comColl[resetName];
					bool resetVal = tempObj.Value;
					// call driver's constructor to open the session.
					retDrv.Initialize(logicalName, idQueryVal, resetVal, String.Empty);
				}
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
				// Activation and Initialize failures arriving as COMException are translated only
				// when their code is known.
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

			// The result is typed as object so callers cast it to the driver-specific interface.
			return retDrv;
		}
	}
}
