/*
 * Enumerates a StateTable by wrapping the enumerator of its inner Hashtable. Key and Value cast
 * each entry to int and State, while Entry and Current pass the Hashtable's DictionaryEntry
 * through unchanged.
 */
using System;
using System.Collections;

namespace Agilent.TMFramework.ComponentModel.StateMachine
{
	
	/// <summary>
	/// This is a strongly typed dictionary enumerator which allows someone to
	/// enumerate the contents of the dictionary.
	/// </summary>
	public class StateTableEnumerator : IDictionaryEnumerator
	{
		private IDictionaryEnumerator innerEnumerator;
		
		internal StateTableEnumerator(StateTable enumerable)
		{
			// This enumerator reads the live table, so changing the StateTable while enumerating
			// breaks it under Hashtable's own rules.
			innerEnumerator = (IDictionaryEnumerator) enumerable.InnerHash.GetEnumerator();
		}

		public int Key
		{
			get
			{
				// The cast throws InvalidCastException for any entry whose key is not an int.
				return (int) innerEnumerator.Key;
			}
		}

		Object IDictionaryEnumerator.Key
		{
			get
			{
				return Key;
			}
		}

		public State Value
		{
			get
			{
				return (State) innerEnumerator.Value;
			}

		}

		Object IDictionaryEnumerator.Value
		{
			get
			{
				return Value;
			}
		}

		public DictionaryEntry Entry
		{
			get
			{
				return innerEnumerator.Entry;
			}

		}
	
		public void Reset()
		{
			innerEnumerator.Reset();
		}
	
		public bool MoveNext()
		{
			return innerEnumerator.MoveNext();
		}

		
		public Object Current
		{
			get
			{
				// Gives a boxed DictionaryEntry rather than a State, so a non-generic foreach
				// yields entries.
				return innerEnumerator.Current;
			}
		}
	}
}
