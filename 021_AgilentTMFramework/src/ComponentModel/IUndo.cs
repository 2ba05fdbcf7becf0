using Agilent.TMFramework.Configuration;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// Undo interface implemented by objects that expose an undo action manager.
	/// </summary>
	public interface IUndo
	{
		/// <summary>
		/// The setter lets the owner swap action managers, so holders should not cache the
		/// instance.
		/// </summary>
		UndoActionManager UndoActionManager
		{
			get;
			set;
		}
	}
}
