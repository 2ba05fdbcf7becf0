/*
 * Checks the Statistics, Regression, Matrix and ComplexMatrix routines on small inputs whose
 * answers can be derived by hand. The coverage runs from real and complex summary statistics and
 * special functions, through curve fits of several model forms, to matrix inverse, determinant,
 * product, SVD, equality and hashing. Each error path checked here shows which exception type
 * reports a bad input.
 */
using System;
using System.Collections.Generic;
using Agilent.TMFramework;
using Agilent.TMFramework.DataAnalysis;
using Xunit;

namespace Tests.P007
{
    public class StatisticsTests
    {
        static void Near(double expected, double actual) => Assert.Equal(expected, actual, 9);

        [Fact]
        public void StatisticsOfASmallArray()
        {
            // Sorted, a is 1,1,2,3,4,5,6,9. The sum is 31, so the mean is 3.875, and the middle
            // pair 3 and 4 gives 3.5. The sum of squares is 173, so the squared deviations total
            // 173-8*3.875² = 52.875, divided by n-1 = 7. The value 1 occurs twice, so it is the
            // mode.
            double[] a = { 3, 1, 4, 1, 5, 9, 2, 6 };
            Near(3.875, Statistics.Mean(a));
            Near(3.5, Statistics.Median(a));                 // even count: mean of the middle two
            Near(Math.Sqrt(173.0 / 8), Statistics.RMS(a));
            Near(52.875 / 7, Statistics.Variance(a));         // sample variance
            Near(Math.Sqrt(52.875 / 7), Statistics.StandardDeviation(a));
            Assert.Equal(1, Statistics.Min(a));
            Assert.Equal(9, Statistics.Max(a));
            Assert.Equal(1, Statistics.Mode(a));
            // The input is unsorted, so Median orders the values before picking the middle one.
            Assert.Equal(3, Statistics.Median(new double[] { 5, 3, 1 }));
        }

        [Fact]
        public void ComplexStatisticsOrderByMagnitude()
        {
            // The magnitudes are 5, 1 and 6, so -6 is the maximum and (3,4) the median. The mean
            // is ((3+1-6)/3, 4/3), and the RMS is sqrt((25+1+36)/3).
            Complex[] c = { new Complex(3, 4), new Complex(1, 0), new Complex(-6, 0) };
            Assert.Equal(new Complex(-6, 0), Statistics.Max(c));
            Assert.Equal(new Complex(1, 0), Statistics.Min(c));
            Assert.Equal(new Complex(3, 4), Statistics.Median(c));
            Complex mean = Statistics.Mean(c);
            Near(-2.0 / 3, mean.Real);
            Near(4.0 / 3, mean.Imaginary);
            Near(Math.Sqrt(62.0 / 3), Statistics.RMS(c));
        }

        [Fact]
        public void SampleVarianceOfOneValueFailsInTheEngine()
        {
            // A sample variance of one value would divide by n-1 = 0; the engine reports this as a
            // StatisticsException.
            Assert.Throws<StatisticsException>(() => Statistics.Variance(new double[] { 2 }));
        }

        [Fact]
        public void GammaAndCountingFunctions()
        {
            // Γ(2.5) = 1.5*0.5*sqrt(π), and B(2,3) = Γ(2)Γ(3)/Γ(5) = 2/24. C(5,2) = 10 and P(5,2)
            // = 5*4 = 20.
            Near(1.329340388, Statistics.Gamma(2.5));
            Near(1.0 / 12, Statistics.Beta(2, 3));
            Assert.Equal(120, Statistics.Factorial(5));
            Assert.Equal(10, Statistics.Combination(5, 2));
            Assert.Equal(20, Statistics.Permutation(5, 2));
            Assert.Throws<ArgumentException>(() => Statistics.Factorial(-2));
        }
    }

    public class RegressionTests
    {
        static void Near(double expected, double actual) => Assert.Equal(expected, actual, 9);

        [Fact]
        public void EachRegressionRecoversExactCoefficients()
        {
            double[] x = { 1, 2, 3, 4 };
            double c0, c1, r2;
            // Each model is fed noise-free data, so the fit must return its exact constants and r²
            // = 1. The models are c0+c1x, c0·e^(c1x), c0+c1·ln x and c0·x^c1, and the same out
            // variables are reused by every call.
            Regression.LinearRegression(x, Array.ConvertAll(x, v => 1 + 2 * v), out c0, out c1, out r2);
            Near(1, c0); Near(2, c1); Near(1, r2);
            Regression.ExponentialRegression(x, Array.ConvertAll(x, v => 3 * Math.Exp(0.5 * v)), out c0, out c1, out r2);
            Near(3, c0); Near(0.5, c1); Near(1, r2);
            Regression.LogarithmicRegression(x, Array.ConvertAll(x, v => 2 + 3 * Math.Log(v)), out c0, out c1, out r2);
            Near(2, c0); Near(3, c1); Near(1, r2);
            Regression.PowerRegression(x, Array.ConvertAll(x, v => 2 * Math.Pow(v, 1.5)), out c0, out c1, out r2);
            Near(2, c0); Near(1.5, c1); Near(1, r2);
        }

        [Fact]
        public void PolynomialRegressionFitsAndReturnsTheFittedCurve()
        {
            double[] x = { -1, 0, 1, 2, 3 };
            double[] y = Array.ConvertAll(x, v => 1 - 2 * v + 0.5 * v * v);
            double[] coeff, xFit, yFit;
            double r2;
            // The coefficients come back in rising order of power. This overload also returns xFit
            // equal to x and yFit holding the fitted values.
            Regression.PolynomialRegression(x, y, 2, out coeff, out r2, out xFit, out yFit);
            Assert.Equal(3, coeff.Length);
            Near(1, coeff[0]); Near(-2, coeff[1]); Near(0.5, coeff[2]);
            Near(1, r2);
            Assert.Equal(x, xFit);
            for (int i = 0; i < x.Length; i++) Near(y[i], yFit[i]);

            // Noisy data: least squares, r² below 1 (checked against a reference fit).
            Regression.PolynomialRegression(new double[] { 0, 1, 2, 3, 4, 5 }, new double[] { 1.1, 1.9, 5.2, 10.1, 16.8, 26.2 }, 2, out coeff, out r2);
            Assert.Equal(1.078571429, coeff[0], 8);
            Assert.Equal(-0.050714286, coeff[1], 8);
            Assert.Equal(1.010714286, coeff[2], 8);
            Assert.InRange(r2, 0.999, 0.99999);

            // Two points cannot fix the three coefficients of a degree-2 fit.
            Assert.Throws<ArgumentException>(() => Regression.PolynomialRegression(new double[] { 1, 2 }, new double[] { 1, 4 }, 2, out coeff, out r2));
        }
    }

    public class MatrixTests
    {
        [Fact]
        public void InverseTimesMatrixIsIdentityAndDeterminantFollowsPivoting()
        {
            // Since a[0,0] is 0, elimination needs a row swap. Expanding along the top row gives 0
            // - 2*(1-0) + 1*(0-3) = -5. The product check below also shows that Matrix equality
            // compares values: [[1,2],[0,1]]*[[1,3],[1,1]] = [[3,5],[1,1]].
            Matrix a = new Matrix(new double[,] { { 0, 2, 1 }, { 1, 1, 0 }, { 3, 0, 1 } });
            Assert.True(Matrix.AlmostEquals(Matrix.Identity(3), a.Inverse() * a, 1e-12));
            Assert.Equal(-5, a.Determinant(), 12);
            Assert.Equal(new Matrix(new double[,] { { 3, 5 }, { 1, 1 } }),
                new Matrix(new double[,] { { 1, 2 }, { 0, 1 } }) * new Matrix(new double[,] { { 1, 3 }, { 1, 1 } }));
        }

        [Fact]
        public void MatrixErrorPaths()
        {
            Matrix wide = new Matrix(2, 3);
            // Only square matrices can be inverted; in wide*wide the inner sizes (3 columns
            // against 2 rows) do not match.
            Assert.Throws<InvalidOperationException>(() => wide.Inverse());
            Assert.Throws<ArgumentException>(() => wide * wide);
            // The second row is twice the first, so the determinant is 0.
            Assert.Throws<InvalidOperationException>(() => new Matrix(new double[,] { { 1, 2 }, { 2, 4 } }).Inverse());
        }

        [Fact]
        public void SvdReconstructsTheMatrix()
        {
            // The columns are (2,1,0,4) and (0,3,1,-1), so A'A has trace 32 and determinant
            // 21*11-1 = 230, and its eigenvalues are 16±sqrt(26).
            Matrix a = new Matrix(new double[,] { { 2, 0 }, { 1, 3 }, { 0, 1 }, { 4, -1 } });
            Matrix u, v, s;
            Matrix.Svd(a, out u, out v, out s);
            // The outputs satisfy a = u*s*v', and since u'u is the 2x2 identity, u is the 4x2 thin
            // factor.
            Assert.True(Matrix.AlmostEquals(a, u * s * v.Transpose(), 1e-12));
            Assert.True(Matrix.AlmostEquals(Matrix.Identity(2), u.Transpose() * u, 1e-12));
            // The instance Svd returns only the singular values, largest first.
            double[] sv = a.Svd();
            Assert.True(sv[0] >= sv[1]);
            // Singular values are the square roots of the eigenvalues of A'A = [[21,-1],[-1,11]].
            Assert.Equal(Math.Sqrt(16 + Math.Sqrt(26)), sv[0], 10);
            Assert.Equal(Math.Sqrt(16 - Math.Sqrt(26)), sv[1], 10);
        }

        [Fact]
        public void ComplexMatrixInverseNegateAndInequality()
        {
            // The integers 2 and 3 convert to Complex. The determinant (1+i)*3 - 2*(-i) = 3+5i is
            // nonzero, so the inverse exists.
            ComplexMatrix a = new ComplexMatrix(new Complex[,] { { new Complex(1, 1), 2 }, { new Complex(0, -1), 3 } });
            Assert.True(ComplexMatrix.AlmostEquals(ComplexMatrix.Identity(2), a * a.Inverse(), 1e-12, 1e-12));
            // Negation builds a new matrix and leaves a unchanged.
            ComplexMatrix negated = -a;
            Assert.Equal(new Complex(1, 1), a[0, 0]);
            Assert.Equal(new Complex(-1, -1), negated[0, 0]);
            // Comparing with null through != gives true without throwing. A clone compares equal
            // by value.
            Assert.True(a != null);
            Assert.False(a != a.Clone() as ComplexMatrix);
        }

        [Fact]
        public void EqualMatricesFindEachOtherAsKeys()
        {
            // A lookup with a separate instance of equal contents succeeds only if GetHashCode
            // agrees with value equality.
            HashSet<Matrix> real = new HashSet<Matrix> { new Matrix(new double[,] { { 1, 2 }, { 3, 4 } }) };
            Assert.True(real.Contains(new Matrix(new double[,] { { 1, 2 }, { 3, 4 } })));
            HashSet<ComplexMatrix> complex = new HashSet<ComplexMatrix> { new ComplexMatrix(new Complex[,] { { new Complex(1, 1), 2 } }) };
            Assert.True(complex.Contains(new ComplexMatrix(new Complex[,] { { new Complex(1, 1), 2 } })));
        }
    }
}
