using System;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Represents an exception that has been detected at runtime. Used in situations
	/// where an exception is thrown at runtime a thread other than the thread on which
	/// the UI (if any) is running, so as is standard for these sorts of situations,
	/// something must take this exception and fire off a new event on the right thread
	/// to be processed by the application's UI.
	/// </summary>
	/// <seealso cref="RuntimeErrorHandler.ExceptionDetected">RuntimeErrorHandler.ExceptionDetected Event</seealso>
	/// <seealso cref="SequenceEngine.ThreadExceptionDetected">SequenceEngine.ThreadExceptionDetected Event</seealso>
	[Serializable]
	public class RuntimeThreadExceptionEventArgs : System.EventArgs
	{
		/// <summary>
		/// These fields have no setters, so the details carried to the UI thread cannot change
		/// after construction.
		/// </summary>
		private System.Exception m_exceptionDetected;
		private string m_threadName;
		
		/// <summary>
		/// Gets the exception object that has been detected.
		/// </summary>
		public System.Exception ExceptionDetected {get {return m_exceptionDetected;}}
		/// <summary>
		/// Gets the name of the thread that was executing the runtime
		/// code when the error was received.
		/// </summary>
		public string ThreadName {get {return m_threadName;}}
		
		/// <summary>
		/// Constructs using the specified exception that was caught.
		/// </summary>
		public RuntimeThreadExceptionEventArgs(System.Exception exceptionDetected, string threadName)
		{
			// Both values are stored exactly as passed, with no null check. Because the class is
			// serializable, the exception must also be serializable if these arguments cross a
			// remoting or application-domain boundary.
			m_exceptionDetected = exceptionDetected;
			m_threadName = threadName;
		}
	}
}
