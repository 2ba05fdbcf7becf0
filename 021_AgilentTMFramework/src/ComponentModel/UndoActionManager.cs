/*
 * Keeps an undo stack and a redo stack of UndoAction objects and moves actions between them:
 * undoing an action calls its Undo method and pushes the returned action on the redo stack, while
 * redoing calls Undo on a redo entry and pushes the result back on the undo stack. New actions
 * enter through RegisterUndoAction, optionally preceded by an on-deck checkpoint action that is
 * held until the next registration. Checkpoints roll back and forward as a group, with a
 * CheckpointBookendAction on the redo stack marking where a checkpoint's undo began. Registration
 * is switched off while undo or redo runs, and the public operations that change the stacks raise
 * UndoStackChanged with the current CanUndo and CanRedo values.
 */
using System;
using System.Collections;

namespace Agilent.TMFramework.ComponentModel
{
    // class used to force the undo stack to unroll back to checkpoint
    internal class CheckpointBookendAction : UndoAction
    {
        internal CheckpointBookendAction(UndoCheckpoint checkpoint)
        {
            if (checkpoint == null)
                throw new ArgumentNullException("checkpoint");
            this.m_checkpoint = checkpoint;
            // The checkpoint's name is copied so StackContents and RedoActionName show a readable
            // label for the marker.
            this.Name = checkpoint.Name;
        }

        private UndoCheckpoint m_checkpoint;
        internal UndoCheckpoint Checkpoint
        {
            get { return this.m_checkpoint; }
        }
    }

    public class UndoActionManager : MarshalByRefObject
    {
        #region Construction and Initilization
        public UndoActionManager()
            : base() { }

        /// <summary>
        /// Returning null gives this remoting object an unlimited lease, so it is not collected
        /// while clients in other application domains still hold it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Checkpoint action held back until the next accepted registration, which pushes it just
        /// below the new action; null means none is waiting.
        /// </summary>
        private UndoAction m_onDeckCheckpointAction;
        #endregion

        #region Undo Action Stack
        private Stack m_undoStack = new Stack();

        /// <summary>
        /// The Undo and Redo methods clear this while they run, so actions created by undoing or
        /// redoing are not recorded, and then restore the previous value.
        /// </summary>
        private bool m_allowUndoActionRegistration = true;
        public bool AllowUndoActionRegistration
        {
            get { return this.m_allowUndoActionRegistration; }
            set { this.m_allowUndoActionRegistration = value; }
        }

        /// <summary>
        /// Accepts the action only when registration is enabled and the action reports CanUndo;
        /// otherwise a non-null action is invalidated and null is returned. When an on-deck
        /// checkpoint is waiting, it is pushed first and the redo stack is discarded, so the
        /// returned checkpoint wraps the new action on top.
        /// </summary>
        public UndoCheckpoint RegisterUndoAction(UndoAction action)
        {
            if (m_allowUndoActionRegistration && action != null && action.CanUndo)
            {
                if (m_onDeckCheckpointAction != null)
                {
                    this.m_undoStack.Push(m_onDeckCheckpointAction);
                    this.m_onDeckCheckpointAction = null;
                    InvalidateRedoStack();
                }
                this.m_undoStack.Push(action);
                RaiseUndoStackChangeEvent(UndoStackOperation.NewUndoAction, action);
                return new UndoCheckpoint(action);
            }
            if (action != null)
                action.Invalidate();
            return null;
        }

        /// <summary>
        /// Registers a plain UndoAction carrying only a name, giving Undo(UndoCheckpoint) a named
        /// point to roll back to; null comes back when registration is off or the action reports it
        /// cannot undo.
        /// </summary>
        public UndoCheckpoint RegisterCheckpoint(string name)
        {
            UndoAction action = new UndoAction();
            action.Name = name;
            return this.RegisterUndoAction(action);
        }

        /// <summary>
        /// Stores the action without touching either stack, so the returned checkpoint only becomes
        /// usable once a later RegisterUndoAction pushes it; a second call replaces any action
        /// already waiting.
        /// </summary>
        public UndoCheckpoint RegisterOnDeckCheckpointAction(UndoAction action)
        {
            this.m_onDeckCheckpointAction = action;
            return new UndoCheckpoint(action);
        }

        public bool HaveOnDeckCheckpointAction()
        {
            return this.m_onDeckCheckpointAction != null;
        }

        public void ClearOnDeckCheckpointAction()
        {
            this.m_onDeckCheckpointAction = null;
        }

        /// <summary>
        /// Pops and invalidates every undo entry without raising an event; Invalidate() raises one
        /// afterwards.
        /// </summary>
        private void InvalidateUndoStack()
        {
            while (this.m_undoStack.Count > 0)
            {
                UndoAction action = (UndoAction)this.m_undoStack.Pop();
                action.Invalidate();
            }
        }

        public void InvalidateRedoStack()
        {
            while (this.m_redoStack.Count > 0)
            {
                UndoAction action = (UndoAction)this.m_redoStack.Pop();
                action.Invalidate();
            }
            RaiseUndoStackChangeEvent(UndoStackOperation.InvalidateRedoStack, null);
        }

        public void Invalidate()
        {
            InvalidateUndoStack();
            InvalidateRedoStack();
            RaiseUndoStackChangeEvent(UndoStackOperation.InvalidateAll, null);
        }

        /// <summary>
        /// Pops and invalidates undo entries from the top down to and including the given action;
        /// if the action is not on the stack, the whole undo stack is emptied. The redo stack is
        /// cleared in every case.
        /// </summary>
        public void Invalidate(UndoAction action)
        {
            while (this.m_undoStack.Count > 0)
            {
                UndoAction lAction = (UndoAction)this.m_undoStack.Pop();
                lAction.Invalidate();
                if (lAction == action)
                    break;
            }
            InvalidateRedoStack();
            RaiseUndoStackChangeEvent(UndoStackOperation.InvalidateUndoStackFromAction, action);
        }

        /// <summary>
        /// The inverse returned by the action's Undo is what a later redo will run; a null inverse
        /// means nothing can be redone, so nothing is pushed.
        /// </summary>
        private void Undo(UndoAction action)
        {
            if (action != null)
            {
                UndoAction redoAction = action.Undo();
                if (redoAction == null)
                    return;
                this.m_redoStack.Push(redoAction);
            }
        }

        /// <summary>
        /// Undoes every action above the checkpoint's action and then that action itself. A bookend
        /// is pushed onto the redo stack first so the group of redo actions that follows can be
        /// recognised later. Afterwards checkpoint.Action points at the top of the redo stack, so
        /// the same checkpoint object can be passed to Redo. Any exception invalidates both stacks
        /// before being rethrown, since they may be half unwound.
        /// </summary>
        public void Undo(UndoCheckpoint checkpoint)
        {
            if (checkpoint == null || checkpoint.Action == null)
                return;
            // A checkpoint whose action is no longer on the undo stack is rejected with an error
            // instead of unwinding the whole stack.
            if (!m_undoStack.Contains(checkpoint.Action))
                throw new ArgumentException(Agilent.TMFramework.Sequencing.Design.SR.GetString("UndoActionNotFound", checkpoint.Name));
            bool allowReg = this.m_allowUndoActionRegistration;
            try
            {
                this.m_allowUndoActionRegistration = false;

                // This tells us what stack level to pop back to.
                this.m_redoStack.Push(new CheckpointBookendAction(checkpoint));

                // Bring the stack back...
                UndoAction action = null;
                // The Contains check above ensures this loop meets the checkpoint's action; it
                // stops after popping it, leaving the entries beneath untouched.
                while (this.m_undoStack.Count > 0)
                {
                    action = (UndoAction)this.m_undoStack.Pop();

                    if (action == checkpoint.Action)
                        break;
                    else
                        this.Undo(action);
                }

                // Undo the last action (after inserting the checkpoint.
                if (action == checkpoint.Action)
                {
                    this.Undo(action);
                    // Example: with undo stack A, B, C (C on top) and the checkpoint on A, the
                    // redo stack becomes bookend, C', B', A' with A' on top, and checkpoint.Action
                    // becomes A'.
                    checkpoint.Action = (UndoAction)this.m_redoStack.Peek();
                }
                RaiseUndoStackChangeEvent(UndoStackOperation.Undo, checkpoint.Action);
            }
            catch
            {
                this.Invalidate();
                throw;
            }
            finally
            {
                this.m_allowUndoActionRegistration = allowReg;
            }
        }

        /// <summary>
        /// The top entry is popped before registration is disabled, and the Undo event is raised
        /// even when the action's Undo yields nothing to redo; unlike the checkpoint form, a
        /// failure does not invalidate the stacks.
        /// </summary>
        public void Undo()
        {
            if (this.m_undoStack.Count == 0)
                return;
            UndoAction action = (UndoAction)this.m_undoStack.Pop();
            bool allowReg = this.m_allowUndoActionRegistration;
            try
            {
                this.m_allowUndoActionRegistration = false;
                this.Undo(action);
            }
            finally
            {
                this.m_allowUndoActionRegistration = allowReg;
            }
            RaiseUndoStackChangeEvent(UndoStackOperation.Undo, action);
        }

        /// <summary>
        /// Compares references with the top entry; an empty stack gives false.
        /// </summary>
        public bool IsUndoStackTop(UndoAction action)
        {
            if (this.m_undoStack.Count == 0)
                return false;
            else
                return this.m_undoStack.Peek() == action;
        }
        #endregion

        #region Redo Action Stack
        private Stack m_redoStack = new Stack();

        /// <summary>
        /// Mirror of Undo(UndoAction): a redo entry is applied by calling its Undo, and the inverse
        /// it returns goes back on the undo stack.
        /// </summary>
        private void Redo(UndoAction action)
        {
            if (action != null)
            {
                UndoAction undoAction = action.Undo();
                if (undoAction == null)
                    return;
                this.m_undoStack.Push(undoAction);
            }
        }

        /// <summary>
        /// Pops redo entries and reapplies them until this checkpoint's bookend is reached;
        /// bookends of other checkpoints met on the way are popped and dropped, and if the bookend
        /// is absent the whole redo stack is consumed. When the checkpoint's own action is
        /// reapplied, checkpoint.Action moves to the top of the undo stack so the checkpoint can be
        /// undone again. Continuing the Undo example, A' is popped first and checkpoint.Action
        /// becomes its inverse, then B' and C' are redone before the bookend ends the loop.
        /// </summary>
        public void Redo(UndoCheckpoint checkpoint)
        {
            if (checkpoint == null || checkpoint.Action == null)
                return;
            // No checking like undo has to be done since the checkpoint was a change in undo.
            bool allowReg = this.m_allowUndoActionRegistration;
            try
            {
                this.m_allowUndoActionRegistration = false;
                // Bring the stack back...
                UndoAction firstAction = null;
                while (this.m_redoStack.Count > 0)
                {
                    UndoAction action = (UndoAction)this.m_redoStack.Pop();

                    #region Look for Checkpoint Bookend Marker
                    if (action is CheckpointBookendAction)
                    {
                        CheckpointBookendAction bookend = (CheckpointBookendAction)action;
                        // If not this checkpoint then continue.
                        if (bookend.Checkpoint != checkpoint)
                            continue;

                        // If no action yet, its a no-op
                        if (firstAction == null)
                            break;

                        // Else, we've found the action, undo and break
                        // undo is inverted in redo.  This only redoes the last action,
                        // not the bookended list.
                        firstAction.Undo();
                        break;
                    }
                    #endregion

                    #region Redo until Found
                    // Every entry that is not a bookend is reapplied, whether or not it is the
                    // checkpoint's own action.
                    this.Redo(action);
                    if (action == checkpoint.Action)
                    {
                        firstAction = action;
                        checkpoint.Action = (UndoAction)this.m_undoStack.Peek();
                    }
                    #endregion
                }

                RaiseUndoStackChangeEvent(UndoStackOperation.Redo, checkpoint.Action);
            }
            catch
            {
                this.Invalidate();
                throw;
            }
            finally
            {
                this.m_allowUndoActionRegistration = allowReg;
            }
        }

        /// <summary>
        /// Same shape as Undo(): failures do not invalidate the stacks, and the Redo event is
        /// raised even if nothing was returned to the undo stack.
        /// </summary>
        public void Redo()
        {
            if (this.m_redoStack.Count == 0)
                return;
            UndoAction action = (UndoAction)this.m_redoStack.Pop();
            bool allowReg = this.m_allowUndoActionRegistration;
            try
            {
                this.m_allowUndoActionRegistration = false;
                this.Redo(action);
            }
            finally
            {
                this.m_allowUndoActionRegistration = allowReg;
            }
            RaiseUndoStackChangeEvent(UndoStackOperation.Redo, action);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Only the top entry is consulted, so a non-undoable action on top disables undo even when
        /// older entries could be undone.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                if (this.m_undoStack.Count == 0)
                    return false;
                UndoAction action = (UndoAction)this.m_undoStack.Peek();
                return action.CanUndo;
            }
        }

        public bool CanRedo
        {
            get
            {
                if (this.m_redoStack.Count == 0)
                    return false;
                UndoAction action = (UndoAction)this.m_redoStack.Peek();
                return action.CanUndo;
            }
        }

        /// <summary>
        /// True only while the checkpoint's action is still on the undo stack and reports CanUndo.
        /// </summary>
        public bool CanUndoCheckpoint(UndoCheckpoint checkpoint)
        {
            if (checkpoint == null || checkpoint.Action == null || !this.m_undoStack.Contains(checkpoint.Action))
                return false;
            // check that it is on the undo stack.
            return checkpoint.Action.CanUndo;
        }

        /// <summary>
        /// Redo availability for a checkpoint depends only on its bookend being on the redo stack,
        /// not on the entries above it.
        /// </summary>
        public bool CanRedoCheckpoint(UndoCheckpoint checkpoint)
        {
            return RedoStackContains(checkpoint);
        }

        private bool RedoStackContains(UndoCheckpoint checkpoint)
        {
            foreach (object o in this.m_redoStack)
            {
                CheckpointBookendAction bookend = o as CheckpointBookendAction;
                if (bookend != null && bookend.Checkpoint == checkpoint)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Label for the top entry, e.g. an action named Rename gives "Undo Rename"; an empty stack
        /// gives an empty string.
        /// </summary>
        public string UndoActionName
        {
            get
            {
                if (this.m_undoStack.Count == 0)
                    return string.Empty;
                UndoAction action = (UndoAction)this.m_undoStack.Peek();
                return string.Format("Undo {0}", action.Name);
            }
        }

        public string RedoActionName
        {
            get
            {
                if (this.m_redoStack.Count == 0)
                    return string.Empty;
                UndoAction action = (UndoAction)this.m_redoStack.Peek();
                return string.Format("Redo {0}", action.Name);
            }
        }
        #endregion

        #region Events
        private event UndoStackChangeEventHandler m_undoStackChanged;

        public event UndoStackChangeEventHandler UndoStackChanged
        {
            add { this.m_undoStackChanged += value; }
            remove { this.m_undoStackChanged -= value; }
        }
        #endregion

        #region Event Helper Methods
        /// <summary>
        /// CanUndo and CanRedo are read after the change has been made, so handlers see the new
        /// state of both stacks.
        /// </summary>
        private void RaiseUndoStackChangeEvent(UndoStackOperation changeOperation, UndoAction affectedAction)
        {
            if (this.m_undoStackChanged != null)
            {
                this.m_undoStackChanged(this, new UndoStackChangeEventArgs(this.CanUndo, this.CanRedo, changeOperation, affectedAction));
            }
        }
        #endregion
        #region Debuging
        /// <summary>
        /// Stack enumeration runs from top to bottom, so the most recent entry of each stack is
        /// listed first.
        /// </summary>
        public string StackContents
        {
            get
            {
                string s = "UndoActionStack: \r\n";
                foreach (object o in this.m_undoStack)
                {
                    UndoAction action = (UndoAction)o;
                    s += string.Format("  '{0}': '{1}'\r\n", (action).GetType().Name, action.Name);
                }
                s += "RedoActionStack: \r\n";
                foreach (object o in this.m_redoStack)
                {
                    UndoAction action = (UndoAction)o;
                    s += string.Format("  '{0}': '{1}'\r\n", (action).GetType().Name, action.Name);
                }
                s += "ActionStackEnd";
                return s;
            }
        }
        #endregion
    }
}
