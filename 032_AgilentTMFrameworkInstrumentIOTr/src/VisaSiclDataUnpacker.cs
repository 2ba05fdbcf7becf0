using System;
using System.IO;
using System.Xml;
using System.Resources;
using System.Diagnostics;
using Ivi.EventServer.Interop;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// Delegate for handling a single trace event arrival directly from unmanaged code
	/// to Managed Code.
	/// </summary>
	public delegate void TraceEventArrivedDelegate1(Array eventdata, string layerName);
	
	/// <summary>
	/// Delegate for handling a single trace event arrival directly from unmanaged code
	/// to Managed Code.
	/// </summary>
	public delegate void TraceEventArrivedDelegate2(string description, Array eventData, IviEventInfo ieInfo);

	/// <summary>
	/// Delegate for notifying that the event source is not connected.
	/// </summary>
	public delegate void EventNotConnectedHandler(bool enableStartTrace);

	/// <summary>
	/// The core object for I/O tracking that supports VISA and SICL.  It provides all the information
	/// needed to let the IoMonitor know how to unpack and log the VISA and SICL event data.
	/// <remarks>
	//	Design Feature: Runtime Performance
	//		Handling the event: TraceEventArrivedXXX must be very fast.  It is constrained by the speed
	//		at which the unmanaged code can transfer data to the Managed Code.
	/// </remarks>
	/// </summary>
	public class VisaSiclDataUnpacker : IEventDataUnpacker
	{
		/// <summary>
		/// Created in the constructor and handed to VisaSiclData.StringResource, so every
		/// VisaSiclData built afterwards shares this one manager for its display strings.
		/// </summary>
		private ResourceManager	m_rm;

		/// <summary>
		///  Type name for this object.  Any IoMonitor plugin that implements the IEventDataUnpacker
		///  interface has its own TypeName.  Within IoMonitor context, it is a way of identifying
		///  any IEventDataUnpacker object.  If there are two IEventDataUnpacker objects, their TypeNames
		///  must be different in order to identify one from the other.
		/// </summary>
		private string	m_typeName = "Agilent-VISA-SICL";

		/// <summary>
		// Supported file types that can be added to the IoMonitor to unpack event data
		/// stored in log file.  An IoMonitor plugin can implement multiple IEventDataUnpacker
		/// interface objects.  But only one can be specified by the user.
		/// This instance of the IEventDataUnpacker (VisaSicalDataUnpacker) only supports
		///    stream type = XML
		/// </summary>
		private string[]	m_supportedStreamTypes = new string[] { "XML" };

		/// <summary>
		/// Names of software subsystems that this Unpacker supports.  
		/// </summary>
		private string[]	m_supportedLayers = new string[] { "VisaCom", "Agilent VISA", "Agilent SICL Top", "Agilent SICL Bottom" };

		/// <summary>
		/// Counterpart to m_supportedLayers but identifies layers by their ultimately
		/// determined ordinal.  While in this instance it isn't really necessary for
		/// tracking VISA and SICL, it is at least a way of illustrating by example how
		/// it might be useful to move information like "MyId" from the Unpacker layer to
		/// the IEventData layer.
		/// </summary>
		private int[]		m_supportedLayerIDs = new int[] { 4, 8, 16, 32 };
	    /// <summary>
	    /// The only ordinal HandleLayer(int) accepts. It is not one of m_supportedLayerIDs, and
	    /// AddSupportedLayerID never changes it, so adding IDs does not widen what HandleLayer(int)
	    /// answers true for.
	    /// </summary>
	    private int m_myId = 1;

		/// <summary>
		/// These are intended for passing to IoMonitor help subsystem so that Help buttons
		/// can be responsive.  They are passed through the IoMonitor using pass-through calls.
		/// </summary>
		private string[]	m_helpAvailableLayers = new string[] { "VISA", "SICL" };
		/// <summary>
		/// Parallel to m_helpAvailableLayers: index 0 is "VISA" with prefix "Visa" and suffix
		/// ".htm", index 1 is "SICL" with "Sicl" and ".htm". Changing the length or order of one
		/// array means changing all of them.
		/// </summary>
		private string[]	m_helpTopicPrefixes = new string[] { "Visa", "Sicl" };
		private string[]	m_helpTopicSuffixes = new string[] { ".htm", ".htm" };
		/// <summary>
		/// Sized to match m_helpAvailableLayers; the constructor fills both slots.
		/// </summary>
		private string[]	m_helpFilePaths = new string[2];
		/// <summary>
		/// Starts empty so the property never returns null, even if it is read before the
		/// constructor has run.
		/// </summary>
		private ContextHelpInfo[] m_dynamicHelpInfo = new ContextHelpInfo[0];


		// This is used internally during unpacking in order to tell IoMonitor translation objects
		// what kind of file to create.  This unique file type can contain metadata
		// about the main file to be processed by this Unpacking Engine.  It can also be used
		// to return type info given an Agilent Trace Event File.
		public class StreamDumperLookUpTable : System.Collections.Hashtable {
			/// <summary>
			/// Keys are Stream object references. Hashtable compares them with the stream's own
			/// Equals, which for a plain Stream is reference identity, so a lookup needs the same
			/// instance that was added.
			/// </summary>
			public StreamDumperLookUpTable() :base() {
			}
			/// <summary>
			/// Hashtable.Add throws ArgumentException if this stream is already registered; remove
			/// the old entry before registering a new dumper for it.
			/// </summary>
			public void AddItem(Stream stream, IStreamDumper streamDumper) {
				base.Add(stream, streamDumper);
			}
			/// <summary>
			/// Returns null when the stream was never added, so callers must test the result before
			/// using it.
			/// </summary>
			public IStreamDumper LookUpItem(Stream stream) {
				return (IStreamDumper)this[stream];
			}
			/// <summary>
			/// Returns false rather than throwing when the stream is not present, so removing twice
			/// is harmless.
			/// </summary>
			public bool RemoveItem(Stream stream) {
				bool rc = this.ContainsKey(stream);
				if (rc)
					this.Remove(stream);
				return rc;
			}
		}
		// Register dumper here.  Other info can be stuffed in here to allow us to associate
		// other file types with this table.  
		private StreamDumperLookUpTable m_xmlDumpers = new VisaSiclDataUnpacker.StreamDumperLookUpTable();

		/// <summary>
		/// Constructor for VISA/SICL unpacker object.
		/// </summary>
		public VisaSiclDataUnpacker()
		{
			// Let the IVI event sources be identified in this way.
			HandleLayer("VISA");
			// These calls only test membership and their results are thrown away; they add
			// nothing. With the initial list all three return false, because "VISA" and "SICL"
			// alone do not equal any full layer name.
			HandleLayer("SICL");
			HandleLayer("Tulip");

			// Fixed absolute paths. The host is expected to disable help for a layer whose path
			// does not exist on the machine.
			m_helpFilePaths[0] = @"C:\Swoosh\prototypes\IoMonitor\Helptest\visa.chm";
			m_helpFilePaths[1] = @"C:\Swoosh\prototypes\IoMonitor\Helptest\sicl.chm";
			// Replaces the empty array from the field initializer with one entry per help layer,
			// built from the same values as the parallel arrays.
			m_dynamicHelpInfo = new ContextHelpInfo[2];
			m_dynamicHelpInfo[0] = new ContextHelpInfo("VISA", "Visa", ".htm", m_helpFilePaths[0]);
			m_dynamicHelpInfo[1] = new ContextHelpInfo("SICL", "Sicl", ".htm", m_helpFilePaths[1]);

			// Setup my resource manager.
			string rmName = typeof(AgilentTraceEvent).Namespace;
			// Produces "<namespace of AgilentTraceEvent>.IOMonitorStrings"; this must match the
			// name of the embedded .resources file in this assembly, or string lookups fail at
			// runtime.
			rmName += ".IOMonitorStrings";
			m_rm = new ResourceManager(rmName, this.GetType().Assembly);
			VisaSiclData.StringResource = m_rm;
		}

		/// <summary>
		/// Adds to the supported layer list.
		/// IEventDataUnpacker interface
		/// </summary>
		/// <param name="layerName">Layer name to add.</param>
		/// <returns>true if the add succeeds.</returns>
		public bool AddSupportedLayer(string layerName) {
			// Compares case-insensitively, so "agilent visa" counts as a duplicate of "Agilent
			// VISA" and is not added.
			bool exists = false;
			// Loop through supported layers.
			foreach (string str in m_supportedLayers) {
				// Do a case insensitive comparison of the layer names.
				if(String.Compare(str,layerName,true) == 0){
					// Match found, exit the loop.
					exists = true;
					break;
				}
			}
			// If match was not found, add the new layer.
			if(!exists) {
				// Grows the array by one and copies. The getter hands out the array reference, so
				// anyone holding the old array will not see the new layer.
				string[] newarr = new string[m_supportedLayers.Length+1];
				m_supportedLayers.CopyTo(newarr,0);
				newarr[newarr.Length-1] = layerName;
				m_supportedLayers = newarr;
			}
			// True only when a new name was appended; false means the name was already present.
			return !exists;
		}

		/// <summary>
		/// Adds to the supported layer ID list.
		/// IEventDataUnpacker interface
		/// </summary>
		/// <param name="layerID">Layer ID to add.</param>
		/// <returns>true if the add succeeds.</returns>
		public bool AddSupportedLayerID(int layerID) {
			// Copy the array and add the item.
			int newsize = m_supportedLayerIDs.Length+1;
			// Unlike AddSupportedLayer there is no duplicate check, so the same ID can be appended
			// any number of times and this always returns true.
			int[] newarr = new int[newsize];
			m_supportedLayerIDs.CopyTo(newarr,0);
			newarr[newsize-1] = layerID;
			m_supportedLayerIDs = newarr;
			return true;
		}

		/// <summary>
		///  Type name for this object.  Any IoMonitor plugin that implements the IEventDataUnpacker
		///  interface has its own TypeName.  Within IoMonitor context, it is a way of identifying
		///  any IEventDataUnpacker object.  If there are two IEventDataUnpacker objects, their TypeNames
		///  must be different in order to identify one from the other.
		///  IEventDataUnpacker interface
		/// </summary>
		public string TypeName{
			get { return m_typeName; }
		}

		/// <summary>
		/// Process the specified layer name to determine whether this
		/// event factory is able to process it.
		/// </summary>
		/// <param name="layerName"></param>
		/// <returns></returns>
		public bool HandleLayer(string layerName) {
			bool handlelayer = false;
			foreach(string tempStr in m_supportedLayers) {
				// Case-insensitive. A null layerName matches no entry and gives false; it does not
				// throw.
				if(String.Compare(layerName, tempStr, true) == 0) {
					handlelayer = true;
					break;
				}
			}
			return handlelayer;
		}

		/// <summary>
		/// Array of strings of layer identifiers.  This is used by the unknown event factory
		/// to know which plugin can deal with an unknown event in a message from a loader.
		/// IEventDataUnpacker interface
		/// </summary>
		public string[] SupportedLayers{
			get {
				// Returns the live array, so a caller can overwrite entries; AddSupportedLayer
				// replaces the array rather than changing it in place.
				return m_supportedLayers;
			}
		}

		/// <summary>
		/// Array of ordinal identifiers.
		/// IEventDataUnpacker interface
		/// </summary>
		public int[] SupportedLayerIDs{
			get {
				return m_supportedLayerIDs;
			}
		}

		/// <summary>
		/// Process the specified ordinal to determine whether this
		/// event factory is able to process it.  The ordinal may have come from
		/// IviEventInfo structure.
		/// </summary>
		/// <param name="ordinal"></param>
		/// <returns></returns>
		public bool HandleLayer(int ordinal) {
			// Tests only m_myId (1), not m_supportedLayerIDs; for example, ordinal 4 returns
			// false.
			return (ordinal == m_myId);
		}
		
		/// <summary>
		/// Array of strings of stream types to be processed using this unpacker/dumper.
		/// IEventDataUnpacker interface
		/// </summary>
		public string[] SupportedStreamTypes {
			get {
				return m_supportedStreamTypes;
			}
		}

		/// <summary>
		/// Process the specified input filetype identifier to determine whether this
		/// event factory is able to process it.
		/// </summary>
		/// <param name="streamType"></param>
		/// <returns></returns>
		public bool HandleInputStreamType(string streamType) {
			bool rc = false;
			foreach (string str in m_supportedStreamTypes) {
				// Case-insensitive, so "xml" is accepted. The loop keeps going after a match,
				// which does not change the result.
				if (String.Compare(streamType, str, true) == 0) {
					rc = true;
				}
			}
			return rc;
		}

		/// <summary>
		/// Process the specified output filetype identifier to determine whether this
		/// event factory is able to process it.
		/// </summary>
		/// <param name="streamType"></param>
		/// <returns></returns>
		public bool HandleOutputStreamType(string streamType) {
			bool rc = false;
			foreach (string str in m_supportedStreamTypes) {
				// Uses the same list as the input check, so every readable type is also writable.
				if (String.Compare(streamType, str, true) == 0) {
					rc = true;
				}
			}
			return rc;
		}
		
		/// <summary>
		/// Layer names that help is available for.  These later identify topics passed
		/// to the Windows help  system that allow us to use VISA/ADE api help.
		/// IEventDataUnpacker interface
		/// </summary>
		public string[] HelpAvailableLayers{
			get { return m_helpAvailableLayers; }
		}

		/// <summary>
		/// For constructing Topic name for Html Help file:
		/// Topic Prefixes will match against HelpAvailableLayers
		///  "DLL_API_Name.h" + Suffix, such as:
		///  e.g.  "VISA" corresponds to "VpiRd.h"
		///        "IO" corresponds to "IOVpiRd.h"
		///  IEventDataUnpacker interface
		/// </summary>
		public string[] HelpTopicPrefixes{
			get { return m_helpTopicPrefixes; }
		}

		/// <summary>
		/// For constructing Topic name for Html Help file:
		///  "DLL_API_Name.h" + Suffix, such as:
		///  e.g.  "VISA" corresponds to "VpiRd.h"
		///        "IO" corresponds to "IOVpiRd.h"
		///  IEventDataUnpacker interface
		/// </summary>
		public string[] HelpTopicSuffixes{
			get { return m_helpTopicSuffixes; }
		}

		/// <summary>
		/// Gives a list of directories corresponding to layers which
		/// support help.  The client of this object should answer
		/// <irTrue/> if the corresponding directory exists.  If
		/// <irFalse/>, the application (IoMonitor) will disable
		/// the help button for events from such a layer.
		/// </summary>
		/// <value>An array of <irString/> containing directories.  The array
		/// is parallel to the array from <irCodeRef IEventDataUnpacker.HelpAvailableLayers/> .
		/// IEventDataUnpacker interface
		/// </value>
		public string[] HelpFilePaths {
			get {
				return m_helpFilePaths;
			}
		}

		/// <summary>
		/// Parallel to HelpAvailableLayers, with one ContextHelpInfo per help layer.
		/// </summary>
		public ContextHelpInfo[] DynamicHelpInfoArray {
			get {
				return m_dynamicHelpInfo;
			}
		}
		/// <summary>
		/// Unpack the raw data for an event.
		/// This version is called when data is being read from tracing facilities.
		/// Because the timing of trace events is so tight, avoid any time-intensize operations here.
		/// <param name="description">An asciiz description of event being passed.</param>
		/// <param name="eventData">The event tracing data.  Each subsystem has its own data format.</param>
		/// <param name="ieInfo">Event nfo structure for instrument ID, thread ID, and so forth.</param>
		/// <param name="layer">Is overridden.</param>
		/// </summary> 
		/// <returns>an instance of the factory/encapsulated event.</returns>
		public IEventData UnpackEventData(string description, Array eventData, IviEventInfo ieInfo, string layer) {
			// Runs on the live trace path and is called once per event, so any work added here
			// slows event delivery.
			return new VisaSiclData(description, eventData, ieInfo, layer);
		}

		/// <summary>
		/// Unpack XML data for an event.
		/// IEventDataUnpacker interface
		/// </summary> 
		/// <param name="method">XMl method element.</param>
		/// <param name="parms">XML parameter list element</param>
		/// <param name="eventSource">Software subsystem to tag.  May not be used.</param>
		/// <returns>an IEventData type derived instance of the factory/encapsulated event.</returns>
		public IEventData UnpackEventData(XmlElement method, XmlNodeList parms, string eventSource) {
			return new VisaSiclData(method, parms, eventSource);
		}

		/// <summary>
		/// Private and not called anywhere in this class.
		/// </summary>
		private VisaSiclData Unpack(Array eventData, string layer) {
			VisaSiclData ied = new VisaSiclData(eventData, layer);
			return ied;
		}
	}
}
