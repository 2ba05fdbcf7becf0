using System.Xml.Serialization;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// A hint from compile time regarding the amount of output a step or sequence 
	/// will produce.
	/// </summary>
	/// <remarks>
	/// The design time value above has only general meaning; it is not meant for output rules
	/// that are meaningful on Cartesian coordinate systems, like channel or target killers (they
	/// fall apart when trying to use worst cast analysis between all combinations of other components).
	/// Instead it's intended for more abstract control schemes that utilize catagory-type control schemes across
	/// different, but different item types with the same level of control.  An example is the 
	/// visual tracing step which can be controlled via the limits evaluated for a test measurement in
	/// one sequence, or from the limits evaluated for a test measurement in another sequence.
	/// </remarks>
	[XmlType(Namespace="urn:Agilent.TMFramework.Sequencing:Sequence-1")]
	public enum OutputLevel
	{
		/// <summary>No output is allowed by an item</summary>
		None,
		/// <summary>
		///	Only error status conditions are allowed to produce output.
		///	</summary>
		Errors,
		/// <summary>
		///	Failures and error status conditions are allowed to produce output.
		///	</summary>
		FailuresAndErrors,
		/// <summary>
		///	All status conditions are allowed to produce output.
		///	</summary>
		All
	}
}
