using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Use PhaseSpectrumGraph control to plot Frequency on X axis and Phase on Y axis.
	/// This control inherits from GraphBase class and provide various facility to
	/// configure its appearances.
	/// </summary>
	[System.Drawing.ToolboxBitmapAttribute(typeof(Agilent.TMFramework.DataVisualization.PhaseSpectrumGraph))]
	[System.ComponentModel.Designer(typeof(Agilent.TMFramework.DataVisualization.PhaseSpectrumGraph.PhaseSpectrumGraphDesigner))]
	[DefaultProperty("Traces")]
	public sealed class PhaseSpectrumGraph : GraphBase
	{
		#region PhaseSpectrumGraph class
		private SpectrumTraceCollection m_phaseSpectrumTraceCollection;
		private System.ComponentModel.IContainer components = null;
		
		#endregion

		/// <summary>
		/// Constructor of PhaseSpectrumGraph class.
		/// Initialize LinearGraph properties base on class data member.
		/// </summary>
		public PhaseSpectrumGraph()
		{
			Name = "PhaseSpectrumGraph";

			GraphType = GraphType.PhaseSpectrumGraph;
			// The same collection is exposed to the base class through TracesInternal and to users
			// through Traces, so both always see the same traces.
			m_phaseSpectrumTraceCollection = new SpectrumTraceCollection(this);
			TracesInternal = m_phaseSpectrumTraceCollection;
		
			Title.Text = "PhaseSpectrumGraph";
			XAxis.Caption.Text = "Frequency";
			XAxis.MinValue = 0;
			// These are the default limits; the initial min and max are recorded afterwards so
			// they can be restored to this 0 to 5000 Hz range.
			XAxis.MaxValue = 5000;
			XAxis.InitMinValue = XAxis.MinValue;
			XAxis.InitMaxValue = XAxis.MaxValue;
			XAxis.AutomaticScaling = true;
			XAxis.MajorTick.Spacing = 500;
			XAxis.TickLabels.TicksPerLabel = 3;
			XAxis.TickLabels.Units = "Hz";
			XAxis.YIntercept = 0;
			YAxis.TickLabels.Format = "Mt4";
			YAxis.Caption.Text = "Phase(rad)";
			YAxis.Caption.Position = ContentAlignment.MiddleLeft;
			YAxis.TickLabels.TicksPerLabel = 1;
			YAxis.XIntercept = 0;
			MarginRight = 28;
		}


		#region DataVisualizationGraphNet generated code

		/// <summary>
		/// Dispose of PhaseSpectrumGraph resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
                //cleanup to prevent handle leak
				for (int i = 0; i < Traces.Count; i++)
				{
					// Traces are disposed here, not by the component container, so their graphics
					// resources are released with the control.
					Traces[i].Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region PhaseSpectrumGraph methods

		#region PhaseSpectrumTraceCollection
        /// <summary>
        /// Collection of the Trace that holds Markers and data display configurations for each data channel.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Graph Appearance"),
		Description("Collection of the Trace that holds Markers and data display configurations for each data channel.")]
		public SpectrumTraceCollection Traces
		{
			get
			{
				return m_phaseSpectrumTraceCollection;
			}
		}
		#endregion

		public void PlotDefaultTrace(Complex[] complexData, double startFrequency, double stopFrequency)
		{
			// Requires at least one trace; with an empty collection, Traces[0] throws.
			Traces[0].SetData(complexData, startFrequency, stopFrequency);

			base.PlotAll();
		}

		public void PlotDefaultTrace(Agilent.TMFramework.Spectrum spectrum)
		{
			PlotDefaultTrace(spectrum.GetYData(), spectrum.StartFrequency, spectrum.StopFrequency);
		}

		internal void PlotDirect(Complex[] complexData, double startFrequency, double stopFrequency)
		{
			// Min and max are cleared before new data so that autoscaling does not keep extremes
			// from earlier plots.
			ResetMinMax();

			if (Traces.Count == 0)
			{
				SpectrumTrace newTrace = new SpectrumTrace();
				Traces.Add(newTrace);
				newTrace.SetData(complexData, startFrequency, stopFrequency);
				base.PlotAll();
				return;
			}

			//plot to an empty trace whose ReadyToPlot is false
			for (int i = 0; i < Traces.Count; i++)
			{
				// New data goes into the first trace that has neither data ready nor data plotted
				// before any new trace is created.
				if ((Traces[i].ReadyToPlot == false)&&(Traces[i].DataPlotted == false))
				{
					Traces[i].SetData(complexData, startFrequency, stopFrequency);
					base.PlotAll();
					return;
				}
			}
		
			//if all traces are not empty plots to a new trace object
			SpectrumTrace tempTrace = new Agilent.TMFramework.DataVisualization.SpectrumTrace();
			Traces.Add(tempTrace);
			//new line color
			tempTrace.Line.Color = Utility.ColorByIndex(Traces.Count - 1);
			tempTrace.SetData(complexData, startFrequency, stopFrequency);
			base.PlotAll();
		}

		#endregion

		/// <summary>
		/// Creates a new SpectrumTrace for this graph.
		/// </summary>
		internal override Trace CreateTrace()
		{
				return new SpectrumTrace();
		}

		/// <summary>
		/// PhaseSpectrumGraphDesigner class implements a ControlDesigner class for PhaseSpectrumGraph control.
		/// </summary>
		internal class PhaseSpectrumGraphDesigner:ControlDesigner
		{
			/// <summary>
			/// Get a collection of components associated with the component managed by the designer.
			/// </summary>
			public override System.Collections.ICollection AssociatedComponents
			{
				get
				{
					// Traces are reported to the designer as associated components so they are
					// copied and deleted along with the graph.
					return ((PhaseSpectrumGraph)Component).Traces;
				}
			}
		}
	}
}
