using System;
using System.ComponentModel;

namespace Agilent.TMFramework.DataVisualization
{
    /// <summary>
    /// WaveformTraceCollection and here as an container that holds the 
    /// WaveformTraces and gets connected to each WaveformTrace object.
    /// </summary>
    [Serializable]
    public class WaveformTraceCollection : TraceCollection
    {
        #region Instantiation

        /// <summary>
        /// Initializes a new instance of the WaveformTraceCollection class with the specified
        /// graph as the parent.
        /// </summary>
        /// <param name="parentControl"></param>
        public WaveformTraceCollection(WaveformGraph parentControl) : base(parentControl)
        {
        }
        #endregion

        #region Methods and Properties
        /// <summary>
        /// Gets or sets the Trace at the specified index.
        /// </summary>
        [TypeConverter(typeof(ComponentConverter))]
        public new WaveformTrace this[Int32 index]
        {
            // The cast throws InvalidCastException if the list holds a Trace that is not a
            // WaveformTrace.
            get
            {
                return (WaveformTrace)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Adds a Trace object to the end of the TraceCollection.
        /// </summary>
        public Int32 Add(WaveformTrace trace)
        {
            // Add trace will call the add at Trace Collection.
            return Add((Trace)trace);
        }

        /// <summary>
        /// Copies the elements of an Trace object array to the end of the TraceCollection.
        /// </summary>
        public void AddRange(WaveformTrace[] traces)
        {
            // The array cast selects the base overload so that this method does not call itself.
            AddRange((Trace[])traces);
        }

        /// <summary>
        /// Copies the contents of another TraceCollection object to the end of this instance.
        /// </summary>
        public void AddRange(WaveformTraceCollection traces)
        {
            // The cast selects the base overload so that this method does not call itself.
            AddRange((TraceCollection) traces);
        }

        /// <summary>
        /// Copies the entire TraceCollection to a compatible one-dimensional Trace array, starting
        /// at  the specified index of the target array.
        /// </summary>
        public void CopyTo(WaveformTrace[] array, Int32 index)
        {
            List.CopyTo(array, index);
        }

        /// <summary>
        /// Inserts a Trace object into the TraceCollection at the specified index.
        /// </summary>
        public void Insert(Int32 index, WaveformTrace trace)
        {
            // Insert at Trace Collection will do the job.
            Insert(index, (Trace)trace);
        }
        #endregion
    }
}
