using System;
using System.Runtime.Serialization;

namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// Exception type that wraps instrument IO exceptions.
	/// </summary>
	[Serializable()]
	public class InteractiveIoException : ApplicationException
	{
		/// <summary>
		/// Message then starts from the default base text, followed by the error-code line.
		/// </summary>
		public InteractiveIoException(int errorCode)
		{
			m_errorCode = errorCode;
		}

		public InteractiveIoException(int errorCode, string message) : base(message)
		{
			m_errorCode = errorCode;
		}

		/// <summary>Initializes a new instance of the <see cref="InteractiveIoException"/> class with the
		/// specified description and inner exception.</summary>
		/// <param name="errorCode">The error code reported by the instrument IO.</param>
		/// <param name="message">A string containing a description that can be shown to 
		/// the user.</param>
		/// <param name="inner">The exception that is the cause of this exception.  If no
		/// exception is specified, then this method initializes <see cref="Exception.InnerException"/> to 
		/// <see langword="null"/>.</param>
		public InteractiveIoException(int errorCode, string message, Exception inner) : base(message, inner)
		{
			m_errorCode = errorCode;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InteractiveIoException"/> class 
		/// with serialized data.
		/// </summary>
		/// <param name="info">
		/// The <see cref="SerializationInfo"/> that holds the serialized object data about 
		/// the exception being thrown.
		/// </param>
		/// <param name="context">
		/// The <see cref="StreamingContext"/> that contains contextual information about 
		/// the source or destination.
		/// </param>
		protected InteractiveIoException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The key must match the one written in GetObjectData, or deserialization throws.
			m_errorCode = info.GetInt32("ErrorCode");
		}

		public int ErrorCode
		{
			get {return m_errorCode;}
		}

		public override string Message
		{
			get
			{
				// The format resource receives the error code as {0}; the result is added on its
				// own line after the base message.
				String additionalMessage = String.Format(SR.GetString("InteractiveIoException_MessageFormat"), m_errorCode);
				
				return base.Message + Environment.NewLine + additionalMessage;
			}
		}

		/// <summary>
		/// Stores the error code so it survives serialization; the base data must be written first.
		/// </summary>
		public override void  GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// other instrumentIO info
			info.AddValue("ErrorCode", m_errorCode);
		}

		private int m_errorCode;
	}
}
