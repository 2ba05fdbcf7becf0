using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using System.Resources;
using Agilent.TMFramework;
using System.Diagnostics;

namespace Agilent.TMFramework.DataVisualization {
	/// <summary>
	/// Chart control whose traces plot complex samples with the real part on the X axis and the
	/// imaginary part on the Y axis.
	/// </summary>
	[ToolboxBitmap(typeof(ComplexGraph))]
	[Designer(typeof(ComplexGraph.ComplexGraphDesigner))]
	[DefaultProperty("Traces")]	
	public sealed class ComplexGraph : GraphBase {
		
		#region Private Data Members

		private XYTraceCollection m_xYTraceCollection;
		private IContainer components = null;
		#endregion


		#region Constructor 
		public ComplexGraph():base(){
			Name = "ComplexGraph";
			GraphType = GraphType.ComplexGraph;
			// The collection is built before TracesInternal is assigned, so the base class and the
			// Traces property share the same instance.
			m_xYTraceCollection = new XYTraceCollection( this );
			this.TracesInternal =  m_xYTraceCollection;
			Title.Text = "ComplexGraph";
			XAxis.Caption.Text = "Real";				
			XAxis.TickLabels.TicksPerLabel = 2;
			YAxis.Caption.Text = "Imag";				
		}

		#endregion


		#region Destructor 
		/// <summary>
         	/// Clean up any resources being used.
         	/// </summary>
		protected override void Dispose( bool disposing ){
            		if( disposing ){
				if(components != null){
					components.Dispose();
				}							
				// Each trace is disposed here because the traces belong to this control and are
				// not part of components.
				for(int i=0;i<Traces.Count;i++){
					Traces[i].Dispose();
				}
				
			}			
			base.Dispose( disposing );

		}
		#endregion


		#region Public Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Graph Appearance"),DescriptionAttribute("Collection of Traces holding Marker and data display configurations for each data channel.")]
		public XYTraceCollection Traces{
			get{	
				return m_xYTraceCollection;
			}
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Plot Complex IQ on the complex graph type.  
		/// </summary>
		/// <param name="complexData">The complex data to be plot.</param>
		public void PlotDefaultTrace(Complex[] complexData){
			// Throws if the collection is empty, because it always writes to trace 0 and never
			// creates one.
			Traces[0].SetData(complexData);
			PlotAll();
		}
		#endregion

		#region Internal Methods 

		/// <summary>
		/// Plots the data on the first trace that holds no data yet,
		/// creating a new trace when none is free.
		/// </summary>
		/// <param name="complexData">The complex data to be plot.</param>
		internal void PlotDirect(Complex[] complexData){
			// Min/max is reset before any data is set, so the axis range is rebuilt from all
			// traces in PlotAll.
			ResetMinMax();
			XYTrace tempTrace, tempTraceReset;
			bool SetDataFlag = false;
                      
			
			//Create first if no trace 
			if (Traces.Count == 0){	
				tempTrace = new XYTrace();
				Traces.Add(tempTrace);
				tempTrace.SetData(complexData);					
				PlotAll();
			}
			
			else{	
				//set the first not plot ready trace 
				for (int i=0;i< Traces.Count;i++) {
					// A trace is free only when it has no pending data and has not been drawn yet.
					// Reusing it keeps its configured style.
					if (!Traces[i].ReadyToPlot && !Traces[i].DataPlotted){
							Traces[i].SetData(complexData);
							PlotAll();
							SetDataFlag = true;
							break;
					}		
				}
				// Create and plot the new Trace if no existed space
				if (SetDataFlag == false){
					tempTraceReset = new XYTrace();
					Traces.Add(tempTraceReset);
					// The colour comes from the new trace's index, so the third trace added gets
					// ColorByIndex(2).
					tempTraceReset.Line.Color = Utility.ColorByIndex(Traces.Count-1);
					tempTraceReset.SetData(complexData);					
					PlotAll();
				}
			}		
		}

		internal override Trace CreateTrace(){
			return new XYTrace();
		}
		#endregion	


		#region NESTED CLASS; DESIGNER OF THE COMPLEX GRAPH    
		/// <summary>
		/// Lists the traces as associated components so the designer handles them together with the
		/// graph.
		/// </summary>
		internal class ComplexGraphDesigner:ControlDesigner{
			public override ICollection AssociatedComponents{
		                 get{
                			ComplexGraph tempVGraph = (ComplexGraph)this.Component;                 
					return (tempVGraph.Traces);        	
            	       		}
        	    	}
		}

		#endregion

	}
}
