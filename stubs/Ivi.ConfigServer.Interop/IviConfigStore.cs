/*=============================================================================

    Stand-in for Ivi.ConfigServer.Interop, the interop assembly of the IVI
    Configuration Server (a COM server that is not available here).

    A small working configuration store in managed code, holding only the members
    that this project calls: the store with its collections (software modules,
    hardware assets, sessions, logical names), data components, and Serialize /
    Deserialize to a real XML file in this stand-in's own format.

    MasterLocation comes from the environment variable IVI_CONFIG_MASTER_STORE;
    when it is not set, from IviConfigurationStore.xml in the user's application
    data folder. ProcessDefaultLocation is shared by all stores of one process.

    Errors are COMExceptions with these HRESULTs:
      0x80041207  an item of that name does not exist
      0x80041201  the store file cannot be read or is not a store
      0x80041202  the store file cannot be written
      0x80041203  an item of that name already exists in the collection
      0x80041204  an item has no name

 =============================================================================*/

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace Ivi.ConfigServer.Interop
{
    /// <summary>
    /// Keeps a configuration store wholly in memory as named collections of software modules,
    /// hardware assets, sessions and logical names, each reachable by name or 1-based index, with
    /// hardware assets and sessions holding nested data components. Serialize writes one XML
    /// element per item and records cross-references (a session's module and asset, a logical
    /// name's session) by name. Deserialize clears all four collections and rebuilds them in that
    /// order, so each referenced name is looked up in a collection already filled. A referenced
    /// name that is not found gives null instead of an error.
    /// </summary>
    internal static class Errors
    {
        internal const int ItemDoesNotExist = unchecked((int)0x80041207);
        internal const int DeserializeFailed = unchecked((int)0x80041201);
        internal const int SerializeFailed = unchecked((int)0x80041202);
        internal const int DuplicateName = unchecked((int)0x80041203);
        internal const int NoName = unchecked((int)0x80041204);
    }

    public interface IIviComponentIdentity
    {
        string Name { get; set; }
        string Description { get; set; }
    }

    /// <summary>A named collection; the indexer takes a name or a 1-based index.</summary>
    public class IviCollection<T> : IEnumerable where T : class, IIviComponentIdentity
    {
        private readonly List<T> m_items = new List<T>();

        public int Count { get { return m_items.Count; } }

        public T this[object nameOrIndex]
        {
            get
            {
                if (nameOrIndex is int)
                {
                    int i = (int)nameOrIndex;
                    if (i >= 1 && i <= m_items.Count) return m_items[i - 1];
                }
                else
                {
                    T item = Find(nameOrIndex as string);
                    if (item != null) return item;
                }
                throw new COMException("Item does not exist: " + nameOrIndex, Errors.ItemDoesNotExist);
            }
        }

        public void Add(T item)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (string.IsNullOrEmpty(item.Name))
                throw new COMException("The item has no name", Errors.NoName);
            if (Find(item.Name) != null)
                throw new COMException("An item named " + item.Name + " already exists", Errors.DuplicateName);
            m_items.Add(item);
        }

        public void Remove(object nameOrIndex)
        {
            m_items.Remove(this[nameOrIndex]);
        }

        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }

        internal T Find(string name)
        {
            foreach (T item in m_items)
                if (item.Name == name) return item;
            return null;
        }

        internal void Clear() { m_items.Clear(); }
    }

    public class IviDataComponentCollection : IviCollection<IviDataComponent> { }
    public class IviSoftwareModuleCollection : IviCollection<IviSoftwareModule> { }
    public class IviHardwareAssetCollection : IviCollection<IviHardwareAsset> { }
    public class IviSessionCollection : IviCollection<IviSession> { }
    public class IIviLogicalNameCollection : IviCollection<IviLogicalName> { }

    // ---- data components ------------------------------------------------------------

    public interface IIviDataComponent : IIviComponentIdentity
    {
        bool ReadOnly { get; set; }
        string UsedInSession { get; set; }
    }
    public interface IviDataComponent : IIviDataComponent { }

    public abstract class IviDataComponentBase : IviDataComponent
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public bool ReadOnly { get; set; }
        public string UsedInSession { get; set; } = "None";
        internal abstract string Kind { get; }
        internal abstract string Text { get; set; }
    }

    public interface IviString : IviDataComponent { string Value { get; set; } }
    public interface IviBoolean : IviDataComponent { bool Value { get; set; } }
    public interface IviInteger : IviDataComponent { int Value { get; set; } }
    public interface IviStructure : IviDataComponent { IviDataComponentCollection DataComponents { get; } }

    public class IviStringClass : IviDataComponentBase, IviString
    {
        public string Value { get; set; } = string.Empty;
        internal override string Kind { get { return "String"; } }
        internal override string Text { get { return Value; } set { Value = value; } }
    }

    public class IviBooleanClass : IviDataComponentBase, IviBoolean
    {
        public bool Value { get; set; }
        internal override string Kind { get { return "Boolean"; } }
        internal override string Text { get { return XmlConvert.ToString(Value); } set { Value = XmlConvert.ToBoolean(value); } }
    }

    public class IviIntegerClass : IviDataComponentBase, IviInteger
    {
        public int Value { get; set; }
        internal override string Kind { get { return "Integer"; } }
        internal override string Text { get { return XmlConvert.ToString(Value); } set { Value = XmlConvert.ToInt32(value); } }
    }

    public class IviStructureClass : IviDataComponentBase, IviStructure
    {
        public IviDataComponentCollection DataComponents { get; } = new IviDataComponentCollection();
        internal override string Kind { get { return "Structure"; } }
        internal override string Text { get { return null; } set { } }
    }

    // ---- store items ------------------------------------------------------------------

    public interface IviSoftwareModule : IIviComponentIdentity
    {
        string Prefix { get; set; }
        string ModulePath { get; set; }
        string ProgID { get; set; }
        string SupportedInstrumentModels { get; set; }
    }

    public class IviSoftwareModuleClass : IviSoftwareModule
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Prefix { get; set; } = string.Empty;
        public string ModulePath { get; set; } = string.Empty;
        public string ProgID { get; set; } = string.Empty;
        public string SupportedInstrumentModels { get; set; } = string.Empty;
    }

    public interface IviHardwareAsset : IIviComponentIdentity
    {
        string IOResourceDescriptor { get; set; }
        IviDataComponentCollection DataComponents { get; }
    }

    public class IviHardwareAssetClass : IviHardwareAsset
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string IOResourceDescriptor { get; set; } = string.Empty;
        public IviDataComponentCollection DataComponents { get; } = new IviDataComponentCollection();
    }

    public interface IviSession : IIviComponentIdentity
    {
        IviSoftwareModule SoftwareModule { get; set; }
        string SoftwareModuleName { get; }
        IviHardwareAsset HardwareAsset { get; set; }
        IviDataComponentCollection DataComponents { get; }
    }

    public class IviSessionClass : IviSession
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public IviSoftwareModule SoftwareModule { get; set; }
        public string SoftwareModuleName { get { return SoftwareModule == null ? string.Empty : SoftwareModule.Name; } }
        public IviHardwareAsset HardwareAsset { get; set; }
        public IviDataComponentCollection DataComponents { get; } = new IviDataComponentCollection();
    }

    /// <summary>A session with the IVI driver settings.</summary>
    public interface IIviDriverSession : IviSession
    {
        bool Cache { get; set; }
        bool InterchangeCheck { get; set; }
        bool QueryInstrStatus { get; set; }
        bool RangeCheck { get; set; }
        bool RecordCoercions { get; set; }
        bool Simulate { get; set; }
        string DriverSetup { get; set; }
    }
    public interface IviDriverSession : IIviDriverSession { }

    public class IviDriverSessionClass : IviSessionClass, IviDriverSession
    {
        public bool Cache { get; set; } = true;
        public bool InterchangeCheck { get; set; }
        public bool QueryInstrStatus { get; set; }
        public bool RangeCheck { get; set; } = true;
        public bool RecordCoercions { get; set; }
        public bool Simulate { get; set; }
        public string DriverSetup { get; set; } = string.Empty;
    }

    public interface IIviLogicalName : IIviComponentIdentity
    {
        IviSession Session { get; set; }
    }
    public interface IviLogicalName : IIviLogicalName { }

    public class IviLogicalNameClass : IviLogicalName
    {
        public string Name { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public IviSession Session { get; set; }
    }

    // ---- the store ----------------------------------------------------------------------

    public interface IIviConfigStore
    {
        string Name { get; }
        string Description { get; set; }
        string Vendor { get; }
        string Revision { get; }
        string MasterLocation { get; }
        string ProcessDefaultLocation { get; set; }
        IviSoftwareModuleCollection SoftwareModules { get; }
        IviHardwareAssetCollection HardwareAssets { get; }
        IviSessionCollection Sessions { get; }
        IIviLogicalNameCollection LogicalNames { get; }
        void Serialize(string fileName);
        void Deserialize(string fileName);
    }
    public interface IviConfigStore : IIviConfigStore { }

    public class IviConfigStoreClass : IviConfigStore
    {
        /// <summary>The environment variable that names the master store file.</summary>
        public const string MasterLocationVariable = "IVI_CONFIG_MASTER_STORE";

        private static string s_processDefaultLocation = string.Empty;

        public string Name { get { return "IVI Configuration Server"; } }
        public string Description { get; set; } = "IVI Configuration Server (stand-in)";
        /// <summary>
        /// Vendor and Revision are fixed strings in this stub, whereas the real server reports its
        /// own vendor and the revision of the installed server.
        /// </summary>
        public string Vendor { get { return "Stand-in"; } }
        public string Revision { get { return "1.0"; } }

        public string MasterLocation
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(MasterLocationVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                        "IVI", "IviConfigurationStore.xml");
                return path;
            }
        }

        public string ProcessDefaultLocation
        {
            get { lock (typeof(IviConfigStoreClass)) return s_processDefaultLocation; }
            set { lock (typeof(IviConfigStoreClass)) s_processDefaultLocation = value ?? string.Empty; }
        }

        public IviSoftwareModuleCollection SoftwareModules { get; } = new IviSoftwareModuleCollection();
        public IviHardwareAssetCollection HardwareAssets { get; } = new IviHardwareAssetCollection();
        public IviSessionCollection Sessions { get; } = new IviSessionCollection();
        public IIviLogicalNameCollection LogicalNames { get; } = new IIviLogicalNameCollection();

        public void Serialize(string fileName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("IviConfigStore");
                doc.AppendChild(root);
                XmlElement list = Child(root, "SoftwareModules");
                foreach (IviSoftwareModule m in SoftwareModules)
                {
                    XmlElement e = Item(list, "SoftwareModule", m);
                    e.SetAttribute("Prefix", m.Prefix);
                    e.SetAttribute("ModulePath", m.ModulePath);
                    e.SetAttribute("ProgID", m.ProgID);
                    e.SetAttribute("SupportedInstrumentModels", m.SupportedInstrumentModels);
                }
                list = Child(root, "HardwareAssets");
                foreach (IviHardwareAsset a in HardwareAssets)
                {
                    XmlElement e = Item(list, "HardwareAsset", a);
                    e.SetAttribute("IOResourceDescriptor", a.IOResourceDescriptor);
                    WriteComponents(e, a.DataComponents);
                }
                list = Child(root, "Sessions");
                foreach (IviSession s in Sessions)
                {
                    XmlElement e = Item(list, s is IIviDriverSession ? "DriverSession" : "Session", s);
                    if (s.SoftwareModule != null) e.SetAttribute("SoftwareModule", s.SoftwareModule.Name);
                    if (s.HardwareAsset != null) e.SetAttribute("HardwareAsset", s.HardwareAsset.Name);
                    IIviDriverSession d = s as IIviDriverSession;
                    if (d != null)
                    {
                        e.SetAttribute("Cache", XmlConvert.ToString(d.Cache));
                        e.SetAttribute("InterchangeCheck", XmlConvert.ToString(d.InterchangeCheck));
                        e.SetAttribute("QueryInstrStatus", XmlConvert.ToString(d.QueryInstrStatus));
                        e.SetAttribute("RangeCheck", XmlConvert.ToString(d.RangeCheck));
                        e.SetAttribute("RecordCoercions", XmlConvert.ToString(d.RecordCoercions));
                        e.SetAttribute("Simulate", XmlConvert.ToString(d.Simulate));
                        e.SetAttribute("DriverSetup", d.DriverSetup);
                    }
                    WriteComponents(e, s.DataComponents);
                }
                list = Child(root, "LogicalNames");
                foreach (IviLogicalName n in LogicalNames)
                {
                    XmlElement e = Item(list, "LogicalName", n);
                    if (n.Session != null) e.SetAttribute("Session", n.Session.Name);
                }
                doc.Save(fileName);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                throw new COMException("Cannot write the configuration store " + fileName + ": " + ex.Message, Errors.SerializeFailed);
            }
        }

        public void Deserialize(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(fileName);
                if (doc.DocumentElement == null || doc.DocumentElement.Name != "IviConfigStore")
                    throw new XmlException("not a configuration store");
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException || ex is ArgumentException || ex is NotSupportedException)
            {
                throw new COMException("Cannot read the configuration store " + fileName + ": " + ex.Message, Errors.DeserializeFailed);
            }
            SoftwareModules.Clear(); HardwareAssets.Clear(); Sessions.Clear(); LogicalNames.Clear();
            XmlElement root = doc.DocumentElement;
            foreach (XmlElement e in root.SelectNodes("SoftwareModules/SoftwareModule"))
            {
                IviSoftwareModule m = Read(new IviSoftwareModuleClass(), e);
                m.Prefix = e.GetAttribute("Prefix");
                m.ModulePath = e.GetAttribute("ModulePath");
                m.ProgID = e.GetAttribute("ProgID");
                m.SupportedInstrumentModels = e.GetAttribute("SupportedInstrumentModels");
                SoftwareModules.Add(m);
            }
            foreach (XmlElement e in root.SelectNodes("HardwareAssets/HardwareAsset"))
            {
                IviHardwareAsset a = Read(new IviHardwareAssetClass(), e);
                a.IOResourceDescriptor = e.GetAttribute("IOResourceDescriptor");
                ReadComponents(e, a.DataComponents);
                HardwareAssets.Add(a);
            }
            foreach (XmlElement e in root.SelectNodes("Sessions/*"))
            {
                IviSession s = Read(e.Name == "DriverSession" ? new IviDriverSessionClass() : new IviSessionClass(), e);
                s.SoftwareModule = SoftwareModules.Find(e.GetAttribute("SoftwareModule"));
                s.HardwareAsset = HardwareAssets.Find(e.GetAttribute("HardwareAsset"));
                IIviDriverSession d = s as IIviDriverSession;
                if (d != null)
                {
                    d.Cache = e.GetAttribute("Cache") == "true";
                    d.InterchangeCheck = e.GetAttribute("InterchangeCheck") == "true";
                    d.QueryInstrStatus = e.GetAttribute("QueryInstrStatus") == "true";
                    d.RangeCheck = e.GetAttribute("RangeCheck") == "true";
                    d.RecordCoercions = e.GetAttribute("RecordCoercions") == "true";
                    d.Simulate = e.GetAttribute("Simulate") == "true";
                    d.DriverSetup = e.GetAttribute("DriverSetup");
                }
                ReadComponents(e, s.DataComponents);
                Sessions.Add(s);
            }
            foreach (XmlElement e in root.SelectNodes("LogicalNames/LogicalName"))
            {
                IviLogicalName n = Read(new IviLogicalNameClass(), e);
                n.Session = Sessions.Find(e.GetAttribute("Session"));
                LogicalNames.Add(n);
            }
        }

        private static XmlElement Child(XmlElement parent, string name)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(e);
            return e;
        }

        private static XmlElement Item(XmlElement parent, string kind, IIviComponentIdentity item)
        {
            XmlElement e = Child(parent, kind);
            e.SetAttribute("Name", item.Name);
            e.SetAttribute("Description", item.Description);
            return e;
        }

        private static T Read<T>(T item, XmlElement e) where T : IIviComponentIdentity
        {
            item.Name = e.GetAttribute("Name");
            item.Description = e.GetAttribute("Description");
            return item;
        }

        private static void WriteComponents(XmlElement parent, IviDataComponentCollection components)
        {
            foreach (IviDataComponentBase c in components)
            {
                XmlElement e = Item(parent, c.Kind, c);
                e.SetAttribute("ReadOnly", XmlConvert.ToString(c.ReadOnly));
                e.SetAttribute("UsedInSession", c.UsedInSession);
                if (c.Text != null) e.SetAttribute("Value", c.Text);
                IviStructure s = c as IviStructure;
                if (s != null) WriteComponents(e, s.DataComponents);
            }
        }

        private static void ReadComponents(XmlElement parent, IviDataComponentCollection components)
        {
            foreach (XmlElement e in parent.ChildNodes.OfType<XmlElement>())
            {
                IviDataComponentBase c;
                switch (e.Name)
                {
                    case "String": c = new IviStringClass(); break;
                    case "Boolean": c = new IviBooleanClass(); break;
                    case "Integer": c = new IviIntegerClass(); break;
                    case "Structure": c = new IviStructureClass(); break;
                    // The real server also has real-number and API-reference data components, but
                    // this stub knows only these four kinds and silently skips any other element.
                    default: continue;
                }
                Read(c, e);
                c.ReadOnly = e.GetAttribute("ReadOnly") == "true";
                c.UsedInSession = e.GetAttribute("UsedInSession");
                if (e.HasAttribute("Value")) c.Text = e.GetAttribute("Value");
                IviStructure s = c as IviStructure;
                if (s != null) ReadComponents(e, s.DataComponents);
                components.Add(c);
            }
        }
    }
}
