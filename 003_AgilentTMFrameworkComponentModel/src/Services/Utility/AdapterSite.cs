/*
 * Links one component to its owning AdapterCollection and answers service requests for it.
 * GetService returns the site itself for dictionary and extender-list requests and passes every
 * other request to the host, which forwards it to the provider the host was built with. The name
 * is given at construction or, if null, generated by the host once SetComponent runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using Agilent.TMFramework.ComponentModel.Services.Utility;

namespace Agilent.TMFramework.ComponentModel.Services.Utility
{
	internal class AdapterSite : ISite, IServiceProvider, IDictionaryService, IExtenderListService
	{
		private IComponent m_component;
		private AdapterCollection m_host;
		private string m_name;
		private Hashtable m_dictionary;

		/// <summary>
		/// A null name is allowed here; SetComponent fills it in, which the host relies on before
		/// using Name as the key in its sites table.
		/// </summary>
		internal AdapterSite(AdapterCollection host, string name)
		{
			m_host = host;
			m_component = null;
			m_name = name;
			m_dictionary = new Hashtable();
		}

		public object GetService(Type service)
		{
			if (service == typeof(IDictionaryService))
			{
				return this;
			}

			if (service == typeof(IExtenderListService))
			{
				return this;
			}

			return ((IServiceProvider)m_host).GetService(service);
		}

		public IComponent Component
		{
			get  
			{ 
				return m_component;
			}
		}
		
		public IContainer Container
		{
			get 
			{ 
				return m_host.Container;
			}
		}

		public string Name
		{
			get 
			{ 
				return m_name;
			}
			set
			{
				// Only this field changes; the host's sites table keeps the key it was stored
				// under.
				if (value == null)
					throw new ArgumentException(SR.GetString("ArgumentUnexpectedlyNull", "Name"));
				if (((object)value).Equals(m_name))
				{
					return;
				}
				else
				{
					m_name = value;
				}
			}
		}
		
		// Design mode is detected through the presence of a designer host.
		public bool DesignMode
		{
			get
			{
				return m_host.IsDesignMode();
			}
		}
	
		// We need the capability to set the component after the site has
		// been constructed to allow a component to be created with a site.
		internal void SetComponent(IComponent component)
		{
			m_component = component;

			if (m_name == null)
			{
				// For a component of type ServiceAdapter the host lowercases the leading capital
				// to get serviceAdapter, then returns serviceAdapter1 or the next unused number.
				m_name = m_host.GetNewComponentName(((object)m_component).GetType());

			}
		}

		internal void SetName(string newName)
		{	
			m_name = newName;
		}
		
		object IDictionaryService.GetValue(object key)
		{
			object value = m_dictionary[key];
			return value;

		}

		void IDictionaryService.SetValue(object key, object value)
		{
			m_dictionary[key] = value;
		
		}
		
		object IDictionaryService.GetKey(object value)
		{
			// A linear scan that returns the first key whose value matches, or null when none
			// does.
			foreach (DictionaryEntry entry in m_dictionary)
			{
				if (object.Equals(entry.Value, value))
					return entry.Key;
			}
			return null;
		}

		IExtenderProvider[] IExtenderListService.GetExtenderProviders()
		{
			return null;
		}
	}
}
