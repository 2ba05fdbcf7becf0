/*
 * Tests the engineering-notation formatter, the function waveform generator and the timer. Eng
 * hands the formatter to string.Format as the provider, so the specifier in each composite item
 * reaches it.
 */
using System;
using System.Globalization;
using System.Threading;
using Agilent.TMFramework;
using Xunit;

namespace Tests.P002
{
    public class ToolTests
    {
        public ToolTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        static string Eng(string format, object value)
        {
            return string.Format(EngineeringFormatter.Default, "{0:" + format + "}", value);
        }

        [Fact]
        public void EngineeringSpecifiers()
        {
            // A gives the requested digits with an SI prefix and drops trailing zeros; S keeps
            // them, as 1.500m shows.
            Assert.Equal("1.235k", Eng("A4", 1234.5));
            Assert.Equal("-470n", Eng("A4", -4.7e-7));
            Assert.Equal("1.500m", Eng("S4", 0.0015));
            // M and m use an exponent that is a multiple of three; t omits a zero exponent and
            // trailing zeros.
            Assert.Equal("12.00E+3", Eng("M4", 12000));
            Assert.Equal("12.00e-3", Eng("m4", 0.012));
            Assert.Equal("-20", Eng("Mt4", -20.0));
            Assert.Equal("1.5E+6", Eng("Mt4", 1.5e6));
            Assert.Equal("1.23", Eng("F2", 1.234));              // standard specifiers pass through
            Assert.Equal("5k", Eng("A4", 5000));                 // integers too
        }

        [Theory]
        [InlineData(999.96, "A4", "1k")]                         // rounding carries into the next prefix
        [InlineData(0.0, "A4", "0")]
        [InlineData(1234.5, "A1", "1k")]
        [InlineData(123456.0, "S2", "120k")]
        [InlineData(2e30, "A3", "2E+30")]                        // beyond the SI prefixes
        public void EngineeringRoundingAndRange(double value, string format, string expected)
        {
            // Traced: 999.96 at four digits is 1000, so 1k; 123456 at two digits is 1.2e5, so
            // 120k.
            Assert.Equal(expected, Eng(format, value));
        }

        [Theory]
        [InlineData("A0")]
        [InlineData("A18")]
        [InlineData("Ax")]
        [InlineData("Mq4")]
        [InlineData("Q4")]
        public void EngineeringRejectsBadSpecifiers(string format)
        {
            // An unknown modifier or letter, or a digit count of 0, of 18 or that is not a number,
            // must throw.
            Assert.Throws<FormatException>(() => Eng(format, 1.0));
        }

        [Fact]
        public void GeneratesSineValues()
        {
            // From the expected values: 1000 Hz, amplitude 2, offset 0.5, and five points from 0
            // to 0.001 s, so one period is sampled every 0.001 / 4 s.
            FunctionWaveformGenerator g = new FunctionWaveformGenerator(FunctionType.Sine, 1000, 0, 2, 0.5, 5, 0, 0.001);
            Waveform w = g.GenerateWaveform();
            Assert.Equal(0.00025, w.TimeBetweenPoints, 15);
            double[] expected = { 0.5, 2.5, 0.5, -1.5, 0.5 };
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], w[i], 9);
        }

        [Theory]
        [InlineData(FunctionType.Cosine, new double[] { 1, 0, -1, 0, 1 })]
        [InlineData(FunctionType.Square, new double[] { 1, 1, 1, -1, 1 })]
        [InlineData(FunctionType.Triangle, new double[] { 0, 1, 0, -1, 0 })]
        [InlineData(FunctionType.PositiveRamp, new double[] { 0, 0.5, -1, -0.5, 0 })]
        [InlineData(FunctionType.NegativeRamp, new double[] { 0, -0.5, 1, 0.5, 0 })]
        public void GeneratesOtherShapes(FunctionType type, double[] expected)
        {
            // The square wave reads high at half a period, and the ramps jump there.
            double[] y = new FunctionWaveformGenerator(type, 1000, 0, 1, 0, 5, 0, 0.001).GenerateYData();
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], y[i], 9);
        }

        [Fact]
        public void GeneratorChecksAliasingAndTimeSpan()
        {
            // Three points over 0.01 s sample at 200 Hz, below twice 1000 Hz, so generation throws
            // until ExceptionOnAliasing is cleared.
            FunctionWaveformGenerator g = new FunctionWaveformGenerator(FunctionType.Sine, 1000, 0, 1, 0, 3, 0, 0.01);
            Assert.Throws<InvalidOperationException>(() => g.GenerateWaveform());
            g.ExceptionOnAliasing = false;
            Assert.Equal(3, g.GenerateWaveform().Length);
            g.StopTime = 0;
            Assert.Throws<InvalidOperationException>(() => g.GenerateXData());
            Assert.Throws<ArgumentOutOfRangeException>(() => g.Frequency = 0);
        }

        [Fact]
        public void TimingCountsAndDelays()
        {
            Assert.True(Timing.HiResCounterSupported);
            long start = Timing.CounterValue;
            // The 0.002 s lower bound for Delay(2000) implies the argument counts microseconds;
            // the 0.5 s upper bound allows for scheduling.
            Timing.Delay(2000);
            double elapsed = Timing.CalculateElapsedSeconds(start, Timing.CounterValue);
            Assert.InRange(elapsed, 0.002, 0.5);
            // Elapsed time is the count difference over CounterFrequency, so CounterFrequency
            // counts make one second.
            Assert.Equal(1.0, Timing.CalculateElapsedSeconds(0, Timing.CounterFrequency), 12);
            Assert.Throws<ArgumentOutOfRangeException>(() => Timing.CalculateElapsedSeconds(10, 5));
            Assert.Throws<ArgumentOutOfRangeException>(() => Timing.Delay(-1));
        }
    }
}
