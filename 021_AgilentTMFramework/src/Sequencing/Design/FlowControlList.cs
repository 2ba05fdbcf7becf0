using System;
using System.Collections;
using System.Drawing.Design;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// A list of FlowControl definitions.
	/// </summary>
	[Serializable]
	public class FlowControlList : DefinitionCollectionBase
	{
		/// <summary>
		/// Create a <see cref="FlowControlList"/>.
		/// </summary>
		public FlowControlList()
		{
		}

		/// <summary>
		/// Create a <see cref="FlowControlList"/> from an existing <see cref="FlowControlList"/>.
		/// </summary>
		/// <param name="value">The <see cref="FlowControlList"/> to copy.</param>
		public FlowControlList(FlowControlList value)
		{
			// Adds each definition one by one. A null list or array throws.
			this.AddRange(value);
		}

		/// <summary>
		/// Create a <see cref="FlowControlList"/> from an existing <see cref="Array"/> of
		/// <see cref="FlowControlDefinition"/>s.
		/// </summary>
		/// <param name="value">
		/// The <see cref="Array"/> of <see cref="FlowControlDefinition"/>s to copy.
		/// </param>
		public FlowControlList(FlowControlDefinition[] value)
		{
			this.AddRange(value);
		}

		/// <summary>
		/// Returns the name of a <see cref="FlowControlDefinition"/>.
		/// </summary>
		/// <param name="item">A <see cref="FlowControlDefinition"/>.</param>
		/// <returns>The name of a <see cref="FlowControlDefinition"/>.</returns>
		protected override string ItemName(object item)
		{
			// Items that are not FlowControlDefinition have an empty name.
			if (item is FlowControlDefinition)
				return ((FlowControlDefinition)item).Name;
			return string.Empty;
		}

		/// <summary>
		/// The <see cref="FlowControlDefinition"/> at the specified index.
		/// </summary>
		/// <value>
		/// The <see cref="FlowControlDefinition"/> at the specified index.
		/// </value>
		public FlowControlDefinition this[int index]
		{
			get
			{
				// Throws InvalidCastException if the underlying list holds something other than a
				// FlowControlDefinition.
				return (FlowControlDefinition)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Adds a <see cref="FlowControlDefinition"/>.
		/// </summary>
		/// <param name="value">
		/// The <see cref="FlowControlDefinition"/> to add.
		/// </param>
		/// <returns>
		/// The index of the addedobject or
		/// <see cref="DefinitionCollectionBase.Unassigned"/>.
		/// </returns>
		public int Add(FlowControlDefinition value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Copies the elements of an array to the end of the collection.
		/// </summary>
		/// <param name="value">
		/// The array of <see cref="FlowControlDefinition"/> to be added to the end of the collection.
		/// </param>
		public void AddRange(FlowControlDefinition[] value)
		{
			for(int i = 0; i < value.Length; i++)
			{
				this.Add(value[i]);
			}
		}

		/// <summary>
		/// Adds the contents of another <see cref="FlowControlList"/> to the end of the collection.
		/// </summary>
		/// <param name="value">
		/// A <see cref="FlowControlList"/> containing objects to be added to the
		/// collection.
		/// </param>
		public void AddRange(FlowControlList value)
		{
			for(int i = 0; i < value.Count; i++)
			{
				this.Add(value[i]);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the
		/// <see cref="FlowControlList"/> contains the specified
		/// <see cref="FlowControlDefinition"/>.
		/// </summary>
		/// <param name="value">
		/// The <see cref="FlowControlDefinition"/> to locate.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if the <see cref="FlowControlDefinition"/> is contained
		/// in the collection; otherwise, <see langword="false"/>.
		/// </returns>
		public bool Contains(FlowControlDefinition value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Copies the <see cref="FlowControlList"/> values to a one-dimensional
		/// <see cref="Array"/> instance at the specified index.
		/// </summary>
		/// <param name="array">
		/// The one-dimensional <see cref="Array"/> that is the destination of the values copied from <see cref="FlowControlList"/> .
		/// </param>
		/// <param name="index">
		/// The index in <paramref ref="array"/> where copying begins.
		/// </param>
		public void CopyTo(FlowControlDefinition[] array, int index)
		{
			((ICollection)List).CopyTo(array, index);
		}

		/// <summary>
		/// Returns the zero-based index of the first occurrence of a <see cref="FlowControlDefinition"/>
		/// in the <see cref="FlowControlList"/>.
		/// </summary>
		/// <param name="value"><see cref="FlowControlDefinition"/>.</param>
		/// <returns>
		/// The zero-based index of the first occurrence of <paramref name="value"/> in the entire
		/// <see cref="FlowControlList"/>, if found; otherwise, <see langword="-1"/>.
		/// </returns>
		public int IndexOf(FlowControlDefinition value)
		{
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts a <see cref="FlowControlDefinition"/> into the <see cref="FlowControlList"/> at the specified index.
		/// </summary>
		/// <param name="index">
		/// The zero-based index where <paramref name="value"/> should be inserted.
		/// </param>
		/// <param name="value">
		/// The <see cref="FlowControlDefinition"/> to insert.
		/// </param>
		public void Insert(int index, FlowControlDefinition value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Gets the <see cref="Enumerator"/> for the <see cref="FlowControlList"/>.
		/// </summary>
		/// <returns>
		/// The <see cref="Enumerator"/> for the <see cref="FlowControlList"/>.
		/// </returns>
		public FlowControlDefinitionEnumerator GetEnumerator()
		{
			return new FlowControlDefinitionEnumerator(this);
		}

		/// <summary>
		/// Removes a specific <see cref="FlowControlDefinition"/> from
		/// the <see cref="FlowControlList"/>.
		/// </summary>
		/// <param name="value">
		/// The <see cref="FlowControlDefinition"/> to remove from the <see cref="FlowControlList"/>.
		/// </param>
		public void Remove(FlowControlDefinition value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Enumerator for the <see cref="FlowControlList"/>.
		/// </summary>
		public class FlowControlDefinitionEnumerator : System.Collections.IEnumerator
		{
			/// <summary>
			/// Typed enumerator over the list. Both the typed members and the interface members
			/// forward to the same base enumerator, so they share one position.
			/// </summary>
			private IEnumerator baseEnumerator;
			private IEnumerable temp;

			/// <summary>
			/// Create a <see cref="FlowControlDefinitionEnumerator"/>.
			/// </summary>
			/// <param name="mappings">
			/// The <see cref="FlowControlList"/> for which to create the enumerator.
			/// </param>
			public FlowControlDefinitionEnumerator(FlowControlList mappings)
			{
				temp = (IEnumerable)(mappings);
				this.baseEnumerator = temp.GetEnumerator();
			}

			/// <summary>
			/// The current <see cref="FlowControlDefinition"/> pointed to by the <see cref="FlowControlDefinitionEnumerator"/>.
			/// </summary>
			/// <value>The current <see cref="FlowControlDefinition"/> pointed to by the <see cref="FlowControlDefinitionEnumerator"/>.</value>
			public FlowControlDefinition Current
			{
				get
				{
					// The cast throws if the list holds an item of another type.
					return (FlowControlDefinition)(this.baseEnumerator.Current);
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return baseEnumerator.Current;
				}
			}

			/// <summary>
			/// Moves the pointer to the next <see cref="FlowControlDefinition"/> in the collection.
			/// </summary>
			/// <returns>Returns <see langword="true"/> if the enumerator was successfully advanced to the next element; <see langword="false"/> if the enumerator has passed the end of the collection.</returns>
			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			bool System.Collections.IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Moves the pointer in the <see cref="FlowControlDefinitionEnumerator"/> to just before the first item.
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}

			void System.Collections.IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}

		}
	}
}
