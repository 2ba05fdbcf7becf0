namespace Agilent.TMFramework.InstrumentIO
{
   /// <summary>
   /// Indicates an interface's protocol. Protocol is defined at this level in VISA
   /// only for TCPIP interfaces.
   /// </summary>
   public enum AgVisaInterfaceProtocol
   {
      /// <summary>
      /// The interface protocol is unknown.
      /// </summary>
      Unknown = -1,
		/// <summary>
		/// The interface uses the VXI11 protocol. This is the default protocol on
		/// TCPIP interfaces.
		/// </summary>
      Vxi11 = 2,
      /// <summary>
      /// The interface uses the SiclLan protocol.
      /// </summary>
      SiclLan = 3,
   }
}
