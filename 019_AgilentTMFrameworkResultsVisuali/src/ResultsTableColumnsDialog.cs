/*
 * Runs a modal dialog in which the user moves entries between an available-fields list and a
 * visible-columns list, reorders the visible columns, and edits one column's properties. Both list
 * boxes are bound directly to the ArrayLists the caller passes in. Every add, remove and reorder
 * changes those lists in place and then refreshes the bound CurrencyManager so the boxes redraw.
 * Selecting an entry in either list sets which buttons are enabled and fills two read-only text
 * boxes with that entry's Name and Caption. After the dialog closes, Fields and SelectedColumn
 * read the results from that shared state.
 */
using Agilent.TMFramework.DataVisualization;
using Agilent.TMFramework.ResultsManagement;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsVisualization
{
    internal class ResultsTableColumnsDialog : Form
    {
        private const string c_extendedPropertyWidth = "Width";
        private ResultsTableViewer m_owner;
        /// <summary>
        /// The caller's list, held by reference and bound as the available list's DataSource. Add
        /// takes entries out of it, and Remove puts them back in name order.
        /// </summary>
        private ArrayList m_availableFields;
        /// <summary>
        /// The caller's list in column order, bound to the visible list box. Fields returns this
        /// same instance.
        /// </summary>
        private ArrayList m_visibleColumns;
        /// <summary>
        /// The form size captured right after InitializeComponent. OnLoad reapplies it together
        /// with m_width.
        /// </summary>
        private int m_height;
        private int m_width;
        private Label m_availableFieldsLabel;
        private ListBox m_availableFieldsList;
        private Button m_addButton;
        private Button m_removeButton;
        private Label m_visibleColumnsLabel;
        private ListBox m_visibleColumnsList;
        private Button m_moveUpButton;
        private Button m_moveDownButton;
        private Button m_propertiesButton;
        private Button m_okButton;
        private Button m_cancelButton;
        private TextBox m_fieldNameText;
        private TextBox m_columnNameText;
        private Label m_fieldNameLabel;
        private Label m_columnNameLabel;
        private Container components = null;

        /// <summary>
        /// The null checks run before InitializeComponent, so a bad argument throws before any
        /// control is built. DataSource can only be set afterwards because the list boxes exist
        /// only once InitializeComponent has run. DisplayMember "Name" shows each entry by its Name
        /// property.
        /// </summary>
        public ResultsTableColumnsDialog( ResultsTableViewer owner, ArrayList fieldsAvailable, ArrayList fieldsVisible )
        {
            if ( null == owner )
            {
                throw new ArgumentNullException( "owner" );
            }
            if ( null == fieldsAvailable )
            {
                throw new ArgumentNullException( "fieldsAvailable" );
            }
            if ( null == fieldsVisible )
            {
                throw new ArgumentNullException( "fieldsVisible" );
            }
            this.InitializeComponent();
            this.m_owner = owner;
            this.m_availableFields = fieldsAvailable;
            ( (ListControl)( this.m_availableFieldsList ) ).DataSource = fieldsAvailable;
            ( (ListControl)( this.m_availableFieldsList ) ).DisplayMember = "Name";
            this.m_visibleColumns = fieldsVisible;
            ( (ListControl)( this.m_visibleColumnsList ) ).DataSource = fieldsVisible;
            ( (ListControl)( this.m_visibleColumnsList ) ).DisplayMember = "Name";
            this.m_height = this.Height;
            this.m_width = this.Width;
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( null != this.components )
                {
                    this.components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Nearly every layout, text and accessibility value is read from this type's resource set.
        /// Code sets only the control names, the event wiring, the read-only and non-tab-stop text
        /// boxes, the Accept and Cancel buttons, and the fixed-dialog flags.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager( typeof( ResultsTableColumnsDialog ) );
            this.m_okButton = new Button();
            this.m_cancelButton = new Button();
            this.m_availableFieldsList = new ListBox();
            this.m_availableFieldsLabel = new Label();
            this.m_addButton = new Button();
            this.m_removeButton = new Button();
            this.m_visibleColumnsLabel = new Label();
            this.m_visibleColumnsList = new ListBox();
            this.m_moveUpButton = new Button();
            this.m_moveDownButton = new Button();
            this.m_propertiesButton = new Button();
            this.m_fieldNameText = new TextBox();
            this.m_columnNameText = new TextBox();
            this.m_fieldNameLabel = new Label();
            this.m_columnNameLabel = new Label();
            this.SuspendLayout();
            this.m_okButton.AccessibleDescription = resources.GetString( "m_okButton.AccessibleDescription" );
            this.m_okButton.AccessibleName = resources.GetString( "m_okButton.AccessibleName" );
            this.m_okButton.Anchor = (AnchorStyles)( resources.GetObject( "m_okButton.Anchor" ) );
            this.m_okButton.BackgroundImage = (Image)( resources.GetObject( "m_okButton.BackgroundImage" ) );
            this.m_okButton.Dock = (DockStyle)( resources.GetObject( "m_okButton.Dock" ) );
            this.m_okButton.Enabled = (bool)( resources.GetObject( "m_okButton.Enabled" ) );
            this.m_okButton.FlatStyle = (FlatStyle)( resources.GetObject( "m_okButton.FlatStyle" ) );
            this.m_okButton.Font = (Font)( resources.GetObject( "m_okButton.Font" ) );
            this.m_okButton.Image = (Image)( resources.GetObject( "m_okButton.Image" ) );
            this.m_okButton.ImageAlign = (ContentAlignment)( resources.GetObject( "m_okButton.ImageAlign" ) );
            this.m_okButton.ImageIndex = (int)( resources.GetObject( "m_okButton.ImageIndex" ) );
            this.m_okButton.ImeMode = (ImeMode)( resources.GetObject( "m_okButton.ImeMode" ) );
            this.m_okButton.Location = (Point)( resources.GetObject( "m_okButton.Location" ) );
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.RightToLeft = (RightToLeft)( resources.GetObject( "m_okButton.RightToLeft" ) );
            this.m_okButton.Size = (Size)( resources.GetObject( "m_okButton.Size" ) );
            this.m_okButton.TabIndex = (int)( resources.GetObject( "m_okButton.TabIndex" ) );
            this.m_okButton.Text = resources.GetString( "m_okButton.Text" );
            this.m_okButton.TextAlign = (ContentAlignment)( resources.GetObject( "m_okButton.TextAlign" ) );
            this.m_okButton.Visible = (bool)( resources.GetObject( "m_okButton.Visible" ) );
            this.m_okButton.Click += new EventHandler( this.Ok_Click );
            this.m_cancelButton.AccessibleDescription = resources.GetString( "m_cancelButton.AccessibleDescription" );
            this.m_cancelButton.AccessibleName = resources.GetString( "m_cancelButton.AccessibleName" );
            this.m_cancelButton.Anchor = (AnchorStyles)( resources.GetObject( "m_cancelButton.Anchor" ) );
            this.m_cancelButton.BackgroundImage = (Image)( resources.GetObject( "m_cancelButton.BackgroundImage" ) );
            this.m_cancelButton.DialogResult = DialogResult.Cancel;
            this.m_cancelButton.Dock = (DockStyle)( resources.GetObject( "m_cancelButton.Dock" ) );
            this.m_cancelButton.Enabled = (bool)( resources.GetObject( "m_cancelButton.Enabled" ) );
            this.m_cancelButton.FlatStyle = (FlatStyle)( resources.GetObject( "m_cancelButton.FlatStyle" ) );
            this.m_cancelButton.Font = (Font)( resources.GetObject( "m_cancelButton.Font" ) );
            this.m_cancelButton.Image = (Image)( resources.GetObject( "m_cancelButton.Image" ) );
            this.m_cancelButton.ImageAlign = (ContentAlignment)( resources.GetObject( "m_cancelButton.ImageAlign" ) );
            this.m_cancelButton.ImageIndex = (int)( resources.GetObject( "m_cancelButton.ImageIndex" ) );
            this.m_cancelButton.ImeMode = (ImeMode)( resources.GetObject( "m_cancelButton.ImeMode" ) );
            this.m_cancelButton.Location = (Point)( resources.GetObject( "m_cancelButton.Location" ) );
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.RightToLeft = (RightToLeft)( resources.GetObject( "m_cancelButton.RightToLeft" ) );
            this.m_cancelButton.Size = (Size)( resources.GetObject( "m_cancelButton.Size" ) );
            this.m_cancelButton.TabIndex = (int)( resources.GetObject( "m_cancelButton.TabIndex" ) );
            this.m_cancelButton.Text = resources.GetString( "m_cancelButton.Text" );
            this.m_cancelButton.TextAlign = (ContentAlignment)( resources.GetObject( "m_cancelButton.TextAlign" ) );
            this.m_cancelButton.Visible = (bool)( resources.GetObject( "m_cancelButton.Visible" ) );
            this.m_availableFieldsList.AccessibleDescription = resources.GetString( "m_availableFieldsList.AccessibleDescription" );
            this.m_availableFieldsList.AccessibleName = resources.GetString( "m_availableFieldsList.AccessibleName" );
            this.m_availableFieldsList.Anchor = (AnchorStyles)( resources.GetObject( "m_availableFieldsList.Anchor" ) );
            this.m_availableFieldsList.BackgroundImage = (Image)( resources.GetObject( "m_availableFieldsList.BackgroundImage" ) );
            this.m_availableFieldsList.ColumnWidth = (int)( resources.GetObject( "m_availableFieldsList.ColumnWidth" ) );
            this.m_availableFieldsList.Dock = (DockStyle)( resources.GetObject( "m_availableFieldsList.Dock" ) );
            this.m_availableFieldsList.Enabled = (bool)( resources.GetObject( "m_availableFieldsList.Enabled" ) );
            this.m_availableFieldsList.Font = (Font)( resources.GetObject( "m_availableFieldsList.Font" ) );
            this.m_availableFieldsList.HorizontalExtent = (int)( resources.GetObject( "m_availableFieldsList.HorizontalExtent" ) );
            this.m_availableFieldsList.HorizontalScrollbar = (bool)( resources.GetObject( "m_availableFieldsList.HorizontalScrollbar" ) );
            this.m_availableFieldsList.ImeMode = (ImeMode)( resources.GetObject( "m_availableFieldsList.ImeMode" ) );
            this.m_availableFieldsList.IntegralHeight = (bool)( resources.GetObject( "m_availableFieldsList.IntegralHeight" ) );
            this.m_availableFieldsList.ItemHeight = (int)( resources.GetObject( "m_availableFieldsList.ItemHeight" ) );
            this.m_availableFieldsList.Location = (Point)( resources.GetObject( "m_availableFieldsList.Location" ) );
            this.m_availableFieldsList.Name = "m_availableFieldsList";
            this.m_availableFieldsList.RightToLeft = (RightToLeft)( resources.GetObject( "m_availableFieldsList.RightToLeft" ) );
            this.m_availableFieldsList.ScrollAlwaysVisible = (bool)( resources.GetObject( "m_availableFieldsList.ScrollAlwaysVisible" ) );
            this.m_availableFieldsList.Size = (Size)( resources.GetObject( "m_availableFieldsList.Size" ) );
            this.m_availableFieldsList.TabIndex = (int)( resources.GetObject( "m_availableFieldsList.TabIndex" ) );
            this.m_availableFieldsList.Visible = (bool)( resources.GetObject( "m_availableFieldsList.Visible" ) );
            this.m_availableFieldsList.DoubleClick += new EventHandler( this.AvailableFieldsList_DoubleClick );
            this.m_availableFieldsList.SelectedValueChanged += new EventHandler( this.AvailableFieldsList_SelectedIndexChanged );
            this.m_availableFieldsList.Enter += new EventHandler( this.AvailableFieldsList_Enter );
            this.m_availableFieldsLabel.AccessibleDescription = resources.GetString( "m_availableFieldsLabel.AccessibleDescription" );
            this.m_availableFieldsLabel.AccessibleName = resources.GetString( "m_availableFieldsLabel.AccessibleName" );
            this.m_availableFieldsLabel.Anchor = (AnchorStyles)( resources.GetObject( "m_availableFieldsLabel.Anchor" ) );
            this.m_availableFieldsLabel.AutoSize = (bool)( resources.GetObject( "m_availableFieldsLabel.AutoSize" ) );
            this.m_availableFieldsLabel.Dock = (DockStyle)( resources.GetObject( "m_availableFieldsLabel.Dock" ) );
            this.m_availableFieldsLabel.Enabled = (bool)( resources.GetObject( "m_availableFieldsLabel.Enabled" ) );
            this.m_availableFieldsLabel.Font = (Font)( resources.GetObject( "m_availableFieldsLabel.Font" ) );
            this.m_availableFieldsLabel.Image = (Image)( resources.GetObject( "m_availableFieldsLabel.Image" ) );
            this.m_availableFieldsLabel.ImageAlign = (ContentAlignment)( resources.GetObject( "m_availableFieldsLabel.ImageAlign" ) );
            this.m_availableFieldsLabel.ImageIndex = (int)( resources.GetObject( "m_availableFieldsLabel.ImageIndex" ) );
            this.m_availableFieldsLabel.ImeMode = (ImeMode)( resources.GetObject( "m_availableFieldsLabel.ImeMode" ) );
            this.m_availableFieldsLabel.Location = (Point)( resources.GetObject( "m_availableFieldsLabel.Location" ) );
            this.m_availableFieldsLabel.Name = "m_availableFieldsLabel";
            this.m_availableFieldsLabel.RightToLeft = (RightToLeft)( resources.GetObject( "m_availableFieldsLabel.RightToLeft" ) );
            this.m_availableFieldsLabel.Size = (Size)( resources.GetObject( "m_availableFieldsLabel.Size" ) );
            this.m_availableFieldsLabel.TabIndex = (int)( resources.GetObject( "m_availableFieldsLabel.TabIndex" ) );
            this.m_availableFieldsLabel.Text = resources.GetString( "m_availableFieldsLabel.Text" );
            this.m_availableFieldsLabel.TextAlign = (ContentAlignment)( resources.GetObject( "m_availableFieldsLabel.TextAlign" ) );
            this.m_availableFieldsLabel.Visible = (bool)( resources.GetObject( "m_availableFieldsLabel.Visible" ) );
            this.m_addButton.AccessibleDescription = resources.GetString( "m_addButton.AccessibleDescription" );
            this.m_addButton.AccessibleName = resources.GetString( "m_addButton.AccessibleName" );
            this.m_addButton.Anchor = (AnchorStyles)( resources.GetObject( "m_addButton.Anchor" ) );
            this.m_addButton.BackgroundImage = (Image)( resources.GetObject( "m_addButton.BackgroundImage" ) );
            this.m_addButton.Dock = (DockStyle)( resources.GetObject( "m_addButton.Dock" ) );
            this.m_addButton.Enabled = (bool)( resources.GetObject( "m_addButton.Enabled" ) );
            this.m_addButton.FlatStyle = (FlatStyle)( resources.GetObject( "m_addButton.FlatStyle" ) );
            this.m_addButton.Font = (Font)( resources.GetObject( "m_addButton.Font" ) );
            this.m_addButton.Image = (Image)( resources.GetObject( "m_addButton.Image" ) );
            this.m_addButton.ImageAlign = (ContentAlignment)( resources.GetObject( "m_addButton.ImageAlign" ) );
            this.m_addButton.ImageIndex = (int)( resources.GetObject( "m_addButton.ImageIndex" ) );
            this.m_addButton.ImeMode = (ImeMode)( resources.GetObject( "m_addButton.ImeMode" ) );
            this.m_addButton.Location = (Point)( resources.GetObject( "m_addButton.Location" ) );
            this.m_addButton.Name = "m_addButton";
            this.m_addButton.RightToLeft = (RightToLeft)( resources.GetObject( "m_addButton.RightToLeft" ) );
            this.m_addButton.Size = (Size)( resources.GetObject( "m_addButton.Size" ) );
            this.m_addButton.TabIndex = (int)( resources.GetObject( "m_addButton.TabIndex" ) );
            this.m_addButton.Text = resources.GetString( "m_addButton.Text" );
            this.m_addButton.TextAlign = (ContentAlignment)( resources.GetObject( "m_addButton.TextAlign" ) );
            this.m_addButton.Visible = (bool)( resources.GetObject( "m_addButton.Visible" ) );
            this.m_addButton.Click += new EventHandler( this.Add_Click );
            this.m_removeButton.AccessibleDescription = resources.GetString( "m_removeButton.AccessibleDescription" );
            this.m_removeButton.AccessibleName = resources.GetString( "m_removeButton.AccessibleName" );
            this.m_removeButton.Anchor = (AnchorStyles)( resources.GetObject( "m_removeButton.Anchor" ) );
            this.m_removeButton.BackgroundImage = (Image)( resources.GetObject( "m_removeButton.BackgroundImage" ) );
            this.m_removeButton.Dock = (DockStyle)( resources.GetObject( "m_removeButton.Dock" ) );
            this.m_removeButton.Enabled = (bool)( resources.GetObject( "m_removeButton.Enabled" ) );
            this.m_removeButton.FlatStyle = (FlatStyle)( resources.GetObject( "m_removeButton.FlatStyle" ) );
            this.m_removeButton.Font = (Font)( resources.GetObject( "m_removeButton.Font" ) );
            this.m_removeButton.Image = (Image)( resources.GetObject( "m_removeButton.Image" ) );
            this.m_removeButton.ImageAlign = (ContentAlignment)( resources.GetObject( "m_removeButton.ImageAlign" ) );
            this.m_removeButton.ImageIndex = (int)( resources.GetObject( "m_removeButton.ImageIndex" ) );
            this.m_removeButton.ImeMode = (ImeMode)( resources.GetObject( "m_removeButton.ImeMode" ) );
            this.m_removeButton.Location = (Point)( resources.GetObject( "m_removeButton.Location" ) );
            this.m_removeButton.Name = "m_removeButton";
            this.m_removeButton.RightToLeft = (RightToLeft)( resources.GetObject( "m_removeButton.RightToLeft" ) );
            this.m_removeButton.Size = (Size)( resources.GetObject( "m_removeButton.Size" ) );
            this.m_removeButton.TabIndex = (int)( resources.GetObject( "m_removeButton.TabIndex" ) );
            this.m_removeButton.Text = resources.GetString( "m_removeButton.Text" );
            this.m_removeButton.TextAlign = (ContentAlignment)( resources.GetObject( "m_removeButton.TextAlign" ) );
            this.m_removeButton.Visible = (bool)( resources.GetObject( "m_removeButton.Visible" ) );
            this.m_removeButton.Click += new EventHandler( this.Remove_Click );
            this.m_visibleColumnsLabel.AccessibleDescription = resources.GetString( "m_visibleColumnsLabel.AccessibleDescription" );
            this.m_visibleColumnsLabel.AccessibleName = resources.GetString( "m_visibleColumnsLabel.AccessibleName" );
            this.m_visibleColumnsLabel.Anchor = (AnchorStyles)( resources.GetObject( "m_visibleColumnsLabel.Anchor" ) );
            this.m_visibleColumnsLabel.AutoSize = (bool)( resources.GetObject( "m_visibleColumnsLabel.AutoSize" ) );
            this.m_visibleColumnsLabel.Dock = (DockStyle)( resources.GetObject( "m_visibleColumnsLabel.Dock" ) );
            this.m_visibleColumnsLabel.Enabled = (bool)( resources.GetObject( "m_visibleColumnsLabel.Enabled" ) );
            this.m_visibleColumnsLabel.Font = (Font)( resources.GetObject( "m_visibleColumnsLabel.Font" ) );
            this.m_visibleColumnsLabel.Image = (Image)( resources.GetObject( "m_visibleColumnsLabel.Image" ) );
            this.m_visibleColumnsLabel.ImageAlign = (ContentAlignment)( resources.GetObject( "m_visibleColumnsLabel.ImageAlign" ) );
            this.m_visibleColumnsLabel.ImageIndex = (int)( resources.GetObject( "m_visibleColumnsLabel.ImageIndex" ) );
            this.m_visibleColumnsLabel.ImeMode = (ImeMode)( resources.GetObject( "m_visibleColumnsLabel.ImeMode" ) );
            this.m_visibleColumnsLabel.Location = (Point)( resources.GetObject( "m_visibleColumnsLabel.Location" ) );
            this.m_visibleColumnsLabel.Name = "m_visibleColumnsLabel";
            this.m_visibleColumnsLabel.RightToLeft = (RightToLeft)( resources.GetObject( "m_visibleColumnsLabel.RightToLeft" ) );
            this.m_visibleColumnsLabel.Size = (Size)( resources.GetObject( "m_visibleColumnsLabel.Size" ) );
            this.m_visibleColumnsLabel.TabIndex = (int)( resources.GetObject( "m_visibleColumnsLabel.TabIndex" ) );
            this.m_visibleColumnsLabel.Text = resources.GetString( "m_visibleColumnsLabel.Text" );
            this.m_visibleColumnsLabel.TextAlign = (ContentAlignment)( resources.GetObject( "m_visibleColumnsLabel.TextAlign" ) );
            this.m_visibleColumnsLabel.Visible = (bool)( resources.GetObject( "m_visibleColumnsLabel.Visible" ) );
            this.m_visibleColumnsList.AccessibleDescription = resources.GetString( "m_visibleColumnsList.AccessibleDescription" );
            this.m_visibleColumnsList.AccessibleName = resources.GetString( "m_visibleColumnsList.AccessibleName" );
            this.m_visibleColumnsList.Anchor = (AnchorStyles)( resources.GetObject( "m_visibleColumnsList.Anchor" ) );
            this.m_visibleColumnsList.BackgroundImage = (Image)( resources.GetObject( "m_visibleColumnsList.BackgroundImage" ) );
            this.m_visibleColumnsList.ColumnWidth = (int)( resources.GetObject( "m_visibleColumnsList.ColumnWidth" ) );
            this.m_visibleColumnsList.Dock = (DockStyle)( resources.GetObject( "m_visibleColumnsList.Dock" ) );
            this.m_visibleColumnsList.Enabled = (bool)( resources.GetObject( "m_visibleColumnsList.Enabled" ) );
            this.m_visibleColumnsList.Font = (Font)( resources.GetObject( "m_visibleColumnsList.Font" ) );
            this.m_visibleColumnsList.HorizontalExtent = (int)( resources.GetObject( "m_visibleColumnsList.HorizontalExtent" ) );
            this.m_visibleColumnsList.HorizontalScrollbar = (bool)( resources.GetObject( "m_visibleColumnsList.HorizontalScrollbar" ) );
            this.m_visibleColumnsList.ImeMode = (ImeMode)( resources.GetObject( "m_visibleColumnsList.ImeMode" ) );
            this.m_visibleColumnsList.IntegralHeight = (bool)( resources.GetObject( "m_visibleColumnsList.IntegralHeight" ) );
            this.m_visibleColumnsList.ItemHeight = (int)( resources.GetObject( "m_visibleColumnsList.ItemHeight" ) );
            this.m_visibleColumnsList.Location = (Point)( resources.GetObject( "m_visibleColumnsList.Location" ) );
            this.m_visibleColumnsList.Name = "m_visibleColumnsList";
            this.m_visibleColumnsList.RightToLeft = (RightToLeft)( resources.GetObject( "m_visibleColumnsList.RightToLeft" ) );
            this.m_visibleColumnsList.ScrollAlwaysVisible = (bool)( resources.GetObject( "m_visibleColumnsList.ScrollAlwaysVisible" ) );
            this.m_visibleColumnsList.Size = (Size)( resources.GetObject( "m_visibleColumnsList.Size" ) );
            this.m_visibleColumnsList.TabIndex = (int)( resources.GetObject( "m_visibleColumnsList.TabIndex" ) );
            this.m_visibleColumnsList.Visible = (bool)( resources.GetObject( "m_visibleColumnsList.Visible" ) );
            this.m_visibleColumnsList.DoubleClick += new EventHandler( this.VisibleColumnsList_DoubleClick );
            this.m_visibleColumnsList.Enter += new EventHandler( this.VisibleColumnsList_Enter );
            this.m_visibleColumnsList.SelectedIndexChanged += new EventHandler( this.VisibleColumnsList_SelectedIndexChanged );
            this.m_moveUpButton.AccessibleDescription = resources.GetString( "m_moveUpButton.AccessibleDescription" );
            this.m_moveUpButton.AccessibleName = resources.GetString( "m_moveUpButton.AccessibleName" );
            this.m_moveUpButton.Anchor = (AnchorStyles)( resources.GetObject( "m_moveUpButton.Anchor" ) );
            this.m_moveUpButton.BackgroundImage = (Image)( resources.GetObject( "m_moveUpButton.BackgroundImage" ) );
            this.m_moveUpButton.Dock = (DockStyle)( resources.GetObject( "m_moveUpButton.Dock" ) );
            this.m_moveUpButton.Enabled = (bool)( resources.GetObject( "m_moveUpButton.Enabled" ) );
            this.m_moveUpButton.FlatStyle = (FlatStyle)( resources.GetObject( "m_moveUpButton.FlatStyle" ) );
            this.m_moveUpButton.Font = (Font)( resources.GetObject( "m_moveUpButton.Font" ) );
            this.m_moveUpButton.Image = (Image)( resources.GetObject( "m_moveUpButton.Image" ) );
            this.m_moveUpButton.ImageAlign = (ContentAlignment)( resources.GetObject( "m_moveUpButton.ImageAlign" ) );
            this.m_moveUpButton.ImageIndex = (int)( resources.GetObject( "m_moveUpButton.ImageIndex" ) );
            this.m_moveUpButton.ImeMode = (ImeMode)( resources.GetObject( "m_moveUpButton.ImeMode" ) );
            this.m_moveUpButton.Location = (Point)( resources.GetObject( "m_moveUpButton.Location" ) );
            this.m_moveUpButton.Name = "m_moveUpButton";
            this.m_moveUpButton.RightToLeft = (RightToLeft)( resources.GetObject( "m_moveUpButton.RightToLeft" ) );
            this.m_moveUpButton.Size = (Size)( resources.GetObject( "m_moveUpButton.Size" ) );
            this.m_moveUpButton.TabIndex = (int)( resources.GetObject( "m_moveUpButton.TabIndex" ) );
            this.m_moveUpButton.Text = resources.GetString( "m_moveUpButton.Text" );
            this.m_moveUpButton.TextAlign = (ContentAlignment)( resources.GetObject( "m_moveUpButton.TextAlign" ) );
            this.m_moveUpButton.Visible = (bool)( resources.GetObject( "m_moveUpButton.Visible" ) );
            this.m_moveUpButton.Click += new EventHandler( this.MoveUp_Click );
            this.m_moveDownButton.AccessibleDescription = resources.GetString( "m_moveDownButton.AccessibleDescription" );
            this.m_moveDownButton.AccessibleName = resources.GetString( "m_moveDownButton.AccessibleName" );
            this.m_moveDownButton.Anchor = (AnchorStyles)( resources.GetObject( "m_moveDownButton.Anchor" ) );
            this.m_moveDownButton.BackgroundImage = (Image)( resources.GetObject( "m_moveDownButton.BackgroundImage" ) );
            this.m_moveDownButton.Dock = (DockStyle)( resources.GetObject( "m_moveDownButton.Dock" ) );
            this.m_moveDownButton.Enabled = (bool)( resources.GetObject( "m_moveDownButton.Enabled" ) );
            this.m_moveDownButton.FlatStyle = (FlatStyle)( resources.GetObject( "m_moveDownButton.FlatStyle" ) );
            this.m_moveDownButton.Font = (Font)( resources.GetObject( "m_moveDownButton.Font" ) );
            this.m_moveDownButton.Image = (Image)( resources.GetObject( "m_moveDownButton.Image" ) );
            this.m_moveDownButton.ImageAlign = (ContentAlignment)( resources.GetObject( "m_moveDownButton.ImageAlign" ) );
            this.m_moveDownButton.ImageIndex = (int)( resources.GetObject( "m_moveDownButton.ImageIndex" ) );
            this.m_moveDownButton.ImeMode = (ImeMode)( resources.GetObject( "m_moveDownButton.ImeMode" ) );
            this.m_moveDownButton.Location = (Point)( resources.GetObject( "m_moveDownButton.Location" ) );
            this.m_moveDownButton.Name = "m_moveDownButton";
            this.m_moveDownButton.RightToLeft = (RightToLeft)( resources.GetObject( "m_moveDownButton.RightToLeft" ) );
            this.m_moveDownButton.Size = (Size)( resources.GetObject( "m_moveDownButton.Size" ) );
            this.m_moveDownButton.TabIndex = (int)( resources.GetObject( "m_moveDownButton.TabIndex" ) );
            this.m_moveDownButton.Text = resources.GetString( "m_moveDownButton.Text" );
            this.m_moveDownButton.TextAlign = (ContentAlignment)( resources.GetObject( "m_moveDownButton.TextAlign" ) );
            this.m_moveDownButton.Visible = (bool)( resources.GetObject( "m_moveDownButton.Visible" ) );
            this.m_moveDownButton.Click += new EventHandler( this.MoveDown_Click );
            this.m_propertiesButton.AccessibleDescription = resources.GetString( "m_propertiesButton.AccessibleDescription" );
            this.m_propertiesButton.AccessibleName = resources.GetString( "m_propertiesButton.AccessibleName" );
            this.m_propertiesButton.Anchor = (AnchorStyles)( resources.GetObject( "m_propertiesButton.Anchor" ) );
            this.m_propertiesButton.BackgroundImage = (Image)( resources.GetObject( "m_propertiesButton.BackgroundImage" ) );
            this.m_propertiesButton.Dock = (DockStyle)( resources.GetObject( "m_propertiesButton.Dock" ) );
            this.m_propertiesButton.Enabled = (bool)( resources.GetObject( "m_propertiesButton.Enabled" ) );
            this.m_propertiesButton.FlatStyle = (FlatStyle)( resources.GetObject( "m_propertiesButton.FlatStyle" ) );
            this.m_propertiesButton.Font = (Font)( resources.GetObject( "m_propertiesButton.Font" ) );
            this.m_propertiesButton.Image = (Image)( resources.GetObject( "m_propertiesButton.Image" ) );
            this.m_propertiesButton.ImageAlign = (ContentAlignment)( resources.GetObject( "m_propertiesButton.ImageAlign" ) );
            this.m_propertiesButton.ImageIndex = (int)( resources.GetObject( "m_propertiesButton.ImageIndex" ) );
            this.m_propertiesButton.ImeMode = (ImeMode)( resources.GetObject( "m_propertiesButton.ImeMode" ) );
            this.m_propertiesButton.Location = (Point)( resources.GetObject( "m_propertiesButton.Location" ) );
            this.m_propertiesButton.Name = "m_propertiesButton";
            this.m_propertiesButton.RightToLeft = (RightToLeft)( resources.GetObject( "m_propertiesButton.RightToLeft" ) );
            this.m_propertiesButton.Size = (Size)( resources.GetObject( "m_propertiesButton.Size" ) );
            this.m_propertiesButton.TabIndex = (int)( resources.GetObject( "m_propertiesButton.TabIndex" ) );
            this.m_propertiesButton.Text = resources.GetString( "m_propertiesButton.Text" );
            this.m_propertiesButton.TextAlign = (ContentAlignment)( resources.GetObject( "m_propertiesButton.TextAlign" ) );
            this.m_propertiesButton.Visible = (bool)( resources.GetObject( "m_propertiesButton.Visible" ) );
            this.m_propertiesButton.Click += new EventHandler( this.Properties_Click );
            this.m_fieldNameText.AccessibleDescription = resources.GetString( "m_fieldNameText.AccessibleDescription" );
            this.m_fieldNameText.AccessibleName = resources.GetString( "m_fieldNameText.AccessibleName" );
            this.m_fieldNameText.Anchor = (AnchorStyles)( resources.GetObject( "m_fieldNameText.Anchor" ) );
            this.m_fieldNameText.AutoSize = (bool)( resources.GetObject( "m_fieldNameText.AutoSize" ) );
            this.m_fieldNameText.BackgroundImage = (Image)( resources.GetObject( "m_fieldNameText.BackgroundImage" ) );
            this.m_fieldNameText.BorderStyle = BorderStyle.FixedSingle;
            this.m_fieldNameText.Dock = (DockStyle)( resources.GetObject( "m_fieldNameText.Dock" ) );
            this.m_fieldNameText.Enabled = (bool)( resources.GetObject( "m_fieldNameText.Enabled" ) );
            this.m_fieldNameText.Font = (Font)( resources.GetObject( "m_fieldNameText.Font" ) );
            this.m_fieldNameText.ImeMode = (ImeMode)( resources.GetObject( "m_fieldNameText.ImeMode" ) );
            this.m_fieldNameText.Location = (Point)( resources.GetObject( "m_fieldNameText.Location" ) );
            this.m_fieldNameText.MaxLength = (int)( resources.GetObject( "m_fieldNameText.MaxLength" ) );
            this.m_fieldNameText.Multiline = (bool)( resources.GetObject( "m_fieldNameText.Multiline" ) );
            this.m_fieldNameText.Name = "m_fieldNameText";
            this.m_fieldNameText.PasswordChar = (char)( resources.GetObject( "m_fieldNameText.PasswordChar" ) );
            this.m_fieldNameText.ReadOnly = true;
            this.m_fieldNameText.RightToLeft = (RightToLeft)( resources.GetObject( "m_fieldNameText.RightToLeft" ) );
            this.m_fieldNameText.ScrollBars = (ScrollBars)( resources.GetObject( "m_fieldNameText.ScrollBars" ) );
            this.m_fieldNameText.Size = (Size)( resources.GetObject( "m_fieldNameText.Size" ) );
            this.m_fieldNameText.TabIndex = (int)( resources.GetObject( "m_fieldNameText.TabIndex" ) );
            this.m_fieldNameText.TabStop = false;
            this.m_fieldNameText.Text = resources.GetString( "m_fieldNameText.Text" );
            this.m_fieldNameText.TextAlign = (HorizontalAlignment)( resources.GetObject( "m_fieldNameText.TextAlign" ) );
            this.m_fieldNameText.Visible = (bool)( resources.GetObject( "m_fieldNameText.Visible" ) );
            this.m_fieldNameText.WordWrap = (bool)( resources.GetObject( "m_fieldNameText.WordWrap" ) );
            this.m_columnNameText.AccessibleDescription = resources.GetString( "m_columnNameText.AccessibleDescription" );
            this.m_columnNameText.AccessibleName = resources.GetString( "m_columnNameText.AccessibleName" );
            this.m_columnNameText.Anchor = (AnchorStyles)( resources.GetObject( "m_columnNameText.Anchor" ) );
            this.m_columnNameText.AutoSize = (bool)( resources.GetObject( "m_columnNameText.AutoSize" ) );
            this.m_columnNameText.BackgroundImage = (Image)( resources.GetObject( "m_columnNameText.BackgroundImage" ) );
            this.m_columnNameText.BorderStyle = BorderStyle.FixedSingle;
            this.m_columnNameText.Dock = (DockStyle)( resources.GetObject( "m_columnNameText.Dock" ) );
            this.m_columnNameText.Enabled = (bool)( resources.GetObject( "m_columnNameText.Enabled" ) );
            this.m_columnNameText.Font = (Font)( resources.GetObject( "m_columnNameText.Font" ) );
            this.m_columnNameText.ImeMode = (ImeMode)( resources.GetObject( "m_columnNameText.ImeMode" ) );
            this.m_columnNameText.Location = (Point)( resources.GetObject( "m_columnNameText.Location" ) );
            this.m_columnNameText.MaxLength = (int)( resources.GetObject( "m_columnNameText.MaxLength" ) );
            this.m_columnNameText.Multiline = (bool)( resources.GetObject( "m_columnNameText.Multiline" ) );
            this.m_columnNameText.Name = "m_columnNameText";
            this.m_columnNameText.PasswordChar = (char)( resources.GetObject( "m_columnNameText.PasswordChar" ) );
            this.m_columnNameText.ReadOnly = true;
            this.m_columnNameText.RightToLeft = (RightToLeft)( resources.GetObject( "m_columnNameText.RightToLeft" ) );
            this.m_columnNameText.ScrollBars = (ScrollBars)( resources.GetObject( "m_columnNameText.ScrollBars" ) );
            this.m_columnNameText.Size = (Size)( resources.GetObject( "m_columnNameText.Size" ) );
            this.m_columnNameText.TabIndex = (int)( resources.GetObject( "m_columnNameText.TabIndex" ) );
            this.m_columnNameText.TabStop = false;
            this.m_columnNameText.Text = resources.GetString( "m_columnNameText.Text" );
            this.m_columnNameText.TextAlign = (HorizontalAlignment)( resources.GetObject( "m_columnNameText.TextAlign" ) );
            this.m_columnNameText.Visible = (bool)( resources.GetObject( "m_columnNameText.Visible" ) );
            this.m_columnNameText.WordWrap = (bool)( resources.GetObject( "m_columnNameText.WordWrap" ) );
            this.m_fieldNameLabel.AccessibleDescription = resources.GetString( "m_fieldNameLabel.AccessibleDescription" );
            this.m_fieldNameLabel.AccessibleName = resources.GetString( "m_fieldNameLabel.AccessibleName" );
            this.m_fieldNameLabel.Anchor = (AnchorStyles)( resources.GetObject( "m_fieldNameLabel.Anchor" ) );
            this.m_fieldNameLabel.AutoSize = (bool)( resources.GetObject( "m_fieldNameLabel.AutoSize" ) );
            this.m_fieldNameLabel.Dock = (DockStyle)( resources.GetObject( "m_fieldNameLabel.Dock" ) );
            this.m_fieldNameLabel.Enabled = (bool)( resources.GetObject( "m_fieldNameLabel.Enabled" ) );
            this.m_fieldNameLabel.Font = (Font)( resources.GetObject( "m_fieldNameLabel.Font" ) );
            this.m_fieldNameLabel.Image = (Image)( resources.GetObject( "m_fieldNameLabel.Image" ) );
            this.m_fieldNameLabel.ImageAlign = (ContentAlignment)( resources.GetObject( "m_fieldNameLabel.ImageAlign" ) );
            this.m_fieldNameLabel.ImageIndex = (int)( resources.GetObject( "m_fieldNameLabel.ImageIndex" ) );
            this.m_fieldNameLabel.ImeMode = (ImeMode)( resources.GetObject( "m_fieldNameLabel.ImeMode" ) );
            this.m_fieldNameLabel.Location = (Point)( resources.GetObject( "m_fieldNameLabel.Location" ) );
            this.m_fieldNameLabel.Name = "m_fieldNameLabel";
            this.m_fieldNameLabel.RightToLeft = (RightToLeft)( resources.GetObject( "m_fieldNameLabel.RightToLeft" ) );
            this.m_fieldNameLabel.Size = (Size)( resources.GetObject( "m_fieldNameLabel.Size" ) );
            this.m_fieldNameLabel.TabIndex = (int)( resources.GetObject( "m_fieldNameLabel.TabIndex" ) );
            this.m_fieldNameLabel.Text = resources.GetString( "m_fieldNameLabel.Text" );
            this.m_fieldNameLabel.TextAlign = (ContentAlignment)( resources.GetObject( "m_fieldNameLabel.TextAlign" ) );
            this.m_fieldNameLabel.Visible = (bool)( resources.GetObject( "m_fieldNameLabel.Visible" ) );
            this.m_columnNameLabel.AccessibleDescription = resources.GetString( "m_columnNameLabel.AccessibleDescription" );
            this.m_columnNameLabel.AccessibleName = resources.GetString( "m_columnNameLabel.AccessibleName" );
            this.m_columnNameLabel.Anchor = (AnchorStyles)( resources.GetObject( "m_columnNameLabel.Anchor" ) );
            this.m_columnNameLabel.AutoSize = (bool)( resources.GetObject( "m_columnNameLabel.AutoSize" ) );
            this.m_columnNameLabel.Dock = (DockStyle)( resources.GetObject( "m_columnNameLabel.Dock" ) );
            this.m_columnNameLabel.Enabled = (bool)( resources.GetObject( "m_columnNameLabel.Enabled" ) );
            this.m_columnNameLabel.Font = (Font)( resources.GetObject( "m_columnNameLabel.Font" ) );
            this.m_columnNameLabel.Image = (Image)( resources.GetObject( "m_columnNameLabel.Image" ) );
            this.m_columnNameLabel.ImageAlign = (ContentAlignment)( resources.GetObject( "m_columnNameLabel.ImageAlign" ) );
            this.m_columnNameLabel.ImageIndex = (int)( resources.GetObject( "m_columnNameLabel.ImageIndex" ) );
            this.m_columnNameLabel.ImeMode = (ImeMode)( resources.GetObject( "m_columnNameLabel.ImeMode" ) );
            this.m_columnNameLabel.Location = (Point)( resources.GetObject( "m_columnNameLabel.Location" ) );
            this.m_columnNameLabel.Name = "m_columnNameLabel";
            this.m_columnNameLabel.RightToLeft = (RightToLeft)( resources.GetObject( "m_columnNameLabel.RightToLeft" ) );
            this.m_columnNameLabel.Size = (Size)( resources.GetObject( "m_columnNameLabel.Size" ) );
            this.m_columnNameLabel.TabIndex = (int)( resources.GetObject( "m_columnNameLabel.TabIndex" ) );
            this.m_columnNameLabel.Text = resources.GetString( "m_columnNameLabel.Text" );
            this.m_columnNameLabel.TextAlign = (ContentAlignment)( resources.GetObject( "m_columnNameLabel.TextAlign" ) );
            this.m_columnNameLabel.Visible = (bool)( resources.GetObject( "m_columnNameLabel.Visible" ) );
            this.AcceptButton = this.m_okButton;
            this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
            this.AccessibleName = resources.GetString( "$this.AccessibleName" );
            this.AutoScaleBaseSize = (Size)( resources.GetObject( "$this.AutoScaleBaseSize" ) );
            this.AutoScroll = (bool)( resources.GetObject( "$this.AutoScroll" ) );
            this.AutoScrollMargin = (Size)( resources.GetObject( "$this.AutoScrollMargin" ) );
            this.AutoScrollMinSize = (Size)( resources.GetObject( "$this.AutoScrollMinSize" ) );
            this.BackgroundImage = (Image)( resources.GetObject( "$this.BackgroundImage" ) );
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = (Size)( resources.GetObject( "$this.ClientSize" ) );
            this.ControlBox = false;
            this.Controls.Add( this.m_columnNameLabel );
            this.Controls.Add( this.m_fieldNameLabel );
            this.Controls.Add( this.m_columnNameText );
            this.Controls.Add( this.m_fieldNameText );
            this.Controls.Add( this.m_propertiesButton );
            this.Controls.Add( this.m_moveDownButton );
            this.Controls.Add( this.m_moveUpButton );
            this.Controls.Add( this.m_visibleColumnsLabel );
            this.Controls.Add( this.m_visibleColumnsList );
            this.Controls.Add( this.m_removeButton );
            this.Controls.Add( this.m_addButton );
            this.Controls.Add( this.m_availableFieldsLabel );
            this.Controls.Add( this.m_availableFieldsList );
            this.Controls.Add( this.m_okButton );
            this.Controls.Add( this.m_cancelButton );
            this.Enabled = (bool)( resources.GetObject( "$this.Enabled" ) );
            this.Font = (Font)( resources.GetObject( "$this.Font" ) );
            this.Icon = (Icon)( resources.GetObject( "$this.Icon" ) );
            this.ImeMode = (ImeMode)( resources.GetObject( "$this.ImeMode" ) );
            this.Location = (Point)( resources.GetObject( "$this.Location" ) );
            this.MaximizeBox = false;
            this.MaximumSize = (Size)( resources.GetObject( "$this.MaximumSize" ) );
            this.MinimizeBox = false;
            this.MinimumSize = (Size)( resources.GetObject( "$this.MinimumSize" ) );
            this.Name = "ResultsTableColumnsDialog";
            this.RightToLeft = (RightToLeft)( resources.GetObject( "$this.RightToLeft" ) );
            this.ShowInTaskbar = false;
            this.StartPosition = (FormStartPosition)( resources.GetObject( "$this.StartPosition" ) );
            this.Text = resources.GetString( "$this.Text" );
            this.Load += new EventHandler( this.ResultsTableColumnsDialog_Load );
            this.ResumeLayout( false );
        }

        /// <summary>
        /// Returns the caller's own list instance. Because edits are made directly on it, its
        /// contents reflect the user's changes whether the dialog ended with OK or Cancel.
        /// </summary>
        public ArrayList Fields
        {
          get
          {
            return this.m_visibleColumns;
          }
        }

        /// <summary>
        /// Looks up the visible entry whose Name equals the field-name text box. It returns null
        /// when the box is empty or shows an available field that is not in the visible list. If
        /// names repeat, the first match wins.
        /// </summary>
        public ResultsTablePreference SelectedColumn
        {
          get
          {
            string text1 = this.m_fieldNameText.Text;
            if ( null == text1 )
            {
              return ( (ResultsTablePreference) null );
            }
            if ( 0 == text1.Length )
            {
              return ( (ResultsTablePreference) null );
            }
            for ( int i1 = 0; i1 < this.m_visibleColumns.Count; ++i1 )
            {
              ResultsTablePreference preference1 = this.m_visibleColumns[i1] as ResultsTablePreference;
              if ( ( null != preference1 ) && ( text1 == preference1.Name ) )
                return preference1;
            }
            return ( (ResultsTablePreference) null );
          }
        }

        private void RealignControls()
        {
        }

        /// <summary>
        /// With 3 visible columns: index 0 disables Up and enables Down, and index 2 does the
        /// reverse. An index of -1 disables Up, Down, Properties and Remove.
        /// </summary>
        private void UpdateButtonStates()
        {
            this.m_moveUpButton.Enabled = this.CanMoveUp( ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex );
            this.m_moveDownButton.Enabled = this.CanMoveDown( ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex );
            this.m_propertiesButton.Enabled = -1 != ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex;
            this.m_removeButton.Enabled = -1 != ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex;
            this.m_addButton.Enabled = -1 != ( (ListControl)( this.m_availableFieldsList ) ).SelectedIndex;
        }

        /// <summary>
        /// ArrayList raises no change notifications, so the list box only redraws after its
        /// CurrencyManager is refreshed. Indexing BindingContext with the same list object returns
        /// the manager bound to it.
        /// </summary>
        private void UpdateVisibleList()
        {
            ( (ListControl)( this.m_visibleColumnsList ) ).DisplayMember = "Name";
            BindingManagerBase base1 = this.m_visibleColumnsList.BindingContext[this.m_visibleColumns];
            CurrencyManager manager1 = (CurrencyManager)base1;
            if ( null != manager1 )
                manager1.Refresh();
        }

        private void UpdateAvailableList()
        {
            ( (ListControl)( this.m_availableFieldsList ) ).DisplayMember = "Name";
            BindingManagerBase base1 = this.m_availableFieldsList.BindingContext[this.m_availableFields];
            CurrencyManager manager1 = (CurrencyManager)base1;
            if ( null != manager1 )
                manager1.Refresh();
        }

        /// <summary>
        /// An out-of-range index, such as -1 after a selection is cleared, leaves both boxes as
        /// they were, so they keep showing the last entry.
        /// </summary>
        private void UpdateColumnsTextBoxes( int index )
        {
            if ( index < 0 || index >= this.m_visibleColumns.Count )
                return;
            ResultsTablePreference preference1 = this.m_visibleColumns[index] as ResultsTablePreference;
            if ( null == preference1 )
                return;
            this.m_fieldNameText.Text = preference1.Name;
            this.m_columnNameText.Text = preference1.Caption;
        }

        private void UpdateFieldsTextBoxes( int index )
        {
            if ( index < 0 || index >= this.m_availableFields.Count )
                return;
            ResultsTablePreference preference1 = this.m_availableFields[index] as ResultsTablePreference;
            if ( null == preference1 )
                return;
            this.m_fieldNameText.Text = preference1.Name;
            this.m_columnNameText.Text = preference1.Caption;
        }

        /// <summary>
        /// Valid only for rows that have a row below them. With 4 columns, indexes 0 to 2 pass and
        /// 3 fails.
        /// </summary>
        private bool CanMoveDown( int index )
        {
            if ( index < 0 || index >= this.m_visibleColumns.Count - 1 )
                return false;
            return true;
        }

        /// <summary>
        /// Valid only for rows that have a row above them. With 4 columns, indexes 1 to 3 pass and
        /// 0 fails.
        /// </summary>
        private bool CanMoveUp( int index )
        {
            if ( index < 1 || index >= this.m_visibleColumns.Count )
                return false;
            return true;
        }

        /// <summary>
        /// Clearing the visible list's selection means only one list holds a selection, so the text
        /// boxes and buttons follow the list that has focus. If nothing is selected here and the
        /// list is not empty, the first item becomes selected.
        /// </summary>
        private void AvailableFieldsList_Enter( object sender, EventArgs e )
        {
            this.m_visibleColumnsList.ClearSelected();
            this.m_visibleColumnsList.ClearSelected();
            if ( -1 != ( (ListControl)( this.m_availableFieldsList ) ).SelectedIndex || this.m_availableFieldsList.Items.Count <= 0 )
            {
                return;
            }
            ( (ListControl)( this.m_availableFieldsList ) ).SelectedIndex = 0;
        }

        /// <summary>
        /// Mirrors AvailableFieldsList_Enter with the roles of the two lists swapped.
        /// </summary>
        private void VisibleColumnsList_Enter( object sender, EventArgs e )
        {
            this.m_availableFieldsList.ClearSelected();
            this.m_availableFieldsList.ClearSelected();
            if ( -1 != ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex || this.m_visibleColumnsList.Items.Count <= 0 )
            {
                return;
            }
            ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex = 0;
        }

        /// <summary>
        /// Swaps the selected entry with the one above it. For example, index 2 in [A,B,C] gives
        /// [A,C,B]. The list is refreshed before the selection moves to 1, so the moved entry stays
        /// selected in the new order.
        /// </summary>
        private void MoveUp_Click( object sender, EventArgs e )
        {
            int num1 = ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex;
            if ( !this.CanMoveUp( num1 ) )
                return;
            object obj1 = this.m_visibleColumns[num1 - 1];
            this.m_visibleColumns[num1 - 1] = this.m_visibleColumns[num1];
            this.m_visibleColumns[num1] = obj1;
            this.UpdateVisibleList();
            ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex = num1 - 1;
        }

        /// <summary>
        /// Swaps the selected entry with the one below it. For example, index 0 in [A,B,C] gives
        /// [B,A,C], with the selection moving to 1.
        /// </summary>
        private void MoveDown_Click( object sender, EventArgs e )
        {
            int num1 = ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex;
            if ( !this.CanMoveDown( num1 ) )
                return;
            object obj1 = this.m_visibleColumns[num1 + 1];
            this.m_visibleColumns[num1 + 1] = this.m_visibleColumns[num1];
            this.m_visibleColumns[num1] = obj1;
            this.UpdateVisibleList();
            ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex = num1 + 1;
        }

        /// <summary>
        /// Inserts the chosen field above the selected visible column, or appends it when the
        /// visible list has no selection. For example, visible [A,B] with B selected and X added
        /// gives [A,X,B], with X selected at index 1.
        /// </summary>
        private void Add()
        {
            int num1 = ( (ListControl)( this.m_availableFieldsList ) ).SelectedIndex;
            int num2 = ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex;
            if ( num1 < 0 )
            {
                return;
            }
            if ( num2 < 0 )
            {
                num2 = this.m_visibleColumns.Count;
            }
            ResultsTablePreference preference1 = this.m_availableFields[num1] as ResultsTablePreference;
            if ( null == preference1 )
                return;
            // The field is removed from the available list before it is inserted, so each entry
            // sits in exactly one list.
            this.m_availableFields.Remove( preference1 );
            this.m_visibleColumns.Insert( num2, preference1 );
            this.UpdateVisibleList();
            this.UpdateAvailableList();
            // Select gives focus first, which runs VisibleColumnsList_Enter and may select index
            // 0. Setting SelectedIndex next overrides that, leaving the new entry selected.
            this.m_visibleColumnsList.Select();
            ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex = num2;
            this.m_visibleColumnsList.Select();
            this.m_visibleColumnsList.Select();
        }

        private void Add_Click( object sender, EventArgs e )
        {
            this.Add();
        }

        /// <summary>
        /// Moves the selected column back into the available list, ahead of the first entry whose
        /// Name sorts after it under string.Compare. Entries that are not ResultsTablePreference
        /// are skipped when comparing.
        /// </summary>
        private void Remove()
        {
            int num1 = ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex;
            if ( num1 < 0 )
            {
                return;
            }
            // This default index is kept only when the entry is appended. In that case it equals
            // the new last position, for example 2 after [B,D] becomes [B,D,E].
            int num2 = this.m_availableFields.Count;
            ResultsTablePreference preference1 = this.m_visibleColumns[num1] as ResultsTablePreference;
            if ( null == preference1 )
                return;
            this.m_visibleColumns.Remove( preference1 );
            string text1 = preference1.Name;
            bool flag1 = false;
            for ( int i1 = 0; i1 < this.m_availableFields.Count; ++i1 )
            {
                ResultsTablePreference preference2 = this.m_availableFields[i1] as ResultsTablePreference;
                if ( null == preference2 )
                    continue;
                // Removing C from available [B,D]: C against B compares greater, C against D
                // compares less, so C goes in at index 1, giving [B,C,D].
                if ( 0 > string.Compare( text1, preference2.Name ) )
                {
                    flag1 = true;
                    num2 = i1;
                    this.m_availableFields.Insert( num2, preference1 );
                    break;
                }
            }
            if ( !flag1 )
            {
                this.m_availableFields.Add( preference1 );
            }
            this.UpdateVisibleList();
            this.UpdateAvailableList();
            this.m_availableFieldsList.Select();
            ( (ListControl)( this.m_availableFieldsList ) ).SelectedIndex = num2;
            this.m_availableFieldsList.Select();
            this.m_availableFieldsList.Select();
        }

        private void Remove_Click( object sender, EventArgs e )
        {
            this.Remove();
        }

        /// <summary>
        /// The preference shows its own dialog, owned by this form. The lists and text boxes are
        /// refreshed only on OK, since an edited Name changes what the list displays.
        /// </summary>
        private void PropertiesDialog()
        {
            int num1 = ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex;
            if ( -1 == num1 )
            {
                return;
            }
            ResultsTablePreference preference1 = this.m_visibleColumns[num1] as ResultsTablePreference;
            if ( null == preference1 )
                return;
            if ( DialogResult.OK != preference1.ShowDialog( this ) )
                return;
            this.UpdateVisibleList();
            this.UpdateColumnsTextBoxes( ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex );
        }

        private void Properties_Click( object sender, EventArgs e )
        {
            this.PropertiesDialog();
        }

        /// <summary>
        /// Keeps the buttons and the text boxes in step with the visible-list selection.
        /// </summary>
        private void VisibleColumnsList_SelectedIndexChanged( object sender, EventArgs e )
        {
            this.UpdateButtonStates();
            this.UpdateColumnsTextBoxes( ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex );
        }

        /// <summary>
        /// Double-clicking a visible column accepts the whole dialog, just as the OK button does.
        /// </summary>
        private void VisibleColumnsList_DoubleClick( object sender, EventArgs e )
        {
            if ( ( (ListControl)( this.m_visibleColumnsList ) ).SelectedIndex < 0 )
                return;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The available list wires this handler to SelectedValueChanged rather than
        /// SelectedIndexChanged.
        /// </summary>
        private void AvailableFieldsList_SelectedIndexChanged( object sender, EventArgs e )
        {
            this.UpdateButtonStates();
            this.UpdateFieldsTextBoxes( ( (ListControl)( this.m_availableFieldsList ) ).SelectedIndex );
        }

        /// <summary>
        /// Double-clicking an available field adds it, with the same placement rules as the Add
        /// button.
        /// </summary>
        private void AvailableFieldsList_DoubleClick( object sender, EventArgs e )
        {
            if ( ( (ListControl)( this.m_availableFieldsList ) ).SelectedIndex < 0 )
                return;
            this.Add();
        }

        private void Ok_Click( object sender, EventArgs e )
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Restores the size recorded in the constructor before base.OnLoad raises Load, so the
        /// Load handler sees the final size.
        /// </summary>
        protected override void OnLoad( EventArgs e )
        {
            this.Height = this.m_height;
            this.Width = this.m_width;
            this.RealignControls();
            base.OnLoad( e );
        }

        private void ResultsTableColumnsDialog_Load( object sender, EventArgs e )
        {
        }
    }
}
