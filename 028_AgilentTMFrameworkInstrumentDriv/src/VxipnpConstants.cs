namespace Agilent.TMFramework.InstrumentDriverInterop
{
    /// <summary>
    /// Constants only, and the private constructor stops instances. These values equal those in
    /// IviCConstants. unchecked lets hex literals above int.MaxValue compile. For example,
    /// 0xBFFC0012 becomes -1074003950, so the error codes are negative and the 0x3FFC warnings are
    /// positive.
    /// </summary>
    public sealed class VxipnpConstants
    {
        private VxipnpConstants()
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
        /// GenerateErrorMessage matches this and ErrorInvalidResponse by exact value. They sit
        /// apart from the parameter-error range.
        /// </summary>
        public const int ErrorIdQueryFailed = unchecked((int)(0xBFFC0011));
        public const int ErrorInvalidResponse = unchecked((int)(0xBFFC0012));

        // * * * Common defines. * * *
        public const int ViOn = 1;
        /// <summary>
        /// Integer off and on values, used where the driver expects 0 or 1 rather than a bool.
        /// </summary>
        public const int ViOff = 0;
        #endregion        
    }
}
