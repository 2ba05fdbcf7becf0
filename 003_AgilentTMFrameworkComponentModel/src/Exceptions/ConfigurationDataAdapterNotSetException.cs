using System;
using System.Runtime.Serialization;

namespace Agilent.TMFramework.ComponentModel.Exceptions
{
	/// <summary>
	/// Thrown by the ConfigurationDataManager when a named adapter has not been added.
	/// </summary>
	[Serializable]
	public class ConfigurationDataAdapterNotSetException : TmException
	{
		protected ConfigurationDataAdapterNotSetException(SerializationInfo info, StreamingContext context) : base (info, context) {}

		public ConfigurationDataAdapterNotSetException(string message) : base (message) {}
	}
}
