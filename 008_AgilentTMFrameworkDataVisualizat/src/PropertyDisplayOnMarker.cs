/*
 * A properties form with two tabs, Marker and Parent Trace, each filled by one property grid. The
 * constructor builds the controls, swaps the designer tab titles for strings looked up through
 * ResMgr, and turns on both help panes. Internal properties expose the pages and grids to callers.
 */
namespace Agilent.TMFramework.DataVisualization
{
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    /// <summary>
    /// Summary description for PropertyDisplayOnMarker.
    /// </summary>
    internal class PropertyDisplayOnMarker : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds Marker at index 0, selected on open, and Parent Trace at index 1.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage m_marker;
        private System.Windows.Forms.TabPage m_parentTrace;
        /// <summary>
        /// propertyGrid1 sits on the Marker page and propertyGrid2 on the Parent Trace page.
        /// </summary>
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.PropertyGrid propertyGrid2;
        private Utility m_utility;

        /// <summary>
        /// Never assigned, so Dispose finds it null.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PropertyDisplayOnMarker()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_utility = new Utility();
            m_marker.Text = ResMgr.GetString("Marker");
            // The lookup key contains a space, unlike the designer text it replaces.
            m_parentTrace.Text = ResMgr.GetString("Parent Trace");
            // Comes after InitializeComponent, which sets both panes hidden.
            this.propertyGrid1.HelpVisible = true;
            this.propertyGrid2.HelpVisible = true;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed parts are released only on an explicit Dispose.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.m_marker = new System.Windows.Forms.TabPage();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.m_parentTrace = new System.Windows.Forms.TabPage();
            this.propertyGrid2 = new System.Windows.Forms.PropertyGrid();
            this.tabControl1.SuspendLayout();
            this.m_marker.SuspendLayout();
            this.m_parentTrace.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.m_marker);
            this.tabControl1.Controls.Add(this.m_parentTrace);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(328, 424);
            this.tabControl1.TabIndex = 0;
            // 
            // m_marker
            // 
            this.m_marker.Controls.Add(this.propertyGrid1);
            this.m_marker.Location = new System.Drawing.Point(4, 22);
            this.m_marker.Name = "m_marker";
            this.m_marker.Size = new System.Drawing.Size(320, 398);
            this.m_marker.TabIndex = 0;
            this.m_marker.Text = "Marker";
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.propertyGrid1.CommandsVisibleIfAvailable = true;
            this.propertyGrid1.HelpVisible = false;
            this.propertyGrid1.LargeButtons = false;
            this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(320, 400);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.Text = "propertyGrid1";
            this.propertyGrid1.ToolbarVisible = false;
            this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
            this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // m_parentTrace
            // 
            this.m_parentTrace.Controls.Add(this.propertyGrid2);
            this.m_parentTrace.Location = new System.Drawing.Point(4, 22);
            this.m_parentTrace.Name = "m_parentTrace";
            this.m_parentTrace.Size = new System.Drawing.Size(320, 398);
            this.m_parentTrace.TabIndex = 1;
            this.m_parentTrace.Text = "ParentTrace";
            // 
            // propertyGrid2
            // 
            this.propertyGrid2.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.propertyGrid2.CommandsVisibleIfAvailable = true;
            this.propertyGrid2.HelpVisible = false;
            this.propertyGrid2.LargeButtons = false;
            this.propertyGrid2.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyGrid2.Name = "propertyGrid2";
            this.propertyGrid2.Size = new System.Drawing.Size(320, 400);
            this.propertyGrid2.TabIndex = 0;
            this.propertyGrid2.Text = "propertyGrid2";
            this.propertyGrid2.ToolbarVisible = false;
            this.propertyGrid2.ViewBackColor = System.Drawing.SystemColors.Window;
            this.propertyGrid2.ViewForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // PropertyDisplayOnMarker
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(344, 453);
            this.Controls.Add(this.tabControl1);
            this.Name = "PropertyDisplayOnMarker";
            this.Text = "Properties Display";
            this.tabControl1.ResumeLayout(false);
            this.m_marker.ResumeLayout(false);
            this.m_parentTrace.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        
        internal TabPage MarkerPage
        {
            get
            {
                return this.m_marker;
            }
        }
        internal TabPage ParentTracePage
        {
            get
            {
                return this.m_parentTrace;
            }
        }
        /// <summary>
        /// Accessors give readable names to the numbered grid fields.
        /// </summary>
        internal PropertyGrid PropertyGridMarker
        {
            get
            {
                return this.propertyGrid1;
            }
        }
        internal PropertyGrid PropertyGridParentTrace
        {
            get
            {
                return this.propertyGrid2;
            }
        }
    }
}
