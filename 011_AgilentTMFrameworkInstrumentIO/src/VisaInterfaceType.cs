namespace Agilent.TMFramework.InstrumentIO
{
   /// <summary>
   /// Defines VISA Interface Types.
   /// This corresponds to the generic VISA VI_INTF_* defines
   /// </summary>
   public enum VisaInterfaceType
   {
      /// <summary>
      /// Indicates an unknown interface type.
      /// </summary>
      Unknown = 0,
      /// <summary>
      /// Indicates a GPIB interface type.
      /// </summary>
      Gpib = 1,
      /// <summary>
      /// Indicates a VXI interface type.
      /// </summary>
      Vxi = 2,
      /// <summary>
      /// Indicates a GPIB-VXI interface type.
      /// </summary>
      GpibVxi = 3,
      /// <summary>
      /// Indicates an Asynchronous Serial interface type commonly known as a serial port.
      /// </summary>
      Asrl = 4,
      /// <summary>
      /// Indicates a TCPIP interface type.
      /// </summary>
      TcpIp = 6,
      /// <summary>
      /// Indicates a USB interface type.
      /// </summary>
      Usb = 7,
   }
}
