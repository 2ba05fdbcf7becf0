namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;

	// Designer half: creates and lays out the controls this page declares. Both radio buttons
	// sit on the page itself, so they exclude each other; the group boxes frame the two choices.
	public partial class SelectSessionTypePage
	{
		private void InitializeComponent()
		{
			this.m_driverRadioButton = new RadioButton();
			this.m_driversTextBox = new TextBox();
			this.m_selectLabel = new Label();
			this.m_comboBox = new ComboBox();
			this.m_linkLabel = new LinkLabel();
			this.m_iviCAppearAsVppTextBox = new TextBox();
			this.m_orLabel = new Label();
			this.m_directIoRadioButton = new RadioButton();
			this.m_helpLinkLabel = new LinkLabel();
			this.m_leftGroupBox = new GroupBox();
			this.m_rightGroupBox = new GroupBox();
			this.SuspendLayout();
			this.m_driverRadioButton.Location = new Point(20, 80);
			this.m_driverRadioButton.Size = new Size(480, 20);
			this.m_driverRadioButton.Text = "Use an instrument driver";
			this.m_driverRadioButton.Checked = true;
			this.m_driverRadioButton.CheckedChanged += new System.EventHandler(this.m_driverRadioButton_CheckedChanged);
			this.m_driversTextBox.Location = new Point(36, 102);
			this.m_driversTextBox.Size = new Size(480, 44);
			this.m_driversTextBox.Multiline = true;
			this.m_driversTextBox.ReadOnly = true;
			this.m_driversTextBox.BorderStyle = BorderStyle.None;
			this.m_driversTextBox.TabStop = false;
			this.m_selectLabel.Location = new Point(36, 150);
			this.m_selectLabel.Size = new Size(480, 18);
			this.m_selectLabel.Text = "Select a driver:";
			this.m_comboBox.Location = new Point(36, 170);
			this.m_comboBox.Size = new Size(320, 21);
			this.m_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_comboBox_SelectedIndexChanged);
			this.m_linkLabel.Location = new Point(36, 198);
			this.m_linkLabel.Size = new Size(300, 18);
			this.m_linkLabel.Text = "Find instrument drivers on the web";
			this.m_linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_linkLabel_LinkClicked);
			this.m_iviCAppearAsVppTextBox.Location = new Point(36, 220);
			this.m_iviCAppearAsVppTextBox.Size = new Size(480, 32);
			this.m_iviCAppearAsVppTextBox.Multiline = true;
			this.m_iviCAppearAsVppTextBox.WordWrap = false; // Mono wraps it at the default width when its handle is made
			this.m_iviCAppearAsVppTextBox.ReadOnly = true;
			this.m_iviCAppearAsVppTextBox.BorderStyle = BorderStyle.None;
			this.m_iviCAppearAsVppTextBox.TabStop = false;
			this.m_iviCAppearAsVppTextBox.Text = "An IVI-C driver may also appear as a VXIplug&play driver with the same prefix.";
			this.m_orLabel.Location = new Point(20, 266);
			this.m_orLabel.Size = new Size(60, 18);
			this.m_orLabel.Text = "- or -";
			this.m_directIoRadioButton.Location = new Point(20, 298);
			this.m_directIoRadioButton.Size = new Size(480, 20);
			this.m_directIoRadioButton.Text = "Use Direct I/O (VISA commands sent to the instrument)";
			this.m_directIoRadioButton.CheckedChanged += new System.EventHandler(this.m_directIoRadioButton_CheckedChanged);
			this.m_helpLinkLabel.Location = new Point(20, 340);
			this.m_helpLinkLabel.Size = new Size(300, 18);
			this.m_helpLinkLabel.Text = "Help on driver types";
			this.m_helpLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_helpLinkLabel_LinkClicked);
			this.m_leftGroupBox.Location = new Point(10, 70);
			this.m_leftGroupBox.Size = new Size(516, 190);
			this.m_leftGroupBox.TabStop = false;
			this.m_rightGroupBox.Location = new Point(10, 288);
			this.m_rightGroupBox.Size = new Size(516, 40);
			this.m_rightGroupBox.TabStop = false;
			this.Controls.AddRange(new Control[] {
				this.m_driverRadioButton, this.m_driversTextBox, this.m_selectLabel, this.m_comboBox,
				this.m_linkLabel, this.m_iviCAppearAsVppTextBox, this.m_orLabel, this.m_directIoRadioButton,
				this.m_helpLinkLabel, this.m_leftGroupBox, this.m_rightGroupBox});
			this.Name = "SelectSessionTypePage";
			this.Size = new Size(540, 410);
			this.ResumeLayout(false);
		}
	}
}
