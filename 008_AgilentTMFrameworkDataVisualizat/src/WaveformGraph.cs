using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

using Agilent.TMFramework.DataVisualization;


namespace Agilent.TMFramework.DataVisualization
{
    /// <summary> 
    /// Effectively graph the Waveform data.
    /// </summary> 
    /// 
    [Designer(typeof(WaveformGraph.WaveformGraphDesigner))]
    [DefaultProperty("Traces")]
    [ToolboxBitmap(typeof(WaveformGraph))]
    public sealed class WaveformGraph : GraphBase
    {
        #region private members

        private WaveformTraceCollection m_waveformTraceCollection;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Designer Support

        /// <summary>
        /// Reporting the traces as associated components makes the designer copy and delete them
        /// along with the graph.
        /// </summary>
        internal class WaveformGraphDesigner : System.Windows.Forms.Design.ControlDesigner
        {
            public override System.Collections.ICollection AssociatedComponents
            {
                get
                {
                    return ((WaveformGraph)Component).Traces;
                }
            }
        }

        #endregion


        #region Instantiation
        /// <summary> 
        /// Initializes a new instance of the WaveformGraph class.
        /// </summary> 
        public WaveformGraph()
        {
            this.Name = "WaveformGraph";
			this.GraphType = GraphType.WaveformGraph;
            // The collection must exist before it is handed to the base class as TracesInternal.
            m_waveformTraceCollection = new WaveformTraceCollection(this);

            TracesInternal = m_waveformTraceCollection;

            Title.Text = "WaveformGraph";

            XAxis.MinValue = 0.0;
            // InitMinValue takes the value just set, so it must come after MinValue.
            XAxis.InitMinValue = XAxis.MinValue;
            XAxis.AutomaticScaling = true;

            XAxis.MajorTick.Spacing = 10;
            XAxis.TickLabels.TicksPerLabel = 1;
            XAxis.YIntercept = 0.0;
            XAxis.TickLabels.Units = "s";

            YAxis.TickLabels.Units = "V";
            YAxis.TickLabels.TicksPerLabel = 1;
            YAxis.Caption.Position = ContentAlignment.MiddleLeft;
            YAxis.XIntercept = 0.0;
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // dispose of the containers
                if( components != null )
                    components.Dispose();

                // Traces are disposed along with the graph, so they must not be shared with
                // another graph.
                for (Int32 i = 0; i < Traces.Count; i++)
                {
                    Traces[i].Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Public Properties

        /// <summary>
        /// Collection of the Trace that holds Markers and data display configurations for each data channel.
        /// </summary>
        /// 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Graph Appearance")]
        [Description("Collection of the Trace that holds Markers and data display configurations for each data channel.")]
        public WaveformTraceCollection Traces
        {
            get
            {
                return m_waveformTraceCollection;
            }
        }

        /// <summary>
        /// Plot the double[] into the Default Trace.
        /// </summary>
        /// <param name="yData">The double[]</param>
        /// <param name="startTime">
        /// The x-value that corresponds to the first of the data array.
        /// </param>
        /// <param name="stopTime">
        /// The x-value that corresponds to the last element in the data
        /// array.
        /// </param>
        /// 
        public void PlotDefaultTrace(Double[] yData, Double startTime, Double stopTime)
        {
            // The first trace is the default trace. With an empty collection the indexer throws
            // ArgumentOutOfRangeException.
            Traces[0].SetData(yData, startTime, stopTime);
            PlotAll();
        }

        /// <summary>
        /// Plot float[] into the Default Trace.
        /// </summary>
        /// <param name="yData">The float[]</param>
        /// <param name="startTime">
        /// The x-value that corresponds to the first of the data array.
        /// </param>
        /// <param name="stopTime">
        /// The x-value that corresponds to the last value in the data array.
        /// </param>
        /// 
        public void PlotDefaultTrace(Single[] yData, Single startTime, Single stopTime)
        {
            Traces[0].SetData(yData, startTime, stopTime);
            PlotAll();
        }

        /// <summary>
        /// Plot the waveform object to the Default Trace.
        /// </summary>
        /// <param name="waveform">The waveform object to plot.</param>
        /// 
        public void PlotDefaultTrace(Waveform waveform)
        {
            Traces[0].SetData(waveform);
            PlotAll();
        }

        internal override Trace CreateTrace()
        {
            return new WaveformTrace();
        }

        /// <summary>
        /// Fills the first trace that has neither data ready nor been plotted. If every trace is in
        /// use, it appends a new trace whose colour comes from its index.
        /// </summary>
        internal void PlotDirect(Double[] yData, Double startTime, Double stopTime)
        {
            ResetMinMax();

            WaveformTrace trace, traceC;
            bool flagSet = false;

            //Add Default
            if (Traces.Count == 0)
            {
                // A first trace created here keeps its default line colour. Only traces appended
                // later get an index colour.
                trace = new WaveformTrace();
                Traces.Add(trace);
                trace.SetData(yData, startTime, stopTime);
                PlotAll();
            }
            else
            {
                //Find out if first trace is NOT Ready to Plot
                for (Int32 i = 0; i < Traces.Count; i++)
                {
                    // Traces filled through SetDataAndPlot have DataPlotted set, so they are never
                    // overwritten here.
                    if (Traces[i].ReadyToPlot == false &&
                        Traces[i].DataPlotted == false)
                    {
                        Traces[i].SetData(yData, startTime, stopTime);
                        PlotAll();
                        flagSet = true;
                        return;
                    }
                }

                // The loop returns when it finds a free trace, so reaching this point means every
                // trace was in use.
                if (flagSet == false)
                {
                    traceC = new WaveformTrace();
                    Traces.Add(traceC);
                    traceC.Line.Color = Utility.ColorByIndex(Traces.Count - 1);
                    traceC.SetData(yData, startTime, stopTime);
                    PlotAll();
                }
            }
        }

        /// <summary>
        /// Single-precision twin of the Double overload above. Keep the two in step.
        /// </summary>
        internal void PlotDirect(Single[] yData, Single startTime, Single stopTime)
        {
            ResetMinMax();

            WaveformTrace trace, traceC;
            bool flagSet = false;

            //Add Default
            if (Traces.Count == 0)
            {
                trace = new WaveformTrace();
                Traces.Add(trace);
                trace.SetData(yData, startTime, stopTime);
                PlotAll();
            }
            else
            {
                //Find out if first trace is NOT Ready to Plot
                for (Int32 i = 0; i < Traces.Count; i++)
                {
                    if (Traces[i].ReadyToPlot == false &&
                        Traces[i].DataPlotted == false)
                    {
                        Traces[i].SetData(yData, startTime, stopTime);
                        PlotAll();
                        flagSet = true;
                        return;
                    }
                }

                if (flagSet == false)
                {
                    traceC = new WaveformTrace();
                    Traces.Add(traceC);
                    traceC.Line.Color = Utility.ColorByIndex(Traces.Count - 1);
                    traceC.SetData(yData, startTime, stopTime);
                    PlotAll();
                }
            }
        }

        #endregion
    }
}
