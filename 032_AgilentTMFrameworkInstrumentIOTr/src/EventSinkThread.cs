/*
 * Runs the event connection on its own thread and steers global tracing from three manual-reset
 * events signaled by other threads. The thread function builds an EventSink and an EventSource and
 * connects both. Only when both connect does it hook the sink to the control's
 * TraceEventArrivedHandler2; any failure is reported through CallEventNotConnectedHandler. It then
 * loops on the start, stop and exit events: start enables tracing in shared memory, stop disables
 * it, and exit disconnects, signals threadExitingEvent and ends the thread's message loop.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class EventSinkThread
    {
        /// <summary>
        /// The values 0, 1 and 2 must match the order of eventArray in EventSinkThreadFunc, because
        /// the index WaitAny returns is cast straight to this enum.
        /// </summary>
        public enum EventType
        {
            StartEvent = 0,
            StopEvent,
            AppExitEvent
        }

        private ManualResetEvent m_stopEvent;
        private ManualResetEvent m_startEvent;
        private ManualResetEvent m_appExitEvent;
        private ManualResetEvent m_threadExitingEvent;

        private EventSink m_eventSink = null;
        private EventSource m_eventSource = null;
        private IOMonitorControl m_ioMonitorControl;
        private System.Resources.ResourceManager m_rm;

        public EventSinkThread(
            ManualResetEvent startEvent, 
            ManualResetEvent stopEvent, 
            ManualResetEvent appExitEvent,
            ManualResetEvent threadExitingEvent)
        {
            m_stopEvent = stopEvent;
            m_startEvent = startEvent;
            m_appExitEvent = appExitEvent;
            m_threadExitingEvent = threadExitingEvent;
        }

        /// <summary>
        /// Only this overload stores the IOMonitorControl. The thread function calls it for
        /// notifications and shared-memory tracing.
        /// </summary>
        public EventSinkThread(
            ManualResetEvent startEvent,
            ManualResetEvent stopEvent,
            ManualResetEvent appExitEvent,
            ManualResetEvent threadExitingEvent,
            IOMonitorControl ioMonitorControl)
        {
            m_stopEvent = stopEvent;
            m_startEvent = startEvent;
            m_appExitEvent = appExitEvent;
            m_threadExitingEvent = threadExitingEvent;
            m_ioMonitorControl = ioMonitorControl;
        }

        public EventSink EventSinkObj
        {
            get { return m_eventSink; }
        }

        public EventSource EventSourceObj
        {
            get { return m_eventSource; }
        }

        public System.Resources.ResourceManager EventSinkThreadRM
        {
            set { m_rm = value; }
        }

        /// <summary>
        /// Runs on the worker thread. When connection fails, the loop still runs so start and stop
        /// become no-ops and the exit event can still end the thread cleanly.
        /// </summary>
        public void EventSinkThreadFunc()
        {
            bool fStop = false;
            EventType waitResult;

            ManualResetEvent[] eventArray = { m_startEvent, m_stopEvent, m_appExitEvent };

            EventSink eventSink = null;
            EventSource eventSource = null;
            bool fConnected = false;

            // A constructor that throws, for example when the COM server cannot be created, leaves
            // both objects null and reports not connected.
            try
            {
                eventSink = new EventSink();
                eventSource = new EventSource();
            }
            catch
            {
                eventSink = null;
                eventSource = null;

                m_ioMonitorControl.CallEventNotConnectedHandler(false);
            }

            if (eventSink != null)
            {
                if (eventSink.ConnectSink() == 0)
                {
                    if (eventSource != null && eventSource.ConnectSource() == 0)
                    {
                        fConnected = true;
                    }
                    else
                    {
                        m_ioMonitorControl.CallEventNotConnectedHandler(false);
                    }
                }
                else
                {
                    // failed to connect with event server: reports not connected and carries on,
                    // so the loop can still handle exit.
                    m_ioMonitorControl.CallEventNotConnectedHandler(false);
                }
            }

            if (fConnected)
            {
                // Subscribed only after both connections succeed, so the handler never receives
                // events from a half-connected setup.
                eventSink.OnEventArrive += new TraceEventArrivedDelegate2(m_ioMonitorControl.TraceEventArrivedHandler2);
                m_eventSource = eventSource;

                Ivi.EventServer.Interop.IIviEventEntry myEntry = eventSink.EventEntry;
            }

            while (!fStop)
            {
                // When several events are signaled at once, WaitAny returns the lowest index, so
                // start wins over stop and stop wins over exit. On a timeout it returns
                // WaitHandle.WaitTimeout (258), which matches no case, and the loop simply waits
                // again.
                waitResult = (EventType)ManualResetEvent.WaitAny(eventArray, Int32.MaxValue, false);
                switch (waitResult)
                {
                    case EventType.StartEvent:
                        if (fConnected)
                        {
                            bool enabledLayerBits = m_ioMonitorControl.m_enabledLayerInfo.GlobalTraceEnable;
                            m_ioMonitorControl.m_shareMem.GloballyEnableTrace(m_ioMonitorControl.m_enabledLayerInfo.GlobalTraceEnable, true);
                        }
                        // Manual-reset events stay signaled until reset; without this the next
                        // WaitAny would return at once and the loop would spin.
                        m_startEvent.Reset();
                        break;

                    case EventType.StopEvent:
                        if (fConnected)
                        {
                            bool enabledLayerBits = m_ioMonitorControl.m_enabledLayerInfo.GlobalTraceEnable;
                            m_ioMonitorControl.m_shareMem.GloballyDisableTrace();
                        }
                        m_stopEvent.Reset();
                        break;

                    // The sink disconnects before the source, and tracing is switched off
                    // globally. threadExitingEvent is then set so the waiting thread knows this
                    // loop is finishing.
                    case EventType.AppExitEvent:
                        if (fConnected)
                        {
                            eventSink.DisconnectSink();
                            eventSource.DisconnectSource();
                            m_ioMonitorControl.m_shareMem.GloballyDisableTrace();
                        }

                        m_appExitEvent.Reset();
                        m_threadExitingEvent.Set();

                        fStop = true;
                        break;
                }
            }

            // Ends the message loop of the calling thread once the wait loop has stopped.
            Application.ExitThread();
        }
    }
}
