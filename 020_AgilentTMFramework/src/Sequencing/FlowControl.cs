using System.Runtime.CompilerServices;
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;

using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.Configuration;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Summary description for FlowControl.
	/// </summary>
	public class FlowControl : SequenceExecutable, ISequenceControl
	{
		private Sequence m_root;
		private static ThresholdPolicySwitch s_stopOnFailCountSwitch = new ThresholdPolicySwitch("Sequencing", "Stop On Fail Count");
		private string m_runPolicy = string.Empty;
		protected object m_synchLock = new object();
		protected const string s_itemSequenceName = "Items";
		protected const int s_startItemIndex = 0;
		private int m_flowControlDisposeCount = 0;
		private int m_nextSequenceItemIndex = 0;
		private SequenceItemCollection m_currentSequence = null;
		protected string m_currentSequenceName = string.Empty;
		private SequenceItem m_currentSequenceItem = null;
		protected SortedList m_sequences = new SortedList();

		#region CONSTRUCTORS
		/// <summary>
		/// Creates a FlowControl
		/// </summary>
		public FlowControl(IContainer container): base(container)
		{
			AddItemLists();
		}

		/// <summary>
		/// Creates a FlowControl
		/// </summary>
		public FlowControl():base()
		{
			AddItemLists();
		}

		#endregion

		public override string ToString()
		{
			return ReportingName + ".Run()";
		}
        /// <summary>
        /// Property to access the root sequence or stop processing.
        /// </summary>
        public Sequence Root
        {
            get
            {
                return m_root;
            }
            set
            {
                m_root = value;
            }
        }

		/// <summary>
		/// This special flag indicates whether the sequence should stop 
		/// running when the number of failed SequenceItems exceeds a preset count.
		/// </summary>
		static protected bool NoStopOnFail
		{
			get
			{
				return s_stopOnFailCountSwitch.HasNoThreshold;
			}
		}

		/// <summary>
		/// This special count indicates the number of failed SequenceItems that can occur
		/// before the sequence will be called to stop.		
		/// </summary>
		static protected int StopOnFailCount
		{
			get
			{
				return s_stopOnFailCountSwitch.Threshold;
			}
		}

        public string RunPolicy
        {
            set 
            {
                m_runPolicy = value;
            }
            get 
            {
                return m_runPolicy;
            }
        }

		public static string CallSummary(string flowName, PropertyDescriptorCollection properties)
		{
			return flowName + ".Run()";
		}
		
		#region SEQUENCE ITEM LISTS

		virtual protected void AddItemLists() { AddItemLists(FlowControlItemListNames); }

		protected void AddItemLists(string[] itemListNames)
		{
			foreach (string name in itemListNames)
			{
				m_sequences[name] = new SequenceItemCollection();
			}
		}

		/// <summary>
		/// Returns the names of the flow ControlSequence item lists, ie. "Items".
		/// </summary>
		static public string[] FlowControlItemListNames
		{
			get
			{
				return new string[] {s_itemSequenceName};
			}
		}

		#endregion

		#region TMExecutable INTERFACE

		///<summary>
		/// publishes the current sequence name and its outcome, 
		/// and publishes the current outcome
		///</summary>
		override protected void UserPublishResult()
		{
			// The outcome is replaced by its published form, so Indeterminate is stored as Fail
			// before the end record is opened.
			SetOutcome(PublishedOutcome());
			
			base.UserPublishResult();
		}

        public override void Stop()
        {
            base.Stop();

            // A running child flow control forwards the stop to its own current item, so this
            // method returns without touching m_currentSequenceItem.
            if (m_currentChildFlowControl != null)
            {
                if (m_currentChildFlowControl.State == TmExecutableState.Running ||
                    m_currentChildFlowControl.State == TmExecutableState.Paused ||
                    m_currentChildFlowControl.State == TmExecutableState.Stopping)
                {
                    m_currentChildFlowControl.Stop();
                    return;
                }
            }

            ITmExecutable exe = null;
            if (m_currentSequenceItem != null)
            {
                exe = m_currentSequenceItem.RunObject as ITmExecutable;
            }
            if (exe != null)
            {
                if (exe.State == TmExecutableState.Stopping ||
                    exe.State == TmExecutableState.Paused ||
                    exe.State == TmExecutableState.Running)
                {
                    exe.Stop();
                }
            }
        }

        public override void Abort()
        {
            base.Abort();
            
            // Uses the same delegation rule as Stop: a live child flow control owns the abort of
            // the current item.
            if (m_currentChildFlowControl != null)
            {
                if (m_currentChildFlowControl.State == TmExecutableState.Running ||
                    m_currentChildFlowControl.State == TmExecutableState.Paused ||
                    m_currentChildFlowControl.State == TmExecutableState.Stopping)
                {
                    m_currentChildFlowControl.Abort();
                    return;
                }
            }

            ITmExecutable exe = null;
            if (m_currentSequenceItem != null)
            {
                exe = m_currentSequenceItem.RunObject as ITmExecutable;
            }
            if (exe != null)
            {
                if (exe.State == TmExecutableState.Stopping ||
                    exe.State == TmExecutableState.Paused ||
                    exe.State == TmExecutableState.Running)
                {
                    exe.Abort();
                }
            }
        }

		override public void Pause()
		{
			bool locked = false;

			// use in/below contexts where synchronization is needed
			try
			{
				// The flag makes sure Exit runs only when Enter succeeded. Pause and Resume share
				// this lock, so they never interleave.
				Monitor.Enter(m_synchLock);
				locked = true;

                // The early return stops a second Pause, for example from
                // SequenceItemEventListener, from pausing the base twice.
                if (State == TmExecutableState.Paused)
                    return;

				base.Pause();

				// take current item (if child seq control, will handle any toplevels)
				ITmExecutable exe = null;
				if (m_currentSequenceItem != null)
				{
					exe = m_currentSequenceItem.RunObject as ITmExecutable;
				}
				if (exe != null)
				{
					if (exe.State == TmExecutableState.Running)
					{
						exe.Pause();
					}
				}
			}
			finally
			{
				if (locked == true)
					Monitor.Exit(m_synchLock);	
			}
		}

		override public void Resume()
		{
			bool locked = false;

			// use in/below contexts where synchronization is needed
			try
			{
				Monitor.Enter(m_synchLock);
				locked = true;

				base.Resume();

				if (m_currentChildFlowControl != null)
				{
					// The step request is copied down before resuming, so a single step reaches
					// the nested level that is actually executing.
					m_currentChildFlowControl.StepRequested = StepRequested;
					m_currentChildFlowControl.Resume();
				}
				else
				{
					ITmExecutable exe = null;
					if (m_currentSequenceItem != null)
					{
						exe = m_currentSequenceItem.RunObject as ITmExecutable;
					}
					if (exe != null)
					{
						// Only items in the Paused or Stopping state are resumed here. Any other
						// state is left as it is.
						if (exe.State == TmExecutableState.Paused ||
							exe.State == TmExecutableState.Stopping)
						{
							if (exe is SequenceExecutable)
							{
								((SequenceExecutable)exe).StepRequested = StepRequested;
							}
							exe.Resume();
						}
					}
				}
			}
			finally
			{
				if (locked == true)
					Monitor.Exit(m_synchLock);	
			}
		}

		#endregion

		#region GENERIC CLEAR & DISPOSE LOGIC
		/// <summary>
		/// override the user clear to clear the current sequence item, etc
		/// </summary>
		/// <param name="toUnassembled">True if clear to unassembled, else false and must clear to executed only.</param>
		override protected void UserClear(bool toUnassembled)
		{
			// All run position state is reset, so the next run starts from nothing until
			// SetStartPoint is called.
			m_currentSequence = null;
			m_nextSequenceItemIndex = 0;
			m_currentSequenceName = string.Empty;
			m_currentSequenceItem = null;
			m_currentChildFlowControl = null;
			foreach(DictionaryEntry d in Sequences)
			{
				SequenceItemCollection itr = (SequenceItemCollection)d.Value;
				foreach (SequenceItem item in itr)
				{
					// Only items that are Unassembled or Disposed get cleared. Items in any other
					// state are left untouched.
					if ((item.State == TmExecutableState.Unassembled || 
						item.State == TmExecutableState.Disposed))
					{
						item.Clear();
					}
				}
			}
			
			base.UserClear(toUnassembled);
		}

		/// <summary>
		/// override the clear outcome to reset succeeding sequences and stop outcomes
		/// </summary>
		override protected void UserClearOutcome()
		{
			// Item outcomes are cleared only after this control has reached at least Executed.
			if (State >= TmExecutableState.Executed)
			{
				foreach(DictionaryEntry d in Sequences)
				{
					SequenceItemCollection itr = (SequenceItemCollection)d.Value;
					foreach (SequenceItem item in itr)
					{
						item.ClearOutcome();
					}
				}
			}
		}

		/// <summary>
		/// Dispose the items, child and sequence objects
		/// use only at the end of consumption!
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// try to prevent reentrant dispose
			if (Interlocked.Increment(ref m_flowControlDisposeCount) != 1)
				return;

			if (disposing && (Sequences != null))
			{
				// dispose sequenceItems
				foreach(DictionaryEntry d in Sequences)
				{
					SequenceItemCollection itr = (SequenceItemCollection)d.Value;
					foreach (SequenceItem item in itr)
						item.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region PUBLIC PROPERTIES

		/// <summary>
		/// The name of the current SequenceItems lists
		/// </summary>
		public string CurrentSequenceName
		{
			get
			{
				return m_currentSequenceName;
			}
		}

		/// <summary>
		/// Gets the current SequnceItem in the current list
		/// </summary>
		public SequenceItem CurrentSequenceItem
		{
			get
			{
				if (m_currentChildFlowControl != null)
					return m_currentChildFlowControl.CurrentSequenceItem;

				return m_currentSequenceItem;
			}
		}

		/// <summary>
		/// Determines whether the current item is the last on the current list
		/// </summary>
		protected virtual bool SequenceListDone()
		{
			if(m_currentSequence == null)
				return true;

			// Index Count is still "not done". GetNextSequenceItem then returns null at that
			// index, and the null item is skipped by ItemShouldRun. Example: with Count 3, indexes
			// 0 to 3 are not done and 4 is done.
			if (m_nextSequenceItemIndex < 0 || m_nextSequenceItemIndex > m_currentSequence.Count)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Gets the next SequenceItem in the Current list.
		/// </summary>
		/// <returns>The Next in Line</returns>
		protected SequenceItem GetNextSequenceItem()
		{ 
			try
			{
				//increment to the next SequenceItem
				//set the current SequnceItem to the current count
				//return the next SequenceItem
				m_currentSequenceItem = null;
				

				// m_currentSequenceItem is nulled first, so a finished list leaves no stale
				// current item for Stop, Abort or Pause.
				if (m_currentSequence == null)
					return(null);

				if(m_nextSequenceItemIndex >= m_currentSequence.Count)
					return(null);
				
				m_currentSequenceItem = m_currentSequence[m_nextSequenceItemIndex];
				m_nextSequenceItemIndex++;
			
				return m_currentSequenceItem; 
			}
			catch(ArgumentOutOfRangeException)
			{
				return null;
			}
		}

		#endregion

		#region PUBLIC METHODS
		/// <summary>
		/// This method can be used to view the sequences instead of having to do it
		/// in the in the child class.
		/// </summary>
		public SortedList Sequences
		{
			get
			{
				return m_sequences;
			}
		}

		/// <summary>
		/// This method can be used to set the starting place within a sequence
		/// without having to do it in the in the child class.
		/// </summary>
		virtual protected void SetStartPoint(string sequenceName, int itemIndex)
		{
			m_currentSequenceName = sequenceName;
			m_currentSequence = (SequenceItemCollection)Sequences[sequenceName];
			m_nextSequenceItemIndex = itemIndex;
		}

		
		/// <summary>
		/// Provided to facilitate single-SequenceItem execution 
		/// </summary>
		virtual protected void RunFromItem(string sequenceName, int itemIndex)
		{
		}

		/// <summary>
		/// Sets the IsSelected flags of all the items in the requested Sequence to true.
		/// </summary>
		public void SelectAll(string sequenceName)
		{
			SequenceItemCollection SequenceItems = (SequenceItemCollection)Sequences[sequenceName];

			if (SequenceItems != null)
			{
				foreach (SequenceItem item in SequenceItems)
				{
					item.Selected = true;
				}
			}
		}

		/// <summary>
		/// Sets the IsSelected flags of all the items in all Sequences to true.
		/// </summary>
		public void SelectAll()
		{
			foreach (DictionaryEntry list in Sequences)
			{
				SequenceItemCollection SequenceItems = (SequenceItemCollection)list.Value;

				foreach (SequenceItem item in SequenceItems)
				{
					item.Selected = true;
				}
			}
		}

		/// <summary>
		/// Clears the IsSelected flags of all items in the requested Sequence.
		/// </summary>
		public void UnselectAll(string sequenceName)
		{
			SequenceItemCollection SequenceItems = (SequenceItemCollection)Sequences[sequenceName];

			if (SequenceItems != null)
			{
				foreach (SequenceItem item in SequenceItems)
				{
					item.Selected = false;
				}
			}
		}

		protected void CleanupFromItem(string sequenceName, int itemStartIndex)
		{
			// Get the request sequence.
			// Get the Sequence Items for that sequce and cleanup

			SequenceItemCollection Sequence = (SequenceItemCollection)m_sequences[sequenceName];

			if (Sequence == null)
				return;

			// Cleanup in reverse order
			Stack allComponents = new Stack();
			ITmComponent tmComponent = null;
			// Items are pushed in list order and popped in reverse, so later items are cleaned up
			// first. Example: items 2,3,4 are cleaned as 4,3,2.
			for(int i=itemStartIndex; i<Sequence.Count; i++)
			{
				SequenceItem si = Sequence[i];
				tmComponent = si.RunObject as ITmComponent;
				
				// only want to cleanup items that were executed and are not cleaned up yet
				if ((tmComponent != null) && tmComponent.State != TmComponentState.UnAssembled && tmComponent.State != TmComponentState.Cleanedup)
				{
					allComponents.Push(tmComponent);
				}
			}

			while (allComponents.Count > 0)
			{
				tmComponent = (ITmComponent)allComponents.Pop();
				// State is checked again at pop time, because cleaning up a later item may change
				// an earlier item's state.
				if (tmComponent.State != TmComponentState.UnAssembled && tmComponent.State != TmComponentState.Cleanedup)
				{
					tmComponent.Cleanup();
				}
			}
		}

		/// <summary>
		/// Clears the IsSelected flags of all items in all Sequences.
		/// </summary>
		public void UnselectAll()
		{
			foreach (DictionaryEntry list in Sequences)
			{
				SequenceItemCollection SequenceItems = (SequenceItemCollection)list.Value;

				foreach (SequenceItem item in SequenceItems)
				{
					item.Selected = false;
				}
			}
		}

		#endregion

		#region OUTCOME

		virtual protected Outcome ItemOutcomeImpact(Outcome itemOutcome, Outcome currentSeqOutcome)
		{
			// Pass, Fail and the outcomes between them keep the greater (worse) of item and
			// sequence outcome within the enum order. Indeterminate, an item that did not run
			// (unselected or disabled), and one that ran without settling an outcome (reported as
			// Canceled, e.g. a method call), leave the sequence outcome as it was. Stopped resets the
			// outcome to Indeterminate, which PublishedOutcome then reports as Fail. Anything
			// unknown counts as Aborted.
			switch (itemOutcome) 
			{
				case (Outcome.Pass):
				case (Outcome.PassWithCals):
				case (Outcome.PassWithSelfCorr):
				case (Outcome.ConditionalPass):
				case (Outcome.Marginal):
				case (Outcome.Fail):
					return(itemOutcome > currentSeqOutcome ? itemOutcome : currentSeqOutcome);

				case (Outcome.Indeterminate):
				case (Outcome.None):
				case (Outcome.NotRun):
				case (Outcome.Canceled):
					return (currentSeqOutcome);

				case (Outcome.Stopped):
					return (Outcome.Indeterminate);

				case (Outcome.Aborted):
				default:
					return (Outcome.Aborted);
			}
		}

		/// <summary>
		/// Computes the outcome to publish, considering reserved-for-internal outcomes
		/// </summary>
		virtual protected Outcome PublishedOutcome()
		{
			// Indeterminate is kept for internal use and is never published; it becomes Fail.
			if (Outcome == Outcome.Indeterminate)
				return Outcome.Fail;

			return Outcome;
		}

        /// <summary>
        /// Allows override so that inheritors can set outcome on the basis of items being stopped, as 
        /// oppossed to naturally ending idle
        /// </summary>
		virtual protected void SetOutcomeOnStop()
		{
		}
		#endregion

		#region STATE CONTROL
		virtual protected void RunSequenceItem(SequenceItem seqItem)
		{
			try
			{
				if(!ItemShouldRun(seqItem))
				{
					return;
				}

				// The break check runs before the step request is copied, so a pause at a
				// breakpoint happens before the item starts.
				BreakCheck(seqItem.BreakEnabled);

				seqItem.StepRequested = StepRequested;

				seqItem.Run();

				// sequence item run happily -- make sure pub outcome is valid 
				if (SequenceExecutable.PublishingLevel == ResultsLevel.None && 
					seqItem.Outcome != Outcome.Fail && seqItem.Outcome != Outcome.Pass)
				{
					throw new ArgumentException(string.Format("Unpublished outcome cannot be '{0}'.", seqItem.Outcome.ToString()));
				}

				PauseService.Check(this);
			}
			catch (Exception e)
			{
				// The exception chain is unwrapped to its innermost cause, so an abort or stop
				// wrapped by other layers is still recognised.
				Exception propRoot = e;
				while (propRoot.InnerException != null)
					propRoot = propRoot.InnerException;

				if (propRoot is AbortedException ||
					propRoot is System.Threading.ThreadAbortException ||
					propRoot is StoppedException)
				{
					// if we are being aborted, this might be what we see here, so just fail now
					// could cause problems on user-detritus-cleanup, but those maybe don't want to
					// run after abort, hmm...
					SetOutcome(Outcome.Aborted);
					// The innermost exception is rethrown as it is, which discards its wrappers
					// and the original stack trace.
					throw propRoot;
				}

				throw new ArgumentException(
					string.Format("Exception caught in '{0}' while attempting to run item '{1}'", ReportingName, seqItem.ReportingName),
					e);
			}
		}

		virtual protected bool ItemShouldRun(SequenceItem item)
		{
			if (item == null)
			{
				return(false);
			}

			if (item.Enabled && item.Selected)
			{
				return(true);
			}

			return(false);
		}

		virtual protected bool StopNow(Outcome seqOutcome, TmExecutableState seqState)
		{
			bool stopNow = false;

			if(SequenceListDone())
			{
				return(true);
			}

			PauseService.Check(this);

			// The check is skipped when no Root is set. Otherwise the run stops once Root's
			// failing item count reaches the threshold; equality is enough.
			if (!NoStopOnFail && Root != null && 
				Root.FailingItems >= StopOnFailCount)
			{
				stopNow = true;
			}

			switch(seqOutcome)
			{
				case(Outcome.Aborted):
				case(Outcome.Stopped):
					stopNow = true;
					break;
					
				default:
					break;
			}
			// when running the state is something else, but when stopping, the state can go to executed,
			// which causes the FlowControl to run a step, which is bad ... catch it before that happens
			if (State < TmExecutableState.Running || State >= TmExecutableState.Previewed)
				stopNow = true;
			
			if(stopNow)
			{
				// Clearing the step request keeps a pending step from carrying into the next run.
				StepRequested = StepKind.None;
			}

			return(stopNow);
		}

		#endregion

		#region ADD SEQUENCE ITEMS
		
		/// <summary>
		/// Adds a SequenceItem to the specified Item SequenceItem list.
		/// </summary>
		public void AddSequenceItem(string itemListName, SequenceItem sequenceItem)
		{
			// get the specified sequence item list
			SequenceItemCollection list = (SequenceItemCollection)m_sequences[itemListName];

			// and if not null, and the item is not null, then add the item
			if (list!=null && sequenceItem!=null)
			{
				list.Add(sequenceItem);
				// Every added item is subscribed, so its state changes are relayed through
				// SequenceItemEventListener.
				sequenceItem.ChildStateChanged += new TmExecutableChildStateChangeEventHandler(SequenceItemEventListener);
			}
		}
        
		public void ReplaceSequenceItemList(string itemListName, SequenceItemCollection newList)
		{
			if ((newList == null) || (itemListName == null) || (itemListName.Length == 0))
				return;
			
			// if there's an old list, remove its event subscribes, clear its members
			SequenceItemCollection oldList = (SequenceItemCollection)m_sequences[itemListName];
			if (oldList != null)
			{
				foreach (SequenceItem item in oldList)
					item.ChildStateChanged -= new TmExecutableChildStateChangeEventHandler(SequenceItemEventListener);
				// Unsubscribing before clearing the old list stops detached items from still
				// raising events into this control.
				oldList.Clear();
			}
			
			m_sequences[itemListName] = newList;
			// add events for each member of the new list
			foreach (SequenceItem item in newList)
				item.ChildStateChanged += new TmExecutableChildStateChangeEventHandler(SequenceItemEventListener);
		}

		#endregion

		#region CHILD FLOWCONTROLS

		///<summary> registers child flow control state changed events </summary>
        protected void RegisterChildFlowControlEvents(FlowControl childFlowControl)
		{
			if (childFlowControl == null)
				return;

			childFlowControl.StateChanged += new TmExecutableStateChangeEventHandler(ChildFlowControlEventListener);
		}

		/// <summary> unregisters child flow control state changed events </summary>
		protected void UnregisterChildFlowControlEvents(FlowControl childFlowControl)
		{
			if (childFlowControl == null)
				return;

			childFlowControl.StateChanged -= new TmExecutableStateChangeEventHandler(ChildFlowControlEventListener);
		}

		/// <summary>
		/// Event listener passing a child flow control's state change event to 
		/// our main contructor object.
		/// </summary>
		protected void ChildFlowControlEventListener(object sender, TmExecutableStateChangeEventArgs e)
		{
			if (m_childStateChanged != null)
			{
				m_childStateChanged(this, new TmExecutableChildStateChangeEventArgs((TmExecutable)sender, e.PreviousState, e.State));
			}
			TmExecutableChildEventListener(sender, e);
		}

		private FlowControl m_currentChildFlowControl = null;

		/// <summary>
		/// Helper method to serial flow control child flow controls.  Runs a child flow control.
		/// </summary>
		protected void RunChildSerialFlowControl(SerialFlowControl childFlowControl, string itemListName)
        {
            m_currentSequenceName = itemListName;
			m_currentChildFlowControl = childFlowControl;
			childFlowControl.StepRequested = StepRequested;

			PolicyOverride over = null;
			try
			{
				// An empty RunPolicy means no override. When an override is made, it is reset in
				// the finally block even if the child throws.
				if (RunPolicy != string.Empty)
					over = new PolicyOverride(RunPolicy, true);

				childFlowControl.Run();
			}
			finally
			{
				if (over != null)
					over.Reset();
			}

			// If the child throws, these fields are not reset, and Stop and Abort keep delegating
			// to that child until UserClear runs.
			m_currentChildFlowControl = null;
            m_currentSequenceName = string.Empty;
        }

		/// <summary>
		/// Helper method to serial flow control child flow controls.  Clears a child flow control.
		/// </summary>
		protected void ClearChildSerialFlowControl(SerialFlowControl childFlowControl)
		{
			if (childFlowControl != null)
			{
				if ((childFlowControl.State == TmExecutableState.Unassembled) ||
					(childFlowControl.State == TmExecutableState.Disposed))
				{
					childFlowControl.Clear();
				}
			}
		}
		#endregion

		private void BreakCheck(bool breakStatus)
		{
			// The break flag is ignored while stepping out. Stepping Into or Over pauses before
			// every item, breakpoint or not.
			if ((breakStatus && (StepRequested != StepKind.OutOf)) || (StepRequested==StepKind.Into) || (StepRequested==StepKind.Over))
			{
				Pause();
				PauseService.Check(this);
			}

		}

		override protected void PauseCompleted(object sender, PauseCompleteEventArgs e)
		{
			// A finished step pause uses up the step request, so the run does not pause again at
			// the next item unless asked.
			if (e.CompletedRequest == PausePointKind.Step && StepRequested != StepKind.None)
			{
				StepRequested = StepKind.None;
			}
			base.PauseCompleted(sender, e);
		}

		/// <summary>
		/// Event listener passing a sequence item's state change event to 
		/// our main contructor object.
		/// </summary>
		protected void SequenceItemEventListener(object sender, TmExecutableChildStateChangeEventArgs e)
		{
			if (m_childStateChanged != null)
			{
				m_childStateChanged(sender, e);
			}

			// need to be able to pause when someone steps child executables during our run
			// (while Pausing, the generic listener below acknowledges the paused child instead)
			if (e.State == TmExecutableState.Paused &&
				State != TmExecutableState.Paused && State != TmExecutableState.Pausing)
			{
				Pause();
				return;
			}

			// generic listener
			TmExecutableStateChangeEventArgs args = new TmExecutableStateChangeEventArgs(e.PreviousState, e.State);
			TmExecutableChildEventListener(sender, args);
		}

		#region CHILD STATE CHANGE

		/// <summary>
		/// implement the child state change
		/// </summary>
		private event TmExecutableChildStateChangeEventHandler m_childStateChanged;

		/// <summary>
		/// This is the child-state-changed interface
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]  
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
	}
}
