using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Diagnostics;
using System.Resources;

using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// Represents the Y versus index graph control.
	/// YGraph is a control that is used to display Y versus index data.
	/// </summary>
	[System.Drawing.ToolboxBitmapAttribute(typeof(YGraph))]
	[System.ComponentModel.DesignerAttribute(typeof(YGraph.YGraphDesigner))]
	[System.ComponentModel.DefaultPropertyAttribute("Traces")]
	public sealed class YGraph : GraphBase
	{
		//accept YTrace collection
		private YTraceCollection m_yGraphTraceCollection;
		
		#region Designer created code
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion Designer created code

		/// <summary>
		/// Default Constructor of YGraph
		/// </summary>
		public YGraph()
		{
			base.Name = "YGraph";
			this.GraphType = GraphType.YGraph;
			m_yGraphTraceCollection = new YTraceCollection(this);
			TracesInternal = m_yGraphTraceCollection;

			//set default values
			this.Title.Text = "YGraph";

			//X axis default setting for YGraph.
			this.XAxis.MinValue = 0;
			// Stores the starting minimum so that scaling can return to the origin at sample index
			// 0.
			this.XAxis.InitMinValue = this.XAxis.MinValue;
			this.XAxis.AutomaticScaling = true;
			// Places a major tick every 10 samples.
			this.XAxis.MajorTick.Spacing = 10;
			this.XAxis.TickLabels.Format = "G";
			this.XAxis.Caption.Text = "Index";
			this.XAxis.TickLabels.TicksPerLabel = 1;

			//Y axis default setting for YGraph.
			this.YAxis.TickLabels.TicksPerLabel = 1;
			// The Y axis crosses the X axis at index 0.
			this.YAxis.XIntercept = 0.0;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The traces are owned by the graph and are disposed together with it.
				foreach (Trace t in m_yGraphTraceCollection)
				{
					t.Dispose();
				}
			}

			base.Dispose (disposing);
		}
	
		/// <summary>
		/// Gets the collection of Traces of the control.
		/// </summary>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
		Description("Collection of the Trace  that holds Markers and data display configurations for each data channel."),
		Category("Graph Appearance")]
		public YTraceCollection Traces
		{
			//return traces of the graph
			get
			{
				return m_yGraphTraceCollection;
			}
		}

		/// <overloads>
		/// Sets the data for the default Trace and plots the Trace.
		/// </overloads>
		/// <param name="yData">
		/// Data the Trace is set to,
		/// which consists of y values.
		/// </param>
		/// <remarks>
		/// <para>
		/// This method is completely dependant upon the  
		/// <see cref="YTrace.SetData(System.Single[])">SetData</see> 
		/// method of the default Trace and the <see cref="GraphBase.PlotAll()">PlotAll</see> method of the graph.
		/// </para>
		/// <para>
		/// This method is most effective when designing a host application
		/// with a Graph control that plots data only once, like an oscilloscope graph for instance.
		/// Using this method when designing an oscilloscope graph host application plots
		/// one set of data, then when you click Run again, the same data is plotted twice.
		/// This is because the data is being sent to the Trace every time the plot method calls the set-data method.
		/// </para>
		/// <para> 
		/// This applies to all (data type dependent) overloads of the
		/// PlotDefaultTrace() on the Graph object.
		/// </para>
		/// </remarks>
		public void PlotDefaultTrace(float[] yData)
		{
			// Throws if the collection is empty, because index 0 is assumed to be the default
			// trace.
			this.Traces[0].SetData(yData);
			this.PlotAll();
		}

		/// <inheritdoc select="overloads|param|remarks"/>
		public void PlotDefaultTrace(double[] yData)
		{
			this.Traces[0].SetData(yData);
			this.PlotAll();
		}
		/// <summary>
		/// Creates a new Trace. This method should not be called by a user.
		/// </summary>
		/// <returns> Returns a Trace. </returns>
		internal override Trace CreateTrace()
		{
			return new YTrace();
		}
		
		/// <summary>
		/// Puts the data in the first trace with neither pending nor plotted data, or in a new
		/// trace that takes a colour from its index.
		/// </summary>
		internal void PlotDirect(double[] yData)
		{
			this.ResetMinMax();
			YTrace newTrace;
			bool trcPlotted = false;
			if(this.Traces.Count == 0)
			{
				newTrace = new YTrace();
				this.Traces.Add(newTrace);
				newTrace.SetData(yData);
				this.PlotAll();
			}
			else
			{
				for(int i = 0 ; i < Traces.Count ; i++)
				{
					// Traces that are ReadyToPlot or DataPlotted are never overwritten here.
					if(!Traces[i].ReadyToPlot && !Traces[i].DataPlotted)
					{
						Traces[i].SetData(yData);
						this.PlotAll();
						trcPlotted = true;
						break;
					}
				}
				if(!trcPlotted)
				{
					newTrace = new YTrace();
					this.Traces.Add(newTrace);
					// Count - 1 is the index of the new trace, so each added trace gets a
					// different colour.
					newTrace.Line.Color = this.Utility.ColorByIndex(this.Traces.Count - 1);
					newTrace.SetData(yData);
					this.PlotAll();
				}
			}
		}
		internal void PlotDirect(float[] yData)
		{
			this.ResetMinMax();
			YTrace newTrace;
			bool trcPlotted = false;
			if(this.Traces.Count == 0)
			{
				newTrace = new YTrace();
				this.Traces.Add(newTrace);
				newTrace.SetData(yData);
				this.PlotAll();
			}
			else
			{
				for(int i = 0 ; i < Traces.Count ; i++)
				{
					if(!Traces[i].ReadyToPlot && !Traces[i].DataPlotted)
					{
						Traces[i].SetData(yData);
						this.PlotAll();
						trcPlotted = true;
						break;
					}
				}
				if(!trcPlotted)
				{
					newTrace = new YTrace();
					this.Traces.Add(newTrace);
					newTrace.Line.Color = this.Utility.ColorByIndex(this.Traces.Count - 1);
					newTrace.SetData(yData);
					this.PlotAll();
				}
			}
		}

		#region YGraphDesigner
		internal class YGraphDesigner : ControlDesigner
		{
			/// <summary>
			/// Called to get the contained controls.
			/// </summary>
			public override ICollection AssociatedComponents
			{
				get
				{
					return ((YGraph)Component).Traces;
				}
			}
		}
		#endregion YGraphDesigner
	}
}
