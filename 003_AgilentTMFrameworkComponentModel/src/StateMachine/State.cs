/*
 * Models a component lifecycle as one class per state, each holding a table of allowed target
 * states keyed by their int values. A caller asks the current state to move to a target with
 * TransitionTo, passing the component as context, and the state makes whatever calls that move
 * needs (such as Assemble, Setup, Cleanup or ClearOutcome). While a derived state is still in its
 * default setup, a switch makes those calls directly. Once AddTransitionState runs again after
 * construction, the switch is bypassed and the base class invokes the stored TransitionPath
 * methods by reflection. A target missing from the table raises InvalidStateTransitionException.
 */
using System;
using System.Reflection;
using System.Collections;
using Agilent.TMFramework.ComponentModel.Exceptions;

namespace Agilent.TMFramework.ComponentModel.StateMachine
{
	/// <summary>
	/// Base for every lifecycle state; subclasses fill the transition table in their constructors
	/// and may override TransitionTo with direct calls.
	/// </summary>
	public abstract class State
	{
		#region Properties

		/// <summary>
		/// Defaults 0 and "State" are overwritten by each derived constructor with that class's
		/// Value and Name constants.
		/// </summary>
		protected int m_value;
		protected string m_name;

		/// <summary>
		/// Maps a target state's int value to its TransitionPath; AddTransitionState keeps at most
		/// one entry per target.
		/// </summary>
		protected Hashtable m_transitionToStates;
		#endregion

		#region Property Accessors
		/// <summary>
		/// Derived classes declare a const named Value that hides this property, so through a State
		/// reference this returns m_value, which their constructors copy from the const.
		/// </summary>
		public int Value{get{return m_value;}}
		public string Name{get{return m_name;}}

		/// <summary>
		/// True for resting states (UnAssembled, Assembled, Setup, Cleanedup, Error, Paused,
		/// Stopped), false for in-progress ones.
		/// </summary>
		public abstract bool IsTransitionedState{get;}
		public abstract bool IsTransitioningState{get;}
		/// <summary>
		/// The resting state this state leads to, or its own value if it is already resting; for
		/// example Settingup gives 700 (Setup).
		/// </summary>
		public abstract int TransitionedState{get;}
 
		public int[] TransitionToStates
		{
			get
			{
				int[] vals;
				// Keys are copied in Hashtable enumeration order, which is not sorted by state
				// value.
				vals = new int[this.m_transitionToStates.Keys.Count];
				m_transitionToStates.Keys.CopyTo(vals,0);
				return vals;
			}
		}

		public Hashtable TransitionTos
		{
			get
			{
				// Returns the live table; entries added or removed through it skip
				// OnTransitionAdd, so InDefault is left unchanged.
				return this.m_transitionToStates;
			}
		}
	
		#endregion

		/// <summary>
		/// Per-state values keyed by enum Type, read with GetEnumValue and written with
		/// SetEnumValue.
		/// </summary>
		protected Hashtable EnumValues = new Hashtable();

		/// <summary>
		/// While true, derived TransitionTo overrides use their hard-coded switch; OnTransitionAdd
		/// clears it, handing control to the stored TransitionPath methods.
		/// </summary>
		protected bool InDefault = true;

		protected State()
		{
			m_transitionToStates = new Hashtable();
			m_value = 0;
			m_name = "State";

		}

		public object GetEnumValue(Type enumType)
		{
			// Returns null when no value was stored for enumType.
			return EnumValues[enumType];
		}

		public void SetEnumValue(Type enumType, object enumValue)
		{
			// Hashtable.Add throws ArgumentException if a value for this Type is already stored,
			// so each Type can be set only once.
			EnumValues.Add(enumType,enumValue);
		}
        /// <summary>
        /// Base version for direct transitions, overrided to implement transition for specific states
        /// </summary>
        /// <param name="toState"></param>
        /// <param name="context"></param>
		public virtual void TransitionTo(State toState, object context)
		{
            // Dereferences context, so a null context throws NullReferenceException before the
            // table is checked.
            Type ctype = context.GetType();
			if(m_transitionToStates.ContainsKey(toState.Value))
			{
                object[] objargs;
                // Methods run in path order on context with no arguments; an exception from one
                // stops the rest and arrives wrapped in TargetInvocationException, then propagates
                // to the caller.
                foreach (MethodInfo miStateTransition in (m_transitionToStates[toState.Value] as TransitionPath))
                {
                    try
                    {
                        objargs = null;
                        miStateTransition.Invoke(context, objargs);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
			}
			else
			{
                // The message is built from the target's name and this state's name, e.g. moving
                // from Paused to Disposing when no Disposing entry exists.
                string str = SR.GetString("TransitionStateInvalid", toState.Name, Name);
                throw new InvalidStateTransitionException(str);
			}
		}


        /// <summary>
        /// Called when the transitions are added to the state's hashtable of transitions.
        /// They don't need to have a transitionTo executed since they are all set up with
        /// "direct transitions" by default.  There are many new states that would fall down 
        /// to the direct transition and do the wrong thing even if a direct transition is 
        /// possible, so we want to tell any specialized state class that a transition path is 
        /// being added now so that it can be aware that some public API has overridden the default
        /// direct transitions and set up something specific.  Getting here means that the enumerated
        /// state that calls the AddTransitionState needs to implement the logic to facilitate a valid
        /// transition, but it must do so knowing that it is overriding the direct transition (if any) 
        /// defined for that state.
        /// </summary>
        /// <param name="toStatePath"></param>
        protected virtual void OnTransitionAdd(TransitionPath toStatePath)
        {
			// Any added path, including direct ones made in constructors, disables the default
			// switch, which is why constructors set InDefault back to true last.
			InDefault = false;
        }

		public virtual void AddTransitionState(TransitionPath toStatePaths)
		{
            // If exists then overwrite it, we just override
			if(m_transitionToStates.ContainsKey(toStatePaths.ToState) == true)
			{
                // Remove first because Hashtable.Add throws on an existing key; the later path
                // always replaces the earlier one.
                m_transitionToStates.Remove(toStatePaths.ToState);
				m_transitionToStates.Add(toStatePaths.ToState, toStatePaths);
            }
			else
			{
				m_transitionToStates.Add(toStatePaths.ToState, toStatePaths);
			}
			// Runs after the table is updated, so an override already sees the new entry.
			OnTransitionAdd(toStatePaths);
       }

		public virtual void AddDirectTransition(int stateValue)
		{
			// A direct transition is a path with only ToState set and no method names supplied.
			TransitionPath toStatePath = new TransitionPath();
			toStatePath.ToState = stateValue;
			AddTransitionState(toStatePath);
		}

        public virtual void AddCleanupToErrorTransition()
        {
			// Also makes Cleaningup a direct target, so the component can move to Error either
			// through Cleaningup or straight with a Cleanup call.
			AddDirectTransition(CleaningupState.Value);
			TransitionPath toStatePath = new TransitionPath(
				ErrorState.Value, 
				new MethodInfo[] {typeof(ITmComponent).GetMethod("Cleanup",BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.Instance)}
				);
			AddTransitionState(toStatePath);
        }

        public virtual void AddCleanupToDisposeTransition()
        {
			// Same pattern as AddCleanupToErrorTransition, but the Cleanup path leads to
			// Disposing.
			AddDirectTransition(CleaningupState.Value);
			TransitionPath toStatePath = new TransitionPath(
				DisposingState.Value,
				new MethodInfo[] { typeof(ITmComponent).GetMethod("Cleanup", BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.Instance) }
				);
			AddTransitionState(toStatePath);
        }

		public virtual void RemoveTransition(int stateValue)
		{
			// Removing a target that is not present does nothing; the removal does not call
			// OnTransitionAdd, so InDefault is unchanged.
			if(m_transitionToStates.ContainsKey(stateValue))
			{
				m_transitionToStates.Remove(stateValue);
			}
		}

	}

	#region Derived state classes
	public class UnAssembledState : State
	{
		/// <summary>
		/// State values order the lifecycle numerically: Disposing 50, UnAssembled 100, Assembling
		/// 200, Clearing 300, Assembled 400, Cleanedup 500, Settingup 600, Setup 700, Cleaningup
		/// 800, Running 900 and beyond.
		/// </summary>
		public const int Value = 100;
		public const string Name = "UnAssembled";

		public UnAssembledState()
			: base()
		{
			m_value = Value;
			m_name = Name;
            AddDirectTransition(AssemblingState.Value);
            AddDirectTransition(DisposingState.Value);
			// Skipping Assembling to reach Settingup needs Assemble; reaching Running needs
			// Assemble and then Setup.
			this.AddTransitionState(new TransitionPath(SettingupState.Value, new string[] { "Assemble" }, typeof(ITmComponent)));
			this.AddTransitionState(new TransitionPath(RunningState.Value, new string[] { "Assemble", "Setup" }, typeof(ITmComponent)));
            // The AddTransitionState calls above cleared InDefault through OnTransitionAdd;
            // resetting it keeps the direct switch active until a later caller adds a path.
            InDefault = true;
		}

        public override void TransitionTo(State toState, object context)
        {
			// The switch applies only when context is an ITmComponent and no path was added after
			// construction; otherwise base.TransitionTo runs the stored methods.
			if(context is ITmComponent && InDefault)
            {
                if (m_transitionToStates.ContainsKey(toState.Value) )
				{
					switch(toState.Value)
					{
						case DisposingState.Value:
						case AssemblingState.Value:
							// Just do direct transition					
							   return;
						// Only Assemble is called here, since the move into Settingup itself needs
						// no further call.
						case SettingupState.Value:
							((ITmComponent)context).Assemble();
							return;   
						// Only Setup is called here; its move to Settingup runs Assemble first (case
						// above), as the stored path would. SetupAbortCheck runs only for TmExecutable
						// contexts.
						case RunningState.Value:
							((ITmComponent)context).Setup();
							if(context is TmExecutable)
								((TmExecutable)context).SetupAbortCheck();
							return;   
						default:
							break;
					}
				}

            }
            // Reached for targets not handled above, non-ITmComponent contexts or overridden
            // paths; the base throws if the target is absent.
            base.TransitionTo(toState, context);
        }

        public override bool IsTransitionedState
        {
            get { return true; }
        }

        public override bool IsTransitioningState
        {
            get { return false; }
        }

        public override int TransitionedState
        {
            get { return Value; }
        }
    }

	public class AssemblingState : State
	{
		public const int Value = 200;
		public const string Name = "Assembling";

		public AssemblingState()
			: base()
		{
			m_value = Value;
			m_name = Name;
			AddDirectTransition(AssembledState.Value);
			AddDirectTransition(ErrorState.Value);
			InDefault = true;
		}
        
        public override bool IsTransitionedState
        {
            get { return false; }
        }

        public override bool IsTransitioningState
        {
            get { return true; }
        }

        public override int TransitionedState
        {
			// In progress, so it reports where it is heading: Assembled (400).
			get { return AssembledState.Value; }
        }

        public override void TransitionTo(State toState, object context)
        {
			if(context is ITmComponent && InDefault)
            {
				if (m_transitionToStates.ContainsKey(toState.Value))
				{
					switch(toState.Value)
					{
						// Both targets were registered as direct transitions, so no component call
						// is needed.
						case AssembledState.Value:
						case ErrorState.Value:
							// Just do direct transition					
							return;   
						default:
							break;
					}
				}

            }
            base.TransitionTo(toState, context);
        }
	}

	public class AssembledState : State
	{
		public const int Value = 400;
		public const string Name = "Assembled";

		public AssembledState()
			: base()
		{
			m_value = Value;
			m_name = Name;
			AddDirectTransition(SettingupState.Value);
			AddDirectTransition(ClearingState.Value);
            AddDirectTransition(DisposingState.Value);
            // From Assembled, reaching Running needs only Setup, because assembly already
            // happened.
            this.AddTransitionState(new TransitionPath(
                RunningState.Value,
                new string[] { "Setup" }, typeof(ITmComponent)));
            InDefault = true;
		}

        public override bool IsTransitionedState
        {
            get { return true; }
        }

        public override bool IsTransitioningState
        {
            get { return false; }
        }

        public override int TransitionedState
        {
            get { return Value; }
        }

		public override void TransitionTo(State toState, object context)
		{
			if(context is ITmComponent && InDefault)
			{
				if (m_transitionToStates.ContainsKey(toState.Value) )
				{
					switch(toState.Value)
					{
						case DisposingState.Value:
						case ClearingState.Value:
						case SettingupState.Value:
							return;
						// Same handling as UnAssembled to Running: Setup, then SetupAbortCheck
						// only when the context is a TmExecutable.
						case RunningState.Value:
							((ITmComponent)context).Setup();
							if(context is TmExecutable)
								((TmExecutable)context).SetupAbortCheck();
							return;
						default:
							break;
					}
				}

			}
			base.TransitionTo(toState, context);
		}

	}

	public class SettingupState : State
	{
		public const int Value = 600;
		public const  string Name = "Settingup";

		public SettingupState()
			:base()
		{
			m_value = Value;
			m_name = Name;
            AddDirectTransition(SetupState.Value);
            // Error is reached with a Cleanup call; Cleaningup is a plain direct move, both
            // registered by AddCleanupToErrorTransition.
            this.AddCleanupToErrorTransition();
			InDefault = true;
		}

        public override void TransitionTo(State toState, object context)
        {
			if(context is ITmComponent && InDefault)
			{
                if (m_transitionToStates.ContainsKey(toState.Value))
				{
					switch(toState.Value)
					{
						case SetupState.Value:
						case CleaningupState.Value:
							// Just do direct transition					
							   return;
						case ErrorState.Value:
							((ITmComponent)context).Cleanup();
							return;   
						default:
							break;
					}
				}

			}
            base.TransitionTo(toState, context);
        }

        public override bool IsTransitionedState
        {
            get { return false; }
        }

        public override bool IsTransitioningState
        {
            get { return true; }
        }

        public override int TransitionedState
        {
			get { return SetupState.Value; }
        }
	}

	public class SetupState : State
	{
		public const int Value = 700;
		public const string Name = "Setup";

		public SetupState()
			: base()
		{
			m_value = Value;
			m_name = Name;
			AddDirectTransition(RunningState.Value);
			TransitionPath tp = new TransitionPath(
				ClearingState.Value,
				new string[] { "Cleanup" },
				typeof(ITmComponent));
			// Clearing from Setup runs Cleanup; AddCleanupToDisposeTransition then adds Cleaningup
			// as direct and Disposing with Cleanup.
			AddTransitionState(tp);
			AddCleanupToDisposeTransition();
			InDefault = true;
		}

        public override void TransitionTo(State toState, object context)
        {
			if (context is ITmComponent && InDefault)
			{
				if (m_transitionToStates.ContainsKey(toState.Value))
				{
					switch (toState.Value)
					{
						case CleaningupState.Value:
						case RunningState.Value:
							// Just do direct transition					
							return;
						case DisposingState.Value:
						case ClearingState.Value:
							((ITmComponent)context).Cleanup();
							return;
						default:
							break;
					}
				}

			}
			base.TransitionTo(toState, context);
		}

        public override bool IsTransitionedState
        {
            get { return true; }
        }

        public override bool IsTransitioningState
        {
            get { return false; }
        }

        public override int TransitionedState
        {
			get { return Value; }
        }
	}

	public class RunningState : State
	{
		public const int Value = 900;
		public const string Name = "Running";


		/// <summary>
		/// Does not override TransitionTo, so its moves always go through base.TransitionTo and the
		/// stored paths.
		/// </summary>
		public RunningState()
			: base()
		{
			m_value = Value;
			m_name = Name;
            // Registers Cleaningup as direct and Error via Cleanup.
            this.AddCleanupToErrorTransition();
		}

        public override bool IsTransitionedState
        {
            get { return false; }
        }

        public override bool IsTransitioningState
        {
            get { return true; }
        }

        public override int TransitionedState
        {
            // Running is in progress and reports Stopped (960) as its resting state.
            get { return StoppedState.Value; }
        }
	}

	public class CleaningupState : State
	{
		public const int Value = 800;
		public const string Name = "Cleaningup";

		public CleaningupState()
			:base()
		{
			m_value = Value;
			m_name = Name;
			// Cleaning up may end in Cleanedup or fall into Error; neither requires a call.
			AddDirectTransition(CleanedupState.Value);
			AddDirectTransition(ErrorState.Value);
			InDefault = true;
		}

		public override bool IsTransitionedState
		{
			get { return false; }
		}

		public override bool IsTransitioningState
		{
			get { return true; }
		}

		public override int TransitionedState
		{
			get { return CleanedupState.Value; }
		}

		public override void TransitionTo(State toState, object context)
        {
			if(context is ITmComponent && InDefault)
            {
                if (m_transitionToStates.ContainsKey(toState.Value))
				{
					switch(toState.Value)
					{
						case CleanedupState.Value:
						case ErrorState.Value:
							// Just do direct transition					
							   return;
						default:
							break;
					}
				}
            }
            base.TransitionTo(toState, context);
        }
	}

	public class CleanedupState : State
	{
		public const int Value = 500;
		public const string Name = "Cleanedup";

		public CleanedupState()
			:base()
		{
			m_value = Value;
			m_name = Name;
			AddDirectTransition(ErrorState.Value);
			AddDirectTransition(ClearingState.Value);
            AddDirectTransition(DisposingState.Value);
			AddDirectTransition(SettingupState.Value);
            // Running from Cleanedup needs Setup again because the cleanup undid the setup.
            this.AddTransitionState(new TransitionPath(
                RunningState.Value,
                new string[] { "Setup" }, typeof(ITmComponent)));
			InDefault = true;
		}

		public override bool IsTransitionedState
		{
			get { return true; }
		}

		public override bool IsTransitioningState
		{
			get { return false; }
		}

		public override int TransitionedState
		{
			get { return Value; }
		}
        public override void TransitionTo(State toState, object context)
        {
			if(context is ITmComponent && InDefault)
			{
				if (m_transitionToStates.ContainsKey(toState.Value) )
				{
					switch(toState.Value)
					{
						case ClearingState.Value:
						case ErrorState.Value:
						case DisposingState.Value:
						case SettingupState.Value:
							return;
						case RunningState.Value:
							((ITmComponent)context).Setup();
							return;
						default:
							break;
					}
				}
			}
			base.TransitionTo(toState, context);
        }
	}

	public class ErrorState : State
	{
		public const int Value = 1000;
		public const string Name = "Error";

		/// <summary>
		/// Error allows only Disposing or Clearing; it does not override TransitionTo, so both run
		/// through base.TransitionTo.
		/// </summary>
		public ErrorState()
			:base()
		{
			m_value = Value;
			m_name = Name;

			AddDirectTransition(DisposingState.Value);
			AddDirectTransition(ClearingState.Value);

		}

        public override bool IsTransitionedState
        {
            get { return true; }
        }

        public override bool IsTransitioningState
        {
            get { return false; }
        }

        public override int TransitionedState
        {
            get { return Value; }
        }
	}

	public class ClearingState : State
	{
		public const int Value = 300;
		public const string Name = "Clearing";

		public ClearingState()
			:base()
		{

			m_value = Value;
			m_name = Name;
			// Clearing can settle on Assembled, drop to UnAssembled, or fail to Error.
			AddDirectTransition(AssembledState.Value);
            AddDirectTransition(UnAssembledState.Value);
            AddDirectTransition(ErrorState.Value);
			InDefault = true;
		}

        public override bool IsTransitionedState
        {
            get { return false; }
        }

        public override bool IsTransitioningState
        {
            get { return true; }
        }

        public override int TransitionedState
        {
			// Reports Assembled (400) as its resting state, although UnAssembled is also a direct
			// target.
			get { return AssembledState.Value; }
        }

        public override void TransitionTo(State toState, object context)
        {
			if(context is ITmComponent && InDefault)
            {
				if (m_transitionToStates.ContainsKey(toState.Value) )
				{
					switch(toState.Value)
					{
						case AssembledState.Value:
						case UnAssembledState.Value:
						case ErrorState.Value:
							// Just do direct transition					
                            return;
						default:
							break;
					}
				}
            }
            base.TransitionTo(toState, context);
        }
	}

	public class DisposingState : State
	{
		public const int Value = 50;
		public const string Name = "Disposing";

		public DisposingState()
			:base()
		{
			m_value = Value;
			m_name = Name;
            // Registers Disposing as a target of itself, so a repeated request to dispose is
            // accepted rather than rejected.
            AddDirectTransition(Value);
			InDefault = true;
		}

        public override bool IsTransitionedState
        {
            get { return false; }
        }

        public override bool IsTransitioningState
        {
            get { return true; }
        }

        public override int TransitionedState
        {
            // Disposing is in progress and reports UnAssembled (100) as its resting state.
            get { return UnAssembledState.Value; }
        }
        public override void TransitionTo(State toState, object context)
        {
			if(context is ITmComponent && InDefault)
            {
				if (m_transitionToStates.ContainsKey(toState.Value) )
				{
					switch(toState.Value)
					{
							// case can arise where the direct transition is overriden because the transition
							// takes a long time and the status with GenericAsyncResult should be changed to async 
							// so that it does not hang the UI calling this method again and again to get the 
							// AsyncCompleteState.  In the case where the overriden transition is the same value as the
							// state value symbolized by this object don't direct transition again. Occurs when this transition
							// is overridden with 
							// AddTransitionState(new TransitionPath (Value, new string[]{"Dispose"}, typeof(objectwithLongDisposetime)));
						case  Value:
							// Just do direct transition					
							return;

						default:
							break;
					}
				}
            }
            base.TransitionTo(toState, context);
        }
	}

	public class PausingState : State
	{
        public const int Value = 910;
        public const string Name = "Pausing";
		/// <summary>
		/// Pausing accepts a wide set of targets, all direct except Error, which runs Cleanup via
		/// AddCleanupToErrorTransition.
		/// </summary>
		public PausingState() : base ()
		{
			m_value = Value;
			m_name=Name;

			AddDirectTransition(AssemblingState.Value);
			AddDirectTransition(ClearingState.Value);
			AddDirectTransition(AssembledState.Value);
			AddDirectTransition(CleanedupState.Value);
			AddDirectTransition(SetupState.Value);
			AddDirectTransition(PausedState.Value);

			AddCleanupToErrorTransition();

			AddDirectTransition(RunningState.Value);
			AddDirectTransition(SettingupState.Value);
			AddDirectTransition(StoppingState.Value);
			AddDirectTransition(StoppedState.Value);
			InDefault=true;
		}

		#region State Classes Overrides
		public override void TransitionTo(State toState, object context)
		{
			// Pause-related states switch on ITmExecutable contexts rather than ITmComponent, then
			// cast to ITmComponent where Cleanup is needed.
			if(context is ITmExecutable && InDefault)
			{
                if (m_transitionToStates.ContainsKey(toState.Value))
				{
					switch(toState.Value)
					{
						case  AssemblingState.Value:
						case  ClearingState.Value:
						case  AssembledState.Value :
						case  CleanedupState.Value :
						case  SettingupState.Value:
						case SetupState.Value :
						case CleaningupState.Value:
						case RunningState.Value:
						case PausedState.Value:
						case StoppingState.Value:
						case StoppedState.Value:
							return;
						case ErrorState.Value:
							((ITmComponent)(ITmExecutable)context).Cleanup();
							return;
						default:
							break;
					}
				}
			}
			base.TransitionTo (toState, context);
		}


		public override bool IsTransitionedState
		{
			get { return false; }
		}

		public override bool IsTransitioningState
		{
			get { return true; }
		}

		public override int TransitionedState
		{
			// Pausing settles on Paused (920).
			get { return PausedState.Value; }
		}


		#endregion State Classes Overrides

	}

	public class PausedState : State
	{
		public const int Value = 920;
		public const string Name = "Paused";

		public PausedState() : base ()
		{
			m_value = Value;
			m_name=Name;
			AddDirectTransition(AssemblingState.Value);
			AddDirectTransition(ClearingState.Value);
			AddDirectTransition(CleaningupState.Value);
			AddDirectTransition(RunningState.Value);
			AddDirectTransition(SettingupState.Value);

			AddDirectTransition(StoppingState.Value);

			// Adds Cleaningup as direct and Disposing via Cleanup; Paused has no Error or Stopped
			// entry, so those targets throw.
			AddCleanupToDisposeTransition();

			InDefault=true;
		}

		public override void TransitionTo(State toState, object context)
		{
			if(context is ITmExecutable && InDefault)
			{
				if (m_transitionToStates.ContainsKey(toState.Value))
				{
					switch(toState.Value)
					{
						case  AssemblingState.Value:
						case  ClearingState.Value:
						case SettingupState.Value :
						case CleaningupState.Value :
						case RunningState.Value :
						case StoppingState.Value :
						   return;
						case DisposingState.Value:
							((ITmComponent)(ITmExecutable)context).Cleanup();
							return;
						default:
							break;
					}
				}
			}
			base.TransitionTo (toState, context);
		}

		public override bool IsTransitionedState
		{
			get { return true; }
		}

		public override bool IsTransitioningState
		{
			get { return false; }
		}

		public override int TransitionedState
		{
			get { return Value; }
		}
 	}

	public class StoppingState : State
	{
		public const int Value = 930;
		public const string Name = "Stopping";

		public StoppingState() : base ()
		{
			m_value = Value;
			m_name = Name;
			// Stopping lists itself as a target, so a repeated stop request is accepted.
			AddDirectTransition(Value);
			AddDirectTransition(StoppedState.Value);
			AddDirectTransition(SetupState.Value);

			AddCleanupToErrorTransition();

			InDefault = true;
		}

        public override void TransitionTo(State toState, object context)
        {
			if(context is ITmExecutable && InDefault)
			{
				if (m_transitionToStates.ContainsKey(toState.Value))
				{
					switch(toState.Value)
					{
						case CleaningupState.Value:
						case StoppingState.Value:
						case StoppedState.Value:
							// Just do direct transition					
							   return;
						case ErrorState.Value:
							((ITmComponent)(ITmExecutable)context).Cleanup();
							   return;
						default:
							break;
					}
				}
			}
            base.TransitionTo(toState, context);
        }

        public override bool IsTransitionedState
        {
            get { return false; }
        }

        public override bool IsTransitioningState
        {
            get { return true; }
        }

        public override int TransitionedState
        {
            get { return StoppedState.Value; }
        }

	}

	public class StoppedState : State
	{
		public const int Value = 960;
		public const string Name = "Stopped";

		public StoppedState() : base ()
		{
			m_value = Value;
			m_name = Name;

			// Restarting from Stopped clears the previous outcome; the stored paths here name
			// methods on TmExecutable rather than ITmComponent.
			AddTransitionState(
				new TransitionPath(
				RunningState.Value,
				new string[] {"ClearOutcome"}, 
				typeof(TmExecutable)));


			AddCleanupToDisposeTransition();

			AddTransitionState(
				new TransitionPath(
				ClearingState.Value,	
				new string[]{"Cleanup"}, 
					typeof(TmExecutable)));

			// Going back to Settingup runs Cleanup then ClearOutcome, so the next setup starts
			// from a cleaned, cleared executable.
			AddTransitionState(
				new TransitionPath(
				SettingupState.Value,
				new string[]{"Cleanup", "ClearOutcome"}, 
				typeof(TmExecutable)));


			AddTransitionState(
				new TransitionPath(
				ErrorState.Value,
				new string[]{"Cleanup"}, 
				typeof(TmExecutable)));

			InDefault = true;
		}	

		public override void TransitionTo(State toState, object context)
		{
			if(context is ITmExecutable && InDefault)
			{
				if (m_transitionToStates.ContainsKey(toState.Value))
				{
					switch(toState.Value)
					{
						// Cleaningup was added as a direct target by
						// AddCleanupToDisposeTransition, so no call is needed.
						case CleaningupState.Value:
						   return;
						case RunningState.Value:	
						   ((ITmExecutable)context).ClearOutcome();;
						   return;
						case DisposingState.Value:	
						case ClearingState.Value:
						// Disposing, Clearing and Error all need Cleanup, matching each stored
						// single-method path.
						case ErrorState.Value:
						   ((ITmComponent)(ITmExecutable)context).Cleanup();
						   return;
						case SettingupState.Value:
							((ITmComponent)(ITmExecutable)context).Cleanup();
							((ITmExecutable)context).ClearOutcome();;
							return;
						default:
							break;
					}
				}
			}
			base.TransitionTo(toState,context);
		  }

		public override bool IsTransitionedState
		{
			get { return true; }
		}

		public override bool IsTransitioningState
		{
			get { return false; }
		}

		public override int TransitionedState
		{
			// Stopped is a resting state, so it reports its own value, 960.
			get { return Value; }
		}
	}
	
	#endregion Derived state classes
}
