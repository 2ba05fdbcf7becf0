using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;

using Agilent.TMFramework.ComponentModel.Utility;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// A wrapper class around the configuration data service that is obtained from the environment.
	/// </summary>
	public sealed class ConfigurationData
	{
		static private object m_synchLock = new object();

		/// <summary>
		/// ConfigurationData is a static helper class so we really don't want to construct one.
		/// </summary>
		private ConfigurationData()
		{
		}

		/// <summary>
		/// Looks up the service in three places and stops at the first that yields one: the caller
		/// as an IServiceProvider, then a sited Component's Site, then the framework default
		/// provider. May still return null.
		/// </summary>
		static private IConfigurationDataService GetConfigurationDataService(object caller)
		{
			IConfigurationDataService configurationDataService = null;

			if (caller is IServiceProvider)
				configurationDataService = (IConfigurationDataService) (caller as IServiceProvider).GetService(typeof(IConfigurationDataService));

			// The site is only consulted when the caller gave no service, so a caller that
			// provides its own service takes precedence over its container.
			if ((configurationDataService == null) && (caller as Component) != null)
				if ((caller as Component).Site !=null)
					configurationDataService = (IConfigurationDataService) ((caller as Component).Site as IServiceProvider).GetService(typeof(IConfigurationDataService));

			if (configurationDataService == null)
			    configurationDataService = (IConfigurationDataService)TmDefaultServiceProvider.GetService(typeof(IConfigurationDataService));

			return configurationDataService;
		}

		/// <summary>
		/// Gets the data associated with a specific key.
		/// </summary>
		/// <param name="caller">The object that is calling this method.</param>
		/// <param name="key">An identifier of the object that you are attempting to read.</param>
		/// <param name="defaultValue">The object to return as the default if for some reason the thing referenced by the key cannot be found.</param>
		/// <returns>The object referenced by the key, or the default value if the referenced object could not be found.</returns>
		static public object GetData(object caller, string key, object defaultValue)
		{
			object retval;

			// One static lock serialises every read and write across all callers, including the
			// service lookup itself.
			lock(m_synchLock)
			{
				IConfigurationDataService dataService = GetConfigurationDataService(caller);

				if(dataService != null)
				{
					// Any exception from the service is swallowed, so a failing or missing key
					// yields defaultValue rather than an error.
					try
					{
						retval = dataService.GetData(caller, key, defaultValue);
					}
					catch
					{
						retval = defaultValue;
					}
				}
				else
					retval = defaultValue;
			}

			return retval;	
		}


		/// <summary>
		/// Gets the data associated with a specific key.
		/// </summary>
		/// <param name="caller">The object that is calling this method.</param>
		/// <param name="key">An identifier of the object that you are attempting to read.</param>
		/// <param name="type">The Type of object being read.</param>
		/// <returns>The object referenced by the key, or null if the object could not be found..</returns>
		static public object GetData(object caller, string key, System.Type type)
		{
			object retval;

			lock(m_synchLock)
			{
                IConfigurationDataService dataService = GetConfigurationDataService(caller);
                if(dataService != null)
                {
				    try
				    {
					    retval = dataService.GetData(caller, key, type);
				    }
				    catch(Exception e)
				    {
					    Trace.WriteLine("ConfigurationData.GetValue exception: " + e.Message);
					    retval = null;
				    }
                }
                else
                    retval = null;
			}

			return retval;
		}


		/// <summary>
		/// Set the value for a particular key.
		/// </summary>
		/// <param name="caller">The object that is calling this method.</param>
		/// <param name="key">An identifier of the value that you would like to set.</param>
		/// <param name="valueOfKey">The value of the key that you would like to set.</param>
		static public void SetData(object caller, string key, object valueOfKey)
		{
			// No service means the write is silently dropped. Exceptions from the service are not
			// caught here and reach the caller.
			lock(m_synchLock)
			{
				IConfigurationDataService dataService = GetConfigurationDataService(caller);

				if(dataService != null)
					dataService.SetData(caller, key, valueOfKey);
			}
		}
	}
}
