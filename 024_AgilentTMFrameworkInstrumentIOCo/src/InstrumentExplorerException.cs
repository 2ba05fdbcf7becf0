using System;
using System.Runtime.Serialization;

namespace Agilent.TMFramework.InstrumentIO.Configuration 
{
	/// <summary>
	/// The exception that is thrown when Instrument Explorer libraries encounter an error.
	/// </summary>
	[Serializable]
	public class InstrumentExplorerException : ApplicationException
	{
		/// <summary>
		/// Constructs a new <see cref="InstrumentExplorerException"/> instance with the 
		/// specified <paramref name="message"/>.
		/// </summary>
		/// <param name="message">A more detailed description of the error that occurred.</param>
		public InstrumentExplorerException(string message) : base(message) {}

		/// <summary>
		/// Constructs a new <see cref="InstrumentExplorerException"/> instance with the specified 
		/// exception <paramref name="message"/>. Additionally, 
		/// specifies the underlying <paramref name="inner"/> exception that is the cause
		/// of this exception.
		/// </summary>
		/// <param name="message">A more detailed description of the error that occurred.</param>
		/// <param name="inner">The underlying exception that caused this exception.</param>
		public InstrumentExplorerException(string message, System.Exception inner) : base(message, inner) {}

		/// <summary>
		/// Constructs a new <see cref="InstrumentExplorerException"/> instance with 
		/// serialized data specified 
		/// by the <paramref name="info"/> and <paramref name="context"/>
		/// parameters.
		/// </summary>
		/// <param name="info">A <see cref="SerializationInfo"/> that holds the serialized object data 
		/// about the exception being thrown.</param>
		/// <param name="context">A <see cref="StreamingContext"/> that contains contextual information about the source or
		/// destination.</param>
		protected InstrumentExplorerException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
