using System;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// This is an internal data structure to use to provide the layer enabling information.
	/// </summary>
	/// <remarks>
	/// The purpose for this class is for the event handle to be able to initialize this 
	/// this data structure. In the instrument I/O monitor UI thread, this data structure 
	/// will be used to initialize the corresponding check box items in the layer pop up menu.
	/// When the user has changed to the layer enabling check box items, the event handle 
	/// performs validation on the state of each check box. If there has changed, then 
	/// this structure is used to store the returned information by the user change. If
	/// there is changed in layer selection and the instrument I/O monitor has entered
	/// continuous trace state, then the trace event handle will issue reinitiate request,
	/// so that the I/O layers under trace can be enabled immediately.
	/// </remarks>
	public class EnabledLayerInfo
	{
		/// <summary>
		/// Plain holder passed between the event handler and the UI thread; it does no locking.
		/// </summary>
		private string[] m_enabledLayers;
		private int[] m_enabledLayerIDs;
		private bool[] m_enableFlags;
		private bool m_globalEnable;
		private bool m_layersChanged;

		public EnabledLayerInfo()
		{
			this.m_enabledLayers = new string[0];
			this.m_enabledLayerIDs = new int[0];
			this.m_enableFlags = new bool[0];
			this.m_globalEnable = false;
			this.m_layersChanged = false;
		}

		/// <summary>
		/// The set of enabled layers. This is a null or zero length array to mean that no trace levels are enabled.
		/// </summary>
		public string[] EnabledLayers
		{
			// The setters copy the given array, so later changes by the caller are not seen here;
			// a null value throws.
			set
			{
				int len = value.Length;
				this.m_enabledLayers = new string[len];
				value.CopyTo(this.m_enabledLayers, 0);
			}
			get
			{
				// The getters hand out the stored array itself, so a caller can change its
				// contents.
				return (this.m_enabledLayers);
			}
		}

		/// <summary>
		/// The integer identifier for the enabled layer.
		/// </summary>
		public int[] EnabledLayerIDs
		{
			set
			{
				int len = value.Length;
				this.m_enabledLayerIDs = new int[len];
				value.CopyTo(this.m_enabledLayerIDs, 0);
			}
			get
			{
				return (this.m_enabledLayerIDs);
			}
		}

		public bool[] EnabledFlags
		{
			set
			{
				int len = value.Length;
				this.m_enableFlags = new bool[len];
				value.CopyTo(this.m_enableFlags, 0);
			}
			get
			{
				return (this.m_enableFlags);
			}
		}
		/// <summary>
		/// The flag to indicate whether the I/O instrument monitor 
		/// is trace enabled.
		/// </summary>
		public bool GlobalTraceEnable
		{
			set
			{
				this.m_globalEnable = value;
			}
			get
			{
				return (this.m_globalEnable);
			}
		}

		/// <summary>
		/// The flag to indicate whether there is different trace layer combination 
		/// selection. This is used to indicate UI and event handles for possible
		/// immediate activation of the new trace layer combination.
		/// </summary>
		public bool TraceLayersChanged
		{
			set
			{
				this.m_layersChanged = value;
			}
			get
			{
				return (this.m_layersChanged);
			}
		}
	}
}
