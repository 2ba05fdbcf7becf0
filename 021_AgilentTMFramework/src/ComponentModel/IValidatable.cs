using Agilent.TMFramework.Configuration;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// The standard validation interface to be implemented by a class that wishes
	/// to perform self-validation.
	/// Expected to be used as an object composition technique.
	/// </summary>
	public interface IValidatable
	{
		/// <summary>
		/// Problems are returned as a list rather than thrown, so a single call can report several
		/// problems.
		/// </summary>
		ProblemList Validate();
	}
}
