using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.WinForms;

namespace Agilent.TMToolkit.VSWizards
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public partial class SelectPrefixTemplatePage : Agilent.TMFramework.InternalUtils.WinForms.InteriorPage
	{
		/// <summary>
		/// Items read "name - type". OnLeavingPageForward splits on the last separator, so a name
		/// may contain " - " but a type string may not.
		/// </summary>
		private const string separatorString = " - ";

		private System.Windows.Forms.Label m_longLabel;
		private System.Windows.Forms.Label m_shortLabel;
		private System.Windows.Forms.ComboBox m_comboBox;
		private System.Windows.Forms.TextBox m_moreInfoTextBox;
		private System.Windows.Forms.LinkLabel m_linkLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Set only when the default came from the hardware asset's model number. It is cleared on
		/// forward entry but not on backward entry.
		/// </summary>
		private bool m_usingModelNumber;

		public SelectPrefixTemplatePage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The list stays alphabetical, so the direct I/O entry's position depends on its
			// localized text.
			this.m_comboBox.Sorted = true;
			this.m_linkLabel.Links.Clear();
			// The whole label text is one link, and its LinkData is what the click handler starts.
			this.m_linkLabel.Links.Add(0, m_linkLabel.Text.Length, "www.instrument-vendor.example/find/inst_drivers");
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

		#region Properties
		/// <summary>True if the page has selected a hardware asset which knows what its driver should be.</summary>
		protected bool UsingModelNumber
		{
			get
			{
				return m_usingModelNumber;
			}
		}
		/// <summary>
		/// Gets or sets the description that describes what this page does.
		/// </summary>
		[Category("Wizard"), Localizable(true), Description("Long description of what's going on.")]
		public string TopText
		{
			get
			{
				return m_longLabel.Text;
			}
			set
			{
				m_longLabel.Text = value;
			}
		}
		/// <summary>
		/// Gets or sets the label explaining the drivers you select from.
		/// </summary>
		[Category("Wizard"), Localizable(true), Description("Bold label for 'Select a Prefix'")]
		public string SelectPrefixLabelText
		{
			get
			{
				return m_shortLabel.Text;
			}
			set
			{
				m_shortLabel.Text = value;
			}
		}

		/// <summary>The page the wizard moves to after this one.</summary>
		protected virtual Agilent.TMFramework.InternalUtils.WinForms.WizardPage NextPage
		{
			// The throwing members below must be overridden by a derived page if this page reads
			// them; otherwise entering or leaving the page throws.
			get
			{
				throw new NotImplementedException("Property NextPage was not Implemented");
			}
		}

		/// <summary>Indicates what instrument driver wrapper you are asking for.</summary>
		protected virtual Agilent.TMFramework.InternalUtils.SessionDriverType SessionDriverType
		{
			get
			{
				throw new NotImplementedException("Get Property SessionDriverType was not Implemented");
			}
			set
			{
				throw new NotImplementedException("Set Property SessionDriverType was not Implemented");
			}
		}
		/// <summary>Indicates what instrument driver wrapper you are asking for.</summary>
		protected virtual string Prefix
		{
			get
			{
				throw new NotImplementedException("Set Property Prefix was not Implemented");
			}
			set
			{
				throw new NotImplementedException("Get Property Prefix was not Implemented");
			}
		}
		protected virtual Agilent.TMFramework.InternalUtils.VxipnpDriverFinder VxipnpDriverFinder
		{
			get
			{
				throw new NotImplementedException("Property VxipnpDriverFinder was not Implemented");
			}
		}
		protected virtual Agilent.TMFramework.InternalUtils.IviCDriverFinder IviCDriverFinder
		{
			get
			{
				throw new NotImplementedException("Property IviCDriverFinder was not Implemented");
			}
		}
		/// <summary>
		/// May be null, in which case no IVI-COM drivers are listed or matched.
		/// </summary>
		protected virtual Agilent.TMFramework.InternalUtils.IviComDriverFinder IviComDriverFinder
		{
			get
			{
				throw new NotImplementedException("Property IviComDriverFinder was not Implemented");
			}
		}
		protected virtual bool AllowMultipleDriversConfigured
		{
			get
			{
				throw new NotImplementedException("Property AllowMultipleDriversConfigured was not Implemented");
			}
		}
		/// <summary>To say whether to show directIO with the list of drivers or not</summary>
		protected virtual bool AllowDirectIO
		{
			get
			{
				throw new NotImplementedException("Property AllowDirectIO was not Implemented");
			}
		}
		/// <summary>In the AddSession case, the user must remove a session and replace it with a different one. In that case, we only want to consider session drivers that already exist as replacement candidates.</summary>
		protected virtual bool RequireDriverWrappersToAlreadyExist { get { return false;}}
		/// <summary>
		/// Null or empty means no model-based default is attempted.
		/// </summary>
		[System.CLSCompliant(false)]
		protected virtual string HardwareAssetModelNumber
		{
			get
			{
				throw new NotImplementedException("Property HardwareAssetModelNumber was not Implemented");
			}
		}
		#endregion

		/// <summary>
		/// Called immediately prior to displaying this page.
		/// </summary>
		/// <param name="fromPage">Specify what control the wizard should display when it moves backward.</param>
		protected override void OnEnteringPageBackward(Agilent.TMFramework.InternalUtils.WinForms.WizardPage fromPage)
		{
			// Keeps m_usingModelNumber. If it is already true, the IVI-C and IVI-COM model lookups
			// are skipped.
			EnteringPageSetup();
		}
		/// <summary>
		/// Called immediately prior to displaying this control. Use this time to get ready to show the control. 
		/// For example, you might get the list of ADEs or AIOs.
		/// </summary>
		/// <param name="fromPage">Specify what control the wizard should display when it moves backward.</param>
		protected override void OnEnteringPageForward(Agilent.TMFramework.InternalUtils.WinForms.WizardPage fromPage)
		{
			// Reset so that a model-number default from an earlier visit does not carry over.
			m_usingModelNumber = false;
			EnteringPageSetup();
		}
		void EnteringPageSetup()
		{
			VxipnpDriverFinder vxiFinder = VxipnpDriverFinder;
			IviCDriverFinder iviFinder = IviCDriverFinder;
			IviComDriverFinder comFinder = IviComDriverFinder;

			// The list is rebuilt on every entry, so items are never duplicated and newly
			// installed drivers appear.
			m_comboBox.Items.Clear();
			if (this.AllowDirectIO)
			{
				// This resource string stands for direct I/O. OnLeavingPageForward compares
				// against the same key, so the two must stay in step.
				m_comboBox.Items.Add(ResMgr.GetString("Value_None"));
				m_comboBox.SelectedIndex = 0;
			}
			bool mustExist = RequireDriverWrappersToAlreadyExist;
			vxiFinder.GetVxipnpDriverDirectories();
			string[] names = vxiFinder.VxipnpDriverNames;
			string vxiString = ConfigStoreUtils.SessionDriverTypeString(SessionDriverType.Vxipnp);
			foreach (string name in names)
			{
				// When wrappers must already exist, a driver is listed only if it has one; an
				// empty path means it has none. IVI-COM entries are never filtered this way.
				if (mustExist)
				{
					string existingWrapper = VxipnpWrapperUtils.PathToExistingWrapper(name);
					if (existingWrapper != String.Empty)
						m_comboBox.Items.Add(name + separatorString + vxiString);
				}
				else
					m_comboBox.Items.Add(name + separatorString + vxiString);
			}
			names = iviFinder.DriverPrefixes;
			string iviCString = ConfigStoreUtils.SessionDriverTypeString(SessionDriverType.IviC);
			foreach (string name in names)
			{
				if (mustExist)
				{
					string existingWrapper = IviCWrapperUtils.PathToExistingWrapper(name);
					if (existingWrapper != String.Empty)
						m_comboBox.Items.Add(name + separatorString + iviCString);
				}
				else
					m_comboBox.Items.Add(name + separatorString + iviCString);
			}
			if (comFinder != null)
			{
				names = comFinder.DriverPrefixes;
				string iviComString = ConfigStoreUtils.SessionDriverTypeString(SessionDriverType.IviCom);
				foreach (string name in names)
					m_comboBox.Items.Add(name + separatorString + iviComString);
			}
			
			//Intelligent default based on what we already know:
			// 1) The current prefix
			// 2) The hardware asset's model
			bool setDefault = false;
			string prefix = this.Prefix;
			if (prefix != String.Empty)
			{
				SessionDriverType currentType = this.SessionDriverType;
				if (currentType != SessionDriverType.Unknown)
				{
					string driverType = ConfigStoreUtils.SessionDriverTypeString(currentType);
					string item = prefix + separatorString + driverType;
					// The current choice wins only if it is still listed. For example, prefix
					// "abc" with type string "T" must match the item "abc - T".
					if (m_comboBox.Items.Contains(item))
					{
						m_comboBox.SelectedItem = item;
						setDefault = true;
					}
				}
			}
			if (!setDefault)
			{
				// Lookup order is VXIplug&play, then IVI-C, then IVI-COM. The first result that is
				// actually listed becomes the selection.
				string modelNumber = this.HardwareAssetModelNumber;
				if (modelNumber != null && modelNumber != String.Empty)
				{
					string vxiThing = vxiFinder.VxipnpDriverForInstrument(modelNumber);
					if (vxiThing != String.Empty)
					{
						string item = vxiThing + separatorString + vxiString;
						if (m_comboBox.Items.Contains(item))
						{
							m_comboBox.SelectedItem = item;
							m_usingModelNumber = true;
						}
					}
					if (!m_usingModelNumber)
					{
						string iviCThing = iviFinder.IviCDriverPrefixForInstrument(modelNumber);
						if (iviCThing != String.Empty)
						{
							string item = iviCThing + separatorString + iviCString;
							if (m_comboBox.Items.Contains(item))
							{
								m_comboBox.SelectedItem = item;
								m_usingModelNumber = true;
							}
						}
					}
					if (!m_usingModelNumber && comFinder != null)
					{
						string iviComThing = comFinder.IviComDriverPrefixForInstrument(modelNumber);
						if (iviComThing != String.Empty)
						{
							string iviComString = ConfigStoreUtils.SessionDriverTypeString(SessionDriverType.IviCom);
							string item = iviComThing + separatorString + iviComString;
							if (m_comboBox.Items.Contains(item))
							{
								m_comboBox.SelectedItem = item;
								m_usingModelNumber = true;
							}
						}
					}
				}
			}

			// This only disables Next; enabling is left to m_comboBox_SelectedIndexChanged.
			if (m_comboBox.Items.Count <= 0)
				NextButtonEnabled = false;
			else if(m_comboBox.SelectedItem == null)
				NextButtonEnabled = false;
		}
		/// <summary>
		/// Called immediately prior to leaving this page.
		/// </summary>
		/// <param name="toPage">Specify the destination page in this parameter.</param>
		/// <param name="cancelLeave">Set to true to inhibit Wizard navigation.</param>
		protected override void OnLeavingPageForward(ref Agilent.TMFramework.InternalUtils.WinForms.WizardPage toPage, ref bool cancelLeave)
		{
			//Figure out what the list selection was and return an appropriate value
			Prefix = String.Empty;
			string item = String.Empty;
			// Falls back to the edit text when nothing is selected.
			if(this.m_comboBox.SelectedItem != null)
				item = m_comboBox.SelectedItem.ToString();
			else
				item = m_comboBox.Text;

			if (item != ResMgr.GetString("Value_None"))
			{
				// For "abc - x - T", Prefix becomes "abc - x" and the type is "T". Text without
				// the separator gives an index of -1, and Substring then throws
				// ArgumentOutOfRangeException.
				int index = item.LastIndexOf(separatorString);
				Prefix = item.Substring(0, index);
				string typeString = item.Substring(index+separatorString.Length);
				SessionDriverType type = ConfigStoreUtils.SessionDriverTypeOf(typeString);
				switch(type)
				{
					case SessionDriverType.Unknown:
						throw new InvalidOperationException("Unsupported session type " + typeString);
					// Direct I/O may arrive only through the Value_None entry, never as a parsed
					// type string.
					case SessionDriverType.DirectIO:
						throw new InvalidOperationException("Unsupported session type " + typeString);
					default:
						this.SessionDriverType = type;
						break;
				}
			}
			else
			{
				// Prefix stays empty for direct I/O.
				SessionDriverType = SessionDriverType.DirectIO;
			}
			// Reached only if parsing did not throw.
			toPage = this.NextPage;
		}

		private void m_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string item = String.Empty;
			if(this.m_comboBox.SelectedItem != null)
				item = m_comboBox.SelectedItem.ToString();
			else
				item = m_comboBox.Text;

			// Never disables Next; selecting the direct I/O entry leaves it as it was.
			if (item != String.Empty && item != ResMgr.GetString("Value_None"))
				NextButtonEnabled = true;
		}

		private void m_linkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Marks the link visited so it redraws in the visited colour. Process.Start hands the
			// stored text to the shell's default handler.
			m_linkLabel.Links[this.m_linkLabel.Links.IndexOf(e.Link)].Visited = true;
			System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
		}
	}
}
