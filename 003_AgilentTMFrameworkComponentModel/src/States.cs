using System;
using Agilent.TMFramework.ComponentModel.StateMachine;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// Lifecycle states of a TmComponent; the values are those of the state classes in StateMachine.
	/// </summary>
	public enum TmComponentState
	{
		Disposing = DisposingState.Value,
		UnAssembled = UnAssembledState.Value,
		Assembling = AssemblingState.Value,
		Clearing = ClearingState.Value,
		Assembled = AssembledState.Value,
		Cleanedup = CleanedupState.Value,
		Settingup = SettingupState.Value,
		Setup = SetupState.Value,
		Cleaningup = CleaningupState.Value,
		Running = RunningState.Value,
		Error = ErrorState.Value,
		/// <summary>Limit checking (a state of the limit checkers).</summary>
		Checking = 1100,
	}

	/// <summary>
	/// States of a TmExecutable: the component states, the pause/stop states, and the states that
	/// sequencing reports for its items and runtime. Order matters: sequencing compares them.
	/// </summary>
	public enum TmExecutableState
	{
		None = 0,
		Basic = 10,
		Disposing = DisposingState.Value,
		Disposed = 60,
		UnAssembled = UnAssembledState.Value,
		Unassembled = UnAssembled,
		Ready = 150,
		Assembling = AssemblingState.Value,
		Clearing = ClearingState.Value,
		Cleared = 350,
		Assembled = AssembledState.Value,
		Interactive = 450,
		Cleanedup = CleanedupState.Value,
		Settingup = SettingupState.Value,
		Setup = SetupState.Value,
		Cleaningup = CleaningupState.Value,
		Cleaning = 850,
		Running = RunningState.Value,
		RunningWithBreakpoint = 901,
		Stepping = 902,
		Resuming = 905,
		Pausing = PausingState.Value,
		Paused = PausedState.Value,
		Break = 925,
		Stopping = StoppingState.Value,
		Previewed = 940,
		Aborting = 945,
		Executed = 950,
		Stopped = StoppedState.Value,
		Completing = 970,
		Completed = 975,
		Ended = 980,
		RunComplete = 985,
		Aborted = 990,
		Error = ErrorState.Value,
	}

	/// <summary>
	/// The states a TmExecutable adds to the component state machine.
	/// </summary>
	public sealed class TmExecutableStateMachine
	{
		public static readonly State Pausing = new PausingState();
		public static readonly State Paused = new PausedState();
		public static readonly State Stopping = new StoppingState();
		public static readonly State Stopped = new StoppedState();

		private TmExecutableStateMachine()
		{
		}
	}

	/// <summary>
	/// Result of the latest execution. Names that mean the same result share a value.
	/// The pass grades are ordered from best to worst (sequencing keeps the greater).
	/// </summary>
	public enum Outcome
	{
		NotRun = 0,
		None,
		Started,
		Incomplete = Started,	// a run in progress: the component model calls it Incomplete, sequencing Started
		Complete,
		Indeterminate,
		Pass,
		Passed = Pass,
		PassWithCals,
		PassWithSelfCorr,
		ConditionalPass,
		Marginal,
		Fail,
		Failed = Fail,
		Error,
		Abort,
		Aborted = Abort,
		Stopped,
		Abandon,
		Cancelled,
		Canceled = Cancelled,
		Skip,
		Step,
		NotApplicable,
		NotChecked,
		HiFiltered,
		LoFiltered,
	}

	/// <summary>
	/// Kinds of requests a pause service handles.
	/// </summary>
	[Flags]
	public enum PausePointKind
	{
		None = 0,
		Pause = 1,
		Stop = 2,
		Abort = 4,
		Step = 8,
		All = Pause | Stop | Abort | Step,
	}

	/// <summary>
	/// Whether a property is published with the results.
	/// </summary>
	public enum PublishActions
	{
		Publish = 0,
		DoNotPublish = 1,
	}
}
