using System;

namespace Agilent.TMFramework.ComponentModel
{


	/// <summary>
	/// TmExecutableStateChangeEventArgs provides the necessary information when an ITmStateChange event is fired.
	/// </summary>
	[Serializable()]
	public class TmExecutableStateChangeEventArgs : EventArgs
	{
		private TmExecutableState m_previousState;
		private TmExecutableState m_state;

		/// <summary>
		/// Constructor for the TmExecutableStateChangeEventArgs class
		/// </summary>
		/// <param name="previousState">The previous state of the ITmExecutable.</param>
		/// <param name="toState">The state that is being changed to.</param>
		public TmExecutableStateChangeEventArgs(TmExecutableState previousState, TmExecutableState toState)
		{
			m_previousState = previousState;
			m_state = toState;
		}

		/// <summary>
		/// Constructor for the TmExecutableStateChangeEventArgs class
		/// </summary>
		/// <param name="previousStateValue">The previous state of the ITmExecutable.</param>
		/// <param name="toStateValue">The state that is being changed to.</param>
		public TmExecutableStateChangeEventArgs(int previousStateValue, int toStateValue)
		{
			// Unchecked cast; unknown values pass through as raw enum values.
			m_previousState = (TmExecutableState)previousStateValue;
			m_state = (TmExecutableState)toStateValue;

		}

		/// <summary>
		/// The previous state of an ITmExecutableStateChange event.
		/// </summary>
		public TmExecutableState PreviousState
		{
			get
			{
				return m_previousState;
			}
		}

		/// <summary>
		/// The state that is being changed to in an ITmExecutableStateChange event.
		/// </summary>
		public TmExecutableState State
		{
			get
			{
				return m_state;
			}
		}
	}
}
