using System;
using System.Runtime;

namespace Agilent.TMFramework.DataAnalysis
{
	/// <summary>
	/// This class contains a set of static methods that provide Statistics functions
	/// </summary>
	public sealed class Statistics
	{
		private Statistics() {}

		#region Power of Methods
		/// <summary>
		/// This method implements calculating the Beta of x and y.
		/// </summary>
		/// <param name="x">The number x</param>
		/// <param name="y">The number y</param>
		/// <returns>The Beta value of x and y</returns>
		/// <exception cref="System.ArgumentException">throw exception if x or y less than 0</exception>
		public static double Beta(double x, double y)
		{
			// Negative arguments are rejected outright, even though Gamma is defined for some
			// negative non-integers.
			if((x < 0) || (y < 0))
				throw new System.ArgumentException(ResMgr.GetString("ArgEx_Negative"));

			// Zero arguments are handled before calling Gamma, because Gamma returns negative
			// infinity at zero and the quotient would not be meaningful.
			if((x == 0) && (y == 0))
				return double.NaN;
			else if((x == 0) || (y == 0))
				return double.PositiveInfinity;
			else
                return (Gamma(x) * Gamma(y)) / Gamma(x + y);
		}

		/// <summary>
		/// This method implements calculating the value of Binomial.
		/// </summary>
		/// <param name="a">The number a</param>
		/// <param name="b">The base number b</param>
		/// <returns>The value of Binomial</returns>
		/// <exception cref="System.ArgumentException">throw exception if a less than or equal to b</exception>
		public static double Binomial(double a, double b)
		{
			if(a > b)
			{
				// Both arguments are rounded first. With a = 5 and b = 2, start is 4, and the
				// product 4*5 = 20 divided by 2! gives 10.
				int start = (int)(a + 0.5) - (int)(b + 0.5) + 1;
				double m = Factorial(a, start);
				double n = Factorial(b);
				return m / n;
			}
			else
				throw new System.ArgumentException(ResMgr.GetString("ArgEx_InvalidArgument"));
		}

		/// <summary>
		/// This method implements calculating the value of Combination.
		/// </summary>
		/// <param name="n">The number n</param>
		/// <param name="r">The number r</param>
		/// <returns>The value of Combination</returns>
		/// <exception cref="System.ArgumentException">throw exception if n less than or equal to r</exception>
		public static double Combination(double n, double r)
		{
			if(n > r)
			{
				// Falling-product form of n!/(r!(n-r)!). With n = 5 and r = 2, start is 4, the
				// product is 20, and dividing by 2! gives 10. Requiring n > r excludes n == r, so
				// Combination(3,3) throws.
				int start = (int)(n + 0.5) - (int)(r + 0.5) + 1;
				double m = Factorial(n, start);
				double r_factorial = Factorial(r);
				return m / r_factorial;
			}
			else
				throw new System.ArgumentException(ResMgr.GetString("ArgEx_InvalidArgument"));
        }

		/// <summary>
		/// This method implements calculating the Gamma of x.
		/// </summary>
		/// <param name="x">The number x</param>
		/// <returns>The gamma value of x</returns>
        public static double Gamma(double x)
        {
            // Zero and negative inputs are not evaluated and return negative infinity. Above 171
            // the result would overflow a double, so positive infinity is returned directly.
            if(x <= 0)
                return double.NegativeInfinity;
            else if (x > 171)
                return double.PositiveInfinity;
            else
                return GammaCalculation(x);
        }

        /// <summary>
        /// Called only with x in (0,171]. Each recursion step moves x by one toward [2,3], so the
        /// depth is about x-3 for large inputs, roughly 168 frames at the upper limit.
        /// </summary>
        private static double GammaCalculation(double x)
        {
            //using Stieltjes approximation
            double[] P = new double[8]{ -42353.68950974409,
                                        -20886.861789269886,
                                        -8762.710297852149,
                                        -2008.5274013072792,
                                        -439.3304440600257,
                                        -50.10869375297095,
                                        -6.744950724592529,
                                        0};
            double[] Q = new double[8]{ -42353.68950974409,
                                        -2980.385330925665,
                                        9940.30741508277,
                                        -1528.607273779522,
                                        -499.028526621439,
                                        189.498234157028,
                                        -23.081551524580124,
                                        1};

            // Values below 2 are shifted up one step at a time using Gamma(x) = Gamma(x+1)/x, and
            // values above 3 are shifted down using Gamma(x) = (x-1)*Gamma(x-1), until x lies in
            // [2,3] where the rational fit applies. For example, Gamma(4.5) becomes
            // 3.5*2.5*Gamma(2.5).
            if (x < 2)
                return (GammaCalculation(x + 1) / x);

            else if (x > 3)
                return (x - 1) * GammaCalculation(x - 1);

            double Px, Qx;
            double h = x - 2;

            Px = 0;
            Qx = 0;
            // Horner evaluation of P(h)/Q(h) with h = x-2 in [0,1]. The loop starts at index 7 so
            // that P[0] and Q[0] end up as the constant terms, and Q[7] = 1 as the leading
            // coefficient.
            for (int i = 7; i >= 0; i--)
            {
                Px = Px * h + P[i];
                Qx = Qx * h + Q[i];
            }
            return Px / Qx;
        }

		/// <summary>
		/// This method implements calculating the factorial of n.
		/// </summary>
		/// <param name="n">The integer n</param>
		/// <returns>The factorial value of n</returns>
		/// <exception cref="System.ArgumentException">throw exception if n less than 0</exception>
		public static double Factorial(double n)
		{
			return Factorial(n, 1);
		}

		/// <summary>
		/// The input is rounded to the nearest integer, so 4.4 gives 4 and 4.6 gives 5. The result
		/// is the product start*(start+1)*...*n, so start = 1 yields a full factorial. If start is
		/// greater than n the loop does not run and the result is 1.
		/// </summary>
		private static double Factorial(double input, int start)
		{
            int n = (int)(input + 0.5);
			double fact = 1;
			// Zero is checked before the sign so that 0! returns 1. Any input that rounds to a
			// negative number is rejected.
			if(n == 0)
				return 1;
			else if (n < 0)
				throw new System.ArgumentException(ResMgr.GetString("ArgEx_Negative"));

			for(int i = start;i <= n;i++)
			{
				fact *= i;
			}

			return fact;
		}
		#endregion

		#region Array Methods
		/// <summary>
		/// This method implements calculating the mean of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The mean of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		/// <exception cref="StatisticsException">throw exception if failed</exception>
		/// <example> 
        /// <code>
		/// static void MeanArray()
		/// {
		///	    double[] array = new double[] { Math.PI / 2, Math.E * 2, Math.PI / 3 };
		///		double mean = Agilent.TMFramework.DataAnalysis.Statistics.Mean(array);
		///	
		///		Console.WriteLine("Input: " + string.Join(",", array));
		///		Console.WriteLine("Mean: " + mean.ToString());
		///	    Console.WriteLine();
		/// }
        /// </code>
		/// </example>
		unsafe public static double Mean(double[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			// Both structs start zeroed. Only Points, Data and, for complex input, Complex are set
			// before the call.
			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;

			int sts;
			// Pinning the array stops the garbage collector from moving it while the native engine
			// reads it through the pointer. The pointer must not be used after this block ends.
			fixed (double* pdouble=&array[0])
			{
				input.Data = pdouble;
				sts = DspApi.dsps_mean(ref input ,ref output);
			}

			// The native engine signals failure with a negative status. In that case output is not
			// read and not destroyed.
			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			// The result buffer is allocated by the native engine, so it is copied out before
			// dsp_destroy releases it. Reading it after the destroy call would access freed
			// memory.
			double result = *output.Data;
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the mean of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The mean of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		unsafe public static Complex Mean(Complex[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;
			input.Complex = 1;

			int sts;
			// Each Complex is reinterpreted as consecutive doubles for the native call. Complex =
			// 1 tells the engine to read the data as interleaved pairs.
			fixed(Complex* pComplex = &array[0])
			{
				input.Data = (double*)pComplex;
				sts = DspApi.dsps_mean(ref input ,ref output);
			}

			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			// The native result for complex input is read back as one Complex value.
			Complex result =*((Complex*)output.Data);
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the mean of a waveform.
		/// </summary>
		/// <param name="waveform">The waveform param</param>
		/// <returns>The mean of a waveform</returns>
		static public double Mean(Waveform waveform)
		{
			// A null waveform fails here, before any argument check. An empty Y array is rejected
			// by the array overload.
			return Statistics.Mean(waveform.GetYData());
		}

		/// <summary>
		/// This method implements calculating the median of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The median of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		/// <exception cref="StatisticsException">throw exception if failed</exception>
		/// <example> 
        /// <code>
		/// static void MedianArray()
		/// {
		///		double[] array = new double[] { Math.PI / 2, Math.E * 2, Math.PI / 3 };
		///		double median = Agilent.TMFramework.DataAnalysis.Statistics.Median(array);
		///	
		///		Console.WriteLine("Input: " + string.Join(",", array));
		///		Console.WriteLine("Median: " + median.ToString());
		///	    Console.WriteLine();
		/// }
        /// </code>
		/// Input: 1.5707963267949,5.43656365691809,1.0471975511966
		/// Median: 1.5707963267949
		/// </example>
		unsafe public static double Median(double[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();



			input.Points = array.Length;

			int sts;
			fixed (double* pdouble=&array[0])
			{
				input.Data = pdouble;
				sts = DspApi.dsps_median(ref input ,ref output);
			}

			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			double result = *output.Data;
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the median of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The median of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		unsafe public static Complex Median(Complex[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;
			input.Complex = 1;

			int sts;
			fixed(Complex* pComplex = &array[0])
			{
				input.Data = (double*)pComplex;
				sts = DspApi.dsps_median(ref input ,ref output);
			}

			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			Complex result =*((Complex*)output.Data);
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the median of a waveform.
		/// </summary>
		/// <param name="waveform">The waveform param</param>
		/// <returns>The median of a waveform</returns>
		static public double Median(Waveform waveform)
		{
			return Statistics.Median(waveform.GetYData());
		}

		/// <summary>
		/// This method implements calculating the RMS of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The RMS of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		/// <exception cref="StatisticsException">throw exception if failed</exception>
		/// <example> 
        /// <code>
		/// static void RMSArray()
		/// {
		///	    double[] array = new double[] { Math.PI / 2, Math.E * 2, Math.PI / 3 };
		///		double rms = Agilent.TMFramework.DataAnalysis.Statistics.RMS(array);
		///	
		///		Console.WriteLine("Input: " + string.Join(",", array));
		///		Console.WriteLine("RMS: " + rms.ToString());
		///	    Console.WriteLine();
		/// }
        /// </code>
		/// </example>
		unsafe public static double RMS(double[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;

			int sts;
			fixed (double* pdouble=&array[0])
			{
				input.Data = pdouble;
				sts = DspApi.dsps_rms(ref input ,ref output);
			}

			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			double result = *output.Data;
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the RMS of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The RMS of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		unsafe public static double RMS(Complex[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;
			input.Complex = 1;

			int sts;
			fixed(Complex* pComplex = &array[0])
			{
				input.Data = (double*)pComplex;
				sts = DspApi.dsps_rms(ref input ,ref output);
			}

			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			// For complex input the RMS comes back as a single real double, not a Complex.
			double result = *output.Data;
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the RMS of a waveform.
		/// </summary>
		/// <param name="waveform">The waveform param</param>
		/// <returns>The RMS of a waveform</returns>
		static public double RMS(Waveform waveform)
		{
			return Statistics.RMS(waveform.GetYData());
		}

		/// <summary>
		/// This method implements calculating the permutation of n and r.
		/// </summary>
		/// <param name="n">The number n</param>
		/// <param name="r">The number r</param>
		/// <returns>The permutation of n and r</returns>
		/// <exception cref="System.ArgumentException">throw exception if n less than or equal to r</exception>
		public static double Permutation(double n, double r)
		{
			if(n > r)
			{
				// Computes n!/(n-r)! as the product from n-r+1 up to n. With n = 5 and r = 2 this
				// gives 4*5 = 20.
				int start = (int)(n + 0.5) - (int)(r + 0.5) + 1;
                return Factorial(n, start);
			}
			else
				throw new System.ArgumentException(ResMgr.GetString("ArgEx_InvalidArgument"));
		}

		/// <summary>
		/// This method implements calculating the mode of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The mode of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		/// <example> 
        /// <code>
		/// static void ModeArray()
		/// {
		///	    double[] array = new double[] { 2, Math.PI, 1, 3, 3, Math.PI, Math.E, 2, 2, 2, 1.5};
		///	    double mode = Agilent.TMFramework.DataAnalysis.Statistics.Mode(array);
		///	
		///	    Console.WriteLine("Input: " + string.Join(",", array));
		///		Console.WriteLine("Mode: " + mode.ToString());
		///	    Console.WriteLine();
		///	}
        /// </code>
	    /// Input: 2,3.14159265358979,1,3,3,3.14159265358979,2.71828182845905,2,2,2,1.5
        /// Mode: 2
	    /// </example>
		public static double Mode(double[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			// The sort works on a copy so that the caller's array keeps its order.
			double[] copy = new double[array.Length];
			array.CopyTo(copy, 0);

			// The value is seeded with the first unsorted element. If no value occurs more than
			// once, max stays at 1, cur > max never holds, and that first element is returned. The
			// worked example in the summary depends on this rule.
			double mode = copy[0];
			System.Array.Sort(copy);
			int count = copy.Length;
			int ipos = 0;
			int max = 1;
			while (ipos < count) 
			{
				double value = copy[ipos];            
				int cur = 1;
				ipos++;                              
				// After sorting, equal values are adjacent, so each run is counted in a single
				// pass. NaN never compares equal to itself, so every NaN counts as a run of 1.
				while (ipos < count && copy[ipos] == value) 
				{
					cur++;
					ipos++;
				}
				// The strict comparison means that on a tie the smallest of the tied values, the
				// first in sorted order, wins. The exception is when every run has length 1, where
				// the seeded value stays.
				if (cur > max) 
				{
					max = cur;
					mode = value;
				}
			}
			return mode;
		}

		/// <summary>
		/// This method implements calculating the mode of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The mode of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		public static Complex Mode(Complex[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			Complex[] copy = new Complex[array.Length];
			array.CopyTo(copy, 0);

			Complex mode = copy[0];
			// Sorting requires Complex to be comparable. Equal elements are grouped by the ==
			// comparison below.
			System.Array.Sort(copy);
			int count = copy.Length;
			int ipos = 0;
			int max = 1;
			while (ipos < count) 
			{
				Complex value = copy[ipos];            
				int cur = 1;
				ipos++;                              
				while (ipos < count && copy[ipos] == value) 
				{
					cur++;
					ipos++;
				}
				if (cur > max) 
				{
					max = cur;
					mode = value;
				}
			}
			return mode;
		}

		/// <summary>
		/// This method implements calculating the mode of a waveform.
		/// </summary>
		/// <param name="waveform">The waveform param</param>
		/// <returns>The mode of a waveform</returns>
		static public double Mode(Waveform waveform)
		{
			return Statistics.Mode(waveform.GetYData());
        }

		/// <summary>
		/// This method implements calculating the min of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The min of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		/// <exception cref="StatisticsException">throw exception if failed</exception>
		/// <example> 
        /// <code>
		/// static void MinArray()
		/// {
		///	    double[] array = new double[] { Math.PI / 2, Math.E * 2, Math.PI / 3 };
		///	    double min = Agilent.TMFramework.DataAnalysis.Statistics.Min(array);
		///	
		///	    Console.WriteLine("Input: " + string.Join(",", array));
		///	    Console.WriteLine("Min: " + min.ToString());
		///	    Console.WriteLine();
		///	}
        /// </code>
		/// Input: 1.5707963267949,5.43656365691809,1.0471975511966
		/// Min: 1.0471975511966
		/// </example>
		unsafe public static double Min(double[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;

			int sts;
			fixed (double* pdouble=&array[0])
			{
				input.Data = pdouble;
				sts = DspApi.dsps_min(ref input ,ref output);
			}

			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			double result = *output.Data;
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the min of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The min of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		unsafe public static Complex Min(Complex[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;
			input.Complex = 1;

			int sts;

			fixed(Complex* pComplex = &array[0])
			{
				input.Data = (double*)pComplex;
				sts = DspApi.dsps_min(ref input ,ref output);
			}
			if(sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			Complex result = *((Complex*)output.Data);
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the max of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The max of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		/// <exception cref="StatisticsException">throw exception if failed</exception>
		/// <example> 
        /// <code>
		/// static void MaxArray()
		/// {
		///	    double[] array = new double[] { Math.PI / 2, Math.E * 2, Math.PI / 3 };
		///	    double max = Agilent.TMFramework.DataAnalysis.Statistics.Max(array);
		///	
		///	    Console.WriteLine("Input: " + string.Join(",", array));
		///	    Console.WriteLine("Max: " + max.ToString());
		///	    Console.WriteLine();
		///	}
        /// </code>
		/// Input: 1.5707963267949,5.43656365691809,1.0471975511966
		/// Max: 5.43656365691809
		/// </example>
		unsafe public static double Max(double[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;

			int sts;
			fixed (double* pdouble=&array[0])
			{
				input.Data = pdouble;
				sts = DspApi.dsps_max(ref input ,ref output);
			}

			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			double result =*output.Data;
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the max of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The max of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		unsafe public static Complex Max(Complex[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;
			input.Complex = 1;

			int sts;

			fixed(Complex* pComplex = &array[0])
			{
				input.Data = (double*)pComplex;
				sts = DspApi.dsps_max(ref input ,ref output);
			}

			if(sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));
			
			Complex result =*((Complex*)output.Data);
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the standard deviation of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The standard deviation of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		/// <exception cref="StatisticsException">throw exception if failed</exception>
		unsafe public static double StandardDeviation(double[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;

			int sts;
			fixed (double* pdouble=&array[0])
			{
				input.Data = pdouble;
				// The result comes from the engine's sample standard deviation routine, not the
				// population one.
				sts = DspApi.dsps_samp_stddev(ref input ,ref output);
			}
			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			double result = *output.Data;
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the standard deviation of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The standard deviation of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		unsafe public static double StandardDeviation(Complex[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;
			input.Complex = 1;

			int sts;
			fixed(Complex* pComplex = &array[0])
			{
				input.Data = (double*)pComplex;
				sts = DspApi.dsps_samp_stddev(ref input ,ref output);
			}

			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			double result = *output.Data;
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the standard deviation of a waveform.
		/// </summary>
		/// <param name="waveform">The waveform param</param>
		/// <returns>The standard deviation of a waveform</returns>
		static public double StandardDeviation(Waveform waveform)
		{
			return Statistics.StandardDeviation(waveform.GetYData());
		}

		/// <summary>
		/// This method implements calculating the variance of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The variance of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		/// <exception cref="StatisticsException">throw exception if failed</exception>
		unsafe public static double Variance(double[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;

			int sts;
			fixed (double* pdouble=&array[0])
			{
				input.Data = pdouble;
				// The result comes from the engine's sample variance routine, not the population
				// one.
				sts = DspApi.dsps_samp_var(ref input ,ref output);
			}

			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			double result = *output.Data;
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the variance of an array.
		/// </summary>
		/// <param name="array">The array param</param>
		/// <returns>The variance of an array</returns>
		/// <exception cref="System.ArgumentNullException">throw exception if array is null</exception>
		/// <exception cref="System.ArgumentException">throw exception if array is empty</exception>
		unsafe public static double Variance(Complex[] array)
		{
			if(array == null)
				throw new System.ArgumentNullException("array");

			if(array.Length == 0)
			{
				string EmptyStr = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(EmptyStr);
			}

			DspInput input = new DspInput();
			DspInput output = new DspInput();

			input.Points = array.Length;
			input.Complex = 1;
			int sts;
			fixed(Complex* pComplex = &array[0])
			{
				input.Data = (double*)pComplex;
				sts = DspApi.dsps_samp_var(ref input ,ref output);
			}

			if (sts < 0)
				throw new StatisticsException(ResMgr.GetString("StatisticsEX_Error"));

			double result = *output.Data;
			DspApi.dsp_destroy(ref output);
			return result;
		}

		/// <summary>
		/// This method implements calculating the variance of a waveform.
		/// </summary>
		/// <param name="waveform">The waveform param</param>
		/// <returns>The variance of a waveform</returns>
		static public double Variance(Waveform waveform)
		{
			return Statistics.Variance(waveform.GetYData());
		}
		#endregion
	}

	/// <summary>
	/// Represents errors that occur during statistics processing.
	/// </summary>
	[Serializable]
	public class StatisticsException : System.ApplicationException
	{
		/// <summary>
		/// Create StatisticsException with a specified error message.
		/// </summary>
		/// <param name="message">
		/// A message describing the error.
		/// </param>
		public StatisticsException (string message) : base (message)
		{
		}

		/// <summary>
		/// Create StatisticsException with a specified error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		public StatisticsException (string message, System.Exception inner) : base (message, inner)
		{
		}

		/// <summary>
		/// Create StatisticsException with serialized data.
		/// </summary>
		protected StatisticsException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
