using System;
using System.Collections;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// Manages the Undo/Redo operations for a particular database
	/// </summary>
	/// <remarks>
	/// Conceptually, there are undo and redo stacks maintained by this class to move databases
	/// forward or backward in history.  Each time an Undo occurs, historically, the state of the
	/// database was as if the last operation the user performed wasn't done. 
	/// <p>
	/// The domain specific work of Undo (find a specified undo state, restore item X to Y) and Redo
	/// (find the next redo action, restore item Y to X) are performed by this class, while it dispatches
	/// to a database undo actions manager class (<see cref="UndoActionManager"/>) to determine the API's for the actual
	/// operations.
	/// <p>
	/// After the underlying database performs the required redo or undo operation, it is responsible
	/// for updating itself to the proper state and to notify its users of the changes.
    /// This component is intended to be thread-safe. It caches the UndoStackChangeEventArgs event arg from the UndoActionManager on a
    /// stack change event, because the CanUndo/CanRedo events need to be consistent with each other,  even though the action manager
    /// doesn't guarantee that the two criteria (CanUndo/CanRedo) will be queried under the same event.  This approach doesn't require locking
    /// the undo manager with synchronization, since the CanUndo and CanRedo states will never get out of line from each other.
	/// </remarks>
	/// <seealso cref="UndoAction"/>
	/// <seealso cref="UndoActionManager"/>
    public class UndoManager : MarshalByRefObject
    {
        #region Fields
        // keeps a stack of checkpoints that can be used to undo-ly, which correlate to UndoActions
        // in the underlying UndoActionManager
        private Stack m_undoStack = new Stack();

        // keeps a stack of checkpoints that can be used to redo, which correlate to previously performed
        // UndoActions in the underlying UndoActionManager
        private Stack m_redoStack = new Stack();

        // owning undo action manager object
        private UndoActionManager m_undoActionManager;

        // on deck checkpoint object which may be placed on the undo stack when a new action comes into the undo action manager
        private UndoCheckpoint m_onDeckCheckpoint;

        // cached flag from last event of underlying undo action manager
        private bool m_undoActionStackCanUndo = false;
        
        // cached flag from last event of underlying undo action manager
        private bool m_redoActionStackCanRedo = false;

        // UndoStateChange event
		public event UndoStateChangeEventHandler UndoStateChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Returns the underlying UndoActionManager
        /// </summary>
        public UndoActionManager UndoActionManager { get { return m_undoActionManager; } }
        #endregion

        #region Constructors
        /// <summary>
        /// Instantiates an UndoManager instance 
        /// </summary>
		public UndoManager()
        {
            // The handler subscription keeps this manager reachable from the action manager for as
            // long as the action manager lives.
            m_undoActionManager = new UndoActionManager();
            m_undoActionManager.UndoStackChanged += new UndoStackChangeEventHandler(UndoActionStackChangeEventHandler);
        }
        
        /// <summary>
		/// Instantiates an UndoManager instance with the specified UndoActionManager instance
		/// </summary>
		/// <param name="undoActionManager">The instance of the ActionManager to use to construct this object</param>
		/// <remarks>
		/// If the passed in action manager is null, a new instance of an action manager is created and used
		/// </remarks>
		public UndoManager(UndoActionManager undoActionManager)
		{
			m_undoActionManager = undoActionManager;
			// A null argument falls back to a private action manager, so m_undoActionManager is
			// never null after construction.
			if (m_undoActionManager == null)
			{
				m_undoActionManager = new UndoActionManager();
			}
			
			// be notified when the underlying stack of undo actions changes
			m_undoActionManager.UndoStackChanged += new UndoStackChangeEventHandler(UndoActionStackChangeEventHandler);
		}
        #endregion

		
		//********* override objlifetime declarations
		public override object  InitializeLifetimeService()
		{
			// Infinite lease, as for UndoCheckpoint, so a remote client can hold the manager
			// without it being collected.
			return null;
		}

		#region Methods
		/// <summary>
		/// Registers an undo action which indicates a checkpoint in the undo stack
		/// </summary>
		/// <param name="checkpointAction">The action which marks a checkpoint in the undo stack</param>
		/// <remarks>
		/// This version of registering a checkpoint allows you to create a custom undo action which
		/// you can examine later to find out whether Undo is being to that checkpoint or not.
		/// <p>
		/// This is obviously slightly slower than registering checkpoints without an action, but can
		/// be useful for mixing up checkpoints from multiple domains in the same database, so long as
		/// their undo actions inherit from the same base (<see cref="UndoAction"/>).
		/// </remarks>
		public void RegisterOnDeckCheckpointUndoAction(UndoAction checkpointAction)
		{
			if(checkpointAction == null)
			{
				// A null action leaves any checkpoint already on deck in place.
				return;
			}

            // place this checkpoint in undo stack if the action manager has another non-checkpoint action about to be placed in
			m_onDeckCheckpoint = m_undoActionManager.RegisterOnDeckCheckpointAction(checkpointAction);

		}
        
        /// <summary>
		/// Clears an on-deck checkpoint undo action set with <see cref="RegisterOnDeckCheckpointUndoAction"/>
		/// </summary>
		public void ClearOnDeckCheckpointUndoAction()
		{
			// The action manager is cleared first so it cannot hand back the staged checkpoint
			// after the local reference has been dropped.
			m_undoActionManager.ClearOnDeckCheckpointAction();
			m_onDeckCheckpoint = null;
		}


		#region New section (processing only public undo/redo product API's)

        /// <summary>
        /// Undoes the top action stack
        /// </summary>
		public void Undo()
        {
            // Returning early avoids the InvalidOperationException that Stack.Pop throws on an
            // empty stack.
            if (m_undoStack.Count == 0)  // do NO-OP when there's nothing to do
            {
                return;
            }

            // retrieve the checkpoint from the top of the stack
            UndoCheckpoint checkpoint = (UndoCheckpoint)m_undoStack.Pop();

            // ask the underlying undo action mgr to perform the undo to the specified checkpoint
            m_undoActionManager.Undo(checkpoint);

            // put the checkpoint from the undo stack onto the redo stack
            m_redoStack.Push(checkpoint);
        }
        
        /// <summary>
        /// Redoes the top most recently undone action
        /// </summary>
        public void Redo()
        {
		    if (m_redoStack.Count == 0)  // do NO-OP when there's nothing to do
		    {
			    return;
		    }

		    // retrieve the checkpoint from the top of the stack
		    UndoCheckpoint checkpoint = (UndoCheckpoint)m_redoStack.Pop();

		    // ask the underlying undo action mgr to perform the redo to the specified checkpoint
		    m_undoActionManager.Redo(checkpoint);

		    // put the checkpoint from the redo stack onto the undo stack
		    m_undoStack.Push(checkpoint);
        }

		/// <summary>
		/// Indicates whether there are any items in the undo stack that can be undone
		/// </summary>
		public bool CanUndo 
		{
			get 
			{
		        if (m_undoStack.Count == 0)  // do NO-OP when there's nothing to do
		        {
			        return false;
		        }

		        // peek at the checkpoint from the top of the undo stack
		        UndoCheckpoint checkpoint = (UndoCheckpoint)m_undoStack.Peek();

		        // A non-empty stack is not enough; the action manager decides whether the top
		        // checkpoint can still be undone, for example after it has been invalidated.
		        return m_undoActionManager.CanUndoCheckpoint(checkpoint);
			}
		}

		/// <summary>
		/// Indicates whether there are any items in the redo stack that can be redone
		/// </summary>
		public bool CanRedo
		{
			get
			{
	    		if (m_redoStack.Count == 0)  // do NO-OP when there's nothing to do
		    	{
				    return false;
			    }

    			// retrieve the checkpoint from the top of the stack
		    	UndoCheckpoint checkpoint = (UndoCheckpoint)m_redoStack.Peek();

    			// Same rule as CanUndo, applied to the top of the redo stack.
    			return m_undoActionManager.CanRedoCheckpoint(checkpoint);
			}
		}
		
		/// <summary>
		/// Gets the name of the next item on the undo stack that will be undone.
		/// </summary>
		/// <remarks>The name is obtained from the associated UndoCheckpoint instance</remarks>
		/// <seealso cref="UndoCheckpoint.Name"/>
		public string UndoActionName
		{
		    get
		    {
		        if (m_undoStack.Count == 0)  // do NO-OP when there's nothing to do
		        {
		            return String.Empty;
		        }
		        UndoCheckpoint checkpoint = (UndoCheckpoint)m_undoStack.Peek();
		        // An invalidated checkpoint yields an empty name even though the stack is not
		        // empty.
		        return checkpoint.Name;
		    }
		}

		/// <summary>
		/// Gets the name of the next item on the redo stack that will be redone.
		/// </summary>
		/// <remarks>The name is obtained from the associated UndoCheckpoint instance</remarks>
		/// <seealso cref="UndoCheckpoint.Name"/>
		public string RedoActionName
		{
		    get
		    {
			    if (m_redoStack.Count == 0)  // do NO-OP when there's nothing to do
			    {
				    return String.Empty;
			    }

			    // retrieve the checkpoint from the top of the stack
			    UndoCheckpoint checkpoint = (UndoCheckpoint)m_redoStack.Peek();

			    return checkpoint.Name;
	        }
        }
		#endregion
	

        /// <summary>
        /// Invalidates the stack of previously performed operations, which also invalidates the undoable
        /// operations from the underlying action manager to which the UndoManager may refer.
        /// </summary>
        /// <remarks>This method should be called only if you are sure you don't want any 
        /// previously done operations to be undo-able before any new operations are redone
        /// </remarks>
		public void InvalidateUndoStack()
		{
			// invalidate the undo stack
			while (m_undoStack.Count > 0)
			{
				// Every popped checkpoint is invalidated so that outside holders of it see it as
				// unusable, not just absent from the stack.
				UndoCheckpoint checkpoint = (UndoCheckpoint)m_undoStack.Pop();
				checkpoint.Invalidate();
			}
			if (m_undoActionManager.CanUndo)
			{
				// The action manager is asked to invalidate only when it reports something
				// undoable, which limits the re-entrant stack change events it may raise back into
				// this manager.
				m_undoActionManager.Invalidate();
			}
		}
		
        /// <summary>
		/// Invalidates the redo stack, and therefore prevents any stored checkpoint from being redone anymore.
	    /// This occurs when you wish to not redo any undone action because you wish to restore some other state.
	    /// </summary>
        public void InvalidateRedoStack()
        {
            // invalidate the redo stack of checkpoints
            while (m_redoStack.Count > 0)
            {
                UndoCheckpoint checkpoint = (UndoCheckpoint)m_redoStack.Pop();
                checkpoint.Invalidate();
            }
			
			// Also, invalidate the undodatabase state so that its redo stack isn't restorable
			// This way, if someone does an undo -> commit -> redo sequence of steps, the redo won't actually be allowed
			if (m_undoActionManager.CanRedo)
			{
				// This runs only when the action manager reports something redoable, so no
				// redundant InvalidateRedoStack event is raised.
				m_undoActionManager.InvalidateRedoStack();
			}
		}

        /// <summary>
        /// Invalidates the undo and redo UndoManager stacks
        /// </summary>
        /// <seealso cref="InvalidateUndoStack"/>
        /// <seealso cref="InvalidateRedoStack"/>
		public void Invalidate()
		{
			// The redo stack is cleared before the undo stack. A re-entrant event raised by the
			// action manager during the undo pass then finds the redo stack already empty.
			InvalidateRedoStack();
			InvalidateUndoStack();
        }

        
		/// <summary>
        /// Invalidates the instance of UndoCheckpoint associated with the checkpoint item that is invalidated from the checkpoint stack
		/// </summary>
		/// <remarks>
		/// When a checkpoint is invalidated from the stack, any checkpoints lower in the stack, which were 
        /// mirrored after the invalidated checkpoint, are also invalidated.  This is necessary due to the way the
        /// underlying UndoActionManager operates (which is to invalidate all of its stack items above the invalidated one).
        /// That translates into this methods activity.
		/// </remarks>
        private void Invalidate(UndoAction action)
        {
            // locate the checkpoint which maps to this undo action
            // abort if we don't find it (we've already invalidated this checkpoint)
            UndoCheckpoint undoIlluminatedCheckpoint = null;

            // Enumeration runs from the top of the stack down, so the first match is the most
            // recent checkpoint for this action.
            foreach (UndoCheckpoint checkpoint in m_undoStack)
            {
                if (checkpoint.Action == action)
                {
                    undoIlluminatedCheckpoint = checkpoint;
                    break;
                }
            }

            // When no checkpoint is found, it was already invalidated or never mirrored here, and
            // the stack is left as it is.
            if (undoIlluminatedCheckpoint == null)
            {
                return;
            }

            // invalidate the undo stack up to and including that checkpoint
            while (m_undoStack.Count > 0)
            {
                // Checkpoints are popped from the top down to and including the match, which
                // mirrors the action manager discarding every action above the invalidated one.
                // For example, with checkpoints A, B, C (C on top) and B invalidated, C and B are
                // removed and A remains.
                UndoCheckpoint checkpoint = (UndoCheckpoint)m_undoStack.Pop();
                checkpoint.Invalidate();
                if (checkpoint == undoIlluminatedCheckpoint)
                {
                    return;
                }
            }
        }
		/// <summary>
		/// Processes the changes to the action manager stacks
		/// </summary>
		/// <remarks>This event handler method is called from within the Undo Action Manager's UndoStackChange event</remarks>
		public void UndoActionStackChangeEventHandler(object sender, UndoStackChangeEventArgs  e)
		{
                
			// see if the stack changed because a new action was added; if we have 
            // a checkpoint, we need to push it on the stack
			if( e.ChangeOperation == UndoStackOperation.NewUndoAction &&
				m_onDeckCheckpoint != null)
			{
				// A staged checkpoint is committed only when a real new action arrives, so a
				// checkpoint with no action behind it never reaches the undo stack.
				m_undoStack.Push(m_onDeckCheckpoint);
				m_onDeckCheckpoint = null; // No more checkpoint until user asks to set another one
			}
			
            // was any operation really performed? (a redo is allowed if we've performed undo's)
            if (m_undoStack.Count > 0)
            {
                // if any operation producing new actions occurred in the action stack, we need to 
                // invalidate the undo manager's redo stack
			    if (e.ChangeOperation == UndoStackOperation.InvalidateAll ||
				    e.ChangeOperation == UndoStackOperation.InvalidateUndoStack)
			    {
				    // Invalidate also clears the redo stack, so an undo-stack invalidation from
				    // the action manager wipes both stacks here. Nothing happens while the undo
				    // stack is empty.
				    Invalidate();
			    }
            }
            
            // see if the stack changed because requests to invalidate the redo stack
            // invalidate the redo stack of checkpoints
            if (e.ChangeOperation == UndoStackOperation.InvalidateRedoStack && 
                m_redoStack.Count > 0)
            {
				// The count check stops a redo-stack invalidation event from re-entering this
				// method needlessly.
				InvalidateRedoStack();  // no UndoCheckpoint to invalidate
            }

            // an old action was asked to be erased, by tracing up the stack (not a full stack clear)
            // If the old action is found on the stack, invalidate checkpoints up to and including that checkpoint
            // The UndoActionManager made sure that the above actions are erased
            if (e.ChangeOperation == UndoStackOperation.InvalidateUndoStackFromAction)
            {
                // AffectedAction may be null; Invalidate then finds no matching checkpoint and
                // does nothing.
                Invalidate(e.AffectedAction);
            }

            // process with an UndoStateChanged event if the state of the undo manager changed
            if (UndoStateChanged != null)
            {
                // The event fires only when either flag differs from the previous notification, so
                // identical consecutive states raise nothing.
                if (m_undoActionStackCanUndo != e.CanUndo || m_redoActionStackCanRedo != e.CanRedo)
                {
                    UndoStateChanged(this, new UndoStateChangeEventArgs(e.CanUndo, e.CanRedo));
                }
            }
            // The cache is updated even when there are no subscribers. A subscriber added later
            // therefore compares against the current state, not a stale one.
            m_undoActionStackCanUndo = e.CanUndo;
            m_redoActionStackCanRedo = e.CanRedo;

		}

		#region Debugging support

		/// <summary>
		/// Retrieves the items from the undo and redo stacks as a string, which is useful for debugging
		/// </summary>
		public string StackContents
		{
			get
			{
				string stackContents = "UndoStack: \r\n";
				// write out contents of undo stack from top to bottom (normal, top down enumeration)
				foreach (UndoCheckpoint checkpoint in m_undoStack)
				{
					// checkpoint.Action is null for an invalidated checkpoint, but the stacks hold
					// only live checkpoints because invalidation always pops them first.
					stackContents += string.Format("  '{0}': Action '{1}': '{2}'\r\n", checkpoint.Name, checkpoint.Action.GetType().Name, checkpoint.Action.Name);
				}
                
				stackContents += "RedoStack: \r\n";
				// write out contents of redo stack from top to bottom (normal, top down enumeration)
				foreach (UndoCheckpoint checkpoint in m_redoStack)
				{
					stackContents += string.Format("  '{0}': Action '{1}': '{2}'\r\n", checkpoint.Name, checkpoint.Action.GetType().Name, checkpoint.Action.Name);
				}
				// The action manager's own listing is appended after both local stacks.
				stackContents += m_undoActionManager.StackContents;


				return stackContents;
			}
		}
		#endregion
		#endregion
    }
}
