using System;

namespace Agilent.TMFramework.ComponentModel
{
    /// <summary>
    /// Undo event arguments used for an undo manager state change event
    /// </summary>
    /// <remarks>
    /// This argument is determined by the current undo action manager event, but state changes
    /// that only affect the redo action manager's stack state are also transmitted (the data in 
    /// this class refers to the CanUndo and CanRedo properties of the UndoManager
    /// to determine whether the flags are consistent with each other on return of the event.  For
    /// example, you may get event that has CanUndo is true and CanRedo is false, which indicates the next event
    /// will have the opposite set (CanRedo is true, CanUndo is false).  (The same level of consistency is not
    /// guarantee by the UndoActionManager class; it's possible to see CanUndo/CanRedo as true/true under some
    /// circumstances).
    /// </remarks>
    [Serializable]
    public class UndoStateChangeEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// These are the action manager's flags passed through unchanged by UndoManager.
        /// </summary>
        private bool m_canUndo;
        private bool m_canRedo;
        #endregion

        #region Properties
        /// <summary>
        /// Indicates whether the undo operation could be performed
        /// </summary>
        public bool CanUndo { get { return m_canUndo; } }

        /// <summary>
        /// Indicates whether the redo operation could be performed
        /// </summary>
        public bool CanRedo { get { return m_canRedo; } } 
        #endregion

        #region Constructors
        /// <summary>
        /// Instantiates an UndoStateChangeEventArgs instance with the specified states
        /// </summary>
        public UndoStateChangeEventArgs(bool canUndo, bool canRedo)
        {
            m_canUndo = canUndo;
            // Instances are immutable once constructed, so an argument stays consistent for every
            // subscriber of a single event.
            m_canRedo = canRedo;
        }
        #endregion
    }

    /// <summary>
    /// Delegate which enable the UndoManager to advertise a state change
    /// </summary>
    /// <param name="sender">The object that has generated the notification</param>
    /// <param name="e">The event's arguments</param>
	public delegate void UndoStateChangeEventHandler (object sender, UndoStateChangeEventArgs e);
}
