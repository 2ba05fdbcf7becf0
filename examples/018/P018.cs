/*
 * The Results API is used here as a record builder: each Open call starts a record, AddCondition
 * and AddLimitsCheck extend it, and Publish hands it to every registered listener. The listeners
 * are registered before the first record, so that they see the whole test, and they are removed
 * and closed before their files are read. The table is built afterwards from the XML file alone,
 * by replaying it.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using Agilent.TMFramework.ResultsManagement;

namespace Examples
{
    // Records a few measurements through the static Results API and publishes them: the default
    // listener prints them (through Trace), a text listener writes a line per measurement, a
    // backstore keeps them as XML, which is then replayed into a table listener and printed.
    public static class P018
    {
        public static void Run(string[] args)
        {
            // Both output files go into the first argument's folder, else into the temp folder.
            string dir = args.Length > 0 ? args[0] : Path.GetTempPath();
            string textFile = Path.Combine(dir, "p018-results.txt");
            string storeFile = Path.Combine(dir, "p018-results.xml");
            // The default listener reaches the console only through Trace, so without this it
            // prints nothing.
            Trace.Listeners.Add(new ConsoleTraceListener());

            TextWriterListener text = new TextWriterListener(textFile, "{Name}: {Value} ({Limits.Judgment})", "Measurement");
            BackstoreListener store = new BackstoreListener(storeFile);
            Results.Listeners.Add(text);
            Results.Listeners.Add(store);

            // The id is kept because the closing end record has to name the test it ends.
            ResultsRecordId id = Results.OpenStartTestRecord("Supply check");
            Results.Publish();
            double[] volts = { 4.98, 5.07, 5.31 };
            for (int i = 0; i < volts.Length; i++)
            {
                // For i = 2 this gives "Rail 2" at 5.31 V, with a 1.5 A load condition.
                Results.OpenMeasurementRecord("Rail " + i, volts[i], SiPrefix.none, "V", 3);
                Results.AddCondition("Load", 0.5 * (i + 1), SiPrefix.none, "A", 2);
                // For 4.98 and 5.07 the judgment is Pass, and for 5.31 it is Fail.
                Results.AddLimitsCheck(4.9, 5.1, ResultsComparison.Inclusive,
                    volts[i] <= 5.1 ? ResultsJudgment.Pass : ResultsJudgment.Fail);
                Results.Publish();
            }
            Results.OpenEndTestRecord(id, ResultsExecutionStatus.Complete, ResultsJudgment.Fail);
            Results.Publish();
            // The listeners are detached before they are closed, so no later publish reaches a
            // closed listener, and the text file is read only after Close.
            Results.Listeners.Remove(text);
            Results.Listeners.Remove(store);
            text.Close();
            store.Close();

            Console.WriteLine("--- " + textFile);
            Console.Write(File.ReadAllText(textFile));

            ResultsTableListener table = new ResultsTableListener();
            table.CaptureRecordKind = "Measurement";
            // The DataTable is fetched before the replay and read after it, so its rows are the
            // replayed Measurement records.
            DataTable data = table.GetDataTable((ResultsTableRecordMatch[])null);
            store.Replay(storeFile, new ResultsListener[] { table });
            Console.WriteLine("--- replayed " + storeFile + " into a table: " + data.Rows.Count + " rows");
            foreach (DataColumn c in data.Columns)
            {
                Console.Write(c.ColumnName + " | ");
            }
            Console.WriteLine();
            foreach (DataRow row in data.Rows)
            {
                // Convert.ToString turns DBNull cells into empty strings.
                Console.WriteLine(string.Join(" | ", Array.ConvertAll(row.ItemArray, o => Convert.ToString(o))));
            }
        }
    }
}
