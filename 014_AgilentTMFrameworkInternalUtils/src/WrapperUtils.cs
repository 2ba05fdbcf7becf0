/*=============================================================================

	This file has the naming and location rules of the .NET wrappers generated
	for VXIplug&play and IVI-C drivers.

=============================================================================*/

using System;
using System.IO;

namespace Agilent.TMFramework.InternalUtils
{
	/// <summary>
	/// A VXIplug&amp;play wrapper is &lt;prefix&gt;Vpp.dll. The wrapper generator writes it to
	/// UserCreatedWrapperInstallDir; a wrapper shipped with the driver sits in the driver's folder.
	/// </summary>
	public sealed class VxipnpWrapperUtils
	{
		private VxipnpWrapperUtils() {}

		public static string WrapperNameSuffix
		{
			get { return "Vpp"; }
		}

		public static string UserCreatedWrapperInstallDir
		{
			get { return InstallPaths.GetTMFrameworkDriverWrappersDir(); }
		}

		public static string WrapperFileName(string prefix)
		{
			return prefix + WrapperNameSuffix + ".dll";
		}

		public static string UserCreatedWrapperFullFileName(string prefix)
		{
			return Path.Combine(UserCreatedWrapperInstallDir, WrapperFileName(prefix));
		}

		/// <summary>
		/// The user-created wrapper if it exists, else the one shipped with the driver, else "".
		/// </summary>
		public static string PathToExistingWrapper(string prefix)
		{
			string path = UserCreatedWrapperFullFileName(prefix);
			if(File.Exists(path))
				return path;
			path = Path.Combine(PreWrappedDir(prefix), WrapperFileName(prefix));
			if(File.Exists(path))
				return path;
			return String.Empty;
		}

		/// <summary>
		/// The F1 help file shipped beside a pre-wrapped driver.
		/// </summary>
		public static string F1HelpPreWrappedFullFileName(string prefix)
		{
			return Path.Combine(PreWrappedDir(prefix), prefix + WrapperNameSuffix + "F1.xml");
		}

		private static string PreWrappedDir(string prefix)
		{
			return new VxipnpDriverFinder(false).VxipnpDriverPath(prefix);
		}
	}

	/// <summary>
	/// An IVI-C wrapper is &lt;prefix&gt;.dll (no suffix), written by the wrapper generator to
	/// UserCreatedWrapperInstallDir; the driver's own folder holds the native DLL of that name.
	/// </summary>
	public sealed class IviCWrapperUtils
	{
		private IviCWrapperUtils() {}

		public static string WrapperNameSuffix
		{
			get { return String.Empty; }
		}

		public static string UserCreatedWrapperInstallDir
		{
			get { return InstallPaths.GetTMFrameworkDriverWrappersDir(); }
		}

		public static string WrapperFileName(string prefix)
		{
			return prefix + WrapperNameSuffix + ".dll";
		}

		public static string UserCreatedWrapperFullFileName(string prefix)
		{
			return Path.Combine(UserCreatedWrapperInstallDir, WrapperFileName(prefix));
		}

		/// <summary>
		/// The user-created wrapper if it exists, else "".
		/// </summary>
		public static string PathToExistingWrapper(string prefix)
		{
			string path = UserCreatedWrapperFullFileName(prefix);
			if(File.Exists(path))
				return path;
			return String.Empty;
		}
	}
}
