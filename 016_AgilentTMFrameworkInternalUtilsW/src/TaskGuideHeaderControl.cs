namespace Agilent.TMFramework.InternalUtils.WinForms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// A user control that defines the header in the left side of the task guide dialog.
	/// </summary>
	internal class TaskGuideHeaderControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label m_label;
		private System.Windows.Forms.PictureBox m_underscorePictureBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// A constructor for the TaskGuideHeaderControl.
		/// </summary>
		internal TaskGuideHeaderControl()
		{
			InitializeComponent();

			// remove junk text that may be associated with the control
			this.Text = String.Empty;

			this.m_underscorePictureBox.Visible = true;

			// make sure the control doesn't get the tab focus
			this.TabStop = false;
		}

		/// <summary>
		/// A constructor for the TaskGuideHeaderControl.
		/// </summary>
		internal TaskGuideHeaderControl(HeaderType definition)
		{
			InitializeComponent();
			Define(definition);
		}

		/// <summary>
		/// Defines the control using an XML defintion from the task guide.
		/// </summary>
		/// <param name="definition">The XML defintion to create the control from.</param>
		internal void Define(HeaderType definition)
		{
			// remove junk text that may be associated with the control
			this.Text = String.Empty;

			if ( definition.HeaderText != null )
			{
				// A null HeaderText leaves the header empty, since the Text setter rejects null.
				this.Text = definition.HeaderText;
			}

			this.m_underscorePictureBox.Visible = true;

			// make sure the control doesn't get the tab focus
			this.TabStop = false;
		}

		/// <summary>
		/// Releases the resources used by the TaskGuideHeaderControl.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TaskGuideHeaderControl));
			this.m_label = new System.Windows.Forms.Label();
			this.m_underscorePictureBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// m_label
			// 
			this.m_label.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_label.Font = new System.Drawing.Font("Tahoma", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_label.Location = new System.Drawing.Point(0, 0);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(152, 23);
			this.m_label.TabIndex = 0;
			this.m_label.Text = "Example Header";
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_label.UseMnemonic = false;
			// 
			// m_underscorePictureBox
			// 
			this.m_underscorePictureBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_underscorePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("m_underscorePictureBox.Image")));
			this.m_underscorePictureBox.Location = new System.Drawing.Point(0, 20);
			this.m_underscorePictureBox.Name = "m_underscorePictureBox";
			this.m_underscorePictureBox.Size = new System.Drawing.Size(152, 4);
			this.m_underscorePictureBox.TabIndex = 1;
			this.m_underscorePictureBox.TabStop = false;
			// 
			// TaskGuideHeaderControl
			// 
			this.Controls.Add(this.m_underscorePictureBox);
			this.Controls.Add(this.m_label);
			this.Name = "TaskGuideHeaderControl";
			this.Size = new System.Drawing.Size(152, 24);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Sets the string to display as the header in the control.
		/// </summary>
		[Category("Appearance"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The text value displayed as the header")]
		public override string Text 
		{ 
			get 
			{
                // The header text lives in the inner label, not in the user control's own Text.
                return this.m_label.Text;
			} 
			set 
			{
				if ( value == null )
				{
					throw new ArgumentNullException("Text");
				}

				SetText(value);
			} 
		} // end Text

		/// <summary>
		/// Sets the font of the header text in the control.
		/// </summary>
		[Category("Appearance"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(typeof(System.Drawing.Font), "Tahoma, 9.25pt, style=Bold")]
		[Description("Selects the font of the text displayed in the label")]
		public override System.Drawing.Font Font 
		{ 
			get 
			{
                return this.m_label.Font;
			} 
			set 
			{
				this.m_label.Font = value;
				// must reset the text to get the control to resize
				SetText( this.Text );
			} 
		} // end Font
		
		private void SetText(string text)
		{
			// preserve control height
			int height = this.m_label.Height;

			// Setting Anchor clears the label's Dock of Top from the designer, so the Top
			// assignment below takes effect.
			m_label.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_label.AutoSize = true;

			m_label.Text = text;

			// Re-read after the text is set because AutoSize has resized the label. Top is a
			// quarter of that height and the control one and a half times it. A 16-pixel label
			// sits at 4 and the control becomes 24, which leaves the bottom 4 pixels for the
			// underline image docked there.
			height = this.m_label.Height;

			// figure out where to get the label to make the text look vertically centered in the control.
			this.m_label.Top = (int)(height*.25);

			// redo the control height
			this.Height = (int)( height * 1.5 );
		}


	} // end TaskGuideHeaderControl
} // end namespace
