using System;
using System.Security.Permissions;

namespace Agilent.TMFramework.ComponentModel.Utility
{
	/// <summary>
	/// EventArgs for ChildStateChanged.
	/// </summary>
	[Serializable()]
	public class TmChildStateChangeEventArgs : EventArgs
	{
		/// <summary>
		/// States are kept as plain ints so one args type can carry both component and executable
		/// states; subclasses cast them back.
		/// </summary>
		private int m_previousState;
		private int m_state;
		private object m_childObject;

		/// <summary>
		/// Constructor for the TmChildStateChangeEventArgs class.
		/// </summary>
		/// <param name="childObject">The child component sending the state change event.</param>
		/// <param name="previousState">The previous state of the ITmComponent.</param>
		/// <param name="toState">The state that is being changed to.</param>
		public TmChildStateChangeEventArgs(object childObject, int previousState, int toState)
		{
			m_childObject = childObject;
			m_previousState = previousState;
			m_state = toState;
		}

		/// <summary>
		/// The child object sending the state change event.
		/// </summary>
		public object ChildObject
		{
			get
			{
				return m_childObject;
			}
		}

		/// <summary>
		///  The previous state of the ITmComponent.
		/// </summary>
		public int PreviousState
		{
			get
			{
				return m_previousState;
			}
		}

		/// <summary>
		/// The state that is being changed to.
		/// </summary>
		public int State
		{
			get
			{
				return m_state;
			}
		}
	}

	/// <summary>
	/// EventArgs for ChildStateChanged.
	/// </summary>
	[Serializable()]
	public class TmComponentChildStateChangeEventArgs : TmChildStateChangeEventArgs
	{
		/// <summary>
		/// Constructor for the TmComponentChildStateChangeEventArgs class.
		/// </summary>
		/// <param name="childObject">The child component sending the state change event.</param>
		/// <param name="previousState">The previous state of the ITmComponent.</param>
		/// <param name="toState">The state that is being changed to.</param>
		public TmComponentChildStateChangeEventArgs(ITmComponent childObject, TmComponentState previousState, TmComponentState toState)
			:base(childObject, (int) previousState, (int)toState)
		{
		}

		/// <summary>
		/// The child object sending the state change event.
		/// </summary>
		public ITmComponent ChildObject
		{
			get
			{
				// Returns null if the stored child is not an ITmComponent.
				return (base.ChildObject as ITmComponent);
			}
		}

		/// <summary>
		/// The previous state of the ITmComponent.
		/// </summary>
		public TmComponentState PreviousState
		{
			get
			{
				return (TmComponentState)base.PreviousState;
			}
		}

		/// <summary>
		/// The state that is being changed to.
		/// </summary>
		public TmComponentState State
		{
			get
			{
				return (TmComponentState)base.State;
			}
		}
	}
}
