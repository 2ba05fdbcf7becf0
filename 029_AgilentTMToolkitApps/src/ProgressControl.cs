/*
 * A user control that shows a title label, a progress bar and a read-only text box; their layout
 * and look are loaded from the control's resources in InitializeComponent. Callers set Title and
 * push updates through UpdateProgress, whose signature matches UpdateProgressDelegate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Collections.Generic;


namespace Agilent.TMToolkit.Apps
{
	public delegate void UpdateProgressDelegate(string text, int percentComplete);

	internal class ProgressControl : System.Windows.Forms.UserControl
	{
		private ProgressBar m_progressBar;
		private Label m_titleLabel;
		private TextBox m_textBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ProgressControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		// Overrides dispose so it can clean up the component list.
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		public string Title
		{
			get
			{
				return m_titleLabel.Text;
			}

			set
			{
				// A null title is stored as an empty string, so the getter never returns null.
				m_titleLabel.Text = value == null ? string.Empty : value;
			}
		}

        public void UpdateProgress(string text, int percentComplete)
        {
            // The value goes straight to the progress bar, which throws if it falls outside the
            // bar's Minimum to Maximum range.
            m_progressBar.Value = percentComplete;
            m_textBox.Text = text;
        }

		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProgressControl));
            this.m_progressBar = new System.Windows.Forms.ProgressBar();
            this.m_titleLabel = new System.Windows.Forms.Label();
            this.m_textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.AccessibleDescription = ((string)(resources.GetObject("m_progressBar.AccessibleDescription")));
            this.m_progressBar.AccessibleName = ((string)(resources.GetObject("m_progressBar.AccessibleName")));
            this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_progressBar.Anchor")));
            this.m_progressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_progressBar.BackgroundImage")));
            this.m_progressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_progressBar.Dock")));
            this.m_progressBar.Enabled = ((bool)(resources.GetObject("m_progressBar.Enabled")));
            this.m_progressBar.Font = ((System.Drawing.Font)(resources.GetObject("m_progressBar.Font")));
            this.m_progressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_progressBar.ImeMode")));
            this.m_progressBar.Location = ((System.Drawing.Point)(resources.GetObject("m_progressBar.Location")));
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_progressBar.RightToLeft")));
            this.m_progressBar.Size = ((System.Drawing.Size)(resources.GetObject("m_progressBar.Size")));
            this.m_progressBar.Step = 5;
            this.m_progressBar.TabIndex = ((int)(resources.GetObject("m_progressBar.TabIndex")));
            this.m_progressBar.Text = resources.GetString("m_progressBar.Text");
            this.m_progressBar.Visible = ((bool)(resources.GetObject("m_progressBar.Visible")));
            // 
            // m_titleLabel
            // 
            this.m_titleLabel.AccessibleDescription = ((string)(resources.GetObject("m_titleLabel.AccessibleDescription")));
            this.m_titleLabel.AccessibleName = ((string)(resources.GetObject("m_titleLabel.AccessibleName")));
            this.m_titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_titleLabel.Anchor")));
            this.m_titleLabel.AutoSize = ((bool)(resources.GetObject("m_titleLabel.AutoSize")));
            this.m_titleLabel.BackColor = System.Drawing.Color.White;
            this.m_titleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_titleLabel.Dock")));
            this.m_titleLabel.Enabled = ((bool)(resources.GetObject("m_titleLabel.Enabled")));
            this.m_titleLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_titleLabel.Font")));
            this.m_titleLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(33)), ((System.Byte)(93)), ((System.Byte)(198)));
            this.m_titleLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_titleLabel.Image")));
            this.m_titleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.ImageAlign")));
            this.m_titleLabel.ImageIndex = ((int)(resources.GetObject("m_titleLabel.ImageIndex")));
            this.m_titleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_titleLabel.ImeMode")));
            this.m_titleLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_titleLabel.Location")));
            this.m_titleLabel.Name = "m_titleLabel";
            this.m_titleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_titleLabel.RightToLeft")));
            this.m_titleLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_titleLabel.Size")));
            this.m_titleLabel.TabIndex = ((int)(resources.GetObject("m_titleLabel.TabIndex")));
            this.m_titleLabel.Text = resources.GetString("m_titleLabel.Text");
            this.m_titleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_titleLabel.TextAlign")));
            this.m_titleLabel.Visible = ((bool)(resources.GetObject("m_titleLabel.Visible")));
            // 
            // m_textBox
            // 
            this.m_textBox.AccessibleDescription = ((string)(resources.GetObject("m_textBox.AccessibleDescription")));
            this.m_textBox.AccessibleName = ((string)(resources.GetObject("m_textBox.AccessibleName")));
            this.m_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_textBox.Anchor")));
            this.m_textBox.AutoSize = ((bool)(resources.GetObject("m_textBox.AutoSize")));
            this.m_textBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(214)), ((System.Byte)(223)), ((System.Byte)(240)));
            this.m_textBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_textBox.BackgroundImage")));
            this.m_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_textBox.Dock")));
            this.m_textBox.Enabled = ((bool)(resources.GetObject("m_textBox.Enabled")));
            this.m_textBox.Font = ((System.Drawing.Font)(resources.GetObject("m_textBox.Font")));
            this.m_textBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_textBox.ImeMode")));
            this.m_textBox.Location = ((System.Drawing.Point)(resources.GetObject("m_textBox.Location")));
            this.m_textBox.MaxLength = ((int)(resources.GetObject("m_textBox.MaxLength")));
            this.m_textBox.Multiline = ((bool)(resources.GetObject("m_textBox.Multiline")));
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.PasswordChar = ((char)(resources.GetObject("m_textBox.PasswordChar")));
            this.m_textBox.ReadOnly = true;
            this.m_textBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_textBox.RightToLeft")));
            this.m_textBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_textBox.ScrollBars")));
            this.m_textBox.Size = ((System.Drawing.Size)(resources.GetObject("m_textBox.Size")));
            this.m_textBox.TabIndex = ((int)(resources.GetObject("m_textBox.TabIndex")));
            this.m_textBox.Text = resources.GetString("m_textBox.Text");
            this.m_textBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_textBox.TextAlign")));
            this.m_textBox.Visible = ((bool)(resources.GetObject("m_textBox.Visible")));
            this.m_textBox.WordWrap = ((bool)(resources.GetObject("m_textBox.WordWrap")));
            // 
            // ProgressControl
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(214)), ((System.Byte)(223)), ((System.Byte)(247)));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.m_textBox,
                                                                          this.m_progressBar,
                                                                          this.m_titleLabel});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ProgressControl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.ResumeLayout(false);

        }
    }
}
