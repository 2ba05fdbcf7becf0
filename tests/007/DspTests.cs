/*
 * Checks the Dsp and Bessel routines against values that can be worked out by hand, each compared
 * to 9 decimal places through Near. The tests cover windowing real and complex data, forward and
 * inverse transforms on plain arrays and on Waveform and Spectrum, full-length convolution and
 * correlation, and Bessel functions of several kinds.
 */
using System;
using Agilent.TMFramework;
using Agilent.TMFramework.DataAnalysis;
using Xunit;

namespace Tests.P007
{
    // Windows, transforms, convolution and correlation run through the native DSP library.
    public class DspTests
    {
        static void Near(double expected, double actual) => Assert.Equal(expected, actual, 9);

        [Fact]
        public void WindowsMultiplyTheDataInNaturalOrder()
        {
            double[] ones = { 1, 1, 1, 1, 1, 1, 1, 1 };
            // These are 0.5*(1-cos(2πi/8)); for example i=1 gives 0.5*(1-0.7071)=0.1464. The
            // window starts at 0 but does not end at 0.
            double[] expected = { 0, 0.1464466094, 0.5, 0.8535533906, 1, 0.8535533906, 0.5, 0.1464466094 };
            double[] hanning = Dsp.Hanning(ones);
            for (int i = 0; i < 8; i++) Near(expected[i], hanning[i]);
            // The window is returned as a new array and the input stays all ones.
            Assert.Equal(1.0, ones[0]);
            Assert.Equal(new double[] { 2, 3, 4 }, Dsp.Rectangular(new double[] { 2, 3, 4 }));

            // A 4-point Bartlett window on complex data: centred, zero outside, both parts scaled.
            Complex[] data = new Complex[8];
            for (int i = 0; i < 8; i++) data[i] = new Complex(2, -2);
            // Index 4 is the centre of the 8 points. The 4-point triangle is 0.5 one step to
            // either side and 0 from two steps out.
            Complex[] bartlett = Dsp.Bartlett(data, ScaleTypes.Fixed, 4);
            double[] taper = { 0, 0, 0, 0.5, 1, 0.5, 0, 0 };
            for (int i = 0; i < 8; i++)
            {
                Near(2 * taper[i], bartlett[i].Real);
                Near(-2 * taper[i], bartlett[i].Imaginary);
            }
        }

        [Fact]
        public void FftOfASineHasItsLineAtTheSineFrequencyForBothPathsAndInvertsBack()
        {
            // 8 is a power of two and 6 is not.
            foreach (int n in new[] { 8, 6 })   // 8 takes dspi_fft, 6 dspi_dft
            {
                double[] x = new double[n];
                // The constant 1 puts n into bin 0. The cosine's amplitude of 3 is split as 1.5n
                // into bin 1 and bin n-1, and bin 2 stays empty. The forward transform is
                // unscaled, and IFFT restores the original amplitudes.
                for (int i = 0; i < n; i++) x[i] = 3 * Math.Cos(2 * Math.PI * i / n) + 1;
                Complex[] X = Dsp.FFT(x);
                Assert.Equal(n, X.Length);
                Near(n, X[0].Real);
                Near(1.5 * n, X[1].Real);
                Near(1.5 * n, X[n - 1].Real);
                Near(0, X[2].GetMagnitude());
                Complex[] back = Dsp.IFFT(X);
                for (int i = 0; i < n; i++)
                {
                    Near(x[i], back[i].Real);
                    Near(0, back[i].Imaginary);
                }
            }
        }

        [Fact]
        public void WaveformToSpectrumAndBackKeepsDataAndSpacing()
        {
            Waveform w = new Waveform(new double[] { 1, 4, -2, 0.5, 3 }, 0, 0.002);
            Spectrum s = Dsp.FFT(w);
            // With samples 0.002 s apart, StopFrequency is 1/0.002 = 500.
            Near(500, s.StopFrequency);
            // The inverse recovers both the 0.002 spacing and the data of an odd-length, 5-point
            // record.
            Waveform back = Dsp.IFFT(s);
            Near(0.002, back.TimeBetweenPoints);
            for (int i = 0; i < 5; i++) Near(w.GetYData()[i], back.GetYData()[i]);
        }

        [Fact]
        public void ConvolveAndCrossCorrelateGiveTheFullLinearResult()
        {
            // Full linear length is 3+3-1=5. For example, the third term is 2*1 + 1*0.5 = 2.5.
            double[] conv = Dsp.Convolve(new double[] { 1, 2, 3 }, new double[] { 0, 1, 0.5 });
            Assert.Equal(5, conv.Length);
            double[] convExpected = { 0, 1, 2.5, 4, 1.5 };
            for (int i = 0; i < 5; i++) Near(convExpected[i], conv[i]);

            double[] corr = Dsp.CrossCorrelate(new double[] { 1, 2, 3 }, new double[] { 0, 1, 0.5 });
            // This equals convolving with b reversed, [0.5,1,0]; for example, the middle lag is
            // 1*0.5 + 2*1 + 3*0 = 3.5.
            Assert.Equal(new double[] { 0.5, 2, 3.5, 3, 0 }, corr);

            // Complex correlation conjugates the second sequence: sum a[n+k] * conj(b[n]).
            Complex[] c = Dsp.CrossCorrelate(new[] { new Complex(1, 0), new Complex(0, 1) }, new[] { new Complex(0, 1) });
            Assert.Equal(2, c.Length);
            // Lag 0 gives 1*conj(i) = -i and lag 1 gives i*conj(i) = 1, which makes 2+1-1 = 2
            // outputs.
            Assert.Equal(new Complex(0, -1), c[0]);
            Assert.Equal(new Complex(1, 0), c[1]);
        }

        [Fact]
        public void BesselFunctionsGiveTabulatedValues()
        {
            double[] x = { 1.0, 2.5 };
            Near(1.266065878, Bessel.I0(x)[0]);
            Near(3.289839144, Bessel.I0(x)[1]);
            Near(0.765197687, Bessel.J0(x)[0]);
            Near(0.440050586, Bessel.J1(x)[0]);
            Near(0.088256964, Bessel.Y0(x)[0]);
            Near(-0.781212821, Bessel.Y1(x)[0]);
            // The Bessel functions return new arrays and leave x unchanged.
            Assert.Equal(1.0, x[0]);
            Assert.Throws<ArgumentOutOfRangeException>(() => Bessel.I0(new double[] { 701 }));
        }
    }
}
