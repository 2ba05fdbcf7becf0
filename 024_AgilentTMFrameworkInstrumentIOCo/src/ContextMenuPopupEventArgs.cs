using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// Provides information for the <see cref="InstrumentExplorer.ContextMenuPopup"/> event.
	/// </summary>
	public class ContextMenuPopupEventArgs : EventArgs
	{
		/// <summary>
		/// Both fields are set only in the constructor and never change afterward.
		/// </summary>
		private ContextMenu m_contextMenu;
		private TreeNode m_treeNode;

		/// <summary>
		/// Creates a new instance of this class given a <see cref="ContextMenu"/> and 
		/// the <see cref="TreeNode"/> for which it is being shown.
		/// </summary>
		/// <param name="contextMenu">The context menu popping up.</param>
		/// <param name="treeNode">The node to which the context menu belongs.</param>
		public ContextMenuPopupEventArgs(ContextMenu contextMenu, TreeNode treeNode)
		{
			// Neither argument is checked, so handlers may get null for the menu or the node.
			m_contextMenu = contextMenu;
			m_treeNode = treeNode;
		}

		/// <summary>
		/// Gets the context menu being shown.
		/// </summary>
		public ContextMenu ContextMenu
		{
			get {return m_contextMenu;}
		}

		/// <summary>
		/// Gets the tree node associated with this context menu.
		/// </summary>
		public TreeNode TreeNode
		{
			get {return m_treeNode;}
		}
	}
}
