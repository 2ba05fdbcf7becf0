/*
 * A Windows Forms editor for an assignment sequence item: the user picks a result in a combo and
 * types the expression whose value it receives. Assigning SelectedObject stores the definition,
 * gives it a TypeId if it has none, and calls InitializeForm. InitializeForm looks up the "Result"
 * and "Expression" named values in the definition's Properties and binds them to the two controls.
 * Expression text is written back on every change and again when the editor loses focus. Leaving
 * the expression box validates the item and shows either the problems or a parse tree in the
 * status box. Every handler reads m_expression, so an item must be selected before the user can
 * edit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// AssignExpressionItemEditor is a user control for editing an expression assignment item definition.
	/// </summary>
    public class AssignExpressionItemEditor : Editor
    {
        /// <summary>
        /// Keys passed to Properties.Find; if an entry is missing the cast yields null and
        /// InitializeForm throws when it reads m_expression.
        /// </summary>
        internal const string ResultName = "Result";
        internal const string ExpressionName = "Expression";
        private System.Windows.Forms.TextBox StatusTextBox;
        private System.Windows.Forms.Label SetSymbolLabel;
        private ElementValueCombo ResultCombo;
        private TypingTextBox ExpressionTextBox;
        private System.Windows.Forms.Label m_equalsLabel;
        private System.Windows.Forms.Label ExpressionLabel;

		#region Class Members
        private SequenceItemDefinition m_expressionItem;
        private NamedValue m_result;
        private NamedValue m_expression;

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Only read when the expression box loses focus; while true, a valid item gets its parse
        /// tree shown in the status box.
        /// </summary>
        private bool m_debugExpressions = true;

		#endregion	// Class Members

		#region Constructors
		/// <summary>
		/// Create a new default instance of an expression editor.
		/// </summary>
        public AssignExpressionItemEditor()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// The container is disposed only on an explicit dispose (disposing true), not from a
        /// finalizer; the base call then releases the control itself.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
		    if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		#endregion	// Constructors
		#region Editor conventions
		/// <summary>
		/// Gets the local path to the documentation for this editor.
		/// </summary>
		/// <returns>
		/// The local path to the documentation for this editor.
		/// </returns>
        public override string HelpHtm   { get { return "Adding_an_Assignment_to_the_Sequence.htm"; } }

		/// <summary>
		/// Called by the framework when the editor needs to know the default comment for a new item.
		/// </summary>
		/// <param name="kind">
		/// Specifies the context information for the placement of the object.
		/// </param>
		/// <param name="forThisObject">
		/// Optionally provides the specific object that the comment is for.
		/// </param>
		/// <returns>
		/// The default comment string for a new assignment instance.
		/// </returns>
        public override string GetDefaultComment(SequenceContentKind kind, object forThisObject)
        {
            string defaultComment = base.GetDefaultComment(kind, forThisObject);
            return defaultComment;
        }

	    /// <summary>
	    /// Called to create a new item based on the editor content.
	    /// </summary>
	    /// <param name="kind">
	    /// Specifies what kind of thing the user has selected to insert.
	    /// </param>
	    /// <param name="proposedIndex">
	    /// Defines where the user is considering inserting the item.
	    /// </param>
	    /// <returns>
	    /// The newly created definition object.
	    /// </returns>
	    public override object CreateNewSelectedObject( SequenceContentKind kind, int proposedIndex )
        {
            CheckCreateParameters(kind, proposedIndex);

            // The default overrides are built from the runtime type's full name, the same key
            // InitializeForm uses when an item has no Properties.
            SequenceItemDefinition defaultDefinition =
                Builder.SequenceItem.CreateDerivedSequenceItem(
                    typeof(AssignExpressionItemDefinition),
                    kind.DefaultItemName,
                    String.Empty,
                    null,
                    Builder.SequenceItem.BuildDefaultOverrides(
                        typeof(AssignExpressionItemRuntime).FullName));

            // Fix it up a little
            defaultDefinition.Parent = Helper.FindParent(proposedIndex);
            defaultDefinition.Comment = GetDefaultComment(kind, defaultDefinition);

            // Assigning through the property rather than the field runs the setter, so the form is
            // bound to the new item before it is returned.
            SelectedObject = defaultDefinition;
            return defaultDefinition;
        }

		/// <summary>
		/// Called by fhe framework to get and set the object being edited.
		/// </summary>
		/// <value>
		/// Must be an <see cref="AssignExpressionItemDefinition"/>
		/// </value>
        public override object SelectedObject
        {
            get
            {
                return m_expressionItem;
            }
            set
            {
                // The base is updated first, even for null, so it tracks a cleared selection as
                // well.
                base.SelectedObject = value;
                if(value == null)
                {
                    m_expressionItem = null;
                    return;
                }
                if (!(value is AssignExpressionItemDefinition))
                    throw new ArgumentException("SelectedObject must be of type 'AssignExpressionItemDefinition'");                

                m_expressionItem = value as SequenceItemDefinition;

                // A null or empty TypeId is filled in here because InitializeForm needs it to
                // build default Properties.
                if ((m_expressionItem.TypeId == null) || (m_expressionItem.TypeId.Length == 0))
                {
                    m_expressionItem.TypeId = typeof(AssignExpressionItemRuntime).FullName;
                }

                InitializeForm();
            }
        }

		/// <summary>
		/// Called by the framework when it needs to update the display in response to a read/write mode change.
		/// </summary>
        public override void OnReadOnlyChanged()
        {
            base.OnReadOnlyChanged();
            UpdateControlEnables();
        }
		#endregion	// Editor conventions

		#region Internals Implementation of base class
		/// <summary>
		/// Initializes the form display based on the bound data object.
		/// </summary>
        private void InitializeForm()
        {
            if (m_expressionItem.Properties == null)
            {
                // Items without Properties get the default override set for their TypeId, which is
                // why the setter guarantees a TypeId first.
                m_expressionItem.Properties = Host.Definition.Builder.SequenceItem.BuildDefaultOverrides(m_expressionItem.TypeId);
            }

            m_result = (NamedValue)m_expressionItem.Properties.Find(ResultName);
            ResultCombo.Host = Host;
            ResultCombo.ElementValue = m_result;
            // Clearing the status text also hides the status box through its TextChanged handler.
            StatusTextBox.Text = String.Empty;

            m_expression = (NamedValue)m_expressionItem.Properties.Find(ExpressionName);
            ExpressionTextBox.ParentDefinition = m_expressionItem;
            // Setting Text raises TextChanged; the handler writes back only when the text differs
            // from m_expression.Text, so loading an unchanged expression does not rewrite it.
            ExpressionTextBox.Text = m_expression.GetValue() as String;

            UpdateControlEnables();
        }

		/// <summary>
		/// Updates the summary property based on bound object status.
		/// </summary>
        private void UpdateSummary()
        {
            Summary = m_expressionItem.ToString();
        }

		/// <summary>
		/// Update the appearance of the form based on current editable status and dependent data members.
		/// </summary>
        private void UpdateControlEnables()
        {
            ResultCombo.Enabled = !ReadOnly;
            // The expression box is usable only when the editor is writable and HaveResult finds a
            // chosen result; picking one re-runs this through ResultCombo_DefinitionChanged.
            ExpressionTextBox.Enabled = !ReadOnly && HaveResult();
        }

		/// <summary>
		/// Validate the expression item and return true if it is valid.
		/// </summary>
		/// <returns></returns>
        private bool ValidateItem()
        {
            if (m_expressionItem == null)
            {
                StatusTextBox.Text = "Definition missing.";
                return false;
            }

            // A non-null ProblemList means the item is invalid; its text goes to the status box,
            // which then becomes visible.
            ProblemList problems = m_expressionItem.Validate();
            if (problems != null)
            {
                StatusTextBox.Text = problems.ToString();
                return false;
            }

            return true;
        }

        private bool HaveResult()
        {
            // Three ways to have no result: no "Result" entry, an entry with no value, or an entry
            // whose text is empty.
            if (m_result == null || m_result.GetValue() == null || m_result.Text == String.Empty)
            {
                return false;
            }
            return true;
        }
		#endregion	// Internals Implementation of base class

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AssignExpressionItemEditor));
			this.StatusTextBox = new System.Windows.Forms.TextBox();
			this.SetSymbolLabel = new System.Windows.Forms.Label();
			this.ResultCombo = new Agilent.TMFramework.Sequencing.Design.ElementValueCombo();
			this.ExpressionTextBox = new Agilent.TMFramework.Sequencing.Design.TypingTextBox();
			this.m_equalsLabel = new System.Windows.Forms.Label();
			this.ExpressionLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// StatusTextBox
			// 
			this.StatusTextBox.AccessibleDescription = resources.GetString("StatusTextBox.AccessibleDescription");
			this.StatusTextBox.AccessibleName = resources.GetString("StatusTextBox.AccessibleName");
			this.StatusTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("StatusTextBox.Anchor")));
			this.StatusTextBox.AutoSize = ((bool)(resources.GetObject("StatusTextBox.AutoSize")));
			this.StatusTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("StatusTextBox.BackgroundImage")));
			this.StatusTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.StatusTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("StatusTextBox.Dock")));
			this.StatusTextBox.Enabled = ((bool)(resources.GetObject("StatusTextBox.Enabled")));
			this.StatusTextBox.Font = ((System.Drawing.Font)(resources.GetObject("StatusTextBox.Font")));
			this.StatusTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("StatusTextBox.ImeMode")));
			this.StatusTextBox.Location = ((System.Drawing.Point)(resources.GetObject("StatusTextBox.Location")));
			this.StatusTextBox.MaxLength = ((int)(resources.GetObject("StatusTextBox.MaxLength")));
			this.StatusTextBox.Multiline = ((bool)(resources.GetObject("StatusTextBox.Multiline")));
			this.StatusTextBox.Name = "StatusTextBox";
			this.StatusTextBox.PasswordChar = ((char)(resources.GetObject("StatusTextBox.PasswordChar")));
			this.StatusTextBox.ReadOnly = true;
			this.StatusTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("StatusTextBox.RightToLeft")));
			this.StatusTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("StatusTextBox.ScrollBars")));
			this.StatusTextBox.Size = ((System.Drawing.Size)(resources.GetObject("StatusTextBox.Size")));
			this.StatusTextBox.TabIndex = ((int)(resources.GetObject("StatusTextBox.TabIndex")));
			this.StatusTextBox.TabStop = false;
			this.StatusTextBox.Text = resources.GetString("StatusTextBox.Text");
			this.StatusTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("StatusTextBox.TextAlign")));
			this.StatusTextBox.Visible = ((bool)(resources.GetObject("StatusTextBox.Visible")));
			this.StatusTextBox.WordWrap = ((bool)(resources.GetObject("StatusTextBox.WordWrap")));
			this.StatusTextBox.TextChanged += new System.EventHandler(this.StatusTextBox_TextChanged);
			// 
			// SetSymbolLabel
			// 
			this.SetSymbolLabel.AccessibleDescription = resources.GetString("SetSymbolLabel.AccessibleDescription");
			this.SetSymbolLabel.AccessibleName = resources.GetString("SetSymbolLabel.AccessibleName");
			this.SetSymbolLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("SetSymbolLabel.Anchor")));
			this.SetSymbolLabel.AutoSize = ((bool)(resources.GetObject("SetSymbolLabel.AutoSize")));
			this.SetSymbolLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("SetSymbolLabel.Dock")));
			this.SetSymbolLabel.Enabled = ((bool)(resources.GetObject("SetSymbolLabel.Enabled")));
			this.SetSymbolLabel.Font = ((System.Drawing.Font)(resources.GetObject("SetSymbolLabel.Font")));
			this.SetSymbolLabel.Image = ((System.Drawing.Image)(resources.GetObject("SetSymbolLabel.Image")));
			this.SetSymbolLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SetSymbolLabel.ImageAlign")));
			this.SetSymbolLabel.ImageIndex = ((int)(resources.GetObject("SetSymbolLabel.ImageIndex")));
			this.SetSymbolLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("SetSymbolLabel.ImeMode")));
			this.SetSymbolLabel.Location = ((System.Drawing.Point)(resources.GetObject("SetSymbolLabel.Location")));
			this.SetSymbolLabel.Name = "SetSymbolLabel";
			this.SetSymbolLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("SetSymbolLabel.RightToLeft")));
			this.SetSymbolLabel.Size = ((System.Drawing.Size)(resources.GetObject("SetSymbolLabel.Size")));
			this.SetSymbolLabel.TabIndex = ((int)(resources.GetObject("SetSymbolLabel.TabIndex")));
			this.SetSymbolLabel.Text = resources.GetString("SetSymbolLabel.Text");
			this.SetSymbolLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("SetSymbolLabel.TextAlign")));
			this.SetSymbolLabel.Visible = ((bool)(resources.GetObject("SetSymbolLabel.Visible")));
			// 
			// ResultCombo
			// 
			this.ResultCombo.AccessibleDescription = resources.GetString("ResultCombo.AccessibleDescription");
			this.ResultCombo.AccessibleName = resources.GetString("ResultCombo.AccessibleName");
			this.ResultCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ResultCombo.Anchor")));
			this.ResultCombo.AutoScroll = ((bool)(resources.GetObject("ResultCombo.AutoScroll")));
			this.ResultCombo.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ResultCombo.AutoScrollMargin")));
			this.ResultCombo.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ResultCombo.AutoScrollMinSize")));
			this.ResultCombo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ResultCombo.BackgroundImage")));
			this.ResultCombo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ResultCombo.Dock")));
			this.ResultCombo.Enabled = ((bool)(resources.GetObject("ResultCombo.Enabled")));
			this.ResultCombo.Font = ((System.Drawing.Font)(resources.GetObject("ResultCombo.Font")));
			this.ResultCombo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ResultCombo.ImeMode")));
			this.ResultCombo.Location = ((System.Drawing.Point)(resources.GetObject("ResultCombo.Location")));
			this.ResultCombo.Name = "ResultCombo";
			this.ResultCombo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ResultCombo.RightToLeft")));
			this.ResultCombo.Size = ((System.Drawing.Size)(resources.GetObject("ResultCombo.Size")));
			this.ResultCombo.TabIndex = ((int)(resources.GetObject("ResultCombo.TabIndex")));
			this.ResultCombo.Visible = ((bool)(resources.GetObject("ResultCombo.Visible")));
			this.ResultCombo.DefinitionChanged += new Agilent.TMFramework.Sequencing.Design.DefinitionChangeEventHandler(this.ResultCombo_DefinitionChanged);
			// 
			// ExpressionTextBox
			// 
			this.ExpressionTextBox.AccessibleDescription = resources.GetString("ExpressionTextBox.AccessibleDescription");
			this.ExpressionTextBox.AccessibleName = resources.GetString("ExpressionTextBox.AccessibleName");
			this.ExpressionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ExpressionTextBox.Anchor")));
			this.ExpressionTextBox.AutoSize = ((bool)(resources.GetObject("ExpressionTextBox.AutoSize")));
			this.ExpressionTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ExpressionTextBox.BackgroundImage")));
			this.ExpressionTextBox.CloseOnLeave = true;
			this.ExpressionTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ExpressionTextBox.Dock")));
			this.ExpressionTextBox.Enabled = ((bool)(resources.GetObject("ExpressionTextBox.Enabled")));
			this.ExpressionTextBox.Font = ((System.Drawing.Font)(resources.GetObject("ExpressionTextBox.Font")));
			this.ExpressionTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ExpressionTextBox.ImeMode")));
			this.ExpressionTextBox.Location = ((System.Drawing.Point)(resources.GetObject("ExpressionTextBox.Location")));
			this.ExpressionTextBox.MaxLength = ((int)(resources.GetObject("ExpressionTextBox.MaxLength")));
			this.ExpressionTextBox.Multiline = ((bool)(resources.GetObject("ExpressionTextBox.Multiline")));
			this.ExpressionTextBox.Name = "ExpressionTextBox";
			this.ExpressionTextBox.PasswordChar = ((char)(resources.GetObject("ExpressionTextBox.PasswordChar")));
			this.ExpressionTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ExpressionTextBox.RightToLeft")));
			this.ExpressionTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("ExpressionTextBox.ScrollBars")));
			this.ExpressionTextBox.SingleReference = false;
			this.ExpressionTextBox.Size = ((System.Drawing.Size)(resources.GetObject("ExpressionTextBox.Size")));
			this.ExpressionTextBox.TabIndex = ((int)(resources.GetObject("ExpressionTextBox.TabIndex")));
			this.ExpressionTextBox.Text = resources.GetString("ExpressionTextBox.Text");
			this.ExpressionTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ExpressionTextBox.TextAlign")));
			this.ExpressionTextBox.Visible = ((bool)(resources.GetObject("ExpressionTextBox.Visible")));
			this.ExpressionTextBox.WordWrap = ((bool)(resources.GetObject("ExpressionTextBox.WordWrap")));
			this.ExpressionTextBox.Leave += new System.EventHandler(this.ExpressionTextBox_Leave);
			this.ExpressionTextBox.TextChanged += new System.EventHandler(this.ExpressionTextBox_TextChanged);
			// 
			// m_equalsLabel
			// 
			this.m_equalsLabel.AccessibleDescription = resources.GetString("m_equalsLabel.AccessibleDescription");
			this.m_equalsLabel.AccessibleName = resources.GetString("m_equalsLabel.AccessibleName");
			this.m_equalsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_equalsLabel.Anchor")));
			this.m_equalsLabel.AutoSize = ((bool)(resources.GetObject("m_equalsLabel.AutoSize")));
			this.m_equalsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_equalsLabel.Dock")));
			this.m_equalsLabel.Enabled = ((bool)(resources.GetObject("m_equalsLabel.Enabled")));
			this.m_equalsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_equalsLabel.Font")));
			this.m_equalsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_equalsLabel.Image")));
			this.m_equalsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_equalsLabel.ImageAlign")));
			this.m_equalsLabel.ImageIndex = ((int)(resources.GetObject("m_equalsLabel.ImageIndex")));
			this.m_equalsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_equalsLabel.ImeMode")));
			this.m_equalsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_equalsLabel.Location")));
			this.m_equalsLabel.Name = "m_equalsLabel";
			this.m_equalsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_equalsLabel.RightToLeft")));
			this.m_equalsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_equalsLabel.Size")));
			this.m_equalsLabel.TabIndex = ((int)(resources.GetObject("m_equalsLabel.TabIndex")));
			this.m_equalsLabel.Text = resources.GetString("m_equalsLabel.Text");
			this.m_equalsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_equalsLabel.TextAlign")));
			this.m_equalsLabel.Visible = ((bool)(resources.GetObject("m_equalsLabel.Visible")));
			// 
			// ExpressionLabel
			// 
			this.ExpressionLabel.AccessibleDescription = resources.GetString("ExpressionLabel.AccessibleDescription");
			this.ExpressionLabel.AccessibleName = resources.GetString("ExpressionLabel.AccessibleName");
			this.ExpressionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ExpressionLabel.Anchor")));
			this.ExpressionLabel.AutoSize = ((bool)(resources.GetObject("ExpressionLabel.AutoSize")));
			this.ExpressionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ExpressionLabel.Dock")));
			this.ExpressionLabel.Enabled = ((bool)(resources.GetObject("ExpressionLabel.Enabled")));
			this.ExpressionLabel.Font = ((System.Drawing.Font)(resources.GetObject("ExpressionLabel.Font")));
			this.ExpressionLabel.Image = ((System.Drawing.Image)(resources.GetObject("ExpressionLabel.Image")));
			this.ExpressionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExpressionLabel.ImageAlign")));
			this.ExpressionLabel.ImageIndex = ((int)(resources.GetObject("ExpressionLabel.ImageIndex")));
			this.ExpressionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ExpressionLabel.ImeMode")));
			this.ExpressionLabel.Location = ((System.Drawing.Point)(resources.GetObject("ExpressionLabel.Location")));
			this.ExpressionLabel.Name = "ExpressionLabel";
			this.ExpressionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ExpressionLabel.RightToLeft")));
			this.ExpressionLabel.Size = ((System.Drawing.Size)(resources.GetObject("ExpressionLabel.Size")));
			this.ExpressionLabel.TabIndex = ((int)(resources.GetObject("ExpressionLabel.TabIndex")));
			this.ExpressionLabel.Text = resources.GetString("ExpressionLabel.Text");
			this.ExpressionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ExpressionLabel.TextAlign")));
			this.ExpressionLabel.Visible = ((bool)(resources.GetObject("ExpressionLabel.Visible")));
			// 
			// AssignExpressionItemEditor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.ExpressionLabel);
			this.Controls.Add(this.m_equalsLabel);
			this.Controls.Add(this.ExpressionTextBox);
			this.Controls.Add(this.ResultCombo);
			this.Controls.Add(this.SetSymbolLabel);
			this.Controls.Add(this.StatusTextBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "AssignExpressionItemEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Leave += new System.EventHandler(this.AssignExpressionItemEditor_Leave);
			this.Controls.SetChildIndex(this.StatusTextBox, 0);
			this.Controls.SetChildIndex(this.SetSymbolLabel, 0);
			this.Controls.SetChildIndex(this.ResultCombo, 0);
			this.Controls.SetChildIndex(this.ExpressionTextBox, 0);
			this.Controls.SetChildIndex(this.m_equalsLabel, 0);
			this.Controls.SetChildIndex(this.ExpressionLabel, 0);
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Every edit is pushed into the Expression value and the Summary is rebuilt from the
        /// definition's ToString, so the displayed summary follows each keystroke.
        /// </summary>
        private void ExpressionTextBox_TextChanged( object sender, EventArgs e )
        {
            if (m_expression.Text != ExpressionTextBox.Text)
            {
                m_expression.SetValue(ExpressionTextBox.Text);
                UpdateSummary();
            }
        }

        void AssignExpressionItemEditor_Leave(object sender, System.EventArgs e)
        {
            // Same write-back as on text change, but the Summary is not rebuilt here.
            if (m_expression.Text != ExpressionTextBox.Text)
            {
                m_expression.SetValue(ExpressionTextBox.Text);
            }
        }

        private void ResultCombo_DefinitionChanged(object sender, DefinitionChangeEventArgs data)
        {
            // A result change may turn HaveResult true or false, so the expression box's enabled
            // state is recomputed.
            UpdateControlEnables();
        }

        private void ExpressionTextBox_Leave( object sender, System.EventArgs e )
        {
            try
            {
                // When validation fails, ValidateItem has already written the problems to the
                // status box; the parse tree replaces them only for a valid item with debugging
                // on.
                if (ValidateItem() == true && m_debugExpressions == true)
                {
                    SequenceExpression expr = new SequenceExpression(m_expression.Text);
                    StatusTextBox.Text = "Parse Tree:\r\n" + expr.GetExpressionTreeSummary();
                }
            }
            catch( Exception ex )
            {
                StatusTextBox.Text = ex.Message;
            }
        }

        private void StatusTextBox_TextChanged( object sender, System.EventArgs e )
        {
            // The status box is shown only while it has text, e.g. an empty string after
            // InitializeForm hides it and a problem list shows it.
            StatusTextBox.Visible = (StatusTextBox.Text.Length > 0);
        }
    }
}
