using System;
using System.Security.Permissions;
using System.Threading;

using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.ComponentModel.Utility;
using System.Runtime.CompilerServices;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// In-process item instance that is run in&nbsp;a&nbsp;Sequence.
	/// </summary>
    public class SequenceItem : MarshalByRefObject, IDisposable
    {

        #region "m_genlock"

        // This is for general use for member synchronization issues.

        protected object m_synchLock = new object();

        #endregion // "m_genlock"

        #region "ReportingName"

        private string m_locator;
        private string m_reportingName;

        #endregion

        #region "AutoCleanup"

        private bool m_autoCleanup = true;

        #endregion

        #region "RunObject"

        private bool m_assemblyNeeded = true;
        private object m_runObject = null;

        #endregion

        #region "StepRequested"

        private StepKind m_stepRequest = StepKind.None;

        #endregion

        /// <summary>
        /// SequenceItem constructor: initializes data members.
        /// </summary>
        public SequenceItem()
        {
            // Locator starts equal to the reporting name, the runtime type's full name, so both
            // are non-empty before anything assigns them.
            m_reportingName = GetType().ToString();
            m_locator = m_reportingName;
        }

        public override string ToString()
        {
            // State and Outcome read through the run object when it is executable, so the text
            // shows the run object's values rather than the item's own fields.
            string text = string.Format("{0} State = '{1}', Outcome = '{2}'", ReportingName, State.ToString(), Outcome.ToString());
            return text;
        }

        #region "AutoCleanup"
        /// <summary>
        /// When running multiple SequenceItems, it's possible for one item to throw
        /// an exception before starting the next item.  When this happens, the first item
        /// won't have a chance to cleanup and it will be left in a Failure state.
        /// If this happens and AutoCleanup is true, the last TmExecutable item in the
        /// atomic sequence will clean up the failed state.
        /// AutoCleanup is on by default and you have to write code to break the
        /// SequenceItems down into separate, atomic Sequence instances in order to run
        /// them without a clean-up.
        /// Like: flow.Sequences[SequenceLabels.MAIN][0].AutoCleanup = false;
        /// </summary>
        public bool AutoCleanup
        {
            get
            {
                return m_autoCleanup;
            }
            set
            {
                m_autoCleanup = value;
            }
        }
        #endregion // "AutoCleanup"


        #region "ReportingName"
        public string Locator
        {
            get
            {
                return m_locator;
            }
            set
            {
                m_locator = value;
            }
        }

        /// <summary>
        /// Name which will appear in reports (e.g. results data records).
        /// </summary>
        public string ReportingName
        {
            get
            {
                return m_reportingName;
            }
            set
            {
                m_reportingName = value;
            }
        }
        #endregion // "ReportingName"

        /// <summary>
        /// Because the Run Object might not be constructed upon deserialize, we need to make
        /// sure it's assembled before running it.  This flag is true upon construction and deserialization.
        /// We record that in the component model state so we know we've already done any construction
        /// that needs to happen after the item instance is transferred as a serialized object to a test executor server.
        /// </summary>
        public bool AssemblyNeeded
        {
            get
            {
                return m_assemblyNeeded;
            }

			// Once set to true, you can't unset the AssemblyNeeded flag, except by calling Assemble.
            set
            {
                // Assigning false is silently ignored; only ResetAssemblyNeeded clears the flag,
                // so a caller cannot skip assembly by writing the property.
                if ( value )
                {
                    m_assemblyNeeded = true;
                }
            }
        }

        protected void ResetAssemblyNeeded()
        {
            m_assemblyNeeded = false;
        }

        /// <summary>
        /// Derived classes implement this UserRun function instead of the SequenceItem-provided Run function.
        /// The UserRun function can expect that the RunObject will not be null and will implement ITmExecutable.
        /// If the derived run function uses an object to which the RunObject points, the derived class will need to change
        /// the pointer type from object or TmExecutable to the required type.
        /// 
        /// For example, if you define PMeasure as a TmExecutable, and PoisonedPill as a SequenceExecutable,
        /// the runner's code will look something like the following example, for InstrumentItem.  One can see that
        /// the variable m_runObject, as provided by SequenceItem, points to objects requiring type casts because it
        /// is just an object.
        /// 
        ///	   PMeasure PMeas = m_runObject as PMeasure;
        ///
        ///	   SampleData data = PMeas.Run(Model.Parameters,result);
        /// 
        ///    results = new Cal_SampleResult();
        ///    data.GetData(results);
        /// 
        /// If the PoisonedPill were intended to be used as an Item in a Sequence run by a flow, the syntax would be more like the
        /// following:
        /// 
        ///	   m_runObject = (PoisonedPill)PPill;
        /// 
        ///	   base.UserRun();      // runs the PoisonedPill, which runs the flow.
        /// 
        /// </summary>
        protected virtual void UserRun()
        {
            try
            {
				// A run object that is not ITmExecutable makes the run a no-op, leaving the
				// outcome at Started so Run turns it into Canceled.
				ITmExecutable runObject = m_runObject as ITmExecutable;
				if (runObject == null) 
				{
					return;
				}

                // The pending step request is handed to a sequence executable before it runs, then
                // cleared here so it applies to one run only.
                if ( runObject is SequenceExecutable)
                {
					((SequenceExecutable) runObject).StepRequested = StepRequested;
                }
                StepRequested = StepKind.None;
                runObject.Run();
            }
            catch (Exception ex)
            {
                // Every failure is rewrapped with the item's reporting name; the original
                // exception stays reachable as the inner exception.
                throw new ArgumentException(string.Format("Exception caught while Running {0}", m_reportingName), ex);
            }
        }

        private bool Assemble()
        {
            // Assembly runs once per construction or deserialization; later runs skip straight to
            // true until AssemblyNeeded is set again.
            if (AssemblyNeeded)
            {
                ItemState = TmExecutableState.Assembling;

                if ( UserAssemble() )
                {
                    // The cleanup choice is pushed into the run object only after a successful
                    // assemble, since UserAssemble may have just created it.
                    TmExecutable tmExecutable = RunObject as TmExecutable;
                    if ( tmExecutable != null )
                    {
                        tmExecutable.AutoCleanup = AutoCleanup;
                    }
                    // The flag is cleared only on success, so a failed assemble is retried on the
                    // next Run.
                    ResetAssemblyNeeded();
                    ItemState = TmExecutableState.Assembled;
                    return(true);
                }
                else
                {
                    ItemOutcome = Outcome.Error;
                    // Failure leaves the item Interactive with an Error outcome and Run returns
                    // without throwing.
                    ItemState = TmExecutableState.Interactive;	// Force the Item State to change to trip off progess updates.
                    return(false);
                }
            }
            return(true);
        }

        /// <summary>
        /// Default assembly always succeeds; an override returning false stops the run without an
        /// exception.
        /// </summary>
        protected virtual bool UserAssemble()
        {
            // This function is called right before a Sequence draws each Item out of the Sequence to run it. 
            // In this override, the item can set up its run-time state in case it was just unserialized.
            return(true);
        }

        /// <summary>
        /// Run the item. Component State will be left at Completed when the run succeeds,
        /// otherwise it will be left at Interactive.  After calling Run, call Clear and then
        /// run again, if needed.
        /// </summary>
        public void Run()
        {
            // Checked outside the lock, so a Dispose racing with this call is not excluded by it.
            if (m_disposeCount > 0)
            {
                throw new ObjectExposeException("Run called after disposing the sequence item.");
            }

            // Only one Run at a time per item; the same lock is not taken by Clear, ClearOutcome
            // or Dispose.
            lock (m_synchLock)
            {
                try
                {
                    if (!Assemble())
                    {
                        return;
                    }

                    ITmComponent runObjectAsComponent = m_runObject as ITmComponent;

                    if (runObjectAsComponent != null)
                    {
                        // The item's names are copied down only where the run object has none, so
                        // names set on the run object win.
                        if (runObjectAsComponent.ReportingName == null || runObjectAsComponent.ReportingName.Length == 0)
                        {
                            runObjectAsComponent.ReportingName = m_reportingName;
                        }
                        // A locator equal to the run object's bare type name counts as unset, so
                        // it is replaced too.
                        if (runObjectAsComponent.Locator == null || runObjectAsComponent.Locator.Length == 0 || runObjectAsComponent.Locator == runObjectAsComponent.GetType().Name)
                        {
                            runObjectAsComponent.Locator = m_locator;
                        }
                    }

                    ItemOutcome = Outcome.Started;
                    ItemState = TmExecutableState.Running;
                    UserRun();

                    // If nothing during the run settled an outcome, it is reported as Canceled
                    // instead of staying Started.
                    if (ItemOutcome == Outcome.Started)
                    {
                        ItemOutcome = Outcome.Canceled;
                    }

                    if ( RunObject is SequenceExecutable )
                    {
                        ((SequenceExecutable)RunObject).StepRequested = StepKind.None;
                    }
					// Completing is set before Completed so listeners always see a state change,
					// even when the previous state already looked final.
					ItemState = TmExecutableState.Completing;	// Force Item State change to trip off progress updates.
                    ItemState = TmExecutableState.Completed;
                }

            // Error occurred.

                catch (Exception)
                {
                    // On failure the item ends Interactive with Error, and the exception is
                    // rethrown so the calling flow can react.
                    ItemOutcome = Outcome.Error;
					ItemState = TmExecutableState.Completing;	// Force Item State change to trip off progress updates.

					ItemState = TmExecutableState.Completed;
					ItemState = TmExecutableState.Interactive;	// So the error shows in the UI.
                    throw;
                }
            }
        }

        #region "StepRequest"
        public StepKind StepRequested
        {
            get
            {
                return m_stepRequest;
            }

            set
            {
                m_stepRequest = value;
            }
        }
        #endregion // StepRequest

        #region "Outcome"
        /// <summary>
        /// Decribes the result of the item:  None, Started, Canceled, Passed, Failed, Warning, or Error.
        /// </summary>
        public virtual Outcome Outcome
        {
            get
            {
                // When the run object is executable its outcome hides ItemOutcome entirely, so
                // values written to ItemOutcome are then not visible here.
                ITmExecutable tmExecutable = m_runObject as ITmExecutable;
                if (tmExecutable != null)
                {
                    return (tmExecutable.Outcome);
                }
                return (m_itemOutcome);
            }
        }

        private Outcome m_itemOutcome = Outcome.None;

        protected Outcome ItemOutcome
        {
            get
            {
                return m_itemOutcome;
            }
            set
            {
                m_itemOutcome = value;
            }
        }
        #endregion // Outcome

        #region "State"
		/// <summary>
		/// State of the Sequence Item. This is effectively mirrored from the Item's RunObject (executable) state, when the RunObject is TmExecutable.
		/// </summary>
        public TmExecutableState State
        {
            get 
			{ 
				// The state lives only in the RunObject when the RunObject is TmExecutable.
				if (RunObject != null && RunObject is TmExecutable) 
				{
					return (((TmExecutable)RunObject).State);
				} 
				else 
				{
					return (m_itemState);
				}
			}
        }

        private TmExecutableState m_itemState = TmExecutableState.None;

        /// <summary>
        /// Mirrors Run State of the item's RunObject, when the RunObject is ITmExecutable.
        /// </summary>
        protected TmExecutableState ItemState
        {
            get
            {
                return m_itemState;
            }
            set
            {
                TmExecutableState oldState = m_itemState;
                m_itemState = value;
                // The item raises its own change only when no TmExecutable run object exists;
                // otherwise that object's StateChanged event is forwarded instead, avoiding
                // duplicate notifications.
                if (m_childStateChanged != null)
                {
					// This check potentially creates a hole in which our State doesn't show up
					// in the child state change (should never happen though)
					// Broadcast our changes from TmExecutableStateChange.
                    if (RunObject == null || !(RunObject is TmExecutable))
                    {
                        m_childStateChanged(this, new TmExecutableChildStateChangeEventArgs(null, oldState, m_itemState));
                    }
                }
            }
        }
        #endregion // State

        #region "Clear"
        /// <summary>
        /// Leaves the item runnable without assembling it.
        /// </summary>
        public void Clear()
        {
            ItemState = TmExecutableState.Clearing;
            ItemOutcome = Outcome.None;

            // Both branches call the same Clear, so any ITmComponent run object is cleared.
            if (RunObject != null && RunObject is ITmExecutable)
            {
                ((ITmComponent)RunObject).Clear();
            }
            else if (RunObject != null && RunObject is ITmComponent)
            {
                ((ITmComponent)RunObject).Clear();
            }
            UserClear();
            // Clear always ends in Assembled, even when the item was never assembled;
            // AssemblyNeeded is left untouched.
            ItemState = TmExecutableState.Assembled;	// Put it back into an Assembled state.
        }

        protected virtual void UserClear()
        {
        }
        #endregion

        #region "ClearOutcome"
        /// <summary>
        /// Leaves the item runnable, or in a clearout-like state to which future items may Append.
        /// </summary>
        public void ClearOutcome()
        {
            ItemOutcome = Outcome.None;
            UserClearOutcome();
        }


        // Prevents endless looping of Clears.

        private bool m_ClearingRunObjectOutcome = false;

        protected virtual void UserClearOutcome()
        {
            // Guards against re-entry when the run object's ClearOutcome calls back into this
            // item.
            if (!m_ClearingRunObjectOutcome)
            {
                if (RunObject != null && RunObject is ITmExecutable)
                {
                    try
                    {
                        m_ClearingRunObjectOutcome = true;
                        ((ITmExecutable)RunObject).ClearOutcome();
                    }
                    finally
                    {
                        m_ClearingRunObjectOutcome = false;
                    }
                }
            }

            ItemOutcome = Outcome.None;
        }
        #endregion // "ClearOutcome"

        #region RunObject
		/// <summary>
		/// The (in-process) run object - the item instance used to relay results and other parameters, for sequencing/multiple items.
		/// </summary>
        public object RunObject
        {
            get
            {
                return (m_runObject);
            }
        }

        protected void SetRunObject(object value)
        {
            // Handlers are detached from the old run object first, so a replaced object no longer
            // drives this item's events.
            if ( m_runObject != null && m_runObject is TmExecutable )
            {
                ((TmExecutable)m_runObject).StateChanged -= new TmExecutableStateChangeEventHandler(TmExecutableStateChanged);
                if ( m_runObject is ISequenceControl )
                {
                    ((ISequenceControl)m_runObject).ChildStateChanged -= new TmExecutableChildStateChangeEventHandler(TmExecutableChildStateChanged);
                }
            }

            m_runObject = value;

            if ( m_runObject != null && m_runObject is TmExecutable )
            {
                ((TmExecutable)m_runObject).StateChanged += new TmExecutableStateChangeEventHandler(TmExecutableStateChanged);
                if ( m_runObject is ISequenceControl )
                {
                    ((ISequenceControl)m_runObject).ChildStateChanged += new TmExecutableChildStateChangeEventHandler(TmExecutableChildStateChanged);
                }
            }
        }


        protected virtual void TmExecutableStateChanged(object sender, TmExecutableStateChangeEventArgs e)
        {
            if (m_childStateChanged != null)
            {
                // The sender is cast to TmExecutable, so this handler must only be attached to
                // TmExecutable sources, as SetRunObject does.
                m_childStateChanged(this, new TmExecutableChildStateChangeEventArgs((TmExecutable) sender, e.PreviousState, e.State));
            }
        }
        #endregion


        #region ChildStateChange forwarding
        /// <summary>
        /// Forwards the ChildStateChange events from other items, with two possible siginificant roles:
        /// (1) If this item is paired with a flow, the m_ChildStateChange.Add and Remove functions should be externally visible to clients
        ///     to access notification of each substep's status - the purpose of the flow.
        /// (2) If this item is not paired with a flow, but rather encapsulates some other executable, these
        ///     functions may still need to be used internally to forward those TmExecutableChildStateChangeEventArgs
        ///     on to clients of this class, since the event might be invoked from within the contained executable.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		// Forwards new TmExecutableChildStateChangeEventArgs events from downstream items, to this item's
		// subscribers.
        private bool m_RebroadcastingChildStateChange = false;

        protected void TmExecutableChildStateChanged(object sender, TmExecutableChildStateChangeEventArgs e)
        {
            // Stops a state change that loops back through nested items from being rebroadcast
            // endlessly.
            if (m_RebroadcastingChildStateChange == false)
            {
                if (m_childStateChanged != null)
                {
                    try
                    {
                        m_RebroadcastingChildStateChange = true;
                        m_childStateChanged(sender, e);
                    }
                    finally
                    {
                        m_RebroadcastingChildStateChange = false;
                    }
                }
            }
		}

        private event TmExecutableChildStateChangeEventHandler m_childStateChanged;


		/// <summary>
		/// This event is raised for changes in TM items in Sequences and other containers. 
		/// </summary>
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

		#region IsEnabled

		protected bool m_enabled = true;

		/// <summary>
		/// Returns whether the item is Enabled to run.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return m_enabled;
			}
		}
		#endregion IsEnabled

		#region "Selected"
		private bool m_selected = true;

        /// <summary>
        /// "Selected" phrasing is used to allow the batch mode controller to override
        /// whether to execute items. For a graphical display, this is what they would
        /// refer to as "CheckedState".
        /// </summary>
        public bool Selected
        {
            set
            {
                m_selected = value;
            }
            get
            {
                return m_selected;
            }
        }
		#endregion // Selected

        #region "BreakEnabled"
        private bool m_breakEnabled = false;

        /// <summary>
        /// Whether this sequence item has a break point on it when run in interactive mode.
		/// </summary>
		public bool BreakEnabled
		{
			set
			{
				m_breakEnabled = value;
			}
			get
			{
				return m_breakEnabled;
			}
		}
		#endregion

		#region "Dispose"

		#region IDisposable Members

        protected int m_disposeCount = 0;

		/// <summary>
		///  This function disposes the run object, if it is IDisposable, and sets the run object to null.
        ///   </summary>
		protected virtual void Dispose(bool disposing)
		{
            // Only the first call does the work; later or concurrent calls return at once, and
            // m_disposeCount also makes Run throw afterwards.
            if (Interlocked.Increment(ref m_disposeCount) != 1)
            {
                return;
            }

			if (disposing)
			{
				// dispose run object
                IDisposable disposableRunObject = m_runObject as IDisposable;
                if (disposableRunObject != null)
                {
                    disposableRunObject.Dispose();
                }

				// Setting null also detaches the event handlers from the disposed run object.
				SetRunObject(null);
			}
		}
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		#endregion IDisposable Members

		#endregion // Dispose
	}


    /// <summary>
    /// This is a collection class used to manage a collection within a sequence.
    /// </summary>
    [Serializable()]
    public class SequenceItemCollection : System.Collections.CollectionBase
    {
        public SequenceItemCollection()
        {
        }

        public SequenceItemCollection(SequenceItemCollection value)
        {
            AddRange(value);
        }

        public SequenceItemCollection(SequenceItem[] value)
        {
            AddRange(value);
        }

        public SequenceItem this[int index]
        {
            get
            {
                return((SequenceItem) List[index]);
            }
            set
            {
                List[index] = value;
            }
        }

        public int Add(SequenceItem value)
        {
            return(List.Add(value));
        }

        public void AddRange(SequenceItem[] value)
        {
            for (int i = 0; (i < value.Length); i = (i + 1))
            {
                Add(value[i]);
            }

        }

        public void AddRange(SequenceItemCollection value)
        {
            for (int i = 0; (i < value.Count); i = (i + 1))
            {
                Add(value[i]);
            }
        }

        public bool Contains(SequenceItem value)
        {
            return(List.Contains(value));
        }

        public void CopyTo(SequenceItem[] array, int index)
        {
            List.CopyTo(array, index);
        }

        public int IndexOf(SequenceItem value)
        {
            return(List.IndexOf(value));
        }

        public void Insert(int index, SequenceItem value)
        {
            List.Insert(index, value);
        }

        public new SequenceItemEnumerator GetEnumerator()
        {
            return(new SequenceItemEnumerator(this));
        }

        public void Remove(SequenceItem value)
        {
            List.Remove(value);
        }

        public class SequenceItemEnumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            private System.Collections.IEnumerable temp;

            public SequenceItemEnumerator(SequenceItemCollection mappings)
            {
                temp = ((System.Collections.IEnumerable) (mappings));
                this.baseEnumerator = temp.GetEnumerator();
            }

            public SequenceItem Current
            {
                get
                {
                    return((SequenceItem) (this.baseEnumerator.Current));
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return(baseEnumerator.Current);
                }
            }

            public bool MoveNext()
            {
                return(this.baseEnumerator.MoveNext());
            }

            bool System.Collections.IEnumerator.MoveNext()
            {
                return(baseEnumerator.MoveNext());
            }

            public void Reset()
            {
                this.baseEnumerator.Reset();
            }

            void System.Collections.IEnumerator.Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }


}
