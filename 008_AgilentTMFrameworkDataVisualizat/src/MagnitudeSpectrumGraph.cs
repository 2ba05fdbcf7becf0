#define USE_TRACE_WRITABLE
#pragma warning disable 1591 
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

namespace Agilent.TMFramework.DataVisualization {
	/// <summary>
	/// Class that contains all information for drawing a Magnitude vs. Spectrum graph. The magnitude is displayed on the Y-Axis of the graph, and the frequency is displayed on the X-Axis of the graph. 
	/// 
	/// A trace can be plotted in a MagnitudeSpectrumGraph by assigning the complex data to the plot directly by calling the PlotDefaultTrace method, or when using Visual Studio through the property browser.
	/// </summary>
	[ DefaultProperty("Traces") , ToolboxBitmap(typeof(MagnitudeSpectrumGraph)) ]
	[Designer(typeof(MagnitudeSpectrumGraph.MagnitudeSpectrumGraphDesigner))]
	public sealed class MagnitudeSpectrumGraph : GraphBase {
		
		#region Fields
		
		// The collection of available traces in this graph
		private SpectrumTraceCollection m_magSpectrumTraceCollection;
		#endregion
		
		private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Initializes a new MagnitudeSpectrumGraph.
		/// </summary>
		public MagnitudeSpectrumGraph() {
			
			// Inits the graph's name, type, trace collection, plus the specific axis defaults of this graph.
			Name = "MagnitudeSpectrumGraph"; 
			// GraphType and the trace collection are set before the axis defaults, as other code
			// can branch on GraphType.
			this.GraphType = DataVisualization.GraphType.MagnitudeSpectrumGraph;
			m_magSpectrumTraceCollection = new SpectrumTraceCollection(this);
			this.TracesInternal = m_magSpectrumTraceCollection;

			this.Title.Text = "MagnitudeSpectrumGraph";

			this.XAxis.Caption.Text = "Frequency";
			this.XAxis.MinValue = (double)0;
			this.XAxis.MaxValue = (double)5000;
			// The Init values record the starting range, so they are copied only after MinValue
			// and MaxValue are set.
			this.XAxis.InitMinValue = this.XAxis.MinValue;
			this.XAxis.InitMaxValue = this.XAxis.MaxValue;
			this.XAxis.AutomaticScaling = true;
			// With a 0 to 5000 range this gives ticks at 0, 500, ..., 5000, and with three ticks
			// per label a label on every third tick.
			this.XAxis.MajorTick.Spacing = 500;
			this.XAxis.TickLabels.TicksPerLabel = 3;
			this.XAxis.TickLabels.Units = "Hz";
			this.XAxis.YIntercept = 0;

			this.YAxis.Caption.Text = "Mag";
			this.YAxis.TickLabels.Format = "Mt4";
			this.YAxis.MinValue = (double)0;
			this.YAxis.MaxValue = (double)200;
			this.YAxis.InitMinValue = this.YAxis.MinValue;
			this.YAxis.InitMaxValue = this.YAxis.MaxValue;
			this.YAxis.AutomaticScaling = true;
			this.YAxis.XIntercept = 0;
			this.YAxis.TickLabels.TicksPerLabel = 1;
			this.YAxis.Caption.Position = ContentAlignment.MiddleLeft;

			// Extra right margin, likely so the "Hz" units on the last X label are not clipped.
			this.MarginRight = 28;
		} 


		protected override void Dispose( bool disposing )  
		{
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
				// The graph disposes every trace it holds, so traces must not be shared with
				// another graph.
				for (int j=0; j < Traces.Count; j++) {
					Traces[j].Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Properties
		/// <summary>
		/// Collection of the Trace  that holds Markers and data display configurations for each data channel.
		/// </summary>
		[ Category("Graph Appearance")]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[ Description("Collection of the Trace  that holds Markers and data display configurations for each data channel.")]
		public SpectrumTraceCollection Traces {
			get {
				return this.m_magSpectrumTraceCollection;
			}
		}
		#endregion

		#region Utility 
		/// <summary>
		/// Plot the complex data for one trace
		/// </summary>
		/// <param name="complexData">Array data of the complex data to be plotted</param>
		/// <param name="startFrequency">The starting frequency</param>
		/// <param name="stopFrequency">The ending frequency</param>
		public void PlotDefaultTrace(Complex[] complexData, double startFrequency, double stopFrequency) {

			// Requires at least one trace; with an empty collection Traces[0] throws.
			Traces[0].SetData(complexData, startFrequency, stopFrequency);
			PlotAll();

		}

		/// <summary>
		/// Plot the complex data for one trace using a Spectrum structure
		/// </summary>
		/// <param name="spectrum">The Spectrum to be plotted</param>
		public void PlotDefaultTrace(Spectrum spectrum) {
			
			// Spectrum supplies the Y data and frequency range; the overload above does the
			// plotting.
			PlotDefaultTrace(spectrum.GetYData(), spectrum.StartFrequency, spectrum.StopFrequency);
		}

		internal void PlotDirect(Complex[] complexData, double startFrequency, double stopFrequency) {
			
			// In order to plot directly to the Graph, we set the MinMax to zero first
			ResetMinMax();

			SpectrumTrace spectrumTrace;

			// If there are no traces, add one
			if (Traces.Count == 0) {
				spectrumTrace = new SpectrumTrace(); 
				Traces.Add(spectrumTrace);
				spectrumTrace.SetData(complexData, startFrequency, stopFrequency);
				PlotAll();

			} 
			else {
				// Look for a trace that's not plotted or ready for plotting,
				// and do the plot on that trace.
				for (int i=0; i<Traces.Count;i++) {
					// A trace is reused only if it is neither waiting to plot nor already plotted,
					// so existing plots are never overwritten.
					if (!Traces[i].ReadyToPlot && !Traces[i].DataPlotted) {
						Traces[i].SetData(complexData, startFrequency, stopFrequency);
						PlotAll();
						return;
					} 
				}
				// If we've reached this point, no traces are available.
				// Add a trace and plot into that trace.
				spectrumTrace = new SpectrumTrace();
				Traces.Add(spectrumTrace);
				// Get next available line color.
				spectrumTrace.Line.Color = Utility.ColorByIndex(Traces.Count-1);
				spectrumTrace.SetData(complexData, startFrequency, stopFrequency);
				PlotAll();
			}
		}


		/// <summary>
		/// Widens XMin/XMax/YMin/YMax over traces 0 through iTrc inclusive, so iTrc must be below
		/// Traces.Count. The bounds only grow, so they must be reset first.
		/// </summary>
		internal void GetMinMax(int iTrc) {
			
			for (int i=0;i<=iTrc;i++) {

				SpectrumTrace spectrumTrace = Traces[i];

				if (spectrumTrace.DataSetType == DataSetType.Float) { //using single data

					if (spectrumTrace.XMinFloat < XMin) { XMin = spectrumTrace.XMinFloat; }
					if (spectrumTrace.XMaxFloat > XMax) { XMax = spectrumTrace.XMaxFloat; }
					if (spectrumTrace.YMinFloat < YMin) { YMin = spectrumTrace.YMinFloat; }
					if (spectrumTrace.YMaxFloat > YMax) { YMax = spectrumTrace.YMaxFloat; }

				} 
				else if (spectrumTrace.DataSetType != DataSetType.Float) { //using double data

					if (spectrumTrace.XMinDouble < XMin) { XMin = spectrumTrace.XMinDouble; }
					if (spectrumTrace.XMaxDouble > XMax) { XMax = spectrumTrace.XMaxDouble; }
					if (spectrumTrace.YMinDouble < YMin) { YMin = spectrumTrace.YMinDouble; }
					if (spectrumTrace.YMaxDouble > YMax) { YMax = spectrumTrace.YMaxDouble; }

				}
			}
			DataPlotted = true;
		}

		/// <summary>
		/// Lets the base class create traces of the spectrum type.
		/// </summary>
		internal override Trace CreateTrace() {
			return new SpectrumTrace();
		}

		//
		// This internal class is to overwrite the AssociatedComponents property of the magnitude spectrum graph, so that individual trace properties can be shown in the 
		// property browser. Without this, the trace is only selectable by clicking individual traces on the control designer.
		//
		internal class MagnitudeSpectrumGraphDesigner : ControlDesigner {
			/// <summary>
			/// Returning the traces lets each trace be selected and edited in the property browser.
			/// </summary>
			public override System.Collections.ICollection AssociatedComponents {
				get {
					return ((MagnitudeSpectrumGraph)(Component)).Traces;
				} 
			} 
		} 
		#endregion 
	} 
	#pragma warning restore 1591 
} 
