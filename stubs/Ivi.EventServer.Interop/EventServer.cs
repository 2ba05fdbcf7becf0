/*=============================================================================

    Stand-in for Ivi.EventServer.Interop, the interop assembly of the IVI Event
    Server (a COM server that is not available here).

    An event server for this machine holding only the members that this project
    calls. Sources and sinks connect with a location (subsystem, role, view) and
    get a cookie. An event that a connected source sends is delivered to every
    connected sink, in this process and in the others, whose interest entries
    match the source's location ("*" matches any role or view, event code 0 any
    code). The entry the sink receives carries the description, the event code,
    the sender's host, process, location and time, and the sent strings through
    GetInfo(). All server objects of a process share one registry of sources and
    sinks; the sources listed by the manager are those of this process.

    Within the process an event is delivered on the sender's thread. Across
    processes: a process whose sinks are interested in a subsystem listens, on a
    thread of its own, on the Unix socket <temporary folder>/IviEventServer/
    <subsystem>/<process id>, where the subsystem's characters other than letters
    and digits become '_'. A source sends an event to each socket of its
    subsystem but its own process's, one connection an event, as these fields,
    each ended by a NUL (UTF-8): process id, event code, time (milliseconds since
    1970, UTC), host, subsystem, role, view, description, then the strings. A
    socket that refuses the connection is left over from a process that has ended
    and is removed. The VISA stand-in (stubs/native/visa32) sends its trace events
    the same way.

=============================================================================*/
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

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
		// The sockets this process listens on for other processes' events, by subsystem.
		private static readonly Dictionary<string, Socket> s_listeners = new Dictionary<string, Socket>();
		private static readonly string s_processId = Process.GetCurrentProcess().Id.ToString();
		private static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		private static int Add(Client c)
		{
			lock (s_lock)
			{
				c.Cookie = ++s_nextCookie;
				s_clients[c.Cookie] = c;
				UpdateListeners();
				return c.Cookie;
			}
		}

		private static void Remove(int cookie)
		{
			lock (s_lock)
			{
				if (!s_clients.Remove(cookie))
					throw new ArgumentException("No connection with cookie " + cookie);
				UpdateListeners();
			}
		}

		// The folder of the sockets of the processes listening to a subsystem.
		private static string SubsystemFolder(string subsystemName)
		{
			StringBuilder name = new StringBuilder(subsystemName);
			for (int i = 0; i < name.Length; i++)
				if (name[i] > 127 || !char.IsLetterOrDigit(name[i]))
					name[i] = '_';
			return Path.Combine(Path.Combine(Path.GetTempPath(), "IviEventServer"), name.ToString());
		}

		// Listens for each subsystem that the interest entries of the connected sinks name, and no
		// longer for the others. Called with s_lock held.
		private static void UpdateListeners()
		{
			HashSet<string> wanted = new HashSet<string>();
			foreach (Client c in s_clients.Values)
				if (c.Sink != null)
					foreach (IviEventEntry interest in c.Events)
						if (interest != null && !string.IsNullOrEmpty(interest.SubsystemName) && interest.SubsystemName != "*")
							wanted.Add(interest.SubsystemName);
			foreach (string subsystem in new List<string>(s_listeners.Keys))
				if (!wanted.Contains(subsystem))
				{
					s_listeners[subsystem].Close();
					s_listeners.Remove(subsystem);
					File.Delete(Path.Combine(SubsystemFolder(subsystem), s_processId));
				}
			foreach (string subsystem in wanted)
				if (!s_listeners.ContainsKey(subsystem))
				{
					string path = Path.Combine(SubsystemFolder(subsystem), s_processId);
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.Delete(path);
					Socket listener = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
					listener.Bind(new UnixEndPoint(path));
					listener.Listen(64);
					s_listeners[subsystem] = listener;
					Thread thread = new Thread(delegate() { Receive(listener); });
					thread.IsBackground = true;
					thread.Start();
				}
		}

		// Delivers the events that other processes send to a listening socket, until it is closed.
		private static void Receive(Socket listener)
		{
			byte[] chunk = new byte[65536];
			while (true)
			{
				Socket connection;
				try
				{
					connection = listener.Accept();
				}
				catch (Exception)
				{
					return;
				}
				MemoryStream message = new MemoryStream();
				try
				{
					for (int n; (n = connection.Receive(chunk)) > 0; )
						message.Write(chunk, 0, n);
				}
				catch (SocketException)
				{
					continue;
				}
				finally
				{
					connection.Close();
				}
				string[] f = Encoding.UTF8.GetString(message.ToArray()).Split('\0');
				if (f.Length < 9)
					continue;
				string[] args = new string[f.Length - 9];
				Array.Copy(f, 8, args, 0, args.Length);
				Deliver(f[3], int.Parse(f[0]), f[4], f[5], f[6], int.Parse(f[1]), f[7], args,
					s_epoch.AddMilliseconds(long.Parse(f[2])).ToLocalTime());
			}
		}

		// Sends an event to the processes listening to its source's subsystem, this one aside.
		private static void SendToOtherProcesses(Client source, int eventCode, string description, string[] args, DateTime time)
		{
			string folder = SubsystemFolder(source.SubsystemName);
			if (!Directory.Exists(folder))
				return;
			StringBuilder message = new StringBuilder();
			foreach (object field in new object[] { source.ProcessId, eventCode, (long)(time.ToUniversalTime() - s_epoch).TotalMilliseconds,
				source.HostName, source.SubsystemName, source.RoleName, source.ViewName, description })
				message.Append(field).Append('\0');
			foreach (string arg in args ?? new string[0])
				message.Append(arg).Append('\0');
			byte[] bytes = Encoding.UTF8.GetBytes(message.ToString());
			foreach (string path in Directory.GetFiles(folder))
			{
				if (Path.GetFileName(path) == s_processId)
					continue;
				using (Socket socket = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified))
				{
					try
					{
						socket.Connect(new UnixEndPoint(path));
					}
					catch (SocketException e) when (e.SocketErrorCode == SocketError.ConnectionRefused)
					{
						File.Delete(path);
						continue;
					}
					socket.Send(bytes);
				}
			}
		}

		// Delivers an event to the sinks of this process that are interested in it.
		private static void Deliver(string hostName, int processId, string subsystemName, string roleName, string viewName,
			int eventCode, string description, string[] args, DateTime time)
		{
			List<IIviEventCallback> sinks = new List<IIviEventCallback>();
			lock (s_lock)
			{
				foreach (Client c in s_clients.Values)
				{
					if (c.Sink == null)
						continue;
					foreach (IviEventEntry interest in c.Events)
					{
						IviEventEntryClass e = interest as IviEventEntryClass;
						if (e != null && e.Matches(eventCode, subsystemName, roleName, viewName))
						{
							sinks.Add(c.Sink);
							break;
						}
					}
				}
			}
			foreach (IIviEventCallback sink in sinks)
			{
				// Each sink gets its own entry.
				IviEventEntryClass entry = new IviEventEntryClass();
				entry.ConfigureLocation(hostName, processId, subsystemName, roleName, viewName);
				entry.Description = description;
				entry.EventCode = eventCode;
				entry.TimeStamp = time;
				entry.SetInfo(args);
				sink.EventCallback(entry);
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
			lock (s_lock)
			{
				if (!s_clients.TryGetValue(cookie, out source) || source.Sink != null)
					throw new ArgumentException("No source connected with cookie " + cookie);
			}
			DateTime now = DateTime.Now;
			Deliver(source.HostName, source.ProcessId, source.SubsystemName, source.RoleName, source.ViewName,
				eventCode, description, args, now);
			SendToOtherProcesses(source, eventCode, description, args, now);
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

	// A Unix socket address (the path of the socket file), which the framework's sockets take as
	// any other end point.
	internal sealed class UnixEndPoint : EndPoint
	{
		private readonly string m_path;

		public UnixEndPoint(string path)
		{
			m_path = path;
		}

		public override AddressFamily AddressFamily
		{
			get { return AddressFamily.Unix; }
		}

		public override SocketAddress Serialize()
		{
			byte[] path = Encoding.UTF8.GetBytes(m_path);
			SocketAddress address = new SocketAddress(AddressFamily.Unix, 2 + path.Length + 1);
			for (int i = 0; i < path.Length; i++)
				address[2 + i] = path[i];
			return address;
		}

		public override EndPoint Create(SocketAddress address)
		{
			return this;
		}
	}
}
