/*
 * Caches the host's initial configuration settings in a static field, fetching them from
 * SequenceHost on first read.
 */
using System.Collections;

using Agilent.TMFramework.Sequencing;


namespace Agilent.TMFramework.Sequencing.Design
{	
	internal sealed class Config
	{
		internal static IDictionary InitialConfigurationSettings
		{
			get
			{
				// lazily fetch the SequenceHost's InitialConfigurationSettings
				if( m_settings == null )
				{
					// A null result is not cached, so each later read asks SequenceHost again.
					m_settings = SequenceHost.InitialConfigurationSettings;
				}
				return m_settings;
			}
		}
		private static Hashtable m_settings = null;
	}

}
