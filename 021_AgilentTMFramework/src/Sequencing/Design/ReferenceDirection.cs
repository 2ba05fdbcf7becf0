namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>ReferenceKind specifies how a reference argument can be used in a test.
	/// Arguments of type ReferenceKind.In can only be read not written to
	/// Arguments of type ReferenceKind.Out cannot be read but only written to
	/// Arguments of type ReferenceKind.InOut can be read and written to
	/// </summary>
	public enum ReferenceDirection
	{
		/// <summary>ReferenceKind.In can only be read not written to
		/// Arguments of type ReferenceKind.In can only be read not written to
		/// </summary>
		In,
		/// <summary>ReferenceKind.Out can only written to not read.
		/// Arguments of type ReferenceKind.Out cannot be read but only written to
		/// </summary>
		Out,
		/// <summary>ReferenceKind.InOut can be read and written to
		/// Arguments of type ReferenceKind.InOut can be read and written to
		/// </summary>
		InOut
	}
}
