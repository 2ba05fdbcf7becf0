using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.LimitCheckers;
using Agilent.TMFramework.ComponentModel.Utility;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Runtime counterpart of a flow control item in a sequence.
	/// </summary>
	public class FlowControlItemRuntime : SequenceItemRuntime
	{
		/// <summary>
		/// Creates a <see cref="FlowControlItemRuntime"/>.
		/// </summary>
		public FlowControlItemRuntime()
		{
		}

		/// <summary>
		/// Called by <see cref="TmExecutable"/> to initiate the desired user code execution.
		/// This code implements the user's actual desired runtime behavior.
		/// </summary>
		protected override void UserRun()
		{
			FlowControl flowControl = this.RunObject as FlowControl;
			if (flowControl != null && this.MethodBinding != null)
			{
				// Override values are copied into the flow control before it runs, and results are
				// copied back out afterwards.
				this.MethodBinding.CopyInPropertyValues();
				flowControl.StepRequested = this.StepRequested;
				// A pending step request is handed to the flow control once and then cleared, so
				// it is not applied again on the next run.
				this.StepRequested = StepKind.None;
				flowControl.Run();
				this.MethodBinding.CopyOutPropertyValues(false, true, false);
			}
		}

		/// <summary>
		/// Implements the <see cref="TmExecutable"/>'s event dealing with state activities such
		/// as those that need to happen when the <see cref="TmExecutable"/> ends.
		/// </summary>
		/// <param name="sender">The sender of the state change event.</param>
		/// <param name="e">The event that describes the new state of the <see cref="TmExecutable"/>.</param>
		protected override void TmExecutableStateChanged(object sender, TmExecutableStateChangeEventArgs e)
		{
			if(e.State == TmExecutableState.Ended && this.MethodBinding != null)
			{
				// Output values are also copied out when the executable ends, so they are
				// published even when the end arrives through a state change.
				this.MethodBinding.CopyOutPropertyValues(false, true, false);
			}
			// Every state change is forwarded to listeners as a child state change of this item.
			this.TmExecutableChildStateChanged(this, new TmExecutableChildStateChangeEventArgs((TmExecutable)sender, e.PreviousState, e.State));
		}
	}
}
