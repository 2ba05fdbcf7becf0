/*
 * Wizard page where the user chooses either a direct I/O session or an installed instrument
 * driver, and which then routes the wizard to the matching configuration page. Each time the page
 * is entered, EnteringPageSetup rebuilds the combo box from the wizard's Vxipnp, IVI-C and IVI-COM
 * driver finders as "prefix - type" strings. It then restores an earlier choice or preselects a
 * driver that matches the hardware model number, and writes a summary of the matching drivers.
 * OnLeavingPageForward splits the chosen string back into prefix and type, stores both on the
 * wizard, and picks the next page. The radio-button and combo handlers keep Next disabled while
 * the driver option is checked but no real driver is selected. The code assumes ParentWizard is a
 * NewDriverSessionWizard.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;

namespace Agilent.TMToolkit.VSWizards
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public partial class SelectSessionTypePage : InteriorPage
	{
		/// <summary>
		/// Joins a driver prefix to its session type name in every combo item. Leaving the page
		/// splits on the last occurrence, so a prefix that itself contains the separator still
		/// parses: "AB - CD - T" gives prefix "AB - CD" and type "T".
		/// </summary>
		private const string m_separatorString = " - ";

		/////////////////////////////////////////////////////////////////////////////////
		// Private Members
		/////////////////////////////////////////////////////////////////////////////////

		private System.Windows.Forms.ComboBox m_comboBox;
		private System.Windows.Forms.LinkLabel m_linkLabel;
		private System.Windows.Forms.RadioButton m_driverRadioButton;
		private System.Windows.Forms.RadioButton m_directIoRadioButton;
		private System.Windows.Forms.TextBox m_driversTextBox;
		private System.Windows.Forms.TextBox m_iviCAppearAsVppTextBox;
        private System.Windows.Forms.LinkLabel m_helpLinkLabel;
        private System.Windows.Forms.GroupBox m_leftGroupBox;
        private System.Windows.Forms.GroupBox m_rightGroupBox;
		private System.Windows.Forms.Label m_orLabel;
		private System.Windows.Forms.Label m_selectLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Placeholder item added only when no installed driver matches the model;
		/// SetNextButtonStatus compares against this exact string to keep Next disabled.
		/// </summary>
		private readonly string m_selectADriverString = null;


		/////////////////////////////////////////////////////////////////////////////////
		// Public Members
		/////////////////////////////////////////////////////////////////////////////////

		public SelectSessionTypePage()
		{
			InitializeComponent();

			// Items from the three finders are mixed in alphabetical order; the later Contains and
			// SelectedItem lookups match by value, so position does not matter.
			m_comboBox.Sorted = true;

			// Replaces the designer's links with one link spanning the whole label text, whose
			// LinkData m_linkLabel_LinkClicked opens.
			m_linkLabel.Links.Clear();
			m_linkLabel.Links.Add(0, m_linkLabel.Text.Length, "www.instrument-vendor.example/find/inst_drivers");

			m_selectADriverString = ResMgr.GetString("SelectInstrumentType_SelectADriver");
		}
		
		/////////////////////////////////////////////////////////////////////////////////
		// Protected Members (activation/deactivation callbacks in particular)
		/////////////////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Going back also rebuilds the page, so the list and text reflect the wizard's current
		/// state, and the previous choice is restored from wizard.Prefix.
		/// </summary>
		protected override void OnEnteringPageBackward(WizardPage fromPage)
		{
			EnteringPageSetup();
		}

		protected override void OnEnteringPageForward(WizardPage fromPage)
		{
 			EnteringPageSetup();  
		}

		protected override void OnLeavingPageForward(ref WizardPage toPage, ref bool cancelLeave)
		{
			NewDriverSessionWizard wizard = ParentWizard as NewDriverSessionWizard;

            // Cleared first so that a direct I/O choice leaves an empty prefix, which
            // EnteringPageSetup reads as no earlier driver selection.
            wizard.Prefix = string.Empty;

			if (m_directIoRadioButton.Checked)
			{   // based on user select
				wizard.SessionDriverTypeBeingCreated = SessionDriverType.DirectIO;
				toPage = wizard.DirectIoConfigSessionPage; 
			}
			else // driver
			{
				// drivers strings have format 'prefix - type', need to split
				string name = m_comboBox.SelectedItem.ToString();
				// Requires the selected item to be one built as prefix, separator and type; while
				// the placeholder is selected, SetNextButtonStatus keeps Next disabled.
				int index = name.LastIndexOf(m_separatorString);
                wizard.Prefix = name.Substring(0, index);

                string driverType = name.Substring(index + m_separatorString.Length);
                // Maps the type name back to the enum; any value other than the three handled
                // below throws in the default case.
                SessionDriverType sessionType = ConfigStoreUtils.SessionDriverTypeOf(driverType);
				switch (sessionType)
				{
					case SessionDriverType.IviC:
                        bool haveIviCWrapper = HaveIviCWrapperFor(wizard.Prefix);
                        // Goes straight to session configuration when a wrapper for this prefix
                        // already exists or the wizard has no DTE; otherwise the wrapper setup
                        // page comes first.
                        if (haveIviCWrapper || wizard.DTE == null)
                        {   // configure session page
                            toPage = wizard.IviCConfigSessionPage;
                        }
                        else
                        {
                            toPage = wizard.IviCWrapSetupPage;
                        }
                        break;
					case SessionDriverType.IviCom:
                        toPage = wizard.IviComConfigSessionPage;
                        break;
					case SessionDriverType.Vxipnp:
                        bool haveVppWrapper = HaveVppWrapperFor(wizard.Prefix);
                        if (haveVppWrapper || wizard.DTE == null)
                        {   // configure session page
                            toPage = wizard.VxipnpConfigSessionPage;
                        }
                        else
                        {
                            toPage = wizard.VxipnpWrapSetupPage;
                        }
						break;
					default :
						throw new InvalidOperationException("Unsupported session type " + driverType);
				}
				// Recorded only after a next page was chosen, because an unsupported type has
				// already thrown.
				wizard.SessionDriverTypeBeingCreated = sessionType;
			}
		}

		/// <summary>
		/// Runs on every entry in either direction, so each step resets widgets rather than
		/// assuming their earlier state.
		/// </summary>
		private void EnteringPageSetup()
		{
			NewDriverSessionWizard wizard = ParentWizard as NewDriverSessionWizard;

			//
			// Reset header and help
			//
			string modelNumber = wizard.HardwareAssetModelNumber;
			// A null model number is normalized to empty, so the later checks against string.Empty
			// mean "no model known".
			if (modelNumber == null)
			{
				modelNumber = string.Empty;
			}
			string header = null;
			if (modelNumber != string.Empty)
				header = string.Format(ResMgr.GetString("SelectInstrumentType_Header_For"), modelNumber);
			else
				header = ResMgr.GetString("SelectInstrumentType_Header"); 
			HeaderText = header;
			
			
			//
			// Clear and re-populate the combo box:
			//
			VxipnpDriverFinder vxipFinder = wizard.VxipnpDriverFinder;
			IviCDriverFinder iviCFinder = wizard.IviCDriverFinder;
			IviComDriverFinder iviComFinder = wizard.IviComDriverFinder;

			// Without this clear, each return to the page would add every driver again.
			m_comboBox.Items.Clear();

			// Assumes: at this point the xxxx DriverFinder objects have already been 
			// set up via a call to wizard.InstrumentIdentified().
			vxipFinder.GetVxipnpDriverDirectories();  // uses higher level info in driver wizard
			var driverNames = vxipFinder.VxipnpDriverNames;
			string vxipnpSessionName = ConfigStoreUtils.SessionDriverTypeString(SessionDriverType.Vxipnp);
			foreach (string name in driverNames)
			{
				m_comboBox.Items.Add(name + m_separatorString + vxipnpSessionName);
			}

			driverNames = iviCFinder.DriverPrefixes;
			string iviCSessionName = ConfigStoreUtils.SessionDriverTypeString(SessionDriverType.IviC);
			foreach (string name in driverNames)
			{
				m_comboBox.Items.Add(name + m_separatorString + iviCSessionName);
			}

			driverNames = iviComFinder.DriverPrefixes;
			string iviComSessionName = ConfigStoreUtils.SessionDriverTypeString(SessionDriverType.IviCom);
			foreach (string name in driverNames)
			{
				m_comboBox.Items.Add(name + m_separatorString + iviComSessionName);
			}

			//
			// Reset the driver text box info:
			//
			string driversText = null;
			// Base message; the loops below append matching drivers directly to it, so its
			// resource text ends where the list begins.
			if (modelNumber != string.Empty)
			{
				driversText = string.Format(ResMgr.GetString("SelectInstrumentType_InstalledDriversFor"), modelNumber);
			}
			else if (wizard.DirectIOAllowed)
			{
				driversText = ResMgr.GetString("SelectInstrumentType_InstalledDrivers_NoModelInfo");
			}
			else
			{
				driversText = ResMgr.GetString("SelectInstrumentType_InstalledDrivers_NoModelInfo_NoDirectIO");
			}

			// Reselect the previous choice if the user just backed up to this page
			bool haveSelected = false;
			// Prefix is non-empty only after an earlier forward leave with a driver selected, so
			// this branch restores that choice when the user comes back.
			string prefix = wizard.Prefix;
			if (prefix != string.Empty)
			{
				SessionDriverType type = wizard.SessionDriverTypeBeingCreated;
				if (type != SessionDriverType.Unknown)
				{
					string strType = ConfigStoreUtils.SessionDriverTypeString(type);
					string prefixAndType = prefix + m_separatorString + strType;
					if (m_comboBox.Items.Contains(prefixAndType))
					{
						m_comboBox.SelectedItem = prefixAndType;
						haveSelected = true;
					}
				}
			}

			// Checks IVI-COM, then Vxipnp, then IVI-C; every match that is in the list is
			// appended, and the first one is selected unless a choice was restored. Example:
			// IVI-COM prefix X and Vxipnp driver Y give "X <IviCom name>, Y <Vxipnp name>" with
			// the X item selected.
			bool havePrefixForThisInstrument = false;
			if (modelNumber != string.Empty)
			{
				// First see if the user has installed any drivers or instrument drivers containing this instrument:
				string iviComDriver = iviComFinder.IviComDriverPrefixForInstrument(modelNumber);
				if (iviComDriver != string.Empty)
				{
					string iviComDriverAndType = iviComDriver + m_separatorString + iviComSessionName;
					if (m_comboBox.Items.Contains(iviComDriverAndType))
					{
						if (havePrefixForThisInstrument)
						{
							driversText+= ", ";
						}
						driversText += iviComDriver + " " + iviComSessionName;

						havePrefixForThisInstrument = true;
						if (!haveSelected)
						{
							m_comboBox.SelectedItem = iviComDriverAndType;
							haveSelected = true;
						}
					}
				}

				string vxipDriver = vxipFinder.VxipnpDriverForInstrument(modelNumber);
				if (vxipDriver != string.Empty)
				{
					string vxipDriverAndType = vxipDriver + m_separatorString + vxipnpSessionName;
					if (m_comboBox.Items.Contains(vxipDriverAndType))
					{
						if (havePrefixForThisInstrument)
						{
							driversText+= ", ";
						}
						driversText += vxipDriver + " " + vxipnpSessionName;

						havePrefixForThisInstrument = true;
						if (!haveSelected)
						{
							m_comboBox.SelectedItem = vxipDriverAndType;
							haveSelected = true;
						}
					}
				}

				string iviCDriver = iviCFinder.IviCDriverPrefixForInstrument(modelNumber);
				if (iviCDriver != string.Empty)
				{
					string iviCDriverAndType = iviCDriver + m_separatorString + iviCSessionName;
					if (m_comboBox.Items.Contains(iviCDriverAndType))
					{
						if (havePrefixForThisInstrument)
						{
							driversText+= ", ";
						}
						driversText += iviCDriver + " " + iviCSessionName;

						havePrefixForThisInstrument = true;
						if (!haveSelected)
						{
							m_comboBox.SelectedItem = iviCDriverAndType;
							haveSelected = true;
						}
					}
				}

				// None of the three finders had a listed driver for this model, so a "none found"
				// note is appended, worded by whether direct I/O is allowed.
				if (!havePrefixForThisInstrument)
				{
					if (wizard.DirectIOAllowed)
					{
						driversText += ResMgr.GetString("SelectInstrumentType_InstalledDrivers_None_DioOrDriver");
					}
					else
					{
						driversText += ResMgr.GetString("SelectInstrumentType_InstalledDrivers_None_Driver");
					}
				}
			}
			m_driversTextBox.Text = driversText;

			// Always starts on the driver option; if the value changes, the CheckedChanged handler
			// reruns SetNextButtonStatus.
			m_driverRadioButton.Checked = true;

			//
			// Reset the direct IO widgets:
			//
			if (!wizard.DirectIOAllowed)
			{
				m_directIoRadioButton.Enabled = false; // b/c wizard might have been canceled while this page was up
				m_directIoRadioButton.Text = ResMgr.GetString("SelectInstrumentType_DirectIO_NotAvailable");
				m_orLabel.Enabled = false;
			}

			//
			// Reset some other widgets:
			//
			if (havePrefixForThisInstrument)
			{
				// At least one matching driver was preselected, so the label asks the user to
				// confirm it.
				m_selectLabel.Text = ResMgr.GetString("SelectInstrumentType_SelectLabel_Verify");
			}
			else
			{   // no driver found for this instrument
				m_selectLabel.Text = ResMgr.GetString("SelectInstrumentType_SelectLabel_All");
				// The placeholder is added last and selected, so Next stays disabled until a real
				// driver is picked; the next Clear removes it again.
				m_comboBox.Items.Add(m_selectADriverString);
				m_comboBox.SelectedItem = m_selectADriverString;
				NextButtonEnabled = false;
			}
			 
		}

		private void m_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetNextButtonStatus();
		}

		private void m_linkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Marks the clicked link as visited, then passes its LinkData to Process.Start to open
			// it.
			m_linkLabel.Links[m_linkLabel.Links.IndexOf(e.Link)].Visited = true;
			System.Diagnostics.Process.Start(e.Link.LinkData.ToString()); 
		}

		private void m_helpLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			HelpOnDriverTypesDialog dlg = new HelpOnDriverTypesDialog();
			// Modal, with this page as its owner, so the wizard waits until it closes.
			dlg.ShowDialog(this);
		}

		private void m_driverRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			SetNextButtonStatus();
		}

		private void m_directIoRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			SetNextButtonStatus();
		}

		/// <summary>
		/// A null selection leaves the button as it is. With direct I/O checked, Next is enabled
		/// whatever the combo shows; with the driver option checked, an empty item or the
		/// placeholder disables it.
		/// </summary>
		private void SetNextButtonStatus()
		{	
			if (m_comboBox.SelectedItem != null)
			{
				string driverName = m_comboBox.SelectedItem.ToString();
				if (m_driverRadioButton.Checked)
				{
					if (driverName == string.Empty || driverName == m_selectADriverString)
					{
						NextButtonEnabled = false;
						return;
					}
				}
				NextButtonEnabled = true;
			}
		}

		/// <summary>
		/// Any non-empty path from PathToExistingWrapper counts as an existing wrapper, which lets
		/// OnLeavingPageForward skip the wrapper setup page.
		/// </summary>
		private bool HaveVppWrapperFor(string prefix)
		{
			// Note:  theoretically, 2 drivers could have the same prefix.
			string wrapperPath = VxipnpWrapperUtils.PathToExistingWrapper(prefix);
			if (wrapperPath != string.Empty)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same test as HaveVppWrapperFor, using the IVI-C wrapper lookup.
		/// </summary>
		private bool HaveIviCWrapperFor(string prefix)
		{
			// Note:  theoretically, 2 drivers could have the same prefix.
			string wrapperPath = IviCWrapperUtils.PathToExistingWrapper(prefix);
			if (wrapperPath != string.Empty)
			{
				return true;
			}
			return false;
		}

	}
}
