namespace Agilent.TMToolkit.VSWizards
{
	using System.Drawing;
	using System.Windows.Forms;
	// Designer half: creates and lays out the controls this page declares.
	internal partial class VxipnpConfigSessionPage
	{
		private void InitializeComponent()
		{
			this.m_vxipnpLogicalNameSessionEditor = new Agilent.TMToolkit.Utils.VxipnpLogicalNameSessionEditor();
			this.groupBox1 = new GroupBox();
			this.m_SaveConfigFileCheckBox = new CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.m_vxipnpLogicalNameSessionEditor.Location = new Point(16, 72);
			this.m_vxipnpLogicalNameSessionEditor.Size = new Size(420, 124);
			this.m_vxipnpLogicalNameSessionEditor.Name = "m_vxipnpLogicalNameSessionEditor";
			this.groupBox1.Location = new Point(16, 204);
			this.groupBox1.Size = new Size(500, 48);
			this.groupBox1.Text = "Configuration store";
			this.groupBox1.Controls.Add(this.m_SaveConfigFileCheckBox);
			this.m_SaveConfigFileCheckBox.Location = new Point(12, 18);
			this.m_SaveConfigFileCheckBox.Size = new Size(470, 22);
			this.m_SaveConfigFileCheckBox.Text = "Save the configuration store when the wizard finishes";
			this.Controls.AddRange(new Control[] { this.m_vxipnpLogicalNameSessionEditor, this.groupBox1 });
			this.HeaderText = "Configure the VXIplug&play session";
			this.Name = "VxipnpConfigSessionPage";
			this.Size = new Size(540, 410);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
