using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// This class is a collection of Markers that includes a pointer back
	/// to the object that owns it. If the collection changes, we can
	/// call back to its parent to let it know to update its display.
	/// You may wish to change the parent type to be your specific
	/// control class, if you need it for additional tasks.
	/// Adapted from:
	/// http://msdn.microsoft.com/library/en-us/dvcs/html/vbtskwalkthroughemployeecollectioncollectioneditor.asp
	/// </summary>
	public class MarkerCollection: System.Collections.CollectionBase
	{
		/// <summary>
		/// Host graph handed to every added marker and its lines, shape and sub-collections; null
		/// when the parameterless or copying constructors are used.
		/// </summary>
		private GraphBase m_baseChartCtl;
		private Trace m_parentTrace;


		/// <summary>
		/// When either flag is set, Add only appends a marker without claiming it, so markers
		/// already owned elsewhere keep their parent graph, trace and index.
		/// </summary>
		private bool m_isDeltaMarkers;
		private bool m_isLinkedMarkers;


		/// <summary>
		/// Constructor - initialize member variables
		/// </summary>
		public MarkerCollection(GraphBase hostControl)
		{
			this.m_baseChartCtl = hostControl;
		}

		/// <summary>
		/// Constructor - initialize member variables
		/// </summary>
		public MarkerCollection()
		{
		}


		/// <summary>
		/// Constructor - initialize member variables
		/// </summary>
		public MarkerCollection(MarkerCollection value)
		{
			// Markers are re-added through Add, so this new collection, whose parent is still
			// null, takes them over and renumbers them by their position here.
			AddRange(value);
		}

		/// <summary>
		/// Constructor - initialize member variables
		/// </summary>
		public MarkerCollection(Marker[] value)
		{
			AddRange(value);
		}

		/// <summary>
		/// Gets or sets a Marker type by it index.
		/// </summary>
		[TypeConverter(typeof(System.ComponentModel.ComponentConverter))]
		public Marker this[int index]
		{
			get
			{
				// The cast throws InvalidCastException if a non-Marker was stored through the
				// untyped IList view.
				return((Marker)(List[index]));
			}
			set 
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Gets or sets a Marker type by its name.
		/// </summary>
		[TypeConverter(typeof(System.ComponentModel.ComponentConverter))]
		public Marker this[string name]
		{
			get
			{
				// Linear search comparing each marker's ToString() text to the name; the first
				// match wins and null is returned when none match.
				for(int i=0; i<List.Count; i++)
				{
					if(this[i].ToString() == name)
						return this[i];
				}
				return null;
			}
		}

		/// <summary>
		/// This property is just to allow access to our master data store
		/// </summary>
		internal GraphBase Parent
		{
			get
			{
				return(this.m_baseChartCtl);
			}
			set
			{
				this.m_baseChartCtl = value;
			}
		}

		internal Trace ParentTrace
		{
			get
			{
				return(this.m_parentTrace);
			}
			set
			{
				this.m_parentTrace = value;
			}
		}

		internal bool IsDeltaMarkers
		{
			get
			{
				return(this.m_isDeltaMarkers);
			}
			set
			{
				this.m_isDeltaMarkers = value;
			}
		}

		internal bool IsLinkedMarkers
		{
			get
			{
				return(this.m_isLinkedMarkers);
			}
			set
			{
				this.m_isLinkedMarkers = value;
			}
		}
		
		/// <summary>
		/// Adds a Marker to the end of this MarkerCollection.
        /// </summary>
        /// <param name="value">The Marker to be added to the end of the collection.</param>
		public int Add(Marker value)
		{

			//if DeltaMarker, it is added with DeltaMarkers collection reference in Marker format
			//so don't set Parent to DeltaMarkers collection
			if(!this.IsDeltaMarkers && !this.IsLinkedMarkers)
			{				
				// Wires the marker, its lines, shape and nested delta and linked collections to
				// this graph so that any of them can reach the host.
				value.Parent = this.Parent;
				value.VerticalLine.Parent = this.Parent;
				value.HorizontalLine.Parent = this.Parent;
				// The index equals the count before the append, so it matches the position
				// List.Add returns; Insert and Remove do not renumber.
				value.MarkerIndex = Count;
				value.ParentTrace = ParentTrace;

				value.Shape.ParentMarker = value;
				value.Shape.ParentTrace = ParentTrace;
				value.Shape.Parent = Parent;
				value.LinkedMarkers.Parent = this.Parent;
				value.DeltaMarkers.Parent = this.Parent;
			}
			else
			{
				/*for trace info*/
				if(IndexOf(value) != -1)
					return -1;
			}
		
			return List.Add(value);
		}

		/// <summary>	
		/// Copies the elements of an array to the end of this Marker.
		/// </summary>
		/// <param name="value">The array whose elements should be added to the end of the collection.</param>
		/// <remarks>
		/// The collection will be expanded to fit the number of elements to be added.
		/// </remarks>	
		public void AddRange(Marker[] value)
		{
			// Each element goes through Add, so the ownership and duplicate rules apply, and a
			// null array throws before anything is added.
			for(int i = 0; i< value.Length; i++)
			{
				Add(value[i]);
			}
		}

		/// <summary>	
		/// Copies the elements of another MarkerCollection to the end of this MarkerCollection.
		/// </summary>
		/// <param name="value">The MarkerCollection whose elements should be added to the end of the collection.</param>
		/// <remarks>
		/// The collection will be expanded to fit the number of elements to be added.
		/// </remarks>	
		public void AddRange(MarkerCollection value)
		{
			for(int i = 0; i< value.Count; i++)
				Add(value[i]);
		}

		/// <summary>	
		/// Returns a value indicating whether the given Marker is in the list.		/// </summary>
		/// <param name="value">The Marker whose presence in this MarkerCollection is
		///  to be tested.</param>
		/// <returns>true if the Marker is in the list, false if not.</returns>	
		public bool Contains(Marker value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// Copies the Markers of the collection to an array, starting at the specified index.
		/// </summary>
		/// <param name="array">The destination array.</param>
		/// <param name="index">The zero-based index in the array at which copying begins.</param>
		public void CopyTo(Marker[] array, int index)
		{
			((ICollection)List).CopyTo(array, index);
		}

		/// <summary>	
		/// Retrieves the index of a specified Marker object in the collection.
		/// </summary>
		/// <param name="value">The Marker object for which the index is returned.</param>
		/// <returns>
		/// The index of the Marker instance. If the Marker is not currently a member
		/// of the collection, it returns -1.
		/// </returns>
		public int IndexOf(Marker value)
		{
			return List.IndexOf(value);
		}

		/// <summary>	
		/// Inserts a Marker into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index where the Marker should be inserted.</param>
		/// <param name="value">The Marker to insert.</param>
		public void Insert(int index, Marker value)
		{
			// Unlike Add, this inserts without setting parent, trace or MarkerIndex.
			List.Insert(index, value);
		}

		/// <summary>	
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>An object that implements the System.Collections.IEnumerator interface.</returns>	
		public IEnumerator GetEnumerator()
		{
			return(new MarkerCollection.MarkerEnumerator(this));
		}
		
		/// <summary>	
		/// Removes a specific Marker from the collection.
		/// </summary>
		/// <param name="value">The Marker instance to remove from the collection.</param>
		public void Remove(Marker value)
		{
			List.Remove(value);
		}

		#region EnumeratorClass
		
		/// <summary>
		/// Typed wrapper over the CollectionBase enumerator so that Current is returned as a
		/// Marker.
		/// </summary>
		internal class MarkerEnumerator : IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;

			/// <summary>
			/// Gets the current Marker in the collection.
			/// </summary>
			public Marker Current
			{
				get { return (Marker)(this.baseEnumerator.Current); }
			}
			object IEnumerator.Current
			{
				get { return baseEnumerator.Current; }
			}

			/// <summary>
			/// Constructor - initialize member variables.
			/// </summary>
			public MarkerEnumerator(MarkerCollection mappings)
			{
				this.temp = (IEnumerable)(mappings);
				this.baseEnumerator = temp.GetEnumerator();
			}

			/// <summary>
			/// Advances the enumerator to the next Marker of the collection.
			/// </summary>
			/// <returns> true if the enumerator was successfully advanced to the next element; false 
			///  if the enumerator has passed the end of the collection. </returns>
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			bool IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Sets the enumerator to its initial position, which is before the first element in the collection.
			/// </summary>
			public void Reset()
			{
				baseEnumerator.Reset();
			}
			void IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}
		#endregion

	}
}
