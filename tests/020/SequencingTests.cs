/*
 * Runs sequences built from small test items and checks the order items run in, the outcomes and
 * counts they end with, and how flow controls branch, loop and catch. It also covers pausing,
 * stepping and aborting, and which start and end records are published. Step adds its name to the
 * static Ran list before its delegate runs, so tests compare Ran with the expected order, while
 * Worker loops on a separate thread until told to stop. Serial and Root wrap items in a serial
 * main flow under a root sequence. Ran and the active policy carry over between tests, so the
 * constructor resets both for each one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.Sequencing;
using Xunit;

namespace Tests.P020
{
    // An item whose work is a delegate returning its outcome; Ran lists the items that ran.
    class Step : SequenceItem
    {
        /// <summary>
        /// Static and shared by every Step, so it must be emptied before each test, as the test
        /// class constructor does.
        /// </summary>
        public static List<string> Ran = new List<string>();
        readonly Func<Outcome> m_work;
        /// <summary>
        /// ReportingName is what lands in Ran and the published records; Locator is what
        /// LastFailingLocator reports, here the same name.
        /// </summary>
        public Step(string name, Func<Outcome> work) { ReportingName = name; Locator = name; m_work = work; }
        public Step(string name, Outcome outcome) : this(name, () => outcome) { }
        /// <summary>
        /// The name is added before the work runs, so an item whose work throws still appears in
        /// Ran, as "Throws" does in the try/catch tests.
        /// </summary>
        protected override void UserRun() { Ran.Add(ReportingName); ItemOutcome = m_work(); }
    }

    // An item running a flow control, as a flow control item of a sequence does.
    class FlowItem : SequenceItem
    {
        /// <summary>
        /// The flow control becomes the item's run object, so running the item runs the flow's own
        /// items.
        /// </summary>
        public FlowItem(string name, FlowControl flow) { ReportingName = name; Locator = name; SetRunObject(flow); }
    }

    // An item whose run object is an executable that works, checking for pauses, until Done.
    class Worker : TmExecutable
    {
        /// <summary>
        /// Volatile because the run thread writes these while the test thread reads Steps or sets
        /// Done; only the run thread increments Steps.
        /// </summary>
        public volatile int Steps;
        public volatile bool Done;
        /// <summary>
        /// PauseService.Check is where a pause of this executable takes hold; the loop ends only
        /// once the test sets Done, and the 5 ms sleep keeps Steps rising slowly enough to sample.
        /// </summary>
        protected override void UserRun() { while (!Done) { PauseService.Check(this); Steps++; Thread.Sleep(5); } }
    }

    class WorkItem : SequenceItem
    {
        public WorkItem(string name, Worker work) { ReportingName = name; Locator = name; SetRunObject(work); }
    }

    // A root sequence with the given main flow.
    class Root : Sequence
    {
        /// <summary>
        /// The main flow is stored in the protected field directly; naming it "Main" gives the
        /// second start record its name, and setting Root ties the flow back to this sequence.
        /// </summary>
        public Root(FlowControl main) { ReportingName = "Root"; m_mainFlowControl = main; main.ReportingName = "Main"; main.Root = this; }
    }

    /// <summary>
    /// Tests in one xUnit collection never run in parallel, which these need because they publish
    /// through the static Results API and switch the policy.
    /// </summary>
    [Collection("Results")]
    public class SequencingTests : IDisposable
    {
        /// <summary>
        /// Dispose also restores "Normal", so a test that fails before resetting its own override
        /// doesn't leave a different policy for the next one.
        /// </summary>
        public SequencingTests() { Step.Ran.Clear(); new PolicyOverride("Normal"); }
        public void Dispose() { new PolicyOverride("Normal"); }

        static Root Serial(params SequenceItem[] items)
        {
            SerialFlowControl main = new SerialFlowControl();
            // Items go into the flow's "Items" slot in the order given, which is the order the
            // serial flow runs them.
            foreach (SequenceItem item in items) main.AddSequenceItem("Items", item);
            return new Root(main);
        }

        static void WaitFor(Func<bool> condition)
        {
            // Polls up to 500 times at 10 ms, about five seconds, without pumping messages, since
            // these tests show no forms; the last check fails the test if the condition never
            // held.
            for (int i = 0; i < 500 && !condition(); i++) Thread.Sleep(10);
            Assert.True(condition());
        }

        [Fact]
        public void SerialSequenceRunsItemsInOrderAndPasses()
        {
            Root seq = Serial(new Step("A", Outcome.Pass), new Step("B", Outcome.Pass), new Step("C", Outcome.Pass));
            seq.Run();
            Assert.Equal(new[] { "A", "B", "C" }, Step.Ran);
            Assert.Equal(Outcome.Pass, seq.Outcome);
            // Three items passed, and the whole sequence ran once.
            Assert.Equal(3, seq.PassingItems);
            Assert.Equal(1, seq.RunCount);
        }

        [Fact]
        public void FailingItemFailsSequenceAndStopsAtFailCount()
        {
            // Under the "Normal" policy the run stops after the first failure here, so C never
            // runs and B is the last failing locator.
            Root seq = Serial(new Step("A", Outcome.Pass), new Step("B", Outcome.Fail), new Step("C", Outcome.Pass));
            seq.Run();
            Assert.Equal(new[] { "A", "B" }, Step.Ran);
            Assert.Equal(Outcome.Fail, seq.Outcome);
            Assert.Equal(1, seq.FailingItems);
            Assert.Equal("B", seq.LastFailingLocator);
        }

        [Fact]
        public void WithoutFailCountEveryItemRunsAndALaterPassKeepsTheFailure()
        {
            // "Error Recovery" lets every item run despite failures; resetting right after Run
            // puts the policy back before any assert can throw.
            PolicyOverride recovery = new PolicyOverride("Error Recovery");
            Root seq = Serial(new Step("A", Outcome.Fail), new Step("B", Outcome.Fail), new Step("C", Outcome.Pass));
            seq.Run();
            recovery.Reset();
            Assert.Equal(new[] { "A", "B", "C" }, Step.Ran);
            // The outcome stays Fail though the last item passed, and both failures are counted.
            Assert.Equal(Outcome.Fail, seq.Outcome);
            Assert.Equal(2, seq.FailingItems);
        }

        [Fact]
        public void MarginalItemCountsAsFailingWithoutAbortingTheRun()
        {
            PolicyOverride debug = new PolicyOverride("Debug");
            // Under "Debug" the marginal item counts as failing but B still runs, and the sequence
            // ends Marginal rather than Fail or Pass.
            Root seq = Serial(new Step("A", Outcome.Marginal), new Step("B", Outcome.Pass));
            seq.Run();
            debug.Reset();
            Assert.Equal(new[] { "A", "B" }, Step.Ran);
            Assert.Equal(Outcome.Marginal, seq.Outcome);
            Assert.Equal(1, seq.FailingItems);
        }

        [Fact]
        public void UnpublishedRunAcceptsOnlyPassOrFailItems()
        {
            // "Error Recovery" sets the publishing level to None.
            PolicyOverride recovery = new PolicyOverride("Error Recovery");
            Root seq = Serial(new Step("A", Outcome.ConditionalPass), new Step("B", Outcome.Pass));
            // Record.Exception catches the throw so the policy can be reset before asserting; the
            // run stops at A, so B never runs.
            Exception e = Record.Exception(() => seq.Run());
            recovery.Reset();
            Assert.IsType<ArgumentException>(e);
            Assert.Equal("Unpublished outcome cannot be 'ConditionalPass'.", e.InnerException.Message);
            Assert.Equal(new[] { "A" }, Step.Ran);
        }

        [Fact]
        public void FlowWithNoSelectedItemFinishesPassed()
        {
            Root seq = Serial(new Step("A", Outcome.Fail), new Step("B", Outcome.Fail));
            // With nothing selected no item runs, and even two Fail items leave the outcome at
            // Pass.
            seq.UnselectAll();
            seq.Run();
            Assert.Empty(Step.Ran);
            Assert.Equal(Outcome.Pass, seq.Outcome);
        }

        [Theory]
        [InlineData(true, "Then")]
        [InlineData(false, "Else")]
        public void IfThenRunsOnlyTheBranchOfItsCondition(bool condition, string branch)
        {
            IfThenFlowControl ifThen = new IfThenFlowControl();
            // True runs only the "ThenItems" slot, which passes; false runs only "ElseItems",
            // whose item fails and makes the sequence fail.
            ifThen.Condition = condition;
            ifThen.AddSequenceItem("ThenItems", new Step("Then", Outcome.Pass));
            ifThen.AddSequenceItem("ElseItems", new Step("Else", Outcome.Fail));
            Root seq = Serial(new FlowItem("If", ifThen));
            seq.Run();
            Assert.Equal(new[] { branch }, Step.Ran);
            Assert.Equal(condition ? Outcome.Pass : Outcome.Fail, seq.Outcome);
        }

        [Fact]
        public void ForLoopRunsInclusiveFractionalRange()
        {
            ForLoopFlowControl loop = new ForLoopFlowControl();
            List<double> values = new List<double>();
            // Start and stop are both included: 0, 0.25, 0.5, 0.75 and 1 make five iterations, and
            // each of these binary fractions is exact in a double.
            loop.ValueStart = 0; loop.ValueStop = 1; loop.ValueStep = 0.25;
            // The body reads CurrentValue as it runs, so values records each iteration's loop
            // value in order.
            loop.AddSequenceItem("Items", new Step("Body", () => { values.Add(loop.CurrentValue); return Outcome.Pass; }));
            Root seq = Serial(new FlowItem("Loop", loop));
            seq.Run();
            Assert.Equal(new[] { 0, 0.25, 0.5, 0.75, 1 }, values);
            Assert.Equal(Outcome.Pass, seq.Outcome);
        }

        [Fact]
        public void ForLoopReachesAStopThatDoubleStepsOvershoot()
        {
            ForLoopFlowControl loop = new ForLoopFlowControl();
            List<double> values = new List<double>();
            // Adding 0.1 three times in double gives 0.30000000000000004, just past 0.3, yet the
            // test expects a fourth iteration at exactly 0.3 and exact values before it.
            loop.ValueStart = 0; loop.ValueStop = 0.3; loop.ValueStep = 0.1;
            loop.AddSequenceItem("Items", new Step("Body", () => { values.Add(loop.CurrentValue); return Outcome.Pass; }));
            Serial(new FlowItem("Loop", loop)).Run();
            Assert.Equal(new[] { 0, 0.1, 0.2, 0.3 }, values);
        }

        [Fact]
        public void ForLoopKeepsAnEarlierFailedIteration()
        {
            // "Error Recovery" lets the loop go on after its first iteration fails.
            PolicyOverride recovery = new PolicyOverride("Error Recovery");
            ForLoopFlowControl loop = new ForLoopFlowControl();
            // No step is set; the test expects three iterations from 1 to 3, with only the first
            // failing.
            loop.ValueStart = 1; loop.ValueStop = 3;
            loop.AddSequenceItem("Items", new Step("Body", () => loop.CurrentValue == 1 ? Outcome.Fail : Outcome.Pass));
            Root seq = Serial(new FlowItem("Loop", loop));
            seq.Run();
            recovery.Reset();
            Assert.Equal(3, Step.Ran.Count);
            // The later passing iterations don't clear the first failure from the outcome.
            Assert.Equal(Outcome.Fail, seq.Outcome);
        }

        static TryCatchFlowControl TryCatch(bool ignore)
        {
            TryCatchFlowControl tc = new TryCatchFlowControl();
            tc.AddSequenceItem("TryItems", new Step("Throws", () => { throw new TimeoutException("no answer"); }));
            // This item follows the throwing one in the try slot and runs in neither test, so a
            // throw ends the try items.
            tc.AddSequenceItem("TryItems", new Step("AfterThrow", Outcome.Pass));
            // The handler leaves IgnoreException at the value passed in, which decides whether the
            // flow swallows the exception or rethrows it after the catch items.
            tc.AddSequenceItem("CatchItems", new Step("Handler", () => { tc.IgnoreException = true; tc.IgnoreException = ignore; return Outcome.Pass; }));
            return tc;
        }

        [Fact]
        public void TryCatchRunsCatchItemsForAThrowingItem()
        {
            TryCatchFlowControl tc = TryCatch(true);
            Root seq = Serial(new FlowItem("Try", tc));
            seq.Run();
            Assert.Equal(new[] { "Throws", "Handler" }, Step.Ran);
            // The flow keeps the caught exception's full type name and a message ending with a
            // CRLF, two spaces and the exception's own text.
            Assert.Equal(typeof(TimeoutException).FullName, tc.InnerExceptionTypeId);
            Assert.EndsWith("\r\n  no answer", tc.ErrorMessage);
            Assert.Equal(Outcome.Pass, seq.Outcome);
        }

        [Fact]
        public void TryCatchRethrowsWhenTheCatchDoesNotIgnoreTheException()
        {
            Root seq = Serial(new FlowItem("Try", TryCatch(false)), new Step("Next", Outcome.Pass));
            // ThrowsAny accepts any exception type, because the rethrow can arrive wrapped.
            Exception e = Assert.ThrowsAny<Exception>(() => seq.Run());
            while (e.InnerException != null) e = e.InnerException;
            Assert.IsType<TimeoutException>(e);
            Assert.Equal(new[] { "Throws", "Handler" }, Step.Ran);
        }

        [Fact]
        public void SteppingPausesBeforeEachItem()
        {
            Root seq = Serial(new Step("A", Outcome.Pass), new Step("B", Outcome.Pass));
            // Requested before the run starts, so the sequence pauses before its first item.
            seq.StepRequested = StepKind.Into;
            // Run doesn't return while paused, so it runs on its own thread and the test thread
            // drives it.
            Thread runner = new Thread(seq.Run);
            runner.Start();
            WaitFor(() => seq.State == TmExecutableState.Paused);
            Assert.Equal("A", seq.CurrentSequenceItem.ReportingName);
            Assert.Empty(Step.Ran);

            // The step request is set again before Resume, so the run pauses once more before B
            // instead of running on.
            seq.StepRequested = StepKind.Into;
            seq.Resume();
            WaitFor(() => Step.Ran.Count == 1 && seq.State == TmExecutableState.Paused);
            Assert.Equal("B", seq.CurrentSequenceItem.ReportingName);

            // Resuming with no new step request lets the run finish; Join waits at most five
            // seconds.
            seq.Resume();
            Assert.True(runner.Join(5000));
            Assert.Equal(new[] { "A", "B" }, Step.Ran);
            Assert.Equal(Outcome.Pass, seq.Outcome);
        }

        [Fact]
        public void BreakpointPausesOnlyAtItsItem()
        {
            Step b = new Step("B", Outcome.Pass);
            // Only B has a breakpoint, so the run pauses once, after A ran and before B.
            b.BreakEnabled = true;
            Root seq = Serial(new Step("A", Outcome.Pass), b, new Step("C", Outcome.Pass));
            Thread runner = new Thread(seq.Run);
            runner.Start();
            WaitFor(() => seq.State == TmExecutableState.Paused);
            Assert.Equal(new[] { "A" }, Step.Ran);
            seq.Resume();
            Assert.True(runner.Join(5000));
            Assert.Equal(new[] { "A", "B", "C" }, Step.Ran);
        }

        [Fact]
        public void ResumeContinuesTheItemPausedWithItsFlow()
        {
            Worker work = new Worker();
            SerialFlowControl main = new SerialFlowControl();
            main.AddSequenceItem("Items", new WorkItem("Work", work));
            Root seq = new Root(main);
            Thread runner = new Thread(seq.Run);
            // A background thread can't keep the test process alive if the run stays stuck in the
            // worker's loop.
            runner.IsBackground = true;
            runner.Start();
            WaitFor(() => work.Steps > 2);
            // Pausing the main flow must pause both the root sequence and the worker inside it, as
            // the next wait checks.
            main.Pause();
            WaitFor(() => seq.State == TmExecutableState.Paused && work.State == TmExecutableState.Paused);
            // The step count at the pause is the baseline that the worker must pass once the root
            // resumes.
            int atPause = work.Steps;
            seq.Resume();
            WaitFor(() => work.Steps > atPause + 2);
            // Setting Done ends the worker's loop so the run can finish and the thread can be
            // joined.
            work.Done = true;
            Assert.True(runner.Join(5000));
        }

        [Fact]
        public void ClearAfterAnAbortClearsTheMainFlow()
        {
            Worker work = new Worker();
            SerialFlowControl main = new SerialFlowControl();
            main.AddSequenceItem("Items", new WorkItem("Work", work));
            // With AutoCleanup off, the main flow is still Stopped after the abort, so the test
            // can see Clear reset it.
            main.AutoCleanup = false;
            Root seq = new Root(main);
            Thread runner = new Thread(seq.Run);
            runner.IsBackground = true;
            runner.Start();
            WaitFor(() => work.Steps > 2);
            seq.Abort();
            // Done is set after the abort so the worker's loop also ends and the run thread
            // returns.
            work.Done = true;
            Assert.True(runner.Join(5000));
            Assert.Equal(TmExecutableState.Stopped, main.State);
            // Clear takes the main flow from Stopped back to Assembled and the outcome to NotRun.
            seq.Clear();
            Assert.Equal(TmExecutableState.Assembled, main.State);
            Assert.Equal(Outcome.NotRun, seq.Outcome);
        }

        [Fact]
        public void StartAndEndRecordsArePublishedWithStatusAndJudgment()
        {
            // One listener captures only "Start" records and the other only "End"; their tables
            // are fetched before the run, so they fill as records arrive.
            ResultsTableListener starts = new ResultsTableListener(), ends = new ResultsTableListener();
            starts.CaptureRecordKind = "Start";
            ends.CaptureRecordKind = "End";
            DataTable startTable = starts.GetDataTable((ResultsTableRecordMatch[])null);
            DataTable endTable = ends.GetDataTable((ResultsTableRecordMatch[])null);
            Results.SetCurrentField("/");
            Results.Listeners.Add(starts);
            Results.Listeners.Add(ends);
            try
            {
                Serial(new Step("A", Outcome.Fail)).Run();
            }
            finally
            {
                // Removed in finally, so later tests' records don't land in these tables even if
                // the run throws.
                Results.Listeners.Remove(starts);
                Results.Listeners.Remove(ends);
            }
            // Only the root sequence and its main flow publish start records; the Step item adds
            // none.
            Assert.Equal(2, startTable.Rows.Count);
            Assert.Equal("Root", Convert.ToString(startTable.Rows[0]["Name"]));
            Assert.Equal("Main", Convert.ToString(startTable.Rows[1]["Name"]));
            Assert.Equal(2, endTable.Rows.Count);
            // Both end records report a sequence that completed with the Fail judgment coming from
            // item A.
            foreach (DataRow end in endTable.Rows)
            {
                Assert.Equal("Sequence", Convert.ToString(end["Kind"]));
                Assert.Equal("Complete", Convert.ToString(end["Status"]));
                Assert.Equal("Fail", Convert.ToString(end["Judgment"]));
            }
            // The inner (main flow) record ends first and is paired with its start by id.
            Assert.Equal(Convert.ToString(startTable.Rows[1]["Id"]), Convert.ToString(endTable.Rows[0]["Id"]));
        }

        [Theory]
        [InlineData(Outcome.Pass, ResultsExecutionStatus.Complete, false, ResultsJudgment.None)]
        [InlineData(Outcome.PassWithCals, ResultsExecutionStatus.Complete, true, ResultsJudgment.Pass)]
        [InlineData(Outcome.ConditionalPass, ResultsExecutionStatus.Complete, true, ResultsJudgment.Fail)]
        [InlineData(Outcome.Stopped, ResultsExecutionStatus.Stopped, false, ResultsJudgment.None)]
        [InlineData(Outcome.Error, ResultsExecutionStatus.Aborted, false, ResultsJudgment.None)]
        public void OutcomesMapToPublishedStatusAndJudgment(Outcome outcome, ResultsExecutionStatus status, bool judged, ResultsJudgment judgment)
        {
            // Pass is Complete but unjudged, PassWithCals is judged Pass and ConditionalPass Fail,
            // while Stopped maps to Stopped and Error to Aborted, both unjudged.
            Assert.Equal(status, SequenceExecutable.GetResultsExecutionStatus(outcome));
            Assert.Equal(judged, SequenceExecutable.HasResultsJudgment(outcome));
            Assert.Equal(judgment, SequenceExecutable.GetResultsJudgment(outcome));
        }

        [Fact]
        public void LocationPathsJoinUnderTheRoot()
        {
            string sep = Results.Names.Separator, root = Results.Names.Root;
            // AppendFieldPath puts the separator between parent and child; a null parent places
            // the child directly under the root.
            Assert.Equal(root + "Loop" + sep + "Iteration", ResultsHelper.AppendFieldPath(root + "Loop", "Iteration"));
            Assert.Equal(root + "A", ResultsHelper.AppendFieldPath(null, "A"));
            // GetLocationElements drops the root and splits the rest at each separator.
            Assert.Equal(new[] { "A", "B" }, ResultsHelper.GetLocationElements(root + "A" + sep + "B"));
        }
    }
}
