/*
 * Wraps named Win32 event kernel objects in .NET wait handles. Each constructor first asks
 * CreateEvent for an event with the given name. If that returns zero, it opens an existing event
 * of that name with OpenEvent. The handle it gets replaces the handle of a newly built
 * ManualResetEvent or AutoResetEvent.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	#region Win32API Declaraction

	/// <summary>
	/// This is used to store the win32 API declarations for create and open an event kernel object.
	/// </summary> 
	public sealed class EventCreateWIN32API
	{
		/// <summary>
		/// The private constructor blocks instances; the class only carries the static imports.
		/// </summary>
		private EventCreateWIN32API(){}

		[DllImport("kernel32.dll",EntryPoint="CreateEvent",CharSet=CharSet.Ansi)]
		internal static extern int CreateEvent(int lpSecurityAttribute, int bManualReset, 
										int bInitialState,string lpName);
		
		[DllImport("kernel32.dll",EntryPoint="OpenEvent",CharSet=CharSet.Ansi)]
		internal static extern int OpenEvent(uint dwDesiredAccess, int bInheritHandle,
										string lpName);
	}
	#endregion

	public class ManualResetEventObject
	{
		private ManualResetEvent m_manualResetEvent;
		public ManualResetEventObject():this(string.Empty, 0)
		{
		}

		public ManualResetEventObject(string name):this(name, 0)
		{
		}

		public ManualResetEventObject(string name, int initialState)
		{
			// The second argument 1 asks for a manual-reset event (AutoResetEventObject passes 0),
			// and a nonzero initialState creates it signaled.
			int handle = EventCreateWIN32API.CreateEvent(0, 1, initialState, name);
			if (handle == 0)
			{
				handle = EventCreateWIN32API.OpenEvent(0x1f0003, 0, name);
			}

			// When both calls return zero, the field stays null and no exception is raised.
			if (handle != 0)
			{
				// Any nonzero initialState, such as 5, becomes true for the managed event.
				int state = (initialState == 0) ? 0 : 1;
				this.m_manualResetEvent = new ManualResetEvent(state != 0);

				this.m_manualResetEvent.Handle = (IntPtr) handle;
			}
		}
	}

	public class AutoResetEventObject
	{
		private AutoResetEvent m_autoResetEvent;
		public AutoResetEventObject():this(string.Empty, 0)
		{
		}

		public AutoResetEventObject(string name):this(name, 0)
		{
		}

		public AutoResetEventObject(string name, int initialState)
		{

			int handle = EventCreateWIN32API.CreateEvent(0, 0, initialState, name);
			if (handle == 0)
			{
				handle = EventCreateWIN32API.OpenEvent(0x1f0003, 0, name);
			}

			if (handle != 0)
			{
				int state = (initialState == 0) ? 0 : 1;
				this.m_autoResetEvent = new AutoResetEvent(state != 0);

				this.m_autoResetEvent.Handle = (IntPtr) handle;
			}
		}
	}

}
