using System;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Flat copy of one event's details; the string fields default to empty rather than null.
    /// </summary>
    public class IviEventInfo
    {
        public string m_hostName = "";
        public string m_subsystemName = "";
        public string m_roleName = "";
        public string m_viewName = "";
        public DateTime m_dateTime;
        public int m_eventCode = 0;
        public int m_selectCode = 0;
        public int m_processID = 0;
        public int m_nanoseconds = 0;

        /// <summary>
        /// Event codes of the trace events: a method's begin, its end, and the error end that
        /// also merges into the begin event's row. They equal the AgilentTraceEvent codes that
        /// VisaSiclData unpacks them as.
        /// </summary>
        public enum IviEventCodes
        {
            eiEmBeginEvent = AgilentTraceEvent.MethodEntry,
            eiEmEndEvent = AgilentTraceEvent.MethodExit,
            eiXtraDataArrived = AgilentTraceEvent.MethodError
        }

        public IviEventInfo()
        {
        }
    }
}
