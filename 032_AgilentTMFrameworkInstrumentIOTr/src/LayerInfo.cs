/*
 * Holds one trace layer's name, numeric ID and global mutex name, plus three flags that all start
 * false.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class LayerInfo
    {
        public string m_layerName;
        public int m_layerID;
        public string m_globalMutexName;
        public bool m_prevTraceState;
        public bool m_traceEnabled;
        public bool m_viewEnabled;

        /// <summary>
        /// Delegates to the full constructor with empty strings and ID -1, leaving all flags false.
        /// </summary>
        public LayerInfo()
            : this(string.Empty, -1, string.Empty)
        {
        }

        public LayerInfo(string layerName, int layerID, string mutexName)
        {
            m_layerName = layerName;
            m_layerID = layerID;
            m_globalMutexName = mutexName;

            m_prevTraceState = false;
            m_traceEnabled = false;
            m_viewEnabled = false;
        }
    }
}
