using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Agilent.TMFramework.InstrumentIO
{
   /// <summary>
   /// The exception that is thrown when an error occurs in converting a VisaResourceName string to a VisaResourceName object.
   /// </summary>
   [Serializable]
	public class VisaResourceNameFormatException : ApplicationException
	{
		public VisaResourceNameFormatException(string message) : base(message)
		{
		}

		public VisaResourceNameFormatException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Binary serialization needs this constructor to rebuild the exception, for example when
		/// it crosses an application domain boundary.
		/// </summary>
		protected VisaResourceNameFormatException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
