using System.Xml.Serialization;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	///	Used by a Step to control whether the Step's public or private properties
	///	are available to expressions in other Steps.
	///	</summary>
	[XmlType(Namespace="urn:Agilent.TMFramework:TMComponentModel-1")]
	public enum Access
	{
		/// <summary>
		///	The step's private and public properties are not accessible.
		///	</summary>
		Private,
		/// <summary>
		///	The step's public properties are accessible.
		///	Private properties are not accessible.
		///	</summary>
		Public,
	}
}
