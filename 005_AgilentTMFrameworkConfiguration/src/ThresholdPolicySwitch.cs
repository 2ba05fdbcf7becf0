/*
 * Keeps a non-negative integer threshold in the inherited SwitchSetting, where 0 means no
 * threshold. Negatives are blocked two ways: the Threshold setter throws, while the change hook
 * logs the localized message and resets the setting to 0.
 */
using System;

namespace Agilent.TMFramework.Configuration
{
	/// <summary>
	/// A policy switch that holds a non-negative integer threshold.
	/// </summary>
	public class ThresholdPolicySwitch : PolicySwitch
	{
		//--------------------------------------------------------------
		/// <summary>
		/// The default description for this category.
		/// </summary>
		private const string c_defaultDescription =
			"Provides a positive integer threshold to modify behavior";

		//--------------------------------------------------------------
		public ThresholdPolicySwitch(string subsystem, string displayName)
			: base (subsystem, displayName, c_defaultDescription)
		{}

		//--------------------------------------------------------------
		public ThresholdPolicySwitch(string subsystem, string displayName, string description)
			: base (subsystem, displayName, description)
		{}

		/// <summary>
		/// The threshold value of 0, is called NoThreshold.
		/// </summary>
		public bool HasNoThreshold
		{
			get { return SwitchSetting == 0; }
		}

		public int Threshold
		{
			get { return SwitchSetting; }
			set
			{
				// Setting -3 throws before assignment, so SwitchSetting keeps its old value; 0 is
				// accepted and makes HasNoThreshold true.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("Threshold", value, string.Format(ResMgr.ThresholdSwitchTooLow, DisplayName));
				}

				SwitchSetting = value;
			}
		}

		//--------------------------------------------------------------
		protected override void OnSwitchSettingChanged()
		{
			// Catches negatives that bypass the Threshold setter by assigning SwitchSetting
			// directly.
			if (SwitchSetting < 0)
			{
				System.Diagnostics.Trace.WriteLine(string.Format(ResMgr.ThresholdSwitchTooLow, DisplayName));
				// If this assignment re-runs the hook, the second pass sees 0 and stops.
				SwitchSetting = 0;
			}
		}
	}
}
