using System;
using System.Resources;

namespace Agilent.TMFramework.Configuration
{
	/// <summary>
	/// Class PolicyOverride provides a means for an outside client to take over
	/// control of a policy and specify their own policy settings that override
	/// the configured policy settings.
	/// </summary>
	public class PolicyOverride : MarshalByRefObject
	{
		/// <summary>
		/// Stays null until SaveCurrentState succeeds, and Reset does nothing while it is null.
		/// </summary>
		private PolicyState m_initialSettings;
		private string m_policyName;
		private bool m_allowMissingPolicyNames;

		/// <summary>
		/// Create a new PolicyOverride object and immediately apply the settings.
		/// </summary>
		/// <param name="policyName">The name of the policy, to be overridden.</param>
		public PolicyOverride(string policyName)
		{
			if (policyName == null)
			{
				// Checked before any state is touched, so a null name fails without reading or
				// changing the manager.
				throw new ArgumentNullException("policyName",
					String.Format(ResMgr.ArgumentStringCannotBeNull, "policy name"));
			}
			m_policyName = policyName;
			m_allowMissingPolicyNames = false;
			// The current state must be captured before the overrides are applied; reversing these
			// calls would save the overridden values and make Reset restore them.
			SaveCurrentState();
			ApplyOverrides();
		}
		
		/// <summary>
		/// Create a new PolicyOverride object and immediately apply the settings.
		/// </summary>
		/// <param name="policyName">The name of the policy to be overridden</param>
		/// <param name="allowMissingPolicyNames">Specify whether a policy switches
		/// should be ignored if they are not defined in the policies from the
		/// deployed configuration.</param>
		public PolicyOverride(string policyName,
			bool allowMissingPolicyNames)
		{
			if (policyName == null)
			{
				throw new ArgumentNullException("policyName",
					String.Format(ResMgr.ArgumentStringCannotBeNull, "policy name"));
			}
			 // Both fields must be set before SaveCurrentState, since it reads them to decide
			 // which policy to capture and whether a missing name is tolerated.
			 m_allowMissingPolicyNames = allowMissingPolicyNames;
			m_policyName = policyName;
			SaveCurrentState();
			ApplyOverrides();
		}

		/// <summary>
		/// Object lifetimes on .NET Remoting are managed by leases. They
		/// are reported to the renewalmanager when created, and are dropped
		/// after the InitializeLifetimeService is called if there are lease sponsors.
		/// This causes PolicyOverride to almost never disappear. This
		/// method is overridden to NOT schedule leases. The trade-off here
		/// is that our overrideable policies CANNOT be run in other appdomains.
		/// </summary>
		/// <returns></returns>
		public override System.Object InitializeLifetimeService()
		{
			// Return null to indicate we're going to live forever.
			return null;
		}

		/// <summary>
		/// Accessors for the PolicyOverride name.
		/// </summary>
		public string Name
		{
			get
			{
				return m_policyName;
			}
		}

		/// <summary>
		/// Accessors to determine whether missing policy names are allowed
		/// or require us to throw an exception.
		/// </summary>
		public bool AllowMissingPolicyNames
		{
			get
			{
				return m_allowMissingPolicyNames;
			}
		}

		// Documentation on the set of available policies.
		public static string[] AvailablePolicyNames
		{
			get
			{
				return Manager.AvailablePolicyNames;
			}
		}

		/// <summary>
		/// Saves the current settings of the policy this overrides.  This is initially
		/// called in the PolicyOverride constructor.  So, the initial state is the state of
		/// the policy file when the PolicyOverride object is created.  You must call this
		/// method if you have changed the configured settings for the policy and you want
		/// the override to use the new current settings.
		/// </summary>
		public void SaveCurrentState()
		{
			// A later call replaces the saved state, so Reset then restores this newer snapshot
			// instead of the one taken at construction.
			m_initialSettings = Manager.GetCurrentState(m_policyName,
				m_allowMissingPolicyNames); 
		}

		/// <summary>
		/// This method resets the policy to the same state it was in when this PolicyOverride was
		/// created.
		/// </summary>
		public void Reset()
		{
			if (m_initialSettings != null)
			{
				// Reset can be called repeatedly; each call writes the same saved snapshot back.
				Manager.OverrideSwitches(m_initialSettings);
			}
			// else we can't reset if the state wasn't saved before
		}

		/// <summary>
		/// This method applies the current settings immediately.
		/// </summary>
		public void ApplyOverrides()
		{
			// Called again after Reset, this re-applies the named policy's override settings.
			Manager.OverrideSwitches(
				m_policyName,
				m_allowMissingPolicyNames);
		}

		// The shared policy manager.
		internal static PolicyManager Manager
		{
			get
			{
				return Policies.Manager;
			}
		}
	}
}
