using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Editor that displays the definition and runtime status details of a sequence item.
	/// </summary>
	public class DetailsDisplayEditor : Editor
	{
		private System.Windows.Forms.TextBox DetailsTextBox;
		private SequenceItemDefinition m_item = null;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the DetailsDisplayEditor class.
		/// </summary>
		public DetailsDisplayEditor()
		{
			//
			// Required for Windows Form Designer support
			//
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

		#region Editor implementation
		/// <summary>
		/// Gets the HTML file that is used to format and display Help topics for the editor.
		/// </summary>
		/// <returns>A string indicating the file name of an .htm file. Returns string.Empty by default.</returns>
		public override string HelpHtm
		{
			get
			{
				// Only try/catch items have a help topic; every other item returns an empty
				// string.
				if (m_item != null && m_item.ContentKind != null &&
					m_item.ContentKind.HostObjectTypeId == typeof(TryCatchFlowControl).FullName)
				{
					return "Adding_a_Try_Catch_Statement.htm";
				}
				return string.Empty;
			}
		}
		/// <summary>
		/// Returns the default comment for an item in a definition.
		/// </summary>
		/// <param name="kind">The content kind of the item being tested for its comment.</param>
		/// <param name="forThisObject">The object that is being tested.</param>
		/// <returns>A string containing the default comment for the object given.</returns>
		public override string GetDefaultComment(SequenceContentKind kind, object forThisObject)
		{
			string result = base.GetDefaultComment (kind, forThisObject);
			return result;
		}
		/// <summary>
		/// Sends that data selected to the editor, and displays the result.
		/// </summary>
		public override object SelectedObject
		{
			get
			{
				return m_item;
			}
			set
			{
				base.SelectedObject = value;
				if (value == null)
				{
					m_item = null;
					return;
				}
				if (! (value is SequenceItemDefinition))
				{
					throw new ArgumentException("SelectedObject must be of type 'SequenceItemDefinition'");
				}
				m_item = value as SequenceItemDefinition;
				// A try/catch item without a type id is given the try/catch runtime type. This changes the
				// selected definition itself, not only the display.
				if ((m_item.TypeId == null || m_item.TypeId.Length == 0) &&
					m_item.ContentKind != null &&
					m_item.ContentKind.HostObjectTypeId == typeof(TryCatchFlowControl).FullName)
				{
					m_item.TypeId = typeof(TryCatchItemRuntime).FullName;
				}
				InitializeForm();
			}
		}
		/// <summary>
		/// Called by the formatter when the read only state has changed.
		/// </summary>
		public override void OnReadOnlyChanged()
		{
			base.OnReadOnlyChanged ();
			// Read-only changes re-run the enable logic so control state follows the editor.
			UpdateControlEnables();
		}
		#endregion

		private void InitializeForm()
		{
			UpdateDetails();
			UpdateControlEnables();
		}
		private void UpdateDetails()
		{
			StringBuilder sb = new StringBuilder();
			// The text box is multiline, and CRLF pairs separate the definition and runtime
			// sections.
			sb.Append("Definition Details:\r\n\r\n");
			if (m_item != null)
			{
				sb.Append(m_item.ToString());
			}
			else
			{
				sb.Append("No definition available.");
			}

			sb.Append("\r\n\r\n");
			sb.Append("Runtime Status Details:\r\n\r\n");
			// Items that have not run yet have no runtime, so a placeholder is shown.
			if (m_item != null && m_item.ItemRuntime != null)
			{
				sb.Append(m_item.ItemRuntime.ToString());
			}
			else
			{
				sb.Append("No runtime status available.");
			}
			DetailsTextBox.Text = sb.ToString();
		}
		/// <summary>
		/// There is nothing to toggle here, because the only control is a text box that is always
		/// read-only.
		/// </summary>
		private void UpdateControlEnables()
		{

		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DetailsDisplayEditor));
			this.DetailsTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// DetailsTextBox
			// 
			this.DetailsTextBox.AccessibleDescription = resources.GetString("DetailsTextBox.AccessibleDescription");
			this.DetailsTextBox.AccessibleName = resources.GetString("DetailsTextBox.AccessibleName");
			this.DetailsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DetailsTextBox.Anchor")));
			this.DetailsTextBox.AutoSize = ((bool)(resources.GetObject("DetailsTextBox.AutoSize")));
			this.DetailsTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DetailsTextBox.BackgroundImage")));
			this.DetailsTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DetailsTextBox.Dock")));
			this.DetailsTextBox.Enabled = ((bool)(resources.GetObject("DetailsTextBox.Enabled")));
			this.DetailsTextBox.Font = ((System.Drawing.Font)(resources.GetObject("DetailsTextBox.Font")));
			this.DetailsTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DetailsTextBox.ImeMode")));
			this.DetailsTextBox.Location = ((System.Drawing.Point)(resources.GetObject("DetailsTextBox.Location")));
			this.DetailsTextBox.MaxLength = ((int)(resources.GetObject("DetailsTextBox.MaxLength")));
			this.DetailsTextBox.Multiline = ((bool)(resources.GetObject("DetailsTextBox.Multiline")));
			this.DetailsTextBox.Name = "DetailsTextBox";
			this.DetailsTextBox.PasswordChar = ((char)(resources.GetObject("DetailsTextBox.PasswordChar")));
			this.DetailsTextBox.ReadOnly = true;
			this.DetailsTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DetailsTextBox.RightToLeft")));
			this.DetailsTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("DetailsTextBox.ScrollBars")));
			this.DetailsTextBox.Size = ((System.Drawing.Size)(resources.GetObject("DetailsTextBox.Size")));
			this.DetailsTextBox.TabIndex = ((int)(resources.GetObject("DetailsTextBox.TabIndex")));
			this.DetailsTextBox.Text = resources.GetString("DetailsTextBox.Text");
			this.DetailsTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("DetailsTextBox.TextAlign")));
			this.DetailsTextBox.Visible = ((bool)(resources.GetObject("DetailsTextBox.Visible")));
			this.DetailsTextBox.WordWrap = ((bool)(resources.GetObject("DetailsTextBox.WordWrap")));
			// 
			// DetailsDisplayEditor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.DetailsTextBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DetailsDisplayEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.DetailsTextBox, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
