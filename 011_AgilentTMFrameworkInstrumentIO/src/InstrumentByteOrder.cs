namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// Specifies the order of <see cref="IInstrument.WriteBinaryValues"/> and <see cref="IInstrument.ReadBinaryValues"/> bytes.
	/// </summary>
	public enum InstrumentByteOrder
	{
      /// <summary>
      /// The instrument expects the block of binary data's bytes to be sent and received in
      /// little-endian order.  IEEE 488.2 refers to this as DATA_LITTLE.
      /// </summary>
      LittleEndian,
      /// <summary>
      /// The instrument expects the block of binary data's bytes to be sent and received in
      /// big-endian order.  IEEE 488.2 refers to this as DATA_BIG.
      /// </summary>
      BigEndian,
	}
}
