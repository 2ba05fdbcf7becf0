using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO.Tracing;
using Ivi.EventServer.Interop;
using Xunit;

namespace Tests.P032
{
	// A traced I/O library as the monitor sees it: a source on the trace-events subsystem that sends
	// method entry (20) and exit (21) events with the description and parameter XML.
	sealed class TracedLibrary : IDisposable
	{
		readonly IviEventServerDLLClass m_server = new IviEventServerDLLClass();
		readonly int m_cookie;

		public TracedLibrary(string layer)
		{
			IviEventEntry[] events = new IviEventEntry[0];
			IviEventServerLatencyEnum[] latencies = new IviEventServerLatencyEnum[0];
			bool[] orders = new bool[0], logs = new bool[0];
			m_server.ConnectSource(null, null, 0, "urn:Agilent/IOLibraries/TraceSystem/TraceEvents", "demo|" + layer, "",
				ref events, ref latencies, ref orders, ref logs, ref m_cookie);
		}

		public void Send(int code, string description, params string[] parms)
		{
			m_server.SendEventEx(1 << 29, code, description, ref parms, m_cookie);
		}

		public void Dispose() { m_server.DisconnectSource(m_cookie); }

		public static string Method(string element, string method, long ticks, string extra = "")
		{
			return "<" + element + " TraceSource=\"x\" MethodName=\"" + method + "\" Timestamp=\"" + ticks
				+ "\" AppName=\"demo.exe\" ThreadID=\"7\" ProcessID=\"42\" Address=\"GPIB0::22::INSTR\" ParamCount=\"4\"" + extra + "/>";
		}

		public static string Param(string name, string type, bool inp, bool outp, string element, bool ret = false)
		{
			return "<Parameter Name=\"" + name + "\" RetVal=\"" + ret + "\" InParam=\"" + inp + "\" OutParam=\"" + outp
				+ "\" ParamType=\"" + type + "\">" + element + "</Parameter>";
		}

		public static string Value(string v) { return "<Element Value=\"" + v + "\"/>"; }
		public static string BinHex(string v) { return "<Element BinHexValue=\"" + v + "\"/>"; }

		// One viWrite call of "*IDN?\n": entry, then the exit 2.5 ms later with status and count.
		public void ViWrite(long ticks)
		{
			string vi = Param("vi", "ViSession", true, false, Value("1"));
			string buf = Param("buf", "array_byte", true, false, BinHex("2A49444E3F0A"));
			Send(20, Method("Method_Enter", "viWrite", ticks), vi, buf,
				Param("retCount", "ViUInt32", false, true, ""), Param("status", "ViStatus", false, true, "", true));
			Send(21, Method("Method_Exit", "viWrite", ticks, " ElapsedNS=\"2500000\""), vi, buf,
				Param("retCount", "ViUInt32", false, true, Value("6")), Param("status", "ViStatus", false, true, Value("0"), true));
		}
	}

	// A sink of the trace events, as the monitor's, that counts them by sending process.
	sealed class TraceEventCounter : IIviEventCallback, IDisposable
	{
		readonly IviEventServerDLLClass m_server = new IviEventServerDLLClass();
		readonly List<int> m_processIds = new List<int>();
		readonly int m_cookie;

		public TraceEventCounter()
		{
			IviEventEntryClass interest = new IviEventEntryClass();
			interest.ConfigureLocation(null, 0, "urn:Agilent/IOLibraries/TraceSystem/TraceEvents", "*", "*");
			IviEventEntry[] interests = { interest };
			m_server.ConnectSink(this, null, 0, "counter", "", "", ref interests, ref m_cookie);
		}

		public void EventCallback(IviEventEntry iee)
		{
			lock (m_processIds)
				m_processIds.Add(iee.ProcessId);
		}

		public int From(int processId)
		{
			lock (m_processIds)
				return m_processIds.FindAll(id => id == processId).Count;
		}

		public void Dispose() { m_server.DisconnectSink(m_cookie); }
	}

	// The monitor control in a shown form, loaded and connected as the program does it.
	sealed class Monitor : IDisposable
	{
		public readonly Form Form = new Form();
		public readonly IOMonitorControl Control;
		public bool NotConnected;

		public Monitor()
		{
			// Lets a SharedMem of an earlier test finalize before this one maps the memory.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Control = new IOMonitorControl();
			Form.Controls.Add(Control);
			Form.Show();
			Control.SetEventNotConnectedHandler(delegate { NotConnected = true; });
			Control.MainFormLoaded();
			object thread = Field(Control, "m_eventSinkThread");
			for (int i = 0; i < 200 && ((EventSinkThread)thread).EventSourceObj == null; i++)
				Thread.Sleep(25);
		}

		// The enable byte of the trace memory, which Start sets and Stop clears (one per machine).
		public static bool Tracing
		{
			get { return File.ReadAllBytes("/dev/shm/Agilent_Shared_Trace_Memory_{924EF5BF-0D81-4b68-8814-362239404D5C}")[4] == 1; }
		}

		// Handles the window's messages, through which events of other threads are shown, until
		// done or the time is up.
		public static bool PumpUntil(Func<bool> done, int ms)
		{
			for (Stopwatch watch = Stopwatch.StartNew(); !done(); Thread.Sleep(1))
			{
				if (watch.ElapsedMilliseconds > ms)
					return false;
				Application.DoEvents();
			}
			return true;
		}

		// Runs the examples program of the build (bin/Examples.exe) in a child process, handling
		// messages until it has ended and no more of its events arrive; returns its process id.
		public static int RunExample(string args, TraceEventCounter counter)
		{
			string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../bin/Examples.exe"));
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true };
			using (Process child = Process.Start(start))
			{
				Assert.True(PumpUntil(() => child.HasExited, 60000), "the example did not end");
				for (int n = -1; n != counter.From(child.Id); )
				{
					n = counter.From(child.Id);
					PumpUntil(() => false, 300);
				}
				return child.Id;
			}
		}

		public ListView Rows { get { return (ListView)Field(Control, "m_mainListView"); } }
		public ListView Parameters { get { return (ListView)Field(Control, "m_paramDetailListView"); } }

		// The index of the last row whose texts contain these, or -1.
		public int LastRow(string texts)
		{
			int i = Rows.Items.Count - 1;
			while (i >= 0 && !Texts(Rows.Items[i]).Contains(texts))
				i--;
			return i;
		}

		public static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
		}

		public static string Texts(ListViewItem item)
		{
			string[] s = new string[item.SubItems.Count];
			for (int i = 0; i < s.Length; i++)
				s[i] = item.SubItems[i].Text;
			return string.Join("|", s);
		}

		public void Dispose()
		{
			Control.ExitMenuItemClicked();
			Control.m_eventSinkUiThread.Join(5000);
			Form.Dispose();
		}
	}
}
