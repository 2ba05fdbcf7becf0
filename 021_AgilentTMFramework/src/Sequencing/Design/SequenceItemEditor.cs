/*
 * Editor panel for one sequence item that calls a method: the user picks a host object, then a
 * type, then a method, and the call's parameters appear in a property grid. Assigning
 * SelectedObject resets all state and builds a private string value that the object combo edits.
 * It then fills and selects the type list; each selection fires the type handler, which builds an
 * ObjectAlternate and fills the method list, and a method selection rebuilds the item's MethodCall
 * through the host's builder. m_loadingItem is true only while the setter runs, so these handlers
 * keep the stored MethodCall instead of clearing it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Summary description for SequenceItemEditor.
	/// </summary>
	public class SequenceItemEditor : Editor
	{
		#region --- Designer Variables ---
		private System.Windows.Forms.ComboBox m_methodComboBox;
		private ElementValueCombo m_objectComboBox;
		private System.Windows.Forms.PropertyGrid m_propertyGrid;
		private System.Windows.Forms.Label m_objectLabel;
		private System.Windows.Forms.Label m_typeLabel;
		private System.Windows.Forms.ComboBox m_typeComboBox;
		private System.Windows.Forms.Label m_methodLabel;
		private System.Windows.Forms.Label m_parametersLabel;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region --- Member variables ---
		/// <summary>
		/// Set by FillMethodComboBoxDropDown: true when the alternate has an empty Name, meaning
		/// the static method lists are used.
		/// </summary>
		private bool m_isStaticMethod = false;
		/// <summary>
		/// While true, the type and object handlers must not null the item's MethodCall, because a
		/// saved call is being shown, not changed.
		/// </summary>
		private bool m_loadingItem = false;
		private SequenceItemDefinition	m_seqItem = null;
		/// <summary>
		/// Owned by this editor and rebuilt for each item; its DefinitionChanged handler is
		/// detached before replacement and on dispose.
		/// </summary>
		private ElementValue m_objectValue = null;
		/// <summary>
		/// Type id currently chosen in the type combo; the type handler compares against it to skip
		/// rebuilding when the same type is reselected.
		/// </summary>
		private string m_interfaceTypeId = String.Empty;
		/// <summary>
		/// Null whenever no type is chosen; method listing and the method combo's enabled state
		/// depend on it.
		/// </summary>
		private ObjectAlternate m_objectAlternate = null;
		#endregion

		#region Constructor, Destructor, Initialization
		public SequenceItemEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The value's event holds a delegate to this editor, so it is detached here.
				if (m_objectValue != null) 
				{
					m_objectValue.DefinitionChanged -= new DefinitionChangeEventHandler(m_objectValue_DefinitionChanged);
				}
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SequenceItemEditor));
			this.m_objectLabel = new System.Windows.Forms.Label();
			this.m_methodLabel = new System.Windows.Forms.Label();
			this.m_parametersLabel = new System.Windows.Forms.Label();
			this.m_methodComboBox = new System.Windows.Forms.ComboBox();
			this.m_objectComboBox = new Agilent.TMFramework.Sequencing.Design.ElementValueCombo();
			this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.m_typeLabel = new System.Windows.Forms.Label();
			this.m_typeComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// m_objectLabel
			// 
			this.m_objectLabel.AccessibleDescription = resources.GetString("m_objectLabel.AccessibleDescription");
			this.m_objectLabel.AccessibleName = resources.GetString("m_objectLabel.AccessibleName");
			this.m_objectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_objectLabel.Anchor")));
			this.m_objectLabel.AutoSize = ((bool)(resources.GetObject("m_objectLabel.AutoSize")));
			this.m_objectLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_objectLabel.Dock")));
			this.m_objectLabel.Enabled = ((bool)(resources.GetObject("m_objectLabel.Enabled")));
			this.m_objectLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_objectLabel.Font")));
			this.m_objectLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_objectLabel.Image")));
			this.m_objectLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_objectLabel.ImageAlign")));
			this.m_objectLabel.ImageIndex = ((int)(resources.GetObject("m_objectLabel.ImageIndex")));
			this.m_objectLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_objectLabel.ImeMode")));
			this.m_objectLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_objectLabel.Location")));
			this.m_objectLabel.Name = "m_objectLabel";
			this.m_objectLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_objectLabel.RightToLeft")));
			this.m_objectLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_objectLabel.Size")));
			this.m_objectLabel.TabIndex = ((int)(resources.GetObject("m_objectLabel.TabIndex")));
			this.m_objectLabel.Text = resources.GetString("m_objectLabel.Text");
			this.m_objectLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_objectLabel.TextAlign")));
			this.m_objectLabel.Visible = ((bool)(resources.GetObject("m_objectLabel.Visible")));
			// 
			// m_methodLabel
			// 
			this.m_methodLabel.AccessibleDescription = resources.GetString("m_methodLabel.AccessibleDescription");
			this.m_methodLabel.AccessibleName = resources.GetString("m_methodLabel.AccessibleName");
			this.m_methodLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_methodLabel.Anchor")));
			this.m_methodLabel.AutoSize = ((bool)(resources.GetObject("m_methodLabel.AutoSize")));
			this.m_methodLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_methodLabel.Dock")));
			this.m_methodLabel.Enabled = ((bool)(resources.GetObject("m_methodLabel.Enabled")));
			this.m_methodLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_methodLabel.Font")));
			this.m_methodLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_methodLabel.Image")));
			this.m_methodLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_methodLabel.ImageAlign")));
			this.m_methodLabel.ImageIndex = ((int)(resources.GetObject("m_methodLabel.ImageIndex")));
			this.m_methodLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_methodLabel.ImeMode")));
			this.m_methodLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_methodLabel.Location")));
			this.m_methodLabel.Name = "m_methodLabel";
			this.m_methodLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_methodLabel.RightToLeft")));
			this.m_methodLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_methodLabel.Size")));
			this.m_methodLabel.TabIndex = ((int)(resources.GetObject("m_methodLabel.TabIndex")));
			this.m_methodLabel.Text = resources.GetString("m_methodLabel.Text");
			this.m_methodLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_methodLabel.TextAlign")));
			this.m_methodLabel.Visible = ((bool)(resources.GetObject("m_methodLabel.Visible")));
			// 
			// m_parametersLabel
			// 
			this.m_parametersLabel.AccessibleDescription = resources.GetString("m_parametersLabel.AccessibleDescription");
			this.m_parametersLabel.AccessibleName = resources.GetString("m_parametersLabel.AccessibleName");
			this.m_parametersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_parametersLabel.Anchor")));
			this.m_parametersLabel.AutoSize = ((bool)(resources.GetObject("m_parametersLabel.AutoSize")));
			this.m_parametersLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_parametersLabel.Dock")));
			this.m_parametersLabel.Enabled = ((bool)(resources.GetObject("m_parametersLabel.Enabled")));
			this.m_parametersLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_parametersLabel.Font")));
			this.m_parametersLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_parametersLabel.Image")));
			this.m_parametersLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_parametersLabel.ImageAlign")));
			this.m_parametersLabel.ImageIndex = ((int)(resources.GetObject("m_parametersLabel.ImageIndex")));
			this.m_parametersLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_parametersLabel.ImeMode")));
			this.m_parametersLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_parametersLabel.Location")));
			this.m_parametersLabel.Name = "m_parametersLabel";
			this.m_parametersLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_parametersLabel.RightToLeft")));
			this.m_parametersLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_parametersLabel.Size")));
			this.m_parametersLabel.TabIndex = ((int)(resources.GetObject("m_parametersLabel.TabIndex")));
			this.m_parametersLabel.Text = resources.GetString("m_parametersLabel.Text");
			this.m_parametersLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_parametersLabel.TextAlign")));
			this.m_parametersLabel.Visible = ((bool)(resources.GetObject("m_parametersLabel.Visible")));
			// 
			// m_methodComboBox
			// 
			this.m_methodComboBox.AccessibleDescription = resources.GetString("m_methodComboBox.AccessibleDescription");
			this.m_methodComboBox.AccessibleName = resources.GetString("m_methodComboBox.AccessibleName");
			this.m_methodComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_methodComboBox.Anchor")));
			this.m_methodComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_methodComboBox.BackgroundImage")));
			this.m_methodComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_methodComboBox.Dock")));
			this.m_methodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_methodComboBox.Enabled = ((bool)(resources.GetObject("m_methodComboBox.Enabled")));
			this.m_methodComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_methodComboBox.Font")));
			this.m_methodComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_methodComboBox.ImeMode")));
			this.m_methodComboBox.IntegralHeight = ((bool)(resources.GetObject("m_methodComboBox.IntegralHeight")));
			this.m_methodComboBox.ItemHeight = ((int)(resources.GetObject("m_methodComboBox.ItemHeight")));
			this.m_methodComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_methodComboBox.Location")));
			this.m_methodComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_methodComboBox.MaxDropDownItems")));
			this.m_methodComboBox.MaxLength = ((int)(resources.GetObject("m_methodComboBox.MaxLength")));
			this.m_methodComboBox.Name = "m_methodComboBox";
			this.m_methodComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_methodComboBox.RightToLeft")));
			this.m_methodComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_methodComboBox.Size")));
			this.m_methodComboBox.TabIndex = ((int)(resources.GetObject("m_methodComboBox.TabIndex")));
			this.m_methodComboBox.Text = resources.GetString("m_methodComboBox.Text");
			this.m_methodComboBox.Visible = ((bool)(resources.GetObject("m_methodComboBox.Visible")));
			this.m_methodComboBox.SelectedIndexChanged += new System.EventHandler(this.m_methodComboBox_SelectedIndexChanged);
			// 
			// m_objectComboBox
			// 
			this.m_objectComboBox.AccessibleDescription = resources.GetString("m_objectComboBox.AccessibleDescription");
			this.m_objectComboBox.AccessibleName = resources.GetString("m_objectComboBox.AccessibleName");
			this.m_objectComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_objectComboBox.Anchor")));
			this.m_objectComboBox.AutoScroll = ((bool)(resources.GetObject("m_objectComboBox.AutoScroll")));
			this.m_objectComboBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_objectComboBox.AutoScrollMargin")));
			this.m_objectComboBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_objectComboBox.AutoScrollMinSize")));
			this.m_objectComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_objectComboBox.BackgroundImage")));
			this.m_objectComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_objectComboBox.Dock")));
			this.m_objectComboBox.Enabled = ((bool)(resources.GetObject("m_objectComboBox.Enabled")));
			this.m_objectComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_objectComboBox.Font")));
			this.m_objectComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_objectComboBox.ImeMode")));
			this.m_objectComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_objectComboBox.Location")));
			this.m_objectComboBox.Name = "m_objectComboBox";
			this.m_objectComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_objectComboBox.RightToLeft")));
			this.m_objectComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_objectComboBox.Size")));
			this.m_objectComboBox.TabIndex = ((int)(resources.GetObject("m_objectComboBox.TabIndex")));
			this.m_objectComboBox.Visible = ((bool)(resources.GetObject("m_objectComboBox.Visible")));
			// 
			// m_propertyGrid
			// 
			this.m_propertyGrid.AccessibleDescription = resources.GetString("m_propertyGrid.AccessibleDescription");
			this.m_propertyGrid.AccessibleName = resources.GetString("m_propertyGrid.AccessibleName");
			this.m_propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_propertyGrid.Anchor")));
			this.m_propertyGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_propertyGrid.BackgroundImage")));
			this.m_propertyGrid.CommandsVisibleIfAvailable = true;
			this.m_propertyGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_propertyGrid.Dock")));
			this.m_propertyGrid.Enabled = ((bool)(resources.GetObject("m_propertyGrid.Enabled")));
			this.m_propertyGrid.Font = ((System.Drawing.Font)(resources.GetObject("m_propertyGrid.Font")));
			this.m_propertyGrid.HelpVisible = ((bool)(resources.GetObject("m_propertyGrid.HelpVisible")));
			this.m_propertyGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_propertyGrid.ImeMode")));
			this.m_propertyGrid.LargeButtons = false;
			this.m_propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.m_propertyGrid.Location = ((System.Drawing.Point)(resources.GetObject("m_propertyGrid.Location")));
			this.m_propertyGrid.Name = "m_propertyGrid";
			this.m_propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
			this.m_propertyGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_propertyGrid.RightToLeft")));
			this.m_propertyGrid.Size = ((System.Drawing.Size)(resources.GetObject("m_propertyGrid.Size")));
			this.m_propertyGrid.TabIndex = ((int)(resources.GetObject("m_propertyGrid.TabIndex")));
			this.m_propertyGrid.Text = resources.GetString("m_propertyGrid.Text");
			this.m_propertyGrid.ToolbarVisible = false;
			this.m_propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.m_propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.m_propertyGrid.Visible = ((bool)(resources.GetObject("m_propertyGrid.Visible")));
			// 
			// m_typeLabel
			// 
			this.m_typeLabel.AccessibleDescription = resources.GetString("m_typeLabel.AccessibleDescription");
			this.m_typeLabel.AccessibleName = resources.GetString("m_typeLabel.AccessibleName");
			this.m_typeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_typeLabel.Anchor")));
			this.m_typeLabel.AutoSize = ((bool)(resources.GetObject("m_typeLabel.AutoSize")));
			this.m_typeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_typeLabel.Dock")));
			this.m_typeLabel.Enabled = ((bool)(resources.GetObject("m_typeLabel.Enabled")));
			this.m_typeLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_typeLabel.Font")));
			this.m_typeLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_typeLabel.Image")));
			this.m_typeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_typeLabel.ImageAlign")));
			this.m_typeLabel.ImageIndex = ((int)(resources.GetObject("m_typeLabel.ImageIndex")));
			this.m_typeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_typeLabel.ImeMode")));
			this.m_typeLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_typeLabel.Location")));
			this.m_typeLabel.Name = "m_typeLabel";
			this.m_typeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_typeLabel.RightToLeft")));
			this.m_typeLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_typeLabel.Size")));
			this.m_typeLabel.TabIndex = ((int)(resources.GetObject("m_typeLabel.TabIndex")));
			this.m_typeLabel.Text = resources.GetString("m_typeLabel.Text");
			this.m_typeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_typeLabel.TextAlign")));
			this.m_typeLabel.Visible = ((bool)(resources.GetObject("m_typeLabel.Visible")));
			// 
			// m_typeComboBox
			// 
			this.m_typeComboBox.AccessibleDescription = resources.GetString("m_typeComboBox.AccessibleDescription");
			this.m_typeComboBox.AccessibleName = resources.GetString("m_typeComboBox.AccessibleName");
			this.m_typeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_typeComboBox.Anchor")));
			this.m_typeComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_typeComboBox.BackgroundImage")));
			this.m_typeComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_typeComboBox.Dock")));
			this.m_typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_typeComboBox.Enabled = ((bool)(resources.GetObject("m_typeComboBox.Enabled")));
			this.m_typeComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_typeComboBox.Font")));
			this.m_typeComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_typeComboBox.ImeMode")));
			this.m_typeComboBox.IntegralHeight = ((bool)(resources.GetObject("m_typeComboBox.IntegralHeight")));
			this.m_typeComboBox.ItemHeight = ((int)(resources.GetObject("m_typeComboBox.ItemHeight")));
			this.m_typeComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_typeComboBox.Location")));
			this.m_typeComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_typeComboBox.MaxDropDownItems")));
			this.m_typeComboBox.MaxLength = ((int)(resources.GetObject("m_typeComboBox.MaxLength")));
			this.m_typeComboBox.Name = "m_typeComboBox";
			this.m_typeComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_typeComboBox.RightToLeft")));
			this.m_typeComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_typeComboBox.Size")));
			this.m_typeComboBox.TabIndex = ((int)(resources.GetObject("m_typeComboBox.TabIndex")));
			this.m_typeComboBox.Text = resources.GetString("m_typeComboBox.Text");
			this.m_typeComboBox.Visible = ((bool)(resources.GetObject("m_typeComboBox.Visible")));
			this.m_typeComboBox.SelectedIndexChanged += new System.EventHandler(this.m_typeComboBox_SelectedIndexChanged);
			// 
			// SequenceItemEditor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_typeComboBox);
			this.Controls.Add(this.m_typeLabel);
			this.Controls.Add(this.m_propertyGrid);
			this.Controls.Add(this.m_objectComboBox);
			this.Controls.Add(this.m_methodComboBox);
			this.Controls.Add(this.m_parametersLabel);
			this.Controls.Add(this.m_methodLabel);
			this.Controls.Add(this.m_objectLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SequenceItemEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.m_objectLabel, 0);
			this.Controls.SetChildIndex(this.m_methodLabel, 0);
			this.Controls.SetChildIndex(this.m_parametersLabel, 0);
			this.Controls.SetChildIndex(this.m_methodComboBox, 0);
			this.Controls.SetChildIndex(this.m_objectComboBox, 0);
			this.Controls.SetChildIndex(this.m_propertyGrid, 0);
			this.Controls.SetChildIndex(this.m_typeLabel, 0);
			this.Controls.SetChildIndex(this.m_typeComboBox, 0);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region --- Properties ---

		/// <summary>
		/// Get the name of the help page for this editor.
		/// </summary>
		/// <value>The name of the helppage.</value>
		public override string HelpHtm
		{
			get { return "Adding_a_Method_to_the_Sequence.htm"; }
		}
		#endregion


		#region --- Methods ---

		/// <summary>
		/// The text of the comment describing an object.
		/// </summary>
		/// <param name="kind">Kind of object, i.e. TestStep.</param>
		public override string GetDefaultComment(SequenceContentKind kind, object forThisObject)
		{
			string comment = base.GetDefaultComment (kind, forThisObject);
			return comment;
		}


		#region --- Properties and Methods to synchronize with Host ---
		/// <summary>
		/// Sets the selected object.
		/// </summary>
		/// <value>Must contain a SequenceItemDefinition.</value>
		public override object SelectedObject
		{
			get 
			{ 
				return m_seqItem;
			} 
			set 
			{
				// All state is cleared before any early return, so a null item or a missing host
				// leaves an empty editor with m_seqItem null.
				m_methodComboBox.Enabled = false;
				m_methodComboBox.Items.Clear();
				this.SetError(this, String.Empty);
				m_objectAlternate = null;
				m_interfaceTypeId = String.Empty;
				m_seqItem = null;
				m_isStaticMethod = false;
				try
				{
					m_loadingItem = true;
					base.SelectedObject = value;
					if (value == null) 
					{
						m_propertyGrid.SelectedObject = null;
						SetViewBackColor();
						m_seqItem = null;
						return;
					}
					// Without a host definition there is nothing to resolve types against, so only
					// the grid is cleared.
					if (Host == null || Host.Definition == null) 
					{
						m_propertyGrid.SelectedObject = null;
						SetViewBackColor();
						return;
					}

					// The ArgumentException still passes through the finally block, so the loading
					// flag is reset.
					if (!(value is SequenceItemDefinition)) 
					{
						throw new ArgumentException("SelectedObject must be a SequenceItemDefinition");
					}
					m_seqItem = value as SequenceItemDefinition;
					if (m_objectValue != null)
					{
						m_objectValue.DefinitionChanged -= new DefinitionChangeEventHandler(m_objectValue_DefinitionChanged);
					}
					// The new value is string-typed, has no undo and no reference validation, and
					// is parented to the item; SetValue(null) runs before the handler is attached,
					// so it raises nothing here.
					m_objectValue = new NamedValue();
					m_objectValue.AllowUndo = false;
					m_objectValue.Parent = m_seqItem;
					m_objectValue.TypeId = typeof(string).FullName;
					m_objectValue.AllowReferenceValidation = false;
					m_objectValue.SetValue (null);
					m_objectValue.DefinitionChanged += new DefinitionChangeEventHandler(m_objectValue_DefinitionChanged);

					FillTypeComboBoxDropDown();
					if ((m_seqItem.MethodCall != null) && (m_seqItem.MethodCall.InterfaceId != null) && (m_seqItem.MethodCall.InterfaceId.Length > 0)) 
					{
						// A saved interface that is not in the list is registered with the host as
						// a type alternate and the list is refilled; if it is still missing, index
						// -1 clears the selection.
						int index = FindTypeIndex(m_seqItem.MethodCall.InterfaceId);
						if (index < 0 && Host != null) 
						{
							Host.AddTypeAlternate(m_seqItem.MethodCall.InterfaceId, String.Empty);
							FillTypeComboBoxDropDown();
							index = FindTypeIndex(m_seqItem.MethodCall.InterfaceId);
						}
						// This fires m_typeComboBox_SelectedIndexChanged, which fills the method
						// list and matches the saved call while MethodCall is kept.
						m_typeComboBox.SelectedIndex = index;
					}
					else 
					{
						m_typeComboBox.SelectedIndex = -1;
					}
					if ((m_seqItem.HostObject != null) && (m_seqItem.HostObject.Length > 0)) 
					{
						// The handler fires, but it does nothing because m_loadingItem is true.
						m_objectValue.SetReference (Host.Definition, m_seqItem.HostObject, ReferenceDirection.InOut);
					}
					m_objectComboBox.ElementValue = m_objectValue;
					UpdatePropertyGrid();
					UpdateEnables();
				}
				finally
				{
					m_loadingItem = false;
				}
			}
		}


		/// <summary>
		/// Called when ReadOnly is changed.
		/// </summary>
		public override void OnReadOnlyChanged()
		{
			base.OnReadOnlyChanged ();
			m_methodComboBox.Enabled = !ReadOnly;
			m_objectComboBox.Enabled = !ReadOnly;
			m_propertyGrid.Enabled = !ReadOnly;
			m_propertyGrid.Invalidate();
			SetViewBackColor();
		}
		/// <summary>
		/// The grid background matches the control when read-only or empty, and uses the window
		/// color otherwise.
		/// </summary>
		private void SetViewBackColor()
		{
			if (ReadOnly || m_propertyGrid.SelectedObject == null) 
			{
				m_propertyGrid.ViewBackColor = this.BackColor;
				return;
			}
			m_propertyGrid.ViewBackColor = SystemColors.Window;
		}
		/// <summary>
		/// Linear search with exact string comparison; returns the first match or -1.
		/// </summary>
		private int FindTypeIndex (string typeId) 
		{
			for (int i=0;i<m_typeComboBox.Items.Count;i++) 
			{
				TypeDropDownItem item = m_typeComboBox.Items[i] as TypeDropDownItem;
				if ((item != null) && (typeId == item.TypeId)) 
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// With a host object, the list holds that object's type and its interfaces; without one,
		/// it holds type alternates that have static methods. When the list is empty, the saved
		/// InterfaceId is added so the stored call stays selectable. A single entry is selected at
		/// once, which already fires the type handler.
		/// </summary>
		private void FillTypeComboBoxDropDown () 
		{
			m_typeComboBox.Items.Clear();
			if ((m_seqItem.HostObject != null) && (m_seqItem.HostObject.Length > 0)) 
			{
				AddObjectInterfaces(m_seqItem.HostObject);
			}
			else 
			{
				AddClassesWithStaticMethods();
			}

			if (m_typeComboBox.Items.Count == 0 && m_seqItem.MethodCall != null && m_seqItem.MethodCall.InterfaceId != null && m_seqItem.MethodCall.InterfaceId.Length > 0) 
			{
				TypeDropDownItem item = new TypeDropDownItem (m_seqItem.MethodCall.InterfaceId);
				m_typeComboBox.Items.Add(item);
			}
			if (m_typeComboBox.Items.Count == 1) 
			{
				m_typeComboBox.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// Each alternate's InterfaceId is preferred over its ClassId; ids that
		/// SequenceDefinition.GetType cannot resolve are skipped.
		/// </summary>
		private void AddClassesWithStaticMethods () 
		{
			if (Host == null) 
			{
				return;
			}
			TypeDropDownItem item = null;
			for (int i=0;i<Host.GetTypeAlternatesCount();i++) 
			{
				TypeAlternate alt = Host.GetTypeAlternate(i);
				string typeId = alt.ClassId;
				if (alt.InterfaceId != null && alt.InterfaceId.Length > 0) 
				{
					typeId = alt.InterfaceId;
				}
				Type classType = SequenceDefinition.GetType (typeId);
				if (classType != null && ObjectAlternate.HasStaticMethods (classType)) 
				{
					item = new TypeDropDownItem(typeId);
					m_typeComboBox.Items.Add(item);
				}
			}
		}
		/// <summary>
		/// The object's concrete type is added first, at index 0, followed by each interface that
		/// is not excluded by SequenceHost.ExcludeType and has instance or static methods.
		/// </summary>
		private void AddObjectInterfaces(string hostObject) 
		{
			if (Host == null || Host.Definition == null) 
			{
				return;
			}
			Type type = Host.Definition.Builder.FindReferenceType ((NamedDefinition) m_seqItem, hostObject);
			if (type == null) 
			{
				return;
			}
			TypeDropDownItem item = new TypeDropDownItem(type.FullName);
			m_typeComboBox.Items.Add(item);

			Type[] interfaces = type.GetInterfaces();
			foreach (Type iface in interfaces)
			{
				if (SequenceHost.ExcludeType(iface)) continue;
				if (ObjectAlternate.HasMethods(iface) || ObjectAlternate.HasStaticMethods (iface))
				{
					item = new TypeDropDownItem(iface.FullName);
					m_typeComboBox.Items.Add(item);
				}
			}
		}
		/// <summary>
		/// The type handler sets the alternate's Name to the item's HostObject, so an empty Name
		/// selects the static method counts and infos.
		/// </summary>
		private void FillMethodComboBoxDropDown () 
		{
			m_methodComboBox.Items.Clear();
			if (m_objectAlternate == null) 
			{
				m_methodComboBox.Enabled = false;
				m_methodComboBox.Text = String.Empty;
				return;
			}
			int count = 0;
			if (m_objectAlternate.Name.Length == 0) 
			{
				m_isStaticMethod = true;
				count = m_objectAlternate.GetStaticMethodCount ();
			} 
			else 
			{
				m_isStaticMethod = false;
				count = m_objectAlternate.GetMethodCount();
			}
			m_methodComboBox.Enabled = !ReadOnly && count > 0;
			if (count == 0)
			{
				m_methodComboBox.Text = String.Empty;
			}
			for (int i=0;i<count;i++) 
			{
				System.Reflection.MethodBase method = null;
				if (m_isStaticMethod) 
				{
					method = m_objectAlternate.GetStaticMethodInfo(i);
				}
				else 
				{
					method = m_objectAlternate.GetMethodInfo (i);
				}
				// Entries are the alternate's method labels; FindMethodIndex must rebuild exactly
				// this text to find a match.
				m_methodComboBox.Items.Add(m_objectAlternate.MethodLabel(method));
			}
			// A stored call is matched by label. If it is missing and the item can update its
			// call, the user is asked: OK updates the call and retries the match, while Cancel
			// leaves no selection. With no stored call, a lone method is auto-selected, which
			// fires the method handler and creates the call.
			if (m_seqItem.MethodCall != null) 
			{
				int index = FindMethodIndex(m_seqItem.MethodCall);
				if (index >= 0) 
				{
					m_methodComboBox.SelectedIndex = index;
				}
				else if (m_seqItem.CanUpdateMethodCall()) 
				{
					DialogResult result = MessageBox.Show(this, String.Format(SR.GetString("MethodCallMismatch")), SR.GetString("MethodCallError"), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
					if (result == DialogResult.OK) 
					{
						m_seqItem.UpdateMethodCall();
						index = FindMethodIndex(m_seqItem.MethodCall);
						if (index >= 0) 
						{
							m_methodComboBox.SelectedIndex = index;
						}
					}
				}
			}
			else if (count == 1) 
			{
				m_methodComboBox.SelectedIndex = 0;
			}
		}
		/// <summary>
		/// Rebuilds the combo label from the call, using simple type names and skipping a leading
		/// parameter whose name ends in _Return. Example: Read with Read_Return:System.Double and
		/// channel:System.Int32 gives "Read(Int32)". "A.B.Outer+Inner" becomes "Outer+Inner" and
		/// then "Inner". Null Parameters gives "Read()".
		/// </summary>
		private int FindMethodIndex (MethodCallDefinition methodCall) 
		{
			if (methodCall == null) 
			{
				return -1;
			}
			string methodLabel = methodCall.MethodName + "(";
			int firstParameter = 0;
			if (methodCall.Parameters != null) 
			{
				if (methodCall.Parameters.Count > 0 && methodCall.Parameters[0].Name.EndsWith("_Return")) 
				{
					firstParameter = 1;
				}
				for (int i=firstParameter;i<methodCall.Parameters.Count;i++) 
				{
					if (!methodLabel.EndsWith("(")) 
					{
						methodLabel += ", ";
					}
					string typeName = methodCall.Parameters[i].TypeId;
					typeName = typeName.Substring (typeName.LastIndexOf('.') + 1);
					if (typeName.IndexOf ('+') > 0) 
					{
						typeName = typeName.Substring(typeName.LastIndexOf ('+') + 1);
					}
					methodLabel += typeName;
				}
			}
			methodLabel += ")";
			for (int i=0;i<m_methodComboBox.Items.Count;i++) 
			{
				string method = m_methodComboBox.Items[i].ToString();
				if (methodLabel == method) 
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Cuts from the last '(' to the end, so "Read(Int32)" becomes "Read".
		/// </summary>
		private string RemoveParameters (string methodName) 
		{
			int posParam1 = methodName.LastIndexOf("(");
			return methodName.Remove(posParam1, methodName.Length - posParam1);
		}
		private void UpdateEnables() 
		{
			m_objectComboBox.Enabled = !ReadOnly;
			m_typeComboBox.Enabled = !ReadOnly;
			// The method combo needs a chosen type and at least one listed method.
			m_methodComboBox.Enabled = !ReadOnly && m_objectAlternate != null && m_methodComboBox.Items.Count > 0;
			m_propertyGrid.Enabled = !ReadOnly;
		}
		/// <summary>
		/// The grid edits the call's Parameters collection directly; with no parameters it shows
		/// nothing and takes the control's background color.
		/// </summary>
		private void UpdatePropertyGrid () 
		{
			if (m_seqItem == null ||
				m_seqItem.MethodCall == null ||
				m_seqItem.MethodCall.Parameters == null ||
				m_seqItem.MethodCall.Parameters.Count == 0) 
			{
				m_propertyGrid.SelectedObject = null;
				SetViewBackColor();
				return;
			}

			m_propertyGrid.SelectedObject = m_seqItem.MethodCall.Parameters;
			SetViewBackColor();
		}
		#region --- Event Handlers ---
		private void m_methodComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (Host == null || Host.Definition == null) 
			{
				return;
			}
			// When the selection already matches the stored call, for example after
			// FillMethodComboBoxDropDown selected it, nothing is rebuilt, so the existing
			// parameter values survive.
			int index = FindMethodIndex(m_seqItem.MethodCall);
			if (index == m_methodComboBox.SelectedIndex) 
			{
				return;
			}
			Type type = SequenceDefinition.GetType(m_interfaceTypeId);
			if (type == null) 
			{
				return;
			}
			System.Reflection.MethodBase method = null;
			Type returnType = null;
			// Static or instance lookup is decided here by the item's HostObject, and the selected
			// index is used against that list.
			if (m_seqItem.HostObject == null || m_seqItem.HostObject.Length == 0) 
			{
				method = m_objectAlternate.GetStaticMethodInfo(m_methodComboBox.SelectedIndex);
				returnType = m_objectAlternate.GetStaticMethodReturnType (m_methodComboBox.SelectedIndex);
			}
			else 
			{
				method = m_objectAlternate.GetMethodInfo(m_methodComboBox.SelectedIndex);
				returnType = m_objectAlternate.GetMethodReturnType (m_methodComboBox.SelectedIndex);
			}
			if (method == null) 
			{
				return;
			}
			// Replaces the whole MethodCall, so parameter values from an earlier method are not
			// carried over.
			m_seqItem.MethodCall = Host.Definition.Builder.SequenceItem.CreateMethodCallDefinition (m_objectAlternate.TypeId, method, returnType);
			if (m_seqItem.MethodCall == null) 
			{
				return;
			}
			// The return and parameter types are registered with the host as type alternates, so
			// they can be chosen elsewhere in the sequence.
			if (returnType != null && returnType != typeof(void)) 
			{
				Host.AddTypeAlternate(returnType.FullName, String.Empty);
			}
			ParameterInfo[] parameters = method.GetParameters();
			foreach (ParameterInfo param in parameters)
			{
				Host.AddTypeAlternate(param.ParameterType.FullName, String.Empty);
			}

			UpdatePropertyGrid();
			UpdateEnables();
		}

		private void m_typeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TypeDropDownItem item = m_typeComboBox.SelectedItem as TypeDropDownItem;
			if (item == null) 
			{
				// Clearing the type empties the method list; outside loading it also clears the
				// method call.
				m_interfaceTypeId = String.Empty;
				m_objectAlternate = null;
				if (!m_loadingItem) 
				{
					m_seqItem.MethodCall = null;
				}
				FillMethodComboBoxDropDown();
				return;
			}
			// Reselecting the same type is ignored, which keeps the current method call.
			if (item.TypeId != m_interfaceTypeId) 
			{
				m_interfaceTypeId = item.TypeId;
				if (!m_loadingItem) 
				{
					m_seqItem.MethodCall = null;
				}
				m_objectAlternate = new ObjectAlternate();
				m_objectAlternate.TypeId = m_interfaceTypeId;
				m_objectAlternate.Name = m_seqItem.HostObject;
				FillMethodComboBoxDropDown();
			}
		}

		/// <summary>
		/// Runs only for user edits, when the object name differs from HostObject. It clears the
		/// call, type and alternate, stores the new object name and refills the type list. Setting
		/// index -1 first fires the type handler with no item, which empties the method list before
		/// the new types are listed.
		/// </summary>
		private void m_objectValue_DefinitionChanged(object sender, DefinitionChangeEventArgs data)
		{
			if (Host == null || Host.Definition == null || m_seqItem == null) 
			{
				return;
			}
			if (!m_loadingItem && (string) m_objectValue.GetValue() != m_seqItem.HostObject) 
			{
				m_seqItem.MethodCall = null;
				m_interfaceTypeId = String.Empty;
				m_objectAlternate = null;

				m_seqItem.HostObject = m_objectValue.GetValue() as string;
				this.SetError (this, String.Empty);
			
				m_typeComboBox.SelectedIndex = -1;
				FillTypeComboBoxDropDown();
				UpdatePropertyGrid();
				UpdateEnables();
			}
		}
		#endregion
		#endregion
		#endregion
	}
}
