using System;
using System.Collections;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// This is the collection to store all the event data unpackers
	/// </summary>
	/// <remarks>
	/// An I/O plugin may have the capability to understand a different
	/// data format from another I/O plugin. Each I/O plugin may have
	/// their own data unpackers. This collection data structure is used
	/// to contain all the unpackers to be used by the instrument I/O
	/// level of event data.
	/// </remarks>
	public class TraceEventDataUnpackerCollection : CollectionBase
	{
		private string[] m_supportedLayers = new string[0];
		private int[]    m_supportedLayerIDs = new int[0];

		public TraceEventDataUnpackerCollection()
		{
		}

		/// <summary>
		/// Unpackers are unique by TypeName; a second with the same name is dropped.
		/// </summary>
		public void Add(IEventDataUnpacker unpacker)
		{
			if (!this.IsPresent(unpacker))
			{   
				this.List.Add(unpacker);
			}
		}
		
		private bool IsPresent(IEventDataUnpacker unpacker)
		{
			bool isthere = false;
			for (int i=0; i<this.Count; i++)
			{
				IEventDataUnpacker candidate = (IEventDataUnpacker) this.List[i];

				if (candidate.TypeName.Equals(unpacker.TypeName))
				{
					isthere = true;
					break;
				}
			}

			return(isthere);
		}


		/// <summary>
		/// The first unpacker in add order that handles the layer or the stream type wins; returns
		/// null when none does.
		/// </summary>
		public IEventDataUnpacker GetUnpackerFor(string layerName)
		{
			IEventDataUnpacker  unpacker = null;
			for(int i=0; i<this.Count; i++)
			{
				IEventDataUnpacker candidate = (IEventDataUnpacker) this.List[i];

				if (candidate.HandleLayer(layerName))
				{
					unpacker = candidate;
					break;
				}
				
				if (candidate.HandleInputStreamType(layerName))
				{
					unpacker = candidate;
					break;
				}
			}

			return (unpacker);
		}

		public string[] SupportedLayers
		{
			get
			{
				// Cached once filled; unpackers added later are not seen.
				if (this.m_supportedLayers.Length == 0)
				{
					int layerCount = 0;
					for (int i=0; i<this.Count; i++)
					{
						IEventDataUnpacker candidate = (IEventDataUnpacker) this.List[i];
						layerCount += candidate.SupportedLayers.Length;
					}

					if (layerCount > 0)
					{
						this.m_supportedLayers = new String[layerCount];
				
						int  index = 0;
						for (int i=0; i<this.Count; i++)
						{
							IEventDataUnpacker candidate = (IEventDataUnpacker) this.List[i];
					
							for (int j=0; j<candidate.SupportedLayers.Length; j++)
							{
								m_supportedLayers[index++] = candidate.SupportedLayers[j];
							}
						}
					}
				}

				return (this.m_supportedLayers);
			}
		}
		/// <summary>
		/// Returns the integer IDs for the supported layers.
		/// </summary>
		public int[] SupportedLayerIDs
		{
			get
			{
				if (this.m_supportedLayerIDs.Length == 0)
				{
					int layerCount = 0;
					for (int i=0; i<this.Count; i++)
					{
						IEventDataUnpacker candidate = (IEventDataUnpacker) this.List[i];
						// Counted from SupportedLayers so the ID array lines up with the names; an
						// unpacker with more IDs than names overruns it.
						layerCount += candidate.SupportedLayers.Length;
					}

					if (layerCount > 0)
					{
						this.m_supportedLayerIDs = new int[layerCount];
				
						int  index = 0;
						for (int i=0; i<this.Count; i++)
						{
							IEventDataUnpacker candidate = (IEventDataUnpacker) this.List[i];
					
							for (int j=0; j<candidate.SupportedLayerIDs.Length; j++)
							{
								m_supportedLayerIDs[index++] = candidate.SupportedLayerIDs[j];
							}
						}
					}
				}

				return (this.m_supportedLayerIDs);
			}
		}
	}
}
