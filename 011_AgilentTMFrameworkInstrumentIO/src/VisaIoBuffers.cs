using System;

namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// Specifies the buffers of a VISA session to use for flushing.
	/// </summary>
	[Flags]
	public enum VisaIoBuffers
   {
      /// <summary>
      /// Flush the session's input buffer.
      /// </summary>
      In = 16,
      /// <summary>
      /// Flush the session's output buffer.
      /// </summary>
      Out = 32,
      /// <summary>
      /// Flush both the session's input and output buffers.
      /// </summary>
       Both = In | Out,
   }
}
