using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.ComponentModel.Services.Utility
{
	/// <summary>
	/// The TmComponent is the base class most framework services should inherit 
	/// from.  It makes it easy for component developers to easily gain access to 
	/// the services provided by they driver adapters and other service components 
	/// in the framework. It is extremely important to note that most services 
	/// should use the constructor with the IContainer interface, so that the 
	/// designer support will automatically band the services up to a service 
	/// provider.
	/// </summary>
	[DesignerCategory("Code")]
	public class TmServiceComponent  : Component
	{
		#region Fields
		private IServiceContainer m_serviceContainer = null;
		#endregion
		
		#region Constructors
		/// <summary>
		/// This is the default constructor for the service component.
		/// </summary>
		public TmServiceComponent()
		{
		}

		/// <summary>
		/// This is the service container provided constructor for the component.
		/// </summary>
		/// <param name="serviceContainer"></param>
		public TmServiceComponent(IServiceContainer serviceContainer)
		{
			m_serviceContainer = serviceContainer;
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// This property returns the container that was provided to this service.  
		/// It is important to note that this could return null, if the container 
		/// was not initialized correctly.
		/// </summary>
		protected IServiceContainer ServiceContainer
		{
			get
			{
				return m_serviceContainer;
			}
		}

		#endregion

		#region GetService Hell
		/// <summary>
		/// This API overrides the protected version of the GetService, which gives 
		/// this components consumers a chance to get services from this component 
		/// without using a reference to the component's service provider.
		/// </summary>
		/// <param name="serviceType"></param>
		/// <returns>The service requested.</returns>
		protected override object GetService(Type serviceType)
		{
			// Lookup order is the explicit container, then the component's site, then the
			// app-domain default provider.
			if(m_serviceContainer != null)
			{
				return m_serviceContainer.GetService(serviceType);
			}
			else if(Site != null)
			{
				return Site.GetService(serviceType);
			}
			// Components made with the parameterless constructor and no site still resolve
			// services through the default provider set by the first service manager.
			return TmDefaultServiceProvider.GetService(serviceType);
		}

		/// <summary>
		/// This api will first check to see if the component itself is a 
		/// IServiceProvider, and if it is, it will call GetService on that object 
		/// with the specified serviceType.  If the exception occurs, it falls 
		/// back to trying to get the first's sites service provider.
		/// </summary>
		/// <param name="component">The module to get the security manager from.</param>
		/// <param name="serviceType"></param>
		/// <returns></returns>
		protected object GetService(object component, Type serviceType)
		{
			if(component is IServiceProvider)
			{
				// A component that is itself a provider is asked directly and its answer is final,
				// even when it is null.
				return ((IServiceProvider)component).GetService(serviceType);
			}
			else if(component is IComponent && ((IComponent)component).Site != null)
			{
				return ((IServiceProvider)((IComponent)component).Site).GetService(serviceType);
			}
			// Falls back to this component's own lookup chain when the given component has neither
			// provider nor site.
			return GetService(serviceType);
		}

		/// <summary>
		/// This protected routine will get the policy from the module that is 
		/// passed in.  It will use the SecurityManager associated with the container 
		/// for that module, and call GetPolicy on that service.  This can be used for 
		/// both security and non-security adapters.  If no SecurityManager exists, 
		/// it will return the defaul value.
		/// </summary>
		/// <param name="component">The binding module.</param>
		/// <param name="policyName">The full policy name</param>
		/// <param name="defaultValue">The default values to return if the security manager is not found.</param>
		/// <returns>The policy object from the adapter.</returns>
		protected object GetPolicy(object component, string policyName, object defaultValue)
		{
			IComponent iComponent = component as IComponent;
			IConfigurationDataService configSrv = null;
			
			if(iComponent != null && iComponent.Site != null)
			{
				// A sited component's site is asked first; if the site has no data service, the
				// default value is returned with no further fallback.
				configSrv = (IConfigurationDataService)((IServiceProvider)(((IComponent)component).Site)).GetService(typeof(IConfigurationDataService));
			}
			else if(component is IConfigurationDataService)
			{
				configSrv = component as IConfigurationDataService;
			}
			else
			{
				configSrv = (IConfigurationDataService)GetService(typeof(IConfigurationDataService));
			}
			
			if(configSrv != null)
			{
				// The component is passed as the caller, and the manager falls back to the default
				// value when the lookup finds nothing.
				return configSrv.GetData(component, policyName, defaultValue);
			}
			return defaultValue;
		}

		#endregion
	}
}
