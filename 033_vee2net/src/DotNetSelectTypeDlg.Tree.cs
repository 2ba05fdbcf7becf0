/*
 * Builds the dialog for picking one .NET type from the host's referenced assemblies and fills its
 * tree. The constructor keeps the host object and its reflector, builds the controls, then passes
 * the native assembly list and the preselected type name to SetInputs. PopulateSelectTypeTreeView
 * walks that native linked list and each assembly's three type lists. It groups types under one
 * flat namespace node per full namespace and selects the type whose full name equals the
 * preselected path.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public partial class DotNetSelectTypeDlg
{
    /// <summary>
    /// Lists the types of the host's referenced assemblies (assembly, namespace, type) to pick one.
    /// </summary>
    public unsafe DotNetSelectTypeDlg(Vee2Net vee2Net, tagASSEMBLYINFO* assemblyInfos, string selectedDotNetPath,
                                      ImageList images, ImageList toolBarImages)
    {
        m_vee2Net = vee2Net;
        m_reflector = vee2Net.GetAssemblyReflector();
        InitializeComponent(images, toolBarImages);
        SetInputs(assemblyInfos, selectedDotNetPath);
    }

    /// <summary>
    /// Windows Forms docks the last-added control first. So in m_panel1 the text box and splitter
    /// take the bottom before the Fill tree view takes the rest, and on the form the toolbar docks
    /// before the main panel. The find control is given the tree view it searches.
    /// </summary>
    private void InitializeComponent(ImageList images, ImageList toolBarImages)
    {
        m_tBar = new ToolBar();
        m_mainPanel = new Panel();
        m_treeView = new TreeView();
        m_splitter = new Splitter();
        m_textBox = new TextBox();
        m_panel = new Panel();
        m_panel1 = new Panel();
        m_OK = new Button();
        m_cancel = new Button();
        m_help = new Button();
        m_typeHelp = new Button();
        m_find = new Button();
        m_mainSplitter = new Splitter();
        m_findControl = new DotNetFindControl(m_treeView);

        SuspendLayout();
        m_tBar.Appearance = ToolBarAppearance.Flat;
        m_tBar.ImageList = toolBarImages;
        m_tBar.ShowToolTips = true;
        m_tBar.Buttons.Add(new ToolBarButton());
        m_tBar.Buttons[0].Style = ToolBarButtonStyle.Separator;
        ToolBarButton findButton = new ToolBarButton("Find");
        findButton.ToolTipText = "Find a type";
        m_tBar.Buttons.Add(findButton);
        m_tBar.ButtonClick += new ToolBarButtonClickEventHandler(ToolBarButton_Click);

        m_treeView.Dock = DockStyle.Fill;
        m_treeView.ImageList = images;
        m_treeView.HideSelection = false;
        m_treeView.Sorted = true;
        m_treeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
        m_treeView.DoubleClick += new EventHandler(TreeView_DoubleClick);
        m_splitter.Dock = DockStyle.Bottom;
        m_textBox.Dock = DockStyle.Bottom;
        m_textBox.ReadOnly = true;
        m_textBox.Multiline = true;
        m_textBox.Height = 40;

        SetButton(m_OK, "OK", 0, new EventHandler(OK_Click));
        SetButton(m_cancel, "Cancel", 1, new EventHandler(Cancel_Click));
        SetButton(m_help, "Help", 2, new EventHandler(Help_Click));
        SetButton(m_typeHelp, "Type Help", 3, new EventHandler(TypeHelp_Click));
        SetButton(m_find, "Find...", 4, new EventHandler(Find_Click));
        m_panel.Dock = DockStyle.Bottom;
        m_panel.Height = 36;
        m_panel.Controls.AddRange(new Control[] {m_OK, m_cancel, m_help, m_typeHelp, m_find});
        m_panel1.Dock = DockStyle.Fill;
        m_panel1.Controls.Add(m_treeView);
        m_panel1.Controls.Add(m_splitter);
        m_panel1.Controls.Add(m_textBox);

        m_mainPanel.Dock = DockStyle.Left;
        m_mainPanel.Width = 470;
        m_mainPanel.Controls.Add(m_panel1);
        m_mainPanel.Controls.Add(m_panel);
        m_mainSplitter.Dock = DockStyle.Left;
        m_findControl.CloseButtonClicked += new EventHandler(FindCloseButton_Clicked);

        AcceptButton = m_OK;
        CancelButton = m_cancel;
        ClientSize = new Size(480, 460);
        Controls.Add(m_mainPanel);
        Controls.Add(m_tBar);
        Text = "Select .NET Type";
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        HelpRequested += new HelpEventHandler(Help_Requested);
        ResumeLayout();
    }

    /// <summary>
    /// Buttons are 86 pixels wide on a 92-pixel pitch, leaving 6-pixel gaps. Index 4 (Find...)
    /// starts at x = 374 and ends at 460, inside the 470-pixel main panel.
    /// </summary>
    private void SetButton(Button button, string text, int index, EventHandler click)
    {
        button.Text = text;
        button.Location = new Point(6 + index * 92, 6);
        button.Size = new Size(86, 24);
        button.Click += click;
    }

    private void Find_Click(object sender, EventArgs e)
    {
        ShowFindControl();
    }

    /// <summary>
    /// Fills the tree from the host's assembly list: an assembly node per assembly, a namespace
    /// node per namespace and a type node per type (Tag: the tagASSEMTYPEINFO pointer), leaving out
    /// imported interfaces that COM creates through their coclass. The type named by the selected
    /// path, if any, is selected.
    /// </summary>
    private unsafe void PopulateSelectTypeTreeView()
    {
        // Clearing first keeps a repeated fill from adding the assemblies twice. BeginUpdate and
        // EndUpdate keep the tree from repainting on every added node.
        m_treeView.BeginUpdate();
        m_treeView.Nodes.Clear();
        TreeNode selected = null;
        for (tagASSEMBLYINFO* assembly = m_assemblyInfos; assembly != null; assembly = assembly->next)
        {
            string name = assembly->name != null ? new string(assembly->name) : new string(assembly->displayName);
            AssemblyNode an = new AssemblyNode(name);
            an.FullName = assembly->displayName != null ? new string(assembly->displayName) : name;
            an.Location = assembly->location != null ? new string(assembly->location) : null;
            an.ImageIndex = an.SelectedImageIndex = AssemblyNode.AssemblyImageIndex;

            // The list order does not decide the display order, because the tree view is Sorted.
            tagASSEMTYPEINFO*[] lists = {assembly->classes, assembly->interfaces, assembly->valueTypes};
            foreach (tagASSEMTYPEINFO* list in lists)
            {
                for (tagASSEMTYPEINFO* typeInfo = list; typeInfo != null; typeInfo = typeInfo->next)
                {
                    // A type with no type handle is skipped, and so is one that IsTypeHiddenForCOM
                    // reports as nonzero.
                    if (typeInfo->type == null || IsTypeHiddenForCOM(new IntPtr(typeInfo->type)) != 0)
                        continue;
                    string fullName = new string(typeInfo->name);
                    // For example, "System.IO.File" gives lastDot 9, namespace "System.IO" and
                    // node text "File". A name with no dot (-1) or a leading dot only (0) goes
                    // straight under the assembly.
                    int lastDot = fullName.LastIndexOf('.');
                    TreeNodeCollection parent = an.Nodes;
                    if (lastDot > 0)
                    {
                        string ns = fullName.Substring(0, lastDot);
                        TreeNode nsNode = null;
                        // This is a linear search of the assembly's children, so each full
                        // namespace gets exactly one node, created on first use.
                        foreach (TreeNode n in an.Nodes)
                        {
                            if (n is NamespaceNode && n.Text == ns)
                                nsNode = n;
                        }
                        if (nsNode == null)
                        {
                            nsNode = new NamespaceNode(ns);
                            nsNode.ImageIndex = nsNode.SelectedImageIndex = NamespaceNode.NamespaceImageIndex;
                            an.Nodes.Add(nsNode);
                        }
                        parent = nsNode.Nodes;
                    }
                    TypeNode tn = new TypeNode(fullName.Substring(lastDot + 1));
                    tn.FullName = fullName;
                    tn.Assembly = an.Location;
                    // The tag keeps the native type record's address, so later handlers can get
                    // back to it from the node.
                    tn.Tag = new IntPtr(typeInfo);
                    SetTypeNodeImageIndex(typeInfo, tn);
                    SetTypeNodeKind(typeInfo, tn);
                    parent.Add(tn);
                    // The match is an exact full-name comparison. If several types match, the last
                    // one added is selected.
                    if (m_selectedDotNetPath != null && fullName == m_selectedDotNetPath)
                        selected = tn;
                }
            }
            m_treeView.Nodes.Add(an);
        }
        m_treeView.EndUpdate();
        // Selection happens after EndUpdate. EnsureVisible expands the parent nodes and scrolls
        // the node into view.
        if (selected != null)
        {
            m_treeView.SelectedNode = selected;
            selected.EnsureVisible();
        }
    }
}
