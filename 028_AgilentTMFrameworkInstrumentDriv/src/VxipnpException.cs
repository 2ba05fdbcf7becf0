/*
 * Serializable application exception that carries a driver status code along with its message. The
 * VxipnpDriver and IviCDriver bases throw it from UnimplementedFunction through the message-only
 * constructor, so StatusCode reads 0 there and the text comes from a resource string.
 * GetObjectData saves the code under the key StatusCode and the serialization constructor restores
 * it from there.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Agilent.TMFramework.InstrumentDriverInterop
{
    [Serializable]
    public class VxipnpException : ApplicationException, ISerializable
    {
        #region Internal Data
        private int m_statusCode;
        #endregion
	
        #region Constructors
        public VxipnpException()
        {
        }
			
        public VxipnpException(string message)
            : base(message)
        {
        }

        public VxipnpException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
        
        /// <summary>
        /// Use this overload when a failed status such as ErrorIdQueryFailed should reach the
        /// caller through StatusCode.
        /// </summary>
        public VxipnpException(string message, int statusCode)
            : base(message)
        {
            this.m_statusCode = statusCode;
        }

        protected VxipnpException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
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
            // This is the same key the serialization constructor reads, so renaming one side
            // breaks deserialization.
            info.AddValue("StatusCode", this.m_statusCode);
        }
        #endregion
    }
}
