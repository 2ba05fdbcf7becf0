/*
 * Provides the WinForms editing pane for a limit check item: it reads named overrides out of the
 * item's Properties collection, caches them in fields and mirrors them into combo boxes, a digits
 * spinner and two radio buttons. These overrides cover the limit values, the measured value, the
 * comparison type and the report formatting. Setting SelectedObject runs InitializeForm, which
 * finds the overrides, decides between a single-limit equality check and a lower/upper range
 * check, and fills the controls. User edits flow back through the event handlers, which write the
 * cached NamedValue objects or create and remove overrides, then refresh enabled states and the
 * summary. The stored comparison enum and the two CompareOp fields describe the same choice in two
 * forms, and the handlers keep them in step. A change of measured-value type can switch the item
 * between the two check shapes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;

using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.LimitCheckers;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.Sequencing;


namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Editor for LimitCheckItemDefinition.
	/// </summary>
	public class LimitCheckItemEditor : Editor
	{
		#region Constants
		/// <summary>String for no prefix.</summary>
		private const string s_noPrefix = "<NoPrefix>";
		/// <summary>String for no units.</summary>
		private const string s_noUnits = "<NoUnits>";
		#endregion

		#region Private: Member data

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private ElementValueCombo m_minimumComboBox;
		private ElementValueCombo m_maximumComboBox;
		private System.Windows.Forms.ComboBox m_minCompareComboBox;
		private System.Windows.Forms.ComboBox m_maxCompareComboBox;
		private ElementValueCombo m_valueComboBox;
		private System.Windows.Forms.Label m_valueLabel;
		private System.Windows.Forms.Label m_minimumLabel;
		private System.Windows.Forms.Label m_maximumLabel;
		private System.Windows.Forms.ComboBox m_prefixComboBox;
		private System.Windows.Forms.ComboBox m_unitsComboBox;
		private System.Windows.Forms.NumericUpDown m_digitsNumericUpDown;
		private System.Windows.Forms.Label m_digitsLabel;
		private System.Windows.Forms.GroupBox m_reportGroupBox1;
		private System.Windows.Forms.RadioButton m_saveOnlyRadioButton;
		private System.Windows.Forms.RadioButton m_checkAndSaveRadioButton;

		/// <summary>The limit check item being edited.</summary>
		private LimitCheckItemDefinition m_limitCheckItem;

		/// <summary>cached handle to minimum</summary>
		private NamedValue m_minimum;

		/// <summary>cached handle to maximum</summary>
		private NamedValue m_maximum;

		/// <summary>cached handle to value</summary>
		private NamedValue m_value;

		/// <summary>cached handle to overridden compare type id</summary>
		private NamedValue m_compareTypeId;

		/// <summary>cached handle to overridden comparison type</summary>
		private NamedValue m_comparisonType;

		/// <summary>cached handle to overridden report units</summary>
		private NamedValue m_reportUnits;

		/// <summary>cached handle to overridden report prefix</summary>
		private NamedValue m_reportPrefix;

		/// <summary>cached handle to overridden report digits</summary>
		private NamedValue m_reportDigits;

		/// <summary><b>true</b> if value being compared is single value to single value and not single value to boundaries</summary>
		private bool m_equalityCheck = false;

		/// <summary>Current min compare operator.</summary>
		private CompareOp m_minCompare;

		/// <summary>Current max compare operator.</summary>
		private CompareOp m_maxCompare;

		/// <summary>When <b>true</b>, we're in the process of resetting decorations and don't want that process to trigger off change events.</summary>
		private bool m_resettingDecorations = false;
		#endregion

		#region Public: Construction and Destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		public LimitCheckItemEditor()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Removes the DefinitionChanged subscriptions that InitializeForm adds to the three
			// value combos, before the base disposal runs.
			if (disposing)
			{
				m_valueComboBox.DefinitionChanged -= new DefinitionChangeEventHandler(m_value_Changed);
				m_minimumComboBox.DefinitionChanged -= new DefinitionChangeEventHandler(m_minimum_Changed);
				m_maximumComboBox.DefinitionChanged -= new DefinitionChangeEventHandler(m_maximum_Changed);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		//===========================================================================================

		#region Public overrides: IEditorPane Implementation
		/// <summary>
		/// The Help file for this page.
		/// </summary>
		public override string HelpHtm
		{
			get { return "Adding_a_Limit_Check.htm"; }
		}

		/// <summary>
		/// Implements GetDefaultComment.
		/// </summary>
		public override string GetDefaultComment(SequenceContentKind kind, object forThisObject)
		{
			// Returns the base editor's default comment unchanged; CreateNewSelectedObject uses it
			// to seed the comment of a new item.
			string def = base.GetDefaultComment(kind, forThisObject);
			return def;
		}
		#endregion

		//===========================================================================================

		#region Public overrides: IStandardEditorControl

		/// <summary>Gets/sets the selected definition object, which is always a LimitCheckItemDefinition object.</summary>
		/// <exception cref="System.ArgumentException">This exception is thrown if an attempt is made to set the editor's selected object to an invalid type or entity.</exception>
		public override object SelectedObject
		{
			get { return m_limitCheckItem; }
			set
			{
				// The base setter runs first, before the type check, so an object of the wrong
				// type still reaches the base before the ArgumentException is thrown.
				base.SelectedObject = value;

				// A null selection only clears the cached item; the cached overrides and the
				// controls keep their previous contents.
				if (value == null)
				{
					m_limitCheckItem = null;
				}
				else
				{
					if (!(value is LimitCheckItemDefinition))
						throw new ArgumentException("SelectedObject must be a LimitCheckItemDefinition");

					// Clearing the editor's error and then rebuilding the form means each new
					// selection starts from the item's stored overrides, not from what the
					// controls last showed.
					m_limitCheckItem = value as LimitCheckItemDefinition;
					SetError(this, string.Empty);
					InitializeForm();
				}
			}
		}

		/// <summary>
		/// Lets derived classes know that ReadOnly has changed.
		/// </summary>
		public override void OnReadOnlyChanged()
		{
			base.OnReadOnlyChanged();
			// ReadOnly feeds into every Enabled calculation, so a change must recompute them all.
			UpdateEnables();
		}

		/// gets called when a user wants to create a limit check
		/// because our user interface combines inserting and editing, we need to create
		/// a default limit check item with default values here
		public override object CreateNewSelectedObject(SequenceContentKind kind, int proposedIndex)
		{
			CheckCreateParameters(kind, proposedIndex);

			// The default overrides are built from the TwoSidedLimitChecker type name;
			// InitializeForm later detects the check shape from whether a LowerLimit override is
			// present.
			Type type = typeof(TwoSidedLimitChecker);
			SequenceItemDefinition definition = Builder.SequenceItem.CreateDerivedSequenceItem(
				typeof(LimitCheckItemDefinition),
				kind.DefaultItemName,
				string.Empty,
				null,
				Builder.SequenceItem.BuildDefaultOverrides(type.FullName));
			definition.Parent = Helper.FindParent(proposedIndex);
			definition.Comment = GetDefaultComment(kind, definition);
			// Reference validation is switched off only for the SelectedObject assignment, which
			// runs InitializeForm and may write comparison and formatting overrides, and is
			// switched back on before the item is returned.
			definition.AllowReferenceValidation = false;

			SelectedObject = definition;

			definition.AllowReferenceValidation = true;
			return definition;
		}
		#endregion

		//===========================================================================================

		#region Private: Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LimitCheckItemEditor));
			this.m_valueComboBox = new ElementValueCombo();
			this.m_valueLabel = new System.Windows.Forms.Label();
			this.m_minimumComboBox = new ElementValueCombo();
			this.m_minimumLabel = new System.Windows.Forms.Label();
			this.m_maximumLabel = new System.Windows.Forms.Label();
			this.m_maximumComboBox = new ElementValueCombo();
			this.m_minCompareComboBox = new System.Windows.Forms.ComboBox();
			this.m_maxCompareComboBox = new System.Windows.Forms.ComboBox();
			this.m_prefixComboBox = new System.Windows.Forms.ComboBox();
			this.m_unitsComboBox = new System.Windows.Forms.ComboBox();
			this.m_digitsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_digitsLabel = new System.Windows.Forms.Label();
			this.m_reportGroupBox1 = new System.Windows.Forms.GroupBox();
			this.m_saveOnlyRadioButton = new System.Windows.Forms.RadioButton();
			this.m_checkAndSaveRadioButton = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.m_digitsNumericUpDown)).BeginInit();
			this.m_reportGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_valueComboBox
			// 
			this.m_valueComboBox.AccessibleDescription = resources.GetString("m_valueComboBox.AccessibleDescription");
			this.m_valueComboBox.AccessibleName = resources.GetString("m_valueComboBox.AccessibleName");
			this.m_valueComboBox.AllowTypeChanges = true;
			this.m_valueComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_valueComboBox.Anchor")));
			this.m_valueComboBox.AutoScroll = ((bool)(resources.GetObject("m_valueComboBox.AutoScroll")));
			this.m_valueComboBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_valueComboBox.AutoScrollMargin")));
			this.m_valueComboBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_valueComboBox.AutoScrollMinSize")));
			this.m_valueComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_valueComboBox.BackgroundImage")));
			this.m_valueComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_valueComboBox.Dock")));
			this.m_valueComboBox.Enabled = ((bool)(resources.GetObject("m_valueComboBox.Enabled")));
			this.m_valueComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_valueComboBox.Font")));
			this.m_valueComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_valueComboBox.ImeMode")));
			this.m_valueComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_valueComboBox.Location")));
			this.m_valueComboBox.Name = "m_valueComboBox";
			this.m_valueComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_valueComboBox.RightToLeft")));
			this.m_valueComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_valueComboBox.Size")));
			this.m_valueComboBox.TabIndex = ((int)(resources.GetObject("m_valueComboBox.TabIndex")));
			this.m_valueComboBox.Visible = ((bool)(resources.GetObject("m_valueComboBox.Visible")));
			// 
			// m_valueLabel
			// 
			this.m_valueLabel.AccessibleDescription = resources.GetString("m_valueLabel.AccessibleDescription");
			this.m_valueLabel.AccessibleName = resources.GetString("m_valueLabel.AccessibleName");
			this.m_valueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_valueLabel.Anchor")));
			this.m_valueLabel.AutoSize = ((bool)(resources.GetObject("m_valueLabel.AutoSize")));
			this.m_valueLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_valueLabel.Dock")));
			this.m_valueLabel.Enabled = ((bool)(resources.GetObject("m_valueLabel.Enabled")));
			this.m_valueLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_valueLabel.Font")));
			this.m_valueLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_valueLabel.Image")));
			this.m_valueLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_valueLabel.ImageAlign")));
			this.m_valueLabel.ImageIndex = ((int)(resources.GetObject("m_valueLabel.ImageIndex")));
			this.m_valueLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_valueLabel.ImeMode")));
			this.m_valueLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_valueLabel.Location")));
			this.m_valueLabel.Name = "m_valueLabel";
			this.m_valueLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_valueLabel.RightToLeft")));
			this.m_valueLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_valueLabel.Size")));
			this.m_valueLabel.TabIndex = ((int)(resources.GetObject("m_valueLabel.TabIndex")));
			this.m_valueLabel.Text = resources.GetString("m_valueLabel.Text");
			this.m_valueLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_valueLabel.TextAlign")));
			this.m_valueLabel.Visible = ((bool)(resources.GetObject("m_valueLabel.Visible")));
			// 
			// m_minimumComboBox
			// 
			this.m_minimumComboBox.AccessibleDescription = resources.GetString("m_minimumComboBox.AccessibleDescription");
			this.m_minimumComboBox.AccessibleName = resources.GetString("m_minimumComboBox.AccessibleName");
			this.m_minimumComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_minimumComboBox.Anchor")));
			this.m_minimumComboBox.AutoScroll = ((bool)(resources.GetObject("m_minimumComboBox.AutoScroll")));
			this.m_minimumComboBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_minimumComboBox.AutoScrollMargin")));
			this.m_minimumComboBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_minimumComboBox.AutoScrollMinSize")));
			this.m_minimumComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_minimumComboBox.BackgroundImage")));
			this.m_minimumComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_minimumComboBox.Dock")));
			this.m_minimumComboBox.Enabled = ((bool)(resources.GetObject("m_minimumComboBox.Enabled")));
			this.m_minimumComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_minimumComboBox.Font")));
			this.m_minimumComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_minimumComboBox.ImeMode")));
			this.m_minimumComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_minimumComboBox.Location")));
			this.m_minimumComboBox.Name = "m_minimumComboBox";
			this.m_minimumComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_minimumComboBox.RightToLeft")));
			this.m_minimumComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_minimumComboBox.Size")));
			this.m_minimumComboBox.TabIndex = ((int)(resources.GetObject("m_minimumComboBox.TabIndex")));
			this.m_minimumComboBox.Visible = ((bool)(resources.GetObject("m_minimumComboBox.Visible")));
			// 
			// m_minimumLabel
			// 
			this.m_minimumLabel.AccessibleDescription = resources.GetString("m_minimumLabel.AccessibleDescription");
			this.m_minimumLabel.AccessibleName = resources.GetString("m_minimumLabel.AccessibleName");
			this.m_minimumLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_minimumLabel.Anchor")));
			this.m_minimumLabel.AutoSize = ((bool)(resources.GetObject("m_minimumLabel.AutoSize")));
			this.m_minimumLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_minimumLabel.Dock")));
			this.m_minimumLabel.Enabled = ((bool)(resources.GetObject("m_minimumLabel.Enabled")));
			this.m_minimumLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_minimumLabel.Font")));
			this.m_minimumLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_minimumLabel.Image")));
			this.m_minimumLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_minimumLabel.ImageAlign")));
			this.m_minimumLabel.ImageIndex = ((int)(resources.GetObject("m_minimumLabel.ImageIndex")));
			this.m_minimumLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_minimumLabel.ImeMode")));
			this.m_minimumLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_minimumLabel.Location")));
			this.m_minimumLabel.Name = "m_minimumLabel";
			this.m_minimumLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_minimumLabel.RightToLeft")));
			this.m_minimumLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_minimumLabel.Size")));
			this.m_minimumLabel.TabIndex = ((int)(resources.GetObject("m_minimumLabel.TabIndex")));
			this.m_minimumLabel.Text = resources.GetString("m_minimumLabel.Text");
			this.m_minimumLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_minimumLabel.TextAlign")));
			this.m_minimumLabel.Visible = ((bool)(resources.GetObject("m_minimumLabel.Visible")));
			// 
			// m_maximumLabel
			// 
			this.m_maximumLabel.AccessibleDescription = resources.GetString("m_maximumLabel.AccessibleDescription");
			this.m_maximumLabel.AccessibleName = resources.GetString("m_maximumLabel.AccessibleName");
			this.m_maximumLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximumLabel.Anchor")));
			this.m_maximumLabel.AutoSize = ((bool)(resources.GetObject("m_maximumLabel.AutoSize")));
			this.m_maximumLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximumLabel.Dock")));
			this.m_maximumLabel.Enabled = ((bool)(resources.GetObject("m_maximumLabel.Enabled")));
			this.m_maximumLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_maximumLabel.Font")));
			this.m_maximumLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_maximumLabel.Image")));
			this.m_maximumLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumLabel.ImageAlign")));
			this.m_maximumLabel.ImageIndex = ((int)(resources.GetObject("m_maximumLabel.ImageIndex")));
			this.m_maximumLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximumLabel.ImeMode")));
			this.m_maximumLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_maximumLabel.Location")));
			this.m_maximumLabel.Name = "m_maximumLabel";
			this.m_maximumLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximumLabel.RightToLeft")));
			this.m_maximumLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_maximumLabel.Size")));
			this.m_maximumLabel.TabIndex = ((int)(resources.GetObject("m_maximumLabel.TabIndex")));
			this.m_maximumLabel.Text = resources.GetString("m_maximumLabel.Text");
			this.m_maximumLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_maximumLabel.TextAlign")));
			this.m_maximumLabel.Visible = ((bool)(resources.GetObject("m_maximumLabel.Visible")));
			// 
			// m_maximumComboBox
			// 
			this.m_maximumComboBox.AccessibleDescription = resources.GetString("m_maximumComboBox.AccessibleDescription");
			this.m_maximumComboBox.AccessibleName = resources.GetString("m_maximumComboBox.AccessibleName");
			this.m_maximumComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maximumComboBox.Anchor")));
			this.m_maximumComboBox.AutoScroll = ((bool)(resources.GetObject("m_maximumComboBox.AutoScroll")));
			this.m_maximumComboBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_maximumComboBox.AutoScrollMargin")));
			this.m_maximumComboBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_maximumComboBox.AutoScrollMinSize")));
			this.m_maximumComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_maximumComboBox.BackgroundImage")));
			this.m_maximumComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maximumComboBox.Dock")));
			this.m_maximumComboBox.Enabled = ((bool)(resources.GetObject("m_maximumComboBox.Enabled")));
			this.m_maximumComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_maximumComboBox.Font")));
			this.m_maximumComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maximumComboBox.ImeMode")));
			this.m_maximumComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_maximumComboBox.Location")));
			this.m_maximumComboBox.Name = "m_maximumComboBox";
			this.m_maximumComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maximumComboBox.RightToLeft")));
			this.m_maximumComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_maximumComboBox.Size")));
			this.m_maximumComboBox.TabIndex = ((int)(resources.GetObject("m_maximumComboBox.TabIndex")));
			this.m_maximumComboBox.Visible = ((bool)(resources.GetObject("m_maximumComboBox.Visible")));
			// 
			// m_minCompareComboBox
			// 
			this.m_minCompareComboBox.AccessibleDescription = resources.GetString("m_minCompareComboBox.AccessibleDescription");
			this.m_minCompareComboBox.AccessibleName = resources.GetString("m_minCompareComboBox.AccessibleName");
			this.m_minCompareComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_minCompareComboBox.Anchor")));
			this.m_minCompareComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_minCompareComboBox.BackgroundImage")));
			this.m_minCompareComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_minCompareComboBox.Dock")));
			this.m_minCompareComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_minCompareComboBox.Enabled = ((bool)(resources.GetObject("m_minCompareComboBox.Enabled")));
			this.m_minCompareComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_minCompareComboBox.Font")));
			this.m_minCompareComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_minCompareComboBox.ImeMode")));
			this.m_minCompareComboBox.IntegralHeight = ((bool)(resources.GetObject("m_minCompareComboBox.IntegralHeight")));
			this.m_minCompareComboBox.ItemHeight = ((int)(resources.GetObject("m_minCompareComboBox.ItemHeight")));
			this.m_minCompareComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_minCompareComboBox.Location")));
			this.m_minCompareComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_minCompareComboBox.MaxDropDownItems")));
			this.m_minCompareComboBox.MaxLength = ((int)(resources.GetObject("m_minCompareComboBox.MaxLength")));
			this.m_minCompareComboBox.Name = "m_minCompareComboBox";
			this.m_minCompareComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_minCompareComboBox.RightToLeft")));
			this.m_minCompareComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_minCompareComboBox.Size")));
			this.m_minCompareComboBox.TabIndex = ((int)(resources.GetObject("m_minCompareComboBox.TabIndex")));
			this.m_minCompareComboBox.Text = resources.GetString("m_minCompareComboBox.Text");
			this.m_minCompareComboBox.Visible = ((bool)(resources.GetObject("m_minCompareComboBox.Visible")));
			this.m_minCompareComboBox.SelectedIndexChanged += new System.EventHandler(this.m_minCompareComboBox_SelectedIndexChanged);
			// 
			// m_maxCompareComboBox
			// 
			this.m_maxCompareComboBox.AccessibleDescription = resources.GetString("m_maxCompareComboBox.AccessibleDescription");
			this.m_maxCompareComboBox.AccessibleName = resources.GetString("m_maxCompareComboBox.AccessibleName");
			this.m_maxCompareComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_maxCompareComboBox.Anchor")));
			this.m_maxCompareComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_maxCompareComboBox.BackgroundImage")));
			this.m_maxCompareComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_maxCompareComboBox.Dock")));
			this.m_maxCompareComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_maxCompareComboBox.Enabled = ((bool)(resources.GetObject("m_maxCompareComboBox.Enabled")));
			this.m_maxCompareComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_maxCompareComboBox.Font")));
			this.m_maxCompareComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_maxCompareComboBox.ImeMode")));
			this.m_maxCompareComboBox.IntegralHeight = ((bool)(resources.GetObject("m_maxCompareComboBox.IntegralHeight")));
			this.m_maxCompareComboBox.ItemHeight = ((int)(resources.GetObject("m_maxCompareComboBox.ItemHeight")));
			this.m_maxCompareComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_maxCompareComboBox.Location")));
			this.m_maxCompareComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_maxCompareComboBox.MaxDropDownItems")));
			this.m_maxCompareComboBox.MaxLength = ((int)(resources.GetObject("m_maxCompareComboBox.MaxLength")));
			this.m_maxCompareComboBox.Name = "m_maxCompareComboBox";
			this.m_maxCompareComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_maxCompareComboBox.RightToLeft")));
			this.m_maxCompareComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_maxCompareComboBox.Size")));
			this.m_maxCompareComboBox.TabIndex = ((int)(resources.GetObject("m_maxCompareComboBox.TabIndex")));
			this.m_maxCompareComboBox.Text = resources.GetString("m_maxCompareComboBox.Text");
			this.m_maxCompareComboBox.Visible = ((bool)(resources.GetObject("m_maxCompareComboBox.Visible")));
			this.m_maxCompareComboBox.SelectedIndexChanged += new System.EventHandler(this.m_maxCompareComboBox_SelectedIndexChanged);
			// 
			// m_prefixComboBox
			// 
			this.m_prefixComboBox.AccessibleDescription = resources.GetString("m_prefixComboBox.AccessibleDescription");
			this.m_prefixComboBox.AccessibleName = resources.GetString("m_prefixComboBox.AccessibleName");
			this.m_prefixComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_prefixComboBox.Anchor")));
			this.m_prefixComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_prefixComboBox.BackgroundImage")));
			this.m_prefixComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_prefixComboBox.Dock")));
			this.m_prefixComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_prefixComboBox.Enabled = ((bool)(resources.GetObject("m_prefixComboBox.Enabled")));
			this.m_prefixComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_prefixComboBox.Font")));
			this.m_prefixComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_prefixComboBox.ImeMode")));
			this.m_prefixComboBox.IntegralHeight = ((bool)(resources.GetObject("m_prefixComboBox.IntegralHeight")));
			this.m_prefixComboBox.ItemHeight = ((int)(resources.GetObject("m_prefixComboBox.ItemHeight")));
			this.m_prefixComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_prefixComboBox.Location")));
			this.m_prefixComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_prefixComboBox.MaxDropDownItems")));
			this.m_prefixComboBox.MaxLength = ((int)(resources.GetObject("m_prefixComboBox.MaxLength")));
			this.m_prefixComboBox.Name = "m_prefixComboBox";
			this.m_prefixComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_prefixComboBox.RightToLeft")));
			this.m_prefixComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_prefixComboBox.Size")));
			this.m_prefixComboBox.Sorted = true;
			this.m_prefixComboBox.TabIndex = ((int)(resources.GetObject("m_prefixComboBox.TabIndex")));
			this.m_prefixComboBox.Text = resources.GetString("m_prefixComboBox.Text");
			this.m_prefixComboBox.Visible = ((bool)(resources.GetObject("m_prefixComboBox.Visible")));
			this.m_prefixComboBox.SelectedIndexChanged += new System.EventHandler(this.m_prefixComboBox_SelectedIndexChanged);
			// 
			// m_unitsComboBox
			// 
			this.m_unitsComboBox.AccessibleDescription = resources.GetString("m_unitsComboBox.AccessibleDescription");
			this.m_unitsComboBox.AccessibleName = resources.GetString("m_unitsComboBox.AccessibleName");
			this.m_unitsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_unitsComboBox.Anchor")));
			this.m_unitsComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_unitsComboBox.BackgroundImage")));
			this.m_unitsComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_unitsComboBox.Dock")));
			this.m_unitsComboBox.Enabled = ((bool)(resources.GetObject("m_unitsComboBox.Enabled")));
			this.m_unitsComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_unitsComboBox.Font")));
			this.m_unitsComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_unitsComboBox.ImeMode")));
			this.m_unitsComboBox.IntegralHeight = ((bool)(resources.GetObject("m_unitsComboBox.IntegralHeight")));
			this.m_unitsComboBox.ItemHeight = ((int)(resources.GetObject("m_unitsComboBox.ItemHeight")));
			this.m_unitsComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_unitsComboBox.Location")));
			this.m_unitsComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_unitsComboBox.MaxDropDownItems")));
			this.m_unitsComboBox.MaxLength = ((int)(resources.GetObject("m_unitsComboBox.MaxLength")));
			this.m_unitsComboBox.Name = "m_unitsComboBox";
			this.m_unitsComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_unitsComboBox.RightToLeft")));
			this.m_unitsComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_unitsComboBox.Size")));
			this.m_unitsComboBox.TabIndex = ((int)(resources.GetObject("m_unitsComboBox.TabIndex")));
			this.m_unitsComboBox.Text = resources.GetString("m_unitsComboBox.Text");
			this.m_unitsComboBox.Visible = ((bool)(resources.GetObject("m_unitsComboBox.Visible")));
			this.m_unitsComboBox.TextChanged += new System.EventHandler(this.m_unitsComboBox_TextChanged);
			// 
			// m_digitsNumericUpDown
			// 
			this.m_digitsNumericUpDown.AccessibleDescription = resources.GetString("m_digitsNumericUpDown.AccessibleDescription");
			this.m_digitsNumericUpDown.AccessibleName = resources.GetString("m_digitsNumericUpDown.AccessibleName");
			this.m_digitsNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_digitsNumericUpDown.Anchor")));
			this.m_digitsNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_digitsNumericUpDown.Dock")));
			this.m_digitsNumericUpDown.Enabled = ((bool)(resources.GetObject("m_digitsNumericUpDown.Enabled")));
			this.m_digitsNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("m_digitsNumericUpDown.Font")));
			this.m_digitsNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_digitsNumericUpDown.ImeMode")));
			this.m_digitsNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("m_digitsNumericUpDown.Location")));
			this.m_digitsNumericUpDown.Name = "m_digitsNumericUpDown";
			this.m_digitsNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_digitsNumericUpDown.RightToLeft")));
			this.m_digitsNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("m_digitsNumericUpDown.Size")));
			this.m_digitsNumericUpDown.TabIndex = ((int)(resources.GetObject("m_digitsNumericUpDown.TabIndex")));
			this.m_digitsNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_digitsNumericUpDown.TextAlign")));
			this.m_digitsNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("m_digitsNumericUpDown.ThousandsSeparator")));
			this.m_digitsNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_digitsNumericUpDown.UpDownAlign")));
			this.m_digitsNumericUpDown.Visible = ((bool)(resources.GetObject("m_digitsNumericUpDown.Visible")));
			this.m_digitsNumericUpDown.ValueChanged += new System.EventHandler(this.m_digitsNumericUpDown_ValueChanged);
			this.m_digitsNumericUpDown.Leave += new System.EventHandler(this.m_digitsNumericUpDown_Leave);
			// 
			// m_digitsLabel
			// 
			this.m_digitsLabel.AccessibleDescription = resources.GetString("m_digitsLabel.AccessibleDescription");
			this.m_digitsLabel.AccessibleName = resources.GetString("m_digitsLabel.AccessibleName");
			this.m_digitsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_digitsLabel.Anchor")));
			this.m_digitsLabel.AutoSize = ((bool)(resources.GetObject("m_digitsLabel.AutoSize")));
			this.m_digitsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_digitsLabel.Dock")));
			this.m_digitsLabel.Enabled = ((bool)(resources.GetObject("m_digitsLabel.Enabled")));
			this.m_digitsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_digitsLabel.Font")));
			this.m_digitsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_digitsLabel.Image")));
			this.m_digitsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_digitsLabel.ImageAlign")));
			this.m_digitsLabel.ImageIndex = ((int)(resources.GetObject("m_digitsLabel.ImageIndex")));
			this.m_digitsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_digitsLabel.ImeMode")));
			this.m_digitsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_digitsLabel.Location")));
			this.m_digitsLabel.Name = "m_digitsLabel";
			this.m_digitsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_digitsLabel.RightToLeft")));
			this.m_digitsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_digitsLabel.Size")));
			this.m_digitsLabel.TabIndex = ((int)(resources.GetObject("m_digitsLabel.TabIndex")));
			this.m_digitsLabel.Text = resources.GetString("m_digitsLabel.Text");
			this.m_digitsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_digitsLabel.TextAlign")));
			this.m_digitsLabel.Visible = ((bool)(resources.GetObject("m_digitsLabel.Visible")));
			// 
			// m_reportGroupBox1
			// 
			this.m_reportGroupBox1.AccessibleDescription = resources.GetString("m_reportGroupBox1.AccessibleDescription");
			this.m_reportGroupBox1.AccessibleName = resources.GetString("m_reportGroupBox1.AccessibleName");
			this.m_reportGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_reportGroupBox1.Anchor")));
			this.m_reportGroupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_reportGroupBox1.BackgroundImage")));
			this.m_reportGroupBox1.Controls.Add(this.m_digitsNumericUpDown);
			this.m_reportGroupBox1.Controls.Add(this.m_digitsLabel);
			this.m_reportGroupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_reportGroupBox1.Dock")));
			this.m_reportGroupBox1.Enabled = ((bool)(resources.GetObject("m_reportGroupBox1.Enabled")));
			this.m_reportGroupBox1.Font = ((System.Drawing.Font)(resources.GetObject("m_reportGroupBox1.Font")));
			this.m_reportGroupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_reportGroupBox1.ImeMode")));
			this.m_reportGroupBox1.Location = ((System.Drawing.Point)(resources.GetObject("m_reportGroupBox1.Location")));
			this.m_reportGroupBox1.Name = "m_reportGroupBox1";
			this.m_reportGroupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_reportGroupBox1.RightToLeft")));
			this.m_reportGroupBox1.Size = ((System.Drawing.Size)(resources.GetObject("m_reportGroupBox1.Size")));
			this.m_reportGroupBox1.TabIndex = ((int)(resources.GetObject("m_reportGroupBox1.TabIndex")));
			this.m_reportGroupBox1.TabStop = false;
			this.m_reportGroupBox1.Text = resources.GetString("m_reportGroupBox1.Text");
			this.m_reportGroupBox1.Visible = ((bool)(resources.GetObject("m_reportGroupBox1.Visible")));
			// 
			// m_saveOnlyRadioButton
			// 
			this.m_saveOnlyRadioButton.AccessibleDescription = resources.GetString("m_saveOnlyRadioButton.AccessibleDescription");
			this.m_saveOnlyRadioButton.AccessibleName = resources.GetString("m_saveOnlyRadioButton.AccessibleName");
			this.m_saveOnlyRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_saveOnlyRadioButton.Anchor")));
			this.m_saveOnlyRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_saveOnlyRadioButton.Appearance")));
			this.m_saveOnlyRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_saveOnlyRadioButton.BackgroundImage")));
			this.m_saveOnlyRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_saveOnlyRadioButton.CheckAlign")));
			this.m_saveOnlyRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_saveOnlyRadioButton.Dock")));
			this.m_saveOnlyRadioButton.Enabled = ((bool)(resources.GetObject("m_saveOnlyRadioButton.Enabled")));
			this.m_saveOnlyRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_saveOnlyRadioButton.FlatStyle")));
			this.m_saveOnlyRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("m_saveOnlyRadioButton.Font")));
			this.m_saveOnlyRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_saveOnlyRadioButton.Image")));
			this.m_saveOnlyRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_saveOnlyRadioButton.ImageAlign")));
			this.m_saveOnlyRadioButton.ImageIndex = ((int)(resources.GetObject("m_saveOnlyRadioButton.ImageIndex")));
			this.m_saveOnlyRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_saveOnlyRadioButton.ImeMode")));
			this.m_saveOnlyRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_saveOnlyRadioButton.Location")));
			this.m_saveOnlyRadioButton.Name = "m_saveOnlyRadioButton";
			this.m_saveOnlyRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_saveOnlyRadioButton.RightToLeft")));
			this.m_saveOnlyRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_saveOnlyRadioButton.Size")));
			this.m_saveOnlyRadioButton.TabIndex = ((int)(resources.GetObject("m_saveOnlyRadioButton.TabIndex")));
			this.m_saveOnlyRadioButton.Text = resources.GetString("m_saveOnlyRadioButton.Text");
			this.m_saveOnlyRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_saveOnlyRadioButton.TextAlign")));
			this.m_saveOnlyRadioButton.Visible = ((bool)(resources.GetObject("m_saveOnlyRadioButton.Visible")));
			this.m_saveOnlyRadioButton.CheckedChanged += new System.EventHandler(this.m_saveOnlyRadioButton_CheckedChanged);
			// 
			// m_checkAndSaveRadioButton
			// 
			this.m_checkAndSaveRadioButton.AccessibleDescription = resources.GetString("m_checkAndSaveRadioButton.AccessibleDescription");
			this.m_checkAndSaveRadioButton.AccessibleName = resources.GetString("m_checkAndSaveRadioButton.AccessibleName");
			this.m_checkAndSaveRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_checkAndSaveRadioButton.Anchor")));
			this.m_checkAndSaveRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_checkAndSaveRadioButton.Appearance")));
			this.m_checkAndSaveRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_checkAndSaveRadioButton.BackgroundImage")));
			this.m_checkAndSaveRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkAndSaveRadioButton.CheckAlign")));
			this.m_checkAndSaveRadioButton.Checked = true;
			this.m_checkAndSaveRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_checkAndSaveRadioButton.Dock")));
			this.m_checkAndSaveRadioButton.Enabled = ((bool)(resources.GetObject("m_checkAndSaveRadioButton.Enabled")));
			this.m_checkAndSaveRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_checkAndSaveRadioButton.FlatStyle")));
			this.m_checkAndSaveRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("m_checkAndSaveRadioButton.Font")));
			this.m_checkAndSaveRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("m_checkAndSaveRadioButton.Image")));
			this.m_checkAndSaveRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkAndSaveRadioButton.ImageAlign")));
			this.m_checkAndSaveRadioButton.ImageIndex = ((int)(resources.GetObject("m_checkAndSaveRadioButton.ImageIndex")));
			this.m_checkAndSaveRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_checkAndSaveRadioButton.ImeMode")));
			this.m_checkAndSaveRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("m_checkAndSaveRadioButton.Location")));
			this.m_checkAndSaveRadioButton.Name = "m_checkAndSaveRadioButton";
			this.m_checkAndSaveRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_checkAndSaveRadioButton.RightToLeft")));
			this.m_checkAndSaveRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("m_checkAndSaveRadioButton.Size")));
			this.m_checkAndSaveRadioButton.TabIndex = ((int)(resources.GetObject("m_checkAndSaveRadioButton.TabIndex")));
			this.m_checkAndSaveRadioButton.TabStop = true;
			this.m_checkAndSaveRadioButton.Text = resources.GetString("m_checkAndSaveRadioButton.Text");
			this.m_checkAndSaveRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_checkAndSaveRadioButton.TextAlign")));
			this.m_checkAndSaveRadioButton.Visible = ((bool)(resources.GetObject("m_checkAndSaveRadioButton.Visible")));
			// 
			// LimitCheckItemEditor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_checkAndSaveRadioButton);
			this.Controls.Add(this.m_saveOnlyRadioButton);
			this.Controls.Add(this.m_unitsComboBox);
			this.Controls.Add(this.m_prefixComboBox);
			this.Controls.Add(this.m_minimumComboBox);
			this.Controls.Add(this.m_maxCompareComboBox);
			this.Controls.Add(this.m_minCompareComboBox);
			this.Controls.Add(this.m_maximumComboBox);
			this.Controls.Add(this.m_maximumLabel);
			this.Controls.Add(this.m_minimumLabel);
			this.Controls.Add(this.m_valueLabel);
			this.Controls.Add(this.m_valueComboBox);
			this.Controls.Add(this.m_reportGroupBox1);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "LimitCheckItemEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Leave += new System.EventHandler(this.LimitCheckItemEditor_Leave);
			this.Controls.SetChildIndex(this.m_reportGroupBox1, 0);
			this.Controls.SetChildIndex(this.m_valueComboBox, 0);
			this.Controls.SetChildIndex(this.m_valueLabel, 0);
			this.Controls.SetChildIndex(this.m_minimumLabel, 0);
			this.Controls.SetChildIndex(this.m_maximumLabel, 0);
			this.Controls.SetChildIndex(this.m_maximumComboBox, 0);
			this.Controls.SetChildIndex(this.m_minCompareComboBox, 0);
			this.Controls.SetChildIndex(this.m_maxCompareComboBox, 0);
			this.Controls.SetChildIndex(this.m_minimumComboBox, 0);
			this.Controls.SetChildIndex(this.m_prefixComboBox, 0);
			this.Controls.SetChildIndex(this.m_unitsComboBox, 0);
			this.Controls.SetChildIndex(this.m_saveOnlyRadioButton, 0);
			this.Controls.SetChildIndex(this.m_checkAndSaveRadioButton, 0);
			((System.ComponentModel.ISupportInitialize)(this.m_digitsNumericUpDown)).EndInit();
			this.m_reportGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//===========================================================================================

		#region Private: Member Functions
		/// <summary>
		/// Initialize the form from the object being edited.
		/// </summary>
		private void InitializeForm()
		{
			// An item with no overrides gets the same default set that CreateNewSelectedObject
			// uses, so the Find calls below have a collection to search.
			if (m_limitCheckItem.Properties == null)
			{
				// Mark as a limit check item
				Type type = typeof(TwoSidedLimitChecker);
				m_limitCheckItem.Properties = Host.Definition.Builder.SequenceItem.BuildDefaultOverrides(type.FullName);
			}

			// The shape of the check is detected from the overrides: a LowerLimit means a range
			// check, and without it the single Limit override is used and m_equalityCheck is set.
			// For example, an item holding Limit and no LowerLimit opens with one compare combo
			// offering the NEQ and EQ symbols and an empty maximum compare list.
			m_minimum = (NamedValue)m_limitCheckItem.Properties.Find("LowerLimit");

			m_equalityCheck = false;
			if (m_minimum == null)
			{
				m_minimum = (NamedValue)m_limitCheckItem.Properties.Find("Limit");
				m_equalityCheck = true;
			}

			// Each Find may return null; m_maximum stays null in equality mode, and the units,
			// prefix and digits overrides stay null until the handlers create them or, for units,
			// ResetDecorations does.
			m_maximum = (NamedValue)m_limitCheckItem.Properties.Find("UpperLimit");
			m_value = (NamedValue)m_limitCheckItem.Properties.Find("MeasuredValue");
			m_compareTypeId = (NamedValue)m_limitCheckItem.Properties.Find("CompareTypeId");
			m_comparisonType = (NamedValue)m_limitCheckItem.Properties.Find("ComparisonType");
			m_reportUnits = (NamedValue)m_limitCheckItem.Properties.Find("ReportUnits");
			m_reportPrefix = (NamedValue)m_limitCheckItem.Properties.Find("ReportPrefix");
			m_reportDigits = (NamedValue)m_limitCheckItem.Properties.Find("ReportDigits");

			// In dialog mode the stored comparison type is overwritten. With CheckingDefault true,
			// which is the base answer, it becomes the inclusive range or Equal; otherwise it
			// becomes PublishOnly of the matching enum. This relies on the ComparisonType override
			// being present.
			if (DialogMode)
			{
				bool checkingDefault = CheckingDefault();
				if (checkingDefault)
				{
					if (!m_equalityCheck)
						m_comparisonType.SetValue(TwoSidedComparisonType.MinMaxInclusive);
					else
						m_comparisonType.SetValue(SingleSidedComparisonType.Equal);
				}
				else
				{
					if (!m_equalityCheck)
						m_comparisonType.SetValue(TwoSidedComparisonType.PublishOnly);
					else
						m_comparisonType.SetValue(SingleSidedComparisonType.PublishOnly);
				}
			}

			// The radio buttons are set after the comparison type is final. Setting Checked on the
			// save-only button raises its handler, which passes the negation to
			// HandleCheckAndSaveChange; that value equals !IsPublishOnly(), so neither branch
			// there fires and nothing is rewritten.
			m_saveOnlyRadioButton.Checked = IsPublishOnly();
			m_checkAndSaveRadioButton.Checked = !IsPublishOnly();

			// The two CompareOp fields are derived from the stored enum. In equality mode the max
			// side is always NA; in range mode both sides come from the two-sided type, so
			// MinMaxInclusive gives LE and LE.
			if (m_equalityCheck)
			{
				m_minCompare = GetEqualityCompareOp((SingleSidedComparisonType)m_comparisonType.GetValue());
				m_maxCompare = CompareOp.NA;
			}
			else
			{
				TwoSidedComparisonType compareType = (TwoSidedComparisonType)m_comparisonType.GetValue();

				m_minCompare = GetMinCompareOp(compareType);
				m_maxCompare = GetMaxCompareOp(compareType);
			}

			// Subscribed only after the cached overrides are in place, since m_value_Changed reads
			// m_value, m_minimum and m_compareTypeId.
			m_valueComboBox.DefinitionChanged += new DefinitionChangeEventHandler(m_value_Changed);
			m_minimumComboBox.DefinitionChanged += new DefinitionChangeEventHandler(m_minimum_Changed);
			m_maximumComboBox.DefinitionChanged += new DefinitionChangeEventHandler(m_maximum_Changed);

			// Populate drop-down menus
			FillDecorationDropDowns();

			// Runs after FillDecorationDropDowns so the prefix and units text can match list
			// entries. It runs before UpdateEnables, which depends on the CompareOp fields that
			// UpdateCompareFields may reset.
			UpdateFormFields();
			UpdateEnables();
		}

		/// <summary>
		/// Returns true if we are checking default tests
		/// </summary>
		/// <returns></returns>
		protected virtual bool CheckingDefault()
		{
			// Hook for derived editors: in InitializeForm's dialog mode the answer decides whether
			// an item starts as a real check or as publish-only. This class always answers true.
			return true;
		}

		/// <summary>
		/// Reconciles the stored comparison type with the radio buttons, then shows the resulting
		/// operators. If the enum is PublishOnly while check-and-save is selected, it becomes the
		/// default real check (Equal, or MinMaxInclusive); if it is a real check while save-only is
		/// selected, it becomes PublishOnly. The CompareOp fields are then recomputed from the
		/// final enum, so a publish-only range check yields NA on both sides.
		/// </summary>
		private void UpdateCompareFields()
		{
			if (m_equalityCheck)
			{
				SingleSidedComparisonType compareOp = (SingleSidedComparisonType)m_comparisonType.GetValue();

				if (compareOp == SingleSidedComparisonType.PublishOnly && m_checkAndSaveRadioButton.Checked)
				{
					compareOp = SingleSidedComparisonType.Equal;
					m_comparisonType.SetValue(compareOp);
				}
				else if (compareOp != SingleSidedComparisonType.PublishOnly && m_saveOnlyRadioButton.Checked)
				{
					compareOp = SingleSidedComparisonType.PublishOnly;
					m_comparisonType.SetValue(compareOp);
				}

				m_minCompare = GetEqualityCompareOp(compareOp);
				m_maxCompare = CompareOp.NA;
			}
			else
			{
				TwoSidedComparisonType compareOp = (TwoSidedComparisonType)m_comparisonType.GetValue();

				if (compareOp == TwoSidedComparisonType.PublishOnly && m_checkAndSaveRadioButton.Checked)
				{
					compareOp = TwoSidedComparisonType.MinMaxInclusive;
					m_comparisonType.SetValue(compareOp);
				}
				else if (compareOp != TwoSidedComparisonType.PublishOnly && m_saveOnlyRadioButton.Checked)
				{
					compareOp = TwoSidedComparisonType.PublishOnly;
					m_comparisonType.SetValue(compareOp);
				}

				m_minCompare = GetMinCompareOp(compareOp);
				m_maxCompare = GetMaxCompareOp(compareOp);
			}

			// Changing the selected item raises SelectedIndexChanged on that combo, so the compare
			// handlers may run and write m_comparisonType again.
			m_minCompareComboBox.SelectedItem = SequenceGuiHelper.GetSymbol(m_minCompare.ToString());
			m_maxCompareComboBox.SelectedItem = SequenceGuiHelper.GetSymbol(m_maxCompare.ToString());
		}

		/// <summary>
		/// Update form to reflect contents of entity model.
		/// </summary>
		private void UpdateFormFields()
		{
			// Rebuilds the compare lists first because their contents depend on m_equalityCheck,
			// which SwitchToEqualityCheck and SwitchToMinMaxCheck change before calling here.
			FillCompareDropDowns();
			UpdateCompareFields();

			// Each control is written only when it differs from the model, so the change handlers
			// wired to these controls run only for a real difference.
			if (m_valueComboBox.ElementValue != m_value)
				m_valueComboBox.ElementValue = m_value;
			if (m_minimumComboBox.ElementValue != m_minimum)
				m_minimumComboBox.ElementValue = m_minimum;
			if (m_maximumComboBox.ElementValue != m_maximum)
				m_maximumComboBox.ElementValue = m_maximum;

			// A missing or empty ReportUnits override is shown as the s_noUnits entry.
			string unit = s_noUnits;
			if (m_reportUnits != null && m_reportUnits.Text != string.Empty)
				unit = m_reportUnits.Text;
            if (m_unitsComboBox.Text != unit)
                m_unitsComboBox.Text = unit;
			
			// A missing or null prefix override and an explicit Unspecified both display as
			// s_noPrefix. Any other value displays as its enum name, matching the Enum.GetNames
			// entries in the list.
			SiPrefix prefix = SiPrefix.Unspecified;            
            if (m_reportPrefix != null && m_reportPrefix.Kind != TextKind.NullValue)
                prefix = (SiPrefix)m_reportPrefix.GetValue();

			string prefixStr = s_noPrefix;
			if (prefix != SiPrefix.Unspecified)
				prefixStr = prefix.ToString();
			if (prefixStr != m_prefixComboBox.Text)
				m_prefixComboBox.Text = prefixStr;

			// Digits default to 0 when there is no override or its value is null; the Leave
			// handler also treats 0 without an override as nothing to store.
			short digits = 0;
            if (m_reportDigits != null && m_reportDigits.Kind != TextKind.NullValue)
                digits = (short)m_reportDigits.GetValue();
			if (digits != (short) m_digitsNumericUpDown.Value)
				m_digitsNumericUpDown.Value = digits;
		}

		/// <summary>
		/// Update the summary display, which does not support data bindings.
		/// </summary>
		private void UpdateSummary()
		{
			// Summary has no data binding, so each handler that changes the comparison or a limit
			// pushes the item's string form here.
			Summary = m_limitCheckItem.ToString();
		}

		/// <summary>
		/// Creates an override for a specific property in the limit checker
		/// </summary>
		private NamedValue CreateOverride(string name, string typeId, object value)
		{
			// Replaces any override of the same name. The new NamedValue is built first, an
			// existing one found by name is removed, and the new one is appended, so this path
			// never leaves two overrides with one name. The caller caches the returned object.
			NamedValue newObject = new NamedValue();
			newObject.Name = name;
			newObject.TypeId = typeId;
			newObject.SetValue(value);

			NamedValue existing = (NamedValue)m_limitCheckItem.Properties.Find(name);

			// remove existing one if it's there
			if (existing != null)
				m_limitCheckItem.Properties.Remove(existing);

			m_limitCheckItem.Properties.Add(newObject);
			return newObject;
		}

		/// <summary>
		/// Removes the specified override, if it exists.
		/// </summary>
		/// <param name="overrideProperty">the override to remove.  If this is <b>null</b>, nothing happens.</param>
		private void RemoveOverride(NamedValue overrideProperty)
		{
			// A null argument, or an override no longer in the collection, is ignored, so callers
			// can pass a cached field without checking it first.
			if (overrideProperty != null && m_limitCheckItem.Properties.Contains(overrideProperty))
				m_limitCheckItem.Properties.Remove(overrideProperty);
		}

		/// <summary>
		/// Sets the decorations to whatever should the new value, a limit will have.
		/// </summary>
		/// <param name="definition">the value that will be used to determine the new decorations.</param>
		private void ResetDecorations(NamedDefinition definition)
		{
			// m_resettingDecorations is raised for the whole body and lowered in finally even if a
			// step throws; the digits, prefix and units handlers return early while it is set.
			try
			{
				m_resettingDecorations = true;

				// We can safely cast to PropertyDefinition, since we are only concerned about property decorations
				PropertyDefinition property = definition as PropertyDefinition;
				// Only a PropertyDefinition with a non-empty Unit keeps a units override; any
				// other definition, including null, removes it. For example, a value that refers
				// to a property with unit V ends with ReportUnits V and no prefix or digits
				// overrides.
				if (property != null && property.Unit != string.Empty)
				{
					// unit is the decoration we want to deal with here, not the others
					if (m_reportUnits == null)
					{
						m_reportUnits = CreateOverride("ReportUnits", typeof(string).FullName, property.Unit);
					}
					else
						m_reportUnits.Text = property.Unit;
				}
				else
				{
					RemoveOverride(m_reportUnits);
					m_reportUnits = null;
				}

				// Prefix and digits overrides are always dropped, whatever the new definition, so
				// they show as s_noPrefix and 0 on the next UpdateFormFields.
				RemoveOverride(m_reportPrefix);
				m_reportPrefix = null;
				RemoveOverride(m_reportDigits);
				m_reportDigits = null;
			}
			finally
			{
				m_resettingDecorations = false;
			}
		}

		/// <summary>
		/// Update the enabled state of the controls.
		/// </summary>
		private void UpdateEnables()
		{
			// The measured value stays editable whenever the editor is writable; the limits and
			// operators also need the value to be a reference.
			m_valueComboBox.Enabled = !ReadOnly;
			bool valueIsReference = (m_value != null && m_value.Kind == TextKind.Reference);
			
			// In check-and-save mode a limit combo is enabled only if its operator is not NA, and
			// every max-side control is off in equality mode. In save-only mode all four limit and
			// operator controls are off.
			if (m_checkAndSaveRadioButton.Checked)
			{
				m_minimumComboBox.Enabled = !ReadOnly && valueIsReference && m_minCompare != CompareOp.NA;
				m_maximumComboBox.Enabled = !ReadOnly && valueIsReference && m_maxCompare != CompareOp.NA && !m_equalityCheck;
				
				m_minCompareComboBox.Enabled = !ReadOnly && valueIsReference;
				m_maxCompareComboBox.Enabled = !ReadOnly && valueIsReference && !m_equalityCheck;
			}
			else
			{
				m_minimumComboBox.Enabled = false;
				m_maximumComboBox.Enabled = false;
				m_minCompareComboBox.Enabled = false;
				m_maxCompareComboBox.Enabled = false;
			}

			// Handle formatting support
			bool fmtEnabled = false;
			bool hasUnits = false;

			// Formatting controls follow the value's type, looking through arrays to the element
			// type. System.Double, System.Single or arrays of them enable digits, prefix and
			// units, while an Int32 or String value, for example, disables all three.
			if (m_value != null)
			{
				Type valueType = SequenceDefinition.GetType(m_value.TypeId);
				if (valueType != null && valueType.IsArray)
					valueType = valueType.GetElementType();
				if (valueType == typeof(System.Double) ||
					valueType == typeof(System.Single))
				{
					fmtEnabled = true;
					hasUnits = true;
				}
			}
			m_digitsNumericUpDown.Enabled = !ReadOnly && fmtEnabled;
			// The label follows only the type, not ReadOnly, so it stays enabled in a read-only
			// editor showing a floating-point value.
			m_digitsLabel.Enabled = fmtEnabled;
			m_prefixComboBox.Enabled = !ReadOnly && hasUnits;
			m_unitsComboBox.Enabled = !ReadOnly && hasUnits;
		}

		/// <summary>
		/// Add decoration choices to drop-down menus.  These don't depend on client's input.
		/// </summary>
		private void FillDecorationDropDowns()
		{
			// Digits are limited to 0 through 15, and NumericUpDown.Value rejects values outside
			// that range with an exception. InitializeForm calls this before UpdateFormFields
			// assigns the stored digits.
			m_digitsNumericUpDown.Maximum = 15;
			m_digitsNumericUpDown.Minimum = 0;

			// Prefix
			string[] prefixList = Enum.GetNames(typeof(SiPrefix));
			// The lists are cleared first because InitializeForm runs again for each selection.
			// The prefix combo is sorted, so s_noPrefix is placed among the enum names rather than
			// kept first.
			m_prefixComboBox.Items.Clear();
			m_prefixComboBox.Items.Add(s_noPrefix); // Unspecified, null, etc.
			for (int np = 0; np < prefixList.Length; np++)
				m_prefixComboBox.Items.Add(prefixList[np]);

			// Units
			m_unitsComboBox.Items.Clear();
			m_unitsComboBox.Items.Add(s_noUnits); // Unspecified, null, etc.
			// Each unit adds two entries, its abbreviation and its full name, so n units give 2n +
			// 1 items with s_noUnits. Either form can be picked and is stored verbatim as the
			// ReportUnits text.
			for (int nu = 0; nu < Results.Units.Count(); nu++)
			{
				m_unitsComboBox.Items.Add(Results.Units.GetAbbreviated(nu));
				m_unitsComboBox.Items.Add(Results.Units.GetFullName(nu));
			}
		}

		/// <summary>
		/// Get the best matching SingleSidedComparisonType for the specified CompareOp.  Returns PublishOnly if no match exists.
		/// </summary>
		/// <param name="minOp">CompareOp used to determine equality comparison type.</param>
		/// <returns>SingleSidedComparisonType that best matches CompareOp.</returns>
		private SingleSidedComparisonType GetEqualityComparisonType(CompareOp minOp)
		{
			// Only EQ and NEQ map to real checks; every other operator, including NA, falls back
			// to PublishOnly rather than throwing.
			SingleSidedComparisonType comparison = SingleSidedComparisonType.PublishOnly;
			switch(minOp)
			{
				case CompareOp.EQ:
					comparison = SingleSidedComparisonType.Equal;
					break;
				case CompareOp.NEQ:
					comparison = SingleSidedComparisonType.NotEqual;
					break;
				default:
					comparison = SingleSidedComparisonType.PublishOnly;
					break;
			};
			return comparison;
		}

		/// Get the best matching TwoSidedComparisonType for the specified CompareOps.  Throws if no match exists.
		private TwoSidedComparisonType GetComparisonType(CompareOp minOp, CompareOp maxOp)
		{
			// Maps a pair of operators to a two-sided type. For inside ranges each side takes LE
			// or LT, with EQ counted as LE: LE with LT gives MinInclusiveMaxExclusive, and LT with
			// LE gives MinExclusiveMaxInclusive. Outside ranges start from GT, NEQ or GE, and NA
			// with NA gives PublishOnly. Any other pair reaches the throw below.
			switch(minOp)
			{
				case CompareOp.LE:
				case CompareOp.EQ:
					if (maxOp == CompareOp.EQ  || maxOp == CompareOp.LE)
						return TwoSidedComparisonType.MinMaxInclusive;
					else if (maxOp == CompareOp.LT)
						return TwoSidedComparisonType.MinInclusiveMaxExclusive;
					break;
				case CompareOp.LT:
					if (maxOp == CompareOp.EQ  || maxOp == CompareOp.LE)
						return TwoSidedComparisonType.MinExclusiveMaxInclusive;
					else if (maxOp == CompareOp.LT)
						return TwoSidedComparisonType.MinMaxExclusive;
					break;
				case CompareOp.GT:
				case CompareOp.NEQ:
					if (maxOp == CompareOp.NEQ || maxOp == CompareOp.LT)
						return TwoSidedComparisonType.OutsideMinInclusiveMaxExclusive;
					else if (maxOp == CompareOp.LE)
						return TwoSidedComparisonType.OutsideMinMaxExclusive;
					break;
				case CompareOp.GE:
					if (maxOp == CompareOp.NEQ || maxOp == CompareOp.LT)
						return TwoSidedComparisonType.OutsideMinExclusiveMaxInclusive;
					break;
				case CompareOp.NA:
					{
						if (maxOp == CompareOp.NA)
							return TwoSidedComparisonType.PublishOnly;
						break;
					}
			}
			// The message comes from the ComparisonNotSupported resource, formatted with both
			// operator names. The compare handlers discard this exception, and the Leave handler
			// turns it into a null comparison type.
			string msg = "ComparisonNotSupported";
			var strings = new object[]{ minOp.ToString(), maxOp.ToString() };
			throw new ArgumentException(SR.GetString(msg, strings));
		}

		/// <summary>
		/// Returns the lower (or equality) CompareOp associated with the specified comparison
		/// type. Returns NA if no match exists.
		/// </summary>
		/// <param name="equalityComp">SingleSidedComparisonType used to determine lower (or equality) CompareOp.</param>
		/// <returns>CompareOp associated with equalityComp.</returns>
		private CompareOp GetEqualityCompareOp(SingleSidedComparisonType equalityComp)
		{
			// Outside equality mode this returns NA even for Equal or NotEqual, so callers must
			// set m_equalityCheck before deriving operators.
			if (m_equalityCheck)
			{
				if (equalityComp == SingleSidedComparisonType.Equal)
					return CompareOp.EQ;
				else if (equalityComp == SingleSidedComparisonType.NotEqual)
					return CompareOp.NEQ;
			}
			return CompareOp.NA;
		}

		/// <summary>
		/// Returns the lower CompareOp associated with the specified comparison  type. Returns NA if no match
		/// exists.
		/// </summary>
		/// <param name="comparison">TwoSidedComparisonType used to determine lower CompareOp.</param>
		/// <returns>CompareOp associated with minimum.</returns>
		private CompareOp GetMinCompareOp(TwoSidedComparisonType comparison)
		{
			// In range mode, exclusive-min types give LT, inclusive-min types give LE, and the
			// outside types give GT or GE; PublishOnly and anything unmatched give NA. With
			// GetMaxCompareOp, each of the four inside types maps back to itself through
			// GetComparisonType; for example, MinExclusiveMaxInclusive gives LT and LE.
			if (!m_equalityCheck)
			{
				if (comparison == TwoSidedComparisonType.MinMaxExclusive || comparison == TwoSidedComparisonType.MinExclusiveMaxInclusive)
					return CompareOp.LT;
				else if (comparison == TwoSidedComparisonType.MinInclusiveMaxExclusive || comparison == TwoSidedComparisonType.MinMaxInclusive)
					return CompareOp.LE;
				else if (comparison == TwoSidedComparisonType.OutsideMinInclusiveMaxExclusive || comparison == TwoSidedComparisonType.OutsideMinMaxExclusive)
					return CompareOp.GT;
				else if (comparison == TwoSidedComparisonType.OutsideMinExclusiveMaxInclusive)
					return CompareOp.GE;
			}
			return CompareOp.NA;
		}

		/// <summary>
		/// Returns the upper CompareOp associated with the specified comparison type.  Returns NA if no match
		/// exists.
		/// </summary>
		/// <param name="comparison">TwoSidedComparisonType used to determine upper CompareOp.</param>
		/// <returns>CompareOp associated with maximum.</returns>
		private CompareOp GetMaxCompareOp(TwoSidedComparisonType comparison)
		{
			// Mirrors GetMinCompareOp for the upper side: inclusive-max types give LE,
			// exclusive-max types give LT, and the outside types give GT or GE. Equality mode and
			// PublishOnly give NA.
			if (!m_equalityCheck)
			{
				if (comparison == TwoSidedComparisonType.MinInclusiveMaxExclusive || comparison == TwoSidedComparisonType.MinMaxExclusive)
					return CompareOp.LT;
				else if (comparison == TwoSidedComparisonType.MinMaxInclusive || comparison == TwoSidedComparisonType.MinExclusiveMaxInclusive)
					return CompareOp.LE;
				else if (comparison == TwoSidedComparisonType.OutsideMinInclusiveMaxExclusive || comparison == TwoSidedComparisonType.OutsideMinExclusiveMaxInclusive)
					return CompareOp.GT;
				else if (comparison == TwoSidedComparisonType.OutsideMinMaxExclusive)
					return CompareOp.GE;
			}
			return CompareOp.NA;
		}

		/// <summary>
		/// Fill limit check method combo box based on the value.
		/// </summary>
		private void FillCompareDropDowns()
		{
			// The lists offer NEQ and EQ for a single limit, and LT and LE on both sides for a
			// range, so only the four inside range types can be picked from these combos. The max
			// list stays empty in equality mode.
			m_minCompareComboBox.Items.Clear();

			if (m_equalityCheck)
			{
				m_minCompareComboBox.Items.Add(SequenceGuiHelper.GetSymbol(CompareOp.NEQ.ToString()));
				m_minCompareComboBox.Items.Add(SequenceGuiHelper.GetSymbol(CompareOp.EQ.ToString()));
			}
			else
			{
				m_minCompareComboBox.Items.Add(SequenceGuiHelper.GetSymbol(CompareOp.LT.ToString()));
				m_minCompareComboBox.Items.Add(SequenceGuiHelper.GetSymbol(CompareOp.LE.ToString()));
			}

			m_maxCompareComboBox.Items.Clear();
			if (!m_equalityCheck)
			{
				m_maxCompareComboBox.Items.Add(SequenceGuiHelper.GetSymbol(CompareOp.LT.ToString()));
				m_maxCompareComboBox.Items.Add(SequenceGuiHelper.GetSymbol(CompareOp.LE.ToString()));
			}
		}

		private bool MustBeEqualityComparison(string compareTypeId)
		{
			// String and bool values allow only equality checks; every other type name, including
			// an array element type such as System.Double, allows a range check.
			return compareTypeId == typeof(string).FullName || compareTypeId == typeof(bool).FullName;
		}

		private void SwitchToEqualityCheck()
		{
			// Converts the existing LowerLimit override in place by renaming it to Limit, which
			// keeps its value and type. It then drops UpperLimit from the collection and retypes
			// the comparison override to the single-sided enum with Equal. Requires m_minimum and
			// m_comparisonType to be non-null.
			m_equalityCheck = true;
			m_minimum.Name = "Limit";
			if (m_limitCheckItem.Properties.Contains(m_maximum))
				m_limitCheckItem.Properties.Remove(m_maximum);
			m_maximum = null;
			m_comparisonType.TypeId = typeof(SingleSidedComparisonType).FullName;
			m_comparisonType.SetValue(SingleSidedComparisonType.Equal);
			UpdateFormFields();
			UpdateEnables();
		}

		private void SwitchToMinMaxCheck()
		{
			// Reverses SwitchToEqualityCheck: the single limit is renamed LowerLimit and a new,
			// empty UpperLimit of the same type is added, so no earlier upper value comes back.
			// The comparison becomes the inclusive range.
			m_equalityCheck = false;
			m_minimum.Name = "LowerLimit";
			m_maximum = new NamedValue();
			m_maximum.TypeId = m_minimum.TypeId;
			m_maximum.Name = "UpperLimit";
			m_limitCheckItem.Properties.Add(m_maximum);
			m_comparisonType.TypeId = typeof(TwoSidedComparisonType).FullName;
			m_comparisonType.SetValue(TwoSidedComparisonType.MinMaxInclusive);
			UpdateFormFields();
			UpdateEnables();
		}

		/// <summary>
		/// Returns <b>true</b> if the comparison type is PublishOnly, <b>false</b> otherwise.
		/// </summary>
		/// <returns><b>true</b> if the comparison type is PublishOnly, <b>false</b> otherwise.</returns>
		private bool IsPublishOnly()
		{
			// A missing override, a null value, or a value of neither comparison enum all return
			// false. The runtime type of the value decides which enum's PublishOnly is compared.
			if (m_comparisonType == null)
				return false;

			if (m_comparisonType.Kind == TextKind.NullValue)
				return false;

			if (m_comparisonType.GetValue() is SingleSidedComparisonType)
			{
				SingleSidedComparisonType compareType = (SingleSidedComparisonType)m_comparisonType.GetValue();
				return compareType == SingleSidedComparisonType.PublishOnly;
			}
			else if (m_comparisonType.GetValue() is TwoSidedComparisonType)
			{
				TwoSidedComparisonType compareType = (TwoSidedComparisonType)m_comparisonType.GetValue();
				return compareType == TwoSidedComparisonType.PublishOnly;
			}

			return false;
		}
		#endregion

		//===========================================================================================

		#region Private: Event Handlers

		private void m_minCompareComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Combo items hold operator symbols; GetText maps the selected symbol back to the
			// CompareOp name for Enum.Parse.
			m_minCompare = (CompareOp)Enum.Parse(typeof(CompareOp), SequenceGuiHelper.GetText(m_minCompareComboBox.Text));

			// If GetComparisonType rejects the pair, the exception is discarded and
			// m_comparisonType keeps its old value while m_minCompare already holds the new
			// operator; LimitCheckItemEditor_Leave looks at the pair again later.
			try
			{
				// The combined type is written only when it differs, so reselecting the same
				// operator leaves the override untouched. In range mode the new min operator is
				// paired with the current max one, so LT with LE gives MinExclusiveMaxInclusive.
				if (m_equalityCheck)
				{
					SingleSidedComparisonType compareValue = GetEqualityComparisonType(m_minCompare);
					if (compareValue != (SingleSidedComparisonType)m_comparisonType.GetValue())
					{
						m_comparisonType.SetValue(compareValue);
					}
				}
				else
				{
					TwoSidedComparisonType compareValue = GetComparisonType(m_minCompare, m_maxCompare);
					if (compareValue != (TwoSidedComparisonType)m_comparisonType.GetValue())
					{
						m_comparisonType.SetValue(compareValue);
					}
				}
			}
			catch
			{
			}

			// Enables depend on m_minCompare, and the summary on the item's comparison, so both
			// are refreshed even when the lookup failed.
			UpdateEnables();
			UpdateSummary();
		}

		private void m_maxCompareComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The max list is empty in equality mode, so its events are ignored there and
			// m_maxCompare stays NA.
			if (!m_equalityCheck)
			{
				m_maxCompare = (CompareOp)Enum.Parse(typeof(CompareOp), SequenceGuiHelper.GetText(m_maxCompareComboBox.Text));

				try
				{
					TwoSidedComparisonType compareValue = GetComparisonType(m_minCompare, m_maxCompare);
					if (compareValue != (TwoSidedComparisonType)m_comparisonType.GetValue())
					{
						m_comparisonType.SetValue(compareValue);
					}
				}
				catch
				{
				}

				UpdateEnables();
				UpdateSummary();
			}

		}

		private void LimitCheckItemEditor_Leave(object sender, System.EventArgs e)
		{
			// Still valid?
			try
			{
				// When focus leaves the editor, the stored comparison type is rebuilt from the two
				// operator fields, which can differ from it after a rejected pair. A null result
				// then makes IsPublishOnly return false.
				if (m_equalityCheck)
					m_comparisonType.SetValue(GetEqualityComparisonType(m_minCompare));
				else
					m_comparisonType.SetValue(GetComparisonType(m_minCompare, m_maxCompare));
			}
			catch (Exception)
			{
				// Make them fix it
				m_comparisonType.SetValue(null);
			}
		}

		/// <summary>
		/// Handles definition changes on the measured-value combo in a fixed order: derive the
		/// comparison element type, switch the check shape if that type demands it, then retype the
		/// limits and reset formatting.
		/// </summary>
		private void m_value_Changed(object sender, DefinitionChangeEventArgs e)
		{
			// Update the comparetypeid
			Type valueType = SequenceDefinition.GetType(m_value.TypeId);

			if (valueType != null)
			{
				string strValueType = valueType.FullName;
				// Arrays are compared element by element, so CompareTypeId gets the element type:
				// a System.Double[] value stores System.Double.
				if (valueType.IsArray)
					strValueType = valueType.GetElementType().FullName;

				// The shape switches only when the element type actually changes. For example,
				// going from a Double value to a String one sets CompareTypeId to System.String
				// and turns a range check into an equality check; going back to Double restores a
				// range with an empty upper limit.
				if (strValueType != m_compareTypeId.Text)
				{
					m_compareTypeId.Text = strValueType;

					if (MustBeEqualityComparison(strValueType) && !m_equalityCheck)
					{
						SwitchToEqualityCheck();
					}
					else if (!MustBeEqualityComparison(strValueType) && m_equalityCheck)
					{
						SwitchToMinMaxCheck();
					}
				}
			}

			// Update minimum and maximum type to match
			if (m_minimum.TypeId != m_value.TypeId)
			{
				// Limits take the value's full TypeId, array or not, while CompareTypeId above
				// holds the element type. m_maximum is null in equality mode.
				m_minimum.TypeId = m_value.TypeId;
				if (m_maximum != null)
					m_maximum.TypeId = m_value.TypeId;

				// find definition, if we still have a reference
				NamedDefinition definition = null;
				// Decorations follow the referenced definition only when the value is a reference;
				// a literal value passes null, which removes units along with prefix and digits.
				if (m_value.Kind == TextKind.Reference)
				{
					definition = m_limitCheckItem.Builder.FindReferenceDefinition(m_limitCheckItem, m_value.Text);
				}

				// reset the decorations
				ResetDecorations(definition);
			}
			// Runs for every definition change, including ones that keep both type and shape, so
			// edits still refresh the enables that depend on whether the value is a reference.
			UpdateFormFields();
			UpdateEnables();
		}

		private void m_minimum_Changed(object sender, DefinitionChangeEventArgs e)
		{
			// Limit edits change only the summary; the limit values are held in the combo's
			// NamedValue.
			UpdateSummary();
		}

		private void m_maximum_Changed(object sender, DefinitionChangeEventArgs e)
		{
			UpdateSummary();
		}

		/// <summary>
		/// Handler for m_digitsNumericUpDown.ValueChanged event.
		/// </summary>
		private void m_digitsNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			// Skipped while ResetDecorations runs. Otherwise the spinner value is stored as Int16,
			// and the first use creates the ReportDigits override and caches it in the field.
			if (m_resettingDecorations)
				return;

			short nValue = Convert.ToInt16(m_digitsNumericUpDown.Value);
			if (m_reportDigits == null)
			{
				m_reportDigits = CreateOverride("ReportDigits", typeof(System.Int16).FullName, nValue);
			}
			else
				m_reportDigits.SetValue(nValue);
		}

		/// <summary>
		/// Handler for m_digitsNumericUpDown.Leave event.
		/// </summary>
		private void m_digitsNumericUpDown_Leave(object sender, System.EventArgs e)
		{
			short nValue = Convert.ToInt16(m_digitsNumericUpDown.Value);
			
			// Leaving the spinner writes only when that would change the model. An override
			// already holding the same number, or no stored digits with the spinner at 0, is left
			// alone, so tabbing through an untouched spinner showing 0 creates no override.
			if (m_reportDigits != null && m_reportDigits.Kind != TextKind.NullValue && (short)m_reportDigits.GetValue() == nValue)
				return;

			if ((m_reportDigits == null || m_reportDigits.Kind == TextKind.NullValue) && nValue == 0)
				return;

			// Otherwise the current value is stored through the same path as ValueChanged.
			m_digitsNumericUpDown_ValueChanged(sender, e);
		}

		/// <summary>
		/// Handler for m_prefixComboBox.SelectedIndexChanged event.
		/// </summary>
		private void m_prefixComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_resettingDecorations)
				return;

			// Clearing the prefix keeps an existing override and sets its text to the Unspecified
			// name instead of removing it; UpdateFormFields shows that as s_noPrefix as well. With
			// no override, nothing is created.
			if (m_prefixComboBox.Text == s_noPrefix || m_prefixComboBox.Text == string.Empty)
			{
				// Clear the prefix
				if (m_reportPrefix != null && m_reportPrefix.Text != string.Empty)
				{
					m_reportPrefix.Text = SiPrefix.Unspecified.ToString();
				}
			}
			else
			{
				if (m_reportPrefix == null)
				{
					// The first real choice creates a SiPrefix override from the parsed enum name;
					// later choices write the name as text.
					m_reportPrefix = CreateOverride("ReportPrefix", typeof(SiPrefix).FullName, Enum.Parse(typeof(SiPrefix), m_prefixComboBox.Text));
				}
				else
					m_reportPrefix.Text = m_prefixComboBox.Text;
			}
		}

		/// <summary>
		/// Handler for m_unitsComboBox.TextChanged event.
		/// </summary>
		private void m_unitsComboBox_TextChanged(object sender, System.EventArgs e)
		{
			if (m_resettingDecorations)
				return;

			// The units combo accepts typed text as well as picks, so TextChanged fires for each
			// edit and every change is written straight to the ReportUnits override, which is
			// created on first use.
			if (m_unitsComboBox.Text == s_noUnits)
			{
				// Clear the units
				if (m_reportUnits != null)
				{
					// Choosing s_noUnits empties the override's text but leaves the override in
					// the collection.
					m_reportUnits.Text = string.Empty;
				}
			}
			else
			{
				// Get/create the override
				if (m_reportUnits == null)
				{
					m_reportUnits = CreateOverride("ReportUnits", typeof(string).FullName, m_unitsComboBox.Text);
				}
				else
					m_reportUnits.Text = m_unitsComboBox.Text;
			}
		}
		
		/// <summary>
		/// Event handler for CheckAndSave radio button
		/// </summary>
		private void m_checkAndSaveRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			HandleCheckAndSaveChange(m_checkAndSaveRadioButton.Checked);
		}

		/// <summary>
		/// Event handler for SaveOnly radio button
		/// </summary>
		private void m_saveOnlyRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// The save-only button passes its inverse, so HandleCheckAndSaveChange receives
			// whether check-and-save is on.
			HandleCheckAndSaveChange(!m_saveOnlyRadioButton.Checked);
		}	
		
		/// <summary>
		/// Handles check and save checked changed events for both radio buttons (which
		/// should be mutually exclusive).
		/// </summary>
		/// <param name="checkValue">the check state of the check and save radio button.</param>
		private void HandleCheckAndSaveChange(bool checkValue)
		{
			// Acts only when the radio state disagrees with the stored type. Turning
			// check-and-save on over a publish-only item restores the default real check (Equal,
			// or MinMaxInclusive giving LE and LE). Turning it off over a real check stores
			// PublishOnly. Matching states, such as the call made while InitializeForm sets the
			// buttons, change nothing.
			if (checkValue && IsPublishOnly())
			{
				if (m_equalityCheck)
				{
					m_comparisonType.SetValue(SingleSidedComparisonType.Equal);
					m_minCompare = GetEqualityCompareOp(SingleSidedComparisonType.Equal);
					m_maxCompare = CompareOp.NA;
				}
				else
				{
					m_comparisonType.SetValue(TwoSidedComparisonType.MinMaxInclusive);
					m_minCompare = GetMinCompareOp(TwoSidedComparisonType.MinMaxInclusive);
					m_maxCompare = GetMaxCompareOp(TwoSidedComparisonType.MinMaxInclusive);
				}

				m_minCompareComboBox.SelectedItem = SequenceGuiHelper.GetSymbol(m_minCompare.ToString());
				m_maxCompareComboBox.SelectedItem = SequenceGuiHelper.GetSymbol(m_maxCompare.ToString());

				UpdateFormFields();
				UpdateEnables();
				UpdateSummary();
			}
			else if (!checkValue && !IsPublishOnly())
			{
				if (m_equalityCheck)
				{
					m_comparisonType.SetValue(SingleSidedComparisonType.PublishOnly);
					// PublishOnly maps to NA on both sides through these helpers, in either mode.
					m_minCompare = GetEqualityCompareOp(SingleSidedComparisonType.PublishOnly);
					m_maxCompare = CompareOp.NA;
				}
				else
				{
					m_comparisonType.SetValue(TwoSidedComparisonType.PublishOnly);
					m_minCompare = GetMinCompareOp(TwoSidedComparisonType.PublishOnly);
					m_maxCompare = GetMaxCompareOp(TwoSidedComparisonType.PublishOnly);
				}

				m_minCompareComboBox.SelectedItem = SequenceGuiHelper.GetSymbol(m_minCompare.ToString());
				m_maxCompareComboBox.SelectedItem = SequenceGuiHelper.GetSymbol(m_maxCompare.ToString());

				UpdateFormFields();
				UpdateEnables();
				UpdateSummary();
			}
		}
		#endregion
	}
}
