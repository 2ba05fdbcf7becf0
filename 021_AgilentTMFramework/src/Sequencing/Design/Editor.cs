namespace Agilent.TMFramework.Sequencing.Design
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Agilent.TMFramework.ComponentModel;
	using System.IO;
	using System.Resources;
	
	/// <summary>
	/// The base class for all objects editors that are used inside of a .Sequence file.
	/// A UserControl that can be manipulated on Design Surface.
	/// </summary>
	[System.ComponentModel.DesignerAttribute(typeof(EditorDesigner))]
	public class Editor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Delegate type for invoking on Validation Requests, that
		/// is, when a UI element has signalled a need for validation.
		/// </summary>
		public event System.EventHandler ValidationRequested;

		/// <summary>
		/// SummaryChanged event that may be used to raise "Updated" events.
		/// </summary>
		public event System.EventHandler SummaryChanged;

		private System.Windows.Forms.ToolTip m_toolTip;
		private System.Windows.Forms.Label m_summaryLabel;
		private System.Windows.Forms.ErrorProvider m_errorProvider;
		private System.Windows.Forms.Button m_helpButton;
		private System.Windows.Forms.Panel m_bottomPanel;
		private System.Windows.Forms.Panel m_commentPanel;
		private System.Windows.Forms.TextBox m_commentTextBox;
		private System.Windows.Forms.Label m_commentLabel;
		private System.Windows.Forms.Label m_summaryBoxLabel;
		
		private string	m_summary = string.Empty;
		private SequenceGuiHelper m_helper = null;

		private System.ComponentModel.IContainer components = null;
		private bool m_readOnly = false;
		private bool m_dialogMode = false;
		private bool m_validationNeeded = false;
		private bool m_commentChanged = false;
	
		/// <summary>
		/// Editor constructor - this is the default constructor that
		/// ends up performing a call to the InitalizeComponent().
		/// </summary>
		public Editor() 
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			//Initialize default Summary
			m_summary = "(None)";
			m_summaryBoxLabel.BorderStyle = BorderStyle.None;
			m_bottomPanel.BorderStyle = BorderStyle.None;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m_helper != null)
				{
					// Unsubscribes so the helper's event no longer holds this disposed editor.
					m_helper.DefinitionChanged -= new DefinitionChangeEventHandler(Sequence_DefinitionChanged);
				}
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Editor));
			this.m_summaryBoxLabel = new System.Windows.Forms.Label();
			this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_summaryLabel = new System.Windows.Forms.Label();
			this.m_helpButton = new System.Windows.Forms.Button();
			this.m_bottomPanel = new System.Windows.Forms.Panel();
			this.m_commentPanel = new System.Windows.Forms.Panel();
			this.m_commentTextBox = new System.Windows.Forms.TextBox();
			this.m_commentLabel = new System.Windows.Forms.Label();
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider();
			this.m_bottomPanel.SuspendLayout();
			this.m_commentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_summaryBoxLabel
			// 
			this.m_summaryBoxLabel.AccessibleDescription = resources.GetString("m_summaryBoxLabel.AccessibleDescription");
			this.m_summaryBoxLabel.AccessibleName = resources.GetString("m_summaryBoxLabel.AccessibleName");
			this.m_summaryBoxLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_summaryBoxLabel.Anchor")));
			this.m_summaryBoxLabel.AutoSize = ((bool)(resources.GetObject("m_summaryBoxLabel.AutoSize")));
			this.m_summaryBoxLabel.BackColor = System.Drawing.SystemColors.Info;
			this.m_summaryBoxLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_summaryBoxLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_summaryBoxLabel.Dock")));
			this.m_summaryBoxLabel.Enabled = ((bool)(resources.GetObject("m_summaryBoxLabel.Enabled")));
			this.m_errorProvider.SetError(this.m_summaryBoxLabel, resources.GetString("m_summaryBoxLabel.Error"));
			this.m_summaryBoxLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_summaryBoxLabel.Font")));
			this.m_summaryBoxLabel.ForeColor = System.Drawing.SystemColors.InfoText;
			this.m_errorProvider.SetIconAlignment(this.m_summaryBoxLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_summaryBoxLabel.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_summaryBoxLabel, ((int)(resources.GetObject("m_summaryBoxLabel.IconPadding"))));
			this.m_summaryBoxLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_summaryBoxLabel.Image")));
			this.m_summaryBoxLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_summaryBoxLabel.ImageAlign")));
			this.m_summaryBoxLabel.ImageIndex = ((int)(resources.GetObject("m_summaryBoxLabel.ImageIndex")));
			this.m_summaryBoxLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_summaryBoxLabel.ImeMode")));
			this.m_summaryBoxLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_summaryBoxLabel.Location")));
			this.m_summaryBoxLabel.Name = "m_summaryBoxLabel";
			this.m_summaryBoxLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_summaryBoxLabel.RightToLeft")));
			this.m_summaryBoxLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_summaryBoxLabel.Size")));
			this.m_summaryBoxLabel.TabIndex = ((int)(resources.GetObject("m_summaryBoxLabel.TabIndex")));
			this.m_summaryBoxLabel.Text = resources.GetString("m_summaryBoxLabel.Text");
			this.m_summaryBoxLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_summaryBoxLabel.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_summaryBoxLabel, resources.GetString("m_summaryBoxLabel.ToolTip"));
			this.m_summaryBoxLabel.Visible = ((bool)(resources.GetObject("m_summaryBoxLabel.Visible")));
			this.m_summaryBoxLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_summaryBoxLabel_Paint);
			// 
			// m_summaryLabel
			// 
			this.m_summaryLabel.AccessibleDescription = resources.GetString("m_summaryLabel.AccessibleDescription");
			this.m_summaryLabel.AccessibleName = resources.GetString("m_summaryLabel.AccessibleName");
			this.m_summaryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_summaryLabel.Anchor")));
			this.m_summaryLabel.AutoSize = ((bool)(resources.GetObject("m_summaryLabel.AutoSize")));
			this.m_summaryLabel.BackColor = System.Drawing.SystemColors.Info;
			this.m_summaryLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_summaryLabel.Dock")));
			this.m_summaryLabel.Enabled = ((bool)(resources.GetObject("m_summaryLabel.Enabled")));
			this.m_errorProvider.SetError(this.m_summaryLabel, resources.GetString("m_summaryLabel.Error"));
			this.m_summaryLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_summaryLabel.Font")));
			this.m_summaryLabel.ForeColor = System.Drawing.SystemColors.InfoText;
			this.m_errorProvider.SetIconAlignment(this.m_summaryLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_summaryLabel.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_summaryLabel, ((int)(resources.GetObject("m_summaryLabel.IconPadding"))));
			this.m_summaryLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_summaryLabel.Image")));
			this.m_summaryLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_summaryLabel.ImageAlign")));
			this.m_summaryLabel.ImageIndex = ((int)(resources.GetObject("m_summaryLabel.ImageIndex")));
			this.m_summaryLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_summaryLabel.ImeMode")));
			this.m_summaryLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_summaryLabel.Location")));
			this.m_summaryLabel.Name = "m_summaryLabel";
			this.m_summaryLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_summaryLabel.RightToLeft")));
			this.m_summaryLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_summaryLabel.Size")));
			this.m_summaryLabel.TabIndex = ((int)(resources.GetObject("m_summaryLabel.TabIndex")));
			this.m_summaryLabel.Text = resources.GetString("m_summaryLabel.Text");
			this.m_summaryLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_summaryLabel.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_summaryLabel, resources.GetString("m_summaryLabel.ToolTip"));
			this.m_summaryLabel.Visible = ((bool)(resources.GetObject("m_summaryLabel.Visible")));
			this.m_summaryLabel.Resize += new System.EventHandler(this.m_summaryLabel_Resize);
			// 
			// m_helpButton
			// 
			this.m_helpButton.AccessibleDescription = resources.GetString("m_helpButton.AccessibleDescription");
			this.m_helpButton.AccessibleName = resources.GetString("m_helpButton.AccessibleName");
			this.m_helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_helpButton.Anchor")));
			this.m_helpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_helpButton.BackgroundImage")));
			this.m_helpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_helpButton.Dock")));
			this.m_helpButton.Enabled = ((bool)(resources.GetObject("m_helpButton.Enabled")));
			this.m_errorProvider.SetError(this.m_helpButton, resources.GetString("m_helpButton.Error"));
			this.m_helpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_helpButton.FlatStyle")));
			this.m_helpButton.Font = ((System.Drawing.Font)(resources.GetObject("m_helpButton.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_helpButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_helpButton.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_helpButton, ((int)(resources.GetObject("m_helpButton.IconPadding"))));
			this.m_helpButton.Image = ((System.Drawing.Image)(resources.GetObject("m_helpButton.Image")));
			this.m_helpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_helpButton.ImageAlign")));
			this.m_helpButton.ImageIndex = ((int)(resources.GetObject("m_helpButton.ImageIndex")));
			this.m_helpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_helpButton.ImeMode")));
			this.m_helpButton.Location = ((System.Drawing.Point)(resources.GetObject("m_helpButton.Location")));
			this.m_helpButton.Name = "m_helpButton";
			this.m_helpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_helpButton.RightToLeft")));
			this.m_helpButton.Size = ((System.Drawing.Size)(resources.GetObject("m_helpButton.Size")));
			this.m_helpButton.TabIndex = ((int)(resources.GetObject("m_helpButton.TabIndex")));
			this.m_helpButton.Text = resources.GetString("m_helpButton.Text");
			this.m_helpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_helpButton.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_helpButton, resources.GetString("m_helpButton.ToolTip"));
			this.m_helpButton.Visible = ((bool)(resources.GetObject("m_helpButton.Visible")));
			this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
			// 
			// m_bottomPanel
			// 
			this.m_bottomPanel.AccessibleDescription = resources.GetString("m_bottomPanel.AccessibleDescription");
			this.m_bottomPanel.AccessibleName = resources.GetString("m_bottomPanel.AccessibleName");
			this.m_bottomPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_bottomPanel.Anchor")));
			this.m_bottomPanel.AutoScroll = ((bool)(resources.GetObject("m_bottomPanel.AutoScroll")));
			this.m_bottomPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_bottomPanel.AutoScrollMargin")));
			this.m_bottomPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_bottomPanel.AutoScrollMinSize")));
			this.m_bottomPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_bottomPanel.BackgroundImage")));
			this.m_bottomPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_bottomPanel.Controls.Add(this.m_commentPanel);
			this.m_bottomPanel.Controls.Add(this.m_commentLabel);
			this.m_bottomPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_bottomPanel.Dock")));
			this.m_bottomPanel.Enabled = ((bool)(resources.GetObject("m_bottomPanel.Enabled")));
			this.m_errorProvider.SetError(this.m_bottomPanel, resources.GetString("m_bottomPanel.Error"));
			this.m_bottomPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_bottomPanel.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_bottomPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_bottomPanel.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_bottomPanel, ((int)(resources.GetObject("m_bottomPanel.IconPadding"))));
			this.m_bottomPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_bottomPanel.ImeMode")));
			this.m_bottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_bottomPanel.Location")));
			this.m_bottomPanel.Name = "m_bottomPanel";
			this.m_bottomPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_bottomPanel.RightToLeft")));
			this.m_bottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_bottomPanel.Size")));
			this.m_bottomPanel.TabIndex = ((int)(resources.GetObject("m_bottomPanel.TabIndex")));
			this.m_bottomPanel.Text = resources.GetString("m_bottomPanel.Text");
			this.m_toolTip.SetToolTip(this.m_bottomPanel, resources.GetString("m_bottomPanel.ToolTip"));
			this.m_bottomPanel.Visible = ((bool)(resources.GetObject("m_bottomPanel.Visible")));
			// 
			// m_commentPanel
			// 
			this.m_commentPanel.AccessibleDescription = resources.GetString("m_commentPanel.AccessibleDescription");
			this.m_commentPanel.AccessibleName = resources.GetString("m_commentPanel.AccessibleName");
			this.m_commentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commentPanel.Anchor")));
			this.m_commentPanel.AutoScroll = ((bool)(resources.GetObject("m_commentPanel.AutoScroll")));
			this.m_commentPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_commentPanel.AutoScrollMargin")));
			this.m_commentPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_commentPanel.AutoScrollMinSize")));
			this.m_commentPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_commentPanel.BackgroundImage")));
			this.m_commentPanel.Controls.Add(this.m_commentTextBox);
			this.m_commentPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_commentPanel.Dock")));
			this.m_commentPanel.Enabled = ((bool)(resources.GetObject("m_commentPanel.Enabled")));
			this.m_errorProvider.SetError(this.m_commentPanel, resources.GetString("m_commentPanel.Error"));
			this.m_commentPanel.Font = ((System.Drawing.Font)(resources.GetObject("m_commentPanel.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_commentPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_commentPanel.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_commentPanel, ((int)(resources.GetObject("m_commentPanel.IconPadding"))));
			this.m_commentPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_commentPanel.ImeMode")));
			this.m_commentPanel.Location = ((System.Drawing.Point)(resources.GetObject("m_commentPanel.Location")));
			this.m_commentPanel.Name = "m_commentPanel";
			this.m_commentPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_commentPanel.RightToLeft")));
			this.m_commentPanel.Size = ((System.Drawing.Size)(resources.GetObject("m_commentPanel.Size")));
			this.m_commentPanel.TabIndex = ((int)(resources.GetObject("m_commentPanel.TabIndex")));
			this.m_commentPanel.Text = resources.GetString("m_commentPanel.Text");
			this.m_toolTip.SetToolTip(this.m_commentPanel, resources.GetString("m_commentPanel.ToolTip"));
			this.m_commentPanel.Visible = ((bool)(resources.GetObject("m_commentPanel.Visible")));
			this.m_commentPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawDarkBorder_Paint);
			// 
			// m_commentTextBox
			// 
			this.m_commentTextBox.AcceptsReturn = true;
			this.m_commentTextBox.AccessibleDescription = resources.GetString("m_commentTextBox.AccessibleDescription");
			this.m_commentTextBox.AccessibleName = resources.GetString("m_commentTextBox.AccessibleName");
			this.m_commentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commentTextBox.Anchor")));
			this.m_commentTextBox.AutoSize = ((bool)(resources.GetObject("m_commentTextBox.AutoSize")));
			this.m_commentTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_commentTextBox.BackgroundImage")));
			this.m_commentTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_commentTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_commentTextBox.Dock")));
			this.m_commentTextBox.Enabled = ((bool)(resources.GetObject("m_commentTextBox.Enabled")));
			this.m_errorProvider.SetError(this.m_commentTextBox, resources.GetString("m_commentTextBox.Error"));
			this.m_commentTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_commentTextBox.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_commentTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_commentTextBox.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_commentTextBox, ((int)(resources.GetObject("m_commentTextBox.IconPadding"))));
			this.m_commentTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_commentTextBox.ImeMode")));
			this.m_commentTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_commentTextBox.Location")));
			this.m_commentTextBox.MaxLength = ((int)(resources.GetObject("m_commentTextBox.MaxLength")));
			this.m_commentTextBox.Multiline = ((bool)(resources.GetObject("m_commentTextBox.Multiline")));
			this.m_commentTextBox.Name = "m_commentTextBox";
			this.m_commentTextBox.PasswordChar = ((char)(resources.GetObject("m_commentTextBox.PasswordChar")));
			this.m_commentTextBox.ReadOnly = true;
			this.m_commentTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_commentTextBox.RightToLeft")));
			this.m_commentTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_commentTextBox.ScrollBars")));
			this.m_commentTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_commentTextBox.Size")));
			this.m_commentTextBox.TabIndex = ((int)(resources.GetObject("m_commentTextBox.TabIndex")));
			this.m_commentTextBox.Text = resources.GetString("m_commentTextBox.Text");
			this.m_commentTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_commentTextBox.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_commentTextBox, resources.GetString("m_commentTextBox.ToolTip"));
			this.m_commentTextBox.Visible = ((bool)(resources.GetObject("m_commentTextBox.Visible")));
			this.m_commentTextBox.WordWrap = ((bool)(resources.GetObject("m_commentTextBox.WordWrap")));
			this.m_commentTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.m_commentTextBox_Validating);
			this.m_commentTextBox.TextChanged += new System.EventHandler(this.m_commentTextBox_TextChanged);
			this.m_commentTextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_commentTextBox_MouseUp);
			this.m_commentTextBox.Enter += new System.EventHandler(this.m_commentTextBox_Enter);
			// 
			// m_commentLabel
			// 
			this.m_commentLabel.AccessibleDescription = resources.GetString("m_commentLabel.AccessibleDescription");
			this.m_commentLabel.AccessibleName = resources.GetString("m_commentLabel.AccessibleName");
			this.m_commentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commentLabel.Anchor")));
			this.m_commentLabel.AutoSize = ((bool)(resources.GetObject("m_commentLabel.AutoSize")));
			this.m_commentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_commentLabel.Dock")));
			this.m_commentLabel.Enabled = ((bool)(resources.GetObject("m_commentLabel.Enabled")));
			this.m_errorProvider.SetError(this.m_commentLabel, resources.GetString("m_commentLabel.Error"));
			this.m_commentLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_commentLabel.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_commentLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_commentLabel.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_commentLabel, ((int)(resources.GetObject("m_commentLabel.IconPadding"))));
			this.m_commentLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_commentLabel.Image")));
			this.m_commentLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_commentLabel.ImageAlign")));
			this.m_commentLabel.ImageIndex = ((int)(resources.GetObject("m_commentLabel.ImageIndex")));
			this.m_commentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_commentLabel.ImeMode")));
			this.m_commentLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_commentLabel.Location")));
			this.m_commentLabel.Name = "m_commentLabel";
			this.m_commentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_commentLabel.RightToLeft")));
			this.m_commentLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_commentLabel.Size")));
			this.m_commentLabel.TabIndex = ((int)(resources.GetObject("m_commentLabel.TabIndex")));
			this.m_commentLabel.Text = resources.GetString("m_commentLabel.Text");
			this.m_commentLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_commentLabel.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_commentLabel, resources.GetString("m_commentLabel.ToolTip"));
			this.m_commentLabel.Visible = ((bool)(resources.GetObject("m_commentLabel.Visible")));
			// 
			// m_errorProvider
			// 
			this.m_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.m_errorProvider.ContainerControl = this;
			this.m_errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("m_errorProvider.Icon")));
			// 
			// Editor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_helpButton);
			this.Controls.Add(this.m_bottomPanel);
			this.Controls.Add(this.m_summaryLabel);
			this.Controls.Add(this.m_summaryBoxLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.m_errorProvider.SetError(this, resources.GetString("$this.Error"));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.m_errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "Editor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.m_toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.VisibleChanged += new System.EventHandler(this.Editor_VisibleChanged);
			this.Load += new System.EventHandler(this.Editor_Load);
			this.Enter += new System.EventHandler(this.Editor_Enter);
			this.Leave += new System.EventHandler(this.Editor_Leave);
			this.m_bottomPanel.ResumeLayout(false);
			this.m_commentPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The summary string used to show an object without having
		/// a .ToString() overriden.
		/// </summary>
		[Category("Summary")]	
		[Description("The summary string for the SelectedObject.")]
		[DefaultValue("Summary")]
		[Browsable(true)]
		public virtual string Summary
		{
			get
			{
				return this.m_summary;
			}
			set
			{
				// Equal values return early so SummaryChanged fires only on a real change.
				if (m_summary == value)
				{
					return;
				}

				m_summary = value;
				RefreshSummaryControls(this.SelectedObject);

				OnSummaryChanged(new EventArgs());
			}
		}

		/// <summary>
		/// Gets/sets the SequenceGuiHelper for this editor. A given editor will have only on SequenceGuiHelper.
		/// A sequence GUI helper is used to administer the SequenceHost, which administers the SequenceDefinition.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SequenceGuiHelper Helper
		{
			get
			{
				return m_helper;
			}
			set
			{
				if (value == m_helper)
				{
					return;
				}

				// The old helper's handler is removed before replacing it, so a replaced helper no
				// longer drives this editor.
				if (m_helper != null)
				{
					// remove handlers on old helper (easier and more robust to 
					// simply remove and re-add)
					m_helper.DefinitionChanged -= new DefinitionChangeEventHandler(Sequence_DefinitionChanged);
				}

				m_helper = value;

				if (m_helper != null)
				{
					m_helper.DefinitionChanged += new DefinitionChangeEventHandler(Sequence_DefinitionChanged);
				}
			}
		}

		/// <summary>
		/// Prohibits the SelectedObject (and any sub-controls) 
		/// from being modified (Default is FALSE).
		/// </summary>
		[Description("Prohibit the SelectedObject from being modified.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		[Browsable(true)]
		public bool ReadOnly
		{
			get { return m_readOnly; }
			set
			{
				if (value != m_readOnly)
				{
					m_readOnly = value;

					OnReadOnlyChanged();
				}
			}
		}

		/// <summary>
		/// Informs the editor to display and run in dialog mode (Default is FALSE).
		/// </summary>
		[Description("Informs the editor to display and run in dialog mode.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		[Browsable(true)]
		public bool DialogMode
		{
			get { return m_dialogMode; }
			set
			{
				if (value != m_dialogMode)
				{
					m_dialogMode = value;

					OnDialogModeChanged();
				}
			}
		}

		/// <summary>
		/// To make the Summaty Label visible or not...
		/// </summary>
		[Description("Controls the visibilty of the Summary Label")]
		[Category("Appearance")]
		[DefaultValue(true)]
		[Browsable(true)]
		public virtual bool SummaryVisible
		{
			get { return m_summaryLabel.Visible; }
			set
			{
				m_summaryLabel.Visible = value;
			}
		}

		/// <summary>
		/// To make the Comments TextBox visible or not...
		/// </summary>
		[Description("Controls the visibilty of the Comments TextBox.")]
		[Category("Appearance")]
		[DefaultValue(true)]
		[Browsable(true)]
		public virtual bool CommentsVisible
		{
			get { return m_bottomPanel.Visible; }
			set
			{
				m_bottomPanel.Visible = value;
			}
		}


		/// <summary>
		/// The CHM help file to use when the help button is pressed.
		/// </summary>
		/// <remarks>
		/// Default value is the app's .chm file. 
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string HelpChm 
		{
			get
			{
				return	System.IO.Path.ChangeExtension(
						   System.Windows.Forms.Application.ExecutablePath, ".chm");
			}
		}

		/// <summary>
		/// The HTM topic to use for context sensitive help.
		/// </summary>
		/// <remarks>
		/// Default value is the empty string, which notifies the GUI 
		/// that context sensitive help is not supported for this object.
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string HelpHtm 
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the 'default' size for the editor
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual Size DefaultEditorSize
		{
			get
			{
				// This retuns the size from the design resources, by default.
				System.Resources.ResourceManager manager = 
					new System.Resources.ResourceManager(this.GetType());
				// A derived editor with no "$this.Size" resource falls back to its current size.
				object sizeValue = manager.GetObject("$this.Size");
				if(sizeValue == null)
				{
					return this.Size;
				}
				return (Size)sizeValue;
			}
		}

		/// <summary>
		/// Gets the default comment for new items created with this editor.
		/// </summary>
		/// <param name="kind">The kind of object to create the default comment for.</param>
		/// <param name="forThisObject">An object to use as a reference when using some context 
		/// sensitive information 
		/// </param>
		public virtual string GetDefaultComment(SequenceContentKind kind, Object forThisObject)
		{
			string defaultCommentPath = kind.SectionName + "/" + "defaultComment";
			
			// The default comment is read from configuration under "<SectionName>/defaultComment",
			// with an empty string when absent.
			return ConfigurationData.GetData(null, defaultCommentPath, string.Empty) as string;
		}

		/// <summary>
		/// Gets whether new objects must show a dialog to the user before they can be inserted.
		/// </summary>
		[Browsable(false)]
		[Description("Gets whether new objects must show a dialog to the user before they can be inserted.")]
		public virtual bool IsDialogRequired
		{
			get { return true; }
		}

		/// <summary>
		/// Gets whether or not the editor has changed in such a way that
		/// validation is necessary.
		/// </summary>
		[Browsable(false)]
		public virtual bool ValidationNeeded
		{
			get { return m_validationNeeded; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object SelectedObject
		{
			// The base editor has no selection of its own; derived editors override the getter,
			// and the setter only refreshes the shared controls.
			get { return null; }
			set 
			{
				// Clears the summary first so a previous object's text is never shown for the new
				// one.
				Summary = string.Empty;

				SetCommentTextBox(value);
				UpdateHelpButton();

				// With no object the error icon is cleared, since RefreshErrorProvider is not
				// reached.
				if (value == null)
				{
					// Select and no object
					this.m_errorProvider.SetError(this.m_summaryLabel, string.Empty);
					return;
				}

				SetSummary(value);
				RefreshErrorProvider(value);
			}
		}

		/// <summary>
		/// Gets the current Host object associated with the design surface.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected SequenceHost Host
		{
			get
			{
				if (m_helper == null)
				{
					return null;
				}

				return m_helper.Host;
			}
		}

		/// <summary>
		/// Gets the current Definition object associated with the design surface.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected SequenceDefinition Definition
		{
			get
			{
				if (Host == null)
				{
					return null;
				}

				return m_helper.Host.Definition;
			}
		}

		/// <summary>
		/// Gets the current Sequence Node Definition Builder.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected SequenceDefinitionBuilder Builder
		{
			get
			{
				if (this.Definition == null)
				{
					return null;
				}

				return ((m_helper.Host.Definition).Builder);
			}
		}

		/// <summary>
		/// Keeps the editor alive for remote callers for as long as it exists.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// Null gives a remote object an infinite lease, so it is not collected while remote
			// callers still hold it.
			return null;
		}

		/// <summary>
		/// Sets the error text shown by the error provider for the given control.
		/// </summary>
		public void SetError(Control control, string value)
		{
			m_errorProvider.SetError(control, value);
		}

		/// <summary>
		/// Sets the error text for the given control from an exception and all of its inner exceptions.
		/// </summary>
		public void SetError(Control control, Exception exception)
		{
			string message = string.Empty;
			if (exception != null)
			{
				message = exception.Message;
				exception = exception.InnerException;
				// Inner messages are appended one per line and indented, e.g. "Outer\r\n
				// Inner1\r\n  Inner2".
				while (exception != null)
				{
					message = message + "\r\n  " + exception.Message;
					exception = exception.InnerException;
				}
			}
			SetError(control, message);
		}

		/// <summary>
		/// Sets where the error icon is shown relative to the given control.
		/// </summary>
		protected void SetErrorIconAlignment(Control control, ErrorIconAlignment value)
		{
			m_errorProvider.SetIconAlignment(control, value);
		}

		/// <summary>
		/// Sets the space between the given control and its error icon.
		/// </summary>
		protected void SetErrorIconPadding(Control control, int padding)
		{
			m_errorProvider.SetIconPadding(control, padding);
		}

		/// <summary>
		/// Test the passed parameters to make sure everything is in place to create/insert a new 
		/// object.
		/// </summary>
		/// <param name="kind">Type of SequenceContentKind being Cut.</param>
		/// <param name="index">The index at which to CreateNewSelectedObject.</param>
		protected void CheckCreateParameters(SequenceContentKind kind, int index)
		{
			if (kind == null)
			{
				throw new ArgumentNullException("kind");
			}

			// Helper is checked before the index, since the index check needs Helper's node list.
			if (Helper == null)
			{
				throw new InvalidOperationException("Cannot create/insert items when the SequenceGuiHelper is null.");
			}

			// Index 0 is accepted; the valid range is 0 to node count minus 1, so an empty node
			// list rejects every index.
			if (index < 0 || index >= Helper.GetSequenceNodes().Count)
			{
				throw new ArgumentOutOfRangeException("index", index, "Index must be greater than 0, and less than the number of nodes.");
			}

			if (Host == null)
			{
				throw new InvalidOperationException("Cannot create/insert items when the SequenceHost is null.");
			}

			if (this.Definition == null)
			{
				throw new InvalidOperationException("Cannot create/insert items when the Definition is null.");
			}

			if (this.Builder == null)
			{
				throw new NullReferenceException("Cannot create/insert items when the SequenceDefinitionBuilder is null.");
			}
		}

		/// <summary>
		/// Test the passed parameters to make sure everything is in place to create/insert a new 
		/// object.
		/// </summary>
		/// <param name="kind">Type of SequenceContentKind being Cut.</param>
		/// <param name="index">The index at which to Insert.</param>
		protected void CheckInsertParameters(SequenceContentKind kind, int index)
		{
			CheckCreateParameters(kind, index);

			if ( this.SelectedObject == null)
			{
				throw new NullReferenceException("Can not insert when SelectedObject == null.");
			}
		}

		/// <summary>
		/// Creates the new selected object for the editor.
		/// </summary>
		/// <param name="kind">The kind of content to create.</param>
		/// <param name="proposedIndex">The current index where you would like to insert it.</param>
		/// <returns>The new object to be stored in SelectedObject.</returns>
		public virtual object CreateNewSelectedObject(SequenceContentKind kind, int proposedIndex)
		{
			CheckCreateParameters(kind, proposedIndex);
			NamedDefinition parentNode = Helper.FindParent(proposedIndex);
			string uniqueName = kind.DefaultItemName;
			if (parentNode is NamedItemList)
			{
				uniqueName = Helper.Host.Definition.Builder.FindUniqueName((parentNode as NamedItemList).Items, uniqueName);
			}

			SequenceItemDefinition newSequenceItem = null;

			// Kinds are matched on the full type name string; a kind naming any other definition
			// type yields null and nothing is selected.
			if (kind.DefinitionTypeId == (typeof(SequenceItemDefinition)).FullName)
			{
				// Create the instruction
				newSequenceItem = Host.Definition.Builder.SequenceItem.CreateDerivedSequenceItem(Type.GetType(kind.DefinitionTypeId), 
					uniqueName, 
					kind.HostObjectTypeId, 
					null, 
					null);
				
				// TypeId is set after creation from the kind's runtime type, separate from the
				// host object type passed in.
				newSequenceItem.TypeId = kind.RuntimeTypeId;
			}
			else if (kind.DefinitionTypeId == (typeof(FlowControlItemDefinition)).FullName)
			{
				// You must cast the return value to the correct type (FlowControlSequenceNode), or some Property Grids may complain.

				// Next, create the default property overrides based on the host object type of the kind.
				newSequenceItem = ((FlowControlItemDefinition)((Host.Definition.Builder.SequenceItem).CreateDerivedSequenceItem(typeof(FlowControlItemDefinition),
					uniqueName,
					String.Empty,
					(Host.Definition.Builder.SequenceItem).CreateMethodCallDefinition((typeof(ISequenceControl)).FullName, 
					(typeof(ITmExecutable)).GetMethod("Run"), null), null)));

				newSequenceItem.TypeId = kind.RuntimeTypeId;
				// Flow-control items get property overrides built from the kind's host object
				// type; these replace any properties set at creation.
				newSequenceItem.Properties = Host.Definition.Builder.SequenceItem.BuildDefaultOverrides(kind.HostObjectTypeId);
			}

			if (newSequenceItem != null)
			{
				newSequenceItem.Parent = Helper.FindParent(proposedIndex);
				// A default comment is applied only when the new item has none, so a comment set
				// during creation wins.
				if (newSequenceItem.Comment == null || newSequenceItem.Comment == string.Empty)
				{
					newSequenceItem.Comment = GetDefaultComment(kind, newSequenceItem);
				}
				// Setting SelectedObject here refreshes summary, comment and error icon;
				// InsertSelectedObject later relies on this object.
				this.SelectedObject = newSequenceItem;
			}

			return newSequenceItem;
		}

		/// <summary>
		/// Insert the SelectedObject that was previously created with a call to CreateNewSelectedObject.
		/// </summary>
		/// <param name="kind">The kind of content to insert.</param>
		/// <param name="index">Index at which to insert the object.</param>
		public virtual void InsertSelectedObject(SequenceContentKind kind, int index)
		{
			CheckInsertParameters(kind, index);

			// Objects that are not NamedDefinition, or not SequenceItemDefinition, are ignored
			// without error rather than inserted.
			if (!(SelectedObject is NamedDefinition))
			{
				return;
			}

			NamedDefinition p = ((NamedDefinition)SelectedObject).Parent;
			if (p != null)
			{
				// the condition will always be false, but just make sure...
				NamedDefinition mostRecentParent = Helper.FindParent(index);
				// Compares by FullName, not reference, so a parent rebuilt under the same name
				// still passes.
				if (mostRecentParent.FullName != p.FullName)
				{
					throw new ArgumentException("Can not insert the Selected Object.  The parent has changed since CreateNewSelectedObject() was called.", "index");
				}
			}

			if (!(SelectedObject is SequenceItemDefinition))
			{
				return;
			}

			SequenceItemDefinition item = (SequenceItemDefinition)SelectedObject;

			// insert after the currently selected index...
			Helper.AddSequenceItemAfter(item, index);

			if (item is FlowControlItemDefinition)
			{
				// Call-type flow control gets no inline block; every other flow-control kind gets
				// an inline FlowControlDefinition named after the item, added after the item is in
				// the sequence.
				bool createNoOp = (this.SelectedObject is FlowControlItemDefinition) &&
					(kind.RuntimeTypeId != typeof(FlowControlCallRuntime).FullName);

				if (createNoOp)
				{
					FlowControlDefinition flowControl = Builder.FlowControl.Create(item.FullName,
						kind.HostObjectTypeId,
						FlowControlUse.Inline);

					Builder.FlowControl.AddInline(item, flowControl);
				}
			}
		}

		/// <summary>
		/// Called when the ReadOnly property has changed. 
		/// Override to update the editor's controls accordingly.
		/// </summary>
		public virtual void OnReadOnlyChanged()
		{
		}

		/// <summary>
		/// Called when the DialogMode property has changed. 
		/// Override to update the editor's controls accordingly.
		/// </summary>
		public virtual void OnDialogModeChanged()
		{
		}

		/// <summary>
		/// Invokes Validation events, thus starting the validation process,
		/// when one UI element has signalled a Validation Request.
		/// </summary>
		public virtual void OnValidationRequested(EventArgs e)
		{
			if (this.ValidationRequested != null)
			{
				this.ValidationRequested(SelectedObject, e);
			}
		}

		/// <summary>
		/// Override to add additional summary signal processing.
		/// </summary>
		public virtual void OnSummaryChanged(EventArgs e)
		{
			// forward Summary changes to the UI backend.
			if (this.SummaryChanged != null)
			{
				this.SummaryChanged(this.SelectedObject, e);
			}
		}

		/// <summary>
		/// On Loading the Editor, gets what Help is available and Shows or Hides
		/// the help button accordingly to what help is available for the given
		/// object.
		/// </summary>
		private void Editor_Load(object sender, EventArgs e)
		{
			UpdateHelpButton();
		}

		/// <summary>
		/// Causes the validation flag to be lowered, and reset, on
		/// the gain of control focus for the special editor.
		/// </summary>
		private void Editor_Enter(object sender, System.EventArgs e)
		{		
			this.m_validationNeeded = false;
		}

		/// <summary>
		/// Causes the validation events to be signalled if necessary when the
		/// focus of the editors is lost. If an editor is not ValidationNeeded, 
		/// it is not needed to perform any of the required validations.
		/// </summary>
		private void Editor_Leave(object sender, System.EventArgs e)
		{		
			// The summary is refreshed before validation is requested, so SummaryChanged listeners
			// see the new text first.
			if (this.ValidationNeeded && this.SelectedObject != null)
			{
				this.Summary = this.SelectedObject.ToString();
			}
			// In dialog mode no validation request is raised on leave.
			if (this.DialogMode == false && this.ValidationNeeded == true)
			{
				this.OnValidationRequested(new System.EventArgs());
			}
		}	
		
		/// <summary>
		/// Makes sure the control is refreshed and the data is always
		/// refreshed as well when the SelectedObject property is set.
		/// </summary>
		private void Editor_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible == true)
			{
				RefreshSummaryControls(SelectedObject);
				RefreshErrorProvider(SelectedObject);
			}
		}

		/// <summary>
		/// Handler for setting the new Summaries when the actual size of
		/// the Editor changes.
		/// </summary>
		private void m_summaryLabel_Resize(object sender, EventArgs e)
		{
			RefreshSummaryControls(SelectedObject);
		}

		private void m_summaryBoxLabel_Paint(object sender, PaintEventArgs e)
		{
			if (!(sender is Label)) return;
			if (!((Label)sender).Visible) return;

			// Width minus 1 keeps the right and bottom edges inside the drawable area; lines stop
			// one pixel short of each corner so the corners stay open.
			Rectangle border = new Rectangle(0, 0, ((Label)sender).Width - 1, ((Label)sender).Height - 1);

			Point topLeft = new Point(border.Left + 1, border.Top);
			Point topRight = new Point(border.Right - 1, border.Top);
			e.Graphics.DrawLine(SystemPens.ControlDark, topLeft, topRight);

			topLeft = new Point(border.Left + 1, border.Bottom);
			topRight = new Point(border.Right - 1, border.Bottom);
			e.Graphics.DrawLine(SystemPens.ControlDark, topLeft, topRight);

			topLeft = new Point(border.Left, border.Top + 1);
			topRight = new Point(border.Left, border.Bottom - 1);
			e.Graphics.DrawLine(SystemPens.ControlDark, topLeft, topRight);

			topLeft = new Point(border.Right, border.Top + 1);
			topRight = new Point(border.Right, border.Bottom - 1);
			e.Graphics.DrawLine(SystemPens.ControlDark, topLeft, topRight);
		}

		private void DrawDarkBorder_Paint(object sender, PaintEventArgs e)
		{
			if (!(sender is Control)) return;

			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, ((Control)sender).Width - 2, ((Control)sender).Height - 2);
		}

		/// <summary>
		/// Makes sure the Summary and error providers are updated whenever the
		/// SelectedObject is changed.
		/// </summary>
		public void Sequence_DefinitionChanged(object sender, DefinitionChangeEventArgs e)
		{
			// The flag is only raised here, never lowered; only Editor_Enter clears it, so one
			// real change keeps validation pending until the editor is entered again.
			if (!m_validationNeeded)
			{
				m_validationNeeded = (e.ChangeCode != ChangeCode.None);
			}

			// Only child changes refresh the summary and error icon, and only while visible;
			// Editor_VisibleChanged catches up when the editor is shown again.
			if (this.Visible && e.ChangeCode == ChangeCode.ChildChange)
			{
				// multi- threaded support
				if (this.InvokeRequired == true)
				{
					object[] inParams = new object[]{sender, e};
					this.Invoke(new DefinitionChangeEventHandler(Sequence_DefinitionChanged), inParams );
					return;
				}
				
				SetSummary(SelectedObject);
				RefreshErrorProvider(SelectedObject);
			}
		}

		/// <summary>
		/// Displays the help file when the help button is pressed.
		/// </summary>
		private void m_helpButton_Click(object sender, EventArgs e)
		{			
			this.Cursor = Cursors.WaitCursor;
			
			SequenceGuiHelper.ShowHelp(HelpChm, HelpHtm);
			
			this.Cursor = Cursors.Default;
		}

		private void m_commentTextBox_Enter(object sender, EventArgs e)
		{
			m_commentChanged = false;

			if ((SelectedObject != null) &&
				(SelectedObject is Definition))
			{
				m_commentTextBox.ReadOnly = ReadOnly;

				// An empty comment is fully selected on entry so typing replaces the placeholder
				// text.
				if ((!ReadOnly) && (((Definition)SelectedObject).Comment == string.Empty))
				{
					m_commentTextBox.SelectAll();
				}
			}
		}

		private void m_commentTextBox_MouseUp(object sender, MouseEventArgs e)
		{
			if ((!ReadOnly) &&
				(SelectedObject != null) &&
				(SelectedObject is Definition) &&
				(((Definition)SelectedObject).Comment == string.Empty))
			{
				m_commentTextBox.SelectAll();
			}
		}

		private void m_commentTextBox_TextChanged(object sender, EventArgs e)
		{
			m_commentChanged = true; 
		}

		private void m_commentTextBox_Validating(object sender, CancelEventArgs e)
		{
			// If nothing was typed, an empty comment makes the box read-only again; an existing
			// comment stays editable.
			if (!m_commentChanged)
			{
				if (SelectedObject == null ||
					!(SelectedObject is Definition) ||
					((Definition)SelectedObject).Comment == null ||
					((Definition)SelectedObject).Comment.Length == 0)
				{
					m_commentTextBox.ReadOnly = true;
				}
				return;
			}

			if (!(SelectedObject is Definition))
			{
				return;
			}

			try
			{
				((Definition)SelectedObject).Comment = m_commentTextBox.Text;
			}

			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, SR.GetString("Comment"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Cancel = true;
			}

			finally
			{
				SetCommentTextBox(SelectedObject);
			}
		}

		/// <summary>
		/// Setting Text raises TextChanged and marks the comment changed; m_commentTextBox_Enter
		/// resets the flag.
		/// </summary>
		private void SetCommentTextBox(object selectedObject)
		{
			m_commentTextBox.ReadOnly = false;
			m_commentTextBox.Text = string.Empty;

			if (selectedObject is Definition)
			{
				string comment = ((Definition)selectedObject).Comment;
				if ((comment != null) && (comment != string.Empty))
				{
					m_commentTextBox.Text = comment;
					m_commentTextBox.ReadOnly = false;
				}
			}
		}

		/// <summary>
		/// Sets the object summary.
		/// </summary>
		private void SetSummary(object value)
		{
			if(value is NamedDefinition)
			{
				try
				{
					string newSummary = value.ToString();
					// A ToString that only returns the type's full name is treated as no summary,
					// so the previous summary is kept.
					if(newSummary != value.GetType().FullName && newSummary != m_summary)
					{
						m_summary = newSummary;
						RefreshSummaryControls(value);
					}
				}
				catch (Exception ex)
				{
					m_summary = ex.Message;
					RefreshSummaryControls(value);
				}
			}
		}

		private void RefreshSummaryControls(object o)
		{
			this.m_summaryLabel.Visible = true;
			this.m_summaryBoxLabel.Visible = true;

			// An empty summary means the object gave nothing useful; a named object falls back to
			// its display name and anything else hides both summary labels.
			if (m_summary == string.Empty)
			{
				if (o is NamedDefinition)
				{
					m_summaryLabel.Text = SequenceGuiHelper.GetDisplayName(((NamedDefinition)o).Name);
				}
				else
				{
					this.m_summaryLabel.Visible = false;
					this.m_summaryBoxLabel.Visible = false;
				}

				return;
			}

			string toShow = SR.GetString("Summary");

			SequenceContentKind kind;
			if (o is NamedDefinition)
			{
				kind = ((NamedDefinition)o).ContentKind;
				if (kind != null)
				{
					toShow = kind.DisplayName;
				}
			}
			if(o is SequenceItemDefinition && ((SequenceItemDefinition)o).Enabled == false)
			{
				toShow = SR.GetString("Disabled") + toShow;
			}
			toShow += SR.GetString("SummarySeparator");


			// one way or the other, don't let it get over this size
			if (m_summary.Length < 2000)
			{
				this.m_summaryLabel.Text = toShow + m_summary;
			}
			else
			{
				this.m_summaryLabel.Text = toShow + m_summary.Substring(0, 2000);
			}

			// If there isn't enough room for the text, make it a ... string to fit
			if (this.m_summaryLabel.PreferredWidth <= this.m_summaryLabel.Width)
			{
				m_toolTip.SetToolTip(this.m_summaryLabel, string.Empty);
				return;
			}

			// Text wider than the primary screen could not be read in a tooltip either, so a fixed
			// notice is shown instead.
			if (m_summaryLabel.PreferredWidth > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width)
			{
				m_toolTip.SetToolTip(this.m_summaryLabel, "<Summary too large to display>");
			}
			else
			{
				m_toolTip.SetToolTip(this.m_summaryLabel, this.m_summaryLabel.Text);
			}

			// Below 32 pixels there is no room for useful text plus an ellipsis, so the full text
			// is left and only the tooltip carries it.
			if (m_summaryLabel.Width < 32)
			{
				return;
			}

			// Shrinks by proportion rather than one character at a time, so long text converges in
			// a few passes. Example: 200 chars with PreferredWidth 400 and Width 300 gives
			// 200/400*300-3 = 147 chars, then "..." is added. The loop stops at 4 chars, so very
			// narrow labels can still overflow.
			while (m_summaryLabel.PreferredWidth > m_summaryLabel.Width && m_summaryLabel.Text.Length > 4)
			{
				int	widthOfNewTextInChars = (int)(((double)(m_summaryLabel.Text.Length) 
								/  m_summaryLabel.PreferredWidth) * m_summaryLabel.Width) - 3;
				// A tiny Width relative to PreferredWidth can make the estimate negative, and
				// Substring would throw on a negative length.
				if (widthOfNewTextInChars < 0)
				{
					widthOfNewTextInChars = 0;
				}
				this.m_summaryLabel.Text = m_summaryLabel.Text.Substring(0, widthOfNewTextInChars) + "...";
			}
		}

		private void RefreshErrorProvider(object value)
		{
			// A null problem list leaves no error; an empty list sets the description built from
			// no problems.
			if (value is IValidatable)
			{
				ProblemList problems = ((IValidatable)value).Validate();

				if (problems != null)
				{
					string problemDescription = string.Empty;

					foreach (Problem problem in problems)
					{
						problemDescription = SequenceGuiHelper.AddProblemDescription(
							problemDescription, 
							problem.FullDescription);
					}

					this.m_errorProvider.SetError(this.m_summaryLabel, problemDescription);
					return;
				}
			}

			// clear error
			this.m_errorProvider.SetError(this.m_summaryLabel, string.Empty);
		}

		/// <summary>
		/// Updates the Help button, making it visible or not depending
		/// on whether ther is any help files for the Editor.
		/// If the button is not visible, SummaryLabel takes all the width of the editor.
		/// </summary>
		private void UpdateHelpButton()
		{
			// Help is shown only when both the help file and a topic exist; the base HelpHtm is
			// empty, so derived editors must supply a topic.
			bool helpEnabled = HelpChm.Length > 0 && HelpHtm.Length > 0;
			this.m_helpButton.Visible = helpEnabled;

			// The summary box keeps equal left and right margins; with help, it also leaves a
			// left-margin gap before the button.
			int totalWidth = Width - 2 * m_summaryBoxLabel.Left;
			if (helpEnabled == true)
			{
				m_summaryBoxLabel.Width = totalWidth - m_helpButton.Width - m_summaryBoxLabel.Left;
				m_helpButton.Left = m_summaryBoxLabel.Right + m_summaryBoxLabel.Left;
			}
			else
			{
				 m_summaryBoxLabel.Width = totalWidth;
			}
			// The inner label keeps the same inset from the box on both sides.
			m_summaryLabel.Width = m_summaryBoxLabel.Width - 2 * (m_summaryLabel.Left - m_summaryBoxLabel.Left);
		}
	} // class Editor
} // namespace
