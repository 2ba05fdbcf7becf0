/*
 * Shows a selected object in an editor panel. A PropertyGrid displays most objects, while a
 * NamedItemList is held aside with the grid hidden and is handed back through SelectedObject.
 * Setting SelectedObject picks the grid's target, background colour and sort order.
 * OnReadOnlyChanged enables or disables the grid to match ReadOnly. InitializeComponent loads the
 * layout values from resources.
 */
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Agilent.TMFramework.Sequencing;

namespace Agilent.TMFramework.Sequencing.Design
{
    public class DefaultEditor : Editor
    {
        private System.Windows.Forms.PropertyGrid m_propertyGrid;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Non-null only while the selection is a NamedItemList; the getter returns it ahead of the
        /// grid's selection.
        /// </summary>
        private NamedItemList m_namedItemList = null;

        public DefaultEditor()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container is released only when disposing is true; the base class Dispose runs
            // in both cases.
            if( disposing )
            {
                if ( components != null )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DefaultEditor));
			this.m_propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// m_propertyGrid
			// 
			this.m_propertyGrid.AccessibleDescription = resources.GetString("m_propertyGrid.AccessibleDescription");
			this.m_propertyGrid.AccessibleName = resources.GetString("m_propertyGrid.AccessibleName");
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
			this.m_propertyGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_propertyGrid.RightToLeft")));
			this.m_propertyGrid.Size = ((System.Drawing.Size)(resources.GetObject("m_propertyGrid.Size")));
			this.m_propertyGrid.TabIndex = ((int)(resources.GetObject("m_propertyGrid.TabIndex")));
			this.m_propertyGrid.Text = resources.GetString("m_propertyGrid.Text");
			this.m_propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.m_propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.m_propertyGrid.Visible = ((bool)(resources.GetObject("m_propertyGrid.Visible")));
			// 
			// $this
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_propertyGrid);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DefaultEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.m_propertyGrid, 0);
			this.ResumeLayout(false);

        }
        #endregion


        public override object SelectedObject
        {
            get
            {
                if (m_namedItemList != null)
                {
                    return m_namedItemList;
                }
                // Otherwise this reports the grid's own target, which for a SequenceDefinition is
                // its Header rather than the value that was set.
                return (m_propertyGrid == null ? null : m_propertyGrid.SelectedObject);
            }
            set
            {
                base.SelectedObject = value;
                // Cleared first so that a previous NamedItemList never outlives a new selection.
                m_namedItemList = null;
                if (value == null)
                {
                    m_propertyGrid.Visible = false;
                    m_propertyGrid.SelectedObject = null;
                }
                else if (value.GetType().FullName == typeof(NamedItemList).FullName)
                {
                    // The full type names are compared, so only an exact NamedItemList matches,
                    // not a subclass. The grid keeps its previous target but is hidden.
                    m_propertyGrid.Visible = false;
                    m_namedItemList = value as NamedItemList;
                }
                else
                {
                    m_propertyGrid.Visible = true;
                    // for a SequenceDefinition, we'll override the SelectedObject to be the
                    // header (in order to set the BasedOnSequenceDefinition reference in
                    // the header object
                    if (value is SequenceDefinition)
                    {
                        m_propertyGrid.SelectedObject = ((SequenceDefinition)value).Header;
                    }
                    else
                    {
                        m_propertyGrid.SelectedObject = value;
                    }
                    // Counts the properties of the value itself, not of the Header shown for a
                    // SequenceDefinition. With zero properties, the grid gets the control
                    // background instead of the window background.
                    if (TypeDescriptor.GetProperties(value).Count == 0)
                    {
                        m_propertyGrid.ViewBackColor = System.Drawing.SystemColors.Control;
                    }
                    else
                    {
                        m_propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
                        if (value is CollectionBase)
                        {
                            // Collections keep their own order instead of being grouped by
                            // category.
                            m_propertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
                        }
                        else
                        {
                            m_propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
                        }
                    }
                }
            }
        }


        public override void OnReadOnlyChanged()
        {
            // While ReadOnly is true the disabled grid takes no edits; Invalidate forces a repaint
            // in the new state.
            m_propertyGrid.Enabled = !ReadOnly;
            m_propertyGrid.Invalidate();
        }
    }
}
