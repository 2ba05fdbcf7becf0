/*
 * Creates one PolicyManager on first use, shares it through a static property, and passes through
 * the initial configuration settings from PolicyManager.
 */
using System.Resources;

namespace Agilent.TMFramework.Configuration
{
	// internal policy manager implementation
    sealed class Policies
    {
        // static fields
        static private PolicyManager s_policyManager;

        /// <summary>
        /// Built on first read; later reads return that same stored instance.
        /// </summary>
        static internal PolicyManager Manager
        {
            get
            {
                if (s_policyManager == null)
                {
                    lock (typeof(PolicyManager))
                        s_policyManager = new PolicyManager();
                }

                return s_policyManager;
            }
        }
        /// <summary>
        ///  Gets Initial Configuration Settings
        /// </summary>
        static internal System.Collections.IDictionary InitialConfigurationSettings
        {
            get 
            {
                // Reads a static member of PolicyManager, so it never creates the shared instance.
                return PolicyManager.InitialConfigurationSettings;
            }
        }
    }
}
