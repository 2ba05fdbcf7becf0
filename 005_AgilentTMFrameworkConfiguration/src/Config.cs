using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;

namespace Agilent.TMFramework.Configuration
{
	/// <summary>
	/// Handles initial settings for the Console and its components.
	/// </summary>
	internal sealed class Config
	{
		private static HybridDictionary settings = null;
		
		// declared inside a function so that the timing of the typed dictionary is delayed until the
		// function is executed.
		internal static IDictionary InitialConfigurationSettings
		{
			get
			{
				
				// Built on first read only. Because the dictionary is created case-insensitive,
				// lookups of "Policies" and "policies" find the same entry.
				if(settings == null)
				{
					settings = new HybridDictionary(true);
					// read in the initial policy defaults
					settings.Add("policies", Policies.InitialConfigurationSettings);
				}
				return settings;
			}
		}
	}
	
}
