/*
 * A dialog that lists a type's members as a tree so the user can pick one to get or set. Members
 * come from the assembly reflector's browse infos; each node's Tag holds the ManagedBrowseInfo,
 * whose GCHandle is turned back into the MemberInfo whenever a node is selected or confirmed.
 * Properties and fields whose type the host cannot take get a placeholder child, so they show an
 * expand box. The Get and Set buttons follow the selected member, and confirming records the
 * member's text, the path leading to it and whether it is static.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public partial class DotNetSelectMemberDlg
{
    /// <summary>
    /// Lists the members of a type (constructors, methods, properties, fields, events) to pick one;
    /// properties and fields of types the host cannot take expand into their own members.
    /// </summary>
    public DotNetSelectMemberDlg(Vee2Net vee2Net, Type type, string assemblyFilePath, bool isIVICOM,
                                 ImageList images, ImageList toolBarImages)
    {
        m_vee2Net = vee2Net;
        m_type = type;
        m_assemblyFileDir = assemblyFilePath;
        m_isIVICOM = isIVICOM;
        m_reflector = vee2Net.GetAssemblyReflector();
        m_xmlParser = vee2Net.GetXMLDocParser();
        // Starts at Full detail, matching the third toolbar button that InitializeComponent leaves
        // pushed.
        m_detailLevel = DetailLevel.Full;
        // A coclass imported from COM is used through its default (first) interface.
        if (type.IsImport && !type.IsInterface && type.GetInterfaces().Length > 0)
            m_defaultInterface = type.GetInterfaces()[0];

        // The tree view must exist before it is filled, so the controls are built first.
        InitializeComponent(images, toolBarImages);
        PopulateTreeViewShallow();
    }

    private void InitializeComponent(ImageList images, ImageList toolBarImages)
    {
        m_tBar = new ToolBar();
        m_treeView = new TreeView();
        m_splitter = new Splitter();
        m_textBox = new TextBox();
        m_panel = new Panel();
        m_panel1 = new Panel();
        m_OK = new Button();
        m_set = new Button();
        m_cancel = new Button();
        m_help = new Button();
        m_memberHelp = new Button();
        m_toolTipTV = new ToolTip();

        SuspendLayout();
        m_tBar.Appearance = ToolBarAppearance.Flat;
        m_tBar.ImageList = toolBarImages;
        m_tBar.ShowToolTips = true;
        foreach (string level in new string[] {"Create", "Basic", "Full"})
        {
            ToolBarButton button = new ToolBarButton(level);
            button.Style = ToolBarButtonStyle.ToggleButton;
            button.ToolTipText = level + " members";
            m_tBar.Buttons.Add(button);
        }
        m_tBar.Buttons[2].Pushed = true;
        m_tBar.ButtonClick += new ToolBarButtonClickEventHandler(ToolBarButton_Click);

        m_treeView.Dock = DockStyle.Fill;
        m_treeView.ImageList = images;
        m_treeView.HideSelection = false;
        m_treeView.BeforeExpand += new TreeViewCancelEventHandler(TreeView_BeforeExpand);
        m_treeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
        m_treeView.DoubleClick += new EventHandler(TreeView_DoubleClick);
        m_splitter.Dock = DockStyle.Bottom;
        m_textBox.Dock = DockStyle.Bottom;
        m_textBox.Multiline = true;
        m_textBox.ReadOnly = true;
        m_textBox.ScrollBars = ScrollBars.Vertical;
        m_textBox.Height = 60;
        m_panel1.Dock = DockStyle.Fill;
        m_panel1.Controls.Add(m_treeView);
        m_panel1.Controls.Add(m_splitter);
        m_panel1.Controls.Add(m_textBox);

        int x = 6;
        foreach (Button button in new Button[] {m_OK, m_set, m_cancel, m_help, m_memberHelp})
        {
            button.Location = new Point(x, 6);
            button.Size = new Size(86, 24);
            x += 92;
            m_panel.Controls.Add(button);
        }
        m_OK.Text = "Get";
        m_set.Text = "Set";
        m_cancel.Text = "Cancel";
        m_help.Text = "Help";
        m_memberHelp.Text = "Member Help";
        m_OK.Click += new EventHandler(OK_Click);
        m_set.Click += new EventHandler(Set_Click);
        m_cancel.Click += new EventHandler(Cancel_Click);
        m_help.Click += new EventHandler(Help_Click);
        m_memberHelp.Click += new EventHandler(MemberHelp_Click);
        m_OK.Enabled = false;
        m_set.Enabled = false;
        m_panel.Dock = DockStyle.Bottom;
        m_panel.Height = 36;

        AcceptButton = m_OK;
        CancelButton = m_cancel;
        ClientSize = new Size(480, 460);
        Controls.Add(m_panel1);
        Controls.Add(m_panel);
        Controls.Add(m_tBar);
        Text = "Select Member of " + m_type.FullName;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        HelpRequested += new HelpEventHandler(Help_Requested);
        ResumeLayout();
    }

    /// <summary>
    /// Adds the members of type to nodes (replacing what they held): at depth 1, for an IVI-COM
    /// interface, first an "Instance" node that creates the driver; at depth 0, reached through a
    /// property or field, instance members only. Properties and fields of types the host cannot
    /// take get a placeholder child so that they can be expanded.
    /// </summary>
    private void PopulateTreeViewShallow(TreeNodeCollection nodes, Type type, int depth)
    {
        // Clearing first drops any placeholder child or earlier listing, so refilling a node never
        // duplicates entries.
        nodes.Clear();
        // The "Instance" node has no Tag; the selection and confirmation handlers recognise it
        // through m_initNode or the missing browse info.
        if (depth == 1 && m_isIVICOM && type.IsInterface)
        {
            m_initNode = new TreeNode("Instance");
            SetTreeNodeImageIndex(null, m_initNode);
            nodes.Add(m_initNode);
        }

        // Depth 1 asks for constructors and static members (instanceOnly 0); every other depth
        // asks for instance members only.
        ArrayList infos = m_reflector.QueryAssemblyBrowseInfo(type, m_detailLevel, depth == 1 ? 0 : 1);
        foreach (ManagedBrowseInfo mbi in infos)
        {
            MemberInfo mi = (MemberInfo)((GCHandle)mbi.MemberInfo).Target;
            // For a COM coclass, top-level instance methods and properties that
            // IsMemberOfDefaultInterface reports as 0 are skipped; constructors, fields, events
            // and static members are kept.
            if (m_defaultInterface != null && (mi is MethodInfo || mi is PropertyInfo) && depth == 1 &&
                (mbi.MemberKind & MemberKinds.kStatic) == 0 &&
                IsMemberOfDefaultInterface(mi as MethodInfo, mi as PropertyInfo) == 0)
                continue;

            TreeNode tn = new TreeNode(mbi.Name);
            tn.Tag = mbi;
            SetTreeNodeImageIndex(mbi, tn);
            Type valueType = mi is PropertyInfo ? ((PropertyInfo)mi).PropertyType : mi is FieldInfo ? ((FieldInfo)mi).FieldType : null;
            // Enum-typed values count as usable and get no placeholder; the empty-text child
            // exists only to make the node expandable.
            if (valueType != null && !valueType.IsEnum && !m_reflector.IsDataTypeOrElementTypeSupportedByVEE(valueType))
                tn.Nodes.Add(new TreeNode(""));
            nodes.Add(tn);
        }
    }

    private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
        ManagedBrowseInfo mbi = e.Node.Tag as ManagedBrowseInfo;
        // Untagged nodes enable Get only for the Instance node and show just their own text.
        m_OK.Enabled = mbi != null || e.Node == m_initNode;
        m_set.Enabled = false;
        m_memberHelp.Enabled = mbi != null;
        if (mbi == null)
        {
            m_textBox.Text = e.Node.Text;
            return;
        }
        MemberInfo mi = (MemberInfo)((GCHandle)mbi.MemberInfo).Target;
        PropertyInfo pi = mi as PropertyInfo;
        FieldInfo fi = mi as FieldInfo;
        // Set needs a writable property, or a field that is neither readonly nor const.
        m_set.Enabled = (pi != null && pi.CanWrite) || (fi != null && !fi.IsInitOnly && !fi.IsLiteral);
        // Get is replaced here: allowed for any member but an event, and for a property only when
        // it can be read.
        m_OK.Enabled = (pi == null || pi.CanRead) && !(mi is EventInfo);

        string text = m_reflector.QueryMemberString(mi, mbi.MemberKind, 1);
        // Documentation is looked up only when an assembly path was given; a null result leaves
        // just the typed signature.
        string doc = m_assemblyFileDir == null ? null : m_xmlParser.Query(m_assemblyFileDir, mi);
        m_textBox.Text = doc == null ? text : text + Environment.NewLine + doc;
    }

    private void MemberHelp_Click(object sender, EventArgs e)
    {
        ManagedBrowseInfo mbi = m_treeView.SelectedNode == null ? null : m_treeView.SelectedNode.Tag as ManagedBrowseInfo;
        if (mbi != null)
        {
            MemberInfo mi = (MemberInfo)((GCHandle)mbi.MemberInfo).Target;
            // Help is found by the declaring type's namespace and name plus the member's name, so
            // an inherited member opens its base type's help.
            m_vee2Net.ShowHelp(this.Handle, m_assemblyFileDir, mi.DeclaringType.Namespace, mi.DeclaringType.Name, mi.Name);
        }
    }

    /// <summary>
    /// Keeps the chosen member: its string with types, the path of properties and fields that
    /// leads to it (Prefix, "A.B"), and whether it is static.
    /// </summary>
    private void AfterConfirmationOfSelectMember()
    {
        TreeNode node = m_treeView.SelectedNode;
        ManagedBrowseInfo mbi = node == null ? null : node.Tag as ManagedBrowseInfo;
        if (mbi == null)
        {
            // An untagged node such as Instance keeps only its text, with no prefix and not
            // static.
            m_memberInfoStr = node == null ? null : node.Text;
            m_prefix = null;
            m_isStatic = false;
            return;
        }
        MemberInfo mi = (MemberInfo)((GCHandle)mbi.MemberInfo).Target;
        m_memberInfoStr = m_reflector.QueryMemberString(mi, mbi.MemberKind, 1);
        m_isStatic = (mbi.MemberKind & MemberKinds.kStatic) != 0;

        string prefix = null;
        // Walks up to the root, prepending each ancestor's member name: Width under Window under
        // Display gives the prefix "Display.Window"; every ancestor must carry a ManagedBrowseInfo
        // Tag.
        for (TreeNode parent = node.Parent; parent != null; parent = parent.Parent)
        {
            string name = ((MemberInfo)((GCHandle)((ManagedBrowseInfo)parent.Tag).MemberInfo).Target).Name;
            prefix = prefix == null ? name : name + "." + prefix;
        }
        m_prefix = prefix;
    }
}
