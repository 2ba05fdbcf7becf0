using System;
using System.ComponentModel.Design;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.ComponentModel.Services.Utility;

namespace Agilent.TMFramework.ComponentModel.Services.Data
{
	/// <summary>
	/// This class is the base class that all data adapters should inherit from.  
	/// It is a very simple API that allows you to store information about users and 
	/// components in a common manner.
	/// </summary>
	public abstract class ConfigurationDataAdapter : ServiceAdapter
	{
		/// <summary>
		/// This is the default constructor.
		/// </summary>
		public ConfigurationDataAdapter()
		{
		}

        /// <summary>
        /// This method gets called when your module data should be saved 
        /// to your data adapter.
        /// </summary>
        /// <param name="key">The key of the item.</param>
        /// <param name="valueOfKey">Value of the Key</param>
        /// <PermissionSet>
        ///  <IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
        /// </PermissionSet>
        public abstract void SetData(string key, object valueOfKey);
		
		/// <summary>
		/// This routine gets called when your module data should be loaded 
		/// from your data adapter.
		/// </summary> 
		/// <param name="key">The key of the item</param>
		/// <param name="type">The type of the object</param>
		/// <returns>The object</returns>
		/// <PermissionSet>
		///	<IPermission class="System.Security.Permissions.EnvironmentPermission, mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="USERNAME"/>
		/// </PermissionSet>
		public abstract object GetData(string key, Type type);

		/// <summary>
		/// This routine returns a listing of data associated with the specified section name.
		/// </summary>
		/// <param name="sectionName">A section name of all key values pairs to list.</param>
		/// <returns>A hashtable of key value pairs.</returns>
		public abstract object ListData(string sectionName);
		/// <summary>
		/// This routine is called when the owning service has no need for the data 
		/// associated with this adapter.
		/// </summary>
		public abstract void Flush();

		/// <summary>
		/// This routine is called when the data adapter needs to re-read the data 
		/// from the underlying medium.
		/// </summary>
		public abstract void Refresh();

		/// <summary>
		/// This routine will return true if the adapter is readonly.
		/// </summary>
		public abstract bool IsReadOnly { get; }
	}
}
