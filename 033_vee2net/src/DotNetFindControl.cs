/*
 * A find pane docked to the left of the type tree: the constructor keeps the tree and its root
 * nodes, then builds the caption, search box, progress bar and result list. ShowProgress is the
 * callback a search reports through; it moves to the UI thread and hands the cancel request back
 * in args.Cancel.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public partial class DotNetFindControl
{
	/// <summary>
	/// A search pane for the type tree: caption with a close box, a search box (Enter searches), a
	/// progress bar and the list of matching types (double click selects one in the tree).
	/// </summary>
	public DotNetFindControl(TreeView treeView)
	{
		m_treeView = treeView;
		m_nodes = treeView.Nodes;
		InitializeComponent();
	}

	private void InitializeComponent()
	{
		m_captionPanel = new Panel();
		m_label = new Label();
		m_closeButton = new Button();
		m_mainPanel = new Panel();
		m_panel = new Panel();
		m_textBox = new DotNetFindTextBox();
		m_progressBar = new ProgressBar();
		m_listView = new ListView();

		SuspendLayout();
		m_captionPanel.Dock = DockStyle.Top;
		m_captionPanel.Height = 20;
		m_captionPanel.BackColor = SystemColors.ActiveCaption;
		m_label.Text = "Find Type";
		m_label.ForeColor = SystemColors.ActiveCaptionText;
		m_label.Dock = DockStyle.Fill;
		m_label.TextAlign = ContentAlignment.MiddleLeft;
		m_closeButton.Dock = DockStyle.Right;
		m_closeButton.Width = 18;
		m_closeButton.FlatStyle = FlatStyle.Flat;
		m_closeButton.FlatAppearance.BorderSize = 0;
		m_closeButton.Click += new EventHandler(CloseButton_Click);
		m_closeButton.Paint += new PaintEventHandler(CloseButton_Paint);
		m_closeButton.MouseEnter += new EventHandler(CloseButton_MouseEnter);
		m_closeButton.MouseLeave += new EventHandler(CloseButton_MouseLeave);
		m_captionPanel.Controls.Add(m_label);
		m_captionPanel.Controls.Add(m_closeButton);

		m_mainPanel.Dock = DockStyle.Fill;
		m_textBox.FindControl = this;
		m_textBox.Location = new Point(4, 4);
		m_textBox.Width = 200;
		m_textBox.KeyUp += new KeyEventHandler(TextBox_KeyUp);
		m_progressBar.Location = new Point(4, 30);
		m_progressBar.Size = new Size(200, 16);
		m_listView.Location = new Point(4, 52);
		m_listView.Size = new Size(200, 200);
		m_listView.View = View.Details;
		m_listView.Columns.Add("Type", 300, HorizontalAlignment.Left);
		m_listView.FullRowSelect = true;
		m_listView.DoubleClick += new EventHandler(ListView_DoubleClick);
		m_listView.SelectedIndexChanged += new EventHandler(ListView_SelectedIndexChanged);
		m_listView.Enter += new EventHandler(ListView_Enter);
		m_mainPanel.Controls.Add(m_textBox);
		m_mainPanel.Controls.Add(m_progressBar);
		m_mainPanel.Controls.Add(m_listView);
		m_mainPanel.Resize += new EventHandler(MainPanel_Resize);

		Controls.Add(m_mainPanel);
		Controls.Add(m_captionPanel);
		Dock = DockStyle.Left;
		Width = 350;
		ResumeLayout();
	}

	private void MainPanel_Resize(object sender, EventArgs e)
	{
		// Leaves a 4-pixel margin on each side with a 50-pixel floor; the list loses 56 pixels of
		// height for the controls above it.
		int width = Math.Max(m_mainPanel.ClientSize.Width - 8, 50);
		m_textBox.Width = width;
		m_progressBar.Width = width;
		m_listView.Size = new Size(width, Math.Max(m_mainPanel.ClientSize.Height - 56, 20));
	}

	/// <summary>
	/// Reports the search's progress: moves the bar, lists a found type and, when the search is
	/// done, fills the bar. Cancel tells the search to stop.
	/// </summary>
	protected void ShowProgress(Thread thread, ShowProgressArgs args)
	{
		// A call from another thread is re-run through Invoke, which waits, so the search thread
		// sees Cancel once the call returns.
		if (thread != Thread.CurrentThread && InvokeRequired)
		{
			Invoke(new ShowProgressHandler(ShowProgress), new object[] {this, args});
			return;
		}
		// The maximum is at least 1 and the value is clamped to it: Current 7 with Max 5 shows 5,
		// and Done always fills the bar.
		m_progressBar.Maximum = Math.Max(args.Max, 1);
		m_progressBar.Value = args.Done ? m_progressBar.Maximum : Math.Min(args.Current, m_progressBar.Maximum);
		if (args.Node != null && !args.Done)
		{
			ListViewItem item = new ListViewItem(args.Node.FullName != null ? args.Node.FullName : args.Node.Text);
			item.Tag = args.Node;
			m_listView.Items.Add(item);
		}
		args.Cancel = m_cancel;
	}

	private void ShowProgress(object sender, ShowProgressArgs args)
	{
		ShowProgress(Thread.CurrentThread, args);
	}
}
