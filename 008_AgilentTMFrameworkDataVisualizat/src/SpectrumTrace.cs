using System;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// One of the display formats for spectrum data(for example, magnitude, phase)
	/// related to the spectrum that it represents.
	/// </summary>
	[System.ComponentModel.TypeConverterAttribute(typeof(SpectrumTraceConverter))]
	public class SpectrumTrace : Trace
	{
		/// <summary>
		/// Frequency step (Hz) between samples of the original waveform.
		/// </summary>
		private float m_autoDeltaF;

		/// <summary>
		/// Frequency step (Hz) between samples of the original waveform.
		/// </summary>
		private double m_autoDeltaD;

		/// <summary>
		/// Both deltas start at 1 so FrequencyInterval is never zero before data is set.
		/// </summary>
		public SpectrumTrace()
		{
			// These must be non-zero, so that we can call SetData methods
			//  right after instantiating a SpectrumTrace.
			this.m_autoDeltaF = 1.0f;
			this.m_autoDeltaD = 1.0;
		}

		public SpectrumTrace(Agilent.TMFramework.DataVisualization.Line line,
			Agilent.TMFramework.DataVisualization.FillBar bar, 
			Agilent.TMFramework.DataVisualization.Shape pntStyle, 
			bool visible, 
			string	displayName)
		{
			this.Line = line; 
			this.FillBarStyle = bar;
		    this.Points = pntStyle;
		    this.Visible = visible;
			// Assumes pntStyle is non-null; a null shape throws here.
			this.Points.IsPoints = true;
			this.IsDefault = true;
			this.DisplayName = displayName;

			// These must be non-zero, so that we can call SetData methods
			//  right after instantiating a SpectrumTrace.
			this.m_autoDeltaF = 1.0f;
			this.m_autoDeltaD = 1.0;
		} // end SpectrumTrace.SpectrumTrace()

        #region public methods
		/// <summary>
		/// Set spectrum data.
		/// </summary>
		/// <param name="spectrum"> The array of spectrum data to be set.</param>
		public void SetData(Spectrum spectrum)
		{
			// Passes only the Y data, so the start and stop frequencies come from the Spectrum and
			// not from any X array it holds.
			this.SetData(spectrum.GetYData(), spectrum.StartFrequency, spectrum.StopFrequency);
		} // end SpectrumTrace.SetData(Spectrum)

		/// <summary>
		/// Set spectrum data with Complex array. 
		/// </summary>
		/// <param name="complexData"> The complex data to be set.</param>
		/// <param name="startFrequency"> Start frequency (Hz) of the data.</param>
		/// <param name="stopFrequency"> Stop frequency (Hz) of the data.</param>
		public void SetData(Complex[] complexData, double startFrequency, double stopFrequency)
		{
			if(null == complexData)
			{
				throw new ArgumentNullException("complexData", string.Format("{0}{1}{2}", ResMgr.GetString("Parameter"), ResMgr.GetString("<complexData>"), ResMgr.GetString("CannotBeNull")));
			}
			// Rejects a stop frequency that is not strictly above the start, which would give a
			// zero or negative step below.
			if(stopFrequency - startFrequency <= System.Double.Epsilon)
			{
				throw new ArgumentOutOfRangeException("stopFrequency", string.Format("{0}{1}{2}", ResMgr.GetString("StopFreqNoGreaterThanStartFreq"), System.Double.Epsilon.ToString(), ResMgr.GetString("doubleEpsilon")));
			}
			// Clears the previous min and max so the running Y range below reflects only this data
			// set.
			this.ResetMinMax();

			this.DataSetType = DataSetType.Complex;
			this.PointCount = complexData.Length;
			this.XMinDouble = startFrequency;
			this.XMaxDouble = stopFrequency;
			// Step between adjacent points so the first and last land on start and stop. Example:
			// 0 to 1000 Hz over 11 points gives 100 Hz. A single point divides by zero and gives
			// infinity, but the loop then only writes the start frequency.
			m_autoDeltaD = (XMaxDouble - XMinDouble) / (this.PointCount - 1);
			XDataD = new double[PointCount];
			YDataD = new double[PointCount];
#region copy raw data
			for (int i = 0; i < PointCount; i++)
			{
				if (0 == i)
				{
					// For start point we ensure that it has the right value, ignoring potential 
					// rounding errors.
					XDataD[i] = startFrequency;
				}
				else if (PointCount - 1 == i)
				{
					// For stop point we ensure that it has the right value, ignoring potential 
					// rounding errors.
					XDataD[i] = stopFrequency;
				}
				else
				{
					XDataD[i] = startFrequency + i * m_autoDeltaD;
				}

				// The Y value depends on the kind of graph that owns the trace. With no parent of
				// either kind, YDataD stays zero and the Y range is built from zeros.
				if(null != this.ParentMag &&
					GraphType.MagnitudeSpectrumGraph == this.ParentMag.GraphType)
				{
					YDataD[i] = complexData[i].GetMagnitude(); 
				}
				// Phase is checked after magnitude, so a parent that matched both tests would end
				// up with phase.
				if(null != this.ParentPhase &&
					GraphType.PhaseSpectrumGraph == this.ParentPhase.GraphType)
				{
					YDataD[i] = complexData[i].GetPhase(); 
				}
			
				// Tracks the Y range during the copy so there is no second pass over the data.
				if (this.YMinDouble > YDataD[i])
				{
					this.YMinDouble = YDataD[i];
				}

				if (this.YMaxDouble < YDataD[i])
				{
					this.YMaxDouble = YDataD[i];
				}
			} // end for (i)
#endregion
			// Set only after the X and Y arrays and the ranges are complete, so a reader that
			// checks this flag never sees a half-filled trace.
			this.ReadyToPlot = true; 
			} // end SpectrumTrace.SetData()

        #endregion

        #region private or protected methods
		/// <summary>
		/// Set spectrum data and Plot
		/// </summary>
		internal void SetDataAndPlot(Complex[] complexData, double startFrequency, double stopFrequency)
		{
			this.SetData(complexData, startFrequency, stopFrequency);
			// Marked as plotted only after SetData succeeds; if SetData throws, the flag is
			// unchanged.
			this.DataPlotted = true;
		} // end SpectrumTrace.SetDataAndPlot()

        #endregion

        #region public properties
		/// <summary>
		/// The Frequency Interval of the sampled Data Points.
		/// </summary>
		[System.ComponentModel.Category("Graph"), 
	    System.ComponentModel.Description("The Frequency Interval of the sampled Data Points.")] 
		internal double FrequencyInterval
		{
			get
			{
				// Single-precision data reports the float step and every other data type reports
				// the double step, so each SetData path has to keep its own field current.
				if(DataSetType.Float == this.DataSetType)
				{
					return m_autoDeltaF;
				}
				else
				{
					return m_autoDeltaD;
				}
			} // end get 
		} // end SpectrumTrace.FrequencyInterval 

		/// <summary>
		/// Get the parent Magnitude spectrum graph
		/// </summary>
		internal MagnitudeSpectrumGraph ParentMag
		{
			get
			{
				// Null when the parent is not a magnitude graph; SetData relies on this to choose
				// the Y value.
				return this.Parent as MagnitudeSpectrumGraph;
			} // end get
		} // end SpectrumTrace.ParentMag

		/// <summary>
		/// Get the parent Phase spectrum graph.
		/// </summary>
		internal PhaseSpectrumGraph ParentPhase
		{
			get
			{
				return this.Parent as PhaseSpectrumGraph;
			} // end get	
		} // end SpectrumTrace.ParentPhase

		/// <summary>
		/// Get or set auto deltaF, i.e. frequency step between samples of the 
		/// original waveform, in <c>float</c> type.
		/// </summary>
		internal float AutoDeltaFloat
		{
			get
			{
				return this.m_autoDeltaF;
			} // end get
			set
			{
				this.m_autoDeltaF = value;
			} // end set
		} // end SpectrumTrace.AutoDeltaFloat 

		/// <summary>
		/// Get or set auto deltaF, i.e. frequency step between samples of the 
		/// original waveform, in <c>double</c> type.
		/// </summary>
		internal double AutoDeltaDouble
		{
			get
			{
				return this.m_autoDeltaD;
			} // end get
			set
			{
				this.m_autoDeltaD = value;
			} // end set
		} // end SpectrumTrace.AutoDeltaDouble 

        #endregion
	} // end class SpectrumTrace

	/// <summary>
	/// Serializable collection of <c>Traces</c>.
	/// This class represents a one-dimensional serializable array of <c>Trace</c> objects.
	/// </summary>
	[System.Serializable]
	public abstract class TraceCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Never null once constructed: both the constructor and the setter reject null.
		/// </summary>
		private Agilent.TMFramework.DataVisualization.GraphBase m_parent;

		public TraceCollection(Agilent.TMFramework.DataVisualization.GraphBase parentControl)
		{
			if(null == parentControl)
			{
				throw new System.ArgumentNullException("parentControl");
			}

			this.m_parent = parentControl;
		} // end TraceCollection.TraceCollection()

		internal Agilent.TMFramework.DataVisualization.GraphBase Parent
		{
			get
			{
				return this.m_parent;
			} // end get
			set
			{
				if(null == value)
				{
					throw new System.ArgumentNullException("parentControl");
				}

				this.m_parent = value;
			} // end set
		} // end TraceCollection.Parent

		internal int Add(Agilent.TMFramework.DataVisualization.Trace trace)
		{
			if(null == trace)
			{
				throw new System.ArgumentNullException("trace");
			}
			int count = this.List.Add(trace);
			// Index passed to Initialize is the list position returned by Add, which equals the
			// trace's position at the end of the list.
			trace.Initialize(this.m_parent, count);

			// Only the first trace in the collection gets the graph's default markers.
			if (Count == 1) 
			{
				trace.Markers = Parent.DefaultMarkers;
			}
			return count;
		} // end TraceCollection.Add()

		internal void AddRange(Agilent.TMFramework.DataVisualization.Trace[] traces)
		{
			if(null == traces)
			{
				throw new System.ArgumentNullException("traces");
			}
			if(0 == traces.Length)
			{
				return;
			}
			foreach(Agilent.TMFramework.DataVisualization.Trace trace in traces)
			{
				this.Add(trace);
			} // end foreach
		} // end TraceCollection.AddRange()

		internal void AddRange(Agilent.TMFramework.DataVisualization.TraceCollection traces)
		{
			if(null == traces)
			{
				throw new System.ArgumentNullException("traces");
			}
			// An empty source is a no-op, so adding a collection to itself when empty cannot loop.
			if(0 == traces.Count)
			{
				return;
			}
			foreach(Agilent.TMFramework.DataVisualization.Trace trace in traces)
			{
				this.Add(trace);
			} // end foreach
		} // end TraceCollection.AddRange()

		public bool Contains(Agilent.TMFramework.DataVisualization.Trace trace)
		{
			if(null == trace)
			{
				throw new System.ArgumentNullException("trace");
			}
			return this.List.Contains(trace);
		} // end TraceCollection.Contains()

		internal void CopyTo(Agilent.TMFramework.DataVisualization.Trace[] array, int index)
		{
			if(null == array)
			{
				throw new System.ArgumentNullException("array");
			}
			this.List.CopyTo(array, index);
		} // end TraceCollection.CopyTo()

		public int IndexOf(Agilent.TMFramework.DataVisualization.Trace trace)
		{
			if(null == trace)
			{
				throw new System.ArgumentNullException("trace");
			}
			return this.List.IndexOf(trace);
		} // end TraceCollection.IndexOf()

		internal void Insert(int index, Agilent.TMFramework.DataVisualization.Trace trace)
		{
			if(null == trace)
			{
				throw new System.ArgumentNullException("trace");
			}
			this.List.Insert(index, trace);
			// Later traces shift up but keep the index they were given at their own insertion.
			trace.Initialize(this.m_parent, index);
			// As in Add, the graph's default markers go to a trace only when it becomes the sole
			// trace.
			if (Count == 1) 
			{
				trace.Markers = Parent.DefaultMarkers;
			}
		} // end TraceCollection.Insert()

		public void Remove(Agilent.TMFramework.DataVisualization.Trace trace)
		{
			if(null == trace)
			{
				throw new System.ArgumentNullException("trace");
			}
			this.List.Remove(trace);
		} // end TraceCollection.Remove()

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			this.InvalidateParentGraph();
		} // end TraceCollection.OnInsertComplete()

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			this.InvalidateParentGraph();
		} // end TraceCollection.OnRemoveComplete

		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			this.InvalidateParentGraph();
		} // end TraceCollection.OnClearComplete

		private void InvalidateParentGraph()
		{
			// Repaint on collection changes happens only at design time; at run time the caller
			// plots explicitly.
			if(null != this.m_parent.Site && 
				this.m_parent.Site.DesignMode)
			{
				this.m_parent.Invalidate();
			}
		} // end TraceCollection.InvalidateParentGraph()
	} // end class TraceCollection

	/// <summary>
	/// A strongly typed collection of <c>SpectrumTrace</c> objects. 
	/// This class represents a one-dimensional serializable array of 
	/// <c>SpectrumTrace</c> objects.
	/// </summary>
	[System.Serializable]
	public class SpectrumTraceCollection : Agilent.TMFramework.DataVisualization.TraceCollection
	{
		public SpectrumTraceCollection(MagnitudeSpectrumGraph parentControl) : base(parentControl)
		{
		} // end SpectrumTraceCollection.SpectrumTraceCollection()

		public SpectrumTraceCollection(PhaseSpectrumGraph parentControl) : base(parentControl)
		{
		} // end SpectrumTraceCollection.SpectrumTraceCollection()

		[System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ComponentConverter))]
		public SpectrumTrace this[int index] 
		{
			get
			{
				return ((SpectrumTrace)(this.List[index]));
			}
			set
			{
				// Replacing an item does not call Initialize or assign markers, unlike Add and
				// Insert.
				this.List[index] = value;
			}
		} // end SpectrumTraceCollection.Item[int]

		public int Add(SpectrumTrace trace)
		{
			return this.Add((Agilent.TMFramework.DataVisualization.Trace) trace);
		} // end SpectrumTraceCollection.Add()

		public void AddRange(SpectrumTrace[] traces)
		{
			this.AddRange((Agilent.TMFramework.DataVisualization.Trace[]) traces);
		} // end SpectrumTraceCollection.AddRange()

		public void AddRange(SpectrumTraceCollection traces)
		{
			this.AddRange((Agilent.TMFramework.DataVisualization.TraceCollection) traces);
		} // end SpectrumTraceCollection.AddRange()

		public void CopyTo(SpectrumTrace[] array, int index)
		{
			this.List.CopyTo(array, index);
		} // end SpectrumTraceCollection.CopyTo()

		public void Insert(int index, SpectrumTrace trace)
		{
			this.Insert(index, (Agilent.TMFramework.DataVisualization.Trace) trace);
		} // end SpectrumTraceCollection.Insert()
	} // end class 

	internal class SpectrumTraceConverter : System.ComponentModel.TypeConverter
	{
		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, 
			System.Type destinationType)
		{
			if (destinationType == typeof(string) || 
					destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
			{
				return true;
			} // end if

			return base.CanConvertTo(context, destinationType);
		} // end SpectrumTraceConverter.CanConvertTo()

		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, 
			System.Globalization.CultureInfo culture, 
			object value, 
			System.Type destinationType)
		{
			if (destinationType == typeof(string)) 
			{
				SpectrumTrace trace = (SpectrumTrace) value;
				// Index 0 is the default trace and is shown with a fixed label instead of its
				// display name.
				if (trace.TraceIndex == 0)
				{
					return "SpectrumTrace<Default>";
				}
				else
				{
					return string.Format("DisplayName:{0}", trace.DisplayName);
				}
			}
			
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
			{
				System.Type[] types = new System.Type[]{typeof(Agilent.TMFramework.DataVisualization.Line), 
							typeof(Agilent.TMFramework.DataVisualization.FillBar), typeof(Shape), typeof(bool), typeof(string)}; 
				// Must match the five-argument SpectrumTrace constructor exactly; if that
				// signature changes, GetConstructor returns null and designer serialization fails.
				System.Reflection.ConstructorInfo ctor = typeof(SpectrumTrace).GetConstructor(types); 
				SpectrumTrace traceObj = (SpectrumTrace) value;
				// Order of the arguments has to follow the constructor parameters: line, fill bar,
				// points, visibility, display name.
				object[] args = new object[]{traceObj.Line, traceObj.FillBars, traceObj.Points, traceObj.Visible, traceObj.DisplayName}; 
				
				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, args);
			}
			
			return base.ConvertTo(context, culture, value, destinationType);
		} // end SpectrumTraceConverter.ConvertTo()

		public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		} // end SpectrumTraceConverter.GetPropertiesSupported()

		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, 
			object value, 
			System.Attribute[] attributes)
		{
			// Exposes the trace's own properties so it can be expanded in the property grid.
			return System.ComponentModel.TypeDescriptor.GetProperties(value, attributes);
		} // end SpectrumTraceConverter.GetProperties()
	} // end class 
} // end namespace
