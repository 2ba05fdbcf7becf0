using System;
using System.Resources;
using Agilent.TMFramework.InstrumentIO;

namespace Agilent.TMFramework.InstrumentDriverInterop
{
    /// <summary>
    /// Base for VXIplug&amp;play driver wrappers. It has the same lifecycle as IviCDriver but takes
    /// no option string. Operations throw until a derived class overrides them.
    /// </summary>
    public abstract class VxipnpDriver : System.MarshalByRefObject, System.IDisposable
    {
        #region Internal Data.

        private string m_resourceName;
        private bool m_idQueryOnInit;
        private bool m_resetOnInit;

        /// <summary>
        /// This stays 0 until a derived class sets it through SetViSessionHandle.
        /// </summary>
        private int m_viSessionHandle;
        private int m_lastStatusCode;

        private bool m_disposed;
        private static ResourceManager s_rm = null;
        private static object s_syncObj = new object();
	    #endregion
	  
        #region Constructor
        protected VxipnpDriver(string resourceName, bool idQuery, bool reset)
        {
            this.m_resourceName = resourceName;
            this.m_idQueryOnInit = idQuery;
            this.m_resetOnInit = reset;

            this.m_viSessionHandle = 0;
            this.m_disposed = false;
        }
        #endregion
    	
        #region Destructor
        /// <summary>
        /// Reached only when Dispose was never called. Passing false tells overrides not to touch
        /// other managed objects.
        /// </summary>
        ~VxipnpDriver()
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
            // Throws ObjectDisposedException on a second Close, while a second Dispose just
            // returns.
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
            // Called after Dispose(true), so finalization is suppressed only once cleanup has
            // returned.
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
            // The flag is private, so an override must remember on its own whether it already
            // closed the session.
            if (this.m_disposed)
                return;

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
                // Double-checked creation. The inner check stops two racing threads from each
                // building a manager.
                if (VxipnpDriver.s_rm == null)
                {
                    lock (VxipnpDriver.s_syncObj)
                    {
                        if (VxipnpDriver.s_rm == null)
                            VxipnpDriver.s_rm = new ResourceManager(typeof(VxipnpDriver));
                    }
                }

                return VxipnpDriver.s_rm;
            }
        }
	    #endregion

	    #region Commands
	    /// <include file='ResXDocs.Driver.xml' path='docs/members[@name="IIviDriver.Reset"]/*'/>
	    public virtual void Reset()
	    {
		    // The disposed check comes first, so callers get ObjectDisposedException rather than
		    // the unimplemented error.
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
        protected void SetViSessionHandle(int handle)
	    {
	        this.m_viSessionHandle = handle;
	    }
	    
	    /// <summary>
	    /// GenerateErrorMessage reads only this value, so set it after every driver call whose
	    /// failure may be reported.
	    /// </summary>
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

	    protected void UnimplementedFunction()
        {
            // Always throws, with the localized unimplemented-function text and a StatusCode of 0.
            throw new VxipnpException(Rm.GetString("Vxipnp_UnimplementedFunction"));
        }

        protected string GenerateErrorMessage()
        {
            String errMsg = null;
            String totalMsg;

            // A code that VisaUtil.Failed does not report as a failure yields an empty string, not
            // null.
            if (VisaUtil.Failed(LastStatusCode))
            {
                String msg = Rm.GetString("Driver_ErrorReturned");

                switch (LastStatusCode)
                {
                    case (int)VxipnpConstants.ErrorIdQueryFailed:
                        errMsg = Rm.GetString("Vxipnp_Error_FailIdQuery");
                        break;
                    case (int)VxipnpConstants.ErrorInvalidResponse:
                        errMsg = Rm.GetString("Vxipnp_Error_InvResponse");
                        break;
                    case (int)VxipnpConstants.ErrorParameter1:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter1");
                        break;
                    case (int)VxipnpConstants.ErrorParameter2:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter2");
                        break;
                    case (int)VxipnpConstants.ErrorParameter3:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter3");
                        break;
                    case (int)VxipnpConstants.ErrorParameter4:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter4");
                        break;
                    case (int)VxipnpConstants.ErrorParameter5:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter5");
                        break;
                    case (int)VxipnpConstants.ErrorParameter6:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter6");
                        break;
                    case (int)VxipnpConstants.ErrorParameter7:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter7");
                        break;
                    case (int)VxipnpConstants.ErrorParameter8:
                        errMsg = Rm.GetString("Vxipnp_Error_Parameter8");
                        break;
                    default:
                        // Enum.GetName gives null for values with no VisaStatus member, which
                        // falls back to the unknown-error text.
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

                // Formats the status code, "VXIplug&play" and "Init" into arguments 0 to 2 of the
                // Driver_ErrorReturned text.
                totalMsg = String.Format(msg, LastStatusCode, "VXIplug&play", "Init");
                // errMsg is null only when a resource key is missing. The specific text goes
                // first, then a newline, then the formatted line.
                if (errMsg != null)
                    totalMsg = errMsg + "\n" + totalMsg;
            }
            else
            {
                totalMsg = String.Empty;
            }

            return totalMsg;
        }
        #endregion    
    }
}
