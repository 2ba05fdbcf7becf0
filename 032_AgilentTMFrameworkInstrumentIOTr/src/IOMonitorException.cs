/*
 * A serializable application exception for the tracing component that carries a message and,
 * optionally, an inner exception.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    [Serializable()]
    public class IOMonitorException : System.ApplicationException
    {
        public IOMonitorException(string message) : base (message)
        {
        }

        public IOMonitorException(string message, Exception inner) : base (message, inner)
        {
        }

        /// <summary>
        /// Needed with the Serializable attribute so the exception can be rebuilt when it is
        /// deserialized.
        /// </summary>
        protected IOMonitorException(SerializationInfo info, StreamingContext context) : base (info, context)
        {
        }
    }
}
