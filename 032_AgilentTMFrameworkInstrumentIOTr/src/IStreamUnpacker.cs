using System;
using System.IO;
using System.Runtime.InteropServices;	// For IntPtr.

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// Unpacks event data objects from a stream.
	/// </summary>
	public interface IStreamUnpacker
	{
		IEventData UnpackFirst(Stream stream, string streamType);
        /// <summary>
        /// Carries on from the stream given in the last UnpackFirst call, so UnpackFirst must be
        /// called first.
        /// </summary>
        IEventData UnpackNext();
        IEventData UnpackAt(Stream stream, int pos);
	}
}
