/*
 * Base class for an integer-valued setting, identified by a subsystem and a display name, that
 * policies can override. Each instance registers with the manager from Policies.Manager as the
 * last step of its constructor, so the subsystem and name are already set when the active policy's
 * overrides are applied to it. The finalizer removes the instance again. Override values arrive as
 * strings through UpdateSwitch, which parses them into SwitchSetting according to EnumerationType.
 * Subclasses can react to changes through OnSwitchSettingChanged.
 */
using System;
namespace Agilent.TMFramework.Configuration
{
	public abstract class PolicySwitch : System.MarshalByRefObject
	{
		private PolicyManager m_manager = null;
		private string m_subsystem;
		private string m_displayName;
		private string m_description;
		private int m_switchSetting;
		
		public PolicySwitch(string subsystem, string displayName, string description)
		{
			if(subsystem == null)
			{
				throw new System.ArgumentNullException("subsystem", string.Format(ResMgr.ArgumentStringCannotBeNull, "switch subsystem name"));
			}
			if(displayName == null)
			{
				throw new System.ArgumentNullException("displayName", string.Format(ResMgr.ArgumentStringCannotBeNull, "switch display name"));
			}
			m_manager = Policies.Manager;
			m_subsystem = subsystem;
			m_displayName = displayName.Trim();
			if(m_displayName.Length == 0)
			{
				throw new System.ArgumentException(string.Format("{0} must be a valid non-empty string", "DisplayName"));
			}
			m_description = description;
			m_switchSetting = 0;
			if(m_manager != null)
			{
				m_manager.AddSwitchInstance(this);
			}
		}
		
		~PolicySwitch()
		{
			if(m_manager != null)
			{
				m_manager.RemoveSwitchInstance(this);
			}
		}

		public override object InitializeLifetimeService()
		{
			// Infinite lease time - the objects in this assembly must persist for the lifetime of the application
			return null;
		}
		
		public string Subsystem
		{
			get
			{
				if(m_subsystem == null)
				{
					return "";
				}
				return m_subsystem;
			}
		}
		
		public string DisplayName
		{
			get
			{
				return m_displayName;
			}
		}
		
		public virtual int SwitchSetting
		{
			get
			{
				return m_switchSetting;
			}
			set
			{
				// Returning early on an equal value means OnSwitchSettingChanged runs only when
				// the setting really changes.
				if(value == m_switchSetting)
				{
					return;
				}
				m_switchSetting = value;
				OnSwitchSettingChanged();
			}
		}

		public virtual System.Type EnumerationType
		{
			get
			{
				return typeof(System.Int32);
			}
		}
		
		protected virtual void OnSwitchSettingChanged()
		{
		}

		/// <summary>
		/// Gives a non-empty list only for enum types, so the default Int32 type and Boolean yield
		/// no names.
		/// </summary>
		internal string[] EnumerationNames
		{
			get
			{
				System.Type type = EnumerationType;
				if(type == null)
				{
					return new string[0];
				}
				if(type.IsEnum == false)
				{
					return new string[0];
				}
				return System.Enum.GetNames(type);
			}
		}
		
		/// <summary>
		/// For Boolean, "true" becomes 1 and "false" becomes 0, and any other text is read as an
		/// integer. For enums, a member name is matched without regard to case, with a numeric
		/// fallback. If parsing fails, for example "yes" for a Boolean, the setting becomes 0.
		/// </summary>
		internal void UpdateSwitch(string value)
		{
			int setting = 0;
			try
			{
				System.Type type = EnumerationType;
				if(type == typeof(System.Boolean))
				{
					try
					{
						setting = bool.Parse(value) ? 1 :0;
					}
					catch
					{
						setting = System.Int32.Parse(value);
					}
				}
				else if(type != null && type.IsEnum)
				{
					try
					{
						setting = (int)System.Enum.Parse(type, value, true);
					}
					catch
					{
						setting = System.Int32.Parse(value);
					}
				}
				else
				{
					setting = System.Int32.Parse(value);
				}
			}
			catch
			{
				setting = 0;
			}
			SwitchSetting = setting;
		}
		
		internal static PolicyManager Manager
		{
			get
			{
				return Policies.Manager;
			}
		}
		
		public override string ToString()
		{
			return SwitchSetting.ToString();
		}
	}
}
