using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.IO;

using Agilent.TMFramework;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Services.Data;
using Agilent.TMFramework.ComponentModel.Services.Utility;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Editor used to insert and configure a sequence defined in an external file.
	/// </summary>
	public class ExternalSequenceEditor : Editor
	{
		private System.Windows.Forms.Label FileNameLabel;
		private System.Windows.Forms.ComboBox FileNameComboBox;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExternalSequenceEditor"/> class.
		/// </summary>
		public ExternalSequenceEditor() 
			: base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			ResourceManager resources = new ResourceManager(typeof(ExternalSequenceEditor));
			this.FileNameLabel = new System.Windows.Forms.Label();
			this.FileNameComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// FileNameLabel
			// 
			this.FileNameLabel.AccessibleDescription = resources.GetString("FileNameLabel.AccessibleDescription");
			this.FileNameLabel.AccessibleName = resources.GetString("FileNameLabel.AccessibleName");
			this.FileNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("FileNameLabel.Anchor")));
			this.FileNameLabel.AutoSize = ((bool)(resources.GetObject("FileNameLabel.AutoSize")));
			this.FileNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("FileNameLabel.Dock")));
			this.FileNameLabel.Enabled = ((bool)(resources.GetObject("FileNameLabel.Enabled")));
			this.FileNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("FileNameLabel.Font")));
			this.FileNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("FileNameLabel.Image")));
			this.FileNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("FileNameLabel.ImageAlign")));
			this.FileNameLabel.ImageIndex = ((int)(resources.GetObject("FileNameLabel.ImageIndex")));
			this.FileNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("FileNameLabel.ImeMode")));
			this.FileNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("FileNameLabel.Location")));
			this.FileNameLabel.Name = "FileNameLabel";
			this.FileNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("FileNameLabel.RightToLeft")));
			this.FileNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("FileNameLabel.Size")));
			this.FileNameLabel.TabIndex = ((int)(resources.GetObject("FileNameLabel.TabIndex")));
			this.FileNameLabel.Text = resources.GetString("FileNameLabel.Text");
			this.FileNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("FileNameLabel.TextAlign")));
			this.FileNameLabel.Visible = ((bool)(resources.GetObject("FileNameLabel.Visible")));
			// 
			// FileNameComboBox
			// 
			this.FileNameComboBox.AccessibleDescription = resources.GetString("FileNameComboBox.AccessibleDescription");
			this.FileNameComboBox.AccessibleName = resources.GetString("FileNameComboBox.AccessibleName");
			this.FileNameComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("FileNameComboBox.Anchor")));
			this.FileNameComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("FileNameComboBox.BackgroundImage")));
			this.FileNameComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("FileNameComboBox.Dock")));
			this.FileNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FileNameComboBox.Enabled = ((bool)(resources.GetObject("FileNameComboBox.Enabled")));
			this.FileNameComboBox.Font = ((System.Drawing.Font)(resources.GetObject("FileNameComboBox.Font")));
			this.FileNameComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("FileNameComboBox.ImeMode")));
			this.FileNameComboBox.IntegralHeight = ((bool)(resources.GetObject("FileNameComboBox.IntegralHeight")));
			this.FileNameComboBox.ItemHeight = ((int)(resources.GetObject("FileNameComboBox.ItemHeight")));
			this.FileNameComboBox.Location = ((System.Drawing.Point)(resources.GetObject("FileNameComboBox.Location")));
			this.FileNameComboBox.MaxDropDownItems = ((int)(resources.GetObject("FileNameComboBox.MaxDropDownItems")));
			this.FileNameComboBox.MaxLength = ((int)(resources.GetObject("FileNameComboBox.MaxLength")));
			this.FileNameComboBox.Name = "FileNameComboBox";
			this.FileNameComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("FileNameComboBox.RightToLeft")));
			this.FileNameComboBox.Size = ((System.Drawing.Size)(resources.GetObject("FileNameComboBox.Size")));
			this.FileNameComboBox.TabIndex = ((int)(resources.GetObject("FileNameComboBox.TabIndex")));
			this.FileNameComboBox.Text = resources.GetString("FileNameComboBox.Text");
			this.FileNameComboBox.Visible = ((bool)(resources.GetObject("FileNameComboBox.Visible")));
			this.FileNameComboBox.DropDown += new System.EventHandler(this.FileNameComboBox_DropDown);
			this.FileNameComboBox.SelectedIndexChanged += new System.EventHandler(this.FileNameComboBox_SelectedIndexChanged);
			// 
			// ExternalSequenceEditor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.FileNameComboBox);
			this.Controls.Add(this.FileNameLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ExternalSequenceEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.FileNameLabel, 0);
			this.Controls.SetChildIndex(this.FileNameComboBox, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the filename of the associated help file.
		/// </summary>
		public override string HelpHtm
		{
			get
			{
				return "Creating_and_Using_a_Remote_Routine.htm";
			}
		}

		/// <summary>
		/// Retrieves the content specific default comment text.
		/// </summary>
		/// <param name="kind">The type of <see cref="SequenceContentKind"/>.</param>
		/// <param name="forThisObject">The object the comment will be associated with.</param>
		/// <returns>The default comment text.</returns>
		public override string GetDefaultComment(SequenceContentKind kind, object forThisObject) 
		{
			string defaultComment =  base.GetDefaultComment(kind, forThisObject);
			
			return defaultComment;
		}

		/// <summary>
		/// Creates a new object of the appropriate type for this editor based upon the specified kind.
		/// </summary>
		/// <param name="kind">The <see cref="SequenceContentKind"/> used to determine the proper type of object to create.</param>
		/// <param name="proposedIndex">The proposed index in the parent's collection where the object will eventually be placed.</param>
		/// <returns>A reference to the newly created object.</returns>
		public override object CreateNewSelectedObject(SequenceContentKind kind, int proposedIndex)
		{
			// verify parameters
			CheckCreateParameters(kind, proposedIndex);
			
			ExternalSequenceDefinition esd = 
				(ExternalSequenceDefinition) Host.CreateInstance(typeof(ExternalSequenceDefinition).FullName);
			// This default name marks the step as not yet renamed; InsertSelectedObject compares
			// against it.
			esd.Name = "External."+kind.DefaultItemName;
			esd.Parent = Host.Definition;
			esd.Comment = GetDefaultComment(kind, esd);
			
			SelectedObject = esd;
			return esd;
		}

		/// <summary>
		/// Assumes the selected object has been created by the editor and inserts it into the host object appropriately.
		/// </summary>
		/// <param name="kind">The <see cref="SequenceContentKind"/> specifying the the type of content the host object is expecting.</param>
		/// <param name="index">The index within the host's collection where the object should be placed.</param>
		public override void InsertSelectedObject(SequenceContentKind kind, int index)
		{
			// verify parameters
			CheckInsertParameters(kind, index);
			
			// save the historical name
			string oldName = m_externalDefinition.Name;

			// save the filename as this is how we can determine whether we are using
			//	an existing file or creating a new one
			string oldFileName = m_externalDefinition.FileName;

			// if we are using the standard naming convention, and the
			//	user has specified an existing file, then base the name
			//	of the component on the filename
			if (oldName == "External."+kind.DefaultItemName)
			{
				if (oldFileName != string.Empty)
				{
					oldName = "External."+Path.GetFileNameWithoutExtension(oldFileName);
				}
			}

			// set the name
			m_externalDefinition.Name = Builder.FindUniqueName(this.Definition.FlowControls, oldName);

			// let the group place itself
			Builder.FlowControl.AddExternal(m_externalDefinition);
		}

		/// <summary>
		/// Gets or sets the currently selected content for this editor.
		/// </summary>
		public override object SelectedObject
		{
			get
			{
				return m_externalDefinition;
			}
			set
			{
				// The list is cleared first, so a step with no file name shows an empty combo box.
				FileNameComboBox.Items.Clear();

				base.SelectedObject = value;

				m_externalDefinition = value as ExternalSequenceDefinition;
				if (m_externalDefinition == null)
				{
					return;
				}

				if (m_externalDefinition.FileName.Length > 0)
				{
					string relativeName = m_externalDefinition.FileName; 

					// Only the current file is listed until the drop-down opens; adding it and
					// selecting it also raises SelectedIndexChanged.
					FileNameComboBox.SelectedIndex = FileNameComboBox.Items.Add(relativeName);
					UpdateSummary();
				}
			}
		}

		/// <summary>
		/// Update the Summary property to reflect the state of the editor.
		/// </summary>
		private void UpdateSummary()
		{
			if (m_externalDefinition == null)
			{
				Summary = string.Empty;
			}
			Summary = m_externalDefinition.ToString();
		}

		/// <summary>
		/// Return a name relative to the samples or the default assembly dir if the file
		/// can be found in one of those directories.  Otherwise, return original fileName.
		/// </summary>
		/// <param name="fileFullName"></param>
		/// <returns></returns>
		private string RelativeName(string fileFullName)
		{
			// The +1 also strips the path separator after the directory. The result matches the
			// forms that LoadDefinition resolves: a bare name for the assembly directory and a
			// "Samples\" prefix for the samples directory.
			if (fileFullName.StartsWith(SequenceHost.DefaultAssemblyDir))
			{
				return fileFullName.Remove(0, SequenceHost.DefaultAssemblyDir.Length + 1);
			}
			else if (fileFullName.StartsWith(SequenceHost.SamplesDirectory))
			{
				return @"Samples\" + fileFullName.Remove(0, SequenceHost.SamplesDirectory.Length + 1);
			}
			else
			{
				return fileFullName;
			}
		}

		/// <summary>
		/// A callback function for file crawler.
		/// </summary>
		/// <param name="file">The new file to be added to the dropdown list.</param>
		/// <returns>Always true.</returns>
		private bool AddDefinitionName(FileInfo file)
		{
			FileNameComboBox.Items.Add(RelativeName(file.FullName));
			return true;
		}

		/// <summary>
		/// The UI call back used to initialize and poulate the set of files in the 
		/// dialog.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">The information about the event.</param>
		private void FileNameComboBox_DropDown(object sender, EventArgs e)
		{
			string[] dirList		= new string[] {SequenceHost.SamplesDirectory, 
													   SequenceHost.DefaultAssemblyDir};
			string[] fileTypes		= new string[] {"tsd"};
			FileSystemCrawler fsc	= new FileSystemCrawler();

			// The list is rebuilt from both folders each time it opens, so files added since the
			// last opening appear.
			FileNameComboBox.Items.Clear();
			fsc.Crawl(dirList, fileTypes, new FileSystemCrawler.CrawlerCallBack(AddDefinitionName));
		}

		/// <summary>
		/// UI call back for changed/changing selected in the combobox.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">The information about the event.</param>
		private void FileNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				string	newFileName = (string)FileNameComboBox.Items[FileNameComboBox.SelectedIndex];

				// The FileName setter loads the file, and it throws SerializationException when
				// the load fails.
				if (m_externalDefinition.FileName != newFileName)
				{
					m_externalDefinition.FileName = newFileName;
					UpdateSummary();
				}
			}
			catch (SerializationException fse)
			{
				// Build the detailed info string
				string details = string.Format("  {0}\r\n\r\n", fse.Message);
				string title = fse.Message;
				Exception ie = fse.InnerException;
				// The message box shows every nested exception message, one per line.
				while (ie != null)
				{
					details += string.Format("  {0}\r\n", ie.Message);
					ie = ie.InnerException;
				}

				MessageBox.Show(details, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				// Clear invalid selection
				if (m_externalDefinition.FileName == string.Empty)
				{
					FileNameComboBox.Items.Clear();
				}
				else
				{
					FileNameComboBox.Text = m_externalDefinition.FileName;
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		


		
		/// <summary>
		/// The <see cref="ExternalSequenceDefinition"/> for this editor.
		/// </summary>
		private ExternalSequenceDefinition m_externalDefinition;
	}
}
