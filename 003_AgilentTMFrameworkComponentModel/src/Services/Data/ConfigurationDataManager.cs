using System;
using System.Collections;
using System.ComponentModel.Design;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.ComponentModel.Services.Utility;
using Agilent.TMFramework.ComponentModel.Exceptions;

namespace Agilent.TMFramework.ComponentModel.Services.Data
{
	/// <summary>
	/// This class is used to find a module's data.  
	/// This class manages the ConfigurationDataAdapters, so that whenever a module wants to load a module's data, 
	/// this class is used to manage that search.
	/// </summary>
	public class ConfigurationDataManager : TmServiceComponent, IConfigurationDataService
	{
		private ConfigurationDataAdapterCollection m_adapters =  null;
		
		/// <summary>
		/// The default constructor.
		/// </summary>
		public ConfigurationDataManager()
		{
			Initialize();
		}

		/// <summary>
		/// This is the constructor that the data service manager gets created
		/// with.  This is the norm.
		/// </summary>
		/// <param name="serviceContainer"></param>
		public ConfigurationDataManager(IServiceContainer serviceContainer) : base(serviceContainer)
		{
			Initialize();
		}
		
		/// <summary>
		/// This routine initializes this service.  It is important to note that this module not only 
		/// provides the IConfigurationDataService, it also will provide the ConfigurationDataManager if 
		/// asked for, so that all components/drivers can then talk directly to the data manager.
		/// </summary>
		private void Initialize()
		{
			// The collection is built even when the container is null, so the manager still works
			// unregistered.
			m_adapters = new ConfigurationDataAdapterCollection(ServiceContainer);
			if(ServiceContainer != null)
			{
				// Registering under both types is what lets BaseServiceManager.GetService find
				// this manager right after CreateService.
				ServiceContainer.AddService(typeof(IConfigurationDataService), this);
				ServiceContainer.AddService(typeof(ConfigurationDataManager), this);
			}
		}
		
		/// <summary>
		/// This routine is used to load data given the module's type as the first 
		/// parameter.  This is a helper routine around the GetData(Type, string) version 
		/// of this routine.  
		/// </summary>
		/// <param name="caller"></param>
		/// <param name="key"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public object GetData(object caller, string key, object defaultValue)
		{
			// With a null default, the lookup asks for type object, so no conversion is attempted.
			object obj = (defaultValue == null) ? GetData(caller, key, typeof(object)) : GetData(caller, key, defaultValue.GetType());

			return (obj == null) ? defaultValue : obj;
		}
		
		/// <summary>
		/// This routine loads data from all of the adapters.  It will return the first data 
		/// found first look through the first adapter to the last adapter, before going on the 
		/// to next fullname.  It will return null if no data is found.
		/// </summary>
		/// <param name="caller"></param>
		/// <param name="key"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public object GetData(object caller, string key, Type type)
		{
			foreach(ConfigurationDataAdapter adapter in m_adapters)
			{
				object result = null;

				result = adapter.GetData(key, type);

				// Adapters are tried in collection order, and the first non-null answer wins.
				if(result != null)
				{
					return result;
				}
			}
			
			return null;
		}

		/// <summary>
		/// This routine loads the data from the specified named adapter.  An exception is 
		/// thrown if you are filtering on an adapter name that has not been set.
		/// </summary>
		/// <param name="caller"></param>
		/// <param name="key"></param>
		/// <param name="type"></param>
		/// <param name="adapterName"></param>
		/// <returns></returns>
		public object GetData(object caller, string key, Type type, string adapterName)
		{			
			if(m_adapters[adapterName] == null)
			{
			    throw new ConfigurationDataAdapterNotSetException(SR.GetString("ConfigAdapterNotSet", adapterName));
			}
			
			object obj = m_adapters[adapterName].GetData(key, type);
			return obj;
		}
		
		/// <summary>
		/// This routine saves the data using the default save adapter.  
		/// </summary>
		/// <param name="caller"></param>
		/// <param name="key"></param>
		/// <param name="valueOfKey"></param>
		public void SetData(object caller, string key, object valueOfKey)
		{
			// DefaultSaveAdapter falls back to the first adapter, which in the base manager is the
			// read-only app config adapter whose SetData throws.
			SetDataByAdapter(key, valueOfKey, m_adapters.DefaultSaveAdapter);
		}

		/// <summary>
		/// This routine saves the data the specified named adapter.  An exception is 
		/// thrown if you are trying to save to a named adapter that does not exist.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="valueOfKey"></param>
		/// <param name="adapterName"></param>
		public void SetDataByAdapter(string key, object valueOfKey, string adapterName)
		{
			if(m_adapters[adapterName] == null)
			{ 
			    throw new ConfigurationDataAdapterNotSetException(SR.GetString("ConfigAdapterNotSet", adapterName));
			}
			
			m_adapters[adapterName].SetData(key, valueOfKey);
		}

        /// <summary>
        /// This routine loads all data from all adapters.  The name of the fullname is actually 
        /// either the second part of the section name (if includeSourceInfo is false) or the whole 
        /// section name that have been prefixed with 'adapterName'.  The key is 
        /// 'adadpterName.key'
        /// </summary>
        /// <param name="sectionName">The section name to list.  The filtering for the section name is done at the source.</param>
        /// <param name="includeSourceInfo"></param>
        public IDictionary ListData(string sectionName, bool includeSourceInfo)
		{
			ListMerger table = new ListMerger();

			foreach(ConfigurationDataAdapter adapter in m_adapters)
			{
                string adapterName = includeSourceInfo ? adapter.AdapterName : string.Empty;
                // Each adapter filters by section at the source; with source info on, keys get an
                // adapter-name prefix.
                string section = sectionName;

				table.Merge(adapter.ListData(section), adapterName);
			}
			// GetList applies the section filter as a prefix match on keys. With source info on,
			// the keys begin with adapter names, so the already filtered list is returned whole.
			return includeSourceInfo ? table.GetList() : table.GetList(sectionName);
		}
		
		/// <summary>
		/// This routine flushed all of the adapters.
		/// </summary>
		public void Flush()
		{
			foreach(ConfigurationDataAdapter adapter in m_adapters)
			{
				adapter.Flush();
			}
		}

		/// <summary>
		/// This routine refreshs all of the adapters.
		/// </summary>
		public void Refresh()
		{
			foreach(ConfigurationDataAdapter adapter in m_adapters)
			{
				adapter.Refresh();
			}
		}

		/// <summary>
		/// This routine refreshes the named adapter.
		/// </summary>
		/// <param name="adapterName"></param>
		public void Refresh(string adapterName)
		{
			// An unknown name gives a null adapter, and calling Refresh on it throws a
			// NullReferenceException.
			m_adapters[adapterName].Refresh();
		}
		
		/// <summary>
		/// This is the accessor to the scripting model for dynamically adding adapters.
		/// </summary>
		public ConfigurationDataAdapterCollection Adapters
		{
			get{ return m_adapters; }
		}
        
		/// <summary>
		/// This is a collection class of all of the adapters that this manager is managing.
		/// </summary>
		public class ConfigurationDataAdapterCollection : AdapterCollection
		{
			private string m_DefaultSaveAdapter = string.Empty;

			/// <summary>
			/// This is a protected constructor, that makes sure the services 
			/// container is properly initialized, as well as the underlying hash table.
			/// </summary>
			public ConfigurationDataAdapterCollection(IServiceProvider serviceProvider) : base(serviceProvider)
			{
			}

			/// <summary>
			/// See <see cref="AdapterCollection.Add(ServiceAdapter,string)"/>
			/// </summary>
			/// <param name="adapter"></param>
			public void Add(ConfigurationDataAdapter adapter)
			{
				base.Add(adapter, adapter.AdapterName);
			}
			
			/// <summary>
			/// See <see cref="AdapterCollection.Add(ServiceAdapter,string)"/> 
			/// </summary>
			/// <param name="adapter"></param>
			/// <param name="name"></param>
			public void Add(ConfigurationDataAdapter adapter, string name)
			{
				base.Add(adapter, name);
			}

			/// <summary>
			/// This accessor is the default implementation of the save adapter.  It will automatically 
			/// pick the first adapter as the the default saver if you do not specify.
			/// </summary>
			public string DefaultSaveAdapter
			{
				get
				{
					if(m_DefaultSaveAdapter == string.Empty && Count > 0)
					{
						// The default save adapter is taken from the first adapter's Site.Name, so
						// an unsited first adapter throws here; the chosen name is then cached.
						m_DefaultSaveAdapter = this[0].Site.Name;
					}
					return m_DefaultSaveAdapter;
				}
				set
				{
					// Only names already in the collection are accepted.
					if(this[value] != null)
					{
						m_DefaultSaveAdapter = value;
						return;
					}
					throw new Exception("Incorrect Adapter name:Adapter is not added");
					
				}
			}

			/// <summary>
			/// Gets the adapter by the 0 based index.
			/// </summary>
			public new ConfigurationDataAdapter this[int i]
			{
				get
				{
					return (ConfigurationDataAdapter)base[i];
				}
			}
			
			/// <summary>
			/// Gets a adapter be either its name or object.  If the requested adapter does not exist in 
			/// this collection, then null is returned, and no exception is thrown.
			/// </summary>
			public new ConfigurationDataAdapter this[string adapterName]
			{
				get
				{
					return (ConfigurationDataAdapter)base[adapterName];
				}
			}
		}
		
		#region Internal Helper Classes
		
		/// <summary>
		/// This class is used to merge lists that are coming from an assortment of sources 
		/// into one unifying table specifically for the ConfigurationDataManager.ListData 
		/// routine.
		/// </summary>
		private class ListMerger
		{
			private Hashtable m_mergedList;

			public ListMerger()
			{
				m_mergedList = new Hashtable();
			}

			public void Merge(object data, string adapterName)
			{
				if(data is System.Collections.Specialized.NameValueCollection)
				{
					Add((System.Collections.Specialized.NameValueCollection)data, adapterName);
				}
				if(data is IDictionary)
				{
					Add((IDictionary)data, adapterName);
				}
			}

			private void Add(System.Collections.Specialized.NameValueCollection data, string adapterName)
			{
				foreach(string key in data.Keys)
				{
					string adapterKey = key;
					if(adapterName != "")
					{
						adapterKey = adapterName + '/' + adapterKey;
					}

					// The first adapter to supply a key wins; later duplicates are ignored, which
					// matches the adapter order GetData uses.
					if(m_mergedList.ContainsKey(adapterKey) == false)
					{
						m_mergedList[adapterKey] = data[key];
					}
				}
			}

			private void Add(IDictionary data, string adapterName)
			{
				foreach(DictionaryEntry pair in data)
				{
					// This cast throws if a dictionary source has keys that are not strings.
					string adapterKey = (string) pair.Key;
					if(adapterName != "")
					{
						adapterKey = adapterName + '/' + adapterKey;
					}

					if(m_mergedList.ContainsKey(adapterKey) == false)
					{
						m_mergedList[adapterKey] = pair.Value;
					}
				}
			}

			public System.Collections.IDictionary GetList()
			{
				return m_mergedList;
			}

			public System.Collections.IDictionary GetList(string sectionName)
			{
				Hashtable list = new Hashtable();

				foreach(System.Collections.DictionaryEntry entry in m_mergedList)
				{
					string key = (string) entry.Key;
					// This is a plain prefix match, so an empty section name keeps every entry.
					if (key.StartsWith(sectionName))
						list.Add(key, entry.Value);
				}
				return list;
			}
		}
		#endregion
		
		#region Internal Helper Adapter
		/// <summary>
		/// This is an in memory adapter.  This is really only used 
		/// in testing , and is never used within the code as a default.
		/// </summary>
		private class InMemoryAdapter : ConfigurationDataAdapter
		{
			private Hashtable m_data;

			/// <summary>
			/// This is a default constructor. 
			/// </summary>
			public InMemoryAdapter()
			{
				m_data = new Hashtable();
			}

			/// <summary>
			/// This routine gets the object out of the hashtable that has the specified 
			/// key.
			/// </summary>
			/// <param name="key">The key to find</param>
			/// <param name="type"></param>
			/// <returns>The object</returns>
			public override object GetData(string key, Type type)
			{
				// The type argument is ignored, so the stored object comes back unconverted.
				return m_data[key];
			}

			/// <summary>
			/// This routien returns the whole table.
			/// </summary>
			/// <param name="sectionName">A section name.</param>
			/// <returns></returns>
			public override object ListData(string sectionName)
			{
			    // With no filter the live table is returned, not a copy.
			    if (sectionName == null || sectionName == "")
			        return m_data;

				Hashtable list = new Hashtable();

				foreach(DictionaryEntry entry in m_data)
				{
					string key = (string) entry.Key;
					if (key.StartsWith(sectionName))
						list.Add(key, entry.Value);
				}

				return list;
			}

			/// <summary>
			/// This routine saves into the hashtable the object with a key.
			/// </summary>
			/// <param name="key"></param>
			/// <param name="valueOfKey"></param>
			public override void SetData(string key, object valueOfKey)
			{
				if(key == null)
					return;

				// Removing an existing key first turns Add into an overwrite instead of a
				// duplicate-key exception.
				if(m_data.ContainsKey(key) == true)
				{
					m_data.Remove(key);
				}

				m_data.Add(key, valueOfKey);
			}

			/// <summary>
			/// Does not do anything
			/// </summary>
			public override void Flush()
			{
				// Does not do anything
			}

			/// <summary>
			/// Does not do anything
			/// </summary>
			public override void Refresh()
			{
				// Does not do anything
			}

			/// <summary>
			/// Returns false.
			/// </summary>
			public override bool IsReadOnly
			{
				get { return false; }
			}
		}
		
		#endregion

	}

}
