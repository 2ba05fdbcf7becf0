/*
 * Drives the two driver base classes through thin subclasses that expose the protected
 * status-to-message path: Message stores a status code, then returns the text GenerateErrorMessage
 * builds from it. The tests cover disposal, where Close and Dispose release the driver and later
 * calls throw ObjectDisposedException. They also cover message wording for success, warnings,
 * driver errors, VISA errors and unknown codes, and check that both exception types keep
 * StatusCode through binary serialization.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Agilent.TMFramework.InstrumentDriverInterop;
using Agilent.TMFramework.InstrumentIO;
using Xunit;

namespace Tests.P028
{
    // Generated wrappers derive from these bases the same way.
    class VppDriver : VxipnpDriver
    {
        public VppDriver() : base("GPIB0::22::INSTR", true, false) { }
        /// <summary>
        /// SetLastStatusCode must come first because GenerateErrorMessage takes no code and reads
        /// the stored one; the expected texts name Init as the failing call.
        /// </summary>
        public string Message(int status) { SetLastStatusCode(status); return GenerateErrorMessage(); }
    }

    class CDriver : IviCDriver
    {
        /// <summary>
        /// An IVI-C driver opened on the logical name Dmm with an option string asking for
        /// simulation, so no hardware is needed.
        /// </summary>
        public CDriver() : base("Dmm", false, true, "Simulate=1") { }
        public string Message(int status) { SetLastStatusCode(status); return GenerateErrorMessage(); }
    }

    public class DriverTests
    {
        [Fact]
        public void CloseDisposesOnceAndLaterCallsFail()
        {
            VppDriver d = new VppDriver();
            // This driver does not implement Reset, and the base reports that as a VxipnpException
            // with a fixed message.
            VxipnpException ex = Assert.Throws<VxipnpException>(() => d.Reset());
            Assert.Equal("This function is not implemented by the driver.", ex.Message);
            d.Close();
            d.Dispose();   // a second Dispose is harmless
            // After disposal each call checked here throws ObjectDisposedException instead of
            // reaching the driver.
            Assert.Throws<ObjectDisposedException>(() => d.Close());
            Assert.Throws<ObjectDisposedException>(() => d.Reset());

            CDriver c = new CDriver();
            c.Dispose();
            Assert.Throws<ObjectDisposedException>(() => c.Close());
        }

        [Fact]
        public void ErrorMessagesNameTheErrorAndTheDriverType()
        {
            VppDriver d = new VppDriver();
            // Success (0) and a warning code both give an empty message; only errors produce text.
            Assert.Equal("", d.Message(0));
            Assert.Equal("", d.Message(VxipnpConstants.WarningResetUnsupported));
            Assert.Equal("Parameter 2 is out of range or invalid.\nThe VXIplug&play driver returned error "
                + VxipnpConstants.ErrorParameter2 + " from Init.", d.Message(VxipnpConstants.ErrorParameter2));
            Assert.StartsWith("VISA error ErrorTimeout.\n", d.Message((int)VisaStatus.ErrorTimeout));
            // A code the base does not recognize, -1 here, falls back to a generic first line.
            Assert.StartsWith("Unknown driver error.\n", d.Message(-1));

            CDriver c = new CDriver();
            Assert.Equal("The instrument identification query failed.\nThe IVI-C driver returned error "
                + IviCConstants.ErrorIdQueryFailed + " from Init.", c.Message(IviCConstants.ErrorIdQueryFailed));
        }

        [Fact]
        public void ExceptionsKeepTheirStatusCodeAcrossSerialization()
        {
            BinaryFormatter f = new BinaryFormatter();
            MemoryStream s = new MemoryStream();
            f.Serialize(s, new VxipnpException("failed", VxipnpConstants.ErrorInvalidResponse));
            f.Serialize(s, new IviCException("failed", IviCConstants.ErrorParameter1));
            // Both objects go into one stream and are read back in the order written, so one
            // rewind is enough.
            s.Position = 0;
            Assert.Equal(VxipnpConstants.ErrorInvalidResponse, ((VxipnpException)f.Deserialize(s)).StatusCode);
            Assert.Equal(IviCConstants.ErrorParameter1, ((IviCException)f.Deserialize(s)).StatusCode);
        }
    }
}
