using System;

namespace Agilent.TMFramework.ComponentModel
{
	#region UndoStackChangeEventArgs

	/// <summary>
	/// Event arguments for an UndoActionManager stack event
	/// </summary>
    [Serializable]
    public class UndoStackChangeEventArgs : EventArgs
    {
        #region Fields

        // canUndo flag
		private bool m_canUndo;

        // canRedo flag
        private bool m_canRedo;

        // kind of undo stack change
        private UndoStackOperation m_changeOperation;

        // action representing the affected stack at this change
        private UndoAction m_affectedAction;
        #endregion

        #region Properties

        /// <summary>
		/// Indicates whether the action manager has actions that can be undone
		/// </summary>
		public bool CanUndo { get { return m_canUndo; } }

        /// <summary>
        /// Indicates whether the action manager has actions that be redone
        /// </summary>
        public bool CanRedo { get { return m_canRedo; } }

        /// <summary>
        /// Indicates the kind of operation that took place on the stack
        /// </summary>
        public UndoStackOperation ChangeOperation { get { return m_changeOperation; } }

        /// <summary>
        /// The action which represents the top of the action stack after the operation occured
        /// </summary>
        /// <remarks>
        /// <b>AffectedAction</b> may be null when <b>UndoStackChangeEventArgs</b> indicate that there are no actions
        /// left on the undo stack.
        /// </remarks>
        public UndoAction AffectedAction { get { return m_affectedAction; } }
        #endregion

        #region Constructors
        /// <summary>
        /// Instantiates an UndoStackChangeEventArgs instance with the specified parameters
        /// </summary>
        /// <param name="canUndo">Indicates whether the action manager has actions that can be undone</param>
        /// <param name="canRedo">Indicates whether the action manager has actions that be redone</param>
        /// <param name="changeOperation">Indicates the kind of operation that took place on the stack</param>
        /// <param name="affectedAction">The action which represents the top of the action stack after the operation occured</param>
        public UndoStackChangeEventArgs(bool canUndo, bool canRedo, UndoStackOperation changeOperation, UndoAction affectedAction)
        {
            // The arguments are a snapshot taken when the event is raised; none of these fields
            // can change afterwards, so handlers may cache or compare them freely. UndoManager
            // compares CanUndo and CanRedo against its own cached copies to decide whether to
            // raise UndoStateChanged.
            m_canUndo = canUndo;
            m_canRedo = canRedo;
            m_changeOperation = changeOperation;
            // A null action is accepted here, since the top of the stack can be empty once every
            // action has been invalidated.
            m_affectedAction = affectedAction;
        }
        #endregion
    }

	#endregion
}
