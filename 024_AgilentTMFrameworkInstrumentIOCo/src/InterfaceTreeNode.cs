using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// An interface node in an Instrument Explorer tree. Interfaces represent the VISA interfaces of an 
	/// instrument, such as LPT1, USB0, or TCPIP0.
	/// </summary>
	public sealed class InterfaceTreeNode : TreeNode
	{
		private VisaInterfaceType m_interfaceType;
		private int m_interfaceNumber;
		private string m_key;
		private bool m_updated;
		
		/// <summary>
		/// Key is not set here and stays null until a caller assigns it.
		/// </summary>
		internal InterfaceTreeNode(VisaInterfaceType interfaceType, int interfaceNumber, string text, int imageIndex, int selectedImageIndex) : 
			base(text, imageIndex, selectedImageIndex)
		{
			m_interfaceType = interfaceType;
			m_interfaceNumber = interfaceNumber;
			// Stays false until a caller sets UpdatedByDiscovery.
			m_updated = false;
		}

		internal string Key
		{
            get { return m_key; }
            // Null is stored as an empty string, so once assigned, Key is never null.
            set { m_key = (value != null) ? value : string.Empty; }
		}

		/// <summary>
		/// Gets the VISA interface type of this node. For example "TCPIP", "USB", or "LPT".
		/// </summary>
		public VisaInterfaceType InterfaceType
		{
			get {return m_interfaceType;}
		}

		/// <summary>
		/// Gets the number of this interface. For example, "TCPIP0" would be interface type TCPIP and
		/// have an interface number of 0.
		/// </summary>
		public int InterfaceNumber
		{
			get {return m_interfaceNumber;}
		}

		/// <summary>
		/// Gets a value indicating if this interface was updated during one of the "Find..." operations.
		/// </summary>
		public bool UpdatedByDiscovery
		{
			get {return m_updated;}
			set {m_updated = value;}
		}
	}
}
