/*
 * A tree-view node for an assembly that keeps the assembly's full name and location beside the
 * display text given to the base TreeNode.
 */
using System.Windows.Forms;

public class AssemblyNode : TreeNode
{
    private string m_fullName;
    private string m_location;
    private string m_formatted;

    /// <summary>
    /// Static, so all nodes share it; the constructor doesn't apply it.
    /// </summary>
    public static int AssemblyImageIndex = 11;

    public AssemblyNode(string name) : base(name)
    {
    }

    public string FullName {
        get { return m_fullName; }
        set { m_fullName = value; }
    }

    public string Location {
        get { return m_location; }
        set { m_location = value; }
    }
}
