namespace Agilent.TMFramework.Configuration
{
	/// <summary>
	/// Summary description for OverridePolicies.
	/// </summary>
	internal enum OverridePolicies
	{
		/// <summary>
		/// The declaration order fixes the underlying values 0, 1 and 2.
		/// </summary>
		Override,
		Minimum,
		Maximum
	}
}
