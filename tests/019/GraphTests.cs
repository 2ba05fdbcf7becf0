/*
 * Drives the result graphs inside shown forms and checks what they compute and draw from published
 * rows. Each test gets a form from Show, which binds the graph to a table viewer, and publishes
 * measurements with limits 4.7 to 5.3. It then polls with WaitFor until the graph has caught up
 * and reads private fields by reflection to compare labels or plotted traces. Disposing the form
 * ends each test.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.TMFramework.DataVisualization;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.ResultsVisualization;
using Xunit;
using static Tests.P019.ViewerTests;

namespace Tests.P019
{
    public class GraphTests
    {
        /// <summary>
        /// Creates a graph of type T and shows it under a new table viewer; the caller owns the
        /// returned form and must dispose it, as the tests do with a using block.
        /// </summary>
        static T Graph<T>(out ResultsTableViewer viewer, out Form form) where T : ResultsControl, new()
        {
            T graph = new T();
            form = Show(out viewer, graph);
            return graph;
        }

        // The values a strip chart trace holds, oldest first.
        static double[] Plotted(StripChartTrace trace)
        {
            // Only the first Count values are returned, with Count taken from the private circular
            // buffer by reflection because the buffer's type isn't named here.
            object buffer = Field<object>(trace, "m_circularBuffer");
            int count = (int)buffer.GetType().GetProperty("Count").GetValue(buffer, null);
            return trace.YDataD.Take(count).ToArray();
        }

        [Fact]
        public void HistogramInTheViewerShowsMeanDeviationAndCpk()
        {
            ResultsTableViewer viewer;
            ResultsControlViewer graphs = new ResultsControlViewer();
            using (Form form = Show(out viewer, graphs))
            {
                // Published before the histogram is picked, so its worker starts as it loads.
                Publish(4.9, 5.0, 5.0, 5.1, 5.0);
                WaitForRows(viewer, 5);
                ResultsHistogram histogram = Field<ArrayList>(graphs, "m_resultControls").OfType<ResultsHistogram>().Single();
                // Set before the graph is picked, so the labels read below carry four decimals,
                // for example a mean of 25.0 / 5 = 5.0 shown as "5.0000".
                histogram.StatisticsFormat = "F4";
                // Picking the menu item whose text equals the histogram's caption selects that
                // graph; Single throws if no item or more than one matches.
                Field<ContextMenu>(graphs, "m_selectGraphToolBarButtonMenu").MenuItems.Cast<MenuItem>()
                    .Single(item => item.Text == histogram.Caption).PerformClick();
                Label samples = Field<Label>(histogram, "m_samplesLabel");
                WaitFor(() => samples.Text == "5");
                // Sample deviation sqrt(0.02 / 4); Cpk = 0.3 / (3 * 0.070711).
                Label mean = Field<Label>(histogram, "m_meanLabel");
                Assert.Equal("5.0000", mean.Text);
                WaitFor(() => Field<Label>(histogram, "m_standardDeviationLabel").Text == "0.0707");
                // The rows start at the top of the statistics box, inside it.
                Assert.InRange(mean.Parent.Top + mean.Top, 0, Field<GroupBox>(histogram, "m_statisticsGroup").Height);
                // Cpk uses the nearer limit, and here both 5.3 - 5.0 and 5.0 - 4.7 are 0.3, so
                // either side gives 1.4142.
                Assert.Equal("1.4142", Field<Label>(histogram, "m_processCapabilityIndexLabel").Text);
            }
        }

        [Fact]
        public void LimitChartPlotsValuesAndLimits()
        {
            ResultsTableViewer viewer;
            Form form;
            ResultsLimitChart chart = Graph<ResultsLimitChart>(out viewer, out form);
            using (form)
            {
                Publish(4.8, 5.25, 5.0);
                StripChartTrace values = Field<StripChartTrace>(chart, "m_stripChartTraceValues");
                WaitFor(() => Plotted(values).Length == 3);
                Assert.Equal(new[] { 4.8, 5.25, 5.0 }, Plotted(values));
                // Publish gives every value the upper limit 5.3, so the maximum trace holds it
                // once per plotted value.
                Assert.Equal(new[] { 5.3, 5.3, 5.3 }, Plotted(Field<StripChartTrace>(chart, "m_stripChartTraceMaximum")));
            }
        }

        [Fact]
        public void LimitChartDrawsALowerLimitWithoutAnUpperOne()
        {
            ResultsTableViewer viewer;
            Form form;
            ResultsLimitChart chart = Graph<ResultsLimitChart>(out viewer, out form);
            using (form)
            {
                // The threshold overload of AddLimitsCheck below records a single limit, so the
                // chart takes its minimum from that column, and each of the two rows plots 4.7.
                chart.MinimumLimitColumnName = "Limits.Threshold";
                ResultsRecordId test = Results.OpenStartTestRecord("Rails");
                Results.Publish();
                foreach (double v in new[] { 5.0, 5.2 })
                {
                    Results.OpenMeasurementRecord("Rail", v, SiPrefix.none, "V", 4);
                    Results.AddLimitsCheck(4.7, ResultsThresholdComparison.GreaterThanOrEqual, ResultsJudgment.Pass);
                    Results.Publish();
                }
                Results.OpenEndTestRecord(test, ResultsExecutionStatus.Complete, ResultsJudgment.Pass);
                Results.Publish();
                WaitFor(() => Plotted(Field<StripChartTrace>(chart, "m_stripChartTraceValues")).Length == 2);
                Assert.Equal(new[] { 4.7, 4.7 }, Plotted(Field<StripChartTrace>(chart, "m_stripChartTraceMinimum")));
            }
        }

        [Fact]
        public void ProgressReportPlotsValuesNormalizedToTheirLimits()
        {
            ResultsTableViewer viewer;
            Form form;
            ResultsProgressReport report = Graph<ResultsProgressReport>(out viewer, out form);
            using (form)
            {
                // Each value is placed on its limits as (v - 5.0) / 0.3, so the midpoint 5.0 plots
                // as 0, the upper limit 5.3 as 1, and 4.85 as -0.15 / 0.3 = -0.5.
                Publish(5.0, 5.3, 4.85);
                StripChart chart = Field<StripChart>(report, "m_stripChart");
                StripChartTrace trace = (StripChartTrace)chart.Traces[0];
                // On a timeout the failure reports what was plotted and how many rows the viewer
                // holds.
                try { WaitFor(() => Plotted(trace).Length == 3); }
                catch (Exception) { throw new Exception(string.Join(",", Plotted(trace)) + " rows " + viewer.RowCount); }
                double[] plotted = Plotted(trace);
                Assert.Equal(0.0, plotted[0], 6);
                Assert.Equal(1.0, plotted[1], 6);
                Assert.Equal(-0.5, plotted[2], 6);
                // The scroll bar sits under the plot, below the X-axis caption's spot.
                Assert.True(Field<HScrollBar>(chart, "m_hScrollBar").Top > chart.PlotArea.Location.Y + chart.PlotArea.Size.Height);
            }
        }

        [Fact]
        public void GraphViewerHostsTheDefaultGraphs()
        {
            ResultsTableViewer viewer;
            ResultsControlViewer graphs = new ResultsControlViewer();
            using (Form form = Show(out viewer, graphs))
            {
                ArrayList hosted = Field<ArrayList>(graphs, "m_resultControls");
                Type[] types = hosted.Cast<object>().Select(c => c.GetType()).ToArray();
                Assert.Contains(typeof(ResultsProgressReport), types);
                Assert.Contains(typeof(ResultsHistogram), types);
                Assert.Contains(typeof(ResultsLimitChart), types);
                // Every hosted graph must point at the viewer Show bound, not at one of its own.
                Assert.All(hosted.Cast<ResultsControl>(), c => Assert.Same(viewer, c.ResultsTableViewer));
            }
        }

        /// <summary>
        /// Exposes the protected SaveImage so the test can write the control's picture as PNG.
        /// </summary>
        class Painted : ResultsControlExample
        {
            public void Save(string file) { SaveImage(file, ImageFormat.Png); }
        }

        [Fact]
        public void ControlSavesAnImageOfItself()
        {
            ResultsTableViewer viewer;
            Painted control = new Painted();
            using (Form form = Show(out viewer, control))
            {
                control.BackColor = Color.FromArgb(200, 30, 40);
                // Refresh and DoEvents get the new color on screen before the image is taken.
                control.Refresh();
                Application.DoEvents();
                string file = Path.GetTempFileName();
                control.Save(file);
                using (Bitmap image = new Bitmap(file))
                {
                    Assert.Equal(control.Size, image.Size);
                    Assert.Equal(Color.FromArgb(200, 30, 40).ToArgb(), image.GetPixel(image.Width / 2, image.Height / 2).ToArgb());
                }
                // Runs after the Bitmap is disposed, because a Bitmap loaded from a file keeps
                // that file open while it lives.
                File.Delete(file);
            }
        }
    }
}
