/*
 * Edits a sequence step that calls a shared or external routine, and supplies the runtime that
 * runs such a step. The editor keeps the item being edited in m_flowItem. Assigning SelectedObject
 * validates the item, shows its current routine in the combo box and loads its parameters into the
 * property grid. Opening the combo box rebuilds the routine list from the host definition's flow
 * controls. Choosing a routine rewrites the item's HostObject, method call and parameter list, and
 * then the grid is refreshed. At run time FlowControlCallRuntime wraps the base run in the called
 * routine's policy override when one is set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Design;
using System.Reflection;

using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
    /// <summary>
    /// The editor used to allow editing of the FlowControlItemDefinition.
    /// </summary>
    public class FlowControlCallEditor : Agilent.TMFramework.Sequencing.Design.Editor
    {
        #region Private Members

        System.Windows.Forms.PropertyGrid m_propertyGrid;
        System.Windows.Forms.Label m_RoutineLabel;
        System.Windows.Forms.ComboBox m_routineComboBox;
        System.Windows.Forms.Label m_variablesLabel;
        /// <summary>
        /// Item currently being edited. It is null when the last value given to SelectedObject was
        /// not a FlowControlItemDefinition, and in that case the controls keep what they showed
        /// before.
        /// </summary>
        FlowControlItemDefinition m_flowItem = null;
        private System.ComponentModel.Container components = null;
        
        #endregion

        #region Constructors

        // required for design support
        public FlowControlCallEditor()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FlowControlCallEditor));
            this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.m_RoutineLabel = new System.Windows.Forms.Label();
            this.m_routineComboBox = new System.Windows.Forms.ComboBox();
            this.m_variablesLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.AccessibleDescription = ((string)(resources.GetObject("m_propertyGrid.AccessibleDescription")));
            this.m_propertyGrid.AccessibleName = ((string)(resources.GetObject("m_propertyGrid.AccessibleName")));
            this.m_propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_propertyGrid.Anchor")));
            this.m_propertyGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_propertyGrid.BackgroundImage")));
            this.m_propertyGrid.CommandsVisibleIfAvailable = true;
            this.m_propertyGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_propertyGrid.Dock")));
            this.m_propertyGrid.Enabled = ((bool)(resources.GetObject("m_propertyGrid.Enabled")));
            this.m_propertyGrid.Font = ((System.Drawing.Font)(resources.GetObject("m_propertyGrid.Font")));
            this.m_propertyGrid.HelpVisible = ((bool)(resources.GetObject("m_propertyGrid.HelpVisible")));
            this.m_propertyGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_propertyGrid.ImeMode")));
            this.m_propertyGrid.LargeButtons = false;
            this.m_propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.m_propertyGrid.Location = ((System.Drawing.Point)(resources.GetObject("m_propertyGrid.Location")));
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.m_propertyGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_propertyGrid.RightToLeft")));
            this.m_propertyGrid.Size = ((System.Drawing.Size)(resources.GetObject("m_propertyGrid.Size")));
            this.m_propertyGrid.TabIndex = ((int)(resources.GetObject("m_propertyGrid.TabIndex")));
            this.m_propertyGrid.Text = resources.GetString("m_propertyGrid.Text");
            this.m_propertyGrid.ToolbarVisible = false;
            this.m_propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.m_propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.m_propertyGrid.Visible = ((bool)(resources.GetObject("m_propertyGrid.Visible")));
            // 
            // RoutineLabel
            // 
            this.m_RoutineLabel.AccessibleDescription = ((string)(resources.GetObject("m_RoutineLabel.AccessibleDescription")));
            this.m_RoutineLabel.AccessibleName = ((string)(resources.GetObject("m_RoutineLabel.AccessibleName")));
            this.m_RoutineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_RoutineLabel.Anchor")));
            this.m_RoutineLabel.AutoSize = ((bool)(resources.GetObject("m_RoutineLabel.AutoSize")));
            this.m_RoutineLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_RoutineLabel.Dock")));
            this.m_RoutineLabel.Enabled = ((bool)(resources.GetObject("m_RoutineLabel.Enabled")));
            this.m_RoutineLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_RoutineLabel.Font")));
            this.m_RoutineLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_RoutineLabel.Image")));
            this.m_RoutineLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_RoutineLabel.ImageAlign")));
            this.m_RoutineLabel.ImageIndex = ((int)(resources.GetObject("m_RoutineLabel.ImageIndex")));
            this.m_RoutineLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_RoutineLabel.ImeMode")));
            this.m_RoutineLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_RoutineLabel.Location")));
            this.m_RoutineLabel.Name = "m_RoutineLabel";
            this.m_RoutineLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_RoutineLabel.RightToLeft")));
            this.m_RoutineLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_RoutineLabel.Size")));
            this.m_RoutineLabel.TabIndex = ((int)(resources.GetObject("m_RoutineLabel.TabIndex")));
            this.m_RoutineLabel.Text = resources.GetString("m_RoutineLabel.Text");
            this.m_RoutineLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_RoutineLabel.TextAlign")));
            this.m_RoutineLabel.Visible = ((bool)(resources.GetObject("m_RoutineLabel.Visible")));
            // 
            // m_routineComboBox
            // 
            this.m_routineComboBox.AccessibleDescription = ((string)(resources.GetObject("m_routineComboBox.AccessibleDescription")));
            this.m_routineComboBox.AccessibleName = ((string)(resources.GetObject("m_routineComboBox.AccessibleName")));
            this.m_routineComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_routineComboBox.Anchor")));
            this.m_routineComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_routineComboBox.BackgroundImage")));
            this.m_routineComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_routineComboBox.Dock")));
            this.m_routineComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_routineComboBox.Enabled = ((bool)(resources.GetObject("m_routineComboBox.Enabled")));
            this.m_routineComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_routineComboBox.Font")));
            this.m_routineComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_routineComboBox.ImeMode")));
            this.m_routineComboBox.IntegralHeight = ((bool)(resources.GetObject("m_routineComboBox.IntegralHeight")));
            this.m_routineComboBox.ItemHeight = ((int)(resources.GetObject("m_routineComboBox.ItemHeight")));
            this.m_routineComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_routineComboBox.Location")));
            this.m_routineComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_routineComboBox.MaxDropDownItems")));
            this.m_routineComboBox.MaxLength = ((int)(resources.GetObject("m_routineComboBox.MaxLength")));
            this.m_routineComboBox.Name = "m_routineComboBox";
            this.m_routineComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_routineComboBox.RightToLeft")));
            this.m_routineComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_routineComboBox.Size")));
            this.m_routineComboBox.TabIndex = ((int)(resources.GetObject("m_routineComboBox.TabIndex")));
            this.m_routineComboBox.Text = resources.GetString("m_routineComboBox.Text");
            this.m_routineComboBox.Visible = ((bool)(resources.GetObject("m_routineComboBox.Visible")));
            this.m_routineComboBox.DropDown += new System.EventHandler(this.m_routineComboBox_DropDown);
            this.m_routineComboBox.SelectedIndexChanged += new System.EventHandler(this.m_routineComboBox_SelectedIndexChanged);
            // 
            // VariablesLabel
            // 
            this.m_variablesLabel.AccessibleDescription = ((string)(resources.GetObject("m_variablesLabel.AccessibleDescription")));
            this.m_variablesLabel.AccessibleName = ((string)(resources.GetObject("m_variablesLabel.AccessibleName")));
            this.m_variablesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_variablesLabel.Anchor")));
            this.m_variablesLabel.AutoSize = ((bool)(resources.GetObject("m_variablesLabel.AutoSize")));
            this.m_variablesLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_variablesLabel.Dock")));
            this.m_variablesLabel.Enabled = ((bool)(resources.GetObject("m_variablesLabel.Enabled")));
            this.m_variablesLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_variablesLabel.Font")));
            this.m_variablesLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_variablesLabel.Image")));
            this.m_variablesLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_variablesLabel.ImageAlign")));
            this.m_variablesLabel.ImageIndex = ((int)(resources.GetObject("m_variablesLabel.ImageIndex")));
            this.m_variablesLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_variablesLabel.ImeMode")));
            this.m_variablesLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_variablesLabel.Location")));
            this.m_variablesLabel.Name = "m_variablesLabel";
            this.m_variablesLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_variablesLabel.RightToLeft")));
            this.m_variablesLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_variablesLabel.Size")));
            this.m_variablesLabel.TabIndex = ((int)(resources.GetObject("m_variablesLabel.TabIndex")));
            this.m_variablesLabel.Text = resources.GetString("m_variablesLabel.Text");
            this.m_variablesLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_variablesLabel.TextAlign")));
            this.m_variablesLabel.Visible = ((bool)(resources.GetObject("m_variablesLabel.Visible")));
            // 
            // FlowControlCallEditor
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_variablesLabel);
            this.Controls.Add(this.m_routineComboBox);
            this.Controls.Add(this.m_RoutineLabel);
            this.Controls.Add(this.m_propertyGrid);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "FlowControlCallEditor";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Controls.SetChildIndex(this.m_propertyGrid, 0);
            this.Controls.SetChildIndex(this.m_RoutineLabel, 0);
            this.Controls.SetChildIndex(this.m_routineComboBox, 0);
            this.Controls.SetChildIndex(this.m_variablesLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Implementation of SequenceContentEditor

        #region HelpHtm
        /// <summary>
        /// This property returns the help html file name that describes the
        /// item being edited.  This allows the host form to know what IDH_<html>
        /// tag to use as a help topic.
        /// </summary>
        public override string HelpHtm
        {
            get
            {
                // A fixed topic: every call item gets this one help page, whatever routine it
                // names.
                return "Using_the_Routine_Call_Editor.htm";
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

        #region SelectedObject
        public override object SelectedObject
        {
            get
            {
                return m_flowItem;
            }
            set
            {
                // The base receives every value, even ones this editor cannot handle, before the
                // type check below.
                base.SelectedObject = value;
                m_flowItem = value as FlowControlItemDefinition;
                // Values of any other type stop here, so the combo box and grid keep showing
                // whatever was loaded before.
                if (m_flowItem == null)
                    {
                    return;
                    }

                // Check for a mismatch between the call and called routine.  This often indicates that the
                // Routine's name has changed.
                ProblemList pList = m_flowItem.Validate ();
                // A non-null problem list counts as a mismatch. The user is asked only when a
                // Helper exists and the builder finds the referenced routine's definition.
                // Answering Yes rebuilds the item's parameter list.
                if (pList != null && Helper != null)
                    {
                    NamedDefinition hostDef = Helper.Host.Definition.Builder.FindReferenceHostObjectDefinition (m_flowItem, m_flowItem.HostObject);
                    if (hostDef != null)
                        {
                        DialogResult dr = MessageBox.Show (this, string.Format(SR.GetString("RoutineCallMismatch")), SR.GetString("RoutineCallError"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                        if (dr == DialogResult.Yes)
                            {
                            m_flowItem.UpdatePropertiesList ();
                            }
                        }
                    }
                                               
                // Here the list holds only the current routine name; the full list is built when
                // the drop-down opens. Setting SelectedIndex fires SelectedIndexChanged, but the
                // handler returns at once because the text equals HostObject, so loading an item
                // does not rewrite it.
                m_routineComboBox.Items.Clear();
                m_routineComboBox.Items.Add(m_flowItem.HostObject);
                m_routineComboBox.SelectedIndex = 0;

                #region Initialize Properties
                
                RefreshProperties();

                #endregion
            }
        }
        #endregion

        #region CreateNewSelectedObject
        public override object CreateNewSelectedObject(SequenceContentKind kind, int index)
        {
            CheckCreateParameters(kind, index);

            // Builds a new FlowControlItemDefinition that carries the kind's default name.
            SequenceItemDefinition item = Builder.SequenceItem.CreateDerivedSequenceItem(typeof(FlowControlItemDefinition), kind.DefaultItemName,string.Empty, null, (NamedValueList)null);
            // The TypeId names FlowControlCallRuntime, the runtime class below, as the object that
            // runs this item.
            item.TypeId = typeof (FlowControlCallRuntime).FullName;
            item.Parent = Helper.FindParent (index);
            item.Comment = GetDefaultComment (kind, item);
            
            // Assigning through the property runs the same validation and control setup as loading
            // an existing item.
            SelectedObject = item;

            return item;
        }
        #endregion

        #region InsertSelectedObject
        public override void InsertSelectedObject(SequenceContentKind kind, int index)
        {
            // Renames an item that still has the default name after the chosen routine. For
            // example, a default-named call to the shared routine Measure becomes Measure. A name
            // the user gave, or an empty combo box, leaves the name as it is.
            if (m_flowItem.Name == kind.DefaultItemName && m_routineComboBox.Text != string.Empty)
                {
                m_flowItem.Name = m_routineComboBox.Text;
                }
                
            base.InsertSelectedObject (kind, index);
        }
        #endregion

        #region OnReadOnlyChanged
        public override void OnReadOnlyChanged()
        {
            base.OnReadOnlyChanged ();

            // With no parameters, RefreshProperties has already disabled the grid and it must stay
            // disabled, so ReadOnly is applied only when the list has entries.
            if (m_flowItem != null && m_flowItem.Properties != null && m_flowItem.Properties.Count > 0)
            {
                m_propertyGrid.Enabled = !ReadOnly;
                m_propertyGrid.Invalidate();
            }            
        }
        #endregion
        #endregion

        #region Private Methods

        /// <summary>
        /// Points the grid at the item's parameter list and sets its colour and enabled state from
        /// whether that list has entries. Callers must ensure m_flowItem is not null.
        /// </summary>
        private void RefreshProperties ()
            {
            // Allow the containing form's edit mode control whether or not properties are enabled
            m_propertyGrid.SelectedObject = m_flowItem.Properties;
            // A missing or empty parameter list is shown greyed and disabled whatever ReadOnly says.
            if (m_flowItem.Properties != null && m_flowItem.Properties.Count > 0)
                {
                m_propertyGrid.ViewBackColor = SystemColors.Window;
                m_propertyGrid.Enabled = !ReadOnly;
                }
            else
                {
                m_propertyGrid.ViewBackColor = SystemColors.Control;
                m_propertyGrid.Enabled = false;
                }
            m_propertyGrid.Refresh ();
            
            }
        #endregion

        #region Events

        private void m_routineComboBox_DropDown(object sender, System.EventArgs e)
        {
            // Rebuilds the choice list each time the drop-down opens, so it reflects the host
            // definition's current flow controls. Without a host definition the old list stays.
            if (Host == null || Host.Definition == null)
            {
                return;
            }

            m_routineComboBox.Items.Clear();

            string token;
            foreach (FlowControlDefinition fcd in Host.Definition.FlowControls)
            {
                token = string.Empty;

                // Only Shared and External routines are offered. Any other use leaves token empty,
                // so that routine is skipped.
                switch (fcd.Use)
                {
                    case FlowControlUse.Shared:
                        {
                            // Strips the prefix by its length, so Shared.Measure becomes Measure.
                            // HostObject later stores this short form.
                            token = fcd.Name.Remove(0, "Shared.".Length);
                            break;
                        }
                    case FlowControlUse.External:
                        {
                            token = fcd.Name.Remove(0, "External.".Length);
                            break;
                        }
                }

                if (token.Length > 0)
                {
                    m_routineComboBox.Items.Add(token);
                }
            }
        }

        private void m_routineComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_flowItem == null)
            {
                return;
            }

            // If no change in selection, exit
            if (m_routineComboBox.Text == m_flowItem.HostObject)
                {
                return;
                }

            // The name is stored before a builder is sought, so it is kept even when no builder is
            // found and nothing below is rebuilt.
            m_flowItem.HostObject = m_routineComboBox.Text;

            // Regenerate our fixed info, as the property list is about to change
            SequenceDefinitionBuilder sdb = m_flowItem.Builder;
            
            // Falls back to the host definition's builder when the item has none of its own.
            if (sdb == null && Host != null && Host.Definition != null)
            {
                sdb = Host.Definition.Builder;
            }

            if (sdb != null)
            {
                // The call target is the same for every routine chosen: the Run method of
                // ITmExecutable under the ISequenceControl type name. The parameter list is
                // rebuilt after it.
                m_flowItem.MethodCall = sdb.SequenceItem.CreateMethodCallDefinition(typeof(ISequenceControl).FullName, typeof(ITmExecutable).GetMethod("Run"), null);
                m_flowItem.UpdatePropertiesList();

                foreach (NamedValue nv in m_flowItem.Properties)
                {
                    Helper.Host.AddTypeAlternate(nv.TypeId, string.Empty);
                }
            }

            RefreshProperties();
        }
        #endregion
    }
}

namespace Agilent.TMFramework.Sequencing
{
    #region FlowControlCallRuntime
    /// <summary>
    /// The runtime object for the FlowControlItemDefinition.
    /// </summary>
    public class FlowControlCallRuntime : SequenceItemRuntime
    {
        public FlowControlCallRuntime()
            : base ()
        {}

        /// <summary>
        /// Override runtime execution code
        /// </summary>
        protected override void UserRun()
            {
            // Use Policy run if applicable
            TMFramework.Configuration.PolicyOverride po = null;

            try
                {
                FlowControl fc = this.RunObject as FlowControl;
                // An override is made only when the run object is a FlowControl with a non-empty
                // RunPolicy. Otherwise po stays null and the base run goes ahead unchanged.
                if (fc != null && fc.RunPolicy != string.Empty)
                    {
                    po = new TMFramework.Configuration.PolicyOverride (fc.RunPolicy, true);
                    }

                base.UserRun ();
                }

            finally
                {
                // Reset sits in finally, so the override is undone even when the base run throws.
                if (po != null)
                    {
                    po.Reset ();
                    }
                }

            }
        }
    #endregion
}
