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

        public IviEventInfo()
        {
        }
    }
}
