using System.Xml.Serialization;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Indicates the operator of a comparison.
	/// </summary>
	[XmlType(Namespace="urn:Agilent.TMFramework.Sequencing:Sequence-1")]
	public enum CompareOp
	{
		/// <summary>Invalid</summary>
        NA = 0,
		/// <summary>Greater than or Equal</summary>
		GE = 1,
		/// <summary>Greater than</summary>
		GT,
		/// <summary>Less than or Equal</summary>
		LE,
		/// <summary>Less than</summary>
		LT,
		/// <summary>Equal</summary>
		EQ,		
		/// <summary>Not Equal</summary>
		NEQ
	}
}
