/*
 * Checks TraceEventCollection against event XML built with TracedLibrary's helpers. Entry events
 * become rows named by their layer, and an older entry is inserted before newer ones. An exit
 * merges into its entry, or is dropped when no entry matches.
 */
using Agilent.TMFramework.InstrumentIO.Tracing;
using Xunit;

namespace Tests.P032
{
	// Unpacking of live VISA/SICL event XML into rows and the merging of exit into entry events.
	public class UnpackTests
	{
		/// <summary>
		/// Builds the event info that the collection reads: an event code and a role name whose
		/// part after "|" names the layer.
		/// </summary>
		static IviEventInfo Info(int code, string layer)
		{
			IviEventInfo info = new IviEventInfo();
			info.m_eventCode = code;
			info.m_roleName = "app|" + layer;
			return info;
		}

		static readonly string[] EntryParams = {
			TracedLibrary.Param("id", "INST", true, false, TracedLibrary.Value("3")),
			TracedLibrary.Param("buf", "array_byte", true, false, TracedLibrary.BinHex("0D0A41")),
			TracedLibrary.Param("status", "ViStatus", false, true, "", true) };

		[Fact]
		public void EntryEventsBecomeRowsNamedByTheirLayer()
		{
			TraceEventCollection c = new TraceEventCollection();
			int pos = -1;
			c.Add(TracedLibrary.Method("Method_Enter", "iwrite", 5000), EntryParams, Info(20, "Agilent SICL Top"), ref pos);
			Assert.Equal(0, pos);
			// Columns 1 to 7 are app, address, layer, method, data, status and elapsed; the app
			// comes from the XML's AppName, not from the role name.
			Assert.Equal("demo.exe|GPIB0::22::INSTR|SICL|iwrite|..A|--|0", string.Join("|", c.Item(0).ListViewItem, 1, 7));
			c.Add(TracedLibrary.Method("Method_Enter", "iwrite", 6000), EntryParams, Info(20, "Agilent SICL Bottom"), ref pos);
			Assert.Equal("SICL Detail", c.Item(1).ListViewItem[3]);
			bool[] more = null;
			// The array_byte parameter is shown as byte[] with its direction.
			Assert.Equal("in: byte[]", c.Item(0).GetParamEntries(ref more)[1][1]);
		}

		[Fact]
		public void AnOlderEntryIsPlacedBeforeNewerOnes()
		{
			TraceEventCollection c = new TraceEventCollection();
			int pos = -1;
			c.Add(TracedLibrary.Method("Method_Enter", "second", 2000000000), EntryParams, Info(20, "Agilent VISA"), ref pos);
			// Although added second, this older entry is placed at index 0.
			c.Add(TracedLibrary.Method("Method_Enter", "first", 1000000000), EntryParams, Info(20, "Agilent VISA"), ref pos);
			Assert.Equal(0, pos);
			Assert.Equal("first", c.Item(0).ApiName);
		}

		[Fact]
		public void AnExitMergesIntoItsEntryAndAnUnmatchedExitIsDropped()
		{
			TraceEventCollection c = new TraceEventCollection();
			int pos = -1;
			c.Add(TracedLibrary.Method("Method_Enter", "viRead", 7000), EntryParams, Info(20, "Agilent VISA"), ref pos);
			string[] exit = { TracedLibrary.Param("status", "ViStatus", false, true, TracedLibrary.Value("-1073807339"), true) };
			IEventData merged = c.AddMerge(TracedLibrary.Method("Method_Exit", "viRead", 7000, " ElapsedNS=\"3000000\""), exit, Info(22, "Agilent VISA"), ref pos);
			Assert.Equal(0, pos);
			Assert.True(merged.IsMergedData);
			// ElapsedNS 3000000 shows as 3.000, next to the status by its name.
			Assert.Equal("VI_ERROR_TMO|3.000", string.Join("|", merged.ListViewItem, 6, 2));

			// This exit differs from the entry in timestamp and event code, so nothing merges: the
			// result is null, pos is -1 and the count stays 1.
			Assert.Null(c.AddMerge(TracedLibrary.Method("Method_Exit", "viRead", 8000), exit, Info(21, "Agilent VISA"), ref pos));
			Assert.Equal(-1, pos);
			Assert.Equal(1, c.Count);
		}
	}
}
