// Stand-in for the VISA COM resource manager and its sessions (Ivi.Visa.Interop), layered over the
// native visa32 stand-in. A failed VISA call raises a COMException whose HRESULT carries the VISA
// error code in the interface facility (0x8004xxxx), as the COM library reports it.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace Ivi.Visa.Interop
{
    internal static class Native
    {
        internal delegate int Handler(int vi, int eventType, int context, IntPtr userHandle);

        [DllImport("visa32")] internal static extern int viOpenDefaultRM(ref int sesn);
        [DllImport("visa32")] internal static extern int viOpen(int sesn, string name, int mode, int timeout, ref int vi);
        [DllImport("visa32")] internal static extern int viClose(int vi);
        [DllImport("visa32")] internal static extern int viRead(int vi, byte[] buf, int count, ref int ret);
        [DllImport("visa32")] internal static extern int viWrite(int vi, byte[] buf, int count, ref int ret);
        [DllImport("visa32")] internal static extern int viReadSTB(int vi, ref short stb);
        [DllImport("visa32")] internal static extern int viClear(int vi);
        [DllImport("visa32")] internal static extern int viFlush(int vi, short mask);
        [DllImport("visa32")] internal static extern int viAssertTrigger(int vi, short protocol);
        [DllImport("visa32")] internal static extern int viGpibControlREN(int vi, short mode);
        [DllImport("visa32")] internal static extern int viLock(int vi, int type, int timeout, string key, StringBuilder access);
        [DllImport("visa32")] internal static extern int viUnlock(int vi);
        [DllImport("visa32")] internal static extern int viGetAttribute(int vi, int attr, ref short value);
        [DllImport("visa32")] internal static extern int viGetAttribute(int vi, int attr, ref int value);
        [DllImport("visa32")] internal static extern int viGetAttribute(int vi, int attr, StringBuilder value);
        [DllImport("visa32")] internal static extern int viSetAttribute(int vi, int attr, int value);
        [DllImport("visa32")] internal static extern int viStatusDesc(int vi, int status, StringBuilder desc);
        [DllImport("visa32")] internal static extern int viInstallHandler(int vi, int eventType, Handler handler, IntPtr userHandle);
        [DllImport("visa32")] internal static extern int viUninstallHandler(int vi, int eventType, Handler handler, IntPtr userHandle);
        [DllImport("visa32")] internal static extern int viEnableEvent(int vi, int eventType, short mechanism, int context);
        [DllImport("visa32")] internal static extern int viDisableEvent(int vi, int eventType, short mechanism);
        [DllImport("visa32")] internal static extern int viDiscardEvents(int vi, int eventType, short mechanism);

        // Turns a failed VISA status into the COMException VISA COM raises.
        internal static int Check(int vi, int status)
        {
            if (status < 0)
            {
                StringBuilder desc = new StringBuilder(256);
                viStatusDesc(vi, status, desc);
                throw new COMException(desc.ToString(), unchecked((int)0x80040000) | (status & 0xFFF));
            }
            return status;
        }
    }

    public class ResourceManagerClass : IResourceManager3
    {
        private static int s_defaultRM;

        public IVisaSession Open(string resourceName, AccessMode mode, int openTimeout, string optionString)
        {
            lock (typeof(ResourceManagerClass))
            {
                if (s_defaultRM == 0)
                    Native.Check(0, Native.viOpenDefaultRM(ref s_defaultRM));
            }
            int vi = 0;
            Native.Check(s_defaultRM, Native.viOpen(s_defaultRM, resourceName, (int)mode, openTimeout, ref vi));
            short type = 0;
            StringBuilder rclass = new StringBuilder(256);
            Native.viGetAttribute(vi, MessageSession.ATTR_INTF_TYPE, ref type);
            Native.viGetAttribute(vi, unchecked((int)0xBFFF0001), rclass);
            switch (type)
            {
                case 1: return new GpibSession(vi);
                case 4: return new SerialSession(vi);
                case 6: return rclass.ToString() == "SOCKET" ? (IVisaSession)new TcpipSocketSession(vi) : new TcpipInstrSession(vi);
                case 7: return new UsbSession(vi);
                default: return new MessageSession(vi);
            }
        }
    }

    public class MessageSession : IMessage, IEventManager, IEvent
    {
        internal const int ATTR_INTF_TYPE = 0x3FFF0171;
        protected readonly int m_vi;
        private int m_lastStatus;
        private Native.Handler m_native;
        private readonly Hashtable m_handlers = new Hashtable();

        internal MessageSession(int vi)
        {
            m_vi = vi;
        }

        protected int Call(int status)
        {
            m_lastStatus = status < 0 ? unchecked((int)0x80040000) | (status & 0xFFF) : status;
            return Native.Check(m_vi, status);
        }

        protected short GetShort(int attr)
        {
            short v = 0;
            Call(Native.viGetAttribute(m_vi, attr, ref v));
            return v;
        }

        protected int GetInt(int attr)
        {
            int v = 0;
            Call(Native.viGetAttribute(m_vi, attr, ref v));
            return v;
        }

        protected string GetString(int attr)
        {
            StringBuilder v = new StringBuilder(256);
            Call(Native.viGetAttribute(m_vi, unchecked(attr), v));
            return v.ToString();
        }

        protected void Set(int attr, int value)
        {
            Call(Native.viSetAttribute(m_vi, attr, value));
        }

        public string ResourceName { get { return GetString(unchecked((int)0xBFFF0002)); } }
        public int LastStatus { get { return m_lastStatus; } }
        public short HardwareInterfaceType { get { return GetShort(ATTR_INTF_TYPE); } }
        public short HardwareInterfaceNumber { get { return GetShort(0x3FFF0176); } }
        public AccessMode LockState { get { return (AccessMode)GetInt(0x3FFF0004); } }
        public int Timeout { get { return GetInt(0x3FFF001A); } set { Set(0x3FFF001A, value); } }
        public byte TerminationCharacter { get { return (byte)GetShort(0x3FFF0018); } set { Set(0x3FFF0018, value); } }
        public bool TerminationCharacterEnabled { get { return GetShort(0x3FFF0038) != 0; } set { Set(0x3FFF0038, value ? 1 : 0); } }
        public bool SendEndEnabled { get { return GetShort(0x3FFF0016) != 0; } set { Set(0x3FFF0016, value ? 1 : 0); } }

        public string LockRsrc(AccessMode type, int lockTimeout, string requestedKey)
        {
            StringBuilder key = new StringBuilder(256);
            Call(Native.viLock(m_vi, (int)type, lockTimeout, requestedKey, key));
            return key.ToString();
        }

        public void UnlockRsrc() { Call(Native.viUnlock(m_vi)); }
        public void Close() { Call(Native.viClose(m_vi)); }
        public void AssertTrigger(TriggerProtocol protocol) { Call(Native.viAssertTrigger(m_vi, (short)protocol)); }
        public void Clear() { Call(Native.viClear(m_vi)); }

        public short ReadSTB()
        {
            short stb = 0;
            Call(Native.viReadSTB(m_vi, ref stb));
            return stb;
        }

        public object Read(int count)
        {
            byte[] buf = new byte[count];
            int ret = 0;
            Call(Native.viRead(m_vi, buf, count, ref ret));
            byte[] result = new byte[ret];
            Array.Copy(buf, result, ret);
            return result;
        }

        public int Write(ref byte[] buffer, int count)
        {
            int ret = 0;
            Call(Native.viWrite(m_vi, buffer, count, ref ret));
            return ret;
        }

        protected void ControlRen(RENControlConst mode) { Call(Native.viGpibControlREN(m_vi, (short)mode)); }
        /// <summary>
        /// The discard argument is ignored here. A set input bit always discards the read buffer
        /// and a set output bit always sends the write buffer, unlike VISA COM, where discard
        /// chooses discarding over sending.
        /// </summary>
        protected void FlushBuffers(BufferMask mask, bool discard)
        {
            // VI_READ_BUF_DISCARD (4) for the input buffer, VI_WRITE_BUF (2) for the output.
            short native = (short)((((mask & BufferMask.IO_IN_BUF) != 0) ? 4 : 0) | (((mask & BufferMask.IO_OUT_BUF) != 0) ? 2 : 0));
            Call(Native.viFlush(m_vi, native));
        }

        // IEventManager: the native handler of this session passes each event to the handlers
        // installed here, keyed by their user handles.
        public void InstallHandler(EventType type, IEventHandler handler, int userHandle, int customEventType)
        {
            lock (m_handlers)
            {
                m_handlers[userHandle] = handler;
                if (m_native == null)
                {
                    m_native = OnNativeEvent;
                    Call(Native.viInstallHandler(m_vi, (int)type, m_native, IntPtr.Zero));
                }
            }
        }

        public void UninstallHandler(EventType type, int userHandle, int customEventType)
        {
            lock (m_handlers)
            {
                m_handlers.Remove(userHandle);
                if (m_handlers.Count == 0 && m_native != null)
                {
                    Call(Native.viUninstallHandler(m_vi, (int)type, m_native, IntPtr.Zero));
                    m_native = null;
                }
            }
        }

        public void EnableEvent(EventType type, EventMechanism mechanism, int customEventType) { Call(Native.viEnableEvent(m_vi, (int)type, (short)mechanism, 0)); }
        public void DisableEvent(EventType type, EventMechanism mechanism, int customEventType) { Call(Native.viDisableEvent(m_vi, (int)type, (short)mechanism)); }
        public void DiscardEvents(EventType type, EventMechanism mechanism, int customEventType) { Call(Native.viDiscardEvents(m_vi, (int)type, (short)mechanism)); }

        /// <summary>
        /// The session object itself is passed as the event to each handler, so its type reads as
        /// service request whatever event fired; VISA COM passes a separate event object for each
        /// event.
        /// </summary>
        EventType IEvent.type { get { return EventType.EVENT_SERVICE_REQ; } }

        private int OnNativeEvent(int vi, int eventType, int context, IntPtr userHandle)
        {
            DictionaryEntry[] handlers;
            lock (m_handlers)
            {
                handlers = new DictionaryEntry[m_handlers.Count];
                m_handlers.CopyTo(handlers, 0);
            }
            foreach (DictionaryEntry entry in handlers)
                ((IEventHandler)entry.Value).HandleEvent(this, this, (int)entry.Key);
            return 0;
        }
    }

    public class GpibSession : MessageSession, IGpib
    {
        /// <summary>
        /// These two flags are only kept in fields and never reach the instrument, unlike VISA COM,
        /// where they read and set the session's GPIB readdressing and unaddressing attributes.
        /// </summary>
        private bool m_repeatAddressing = true, m_unaddressing;
        internal GpibSession(int vi) : base(vi) { }
        public short PrimaryAddress { get { return GetShort(0x3FFF0172); } }
        public short SecondaryAddress { get { return GetShort(0x3FFF0173); } }
        public LineState RENState { get { return (LineState)GetShort(0x3FFF0181); } }
        public bool RepeatAddressingEnabled { get { return m_repeatAddressing; } set { m_repeatAddressing = value; } }
        public bool UnaddressingEnabled { get { return m_unaddressing; } set { m_unaddressing = value; } }
        public void ControlREN(RENControlConst mode) { ControlRen(mode); }
    }

    public class UsbSession : MessageSession, IUsb
    {
        internal UsbSession(int vi) : base(vi) { }
        public bool Is4882Compliant { get { return GetShort(0x3FFF019F) != 0; } }
        public short ManufacturerID { get { return GetShort(0x3FFF00D9); } }
        public string ManufacturerName { get { return GetString(unchecked((int)0xBFFF0072)); } }
        public short ModelCode { get { return GetShort(0x3FFF00DF); } }
        public string ModelName { get { return GetString(unchecked((int)0xBFFF0077)); } }
        public short UsbInterfaceNumber { get { return GetShort(0x3FFF01A1); } }
        public string UsbSerialNumber { get { return GetString(unchecked((int)0xBFFF01A0)); } }
        public void ControlREN(RENControlConst mode) { ControlRen(mode); }
    }

    public class TcpipInstrSession : MessageSession, ITcpipInstr
    {
        internal TcpipInstrSession(int vi) : base(vi) { }
        public string Address { get { return GetString(unchecked((int)0xBFFF0195)); } }
        public string HostName { get { return GetString(unchecked((int)0xBFFF0196)); } }
        public string DeviceName { get { return GetString(unchecked((int)0xBFFF0199)); } }
    }

    public class TcpipSocketSession : MessageSession, ITcpipSocket
    {
        /// <summary>
        /// KeepAlive and NoDelay are only kept in fields here, while VISA COM reads and sets the
        /// socket's TCP keep-alive and no-delay attributes.
        /// </summary>
        private bool m_keepAlive, m_noDelay = true;
        internal TcpipSocketSession(int vi) : base(vi) { }
        public string Address { get { return GetString(unchecked((int)0xBFFF0195)); } }
        public string HostName { get { return GetString(unchecked((int)0xBFFF0196)); } }
        public short Port { get { return GetShort(0x3FFF0197); } }
        public bool KeepAlive { get { return m_keepAlive; } set { m_keepAlive = value; } }
        public bool NoDelay { get { return m_noDelay; } set { m_noDelay = value; } }
        /// <summary>
        /// Does nothing in this stub, unlike VISA COM, which sets the size of the given buffers.
        /// </summary>
        public void SetBufferSize(BufferMask mask, int size) { }
        public void Flush(BufferMask mask, bool discard) { FlushBuffers(mask, discard); }
    }

    // A simulated serial port: the line settings are kept per session, and the input lines follow
    // the output lines as on a looped-back cable (CTS follows RTS, DSR and DCD follow DTR).
    public class SerialSession : MessageSession, ISerial
    {
        private int m_baud = 9600;
        private short m_dataBits = 8;
        private LineState m_dtr = LineState.ASSERTED, m_rts = LineState.ASSERTED;
        private SerialEndConst m_endIn = SerialEndConst.ASRL_END_TERMCHAR, m_endOut = SerialEndConst.ASRL_END_NONE;
        private SerialFlowControl m_flow = SerialFlowControl.ASRL_FLOW_NONE;
        private SerialParity m_parity = SerialParity.ASRL_PAR_NONE;
        private SerialStopBits m_stopBits = SerialStopBits.ASRL_STOP_ONE;
        private byte m_replace, m_xon = 0x11, m_xoff = 0x13;

        internal SerialSession(int vi) : base(vi) { }
        public int BytesAvailable { get { return GetInt(0x3FFF00AC); } }
        /// <summary>
        /// The baud rate and the other line settings below never change the port, unlike VISA COM,
        /// where each one reads and sets a serial attribute of the session.
        /// </summary>
        public int BaudRate { get { return m_baud; } set { m_baud = value; } }
        public short DataBits { get { return m_dataBits; } set { m_dataBits = value; } }
        public LineState ClearToSendState { get { return m_rts; } }
        public LineState DataCarrierDetectState { get { return m_dtr; } }
        public LineState DataSetReadyState { get { return m_dtr; } }
        public LineState DataTerminalReadyState { get { return m_dtr; } set { m_dtr = value; } }
        /// <summary>
        /// Always unasserted in this stub, while VISA COM reads the port's ring indicator line.
        /// </summary>
        public LineState RingIndicatorState { get { return LineState.UNASSERTED; } }
        public LineState RequestToSendState { get { return m_rts; } set { m_rts = value; } }
        public SerialEndConst EndIn { get { return m_endIn; } set { m_endIn = value; } }
        public SerialEndConst EndOut { get { return m_endOut; } set { m_endOut = value; } }
        public SerialFlowControl FlowControl { get { return m_flow; } set { m_flow = value; } }
        public SerialParity Parity { get { return m_parity; } set { m_parity = value; } }
        public SerialStopBits StopBits { get { return m_stopBits; } set { m_stopBits = value; } }
        public byte ReplacementCharacter { get { return m_replace; } set { m_replace = value; } }
        public byte XONCharacter { get { return m_xon; } set { m_xon = value; } }
        public byte XOFFCharacter { get { return m_xoff; } set { m_xoff = value; } }
        /// <summary>
        /// As on the socket session, no buffer size is set here, unlike VISA COM.
        /// </summary>
        public void SetBufferSize(BufferMask mask, int size) { }
        public void Flush(BufferMask mask, bool discard) { FlushBuffers(mask, discard); }
    }
}
