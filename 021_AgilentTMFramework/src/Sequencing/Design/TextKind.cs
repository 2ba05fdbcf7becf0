using System.Xml.Serialization;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Specifies what the text of the <see cref="ExpressionText"/> structure is that contains
	/// the expression text for an argument to a test module.
	/// </summary>
	[XmlType(Namespace="urn:Agilent.TMFramework:TMComponentModel-1")]
	public enum TextKind
	{
		/// <summary>The parser should evaluate a null value for the text.  The <see cref="ExpressionText.Text"/> becomes irrelevant.</summary>
		NullValue = 0,
			/// <summary>The parser should evaluate the text as a string literal.</summary>
		StringLiteral = 1,
        /// <summary>The parser should evaluate the text as a literal and treat as a byte array</summary>
        ByteLiteral = 2,
        /// <summary>The parser should evaluate the text as a literal and treat as a CMillisec time span</summary>
        InstanceDesc = 3,
		/// <summary>The parser should evaluate the text as a reference to a component to instantiate.</summary>
		Reference = 4,
		/// <summary>The parser should evaluate the text as an arithmetic expression.</summary>
		Expression = 5,
		/// <summary>The parser should deserialize the text as an object in a CDATA attribute.</summary>
		XMLSerial = 6,
        /// <summary>The parser should base64 decode and deserialize the text as a binary stream.</summary>
        BinarySerial = 7
	};
}
