using System;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Collections;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// Summary description for TmException.
	/// </summary>

	[Serializable]
	public class TmException : System.ApplicationException
	{
		/// <summary>
		/// The message is kept here rather than in the base, so Message reports it and the
		/// AddContext overloads can rewrite it.
		/// </summary>
		private string m_message = String.Empty;
		private ArrayList m_stackTrace = new ArrayList();

		protected TmException(SerializationInfo info, StreamingContext context) : base (info, context) 
		{
			m_message = info.GetString("m_message");
			m_stackTrace = (ArrayList)info.GetValue("m_stackTrace", typeof(ArrayList));
		}

		// This function is required for implementing the
		// ISerializable interface.
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("m_message", m_message, typeof(string));
			info.AddValue("m_stackTrace", m_stackTrace, typeof(ArrayList));
			base.GetObjectData (info, context);
		}

		public TmException()
		{
 		}

		public TmException(String message) 
		{
			m_message = message;
		}

		/// <summary>
		/// The base gets an empty message; only the Message override carries the text.
		/// </summary>
		public TmException(String message, Exception inner) : base (string.Empty, inner)
		{
			m_message = message;
		}
		
		public override String Message
		{
			get { return m_message; }
		}
		public override string StackTrace
		{
			get 
			{
				string errorString = base.StackTrace;
			
				// Each inserted fragment shifts later positions, and positions were measured on
				// the trace as it stood when that context was added, so they are applied in the
				// order added.
				foreach (intString cat in m_stackTrace)
				{
					 errorString = (errorString ?? string.Empty).Insert(cat.Position, cat.Value);
				}
				return errorString; 
			}
		}

        /// <summary>
        /// Adds context information to an exception catch that then gets re-thrown.
        /// </summary>
        /// <param name="prefix">String to put at beginning of exception message (NOTE that this is not a pre-exception message to be printed before the exception. It is tacked into the message itself. So use wisely.)</param>
        /// <param name="suffix">String to put at end (again, it is tacked on with no extra space or punctuation, so be careful)</param>
        /// <param name="additonalStackInfo">The arg used to push context information onto the exception stack for PHOENIX.</param>
        public void AddContext(string prefix, string suffix, string additonalStackInfo)
		{
			// Prefix and suffix are joined with no separator; "A " + "msg" + "!" gives "A msg!".
			m_message = prefix + this.Message + suffix;
			// The position is the last ":line" in the trace; without one (no line numbers, or
			// never thrown) the context goes at the end.
			AddContext(additonalStackInfo);
		}
        /// <summary>
        /// Adds context information to an exception catch that then gets re-thrown.
        /// </summary>
        /// <param name="prefix">String to put at beginning of exception message (NOTE that this is not a pre-exception message to be printed before the exception. It is tacked into the message itself. So use wisely.)</param>
        /// <param name="suffix">String to put at end (again, it is tacked on with no extra space or punctuation, so be careful)</param>
        public void AddContext(string prefix, string suffix)
		{
			m_message = prefix + this.Message + suffix;
		}

        /// <summary>
        /// Adds context information  to an exception catch that then gets re-thrown (this version doesn't allow prefix or suffix for the message).
        /// </summary>
        /// <param name="additonalStackInfo">String used to push context information onto the exception stack for PHOENIX.</param>
        public void AddContext(string additonalStackInfo)
		{
			string trace = StackTrace ?? string.Empty;
			int val = trace.LastIndexOf(":line");
			m_stackTrace.Add(new intString(val < 0 ? trace.Length : val, " " + additonalStackInfo + " ")); 
		}

        /// <summary>
        /// Adds context information to an exception catch that then gets re-thrown.
        /// </summary>
        /// <param name="prefix">String to put at beginning of exception message (NOTE that this is not a pre-exception message to be printed before the exception. It is tacked into the message itself. So use wisely.)</param>
        /// <param name="suffix">String to put at end (again, it is tacked on with no extra space or punctuation, so be careful)</param>
        /// <param name="format">String used to push context information onto the exception stack for PHOENIX. It is a format string that can contain python that will be evaluated within PHOENIX.</param>
        /// <param name="parameters">list of parameters used with format, if format is a format string with N parameters, you need to pass at least N parameters.</param>
        public void AddContext(string prefix, string suffix, string format, params object[] parameters)
		{
			// Format must find an argument for each placeholder, or String.Format throws before
			// any context is added.
			AddContext(prefix, suffix, String.Format(format, parameters)); 
		}

        /// <summary>
        /// A position in the stack text paired with the string inserted there.
        /// </summary>
        private class intString
		{
			public int Position;
			public string Value;
			public intString(int position, string value)
			{
				Position = position;
				Value = value;
			}
		}
	}
}
