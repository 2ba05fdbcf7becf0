/*
 * Reads and writes the XML form of ISequenceSerializable objects, over either a named file or a
 * caller-supplied stream, with the XML reader and writer each opened on first use. When writing,
 * StartAddValue and StopAddValue open and close elements checked against a name stack, and
 * AddValue stores each field as an attribute or child element through a string TypeConverter, a
 * nested object's own GetObjectData, or SOAP text. When reading, StartGetValue, GetValue and
 * StopGetValue walk the same layout, converting text back to the requested type or building nested
 * objects and calling their SetObjectData. A namespace-prefix stack qualifies every element and
 * attribute name, and per-type data versions are collected into a colon-separated dataVersion
 * attribute on elements. Close (or Flush) must run after writing so the document is ended and the
 * output reaches the stream.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Collections;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets an instance be used from another application domain
    /// through a proxy instead of being copied.
    /// </summary>
    public class SequenceSerializer : System.MarshalByRefObject
    {
        private XmlSchemaCollection m_schemaCollection = new XmlSchemaCollection();
        private bool m_debugSerialization = false;
        /// <summary>
        /// Set when OpenWriter starts the document, so Flush writes the document end exactly once
        /// and later Flush or Close calls skip it.
        /// </summary>
        private bool m_endDocumentNeeded = false;

        private const string s_rootElementName = "TMComponent";
        private const string s_defaultNameSpaceUri = "urn:Agilent.TMFramework:TMComponentModel-1";
        private const string s_embedded = "Embedded";
        /// <summary>
        /// Attribute prefix used by AddNameSpace to write xmlns:prefix declarations.
        /// </summary>
        private const string s_xmlnsName = "xmlns";
        /// <summary>
        /// Attribute that carries the colon-separated version list built by SetDataVersion and read
        /// by GetDataVersion.
        /// </summary>
        private const string s_dataVersionName = "dataVersion";

        /// <summary>
        /// The expected user of this class will instantiate the type with either:
        /// - The path of the source/destination xml file (for direct file loading and serialization, or
        /// - the stream to the read/write this file.
        ///
        /// Note that in the latter case, this consumer application must already have a stream openned
        /// to the xml containing the serialized object
        /// </summary>
        /// <param name="fileName"></param>
        public SequenceSerializer(string fileName)
        {
            // A non-empty file name makes OpenReader and OpenWriter open their own FileStream
            // instead of using m_stream.
            m_fileName = fileName;
            m_stream = null;
        }

        public SequenceSerializer(Stream stream)
        {
            // An empty file name makes OpenReader and OpenWriter use the given stream, which must
            // already be positioned for reading or writing.
            m_fileName = String.Empty;
            m_stream = stream;
        }

        private string m_fileName;
        private Stream m_stream;
        private XmlTextReader m_xmlReader;
        /// <summary>
        /// Opening on first access leaves the reader already moved to the root element, so callers
        /// can compare Name at once.
        /// </summary>
        public XmlTextReader XmlReader 
        {
            get 
            {
                if (m_xmlReader == null) 
                {
                    OpenReader();
                }
                return m_xmlReader;
            }
        }
        private XmlTextWriter m_xmlWriter;
        /// <summary>
        /// Opening on first access writes the XML declaration, so nothing should be written to the
        /// stream before this.
        /// </summary>
        public XmlTextWriter XmlWriter
        {
            get 
            {
                if (m_xmlWriter == null) 
                {
                    OpenWriter();
                }
                return m_xmlWriter;
            }
        }

        /// <summary>
        /// Returns -1 until a reader exists, so the line can be reported without opening the
        /// source.
        /// </summary>
        public int ReaderLineNumber 
        {
            get 
            {
                if (m_xmlReader == null) return -1;
                return m_xmlReader.LineNumber;
            }
        }

        public int ReaderLinePosition 
        {
            get 
            {
                if (m_xmlReader == null) return -1;
                return m_xmlReader.LinePosition;
            }
        }

        /// <summary>
        /// In file mode the file is opened read-only and replaces m_stream.
        /// </summary>
        private void OpenReader() 
        {
            if (m_fileName.Length > 0) 
            {
                m_stream = new FileStream(m_fileName, FileMode.Open, FileAccess.Read);
            }
            m_xmlReader = new XmlTextReader(m_stream);
            // A null resolver keeps the reader from fetching external DTDs or entities.
            m_xmlReader.XmlResolver = null;
            // MoveToContent skips the declaration, whitespace and comments so the reader rests on
            // the root element.
            m_xmlReader.MoveToContent();
        }

        /// <summary>
        /// In file mode FileMode.Create creates the file or truncates an existing one before
        /// writing.
        /// </summary>
        private void OpenWriter()
        {
            if (m_fileName.Length > 0) 
            {
                m_stream = new FileStream(m_fileName, FileMode.Create);
            }
            m_xmlWriter = new XmlTextWriter(m_stream, Encoding.Default);
            m_xmlWriter.Formatting = Formatting.Indented;
            m_xmlWriter.WriteStartDocument();
            m_endDocumentNeeded = true;
        }

        /// <summary>
        /// The writer is flushed before closing so the document end is written; both fields are
        /// reset, so a later access through XmlReader or XmlWriter opens a new one.
        /// </summary>
        public void Close()
        {
            if (m_xmlReader != null) 
            {
                m_xmlReader.Close();
                m_xmlReader = null;
            }
            if (m_xmlWriter != null) 
            {
                Flush();
                m_xmlWriter.Close();
                m_xmlWriter = null;
            }
        }

        /// <summary>
        /// WriteEndDocument also closes every element still open, so unmatched StartAddValue calls
        /// still produce well-formed output.
        /// </summary>
        public void Flush()
        {
            if (m_xmlWriter != null) {
                if (m_endDocumentNeeded) {
                    m_xmlWriter.WriteEndDocument();
                    m_endDocumentNeeded = false;
                }
                m_xmlWriter.Flush();
            }
        }

        #region Start/Stop Element processing

        /// <summary>
        /// Index of the top of m_addNodeStack, -1 when no element opened by StartAddValue is open.
        /// </summary>
        private int m_currentAddNodeIndex = -1;
        private ArrayList m_addNodeStack = new ArrayList();
        /// <summary>
        /// Pushes the qualified name so StopAddValue can check that elements close in the order
        /// they were opened.
        /// </summary>
        public void StartAddValue(string name)
        {
            m_currentAddNodeIndex++;
            m_addNodeStack.Add(QualifiedName(name));

            if (m_xmlWriter == null) 
            {
                OpenWriter();
            }
            m_xmlWriter.WriteStartElement(QualifiedName(name));
        }

        /// <summary>
        /// The name must equal the last one passed to StartAddValue under the same namespace
        /// prefix; on mismatch it throws and leaves the stack unchanged, and with nothing open the
        /// lookup at index -1 throws.
        /// </summary>
        public void StopAddValue(string name)
        {
            string stackName = (string)m_addNodeStack[m_currentAddNodeIndex];
            name = QualifiedName(name);
            if (stackName != name) 
            {
                string resourceName = "XmlStopAddValueNameMismatch";
                throw new SerializationException(SR.GetString(resourceName, new object[] { name, stackName}));
            }
            m_addNodeStack.RemoveAt(m_currentAddNodeIndex--);
            if (m_xmlWriter == null) 
            {
                OpenWriter();
            }
            // A version still pending from SetDataVersion goes on this element as dataVersion
            // before it closes; AddValue writes it earlier when a child element comes first, since
            // attributes cannot follow child content.
            if (m_currentCompoundVersion.Length > 0) 
            {
                m_xmlWriter.WriteAttributeString(s_dataVersionName, m_currentCompoundVersion.ToString());
                m_currentCompoundVersion = String.Empty;
            }
            m_xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// The reader must sit on an element whose name equals the qualified name, otherwise a
        /// SerializationException reports the found name and position.
        /// </summary>
        public void StartGetValue(string name)
        {
            if (m_xmlReader == null) 
            {
                OpenReader();
            }
            if (m_xmlReader.Name != QualifiedName(name)) 
            {
                string resourceName = "XmlElementUnexpected";
                throw new SerializationException(SR.GetString(resourceName, new object[] { m_xmlReader.Name, name, m_xmlReader.LineNumber, m_xmlReader.LinePosition } ) );
            }
            // A non-empty element is entered so the next read sees its first attribute-bearing
            // child or text; an empty element stays current so StopGetValue finds it immediately.
            if (!m_xmlReader.IsEmptyElement) 
            {
                AdvanceToNextElement();
            }
        }

        /// <summary>
        /// Skips forward until a node with the qualified name or the end of input; for
        /// &lt;Step&gt;&lt;a&gt;1&lt;/a&gt;&lt;/Step&gt; read after a, the reader is already on
        /// &lt;/Step&gt;, so the loop exits at once and the final advance moves to the next
        /// sibling.
        /// </summary>
        public void StopGetValue(string name)
        {
            if (m_xmlReader == null) 
            {
                OpenReader();
            }
            string qualifiedName = QualifiedName(name);
            while (m_xmlReader.Name != qualifiedName && !m_xmlReader.EOF) 
            {
                AdvanceToNextElement();
            }
            // Reaching EOF without the name means the element never closed where expected, which
            // is reported with the current position.
            if (m_xmlReader.Name != qualifiedName) 
            {
                string resourceName = "XmlElementUnexpected";
                throw new SerializationException(SR.GetString(resourceName, new object[] { m_xmlReader.Name, name, m_xmlReader.LineNumber, m_xmlReader.LinePosition } ) );
            }
            AdvanceToNextElement();
        }

        #endregion

        #region AddValue/GetValue overloads

        /// <summary>
        /// Each typed pair passes its static type so AddValue and GetValue pick that type's
        /// TypeConverter.
        /// </summary>
        public void AddValue(string name, string value, bool asAttribute)
        {
            AddValue(name, value, asAttribute, typeof(string));
        }

        public string GetString(string name)
        {
            return (string)GetValue(name, typeof(string));
        }

        public void AddValue(string name, byte value, bool asAttribute)
        {
            AddValue(name, value, asAttribute, typeof(byte));
        }

        public byte GetByte(string name)
        {
            return (byte)GetValue(name, typeof(byte));
        }

        public void AddValue(string name, short value, bool asAttribute)
        {
            AddValue(name, value, asAttribute, typeof(short));
        }

        public short GetInt16(string name)
        {
            return (short)GetValue(name, typeof(short));
        }

        public void AddValue(string name, int value, bool asAttribute)
        {
            AddValue(name, value, asAttribute, typeof(int));
        }

        public int GetInt32(string name)
        {
            return (int)GetValue(name, typeof(int));
        }

        public void AddValue(string name, long value, bool asAttribute)
        {
            AddValue(name, value, asAttribute, typeof(Int64));
        }

        public long GetInt64(string name)
        {
            return (Int64)GetValue(name, typeof(Int64));
        }

        public void AddValue(string name, double value, bool asAttribute)
        {
            AddValue(name, value, asAttribute, typeof(double));
        }

        public double GetDouble(string name)
        {
            return (double)GetValue(name, typeof(double));
        }

        /// <summary>
        /// Booleans are written as lowercase text through the string overload; GetBoolean reads
        /// them back with the Boolean converter, which accepts any casing.
        /// </summary>
        public void AddValue(string name, bool value, bool asAttribute)
        {
            AddValue(name, value.ToString().ToLower(), asAttribute);
        }

        public bool GetBoolean(string name)
        {
            return (bool)GetValue(name, typeof(bool));
        }

        /// <summary>
        /// The type comes from the runtime value, with typeof(object) for null, which makes the
        /// quoting of strings and chars below apply only to null or values typed as object.
        /// </summary>
        public void AddValue(string name, object value, bool asAttribute)
        {
            AddValue(name, value, asAttribute, value == null ? typeof(object) : value.GetType());
        }

        public void AddValue(string name, object value, bool asAttribute, Type type)
        {
            if (m_xmlWriter == null) 
            {
                OpenWriter();
            }

            object stringValue = value;
            // Attribute values are written on the currently open element using the runtime type's
            // converter, the type argument is ignored, a null becomes an empty attribute, and no
            // pending data version is emitted here.
            if (asAttribute) 
            {
                if (value == null) 
                {
                    m_xmlWriter.WriteAttributeString(CurrentNameSpacePrefix, name, null, String.Empty);
                    return;
                }
                TypeConverter converter = TypeDescriptor.GetConverter(stringValue.GetType());
                m_xmlWriter.WriteAttributeString(CurrentNameSpacePrefix,  name, null, converter.ConvertToInvariantString(stringValue));
                return;
            }

            if (m_xmlWriter == null) 
            {
                OpenWriter();
            }
            // The pending version must be written now, while the current element still accepts
            // attributes, before any child element is added.
            if (m_currentCompoundVersion.Length > 0) 
            {
                m_xmlWriter.WriteAttributeString(s_dataVersionName, m_currentCompoundVersion.ToString());
                m_currentCompoundVersion = String.Empty;
            }

            // Untyped strings and chars are quoted so the generic read path in ParsePrimitive can
            // tell them from numbers and booleans: the string "12" is written as "12" in quotes
            // and reads back as a string, not the byte 12.
            if (type == typeof(object) 
                && 
                stringValue is string) 
            {
                stringValue = String.Format("\"{0}\"", stringValue);
            }

            if (type == typeof(object) 
                && 
                stringValue is char) 
            {
                stringValue = String.Format("\'{0}\'", stringValue);
            }

            // The converter is taken from the possibly quoted value, so for a quoted string it is
            // the string converter.
            TypeConverter stringConverter = null;
            if (stringValue != null) 
            {
                stringConverter = TypeDescriptor.GetConverter(stringValue.GetType());
            }
            // Cases are tried in order: null gives an empty element, an ISequenceSerializable
            // writes itself with SerializedName set to name, a type convertible both to and from
            // string gives invariant text, a [Serializable] type gives SOAP text, and anything
            // else throws.
            if (value == null) 
            {
                WriteElementString(CurrentNameSpacePrefix, name, String.Empty);
            }
            else if (value is ISequenceSerializable) 
            {
                ((ISequenceSerializable)value).SerializedName = name;
                ((ISequenceSerializable)value).GetObjectData(this, new StreamingContext(StreamingContextStates.All));
            }
            else if (ConversionSupported(stringConverter,typeof(string))) 
            {
                WriteElementString(CurrentNameSpacePrefix, name, stringConverter.ConvertToInvariantString(stringValue));
            }
            else if (stringValue.GetType().IsSerializable) 
            {
                WriteElementString(CurrentNameSpacePrefix, name, BuildSoapXml(stringValue));
            }
            else 
            {
                string resourceName = "ValueUnserializable";
                throw new SerializationException(SR.GetString(resourceName, new object[] {name} ) );
            }
        }

        /// <summary>
        /// An empty name writes the text straight into the open element, which lets a value become
        /// an element's own content.
        /// </summary>
        private void WriteElementString(string prefix, string name, string stringValue)
        {
            if (m_xmlWriter == null) 
            {
                OpenWriter();
            }
            if (name.Length > 0) 
            {
                if (prefix.Length > 0) 
                {
                    // A prefixed element is written with a null namespace, leaving the writer to
                    // take the namespace already declared for that prefix.
                    m_xmlWriter.WriteStartElement(prefix, name, null);
                    m_xmlWriter.WriteString(stringValue);
                    m_xmlWriter.WriteEndElement();
                }
                else 
                {
                   m_xmlWriter.WriteElementString(name, stringValue);
                }
            }
            else 
            {
                m_xmlWriter.WriteString(stringValue);
            }
        }

        // This method is not wildly efficient.  The as-serialized size of the object can be SIGNIFICANTLY larger
        // than the in-memory size.  For the vast majority of the objects we serialize, there will be a better way.
        // Only use this for things like Fonts or other infrequently serialized small objects.
        private string BuildSoapXml(object value)
        {
            // The SOAP output is a full XML document; it is returned as a string and written as
            // element text, so the writer escapes it.
            object stringValue = value;

            SoapFormatter formatter = new SoapFormatter();
            MemoryStream stream = new MemoryStream();
            
            formatter.Serialize(stream, stringValue);

            // The buffer is filled from the rewound stream and decoded as UTF-8; GetSoapValue
            // encodes the text the same way before deserializing.
            int streamSize = (int)stream.Length;
            byte[] buffer = new byte[streamSize];
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(buffer, 0, streamSize);
            stream.Close();

            return Encoding.UTF8.GetString(buffer);
        }

        /// <summary>
        /// Reads without any alternate enum names.
        /// </summary>
        public object GetValue(string name, Type type)
        {
            return GetValue(name, type, null);
        }

        /// <summary>
        /// Reads a named value from the current element, either the element itself or one of its
        /// attributes, and leaves the reader ready for the next value.
        /// </summary>
        public object GetValue(string name, Type type, SortedList alternateEnumNames)
        {
            string nameToRead = QualifiedName(name);
            if (m_xmlReader == null) 
            {
                OpenReader();
            }
            bool isAttribute = false;
            string runtimeTypeId = String.Empty;
            // An empty name skips the lookup and reads the current element's content, matching how
            // WriteElementString writes an empty name as bare text.
            if (name.Length > 0) 
            {
                if (m_xmlReader.Name == nameToRead) 
                {
                    // The element's type attribute, when present, is passed on so a derived
                    // ISequenceSerializable type can be created instead of the requested one.
                    if (m_xmlReader.MoveToAttribute("type")) 
                    {
                        runtimeTypeId = m_xmlReader.GetAttribute("type");
                        // The reader goes back to the element so ReadString reads its content and
                        // not the attribute.
                        m_xmlReader.MoveToElement();
                    }
                }
                else if (m_xmlReader.MoveToAttribute(nameToRead)) 
                {
                    // The reader stays on the attribute, so the value is read from it and the
                    // reader is moved back to the element at the end.
                    isAttribute = true;
                }
                else 
                {
                    string resourceName = "XmlNodeNotFound";
                    throw new SerializationException( SR.GetString(resourceName, new object[] { name, m_xmlReader.LineNumber, m_xmlReader.LinePosition}) );
                }
            }
            object returnValue = null;
            string stringValue = String.Empty;
            // Captured before any read, because ReadString moves the reader and IsEmptyElement no
            // longer describes this element afterwards.
            bool isEmptyElement = m_xmlReader.IsEmptyElement;
            // An empty element read by empty name yields an empty string for string requests and
            // null otherwise, and the reader is not advanced.
            if (isEmptyElement && name.Length == 0) 
            {
                if (type == typeof(string)) 
                {
                    return String.Empty;
                }
                else 
                {
                    return null;
                }
            }

            // A concrete type goes through its TypeConverter; null or object uses the untyped text
            // parsing in ParsePrimitive.
            if (type != null && type != typeof(object)) 
            {
                TypeConverter converter = TypeDescriptor.GetConverter(type);

                // Converter is supported
                if (converter != null) 
                {
                    // ...and it supports converting from a string
                    if (converter.CanConvertFrom(typeof(string))) 
                    {
                        if (isAttribute) 
                        {
                            stringValue = m_xmlReader.GetAttribute(nameToRead);
                        }
                        else 
                        {
                            stringValue = m_xmlReader.ReadString();
                        }
                        // Strings are returned as read, even when empty; other types are converted
                        // only from non-empty text, so empty text leaves null.
                        if (type == typeof(string)) 
                        {
                            returnValue = stringValue;
                        }
                        else if (stringValue != null && stringValue.Length > 0) 
                        {
                            try 
                            {
                                // Alternate names are looked up by the exact stored text before
                                // the converter is tried, letting spellings the converter does not
                                // know still map to a value.
                                if (alternateEnumNames != null && alternateEnumNames.Contains(stringValue)) 
                                {
                                    returnValue = alternateEnumNames[stringValue]; 
                                }
                                else 
                                {
                                    returnValue = converter.ConvertFromInvariantString(stringValue); 
                                }
                            } 
                            catch (Exception ex) 
                            {
                                string resourceName = "XmlElementReadError";
                                // Conversion failures are rethrown as XmlException carrying the
                                // value name and reader position, with the original exception
                                // inside.
                                throw new  System.Xml.XmlException(SR.GetString(resourceName, new object[] { name, m_xmlReader.LineNumber, m_xmlReader.LinePosition }), ex);
                            }
                        }
                    }
                    // ...it can't be constructed from a string.  Rather than use soap, see if this is an
                    // ISequenceSerializable object first
                    else
                    {
                        // A null result here means the type does not implement
                        // ISequenceSerializable, so the element text is treated as SOAP.
                        returnValue = GetISequenceSerializableValue(name, type, runtimeTypeId);
                        
                        // hasn't been serialized -- resort to soap, and either convert from the final
                        // type or see if we can downcast
                        if (returnValue == null) 
                        {
                            object soapValue = GetSoapValue(name, m_xmlReader.ReadString());
                            if (soapValue != null) 
                            {
                                // A SOAP value of exactly the requested type is used directly; any
                                // other type must be convertible by the requested type's
                                // converter.
                                if (type == (soapValue.GetType())) 
                                {
                                    returnValue = soapValue;
                                }
                                else 
                                {
                                    try 
                                    {
                                        returnValue = converter.ConvertFrom(soapValue);
                                    } 
                                    catch (Exception e2) 
                                    {
                                        string resourceName = "XmlSoapConvertError";
                                        throw new SerializationException(SR.GetString(resourceName, new object[] { name, type.FullName} ), e2 );
                                    }
                                }
                            }
                        }
                    }
                }
                
                // converted object is required, but not available...throw an error 
                if (returnValue == null && !isEmptyElement) 
                {
                    // Only a non-empty element may fail to give a value; an empty element is
                    // allowed to return null.
                    string resourceName = "XmlTypeConvertError";
                    throw new InvalidCastException(SR.GetString(resourceName, new object[] { name, type.Name, m_xmlReader.LineNumber, m_xmlReader.LinePosition}));
                }
            }
            else 
            {
                // generic read, strings get interpreted as primitives...numeric and quoted values 
                // treated accordingly
                string elementValue = m_xmlReader.ReadString();
                // Empty text yields null; otherwise text becomes a char, string, integer, real,
                // bool or the raw text, by the order in ParsePrimitive.
                if (elementValue.Length > 0) 
                {
                    returnValue = ParsePrimitive(elementValue);
                }
            }

            // If any conversions (or even lack thereof - empty elements) left us not on an endelement
            // state, move us forward so we're ready to process the next item
            if (m_xmlReader.NodeType == XmlNodeType.Attribute) 
            {
                m_xmlReader.MoveToElement();
            }
            else if (m_xmlReader.NodeType == XmlNodeType.EndElement && m_xmlReader.Name == nameToRead) 
            {
                // ReadString stops on the element's end tag, so the reader steps past it to the
                // next value.
                AdvanceToNextElement();
            }
            else if (isEmptyElement && m_xmlReader.Name == nameToRead && !(returnValue is Definition)) 
            {
                // An empty element is stepped past unless the result is a Definition, in which
                // case the reader is left in place.
                AdvanceToNextElement();
            }
            return returnValue;
        }

        /// <summary>
        /// Returns null when the requested type does not implement ISequenceSerializable; otherwise
        /// creates an instance and lets it read its own data from this serializer.
        /// </summary>
        private object GetISequenceSerializableValue(string name, Type requestedType, string runtimeTypeId)
        {
            if (requestedType == null) return null;
            if (requestedType.GetInterface(typeof(ISequenceSerializable).FullName) == null) return null;
            object value = null;
            
            // As long as we're not dealing with abstract sequence content kinds, check for runtime type convertability
            if (runtimeTypeId != null && runtimeTypeId.Length > 0) 
            {
                SequenceContentKind kind = SequenceHost.FindSequenceContentKindByRuntimeId(runtimeTypeId);
                if (kind != null) 
                {
                    Type definitionType = SequenceDefinition.GetType(kind.DefinitionTypeId);
                    if (definitionType != null && definitionType.IsSubclassOf(requestedType)) 
                    {
                        requestedType = definitionType;
                    }
                }
            }
            
            // Activator.CreateInstance needs a public parameterless constructor and throws for
            // abstract types or types without one.
            value = Activator.CreateInstance(requestedType);
            if (value != null ) 
            {
                if (value is ISequenceSerializable) 
                {
                    try 
                    {
                        ((ISequenceSerializable)value).SerializedName = name;
                        ((ISequenceSerializable)value).SetObjectData(this, new StreamingContext(StreamingContextStates.All));
                    }
                    catch (Exception e) 
                    {
                        // Errors from the object's own SetObjectData are wrapped with the value
                        // name and reader position.
                        string resourceName = "XmlElementReadError";
                        throw new System.Xml.XmlException(SR.GetString(resourceName, new object[] { name, m_xmlReader.LineNumber, m_xmlReader.LinePosition }), e);
                    }
                }
                else 
                {
                    value = null;
                }
            }
            return value;
        }

        /// <summary>
        /// Decodes the element text as UTF-8 and deserializes it with SoapFormatter, reporting
        /// failures with the value name and reader position.
        /// </summary>
        private object GetSoapValue(string name, string stringValue) 
        {
            object returnValue = null;
            SoapFormatter formatter = new SoapFormatter();
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(stringValue));
            try 
            {
                returnValue = formatter.Deserialize(stream);
            } 
            catch (Exception ex) 
            {
                string resourceName = "XmlSoapReadError";
                throw new System.Xml.XmlException(SR.GetString(resourceName, new object[] { name, m_xmlReader.LineNumber, m_xmlReader.LinePosition }), ex);
            } 
            finally 
            {
                stream.Close();
            }
            return returnValue;
        }
        #endregion

        /// <summary>
        /// Reads one node, then MoveToContent skips whitespace, comments and processing
        /// instructions to the next content node.
        /// </summary>
        private void AdvanceToNextElement()
        {
            m_xmlReader.Read();
            m_xmlReader.MoveToContent();
            // The compound version belongs to the element just left, so it is cleared for the next
            // element.
            ResetCompoundVersion();
        }

        #region FullTypeName & AssemblyInfo Support
        private string m_fullTypeName = String.Empty;
        private string m_assemblyName = String.Empty;

        /// <summary>
        /// Stored for callers only; nothing else here reads or writes it.
        /// </summary>
        public string FullTypeName 
        {
            get 
            {
                return m_fullTypeName;
            }
            set 
            {
                m_fullTypeName = value;
            }
        }

        public string AssemblyName 
        {
            get 
            {
                return m_assemblyName; 
            }
            set 
            {
                m_assemblyName = value; 
            }
        }

        /// <summary>
        /// Fills both type fields from the given Type, using its full name and its assembly's full
        /// display name.
        /// </summary>
        public void SetType(Type type) 
        {
            m_fullTypeName = type.FullName;
            m_assemblyName = type.Assembly.FullName;
        }
        #endregion

        #region NameSpace Support
        
        /// <summary>
        /// Writes an xmlns:prefix declaration on the currently open element, so it must follow
        /// StartAddValue and come before any child content.
        /// </summary>
        public void AddNameSpace(string prefix, string nameSpace) 
        {
            if (m_xmlWriter == null) 
            {
                OpenWriter();
            }
            m_xmlWriter.WriteAttributeString(s_xmlnsName, prefix, null, nameSpace);
        }

        /// <summary>
        /// Index of the top of m_nameSpaceStack, -1 when no prefix is active.
        /// </summary>
        private int m_currentNameSpaceIndex = -1;
        private ArrayList m_nameSpaceStack = new ArrayList();
        public void SetNameSpace(string prefix) 
        {
            m_nameSpaceStack.Add(prefix);
            m_currentNameSpaceIndex++;
        }

        /// <summary>
        /// The prefix must match the one pushed last; a mismatch throws and leaves the stack as it
        /// was.
        /// </summary>
        public void ClearNameSpace(string prefix) 
        {
            string stackPrefix = (string)m_nameSpaceStack[m_currentNameSpaceIndex];
            if (stackPrefix != prefix) 
            {
                string resourceName = "XmlClearNameSpacePrefixMismatch";
                throw new SerializationException(SR.GetString(resourceName, new object[] { prefix, stackPrefix}));
            }
            m_nameSpaceStack.RemoveAt(m_currentNameSpaceIndex--);
        }

        /// <summary>
        /// Empty when no prefix is pushed, which makes QualifiedName return names unchanged.
        /// </summary>
        public string CurrentNameSpacePrefix 
        {
            get 
            {
                if (m_currentNameSpaceIndex == -1) return String.Empty;
                return (string)m_nameSpaceStack[m_currentNameSpaceIndex];
            }
        }

        /// <summary>
        /// With prefix "seq" active, "Step" becomes "seq:Step"; with no prefix it stays "Step".
        /// </summary>
        public string QualifiedName(string name) 
        {
            if (CurrentNameSpacePrefix.Length > 0) 
            {
                return CurrentNameSpacePrefix + ":" + name;
            }
            return name;
        }

        #endregion

        /// <summary>
        /// Returns true when the value's converter converts to and from string or its type is
        /// [Serializable], the same tests AddValue uses for its text and SOAP cases; null gives
        /// false.
        /// </summary>
        public static bool IsSerializable(object value)
        {
            if (value == null) return false;
            Type type = value.GetType();
            TypeConverter converter = TypeDescriptor.GetConverter(value);
            return (ConversionSupported(converter, typeof(string)) || type.IsSerializable );
        }

        private static bool ConversionSupported(TypeConverter converter, Type conversionType) 
        {
            if (converter == null || conversionType == null) return false;
            // Both directions are required, since a value written as text must also be read back
            // from it.
            return (converter.CanConvertFrom(conversionType) && converter.CanConvertTo(conversionType));
        }

        #region Data Version Support
        /// <summary>
        /// Pending colon-separated versions for the current element, such as "3:1";
        /// m_currentCompoundVersionIndex is how far into it reading has got.
        /// </summary>
        private string m_currentCompoundVersion = String.Empty;
        private int m_currentCompoundVersionIndex = 0;

        private void ResetCompoundVersion() 
        {
            m_currentCompoundVersion = String.Empty;
            m_currentCompoundVersionIndex = 0;
        }

        /// <summary>
        /// Takes the next number from the pending list: for "3:1" at index 0 it returns 3 and moves
        /// to 2, then returns 1 and moves to 3, then returns -1 since the list is used up.
        /// </summary>
        private int PopVersionFromCompoundVersion(string typeId) 
        {
            if (m_currentCompoundVersion == null || m_currentCompoundVersion.Length == m_currentCompoundVersionIndex) return -1;
            int returnValue;
            string version;
            try 
            {
                string currentVersionString = m_currentCompoundVersion.Substring(m_currentCompoundVersionIndex);
                int index = currentVersionString.IndexOf(":");
                if (index > 0) 
                {
                    version = currentVersionString.Substring(0, index);
                    m_currentCompoundVersionIndex += index + 1;
                }
                else 
                {
                    version = currentVersionString;
                    m_currentCompoundVersionIndex =  m_currentCompoundVersion.Length;
                }

                TypeConverter converter = TypeDescriptor.GetConverter(typeof(int));
                int intVersion = (int)converter.ConvertFromInvariantString(version);
                // The first version read for a type id is kept for the whole document, and later
                // reads must match it.
                object returnedConverter = m_docVersions[typeId];
                if (returnedConverter == null) 
                {
                    m_docVersions.Add(typeId, intVersion);
                }
                else if ( ((int)returnedConverter) != intVersion) 
                {
                    throw new SerializationException(SR.GetString("XmlTypeVersionMismatch", new object[] { intVersion, m_xmlReader.LineNumber, m_xmlReader.LinePosition, typeId}));
                }
                returnValue = intVersion;
            }
            catch (Exception ) 
            {
                m_currentCompoundVersion = String.Empty;
                returnValue =  -1;
            }
            return returnValue;
        }
        #endregion

        #region GetDataVersion
        /// <summary>
        /// One version per type id for the whole document, shared by SetDataVersion when writing
        /// and GetDataVersion when reading.
        /// </summary>
        SortedList m_docVersions = new SortedList();
        /// <summary>
        /// Tries the pending list first, then a version already recorded for the type, and only if
        /// nothing has been taken from the current element loads its dataVersion attribute; for
        /// &lt;Step dataVersion="3:1"&gt; a call for type A returns 3 and a following call for type
        /// B returns 1.
        /// </summary>
        public int GetDataVersion(string typeId) 
        {
            int returnValue = PopVersionFromCompoundVersion(typeId);					
            if (returnValue < 0) 
            {
                object returnedValue = m_docVersions[typeId];
                if (returnedValue != null) 
                {
                    return (int)returnedValue;
                }
                else if (m_currentCompoundVersionIndex == 0) 
                {
                    if (m_xmlReader == null)
                    {
                        OpenReader();
                    }
                    m_currentCompoundVersion = m_xmlReader.GetAttribute(s_dataVersionName);
                    m_currentCompoundVersionIndex = 0;

                    m_xmlReader.MoveToElement();
                    // An element without the attribute, and no recorded version, gives -1.
                    if (m_currentCompoundVersion == null || m_currentCompoundVersion.Length == 0) 
                    {
                        return -1;
                    }
                    returnValue = PopVersionFromCompoundVersion(typeId);
                }
            }
            return returnValue;
        }
        #endregion
		
        #region SetDataVersion
        /// <summary>
        /// The first call for a type appends its version to the pending list and records it; for
        /// "A",3 then "B",1 the list becomes "3:1".
        /// </summary>
        public void SetDataVersion(string typeId, int version) 
        {
            bool wasSetVersionCalled = (m_docVersions[typeId] != null);
            // A type already recorded is skipped while nothing is pending, so each type's version
            // is normally written once per document, on the first element that sets it.
            if (wasSetVersionCalled && m_currentCompoundVersion.Length == 0) 
            {
                return;
            }
            // While a list is pending, the version is appended even for a type already recorded.
            if (m_currentCompoundVersion.Length > 0) 
            {
                m_currentCompoundVersion = String.Format("{0}:{1}", m_currentCompoundVersion, version);
            }
            else if (!wasSetVersionCalled) 
            {
                m_currentCompoundVersion = version.ToString();
            }
            if (!wasSetVersionCalled) 
            {
                m_docVersions.Add(typeId, version);
            }
        }
        #endregion
		
        #region Contains
        /// <summary>
        /// Returns true when the current element has the qualified name or carries an attribute of
        /// that name; the reader is left on the element and never advanced.
        /// </summary>
        public bool Contains(string name)
        {
            string nameToRead = QualifiedName(name);
            if (m_xmlReader == null) 
            {
                OpenReader();
            }
            if (m_xmlReader.Name == nameToRead) 
            {
                return true;
            }
            else if (m_xmlReader.MoveToAttribute(nameToRead)) 
            {
                m_xmlReader.MoveToElement();
                return true;
            }
            return false;
        }
        #endregion

        #region ParseSimpleExpression

        /// <summary>
        /// Maps a textual expression to a primitive type.
        /// </summary>
        /// <param name="expression">
        /// Textual expression to map.
        /// </param>
        /// <returns>
        /// A parsed object if the expression maps to byte, short, int, long,
        /// float, double, string, or boolean.
        /// </returns>
        public static object ParsePrimitive( string expression )
        {
            // char first - special case 'X'
            Match m = s_charRegex.Match(expression);
            if ( m.Success )
            {
                // this is a char
                return m.Groups["search"].Value[0];
            }

            // string next - special case "X"
            m = s_stringRegex.Match(expression);
            if ( m.Success )
            {
                // this is a string
                return m.Groups["search"].Value;
            }

            // integers next - then --use the smallest data type possible for the value.
            m = s_intRegex.Match(expression);
            if ( m.Success )
            {
                // this is an integer
                string s = m.Groups["search"].Value;
                // Integers take the smallest fitting type: "200" gives byte, "-5" and "300" give
                // short, "70000" gives int; digits beyond the long range make Convert.ToInt64
                // throw.
                long v = Convert.ToInt64(s);
                if (v >= 0 && v <= 255)
                    return (byte)v;
                if (v >= short.MinValue && v <= short.MaxValue)
                    return (short)v;
                if (v >= Int32.MinValue && v <= Int32.MaxValue)
                    return (int)v;
                return v;
            }

            // real numbers third - but before booleans.
            m = s_realRegex.Match(expression);
            if ( m.Success )
            {
                // this is a real number
                double dv = Convert.ToDouble(m.Groups["search"].Value, System.Globalization.CultureInfo.InvariantCulture);
                // Values within float range become float: "1.5" gives float 1.5, while "1e300"
                // stays double.
                if (dv >= System.Single.MinValue && dv <= System.Single.MaxValue)
                    return (float)dv;
                return dv;
            }

            // booleans fourth
            m = s_boolRegex.Match(expression);
            if ( m.Success )
            {
                // this is a bool - note that the actual value could be any
                // casing of the letters 't', 'r', 'u', 'f', 'a', 'l', 's', 'e'
                return Convert.ToBoolean(m.Groups["search"].Value);
            }

            // ok, this is not any type of literal so just pass the string through...
            // perhaps it will parse as a number or other primitive in the
            // context of a larger expression.
            return expression;
        }

        // hold evaluated regular expressions to maximize performance.
        private static Regex s_charRegex = new Regex(@"^\s*'(?<search>.*)'\s*$", RegexOptions.Compiled);
        /// <summary>
        /// Quoted content is taken as-is between the outer quotes, with whitespace allowed around
        /// them, matching the quotes AddValue adds to untyped strings.
        /// </summary>
        private static Regex s_stringRegex = new Regex( @"^\s*""(?<search>.*)""\s*$", RegexOptions.Compiled );
        /// <summary>
        /// Optional sign and digits only, so text with a decimal point or exponent falls through to
        /// the real pattern.
        /// </summary>
        private static Regex s_intRegex = new Regex( @"^\s*(?<search>[+-]?\d+)\s*$", RegexOptions.Compiled );
        /// <summary>
        /// A match requires an exponent or a decimal point, so "1e5" and "-.5" are reals, and plain
        /// digits have already matched the integer pattern.
        /// </summary>
        private static Regex s_realRegex = new Regex( @"^\s*(?<search>[+-]?\d*[\.]?\d*[eE][+-]?\d*|[+-]?\d*[\.]\d*)\s*$", RegexOptions.Compiled );
        /// <summary>
        /// The inline (?i) makes the match ignore case, so "TRUE" and "False" both parse.
        /// </summary>
        private static Regex s_boolRegex = new Regex( @"^\s*(?i)(?<search>true|false)\s*$", RegexOptions.Compiled );
        #endregion
    }

    /// <summary>
    /// Resolves schema references so three known schema files come from resources embedded in this
    /// assembly instead of the file system or network.
    /// </summary>
    public class SequenceXmlUrlResolver : System.Xml.XmlUrlResolver 
    {
        public override Uri ResolveUri(Uri baseUri, string relativeUri) 
        {
            // Relative references are combined with a "urn:" base rather than the document's base
            // URI, and GetEntity matches the resulting path.
            Uri defaultUri = new Uri("urn:");
            return new Uri(defaultUri, relativeUri);
        }

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn) 
        {
            object returnValue;
            // Known schema names return the embedded resource stream, or null if the resource is
            // absent; any other path goes to the default XmlUrlResolver.
            switch(absoluteUri.AbsolutePath) 
            {
                case "TMComponentModel.xsd":
                    returnValue = this.GetType().Assembly.GetManifestResourceStream("Agilent.TMFramework.Sequencing.Design.TMComponentModel.xsd");
                    break;
                case "TMComponentModel_XMLTypes.xsd":
                    returnValue = this.GetType().Assembly.GetManifestResourceStream("Agilent.TMFramework.Sequencing.Design.TMComponentModel_XMLTypes.xsd");
                    break;
                case "Sequence.xsd":
                    returnValue = this.GetType().Assembly.GetManifestResourceStream("Agilent.TMFramework.Sequencing.Design.Sequence.xsd");
                    break;
                default:
                    returnValue = base.GetEntity(absoluteUri, role, ofObjectToReturn);
                    break;
            }
            return returnValue;
        }
    }
}
