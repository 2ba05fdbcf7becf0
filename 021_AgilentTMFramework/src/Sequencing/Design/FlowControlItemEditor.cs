/*
 * Windows Forms editor that shows a PropertyGrid bound to the selected flow control item's
 * Properties list rather than to the item itself. An empty list turns the grid's background to the
 * control colour, and read-only mode disables the grid. The help page is chosen from the host
 * object type of the selected definition's content kind.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Editor for a <see cref="FlowControlItemDefinition"/>.
	/// </summary>
	public class FlowControlItemEditor : Editor
	{
		private PropertyGrid m_propertyGrid;
		private System.ComponentModel.Container components = null;
		#region FlowControlItemDefinition SelectedObject

		private FlowControlItemDefinition m_flowControlItemDefinition = null;

		/// <summary>
		/// The object that this editor shall edit.
		/// </summary>
		public override object SelectedObject
		{
			get
			{
				return m_flowControlItemDefinition;
			}
			set
			{
				base.SelectedObject = value;
				// Any other object type leaves the field null and the grid keeps its previous
				// selection.
				m_flowControlItemDefinition = value as FlowControlItemDefinition;

				if (m_flowControlItemDefinition != null)
				{
					// Properties must not be null here, because its Count is read directly on the
					// next line.
					m_propertyGrid.SelectedObject = m_flowControlItemDefinition.Properties;

					// The Control colour marks a list with nothing to edit; the Window colour is
					// restored otherwise.
					if (m_flowControlItemDefinition.Properties.Count == 0)
						m_propertyGrid.ViewBackColor = SystemColors.Control;
					else
						m_propertyGrid.ViewBackColor = SystemColors.Window;
				}
			}
		}

		#endregion

		#region User Interface

		/// <summary>
		/// Construct a new <see cref="FlowControlItemEditor"/> instance.
		/// </summary>
		public FlowControlItemEditor()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FlowControlItemEditor));
			this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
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
			// FlowControlItemEditor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_propertyGrid);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "FlowControlItemEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.m_propertyGrid, 0);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The name of the HTML file that will be displayed if the user asks for help.
		/// </summary>
		public override string HelpHtm
		{
			get
			{
				if (this.SelectedObject is NamedDefinition)
				{
					string hostObjectTypeId = string.Empty;
					SequenceContentKind kind = ((NamedDefinition)this.SelectedObject).ContentKind;

					// With no content kind the id stays empty, none of the comparisons match, and
					// the getter returns an empty string.
					if (kind != null)
						hostObjectTypeId = kind.HostObjectTypeId;

					// Matched on the full type name of the host object, so only these three flow
					// control types have a help page.
					if (hostObjectTypeId == typeof(ForLoopFlowControl).FullName)
					{
						return "Adding_a_For_Loop.htm";
					}
					else if(hostObjectTypeId == typeof(IfThenFlowControl).FullName)
					{
						return "Adding_an_If_Then_Else_Statement.htm";
					}
					else if(hostObjectTypeId == typeof(SerialFlowControl).FullName)
					{
						return "Creating_and_Using_a_Group.htm";
					}

				}

				return string.Empty;
			}
		}

		/// <summary>
		/// Retrieves a default comment for the specified <see cref="SequenceContentKind"/>.
		/// </summary>
		/// <param name="kind">The kind of sequence content.</param>
		/// <param name="forThisObject">The sequence content for which to retrieve a default comment.</param>
		/// <returns>The default comment to be used in the sequence.</returns>
		public override string GetDefaultComment(SequenceContentKind kind, object forThisObject)
		{
			string defaultComment = base.GetDefaultComment(kind, forThisObject);
			return defaultComment;
		}



		/// <summary>
		/// When invoked, causes the editor to become readonly.
		/// </summary>
		public override void OnReadOnlyChanged()
		{
			base.OnReadOnlyChanged();
			// The grid is disabled rather than set read-only, and Invalidate repaints it in its
			// new state.
			this.m_propertyGrid.Enabled = !this.ReadOnly;
			this.m_propertyGrid.Invalidate();
		}
		#endregion
	}
}
