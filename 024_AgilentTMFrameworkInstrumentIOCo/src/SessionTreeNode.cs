using Ivi.ConfigServer.Interop;
using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// A session node in an Instrument Explorer tree. A session belongs to a logical name node
	/// and represents the driver name and instrument data that will be associated with the 
	/// logical name be an application and Test Executive. 
	/// For example, "Agilent 2192x General Purpose Driver @ GPIB0::0::INSTR" would be a typical session 
	/// node label. 
	/// </summary>
	public sealed class SessionTreeNode : TreeNode
	{
		private IviSession m_iviSession;
		
		/// <summary>
		/// This constructor is internal, so only this assembly creates these nodes. The session is
		/// stored unchecked, and IviSession returns it as given.
		/// </summary>
		internal SessionTreeNode(IviSession session, string text, int imageIndex, int selectedImageIndex) : 
			base(text, imageIndex, selectedImageIndex)
		{
			m_iviSession = session;
		}

		/// <summary>
		/// Gets the <see cref="IviSession"/> object represented by this node.
		/// </summary>
		[CLSCompliant(false)]
		public IviSession IviSession
		{
			get {return m_iviSession;}
		}
	}
}
