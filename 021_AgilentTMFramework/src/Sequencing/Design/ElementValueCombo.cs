/*
 * Wraps a TypingTextBox and a drop-arrow button so one ElementValue can be edited as text. Text in
 * the box is pushed into the element on every change without a dialog, and again with an error
 * dialog when focus leaves the control. The control subscribes to the element's DefinitionChanged,
 * so outside edits flow back into the box and are relayed to this control's own subscribers. Two
 * flags stop these two directions from feeding into each other while the control itself writes
 * TypeId or Text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Agilent.TMFramework;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// User control for IntelliSense-style editing of an ElementValue.
	/// </summary>
	public class ElementValueCombo : System.Windows.Forms.UserControl
	{
		private TypingTextBox ValueTextBox;
		private System.Windows.Forms.Button DropButton;

		private const int ImageIndexDropArrow = 0;

		/// <summary>
		/// The element being edited; the ElementValue setter moves the DefinitionChanged
		/// subscription to whichever element is assigned here.
		/// </summary>
		private ElementValue m_elementValue;
		private bool m_allowTypeChanges = false;
		/// <summary>
		/// TypeId last seen on the element, compared in DefinitionChangedEventHandler to tell a
		/// type change from other definition changes.
		/// </summary>
		private string m_elementTypeId = string.Empty;
		private System.Windows.Forms.ImageList m_typeImageList = null;
		private TypingTextBox.TypingState m_typingState;
		private SequenceHost m_host;

		private System.ComponentModel.Container components = null;

		public ElementValueCombo()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ElementValueCombo));
			this.ValueTextBox = new Agilent.TMFramework.Sequencing.Design.TypingTextBox();
			this.DropButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ValueTextBox
			// 
			this.ValueTextBox.AccessibleDescription = resources.GetString("ValueTextBox.AccessibleDescription");
			this.ValueTextBox.AccessibleName = resources.GetString("ValueTextBox.AccessibleName");
			this.ValueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ValueTextBox.Anchor")));
			this.ValueTextBox.AutoSize = ((bool)(resources.GetObject("ValueTextBox.AutoSize")));
			this.ValueTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ValueTextBox.BackgroundImage")));
			this.ValueTextBox.CloseOnLeave = true;
			this.ValueTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ValueTextBox.Dock")));
			this.ValueTextBox.Enabled = ((bool)(resources.GetObject("ValueTextBox.Enabled")));
			this.ValueTextBox.Font = ((System.Drawing.Font)(resources.GetObject("ValueTextBox.Font")));
			this.ValueTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ValueTextBox.ImeMode")));
			this.ValueTextBox.Location = ((System.Drawing.Point)(resources.GetObject("ValueTextBox.Location")));
			this.ValueTextBox.MaxLength = ((int)(resources.GetObject("ValueTextBox.MaxLength")));
			this.ValueTextBox.Multiline = ((bool)(resources.GetObject("ValueTextBox.Multiline")));
			this.ValueTextBox.Name = "ValueTextBox";
			this.ValueTextBox.PasswordChar = ((char)(resources.GetObject("ValueTextBox.PasswordChar")));
			this.ValueTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ValueTextBox.RightToLeft")));
			this.ValueTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("ValueTextBox.ScrollBars")));
			this.ValueTextBox.SingleReference = true;
			this.ValueTextBox.Size = ((System.Drawing.Size)(resources.GetObject("ValueTextBox.Size")));
			this.ValueTextBox.TabIndex = ((int)(resources.GetObject("ValueTextBox.TabIndex")));
			this.ValueTextBox.Text = resources.GetString("ValueTextBox.Text");
			this.ValueTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ValueTextBox.TextAlign")));
			this.ValueTextBox.Visible = ((bool)(resources.GetObject("ValueTextBox.Visible")));
			this.ValueTextBox.WordWrap = ((bool)(resources.GetObject("ValueTextBox.WordWrap")));
			this.ValueTextBox.InsertingSymbol += new Agilent.TMFramework.Sequencing.Design.TypingTextBox.InsertingSymbolEventHandler(this.ValueTextBox_InsertingSymbol);
			this.ValueTextBox.TypingStateChanging += new Agilent.TMFramework.Sequencing.Design.TypingTextBox.TypingStateChangingEventHandler(this.ValueTextBox_TypingStateChanging);
			this.ValueTextBox.TextChanged += new System.EventHandler(this.ValueTextBox_TextChanged);
			this.ValueTextBox.DisplayingAlternates += new Agilent.TMFramework.Sequencing.Design.TypingTextBox.DisplayingAlternatesEventHandler(this.ValueTextBox_DisplayingAlternates);
			// 
			// DropButton
			// 
			this.DropButton.AccessibleDescription = resources.GetString("DropButton.AccessibleDescription");
			this.DropButton.AccessibleName = resources.GetString("DropButton.AccessibleName");
			this.DropButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DropButton.Anchor")));
			this.DropButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DropButton.BackgroundImage")));
			this.DropButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DropButton.Dock")));
			this.DropButton.Enabled = ((bool)(resources.GetObject("DropButton.Enabled")));
			this.DropButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("DropButton.FlatStyle")));
			this.DropButton.Font = ((System.Drawing.Font)(resources.GetObject("DropButton.Font")));
			this.DropButton.Image = ((System.Drawing.Image)(resources.GetObject("DropButton.Image")));
			this.DropButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DropButton.ImageAlign")));
			this.DropButton.ImageIndex = ((int)(resources.GetObject("DropButton.ImageIndex")));
			this.DropButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DropButton.ImeMode")));
			this.DropButton.Location = ((System.Drawing.Point)(resources.GetObject("DropButton.Location")));
			this.DropButton.Name = "DropButton";
			this.DropButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DropButton.RightToLeft")));
			this.DropButton.Size = ((System.Drawing.Size)(resources.GetObject("DropButton.Size")));
			this.DropButton.TabIndex = ((int)(resources.GetObject("DropButton.TabIndex")));
			this.DropButton.Text = resources.GetString("DropButton.Text");
			this.DropButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("DropButton.TextAlign")));
			this.DropButton.Visible = ((bool)(resources.GetObject("DropButton.Visible")));
			this.DropButton.Click += new System.EventHandler(this.DropButton_Click);
			// 
			// ElementValueCombo
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.DropButton);
			this.Controls.Add(this.ValueTextBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ElementValueCombo";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ElementValueCombo_Load);
			this.SizeChanged += new System.EventHandler(this.ElementValueCombo_SizeChanged);
			this.Leave += new System.EventHandler(this.ElementValueCombo_Leave);
			this.ResumeLayout(false);

		}
		#endregion

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public ElementValue ElementValue 
		{
			get 
			{
				return m_elementValue;
			}
			set 
			{
				if (m_elementValue == value)
					return;
			
				// Unsubscribing before the swap keeps the old element from still pushing its
				// changes into this control.
				if (m_elementValue != null) 
					m_elementValue.DefinitionChanged -= new DefinitionChangeEventHandler(DefinitionChangedEventHandler);
				m_elementValue = value;
				if (m_elementValue == null) 
				{
					ValueTextBox.Text = string.Empty;
					ValueTextBox.ParentDefinition = null;
				} 
				else 
				{
					ValueTextBox.ParentDefinition = m_elementValue;
					// Recorded before subscribing, so the first DefinitionChanged compares against
					// the new element's type rather than the previous one's.
					m_elementTypeId = m_elementValue.TypeId;
					// The TextChanged this raises calls SetValueFromText with text equal to the
					// element's own Text, which returns early without writing back.
					ValueTextBox.Text = m_elementValue.Text;
					m_elementValue.DefinitionChanged += new DefinitionChangeEventHandler(DefinitionChangedEventHandler);
				}
				// clear error bar
				SetError(null);
			}
		}

		[
		DefaultValue(false)
		]
		public bool AllowTypeChanges 
		{
			get 
			{
				return m_allowTypeChanges;
			}
			set 
			{
				m_allowTypeChanges = value;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public SequenceHost Host 
		{
			get 
			{
				return m_host;
			}
			set 
			{
				m_host = value;
			}
		}

		/// <summary>
		/// Builds a one-image list for the drop button from an embedded bitmap named under this
		/// type's namespace plus .Images., so index 0 is the arrow.
		/// </summary>
		private void BuildImageList()
		{	
			m_typeImageList = new ImageList();
			m_typeImageList.TransparentColor = Color.FromArgb(255, 255, 255);
			m_typeImageList.ColorDepth = ColorDepth.Depth24Bit;

			string imagePath = this.GetType().Namespace + ".Images.";
			m_typeImageList.Images.Add(GetBitmap(imagePath + "DropArrow.bmp"));
		}

		private Bitmap GetBitmap(string imageResourceName)
		{
			if (imageResourceName == string.Empty)
				return null;
			Stream stream = this.GetType().Module.Assembly.GetManifestResourceStream(imageResourceName);
			if (stream == null)
				return null;
			return new Bitmap(stream);
		}

		private SequenceDefinitionBuilder GetBuilder()
		{
			// give preference to ElementValue, which knows what DLL its custom types
			// came from.
			if (m_elementValue != null && m_elementValue.Builder != null)
				return m_elementValue.Builder;
			// Falls back to the host definition's builder when the element has none, and returns
			// null when neither is available.
			if (Host != null && Host.Definition != null)
				return Host.Definition.Builder;
			return null;
		}

		private Type GetValueType()
		{
			if (m_elementValue == null)
				return null;

			// look up built-in type
			Type valueType = SequenceDefinition.GetType(m_elementValue.TypeId);
			// look up custom type
			if (valueType == null && GetBuilder() != null)
			{
				try
				{
					valueType = GetBuilder().GetType(m_elementValue.TypeId);
				}
				catch (Exception exception)
				{
					// ignore any error here -- it could simply be a type id
					// string in the wrong format
					if (exception != null)
						valueType = null;
				}
			}

			return valueType;
		}

		/// <summary>
		/// Assign the textbox content to the associated ElementValue
		/// </summary>
		private bool SetValueFromText(string text, bool doErrorsDialog)
		{
			bool ok = true;

			if (m_elementValue != null)
			{
				string oldText = m_elementValue.Text;
				// Unchanged text succeeds at once; this also absorbs the echo from the revert
				// below and from the ElementValue setter.
				if(oldText == text)
					return ok;

				// Clearing the box on a string literal leaves the element's text untouched and
				// still reports success.
				if (text == string.Empty && m_elementValue.Kind == TextKind.StringLiteral)
					return ok;

				// if allowed to change the element value type, then change it
				// if the new text represents a different type reference
				if (m_allowTypeChanges && ElementValue.IsReference(text))
				{
					SequenceDefinitionBuilder builder = GetBuilder();
					Type newType = builder != null ? builder.FindReferenceType(m_elementValue, text) : null;
					if (newType != null && newType.FullName != m_elementValue.TypeId)
					{
						// The flag makes DefinitionChangedEventHandler return at once, so this
						// TypeId change does not run its validation, which could reset the value
						// to null before the new text is set.
						m_ignoreDefinitionChange = true;
						m_elementValue.TypeId = newType.FullName;
						m_ignoreDefinitionChange = false;
					}
				}

				try
				{
					// While set, DefinitionChangedEventHandler leaves the text box alone, so
					// assigning Text does not overwrite what the user is typing.
					m_settingTextValue = true;
					m_elementValue.Text = text;
					SetError(null);
				}
				catch (Exception exception)
				{
					// Only the Leave path shows the dialog and reverts the box to the element's
					// current text; the keystroke path just returns false.
					if (doErrorsDialog)
					{
						MessageBox.Show(this, SR.GetString("ValueErrorDialogMessage", exception.Message), SR.GetString("ErrorValueTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						ValueTextBox.Text = m_elementValue.Text;
					}
					ok = false;
				}
				finally
				{
					m_settingTextValue = false;
				}
			}

			return ok;
		}

		private void SetError(Exception exception)
		{
			// search up for the nearest Editor parent
			Control owner = this.Parent;
			// Walks up the parent chain to the nearest Editor, which receives both errors and null
			// clears.
			while (owner != null && ! (owner is Editor))
				owner = owner.Parent;

			if (owner is Editor)
				((Editor)owner).SetError(this, exception);
			else
			{
				// Without an Editor, a null exception does nothing; otherwise each inner
				// exception's message goes on its own line, so an outer A wrapping B shows A, then
				// B.
				if (exception != null)
				{
					string text = exception.Message;
					exception = exception.InnerException;
					while (exception != null)
					{
						text += "\r\n" + exception.Message;
						exception = exception.InnerException;
					}
					MessageBox.Show(this, text);
				}
			}
		}

		private DefinitionChangeEventHandler m_definitionChanged;
		public event DefinitionChangeEventHandler DefinitionChanged 
		{
			add { m_definitionChanged += value; }
			remove { m_definitionChanged -= value; }
		}
		public void DefinitionChangedEventHandler(object sender, DefinitionChangeEventArgs e)
		{
			if (m_ignoreDefinitionChange)
				return;
			// Held for the whole handler, so the SetValue calls and text assignment below, if they
			// raise DefinitionChanged again, return immediately.
			m_ignoreDefinitionChange = true;

			// Only a TypeId change since the last call clears the value, and only when Validate
			// reports a problem or throws.
			if (m_elementValue != null && m_elementTypeId != m_elementValue.TypeId) 
			{
				m_elementTypeId = m_elementValue.TypeId;
				// validate, but don't return the value since
				// we don't want the edit control text to become
				// out of sync with the contents.
				try 
				{
					if (m_elementValue.Validate() != null)
						m_elementValue.SetValue(null);
				} 
				catch 
				{
					m_elementValue.SetValue(null);
				}
			}

			// Copies outside edits into the box unless the change came from SetValueFromText
			// writing Text itself.
			if (m_elementValue != null && ValueTextBox.Text != m_elementValue.Text && ! m_settingTextValue)
				ValueTextBox.Text = m_elementValue.Text;

			if (m_definitionChanged!=null)
				m_definitionChanged(sender, e);

			m_ignoreDefinitionChange = false;
		}

		private bool m_ignoreDefinitionChange = false;
		private bool m_settingTextValue = false;

		/// <summary>
		/// Runs on load: attaches the arrow image, sets CloseOnLeave to false over the true set in
		/// InitializeComponent, and sizes the drop-down to the control's width.
		/// </summary>
		private void ElementValueCombo_Load(object sender, System.EventArgs e)
		{
			BuildImageList();
			DropButton.ImageList = m_typeImageList;
			DropButton.ImageIndex = ImageIndexDropArrow;
			ValueTextBox.CloseOnLeave = false;
			ValueTextBox.SingleReference = true;
			ValueTextBox.DropDownWidth = this.Width;
		}

		private void DropButton_Click(object sender, System.EventArgs e)
		{
			// In the Text state the button opens the list and selects all text so typing replaces
			// it; in any other state it closes the list.
			if (m_typingState == TypingTextBox.TypingState.Text)
			{
				ValueTextBox.DroppedDown = true;
				ValueTextBox.SelectionStart = 0;
				ValueTextBox.SelectionLength = ValueTextBox.Text.Length;
			}
			else
			{
				ValueTextBox.DroppedDown = false;
			}
			ValueTextBox.Focus();
		}

		private void ValueTextBox_TypingStateChanging(object sender, TypingTextBox.TypingStateChangingEventArgs e)
		{
			// track the typing state so that we can reopen the list
			// if the user wants at a later time.
			m_typingState = e.NewState;
		}

		public event TypingTextBox.InsertingSymbolEventHandler InsertingSymbol;
		private void ValueTextBox_InsertingSymbol(object sender, TypingTextBox.InsertingSymbolEventArgs e)
		{
			// pass this event up
			if (InsertingSymbol != null)
				InsertingSymbol(this, e);
		}

		public event TypingTextBox.DisplayingAlternatesEventHandler DisplayingAlternates;
		private void ValueTextBox_DisplayingAlternates(object sender, TypingTextBox.DisplayingAlternatesEventArgs e)
		{
			// for NamedValue with collections of alternates
			if (DisplayingAlternates != null)
				DisplayingAlternates(this, e);
		}

		/// <summary>
		/// Commits every edit silently; a failing text is only reported when Leave retries it with
		/// the dialog.
		/// </summary>
		private void ValueTextBox_TextChanged(object sender, System.EventArgs e)
		{
			SetValueFromText(ValueTextBox.Text, false);
		}

		private void ElementValueCombo_Leave(object sender, System.EventArgs e)
		{
			ValueTextBox.DroppedDown = false;
			SetValueFromText(ValueTextBox.Text, true);
		}

		private void ElementValueCombo_SizeChanged(object sender, System.EventArgs e)
		{
			if (ValueTextBox.DropDownWidth != this.Width)
				ValueTextBox.DropDownWidth = this.Width;
		}
	}

}
