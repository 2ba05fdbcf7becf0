/*=============================================================================

	This file has an IviComDriverFinder class which provides info
	about installed IVI-COM drivers.

=============================================================================*/

using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using Ivi.ConfigServer.Interop;
using Microsoft.Win32;

namespace Agilent.TMFramework.InternalUtils
{
	/// <summary>
	/// Lists the IVI-COM drivers of an IVI Config Store: the software modules with a ProgID.
	/// Drivers are named by their prefix; the lookups by ProgID also take that prefix.
	/// </summary>
	public sealed class IviComDriverFinder
	{
		[CLSCompliant(false)]
		public IviComDriverFinder(IviConfigStore configStore)
		{
			if(configStore == null)
				throw new ArgumentNullException("configStore");

			m_configStore = configStore;
			// Keyed by prefix, so the drivers are sorted by prefix.
			m_iviComDrivers = new SortedList();
			foreach(IviSoftwareModule swModule in m_configStore.SoftwareModules)
			{
				if(IsSoftwareModuleIviCom(swModule))
					m_iviComDrivers[swModule.Prefix] = new IviComDriverInfo(swModule.Prefix, swModule.ProgID,
						swModule.ModulePath, swModule.SupportedInstrumentModels);
			}
		}

		#region Public methods and properties

		public string[] DriverPrefixes
		{
			get
			{
				string[] prefixes = new string[m_iviComDrivers.Count];
				m_iviComDrivers.Keys.CopyTo(prefixes, 0);
				return prefixes;
			}
		}

		/// <summary>
		/// The first driver in prefix order whose model list holds a model the instrument name ends
		/// with; otherwise the prefix that best matches the name.
		/// </summary>
		public string IviComDriverPrefixForInstrument(string instrumentName)
		{
			string instNameLower = instrumentName.ToLower();
			foreach(IviComDriverInfo info in m_iviComDrivers.Values)
			{
				foreach(string m in info.SupportedModels.Split(new char[]{','}))
				{
					string model = m.Trim().ToLower();
					if(model.Length > 0 && instNameLower.EndsWith(model))
						return info.Prefix;
				}
			}
			return DriverFinderUtils.PrefixForModelInfo(DriverPrefixes, instrumentName, false);
		}

		[CLSCompliant(false)]
		public IviSoftwareModule GetIviSoftwareModule(string prefix)
		{
			foreach(IviSoftwareModule swModule in m_configStore.SoftwareModules)
			{
				if(swModule.Prefix == prefix && IsSoftwareModuleIviCom(swModule))
					return swModule;
			}
			return null;
		}

		/// <summary>
		/// The module path of the driver, or "" when the store has no such driver.
		/// </summary>
		public string GetDriverPath(string progId)
		{
			IviComDriverInfo info = FindDriver(progId);
			return info == null ? String.Empty : info.Path;
		}

		/// <summary>
		/// Reads the driver's COM registration: its class id, the type library's primary interop
		/// assembly, and in that assembly the class with that id and its first interface.
		/// </summary>
		public IviComDriverInteropAssemblyInfo GetInteropAssemblyInfo(string progId)
		{
			IviComDriverInfo info = FindDriver(progId);
			if(info == null)
				throw new ArgumentException(String.Format(ResMgr.GetString("IviCom_DriverNotFound"), progId), "progId");

			string clsid = ReadClassesRoot(info.ProgId + @"\CLSID", null);
			string libid = ReadClassesRoot(@"CLSID\" + clsid + @"\TypeLib", null);
			string libKey = @"TypeLib\" + libid;
			RegistryKey lib = Registry.ClassesRoot.OpenSubKey(libKey);
			string[] versions = lib == null ? new string[0] : lib.GetSubKeyNames();
			if(lib != null) lib.Close();
			if(versions.Length == 0)
				throw new InvalidOperationException(String.Format(ResMgr.GetString("IviCom_NotRegistered"), info.ProgId, libKey));
			Array.Sort(versions);
			libKey += @"\" + versions[versions.Length - 1];

			IviComDriverInteropAssemblyInfo interopInfo = new IviComDriverInteropAssemblyInfo();
			interopInfo.AssemblyName = ReadClassesRoot(libKey, "PrimaryInteropAssemblyName");
			RegistryKey key = Registry.ClassesRoot.OpenSubKey(libKey);
			interopInfo.CodeBase = (string)key.GetValue("PrimaryInteropAssemblyCodeBase");
			key.Close();

			Assembly pia = interopInfo.CodeBase.Length > 0 ? Assembly.LoadFrom(new Uri(interopInfo.CodeBase).LocalPath)
				: Assembly.Load(interopInfo.AssemblyName);
			Guid classId = new Guid(clsid);
			foreach(Type t in pia.GetTypes())
			{
				if(t.IsClass && t.GUID == classId)
				{
					interopInfo.CoclassName = t.FullName;
					Type[] interfaces = t.GetInterfaces();
					if(interfaces.Length > 0)
						interopInfo.TypeName = interfaces[0].FullName;
					break;
				}
			}
			return interopInfo;
		}

		[CLSCompliant(false)]
		public static bool IsSoftwareModuleIviCom(IviSoftwareModule swModule)
		{
			return swModule.Prefix != String.Empty && swModule.ProgID != String.Empty;
		}

		#endregion

		#region Private methods/fields

		private IviComDriverInfo FindDriver(string progId)
		{
			foreach(IviComDriverInfo info in m_iviComDrivers.Values)
			{
				if(info.ProgId == progId || info.Prefix == progId)
					return info;
			}
			return null;
		}

		// Reads a value (null: the default one) under HKEY_CLASSES_ROOT; throws when it is missing.
		private static string ReadClassesRoot(string keyName, string valueName)
		{
			RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName);
			string val = key == null ? null : key.GetValue(valueName) as string;
			if(key != null) key.Close();
			if(val == null)
				throw new InvalidOperationException(String.Format(ResMgr.GetString("IviCom_NotRegistered"), keyName, valueName));
			return val;
		}

		private IviConfigStore m_configStore;
		private SortedList m_iviComDrivers;
		#endregion
	}
}
