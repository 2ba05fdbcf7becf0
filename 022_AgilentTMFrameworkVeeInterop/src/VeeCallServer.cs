namespace Agilent.TMFramework.VeeInterop
{
	using System;
	using System.Runtime;
	using AgilentCallableVEELib; // for COM interop
	using System.Diagnostics;

	/// <summary>
	/// Wrapper around AgilentCallableVEELib.CallServer
	/// </summary>
	public class VeeCallServer : MarshalByRefObject
	{
		// Default constructor is no-op
		private VeeCallServer()
		{
		}

		/// <summary>
		/// Constructor only called from within this assembly
		/// which takes the parent library as an argument.  Normally
		/// cannot instantiate this object directly -- only from a vee library 
		/// object.
		/// </summary>
		/// <param name="parentLibrary">Reference to the VEE library wrapper</param>
		internal VeeCallServer(VeeLibrary parentLibrary)
		{
			// Every property reads through the parent library's CallServer, so each one throws
			// ObjectDisposedException once the parent is disposed.
			m_parentLibrary = parentLibrary;
		}

		/// <summary>
		/// Property which controls whether or not debugging is enabled.  If this
		/// is set to true, it will lead to diagnostic results.
		/// </summary>
		public bool DebugEnabled
		{
			// Both the getter and the setter go straight to the engine; nothing is cached on this
			// wrapper.
			get { return m_parentLibrary.CallServer.Debug; }
			set { m_parentLibrary.CallServer.Debug = value; }
		}

		/// <summary>
		/// Property which sets or returns implementation-dependent height (in pixels) 
		/// for the main user interface window.
		/// </summary>
		public int Height
		{
			get { return m_parentLibrary.CallServer.Height;}
			set { m_parentLibrary.CallServer.Height = value;}
		}

		/// <summary>
		/// Property which sets or returns implementation-dependent position (in pixels) of
		/// the left edge on the main user interface window.
		/// </summary>
		public int Left
		{
			get { return m_parentLibrary.CallServer.Left;}
			set { m_parentLibrary.CallServer.Left = value;}
		}

		/// <summary>
		/// Property which returns Directory from which the .vee file was loaded.
		/// </summary>
		public string Path
		{
			get { return m_parentLibrary.CallServer.Path; }
		}

		public string InstallDir
		{
			get { return m_parentLibrary.CallServer.InstallDir; }
		}

		/// <summary>
		/// Property which sets or returns implementation-dependent position (in pixels) of
		/// the top edge on the main user interface window.
		/// </summary>
		public int Top
		{
			get { return m_parentLibrary.CallServer.Top;}
			set { m_parentLibrary.CallServer.Top = value;}
		}

		/// <summary>
		/// Property which returns the name of the version of VEE that is being used.
		/// </summary>
		public string Version
		{
			get { return m_parentLibrary.CallServer.Version; }
		}

		/// <summary>
		/// Property which sets or returns Implementation-dependent width (in pixels) for the
		/// main user interface window.
		/// </summary>
		public int Width
		{
			get { return m_parentLibrary.CallServer.Width; }
			set { m_parentLibrary.CallServer.Width = value; }
		}

		/// <summary>
		/// Property which returns path to associated IOConfig.
		/// </summary>
		public string IOConfigPath
		{
			get { return m_parentLibrary.CallServer.IOConfigPath; }
		}

		/// <summary>
		/// Factory method to create the VeeDataContainer associated with the parent VEE library.
		/// </summary>
		/// <returns>Created VDC</returns>
		public VeeDataContainer CreateVeeDataContainer()
		{
			// The container is tied to the parent library, not to this wrapper, which can be
			// discarded.
			return new VeeDataContainer(m_parentLibrary);
		}

		private VeeLibrary m_parentLibrary;
	}
}
