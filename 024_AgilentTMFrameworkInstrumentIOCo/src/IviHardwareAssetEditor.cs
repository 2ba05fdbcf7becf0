using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ivi.ConfigServer.Interop;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// A user control used to create or edit an IVI-Config Server hardware asset.
	/// </summary>
	/// <remarks>
	/// To use this control, you must first call one of the <c>Setup()</c> methods to
	/// specify the control's operating mode and initialize the control's controls.
	/// After validating the currently entered data, call the <c>Accept()</c> method
	/// to get the resulting value. Call the <c>Validate()</c> method to check if the
	/// current data is valid.
	/// </remarks>
	/// <example>
	/// This example uses an <c>IviHardwareAssetEditor</c> control within a system-provided
	/// dialog.
	/// <code language="C#">
	/// // *** InitialKind is the Kind path of the initially selected Configuration Store object. ***
	/// // *** appDir is the application directory. ***
	/// 
	/// IviHardwareAssetEditor control = new IviHardwareAssetEditor();
	/// Dialog editDialog = new Dialog(control);
	/// editDialog.Title = appDir + " - New Hardware Asset";
	/// control.Setup(m_configStore, InitialKind);
	/// 
	/// if (DialogResult.OK != editDialog.ShowDialog())
	///     return null;
	///     
	/// IviHardwareAsset result = control.Accept();
	/// return result;
	/// </code>
	/// <code language="Visual Basic">
	/// ' *** InitialKind is the Kind path of the initially selected Configuration ' 
	/// ' Store object. ***                                                        ' 
	/// ' *** appDir is the application directory. ***                             '
	///
	/// Dim control As New IviHardwareAssetEditor
	/// Dim editDialog As New Dialog(control)
	/// editDialog.Title = appDir & " - New Hardware Asset"
	/// control.Setup(m_configStore, InitialKind)
	///
	/// If DialogResult.OK <> editDialog.ShowDialog() Then
	///     Return Nothing
	/// End If
	///
	/// Dim result As IviHardwareAsset = control.Accept()
	/// Return result
	/// </code>
	/// </example>
	internal class IviHardwareAssetEditor : System.Windows.Forms.UserControl
	{
        #region public members

        /// <summary>
        /// Initializes a new instance of the <see cref="IviHardwareAssetEditor"/> class.
        /// </summary>
        public IviHardwareAssetEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes this control to edit the specified hardware asset.
        /// </summary>
        /// <param name="configStore">
        /// The configuration store to edit. Must be read/write.
        /// </param>
        /// <param name="hardwareAsset">
        /// The hardware asset to edit.
        /// </param>
        /// <remarks>
        /// <para>
        ///     The caller is responsible for constructing the values of <c>configStore</c>
        ///     and <c>hardwareAsset</c>. They must not equal <c>null</c>. Usually, you should
        ///     retrieve these values from a configuration store like this:
        /// </para>
        /// <code language="C#">
        /// IviConfigStore configStore = new IviConfigStoreClass();
        /// IviHardwareAsset hardwareAsset = configStore.HardwareAssets["Dmm"];
        /// </code>
        /// <code language="Visual Basic">
        /// Dim configStore As New IviConfigStoreClass()
        /// Dim hardwareAsset As IviHardwareAsset = configStore.HardwareAssets("Dmm")
        /// </code>
        /// </remarks>
        [CLSCompliant(false)]
        public void Setup(Ivi.ConfigServer.Interop.IviConfigStore configStore, Ivi.ConfigServer.Interop.IviHardwareAsset hardwareAsset)
        {
            // Both arguments are required. Validate and Accept use the store and, in edit mode,
            // the asset.
            if (null == configStore)
                throw new ArgumentNullException("configStore");

            if (null == hardwareAsset)
                throw new ArgumentNullException("hardwareAsset");

            m_configStore = configStore;
            m_hardwareAsset = hardwareAsset;
            // This flag selects the edit path in both Validate and Accept. m_hardwareAsset must be
            // non-null whenever it is true.
            m_editingExistingHwAsset = true;

            // *** Initialize the UI controls based on the specified data. ***
            m_nameTextBox.Text = hardwareAsset.Name;
            m_descTextBox.Text = hardwareAsset.Description;
            m_addressTextBox.Text = hardwareAsset.IOResourceDescriptor;
        }

        /// <summary>
        /// Initializes this control to create a new hardware asset with the specified
        /// configuration store.
        /// </summary>
        /// <param name="configStore">
        /// The configuration store to edit. Must be read/write.
        /// </param>
        /// <param name="defaultValueBase">
        /// The base name to use when automatically generating hardware asset names. When the
        /// base name is already taken, " #" and a number are appended to make the name unique.
        /// </param>
        /// <param name="defaultResourceName">
        /// The default value for the VISA resource name.
        /// </param>
        /// <remarks>
        /// <c>configStore</c> must not equal <c>null</c>. Usually, you should retrieve
        /// this value like this:
        /// <code language="C#">
        /// IviConfigStore configStore = new IviConfigStoreClass();
        /// </code>
        /// <code language="Visual Basic">
        /// Dim configStore As New IviConfigStoreClass()
        /// </code>
        /// </remarks>
        [CLSCompliant(false)]
        public void Setup(Ivi.ConfigServer.Interop.IviConfigStore configStore, string defaultValueBase, string defaultResourceName)
        {
            // Only the store is required here. Null or empty defaults are replaced below.
            if (null == configStore)
                throw new ArgumentNullException("configStore");

            m_configStore = configStore;
            // Clearing m_hardwareAsset here keeps a control that is set up again from reusing an
            // asset from an earlier edit-mode setup.
            m_editingExistingHwAsset = false;
            m_hardwareAsset = null;

            // Both null and empty fall back to "instrument". That is why the single-argument
            // overload can pass string.Empty.
            if (null == defaultValueBase || string.Empty == defaultValueBase)
                defaultValueBase = "instrument";

            // *** Initialize the UI controls for creation. ***
            
            string initialName = GenerateUniqueHwAssetName(m_configStore, defaultValueBase);
            // The localized format string receives the generated name as argument 0.
            string initialDescription = string.Format(SR.GetString("Default_Description"), initialName);
            
            m_nameTextBox.Text = initialName;
            m_descTextBox.Text = initialDescription;
            // Null or empty gets the same default address that the two-argument overload passes
            // explicitly.
            if ( null == defaultResourceName || string.Empty == defaultResourceName )
                defaultResourceName = "GPIB0::22";
            m_addressTextBox.Text = defaultResourceName;
        }

        /// <summary>
        /// Initializes this control to create a new hardware asset with the specified
        /// configuration store.
        /// </summary>
        /// <param name="configStore">
        /// The configuration store to edit. Must be read/write.
        /// </param>
        /// <param name="defaultValueBase">
        /// The base name to use when automatically generating hardware asset names. When the
        /// base name is already taken, " #" and a number are appended to make the name unique.
        /// </param>
        /// <remarks>
        /// <c>configStore</c> must not equal <c>null</c>. Usually, you should retrieve
        /// this value like this:
        /// <code language="C#">
        /// IviConfigStore configStore = new IviConfigStoreClass();
        /// </code>
        /// <code language="Visual Basic">
        /// Dim configStore As New IviConfigStoreClass()
        /// </code>
        /// </remarks>
        [CLSCompliant(false)]
        public void Setup(Ivi.ConfigServer.Interop.IviConfigStore configStore, string defaultValueBase)
        {
            // This overload supplies the default address directly. The three-argument overload
            // would substitute the same value for an empty string.
            Setup(configStore, defaultValueBase, "GPIB0::22");
        }
        
        /// <summary>
        /// Initializes this control to create a new hardware asset with the specified
        /// configuration store.
        /// </summary>
        /// <param name="configStore">
        /// The configuration store to edit. Must be read/write.
        /// </param>
        /// <remarks>
        /// <c>configStore</c> must not equal <c>null</c>. Usually, you should retrieve
        /// this value like this:
        /// <code language="C#">
        /// IviConfigStore configStore = new IviConfigStoreClass();
        /// </code>
        /// <code language="Visual Basic">
        /// Dim configStore As New IviConfigStoreClass()
        /// </code>
        /// </remarks>
        [CLSCompliant(false)]
        public void Setup(Ivi.ConfigServer.Interop.IviConfigStore configStore)
        {
            // Passing string.Empty selects the "instrument" base name through the fallback in the
            // three-argument overload.
            Setup(configStore, string.Empty);
        }

        /// <summary>
        /// Validates the data that the user has entered in the editor controls.
        /// </summary>
        /// <param name="displayValidationFailures">
        /// Specifies whether the validation error messages should be displayed to the
        /// user. <c>true</c> specifies that they should be displayed. <c>false</c>
        /// suppresses the display.
        /// </param>
        /// <returns>
        /// <c>true</c> if all of the data that the user entered is valid. Otherwise, <c>false.</c>
        /// </returns>
        /// <remarks>
        /// <para>
        ///     When an error is detected, the text box that contains the invalid data will
        ///     be highlighted with the error provider UI (typically a red circled "X" in
        ///     the text box). Mouse over the control to find out what the error message is.
        /// </para>
        /// <para>
        ///     In some cases, invalid data may cause a message box to be shown instead so
        ///     that you can view the error message.
        /// </para>
        /// </remarks>
        public bool Validate(bool displayValidationFailures)
        {
            // m_configStore is non-null only after a Setup call, so it serves as the "was set up"
            // check.
            if (null == m_configStore)
                throw new InvalidOperationException("Must call Setup() first");

            bool returnValue = true;
            // The same message variable serves both fields. The name's error is applied to the
            // error provider before the address checks overwrite it.
            string message = string.Empty;

            // *** Validate the Name field. ***
            string name = m_nameTextBox.Text;
            // Only an empty string is rejected. A name made of spaces passes this check.
            if (name.Length == 0)
            {
                returnValue = false;
                message = SR.GetString("IviHwAssetEditor_NameEmpty");
            }
            else if (NameExists(name))
            {
                // A name that already exists is an error only when creating, or when editing and
                // the user has changed the name. Keeping the asset's own current name is allowed.
                // In edit mode m_hardwareAsset is set by Setup, so reading its Name here is
                // guarded by the flag check before it.
                if ((false == m_editingExistingHwAsset) || (m_hardwareAsset.Name != name))
                {
                    returnValue = false;
                    message = string.Format(SR.GetString("IviHwAssetEditor_NameExists"), name);
                }
            }

            // *** Update the error provider UI. ***
            if ( returnValue )
            {
                // This clears any error left on the name box by an earlier call to Validate.
                m_errorProvider.SetError(m_nameTextBox, string.Empty);
            }
            else
            {
                // On failure the icon is also placed to the left, which overrides the alignment
                // loaded from resources.
                m_errorProvider.SetError(m_nameTextBox, message);
                
                // ** This alignment option places the error icon to the left of the text box. ***
                m_errorProvider.SetIconAlignment(m_nameTextBox, ErrorIconAlignment.MiddleLeft);
            }

            // *** Validate the Address field. ***            
            bool validationNextEnabled = true;
            bool validationCanceled = false;
            string address = m_addressTextBox.Text;
            // An empty address is a hard error with no override prompt. Only non-empty addresses
            // that fail the check reach the prompt.
            if (address.Length == 0)
            {
                validationNextEnabled = false;
                message = SR.GetString("IviHwAssetEditor_AddressEmpty");
            }
            else
            {
                bool validVisaAddress = false;
                try
                {
                    // Any exception from the address check is treated the same as an invalid
                    // address, so the user still gets the override prompt instead of an exception.
                    validVisaAddress = VisaResourceName.IsValid(address);
                }
                catch
                {
                    validVisaAddress = false;
                }

                if (!validVisaAddress)
                {
                    // *** Let the user override our warning. ***
                    string errorSuffix = null;
                    // The prompt text differs between create and edit mode. The address and the
                    // mode-specific suffix are formatted into the same message.
                    if (m_editingExistingHwAsset)
                        errorSuffix = SR.GetString("IviHwAssetEditor_AddressInvalid_Modify");
                    else
                        errorSuffix = SR.GetString("IviHwAssetEditor_AddressInvalid_Create");

                    message = string.Format(SR.GetString("IviHwAssetEditor_AddressInvalid"), address, errorSuffix);
                    string caption = SR.GetString("IviHwAssetEditor_AddressInvalid_WarningTitle");
                    // Yes keeps the invalid address and validation carries on. No only sets
                    // validationCanceled. The address field still gets no error icon, because
                    // validationNextEnabled stays true.
                    DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo);
                    if (DialogResult.No == result)
                        validationCanceled = true;
                }
            }
            
            // *** Update the error provider UI. ***
            if ( validationNextEnabled )
            {
                // This clears any address error left by an earlier call to Validate.
                m_errorProvider.SetError(m_addressTextBox, string.Empty);
            }
            else
            {
                m_errorProvider.SetError(m_addressTextBox, message);
                
                // ** This alignment option places the error icon to the left of the text box. ***
                m_errorProvider.SetIconAlignment(m_addressTextBox, ErrorIconAlignment.MiddleLeft);
            }

            // Both fields must pass, and the user must not have declined the address warning. A
            // declined warning alone makes the result false.
            if ( returnValue && validationNextEnabled )
                return validationCanceled ? false : true;
            else
                return false;
        }

        /// <summary>
        /// Returns the data entered by the user within the control.
        /// </summary>
        /// <returns>
        /// The new or updated hardware asset.
        /// </returns>
        /// <remarks>
        /// Call <c>Validate()</c> to check for invalid data before calling this method.
        /// </remarks>
        [CLSCompliant(false)]
        public Ivi.ConfigServer.Interop.IviHardwareAsset Accept()
        {
            // Accept does not run Validate itself. Unvalidated text, including an empty name, is
            // copied into the asset as is.
            if (null == m_configStore)
                throw new InvalidOperationException("Must call Setup() first");
            
            // *** If adding a new entry, create a new hardware asset. ***
            if (false == m_editingExistingHwAsset)
                m_hardwareAsset = new IviHardwareAssetClass();
            
            // *** Change the name of the existing entry. ***
            if (m_nameTextBox.Text != m_hardwareAsset.Name)
                m_hardwareAsset.Name = m_nameTextBox.Text;

            // *** Change the description of the existing entry. ***
            m_hardwareAsset.Description = m_descTextBox.Text;
            
            // *** Change the address descriptor of the existing entry. ***
            m_hardwareAsset.IOResourceDescriptor = m_addressTextBox.Text;

            // *** Finally, return the potentially new entry. ***
            return m_hardwareAsset;
        }

        #endregion
        #region non-public methods

        /// <summary>
        /// Returns a value indicating whether the specified name exists.
        /// </summary>
        /// <param name="name">
        /// The name to search for.
        /// </param>
        /// <returns>
        /// <c>true</c> if the specified name exists. Otherwise, <c>false</c>.
        /// </returns>
        private bool NameExists(string name)
        {
            // The default is true, so only a throwing lookup reports the name as absent.
            bool returnValue = true;
            try
            {
                // Existence is inferred from whether the indexer throws. Any exception, not only
                // "not found", makes the name count as absent.
                object val = m_configStore.HardwareAssets[name];
            }
            catch
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns a unique name based on the specified base name.
        /// </summary>
        /// <param name="configStore">
        /// The configuration store containing the hardware assets.
        /// </param>
        /// <param name="defaultBase">
        /// The base name to use to search for unique names. These will have numbers added to the end.
        /// </param>
        /// <returns>
        /// A value equal to <c>defaultBase</c> if the hardware asset doesn't already exist. Otherwise, the
        /// unique name.
        /// </returns>
        private string GenerateUniqueHwAssetName(IviConfigStore configStore, string defaultBase)
        {
            string returnName = defaultBase;
            int i = 1;
            while (true)
            {
                bool fallThrough = false;
                try
                {
                    // A lookup that throws means the candidate name is free and ends the loop. For
                    // example, with "instrument" and "instrument #1" taken, the candidates are
                    // "instrument", then "instrument #1", then "instrument #2", which is returned.
                    // The loop has no upper bound, so it stops only when a lookup fails.
                    IviHardwareAsset ha = configStore.HardwareAssets[returnName];
                }
                catch
                {
                    fallThrough = true;
                }
                
                if (fallThrough)
                    break;

                // The first suffix is " #1". The bare base name is always tried first, before any
                // suffix.
                returnName = defaultBase + " #" + i;
                ++i;
            }
            return returnName;
        }
        #endregion
        #region class members

        private System.Windows.Forms.TextBox m_addressTextBox;
        private System.Windows.Forms.TextBox m_descTextBox;
        private System.Windows.Forms.TextBox m_nameTextBox;
        private System.Windows.Forms.Label m_addressLabel;
        private System.Windows.Forms.Label m_descLabel;
        private System.Windows.Forms.Label m_nameLabel;
        private System.Windows.Forms.ErrorProvider m_errorProvider;

        private IviConfigStore      m_configStore = null;
        private IviHardwareAsset    m_hardwareAsset = null;
        private bool                m_editingExistingHwAsset = false;

        #endregion
		#region Windows Forms generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer-owned components are disposed here. The configuration store and the
            // asset belong to the caller.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IviHardwareAssetEditor));
			this.m_addressTextBox = new System.Windows.Forms.TextBox();
			this.m_descTextBox = new System.Windows.Forms.TextBox();
			this.m_nameTextBox = new System.Windows.Forms.TextBox();
			this.m_addressLabel = new System.Windows.Forms.Label();
			this.m_descLabel = new System.Windows.Forms.Label();
			this.m_nameLabel = new System.Windows.Forms.Label();
			this.m_errorProvider = new System.Windows.Forms.ErrorProvider();
			this.SuspendLayout();
			// 
			// m_addressTextBox
			// 
			this.m_addressTextBox.AccessibleDescription = ((string)(resources.GetObject("m_addressTextBox.AccessibleDescription")));
			this.m_addressTextBox.AccessibleName = ((string)(resources.GetObject("m_addressTextBox.AccessibleName")));
			this.m_addressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_addressTextBox.Anchor")));
			this.m_addressTextBox.AutoSize = ((bool)(resources.GetObject("m_addressTextBox.AutoSize")));
			this.m_addressTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_addressTextBox.BackgroundImage")));
			this.m_addressTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_addressTextBox.Dock")));
			this.m_addressTextBox.Enabled = ((bool)(resources.GetObject("m_addressTextBox.Enabled")));
			this.m_errorProvider.SetError(this.m_addressTextBox, resources.GetString("m_addressTextBox.Error"));
			this.m_addressTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_addressTextBox.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_addressTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_addressTextBox.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_addressTextBox, ((int)(resources.GetObject("m_addressTextBox.IconPadding"))));
			this.m_addressTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_addressTextBox.ImeMode")));
			this.m_addressTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_addressTextBox.Location")));
			this.m_addressTextBox.MaxLength = ((int)(resources.GetObject("m_addressTextBox.MaxLength")));
			this.m_addressTextBox.Multiline = ((bool)(resources.GetObject("m_addressTextBox.Multiline")));
			this.m_addressTextBox.Name = "m_addressTextBox";
			this.m_addressTextBox.PasswordChar = ((char)(resources.GetObject("m_addressTextBox.PasswordChar")));
			this.m_addressTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_addressTextBox.RightToLeft")));
			this.m_addressTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_addressTextBox.ScrollBars")));
			this.m_addressTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_addressTextBox.Size")));
			this.m_addressTextBox.TabIndex = ((int)(resources.GetObject("m_addressTextBox.TabIndex")));
			this.m_addressTextBox.Text = resources.GetString("m_addressTextBox.Text");
			this.m_addressTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_addressTextBox.TextAlign")));
			this.m_addressTextBox.Visible = ((bool)(resources.GetObject("m_addressTextBox.Visible")));
			this.m_addressTextBox.WordWrap = ((bool)(resources.GetObject("m_addressTextBox.WordWrap")));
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
			// m_addressLabel
			// 
			this.m_addressLabel.AccessibleDescription = ((string)(resources.GetObject("m_addressLabel.AccessibleDescription")));
			this.m_addressLabel.AccessibleName = ((string)(resources.GetObject("m_addressLabel.AccessibleName")));
			this.m_addressLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_addressLabel.Anchor")));
			this.m_addressLabel.AutoSize = ((bool)(resources.GetObject("m_addressLabel.AutoSize")));
			this.m_addressLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_addressLabel.Dock")));
			this.m_addressLabel.Enabled = ((bool)(resources.GetObject("m_addressLabel.Enabled")));
			this.m_errorProvider.SetError(this.m_addressLabel, resources.GetString("m_addressLabel.Error"));
			this.m_addressLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_addressLabel.Font")));
			this.m_errorProvider.SetIconAlignment(this.m_addressLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_addressLabel.IconAlignment"))));
			this.m_errorProvider.SetIconPadding(this.m_addressLabel, ((int)(resources.GetObject("m_addressLabel.IconPadding"))));
			this.m_addressLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_addressLabel.Image")));
			this.m_addressLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_addressLabel.ImageAlign")));
			this.m_addressLabel.ImageIndex = ((int)(resources.GetObject("m_addressLabel.ImageIndex")));
			this.m_addressLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_addressLabel.ImeMode")));
			this.m_addressLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_addressLabel.Location")));
			this.m_addressLabel.Name = "m_addressLabel";
			this.m_addressLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_addressLabel.RightToLeft")));
			this.m_addressLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_addressLabel.Size")));
			this.m_addressLabel.TabIndex = ((int)(resources.GetObject("m_addressLabel.TabIndex")));
			this.m_addressLabel.Text = resources.GetString("m_addressLabel.Text");
			this.m_addressLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_addressLabel.TextAlign")));
			this.m_addressLabel.Visible = ((bool)(resources.GetObject("m_addressLabel.Visible")));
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
			// IviHardwareAssetEditor
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																 this.m_addressTextBox,
																																 this.m_descTextBox,
																																 this.m_nameTextBox,
																																 this.m_addressLabel,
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
			this.Name = "IviHardwareAssetEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.TabIndex = ((int)(resources.GetObject("$this.TabIndex")));
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.ResumeLayout(false);

		}
        #endregion
        #endregion
    }
}
