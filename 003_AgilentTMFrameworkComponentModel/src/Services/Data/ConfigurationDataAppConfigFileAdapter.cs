using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.ComponentModel;
using System.Globalization;
using Agilent.TMFramework.ComponentModel.Utility;

namespace Agilent.TMFramework.ComponentModel.Services.Data
{
	/// <summary>
	/// This adapter is very different from the rest of the adapters in the framework.  This 
	/// adapter is readonly, and reads the current applications app.config file to find it's 
	/// data.
	/// </summary>
	public class ConfigurationDataAppConfigFileAdapter : ConfigurationDataAdapter
	{
		/// <summary>
		/// This is a public constructor.
		/// </summary>
		public ConfigurationDataAppConfigFileAdapter()
		{
		}
		
		
        /// <summary>
        /// This routine returns the data.  The key is actually the xpath to the value.
        /// </summary>
        /// <param name="key">The key of the item</param>
        /// <param name="type">The type of the object</param>
        /// <returns>The object</returns>
        /// <PermissionSet>
        ///     <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="$AppDir$"/>
        /// 	<IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
        /// </PermissionSet>
        public override object GetData(string key, Type type)
        {
            //ex: configuration/agilentFramework/remoting

            object obj = null;

            // Keys without a slash never hold a section path, so they are rejected before any file
            // access.
            if (key.IndexOf('/') == -1)
                return null;

            string appFileName = string.Empty;
            
            AppSettingsReader reader;

            // An "appSettings/" prefix is stripped so AppSettingsReader sees the bare key, for
            // example "appSettings/Port" becomes "Port".
            if (key.StartsWith("appSettings/"))
            {
                key = key.Remove(0, "appSettings/".Length);
                try
                {
                    reader = new AppSettingsReader();
                    // AppSettingsReader converts the string value to the requested type itself, so
                    // this branch returns without the converter step below.
                    obj = reader.GetValue(key, type);
                }
                catch (InvalidOperationException)
                {
                    //AppConfiguration.GetValue() will throw an InvalidOperationException if there is no key in app.config file.
                    obj = null;
                }
                return obj;
            }
            // With no config file on disk there are no custom sections to search.
            if (!File.Exists(AppConfigFile))
                return null;

            ArrayList sectionNames = CustomSection(AppConfigFile);

            string sectionGName = string.Empty;
            string sectionName;

            //find the section name
            foreach (object sectionObj in sectionNames)
            {
                sectionName = (string)sectionObj;
				
                // This is a plain prefix match in file order, so the first declared section whose
                // name starts the key wins even when a longer section fits better.
                if (key.StartsWith(sectionName))
                {
                    sectionGName = sectionName;
                    break;
                }
            }

            if (sectionGName.Length == 0)
            {				
                return null;
            }

            // ConfigurationSettings.GetConfig runs the section's handler, and the result can be a
            // NameValueCollection, an IDictionary or some other object.
            object configObj = ConfigurationSettings.GetConfig(sectionGName);

            if (configObj == null)
			{			
			    return null;
			}

			
            //remove the section name from the key name
            string valueKey = key.Remove(0, sectionGName.Length + 1);
					
            if (configObj is NameValueCollection)
            {			
                NameValueCollection ncolValue;
                ncolValue = (NameValueCollection)configObj;
                obj = ncolValue.Get(valueKey);
			}
            else if(configObj is IDictionary)
            {
                obj = GetDictionaryValue((IDictionary)configObj, valueKey);
            }
            // Converts with the value's converter when it accepts the target type, else with the
            // target type's converter when it accepts the value; otherwise the raw object is
            // returned with its original type.
            if (obj != null && obj.GetType() != type)
            {
                TypeConverter converter = TypeDescriptor.GetConverter(obj);
                if (converter != null && converter.CanConvertTo(type))
                {
                    obj = converter.ConvertTo(obj, type);
                }
                else if (type != null)
                {
                    TypeConverter targetConverter = TypeDescriptor.GetConverter(type);
                    if (targetConverter != null && targetConverter.CanConvertFrom(obj.GetType()))
                    {
                        obj = targetConverter.ConvertFrom(null, CultureInfo.InvariantCulture, obj);
                    }
                }
            }
            return obj;
        }

		/// <summary>
		/// This routine returns a list of all data that is all data that should be found 
		/// under a current configuration section name.
		/// </summary>
        /// <param name="sectionName">A section name of all key values pairs to list.</param>
		/// <returns>Returns a name value collection of all key/value pairs under that section.</returns>
        public override object ListData(string sectionName)
        {
            NameValueCollection dataTable = new NameValueCollection();
            string appGroupName = string.Empty;
            // Reads the same file as AppConfigFile, so both methods see the same configuration.
            string appFileName = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

            if (!File.Exists(appFileName))
                return dataTable;

            ArrayList customSectionNames = CustomSection(appFileName);

            //load the app.config file
            XmlDocument fileDom = new XmlDocument();
            // A null XmlResolver stops the loader from fetching external DTDs or entities named in
            // the file.
            fileDom.XmlResolver = null;
            fileDom.Load(appFileName);

            // Walks the top-level elements under configuration, starting at the first child.
            XmlNode nodeChild = fileDom.DocumentElement.SelectSingleNode("//configuration").FirstChild;

            //load all add tags's key and value in app.config file to result table
            OutputChild(nodeChild, ref dataTable, ref customSectionNames, ref appGroupName);
	
            //add all custom section and sectiongroup to result table
            ListAll(dataTable, customSectionNames);

            //reduce the data of result table with filter
            ListFilter(dataTable, sectionName);
            return dataTable;
        }
			
		/// <summary>
		/// This method would save the data. As this 
		/// adapter is read-only SetData always throws.
		/// </summary>
        public override void SetData(string key, object valueOfKey)
		{
			//This module is read-only, so writing is refused.
			throw new InvalidOperationException("This adapter does not support writing to application configuration file.");
		}

		/// <summary>
		/// This routine does not do anything in this adapter.
		/// </summary>
		public override void Flush()
		{
			//THis module does not do anything.
		}

		/// <summary>
		/// This routine does not do anything in this adapter.
		/// </summary>
		public override void Refresh()
		{
			//This module does not do anyting in the refresh routine.
			//It is important to note that app.config files do not support 
			//hot updating, so this routine should not be called.
		}

		/// <summary>
		/// This value is about this module being readonly..
		/// </summary>
		[Browsable(false)]
        public override bool IsReadOnly
		{
			get{ return true; }
		}

        /// <summary>
        /// This property gets the name of the app.config file name.
        /// </summary>
        [Browsable(false)]
        public string AppConfigFile
        {
            get
            {
                // This is the configuration file path the app domain was set up with, which may
                // not exist on disk.
                return ((AppDomain.CurrentDomain).SetupInformation.ConfigurationFile);
            }
        }

        private object GetDictionaryValue(IDictionary dictionary, string valueKey)
        {
            // The test is > 0, not >= 0, so a key that starts with "/" is looked up as a whole and
            // not split. For example "a/b/c" reads dictionary["a"]["b"]["c"].
            if (valueKey.IndexOf('/') > 0)
            {
                // This is a sub-section
                string subDictionaryKey = valueKey.Substring(0, valueKey.IndexOf('/'));
                valueKey = valueKey.Remove(0, (subDictionaryKey.Length + 1));

                IDictionary subDictionary = dictionary[subDictionaryKey] as IDictionary;
                // Returns null when a middle segment is missing or is not itself a dictionary.
                if (subDictionary == null)
                    return null;

                return GetDictionaryValue(subDictionary, valueKey);
            }
            return dictionary[valueKey];
        }

        private ArrayList CustomSection(string appFileName)
        {
            ArrayList sectionNames = new ArrayList();
            string sectionGName = string.Empty;

            XmlTextReader tr = new XmlTextReader(appFileName);
            // A null resolver keeps the reader from resolving external resources named in the
            // file.
            tr.XmlResolver = null;
       
            //if element a is in the configuration file, display its information
            tr.WhitespaceHandling = WhitespaceHandling.None;
            while (tr.Read())
            {
                // string.IsInterned returns the interned instance or null, and a null value falls
                // to the default case, so the switch matches only element names already interned.
                switch (string.IsInterned(tr.Name))
                {
                    case "section":
                        // Depth 2 is a section directly under configSections, so it gets no group
                        // prefix.
                        if (tr.Depth.Equals(2))
                        {
                            sectionNames.Add(tr.GetAttribute("name"));							
                        }
                        else
                        {
                            sectionNames.Add(sectionGName + tr.GetAttribute("name"));
                        }
                        break;
                        
                    case "sectionGroup":
                        string name = tr.GetAttribute("name");
                        if ((name != null) && (name.Length > 0))
                        {		
                            // Opening a named group adds "name/" to the prefix. For example groups
                            // "a" then "b" give the prefix "a/b/".
                            sectionGName = sectionGName + name + "/";
                        }
                        else if (sectionGName.Length > 0)
                        {		
                            // A sectionGroup with no name, such as an end tag, pops the last
                            // group. For example "a/b/" becomes "a/".
                            string parentName = sectionGName.Substring(0, sectionGName.Length - 1);
                            sectionGName = parentName.Substring(0, parentName.LastIndexOf('/') + 1);
                        }
                        break;
                        
                    default:
                        break;
                }
            }
            tr.Close();
            return sectionNames;
        }

        private void OutputChild(XmlNode nodeChild, ref NameValueCollection dataList, 
            ref ArrayList CustomSectionNames, ref string sectionGName)
        {
            // Excluded nodes are neither expanded nor added, but their attributes and siblings are
            // still processed below.
            if (!ExcludeNameCheck(ref nodeChild, ref CustomSectionNames))
            {	
                if (nodeChild.HasChildNodes == true)
                {
                    // The prefix is extended before going into the children and trimmed by the
                    // innermost call when the last sibling is reached.
                    sectionGName = sectionGName + nodeChild.Name + "/";
                    OutputChild(nodeChild.FirstChild, ref dataList, ref CustomSectionNames, ref sectionGName);
                }
                else
                {
                    dataList.Add(sectionGName + nodeChild.Name, nodeChild.Value);
                }
            }
            AddAttribute(ref nodeChild, ref dataList, ref sectionGName);
			
            if (nodeChild.NextSibling != null)
            {	//if current node's next sibling is not null,output it.
                XmlNode nodeSibling = nodeChild.NextSibling;
                OutputChild(nodeSibling, ref dataList, ref CustomSectionNames, ref sectionGName);
            }
            else
            {
                // At the top level there is no prefix left to trim.
                if (sectionGName.Equals(string.Empty))
                    return;

                if (sectionGName[sectionGName.Length -1].Equals('/'))
                {
                    // The last path segment is trimmed. For example "a/b/" becomes "a/", and "a/"
                    // becomes empty because no earlier slash is found.
                    sectionGName = sectionGName.Remove(sectionGName.Length - 1, 1);
                }
                int pos = sectionGName.LastIndexOf('/');
                if (pos >= 1)
                {
                    sectionGName = sectionGName.Remove(pos + 1, sectionGName.Length - pos - 1);
                }
                else
                    sectionGName = string.Empty;
            }
        }

        private void AddAttribute(ref XmlTextReader tr, ref NameValueCollection dataList, ref string sectionGName)
        {
            string elementName = sectionGName + tr.GetAttribute("name");
            if (tr.HasAttributes)
            {
                tr.MoveToFirstAttribute();
                while (tr.MoveToNextAttribute() && !tr.Name.Equals("name"))
                {
                    dataList.Add(elementName + "/@" + tr.Name, tr.Value);
                }
            }
        }

        private void AddAttribute(ref XmlNode node, ref NameValueCollection dataList, ref string sectionGName)
        {
            if (node.Attributes == null)
                return;

            // Attributes of top-level elements, those with an empty prefix, are not listed.
            if (sectionGName.Equals(string.Empty))
                return;

            XmlAttributeCollection atts = node.Attributes;
            string elementName = sectionGName + node.Name;
            for (int k = 0; k < atts.Count; k++)
            {
                // An attribute key has the form "prefix + element/@attribute", for example
                // "system.diagnostics/trace/@autoflush".
                dataList.Add(elementName + "/@" + atts[k].Name, atts[k].Value);
            }

        }

        private bool ExcludeNameCheck(ref XmlNode xname, ref ArrayList CustomSectionNames)
        {
            string customName;

            string elementName = xname.Name;
            //comment section and text section will not be added
            if (xname.NodeType.Equals(XmlNodeType.Text) || xname.NodeType.Equals(XmlNodeType.Comment))
            {
                return true;
            }
            //if a section name is in custom section name collector,
            //then we should exclude the section name from node added
            IEnumerator enumerator = CustomSectionNames.GetEnumerator();
            while (enumerator.MoveNext())
            {
                customName = (string)enumerator.Current;
                // This is a prefix match, so any element whose name starts a declared section name
                // is excluded.
                if (customName.StartsWith(elementName))
                {
                    return true;
                }
            }
            //exclude the sections in the array here.
            string[] sections = { "appSettings","configSections"};  

            foreach (string section in sections)
            {
                if (elementName.Equals(section))
                {
                    return true;
                }
            }

            return false;
        }

        private void ListAll(NameValueCollection result, ArrayList customSectionNames)
        {
            object obj;
            NameValueCollection value = new NameValueCollection();
            // appSettings is added only for the duration of this pass and removed at the end, so
            // the caller's list comes back unchanged.
            customSectionNames.Add("appSettings");
            for (int i = 0; i < customSectionNames.Count; i++)
            {
                obj = ConfigurationSettings.GetConfig((string)customSectionNames[i]);
                if (obj is NameValueCollection)
                {
                    value = (NameValueCollection)obj;

                    for (int j = 0; j < value.Count; j++)
                    {
                        // Keys read from a NameValueCollection section take the form
                        // "section/key".
                        string key = customSectionNames[i] + "/" + value.GetKey(j);
                        result.Add(key, value.Get(j));
                    }
                }
                //A config object can be a Dictionary, See MSDN
                if (obj is IDictionary)
                {
                    // A section that is neither a NameValueCollection nor an IDictionary adds
                    // nothing.
                    ListDictionary(result, (IDictionary)obj, (string)customSectionNames[i]);
                }
            }
            customSectionNames.Remove("appSettings");
        }

        private void ListDictionary(NameValueCollection result, IDictionary dictionary, string dictionaryKey)
        {
            foreach (DictionaryEntry entry in dictionary)
            {
                string fullKeyName = dictionaryKey + "/" + entry.Key;
                if (entry.Value is IDictionary)
                {
                    ListDictionary(result, (IDictionary)entry.Value, fullKeyName);
                }
                else if (entry.Value is string)
                {
                    // Only string leaves are listed; other value types are skipped.
                    result.Add(fullKeyName, (string)entry.Value);
                }
            }
        }

        private void ListFilter(NameValueCollection result, string filter)
        {
            // A null or empty filter keeps every entry.
            if (filter == null || filter == string.Empty)
                return;

            // Keys are gathered first and removed afterwards, because removing entries while
            // enumerating the collection would break the enumerator.
            ArrayList excludedKeyNames = new ArrayList();

            IEnumerator enm = result.GetEnumerator();
            while (enm.MoveNext())
            {
                string key = (string)enm.Current;
                if (!key.StartsWith(filter))
                {
                    excludedKeyNames.Add(key);
                }
            }

            foreach (string s in excludedKeyNames)
            {
                result.Remove(s);
            }
        }
	}
}
