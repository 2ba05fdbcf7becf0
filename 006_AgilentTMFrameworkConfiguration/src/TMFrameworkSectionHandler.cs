using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Xml;
using System.Reflection;

namespace Agilent.TMFramework.Configuration
{
	[Serializable]
	internal class ConfigDictionary : HybridDictionary, IDictionary
	{
		private bool m_readOnly = false;

		/// <summary>
		/// true makes key lookups case-insensitive, so "Name" and "name" are one entry.
		/// </summary>
		public ConfigDictionary()
			: base(true)
		{
		}

		internal void MakeReadOnly()
		{
			foreach (DictionaryEntry de in this)
			{
				ConfigDictionary cd = de.Value as ConfigDictionary;
				if (cd != null)
					cd.MakeReadOnly();
			}
			m_readOnly = true;
		}

		/// <summary>
		/// Nested dictionaries are copied into new ConfigDictionary instances so they are
		/// case-insensitive and can be frozen. A key already present is replaced, not merged, so
		/// among assemblies sharing a key the last one enumerated wins.
		/// </summary>
		internal void MergeInitialSettings(IDictionary mergeDictionary)
		{
			foreach (DictionaryEntry de in mergeDictionary)
			{
				IDictionary mergeSettings = de.Value as IDictionary;
				if (mergeSettings != null)
				{
					ConfigDictionary cd = new ConfigDictionary();
					this[de.Key] = cd;
					cd.MergeInitialSettings(mergeSettings);
				}
				else
				{
					this[de.Key] = de.Value;
				}
			}
		}


		#region IDictionary Members

		bool IDictionary.IsReadOnly
		{
			get { return m_readOnly; }
		}

		/// <summary>
		/// The read-only check covers only writes made through IDictionary; direct writes on
		/// ConfigDictionary, as the parser makes, go to the base indexer.
		/// </summary>
		object IDictionary.this[object key]
		{
			get
			{
				return base[key];
			}
			set
			{
				if (m_readOnly)
					throw new InvalidOperationException();
				base[key] = value;
			}
		}

		#endregion
	}

	/// <summary>
    /// Configuration section handler for the TMFramework settings.
    /// </summary>
    /// <remarks>
    /// The handler first merges the initial configuration settings exposed by the
    /// loaded TMFramework assemblies, then parses the attributes and elements of the
    /// section (including add, remove and clear statements) into nested dictionaries.
    /// The returned dictionary is read-only.
    /// </remarks>
	public class TMFrameworkSectionHandler : IConfigurationSectionHandler
	{
		private void ParseSection(ConfigDictionary settings, XmlNode section)
		{
			if (section == null)
				return;

			//  First parse and save the attributes of the section.

			foreach (XmlNode node in section.Attributes)
			{
				settings[node.Name] = node.Value;
			}

			// Now parse the elements in the section.

			foreach (XmlNode childNode in section.ChildNodes)
			{
				if (childNode.NodeType == XmlNodeType.Element)
				{
					// An element with only text has a child node and goes to the other branch. An
					// empty element that is not add, remove or clear is ignored, attributes
					// included.
					if (!childNode.HasChildNodes)
					{
                        // If they have no child nodes then there's either nothing
                        // there or there are add, remove, or clear statements we need
                        // to process.

						int lineNumber = 1;	
						string key = childNode.Name.Trim();
						if (string.Compare(key, "add", true) == 0)
						{
							XmlNode names = childNode.Attributes.GetNamedItem("name");
							if (names == null)
							{
								lineNumber.ToString();
								lineNumber++;
								continue;
							}
							else
							{
								string name = names.Value;
								System.Diagnostics.Debug.WriteLine(name + " on line: " + lineNumber.ToString());
							}
							// Replaces any earlier entry of the same name; the "name" attribute is
							// stored with the rest.
							ConfigDictionary configDictionary = new ConfigDictionary();
							settings[names.Value] = configDictionary;
							foreach (XmlNode node in childNode.Attributes)
							{
								configDictionary[node.Name] = node.Value;
							}
						}
						else if (string.Compare(key, "remove", true) == 0)
						{
							XmlNode names = childNode.Attributes.GetNamedItem("name");
							if (names == null)
								continue;
							if (!settings.Contains(names.Value))
								continue;
							settings.Remove(names.Value);
						}
						else if (string.Compare(key, "clear", true) == 0)
						{
							// Removes everything gathered so far, including assembly defaults;
							// later elements still apply.
							settings.Clear();
						}
					}
					else
					{
                        // If they have child nodes just parse the child nodes and
                        // their associated element attributes.

						ConfigDictionary settingObject = null;
						// A repeated element reuses its dictionary, so its contents accumulate.
						if (settings.Contains(childNode.Name))
						{
							settingObject = settings[childNode.Name] as ConfigDictionary;
							if (settingObject == null)
							{
								// We know for sure that there are child nodes and that we have a dictionary
								// already in place, so when we get a new element all that's left is handling the old value.
								// specifically, we have to take the old value and convert it into a dictionary entry with
								//	the name "Value".  Then we use the standard code to add it to the dictionary.

								string oldSettingValue = settings[childNode.Name] as string;
								settingObject = new ConfigDictionary();
								if (oldSettingValue != null)
									settingObject.Add("Value", oldSettingValue);
								settings[childNode.Name] = settingObject;
							}
						}
						else
						{
							settingObject = new ConfigDictionary();
						}

						
						ParseSection(settingObject, childNode);

						// Needed when settingObject was newly created above.
						settings[childNode.Name] = settingObject;
					}

				}
			}
		}

		private void MergeTMFrameworkInitialSettings(ConfigDictionary settings)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				string s = a.GetName().Name;
				// Only assemblies already loaded when the section is read take part.
				if (s.StartsWith("Agilent.TMFramework"))
				{
					string configTypeString = s + ".Config";
					Type configType = a.GetType(configTypeString, false, false);
					if (configType != null)
					{
						MergeInitialSettings(settings, configType);
					}
				}
			}
		}

		private void MergeInitialSettings(ConfigDictionary settings, Type settingsProvider)
		{
			if (settingsProvider == null)
				return;

			IDictionary initSettings = null;
			try
			{
				// The cast is inside the try, so a missing property, a thrown exception or a
				// non-dictionary result all just skip the provider.
				initSettings = (IDictionary) settingsProvider.InvokeMember("InitialConfigurationSettings", 
					BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly
					| BindingFlags.FlattenHierarchy | BindingFlags.GetProperty, null, null, new object[0]);
			}
			catch
			{
			}
			if (initSettings == null)
				return;

			settings.MergeInitialSettings(initSettings);
		}

		/// <summary>
		/// Assembly defaults are merged first so that anything in the section can override, remove
		/// or clear them; freezing comes last because parsing writes into the dictionaries.
		/// </summary>
		public object Create(object parent, object configContext, XmlNode section)
		{
			ConfigDictionary settings = new ConfigDictionary();
			MergeTMFrameworkInitialSettings(settings);
			ParseSection(settings, section);
			settings.MakeReadOnly();

			return settings;
		}
	}
}
