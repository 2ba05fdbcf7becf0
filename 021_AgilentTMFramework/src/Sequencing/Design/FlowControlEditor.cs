/*
 * Edits a flow control definition, the routine itself, through a single policy selector bound to
 * its RunPolicy. Creating a new object makes a shared SerialFlowControl routine under a unique
 * Shared. name, and inserting it also registers it with the builder's shared routines. Assigning
 * SelectedObject copies the policy into the selector. Edits in the selector flow back into the
 * definition when they differ. The help topic depends on the definition's name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Design;
using System.Text;

using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
    /// <summary>
    /// The editor used to allow editing of the FlowControlDefinition.
    /// </summary>
    public class FlowControlEditor : Agilent.TMFramework.Sequencing.Design.Editor
    {
        #region Private Members

        /// <summary>
        /// Definition being edited. It is null when SelectedObject was given any other type, and
        /// then the policy handler does nothing.
        /// </summary>
        private FlowControlDefinition m_flowControlDefinition;
        private PolicySelector m_policySelector;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructors

        // required for design support
        public FlowControlEditor()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FlowControlEditor));
            this.m_policySelector = new Agilent.TMFramework.Configuration.PolicySelector();
            this.SuspendLayout();
            // 
            // m_policySelector
            // 
            this.m_policySelector.AccessibleDescription = ((string)(resources.GetObject("m_policySelector.AccessibleDescription")));
            this.m_policySelector.AccessibleName = ((string)(resources.GetObject("m_policySelector.AccessibleName")));
            this.m_policySelector.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_policySelector.Anchor")));
            this.m_policySelector.AutoScroll = ((bool)(resources.GetObject("m_policySelector.AutoScroll")));
            this.m_policySelector.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_policySelector.AutoScrollMargin")));
            this.m_policySelector.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_policySelector.AutoScrollMinSize")));
            this.m_policySelector.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_policySelector.BackgroundImage")));
            this.m_policySelector.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_policySelector.Dock")));
            this.m_policySelector.Enabled = ((bool)(resources.GetObject("m_policySelector.Enabled")));
            this.m_policySelector.Font = ((System.Drawing.Font)(resources.GetObject("m_policySelector.Font")));
            this.m_policySelector.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_policySelector.ImeMode")));
            this.m_policySelector.Location = ((System.Drawing.Point)(resources.GetObject("m_policySelector.Location")));
            this.m_policySelector.Name = "m_policySelector";
            this.m_policySelector.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_policySelector.RightToLeft")));
            this.m_policySelector.Size = ((System.Drawing.Size)(resources.GetObject("m_policySelector.Size")));
            this.m_policySelector.TabIndex = ((int)(resources.GetObject("m_policySelector.TabIndex")));
            this.m_policySelector.Visible = ((bool)(resources.GetObject("m_policySelector.Visible")));
            this.m_policySelector.TextChanged += new System.EventHandler(this.m_policySelector_TextChanged);
            // 
            // FlowControlEditor
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_policySelector);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "FlowControlEditor";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Controls.SetChildIndex(this.m_policySelector, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region SequenceContentEditor

        #region HelpHtm
        /// <summary>
        /// This property returns the help html file name that describes the
        /// seq def being edited.  This allows the host form to know what IDH_<html>
        /// tag to use as a help topic.
        /// </summary>
        public override string HelpHtm
        {
            get
            {
                // Picks a help topic by routine name. Initialize and Main have their own pages,
                // and names starting with Shared. share one. Every other name or object type gets
                // an empty string.
                if (this.SelectedObject is NamedDefinition)
                {
                    string name = ((NamedDefinition)this.SelectedObject ).Name;

                    if (name == "Initialize")
                    {
                        return "What_is_the_Initialization_Category.htm";
                    }
                    else if (name == "Main")
                    {
                        return "What_is_a_Sequence_Definition.htm.htm";
                    }
                    else if (name.StartsWith ("Shared."))
                    {
                        return "Creating_and_Using_Shared_Routines.htm";
                    }
                }

                return string.Empty;
            }
        }
        #endregion

        #region GetDefaultComment
        /// <summary>
        /// Determines the default comment for the supplied content.
        /// </summary>
        /// <param name="kind">The kind.</param>
        /// <param name="forThisObject">The object that defines that content.</param>
        /// <returns>The default comment which would be used when inserting the object.</returns>
        public override string GetDefaultComment(SequenceContentKind kind, object forThisObject)
        {
            string s = base.GetDefaultComment (kind, forThisObject);

            return s;
        }
        #endregion

        #region IsDialogRequired
        public override bool IsDialogRequired
        {
            get
            {
                // Constant false for every definition this editor handles.
                return false;
            }
        }
        #endregion

        #region CreateNewSelectedObject
        /// <summary>
        /// Creates a new object that corresponds to this editor.
        /// </summary>
        /// <param name="kind">An element of the SequenceContent property for this type of editor.</param>
        /// <returns>An object that corresponds to this editor.</returns>
        public override object CreateNewSelectedObject(SequenceContentKind kind, int proposedIndex)
        {
            // This will throw appropriate exceptions
            base.CreateNewSelectedObject (kind, proposedIndex);

            // Find a unique, new, name for this shared routine.
            string routineName = "Shared." + SR.GetString("Routine");
            int i;
            // The bare name is used when it is free. Otherwise the loop tries suffixes 1, 2 and so
            // on and keeps the first unused one. For example, if the localized text were Routine
            // and Shared.Routine and Shared.Routine1 were taken, the result would be
            // Shared.Routine2.
            if (Builder.FlowControl.Find (routineName) != null)
            {
                for (i = 1; Builder.FlowControl.Find (routineName + i.ToString() ) != null; i ++ );
                routineName += i.ToString();
            }
            
            // Every routine created here is Shared and of type SerialFlowControl. The comment is
            // computed after creation so it can be given the new definition.
            FlowControlDefinition newDef = Builder.FlowControl.Create (routineName, typeof(SerialFlowControl).FullName, FlowControlUse.Shared);
            newDef.Comment = GetDefaultComment (kind, newDef);
            
            // Assigning through the property loads the new definition's policy into the selector.
            SelectedObject = newDef;

            return newDef;
        }
        #endregion

        #region InsertSelectedObject
        /// <summary>
        /// Inserts the selected object at the <paramref name="index"/> provided, then adds the
        /// edited definition to the shared routines of the builder.
        /// </summary>
        public override void InsertSelectedObject(SequenceContentKind kind, int index)
        {
            // The base insert runs first. Then the builder's shared list gets
            // m_flowControlDefinition, which is whatever SelectedObject last accepted.
            base.InsertSelectedObject (kind, index);
            Builder.FlowControl.AddShared (m_flowControlDefinition);
        }
        #endregion

        #region SelectedObject
        public override object SelectedObject
        {
            get
            {
                return m_flowControlDefinition;
            }
            set
            {
                base.SelectedObject = value;
                m_flowControlDefinition = value as FlowControlDefinition;
                if (m_flowControlDefinition != null)
                    {
                    // If setting Text raises TextChanged, the handler finds RunPolicy already
                    // equal and writes nothing back.
                    m_policySelector.Text = m_flowControlDefinition.RunPolicy;
                    }
            }
        }
        #endregion

        #region OnReadOnlyChanged
        public override void OnReadOnlyChanged()
        {
            base.OnReadOnlyChanged();

            // Unlike the call editor, the selector follows ReadOnly whatever the definition holds.
            m_policySelector.Enabled = !ReadOnly;
        }
        #endregion
        #endregion

        #region Events

        #region Options Events
        private void m_policySelector_TextChanged(object sender, System.EventArgs e)
        {
            // Writes only when the value really differs, so the echo from loading a definition
            // does not assign RunPolicy again.
            if (m_flowControlDefinition != null && m_flowControlDefinition.RunPolicy != m_policySelector.Text)
                {
                m_flowControlDefinition.RunPolicy = m_policySelector.Text;
                }
        }
        #endregion

        #endregion
    }
}
