using System;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Delegate for an event handler for a run-time thread exception event.
	/// </summary>
	/// <param name="sender">The object that has generated the notification</param>
	/// <param name="data">The event's arguments</param>
	public delegate void RuntimeThreadExceptionEventHandler(object sender, RuntimeThreadExceptionEventArgs data);
}
