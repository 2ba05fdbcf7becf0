using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;

using Agilent.TMFramework.InternalUtils;
using CS = Ivi.ConfigServer.Interop;
using Agilent.TMFramework.InstrumentDriverInterop;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// Creates IviC instrument drivers from logical names in the configuration store.
	/// </summary>
	public sealed class IviCDriverSessionFactory
	{
		/// <summary>
		/// The private constructor keeps this a static-only factory.
		/// </summary>
		private IviCDriverSessionFactory()
		{

		}

		/// <summary>
		/// Creates an IviC instrument driver instance using the session information contained in the configuration store.
		/// </summary>
		/// <param name="logicalName">The IVI logical name used to look up the session information.</param>
		/// <returns>An instance of an IviCDriver.</returns>
		public static IviCDriver CreateDriver(string logicalName)
		{
			return CreateDriver(logicalName, null);
		}

		/// <summary>
		/// Creates an IviC instrument driver instance using the session information contained in a configuration store file.
		/// </summary>
		/// <param name="logicalName">The IVI logical name used to look up the session information.</param>
		/// <param name="configurationStorePath">The path of the IVI Configuration store file.</param>
		/// <returns>An instance of an IviCDriver.</returns>
		public static IviCDriver CreateDriver(string logicalName, string configurationStorePath)
		{
			IviCDriver retDrv = null;
			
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
				if(drvrType != Agilent.TMFramework.InternalUtils.SessionDriverType.IviC)
				{
					string typeName = ResMgr.GetString("IVI_IviCSwModuleDesc");
					string mssg2 = ResMgr.GetString("IVI_WrongSessionType");
					string mssg3 = String.Format(mssg2, logicalName, typeName);
					throw new IncompatibleSessionException(mssg3);
				}
				// extract the prefix from the software module
				CS.IviSoftwareModule swMod = session.SoftwareModule;
				// The wrapper assembly is chosen by the module prefix, so a session with no
				// software module cannot be opened.
				if( swMod == null )
				{
					sessionName = string.Format(ResMgr.GetString("IVI_SoftwareModuleIsNull"), ln.Name);
					throw new IviInvalidItemException(sessionName);
				}
				string drvrPrefix =  swMod.Prefix;
				// extract the driver class name
				string class_name = Agilent.TMFramework.InternalUtils.IviCSessionDriverTypeManager.GetTypeNameDataComponentValue(session);

				//construct a IviCDriver instance from the assembly
				string assemblyfileName = Agilent.TMFramework.InternalUtils.IviCWrapperUtils.WrapperFileName(drvrPrefix);
				// Assembly.Load takes a display name, not a path, so only the file name without
				// its extension is used.
				string assemblyName = Path.GetFileNameWithoutExtension(assemblyfileName);
				Assembly driverAssem;
				driverAssem = Assembly.Load(assemblyName);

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

				// Unlike the Vxipnp factory, the logical name is passed rather than a resource
				// descriptor, and the wrapper resolves the session itself.
				object[] ctorParams = new object[3] { logicalName, idQueryVal, resetVal };

				// call driver's constructor to open the session.
				retDrv = (IviCDriver)driverAssem.CreateInstance(class_name, true, BindingFlags.Default, null, ctorParams, null, new object[0]);

			}
			catch(TargetInvocationException e)
			{
				// The constructor's own exception is surfaced instead of the reflection wrapper.
				if( e.InnerException != null )
					throw e.InnerException;
				else
					throw;
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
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

			return retDrv;
		}
	}
}
