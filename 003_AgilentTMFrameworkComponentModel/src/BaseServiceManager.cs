using System;
using System.Security;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.ComponentModel.Services.Data;

namespace Agilent.TMFramework.ComponentModel
{	
	/// <summary>
	/// This class is the central repository for all of the services that 
	/// are being used in your test solution.  Services can be split into 
	/// two categories, core-services (like loading assemblies), or service 
	/// adapters, which hide how something is done from you.
	/// </summary>
	[
	ToolboxItem(true), 
	DesignerCategory("Code"),
	Designer("Agilent.TMDeveloper.Design.Serialization.ServiceManagerDesigner, Agilent.TMDeveloper.Design, Culture=neutral, PublicKeyToken=e1871925c773ea2e")
	]
	public class BaseServiceManager : Component, ITmServiceManager, IServiceContainer, IServiceProvider
	{
		#region Core service Fields
		/// <summary>
		/// Created lazily by the ServiceContainer property, so a parent provider set in the
		/// constructor is wired in before first use.
		/// </summary>
		private ServiceContainer m_serviceContainer = null;
		/// <summary>
		/// Defaults to true, so the parameterless constructors build no services up front; the
		/// ConfigurationDataManager is made on the first GetService call that asks for it.
		/// </summary>
		private bool m_delayServiceCreation = true;
		private IServiceProvider m_parentProvider = null;
		#endregion
		const string m_remoteFrameworkName  = "Agilent.TMFramework.ComponentModel.Services.RemoteServiceManager";
		
		#region Constructors
		/// <summary>
		/// This is a Serialization constructor.
		/// </summary>
		/// <param name="container"></param>
		public BaseServiceManager(IContainer container)
		{
			// Registering with the container first gives this component a site before any services
			// are created or it is made the default provider.
			container.Add(this);
			//now we need to connect everything up together
			InitializeComponent();
			// ConnectServiceComponents reads m_delayServiceCreation, so in the third constructor
			// the fields must be assigned before this call.
			ConnectServiceComponents();
			// Only the first service manager constructed in the app domain becomes the default;
			// later ones leave the existing default in place.
			MakeDefault();
		}

		/// <summary>
		/// This is the default constructor.
		/// </summary>
		public BaseServiceManager()
		{
			InitializeComponent();
			ConnectServiceComponents();
			MakeDefault();
		}

        public BaseServiceManager(IServiceProvider parentProvider, bool delayInitialization)
        {
            m_parentProvider = parentProvider;
            m_delayServiceCreation = delayInitialization;

            InitializeComponent();
            ConnectServiceComponents();
            MakeDefault();
        }
		
		/// <summary>
		/// This is an internal routine for child classes to make the service manager
		/// the default manager for this app domain.
		/// </summary>
		protected virtual void MakeDefault()
		{
			// Checking first keeps an earlier manager as the default instead of overwriting it
			// with each new instance.
			if(TmDefaultServiceProvider.HasDefaultServiceProvider == false)
			{
				TmDefaultServiceProvider.DefaultServiceProvider = this;
			}
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// This property contains the service container that this module uses.  
		/// This is provided for designer support.
		/// </summary>
		[Browsable(false)]
		public ServiceContainer ServiceContainer
		{
			get
			{
				// The container is built once on first access and reused; with a parent provider,
				// lookups that miss here fall through to that parent.
				if(m_serviceContainer == null)
				{
					if(m_parentProvider == null)
					{
						m_serviceContainer =new ServiceContainer();
					}
					else
					{
						m_serviceContainer =new ServiceContainer(m_parentProvider);
					}
				}
				return m_serviceContainer;
			}
		}

		/// <summary>
		/// This boolean determines if the services will get created when the 
		/// service manager is initialized, or if the services will not get 
		/// created until GetService is called.
		/// </summary>
		[DefaultValue(true)]
		public bool DelayServiceCreation
		{
			get
			{
				return m_delayServiceCreation;
			}
			set
			{
				m_delayServiceCreation = value;
			}
		}
		#endregion

		#region Public API Methods

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">An object that specifies the type of service object to get.</param>
        /// <returns>
        /// An object that implements the requested service.
        /// </returns>
        /// <PermissionSet>
        /// 	<IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
        /// </PermissionSet>
        public virtual object GetService(Type serviceType)
        {
            // Requests for the manager or container interfaces return this instance, so callers go
            // through the creation logic below rather than the bare ServiceContainer.
            if (serviceType == typeof(ITmServiceManager))
            {
                return this;
            }
            else if (serviceType == typeof(IServiceContainer))
            {
                return this;
            }
            
            // Try to get it directly from our ServiceContainer
            object service = ServiceContainer.GetService(serviceType);
            
            // If we didn't find it, create it
            if (service == null && m_delayServiceCreation)
            {
                // CreateService's return value is ignored; the created service is only found
                // because it is registered into this container (the ConfigurationDataManager
                // constructor registers itself), which is why the lookup is repeated.
                CreateService(serviceType);
                service = ServiceContainer.GetService(serviceType);
            }

            // Last chance...find it in the parent container
            if (service == null)
            {
                // Component.GetService asks the Site, so with no site this returns null.
                service = base.GetService(serviceType);
            }
            return service;
        }

        /// <summary>
        /// This API connects up all of the service adapter components inside 
        /// the service manager together.  It is done here because we need to 
        /// do it in both cases of constructors.
        /// </summary>
        protected virtual void ConnectServiceComponents()
        {
            // With delayed creation off, the data manager and the pause service are built eagerly
            // here and registered in the container, so later GetService calls find them directly.
            if(m_delayServiceCreation == false)
            {
                CreateService(typeof(ConfigurationDataManager));
                CreateService(typeof(IPauseService));
            }
        }
		#endregion

		#region Private/Internal Hell

		#region Designer Helper Classes
		/// <summary>
		/// This type converter is used to convert one of our framework items into a 
		/// string so that it can be displayed properly in the property grid.
		/// </summary>
		protected class FrameworkItemTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// This is the constructor for the TypeConverter.
			/// </summary>
			public FrameworkItemTypeConverter()
			{
			}

			/// <summary>
			/// This routine is called to convert this to another type.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="culture"></param>
			/// <param name="value"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
			{
				if (destinationType == typeof(String)) 
				{
					// The property grid shows only the runtime type name, for example
					// "ConfigurationDataManager", and not the object's contents.
					return value.GetType().Name;
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}


			/// <summary>
			/// Thiso overrdie determines if we can convert this type of item to the 
			/// specified type.
			/// </summary>
			/// <param name="context"></param>
			/// <param name="destinationType"></param>
			/// <returns></returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
			{
				if (destinationType == typeof(String)) 
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}
		}
		#endregion

		#region Service Creation Helpers

		/// <summary>
		/// This public property is simply a shortcut to get the default service 
		/// manager's data service.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(FrameworkItemTypeConverter))]
		public virtual ConfigurationDataManager ConfigurationDataManager
		{
			get
			{
				// This can trigger creation of the data manager through GetService when delayed
				// creation is on.
				return (ConfigurationDataManager)GetService(typeof(ConfigurationDataManager));
			}
		}

        /// <summary>
        /// This public property is simply a shortcut to get the app config file adapter 
        /// from the <see cref="ConfigurationDataManager"/>.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(FrameworkItemTypeConverter))]
        public virtual ConfigurationDataAppConfigFileAdapter ConfigurationDataAppConfigFileAdapter
        {
            get
            {
                ConfigurationDataManager.ConfigurationDataAdapterCollection adapters =
                    ConfigurationDataManager.Adapters;

                // Returns null if the "AppConfigAdapter" entry is missing or holds a different
                // adapter type.
                return adapters["AppConfigAdapter"] as ConfigurationDataAppConfigFileAdapter;
            }
        }
		#endregion
        
        /// <summary>
		/// This is the actual factory method that creates services.  
		/// This method will also wire up the services that are provided to the 
		/// newly created service.  This method will check to see if the services 
		/// supports ISupportService by first doing an interface cast, and if that 
		/// failes it will try to look at it's attributes.
		/// </summary>
		/// <param name="type">The type of object to create.</param>
		/// <returns>The service object.</returns>
		protected virtual object CreateService(Type type)
		{
			try
			{
				// Both the concrete manager and its interface map to the same construction, and
				// the manager registers itself under both types.
				if(type == typeof(ConfigurationDataManager) || type == typeof(IConfigurationDataService))
				{	// The object does support in our services, so we pass them up
					ConfigurationDataManager dataManager = new ConfigurationDataManager(this);
					// The app.config adapter is always added under the name "AppConfigAdapter",
					// the key the ConfigurationDataAppConfigFileAdapter property looks up.
					dataManager.Adapters.Add(new ConfigurationDataAppConfigFileAdapter(), "AppConfigAdapter");

                    return dataManager;
				}
				// Components check their pause points through this service; one provider with no
				// request pending lets them pass until someone pauses, stops or aborts it.
				if(type == typeof(IPauseService))
				{
					PauseProvider pauseProvider = new PauseProvider(this);
					AddService(typeof(IPauseService), pauseProvider);
					return pauseProvider;
				}
			}

			catch(Exception ex)
			{
			    // The exception is swallowed and null is returned, so a failed creation shows up
			    // to GetService callers only as a null service.
			    string message = ex.Message;
                if (ex.InnerException != null)
                    message = ex.InnerException.Message;
            }
            // Any type other than the data manager types and the pause service produces no service.
            return null;
        }

		private void InitializeComponent()
		{
		}

		#endregion
		
		/// <summary>
		/// Removes the specified service type from the service container.
		/// </summary>
		/// <param name="serviceType">The type of service to remove.</param>
		/// <param name="promote">true to promote this request to any parent service containers below, outside the scope of just this service container; otherwise, false.</param>
		/// <PermissionSet>
		/// 	<IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
		/// </PermissionSet>
		public void RemoveService(Type serviceType, bool promote)
		{
			ServiceContainer.RemoveService(serviceType, promote);
		}

		/// <summary>
		/// Removes the specified service type from the service container.
		/// </summary>
		/// <param name="serviceType">The type of service to remove.</param>
		/// <PermissionSet>
		/// 	<IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
		/// </PermissionSet>
		public void RemoveService(Type serviceType)
		{
			ServiceContainer.RemoveService(serviceType);
		}

		/// <summary>
		/// Adds the specified service to the service container.
		/// </summary>
		/// <param name="serviceType">The type of service to add.</param>
		/// <param name="callback">A callback object that is used to create the service. This allows a service to be declared as available, but delays the creation of the object until the service is requested.</param>
		/// <param name="promote">true to promote this request to any parent service containers below, outside the scope of just this service container; otherwise, false.</param>
		/// <PermissionSet>
		/// 	<IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
		/// </PermissionSet>
		public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
		{
			ServiceContainer.AddService(serviceType, callback, promote);
		}

		/// <summary>
		/// Adds the specified service to the service container.
		/// </summary>
		/// <param name="serviceType">The type of service to add.</param>
		/// <param name="callback">A callback object that is used to create the service. This allows a service to be declared as available, but delays the creation of the object until the service is requested.</param>
		/// <PermissionSet>
		/// 	<IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
		/// </PermissionSet>
		public void AddService(Type serviceType, ServiceCreatorCallback callback)
		{
			ServiceContainer.AddService(serviceType, callback);
		}

		/// <summary>
		/// Adds the specified service to the service container.
		/// </summary>
		/// <param name="serviceType">The type of service to add.</param>
		/// <param name="serviceInstance">An instance of the service type to add. This object must implement or inherit from the type indicated by the serviceType parameter.</param>
		/// <param name="promote">true to promote this request to any parent service containers below, outside the scope of just this service container; otherwise, false.</param>
		/// <PermissionSet>
		/// 	<IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
		/// </PermissionSet>
		public void AddService(Type serviceType, object serviceInstance, bool promote)
		{
			ServiceContainer.AddService(serviceType, serviceInstance, promote);
		}
        
		/// <summary>
		/// Adds the specified service to the service container.
		/// </summary>
		/// <param name="serviceType">The type of service to add.</param>
		/// <param name="serviceInstance">An instance of the service type to add. This object must implement or inherit from the type indicated by the serviceType parameter.</param>
		/// <PermissionSet>
		///  <IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
		/// </PermissionSet>       
		public void AddService(Type serviceType, object serviceInstance)
        {
			ServiceContainer.AddService(serviceType, serviceInstance);
        }
    }
}
