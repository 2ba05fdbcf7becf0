using System;
using System.Resources;
using Agilent.TMFramework.InstrumentIO;

namespace Agilent.TMFramework.InstrumentDriverInterop
{
    /// <summary>
    /// Base for IVI-C driver wrappers. It keeps the init settings and the session state. Every
    /// driver operation here throws until a derived class overrides it. Deriving from
    /// MarshalByRefObject means other application domains use it by reference, not by copy.
    /// </summary>
    public abstract class IviCDriver : System.MarshalByRefObject, System.IDisposable
    {
        #region Internal Data.

        private string m_resourceName;
        private bool m_idQueryOnInit;
        private bool m_resetOnInit;
        private string m_optionString;

        /// <summary>
        /// This stays 0 until a derived class calls SetViSessionHandle. The base class never opens
        /// or closes the session itself.
        /// </summary>
        private int m_viSessionHandle;
        /// <summary>
        /// GenerateErrorMessage reads this. A derived class should store each driver call's status
        /// here before it builds an error message.
        /// </summary>
        private int m_lastStatusCode;

        private bool m_disposed;
        /// <summary>
        /// All instances share this. It is created on the first read of Rm, guarded by s_syncObj.
        /// </summary>
        private static ResourceManager s_rm = null;
        private static object s_syncObj = new object();
	    #endregion
	  
        #region Constructor
        /// <summary>
        /// This overload leaves OptionString null. Use the other overload to pass one.
        /// </summary>
        protected IviCDriver(string resourceName, bool idQuery, bool reset)
        {
            this.m_resourceName = resourceName;
            this.m_idQueryOnInit = idQuery;
            this.m_resetOnInit = reset;

            this.m_viSessionHandle = 0;
            this.m_disposed = false;
        }

        protected IviCDriver(string resourceName, bool idQuery, bool reset, string optionString)
        {
            this.m_resourceName = resourceName;
            this.m_idQueryOnInit = idQuery;
            this.m_resetOnInit = reset;
            this.m_optionString = optionString;

            this.m_viSessionHandle = 0;
            this.m_disposed = false;
        }
        #endregion
    	
        #region Destructor
        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization. It
        /// passes false so overrides skip managed objects that may already have been finalized.
        /// </summary>
        ~IviCDriver()
        {
            this.Dispose(false);
        }
        #endregion
	
	
        
        #region IDisposable Members

        /// <overloads>
        /// Closes the I/O session to the instrument and disposes of the instrument driver object.
        /// </overloads>
        /// <devdoc>
        /// Closes the I/O session to the instrument and disposes of the instrument driver object.
        /// </devdoc>
        /// <summary>
        /// Closes the I/O session to the instrument and disposes of the instrument driver object.
        /// </summary>
        /// <remarks>
        /// This method must be called when you are finished with an instrument. To insure these methods 
        /// are always called, you should use the <see langword="finally"/> or <see langword="Using"/> constructs.  
        /// This allows proper disposal of the driver instance and associated IO resources in all cases.
        /// </remarks>
        public void Close()
        {
            // Unlike Dispose, Close on a driver that is already disposed throws
            // ObjectDisposedException instead of returning quietly.
            this.VerifyObjectState();
            this.Dispose();
        }

        /// <overloads>
        /// Closes the I/O session to the instrument and disposes of the instrument driver object.
        /// </overloads>
        /// <devdoc>
        /// Closes the I/O session to the instrument and disposes of the instrument driver object.
        /// </devdoc>
        /// <summary>
        /// Closes the I/O session to the instrument and disposes of the instrument driver object.
        /// </summary>
        /// <remarks>
        /// This method must be called when you are finished with an instrument. To insure these methods 
        /// are always called, you should use the <see langword="finally"/> or <see langword="Using"/> constructs.  
        /// This allows proper disposal of the driver instance and associated IO resources in all cases.
        /// </remarks>
        public void Dispose()
        {
            this.Dispose(true);
            // Called after Dispose(true). If an override throws, finalization is not suppressed,
            // so the finalizer still gets a chance to release the session.
            System.GC.SuppressFinalize(this);
        }
        #endregion

        /// <overloads>
        /// Closes the I/O session to the instrument and disposes of the instrument driver object.
        /// </overloads>
        /// <devdoc>
        /// Closes the I/O session to the instrument and disposes of the instrument driver object.
        /// </devdoc>
        /// <summary>
        /// Closes the I/O session to the instrument and disposes of the instrument driver object.
        /// </summary>
        /// <remarks>
        /// This method must be called when you are finished with an instrument.  To insure this method 
        /// is always called, you should use the <see langword="using"/> statement when instantiating the driver instance.  
        /// This allows proper disposal of the driver instance and associated IO resources in all cases.
        /// <para>
        /// The IIviDriver.Close method calls IIviDriver.Dispose and permits an alternative syntax 
        /// for instrument I/O session termination in a <see langword="try"/>...<see langword="catch"/>...<see langword="finally"/> construct.
        /// All three interface methods are provided to permit compatibility with a variety of language conventions.
        /// </para>
        /// Failure of this method may leak system resources.
        /// </remarks>
        protected virtual void Dispose(bool disposing)
        {
            // Derived classes cannot read m_disposed. An override that closes the session must
            // track its own closed state so that repeated calls do not close it twice.
            if (this.m_disposed)
                return;

            // From here on, VerifyObjectState throws for every command that checks it.
            this.m_disposed = true;
        }        

        #region Read Only Properties.

        public string ResourceName
        {
            get { return this.m_resourceName; }
        }
	    
        public bool IdQueryOnInit
        {
            get { return this.m_idQueryOnInit; }
        }
	    
        public bool ResetOnInit
        {
            get { return this.m_resetOnInit; }
        }
        
        public string OptionString
	    {
	        get { return this.m_optionString; }
	    }

        public int ViSessionHandle
        {
            get { return this.m_viSessionHandle; }
        }
	    
        public int LastStatusCode
        {
            get { return this.m_lastStatusCode; }
        }
	    
        protected static ResourceManager Rm
        {
            get
            {
                // The first check, outside the lock, lets later reads skip the lock. The second
                // check, inside it, stops two threads that both saw null from each creating a
                // manager.
                if (IviCDriver.s_rm == null)
                {
                    lock (IviCDriver.s_syncObj)
                    {
                        if (IviCDriver.s_rm == null)
                            IviCDriver.s_rm = new ResourceManager(typeof(VxipnpDriver));
                    }
                }

                return IviCDriver.s_rm;
            }
        }
	    #endregion

	    #region Commands
	    /// <include file='ResXDocs.Driver.xml' path='docs/members[@name="IIviDriver.Reset"]/*'/>
	    public virtual void Reset()
	    {
		    // The state is checked first, so a disposed driver reports ObjectDisposedException
		    // rather than the unimplemented error. Overrides should keep this check.
		    this.VerifyObjectState();
		    this.UnimplementedFunction();
	    }

	    /// <include file='ResXDocs.Driver.xml' path='docs/members[@name="IIviDriver.SelfTest"]/*'/>
	    public virtual void SelfTest(ref short testResult, ref string testMessage)
	    {
		    this.VerifyObjectState();
		    this.UnimplementedFunction();
	    }

	    /// <include file='ResXDocs.Driver.xml' path='docs/members[@name="IIviDriver.RevisionQuery"]/*'/>
	    public virtual void RevisionQuery(ref string driverRev, ref string instrRev)
	    {
		    this.VerifyObjectState();
		    this.UnimplementedFunction();
	    }

	    /// <include file='ResXDocs.Driver.xml' path='docs/members[@name="IIviDriver.ErrorQuery"]/*'/>
        public virtual void ErrorQuery(ref int error, ref string errorMessage)
        {
		    this.VerifyObjectState();
		    this.UnimplementedFunction();
        }

	    /// <include file='ResXDocs.Driver.xml' path='docs/members[@name="IIviDriver.GetMessage"]/*'/>
        public virtual void ErrorMessage(int errorCode, ref string message)
        {
		    this.VerifyObjectState();
		    this.UnimplementedFunction();
        }
	    #endregion
	    
	    #region Internal and Protected Methods
        /// <summary>
        /// Nothing checks the value. Derived drivers must set it after opening the session.
        /// </summary>
        protected void SetViSessionHandle(int handle)
	    {
	        this.m_viSessionHandle = handle;
	    }
	    
	    protected void SetLastStatusCode(int code)
	    {
	        this.m_lastStatusCode = code;
	    }
	    
	    protected void VerifyObjectState()
	    {
		    if (this.m_disposed)
		    {
			    throw new System.ObjectDisposedException(this.GetType().ToString());
		    }
	    }
	    #endregion
	
        #region Miscellaneous Methods
        /// <summary>
        /// Methods in this region do not call VerifyObjectState. Unless overridden, they throw the
        /// unimplemented error even on a disposed driver.
        /// </summary>
        public virtual void ClearError()
        {
            this.UnimplementedFunction();
        }

        public virtual void Disable()
        {
            this.UnimplementedFunction();
        }

        public virtual void GetAttributeViInt32(string repCapIdentifier, int attributeID, ref int attributeValue)
        {
            this.UnimplementedFunction();
        }

        public virtual void GetAttributeViReal64(string repCapIdentifier, int attributeID, ref double attributeValue)
        {
            this.UnimplementedFunction();
        }

        public virtual void GetAttributeViBoolean(string repCapIdentifier, int attributeID, ref bool attributeValue)
        {
            this.UnimplementedFunction();
        }

        public virtual void GetAttributeViSession(string repCapIdentifier, int attributeID, ref int attributeValue)
        {
            this.UnimplementedFunction();
        }

        public virtual void GetAttributeViString(string repCapIdentifier, int attributeID, int attributeValueBufferSize, ref string attributeValue)
        {
            this.UnimplementedFunction();
        }

        public virtual void GetError(ref int errorCode, int errorDescriptionBufferSize, ref string errorDescription)
        {
            this.UnimplementedFunction();
        }

        public virtual void InvalidateAllAttributes()
        {
            this.UnimplementedFunction();
        }

        public virtual void LockSession(ref bool callerHasLock)
        {
            this.UnimplementedFunction();
        }

        public virtual void ResetWithDefaults()
        {
            this.UnimplementedFunction();
        }

        public virtual void SetAttributeViInt32(string repCapIdentifier, int attributeID, int attributeValue)
        {
            this.UnimplementedFunction();
        }

        public virtual void SetAttributeViReal64(string repCapIdentifier, int attributeID, double attributeValue)
        {
            this.UnimplementedFunction();
        }

        public virtual void SetAttributeViBoolean(string repCapIdentifier, int attributeID, bool attributeValue)
        {
            this.UnimplementedFunction();
        }

        public virtual void SetAttributeViString(string repCapIdentifier, int attributeID, string attributeValue)
        {
            this.UnimplementedFunction();
        }

        public virtual void SetAttributeViSession(string repCapIdentifier, int attributeID, int attributeValue)
        {
            this.UnimplementedFunction();
        }

        public virtual void UnlockSession(ref bool callerHasLock)
        {
            this.UnimplementedFunction();
        }
        #endregion
	
        /// <summary>
        /// Turns LastStatusCode into a readable message. Returns an empty string when
        /// VisaUtil.Failed does not report the code as a failure.
        /// </summary>
        protected string GenerateErrorMessage()
        {
            String errMsg = null;
            String totalMsg;

            if (VisaUtil.Failed(LastStatusCode))
            {
                String msg = Rm.GetString("Driver_ErrorReturned");

                // Parameter and query errors get their own text. Any other failing code is named
                // after the VisaStatus member with that value, if one exists.
                switch (LastStatusCode)
                {
                    case (int)IviCConstants.ErrorIdQueryFailed:
                        errMsg = Rm.GetString("Vxipnp_Error_FailIdQuery");
                        break;
                    case (int)IviCConstants.ErrorInvalidResponse:
                        errMsg = Rm.GetString("Vxipnp_Error_InvResponse");
                        break;
                    case (int)IviCConstants.ErrorParameter1:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter1");
                        break;
                    case (int)IviCConstants.ErrorParameter2:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter2");
                        break;
                    case (int)IviCConstants.ErrorParameter3:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter3");
                        break;
                    case (int)IviCConstants.ErrorParameter4:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter4");
                        break;
                    case (int)IviCConstants.ErrorParameter5:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter5");
                        break;
                    case (int)IviCConstants.ErrorParameter6:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter6");
                        break;
                    case (int)IviCConstants.ErrorParameter7:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter7");
                        break;
                    case (int)IviCConstants.ErrorParameter8:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter8");
                        break;
                    default:
                        // Enum.GetName returns null when no VisaStatus member has this value, and
                        // that selects the generic unknown-error text.
                        String resName = Enum.GetName(typeof(VisaStatus), LastStatusCode);
                        if (resName != null)
                        {
                            errMsg = String.Format(Rm.GetString("Vxipnp_VISA_Error"), resName);
                        }
                        else
                        {
                            errMsg = Rm.GetString("Vxipnp_NotKnownVppError");
                        }
                        break;
                }

                // Arguments 0 to 2 are the status code, the standard name and the fixed operation
                // name "Init". For example, ErrorParameter2 yields the parameter-2 text, a
                // newline, then this formatted line.
                totalMsg = String.Format(msg, LastStatusCode, "IVI-C", "Init");
                // ResourceManager.GetString returns null for a missing key. In that case only the
                // formatted line is returned.
                if (errMsg != null)
                    totalMsg = errMsg + "\n" + totalMsg;
            }
            else
            {
                totalMsg = String.Empty;
            }

            return totalMsg;
        }

	    protected void UnimplementedFunction()
        {
            // Always throws VxipnpException, even from IVI-C drivers. Callers catch that type for
            // operations a driver does not provide.
            throw new VxipnpException(Rm.GetString("Vxipnp_UnimplementedFunction"));
        }
    }
}
