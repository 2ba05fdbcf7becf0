using System;

namespace Agilent.TMFramework.InstrumentIO
{

    #region Resource Manager

    /// VISA Resource Locator parsing values.
    public enum VisaResourceType : int
    {
        ///VXIbacplane Resource
        Backplane = 0,
        ///GPIB,Serial, VXI-11, TCPIP Socket, USBTMC, etc.
        Instr = 1,
        /// Natively routable interface, such as GPIB,Serial, VXI, PXI.
        Intfc = 2,
        /// VISA memory manager aka VMEBus
        Memacc = 3,
        ///VXISERVANT (a CPU running on a VXI backplane in slot 0).
        Servant = 4,
        ///IEEE 488.2 TCP/IP Socket resource
        Socket = 5
    }

    #endregion //Resource Manager

    #region VXI enumerations

    /// Defines the class of a VXI device.
    public enum VisaVxiDeviceClass
    {
        ///Memory Device
        Memory = (int)0,
        ///Extended Device
        Extended = (int)1,
        ///Message-Based Device
        Message = (int)2,
        ///Register-Based-Device.
        Register = (int)3,
        ///Ohter Device
        Other = (int)4
    }

    #endregion //VXI enumerations

    #region GPIB enumerations

    /// Defines the line to use for the Remote Enable (REN) line
    public enum VisaRenControl
    {
        /// Deassert REN line. 
        Deassert = 0,
        /// Assert REN line.
        Assert = 1,
        /// Deassert REN line and send GTL command
        GoToLocalAndDeassert = 2,
        /// Assert REN line, address device and send LLO command
        AssertAndAddress = 3,
        /// Send LLO command
        LocalLockOut = 4,
        /// Address device and send LLO command
        AddressAndLocalLockOut = 5,
        /// Address device and send GTL command. 
        AddressAndGoToLocal = 6,
    }
    #endregion //GPIB enumerations

    #region Serial enumerations

    /// Defines the possible settings of the VISA_ATTR_ASRL_STOP_BITS attribute.
    public enum VisaSerialStopBits
    {
        /// One stop bit will be used.
        One = 10,
        /// One and one-half stop bits will be used.
        OneAndAHalf = 15,
        /// Two stop bits will be used.
        Two = 20
    }

    /// Defines the possible settings of the VISA_ATTR_ASRL_PARITY attribute.
    public enum VisaSerialParity
    {
        /// No parity bit will be transfered or expected.
        None = 0,
        /// Odd parity will be used.
        Odd = 1,
        /// Even parity will be used.
        Even = 2,
        /// The parity bit will always be set to the logic 1 (or mark) state.
        Mark = 3,
        /// The parity bit will always be set to the logic 0 (or space) state.
        Space = 4
    }

    /// Defines the possible settings of the VISA_ATTR_ASRL_END_IN attribute.
    public enum VisaSerialEnd
    {
        /// No signal will be sent at the end of a transfer.
        None = 0,
        /// The last byte of a transfer will send with ASRL_END tied low.
        LastBit = 1,
        /// A special character will be sent when the end of a transfer is reached.
        TermChar = 2,
        /// A serial line break will be sent at the end of a transfer.
        Break = 3
    }

    /// VISA_ATTR_ASRL_FLOW_CNTRL flags.
    [Flags]
    public enum VisaSerialFlowControlModes
    {
        /// No flow control.
        None = 0,
        /// Xon/Xoff flow control.
        XonXoff = 1,
        /// CTS/RTS flow control.
        RtsCts = 2,
        /// DSR/DTR flow control.
        DtrDsr = 4,
        /// Xon/Xoff and CTS/RTS.
        RtsCtsAndXonXoff = XonXoff | RtsCts,
        /// Xon/Xoff and DSR/DTR.
        DtrDsrAndXonXoff = XonXoff | DtrDsr
    }

    #endregion //Serial enumerations

    #region return Codes

    /// VISA Status Codes
    public enum VisaStatus
    {

        #region Success Codes

        /// Operation queueing enabled
        SuccessEventEnabled                 = unchecked((int)0x3FFF0002), 

        /// Operation queueing disabled
        SuccessEventDisabled                = unchecked((int)0x3FFF0003),

        /// Queue operation success
        SuccessQueueEmpty                   = unchecked((int)0x3FFF0004), 

        /// The specified termination character was read 
        SuccessTerminationChar              = unchecked((int)0x3FFF0005), 

        /// The number of bytes requested was read 
        SuccessMaxCount                     = unchecked((int)0x3FFF0006), 

        /// Peer not present
        SuccessDeviceNotPresent             = unchecked((int)0x3FFF007D), 

        /// Trigger successfully mapped
        SuccessTrigMapped                   = unchecked((int)0x3FFF007E), 

        /// Queue not empty
        SuccessQueueNotEmpty                = unchecked((int)0x3FFF0080), 

        /// The given session or object reference does not support this operation is shared 
        SuccessDoNotChain                   = unchecked((int)0x3FFF0098), 

        /// Successfully releasing lock for nested shared 
        SuccessNestedShared                 = unchecked((int)0x3FFF0099), 

        /// Successful releasing lock for nested exclusive 
        SuccessNestedExclusive              = unchecked((int)0x3FFF009A), 

        /// Success asynchonous for a job synchronize
        SuccessSync                         = unchecked((int)0x3FFF009B),

        #endregion //Success Codes

        #region Warning Codes

        /// Oueue for events full
        WarningQueueOverflow                = unchecked((int)0x3FFF000C), 

        /// VISA-IO Configuration file not loaded 
        WarningConfigNotLoaded              = unchecked((int)0x3FFF0077), 

        /// Passed object or reference is null
        WarningNullObject                   = unchecked((int)0x3FFF0082), 

        /// Attribute state is not supported
        WarningNonSupportedAttrState        = unchecked((int)0x3FFF0084), 

        /// Status code is unknown
        WarningUnknownStatus                = unchecked((int)0x3FFF0085), 

        /// Buffer is not supported
        WarningNonSupportedBuffer           = unchecked((int)0x3FFF0088), 

        /// External function is not implemented 
        WarningExternalFunctionNotImplemented = unchecked((int)0x3FFF00A9),

        #endregion //Warning Codes

        #region Error Codes

        /// System error occured
        ErrorSystemError                    = unchecked((int)0xBFFF0000), 

        /// The given instrument or event handle is not valid
        ErrorInvalidObject                  = unchecked((int)0xBFFF000E), 

        /// lock specifications are conflicting
        ErrorResourceLocked                 = unchecked((int)0xBFFF000F), 

        /// Expression not recognized
        ErrorInvalidExpression              = unchecked((int)0xBFFF0010), 

        /// Resourse not found 
        ErrorResourceNotFound               = unchecked((int)0xBFFF0011), 

        /// Resource name is not valid
        ErrorInvalidResourceName            = unchecked((int)0xBFFF0012), 

        /// Debug mode incorrect for this operation 
        ErrorInvalidAccessMode              = unchecked((int)0xBFFF0013), 

        /// A timeout expired before the operation completed
        ErrorTimeout                        = unchecked((int)0xBFFF0015), 

        /// Failed to properly close instrument or event handle
        ErrorClosingFailed                  = unchecked((int)0xBFFF0016), 

        /// Specified Degree is invalid
        ErrorInvalidDegree                  = unchecked((int)0xBFFF001B), 

        /// JobId is not valid
        ErrorInvalidJobId                   = unchecked((int)0xBFFF001C), 

        /// attribute is not supported
        ErrorNonSupportedAttr               = unchecked((int)0xBFFF001D), 

        /// attribute state is not supported
        ErrorNonSupportedAttrState          = unchecked((int)0xBFFF001E), 

        /// attribute is read-only
        ErrorAttrReadOnly                   = unchecked((int)0xBFFF001F), 

        /// given lock type is invalid
        ErrorInvalidLockType                = unchecked((int)0xBFFF0020), 

        /// given access key is invalid
        ErrorInvalidAccessKey               = unchecked((int)0xBFFF0021), 

        /// event typed not recognized
        ErrorInvalidEvent                   = unchecked((int)0xBFFF0026), 

        ///  mechanism passed is invalid
        ErrorInvalidMechanism               = unchecked((int)0xBFFF0027), 

        /// specified handler was not previously installed
        ErrorHandlerNotInstalled            = unchecked((int)0xBFFF0028), 

        /// the given event context handle is not valid
        ErrorInvalidHandlerRef              = unchecked((int)0xBFFF0029), 

        ///  the given event context handle is not valid
        ErrorInvalidContext                 = unchecked((int)0xBFFF002A), 

        /// Event queue for specified context overflows
        ErrorQueueOverflow                  = unchecked((int)0xBFFF002D), 

        /// the operation was not enabled
        ErrorNotEnabled                     = unchecked((int)0xBFFF002F), 

        /// user abort occured 
        ErrorAbort                          = unchecked((int)0xBFFF0030), 

        /// A write protocol operation detected a protocol violation
        ErrorRawWriteProtocolViolation      = unchecked((int)0xBFFF0034), 

        /// A read protocol operation detected a protocol violation
        ErrorRawReadProtocolViolation       = unchecked((int)0xBFFF0035), 

        /// A device reported an output protocol error
        ErrorOutputProtocolViolation        = unchecked((int)0xBFFF0036), 

        /// A device reported an input protocol error
        ErrorInputProtocolViolation         = unchecked((int)0xBFFF0037), 

        /// A Bus error occured during transfer 
        ErrorBusError                       = unchecked((int)0xBFFF0038), 

        /// An operation was already in progress
        ErrorInProgress                     = unchecked((int)0xBFFF0039), 

        /// Session's attribute state incorrect for this operation
        ErrorInvalidSetup                   = unchecked((int)0xBFFF003A), 

        /// A queue error occured
        ErrorQueueError                     = unchecked((int)0xBFFF003B), 

        /// Insufficient system resources for requested operation
        ErrorAllocation                     = unchecked((int)0xBFFF003C), 

        /// the given mask included invalid bits
        ErrorInvalidMask                    = unchecked((int)0xBFFF003D), 

        /// a file I/O error occured 
        ErrorIO                             = unchecked((int)0xBFFF003E),

        /// format specifier invalid
        ErrorInvalidFormat                  = unchecked((int)0xBFFF003F), 

        /// the given format not supported, only VISA_FORMAT_1_123
        ErrorNonSupportedFormat             = unchecked((int)0xBFFF0041), 

        /// the given line is already in use
        ErrorLineInUse                      = unchecked((int)0xBFFF0042), 

        /// the given mode is not supported
        ErrorNonSupportedMode               = unchecked((int)0xBFFF0046), 

        ///  SRQ interrupt not received
        ErrorSrqNotReceived                 = unchecked((int)0xBFFF004A), 

        /// invalid address space specified
        ErrorInvalidSpace                   = unchecked((int)0xBFFF004E), 

        /// invalid offset specified
        ErrorInvalidOffset                  = unchecked((int)0xBFFF0051), 

        ///  the given data width is invalid
        ErrorInvalidWidth                   = unchecked((int)0xBFFF0052), 

        ///  offset not supported by the driver 
        ErrorNonSupportedOffset             = unchecked((int)0xBFFF0054), 

        ///  variable width operation not supported by the driver
        ErrorNonSupportedVarWidth           = unchecked((int)0xBFFF0055), 

        /// the given window is not mapped to the memory
        ErrorWindowNotMapped                = unchecked((int)0xBFFF0057), 

        ///  no asynchronous operation pending
        ErrorResponsePending                = unchecked((int)0xBFFF0059), 

        /// GPIB - no listeners condition is detected
        ErrorNoListeners                    = unchecked((int)0xBFFF005F), 

        /// GPIB - the interface associated with this session is not currently the CIC 
        ErrorNotCic                         = unchecked((int)0xBFFF0060), 

        /// GPIB - the interface associated is not the system controller
        ErrorNotSystemController            = unchecked((int)0xBFFF0061), 

        /// the operation in not supported by the resource
        ErrorNonSupportedOperation          = unchecked((int)0xBFFF0067), 

        /// an interrupt is still pending from a previously call
        ErrorInterruptPending               = unchecked((int)0xBFFF0068), 

        /// ASRL parity error occured
        ErrorAsrlParity                     = unchecked((int)0xBFFF006A), 

        ///  ASRL framing error occured
        ErrorAsrlFraming                    = unchecked((int)0xBFFF006B), 

        /// ASRL overrun error occured
        ErrorAsrlOverrun                    = unchecked((int)0xBFFF006C), 

        /// Specified trigline is not mapped to the destination
        ErrorTrigNotMapped                  = unchecked((int)0xBFFF006E), 

        /// specified offset not aligned for operation width
        ErrorNonSupportedAlignOffset        = unchecked((int)0xBFFF0070), 

        /// Buffer not accessible or not large enough
        ErrorUserBuffer                     = unchecked((int)0xBFFF0071), 

        /// the resource is valid but VISA cannot currently access it
        ErrorResourceBusy                   = unchecked((int)0xBFFF0072), 

        ///  the given data width is not supported by the driver
        ErrorNonSupportedWidth              = unchecked((int)0xBFFF0076), 

        ///  the value specified is invalid
        ErrorInvalidParameter               = unchecked((int)0xBFFF0078), 

        ///  protocol specified is invalid
        ErrorInvalidProtocol                = unchecked((int)0xBFFF0079), 

        ///  the given size is invalid
        ErrorInvalidSize                    = unchecked((int)0xBFFF007B), 

        /// the given window is already mapped to memory
        ErrorWindowAlreadyMapped            = unchecked((int)0xBFFF0080), 

        /// the operation is not implemented
        ErrorNonImplementedOperation        = unchecked((int)0xBFFF0081), 

        /// invalid length specified
        ErrorInvalidLength                  = unchecked((int)0xBFFF0083), 

        /// invalid mode
        ErrorInvalidMode                    = unchecked((int)0xBFFF0091), 

        ///session is not locked
        ErrorSessionNotLocked               = unchecked((int)0xBFFF009C), 

        ///  memory is not shared
        ErrorMemoryNotShared                = unchecked((int)0xBFFF009D), 

        /// the Library is not found
        ErrorLibraryNotFound                = unchecked((int)0xBFFF009E), 

        ///the given interface type is not supported
        ErrorNonSupportedInterface          = unchecked((int)0xBFFF009F), 

        ///the line is invalid
        ErrorInvalidLine                    = unchecked((int)0xBFFF00A0), 

        ///cannot open the file
        ErrorFileAccess                     = unchecked((int)0xBFFF00A1), 

        /// error writing the file
        ErrorFileIO                         = unchecked((int)0xBFFF00A2), 

        /// line not supported
        ErrorNonSupportedLine               = unchecked((int)0xBFFF00A3), 

        ///mechanism not supported
        ErrorNonSupportedMechanism          = unchecked((int)0xBFFF00A4), 

        /// The interface is not configured
        ErrorIntfNumNotConfigured           = unchecked((int)0xBFFF00A5), 

        /// The I/O connection to the device is lost
        ErrorConnectionLost                 = unchecked((int)0xBFFF00A6),

        #endregion //Error Codes

    }
    #endregion //return Codes

}
