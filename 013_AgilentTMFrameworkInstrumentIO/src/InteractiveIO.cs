/*
 * Provides a Windows Forms control that sends typed commands to an instrument over a VISA session
 * and shows the exchange in a read-only history box. Connect opens a default resource manager and
 * one session and keeps their handles in m_viDefRM and m_vi; every later operation checks them,
 * and zero means no session. Each write or read runs on its own background thread through a worker
 * object. Meanwhile the UI thread spins with DoEvents, so the abort button and a timeout progress
 * bar keep working. Writes append the chosen end-of-line sequence, and reads loop until the VISA
 * status or a block-data length shows the response is done, then convert it to printable text for
 * the history.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Agilent.TMFramework.InternalUtils.WinForms;

namespace Agilent.TMFramework.InstrumentIO
{
	public class InteractiveIO : UserControl
	{
		/// <summary>
		/// Every status line, sent command, response and error message goes through this writer
		/// into the history box; the same writer is exposed as HistoryTextWriter.
		/// </summary>
		private Agilent.TMFramework.InstrumentIO.TextBoxWriter m_historyTextWriter;
		/// <summary>
		/// Holds the worker of the latest write or read so CancelIoOperation can cancel it; it is
		/// not cleared when the operation ends.
		/// </summary>
		private Agilent.TMFramework.InternalUtils.WinForms.ThreadWorker m_threadWorker;
		private string m_resourceName = string.Empty;
		/// <summary>
		/// Milliseconds pushed to the session's timeout attribute on Connect and by the options
		/// dialog; also the denominator of the read progress bar.
		/// </summary>
		private int m_timeout = 5000;
		/// <summary>
		/// Open timeout in milliseconds used by the Connect overloads that do not take one.
		/// </summary>
		private const int s_defaultConnectTimeout = 2000;
		/// <summary>
		/// Upper bound on combo box items, counting the header at index 0, so at most 49 sent
		/// commands are remembered.
		/// </summary>
		private int m_commandHistoryDepth = 50;
		/// <summary>
		/// Set just before a read thread starts; UpdateTimeoutProgress measures elapsed time from
		/// it.
		/// </summary>
		private DateTime m_ioStartTime;
		/// <summary>
		/// Written by ReadThreadWorker.Cancel on the cancelling thread and polled by ReadString on
		/// the read thread, hence volatile.
		/// </summary>
		private volatile bool m_readStringCancel;
		/// <summary>
		/// Byte count requested per viRead call; longer responses take several passes of the read
		/// loop.
		/// </summary>
		private const int s_readBufferSize = 1024;
		/// <summary>
		/// Appended to every written command and stripped, as a set of characters, from the end of
		/// every response.
		/// </summary>
		private string m_eolSequence = "\n";
		private TextBox m_historyTextBox;
		private ToolBar m_toolBar;
		private ImageList m_imageList;
		private ComboBox m_commandComboBox;
		private ToolBarButton m_abortIoToolBarButton;
		private ToolBarButton m_deviceClearToolBarButton;
		private ToolBarButton m_sepToolBarButton1;
		private ToolBarButton m_clearHistoryToolBarButton;
		private ToolBarButton m_readStbToolBarButton;
		private ToolBarButton m_optionsToolBarButton;
		private ToolBarButton m_sepToolBarButton3;
		private ToolBarButton m_systErrorToolBarButton;
		private ToolTip m_toolTip;
		
		/// <summary>
		/// Raised by WriteString and ReadString around each VISA transfer, on whichever thread is
		/// running those methods.
		/// </summary>
		public event EventHandler IOStarting;
		public event EventHandler IOComplete;
		
		private Button m_sendCommandButton;
		private Button m_executeQueryButton;
		private Button m_readButton;
		private Label m_commandLabel;
		private Label m_historyLabel;
		/// <summary>
		/// Key set mirroring the combo box items, used to skip commands already in the history;
		/// StringDictionary lowercases its keys, so commands differing only in case count as
		/// duplicates.
		/// </summary>
		private StringDictionary m_commands;
		private Button m_presetCommandsButton;
		/// <summary>
		/// Preset entries offered by the preset button's context menu; choosing one only fills the
		/// command box and sends nothing.
		/// </summary>
		private string[] m_4882Commands = new string[] {"*IDN?", "*CLS", "*OPC?",
			"*RCL", "*RST", "*SAV", "*STB?", "*TRG", "*TST?"};
		private ProgressBar m_progressBar;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Builds the controls, attaches the history writer to the history box and seeds both the
		/// combo box and the dictionary with a header item, so WriteToInstrument's inserts at index
		/// 1 always land below it.
		/// </summary>
		public InteractiveIO()
		{
			InitializeComponent();

			m_historyTextWriter = new TextBoxWriter(m_historyTextBox);

			// Load all known commands into a dictionary
			m_commands = new StringDictionary();

			// Insert command history header
			string cmdHeader = "<Command History>";
			m_commands.Add(cmdHeader, null);
			m_commandComboBox.Items.Add(cmdHeader);
		}

		/// <summary>
		/// Child components, the history writer and the command set are released only when
		/// disposing, but Disconnect runs in both cases, so the VISA handles are closed and zeroed
		/// either way.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
					components.Dispose();

				if (m_historyTextWriter != null)
					m_historyTextWriter.Close();

				if (m_commands != null)
					m_commands.Clear();
			}
			
			Disconnect();

			base.Dispose(disposing);
		}

		#region Windows Forms generated code
		/// <summary>
		/// Applies layout and text from the resource file and wires the click and key handlers; the
		/// toolbar button order set here matters because ConfigureForIoOperation treats Buttons[0]
		/// as the abort button.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InteractiveIO));
			this.m_readButton = new System.Windows.Forms.Button();
			this.m_clearHistoryToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_abortIoToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_presetCommandsButton = new System.Windows.Forms.Button();
			this.m_imageList = new System.Windows.Forms.ImageList(this.components);
			this.m_deviceClearToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_readStbToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_toolBar = new System.Windows.Forms.ToolBar();
			this.m_sepToolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.m_sepToolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.m_optionsToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.m_historyLabel = new System.Windows.Forms.Label();
			this.m_historyTextBox = new System.Windows.Forms.TextBox();
			this.m_commandComboBox = new System.Windows.Forms.ComboBox();
			this.m_commandLabel = new System.Windows.Forms.Label();
			this.m_sendCommandButton = new System.Windows.Forms.Button();
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_executeQueryButton = new System.Windows.Forms.Button();
			this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.m_systErrorToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// m_readButton
			// 
			this.m_readButton.AccessibleDescription = resources.GetString("m_readButton.AccessibleDescription");
			this.m_readButton.AccessibleName = resources.GetString("m_readButton.AccessibleName");
			this.m_readButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_readButton.Anchor")));
			this.m_readButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_readButton.BackgroundImage")));
			this.m_readButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_readButton.Dock")));
			this.m_readButton.Enabled = ((bool)(resources.GetObject("m_readButton.Enabled")));
			this.m_readButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_readButton.FlatStyle")));
			this.m_readButton.Font = ((System.Drawing.Font)(resources.GetObject("m_readButton.Font")));
			this.m_readButton.Image = ((System.Drawing.Image)(resources.GetObject("m_readButton.Image")));
			this.m_readButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_readButton.ImageAlign")));
			this.m_readButton.ImageIndex = ((int)(resources.GetObject("m_readButton.ImageIndex")));
			this.m_readButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_readButton.ImeMode")));
			this.m_readButton.Location = ((System.Drawing.Point)(resources.GetObject("m_readButton.Location")));
			this.m_readButton.Name = "m_readButton";
			this.m_readButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_readButton.RightToLeft")));
			this.m_readButton.Size = ((System.Drawing.Size)(resources.GetObject("m_readButton.Size")));
			this.m_readButton.TabIndex = ((int)(resources.GetObject("m_readButton.TabIndex")));
			this.m_readButton.Text = resources.GetString("m_readButton.Text");
			this.m_readButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_readButton.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_readButton, resources.GetString("m_readButton.ToolTip"));
			this.m_readButton.Visible = ((bool)(resources.GetObject("m_readButton.Visible")));
			this.m_readButton.Click += new System.EventHandler(this.ReadButtonClick);
			// 
			// m_clearHistoryToolBarButton
			// 
			this.m_clearHistoryToolBarButton.Enabled = ((bool)(resources.GetObject("m_clearHistoryToolBarButton.Enabled")));
			this.m_clearHistoryToolBarButton.ImageIndex = ((int)(resources.GetObject("m_clearHistoryToolBarButton.ImageIndex")));
			this.m_clearHistoryToolBarButton.Text = resources.GetString("m_clearHistoryToolBarButton.Text");
			this.m_clearHistoryToolBarButton.ToolTipText = resources.GetString("m_clearHistoryToolBarButton.ToolTipText");
			this.m_clearHistoryToolBarButton.Visible = ((bool)(resources.GetObject("m_clearHistoryToolBarButton.Visible")));
			// 
			// m_abortIoToolBarButton
			// 
			this.m_abortIoToolBarButton.Enabled = ((bool)(resources.GetObject("m_abortIoToolBarButton.Enabled")));
			this.m_abortIoToolBarButton.ImageIndex = ((int)(resources.GetObject("m_abortIoToolBarButton.ImageIndex")));
			this.m_abortIoToolBarButton.Text = resources.GetString("m_abortIoToolBarButton.Text");
			this.m_abortIoToolBarButton.ToolTipText = resources.GetString("m_abortIoToolBarButton.ToolTipText");
			this.m_abortIoToolBarButton.Visible = ((bool)(resources.GetObject("m_abortIoToolBarButton.Visible")));
			// 
			// m_presetCommandsButton
			// 
			this.m_presetCommandsButton.AccessibleDescription = resources.GetString("m_presetCommandsButton.AccessibleDescription");
			this.m_presetCommandsButton.AccessibleName = resources.GetString("m_presetCommandsButton.AccessibleName");
			this.m_presetCommandsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_presetCommandsButton.Anchor")));
			this.m_presetCommandsButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_presetCommandsButton.BackgroundImage")));
			this.m_presetCommandsButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_presetCommandsButton.Dock")));
			this.m_presetCommandsButton.Enabled = ((bool)(resources.GetObject("m_presetCommandsButton.Enabled")));
			this.m_presetCommandsButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_presetCommandsButton.FlatStyle")));
			this.m_presetCommandsButton.Font = ((System.Drawing.Font)(resources.GetObject("m_presetCommandsButton.Font")));
			this.m_presetCommandsButton.Image = ((System.Drawing.Image)(resources.GetObject("m_presetCommandsButton.Image")));
			this.m_presetCommandsButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_presetCommandsButton.ImageAlign")));
			this.m_presetCommandsButton.ImageIndex = ((int)(resources.GetObject("m_presetCommandsButton.ImageIndex")));
			this.m_presetCommandsButton.ImageList = this.m_imageList;
			this.m_presetCommandsButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_presetCommandsButton.ImeMode")));
			this.m_presetCommandsButton.Location = ((System.Drawing.Point)(resources.GetObject("m_presetCommandsButton.Location")));
			this.m_presetCommandsButton.Name = "m_presetCommandsButton";
			this.m_presetCommandsButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_presetCommandsButton.RightToLeft")));
			this.m_presetCommandsButton.Size = ((System.Drawing.Size)(resources.GetObject("m_presetCommandsButton.Size")));
			this.m_presetCommandsButton.TabIndex = ((int)(resources.GetObject("m_presetCommandsButton.TabIndex")));
			this.m_presetCommandsButton.Text = resources.GetString("m_presetCommandsButton.Text");
			this.m_presetCommandsButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_presetCommandsButton.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_presetCommandsButton, resources.GetString("m_presetCommandsButton.ToolTip"));
			this.m_presetCommandsButton.Visible = ((bool)(resources.GetObject("m_presetCommandsButton.Visible")));
			this.m_presetCommandsButton.Click += new System.EventHandler(this.PresetButtonClick);
			// 
			// m_imageList
			// 
			this.m_imageList.ImageSize = ((System.Drawing.Size)(resources.GetObject("m_imageList.ImageSize")));
			this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
			this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_deviceClearToolBarButton
			// 
			this.m_deviceClearToolBarButton.Enabled = ((bool)(resources.GetObject("m_deviceClearToolBarButton.Enabled")));
			this.m_deviceClearToolBarButton.ImageIndex = ((int)(resources.GetObject("m_deviceClearToolBarButton.ImageIndex")));
			this.m_deviceClearToolBarButton.Text = resources.GetString("m_deviceClearToolBarButton.Text");
			this.m_deviceClearToolBarButton.ToolTipText = resources.GetString("m_deviceClearToolBarButton.ToolTipText");
			this.m_deviceClearToolBarButton.Visible = ((bool)(resources.GetObject("m_deviceClearToolBarButton.Visible")));
			// 
			// m_readStbToolBarButton
			// 
			this.m_readStbToolBarButton.Enabled = ((bool)(resources.GetObject("m_readStbToolBarButton.Enabled")));
			this.m_readStbToolBarButton.ImageIndex = ((int)(resources.GetObject("m_readStbToolBarButton.ImageIndex")));
			this.m_readStbToolBarButton.Text = resources.GetString("m_readStbToolBarButton.Text");
			this.m_readStbToolBarButton.ToolTipText = resources.GetString("m_readStbToolBarButton.ToolTipText");
			this.m_readStbToolBarButton.Visible = ((bool)(resources.GetObject("m_readStbToolBarButton.Visible")));
			// 
			// m_toolBar
			// 
			this.m_toolBar.AccessibleDescription = resources.GetString("m_toolBar.AccessibleDescription");
			this.m_toolBar.AccessibleName = resources.GetString("m_toolBar.AccessibleName");
			this.m_toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_toolBar.Anchor")));
			this.m_toolBar.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("m_toolBar.Appearance")));
			this.m_toolBar.AutoSize = ((bool)(resources.GetObject("m_toolBar.AutoSize")));
			this.m_toolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_toolBar.BackgroundImage")));
			this.m_toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						 this.m_abortIoToolBarButton,
																						 this.m_sepToolBarButton1,
																						 this.m_deviceClearToolBarButton,
																						 this.m_readStbToolBarButton,
																						 this.m_systErrorToolBarButton,
																						 this.m_sepToolBarButton3,
																						 this.m_clearHistoryToolBarButton,
																						 this.m_optionsToolBarButton});
			this.m_toolBar.ButtonSize = ((System.Drawing.Size)(resources.GetObject("m_toolBar.ButtonSize")));
			this.m_toolBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_toolBar.Dock")));
			this.m_toolBar.DropDownArrows = ((bool)(resources.GetObject("m_toolBar.DropDownArrows")));
			this.m_toolBar.Enabled = ((bool)(resources.GetObject("m_toolBar.Enabled")));
			this.m_toolBar.Font = ((System.Drawing.Font)(resources.GetObject("m_toolBar.Font")));
			this.m_toolBar.ImageList = this.m_imageList;
			this.m_toolBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_toolBar.ImeMode")));
			this.m_toolBar.Location = ((System.Drawing.Point)(resources.GetObject("m_toolBar.Location")));
			this.m_toolBar.Name = "m_toolBar";
			this.m_toolBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_toolBar.RightToLeft")));
			this.m_toolBar.ShowToolTips = ((bool)(resources.GetObject("m_toolBar.ShowToolTips")));
			this.m_toolBar.Size = ((System.Drawing.Size)(resources.GetObject("m_toolBar.Size")));
			this.m_toolBar.TabIndex = ((int)(resources.GetObject("m_toolBar.TabIndex")));
			this.m_toolBar.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("m_toolBar.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_toolBar, resources.GetString("m_toolBar.ToolTip"));
			this.m_toolBar.Visible = ((bool)(resources.GetObject("m_toolBar.Visible")));
			this.m_toolBar.Wrappable = ((bool)(resources.GetObject("m_toolBar.Wrappable")));
			this.m_toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolBarButtonClick);
			// 
			// m_sepToolBarButton1
			// 
			this.m_sepToolBarButton1.Enabled = ((bool)(resources.GetObject("m_sepToolBarButton1.Enabled")));
			this.m_sepToolBarButton1.ImageIndex = ((int)(resources.GetObject("m_sepToolBarButton1.ImageIndex")));
			this.m_sepToolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.m_sepToolBarButton1.Text = resources.GetString("m_sepToolBarButton1.Text");
			this.m_sepToolBarButton1.ToolTipText = resources.GetString("m_sepToolBarButton1.ToolTipText");
			this.m_sepToolBarButton1.Visible = ((bool)(resources.GetObject("m_sepToolBarButton1.Visible")));
			// 
			// m_sepToolBarButton3
			// 
			this.m_sepToolBarButton3.Enabled = ((bool)(resources.GetObject("m_sepToolBarButton3.Enabled")));
			this.m_sepToolBarButton3.ImageIndex = ((int)(resources.GetObject("m_sepToolBarButton3.ImageIndex")));
			this.m_sepToolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.m_sepToolBarButton3.Text = resources.GetString("m_sepToolBarButton3.Text");
			this.m_sepToolBarButton3.ToolTipText = resources.GetString("m_sepToolBarButton3.ToolTipText");
			this.m_sepToolBarButton3.Visible = ((bool)(resources.GetObject("m_sepToolBarButton3.Visible")));
			// 
			// m_optionsToolBarButton
			// 
			this.m_optionsToolBarButton.Enabled = ((bool)(resources.GetObject("m_optionsToolBarButton.Enabled")));
			this.m_optionsToolBarButton.ImageIndex = ((int)(resources.GetObject("m_optionsToolBarButton.ImageIndex")));
			this.m_optionsToolBarButton.Text = resources.GetString("m_optionsToolBarButton.Text");
			this.m_optionsToolBarButton.ToolTipText = resources.GetString("m_optionsToolBarButton.ToolTipText");
			this.m_optionsToolBarButton.Visible = ((bool)(resources.GetObject("m_optionsToolBarButton.Visible")));
			// 
			// m_historyLabel
			// 
			this.m_historyLabel.AccessibleDescription = resources.GetString("m_historyLabel.AccessibleDescription");
			this.m_historyLabel.AccessibleName = resources.GetString("m_historyLabel.AccessibleName");
			this.m_historyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_historyLabel.Anchor")));
			this.m_historyLabel.AutoSize = ((bool)(resources.GetObject("m_historyLabel.AutoSize")));
			this.m_historyLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_historyLabel.Dock")));
			this.m_historyLabel.Enabled = ((bool)(resources.GetObject("m_historyLabel.Enabled")));
			this.m_historyLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_historyLabel.Font")));
			this.m_historyLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_historyLabel.Image")));
			this.m_historyLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_historyLabel.ImageAlign")));
			this.m_historyLabel.ImageIndex = ((int)(resources.GetObject("m_historyLabel.ImageIndex")));
			this.m_historyLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_historyLabel.ImeMode")));
			this.m_historyLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_historyLabel.Location")));
			this.m_historyLabel.Name = "m_historyLabel";
			this.m_historyLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_historyLabel.RightToLeft")));
			this.m_historyLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_historyLabel.Size")));
			this.m_historyLabel.TabIndex = ((int)(resources.GetObject("m_historyLabel.TabIndex")));
			this.m_historyLabel.Text = resources.GetString("m_historyLabel.Text");
			this.m_historyLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_historyLabel.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_historyLabel, resources.GetString("m_historyLabel.ToolTip"));
			this.m_historyLabel.Visible = ((bool)(resources.GetObject("m_historyLabel.Visible")));
			// 
			// m_historyTextBox
			// 
			this.m_historyTextBox.AcceptsReturn = true;
			this.m_historyTextBox.AccessibleDescription = resources.GetString("m_historyTextBox.AccessibleDescription");
			this.m_historyTextBox.AccessibleName = resources.GetString("m_historyTextBox.AccessibleName");
			this.m_historyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_historyTextBox.Anchor")));
			this.m_historyTextBox.AutoSize = ((bool)(resources.GetObject("m_historyTextBox.AutoSize")));
			this.m_historyTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_historyTextBox.BackgroundImage")));
			this.m_historyTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_historyTextBox.Dock")));
			this.m_historyTextBox.Enabled = ((bool)(resources.GetObject("m_historyTextBox.Enabled")));
			this.m_historyTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_historyTextBox.Font")));
			this.m_historyTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_historyTextBox.ImeMode")));
			this.m_historyTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_historyTextBox.Location")));
			this.m_historyTextBox.MaxLength = ((int)(resources.GetObject("m_historyTextBox.MaxLength")));
			this.m_historyTextBox.Multiline = ((bool)(resources.GetObject("m_historyTextBox.Multiline")));
			this.m_historyTextBox.Name = "m_historyTextBox";
			this.m_historyTextBox.PasswordChar = ((char)(resources.GetObject("m_historyTextBox.PasswordChar")));
			this.m_historyTextBox.ReadOnly = true;
			this.m_historyTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_historyTextBox.RightToLeft")));
			this.m_historyTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_historyTextBox.ScrollBars")));
			this.m_historyTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_historyTextBox.Size")));
			this.m_historyTextBox.TabIndex = ((int)(resources.GetObject("m_historyTextBox.TabIndex")));
			this.m_historyTextBox.TabStop = false;
			this.m_historyTextBox.Text = resources.GetString("m_historyTextBox.Text");
			this.m_historyTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_historyTextBox.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_historyTextBox, resources.GetString("m_historyTextBox.ToolTip"));
			this.m_historyTextBox.Visible = ((bool)(resources.GetObject("m_historyTextBox.Visible")));
			this.m_historyTextBox.WordWrap = ((bool)(resources.GetObject("m_historyTextBox.WordWrap")));
			// 
			// m_commandComboBox
			// 
			this.m_commandComboBox.AccessibleDescription = resources.GetString("m_commandComboBox.AccessibleDescription");
			this.m_commandComboBox.AccessibleName = resources.GetString("m_commandComboBox.AccessibleName");
			this.m_commandComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commandComboBox.Anchor")));
			this.m_commandComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_commandComboBox.BackgroundImage")));
			this.m_commandComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_commandComboBox.Dock")));
			this.m_commandComboBox.DropDownWidth = 50;
			this.m_commandComboBox.Enabled = ((bool)(resources.GetObject("m_commandComboBox.Enabled")));
			this.m_commandComboBox.Font = ((System.Drawing.Font)(resources.GetObject("m_commandComboBox.Font")));
			this.m_commandComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_commandComboBox.ImeMode")));
			this.m_commandComboBox.IntegralHeight = ((bool)(resources.GetObject("m_commandComboBox.IntegralHeight")));
			this.m_commandComboBox.ItemHeight = ((int)(resources.GetObject("m_commandComboBox.ItemHeight")));
			this.m_commandComboBox.Location = ((System.Drawing.Point)(resources.GetObject("m_commandComboBox.Location")));
			this.m_commandComboBox.MaxDropDownItems = ((int)(resources.GetObject("m_commandComboBox.MaxDropDownItems")));
			this.m_commandComboBox.MaxLength = ((int)(resources.GetObject("m_commandComboBox.MaxLength")));
			this.m_commandComboBox.Name = "m_commandComboBox";
			this.m_commandComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_commandComboBox.RightToLeft")));
			this.m_commandComboBox.Size = ((System.Drawing.Size)(resources.GetObject("m_commandComboBox.Size")));
			this.m_commandComboBox.TabIndex = ((int)(resources.GetObject("m_commandComboBox.TabIndex")));
			this.m_commandComboBox.Text = resources.GetString("m_commandComboBox.Text");
			this.m_toolTip.SetToolTip(this.m_commandComboBox, resources.GetString("m_commandComboBox.ToolTip"));
			this.m_commandComboBox.Visible = ((bool)(resources.GetObject("m_commandComboBox.Visible")));
			this.m_commandComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CommandComboBox_KeyPress);
			// 
			// m_commandLabel
			// 
			this.m_commandLabel.AccessibleDescription = resources.GetString("m_commandLabel.AccessibleDescription");
			this.m_commandLabel.AccessibleName = resources.GetString("m_commandLabel.AccessibleName");
			this.m_commandLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_commandLabel.Anchor")));
			this.m_commandLabel.AutoSize = ((bool)(resources.GetObject("m_commandLabel.AutoSize")));
			this.m_commandLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_commandLabel.Dock")));
			this.m_commandLabel.Enabled = ((bool)(resources.GetObject("m_commandLabel.Enabled")));
			this.m_commandLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_commandLabel.Font")));
			this.m_commandLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_commandLabel.Image")));
			this.m_commandLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_commandLabel.ImageAlign")));
			this.m_commandLabel.ImageIndex = ((int)(resources.GetObject("m_commandLabel.ImageIndex")));
			this.m_commandLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_commandLabel.ImeMode")));
			this.m_commandLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_commandLabel.Location")));
			this.m_commandLabel.Name = "m_commandLabel";
			this.m_commandLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_commandLabel.RightToLeft")));
			this.m_commandLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_commandLabel.Size")));
			this.m_commandLabel.TabIndex = ((int)(resources.GetObject("m_commandLabel.TabIndex")));
			this.m_commandLabel.Text = resources.GetString("m_commandLabel.Text");
			this.m_commandLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_commandLabel.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_commandLabel, resources.GetString("m_commandLabel.ToolTip"));
			this.m_commandLabel.Visible = ((bool)(resources.GetObject("m_commandLabel.Visible")));
			// 
			// m_sendCommandButton
			// 
			this.m_sendCommandButton.AccessibleDescription = resources.GetString("m_sendCommandButton.AccessibleDescription");
			this.m_sendCommandButton.AccessibleName = resources.GetString("m_sendCommandButton.AccessibleName");
			this.m_sendCommandButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_sendCommandButton.Anchor")));
			this.m_sendCommandButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_sendCommandButton.BackgroundImage")));
			this.m_sendCommandButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_sendCommandButton.Dock")));
			this.m_sendCommandButton.Enabled = ((bool)(resources.GetObject("m_sendCommandButton.Enabled")));
			this.m_sendCommandButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_sendCommandButton.FlatStyle")));
			this.m_sendCommandButton.Font = ((System.Drawing.Font)(resources.GetObject("m_sendCommandButton.Font")));
			this.m_sendCommandButton.Image = ((System.Drawing.Image)(resources.GetObject("m_sendCommandButton.Image")));
			this.m_sendCommandButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sendCommandButton.ImageAlign")));
			this.m_sendCommandButton.ImageIndex = ((int)(resources.GetObject("m_sendCommandButton.ImageIndex")));
			this.m_sendCommandButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_sendCommandButton.ImeMode")));
			this.m_sendCommandButton.Location = ((System.Drawing.Point)(resources.GetObject("m_sendCommandButton.Location")));
			this.m_sendCommandButton.Name = "m_sendCommandButton";
			this.m_sendCommandButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_sendCommandButton.RightToLeft")));
			this.m_sendCommandButton.Size = ((System.Drawing.Size)(resources.GetObject("m_sendCommandButton.Size")));
			this.m_sendCommandButton.TabIndex = ((int)(resources.GetObject("m_sendCommandButton.TabIndex")));
			this.m_sendCommandButton.Text = resources.GetString("m_sendCommandButton.Text");
			this.m_sendCommandButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_sendCommandButton.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_sendCommandButton, resources.GetString("m_sendCommandButton.ToolTip"));
			this.m_sendCommandButton.Visible = ((bool)(resources.GetObject("m_sendCommandButton.Visible")));
			this.m_sendCommandButton.Click += new System.EventHandler(this.WriteLineButtonClick);
			// 
			// m_progressBar
			// 
			this.m_progressBar.AccessibleDescription = resources.GetString("m_progressBar.AccessibleDescription");
			this.m_progressBar.AccessibleName = resources.GetString("m_progressBar.AccessibleName");
			this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_progressBar.Anchor")));
			this.m_progressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_progressBar.BackgroundImage")));
			this.m_progressBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_progressBar.Dock")));
			this.m_progressBar.Enabled = ((bool)(resources.GetObject("m_progressBar.Enabled")));
			this.m_progressBar.Font = ((System.Drawing.Font)(resources.GetObject("m_progressBar.Font")));
			this.m_progressBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_progressBar.ImeMode")));
			this.m_progressBar.Location = ((System.Drawing.Point)(resources.GetObject("m_progressBar.Location")));
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_progressBar.RightToLeft")));
			this.m_progressBar.Size = ((System.Drawing.Size)(resources.GetObject("m_progressBar.Size")));
			this.m_progressBar.TabIndex = ((int)(resources.GetObject("m_progressBar.TabIndex")));
			this.m_progressBar.Text = resources.GetString("m_progressBar.Text");
			this.m_toolTip.SetToolTip(this.m_progressBar, resources.GetString("m_progressBar.ToolTip"));
			this.m_progressBar.Visible = ((bool)(resources.GetObject("m_progressBar.Visible")));
			// 
			// m_executeQueryButton
			// 
			this.m_executeQueryButton.AccessibleDescription = resources.GetString("m_executeQueryButton.AccessibleDescription");
			this.m_executeQueryButton.AccessibleName = resources.GetString("m_executeQueryButton.AccessibleName");
			this.m_executeQueryButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_executeQueryButton.Anchor")));
			this.m_executeQueryButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_executeQueryButton.BackgroundImage")));
			this.m_executeQueryButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_executeQueryButton.Dock")));
			this.m_executeQueryButton.Enabled = ((bool)(resources.GetObject("m_executeQueryButton.Enabled")));
			this.m_executeQueryButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_executeQueryButton.FlatStyle")));
			this.m_executeQueryButton.Font = ((System.Drawing.Font)(resources.GetObject("m_executeQueryButton.Font")));
			this.m_executeQueryButton.Image = ((System.Drawing.Image)(resources.GetObject("m_executeQueryButton.Image")));
			this.m_executeQueryButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_executeQueryButton.ImageAlign")));
			this.m_executeQueryButton.ImageIndex = ((int)(resources.GetObject("m_executeQueryButton.ImageIndex")));
			this.m_executeQueryButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_executeQueryButton.ImeMode")));
			this.m_executeQueryButton.Location = ((System.Drawing.Point)(resources.GetObject("m_executeQueryButton.Location")));
			this.m_executeQueryButton.Name = "m_executeQueryButton";
			this.m_executeQueryButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_executeQueryButton.RightToLeft")));
			this.m_executeQueryButton.Size = ((System.Drawing.Size)(resources.GetObject("m_executeQueryButton.Size")));
			this.m_executeQueryButton.TabIndex = ((int)(resources.GetObject("m_executeQueryButton.TabIndex")));
			this.m_executeQueryButton.Text = resources.GetString("m_executeQueryButton.Text");
			this.m_executeQueryButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_executeQueryButton.TextAlign")));
			this.m_toolTip.SetToolTip(this.m_executeQueryButton, resources.GetString("m_executeQueryButton.ToolTip"));
			this.m_executeQueryButton.Visible = ((bool)(resources.GetObject("m_executeQueryButton.Visible")));
			this.m_executeQueryButton.Click += new System.EventHandler(this.ExecuteQueryButtonClick);
			// 
			// m_systErrorToolBarButton
			// 
			this.m_systErrorToolBarButton.Enabled = ((bool)(resources.GetObject("m_systErrorToolBarButton.Enabled")));
			this.m_systErrorToolBarButton.ImageIndex = ((int)(resources.GetObject("m_systErrorToolBarButton.ImageIndex")));
			this.m_systErrorToolBarButton.Text = resources.GetString("m_systErrorToolBarButton.Text");
			this.m_systErrorToolBarButton.ToolTipText = resources.GetString("m_systErrorToolBarButton.ToolTipText");
			this.m_systErrorToolBarButton.Visible = ((bool)(resources.GetObject("m_systErrorToolBarButton.Visible")));
			// 
			// InteractiveIO
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_commandComboBox);
			this.Controls.Add(this.m_executeQueryButton);
			this.Controls.Add(this.m_progressBar);
			this.Controls.Add(this.m_presetCommandsButton);
			this.Controls.Add(this.m_readButton);
			this.Controls.Add(this.m_sendCommandButton);
			this.Controls.Add(this.m_historyLabel);
			this.Controls.Add(this.m_toolBar);
			this.Controls.Add(this.m_historyTextBox);
			this.Controls.Add(this.m_commandLabel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "InteractiveIO";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.m_toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		/// <summary>
		/// Only stored here; the parameterless Connect reads it, and a successful Connect
		/// overwrites it with the name actually opened.
		/// </summary>
		[Category("Behavior")]
		[Description("VISA resource name such as GPIB0::22::INSTR")]
		public string ResourceName
		{
			get
			{
				return m_resourceName;
			}
			set
			{
				m_resourceName = value;
			}
		}

		/// <summary>
		/// The setter stores the value without touching an open session; the value reaches the
		/// session at the next Connect, whereas DisplayOptions applies it at once.
		/// </summary>
		[Category("Behavior")]
		[Description("Gets or sets the timeout value used when querying the " +
			"instrument")]
		[DefaultValue(5000)]
		public int Timeout
		{
			get
			{
				return m_timeout;
			}
			set
			{
				m_timeout = value;
			}
		}

		[Category("Appearance")]
		[Description("Enables or disables display of the ToolBar")]
		public bool ToolBarVisible
		{
			get
			{
				return m_toolBar.Visible;
			}
			set
			{
				m_toolBar.Visible = value;
			}
		}

		[Browsable(false)]
		public TextWriter HistoryTextWriter
		{
			get
			{
				return m_historyTextWriter;
			}
		}
		#endregion

		/// <summary>
		/// VISA handles for the resource manager and the session; zero means not open, and the I/O
		/// methods test m_vi against zero rather than m_connected.
		/// </summary>
		private int m_viDefRM;
		private int m_vi;
		/// <summary>
		/// True only after every step of Connect has succeeded; cleared at the start of Connect and
		/// by Disconnect.
		/// </summary>
		private bool m_connected;

		public bool IsConnected()
		{
			return m_connected;
		}

		/// <summary>
		/// The shorter overloads fill in access mode 0 and the 2000 ms open timeout.
		/// </summary>
		public void Connect()
		{
			Connect(m_resourceName, 0, s_defaultConnectTimeout);
		}

		public void Connect(string resourceName)
		{
			Connect(resourceName, 0, s_defaultConnectTimeout);
		}

		public void Connect(string resourceName, int accessMode)
		{
			Connect(resourceName, accessMode, s_defaultConnectTimeout);
		}

		/// <summary>
		/// Closes any existing session first, then opens the resource manager and session, enables
		/// term-char termination where the resource needs it, and applies m_timeout. Any VISA
		/// failure raises InteractiveIoException, which is caught here and written to the history,
		/// leaving m_connected false.
		/// </summary>
		public void Connect(string resourceName, int accessMode, int openTimeout)
		{
			if (m_vi != 0)
				this.Disconnect();

			m_connected = false;

			try
			{
				// Open the default resource manager
				int result = VisaInterop.viOpenDefaultRM(ref m_viDefRM);
				if (VisaInteropUtil.Failed(result))
					throw new InteractiveIoException(result, 
                        VisaInteropUtil.GetStatusDescription(m_viDefRM, result));
				
				// Open the resource using the specified timeout
				result = VisaInterop.viOpen(m_viDefRM, resourceName, 
                    accessMode, openTimeout, ref m_vi);
				if (VisaInteropUtil.Failed(result))
					throw new InteractiveIoException(result, 
                        VisaInteropUtil.GetStatusDescription(m_viDefRM, result));

				// The VI_ATTR_TERMCHAR_EN attribute, when set, causes read 
				// operations to terminated on the first termination character 
				// read. However, this only applies on instrument sessions. On 
				// socket sessions, the read is terminated when an END is read.
				// In this case, we need to explicitly set this attribute.
				if (IsTermCharTerminationRequired(m_vi))
				{
					result = VisaInterop.viSetAttribute(m_vi, 
						VisaInterop.VI_ATTR_TERMCHAR_EN, 1);
					if (VisaInteropUtil.Failed(result))
						throw new InteractiveIoException(result, 
                            VisaInteropUtil.GetStatusDescription(m_vi, result));
				}

				// Use ViSetAttribute to set the desired timeout
				this.SetTimeout(m_timeout);

				// Recorded only on success, so a failed Connect keeps the previous name.
				m_resourceName = resourceName;

				// Enable certain buttons
				m_deviceClearToolBarButton.Enabled = true;
				m_readStbToolBarButton.Enabled = true;
				m_systErrorToolBarButton.Enabled = true;
				
				m_connected = true;
			}
			catch (InteractiveIoException ex) 
			{
				this.HandleException(ex);
			}
		}

		/// <summary>
		/// Repeated calls only re-disable the buttons, since each handle is closed only while
		/// non-zero and is then zeroed.
		/// </summary>
		public void Disconnect()
		{
			m_connected = false;

			// Disable buttons
			m_deviceClearToolBarButton.Enabled = false;
			m_readStbToolBarButton.Enabled = false;
			m_systErrorToolBarButton.Enabled = false;

			// Close VISA resources
			if (m_vi != 0)
			{
				VisaInterop.viClose(m_vi);
				m_vi = 0;
			}
			if (m_viDefRM != 0)
			{
				VisaInterop.viClose(m_viDefRM);
				m_viDefRM = 0;
			}
		}

		/// <summary>
		/// The worker's Cancel sleeps on the calling thread, so an abort from the toolbar holds the
		/// UI for up to about 5.2 seconds.
		/// </summary>
		public void CancelIoOperation()
		{
			if (m_threadWorker != null)
			{
				m_threadWorker.Cancel();
			}
		}

		public void ClearHistory()
		{
			m_historyTextWriter.Clear();
		}

		/// <summary>
		/// Logs a marker line first, then sends the VISA device clear synchronously on the calling
		/// thread, not on a worker.
		/// </summary>
		public void DeviceClear()
		{
			if (m_vi == 0)
			{
				this.ShowNotConnectedDialogBox();
				return;
			}

			try
			{
				m_historyTextWriter.WriteLine(SR.GetString("DeviceClear"));

				int result = VisaInterop.viClear(m_vi);
				if (VisaInteropUtil.Failed(result))
					throw new InteractiveIoException(result, 
                        VisaInteropUtil.GetStatusDescription(m_vi, result));
			}
			catch (InteractiveIoException ex)
			{
				this.HandleException(ex);
			}
		}
		
		/// <summary>
		/// Reads the status byte synchronously; for example, a byte of 66 is logged as "&lt;- 0x42,
		/// (66)".
		/// </summary>
		public void ReadSTB()
		{
			if (m_vi == 0)
			{
				this.ShowNotConnectedDialogBox();
				return;
			}

			try
			{
				m_historyTextWriter.WriteLine(SR.GetString("ReadStatusByte"));
								
				short stb = 0;
				int result = VisaInterop.viReadSTB(m_vi, ref stb);
				if (VisaInteropUtil.Failed(result))
					throw new InteractiveIoException(result,
                        VisaInteropUtil.GetStatusDescription(m_vi, result));

				m_historyTextWriter.WriteLine("<- 0x{0:X2}, ({0})", stb);
			}
			catch (InteractiveIoException ex)
			{
				this.HandleException(ex);
			}
		}
		
		/// <summary>
		/// Reads only when the write finished without cancellation or error; the query text is also
		/// added to the command history like a typed command.
		/// </summary>
		public void QuerySystemError()
		{
			if (this.WriteToInstrument("SYST:ERR?") == true) 
                this.ReadFromInstrument();
		}

		/// <summary>
		/// The EOL sequence is taken as soon as OK is pressed. With an open session the new timeout
		/// goes to the session first, and m_timeout changes only if that succeeds; without a
		/// session it is just stored for the next Connect.
		/// </summary>
		public void DisplayOptions()
		{
			OptionsDlg optionsDlg = null;
			try
			{
				// Init the dialog box
				optionsDlg = new OptionsDlg();
				optionsDlg.StartPosition = FormStartPosition.CenterParent;
				optionsDlg.Timeout = m_timeout;
				optionsDlg.EolSequence = m_eolSequence;

				// Show the dialog box
				if (optionsDlg.ShowDialog(this) == DialogResult.OK)
				{
					// Handle the results
					m_eolSequence = optionsDlg.EolSequence;
					if (m_vi != 0)
					{
						try
						{
							SetTimeout(optionsDlg.Timeout);
							m_timeout = optionsDlg.Timeout;
						}
						catch (InteractiveIoException ex)
						{
							this.HandleException(ex);
						}
					}
					else
					{
						m_timeout = optionsDlg.Timeout;
					}
				}
			}
			finally
			{
				if (optionsDlg != null)
					optionsDlg.Dispose();
			}
		}

		/// <summary>
		/// Timer tick during a read that shows elapsed time as a percentage of m_timeout, clamped
		/// to the bar's range. With a 5000 ms timeout, 2500 ms elapsed gives 50, and 7000 ms gives
		/// 140, which is clamped to the maximum. Incrementing by the difference leaves Value equal
		/// to the computed figure. A timeout of -1 leaves the bar untouched.
		/// </summary>
		private void UpdateTimeoutProgress(object sender, EventArgs e)
		{
			if (m_timeout == -1)
				return;

			TimeSpan ioTime = DateTime.Now - m_ioStartTime;
			int progressValue = (int)(ioTime.TotalMilliseconds / m_timeout * 100);
			progressValue = Math.Min(progressValue, m_progressBar.Maximum);
			progressValue = Math.Max(progressValue, m_progressBar.Minimum);

			m_progressBar.Increment(progressValue - m_progressBar.Value);
		}

		/// <summary>
		/// Throws InteractiveIoException on failure; each caller decides whether to log it or let
		/// it propagate.
		/// </summary>
		private void SetTimeout(int timeout)
		{
			int attrTimeout = VisaInterop.VI_ATTR_TMO_VALUE;
			int result = VisaInterop.viSetAttribute(m_vi, attrTimeout, timeout);
			if (VisaInteropUtil.Failed(result))
				throw new InteractiveIoException(result, 
                    VisaInteropUtil.GetStatusDescription(m_vi, result));
		}

		/// <summary>
		/// While I/O runs, only the first toolbar button and the combo box stay usable; afterwards
		/// the abort button is disabled and everything else is re-enabled. The IsDisposed check
		/// guards the calls made from finally blocks after DoEvents loops, during which the control
		/// may have been disposed.
		/// </summary>
		private void ConfigureForIoOperation(bool startingIO)
		{
			if (this.IsDisposed)
				return;

			// Configure the toolbar
			m_toolBar.Buttons[0].Enabled = startingIO;
			for (int i = 1; i < m_toolBar.Buttons.Count; i++)
				m_toolBar.Buttons[i].Enabled = !startingIO;

			// Configure the buttons
			m_readButton.Enabled = !startingIO;
			m_sendCommandButton.Enabled = !startingIO;
			m_executeQueryButton.Enabled = !startingIO;

			// Restore focus for main UI
			m_commandComboBox.Focus();
		}
 
		/// <summary>
		/// Writes the message into the history with the same " ! " prefix HandleException uses; no
		/// window is shown.
		/// </summary>
		private void ShowNotConnectedDialogBox()
		{
			string msg = SR.GetString("NotConnected");
			m_historyTextWriter.WriteLine(" ! " + msg);
		}

		private void HandleException(Exception ex)
		{
			m_historyTextWriter.WriteLine(" ! " + ex.Message);
		}

		private void OnIOStarting(EventArgs e)
		{
			if (IOStarting != null)
				IOStarting(this, e);
		}

		private void OnIOComplete(EventArgs e)
		{
			if (IOComplete != null)
				IOComplete(this, e);
		}

		#region Event handlers

		/// <summary>
		/// Dispatches by button reference; separator buttons match no branch and are ignored.
		/// </summary>
		private void ToolBarButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button == m_abortIoToolBarButton)
			{
				this.CancelIoOperation();
			}
			else if (e.Button == m_clearHistoryToolBarButton)
			{
				this.ClearHistory();
			}
			else if (e.Button == m_deviceClearToolBarButton)
			{
				this.DeviceClear();
			}
			else if (e.Button == m_readStbToolBarButton)
			{
				this.ReadSTB();
			}
			else if (e.Button == m_systErrorToolBarButton)
			{
				this.QuerySystemError();
			}
			else if (e.Button == m_optionsToolBarButton)
			{
				this.DisplayOptions();
			}
		}

		/// <summary>
		/// A new context menu is built on every click and shown at the button's right edge, aligned
		/// with its top.
		/// </summary>
		private void PresetButtonClick(object sender, EventArgs e)
		{
			ContextMenu contextMenu = new ContextMenu();
			foreach (string cmd in m_4882Commands)
			{
				EventHandler eventHandler = this.PresetMenuItemClick;
				MenuItem menuItem = new MenuItem(cmd, eventHandler);
				contextMenu.MenuItems.Add(menuItem);
			}

			contextMenu.Show(m_presetCommandsButton, 
				new Point(m_presetCommandsButton.Width, 0));
		}

		private void PresetMenuItemClick(object sender, EventArgs e)
		{
			MenuItem item = sender as MenuItem;
			if (item == null)
				return;

			m_commandComboBox.Text = item.Text;
			m_commandComboBox.Focus();
		}

		/// <summary>
		/// Enter sends the combo box text and, only if the write completed and the text ends with
		/// '?', reads the reply; other queries need the Read button.
		/// </summary>
		private void CommandComboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Detect Enter key
			if (e.KeyChar == '\r')
			{
				if (this.WriteToInstrument(null) == true && 
					m_commandComboBox.Text.EndsWith("?"))
				{
					this.ReadFromInstrument();
				}
			}
		}

		private void WriteLineButtonClick(object sender, EventArgs e)
		{
			this.WriteToInstrument(null);
		}

		/// <summary>
		/// Returns true only when the write thread finished without cancellation or error, telling
		/// callers that a read may follow. A null command means the current combo box text.
		/// </summary>
		private bool WriteToInstrument(string command)
		{
			bool maybeNeedRead = false;

			if (m_vi == 0)
			{
				this.ShowNotConnectedDialogBox();
				return maybeNeedRead;
			}
			
			try
			{
				// DoEvents in the wait loop lets other input handlers run, so the send, read and
				// query buttons are disabled before the thread starts.
				this.ConfigureForIoOperation(true);

				// If an explicit command was provided then use it
				if (command == null)
					command = m_commandComboBox.Text;

				// Write the command to the history textbox
				string cmdStr = "-> " + command;
				m_historyTextWriter.WriteLine(cmdStr);

				// Locate command in command history dictionary
				if (m_commands.ContainsKey(command) == false)
				{
					// Add the command to command combobox
					m_commands.Add(command, null);
					// New commands go just below the header. With depth 50, an insert that brings
					// the list to 51 items drops the item at index 50, the oldest command, from
					// both the list and the dictionary.
					m_commandComboBox.Items.Insert(1, command);

					// Cull the command history
					if (m_commandComboBox.Items.Count > m_commandHistoryDepth)
					{
						string culled = m_commandComboBox.Items[m_commandHistoryDepth] as string;
						if (culled != null)
							m_commands.Remove(culled);
						m_commandComboBox.Items.RemoveAt(m_commandHistoryDepth);
					}
				}

				// Spool of a background worker thread to handle the I/O
				WriteThreadWorker worker = new WriteThreadWorker(this, 
					command + m_eolSequence);
				m_threadWorker = worker;
				Thread workerThread = new Thread(worker.ThreadProc);
				workerThread.Name = "IoWriteThread";
				workerThread.Start();

				// Spin until either the I/O has completed or the user has
				// canceled the operation. Allow windows message processing
				// while spinning to support pump for the I/O operation.
				while (workerThread.IsAlive)
				{
					Application.DoEvents();
					Thread.Sleep(100);
				}
				
				// Check status of operation
				if (this.IsDisposed == false)
				{
					// If the control was disposed during the loop, nothing is reported;
					// cancellation takes precedence over any stored exception.
					if (worker.Cancelled)
					{
						m_historyTextWriter.WriteLine(" ! Write aborted");
					}
					else
					{
						// Rethrown on the UI thread; the catch below logs it when it is an
						// InteractiveIoException, and other types propagate to the caller.
						if (worker.Exception != null)
							throw worker.Exception;

						if (worker.IsComplete)
							maybeNeedRead = true;
					}
				}
			}
			catch (InteractiveIoException ex)
			{
				this.HandleException(ex);
			}
			finally
			{
				this.ConfigureForIoOperation(false);
			}

			return maybeNeedRead;
		}

		private void ReadButtonClick(object sender, EventArgs e)
		{
			this.ReadFromInstrument();
		}

		/// <summary>
		/// Uses the same thread-and-spin pattern as WriteToInstrument, plus a 200 ms UI timer
		/// driving the timeout progress bar; the response is logged only when the worker completed
		/// without being cancelled.
		/// </summary>
		private void ReadFromInstrument()
		{
			if (m_vi == 0)
			{
				this.ShowNotConnectedDialogBox();
				return;
			}
			
			System.Windows.Forms.Timer timerTimeout = null;
			try
			{
				this.ConfigureForIoOperation(true);

				// Prepare for tracking the I/O progress
				timerTimeout = new System.Windows.Forms.Timer();
				timerTimeout.Interval = 200;
				timerTimeout.Tick += new EventHandler(UpdateTimeoutProgress);

				// Prepare to display I/O progress
				m_progressBar.Text = "Timeout";
				m_progressBar.Value = m_progressBar.Minimum;
				m_progressBar.Visible = true;

				// Spool of a background worker thread to handle the I/O
				ReadThreadWorker worker = new ReadThreadWorker(this);
				m_threadWorker = worker;
				Thread workerThread = new Thread(worker.ThreadProc);
				workerThread.Name = "IoReadThread";
				// Taken just before the thread starts, so progress measures the read itself.
				m_ioStartTime = DateTime.Now;
				workerThread.Start();
				timerTimeout.Start();

				// Spin until either the I/O has completed or the user has
				// canceled the operation. Allow windows message processing
				// while spinning to support pump for the I/O operation.
				while (workerThread.IsAlive)
				{
					Application.DoEvents();
					Thread.Sleep(100);
				}
				
				// Halt updates and rest progress bar
				timerTimeout.Stop();

				// Check status of operation
				if (this.IsDisposed == false)
				{
					if (worker.Cancelled)
					{
						m_historyTextWriter.WriteLine(" ! Read aborted");
					}
					else
					{
						if (worker.Exception != null)
							throw worker.Exception;
						
						// Convert to printable string
						if (worker.IsComplete)
						{
							string rawResponse = worker.Response;
							string strResponse = this.ConvertToPrintableString(rawResponse);
							string cmdStr = "<- " + strResponse;
							m_historyTextWriter.WriteLine(cmdStr);
						}
					}
				}
			}
			catch (InteractiveIoException ex)
			{
				HandleException(ex);
			}
			finally
			{
				this.ConfigureForIoOperation(false);
				m_progressBar.Visible = false;
				// Runs even when an exception escapes, so the bar is always hidden and the timer
				// stopped and disposed.
				if (timerTimeout != null)
				{
					timerTimeout.Stop();
					timerTimeout.Dispose();
				}
			}
		}

		/// <summary>
		/// Unlike the Enter-key path, this reads after any completed write, whether or not the
		/// command ends with '?'.
		/// </summary>
		private void ExecuteQueryButtonClick(object sender, EventArgs e)
		{
			if (this.WriteToInstrument(null))
				this.ReadFromInstrument();
		}
		#endregion

		/// <summary>
		/// Called from WriteThreadWorker.PerformWork. The text is encoded as ASCII, so characters
		/// outside that range are sent as '?'. IOComplete fires even when the write throws.
		/// </summary>
		private void WriteString(string commandOrQuery)
		{
			// Can't do much if we have no VISA session right?
			if (m_vi == 0)
				return;

			try
			{
				this.OnIOStarting(new EventArgs());
				
				int status = 0;
				byte[] buf = ASCIIEncoding.ASCII.GetBytes(commandOrQuery);
				int result = VisaInterop.viWrite(m_vi, buf, buf.Length, ref status);
				if (VisaInteropUtil.Failed(result))
					throw new InteractiveIoException(result, 
                        VisaInteropUtil.GetStatusDescription(m_vi, result));
			}
			finally
			{
				this.OnIOComplete(new EventArgs());
			}
		}

		/// <summary>
		/// Called from ReadThreadWorker.PerformWork. Resets the cancel flag, then reads up to 1024
		/// bytes per pass and appends each pass as ASCII until the loop condition sees a final
		/// status. A failed read throws after IOComplete has been raised.
		/// </summary>
		private string ReadString()
		{
			// Can't do much if we have no VISA session right?
			if (m_vi == 0)
				return string.Empty;

			// Init state variables
			m_readStringCancel = false;

			// Read the data
			int result = 0;
			StringBuilder str = new StringBuilder(s_readBufferSize);
			try
			{
				this.OnIOStarting(new EventArgs());
				byte[] rawData = new byte[s_readBufferSize];
				int expectedLength = 0;			// For 4882 block data
				bool validBlockHdr = false;		// For 4882 block data
				bool firstTimeThru = false;
				
				do
				{
					// Check for cancellation
					if (m_readStringCancel)
					{
						// Cancellation is seen only between reads; a viRead already in progress
						// runs until it returns or times out.
						VisaInterop.viFlush(m_vi, 1);
						break;
					}

					// Read a packet worth of data
					int status = 0;
					// On return, status holds the number of bytes viRead placed in rawData, and
					// only that many are decoded.
					result = VisaInterop.viRead(m_vi, rawData, rawData.Length, ref status);
					if (VisaInteropUtil.Failed(result))
						throw new InteractiveIoException(result, 
                            VisaInteropUtil.GetStatusDescription(m_vi, result));

					// To be consistent with VISA GUIs (Agilent Connection 
					// Expert and Agilent Interactive I/O) we convert the raw
					// bytes directly to ASCII... which may be a loss if we 
					// have characters outside the ASCII range.
					string data = ASCIIEncoding.ASCII.GetString(rawData, 0, status);
					str.Append(data);

					// If we haven't examined the first bit of data then do so
					if (firstTimeThru == false)
					{
						// Only the first chunk is checked for a block header. Example:
						// "#15hello\n" read in one pass gives expectedLength 8, then 8 - 9 = -1,
						// so no block data is outstanding.
						validBlockHdr = IsValid4882BlockHeader(data, out expectedLength);
						firstTimeThru = true;
					}

					// Update for expected length
					if (validBlockHdr)
						expectedLength -= status;

					// Keep reading unless VI_SUCCESS was returned, and while:
					//   - VI_SUCCESS_MAX_CNT was returned, indicating that the
					//     buffer was filled and more data may follow
					//   - VI_SUCCESS_TERM_CHAR was not returned
					//   - VI_SUCCESS_TERM_CHAR was returned but 4882 block data
					//     is still outstanding
				} while (result != 0 &&
					(result == VisaInterop.VI_SUCCESS_MAX_CNT ||
					(result != VisaInterop.VI_SUCCESS_TERM_CHAR || 
					(validBlockHdr && expectedLength > 0))));
			}
			finally
			{
				this.OnIOComplete(new EventArgs());
			}

			string response = str.ToString();

			// Remove any ending EOL characters
			response = response.TrimEnd(m_eolSequence.ToCharArray());

			return response;
		}

		/// <summary>
		/// Parses a '#' block header: '#', one digit n, then n length digits. For "#210..." n is 2
		/// and the length is 10, so binBlockLength is 2 + 2 + 10 = 14, the whole block including
		/// its header. A digit of 0 yields an empty length string, int.Parse throws, and the header
		/// is reported invalid with length -1; too few characters after the digit also yield
		/// invalid.
		/// </summary>
		private bool IsValid4882BlockHeader(string data, out int binBlockLength)
		{
			bool validHdr = false;
			binBlockLength = -1;

			// First character must be '#', and second digit must be within [0-9]
			if (data.Length >= 3 && data[0] == '#' && (data[1] >= '0' && data[1] <= '9'))
			{
				// Number of digits in the length field
				byte num = (byte)(data[1] - '0');
				if (data.Length >= num + 2)
				{
					string lengthStr = data.Substring(2, num);
					try
					{
						// Capture the length
						int length = int.Parse(lengthStr);
						validHdr = true;
						binBlockLength = 2 + num + length;
					}
					catch
					{
						// Ignore
					}
				}
			}

			return validHdr;
		}

		/// <summary>
		/// Tries to convert a text string into a printable version of itself.
		/// Note that this method assumes the string is is ASCII already.
		/// </summary>
		private string ConvertToPrintableString(string str)
		{
			// Check input parameters
			if (str == null || str.Length == 0)
				return string.Empty;

			// Show unprintable character in hex
			string format = '\xAB' + "x{0:X2}" + '\xBB';
			
			// Check for fixed size block data
			int capacity = str[0] == '#' ? str.Length * 5 : str.Length;
			// Each escaped character becomes five characters (marker, x, two hex digits, marker),
			// so a '#' response reserves five times its length; any other response reserves its
			// plain length.
			StringBuilder buffer = new StringBuilder(capacity);
			bool onlyWhitespaceWithinRange = false;

			// Make sure string is only ASCII (since the implementation of 
			// TermChar support, ReadFromInstrument() no longer makes sure
			// that the buffer is encoded correctly).
			for (int i = 0; i < str.Length; i++)
			{
				// This first pass only sets the flag if any character lies outside ' '..'~';
				// control characters such as a newline count.
				if (str[i] < ' ' || str[i] > '~')
				{
					onlyWhitespaceWithinRange = true;
					break;
				}
			}

			// Check to see if the string is within range [' ', '~'], displayed
			// as-in or in hex
			for (int i = 0; i < str.Length; i++)
			{
				// When the flag is set, spaces are written in hex as well. Example: "A B\t"
				// becomes A, the x20 form, B, then the x09 form, while "A B" stays unchanged.
				if (str[i] < ' ' || str[i] > '~' ||
					(onlyWhitespaceWithinRange && str[i] == ' '))
				{
					// The byte cast keeps only the low 8 bits of the character code.
					buffer.AppendFormat(format, (byte)str[i]);
				}
				else
				{
					buffer.Append(str[i]);
				}
			}

			return buffer.ToString();
		}

		/// <summary>
		/// True for SOCKET resources, and for INSTR resources whose interface type equals 4 after
		/// the adjustment below. Any failed attribute query leaves the answer false.
		/// </summary>
		private bool IsTermCharTerminationRequired(int vi)
		{
			bool termCharRqrd = false;

			StringBuilder buffer = new StringBuilder(VisaInterop.VI_FIND_BUFLEN);
			int status = VisaInterop.viGetAttribute(vi, VisaInterop.VI_ATTR_RSRC_CLASS, buffer);
			if (VisaInteropUtil.Succeeded(status))
			{
				string resourceType = buffer.ToString();
				if (string.Compare(resourceType, "SOCKET", true) == 0)
				{
					termCharRqrd = true;
				}
				else if (string.Compare(resourceType, "INSTR", true) == 0)
				{
					short interfaceType = 0;
					int attr = VisaInterop.VI_ATTR_INTF_TYPE;
					status = VisaInterop.viGetAttribute(vi, attr, ref interfaceType);
					if (VisaInteropUtil.Succeeded(status))
					{
						// For interface type 6, a further attribute's value, when it can be read,
						// replaces the type before the comparison with 4.
						if (interfaceType == 6)
						{
							short protocol = 0;
							attr = 268369948;
							status = VisaInterop.viGetAttribute(vi, attr, ref protocol);
							if (VisaInteropUtil.Succeeded(status))
								interfaceType = protocol;
						}

						if (interfaceType == 4)
						{
							termCharRqrd = true;
						}
					}
				}
			}

			return termCharRqrd;
		}

		#region WriteThreadWorker
		/// <summary>
		/// Writes one string through WriteString on its own thread; a write has no cooperative
		/// stop, so Cancel can only wait and then abort.
		/// </summary>
		private class WriteThreadWorker : Agilent.TMFramework.InternalUtils.WinForms.ThreadWorker
		{
			private InteractiveIO m_parent;
			private string m_commandOrQuery;
 
			public WriteThreadWorker(InteractiveIO parent, string commandOrQuery)
			{
				m_parent = parent;
				m_commandOrQuery = commandOrQuery;
			}

			/// <summary>
			/// Sleeps on the caller's thread. Example: a Timeout of 2000 waits 3000 ms, and a
			/// Timeout of 5000 or more waits 5000 ms, before the abort under the lock.
			/// </summary>
			public override void Cancel()
			{
				// Avoid multiple cancel calls
				if (m_cancelled || this.WorkerThread == null)
					return;
				m_cancelled = true;

				// Wait for cancellation a short period past the timeout
				// expiration
				int sleepMs = Math.Min(5000, m_parent.Timeout + 1000);
				Thread.Sleep(sleepMs);
				
				// Still not canceled then the hell with it... just kill the
				// thread.
				lock (this)
				{
					if (this.WorkerThread != null)
						this.WorkerThread.Abort();
				}
			}

			public override void PerformWork()
			{
				m_parent.WriteString(m_commandOrQuery);
			}
		}
		#endregion

		#region ReadThreadWorker
		/// <summary>
		/// Runs ReadString on its own thread and keeps the result for ReadFromInstrument to log
		/// after the thread ends.
		/// </summary>
		private class ReadThreadWorker : Agilent.TMFramework.InternalUtils.WinForms.ThreadWorker
		{
			private InteractiveIO m_parent;
			private string m_response;
 
			public ReadThreadWorker(InteractiveIO parent)
			{
				m_parent = parent;
			}

			public string Response
			{
				get
				{
					return m_response;
				}
			}

			/// <summary>
			/// First asks ReadString to stop through the shared volatile flag and allows 200 ms.
			/// Only if the read is still incomplete does it wait min(5000, Timeout + 1000) ms more
			/// and then abort the thread, rechecking completion under the lock.
			/// </summary>
			public override void Cancel()
			{
				// Avoid multiple cancel calls
				if (m_cancelled || this.WorkerThread == null)
					return;
				m_cancelled = true;

				// Signal the read loop to stop 
				m_parent.m_readStringCancel = true;
				Thread.Sleep(200);

				// Wait for cancellation a short period past the timeout
				// expiration
				if (this.IsComplete == false)
				{
					int sleepMs = Math.Min(5000, m_parent.Timeout + 1000);
					Thread.Sleep(sleepMs);
				
					// Still not canceled then the hell with it... just kill the
					// thread.
					lock (this)
					{
						if (this.IsComplete == false && this.WorkerThread != null)
							this.WorkerThread.Abort();
					}
				}
			}

			public override void PerformWork()
			{
				// Assigned only if ReadString returns normally; when it throws, Response stays
				// null.
				m_response = m_parent.ReadString();
			}
		}
		#endregion
	}
}
