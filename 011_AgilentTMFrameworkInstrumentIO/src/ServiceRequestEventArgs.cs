using System;

namespace Agilent.TMFramework.InstrumentIO
{
   /// <summary>
   /// Carries the status byte read when an instrument requested service.
   /// </summary>
   public class ServiceRequestEventArgs : EventArgs
   {
      private short m_statusByte;

      public ServiceRequestEventArgs(short statusByte)
      {
         m_statusByte = statusByte;
      }

      public short StatusByte
      {
         get
         {
            return m_statusByte;
         }
      }
   }
}
