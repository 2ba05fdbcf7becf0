/*
 * A results table dialog that hosts a ResultsTableViewer with preset columns. The constructor
 * records the designed size and registers the columns, and OnLoad restores that size. The close
 * button and the window's close box both hide the form instead of closing it, so the same instance
 * and its viewer can be shown again. Only Close(true) lets a close actually go through.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsVisualization
{
	internal class ResultsControlTableDialog : Form
	{ 
		#region Fields
		/// <summary>
		/// Holds the size read just after InitializeComponent, which OnLoad reapplies.
		/// </summary>
		private int m_height;
		private int m_width;
		/// <summary>
		/// While true, OnClosing cancels every close; only Close(true) sets it to false.
		/// </summary>
		private bool m_hide;		
		private Button m_closeButton;
		private ResultsTableViewer m_viewer;
		private Container components = null;
		#endregion

		#region Constructors & Destructor
		public ResultsControlTableDialog()
		{
			InitializeComponent();

            m_height = base.Height;
			m_width = base.Width;
			m_hide = true;

            this.m_viewer.Preferences.Add("Use", "Use", 30, true);
            this.m_viewer.Preferences.Add("Time", "Time", 60, true, HorizontalAlignment.Right, "mm:ss.fff", "" );
            this.m_viewer.Preferences.Add("Name", "Measurement Name", 80, true);
            this.m_viewer.Preferences.Add("Value", "Measurement Value", 120, true);
            this.m_viewer.Preferences.Add("Condition", "Condition", 40, false);
            this.m_viewer.Preferences.Add("Limits", "Limits Summary", 180, false);
            this.m_viewer.Preferences.Add("Limits.Minimum", "Minimum", 120, true, HorizontalAlignment.Left, true, true );
            this.m_viewer.Preferences.Add("Limits.Maximum", "Maximum", 120, true, HorizontalAlignment.Left, true, true );
            this.m_viewer.Preferences.Add("Limits.Comparison", "Kind", 80, false, HorizontalAlignment.Left, "", "{0:g}");            
            this.m_viewer.Preferences.Add("Limits.Judgment", "Status", 60, true, HorizontalAlignment.Right );
		}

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
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsControlTableDialog));
            this.m_closeButton = new System.Windows.Forms.Button();
            this.m_viewer = new Agilent.TMFramework.ResultsVisualization.ResultsTableViewer();
            this.SuspendLayout();
            // 
            // m_closeButton
            // 
            this.m_closeButton.AccessibleDescription = resources.GetString("m_closeButton.AccessibleDescription");
            this.m_closeButton.AccessibleName = resources.GetString("m_closeButton.AccessibleName");
            this.m_closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_closeButton.Anchor")));
            this.m_closeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_closeButton.BackgroundImage")));
            this.m_closeButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_closeButton.Dock")));
            this.m_closeButton.Enabled = ((bool)(resources.GetObject("m_closeButton.Enabled")));
            this.m_closeButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_closeButton.FlatStyle")));
            this.m_closeButton.Font = ((System.Drawing.Font)(resources.GetObject("m_closeButton.Font")));
            this.m_closeButton.Image = ((System.Drawing.Image)(resources.GetObject("m_closeButton.Image")));
            this.m_closeButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_closeButton.ImageAlign")));
            this.m_closeButton.ImageIndex = ((int)(resources.GetObject("m_closeButton.ImageIndex")));
            this.m_closeButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_closeButton.ImeMode")));
            this.m_closeButton.Location = ((System.Drawing.Point)(resources.GetObject("m_closeButton.Location")));
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_closeButton.RightToLeft")));
            this.m_closeButton.Size = ((System.Drawing.Size)(resources.GetObject("m_closeButton.Size")));
            this.m_closeButton.TabIndex = ((int)(resources.GetObject("m_closeButton.TabIndex")));
            this.m_closeButton.Text = resources.GetString("m_closeButton.Text");
            this.m_closeButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_closeButton.TextAlign")));
            this.m_closeButton.Visible = ((bool)(resources.GetObject("m_closeButton.Visible")));
            this.m_closeButton.Click += new System.EventHandler(this.Close_Click);
            // 
            // m_viewer
            // 
            this.m_viewer.AccessibleDescription = resources.GetString("m_viewer.AccessibleDescription");
            this.m_viewer.AccessibleName = resources.GetString("m_viewer.AccessibleName");
            this.m_viewer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_viewer.Anchor")));
            this.m_viewer.AutoScroll = ((bool)(resources.GetObject("m_viewer.AutoScroll")));
            this.m_viewer.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_viewer.AutoScrollMargin")));
            this.m_viewer.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_viewer.AutoScrollMinSize")));
            this.m_viewer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_viewer.BackgroundImage")));
            this.m_viewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_viewer.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_viewer.CaptionVisible = false;
            this.m_viewer.DefaultExportFile = "";
            this.m_viewer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_viewer.Dock")));
            this.m_viewer.Enabled = ((bool)(resources.GetObject("m_viewer.Enabled")));
            this.m_viewer.Font = ((System.Drawing.Font)(resources.GetObject("m_viewer.Font")));
            this.m_viewer.GridFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_viewer.HeaderButtonsFlat = true;
            this.m_viewer.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_viewer.HeadersFlat = true;
            this.m_viewer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_viewer.ImeMode")));
            this.m_viewer.Location = ((System.Drawing.Point)(resources.GetObject("m_viewer.Location")));
            this.m_viewer.Name = "m_viewer";
            this.m_viewer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_viewer.RightToLeft")));
            this.m_viewer.Size = ((System.Drawing.Size)(resources.GetObject("m_viewer.Size")));
            this.m_viewer.TabIndex = ((int)(resources.GetObject("m_viewer.TabIndex")));
            this.m_viewer.ToolBarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_viewer.Visible = ((bool)(resources.GetObject("m_viewer.Visible")));
            // 
            // ResultsControlTableDialog
            // 
            this.AcceptButton = this.m_closeButton;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.m_viewer);
            this.Controls.Add(this.m_closeButton);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "ResultsControlTableDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		/// <summary>
		/// Gives callers the hosted viewer so they can fill or configure it.
		/// </summary>
		public ResultsTableViewer ResultsTableViewer
		{
			get
			{
				return m_viewer;
			}
		}
		#endregion

		#region Event Handling Methods
		private void Close_Click(object sender, EventArgs e)
		{
			Hide();
		}

		protected override void OnLoad( EventArgs e )
		{
			// Restores the size recorded at construction before the base load runs.
			Height = m_height;
			Width = m_width;
			
			base.OnLoad( e );
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The form is hidden on every close, and the close is then cancelled while m_hide is
			// true.
			Hide();

			if( m_hide )
			{
				e.Cancel = true;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Close(false) does nothing; Close(true) clears m_hide first, so OnClosing no longer
		/// cancels and the form really closes.
		/// </summary>
		internal void Close( bool dispose )
		{
			if( dispose )
			{
				m_hide = false;
				Close();
			}
		}
		#endregion
	}
}
