using System.IO;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// Writes event data objects to a stream.
	/// </summary>
	public interface IStreamDumper
	{
		/// <summary>
		/// Must be called before InitHeader or DumpEventData. fileSize and stopWhenFileFull set
		/// when writing stops.
		/// </summary>
		void InitStream(Stream stream, string streamType, long fileSize, bool stopWhenFileFull);

		void InitHeader(Stream stream, XmlStreamDumpInfo dumpInfo);

		/// <summary>
		/// fileFull is set through the ref parameter so the caller can stop sending events once the
		/// size limit is reached.
		/// </summary>
		void DumpEventData(IEventData ed, Stream stream, ref bool fileFull);

		void FinishDumpAndClose(Stream stream);
		
		bool IsFileFull(Stream stream);
	}
}
