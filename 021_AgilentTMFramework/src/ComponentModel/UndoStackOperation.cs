using System;

namespace Agilent.TMFramework.ComponentModel
{

	/// <summary>
	/// Identifies which undo stack change operation occurs when an UndoActionMgrStackChange event occurs
	/// </summary>
	/// <seealso cref="UndoStackChangeEventArgs"/>
    public enum UndoStackOperation 
    {
        /// <summary>
        /// Normal conditions
        /// </summary>
	    None, 

        /// <summary>
        /// An undo operation occurred
        /// </summary>
        Undo,

        /// <summary>
        /// A redo operation occurred
        /// </summary>
        Redo,

        /// <summary>
        /// A new undo action occurred
        /// </summary>
        NewUndoAction,

        /// <summary>
        /// A new redo action occurred
        /// </summary>
        NewRedoAction,

        /// <summary>
        /// An invalidate on all undo and redo actions occurred
        /// </summary>
        InvalidateAll,

        /// <summary>
        /// An invalidate on only the stack of undo actions occurred
        /// </summary>
        InvalidateUndoStack,

        /// <summary>
        /// An invalidate on the portions of the undo actions stack above, and including the
        /// specified action occurred
        /// </summary>
        InvalidateUndoStackFromAction,

        /// <summary>
        /// An invalidate on only the stack of redo actions occurred
        /// </summary>
        InvalidateRedoStack
    };

	/// <summary>
	/// Delegate for an event handler for an UndoStackMgr stack change event.
	/// </summary>	
	/// <remarks>
	/// Use this delegate to create an event handler for an UndoActionManager stack change event.
	/// Assign the delegate to an UndoStackMgr instance to receive stack change events.
	/// </remarks>
    public delegate void UndoStackChangeEventHandler(object sender, UndoStackChangeEventArgs e);
}
