/*
 * Provides a reusable wizard page for wrapper setup that derived pages specialize by overriding
 * Prefix, GenerateXmlFile, NextPage and SessionDriverType, each of which throws here. On entering
 * forward it records the previous page and builds its header and info text from localized format
 * strings, the prefix and the session driver type. Checkbox state flows into GenerateXmlFile both
 * on every toggle and when leaving forward, which then routes to NextPage. Leaving backward
 * returns to the recorded page.
 */
using System;
using System.Windows.Forms;

using Agilent.TMFramework.InternalUtils.WinForms;
using Agilent.TMFramework.InternalUtils;

namespace Agilent.TMToolkit.VSWizards
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class WrapSetupTemplatePage : Agilent.TMFramework.InternalUtils.WinForms.InteriorPage
	{
		// Keep track of which page we are coming from.
		private WizardPage m_fromPage = null;
		private CheckBox m_intellisenseCheckBox;
		private System.Windows.Forms.TextBox m_infoTextBox;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public WrapSetupTemplatePage() : base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Read while entering the page to fill the subheader, so a derived page that leaves this
		/// unoverridden fails at that point.
		/// </summary>
		protected virtual string Prefix
		{
			get
			{
				throw new NotImplementedException("Property Prefix was not Implemented");
			}
		}

		/// <summary>
		/// Only a setter exists; derived pages receive the checkbox value through it and never hand
		/// one back.
		/// </summary>
		protected virtual bool GenerateXmlFile
		{
			set
			{
				throw new NotImplementedException("Property GenerateXmlFile was not Implemented");
			}
		}

		protected virtual WizardPage NextPage
		{
			get
			{
				throw new NotImplementedException("Property WizardPage was not Implemented");
			}
		}

		protected virtual SessionDriverType SessionDriverType
		{
			get
			{
				throw new NotImplementedException("Property SessionDriverType was not Implemented");
			}
		}

		protected override void OnEnteringPageForward(WizardPage fromPage)
		{
			// Remember where we came from.  We need it just in case the user decides to
			// go back later.
			m_fromPage = fromPage; 

			// Read once so the subheader and the info text describe the same driver type.
			SessionDriverType sessionDriverType = SessionDriverType;

			// Setup the header fields
			HeaderText = ResMgr.GetString("WrapSetup_Header");
			string newDriverMode = ConfigStoreUtils.SessionDriverTypeStringWinForms(sessionDriverType);
			string fmt1 = ResMgr.GetString("WrapSetup_SubHeader_XY"); // string.Format that I can use with Prefix and Driver Mode
			SubHeaderText = string.Format(fmt1, Prefix, newDriverMode);

			// The info text uses a different string form of the driver type than the WinForms one
			// used for the subheader.
			newDriverMode = ConfigStoreUtils.SessionDriverTypeString(sessionDriverType);
			fmt1 = ResMgr.GetString("WrapperSetup_InfoLines");
			m_infoTextBox.Text = string.Format(fmt1, newDriverMode);
		}

		protected override void OnLeavingPageForward(ref WizardPage toPage, ref bool cancelLeave)
		{
			// Pushed again here because the checkbox starts checked, so if the user never toggles
			// it the change handler never fires.
			GenerateXmlFile = m_intellisenseCheckBox.Checked;
			// cancelLeave is never set, so moving forward is never blocked by this page.
			toPage = NextPage;
		}

		protected override void OnLeavingPageBackward(ref WizardPage toPage, ref bool cancelLeave)
		{
			// Go back to the page that we came from.
			toPage = m_fromPage;
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WrapSetupTemplatePage));
			this.m_intellisenseCheckBox = new System.Windows.Forms.CheckBox();
			this.m_infoTextBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_intellisenseCheckBox
			// 
			this.m_intellisenseCheckBox.AccessibleDescription = ((string)(resources.GetObject("m_intellisenseCheckBox.AccessibleDescription")));
			this.m_intellisenseCheckBox.AccessibleName = ((string)(resources.GetObject("m_intellisenseCheckBox.AccessibleName")));
			this.m_intellisenseCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_intellisenseCheckBox.Anchor")));
			this.m_intellisenseCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_intellisenseCheckBox.Appearance")));
			this.m_intellisenseCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_intellisenseCheckBox.BackgroundImage")));
			this.m_intellisenseCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_intellisenseCheckBox.CheckAlign")));
			this.m_intellisenseCheckBox.Checked = true;
			this.m_intellisenseCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_intellisenseCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_intellisenseCheckBox.Dock")));
			this.m_intellisenseCheckBox.Enabled = ((bool)(resources.GetObject("m_intellisenseCheckBox.Enabled")));
			this.m_intellisenseCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_intellisenseCheckBox.FlatStyle")));
			this.m_intellisenseCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_intellisenseCheckBox.Font")));
			this.m_intellisenseCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_intellisenseCheckBox.Image")));
			this.m_intellisenseCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_intellisenseCheckBox.ImageAlign")));
			this.m_intellisenseCheckBox.ImageIndex = ((int)(resources.GetObject("m_intellisenseCheckBox.ImageIndex")));
			this.m_intellisenseCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_intellisenseCheckBox.ImeMode")));
			this.m_intellisenseCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_intellisenseCheckBox.Location")));
			this.m_intellisenseCheckBox.Name = "m_intellisenseCheckBox";
			this.m_intellisenseCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_intellisenseCheckBox.RightToLeft")));
			this.m_intellisenseCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_intellisenseCheckBox.Size")));
			this.m_intellisenseCheckBox.TabIndex = ((int)(resources.GetObject("m_intellisenseCheckBox.TabIndex")));
			this.m_intellisenseCheckBox.Text = resources.GetString("m_intellisenseCheckBox.Text");
			this.m_intellisenseCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_intellisenseCheckBox.TextAlign")));
			this.m_intellisenseCheckBox.Visible = ((bool)(resources.GetObject("m_intellisenseCheckBox.Visible")));
			this.m_intellisenseCheckBox.CheckedChanged += new System.EventHandler(this.m_intellisenseCheckBox_CheckedChanged);
			// 
			// m_infoTextBox
			// 
			this.m_infoTextBox.AccessibleDescription = ((string)(resources.GetObject("m_infoTextBox.AccessibleDescription")));
			this.m_infoTextBox.AccessibleName = ((string)(resources.GetObject("m_infoTextBox.AccessibleName")));
			this.m_infoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_infoTextBox.Anchor")));
			this.m_infoTextBox.AutoSize = ((bool)(resources.GetObject("m_infoTextBox.AutoSize")));
			this.m_infoTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_infoTextBox.BackgroundImage")));
			this.m_infoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_infoTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_infoTextBox.Dock")));
			this.m_infoTextBox.Enabled = ((bool)(resources.GetObject("m_infoTextBox.Enabled")));
			this.m_infoTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_infoTextBox.Font")));
			this.m_infoTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_infoTextBox.ImeMode")));
			this.m_infoTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_infoTextBox.Location")));
			this.m_infoTextBox.MaxLength = ((int)(resources.GetObject("m_infoTextBox.MaxLength")));
			this.m_infoTextBox.Multiline = ((bool)(resources.GetObject("m_infoTextBox.Multiline")));
			this.m_infoTextBox.Name = "m_infoTextBox";
			this.m_infoTextBox.PasswordChar = ((char)(resources.GetObject("m_infoTextBox.PasswordChar")));
			this.m_infoTextBox.ReadOnly = true;
			this.m_infoTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_infoTextBox.RightToLeft")));
			this.m_infoTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_infoTextBox.ScrollBars")));
			this.m_infoTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_infoTextBox.Size")));
			this.m_infoTextBox.TabIndex = ((int)(resources.GetObject("m_infoTextBox.TabIndex")));
			this.m_infoTextBox.TabStop = false;
			this.m_infoTextBox.Text = resources.GetString("m_infoTextBox.Text");
			this.m_infoTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_infoTextBox.TextAlign")));
			this.m_infoTextBox.Visible = ((bool)(resources.GetObject("m_infoTextBox.Visible")));
			this.m_infoTextBox.WordWrap = ((bool)(resources.GetObject("m_infoTextBox.WordWrap")));
			// 
			// WrapSetupTemplatePage
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_infoTextBox,
																		  this.m_intellisenseCheckBox});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.HeaderText = resources.GetString("$this.HeaderText");
			this.ImageSizeMode = PictureBoxSizeMode.StretchImage;
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "WrapSetupTemplatePage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.SubHeaderText = resources.GetString("$this.SubHeaderText");
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void m_intellisenseCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			GenerateXmlFile = m_intellisenseCheckBox.Checked;
		}
	}
}
