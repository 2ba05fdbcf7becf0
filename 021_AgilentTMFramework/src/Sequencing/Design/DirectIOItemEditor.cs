/*
 * Edits one direct I/O sequence item in a Windows Forms panel. Assigning SelectedObject binds the
 * item's named property values, looked up by the name constants, to the checkboxes, command text
 * box and combo boxes. Control event handlers then write user changes back into those named
 * values, and UpdateEnables recomputes which controls are usable. On Leave, the command text is
 * committed again and the response's type name is stored. Every handler dereferences the m_
 * fields, so InitializeForm has to run through the SelectedObject setter before any handler
 * touches them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.TMFramework.Sequencing;
using Type = System.Type;

namespace Agilent.TMFramework.Sequencing.Design
{
	public class DirectIOItemEditor : Editor
	{
		/// <summary>
		/// InitializeForm finds each property by these strings, so they must match the names in the
		/// item's property set.
		/// </summary>
		internal const string SendCommandName = "SendCommand";
		internal const string CommandName = "Command";
		internal const string DirectIOName = "DirectIO";
		internal const string SaveResponseName = "SaveResponse";
		internal const string ResponseName = "Response";
		internal const string ResponseTypeIdName = "ResponseTypeId";

		private System.Windows.Forms.Label DirectIOLabel;
		private ElementValueCombo DirectIOComboBox;
		private ElementValueCombo ResponseComboBox;
		private System.Windows.Forms.CheckBox SendCommandCheckBox;
		private TypingTextBox CommandTextBox;
		private System.Windows.Forms.CheckBox SaveResponseCheckBox;

		private System.ComponentModel.IContainer components = null;

		// the sequence item definition that represents this direct I/O action
		private SequenceItemDefinition m_directIOItemDefinition           = null;

		// the definitions of the named values owned by this item
		private NamedValue             m_sendCommand                     = null;
		private NamedValue             m_command                         = null;
		private NamedValue             m_directIO                        = null;
		private NamedValue             m_saveResponse                    = null;
		private NamedValue             m_response                        = null;
		private NamedValue             m_responseTypeId                  = null;
		private NamedValue             m_insertText                      = null;
		
		// default constructor
		public DirectIOItemEditor()
		{
			// This call is required by the Windows Forms Designer.
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public override string HelpHtm
		{
			get
			{
				return "using_directio.htm";
			}
		}

		public override string GetDefaultComment(SequenceContentKind kind, object forThisObject)
		{
			string ans = base.GetDefaultComment (kind, forThisObject);

			return ans;
		}

		// create an instance of Direct IO in the
		// sequence editor at the specified location
		public override object CreateNewSelectedObject(SequenceContentKind kind, int proposedIndex)	
		{
			CheckCreateParameters(kind, proposedIndex);

			// create a item definition from the direct IO type
			SequenceItemDefinition createdItem = Builder.SequenceItem.CreateDerivedSequenceItem(typeof(DirectIOItemDefinition), kind.DefaultItemName, string.Empty, null, Builder.SequenceItem.BuildDefaultOverrides(typeof(DirectIORuntime).FullName));
			createdItem.Parent = Helper.FindParent(proposedIndex);
			createdItem.Comment = GetDefaultComment(kind, createdItem);

			// Assigning through the property runs the setter, which binds the form to the new item
			// before it is returned.
			SelectedObject = createdItem;

			return createdItem;
		}

		#region Select Item

		// called when the selected item(item to be edited) is changed;
		public override object SelectedObject
		{
			get
			{
				return m_directIOItemDefinition;
			}
			set
			{
				// A null value clears the edited item and returns without telling the base class
				// or refreshing the controls.
				if (value == null)
				{
					m_directIOItemDefinition = null;
					return;
				}
				else if (!(value is SequenceItemDefinition))
				{
					throw new ArgumentException("SelectedObject must be a SequenceItemDefinition");
				}

				base.SelectedObject = value;
				m_directIOItemDefinition = value as SequenceItemDefinition;

				// this is a little 'dirty', but in the new TypeId pointing to sequenceitem is somewhat
				// ambigous, so this indicates that this sequenceitem is direct I/O related.
				if ((m_directIOItemDefinition.TypeId == null) || (m_directIOItemDefinition.TypeId.Length == 0))
					m_directIOItemDefinition.TypeId = typeof(DirectIORuntime).FullName;

				InitializeForm();
			}
		}

		public override void OnReadOnlyChanged()
		{
			base.OnReadOnlyChanged ();
			UpdateEnables ();
		}

		private void UpdateEnables()
		{
			// Example: the item is editable, the DirectIO value has text, SendCommand is checked
			// and SaveResponse is unchecked; the command box is enabled and the response combo is
			// disabled.
			DirectIOComboBox.Enabled = !ReadOnly;

			bool hasDIO = false;
			if (DirectIOComboBox.ElementValue != null)
				hasDIO = (DirectIOComboBox.ElementValue.Text != string.Empty);
			SendCommandCheckBox.Enabled = (!ReadOnly && hasDIO);
			CommandTextBox.Enabled = (SendCommandCheckBox.Enabled  && SendCommandCheckBox.Checked);

			SaveResponseCheckBox.Enabled = (!ReadOnly && hasDIO);
			// The response combo follows the send checkbox's enabled state, which uses the same
			// test as the save checkbox's.
			ResponseComboBox.Enabled = (SendCommandCheckBox.Enabled && SaveResponseCheckBox.Checked);
		}
		#endregion

		#region Control Event Handlers

		// use loaded values to initialize form
		private void InitializeForm()
		{
			// An item without properties gets the default set for its TypeId.
			if (m_directIOItemDefinition.Properties == null)
			{
				m_directIOItemDefinition.Properties = this.Host.Definition.Builder.SequenceItem.BuildDefaultOverrides(m_directIOItemDefinition.TypeId);
			}
			// These lookups must come before the checkbox assignments below. Setting Checked fires
			// the CheckedChanged handlers, which read m_sendCommand, m_saveResponse and
			// m_response.
			m_sendCommand = (NamedValue)m_directIOItemDefinition.Properties.Find(SendCommandName);
			m_directIO    = (NamedValue)m_directIOItemDefinition.Properties.Find(DirectIOName);
			m_saveResponse    = (NamedValue)m_directIOItemDefinition.Properties.Find(SaveResponseName);
			m_response    = (NamedValue)m_directIOItemDefinition.Properties.Find(ResponseName);
			m_responseTypeId    = (NamedValue)m_directIOItemDefinition.Properties.Find(ResponseTypeIdName);

			// The unboxing casts need the stored values to be bool. Because the field now matches,
			// the handler that fires writes nothing back, except that a false SaveResponse clears
			// the response.
			SendCommandCheckBox.Checked = (bool)m_sendCommand.GetValue();
			SaveResponseCheckBox.Checked = (bool)m_saveResponse.GetValue();

			m_command     = (NamedValue)m_directIOItemDefinition.Properties.Find(CommandName);
			// Setting Text fires TextChanged; m_command was just assigned, so the texts match and
			// only the summary is refreshed.
			CommandTextBox.Text = m_command.Text;
			CommandTextBox.ParentDefinition = m_directIOItemDefinition;
			
			m_insertText  = new NamedValue();
			m_insertText.Name      = "InsertText";
			m_insertText.Direction = ReferenceDirection.Out;
			m_insertText.TypeId    = typeof(string).FullName;

			// setup dio combo box
			DirectIOComboBox.Host = Host;
			DirectIOComboBox.ElementValue = m_directIO;

			ResponseComboBox.Host = Host;
			ResponseComboBox.ElementValue = m_response;

			// Summary and enable states are computed after the combos are bound, so hasDIO
			// reflects the new DirectIO value.
			UpdateSummary();
			UpdateEnables();
		}

		#endregion

		#region Control Update

		private void UpdateSummary()
		{
			// update the summary display
			Summary = m_directIOItemDefinition.ToString();
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
   System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DirectIOItemEditor));
   this.DirectIOLabel = new System.Windows.Forms.Label();
   this.DirectIOComboBox = new ElementValueCombo();
   this.ResponseComboBox = new ElementValueCombo();
   this.SendCommandCheckBox = new System.Windows.Forms.CheckBox();
   this.CommandTextBox = new TypingTextBox();
   this.SaveResponseCheckBox = new System.Windows.Forms.CheckBox();
   this.SuspendLayout();
   // 
   // DirectIOLabel
   // 
   this.DirectIOLabel.AccessibleDescription = resources.GetString("DirectIOLabel.AccessibleDescription");
   this.DirectIOLabel.AccessibleName = resources.GetString("DirectIOLabel.AccessibleName");
   this.DirectIOLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DirectIOLabel.Anchor")));
   this.DirectIOLabel.AutoSize = ((bool)(resources.GetObject("DirectIOLabel.AutoSize")));
   this.DirectIOLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DirectIOLabel.Dock")));
   this.DirectIOLabel.Enabled = ((bool)(resources.GetObject("DirectIOLabel.Enabled")));
   this.DirectIOLabel.Font = ((System.Drawing.Font)(resources.GetObject("DirectIOLabel.Font")));
   this.DirectIOLabel.Image = ((System.Drawing.Image)(resources.GetObject("DirectIOLabel.Image")));
   this.DirectIOLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DirectIOLabel.ImageAlign")));
   this.DirectIOLabel.ImageIndex = ((int)(resources.GetObject("DirectIOLabel.ImageIndex")));
   this.DirectIOLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DirectIOLabel.ImeMode")));
   this.DirectIOLabel.Location = ((System.Drawing.Point)(resources.GetObject("DirectIOLabel.Location")));
   this.DirectIOLabel.Name = "DirectIOLabel";
   this.DirectIOLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DirectIOLabel.RightToLeft")));
   this.DirectIOLabel.Size = ((System.Drawing.Size)(resources.GetObject("DirectIOLabel.Size")));
   this.DirectIOLabel.TabIndex = ((int)(resources.GetObject("DirectIOLabel.TabIndex")));
   this.DirectIOLabel.Text = resources.GetString("DirectIOLabel.Text");
   this.DirectIOLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DirectIOLabel.TextAlign")));
   this.DirectIOLabel.Visible = ((bool)(resources.GetObject("DirectIOLabel.Visible")));
   // 
   // DirectIOComboBox
   // 
   this.DirectIOComboBox.AccessibleDescription = resources.GetString("DirectIOComboBox.AccessibleDescription");
   this.DirectIOComboBox.AccessibleName = resources.GetString("DirectIOComboBox.AccessibleName");
   this.DirectIOComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DirectIOComboBox.Anchor")));
   this.DirectIOComboBox.AutoScroll = ((bool)(resources.GetObject("DirectIOComboBox.AutoScroll")));
   this.DirectIOComboBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("DirectIOComboBox.AutoScrollMargin")));
   this.DirectIOComboBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("DirectIOComboBox.AutoScrollMinSize")));
   this.DirectIOComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DirectIOComboBox.BackgroundImage")));
   this.DirectIOComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DirectIOComboBox.Dock")));
   this.DirectIOComboBox.Enabled = ((bool)(resources.GetObject("DirectIOComboBox.Enabled")));
   this.DirectIOComboBox.Font = ((System.Drawing.Font)(resources.GetObject("DirectIOComboBox.Font")));
   this.DirectIOComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DirectIOComboBox.ImeMode")));
   this.DirectIOComboBox.Location = ((System.Drawing.Point)(resources.GetObject("DirectIOComboBox.Location")));
   this.DirectIOComboBox.Name = "DirectIOComboBox";
   this.DirectIOComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DirectIOComboBox.RightToLeft")));
   this.DirectIOComboBox.Size = ((System.Drawing.Size)(resources.GetObject("DirectIOComboBox.Size")));
   this.DirectIOComboBox.TabIndex = ((int)(resources.GetObject("DirectIOComboBox.TabIndex")));
   this.DirectIOComboBox.Visible = ((bool)(resources.GetObject("DirectIOComboBox.Visible")));
   this.DirectIOComboBox.DefinitionChanged += new DefinitionChangeEventHandler(this.DirectIOComboBox_DefinitionChanged);
   // 
   // ResponseComboBox
   // 
   this.ResponseComboBox.AccessibleDescription = resources.GetString("ResponseComboBox.AccessibleDescription");
   this.ResponseComboBox.AccessibleName = resources.GetString("ResponseComboBox.AccessibleName");
   this.ResponseComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ResponseComboBox.Anchor")));
   this.ResponseComboBox.AutoScroll = ((bool)(resources.GetObject("ResponseComboBox.AutoScroll")));
   this.ResponseComboBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ResponseComboBox.AutoScrollMargin")));
   this.ResponseComboBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ResponseComboBox.AutoScrollMinSize")));
   this.ResponseComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ResponseComboBox.BackgroundImage")));
   this.ResponseComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ResponseComboBox.Dock")));
   this.ResponseComboBox.Enabled = ((bool)(resources.GetObject("ResponseComboBox.Enabled")));
   this.ResponseComboBox.Font = ((System.Drawing.Font)(resources.GetObject("ResponseComboBox.Font")));
   this.ResponseComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ResponseComboBox.ImeMode")));
   this.ResponseComboBox.Location = ((System.Drawing.Point)(resources.GetObject("ResponseComboBox.Location")));
   this.ResponseComboBox.Name = "ResponseComboBox";
   this.ResponseComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ResponseComboBox.RightToLeft")));
   this.ResponseComboBox.Size = ((System.Drawing.Size)(resources.GetObject("ResponseComboBox.Size")));
   this.ResponseComboBox.TabIndex = ((int)(resources.GetObject("ResponseComboBox.TabIndex")));
   this.ResponseComboBox.Visible = ((bool)(resources.GetObject("ResponseComboBox.Visible")));
   // 
   // SendCommandCheckBox
   // 
   this.SendCommandCheckBox.AccessibleDescription = resources.GetString("SendCommandCheckBox.AccessibleDescription");
   this.SendCommandCheckBox.AccessibleName = resources.GetString("SendCommandCheckBox.AccessibleName");
   this.SendCommandCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SendCommandCheckBox.Anchor")));
   this.SendCommandCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("SendCommandCheckBox.Appearance")));
   this.SendCommandCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SendCommandCheckBox.BackgroundImage")));
   this.SendCommandCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SendCommandCheckBox.CheckAlign")));
   this.SendCommandCheckBox.Checked = true;
   this.SendCommandCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
   this.SendCommandCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SendCommandCheckBox.Dock")));
   this.SendCommandCheckBox.Enabled = ((bool)(resources.GetObject("SendCommandCheckBox.Enabled")));
   this.SendCommandCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("SendCommandCheckBox.FlatStyle")));
   this.SendCommandCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("SendCommandCheckBox.Font")));
   this.SendCommandCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("SendCommandCheckBox.Image")));
   this.SendCommandCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SendCommandCheckBox.ImageAlign")));
   this.SendCommandCheckBox.ImageIndex = ((int)(resources.GetObject("SendCommandCheckBox.ImageIndex")));
   this.SendCommandCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SendCommandCheckBox.ImeMode")));
   this.SendCommandCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("SendCommandCheckBox.Location")));
   this.SendCommandCheckBox.Name = "SendCommandCheckBox";
   this.SendCommandCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SendCommandCheckBox.RightToLeft")));
   this.SendCommandCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("SendCommandCheckBox.Size")));
   this.SendCommandCheckBox.TabIndex = ((int)(resources.GetObject("SendCommandCheckBox.TabIndex")));
   this.SendCommandCheckBox.Text = resources.GetString("SendCommandCheckBox.Text");
   this.SendCommandCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SendCommandCheckBox.TextAlign")));
   this.SendCommandCheckBox.Visible = ((bool)(resources.GetObject("SendCommandCheckBox.Visible")));
   this.SendCommandCheckBox.CheckedChanged += new System.EventHandler(this.SendCommandCheckBox_CheckedChanged);
   // 
   // CommandTextBox
   // 
   this.CommandTextBox.AccessibleDescription = resources.GetString("CommandTextBox.AccessibleDescription");
   this.CommandTextBox.AccessibleName = resources.GetString("CommandTextBox.AccessibleName");
   this.CommandTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CommandTextBox.Anchor")));
   this.CommandTextBox.AutoSize = ((bool)(resources.GetObject("CommandTextBox.AutoSize")));
   this.CommandTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CommandTextBox.BackgroundImage")));
   this.CommandTextBox.CloseOnLeave = true;
   this.CommandTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CommandTextBox.Dock")));
   this.CommandTextBox.Enabled = ((bool)(resources.GetObject("CommandTextBox.Enabled")));
   this.CommandTextBox.Font = ((System.Drawing.Font)(resources.GetObject("CommandTextBox.Font")));
   this.CommandTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CommandTextBox.ImeMode")));
   this.CommandTextBox.Location = ((System.Drawing.Point)(resources.GetObject("CommandTextBox.Location")));
   this.CommandTextBox.MaxLength = ((int)(resources.GetObject("CommandTextBox.MaxLength")));
   this.CommandTextBox.Multiline = ((bool)(resources.GetObject("CommandTextBox.Multiline")));
   this.CommandTextBox.Name = "CommandTextBox";
   this.CommandTextBox.PasswordChar = ((char)(resources.GetObject("CommandTextBox.PasswordChar")));
   this.CommandTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CommandTextBox.RightToLeft")));
   this.CommandTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("CommandTextBox.ScrollBars")));
   this.CommandTextBox.Size = ((System.Drawing.Size)(resources.GetObject("CommandTextBox.Size")));
   this.CommandTextBox.TabIndex = ((int)(resources.GetObject("CommandTextBox.TabIndex")));
   this.CommandTextBox.Text = resources.GetString("CommandTextBox.Text");
   this.CommandTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("CommandTextBox.TextAlign")));
   this.CommandTextBox.Visible = ((bool)(resources.GetObject("CommandTextBox.Visible")));
   this.CommandTextBox.WordWrap = ((bool)(resources.GetObject("CommandTextBox.WordWrap")));
   this.CommandTextBox.TextChanged += new System.EventHandler(this.CommandTextBox_TextChanged);
   // 
   // SaveResponseCheckBox
   // 
   this.SaveResponseCheckBox.AccessibleDescription = resources.GetString("SaveResponseCheckBox.AccessibleDescription");
   this.SaveResponseCheckBox.AccessibleName = resources.GetString("SaveResponseCheckBox.AccessibleName");
   this.SaveResponseCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SaveResponseCheckBox.Anchor")));
   this.SaveResponseCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("SaveResponseCheckBox.Appearance")));
   this.SaveResponseCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SaveResponseCheckBox.BackgroundImage")));
   this.SaveResponseCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SaveResponseCheckBox.CheckAlign")));
   this.SaveResponseCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SaveResponseCheckBox.Dock")));
   this.SaveResponseCheckBox.Enabled = ((bool)(resources.GetObject("SaveResponseCheckBox.Enabled")));
   this.SaveResponseCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("SaveResponseCheckBox.FlatStyle")));
   this.SaveResponseCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("SaveResponseCheckBox.Font")));
   this.SaveResponseCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("SaveResponseCheckBox.Image")));
   this.SaveResponseCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SaveResponseCheckBox.ImageAlign")));
   this.SaveResponseCheckBox.ImageIndex = ((int)(resources.GetObject("SaveResponseCheckBox.ImageIndex")));
   this.SaveResponseCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SaveResponseCheckBox.ImeMode")));
   this.SaveResponseCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("SaveResponseCheckBox.Location")));
   this.SaveResponseCheckBox.Name = "SaveResponseCheckBox";
   this.SaveResponseCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SaveResponseCheckBox.RightToLeft")));
   this.SaveResponseCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("SaveResponseCheckBox.Size")));
   this.SaveResponseCheckBox.TabIndex = ((int)(resources.GetObject("SaveResponseCheckBox.TabIndex")));
   this.SaveResponseCheckBox.Text = resources.GetString("SaveResponseCheckBox.Text");
   this.SaveResponseCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SaveResponseCheckBox.TextAlign")));
   this.SaveResponseCheckBox.Visible = ((bool)(resources.GetObject("SaveResponseCheckBox.Visible")));
   this.SaveResponseCheckBox.CheckedChanged += new System.EventHandler(this.SaveResponseCheckBox_CheckedChanged);
   // 
   // DirectIOItemEditor
   // 
   this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
   this.AccessibleName = resources.GetString("$this.AccessibleName");
   this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
   this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
   this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
   this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
   this.Controls.Add(this.SendCommandCheckBox);
   this.Controls.Add(this.CommandTextBox);
   this.Controls.Add(this.DirectIOComboBox);
   this.Controls.Add(this.DirectIOLabel);
   this.Controls.Add(this.SaveResponseCheckBox);
   this.Controls.Add(this.ResponseComboBox);
   this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
   this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
   this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
   this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
   this.Name = "DirectIOItemEditor";
   this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
   this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
   this.Load += new System.EventHandler(this.DirectIOItemEditor_Load);
   this.Leave += new System.EventHandler(this.DirectIOItemEditor_Leave);
   this.Controls.SetChildIndex(this.ResponseComboBox, 0);
   this.Controls.SetChildIndex(this.SaveResponseCheckBox, 0);
   this.Controls.SetChildIndex(this.DirectIOLabel, 0);
   this.Controls.SetChildIndex(this.DirectIOComboBox, 0);
   this.Controls.SetChildIndex(this.CommandTextBox, 0);
   this.Controls.SetChildIndex(this.SendCommandCheckBox, 0);
   this.ResumeLayout(false);

		}
		#endregion

		#region control helper events

		private void DirectIOComboBox_DefinitionChanged(object sender, DefinitionChangeEventArgs data)
		{
			UpdateEnables ();
		}

		private void SendCommandCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateEnables ();

			// update the runtime wrapper value
			if ((bool)m_sendCommand.GetValue() != SendCommandCheckBox.Checked)
			{
				m_sendCommand.SetValue(SendCommandCheckBox.Checked);
			}
		}

		private void CommandTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// The comparison skips the write when the text already matches the stored value. A
			// SetValue exception is shown as an error on the text box, and a later successful
			// write clears it with an empty message.
			if (m_command.Text != CommandTextBox.Text)
			{
			    try
				{
					m_command.SetValue(CommandTextBox.Text);

					SetError(CommandTextBox, string.Empty);
				}
				catch (Exception ex)
				{
					SetError(CommandTextBox, ex);
				}
			}
			UpdateSummary();
		}

		private void SaveResponseCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateEnables ();

			// update the runtime wrapper value
			bool checkPoint = (bool)m_saveResponse.GetValue();
			if (checkPoint != SaveResponseCheckBox.Checked)
			{
				m_saveResponse.SetValue(SaveResponseCheckBox.Checked);
			}

			// Unchecking SaveResponse also drops the chosen response reference.
			if (!SaveResponseCheckBox.Checked)
			{
				m_response.SetValue(null);
			}
		}

		private void DirectIOItemEditor_Load(object sender, System.EventArgs e)
		{
			// With no item selected at load, the base class's creation method builds one at index
			// 0 for the content kind matched by the DirectIORuntime name.
			if (m_directIOItemDefinition == null)
			{
				base.CreateNewSelectedObject
					(
						SequenceHost.FindSequenceContentKindByRuntimeId(typeof(DirectIORuntime).FullName)
						, 0
					);
			}
		}

		private void DirectIOItemEditor_Leave(object sender, System.EventArgs e)
		{
			try
			{
				// The command text is written again on leaving, even if unchanged, and any failure
				// is reported on the text box.
				m_command.SetValue(this.CommandTextBox.Text);
			}
			catch (Exception ex)
			{
				SetError(CommandTextBox, ex);
			}

			// update response type id
			if (SaveResponseCheckBox.Checked && 
				Host != null && Host.Definition != null && Host.Definition.Builder != null)
			{
				// The response name is resolved to a type in the context of this item, and its
				// full name is stored only when it differs from the current ResponseTypeId.
				Type respType = Host.Definition.Builder.FindReferenceType(m_directIOItemDefinition, m_response.Text);
	
				if (respType != null && (m_responseTypeId.Text != respType.FullName))
					m_responseTypeId.SetValue(respType.FullName);
			}
		}

		#endregion
	
	}
}
