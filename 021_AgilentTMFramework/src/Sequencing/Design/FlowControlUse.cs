namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Indicates how a flow control item is used.
	/// </summary>
	public enum FlowControlUse
	{
		/// <summary>Standard use</summary>
		Standard,
		/// <summary>Inline use</summary>
		Inline,
		/// <summary>Shared use</summary>
		Shared,
		/// <summary>External use</summary>
		External,
		/// <summary>Initialization use</summary>
		Initialize,
		/// <summary>Optional use</summary>
		Optional
	}
}
