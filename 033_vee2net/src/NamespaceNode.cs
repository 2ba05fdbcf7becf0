/*
 * A tree-view node for a namespace that carries only its display text.
 */
using System.Windows.Forms;

public class NamespaceNode : TreeNode
{
    private string m_formatted;

    public static int NamespaceImageIndex = 12;

    public NamespaceNode(string name) : base(name)
    {
    }
}
