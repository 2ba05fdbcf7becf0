namespace Agilent.TMFramework.InternalUtils.WinForms
{
    /// <summary>
    /// Various known internal email address strings. The format of these 
    /// email address strings is "TELVELOR_Product_Name:email_account@domain.com".
    /// </summary>
    public sealed class ErrorReportEmailAddress
    {
        /// <summary>
        /// Each value is "product:address". ErrorReporter requires the ':' and posts the part
        /// before it as the Product field.
        /// </summary>
        public const string IOLibs = "IO_Libraries:IOLibs_ErrorReport@vendor.example";

        public const string TMToolkit = "Toolkit:TMToolkit_ErrorReport@vendor.example";

        public const string Vee = "VEE:Vee_ErrorReport@vendor.example";

        private ErrorReportEmailAddress()
        {
        }
    }
}
