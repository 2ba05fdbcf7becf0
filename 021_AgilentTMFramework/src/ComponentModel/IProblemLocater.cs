using System.Resources;
using Microsoft.Win32;
using Agilent.TMFramework.Configuration;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// The standard interface for an object that wishes to receive a <see cref="ProblemLocation"/> object
	/// when validation of some object <see cref="IValidatable"/> is done.
	/// </summary>
	public interface IProblemLocater
	{
		/// <summary>
		/// Method where client implements behavior when the parent of a problem is known.
		/// </summary>
		/// <param name="location">The location of the problem</param>
		ProblemLocation Locate(ProblemLocation location);
	}
}
