using System;

namespace Agilent.TMFramework
{
	/// <summary>
	/// Engineering math helpers shared by Complex and the matrix classes. Angles are in radians
	/// unless a method name says otherwise.
	/// </summary>
	public sealed class EngMath
	{
		private EngMath() { }

		/// <summary>
		/// Length of the vector (re, im). Example: (3, 4) gives 5.
		/// </summary>
		public static double Magnitude(double real, double imaginary)
		{
			return Math.Sqrt(real * real + imaginary * imaginary);
		}

		public static double Magnitude(Complex c)
		{
			return Magnitude(c.Real, c.Imaginary);
		}

		/// <summary>
		/// Angle of the vector (re, im) in radians, in (-π, π].
		/// </summary>
		public static double Phase(double real, double imaginary)
		{
			return Math.Atan2(imaginary, real);
		}

		public static double Phase(Complex c)
		{
			return Phase(c.Real, c.Imaginary);
		}

		/// <summary>
		/// Real part of the polar value (magnitude, phase in radians).
		/// </summary>
		public static double Real(double magnitude, double phase)
		{
			return magnitude * Math.Cos(phase);
		}

		/// <summary>
		/// Imaginary part of the polar value (magnitude, phase in radians).
		/// </summary>
		public static double Imaginary(double magnitude, double phase)
		{
			return magnitude * Math.Sin(phase);
		}

		public static double ToDegrees(double radians)
		{
			return radians * 180.0 / Math.PI;
		}

		public static double ToRadians(double degrees)
		{
			return degrees * Math.PI / 180.0;
		}

		/// <summary>
		/// Absolute value of a complex number, its magnitude.
		/// </summary>
		public static double Abs(Complex c)
		{
			return Magnitude(c);
		}

		/// <summary>
		/// True when the two values differ by no more than epsilon.
		/// </summary>
		public static bool AlmostEquals(double value1, double value2, double epsilon)
		{
			return Math.Abs(value1 - value2) <= epsilon;
		}

		/// <summary>
		/// True when the real parts differ by no more than realEpsilon and the imaginary parts by
		/// no more than imaginaryEpsilon.
		/// </summary>
		public static bool AlmostEquals(Complex value1, Complex value2, double realEpsilon, double imaginaryEpsilon)
		{
			return AlmostEquals(value1.Real, value2.Real, realEpsilon) &&
				AlmostEquals(value1.Imaginary, value2.Imaginary, imaginaryEpsilon);
		}
	}
}
