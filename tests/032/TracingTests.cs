using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO.Tracing;
using Ivi.EventServer.Interop;
using Xunit;

namespace Tests.P032
{
	[Collection("IOMonitor")]
	public class LiveTracingTests
	{
		[Fact]
		public void CallsOfAnotherProgramArriveWithTheirBuffersWhileTracing()
		{
			using (Monitor m = new Monitor())
			using (TraceEventCounter counter = new TraceEventCounter())
			{
				// The trace memory is one per machine, so a monitor elsewhere may stop tracing
				// meanwhile: a run whose rows are missing is tried again.
				int child = 0, read = -1;
				// Runs at most three times: LastRow's -1 keeps the loop going, and a found row
				// ends it.
				for (int run = 0; run < 3 && read < 0; run++)
				{
					// Starts tracing, then waits up to five seconds until the shared enable byte
					// reads 1.
					m.Control.RunButtonClicked();
					Assert.True(Monitor.PumpUntil(() => Monitor.Tracing, 5000));
					// Keeps the child's process id, which is matched below against the detail text
					// and used to count its events.
					child = Monitor.RunExample("011 GPIB0::22::INSTR", counter);
					// The pattern leaves out the time and elapsed columns, so any timing matches.
					read = m.LastRow("|Examples.exe|GPIB0::22::INSTR|Agilent VISA|viRead|Simulated Instruments,34401A,0,1|VI_SUCCESS|");
				}
				// An index above 0 leaves room for the viWrite row, which has to come earlier.
				Assert.True(read > 0, "no traced viRead of the example");
				// The viWrite row must lie between index 0 and read-1, so the write is listed
				// before the read.
				Assert.InRange(m.LastRow("|Examples.exe|GPIB0::22::INSTR|Agilent VISA|viWrite|*IDN?.|VI_SUCCESS|"), 0, read - 1);

				// Focusing and selecting the row fills the detail group box and the parameter
				// list.
				m.Rows.Items[read].Focused = true;
				m.Rows.Items[read].Selected = true;
				Assert.Contains("Process ID: " + child + ";", ((GroupBox)Monitor.Field(m.Control, "m_functionDetailGroupBox")).Text);
				// A parameter row reads name, then direction with type, then value; the fourth row
				// holds the out count.
				Assert.Equal("retCount|out: ViUInt32|38", Monitor.Texts(m.Parameters.Items[3]));
				// Selecting the second parameter fills the out buffer view that is checked next.
				m.Parameters.Items[1].Focused = true;
				m.Parameters.Items[1].Selected = true;
				ListView buffer = (ListView)Monitor.Field(m.Control, "m_outBufferListView");
				// The first row shows eight bytes per row, so five rows hold 33 to 40 bytes, which
				// agrees with the count of 38.
				Assert.Equal(5, buffer.Items.Count);
				// A buffer row reads offset, the bytes in hex, then the same bytes as text.
				Assert.Equal("00000000| 53 69 6D 75 6C 61 74 65|Simulate", Monitor.Texts(buffer.Items[0]));

				// Stopped, the program's calls send nothing.
				int rows = m.Rows.Items.Count, sent = -1;
				// sent starts at -1, so at least one run happens. A run in which the child still
				// sent events is tried again, up to three times, because another monitor may have
				// turned tracing back on.
				for (int run = 0; run < 3 && sent != 0; run++)
				{
					m.Control.StopButtonClicked();
					Assert.True(Monitor.PumpUntil(() => !Monitor.Tracing, 5000));
					child = Monitor.RunExample("011 GPIB0::22::INSTR", counter);
					// RunExample returns only once the counter's figure for the child stops
					// changing, so this count covers all the child's events.
					sent = counter.From(child);
				}
				Assert.Equal(0, sent);
				// No rows were added while tracing was stopped.
				Assert.Equal(rows, m.Rows.Items.Count);
				// The not-connected handler never fired during either phase.
				Assert.False(m.NotConnected);
			}
		}

		[Fact]
		public void StartAndStopSetTheTraceFlagInTheSharedTraceMemory()
		{
			// This is the same per-machine memory that Monitor.Tracing reads.
			string shm = "/dev/shm/Agilent_Shared_Trace_Memory_{924EF5BF-0D81-4b68-8814-362239404D5C}";
			using (Monitor m = new Monitor())
			{
				m.Control.RunButtonClicked();
				// No messages are handled during the pause, so the test passes only if the flag is
				// written without the help of a window message.
				Thread.Sleep(300);
				byte[] mem = File.ReadAllBytes(shm);
				// The first four bytes, read as an Int32, must hold this header value; the byte at
				// offset 4 is the enable flag.
				Assert.Equal(20020226, BitConverter.ToInt32(mem, 0));
				Assert.Equal(1, mem[4]);
				m.Control.StopButtonClicked();
				Thread.Sleep(300);
				Assert.Equal(0, File.ReadAllBytes(shm)[4]);
			}
		}

		[Fact]
		public void OnlyEnabledLayersAndKnownDriverCommandsAreShown()
		{
			using (Monitor m = new Monitor())
			using (TracedLibrary visaCom = new TracedLibrary("VisaCom"))
			using (TracedLibrary sicl = new TracedLibrary("Agilent SICL Top"))
			{
				m.Control.RunButtonClicked();
				visaCom.ViWrite(100);                    // VisaCom is not traced by default
				// The two tulip_docmd entries differ only in their cmd value and timestamp, and a
				// single row is expected, so one of the two commands is not shown.
				string cmd = TracedLibrary.Param("cmd", "int", true, false, TracedLibrary.Value("999"));
				sicl.Send(20, TracedLibrary.Method("Method_Enter", "sicl:x:tulip_docmd", 200), cmd);
				cmd = TracedLibrary.Param("cmd", "int", true, false, TracedLibrary.Value("1"));
				sicl.Send(20, TracedLibrary.Method("Method_Enter", "sicl:x:tulip_docmd", 300), cmd);
				// Of the four events sent, the VisaCom entry and exit pair and one docmd entry
				// leave no row.
				Assert.Single(m.Rows.Items);
				// The layer "Agilent SICL Top" is shown as SICL.
				Assert.Contains("|SICL|sicl:x:tulip_docmd|", Monitor.Texts(m.Rows.Items[0]));
			}
		}

		// An event manager as one with no event server behind it: every call fails.
		sealed class NoServer : IIviEventManager
		{
			public void GetEventSourceLocations(ref string[] hostNames, ref int[] processIds, ref string[] subsystemNames,
				ref string[] roleNames, ref string[] userStatus, ref int[] sourceIds) { throw new COMException(); }
			public void GetEventSourceInfo(int sourceId, ref IviEventEntry[] events, ref IviEventServerLatencyEnum[] latencies,
				ref bool[] enableControlFlags, ref bool[] readableFlags) { throw new COMException(); }
		}

		[Fact]
		public void StopWithoutAnEventServerIsTakenOnce()
		{
			FieldInfo manager = typeof(EventServer).GetField("m_IEM", BindingFlags.NonPublic | BindingFlags.Static);
			manager.SetValue(null, new NoServer());
			try
			{
				using (Monitor m = new Monitor())
				{
					Assert.True(m.NotConnected);
					// Even without a connection, the stop signal must be consumed: the test waits
					// until m_stopEvent is no longer set.
					m.Control.StopButtonClicked();
					ManualResetEvent stop = (ManualResetEvent)Monitor.Field(m.Control, "m_stopEvent");
					Assert.True(Monitor.PumpUntil(() => !stop.WaitOne(0), 5000), "the stop signal is never taken");
				}
			}
			finally
			{
				// The field is set back to null, not to a saved manager, so later tests start with
				// it unset.
				manager.SetValue(null, null);
			}
		}

		// An event server that refuses the monitor's sink.
		sealed class RefusesSinks : IIviEventServer
		{
			public void ConnectSink(IIviEventCallback callback, string hostName, int processId, string subsystemName,
				string roleName, string viewName, ref IviEventEntry[] interestedEvents, ref int cookie) { throw new COMException(); }
			public void DisconnectSink(int cookie) { }
			public void ChangeMySourceEventLevel(int cookie, IviEventServerLevelVectorEnum levelVector) { }
			public void ConnectSource(IIviEventSource source, string hostName, int processId, string subsystemName, string roleName,
				string viewName, ref IviEventEntry[] events, ref IviEventServerLatencyEnum[] latencies, ref bool[] orders, ref bool[] logs, ref int cookie) { }
			public void DisconnectSource(int cookie) { }
			public void SendEvent(int eventCode, string description, int cookie) { }
			public void SendEventEx(int eventFlags, int eventCode, string description, ref string[] args, int cookie) { }
		}

		[Fact]
		public void ASinkRefusedByTheEventServerStillEndsAtExit()
		{
			new EventSource();   // the sources keep the real server
			// The real server is kept so that the finally block can restore it.
			FieldInfo server = typeof(EventServer).GetField("m_IES", BindingFlags.NonPublic | BindingFlags.Static);
			object real = server.GetValue(null);
			server.SetValue(null, new RefusesSinks());
			try
			{
				using (Monitor m = new Monitor())
				{
					Assert.True(m.NotConnected);
					// Exit must set m_threadExitingEvent even though the sink never connected.
					m.Control.ExitMenuItemClicked();
					ManualResetEvent exiting = (ManualResetEvent)Monitor.Field(m.Control, "m_threadExitingEvent");
					Assert.True(Monitor.PumpUntil(() => exiting.WaitOne(0), 5000), "the sink thread never ends");
				}
			}
			finally
			{
				server.SetValue(null, real);
			}
		}

		[Fact]
		public void AnEmptyCallbackDoesNotBlockTheEventsAfterIt()
		{
			// The sink is used on its own, without a monitor, and counts each OnEventArrive.
			EventSink sink = new EventSink();
			int arrived = 0;
			sink.OnEventArrive += delegate { arrived++; };
			sink.ConnectSink();
			try
			{
				// Calls the callback directly with a null entry, as an empty delivery.
				sink.EventCallback(null);
				// The events are sent from another thread, so a blocked callback shows as a Join
				// timeout instead of hanging the test.
				Thread t = new Thread(() =>
				{
					using (TracedLibrary visa = new TracedLibrary("Agilent VISA"))
						visa.ViWrite(500);
				});
				t.Start();
				Assert.True(t.Join(5000), "the second callback blocked");
				// ViWrite sends an entry event and an exit event; two arrivals are expected in
				// all.
				Assert.Equal(2, arrived);
			}
			finally
			{
				// Disconnects even when an assertion fails.
				sink.DisconnectSink();
			}
		}
	}

	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards. So each test gets its
	/// own empty folder, which is then deleted with everything in it.
	/// </summary>
	[Collection("IOMonitor")]
	public class TraceFileTests : IDisposable
	{
		readonly string m_dir = Path.Combine(Path.GetTempPath(), "p032-" + Guid.NewGuid().ToString("N"));

		public TraceFileTests() { Directory.CreateDirectory(m_dir); }
		public void Dispose() { Directory.Delete(m_dir, true); }

		/// <summary>
		/// Holds one viRead as an entry event and its exit event, plus one SICL Bottom call logged
		/// as a single complete event, all with the same timestamp.
		/// </summary>
		const string Trace = @"<?xml version=""1.0""?>
<TraceSessionDump><TraceApp>IOMonitor</TraceApp><Date>today</Date><TraceList>
<Method_Enter TraceSource=""Agilent VISA"" MethodName=""viRead"" Timestamp=""10:00:00.100"" AppName=""app.exe"" ThreadID=""1"" ProcessID=""9"" Address=""TCPIP0::dmm::INSTR"" ParamCount=""3"">
  <Parameter Name=""vi"" RetVal=""False"" InParam=""True"" OutParam=""False"" ParamType=""ViSession""><Element Value=""5""/></Parameter>
  <Parameter Name=""status"" RetVal=""True"" InParam=""False"" OutParam=""True"" ParamType=""ViStatus""></Parameter>
  <Parameter Name=""buf"" RetVal=""False"" InParam=""False"" OutParam=""True"" ParamType=""array_byte""></Parameter>
</Method_Enter>
<Method_Exit TraceSource=""Agilent VISA"" MethodName=""viRead"" Timestamp=""10:00:00.100"" AppName=""app.exe"" ThreadID=""1"" ProcessID=""9"" Address=""TCPIP0::dmm::INSTR"" ParamCount=""3"" ElapsedNS=""1500000"" HRESULT=""0"">
  <Parameter Name=""status"" RetVal=""True"" InParam=""False"" OutParam=""True"" ParamType=""ViStatus""><Element Value=""-1073807339""/></Parameter>
  <Parameter Name=""buf"" RetVal=""False"" InParam=""False"" OutParam=""True"" ParamType=""array_byte""><Element BinHexValue=""2B312E3233450A""/></Parameter>
</Method_Exit>
<Method_Complete TraceSource=""Agilent SICL Bottom"" MethodName=""iwrite"" Timestamp=""10:00:00.100"" AppName=""app.exe"" ThreadID=""1"" ProcessID=""9"" Address=""gpib0,7"" ParamCount=""1"" ElapsedNS=""2000000"">
  <Parameter Name=""id"" RetVal=""False"" InParam=""True"" OutParam=""False"" ParamType=""INST""><Element Value=""3""/></Parameter>
</Method_Complete>
</TraceList></TraceSessionDump>";

		[Fact]
		public void ASavedTraceLoadsWithItsRowsAndDetails()
		{
			string file = Path.Combine(m_dir, "trace.xml");
			File.WriteAllText(file, Trace);
			using (Monitor m = new Monitor())
			{
				m.Control.LoadFromFile(file);
				// The viRead exit merges into its entry, so three events give two rows.
				Assert.Equal(2, m.Rows.Items.Count);             // two rows of one millisecond
				// The status shows by its name, and ElapsedNS 1500000 shows as 1.500, the
				// nanoseconds divided by 1,000,000.
				Assert.Equal("10:00:00.100|app.exe|TCPIP0::dmm::INSTR|Agilent VISA|viRead|+1.23E.|VI_ERROR_TMO|1.500", Monitor.Texts(m.Rows.Items[0]));
				// Agilent SICL Bottom shows as SICL Detail. The call has no status parameter and
				// its status column reads 0, and ElapsedNS 2000000 gives 2.000.
				Assert.Equal("10:00:00.100|app.exe|gpib0,7|SICL Detail|iwrite||0|2.000", Monitor.Texts(m.Rows.Items[1]));
				m.Rows.Items[0].Focused = true;
				m.Rows.Items[0].Selected = true;
				// The value of vi comes from the entry event, since the exit event does not repeat
				// that parameter.
				Assert.Equal("vi|in: ViSession|5", Monitor.Texts(m.Parameters.Items[0]));
			}
		}

		[Fact]
		public void SavingWritesAFileThatLoadsBackTheSameRows()
		{
			string file = Path.Combine(m_dir, "trace.xml"), saved = Path.Combine(m_dir, "saved.xml");
			File.WriteAllText(file, Trace);
			using (Monitor m = new Monitor())
			{
				m.Control.LoadFromFile(file);
				string[] before = { Monitor.Texts(m.Rows.Items[0]), Monitor.Texts(m.Rows.Items[1]) };
				// The display is then cleared, which must leave the list blank, and the saved file
				// is loaded; its rows must match the originals text for text.
				m.Control.SaveToFile(saved);
				m.Control.ClearDisplayMenuItemClicked();
				Assert.True(m.Control.MainListViewBlank);
				m.Control.LoadFromFile(saved);
				Assert.Equal(before, new[] { Monitor.Texts(m.Rows.Items[0]), Monitor.Texts(m.Rows.Items[1]) });
			}
		}

		// A call whose out-only buffer is a list of values: the values come with the exit event.
		const string OutArrayTrace = @"<?xml version=""1.0""?>
<TraceSessionDump><TraceApp>IOMonitor</TraceApp><Date>today</Date><TraceList>
<Method_Enter TraceSource=""Agilent VISA"" MethodName=""viMoveIn32"" Timestamp=""10:00:00.100"" AppName=""app.exe"" ThreadID=""1"" ProcessID=""9"" Address=""VXI0::24::INSTR"" ParamCount=""2"">
  <Parameter Name=""vi"" RetVal=""False"" InParam=""True"" OutParam=""False"" ParamType=""ViSession""><Element Value=""5""/></Parameter>
  <Parameter Name=""buf32"" RetVal=""False"" InParam=""False"" OutParam=""True"" ParamType=""array_int32""></Parameter>
</Method_Enter>
<Method_Exit TraceSource=""Agilent VISA"" MethodName=""viMoveIn32"" Timestamp=""10:00:00.100"" AppName=""app.exe"" ThreadID=""1"" ProcessID=""9"" Address=""VXI0::24::INSTR"" ParamCount=""2"" ElapsedNS=""1000000"" HRESULT=""0"">
  <Parameter Name=""buf32"" RetVal=""False"" InParam=""False"" OutParam=""True"" ParamType=""array_int32""><Element Value=""7""/><Element Value=""8""/></Parameter>
</Method_Exit>
</TraceList></TraceSessionDump>";

		[Fact]
		public void SavingKeepsTheValuesOfAnOutOnlyBuffer()
		{
			string file = Path.Combine(m_dir, "trace.xml"), saved = Path.Combine(m_dir, "saved.xml");
			File.WriteAllText(file, OutArrayTrace);
			using (Monitor m = new Monitor())
			{
				m.Control.LoadFromFile(file);
				// The save is made while the control is alive; the file is read only after the
				// Monitor is disposed.
				m.Control.SaveToFile(saved);
			}
			// The expected form has a space before "/>", which the input text lacks, so the match
			// shows the value was written by the save.
			Assert.Contains("<Element Value=\"7\" />", File.ReadAllText(saved));
		}

		// A saved call whose in/out parameters hold both sides.
		const string InOutTrace = @"<?xml version=""1.0""?>
<TraceSessionDump><TraceApp>IOMonitor</TraceApp><Date>today</Date><TraceList>
<Method_Complete TraceSource=""Agilent VISA"" MethodName=""viBufIO"" Timestamp=""10:00:00.100"" AppName=""app.exe"" ThreadID=""1"" ProcessID=""9"" Address=""GPIB0::22::INSTR"" ParamCount=""2"" ElapsedNS=""1000000"">
  <Parameter Name=""count"" RetVal=""False"" InParam=""True"" OutParam=""True"" ParamType=""ViUInt32""><InValue><Element Value=""5""/></InValue><OutValue><Element Value=""7""/></OutValue></Parameter>
  <Parameter Name=""buf"" RetVal=""False"" InParam=""True"" OutParam=""True"" ParamType=""array_byte""><InValue><Element BinHexValue=""41""/></InValue><OutValue><Element BinHexValue=""42""/></OutValue></Parameter>
</Method_Complete>
</TraceList></TraceSessionDump>";

		[Fact]
		public void ALoadedInOutParameterKeepsItsInAndOutValues()
		{
			string file = Path.Combine(m_dir, "trace.xml");
			File.WriteAllText(file, InOutTrace);
			using (Monitor m = new Monitor())
			{
				m.Control.LoadFromFile(file);
				m.Rows.Items[0].Focused = true;
				m.Rows.Items[0].Selected = true;
				// An inout value shows as in/out, here 5/7.
				Assert.Equal("count|inout: ViUInt32|5/7", Monitor.Texts(m.Parameters.Items[0]));
				m.Parameters.Items[1].Focused = true;
				m.Parameters.Items[1].Selected = true;
				// The in and out buffer views each show their own side, starting with 41 and 42.
				Assert.StartsWith("00000000| 41 ", Monitor.Texts(((ListView)Monitor.Field(m.Control, "m_inBufferListView")).Items[0]));
				Assert.StartsWith("00000000| 42 ", Monitor.Texts(((ListView)Monitor.Field(m.Control, "m_outBufferListView")).Items[0]));
			}
		}

		[Fact]
		public void SavingToAFolderThatIsNotThereFails()
		{
			File.WriteAllText(Path.Combine(m_dir, "trace.xml"), Trace);
			using (Monitor m = new Monitor())
			{
				m.Control.LoadFromFile(Path.Combine(m_dir, "trace.xml"));
				// ThrowsAny also accepts subclasses of IOException, such as
				// DirectoryNotFoundException.
				Assert.ThrowsAny<IOException>(() => m.Control.SaveToFile(Path.Combine(m_dir, "missing", "saved.xml")));
			}
		}

		[Fact]
		public void TheLogStopsGrowingAtItsSizeLimitAndLoadsBack()
		{
			string log = Path.Combine(m_dir, "log.xml");
			using (Monitor m = new Monitor())
			using (TracedLibrary visa = new TracedLibrary("Agilent VISA"))
			{
				string[] names = new string[0];
				bool[] flags = new bool[0];
				// Fills the empty arrays with the control's layer names and their enable flags.
				m.Control.TraceLayerState(ref names, ref flags);
				// Passes the layers back unchanged, with a copy of their flags, together with the
				// test's option values.
				m.Control.TraceOptionsChanged((bool[])flags.Clone(), names, 100, 2, false, true, 64);
				// Points the log at the test folder before tracing starts.
				m.Control.SaveLogToFile(true, log);
				m.Control.RunButtonClicked();
				// Sends twenty viWrite calls, each an entry and an exit, with timestamps
				// 1000000000 apart.
				for (int i = 1; i <= 20; i++)
					visa.ViWrite(i * 1000000000L);
				// All twenty calls appear on screen even though the log stops growing.
				Assert.Equal(20, m.Rows.Items.Count);
				m.Control.ExitMenuItemClicked();
			}
			long size = new FileInfo(log).Length;
			Assert.InRange(size, 2000, 4000);
			using (Monitor m = new Monitor())
			{
				m.Control.LoadFromFile(log);
				// Loading the capped log gives between 2 and 10 rows, fewer than the 20 shown
				// live.
				Assert.InRange(m.Rows.Items.Count, 2, 10);
				// The earliest logged call is a complete viWrite: its data comes from the entry,
				// its status from the exit, and ElapsedNS 2500000 shows as 2.500.
				Assert.EndsWith("|viWrite|*IDN?.|VI_SUCCESS|2.500", Monitor.Texts(m.Rows.Items[0]));
			}
		}
	}
}
