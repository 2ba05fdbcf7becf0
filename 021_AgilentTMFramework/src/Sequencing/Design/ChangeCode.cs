namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	///	Contains the possible changes to a sequence object that would cause
	/// invalidate flags to be set.
	/// </summary>
	public enum ChangeCode
	{
		/// <summary>None</summary>
		None,
		/// <summary>
		///	property changed.
		///	</summary>
		PropertyChange,
		/// <summary>
		///	property on a child changed.
		///	</summary>
		ChildChange,
		/// <summary>
		///	a child is added.
		///	</summary>
		ChildAdd,
		/// <summary>
		///	a child is removed.
		///	</summary>
		ChildRemove
	} // ChangeCodes
}
