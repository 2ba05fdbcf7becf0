using System.Security.Permissions;
using System.Security.Policy;
using System.Security.Principal;
using System.Diagnostics.CodeAnalysis;

namespace Agilent.TMFramework.DataAnalysis
{
	/// <summary>
	/// Enumerator defines the waveform scale types.
	/// </summary>
	public enum ScaleTypes
	{
		/// <summary>
		/// Select minimum and maximum values as the most narrow limits with no unused padding.
		/// </summary>
		Narrow,
		/// <summary>
		/// Select minimum and maximum values as wide limits with a 5 percent pad factor.
		/// </summary>
		Wide,
		/// <summary>
		/// Select minimum and maximum values as limits.
		/// </summary>
		Fixed
	}
}
