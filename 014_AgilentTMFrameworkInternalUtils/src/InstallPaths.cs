/*=============================================================================

	This file has functions for getting the path of the directory where 
	Agilent Test and Measure components are installed.

 =============================================================================*/

using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Agilent.TMFramework.InternalUtils
{
	/// <summary>
	/// Resolves install directories by reading an InstallDir value from a versioned key under
	/// HKEY_LOCAL_MACHINE. When no install is registered, it falls back to a development build tree
	/// named by the SWOOSH_ROOT environment variable.
	/// </summary>
	public sealed class InstallPaths
	{
		/// <summary>
		/// The private constructor blocks instances; every member is static.
		/// </summary>
		private InstallPaths(){}

		private static string GetTMFrameworkInstallDir()
		{
			string tmFrameworkBinDir = String.Empty;

			// get registry path using the version of this assembly
			string regPath = @"Software\Agilent\TMFramework";
			// The subkey name comes from this assembly's own version, so a build reads only the
			// install registered for its matching version.
			Version ver = typeof(InstallPaths).Module.Assembly.GetName().Version;
			if(ver != null)
			{
                string versionDir = string.Format("\\v{0}.{1}.{2}", ver.Major.ToString(), ver.Minor.ToString(), ver.Build.ToString());
				regPath += versionDir;
				
				RegistryKey regKey = Registry.LocalMachine.OpenSubKey(regPath);
				if(regKey != null)
				{
					// A missing key or missing InstallDir value leaves the result empty, and the
					// public getters treat empty as "not installed".
					tmFrameworkBinDir = (string)regKey.GetValue("InstallDir", String.Empty);
					regKey.Close();
				}
			}
			else
				Trace.WriteLine("Could not get version from InternalUtils assembly - GetTMFrameworkInstallDir returning blank string");

			return tmFrameworkBinDir;
		}

		private static string GetTMToolkitInstallDir()
		{
			string tmToolkitInstallDir = String.Empty;

			// get registry path using the version of this assembly
			string regPath = @"Software\Agilent\TMToolkit";
			Version ver = typeof(InstallPaths).Module.Assembly.GetName().Version;
			if(ver != null)
			{
				regPath += "\\" + ver.Major.ToString() + "." + ver.Minor.ToString();
				
				RegistryKey regKey = Registry.LocalMachine.OpenSubKey(regPath);
				if(regKey != null)
				{
					tmToolkitInstallDir = (string)regKey.GetValue("InstallDir", String.Empty);
					regKey.Close();
				}
			}
			else
				Trace.WriteLine("Could not get version from InternalUtils assembly - GetTMToolkitInstallDir returning blank string");

			return tmToolkitInstallDir;
		}

		private static string GetTMToolkitRedistInstallDir()
		{
			string tmToolkitRedistInstallDir = String.Empty;

			// get registry path using the version of this assembly
			string regPath = @"Software\Agilent\TMToolkitRedist";
			Version ver = typeof(InstallPaths).Module.Assembly.GetName().Version;
			if(ver != null)
			{
				// Uses the same major.minor layout as the toolkit key, for example "\2.1".
				regPath += "\\" + ver.Major.ToString() + "." + ver.Minor.ToString();
				
				RegistryKey regKey = Registry.LocalMachine.OpenSubKey(regPath);
				if(regKey != null)
				{
					tmToolkitRedistInstallDir = (string)regKey.GetValue("InstallDir", String.Empty);
					regKey.Close();
				}
			}
			else
				Trace.WriteLine("Could not get version from InternalUtils assembly - GetTMToolkitRedistInstallDir returning blank string");

			return tmToolkitRedistInstallDir;
		}

        private static string GetTMFrameworkDevInstallDir()
        {
            string swooshDevInstallDir = String.Empty;
            // An unset or empty variable gives an empty string, so this fallback can itself return
            // empty.
            string tmFwDevDir = Environment.GetEnvironmentVariable("SWOOSH_ROOT");

            if(tmFwDevDir != null && tmFwDevDir.Length > 0)
                swooshDevInstallDir = tmFwDevDir + "\\swoosh\\Src\\BuiltComponents\\Debug\\";

            return swooshDevInstallDir;
        }

		public static string GetTMFrameworkAssembliesDir()
		{
			string tmFrameworkAssembliesDir = GetTMFrameworkInstallDir();

			// The development fallback returns that single Debug folder with no "Assemblies"
			// subfolder, while an installed path gets the subfolder appended.
			if(tmFrameworkAssembliesDir.Length == 0)
				tmFrameworkAssembliesDir = GetTMFrameworkDevInstallDir();
			else
				tmFrameworkAssembliesDir = Path.Combine(tmFrameworkAssembliesDir, "Assemblies");

			return tmFrameworkAssembliesDir;
		}

		public static string GetTMFrameworkDriverWrappersDir()
		{
			string tmDriverWrappersDir = GetTMFrameworkInstallDir();

			// As with the assemblies directory, the development fallback has no "Driver Wrappers"
			// subfolder.
			if(tmDriverWrappersDir.Length == 0)
				tmDriverWrappersDir = GetTMFrameworkDevInstallDir();
			else
				tmDriverWrappersDir = Path.Combine(tmDriverWrappersDir, "Driver Wrappers");

			return tmDriverWrappersDir;
		}

		public static string GetTMFrameworkPiaDir()
		{
			string tmPiaDir = GetTMFrameworkInstallDir();

			if(tmPiaDir.Length == 0)
				tmPiaDir = GetTMFrameworkDevInstallDir();
			else
				tmPiaDir = Path.Combine(tmPiaDir, "Primary Interop Assemblies");

			return tmPiaDir;
		}

		public static string GetTMToolkitBinDir()
		{
			string tmToolkitBinDir = GetTMToolkitInstallDir();

			// The toolkit also falls back to the framework's development directory rather than a
			// toolkit-specific one.
			if(tmToolkitBinDir.Length == 0)
				tmToolkitBinDir = GetTMFrameworkDevInstallDir();
			else
				tmToolkitBinDir = Path.Combine(tmToolkitBinDir, "Bin");

			return tmToolkitBinDir;
		}

		public static string GetTMToolkitRedistBinDir()
		{
			string tmToolkitRedistBinDir = GetTMToolkitRedistInstallDir();

			// With no redist install registered, this uses the full toolkit's Bin directory, which
			// may in turn fall back to the development directory. Any of these steps can end in an
			// empty string.
			if(tmToolkitRedistBinDir.Length == 0)
				tmToolkitRedistBinDir = GetTMToolkitBinDir();
			else
				tmToolkitRedistBinDir = Path.Combine(tmToolkitRedistBinDir, "Bin");

			return tmToolkitRedistBinDir;
		}
	}
}
