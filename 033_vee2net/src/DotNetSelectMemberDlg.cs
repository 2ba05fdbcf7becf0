/*
 * Shows a tree of a .NET type's members and lets the user pick one, then reports the choice
 * through the read-only properties. Each member node's Tag is a ManagedBrowseInfo whose MemberInfo
 * field holds a GCHandle as an IntPtr; the handlers turn it back into the reflection object to
 * decide whether a node may be confirmed or expanded. The toolbar picks a DetailLevel and rebuilds
 * the tree from m_type through PopulateTreeViewShallow. Expanding a node fills its children only
 * when it is needed. OK, Set and double-click close the form, record m_isSet, then call
 * AfterConfirmationOfSelectMember.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using vee2net;

/// <summary>
/// Summary description for DotNetSelectMemberDlg.
/// </summary>
public partial class DotNetSelectMemberDlg : System.Windows.Forms.Form
{
    /// <summary>
    /// Type whose members fill the tree; its IsInterface flag also affects icons and the IVICOM
    /// double-click case.
    /// </summary>
    private Type m_type;
    /// <summary>
    /// IsMemberOfDefaultInterface reads this without a null check, so it must be set before that
    /// method is called.
    /// </summary>
    private Type m_defaultInterface;  // The default interface of a COM Coclass-originated .net type
    private string m_assemblyFileDir;
    private Vee2Net m_vee2Net;

    private AssemblyReflector m_reflector;
    private XMLDocParser      m_xmlParser;
    private DotNetEditMemberDlg m_editMemberDlg;

    private bool m_isIVICOM;
    /// <summary>
    /// True only after the Set button confirms; OK and double-click both reset it to false.
    /// </summary>
    private bool m_isSet;
    private bool m_isStatic;

    private string m_prefix;

    private System.Windows.Forms.Panel m_panel;
    private System.Windows.Forms.Panel m_panel1;
    private System.Windows.Forms.TreeView m_treeView;
    private System.Windows.Forms.Button m_OK;
    private System.Windows.Forms.Button m_set;
    private System.Windows.Forms.Button m_cancel;
    private System.Windows.Forms.Button m_help;
    private System.Windows.Forms.Button m_memberHelp;
    private System.Windows.Forms.TextBox m_textBox;
    private System.Windows.Forms.ToolTip m_toolTipTV;
    private System.Windows.Forms.ToolBar m_tBar;
    private System.Windows.Forms.Splitter m_splitter;
    private System.Windows.Forms.TreeNode m_initNode;
    private System.Windows.Forms.TreeNode m_closeNode;
    
    private string m_variableName;
    private string m_memberInfoStr;
    /// <summary>
    /// Holds the current toolbar level, so ToolBarButton_Click can rebuild only when the level
    /// really changes.
    /// </summary>
    private DetailLevel m_detailLevel;

    ///////////
    // Public
    ///////////

    public string MemberInfoStr
    {
        get { return m_memberInfoStr; }
    }

    /// <summary>
    /// When true, toolbar level changes leave the tree as it is, and double-clicking the first node
    /// of an interface type confirms.
    /// </summary>
    public bool IsIVICOM
    {
        set { m_isIVICOM = value; }
    }

    public string Prefix
    {
        get { return m_prefix; }
    }

    public bool IsSet
    {
        get { return m_isSet; }
    }

    public bool IsStaticMember
    {
        get { return m_isStatic; }
    }
    ///////////
    // Protected
    ///////////

    protected void TreeView_DoubleClick(object sender, System.EventArgs e)
    {
        // Double-click is gated on the same Enabled state as the OK button.
        if (m_OK.Enabled)
        {
            ManagedBrowseInfo mbi = m_treeView.SelectedNode.Tag as ManagedBrowseInfo;
            
            // Double clicking on "Instance." or "Constructor." isn't leading to OK, except for IVICOM instance
            if (mbi == null)
            {
                // Index is the position among siblings, so only a first node with a null tag
                // qualifies, and only for IVICOM interface types.
                if (m_isIVICOM && m_type.IsInterface && m_treeView.SelectedNode.Index == 0)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                
                    m_isSet = false;
                    AfterConfirmationOfSelectMember();
                }
            }
            // Double clicking on "Value." or "Value Type." isn't leading to OK
            else
            {
                IntPtr pMember = mbi.MemberInfo;
                // Casting the IntPtr back to GCHandle recovers the handle, and Target yields the
                // reflected member it pins.
                GCHandle gcHandle = (GCHandle) pMember;
                MemberInfo mi = (MemberInfo)gcHandle.Target;

                // Properties and fields never confirm on double-click; any other member kind
                // closes the form with m_isSet false.
                if (!(mi is PropertyInfo) && !(mi is FieldInfo))
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                
                    m_isSet = false;
                    AfterConfirmationOfSelectMember();
                }
            }
        }
    }

    protected void TreeView_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
    {
        // The cast is unchecked, so every node that can expand must carry a ManagedBrowseInfo tag.
        IntPtr pMember = ((ManagedBrowseInfo)e.Node.Tag).MemberInfo;
        GCHandle gcHandle = (GCHandle) pMember;
        Object obj = gcHandle.Target; // gcHandle.Target is the value pointing to the GC memory instead of the pointer.

        PropertyInfo pi = obj as PropertyInfo;
        // Children are added only for a property or field whose type VEE cannot hold directly,
        // filled with that type's members; a supported type gets no children.
        if (pi != null && !m_reflector.IsDataTypeOrElementTypeSupportedByVEE(pi.PropertyType))
        {
            PopulateTreeViewShallow(e.Node.Nodes, pi.PropertyType, 0);
        }

        FieldInfo fi = obj as FieldInfo;
        if (fi != null && !m_reflector.IsDataTypeOrElementTypeSupportedByVEE(fi.FieldType))
        {
            PopulateTreeViewShallow(e.Node.Nodes, fi.FieldType, 0);
        }
    }

    protected void OK_Click(object sender, System.EventArgs e)
    {
        this.DialogResult = DialogResult.OK;
        this.Close();

        // Resets the flag that Set_Click raises, so IsSet tells the caller which button confirmed.
        m_isSet = false;
        AfterConfirmationOfSelectMember();
    }

    protected void Set_Click(object sender, System.EventArgs e)
    {
        this.DialogResult = DialogResult.OK;
        this.Close();

        m_isSet = true;
        AfterConfirmationOfSelectMember();
    }

    protected void Cancel_Click(object sender, System.EventArgs e)
    {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
    }

    protected void Help_Requested(object sender, System.Windows.Forms.HelpEventArgs e)
    {
        Control c = sender as Control;

        string helpTopic;
        // Prefers the sending control's Tag as the help topic and falls back to the form's Tag.
        if (c != null && c.Tag != null)
        {
            helpTopic = (c.Tag as string);
        }
        else
        {
            helpTopic = this.Tag as string;
        }

        m_vee2Net.ShowHelp(helpTopic);
        // Setting Handled keeps WinForms from passing the request on to parent controls.
        e.Handled = true;
    }

    protected void Help_Click(object sender, System.EventArgs e)
    {
        string helpTopic = this.Tag as string;

        m_vee2Net.ShowHelp(helpTopic);
    }

    protected void ToolBarButton_Click(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
    {
        // Full stays in place if the clicked button is not one of the first three.
        DetailLevel newLevel = DetailLevel.Full;

        int index = m_tBar.Buttons.IndexOf(e.Button);
        // The buttons act as a radio group: clicking index 1, for example, selects Basic, pushes
        // button 1 and releases 0 and 2.
        switch (index)
        {
            case 0:
                newLevel = DetailLevel.CreateOnly;
                m_tBar.Buttons[1].Pushed = false; 
                m_tBar.Buttons[2].Pushed = false;
                m_tBar.Buttons[0].Pushed = true;
                break;
            case 1:
                newLevel = DetailLevel.Basic;
                m_tBar.Buttons[0].Pushed = false; 
                m_tBar.Buttons[2].Pushed = false;
                m_tBar.Buttons[1].Pushed = true;
                break;
            case 2: 
                newLevel = DetailLevel.Full;
                m_tBar.Buttons[0].Pushed = false; 
                m_tBar.Buttons[1].Pushed = false;
                m_tBar.Buttons[2].Pushed = true;
                break;
        }

        // For IVICOM the buttons still toggle, but neither m_detailLevel nor the tree changes.
        if (!m_isIVICOM && m_detailLevel != newLevel)
        {
            m_detailLevel = newLevel;
            PopulateTreeViewShallow();
        }

        // A rebuild leaves nothing selected; selecting the first root node afterwards gives a
        // starting point whenever the tree is not empty.
        if (m_treeView.SelectedNode == null)
            m_OK.Enabled = false;

        if (m_treeView.GetNodeCount(false) > 0)
            m_treeView.SelectedNode = m_treeView.Nodes[0];
    }

    // This method checks if PropertyInfo or MethodInfo belongs to defaultInterface of the type generated from COM Coclass.
    private int IsMemberOfDefaultInterface(MethodInfo mi, PropertyInfo pi)
    {
        // Returns 1 when the default interface declares a property with the same name, type and
        // index types, or a method with the same name and parameter types, and 0 otherwise. For
        // example, Foo(int) matches only if the interface has Foo(int).
        Type[] types = null;

        // Get parameter types.
        ParameterInfo[] parameters = null;
        if (mi != null)
        {
            parameters = mi.GetParameters();
        }
        else if (pi != null)
        {
            // A property without indexers yields an empty array, so types is empty but not null.
            parameters = pi.GetIndexParameters();
        }

        if (parameters != null)
        {
            types = new Type[parameters.Length];
            for (int i=0; i<parameters.Length; i++)
            {
                types[i] = parameters[i].ParameterType;
            }
        }

        // If both arguments are given, the parameter types come from mi but the lookup is made for
        // the property; if both are null, the result is 0.
        if (pi != null) // PropertyInfo
        {
            if (m_defaultInterface.GetProperty(pi.Name, pi.PropertyType, types) != null)
            {
                return 1;
            }
        }
        else if (mi != null) // MethodInfo
        {
            if (m_defaultInterface.GetMethod(mi.Name, types) != null)
            {
                return 1;
            }
        }
        return 0;
    }

    private void SetTreeNodeImageIndex(ManagedBrowseInfo mbi, TreeNode tn)
    {
        // Nodes without a tag get an icon only when m_type is an interface; otherwise their index
        // stays as it is.
        if (mbi == null)
        {
            if (m_type.IsInterface)
                tn.ImageIndex = 4;
        }
        else
        {
            // Instance members choose an icon by kind, and kSub picks the second index of each
            // pair (a kMethod|kSub member gets 5). Constructors and static members share 8 and 9.
            if ((mbi.MemberKind & MemberKinds.kConstructor) == 0 && (mbi.MemberKind & MemberKinds.kStatic) == 0)
            {
                if ((mbi.MemberKind & MemberKinds.kMethod) != 0)
                {
                    if ((mbi.MemberKind & MemberKinds.kSub) != 0)
                        tn.ImageIndex = 5;
                    else
                        tn.ImageIndex = 4;
                }
                else if ((mbi.MemberKind & MemberKinds.kEvent) != 0)
                {
                    tn.ImageIndex = 4;
                }
                else if ((mbi.MemberKind & MemberKinds.kEnum) != 0)
                {
                    tn.ImageIndex = 10;
                }
                else if ((mbi.MemberKind & MemberKinds.kValueType) != 0 || (mbi.MemberKind & MemberKinds.kProperty) != 0)
                {
                    if ((mbi.MemberKind & MemberKinds.kSub) != 0)
                        tn.ImageIndex = 7;
                    else
                        tn.ImageIndex = 6;
                }
            }
            else
            {
                if ((mbi.MemberKind & MemberKinds.kSub) != 0)
                    tn.ImageIndex = 9;
                else
                    tn.ImageIndex = 8;
            }
        }
        // The selected icon copies the normal one, so a node looks the same when highlighted.
        tn.SelectedImageIndex = tn.ImageIndex;
 
    }
    
    /// <summary>
    /// The tree is cleared first so that roots are not duplicated, then filled from m_type with 1
    /// as the last argument, where expansion passes 0.
    /// </summary>
    private void PopulateTreeViewShallow()
    {
        if (m_treeView.Nodes != null)
        {
            m_treeView.Nodes.Clear();
        }

        PopulateTreeViewShallow(m_treeView.Nodes, m_type, 1);
    }
}
