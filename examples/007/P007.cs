using System;
using Agilent.TMFramework;
using Agilent.TMFramework.DataAnalysis;

namespace Examples
{
    // Part 007: the FFT of a sampled sine (through the native DSP library), a Hanning window, the
    // statistics of the samples, a polynomial fit and the inverse of a matrix.
    // Run: mono Examples.exe 007
    public static class P007
    {
        public static void Run(string[] args)
        {
            // 16 samples at 1 ms of 1 + 2 sin(2 pi 125 t): the spectrum has 1 at 0 Hz and
            // magnitude 1 at 125 Hz and at its mirror 875 Hz.
            double[] y = new double[16];
            for (int i = 0; i < y.Length; i++)
                y[i] = 1 + 2 * Math.Sin(2 * Math.PI * 125 * i * 0.001);
            Waveform waveform = new Waveform(y, 0, 0.001);
            Spectrum spectrum = Dsp.FFT(waveform);
            Complex[] bins = spectrum.GetYData();
            Console.WriteLine("FFT of 1 + 2 sin(2 pi 125 Hz t), 16 points at 1 ms (|X[k]| / N):");
            for (int k = 0; k < bins.Length; k++)
                Console.WriteLine("  bin {0,2} ({1,4} Hz): {2,8:F4}", k, k * 1000 / bins.Length, bins[k].GetMagnitude() / bins.Length);
            Waveform back = Dsp.IFFT(spectrum);
            Console.WriteLine("IFFT gives back y[3] = {0:F4} (was {1:F4}), spacing {2} s", back.GetYData()[3], y[3], back.TimeBetweenPoints);

            double[] hanning = Dsp.Hanning(new double[] { 1, 1, 1, 1, 1, 1, 1, 1 });
            Console.WriteLine("Hanning window of 8 ones: " + string.Join(" ", Array.ConvertAll(hanning, v => v.ToString("F4"))));
            Console.WriteLine("Statistics of the samples: mean {0:F4}, median {1:F4}, RMS {2:F4}, std dev {3:F4}, min {4:F4}, max {5:F4}",
                Statistics.Mean(y), Statistics.Median(y), Statistics.RMS(y), Statistics.StandardDeviation(y), Statistics.Min(y), Statistics.Max(y));

            double[] x = { 0, 1, 2, 3, 4, 5 };
            double[] yq = { 1.1, 1.9, 5.2, 10.1, 16.8, 26.2 };
            double[] coeff;
            double goodness;
            Regression.PolynomialRegression(x, yq, 2, out coeff, out goodness);
            Console.WriteLine("Quadratic fit of {0}: y = {1:F4} + {2:F4} x + {3:F4} x^2, r^2 = {4:F5}",
                string.Join(" ", yq), coeff[0], coeff[1], coeff[2], goodness);
            double c0, c1;
            Regression.ExponentialRegression(new double[] { 0, 1, 2, 3 }, new double[] { 3, 6, 12, 24 }, out c0, out c1, out goodness);
            Console.WriteLine("Exponential fit of 3, 6, 12, 24: y = {0:F4} exp({1:F4} x), r^2 = {2:F5}", c0, c1, goodness);

            Matrix a = new Matrix(new double[,] { { 4, 7 }, { 2, 6 } });
            Console.WriteLine("Inverse of\n{0}is\n{1}and their product is\n{2}", a, a.Inverse(), a * a.Inverse());
        }
    }
}
