// Example for part 008 (Agilent.TMFramework.DataVisualization): opens a window with each graph
// kind plotting generated data, and saves each graph's image (SaveImage) into the folder given as
// the first argument. A second argument "quit" closes the window once the images are saved.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Agilent.TMFramework;
using Agilent.TMFramework.DataVisualization;

namespace Examples
{
public static class P008
{
	[STAThread]
	public static void Run(string[] args)
	{
		// Images are written to the first argument, or to the current directory if there is none.
		string dir = args.Length > 0 ? args[0] : ".";
		int n = 200;
		double[] sine = new double[n];
		Complex[] spectrum = new Complex[n];
		for (int i = 0; i < n; i++)
		{
			// The sum of a sine with a 50-sample period and a 0.3-amplitude one with a 13-sample
			// period. Over n = 200 samples, that gives four periods of the main one.
			sine[i] = Math.Sin(i * 2 * Math.PI / 50) + 0.3 * Math.Sin(i * 2 * Math.PI / 13);
			// The real part peaks at 100 at i = 40 (for example 50 at i = 39 or 41), and the
			// imaginary part is 20 cos(i/10).
			spectrum[i] = new Complex(100.0 / (1 + Math.Abs(i - 40)), 20.0 * Math.Cos(i / 10.0));
		}

		YGraph yGraph = new YGraph();
		yGraph.Traces.Add(new YTrace());
		yGraph.Traces[0].DisplayName = "sine";
		yGraph.Traces[0].Markers.Add(new Marker());
		yGraph.TraceLegend.Visible = true;
		yGraph.YAxis.AutomaticScaling = true;
		yGraph.PlotDefaultTrace(sine);

		XYGraph xyGraph = new XYGraph();
		xyGraph.Traces.Add(new XYTrace());
		double[] x = new double[n], y = new double[n];
		// x is cos(0.0942 i) and y is sin(0.0628 i), a Lissajous curve with a 3:2 frequency ratio.
		for (int i = 0; i < n; i++) { x[i] = Math.Cos(i * 0.0314 * 3); y[i] = Math.Sin(i * 0.0314 * 2); }
		xyGraph.Traces[0].Points.Visible = true;
		xyGraph.XAxis.AutomaticScaling = true;
		xyGraph.YAxis.AutomaticScaling = true;
		xyGraph.Traces[0].SetData(x, y);
		xyGraph.PlotAll();

		WaveformGraph waveformGraph = new WaveformGraph();
		waveformGraph.Traces.Add(new WaveformTrace());
		waveformGraph.YAxis.AutomaticScaling = true;
		waveformGraph.PlotDefaultTrace(sine, 0.0, 0.02);

		ComplexGraph complexGraph = new ComplexGraph();
		complexGraph.Traces.Add(new XYTrace());
		complexGraph.XAxis.AutomaticScaling = true;
		complexGraph.YAxis.AutomaticScaling = true;
		complexGraph.PlotDefaultTrace(spectrum);

		MagnitudeSpectrumGraph magGraph = new MagnitudeSpectrumGraph();
		magGraph.Traces.Add(new SpectrumTrace());
		magGraph.YAxis.CoordStyle = CoordStyle.Log;
		magGraph.PlotDefaultTrace(spectrum, 0, 5000);

		PhaseSpectrumGraph phaseGraph = new PhaseSpectrumGraph();
		phaseGraph.Traces.Add(new SpectrumTrace());
		phaseGraph.YAxis.AutomaticScaling = true;
		phaseGraph.PlotDefaultTrace(spectrum, 0, 5000);

		StripChart stripChart = new StripChart();
		stripChart.Traces.Add(new StripChartTrace());
		// The buffer holds 150 points, fewer than the 200 values fed in one at a time below.
		stripChart.BufferSize = 150;
		stripChart.YAxis.AutomaticScaling = true;
		for (int i = 0; i < n; i++)
			stripChart.PlotDefaultTrace(sine[i]);

		// The order of this array sets both the flow-layout order on the form and the order in
		// which images are saved.
		GraphBase[] graphs = { yGraph, xyGraph, waveformGraph, complexGraph, magGraph, phaseGraph, stripChart };
		Form form = new Form();
		form.Text = "DataVisualization graphs";
		form.ClientSize = new Size(1260, 990);
		FlowLayoutPanel panel = new FlowLayoutPanel();
		panel.Dock = DockStyle.Fill;
		form.Controls.Add(panel);
		foreach (GraphBase graph in graphs)
		{
			// With the FlowLayoutPanel's default 3-pixel margins, each graph takes 416 pixels
			// across, so three fit in 1260 (1248). The seven graphs fill three rows of 326 pixels,
			// 978 in total, within the height of 990.
			graph.Size = new Size(410, 320);
			panel.Controls.Add(graph);
		}
		// Saving waits for Shown, so the graphs sit on a displayed form by the time SaveImage
		// runs.
		form.Shown += delegate
		{
			foreach (GraphBase graph in graphs)
			{
				// File names come from each graph's Name property.
				string file = Path.Combine(dir, graph.Name + ".png");
				graph.SaveImage(file, ImageFormat.Png);
				Console.WriteLine("saved {0}  X {1:G4}..{2:G4}  Y {3:G4}..{4:G4}", file,
					graph.XAxis.MinValue, graph.XAxis.MaxValue, graph.YAxis.MinValue, graph.YAxis.MaxValue);
			}
			// The window closes only when the second argument is exactly "quit"; otherwise it
			// stays open for the user.
			if (args.Length > 1 && args[1] == "quit")
				form.Close();
		};
		// Application.Run blocks until the form is closed.
		Application.Run(form);
	}
}
}
