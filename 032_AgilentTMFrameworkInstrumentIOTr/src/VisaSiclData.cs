namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Xml;
	using System.Resources;
	/// <summary>
	/// VisaSiclData encapsulates the event data associated with a SICL or VISA method.
	/// SICL or VISA method data consists of one Enter event and one optional Exit event.
	/// </summary>
	public class VisaSiclData : IEventData
	{	
		//
		// member data
		//		
		// character shown in place of bytes that cannot be printed
		private const char UnprintingChar			= '.';
		// XML element name of a merged method
		private const string MethodComplete			= "Method_Complete";
		private static ResourceManager m_rm;
		string	m_typeName					= "VISA:SICL:Tulip";
		AgilentTraceEvent m_agilentTraceEvent;
		// XML element type name
		string	m_xmlElmTypeName				= null;
		// VISA or SICL
		string	m_layerName					= null;
		// process ID
		uint	m_processID					= 0;
		// thread ID
		uint	m_threadID					= 0;
		// program name
		string	m_programName				= null;
		// API name
		string	m_apiName					= null;
		// number of parameters actually declared in the SICL/VISA function
		int		m_paramCount				= 0;
		// number of parameters found in the event
		int		m_actualParamCount			= 0;
		// device name(clientname) on which the method is
		// 		performed.
		string	m_devName					= null;
		/// <summary>
		/// -1 marks a value that was never unpacked. Unpacking resets it to 0, and only an elapsed
		/// attribute can make it positive.
		/// </summary>
		long	m_elapsedTime				= -1;
		double	m_elapsedShowTime			= 0;
		string	m_elapsedNS					= "";
		sbyte	m_warningLevel				= 0;
		int		m_returnStatus				= 0;
		// symbolic status value - set in merge if out param exists that 
		//  can be converted to a symbolic name
		string  m_symStatusName             = null;
		// whether or not this event has hresult attribute. 
		// We only show hresult in the detail when it is exist.
		bool m_hasHresult = false;
		// result code returned by method call.
		// Zero means success.
		// Non-zero means failure.
		int m_hResult					    = 0;
		TimeStamp m_timeStamp					= null;
		string m_timeStampString				= "";
		string m_showTimeString					= "";
		int m_hashNumber						= 0;
		// iff there is an array in/out parameter that can have
		// multiple buffer values, set to true (especially for CPO)
		internal bool m_hasBuffer				= false;
		public VisaSiclParamCollection m_params = null;
		// if this is a merged data, m_merged set to be true
		private bool m_merged					= false;
		public VisaSiclParamCollection m_exitParams = null;
		// if there is not enough information in the ieInfo and eventData,
		// let this event data empty, will be discarded in Unpack UnpackMethod method.
		private bool m_isEmpty					= false;
		VisaSiclData m_exitEventData            = null;

		/// <summary>
		/// constants define the parameter position in the entry and exit parameter list
		/// </summary>
		public class ParmConst
		{
			/// <summary>
			/// These indexes select the entry (0) or exit (1) side in the whichBuffer and in/out
			/// arguments.
			/// </summary>
			public const int EnterParmIndex     = 0;
			public const int ExitParmIndex      = 1;
		}

		/// <summary>
		/// Empty constructor.
		/// </summary>
		public VisaSiclData() 
		{
			// The parameter collection is created first because adding parameters writes
			// m_hasBuffer back to this object.
			m_params = new VisaSiclParamCollection(this);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="eventData">
		///  passed in array representing event data for a SICL or VISA method call.
		///  The first entry is VisaSiclData.
		///  The second is the method xml.
		///  The third...N+3 entries are the parameter xml.
		/// </param>
		/// <param name="layer"> indicating which layer (VISA or SICL) that sends the trace event containing data.</param>
		public VisaSiclData(System.Array eventData, string layer) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="description">Xml file describes the method</param>
		/// <param name="eventData">
		///  passed in array representing event data for a SICL or VISA method call.
		/// </param>
		/// <param name="ieInfo">  the iviEventInfo that provides information about the event, e.g. its type </param>
		/// <param name="layer"> layer that sends the trace event containing this data.</param>
		public VisaSiclData(string description, System.Array eventData, IviEventInfo ieInfo, string layer)
		{
			m_params = new VisaSiclParamCollection(this);
			Unpack(description, eventData, ieInfo, layer);
			m_hashNumber = ComputeHashNumber();
		}

		#region XML Constructor
		/// <summary>
		/// Constructor. create the instance from a xml representation of a collection event.
		/// </summary>
		/// <param name="method">the xml element represents the collection event</param>
		/// <param name="parms">the parameter collection of the method call</param>
		/// <param name="eventSource"> layer that the data matches, e.g. "Agilent VISA" indicates that this is a win32 VISA call. </param>
		public VisaSiclData(XmlElement method, XmlNodeList parms, string eventSource)
		{ 
			m_params = new VisaSiclParamCollection(this);
			Unpack(method, parms, eventSource);
		}
		#endregion

		public static ResourceManager StringResource
		{
			set { m_rm = value; }
		}

		/// <summary>
		/// Data collector type
		/// </summary>
		public string TypeName{ get{ return m_typeName; } }

		/// <summary>
		/// The layer that send the trace event containing this data object,
		/// eg. VISA, SICL
		/// </summary>
		public string LayerName{ get{ return m_layerName; } }

		/// <summary>
		/// The return status of the method in CLIPS 
		/// </summary>
		public int ReturnStatus
		{
			get{ return m_returnStatus; }
			set{ m_returnStatus = value; }
		}

		// time stamp 
		public TimeStamp EventTimeStamp{ get{ return m_timeStamp; } }
		// the package/layer that the event data supports. 
		public string SupportedLayer { get { return m_layerName; } }
		// the sub-layer id in the package/layer
		public int SupportedLayerID { get {	return 0; } }


		/// <summary>
		/// Dump contents to an open xml file.
		///
		/// implement the method from IEventData interface.
		/// </summary>
		/// <param name="writer">writer opened on the xml file</param>
		public bool DumpToXml(XmlTextWriter writer)
		{
			return DumpToXml(writer, false);
		}

		/// <summary>
		/// Dump contents to an open xml file. specify is we undomerge this method. if we undomerge this method,
		/// the entry and exit data will be dumped seperately.
		///
		/// implement the method from IEventData interface.
		/// </summary>
		/// <param name="writer">writer opened on the xml file</param>
		/// <param name="undoMerge">specify if want to undoMerge this method or not </param>
		public bool DumpToXml(XmlTextWriter writer, bool undoMerge)
		{
			VisaSiclData undoMergedEvent = null;
			bool result = true;
			undoMergedEvent = this;
			
			if (undoMerge && (m_exitEventData != null))
			{
				undoMergedEvent = m_exitEventData;
			}
		
			try
			{
				String typeName = undoMergedEvent.m_xmlElmTypeName;
				int inOrOut = 0; /* 0 is entry, 1 is exit */
				// When written whole, a merged event becomes one Method_Complete element. When
				// undoMerge is set and exit data exists, the exit event's own element name is
				// written instead.
				if (undoMergedEvent.m_merged && !undoMerge)
				{
					typeName = MethodComplete;
				}
				else if (undoMergedEvent.IsExitEvent)
				{
					inOrOut = 1;
				}

				writer.WriteStartElement(typeName);
				// These header attributes are always taken from this instance. Only the element
				// name, HRESULT presence, ElapsedNS and the parameter list come from the chosen
				// event.
				writer.WriteAttributeString("TraceSource", m_layerName);
				writer.WriteAttributeString("MethodName", m_apiName);
				writer.WriteAttributeString("Timestamp", m_showTimeString);
				writer.WriteAttributeString("AppName", m_programName);
				writer.WriteAttributeString("ThreadID", m_threadID.ToString());
				writer.WriteAttributeString("ProcessID", m_processID.ToString());
				writer.WriteAttributeString("Address", m_devName);
				writer.WriteAttributeString("ParamCount", m_paramCount.ToString());
				// HRESULT is written only when a non-zero value was read, so a zero HRESULT is
				// dropped on the round trip.
				if (undoMergedEvent.m_hasHresult)
				{
					writer.WriteAttributeString("HRESULT", m_hResult.ToString());
				}
	
				// Only merged or exit events carry a time, since an entry event has no elapsed
				// time yet.
				if (undoMergedEvent.IsMergedData || undoMergedEvent.IsExitEvent)
				{
					writer.WriteAttributeString("ElapsedNS", undoMergedEvent.m_elapsedNS);
				}
				foreach (VisaSiclParam vsp in undoMergedEvent.m_params)
				{
					writer.WriteStartElement("Parameter");
					// Out parameters record their exit-side type. For array data the type is
					// written with an "array_" prefix, which GetParamValues strips again on
					// reload.
					string typeS = vsp.OriginalParamType(0);
					if (vsp.IsOutParam)
					{
						typeS = vsp.OriginalParamType(1);
					}
					writer.WriteAttributeString("Name", vsp.ParamName);			
					writer.WriteAttributeString("RetVal",  vsp.HasReturnValue.ToString());
					writer.WriteAttributeString("InParam",  vsp.IsInParam.ToString());
					writer.WriteAttributeString("OutParam",  vsp.IsOutParam.ToString());
					writer.WriteAttributeString("ParamType", typeS);
					DumpDataToXml(vsp, writer, inOrOut);

					writer.WriteEndElement();
				}
			
				writer.WriteEndElement();
				writer.Flush();
			}
			catch
			{
				result = false;
			}
			return result;
		}

		private bool DumpDataToXml(VisaSiclParam vsp, XmlTextWriter writer, int inOrOut)
		{
			bool result = true;
			// An in/out parameter is wrapped in InValue and OutValue children. This is the form
			// the XmlElement constructor of VisaSiclParam looks for on its first child.
			if (vsp.IsInParam && vsp.IsOutParam)
			{
				writer.WriteStartElement("InValue");
				result = DumpInOrOutDataToXml(vsp, writer, 0);			
				writer.WriteEndElement();
				writer.WriteStartElement("OutValue");
				result = DumpInOrOutDataToXml(vsp, writer, 1);			
				writer.WriteEndElement();
				writer.Flush();
			}
			else
			{
				result = DumpInOrOutDataToXml(vsp, writer, inOrOut);
			}
			return result;
		}
		
		private bool DumpInOrOutDataToXml(VisaSiclParam vsp, XmlTextWriter writer, int inOrOut)
		{
			bool result = true;
			// Array data is written either as one BinHexValue element or as one Element per stored
			// value. A value array that is null or empty writes nothing.
			if (vsp.m_hasArrayData)
			{
				if (vsp.m_hasBinHexData)
				{
					writer.WriteStartElement("Element");
					writer.WriteAttributeString("BinHexValue", (vsp.IsInParam && vsp.IsOutParam) ? vsp.GetBinHexData(inOrOut) : vsp.BinHexValue);
					writer.WriteEndElement();
				}
				else
				{
					string[] aStr = vsp.ArrayData;
					if (m_merged && vsp.IsOutParam && !vsp.IsInParam)
					{
						aStr = vsp.GetArrayData(1);
					}
					if (aStr != null && aStr.Length > 0 )
					{
						foreach (string i in aStr)
						{
							writer.WriteStartElement("Element");
							writer.WriteAttributeString("Value", i);
							writer.WriteEndElement();
						}
					}
				}
			}
			else
			{
				writer.WriteStartElement("Element");
				string pvs = vsp.ParamValueString(inOrOut);
				// In a merged call a return value writes the parsed m_retVal, an in-only parameter
				// writes its entry value, an in/out parameter writes the requested side, and an
				// out-only parameter writes its exit value.
				if (m_merged)
				{
					if (vsp.IsOutParam && vsp.HasReturnValue)
					{
						pvs = vsp.m_retVal.ToString();
					}
					else if (vsp.IsInParam)
					{
						pvs = vsp.ParamValueString(vsp.IsOutParam ? inOrOut : 0);
					}
					else
					{
						pvs = vsp.ParamValueString(1);
					}
				}
				else
				{
					if (vsp.IsOutParam && vsp.HasReturnValue)
					{
						pvs = vsp.m_retVal.ToString();
					}
				}
				writer.WriteAttributeString("Value", pvs);
				writer.WriteEndElement();
			}
			writer.Flush();
			return result;
		}

		/// <summary>
		/// Determine whether the data matches one of indicated layers
		/// </summary>
		/// <param name="layerNames">array of layer names to test for</param>
		/// <returns>
		///	true iff the layer name of the data equals one of these layers,
		///	ignoring case.
		///
		/// implement the method from IEventData interface.
		///	</returns>
		public bool SupportsOneOfLayers(string[] layerNames)
		{
			bool bResult = false;
			foreach(string i in layerNames)
			{
				if (i.ToLower().Equals(m_layerName.ToLower()))
				{
					bResult = true;
					break;
				}
			}
			return bResult;
		}

		/// <summary>
		///	An array of substrings representing the data associated with this data object.
		/// 
		/// The strings can be placed in a view of some kind
		/// (eg; in a listview window in a collection viewer.)
		/// A sub-element must be added for each column of the list view
		/// (the list view keeps track of the number of columns)
		/// 
		/// The order of the elements in the string is the order that they
		/// appear as columns in the list. For example the third element
		/// in the string list appears in the third column.
		/// </summary>
		/// <returns> Array of strings containing information about this data. </returns>
		///	
		/// used for VisaCollection.cs and SICLCollection.cs
		public string[] ListViewItem
		{
			get
			{
				string [] lvItems = new string[8];
				lvItems[0] = m_showTimeString;
				lvItems[1] = m_programName;
				lvItems[2] = m_devName;

				char[] separator = new char[1];
				separator[0] = ' ';
				// The layer name is split into at most three words. When there is a third word,
				// "top" (ignoring case) is shown as "SICL" and anything else as "SICL Detail".
				string[] fields = m_layerName.Trim().Split(separator, 3);
				if (fields.Length == 3)
				{
					if (string.Compare(fields[2], "top", true) == 0)
					{
						// Top layer in any language will be just SICL only
						lvItems[3] = "SICL";
					}
					else
					{
						// must be detail!
						lvItems[3] = "SICL Detail";
					}
				}
				else
				{
					// no replacement - MUST be for win32 visa and win32 visacom
					lvItems[3] = m_layerName;
				}
				lvItems[4] = m_apiName;
				lvItems[5] = "";
				
				if(m_hasBuffer)
				{
					lvItems[5] = m_params.GetFirstBuffer();
				}
				
				// A positive elapsed time means exit data was read. Otherwise status shows "--"
				// and time shows "0".
				if(m_elapsedTime > 0)
				{
					// Only the "Agilent VISA" layer (ignoring case) gets symbolic status names.
					// Other layers show the number.
					if (String.Compare(m_layerName, "Agilent VISA", true) == 0)
					{
						lvItems[6] = convertVisaStatusToString(m_params.ReturnValue);
					}
					else
					{
						lvItems[6] = m_params.ReturnValue.ToString();
					}
					// The elapsed time is already in milliseconds and is shown with 3 decimals,
					// for example 2.5 becomes "2.500".
					lvItems[7] = m_elapsedShowTime.ToString("F3");
				}
				else
				{
					lvItems[6] = "--";
					lvItems[7] = 0.ToString("D");
				}
				
				return lvItems;
			}
		}


		/// <summary>
		/// The MIA concept of the trace event type of this IEventData.
		/// </summary>
		public TraceEventType TraceEventType
		{
			get
			{
				switch (m_agilentTraceEvent)
				{
					case AgilentTraceEvent.MethodEntry:
						return Agilent.TMFramework.InstrumentIO.Tracing.TraceEventType.EnterEvent;
					case AgilentTraceEvent.MethodExit:
						return Agilent.TMFramework.InstrumentIO.Tracing.TraceEventType.ExitEvent;
					case AgilentTraceEvent.MethodError:
						return Agilent.TMFramework.InstrumentIO.Tracing.TraceEventType.ErrorEvent;
					case AgilentTraceEvent.MethodComplete:
						return Agilent.TMFramework.InstrumentIO.Tracing.TraceEventType.CompleteEvent;
					default :
						return Agilent.TMFramework.InstrumentIO.Tracing.TraceEventType.OtherEvent;
				}
			}
		}

		/// <summary>
		/// Whether this event is a "Enter" event kind of event.
		/// </summary>
		public bool IsEntryEvent
		{
			get { return m_agilentTraceEvent == AgilentTraceEvent.MethodEntry; }
		}

		/// <summary>
		/// Whether this event is a"Exit" event kind of event.
		/// </summary>
		public bool IsExitEvent
		{
			get { return (m_agilentTraceEvent == AgilentTraceEvent.MethodExit) || (m_agilentTraceEvent == AgilentTraceEvent.MethodError); }
		}

		/// <summary>
		/// Whether the data is merged.
		/// </summary>
		public bool IsMergedData
		{
			get { return m_merged; }
			set { m_merged = value; }
		}
						
		/// <summary>
		/// What to show in the err std column in the IOMonitor GUI.
		/// Needed because the Visa sicl tulip data has a field "HRESULT",
		/// which is the C based win 32 style return value. A return value 
		/// of zero or greater is success. A negative value indicates failure.
		/// </summary>
		public int ErrorValue
		{
			get
			{
				// For these two layers a non-negative HRESULT counts as success and reports 0.
				// Other layers report the raw value, so any non-zero value shows.
				if (m_layerName.ToLower().Trim() == "visacom" ||
					m_layerName.ToLower().Trim() == "agilent visa")
				{
					if (m_hResult >= 0)
					{
						return 0;
					}
					else
					{
						return m_hResult;
					}
				}
				else
				{
					return m_hResult;
				}
			}
		}
			
		/// <summary>
		/// Warning status of this event. By default, it is 0.
		/// </summary>
		public int WarningLevel
		{
			get { return m_warningLevel; }
		}

		/// <summary>
		/// Whether this event is empty.
		/// </summary>
		public bool IsEmpty
		{
			get { return m_isEmpty; }
		}

		/// <summary>
		/// Return the prefix contained in this event
		/// </summary>
		public string HelpPrefix
		{
			get { return m_layerName; }
		}

		/// <summary>
		/// Will this event support the help for the layer
		/// </summary>
		public bool SupportHelpFor(string layerName)
		{
			bool result = false;
			if (string.Compare(layerName, "SICL", true) == 0 || string.Compare(layerName, "VISA", true) == 0)
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Will this event support the help
		/// </summary>
		public bool SupportHelp
		{
			get
			{
				bool result = false;
				if (string.Compare(m_layerName, "SICL", true) == 0 || string.Compare(m_layerName, "VISA", true) == 0)
				{
					result = true;
				}
				else if (m_layerName.IndexOf("SICL") >= 0 || m_layerName.IndexOf("VISA") >= 0)
				{
					result = true;
				}
				return result;
			}
		}

		/// <summary>
		/// Get the API name of this event
		/// </summary>
		public string ApiName
		{
			get { return m_apiName; }
		}

		/// <summary>
		/// Used by VisaSiclDetail.
		/// </summary>
		public string GetApiDetailTitleString()
		{
			string apiDetailTitleString;
			apiDetailTitleString = m_apiName + m_rm.GetString("VisaSicl_SeparatorDash") + 
				m_rm.GetString("VisaSicl_ApiTitleProcID") + " " + m_processID.ToString() + 
				m_rm.GetString("VisaSicl_SeparatorSemiColon") +
				m_rm.GetString("VisaSicl_ApiTitleThreadID") + " " + m_threadID.ToString();

			return apiDetailTitleString;
		}


		/// <summary>
		/// Gets array of parameter entries for the detail view associated with this item.
		///   Array of entries : Name, TypeName, Value
		///	Used for VisaSiclDetail.cs 
		/// </summary>
		public string[][]	GetParamEntries(ref bool[] hasmoredata)
		{
			string[][] paramEntries = new string[m_params.Count][];
			hasmoredata = new bool [m_params.Count];
			int j = 0;
			foreach(VisaSiclParam vsp in m_params)
			{
				hasmoredata[j] = vsp.HasMoreData;
				paramEntries[j] = new string[3];
				paramEntries[j][0] = vsp.ParamName;
				paramEntries[j][1] = vsp.ParamTypeName;
				string pv1 = vsp.ParamValueString(0);
				string pv2 = vsp.ParamValueString(1);

				// The value column joins entry and exit values as "in/out", for example "5/7". An
				// empty entry side shows the exit value alone.
				if (pv2.Length > 0)
				{
					if (pv1.Length > 0)
					{
						paramEntries[j][2] = pv1+"/"+pv2;
					}
					else
					{
						paramEntries[j][2] = pv2;
					}
				}
				else
				{
					paramEntries[j][2] = pv1;

					if (vsp.IsOutParam)
					{
						if(pv1.Length == 0)
						{
							paramEntries[j][2] += "*";
						}
						else
						{
							paramEntries[j][2] += "/*";
						}
					}
					else
					{
						if (pv1.Length == 0 && vsp.IsInParam)
						{
							paramEntries[j][2] += "*";
						}
					}
				}
				++j;
			}

			return paramEntries;
		}
			
		/// <summary>
		///  Returns a text region that should appear in the individual paramter value
		///  column of the data collection view window.
		///
		///	Used for VisaSiclDetail.cs 
		///		also used in VisaSICLCollection.cs to get parame value
		/// 
		/// paramPos is the parameter number in the order of all the ordered
		/// parmaeter list
		/// </summary>
		public string GetParamValueText(int paramPos)
		{
			string result = "1";
			return result;
		}

		/// <summary>
		///		Whether the parameter is a buffer
		///	Used for VisaSiclDetail.cs 
		/// </summary>
		public int GetParamBufferCountMap(int paramPos)
		{
			int arrayCountMap = 0;
			if (m_hasBuffer)
			{
				VisaSiclParam vsp = m_params.Item(paramPos);
				arrayCountMap = vsp.m_arrayCountMap;
			}
			return arrayCountMap;
		}

		/// <summary>
		///	Returns a list view of a parameter buffer, for all bytes
		///
		///	Used for VisaSiclDetail.cs 
		///		also used in VisaSICLCollection.cs to get parame value
		/// </summary>
		public string[][] GetParamValueList(int paramPos, ref string[] columnHeaderText)
		{
			string[][] paramList = new string[0][];
			return paramList;
		}
			
		/// <summary>
		///	Retrieves parameter value for parameter paramPos, as
		///	array of displayable strings associated with the parameter.
		///
		///	The first element (index=0) is the formatted offset.
		///	The second is a space delimited string of hex bytes.
		///	The third is the string representation of the bytes.
		///	
		///
		///	The paramPos parameter indicates which parameter
		///		The parameter is identified by its position in the
		///		array of parameters (zero-based)
		///		
		///	The entries in the return array are string representations
		///		of the corresponding parameter value (in the indicated
		///		parameters array.)
		///		
		///	The elements indicate the values at successive
		///		locations in the underlying array,
		///		which is actually a byte array buffer.
		/// </summary>
		/// <param name="paramPos"> Zero-based parameter position indicator</param>
		/// <param name="columnHeaderText">  specification for how columns should be labelled.</param>
		/// <param name="whichBuffer"> in this param list, there are two buffers </param>
		/// <returns>list of per-column strings </returns>
		///	
		///	Used for VisaSiclDetail.cs 
		///		also used in VisaSICLCollection.cs to get parame value
		public string[][] GetParamValueList(int paramPos, ref string[] columnHeaderText, int whichBuffer)
		{
			string[][] paramList = m_params.GetParamValueList(paramPos, ref columnHeaderText, whichBuffer);
			return paramList;
		}

		/// <summary>
		///	True iff the indicated field matches the search string.
		///
		///	Used for VisaSiclDetail.cs 
		///		also used in VisaSICLCollection.cs to get parame value
		/// </summary>
		public bool FieldMatch(int fieldIndex, string searchString)
		{
			return false;
		}
		
		
		/// <summary>
		/// GetPrintData
		/// </summary>
		/// <returns> an empty array of strings.
		///
		///	Used for VisaSiclDetail.cs, VisaSiclCollection.cs 
		///			VisaCollection.cs and VisaSICLCollection.cs
		///		all indirectly used in IOMonitor.cs.
		///		
		/// </returns>
		public string[] GetPrintData()
		{
			string[] result = new string[0];
			return result;
		}


		/// <summary>
		///	There isn't something that identifies a certain piece of data
		/// as the indication for when a command is finished. This
		/// function determines if a certain piece of data is the indication,
		///	and lets things go.
		///
		/// true iff the current event data is a enter to the indicated ed
		///
		///	Used in IOMonitor.cs 
		///	</summary>
		public bool IsEnterEventFor(IEventData ed)
		{
			VisaSiclData vsd2 = (VisaSiclData)ed;

			// Events loaded from XML have no TimeStamp object, so the display strings are compared
			// instead, and an already merged event never matches.
			if (m_timeStamp == null)
			{ // events read from xml carry no time stamp object, we use the string 
				return ( ( String.Compare(m_showTimeString,vsd2.m_showTimeString)==0 ) && !IsMergedData);
			}
			else
			{
				return m_timeStamp.SameTime(vsd2.m_timeStamp);
			}
		}

		/// <summary>
		/// whether the current event data is before or after the indicated ed
		///
		///	Used in IOMonitor.cs 
		/// </summary>
		public int CompareEventTime(IEventData ed)
		{
			// This needs a TimeStamp on both events, which only events from the event server have.
			return EventTimeStamp.CompareTime(ed.EventTimeStamp);
		}
		
		
		/// <summary>
		///	merge  two event data
		///
		///	Used in IOMonitor.cs 
		/// </summary>
		/// <returns>  merged event data </returns>
		public bool Merge(IEventData ed)
		{
			VisaSiclData exitData = (VisaSiclData)ed;
			
			// The buffer flag is only ever raised here, never cleared, so an entry that already
			// had a buffer keeps it.
			if (exitData.m_hasBuffer)
			{
				m_hasBuffer = exitData.m_hasBuffer;
			}
			m_warningLevel = exitData.m_warningLevel;
			// The return status comes from the exit event's parameters. It is the first parameter
			// flagged RetVal, or 0 when there is none.
			m_returnStatus = exitData.m_params.ReturnValue;
			m_symStatusName = exitData.m_symStatusName;
			m_elapsedTime = exitData.m_elapsedTime;
			m_elapsedShowTime = exitData.m_elapsedShowTime;
			m_elapsedNS = exitData.m_elapsedNS;
			m_hResult = exitData.m_hResult;
			m_hasHresult = exitData.m_hasHresult;

			// Exit parameters are paired with entry parameters by name, not by position. An exit
			// parameter with no name match is left out of the merged data.
			foreach(VisaSiclParam vsp in exitData.m_params)
			{
				VisaSiclParam enterParm = m_params.FindMatchingEntryParm(vsp);
				if (enterParm != null)
				{
					enterParm.Merge(vsp);
				}
			}
			// The exit event is marked merged as well. This lets DumpToXml with undoMerge write it
			// back as a separate element.
			exitData.m_merged = true;
			m_exitEventData = (VisaSiclData)ed;

			m_merged = true;
			return m_merged;
		}

		#region Unpack Methods

		/// <summary>
		/// Unpack the method description and the parameters of an event
		/// received from the event server.
		/// </summary>
		/// <param name="description">xml text describing the method</param>
		/// <param name="eventData">xml text of each parameter</param>
		/// <param name="ieInfo">information about the event, e.g. its type</param>
		/// <param name="eventSource">layer that sends the trace event</param>
		private void Unpack(string description, System.Array eventData, IviEventInfo ieInfo, string eventSource)
		{
			XmlDocument doc = new XmlDocument();
			// With the resolver cleared, the loader fetches no external DTDs or entities.
			doc.XmlResolver = null;
			doc.LoadXml(description);
			// When the method element cannot be read the event is marked empty and its parameters
			// are skipped.
			m_isEmpty = !UnpackMethod(doc.DocumentElement, (AgilentTraceEvent)ieInfo.m_eventCode, eventSource);
			if (!m_isEmpty && eventData.Length > 0)
			{
				m_actualParamCount = eventData.Length;
				int pos = 0;
				// pos advances even when a parameter fails to parse and is dropped. Later
				// parameters therefore keep their original positions, which GetParamValueList
				// looks up by m_paramNumber.
				foreach (string ps in eventData)
				{
					GetParameter(pos++, ps);
				}
			}
		}

		/// <summary>
		/// Unpack the method and its parameters from their xml representation.
		/// </summary>
		/// <param name="method">the xml element represents the method</param>
		/// <param name="parms">the parameter elements of the method call</param>
		/// <param name="eventSource">layer that sends the trace event</param>
		private void Unpack(XmlElement method, XmlNodeList parms, string eventSource)
		{
			AgilentTraceEvent eventType = AgilentTraceEvent.MethodUnknown;
			m_xmlElmTypeName = method.Name;
			switch (m_xmlElmTypeName.ToLower())
			{
				case "method_complete":
					eventType = AgilentTraceEvent.MethodComplete;
					m_merged = true;
					break;
				case "method_enter":
					eventType = AgilentTraceEvent.MethodEntry;
					break;
				case "method_exit":
					eventType = AgilentTraceEvent.MethodExit;
					break;
				case "method_error":
					eventType = AgilentTraceEvent.MethodError;
					break;
				default:
					break;
			}
			m_isEmpty = !UnpackXMLMethod(method, eventType, eventSource);
			if (!m_isEmpty)
			{
				m_actualParamCount = parms.Count;
				int pos = 0;
				foreach (XmlElement pelm in parms)
				{
					GetParameter(pos++, pelm);
				}
			}
			if (m_merged)
			{
				// A Method_Complete element already holds both entry and exit data. Merging the
				// object with itself sets the merged fields, matches each parameter against its
				// own collection, and makes m_exitEventData point back to this object.
				Merge(this);
			}
		}

		/// <summary>
		/// Unpack the attributes of the method element of an event.
		/// </summary>
		/// <param name="elm">Xml element to unpack</param>
		/// <param name="eventType">Entry, exit, error or complete event</param>
		/// <param name="eventSource">layer that sends the trace event</param>
		/// <returns>false if the xml could not be read</returns>
		private bool UnpackMethod(XmlElement elm, AgilentTraceEvent eventType, string eventSource)
		{
			bool result = true;
			m_agilentTraceEvent = eventType;
			XmlAttributeCollection attrs = elm.Attributes;
			try
			{
				m_layerName = eventSource;
				m_elapsedTime = 0;
				m_xmlElmTypeName = elm.Name;
				switch (eventType)
				{
					case AgilentTraceEvent.MethodEntry:
					case AgilentTraceEvent.MethodExit:
					case AgilentTraceEvent.MethodError:
					case AgilentTraceEvent.MethodComplete:
						foreach (XmlAttribute attr in attrs)
						{
							GetCommonAttr(attr);
						}
						break;
					default:
						m_apiName = "Unknown event";
						break;
				}
			}
			catch (XmlException)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Unpack the attributes of the method element read from an xml file.
		/// </summary>
		/// <param name="elm">Xml element to unpack</param>
		/// <param name="eventType">Entry, exit, error or complete event</param>
		/// <param name="eventSource">layer that sends the trace event</param>
		/// <returns>false if the xml could not be read</returns>
		private bool UnpackXMLMethod(XmlElement elm, AgilentTraceEvent eventType, string eventSource)
		{
			bool result = true;
			m_agilentTraceEvent = eventType;
			XmlAttributeCollection attrs = elm.Attributes;
			try
			{
				m_layerName = eventSource;
				m_elapsedTime = 0;
				m_xmlElmTypeName = elm.Name;
				switch (eventType)
				{
					case AgilentTraceEvent.MethodEntry:
					case AgilentTraceEvent.MethodExit:
					case AgilentTraceEvent.MethodError:
					case AgilentTraceEvent.MethodComplete:
						foreach (XmlAttribute attr in attrs)
						{
							GetCommonXMLAttr(attr);
						}
						break;
					default:
						m_apiName = "Unknown event";
						break;
				}
			}
			catch (XmlException)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Read one attribute of the method element of an event.
		/// </summary>
		/// <param name="attr">the attribute to read</param>
		private void GetCommonAttr(XmlAttribute attr)
		{
			switch (attr.Name.ToLower())
			{
				case "address":
					m_devName = attr.Value;
					break;
				case "appname":
					m_programName = attr.Value;
					break;
				case "methodname":
					m_apiName = attr.Value;
					break;
				case "paramcount":
					m_paramCount = 0;
					// byte.Parse limits ParamCount to 0..255. A value out of that range or not a
					// number leaves 0.
					try{m_paramCount = byte.Parse(attr.Value);}
					catch{}
					break;
				case "processid":
					m_processID = 0;
					try{m_processID = uint.Parse(attr.Value);}
					catch{}
					break;
				case "threadid":
					m_threadID = 0;
					try{m_threadID = uint.Parse(attr.Value);}
					catch{}
					break;
				case "timestamp":
					m_timeStampString = attr.Value;
					// Only events from the event server build a TimeStamp object.
					// ComputeHashNumber and CompareEventTime depend on it, so the description must
					// carry a Timestamp attribute.
					m_timeStamp = new TimeStamp(attr.Value);
					m_showTimeString = m_timeStamp.ShowTimeString;
					break;
				case "elapsedtime":
				case "elapsedns":
					m_elapsedNS = attr.Value;
					try
					{
						double elapsed = double.Parse(m_elapsedNS);
						m_elapsedTime = (long)elapsed;
						// The elapsed time is read in nanoseconds and converted to milliseconds,
						// for example 2500000 ns gives 2.5. If parsing fails, the elapsed fields
						// keep their earlier values.
						m_elapsedShowTime = elapsed * 1e-06;
					}
					catch{}
					break;
				case "hresult":
					m_hResult = int.Parse(attr.Value);
					if (m_hResult != 0)
					{
						m_hasHresult = true;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Read one attribute of the method element read from an xml file.
		/// The time stamp is kept as text only.
		/// </summary>
		/// <param name="attr">the attribute to read</param>
		private void GetCommonXMLAttr(XmlAttribute attr)
		{
			switch (attr.Name.ToLower())
			{
				case "address":
					m_devName = attr.Value;
					break;
				case "appname":
					m_programName = attr.Value;
					break;
				case "methodname":
					m_apiName = attr.Value;
					break;
				case "paramcount":
					m_paramCount = 0;
					try{m_paramCount = byte.Parse(attr.Value);}
					catch{}
					break;
				case "processid":
					m_processID = 0;
					try{m_processID = uint.Parse(attr.Value);}
					catch{}
					break;
				case "threadid":
					m_threadID = 0;
					try{m_threadID = uint.Parse(attr.Value);}
					catch{}
					break;
				case "timestamp":
					m_timeStampString = attr.Value;
					m_showTimeString = m_timeStampString;
					// Times from an XML file are kept as text, and m_timeStamp is set to null.
					// IsEnterEventFor then compares the strings.
					m_timeStamp = null;
					break;
				case "elapsedtime":
				case "elapsedns":
					m_elapsedNS = attr.Value;
					try
					{
						double elapsed = double.Parse(m_elapsedNS);
						m_elapsedTime = (long)elapsed;
						m_elapsedShowTime = elapsed * 1e-06;
					}
					catch{}
					break;
				case "hresult":
					m_hResult = int.Parse(attr.Value);
					if (m_hResult != 0)
					{
						m_hasHresult = true;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Create a parameter from its xml text and add it to the parameter list.
		/// </summary>
		private bool GetParameter(int pos, string ps)
		{
			bool result = true;
			try
			{
				VisaSiclParam vsp = new VisaSiclParam(pos, ps, m_agilentTraceEvent);
				m_params.Add(vsp);
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Create a parameter from its xml element and add it to the parameter list.
		/// </summary>
		private bool GetParameter(int pos, XmlElement pelm)
		{
			bool result = true;
			try
			{
				VisaSiclParam vsp = new VisaSiclParam(pos, pelm, m_agilentTraceEvent);
				m_params.Add(vsp);
			}
			catch
			{
				result = false;
			}
			return result;
		}

		#endregion

		public class VisaSiclParamCollection : CollectionBase
		{
			private VisaSiclData m_vsd = null;
			public VisaSiclParamCollection(){}

			public VisaSiclParamCollection(VisaSiclData vsd)
			{
				m_vsd = vsd;
			}

			// return value
            public int ReturnValue
            {
                get
                {
                    int retValue = 0;
                    // This returns the value of the first parameter flagged RetVal, or 0 when no
                    // parameter has that flag.
                    foreach(VisaSiclParam vsp in this)
                    {
                        if(vsp.HasReturnValue)
                        {
                            retValue = vsp.m_retVal;
                            break;
                        }
                    }
                    return retValue;
                }
            }

			public VisaSiclParam FindMatchingEntryParm(VisaSiclParam exitParm)
			{
				VisaSiclParam result = null;
				
				foreach(VisaSiclParam i in this)
				{
					// There is no break, so when two parameters share a name the last one in the
					// list is returned.
					if(i.ParamName.CompareTo(exitParm.ParamName) == 0) // matched
					{
						result = i;
					}
				}

				return result;
			}

			public void Add(VisaSiclParam parm)
			{
				// Adding a parameter that has array data marks the owning VisaSiclData as having a
				// buffer. This is why the collection holds a back reference to it.
				if (parm.m_hasArrayData)
				{
					m_vsd.m_hasBuffer = true;
				}
				this.List.Add((object)parm);
			}

			public void Remove(int index)
			{
				// An index out of range is ignored rather than thrown.
				if (index <= (this.Count - 1) && index >= 0)
				{
					this.List.RemoveAt(index);
				}
			}

			public VisaSiclParam Item(int index)
			{
				return (VisaSiclParam)this.List[index];
			}

			internal string GetFirstBuffer()
			{
				string result = "";
				VisaSiclParam firstBufPar = null;
				foreach(VisaSiclParam vsp in this)
				{
					if (vsp.m_hasArrayData)
					{
						firstBufPar = vsp;
						break;
					}
				}
				// Only bin-hex data produces preview text. Value arrays give an empty string.
				if (firstBufPar != null)
				{
					result = firstBufPar.ArrayToString();
				}
				return result;				
			}

			internal string[][] GetParamValueList(int paramPos, ref string[] columnHeaderText, int whichBuffer)
			{
				string[][] paramList = new string[0][];
				foreach(VisaSiclParam vsp in this)
				{
					if (vsp.m_paramNumber == paramPos)
					{
						paramList = vsp.GetParamValueList(ref columnHeaderText, whichBuffer);
						break;
					}
				}

				return paramList;
			}
		}

		public class VisaSiclParam
		{
            /// <summary>
            /// This is the zero-based position given at unpack. It is the key used by
            /// GetParamValueList.
            /// </summary>
            internal int m_paramNumber                  = 0;
			private string m_paramName					= null;
			private string m_paramTypeString			= null;
			// 0 is for in parameters, 1 is for out parameters
			private string[] m_paramTypes				= null;
			private string m_paramValueString			= null;
			private string m_outParamValueString		= null;
			internal int m_retVal						= 0;
			// 0 is for in parameters, 1 is for out parameters
			private string[] m_inOutValueString			= null;
			private bool m_isInParam					= false;
			private bool m_isOutParam					= false;
			private bool m_isRetVal						= false;
			private bool m_isPointer					= false;
			private string[] m_arrayValues				= null;
			private string[] m_inArrayValues			= null;
			private string[] m_outArrayValues			= null;
			// specially handle 1-D array of string values
			// 0 is for in parameters, 1 is for out parameters
			private string[][] m_inOutArrayValues		= null;
			internal bool m_hasArrayData				= false;
			internal bool m_hasBinHexData				= false;
			private string m_binHexData					= null;
			private string m_inBinHexData				= null;
			private string m_outBinHexData				= null;
			// if this is an in/out parameter, and has an array value, this parameter
			//will contain the count used for displayed. 
			internal int m_arrayCountMap				= 0;
			// indicate which binary number in the in/out array represents inparameter
			// or out parameter.
			//1 -> the first one is the inArrayValue, the second one is the out array value
			//2 -> the first one is the outArrayValue, the second one is the in array value
			//3 -> the first one and second one are both the value of this parameter

			private const int inParamArrayBit		= 1;
			private const int outParamArrayBit		= 2;
			private AgilentTraceEvent m_agilentEventType;
			
			public VisaSiclParam(){}

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="pos">postion of this parameter</param>
			/// <param name="xml">xml text string of the parameter</param>
			public VisaSiclParam(int pos, string xml)
				: this(pos, xml, AgilentTraceEvent.MethodEntry)
			{}


			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="pos">postion of this parameter</param>
			/// <param name="xml">xml text string of the parameter</param>
			/// <param name="eventType"> Event type: Entry, exit, error, or complete. </param>
			public VisaSiclParam(int pos, string xml, AgilentTraceEvent eventType)
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(xml);
				XmlElement elm = doc.DocumentElement;
				UnpackParm(pos, elm, eventType);
				GetParamValues(elm.GetElementsByTagName("Element"));
			}

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="pos">postion of this parameter</param>
			/// <param name="elm">a parameter xml element</param>
			/// <param name="eventType"> Event type: Entry, exit, error, or complete. </param>
			/// Elements parsed are ParamType, ParamName, RetVal, InParam, Outparamater.
			public VisaSiclParam(int pos, XmlElement elm, AgilentTraceEvent eventType)
			{
				UnpackParm(pos, elm, eventType);
				XmlDocument doc = new XmlDocument();
				if(elm.HasChildNodes)
				{
					XmlNode childNode = elm.FirstChild;
					// Only the first child is checked for InValue. Any other layout reads every
					// Element under the parameter.
					if(childNode.Name.ToLower().CompareTo("invalue")== 0)
					{
						if(childNode.HasChildNodes)
						{
							string xml = childNode.OuterXml;
							doc.LoadXml(xml);
							GetParamValues(doc.GetElementsByTagName("Element"));
						}

						//Parameter includes an Out Value
						XmlNode nextNode = childNode.NextSibling;
						// The OutValue is read as the exit side of the parameter and merged in,
						// as a live exit event would be, so the in value stays.
						if (nextNode != null && nextNode.HasChildNodes && 
							 nextNode.Name.ToLower().CompareTo("outvalue") == 0 )
						{
							XmlElement outElm = (XmlElement)elm.CloneNode(false);
							outElm.InnerXml = nextNode.InnerXml;
							Merge(new VisaSiclParam(pos, outElm, eventType));
							return;
						}
					}
					else
					{
						GetParamValues(elm.GetElementsByTagName("Element"));
					}
				}
			}
								
		/// <summary>
		/// Unpack the xml parameter
		/// </summary>
		/// <param name="pos">postion of this parameter</param>
		/// <param name="elm">Xml element to unpack</param>
		/// <param name="eventType">
		///		AgilentTraceEvents share a common base type and
		///		most of the same members.
		///		Entry and exit events are determined by the type of
		///		AgilentTraceEvent instance that occurred.
		///		</param>
		///	Attributes are represented by an XmlAttributeCollection
		private bool UnpackParm(int pos, XmlElement elm, AgilentTraceEvent eventType)
		{
			bool retVal = true;
			try
			{
				XmlAttributeCollection attrs = elm.Attributes;
				m_paramNumber = pos;
				m_paramTypes = new string[2];
				m_paramTypeString = string.Empty;
				m_inOutValueString = new string[2];
				m_inOutValueString[0] =
					m_inOutValueString[1] = string.Empty;
				m_inOutArrayValues	= new string[2][];
				m_paramValueString = string.Empty;
				m_isPointer = false;
				this.m_agilentEventType = eventType;

				foreach (XmlAttribute attr in attrs)
				{
					switch (attr.Name.ToLower())
					{
						case "name":
							m_paramName = attr.Value;
							break;
						case "inparam":
							m_isInParam = false;
							try{m_isInParam = bool.Parse(attr.Value);}
							catch{}
							break;
						case "outparam":
							m_isOutParam = false;
							try{m_isOutParam = bool.Parse(attr.Value);}
							catch{}
							break;
						case "retval":
							m_isRetVal = false;
							try{m_isRetVal = bool.Parse(attr.Value);}
							catch{}
							break;
						case "paramtype":
							m_paramTypeString = attr.Value;
							string pts = m_paramTypeString.ToLower();
							// A type starting with "void" or "pointer" (ignoring case) is shown
							// with a leading "*" and no "[]" suffix.
							if (pts.IndexOf("void") == 0 || pts.IndexOf("pointer")==0)
							{
								m_isPointer = true;
							}
							break;
						default:
							break;
					}
				}
				m_paramTypes[0] = m_paramTypes[1] = m_paramTypeString;
			}
			catch
			{
				retVal = false;
			}
			return retVal;
		}

		/// <summary>
		/// Unpack the value for the method.
		/// </summary>
		/// <param name="valnodes">XML node list contains the value of the method</param>
		private void GetParamValues(XmlNodeList valnodes)
		{
			bool isArray = false;
			bool isArrayData = false;
			int vcount = 0;
			string paramType = this.m_paramTypeString;
			int ix = 0;

			string ptName = paramType.ToLower();
			// An array type names its element type after "->" or "_", matched in lower case. For
			// example, "Array->Int32" becomes "int32" and "array_byte" becomes "byte". The type
			// strings stay lowercased from then on.
			if(ptName.IndexOf("array")==0)
			{
				int typIx = ptName.IndexOf("->");
				if (typIx > 0)
				{
					m_paramTypeString = ptName.Substring(typIx + 2);
					isArray = true;
					m_paramTypes[0] = m_paramTypes[1] = m_paramTypeString;
				}
				else
				{
					typIx = ptName.IndexOf("_");
					if (typIx > 0)
					{
						isArray = true;
						m_paramTypeString = ptName.Substring(typIx + 1);
						m_paramTypes[0] = m_paramTypes[1] = m_paramTypeString;
					}
				}
			}
			vcount = valnodes.Count;
			// An array type with no Element nodes gets no value array, and it is not flagged as
			// array data.
			if (isArray && vcount > 0)
			{	// array type param: allocate enough for all the values
				m_arrayValues = new string[vcount];
				isArrayData = true;
				m_hasArrayData = true;
			}
			// traverse all the value xml element
			foreach (XmlElement valn in valnodes)
			{
				XmlAttributeCollection attrs = valn.Attributes;
				foreach (XmlAttribute attr in attrs)
				{
					switch (attr.Name.ToLower())
					{
						case "value":
							if (isArrayData)
							{
								// Each Value attribute fills the next slot in m_arrayValues. The
								// array was sized from the number of Element nodes.
								m_arrayValues[ix++] = attr.Value;
							}
							else
							{
								m_paramValueString = attr.Value;
								m_inOutValueString[0] = m_inOutValueString[1] = attr.Value;

								if (m_isRetVal)
								{
									// A return value that is not an integer leaves m_retVal at its
									// prior value, which is 0 for a new parameter.
									try{m_retVal = int.Parse(m_paramValueString);}
									catch{}
								}
							}
							break;
						case "binhexvalue":
							// The same bin-hex text is kept for the in side, the out side, or
							// both, according to the direction flags read earlier.
							m_binHexData = attr.Value;
							if (m_isInParam)
							{
								m_inBinHexData = m_binHexData;
							}
							if (m_isOutParam)
							{
								m_outBinHexData = m_binHexData;
							}
							m_hasBinHexData = true;
							break;
						default:
							break;
					}
				}
			}
			if (isArray)
			{	// have array values
				if (m_isInParam)
				{	// is in array
					if (isArrayData && !m_hasBinHexData)
					{
						m_inOutArrayValues[0] = m_arrayValues;
					}
					// m_arrayCountMap is a bit set: bit 1 marks an in buffer, bit 2 an out buffer,
					// and 3 means both.
					m_arrayCountMap |= inParamArrayBit;
				}
				if (m_isOutParam)
				{	// is out array
					if (isArrayData && !m_hasBinHexData)
					{
						m_inOutArrayValues[1] = m_arrayValues;
					}
					m_arrayCountMap |= outParamArrayBit;
				}
			}
			else
			{	// no array value
				if(m_isInParam)
				{
					m_inOutValueString[0] = m_paramValueString;
				}
				if (m_isOutParam)
				{
					m_inOutValueString[1] = m_paramValueString;
				}
			}
		}

		public void Merge(VisaSiclParam exitParm)
		{
			// we found the param type in exit event is different than its 
			// entry event, let use the exit event's param type instead.
			if (string.Compare(m_paramTypes[1], exitParm.m_paramTypes[1], true) != 0)
				m_paramTypes[1] = exitParm.m_paramTypes[1];
			if (m_isRetVal)
			{
				m_retVal = exitParm.m_retVal;
			}
			if (exitParm.m_isOutParam)
			{
				m_arrayCountMap |= outParamArrayBit;
				if (exitParm.m_hasArrayData)
				{
					m_hasArrayData = true;
					if (exitParm.m_hasBinHexData)
					{
						m_outBinHexData = exitParm.m_outBinHexData;
						m_hasBinHexData = true;
					}
					else
					{
						m_outArrayValues = exitParm.m_inOutArrayValues[1];
						m_inOutArrayValues[1] = m_outArrayValues;		
					}
				}
				else
				{
					// A scalar out value clears the buffer map, because there is no buffer to
					// show. The exit value string comes from the exit parameter's out slot, so a
					// loaded in/out parameter merged with itself keeps its out value.
					m_outParamValueString = exitParm.m_paramValueString;
					m_inOutValueString[1] = exitParm.m_inOutValueString[1];
					m_arrayCountMap = 0;
				}
				m_isOutParam = exitParm.m_isOutParam;
			}
			else if (m_isInParam)
			{	// save inParam value and binHex read data
				m_arrayCountMap |= inParamArrayBit;
				if (m_hasBinHexData)
				{
					m_inBinHexData = m_binHexData;
				}
				else if (m_hasArrayData)
				{
					m_inArrayValues = m_arrayValues;
					m_inOutArrayValues[0] = m_arrayValues;
				}
				else
				{
					m_arrayCountMap = 0;
				}
			}
		}

		#region Properties

		/// <summary>
		/// Indicates whether this parameter has MoreData (more than one buffer).
		/// </summary>
		public bool HasMoreData
		{
			get { return m_hasArrayData; }
		}

		/// <summary>
		/// Indicates whether this parameter has return value.
		/// </summary>
		public bool HasReturnValue
		{
			get
			{
				return m_isRetVal;
			}
		}

		/// <summary>
		/// Indicates whether this parameter is an in paramter.
		/// </summary>
		public bool IsInParam
		{
			get{ return m_isInParam; }
		}

		/// <summary>
		/// Indicates whether this parameter is an out paramter.
		/// </summary>
		public bool IsOutParam
		{
			get{ return m_isOutParam; }
		}

		#endregion
			
		#region Get Methods

		/// <summary>
		/// Get the parameter Name
		/// </summary>
		public string ParamName
		{
			get
			{
				return m_paramName;
			}
		}

		/// <summary>
		/// Get the parameter type name.
		/// </summary>
		/// <returns>the type name</returns>
		public string ParamTypeName
		{
			get
			{
				string ptName = "";
				if (m_isRetVal)
				{
					ptName = "ret: ";
				}	
				else
				{
					if (m_isInParam && m_isOutParam)
					{
						ptName = "inout: ";
					}
					else if (m_isInParam)
					{
						ptName = "in: ";
					}
					else if (m_isOutParam)
					{
						ptName = "out: ";
					}
				}
				if (m_isPointer)
				{
					ptName += "*";
				}
				ptName += m_paramTypeString;
				if (!m_isPointer && m_hasArrayData)
				{
					ptName += "[]";
				}
				if (m_isOutParam && string.Compare(m_paramTypes[0], m_paramTypes[1], true) != 0)
				{
					ptName += "/";
					ptName += m_paramTypes[1];
					
					if (m_hasArrayData)
					{
						ptName += "[]";
					}
				}

				return ptName;
			}
		}

		/// <summary>
		/// Get the parameter value string
		/// </summary>
		public string ParamValueString(int which)
		{
			string pvs = "";
			// This is a do/while(false) loop, so each break jumps straight to the return with
			// whatever pvs holds.
			do
			{
				try
				{
					if (which == 1 )
					{
						// out value
						if (!this.m_isOutParam)
						{	// out value string is not supported on non out param
							break;
						}
						else if (this.m_hasArrayData)
						{	// out value string is not supported on data that have array value
							// since it will be stored in the m_arrayData variable.
							break;
						}
					}
					string ps = m_inOutValueString[which];
					// The in side of a return value is always shown empty.
					if (which == 0 && m_isRetVal)
					{	// the in value of a return value is left empty
						break;
					}
					if (ps.Length > 0)
					{
						pvs = ps;
					}
					else if (!this.m_hasArrayData)
					{
						// When no string was read, an entry-time out parameter and a pointer stay
						// empty. Other types fall back to the raw bin-hex text when there is one.
						if (this.m_agilentEventType == AgilentTraceEvent.MethodEntry
							&& m_isOutParam)
						{
							pvs = ps;
						}
						else if (m_isPointer)
						{
							pvs = ps;
						}
						else
						{
							if (this.m_hasBinHexData)
							{
								pvs = this.m_binHexData;
							}
							else
							{
								pvs = ps;
							}
						}
					}
					
				}
				catch{}
			}while (false);

			return pvs;
		}
			
		/// <summary>
		/// Get the original parameter type, this is needed when the event type is a exit event
		/// </summary>
		/// <param name="inOrOut">0 is for in, 1 is for out</param>
		/// <returns>the parameter type name</returns>
		public string OriginalParamType(int inOrOut)
		{
			// The "array_" prefix lets the type survive being written to XML and read back through
			// GetParamValues.
			string origType = m_paramTypes[inOrOut];
			if (m_hasArrayData)
			{
				origType = "array_" + origType;
			}
			return origType;
		}

		/// <summary>
		/// Get the hex form of the parameter value
		/// </summary>
		/// <returns>string value of the hex</returns>
		public string BinHexValue
		{
			get
			{ 
				string binHex = string.Empty;
				if (m_hasBinHexData)
				{
					if(IsInParam)
					{
						binHex = m_inBinHexData;
					}
					else
					{
						binHex = m_outBinHexData;
					}
				}
				return binHex;
			}
		}

		/// <summary>
		/// Get array data
		/// </summary>
		/// <returns>string array data</returns>
		public string[] ArrayData
		{
			get { return m_arrayValues; }
		}
		#endregion

		/// <summary>
		/// Get binary hex data for the parameter
		/// </summary>
		/// <param name="inOrOut"> 0 is for in parameter, 1 is for out parameter</param>
		/// <returns>string value of the hex data</returns>
		public string GetBinHexData(int inOrOut)
		{
			string strBinHex = string.Empty;
			if (inOrOut == 0)
			{
				strBinHex = this.m_inBinHexData;
			}
			else if (inOrOut == 1)
			{
				strBinHex = this.m_outBinHexData;
			}
			return strBinHex;
		}

		/// <summary>
		/// Get array data for the parameter
		/// </summary>
		/// <param name="inOrOut"> 0 is for in parameter, 1 is for out parameter</param>
		/// <returns>array of string data</returns>
		public string[] GetArrayData(int inOrOut)
		{
			string[] arrayData = new string[0];
			if (inOrOut == 0)
			{
				arrayData = this.m_inOutArrayValues[0];
			}
			else if (inOrOut == 1)
			{
				arrayData = this.m_inOutArrayValues[1];
			}
			return arrayData;
		}
	
		/// <summary>
		/// Get string data for the parameter
		/// </summary>
		/// <returns>string value of the string data</returns>
		public string ArrayToString()
		{
			string str = string.Empty;
			if (m_hasBinHexData)
			{
				string binHex;
				if (this.IsInParam)
				{
					binHex = m_inBinHexData;
				}
				else
				{
					binHex = m_outBinHexData;
				}
				str = BinHexToString(binHex);
			}
			return str;		
		}

		/// <summary>
		/// Convert Hex form of the parameter to a string, the string number is at most 32
		/// </summary>
		/// <param name="binHex">hex string of the data</param>
		/// <returns>string value of the hex</returns>
		private string BinHexToString(string binHex)
		{
			string str = string.Empty;
			int maxstringsize = 32;
			// the number of element of byte is the number of hex (string) divided by 2
			int size = binHex.Length/2 > maxstringsize ? maxstringsize : binHex.Length/2;
			byte[] ba = new byte [size];
			if (size > 0)
			{
				for (int i=0; i < size; ++i)
				{
					ba[i] = byte.Parse(binHex.Substring(i*2,2), NumberStyles.AllowHexSpecifier);
					char c = (char) ba[i];
					// Control characters, and characters that are not a letter, digit,
					// punctuation, symbol or separator, are replaced so the list column stays on
					// one line.
					if (char.IsControl(c) 
						|| (!char.IsLetterOrDigit(c)
						&& !char.IsPunctuation(c) 
						&& !char.IsSymbol(c)
						&& !char.IsSeparator(c)))
					{
						ba[i] = (byte)UnprintingChar;
					}
				}
				str = System.Text.Encoding.UTF8.GetString(ba);
			}
			return str;
		}

		/// <summary>
		/// Used by GetParamValueList in the VisaSiclParamCollection class.
		/// </summary>
		/// <param name="columnHeaderText">column header text</param>
		/// <returns></returns>
		internal string[][] GetParamValueList(ref string[] columnHeaderText, int whichBuffer)
		{
			string[][] bufferList = new string[0][];
			if (m_hasArrayData)
			{
				if (m_hasBinHexData)
				{
					string binHex;
                    // Index 0 (EnterParmIndex) reads m_binHexData, the last BinHexValue read for
                    // this parameter. Any other index reads the out buffer stored at merge time.
                    if (whichBuffer == ParmConst.EnterParmIndex)
                    {
						binHex = m_binHexData;
					}
					else
					{
						binHex = m_outBinHexData;
					}
					bufferList = this.BinHexToList(ref columnHeaderText, binHex);
				}
			}
			return bufferList;
		}

		private string[][] BinHexToList(ref string[] columnHeaderText, 
			string binHex)
		{
			int i, j;
			string hexStr = "";
			int bytecount = 0;
			// Each row of the dump shows 8 bytes, which is 16 hex characters, so the row count
			// rounds up. For example, 20 hex characters give (20 + 15) / 16 = 2 rows.
			int totallen = (binHex.Length + 15) / 16;
			int offset;
			byte[] bytes = new byte[8];
			string hex;
			string[][] bufferList = new string[totallen][];

			// m_rm is static and is only assigned through StringResource. It must be set before
			// any buffer list or detail title is built.
			columnHeaderText = new string[3]
				{m_rm.GetString("BufData_ColOffset"), m_rm.GetString("BufData_ColHex"), m_rm.GetString("BufData_ColAscii")};

			for (i=0; i < totallen; ++i)
			{
				// The offset counts bytes, not hex characters. Row 2 starts at byte 16 and is
				// shown as "00000016" by the "d8" format.
				offset = i * 8;
				for (j = 0; j < 8; ++j)
				{
					// Once the hex text runs out, the rest of the last row is padded. Each missing
					// byte gets three spaces in the hex column and a space byte (0x20) in the text
					// column. For example, 20 hex characters fill 8 slots in row one, then 2 slots
					// in row two followed by 6 padded slots.
					if (bytecount >= binHex.Length)
					{
						hexStr += "   ";
						bytes[j] = 0x20;
					}
					else
					{
						hex = binHex.Substring(bytecount, 2);
						bytecount += 2;
						hexStr += (" " + hex);
						bytes[j] = byte.Parse(hex, NumberStyles.AllowHexSpecifier);
					}
				}
				bufferList[i] = new string[3];
				bufferList[i][0] = offset.ToString("d8");
				bufferList[i][1] = hexStr;
				hexStr = "";
				bufferList[i][2] = System.Text.Encoding.UTF8.GetString(bytes);
			}

			return bufferList;
		}

        }// end of VisaSiclParam class

		#region Private Method

		/// <summary>
		/// compute the hash number based on the time stamp,
		/// it can hash the events into different list according to the
		/// date, so when this VisaSiclData is another event's time before
		/// this event, we don't need to go through the whole list.
		/// </summary>
		/// <returns></returns>
		private int ComputeHashNumber()
		{
			// This is called only from the event-server constructor, where m_timeStamp is set from
			// the Timestamp attribute.
			return m_timeStamp.ComputeHashNumber();
		}

		/// <summary>
		/// Convert the numeric status value to a string.
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		private string convertVisaStatusToString(int status)
		{
			string retStmt;
			switch (status)
			{
				case 0:
					retStmt = "VI_SUCCESS";
					break;
				case -1073807360:		// 0xBFFF0000
					retStmt = "VI_ERROR_SYSTEM_ERROR";
					break;
				case -1073807346:		// 0xBFFF000E
					retStmt = "VI_ERROR_INV_OBJECT";
					break;
				case -1073807345:		// 0xBFFF000F
					retStmt = "VI_ERROR_RSRC_LOCKED";
					break;
				case -1073807344:		// 0xBFFF0010
					retStmt = "VI_ERROR_INV_EXPR";
					break;
				case -1073807343:		// 0xBFFF0011
					retStmt = "VI_ERROR_RSRC_NFOUND";
					break;
				case -1073807342:		// 0xBFFF0012
					retStmt = "VI_ERROR_INV_RSRC_NAME";
					break;
				case -1073807341:		// 0xBFFF0013
					retStmt = "VI_ERROR_INV_ACC_MODE";
					break;
				case -1073807339:		// 0xBFFF0015
					retStmt = "VI_ERROR_TMO";
					break;
				case -1073807338:		// 0xBFFF0016
					retStmt = "VI_ERROR_CLOSING_FAILED";
					break;
				case -1073807333:		// 0xBFFF001B
					retStmt = "VI_ERROR_INV_DEGREE";
					break;
				case -1073807332:		// 0xBFFF001C
					retStmt = "VI_ERROR_INV_JOB_ID";
					break;
				case -1073807331:		// 0xBFFF001D
					retStmt = "VI_ERROR_NSUP_ATTR";
					break;
				case -1073807330:		// 0xBFFF001E
					retStmt = "VI_ERROR_NSUP_ATTR_STATE";
					break;
				case -1073807329:		// 0xBFFF001F
					retStmt = "VI_ERROR_ATTR_READONLY";
					break;
				case -1073807328:		// 0xBFFF0020
					retStmt = "VI_ERROR_INV_LOCK_TYPE";
					break;
				case -1073807327:		// 0xBFFF0021
					retStmt = "VI_ERROR_INV_ACCESS_KEY";
					break;
				case -1073807322:		// 0xBFFF0026
					retStmt = "VI_ERROR_INV_EVENT";
					break;
				case -1073807321:		// 0xBFFF0027
					retStmt = "VI_ERROR_INV_MECH";
					break;
				case -1073807320:		// 0xBFFF0028
					retStmt = "VI_ERROR_HNDLR_NINSTALLED";
					break;
				case -1073807319:		// 0xBFFF0029
					retStmt = "VI_ERROR_INV_HNDLR_REF";
					break;
				case -1073807318:		// 0xBFFF002A
					retStmt = "VI_ERROR_INV_CONTEXT";
					break;
				case -1073807315:		// 0xBFFF002D
					retStmt = "VI_ERROR_QUEUE_OVERFLOW";
					break;
				case -1073807313:		// 0xBFFF002F
					retStmt = "VI_ERROR_NENABLED";
					break;
				case -1073807312:		// 0xBFFF0030
					retStmt = "VI_ERROR_ABORT";
					break;
				case -1073807308:		// 0xBFFF0034
					retStmt = "VI_ERROR_RAW_WR_PROT_VIOL";
					break;
				case -1073807307:		// 0xBFFF0035
					retStmt = "VI_ERROR_RAW_RD_PROT_VIOL";
					break;
				case -1073807306:		// 0xBFFF0036
					retStmt = "VI_ERROR_OUTP_PROT_VIOL";
					break;
				case -1073807305:		// 0xBFFF0037
					retStmt = "VI_ERROR_INP_PROT_VIOL";
					break;
				case -1073807304:		// 0xBFFF0038
					retStmt = "VI_ERROR_BERR";
					break;
				case -1073807303:		// 0xBFFF0039
					retStmt = "VI_ERROR_IN_PROGRESS";
					break;
				case -1073807302:		// 0xBFFF003A
					retStmt = "VI_ERROR_INV_SETUP";
					break;
				case -1073807301:		// 0xBFFF003B
					retStmt = "VI_ERROR_QUEUE_ERROR";
					break;
				case -1073807300:		// 0xBFFF003C
					retStmt = "VI_ERROR_ALLOC";
					break;
				case -1073807299:		// 0xBFFF003D
					retStmt = "VI_ERROR_INV_MASK";
					break;
				case -1073807298:		// 0xBFFF003E
					retStmt = "VI_ERROR_IO";
					break;
				case -1073807297:		// 0xBFFF003F
					retStmt = "VI_ERROR_INV_FMT";
					break;
				case -1073807295:		// 0xBFFF0041
					retStmt = "VI_ERROR_NSUP_FMT";
					break;
				case -1073807294:		// 0xBFFF0042
					retStmt = "VI_ERROR_LINE_IN_USE";
					break;
				case -1073807290:		// 0xBFFF0046
					retStmt = "VI_ERROR_NSUP_MODE";
					break;
				case -1073807286:		// 0xBFFF004A
					retStmt = "VI_ERROR_SRQ_NOCCURRED";
					break;
				case -1073807282:		// 0xBFFF004E
					retStmt = "VI_ERROR_INV_SPACE";
					break;
				case -1073807279:		// 0xBFFF0051
					retStmt = "VI_ERROR_INV_OFFSET";
					break;
				case -1073807278:		// 0xBFFF0052
					retStmt = "VI_ERROR_INV_WIDTH";
					break;
				case -1073807276:		// 0xBFFF0054
					retStmt = "VI_ERROR_NSUP_OFFSET";
					break;
				case -1073807275:		// 0xBFFF0055
					retStmt = "VI_ERROR_NSUP_VAR_WIDTH";
					break;
				case -1073807273:		// 0xBFFF0057
					retStmt = "VI_ERROR_WINDOW_NMAPPED";
					break;
				case -1073807271:		// 0xBFFF0059
					retStmt = "VI_ERROR_RESP_PENDING";
					break;
				case -1073807265:		// 0xBFFF005F
					retStmt = "VI_ERROR_NLISTENERS";
					break;
				case -1073807264:		// 0xBFFF0060
					retStmt = "VI_ERROR_NCIC";
					break;
				case -1073807263:		// 0xBFFF0061
					retStmt = "VI_ERROR_NSYS_CNTLR";
					break;
				case -1073807257:		// 0xBFFF0067
					retStmt = "VI_ERROR_NSUP_OPER";
					break;
				case -1073807256:		// 0xBFFF0068
					retStmt = "VI_ERROR_INTR_PENDING";
					break;
				case -1073807254:		// 0xBFFF006A
					retStmt = "VI_ERROR_ASRL_PARITY";
					break;
				case -1073807253:		// 0xBFFF006B
					retStmt = "VI_ERROR_ASRL_FRAMING";
					break;
				case -1073807252:		// 0xBFFF006C
					retStmt = "VI_ERROR_ASRL_OVERRUN";
					break;
				case -1073807250:		// 0xBFFF006E
					retStmt = "VI_ERROR_TRIG_NMAPPED";
					break;
				case -1073807248:		// 0xBFFF0070
					retStmt = "VI_ERROR_NSUP_ALIGN_OFFSET";
					break;
				case -1073807247:		// 0xBFFF0071
					retStmt = "VI_ERROR_USER_BUF";
					break;
				case -1073807246:		// 0xBFFF0072
					retStmt = "VI_ERROR_RSRC_BUSY";
					break;
				case -1073807242:		// 0xBFFF0076
					retStmt = "VI_ERROR_NSUP_WIDTH";
					break;
				case -1073807240:		// 0xBFFF0078
					retStmt = "VI_ERROR_INV_PARAMETER";
					break;
				case -1073807239:		// 0xBFFF0079
					retStmt = "VI_ERROR_INV_PROT";
					break;
				case -1073807237:		// 0xBFFF007B
					retStmt = "VI_ERROR_INV_SIZE";
					break;
				case -1073807232:		// 0xBFFF0080
					retStmt = "VI_ERROR_WINDOW_MAPPED";
					break;
				case -1073807231:		// 0xBFFF0081
					retStmt = "VI_ERROR_NIMPL_OPER";
					break;
				case -1073807229:		// 0xBFFF0083
					retStmt = "VI_ERROR_INV_LENGTH";
					break;
				case -1073807215:		// 0xBFFF0091
					retStmt = "VI_ERROR_INV_MODE";
					break;
				case -1073807204:		// 0xBFFF009C
					retStmt = "VI_ERROR_SESN_NLOCKED";
					break;
				case -1073807203:		// 0xBFFF009D
					retStmt = "VI_ERROR_MEM_NSHARED";
					break;
				case -1073807202:		// 0xBFFF009E
					retStmt = "VI_ERROR_LIBRARY_NFOUND";
					break;
				case -1073807201:		// 0xBFFF009F
					retStmt = "VI_ERROR_NSUP_INTR";
					break;
				case -1073807200:		// 0xBFFF00A0
					retStmt = "VI_ERROR_INV_LINE";
					break;
				case -1073807199:		// 0xBFFF00A1
					retStmt = "VI_ERROR_FILE_ACCESS";
					break;
				case -1073807198:		// 0xBFFF00A2
					retStmt = "VI_ERROR_FILE_IO";
					break;
				case -1073807197:		// 0xBFFF00A3
					retStmt = "VI_ERROR_NSUP_LINE";
					break;
				case -1073807196:		// 0xBFFF00A4
					retStmt = "VI_ERROR_NSUP_MECH";
					break;
				case -1073807195:		// 0xBFFF00A5
					retStmt = "VI_ERROR_INTF_NUM_NCONFIG";
					break;
				case -1073807194:		// 0xBFFF00A6
					retStmt = "VI_ERROR_CONN_LOST";
					break;
				case 1073676290:		// 0x3FFF0002
					retStmt = "VI_SUCCESS_EVENT_EN";
					break;
				case 1073676291:		// 0x3FFF0003
					retStmt = "VI_SUCCESS_EVENT_DIS";
					break;
				case 1073676292:		// 0x3FFF0004
					retStmt = "VI_SUCCESS_QUEUE_EMPTY";
					break;
				case 1073676293:		// 0x3FFF0005
					retStmt = "VI_SUCCESS_TERM_CHAR";
					break;
				case 1073676294:		// 0x3FFF0006
					retStmt = "VI_SUCCESS_MAX_CNT";
					break;
				case 1073676413:		// 0x3FFF007D
					retStmt = "VI_SUCCESS_DEV_NPRESENT";
					break;
				case 1073676414:		// 0x3FFF007E
					retStmt = "VI_SUCCESS_TRIG_MAPPED";
					break;
				case 1073676416:		// 0x3FFF0080
					retStmt = "VI_SUCCESS_QUEUE_NEMPTY";
					break;
				case 1073676440:		// 0x3FFF0098
					retStmt = "VI_SUCCESS_NCHAIN";
					break;
				case 1073676441:		// 0x3FFF0099
					retStmt = "VI_SUCCESS_NESTED_SHARED";
					break;
				case 1073676442:		// 0x3FFF009A
					retStmt = "VI_SUCCESS_NESTED_EXCLUSIVE";
					break;
				case 1073676443:		// 0x3FFF009B
					retStmt = "VI_SUCCESS_SYNC";
					break;
				case 1073676300:		// 0x3FFF000C
					retStmt = "VI_WARN_QUEUE_OVERFLOW";
					break;
				case 1073676407:		// 0x3FFF0077
					retStmt = "VI_WARN_CONFIG_NLOADED";
					break;
				case 1073676418:		// 0x3FFF0082
					retStmt = "VI_WARN_NULL_OBJECT";
					break;
				case 1073676420:		// 0x3FFF0084
					retStmt = "VI_WARN_NSUP_ATTR_STATE";
					break;
				case 1073676421:		// 0x3FFF0085
					retStmt = "VI_WARN_UNKNOWN_STATUS";
					break;
				case 1073676424:		// 0x3FFF0088
					retStmt = "VI_WARN_NSUP_BUF";
					break;
				case 1073676457:		// 0x3FFF00A9
					retStmt = "VI_WARN_EXT_FUNC_NIMPL";
					break;

				// Codes not in the table are shown as their decimal value. Positive codes in the
				// table are success or warning codes, and negative codes are errors.
				default:
					retStmt = status.ToString();
					break;
			}
			return retStmt;
		}

		#endregion
	}
}
