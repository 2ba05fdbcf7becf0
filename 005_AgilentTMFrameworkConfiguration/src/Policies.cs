using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;

namespace Agilent.TMFramework.Configuration
{
	/// <summary>
	/// A set of switch overrides keyed by CombinedName, compared case-insensitively.
	/// </summary>
	internal class PolicyState
	{
		protected System.Collections.Specialized.HybridDictionary m_switchOverrides;

		/// <summary>
		/// Creates an empty PolicyState object.
		/// </summary>
		protected PolicyState()
		{
			m_switchOverrides = new System.Collections.Specialized.HybridDictionary(true);
		}

		/// <summary>
		/// Create the policy state which is a clone of the base policy.  This constructor
		/// hooks this state object to the currently active policy.  Any switches that have policy overrides
		/// are updated to match their policy twin if the activePolicy is non-null and one exists.  If
		/// forcedOveride is true, then all switches are overriden by the active policy or the inactive
		/// switch.
		/// </summary>
		/// <param name="policy">The policy to copy</param>
		/// <param name="activePolicy">The active policy state</param>
		/// <param name="switches">The list of current inactive switch overrides</param>
		protected internal PolicyState(Policy policy, PolicyState activePolicy, System.Collections.IList switches, bool forceOverride)
		{
			m_switchOverrides = new System.Collections.Specialized.HybridDictionary(true);
			SwitchOverride baseOverride = null, thisOverride, overridingOverride;

			foreach(System.Collections.DictionaryEntry entry in policy.m_switchOverrides)
			{
				baseOverride = entry.Value as SwitchOverride;
				if(baseOverride != null)
				{
					// Each override is cloned, so capturing current values never alters the stored
					// policy.
					thisOverride = baseOverride.Clone() as SwitchOverride;
					// store the clone in this state
					m_switchOverrides[thisOverride.CombinedName] = thisOverride;

					// first check the active overrides
					if(activePolicy != null)
					{
						// Only the first matching override in the active policy is used.
						foreach(System.Collections.DictionaryEntry activeEntry in activePolicy.m_switchOverrides)
						{
							overridingOverride = activeEntry.Value as SwitchOverride;
							if(overridingOverride != null && thisOverride.Matches(overridingOverride) == true)
							{
								thisOverride.GetCurrentState(overridingOverride);
								if(forceOverride == false)
								{
									break;
								}
								// force this value to be an override 
								thisOverride.OverridePolicy = OverridePolicies.Override;
								break;
							}
						}
					}

					// then check the active switches
					if(switches != null)
					{
						foreach(PolicySwitch policySwitch in switches)
						{
							if(thisOverride.Matches(policySwitch) == true)
							{
								thisOverride.GetCurrentState(policySwitch);
								if(forceOverride == false)
								{
									break;
								}
								// force this value to be an override 
								thisOverride.OverridePolicy = OverridePolicies.Override;
								break;
							}
						}
					}
				}

			}

		}
		
        /// <summary>
		/// Applies the overrides to every matching switch in the list
		/// </summary>
		/// <param name="switches"></param>
		internal void OverrideSwitches(System.Collections.IList switches)
		{
			// The state object itself is the lock, so applying and describing the same state never
			// interleave.
			lock(this)
			{
				if(m_switchOverrides == null)
				{
					return;
				}
				if(m_switchOverrides.Count == 0)
				{
					return;
				}
				SwitchOverride policyOverride;
				// Every override is applied to every switch it matches. If several overrides match
				// one switch, the one enumerated last decides its value.
				foreach(System.Collections.DictionaryEntry entry in m_switchOverrides)
				{
					policyOverride = entry.Value as SwitchOverride;
					foreach(PolicySwitch aSwitch in switches)
					{
						if(policyOverride.Matches(aSwitch))
						{
							policyOverride.OverrideSwitch(aSwitch);
						}
					}
				}
			}
		}

		internal void OverrideSwitch(PolicySwitch aSwitch)
		{
			if(aSwitch == null)
			{
				return;
			}
			lock(this)
			{
				if(m_switchOverrides == null)
				{
					return;
				}
				if(m_switchOverrides.Count == 0)
				{
					return;
				}
				SwitchOverride policyOverride;
				foreach(System.Collections.DictionaryEntry entry in m_switchOverrides)
				{
					policyOverride = entry.Value as SwitchOverride;
					if(policyOverride.Matches(aSwitch))
					{
						policyOverride.OverrideSwitch(aSwitch);
					}
				}
			}
		}

		internal virtual string[] GetPolicySwitchOverrideDescriptions()
		{
			lock(this)
			{
				if(m_switchOverrides == null)
				{
					return new string[0];
				}
				// The order follows the dictionary's enumeration, not the order the overrides were
				// added.
				string[] retval = new string[m_switchOverrides.Count];
				int index = 0;
				SwitchOverride policyOverride;
				foreach(System.Collections.DictionaryEntry entry in m_switchOverrides)
				{
					policyOverride = entry.Value as SwitchOverride;
					retval[index] = policyOverride.ToString();
					index++;
				}
				return retval;
			}
		}
	}
	
	/// <summary>
	/// A named, described PolicyState built from configuration or from the built-in defaults.
	/// </summary>
	internal class Policy : PolicyState
	{
		private string m_name;
		private string m_description;

		internal Policy(string displayName, string description)
		{
			DisplayName = displayName;
			Description = description;
		}
		
		public string DisplayName
		{
			get
			{
				return m_name;
			}
			set
			{
				if(value == null)
				{
					throw new System.ArgumentNullException("Name");
				}
				// The name is trimmed because it is compared with the trimmed default policy name.
				m_name = value.Trim();
			}
		}
		
		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				if(value == null)
				{
					throw new System.ArgumentNullException("Description");
				}
				m_description = value;
			}
		}

		internal void AddOverride(string displayName, string subsystem, string value, string policyString)
		{
			if(displayName == null)
			{
				throw new System.ArgumentNullException("displayName");			
			}
			displayName = displayName.Trim();
			if(displayName.Length == 0)
			{
				throw new System.ArgumentException(string.Format(ResMgr.ArgumentStringIsEmpty, "switch display name"));
			}
			if(subsystem == null)
			{
				// A missing subsystem is stored as empty rather than rejected.
				subsystem = "";
			}
			subsystem = subsystem.Trim();
			if(value == null)
			{
				throw new System.ArgumentNullException("value");			
			}
			value = value.Trim();
			if(value.Length == 0 && displayName.Length == 0)
			{
				throw new System.ArgumentException(string.Format(ResMgr.ArgumentStringIsEmpty, "switch value"));
			}
			OverridePolicies policy = OverridePolicies.Override;
			// The policy text is tried first as a member name ignoring case, then as an integer.
			// If both fail, the override stays Override.
			if(policyString != null && policyString.Length > 0)
			{
				try
				{
					policy = (OverridePolicies)System.Enum.Parse(typeof(OverridePolicies), policyString, true);
				}
				catch
				{
					try
					{
						policy = (OverridePolicies)System.Int32.Parse(policyString);
					}
					catch
					{
					}
				}
			}
			SwitchOverride switchOverride = new SwitchOverride(displayName, subsystem, value, policy);
			// A second override with the same CombinedName replaces the first.
			m_switchOverrides[switchOverride.CombinedName] = switchOverride;
		}

		internal void MergePolicy(Policy policy)
		{
			SwitchOverride thisOverride;
			foreach(System.Collections.DictionaryEntry entry in policy.m_switchOverrides)
			{
				thisOverride = entry.Value as SwitchOverride;
				if(thisOverride != null)
				{
					// add this item to the current list.  If it exists already, 
					// then the new item will replace the old item.  Otherwise, it 
					// is added cleanly.
					m_switchOverrides[thisOverride.CombinedName] = thisOverride;
				}
				
			}

		}

		internal PolicyState GetCurrentState(PolicyState activePolicy, System.Collections.IList activeSwitches)
		{
			// Passing true marks every override that found a match as Override, carrying the value
			// captured from the active policy or a live switch.
			PolicyState state = new PolicyState(this, activePolicy, activeSwitches, true);
			return state;
		}
	}
	
	/// <summary>
	/// Holds the policies by case-insensitive name, the active policy, and every registered switch.
	/// Public members lock on the manager.
	/// </summary>
	internal class PolicyManager
	{
		private string					m_defaultPolicy;
		private HybridDictionary		m_policies;
		private Policy					m_activePolicy;
		private System.Collections.ArrayList	m_activeSwitches;

		internal PolicyManager()
		{
			m_defaultPolicy = "";
			m_policies = new System.Collections.Specialized.HybridDictionary(true);
			m_activePolicy = null;
			m_activeSwitches = new System.Collections.ArrayList();
			InitializeSettings();
		}
		
		/// <summary>
		/// These built-in policies are used when the configuration file has no usable section. The
		/// lowercase "default" key still satisfies the "Default" lookup because this dictionary is
		/// case-insensitive.
		/// </summary>
		internal static IDictionary InitialConfigurationSettings
		{
			get
			{
				HybridDictionary settings = new HybridDictionary(true);
				HybridDictionary policyEntry = null;
				settings["default"] = "Normal";
				
				// default normal policy
				policyEntry = new HybridDictionary();
				policyEntry["name"] = "Normal";
				policyEntry["description"] = "Use this policy for normal testing";
				policyEntry["Publishing Level"]	= BuildSwitchEntry("Publishing Level","Sequencing","All","Override");
				policyEntry["Stop On Fail Count"]	= BuildSwitchEntry("Stop On Fail Count","Sequencing","1","Override");
				settings["Normal"] = policyEntry;
				// error recovery
				policyEntry = new HybridDictionary(true);
				policyEntry["name"] = "Error Recovery";
				policyEntry["description"] = "Use during error recovery to suppress results publishing and run past failures.";
				policyEntry["Publishing Level"]	= BuildSwitchEntry("Publishing Level","Sequencing","None","Override");
				policyEntry["Stop On Fail Count"]	= BuildSwitchEntry("Stop On Fail Count","Sequencing","0","Override");
				settings["Error Recovery"] = policyEntry;
				// initialization
				policyEntry = new HybridDictionary(true);
				policyEntry["name"] = "Initialization";
				policyEntry["description"] = "Use during initialization to suppress results publishing and run past failures.";
				policyEntry["Publishing Level"]	= BuildSwitchEntry("Publishing Level","Sequencing","None","Override");
				policyEntry["Stop On Fail Count"]	= BuildSwitchEntry("Stop On Fail Count","Sequencing","0","Override");
				settings["Initialization"] = policyEntry;
				// debugging
				policyEntry = new HybridDictionary(true);
				policyEntry["name"] = "Debug";
				policyEntry["description"] = "Use during debugging sessions to include more information";
				policyEntry["Publishing Level"]	= BuildSwitchEntry("Publishing Level","Sequencing","All","Override");
				policyEntry["Stop On Fail Count"]= BuildSwitchEntry("Stop On Fail Count","Sequencing","0","Override");
				settings["Debug"] = policyEntry;

				return settings;
			}
		}

		private static IDictionary BuildSwitchEntry(string name,string subsystem, string value,string policy)
		{
			HybridDictionary retVal = new HybridDictionary(true);
			retVal["name"] = name;
			retVal["subsystem"] = subsystem;
			retVal["value"] = value;
			retVal["policy"] = policy;
			return retVal;
		}
		
		private void InitializeSettings()
		{
			// Read the rules for each switch from the config file
			IDictionary settings = ConfigurationSettings.GetConfig("agilent.tmFramework.configuration") as IDictionary;
			// A section without a "policies" dictionary falls back to the built-in defaults.
			if(settings != null)
			{
				settings = settings["policies"] as IDictionary;
			}
			if(settings == null)
			{
				settings = InitialConfigurationSettings;
			}

			string policyName, description;
			// Any "Default" key holds a string, not a dictionary, so the policy loop below skips
			// it.
			if(settings.Contains("Default"))
			{
				policyName = settings["Default"] as string;
				if(policyName != null)
				{
					m_defaultPolicy = policyName.Trim();
				}
			}
			
			foreach(System.Collections.DictionaryEntry pair in settings)
			{
				// Read the settings for each policy
				System.Collections.IDictionary section = pair.Value as System.Collections.IDictionary;
				
				if(section != null)
				{
					// policy name
					policyName = GetStringEntry(section, "name", pair.Key.ToString()).Trim();
					if(policyName.Length != 0)
					{
						// description
						description = GetStringEntry(section, "description", "");

						Policy policy = new Policy(policyName, description);

						// "switch" child nodes or overrides
						AddSwitches(policy, section);

						// A name seen twice merges into the first policy. The later overrides
						// replace earlier ones with the same CombinedName.
						MergePolicy(policyName, policy);

						// initialize automatically if requested
						if(policy.DisplayName == m_defaultPolicy)
						{
							m_activePolicy = policy;
						}
					}
				}
			}
		}
		
		private void MergePolicy(string policyName, Policy policy)
		{
			if(m_policies.Contains(policyName) == false)
			{
				m_policies.Add(policyName, policy);
				return;
			}
			// class exists already, so add the overrides
			Policy thisPolicy = m_policies[policyName] as Policy;
			if(thisPolicy == null)
			{
				// The entry was not expected...just ignore it.
				return;
			}
			thisPolicy.MergePolicy(policy);
		}

		
		private void AddSwitches(Policy policy, System.Collections.IDictionary policyItems)
		{
			if(policy == null)
			{
				return;
			}
			if(policyItems == null)
			{
				return;
			}
			foreach(System.Collections.DictionaryEntry aPair in policyItems)
			{
				// The "name" and "description" strings are not dictionaries, so only switch
				// entries are read here.
				System.Collections.IDictionary section = aPair.Value as System.Collections.IDictionary;
				if(section != null)
				{
					// read the display name
					// fall back on the key value name if the name is not present.
					string displayName = GetStringEntry(section, "name", aPair.Key.ToString());
					// If the displayName is already empty after the Trim()
					// then continue to next switch entry, but error
					// recovery is to ignore the entry.
					displayName = displayName.Trim();
					// A switch entry with an empty name, or a missing or empty value, is skipped
					// without error.
					if(displayName.Length != 0)
					{
						// read the value
						string value = GetStringEntry(section, "value", null);
						if(value != null)
						{
							value = value.Trim();
							if(value.Length != 0)
							{
								// read the subsystem
								string subsystem = GetStringEntry(section, "subsystem", null);
								// use section if subsystem is not available for backwards compatibility
								if(subsystem == null)
								{
									subsystem = GetStringEntry(section, "section", "");
								}
					
								// read the policy
								string policyValue = GetStringEntry(section, "policy", null);
					
								policy.AddOverride(displayName, subsystem, value, policyValue);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Any value that is not a string counts as absent, and the default is returned.
		/// </summary>
		private string GetStringEntry(System.Collections.IDictionary section, string key, string defaultValue)
		{
			if(section == null)
			{
				return defaultValue;
			}
			string retVal = defaultValue;
			if(section.Contains(key))
			{
				string val = section[key] as string;
				if(val != null)
				{
					retVal = val;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Registration happens under the manager lock. The active policy, if any, is applied at
		/// once, so a switch created after a policy change still receives that policy's values.
		/// </summary>
		public void AddSwitchInstance(PolicySwitch newSwitch)
		{
			lock(this)
			{
				m_activeSwitches.Add(newSwitch);
				string subsystem = newSwitch.Subsystem;
				string displayName = newSwitch.DisplayName;
				if(m_activePolicy == null)
				{
					return;
				}
				m_activePolicy.OverrideSwitch(newSwitch);
			}
		}
		
		public void RemoveSwitchInstance(PolicySwitch aSwitch)
		{
			lock(this)
			{
				m_activeSwitches.Remove(aSwitch);
			}
		}

		/// <summary>
		/// Returns the name of the current policy.
		/// </summary>
		public string CurrentPolicyName
		{
			get
			{
				if(m_activePolicy == null)
				{
					return "";
				}
				return m_activePolicy.DisplayName;
			}
		}
		
		/// <summary>
		/// Returns the description of the current policy.
		/// </summary>
		public string CurrentPolicyDescription
		{
			get
			{
				if(m_activePolicy == null)
				{
					return "";
				}
				return m_activePolicy.Description;
			}
		}

		/// <summary>
		/// Returns a list of the available policy names.
		/// </summary>
		public string[] AvailablePolicyNames
		{
			get
			{
				lock(this)
				{
					if(m_policies == null)
					{
						return new string[0];
					}
					string[] retval = new string[m_policies.Count];
					int index = 0;
					foreach(System.Collections.DictionaryEntry entry in m_policies)
					{
						retval[index] = entry.Key as string;
						index++;
					}
					return retval;
				}
			}
		}

		public string GetPolicyDescription(string policyName)
		{
			lock(this)
			{
				if(m_policies == null)
				{
					return "";
				}
				if(m_policies.Contains(policyName) == false)
				{
					return "";
				}
				Policy thisPolicy = m_policies[policyName] as Policy;
				if(thisPolicy == null)
				{
					return "";
				}
				return thisPolicy.Description;
			}
		}

		public string[] GetPolicySwitchOverrideDescriptions(string policyName)
		{
			lock(this)
			{
				if(m_policies == null)
				{
					return new string[0];
				}
				if(m_policies.Contains(policyName) == false)
				{
					return new string[0];
				}
				Policy thisPolicy = m_policies[policyName] as Policy;
				if(thisPolicy == null)
				{
					return new string[0];
				}
				return thisPolicy.GetPolicySwitchOverrideDescriptions();
			}
		}

		public void OverrideSwitches(string policyName)
		{
			OverrideSwitches(policyName, false);
		}
		
		public void OverrideSwitches(string policyName, bool allowMissingPolicyNames)
		{
			lock(this)
			{
				// With allowMissingPolicyNames set, an unknown name leaves both the switches and
				// the active policy unchanged.
				if(m_policies.Contains(policyName) == false)
				{
					if(allowMissingPolicyNames == false)
					{
						throw new System.ArgumentOutOfRangeException("policyName", policyName, ResMgr.PolicyNameNotFound);
					}
					else
					{
						return;
					}
				}
				Policy thisPolicy = m_policies[policyName] as Policy;
				if(thisPolicy == null && allowMissingPolicyNames == false)
				{
					throw new System.ArgumentOutOfRangeException("policyName", policyName, ResMgr.PolicyNameNotFound);
				}
				thisPolicy.OverrideSwitches(m_activeSwitches);
				// The active policy is updated only after its overrides have been applied to all
				// registered switches.
				m_activePolicy = thisPolicy;
			}
		}

		/// <summary>
		/// Overrides switches based on switchOverrides in the current policystate.
		/// </summary>
		/// <param name="policyState">A PolicyState object describing the switch overrides.</param>
		internal void OverrideSwitches(PolicyState policyState)
		{
			if(policyState == null)
			{
				throw new System.ArgumentNullException("policyState");
			}
			policyState.OverrideSwitches(m_activeSwitches);
		}

		/// <summary>
		/// Gets a policy state which represents all of the overridable switches that would be
		/// affected by this policy
		/// </summary>
		/// <param name="policyName">The name of the policy</param>
		/// <returns>A policy state object.</returns>
		internal PolicyState GetCurrentState(string policyName)
		{
			return GetCurrentState(policyName, false);
		}
		
		/// <summary>
		/// Returns null for an unknown name when allowMissingPolicyNames is set. Otherwise it
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public PolicyState GetCurrentState(string policyName, bool allowMissingPolicyNames)
		{
			lock(this)
			{
				if(m_policies.Contains(policyName) == false)
				{
					if(allowMissingPolicyNames == false)
					{
						throw new System.ArgumentOutOfRangeException("policyName", policyName, ResMgr.PolicyNameNotFound);
					}
					else
					{
						return null;
					}
				}
				Policy thisPolicy = m_policies[policyName] as Policy;
				if(thisPolicy == null && allowMissingPolicyNames == false)
				{
					throw new System.ArgumentOutOfRangeException("policyName", policyName, ResMgr.PolicyNameNotFound);
				}
				PolicyState state = thisPolicy.GetCurrentState(m_activePolicy, m_activeSwitches);
				
				return state;
			}
		}
	}
}
