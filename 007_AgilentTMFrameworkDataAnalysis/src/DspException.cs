/*
 * Carries a message and an optional inner exception as an ApplicationException, and can be
 * serialized and restored through its protected SerializationInfo constructor.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Agilent.TMFramework.DataAnalysis
{
	[Serializable()]
	public class DspException : ApplicationException
	{
		public DspException(string message) : base(message) {}
		
		public DspException(string message, Exception inner) : base(message, inner) {}

		protected DspException(SerializationInfo info, StreamingContext context) : base(info, context){}
	}
}
