/*
 * Checks that, once Initialize returns 1, ValidateLicense for "TMToolkit20" with an empty string
 * argument throws a TelvelorLicenseException carrying LmNoConfFile and a non-empty message.
 */
using Agilent.Telvelor.Licensing;
using Xunit;

namespace Tests.P001
{
    public class LicensingTests
    {
        [Fact]
        public void ValidateLicenseTurnsTheServerRefusalIntoALicenseException()
        {
            Assert.Equal(1, LicenseUtil.Initialize());
            string feature;
            bool handled;
            TelvelorLicenseException e = Assert.Throws<TelvelorLicenseException>(() =>
                LicenseUtil.ValidateLicense("TMToolkit20", "2.0", "", true, out feature, out handled));
            Assert.Equal(LicenseUtil.LmNoConfFile, e.MajorErrorNumber);
            Assert.NotEmpty(e.Message);
        }
    }
}
