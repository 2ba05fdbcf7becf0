/*
 * Shows a fixed-border form where the user types a new caption for a results-table column. The
 * constructor builds the controls from localized resources and keeps the resource title. It then
 * sets the column name, which adds the name to that title, and the initial caption, and records
 * the form's size. OK closes the form with an OK result only when the trimmed caption is
 * non-blank. Cancel returns through the CancelButton mapping, and OnLoad puts back the recorded
 * size before Load is raised.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// This class implements the dialog that the user will utilize in performing column rename.
	/// </summary>
	internal class ResultsTableColumnRenameDialog: Form
	{
/*******************************************************************
*				Member variables
********************************************************************/
		private int m_height;
		private int m_width;
		/// <summary>
		/// Holds the trimmed name and stays null until ColumnName is assigned.
		/// </summary>
		private string m_columnName = null;
		/// <summary>
		/// Base title from resources, kept so each ColumnName assignment rebuilds the title instead
		/// of adding another suffix.
		/// </summary>
		private string m_title = "";
		private System.Windows.Forms.Label m_columnNameLabel;
		private System.Windows.Forms.TextBox m_columnCaptionText;
		private System.Windows.Forms.Button m_okButton;
		private System.Windows.Forms.Button m_cancelButton;
		private System.ComponentModel.Container components = null;

/*******************************************************************
*									Constructors
********************************************************************/

		///<summary>
		/// Initializes a new instance of <see cref="ResultsTableColumnRenameDialog"/> class
		///</summary>
		/// <param name="name">Name of the column to be renamed</param>
		/// <param name="caption">caption to use</param>
		public ResultsTableColumnRenameDialog(string name, string caption): base()
		{
			InitializeComponent();
			// Must run before ColumnName is set, because that setter builds Text from m_title.
			m_title = Text;
			ColumnName = name;
			ColumnCaption = caption;
			// The size set up by InitializeComponent, which OnLoad applies again.
			m_height = Height;
			m_width = Width;
		}

/*******************************************************************
*									Dispose
********************************************************************/

		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

/*******************************************************************
*									Methods - Private
********************************************************************/
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResultsTableColumnRenameDialog));
			this.m_okButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_columnCaptionText = new System.Windows.Forms.TextBox();
			this.m_columnNameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_okButton
			// 
			this.m_okButton.AccessibleDescription = resources.GetString("m_okButton.AccessibleDescription");
			this.m_okButton.AccessibleName = resources.GetString("m_okButton.AccessibleName");
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_okButton.Anchor")));
			this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
			this.m_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_okButton.Dock")));
			this.m_okButton.Enabled = ((bool)(resources.GetObject("m_okButton.Enabled")));
			this.m_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_okButton.FlatStyle")));
			this.m_okButton.Font = ((System.Drawing.Font)(resources.GetObject("m_okButton.Font")));
			this.m_okButton.Image = ((System.Drawing.Image)(resources.GetObject("m_okButton.Image")));
			this.m_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.ImageAlign")));
			this.m_okButton.ImageIndex = ((int)(resources.GetObject("m_okButton.ImageIndex")));
			this.m_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_okButton.ImeMode")));
			this.m_okButton.Location = ((System.Drawing.Point)(resources.GetObject("m_okButton.Location")));
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_okButton.RightToLeft")));
			this.m_okButton.Size = ((System.Drawing.Size)(resources.GetObject("m_okButton.Size")));
			this.m_okButton.TabIndex = ((int)(resources.GetObject("m_okButton.TabIndex")));
			this.m_okButton.Text = resources.GetString("m_okButton.Text");
			this.m_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_okButton.TextAlign")));
			this.m_okButton.Visible = ((bool)(resources.GetObject("m_okButton.Visible")));
			this.m_okButton.Click += new System.EventHandler(this.Ok_Click);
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
			// 
			// m_columnCaptionText
			// 
			this.m_columnCaptionText.AccessibleDescription = resources.GetString("m_columnCaptionText.AccessibleDescription");
			this.m_columnCaptionText.AccessibleName = resources.GetString("m_columnCaptionText.AccessibleName");
			this.m_columnCaptionText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_columnCaptionText.Anchor")));
			this.m_columnCaptionText.AutoSize = ((bool)(resources.GetObject("m_columnCaptionText.AutoSize")));
			this.m_columnCaptionText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_columnCaptionText.BackgroundImage")));
			this.m_columnCaptionText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_columnCaptionText.Dock")));
			this.m_columnCaptionText.Enabled = ((bool)(resources.GetObject("m_columnCaptionText.Enabled")));
			this.m_columnCaptionText.Font = ((System.Drawing.Font)(resources.GetObject("m_columnCaptionText.Font")));
			this.m_columnCaptionText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_columnCaptionText.ImeMode")));
			this.m_columnCaptionText.Location = ((System.Drawing.Point)(resources.GetObject("m_columnCaptionText.Location")));
			this.m_columnCaptionText.MaxLength = ((int)(resources.GetObject("m_columnCaptionText.MaxLength")));
			this.m_columnCaptionText.Multiline = ((bool)(resources.GetObject("m_columnCaptionText.Multiline")));
			this.m_columnCaptionText.Name = "m_columnCaptionText";
			this.m_columnCaptionText.PasswordChar = ((char)(resources.GetObject("m_columnCaptionText.PasswordChar")));
			this.m_columnCaptionText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_columnCaptionText.RightToLeft")));
			this.m_columnCaptionText.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_columnCaptionText.ScrollBars")));
			this.m_columnCaptionText.Size = ((System.Drawing.Size)(resources.GetObject("m_columnCaptionText.Size")));
			this.m_columnCaptionText.TabIndex = ((int)(resources.GetObject("m_columnCaptionText.TabIndex")));
			this.m_columnCaptionText.Text = resources.GetString("m_columnCaptionText.Text");
			this.m_columnCaptionText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_columnCaptionText.TextAlign")));
			this.m_columnCaptionText.Visible = ((bool)(resources.GetObject("m_columnCaptionText.Visible")));
			this.m_columnCaptionText.WordWrap = ((bool)(resources.GetObject("m_columnCaptionText.WordWrap")));
			// 
			// m_columnNameLabel
			// 
			this.m_columnNameLabel.AccessibleDescription = resources.GetString("m_columnNameLabel.AccessibleDescription");
			this.m_columnNameLabel.AccessibleName = resources.GetString("m_columnNameLabel.AccessibleName");
			this.m_columnNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_columnNameLabel.Anchor")));
			this.m_columnNameLabel.AutoSize = ((bool)(resources.GetObject("m_columnNameLabel.AutoSize")));
			this.m_columnNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_columnNameLabel.Dock")));
			this.m_columnNameLabel.Enabled = ((bool)(resources.GetObject("m_columnNameLabel.Enabled")));
			this.m_columnNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_columnNameLabel.Font")));
			this.m_columnNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_columnNameLabel.Image")));
			this.m_columnNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_columnNameLabel.ImageAlign")));
			this.m_columnNameLabel.ImageIndex = ((int)(resources.GetObject("m_columnNameLabel.ImageIndex")));
			this.m_columnNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_columnNameLabel.ImeMode")));
			this.m_columnNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_columnNameLabel.Location")));
			this.m_columnNameLabel.Name = "m_columnNameLabel";
			this.m_columnNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_columnNameLabel.RightToLeft")));
			this.m_columnNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_columnNameLabel.Size")));
			this.m_columnNameLabel.TabIndex = ((int)(resources.GetObject("m_columnNameLabel.TabIndex")));
			this.m_columnNameLabel.Text = resources.GetString("m_columnNameLabel.Text");
			this.m_columnNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_columnNameLabel.TextAlign")));
			this.m_columnNameLabel.Visible = ((bool)(resources.GetObject("m_columnNameLabel.Visible")));
			// 
			// ResultsTableColumnRenameDialog
			// 
			this.AcceptButton = this.m_okButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.m_columnNameLabel);
			this.Controls.Add(this.m_columnCaptionText);
			this.Controls.Add(this.m_okButton);
			this.Controls.Add(this.m_cancelButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ResultsTableColumnRenameDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion
/*******************************************************************
*				Properties
********************************************************************/

		///<summary>
		/// Set/Gets the caption to use for the column
		///</summary>
		public string ColumnCaption
		{
			get
			{
				// Returns the text trimmed, while the box keeps what was typed; "  Volts " reads
				// back as "Volts".
				return m_columnCaptionText.Text.Trim();
			}
			set
			{
				// Null throws, but an empty caption is accepted here; only the OK handler rejects
				// blank text.
				if(value == null)
				{
					throw new ArgumentNullException("ColumnCaption");
				}
				m_columnCaptionText.Text = value;
			}
		}

		///<summary>
		/// Set/Gets the column name to rename
		///</summary>
		public string ColumnName
		{
			get
			{
				return m_columnName;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("ColumnName");
				}
				// With title "Rename" and name " Temp ", Text becomes "Rename - Temp". A blank
				// name leaves just "Rename".
				Text = m_title;
				m_columnName = value.Trim();
				if(m_columnName.Length != 0)
				{
					Text = Text + " - " + m_columnName;
				}
			}
		}

/*******************************************************************
*				Methods - Private
********************************************************************/
		///<summary>
		/// Event handler for the "Ok_Click" event,which is raised when <i>Ok</i> button is clicked
		///</summary>
		/// <param name="sender"> source of the event</param>
		/// <param name="e">An instance of <see cref="EventArgs"/></param>
		private void Ok_Click(object sender, EventArgs e)
		{
			// A caption of only spaces counts as empty: a message is shown and the form stays open
			// with no result set.
			string caption = m_columnCaptionText.Text.Trim();
			if(caption.Length == 0)
			{
				MessageBox.Show(this, ResMgr.EmptyColumnCaption, ResMgr.EmptyColumnCaptionMsgBoxCaption);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		///<summary>
		/// Do the on load stuff. Raises the <see cref="Form.Load"/> event.
		///</summary>
		/// <param name="e">An <see cref="EventArgs"/> instance containing event data.</param> 
		protected override void OnLoad(EventArgs e)
		{
			// Applies the constructor's recorded size before the base class raises Load.
			Height = m_height;
			Width = m_width;
			base.OnLoad(e);
		}
	}
}
