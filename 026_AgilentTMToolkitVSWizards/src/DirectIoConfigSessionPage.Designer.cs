namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;
	// Designer half: creates and lays out the controls this page declares.
	internal partial class DirectIoConfigSessionPage
	{
		private void InitializeComponent()
		{
			this.m_directIOLogicalNameSessionEditor = new Agilent.TMToolkit.Utils.DirectIOLogicalNameSessionEditor();
			this.groupBox1 = new GroupBox();
			this.m_SaveConfigFileCheckBox = new CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.m_directIOLogicalNameSessionEditor.Location = new Point(16, 72);
			this.m_directIOLogicalNameSessionEditor.Size = new Size(420, 148);
			this.m_directIOLogicalNameSessionEditor.Name = "m_directIOLogicalNameSessionEditor";
			this.groupBox1.Location = new Point(16, 228);
			this.groupBox1.Size = new Size(500, 48);
			this.groupBox1.Text = "Configuration store";
			this.groupBox1.Controls.Add(this.m_SaveConfigFileCheckBox);
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			this.m_SaveConfigFileCheckBox.Location = new Point(12, 18);
			this.m_SaveConfigFileCheckBox.Size = new Size(470, 22);
			this.m_SaveConfigFileCheckBox.Text = "Save the configuration store when the wizard finishes";
			this.Controls.AddRange(new Control[] { this.m_directIOLogicalNameSessionEditor, this.groupBox1 });
			this.HeaderText = "Configure the Direct I/O session";
			this.Name = "DirectIoConfigSessionPage";
			this.Size = new Size(540, 410);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
