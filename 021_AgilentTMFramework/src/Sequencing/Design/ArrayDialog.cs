using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Dialog for viewing and editing one or two dimensional arrays.
	/// </summary>
	public class ArrayDialog : System.Windows.Forms.Form
	{	
		/// <summary>
		/// Updates the view if the array is changed
		/// </summary>
		public object ArraySource
		{
			get 
			{
				return m_arraySource;
			}
			set
			{
				try
				{
					// if we don't lock out the row changed events,
					// we'll get an event signifying that each cell is changing.
					// But we're about to change the whole table, so individual changes
					// don't matter.
					m_loadingView = true;

					m_arraySource = value;
					// The grid is detached before BuildArrayView disposes the old table and view,
					// so it never stays bound to a disposed view.
					m_arrayDataGrid.DataSource = null;

					//take the array and build a view around it
					BuildArrayView();
					if (m_arrayView != null)
					{
						m_arrayDataGrid.DataSource = m_arrayView;
					
						Array arraySource = m_arraySource as Array;
						if (arraySource != null)
						{
							m_arrayDataGrid.CaptionText = arraySource.GetType().Name;

							int rankCount = arraySource.Rank;
							if (rankCount > 0) 
							{
								// Dimension length is upper bound minus lower bound plus one. For
								// example, bounds 1..5 give 5 rows.
								m_rowsNumericUpDown.Value = arraySource.GetUpperBound(0) - arraySource.GetLowerBound(0) + 1;
							}

							if (rankCount > 1) 
							{
								// A two-dimensional array always has at least one column. A column
								// count of zero is what RedimensionArray reads as a
								// one-dimensional array.
								m_columnsNumericUpDown.Minimum = 1;
								m_columnsNumericUpDown.Value = arraySource.GetUpperBound(1) - arraySource.GetLowerBound(1) + 1;
							} 
							else 
							{
								// One-dimensional arrays show zero columns, so a later resize
								// keeps them at rank 1.
								m_columnsNumericUpDown.Minimum = 0;
								m_columnsNumericUpDown.Value = 0;
							}
						}

						UpdateEnables();
					}
				}
				finally
				{
					m_loadingView = false;
				}
			}
		}

		/// <summary>
		/// Gets/Sets whether the array should be read-only
		/// </summary>
		public bool ReadOnly 
		{
			get 
			{
				return m_readOnly;
			}
			set 
			{
				if (m_readOnly != value) 
				{
					m_readOnly = value;
					UpdateEnables();
				}
			}
		}

		/// <summary>
		/// Gets/Sets whether the size of the array should be fixed.
		/// </summary>
		public bool FixedSize 
		{
            get 
            {
                return m_fixedSize;
            }
            set 
            {
                if (m_fixedSize != value) 
                {
                    m_fixedSize = value;
                    UpdateEnables();
                }
            }
		}

		private Button m_okayButton;
		private Button m_cancelButton;
		private DataGrid m_arrayDataGrid;
		private Label m_rowsLabel;
		private Label m_columnsLabel;
		private NumericUpDown m_rowsNumericUpDown;
		private NumericUpDown m_columnsNumericUpDown;
		private Button m_copyButton;
		private Button m_pasteButton;

		private DataTable m_arrayTable				= null;
		private DataView m_arrayView				= null;
		private object m_arraySource				= null;
		private bool m_tableChanged					= false;
		private bool m_loadingView					= false;		// Flag alerting routines are purely cosmetic, no data is changing.
		private System.Type m_elementType			= null;
		private bool m_readOnly						= false;
		private bool m_fixedSize					= false;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public ArrayDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// RedimensionArray casts these values to int, so the maximum is capped at
			// int.MaxValue.
			m_rowsNumericUpDown.Maximum		= int.MaxValue;
			m_columnsNumericUpDown.Maximum	= int.MaxValue;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				DisposeCleanup();
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ArrayDialog));
			this.m_okayButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_arrayDataGrid = new System.Windows.Forms.DataGrid();
			this.m_rowsLabel = new System.Windows.Forms.Label();
			this.m_columnsLabel = new System.Windows.Forms.Label();
			this.m_rowsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_columnsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.m_copyButton = new System.Windows.Forms.Button();
			this.m_pasteButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_arrayDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_rowsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_columnsNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// m_okayButton
			// 
			this.m_okayButton.AccessibleDescription = resources.GetString("m_okayButton.AccessibleDescription");
			this.m_okayButton.AccessibleName = resources.GetString("m_okayButton.AccessibleName");
			this.m_okayButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okayButton.Anchor")));
			this.m_okayButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okayButton.BackgroundImage")));
			this.m_okayButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okayButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okayButton.Dock")));
			this.m_okayButton.Enabled = ((bool)(resources.GetObject("m_okayButton.Enabled")));
			this.m_okayButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okayButton.FlatStyle")));
			this.m_okayButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okayButton.Font")));
			this.m_okayButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okayButton.Image")));
			this.m_okayButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okayButton.ImageAlign")));
			this.m_okayButton.ImageIndex = ((int)(resources.GetObject("m_okayButton.ImageIndex")));
			this.m_okayButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okayButton.ImeMode")));
			this.m_okayButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okayButton.Location")));
			this.m_okayButton.Name = "m_okayButton";
			this.m_okayButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okayButton.RightToLeft")));
			this.m_okayButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okayButton.Size")));
			this.m_okayButton.TabIndex = ((int)(resources.GetObject("m_okayButton.TabIndex")));
			this.m_okayButton.Text = resources.GetString("m_okayButton.Text");
			this.m_okayButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okayButton.TextAlign")));
			this.m_okayButton.Visible = ((bool)(resources.GetObject("m_okayButton.Visible")));
			this.m_okayButton.Click += new System.EventHandler(this.m_okayButton_Click);
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
			this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
			this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
			this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
			this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
			this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
			this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
			this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
			this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
			this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
			this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
			this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
			this.m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
			this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
			this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
			this.m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
			this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
			// 
			// m_arrayDataGrid
			// 
			this.m_arrayDataGrid.AccessibleDescription = resources.GetString("m_arrayDataGrid.AccessibleDescription");
			this.m_arrayDataGrid.AccessibleName = resources.GetString("m_arrayDataGrid.AccessibleName");
			this.m_arrayDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_arrayDataGrid.Anchor")));
			this.m_arrayDataGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_arrayDataGrid.BackgroundImage")));
			this.m_arrayDataGrid.CaptionFont = ((System.Drawing.Font)(resources.GetObject("m_arrayDataGrid.CaptionFont")));
			this.m_arrayDataGrid.CaptionText = resources.GetString("m_arrayDataGrid.CaptionText");
			this.m_arrayDataGrid.DataMember = "";
			this.m_arrayDataGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_arrayDataGrid.Dock")));
			this.m_arrayDataGrid.Enabled = ((bool)(resources.GetObject("m_arrayDataGrid.Enabled")));
			this.m_arrayDataGrid.Font = ((System.Drawing.Font)(resources.GetObject("m_arrayDataGrid.Font")));
			this.m_arrayDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.m_arrayDataGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_arrayDataGrid.ImeMode")));
			this.m_arrayDataGrid.Location = ((System.Drawing.Point)(resources.GetObject("m_arrayDataGrid.Location")));
			this.m_arrayDataGrid.Name = "m_arrayDataGrid";
			this.m_arrayDataGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_arrayDataGrid.RightToLeft")));
			this.m_arrayDataGrid.Size = ((System.Drawing.Size)(resources.GetObject("m_arrayDataGrid.Size")));
			this.m_arrayDataGrid.TabIndex = ((int)(resources.GetObject("m_arrayDataGrid.TabIndex")));
			this.m_arrayDataGrid.Visible = ((bool)(resources.GetObject("m_arrayDataGrid.Visible")));
			// 
			// m_rowsLabel
			// 
			this.m_rowsLabel.AccessibleDescription = resources.GetString("m_rowsLabel.AccessibleDescription");
			this.m_rowsLabel.AccessibleName = resources.GetString("m_rowsLabel.AccessibleName");
			this.m_rowsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_rowsLabel.Anchor")));
			this.m_rowsLabel.AutoSize = ((bool)(resources.GetObject("m_rowsLabel.AutoSize")));
			this.m_rowsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_rowsLabel.Dock")));
			this.m_rowsLabel.Enabled = ((bool)(resources.GetObject("m_rowsLabel.Enabled")));
			this.m_rowsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_rowsLabel.Font")));
			this.m_rowsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_rowsLabel.Image")));
			this.m_rowsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rowsLabel.ImageAlign")));
			this.m_rowsLabel.ImageIndex = ((int)(resources.GetObject("m_rowsLabel.ImageIndex")));
			this.m_rowsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_rowsLabel.ImeMode")));
			this.m_rowsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_rowsLabel.Location")));
			this.m_rowsLabel.Name = "m_rowsLabel";
			this.m_rowsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_rowsLabel.RightToLeft")));
			this.m_rowsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_rowsLabel.Size")));
			this.m_rowsLabel.TabIndex = ((int)(resources.GetObject("m_rowsLabel.TabIndex")));
			this.m_rowsLabel.Text = resources.GetString("m_rowsLabel.Text");
			this.m_rowsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_rowsLabel.TextAlign")));
			this.m_rowsLabel.Visible = ((bool)(resources.GetObject("m_rowsLabel.Visible")));
			// 
			// m_columnsLabel
			// 
			this.m_columnsLabel.AccessibleDescription = resources.GetString("m_columnsLabel.AccessibleDescription");
			this.m_columnsLabel.AccessibleName = resources.GetString("m_columnsLabel.AccessibleName");
			this.m_columnsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_columnsLabel.Anchor")));
			this.m_columnsLabel.AutoSize = ((bool)(resources.GetObject("m_columnsLabel.AutoSize")));
			this.m_columnsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_columnsLabel.Dock")));
			this.m_columnsLabel.Enabled = ((bool)(resources.GetObject("m_columnsLabel.Enabled")));
			this.m_columnsLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_columnsLabel.Font")));
			this.m_columnsLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_columnsLabel.Image")));
			this.m_columnsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_columnsLabel.ImageAlign")));
			this.m_columnsLabel.ImageIndex = ((int)(resources.GetObject("m_columnsLabel.ImageIndex")));
			this.m_columnsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_columnsLabel.ImeMode")));
			this.m_columnsLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_columnsLabel.Location")));
			this.m_columnsLabel.Name = "m_columnsLabel";
			this.m_columnsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_columnsLabel.RightToLeft")));
			this.m_columnsLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_columnsLabel.Size")));
			this.m_columnsLabel.TabIndex = ((int)(resources.GetObject("m_columnsLabel.TabIndex")));
			this.m_columnsLabel.Text = resources.GetString("m_columnsLabel.Text");
			this.m_columnsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_columnsLabel.TextAlign")));
			this.m_columnsLabel.Visible = ((bool)(resources.GetObject("m_columnsLabel.Visible")));
			// 
			// m_rowsNumericUpDown
			// 
			this.m_rowsNumericUpDown.AccessibleDescription = resources.GetString("m_rowsNumericUpDown.AccessibleDescription");
			this.m_rowsNumericUpDown.AccessibleName = resources.GetString("m_rowsNumericUpDown.AccessibleName");
			this.m_rowsNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_rowsNumericUpDown.Anchor")));
			this.m_rowsNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_rowsNumericUpDown.Dock")));
			this.m_rowsNumericUpDown.Enabled = ((bool)(resources.GetObject("m_rowsNumericUpDown.Enabled")));
			this.m_rowsNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("m_rowsNumericUpDown.Font")));
			this.m_rowsNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_rowsNumericUpDown.ImeMode")));
			this.m_rowsNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("m_rowsNumericUpDown.Location")));
			this.m_rowsNumericUpDown.Name = "m_rowsNumericUpDown";
			this.m_rowsNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_rowsNumericUpDown.RightToLeft")));
			this.m_rowsNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("m_rowsNumericUpDown.Size")));
			this.m_rowsNumericUpDown.TabIndex = ((int)(resources.GetObject("m_rowsNumericUpDown.TabIndex")));
			this.m_rowsNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_rowsNumericUpDown.TextAlign")));
			this.m_rowsNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("m_rowsNumericUpDown.ThousandsSeparator")));
			this.m_rowsNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_rowsNumericUpDown.UpDownAlign")));
			this.m_rowsNumericUpDown.Visible = ((bool)(resources.GetObject("m_rowsNumericUpDown.Visible")));
			this.m_rowsNumericUpDown.ValueChanged += new System.EventHandler(this.m_rowsNumericUpDown_ValueChanged);
			this.m_rowsNumericUpDown.Leave += new System.EventHandler(this.m_rowsNumericUpDown_Leave);
			// 
			// m_columnsNumericUpDown
			// 
			this.m_columnsNumericUpDown.AccessibleDescription = resources.GetString("m_columnsNumericUpDown.AccessibleDescription");
			this.m_columnsNumericUpDown.AccessibleName = resources.GetString("m_columnsNumericUpDown.AccessibleName");
			this.m_columnsNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_columnsNumericUpDown.Anchor")));
			this.m_columnsNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_columnsNumericUpDown.Dock")));
			this.m_columnsNumericUpDown.Enabled = ((bool)(resources.GetObject("m_columnsNumericUpDown.Enabled")));
			this.m_columnsNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("m_columnsNumericUpDown.Font")));
			this.m_columnsNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_columnsNumericUpDown.ImeMode")));
			this.m_columnsNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("m_columnsNumericUpDown.Location")));
			this.m_columnsNumericUpDown.Name = "m_columnsNumericUpDown";
			this.m_columnsNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_columnsNumericUpDown.RightToLeft")));
			this.m_columnsNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("m_columnsNumericUpDown.Size")));
			this.m_columnsNumericUpDown.TabIndex = ((int)(resources.GetObject("m_columnsNumericUpDown.TabIndex")));
			this.m_columnsNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_columnsNumericUpDown.TextAlign")));
			this.m_columnsNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("m_columnsNumericUpDown.ThousandsSeparator")));
			this.m_columnsNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_columnsNumericUpDown.UpDownAlign")));
			this.m_columnsNumericUpDown.Visible = ((bool)(resources.GetObject("m_columnsNumericUpDown.Visible")));
			this.m_columnsNumericUpDown.ValueChanged += new System.EventHandler(this.m_columnsNumericUpDown_ValueChanged);
			this.m_columnsNumericUpDown.Leave += new System.EventHandler(this.m_columnsNumericUpDown_Leave);
			// 
			// m_copyButton
			// 
			this.m_copyButton.AccessibleDescription = resources.GetString("m_copyButton.AccessibleDescription");
			this.m_copyButton.AccessibleName = resources.GetString("m_copyButton.AccessibleName");
			this.m_copyButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_copyButton.Anchor")));
			this.m_copyButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_copyButton.BackgroundImage")));
			this.m_copyButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_copyButton.Dock")));
			this.m_copyButton.Enabled = ((bool)(resources.GetObject("m_copyButton.Enabled")));
			this.m_copyButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_copyButton.FlatStyle")));
			this.m_copyButton.Font = ((System.Drawing.Font)(resources.GetObject("m_copyButton.Font")));
			this.m_copyButton.Image = ((System.Drawing.Image)(resources.GetObject("m_copyButton.Image")));
			this.m_copyButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_copyButton.ImageAlign")));
			this.m_copyButton.ImageIndex = ((int)(resources.GetObject("m_copyButton.ImageIndex")));
			this.m_copyButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_copyButton.ImeMode")));
			this.m_copyButton.Location = ((System.Drawing.Point)(resources.GetObject("m_copyButton.Location")));
			this.m_copyButton.Name = "m_copyButton";
			this.m_copyButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_copyButton.RightToLeft")));
			this.m_copyButton.Size = ((System.Drawing.Size)(resources.GetObject("m_copyButton.Size")));
			this.m_copyButton.TabIndex = ((int)(resources.GetObject("m_copyButton.TabIndex")));
			this.m_copyButton.Text = resources.GetString("m_copyButton.Text");
			this.m_copyButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_copyButton.TextAlign")));
			this.m_copyButton.Visible = ((bool)(resources.GetObject("m_copyButton.Visible")));
			this.m_copyButton.Click += new System.EventHandler(this.m_copyButton_Click);
			// 
			// m_pasteButton
			// 
			this.m_pasteButton.AccessibleDescription = resources.GetString("m_pasteButton.AccessibleDescription");
			this.m_pasteButton.AccessibleName = resources.GetString("m_pasteButton.AccessibleName");
			this.m_pasteButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_pasteButton.Anchor")));
			this.m_pasteButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_pasteButton.BackgroundImage")));
			this.m_pasteButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_pasteButton.Dock")));
			this.m_pasteButton.Enabled = ((bool)(resources.GetObject("m_pasteButton.Enabled")));
			this.m_pasteButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_pasteButton.FlatStyle")));
			this.m_pasteButton.Font = ((System.Drawing.Font)(resources.GetObject("m_pasteButton.Font")));
			this.m_pasteButton.Image = ((System.Drawing.Image)(resources.GetObject("m_pasteButton.Image")));
			this.m_pasteButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_pasteButton.ImageAlign")));
			this.m_pasteButton.ImageIndex = ((int)(resources.GetObject("m_pasteButton.ImageIndex")));
			this.m_pasteButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_pasteButton.ImeMode")));
			this.m_pasteButton.Location = ((System.Drawing.Point)(resources.GetObject("m_pasteButton.Location")));
			this.m_pasteButton.Name = "m_pasteButton";
			this.m_pasteButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_pasteButton.RightToLeft")));
			this.m_pasteButton.Size = ((System.Drawing.Size)(resources.GetObject("m_pasteButton.Size")));
			this.m_pasteButton.TabIndex = ((int)(resources.GetObject("m_pasteButton.TabIndex")));
			this.m_pasteButton.Text = resources.GetString("m_pasteButton.Text");
			this.m_pasteButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_pasteButton.TextAlign")));
			this.m_pasteButton.Visible = ((bool)(resources.GetObject("m_pasteButton.Visible")));
			this.m_pasteButton.Click += new System.EventHandler(this.m_pasteButton_Click);
			// 
			// ArrayDialog
			// 
			this.AcceptButton = this.m_okayButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.m_pasteButton);
			this.Controls.Add(this.m_copyButton);
			this.Controls.Add(this.m_columnsNumericUpDown);
			this.Controls.Add(this.m_rowsNumericUpDown);
			this.Controls.Add(this.m_arrayDataGrid);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_okayButton);
			this.Controls.Add(this.m_columnsLabel);
			this.Controls.Add(this.m_rowsLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ArrayDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			((System.ComponentModel.ISupportInitialize)(this.m_arrayDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_rowsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_columnsNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Initializes the data source with a one or two dimentional array of a given element type.
		/// </summary>
		/// <param name="arrayType">an array type</param>
		/// <returns>Returns true if the array was successfully created.</returns>
		public bool SetArraySourceByType(System.Type arrayType) 
		{
			// return false if the given type is invalid
			if ((arrayType == null) || (!arrayType.IsSubclassOf(typeof(Array)))) 
			{
				return false;
			}

			return SetArraySourceByShape(arrayType.GetElementType(), arrayType.GetArrayRank());
		}

		/// <summary>
		/// Initializes the ArraySource to a one or two dimentional array of a given element type.
		/// </summary>
		/// <param name="elementType">the type of data contained in the array</param>
		/// <param name="rank">the number of dimentions in the array.</param>
		/// <returns>Returns true if the array was successfully created.</returns>
		public bool SetArraySourceByShape(System.Type elementType, int rank) 
		{
			//	If we're preserving the current array size, get that info now
			//	If we're not, set the row and column count to defaults
			//	Then create the array based on type and rank
			return SetArraySourceShape(elementType, rank, 2, 2);
		}

		/// <summary>
		/// Gets whether or not the given array may be edited with this dialog.
		/// </summary>
		public static bool CanEdit(object array) 
		{
			// Any null array cannot be edited
			if (array == null) 
			{
				return false;
			}

			return CanEdit(array.GetType());
		}
		
		/// <summary>
		/// Gets whether or not arrays of the given type may be edited with this dialog.
		/// </summary>
		public static bool CanEdit(System.Type type) 
		{
			// An editable type must be an array type, serializable, of rank 1 or 2, with an
			// element type that converts to and from string.
			if (type == null)
				return false;

			// The type must be an Array subtype
			if (!type.IsSubclassOf(typeof(Array)))
				return false;

			// The type must be serializable
			if (!type.IsSerializable)
				return false;

			// Only arrays of rank 1 or 2 are allowed
			if (type.GetArrayRank() > 2)
				return false;

			// The element type must have a type converter parsable as a string
			System.Type elementType = type.GetElementType();
			if (elementType == null)
				return false;

			System.ComponentModel.TypeConverter converter =
				System.ComponentModel.TypeDescriptor.GetConverter(elementType);
			// Both conversion directions are needed, because paste parses strings and the grid and
			// copy display values as text.
			if (converter != null)
				if (converter.CanConvertFrom(typeof(string)) &&
					converter.CanConvertTo(typeof(string)))
					return true;

			// If not, we cannot edit the type.
			return false;
		}

		private bool SetArraySourceShape(System.Type elementType, int rank, int rows, int columns) 
		{
			Array newArray = null;

			if (elementType == null) 
			{
				return false;
			}

			// Since we're returning false in shape mismatches if FixedSize,
			// we can't shape the table based on data from the ArraySource.
            // However, we need to preserve the lower bounds of the array.
			int rowsLowerBound = 0;
			int columnsLowerBound = 0;
			// In fixed-size mode, the requested rank and size are replaced by those of the current
			// array, keeping its lower bounds.
			if (FixedSize) 
			{
				Array sourceArray = m_arraySource as Array;
				if (sourceArray == null) 
				{
					return false;
				}
				rank = sourceArray.Rank;
				rowsLowerBound = sourceArray.GetLowerBound(0);
				rows = sourceArray.GetUpperBound(0) - rowsLowerBound + 1;
				if (rank > 1) 
				{
					columnsLowerBound = sourceArray.GetLowerBound(1);
					columns = sourceArray.GetUpperBound(1) - columnsLowerBound + 1;
				}
			}

			int[] dimensions = new int[rank];
			int[] indices = new int[rank];
			if (rank >= 1) 
			{
				dimensions[0] = rows;
				indices[0] = rowsLowerBound;
			}
			if (rank == 2) 
			{
				dimensions[1] = columns;
				indices[1] = columnsLowerBound;
			}
			// The lower bounds are passed here so that a reshaped fixed-size array keeps its
			// original index origin.
			newArray = Array.CreateInstance(elementType, dimensions, indices);

			// The new array goes through the ArraySource setter, which rebuilds the view and the
			// spinners.
			if (CanEdit(newArray)) 
			{
				InitializeArray(newArray);
				ArraySource = newArray;
				return (ArraySource != null);
			}
			
			return false;
		}

		/// <summary>
		/// Clears the array of any data it may have previously contained
		/// </summary>
		/// <param name="array">an initialized array of any known type</param>
		private void InitializeArray(object array) 
		{
			Array ar = array as Array;
			if (ar == null)
				return;

			System.Type elementType = array.GetType().GetElementType();
			// Initialize does not fill reference types, so string elements are set to empty
			// strings rather than left null.
			if (elementType == typeof(string)) 
			{
				// set single dimension arrays of strings to empty strings
				if (ar.Rank == 1) 
				{
					for (int i = ar.GetLowerBound(0); i <= ar.GetUpperBound(0); i++) 
					{
						ar.SetValue(String.Empty, i);
					}
				}
				// set dual dimension arrays of strings to empty strings
				if (ar.Rank == 2) 
				{
					for (int row = ar.GetLowerBound(0); row <= ar.GetUpperBound(0); row++) 
					{
						for (int col = ar.GetLowerBound(1); col <= ar.GetUpperBound(1); col++) 
						{
							ar.SetValue(String.Empty, row, col);
						}
					}
				}
			} 
			else 
			{
				// Default to system initialization for all non-string types
				ar.Initialize();
			}
		}

		/// <summary>
		/// Takes the current datasource array and converts it into a DataView
		/// for the array dialog to display.
		/// </summary>
		private void BuildArrayView()
		{
			// clean up any previous data
			DisposeCleanup();
			if (!CanEdit(m_arraySource))
				return;

			Array array = (Array)m_arraySource;

			// Arrays with non-zero lower bounds must be fixed size.
			for (int i = 0; i < array.Rank; i++)
			{
				// RedimensionArray and paste-driven reshaping build zero-based arrays, so an array
				// with any non-zero lower bound is locked to its current size instead.
				if (array.GetLowerBound(i) != 0)
				{
					FixedSize = true;
				}
			}

			m_arrayTable = new DataTable("ArrayView");
			m_arrayTable.RowChanged += new DataRowChangeEventHandler(m_arrayTable_RowChanged);

			//create a view table with the array indecies as the first table column
			if (array.Rank == 1)
			{
				System.Type arrayType = m_arraySource.GetType();
				m_elementType = arrayType.GetElementType();
				if (m_elementType == null)
				{
					object element = array.GetValue(array.GetLowerBound(0));
					if (element != null) 
					{
						m_elementType = element.GetType();
					}
				}
				
				// set up index in first column and readonly
				DataColumn newColumn = new DataColumn("Index", typeof(int));
				newColumn.ReadOnly = true;
				m_arrayTable.Columns.Add(newColumn); 

				//add columns for values
				newColumn = new DataColumn("Value", m_elementType);
				m_arrayTable.Columns.Add(newColumn);

				//create rows and fill them with corresponding array values
				for (int i = array.GetLowerBound(0); i <= array.GetUpperBound(0); i++)
				{
					DataRow row = m_arrayTable.NewRow();
					
					// The first column holds the real array index, not the table row number.
					row[0] = i;
					row[1] = array.GetValue(i);
					m_arrayTable.Rows.Add(row);
				}
			}

			if (array.Rank == 2)
			{
				System.Type arrayType = m_arraySource.GetType();
				m_elementType = arrayType.GetElementType();
				if (m_elementType == null) 
				{
					object element = array.GetValue(array.GetLowerBound(0), array.GetLowerBound(1));
					if (element != null) 
					{
						m_elementType = element.GetType();
					}
				}
				
				// set up index in first column and readonly
				DataColumn newColumn = new DataColumn("Indices", typeof(int));
				newColumn.ReadOnly = true;
				m_arrayTable.Columns.Add(newColumn);

				//add columns for values
				for (int col = array.GetLowerBound(1); col <= array.GetUpperBound(1); col++) 
				{
					// Column names are the array's own column indices, so the grid headers show
					// the real indices even when they do not start at 0.
					newColumn = new DataColumn(col.ToString(), m_elementType);
					m_arrayTable.Columns.Add(newColumn);
				}

				//create rows and fill them with corresponding array values
				for (int row = array.GetLowerBound(0); row <= array.GetUpperBound(0); row++) 
				{
					DataRow dataRow = m_arrayTable.NewRow();
					dataRow[0] = row;
					for (int col = array.GetLowerBound(1); col <= array.GetUpperBound(1); col++)
					{
						// This maps an array column to a table column after the index column. For
						// example, with a column lower bound of 3, array column 3 goes to table
						// column 1 and column 4 to table column 2.
						int columnInTable = col - array.GetLowerBound(1) + 1;
						dataRow[columnInTable] = array.GetValue(row, col);
					}

					m_arrayTable.Rows.Add(dataRow);
				}
			}
			
			m_arrayView = m_arrayTable.DefaultView;
			// Rows can only be added or removed through the rows spinner, which rebuilds the
			// array. The table never has more rows than the array.
			m_arrayView.AllowNew	= false;
			m_arrayView.AllowDelete = false;
		}

		private void m_arrayTable_RowChanged(object sender, System.Data.DataRowChangeEventArgs e) 
		{
			// this is too frequent to actually change the array.
			// Just flag that it has been changed and we'll update the 
			// master array at the appropriate times.

			m_tableChanged = true;
		}


		/// <summary>
		/// Update the array with the data from the array dialog
		/// </summary>
		private void UpdateArraySource()
		{
			if (!m_tableChanged)
				return;

			// The flag is cleared before writing, so an early return below still counts the table
			// as synchronized.
			m_tableChanged = false;

			System.Array tempArray = m_arraySource as System.Array;
			if (tempArray == null)
				return;

			object o = null;
			if (tempArray.Rank == 1)
			{
				for (int index = 0; index < m_arrayTable.Rows.Count; index++)
				{
					// Table rows are zero-based and array indices start at the lower bound. For
					// example, with a lower bound of 2, table row 0 goes to array index 2.
					int arrayIndex = index + tempArray.GetLowerBound(0);
					o = m_arrayTable.Rows[index][1];
					// Check to see if an empty string was entered for a string
					// type.  Since string types don't natively allow for empty
					// strings and will convert them to nothing on the way in,
					// we want to make sure a datum was in fact empty so we can
					// grab it out on the way out.
					if (o is System.DBNull && m_elementType == typeof(string)) 
					{
						o = String.Empty;
					}
					// A cell of any other type left as DBNull is skipped, so the array keeps its
					// previous value there.
					if (!(o is System.DBNull))
					{
						tempArray.SetValue(o, arrayIndex);
					}
				}
			}
			if (tempArray.Rank == 2)
			{ 
				for (int row = 0; row < m_arrayTable.Rows.Count; row++)
				{
					DataRow dataRow = m_arrayTable.Rows[row];
					int arrayRow = row + tempArray.GetLowerBound(0);
					for (int col = 1; col < m_arrayTable.Columns.Count; col++ )
					{
						// Table column 1 is the first value column, because column 0 holds the row
						// index.
						int arrayColumn = col - 1 + tempArray.GetLowerBound(1);
						o = dataRow[col];
						// Check to see if an empty string was entered for a string
						// type.  Since string types don't natively allow for empty
						// strings and will convert them to nothing on the way in,
						// we want to make sure a datum was in fact empty so we can
						// grab it out on the way out.
						if (o is System.DBNull && m_elementType == typeof(string)) 
						{
							o = String.Empty;
						}
						if (!(o is System.DBNull))
						{
							tempArray.SetValue(o, arrayRow, arrayColumn);
						}
					}
				}
			}
		}


		/// <summary>
		/// Releases the resources associated with the current dataview and datatable
		/// </summary>
		private void DisposeCleanup()
		{
			if (m_arrayTable != null)
			{
				m_arrayTable.Dispose();
				m_arrayTable = null;
			}

			if (m_arrayView != null)
			{
				m_arrayView.Dispose();
				m_arrayView = null;
			}
		}

		/// <summary>
		/// Updates the enabled state of the various buttons based on
		/// the current state of the form.
		/// </summary>
		private void UpdateEnables()
		{
			m_arrayDataGrid.ReadOnly = ReadOnly;
			m_rowsNumericUpDown.Enabled = !ReadOnly && !FixedSize;
			// Copy is enabled only for a non-empty array.
			m_copyButton.Enabled = (m_arraySource is Array) && (((Array)m_arraySource).Length > 0);
			// The clipboard is checked only when UpdateEnables runs, not whenever its contents
			// change.
			m_pasteButton.Enabled = !ReadOnly && IsClipboardArrayData();
			// The column count can be changed only for two-dimensional arrays, since rank is never
			// changed by resizing.
			m_columnsNumericUpDown.Enabled = !ReadOnly && !FixedSize && (m_arraySource is Array) && (((Array)m_arraySource).Rank > 1);
		}

		/// <summary>
		/// Resize the array in memory and update the dataview to reflect the changes
		/// </summary>
		private void RedimensionArray()
		{
			// The setter changes the spinner values while loading. Without this return, each
			// change would resize the array in the middle of a rebuild.
			if (m_loadingView)
				return;

			int iNewRows		= (int)m_rowsNumericUpDown.Value;
			int iNewColumns		= (int)m_columnsNumericUpDown.Value;
			Array arrayOld		= m_arraySource as Array;
			// arrayOld may be null, so its lengths are read only when it is set.
			int iOldRows		= (arrayOld != null) ? arrayOld.GetUpperBound(0) - arrayOld.GetLowerBound(0) + 1 : 0;		// Will be +1 since it's an index, but we need a dimension length.
			int iOldColumns		= 0;
			if (arrayOld != null && arrayOld.Rank > 1)
				iOldColumns	= arrayOld.GetUpperBound(1) - arrayOld.GetLowerBound(1) + 1;		// Will be +1 since it's an index, but we need a dimension length.
			Array tempArray		= null;

			//check to see if dimensions have changed; if not return;
			if (arrayOld != null && iNewRows == iOldRows && arrayOld.Rank > 1 && iNewColumns == iOldColumns)
				return;
			
			//make sure the new array type will match the data type
			if (m_elementType == null)
				return;

			//save any changes made to the array
			UpdateArraySource();

			// Zero rows gives an empty array of the same rank instead of a resize.
			if (iNewRows > 0)
			{
				// A non-zero column count means rank 2, and zero means rank 1. This matches how
				// the ArraySource setter fills the spinners.
				if (iNewColumns > 0)
				{
					// A resize that would change the array's rank is refused.
					if (arrayOld != null && arrayOld.Rank != 2 )
					{
						return;
					}
					
					try
					{
						tempArray = Array.CreateInstance(m_elementType, iNewRows, iNewColumns);
					} 
					catch (System.Exception e) 
					{
						MessageBox.Show(this, "Resize failed: " + e.Message, "Resize Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						// On failure, the spinners go back to the old size so they still match the
						// array that was kept.
						m_rowsNumericUpDown.Value		= iOldRows;
						m_columnsNumericUpDown.Value	= iOldColumns;
						return;
					}
					InitializeArray(tempArray);
					
					if(arrayOld != null)
					{
						for (int iRow = arrayOld.GetLowerBound(0); iRow <= arrayOld.GetUpperBound(0); iRow++)
						{
							for (int iColumn = arrayOld.GetLowerBound(1); iColumn <= arrayOld.GetUpperBound(1); iColumn++)
							{
								// Only the overlapping region is copied. Cells that are new in a
								// larger array keep their values from InitializeArray.
								if (iRow <= tempArray.GetUpperBound(0) && iColumn <= tempArray.GetUpperBound(1))
								{
									tempArray.SetValue(arrayOld.GetValue(iRow, iColumn), iRow, iColumn);
								}
							}
						}
					}
				}
				// And now for the rank == 1 case
				else 
				{
					if (arrayOld != null && arrayOld.Rank > 1)
					{
						return;
					}
					try
					{
						tempArray = Array.CreateInstance(m_elementType, iNewRows);
					} 
					catch (System.Exception e) 
					{
						MessageBox.Show(this, "Resize failed: " + e.Message, "Resize Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						m_rowsNumericUpDown.Value		= iOldRows;
						return;
					}
					InitializeArray(tempArray);

					if(arrayOld != null)
					{
						for (int iRow = arrayOld.GetLowerBound(0); iRow <= arrayOld.GetUpperBound(0); iRow++)
						{
							if (iRow <= tempArray.GetUpperBound(0))
							{
								tempArray.SetValue(arrayOld.GetValue(iRow), iRow);
							}
						}
					}
				}

				// The field is assigned directly rather than through ArraySource, so the spinner
				// values the user just chose are left untouched.
				m_arraySource = tempArray;
			}
			else								//if no longer valid dimensions
			{
				//init the array with 0 rows
				if (arrayOld != null && arrayOld.Rank == 2)
				{
					m_arraySource = Array.CreateInstance(m_elementType, 0, 0);
				}
				else
				{
					m_arraySource = Array.CreateInstance(m_elementType, 0);
				}
			}
			
			// rebuild the view from the new array
			BuildArrayView();
			m_arrayDataGrid.DataSource = m_arrayView;
		}

		/// <summary>
		/// Checks to see if there is array data on the clipboard
		/// </summary>
		private bool IsClipboardArrayData() 
		{
			// Clipboard operations can fail for any number of reasons.
			// Should just return false if they do.
			try 
			{
				IDataObject iData = Clipboard.GetDataObject();
				if (iData != null) 
				{
					return iData.GetDataPresent(DataFormats.Text,true);
				}
			}
			catch 
			{}
			
			return false;
		}

		/// <summary>
		/// Copy the clipboard data into the array. 
		/// </summary>
		private void CopyClipboardToArray()
		{
			IDataObject iData = null;
			try
			{
				iData = (IDataObject)Clipboard.GetDataObject();
			}
			catch (Exception) 
			{
				return;
			}

			//making sure there is a valid type of text in the clipboard
			if (iData == null || !iData.GetDataPresent(DataFormats.Text, true))
				return;

			//making sure that the elements have the ability to be converted
			//from string into the appropriate array type
			string clipBoard = iData.GetData(DataFormats.Text, true) as string;

			// Splitting on '\r' alone leaves a leading '\n' on each following line. For example,
			// "1\t2\r\n3\t4\r\n" gives "1\t2", "\n3\t4" and "\n". The trim with delim removes
			// these later.
			string [] lines = clipBoard.Split( new char [] { '\r' } );

			//make sure we have some data in the clipboard to copy
			if (lines == null || lines.Length == 0)
			{
				return;
			}
			
			// Compute 2-d size of data on the clipboard
			int cbHeight	= lines.Length;
			// The lone "\n" after the last line break is not counted as a data row. For example,
			// the three pieces above give a height of 2.
			if (lines[cbHeight-1] == "\n")
			{
				cbHeight--;
			}
			int cbWidth		= 0;
			foreach(string line in lines)
			{
				string[] columns = line.Split(new char[] { '\t' });
				if (columns != null && columns.Length > cbWidth)
					cbWidth = columns.Length;
			}

			// Don't let us paste empty into an existing array
			if (cbHeight == 0 && cbWidth == 0)
				return;

			// Compute size of the array
			Array array = m_arraySource as Array;
			int arrayHeight = 0;
			// A one-dimensional array counts as width 1, which is what a single-column paste
			// measures.
			int arrayWidth	= 1;
			if (array != null)
			{
				if (array.Rank > 0)
					arrayHeight		= array.GetUpperBound(0) - array.GetLowerBound(0) + 1;
				if (array.Rank == 2)
					arrayWidth		= array.GetUpperBound(1) - array.GetLowerBound(1) + 1;
			}

			// If we are in fixed size mode, only paste clipboard data that has the right 
			// dimentions for this array. Reject the operation if it doesn't.
			if (FixedSize)
				if (arrayHeight != cbHeight || arrayWidth != cbWidth)
					return;

			// SetArrayShape will fail if this isn't true (i.e. most generic structs).
			if (m_elementType == null)
				return;

			System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(m_elementType);
			if (converter == null)
				return;

			// SetArrayShape will fail if this is not 1 or 2
			int rank = 1;
			// A single column of clipboard data becomes a one-dimensional array, and anything
			// wider becomes two-dimensional.
			if (cbWidth > 1)
				rank = 2;

			// This is kept so that a conversion failure below can put the previous array back.
			object oldArraySource = m_arraySource;
			try
			{
				// If the type is valid, create the array and put one element in it.
				if (SetArraySourceShape(m_elementType, rank, cbHeight, cbWidth))
				{
					// Convert the clipboard text into data, filling the array.
					array = m_arraySource as Array;
					if (array == null)
						return;

					// Spaces are trimmed as well as line-break characters, so surrounding spaces
					// in a cell never reach the converter.
					char [] delim = new char[] {' ', '\t', '\r', '\n'};
					int rowBase = array.GetLowerBound(0);
					for(int i = 0; i < cbHeight; i++)
					{
						if (rank == 1)
						{
							string s = lines[i].Trim(delim);
							// result will be enter into the appropriate array cell
							object result = converter.ConvertFromString(s);
							array.SetValue(result, i + array.GetLowerBound(0));

						}
						else if (rank == 2)
						{
							int columnBase = array.GetLowerBound(1);
							string[] columns = lines[i].Split(new char[] { '\t' });
							// Lines narrower than cbWidth leave their remaining cells with the
							// values set by InitializeArray.
							for (int j = 0; j < columns.Length; j++)
							{
								string s = columns[j];
								s = s.Trim(delim);
								object result = converter.ConvertFromString(s);
								array.SetValue(result, i + rowBase, j + columnBase);
							}
						}
					}

					// update the array dialog to view the new data
					BuildArrayView();
					m_arrayDataGrid.DataSource = m_arrayView;
				}
			}
			catch(System.Exception e)
			{
				MessageBox.Show(e.Message, "Copy Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				ArraySource = oldArraySource;
				return;
			}
		}
		
		/// <summary>
		/// Copy the array to the clipboard as text 
		/// </summary>
		private void CopyArrayToClipboard()
		{
			// Pending grid edits are written to the array first, so the copy reflects what the
			// user sees.
			UpdateArraySource();
			Array array = m_arraySource as Array;
			if (array == null)
				return;

			// for single dimension
			StringBuilder buffer = new StringBuilder();
			if (array.Rank == 1)
			{
				for (int row = array.GetLowerBound(0); row <= array.GetUpperBound(0); row++)
				{
					// Rows end with "\r\n", which matches the '\r' split and '\n' trimming used by
					// paste, so a copied array can be pasted back.
					buffer.Append(array.GetValue(row));
					buffer.Append("\r\n");
				}
			}
			else if (array.Rank == 2)
			{
				// two dimensions
				for (int row = array.GetLowerBound(0); row <= array.GetUpperBound(0); row++)
				{
					string tab = String.Empty;
					for (int col = array.GetLowerBound(1); col <= array.GetUpperBound(1); col++)
					{
						// A tab is written before every value except the first in each row, so no
						// line ends with a trailing tab.
						if (tab != String.Empty)
						{
							buffer.Append(tab);
						}
						tab = "\t";
						buffer.Append(array.GetValue(row, col));
					}
					buffer.Append("\r\n");
				}
			}

			DataObject data = new DataObject(DataFormats.Text, buffer.ToString());
			Clipboard.SetDataObject(data);
		}

		// When the cell values are updated and the row changes, 
		// any changes should be committed to the array
		// Otherwise if the array dialog is resized or closed while
		// editing one of the array elements, the the array is lost
		private void m_okayButton_Click(object sender, System.EventArgs e)
		{
			// Changes to the cell text will not be performed until it loses focus,
			// so make the okay button grab focus to make sure it happens.
			m_okayButton.Focus();

			UpdateArraySource();
			// The result is set only after the array has been updated from the grid.
			DialogResult = DialogResult.OK;

			// Either DataView isn't killed by this dialog's destruction
			// or the DataTable still calls update events in the destructor. 
			// Either way, crash unless we do this before closing the dialog.
			DisposeCleanup(); 
			this.Close();
		}

		private void m_cancelButton_Click(object sender, System.EventArgs e)
		{
			// The grid is detached before the table and view are disposed, as in the ArraySource
			// setter.
			m_arrayDataGrid.DataSource = null;
			DisposeCleanup(); 
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void m_rowsNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			RedimensionArray();
		}

		private void m_columnsNumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			RedimensionArray();
		}

		private void m_copyButton_Click(object sender, System.EventArgs e)
		{
			CopyArrayToClipboard();
		}

		private void m_pasteButton_Click(object sender, System.EventArgs e)
		{
			CopyClipboardToArray();
		}

		private void m_columnsNumericUpDown_Leave(object sender, System.EventArgs e)
		{
			// Not sure why this is necessary.  It appears that the value change event
			// is triggered when the form is closed, but the underlying up/down control
			// still has old data from before it was modified.
			RedimensionArray();
		}

		/// <summary>
		/// Leaving the spinner runs the same resize. If the size has not changed, it returns early.
		/// </summary>
		private void m_rowsNumericUpDown_Leave(object sender, System.EventArgs e)
		{
			// Not sure why this is necessary.  It appears that the value change event
			// is triggered when the form is closed, but the underlying up/down control
			// still has old data from before it was modified.
			RedimensionArray();
		}
	}
}
