using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Represents a trace in StripChart control.
	/// </summary>
	[TypeConverter(typeof(StripChartTraceConverter))]
	public class StripChartTrace : Trace
	{
		/// <summary>
		/// Ring storage for this trace's samples; the sample arrays themselves live in XDataD and
		/// YDataD on the trace, and the buffer only tracks tail, count and capacity.
		/// </summary>
		CircularBuffer m_circularBuffer;

		/// <summary>
		/// Time step used to derive X values; stays at 1 until a parent StripChart supplies
		/// TimeBetweenPoints.
		/// </summary>
		double m_autoDeltaD = 1;

		/// <summary>
		/// Initializes a new instance of the <see cref="StripChartTrace"/> class.
		/// </summary>
		public StripChartTrace()
		{
			DataSetType = DataSetType.Double;
			// The buffer allocates XDataD and YDataD here, so DataSetType is set first and the
			// arrays exist before any SetData call.
			m_circularBuffer = new CircularBuffer(this, StripChart.DefaultBufferSize);
		}
		
		/// <summary>
		/// Creates a new StripChartTrace object.
		/// </summary>
		/// <param name="line">The line used to draw the line through data points.</param>
		/// <param name="bar">The fill bar style used to color the connected line.</param>
		/// <param name="pntStyle">The Shape style used to mark each sampling point.</param>
		/// <param name="visible">Flagging the visibility of this trace.</param>
		/// <param name="displayName">The string displayed in the legend.</param>
		public StripChartTrace(Line line, FillBar bar, Shape pntStyle, bool visible, string displayName) : this()
		{
			this.Line = line;
			FillBarStyle = bar;
			Points = pntStyle;
			Visible = visible;
			DisplayName = displayName;

			// Marks the point style as a per-sample marker shape rather than a line style.
			Points.IsPoints = true;

			IsDefault = true;
		}

		internal override void Initialize(GraphBase parent, int traceIndex)
		{
			base.Initialize(parent, traceIndex);

			// Initialize the buffer size
			StripChart stripChart = parent as StripChart;
			if (stripChart != null)
			{
				// Resizing keeps the newest samples and drops the oldest when the chart's buffer
				// is smaller than the current count.
				this.BufferSize = stripChart.BufferSize;
				// Strip chart X values start at zero (sample number times time step), so the X
				// axis minimum is pinned to 0.
				stripChart.XAxis.MinV = 0;
			}
		}

		/// <summary>
		/// Sets the data where the new data point is added to the end.
		/// </summary>
		/// <param name="yData">The double value of the new data point.</param>
		public void SetData(double yData)
		{
			// Re-read on every call so a change to TimeBetweenPoints applies to later samples;
			// earlier X values are not rescaled.
			if (Parent != null) m_autoDeltaD = ((StripChart) Parent).TimeBetweenPoints;

			m_circularBuffer.AddData(yData, m_autoDeltaD);

			ReadyToPlot = true;
		}
		/// <summary>
		/// Sets the data where new data points are added to the end.
		/// </summary>
		/// <param name="yData">The array of double values of the new data points.</param>
		public void SetData(double[] yData)
		{
			if (Parent != null) m_autoDeltaD = ((StripChart) Parent).TimeBetweenPoints;

			m_circularBuffer.AddData(yData, m_autoDeltaD);

			ReadyToPlot = true;
		}

		internal int BufferSize
		{
			get { return m_circularBuffer.Capacity; }
			set { m_circularBuffer.Capacity = value; }
		}

		internal void ClearBuffer()
		{
			m_circularBuffer.Clear();
		}

		internal override void ScalingXYDataArray(GraphBase parent)
		{
			m_circularBuffer.ScaleXYData();
		}

		internal override void DrawTraceLine(Graphics g, GraphBase parent, Pen pen)
		{
			// Connects consecutive scaled points oldest to newest; with fewer than two points
			// nothing is drawn.
			for(int i = 0; i < ScaledPointArray.Length - 1; i++)
			{
				g.DrawLine(pen, ScaledPointArray[i], ScaledPointArray[i + 1]);
			}
		}

		internal override void DrawMarkers(Graphics g, GraphBase parent)
		{
			// Draw Markers inside plot area
			Point pt = new Point(parent.PlotArea.ScalingBound.Location.X - 6 - parent.MaxMkrThickness,
				parent.PlotArea.ScalingBound.Y - 6 - parent.MaxMkrThickness);
			Size sz = new Size(parent.PlotArea.ScalingBound.Size.Width + 12 + 2 * parent.MaxMkrThickness,
				parent.PlotArea.ScalingBound.Size.Height + 12 + 2 * parent.MaxMkrThickness);
			g.SetClip(new Rectangle(pt, sz));

			for (int i = 0; i < Markers.Count; i++)
			{
				Markers[i].ParentTrace = this;
				// Marker PointIndex is a raw buffer slot and is mapped to its position in the
				// oldest-first ScaledPointArray; an index at or past the current count throws
				// ArgumentOutOfRangeException.
				int dataIndex = DataIndexFromBufferIndex(Markers[i].PointIndex, parent);
				if (Markers[i].Visible && parent.IsInPlotArea(ScaledPointArray[dataIndex].X, ScaledPointArray[dataIndex].Y))
				{
					Markers[i].DrawMarker(g, dataIndex, this, parent);
				}
			}
            // Restores clipping to the plot area for the drawing that follows.
            g.SetClip(parent.PlotArea.ScalingBound);
		}

		internal int DataIndexFromBufferIndex(int bufferIndex, GraphBase parent)
		{
			// If the graph is Dynamic, then the array contains only valid data points.
			if (parent.GraphType != GraphType.StripChart) return bufferIndex;
			else return m_circularBuffer.DataIndexFromBufferIndex(bufferIndex);
		}

		internal int BufferIndexFromDataIndex(int dataIndex, GraphBase parent)
		{
			// If the graph is Dynamic, then the array contains only valid data points.
			if (parent.GraphType != GraphType.StripChart) return dataIndex;
			else return m_circularBuffer.BufferIndexFromDataIndex(dataIndex);
		}

		/// <summary>
		/// Fixed-capacity ring: m_tailIndex is the next slot to write, m_count saturates at
		/// capacity, and once full the oldest sample sits at m_tailIndex.
		/// </summary>
		private sealed class CircularBuffer
		{
			StripChartTrace m_parentTrace;

			int m_tailIndex;
			int m_capacity;
			int m_count;

			/// <summary>
			/// Running count of every sample added since the last Clear; it is not capped, and it
			/// drives the X value.
			/// </summary>
			long m_totalCount;

			public CircularBuffer(StripChartTrace parentTrace, int initialCapacity)
			{
				m_parentTrace = parentTrace;

				// Create the buffer
				m_capacity = initialCapacity;
				m_parentTrace.XDataD = new double[m_capacity];
				m_parentTrace.YDataD = new double[m_capacity];
			}

			public int Count
			{
				get { return m_count; }
			}
			public long TotalCount
			{
				get { return m_totalCount; }
			}
			public int Capacity
			{
				get { return m_capacity; }
				set
				{
					int newBufferSize = value;
					int oldBufferSize = m_capacity;

					// Only resize if we have to
					if (m_capacity == value) return;

					int count;
					int tailIndex;
					// Shrinking below the stored count keeps only the newest values. Example:
					// capacity 5, count 5, tail 2, new size 3 gives start (2 + 5 - 3) % 5 = 4,
					// copying slots 4, 0, 1.
					if (newBufferSize < m_count)
					{
						count = newBufferSize;
						tailIndex = (m_tailIndex + oldBufferSize - count) % oldBufferSize;
						m_parentTrace.PointCount = newBufferSize;
					}
					else
					{
						count = m_count;
						// While not yet full the oldest sample is in slot 0; once full it is at
						// the tail.
						tailIndex = (m_count < oldBufferSize) ? 0 : m_tailIndex;
					}

					double[] newXDataD = new double[newBufferSize];
					double[] newYDataD = new double[newBufferSize];

					// Copy past points into the new array
					int j = 0;
					int k = tailIndex;
					while (j < count)
					{
						newXDataD[j] = m_parentTrace.XDataD[k];
						newYDataD[j] = m_parentTrace.YDataD[k];

						j++;
						k = (k + 1) % oldBufferSize;
					}

					// Set new values
					m_tailIndex = j % newBufferSize;
					m_parentTrace.XDataD = newXDataD;
					m_parentTrace.YDataD = newYDataD;
					m_count = count;
					m_capacity = newBufferSize;
				}
			}

			public void AddData(double y, double timeInterval)
			{
				// X is sample number times interval. Example: the 11th sample with a 0.5 step gets
				// x = 10 * 0.5 = 5.
				double x = m_totalCount * timeInterval;

				m_parentTrace.XDataD[m_tailIndex] = x;
				m_parentTrace.YDataD[m_tailIndex] = y;

				// Min and max only widen here; overwritten samples are not subtracted, and
				// ScaleXYData recomputes the Y range.
				if (x < m_parentTrace.XMinDouble) m_parentTrace.XMinDouble = x;
				if (x > m_parentTrace.XMaxDouble) m_parentTrace.XMaxDouble = x;

				if (y < m_parentTrace.YMinDouble) m_parentTrace.YMinDouble = y;
				if (y > m_parentTrace.YMaxDouble) m_parentTrace.YMaxDouble = y;

				m_tailIndex = (m_tailIndex + 1) % m_capacity;
				// Count stops at capacity; beyond that each write overwrites the oldest slot.
				m_count = Math.Min(m_count + 1, m_capacity);
				m_totalCount++;

				m_parentTrace.PointCount = m_count;
			}

			public void AddData(double[] yData, double timeInterval)
			{
				for (int i = 0; i < yData.Length; i++)
				{
					AddData(yData[i], timeInterval);
				}
			}

			public void Clear()
			{
				// Only the indices are reset; the arrays and the trace's min/max values are kept
				// and old samples are overwritten by new ones.
				m_count = 0;
				m_totalCount = 0;
				m_tailIndex = 0;
				m_parentTrace.PointCount = 0;
			}

			public int DataIndexFromBufferIndex(int bufferIndex)
			{
				if (bufferIndex >= m_count) throw new ArgumentOutOfRangeException("bufferIndex");

				// Head is the oldest sample's slot: 0 before the first wrap, the tail after it.
				int headIndex = (m_count < m_capacity) ? 0 : m_tailIndex;

				// Slots before the head belong to the wrapped part. Example: capacity 5, full,
				// head 3; slot 1 becomes 1 + 5 - 3 = 3.
				if (bufferIndex < headIndex) bufferIndex += m_capacity;

				int dataIndex = bufferIndex - headIndex;
				return dataIndex;
			}
			public int BufferIndexFromDataIndex(int dataIndex)
			{
				if (dataIndex >= m_count) throw new ArgumentOutOfRangeException("dataIndex");

				int headIndex = (m_count < m_capacity) ? 0 : m_tailIndex;

				return (headIndex + dataIndex) % m_capacity;
			}

			public void ScaleXYData()
			{
				// The array is reallocated only when the count changes, so once the buffer is full
				// each redraw reuses it.
				if (m_parentTrace.ScaledPointArray == null || m_parentTrace.ScaledPointArray.Length != m_count)
				{
					m_parentTrace.ScaledPointArray = new Point[m_count];
				}

				// We need to scale all the points. Also, we need to recalculate min/max values
				m_parentTrace.YMinDouble = double.MaxValue;
				m_parentTrace.YMaxDouble = double.MinValue;

				int headIndex = (m_count < m_capacity) ? 0 : m_tailIndex;
				int dataIndex = 0;
				int bufferIndex = headIndex;
				while(dataIndex < m_count)
				{
					double y = m_parentTrace.YDataD[bufferIndex];

					if (y < m_parentTrace.YMinDouble) m_parentTrace.YMinDouble = y;
					if (y > m_parentTrace.YMaxDouble) m_parentTrace.YMaxDouble = y;

					m_parentTrace.ScaledPointArray[dataIndex] = ScalePoint(bufferIndex);

					dataIndex++;
					bufferIndex = (bufferIndex + 1) % m_capacity;
				}
			}

			private Point ScalePoint(int index)
			{
				int newX;
				if (m_parentTrace.Parent.XAxis.CoordStyle == CoordStyle.Linear)
				{
					// Linear and logarithmic axes use separate scaler calls; the axis coordinate
					// style picks one per coordinate.
					newX = m_parentTrace.Parent.Scaler.XDataToPix(m_parentTrace.XDataD[index]);
				}
				else
				{
					// data from device & the server are always double
					// scale double type min/max with XLogDataToPix
					newX = m_parentTrace.Parent.Scaler.XLogDataToPix(m_parentTrace.XDataD[index]);
				}

				int newY;
				if (m_parentTrace.Parent.YAxis.CoordStyle == CoordStyle.Linear)
				{
					newY = m_parentTrace.Parent.Scaler.YDataToPix(m_parentTrace.YDataD[index]);
				}
				else
				{
					newY = m_parentTrace.Parent.Scaler.YLogDataToPix(m_parentTrace.YDataD[index]);
				}

				return new Point(newX,newY);
			}
		}

	}

	/// <summary>
	/// Represents collection of StripChartTrace objects.
	/// </summary>
	[Serializable()]
	public class StripChartTraceCollection : TraceCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StripChartTraceCollection"/> class.
		/// </summary>
		/// <param name="parentControl">The StripChart object.</param>
		public StripChartTraceCollection(StripChart parentControl)
			: base(parentControl)
		{}

		/// <summary>
		/// Gets or sets the StripChartTrace object at the specified index.
		/// </summary>
		/// <value></value>
		[TypeConverter(typeof(ComponentConverter))]
		public new StripChartTrace this[int index]
		{
			get
			{
				return (StripChartTrace) List[index];
			}

			set
			{
				List[index] = value;
			}
		}
		
		/// <summary>
		/// Adds a <see cref="StripChartTrace"/> object to the collection.
		/// </summary>
		/// <param name="trace">The <see cref="StripChartTrace"/> to add.</param>
		/// <returns></returns>
		public int Add(StripChartTrace trace)
		{
			return base.Add (trace);
		}

		/// <summary>
		/// Adds the elements of an array of <see cref="StripChartTrace"/> objects to the end of the collection.
		/// </summary>
		/// <param name="traces">The <see cref="StripChartTrace"/> array to add.</param>
		public void AddRange(StripChartTrace[] traces)
		{
			base.AddRange(traces);
		}

		/// <summary>
		/// Copies all reference types from the source to the target trace collection.
		/// </summary>
		/// <param name="traces">The <see cref="StripChartTraceCollection"/> object.</param>
		public void AddRange(StripChartTraceCollection traces)
		{
			base.AddRange(traces);
		}

		/// <summary>
		/// Copies the entire collection to a one-dimensional array, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional<see cref="StripChartTrace"/> array that is the destination of the elements copied from collection.</param>
		/// <param name="index">The index in array at which copying begins.</param>
		public void CopyTo(StripChartTrace[] array, int index)
		{
			List.CopyTo(array, index);
		}

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the element should be inserted.</param>
		/// <param name="trace">The <see cref="StripChartTrace"/> object to insert.</param>
		public void Insert(int index, StripChartTrace trace)
		{
			base.Insert(index, trace);
		}
	}
}
