using System;
using System.IO;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design
{
	/// <summary>
	/// Public front for generating a .NET wrapper around a VXIplug&amp;play driver; the work is
	/// done by the internal VxipnpWrapperImplementation.
	/// </summary>
	public class VxipnpWrapperGenerator
	{
		private VxipnpWrapperImplementation m_impl;

		/// <summary>
		/// Finds the driver's .h, .fp and DLL in the VXIplug&amp;play folders.
		/// </summary>
		public VxipnpWrapperGenerator(string prefix) : this(new VxipnpWrapperImplementation(prefix))
		{
		}

		/// <summary>
		/// Uses the given driver files.
		/// </summary>
		public VxipnpWrapperGenerator(string prefix, string includeFileName, string fpFileName, string dllFileName)
			: this(new VxipnpWrapperImplementation(VppDriverTypeVxipnp, typeof(VxipnpWrapperImplementation), prefix, includeFileName, fpFileName, dllFileName))
		{
		}

		/// <summary>
		/// Uses the given driver files and strong-names the wrapper with the key file.
		/// </summary>
		public VxipnpWrapperGenerator(string prefix, string includeFileName, string fpFileName, string dllFileName, string keyFile, bool delaySign)
			: this(new VxipnpWrapperImplementation(prefix, includeFileName, fpFileName, dllFileName, keyFile, delaySign))
		{
		}

		private const InternalUtils.VppDriverType VppDriverTypeVxipnp = InternalUtils.VppDriverType.Vxipnp;

		internal VxipnpWrapperGenerator(VxipnpWrapperImplementation impl)
		{
			m_impl = impl;
			m_impl.WrapperProgress += new ProgressUpdateEventHandler(OnImplProgress);
		}

		/// <summary>
		/// Progress of GenerateWrapper, from 0 to 100 percent.
		/// </summary>
		public event ProgressUpdateEventHandler WrapperProgress;

		/// <summary>
		/// Parses the driver files, writes the wrapper source (when csFileName is given) and compiles
		/// the wrapper with its XML documentation. Null names take the defaults. Returns the
		/// compiler's exit code (0 on success), or -1 when cancelled.
		/// </summary>
		public int GenerateWrapper(string csFileName, string nameSpaceName, string dllFileName, string docFileName)
		{
			return m_impl.GenerateWrapper(csFileName, nameSpaceName, dllFileName, docFileName);
		}

		/// <summary>
		/// As above, writing the include-file, function-panel, translation and compiler results to
		/// the given logs.
		/// </summary>
		public int GenerateWrapper(string csFileName, string nameSpaceName, string dllFileName, string docFileName, TextWriter incResultsLog, TextWriter fpResultsLog, TextWriter transResultsLog, TextWriter compileResultsLog)
		{
			return m_impl.GenerateWrapper(csFileName, nameSpaceName, dllFileName, docFileName, incResultsLog, fpResultsLog, transResultsLog, compileResultsLog);
		}

		/// <summary>
		/// Stops GenerateWrapper at its next step; it then returns -1.
		/// </summary>
		public void CancelWrapperGeneration()
		{
			m_impl.CancelWrapperGeneration();
		}

		private void OnImplProgress(object sender, ProgressUpdateEventArgs e)
		{
			if (null != WrapperProgress)
				WrapperProgress(this, e);
		}
	}

	/// <summary>
	/// Public front for generating a .NET wrapper around an IVI-C driver; the work is done by the
	/// internal IviCWrapperImplementation.
	/// </summary>
	public class IviCWrapperGenerator : VxipnpWrapperGenerator
	{
		/// <summary>
		/// Finds the driver's .h, .fp and DLL in the IVI folders.
		/// </summary>
		public IviCWrapperGenerator(string prefix) : base(new IviCWrapperImplementation(prefix))
		{
		}

		/// <summary>
		/// Uses the given driver files.
		/// </summary>
		public IviCWrapperGenerator(string prefix, string includeFileName, string fpFileName, string dllFileName)
			: base(new IviCWrapperImplementation(prefix, includeFileName, fpFileName, dllFileName))
		{
		}

		/// <summary>
		/// Uses the given driver files and strong-names the wrapper with the key file.
		/// </summary>
		public IviCWrapperGenerator(string prefix, string includeFileName, string fpFileName, string dllFileName, string keyFile, bool delaySign)
			: base(new IviCWrapperImplementation(prefix, includeFileName, fpFileName, dllFileName, keyFile, delaySign))
		{
		}
	}
}
