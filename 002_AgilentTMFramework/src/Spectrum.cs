using System;
using System.Collections;
using System.Text;

namespace Agilent.TMFramework
{
	/// <summary>
	/// Represents the spectrum of data containing complex Y values.
	/// </summary>
	/// <remarks>
	/// Use instances of this class to represent the spectrum of time domain data.  This class contains the
	/// complex Y-axis data, as well as parameters to specify the frequency range of the data.  The method
	/// GetXData() can be used to construct an array of X-axis data from the frequency range and the number
	/// of points in this spectrum.
	/// <para>
	/// The arithmetic methods can be used to do simple arithmetic on a spectrum, another spectrum or an array of
	/// Complex values.  Note that the two spectrums involved in the operation must be compatible (have the same
	/// length, map type and frequency range), or an exception will result.
	/// </para>
	/// </remarks>
	[Serializable]
	public sealed class Spectrum : ICloneable
	{
		/// <summary>
		/// This array always has at least two elements (enforced in Initialize), so reading index 0
		/// and dividing by Length - 1 is always defined.
		/// </summary>
		private Complex[] m_yData;
		private double m_startFrequency;
		private double m_stopFrequency;
		private MapType m_mapType;

		/// <summary>
		/// Initializes this object with an array of complex y-axis values, a start frequency, a stop frequency,
		/// and a MapType value of Linear.
		/// </summary>
		/// <param name="yData">A one-dimensional array representing the y-axis data for this spectrum.</param>
		/// <param name="startFrequency">The start frequency of this spectrum.</param>
		/// <param name="stopFrequency">The stop frequency of this spectrum.</param>
		public Spectrum(Complex[] yData, double startFrequency, double stopFrequency) : this(yData, startFrequency, stopFrequency, MapType.Linear)
		{
		}


		/// <summary>
		/// Initializes this object with an array of complex y-axis values, a start frequency, a stop frequency,
		/// and a MapType value.
		/// </summary>
		/// <param name="yData">A one-dimensional array representing the y-axis data for this spectrum.</param>
		/// <param name="startFrequency">The start frequency of this spectrum.</param>
		/// <param name="stopFrequency">The stop frequency of this spectrum.</param>
		public Spectrum(Complex[] yData, double startFrequency, double stopFrequency, MapType mapType)
		{
			// The input array is copied, so later changes to the caller's array do not affect this
			// spectrum.
			if (yData == null)
				throw new ArgumentNullException("yData");

			Initialize(yData.Length, startFrequency, stopFrequency, mapType);
			Array.Copy(yData, m_yData, yData.Length);
		}

		/// <summary>
		/// Initializes this object with the specified length, a start frequency, a stop frequency,
		/// and a MapType value.
		/// </summary>
		/// <param name="length">The number of points in this spectrum.</param>
		/// <param name="startFrequency">The start frequency of this spectrum.</param>
		/// <param name="stopFrequency">The stop frequency of this spectrum.</param>
		private Spectrum(int length, double startFrequency, double stopFrequency, MapType mapType)
		{
			Initialize(length, startFrequency, stopFrequency, mapType);
		}

		/// <summary>
		/// Shared setup for every constructor. A length of 0 or 1 is rejected because the point
		/// spacing divides by Length - 1.
		/// </summary>
		private void Initialize(int length, double startFrequency, double stopFrequency, MapType mapType)
		{
			if (length <= 1)
				throw new ArgumentException(ResMgr.GetString("ArgEx_NumberOfPoints"));

			// A log-mapped spectrum cannot start at 0 Hz, because log10(0) is undefined.
			if (mapType == MapType.Log && startFrequency == 0)
				throw new ArgumentException(ResMgr.GetString("ArgEx_LogMapTypeZeroStart"));

			m_yData = new Complex[length];
			m_startFrequency = startFrequency;
			m_stopFrequency = stopFrequency;
			m_mapType = mapType;
		}

		/// <summary>
		/// Gets the length of this waveform.
		/// </summary>
		public int Length
		{
			get
			{
				return m_yData.Length;
			}
		}

		/// <summary>
		/// Gets the start frequency of this spectrum.
		/// </summary>
		public double StartFrequency
		{
			get
			{
				return m_startFrequency;
			}
		}

		/// <summary>
		/// Gets the stop frequency of this spectrum.
		/// </summary>
		public double StopFrequency
		{
			get
			{
				return m_stopFrequency;
			}
		}

        public double CenterFrequency
        {
            get
            {
                return (m_startFrequency + m_stopFrequency) / 2;
            }
        }

        public double FrequencySpan
        {
            get
            {
                return m_stopFrequency - m_startFrequency;
            }
        }

		/// <summary>
		/// Gets the frequency domain between points of this spectrum.
		/// </summary>
		public double FrequencyBetweenPoints
		{
			get
			{
				// Example: 0 to 1000 Hz over 11 points gives 100 Hz between points.
				return (m_stopFrequency - m_startFrequency) / (m_yData.Length - 1);
			}
		}

		/// <summary>
		/// Gets the map type of this spectrum.
		/// </summary>
		public MapType GetMapType
		{
			get
			{
				return m_mapType;
			}
		}

		/// <summary>
		/// Gets or sets the value of the specified point within this spectrum array.	
		/// </summary>
		public Complex this[int index]
		{
			get
			{
				// No bounds checks beyond the array's own. The setter changes this spectrum in
				// place, unlike the arithmetic methods, which return new spectra.
				return m_yData[index];
			}
			set
			{
				m_yData[index] = value;
			}
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Creates a new Spectrum that is identical this Spectrum.
		/// </summary>
		public Spectrum Clone()
		{
			// Goes through the public constructor, so the clone gets its own copy of the data
			// array.
			return new Spectrum(m_yData, m_startFrequency, m_stopFrequency, m_mapType);
		}

		/// <summary>
		/// Compares the lengths, map types, start frequencies and stop frequencies of this spectrum and the specified
		/// spectrum and returns true if they are the same.
		/// </summary>		
		public bool IsCompatible(Spectrum spectrum)
		{
			// Frequencies are compared with exact double equality, so values that differ only by
			// rounding count as incompatible.
			if (Length != spectrum.Length ||
				m_mapType != spectrum.m_mapType ||
				StartFrequency != spectrum.StartFrequency ||
				StopFrequency != spectrum.StopFrequency)
				return false;
			
			return true;
		}

		/// <summary>
		/// Converts the values of the object to its equivalent string representation.
		/// </summary>
		/// <returns>A string containing the length, frequencyBetweenPoints and the data values of this spectrum. </returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			for(int i = 0; i < Length; i++)
			{
				sb.AppendFormat("y[{0}]={1}", i, Convert.ToString(m_yData[i]));
				if(i != Length - 1)
					sb.Append(", ");
			}

			string frequencyBetweenPoints = String.Format(EngineeringFormatter.Default, "{0:A4}Hz", FrequencyBetweenPoints);
			string startFrequency = String.Format(EngineeringFormatter.Default, "{0:A4}Hz", StartFrequency); 
			string dataPoints = sb.ToString();
			// The layout comes from a resource string, which receives the length, start frequency,
			// spacing and the joined data values in that order.
			return String.Format(ResMgr.GetString("Spectrum_ToString_Format"), Length,startFrequency,frequencyBetweenPoints,dataPoints);
		}

		/// <summary>
		/// Gets an independent Y-axis data value at the specified index.
		/// </summary>
		/// <returns>
		/// The <see cref="double"/> value at the specified index within this spectrum.  This value is either 
		/// the result of a linear mapping or of a log10 mapping.  Whether it is linear or log10 dependes on
		/// <see cref="GetMapType"/> value for this spectrum.
		/// </returns>
		public double GetXValue(int index)
		{
			// The full X array is built on every call, so calling this in a loop over all indices
			// costs quadratic time.
			// GetXData already applies the log10 mapping in log mode.
			double[] data = GetXData();
			return data[index];
		}

		/// <summary>
		/// Gets an array of frequency values that represent the X domain values for this spectrum.
		/// </summary>
		public double[] GetXData()
		{
			double[] data = new double[Length];
			// Built by repeated addition of the spacing, so rounding error can build up toward the
			// last point.
			// In log mode every entry is log10 of the linear frequency at that point.
			double frequency = m_startFrequency;
			for(int i = 0; i < Length; i++)
			{
				if(i > 0)
					frequency += FrequencyBetweenPoints;
				if(m_mapType == MapType.Log)
					data[i] = Math.Log10(frequency);
				else
					data[i] = frequency;
			}
			return data;
		}

		/// <summary>
		/// Gets an complex array of the Y-axis values in this spectrum.
		/// </summary>
		public Complex[] GetYData()
		{
			Complex[] data = new Complex[Length];
			// A copy is returned, so changing it does not change this spectrum.
			m_yData.CopyTo(data, 0);
			return data;
		}

		/// <summary>
		/// Gets the maximum value of the written data magnitues in this spectrum.
		/// </summary>
		public Complex GetMaxValue()
		{
			// Seeds the search with the first element. The loop compares it against itself first
			// without any effect. On ties the earliest element is kept.
			Complex max = m_yData[0];
			for(int i = 0; i < Length; i++)
			{
				if(m_yData[i].CompareTo(max) > 0)
					max = m_yData[i];
			}
			return max;
		}
	
		/// <summary>
		/// Returns the max value of the data within the spectrum depending on the provided comparer
		/// </summary>
		/// <param name="comparer">the IComparer implementation the user wants to use</param>
		/// <returns>The max value of the array</returns>
		public Complex GetMaxValue(IComparer comparer)
		{
			// The comparer receives boxed Complex values. A null comparer throws on the first
			// comparison.
			Complex max = m_yData[0];
			for(int i = 0; i < Length; i++)
			{
				if(comparer.Compare(m_yData[i], max) > 0)
					max = m_yData[i];
			}
			return max;
		}

		/// <summary>
		/// Gets the minimum value of the written data inthis spectrum.
		/// </summary>
		public Complex GetMinValue()
		{
			Complex min = m_yData[0];
			for(int i = 0; i < Length; i++)
			{
				if(m_yData[i].CompareTo(min) < 0)
					min = m_yData[i];
			}
			return min;
		}

		/// <summary>
		/// Gets the minimum value depending on the comparer interface.
		/// </summary>
		/// <param name="comparer">Comparer interface representing a method which compares two complex Y values.</param>
		/// <returns>Smallest found Y axis value in the form of a complex value.</returns>
		public Complex GetMinValue(IComparer comparer)
		{
			Complex min = m_yData[0];
			for(int i = 0; i < Length; i++)
			{
				if(comparer.Compare(m_yData[i], min) < 0)
					min = m_yData[i];
			}
			return min;
		}

		/// <summary>
		/// Returns the start frequency for a center frequency and frequency span.
		/// </summary>
		/// <returns>The frequency at which the specturm starts.</returns>
		public static double GetStartFrequency(double centerFrequency, double frequencySpan)
		{
			return centerFrequency - (frequencySpan / 2);
		}


		/// <summary>
		/// Returns the stop frequency for a center frequency and frequency span.
		/// </summary>
		public static double GetStopFrequency(double centerFrequency, double frequencySpan)
		{
			return centerFrequency + (frequencySpan / 2);
		}

		/// <summary>
		/// Adds the value to each data point in the spectrum and returns the result in a new spectrum.
		/// </summary>
		public static Spectrum Add(Spectrum spectrum, Complex value)
		{
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			
			// Results go into a new spectrum with the same length, range and map type, and the
			// input is left unchanged.
			Spectrum returnSignal = new Spectrum(spectrum.Length, spectrum.StartFrequency, spectrum.StopFrequency, spectrum.m_mapType);
			
			for (int i = 0; i < spectrum.Length; i++)
			{
				returnSignal[i] = spectrum[i] + value;
			}
			return returnSignal;
		}

		/// <summary>
		/// Adds the spectrum2 to spectrum1 and returns the resulting spectrum.
		/// </summary>
		public static Spectrum Add(Spectrum spectrum1, Spectrum spectrum2)
		{
			if (spectrum1 == null)
				throw new ArgumentNullException("spectrum1");
			if (spectrum2 == null)
				throw new ArgumentNullException("spectrum2");
			// The element-wise operations all require the same length, map type, start and stop
			// frequency. The result takes its settings from spectrum1.
			if (!spectrum1.IsCompatible(spectrum2))
				throw new ArgumentException(ResMgr.GetString("ArgEx_SpectrumsNotCompatible"));

			
			Spectrum returnSpectrum = new Spectrum(spectrum1.Length, spectrum1.StartFrequency, spectrum1.StopFrequency, spectrum1.m_mapType);
			for (int i = 0; i < spectrum1.Length; i++)
			{
				returnSpectrum[i] = spectrum1[i] + spectrum2[i];
			}
			return returnSpectrum;
		}

		public static Spectrum Subtract(Spectrum spectrum, Complex value)
		{		
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			
			Spectrum returnSignal = new Spectrum(spectrum.Length, spectrum.StartFrequency, spectrum.StopFrequency, spectrum.m_mapType);
			for (int i = 0; i < spectrum.Length; i++)
			{
				returnSignal[i] = spectrum[i] - value;
			}
			return returnSignal;
		}

		public static Spectrum Subtract(Spectrum spectrum1, Spectrum spectrum2)
		{			
			if (spectrum1 == null)
				throw new ArgumentNullException("spectrum1");
			if (spectrum2 == null)
				throw new ArgumentNullException("spectrum2");
			if (!spectrum1.IsCompatible(spectrum2))
				throw new ArgumentException(ResMgr.GetString("ArgEx_SpectrumsNotCompatible"));
			
			Spectrum returnSignal = new Spectrum(spectrum1.Length, spectrum1.StartFrequency, spectrum1.StopFrequency, spectrum1.m_mapType);
			for (int i = 0; i < spectrum1.Length; i++)
			{
				returnSignal[i] = spectrum1[i] - spectrum2[i];
			}
			return returnSignal;
		}

		public static Spectrum Multiply(Spectrum spectrum, Complex value)
		{		
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			
			Spectrum returnSpectrum = new Spectrum(spectrum.Length, spectrum.StartFrequency, spectrum.StopFrequency, spectrum.m_mapType);
			for (int i = 0; i < spectrum.Length; i++)
	        {
				returnSpectrum[i] = spectrum[i] * value;
			}
			return returnSpectrum;
		}

		public static Spectrum Multiply(Spectrum spectrum1, Spectrum spectrum2)
		{
			if (spectrum1 == null)
				throw new ArgumentNullException("spectrum1");
			if (spectrum2 == null)
				throw new ArgumentNullException("spectrum2");
			if (!spectrum1.IsCompatible(spectrum2))
				throw new ArgumentException(ResMgr.GetString("ArgEx_SpectrumsNotCompatible"));
			
			Spectrum returnSignal = new Spectrum(spectrum1.Length, spectrum1.StartFrequency, spectrum1.StopFrequency, spectrum1.m_mapType);
			for (int i = 0; i < spectrum1.Length; i++)
			{
				returnSignal[i] = spectrum1[i] * spectrum2[i];
			}
			return returnSignal;
		}


		/// <summary>
		/// Divides each data point in the spectrum by the provided value.
		/// </summary>
		/// <returns>A new spectrum with the results of the operation.</returns>
		public static Spectrum Divide(Spectrum spectrum, Complex value)
		{
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			
			Spectrum returnSpectrum = new Spectrum(spectrum.Length, spectrum.StartFrequency, spectrum.StopFrequency, spectrum.m_mapType);
			for (int i = 0; i < spectrum.Length; i++)
			{
				// Complex division by a zero value follows whatever the Complex operator does, and
				// nothing here checks for it.
				returnSpectrum[i] = spectrum[i] / value;
			}
			return returnSpectrum;		
		}

		/// <summary>
		/// Divides spectrum1 by spectrum2 and returns the result in a new spectrum.
		/// </summary>
		public static Spectrum Divide(Spectrum spectrum1, Spectrum spectrum2)
		{
			if (spectrum1 == null)
				throw new ArgumentNullException("spectrum1");
			if (spectrum2 == null)
				throw new ArgumentNullException("spectrum2");
			if (!spectrum1.IsCompatible(spectrum2))
				throw new ArgumentException(ResMgr.GetString("ArgEx_SpectrumsNotCompatible"));
			
			Spectrum returnSignal = new Spectrum(spectrum1.Length, spectrum1.StartFrequency, spectrum1.StopFrequency, spectrum1.m_mapType);
			for (int i = 0; i < spectrum1.Length; i++)
			{
				returnSignal[i] = spectrum1[i] / spectrum2[i];
			}
			return returnSignal;
		}

		/// <summary>
		/// Negates all data points in a new spectrum and returns the spectrum.
		/// </summary>
		public static Spectrum Negate(Spectrum spectrum)
		{
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			
			Spectrum newSpectrum = new Spectrum(spectrum.Length ,spectrum.StartFrequency, spectrum.StopFrequency, spectrum.m_mapType);

			for (int i = 0; i < spectrum.Length; i++)
			{
				newSpectrum[i] = -spectrum[i];
			}
			return newSpectrum;
		}
		/// <summary>
		/// Compares the values of two spectrums and returns a Boolean indicating whether or not they are equal.
		/// </summary>
		public static bool Equals(Spectrum spectrum1, Spectrum spectrum2)
		{
			// Unlike the == operator, this static form throws on null instead of returning false.
			if (spectrum1 == null)
				throw new ArgumentNullException("spectrum1");
			if (spectrum2 == null)
				throw new ArgumentNullException("spectrum2");
			return spectrum1.Equals(spectrum2);
		}

		/// <summary>
		/// Concatenates two spectrums and returns their concatenation in a new spectrum.
		/// </summary>
		public static Spectrum Concat(Spectrum spectrum1, Spectrum spectrum2)
		{
			if (spectrum1 == null)
				throw new ArgumentNullException("spectrum1");
			if (spectrum2 == null)
				throw new ArgumentNullException("spectrum2");
			// Only the spacing and map type must match. The result runs from spectrum1's start to
			// spectrum2's stop.
			if(spectrum1.FrequencyBetweenPoints != spectrum2.FrequencyBetweenPoints)
				throw new ArgumentException(ResMgr.GetString("ArgEx_FrequencyBetweenPointsInvalid"));
			if(spectrum1.m_mapType != spectrum2.m_mapType)
				throw new ArgumentException(ResMgr.GetString("ArgEx_MapTypesNotMatching"));

			// Example: two 11-point spectra spaced 100 Hz apart give 22 points. A length near
			// int.MaxValue would overflow this sum.
			int newLength = spectrum1.Length + spectrum2.Length;

			Spectrum concatenated = new Spectrum(newLength, spectrum1.StartFrequency, spectrum2.StopFrequency, spectrum1.m_mapType);

			// Copy the data from the first spectrum into the concatenated spectrum.
			for (int i = 0; i < spectrum1.Length; i++)
			{
				concatenated[i] = spectrum1[i];
			}

			// Copy the data from the second spectrum into the concatenated spectrum.
			for (int i = spectrum1.Length; i < newLength; i++)
			{
				concatenated[i] = spectrum2[i-spectrum1.Length];
			}

			return concatenated;
		}

		/// <summary>
		/// Concatenates this spectrum and a Complex array and returns their concatenation in a new spectrum.
		/// </summary>
		public static Spectrum Concat(Spectrum spectrum, Complex[] array)
		{
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			if (array == null)
				throw new ArgumentNullException("array");

			int newLength = spectrum.Length + array.Length;
		
			// The appended values take the spectrum's spacing and extend the stop frequency.
			Spectrum concatenated = new Spectrum(newLength, spectrum.StartFrequency, spectrum.StopFrequency + array.Length * spectrum.FrequencyBetweenPoints, spectrum.m_mapType);

			// Copy the data from the first spectrum into the concatenated spectrum.
			for (int i = 0; i < spectrum.Length; i++)
			{
				concatenated[i] = spectrum[i];
			}

			// Copy the data from the array into the concatenated spectrum.
			for (int i = spectrum.Length; i < newLength; i++)
			{
				concatenated[i] = array[i- spectrum.Length];
			}
			
			return concatenated;
		}

		/// <summary>
		/// Adds a Complex value to all elements in the spectrum and returns the result in a new spectrum.
		/// </summary>
		public static Spectrum operator+(Spectrum spectrum, Complex value)
		{		
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			return Add(spectrum, value);
		}
		
		/// <summary>
		/// Adds a Complex value to all elements in the spectrum and returns the result in a new spectrum.
		/// </summary>
		public static Spectrum operator+(Complex value, Spectrum spectrum)
		{
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			return Add(spectrum, value);
		}
		
		/// <summary>
		/// Adds the two Spectrum objects element by element and returns the result in a new spectrum.
		/// </summary>
		public static Spectrum operator+(Spectrum spectrum1, Spectrum spectrum2)
		{
			if (spectrum1 == null)
				throw new ArgumentNullException("spectrum1");
			if (spectrum2 == null)
				throw new ArgumentNullException("spectrum2");
			return Add(spectrum1, spectrum2);
		}

		/// <summary>
		/// Subtracts a Complex value from all elements in the spectrum and returns the result in a new spectrum.
		/// </summary>
		public static Spectrum operator-(Spectrum spectrum, Complex value)
		{	
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			return Subtract(spectrum, value);
		}

		/// <summary>
		/// Subtracts the second spectrum from the first spectrum element by element and returns the result in a new spectrum.
		/// </summary>
		public static Spectrum operator-(Spectrum spectrum1, Spectrum spectrum2)
		{		
			if (spectrum1 == null)
				throw new ArgumentNullException("spectrum1");
			if (spectrum2 == null)
				throw new ArgumentNullException("spectrum2");
			return Subtract(spectrum1, spectrum2);
		}

		/// <summary>
		/// Multiples each element in the spectrum by the provided value.
		/// </summary>
		/// <returns>A new spectrum with the results.</returns>
		public static Spectrum operator*(Spectrum spectrum, Complex value)
		{		
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			return Multiply(spectrum, value);
		}

		/// <summary>
		/// Multiples each element in the spectrum with the provided value and returns the result.
		/// </summary>
		public static Spectrum operator*(Complex value, Spectrum spectrum)
		{		
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			return Multiply(spectrum, value);
		}

		/// <summary>
		/// Multiples each element in the first spectrum with its counterpart in the second spectrum, and returns the results.
		/// </summary>
		public static Spectrum operator*(Spectrum spectrum1, Spectrum spectrum2)
		{		
			if (spectrum1 == null)
				throw new ArgumentNullException("spectrum1");
			if (spectrum2 == null)
				throw new ArgumentNullException("spectrum2");
			return Multiply(spectrum1, spectrum2);
		}

		/// <summary>
		/// Divides each element in a spectrum by a provided value and returns the result in a new spectrum.
		/// </summary>
		public static Spectrum operator/(Spectrum spectrum, Complex value)
		{		
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			return Divide(spectrum, value);
		}
		
		/// <summary>
		/// Divides the first spectrum by the second and returns the result in a new spectrum.
		/// </summary>
		public static Spectrum operator/(Spectrum spectrum1, Spectrum spectrum2)
		{		
			if (spectrum1 == null)
				throw new ArgumentNullException("spectrum1");
			if (spectrum2 == null)
				throw new ArgumentNullException("spectrum2");
			return Divide(spectrum1, spectrum2);
		}		

		/// <summary>
		/// Negates all elements in the spectrum and returns the result in a new spectrum.
		/// </summary>
		public static Spectrum operator-(Spectrum spectrum)
		{		
			if (spectrum == null)
				throw new ArgumentNullException("spectrum");
			return Negate(spectrum);
		}

		/// <summary>
		/// Tests this Spectrum for equality to the specified Spectrum by using element-by-element comparison.
		/// </summary>
		public static bool operator==(Spectrum spectrum1, Spectrum spectrum2)
		{
			// Reference checks come first so that null operands never reach Equals. Two null
			// references compare equal.
			if (Object.ReferenceEquals(spectrum1, spectrum2))
			{
				return true;
			}
			if (Object.ReferenceEquals(spectrum1, null) ||
				Object.ReferenceEquals(spectrum2, null))
			{
				return false;
			}
			return spectrum1.Equals(spectrum2);
		}

		/// <summary>
		/// Tests this spectrum for inequality to the specified spectrum by using element-by-element comparison.
		/// </summary>
		public static bool operator!=(Spectrum spectrum1, Spectrum spectrum2)
		{
			return !(spectrum1 == spectrum2);
		}

		/// <summary>
		/// Tests this Spectrum for equality to the specified Spectrum by using element-by-element comparison.
		/// </summary>
		public override bool Equals(Object obj)
		{			
			Spectrum v = obj as Spectrum;
			if (Object.ReferenceEquals(v, null))
				return false;

			// Checks compatibility first, so spectra with the same data but different range or map
			// type are not equal.
			if(!this.IsCompatible(v))
				return false;

			for(int i = 0; i < m_yData.Length; i++)
			{
				if(m_yData[i] != v[i])
					return false;
			}							
			return true;
		}

		/// <summary>
		/// Generates a hash code to be used in hash tables.
		/// </summary>
		public override int GetHashCode()
		{
			// Built only from length and range, which equal spectra share, so it stays consistent
			// with Equals. The data values are not part of the hash.
			return m_yData.Length ^ m_startFrequency.GetHashCode() ^ m_stopFrequency.GetHashCode();
		}
	}
}
