/*
 * A fixed dialog for editing a non-negative integer timeout and an end-of-line string. The Timeout
 * and EolSequence properties copy values into and out of the form's controls. The timeout box is
 * checked when it loses focus: bad text is replaced with the last accepted value and focus stays
 * in the box. The end-of-line text is shown with \n and \r mnemonics and turned back into real
 * control characters when read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// Dialog for editing the IO timeout and the end-of-line sequence.
	/// </summary>
	internal class OptionsDlg : System.Windows.Forms.Form
	{
		internal OptionsDlg()
		{
			InitializeComponent();

			// Must come after InitializeComponent, because that call loads an icon from resources,
			// and this line clears it.
			Icon = null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OptionsDlg));
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_timeoutTextBox = new System.Windows.Forms.TextBox();
			this.m_eolComboBox = new System.Windows.Forms.ComboBox();
			this.m_timeoutLabel = new System.Windows.Forms.Label();
			this.m_eolLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.AccessibleDescription = ((string)(resources.GetObject("m_cancelButton.AccessibleDescription")));
			this.m_cancelButton.AccessibleName = ((string)(resources.GetObject("m_cancelButton.AccessibleName")));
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
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = ((string)(resources.GetObject("m_okButton.AccessibleDescription")));
			this.m_okButton.AccessibleName = ((string)(resources.GetObject("m_okButton.AccessibleName")));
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
			// m_timeoutTextBox
			// 
			this.m_timeoutTextBox.AccessibleDescription = ((string)(resources.GetObject("m_timeoutTextBox.AccessibleDescription")));
			this.m_timeoutTextBox.AccessibleName = ((string)(resources.GetObject("m_timeoutTextBox.AccessibleName")));
			this.m_timeoutTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_timeoutTextBox.Anchor")));
			this.m_timeoutTextBox.AutoSize = ((bool)(resources.GetObject("m_timeoutTextBox.AutoSize")));
			this.m_timeoutTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_timeoutTextBox.BackgroundImage")));
			this.m_timeoutTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_timeoutTextBox.Dock")));
			this.m_timeoutTextBox.Enabled = ((bool)(resources.GetObject("m_timeoutTextBox.Enabled")));
			this.m_timeoutTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_timeoutTextBox.Font")));
			this.m_timeoutTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_timeoutTextBox.ImeMode")));
			this.m_timeoutTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_timeoutTextBox.Location")));
			this.m_timeoutTextBox.MaxLength = ((int)(resources.GetObject("m_timeoutTextBox.MaxLength")));
			this.m_timeoutTextBox.Multiline = ((bool)(resources.GetObject("m_timeoutTextBox.Multiline")));
			this.m_timeoutTextBox.Name = "m_timeoutTextBox";
			this.m_timeoutTextBox.PasswordChar = ((char)(resources.GetObject("m_timeoutTextBox.PasswordChar")));
			this.m_timeoutTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_timeoutTextBox.RightToLeft")));
			this.m_timeoutTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_timeoutTextBox.ScrollBars")));
			this.m_timeoutTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_timeoutTextBox.Size")));
			this.m_timeoutTextBox.TabIndex = ((int)(resources.GetObject("m_timeoutTextBox.TabIndex")));
			this.m_timeoutTextBox.Text = resources.GetString("m_timeoutTextBox.Text");
			this.m_timeoutTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_timeoutTextBox.TextAlign")));
			this.m_timeoutTextBox.Visible = ((bool)(resources.GetObject("m_timeoutTextBox.Visible")));
			this.m_timeoutTextBox.WordWrap = ((bool)(resources.GetObject("m_timeoutTextBox.WordWrap")));
			this.m_timeoutTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.TimeoutValidatingHandler);
			// 
			// m_eolComboBox
			// 
			this.m_eolComboBox.AccessibleDescription = ((string)(resources.GetObject("m_eolComboBox.AccessibleDescription")));
			this.m_eolComboBox.AccessibleName = ((string)(resources.GetObject("m_eolComboBox.AccessibleName")));
			this.m_eolComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_eolComboBox.Anchor")));
			this.m_eolComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_eolComboBox.BackgroundImage")));
			this.m_eolComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_eolComboBox.Dock")));
			this.m_eolComboBox.DropDownWidth = 104;
			this.m_eolComboBox.Enabled = ((bool)(resources.GetObject("m_eolComboBox.Enabled")));
			this.m_eolComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_eolComboBox.Font")));
			this.m_eolComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_eolComboBox.ImeMode")));
			this.m_eolComboBox.IntegralHeight = ((bool)(resources.GetObject("m_eolComboBox.IntegralHeight")));
			this.m_eolComboBox.ItemHeight = ((int)(resources.GetObject("m_eolComboBox.ItemHeight")));
			this.m_eolComboBox.Items.AddRange(new object[] {
																resources.GetString("m_eolComboBox.Items.Items"),
																resources.GetString("m_eolComboBox.Items.Items1"),
																resources.GetString("m_eolComboBox.Items.Items2"),
																resources.GetString("m_eolComboBox.Items.Items3")});
			this.m_eolComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_eolComboBox.Location")));
			this.m_eolComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_eolComboBox.MaxDropDownItems")));
			this.m_eolComboBox.MaxLength = ((int)(resources.GetObject("m_eolComboBox.MaxLength")));
			this.m_eolComboBox.Name = "m_eolComboBox";
			this.m_eolComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_eolComboBox.RightToLeft")));
			this.m_eolComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_eolComboBox.Size")));
			this.m_eolComboBox.TabIndex = ((int)(resources.GetObject("m_eolComboBox.TabIndex")));
			this.m_eolComboBox.Text = resources.GetString("m_eolComboBox.Text");
			this.m_eolComboBox.Visible = ((bool)(resources.GetObject("m_eolComboBox.Visible")));
			// 
			// m_timeoutLabel
			// 
			this.m_timeoutLabel.AccessibleDescription = ((string)(resources.GetObject("m_timeoutLabel.AccessibleDescription")));
			this.m_timeoutLabel.AccessibleName = ((string)(resources.GetObject("m_timeoutLabel.AccessibleName")));
			this.m_timeoutLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_timeoutLabel.Anchor")));
			this.m_timeoutLabel.AutoSize = ((bool)(resources.GetObject("m_timeoutLabel.AutoSize")));
			this.m_timeoutLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_timeoutLabel.Dock")));
			this.m_timeoutLabel.Enabled = ((bool)(resources.GetObject("m_timeoutLabel.Enabled")));
			this.m_timeoutLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_timeoutLabel.Font")));
			this.m_timeoutLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_timeoutLabel.Image")));
			this.m_timeoutLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_timeoutLabel.ImageAlign")));
			this.m_timeoutLabel.ImageIndex = ((int)(resources.GetObject("m_timeoutLabel.ImageIndex")));
			this.m_timeoutLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_timeoutLabel.ImeMode")));
			this.m_timeoutLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_timeoutLabel.Location")));
			this.m_timeoutLabel.Name = "m_timeoutLabel";
			this.m_timeoutLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_timeoutLabel.RightToLeft")));
			this.m_timeoutLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_timeoutLabel.Size")));
			this.m_timeoutLabel.TabIndex = ((int)(resources.GetObject("m_timeoutLabel.TabIndex")));
			this.m_timeoutLabel.Text = resources.GetString("m_timeoutLabel.Text");
			this.m_timeoutLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_timeoutLabel.TextAlign")));
			this.m_timeoutLabel.Visible = ((bool)(resources.GetObject("m_timeoutLabel.Visible")));
			// 
			// m_eolLabel
			// 
			this.m_eolLabel.AccessibleDescription = ((string)(resources.GetObject("m_eolLabel.AccessibleDescription")));
			this.m_eolLabel.AccessibleName = ((string)(resources.GetObject("m_eolLabel.AccessibleName")));
			this.m_eolLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_eolLabel.Anchor")));
			this.m_eolLabel.AutoSize = ((bool)(resources.GetObject("m_eolLabel.AutoSize")));
			this.m_eolLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_eolLabel.Dock")));
			this.m_eolLabel.Enabled = ((bool)(resources.GetObject("m_eolLabel.Enabled")));
			this.m_eolLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_eolLabel.Font")));
			this.m_eolLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_eolLabel.Image")));
			this.m_eolLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_eolLabel.ImageAlign")));
			this.m_eolLabel.ImageIndex = ((int)(resources.GetObject("m_eolLabel.ImageIndex")));
			this.m_eolLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_eolLabel.ImeMode")));
			this.m_eolLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_eolLabel.Location")));
			this.m_eolLabel.Name = "m_eolLabel";
			this.m_eolLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_eolLabel.RightToLeft")));
			this.m_eolLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_eolLabel.Size")));
			this.m_eolLabel.TabIndex = ((int)(resources.GetObject("m_eolLabel.TabIndex")));
			this.m_eolLabel.Text = resources.GetString("m_eolLabel.Text");
			this.m_eolLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_eolLabel.TextAlign")));
			this.m_eolLabel.Visible = ((bool)(resources.GetObject("m_eolLabel.Visible")));
			// 
			// OptionsDlg
			// 
			this.AcceptButton = this.m_okButton;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_eolComboBox,
																		  this.m_eolLabel,
																		  this.m_cancelButton,
																		  this.m_okButton,
																		  this.m_timeoutTextBox,
																		  this.m_timeoutLabel});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "OptionsDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
		#endregion

		#region Private callbacks

		/// <summary>
		/// int.Parse throws on empty, non-numeric or overflowing text. The explicit throw sends
		/// negative values down the same catch path. For example, "-5" or "abc" restores the
		/// previous m_timeout text and sets Cancel.
		/// </summary>
		private void TimeoutValidatingHandler(object sender, CancelEventArgs e)
		{
			try
			{
				int timeout = int.Parse(m_timeoutTextBox.Text);
				if (timeout < 0) 
				{
					throw new Exception();
				}
				m_timeout = timeout;
			}
			catch (Exception)
			{
				m_timeoutTextBox.Text = m_timeout.ToString();
				e.Cancel = true;
			}
		}

		#endregion

		#region Properties
		internal int Timeout
		{
			get
			{
				return m_timeout;
			}
			set
			{
				m_timeout = value;
				// Keeping the box in step with m_timeout means a later failed validation restores
				// this value.
				m_timeoutTextBox.Text = m_timeout.ToString();
			}
		}

		internal string EolSequence
		{
			get
			{
				// need to convert \n and \r to 0x0A and 0x0D
				StringBuilder eol = new StringBuilder(m_eolComboBox.Text);
				// The combo text "\r\n", four visible characters, becomes the two bytes CR LF. The
				// setter below does the reverse, so a round trip keeps the sequence.
				eol.Replace(@"\n", "\n");
				eol.Replace(@"\r", "\r");
				return eol.ToString();
			}
			set
			{
				// convert control characters to their mnemonics
				StringBuilder displayString = new StringBuilder(value);
				displayString.Replace("\n", @"\n");
				displayString.Replace("\r", @"\r");
				m_eolComboBox.Text = displayString.ToString();
			}
		}
		#endregion

		#region Data Declarations
		private System.Windows.Forms.Label m_timeoutLabel;
		private System.Windows.Forms.TextBox m_timeoutTextBox;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.Windows.Forms.Label m_eolLabel;
		private System.Windows.Forms.ComboBox m_eolComboBox;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The last accepted timeout, which starts at 0. Validation writes it only after both the
		/// parse and the sign check pass.
		/// </summary>
		private int m_timeout;
		#endregion

	}
}
