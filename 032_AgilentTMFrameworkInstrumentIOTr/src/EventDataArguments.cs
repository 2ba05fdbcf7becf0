using Ivi.EventServer.Interop;
using SM = System.Runtime.InteropServices.Marshal;
using SR = System.Reflection;
using System.Resources;
using System.Xml.Schema;
using System.Diagnostics;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// The small values 0 to 4 classify an event for display; they are separate from the
	/// AgilentTraceEvent codes below.
	/// </summary>
	public enum TraceEventType {
		OtherEvent = 0,		// Including MethodUnknown
		EnterEvent = 1,		// MethodEntry
		ExitEvent = 2,		// MethodExit
		ErrorEvent = 3,		// MethodError
		CompleteEvent = 4
	}

	public enum AgilentTraceEvent {
		// Data element name for IVI Method.
		MethodUnknown = 0,
	    /// <summary>
	    /// Entry, exit and error are the consecutive codes 20, 21 and 22.
	    /// </summary>
	    MethodEntry = 20,
        MethodExit = 21,
		MethodError = 22,
		MethodComplete = 1000		// Use this for any event specified before or after this event.
	}

	// From winnt.h:
	// Event Access Rights
	//
	public enum EventDesiredAccess {
    		Synchronize = 0x00100000,
    		EventModifyState = 0x0002,
    		/// <summary>
    		/// Combines to 0x001F0003: the standard rights 0x000F0000, plus Synchronize 0x00100000,
    		/// plus the event-specific rights 0x0003.
    		/// </summary>
    		EventAllAccess = ((0x000F0000)    |   Synchronize | 0x0003)
	}
}
