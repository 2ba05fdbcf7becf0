using System;
namespace Agilent.TMFramework.Configuration
{
	/// <summary>
	/// Defines a policy switch that interprets the policy setting to an enumeration value and
	/// has a builtin overrides.  This is the policy switch type that test modules and applications
	/// should use for configuring results level.
	/// </summary>
	public class ResultsLevelPolicySwitch : PolicySwitch
	{
		private const string c_defaultDescription = "Provides a multilevel switch to control results";

		/// <summary>
		/// Constructs a new results level policy switch instance
		/// </summary>
		/// <param name="subsystem">the policy subsystem string</param>
		/// <param name="displayName">the policy switch display name string</param>
		public ResultsLevelPolicySwitch(string subsystem, string displayName) : base(subsystem, displayName, c_defaultDescription) {}

		/// <summary>
		/// Constructs a new results level policy switch instance
		/// </summary>
		/// <param name="subsystem">the policy subsystem string</param>
		/// <param name="displayName">the policy switch display name string</param>
		/// <param name="description">the policy switch description string</param>
		public ResultsLevelPolicySwitch(string subsystem, string displayName, string description) : base(subsystem, displayName, description) {}

		/// <summary>
		/// Returns the enumeration type for the switch.
		/// </summary>
		public override Type EnumerationType { get { return typeof(ResultsLevel); } }

		/// <summary>
		/// Indicates that the switch is enabled for logging all results
		/// </summary>
		public bool LogAll { get { return SwitchSetting == (int)ResultsLevel.All; } }

		/// <summary>
		/// Indicates that the switch is disabled for logging any results
		/// </summary>
		public bool LogNone { get { return SwitchSetting == (int)ResultsLevel.None; } }

		/// <summary>
		/// Provides access to the current switch level as a ResultsLevel type
		/// </summary>
		public ResultsLevel Level
		{
			// The cast does not check the value, so a setting without a named member still
			// converts.
			get { return (ResultsLevel)SwitchSetting; }
			set { SwitchSetting = (int)value; }
		}

		/// <summary>
		/// Responds to the switch setting being changed.
		/// </summary>
		protected override void OnSwitchSettingChanged()
		{
			// Keeps the setting within ResultsLevel: a negative value is replaced by None and one
			// above All by All, each with a trace message naming the switch.
			if(SwitchSetting < 0)
			{
				System.Diagnostics.Trace.WriteLine(String.Format(ResMgr.ResultsSwitchLevelTooLow,DisplayName));
				SwitchSetting = (int)ResultsLevel.None;
			}
			else if(SwitchSetting > (int)ResultsLevel.All)
			{
				System.Diagnostics.Trace.WriteLine(String.Format(ResMgr.ResultsSwitchLevelTooHigh,DisplayName));
				SwitchSetting = (int)ResultsLevel.All;
			}
		}
		/// <summary>
		/// Returns a string version of the ResultsLevel enum value matching this switch's policy switch setting.
		/// </summary>
		/// <returns>the ResultsLevel enum value names</returns>
		public override string ToString()
		{
			// Gives the member name, such as All; a setting matching no member comes out as its
			// number.
			return Level.ToString();
		}
	}
}
