/*
 * Gives the process one shared handle to the event server COM object, creating it when first
 * needed. Callers reach it through two interfaces: the server side, which connects sinks, and the
 * manager side, which queries sources. The fields are static, so every instance shares the same
 * object and the same cached interface references. If creation throws, the exception is swallowed
 * and the handle stays null; the private property then tries again on each later access.
 */
using System;
using Ivi.EventServer.Interop;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class EventServer
    {
        /// <summary>
        /// Static, so once creation succeeds the COM object exists only once per process and each
        /// later instance reuses it.
        /// </summary>
        private static Ivi.EventServer.Interop.IviEventServerDLL m_eventServer = null;
        private static Ivi.EventServer.Interop.IIviEventServer m_IES = null;
        private static Ivi.EventServer.Interop.IIviEventManager m_IEM = null;

        public EventServer()
        {
            if (m_eventServer == null)
            {
                try
                {
                    m_eventServer = new Ivi.EventServer.Interop.IviEventServerDLLClass();
                }
                catch(Exception eventException)
                {
                    string s = eventException.Message;
                }
            }
        }

        private Ivi.EventServer.Interop.IviEventServerDLL MyEventServer
        {
            get
            {
                if (m_eventServer == null)
                {
                    try
                    {
                        m_eventServer = new Ivi.EventServer.Interop.IviEventServerDLLClass();
                    }
                    catch(Exception eventException)
                    {
                        string s = eventException.Message;
                    }
                }

                return m_eventServer;
            }
        }

        public Ivi.EventServer.Interop.IIviEventServer IEventServer
        {
            get
            {
                if (m_IES == null)
                {
                    m_IES = MyEventServer;
                }

                return m_IES;
            }

        }

        public Ivi.EventServer.Interop.IIviEventManager IEventManager
        {
            get
            {
                if (m_IEM == null)
                {
                    // The cast asks the same COM object for its manager interface. If creation
                    // failed, MyEventServer is null and the cast yields null.
                    m_IEM = (Ivi.EventServer.Interop.IIviEventManager)MyEventServer;
                }

                return m_IEM;
            }
        }
    }
}
