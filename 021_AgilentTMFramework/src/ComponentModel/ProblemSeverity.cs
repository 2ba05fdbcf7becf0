using Agilent.TMFramework.Configuration;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// The possible severities of a problem
	/// </summary>
	public enum ProblemSeverity
	{
		/// <summary>Informative message</summary>
		Info,
		/// <summary>A warning message.  The definition is still usable and functional.</summary>
		Warning,
		/// <summary>An error message.  The definition is not usable or functional.</summary>
		Error,
	}
}
