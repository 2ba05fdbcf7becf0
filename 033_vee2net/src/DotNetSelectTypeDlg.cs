/*
 * Lets the user browse assemblies in a tree and pick a type, returning its assembly-qualified name
 * and the file path of the assembly node it sits under. A type node's Tag is an IntPtr to a native
 * tagASSEMTYPEINFO, and the type field of that struct is itself a GCHandle to the System.Type, so
 * confirming means dereferencing the pointer and then the handle. SetInputs supplies the native
 * assembly array and rebuilds the tree. A side find panel can be inserted or removed, and the
 * form's width changes with it. OK and double-click close the form before AfterConfirmOfType
 * captures the result.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Summary description for DotNetSelectTypeDlg.
/// </summary>
public partial class DotNetSelectTypeDlg : System.Windows.Forms.Form
{
    private string m_assemblyQualifiedName;
    private string m_assemblyFilePath;
    private Vee2Net m_vee2Net;

    private AssemblyReflector m_reflector;

    private System.Windows.Forms.ToolBar m_tBar;

    private System.Windows.Forms.TreeView m_treeView;
    private System.Windows.Forms.TextBox m_textBox;
    private System.Windows.Forms.Splitter m_splitter;
    private System.Windows.Forms.Splitter m_mainSplitter;
    private System.Windows.Forms.Panel m_panel;
    private System.Windows.Forms.Panel m_panel1;
    private System.Windows.Forms.Panel m_mainPanel;
    private System.Windows.Forms.Button m_OK;
    private System.Windows.Forms.Button m_cancel;
    private System.Windows.Forms.Button m_help;
    private System.Windows.Forms.Button m_typeHelp;
    private System.Windows.Forms.Button m_find;

    private DotNetFindControl m_findControl;

    /// <summary>
    /// Native array supplied through SetInputs; its previous value tells SetInputs whether inputs
    /// were set before.
    /// </summary>
    private unsafe tagASSEMBLYINFO* m_assemblyInfos;
    private string m_selectedDotNetPath;
    private string m_variableName;

    // Called after confirmation of a selected VEE type to update the assembly qualified name.
    private unsafe void AfterConfirmOfType()
    {
        // Only TypeNode selections carry the native type-info pointer; for any other selection
        // both results keep their earlier values.
        if (m_treeView.SelectedNode != null && m_treeView.SelectedNode is TypeNode)
        {
            IntPtr hTypeInfo = (IntPtr)m_treeView.SelectedNode.Tag;
            tagASSEMTYPEINFO* typeInfo = (tagASSEMTYPEINFO*)(hTypeInfo.ToPointer());

            // The type field holds a GCHandle to the Type.
            IntPtr pType = new IntPtr(typeInfo->type);
            GCHandle gcHandle = (GCHandle)pType;
            System.Type type = (System.Type)gcHandle.Target;
            m_assemblyQualifiedName = type.AssemblyQualifiedName;

            // Check if this type comes from a .NET assembly
            TreeNode tn = m_treeView.SelectedNode.Parent;
            // Climbs to the root ancestor: with a parent chain A -> B -> Root, tn ends at Root. A
            // type node that is itself a root leaves tn null, and the path becomes null.
            if (tn != null)
            {
                while (tn.Parent != null)
                {
                    tn = tn.Parent;
                    if (tn == null)
                        break;
                }
            }
            // Only a root AssemblyNode provides a file location; any other root clears
            // AssemblyFilePath.
            AssemblyNode an = tn as AssemblyNode;
            if (an != null)
                m_assemblyFilePath = an.Location;
            else
                m_assemblyFilePath = null;
        }
    }

    // This function filters out the imported interfaces that can be instantiated by COM (e.g., have >= 1 CoClassAttribute)
    private int IsTypeHiddenForCOM(IntPtr pType)
    {
        // Returns 1 only for imported interfaces carrying CoClassAttribute, and 0 for classes,
        // other interfaces and non-imported types.
        GCHandle gcHandle = (GCHandle)pType;
        System.Type type = (System.Type)gcHandle.Target;

        if (type.IsImport && type.IsInterface)
        {
            object[] t = type.GetCustomAttributes(typeof(System.Runtime.InteropServices.CoClassAttribute), false);
            if (t != null && t.Length > 0)
            {
                return 1;
            }
        }

        return 0;
    }

    private void ShowFindControl()
    {
        // Inserting only when the panel is absent keeps repeated toolbar clicks from adding it or
        // widening the form twice.
        if (!this.Controls.Contains(m_findControl))
        {
            this.SuspendLayout();

            // Re-adding the main panel and toolbar after the find control changes their order in
            // Controls, which WinForms uses to lay out docked controls.
            this.Controls.Remove(m_mainPanel);
            this.Controls.Remove(m_tBar);
            this.Controls.Add(m_findControl);
            this.Controls.Add(m_mainSplitter);
            this.Controls.Add(m_mainPanel);
            this.Controls.Add(m_tBar);

            this.ResumeLayout();

            // Widens the form by 350 for the panel; FindCloseButton_Clicked later shrinks it by
            // the find control's actual width.
            this.ClientSize = new System.Drawing.Size(ClientSize.Width + 350 , ClientSize.Height);
        }
        
        // Move focus to m_findControl even if it has already contained in m_findControl
        m_findControl.MoveFocusToSearchBox();
    }

    ///////////
    // Public
    ///////////

    public unsafe void SetInputs(tagASSEMBLYINFO* pAssemblyInfos, string selectedDotNetPath)
    {
        // Saves the old pointer so that the search restarts only when inputs had already been set,
        // not on the first call.
        tagASSEMBLYINFO* assemblyInfos = m_assemblyInfos;
        m_assemblyInfos = pAssemblyInfos;
        m_selectedDotNetPath = selectedDotNetPath;
        // The tree is rebuilt before counting, and GetNodeCount(true) includes nested nodes, so
        // TotalNodes covers the whole tree.
        PopulateSelectTypeTreeView();
        // Update m_findControl populated by the tree view.
        m_findControl.TotalNodes = m_treeView.GetNodeCount(true);

        if (assemblyInfos != null)
        {
            m_findControl.StartFind();
        }
    }

    public string AssemblyQualifiedName
    {
        get { return m_assemblyQualifiedName; }
    }

    public string AssemblyFilePath
    {
        get { return m_assemblyFilePath; }
    }

    public unsafe tagASSEMBLYINFO* AssemblyInfos
    {
        get { return m_assemblyInfos; }
    }

    ///////////
    // Protected
    ///////////

    protected unsafe void SetTypeNodeImageIndex(tagASSEMTYPEINFO* pTypeInfo, TypeNode tn)
    {
        // Unknown kinds return early, so the node keeps both of its image indexes unchanged.
        int acat = (int)pTypeInfo->asmTypeKind;
        
        if (acat == (int)tagASSEMTYPEKIND.ifKind)
            tn.ImageIndex = TypeNode.InterfaceImageIndex;
        else if (acat == (int)tagASSEMTYPEKIND.classKind)
            tn.ImageIndex = TypeNode.ClassImageIndex;
        else if (acat == (int)tagASSEMTYPEKIND.structKind)
            tn.ImageIndex = TypeNode.StructImageIndex;
        else if (acat == (int)tagASSEMTYPEKIND.enumKind)
            tn.ImageIndex = TypeNode.EnumImageIndex;
        else
            return;
        
        tn.SelectedImageIndex = tn.ImageIndex;
    }
    
    protected unsafe void SetTypeNodeKind(tagASSEMTYPEINFO* pTypeInfo, TypeNode tn)
    {
        // Unknown kinds leave Kind unchanged.
        int acat = (int)pTypeInfo->asmTypeKind;
        
        if (acat == (int)tagASSEMTYPEKIND.ifKind)
            tn.Kind = "interface";
        else if (acat == (int)tagASSEMTYPEKIND.classKind)
            tn.Kind = "class";
        else if (acat == (int)tagASSEMTYPEKIND.structKind)
            tn.Kind = "struct";
        else if (acat == (int)tagASSEMTYPEKIND.enumKind)
            tn.Kind = "enum";
    }

    protected void TreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        // The text box always shows the node's text, but OK and type help are enabled only for a
        // TypeNode.
        m_textBox.Text = e.Node.ToString();

        if (!(e.Node is TypeNode))
        {
            m_OK.Enabled = false;
            m_typeHelp.Enabled = false;
            return;
        }

        m_OK.Enabled = true;
        m_typeHelp.Enabled = true;
    }

    protected void TreeView_DoubleClick(object sender, System.EventArgs e)
    {
        // Repeats the OK gate and also requires a TypeNode, since AfterConfirmOfType ignores other
        // nodes.
        if (m_OK.Enabled && m_treeView.SelectedNode != null && m_treeView.SelectedNode is TypeNode)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();

            AfterConfirmOfType();
        }
    }

    protected void OK_Click(object sender, System.EventArgs e)
    {
        this.DialogResult = DialogResult.OK;
        this.Close();

        // Runs after Close, so the properties are filled in by the time the modal call returns to
        // the caller.
        AfterConfirmOfType();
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
        if (c != null && c.Tag != null)
        {
            helpTopic = (c.Tag as string);
        }
        else
        {
            helpTopic = this.Tag as string;
        }

        m_vee2Net.ShowHelp(helpTopic);
        e.Handled = true;
    }

    protected void Help_Click(object sender, System.EventArgs e)
    {
        string helpTopic = this.Tag as string;

        m_vee2Net.ShowHelp(helpTopic);
    }

    protected void TypeHelp_Click(object sender, System.EventArgs e)
    {
        if (m_treeView.SelectedNode != null)
        {
            TypeNode tn = m_treeView.SelectedNode as TypeNode;

            if (tn != null)
            {
                string fullName;
                string assemblyPath = tn.Assembly;

                fullName = tn.FullName;
                // Drops the last dotted segment: "A.B.C" becomes "A.B", and a name without a dot
                // gives null.
                int lastDot = tn.FullName.LastIndexOf('.');

                if (lastDot >= 0)
                    fullName = fullName.Substring(0, lastDot); //"System.Array"
                else
                    fullName = null;

                IntPtr hWnd = this.Handle;
                m_vee2Net.ShowHelp(hWnd, assemblyPath, fullName, tn.Text, null);
            }
        }
    }

    protected void ToolBarButton_Click(object sender, ToolBarButtonClickEventArgs e)
    {
        int index = m_tBar.Buttons.IndexOf(e.Button);
        switch(index)
        {
            // Only button index 1 has an action; clicks on the others are ignored.
            case 1:
                ShowFindControl();
                break;
        }
    }

    protected void FindCloseButton_Clicked(object sender, System.EventArgs e)
    {
        // Removing the splitter and find panel leaves the main panel and toolbar, and the form
        // shrinks by the find control's width.
        this.Controls.Remove(m_mainSplitter);
        this.Controls.Remove(m_findControl);
        this.ClientSize = new System.Drawing.Size(this.ClientSize.Width - m_findControl.Width, this.ClientSize.Height);
    }

    ///////////
    // Overriden
    ///////////

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad (e);
        // At load, OK is enabled only when a TypeNode with a non-null Tag is already selected.
        if (m_treeView.SelectedNode != null && 
            m_treeView.SelectedNode is TypeNode &&
            m_treeView.SelectedNode.Tag != null)
            m_OK.Enabled = true;
        else
            m_OK.Enabled = false;
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        // The guard covers size changes raised before m_mainPanel exists.
        if (m_mainPanel != null)
        {
            int mainPanelWidth = m_mainPanel.Width;

            // Adjust m_mainPanel width
            if (!this.Controls.Contains(m_findControl))
            {
                // Without the find panel the main panel spans the client width minus 10; with it,
                // the current width is kept.
                mainPanelWidth = this.ClientSize.Width - 10;
            }

            // Tests the current panel width rather than the computed one: a 200-wide panel becomes
            // 268 even if the form is narrower.
            if (m_mainPanel.Width < 268)
                mainPanelWidth = 268;

            m_mainPanel.Size = new Size( mainPanelWidth, m_mainPanel.Height);
        }
    }
}
