namespace Agilent.TMFramework.InstrumentDriverInterop
{
    /// <summary>
    /// Holds only constants. The private constructor stops instances. unchecked is needed because
    /// the hex literals exceed int.MaxValue. For example, 0xBFFC0001 becomes -1074003967, so the
    /// error codes are negative while the 0x3FFC warnings stay positive.
    /// </summary>
    public sealed class IviCConstants
    {
        private IviCConstants()
        {
        }
        
        #region Value Definitions

        // * * * Vxipnp class compliant instrument driver error constants * * *
        // Resource locator was not recognized as a valid VISA resource locator.
        public const int ViErrorResourceNotFound = unchecked((int)(0xBFFF0011));

        // * * * Vxipnp class compliant instrument driver status constants * * *
        // Base warning of IVI-compliant driver.
        public const int WarningIdQueryUnsupported = unchecked((int)(0x3FFC0101));
        public const int WarningResetUnsupported  = unchecked((int)(0x3FFC0102));
        public const int WarningSelfTestUnsupported  = unchecked((int)(0x3FFC0103));
        public const int WarningErrorQueryUnsupported = unchecked((int)(0x3FFC0104));
        public const int WarningRevisionQueryUnsupported = unchecked((int)(0x3FFC0105));

        // * * * Vxipnp class compliant instrument driver error constants * * *
        // Base error of IVI-compliant driver.
        public const int ErrorParameter1 = unchecked((int)(0xBFFC0001));
        public const int ErrorParameter2 = unchecked((int)(0xBFFC0002));
        public const int ErrorParameter3 = unchecked((int)(0xBFFC0003));
        public const int ErrorParameter4 = unchecked((int)(0xBFFC0004));
        public const int ErrorParameter5 = unchecked((int)(0xBFFC0005));
        public const int ErrorParameter6 = unchecked((int)(0xBFFC0006));
        public const int ErrorParameter7 = unchecked((int)(0xBFFC0007));
        public const int ErrorParameter8 = unchecked((int)(0xBFFC0008));
        /// <summary>
        /// Not contiguous with the parameter errors. GenerateErrorMessage matches these two by
        /// exact value, so changing a value here changes which message appears.
        /// </summary>
        public const int ErrorIdQueryFailed = unchecked((int)(0xBFFC0011));
        public const int ErrorInvalidResponse = unchecked((int)(0xBFFC0012));

        // * * * Common defines. * * *
        public const int ViOn = 1;
        /// <summary>
        /// Integer on and off values for the drivers' boolean-style arguments.
        /// </summary>
        public const int ViOff = 0;
        #endregion        
    }
}
