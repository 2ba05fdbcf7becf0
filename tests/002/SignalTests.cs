/*
 * Tests the waveform, spectrum and complex-number types: operators, comparisons, header checks,
 * axis data, min/max, formatting and parsing. The constructor pins the thread culture, which the
 * parameterless ToString assertions rely on.
 */
using System;
using System.Globalization;
using System.Threading;
using Agilent.TMFramework;
using Xunit;

namespace Tests.P002
{
    public class SignalTests
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public SignalTests()
        {
            // Runs before every test, since xUnit builds a new instance for each.
            Thread.CurrentThread.CurrentCulture = Inv;
        }

        [Fact]
        public void WaveformArithmeticComparisonXDataAndMinMax()
        {
            // Arguments are Y data, start time and spacing: the X data is 0.5, 0.75 and 1.0.
            Waveform a = new Waveform(new double[] { 1, -2, 3 }, 0.5, 0.25);
            // Traced: a × 2 + 1 is {3, -3, 7}; minus a gives {2, -1, 4}.
            Waveform b = (a * 2 + 1) - a;        // a + 1
            Assert.Equal(new double[] { 2, -1, 4 }, b.GetYData());
            // a > -a fails although elements 0 and 2 are larger, so > must hold at every element.
            Assert.True(b > a);
            Assert.False(a > -a);                // -2 < 2 at index 1
            Assert.Equal(new double[] { 0.5, 0.75, 1.0 }, a.GetXData());
            Assert.Equal(-2, a.GetMinValue());
            Assert.Equal(3, a.GetMaxValue());
            Assert.True(a == new Waveform(new double[] { 1, -2, 3 }, 0.5, 0.25));
            // Concat with a bare array keeps a's header, so the fourth point sits at 0.5 + 3 ×
            // 0.25 = 1.25.
            Waveform c = Waveform.Concat(a, new double[] { 9 });
            Assert.Equal(4, c.Length);
            Assert.Equal(1.25, c.StopTime);
        }

        [Fact]
        public void WaveformOperationsRejectIncompatibleHeaders()
        {
            Waveform a = new Waveform(new double[] { 1, 2 }, 0, 1);
            Waveform shifted = new Waveform(new double[] { 1, 2 }, 0.5, 1);
            // The start times differ (0 against 0.5); the Concat below fails on spacing instead.
            Assert.Throws<ArgumentException>(() => a + shifted);
            Assert.Throws<ArgumentException>(() => a <= shifted);
            Assert.Throws<ArgumentException>(() => Waveform.Concat(a, new Waveform(new double[] { 1 }, 0, 2)));
            Assert.Throws<ArgumentException>(() => new Waveform(new double[0], 0, 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Waveform(new double[] { 1 }, 0, -1));
        }

        [Fact]
        public void WaveformToStringUsesEngineeringPrefixes()
        {
            string s = new Waveform(new double[] { 1, 2 }, 0.002, 0.0000015).ToString();
            Assert.Contains("2msec", s);
            Assert.Contains("1.5usec", s);
            Assert.Contains("y[0]=1, y[1]=2", s);
        }

        [Fact]
        public void SpectrumArithmeticAndMinMax()
        {
            // Here the third argument is the stop frequency: (200 - 0) / (3 - 1) = 100.
            Spectrum s = new Spectrum(new Complex[] { new Complex(1, 5), new Complex(3, -1), new Complex(3, -2) }, 0, 200);
            Spectrum d = s * s - s;
            // (1+5i)² = -24 + 10i; minus 1+5i gives -25 + 5i.
            Assert.Equal(new Complex(-25, 5), d[0]);         // (1+5i)^2 - (1+5i)
            Assert.Equal(100, s.FrequencyBetweenPoints);
            Assert.Equal(new double[] { 0, 100, 200 }, s.GetXData());
            // Default order: real part, then imaginary part.
            Assert.Equal(new Complex(3, -1), s.GetMaxValue());
            Assert.Equal(new Complex(1, 5), s.GetMinValue());
            // The magnitudes are √26, √10 and √13, so 1+5i is the largest.
            Assert.Equal(new Complex(1, 5), s.GetMaxValue(Complex.MagnitudeComparer));
            Assert.Equal(new Complex(3, -2), s.GetMinValue(Complex.ImaginaryComparer));
            Spectrum log = new Spectrum(new Complex[3], 10, 1000, MapType.Log);
            Assert.Throws<ArgumentException>(() => s + log);
            Assert.Contains("100Hz", s.ToString());
        }

        [Fact]
        public void SpectrumConcatWithAnArrayKeepsItsSpacing()
        {
            Spectrum s = new Spectrum(new Complex[3], 0, 200);
            // The appended points keep spacing 100, so the stop frequency grows to 400.
            Spectrum c = Spectrum.Concat(s, new Complex[] { new Complex(1, 0), new Complex(2, 0) });
            Assert.Equal(100, c.FrequencyBetweenPoints);
            Assert.Equal(new double[] { 0, 100, 200, 300, 400 }, c.GetXData());
        }

        [Fact]
        public void LogSpectrumXDataIsLog10OfEachFrequency()
        {
            // Points are evenly spaced in frequency (10, 505, 1000) and the X values are their
            // log10, so x[1] is log10(505), not 2.
            Spectrum s = new Spectrum(new Complex[3], 10, 1000, MapType.Log);
            double[] x = s.GetXData();
            Assert.Equal(1.0, x[0], 12);
            Assert.Equal(Math.Log10(505), x[1], 12);
            Assert.Equal(3.0, x[2], 12);
            Assert.Equal(3.0, s.GetXValue(2), 12);
            Assert.Throws<ArgumentException>(() => new Spectrum(new Complex[3], 0, 1000, MapType.Log));
        }

        [Fact]
        public void ComplexArithmeticAndPolarForm()
        {
            Complex a = new Complex(1, 2), b = new Complex(3, 4);
            Assert.Equal(new Complex(-5, 10), a * b);
            // (1+2i)(3-4i) / 25 = (11 + 2i) / 25 = 0.44 + 0.08i.
            Complex q = a / b;
            Assert.Equal(0.44, q.Real, 12);
            Assert.Equal(0.08, q.Imaginary, 12);
            Assert.Equal(5, b.GetMagnitude());
            // cos(π/2) is not exactly zero in doubles, hence the comparison with tolerances.
            Complex p = Complex.FromPolarComplex(2, Math.PI / 2);
            Assert.True(EngMath.AlmostEquals(p, new Complex(0, 2), 1e-12, 1e-12));
        }

        [Fact]
        public void ComplexFormatsAndParsesRoundTrip()
        {
            Complex c = new Complex(2, -3.5);
            Assert.Equal("2.0000 - 3.5000i", c.ToString(Inv));
            Assert.Equal("2.00 - 3.50j", c.ToString("jF2", Inv));
            Assert.Equal("(2.0, -3.5)", c.ToString("vF1", Inv));
            Assert.Equal(c, Complex.Parse(c.ToString(Inv), Inv));
            Assert.Equal(c, Complex.Parse(c.ToString("vR", Inv), Inv));
            // Magnitude 2 at 90 degrees; PdF3 prints it back in degrees to three decimals.
            Complex polar = Complex.Parse("(2, @ 90 deg)", Inv);
            Assert.Equal("2.000 @ 90.000 deg", polar.ToString("PdF3", Inv));
            Complex back = Complex.Parse(polar.ToString("PR", Inv), Inv);
            Assert.True(EngMath.AlmostEquals(back, polar, 1e-12, 1e-12));
            Assert.Equal(new Complex(1.5e-3, 2), Complex.Parse("1.5e-3+2i", Inv));
        }

        [Theory]
        [InlineData("Pj")]
        [InlineData("dP")]
        [InlineData("F18")]
        [InlineData("EF")]
        [InlineData("x")]
        public void ComplexRejectsConflictingFormats(string format)
        {
            // Every listed specifier is expected to throw rather than fall back to a default.
            Assert.Throws<FormatException>(() => new Complex(1, 1).ToString(format, Inv));
        }

        [Theory]
        [InlineData("(1")]
        [InlineData("(1,")]
        [InlineData("(1, 2")]
        [InlineData("2+3")]
        [InlineData("2+3i x")]
        [InlineData("  ")]
        public void ComplexParseRejectsTruncatedText(string text)
        {
            // Each input stops before a required part, has trailing text, or is blank.
            Assert.Throws<FormatException>(() => Complex.Parse(text, Inv));
        }

        [Fact]
        public void ComplexParseWithALongListSeparatorStaysInsideTheText()
        {
            // A culture built by its constructor is writable, so its separator can be set.
            CultureInfo ci = new CultureInfo("en-US", false);
            ci.TextInfo.ListSeparator = ", ";
            Assert.Equal(new Complex(1, 2), Complex.Parse("(1, 2)", ci));
            // The separator must match in full: "(1,2)" lacks the space, and "(1 ," ends partway
            // through the separator without the parse reading past the text.
            Assert.Throws<FormatException>(() => Complex.Parse("(1,2)", ci));
            Assert.Throws<FormatException>(() => Complex.Parse("(1 ,", ci));
        }

        [Fact]
        public void ComplexCompareToOrdersByRealThenImaginary()
        {
            // Real parts decide first, even against a larger imaginary part.
            Assert.True(new Complex(1, 9).CompareTo(new Complex(2, 0)) < 0);
            Assert.True(new Complex(1, 1).CompareTo(new Complex(1, 0)) > 0);
            Assert.Throws<ArgumentException>(() => new Complex(1, 1).CompareTo(1.0));
        }
    }
}
