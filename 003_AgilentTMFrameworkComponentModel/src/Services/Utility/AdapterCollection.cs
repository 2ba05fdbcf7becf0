using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Services.Utility;

namespace Agilent.TMFramework.ComponentModel.Services.Utility
{
	/// <summary>
	/// Container class that is derived from and defines a collection of Service Adapter instances.
	/// </summary>
	[DesignTimeVisible(false)]
	public class AdapterCollection : MarshalByRefObject, IContainer, IEnumerable, IServiceProvider
	{
		/// <summary>
		/// Constructor for an <see cref="AdapterCollection"/> instance.
		/// </summary>
		/// <param name="serviceProvider">The object providing the services referenced by this collection.</param>
		protected AdapterCollection(IServiceProvider serviceProvider)
		{
			// The sites table is keyed by adapter name; the component collection is created lazily
			// from it.
			sites = new Hashtable();
			m_provider = serviceProvider;
		}

		/// <summary>
		/// Disposal of this object removes all resources, including disposing of all contained components and sites and clears
		/// their references.
		/// </summary>
		public void Dispose()
		{
			// components may never have been created, in which case only the sites are cleared.
			if (components != null)
				components.Dispose();
			if( sites != null )
				sites.Clear();
		}

		private IServiceProvider m_provider;

		/// <summary>
		/// Event raised after a <see cref="ServiceAdapter"/> has been added to the collection maintained by an 
		/// <see cref="AdapterCollection"/> instance.
		/// </summary>
		public event AdapterCollectionChangedEventHandler AdapterAdded;

		/// <summary>
		/// Event raised just before a <see cref="ServiceAdapter"/> is removed from the collection maintained by an 
		/// <see cref="AdapterCollection"/> instance.
		/// </summary>
		/// <remarks>
		/// This event is intended to allow warning of dependency on this service by others.
		/// </remarks>
		public event AdapterCollectionChangedEventHandler AdapterRemoved;

		/// <summary>
		/// Fires <see cref="AdapterAdded"/> event.
		/// </summary>
		/// <param name="ce">The component event to raise.</param>
		private void OnAdapterAdded(ComponentEventArgs ce)
		{
			if (AdapterAdded != null)
				AdapterAdded(this, new AdapterCollectionChangedEventArgs( (ServiceAdapter) ce.Component) );
		}

		private void OnAdapterRemoved(ComponentEventArgs ce)
		{
			if (AdapterRemoved != null)
				AdapterRemoved(this, new AdapterCollectionChangedEventArgs( (ServiceAdapter) ce.Component) );
		}

		internal Hashtable Sites
		{
			get
			{
				return sites;
			}
		}

		internal IContainer Container
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Adds the adapter to the collection maintained by the <see cref="AdapterCollection"/> instance.
		/// </summary>
		/// <param name="adapter">The adapter to add.</param>
		protected void Add(ServiceAdapter adapter)
		{
			if (adapter == null)
				return;

			// Goes through IContainer.Add so siting, naming and the AdapterAdded event all happen.
			Container.Add(adapter);
		}

		/// <summary>
		/// Adds the adapter to the collection and names it as given in <paramref name="adapterName"/>.
		/// </summary>
		/// <param name="adapter">The adapter to add.</param>
		/// <param name="adapterName">The name under which to add the adapter.</param>
		protected void Add(ServiceAdapter adapter, string adapterName)
		{
			if (adapter == null)
				return;

			// A null name makes the site generate one from the adapter's type.
			if( adapterName == null )
				Container.Add(adapter);
			else
				Container.Add(adapter, adapterName);
		}

		/// <summary>
		/// Removes an existing adapter from the collection.
		/// </summary>
		/// <param name="adapter">The adapter to remove.</param>
		public void Remove(ServiceAdapter adapter)
		{
			if (adapter == null)
				return;

			Container.Remove(adapter);
		}

		/// <summary>
		/// Moves a <paramref name="adapter"/> to a new ordered position in the Collection.
		/// </summary>
		/// <param name="adapter">The adapter to be moved.</param>
		/// <param name="newPosition">The new position in the collection to move the adapter to.</param>
		public void MoveTo(ServiceAdapter adapter, int newPosition)
		{
			if (adapter == null)
				return;

			MoveToIndex(adapter, newPosition);
		}

		/// <summary>
		/// Returns the adapter at a given index position in the collection.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Accessing an index outside the bounds of the collection's length.</exception>
		/// <param name="i">Index position of adapter.</param>
		/// <value>The <see cref="ServiceAdapter"/> at index position <paramref name="i"/></value>.
		protected ServiceAdapter this[int i]
		{
			get
			{
				return (ServiceAdapter) Container.Components[i];
			}
		}

		/// <summary>
		/// Returns the adapter assigned to a given name in the collection.
		/// </summary>
		/// <param name="adapterName">Unique name of adapter.</param>
		/// <value>The <see cref="ServiceAdapter"/> associated with <paramref name="adapterName"/> if it is
		/// in the collection.</value>
		protected ServiceAdapter this[string adapterName]
		{
			get
			{
				return (ServiceAdapter) Container.Components[adapterName];
			}
		}

		/// <summary>
		/// Gets the current number of items in the collection.
		/// </summary>
		/// <value>An integer value.</value>
		public int Count
		{
			get
			{
				return Container.Components.Count;
			}
		}

		/// <summary>
		/// Gets an <see cref="IEnumerator"/> to iterate through the collection.
		/// </summary>
		/// <value>The <see cref="IEnumerator"/> for this collection as an <see cref="Object"/>.</value>
		public IEnumerator GetEnumerator()
		{
			return Container.Components.GetEnumerator();
		}

		// Fields and methods for IContainer implementation - see .NET documentation
		private AdapterComponentCollection components = null;
		private Hashtable sites;

		ComponentCollection IContainer.Components
		{
			get
			{
				if (components == null)
				{
					// Built from the existing sites, so adapters added before the first access are
					// included.
					components = new AdapterComponentCollection(this);
				}
				return components;
			}
		}

		void IContainer.Add(IComponent component)
		{
			((IContainer)this).Add(component, null);
		}

		void IContainer.Add(IComponent component, string adapterName)
		{
			if (component == null)
				return;

			ISite site = component.Site;
			// The component is already sited here, so it is only renamed. CheckName throws on an
			// empty or already used name.
			if ((site != null) && (site.Container == this))
			{
				// This case happens when a component is being sited to us and we
				// receive an Add notification.  In this case, we need to name the component.
				if ((adapterName != null) && (!adapterName.Equals(site.Name)))
				{
					CheckName(adapterName);
					site.Name = adapterName;
				}
				return;
			}

			ComponentEventArgs ce = new ComponentEventArgs(component);

			// When adapterName is null, SetComponent generates the name, so sites must be keyed
			// only after that call.
			AdapterSite adapterSite = new AdapterSite(this, adapterName);
			adapterSite.SetComponent(component);
			// Adding under a name that is already present replaces the existing sites entry for
			// that name.
			ISite replacedSite = (ISite) sites[adapterSite.Name];
			sites[adapterSite.Name] = adapterSite;
			component.Site = adapterSite;
			// If the collection is not built yet, it picks this site up from sites when it is
			// first created.
			if (components != null)
			{
				if (replacedSite != null)
					components.Remove(replacedSite);
				components.Add(adapterSite);
			}
			OnAdapterAdded(ce);
		}

		void IContainer.Remove(IComponent component)
		{
			if (component == null)
				return;
			ISite site = component.Site;

			// We need to check the sites array before accessing the site to see
			// if this is a component being removed as a result of a public Remove call.
			// In this case, we don't do these two steps and instead let the public
			// Remove just complete normally.
			if (!(sites.ContainsValue(site)))
				return;

			if ((site == null) || (site.Container != this))
				return;

			if (!(site is AdapterSite))
				return;

			ComponentEventArgs ce = new ComponentEventArgs(component);

			AdapterSite adapterSite = (AdapterSite) site;
			sites.Remove(adapterSite.Name);
			if (components != null)
                components.Remove(site);

			// Exceptions from AdapterRemoved handlers are swallowed so the site is always detached
			// afterwards.
			try
			{
				OnAdapterRemoved(ce);
			}
			catch (Exception) {}

			component.Site = null;
		}

		/// <summary>
		/// Removes all of the contained adapters from the collection maintained by an
		/// <see cref="AdapterCollection"/> instance.
		/// </summary>
		public void Clear()
		{
			// Each Remove shrinks Count, so index 0 always holds the next adapter.
			while ( Container.Components.Count > 0 )
			{
				Container.Remove( Container.Components [0] );
			}
		}
		
		internal String GetNewComponentName(Type compClass)
		{
			String className = compClass.Name;
			System.Text.StringBuilder camelCasedClassName = new System.Text.StringBuilder(className.Length);

			int i;

			// Leading capitals are lowered up to the last one before a lowercase letter.
			// "ServiceAdapter" gives "serviceAdapter", and "XMLAdapter" gives "xmlAdapter".
			for (i = 0; i < className.Length; i++) 
			{
				if (Char.IsUpper(className[i]) &&
					 (i == 0 || i == className.Length-1 || Char.IsUpper(className[i+1])))
				{
					camelCasedClassName.Append(Char.ToLower(className[i]));
				}
				else 
				{
					camelCasedClassName.Append(className.Substring(i));
					break;
				}
			}
			className = camelCasedClassName.ToString();

			i = 1;                                                                          
			String componentName = className + i.ToString();                                
			// Tries suffix 1, 2, ... until the name is unused, e.g. "serviceAdapter1", then
			// "serviceAdapter2".
			while (Container.Components [componentName] != null) 
			{                                                                           
				i++;                                                                        
				componentName = className + i.ToString();                                   
			}
			return componentName;
		}

		private void CheckName(String name)
		{
			if (name == null || name.Length == 0) 
			{
				Exception basee = new Exception( "Components must have a name");
				throw basee;

			}
			if ( Container.Components[name] != null) 
			{
				Exception basee = new Exception( "We already have an adapter named " + name);
				throw basee;

			}
		}

		internal bool IsDesignMode() 
		{
			// Design mode is true whenever the provider supplies an IDesignerHost.
			return (((IServiceProvider)this).GetService(typeof(IDesignerHost)) != null);
		}

		/// <summary>
		/// Moves a <paramref name="adapter"/> to a new ordered position in the Collection.
		/// </summary>
		/// <param name="adapter">The adapter to be moved.</param>
		/// <param name="newPosition">The new index position holding the adapter.</param>
		protected void MoveToIndex(ServiceAdapter adapter, int newPosition)
		{
			((AdapterComponentCollection)Container.Components).MoveTo( IndexOf(adapter), newPosition);	
		}

		/// <summary>
		/// Locates adapter and return its index within the collection.
		/// </summary>
		/// <param name="adapter">The adapter to locate.</param>
		/// <returns>The index in the collection of the adapter if found, otherwise -1.</returns>
		public int IndexOf(ServiceAdapter adapter)
		{
			// Compares by reference with a linear scan; a missing or null adapter gives -1.
			for (int i=0; i<Count; i++)
			{
				if( this[i] == adapter)
					return i;
			}
			return -1;
		}

		#region IServiceProvider Members

		object IServiceProvider.GetService(Type serviceType)
		{
			// Without a provider, every service request returns null.
			if (m_provider != null)
			{
				return m_provider.GetService(serviceType);
			}
			return null; 
		}
		#endregion

		#region Nested Classes

		/// <summary>
		/// Nested Event Handler class associated with <see cref="AdapterAdded"/> and <see cref="AdapterRemoved"/> events for an
		/// <see cref="AdapterCollection"/>.
		/// </summary>
		public class AdapterCollectionChangedEventArgs : EventArgs
		{
			private ServiceAdapter adapter;
			/// <summary>
			/// Constructor for an <see cref="AdapterCollectionChangedEventArgs"/> container.
			/// </summary>
			/// <param name="adapter">The adapter that was added or removed.</param>
            public AdapterCollectionChangedEventArgs(ServiceAdapter adapter)
			{
				this.adapter = adapter;
			}
			/// <summary>
			/// Accessor for the <see cref="ServiceAdapter"/> that may be used to identify a <see cref="ServiceAdapter"/>
			/// reference when this event is raised for the <see cref="AdapterCollection"/> instance.
			/// </summary>
			public ServiceAdapter Adapter
			{    
				get
				{
					return adapter;
				}
			}
		}

		/// <summary>
		/// Nested Delegate class (i.e. the EventHandler that must be implemented by those wanting to subscribe to the 
		/// <see cref="AdapterAdded"/> and <see cref="AdapterRemoved"/> events for an
		/// <see cref="AdapterCollection"/>.
		/// </summary>
		public delegate void AdapterCollectionChangedEventHandler(object sender, AdapterCollectionChangedEventArgs e);

		#endregion
	}
}
