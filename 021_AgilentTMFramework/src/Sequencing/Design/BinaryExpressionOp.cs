using System;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Indicates the operator of a binary expression.
	/// </summary>
	public enum BinaryExpressionOp
	{
        /// <summary>None / invalid value</summary>
		NA = 0,
		/// <summary>Minus (for example 1 - 2)</summary>
		Minus = 1,
		/// <summary>Plus (for example 1 + 2)</summary>
		Plus,
		/// <summary>Multiply (for example 1 * 2)</summary>
		Multiply,
		/// <summary>Divide (for example 1 / 2)</summary>
		Divide,
		/// <summary>Modulo (for example 5 modulo 2)</summary>
		Modulo,
		/// <summary>Index (for example myarray[2])</summary>
        Index,
		/// <summary>Logical And (for example 1 &amp;&amp; 2)</summary>
		And = 100,
		/// <summary>Logical Or (for example 1 || 2)</summary>
		Or,
		/// <summary>Logical Exclusive Or (for example 1 ^^ 2)</summary>
		Xor
	}
}
