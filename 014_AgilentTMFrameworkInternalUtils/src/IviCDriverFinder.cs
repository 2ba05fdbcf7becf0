/*=============================================================================

	This file has an IviCDriverFinder class which provides info
    about installed IviC drivers.

=============================================================================*/

using System;
using System.Collections;
using System.IO;
using Ivi.ConfigServer.Interop;
using Microsoft.Win32;

namespace Agilent.TMFramework.InternalUtils
{
	/// <summary>
	/// This class can be used to get info about installed IviC drivers using the IVI Config Store.
	/// </summary>
	public sealed class IviCDriverFinder
	{
		/// <summary>
		/// Loads the config store from its master location before scanning, so registered software
		/// modules are visible to the scan.
		/// </summary>
		public IviCDriverFinder()
		{
			IviConfigStore configStore = new IviConfigStoreClass();
			configStore.Deserialize(configStore.MasterLocation);
			Setup(configStore);
		}

		[CLSCompliant(false)]
		public IviCDriverFinder(IviConfigStore configStore)
		{
			// The check runs before Setup, so a null store never reaches ScanConfigStore.
			if(configStore == null)
				throw new ArgumentNullException("configStore");

			Setup(configStore);
		}

		/// <summary>
		/// Both constructors share this method, and the scan runs only here. Modules registered
		/// later are not seen until a new finder is created.
		/// </summary>
		private void Setup(IviConfigStore configStore)
		{
            m_configStore = configStore;
            // The list is keyed by software module name, so drivers stay ordered by that name and
            // a duplicate name makes Add throw.
            m_iviCDrivers = new SortedList();
			ScanConfigStore();
		}

		#region Public methods and properties

        [CLSCompliant(false)]
        public IviConfigStore ConfigStore
        {
            get {return m_configStore;}
        }

		/// <summary>
		/// Prefixes come out in the sorted order of module names, not in the order of the prefixes
		/// themselves.
		/// </summary>
		public string[] DriverPrefixes
		{
			get
			{
                string[] prefixes = new string[m_iviCDrivers.Count];
                IList driverList = m_iviCDrivers.GetValueList();
                for(int i=0; i<driverList.Count; i++)
                {
                    IviCDriverInfo iviInfo = (IviCDriverInfo)driverList[i];
					prefixes[i] = iviInfo.Prefix;
                }
				return prefixes;
			}
		}

		public static string IviCDriverBaseDir
		{
			get
			{
				// The path is cached after the first non-empty lookup. An empty result is not
				// kept, so the registry is read again on each call until a value appears.
				if(s_ivicDriverBaseDir.Length == 0)
					s_ivicDriverBaseDir = RegSearchForIviCPath();

				return s_ivicDriverBaseDir;
			}
		}

		public static string IviCDriverBinDir
		{
			get
			{
				string dir = String.Empty;
				// Each subdirectory property returns empty, not a relative path like "Bin", when
				// the IVI root is unknown.
				if(IviCDriverBaseDir.Length > 0)
					dir = Path.Combine(IviCDriverBaseDir, "Bin");
				return dir;
			}
		}

		public static string IviCDriverDriversDir
		{
			get
			{
				string dir = String.Empty;
				if(IviCDriverBaseDir.Length > 0)
					dir = Path.Combine(IviCDriverBaseDir, "Drivers");
				return dir;
			}
		}

		public static string IviCDriverIncludeDir
		{
			get
			{
				string dir = String.Empty;
				if(IviCDriverBaseDir.Length > 0)
					dir = Path.Combine(IviCDriverBaseDir, "Include");
				return dir;
			}
		}

		public string IviCDriverPrefixForInstrument(string instrumentName)
		{
            string prefix = String.Empty;
            // instrumentName must not be null. Matching is case-insensitive and by suffix, so "My
            // ABC100" matches a driver whose supported models are "ABC100, ABC200".
            string instNameLower = instrumentName.ToLower();
			bool prefixFound = false;

            // Drivers are tried in module-name order, and the first one with a matching model
            // wins.
            foreach(IviCDriverInfo info in m_iviCDrivers.Values)
            {
                string[] modelArray = info.SupportedModels.Split(new char[]{','});
                foreach(string m in modelArray)
                {
                    string model = m.Trim().ToLower();
                    // The length check skips blank entries left by extra or trailing commas.
                    if(model.Length > 0 && instNameLower.EndsWith(model))
                    {
                        prefixFound = true;
                        break;
                    }
                }
                if(prefixFound)
                {
                    prefix = info.Prefix;
                    break;
                }
            }

            if(!prefixFound)
                prefix = DriverFinderUtils.PrefixForModelInfo(DriverPrefixes, instrumentName, false);

            return prefix;
		}

        [CLSCompliant(false)]
        public IviSoftwareModule GetIviSoftwareModule(string prefix)
        {
            foreach(IviSoftwareModule swModule in m_configStore.SoftwareModules)
            {
                // Returns the first module with this prefix that also passes the IVI-C checks, or
                // null if none does.
                if(swModule.Prefix == prefix && IsSoftwareModuleIviC(swModule))
                    return swModule;
            }

            return null;
        }

        [CLSCompliant(false)]
        public static bool IsSoftwareModuleIviC(IviSoftwareModule swModule)
        {
            // A module counts as IVI-C only when four things hold: Drivers\<prefix>\<prefix>.fp
            // exists, the DLL check passes, the header check passes, and the module has no path to
            // an existing file.
            if(swModule.Prefix != String.Empty)
            {
                string driversDir = IviCDriverDriversDir;
                string driverDir = Path.Combine(driversDir, swModule.Prefix);
                string fpPath = Path.Combine(driverDir, swModule.Prefix + ".fp");

                bool dllExists = DriverFinderUtils.VppIviCDllExists(IviCDriverDriversDir, IviCDriverBinDir, swModule.Prefix);
                bool hExists = DriverFinderUtils.VppIviCHExists(IviCDriverDriversDir, IviCDriverIncludeDir, swModule.Prefix);

                bool fpExists = File.Exists(fpPath);

                if(fpExists && dllExists && hExists)
                {
                    string modPath = swModule.ModulePath;
                    // A module whose ModulePath names an existing file is excluded, while an empty
                    // path or a path to a missing file still qualifies.
                    if(modPath == String.Empty || !File.Exists(modPath))
                        return true;
                }   
            }
            return false;
        }

		#endregion

		#region Private methods/fields

        private void ScanConfigStore()
        {
            // Find IviC driver infos
            foreach(IviSoftwareModule swModule in m_configStore.SoftwareModules)
            {
                if(IsSoftwareModuleIviC(swModule))
                {
                    IviCDriverInfo info = new IviCDriverInfo(swModule.Prefix,
                                                            swModule.SupportedInstrumentModels,
                                                            swModule.ModulePath);
                    // The module name is the key, so two IVI-C modules with the same name make Add
                    // throw and the constructor fail.
                    m_iviCDrivers.Add(swModule.Name, info);
                }
            }
        }

        private IviConfigStore m_configStore;

        private SortedList m_iviCDrivers;
        #endregion


        #region Reg utils

		private static string RegSearchForIviCPath()
		{
			RegistryKey ivicRegKey = Registry.LocalMachine.OpenSubKey(s_ivicRegPath);
			if(ivicRegKey != null)
			{
				// Reads the IVIStandardRootDir value under HKLM\SOFTWARE\IVI. A missing key or
				// value gives an empty string, never null.
				string ivicPath = (string)ivicRegKey.GetValue(s_ivicPathRegKeyName);
				if(ivicPath == null)
					return String.Empty;
				else
					return ivicPath;
			}

			return String.Empty;
		}

        private static string s_ivicDriverBaseDir = String.Empty;

		private static string s_ivicRegPath = @"SOFTWARE\IVI";
		private static string s_ivicPathRegKeyName = "IVIStandardRootDir";
        #endregion

    }

    internal sealed class IviCDriverInfo
    {
        public IviCDriverInfo(string prefix, string supportedModels, string modulePath)
        {
            m_prefix = prefix;
            m_supportedModels = supportedModels;
            m_modulePath = modulePath;
        }
        public string Prefix {get{return m_prefix;}}
        public string SupportedModels {get{return m_supportedModels;}}

        private string m_prefix;
        private string m_supportedModels;
        private string m_modulePath;
    }
}
