using Ivi.ConfigServer.Interop;
using System;
using System.Windows.Forms;
using Agilent.TMFramework.InstrumentIO.Discovery;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// A hardware asset node in an Instrument Explorer tree. A hardware asset node represents
	/// a hardware asset in the IVI configuration store, which may be a physical instrument or
	/// a software instrument that represents another instrument. For example, GPIB0::10 or a PXI instrument. 
	/// </summary>
	public sealed class HardwareAssetTreeNode : TreeNode
	{
		private IviHardwareAsset m_hardwareAsset;
		private InstrumentInfo m_instrumentInfo;
		
		/// <summary>
		/// InstrumentInfo is not set here and stays null until assigned, so readers must allow for
		/// a node without it.
		/// </summary>
		internal HardwareAssetTreeNode(IviHardwareAsset hardwareAsset, string text, int imageIndex, int selectedImageIndex) : 
			base(text, imageIndex, selectedImageIndex)
		{
			// The asset is stored without a null check.
			m_hardwareAsset = hardwareAsset;
		}

		/// <summary>
		/// Gets the <see cref="IviHardwareAsset"/> object represented by this node.
		/// </summary>
		[CLSCompliant(false)]
		public IviHardwareAsset IviHardwareAsset
		{
			get {return m_hardwareAsset;}
		}

		internal InstrumentInfo InstrumentInfo
		{
			get {return m_instrumentInfo;}
			set {m_instrumentInfo = value;}
		}
	}
}
