using System;
using System.Windows.Forms;
using Ivi.ConfigServer.Interop;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// A logical name node in an Instrument Explorer tree. Logical names represent a given VISA address
	/// and driver combination and are the top node of a full hardware/driver entry in the IVI configuration
	/// store. For example, "VisaMFWCcnPersistence.DefaultInstrument 
	/// (Agilent 2192x General Purpose Driver @ GPIB0::0::INSTR)" would be a typical logical name label.
	/// </summary>
	public sealed class LogicalNameTreeNode : TreeNode
	{
		private IviLogicalName m_logicalName;

		/// <summary>
		/// This constructor is internal, so only this assembly creates these nodes. The name is
		/// stored unchecked, and IviLogicalName returns it as given.
		/// </summary>
		internal LogicalNameTreeNode(IviLogicalName logicalName, string text, int imageIndex, int selectedImageIndex) : 
			base(text, imageIndex, selectedImageIndex)
		{
			m_logicalName = logicalName;
		}

		/// <summary>
		/// Gets the <see cref="IviLogicalName"/> instance of this node.
		/// </summary>
		[CLSCompliant(false)]
		public IviLogicalName IviLogicalName
		{
			get {return m_logicalName;}
		}
	}
}
