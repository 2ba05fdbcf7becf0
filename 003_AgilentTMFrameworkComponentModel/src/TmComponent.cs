using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Threading;

using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.ComponentModel.StateMachine;
using Agilent.TMFramework.ComponentModel.Exceptions;

namespace Agilent.TMFramework.ComponentModel
{ 
    #region TmComponent

	/// <summary>
	/// A component driven through a shared state table. Assemble, Setup, Cleanup and Clear each
	/// pass through a transient state into a resting one. A failure goes through HandleException,
	/// usually into Error. Every transition raises StateChanged, and child state changes are
	/// forwarded through ChildStateChanged.
	/// </summary>
	[ToolboxBitmap(typeof(TmComponent), "Common.TMComponent.bmp")]
	[Designer("Agilent.TMDeveloper.Design.TmComponentDesigner, Agilent.TMDeveloper.Design, Version=1.0.0.0, Culture=neutral, PublicKeyToken=e1871925c773ea2e", typeof(IDesigner))]
	public class TmComponent: Component, ITmComponent, ITmRuntime
	{
        /// <summary>
        /// Basic constructor.  Used for components which don't 
        /// use a container for easier management of child components.
        /// </summary>
        public TmComponent() :
            base()
        {
            // initialize the state so "normal" things happen
            TransitionTo(TmComponentState.UnAssembled);

            // This runs after the initial UnAssembled transition, which is the only one accepted
            // while no state is current. That first StateChanged reports UnAssembled to
            // UnAssembled. Both names default to the runtime type name, so a derived class reports
            // under its own name.
            if (m_locator == null)
            {
                m_locator = GetType().Name;
            }

            m_reportingName = GetType().Name;

            InitializeComponent();

            // This virtual call is made from the base constructor, so an override runs before the
            // derived constructor body.
            InitializeProperties();
        }

        /// <summary>
        /// Constructor used for components which encapsulate their child
        /// components.  Primary entry point for designers.
        /// </summary>
        /// <param name="container">IContainer which contains the components.</param>
		public TmComponent(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

            // initialize the state so "normal" things happen
            TransitionTo(TmComponentState.UnAssembled);
			
			// Same sequence as the parameterless constructor, done after registering with the
			// container.
			if (m_locator == null)
			{
				m_locator = GetType().Name;
			}

			m_reportingName = GetType().Name;

			InitializeComponent();

            InitializeProperties();
		}

        /// <summary>
        /// Provides a name for this component in reporting systems.
        /// </summary>
        [Description("The name used to identify this component instance in reporting systems.")]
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

        /// <summary>
        /// Provides the locator for this component.
        /// </summary>
        [Description("Identifies the location of this component instance in its component hierarchy."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public virtual string Locator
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
        /// Provides access to the current state of the component.
        /// </summary>
        [PublishAction(PublishActions.DoNotPublish),
        Browsable(false)]
		public TmComponentState State
		{
			get
			{
				// This relies on AddStatesToEnum having tagged each State with its
				// TmComponentState member.
				return (TmComponentState) m_currentState.GetEnumValue(typeof(TmComponentState));
			}
		}

        /// <summary>
        /// States implemented by this component.
        /// </summary>
        [PublishAction(PublishActions.DoNotPublish),
        Browsable(false),
        RuntimeBrowsable(false)]
        public virtual StateTable ImplementedStates
		{
			get
			{
                // The table is held in a static field. It is built on first access and then shared
                // by every instance, so all components hold the same State objects.
                if (m_tmComponentStates == null)
                {
                    CreateAndAddStates(ref m_tmComponentStates);
                }
                return m_tmComponentStates;
			}
		}

        [PublishAction(PublishActions.DoNotPublish),
        RuntimeBrowsable(false)]
        protected State CurrentState
        {
            get 
            {
                return m_currentState;
            }
        }

        [PublishAction(PublishActions.DoNotPublish),
        RuntimeBrowsable(false)]
        protected State ErroredState
        {
            get 
            {
                return m_erroredState;
            }
            set
            {
                m_erroredState = value;
            }
        }

        [PublishAction(PublishActions.DoNotPublish),
        RuntimeBrowsable(false)]
        protected int DestinationStateValue
        {
            get 
            {
                return m_destinationStateValue;
            }
            set
            {
                m_destinationStateValue = value;
            }
        }

        [PublishAction(PublishActions.DoNotPublish),
        RuntimeBrowsable(false)]
        protected bool DisposeCalled
        {
            get
            {
                return m_disposeCalled;
            }
            set
            {
                m_disposeCalled = value;
            }
        }

        [PublishAction(PublishActions.DoNotPublish)]
        protected string ComponentCategory
        {
            get
            {
                // Computed once and cached. The category prefixes policy keys, for example
                // "TmComponent.ThrowOnInvalidTransition".
                if (m_componentCategory == string.Empty)
                {
                    // check component attribute
                    TmComponentCategoryAttribute componentCategoryAttribute = (TmComponentCategoryAttribute) TypeDescriptor.GetAttributes(this)[typeof(TmComponentCategoryAttribute)];
                    if (componentCategoryAttribute == null)
                    {
                        m_componentCategory = "TmComponent";
                    }
                    else
                    {
                        m_componentCategory = componentCategoryAttribute.Category;
                        // A null or empty category from the attribute also falls back to the
                        // default.
                        if (string.Compare(m_componentCategory, string.Empty) <= 0) 
                        {
                            m_componentCategory = "TmComponent";
                        }
                    }
                }
                return m_componentCategory;
            }
        }

        /// <summary>
        /// Stores on each State the enumType member that has the state's numeric value, so State
        /// and StateChanged can cast it back. This must run after every state is in the table.
        /// </summary>
        protected void AddStatesToEnum(Type enumType, ref StateTable states)
		{
            IDictionaryEnumerator enumer;
            State state;

            enumer = states.GetEnumerator();
            while (enumer.MoveNext())
            {
                state = (State) enumer.Value;
                state.SetEnumValue(enumType, 
                            Enum.ToObject(enumType, state.Value));
            }
		}
        
        [PublishAction(PublishActions.DoNotPublish),
        RuntimeBrowsable(false)]
        protected IContainer Components
        {
            get
            {
                // Created lazily. The component itself is the service provider when it implements
                // IServiceProvider, otherwise its site is. With neither, this stays null and is
                // retried on each access, so callers must handle a null container.
                if (m_children==null)
                {
			        if (this is IServiceProvider)
                    {
                        m_children = new TmContainer(this as IServiceProvider);
                    }
                    else
                    {
                        if (this.Site!=null)
                        {
                            m_children = new TmContainer(this.Site as IServiceProvider);
                        }
                    }
                }
                return m_children;
            }
        }

        /// <summary>
        /// Event handler which is called when a child component's state has changed.
        /// </summary>
        /// <param name="sender">Object sending the event.</param>
        /// <param name="e">Change of state event data.</param>
        protected virtual void TmChildEventListener(object sender, TmChildStateChangeEventArgs e)
        {
            OnChildStateChangeEvent(e);
        }

        protected virtual void TmComponentChildEventListener(object sender, TmComponentStateChangeEventArgs e)
        {
            // The sender is passed on as the child, or as null if it is not an ITmComponent.
            OnChildStateChangeEvent(new TmComponentChildStateChangeEventArgs(sender as ITmComponent, e.PreviousState, e.State));
        }

        protected virtual void TmExecutableChildEventListener(object sender, TmExecutableStateChangeEventArgs e)
        {
            OnChildStateChangeEvent(new TmExecutableChildStateChangeEventArgs(sender as ITmExecutable, e.PreviousState, e.State));
        }

        public event TmChildStateChangeEventHandler ChildStateChanged;

        protected virtual void OnChildStateChangeEvent(TmChildStateChangeEventArgs e)
        {
            if (ChildStateChanged != null)
            {
                ChildStateChanged(this, e);
            }
        }

        /// <summary>
        /// Deserializes a base64 encoded serialized value back into an object value.
        /// </summary>
        /// <param name="serializedValue">Base64 string containing the serialized value</param>
        protected virtual object DeserializeObject(string serializedValue)
        {
            // Throws FormatException when the string is not valid base64.
            byte[] objectBytes = Convert.FromBase64String(serializedValue);
            MemoryStream memstream = new MemoryStream(objectBytes);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            return binaryFormatter.Deserialize(memstream);
        }

        /// <summary>
        /// Provides access to the TmPause service.
        /// </summary>
        [PublishAction(PublishActions.DoNotPublish),
        RuntimeBrowsable(false)]
        protected IPauseService PauseService
        {
            get 
            {
                // The service is cached only once it is found; a null result is looked up again on
                // each access.
                if (m_PauseService == null)
                {
                    m_PauseService = (IPauseService) GetService(typeof(IPauseService));
                }
                return m_PauseService;
            }
        }
        
        /// <summary>
        /// Provides access to the ConfigurationDataService
        /// </summary>
        [PublishAction(PublishActions.DoNotPublish),
        RuntimeBrowsable(false)]
        protected IConfigurationDataService ConfigurationDataService
        {
            get 
            { 
                if (m_ConfigurationDataService == null) 
                { 
                    m_ConfigurationDataService = (IConfigurationDataService)GetService(typeof(IConfigurationDataService)); 
                } 
                return m_ConfigurationDataService; 
            }
        }
        
        /// <summary>
        /// Provides access the configuration data by key name
        /// </summary>
        /// <param name="key">Key name as a string</param>
        /// <param name="defaultValue">Default Value</param>
        /// <returns>Policy value</returns>
        protected object GetPolicy(string key, object defaultValue) 
        {
            // Without a configuration service, the default is returned unchanged.
            if (ConfigurationDataService == null)
            {
                return defaultValue;
            }
            return ConfigurationDataService.GetData(this, key, defaultValue);
        }

        /// <summary>
        /// Handles a request to transition the state of the component via a
        /// numeric parameter.
        /// </summary>
		/// <param name="toStateValue">State to transition to.</param>
        /// <param name="allowAsynchronous">Determines whether to allow calls to
        /// this method from unknown threads.</param>
		protected virtual void TransitionTo(int toStateValue, bool allowAsynchronous)
		{	
            // Once Dispose has counted itself, every transition throws. Dispose therefore makes
            // its Disposing transition before counting.
            if (m_disposeCount > 0)
            {
                throw new ObjectExposeException(SR.GetString("ObjectExposeException"));
            }
            
            State toState = ImplementedStates[toStateValue];
            State fromState = null;

            // The asynchronous path skips the lock, so concurrent callers can interleave on the
            // state fields. Either way, the event is raised outside the lock.
            if (allowAsynchronous == true) 
            {
                fromState = TransitionToState(toState);
            }
            else
            {
                lock (syncRoot) 
                {
                    fromState = TransitionToState(toState);
                }
            }

            OnStateChanged(fromState, toState);
        }

        /// <summary>
        /// Moves m_currentState to toState and returns the previous state. The very first call must
        /// target UnAssembled, and that state becomes both the from and the to state.
        /// </summary>
        private State TransitionToState(State toState) 
        {
            State fromState = null;

            // TMComponents can only get to the unassembled state
            // synchronously on construction.

            if (m_currentState != null)
            {
				// test to ensure target state isn't null, if it is - something
				// bad has happened, and we need to throw a critical error

				if (toState == null)
				{
					TmException ex = new TmException(
						SR.GetString("CriticalStateMachineError"));
					throw ex;
				}
				
				// see if the destination is set
				if (m_destinationStateSet == false || toState.Value == (int)TmComponentState.Error)
				{
					// The destination is recorded once per journey, from the target's
					// TransitionedState. Only an Error target overwrites a destination that is
					// still pending. It is cleared once the current state reaches it.
					m_destinationStateValue = toState.TransitionedState;
					m_destinationStateSet = true;
				}

                // The old state carries out or rejects the move. If it throws, m_currentState is
                // left unchanged.
                m_currentState.TransitionTo(toState, this);
            
                fromState = m_currentState;
                m_currentState = toState;

                // if current state is our destination, mark is as unset for later
                if (m_currentState.Value == m_destinationStateValue)
                {
                    m_destinationStateSet = false;
                }

            }
            else
            {
				// we need to test to see if the target state is unassembled
				// if it is, we're initializing the states, otherwise this is
				// illegal

				if (toState.Value == (int)TmComponentState.UnAssembled)
				{
					m_currentState = toState;
                    fromState = toState;
				}
				else
				{
					InvalidStateTransitionException ex = new 
						InvalidStateTransitionException(SR.GetString("InvalidStateTransitionException"));

					throw ex;
				}
            }

            return fromState;
        }

        /// <summary>
        /// Handles a request to transition the state of the component via through an
        /// enumerated constant.
        /// </summary>
        /// <param name="state">State to transition to.</param>
        protected void TransitionTo(TmComponentState state)
        {

            // Enum-based transitions always take the lock.
            TransitionTo((int)state, false);
        }

        /// <summary>
        /// Assembles the component and its child components.
        /// </summary>
        public void Assemble()
        {
            // Child components are created only on the first Assemble, or again after UserDispose
            // has reset the flag. The second pause check is skipped when Assembled is itself the
            // recorded destination.
            try
            {
                TransitionTo(TmComponentState.Assembling);
                PauseService.Check(this);

                if (!m_childComponentsCreated)
                {
                    CreateChildComponents();
                }

                UserAssemble();

                if (DestinationStateValue != (int)TmComponentState.Assembled)
                {
                    PauseService.Check(this);
                }

                TransitionTo(TmComponentState.Assembled);
            }
            catch (Exception ex)
            {
                // HandleException returns true on every path in this class, so the exception is
                // rethrown unless an override decides otherwise.
                if (HandleException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets up the component.
        /// </summary>
        public void Setup()
        {
            // Same shape as Assemble: transient state, pause check, user hook, optional second
            // pause check, then the resting state.
            try
            {
                TransitionTo(TmComponentState.Settingup);
                PauseService.Check(this);

                UserSetup();

                if (DestinationStateValue != (int)TmComponentState.Setup)
                {
                    PauseService.Check(this);
                }

                TransitionTo(TmComponentState.Setup);
            }
            catch (Exception ex)
            {
                if (HandleException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Cleans up the component.
        /// </summary>
        public void Cleanup()
        {
            // Same shape as Assemble, ending in Cleanedup.
            try
            {
                TransitionTo(TmComponentState.Cleaningup);
                PauseService.Check(this);

                UserCleanup();

                if (DestinationStateValue != (int)TmComponentState.Cleanedup)
                {
                    PauseService.Check(this);
                }

                TransitionTo(TmComponentState.Cleanedup);
            }
            catch (Exception ex)
            {
                if (HandleException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Clears the component, returning it to the assembled or unassembled state
        /// depending on the state in which the error occurred.
        /// </summary>
        public void Clear()
        {
            try
            {
                // ErroredState must be read before InitializeProperties clears it. An error raised
                // while unassembled, clearing or assembling returns the component to UnAssembled
                // and disposes its children. Otherwise the component goes back to Assembled and
                // InitializeChildComponents runs again.
                bool toUnassembled = false;
                if (ErroredState != null)
                {
                    if (ErroredState.Value == (int)TmComponentState.UnAssembled ||
                        ErroredState.Value == (int)TmComponentState.Clearing ||
                        ErroredState.Value == (int)TmComponentState.Assembling)
                    {
                        toUnassembled = true;
                    }
                }

                TransitionTo(TmComponentState.Clearing);
                PauseService.Check(this);

                InitializeProperties();

                if (toUnassembled)
                {
                    UserClear(toUnassembled);
                    // The state here is Clearing, not Disposing, so each child is disposed
                    // individually and the next Assemble creates them again.
                    UserDispose();

                    if (DestinationStateValue != (int)TmComponentState.Cleanedup)
                    {
                        PauseService.Check(this);
                    }

                    TransitionTo(TmComponentState.UnAssembled);
                }
                else
                {
                    UserClear(toUnassembled);
                    InitializeChildComponents();

                    if (DestinationStateValue != (int)TmComponentState.Cleanedup)
                    {
                        PauseService.Check(this);
                    }

                    TransitionTo(TmComponentState.Assembled);
                }
            }
            catch (Exception ex)
            {
                if (HandleException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets a service from the site, falling back to the default service provider.
        /// </summary>
        /// <param name="service">Type of service to acquire.</param>
        /// <returns>The requested service, or null if none is available.</returns>
        protected override object GetService(Type service)
        {
            // Site services take priority. The process-wide default provider covers unsited
            // components and any service the site lacks.
            if (Site == null)
            {
                return TmDefaultServiceProvider.GetService(service);
            }

            object siteService = Site.GetService(service);
            if (siteService == null)
            {
                return TmDefaultServiceProvider.GetService(service);
            }
            return siteService;
        }
    
        /// <summary>
        /// Routine to handle exceptions thrown during an operation.
        /// </summary>
        /// <param name="e">Exception which was thrown.</param>
        /// <returns>Boolean indicating whether the exception should be rethrown.</returns>
		protected virtual bool HandleException(Exception e)
		{
            return HandleException(e, true);
        }

        /// <summary>
        /// Routine to handle exceptions thrown during an operation.
        /// </summary>
        /// <param name="e">Exception which was thrown.</param>
        /// <param name="transitionToErrorState">Boolean indicating whether or not the component should 
        /// be transitioned to an error state.</param>
        /// <returns>Boolean indicating whether the exception should be rethrown.</returns>
		protected virtual bool HandleException(Exception e, bool transitionToErrorState)
		{
            // Get the global change in behavior policies
            
            if (e is InvalidStateTransitionException && (bool) GetPolicy(ComponentCategory + ".ThrowOnInvalidTransition", true)==true)
            {
                // An invalid transition is rethrown without entering Error while the category
                // policy ThrowOnInvalidTransition is true, which is the default. With the policy
                // false, it falls through to the standard case below. The policy value must be a
                // bool.
                return true;
            }

            // errorState handler should deal with get{} errors so that we don't throw it twice
            // Also, stop exceptions may be thrown while stopping its children
            else if (e is ThreadStateException || e is ThreadAbortException || e is AbortedException || e is StoppedException)
            {
                // Special Cases
                if (State == TmComponentState.Settingup)
                {
                    // We're cleanup up anyway.
                    Cleanup();
                    // A stop during Settingup runs Cleanup before the rethrow.
                    return true;
                }
                // During Running, the state is left as it is. This branch never sets ErroredState.
                if (State == TmComponentState.Running)
                {
                    return true;
                }
                try
                {
                    TransitionTo(TmComponentState.Error);
                }
                catch (Exception)
                {
                    // If Error itself is refused, the state is forced to UnAssembled directly,
                    // with no StateChanged event.
                    m_currentState = ImplementedStates[(int)TmComponentState.UnAssembled];
                }
                return true;       
            }

            // This is the standard case
            else
            {
                // The first failure records the state it happened in, which Clear uses to decide
                // where to return. A failure while ErroredState is already set skips Error and
                // forces UnAssembled without an event. With transitionToErrorState false, the
                // state is not touched.
                if (transitionToErrorState == true) 
                {
                    if (this.ErroredState == null)
                    {
                        ErroredState = CurrentState;
                        try
                        {
                            TransitionTo(TmComponentState.Error);
                        }
                        catch (Exception)
                        {
                            m_currentState = ImplementedStates[(int)TmComponentState.UnAssembled];
                        }
                    }
                    else
                    {
                        m_currentState = ImplementedStates[(int)TmComponentState.UnAssembled];
                    }
                }
                return true;
            }
        }        

        /// <summary>
        /// Routine for initializing component properties (called from constructor).
        /// </summary>
        protected virtual void InitializeProperties()
        {
            // clear the errored state, since the component may be transitioning out of the error state
            this.ErroredState = null;
        }

        [PublishAction(PublishActions.DoNotPublish)]
        protected bool ChildComponentsCreated
        {
            get
            {
                return m_childComponentsCreated;
            }
        }

        /// <summary>
        /// Routine for initializing all child components.
        /// </summary>
        protected virtual void CreateChildComponents()
        {
            // set the bool first so that the call to components.Components doesn't cause an infinite loop
            m_childComponentsCreated = true;
            
            // Call the customizations this component has for initializing it's child components
            this.InitializeChildComponents();

			// this is so the class doesn't have to implement a container
			if (Components == null)
			{
				return;
			}

			// for each component, add the handler so we get state change events
            foreach (IComponent component in Components.Components)
            {
                // Handlers are removed before they are added, so repeated calls leave one
                // subscription each. ITmExecutable is checked first, so such a child gets only the
                // executable StateChanged handler. ChildStateChanged is wired for every
                // ITmComponent.
                if (component is ITmExecutable)
                {
                    ((ITmExecutable)component).StateChanged -= TmExecutableChildEventListener; // Make sure to remove older handler
					((ITmExecutable)component).StateChanged += TmExecutableChildEventListener;
                }
                else if (component is ITmComponent)
                {
                    ((ITmComponent)component).StateChanged -= TmComponentChildEventListener; // Make sure to remove older handler
                    ((ITmComponent)component).StateChanged += TmComponentChildEventListener;
                }

                if (component is ITmComponent)
                {
                    ((ITmComponent)component).ChildStateChanged -= TmChildEventListener; // Make sure to remove older handler
                    ((ITmComponent)component).ChildStateChanged += TmChildEventListener;
                }
            }

            return;
        }

        /// <summary>
        /// User customizable function to initialize a component's child components.
        /// </summary>
        protected virtual void InitializeChildComponents()
        {
            // customizations reside in derived classes
        }

        /// <summary>
        /// User customizable assemble.
        /// </summary>
        protected virtual void UserAssemble()
        { 
            // customizations reside in derived classes
        }

        /// <summary>
        /// User customizable setup.
        /// </summary>
        protected virtual void UserSetup()
        { 
            // customizations reside in derived classes
        }

        /// <summary>
        /// User customizable cleanup.
        /// </summary>
        protected virtual void UserCleanup()
        { 
            // customizations reside in derived classes
        }

        /// <summary>
        /// User customizable clear.
        /// </summary>
        protected virtual void UserClear(bool toUnassembled)
        {
            // customizations reside in derived classes
        }

        /// <summary>
        /// User customizable dispose.
        /// </summary>
        protected virtual void UserDispose()
        { 
            // Unhooks every child. Outside Disposing, each child is disposed here. During
            // Disposing, the container's own Dispose disposes the children along with the
            // container.
            if (Components != null)
            {
                foreach (IComponent component in Components.Components)
                {
                    if (component is ITmExecutable)
                    {
                        ((ITmExecutable)component).StateChanged -= TmExecutableChildEventListener; // Make sure to remove older handler
                    }
                    else if (component is ITmComponent)
                    {
                        ((ITmComponent)component).StateChanged -= TmComponentChildEventListener; // Make sure to remove older handler
                    }

                    if (component is ITmComponent)
                    {
                        ((ITmComponent)component).ChildStateChanged -= TmChildEventListener; // Make sure to remove older handler
                    }
                    
                    // we will already be disposing this ourselves
                    if (State != TmComponentState.Disposing) 
                    {
                        component.Dispose();
                    }
                }   
                if (State == TmComponentState.Disposing)
                {
                    Components.Dispose();
                }
            }
            // Resetting the flag makes the next Assemble or ChildComponents access create the
            // children again.
            m_childComponentsCreated = false;
        }
    
        /// <summary>
        /// Raises the StateChanged event with the states converted to TmComponentState values. Can be
        /// overridden in child classes (with custom enums for their states) to communicate them in a type safe manner.
        /// </summary>
        /// <param name="fromState">The state that the component is transitioning from.</param>
        /// <param name="toState">The state that the component is transitioning to.</param>
        protected virtual void OnStateChanged (State fromState, State toState)
        {
            if (StateChanged != null) 
            {
                // Both states must carry a TmComponentState enum value. Derived classes with their
                // own enums override this to report those values.
                StateChanged(this, new TmComponentStateChangeEventArgs((TmComponentState) fromState.GetEnumValue(typeof(TmComponentState)), (TmComponentState) toState.GetEnumValue(typeof(TmComponentState))));
            }
        } 

        /// <summary>
        /// Event generated when a state transition occurs in TmComponents.
        /// </summary>
		public event TmComponentStateChangeEventHandler StateChanged;

        /// <summary>
        /// Overridden from Component and called by Dispose()
        /// </summary>
        /// <param name="disposing">True if called by Dispose(), false if called by the finalizer.</param>
        protected override void Dispose(bool disposing)
        {
            // A nonzero count means the counted step has already run, so later calls return at
            // once.
            if (m_disposeCount > 0)
            {
                return;  // dispose already in progress
            }
            
            // Disposing is entered before the count is incremented, because TransitionTo throws
            // once the count is nonzero. A finalizer call with disposing false skips both the
            // transition and UserDispose.
            if (disposing == true)
            {
                m_disposeCalled = true;
                TransitionTo(TmComponentState.Disposing);
                UserDispose();
            }
            
            // Only the first call to reach this point goes on to Component.Dispose.
            if (Interlocked.Increment(ref m_disposeCount) != 1)
            {
                return;  // dispose already called only want to clean up once
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates a table of available states so they can be passed around as TmComponentState values
        /// </summary>
        /// <remarks>Must be overridden for inheriting classes so they can create their own enums which implement the components enum.</remarks>
        protected virtual void CreateAndAddStates(ref StateTable states)
        {
            try 
			{
				// If derived classes require additional states or alternate transitions this function must be overridden

				states = new StateTable();

                // States are keyed by their TmComponentState integer value.
                states.Add((int)TmComponentState.UnAssembled, new UnAssembledState());

                states.Add((int)TmComponentState.Assembling, new AssemblingState());

                states.Add((int)TmComponentState.Assembled, new AssembledState());

                states.Add((int)TmComponentState.Settingup, new SettingupState());

                states.Add((int)TmComponentState.Setup, new SetupState());

                RunningState RunningState = new RunningState(); 
                states.Add((int)TmComponentState.Running, RunningState);

                states.Add((int)TmComponentState.Cleaningup, new CleaningupState());

                states.Add((int)TmComponentState.Cleanedup, new CleanedupState());

                states.Add((int)TmComponentState.Error, new ErrorState());

                states.Add((int)TmComponentState.Clearing, new ClearingState());

                states.Add((int)TmComponentState.Disposing, new DisposingState());

                // Running may transition to itself. Leaving it for Clearing or Settingup goes by
                // way of a Cleanup step.
                RunningState.AddDirectTransition((int)TmComponentState.Running);
                
                RunningState.AddCleanupToDisposeTransition();

                // Add Transitions to Clearing and Setup states through Cleanup
                RunningState.AddTransitionState(new TransitionPath((int)TmComponentState.Clearing, new string[] {"Cleanup"}, typeof(TmComponent)));
                RunningState.AddTransitionState(new TransitionPath((int)TmComponentState.Settingup, new string[] {"Cleanup"}, typeof(TmComponent)));

                // Add enumerators for each state for backwards compatibility
                AddStatesToEnum(typeof (TmComponentState), ref states);
			}
			catch (Exception ex)
			{
				// Any failure while building the table is rethrown as a critical state-machine
				// error that wraps the cause.
				TmException tmFrameworkEx = new
					TmException(SR.GetString("CriticalStateMachineError"), ex);

                throw tmFrameworkEx;
			}
		}

        #region Alternate Dynamic Discovery Support for Runtime Browsable functionality

        /// <summary>
        /// Child components of this component, created on first access.
        /// </summary>
        ComponentCollection ITmRuntime.ChildComponents
        {
            get
            {
                // Reading the children creates them if needed, without assembling. With no
                // container, an empty collection is returned rather than null.
                if (!ChildComponentsCreated)
                {
                    CreateChildComponents();
                }
                if (Components == null)
                {
                    return new ComponentCollection(new IComponent[0]);
                }
                return Components.Components;
            }
        }

        PropertyInfo[] m_pIArray = null;
        BindingFlags m_currentBindingFlags = 0;
        /// <summary>
        /// Load properties dynamically at runtime for those declared RuntimeBrowsable
        /// </summary>
        PropertyDescriptorCollection ITmRuntime.GetProperties(BindingFlags bindingFlags, Attribute[] filterAttributes)
        {
            // Reflection is repeated only when the flags differ from the previous call. Zero flags
            // mean public instance properties with the hierarchy flattened.
            if (m_pIArray == null || bindingFlags != m_currentBindingFlags) 
            {
                if (bindingFlags == 0)
                {
                    bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy;
                }
                m_currentBindingFlags = bindingFlags;
                m_pIArray = this.GetType().GetProperties(m_currentBindingFlags);
            }

            PropertyDescriptorCollection pDcollection = new PropertyDescriptorCollection(null);

            foreach (PropertyInfo pi in m_pIArray)
            {
                PropertyDescriptor pd = TypeDescriptor.CreateProperty(this.GetType(), pi.Name, pi.PropertyType, null);
                // A property is kept only if it carries every attribute in filterAttributes.
                if (pd.Attributes.Contains(filterAttributes))
                {
                    pDcollection.Add(pd);
                }
            }
            return pDcollection;
        }

        PropertyDescriptorCollection m_pDCollection = null;
        /// <summary>
        /// Load all properties which are tagged for discovery at runtime.
        /// </summary>
        PropertyDescriptorCollection ITmRuntime.GetProperties()
        {
            // Built once per instance and then cached. Only properties matching
            // RuntimeBrowsable(true) are kept.
            if (m_pDCollection == null)
            {
                m_pDCollection = new PropertyDescriptorCollection(null);
                PropertyInfo[] pIArray = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
                Attribute[] attributeArray = new Attribute[1] { new RuntimeBrowsableAttribute(true) };

                foreach (PropertyInfo pi in pIArray)
                {
                    PropertyDescriptor pd = TypeDescriptor.CreateProperty(this.GetType(), pi.Name, pi.PropertyType, null);
                    if (pd.Attributes.Contains(attributeArray))
                    {
                        m_pDCollection.Add(pd);
                    }
                }
            }
            return m_pDCollection;
        }

        private void InitializeComponent()
        {
        }
        #endregion

        #region Data

		private State m_erroredState = null;
		private int m_destinationStateValue = 0;
        private string m_locator = null;
        private string m_reportingName = null;
        private string m_componentCategory = String.Empty;

        private object syncRoot = new object();

        private bool m_destinationStateSet = false;

        private State m_currentState;

		private bool m_childComponentsCreated = false;

        private int m_disposeCount = 0;
        private bool m_disposeCalled = false;

		private TmContainer m_children = null;
        private IPauseService  m_PauseService =  null;
        private IConfigurationDataService m_ConfigurationDataService = null;

        private static StateTable m_tmComponentStates = null;

        #endregion        
    }
    #endregion

    /// <summary>
    /// Container with helper methods to support TmFramework specific services.
    /// </summary>
    public class TmContainer : System.ComponentModel.Container
    {
        #region Data

        private IServiceProvider m_serviceProvider;

        #endregion
        /// <summary>
        /// Basic constructor for the container.
        /// </summary>
        public TmContainer() : base() { }

        /// <summary>
        /// This provider is consulted only after the container's own services.
        /// </summary>
        public TmContainer(IServiceProvider serviceProvider): this()
        {
            m_serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Overrideable method for accessing services of the type described in the
        /// serviceType parameter.
        /// </summary>
        /// <param name="serviceType">Type of service to acquire.</param>
        /// <returns>The requested service cast as an object.</returns>
        protected override object GetService(Type serviceType)
        {
            object returnObject;
            
            returnObject = base.GetService(serviceType);
            if (returnObject != null)
            {
                return returnObject;
            }

            // no siting support intended
            if (serviceType == typeof(System.ComponentModel.Design.IDictionaryService) || 
                serviceType == typeof(System.ComponentModel.Design.IExtenderListService) || 
                serviceType == typeof(System.ComponentModel.Design.IComponentChangeService)) 
            {
                // These design-time services are never forwarded to the provider, so this
                // container never supplies them.
                return null;
            }            
            if (m_serviceProvider != null) 
            {
                return m_serviceProvider.GetService(serviceType);                
            }
            return null;
        }
    }
}
