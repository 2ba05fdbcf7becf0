using System;
using System.Runtime.InteropServices;


namespace Agilent.TMFramework
{
	/// <summary>
	/// Provides information regarding the high resolution counter as well as delay methods.
	/// </summary>
	public sealed class Timing
	{
		private Timing() { }

		#region Data

		/// <summary>
		/// Delays above 100000 µs (100 ms) sleep for part of the time before spinning.
		/// </summary>
		private const int s_uSecsSleepThreshold = 100000;
			
		static long s_freq;
		static bool s_hiresCounterSupported;

		#endregion

		[DllImport("kernel32.dll")]
		[System.Security.SuppressUnmanagedCodeSecurity]
		static extern int QueryPerformanceFrequency(out long count);
		[DllImport("kernel32.dll")]
		[System.Security.SuppressUnmanagedCodeSecurity]
		static extern int QueryPerformanceCounter(out long count);


		/// <summary>
		/// Reads the counter frequency once. A frequency of 0 marks the counter as unsupported, and
		/// every member that needs it checks for that.
		/// </summary>
		static Timing()
		{
			lock (typeof(Timing))
			{
				int val = QueryPerformanceFrequency(out s_freq);
				if (val == 0)
					s_hiresCounterSupported = false;
				else
					s_hiresCounterSupported = true;
			}
		}

		/// <summary>	
		/// Gets a <see cref="bool"/> value indicating whether or not the high resolution counter is supported on this system.	
		/// </summary>
		public static bool HiResCounterSupported
		{
			get {return s_hiresCounterSupported;}
		}

		/// <summary>	
		/// Indicates the resolution of the high resolution counter.
		/// </summary>
		/// <remarks>	
		/// An Exception is thrown if the high resolution counter is not supported on this system.
		/// </remarks>
		public static double CounterResolution
		{
			get
			{
				if (s_freq == 0)
					throw new System.NotSupportedException
							(ResMgr.GetString("TmgUtil_HiResNotSupported"));
			
				return 1.0 / (double)s_freq;
			}
		}

		/// <summary>	
		/// Indicates the frequency of the high resolution counter.
		/// </summary>
		/// <remarks>	
		/// An Exception is thrown if the high resolution counter is not supported on this system.
		/// </remarks>
		public static long CounterFrequency
		{
			get
			{
				if (s_freq == 0)
					throw new System.NotSupportedException
						(ResMgr.GetString("TmgUtil_HiResNotSupported"));
				return s_freq;
			}
		}

		/// <summary>	
		/// Indicates the current value of the high resolution counter.
		/// </summary>
		/// <remarks>	
		/// An Exception is thrown if the high resolution counter is not supported on this system.
		/// </remarks>
		public static long CounterValue 
		{
			get
			{
				long count;
				// A zero return from the native call means failure and is turned into
				// NotSupportedException.
				int val = QueryPerformanceCounter(out count);

				if (val == 0)
					throw new System.NotSupportedException
						(ResMgr.GetString("TmgUtil_HiResNotSupported"));

				return count;	
			}
		}

		/// <summary>	
		/// Returns the number of seconds elapsed between two counter values.
		/// </summary>
		/// <param name="startCounterValue">The start counter value.</param>
		/// <param name="stopCounterValue">The stop counter value.</param>
		/// <remarks>
		/// An Exception is thrown if the high resolution counter is not supported on this system.
		/// </remarks>
		public static double CalculateElapsedSeconds(long startCounterValue, long stopCounterValue)
		{
			if (s_freq == 0)
				throw new System.NotSupportedException
					(ResMgr.GetString("TmgUtil_HiResNotSupported"));

			// Reversed arguments throw rather than return a negative time. Example: 3000000 ticks
			// at 3000000 Hz give 1.0 s.
			if (stopCounterValue < startCounterValue)
				throw new ArgumentOutOfRangeException
					(ResMgr.GetString("TmgUtil_StopCountLessThanStartCount"));
			
			return (double)(stopCounterValue - startCounterValue) / (double)s_freq;					   
		}

		/// <summary>	
		/// Delays for the specified number of microseconds by calling <see cref="System.Threading.Thread.Sleep(int)"/> with the
		/// microseconds converted to milliseconds and then performing a loop against the high resolution timer
		/// until the specified time has passed.
		/// </summary>
		/// <param name="microsecondsToDelay">The delay duration in microseconds.</param>
		/// <exception cref="System.NotSupportedException">
		///		The high resolution counter is not supported on this system.
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		///		<c>microsecondsToDelay</c> parameter is less than zero.
		///	</exception>	
		public static void Delay(long microsecondsToDelay)
		{
			if (s_freq == 0)
			{
				throw new System.NotSupportedException(ResMgr.GetString("TmgUtil_HiResNotSupported"));
			}

			if (microsecondsToDelay < 0)
				throw new System.ArgumentOutOfRangeException(ResMgr.GetString("TmgUtil_MicroSecsLessThanZero"));

			long startValue = CounterValue;
			// The target tick count is worked out before sleeping, so time spent in Sleep counts
			// toward the delay. Example: 500 µs at 10 MHz is 5000 ticks.
			long expected =  startValue + (long)(microsecondsToDelay * 1e-6 * s_freq);

			if ((microsecondsToDelay > s_uSecsSleepThreshold))
			{
				// Sleeps for everything but the last 100 ms, leaving that margin for the
				// busy-wait. Example: 250000 µs sleeps 150 ms.
				int millisecondsToSleep = (int) ((microsecondsToDelay - s_uSecsSleepThreshold) / 1000);
				System.Threading.Thread.Sleep(millisecondsToSleep);
			}
			
			while (CounterValue < expected);
			return;
		}
	}
}
