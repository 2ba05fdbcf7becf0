using Agilent.TMFramework.ComponentModel;
namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// This class implements undo for DefinitionCollections.
	/// </summary>
	public class CollectionUndoAction : UndoAction
	{
		private DefinitionCollectionBase m_collection;
		private ChangeCode m_change;
		private int m_index;
		private object m_child;
		/// <summary>
		/// Initializes a new instance of the CollectionUndoAction class.
		/// </summary>
		/// <param name="collection">
		/// The collection that was changed.
		/// </param>
		/// <param name="change">
		/// The kind of change that was made to the collection.
		/// </param>
		/// <param name="index">
		/// The index of the child that was changed.
		/// </param>
		/// <param name="child">
		/// The child that was changed.
		/// </param>
		/// <param name="name">
		/// The name of the change.  This name appears in the user interface in menu items and tooltips.
		/// Name can be null, the default is to use the name of the action.
		/// </param>
		public CollectionUndoAction(DefinitionCollectionBase collection, ChangeCode change, int index, object child, string name)
		{
			m_collection = collection;
			m_change = change;
			m_index = index;
			m_child = child;
			this.Name = name;
		}
		/// <summary>
		/// Returns an undo action.
		/// </summary>
		/// <returns>Returns an undo action that inverts this undo action.</returns>
		protected override UndoAction PerformUndo()
		{
			// An invalidated action fails this guard, so undo does nothing and returns null
			// instead of touching a released collection.
			if (m_collection == null || m_child == null || m_index < 0 || m_change == ChangeCode.None)
			{
				return null;
			}
			bool oldState = m_collection.AllowUndo;
			// Undo tracking is off while replaying, so the collection does not record the replay
			// as a new edit. The previous setting is restored afterward.
			m_collection.AllowUndo = false;
			if (m_change == ChangeCode.ChildAdd)
			{
				m_collection.RemoveAt(m_index);
				// The action flips its own change code and returns itself as the redo action.
				// Example: ChildAdd at index 2 becomes ChildRemove at 2, and redo inserts m_child
				// back at 2.
				m_change = ChangeCode.ChildRemove;
			}
			else if (m_change == ChangeCode.ChildRemove)
			{
				m_collection.Insert(m_index, m_child);
				m_change = ChangeCode.ChildAdd;
			}
			else if (m_change == ChangeCode.ChildChange)
			{
				// Swap the stored child with the current one, so the next undo or redo puts the
				// other back.
				object tmp = m_collection[m_index];
				m_collection[m_index] = m_child;
				m_child = tmp;
			}
			m_collection.AllowUndo = oldState;
			return this;
		}
		/// <summary>
		/// Clears the definition collection and the child object.
		/// </summary>
		protected override void PerformInvalidate()
		{
			m_collection = null;
			m_child = null;
			m_change = ChangeCode.None;
			m_index = -1;
		}
	}
}
