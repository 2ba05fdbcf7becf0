using System;
using System.ComponentModel;
using System.Collections;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using System.Threading;

using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.Configuration;

using Agilent.TMFramework.ResultsManagement;
using Results = Agilent.TMFramework.ResultsManagement.Results;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Represents a sequence that consists of an ordered list of collections of 
	/// <see cref="SequenceItemCollection"/>.
	/// </summary>
	[TmComponentCategory("Sequence")]
	public class Sequence : SequenceExecutable, ISequenceControl
	{
		/// <summary>
		/// The top-level flow control that runs the sequences of this <see cref="Sequence"/>.
		/// </summary>
		protected FlowControl m_mainFlowControl;
		/// <summary>
		/// Object used to synchronize access to a single <see cref="Sequence"/>.
		/// </summary>
		private object m_synchLock = new object();
		/// <summary>
		/// This is a short term "fix" to prevent multiple disposes!
		/// </summary>
		protected int m_sequenceDisposeCount = 0;
		/// <summary>
		/// Initializes a new instance of the <see cref="Sequence"/> class.
		/// </summary>
		/// <param name="container">The container to register this object to.</param>
		public Sequence(IContainer container) : base(container)
		{
		}
		
		/// <summary>
		/// No-parameters constructor.
		/// </summary>
		public Sequence()
		{
		}

		/// <summary>
		/// Called to dispose the SE according to the .NET IDisposable Pattern.
		/// </summary>
		/// <param name="disposing"><c>true</c> if this SE is being disposed by the user; 
		/// <c>false</c> if the system is finalizing this SE.</param>
		protected override void Dispose(bool disposing)
		{
			// This is a short term "fix" to prevent multiple disposes!
			if( Interlocked.Increment(ref m_sequenceDisposeCount) != 1)
			{
				// Already disposed once:
				return;
			}
			if(disposing)
			{
				if(m_mainFlowControl != null)
				{
					// Remove the event handlers first:
					m_mainFlowControl.AfterStartRecordOpen -= new AfterStartRecordOpenEventHandler(this.AfterMainStartRecordOpen);
					m_mainFlowControl.StateChanged -= new TmExecutableStateChangeEventHandler(this.TmExecutableStateChanged);
					m_mainFlowControl.ChildStateChanged -= new TmExecutableChildStateChangeEventHandler(this.TmExecutableChildEventListener);
					m_mainFlowControl.Dispose();
				}	// m_mainFlowControl is disposed
			}	// disposing
			base.Dispose (disposing);
		}	// Dispose(bool disposing)

		/// <summary>
		/// Obtains a <see cref="SortedList"/> object containing the list of sequences
		/// as defined by this <see cref="Sequence"/> object.
		/// </summary>
		/// <remarks>Each named sequence in the shared collection has a collection of 
		/// <see cref="SequenceItem"/> objects that comprise the various sequences.</remarks>
		public System.Collections.SortedList Sequences
		{
			get
			{
				if( m_mainFlowControl != null )
				{
					return m_mainFlowControl.Sequences;
				}
				else	// null
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Selects all the <see cref="LabelledSequenceItem">items</see> on all the 
		/// sequences on this object.
		/// </summary>
		/// <remarks>Sets the <see cref="SequenceItem.Selected"/> property of each item to 
		/// true.  This is for use with <see cref="ItemSelect"/>.</remarks>
		public virtual void SelectAll()
		{
			if( m_mainFlowControl != null )
			{
				m_mainFlowControl.SelectAll();
			}
		}

		/// <summary>
		/// Selects all the <see cref="LabelledSequenceItem"/>s on the specified sequence of
		/// this <see cref="Sequence"/>.
		/// </summary>
		/// <param name="sequenceName">Name of the sequence whose items to select.</param>
		/// <remarks>Sets the <see cref="SequenceItem.Selected"/> property of each item to true.  
		/// This is for use with <see cref="ItemSelect"/>.</remarks>
		public virtual void SelectAll( string sequenceName )
		{
			if ( m_mainFlowControl != null )
			{
				m_mainFlowControl.SelectAll( sequenceName );
			}
		}

		/// <summary>
		/// Unnselects all the <see cref="LabelledSequenceItem"/>s on all the sequences 
		/// on this object.
		/// </summary>
		/// <remarks>Sets the <see cref="SequenceItem.Selected"/> property of each item to 
		/// false.  This is for use with <see cref="ItemSelect"/>.</remarks>
		public virtual void UnselectAll()
		{
			if( m_mainFlowControl != null )
			{
				m_mainFlowControl.UnselectAll();
			}
		}

		/// <summary>
		/// Unselects all the <see cref="LabelledSequenceItem"/>s on the specified sequence of
		/// this <see cref="Sequence"/>.
		/// </summary>
		/// <param name="sequenceName">Name of the sequence whose items to unselect.</param>
		/// <remarks>Sets the <see cref="SequenceItem.Selected"/> property of each item to false.  
		/// This is for use with <see cref="ItemSelect"/>.</remarks>
		public virtual void UnselectAll( string sequenceName )
		{
			if( m_mainFlowControl != null )
			{
				m_mainFlowControl.UnselectAll( sequenceName );
			}
		}
		/// <summary>
		/// Obtains the name of the sequence currently executing.
		/// </summary>
		public string CurrentSequenceName
		{
			get
			{
				if( m_mainFlowControl != null )
				{
					return m_mainFlowControl.CurrentSequenceName;
				}
				else	// null
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Obtains a reference to the <see cref="SequenceItem"/> currently being executed 
		/// by the current sequence.
		/// </summary>
		/// <value>If there is no main flow control, null is returned.</value>
		public SequenceItem CurrentSequenceItem
		{
			get
			{
				if( m_mainFlowControl != null )
				{
					return m_mainFlowControl.CurrentSequenceItem;
				}
				else	// null
				{
					return null;
				}
			}
		}
		
		/// <summary>
		/// Reports the state change of any subordinate component to the parent for this 
		/// Sequence by firing a <see cref="ChildStateChanged"/> event.
		/// </summary>
		/// <param name="sender">The <see cref="ITmExecutable"/> object from which this event originated.</param>
		/// <param name="e">The details of the state change represented by this event.</param>
		protected void TmExecutableStateChanged(object sender, TmExecutableStateChangeEventArgs e)
		{
			if(m_childStateChanged != null)
				m_childStateChanged(this, new TmExecutableChildStateChangeEventArgs((ITmExecutable)sender, e.PreviousState, e.State));

			// is a pause requested?
			if(( e.State == TmExecutableState.Pausing ) && ( this.State != TmExecutableState.Pausing ))
			{
				Pause();
				return;
			}

			base.TmExecutableChildEventListener(sender, e);
		}

		/// <summary>
		/// Receives a notification that a child of this <see cref="Sequence"/> 
		/// executable has changed states and reflects that change up to whatever object 
		/// this sequence object is a subordinate of.
		/// </summary>
		/// <param name="sender">The <see cref="ITmExecutable"/> object from which this event originated.</param>
		/// <param name="e">The details of the state change represented by this event.</param>
		protected void TmExecutableChildEventListener(object sender, TmExecutableChildStateChangeEventArgs e)
		{
			// Statistics are counted only when a child finishes, as Stopped or Completed, so items
			// that are still running are never counted.
			if( e.State == TmExecutableState.Stopped || e.State == TmExecutableState.Completed )
			{
				GatherStatistics(sender);
			}
			if(m_childStateChanged != null)
				m_childStateChanged(sender, e);

			// are we asking to be paused from within the sequence (which is
			// when we get this event)
			if(( e.State == TmExecutableState.Pausing ) && ( this.State != TmExecutableState.Pausing ))
			{
				Pause();
				return;
			}

			// The child event is turned into a plain state-change event so that the base listener,
			// which takes the plain form, can handle it.
			TmExecutableStateChangeEventArgs e2 = 
				new TmExecutableStateChangeEventArgs(e.PreviousState, e.State);
			base.TmExecutableChildEventListener (sender, e2);
		}
		
		
		/// <summary>
		/// Event called when a child results record is opened by the main Serial flow control just
		/// after start of each sequence run.
		/// </summary>
		/// <param name="sender">Not used.</param>
		/// <param name="e">Not used.</param>
		protected void AfterMainStartRecordOpen(object sender, EventArgs e)
		{
			// This runs once per record opened on the main flow control, so RunCount counts runs
			// that started, not ones that completed.
			m_runCount++;
			Results.AddCondition("RunCount",m_runCount);
		}

		#region Private instance data

		/// <summary>
		/// Number of times this <see cref="Sequence"/> has been run since it was last cleared.
		/// </summary>
		private int m_runCount = 0;

		/// <summary>
		/// Number of independent sequences that have passed through the <see cref="Sequence"/> since it was last cleared.
		/// </summary>
		private int m_passingItems = 0;
		/// <summary>
		/// Number of independent sequences that have failed through the <see cref="Sequence"/> since it was last cleared.
		/// </summary>
		private int m_failingItems = 0;
		/// <summary>
		/// Number of independent sequences that have been abandoned through the <see cref="Sequence"/> since it was last cleared.
		/// </summary>
		private int m_completedItems = 0;
		/// <summary>
		/// The <see cref="SequenceItem.Locator"/> of the last failing sequence.
		/// </summary>
		private string m_lastFailingLocator;
		/// <summary>
		/// The <see cref="SequenceItem.Locator"/> of the first error in the sequences.
		/// </summary>
		private string m_firstErrorLocator = string.Empty;

		#endregion
		#region Events of this class

		/// <summary>
		/// Holds the handlers attached to the <see cref="ChildStateChanged"/> event.
		/// </summary>
		private event TmExecutableChildStateChangeEventHandler m_childStateChanged;



		#endregion
		#region Events

		/// <summary>
		/// Provides notification to interested objects that a child of this <see cref="Sequence"/> 
		/// object has changed states.
		/// </summary>
		/// <remarks>An object interested in receiving notification of the state change of a child 
		/// of this <see cref="Sequence"/> should create an event handler that fits the signature 
		/// of the <see cref="TmExecutableChildStateChangeEventHandler"/> and attach it to this 
		/// event.</remarks>
		public event TmExecutableChildStateChangeEventHandler ChildStateChanged
		{
			add
			{
				m_childStateChanged += value;
			}
			remove
			{
				m_childStateChanged -= value;
			}
		}

		#endregion

		#region Overridable methods of this class


		/// <summary>
		/// This is a factory-method type of routine that creates an
		/// instance of the specified type.
		/// </summary>
		/// <param name="desiredType">This is the type of object to create.</param>
		/// <returns>An <see cref="ITmExecutable"/> object of the specified type.</returns>
		protected ITmExecutable CreateTmExecutableObject( Type desiredType )
		{
			ITmExecutable runObject = null;

			// See if we can create this type on our own:
			if(runObject == null) runObject = (ITmExecutable)Activator.CreateInstance(desiredType);
			return runObject;
		}
		
		
		/// <summary>
		/// This function is called by TMFramework/Sequencing internally, but you may use 
		/// it to do something in an inherited object when the object is being cleared.
		/// </summary>
		/// <remarks>For a Sequence, this routine makes sure all outcomes of the child sequences
		/// are also cleared.</remarks>
		/// <param name="toUnassembled">
		/// <b>True</b> to clear to the to the Unassembled state; 
		/// <b>false</b> to clear to the Basic state.</param>
		protected override void UserClear(bool toUnassembled)
		{
			if( m_mainFlowControl != null)
			{
				// The main flow control is cleared only when it is Basic, Completed or Stopped, so
				// one that is running or paused is not reset from under itself.
				if (m_mainFlowControl.State == TmExecutableState.Basic ||
					m_mainFlowControl.State == TmExecutableState.Completed ||
					m_mainFlowControl.State == TmExecutableState.Stopped )
					m_mainFlowControl.Clear();
			}
			ClearStatistics();
			m_runCount = 0;
			base.UserClear (toUnassembled);
		}

		/// <summary>
		/// This function is called by TMFramework/Sequencing internally, but you may use 
		/// it to do something in an inherited object when the object's outcome is being
		/// cleared.
		/// </summary>
		protected override void UserClearOutcome()
		{
			if( m_mainFlowControl != null)
			{
				m_mainFlowControl.ClearOutcome();
			}
		}
			

		/// <summary>
		/// Hooks up the event handlers of the main flow control that runs the 
		/// sequences of this <see cref="Sequence"/>.
		/// </summary>
		protected override void UserAssemble()
		{
			if( m_mainFlowControl != null)
			{
				// Hook up the event handlers:
				m_mainFlowControl.AfterStartRecordOpen += new AfterStartRecordOpenEventHandler(this.AfterMainStartRecordOpen);
				m_mainFlowControl.StateChanged += new TmExecutableStateChangeEventHandler(this.TmExecutableStateChanged);
				m_mainFlowControl.ChildStateChanged += new TmExecutableChildStateChangeEventHandler(this.TmExecutableChildEventListener);
			}
		}	// UserAssemble()
			
		/// <summary>
		/// This override method conforms to an abstract method of <see cref="SequenceExecutable"/>, and 
		/// runs the <see cref="Sequence"/> assuming the file has already been loaded.
		/// </summary>
		protected override void UserRun()
		{
			if( m_mainFlowControl != null)
			{
				// Set the step requested flag so that the first item can be defined to be a step:
				m_mainFlowControl.StepRequested = StepRequested;
				StepRequested = StepKind.None;
				// The statistics are reset on every run, but RunCount is not; only a clear resets
				// it.
				ClearStatistics();
				PolicyOverride po = null;
				try
				{
					// The policy override is kept only for the length of the run, and the finally
					// block resets it even if Run throws.
					if( m_mainFlowControl.RunPolicy != String.Empty )
					{
						po = new PolicyOverride( m_mainFlowControl.RunPolicy, true );
					}
					m_mainFlowControl.Run();
				}
				finally
				{
					if (po != null )
					{
						po.Reset();
					}
				}
			}
		}

		/// <summary>
		/// Pauses the execution of this <see cref="Sequence"/>.
		/// </summary>
		public override void Pause()
		{
			lock (m_synchLock)
			{
				base.Pause ();
			}
		}

		/// <summary>
		/// Stops this <see cref="Sequence"/> after the current control structure has completed execution.
		/// </summary>
		public override void Stop()
		{
			lock (m_synchLock)
			{
				base.Stop();
				// The stop is passed down only in states where the child can still act on it, so a
				// child that is already stopped or completed is not told again.
				if (m_mainFlowControl != null)
					if(m_mainFlowControl.State == TmExecutableState.Running ||
						m_mainFlowControl.State == TmExecutableState.Pausing ||
						m_mainFlowControl.State == TmExecutableState.Paused)
					{
						m_mainFlowControl.Stop();
					}
			}	// synch lock
		}

		/// <summary>
		/// Aborts this <see cref="Sequence"/>, allowing the system to interrupt the current item 
		/// being executed.</summary>
		/// <remarks>If the abort takes effect, the outcome is set to aborted and the sequence 
		/// goes to the stopped state.  If another error occurs, 
		/// <see cref="ITmComponent.SetOutcome">SetOutcome(Outcome.Error)</see> is called and the error is rethrown.</remarks>
		public override void Abort()
		{
			lock (m_synchLock)
			{
				try
				{
					base.Abort();

					// PauseService.Check can throw AbortedException, and the first catch turns
					// that into an Aborted outcome and a Stopped state instead of letting it
					// escape.
					PauseService.Check(this);
	
					if (m_mainFlowControl != null)
						if(m_mainFlowControl.State == TmExecutableState.Running ||
							m_mainFlowControl.State == TmExecutableState.Pausing ||
							m_mainFlowControl.State == TmExecutableState.Paused)
						{
							m_mainFlowControl.Abort();
						}
				}
				catch( AbortedException )
				{
					SetOutcome( Outcome.Aborted );
					TransitionTo( (int)TmExecutableState.Stopped, true );
				}
				catch ( Exception )
				{
					// Any other failure is recorded as Error before being rethrown, so the outcome
					// shows the failure even if the caller swallows the exception.
					SetOutcome( Outcome.Error ); 
					throw;
				}
			}	// synch lock
		}

		/// <summary>
		/// Resumes execution of paused <see cref="Sequence"/>.
		/// </summary>
		public override void Resume()
		{
			lock (m_synchLock)
			{
				base.Resume();
				if( m_mainFlowControl != null && m_mainFlowControl.State == TmExecutableState.Paused)
				{
					// Reset the step request flag from possibly before that we need to do one item:
					m_mainFlowControl.StepRequested = StepRequested;
					StepRequested = StepKind.None;
					m_mainFlowControl.Resume();
				}
			}	// synch lock
		}	// Resume()

		/// <summary>
		/// Obtains the <see cref="Outcome"/> of this <see cref="Sequence"/>.
		/// </summary>
		/// <remarks>Only the outcome of the highest level flow-control object is returned, 
		/// unless this sequence was aborted.</remarks>
		public override Outcome Outcome
		{
			get
			{
				// An Aborted outcome on this sequence takes precedence over the child's outcome,
				// so an abort is not hidden by a pass reported from below.
				if( base.Outcome == Outcome.Aborted )
				{
					return base.Outcome;
				}
				else if( m_mainFlowControl != null )
				{
					return m_mainFlowControl.Outcome;
				}
				else	// The outcome of this Sequence should never be anything else, so return it:
				{
						return base.Outcome;	
				}
			}
		}

		#endregion		
		#region Convenience methods
		
		/// <summary>
		/// Clears the statistics.
		/// </summary>
		private void ClearStatistics()
		{
			m_passingItems = 0;
			m_failingItems = 0;
			m_completedItems = 0;
			m_lastFailingLocator = string.Empty;
			m_firstErrorLocator = string.Empty;
		}

		/// <summary>
		/// Collects the statistics.
		/// </summary>
		private void GatherStatistics( object sender )
		{
			// An error that came from a flow control or a nested sequence is recorded only as the
			// first error location; it is never counted as a failing or passing item.
			if( sender is FlowControl ) // If the error came up through a flow control statement, don't need to log it:
			{
				if( ((FlowControl)sender).Outcome == Outcome.Error 
					&& m_firstErrorLocator.Length == 0 )
				{
					m_firstErrorLocator = ((FlowControl)sender).Locator;
				}
			}
			else if( sender is SequenceItem )
			{
				SequenceItem item = sender as SequenceItem;
				if( item.RunObject is ISequenceControl ) // If the error came up through a sequence control, don't need to log it:
				{
					if( item.Outcome == Outcome.Error 
						&& m_firstErrorLocator.Length == 0 )
					{
						m_firstErrorLocator = item.Locator;
					}
					return;
				}

				switch( item.Outcome )
				{
					case Outcome.Fail:
					// Marginal is counted as failing, and Step is counted as passing.
					case Outcome.Marginal:
					{
						m_failingItems ++;
						m_lastFailingLocator = item.Locator;
						break;
					}
					case Outcome.Pass:
					case Outcome.Step:
					{
						m_passingItems ++;
						break;
					}
					case Outcome.Abandon:
					{
						// Abandoned items are counted here, in the field behind CompletedItems.
						m_completedItems ++;
						break;
					}
					case Outcome.Error:
					{
						// Only the first error is kept; later errors never overwrite it until the
						// statistics are cleared.
						if( m_firstErrorLocator.Length == 0 )
						{
							m_firstErrorLocator = item.Locator;
						}
						break;
					}
					default:
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Gets the number of times this <see cref="Sequence"/> has been completely executed since
		/// it was last cleared.
		/// </summary>
		public int RunCount
		{
			get
			{
				return m_runCount;
			}
		}

		/// <summary>
		/// Gets the number of child tests that Passed so far.
		/// </summary>
		public int PassingItems
		{
			get
			{
				return m_passingItems;
			}
		}

		/// <summary>
		/// Gets the number of child tests that failed so far.
		/// </summary>
		public int FailingItems
		{
			get
			{
				return m_failingItems;
			}
		}

		/// <summary>
		/// Gets the number of child tests that were abandoned so far.
		/// </summary>
		public int CompletedItems
		{
			get
			{
				return m_completedItems;
			}
		}
		/// <summary>
		/// Gets the <see cref="Agilent.TMFramework.ComponentModel.SequenceItem.Locator"/>
		/// of the last failing sequence.
		/// </summary>
		public string LastFailingLocator
		{
			get
			{
				return m_lastFailingLocator;
			}
		}
		
		/// <summary>
		/// Gets or sets the <see cref="Agilent.TMFramework.ComponentModel.SequenceItem.Locator"/> 
		/// of the first error in the sequences.
		/// </summary>
		public string FirstErrorLocator
		{
			get
			{
				return m_firstErrorLocator;
			}
			set
			{
				// A setter is provided here, so a caller can reset or pre-set the first error
				// locator; a non-empty value stops later errors from being recorded.
				m_firstErrorLocator = value;
			}
		}
		#endregion
	}
}
