namespace Agilent.TMFramework.InstrumentIO
{
   /// <summary>
   /// Specifies USB <see cref="IInstrument.ControlInLinestate"/> values.
   /// </summary>
   public enum VisaLineState
   {
      /// <summary>
      /// Line Asserted low state for control no trigger.
      /// </summary>
      Asserted = 1,
      /// <summary>
      /// Line Unasserted high state for control no trigger.
      /// </summary>
      Unasserted = 0,
      /// <summary>
      /// Line Unknown state.
      /// </summary>
      Unknown = -1,
   }
}
