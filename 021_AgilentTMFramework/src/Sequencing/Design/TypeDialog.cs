/*
 * Shows a dialog that lists the public types of the reference assemblies a SequenceHost supplies,
 * as a tree of assembly, namespace and type nodes, and reports the full name of the chosen type.
 * Setting Helper or SequenceHost clears the tree and rebuilds it when a host is given, and the
 * Load event builds it once more. BuildTreeNodes takes each assembly from the host, groups its
 * exported types under namespaces sorted by name, and sorts the types by name within each
 * namespace. Each node carries a Description string that selection copies into the read-only text
 * box. Find walks the tree depth-first from just after the selection for a case-insensitive match,
 * and a failing assembly is traced and reported while the loop goes on.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// The host arrives only through the Helper or SequenceHost setters; until then the tree stays
	/// empty and the description box shows a prompt.
	/// </summary>
	public class TypeDialog : System.Windows.Forms.Form, ISequenceGuiControl
	{
		// Provides a lookup for tree node images.
		private enum Images {Assembly = 0, Namespace, Class, Delegate, Enum, Interface, Struct};

		/// <summary>
		/// All tree nodes with meaning have a description.
		/// </summary>
		private class TypeDialogTreeNode : TreeNode
		{
			/// <summary>
			/// Create an instance.
			/// </summary>
			public TypeDialogTreeNode(String text) : base(text)
			{
			}

			/// <summary>
			/// Holds a description of the tree node.
			/// </summary>
			public String Description = String.Empty;
		}

		/// <summary>
		/// The assembly node for the tree.
		/// </summary>
		private class AssemblyTreeNode : TypeDialogTreeNode
		{
			/// <summary>
			/// Create an instance.
			/// </summary>
			public AssemblyTreeNode(Assembly assembly) : base(assembly.GetName().Name) 
			{
				m_assembly = assembly;
				
				String description = String.Empty;
				// Only the first matching attribute is read, and inherited ones are ignored; with
				// none, description stays empty.
				object[] attributes = assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);
				if (attributes.Length > 0) 
				{
					AssemblyDescriptionAttribute attribute = (AssemblyDescriptionAttribute) attributes[0];
					description = attribute.Description;
				}
				
				String company = String.Empty;
				attributes = assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false);
				if (attributes.Length > 0) 
				{
					AssemblyCompanyAttribute attribute = (AssemblyCompanyAttribute) attributes[0];
					company = attribute.Company;
				}

				String location = assembly.Location;

				// With no description or company attribute this gives "\r\n\r\n" + FullName +
				// "\r\nCompany: \r\nLocation: " + path + "\r\n", so the text starts with two blank
				// lines.
				Description = description + "\r\n\r\n" + assembly.FullName + "\r\nCompany: " + company + "\r\nLocation: " + location + "\r\n";
				
				ImageIndex = (int) Images.Assembly;
				// The selected image matches the normal one, so the icon does not change when the
				// node is selected.
				SelectedImageIndex = ImageIndex;
			}

			/// <summary>
			/// Holds the referenced assembly.
			/// </summary>
			public Assembly Assembly	
			{ 
				get { return m_assembly; }
			}
			private Assembly m_assembly = null;
		}

		/// <summary>
		/// The namespace node for the tree.
		/// </summary>
		private class NamespaceTreeNode : TypeDialogTreeNode
		{
			/// <summary>
			/// Create an instance.
			/// </summary>
			public NamespaceTreeNode(String namespaceName) : base(namespaceName)
			{
				m_namespaceName = namespaceName;
				
				ImageIndex = (int) Images.Namespace;
				SelectedImageIndex = ImageIndex;

				Description = "namespace " + namespaceName;
			}

			/// <summary>
			/// Holds the namespace name as represented by this node in the tree.
			/// </summary>
			public String NamespaceName	
			{ 
				get { return m_namespaceName; }
			}
			private String m_namespaceName = String.Empty;
		}
		
		/// <summary>
		/// The type node for the tree.
		/// </summary>
		private class TypeTreeNode : TypeDialogTreeNode
		{
			/// <summary>
			/// Create an instance.
			/// </summary>
			public TypeTreeNode(Type type) : base(type.Name)
			{
				m_type = type;

				// Set the description string.
				Description = "public ";
				// Order matters: enums are value types and delegates are classes, so enum is
				// tested before the struct branch and delegate inside the class branch. A type
				// matching no branch keeps the default image and gets no kind word.
				if (type.IsEnum)
				{
					ImageIndex = (int) Images.Enum;
					Description += "enum ";
				}
				else if (type.IsInterface)
				{
					ImageIndex = (int) Images.Interface;
					Description += "interface ";
				}
				else if (type.IsClass)
				{
					if (type.IsAbstract)
					{
						Description += "abstract ";
					}

					// Delegate types derive from System.Delegate through MulticastDelegate, so
					// ordinary delegate declarations land here.
					if (type.IsSubclassOf(typeof(System.Delegate)))
					{
						ImageIndex = (int) Images.Delegate;					
						Description += "delegate ";
					}
					else
					{
						ImageIndex = (int) Images.Class;					
						Description += "class ";
					}
				}
				else if (type.IsValueType)
				{
					ImageIndex = (int) Images.Struct;					
					Description += "struct ";
				}

				SelectedImageIndex = ImageIndex;

				// Finish
				Description += type.Name + "\r\n\r\nName: " + type.FullName + "\r\nAssembly: " + type.Assembly.GetName().Name;
			}
		
			/// <summary>
			/// Holds the type this node represents.
			/// </summary>
			public Type Type	
			{ 
				get { return m_type; }
			}
			private Type m_type = null;
		}

		// Holds the sequence host so we can get reference assemblies.
		private SequenceHost m_sequenceHost = null;
		private SequenceGuiHelper m_helper = null;

		/// <summary>
		/// Assemblies whose simple name starts with any of these prefixes are left out of the tree;
		/// the empty array hides none.
		/// </summary>
		private string[] HideTheseAssemblies = new string[0];
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.ImageList m_imageList;
		private System.Windows.Forms.Panel m_panel;
		private System.Windows.Forms.Splitter m_splitter;
		private System.Windows.Forms.TextBox m_descriptionTextBox;
		private System.Windows.Forms.TreeView m_treeView;
		private System.Windows.Forms.GroupBox m_horizontalLineGroupBox;
		private System.Windows.Forms.Button m_findButton;
		private System.Windows.Forms.TextBox m_findTextBox;
		/// <summary>
		/// Owns the image list, so Dispose releases it along with this container.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public TypeDialog()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TypeDialog));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_imageList = new System.Windows.Forms.ImageList(this.components);
			this.m_panel = new System.Windows.Forms.Panel();
			this.m_treeView = new System.Windows.Forms.TreeView();
			this.m_splitter = new System.Windows.Forms.Splitter();
			this.m_descriptionTextBox = new System.Windows.Forms.TextBox();
			this.m_horizontalLineGroupBox = new System.Windows.Forms.GroupBox();
			this.m_findButton = new System.Windows.Forms.Button();
			this.m_findTextBox = new System.Windows.Forms.TextBox();
			this.m_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = resources.GetString("m_okButton.AccessibleDescription");
			this.m_okButton.AccessibleName = resources.GetString("m_okButton.AccessibleName");
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
			this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
			this.m_okButton.Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
			this.m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
			this.m_okButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
			this.m_okButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
			this.m_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
			this.m_okButton.ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
			this.m_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
			this.m_okButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
			this.m_okButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
			this.m_okButton.TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
			this.m_okButton.Text = resources.GetString("m_okButton.Text");
			this.m_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
			this.m_okButton.Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
			this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
			this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
			this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
			this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
			this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
			this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
			this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
			this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
			this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
			this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
			this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
			this.m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
			this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
			this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
			this.m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
			// 
			// m_imageList
			// 
			this.m_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.m_imageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_imageList.ImageSize")));
			this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
			this.m_imageList.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(0)), ((System.Byte)(254)));
			// 
			// m_panel
			// 
			this.m_panel.AccessibleDescription = resources.GetString("m_panel.AccessibleDescription");
			this.m_panel.AccessibleName = resources.GetString("m_panel.AccessibleName");
			this.m_panel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_panel.Anchor")));
			this.m_panel.AutoScroll = ((bool)(resources.GetObject("m_panel.AutoScroll")));
			this.m_panel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_panel.AutoScrollMargin")));
			this.m_panel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_panel.AutoScrollMinSize")));
			this.m_panel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panel.BackgroundImage")));
			this.m_panel.Controls.Add(this.m_treeView);
			this.m_panel.Controls.Add(this.m_splitter);
			this.m_panel.Controls.Add(this.m_descriptionTextBox);
			this.m_panel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_panel.Dock")));
			this.m_panel.Enabled = ((bool)(resources.GetObject("m_panel.Enabled")));
			this.m_panel.Font = ((System.Drawing.Font)(resources.GetObject("m_panel.Font")));
			this.m_panel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_panel.ImeMode")));
			this.m_panel.Location = ((System.Drawing.Point)(resources.GetObject("m_panel.Location")));
			this.m_panel.Name = "m_panel";
			this.m_panel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_panel.RightToLeft")));
			this.m_panel.Size = ((System.Drawing.Size)(resources.GetObject("m_panel.Size")));
			this.m_panel.TabIndex = ((int)(resources.GetObject("m_panel.TabIndex")));
			this.m_panel.Text = resources.GetString("m_panel.Text");
			this.m_panel.Visible = ((bool)(resources.GetObject("m_panel.Visible")));
			// 
			// m_treeView
			// 
			this.m_treeView.AccessibleDescription = resources.GetString("m_treeView.AccessibleDescription");
			this.m_treeView.AccessibleName = resources.GetString("m_treeView.AccessibleName");
			this.m_treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_treeView.Anchor")));
			this.m_treeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_treeView.BackgroundImage")));
			this.m_treeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_treeView.Dock")));
			this.m_treeView.Enabled = ((bool)(resources.GetObject("m_treeView.Enabled")));
			this.m_treeView.Font = ((System.Drawing.Font)(resources.GetObject("m_treeView.Font")));
			this.m_treeView.ImageIndex = ((int)(resources.GetObject("m_treeView.ImageIndex")));
			this.m_treeView.ImageList = this.m_imageList;
			this.m_treeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_treeView.ImeMode")));
			this.m_treeView.Indent = ((int)(resources.GetObject("m_treeView.Indent")));
			this.m_treeView.ItemHeight = ((int)(resources.GetObject("m_treeView.ItemHeight")));
			this.m_treeView.Location = ((System.Drawing.Point)(resources.GetObject("m_treeView.Location")));
			this.m_treeView.Name = "m_treeView";
			this.m_treeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_treeView.RightToLeft")));
			this.m_treeView.SelectedImageIndex = ((int)(resources.GetObject("m_treeView.SelectedImageIndex")));
			this.m_treeView.Size = ((System.Drawing.Size)(resources.GetObject("m_treeView.Size")));
			this.m_treeView.TabIndex = ((int)(resources.GetObject("m_treeView.TabIndex")));
			this.m_treeView.Text = resources.GetString("m_treeView.Text");
			this.m_treeView.Visible = ((bool)(resources.GetObject("m_treeView.Visible")));
			this.m_treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treeView_AfterSelect);
			// 
			// m_splitter
			// 
			this.m_splitter.AccessibleDescription = resources.GetString("m_splitter.AccessibleDescription");
			this.m_splitter.AccessibleName = resources.GetString("m_splitter.AccessibleName");
			this.m_splitter.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_splitter.Anchor")));
			this.m_splitter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_splitter.BackgroundImage")));
			this.m_splitter.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_splitter.Dock")));
			this.m_splitter.Enabled = ((bool)(resources.GetObject("m_splitter.Enabled")));
			this.m_splitter.Font = ((System.Drawing.Font)(resources.GetObject("m_splitter.Font")));
			this.m_splitter.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_splitter.ImeMode")));
			this.m_splitter.Location = ((System.Drawing.Point)(resources.GetObject("m_splitter.Location")));
			this.m_splitter.MinExtra = ((int)(resources.GetObject("m_splitter.MinExtra")));
			this.m_splitter.MinSize = ((int)(resources.GetObject("m_splitter.MinSize")));
			this.m_splitter.Name = "m_splitter";
			this.m_splitter.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_splitter.RightToLeft")));
			this.m_splitter.Size = ((System.Drawing.Size)(resources.GetObject("m_splitter.Size")));
			this.m_splitter.TabIndex = ((int)(resources.GetObject("m_splitter.TabIndex")));
			this.m_splitter.TabStop = false;
			this.m_splitter.Visible = ((bool)(resources.GetObject("m_splitter.Visible")));
			this.m_splitter.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawDarkBorder_Paint);
			// 
			// m_descriptionTextBox
			// 
			this.m_descriptionTextBox.AccessibleDescription = resources.GetString("m_descriptionTextBox.AccessibleDescription");
			this.m_descriptionTextBox.AccessibleName = resources.GetString("m_descriptionTextBox.AccessibleName");
			this.m_descriptionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_descriptionTextBox.Anchor")));
			this.m_descriptionTextBox.AutoSize = ((bool)(resources.GetObject("m_descriptionTextBox.AutoSize")));
			this.m_descriptionTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_descriptionTextBox.BackgroundImage")));
			this.m_descriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_descriptionTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_descriptionTextBox.Dock")));
			this.m_descriptionTextBox.Enabled = ((bool)(resources.GetObject("m_descriptionTextBox.Enabled")));
			this.m_descriptionTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_descriptionTextBox.Font")));
			this.m_descriptionTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_descriptionTextBox.ImeMode")));
			this.m_descriptionTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_descriptionTextBox.Location")));
			this.m_descriptionTextBox.MaxLength = ((int)(resources.GetObject("m_descriptionTextBox.MaxLength")));
			this.m_descriptionTextBox.Multiline = ((bool)(resources.GetObject("m_descriptionTextBox.Multiline")));
			this.m_descriptionTextBox.Name = "m_descriptionTextBox";
			this.m_descriptionTextBox.PasswordChar = ((char)(resources.GetObject("m_descriptionTextBox.PasswordChar")));
			this.m_descriptionTextBox.ReadOnly = true;
			this.m_descriptionTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_descriptionTextBox.RightToLeft")));
			this.m_descriptionTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_descriptionTextBox.ScrollBars")));
			this.m_descriptionTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_descriptionTextBox.Size")));
			this.m_descriptionTextBox.TabIndex = ((int)(resources.GetObject("m_descriptionTextBox.TabIndex")));
			this.m_descriptionTextBox.TabStop = false;
			this.m_descriptionTextBox.Text = resources.GetString("m_descriptionTextBox.Text");
			this.m_descriptionTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_descriptionTextBox.TextAlign")));
			this.m_descriptionTextBox.Visible = ((bool)(resources.GetObject("m_descriptionTextBox.Visible")));
			this.m_descriptionTextBox.WordWrap = ((bool)(resources.GetObject("m_descriptionTextBox.WordWrap")));
			// 
			// m_horizontalLineGroupBox
			// 
			this.m_horizontalLineGroupBox.AccessibleDescription = resources.GetString("m_horizontalLineGroupBox.AccessibleDescription");
			this.m_horizontalLineGroupBox.AccessibleName = resources.GetString("m_horizontalLineGroupBox.AccessibleName");
			this.m_horizontalLineGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_horizontalLineGroupBox.Anchor")));
			this.m_horizontalLineGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_horizontalLineGroupBox.BackgroundImage")));
			this.m_horizontalLineGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_horizontalLineGroupBox.Dock")));
			this.m_horizontalLineGroupBox.Enabled = ((bool)(resources.GetObject("m_horizontalLineGroupBox.Enabled")));
			this.m_horizontalLineGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_horizontalLineGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("m_horizontalLineGroupBox.Font")));
			this.m_horizontalLineGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_horizontalLineGroupBox.ImeMode")));
			this.m_horizontalLineGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("m_horizontalLineGroupBox.Location")));
			this.m_horizontalLineGroupBox.Name = "m_horizontalLineGroupBox";
			this.m_horizontalLineGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_horizontalLineGroupBox.RightToLeft")));
			this.m_horizontalLineGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("m_horizontalLineGroupBox.Size")));
			this.m_horizontalLineGroupBox.TabIndex = ((int)(resources.GetObject("m_horizontalLineGroupBox.TabIndex")));
			this.m_horizontalLineGroupBox.TabStop = false;
			this.m_horizontalLineGroupBox.Text = resources.GetString("m_horizontalLineGroupBox.Text");
			this.m_horizontalLineGroupBox.Visible = ((bool)(resources.GetObject("m_horizontalLineGroupBox.Visible")));
			// 
			// m_findButton
			// 
			this.m_findButton.AccessibleDescription = resources.GetString("m_findButton.AccessibleDescription");
			this.m_findButton.AccessibleName = resources.GetString("m_findButton.AccessibleName");
			this.m_findButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_findButton.Anchor")));
			this.m_findButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_findButton.BackgroundImage")));
			this.m_findButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_findButton.Dock")));
			this.m_findButton.Enabled = ((bool)(resources.GetObject("m_findButton.Enabled")));
			this.m_findButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_findButton.FlatStyle")));
			this.m_findButton.Font = ((System.Drawing.Font)(resources.GetObject("m_findButton.Font")));
			this.m_findButton.Image = ((System.Drawing.Image)(resources.GetObject("m_findButton.Image")));
			this.m_findButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_findButton.ImageAlign")));
			this.m_findButton.ImageIndex = ((int)(resources.GetObject("m_findButton.ImageIndex")));
			this.m_findButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_findButton.ImeMode")));
			this.m_findButton.Location = ((System.Drawing.Point)(resources.GetObject("m_findButton.Location")));
			this.m_findButton.Name = "m_findButton";
			this.m_findButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_findButton.RightToLeft")));
			this.m_findButton.Size = ((System.Drawing.Size)(resources.GetObject("m_findButton.Size")));
			this.m_findButton.TabIndex = ((int)(resources.GetObject("m_findButton.TabIndex")));
			this.m_findButton.Text = resources.GetString("m_findButton.Text");
			this.m_findButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_findButton.TextAlign")));
			this.m_findButton.Visible = ((bool)(resources.GetObject("m_findButton.Visible")));
			this.m_findButton.Click += new System.EventHandler(this.m_findButton_Click);
			// 
			// m_findTextBox
			// 
			this.m_findTextBox.AccessibleDescription = resources.GetString("m_findTextBox.AccessibleDescription");
			this.m_findTextBox.AccessibleName = resources.GetString("m_findTextBox.AccessibleName");
			this.m_findTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_findTextBox.Anchor")));
			this.m_findTextBox.AutoSize = ((bool)(resources.GetObject("m_findTextBox.AutoSize")));
			this.m_findTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_findTextBox.BackgroundImage")));
			this.m_findTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_findTextBox.Dock")));
			this.m_findTextBox.Enabled = ((bool)(resources.GetObject("m_findTextBox.Enabled")));
			this.m_findTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_findTextBox.Font")));
			this.m_findTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_findTextBox.ImeMode")));
			this.m_findTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_findTextBox.Location")));
			this.m_findTextBox.MaxLength = ((int)(resources.GetObject("m_findTextBox.MaxLength")));
			this.m_findTextBox.Multiline = ((bool)(resources.GetObject("m_findTextBox.Multiline")));
			this.m_findTextBox.Name = "m_findTextBox";
			this.m_findTextBox.PasswordChar = ((char)(resources.GetObject("m_findTextBox.PasswordChar")));
			this.m_findTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_findTextBox.RightToLeft")));
			this.m_findTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_findTextBox.ScrollBars")));
			this.m_findTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_findTextBox.Size")));
			this.m_findTextBox.TabIndex = ((int)(resources.GetObject("m_findTextBox.TabIndex")));
			this.m_findTextBox.Text = resources.GetString("m_findTextBox.Text");
			this.m_findTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_findTextBox.TextAlign")));
			this.m_findTextBox.Visible = ((bool)(resources.GetObject("m_findTextBox.Visible")));
			this.m_findTextBox.WordWrap = ((bool)(resources.GetObject("m_findTextBox.WordWrap")));
			this.m_findTextBox.TextChanged += new System.EventHandler(this.m_findTextBox_TextChanged);
			// 
			// TypeDialog
			// 
			this.AcceptButton = this.m_okButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.m_findButton);
			this.Controls.Add(this.m_findTextBox);
			this.Controls.Add(this.m_horizontalLineGroupBox);
			this.Controls.Add(this.m_panel);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "TypeDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.TypeDialog_Load);
			this.m_panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Besides storing the helper, a non-null value passes its Host to SequenceHost, which
		/// rebuilds the tree; null stores null and leaves the host and tree as they are.
		/// </summary>
		public SequenceGuiHelper Helper
		{
			set
			{
				m_helper = value;
				if (value != null)
				{
					SequenceHost = value.Host;
				}
			}
		}

		/// <summary>
		/// The SequenceHost used to get reference assemblies.
		/// </summary>
		public SequenceHost SequenceHost     
		{
			set 
			{
				// Clearing first means a null host leaves an empty tree rather than the old
				// assemblies.
				ClearTreeNodes();
				
				m_sequenceHost = value;
				if (value != null)
				{
					BuildTreeNodes();
				}
			}
		}

		/// <summary>
		/// Set the dialog to be view only.
		/// </summary>
		public Boolean ViewOnly     
		{
			set 
			{
				// Only true has an effect, and nothing turns it back. OK takes Cancel's place,
				// Escape maps to OK, and because Cancel is hidden AfterSelect no longer disables
				// OK.
				if (value)
				{
					// Fix the up the dialog.
					m_okButton.Enabled = true;
					m_okButton.Location = m_cancelButton.Location;
					m_cancelButton.Visible = false;
					this.CancelButton = m_okButton;
					this.Text = "View Types";
				}
			}
		}

		// Gets the selected type full name
		public String TypeFullName     
		{
			// Returns an empty string unless a type node is selected; for nested types FullName
			// uses '+' between the outer and inner names.
			get 
			{ 
				if (m_treeView == null)
					return String.Empty;

				if (m_treeView.SelectedNode == null)
					return String.Empty;

				if (!(m_treeView.SelectedNode is TypeTreeNode))
					return String.Empty;
				
				return ((TypeTreeNode) m_treeView.SelectedNode).Type.FullName; 
			}
		}

		private void TypeDialog_Load(object sender, System.EventArgs e)
		{
			// Runs after any build done by the setters, so the tree is built again; without a host
			// it only shows the prompt message.
			BuildTreeNodes();
		}

		#region Control Events

		private void DrawDarkBorder_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (!(sender is Control))
				return;

			// Width - 2 and Height - 2 keep the one-pixel outline inside the right and bottom
			// edges, since the rectangle covers width + 1 pixels.
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ((Control) sender).Width - 2, ((Control) sender).Height - 2);
		}

		private void m_treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (!(e.Node is TypeDialogTreeNode))
				return;

			// Assembly and namespace nodes also have descriptions, so the box updates for every
			// node kind.
			m_descriptionTextBox.Text = ((TypeDialogTreeNode) e.Node).Description;

			// OK is enabled only for type nodes, so the dialog cannot be accepted on an assembly
			// or namespace.
			if (m_cancelButton.Visible)
				m_okButton.Enabled = (e.Node is TypeTreeNode);
		}

		#endregion

		#region Tree View Methods

		private void m_findButton_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;

			if (m_findTextBox.Text == string.Empty)
				return;

			// The search starts at the node after the selection in depth-first order: its first
			// child, else its next sibling, else the next sibling of the nearest ancestor that has
			// one.
			TreeNode startNode = null;
			if (m_treeView.SelectedNode != null)
			{
				if (m_treeView.SelectedNode.Nodes.Count > 0)
				{
					startNode = m_treeView.SelectedNode.Nodes[0];
				}
				else if (m_treeView.SelectedNode.NextNode != null)
				{
					startNode = m_treeView.SelectedNode.NextNode;
				}
				else
				{
					startNode = getParentSibling(m_treeView.SelectedNode);
				}
			}

			// When the selection is the last node in the tree, startNode stays null and the search
			// is skipped, so the not-found message shows without wrapping to the top.
			if (m_treeView.SelectedNode == null || startNode != null)
			{
				foreach (TreeNode node in m_treeView.Nodes)
				{
					// startNode is passed by reference so findMatch can clear it once reached;
					// nodes before it are walked but never matched.
					if (this.findMatch(ref startNode, m_findTextBox.Text, node))
					{
						this.Cursor = Cursors.Default;
						return;
					}
				}
			}

			this.Cursor = Cursors.Default;
			System.Windows.Forms.MessageBox.Show(this, "The specified text was not found.", "Find", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void m_findTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Keeps Find disabled while the search box is empty.
			m_findButton.Enabled = m_findTextBox.Text != string.Empty;
		}

		// Just to make code easier to read
		private void ClearTreeNodes()
		{
			m_treeView.Nodes.Clear();
		}

		private void BuildTreeNodes()
		{
			// Also called from Load, so a dialog opened without a host explains why the tree is
			// empty.
			if (m_sequenceHost == null)
			{
				m_descriptionTextBox.Text = "The 'SequenceHost' property must be set to see reference assemblies.";
				return;
			}

			ClearTreeNodes();

			// The count is asked of the host on every pass of the loop.
			for (int nLoop = 0; nLoop < m_sequenceHost.GetReferenceAssemblyCount(); ++nLoop)
			{
				Assembly assembly = null;
				
				try
				{
					// Fetching sits inside the try so one assembly that fails to load or reflect
					// is reported and the loop moves on to the next index.
					assembly = m_sequenceHost.GetReferenceAssembly(nLoop);

					// Check if we should ignore this assembly.
					Boolean HideThis = false;
					foreach (String sHide in HideTheseAssemblies)
					{
						if (assembly.GetName().Name.StartsWith(sHide))
						{
							HideThis = true;
							break;
						}
					}
					if (HideThis) 
						continue;

					// Get the assembly node.
					int assemblyNode = m_treeView.Nodes.Add(new AssemblyTreeNode(assembly));
					TreeNode assemblyTreeNode = m_treeView.Nodes[assemblyNode];

					// Get all public types.
					Type [] types = assembly.GetExportedTypes();
					
					ArrayList publicTypes = new ArrayList();
					foreach (Type type in types)
					{
						// Keeps top-level public types and public nested types.
						if (type.IsPublic || type.IsNestedPublic)
						{
							publicTypes.Add(type);
						}
					}

					// Get all namespaces.
					ArrayList namespaces = new ArrayList();
					foreach (Type type in publicTypes)
					{
						// Types in the global namespace add a single null entry.
						if (!namespaces.Contains(type.Namespace))
						{
							namespaces.Add(type.Namespace);
						}
					}
					// The default comparer sorts null first, so global-namespace types are added
					// straight under the assembly node before any namespace node.
					namespaces.Sort();

					// Process each namespace.
					foreach (String namespaceString in namespaces)
					{
						// Add the namespace node.
						TreeNode parentTreeNode = null;
						if (namespaceString == null || namespaceString == String.Empty)
						{
							// Null namespace, Don't add an empty node for this
							parentTreeNode = assemblyTreeNode;
						}
						else
						{
							int namespaceNode = assemblyTreeNode.Nodes.Add(new NamespaceTreeNode(namespaceString));
							parentTreeNode = assemblyTreeNode.Nodes[namespaceNode];
						}
						
						// Use parallel arrays and the Array.Sort function to alphabetize the types 
						//	(the same method as used in the sequence editor)
						ArrayList sortableType = new ArrayList();
						ArrayList sortableString = new ArrayList();
						foreach (Type type in publicTypes)
						{
							// A null namespace equals a null type namespace here, so global types
							// are gathered for the null entry.
							if (type.Namespace == namespaceString)
							{
								sortableType.Add(type);
								sortableString.Add(type.Name);
							}
						}
						Type[] sortedTypeArray = (Type[]) sortableType.ToArray(typeof(Type));
						// Sorts the type array by the parallel name keys: names ["Zeta", "Alpha"]
						// with types [Z, A] give types [A, Z].
						Array.Sort((String[]) sortableString.ToArray(typeof(String)), sortedTypeArray);

						// Add the tree nodes
						foreach (Type type in sortedTypeArray)
						{
							parentTreeNode.Nodes.Add(new TypeTreeNode(type));
						}
					}
				}
				catch (Exception ex)
				{
					// Nodes already added for a partly processed assembly stay in the tree. The
					// message names the assembly, or only its index when GetReferenceAssembly
					// itself threw.
					this.ReportException(ex);

					string message = "Error analyzing ";
					if (assembly != null)
					{
						message += "'" + assembly.FullName + "'" +
							"\r\n  Exception: " + ex.Message;
					}
					else
					{
						message += "assembly " + nLoop + 
							"\r\n  Exception: " + ex.Message;
					}
					message += "\r\nSee Trace Output for details";

					MessageBox.Show(this, message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		private void ReportException(Exception ex)
		{
			string codeStackTrace = string.Empty;
			Exception originalException = ex;

			string fullExceptionMessage = "\r\nType Reference Load Exception\r\n";
			// Walks the inner-exception chain, collecting every message; the stack trace kept is
			// that of the innermost exception.
			while (ex != null)
			{
				codeStackTrace = ex.StackTrace;
				fullExceptionMessage += string.Format("  {0}\r\n", ex.Message);
				ex = ex.InnerException;
			}
			System.Diagnostics.Trace.WriteLine(fullExceptionMessage);

			System.Diagnostics.Trace.WriteLine("StackTrace:");
			System.Diagnostics.Trace.WriteLine(codeStackTrace);

			// Display more informatio if this is a ReflectionTypeLoadException.

			if (originalException is ReflectionTypeLoadException)
			{
				ReflectionTypeLoadException rtle = originalException as ReflectionTypeLoadException;
				// A type load exception lists one entry per failed type, and entries may be null,
				// which is why each is checked before its chain is traced.
				foreach (Exception loaderException in rtle.LoaderExceptions)
				{
					Exception innerEx = loaderException;
					if (innerEx != null)
					{
						// Display Exception
						fullExceptionMessage = "\r\nLoader Exception";
						while (innerEx != null)
						{
							fullExceptionMessage += string.Format("  {0}\r\n", innerEx.Message);
							innerEx = innerEx.InnerException;
						}
						System.Diagnostics.Trace.WriteLine(fullExceptionMessage);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the next sibling of the nearest ancestor that has one, or null for a root node
		/// or when no ancestor has one. For the last type in the last namespace of assembly A, this
		/// is the assembly node after A.
		/// </summary>
		private TreeNode getParentSibling(TreeNode node)
		{
			if (node == null)
				return null;

			if (node.Parent == null)
				return null;

			if (node.Parent.NextNode != null)
				return node.Parent.NextNode;
			else
				return getParentSibling(node.Parent);
		}

		/// <summary>
		/// Depth-first pre-order walk. While startNode is set, nodes are compared by FullPath only,
		/// so two nodes with the same path cannot be told apart and the first one reached counts as
		/// the start.
		/// </summary>
		private bool findMatch(ref TreeNode startNode, string searchString, TreeNode node)
		{
			if (node == null)
				return false;

			if (searchString == null)
				return false;

			if (searchString == string.Empty)
				return false;

			if (startNode != null)
			{
				if (startNode.FullPath == node.FullPath)
					startNode = null;
			}

			// Case-insensitive match on node text. The start node itself can match because it is
			// cleared just before this test. Selecting it raises AfterSelect, which updates the
			// description and the OK button.
			if (startNode == null && node.Text.ToLower().IndexOf(searchString.ToLower()) >= 0)
			{
				m_treeView.SelectedNode = node;
				m_treeView.Focus();
				return true;
			}

			foreach (TreeNode subNode in node.Nodes)
			{
				if (this.findMatch(ref startNode, searchString, subNode))
					return true;
			}
			return false;
		}

		#endregion
}
}
