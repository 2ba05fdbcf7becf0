using System;
using System.Diagnostics;

internal partial class ProcessStatsLogger
{
  /// <summary>
  /// Samples the process (managed heap, working set, virtual memory, handles) and keeps the peaks.
  /// A line is traced when forced, every ForceOutputEveryNIterations-th iteration, or when
  /// ForceOutputOnInterval has passed since the last line; a zero setting turns that trigger off.
  /// </summary>
  public static void LogStats( int iter, bool forceOutput )
  {
    s_process.Refresh();
    long mngd = GC.GetTotalMemory( false );
    long wset = s_process.WorkingSet64;
    long vmem = s_process.VirtualMemorySize64;
    long hcnt = s_process.HandleCount;
    s_peakMngd = Math.Max( s_peakMngd, mngd );
    s_peakWSet = Math.Max( s_peakWSet, wset );
    s_peakVMem = Math.Max( s_peakVMem, vmem );
    s_peakHCnt = Math.Max( s_peakHCnt, hcnt );

    DateTime now = DateTime.Now;
    bool output = forceOutput
      || ( s_forceOutputEveryNIterations > 0 && iter % s_forceOutputEveryNIterations == 0 )
      || ( s_forceOutputOnInterval > TimeSpan.Zero && now - s_timeLastOutput >= s_forceOutputOnInterval );
    if ( !output )
    {
      return;
    }
    s_timeLastOutput = now;
    Trace.WriteLine( String.Format(
      "Iteration {0}: managed {1} (peak {2}), working set {3} (peak {4}), virtual {5} (peak {6}), handles {7} (peak {8})",
      iter, mngd, s_peakMngd, wset, s_peakWSet, vmem, s_peakVMem, hcnt, s_peakHCnt ) );
  }
}
