/*=============================================================================

	This file has a VxipnpDriverFinder class which provides info
	about installed VXIplug&play drivers.

=============================================================================*/

using System;
using System.Collections;
using System.IO;
using Microsoft.Win32;

namespace Agilent.TMFramework.InternalUtils
{
	/// <summary>
	/// Finds the VXIplug&amp;play drivers installed under the VXIplug&amp;play framework folder
	/// (registry HKLM\SOFTWARE\VXIPNP_Alliance\VXIPNP\CurrentVersion, value VXIPNPPATH, plus
	/// "WinNT"). A driver is a folder &lt;prefix&gt; holding &lt;prefix&gt;.fp, with its DLL and
	/// header found as the wrapper generator looks for them.
	/// </summary>
	public sealed class VxipnpDriverFinder
	{
		public VxipnpDriverFinder() : this(true)
		{
		}

		/// <param name="getDriverDirectories">Scan the driver folders now; otherwise call
		/// GetVxipnpDriverDirectories before reading VxipnpDriverNames.</param>
		public VxipnpDriverFinder(bool getDriverDirectories)
		{
			if(getDriverDirectories)
				GetVxipnpDriverDirectories();
		}

		#region Public methods and properties

		public static string VxipnpDriverBaseDir
		{
			get
			{
				// Cached after the first non-empty registry read.
				if(s_vxipnpDriverBaseDir.Length == 0)
					s_vxipnpDriverBaseDir = RegSearchForVxipnpPath();
				return s_vxipnpDriverBaseDir;
			}
		}

		public static string VxipnpDriverBinDir
		{
			get
			{
				string dir = String.Empty;
				if(VxipnpDriverBaseDir.Length > 0)
					dir = Path.Combine(VxipnpDriverBaseDir, "Bin");
				return dir;
			}
		}

		public string VxipnpDriverPath(string prefix)
		{
			string dir = String.Empty;
			if(VxipnpDriverBaseDir.Length > 0)
				dir = Path.Combine(VxipnpDriverBaseDir, prefix);
			return dir;
		}

		/// <summary>
		/// Rescans the framework folder for installed drivers.
		/// </summary>
		public void GetVxipnpDriverDirectories()
		{
			m_driverNames = new ArrayList();
			string baseDir = VxipnpDriverBaseDir;
			if(baseDir.Length == 0 || !Directory.Exists(baseDir))
				return;

			string includeDir = Path.Combine(baseDir, "Include");
			foreach(string dir in Directory.GetDirectories(baseDir))
			{
				string name = Path.GetFileName(dir);
				if(File.Exists(Path.Combine(dir, name + ".fp"))
					&& DriverFinderUtils.VppIviCDllExists(baseDir, VxipnpDriverBinDir, name)
					&& DriverFinderUtils.VppIviCHExists(baseDir, includeDir, name))
					m_driverNames.Add(name);
			}
			m_driverNames.Sort(StringComparer.OrdinalIgnoreCase);
		}

		public string[] VxipnpDriverNames
		{
			get { return (string[])m_driverNames.ToArray(typeof(string)); }
		}

		/// <summary>
		/// VXIplug&amp;play drivers list no models, so the driver is picked by its prefix alone.
		/// </summary>
		public string VxipnpDriverForInstrument(string instrumentName)
		{
			return DriverFinderUtils.PrefixForModelInfo(VxipnpDriverNames, instrumentName, false);
		}

		#endregion

		#region Private methods/fields

		private static string RegSearchForVxipnpPath()
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(s_vxipnpRegPath);
			if(key == null)
				return String.Empty;
			string path = (string)key.GetValue(s_vxipnpPathRegKeyName);
			key.Close();
			if(path == null || path.Length == 0)
				return String.Empty;
			return Path.Combine(path, "WinNT");
		}

		private ArrayList m_driverNames = new ArrayList();

		private static string s_vxipnpDriverBaseDir = String.Empty;
		private static string s_vxipnpRegPath = @"SOFTWARE\VXIPNP_Alliance\VXIPNP\CurrentVersion";
		private static string s_vxipnpPathRegKeyName = "VXIPNPPATH";
		#endregion
	}
}
