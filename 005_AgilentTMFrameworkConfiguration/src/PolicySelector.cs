/*
 * A user control that lets the user pick a policy from a combo box and shows that policy's switch
 * override descriptions in a read-only text box. The constructor fills the combo with a
 * "<default>" entry at index 0, then one "name - description" entry per policy name from the
 * manager, so combo index i maps to m_policies[i-1]. Choosing an entry fills the detail text and
 * raises TextChanged. The Text property converts between the combo's state and a bare policy name:
 * empty means the default, and typed text that matches no policy is kept as it is.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.Configuration
{
	[ToolboxBitmap(typeof(PolicySelector))] 
	public class PolicySelector : System.Windows.Forms.UserControl
	{
		private ComboBox m_policyCombo;
		private System.Windows.Forms.Label m_policyLabel;
		private System.Windows.Forms.Label m_switchSettingsLabel;
		private string[] m_policies;
		private const string c_default = "<default>";
		private System.Windows.Forms.Panel m_panel;
		private System.Windows.Forms.TextBox m_detailText;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PolicySelector()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The names are kept in this field so that combo indexes keep mapping to the same
			// policies even if the manager's list changes later.
			m_policies = Manager.AvailablePolicyNames;
			m_policyCombo.Items.Add(c_default);
			foreach(string policy in m_policies)
			{
				m_policyCombo.Items.Add(policy + " - " + Manager.GetPolicyDescription(policy));
			}
			m_policyCombo.Text = c_default;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
			this.m_policyCombo = new System.Windows.Forms.ComboBox();
			this.m_policyLabel = new System.Windows.Forms.Label();
			this.m_switchSettingsLabel = new System.Windows.Forms.Label();
			this.m_panel = new System.Windows.Forms.Panel();
			this.m_detailText = new System.Windows.Forms.TextBox();
			this.m_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_policyCombo
			// 
			this.m_policyCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.m_policyCombo.Location = new System.Drawing.Point(8, 24);
			this.m_policyCombo.Name = "m_policyCombo";
			this.m_policyCombo.Size = new System.Drawing.Size(496, 21);
			this.m_policyCombo.TabIndex = 1;
			this.m_policyCombo.SelectedIndexChanged += new System.EventHandler(this.m_policyCombo_SelectedIndexChanged);
			// 
			// m_policyLabel
			// 
			this.m_policyLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.m_policyLabel.Location = new System.Drawing.Point(8, 8);
			this.m_policyLabel.Name = "m_policyLabel";
			this.m_policyLabel.Size = new System.Drawing.Size(480, 16);
			this.m_policyLabel.TabIndex = 0;
			this.m_policyLabel.Text = "&Policy:";
			// 
			// m_switchSettingsLabel
			// 
			this.m_switchSettingsLabel.Location = new System.Drawing.Point(8, 64);
			this.m_switchSettingsLabel.Name = "m_switchSettingsLabel";
			this.m_switchSettingsLabel.Size = new System.Drawing.Size(488, 16);
			this.m_switchSettingsLabel.TabIndex = 2;
			this.m_switchSettingsLabel.Text = "Details:";
			// 
			// m_panel
			// 
			this.m_panel.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.m_panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.m_detailText});
			this.m_panel.Location = new System.Drawing.Point(8, 80);
			this.m_panel.Name = "m_panel";
			this.m_panel.Size = new System.Drawing.Size(496, 192);
			this.m_panel.TabIndex = 4;
			this.m_panel.Paint += new System.Windows.Forms.PaintEventHandler(this.m_panel_Paint);
			// 
			// m_detailText
			// 
			this.m_detailText.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.m_detailText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_detailText.Location = new System.Drawing.Point(1, 1);
			this.m_detailText.Multiline = true;
			this.m_detailText.Name = "m_detailText";
			this.m_detailText.ReadOnly = true;
			this.m_detailText.Size = new System.Drawing.Size(494, 190);
			this.m_detailText.TabIndex = 4;
			this.m_detailText.Text = "Policy details are listed here";
			// 
			// PolicySelector
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_panel,
																		  this.m_switchSettingsLabel,
																		  this.m_policyLabel,
																		  this.m_policyCombo});
			this.Name = "PolicySelector";
			this.Size = new System.Drawing.Size(512, 280);
			this.m_panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A negative index means the typed text matches no entry, and index 0 is the default
		/// entry; both get a single fixed message. Any other index is shifted down by one into
		/// m_policies, so combo index 2 lists the overrides of m_policies[1].
		/// </summary>
		private void m_policyCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string[] details = null;
			if(m_policyCombo.SelectedIndex < 0)
			{
				details = new string[1];
				details[0] = string.Format(ResMgr.SwitchListingMissingPolicy, m_policyCombo.Text);
			}
			if(m_policyCombo.SelectedIndex == 0)
			{
				details = new string[1];
				details[0] = ResMgr.DefaultSwitchListing;
			}

			// When no policy names are known, the handler returns before changing the detail text
			// or raising TextChanged.
			if(m_policies == null)
			{
				return;
			}
			if(details != null)
			{
				m_detailText.Lines = details;
			}
			else
			{
				m_detailText.Lines = Manager.GetPolicySwitchOverrideDescriptions(m_policies[m_policyCombo.SelectedIndex-1]);
			}
			// Notify any interested users that the Text property has changed.
			// Note: Setting the combobox's selected index doesn't update the Text property.
			OnTextChanged(new System.EventArgs());
		}

		private void m_panel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(!(sender is Control))
			{
				return;
			}
			// Width-1 and Height-1 keep the right and bottom edges inside the panel, so the line
			// frames the text box at (1,1), which is 2 pixels narrower and shorter than the panel.
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0,0,((Control)sender).Width-1, ((Control)sender).Height-1);
		}

		public string[] AvailablePolicyNames
		{
			get
			{
				return m_policies;
			}
		}

		// The policy property returns the current policy name as a string.  It may be blank.
		public override string Text
		{
			// Returns "" for the default entry, the typed text when no entry is selected, and
			// otherwise the bare policy name without the " - description" suffix.
			get
			{
				if(m_policyCombo.SelectedIndex == 0)
				{
					return "";
				}
				if(m_policyCombo.SelectedIndex < 0)
				{
					return m_policyCombo.Text;
				}
				return m_policies[m_policyCombo.SelectedIndex-1];
			}

			// With names {"Normal","Debug"}, setting "Debug" selects combo index 2, and "" or
			// "<default>" selects index 0. Any other name goes into the combo's edit text, and
			// TextChanged is raised here by hand.
			set
			{
				value = value.Trim();
				if(value == Text)
				{
					return;
				}

				if(value.Length == 0)
				{
					m_policyCombo.SelectedIndex = 0;
					return;
				}
				if(value == c_default)
				{
					m_policyCombo.SelectedIndex = 0;
					return;
				}
				int index = 1;
				foreach(string policy in m_policies)
				{
					if(policy == value)
					{
						m_policyCombo.SelectedIndex = index;
						return;
					}
					index++;
				}
				m_policyCombo.Text = value;
				// Notify any interested users that the Text property has changed.
				// Note: Setting the combobox's text doesn't update the Text property.
				OnTextChanged(new System.EventArgs());
			}
		}

		internal static PolicyManager Manager
		{
			get
			{
				return Policies.Manager;
			}
		}
	}
}
