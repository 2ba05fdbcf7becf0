/*
 * Serializable application exception that pairs a message with an integer status code from an
 * instrument driver call. The code is recorded only by the message-plus-status constructor and is
 * 0 otherwise. GetObjectData stores it under the key StatusCode and the protected serialization
 * constructor reads that key back, so the code survives a serialization boundary.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Agilent.TMFramework.InstrumentDriverInterop
{
    [Serializable]
    public class IviCException : ApplicationException, ISerializable
    {
        #region Internal Data
        private int m_statusCode;
        #endregion
	
        #region Constructors
        public IviCException()
        {
        }
			
        public IviCException(string message)
            : base(message)
        {
        }

        public IviCException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
        
        /// <summary>
        /// Only constructor that records a status code; the other three leave StatusCode at 0.
        /// </summary>
        public IviCException(string message, int statusCode)
            : base(message)
        {
            this.m_statusCode = statusCode;
        }

        protected IviCException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key must match the one written in GetObjectData, or GetInt32 throws when the
            // entry is missing.
            this.m_statusCode = info.GetInt32("StatusCode");
        }

        #region Read Only Properties
        public int StatusCode
        {
            get { return this.m_statusCode; }
        }
        #endregion

	
        #region ISerializable Members

        /// <summary>
        /// Adds to existing <see cref="GetObjectData"/> implementation to save state variables.
        /// </summary>
        /// <include file='ResXDocs.Driver.xml' path='docs/members[@name="IIviWarning.GetObjectData"]/*'/>
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("StatusCode", this.m_statusCode);
        }
        #endregion
    }
}
