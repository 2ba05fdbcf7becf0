using System.Xml.Serialization;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	///	A hint from compile time regarding the use of results by a step or sequence.
	///	</summary>
	public enum ResultsUsed
	{
		/// <summary>
		///	The item never uses results.
		///	All of its children need not be asked if they use results.
		///	</summary>
		Never,
		/// <summary>
		///	The item does use results.
		///	All of its children need not be asked if they use results.
		///	</summary>
		Yes,
		/// <summary>
		///	The item does not use results.
		///	DOES NOT override its children who may use results.
		///	</summary>
		No,
		/// <summary>
		///	The item does not use results, but one or more of its children do.
		///	Thus the sequencer knows whether asking the item for its Results is productive or not.
		///	</summary>
		ForChildren
	}
}
