/*
 * Registers one shared event source with an IVI event server and sends trace-control events
 * through it. The server, source, cookie and negotiated arrays are static, so every instance
 * shares one connection. The constructors lazily create the server and register the first instance
 * built as the source. Set the location with SetSourceLocation before calling ConnectSource, which
 * sets the cookie that the send methods and DisconnectSource use. Server exceptions go to trace
 * output instead of propagating.
 */
using System;
using System.Diagnostics;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	public class EventSource:Ivi.EventServer.Interop.IIviEventSource
	{
		static private Ivi.EventServer.Interop.IIviEventServer m_IES=null;
		static private Ivi.EventServer.Interop.IIviEventSource m_IESource=null;
		private IOMonitorControl m_ioMonitorControl = null;
		static private EventServer m_ES = null;

		static private bool m_sendEnabled = false;
		static private string m_hostName = "";
		static private string m_subSystemName = "urn:Agilent/IOLibraries/TraceSystem/TraceControl";
		static private string m_roleName = "Swoosh_IOMonitor";
		static private string m_viewName = "";
		static private int m_processId = 0;
			
		/// <summary>
		/// The server fills these through ref parameters in ConnectSource; they start empty so they
		/// are never null when passed.
		/// </summary>
		static private Ivi.EventServer.Interop.IviEventEntry[] m_events = new Ivi.EventServer.Interop.IviEventEntryClass[0];
		static private Ivi.EventServer.Interop.IviEventServerLatencyEnum[] m_latencies = new Ivi.EventServer.Interop.IviEventServerLatencyEnum[0];
		static private bool[] m_orders = new bool[0];
		static private bool[] m_logs = new bool[0];
		/// <summary>
		/// Stays 0 until ConnectSource succeeds, and is passed to every send and to
		/// DisconnectSource.
		/// </summary>
		static private int m_cookie = 0;

		public EventSource()
		{
			initialize();
		}
		public EventSource(IOMonitorControl ioMonitorControl)
		{
			m_ioMonitorControl = ioMonitorControl;
			initialize();
		}

		private void initialize()
		{
			// Each static is created once, so the first EventSource constructed stays the
			// registered source for all later instances.
			if(m_ES == null)
			{
				m_ES = new EventServer();
			}
			if (m_IES == null)
			{
				m_IES = m_ES.IEventServer;
			}
			if(m_IESource == null)
			{
				m_IESource = this;
			}
		}
		#region IIviEventSource Members
		public void EventLevelChanged(string hostName, int processID, string subsystemName, string roleName, string viewName, int levelVector)
		{
			string actiontype = "Vector:"+levelVector.ToString()+":"+hostName+":"+subsystemName+":"+roleName;
			// Bit 15 sets m_sendEnabled: levelVector 32768 (0x8000) gives true, 16384 gives false.
			// The vector itself is then sent back as the event code.
			if((levelVector&(1<<15))!=0)
				m_sendEnabled = true;
			else 
				m_sendEnabled = false;
			if(m_sendEnabled)
				SendEvent(levelVector,actiontype);
			else
				SendEvent(levelVector,actiontype);
		}
		#endregion

		#region Public methods

		public bool SetSourceLocation(string subSystemName, string roleName, string viewName)
		{
			m_subSystemName = subSystemName;
			m_roleName = roleName;
			m_viewName = viewName;
			// The fields are assigned before this check, so a false return still leaves the null
			// values stored.
			if(m_subSystemName == null || m_roleName == null || m_viewName == null)
			{
				return false;
			}
			return true;
		}
		public int ConnectSource()
		{
			return ConnectSource(m_IESource);
		}
		private int ConnectSource(Ivi.EventServer.Interop.IIviEventSource iesource)
		{
			int nReturn=0;

			try
			{
				m_IES.ConnectSource(iesource , m_hostName , m_processId , m_subSystemName , m_roleName ,  m_viewName , ref m_events , ref m_latencies , ref m_orders , ref m_logs , ref m_cookie );
			}
			//Error Handling section
			catch(System.Exception ex)
			{
				Trace.Write(ex.Message);
				nReturn=0;			
			}
			return nReturn;
		}

		public int DisconnectSource()
		{
			return DisconnectSource(m_cookie);
		}
		private int DisconnectSource(int cookie)
		{
			int nReturn=0;

			try
			{
				m_IES.DisconnectSource(cookie);
			}
			//Error Handling section
			catch(System.Exception ex)
			{
				// Returns 1 when the server throws, otherwise 0.
				nReturn=1;
				Trace.Write(ex.Message);
			}
			return nReturn;
		}

		public void SendEvent(int eventCode , string description)
		{
			try
			{
				m_IES.SendEvent(eventCode , description , m_cookie );
			}
			//Error Handling section
			catch(System.Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		public void SendEventEx(int eventCode, string description)
		{
			// Bit 29 is the flag value used on every SendEventEx call, with an empty argument
			// array passed by ref.
			int eventFlags = 1<<29;
			string[] args = new string[0];
			try
			{
				m_IES.SendEventEx(eventFlags, eventCode , description , ref args ,m_cookie);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		public void TraceLevelChanged(string[] strTraceLayers)
		{
			int code = 40;

			SendEventEx(code, "Trace level changed");
		}

		public void EnableTracing(string[] strTraceLayers, bool enabled)
		{
			int code;
			// Enabling sends code 40 and disabling sends 41, both with the description
			// "IOMonitor".
			if (enabled)
			{
				code = 40;
			}
			else
			{
				code = 41;
			}
			SendEventEx(code, "IOMonitor");
		}
		#endregion

	}
}
