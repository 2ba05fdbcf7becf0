using System;
using System.Xml;
using Ivi.EventServer.Interop;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// The core object for I/O tracking that supports VISA and SICL.
	/// </summary>
	public interface IEventDataUnpacker
	{
		string TypeName {
			get;
		}

		bool HandleLayer(string layerName);
		
		bool HandleLayer(int ordinal);
		
		string[] SupportedLayers {
			get;
		}

		int[] SupportedLayerIDs {
			get;
		}

		bool AddSupportedLayer(string layerName);
		
		bool AddSupportedLayerID(int layerID);
		
		string[] SupportedStreamTypes {
			get;
		}
		
		string[] HelpAvailableLayers {
			get;
		}
		
		string[] HelpTopicPrefixes {
			get;
		}
		
		string[] HelpTopicSuffixes {
			get;
		}
		string[] HelpFilePaths {
			get;
		}

		ContextHelpInfo[] DynamicHelpInfoArray {
			get;
		}
		
		bool HandleInputStreamType(string streamtype);

		// When binary files of the same type have been loaded to
		// send to a loader, output this type to the binary file.
		bool HandleOutputStreamType(string streamtype);
		
		// Get event factory that can unpack raw data from these
		// software layers.
		IEventData UnpackEventData(string description, Array eventData, IviEventInfo ieInfo, string layer);

		/// <summary>
		/// Used for saved XML logs. The other overload handles live trace data and carries the
		/// IviEventInfo that an XML log does not have.
		/// </summary>
		IEventData UnpackEventData(XmlElement method, XmlNodeList parms, string layer);
	}
}
