using System;
using System.Xml;
using System.Xml.Schema;
using System.Diagnostics;
using System.Runtime.InteropServices;	// For IntPtr.

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// The core object for I/O tracking that supports VISA and SICL.
	/// </summary>
	public interface IEventData
	{
		string TypeName{
			get;
		}

		string LayerName {
			get;
		}

		string SupportedLayer
		{
			get;
		}

		int SupportedLayerID{
			get;
		}

		/// <summary>
		/// One string per display column; the same field positions are used as the fieldIndex in
		/// FieldMatch.
		/// </summary>
		string[] ListViewItem {
			get;
		}

		bool IsEntryEvent { 
			get; 
		}

		bool IsExitEvent { 
			get; 
		}

		TimeStamp EventTimeStamp {
			get;
		}

		/// <summary>
		/// Get event type of data.
		/// <value>Event type from TraceEventType enum</value>
		/// </summary>
		TraceEventType TraceEventType {
			get;
		}

		/// <summary>
		/// Get/set if this event data has been merged with another and possibly changed.
		/// </summary>
		bool IsMergedData {
			get;
			// Settable so Merge can mark the result and DumpToXml(writer, true) can undo the merge
			// annotation.
			set;
		}

		/// <summary>
		/// Get error value.
		/// </summary>
		int ErrorValue { get; }

		/// <summary>
		/// Get warning level value.
		/// </summary>
		int WarningLevel { get; }

		/// <summary>
		/// If TRUE then this data object isn't encapsulating enough raw data to display properly.
		/// </summary>
		bool IsEmpty { get; }

		/// <summary>
		/// Get prefix to use for help topic for this item.
		/// </summary>
		string HelpPrefix { get;}

		/// <summary>
		/// Get if this event createss event data that has help
		/// </summary>
		bool SupportHelp { get; }

		/// <summary>
		/// Returns DLL api name for help display.
		/// </summary>
		string ApiName {
			get;
		}

		/// <summary>
		/// Compare the event times of this against another and return 
		/// -1 if this happens before the other argument.
		/// 0 if this happens at the same time as the other argument.
		/// 1 if this happens after the other argument..
		/// </summary>
		/// <returns>-1,0, or 1</returns>
		int CompareEventTime(IEventData ied);

		/// <summary>
		/// Dump this object to XML string.
		/// </summary>
		/// <param name="writer">XmlTextWriter object that can output to any destnation</param>
		/// <param name="undoMerge">if true, undo event merge annotation</param>
		/// <returns>True if success</returns>
		bool DumpToXml(XmlTextWriter writer);
		/// <summary>
		/// undoMerge set to true writes the event without its merge annotation.
		/// </summary>
		bool DumpToXml(XmlTextWriter writer, bool undoMerge);

		bool SupportHelpFor(string layerName);

		bool SupportsOneOfLayers(String[] layerNames);

		string GetApiDetailTitleString();

		/// <summary>
		/// Return strings of information on the event parameters.
		/// The caller should decide which string elements to show
		/// in a tree view or other control.  More to come.
		/// </summary>
		/// <returns>Array containing list of parameter[string1].</returns>
		string[][] GetParamEntries(ref bool[] hasmoredata);

		string GetParamValueText(int paramPos);

		int GetParamBufferCountMap(int paramPos);

		string[][] GetParamValueList(int paramPos, ref string[] columnHeaderText);

		/// <summary>
		/// whichbuffer picks one buffer when GetParamBufferCountMap reports more than one for that
		/// parameter.
		/// </summary>
		string[][] GetParamValueList(int paramPos, ref string[] columnHeaderText, int whichbuffer);

		/// <summary>
		/// If the search string is equal to some portion of the field of the object,
		/// return true.
		/// </summary>
		/// <param name="fieldIndex"></param>
		/// <param name="searchString"></param>
		/// <returns></returns>
		bool FieldMatch(int fieldIndex, string searchString);

		/// <summary>
		/// Get the fields, given specific input string.
		/// </summary>
		/// <returns>Array of data fields</returns>
		string[] GetPrintData();

		/// <summary>
		/// The ied is an exit event object, and this object is the enter event object.
		/// </summary>
		/// <param name="ed"></param>
		/// <returns></returns>
		bool IsEnterEventFor(IEventData ed);

		/// <summary>
		/// Merge the argument event into this event.
		/// </summary>
		/// <param name="ed"></param>
		/// <returns></returns>
		bool Merge(IEventData ed);
	}
}
