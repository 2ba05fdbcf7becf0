using System;
using System.Security.Permissions;

namespace Agilent.TMFramework.ComponentModel.Utility
{

	/// <summary>
	/// EventArgs for ChildStateChanged.
	/// </summary>
	[Serializable()]
	public class TmExecutableChildStateChangeEventArgs : TmChildStateChangeEventArgs
	{
		/// <summary>
		/// Constructor for the TmExecutableChildStateChangeEventArgs class.
		/// </summary>
		/// <param name="childObject">The child executable sending the state change event.</param>
		/// <param name="previousState">The previous state of the ITmExecutable.</param>
		/// <param name="toState">the state that is being changed to.</param>
		public TmExecutableChildStateChangeEventArgs(ITmExecutable childObject, TmExecutableState previousState, TmExecutableState toState)
			: base(childObject, (int)previousState, (int)toState)
		{
		}

		/// <summary>
		/// The child object sending the state change event.
		/// </summary>
		public ITmExecutable ChildObject
		{
			get
			{
				// Returns null when the child is not an ITmExecutable.
				return (base.ChildObject as ITmExecutable);
			}
		}

		/// <summary>
		/// The previous state of the ITmExecutable.
		/// </summary>
		public TmExecutableState PreviousState
		{
			get
			{
				return (TmExecutableState)base.PreviousState;
			}
		}

		/// <summary>
		/// The state that is being changed to.
		/// </summary>
		public new TmExecutableState State
		{
			get
			{
				return (TmExecutableState)base.State;
			}
		}
	}

	/// <summary>
	/// EventArgs for PauseComplete.
	/// </summary>
	public class PauseCompleteEventArgs : EventArgs
	{
		private PausePointKind m_completedRequest;
		/// <summary>
		/// completedRequest tells you which PausePointKind triggered the event. Each PausePointKind that exists on the
		/// PausePoints collection, will correspond to an event. 
		/// </summary>
		public PausePointKind CompletedRequest
		{
			get {
				return m_completedRequest;}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="reqType">Corresponding PausePointKind for the event raised</param>
		public PauseCompleteEventArgs(PausePointKind reqType)
		{
			m_completedRequest = reqType;
		}
	}
}
