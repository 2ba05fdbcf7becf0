using System;
using Agilent.TMFramework.Configuration;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	///	Enumeration providing hints to the kind of object the problem id actually refers to, if in fact it does refer to an array member of some kind
	/// </summary>
	public enum ProblemIdKind
	{
		/// <summary>None</summary>
		None,
		/// <summary>
		/// Collection, Property and Index carry no documented meaning beyond their names; None
		/// means the id does not refer to an array member.
		/// </summary>
		Collection,
		Property,
		Index,
	}
}
