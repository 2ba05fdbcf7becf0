/*
 * A WinForms control for editing the name and description of an IVI logical name held in an
 * IviConfigStore. A Setup overload must run first, because Accept and Validate throw while no
 * store is set. Setup either loads an existing logical name or, for a new one, may fill in a
 * unique default name. Validate checks the name text box and shows any problem through the error
 * provider. Accept copies both text boxes into the logical name and returns it, and when matching
 * is on it also keeps a session with the same name and description.
 */
namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Agilent.TMToolkit.Utils;
	using Ivi.ConfigServer.Interop;

	internal class IviLogicalNameEditor : System.Windows.Forms.UserControl
	{
		System.Windows.Forms.ErrorProvider m_errorProvider;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		private TextBox m_descTextBox;
		private TextBox m_nameTextBox;
		private Label m_descLabel;
		private Label m_nameLabel;

		IviConfigStore m_configStore = null;
		IviLogicalName m_logicalName = null;
		IviSession m_iviSession = null;
		bool m_editingExistingLogicalName = false;
		/// <summary>
		/// When true, the session gets the same name and description as the logical name, and
		/// NameExists also treats an existing session name as taken.
		/// </summary>
		bool m_matchLogicalNameAndSession = true;

		public IviLogicalNameEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IviLogicalNameEditor));
			this.m_descTextBox = new System.Windows.Forms.TextBox();
			this.m_nameTextBox = new System.Windows.Forms.TextBox();
			this.m_descLabel = new System.Windows.Forms.Label();
			this.m_nameLabel = new System.Windows.Forms.Label();
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// m_descTextBox
			// 
			this.m_descTextBox.AccessibleDescription = ((string)(resources.GetObject("m_descTextBox.AccessibleDescription")));
			this.m_descTextBox.AccessibleName = ((string)(resources.GetObject("m_descTextBox.AccessibleName")));
			this.m_descTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_descTextBox.Anchor")));
			this.m_descTextBox.AutoSize = ((bool)(resources.GetObject("m_descTextBox.AutoSize")));
			this.m_descTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_descTextBox.BackgroundImage")));
			this.m_descTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_descTextBox.Dock")));
			this.m_descTextBox.Enabled = ((bool)(resources.GetObject("m_descTextBox.Enabled")));
			this.m_errorProvider.SetError(this.m_descTextBox, resources.GetString("m_descTextBox.Error"));
			this.m_descTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_descTextBox.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_descTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_descTextBox.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_descTextBox, ((int)(resources.GetObject("m_descTextBox.IconPadding"))));
			this.m_descTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_descTextBox.ImeMode")));
			this.m_descTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_descTextBox.Location")));
			this.m_descTextBox.MaxLength = ((int)(resources.GetObject("m_descTextBox.MaxLength")));
			this.m_descTextBox.Multiline = ((bool)(resources.GetObject("m_descTextBox.Multiline")));
			this.m_descTextBox.Name = "m_descTextBox";
			this.m_descTextBox.PasswordChar = ((char)(resources.GetObject("m_descTextBox.PasswordChar")));
			this.m_descTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_descTextBox.RightToLeft")));
			this.m_descTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_descTextBox.ScrollBars")));
			this.m_descTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_descTextBox.Size")));
			this.m_descTextBox.TabIndex = ((int)(resources.GetObject("m_descTextBox.TabIndex")));
			this.m_descTextBox.Text = resources.GetString("m_descTextBox.Text");
			this.m_descTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_descTextBox.TextAlign")));
			this.m_descTextBox.Visible = ((bool)(resources.GetObject("m_descTextBox.Visible")));
			this.m_descTextBox.WordWrap = ((bool)(resources.GetObject("m_descTextBox.WordWrap")));
			// 
			// m_nameTextBox
			// 
			this.m_nameTextBox.AccessibleDescription = ((string)(resources.GetObject("m_nameTextBox.AccessibleDescription")));
			this.m_nameTextBox.AccessibleName = ((string)(resources.GetObject("m_nameTextBox.AccessibleName")));
			this.m_nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_nameTextBox.Anchor")));
			this.m_nameTextBox.AutoSize = ((bool)(resources.GetObject("m_nameTextBox.AutoSize")));
			this.m_nameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_nameTextBox.BackgroundImage")));
			this.m_nameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_nameTextBox.Dock")));
			this.m_nameTextBox.Enabled = ((bool)(resources.GetObject("m_nameTextBox.Enabled")));
			this.m_errorProvider.SetError(this.m_nameTextBox, resources.GetString("m_nameTextBox.Error"));
			this.m_nameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_nameTextBox.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_nameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_nameTextBox.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_nameTextBox, ((int)(resources.GetObject("m_nameTextBox.IconPadding"))));
			this.m_nameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_nameTextBox.ImeMode")));
			this.m_nameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_nameTextBox.Location")));
			this.m_nameTextBox.MaxLength = ((int)(resources.GetObject("m_nameTextBox.MaxLength")));
			this.m_nameTextBox.Multiline = ((bool)(resources.GetObject("m_nameTextBox.Multiline")));
			this.m_nameTextBox.Name = "m_nameTextBox";
			this.m_nameTextBox.PasswordChar = ((char)(resources.GetObject("m_nameTextBox.PasswordChar")));
			this.m_nameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_nameTextBox.RightToLeft")));
			this.m_nameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_nameTextBox.ScrollBars")));
			this.m_nameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_nameTextBox.Size")));
			this.m_nameTextBox.TabIndex = ((int)(resources.GetObject("m_nameTextBox.TabIndex")));
			this.m_nameTextBox.Text = resources.GetString("m_nameTextBox.Text");
			this.m_nameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_nameTextBox.TextAlign")));
			this.m_nameTextBox.Visible = ((bool)(resources.GetObject("m_nameTextBox.Visible")));
			this.m_nameTextBox.WordWrap = ((bool)(resources.GetObject("m_nameTextBox.WordWrap")));
			// 
			// m_descLabel
			// 
			this.m_descLabel.AccessibleDescription = ((string)(resources.GetObject("m_descLabel.AccessibleDescription")));
			this.m_descLabel.AccessibleName = ((string)(resources.GetObject("m_descLabel.AccessibleName")));
			this.m_descLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_descLabel.Anchor")));
			this.m_descLabel.AutoSize = ((bool)(resources.GetObject("m_descLabel.AutoSize")));
			this.m_descLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_descLabel.Dock")));
			this.m_descLabel.Enabled = ((bool)(resources.GetObject("m_descLabel.Enabled")));
			this.m_errorProvider.SetError(this.m_descLabel, resources.GetString("m_descLabel.Error"));
			this.m_descLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_descLabel.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_descLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_descLabel.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_descLabel, ((int)(resources.GetObject("m_descLabel.IconPadding"))));
			this.m_descLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_descLabel.Image")));
			this.m_descLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_descLabel.ImageAlign")));
			this.m_descLabel.ImageIndex = ((int)(resources.GetObject("m_descLabel.ImageIndex")));
			this.m_descLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_descLabel.ImeMode")));
			this.m_descLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_descLabel.Location")));
			this.m_descLabel.Name = "m_descLabel";
			this.m_descLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_descLabel.RightToLeft")));
			this.m_descLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_descLabel.Size")));
			this.m_descLabel.TabIndex = ((int)(resources.GetObject("m_descLabel.TabIndex")));
			this.m_descLabel.Text = resources.GetString("m_descLabel.Text");
			this.m_descLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_descLabel.TextAlign")));
			this.m_descLabel.Visible = ((bool)(resources.GetObject("m_descLabel.Visible")));
			// 
			// m_nameLabel
			// 
			this.m_nameLabel.AccessibleDescription = ((string)(resources.GetObject("m_nameLabel.AccessibleDescription")));
			this.m_nameLabel.AccessibleName = ((string)(resources.GetObject("m_nameLabel.AccessibleName")));
			this.m_nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_nameLabel.Anchor")));
			this.m_nameLabel.AutoSize = ((bool)(resources.GetObject("m_nameLabel.AutoSize")));
			this.m_nameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_nameLabel.Dock")));
			this.m_nameLabel.Enabled = ((bool)(resources.GetObject("m_nameLabel.Enabled")));
			this.m_errorProvider.SetError(this.m_nameLabel, resources.GetString("m_nameLabel.Error"));
			this.m_nameLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_nameLabel.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_nameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_nameLabel.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_nameLabel, ((int)(resources.GetObject("m_nameLabel.IconPadding"))));
			this.m_nameLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_nameLabel.Image")));
			this.m_nameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_nameLabel.ImageAlign")));
			this.m_nameLabel.ImageIndex = ((int)(resources.GetObject("m_nameLabel.ImageIndex")));
			this.m_nameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_nameLabel.ImeMode")));
			this.m_nameLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_nameLabel.Location")));
			this.m_nameLabel.Name = "m_nameLabel";
			this.m_nameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_nameLabel.RightToLeft")));
			this.m_nameLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_nameLabel.Size")));
			this.m_nameLabel.TabIndex = ((int)(resources.GetObject("m_nameLabel.TabIndex")));
			this.m_nameLabel.Text = resources.GetString("m_nameLabel.Text");
			this.m_nameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_nameLabel.TextAlign")));
			this.m_nameLabel.Visible = ((bool)(resources.GetObject("m_nameLabel.Visible")));
			// 
			// m_errorProvider
			// 
			this.m_errorProvider.DataMember = null;
			this.m_errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("m_errorProvider.Icon")));
			// 
			// IviLogicalNameEditor
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_descTextBox,
																		  this.m_nameTextBox,
																		  this.m_descLabel,
																		  this.m_nameLabel});
			this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.m_errorProvider.SetError(this, resources.GetString("$this.Error"));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.m_errorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "IviLogicalNameEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
		#endregion

		[CLSCompliant(false)]
		public void Setup(
			IviConfigStore configStore,
			IviLogicalName logicalName,
			bool matchLogicalNameAndSession)
		{
			if (configStore == null)
				throw new ArgumentNullException("configStore");
			if (logicalName == null)
				throw new ArgumentNullException("logicalName");

			m_configStore = configStore;
			m_logicalName = logicalName;
			m_editingExistingLogicalName = true;
			m_matchLogicalNameAndSession = matchLogicalNameAndSession;
			// Keeps the existing session so that Accept can rename it along with the logical name
			// when matching is on.
			m_iviSession = m_logicalName.Session;

			m_nameTextBox.Text = logicalName.Name;
			m_descTextBox.Text = logicalName.Description;
		}

		[CLSCompliant(false)]
		public void Setup(IviConfigStore configStore, string defaultValueBase)
		{
			if (configStore == null)
				throw new ArgumentNullException("configStore");

			m_configStore = configStore;
			m_editingExistingLogicalName = false;
			m_matchLogicalNameAndSession = true;

			// With a null or empty base the text boxes keep the text they were given in
			// InitializeComponent.
			if (defaultValueBase != null && defaultValueBase != String.Empty)
			{
				string logicalName = GenerateUniqueLogicalName(defaultValueBase);
				string logicalNameDesc = String.Format(
                    SR.GetString("Default_Description"),
                    logicalName);
				m_nameTextBox.Text = logicalName;
				m_descTextBox.Text = logicalNameDesc;
			}
		}

		[CLSCompliant(false)]
		public void Setup(IviConfigStore configStore)
		{
			// An empty base means no default name or description is generated.
			Setup(configStore, String.Empty);
		}

		/// <summary>
		/// For a new entry this builds a new logical name object, plus a new session if matching is
		/// on; no store call is made here.
		/// </summary>
		[CLSCompliant(false)]
		public IviLogicalName Accept()
		{
			if (m_configStore == null)
				throw new InvalidOperationException("Must call Setup() first");

			if (! m_editingExistingLogicalName)
			{
				m_logicalName = new IviLogicalNameClass();
				if (m_matchLogicalNameAndSession)
				{
					m_iviSession = new IviSessionClass();
					m_logicalName.Session = m_iviSession;
				}
				else
				{
					// With matching off, the session is only read here and is never written below.
					m_iviSession = m_logicalName.Session;
				}
			}

			// The name is assigned only if it changed, and the matched session is renamed in the
			// same step; the description is always written.
			if (m_nameTextBox.Text != m_logicalName.Name)
			{
				m_logicalName.Name = m_nameTextBox.Text;
				if (m_matchLogicalNameAndSession)
					m_iviSession.Name = m_nameTextBox.Text;
			}
			m_logicalName.Description = m_descTextBox.Text;
			if (m_matchLogicalNameAndSession)
				m_iviSession.Description = m_descTextBox.Text;

			return m_logicalName;
		}

		/// <returns>true if valid, false if not</returns>
		public bool Validate(bool displayValidationFailures)
		{
			if (m_configStore == null)
				throw new InvalidOperationException("Must call Setup() first");

			bool valid = true;
			string message = String.Empty; // no message

			string name = m_nameTextBox.Text;

			if (name.Length == 0)
			{
				valid = false;
				message = Agilent.TMFramework.InstrumentIO.Configuration.SR.GetString("LogicalNameEditor_NameEmpty");
			}
			else if (NameExists(name))
			{
				// the name may already exist if it belongs to the logical name being edited
				if (! m_editingExistingLogicalName || ! (m_logicalName.Name == name))
				{
					valid = false;
					message = String.Format(
                        SR.GetString("LogicalNameEditor_NameExists"),
                        name);
				}
			}

			// An empty string clears any error icon shown by an earlier failed check.
			if (valid)
				m_errorProvider.SetError(m_nameTextBox, String.Empty);
			else
			{
				m_errorProvider.SetError(m_nameTextBox, message);
				m_errorProvider.SetIconAlignment(m_nameTextBox, ErrorIconAlignment.MiddleLeft);
			}

			return valid;
		}

		bool NameExists(string name)
		{
			// Returns true if the logical name lookup succeeds; an exception from an indexer is
			// read as "name not in use". With matching on, a session of the same name also
			// counts as the name being in use.
			bool exists = true;
			try
			{
				IviLogicalName ln = m_configStore.LogicalNames[name];
			}
			catch
			{
				exists = false;
			}
			if (! exists && m_matchLogicalNameAndSession)
			{
				exists = true;
				try
				{
					IviSession ivisess = m_configStore.Sessions[name];
				}
				catch
				{
					exists = false;
				}
			}
			return exists;
		}

		string GenerateUniqueLogicalName(string defaultBase)
		{
			string generatedName = defaultBase;
			int num = 1;
			// The suffix is added to the original base each time, not to the last try; for
			// example, with "Scope" and "Scope #1" taken, the loop returns "Scope #2".
			while (NameExists(generatedName))
			{
				generatedName = defaultBase + " #" + num;
				num++;
			}
			return generatedName;
		}
	}
}
