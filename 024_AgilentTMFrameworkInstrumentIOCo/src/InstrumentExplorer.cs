/*
 * Shows an IVI configuration store as a tree and lets the user edit, load, save and discover
 * instruments for it. The root node holds one node per VISA interface plus a folder for
 * descriptors that are not VISA names; hardware assets sit under these, and logical names sit
 * under the asset their session uses. Loading resets every map and the COM store, rebuilds the
 * tree, and arms a file watcher that offers to reload when the file changes on disk. Discovery
 * runs InstrumentFinder calls on background threads through RunThreadWorker, merges the results
 * into the tree, and keeps them in m_discoveredInstruments. IdentifyDetectedInstruments reads
 * those results, so DiscoverInstruments must run first after each load. Connection status is held
 * only in each node's image index, and ImageIndex turns it back into text for the details view.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ivi.ConfigServer.Interop;
using Agilent.TMFramework;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.InstrumentIO.Discovery;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;

#endregion //Using

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	#region InstrumentExplorer

	/// <summary>
	/// Provides a UI for configuring an IVI Configuration Store. This control
	/// can be embedded into another control, and allows the displayed Config Store
	/// to be loaded/saved/etc. via the containing control.
	/// </summary>
	public class InstrumentExplorer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Used by ConfigFile_Changed to run LoadConfigStore on the control's thread through
		/// Invoke, because the watcher raises Changed on another thread.
		/// </summary>
		private delegate void LoadConfigStoreDelegate(string path);
		/// <summary>
		/// Used with BeginInvoke so that progress raised on a worker thread reaches
		/// OnProgressUpdate on the control's thread.
		/// </summary>
		private delegate void OnProgressUpdateDelegate(ProgressUpdateEventArgs e);

		#region ImageIndex
		/// <summary>
		/// Positions of the images in m_treeViewImageList, so each constant must match the order of
		/// images in the ImageStream resource. Instrument icons come in pairs, a plain one and a
		/// VXI one for each status, and this class maps statuses to icons and icons back to status
		/// text.
		/// </summary>
		private sealed class ImageIndex
		{
			internal const int Unknown = 0;
			internal const int Computer = 1;
			internal const int ComputerFileModified = 2;
			internal const int FolderClosed = 3;
			internal const int FolderOpen = 4;
			internal const int AsrlInterface = 5;
			internal const int GpibInterface = 6;
			internal const int GpibLanInterface = 7;
			internal const int GpibUsbInterface = 8;
			internal const int VxiInterface = 9;
			internal const int TcpipInterface = 10;
			internal const int UsbInterface = 11;
			internal const int UsbLanInterface = 12;
			internal const int UnknownStatusInstrument = 13;
			internal const int ConnectedInstrument = 14;
			internal const int NotConnectedInstrument = 15;
			internal const int IdentifiedInstrument = 16;
			internal const int IdentifyFailedInstrument = 17;
			internal const int UnknownStatusVxiInstrument = 18;
			internal const int ConnectedVxiInstrument = 19;
			internal const int NotConnectedVxiInstrument = 20;
			internal const int IdentifiedVxiInstrument = 21;
			internal const int IdentifyFailedVxiInstrument = 22;
			internal const int DirectIOSession = 23;
			internal const int UIDSession = 24;
			internal const int IviSession = 25;
			internal const int UnknownSession = 26;
			/// <summary>
			/// Private constructor: the class only holds constants and static helpers.
			/// </summary>
			private ImageIndex(){}
			/// <summary>
			/// Picks an icon from the descriptor text alone, for cases with no discovery attributes
			/// (a freshly loaded asset, or one marked not connected). A descriptor that does not
			/// parse gives UnknownStatusInstrument for every status, so a non-VISA asset never
			/// shows "not connected". Vxi and GpibVxi interfaces get the VXI variant.
			/// </summary>
			internal static int GetHardwareAssetIndex(
				string resource, 
				HardwareAssetStatus status)
			{
				int imageIndex;
				// Null here means the descriptor is not a valid VISA resource name.
				VisaResourceName rsrcName = VisaResourceName.TryParse(resource);
				
				if(rsrcName != null)
				{
					switch(status)
					{
						case HardwareAssetStatus.VisaResourceInitialState:
						case HardwareAssetStatus.NonVisaResourceInitialState:
							if(rsrcName.InterfaceType == VisaInterfaceType.Vxi ||
								rsrcName.InterfaceType == VisaInterfaceType.GpibVxi)
								imageIndex = UnknownStatusVxiInstrument;
							else
								imageIndex = UnknownStatusInstrument;
							break;
						case HardwareAssetStatus.NotConnected:
							if(rsrcName.InterfaceType == VisaInterfaceType.Vxi ||
								rsrcName.InterfaceType == VisaInterfaceType.GpibVxi)
								imageIndex = NotConnectedVxiInstrument;
							else
								imageIndex = NotConnectedInstrument;
							break;
						// Detection statuses need attributes, so this overload treats them as
						// unknown.
						default:
							imageIndex = UnknownStatusInstrument;
							break;
					}
				}
				else
					imageIndex = UnknownStatusInstrument;

				return imageIndex;
			}

			/// <summary>
			/// Picks an icon from discovery attributes, so the attribute type rather than the
			/// descriptor decides the VXI variant and the connected look. The two initial states
			/// fall back to the string overload using the attributes' resource name.
			/// </summary>
			internal static int GetHardwareAssetIndex(
				InstrAttributes instrAttributes,
				HardwareAssetStatus status)
			{
				int imageIndex;

				switch(status)
				{
					case HardwareAssetStatus.VisaResourceInitialState:
					case HardwareAssetStatus.NonVisaResourceInitialState:
						imageIndex = GetHardwareAssetIndex(
							instrAttributes.ResourceName,
							status);
						break;
					case HardwareAssetStatus.NotConnected:
						if(instrAttributes is VxiInstrAttributes ||
							instrAttributes is GpibVxiInstrAttributes)
							imageIndex = NotConnectedVxiInstrument;
						else 
							imageIndex = NotConnectedInstrument;
						break;
					// VXI and USB attributes show as connected. GPIB attributes show as connected
					// only when their InterfaceProtocol is Unknown, with the VXI icon if they are
					// also GpibVxiInstrAttributes. Any other detected instrument keeps an
					// unknown-status icon, VXI variant for GpibVxiInstrAttributes.
					case HardwareAssetStatus.DetectedByVisa:
						if(instrAttributes is VxiInstrAttributes)
							imageIndex = ConnectedVxiInstrument;
						else if(instrAttributes is UsbInstrAttributes)
							imageIndex = ConnectedInstrument;
						else
						{
							GpibInstrAttributes gpibInstrAtrs = 
								instrAttributes as GpibInstrAttributes;
							if(gpibInstrAtrs != null && 
								gpibInstrAtrs.InterfaceProtocol == 
									AgVisaInterfaceProtocol.Unknown)
								if(instrAttributes is GpibVxiInstrAttributes)
									imageIndex = ConnectedVxiInstrument;
								else
									imageIndex = ConnectedInstrument;
							else if(instrAttributes is GpibVxiInstrAttributes)
								imageIndex = UnknownStatusVxiInstrument;
							else
								imageIndex = UnknownStatusInstrument;
						}
						break;
					case HardwareAssetStatus.Identified:
						if(instrAttributes is VxiInstrAttributes ||
							instrAttributes is GpibVxiInstrAttributes)
							imageIndex = IdentifiedVxiInstrument;
						else
							imageIndex = IdentifiedInstrument;
						break;
					case HardwareAssetStatus.FailedToIdentify:
						if(instrAttributes is VxiInstrAttributes ||
							instrAttributes is GpibVxiInstrAttributes)
							imageIndex = IdentifyFailedVxiInstrument;
						else
							imageIndex = IdentifyFailedInstrument;
						break;
					default:
						imageIndex = UnknownStatusInstrument;
						break;
				}

				return imageIndex;
			}

			/// <summary>
			/// Turns an icon back into the connection-status text shown in the details view; both
			/// variants of a status share one text. Indexes outside the five instrument status
			/// pairs, such as interface or session icons, give an empty string.
			/// </summary>
			internal static string GetDescriptionForImageIndex(int index)
			{
				string description = string.Empty;

				switch(index)
				{
					case UnknownStatusInstrument:
					case UnknownStatusVxiInstrument:
						description = SR.GetString(
							"Details_ConnStatus_Unknown");
						break;
					case NotConnectedInstrument:
					case NotConnectedVxiInstrument:
						description = SR.GetString(
							"Details_ConnStatus_NotConnected");
						break;
					case ConnectedInstrument:
					case ConnectedVxiInstrument:
						description = SR.GetString(
							"Details_ConnStatus_Connected");
						break;
					case IdentifiedInstrument:
					case IdentifiedVxiInstrument:
						description = SR.GetString(
							"Details_ConnStatus_Identified");
						break;
					case IdentifyFailedInstrument:
					case IdentifyFailedVxiInstrument:
						description = SR.GetString(
							"Details_ConnStatus_FailedToIdentify");
						break;
				}
				return description;
			}
		}
		#endregion //ImageIndex

		#region FindResourcesThreadWorker

		/// <summary>
		/// Runs InstrumentFinder.FindResources for one search expression on the thread
		/// RunThreadWorker starts; the result is read only after that thread has ended.
		/// </summary>
		private class FindResourcesThreadWorker : ThreadWorker
		{
			private InstrumentFinder m_instrumentFinder;
			private string m_searchExpression;
			private string[] m_instrResources;

			public FindResourcesThreadWorker(
				InstrumentFinder instrumentFinder,
				string searchExpression)
			{
				m_instrumentFinder = instrumentFinder;
				m_searchExpression = searchExpression;
			}

			/// <summary>
			/// Rethrows an exception stored in m_exception, so a failure in the search surfaces on
			/// the thread that reads the result.
			/// </summary>
			public string[] InstrResourcesFound
			{
				get
				{
					if(m_exception != null)
						throw m_exception;
					return m_instrResources;
				}
			}
			
			/// <summary>
			/// Stops a running search in two steps: it asks the finder to cancel, waits three
			/// seconds, then aborts the thread if one is still set. It returns at once if already
			/// cancelled or if no thread exists. Called from CancelOperation on the UI thread, so
			/// that thread is blocked during the wait.
			/// </summary>
			public override void Cancel() 
			{
				if(m_cancelled || WorkerThread == null) 
					return;
				m_cancelled = true;
				m_instrumentFinder.CancelFindResourcesInvocation();
				Thread.Sleep(3000);
				lock(this)
				{
					if(WorkerThread != null)
						WorkerThread.Abort();
				}
			}
			
			/// <summary>
			/// Runs on the worker thread and only stores the finder's result.
			/// </summary>
			public override void PerformWork() 
			{
				m_instrResources = m_instrumentFinder.FindResources(
					m_searchExpression);
			}
		}

		#endregion //FindResourcesThreadWorker

		#region GetInstrAttributesThreadWorker

		/// <summary>
		/// Same pattern as FindResourcesThreadWorker, reading attributes for the resource names the
		/// search returned.
		/// </summary>
		private class GetInstrAttributesThreadWorker : ThreadWorker
		{
			private InstrumentFinder m_instrumentFinder;
			private string[] m_instrResourceNames;
			private InstrAttributes[] m_instrAttributes;

			public GetInstrAttributesThreadWorker(
				InstrumentFinder instrumentFinder,
				string[] instrResourceNames)
			{
				m_instrumentFinder = instrumentFinder;
				m_instrResourceNames = instrResourceNames;
			}

			/// <summary>
			/// Rethrows a stored worker exception; otherwise one attribute set per resource, in the
			/// order DiscoverInstruments then copies into m_discoveredInstruments.
			/// </summary>
			public InstrAttributes[] InstrAttributes
			{
				get
				{
					if(m_exception != null)
						throw m_exception;
					return m_instrAttributes;
				}
			}
			
			public override void Cancel() 
			{
				if(m_cancelled || WorkerThread == null) 
					return;
				m_cancelled = true;
				m_instrumentFinder.CancelGetInstrAttributesInvocation();
				Thread.Sleep(3000);
				lock(this)
				{
					if(WorkerThread != null)
						WorkerThread.Abort();
				}
			}
			
			public override void PerformWork() 
			{
				m_instrAttributes = m_instrumentFinder.GetInstrAttributes(
					m_instrResourceNames);
			}
		}
		#endregion //GetInstrAttributesThreadWorker

		#region IdentifyInstrumentsThreadWorker
		/// <summary>
		/// Same pattern, sending identification queries to the given resource names.
		/// </summary>
		private class IdentifyInstrumentsThreadWorker : ThreadWorker
		{
			private InstrumentFinder m_instrumentFinder;
			private string[] m_instrResourceNames;
			private string[] m_idnResponses;

			public IdentifyInstrumentsThreadWorker(
				InstrumentFinder instrumentFinder,
				string[] instrResourceNames)
			{
				m_instrumentFinder = instrumentFinder;
				m_instrResourceNames = instrResourceNames;
			}

			/// <summary>
			/// Responses line up by index with the names passed in; MergeIdnResponses relies on
			/// that pairing.
			/// </summary>
			public string[] IdnResponses
			{
				get
				{
					if(m_exception != null)
						throw m_exception;
					return m_idnResponses;
				}
			}
			
			public override void Cancel() 
			{
				if(m_cancelled || WorkerThread == null) 
					return;
				m_cancelled = true;
				m_instrumentFinder.CancelIdentifyInstrResourcesInvocation();
				Thread.Sleep(3000);
				lock(this)
				{
					if(WorkerThread != null)
						m_workerThread.Abort();
				}
			}
			
			public override void PerformWork() 
			{
				m_idnResponses = m_instrumentFinder.IdentifyInstrResources(
					m_instrResourceNames);
			}
		}

		#endregion //IdentifyInstrumentsThreadWorker

		/// <summary>
		/// Input to ImageIndex only; nodes keep no status field, so the icon is the only record of
		/// an asset's status.
		/// </summary>
		private enum HardwareAssetStatus
		{
			VisaResourceInitialState,
			NonVisaResourceInitialState,
			NotConnected,
			DetectedByVisa,
			Identified,
			FailedToIdentify
		}

		#region Instance Data

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Name of the IviStructure data component that stores discovery details on each hardware
		/// asset. AddInstrResourceInfoToHardwareAssetDataComps writes it,
		/// AddIdnResponseToHardwareAssetDataComps updates it, and GetInstrumentIdentification and
		/// AddHardwareAssetDetails read it.
		/// </summary>
		private string m_hwAssetDetailsCompName = "AgtInstrExplorerDetails";
		private System.Windows.Forms.TreeView m_treeView;
		private System.Windows.Forms.ImageList m_treeViewImageList;
		private System.Windows.Forms.ContextMenu m_contextMenu;
		/// <summary>
		/// COM store in use; InitializeConfigDependentFields replaces it on every load, and Dispose
		/// releases it.
		/// </summary>
		private Ivi.ConfigServer.Interop.IviConfigStore m_configStore;

		private System.Windows.Forms.TreeNode m_rootNode;
		/// <summary>
		/// Folder for assets whose descriptor is not a VISA name; created on first use and set to
		/// null when it empties or the store is reset.
		/// </summary>
		private System.Windows.Forms.TreeNode m_nonVisaAddressesNode;
		/// <summary>
		/// Node under the mouse when the context menu last opened; menu handlers and
		/// DisplayAddHardwareAssetDialog act on this node, not on the selected one.
		/// </summary>
		private System.Windows.Forms.TreeNode m_contextMenuTreeNode;
		/// <summary>
		/// Interface node by its name, such as "GPIB0", so every asset on one interface shares one
		/// node.
		/// </summary>
		private Hashtable m_visaInterfaceNodes;
		/// <summary>
		/// Tree node by its IviHardwareAsset; logical names find their parent node here, and both
		/// merge steps walk its values.
		/// </summary>
		private Hashtable m_hardwareAssetNodes;
		/// <summary>
		/// Nodes created by the latest discovery, stored with key and value both the node and used
		/// as a set; only these are renamed from identification replies.
		/// </summary>
		private Hashtable m_newHardwareAssetNodes;
		/// <summary>
		/// Hardware asset names in use, kept as keys with null values, for GenerateUniqueName;
		/// Hashtable keys compare case-sensitively here.
		/// </summary>
		private Hashtable m_existingHwAssetNames;
		/// <summary>
		/// Worker currently running, so CancelOperation can reach it; null when no operation runs.
		/// </summary>
		private ThreadWorker m_threadWorker;
		/// <summary>
		/// Results of the last completed discovery; empty after each load, which makes
		/// IdentifyDetectedInstruments return at once.
		/// </summary>
		private InstrumentInfo[] m_discoveredInstruments;
		private FileSystemWatcher m_fileSysWatcher;
		/// <summary>
		/// Write time seen at the previous Changed event; starts at DateTime.MinValue, so the first
		/// event is never filtered out.
		/// </summary>
		private DateTime m_prevLastWriteTime;

		/// <summary>
		/// False while a worker runs; the context menu then disables all of its items.
		/// </summary>
		private bool m_uiEnabled;
		private bool m_confirmOnShiftDelete;
		/// <summary>
		/// Dirty flag, mirrored by a " *" suffix and a different icon on the root node.
		/// </summary>
		private bool m_modified;
		private string m_configStorePath;
		/// <summary>
		/// Root text without the " *" mark; SetModified and ClearModified rebuild the visible text
		/// from it.
		/// </summary>
		private string m_rootNodeName;

		#endregion //Instance Data

		#region Events

		public event ProgressUpdateEventHandler ProgressUpdate;
		public event ContextMenuPopupEventHandler ContextMenuPopup;
		public event TreeViewEventHandler TreeNodeModified;
		public event TreeViewCancelEventHandler DeletingNode;
		public event TreeViewEventHandler DeletedNode;

		#endregion //Events

		#region Construction

		/// <summary>
		/// The root node must exist before InitializeConfigDependentFields, which clears its
		/// children and creates the first empty COM store.
		/// </summary>
		public InstrumentExplorer()
		{
			InitializeComponent();
			
			string newConfigName = SR.GetString("NodeText_RootNewConfig");
			m_rootNodeName = string.Format(newConfigName, 
				System.Environment.MachineName);
			m_rootNode = new System.Windows.Forms.TreeNode(
				m_rootNodeName,	ImageIndex.Computer, ImageIndex.Computer);
			m_treeView.Nodes.Add(m_rootNode);

			InitializeConfigDependentFields();
			
			m_modified = false;
			m_uiEnabled = true;
		}
		#endregion //Construction

		#region Synthesizer Generated Code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Events are switched off before the watcher is disposed, so no further Changed
			// handler runs against a control being torn down.
			if(disposing)
			{
				if(components != null)
					components.Dispose();
				if(m_fileSysWatcher != null)
				{
					m_fileSysWatcher.EnableRaisingEvents = false;
					m_fileSysWatcher.Dispose();
				}
			}

			// Release the COM object, regardless of whether or not the
			// disposing flag is set (i.e. from a call to Dispose or a call
			// to Finalize).
			if(m_configStore != null && Marshal.IsComObject(m_configStore))
				Marshal.ReleaseComObject(m_configStore);

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new 
				System.Resources.ResourceManager(typeof(InstrumentExplorer));
			this.m_treeViewImageList = new System.Windows.Forms.ImageList(
				this.components);
			this.m_treeView = new System.Windows.Forms.TreeView();
			this.m_contextMenu = new System.Windows.Forms.ContextMenu();
			this.SuspendLayout();
			// 
			// m_treeViewImageList
			// 
			this.m_treeViewImageList.ColorDepth = 
				System.Windows.Forms.ColorDepth.Depth8Bit;
			this.m_treeViewImageList.ImageSize =
				((System.Drawing.Size)(resources.GetObject(
					"m_treeViewImageList.ImageSize")));
			this.m_treeViewImageList.ImageStream = 
				((System.Windows.Forms.ImageListStreamer)(resources.GetObject(
				"m_treeViewImageList.ImageStream")));
			this.m_treeViewImageList.TransparentColor = 
				System.Drawing.Color.Transparent;
			// 
			// m_treeView
			// 
			this.m_treeView.AccessibleDescription = 
				((string)(resources.GetObject(
					"m_treeView.AccessibleDescription")));
			this.m_treeView.AccessibleName = 
				((string)(resources.GetObject("m_treeView.AccessibleName")));
			this.m_treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(
				resources.GetObject("m_treeView.Anchor")));
			this.m_treeView.BackgroundImage = 
				((System.Drawing.Image)(resources.GetObject(
					"m_treeView.BackgroundImage")));
			this.m_treeView.ContextMenu = this.m_contextMenu;
			this.m_treeView.Dock = ((System.Windows.Forms.DockStyle)(
				resources.GetObject("m_treeView.Dock")));
			this.m_treeView.Enabled = ((bool)(resources.GetObject(
				"m_treeView.Enabled")));
			this.m_treeView.Font = ((System.Drawing.Font)(resources.GetObject(
				"m_treeView.Font")));
			this.m_treeView.HideSelection = false;
			this.m_treeView.ImageIndex = ((int)(resources.GetObject(
				"m_treeView.ImageIndex")));
			this.m_treeView.ImageList = this.m_treeViewImageList;
			this.m_treeView.ImeMode = ((System.Windows.Forms.ImeMode)(
				resources.GetObject("m_treeView.ImeMode")));
			this.m_treeView.Indent = ((int)(resources.GetObject(
				"m_treeView.Indent")));
			this.m_treeView.ItemHeight = ((int)(resources.GetObject(
				"m_treeView.ItemHeight")));
			this.m_treeView.Location = ((System.Drawing.Point)(resources.GetObject(
				"m_treeView.Location")));
			this.m_treeView.Name = "m_treeView";
			this.m_treeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(
				resources.GetObject("m_treeView.RightToLeft")));
			this.m_treeView.SelectedImageIndex = ((int)(resources.GetObject(
				"m_treeView.SelectedImageIndex")));
			this.m_treeView.Size = ((System.Drawing.Size)(resources.GetObject(
				"m_treeView.Size")));
			this.m_treeView.Sorted = true;
			this.m_treeView.TabIndex = ((int)(resources.GetObject(
				"m_treeView.TabIndex")));
			this.m_treeView.Text = resources.GetString("m_treeView.Text");
			this.m_treeView.Visible = ((bool)(resources.GetObject(
				"m_treeView.Visible")));
			this.m_treeView.KeyDown += new 
				System.Windows.Forms.KeyEventHandler(this.TreeView_KeyDown);
			this.m_treeView.MouseDown += new 
				System.Windows.Forms.MouseEventHandler(
					this.TreeView_MouseDown);
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.RightToLeft = 
				((System.Windows.Forms.RightToLeft)(resources.GetObject(
					"m_contextMenu.RightToLeft")));
			this.m_contextMenu.Popup += new System.EventHandler(
				this.TreeViewContextMenu_Popup);
			// 
			// InstrumentExplorer
			// 
			this.AccessibleDescription = ((string)(resources.GetObject(
				"$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject(
				"$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject(
				"$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject(
				"$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject(
				"$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(
				"$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.m_treeView});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject(
				"$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject(
				"$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject(
				"$this.Location")));
			this.Name = "InstrumentExplorer";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject(
				"$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);
		}
		#endregion //Synthesizer Generated Code

		#region Public Interface

		/// <summary>
		/// Has the loaded Configuration Store been modified since being loaded,
		/// or since the last Save?
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(
			 DesignerSerializationVisibility.Hidden)]
		public bool IsModified {get {return m_modified;}}

		/// <summary>
		/// The Configuration Store being explored in this InstrumentExplorer
		/// control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(
			 DesignerSerializationVisibility.Hidden),CLSCompliant(false)]
		public IviConfigStore ConfigStore {get {return m_configStore;}}

		/// <summary>
		/// Returns the location of the IVI Configuration Store being managed
		/// within this control as being the "master" configuration store for
		/// the system.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(
			 DesignerSerializationVisibility.Hidden)]
		public string MasterStoreLocation
		{
			// A COM failure is rethrown as IviConfigStoreException; UpdateRootNodeText and
			// ConfigFile_Changed catch it and use an empty location instead.
			get
			{
				try
				{
					return m_configStore.MasterLocation;
				}
				catch(COMException comEx)
				{
					string msg = SR.GetString("IviCsEx_MasterStoreNotFound");
					throw new IviConfigStoreException(msg, comEx);
				}
			}
		}
		
		/// <summary>
		/// Returns the current configuration store path.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(
			 DesignerSerializationVisibility.Hidden)]
		public string CurrentStoreLocation
		{
			get{return m_configStorePath;}
		}

		/// <summary>
		/// The TreeView control containing instruments and other 
		/// Config Store configuration information.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(
			 DesignerSerializationVisibility.Hidden)]
		public TreeView TreeView {get {return m_treeView;}}
		
		/// <summary>
		/// A value indicating if a confirmation dialog should be displayed when
		/// shift-delete is used to delete an instrument or a session from the 
		/// tree.
		/// </summary>
		public bool ConfirmOnShiftDelete 
		{
			get{return m_confirmOnShiftDelete;} 
			set{m_confirmOnShiftDelete = value;}
		}

		/// <summary>
		/// Loads the "master" Configuration Store for the system, and 
		/// refreshes the display to represent its contents.
		/// </summary>
		public void LoadMasterStore()
		{
			// Throws IviConfigStoreException when the master location cannot be read.
			LoadConfigStore(MasterStoreLocation);
		}

		/// <summary>
		/// Loads the specified Configuration Store file, and refreshes the
		/// display to represent its contents.
		/// </summary>
		/// <param name="path">
		/// The file path of the Configuration store to load.
		/// </param>
		public void LoadConfigStore(string path)
		{
			// The path is recorded before loading starts, so it stays recorded even when
			// Deserialize fails.
			if(path == null)
				throw new ArgumentNullException("path");
			m_configStorePath = path;

			try
			{
				// Stops watching the old file while the store is replaced.
				if(m_fileSysWatcher != null)
					m_fileSysWatcher.EnableRaisingEvents = false;

				// Drops all nodes, maps and discovery results and releases the old COM store,
				// leaving a new empty store for Deserialize to fill. If Deserialize then fails,
				// the tree stays empty and the watcher stays off.
				InitializeConfigDependentFields();
				m_configStore.Deserialize(path);
				// The watcher is armed on the new file only after a successful load.
				InstallFileSystemWatcher(path);
			}
			catch(COMException comEx)
			{
				string msg = string.Format(SR.GetString("IviCsEx_LoadFailed"),
					path);
				throw new IviConfigStoreException(msg, comEx);
			}
			
			// The dirty mark is cleared first, then the root text is set from the path and the
			// tree is rebuilt from the loaded store.
			ClearModified();
			UpdateRootNodeText(path);
			ViewByConnection(m_rootNode);
			m_rootNode.ExpandAll();
		}
		
		/// <summary>
		/// Saves the Configuration Store being managed by this control to the
		/// "master" IVI Configuration Store location as reported by the 
		/// configuration store.
		/// </summary>
		public void SaveToMasterConfigStore()
		{
			// Reads MasterLocation directly rather than through MasterStoreLocation, so a failure
			// here surfaces as the COMException itself.
			SaveConfigStore(m_configStore.MasterLocation);
		}

		/// <summary>
		/// Saves the Configuration Store being managed by this control to the
		/// location last specified via either LoadConfigStore or 
		/// SaveConfigStore(path).
		/// </summary>
		public void SaveConfigStore()
		{
			// Before any load or save the path is null, and the overload throws
			// ArgumentNullException.
			SaveConfigStore(m_configStorePath);
		}

		/// <summary>
		/// Saves the Configuration Store being managed by this control to the 
		/// specified path.
		/// </summary>
		/// <param name="path">The path to save the store to.</param>
		public void SaveConfigStore(string path)
		{
			if(path == null)
				throw new ArgumentNullException("path");
			
			try
			{
				// Watching stops during the save, so writing the file does not prompt the user to
				// reload the control's own changes.
				if(m_fileSysWatcher != null)
					m_fileSysWatcher.EnableRaisingEvents = false;

				//Attempt to back up the config store. If the backup fails
				//for any reason, ignore the exception.
				if(System.IO.File.Exists(path) &&
					System.IO.Path.GetExtension(path) != ".bak")
				{
					try
					{
						System.IO.File.Copy(path,
							System.IO.Path.ChangeExtension(path, ".bak"), true);
					}
					catch(Exception)
					{}
				}

				// Unlike LoadConfigStore, the path is recorded only after Serialize succeeds, then
				// the watcher is moved to it.
				m_configStore.Serialize(path);
				m_configStorePath = path;
				InstallFileSystemWatcher(path);
			}
			catch(COMException comEx)
			{
				string msg = string.Format(SR.GetString("IviCsEx_SaveFailed"),
					path);
				throw new IviConfigStoreException(msg, comEx);
			}
			
			// Clears the dirty mark, then sets the root text for the master or non-master
			// location.
			ClearModified();
			UpdateRootNodeText(path);
		}

		/// <summary>
		/// Displays a dialog for adding a new hardware asset to the 
		/// configuration store.
		/// </summary>
		public void DisplayAddHardwareAssetDialog()
		{
			// Prefills the dialog with a sample descriptor for the interface node the last context
			// menu was opened on; otherwise a GPIB sample is used. Example: an interface node for
			// GPIB number 1 gives "GPIB1::22::INSTR". USB always gives "UsbDevice1", and interface
			// types not listed leave the text empty.
			IviHardwareAssetEditorDialog dialog = null;
			
			try
			{
				StringBuilder rsrcDescBuilder = new StringBuilder(
					"GPIB0::22::INSTR");
				InterfaceTreeNode intfNode = 
					m_contextMenuTreeNode as InterfaceTreeNode;
				
				if(intfNode != null)
				{
					rsrcDescBuilder.Length = 0;
					switch(intfNode.InterfaceType)
					{
						case VisaInterfaceType.Asrl:
							rsrcDescBuilder.AppendFormat("ASRL{0}::INSTR", 
								intfNode.InterfaceNumber);
							break;
						case VisaInterfaceType.Gpib:
							rsrcDescBuilder.AppendFormat("GPIB{0}::22::INSTR", 
								intfNode.InterfaceNumber);
							break;
						case VisaInterfaceType.GpibVxi:
							rsrcDescBuilder.AppendFormat("GPIB-VXI{0}::8::INSTR", 
								intfNode.InterfaceNumber);
							break;
						case VisaInterfaceType.TcpIp:
							rsrcDescBuilder.AppendFormat(
								"TCPIP{0}::192.168.1.100::hpib,22::INSTR", 
								intfNode.InterfaceNumber);
							break;
						case VisaInterfaceType.Vxi:
							rsrcDescBuilder.AppendFormat("VXI{0}::24::INSTR", 
								intfNode.InterfaceNumber);
							break;
						case VisaInterfaceType.Usb:
							rsrcDescBuilder.Append("UsbDevice1");
							break;
					}
				}

				string rsrcDesc = rsrcDescBuilder.ToString();
				dialog = new IviHardwareAssetEditorDialog(
					m_configStore, rsrcDesc);

				// On OK the dialog's asset goes into the tree under its interface node or the
				// non-VISA folder, and the store is marked modified.
				if(dialog.ShowDialog(this) == DialogResult.OK)
				{
					HardwareAssetTreeNode node = 
						AddHardwareAssetTreeNode(dialog.IviHardwareAsset, 
						m_rootNode);
					
					// Expands its ancestors so the new node can be seen.
					MakeNodeVisible(node);
					this.SetModified();
				}
			}
			finally
			{
				if(dialog != null)
					dialog.Dispose();
			}
		}

		/// <summary>
		/// Displays a dialog for editing the properties of the selected 
		/// hardware asset node within the UI, if the selected node is a 
		/// hardware asset node.
		/// </summary>
		public void DisplayEditHardwareAssetDialog()
		{
			// Does nothing when the selection is not a hardware asset node.
			TreeNode node = m_treeView.SelectedNode;
			HardwareAssetTreeNode hwAssetNode = node as HardwareAssetTreeNode;
			
			if(hwAssetNode != null)
				DisplayEditHardwareAssetDialog(hwAssetNode);
		}
		
		/// <summary>
		/// Displays a dialog for editing the properties of the specified
		/// hardware asset node within the UI.
		/// </summary>
		/// <param name="hardwareAssetNode">
		/// The hardware asset node to edit.
		/// </param>
		[CLSCompliant(false)]
		public void DisplayEditHardwareAssetDialog(
			HardwareAssetTreeNode hardwareAssetNode)
		{
			if(hardwareAssetNode == null)
				throw new ArgumentNullException("hardwareAssetNode");

			IviHardwareAsset hwAsset = hardwareAssetNode.IviHardwareAsset;
			if(hwAsset == null)
				return;

			IviHardwareAssetEditorDialog dialog = null;

			try
			{
				// Captured before the dialog because the dialog edits hwAsset in place, as the
				// later read of the same property shows.
				string origRsrcDesc = hwAsset.IOResourceDescriptor;
				dialog = new IviHardwareAssetEditorDialog(
					m_configStore, hwAsset);

				if(dialog.ShowDialog(this) == DialogResult.OK)
				{
					bool addressChanged = false;
					string newRsrcDesc = hwAsset.IOResourceDescriptor;

					// A case-only difference is no change. Otherwise, when both descriptors parse,
					// the parsed names are compared with the VisaResourceName operator; if either
					// does not parse, any textual difference counts as a changed address.
					if(string.Compare(origRsrcDesc, newRsrcDesc, true) != 0)
					{
						VisaResourceName origVisaRsrc = VisaResourceName.TryParse(
							origRsrcDesc);
						VisaResourceName newVisaRsrc = VisaResourceName.TryParse(
							newRsrcDesc);

						if(origVisaRsrc != null && newVisaRsrc != null)
						{
							addressChanged = (origVisaRsrc != newVisaRsrc);
						}
						else
							addressChanged = true;
					}

					// The node is removed and added again because a new name or address can move
					// it to another interface node and changes its text. Expansion is restored on
					// the new node, and a changed address drops the old detection icon.
					bool expanded = hardwareAssetNode.IsExpanded;
					HardwareAssetTreeNode newNode = 
						ReinsertHardwareAssetTreeNode(
							hardwareAssetNode, addressChanged, m_rootNode);
					if(expanded)
						newNode.Expand();

					MakeNodeVisible(newNode);
					m_treeView.SelectedNode = newNode;
					SetModified();
					// Listeners get the new node object, not the one that was edited.
					OnTreeNodeModified(new TreeViewEventArgs(newNode));
				}
			}
			finally
			{
				if(dialog != null)
					dialog.Dispose();
			}
		}

		/// <summary>
		/// Displays a dialog for editing the logical name associated with the
		/// selected logical name node within the UI, if the selected node is a 
		/// logical name node.
		/// </summary>
		public void DisplayEditLogicalNameDialog()
		{
			// Does nothing when the selection is not a logical name node.
			TreeNode node = m_treeView.SelectedNode;
			LogicalNameTreeNode logicalNameNode = node as LogicalNameTreeNode;

			if(logicalNameNode != null)
				DisplayEditLogicalNameDialog(logicalNameNode);
		}
		
		/// <summary>
		/// Displays a dialog for editing the logical name associated with the
		/// specified logical name node within the UI.
		/// </summary>
		/// <param name="logicalNameNode">
		/// The logical name node containing the logical name to edit.
		/// </param>
		[CLSCompliant(false)]
		public void DisplayEditLogicalNameDialog(
			LogicalNameTreeNode logicalNameNode)
		{
			if(logicalNameNode == null)
				throw new ArgumentNullException("logicalNameNode");

			IviLogicalName logicalName = logicalNameNode.IviLogicalName;
			if(logicalName == null)
				return;

			// The dialog class follows the session's driver type; any other type leaves dialog
			// null, and nothing is shown.
			SessionDriverType sessionDriverType = 
				ConfigStoreUtils.SessionDriverTypeOf(logicalName);
			Form dialog = null;
			
			try
			{
				switch(sessionDriverType)
				{
					case SessionDriverType.DirectIO: 
						dialog = new DirectIoLogicalNameSessionDialog(
							m_configStore, logicalName);
						break;
					case SessionDriverType.Vxipnp:
						dialog = new VxipnpLogicalNameSessionDialog(
							m_configStore, logicalName);
						break;
					case SessionDriverType.IviC:
						dialog = new IviCLogicalNameSessionDialog(
							m_configStore, logicalName);
						break;
					case SessionDriverType.IviCom:
						dialog = new IviLogicalNameEditorDialog(
							m_configStore, logicalName);
						break;
				}

				if(dialog != null && 
					dialog.ShowDialog(this) == DialogResult.OK)
				{
					// The name may have been edited, so the node text is taken again from the
					// logical name.
					logicalNameNode.Text = logicalName.Name;
					this.SetModified();
					OnTreeNodeModified(new TreeViewEventArgs(logicalNameNode));
				}
			}
			catch(IviInvalidItemException invEx)
			{
				// Shown as a warning box; the finally block still disposes the dialog.
				HandleIviInvalidItemException(invEx);	
				return;
			}
			finally
			{
				if(dialog != null)
					dialog.Dispose();
			}
		}

		/// <summary>
		/// Cancels the current operation, such as an instrument discovery.
		/// </summary>
		public void CancelOperation()
		{
			// No-op when idle. A running worker's Cancel can block this thread for about three
			// seconds.
			if(m_threadWorker != null)
				m_threadWorker.Cancel();
		}
		
		/// <summary>
		/// Finds the instruments on the VISA interfaces, reads their attributes and merges them
		/// into the tree: known hardware assets get their connection status, unknown resources
		/// become new hardware assets. Progress is reported through ProgressUpdate, and
		/// CancelOperation stops the search. VISA exceptions reach the caller.
		/// </summary>
		/// <returns>
		/// true if the search ran to its end and found instruments, which can then be identified
		/// with IdentifyDetectedInstruments.
		/// </returns>
		public bool DiscoverInstruments()
		{
			// Both progress events use one handler, which posts to the UI thread. Each phase runs
			// on its own thread, and a cancel in either phase returns false with the tree and
			// m_discoveredInstruments left as they were.
			using(InstrumentFinder finder = new InstrumentFinder())
			{
				finder.FindResourcesProgress += new ProgressUpdateEventHandler(
					this.VisaDiscoveryProgressEventHandler);
				finder.GetInstrAttributesProgress += new ProgressUpdateEventHandler(
					this.VisaDiscoveryProgressEventHandler);

				FindResourcesThreadWorker findWorker = 
					new FindResourcesThreadWorker(finder, "?*INSTR");
				if(!RunThreadWorker(findWorker))
					return false;
				// Reading the result rethrows any exception from the worker here, on the UI
				// thread.
				string[] resources = findWorker.InstrResourcesFound;

				GetInstrAttributesThreadWorker attrWorker = 
					new GetInstrAttributesThreadWorker(finder, resources);
				if(!RunThreadWorker(attrWorker))
					return false;
				InstrAttributes[] instrAttributes = attrWorker.InstrAttributes;

				// The merge runs even when nothing was found; existing assets are then all marked
				// not connected, and the method returns false.
				m_discoveredInstruments = new InstrumentInfo[instrAttributes.Length];
				for(int i = 0; i < instrAttributes.Length; i++)
					m_discoveredInstruments[i] = new InstrumentInfo(instrAttributes[i]);
				MergeDetectedInstruments(m_discoveredInstruments, m_rootNode);
				return m_discoveredInstruments.Length > 0;
			}
		}

		/// <summary>
		/// Lets the user choose among the instruments found by the last DiscoverInstruments,
		/// sends *IDN? to the chosen ones and shows the replies in the tree; new hardware assets
		/// are named after their reply.
		/// </summary>
		/// <param name="owner">The window that owns the selection dialog.</param>
		public void IdentifyDetectedInstruments(IWin32Window owner)
		{
			// After a load, or before any discovery, the array is empty and nothing happens.
			if(m_discoveredInstruments.Length == 0)
				return;

			// Every address starts checked; the dialog hands back its own array, parallel to
			// addresses.
			string[] addresses = new string[m_discoveredInstruments.Length];
			bool[] selected = new bool[addresses.Length];
			for(int i = 0; i < addresses.Length; i++)
			{
				addresses[i] = m_discoveredInstruments[i].InstrAttributes.ResourceName;
				selected[i] = true;
			}

			ArrayList chosen = new ArrayList(addresses.Length);
			using(SelectAddressesToIdnDialog dialog = 
					  new SelectAddressesToIdnDialog(addresses, selected))
			{
				if(dialog.ShowDialog(owner) != DialogResult.OK)
					return;
				selected = dialog.SelectedAddresses;
			}
			// Chosen addresses keep their discovery order.
			for(int i = 0; i < addresses.Length; i++)
				if(selected[i])
					chosen.Add(addresses[i]);
			if(chosen.Count == 0)
				return;

			string[] resourceNames = (string[]) chosen.ToArray(typeof(string));
			using(InstrumentFinder finder = new InstrumentFinder())
			{
				finder.IdentifyInstrResourcesProgress += new ProgressUpdateEventHandler(
					this.VisaDiscoveryProgressEventHandler);
				IdentifyInstrumentsThreadWorker idnWorker = 
					new IdentifyInstrumentsThreadWorker(finder, resourceNames);
				// On cancel nothing is merged and the icons stay as discovery left them.
				if(!RunThreadWorker(idnWorker))
					return;
				// resourceNames and the responses line up by index.
				MergeIdnResponses(resourceNames, idnWorker.IdnResponses);
			}
		}

		/// <summary>
		/// Returns a string indicating make and model of the instrument 
		/// represented by the specified hardware asset tree node.
		/// </summary>
		/// <param name="hwAssetNode">
		/// The hardware asset tree node representing an instrument.
		/// </param>
		/// <returns>
		/// A string indicating make and model of the instrument 
		/// represented by the specified hardware asset tree node.
		/// </returns>
		public string GetInstrumentIdentification(
			HardwareAssetTreeNode hwAssetNode)
		{
			// Returns the manufacturer abbreviation joined to the model with no space between
			// them. Stored manufacturer and model components are preferred; otherwise the stored
			// identification reply is split on commas. Example: a reply "MAKER,M1,SN,FW" gives the
			// abbreviation for "MAKER" followed directly by "M1".
			if(hwAssetNode == null)
				return string.Empty;

			string idnRsrcDesc = string.Empty;
			IviHardwareAsset hwAsset = hwAssetNode.IviHardwareAsset;
			IviStructure detailsStruct = null;

			try
			{
				// A COMException from this lookup gives an empty string; a component that is not
				// an IviStructure leaves detailsStruct null, which also gives an empty string.
				detailsStruct = hwAsset.DataComponents[
					m_hwAssetDetailsCompName] as IviStructure;
			}
			catch(COMException)
			{
				return string.Empty;
			}

			// Try to get manufacturer and model names from vendor & model
			// name data components.
			if(detailsStruct != null)
			{
				IviString mfgName = null;
				IviString modelName = null;
				
				try
				{
					string manfName = 
						SR.GetString("Discovery_DetailsManfName");
					string modelNameStr = 
						SR.GetString("Discovery_DetailsModelName");

					mfgName = detailsStruct.DataComponents[manfName] as IviString;
					modelName = detailsStruct.DataComponents[modelNameStr] as
						IviString;
				}
				catch(COMException)
				{}

				string manfAbbr = string.Empty;
				if(mfgName != null && modelName != null)
				{
					manfAbbr = VxiDeviceDatabase.GetManufacturerAbbr(
						mfgName.Value);
					idnRsrcDesc = manfAbbr + modelName.Value;
				}
				else
				{
					// Could not load mfg. & model names from data comps.;
					// fall back on IDN response.
					IviString idnRtn = null;

					try
					{
						string idnRtnStr = 
							SR.GetString(
							"Discovery_DetailsIdnResponse");
						idnRtn = detailsStruct.DataComponents[idnRtnStr] as
							IviString;
					}
					catch(COMException)
					{}
					if(idnRtn != null && idnRtn.Value.Length > 0)
					{
						string[] words = idnRtn.Value.Split(',');
						// A reply with fewer than two fields yields an empty string. Fields are
						// not trimmed here, so a space after a comma stays at the start of the
						// model.
						if(words.Length >= 2)
						{
							string mfg = words[0];
							// One manufacturer name, compared in lower case, is swapped for
							// another before the abbreviation lookup.
							if(mfg.ToLower() == "hewlett-packard")
								mfg = "Agilent Technologies";

							manfAbbr = VxiDeviceDatabase.GetManufacturerAbbr(mfg);
							idnRsrcDesc = manfAbbr + words[1];
						}
					}
				}
			}
			return idnRsrcDesc;
		}
		
		/// <summary>
		/// Returns the detail name/value pairs for the specified tree node.
		/// </summary>
		/// <param name="node">The node to retrieve details for.</param>
		/// <returns>
		/// Name/value pairs containing the details for the specified node.
		/// </returns>
		public NameValueCollection GetTreeNodeDetails(TreeNode node)
		{
			// Always returns a collection; a null node or one of another kind, such as the
			// non-VISA folder, gives an empty one.
			NameValueCollection detailsCollection = new NameValueCollection();
			
			if(node == null)
				return detailsCollection;

			// Could do this via an event, but this implementation is simpler
			// and does not require the overhead of a MulticastDelegate.
			if(node is InterfaceTreeNode)
			{
				InterfaceTreeNode intfNode = node as InterfaceTreeNode;
				AddInterfaceNodeDetails(intfNode, detailsCollection);
			}
			else if(node is HardwareAssetTreeNode)
			{
				HardwareAssetTreeNode hwNode = node as HardwareAssetTreeNode;
				AddHardwareAssetDetails(hwNode, detailsCollection);
			}
			else if(node is LogicalNameTreeNode)
			{
				LogicalNameTreeNode logNode = node as LogicalNameTreeNode;
				AddLogicalNameDetails(logNode, detailsCollection);
			}
			else if(node == m_rootNode)
				AddRootNodeDetails(node, detailsCollection);

			return detailsCollection;
		}
		#endregion //Public Interface

		#region Internal Functionality

		private void HandleIviInvalidItemException(IviInvalidItemException ex)
		{
			// The exception's own message is shown as a warning.
			string txt = ex.Message;
			string cap = SR.GetString("ProductName");
			MessageBox.Show(this, txt, cap, MessageBoxButtons.OK,
				MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Runs the worker on its own thread while this thread keeps pumping messages, so that
		/// progress updates are shown and CancelOperation can reach the worker. The context menu
		/// is disabled meanwhile.
		/// </summary>
		/// <returns>false if the operation was cancelled.</returns>
		private bool RunThreadWorker(ThreadWorker worker)
		{
			// Polls Join every 50 ms and pumps messages in between, so progress posted with
			// BeginInvoke is shown and CancelOperation can be called. The last DoEvents drains
			// updates posted just before the thread ended. m_uiEnabled is read only when the
			// context menu opens.
			Thread thread = new Thread(new ThreadStart(worker.ThreadProc));
			// A background thread does not keep the process alive if the application exits during
			// discovery.
			thread.IsBackground = true;
			m_threadWorker = worker;
			m_uiEnabled = false;
			try
			{
				thread.Start();
				while(!thread.Join(50))
					Application.DoEvents();
				Application.DoEvents();
			}
			finally
			{
				// Reset in finally, so the menu is enabled again even if pumping messages throws.
				m_threadWorker = null;
				m_uiEnabled = true;
			}
			// A worker's exception is not reported here; it surfaces when the caller reads the
			// worker's result.
			return !(worker.Cancelled || worker.Aborted);
		}

		/// <summary>
		/// All assets are added before any logical name, because AddLogicalNameTreeNode finds the
		/// parent node through m_hardwareAssetNodes. BeginUpdate and EndUpdate stop redraws while
		/// nodes are added.
		/// </summary>
		private void ViewByConnection(TreeNode rootNode)
		{
			m_hardwareAssetNodes.Clear();

			m_treeView.BeginUpdate();
			try
			{
				//Add children for HardwareAsset components.
				foreach(IviHardwareAsset asset in 
					m_configStore.HardwareAssets)
				{	
					AddHardwareAssetTreeNode(asset, rootNode);
				}
				
				//Add children for LogicalName components.
				foreach(IviLogicalName logicalName in 
					m_configStore.LogicalNames)
				{
					AddLogicalNameTreeNode(logicalName, rootNode);
				}
			}
			finally
			{
				m_treeView.EndUpdate();
			}
		}

		/// <summary>
		/// Called by the constructor and by every load. ReleaseComObject returns the remaining
		/// reference count, so the loop repeats until the old store's wrapper holds none, and a new
		/// empty store takes its place.
		/// </summary>
		private void InitializeConfigDependentFields()
		{
			m_rootNode.Nodes.Clear();
			m_nonVisaAddressesNode = null;
			m_visaInterfaceNodes = new Hashtable(15);
			m_hardwareAssetNodes = new Hashtable(30);
			m_newHardwareAssetNodes = new Hashtable(30);
			m_existingHwAssetNames = new Hashtable(30);

			m_discoveredInstruments = new InstrumentInfo[0] ;
			
			if(m_configStore != null && Marshal.IsComObject(m_configStore))
			{
				while(Marshal.ReleaseComObject(m_configStore) > 0) {}
			}
			m_configStore = new IviConfigStoreClass();
		}

		/// <summary>
		/// Appends " #2", " #3" and so on until the name is free. Example: with "Instrument" and
		/// "Instrument #2" taken, "Instrument #3" is returned. Once " #2000" is built, the default
		/// name plus a new GUID is returned without checking. The name is not reserved here;
		/// callers add it to the table.
		/// </summary>
		protected virtual string GenerateUniqueName(Hashtable existingNames, 
			string defaultName)
		{
			string newName = defaultName;
			int count = 2;
			while(existingNames.Contains(newName))
			{
				newName = string.Format("{0} #{1}", defaultName, count++);
				// Prevent an infinite loop.
				if(count > 2000)
				{
					newName = string.Format("{0} {1}", defaultName, 
						Guid.NewGuid().ToString());
					break;
				}
			}
			return newName;
		}

		/// <summary>
		/// Builds "manufacturer model" from the first two comma fields, trimmed. Example: " MAKER ,
		/// M1 ,SN" gives "ABBR M1" when the lookup knows MAKER, and "MAKER M1" when it returns
		/// nothing or throws. One manufacturer prefix, in either of two spellings, maps to a fixed
		/// two-letter abbreviation. Fewer than two fields, or a null reply, gives an empty string.
		/// </summary>
		protected virtual string GenerateNameFromIdnResponse(string idnResponse)
		{
			string name = string.Empty;
			if(idnResponse == null)
				return name;

			string[] words = idnResponse.Split(',');
			if(words.Length >= 2)
			{
				words[0] = words[0].Trim();
				words[1] = words[1].Trim();
				// Replace the long manufacturer name with an abbreviation.
				string mfgAbbr = string.Empty;
				string lowerMfg = words[0].ToLower();
				if(lowerMfg.IndexOf("hewlett-packard") == 0 || 
					lowerMfg.IndexOf("hewlett packard") == 0)
				{
					mfgAbbr = "HP";
				}
				else
				{
					try
					{
						mfgAbbr = 
							VxiDeviceDatabase.GetManufacturerAbbr(words[0]);
					}
					catch(Exception)
					{}
				}
				string mfg = (mfgAbbr.Length > 0) ? mfgAbbr : words[0];
				string model = words[1];
				name = string.Format("{0} {1}", mfg, model);
			}
			return name;
		}

		/// <summary>
		/// Does nothing if already modified, so the " *" mark is never added twice.
		/// </summary>
		protected virtual void SetModified()
		{
			if(!m_modified)
			{
				m_modified = true;
				m_rootNode.Text = m_rootNodeName + " *";
				m_rootNode.ImageIndex = ImageIndex.ComputerFileModified;
				m_rootNode.SelectedImageIndex = 
					ImageIndex.ComputerFileModified;
			}
		}

		/// <summary>
		/// Restores the root text saved in m_rootNodeName and the plain computer icon.
		/// </summary>
		protected virtual void ClearModified()
		{
			if(m_modified)
			{
				m_modified = false;
				m_rootNode.Text = m_rootNodeName;
				m_rootNode.ImageIndex = ImageIndex.Computer;
				m_rootNode.SelectedImageIndex = ImageIndex.Computer;
			}
		}
		
		/// <summary>
		/// Watches the file's directory with a file-name filter and reports only last-write
		/// changes. The watcher is created once and reused; events are turned off while Path and
		/// Filter change. Nothing is installed on Win32S or Win32Windows platforms, or for a null
		/// path.
		/// </summary>
		private void InstallFileSystemWatcher(string configFilePath)
		{
			if(configFilePath == null)
				return;

			OperatingSystem os = Environment.OSVersion;
			if(os.Platform == PlatformID.Win32S ||
				os.Platform == PlatformID.Win32Windows)
			{
				//File System Watcher isn't available, don't set up one.
				return;
			}
			
			if(m_fileSysWatcher == null)
			{
				m_fileSysWatcher = new FileSystemWatcher();

				m_fileSysWatcher.NotifyFilter = NotifyFilters.LastWrite;
				m_fileSysWatcher.Changed += new FileSystemEventHandler(
					this.ConfigFile_Changed);
			}
			
			m_fileSysWatcher.EnableRaisingEvents = false;
			m_fileSysWatcher.Path = Path.GetDirectoryName(configFilePath);
			m_fileSysWatcher.Filter = Path.GetFileName(configFilePath);
			m_fileSysWatcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// Adds a node for a logical name and marks the store modified. When the name has no
		/// session or asset, or its asset has no node, nothing is added and the modified mark is
		/// left as it was.
		/// </summary>
		[CLSCompliant(false)]
		public void AddIviLogicalNameToUI(IviLogicalName iviLogicalName)
		{
			LogicalNameTreeNode nameNode = AddLogicalNameTreeNode(iviLogicalName, 
				m_rootNode);
			if(nameNode != null)
			{
				MakeNodeVisible(nameNode);
				this.SetModified();
			}
		}

		/// <summary>
		/// First marks every known asset not connected and clears its discovery info. Then each
		/// discovered resource either updates every asset with the same VISA INSTR address or
		/// becomes a new asset in the store and the tree. New assets are recorded in
		/// m_newHardwareAssetNodes for renaming during identification. Each interface reached is
		/// refined from the first instrument found on it.
		/// </summary>
		private void MergeDetectedInstruments(
			InstrumentInfo[] discoveredInstruments, TreeNode rootNode)
		{
			m_newHardwareAssetNodes.Clear();

			// Start with the assumption that each instrument in the list is
			// not in the list of discovered instruments, and set the image
			// index accordingly.
			int imageIndex;
			HardwareAssetStatus status;
			
			foreach(HardwareAssetTreeNode hwAssetNode in 
				m_hardwareAssetNodes.Values)
			{
				// A non-VISA descriptor does not parse, so these assets show the unknown-status
				// icon instead.
				string resName = hwAssetNode.IviHardwareAsset.IOResourceDescriptor;
				status = HardwareAssetStatus.NotConnected;
				imageIndex = ImageIndex.GetHardwareAssetIndex(resName, status);
				hwAssetNode.ImageIndex = imageIndex;
				hwAssetNode.SelectedImageIndex = imageIndex;
				hwAssetNode.InstrumentInfo = null;
			}

			// Work on a copy of m_hardwareAssetNodes, because new nodes are
			// added to it while the discovered instruments are merged.
			Hashtable hwAssetNodesBackingField = (Hashtable)
				m_hardwareAssetNodes.Clone();

			// Assets created in this loop are not in the copy, so later entries are never matched
			// against them.
			foreach(InstrumentInfo discoveredInstr in discoveredInstruments)
			{
				bool nodeFound = false;
							
				VisaResourceName discoveredRsrc = 
					new VisaResourceName(discoveredInstr.InstrAttributes.ResourceName);

				// Check if the resource name matches any hardware assets.
				foreach(HardwareAssetTreeNode hwAssetNode in 
					hwAssetNodesBackingField.Values)
				{
					string nodeRsrcDesc = 
						hwAssetNode.IviHardwareAsset.IOResourceDescriptor;
					// Descriptors that are not VISA names, or that are not INSTR resources, never
					// match.
					if(VisaResourceName.IsValid(nodeRsrcDesc))
					{
						VisaResourceName hwAssetRsrc = 
							new VisaResourceName(nodeRsrcDesc);
						if( hwAssetRsrc.ResourceType == 
							VisaResourceType.Instr &&  
							hwAssetRsrc == discoveredRsrc)
						{
							hwAssetNode.InstrumentInfo = discoveredInstr;
							status = HardwareAssetStatus.DetectedByVisa;
							imageIndex = ImageIndex.GetHardwareAssetIndex(
								discoveredInstr.InstrAttributes, status);
							hwAssetNode.ImageIndex = imageIndex;
							hwAssetNode.SelectedImageIndex = imageIndex;
							AddInstrResourceInfoToHardwareAssetDataComps(
								hwAssetNode);
							// The loop does not stop at a match, so several assets with the same
							// address all take the detected status.
							nodeFound = true;
						}
					}
				}

				// If the resource name does not match any existing hardware
				// assets, create a new one for it. This unique
				// resource name does not exist in the config store or display
				// (yet). Add it to the config store and then the UI.
				if(!nodeFound)
				{
					// The asset gets a free default name and the discovered descriptor, and is
					// added to the store before the tree.
					IviHardwareAsset hwAsset = new IviHardwareAssetClass();
					string defaultHwName = SR.GetString("DefaultHwAssetName");
					hwAsset.Name = GenerateUniqueName(
						m_existingHwAssetNames, defaultHwName);
					hwAsset.IOResourceDescriptor = 
						discoveredInstr.InstrAttributes.ResourceName;
					m_configStore.HardwareAssets.Add(hwAsset);
					HardwareAssetTreeNode newNode = AddVisaHardwareAssetTreeNode
						(hwAsset, rootNode);
					newNode.InstrumentInfo = discoveredInstr;
					imageIndex = ImageIndex.GetHardwareAssetIndex(
						discoveredInstr.InstrAttributes,
						HardwareAssetStatus.DetectedByVisa);
					newNode.ImageIndex = imageIndex;
					newNode.SelectedImageIndex = imageIndex;
					m_newHardwareAssetNodes.Add(newNode, newNode);
					AddInstrResourceInfoToHardwareAssetDataComps(newNode);
					SetModified();
				}

				// Finally, set the interface root nodes' ImageIndexes to the
				// correct values based on the first hardware asset found on
				// the interface.
				InterfaceTreeNode intfNode = GetInterfaceRootNode(rootNode,
					discoveredRsrc);

				// Once set, this control does not reset the flag, so an interface keeps the look
				// from the first discovery that reached it; a load builds new interface nodes.
				if(!intfNode.UpdatedByDiscovery)
				{
					UpdateInterfaceRootNodeImages(intfNode,
						discoveredInstr.InstrAttributes);
					intfNode.UpdatedByDiscovery = true;
				}
			}
		}

		/// <summary>
		/// Replaces the asset's details structure with a fresh one built from its discovery
		/// attributes and the identification reply. hwAssetNode.InstrumentInfo must already be set,
		/// as both callers do. If no entries remain after the removals below, the old structure is
		/// removed and none is added.
		/// </summary>
		private void AddInstrResourceInfoToHardwareAssetDataComps(
			HardwareAssetTreeNode hwAssetNode)
		{
			if(hwAssetNode == null)
				return;

			// Remove existing.
			try
			{
				// A COMException from the removal is ignored, so building the new structure still
				// goes ahead.
				hwAssetNode.IviHardwareAsset.DataComponents.Remove(
					m_hwAssetDetailsCompName);
			}
			catch(COMException)
			{}
			
			NameValueCollection details = 
				InstAttributeDetails.GetInstrAttributesDetails(
					hwAssetNode.InstrumentInfo.InstrAttributes);
			details.Add(SR.GetString("Discovery_DetailsIdnResponse"), 
				hwAssetNode.InstrumentInfo.IdnResponse);
			// The resource and connection status are shown separately by AddHardwareAssetDetails.
			// Keeping them here would repeat those keys, and NameValueCollection.Add merges
			// repeated keys into one comma-separated value.
			details.Remove(SR.GetString("Discovery_DetailsResource"));
			details.Remove(SR.GetString("Details_ConnStatus"));
			
			if(details.Count > 0)
			{
				IviStructure details_Compliant = new IviStructureClass();
				details_Compliant.Name = m_hwAssetDetailsCompName;
				details_Compliant.Description = 
					SR.GetString("HwAssetDataCompDescription");
				details_Compliant.ReadOnly = false;

				// Entries keep the collection's order as IviString children.
				for(int i = 0; i < details.Count; i++)
				{	  
					IviString detail_Compliant = new IviStringClass();
					detail_Compliant.Name = details.GetKey(i);
					detail_Compliant.Value = details[i];
					details_Compliant.DataComponents.Add(detail_Compliant);
				}
				hwAssetNode.IviHardwareAsset.DataComponents.Add(
					details_Compliant);
			}
		}

		/// <summary>
		/// Only assets that got discovery info in the last merge take part. An empty or null reply
		/// sets the failed icon; any other reply is stored, sets the identified icon, renames an
		/// asset new in the last discovery, and updates its details. The set of new assets is
		/// cleared at the end, so a later identification renames nothing.
		/// </summary>
		private void MergeIdnResponses(string[] resourceNames, 
			string[] idnResponses)
		{
			// Convert resource names to VisaResourceNames first to enable
			// comparisons.
			VisaResourceName[] resources = 
				new VisaResourceName[resourceNames.Length];
			for(int i = 0; i < resourceNames.Length; i++)
			{
				// Invalid names stay null here and never match below.
				if(VisaResourceName.IsValid(resourceNames[i]))
				{
					resources[i] = new VisaResourceName(
						resourceNames[i]);
				}
			}

			// Renaming changes only the asset and m_existingHwAssetNames, never this table, so
			// enumerating it stays valid.
			foreach(DictionaryEntry entry in m_hardwareAssetNodes)
			{
				int imageIndex;
				HardwareAssetTreeNode hwAssetNode = 
					(HardwareAssetTreeNode) entry.Value;
				if(hwAssetNode.InstrumentInfo != null &&
					hwAssetNode.InstrumentInfo.InstrAttributes != null)
				{
					string resourceName = 
						hwAssetNode.InstrumentInfo.InstrAttributes.ResourceName;
					VisaResourceName cfgStoreRsrcName = 
						VisaResourceName.TryParse(resourceName);
					if(cfgStoreRsrcName == null)
						continue;
					
					// Bounded by the shorter array, in case the reply array is shorter than the
					// names sent.
					for(int i = 0; 
						i < resources.Length && i < idnResponses.Length; 
						i++)
					{
						InstrAttributes instrAttrs = hwAssetNode.InstrumentInfo.InstrAttributes;
						if(cfgStoreRsrcName == resources[i])
						{
							if(idnResponses[i] == null || idnResponses[i].Length == 0)
							{
								imageIndex = ImageIndex.GetHardwareAssetIndex(
									instrAttrs, 
									HardwareAssetStatus.FailedToIdentify);
								hwAssetNode.ImageIndex = imageIndex;
								hwAssetNode.SelectedImageIndex = imageIndex;
							}
							else
							{
								hwAssetNode.InstrumentInfo.IdnResponse = 
									idnResponses[i];
								imageIndex = ImageIndex.GetHardwareAssetIndex(
									instrAttrs,
									HardwareAssetStatus.Identified);
								hwAssetNode.ImageIndex = imageIndex;
								hwAssetNode.SelectedImageIndex = imageIndex;

								// If this is a new hardware asset, give it a
								// name based on the IDN response.
								if(m_newHardwareAssetNodes.Contains(hwAssetNode))
								{
									// Example: a reply "MAKER,M1,SN,FW" gives "MAKER M1" (or its
									// abbreviated form); if that name is taken, "MAKER M1 #2" is
									// used.
									string newName = 
										GenerateNameFromIdnResponse(
										idnResponses[i]);
									if(newName.Length > 0)
									{
										newName = GenerateUniqueName(
											m_existingHwAssetNames, newName);
										InternalRenameHardwareAssetTreeNode(
											hwAssetNode, newName);
									}
								}
								AddIdnResponseToHardwareAssetDataComps(
									hwAssetNode);
							}
						}
					}
				}
			}
			m_newHardwareAssetNodes.Clear();
		}

		/// <summary>
		/// Sets or adds the identification entry inside the existing details structure; without
		/// that structure nothing changes.
		/// </summary>
		private void AddIdnResponseToHardwareAssetDataComps(
			HardwareAssetTreeNode hwAssetNode)
		{
			if(hwAssetNode == null)
				return;

			string idnRspName = SR.GetString(
				"Discovery_DetailsIdnResponse");
			IviHardwareAsset hwAsset = hwAssetNode.IviHardwareAsset;
			IviStructure detailsStruct = hwAsset.DataComponents[
				m_hwAssetDetailsCompName] as IviStructure;
			if(detailsStruct != null)
			{
				IviString idnRsp = 
					detailsStruct.DataComponents[idnRspName] as IviString;
				if(idnRsp == null)
				{
					// Create the "IDN Response" detailsStruct component.
					idnRsp = new IviStringClass();
					idnRsp.Name = idnRspName;
					idnRsp.Value = hwAssetNode.InstrumentInfo.IdnResponse;
					detailsStruct.DataComponents.Add(idnRsp);
				}
				else
					idnRsp.Value = hwAssetNode.InstrumentInfo.IdnResponse;
			}
		}

		/// <summary>
		/// A descriptor that is a valid VISA name goes under its interface node; any other goes
		/// into the non-VISA folder.
		/// </summary>
		private HardwareAssetTreeNode AddHardwareAssetTreeNode(
			IviHardwareAsset hwAsset, TreeNode rootNode)
		{
			HardwareAssetTreeNode hwAssetNode;
			if(VisaResourceName.IsValid(hwAsset.IOResourceDescriptor))
				hwAssetNode = AddVisaHardwareAssetTreeNode(hwAsset, rootNode);
			else
				hwAssetNode = AddNonVisaHardwareAssetTreeNode(hwAsset, rootNode);
			return hwAssetNode;
		}

		/// <summary>
		/// Starts with the initial-state icon from the descriptor. Hashtable.Add throws on an
		/// existing key, so the same asset, or two assets with the same name, cannot both be added.
		/// </summary>
		private HardwareAssetTreeNode AddVisaHardwareAssetTreeNode(
			IviHardwareAsset hwAsset, TreeNode rootNode)
		{
			string rsrcDesc = hwAsset.IOResourceDescriptor;
			VisaResourceName visaRsrcName = new VisaResourceName(rsrcDesc);
			InterfaceTreeNode interfaceRootNode = GetInterfaceRootNode(
				rootNode, visaRsrcName);
			HardwareAssetStatus status = 
				HardwareAssetStatus.VisaResourceInitialState;
			int imageIndex = ImageIndex.GetHardwareAssetIndex(rsrcDesc, status);
			string nodeText = GetVisaHardwareAssetNodeText(hwAsset);
			HardwareAssetTreeNode hwAssetNode = 
				new HardwareAssetTreeNode(hwAsset, nodeText, imageIndex, 
				imageIndex);
			interfaceRootNode.Nodes.Add(hwAssetNode);
			m_hardwareAssetNodes.Add(hwAsset, hwAssetNode);
			m_existingHwAssetNames.Add(hwAsset.Name, null);
			return hwAssetNode;
		}

		/// <summary>
		/// The folder is created on first use, with closed and open folder icons; the same
		/// Hashtable.Add rule applies as for VISA assets.
		/// </summary>
		private HardwareAssetTreeNode AddNonVisaHardwareAssetTreeNode(
			IviHardwareAsset hwAsset, TreeNode rootNode)
		{
			if(m_nonVisaAddressesNode == null)
			{
				string nodeText = SR.GetString("NodeText_NonVisaAddress");
				m_nonVisaAddressesNode = 
					new TreeNode(nodeText, ImageIndex.FolderClosed, 
					ImageIndex.FolderOpen);
				rootNode.Nodes.Add(m_nonVisaAddressesNode);
			}

			string nodeText2 = GetNonVisaHardwareAssetNodeText(hwAsset);
			HardwareAssetStatus status = 
				HardwareAssetStatus.NonVisaResourceInitialState;
			int imageIndex = ImageIndex.GetHardwareAssetIndex(
				hwAsset.IOResourceDescriptor, status);
			HardwareAssetTreeNode hwAssetNode = 
				new HardwareAssetTreeNode(hwAsset, nodeText2, imageIndex, 
				imageIndex);
			m_nonVisaAddressesNode.Nodes.Add(hwAssetNode);
			m_hardwareAssetNodes.Add(hwAsset, hwAssetNode);
			m_existingHwAssetNames.Add(hwAsset.Name, null);
			return hwAssetNode;			
		}

		/// <summary>
		/// Returns null when the logical name has no session or hardware asset, or when that asset
		/// has no node. Any exception from the driver-type lookup is swallowed and leaves the
		/// unknown-session icon; types not listed, IviCom among them, also get it.
		/// </summary>
		private LogicalNameTreeNode AddLogicalNameTreeNode(
			IviLogicalName logicalName, TreeNode rootNode)
		{
			if(logicalName == null)
				throw new ArgumentNullException("logicalName");

			if(logicalName.Session == null || 
				logicalName.Session.HardwareAsset == null)
				return null;

			LogicalNameTreeNode logicalNameNode = null;
			TreeNode hwNode = (TreeNode) m_hardwareAssetNodes[
				logicalName.Session.HardwareAsset];

			if(hwNode != null)
			{
				int imageIndex = ImageIndex.UnknownSession;
				try
				{
					SessionDriverType driverType = ConfigStoreUtils.SessionDriverTypeOf(logicalName);
					switch(driverType)
					{
						case SessionDriverType.DirectIO:
							imageIndex = ImageIndex.DirectIOSession;
							break;
						case SessionDriverType.Vxipnp:
							imageIndex = ImageIndex.UIDSession;
							break;
						case SessionDriverType.IviC:
							imageIndex = ImageIndex.IviSession;
							break;
						default:
							imageIndex = ImageIndex.UnknownSession; 
							break;
					}
				}
				catch(Exception){}
			
				string nodeText = logicalName.Name;
				logicalNameNode = new LogicalNameTreeNode(logicalName, 
					nodeText, imageIndex, imageIndex);
				hwNode.Nodes.Add(logicalNameNode);
			}
			return logicalNameNode;
		}

		/// <summary>
		/// The icons are kept when the address is unchanged, since the old status still applies;
		/// otherwise the new node starts at the initial icon. The old node is removed, which can
		/// also remove an emptied interface node, and a new node is added at the place the current
		/// descriptor calls for. The logical-name children then move across.
		/// </summary>
		private HardwareAssetTreeNode ReinsertHardwareAssetTreeNode(
			HardwareAssetTreeNode hardwareAssetNode, bool addressChanged, 
			TreeNode rootNode)
		{
			// Add the node to the new position.
			int imageIndex = 0;
			int selImageIndex = 0;
			if(!addressChanged)
			{
				imageIndex = hardwareAssetNode.ImageIndex;
				selImageIndex = hardwareAssetNode.SelectedImageIndex;
			}

			InternalRemoveHardwareAssetTreeNode(hardwareAssetNode);
			HardwareAssetTreeNode newNode = AddHardwareAssetTreeNode
				(hardwareAssetNode.IviHardwareAsset, rootNode);

			if(!addressChanged)
			{
				newNode.ImageIndex = imageIndex;
				newNode.SelectedImageIndex = selImageIndex;
			}

			foreach(LogicalNameTreeNode nameNode in hardwareAssetNode.Nodes)
			{
				newNode.Nodes.Add(nameNode);
			}
			return newNode;
		}

		/// <summary>
		/// Every child must be a logical name node with a session, as the cast and the dereferences
		/// assume. Children are removed from last to first so the remaining indexes stay valid;
		/// each logical name and its session leave the store by name before the asset itself is
		/// removed.
		/// </summary>
		private void DeleteHardwareAssetTreeNode(
			HardwareAssetTreeNode hardwareAssetNode, TreeNode rootNode)
		{
			//Always delete logical names first...
			for(int i = hardwareAssetNode.Nodes.Count - 1; i >= 0; i--)
			{
				TreeNode tn = hardwareAssetNode.Nodes[i];
				LogicalNameTreeNode logicalNameNode = tn as LogicalNameTreeNode;
				IviLogicalName name = logicalNameNode.IviLogicalName;
				IviSession session = name.Session;
				m_configStore.LogicalNames.Remove(name.Name);
				m_configStore.Sessions.Remove(session.Name);
				hardwareAssetNode.Nodes.Remove(tn);
			}
			//Then delete the hardware asset...
			InternalRemoveHardwareAssetTreeNode(hardwareAssetNode);
			m_configStore.HardwareAssets.Remove(hardwareAssetNode.
				IviHardwareAsset.Name);
			SetModified();
		}

		/// <summary>
		/// The old key is removed before the asset is renamed, because the key is the current name.
		/// The text is rebuilt in VISA form, so this suits only assets with VISA descriptors, such
		/// as those created by discovery.
		/// </summary>
		private void InternalRenameHardwareAssetTreeNode(
			HardwareAssetTreeNode hardwareAssetNode, string newName)
		{
			IviHardwareAsset hwAsset = hardwareAssetNode.IviHardwareAsset;
			if(hwAsset == null)
				return;
				
			m_existingHwAssetNames.Remove(hwAsset.Name);
			m_existingHwAssetNames.Add(newName, null);
			hwAsset.Name = newName;
		
			string nodeText = GetVisaHardwareAssetNodeText(
				hardwareAssetNode.IviHardwareAsset);
			hardwareAssetNode.Text = nodeText;
		}

		//This method removes the specified hardware asset node from its parent
		//node's children nodes collection, and if the specified hardware asset
		//node is the only child node, removes the parent node from its parent.
		private void InternalRemoveHardwareAssetTreeNode(
			HardwareAssetTreeNode hardwareAssetNode)
		{
			IviHardwareAsset hwAsset = hardwareAssetNode.IviHardwareAsset;
			if(hwAsset == null)
				return;
				
			TreeNode interfaceRootNode = hardwareAssetNode.Parent;
			hardwareAssetNode.Remove();
			
			// Removing an emptied interface node's key means the next asset on that interface gets
			// a new node, and that node is refined again by the next discovery.
			if(interfaceRootNode.Nodes.Count == 0)
			{
				if(interfaceRootNode == m_nonVisaAddressesNode)
					m_nonVisaAddressesNode = null;
				else if(interfaceRootNode is InterfaceTreeNode)
				{
					InterfaceTreeNode intfNode = 
						interfaceRootNode as InterfaceTreeNode;
					m_visaInterfaceNodes.Remove(intfNode.Key);
				}
				interfaceRootNode.Remove();
			}
			m_existingHwAssetNames.Remove(hwAsset.Name);
			m_hardwareAssetNodes.Remove(hwAsset);
		}

		/// <summary>
		/// The logical name and its session leave the store by name before the node leaves the
		/// tree.
		/// </summary>
		private void DeleteLogicalNameTreeNode(
			LogicalNameTreeNode logicalNameNode)
		{
			string logicalName = logicalNameNode.IviLogicalName.Name;
			string logicalSessionName = 
				logicalNameNode.IviLogicalName.Session.Name;

			m_configStore.LogicalNames.Remove(logicalName);
			m_configStore.Sessions.Remove(logicalSessionName);

			logicalNameNode.Parent.Nodes.Remove(logicalNameNode);
			SetModified();
		}

		/// <summary>
		/// Deletes after raising DeletingNode, as the context menu's Delete does.
		/// </summary>
		private void DeleteTreeNode(TreeNode node)
		{
			DeleteTreeNode(node, true);
		}

		/// <summary>
		/// The root, interface nodes and the non-VISA folder cannot be deleted. With confirm set,
		/// DeletingNode handlers can set Cancel to stop the deletion; without it the event is
		/// skipped. DeletedNode gets the node after it has been detached.
		/// </summary>
		private void DeleteTreeNode(TreeNode node, bool confirm)
		{
			if((node == null) || (node.Parent == null)) 
				return;

			if((node is HardwareAssetTreeNode) || 
				(node is LogicalNameTreeNode))
			{
				TreeViewCancelEventArgs e = new TreeViewCancelEventArgs(
					node, false, TreeViewAction.Unknown);
				if(confirm)
					OnDeletingNode(e);

				if(!e.Cancel)
				{
					if(node is HardwareAssetTreeNode)
					{
						HardwareAssetTreeNode hardwareAssetNode = 
							node as HardwareAssetTreeNode;
						DeleteHardwareAssetTreeNode(hardwareAssetNode, 
							m_rootNode);
					}	
					else if(node is LogicalNameTreeNode)
					{
						LogicalNameTreeNode logicalNameNode = 
							node as LogicalNameTreeNode;
						DeleteLogicalNameTreeNode(logicalNameNode);
					}
					OnDeletedNode(new TreeViewEventArgs(node));
				}
			}
		}
		
		/// <summary>
		/// Chooses the VISA or non-VISA text format the same way AddHardwareAssetTreeNode chooses
		/// placement.
		/// </summary>
		private string GetHardwareAssetNodeText(
			HardwareAssetTreeNode hardwareAssetNode)
		{
			IviHardwareAsset hwAsset = hardwareAssetNode.IviHardwareAsset;
			
			string text;
			if(VisaResourceName.IsValid(hwAsset.IOResourceDescriptor))
				text = GetVisaHardwareAssetNodeText(hwAsset);
			else
				text = GetNonVisaHardwareAssetNodeText(hwAsset);
		
			return text;
		}
		
		/// <summary>
		/// Builds the name plus a short address fragment. Examples: "Scope" at "GPIB0::7::INSTR"
		/// gives "Scope (::7)", a secondary address 2 gives "Scope (::7::2)", and an alias gives
		/// "Scope (alias)". Types with no fragment, such as ASRL or VXI without a logical address,
		/// leave a trailing space after the name.
		/// </summary>
		private string GetVisaHardwareAssetNodeText(
			IviHardwareAsset hardwareAsset)
		{
			StringBuilder rsrcDescFragment = new StringBuilder();
			VisaResourceName rsrcName = new VisaResourceName(
				hardwareAsset.IOResourceDescriptor);

			if(rsrcName.Alias.Length > 0)
			{
				rsrcDescFragment.AppendFormat("({0})", rsrcName.Alias); 
			}
			else 
			{
				switch(rsrcName.InterfaceType)
				{
					case VisaInterfaceType.Gpib: 
						rsrcDescFragment.AppendFormat(
							"(::{0}", rsrcName.GpibPrimaryAddress);
						if(rsrcName.GpibSecondaryAddressPresent)
							rsrcDescFragment.AppendFormat(
								"::{0}", rsrcName.GpibSecondaryAddress);
						rsrcDescFragment.Append(")");
						break;

					case VisaInterfaceType.GpibVxi: 
					case VisaInterfaceType.Vxi:
						if(rsrcName.VxiLogicalAddressPresent)
							rsrcDescFragment.AppendFormat(
								"(::{0})", rsrcName.VxiLogicalAddress); 
						break;

					case VisaInterfaceType.TcpIp: 
						if(rsrcName.TcpipHostAddressPresent)
						{
							rsrcDescFragment.AppendFormat(
								"(::{0}", rsrcName.TcpipHostAddress);
							if(rsrcName.TcpipDeviceNamePresent)
								rsrcDescFragment.AppendFormat("::{0}", 
									rsrcName.TcpipDeviceName);
							rsrcDescFragment.Append(")");
						}
						break;

					case VisaInterfaceType.Usb: 
						if(rsrcName.Alias.Length == 0)
						{
							rsrcDescFragment.AppendFormat(
								"(::{0}::{1}::{2})", 
								rsrcName.UsbManufacturerID, 
								rsrcName.UsbModelCode,
								rsrcName.UsbSerialNumber);
						}
						break;
				}
			}

			string txt = string.Format("{0} {1}",
				hardwareAsset.Name, rsrcDescFragment.ToString());

			return txt;
		}
		
		/// <summary>
		/// Example: asset "Meter" with descriptor "COM1" gives "Meter (COM1)".
		/// </summary>
		private string GetNonVisaHardwareAssetNodeText(
			IviHardwareAsset hardwareAsset)
		{
			return string.Format("{0} ({1})", 
				hardwareAsset.Name, hardwareAsset.IOResourceDescriptor);
		}

		/// <summary>
		/// Finds or creates the interface node by its name. GPIB-VXI shares the VXI icon, and types
		/// not listed get the Unknown icon. Key is set so that InternalRemoveHardwareAssetTreeNode
		/// can remove the map entry later.
		/// </summary>
		private InterfaceTreeNode GetInterfaceRootNode(
			TreeNode rootNode, VisaResourceName resourceName)
		{
			//map interface type to image index
			int imageIndex = 0;
			switch(resourceName.InterfaceType)
			{
				case VisaInterfaceType.Gpib:
					imageIndex = ImageIndex.GpibInterface;
					break;
				case VisaInterfaceType.Asrl:
					imageIndex = ImageIndex.AsrlInterface;
					break;
				case VisaInterfaceType.GpibVxi:
					imageIndex = ImageIndex.VxiInterface;
					break;
				case VisaInterfaceType.Vxi:
					imageIndex = ImageIndex.VxiInterface;
					break;
				case VisaInterfaceType.TcpIp:
					imageIndex = ImageIndex.TcpipInterface;
					break;
				case VisaInterfaceType.Usb:
					imageIndex = ImageIndex.UsbInterface;
					break;
				default:
					imageIndex = ImageIndex.Unknown;
					break;
			}
			
			string interfaceName = GetInterfaceRootNodeName(resourceName);
			
			InterfaceTreeNode intfNode = (InterfaceTreeNode) 
				m_visaInterfaceNodes[interfaceName];
			if(intfNode == null)
			{
				intfNode = new InterfaceTreeNode(resourceName.InterfaceType,
					resourceName.InterfaceNumber, interfaceName, imageIndex, 
					imageIndex); 
				intfNode.Key = interfaceName;
				rootNode.Nodes.Add(intfNode);
				m_visaInterfaceNodes.Add(interfaceName, intfNode);
			}
			return intfNode;
		}

		/// <summary>
		/// Example: GPIB interface number 0 gives "GPIB0". Types not listed give an empty name, so
		/// all of them share one node.
		/// </summary>
		private string GetInterfaceRootNodeName(
			VisaResourceName resourceName)
		{
			string name = string.Empty;
			string intfNum = resourceName.InterfaceNumber.ToString();

			switch(resourceName.InterfaceType)
			{
				case VisaInterfaceType.Gpib:
					name = "GPIB" + intfNum;
					break;
				case VisaInterfaceType.Asrl:
					name = "ASRL" + intfNum;
					break;
				case VisaInterfaceType.GpibVxi:
					name = "GPIB-VXI" + intfNum;
					break;
				case VisaInterfaceType.Vxi:
					name = "VXI" + intfNum;
					break;
				case VisaInterfaceType.TcpIp:
					name = "TCPIP" + intfNum;
					break;
				case VisaInterfaceType.Usb:
					name = "USB" + intfNum;
					break;
			}
			return name;
		}
					
		/// <summary>
		/// Refines an interface node from the first instrument discovered on it. GPIB picks a
		/// USB-adapter, local or LAN icon, and LAN adds the host name, or the IP address when the
		/// host name is empty. GPIB-VXI adds the parent interface number unless it is -1, and USB
		/// picks a plain or LAN icon. Key is not touched, so map lookups still work after the text
		/// changes. Other attribute types leave the node as it is.
		/// </summary>
		private void UpdateInterfaceRootNodeImages(InterfaceTreeNode interfaceTreeNode, 
			InstrAttributes instrAttributes)
		{
			if(instrAttributes is GpibInstrAttributes)
			{
				GpibInstrAttributes gpibAtrs = (GpibInstrAttributes) instrAttributes;
				string intfRootNodeName = "GPIB" + gpibAtrs.InterfaceNumber;
				
				//For GPIB an interface could be a GPIB-USB or a GPIB-LAN.
				//If the interface is a GPIB-USB set the image accordingly.
				if(gpibAtrs.TulipInterfaceName == 
					VisaInteropAgilentTulipInterfaceNames.GpibUsb82357)
				{
					interfaceTreeNode.ImageIndex = ImageIndex.GpibUsbInterface;
					interfaceTreeNode.SelectedImageIndex = 
						ImageIndex.GpibUsbInterface;
				}
				else if(gpibAtrs.InterfaceProtocol == 
					AgVisaInterfaceProtocol.Unknown)
				{
					// A local GPIB interface carries no LAN info.
					interfaceTreeNode.ImageIndex = ImageIndex.GpibInterface;
					interfaceTreeNode.SelectedImageIndex = 
						ImageIndex.GpibInterface;
				}
				else
				{
					interfaceTreeNode.ImageIndex = ImageIndex.GpibLanInterface;
					interfaceTreeNode.SelectedImageIndex = 
						ImageIndex.GpibLanInterface;
					string hostName;
					if(gpibAtrs.HostName != "")
						hostName = gpibAtrs.HostName;
					else
						hostName = gpibAtrs.IpAddress;
					string info = string.Format(
						SR.GetString("VisaLanInterfaceNodeInfo"), hostName);
					intfRootNodeName += " " + info;
				}
				interfaceTreeNode.Text = intfRootNodeName;
			}
			else if(instrAttributes is GpibVxiInstrAttributes)
			{
				GpibVxiInstrAttributes gpibVxiAtrs =
					(GpibVxiInstrAttributes) instrAttributes;
				string intfRootNodeName = "GPIB-VXI" +
					gpibVxiAtrs.InterfaceNumber;

				if(gpibVxiAtrs.ParentInterfaceNumber != -1)
				{
					int parentNum = gpibVxiAtrs.ParentInterfaceNumber;
					string info = string.Format(
						SR.GetString("GpibVxiInterfaceNodeExtraInfo"), parentNum);
					intfRootNodeName += " " + info;
				}
				
				interfaceTreeNode.Text = intfRootNodeName;
			}
			else if(instrAttributes is UsbInstrAttributes)
			{
				UsbInstrAttributes usbAtrs = 
					(UsbInstrAttributes) instrAttributes;
				string intfRootNodeName = "USB" 
					+ usbAtrs.InterfaceNumber;
				if(usbAtrs.TulipInterfaceName == 
					VisaInteropAgilentTulipInterfaceNames.Usb488)
				{
					interfaceTreeNode.ImageIndex = ImageIndex.UsbInterface;
					interfaceTreeNode.SelectedImageIndex = 
						ImageIndex.UsbInterface;
				}
				else
				{
					interfaceTreeNode.ImageIndex = ImageIndex.UsbLanInterface;
					interfaceTreeNode.SelectedImageIndex = 
						ImageIndex.UsbLanInterface;
					string hostName;
					if(usbAtrs.HostName != "")
						hostName = usbAtrs.HostName;
					else
						hostName = usbAtrs.IpAddress;
					string info = string.Format(
						SR.GetString("VisaLanInterfaceNodeInfo"), hostName);
					intfRootNodeName += " " + info;
				}
				interfaceTreeNode.Text = intfRootNodeName;
			}
		}

		/// <summary>
		/// True only for proper descendants; the walk stops after 1000 ancestors.
		/// </summary>
		private bool IsChildNode(TreeNode child, TreeNode parent)
		{
			if(parent == null || child == null)
				return false;
			TreeNode p = child.Parent;
			int safeGuard = 1000;
			while(p != null && safeGuard-- > 0)
			{
				if(ReferenceEquals(p, parent))
					return true;
				p = p.Parent;
			}

			return false;
		}
		
		/// <summary>
		/// Expands every ancestor; the node itself is neither expanded nor selected.
		/// </summary>
		private void MakeNodeVisible(TreeNode node)
		{
			if(node == null)
				return;
		
			TreeNode p = node.Parent;
			while(p != null)
			{
				p.Expand();
				p = p.Parent;
			}
		}

		/// <summary>
		/// Case-insensitive comparison against the master location decides which format is used;
		/// when the master cannot be read it is treated as empty. Callers clear the dirty mark
		/// first, because this sets the text without " *" while m_modified keeps its value.
		/// </summary>
		protected virtual void UpdateRootNodeText(string configStorePath)
		{
			string rootNodeName;
			string nodeName;
			string masterStoreLocation = string.Empty;
			
			try
			{
				masterStoreLocation = MasterStoreLocation;
			}
			catch(IviConfigStoreException){}
			
			if(string.Compare(configStorePath, masterStoreLocation, true) == 0)
			{
				rootNodeName = SR.GetString("NodeText_RootMasterConfig");
				nodeName = string.Format(rootNodeName, 
					System.Environment.MachineName);
			}
			else
			{
				rootNodeName = SR.GetString("NodeText_RootNonMasterConfig");
				nodeName = string.Format(rootNodeName, 
					System.Environment.MachineName, configStorePath);
			}

			m_rootNodeName = nodeName;
			m_rootNode.Text = nodeName;
		}

		/// <summary>
		/// Raises ProgressUpdate; called on the UI thread through BeginInvoke from the discovery
		/// handler.
		/// </summary>
		protected virtual void OnProgressUpdate(ProgressUpdateEventArgs e)
		{
			if(ProgressUpdate != null)   
				ProgressUpdate(this, e);
		}

		/// <summary>
		/// Lets the host add its own items after the built-in ones.
		/// </summary>
		protected virtual void OnContextMenuPopup(ContextMenuPopupEventArgs e)
		{
			if(ContextMenuPopup != null)
				ContextMenuPopup(this, e);
		}

		protected virtual void OnTreeNodeModified(TreeViewEventArgs e)
		{
			if(TreeNodeModified != null)
				TreeNodeModified(this, e);
		}

		/// <summary>
		/// Handlers may set e.Cancel to stop the deletion.
		/// </summary>
		protected virtual void OnDeletingNode(TreeViewCancelEventArgs e)
		{
			if(DeletingNode != null)
				DeletingNode(this, e);
		}

		protected virtual void OnDeletedNode(TreeViewEventArgs e)
		{
			if(DeletedNode != null)
				DeletedNode(this, e);
		}

		#endregion //Internal Functionality

		#region Component Event Handlers

		/// <summary>
		/// Repeat notifications are dropped when the file's write time is less than one second
		/// after the one seen at the previous event. Example: two events whose write times differ
		/// by 0.3 s produce one prompt. The prompt adds a note about unsaved changes when modified,
		/// and a note when the path is the master store.
		/// </summary>
		public void ConfigFile_Changed(object sender, FileSystemEventArgs e)
		{
			if(this.Handle == IntPtr.Zero)
				return;

			// FileSystemWatcher likes to report two or more changes for every
			// actual file change. Throw out all but the first event.
			DateTime lastWriteTime = File.GetLastWriteTime(e.FullPath);
			TimeSpan deltaTime = lastWriteTime - m_prevLastWriteTime;
			m_prevLastWriteTime = lastWriteTime;
			if(deltaTime.TotalSeconds < 1)
				return;

			string masterLocation = string.Empty;
			try
			{
				masterLocation = MasterStoreLocation;
			}
			catch(Exception){}

			string msg = SR.GetString("ConfigStoreChanged_Text");
			if(m_modified)
				msg += "\n\n" + SR.GetString("ConfigStoreChanged_ChangesWillBeLost");
			string configStorePath = (m_configStorePath != null) ? 
				m_configStorePath : string.Empty;
			if(string.Compare(configStorePath, masterLocation, true) == 0)
				msg += "\n\n" + 
					SR.GetString("ConfigStoreChanged_MasterNoteText");
			string cap = SR.GetString("ProductName");
			MessageBoxButtons btns = MessageBoxButtons.YesNo;
			MessageBoxIcon icon = MessageBoxIcon.Question;
			MessageBoxDefaultButton defBtn = MessageBoxDefaultButton.Button1;
			DialogResult dr = MessageBox.Show(this, msg, cap, btns, icon, 
				defBtn);
			if(dr == DialogResult.Yes && 
				m_configStorePath != null && m_configStorePath.Length > 0)
			{
				// Load the updated store data.
				try
				{
					object[] files = new object[]{m_configStorePath};
                    LoadConfigStoreDelegate loadStoreDel = 
						new LoadConfigStoreDelegate(LoadConfigStore);
					// Invoke runs the load on the control's thread and waits for it; a load
					// failure comes back here and is shown with its message.
					base.Invoke(loadStoreDel, files);
				}
				catch(Exception ex)
				{
					msg = string.Format(SR.GetString("IviCsEx_LoadFailed"),
						m_configStorePath);
					msg += "\n" + ex.Message;
					btns = MessageBoxButtons.OK;
					icon = MessageBoxIcon.Warning;
					MessageBox.Show(this, msg, cap, btns, icon);
				}
			}
		}

		/// <summary>
		/// The menu is rebuilt on every popup for the node under the mouse. The root and interface
		/// nodes get Add, asset and logical-name nodes get Properties and Delete, and any other
		/// spot gets no items and no ContextMenuPopup event. While a worker runs, every item is
		/// disabled, including those the host added.
		/// </summary>
		private void TreeViewContextMenu_Popup(object sender, EventArgs e)
		{
			// First, clear any previous menu items, and determine which node was
			// right-clicked on. This will determine what menu items are added to
			// the context menu and added to this list.
			m_contextMenu.MenuItems.Clear();
			Point mousePosition = MousePosition;
			Point relMousePosition = m_treeView.PointToClient(mousePosition);
			m_contextMenuTreeNode = m_treeView.GetNodeAt(relMousePosition);

			if(m_contextMenuTreeNode == m_rootNode)
				CreateRootNodeContextMenu();
			else if(m_contextMenuTreeNode is InterfaceTreeNode)
				CreateInterfaceContextMenu();
			else if(m_contextMenuTreeNode is HardwareAssetTreeNode)
				CreateHardwareAssetContextMenu();
			else if(m_contextMenuTreeNode is LogicalNameTreeNode)
			{
				LogicalNameTreeNode logicalName = 
					(LogicalNameTreeNode) m_contextMenuTreeNode;
				CreateLogicalNameContextMenu(logicalName);
			}
			else
			{
				m_contextMenu.MenuItems.Clear();
				return;
			}

			// Fire the ContextMenu event regardless of the requested node type
			// so the application can add any custom menu items.
			ContextMenuPopupEventArgs popupEvtArgs = 
				new ContextMenuPopupEventArgs(m_contextMenu,
				m_contextMenuTreeNode);
			OnContextMenuPopup(popupEvtArgs);
			
			//Disable any menu items if the UI is disabled.
			if(!m_uiEnabled)
				foreach(MenuItem item in m_contextMenu.MenuItems)
					item.Enabled = false;
		}

		/// <summary>
		/// Acts only for the root or an interface node; otherwise it just empties the menu.
		/// </summary>
		private void AddInstrumentMenuItem_Click(
			object sender, EventArgs e)
		{
			if(m_contextMenuTreeNode == m_rootNode || 
				m_contextMenuTreeNode is InterfaceTreeNode)
			{
				DisplayAddHardwareAssetDialog();		
			}
			else
				m_contextMenu.MenuItems.Clear();
		}

		/// <summary>
		/// Opens the editor that suits the node the menu was opened on; any other node empties the
		/// menu.
		/// </summary>
		private void PropertiesMenuItem_Click(object sender, EventArgs e)
		{
			if(m_contextMenuTreeNode is HardwareAssetTreeNode)
			{
				HardwareAssetTreeNode hwAssetNode = 
					m_contextMenuTreeNode as HardwareAssetTreeNode;
				
				DisplayEditHardwareAssetDialog(hwAssetNode);
			}
			else if(m_contextMenuTreeNode is LogicalNameTreeNode)
			{
				LogicalNameTreeNode logicalNameNode = 
					m_contextMenuTreeNode as LogicalNameTreeNode;

				DisplayEditLogicalNameDialog(logicalNameNode);				
			}
			else
				m_contextMenu.MenuItems.Clear();				
		}

		/// <summary>
		/// Deletion from the menu always goes through DeletingNode.
		/// </summary>
		private void DeleteMenuItem_Click(object Sender, EventArgs e)
		{
			DeleteTreeNode(m_contextMenuTreeNode);
		}

		private void TreeView_KeyDown(object sender, KeyEventArgs e)
		{
			TreeView tView = sender as TreeView;
			if(e.KeyCode == Keys.Delete)
			{
				TreeNode node = tView.SelectedNode;
				// Shift+Delete skips the DeletingNode confirmation step unless
				// ConfirmOnShiftDelete is set.
				bool confirm = !e.Shift || m_confirmOnShiftDelete;
				DeleteTreeNode(node, confirm);
			}
		}

		/// <summary>
		/// Selects the node under the cursor on any button, so a right-click selects what the menu
		/// acts on. Clicking empty space clears the selection.
		/// </summary>
		private void TreeView_MouseDown(object sender, MouseEventArgs e)
		{
			//Force the tree to select the node under the cursor, if there is a
			//node under the cursor.
			Point mousePosition = MousePosition;
			Point relMousePosition = m_treeView.PointToClient(mousePosition);
			TreeNode currNode = m_treeView.GetNodeAt(relMousePosition);
			if(m_treeView.SelectedNode != currNode)
				m_treeView.SelectedNode = currNode;
		}

		/// <summary>
		/// Runs on a worker thread. The percentage is clamped to 0..100, so -5 becomes 0 and 130
		/// becomes 100. BeginInvoke posts without waiting, so the worker is not blocked, and the
		/// DoEvents loop in RunThreadWorker shows the update.
		/// </summary>
		private void VisaDiscoveryProgressEventHandler(object sender, 
			ProgressUpdateEventArgs e)
		{
			int percentComplete = Math.Max(0, e.PercentComplete);
			percentComplete = Math.Min(100, percentComplete);
			OnProgressUpdateDelegate del = new OnProgressUpdateDelegate(
				this.OnProgressUpdate);
			object[] args = new object[] { new ProgressUpdateEventArgs(
				 e.Message, percentComplete)};
			BeginInvoke(del, args);
		}
		#endregion //Component Event Handlers

		#region Context Menu Item Creation
		/// <summary>
		/// The root and interface nodes offer the same single Add item.
		/// </summary>
		private void CreateRootNodeContextMenu()
		{
			string text = SR.GetString("CtxMnu_AddInstrument");
			MenuItem addInstrumentMenuItem = new MenuItem(text,
				new System.EventHandler(this.AddInstrumentMenuItem_Click));
			m_contextMenu.MenuItems.Add(addInstrumentMenuItem);
		}

		private void CreateInterfaceContextMenu()
		{
			string text = SR.GetString("CtxMnu_AddInstrument");
			MenuItem addInstrumentMenuItem = new MenuItem(text,
				new System.EventHandler(this.AddInstrumentMenuItem_Click));
			m_contextMenu.MenuItems.Add(addInstrumentMenuItem);
		}

		/// <summary>
		/// Properties, a separator, then Delete.
		/// </summary>
		private void CreateHardwareAssetContextMenu()
		{
			string text = SR.GetString("CtxMnu_InstrProperties");
			MenuItem propertiesMenuItem = new MenuItem(text, new 
				System.EventHandler(this.PropertiesMenuItem_Click));
			m_contextMenu.MenuItems.Add(propertiesMenuItem);
			m_contextMenu.MenuItems.Add(new MenuItem("-"));
			text = SR.GetString("CtxMnu_Delete");
			MenuItem deleteMenuItem = new MenuItem(text, new 
				System.EventHandler(this.DeleteMenuItem_Click));
			m_contextMenu.MenuItems.Add(deleteMenuItem);
		}

		/// <summary>
		/// The Properties text depends on whether the session is DirectIO. Inserting at index 0
		/// matches appending here, because the menu was just cleared.
		/// </summary>
		private void CreateLogicalNameContextMenu(
			LogicalNameTreeNode logicalNameNode)
		{
			string text;
			SessionDriverType driverType = 
				ConfigStoreUtils.SessionDriverTypeOf(logicalNameNode.
					IviLogicalName);

			if(driverType == SessionDriverType.DirectIO)
				text = SR.GetString("CtxMnu_SessionProperties_DirectIO");
			else
				text = SR.GetString("CtxMnu_SessionProperties_Driver");

			MenuItem propertiesMenuItem = new MenuItem(text, new 
				System.EventHandler(this.PropertiesMenuItem_Click));
			m_contextMenu.MenuItems.Add(0, propertiesMenuItem);
			m_contextMenu.MenuItems.Add(new MenuItem("-"));
			text = SR.GetString("CtxMnu_Delete");
			MenuItem deleteMenuItem = new MenuItem(text, new 
				System.EventHandler(this.DeleteMenuItem_Click));
			m_contextMenu.MenuItems.Add(deleteMenuItem);
		}
		#endregion //Context Menu Item Creation

		#region Details
		//show properties, or details in listview
		private void AddRootNodeDetails(TreeNode node, NameValueCollection details)
		{
			// The path is null before any load or save; vendor and revision come from the COM
			// store.
			details.Add(SR.GetString("Details_CSPath"), m_configStorePath);
			details.Add(SR.GetString("Details_CSVendor"), m_configStore.Vendor);
			details.Add(SR.GetString("Details_CSRev"), m_configStore.Revision);
		}

		private void AddInterfaceNodeDetails(InterfaceTreeNode intfNode,
			NameValueCollection details)
		{
			details.Add(SR.GetString("Details_InterfaceType"), 
				intfNode.InterfaceType.ToString());
			details.Add(SR.GetString("Details_InterfaceNumber"), 
				intfNode.InterfaceNumber.ToString());
		}

		/// <summary>
		/// Name, description and descriptor come first, then the status text recovered from the
		/// icon, then each IviString in the details structure; other component kinds are skipped. A
		/// COMException while reading the structure is ignored, so the fixed entries are still
		/// returned.
		/// </summary>
		private void AddHardwareAssetDetails(HardwareAssetTreeNode hwNode,
			NameValueCollection details)
		{
			IviHardwareAsset hwAsset = hwNode.IviHardwareAsset;
			details.Add(SR.GetString("Details_Name"), hwAsset.Name);
			details.Add(SR.GetString("Details_Desc"), hwAsset.Description);
			details.Add(SR.GetString("Details_IoRsrcDesc"), 
				hwAsset.IOResourceDescriptor);

			string connStatus = 
				ImageIndex.GetDescriptionForImageIndex(hwNode.ImageIndex);
			details.Add(SR.GetString("Details_ConnStatus"), connStatus);

			try
			{
				IviStructure hwAssetDetailsStruct = 
					hwAsset.DataComponents[m_hwAssetDetailsCompName] as 
						IviStructure;

				if(hwAssetDetailsStruct != null)
				{
					foreach(IIviDataComponent hwAssetDtlComp in 
						hwAssetDetailsStruct.DataComponents)
					{
						IviString asString = hwAssetDtlComp as IviString;

						if(asString != null)
							details.Add(asString.Name, asString.Value);
					}
				}
			}
			catch(COMException)
			{}
		}

		private void AddLogicalNameDetails(LogicalNameTreeNode logicalNameNode,
			NameValueCollection details)
		{
			// Assumes the logical name has a session, which AddLogicalNameTreeNode requires before
			// creating such a node.
			IviLogicalName logicalName = logicalNameNode.IviLogicalName;
			details.Add(SR.GetString("Details_LogName_Name"), 
				logicalName.Name);
			details.Add(SR.GetString("Details_LogName_Desc"), 
				logicalName.Description);
			details.Add(SR.GetString("Details_LogName_Session"), 
				logicalName.Session.Name);
			details.Add(SR.GetString("Details_LogName_SwModule"), 
				logicalName.Session.SoftwareModuleName);
		}

		#endregion //Details
	}

	#endregion //InstrumentExplorer
}
