using System;
using System.Globalization;

namespace Agilent.TMFramework.Configuration
{
	/// <summary>
	/// The switch override class is used to provide application level overrides for
	/// policy switch values that do not have an exposed editor
	/// </summary>
	internal class SwitchOverride : ICloneable
	{
		private string			m_displayName;
		private string			m_subsystem;
		private string			m_entry;
		private OverridePolicies	m_overridePolicy;

		private object			m_boundValue;

		#region Constructor
		/// <summary>
		/// Constructs a switch override
		/// </summary>
		/// <param name="displayName">the switch display name</param>
		/// <param name="subsystem">the switch subsystem</param>
		/// <param name="value">the value string as it would appear in the policy file; e.g. 1, 2, 3</param>
		/// <param name="overridePolicy">the override policy</param>
		internal SwitchOverride(string displayName, string subsystem, string value, OverridePolicies overridePolicy)
		{
			// A null subsystem is rejected but an empty one is allowed; an empty subsystem makes
			// Matches accept a switch of any subsystem.
			if (subsystem == null)
				throw new ArgumentNullException("subsystem", String.Format(ResMgr.ArgumentStringCannotBeNull, "switch subsystem name"));

			if (displayName == null)
				throw new ArgumentNullException("displayName", String.Format(ResMgr.ArgumentStringCannotBeNull, "switch display name"));

			if (displayName.Trim().Length == 0)
				throw new ArgumentException(String.Format(ResMgr.ArgumentStringIsEmpty, "switch display name"));

			OverridePolicy = overridePolicy;
			DisplayName = displayName;
			Subsystem = subsystem;
			Entry = value;
			m_boundValue = null;
		}

		/// <summary>
		/// Constructs a switch override
		/// </summary>
		/// <param name="displayName">the display name of the switch to override</param>
		/// <param name="subsystem">the subsystem of the switch to override</param>
		/// <param name="entry">the entry value from the policy file, e.g. 1, 2, 3</param>
		/// <param name="overridePolicy">the override policy</param>
		/// <param name="boundValue">the bound value of the enumeration value</param>
		private SwitchOverride(string displayName, string subsystem, string entry, OverridePolicies overridePolicy, object boundValue)
		{
			m_displayName = displayName;
			m_subsystem = subsystem;
			m_entry = entry;
			m_overridePolicy = overridePolicy;
			m_boundValue = boundValue;
		}
		#endregion

		/// <summary>
		/// Clones the current switch override
		/// </summary>
		/// <returns>a new override switch instance that is identical to the current switch override</returns>
		public SwitchOverride Clone()
		{
			// The cached bound value is carried over, so the clone does not resolve the entry
			// again.
			return new SwitchOverride(m_displayName, m_subsystem, m_entry, m_overridePolicy, m_boundValue);
		}

		#region ICloneable Members
		/// <summary>
		/// Returns a clone of the current instance.
		/// </summary>
		/// <returns>the cloned object</returns>
		object ICloneable.Clone()
		{
			return Clone();
		}
		#endregion

		/// <summary>
		/// Gets or sets the display name of the switch
		/// </summary>
		public string DisplayName
		{
			get
			{
				return m_displayName;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("DisplayName");
				m_displayName = value.Trim();
				if (m_displayName.Length == 0)
					throw new ArgumentException(String.Format(ResMgr.ArgumentStringIsEmpty, "DisplayName"));
			}
		}

		/// <summary>
		/// Gets or sets the subsystem of the switch
		/// </summary>
		public string Subsystem
		{
			get
			{
				if (m_subsystem == null)
					return "";
				return m_subsystem;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("Subsystem");
				m_subsystem = value.Trim();
			}
		}

		/// <summary>
		/// Gets the combined display name (Subsystem.DisplayName). This name will be used as the
		/// name of the properties in the Application Options dialog
		/// </summary>
		public string CombinedName
		{
			get
			{
				// For example, subsystem Io and display name Trace give Io.Trace; an empty
				// subsystem gives just Trace.
				var name = DisplayName;

				if (Subsystem.Length > 0)
					name = Subsystem + "." + DisplayName;

				return name;
			}
		}

		/// <summary>
		/// Gets or sets the value of the switch, in string form, e.g. 1, 2, 3 instead of All, Low, Medium
		/// </summary>
		public string Entry
		{
			get
			{
				return m_entry;
			}
			set
			{
				lock (this)
				{
					if (value == null)
						throw new ArgumentNullException("Entry");

					m_entry = value.Trim();

					// Clears the cached value so Value and OverrideSwitch resolve the new entry.
					m_boundValue = null;
				}
			}
		}

		/// <summary>
		/// Gets the integral value associated with the switch entry string
		/// </summary>
		public int Value
		{
			get
			{
				lock (this)
				{
					// A cached value from OverrideSwitch or GetCurrentState is returned without
					// parsing; otherwise a name such as All, or an entry joined with '|', makes
					// Int32.Parse throw.
					if (m_boundValue == null)
					{
						m_boundValue = Int32.Parse(m_entry);
					}

					if (m_boundValue == null)
					{
						return 0;
					}

					return (int)m_boundValue;
				}
			}
		}

		/// <summary>
		/// Gets or sets the override switch's override policy
		/// </summary>
		public OverridePolicies OverridePolicy
		{
			get
			{
				return m_overridePolicy;
			}
			set
			{
				m_overridePolicy = value;
			}
		}

		/// <summary>
		/// Determines if the specified switch is the same as the switch being overridden
		/// </summary>
		/// <param name="aSwitch">the switch to evaluate for equality</param>
		/// <returns>true if this switch is the same switch as this override switch, false otherwise</returns>
		public bool Matches(PolicySwitch aSwitch)
		{
			if (((object)aSwitch == null))
				return false;

			string tempSubsystem = Subsystem;
			// Names compare ignoring case. An empty subsystem here matches any, so Trace matches
			// both Io.Trace and Db.Trace; an empty subsystem on the other side is no wildcard.
			if (String.Compare(DisplayName, aSwitch.DisplayName, true, CultureInfo.InvariantCulture) == 0)
				if (tempSubsystem.Length != 0 && String.Compare(tempSubsystem, aSwitch.Subsystem, true, CultureInfo.InvariantCulture) != 0)
						return false;
					else
						return true;

			return false;
		}

		/// <summary>
		/// Determines if the specified switch is the same as the current override switch
		/// </summary>
		/// <param name="overrideSwitch">the switch to evaluate for equality</param>
		/// <returns>true if the specified switch is the same as the current switch, false otherwise</returns>
		public bool Matches(SwitchOverride overrideSwitch)
		{
			if ((overrideSwitch == null))
				return false;

			string tempSubsystem = Subsystem;
			// Same one-sided subsystem rule as for a policy switch.
			if (String.Compare(DisplayName, overrideSwitch.DisplayName, true, CultureInfo.InvariantCulture) == 0)
				if (tempSubsystem.Length != 0 && String.Compare(tempSubsystem, overrideSwitch.Subsystem, true, CultureInfo.InvariantCulture) != 0)
					return false;
				else
					return true;

			return false;
		}

		/// <summary>
		/// Overrides the switch value according to the override policy information set in the constructor
		/// </summary>
		/// <param name="aSwitch">the switch to override</param>
		public void OverrideSwitch(PolicySwitch aSwitch)
		{
			lock (this)
			{
				// The switch itself parses each entry part, which changes its setting, so the
				// original is saved first and restored before comparing.
				int origSetting = aSwitch.SwitchSetting;

				// Set the bound value using the entry string
				if (m_boundValue == null)
				{
					// Parts split on '|' are OR-ed together; parts resolving to 1 and 4 give 5.
					string[] parsedParts = Entry.Split('|');
					int tempBoundValue = 0;
					foreach(string current in parsedParts)
					{
						aSwitch.UpdateSwitch(current.Trim());
						tempBoundValue |= aSwitch.SwitchSetting;
					}
					
					m_boundValue = tempBoundValue;
					aSwitch.SwitchSetting = origSetting;
				}

				// Once cached, the bound value is reused for every later switch this override is
				// applied to.
				int overrideValue = (int)m_boundValue;

				// Override sets any differing setting; Minimum raises a lower one and Maximum lowers
				// a higher one. With 3 as Minimum, 1 becomes 3 and 5 stays 5.
				if ((m_overridePolicy == OverridePolicies.Override && origSetting != overrideValue) ||
					(m_overridePolicy == OverridePolicies.Minimum && origSetting < overrideValue) ||
					(m_overridePolicy == OverridePolicies.Maximum && origSetting > overrideValue))
					aSwitch.SwitchSetting = overrideValue;
			}
		}

		/// <summary>
		/// Populates the switch override with the current policy switch settings.  It is meant to be a helper
		/// function for constructing an override switch when programatically inserting the switch as part of
		/// the policy object.
		/// </summary>
		/// <param name="aSwitch">the switch whose current setting is copied</param>
		public void GetCurrentState(PolicySwitch aSwitch)
		{
			lock (this)
			{
				int origSetting = aSwitch.SwitchSetting;
				// The bound value takes the setting, so Value returns it without parsing. The
				// entry becomes the enum member name when the conversion succeeds and the number
				// otherwise; with no enumeration type the entry is left unchanged.
				m_boundValue = origSetting;
				Type enumType = aSwitch.EnumerationType;
				if (enumType != null)
				{
					try
					{
                        object enumVal = Convert.ChangeType(origSetting, enumType);
						if (enumVal != null)
							m_entry = enumVal.ToString();
						else
							m_entry = origSetting.ToString();
					}
					catch
					{
						m_entry = origSetting.ToString();
					}
				}
			}
		}

		/// <summary>
		/// Gets the current state from the specified switchOverride
		/// </summary>
		/// <param name="switchOverride">the switchOverride to pull info from</param>
		public void GetCurrentState(SwitchOverride switchOverride)
		{
			lock (this)
			{
				// Copies the fields directly, bypassing the Entry setter so the cached bound value
				// is kept.
				m_entry = switchOverride.m_entry;
				m_boundValue = switchOverride.m_boundValue;
			}
		}

		/// <summary>
		/// Returns a string that represents the current state of the switch override instance
		/// </summary>
		/// <returns>a string that represents the current state of the switch override instance</returns>
		public override string ToString()
		{
			return String.Format(ResMgr.OverrideDescription, m_subsystem, m_displayName, m_entry, m_overridePolicy.ToString());
		}
	}
}
