/*
 * Three plain data holders with public fields, each filled only by its constructor.
 * DumpXmlAttribute is a name and value pair. XmlStreamDumpInfo describes one element by name,
 * value, attribute list and close flag. ContextHelpInfo stores a layer name, topic prefix and
 * suffix, and a help file path.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class DumpXmlAttribute
    {
        public string m_attributeName;
        public string m_attributeValue;
        public DumpXmlAttribute(string attributeName, string attributeValue)
        {
            m_attributeName = attributeName;
            m_attributeValue = attributeValue;
        }
    }

    public class XmlStreamDumpInfo
    {
        public string m_elementName;
        public string m_elementValue;
        public DumpXmlAttribute[] m_attributeList;
        public bool m_closeElement;
        public XmlStreamDumpInfo(string elementName, string elementValue, DumpXmlAttribute[] attributeList, bool closeElement)
        {
            m_elementName = elementName;
            m_elementValue = elementValue;
            // Only the array reference is stored, so later changes to the caller's array show
            // through this object.
            m_attributeList = attributeList;
            m_closeElement = closeElement;
        }
    }

    /// <summary>
    /// Holds the four strings exactly as passed; nothing here checks or combines them.
    /// </summary>
    public class ContextHelpInfo
    {
        public string m_helpAvailableLayer;
        public string m_helpTopicPrefix;
        public string m_helpTopicSuffix;
        public string m_helpFilePath;

        public ContextHelpInfo(
            string helpAvailableLayer,
            string helpTopicPrefix,
            string helpTopicSuffix,
            string helpFilePath
            )
        {
            m_helpAvailableLayer = helpAvailableLayer;
            m_helpTopicPrefix = helpTopicPrefix;
            m_helpTopicSuffix = helpTopicSuffix;
            m_helpFilePath = helpFilePath;
        }
    }

}
