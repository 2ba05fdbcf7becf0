using System;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// Represents a checkpoint marker in the Undo stack of the UndoManager object
	/// </summary>
	/// <remarks>
	/// UndoCheckpoint is a <see cref="MarshalByRefObject"/> which refers to
	/// the underlying <see cref="UndoAction"/>.  In that way, if the action gets
	/// invalidated and therefore removed from the stack, any of the undo checkpoint
	/// mirroring this actions are invalidated at the same time.  That ensures that
	/// components holding on to a checkpoint to correlate Undo/Redo operations from 
	/// their own database know immediately when their checkpoints can no longer be
	/// used to perform the undo/redo operation.
	/// </remarks>
	/// <seealso cref="UndoAction"/>
	/// <seealso cref="UndoManager"/>
	public class UndoCheckpoint : MarshalByRefObject
	{
        /// <summary>
        /// Null once the checkpoint has been invalidated; Name then returns an empty string instead
        /// of throwing.
        /// </summary>
        private UndoAction m_action;
        #region Constructors

        /// <summary>
        /// Constructs an instance of UndoCheckpoint with an associated <see cref="UndoAction"/> instance.
        /// </summary>
        /// <param name="action">The undo action associated with this checkpoint</param>
		public UndoCheckpoint(UndoAction action)
		{
    		m_action = action;
		}		
		#endregion
		
		//********* override objlifetime declarations
		public override object  InitializeLifetimeService()
		{
			// Returning null gives this remoted object an infinite lease, so a checkpoint held
			// across an application domain boundary is not collected while a client still refers
			// to it.
			return null;
		}

		#region Properties
		
        /// <summary>
        /// The underlying undoAction which this undo checkpoint represents
        /// </summary>
		internal UndoAction Action 
		{
			get {return m_action;}
			set {m_action = value;}
		}
		
        /// <summary>
        /// The descriptive name of the checkpoint
        /// </summary>
		/// <remarks>
		/// Returns the name of the underlying undo action instance if the undo checkpoint is valid (not invalidated)
		/// <p>
		/// Returns an empty string if the underlying undo action instance is null
		/// </remarks>
		public string Name
		{
			get 
			{
				if (m_action != null)
				{
				    return m_action.Name;
				}
				return String.Empty;
			}
		}
			
		#endregion

		#region Methods

		/// <summary>
		/// Invalidates this undo checkpoint by nulling the underlying undo action from this checkpoint
		/// </summary>
		public void Invalidate()
		{
			// Clearing the reference is the only invalidation signal; a caller that still holds
			// this checkpoint sees an empty Name, and the action manager receives a null action
			// when asked to undo or redo it.
			m_action = null;
		}
		#endregion
	}
}
