using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.ComponentModel.StateMachine;

namespace Agilent.TMFramework.ComponentModel
{
	/// <summary>
	/// A TmExecutable object is an executable Component that can run and change its TmExecutableState.
	/// </summary>
	public class TmExecutable : TmComponent, ITmExecutable, IServiceProvider
	{
		#region Protected Properties

		bool m_pauseRequested = false;

		/// <summary>
		/// Indicates whether a pause/resume action has been requested.
		/// </summary>
		[PublishAction(PublishActions.DoNotPublish)]
		protected bool PauseRequested
		{
			get
			{
				return m_pauseRequested;
			}
			set
			{
				m_pauseRequested = value;
			}
		}

		bool m_stopRequested = false;

		/// <summary>
		/// Indicates whether a stop action has been requested.
		/// </summary>
		[PublishAction(PublishActions.DoNotPublish)]
		protected bool StopRequested
		{
			get
			{
				return m_stopRequested;
			}
			set
			{
				m_stopRequested = value;
			}
		}

		bool m_abortRequested = false;

		/// <summary>
		/// Indicates whether an abort action has been requested.
		/// </summary>
		[PublishAction(PublishActions.DoNotPublish)]
		protected bool AbortRequested
		{
			get
			{
				return m_abortRequested;
			}
			set
			{
				m_abortRequested = value;
			}
		}

		Outcome m_outcome = Outcome.NotRun;

		/// <summary>
		/// Outcome of the latest execution of this component.
		/// </summary>
		[Browsable(false)]
		public virtual Outcome Outcome
		{
			get
			{
				return m_outcome;
			}
		}

		bool m_autoCleanup = true;

		/// <summary>
		/// Tells whether the Cleanedup transition should occur automatically
		/// when a Run is completed.
		/// </summary>
		/// <value>A Boolean value.</value>
		/// <remarks>
		/// By setting this property to False, the client can avoid
		/// run+cleanup performance penalty when a certain scenario requires
		/// that the component instance remains initialized.
		/// <p>The component's default value is true.</p>
		/// Note that when AutoCleanup is False, the client is responsible for
		/// calling Cleanup/ClearOutcome prior to setting data values
		/// for the component.
		/// </remarks>
		[DefaultValue(true)]
		[PublishAction(PublishActions.DoNotPublish)]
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

		#endregion

		#region Protected Methods

		/// <summary>
		/// Sets the outcome that describes the result of the last execution of
		/// the component.
		/// </summary>
		/// <param name="outcome">The Outcome value corresponding the the latest component run.</param>
		/// <remarks>
		/// An indeterminate outcome is resolved using the settings of the configured policies.
		/// </remarks>
		protected virtual void SetOutcome( Outcome outcome )
		{
			// Indeterminate is replaced by the value of the "<category>.SetIndeterminateTo"
			// policy. The policy default is Indeterminate itself, so with no policy configured the
			// outcome stays Indeterminate.
			if( outcome == Outcome.Indeterminate )   
				m_outcome = (Outcome)GetPolicy( ComponentCategory + ".SetIndeterminateTo", Outcome.Indeterminate );
			else
				m_outcome = outcome;
		}

		#endregion

		#region Events

		TmExecutableStateChangeEventHandler StateChangedEvent;

		/// <summary>
		/// Occurs anytime the state of the component changes.
		/// </summary>
		/// <remarks>
		/// Depending on whether the state transitions between
		/// stable states or transition states, StateChanged may be raised more than once
		/// per message executed or batch performed. All of these transitions states
		/// are of the same type as the object raising the event.
		/// </remarks>
		/// <example>
		/// Here is an example of how to wire up the <see cref="TmExecutable.StateChanged"/> event handler:
		/// <code>
		/// TmXxxx component = new TmXxxx();
		/// component.StateChanged += new TmExecutableStateChangeEventHandler(MyStateChangedMethod);
		/// </code>
		/// </example>
		/// <seealso cref="TmExecutableStateChangeEventHandler"/>
		/// <seealso cref="TmExecutableStateChangeEventArgs"/>
		public event TmExecutableStateChangeEventHandler StateChanged
		{
			// Synchronized locks the instance while a handler is added or removed, so concurrent
			// subscribers cannot lose each other's handlers.
			[MethodImpl( MethodImplOptions.Synchronized )] add {StateChangedEvent += value;} 
			[MethodImpl( MethodImplOptions.Synchronized )] remove {StateChangedEvent -= value;} 
		}

		#endregion

		#region Protected Event Raisers

		/// <summary>
		/// Raises the StateChangedEvents.
		/// This method is overriden to add raising a state specific event.
		/// </summary>
		/// <param name="fromState">The state from which this component is transitioning.</param>
		/// <param name="toState">The state to which this component is transitioning.</param>
		protected override void OnStateChanged(State fromState, State toState)
		{
			// Raise a specific event for the derived collections state changes
			if( StateChangedEvent != null )
				StateChangedEvent( this,
					new TmExecutableStateChangeEventArgs(
					(TmExecutableState)fromState.GetEnumValue(typeof(TmExecutableState)),
					(TmExecutableState)toState.GetEnumValue(typeof(TmExecutableState)) ) );

			// The typed TmExecutable event is raised before the base notification, so typed
			// listeners see the change first.
			base.OnStateChanged(fromState, toState);
		}

		#endregion

		#region Protected Virtual Methods

		/// <summary>
		/// Resets all properties to the state of a newly constructed component.
		/// </summary>
		/// <remarks>
		/// This method is overriden to reset to defaults the TmExecutable specific
		/// properties.
		/// </remarks>
		protected override void InitializeProperties()
		{
			// Outcome and request flags are reset before the base reset, so base logic runs on a
			// component that already looks newly run-free.
			SetOutcome(Outcome.NotRun);
			m_abortRequested = false;
			m_stopRequested = false;
			m_pauseRequested = false;

			base.InitializeProperties();
		}

		/// <summary>
		/// Handles processing after catching an exception that
		/// was not handled in the component.
		/// Before any work is done in transitioning to this state,
		/// publishing of a result can be performed.
		/// </summary>
		/// <param name="e">The exception that was caught.</param>
		/// <param name="transitionToErrorState">Whether to transition to the error state.</param>
		/// <returns>true if the exception should be re-thrown, otherwise false.</returns>
		/// <remarks>
		/// This method is overriden to add additional handling on top of that
		/// provided with <see cref="TmComponent"/> and handle all exceptions
		/// relating to Run, Stop, Abort and Pause of TmExecutable objects.
		/// </remarks>
		protected override bool HandleException(Exception e, bool transitionToErrorState)
		{
			// pass InvalidStateTransitionExceptions thrown by the framework to the user
			if( e is InvalidStateTransitionException &&			// exception
				(bool)GetPolicy(ComponentCategory+".ThrowOnInvalidTransition",true) )	// policy
				return true;

			// set outcome
			SetOutcome(Outcome.Error);
			// Assigned only on the error-state path below; every other path returns directly.
			bool releaseThread;

			// handle state dependant exceptions
			if( e is ThreadStateException ||	// thrown by ThreadPauseProvider if the Abort is requested after thread not running
				e is ThreadAbortException ||	// Thread.Abort causes this to be thrown
				e is AbortedException ||		// thrown by component itself after it has completed it's abort handling
				e is StoppedException  )		// thrown by component itself after it has completed it's stop handling
			{
				// abort while being setup.
				if(State == TmExecutableState.Stopping &&
					stateBeforePausing.Value == 600 ||
					State == TmExecutableState.Settingup)
				{
					// && binds tighter than ||, so this branch covers Stopping with saved state
					// 600, or Settingup. The outcome becomes Abort and the component is cleaned up
					// without publishing.
					SetOutcome(Outcome.Abort);
					Cleanup();
					return false;
				}

					// abort while running.
				else if(State == TmExecutableState.Stopping &&
					stateBeforePausing.Value == 900 ||
					State == TmExecutableState.Running)
				{
					// Covers Stopping with saved state 900, or Running. The result is published
					// before the move to Stopped.
					SetOutcome(Outcome.Abort);
					PublishResult();
					// The abort flag is read first because TransitionTo can clear all request
					// flags on arrival.
					bool isAbort = AbortRequested;
					TransitionTo(TmExecutableState.Stopped);

					// An aborted run stays in Stopped; a stopped run is cleaned up only when
					// AutoCleanup is set.
					if (m_autoCleanup && !isAbort)
						Cleanup();
					return false;
				}

				// ignore the ThreadPauseProvider exception about the thread not paused.
				else if( State == TmExecutableState.Cleanedup )
				{
					// Already cleaned up, so there is nothing left to unwind.
					return false;
				}

					// not pausing or stopping, so treat it like a unhandled exception.
				else
				{
					return base.HandleException(e, transitionToErrorState);
				}
			}

				// unhandled exceptions
			else
			{
				// Only the first error records ErroredState; a second error while one is recorded
				// goes to the base handler.
				if( transitionToErrorState )
				{
					// don't re-transition if already in an error state
					if( ErroredState == null )
					{
						// save the state that caused this error
						if( State == TmExecutableState.Pausing ||
							State == TmExecutableState.Stopping  )
							ErroredState = stateBeforePausing;
						else
							ErroredState = CurrentState;
						try
						{
							TransitionTo(TmExecutableState.Error);
							releaseThread = true;
						}
						catch( Exception )
						{
							// If even the move to Error fails, the base handler decides whether
							// the exception is rethrown.
							releaseThread = base.HandleException(e, transitionToErrorState);
						}
					}
					else
					{
						return base.HandleException(e, transitionToErrorState);
					}
				}
				else
				{
					// publish result anytime an exception is encountered while running,
					// even if the exception is when publishing the result.
					// So result will be published one more time than states are transitioned.
					if( State == TmExecutableState.Running)
					{
						PublishResult();
						TransitionTo(TmExecutableState.Stopped);
						return true;
					}
					else
						return base.HandleException(e, transitionToErrorState);
				}
			}

			return releaseThread;
		}

		/// <summary>
		/// Transitions this component from its current state to another state.
		/// </summary>
		/// <param name="state">The TmExecutableState to transition the component.</param>
		protected void TransitionTo(TmExecutableState state)
		{
			TransitionTo( (int) state, false );
		}

		/// <summary>
		/// Transitions this component from its current state to another state.
		/// </summary>
		/// <param name="toStateValue">The value of the TmExecutableState to transition the component.</param>
		/// <param name="allowAsynchronous">A boolean value indicating whether to run phased methods asynchronously.</param>
		/// <exception cref="InvalidStateTransitionException">If a transition state (indicated by DestinationStateValue)
		/// cannot transition to the requested state.</exception>
		/// <exception cref="InvalidOperationException">FromStateValue is an error state.</exception>
		protected override void TransitionTo(int toStateValue, bool allowAsynchronous)
		{
			// && binds tighter than ||. Request flags are cleared when arriving at the final
			// target of a transitioned state other than Paused, or whenever the target is 1000.
			if( ImplementedStates[toStateValue] != null &&					// check protects against future dummy state
				ImplementedStates[toStateValue].IsTransitionedState &&		// instead of checks for all Tm dummy states
				toStateValue != TmExecutableStateMachine.Paused.Value &&
				DestinationStateValue == toStateValue  ||					// i.e. not transitioning to additional state
				toStateValue == 1000) 
			{
				m_abortRequested = false;
				m_pauseRequested = false;
				m_stopRequested = false;
				// Pending provider requests are dropped with the flags, so none of them survives
				// into the next run.
				m_pauseProvider.ClearRequests();
			}
			base.TransitionTo(toStateValue, allowAsynchronous);
		}

		/// <summary>
		/// Invoked when a TmExecutable is raising Events as it transitions, listen to child's state changes.
		/// </summary>
		/// <param name="sender">Object raising the event, should be a TmExecutable.</param>
		/// <param name="e">TmExecutableStateChangeEventArgs object containing state change args.</param>
		/// <remarks>
		/// This overidden eventlistener as implemented in TmExecutable deals with child components
		/// moving through their states so that the parent transitions its state in a similar fashion.
		/// </remarks>
		/// <example>
		/// When this framework is use, this method is rarely overidden since this implementation
		/// of the method handles most pausing and error conditions. Derived component writters have
		/// the option of overiding this method to listen to various child states.
		/// </example>
		protected override void TmExecutableChildEventListener(object sender, TmExecutableStateChangeEventArgs e)
		{
			switch(e.State)
			{
				case TmExecutableState.Pausing:
					// This only follows a pausing child when the PauseWithChild policy is true
					// (default false).
					if( (bool)GetPolicy(ComponentCategory+".PauseWithChild", false) ) // child is pausing whereas this is not.
						Pause();
					break;

				case TmExecutableState.Paused:
					// Acknowledges the current thread to the pause provider, so the provider does
					// not wait on it while the child is paused.
					m_pauseProvider.ThreadAcknowledged( Thread.CurrentThread );
					break;

				case TmExecutableState.Stopping:
					if( (bool)GetPolicy(ComponentCategory+".StopWithChild", false) || // policies
						(bool)GetPolicy(ComponentCategory+".AbortWithChild", false)) // child is stopping whereas this is not.
					{
						// The sender is cast to TmExecutable; a sender of any other type throws
						// InvalidCastException. A stop request takes precedence over an abort
						// request.
						if( ((TmExecutable) sender).StopRequested )
							Stop();
						else if(((TmExecutable) sender).AbortRequested)
							Abort();
					}
					break;

				case TmExecutableState.Stopped:
					break;
			}
			base.TmExecutableChildEventListener(sender, e);
		}

		/// <summary>
		/// Is called when a component's pause request has completed.
		/// </summary>
		/// <param name="sender">Object raising the event, should be a PauseProvider.</param>
		/// <param name="e">PauseCompleteEventArgs object containing info on the pause completed.</param>
		protected virtual void PauseCompleted(object sender, PauseCompleteEventArgs e)
		{
			// Only Pause completions move this component to Paused; Stop and Abort completions do
			// not cause a transition here.
			if( e.CompletedRequest == PausePointKind.Pause )
				TransitionTo(TmExecutableState.Paused);
		}

		/// <summary>
		/// User defined Run method of component.
		/// </summary>
		/// <remarks>
		/// This method is called by the <see cref="Run"/> public method.
		/// </remarks>
		protected virtual void UserRun()
		{
		}

		#endregion

		#region Overriden Protected Methods

		/// <summary>
		/// Creates and adds the additional TmExecutable states to the states collection.
		/// </summary>
		/// <param name="states">Reference to the state table for the component.</param>
		/// <remarks>
		/// This method is overriden to add the implemented states of this class to the
		/// state machine that reflect how the states transition. TmExecutable methods invoke
		/// transitions to these states, also. The state machine represents all the
		/// states that the object can have.
		/// </remarks>
		protected override void CreateAndAddStates(ref StateTable states)
		{
			try
			{
				// The base states must exist before the edits below reference states 200 through
				// 900.
				base.CreateAndAddStates( ref states);

				// Add pausing state
				states.Add((int)TmExecutableStateMachine.Pausing.Value, new PausingState());
				// Add paused state
				states.Add((int)TmExecutableStateMachine.Paused.Value, new PausedState() );
				// Add stopping state
				states.Add((int)TmExecutableStateMachine.Stopping.Value, new StoppingState());
				// Add stopped state
				states.Add((int)TmExecutableStateMachine.Stopped.Value, new StoppedState());

				// State 600 may go directly to Pausing or Stopping.
				states[600].AddDirectTransition(TmExecutableStateMachine.Pausing.Value);
				states[600].AddDirectTransition(TmExecutableStateMachine.Stopping.Value);

				// States 200, 300 and 800 may also enter Pausing.
				states[200].AddDirectTransition(TmExecutableStateMachine.Pausing.Value);
				states[300].AddDirectTransition(TmExecutableStateMachine.Pausing.Value);
				states[800].AddDirectTransition(TmExecutableStateMachine.Pausing.Value);

				// Direct moves from 500 to 600 and 900 are replaced by paths that call
				// ClearOutcome, and for 900 also Setup, on the way.
				states[500].RemoveTransition(600); 
				states[500].RemoveTransition(900); 

				State cleanedupState = states[500];
				cleanedupState.AddTransitionState(new TransitionPath(600,
					new string[1]{"ClearOutcome"},typeof(TmExecutable)) ); 

				cleanedupState = states[500];
				cleanedupState.AddTransitionState(new TransitionPath(900,
					new string[2]{"ClearOutcome","Setup"},typeof(TmExecutable)) );
		
				// State 900 loses several direct targets and reaches 800 only through a path that
				// calls PublishResult. It can still go to Stopping, Stopped and Pausing.
				State state = states[900]; 
				state.AddDirectTransition((int)TmExecutableStateMachine.Stopping.Value);
				state.AddDirectTransition((int)TmExecutableStateMachine.Stopped.Value);
				state.RemoveTransition(900); 
				state.RemoveTransition(300); 
				state.RemoveTransition(50); 
				state.RemoveTransition(600); 
				state.RemoveTransition(800);
				state.AddTransitionState(new TransitionPath(800,
					new string[1]{"PublishResult"},typeof(TmExecutable)) );
				state.AddDirectTransition((int)TmExecutableStateMachine.Pausing.Value);

				// own states to enum
				AddStatesToEnum(typeof(TmExecutableState) ,ref states);
				// own states to base state's enum
				AddMyStatesToBaseEnum( ref states );
			}
			catch(TmException)
			{
				// TmException passes through unchanged; anything else is wrapped as a critical
				// state machine error.
				throw;
			}
			catch(Exception e)
			{
				throw new TmException(SR.GetString("CriticalStateMachineError"), e);
			}
		}

		/// <summary>
		/// Adds own transition states to base state enum.
		/// </summary>
		/// <param name="states">Reference to the state table for the component.</param>
		/// <remarks>
		/// This is a workaround to make each implemented state reflect its base state.
		/// The pausing, paused, stopping and stopped states all map to TmComponentState.Running.
		/// </remarks>
		private void AddMyStatesToBaseEnum( ref StateTable states )
		{
			// All four added states report TmComponentState.Running to code that reads the base
			// enum.
			states[(int)TmExecutableStateMachine.Pausing.Value].SetEnumValue(typeof(TmComponentState),TmComponentState.Running);
			states[(int)TmExecutableStateMachine.Paused.Value].SetEnumValue(typeof(TmComponentState),TmComponentState.Running);
			states[(int)TmExecutableStateMachine.Stopping.Value].SetEnumValue(typeof(TmComponentState),TmComponentState.Running);
			states[(int)TmExecutableStateMachine.Stopped.Value].SetEnumValue(typeof(TmComponentState),TmComponentState.Running);
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor with a <see cref="IContainer"/> argument for this TmExecutable
		/// </summary>
		/// <param name="container">The container this component will be added to.</param>
		public TmExecutable(IContainer container) : base(container)
		{
			// GetService runs while m_pauseProvider is still null, so the override falls back to
			// the base service and the provider wraps the outer pause service.
			m_pauseProvider = new PauseProvider( this, (IPauseService)GetService(typeof(IPauseService)) );
			m_pauseProvider.PauseCompleted += new PauseCompleteEventHandler(PauseCompleted);
		}

		/// <summary>
		/// Default parameterless constructor for this TmExecutable.
		/// </summary>
		public TmExecutable()
		{
			m_pauseProvider = new PauseProvider( this, (IPauseService)GetService(typeof(IPauseService)) );
			m_pauseProvider.PauseCompleted += new PauseCompleteEventHandler(PauseCompleted);
		}

		#endregion

		#region Public Interface Properties

		/// <summary>
		/// Gets the current TmExecutableState of the object.
		/// </summary>
		/// <value>The current TmExecutableState of the object.</value>
		[PublishAction(PublishActions.DoNotPublish)]
		[Browsable(false)]
		public TmExecutableState State
		{
			get
			{
				return (TmExecutableState)CurrentState.GetEnumValue(typeof(TmExecutableState));
			}
		}

		#endregion

		#region Public Interface Overriden Properties

		/// <summary>
		/// Static, so the table is built on first access and then shared by every instance.
		/// </summary>
		static StateTable m_executableStates = null;

 		/// <summary>
		/// Returns the state machine for a TmExecutable.
		/// </summary>
		/// <remarks>
		/// This is an overriden property from TmComponent returning the state machine
		/// for the current state of the object.
		/// </remarks>
		[PublishAction(PublishActions.DoNotPublish)]
		[RuntimeBrowsable(false)]
		public override StateTable ImplementedStates 
		{
			get 
			{
				if( m_executableStates == null)
				{
					CreateAndAddStates( ref m_executableStates);
				}
				return m_executableStates;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Clears any outcomes found to NotRun.
		/// </summary>
		/// <remarks>
		/// The outcome of every contained executable component is cleared as well.
		/// </remarks>
		public virtual void ClearOutcome()
		{
			// Avoid non-recoverable ERROR state
			if( State == TmExecutableState.Error)
				return;

			SetOutcome(Outcome.NotRun);
			// Clearing recurses into every contained ITmExecutable.
			foreach( Component component in Components.Components )
			{
				if( component is ITmExecutable )
					((ITmExecutable)component).ClearOutcome();
			}
		}

		/// <summary>
		/// Performs the user setup and resets the outcome to NotRun.
		/// </summary>
		protected override void UserSetup()	
		{
			// The outcome is reset after the base setup, so NotRun holds whatever the base setup
			// did.
			base.UserSetup();

			SetOutcome(Outcome.NotRun);
		}

		/// <summary>
		/// Throws an <see cref="AbortedException"/> when the component is cleaned up
		/// and an abort or stop has been requested.
		/// </summary>
		internal virtual void SetupAbortCheck()
		{
			// Throws only when the component is still Cleanedup and a stop or abort was already
			// requested.
			if(State == TmExecutableState.Cleanedup)
			{
				if(AbortRequested||StopRequested)
				{
					throw new AbortedException();
				}
			}	
		}

		/// <summary>
		/// Runs the component.
		/// </summary>
		/// <remarks>
		/// Transitions to Running, calls <see cref="UserRun"/>, publishes the result,
		/// transitions to Stopped and, when <see cref="AutoCleanup"/> is set, cleans up.
		/// </remarks>
		public virtual void Run()
		{
			bool publish = false;

			try
			{
				// A paused or pausing component must be resumed, not re-run.
				if( State == TmExecutableState.Pausing ||
					State == TmExecutableState.Paused )
				{
					String message = SR.GetString("TransitionStateInvalid","Running", State.ToString() );
					throw new InvalidStateTransitionException(message);
				}

				// The thread is registered before entering Running, so pause requests issued
				// during UserRun can reach it.
				m_pauseProvider.ParentThread = Thread.CurrentThread;
				m_pauseProvider.RegisterThread(Thread.CurrentThread, false);

				TransitionTo(TmExecutableState.Running);

				// Incomplete marks the run in progress. UserRun may set its own outcome; only an
				// unchanged Incomplete becomes Complete.
				SetOutcome(Outcome.Incomplete);

				UserRun();
				if (Outcome == Outcome.Incomplete)
					SetOutcome(Outcome.Complete);

				// Set before PublishResult, so if publishing throws, the catch block still moves
				// the component to Stopped.
				publish = true;

				PublishResult();

				TransitionTo(TmExecutableState.Stopped);
		
				if( m_autoCleanup )
					Cleanup();
			}
			catch( Exception e)
			{
				// Once in Error with AutoCleanup set, the exception is rethrown without further
				// handling.
				if (m_autoCleanup && State == TmExecutableState.Error)
					throw;
				if (publish)
					TransitionTo(TmExecutableState.Stopped);

				// The policy defaults to true, so unhandled exceptions move the component to Error
				// unless configured otherwise.
				bool release = (bool)GetPolicy(ComponentCategory+".TransitionToErrorStateOnException",true);
				if( HandleException( e, release ) )
					throw;
			}
		}

		#endregion // Public Methods

		#region Virtual Methods

		/// <summary>
		/// Publishes the data in the results from this component's last <see cref="Run"/>.
		/// </summary>
		protected internal virtual void PublishResult()
		{ }

		/// <summary>
		/// Requests an abort of the component execution.
		/// </summary>
		public virtual void Abort()
		{
			try
			{
				// Abort is ignored only once Stopped. Unlike Stop and Pause, it still applies
				// while Stopping, so an abort can follow a stop.
				if(CurrentState.Value == TmExecutableStateMachine.Stopped.Value) // Since it can't change it anymore.
					return;

				m_abortRequested = true;
				// Only the first request records the working state; later requests keep it, and
				// Resume returns to it.
				if( stateBeforePausing == null )
					stateBeforePausing = CurrentState;

				// true allows the phased methods to run asynchronously, so the caller is not
				// blocked by the transition.
				TransitionTo((int)TmExecutableStateMachine.Stopping.Value, true);
				m_pauseProvider.Abort();
            }
			catch(Exception e)
			{
				if( HandleException(e) )
					throw;
			}
		}

		/// <summary>
		/// Requests a stop of the component execution.
		/// </summary>
		public virtual void Stop()
		{
			try
			{
				if(CurrentState.Value == TmExecutableStateMachine.Stopping.Value ||
					CurrentState.Value == TmExecutableStateMachine.Stopped.Value) // Since it can't change it anymore.
					return;

				m_stopRequested = true;
				if( stateBeforePausing == null )
					stateBeforePausing = CurrentState;

				TransitionTo((int)TmExecutableStateMachine.Stopping.Value, true);
				m_pauseProvider.Stop();
			}
			catch(Exception e)
			{
				if( HandleException(e) )
					throw;
			}
		}

		/// <summary>
		/// Requests a pause of the component execution.
		/// </summary>
		public virtual void Pause()
		{
			try
			{
				if(CurrentState.Value == TmExecutableStateMachine.Stopping.Value ||
					CurrentState.Value == TmExecutableStateMachine.Stopped.Value) // Since it can't change it anymore.
					return;

				m_pauseRequested = true;
				if( stateBeforePausing == null )
					stateBeforePausing = CurrentState;

				TransitionTo((int)TmExecutableStateMachine.Pausing.Value, true);
				m_pauseProvider.Pause();
			}
			catch(Exception e)
			{
				if( HandleException(e) )
					throw;
			}
		}

		/// <summary>
		/// Requests the component to resume executing.
		/// </summary>
		public virtual void Resume()
		{
			try
			{
				if(DisposeCalled)
				{
					throw new ObjectExposeException(SR.GetString("ObjectExposeException"));
				}
				if( CurrentState.Value == TmExecutableStateMachine.Paused.Value  || 
					CurrentState.Value == TmExecutableStateMachine.Pausing.Value )
				{
					// Flags are cleared before leaving Paused or Pausing; the provider resumes
					// only after the state is restored.
					m_pauseRequested = false;
					m_stopRequested = false;
					m_abortRequested = false;
					TransitionTo(stateBeforePausing.Value, true);
					m_pauseProvider.Resume();
					// Cleared so the next pause, stop or abort records a fresh working state.
					stateBeforePausing = null;
				}
				else
				{
					string message = SR.GetString("TransitionStateInvalid","Resume",	CurrentState.Name);
					throw new InvalidStateTransitionException(message);
				}
			}
			catch(Exception e)
			{
				if( HandleException(e) )
					throw;
			}
		}

		#endregion

		#region Interface Private Implementations

		/// <summary>
		/// Returns the pause provider for <see cref="IPauseService"/>, otherwise the base service.
		/// </summary>
		object IServiceProvider.GetService( Type serviceType )
		{
			// The explicit interface returns the field even when it is null, unlike the protected
			// override below.
			if( serviceType == typeof(IPauseService) )
				return m_pauseProvider;
			return base.GetService(serviceType);
		}

		/// <summary>
		/// Returns the pause provider for <see cref="IPauseService"/> once it exists, otherwise the base service.
		/// </summary>
		protected override object GetService( Type service )
		{
			// While the provider is being built, the field is null and the request falls through
			// to the base service.
			if( service == typeof(IPauseService) && m_pauseProvider != null )
				return m_pauseProvider;
			return base.GetService( service );
		}

		#endregion

		#region Private Fields and Methods

		private PauseProvider m_pauseProvider;
		private StateMachine.State stateBeforePausing = null;		// state the component was in before pausing, stopping or aborting
		#endregion
	}
}
