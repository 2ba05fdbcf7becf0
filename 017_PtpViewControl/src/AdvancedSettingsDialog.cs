/*
 * Modal dialog for editing PTP clock settings: the public text boxes, check boxes and drop-down
 * lists are visible outside the form, so other code can set and read them. Update closes the
 * dialog with DialogResult.OK, and so does Enter through AcceptButton; Cancel closes it with
 * Cancel. No parsing or checking of the entered values happens here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PtpViewControl
{
    public class AdvancedSettingsDialog : Form
    {
        private IContainer components;
        public TextBox    DomainTextBox;
        public TextBox    Priority1TextBox;
        public TextBox    Priority2TextBox;
        public TextBox    SyncIntervalTextBox;
        public TextBox    AnnounceIntervalTextBox;
        public TextBox    UtcOffsetTextBox;
        public CheckBox Leap59CheckBox;
        public CheckBox Leap61CheckBox;
        public CheckBox PtpTimeScaleCheckBox;
        public CheckBox UtcOffsetValidCheckBox;
        public ComboBox ClockAccuracyComboBox;
        public ComboBox TimeSourceComboBox;
        private Label   label7;
        private Label   label8;

        // Windows Form Designer support

        public AdvancedSettingsDialog()
        {
            this.InitializeComponent();
        }

        // Dispose pattern

        protected override void Dispose(Boolean disposing)
        {
            // The null check covers disposal before InitializeComponent has created the container
            // that owns the tooltip.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Button Update_Button;
        private Button Cancel_Button;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private ToolTip toolTip1;

        /// <summary>
        /// Both drop-down lists only accept their listed items, and nothing is selected until the
        /// index is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AdvancedSettingsDialog));
            this.Update_Button = new Button();
            this.Cancel_Button = new Button();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.DomainTextBox = new TextBox();
            this.Priority1TextBox = new TextBox();
            this.Priority2TextBox = new TextBox();
            this.SyncIntervalTextBox = new TextBox();
            this.AnnounceIntervalTextBox = new TextBox();
            this.UtcOffsetTextBox = new TextBox();
            this.Leap59CheckBox = new CheckBox();
            this.Leap61CheckBox = new CheckBox();
            this.PtpTimeScaleCheckBox = new CheckBox();
            this.UtcOffsetValidCheckBox = new CheckBox();
            this.ClockAccuracyComboBox = new ComboBox();
            this.label7 = new Label();
            this.TimeSourceComboBox = new ComboBox();
            this.label8 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // Update_Button
            // 
            this.Update_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Update_Button.Location = new System.Drawing.Point(109, 224);
            this.Update_Button.Name = "Update_Button";
            this.Update_Button.Size = new System.Drawing.Size(75, 23);
            this.Update_Button.TabIndex = 12;
            this.Update_Button.Text = "Update";
            this.toolTip1.SetToolTip(this.Update_Button, "Update the selected clock with changes made to these parameters.");
            this.Update_Button.UseVisualStyleBackColor = true;
            // 
            // Cancel_Button
            // 
            this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_Button.Location = new System.Drawing.Point(200, 224);
            this.Cancel_Button.Name = "Cancel_Button";
            this.Cancel_Button.Size = new System.Drawing.Size(75, 23);
            this.Cancel_Button.TabIndex = 13;
            this.Cancel_Button.Text = "Cancel";
            this.Cancel_Button.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(48, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Domain";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(47, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Priority1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(47, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Priority2";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(195, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Sync Interval (sec)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(170, 54);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Announce Interval (sec)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(204, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(86, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "UTC Offset (sec)";
            // 
            // DomainTextBox
            // 
            this.DomainTextBox.Location = new System.Drawing.Point(97, 23);
            this.DomainTextBox.Name = "DomainTextBox";
            this.DomainTextBox.Size = new System.Drawing.Size(50, 20);
            this.DomainTextBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.DomainTextBox, "PTP domain with which this clock will interact.");
            // 
            // Priority1TextBox
            // 
            this.Priority1TextBox.Location = new System.Drawing.Point(97, 50);
            this.Priority1TextBox.Name = "Priority1TextBox";
            this.Priority1TextBox.Size = new System.Drawing.Size(50, 20);
            this.Priority1TextBox.TabIndex = 1;
            this.toolTip1.SetToolTip(this.Priority1TextBox, "Priority of clock for master selection; Lower values win.");
            // 
            // Priority2TextBox
            // 
            this.Priority2TextBox.Location = new System.Drawing.Point(97, 77);
            this.Priority2TextBox.Name = "Priority2TextBox";
            this.Priority2TextBox.Size = new System.Drawing.Size(50, 20);
            this.Priority2TextBox.TabIndex = 2;
            this.toolTip1.SetToolTip(this.Priority2TextBox, "Priority of clock for master selection, all else equal.  Lower values win.");
            // 
            // SyncIntervalTextBox
            // 
            this.SyncIntervalTextBox.Location = new System.Drawing.Point(296, 23);
            this.SyncIntervalTextBox.Name = "SyncIntervalTextBox";
            this.SyncIntervalTextBox.Size = new System.Drawing.Size(50, 20);
            this.SyncIntervalTextBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.SyncIntervalTextBox, "How frequently to synchronize clocks if master.");
            // 
            // AnnounceIntervalTextBox
            // 
            this.AnnounceIntervalTextBox.Location = new System.Drawing.Point(296, 50);
            this.AnnounceIntervalTextBox.Name = "AnnounceIntervalTextBox";
            this.AnnounceIntervalTextBox.Size = new System.Drawing.Size(50, 20);
            this.AnnounceIntervalTextBox.TabIndex = 4;
            this.toolTip1.SetToolTip(this.AnnounceIntervalTextBox, "How frequently to check which clock should be master.");
            // 
            // UtcOffsetTextBox
            // 
            this.UtcOffsetTextBox.Location = new System.Drawing.Point(296, 77);
            this.UtcOffsetTextBox.Name = "UtcOffsetTextBox";
            this.UtcOffsetTextBox.Size = new System.Drawing.Size(50, 20);
            this.UtcOffsetTextBox.TabIndex = 5;
            this.toolTip1.SetToolTip(this.UtcOffsetTextBox, "Difference between International Atomic Time (TAI) and Universal Coordinated Time (UTC)");
            // 
            // Leap59CheckBox
            // 
            this.Leap59CheckBox.AutoSize = true;
            this.Leap59CheckBox.Location = new System.Drawing.Point(88, 165);
            this.Leap59CheckBox.Name = "Leap59CheckBox";
            this.Leap59CheckBox.Size = new System.Drawing.Size(62, 17);
            this.Leap59CheckBox.TabIndex = 8;
            this.Leap59CheckBox.Text = "Leap59";
            this.toolTip1.SetToolTip(this.Leap59CheckBox, "Set if the last minute of the day will contain 59 seconds.");
            this.Leap59CheckBox.UseVisualStyleBackColor = true;
            // 
            // Leap61CheckBox
            // 
            this.Leap61CheckBox.AutoSize = true;
            this.Leap61CheckBox.Location = new System.Drawing.Point(200, 165);
            this.Leap61CheckBox.Name = "Leap61CheckBox";
            this.Leap61CheckBox.Size = new System.Drawing.Size(62, 17);
            this.Leap61CheckBox.TabIndex = 10;
            this.Leap61CheckBox.Text = "Leap61";
            this.toolTip1.SetToolTip(this.Leap61CheckBox, "Set if the last minute of the day will contain 61 seconds.");
            this.Leap61CheckBox.UseVisualStyleBackColor = true;
            // 
            // PtpTimeScaleCheckBox
            // 
            this.PtpTimeScaleCheckBox.AutoSize = true;
            this.PtpTimeScaleCheckBox.Location = new System.Drawing.Point(87, 189);
            this.PtpTimeScaleCheckBox.Name = "PtpTimeScaleCheckBox";
            this.PtpTimeScaleCheckBox.Size = new System.Drawing.Size(103, 17);
            this.PtpTimeScaleCheckBox.TabIndex = 9;
            this.PtpTimeScaleCheckBox.Text = "PTP Time Scale";
            this.toolTip1.SetToolTip(this.PtpTimeScaleCheckBox, "Set if the clock is using the PTP time scale.");
            this.PtpTimeScaleCheckBox.UseVisualStyleBackColor = true;
            // 
            // UtcOffsetValidCheckBox
            // 
            this.UtcOffsetValidCheckBox.AutoSize = true;
            this.UtcOffsetValidCheckBox.Location = new System.Drawing.Point(200, 189);
            this.UtcOffsetValidCheckBox.Name = "UtcOffsetValidCheckBox";
            this.UtcOffsetValidCheckBox.Size = new System.Drawing.Size(105, 17);
            this.UtcOffsetValidCheckBox.TabIndex = 11;
            this.UtcOffsetValidCheckBox.Text = "UTC Offset Valid";
            this.toolTip1.SetToolTip(this.UtcOffsetValidCheckBox, "Set if the UTC offset value is known to be valid.");
            this.UtcOffsetValidCheckBox.UseVisualStyleBackColor = true;
            // 
            // ClockAccuracyComboBox
            // 
            this.ClockAccuracyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ClockAccuracyComboBox.FormattingEnabled = true;
            this.ClockAccuracyComboBox.Items.AddRange(new object[] {
            "Max25nsError",
            "Max100nsError",
            "Max250nsError",
            "Max1usError",
            "Max2_5usError",
            "Max10usError",
            "Max25usError",
            "Max100usError",
            "Max250usError",
            "Max1msError",
            "Max2_5msError",
            "Max10msError",
            "Max25msError",
            "Max100msError",
            "Max250msError",
            "Max1sError",
            "Max10sError",
            "MaxGreaterThan10sError",
            "Unknown"});
            this.ClockAccuracyComboBox.Location = new System.Drawing.Point(44, 125);
            this.ClockAccuracyComboBox.Name = "ClockAccuracyComboBox";
            this.ClockAccuracyComboBox.Size = new System.Drawing.Size(140, 21);
            this.ClockAccuracyComboBox.TabIndex = 6;
            this.toolTip1.SetToolTip(this.ClockAccuracyComboBox, "Estimate of the clock accuracy considering all error sources.  Affects master sel" +
        "ection.");
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(44, 109);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(82, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Clock Accuracy";
            // 
            // TimeSourceComboBox
            // 
            this.TimeSourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TimeSourceComboBox.FormattingEnabled = true;
            this.TimeSourceComboBox.Items.AddRange(new object[] {
            "AtomicClock",
            "GlobalPositioningSystem",
            "TerrestrialRadio",
            "PrecisionTimeProtocol",
            "NetworkTimeProtocol",
            "HandSet",
            "Other",
            "InternalOscillator"});
            this.TimeSourceComboBox.Location = new System.Drawing.Point(208, 125);
            this.TimeSourceComboBox.Name = "TimeSourceComboBox";
            this.TimeSourceComboBox.Size = new System.Drawing.Size(140, 21);
            this.TimeSourceComboBox.TabIndex = 7;
            this.toolTip1.SetToolTip(this.TimeSourceComboBox, "Synchronization time source.   Affects master selection.");
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(205, 109);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 13);
            this.label8.TabIndex = 21;
            this.label8.Text = "Time Source";
            // 
            // AdvancedSettingsDialog
            // 
            this.AcceptButton = this.Update_Button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 266);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.TimeSourceComboBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.ClockAccuracyComboBox);
            this.Controls.Add(this.UtcOffsetValidCheckBox);
            this.Controls.Add(this.PtpTimeScaleCheckBox);
            this.Controls.Add(this.Leap61CheckBox);
            this.Controls.Add(this.Leap59CheckBox);
            this.Controls.Add(this.UtcOffsetTextBox);
            this.Controls.Add(this.AnnounceIntervalTextBox);
            this.Controls.Add(this.SyncIntervalTextBox);
            this.Controls.Add(this.Priority2TextBox);
            this.Controls.Add(this.Priority1TextBox);
            this.Controls.Add(this.DomainTextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Cancel_Button);
            this.Controls.Add(this.Update_Button);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AdvancedSettingsDialog";
            this.Text = "Advanced Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
