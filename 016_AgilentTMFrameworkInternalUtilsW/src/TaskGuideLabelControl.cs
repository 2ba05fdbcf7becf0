namespace Agilent.TMFramework.InternalUtils.WinForms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// A label class for the task guide function
	/// </summary>
	internal class TaskGuideLabelControl : System.Windows.Forms.Label
	{
		int m_autoWidth = 0;
		int m_autoHeight = 0;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// A constructor for the TaskGuideLabelControl.
		/// </summary>
		internal TaskGuideLabelControl()
		{
			InitializeComponent();
			this.BackColor = System.Drawing.Color.Transparent;

			// Takes the control's current size after InitializeComponent, replacing the values
			// SetText recorded.
			m_autoWidth = this.Width;
			m_autoHeight = this.Height;
		}

		/// <summary>
		/// A constructor for the TaskGuideLabelControl.
		/// </summary>
		/// <param name="definition">The definition to create the control from.</param>
		internal TaskGuideLabelControl(LabelType definition)
		{
			InitializeComponent();
			Define(definition);
		}

		/// <summary>
		/// Defines the TaskGuideLabelControl using an XML defintion from the task guide.
		/// </summary>
		/// <param name="definition">The XML defintion to create the control from.</param>
		internal void Define(LabelType definition)
		{
			// remove junk text that may be associated with the control
			this.BackColor = System.Drawing.Color.Transparent;
			this.Text = String.Empty;

			if ( definition.LabelText != null )
			{
				// A null LabelText leaves the label empty, since the Text setter rejects null.
				this.Text = definition.LabelText;
			}
		}
		/// <summary>
		/// Releases the resources used by the TaskGuideLabelControl.
		/// </summary>
		/// <param name="disposing"></param>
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
			this.Text = "Example Label";
		}
		#endregion

		/// <summary>
		/// Sets the string to display as the label in the control.
		/// </summary>
		[Category("Appearance"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The text value displayed as the label")]
		public override string Text 
		{ 
			get 
			{
				return base.Text;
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
		/// Sets the font of the label text in the control.
		/// </summary>
		[Category("Appearance"),Browsable(true),DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(typeof(System.Drawing.Font), "Tahoma, 8.25pt")]
		[Description("Selects the font of the text displayed in the label")]
		public override System.Drawing.Font Font 
		{ 
			get 
			{
				return base.Font;
			} 
			set 
			{
				base.Font = value;
				// must reset the text to get the control to resize
				SetText( this.Text );
			} 
		} // end Font

		/// <summary>
		/// A read only automatically calculated value that gives the recommended height to use
		/// based on the current width of the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
		public int RecommendedHeight
		{
			// A zero or negative width returns the one-line height, which also keeps the division
			// below from dividing by zero.
			get
			{
				// if the width is not positive, return the normal height so it won't cause problems
				if ( this.Width <= 0 )
					return m_autoHeight;
				// otherwise, calculate the idealized height
				int lines = m_autoWidth / this.Width + 1;
				// This assumes the measured one-line width wraps evenly into the current width.
				// Example: measured 300 x 13 at width 120 gives 300/120 + 1 = 3 lines and 3*13 + 5
				// = 44.
				return m_autoHeight * lines + (int)(m_autoHeight * 0.4);
			}
		}

		private void SetText(string text)
		{
			// preserve the current anchor value
			AnchorStyles anchor = this.Anchor;
			bool originalAutoSize = this.AutoSize;
			int origW = this.Width;
			int origH = this.Height;

			// With AutoSize on, the label takes its unwrapped one-line size, which
			// RecommendedHeight uses. The earlier AutoSize, size and anchor are then put back so
			// the layout is unchanged.
			this.AutoSize = true;
			this.Anchor = AnchorStyles.Top | AnchorStyles.Left;

			base.Text = text;

			// Record bounds
			m_autoWidth = this.Width;
			m_autoHeight = this.Height;

			// put these back
			this.AutoSize = originalAutoSize;
			this.Width = origW;
			this.Height = origH;
			this.Anchor = anchor;
		}
	}
} // end namespace
