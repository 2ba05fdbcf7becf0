namespace Agilent.TMFramework.InstrumentIO
{
   /// <summary>
   /// Event handler for a <see cref="IInstrument.ServiceRequest"/> event.
   /// </summary>
   public delegate void ServiceRequestEventHandler(object sender, ServiceRequestEventArgs e);
}
