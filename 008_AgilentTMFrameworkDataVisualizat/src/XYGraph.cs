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
	/// Represents the X versus Y graph control.
	/// XYGraph is a control that is used to display X versus Y data.
	/// </summary>
	[System.ComponentModel.DesignerAttribute(typeof(XYGraph.XYGraphDesigner))]
	
	[System.Drawing.ToolboxBitmapAttribute(typeof(XYGraph))]
	[System.ComponentModel.DefaultPropertyAttribute("Traces")]
	public sealed class XYGraph : GraphBase
	{
		//accept XYTrace collection
		private XYTraceCollection m_xYTraceCollection;
		
		#region Designer created code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	
		#endregion Designer created code

		/// <summary>
		/// Default constructor of XYGraph.
		/// </summary>
		public XYGraph()
		{
			base.Name = "XYGraph";
			this.GraphType = GraphType.XYGraph;
			m_xYTraceCollection = new XYTraceCollection(this);
			// The collection must exist before it is assigned here, since the base class reads
			// traces through TracesInternal.
			TracesInternal = m_xYTraceCollection;

			// Shows a tick label on every second tick of the X axis.
			this.XAxis.TickLabels.TicksPerLabel = 2;
			this.Title.Text = "XYGraph";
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
				// Traces are disposed by the graph that owns them, after the designer components.
				for(int i = 0 ; i < Traces.Count ; i++)
				{
					Traces[i].Dispose();
				}
			}
			
			// Called on both the disposing and finalizing paths so the base class can release its
			// own resources.
			base.Dispose (disposing);
		}
		

		/// <summary>
		/// Gets the collection of Traces of the control.
		/// </summary>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content),
		Description("Collection of the Trace that holds Markers and data display configurations for each data channel."),
		Category("Graph Appearance")]
		public XYTraceCollection Traces
		{
			//return the Traces
			get
			{
				return m_xYTraceCollection;
			}
		}

		/// <overloads>
		/// Sets the data for the default Trace and plots the Trace.
		/// </overloads>
		/// <param name="xyData">
		/// Data the Trace is set to,
		/// which consists of x,y pairs.
		/// </param>
		/// <remarks>
		/// <para>
		/// This method is completely dependant upon the  
		/// <see cref="XYTrace.SetData(System.Single[])">SetData</see> 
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
		public void PlotDefaultTrace(float[] xyData)
		{
			// Throws if the collection is empty, because index 0 is assumed to be the default
			// trace.
			Traces[0].SetData(xyData);
			this.PlotAll();
		}

		/// <inheritdoc select="overloads|param|remarks"/>
		[CLSCompliant(false)]
		public void PlotDefaultTrace(float[,] xyData)
		{
			Traces[0].SetData(xyData);
			this.PlotAll();
		}

		/// <inheritdoc select="overloads|param|remarks"/>
		public void PlotDefaultTrace(float[] xData, float[] yData)
		{
			Traces[0].SetData(xData, yData);
			this.PlotAll();
		}

		/// <inheritdoc select="overloads|param|remarks"/>
		public void PlotDefaultTrace(double[] xyData)
		{
			Traces[0].SetData(xyData);
			this.PlotAll();
		}

		/// <inheritdoc select="overloads|param|remarks"/>
		[CLSCompliant(false)]
		public void PlotDefaultTrace(double[,] xyData)
		{
			Traces[0].SetData(xyData);
			this.PlotAll();
		}


		/// <inheritdoc select="overloads|param|remarks"/>
		public void PlotDefaultTrace(double[] xData, double[] yData)
		{
			Traces[0].SetData(xData, yData);
			this.PlotAll();
		}

		/// <inheritdoc select="overloads|param|remarks"/>
		public void PlotDefaultTrace(Complex[] complexData)
		{
			Traces[0].SetData(complexData);
			this.PlotAll();
		}


		/// <summary>
		/// Creates a new Trace. This method should not be called by a user.
		/// </summary>
		/// <returns> Returns a Trace. </returns>
		internal override Trace CreateTrace()
		{
			// Lets the base graph build traces of the right kind without knowing about XYTrace.
			return new XYTrace();
		}


		/// <summary>
		/// Puts the data in the first trace that has neither pending nor plotted data, or in a new
		/// trace if none is free.
		/// </summary>
		internal void PlotDirect(double[] xyData)
		{
			// Clears the graph's range first so that PlotAll rebuilds it from the new data.
			this.ResetMinMax();
			XYTrace newTrace;
			bool xyPlotted = false;
			// With no traces the first one keeps its default line colour; later added traces take
			// a colour from their position.
			if(this.Traces.Count == 0)
			{
				newTrace = new XYTrace();
				this.Traces.Add(newTrace);
				newTrace.SetData(xyData);
				this.PlotAll();
			}
			else
			{
				for(int i = 0 ; i < Traces.Count ; i++)
				{
					// A trace counts as free only when it is neither ReadyToPlot nor DataPlotted,
					// so traces that already hold data are never overwritten.
					if(!Traces[i].ReadyToPlot && !Traces[i].DataPlotted)
					{
						Traces[i].SetData(xyData);
						this.PlotAll();
						xyPlotted = true;
						// Stops at the first free trace so one call fills exactly one trace.
						break;
					}
				}
				if(!xyPlotted)
				{
					newTrace = new XYTrace();
					this.Traces.Add(newTrace);
					// Count - 1 is the index of the trace just added, so with three traces the new
					// one gets colour 2.
					newTrace.Line.Color = this.Utility.ColorByIndex(this.Traces.Count - 1);
					newTrace.SetData(xyData);
					this.PlotAll();
				}
			}
		}
		/// <summary>
		/// Same placement rules as the double[] overload, for an Nx2 matrix.
		/// </summary>
		internal void PlotDirect(double[,] xyData)
		{
			this.ResetMinMax();
			XYTrace newTrace;
			bool xyPlotted = false;
			if(this.Traces.Count == 0)
			{
				newTrace = new XYTrace();
				this.Traces.Add(newTrace);
				newTrace.SetData(xyData);
				this.PlotAll();
			}
			else
			{
				for(int i = 0 ; i < Traces.Count ; i++)
				{
					if(!Traces[i].ReadyToPlot && !Traces[i].DataPlotted)
					{
						Traces[i].SetData(xyData);
						this.PlotAll();
						xyPlotted = true;
						break;
					}
				}
				if(!xyPlotted)
				{
					newTrace = new XYTrace();
					this.Traces.Add(newTrace);
					newTrace.Line.Color = this.Utility.ColorByIndex(this.Traces.Count - 1);
					newTrace.SetData(xyData);
					this.PlotAll();
				}
			}
		}

		/// <summary>
		/// Same placement rules as the double[] overload, for float pairs.
		/// </summary>
		internal void PlotDirect(float[] xyData)
		{
			this.ResetMinMax();
			XYTrace newTrace;
			bool xyPlotted = false;
			if(this.Traces.Count == 0)
			{
				newTrace = new XYTrace();
				this.Traces.Add(newTrace);
				newTrace.SetData(xyData);
				this.PlotAll();
			}
			else
			{
				for(int i = 0 ; i < Traces.Count ; i++)
				{
					if(!Traces[i].ReadyToPlot && !Traces[i].DataPlotted)
					{
						Traces[i].SetData(xyData);
						this.PlotAll();
						xyPlotted = true;
						break;
					}
				}
				if(!xyPlotted)
				{
					newTrace = new XYTrace();
					this.Traces.Add(newTrace);
					newTrace.Line.Color = this.Utility.ColorByIndex(this.Traces.Count - 1);
					newTrace.SetData(xyData);
					this.PlotAll();
				}
			}
		}
		/// <summary>
		/// Same placement rules as the double[] overload, for a float Nx2 matrix.
		/// </summary>
		internal void PlotDirect(float[,] xyData)
		{
			this.ResetMinMax();
			XYTrace newTrace;
			bool xyPlotted = false;
			if(this.Traces.Count == 0)
			{
				newTrace = new XYTrace();
				this.Traces.Add(newTrace);
				newTrace.SetData(xyData);
				this.PlotAll();
			}
			else
			{
				for(int i = 0 ; i < Traces.Count ; i++)
				{
					if(!Traces[i].ReadyToPlot && !Traces[i].DataPlotted)
					{
						Traces[i].SetData(xyData);
						this.PlotAll();
						xyPlotted = true;
						break;
					}
				}
				if(!xyPlotted)
				{
					newTrace = new XYTrace();
					this.Traces.Add(newTrace);
					newTrace.Line.Color = this.Utility.ColorByIndex(this.Traces.Count - 1);
					newTrace.SetData(xyData);
					this.PlotAll();
				}
			}
		}
		/// <summary>
		/// Same placement rules as the double[] overload, for separate X and Y arrays.
		/// </summary>
		internal void PlotDirect(double[] xData, double[] yData)
		{
			this.ResetMinMax();
			XYTrace newTrace;
			bool xyPlotted = false;
			if(this.Traces.Count == 0)
			{
				newTrace = new XYTrace();
				this.Traces.Add(newTrace);
				newTrace.SetData(xData, yData);
				this.PlotAll();
			}
			else
			{
				for(int i = 0 ; i < Traces.Count ; i++)
				{
					if(!Traces[i].ReadyToPlot && !Traces[i].DataPlotted)
					{
						Traces[i].SetData(xData, yData);
						this.PlotAll();
						xyPlotted = true;
						break;
					}
				}
				if(!xyPlotted)
				{
					newTrace = new XYTrace();
					this.Traces.Add(newTrace);
					newTrace.Line.Color = this.Utility.ColorByIndex(this.Traces.Count - 1);
					newTrace.SetData(xData, yData);
					this.PlotAll();
				}
			}
		}

		/// <summary>
		/// Same placement rules as the double[] overload, for separate float X and Y arrays.
		/// </summary>
		internal void PlotDirect(float[] xData, float[] yData)
		{
			this.ResetMinMax();
			XYTrace newTrace;
			bool xyPlotted = false;
			if(this.Traces.Count == 0)
			{
				newTrace = new XYTrace();
				this.Traces.Add(newTrace);
				newTrace.SetData(xData, yData);
				this.PlotAll();
			}
			else
			{
				for(int i = 0 ; i < Traces.Count ; i++)
				{
					if(!Traces[i].ReadyToPlot && !Traces[i].DataPlotted)
					{
						Traces[i].SetData(xData, yData);
						this.PlotAll();
						xyPlotted = true;
						break;
					}
				}
				if(!xyPlotted)
				{
					newTrace = new XYTrace();
					this.Traces.Add(newTrace);
					newTrace.Line.Color = this.Utility.ColorByIndex(this.Traces.Count - 1);
					newTrace.SetData(xData, yData);
					this.PlotAll();
				}
			}
		}
		#region XYGraphDesigner
		internal class XYGraphDesigner : ControlDesigner
		{
			/// <summary>
			/// Called to get the contained controls.
			/// </summary>
			public override ICollection AssociatedComponents
			{
				get
				{
					// Lists the traces as associated components so the designer handles them
					// together with the graph.
					return ((XYGraph)Component).Traces;
				}
			}
		}
		#endregion XYGraphDesigner
	}
}
