namespace Agilent.TMFramework.Sequencing.Design
{
	using System;
	using System.Collections;
	using System.Xml.Serialization;
	using Agilent.TMFramework.Sequencing;
	using Agilent.TMFramework.Sequencing.Design;

	/// <summary>
	/// Collection of SequenceItemDefinition objects.
	/// </summary>
    [Serializable()]
	public class ItemList : DefinitionCollectionBase
	{
		/// <summary>
		/// Represents a strongly typed enumerator for a collection of SequenceItemDefinition objects.
		/// </summary>
		public class SequenceItemEnumerator : IEnumerator
		{
			/// <summary>
			/// Enumeration is delegated to the base collection's own enumerator, so the usual rule
			/// holds: changing the list while enumerating makes the next MoveNext or Current fail.
			/// </summary>
			private IEnumerator baseEnumerator;
			private IEnumerable temp;
			/// <summary>
			/// Initializes a new instance of the SequenceItemEnumerator class.
			/// </summary>
			/// <param name="mappings">The ItemList to enumerate.</param>
			public SequenceItemEnumerator(ItemList mappings)
			{
				// The cast to IEnumerable reaches the base GetEnumerator, which ItemList hides
				// with its own typed GetEnumerator; calling that instead would recurse into this
				// constructor.
				this.temp = (IEnumerable)(mappings);
				this.baseEnumerator = temp.GetEnumerator();
			}
			/// <summary>
			/// Gets the current item in the enumeration.
			/// </summary>
			public SequenceItemDefinition Current
			{
				get
				{
					// The cast throws InvalidCastException if the list holds an entry that is not
					// a SequenceItemDefinition, for example one stored through the untyped IList
					// interface.
					return((SequenceItemDefinition)(this.baseEnumerator.Current));
				}
			}
			/// <summary>
			/// The explicit interface members return the same state as the public typed members, so
			/// foreach over ItemList and over IEnumerable see the same sequence.
			/// </summary>
			object IEnumerator.Current
			{
				get
				{
					return(this.baseEnumerator.Current);
				}
			}
			/// <summary>
			/// Moves to the next item in the collection.
			/// </summary>
			/// <returns>true if there is a next item, false if the enumeration is complete.</returns>
			public bool MoveNext()
			{
				return(this.baseEnumerator.MoveNext());
			}
			bool IEnumerator.MoveNext()
			{
				return(this.baseEnumerator.MoveNext());
			}
			/// <summary>
			/// Resets the enumerator.
			/// </summary>
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
			void IEnumerator.Reset()
			{
				this.baseEnumerator.Reset();
			}
		}

		/// <summary>
		/// Initializes a new instance of the ItemList class.
		/// </summary>
		public ItemList()
		{
		}
		/// <summary>
		/// Initializes a new instance of the ItemList class, containing elements copied from another ItemList.
		/// </summary>
		/// <param name="value">The ItemList whose elements are to be added to the new ItemList.</param>
		public ItemList(ItemList value)
		{
			// Copies references, not items; both lists then share the same SequenceItemDefinition
			// objects. A null argument throws NullReferenceException when Count is read.
			this.AddRange(value);
		}
		/// <summary>
		/// Initializes a new instance of the ItemList class, containing 
		/// elements copied from an array.
		/// </summary>
		/// <param name="value">
		/// The array whose elements are to be added to the new ItemList.
		/// </param>
		public ItemList(SequenceItemDefinition[] value)
		{
			// A null array throws NullReferenceException when Length is read; null entries inside
			// the array are added as they are.
			this.AddRange(value);
		}

		/// <summary>
		/// Returns the item name for this item
		/// </summary>
		/// <param name="item">
		/// The item of interest
		/// </param>
		/// <returns>
		/// The item name
		/// </returns>
        protected override string ItemName(object item)
        {
            // The base collection may ask for the name of any stored object; anything that is not
            // a SequenceItemDefinition, including null, gets an empty name instead of an
            // exception.
            if (item is SequenceItemDefinition)
            {
                return ((SequenceItemDefinition)item).Name;
            }
            else
            {
                return String.Empty;
            }
        }

		/// <summary>
		/// Gets or sets the SequenceItemDefinition at the given index in this collection.
		/// </summary>
		public SequenceItemDefinition this[int index]
		{
			get
			{
				// Throws ArgumentOutOfRangeException for an index outside 0..Count-1, and
				// InvalidCastException if the slot holds some other type.
				return((SequenceItemDefinition)(this.List[index]));
			}
			set
			{
				this.List[index] = value;
			}
		}

		/// <summary>
		/// Add a SequenceItemDefinition with the specified value to this 
		/// ItemList.
		/// </summary>
		/// <param name="value">The SequenceItemDefinition to add.</param>
		/// <returns>The index at which the new element was inserted.</returns>
		public int Add(SequenceItemDefinition value)
		{
			// Adding through List runs any validation or notification hooks the base collection
			// defines, so every add and insert passes through the same path.
			return(this.List.Add(value));
		}
		/// <summary>
		/// Copies the elements of an array to the end of this ItemList.
		/// </summary>
		/// <param name="value">
		/// An array of type SequenceItemDefinition containing the objects to add to the collection.
		/// </param>
		public void AddRange(SequenceItemDefinition[] value)
		{
			// Items are added one at a time in array order; if one Add throws, the earlier items
			// stay added.
			for (int i = 0; i < value.Length; i = (i + 1))
			{
				this.Add(value[i]);
			}
		}
		/// <summary>
		/// Adds the contents of another ItemList to the end of this collection.
		/// </summary>
		/// <param name="value">An ItemList containing the objects to add to this collection.</param>
		public void AddRange(ItemList value)
		{
			// Count is read on every pass, so passing this same list makes the loop keep growing
			// and never end.
			for (int i = 0; (i < value.Count); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}
		/// <summary>
		/// Gets a value indicating whether this ItemList contains the specified SequenceItemDefinition.
		/// </summary>
		/// <param name="value">The SequenceItemDefinition value to locate.</param>
		/// <returns>true if the value is contained in this ItemList;otherwise, false.</returns>
		public bool Contains(SequenceItemDefinition value)
		{
			// Uses the item's Equals, so this is reference equality unless SequenceItemDefinition
			// overrides it.
			return(this.List.Contains(value));
		}
		/// <summary>
		/// Copies the ItemList to a one-dimensional Array instance beginning at the specified index.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the values copied from this collection.</param>
		/// <param name="index">The index of the Array that specifies where the values copied from this collection are stored.</param>
		public void CopyTo(SequenceItemDefinition[] array, int index)
		{
			// The array must have room for Count items starting at index, or an exception is
			// thrown and nothing is copied.
			this.List.CopyTo(array, index);
		}
		/// <summary>
		/// Return the zero based index of the first occurrence of a value in an ItemList.
		/// </summary>
		/// <param name="value">The SequenceItemDefinition value to locate in this ItemList.</param>
		/// <returns>The zero based index of the first occurrence of the value parameter if found in this ItemList; otherwise, -1.</returns>
		public int IndexOf(SequenceItemDefinition value)
		{
			// Returns -1 when the value is not found; equality works the same way as in Contains.
			return(this.List.IndexOf(value));
		}
		/// <summary>
		/// Inserts a SequenceItemDefinition into this ItemList at the specified index.
		/// </summary>
		/// <param name="index">The zero - based index at which to insert the SequenceItemDefinition.</param>
		/// <param name="value">The SequenceItemDefinition to insert.</param>
		public void Insert(int index, SequenceItemDefinition value)
		{
			// An index equal to Count appends; anything above Count or below 0 throws
			// ArgumentOutOfRangeException.
			this.List.Insert(index, value);
		}
		/// <summary>
		/// Returns an enumerator that can iterate through the elements of this ItemList.
		/// </summary>
		/// <returns>An object that implements System.Collections.IEnumerator for this ItemList.</returns>
		new public SequenceItemEnumerator GetEnumerator()
		{
			// Hides the base untyped GetEnumerator so foreach gets typed items; a new enumerator
			// is made on each call.
			return(new SequenceItemEnumerator(this));
		}
		/// <summary>
		/// Removes specific SequenceItemDefinition from this ItemList.
		/// </summary>
		/// <param name="value">The SequenceItemDefinition to remove from this ItemList.</param>
		public void Remove(SequenceItemDefinition value)
		{
			// Removes only the first matching entry and does nothing when the value is absent.
			this.List.Remove(value);
		}

	}
}
