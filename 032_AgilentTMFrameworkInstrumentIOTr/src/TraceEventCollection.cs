/*
 * Holds the trace events behind the list view and turns raw trace input into event objects through
 * an unpacker. The constructor registers a VisaSiclDataUnpacker as the default unpacker and
 * collects its help info; LoadUnpacker can add more unpackers from assemblies. XML events arrive
 * through AddXmlData and array events through Add or AddMerge, and all of them are unpacked by the
 * default unpacker. Merge folds an exit event into the latest matching enter event instead of
 * making a new row. Supported layer names, IDs and LayerInfos are cached after the first non-empty
 * result.
 */
using System;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// This class represents the collection of the xml trace data element
	/// held by the ListView.
	/// </summary>
	public class TraceEventCollection : CollectionBase
	{	
		/// <summary>
		/// Every add path unpacks through this one unpacker; the other unpackers in m_unpackers
		/// only contribute layers and help info here.
		/// </summary>
		private IEventDataUnpacker m_defaultUnpacker;
		private TraceEventDataUnpackerCollection m_unpackers = null;
		private LayerInfo[] m_layerInfos = new LayerInfo[0];
		private string[] m_supportedLayers = new string[0];
		private int[] m_supportedLayerIDs = new int[0];
		private string[] HelpFileLocation = new string[0];

		// new stuff for dynamic help
		private string[] m_helpAvailableLayers = new string[0];
		/// <summary>
		/// These arrays, and m_helpAvailableLayers, grow by concatenation: one block per unpacker,
		/// in the order the unpackers were registered.
		/// </summary>
		private string[] m_helpTopicPrefixes = new string[0];
		private string[] m_helpTopicSuffixes = new string[0];
		private string[] m_helpFilePaths = new string[0];
		/// <summary>
		/// Holds one ContextHelpInfo[] per registered unpacker; HelpAvailableFor searches them in
		/// that order.
		/// </summary>
		private ArrayList m_helpInfoList = new System.Collections.ArrayList();

		/// <summary>
		/// This is the constructor to initialize the data collection for
		/// the event data to be displayed on ListView.
		/// </summary>
		public TraceEventCollection()
		{
			try
			{

				// Construct the unpacked data collection
				this.m_unpackers = new TraceEventDataUnpackerCollection();

				m_defaultUnpacker = new VisaSiclDataUnpacker();
				this.m_unpackers.Add(this.m_defaultUnpacker);

				this.m_helpInfoList.Add(this.m_defaultUnpacker.DynamicHelpInfoArray);
				CopyStringArray(this.m_defaultUnpacker.HelpAvailableLayers, ref this.m_helpAvailableLayers);
				CopyStringArray(this.m_defaultUnpacker.HelpTopicPrefixes, ref this.m_helpTopicPrefixes);
				CopyStringArray(this.m_defaultUnpacker.HelpTopicSuffixes, ref this.m_helpTopicSuffixes);
				CopyStringArray(this.m_defaultUnpacker.HelpFilePaths, ref this.m_helpFilePaths);
			} 
			catch(Exception e)
			{
				// If the failure happens before m_defaultUnpacker is set, the add methods later
				// produce no events, because they check it for null.
				string s = e.Message;
			}
		}

		/// <summary>
		/// This returns all the IO layers supported by the TM runtime and the
		/// plugin unpackers respectively.
		/// </summary>
		public string[] SupportedLayers
		{
			get
			{
				// An empty array means "not computed yet", so when no layers exist, every read
				// asks the unpackers again.
				if (this.m_supportedLayers.Length == 0)
				{
					if (this.m_unpackers != null)
					{
						this.m_supportedLayers = this.m_unpackers.SupportedLayers;
					}
				}

				return (this.m_supportedLayers);
			}
		}
		/// <summary>
		/// Returns the integer layer IDs
		/// </summary>
		public int[] SupportedLayerIDs
		{
			get
			{
				if (this.m_supportedLayerIDs.Length == 0)
				{
					if (this.m_unpackers != null)
					{
						this.m_supportedLayerIDs = this.m_unpackers.SupportedLayerIDs;
					}
				}

				return (this.m_supportedLayerIDs);
			}
		} 

		public LayerInfo[] SupportedLayerInfos
		{
			get
			{
				// go to the cache first
				if (this.m_layerInfos.Length == 0)
				{
					// descending by layer ID
					int count = this.SupportedLayers.Length;
					// Builds an insertion sort in descending layer ID order; for example, IDs 2,
					// 5, 3 end up as 5, 3, 2. SupportedLayerIDs must have at least as many entries
					// as SupportedLayers.
					this.m_layerInfos = new LayerInfo[count];
					for (int i = 0; i < count; i++)
					{
						LayerInfo  info= new LayerInfo(this.SupportedLayers[i], this.SupportedLayerIDs[i],"");
						this.Insert(this.m_layerInfos, i, info);
					}
				}

				return(this.m_layerInfos);
			}
		}

		/// <summary>
		/// Add the specified data into the event collection.
		/// </summary>
		/// <param name="ed">data to be added</param>
		public void Add(IEventData ed)
		{
			this.List.Add(ed);
		}

		/// <summary>
		/// Looks for an exact, case-sensitive name match; the first hit across unpackers in
		/// registration order wins. When it returns false, the ref outputs are left as they were.
		/// </summary>
		public bool HelpAvailableFor(string layerName, ref string helpTopicPrefix,  
			ref string helpTopicSuffix,  ref string helpFilePath)
		{
			bool result = false;

			foreach(ContextHelpInfo[] helpInfo in m_helpInfoList)
			{
				for (int i=0; i<helpInfo.Length; i++)
				{
					if (string.Compare(helpInfo[i].m_helpAvailableLayer, layerName) == 0)
					{
						helpTopicPrefix = helpInfo[i].m_helpTopicPrefix;
						helpTopicSuffix = helpInfo[i].m_helpTopicSuffix;
						helpFilePath    = helpInfo[i].m_helpFilePath;
						return(true);
					}
				}
			}

			return (result);
		}

		/// <summary>
		/// Parses one XML event whose root's TraceSource attribute names the layer. A non-exit
		/// event is appended and itemPos is set to its index. An exit event is merged, and itemPos
		/// becomes the enter event's index, or -1. The unpacked event itself is returned even when
		/// it was merged or empty. Exceptions are swallowed, and itemPos then keeps its incoming
		/// value.
		/// </summary>
		public IEventData AddXmlData(string xmlEventData, ref int itemPos)
		{
			IEventData ed=null;
            XmlDocument xmlDoc = new XmlDocument();
            // Without a resolver, LoadXml fetches no external resources such as DTDs.
            xmlDoc.XmlResolver = null;
			// create a dom interface here
			try
			{
				xmlDoc.LoadXml(xmlEventData);
				XmlElement  xmlEventElem  = xmlDoc.DocumentElement;
				XmlNodeList nodeList      = xmlEventElem.ChildNodes;
				int         nodeCount     = nodeList.Count;

				if ((xmlEventElem != null) && (xmlEventElem.HasAttribute("TraceSource")))
				{
					string layerName = xmlEventElem.GetAttribute("TraceSource");
					if (this.m_defaultUnpacker != null)
					{
						ed = this.m_defaultUnpacker.UnpackEventData(xmlEventElem, nodeList, layerName);

						if (ed != null)
						{
							if (!ed.IsEmpty)
							{
								if (ed.IsExitEvent)
								{
									itemPos = Merge(ed);
								}
								else
								{
									itemPos = this.List.Count;
									this.List.Add(ed);
								}
							}

						}
					}
				}
			}
			catch
			{}

			return (ed);
		}

		public void Add(string description, Array eventData, 
						IviEventInfo ieInfo, 
						ref int itemPos)
		{
			IEventData  ed = null;
			int element;
			string layerName;
			
			// The layer name is the text after the first '|', so "A|B|C" gives "B|C"; with no bar,
			// the whole role name is used.
			element = ieInfo.m_roleName.IndexOf("|");
			if (element >= 0)
			{
				layerName = ieInfo.m_roleName.Substring(element + 1);
			}
			else
			{
				layerName = ieInfo.m_roleName;
			}
			
			if (this.m_defaultUnpacker != null)
			{
				ed = this.m_defaultUnpacker.UnpackEventData(description, 
															eventData, 
															ieInfo,
															layerName);
				if (ed != null)
				{
					if (!ed.IsEmpty)
					{
						// The lock covers both the choice of position and the insert, so the scan
						// and the insertion see the same list.
						lock(this)
						{
							if (this.List.Count == 0)
							{
								itemPos = 0;
								this.List.Add(ed);
							}
							else if(ed.CompareEventTime(this.Item(this.List.Count - 1)) >= 0)
							{
								itemPos = this.List.Count;							
								this.List.Add(ed);
							}
							else
							{
								// With one stored event pos is -1, and the event goes to index 0.
								int pos = this.List.Count - 2;
								if (pos >= 0)
								{
									for (; (pos >= 0) && (ed.CompareEventTime(this.Item(pos)) < 0); pos--);
								}

								this.List.Insert(pos + 1, ed);
								itemPos = pos + 1;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Unpacks like Add but never stores a new row: the event is only merged into its latest
		/// enter event. It returns that stored enter event, or null with itemPos -1 when none
		/// matches. An empty result is returned as is, with itemPos unchanged.
		/// </summary>
		public IEventData AddMerge(string description, Array eventData, 
			IviEventInfo ieInfo, 
			ref int itemPos)
		{
			IEventData  ed = null;
			int element;
			string layerName;
			
			element = ieInfo.m_roleName.IndexOf("|");
			if (element >= 0)
			{
				layerName = ieInfo.m_roleName.Substring(element + 1);
			}
			else
			{
				layerName = ieInfo.m_roleName;
			}
			
			if (this.m_defaultUnpacker != null)
			{
				ed = this.m_defaultUnpacker.UnpackEventData(description, 
					eventData, 
					ieInfo,
					layerName);
				if (ed != null)
				{
					if (!ed.IsEmpty)
					{
						itemPos = Merge(ed);
						if (itemPos < 0)
						{
							ed = null;
						}
						else
						{
							ed = Item(itemPos);
						}
					}
				}
			}
			return(ed);
		}

		/// <summary>
		/// Remove the data from collection based on the specified index.
		/// </summary>
		/// <param name="index">index of data to be removed</param>
		public void Remove(int index)
		{
			if ((index <= Count - 1) && (index >= 0))
				List.RemoveAt(index);
		}
		
		/// <summary>
		/// Retrieve the data based on the specified index.
		/// </summary>
		/// <param name="index">index of data requested</param>
		/// <returns>data at specified index</returns>
		public IEventData Item(int index)
		{
			return (IEventData) List[index];
		}

		#region private helper method

		/// <summary>
		/// Scans from newest to oldest, so only the nearest enter event that accepts ed absorbs it;
		/// returns that event's index, or -1 when none does.
		/// </summary>
		private int Merge(IEventData ed)
		{			
			int index = -1;
			
			IEventData currentEd;
			for (int i=this.Count-1; i>=0; i--)
			{
				currentEd = this.Item(i);
				if (currentEd.IsEnterEventFor(ed))
				{
					currentEd.Merge(ed);
					index = i;
					break;
				}
			}

			return (index);			
		}

		/// <summary>
		/// Replaces dest with a new array of dest's strings followed by source's; for example, {a}
		/// plus {b,c} gives {a,b,c}. string.Copy throws on null entries.
		/// </summary>
		private void CopyStringArray(string[] source, ref string[] dest)
		{
			int destLen    = dest.Length;
			int newArraySize  = source.Length + destLen;

			string[] newArray = new string[newArraySize];

			int j = 0;
			for (; j < destLen; j++)
			{
				newArray[j] = string.Copy(dest[j]);
			}

			int sourceIndex = 0;
			for (int i = j; i < newArraySize; i++)
			{
				newArray[i] = string.Copy(source[sourceIndex++]);
			}

			dest = new string[newArraySize];
			dest = newArray;
		}

		/// <summary>
		/// Returns null when the file is missing. Otherwise it loads the assembly, instantiates the
		/// first class that implements an interface named IEventDataUnpacker (matched ignoring
		/// case), registers it and appends its help info. m_unpackers skips a duplicate TypeName,
		/// but the help info is still appended. Exceptions are swallowed.
		/// </summary>
		private IEventDataUnpacker LoadUnpacker(string filepath)
		{
			IEventDataUnpacker unpacker = null;
			if(!File.Exists(filepath))
				return (unpacker);

			try
			{
				// loading a dll and look for the unpacker
				Assembly a = Assembly.LoadFrom(filepath);
				Type[] types = a.GetTypes();
				string fullname = "";
				foreach(Type t in types)
				{
					if(t.IsClass)
					{
						Type ti = t.GetInterface("IEventDataUnpacker", true);
						if(ti != null)
						{
							fullname = t.FullName;
							break;
						}
					}
				}

				unpacker = (IEventDataUnpacker) a.CreateInstance(fullname);
				this.m_unpackers.Add(unpacker);

				this.m_helpInfoList.Add(unpacker.DynamicHelpInfoArray);
				CopyStringArray(unpacker.HelpAvailableLayers, ref this.m_helpAvailableLayers);
				CopyStringArray(unpacker.HelpTopicPrefixes, ref this.m_helpTopicPrefixes);
				CopyStringArray(unpacker.HelpTopicSuffixes, ref this.m_helpTopicSuffixes);
				CopyStringArray(unpacker.HelpFilePaths, ref this.m_helpFilePaths);
			}
			catch(Exception)
			{}

			return (unpacker);
		}

		/// <summary>
		/// Places linfo among the filled entries 0 to pos-1, before the first one whose ID is not
		/// greater, and shifts later entries right into slot pos. With equal IDs, the newer entry
		/// goes first. Returns the chosen index.
		/// </summary>
		private int Insert(LayerInfo[] layerInfos, int pos, LayerInfo linfo)
		{
			int insertPos=0;
			for (;pos>insertPos; insertPos++)
			{
				if (linfo.m_layerID >= layerInfos[insertPos].m_layerID)
				{
					break;
				}
			}

			if (insertPos == pos)
			{
				layerInfos[pos] = linfo;
			}
			else
			{
				for (int i=pos; i>insertPos; i--)
				{
					layerInfos[i] = layerInfos[i-1];
				}
				layerInfos[insertPos] = linfo;
			}
			return (insertPos);
		}
		#endregion 
	}
}
