/*
 * Carries a status message and a whole-number completion percentage for progress events.
 */
using System;

namespace Agilent.TMFramework
{
	public class ProgressUpdateEventArgs : EventArgs
	{
		string m_message;
		int m_percentComplete;

		/// <summary>
		/// The float percentage is truncated toward zero, so 99.9 becomes 99.
		/// </summary>
		public ProgressUpdateEventArgs(string message, float percentComplete) : this(message, (int)percentComplete) { }

		public ProgressUpdateEventArgs(string message, int percentComplete)
		{
			m_message = message;
			m_percentComplete = percentComplete;
		}

		public string Message { get { return m_message; } }

		public int PercentComplete { get { return m_percentComplete; } }
	}
}
