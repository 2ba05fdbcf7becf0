using System;
using System.Collections;

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// ResultsTablePreferences defines a SortedList collection class that works off the Name property
	/// of a ResultsTablePreference object.  This collection is designed to track preferences for a 
	/// multi-column ResultsGrid.
	/// </summary>
	public class ResultsTablePreferences : ICollection, ICloneable, IDisposable
	{
		/// <summary>
		/// This interface provides a "typed" interface which makes it easy to access the underlying
		/// ResultsTablePreferences from the collection.
		/// </summary>
		public interface IPreferencesEnumerator
		{
			/// <summary>
			/// The current preference record at the current location.
			/// </summary>
			ResultsTablePreference Current{ get;} 

			/// <summary>
			/// Moves the enumerator to the next element of the collection.
			/// </summary>
			/// <returns>True if the move was successful, false otherwise</returns>
			bool MoveNext(); 

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the 
			/// collection.
			/// </summary>
			void Reset();						
		}
		/// <summary>
		/// This is the enumerator object that allows easy enumeration through the collection.
		/// </summary>
		public class Enumerator : IEnumerator, IPreferencesEnumerator
		{
			/// <summary>
			/// Enumerates the wrapped SortedList directly, so entries come in key order and
			/// changing the list while enumerating invalidates it.
			/// </summary>
			private IDictionaryEnumerator m_enumerator;

			internal Enumerator(ResultsTablePreferences enumerable)
			{
				m_enumerator = enumerable.Preferences.GetEnumerator();
			}

			/// <summary>
			/// The current preference object for the current element in the enumerator.
			/// </summary>
			public ResultsTablePreference Preference
			{
				get
				{
					return (ResultsTablePreference)m_enumerator.Value;
				}
			}

			/// <summary>
			/// Reset the iterator to before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				m_enumerator.Reset();
			}

			/// <summary>
			/// Move to the next element in the collection.
			/// </summary>
			/// <returns>True if we had a next element, false if we encountered the end of the enumeration.</returns>
			public bool MoveNext()
			{
				return m_enumerator.MoveNext();
			}

			/// <summary>
			/// The current preference object for the current element in the enumerator.
			/// </summary>
			public ResultsTablePreference Current
			{
				get
				{
					// Current unwraps the DictionaryEntry; Preference reads the same value through
					// IDictionaryEnumerator.Value.
					return (ResultsTablePreference)((DictionaryEntry)m_enumerator.Current).Value;
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return this.Current;
				}
			}
		}

		private SortedList m_preferences;
		private ResultsGrid m_owner;

		/// <summary>
		/// Create the collection of table preferences to work with.
		/// </summary>
		public ResultsTablePreferences()
		{
			SortedList sl = new SortedList();
			// The default constructor wraps the list in a synchronized wrapper; the other
			// constructors create an unsynchronized list.
			m_preferences = System.Collections.SortedList.Synchronized(sl);
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="original">The original set of preferences.</param>
		public ResultsTablePreferences(ResultsTablePreferences original)
		{
			// Copies the entries but shares the preference objects, whose Owner still points at
			// the original collection.
			m_preferences = new SortedList(original.m_preferences);
		}

		internal ResultsTablePreferences(IDictionary dictionary)
		{
			m_preferences = new SortedList(dictionary);
		}

		internal ResultsTablePreferences(IComparer comparer)
		{
			m_preferences = new SortedList(comparer);
		}

		internal ResultsTablePreferences(int initialCapacity)
		{
			m_preferences = new SortedList(initialCapacity);
		}

		internal ResultsTablePreferences(IDictionary dictionary, IComparer comparer)
		{
			m_preferences = new SortedList(dictionary, comparer);
		}

		internal ResultsTablePreferences(IComparer comparer, int capacity)
		{
			m_preferences = new SortedList(comparer, capacity);
		}

		/// <summary>
		/// Returns an enumerator that allows iteration over the underlying ResultsTablePrefernces.
		/// </summary>
		/// <returns>An IPreferencesEnumerator object</returns>
		public virtual IPreferencesEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		/// <summary>
		/// Internal property to set the Owner of this ResultsTablePreferences object
		/// </summary>
		internal ResultsGrid Owner
		{
			set
			{
				m_owner = value;
			}
			get
			{
				return m_owner;
			}
		}

		/// <summary>
		/// Removes the preference of the specified name.
		/// </summary>
		/// <param name="name">Name of the preference to remove.</param>
		public void Remove(string name)
		{
			if (m_preferences.Contains(name))
			{
				// Detaches the preference so its dialog no longer pushes changes to this
				// collection's grid.
				this[name].Owner = null;
				m_preferences.Remove(name);
			}
		}

		/// <summary>
		/// Returns true if an item of the specified name has been stored in the collection
		/// </summary>
		/// <param name="name">Name of the preference to check for.</param>
		public bool Contains(string name)
		{
			return m_preferences.Contains(name);
		}

		/// <summary>
		/// Empties the collection.
		/// </summary>
		public void Clear()
		{
			// Cleared preferences keep their Owner reference to this collection.
			m_preferences.Clear();
		}

		/// <summary>
		/// Indicates if the underlying collection is readonly.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return m_preferences.IsReadOnly;
			}
		}

		/// <summary>
		/// Add a pre-constructed ResultsTablePreference object to the underlying collection
		/// </summary>
		/// <param name="preference">The pre-constructed ResultsTablePreference object
		/// to add</param>
		public void Add(ResultsTablePreference preference)
		{
			if (preference == null)
				throw new ArgumentNullException("preference");

			// A preference with an existing name replaces the old one instead of causing the
			// duplicate-key exception SortedList.Add would throw; the replaced entry keeps its
			// Owner.
			if (m_preferences.Contains(preference.Name))
				m_preferences.Remove(preference.Name);

			preference.Owner = this;
			// The key is the name at the time of adding; renaming the preference later does not
			// rekey it.
			m_preferences.Add(preference.Name, preference);
		}

		/// <summary>
		/// Adds a new preference object of the specified type to the collection.
		/// </summary>
		/// <param name="name">Name (aka column name) of the field for which we're updating the preferences.</param>
		/// <param name="caption">Caption (aka column title) for the field for which we're updating the preferences.</param>
		/// <param name="width">Width (in pixels) for the column we're updating preferences for</param>
		/// <param name="visible">Specifies whether the column is visible or not</param>
		public void Add(string name, string caption, int width, bool visible)
		{
			if (name == null)
				throw new ArgumentNullException("name", ResMgr.ArgumentStringCannotBeNull("name"));
			if (caption == null)
				throw new ArgumentNullException("caption", ResMgr.ArgumentStringCannotBeNull("caption"));
			// Zero passes this check and the constructor, giving a zero-width preference; the
			// alignment overload rejects zero.
			if (width < 0)
				throw new ArgumentOutOfRangeException("width", ResMgr.ColumnWidthOutOfRange);

			ResultsTablePreference rtp = new ResultsTablePreference(name, caption, width, visible);
			// Add(ResultsTablePreference) also sets the owner, so this assignment repeats it.
			rtp.Owner = this;
			Add(rtp);
		}

		/// <summary>
		/// Adds a new preference object of the specified type to the collection.
		/// </summary>
		/// <param name="name">Name (aka column name) of the field for which we're updating the preferences.</param>
		/// <param name="caption">Caption (aka column title) for the field for which we're updating the preferences.</param>
		/// <param name="width">Width (in pixels) for the column we're updating preferences for</param>
		/// <param name="visible">Specifies whether the column is visible or not</param>
		/// <param name="alignment">Specifies how cells in the column should be aligned</param>
		public void Add(string name, string caption, int width, bool visible, System.Windows.Forms.HorizontalAlignment alignment)
		{
			if (name == null)
				throw new ArgumentNullException("name", ResMgr.ArgumentStringCannotBeNull("name"));
			if (caption == null)
				throw new ArgumentNullException("caption", ResMgr.ArgumentStringCannotBeNull("caption"));
			if (width <= 0)
				throw new ArgumentOutOfRangeException("width");

			ResultsTablePreference rtp = new ResultsTablePreference(name, caption, width, visible, alignment);
			rtp.Owner = this;
			Add(rtp);
		}

		/// <summary>
		/// Adds a new preference object of the specified type to the collection.
		/// </summary>
		/// <param name="name">Name (aka column name) of the field for which we're updating the preferences.</param>
		/// <param name="caption">Caption (aka column title) for the field for which we're updating the preferences.</param>
		/// <param name="width">Width (in pixels) for the column we're updating preferences for</param>
		/// <param name="visible">Specifies whether the column is visible or not</param>
		/// <param name="alignment">Specifies how cells in the column should be aligned</param>
		/// <param name="useValueFieldDecorations">True if we should use value field decorations
		/// (<=FIELD=> or "Error Value"), false otherwise.  Value field decorations are only
		/// relevant for fields that are of type ResultField</param>
		/// <param name="verbose">True if we should use verbose value field decorations (e.g.,
		/// <=MyLongFieldName=> or "Error: X1223" instead of <=FIELD=> or verbose "Error").
		/// Value Field Decorations are only relevant for fields that are of type ResultField</param>
		public void Add(string name, string caption, int width, bool visible, System.Windows.Forms.HorizontalAlignment alignment, bool useValueFieldDecorations, bool verbose)
		{
			if (name == null)
				throw new ArgumentNullException("name", ResMgr.ArgumentStringCannotBeNull("name"));
			if (caption == null)
				throw new ArgumentNullException("caption", ResMgr.ArgumentStringCannotBeNull("caption"));
			if (width < 0)
				throw new ArgumentOutOfRangeException("width", ResMgr.ColumnWidthOutOfRange);

			ResultsTablePreference rtp = new ResultsTablePreference(name, caption, width, visible, alignment, useValueFieldDecorations, verbose);
			rtp.Owner = this;
			Add(rtp);
		}

		/// <summary>
		/// Adds a new preference object of the specified type to the collection.
		/// </summary>
		/// <param name="name">Name (aka column name) of the field for which we're updating the preferences.</param>
		/// <param name="caption">Caption (aka column title) for the field for which we're updating the preferences.</param>
		/// <param name="width">Width (in pixels) for the column we're updating preferences for</param>
		/// <param name="visible">Specifies whether the column is visible or not</param>
		/// <param name="alignment">Specifies how cells in the column should be aligned</param>
		/// <param name="dateTimeFormat">(.NET format) String indicating the format for (ResultField type) date/times appearing 
		/// in <=FIELD=> format.</param>
		/// <param name="numericFormat">(.NET format) String indicating the format for (ResultField type) numeric values appearing 
		/// in <=FIELD=> format, or for numeric columns (such as an Expected Value column)</param>
		public void Add(string name, string caption, int width, bool visible, System.Windows.Forms.HorizontalAlignment alignment, string dateTimeFormat, string numericFormat)
		{
			if (name == null)
				throw new ArgumentNullException("name", ResMgr.ArgumentStringCannotBeNull("name"));
			if (caption == null)
				throw new ArgumentNullException("caption", ResMgr.ArgumentStringCannotBeNull("caption"));
			if (width < 0)
				throw new ArgumentOutOfRangeException("width", ResMgr.ColumnWidthOutOfRange);

			ResultsTablePreference rtp = new ResultsTablePreference(name, caption, width, visible, alignment, dateTimeFormat, numericFormat);
			rtp.Owner = this;
			Add(rtp);
		}

		/// <summary>
		/// Gets or sets a particular ResultsTablePreference record by name (column name)
		/// </summary>
		public ResultsTablePreference this[string name]
		{
			get
			{
				return (ResultsTablePreference)m_preferences[name];
			}
			set
			{
				// Renames the preference to match its key so lookups and UpdateDataColumn agree; a
				// null value throws NullReferenceException. The replaced entry's Owner is left as
				// it was, and the new value's Owner is not set.
				value.Name = name;
				m_preferences[name] = value;
			}
		}

		void ICollection.CopyTo(System.Array array, int index)
		{
			m_preferences.CopyTo(array, index);
		}

		/// <summary>
		/// Returns the number of elements in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return m_preferences.Count;
			}
		}

		/// <summary>
		/// Returns an ICollection object that can be used to iterate the values of this collection.  You should iterate
		/// the values (rather than the keys) if you want to see all the ResultsTablePreference objects.  This collection
		/// is sorted by name (aka column name).
		/// </summary>
		public ICollection Values
		{
			get 
			{
				return m_preferences.Values;
			}
		}

		/// <summary>
		/// Returns an ICollection object that can be used to iterate the key of this collection.  Iterating the keys, as 
		/// opposed to the values (see Values property), will not allow the caller to see the ResultsTablePreference items
		/// themselves.  This collection is sorted by key, which is the string name (aka column name) property.
		/// </summary>
		public ICollection Keys
		{
			get 
			{
				return m_preferences.Keys;
			}
		}

		/// <summary>
		/// Returns true if the Underlying collection is of fixed size
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return m_preferences.IsFixedSize;
			}
		}

		bool ICollection.IsSynchronized
		{
			get
			{
				return m_preferences.IsSynchronized;
			}
		}

		/// <summary>
		/// Returns an object that can be used to synchronize access to this collection.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return m_preferences.SyncRoot;
			}
		}

		/// <summary>
		/// Releases the underlying collection.
		/// </summary>
		public void Dispose()
		{
			// After disposal every member that touches the list throws NullReferenceException.
			m_preferences = null;
		}

		/// <summary>
		/// Returns true if the collection contains an item with the specified key (the column name - the Name property)
		/// </summary>
		/// <param name="key">The name of the key to check</param>
		public bool ContainsKey(string key)
		{
			return m_preferences.ContainsKey(key);
		}

		/// <summary>
		/// Returns true if the collection contains an item with the specified value (i.e., an item with the
		/// same name and property values).
		/// </summary>
		/// <param name="value">The ResultsTablePreference objet to check for.</param>
		public bool ContainsValue(ResultsTablePreference value)
		{
			return m_preferences.ContainsValue(value);
		}

		/// <summary>
		/// Static method to return a synchronized (thread safe) version of this collection.
		/// </summary>
		/// <param name="nonSyncFields">The non-threadsafe version of the collection.</param>
		public static ResultsTablePreferences Synchronized(ResultsTablePreferences nonSyncFields)
		{
			// The new wrapper shares the same underlying list as the argument, so changes through
			// either are seen by both; Owner is not carried over.
			ResultsTablePreferences safeFields = new ResultsTablePreferences();
			safeFields.m_preferences = SortedList.Synchronized(nonSyncFields.m_preferences);

			return safeFields;
		}

		/// <summary>
		/// Clones this collection.  This is a shallow copy: the preference objects
		/// themselves are shared with the original.
		/// </summary>
		public ResultsTablePreferences Clone()
		{
			ResultsTablePreferences clone = new ResultsTablePreferences();
			// SortedList.Clone copies the entries but not the synchronized wrapper's locking, and
			// the clone has no Owner.
			clone.m_preferences = (SortedList)m_preferences.Clone();

			return clone;
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		internal SortedList Preferences
		{
			get
			{
				return m_preferences;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// The cast succeeds because GetEnumerator returns an Enumerator, which implements
			// IEnumerator; an override returning another IPreferencesEnumerator would have to do
			// the same.
			return (System.Collections.IEnumerator)GetEnumerator();
		}
	}
}
