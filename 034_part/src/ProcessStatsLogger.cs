/*
 * Holds static settings and running peak values for logging statistics of the current process. The
 * static constructor captures the current Process and adds a console trace listener with
 * auto-flush, so Trace output appears on standard output at once. The peak counters start at zero,
 * the iteration setting defaults to 10, and the interval stays zero until it is set.
 */
using System;
using System.Diagnostics;

internal partial class ProcessStatsLogger
{
  static Process s_process                        = null;
  static DateTime s_timeLastOutput;
  static int s_forceOutputEveryNIterations = 10;
  static TimeSpan s_forceOutputOnInterval;
  
  static long s_peakMngd  = 0;
  static long s_peakWSet  = 0;
  static long s_peakVMem  = 0;
  static long s_peakHCnt  = 0;

  static ProcessStatsLogger()
  {
    ProcessStatsLogger.s_process = Process.GetCurrentProcess();
    Trace.Listeners.Add( new TextWriterTraceListener( System.Console.Out ) );
    Trace.AutoFlush = true;
  }

  public static int ForceOutputEveryNIterations
  {
    get
    {
      return ProcessStatsLogger.s_forceOutputEveryNIterations;
    }
    set
    {
      ProcessStatsLogger.s_forceOutputEveryNIterations = value;
    }
  }
  
  /// <summary>
  /// Stored as a TimeSpan but read and written in whole milliseconds; setting 1500 gives 1.5
  /// seconds and reads back 1500, with any fraction truncated by the int cast.
  /// </summary>
  public static int ForceOutputOnInterval
  {
    get
    {
      return ( int ) ProcessStatsLogger.s_forceOutputOnInterval.TotalMilliseconds;
    }
    set
    {
      TimeSpan timespan = TimeSpan.FromMilliseconds( value );
      ProcessStatsLogger.s_forceOutputOnInterval = timespan;
    }
  }

  /// <summary>
  /// Passes false as the second argument to the two-argument LogStats overload.
  /// </summary>
  public static void LogStats( int iter )
  {
    LogStats( iter, false );
  }
}
