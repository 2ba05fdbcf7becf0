using System;
using System.Collections;

namespace Agilent.TMFramework.ComponentModel.StateMachine
{
	/// <summary>
	/// This is a simple strongly typed wrapper around Hashtable.
	/// </summary>
	[ Serializable() ]	
	public class StateTable : IDictionary, ICloneable
	{
		/// <summary>
		/// Keys are ints and values are State; the interface members cast, so a key or value of
		/// another type throws InvalidCastException.
		/// </summary>
		protected Hashtable innerHash;
		#region Constructors
		
		public StateTable()
		{
			innerHash = new Hashtable();
		}

		public StateTable(StateTable original)
		{
			// The copy has its own hashtable but shares the same State objects with the original.
			innerHash = new Hashtable(original.innerHash);
		}

		public StateTable(IDictionary dictionary)
		{
			innerHash = new Hashtable(dictionary);
		}

		public StateTable(int capacity)
		{
			innerHash = new Hashtable(capacity);
		}

		public StateTable(IDictionary dictionary, float loadFactor)
		{
			innerHash = new Hashtable(dictionary, loadFactor);
		}

		public StateTable(IHashCodeProvider codeProvider, IComparer comparer)
		{
			innerHash = new Hashtable(codeProvider, comparer);
		}

		/// <summary>
		/// The int load factor is widened to float by the Hashtable constructor it calls.
		/// </summary>
		public StateTable(int capacity, int loadFactor)
		{
			innerHash = new Hashtable(capacity, loadFactor);
		}

		public StateTable(IDictionary dictionary, IHashCodeProvider codeProvider, IComparer comparer)
		{
			innerHash = new Hashtable(dictionary, codeProvider, comparer);
		}

		public StateTable(int capacity, IHashCodeProvider codeProvider, IComparer comparer)
		{
			innerHash = new Hashtable(capacity, codeProvider, comparer);
		}

		public StateTable(IDictionary dictionary, float loadFactor, IHashCodeProvider codeProvider, IComparer comparer)
		{
			innerHash = new Hashtable(dictionary, loadFactor, codeProvider, comparer);
		}

		public StateTable(int capacity, float loadFactor, IHashCodeProvider codeProvider, IComparer comparer)
		{
			innerHash = new Hashtable(capacity, loadFactor, codeProvider, comparer);
		}
		#endregion

		#region Properties
		public bool IsReadOnly
		{
			get
			{
				return innerHash.IsReadOnly;
			}
		}


		public State this [ int key ]
		{
			get
			{
				// A missing key yields null, which the cast passes through, so the indexer returns
				// null instead of throwing.
				return (State) innerHash[key];
			}
			set
			{
				innerHash[key] = (State) value;
			}
		}


		public ICollection Values
		{
			get
			{
				return innerHash.Values;
			}
		}

		public ICollection Keys
		{
			get
			{
				return innerHash.Keys;
			}
		}

		public bool IsFixedSize
		{
			get
			{
				return innerHash.IsFixedSize;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return innerHash.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return innerHash.Count;
			}
		}

		public object SyncRoot
		{
			get
			{
				return innerHash.SyncRoot;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Implementation of ICloneable.Clone
		/// </summary>
		/// <returns>A shallow copy of the table</returns>
		public StateTable Clone()
		{
			StateTable clone = new StateTable();
			// Only the table is copied; the clone holds the same State instances.
			clone.innerHash = (Hashtable) innerHash.Clone();
			return clone;			
		}

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// This method exposes the same interface as Hashtable.ContainsKey.
		/// </summary>
		/// <param name="key">An int key.</param>
		/// <returns>True if the key exists in the dictionary.</returns>
		public bool ContainsKey(int key)
		{
			return  innerHash.ContainsKey(key);
		}

		/// <summary>
		/// This method checks the dictionary for the existance of a 
		/// specified State value.
		/// </summary>
		/// <param name="value">An instance of a State object.</param>
		/// <returns>True if the value exists in the dictionary.</returns>
		public bool ContainsValue(State value)
		{
			return innerHash.ContainsValue(value);
		}

		/// <summary>
		/// Return a synchronized (i.e., thread-safe) wrapper around the
		/// StateTable.
		/// </summary>
		/// <param name="nonSync">The StateTable to synchronize.</param>
		/// <returns>A synchronized wrapper around the StateTable.</returns>
		public static StateTable Synchronized(StateTable nonSync)
		{
			StateTable clone = new StateTable();
			// The wrapper shares the hashtable of the table given, so changes through either are
			// seen in both.
			clone.innerHash = Hashtable.Synchronized(nonSync.innerHash);
			return clone;
		}
		#endregion

		#region IEnumerator Implementation
		/// <summary>
		/// This method retrieves an enumerator to iterate the dictionary contents.
		/// </summary>
		/// <returns>An enumerator for the dictionary to enumerate keys and values</returns>
		public StateTableEnumerator GetEnumerator()
		{
			return new StateTableEnumerator(this);
		}

		IDictionaryEnumerator IDictionary.GetEnumerator()
		{
			return new StateTableEnumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		#region IDictionary implementation
		public void Remove(int key)
		{
			innerHash.Remove(key);
		}

		void IDictionary.Remove(Object key)
		{
			// Unboxing requires an int key; a key boxed as another numeric type throws.
			this.Remove((int) key);
		}
		
		/// <summary>
		/// This method exposes the same interface as Hashtable.ContainsKey.
		/// </summary>
		/// <param name="key">An int key.</param>
		/// <returns>True if the key exists in the dictionary.</returns>
		public bool Contains(int key)
		{
			return innerHash.Contains(key);
		}

		bool IDictionary.Contains(Object key)
		{
			return this.Contains((int) key);
		}


		/// <summary>
		/// This method exposes the same interface as Hashtable.Clear.
		/// </summary>
		public void Clear()
		{
			innerHash.Clear();
		}

		/// <summary>
		/// This method provides an easy way to add int/State pairs 
		/// into the dictionary.
		/// </summary>
		/// <param name="key">An int value.</param>
		/// <param name="value">A State value.</param>
		public void Add(int key, State value)
		{
			innerHash.Add(key, value);
		}

		void IDictionary.Add(Object key, Object value)
		{
			this.Add((int) key, (State) value);
		}


		Object IDictionary.this[ Object key ]
		{
			get
			{
				return this[(int) key];
			}
			set
			{
				this[(int) key] = (State) value;
			}
		}
		#endregion

		#region ICollection implementation

		public void CopyTo(Array array, int index)
		{
			innerHash.CopyTo(array, index);
		}
		#endregion

		/// <summary>
		/// For debugging purposes only.  This method retrieves the contents of the
		/// hashtable in a semi-readable form.
		/// </summary>
		internal Hashtable InnerHash
		{
			get
			{
				return innerHash;
			}
		}
	}
}
