/*
 * A tree-view node for a type that keeps the type's full name, assembly and kind as plain strings
 * beside its display text.
 */
using System.Windows.Forms;

public class TypeNode : TreeNode
{
    private string m_formatted;
    private string m_assembly;
    private string m_fullName;
    private string m_kind;

    /// <summary>
    /// These static indices are shared by all nodes; the constructor sets no image, so callers
    /// choose one.
    /// </summary>
    public static int InterfaceImageIndex = 0;
    public static int ClassImageIndex = 1;
    public static int StructImageIndex = 2;
    public static int EnumImageIndex = 3;


    public TypeNode(string name) : base(name)
    {
    }

    public string Assembly {
        get { return m_assembly; }
        set { m_assembly = value; }
    }

    public string FullName {
        get { return m_fullName; }
        set { m_fullName = value; }
    }

    public string Kind {
        get { return m_kind; }
        set { m_kind = value; }
    }
}
