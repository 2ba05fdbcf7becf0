/*=============================================================================

    Stand-in for Ivi.EventServer.Interop, the interop assembly of the IVI Event
    Server (a COM server that is not available here).

    An in-process event server holding only the members that this project calls.
    Sources and sinks connect with a location (subsystem, role, view) and get a
    cookie. An event that a connected source sends is delivered, on the sender's
    thread, to every connected sink whose interest entries match the source's
    location ("*" matches any role or view, event code 0 any code). The entry the
    sink receives carries the description, the event code, the sender's host,
    process, location and time, and the sent strings through GetInfo().
    All server objects of a process share one registry of sources and sinks.

=============================================================================*/
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ivi.EventServer.Interop
{
	public enum IviEventServerEventTypeEnum
	{
		IviEventServerEvent = 0
	}

	public enum IviEventServerLatencyEnum
	{
		IviEventServerLatencyNormal = 0
	}

	public enum IviEventServerLevelVectorEnum
	{
		IviEventServerLevelNone = 0
	}

	public interface IIviEventEntry
	{
		string Description { get; set; }
		string HostName { get; }
		int ProcessId { get; }
		string SubsystemName { get; }
		string RoleName { get; }
		string ViewName { get; }
		DateTime TimeStamp { get; }
		int EventCode { get; set; }
		int SelectCode { get; set; }
		IviEventServerEventTypeEnum EventType { get; set; }
		void ConfigureLocation(string hostName, int processId, string subsystemName, string roleName, string viewName);
		Array GetInfo();
	}

	public interface IviEventEntry : IIviEventEntry
	{
	}

	public class IviEventEntryClass : IviEventEntry
	{
		private string[] m_info = new string[0];

		public string Description { get; set; }
		public string HostName { get; private set; }
		public int ProcessId { get; private set; }
		public string SubsystemName { get; private set; }
		public string RoleName { get; private set; }
		public string ViewName { get; private set; }
		public DateTime TimeStamp { get; internal set; }
		public int EventCode { get; set; }
		public int SelectCode { get; set; }
		public IviEventServerEventTypeEnum EventType { get; set; }

		public void ConfigureLocation(string hostName, int processId, string subsystemName, string roleName, string viewName)
		{
			HostName = hostName;
			ProcessId = processId;
			SubsystemName = subsystemName;
			RoleName = roleName;
			ViewName = viewName;
		}

		public Array GetInfo()
		{
			return (string[])m_info.Clone();
		}

		internal void SetInfo(string[] info)
		{
			m_info = info == null ? new string[0] : (string[])info.Clone();
		}

		// True when this interest entry asks for an event of this code from this location.
		internal bool Matches(int eventCode, string subsystemName, string roleName, string viewName)
		{
			return (EventCode == 0 || EventCode == eventCode)
				&& Match(SubsystemName, subsystemName) && Match(RoleName, roleName) && Match(ViewName, viewName);
		}

		private static bool Match(string pattern, string value)
		{
			return string.IsNullOrEmpty(pattern) || pattern == "*"
				|| string.Compare(pattern, value ?? "", StringComparison.OrdinalIgnoreCase) == 0;
		}
	}

	public interface IIviEventCallback
	{
		void EventCallback(IviEventEntry iee);
	}

	public interface IIviEventSource
	{
		void EventLevelChanged(string hostName, int processID, string subsystemName, string roleName, string viewName, int levelVector);
	}

	public interface IIviEventServer
	{
		void ConnectSink(IIviEventCallback callback, string hostName, int processId, string subsystemName,
			string roleName, string viewName, ref IviEventEntry[] interestedEvents, ref int cookie);
		void DisconnectSink(int cookie);
		void ChangeMySourceEventLevel(int cookie, IviEventServerLevelVectorEnum levelVector);
		void ConnectSource(IIviEventSource source, string hostName, int processId, string subsystemName,
			string roleName, string viewName, ref IviEventEntry[] events, ref IviEventServerLatencyEnum[] latencies,
			ref bool[] orders, ref bool[] logs, ref int cookie);
		void DisconnectSource(int cookie);
		void SendEvent(int eventCode, string description, int cookie);
		void SendEventEx(int eventFlags, int eventCode, string description, ref string[] args, int cookie);
	}

	public interface IIviEventManager
	{
		void GetEventSourceLocations(ref string[] hostNames, ref int[] processIds, ref string[] subsystemNames,
			ref string[] roleNames, ref string[] userStatus, ref int[] sourceIds);
		void GetEventSourceInfo(int sourceId, ref IviEventEntry[] events, ref IviEventServerLatencyEnum[] latencies,
			ref bool[] enableControlFlags, ref bool[] readableFlags);
	}

	public interface IviEventServerDLL : IIviEventServer
	{
	}

	public class IviEventServerDLLClass : IviEventServerDLL, IIviEventManager
	{
		private class Client
		{
			public int Cookie;
			public string HostName, SubsystemName, RoleName, ViewName;
			public int ProcessId;
			public IIviEventCallback Sink;
			public IIviEventSource Source;
			public IviEventEntry[] Events = new IviEventEntry[0];
			public IviEventServerLatencyEnum[] Latencies = new IviEventServerLatencyEnum[0];
		}

		// One registry per process, shared by every server object.
		private static readonly object s_lock = new object();
		private static readonly Dictionary<int, Client> s_clients = new Dictionary<int, Client>();
		private static int s_nextCookie = 0;

		private static int Add(Client c)
		{
			lock (s_lock)
			{
				c.Cookie = ++s_nextCookie;
				s_clients[c.Cookie] = c;
				return c.Cookie;
			}
		}

		private static void Remove(int cookie)
		{
			lock (s_lock)
			{
				if (!s_clients.Remove(cookie))
					throw new ArgumentException("No connection with cookie " + cookie);
			}
		}

		private static Client Make(string hostName, int processId, string subsystemName, string roleName, string viewName)
		{
			return new Client
			{
				HostName = string.IsNullOrEmpty(hostName) ? Environment.MachineName : hostName,
				ProcessId = processId != 0 ? processId : Process.GetCurrentProcess().Id,
				SubsystemName = subsystemName ?? "", RoleName = roleName ?? "", ViewName = viewName ?? ""
			};
		}

		public void ConnectSink(IIviEventCallback callback, string hostName, int processId, string subsystemName,
			string roleName, string viewName, ref IviEventEntry[] interestedEvents, ref int cookie)
		{
			if (callback == null)
				throw new ArgumentNullException("callback");
			Client c = Make(hostName, processId, subsystemName, roleName, viewName);
			c.Sink = callback;
			c.Events = interestedEvents ?? new IviEventEntry[0];
			cookie = Add(c);
		}

		public void DisconnectSink(int cookie)
		{
			Remove(cookie);
		}

		public void ConnectSource(IIviEventSource source, string hostName, int processId, string subsystemName,
			string roleName, string viewName, ref IviEventEntry[] events, ref IviEventServerLatencyEnum[] latencies,
			ref bool[] orders, ref bool[] logs, ref int cookie)
		{
			Client c = Make(hostName, processId, subsystemName, roleName, viewName);
			c.Source = source;
			c.Events = events ?? new IviEventEntry[0];
			c.Latencies = latencies ?? new IviEventServerLatencyEnum[0];
			cookie = Add(c);
		}

		public void DisconnectSource(int cookie)
		{
			Remove(cookie);
		}

		// Tells every connected source that the event level it should report has changed.
		public void ChangeMySourceEventLevel(int cookie, IviEventServerLevelVectorEnum levelVector)
		{
			Client sink;
			List<Client> sources = new List<Client>();
			lock (s_lock)
			{
				if (!s_clients.TryGetValue(cookie, out sink))
					throw new ArgumentException("No connection with cookie " + cookie);
				foreach (Client c in s_clients.Values)
					if (c.Source != null)
						sources.Add(c);
			}
			foreach (Client c in sources)
				c.Source.EventLevelChanged(sink.HostName, sink.ProcessId, sink.SubsystemName, sink.RoleName, sink.ViewName, (int)levelVector);
		}

		public void SendEvent(int eventCode, string description, int cookie)
		{
			string[] args = new string[0];
			SendEventEx(0, eventCode, description, ref args, cookie);
		}

		public void SendEventEx(int eventFlags, int eventCode, string description, ref string[] args, int cookie)
		{
			Client source;
			List<IIviEventCallback> sinks = new List<IIviEventCallback>();
			lock (s_lock)
			{
				if (!s_clients.TryGetValue(cookie, out source) || source.Sink != null)
					throw new ArgumentException("No source connected with cookie " + cookie);
				foreach (Client c in s_clients.Values)
				{
					if (c.Sink == null)
						continue;
					foreach (IviEventEntry interest in c.Events)
					{
						IviEventEntryClass e = interest as IviEventEntryClass;
						if (e != null && e.Matches(eventCode, source.SubsystemName, source.RoleName, source.ViewName))
						{
							sinks.Add(c.Sink);
							break;
						}
					}
				}
			}
			DateTime now = DateTime.Now;
			foreach (IIviEventCallback sink in sinks)
			{
				// Each sink gets its own entry.
				IviEventEntryClass entry = new IviEventEntryClass();
				entry.ConfigureLocation(source.HostName, source.ProcessId, source.SubsystemName, source.RoleName, source.ViewName);
				entry.Description = description;
				entry.EventCode = eventCode;
				entry.TimeStamp = now;
				entry.SetInfo(args);
				sink.EventCallback(entry);
			}
		}

		public void GetEventSourceLocations(ref string[] hostNames, ref int[] processIds, ref string[] subsystemNames,
			ref string[] roleNames, ref string[] userStatus, ref int[] sourceIds)
		{
			List<Client> sources = new List<Client>();
			lock (s_lock)
			{
				foreach (Client c in s_clients.Values)
					if (c.Sink == null)
						sources.Add(c);
			}
			int n = sources.Count;
			hostNames = new string[n]; processIds = new int[n]; subsystemNames = new string[n];
			roleNames = new string[n]; userStatus = new string[n]; sourceIds = new int[n];
			for (int i = 0; i < n; i++)
			{
				Client c = sources[i];
				hostNames[i] = c.HostName; processIds[i] = c.ProcessId; subsystemNames[i] = c.SubsystemName;
				roleNames[i] = c.RoleName; userStatus[i] = ""; sourceIds[i] = c.Cookie;
			}
		}

		public void GetEventSourceInfo(int sourceId, ref IviEventEntry[] events, ref IviEventServerLatencyEnum[] latencies,
			ref bool[] enableControlFlags, ref bool[] readableFlags)
		{
			Client c;
			lock (s_lock)
			{
				if (!s_clients.TryGetValue(sourceId, out c) || c.Sink != null)
					throw new ArgumentException("No source connected with id " + sourceId);
			}
			events = c.Events;
			latencies = c.Latencies;
			enableControlFlags = new bool[events.Length];
			readableFlags = new bool[events.Length];
		}
	}
}
