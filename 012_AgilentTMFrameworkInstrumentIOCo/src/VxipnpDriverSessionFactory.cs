using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;

using CS = Ivi.ConfigServer.Interop;
using Agilent.TMFramework.InstrumentDriverInterop;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// Creates Vxipnp instrument drivers from logical names in the configuration store.
	/// </summary>
	public sealed class VxipnpDriverSessionFactory
	{
		/// <summary>
		/// The private constructor keeps this a static-only factory.
		/// </summary>
		private VxipnpDriverSessionFactory()
		{

		}

		/// <summary>
		/// Creates a Vxipnp instrument driver instance using the session information contained in the configuration store.
		/// </summary>
		/// <param name="logicalName">The IVI logical name used to look up the session information.</param>
		/// <returns>An instance of a VxipnpDriver.</returns>
		public static VxipnpDriver CreateDriver(string logicalName)
		{
			return CreateDriver(logicalName, null);
		}
		/// <summary>
		/// Creates a Vxipnp instrument driver instance using the session information contained in a configuration store file.
		/// </summary>
		/// <param name="logicalName">The IVI logical name used to look up the session information.</param>
		/// <param name="configurationStorePath">The path of the IVI Configuration store file.</param>
		/// <returns>An instance of a VxipnpDriver.</returns>
		public static VxipnpDriver CreateDriver(string logicalName, string configurationStorePath)
		{
			VxipnpDriver retDrv = null;
			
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
				// A logical name can exist without a session; this reports it by name instead of
				// failing on a null reference.
				if( session == null )
				{
					sessionName = ResMgr.GetString("IVI_SessionIsNull");
					string mssg = String.Format(sessionName, ln.Name);
					throw new IviInvalidItemException(mssg);
				}

				// Make sure this session is the correct type 
				Agilent.TMFramework.InternalUtils.SessionDriverType drvrType = Agilent.TMFramework.InternalUtils.ConfigStoreUtils.SessionDriverTypeOf(ln);
				if(drvrType != Agilent.TMFramework.InternalUtils.SessionDriverType.Vxipnp)
				{
					string typeName = ResMgr.GetString("IVI_VxipnpSwModuleDesc");
					string mssg2 = ResMgr.GetString("IVI_WrongSessionType");
					string mssg3 = String.Format(mssg2, logicalName, typeName);
					throw new IncompatibleSessionException(mssg3);
				}

				// extract the driver type
				string driverPrefix =  Agilent.TMFramework.InternalUtils.VxipnpSessionDriverTypeManager.GetPrefixDataComponentValue(session);
				// An empty prefix means the session names no Vxipnp wrapper, so it is treated as
				// the wrong session kind and reuses that message.
				if(driverPrefix == string.Empty)
				{
					string typeName = ResMgr.GetString("IVI_VxipnpSwModuleDesc");
					string mssg2 = ResMgr.GetString("IVI_WrongSessionType");
					string mssg3 = String.Format(mssg2, logicalName, typeName);
					throw new IncompatibleSessionException(mssg3);
				}
				// extract the driver class name
				string class_name = Agilent.TMFramework.InternalUtils.VxipnpSessionDriverTypeManager.GetTypeNameDataComponentValue(session);

				//construct a VxipnpDriver instance from the assembly
				string assemblyfileName = Agilent.TMFramework.InternalUtils.VxipnpWrapperUtils.WrapperFileName(driverPrefix);
				// Assembly.Load takes a display name rather than a path, so the wrapper file name
				// loses its extension and is resolved through normal assembly probing.
				string assemblyName = Path.GetFileNameWithoutExtension(assemblyfileName);
				Assembly driverAssem;
				driverAssem = Assembly.Load(assemblyName);

				// extract the "IO Resource Descriptor" value
				string directIOdriverDescriptor = session.HardwareAsset.IOResourceDescriptor;

				// get data components for the session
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

				// The order must match the wrapper constructor's parameters: resource descriptor,
				// id query, reset.
				object[] ctorParams = new object[3] { directIOdriverDescriptor, idQueryVal, resetVal };

				// call driver's constructor to open the session.
				retDrv = (VxipnpDriver)driverAssem.CreateInstance(class_name, true, BindingFlags.Default, null, ctorParams, null, new object[0]);


			}
			catch(TargetInvocationException e)
			{
				// Reflection wraps constructor failures in TargetInvocationException; the inner
				// exception is rethrown so callers see the driver's own error, at the cost of its
				// original stack trace.
				if( e.InnerException != null )
					throw e.InnerException;
				else
					throw;
			}
			catch(System.Runtime.InteropServices.COMException e)
			{
					// Store lookup errors become framework exceptions; untranslated codes are
					// rethrown unchanged.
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
