/*
 * Builds a sequence tree in code: Step items run delegates, FlowItem wraps an if/then, a for loop
 * or a try/catch so that it can sit in the main serial flow, and Root makes that flow the
 * sequence's main flow. Two listeners watch the published records during the run, one collecting
 * Start records in a table and one keeping End records as text. The run is either synchronous, or
 * it happens on a worker thread that this thread pauses and resumes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.Sequencing;

namespace Examples
{
    // Part 020: a root sequence whose main serial flow runs plain steps, an if/then, a for loop
    // and a try/catch; the Sequence records published through 018 are read back from a table
    // listener. "fail" makes the second step fail; "step" single-steps the first two items.
    // Run: mono Examples.exe 020 [fail] [step]
    public static class P020
    {
        // A step whose work is a delegate returning its outcome.
        public class Step : SequenceItem
        {
            readonly Func<Outcome> m_work;
            public Step(string name, Func<Outcome> work) { ReportingName = name; Locator = name; m_work = work; }
            /// <summary>
            /// An exception from the delegate leaves UserRun unhandled, which is how the Throws
            /// step reaches the try/catch's catch items.
            /// </summary>
            protected override void UserRun() { ItemOutcome = m_work(); }
        }

        // An item that runs a flow control, as a flow control item does in a sequence.
        public class FlowItem : SequenceItem
        {
            /// <summary>
            /// The name is set on both the item and its flow control, and SetRunObject makes the
            /// flow control what this item runs.
            /// </summary>
            public FlowItem(string name, FlowControl flow) { ReportingName = name; Locator = name; flow.ReportingName = name; SetRunObject(flow); }
        }

        // Keeps each End record's fields as they are published.
        public class EndRecords : ResultsListener
        {
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// The lock guards Lines because in step mode the records are published from the runner
            /// thread.
            /// </summary>
            public override void Publish(ResultsRecord record) { if (record.Name == "End") lock (Lines) Lines.Add(record.ToString()); }
        }

        // A sequence whose main flow is given by the caller.
        public class Root : Sequence
        {
            /// <summary>
            /// The main flow is linked both ways: the sequence holds it, and its Root points back
            /// to the sequence.
            /// </summary>
            public Root(string name, FlowControl main) { ReportingName = name; m_mainFlowControl = main; main.ReportingName = "Main"; main.Root = this; }
        }

        public static void Run(string[] args)
        {
            bool fail = Array.IndexOf(args, "fail") >= 0, step = Array.IndexOf(args, "step") >= 0;
            // Counts the loop body's runs; the Body closure increments it.
            int loops = 0;
            SerialFlowControl main = new SerialFlowControl();
            main.AddSequenceItem("Items", new Step("Warmup", () => { Console.WriteLine("  Warmup"); return Outcome.Pass; }));
            main.AddSequenceItem("Items", new Step("Check", () => { Console.WriteLine("  Check"); return fail ? Outcome.Fail : Outcome.Pass; }));

            IfThenFlowControl ifThen = new IfThenFlowControl();
            // The condition is fixed while the tree is built: without "fail" the Then step runs,
            // and with it the Else step runs.
            ifThen.Condition = !fail;
            ifThen.AddSequenceItem("ThenItems", new Step("Then", () => { Console.WriteLine("  then branch"); return Outcome.Pass; }));
            ifThen.AddSequenceItem("ElseItems", new Step("Else", () => { Console.WriteLine("  else branch"); return Outcome.Pass; }));
            main.AddSequenceItem("Items", new FlowItem("If", ifThen));

            ForLoopFlowControl loop = new ForLoopFlowControl();
            loop.ValueStart = 1; loop.ValueStop = 3; loop.ValueStep = 1;
            // The body reads the loop's CurrentValue at the moment it runs, so each run prints the
            // value for that pass.
            loop.AddSequenceItem("Items", new Step("Body", () => { Console.WriteLine("  loop value " + loop.CurrentValue); loops++; return Outcome.Pass; }));
            main.AddSequenceItem("Items", new FlowItem("Loop", loop));

            TryCatchFlowControl tryCatch = new TryCatchFlowControl();
            // The lambda only throws, which still converts to Func<Outcome>.
            tryCatch.AddSequenceItem("TryItems", new Step("Throws", () => { throw new InvalidOperationException("no instrument answered"); }));
            tryCatch.AddSequenceItem("CatchItems", new Step("Handler", () =>
            {
                // ErrorMessage may span several lines; its CRLF breaks become " |" so that it
                // prints on one line.
                Console.WriteLine("  caught " + tryCatch.InnerExceptionTypeId + ": " + tryCatch.ErrorMessage.Replace("\r\n", " |"));
                // The handler tells the try/catch flow to ignore the caught exception.
                tryCatch.IgnoreException = true;
                return Outcome.Pass;
            }));
            main.AddSequenceItem("Items", new FlowItem("Try", tryCatch));

            Root sequence = new Root("Demo", main);

            ResultsTableListener starts = new ResultsTableListener();
            EndRecords ends = new EndRecords();
            starts.CaptureRecordKind = "Start";
            // As with the end records, this table is fetched before the run and filled while it
            // runs.
            DataTable rows = starts.GetDataTable((ResultsTableRecordMatch[])null);
            Results.SetCurrentField("/");
            // The listeners are removed in the finally block, so they are detached even if Run
            // throws.
            Results.Listeners.Add(starts);
            Results.Listeners.Add(ends);
            try
            {
                Console.WriteLine("run:");
                if (step)
                {
                    // The step request is set before the thread starts, so the run pauses ahead of
                    // its first item.
                    sequence.StepRequested = StepKind.Into;
                    Thread runner = new Thread(sequence.Run);
                    runner.Start();
                    for (int i = 0; i < 2; i++)
                    {
                        while (sequence.State != TmExecutableState.Paused && runner.IsAlive) Thread.Sleep(10);
                        Console.WriteLine("  paused before " + sequence.CurrentSequenceItem.ReportingName + "; step");
                        sequence.StepRequested = StepKind.Into;
                        sequence.Resume();
                        // Without this pause the next poll could still see the pause that was just
                        // left, and step twice from it.
                        Thread.Sleep(50);
                    }
                    while (sequence.State != TmExecutableState.Paused && runner.IsAlive) Thread.Sleep(10);
                    // This time Resume is called with no new step request.
                    if (runner.IsAlive) { Console.WriteLine("  resume to the end"); sequence.Resume(); }
                    // Join makes the counts and records below final before they are printed.
                    runner.Join();
                }
                else
                {
                    sequence.Run();
                }
            }
            finally
            {
                Results.Listeners.Remove(starts);
                Results.Listeners.Remove(ends);
            }
            Console.WriteLine("outcome " + sequence.Outcome + ", state " + sequence.State + ", loop ran " + loops + " times");
            Console.WriteLine("passing " + sequence.PassingItems + ", failing " + sequence.FailingItems + ", last failing " + sequence.LastFailingLocator + ", runs " + sequence.RunCount);
            Console.WriteLine(rows.Rows.Count + " start records:");
            foreach (DataRow row in rows.Rows)
            {
                string line = "";
                foreach (DataColumn c in rows.Columns)
                    if (c.Ordinal > 1 && Convert.ToString(row[c]).Length > 0) line += c.ColumnName + "=" + row[c] + " ";
                Console.WriteLine("  " + line);
            }
            Console.WriteLine(ends.Lines.Count + " end records, as published:");
            foreach (string line in ends.Lines)
                Console.WriteLine("  " + line);
        }
    }
}
