/*
 * Defines the exceptions raised for VISA problems. VisaException carries a VisaStatus, adds a
 * localized line describing it to the message, and writes the status into serialized data under
 * "ErrorCode" so it survives a round trip. The other two types carry only a message and an
 * optional inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Agilent.TMFramework.InstrumentIO
{
    [Serializable]
    public class VisaException : ApplicationException
    {
        /// <summary>
        /// No message is passed on, so base.Message is the default ApplicationException text, and
        /// the status line is appended to that.
        /// </summary>
        public VisaException(VisaStatus errorCode)
        {
            this.m_errorCode = errorCode;
        }

        public VisaException(VisaStatus errorCode, string message)
            : base(message)
        {
            this.m_errorCode = errorCode;
        }

        public VisaException(VisaStatus errorCode, string message, Exception inner)
            : base(message, inner)
        {
            this.m_errorCode = errorCode;
        }

        protected VisaException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads back the value stored by GetObjectData as an Int32 and casts it to the enum;
            // this depends on the key matching the one written there.
            this.m_errorCode = (VisaStatus)info.GetInt32("ErrorCode");
        }

        public VisaStatus ErrorCode
        {
            get 
            {
                return this.m_errorCode;
            }
        }

        public override string Message
        {
            get
            {
                // The format string gets the status as {0}, formatted as its enum name, and as
                // {1}, its numeric value. If the resource entry is missing, GetString returns null
                // and only the newline is appended.
                string errorCodeMessage = SR.GetString(SR.VisaException_MessageFormat, this.m_errorCode, (int)this.m_errorCode);
                return base.Message + Environment.NewLine + errorCodeMessage;
            }
        }

        #region SerializeObjectState
        override public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData (info, context);

            // The key must stay identical to the one read in the serialization constructor.
            info.AddValue("ErrorCode", m_errorCode);          
        }
        #endregion

        private VisaStatus m_errorCode;
    }

    [Serializable]
    public class VisaNotInstalledException : ApplicationException
    {
        public VisaNotInstalledException(string message)
            : base(message)
        {
        }

        public VisaNotInstalledException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Needed so the [Serializable] exception can be rebuilt from serialized data; there is no
        /// extra state to restore.
        /// </summary>
        protected VisaNotInstalledException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    [Serializable]
    public class VisaNewerVersionRequiredException : ApplicationException
    {
        public VisaNewerVersionRequiredException(string message)
            : base(message)
        {
        }

        public VisaNewerVersionRequiredException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected VisaNewerVersionRequiredException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
