namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Indicates the operator of a unary expression.
	/// </summary>
	public enum UnaryExpressionOp
	{
        /// <summary>None / invalid</summary>
		NA = 0,
		/// <summary>unary minus (for example -5)</summary>
		Minus = 1,
		/// <summary>Logical Not (for example !0)</summary>
		Not = 100
	}
}
