using System;
using System.Resources;
using System.Collections;
using System.Threading;
using System.ComponentModel;

using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// The runtime form of a sequence definition. It builds flow controls and items, owns the
	/// property wrappers keyed by full name, and copies property values to and from the definition
	/// around each run.
	/// </summary>
	public sealed class SequenceRuntime : Sequence
    {
        /// <summary>
        /// <para>Instantiates a new <see cref="SequenceRuntime"/>.</para>
        /// </summary>
        /// <returns><para>A new <see cref="SequenceRuntime"/>.</para></returns>
		/// <param name="container">
		/// <para>A <see cref="System.ComponentModel.IContainer"/> to which this
		/// <see cref="SequenceRuntime"/> is added.</para>
		/// </param>
		public SequenceRuntime(IContainer container) : base(container)
		{
			m_runPolicy = string.Empty;
			m_needReassembly = false;
			m_disposeCount = 0;
			InitializeProperties();
		}

		/// <summary>
		/// <para>Instantiates a new <see cref="SequenceRuntime"/>.</para>
		/// </summary>
		public SequenceRuntime()
		{
			m_runPolicy = string.Empty;
			m_needReassembly = false;
			m_disposeCount = 0;
			InitializeProperties();
		}
		#region Public Properties

		/// <summary>
		/// The configuration policy applied to this sequence during its execution
		/// if no policy is applied to the Initialize flow control.
		/// </summary>
		public string RunPolicy
		{
			get {return m_runPolicy;}
			set {m_runPolicy = value;}
		}

		/// <summary>
		/// <para>The sequence definition.</para>
		/// </summary>
		/// <remarks>
		/// <para>The sequence definition used to define this runtime sequence.</para>
		/// </remarks>
		public Agilent.TMFramework.Sequencing.Design.SequenceDefinition Definition
		{
			set
			{
				if (m_definition != null)
				{
					m_definition.DefinitionChanged -= new Agilent.TMFramework.Sequencing.Design.DefinitionChangeEventHandler(DefinitionChanged);

				}

				m_definition = value;

				if (m_definition != null)
				{
					m_definition.DefinitionChanged += new Agilent.TMFramework.Sequencing.Design.DefinitionChangeEventHandler(DefinitionChanged);
				}
			}
			get { return m_definition; }
		}

		/// <summary>
		/// <para>Extensible collection of sequence flow controls.</para>
		/// </summary>
		/// <remarks>
		/// <para>Collection of sequence flow controls.</para>
		/// </remarks>
		public SortedList FlowControls
		{
			get {return m_flowControls;}
		}
		       /// <summary>
		/// <para>Extensible collection of sequence properties</para>
		/// </summary>
		/// <remarks>
		/// <para>Collection of sequence properties and references.</para>
		/// </remarks>
		public SortedList Properties
		{
			get { return m_properties; }
		}

		/// <summary>
		/// <para>Object that defines the set of applications in the sequence.</para>
		/// </summary>
		/// <remarks>
		/// <para>Defines the set of applications in the sequence.</para>
		/// </remarks>
		public SequenceApplication Application
		{
			get { return m_application; }
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// <para>Assembles this sequence for execution</para>
		/// </summary>
		/// <remarks>
		/// <para>Assembles this sequence for execution by retrieving the proper
		/// class and its associated setting (arguments and member values).</para>
		/// </remarks>
		protected override void UserAssemble()
		{
			if (m_definition == null)
			{
				return;
			}

			// Do not bother to initialize the sequence if the host application
			// is not running;  instead return right away.
			if (! Design.SequenceHost.IsValid())
			{
				return;
			}

			m_needReassembly = false;

			// A locator still equal to the default type name has not been set by the host, so it
			// gets a results root path.
			if (this.Locator == this.GetType().Name)
			{
				this.Locator = ResultsHelper.InitialAbsolutePath();
            }

            ISequenceControl flowControl = null;
			foreach(Agilent.TMFramework.Sequencing.Design.FlowControlDefinition flowControlDefinition in m_definition.FlowControls)
			{
				// Create the FlowControl and add it to the collection.
				AddFlowControl(flowControlDefinition);
				// AddFlowControl stores the flow control under FullName but it is looked up by
				// Name, so this works only where the two match.
				flowControl = GetFlowControl(flowControlDefinition.Name);

                string flowControlLocator = ResultsHelper.AppendFieldPath(this.Locator, flowControlDefinition.Name);

				flowControl.Locator = flowControlLocator;
				flowControl.ReportingName = flowControlDefinition.Name;

				foreach(Design.NamedItemList itemsDefinition in flowControlDefinition.ItemLists)
				{
					string itemListLocator = flowControlLocator;
                    // The default "Items" list adds no path segment, so its items sit directly
                    // under the flow control's locator.
                    if (itemsDefinition.Name != "Items")
                    {
                        itemListLocator = ResultsHelper.AppendFieldPath(itemListLocator, itemsDefinition.Name);
                    }

					// Gather up the runtime instances of sequence items (handler and custom flow control items).
					// Then add them to the flow control.
					foreach(Design.SequenceItemDefinition itemDefinition in itemsDefinition.Items)
					{
						SequenceItemRuntime itemRuntime = null;

						itemRuntime = itemDefinition.CreateItemRuntime();

						itemRuntime.ReportingName = itemDefinition.Name;
						itemRuntime.Locator = ResultsHelper.AppendFieldPath(itemListLocator, itemDefinition.Name);
						itemRuntime.Definition = itemDefinition;
                        itemRuntime.RuntimeRoot = this;

						((FlowControl)flowControl).AddSequenceItem(itemsDefinition.Name, itemRuntime);
					}
				}
			}

            object propertyValue = null;
            SequenceProperty wrapper = null;
            foreach(Agilent.TMFramework.Sequencing.Design.PropertyDefinition propertyDefinition in m_definition.Properties)
		    {
                propertyValue = null;
                // "App" is always bound to this runtime's application object, whatever value the
                // definition holds, and the definition is updated to match.
                if (propertyDefinition.Name == "App")
                {
                    propertyValue = m_application;
                    propertyDefinition.CurrentValue.SetValue(m_application);
				}
				else
				{
                    if (propertyDefinition.CurrentValue != null && propertyDefinition.CurrentValue.Kind != TextKind.NullValue)
                    {
                        propertyValue = propertyDefinition.CurrentValue.GetValue();
                    }
                    // Component values join this container under their full name so they are
                    // disposed with it.
                    if (propertyValue is IComponent)
                    {
                        this.Components.Add((IComponent)propertyValue, propertyDefinition.FullName);
                    }
				}

				wrapper = new SequenceProperty(propertyDefinition.TypeId);

				// wrapper takes care of safe type conversion
                wrapper.SetValue(propertyValue);
                m_properties[propertyDefinition.FullName] = wrapper;
            }
			
			// Set execution engine to the flow control named Main.
			m_mainFlowControl = (FlowControl)GetFlowControl("Main");

			// Do other base class initialization.
			base.UserAssemble();

			// Do user initialization.
			FlowControl initializeFlowControl = GetFlowControl("Initialize") as FlowControl;

			if (initializeFlowControl != null)
			{
				PolicyOverride initializePolicyOverride = null;

				try
				{
					initializeFlowControl.StateChanged += new TmExecutableStateChangeEventHandler(TmExecutableStateChanged);
					initializeFlowControl.ChildStateChanged += new Agilent.TMFramework.ComponentModel.Utility.TmExecutableChildStateChangeEventHandler(TmExecutableChildEventListener);


                    // Definition values are copied into the wrappers before Initialize runs and
                    // copied back after it, so changes made there reach the definition.
                    GetDefinitionPropertyValues();

                    // do the initialization here, passing any applicable RunPolicy	
                    if (initializeFlowControl.RunPolicy != string.Empty)
                    {
                        // policy is cached so we reset it after the call to Run by calling Reset
                        initializePolicyOverride = new PolicyOverride(initializeFlowControl.RunPolicy, true);
                    }
                    else 
                    {
                        // policy is cached so we reset it after the call to Run by calling Reset
                        initializePolicyOverride = new PolicyOverride("Initialization", true);
						
                    }

					// A pending step request is handed to the Initialize flow control and handed
					// back afterwards, so only one executable holds it at a time.
					initializeFlowControl.StepRequested = this.StepRequested;
					this.StepRequested = StepKind.None;

                    initializeFlowControl.Run();

					this.StepRequested = initializeFlowControl.StepRequested;
					initializeFlowControl.StepRequested = StepKind.None;

                    ReturnRuntimePropertyValues();

				}
				finally
				{
					// if we did apply a run policy, then reset it;
					if (initializePolicyOverride != null)
					{
						initializePolicyOverride.Reset();
					}

					// The handlers are removed even on failure so a later assembly does not attach
					// them twice.
					initializeFlowControl.StateChanged -= new TmExecutableStateChangeEventHandler(TmExecutableStateChanged);
					initializeFlowControl.ChildStateChanged -= new Agilent.TMFramework.ComponentModel.Utility.TmExecutableChildStateChangeEventHandler(TmExecutableChildEventListener);
				}
			}
		}


		/// <summary>
		/// <para>Performs the setup processing for this sequence.</para>
		/// </summary>
		/// <remarks>
		/// <para>Performs the setup processing for this sequence.</para>
		/// </remarks>
		protected override void UserSetup()
		{
			// DefinitionChanged sets this flag, so setup and run refuse to use flow controls built
			// from a stale definition.
			if (m_needReassembly)
			{
				throw new ArgumentException(SR.GetString("RuntimeNeedsReassemblyForSetup"));
			}
			base.UserSetup();
		}

		protected override void UserClear(bool toUnassembled)
		{
			if (m_flowControls != null)
			{
                ISequenceControl flowControl;
				foreach (DictionaryEntry entry in m_flowControls)
				{
					flowControl = (ISequenceControl)entry.Value;
                    // Only flow controls that are cleared or stopped are cleared. Flow controls in
                    // other states are left alone.
                    if (flowControl.State == TmExecutableState.Cleared || flowControl.State == TmExecutableState.Stopped)
                    {
                        flowControl.Clear();
                    }
                }
            }
            base.UserClear(toUnassembled);
        }
		/// <summary>
		/// <para>Runs instance of test sequence.</para>
		/// </summary>
		/// <remarks>
		/// <para> Runs instance of test sequence and, on termination of the
		/// sequence, performs any cleanup processing.</para>
		/// </remarks>
		protected override void UserRun()
		{
			// Do not bother to initialize the sequence if the host application
			// is not running;  instead return right away.
			if (! Design.SequenceHost.IsValid())
			{
				return;
			}

			if (m_needReassembly)
			{
				throw new ArgumentException(SR.GetString("RuntimeNeedsReassemblyForRun"));
			}

            GetDefinitionPropertyValues();

			PolicyOverride policyOverride = null;
			try
			{
				// don't override policy if user is already doing so explicitly
				if (this.RunPolicy != String.Empty)
					policyOverride = new PolicyOverride(this.RunPolicy, true);
			

				base.UserRun();
			}
			finally
			{
				// The policy is reset and the property values copied back even when the run
				// throws.
				if (policyOverride != null)
				{
					policyOverride.Reset();
				}
				ReturnRuntimePropertyValues();
			}
        }

		public override void Pause()
		{
			// Once disposal has started, pause and resume do nothing.
			if (m_disposeCount > 0)
				return;

            // Values are copied back before pausing so the definition shows the current state
            // while paused.
            ReturnRuntimePropertyValues();
			base.Pause();
			return;
		}
		
		public override void Resume()
		{
			if (m_disposeCount > 0)
				return;

            base.Resume();

			FlowControl flowControl;
			// flow controls can default to paused because we are in the state transition
			// from pause to resume so we need to set them to resume manually
			foreach (FlowControlDefinition flowControlDefinition in this.Definition.FlowControls)
			{
				flowControl = this.FlowControls[flowControlDefinition.Name] as FlowControl;
				if ((flowControlDefinition.Use == FlowControlUse.Optional)
					&& (flowControl.State == TmExecutableState.Paused))
				{
					flowControl.StepRequested = this.StepRequested;
					this.StepRequested = StepKind.None;
					flowControl.Resume();
				}
			}

            return;
		}

		// Set property values back to runtime properties
		private void ReturnRuntimePropertyValues()
		{
			SequenceProperty wrapper;
			Design.PropertyDefinition propertyDefinition; 
			// Save modified sequence definition properties
			for(int i=0; i<m_definition.Properties.Count; ++i)
			{
				propertyDefinition = m_definition.Properties[i];
                // Wrappers are stored by FullName but looked up by Name, so properties whose names
                // differ are skipped in both directions.
                wrapper = (SequenceProperty)m_properties[propertyDefinition.Name];

                if (wrapper != null)
                {
					// Handles type conversion
                    propertyDefinition.CurrentValue.SetValue(wrapper.GetValue(null));
				}
			}
		}

		// Set property wrapper values to definition values
		private void GetDefinitionPropertyValues()
		{
			SequenceProperty wrapper;
            Design.PropertyDefinition propertyDefinition;

            // Replace properties with next invocation's values
            for (int i = 0; i < m_definition.Properties.Count; i++)
            {
                propertyDefinition = m_definition.Properties[i];
                wrapper = (SequenceProperty)m_properties[propertyDefinition.Name];
                if (wrapper != null)
                {
                    wrapper.SetValue(propertyDefinition.CurrentValue.GetValue());
                }
			}
		}

		/// <summary>
		/// <para>Returns true if a definition-running sequence is executing or
		/// waiting (paused) for another executable to finish.
        /// TimePeriods in sequence will not report as executing unless timer is running.</para>
		/// </summary>
		/// <remarks>
		/// <para>Returns true if this sequence is between the optional running-delay and
		/// completed states.</para>
		/// <para>If the sequence's State is
		/// <see cref="Agilent.TMFramework.ComponentModel.TmExecutableState.Running"/>,
		/// it will return true.</para>
		/// <para>If the sequence's State is
		/// <see cref="Agilent.TMFramework.ComponentModel.TmExecutableState.Completed"/>
        /// and <see cref="Agilent.TMFramework.ComponentModel.Outcome"/> is
		/// <see cref="Agilent.TMFramework.ComponentModel.Outcome.NotRun"/>
		/// or AutoCleanup is off, it will return false.</para>
		/// <para>If the sequence's State is
		/// <see cref="Agilent.TMFramework.ComponentModel.TmExecutableState.Paused"/>,
		/// it will return true.</para>
		/// <para>If the sequence's State is
		/// <see cref="Agilent.TMFramework.ComponentModel.TmExecutableState.Stopping"/>,
		/// it will return false.</para>
		/// <para>If the sequence's State is
		/// <see cref="Agilent.TMFramework.ComponentModel.TmExecutableState.Stopped"/>,
		/// it will return false.</para>
		/// </remarks>
		public bool IsExecuting()
		{
			TmExecutableState state = this.State;

			if (state == TmExecutableState.Completed)
			{
				// A completed sequence counts as executing only if it actually ran and AutoCleanup
				// is on.
				if (this.Outcome == Outcome.NotRun || !base.AutoCleanup)
				{
					return false;
				}
			}

			if (state == TmExecutableState.Stopped)
			{
				return false;
			}

			if (state == TmExecutableState.Stopping)
			{
				return false;
			}

			if (state == TmExecutableState.Cleared)
			{
				return false;
			}

			return true;
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Initializes the internal collections.
		/// </summary>
		protected override void InitializeProperties()
		{
			// Each collection is created only if missing, so calling this again keeps existing
			// contents.
			if (m_properties == null)
			{
				m_properties = new SortedList();
			}

			if (m_flowControls == null)
			{
				m_flowControls = new SortedList(); 
			}

			if (m_application == null)
			{
				m_application = new SequenceApplication(this);
			}

			base.InitializeProperties();
		}


		/// <summary>
		/// <para>Gets the specified flow control from the internal collection.</para>
		/// </summary>
		/// <remarks>
		/// <para>Gets the specified flow control from the internal collection.</para>
		/// </remarks>
		/// <param name="name">
		/// <para>The name of the flow control to retrieve.</para>
		/// </param>
		/// <returns>
		/// <para>The specified flow control.</para>
		/// </returns>
		private ISequenceControl GetFlowControl(string name)
		{
			if (m_flowControls == null)
			{
				return null;
			}

			return (ISequenceControl)m_flowControls[name];
		}

		/// <summary>
		/// <para>Creates a specialized flow control to be added to internal collection.</para>
		/// </summary>
		/// <remarks>
		/// <para>Creates a specialized flow control to be added to internal collection.</para>
		/// </remarks>
		/// <param name="flowControlDefinition">
		/// <para>The flow control definition from which to create a flow control.</para>
		/// </param>
		private void AddFlowControl(Agilent.TMFramework.Sequencing.Design.FlowControlDefinition flowControlDefinition)
		{
			FlowControl flowControl = flowControlDefinition.CreateFlowControl();
			flowControl.Root = this;
			m_flowControls[flowControlDefinition.FullName] = flowControl;
			Components.Add(flowControl, flowControlDefinition.FullName);
		}


		/// <summary>
		/// Handles a changed sequence definition.
		/// </summary>
		private void DefinitionChanged(object sender, Agilent.TMFramework.Sequencing.Design.DefinitionChangeEventArgs e)
		{
			// Mark this runtime instance as out-of-date with respect to
			// its associate sequence definition;  thus force a reassembly.
			m_needReassembly = true;
		}

		#endregion

		#region Private Fields
		private string m_runPolicy;
		private Agilent.TMFramework.Sequencing.Design.SequenceDefinition m_definition;
		private SortedList m_flowControls;	// collection of FlowControl objects
		private SortedList m_properties;		// collection of SequenceProperty objects
		private SequenceApplication m_application;	// application object; written over any similar
		// member in the collection of properties

		// Definition has changed since last assembly
		private bool m_needReassembly;

        private int m_disposeCount;
		#endregion

        #region IDisposable Public Methods
        /// <summary>
		/// Releases the unmanaged resources used by the SequenceRuntime and optionally
		/// releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <para><see langword="true"/> to release both managed and unmanaged
		/// resources; <see langword="false"/> to release only unmanaged resources.</para>
		/// </param>
		protected override void Dispose( bool disposing )
		{
			// The first call to Dispose does the work. Later calls, including concurrent ones,
			// return at once.
			if (Interlocked.Increment(ref m_disposeCount) != 1)
			{
				return;
			}
			if( disposing )
			{
				if (m_definition != null)
				{
					m_definition.DefinitionChanged -= new Agilent.TMFramework.Sequencing.Design.DefinitionChangeEventHandler(DefinitionChanged);
				}

				if (m_flowControls != null)
				{
					m_flowControls.Clear();
					m_flowControls = null;
				}

				if(m_properties != null)
				{
					IDisposable disposableObject = null;
					// Only the wrapper entries themselves are checked for IDisposable, not the
					// values they hold.
					foreach (DictionaryEntry entry in m_properties)
					{
						if (entry.Value is IDisposable)
						{
							disposableObject = (IDisposable)entry.Value;
							disposableObject.Dispose();
						}
					}
					m_properties.Clear();
					m_properties = null;
				}
			}
			base.Dispose( disposing );
        }
        #endregion
    }

}
