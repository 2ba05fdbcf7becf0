/*
 * Defines the exceptions the state machine code throws. StateMachineException derives from
 * TmException, and the other five derive from it, so one catch of StateMachineException covers
 * them all. Each type has the same four constructors: serialization, default, message, and message
 * with inner exception. PauseProvider.Check throws StoppedException or AbortedException when it
 * sees a stop or abort request, and PauseProvider.Resume throws InvalidStateTransitionException
 * when the provider is not paused.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.TMFramework.ComponentModel.Exceptions
{
	/// <summary>
	/// Summary description for StateMachineException.
	/// </summary>
	[Serializable]
	public class StateMachineException : TmException
	{
		/// <summary>
		/// TmException reads its own saved message and stack context from the info here, so every
		/// derived serialization constructor must chain to this one.
		/// </summary>
		protected StateMachineException(SerializationInfo info, StreamingContext context) : base (info, context) {}

		public StateMachineException()
		{
		}

		/// <summary>
		/// TmException keeps the message itself and returns it from its Message override, instead
		/// of passing it to ApplicationException.
		/// </summary>
		public StateMachineException(string message) : base (message)
		{
		}

		/// <summary>
		/// TmException gives ApplicationException an empty message plus the inner exception, and
		/// stores the text itself.
		/// </summary>
		public StateMachineException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	/// <summary>
	/// PauseProvider.Resume throws this type when it is called while m_paused is false.
	/// </summary>
	[Serializable]
	public class InvalidStateTransitionException : StateMachineException
	{
		protected InvalidStateTransitionException(SerializationInfo info, StreamingContext context) : base (info, context) {}

		public InvalidStateTransitionException()
		{
		}

		public InvalidStateTransitionException(string message) : base (message)
		{
		}

		public InvalidStateTransitionException(string message, Exception inner) : base(message, inner)
		{
		}
	}

	[Serializable]
	public class StateTransitionException : StateMachineException
	{
		protected StateTransitionException(SerializationInfo info, StreamingContext context) : base (info, context) {}

		public StateTransitionException() {}

		public StateTransitionException(string message) : base (message) {}

		public StateTransitionException(string message, Exception inner) : base(message, inner) {}
	}

	[Serializable]
	public class ObjectExposeException : StateMachineException
	{
		protected ObjectExposeException(SerializationInfo info, StreamingContext context) : base (info, context) {}

		public ObjectExposeException() {}

		public ObjectExposeException(string message) : base (message) {}

		public ObjectExposeException(string message, Exception inner) : base(message, inner) {}
	}

	/// <summary>
	/// Exception thrown when a StateMachine is stopped.
	/// </summary>
	[Serializable] public class StoppedException : StateMachineException
	{
		/// <summary>
		/// Thrown after the calling thread has added itself to the acknowledged list for a stop
		/// request, and only when throwException is true.
		/// </summary>
		protected StoppedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}

		public StoppedException() {}
		public StoppedException(string message) : base (message) {}
		public StoppedException(string message, Exception inner) : base(message, inner) {}
	}

	/// <summary>
	/// Exception thrown when a StateMachine is aborted.
	/// </summary>
	public class AbortedException : StateMachineException
	{
		/// <summary>
		/// Thrown the same way as StoppedException, but for an abort request.
		/// </summary>
		protected AbortedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {}

		public AbortedException() {}
		public AbortedException(string message) : base (message) {}
		public AbortedException(string message, Exception inner) : base(message, inner) {}
	}
}
