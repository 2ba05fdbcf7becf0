namespace Agilent.TMFramework.InternalUtils.WinForms {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/GuideDefinition.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/GuideDefinition.xsd", IsNullable=false)]
    public class TaskGuide {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Context")]
        public ContextType[] Items;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/GuideDefinition.xsd")]
    public class ContextType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LocalLink", typeof(LocalLinkType))]
        [System.Xml.Serialization.XmlElementAttribute("Label", typeof(LabelType))]
        [System.Xml.Serialization.XmlElementAttribute("Header", typeof(HeaderType))]
        [System.Xml.Serialization.XmlElementAttribute("UrlLink", typeof(UrlLinkType))]
        public object[] Items;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string contextName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string navBack;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/GuideDefinition.xsd")]
    public class HeaderType {
        
        /// <remarks/>
        public string HeaderText;
        
        /// <remarks/>
        public string HeaderTip;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string icon;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool iconSpecified;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/GuideDefinition.xsd")]
    public class LabelType {
        
        /// <remarks/>
        public string LabelText;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/GuideDefinition.xsd")]
    public class UrlLinkType {
        
        /// <remarks/>
        public ActionType Action;
        
        /// <remarks/>
        public string URL;
        
        /// <remarks/>
        public string LinkText;
        
        /// <remarks/>
        public string LinkTip;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string icon;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool iconSpecified;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/GuideDefinition.xsd")]
    public class ActionType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string actionName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool actionNameSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string helpTopic;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HelpType showHelpContext;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showHelpContextSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string deviceDescriptor;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string selectWhen;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool selectWhenSpecified;
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/GuideDefinition.xsd")]
    public class LocalLinkType {
        
        /// <remarks/>
        public ActionType Action;
        
        /// <remarks/>
        public string LinkText;
        
        /// <remarks/>
        public string LinkTip;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string icon;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool iconSpecified;
    }
}
