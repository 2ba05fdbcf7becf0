/*
 * Holds the InstrAttributes and an identification response string for one instrument; a
 * HardwareAssetTreeNode carries one through its InstrumentInfo property.
 */
using Ivi.ConfigServer.Interop;
using Agilent.TMFramework;
using Agilent.TMFramework.InstrumentIO.Discovery;
using Agilent.TMFramework.InternalUtils;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	internal sealed class InstrumentInfo
	{
		private string m_idnResponse;
		private InstrAttributes m_instrAttributes;

		public InstrumentInfo(InstrAttributes instrAttributes)
		{
			m_instrAttributes = instrAttributes;
			// Starts as an empty string, not null, so readers get a usable value before any
			// response is stored.
			m_idnResponse = "";
		}

		public string IdnResponse
		{
			get {return m_idnResponse;}
			set {m_idnResponse = value;}
		}

		public InstrAttributes InstrAttributes
		{
			get {return m_instrAttributes;}
			set {m_instrAttributes = value;}
		}
	}
}
