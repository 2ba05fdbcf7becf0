using System;
using System.Collections;
using System.Reflection;
using Agilent.TMFramework.ComponentModel.Exceptions;

namespace Agilent.TMFramework.ComponentModel.StateMachine
{


	/// <summary>
	/// This function class defines a transition path.  A transition path allows
	/// for the description of how the target state may be reached from a source
	/// state.  Different transition functions may exist between states so different
	/// paths may be taken to get to a target state.
	/// </summary>
	public class TransitionPath : IEnumerable
	{
		#region Private Data Members
		private int m_toState;
		
		private ArrayList m_transitionFunctions = new ArrayList();
		#endregion
		#region Ctor/Destructor /Dispose
		/// <summary>
		/// Default constructor
		/// </summary>
		public TransitionPath()
		{
			// A parameterless path starts with target state 100 and no transition functions.
			m_toState = 100;
		}

		/// <summary>
		/// Overloaded constructor.  Allows for the creation of the transition path object
		/// based on a finite path in the operation.
		/// </summary>
		/// <param name="toState">State that the state machine will transition through in the current operation.</param>
		/// <param name="transitionFunctions">Transition function names of the finite set of transitions to use for a particular operation.</param>
		/// <param name="type">Type of the resource to operate on (operations may define different types).</param>
		/// <exception cref="StateMachineException">Thrown when an internal transition function is altered.</exception>
		public TransitionPath(int toState, String[] transitionFunctions, Type type)
		{
			m_toState = toState;
			MethodInfo t_info;
			
			// Names are looked up as instance or static methods, public or not (PublishResult is
			// protected internal), and each name must resolve; an unknown name throws at construction.
			foreach (String transitionFunction in transitionFunctions)
			{
				//get function based on function name
				t_info=type.GetMethod(transitionFunction, 
					BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance|BindingFlags.Static);
				if (t_info == null)
				{
					throw new StateMachineException(SR.GetString("CriticalStateMachineError"));
				}
				m_transitionFunctions.Add(t_info);
			}

		}

		/// <summary>
		/// Overloaded constructor.  Allows for the creation of the transition path object
		/// based on a finite path in the operation.
		/// </summary>
		/// <param name="toState">State that the state machine will transition through in the current operation.</param>
		/// <param name="transitionPaths">Method infos to satsify a set of transition functions.</param>
		/// <exception cref="StateMachineException">Thrown when an internal transition function is altered.</exception>
		public TransitionPath(int toState, MethodInfo[] transitionPaths)
		{
			m_toState = toState;
			foreach (MethodInfo method in transitionPaths)
			{
				//every transition function must be present
				if (method == null)
				{
					throw new StateMachineException(SR.GetString("CriticalStateMachineError"));
				}
			}
			// All entries are checked before any is added, so a null entry leaves the path empty
			// rather than partly filled.
			m_transitionFunctions.AddRange( transitionPaths );
		}
		#endregion

		//IEnumerable support
		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return m_transitionFunctions.GetEnumerator();
		}

		/// <summary>
		/// Property that gets/sets the To State for the transition
		/// function chain.
		/// </summary>
		public int ToState
		{
			get
			{
				return m_toState;
			}
			set
			{
				m_toState = value;
			}
		}

		/// <summary>
		/// Property that returns an array of functions being invoked to get
		/// to the specified state.
		/// </summary>
		public MethodInfo[] TransitionPaths
		{
			get
			{
				// The getter returns a copy, so changing the returned array does not change the
				// path.
				MethodInfo[] t_mInfoArray = new MethodInfo[m_transitionFunctions.Count];
				m_transitionFunctions.CopyTo(t_mInfoArray);
				return t_mInfoArray;
			}
			set
			{
				// The setter replaces the existing functions.
				m_transitionFunctions.Clear();
				m_transitionFunctions.AddRange(value);
			}
		}
	}
}
