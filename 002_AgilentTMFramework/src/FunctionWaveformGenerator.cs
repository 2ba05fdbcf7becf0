/*
 * Produces sampled sine, cosine, square, triangle and ramp waveforms over a time window, as a
 * designer component. Property setters hold the waveform settings. GenerateXData and GenerateYData
 * each read TimeBetweenPoints before computing any sample, so the window and aliasing checks run
 * first. GenerateWaveform wraps the Y samples with the start time and spacing. The square,
 * triangle and ramp cases shift a negative stored phase into [0, 2π) and leave it there.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace Agilent.TMFramework
{
	[ToolboxBitmap(typeof(FunctionWaveformGenerator))]
	public sealed class FunctionWaveformGenerator : System.ComponentModel.Component	
	{
		private int m_numberOfPoints;
		private double m_frequency;
		private double m_amplitude;
		private double m_dcOffset;
		private double m_phase;
		private double m_startTime;
		private double m_stopTime;
		private FunctionType m_functionType;
		/// <summary>
		/// True by default, so TimeBetweenPoints throws when the sample rate is under twice the
		/// frequency unless this is cleared.
		/// </summary>
		private bool m_exceptionOnAliasing = true;
		
		/// <summary>
		/// The defaults give 1024 points over 0.02 s at 400 Hz, which is 51200 samples per second,
		/// well above the 800 that the aliasing check needs.
		/// </summary>
		public FunctionWaveformGenerator()
		{
			m_functionType = FunctionType.Sine;

			m_frequency = 400;
			m_phase = 0;
			m_amplitude = 1;
			m_dcOffset = 0;
			m_numberOfPoints = 1024;
			m_startTime = 0;
			m_stopTime = 0.02;
		}

		/// <summary>
		/// Frequency and NumberOfPoints go through their setters and throw on bad values. Start and
		/// stop times are not checked against each other until TimeBetweenPoints is read.
		/// </summary>
		public FunctionWaveformGenerator(FunctionType functionType, double frequency, double phase, double amplitude, double dcOffset, int numberOfPoints, double startTime, double stopTime)
		{
			this.FunctionType = functionType;
			this.Frequency = frequency;
			this.Phase = phase;
			this.Amplitude = amplitude;
			this.DCOffset = dcOffset;
			this.NumberOfPoints = numberOfPoints;
			this.m_startTime = startTime;
			this.StopTime = stopTime;
		}

		[Category("Waveform"), Description("The start time of the waveform in seconds. The default is 0 seconds.")]
		public double StartTime
		{
			get									{ return m_startTime; }
			set 								{ m_startTime = value;  }	
		}

		[Category("Waveform"), Description("The stop time of the waveform in seconds. The default is 0.02 seconds.")]
		public double StopTime
		{
			get									{ return m_stopTime; }
			set 								{ m_stopTime = value;  }
		}

		[Category("Waveform"), Description("The frequency of the waveform in hertz. The default is 400 hertz.")]
		public double Frequency
		{
			get									{ return m_frequency; }
			set 
			{
				if (value <= 0)
					throw new ArgumentOutOfRangeException(ResMgr.GetString("ArgEx_FrequencyInvalid"));

				m_frequency = value;
			}
		}

		[Category("Waveform"), Description("The offset of the waveform. The default is 0.")]
		public double DCOffset
		{
			get									{ return m_dcOffset; }
			set 								{ m_dcOffset = value; }
		}

		[Category("Waveform"), Description("The amplitude of the waveform. The default is 1.")]
		public double Amplitude
		{
			get									{ return m_amplitude; }
			set 								{ m_amplitude = value; }
		}

		[Category("Waveform"), Description("The number of data points in the waveform.  Valid values are 1 to 1E6.  The default is 1024.")]
		public int NumberOfPoints
		{
			get									{ return m_numberOfPoints; }
			set 
			{
				if (value < 1 || value > 1000000)
					throw new ArgumentOutOfRangeException(ResMgr.GetString("ArgEx_NumberOfPointsInvalid"));

				m_numberOfPoints = value;
			}
		}

		[Category("Waveform"), Description("The phase of the waveform in radians.")]
		public double Phase
		{
			get									{ return m_phase; }
			set 								{ m_phase = value; }
		}

		[Category("Waveform"), Description("The type of waveform.  Sine, Cosine, Square, Triangle, PositiveRamp, or NegativeRamp.")]
		public FunctionType FunctionType
		{
			get									{ return m_functionType; }
			set 								{ m_functionType = value; }
		}

		[Browsable(false)]
		public double TimeBetweenPoints
		{
			get
			{
				// A reversed or zero-length window is rejected before anything divides by the
				// duration.
				if (m_stopTime <= m_startTime)
					throw new InvalidOperationException(ResMgr.GetString("ArgEx_TimeSpanNegative"));

				if (this.ExceptionOnAliasing)
				{
					// Samples per second, taken as points divided by duration, must be at least
					// twice Frequency. For example, 100 points over 0.1 s give 1000, which passes
					// for 500 Hz and throws for 501 Hz.
					if ((this.NumberOfPoints / (this.StopTime - this.StartTime)) < (2 * this.Frequency))
						throw new InvalidOperationException(ResMgr.GetString("ArgEx_Aliasing"));
				}

				// Reached for a single point only when the aliasing check is off or passes; the
				// spacing is then 0 instead of a division by zero.
				if (m_numberOfPoints <= 1)
					return 0;

				// The spacing includes both ends of the window, so the last sample lands on
				// StopTime: the default is 0.02 / 1023 ≈ 19.55 µs.
				return (m_stopTime - m_startTime) / (m_numberOfPoints - 1);	
			}
		}

		[System.ComponentModel.DefaultValue(true)] 
		[System.ComponentModel.Browsable(true), System.ComponentModel.Category("Waveform"), System.ComponentModel.Description("Enables an exception to be thrown on a combination of parameters which will cause Aliasing.")]
		public bool ExceptionOnAliasing { get { return m_exceptionOnAliasing; } set { m_exceptionOnAliasing = value; } }

		/// <summary>
		/// TimeBetweenPoints is read again after GenerateYData, so validation runs twice but yields
		/// the same spacing.
		/// </summary>
		public Waveform GenerateWaveform()
		{
			double[] data = GenerateYData();
			return new Waveform(data, m_startTime, TimeBetweenPoints);
		}

		/// <summary>
		/// Generates an array data points representing the x-axis values of the function generator.
		/// </summary>
		/// <remarks>
		/// This method will return an array where the index into the array represents the location on the function 
		/// generator where the values were generated.
		/// </remarks>
		public double[] GenerateXData()
		{
			double timeBetweenPoints = this.TimeBetweenPoints;
			double[] xData = new double[m_numberOfPoints];
			
			for (int i = 0; i < m_numberOfPoints; i++)
			{
				xData[i] = m_startTime + (i * timeBetweenPoints);
			}	
			return xData;
		}

		/// <summary>
		/// Generates an array data points representing the y values of the function generator.
		/// </summary>
		/// <remarks>
		/// This method will return an array where the index into the array represents the location on the function 
		/// generator where the values were generated.
		/// </remarks>
		public double[] GenerateYData()
		{
			const double PiTimes2 = 2 * Math.PI;
			double[] yData = new double[m_numberOfPoints];
			
			double timeBetweenPoints = TimeBetweenPoints;
		
			int i;
			double theTime, theAngle;
			
			switch (m_functionType)
			{
				case FunctionType.Sine:
				{
					for (i = 0; i < m_numberOfPoints; i++)
					{
						theTime = m_startTime + (i * timeBetweenPoints);
						// The modulo keeps the angle within one period. With a negative phase or
						// time the result can be negative, which Sin and Cos accept.
						theAngle = (PiTimes2 * m_frequency * theTime + m_phase) % PiTimes2;
						yData[i] = m_amplitude * (double)Math.Sin(theAngle) + m_dcOffset;
					}
					break;
				}
				case FunctionType.Cosine:
				{
					for (i = 0; i < m_numberOfPoints; i++)			
					{
						theTime = m_startTime + (i * timeBetweenPoints);
						theAngle = (PiTimes2 * m_frequency * theTime + m_phase) % PiTimes2;
						yData[i] = m_amplitude * (double)Math.Cos(theAngle) + m_dcOffset;
					}
					break;
				}
				case FunctionType.Square:
				{
					// Because the stored field is shifted, Phase returns the shifted value
					// afterward; for example, −π/2 becomes 3π/2.
					while (m_phase < 0)
						m_phase += PiTimes2;
					
					for (i = 0; i < m_numberOfPoints; i++)
					{
						theTime = m_startTime + (i * timeBetweenPoints);
						theAngle = (PiTimes2 * m_frequency * theTime + m_phase) % PiTimes2;

						// A zero crossing counts as high, so at angle 0 the output is +Amplitude
						// plus offset.
						if (Math.Sin(theAngle) >= 0)
						{
							yData[i] = m_amplitude + m_dcOffset;
						}
						else
						{
							yData[i] = -m_amplitude + m_dcOffset;
						}
					}

					break;
				}
				case FunctionType.Triangle:
				{
					const double PiOver2 = Math.PI / 2;
					const double PiTimes3Over2 = (3 * Math.PI) / 2;
					
					
					while (m_phase < 0)
						m_phase += PiTimes2;
					
					for (i = 0; i < m_numberOfPoints; i++)
					{
						theTime = m_startTime + (i * timeBetweenPoints);
						theAngle = (PiTimes2 * m_frequency * theTime + m_phase) % PiTimes2;
						
						// Still needed when StartTime is negative, since % keeps the sign of the
						// dividend.
						while (theAngle < 0)
							theAngle += PiTimes2;

						// The triangle is built from three straight segments: rising below π/2,
						// rising again above 3π/2, and falling in between.
						if (theAngle < PiOver2)
							yData[i] = m_amplitude * (0.6366197723675814 * theAngle) + m_dcOffset;
						else if	(theAngle > PiTimes3Over2)
							yData[i] = m_amplitude * (-4.0 + 0.6366197723675814 * theAngle) + m_dcOffset;
						else
							yData[i] = m_amplitude * (2.0 - 0.6366197723675814 * theAngle) + m_dcOffset;

					}
					break;
				}
				case FunctionType.PositiveRamp:
				{
					while (m_phase < 0)
						m_phase += PiTimes2;
					
					for (i = 0; i < m_numberOfPoints; i++)
					{
						theTime = m_startTime + (i * timeBetweenPoints);

						// Adding π centres the ramp, so at time 0 with zero phase the angle is π
						// and the output equals DCOffset.
						theAngle = (PiTimes2 * m_frequency * theTime + m_phase + Math.PI) % PiTimes2;

						if (theAngle < 0)
							theAngle += PiTimes2;

						// Maps angles 0 to 2π linearly onto −Amplitude to +Amplitude.
						yData[i] = m_amplitude * (theAngle / Math.PI - 1) + m_dcOffset;
					}
					break;
				}
				case FunctionType.NegativeRamp:
				{
					while (m_phase < 0)
						m_phase += PiTimes2;
					
					for (i = 0; i < m_numberOfPoints; i++)
					{
						theTime = m_startTime + (i * timeBetweenPoints);
					
						theAngle = (PiTimes2 * m_frequency * theTime + m_phase + Math.PI) % PiTimes2;

						if (theAngle < 0)
							theAngle += PiTimes2;

						// This equals 1 − angle/π, the mirror of the positive ramp: +Amplitude at
						// angle 0, falling toward −Amplitude near 2π.
						yData[i] = m_amplitude * (2 - theAngle /Math.PI - 1) + m_dcOffset;
					}
					break;
				}
			}
			return yData;
		}

	}
}
