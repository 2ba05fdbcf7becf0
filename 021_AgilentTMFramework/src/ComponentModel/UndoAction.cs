using System;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// UndoAction is the base class that is used to keep track of one step in the undo history of a parent.
	/// </summary>
	public class UndoAction : MarshalByRefObject
	{
		private bool m_canUndo;
		private string m_name;
        
		/// <summary>
		/// Initializes an undo action.
		/// </summary>
		public UndoAction()
		{
			m_canUndo = true;
		}
		/// <summary>
		/// Overridden method of MarshalByRefObject to avoid expiration of the object.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Gets whether this undo action can be undone
		/// </summary>
		public bool CanUndo
		{
			get {return m_canUndo;}
		}
		/// <summary>
		/// Gets the "undo language" name applied to the operation
		/// </summary>
		public string Name
		{
			get {return m_name;}
			set {m_name = value;}
		}
		/// <summary>
		/// Undoes one undo action and returns the redo action for that undo operation
		/// </summary>
		/// <returns>The redo action for the operation</returns>
		internal UndoAction Undo()
		{
			return PerformUndo();
		}
		/// <summary>
		/// Implemented in subclasses to perform the actual undo operation
		/// </summary>
		/// <returns>The redo action, which will be added to the history list</returns>
		protected virtual UndoAction PerformUndo()
		{
			return this;
		}
		/// <summary>
		/// Indicates that this undo action is no longer valid. Notifies subclasses via 
		/// <see cref="PerformInvalidate"/> that this has happened.
		/// </summary>
		public void Invalidate()
		{
			// The flag is cleared before subclasses are notified, so CanUndo is already false when
			// they run.
			m_canUndo = false;
			PerformInvalidate();
		}
		/// <summary>
		/// No-op method stub for subclasses to use to invalidate the data they contain
		/// </summary>
		protected virtual void PerformInvalidate()
		{
		}
	}
}
