/*
 * Drives the graph controls without showing them. Each test plots data, calls CreateImage to run
 * the scaling, then compares axis limits and ScaledPointArray with the pixel bounds worked out
 * from the margins and plot area. Other tests exercise the context-menu zoom and its undo, markers
 * and key handling, trace overlay, rendered pixels and borders, designer serialization of a bar
 * colour, and saving to a file. Screen y grows downward, so MaxValue maps to Top and MinValue to
 * Bottom.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Agilent.TMFramework;
using Agilent.TMFramework.DataVisualization;
using Xunit;

namespace Tests.P008
{
    public class GraphTests
    {
        // Pixel rows and columns the scaler maps an axis's MinValue and MaxValue to.
        static int Left(GraphBase g) { return g.MarginLeft + 1; }
        /// <summary>
        /// The mapped span runs from one pixel inside the margin to three pixels short of the plot
        /// area's full width; Bottom does the same with the height.
        /// </summary>
        static int Right(GraphBase g) { return g.MarginLeft + 1 + g.PlotArea.Size.Width - 3; }
        static int Top(GraphBase g) { return g.MarginTop + 1; }
        static int Bottom(GraphBase g) { return g.MarginTop + 1 + g.PlotArea.Size.Height - 3; }

        /// <summary>
        /// ScaledPointArray is filled by rendering, so CreateImage must run before it is read.
        /// </summary>
        static Point[] Draw(GraphBase g, Trace t)
        {
            g.CreateImage();
            return t.ScaledPointArray;
        }

        [Fact]
        public void YGraphScalesIndexAgainstValue()
        {
            YGraph g = new YGraph();
            g.Traces.Add(new YTrace());
            g.YAxis.AutomaticScaling = true;
            // X is the index, 0 to 3, and autoscaling fits y exactly to 2..8. The last value, 6,
            // is (8-6)/(8-2) = 1/3 of the way down from Top, and the value 8 sits on Top.
            g.PlotDefaultTrace(new double[] { 2, 8, 4, 6 });
            Assert.Equal(new[] { 0.0, 3.0, 2.0, 8.0 }, new[] { g.XAxis.MinValue, g.XAxis.MaxValue, g.YAxis.MinValue, g.YAxis.MaxValue });
            Point[] p = Draw(g, g.Traces[0]);
            Assert.Equal(new Point(Left(g), Bottom(g)), p[0]);
            Assert.Equal(new Point(Right(g), Top(g) + (Bottom(g) - Top(g)) / 3), p[3]);
            Assert.Equal(Top(g), p[1].Y);
        }

        [Fact]
        public void XYGraphPlotsXAgainstY()
        {
            XYGraph g = new XYGraph();
            g.Traces.Add(new XYTrace());
            g.XAxis.AutomaticScaling = true;
            g.YAxis.AutomaticScaling = true;
            // The float array is read as x,y pairs, (-1,10) and (3,-5), which gives x from -1 to 3
            // and y from -5 to 10.
            g.Traces[0].SetData(new float[] { -1, 10, 3, -5 });
            g.PlotAll();
            Assert.Equal(new[] { -1.0, 3.0, -5.0, 10.0 }, new[] { g.XAxis.MinValue, g.XAxis.MaxValue, g.YAxis.MinValue, g.YAxis.MaxValue });
            Point[] p = Draw(g, g.Traces[0]);
            Assert.Equal(new Point(Left(g), Top(g)), p[0]);
            Assert.Equal(new Point(Right(g), Bottom(g)), p[1]);
        }

        [Fact]
        public void WaveformGraphSpreadsSamplesFromStartToStop()
        {
            WaveformGraph g = new WaveformGraph();
            g.Traces.Add(new WaveformTrace());
            g.YAxis.AutomaticScaling = true;
            // Five samples from 1.0 to 3.0 lie 0.5 apart; the peak of 1 at index 1 reaches Top,
            // and the last sample lands at Right.
            g.PlotDefaultTrace(new double[] { 0, 1, 0, -1, 0 }, 1.0, 3.0);
            Assert.Equal(1.0, g.XAxis.MinValue, 9);
            Assert.Equal(3.0, g.XAxis.MaxValue, 9);
            Point[] p = Draw(g, g.Traces[0]);
            Assert.Equal(Left(g), p[0].X);
            Assert.Equal(Top(g), p[1].Y);
            Assert.Equal(Right(g), p[4].X);
        }

        [Fact]
        public void ComplexGraphPlotsRealAgainstImaginary()
        {
            ComplexGraph g = new ComplexGraph();
            g.Traces.Add(new XYTrace());
            g.XAxis.AutomaticScaling = true;
            g.YAxis.AutomaticScaling = true;
            // The real part goes on x and the imaginary part on y, so (1,-2) maps to bottom-left
            // and (3,4) to top-right.
            g.PlotDefaultTrace(new[] { new Complex(1, -2), new Complex(3, 4) });
            Assert.Equal(new[] { 1.0, 3.0, -2.0, 4.0 }, new[] { g.XAxis.MinValue, g.XAxis.MaxValue, g.YAxis.MinValue, g.YAxis.MaxValue });
            Point[] p = Draw(g, g.Traces[0]);
            Assert.Equal(new Point(Left(g), Bottom(g)), p[0]);
            Assert.Equal(new Point(Right(g), Top(g)), p[1]);
        }

        [Fact]
        public void SpectrumGraphsPlotMagnitudeAndPhase()
        {
            Complex[] data = { new Complex(3, 4), new Complex(0, 1), new Complex(-1, 0) };
            MagnitudeSpectrumGraph mag = new MagnitudeSpectrumGraph();
            mag.Traces.Add(new SpectrumTrace());
            // The magnitudes are 5, 1 and 1. The y axis spans 1..5 here even though
            // AutomaticScaling was never set on this graph.
            mag.PlotDefaultTrace(data, 100, 300);
            Assert.Equal(new[] { 100.0, 300.0, 1.0, 5.0 }, new[] { mag.XAxis.MinValue, mag.XAxis.MaxValue, mag.YAxis.MinValue, mag.YAxis.MaxValue });

            PhaseSpectrumGraph phase = new PhaseSpectrumGraph();
            phase.Traces.Add(new SpectrumTrace());
            phase.YAxis.AutomaticScaling = true;
            // The phases are atan2(4,3) ≈ 0.927, π/2 and π. The last point is at 300 with the
            // largest phase, so it maps to top-right.
            phase.PlotDefaultTrace(data, 100, 300);
            Assert.Equal(Math.Atan2(4, 3), phase.YAxis.MinValue, 9);
            Assert.Equal(Math.PI, phase.YAxis.MaxValue, 9);
            Point[] p = Draw(phase, phase.Traces[0]);
            Assert.Equal(new Point(Right(phase), Top(phase)), p[2]);
        }

        [Fact]
        public void StripChartKeepsTheNewestPointsOfItsBuffer()
        {
            StripChart g = new StripChart();
            g.Traces.Add(new StripChartTrace());
            g.BufferSize = 4;
            g.YAxis.AutomaticScaling = true;
            // This feeds 0,1,4,...,36. With a buffer of 4, only 9, 16, 25 and 36 remain.
            for (int i = 0; i < 7; i++)
                g.PlotDefaultTrace((double)i * i);
            Assert.Equal(4, g.Traces[0].PlottedPointCount);
            Assert.Equal(36.0, g.YAxis.MaxValue);
            Point[] p = Draw(g, g.Traces[0]);
            // The oldest kept point is 9 on an axis from 0 to 36.
            int expected = Top(g) + (int)((Bottom(g) - Top(g)) * 27.0 / 36);
            Assert.InRange(p[0].Y, expected - 1, expected + 1);
            Assert.Equal(Top(g), p[3].Y);
            g.ClearBuffer();
            Assert.Equal(0, g.Traces[0].PlottedPointCount);
        }

        /// <summary>
        /// A missing entry throws with its text, so a renamed menu item fails with a readable
        /// message.
        /// </summary>
        static MenuItem Item(Menu menu, string text)
        {
            foreach (MenuItem item in menu.MenuItems)
                if (item.Text == text) return item;
            throw new InvalidOperationException(text);
        }

        [Fact]
        public void ContextMenuZoomIsUndoneStepByStep()
        {
            YGraph g = new YGraph();
            g.Traces.Add(new YTrace());
            g.YAxis.AutomaticScaling = true;
            // Five values give initial axes of x 0..4 and y 10..50.
            g.PlotDefaultTrace(new double[] { 10, 20, 30, 40, 50 });
            Menu zoomXY = Item(Item(g.ContextMenuPlotArea, "Zoom"), "XY");
            // Zooming in divides the limits by 2, about zero rather than about the centre: 0..4
            // becomes 0..2 and 10..50 becomes 5..25.
            Item(zoomXY, "Zoom In x2").PerformClick();
            Assert.Equal(new[] { 0.0, 2.0, 5.0, 25.0 }, new[] { g.XAxis.MinValue, g.XAxis.MaxValue, g.YAxis.MinValue, g.YAxis.MaxValue });
            // Zooming out multiplies the limits, so 25*5 = 125.
            Item(zoomXY, "Zoom Out x5").PerformClick();
            Assert.Equal(125.0, g.YAxis.MaxValue);
            MenuItem undo = Item(g.ContextMenuPlotArea, "Undo Zoom");
            // Each undo steps back one zoom: the first returns to 25, and the second returns to
            // the original limits.
            undo.PerformClick();
            Assert.Equal(25.0, g.YAxis.MaxValue);
            undo.PerformClick();
            Assert.Equal(new[] { 0.0, 4.0, 10.0, 50.0 }, new[] { g.XAxis.MinValue, g.XAxis.MaxValue, g.YAxis.MinValue, g.YAxis.MaxValue });
        }

        [Fact]
        public void MarkerReadsTheValuesOfADoubleTrace()
        {
            YGraph g = new YGraph();
            YTrace t = new YTrace();
            g.Traces.Add(t);
            Marker m = new Marker();
            t.Markers.Add(m);
            g.PlotDefaultTrace(new double[] { 5, 6, 7, 8 });
            // The marker reads from its trace at the given index, so index 2 gives X 2 and Y 7.
            m.PointIndex = 2;
            Assert.Equal(2.0, m.X);
            Assert.Equal(7.0, m.Y);
        }

        // An XY graph with one trace on a log Y axis from min to max.
        static XYGraph LogGraph(double min, double max)
        {
            XYGraph g = new XYGraph();
            g.Traces.Add(new XYTrace());
            g.YAxis.MaxValue = max;
            g.YAxis.MinValue = min;
            g.YAxis.CoordStyle = CoordStyle.Log;
            return g;
        }

        /// <summary>
        /// The values are x,y pairs.
        /// </summary>
        static Point[] Plot(XYGraph g, params double[] xy)
        {
            g.Traces[0].SetData(xy);
            g.PlotAll();
            return Draw(g, g.Traces[0]);
        }

        [Fact]
        public void LogAxisPlacesDecadesEvenly()
        {
            XYGraph g = LogGraph(1, 1000);
            // The y values 1, 10, 100 and 1000 cover three decades, so each decade takes a third
            // of the height.
            Point[] p = Plot(g, 10, 1, 20, 10, 30, 100, 40, 1000);
            int third = (Bottom(g) - Top(g)) / 3;
            Assert.InRange(p[0].Y, Bottom(g) - 1, Bottom(g) + 1);
            Assert.InRange(p[1].Y, Bottom(g) - third - 1, Bottom(g) - third + 1);
            Assert.InRange(p[2].Y, Top(g) + third - 1, Top(g) + third + 1);
            Assert.InRange(p[3].Y, Top(g) - 1, Top(g) + 1);
        }

        [Fact]
        public void LogGraphScaledAutomaticallyBeforeDataPlotsOverItsRange()
        {
            XYGraph g = LogGraph(1, 1000);
            g.YAxis.AutomaticScaling = true;
            // Automatic scaling replaces the preset 1..1000 with the data range 10..10000.
            Point[] p = Plot(g, 10, 10, 20, 10000);
            Assert.Equal(new[] { 10.0, 10000.0 }, new[] { g.YAxis.MinValue, g.YAxis.MaxValue });
            Assert.Equal(new[] { Bottom(g), Top(g) }, new[] { p[0].Y, p[1].Y });
        }

        [Fact]
        public void LogAxisFollowsALimitSetBeforeTheOtherEnd()
        {
            XYGraph g = LogGraph(0, 100);
            // A minimum above the maximum waits for the new maximum, and the other way round.
            g.YAxis.MinValue = 200;
            g.YAxis.MaxValue = 1000;
            Point[] p = Plot(g, 0, 200, 1, 1000);
            Assert.Equal(new[] { Bottom(g), Top(g) }, new[] { p[0].Y, p[1].Y });
            // Here 50 is below the minimum of 200; it takes effect once the minimum drops to 10.
            g.YAxis.MaxValue = 50;
            g.YAxis.MinValue = 10;
            p = Plot(g, 0, 10, 1, 50);
            Assert.Equal(new[] { Bottom(g), Top(g) }, new[] { p[0].Y, p[1].Y });
        }

        [Fact]
        public void AutoScaleOfConstantNegativeDataKeepsTheMinimumBelowTheMaximum()
        {
            YGraph g = new YGraph();
            g.Traces.Add(new YTrace());
            g.YAxis.AutomaticScaling = true;
            g.PlotDefaultTrace(new double[] { -5, -5, -5 });
            // Constant data would give an empty range, so the axis widens by 1 on each side:
            // -6..-4.
            Assert.Equal(new[] { -6.0, -4.0 }, new[] { g.YAxis.MinValue, g.YAxis.MaxValue });
        }

        [Fact]
        public void RightArrowAtTheLastPointOfATwoPointTraceWrapsTheMarkerToTheFirst()
        {
            YGraph g = new YGraph();
            YTrace t = new YTrace();
            g.Traces.Add(t);
            Marker m = new Marker();
            t.Markers.Add(m);
            g.PlotDefaultTrace(new double[] { 5, 6 });
            m.PointIndex = 1;
            // Making m the trackable marker lets key presses move it. OnKeyDown is protected, so
            // it is called by reflection.
            g.TrackableMarker = m;
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(g, new object[] { new KeyEventArgs(Keys.Right) });
            Assert.Equal(0, m.PointIndex);
            Assert.Equal(5.0, m.Y);
        }

        [Fact]
        public void OverlayAddsTheFloatDataThatReplacedATracesDoubleData()
        {
            YTrace a = new YTrace();
            a.SetData(new double[] { 1, 2 });
            // The float data replaces the earlier double data. The overlay adds b pointwise to
            // these three values (10+1, 20+1, 30+1) and exposes the sums as doubles in YDataD.
            a.SetData(new float[] { 10, 20, 30 });
            YTrace b = new YTrace();
            b.SetData(new float[] { 1, 1, 1 });
            YTrace sum = new YTrace();
            sum.SetDataFromOverlay(a, b);
            Assert.Equal(new[] { 11.0, 21.0, 31.0 }, sum.YDataD);
        }

        [Fact]
        public void BorderIsDrawnAtTheImageEdgesWhereverTheGraphSits()
        {
            YGraph g = new YGraph();
            g.Location = new Point(50, 40);
            g.Size = new Size(320, 240);
            g.Traces.Add(new YTrace());
            g.PlotDefaultTrace(new float[] { 1, 3, 2 });
            using (Bitmap image = (Bitmap)g.CreateImage())
            {
                // The image uses the graph's own coordinates, so the silver border lies at column
                // 0, column 319 and row 239 whatever Location is.
                Assert.Equal(Color.Silver.ToArgb(), image.GetPixel(0, 120).ToArgb());
                Assert.Equal(Color.Silver.ToArgb(), image.GetPixel(319, 120).ToArgb());
                Assert.Equal(Color.Silver.ToArgb(), image.GetPixel(160, 239).ToArgb());
            }
        }

        [Fact]
        public void AGraphTooNarrowForItsTickLabelsStillPaints()
        {
            YGraph g = new YGraph();
            g.Size = new Size(100, 240);
            g.Traces.Add(new YTrace());
            g.PlotDefaultTrace(new double[] { 1, 3, 2 });
            // Painting runs on a background thread with a 10-second join, so a hang fails this
            // test instead of stalling the run.
            System.Threading.Thread paint = new System.Threading.Thread(delegate() { g.CreateImage().Dispose(); });
            paint.IsBackground = true;
            paint.Start();
            Assert.True(paint.Join(10000));
        }

        [Fact]
        public void AutomaticBarColourIsNotSavedAsTheUsersChoice()
        {
            FillBar bar = new FillBar();
            typeof(FillBar).GetMethod("SetInitColor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(bar, new object[] { 11 });
            Assert.NotEqual(Color.Yellow, bar.Color);
            System.ComponentModel.Design.Serialization.InstanceDescriptor saved = (System.ComponentModel.Design.Serialization.InstanceDescriptor)
                System.ComponentModel.TypeDescriptor.GetConverter(bar).ConvertTo(bar, typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor));
            // Index 6 of the designer's constructor arguments is read as the flag for a
            // user-chosen colour, and it stays false.
            Assert.Equal(false, new System.Collections.ArrayList(saved.Arguments)[6]);
        }

        [Fact]
        public void GraticuleColourSetBeforeItIsAttachedIsDrawn()
        {
            YGraph g = new YGraph();
            g.Traces.Add(new YTrace());
            g.PlotDefaultTrace(new float[] { 1, 3, 2 });
            Graticule grid = new Graticule();
            grid.GridStyle = GridStyle.Both;
            // The colour is set while the graticule is still detached; more than 100 magenta
            // pixels show that the attached grid draws in it.
            grid.Color = Color.Magenta;
            g.Graticule = grid;
            int drawn = 0;
            using (Bitmap image = (Bitmap)g.CreateImage())
                for (int x = 0; x < image.Width; x++)
                    for (int y = 0; y < image.Height; y++)
                        if (image.GetPixel(x, y).ToArgb() == Color.Magenta.ToArgb()) drawn++;
            Assert.True(drawn > 100);
        }

        [Fact]
        public void SaveImageWritesTheGraphInTheChosenFormat()
        {
            YGraph g = new YGraph();
            g.Size = new Size(320, 240);
            g.Traces.Add(new YTrace());
            g.PlotDefaultTrace(new float[] { 1, 3, 2 });
            string file = Path.Combine(Path.GetTempPath(), "p008_graph.png");
            // The file is deleted only after the image is disposed, because Image.FromFile keeps
            // the file open until then.
            g.SaveImage(file, System.Drawing.Imaging.ImageFormat.Png);
            using (Image image = Image.FromFile(file))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, image.RawFormat.Guid);
                Assert.Equal(new Size(320, 240), image.Size);
                // A pixel five in from both margins, inside the plot area, is expected to be
                // black.
                Assert.Equal(Color.Black.ToArgb(), ((Bitmap)image).GetPixel(g.MarginLeft + 5, g.MarginTop + 5).ToArgb());
            }
            File.Delete(file);
        }
    }
}
