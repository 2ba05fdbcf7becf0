using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Represents a collection of YTraces contained in YGraph object. 
	/// </summary>
	[System.Serializable]
	public class YTraceCollection : TraceCollection
	{
		/// <summary>
		/// Constructor of YTraceCollection.
		/// </summary>
		/// <param name="parentControl">Parent object of the collection.</param>
		public YTraceCollection(YGraph parentControl) : base(parentControl)
		{
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets a <see cref="YTrace"/> indexed by the corresponding trace number of graph.
		/// </summary>
		/// <value>
		/// YTrace type value corresponding to passed index number.
		/// </value>
		/// <remarks>
		/// Sets a YTrace at the specified index.
		/// </remarks>
		[TypeConverter(typeof(ComponentConverter))]
		public YTrace this[int index]
		{
			// The cast throws if a trace of another type was stored in the list.
			get {return (YTrace)List[index];}
			set {List[index] = value;}
		}

		#endregion Public Properties


		#region Public Methods

		/// <overloads>
		/// Adds new YTraces(s) on the end of the current YTraceCollection. </overloads>
		/// <summary>
		/// Adds a new YTrace at the end of the current YTraceCollection.
		/// </summary>
		/// <param name="trace">YTrace to be added.</param>
		/// <returns>YTrace index number of the Trace added.</returns>
		public int Add(YTrace trace)
		{
			// The typed overload keeps designer and callers to YTrace, while storage and indexing
			// stay in the base class.
			return base.Add(trace); 
		}	

		/// <summary>
		/// Appends an array of YTraces to the end of the current collection.
		/// </summary>
		/// <param name="traces">Array of YTraces to be added.</param>
		public void AddRange(YTrace[] traces)
		{
			// Array covariance allows this cast without copying; the base overload then does the
			// adding.
			AddRange ((Trace[])traces);
		}

		/// <summary>
		/// Appends one YTraceCollection to the end of the current collection.
		/// </summary>
		/// <param name="traces">YTraceCollection object to be added.</param>
		public void AddRange(YTraceCollection traces)
		{			
			// The cast selects the base overload, so this method does not call itself.
			AddRange((TraceCollection)traces);
		}

		/// <summary>
		/// Copies the TraceCollection beginning at the specified index to another.
		/// </summary>
		/// <param name="array">Array to receive the YTraceCollection.</param>
		/// <param name="index">Location to start copying in the YTraceCollection.</param>
		public void CopyTo(YTrace[] array, int index)
		{
			((ICollection)List).CopyTo(array, index);
		}

		/// <summary>
		/// Inserts an YTrace into the YTraceCollection at the specified index.
		/// </summary>
		/// <param name="index">Index for an YTrace to be inserted.</param>
		/// <param name="trace">YTrace to be inserted in the collection.</param>
		public void Insert(int index, YTrace trace)
		{
			base.Insert(index, trace);
		}
		#endregion Public Methods
	}
}
