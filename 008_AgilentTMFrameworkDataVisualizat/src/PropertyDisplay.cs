/*
 * A properties form whose tab control holds four tab pages, for plot area, graticule, X axis and Y
 * axis, each filled by one property grid. The constructor first builds the controls through
 * InitializeComponent, then replaces the designer's tab titles with strings looked up through
 * ResMgr and turns on each grid's help pane. Internal properties hand out the pages and grids so
 * callers can fill or inspect them.
 */
namespace Agilent.TMFramework.DataVisualization
{
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;

    /// <summary>
    /// Summary description for PropertyDisplay.
    /// </summary>
    internal class PropertyDisplay : System.Windows.Forms.Form
    {
        /// <summary>
        /// Anchored on all four sides, so the tabs grow and shrink with the form; pages are added
        /// in the order plot area, graticule, X axis, Y axis, and index 0 is selected on open.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage m_plotArea;
        private System.Windows.Forms.TabPage m_graticule;
        private System.Windows.Forms.TabPage m_xaxis;
        private System.Windows.Forms.TabPage m_yaxis;
        /// <summary>
        /// Grid numbers map to pages as 1 plot area, 2 graticule, 3 X axis, 4 Y axis.
        /// </summary>
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.PropertyGrid propertyGrid2;
        private System.Windows.Forms.PropertyGrid propertyGrid3;
        private System.Windows.Forms.PropertyGrid propertyGrid4;
        private Utility m_utility;

        /// <summary>
        /// InitializeComponent never creates this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PropertyDisplay()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            m_utility = new Utility();
            // Overwrites the designer's fixed titles; ResourceManager.GetString returns null when
            // a key is absent.
            m_plotArea.Text = ResMgr.GetString("PlotArea");
            m_xaxis.Text = ResMgr.GetString("XAxis");
            m_yaxis.Text = ResMgr.GetString("YAxis");
            m_graticule.Text = ResMgr.GetString("Graticule");
            // Must run after InitializeComponent, which creates the grids and sets HelpVisible to
            // false on most of them.
            this.propertyGrid1.HelpVisible = true;
            this.propertyGrid2.HelpVisible = true;
            this.propertyGrid3.HelpVisible = true;
            this.propertyGrid4.HelpVisible = true;

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed parts are released only on an explicit Dispose, not from the finalizer.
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
            this.m_plotArea = new System.Windows.Forms.TabPage();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.m_xaxis = new System.Windows.Forms.TabPage();
            this.propertyGrid3 = new System.Windows.Forms.PropertyGrid();
            this.m_graticule = new System.Windows.Forms.TabPage();
            this.propertyGrid2 = new System.Windows.Forms.PropertyGrid();
            this.m_yaxis = new System.Windows.Forms.TabPage();
            this.propertyGrid4 = new System.Windows.Forms.PropertyGrid();
            this.tabControl1.SuspendLayout();
            this.m_plotArea.SuspendLayout();
            this.m_xaxis.SuspendLayout();
            this.m_graticule.SuspendLayout();
            this.m_yaxis.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.m_plotArea);
            this.tabControl1.Controls.Add(this.m_graticule);
            this.tabControl1.Controls.Add(this.m_xaxis);
            this.tabControl1.Controls.Add(this.m_yaxis);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(328, 424);
            this.tabControl1.TabIndex = 0;
            // 
            // m_plotArea
            // 
            this.m_plotArea.Controls.Add(this.propertyGrid1);
            this.m_plotArea.Location = new System.Drawing.Point(4, 22);
            this.m_plotArea.Name = "m_plotArea";
            this.m_plotArea.Size = new System.Drawing.Size(320, 398);
            this.m_plotArea.TabIndex = 0;
            this.m_plotArea.Text = "PlotArea";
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
            // m_xaxis
            // 
            this.m_xaxis.Controls.Add(this.propertyGrid3);
            this.m_xaxis.Location = new System.Drawing.Point(4, 22);
            this.m_xaxis.Name = "m_xaxis";
            this.m_xaxis.Size = new System.Drawing.Size(320, 398);
            this.m_xaxis.TabIndex = 2;
            this.m_xaxis.Text = "XAxis";
            // 
            // propertyGrid3
            // 
            this.propertyGrid3.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.propertyGrid3.CommandsVisibleIfAvailable = true;
            this.propertyGrid3.LargeButtons = false;
            this.propertyGrid3.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyGrid3.Name = "propertyGrid3";
            this.propertyGrid3.Size = new System.Drawing.Size(320, 400);
            this.propertyGrid3.TabIndex = 0;
            this.propertyGrid3.Text = "propertyGrid3";
            this.propertyGrid3.ToolbarVisible = false;
            this.propertyGrid3.ViewBackColor = System.Drawing.SystemColors.Window;
            this.propertyGrid3.ViewForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // m_graticule
            // 
            this.m_graticule.Controls.Add(this.propertyGrid2);
            this.m_graticule.Location = new System.Drawing.Point(4, 22);
            this.m_graticule.Name = "m_graticule";
            this.m_graticule.Size = new System.Drawing.Size(320, 398);
            this.m_graticule.TabIndex = 1;
            this.m_graticule.Text = "Graticule";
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
            // m_yaxis
            // 
            this.m_yaxis.Controls.Add(this.propertyGrid4);
            this.m_yaxis.Location = new System.Drawing.Point(4, 22);
            this.m_yaxis.Name = "m_yaxis";
            this.m_yaxis.Size = new System.Drawing.Size(320, 398);
            this.m_yaxis.TabIndex = 3;
            this.m_yaxis.Text = "YAxis";
            // 
            // propertyGrid4
            // 
            this.propertyGrid4.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right;
            this.propertyGrid4.CommandsVisibleIfAvailable = true;
            this.propertyGrid4.HelpVisible = false;
            this.propertyGrid4.LargeButtons = false;
            this.propertyGrid4.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyGrid4.Name = "propertyGrid4";
            this.propertyGrid4.Size = new System.Drawing.Size(320, 400);
            this.propertyGrid4.TabIndex = 0;
            this.propertyGrid4.Text = "propertyGrid4";
            this.propertyGrid4.ToolbarVisible = false;
            this.propertyGrid4.ViewBackColor = System.Drawing.SystemColors.Window;
            this.propertyGrid4.ViewForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // PropertyDisplay
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(344, 453);
            this.Controls.Add(this.tabControl1);
            this.Name = "PropertyDisplay";
            this.Text = "Properties Display";
            this.tabControl1.ResumeLayout(false);
            this.m_plotArea.ResumeLayout(false);
            this.m_xaxis.ResumeLayout(false);
            this.m_graticule.ResumeLayout(false);
            this.m_yaxis.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        
        /// <summary>
        /// Each page accessor returns the field set up in InitializeComponent; before that call
        /// they are null.
        /// </summary>
        internal TabPage PlotAreaPage
        {
            get
            {
                return this.m_plotArea;
            }
        }
        internal TabPage GraticulePage
        {
            get
            {
                return this.m_graticule;
            }
        }
        internal TabPage XAxisPage
        {
            get
            {
                return this.m_xaxis;
            }
        }
        internal TabPage YAxisPage
        {
            get
            {
                return this.m_yaxis;
            }
        }
        /// <summary>
        /// Accessors give readable names to the numbered grid fields.
        /// </summary>
        internal PropertyGrid PropertyGridPlotArea
        {
            get
            {
                return this.propertyGrid1;
            }
        }
        internal PropertyGrid PropertyGridGraticule
        {
            get
            {
                return this.propertyGrid2;
            }
        }
        internal PropertyGrid PropertyGridXAxis
        {
            get
            {
                return this.propertyGrid3;
            }
        }
        internal PropertyGrid PropertyGridYAxis
        {
            get
            {
                return this.propertyGrid4;
            }
        }

    }
}
