// Stand-in for the VISA COM type library (Ivi.Visa.Interop): the enumerations and interfaces that
// the project calls. The classes in Sessions.cs and FormattedIO488.cs implement them over the native
// visa32 stand-in, so VISA COM and the native calls see the same simulated instruments.
namespace Ivi.Visa.Interop
{
    public enum AccessMode { NO_LOCK = 0, EXCLUSIVE_LOCK = 1, SHARED_LOCK = 2, LOAD_CONFIG = 4 }
    public enum BufferMask { IO_IN_BUF = 16, IO_OUT_BUF = 32, IO_IN_AND_OUT_BUFS = 48 }
    /// <summary>
    /// Only the default protocol is defined here, while VISA COM defines further trigger protocols.
    /// </summary>
    public enum TriggerProtocol { TRIG_PROT_DEFAULT = 0 }
    /// <summary>
    /// Only the service-request event is defined here, while VISA COM defines more event types.
    /// </summary>
    public enum EventType { EVENT_SERVICE_REQ = 0x3FFF200B }
    public enum EventMechanism { EVENT_QUEUE = 1, EVENT_HNDLR = 2 }
    public enum LineState { ASSERTED = 1, UNASSERTED = 0, UNKNOWN = -1 }
    public enum SerialParity { ASRL_PAR_NONE = 0, ASRL_PAR_ODD = 1, ASRL_PAR_EVEN = 2, ASRL_PAR_MARK = 3, ASRL_PAR_SPACE = 4 }
    public enum SerialStopBits { ASRL_STOP_ONE = 10, ASRL_STOP_ONE5 = 15, ASRL_STOP_TWO = 20 }
    public enum SerialEndConst { ASRL_END_NONE = 0, ASRL_END_LAST_BIT = 1, ASRL_END_TERMCHAR = 2, ASRL_END_BREAK = 3 }
    public enum SerialFlowControl { ASRL_FLOW_NONE = 0, ASRL_FLOW_XON_XOFF = 1, ASRL_FLOW_RTS_CTS = 2, ASRL_FLOW_DTR_DSR = 4 }
    public enum RENControlConst
    {
        GPIB_REN_DEASSERT = 0, GPIB_REN_ASSERT = 1, GPIB_REN_DEASSERT_GTL = 2, GPIB_REN_ASSERT_ADDRESS = 3,
        GPIB_REN_ASSERT_LLO = 4, GPIB_REN_ASSERT_ADDRESS_LLO = 5, GPIB_REN_ADDRESS_GTL = 6
    }
    public enum IEEEASCIIType
    {
        ASCIIType_I2 = 2, ASCIIType_I4 = 3, ASCIIType_R4 = 4, ASCIIType_R8 = 5,
        ASCIIType_BSTR = 8, ASCIIType_Any = 12, ASCIIType_UI1 = 17
    }
    public enum IEEEBinaryType
    {
        BinaryType_I2 = 2, BinaryType_I4 = 3, BinaryType_R4 = 4, BinaryType_R8 = 5, BinaryType_UI1 = 17
    }

    public interface IVisaSession
    {
        string ResourceName { get; }
        int LastStatus { get; }
        short HardwareInterfaceType { get; }
        short HardwareInterfaceNumber { get; }
        AccessMode LockState { get; }
        int Timeout { get; set; }
        string LockRsrc(AccessMode type, int lockTimeout, string requestedKey);
        void UnlockRsrc();
        void Close();
    }

    public interface IMessage : IVisaSession
    {
        byte TerminationCharacter { get; set; }
        bool TerminationCharacterEnabled { get; set; }
        bool SendEndEnabled { get; set; }
        void AssertTrigger(TriggerProtocol protocol);
        void Clear();
        short ReadSTB();
        object Read(int count);
        int Write(ref byte[] buffer, int count);
    }

    public interface IGpib : IVisaSession
    {
        short PrimaryAddress { get; }
        short SecondaryAddress { get; }
        LineState RENState { get; }
        bool RepeatAddressingEnabled { get; set; }
        bool UnaddressingEnabled { get; set; }
        void ControlREN(RENControlConst mode);
    }

    public interface ISerial : IVisaSession
    {
        int BytesAvailable { get; }
        int BaudRate { get; set; }
        short DataBits { get; set; }
        LineState ClearToSendState { get; }
        LineState DataCarrierDetectState { get; }
        LineState DataSetReadyState { get; }
        LineState DataTerminalReadyState { get; set; }
        LineState RingIndicatorState { get; }
        LineState RequestToSendState { get; set; }
        SerialEndConst EndIn { get; set; }
        SerialEndConst EndOut { get; set; }
        SerialFlowControl FlowControl { get; set; }
        SerialParity Parity { get; set; }
        SerialStopBits StopBits { get; set; }
        byte ReplacementCharacter { get; set; }
        byte XONCharacter { get; set; }
        byte XOFFCharacter { get; set; }
        void SetBufferSize(BufferMask mask, int size);
        void Flush(BufferMask mask, bool discard);
    }

    public interface ITcpipInstr : IVisaSession
    {
        string Address { get; }
        string HostName { get; }
        string DeviceName { get; }
    }

    public interface ITcpipSocket : IVisaSession
    {
        string Address { get; }
        string HostName { get; }
        short Port { get; }
        bool KeepAlive { get; set; }
        bool NoDelay { get; set; }
        void SetBufferSize(BufferMask mask, int size);
        void Flush(BufferMask mask, bool discard);
    }

    public interface IUsb : IVisaSession
    {
        bool Is4882Compliant { get; }
        short ManufacturerID { get; }
        string ManufacturerName { get; }
        short ModelCode { get; }
        string ModelName { get; }
        short UsbInterfaceNumber { get; }
        string UsbSerialNumber { get; }
        void ControlREN(RENControlConst mode);
    }

    public interface IEvent
    {
        EventType type { get; }
    }

    public interface IEventHandler
    {
        void HandleEvent(IEventManager vi, IEvent @event, int userHandle);
    }

    public interface IEventManager
    {
        void InstallHandler(EventType type, IEventHandler handler, int userHandle, int customEventType);
        void UninstallHandler(EventType type, int userHandle, int customEventType);
        void EnableEvent(EventType type, EventMechanism mechanism, int customEventType);
        void DisableEvent(EventType type, EventMechanism mechanism, int customEventType);
        void DiscardEvents(EventType type, EventMechanism mechanism, int customEventType);
    }

    public interface IResourceManager3
    {
        IVisaSession Open(string resourceName, AccessMode mode, int openTimeout, string optionString);
    }

    public interface IFormattedIO488
    {
        IMessage IO { get; set; }
        bool InstrumentBigEndian { get; set; }
        void SetBufferSize(BufferMask mask, int size);
        void FlushRead();
        void FlushWrite(bool sendEND);
        void WriteString(string data, bool flushAndEND);
        void WriteNumber(object data, IEEEASCIIType type, bool flushAndEND);
        void WriteList(ref object data, IEEEASCIIType type, string listSeparator, bool flushAndEND);
        void WriteIEEEBlock(string command, object data, bool flushAndEND);
        string ReadString();
        object ReadNumber(IEEEASCIIType type, bool flushToEND);
        object ReadList(IEEEASCIIType type, string listSeparator);
        object ReadIEEEBlock(IEEEBinaryType type, bool seekToBlock, bool flushToEND);
    }
}
