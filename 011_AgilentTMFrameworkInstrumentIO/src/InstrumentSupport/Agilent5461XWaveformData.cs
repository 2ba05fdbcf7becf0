using System;
using System.Globalization;


namespace Agilent.TMFramework.InstrumentIO.InstrumentSupport 
{
	/// <summary>
	/// Stores an Agilent 5461X waveform.
	/// </summary>
	public class Agilent5461XWaveformData : IWaveformData 
	{
		#region Members

		private double[] m_yData;
		private double m_startTime;
		private double m_timeBetweenPoints;

		#endregion

		#region Constructors

		/// <summary>
		/// Parses the waveform data (string) and preamble (string) to construct 
		/// an Agilent5461XWaveformData object.
		/// </summary>
		/// <param name="rawData">The waveform sent by the instrument.</param>
		/// <param name="preamble">The preamble for the waveform.</param>
		public Agilent5461XWaveformData(byte[] rawData, string preamble) 
		{
			if (rawData == null) 
				throw new ArgumentNullException("rawData");
			if (preamble == null) 
				throw new ArgumentNullException("preamble");

			string[] splitStr = preamble.Split(',');

			// Parse the preamble to set the xOrigin, xIncrement, yOrigin, yIncrement, xRef, and yRef.
			double xinc = Convert.ToDouble(splitStr[4], CultureInfo.InvariantCulture);
			double xorg = Convert.ToDouble(splitStr[5], CultureInfo.InvariantCulture);
			double xref = Convert.ToDouble(splitStr[6], CultureInfo.InvariantCulture);
			double yinc = Convert.ToDouble(splitStr[7], CultureInfo.InvariantCulture);
			double yorg = Convert.ToDouble(splitStr[8], CultureInfo.InvariantCulture);
			double yref = Convert.ToDouble(splitStr[9], CultureInfo.InvariantCulture);

			ConstructorHelper(rawData, xinc, xorg, xref, yinc, yorg, yref);
		}

		/// <summary>
		/// Parses the waveform data (string of ints seperated by spaces) and preamble (string) 
		/// to construct an Agilent5461XWaveformData object.
		/// </summary>
		/// <param name="rawData">A series of ints sperated by spaces</param>
		/// <param name="preamble"></param>
		public Agilent5461XWaveformData(string rawData, string preamble) 
		{
			if (rawData == null) 
				throw new ArgumentNullException("rawData");
			if (preamble == null) 
				throw new ArgumentNullException("preamble");

			string[] splitStr = preamble.Split(',');

			// Parse the preamble to set the xOrigin, xIncrement, yOrigin, yIncrement, xRef, and yRef.
			double xinc = Convert.ToDouble(splitStr[4], CultureInfo.InvariantCulture);
			double xorg = Convert.ToDouble(splitStr[5], CultureInfo.InvariantCulture);
			double xref = Convert.ToDouble(splitStr[6], CultureInfo.InvariantCulture);
			double yinc = Convert.ToDouble(splitStr[7], CultureInfo.InvariantCulture);
			double yorg = Convert.ToDouble(splitStr[8], CultureInfo.InvariantCulture);
			double yref = Convert.ToDouble(splitStr[9], CultureInfo.InvariantCulture);

			// Parse the rawData.  The raw data is a series of numbers in a string seperated spaces.  
			string[] tempYData = rawData.Split(' ');
			byte[] yData = new byte[tempYData.Length];
			for (int i=0;i<tempYData.Length;i++)
			{
				yData[i] = Convert.ToByte(tempYData[i]);
			}

			ConstructorHelper(yData, xinc, xorg, xref, yinc, yorg, yref);
		}

		/// <summary>
		/// Sets the waveform data.
		/// </summary>
		/// <param name="rawData">A byte array of waveform points.</param>
		/// <param name="xIncrement">The x increment (time between points).</param>
		/// <param name="xOrigin">The x origin (the value of the first point).</param>
		/// <param name="xReference">The x reference.</param>
		/// <param name="yIncrement">The y increment.</param>
		/// <param name="yOrigin">The y origin (the value of the first point).</param>
		/// <param name="yReference">The y reference (the number of y-increments that occur between the y-origin and point 0)</param>
		public Agilent5461XWaveformData(byte[] rawData, double xIncrement, double xOrigin, double xReference, double yIncrement, double yOrigin, double yReference) 
		{
			if (rawData == null) 
				throw new ArgumentNullException("rawData");

			ConstructorHelper(rawData, xIncrement, xOrigin, xReference, yIncrement, yOrigin, yReference);
		}

		private void ConstructorHelper(byte[] rawData, double xinc, double xorg, double xref, double yinc, double yorg, double yref)
		{
			// Do the conversion of the waveform data to the actual y-values
			int numPoints = rawData.Length;

			m_yData = new double[numPoints];
			for (int i=0; i<numPoints; i++) 
			{
				m_yData[i] = (rawData[i] - yref) * yinc + yorg;
			}

			m_startTime = -xref * xinc + xorg;
			double endTime = (numPoints - xref) * xinc + xorg;

			if (endTime <= m_startTime)
				throw new InvalidOperationException(SR.GetString("ArgEx_TimeSpanNegative"));

			if (m_yData.Length <= 1) 
				throw new ArgumentException(SR.GetString("ArgEx_NumberOfPoints"));

			if (YData.Length > 1)
				m_timeBetweenPoints = (endTime - m_startTime) / m_yData.Length;
	
		}

		#endregion

		/// <summary>
		/// Gets the Y-Axis data.
		/// </summary>
		public double[] YData 
		{
			get 
			{
				return m_yData;
			}
		}

		/// <summary>
		/// Gets the start time of the waveform.
		/// </summary>
		public double StartTime 
		{
			get 
			{
				return m_startTime;
			}
		}


		/// <summary>
		/// Gets the time between data points.
		/// </summary>
		public double TimeBetweenPoints 
		{
			get 
			{
				return m_timeBetweenPoints;
			}
		}
	}
}
