using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Represents a collection of XYTraces contained in XY type graph object.
	/// </summary>
	[Serializable]
	public class XYTraceCollection : TraceCollection
	{
		/// <summary>
		/// Constructor of XYTraceCollection of XYGraph.
		/// </summary>
		/// <param name="parentControl">Parent control of the collection.</param>
		public XYTraceCollection(XYGraph parentControl) : base(parentControl)
		{
		}

		/// <summary>
		/// Constructor of XYTraceCollection of ComplexGraph.
		/// </summary>
		/// <param name="parentControl">Parent control of the collection.</param>
		public XYTraceCollection(ComplexGraph parentControl) : base(parentControl)
		{
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets a <see cref="XYTrace"/> indexed by the corresponding trace number of graph.
		/// </summary>
		/// <value>
		/// XYTrace type value corresponding to passed index number.
		/// </value>
		/// <remarks>
		/// Sets a XYTrace at the specified index
		/// </remarks>
		[TypeConverter(typeof(ComponentConverter))]
		public XYTrace this[int index]
		{
			// The cast throws if a trace of another type was stored in the list.
			get {return (XYTrace)List[index];}
			set {List[index] = value;}
		}	

		#endregion Public properties


		#region Public Methods

		/// <overloads>
		/// Adds new XYTraces(s) on the end of the current XYTraceCollection. </overloads>
		/// <summary>
		/// Adds a XYTrace at the end of the XYTraceCollection.
		/// </summary>
		/// <param name="trace">XYTrace object to be added.</param>
		/// <returns>Index value of the new XYTrace of added.</returns>
		public int Add(XYTrace trace)
		{
			// The typed overload keeps designer and callers to XYTrace, while storage and indexing
			// stay in the base class.
			return base.Add(trace); 
		}

		/// <summary>
		/// Appends an array of XYTraces to the end of the current collection.
		/// </summary>
		/// <param name="traces">Array of XYTrace objects to be added.</param>
		public void AddRange(XYTrace[] traces)
		{
			// Array covariance allows this cast without copying; the base overload then does the
			// adding.
			AddRange ((Trace[])traces);
		}

		/// <summary>
		/// Appends one XYTraceCollection to the end of the current collection.
		/// </summary>
		/// <param name="traces">XYTraceCollection object to be added. </param>
		public void AddRange(XYTraceCollection traces)
		{
			// The cast selects the base overload, so this method does not call itself.
			AddRange((TraceCollection)traces);
		}


		/// <summary>
		/// Copies the TraceCollection beginning at the specified index of another.
		/// </summary>
		/// <param name="array">Array to receive the XYTraceCollection.</param>
		/// <param name="index">Location to start copying object in the array.</param>
		public void CopyTo(XYTrace[] array, int index)
		{
			((ICollection)List).CopyTo(array, index);
		}

		/// <summary>
		/// Inserts an XYTrace into the XYTraceCollection at the specified index.
		/// </summary>
		/// <param name="index">Index for inserting an XYTrace.</param>
		/// <param name="trace">XYTrace object to be inserted.</param>
		public void Insert(int index, XYTrace trace)
		{
			base.Insert(index, trace);
		}
		#endregion Public Methods
	}
}
