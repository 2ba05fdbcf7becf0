/*
 * Exercises the results framework, where static Results calls open a record, add values,
 * conditions and limit checks at a current field path, and publish it to each listener in
 * Results.Listeners. Capture keeps published records in memory. Other tests attach text, table,
 * store and trace listeners, replay a stored file, and reach private manager state by reflection.
 * Results is shared static state, so most tests reset the current field to "/" first and clean up
 * the listeners they add.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using Agilent.TMFramework.ResultsManagement;
using Xunit;

namespace Tests.P018
{
    // Keeps every record published while it is in Results.Listeners.
    class Capture : ResultsListener, IDisposable
    {
        public List<ResultsRecord> Records = new List<ResultsRecord>();
        /// <summary>
        /// Resetting to the root first keeps a path left by an earlier test from nesting the new
        /// record.
        /// </summary>
        public Capture() { Results.SetCurrentField("/"); Results.Listeners.Add(this); }
        /// <summary>
        /// Reclaim is cleared before the record is kept; the asserts read these records after
        /// Publish has returned.
        /// </summary>
        public override void Publish(ResultsRecord record) { record.Reclaim = false; Records.Add(record); }
        /// <summary>
        /// The explicit Dispose removes the capture from the listeners at the end of each using
        /// block.
        /// </summary>
        void IDisposable.Dispose() { Results.Listeners.Remove(this); }
    }

    /// <summary>
    /// One named xUnit collection keeps these tests from running in parallel on the shared Results
    /// state.
    /// </summary>
    [Collection("Results")]
    public class ResultsTests
    {
        /// <summary>
        /// A GUID per call keeps temp files from different tests apart.
        /// </summary>
        static string Temp(string name) { return Path.Combine(Path.GetTempPath(), "p018-" + Guid.NewGuid().ToString("N") + name); }

        [Fact]
        public void RecordWithNestedFieldsAndLimitsIsPublished()
        {
            using (Capture c = new Capture())
            {
                Results.OpenMeasurementRecord("Gain", 12.5, SiPrefix.none, "dB", 3);
                // The path is relative to the open record, so this creates Setup with a Band
                // subfield.
                Results.AddValue("Setup/Band", "L", StringFormats.None);
                Results.AddLimitsCheck(10.0, 15.0, ResultsComparison.Inclusive, ResultsJudgment.Pass);
                Assert.Equal("/Measurement", Results.CurrentField);
                Results.Publish();
                // Publish closes the record and puts the current field back at the root.
                Assert.Equal("/", Results.CurrentField);

                ResultsRecord r = Assert.Single(c.Records);
                Assert.Equal("Measurement", r.Name);
                Assert.Equal("Gain", r["Name"].Value);
                Assert.Equal(12.5, r["Value"].ToDouble());
                Assert.Equal("L", r["Setup"].Subfields["Band"].Value);
                Assert.Equal(ResultsJudgment.Pass, r["Limits"].Subfields["Judgment"].Value);
                // Fields stay in the order they were added.
                Assert.Equal(new[] { "Name", "Value", "Setup", "Limits" }, Names(r.Fields));
            }
        }

        [Fact]
        public void ValueBelowOneShowsItsSignificantDigits()
        {
            using (Capture c = new Capture())
            {
                Results.OpenMeasurementRecord("R", 10.2, SiPrefix.kilo, "Ohm", 4);
                Results.AddCondition("Load", 0.5, SiPrefix.none, "A", 2);
                Results.Publish();
                string text = Assert.Single(c.Records).ToString(true);
                // Worked value: 10.2 with the kilo prefix prints as 0.0102 kiloOhm, padded to four
                // significant digits as 0.01020; 0.5 with 2 prints as 0.50.
                Assert.Contains("0.01020 kiloOhm", text);
                Assert.Contains("0.50 A", text);
            }
        }

        [Fact]
        public void BooleanAndEnumValuesPrintOnce()
        {
            using (Capture c = new Capture())
            {
                Results.OpenRecord("Flags");
                Results.AddCondition("Relay", true);
                Results.AddCondition("Verdict", ResultsJudgment.Pass);
                Results.Publish();
                // ToString(false) gives the compact brace form, and each bool or enum value
                // appears once as Value=.
                Assert.Equal("{Condition={Value=True; Name=\"Relay\"}; Condition={Value=Pass; Name=\"Verdict\"}}",
                    Assert.Single(c.Records).ToString(false));
            }
        }

        static string[] Names(ResultFieldList list)
        {
            List<string> names = new List<string>();
            foreach (ResultField f in list) names.Add(f.Name);
            return names.ToArray();
        }

        [Fact]
        public void TextWriterWritesMatchingRecordsInItsFormat()
        {
            string file = Temp(".txt");
            // Only Measurement records match, written with the "{Name}={Value}" pattern, so the
            // Other record is left out.
            TextWriterListener text = new TextWriterListener(file, "{Name}={Value}", "Measurement");
            Results.SetCurrentField("/");
            Results.Listeners.Add(text);
            try
            {
                Results.OpenMeasurementRecord("R1", 42, IntegerFormats.None, 0);
                Results.Publish();
                Results.OpenRecord("Other");
                Results.AddValue("Name", "skipped", StringFormats.None);
                Results.Publish();
            }
            finally
            {
                Results.Listeners.Remove(text);
                // Close comes before the file is read, so the written line is on disk.
                text.Close();
            }
            Assert.Equal(new[] { "R1=42" }, File.ReadAllLines(file));
            File.Delete(file);
        }

        [Fact]
        public void StoredFileReplaysIntoTableWithSameRows()
        {
            string file = Temp(".xml");
            BackstoreListener store = new BackstoreListener(file);
            ResultsTableListener live = new ResultsTableListener();
            // Only Measurement records become rows; the start and end test records add none.
            live.CaptureRecordKind = "Measurement";
            // The table is taken before publishing and fills as records arrive.
            DataTable liveTable = live.GetDataTable((ResultsTableRecordMatch[])null);
            Results.SetCurrentField("/");
            Results.Listeners.Add(store);
            Results.Listeners.Add(live);
            try
            {
                // The returned id lets the end record refer back to this start record.
                ResultsRecordId id = Results.OpenStartTestRecord("T");
                Results.Publish();
                foreach (double v in new[] { 1.5, -2.25 })
                {
                    // The sleeps put about 200 ms between stored record times.
                    System.Threading.Thread.Sleep(200);
                    Results.OpenMeasurementRecord("M", v, SiPrefix.milli, "V", 2);
                    Results.AddCondition("Temp", 25L, IntegerFormats.None, 0);
                    Results.Publish();
                }
                Results.OpenEndTestRecord(id, ResultsExecutionStatus.Complete);
                Results.Publish();
            }
            finally
            {
                Results.Listeners.Remove(store);
                Results.Listeners.Remove(live);
                store.Close();
            }

            ResultsTableListener replayed = new ResultsTableListener();
            replayed.CaptureRecordKind = "Measurement";
            DataTable table = replayed.GetDataTable((ResultsTableRecordMatch[])null);
            Stopwatch watch = Stopwatch.StartNew();
            // Replay feeds the stored records to the given listeners.
            new BackstoreListener().Replay(file, new ResultsListener[] { replayed }, true);

            // the records keep their stored times, and the replay keeps the gaps between them
            Assert.True(watch.ElapsedMilliseconds >= 350, watch.ElapsedMilliseconds + " ms");
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(liveTable.Columns.Count, table.Columns.Count);
            // Columns before index 2 stay out of the cell comparison, and Time is checked on its
            // own below.
            for (int i = 0; i < 2; i++)
                for (int col = 2; col < table.Columns.Count; col++)
                    Assert.Equal(Convert.ToString(liveTable.Rows[i][col]), Convert.ToString(table.Rows[i][col]));
            Assert.Equal("-2.25", Convert.ToString(table.Rows[1]["Value.Value"]));
            Assert.Equal(liveTable.Rows[1]["Time"], table.Rows[1]["Time"]);
            File.Delete(file);
        }

        [Fact]
        public void StoreKeepsRecordsPublishedAfterReset()
        {
            string file = Temp(".xml");
            BackstoreListener store = new BackstoreListener(file);
            Results.SetCurrentField("/");
            Results.Listeners.Add(store);
            try
            {
                // Reset comes before publishing, and the record published after it must still
                // reach the file.
                store.Reset();
                Results.OpenMeasurementRecord("M", 1.5, SiPrefix.none, "V", 2);
                Results.Publish();
            }
            finally
            {
                Results.Listeners.Remove(store);
                store.Close();
            }
            Assert.Contains("<Measurement", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void TraceStoreAppendsToAnExistingFileWithoutASecondPreamble()
        {
            string file = Temp(".log");
            // The type is not public, so it is looked up by name and built with Activator.
            Type type = typeof(Results).Assembly.GetType("Agilent.TMFramework.ResultsManagement.TraceBackStoreListener");
            foreach (string line in new[] { "first", "second" })
            {
                TraceListener trace = (TraceListener)Activator.CreateInstance(type, file);
                // With Overwrite false, the second instance appends, and the file must hold only
                // the two lines with no second preamble.
                type.GetProperty("Overwrite").SetValue(trace, false);
                trace.WriteLine(line);
                trace.Close();
            }
            Assert.Equal("first" + Environment.NewLine + "second" + Environment.NewLine, File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void TraceStoreWriteRacingCloseDoesNotThrow()
        {
            string file = Temp(".log");
            Type type = typeof(Results).Assembly.GetType("Agilent.TMFramework.ResultsManagement.TraceBackStoreListener");
            TraceListener trace = (TraceListener)Activator.CreateInstance(type, file);
            trace.WriteLine("first");
            Exception error = null;
            System.Threading.Thread writer = new System.Threading.Thread(() => { try { trace.WriteLine("second"); } catch (Exception e) { error = e; } });
            // While the test holds the listener's lock, the loop waits up to 100 × 10 ms for the
            // writer to block. Close then runs with that write pending, and the write must not
            // throw once it proceeds.
            lock (trace)
            {
                writer.Start();
                for (int i = 0; i < 100 && writer.ThreadState != System.Threading.ThreadState.WaitSleepJoin; i++) System.Threading.Thread.Sleep(10);
                trace.Close();
            }
            writer.Join();
            Assert.Null(error);
            File.Delete(file);
        }

        [Fact]
        public void OpenFieldWaitsForTheResultsLock()
        {
            const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance;
            // Reflection reaches the non-public manager and the object it uses as its lock.
            object manager = typeof(Results).GetProperty("Manager", any).GetValue(null);
            object criticalSection = manager.GetType().GetField("m_criticalSection", any).GetValue(manager);
            Results.SetCurrentField("/");
            System.Threading.Thread opener = new System.Threading.Thread(() => manager.GetType().GetMethod("OpenField").Invoke(manager, new object[] { "/Opened" }));
            lock (criticalSection)
            {
                opener.Start();
                // While the lock is held, OpenField must still be waiting after 300 ms.
                Assert.False(opener.Join(300));
            }
            opener.Join();
            Assert.Equal("/Opened", Results.CurrentField);
            // Publishing the opened field leaves the root current for later tests.
            Results.Publish("/Opened");
        }

        [Fact]
        public void PathsResolveRelativeAndBackupBeyondRootFails()
        {
            Results.SetCurrentField("/A/B");
            // Relative to /A/B, ".." goes up to /A and then C is entered, giving /A/C.
            Results.SetCurrentField("../C");
            Assert.Equal("/A/C", Results.CurrentField);
            Results.SetCurrentField("/");
            // From the root, X goes to /X, the first ".." back to /, and the second would pass the
            // root.
            ArgumentException e = Assert.Throws<ArgumentException>(() => Results.SetCurrentField("X/../.."));
            Assert.StartsWith("The field path backs up beyond the root.", e.Message);
            Assert.Throws<ArgumentException>(() => Results.SetCurrentField("A//B"));
            // The rejected paths leave the current field at the root.
            Assert.Equal("/", Results.CurrentField);
            // Publishing /A and /X closes what the path calls above left open.
            Results.Publish("/A");
            Results.Publish("/X");
        }

        [Theory]
        [InlineData(ResultsThresholdComparison.GreaterThanOrEqual, ResultsComparison.InsideMinInclusiveMaxInclusive)]
        [InlineData(ResultsThresholdComparison.GreaterThan, ResultsComparison.InsideMinExclusiveMaxInclusive)]
        public void ThresholdIsNormalisedToItsRange(ResultsThresholdComparison comparison, ResultsComparison expected)
        {
            using (Capture c = new Capture())
            {
                Results.OpenMeasurementRecord("T", 3.0, SiPrefix.none, "", 0);
                Results.AddLimitsCheck(2.0, comparison, ResultsJudgment.Pass);
                // Opening L while T is open nests it. The first Publish closes L and the second
                // closes T, so the records arrive L before T.
                Results.OpenMeasurementRecord("L", 3, IntegerFormats.None, 0);
                Results.AddLimitsCheck(2L, comparison, ResultsJudgment.Pass);
                Results.Publish();
                Results.Publish();
                foreach (ResultsRecord r in c.Records)
                {
                    ResultFieldList normalized = r["Limits"].Subfields["Normalized"].Subfields;
                    Assert.Equal(expected, normalized["Comparison"].Value);
                }
                Assert.Equal(new[] { "L", "T" }, Array.ConvertAll(c.Records.ToArray(), r => (string)r["Name"].Value));
            }
        }

        /// <summary>
        /// One public field and one computed property, both expected as subfields.
        /// </summary>
        public class Probe { public int Count = 2; public string Label { get { return "p" + Count; } } }

        [Fact]
        public void ObjectValueIsSplitIntoFieldsAndProperties()
        {
            using (Capture c = new Capture())
            {
                Results.OpenRecord("Obj");
                Results.AddValue("Probe", new Probe());
                Results.Publish();
                ResultFieldList value = Assert.Single(c.Records)["Probe"].Subfields;
                Assert.Equal(2, value["Count"].Value);
                Assert.Equal("p2", value["Label"].Value);
            }
        }

        [Fact]
        public void SelectFiltersByNameWildcardAndExclusion()
        {
            using (Capture c = new Capture())
            {
                Results.OpenRecord("Sel");
                Results.AddValue("Va", 1L, IntegerFormats.None, 0);
                Results.AddValue("Vb", 2L, IntegerFormats.None, 0);
                Results.AddValue("Other", 3L, IntegerFormats.None, 0);
                Results.AddValue("Va", 4L, IntegerFormats.None, 0);
                Results.Publish();
                ResultsRecord r = Assert.Single(c.Records);
                // The array form matches names: "V?" gives Va and Vb, with the repeated Va being
                // one field. With exclusion set, the names not matching "V*" leave Other.
                Assert.Equal(new[] { "Va", "Vb" }, Names(r.Select(new[] { "V?" })));
                Assert.Equal(new[] { "Other" }, Names(r.Select(new[] { "V*" }, true)));
                // The single-string overload gives nothing for the same pattern.
                Assert.Empty(Names(r.Select("V?")));
                // A second AddValue on a path adds a Value beside the first one.
                Assert.Equal(new[] { "Value", "Value" }, Names(r["Va"].Subfields));
                // Both values under Va are found.
                Assert.Equal(2, r["Va"].Select("Value").Count);
            }
        }

        [Fact]
        public void SelectOnAFieldWithoutValueIsEmpty()
        {
            // The default listener reads every value, which gives an empty field an empty list.
            ResultsListener standard = Results.Listeners["Default"];
            // The default listener is taken out for this test and put back at index 0 in finally,
            // its place at the front.
            Results.Listeners.Remove(standard);
            try
            {
                using (Capture c = new Capture())
                {
                    Results.OpenRecord("Sel");
                    // "Empty" opens a subfield of the record with nothing in it, and
                    // Publish("/Sel") publishes from that deeper position.
                    Results.SetCurrentField("Empty");
                    Results.Publish("/Sel");
                    ResultField empty = Assert.Single(c.Records)["Empty"];
                    Assert.Empty(Names(empty.Select("Value")));
                    Assert.Empty(Names(empty.Select(new[] { "Units" }, true)));
                }
            }
            finally
            {
                Results.Listeners.Insert(0, standard);
            }
        }

        [Fact]
        public void DefaultListenerTracesInclusiveRange()
        {
            StringWriter w = new StringWriter();
            TextWriterTraceListener trace = new TextWriterTraceListener(w);
            // Trace output is caught in a StringWriter so the text the listener writes can be
            // checked.
            Trace.Listeners.Add(trace);
            DefaultResultsListener listener = new DefaultResultsListener();
            Results.SetCurrentField("/");
            Results.Listeners.Add(listener);
            try
            {
                Results.OpenMeasurementRecord("Rail", 5.0, SiPrefix.none, "", 0);
                Results.AddLimitsCheck(4.0, 6.0, ResultsComparison.Inclusive, ResultsJudgment.Pass);
                Results.Publish();
                // Flushing comes before the writer's text is read.
                trace.Flush();
            }
            finally
            {
                Results.Listeners.Remove(listener);
                Trace.Listeners.Remove(trace);
            }
            // The inclusive limits 4.0 and 6.0 print as integers around Value, followed by the
            // judgment.
            Assert.Contains("4 <= Value <= 6 [PASS]", w.ToString());
        }
    }
}
