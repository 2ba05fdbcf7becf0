using System;
using System.Runtime.InteropServices;

namespace Agilent.Telvelor.Licensing
{
    #region TelvelorLicenseException

    /// <summary>
    /// Represents errors that occur during Licensing.
    /// </summary>
    /// <include file='../docs/component.doc.xml' path='doc/members/member[@name="T:TelvelorLicenseException"]/*' />
    [Serializable]
    public sealed class TelvelorLicenseException : ApplicationException
    {

        #region "Constructor"
        /// <include file='../docs/component.doc.xml' path='doc/members/member[@name="M:TelvelorLicenseException.#ctor(System.Int32,System.Int32,System.Int32,System.String,System.Exception)"]/*' />
        public TelvelorLicenseException(int errorNumber, int minorErrorNumber, int systemErrorNumber, string message, Exception inner) : base(message, inner)
        {
            // These fields hold the major, minor and system numbers that the caller gives. This
            // exception type only stores them.
            this.m_majorErrorNumber = errorNumber;
            this.m_minorErrorNumber = minorErrorNumber;
            this.m_systemErrorNumber = systemErrorNumber;
        }

        /// <summary>
        /// Initializes a new instance of the TelvelorLicenseException class.
        /// </summary>
        /// <param name="errorNumber">The major error number that caused this exception.</param>
        /// <param name="minorErrorNumber">The minor error number that caused this exception.</param>
        /// <param name="systemErrorNumber">The corresponding system error code.</param>
        /// <param name="message">The message that describes the error.</param>
        public TelvelorLicenseException(int errorNumber, int minorErrorNumber, int systemErrorNumber, string message) : base(message)
        {
            // Same as the constructor with an inner exception, except that InnerException stays
            // null.
            this.m_majorErrorNumber = errorNumber;
            this.m_minorErrorNumber = minorErrorNumber;
            this.m_systemErrorNumber = systemErrorNumber;
        }

        /// <summary>
        /// Initializes a new instance of the TelvelorLicenseException class with a specified message.
        /// </summary>
        /// <param name="errorNumber">The major error number that caused this exception.</param>
        /// <param name="message">The message that describes the error.</param>
        public TelvelorLicenseException(int errorNumber, string message)
            : base(message)
        {
            // The minor and system numbers are left at 0 here.
            this.m_majorErrorNumber = errorNumber;
        }
        /// <summary>
        /// Initializes a new instance of the TelvelorLicenseException class with an errorNumber.
        /// </summary>
        /// <param name="errorNumber">The major error number that caused this exception.</param>
        public TelvelorLicenseException(int errorNumber)
            : base()
        {
            // The message comes from the base class default. The minor and system numbers stay 0.
            this.m_majorErrorNumber = errorNumber;
        }

        /// <summary>
        /// Initializes a new instance of the TelvelorLicenseException class.
        /// </summary>
        public TelvelorLicenseException()
            : base()
        {
        }
        #endregion

        #region Instance Variables

        /// <summary>
        /// The major number is compared against the Lm* constants in LicenseUtil, for example -5
        /// for a requested feature that does not exist.
        /// </summary>
        private int m_majorErrorNumber;
        /// <summary>
        /// This stays 0 unless a constructor taking it is used or the property is set.
        /// </summary>
        private int m_minorErrorNumber;
        /// <summary>
        /// This stays 0 unless a constructor taking it is used or the property is set.
        /// </summary>
        private int m_systemErrorNumber;
        #endregion

        #region Instance Properties
        /// <include file='../docs/component.doc.xml' path='doc/members/member[@name="P:MajorErrorNumber"]/*' />
        public int MajorErrorNumber
        {
            // The setters let a handler change the numbers after the exception is thrown.
            get { return m_majorErrorNumber; }
            set { m_majorErrorNumber = value; }
        }
        /// <include file='../docs/component.doc.xml' path='doc/members/member[@name="P:MinorErrorNumber"]/*' />
        public int MinorErrorNumber
        {
            get { return m_minorErrorNumber; }
            set { m_minorErrorNumber = value; }
        }
        /// <include file='../docs/component.doc.xml' path='doc/members/member[@name="P:SystemErrorNumber"]/*' />
        public int SystemErrorNumber
        {
            get { return m_systemErrorNumber; }
            set { m_systemErrorNumber = value; }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// LicenseUtil contains utilities needed to process TELVELOR licenses
    /// </summary>
    public sealed class LicenseUtil
    {
        #region Constructor
        /// <summary>
        /// The private constructor prevents instances. All members are static or const.
        /// </summary>
        private LicenseUtil()
        {
        }
        #endregion

        #region Fields

        /// <summary>
        /// Special constant returned by lc_expire_days to indicate a permanent license.  Note, permanent licenses
        /// may still expire because they contain a VENDOR_STRING= field, but this is very unusual.
        /// </summary>
        public const int LmForever = 3650000;
        /// <summary>
        /// No lic. file in path.
        /// </summary>
        public const int LmNoConfFile = -1;
        /// <summary>
        /// Lic. file improperly formed.
        /// </summary>
        public const int LmBadFile = -2;
        /// <summary>
        /// Server is down, and no backup server available.
        /// </summary>
        public const int LmNoServer = -3;
        /// <summary>
        /// Too many users already.
        /// </summary>
        public const int LmMaxUsers = -4;
        /// <summary>
        /// Nonexistent feature requested.
        /// </summary>
        public const int LmNoFeature = -5;
        /// <summary>
        /// License code bad for all/this version.
        /// </summary>
        public const int LmBadCode = -8;
        /// <summary>
        /// License has expired.
        /// </summary>
        public const int LmLongGone = -10;
        /// <summary>
        /// Start date in future.
        /// </summary>
        public const int LmBadDate = -11;
        /// <summary>
        /// Requested version newer than lic. version.
        /// </summary>
        public const int LmOldVer = -21;
        /// <summary>
        /// Could not check license back in.
        /// </summary>
        public const int LmCheckInBad = -22;
        /// <summary>
        /// Total usage of all features exceeds license.
        /// </summary>
        public const int LmTooMany = -26;
        /// <summary>
        /// Can't open /dev/kmem for read.
        /// </summary>
        public const int LmCantReadKMem = -27;
        /// <summary>
        /// Error reading VM on Unix
        /// </summary>
        public const int LmCantReadVMUnix = -28;
        /// <summary>
        /// Could not read license file.  The license file is required for certain operations.
        /// </summary>
        public const int LmNoReadLic = -30;
        /// <summary>
        /// Too early start date.
        /// </summary>
        public const int LmTooEarly = -31;
        /// <summary>
        /// No such attribute.
        /// </summary>
        public const int LmNoSuchAttr = -32;
        /// <summary>
        /// Terminal is excluded from use with this feature.
        /// </summary>
        public const int LmFeatexclude = -38;
        /// <summary>
        /// Terminal is not included in license for this feature.
        /// </summary>
        public const int LmFeatNotInclude = -39;
        /// <summary>
        /// Out of memory!
        /// </summary>
        public const int LmCantMalloc = -40;
        /// <summary>
        /// Extend-a-License can't extend existing termination date
        /// </summary>
        public const int LmBadParam = -42;
        /// <summary>
        /// No encryption key/data
        /// </summary>
        public const int LmNoKeyData = -43;
        /// <summary>
        /// Bad encryption key/data
        /// </summary>
        public const int LmBadKeyData = -44;
        /// <summary>
        /// Encryption keys expired
        /// </summary>
        public const int LmExpiredKeys = -50;
        /// <summary>
        /// licenseInit() has not been called
        /// </summary>
        public const int LmNoFlexLmInit = -51;
        /// <summary>
        /// Checkout filtered by filter file
        /// </summary>
        public const int LmCheckoutFiltered = -53;
        /// <summary>
        /// Network selftest failed
        /// </summary>
        public const int LmInternalError = -76;
        /// <summary>
        /// Invalid VERSION specified for LM_INIT - must be 6 or greater.
        /// </summary>
        public const int LmBAdVersion = -77;
        /// <summary>
        /// Test file operations failed
        ///          FLEXnet licensing couldn't perform test file operations and is not able to license your program.  Capabilities
        ///          are limited if file operations are unavailable.
        /// </summary>
        public const int LmNoFileOps = -79;
        /// <summary>
        /// No clock daemon registered at the port and address passed to clockd_init().
        /// </summary>
        public const int LmNoDataFile = -80;
        /// <summary>
        /// File send protocol failed, could not receive proper response from server.
        /// </summary>
        public const int LmNoFileVSend = -81;
        /// <summary>
        /// Your machine's calendar date is set in the future.
        /// </summary>
        public const int LmFutureFile = -90;
        /// <summary>
        /// Time stamp is bad
        /// </summary>
        public const int LmTsOkErr = -103;
        /// <summary>
        /// This is the last error message
        /// </summary>
        public const int LmLastErrNo = -128;

        #endregion

        #region Methods
        /// <summary>
        /// Initializes the native licensing library.
        /// </summary>
        /// <returns>1 if the library was initialized</returns>
        unsafe static public int Initialize()
        {
            // DLL_PROCESS_ATTACH (1) with this module's instance handle.
            void* hInstance = Marshal.GetHINSTANCE(typeof(LicenseUtil).Module).ToPointer();
            return Module._DllMainCRTStartup(hInstance, 1, null);
        }

        /// <summary>
        /// Checks out the license for a feature.
        /// </summary>
        /// <param name="feature">The licensed feature name</param>
        /// <param name="version">The feature version</param>
        /// <param name="productKey">The product key to use</param>
        /// <param name="isEval">True to accept an evaluation license</param>
        /// <param name="registryMessageFeature">The feature named by a registry message, if any</param>
        /// <param name="isRegistryHandled">True if the registry handled the license</param>
        /// <exception cref="TelvelorLicenseException">The license is not valid.</exception>
        unsafe static public void ValidateLicense(String feature, String version, String productKey, bool isEval, out String registryMessageFeature, out bool isRegistryHandled)
        {
            if (feature == null)
            {
                throw new ArgumentNullException("feature");
            }
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }
            if (productKey == null)
            {
                throw new ArgumentNullException("productKey");
            }
            const int messageFeatureLength = 256;
            sbyte* pFeature = null;
            sbyte* pVersion = null;
            sbyte* pProductKey = null;
            sbyte* pMessageFeature = null;
            bool handled = false;
            int result;
            try
            {
                pFeature = (sbyte*)Marshal.StringToHGlobalAnsi(feature).ToPointer();
                pVersion = (sbyte*)Marshal.StringToHGlobalAnsi(version).ToPointer();
                pProductKey = (sbyte*)Marshal.StringToHGlobalAnsi(productKey).ToPointer();
                pMessageFeature = (sbyte*)Marshal.AllocHGlobal(messageFeatureLength).ToPointer();
                pMessageFeature[0] = 0;
                result = Module.ValidateLicense(pFeature, pVersion, pProductKey, isEval, pMessageFeature, &handled);
                registryMessageFeature = new String(pMessageFeature);
            }
            finally
            {
                if (pFeature != null) Marshal.FreeHGlobal(new System.IntPtr(pFeature));
                if (pVersion != null) Marshal.FreeHGlobal(new System.IntPtr(pVersion));
                if (pProductKey != null) Marshal.FreeHGlobal(new System.IntPtr(pProductKey));
                if (pMessageFeature != null) Marshal.FreeHGlobal(new System.IntPtr(pMessageFeature));
            }
            isRegistryHandled = handled;
            if (result != 0)
            {
                int major = 0;
                int minor = 0;
                int system = 0;
                sbyte* pMessage = null;
                Module.GetErrorDetails(&major, &minor, &system, &pMessage);
                string message = pMessage != null ? new String(pMessage) : String.Empty;
                throw new TelvelorLicenseException(major, minor, system, message);
            }
        }

        /// <summary>
        /// Display ok?
        ///
        /// Return TRUE if app is permitted to display from this machine.
        ///
        /// The result depends on the TELVELOR_LICENSE_DPY_OK or TELVELOR_LICENSE_NO_DPY_OK license options.
        /// Whether it returns TRUE or FALSE, the search path is the same as for licenseInit().
        /// </summary>
        /// <param name="productKey">The product key to use</param>
        /// <returns>True if Ok to display</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe static public bool OkToDisplay(String productKey)
        {
            // The null check comes before any native memory is allocated, so a null key fails here
            // and never reaches the native code.
            if (productKey == null)
            {
                throw new ArgumentNullException("productKey");
            }
            // This starts as null so the finally block can tell whether the allocation happened.
            // If StringToHGlobalAnsi throws, nothing is freed.
            sbyte* pProductKey = null;
            // This initial value is never returned. Either the native call overwrites it, or an
            // exception leaves the method after the finally block runs.
            bool result = true;
            try
            {
                // The key is copied to unmanaged memory as a null-terminated ANSI string in the
                // current system code page. Characters that code page lacks cannot reach the
                // native side as written.
                pProductKey = (sbyte*)Marshal.StringToHGlobalAnsi(productKey).ToPointer();
                // The native export returns a one-byte bool, as its U1 return marshaling declares.
                // With the default four-byte BOOL marshaling, the result could be misread.
                result = (bool)Module.OkToDisplay(pProductKey);
            }
            finally
            {
                // The buffer is freed whether the native call returns or throws. It is released
                // with FreeHGlobal because StringToHGlobalAnsi allocates it from the HGlobal heap.
                if (pProductKey != null)
                {
                    // FreeHGlobal takes an IntPtr, so the raw pointer is wrapped back before it is
                    // released.
                    System.IntPtr tempPtr = new System.IntPtr(pProductKey);
                    Marshal.FreeHGlobal(tempPtr);
                }
            }
            return result;
        }
        #endregion
    }
}
