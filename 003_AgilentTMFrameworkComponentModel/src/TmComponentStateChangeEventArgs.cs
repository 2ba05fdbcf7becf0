using System;

namespace Agilent.TMFramework.ComponentModel
{


	/// <summary>
	/// TmComponentStateChangeEventArgs provides the necessary information when an ITmStateChange event is fired.
	/// </summary>
	[Serializable()]
	public class TmComponentStateChangeEventArgs : EventArgs
	{
		private TmComponentState m_previousState;
		private TmComponentState m_state;

		/// <summary>
		/// Constructor for the TmComponentStateChangeEventArgs class
		/// </summary>
		/// <param name="previousState">The previous state of the ITmComponent.</param>
		/// <param name="toState">The state that is being changed to.</param>
		public TmComponentStateChangeEventArgs(TmComponentState previousState, TmComponentState toState)
		{
			m_previousState = previousState;
			m_state = toState;
		}

		/// <summary>
		/// Constructor for the TmComponentStateChangeEventArgs class
		/// </summary>
		/// <param name="previousStateValue">The int representation of the previous state of the ITmComponent.</param>
		/// <param name="toStateValue">The int representation of the the state that is being changed to.</param>
		public TmComponentStateChangeEventArgs(int previousStateValue, int toStateValue)
		{
			// The int is cast without checking, so a value with no matching TmComponentState
			// member is stored as is.
			m_previousState = (TmComponentState)previousStateValue;
			m_state = (TmComponentState)toStateValue;
		}

		/// <summary>
		/// The previous state of an ITmComponentStateChange event.
		/// </summary>
		public TmComponentState PreviousState
		{
			get
			{
				return m_previousState;
			}
		}

		/// <summary>
		/// The state that is being changed to in an ITmComponentStateChange event.
		/// </summary>
		public TmComponentState State
		{
			get
			{
				return m_state;
			}
		}

	}
}
