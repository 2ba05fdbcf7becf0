/*
 * Tests an executable's run lifecycle: outcome handling, plus pause, resume, stop and abort from
 * another thread. Counter calls PauseService.Check on every step, so requests from another thread
 * take effect at that point; WaitFor polls a condition for up to ten seconds.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.ComponentModel.Utility;
using Xunit;

namespace Tests.P003
{
	public class ExecutableTests
	{
		class Counter : TmExecutable
		{
			public int Steps;
			public bool Endless;
			public Outcome Result = Outcome.Incomplete;
			protected override void UserRun()
			{
				// do-while always runs one step, so a run that starts with Steps already at 3
				// still adds one.
				do
				{
					PauseService.Check(this);
					Steps++;
					Thread.Sleep(10);
				} while (Endless || Steps < 3);
				// When Result is left at Incomplete, the run is expected to end with
				// Outcome.Complete, as the first test checks.
				SetOutcome(Result);
			}
		}

		static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!condition())
			{
				// Fails with "timed out" after ten seconds instead of hanging.
				Assert.True(DateTime.Now < end, "timed out");
				Thread.Sleep(5);
			}
		}

		[Fact]
		public void RunCompletesPublishesStopsAndCleansUp()
		{
			Counter c = new Counter();
			List<TmExecutableState> seen = new List<TmExecutableState>();
			c.StateChanged += (s, e) => seen.Add(e.State);
			c.Run();
			Assert.Equal(3, c.Steps);
			Assert.Equal(Outcome.Complete, c.Outcome);
			Assert.Equal(TmExecutableState.Cleanedup, c.State);
			// Only the last four states are compared, ignoring any raised earlier.
			Assert.Equal(new[] { TmExecutableState.Running, TmExecutableState.Stopped, TmExecutableState.Cleaningup, TmExecutableState.Cleanedup },
				seen.GetRange(seen.Count - 4, 4).ToArray());
		}

		[Fact]
		public void OutcomeSetByTheRunIsKeptAndClearedOnTheNextRun()
		{
			// With AutoCleanup off, the run stays in Stopped.
			Counter c = new Counter { Result = Outcome.Fail, AutoCleanup = false };
			c.Run();
			Assert.Equal(Outcome.Fail, c.Outcome);
			Assert.Equal(TmExecutableState.Stopped, c.State);
			c.Result = Outcome.Incomplete;
			c.Run();
			Assert.Equal(Outcome.Complete, c.Outcome);
			// From Cleanedup the run goes through ClearOutcome and Setup, found by reflection.
			c.Cleanup();
			c.Result = Outcome.Pass;
			c.Run();
			Assert.Equal(Outcome.Pass, c.Outcome);
			// Steps is never reset: 3 from the first run, then one each from the next two, so 3 +
			// 1 + 1 = 5.
			Assert.Equal(5, c.Steps);
		}

		[Fact]
		public void PauseResumeAndStopFromAnotherThread()
		{
			Counter c = new Counter { Endless = true };
			Thread worker = new Thread(c.Run);
			worker.Start();
			WaitFor(() => c.Steps >= 2);
			c.Pause();
			WaitFor(() => c.State == TmExecutableState.Paused);
			int atPause = c.Steps;
			Assert.Throws<InvalidStateTransitionException>(() => c.Run());
			// The count holding still over 100 ms shows the worker is blocked in its check.
			Thread.Sleep(100);
			Assert.Equal(atPause, c.Steps);
			c.Resume();
			WaitFor(() => c.Steps > atPause + 2);
			Assert.Equal(TmExecutableState.Running, c.State);
			// Stop ends with an Abort outcome and still cleans up, while Abort below leaves the
			// state at Stopped.
			c.Stop();
			Assert.True(worker.Join(10000));
			Assert.Equal(Outcome.Abort, c.Outcome);
			Assert.Equal(TmExecutableState.Cleanedup, c.State);
		}

		[Fact]
		public void AbortFromAnotherThreadEndsTheRunAndStaysStopped()
		{
			Counter c = new Counter { Endless = true };
			Thread worker = new Thread(c.Run);
			worker.Start();
			WaitFor(() => c.Steps >= 2);
			c.Abort();
			Assert.True(worker.Join(10000));
			Assert.Equal(Outcome.Abort, c.Outcome);
			Assert.Equal(TmExecutableState.Stopped, c.State);
		}

		[Fact]
		public void ResumeWithoutPauseIsRejected()
		{
			Counter c = new Counter();
			Assert.Throws<InvalidStateTransitionException>(() => c.Resume());
			PauseProvider provider = new PauseProvider();
			InvalidStateTransitionException e = Assert.Throws<InvalidStateTransitionException>(() => provider.Resume());
			Assert.Equal("Resume is only allowed after a pause has completed.", e.Message);
		}

		[Fact]
		public void StopMakesAnotherThreadLeaveAtItsCheckAndThenCompletes()
		{
			PauseProvider provider = new PauseProvider();
			List<PausePointKind> completed = new List<PausePointKind>();
			provider.PauseCompleted += (s, e) => completed.Add(e.CompletedRequest);
			// The stop is requested before any thread checks, so the worker's first Check throws.
			provider.Stop();
			Exception thrown = null;
			Thread t = new Thread(() => { try { provider.Check(this); } catch (Exception e) { thrown = e; } });
			t.Start();
			t.Join();
			Assert.IsType<StoppedException>(thrown);
			// Every supported thread (none registered) has answered, so the stop is complete and
			// later checks pass.
			Assert.True(provider.IsStopped);
			Assert.Equal(new[] { PausePointKind.Stop }, completed.ToArray());
			// Once the stop has completed, a later check passes and returns false.
			Assert.False(provider.Check(this, PausePointKind.All, true));
		}
	}
}
