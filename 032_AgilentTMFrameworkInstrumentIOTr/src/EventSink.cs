/*
 * Subscribes to trace events from the event server and hands each accepted event to the
 * subscribers of OnEventArrive. Construction builds a one-entry interest list and queries the
 * known sources. ConnectSink then registers this object as the callback and stores the cookie the
 * server returns; DisconnectSink and ChangeMySourceEventLevel use that cookie later. The server
 * calls EventCallback, which waits on a gate event, copies the entry's fields into an IviEventInfo
 * and raises OnEventArrive only when DoCmdsFilter accepts the event.
 */
using System;
using Ivi.EventServer.Interop;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Threading;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class EventSink : IIviEventCallback
    {
        /// <summary>
        /// Each bus family starts at its own power of two: 65536 is 0x10000, 131072 is 0x20000 and
        /// 262144 is 0x40000. The family therefore sits in the high bits and the command number in
        /// the low bits. For example, GPIB_PPOLL is 0x20005.
        /// </summary>
        public enum DefaultDoCmd
        {
            // base line for VISA-implementer commands...
            CLEAR = 0,
            TRIGGER = 1,
            XTRIG = 2,
            READSTB = 3,

            LOCAL = 10,
            REMOTE = 11,

            SETSTB = 14,

            PEEK = 21,
            POKE = 22,

            // VXI commands...
            VXI_WAIT_NORMOP = 65536,
            VXI_TRIGON = 65537,
            VXI_TRIGOFF = 65538,
            VXI_BUSSTATUS = 65539,
            VXI_SERVANTS = 65540,
            VXI_WS = 65541,
            VXI_TRIGROUTE = 65546,
            VXI_GETTRIGROUTE = 65547,

            // GPIB commands...
            GPIB_SENDCMD = 131072,
            GPIB_BUSSTATUS = 131073,
            GPIB_ATNCTL = 131074,
            GPIB_RENCTL = 131075,
            GPIB_PASSCTL = 131076,
            GPIB_PPOLL = 131077,
            GPIB_PPOLLCONFIG = 131078,
            GPIB_LLO = 131080,
            GPIB_BUSADDR = 131082,
            GPIB_PPOLLRESP = 131083,
            GPIB_GETT1DELAY = 131084,
            GPIB_SETT1DELAY = 131085,
            GPIB_PULSEIFC = 131087,
            GPIB_VXI112IFC = 131088,

            // Serial commands...
            SERIAL_CONTROL = 262144,
            SERIAL_STATUS = 262145,
            SERIAL_MCLCTRL = 262146,
            SERIAL_MCLSTAT = 262148,
            SERIAL_BREAK = 262152
        }

        /// <summary>
        /// Handed to the server by ref in ConnectSink and filled in there. DisconnectSink and
        /// ChangeMySourceEventLevel need it to name this connection, and DisconnectSink resets it
        /// to 0.
        /// </summary>
        private int m_cookie;
        private EventServer m_eventServer;
        private Ivi.EventServer.Interop.IIviEventServer m_IES = null;
        private Ivi.EventServer.Interop.IIviEventCallback m_IECb = null;
        private Ivi.EventServer.Interop.IIviEventManager m_IEM = null;
        private Ivi.EventServer.Interop.IviEventEntry[] m_interestedEvents;
        private Ivi.EventServer.Interop.IIviEventEntry m_eventEntry;
        /// <summary>
        /// These three location fields are passed to ConnectSink as they stand, so SetSinkLocation
        /// must run before connecting to use a different location.
        /// </summary>
        private string m_subSystemName = "urn:Agilent/IOLibraries/TraceSystem/TraceControl";
        private string m_roleName = "Swoosh_IOMonitor";
        private string m_viewName = "";
        /// <summary>
        /// Gate around callback handling. It starts signaled, EventCallback resets it while it
        /// works, and its finally block sets it again.
        /// </summary>
        private ManualResetEvent m_goaheadEvent;

        private string m_mySourceSubsystem;

        /// <summary>
        /// Raised from EventCallback on the server's callback thread with the trimmed description,
        /// the raw data array and the copied event info.
        /// </summary>
        public event TraceEventArrivedDelegate2 OnEventArrive;

        /// <summary>
        /// Carries the exception's HResult through a public property named hresult.
        /// </summary>
        public class EventServerException : System.Exception
        {
            public EventServerException()
            {
            }

            public int hresult
            {
                get
                {
                    return base.HResult;
                }
            }
        }

        public EventSink()
        {
            this.initialize();
        }

        /// <summary>
        /// The order matters: m_IES and m_IEM come from the EventServer created first, and
        /// QuerySources at the end calls through m_IEM. If the COM object could not be created,
        /// those interfaces are null and QuerySources throws out of the constructor.
        /// </summary>
        private void initialize()
        {
            m_eventServer = new EventServer();
            m_IES = m_eventServer.IEventServer;
            m_IEM = m_eventServer.IEventManager;
            m_IECb = this;
            m_cookie = 0;

            // The interest list holds exactly one entry: event code 0 of the server event type,
            // from the trace-events subsystem, with wildcard role and view. ConnectSink passes
            // this array by ref.
            m_interestedEvents = new IviEventEntry[1];
            m_eventEntry = new IviEventEntryClass();

            m_mySourceSubsystem = "urn:Agilent/IOLibraries/TraceSystem/TraceEvents";
            m_eventEntry.EventCode = 0;
            m_eventEntry.EventType = IviEventServerEventTypeEnum.IviEventServerEvent;
            m_eventEntry.ConfigureLocation(null, 0, m_mySourceSubsystem, "*", "*");
            m_interestedEvents.SetValue(m_eventEntry, 0);

            // Created signaled, so the first callback passes its wait without blocking.
            m_goaheadEvent = new ManualResetEvent(true);

            QuerySources();
        }

        /// <summary>
        /// Called by the server for each event. Every exception, including malformed XML found by
        /// DoCmdsFilter, is caught here, so a bad event is dropped without reaching subscribers.
        /// </summary>
        public void EventCallback(Ivi.EventServer.Interop.IviEventEntry iee)
        {
            try
            {
                // The timeout of Int32.MaxValue milliseconds (about 24.8 days) makes this a
                // practically unbounded wait. Resetting straight after the wait closes the gate
                // while this event is processed.
                m_goaheadEvent.WaitOne(Int32.MaxValue, false);
                m_goaheadEvent.Reset();
                
                System.Array eventData = null;
                string hostname = "";
                int pid = 0;
                string description = "";
                int index = 0;

                // The gate is already closed at this point, but the finally block still reopens it
                // on this early return.
                if (iee == null)
                    return;

                description = iee.Description;

                // Cuts off everything after the last '>'. For example, "<E
                // MethodName=\"a:b:c\"/>tail" becomes "<E MethodName=\"a:b:c\"/>". If there is no
                // '>', the index is -1, the result is empty, and DoCmdsFilter later throws while
                // parsing it.
                index = description.LastIndexOf(">");
                description = description.Substring(0, index + 1);
                hostname = iee.HostName;
                pid = iee.ProcessId;
                string subsystemname = iee.SubsystemName;
                string rolename = iee.RoleName;
                string viewname = iee.ViewName;

                DateTime tshow = iee.TimeStamp;
                int ecode = iee.EventCode;
                int scode = iee.SelectCode;
                string showit = "[" + hostname + "][" + pid.ToString() + "] " + tshow.ToShortTimeString() + " " + description;

                // The info array holds the event's extra data. DoCmdsFilter reads each element as
                // an XML string.
                eventData = iee.GetInfo();

                IviEventInfo tempEventInfo = new IviEventInfo();

                // Null text fields become empty strings, so subscribers never see null for host,
                // subsystem, role or view.
                tempEventInfo.m_hostName = (iee.HostName != null) ? iee.HostName : String.Empty;
                tempEventInfo.m_processID = iee.ProcessId;
                tempEventInfo.m_subsystemName = (iee.SubsystemName != null) ? iee.SubsystemName : String.Empty;
                tempEventInfo.m_roleName = (iee.RoleName != null) ? iee.RoleName : String.Empty;
                tempEventInfo.m_viewName = (iee.ViewName != null) ? iee.ViewName : String.Empty;
                tempEventInfo.m_dateTime = iee.TimeStamp;
                tempEventInfo.m_eventCode = iee.EventCode;
                tempEventInfo.m_selectCode = iee.SelectCode;

                // The filter runs only when someone is subscribed, so events with no subscribers
                // skip the XML parsing.
                if (OnEventArrive != null)
                {
                    if (DoCmdsFilter(description, eventData))
                        OnEventArrive(description, eventData, tempEventInfo);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Releases the COM event on every path, including after a caught exception, and
                // opens the gate for the next callback.
                if (iee != null && Marshal.IsComObject(iee))
                    Marshal.ReleaseComObject(iee);
                m_goaheadEvent.Set();
            }
        }

        /// <summary>
        /// Stores all three values even when they are empty. It returns 1 only when all three are
        /// empty and 0 otherwise. A null argument throws at its Length check.
        /// </summary>
        public int SetSinkLocation(string subSystemName, string roleName, string viewName)
        {
            m_subSystemName = subSystemName;
            m_roleName = roleName;
            m_viewName = viewName;

            if (m_subSystemName.Length == 0 && m_roleName.Length == 0 && m_viewName.Length == 0)
            {
                return 1;
            }

            return 0;
        }

        public int SetInterestedEvents(int iNumEvents, IIviEventEntry IEEs)
        {
            return 0;
        }

        /// <summary>
        /// Registers this instance as the callback.
        /// </summary>
        public int ConnectSink()
        {
            return ConnectSink(m_IECb);
        }

        /// <summary>
        /// Returns 0 on success and 1 if the server call throws. On success the server has written
        /// m_cookie, which the disconnect and level calls depend on.
        /// </summary>
        public int ConnectSink(IIviEventCallback IECB)
        {
            int returnVal = 0;

            try
            {
                m_IES.ConnectSink(IECB, null, 0, m_subSystemName, m_roleName, m_viewName, ref m_interestedEvents, ref m_cookie);
            }
            catch (Exception eventException)
            {
                string errorMessage = eventException.Message;
                returnVal = 1;
            }

            return returnVal;
        }

        /// <summary>
        /// Always returns 0. A failing server call is swallowed, and the cookie is still cleared so
        /// this sink counts as disconnected.
        /// </summary>
        public int DisconnectSink()
        {
            try
            {
                m_IES.DisconnectSink(m_cookie);
            }
            catch (Exception eventException)
            {
                String s = eventException.Message;
            }

            m_cookie = 0;

            return 0;
        }

        /// <summary>
        /// The integer is cast unchecked to the server's level-vector enum and applied to the
        /// connection named by m_cookie. The method returns 0 whether or not the call succeeded.
        /// </summary>
        public int ChangeMySourceEventLevel(int levelVector)
        {
            try
            {
                m_IES.ChangeMySourceEventLevel(m_cookie, (IviEventServerLevelVectorEnum)levelVector);
            }
            catch (Exception eventException)
            {
                String s = eventException.Message;
            }

            return 0;
        }

        /// <summary>
        /// Creates the entry lazily if it is null. After initialize it is the same entry that sits
        /// in the interest list.
        /// </summary>
        public IIviEventEntry EventEntry
        {
            get
            {
                try
                {
                    if (m_eventEntry == null)
                    {
                        m_eventEntry = new IviEventEntryClass();
                    }
                }
                catch (Exception eventException)
                {
                    String s = eventException.Message;
                }

                return m_eventEntry;
            }
        }

        /// <summary>
        /// Asks the manager for every event source location, then, for each source ID, asks for its
        /// event entries, latencies, enable-control flags and readable flags. The arrays start
        /// empty and the server fills them through ref.
        /// </summary>
        private void QuerySources()
        {
            string[] sourceHostName = new string[0];
            string[] subsystemName = new string[0];
            string[] roleName = new string[0];
            string[] userStatus = new string[0];

            int[] sourceProcessID = new int[0];
            int[] sourceID = new int[0];

            m_IEM.GetEventSourceLocations(
                        ref sourceHostName, 
                        ref sourceProcessID, 
                        ref subsystemName, 
                        ref roleName, 
                        ref userStatus,
                        ref sourceID);

            // The count comes from sourceHostName, and sourceID is indexed with it, so this relies
            // on the server returning parallel arrays of equal length.
            for (int index = 0; index < sourceHostName.Length; index++)
            {
                IviEventEntry[] eventEntries = new IviEventEntry[0];
                IviEventServerLatencyEnum[] latencies = new IviEventServerLatencyEnum[0];
                bool[] enableControlFlags = new bool[0];
                bool[] readableFlags = new bool[0];

                int thisSourceID = (int)sourceID.GetValue(index);

                m_IEM.GetEventSourceInfo(thisSourceID, ref eventEntries, ref latencies, ref enableControlFlags, ref readableFlags);
            }
        }

        /// <summary>
        /// Returns true unless the event is a device-command call whose command code is outside the
        /// listed enum values. Events that are not commands always pass. Malformed XML, a missing
        /// MethodName or a missing Element child throws, and EventCallback catches it.
        /// </summary>
        private bool DoCmdsFilter(string description, System.Array eventData)
        {
            bool fProcess = true;

            XmlDocument doc_desc = new XmlDocument();
            doc_desc.XmlResolver = null;
            doc_desc.LoadXml(description);

            string method_name = doc_desc.DocumentElement.Attributes.GetNamedItem("MethodName").Value;
            // The split stops at three parts, so "a:b:c:d" yields "a", "b" and "c:d". Only a third
            // part equal to "tulip_docmd" triggers the command check.
            string[] string_array = method_name.Split(new char[] { ':' }, 3);
            if (string_array.Length == 3)
            {
                if (string.Compare(string_array[2], "tulip_docmd") == 0)
                {
                    // This must be a cmd, so we need to extract information about the command type.
                    if (eventData.Length > 0)
                    {
                        // Each element is cast to string here; a non-string element throws
                        // InvalidCastException.
                        foreach (string data in eventData)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.XmlResolver = null;
                            doc.LoadXml(data);
                            XmlElement elem = doc.DocumentElement;
                            XmlAttributeCollection attribs = elem.Attributes;
                            // Only the first attribute of the root is examined. It is lowercased
                            // and trimmed before comparison, so " CMD" also matches.
                            string attrib_name = attribs.Item(0).Value.ToLower();
                            if (string.Compare(attrib_name.Trim(), "cmd") == 0)
                            {
                                // get child elements of eventregister
                                XmlNodeList childNodeList = elem.GetElementsByTagName("Element");

                                // get attribute collection of child element
                                XmlAttributeCollection attribColl = childNodeList.Item(0).Attributes;

                                // The first attribute is parsed as an integer, and the cast
                                // accepts any value. Values with no named member, such as 12 or
                                // 131079, fall to the default case and are rejected.
                                DefaultDoCmd docmd = (DefaultDoCmd)(Int32.Parse(attribColl.Item(0).Value));
                                // Only commands defined by VISA pass the filter.
                                switch (docmd)
                                {
                                    case DefaultDoCmd.CLEAR:
                                    case DefaultDoCmd.TRIGGER:
                                    case DefaultDoCmd.XTRIG:
                                    case DefaultDoCmd.READSTB:
                                    case DefaultDoCmd.LOCAL:
                                    case DefaultDoCmd.REMOTE:
                                    case DefaultDoCmd.SETSTB:
                                    case DefaultDoCmd.PEEK:
                                    case DefaultDoCmd.POKE:
                                    case DefaultDoCmd.VXI_WAIT_NORMOP:
                                    case DefaultDoCmd.VXI_TRIGON:
                                    case DefaultDoCmd.VXI_TRIGOFF:
                                    case DefaultDoCmd.VXI_BUSSTATUS:
                                    case DefaultDoCmd.VXI_SERVANTS:
                                    case DefaultDoCmd.VXI_WS:
                                    case DefaultDoCmd.VXI_TRIGROUTE:
                                    case DefaultDoCmd.VXI_GETTRIGROUTE:
                                    case DefaultDoCmd.GPIB_SENDCMD:
                                    case DefaultDoCmd.GPIB_BUSSTATUS:
                                    case DefaultDoCmd.GPIB_ATNCTL:
                                    case DefaultDoCmd.GPIB_RENCTL:
                                    case DefaultDoCmd.GPIB_PASSCTL:
                                    case DefaultDoCmd.GPIB_PPOLL:
                                    case DefaultDoCmd.GPIB_PPOLLCONFIG:
                                    case DefaultDoCmd.GPIB_LLO:
                                    case DefaultDoCmd.GPIB_BUSADDR:
                                    case DefaultDoCmd.GPIB_PPOLLRESP:
                                    case DefaultDoCmd.GPIB_GETT1DELAY:
                                    case DefaultDoCmd.GPIB_SETT1DELAY:
                                    case DefaultDoCmd.GPIB_PULSEIFC:
                                    case DefaultDoCmd.GPIB_VXI112IFC:
                                    case DefaultDoCmd.SERIAL_CONTROL:
                                    case DefaultDoCmd.SERIAL_STATUS:
                                    case DefaultDoCmd.SERIAL_MCLCTRL:
                                    case DefaultDoCmd.SERIAL_MCLSTAT:
                                    case DefaultDoCmd.SERIAL_BREAK:
                                        break;
                                    default:
                                        // Once set to false it stays false, although the loop
                                        // keeps parsing the remaining data elements.
                                        fProcess = false;
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            return fProcess;
        }
    }
}
