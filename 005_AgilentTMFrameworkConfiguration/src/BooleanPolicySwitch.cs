using System;

namespace Agilent.TMFramework.Configuration
{
	/// <summary>
	/// A policy switch that holds a boolean flag.
	/// </summary>
	public class BooleanPolicySwitch : PolicySwitch
	{
		/// <summary>
		/// Used by the two-argument constructor, so every switch carries a non-empty description
		/// even when the caller gives none.
		/// </summary>
		private const string c_defaultDescription = "Provides a boolean flag to modify behavior";

		#region Constructors
		/// <summary>
		/// Initializes the <see cref="BooleanPolicySwitch"></see> class by setting up the
		/// display name and the default description.
		/// </summary>
		/// <param name="subsystem">The name of the subsystem that the policy is associated with
		/// </param>
		/// <param name="displayName">The name of the boolean</param>
		public BooleanPolicySwitch(string subsystem, string displayName)
			: base(subsystem, displayName, c_defaultDescription)
		{
		}
		/// <summary>
		/// Initializes the <see cref="BooleanPolicySwitch"></see> class by setting up the
		/// display name and the description.
		/// </summary>
		/// <param name="subsystem">The name of the subsystem that the policy is associated with
		/// </param>
		/// <param name="displayName">The name of the boolean</param>
		/// <param name="description">A description of what the boolean does</param>
		public BooleanPolicySwitch(string subsystem, string displayName, string description)
			: base(subsystem, displayName, description)
		{
		}
		#endregion

		/// <summary>
		/// Sets or gets the current state of the policy.  A switch setting of zero
		/// means disabled; any other setting means enabled.
		/// </summary>
		public bool Enabled
		{
			get
			{
				// Any non-zero setting reads as enabled, so a setting of 2 or -1 also returns
				// true; only zero is false.
				if (this.SwitchSetting == 0)
					return false;
				else
					return true;
			}
			set
			{
				// Writing always stores exactly 1 or 0, so a setting of 5 read as true becomes 1
				// after a round trip through this property.
				SwitchSetting = value ? 1 : 0;
			}
		}
		
		/// <summary>
		///  The type of value the switch represents.  For switches representing integer policies
		///  this should return an integer.  For switches representing enumerated
		///  policies, this should return that enumeration type.
		///
		///  This is used to unmarshal the request to set policies across
		///  MarshalByRefObject boundaries
		/// </summary>
		public override Type EnumerationType
		{
			get
			{
				// Callers use this to convert a marshalled request back into a bool rather than an
				// integer.
				return typeof(System.Boolean);
			}
		}
	}
}
