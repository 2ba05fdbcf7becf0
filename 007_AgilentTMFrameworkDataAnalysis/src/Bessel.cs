using System;
using System.Security;
using System.Security.Permissions;

namespace Agilent.TMFramework.DataAnalysis
{
	/// <summary>
	/// This class is a wrapper for the bessel functions in the DSP library.
	/// </summary>
	public sealed class Bessel
	{
		#region constructors

		private Bessel()
		{
		}

		#endregion // constructors

		#region internal constant fields

		/// <summary>
		/// Inputs outside this band are rejected by I0 before the native call; the other Bessel
		/// methods apply no range check.
		/// </summary>
		private static readonly double s_i0MaxVal = 700;
		private static readonly double s_i0MinVal = -700;

		#endregion // internal constant fields


		#region public static methods

		/// <summary>Performs modified bessel function.</summary>
		/// <param name="array"> The array of double checked for bessel function. </param>
		/// <returns> A double array containing the results array. </returns>
		/// <exception cref="ArgumentNullException"> The <paramref name="array"/> array is a null reference. </exception>
		/// <exception cref="ArgumentException"> The <paramref name="array"/> array contains no elements. </exception>
		/// <exception cref="ArgumentOutOfRangeException">The input values are more than 700 or less than -700. Returned value is infinity. All calculations do not work if greater than or less than the I0 Max and Min values.</exception>
		unsafe public static double[] I0(double[] array)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			if (array.Length == 0)
			{
				string msg = String.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new ArgumentException(msg);
			}

			DspInput dspInput = new DspInput();

			// The native routine overwrites its buffer in place, so it works on a copy and the
			// caller's array is left unchanged.
			double[] copy = new double[array.Length];
			array.CopyTo(copy, 0);
			// Points must equal the copy's length, because the native routine reads that many
			// doubles from the pinned buffer.
			dspInput.Points = array.Length;

			// Every element is checked before any native work, so one out-of-range value throws
			// without any element having been computed.
			for (int i = 0; i < copy.Length; ++i)
			{
				if (copy[i] > s_i0MaxVal || copy[i] < s_i0MinVal)
					throw new ArgumentOutOfRangeException("array", copy[i], ResMgr.GetString("ArgEX_I0MaxMin"));
			}

			int retVal;
			// Pinning keeps the garbage collector from moving the copy while the native routine
			// holds its address; the pointer is never used outside this block.
			fixed (double* pmem = &copy[0])
			{
				dspInput.Data = pmem;
				retVal = DspApi.dspi_besi0(ref dspInput);
			}
			// A negative native return code is reported as an argument error; a zero or positive
			// code counts as success.
			if (retVal < 0)
				throw new ArgumentException(ResMgr.GetString("ArgEX_NoComplex"));

			// The copy now holds the results, one per input sample in the same order.
			return copy;
		}

		/// <summary>Performs bessel function.</summary>
		/// <param name="array"> The array of double checked for bessel function. </param>
		/// <returns> A double array containing the results array. </returns>
		/// <exception cref="ArgumentNullException"> The <paramref name="array"/> array is a null reference. </exception>
		/// <exception cref="ArgumentException"> The <paramref name="array"/> array contains no elements. </exception>
		unsafe public static double[] J0(double[] array)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			if (array.Length == 0)
			{
				string msg = String.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new ArgumentException(msg);
			}

			DspInput dspInput = new DspInput();

			// J0, J1, Y0 and Y1 follow the same copy, pin and call pattern as I0, without the
			// range check.
			double[] copy = new double[array.Length];
			array.CopyTo(copy, 0);
			dspInput.Points = array.Length;

			int retVal;
			fixed (double* pmem = &copy[0])
			{
				dspInput.Data = pmem;
				retVal = DspApi.dspi_besj0(ref dspInput);
			}
			if (retVal < 0)
				throw new ArgumentException(ResMgr.GetString("ArgEX_NoComplex"));

			return copy;
		}

		/// <summary>Performs bessel function.</summary>
		/// <param name="array"> The array of double checked for bessel function. </param>
		/// <returns> A double array containing the results array. </returns>
		/// <exception cref="ArgumentNullException"> The <paramref name="array"/> array is a null reference. </exception>
		/// <exception cref="ArgumentException"> The <paramref name="array"/> array contains no elements. </exception>
		unsafe public static double[] J1(double[] array)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			if (array.Length == 0)
			{
				string msg = String.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new ArgumentException(msg);
			}

			DspInput dspInput = new DspInput();

			double[] copy = new double[array.Length];
			array.CopyTo(copy, 0);
			dspInput.Points = array.Length;

			int retVal;
			fixed (double* pmem = &copy[0])
			{
				dspInput.Data = pmem;
				retVal = DspApi.dspi_besj1(ref dspInput);
			}
			if (retVal < 0)
				throw new ArgumentException(ResMgr.GetString("ArgEX_NoComplex"));

			return copy;
		}

		/// <summary>Performs bessel function.</summary>
		/// <param name="array"> The array of double checked for bessel function. </param>
		/// <returns> A double array containing the results array. </returns>
		/// <exception cref="ArgumentNullException"> The <paramref name="array"/> array is a null reference. </exception>
		/// <exception cref="ArgumentException"> The <paramref name="array"/> array contains no elements. </exception>
		unsafe public static double[] Y0(double[] array)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			if (array.Length == 0)
			{
				string msg = String.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new ArgumentException(msg);
			}

			DspInput dspInput = new DspInput();

			double[] copy = new double[array.Length];
			array.CopyTo(copy, 0);
			dspInput.Points = array.Length;

			int retVal;
			fixed (double* pmem = &copy[0])
			{
				dspInput.Data = pmem;
				retVal = DspApi.dspi_besy0(ref dspInput);
			}
			if (retVal < 0)
				throw new ArgumentException(ResMgr.GetString("ArgEX_NoComplex"));

			return copy;
		}

		/// <summary>Performs bessel function.</summary>
		/// <param name="array"> The array of double checked for bessel function. </param>
		/// <returns> A double array containing the results array. </returns>
		/// <exception cref="ArgumentNullException"> The <paramref name="array"/> array is a null reference. </exception>
		/// <exception cref="ArgumentException"> The <paramref name="array"/> array contains no elements. </exception>
		unsafe public static double[] Y1(double[] array)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			if (array.Length == 0)
			{
				string msg = String.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new ArgumentException(msg);
			}

			DspInput dspInput = new DspInput();

			double[] copy = new double[array.Length];
			array.CopyTo(copy, 0);
			dspInput.Points = array.Length;

			int retVal;
			fixed (double* pmem = &copy[0])
			{
				dspInput.Data = pmem;
				retVal = DspApi.dspi_besy1(ref dspInput);
			}
			if (retVal < 0)
				throw new ArgumentException(ResMgr.GetString("ArgEX_NoComplex"));

			return copy;
		}

		#endregion // public static methods
	}
}
