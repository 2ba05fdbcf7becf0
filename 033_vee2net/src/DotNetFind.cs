/*
 * A Windows Forms user control that searches a tree of nodes for TypeNode entries whose text
 * contains the search box text, ignoring case. StartFind clears the result list and runs Find
 * synchronously through a FindDelegate. Find reports the start, each match, periodic progress and
 * completion through ShowProgress with one shared ShowProgressArgs. Pressing Enter in the search
 * box starts a search. Double-clicking a result selects that node in the tree view. The control
 * also paints its own close box and raises CloseButtonClicked when it is clicked.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.Win32;


/////////////////////////////////////////////////
// Enumerations
/////////////////////////////////////////////////

public enum DetailLevel
{
      /// <summary>
      /// Values do not follow declaration order: Full is 0, CreateOnly is 1 and Basic is 2.
      /// </summary>
      Full = 0,
      Basic = 2,
      CreateOnly = 1
}

public enum Direction
{
      InOnly = 0,
      OutOnly = 1,
      InOut = 2
}

public enum TypeKind
{
      /// <summary>
      /// Each value is a distinct power of two, so kinds can be combined with bitwise OR.
      /// </summary>
      IsClass = 1,
      IsEnum = 2,
      IsInterface = 4,
      IsStruct = 8,
      IsNested = 16,
}


// FindDelegate is declared in Events.cs.

/////////////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////////////
//
// DotNetFind User Wintree Control
//
/////////////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////////////

/////////////////////////////////////////////////
// DotNetFindControl class
/////////////////////////////////////////////////
public partial class DotNetFindControl : System.Windows.Forms.UserControl
{
	//////////////////////////////
	// Public member functions
	//////////////////////////////
	
	public int TotalNodes
	{
		// Used as the Total of the progress arguments built in Find.
		set { m_totalNodes = value; }
		get { return m_totalNodes; }
	}

	
	public TreeNodeCollection Nodes
	{
		// The same collection that StartFind passes to Find.
		get { return m_nodes; }
	}

	public void StartFind()
	{
		// reset list
		this.m_listView.Items.Clear();

		// Invoking the delegate directly runs Find on the calling thread and returns only when the
		// search ends.
		new FindDelegate( Find ).Invoke( m_nodes, this.m_textBox.Text );
	}
	
	public void Find( TreeNodeCollection nodes, String findText )
	{
		// The current thread is passed with every progress report.
		Thread thread = Thread.CurrentThread;
		ShowProgressArgs progressArgs = new ShowProgressArgs( m_totalNodes, 0, null );
		// Upper-casing both sides gives a case-insensitive match. An empty search string matches
		// every TypeNode, because IndexOf of an empty string returns 0.
		findText = findText.ToUpper();
		// Counts every node visited: top-level nodes, children and grandchildren, whether or not
		// they are TypeNodes. For a top node with one non-type child holding two TypeNodes, it
		// goes 1, 2, 3, 4, so the report after that child carries 4.
		int current = 0;
		
		ShowProgress( thread, progressArgs );

		int i = 0;
		while ( i < nodes.Count )
		{
			current++;
			TreeNode node = nodes[i];
			int j = 0;
			while ( j < node.Nodes.Count )
			{
				current++;
				TreeNode childNode = node.Nodes[j];
				// A child that is a TypeNode is tested directly. Any other child is treated as a
				// group, and only its own children are tested.
				TypeNode childTypeNode = childNode as TypeNode;
				if ( childTypeNode != null )
				{
					if ( childTypeNode.Text.ToUpper().IndexOf( findText ) >= 0 )
					{
						// found
						progressArgs.Current = current;
						progressArgs.Node = childTypeNode;
						ShowProgress( thread, progressArgs );
						// When Cancel is set after a report, this break leaves the child loop, and
						// the check after that loop then leaves the top-level loop.
						if ( progressArgs.Cancel )
						{
							break;
						}
					}
				}
				else
				{
					int k = 0;
					while ( k < childNode.Nodes.Count )
					{
						current++;
						childTypeNode = childNode.Nodes[k] as TypeNode;
						if ( childTypeNode != null )
						{
							if ( childTypeNode.Text.ToUpper().IndexOf( findText ) >= 0 )
							{
								// found
								progressArgs.Current = current;
								progressArgs.Node = childTypeNode;
								ShowProgress( thread, progressArgs );
								if ( progressArgs.Cancel )
								{
									break;
								}
							}
						}
						k++;
					}

					// A report with no node after each group lets progress advance even when the
					// group held no match.
					progressArgs.Current = current;
					progressArgs.Node = null;
					ShowProgress( thread, progressArgs );
					if( progressArgs.Cancel )
					{
						break;
					}
				}
				j++;
			}
			if( progressArgs.Cancel )
			{
				break;
			}
			i++;
		}
		
		// A final report with Done set is always sent, whether the search finished or was
		// cancelled.
		progressArgs.Done = true;
		ShowProgress( thread, progressArgs );
	}

	public void MoveFocusToSearchBox()
	{
		if ( m_textBox.CanFocus )
		{
			m_textBox.Focus();
			m_textBox.SelectionStart = 0;
			// Selecting all the text lets the next keystroke replace the previous search.
			m_textBox.SelectionLength = m_textBox.Text.Length;
		}
	}
	
	//////////////////////////////
	// Protected member functions
	//////////////////////////////
	
	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged( e );
		// Resizing is skipped until both the text box and the list view exist.
		if ( m_textBox != null  &&  m_listView != null )
		{
			Size size;
			//////////// textbox //////////// 
			size = new Size( m_progressBar.Width, m_textBox.Height );
			m_textBox.Size = size;

			//////////// list view //////////// 
			const int kTop = 20;
			const int kProgressMarginY = 20;
			const int kTotal = kProgressMarginY + kTop;
			
			Size ctrlSize = this.ClientSize;
			// The list fills the client height minus a fixed 40 pixels and the progress bar. For
			// example, a client height of 300 and a bar of 23 give 237.
			size = new Size( m_progressBar.Width, ctrlSize.Height - kTotal - m_progressBar.Height);
			m_listView.Size = size;
		}
	}

	protected void CloseButton_MouseEnter( object sender, EventArgs e )
	{
		m_mouseOverClose = true;
	}

	protected void CloseButton_MouseLeave( object sender, EventArgs e )
	{
		m_mouseOverClose = false;
	}

	protected void CloseButton_Paint( object sender, PaintEventArgs e )
	{
		// paint the close box
		Rectangle rect = new Rectangle( 0, 0, m_closeButton.Width-1, m_closeButton.Height-1 );
		Pen pen;

		// the close button has a thin outline
		if ( !m_mouseOverClose )
		{
			e.Graphics.DrawLine( this.CaptionBackPen, rect.Left , rect.Top, rect.Right, rect.Top );
			e.Graphics.DrawLine( this.CaptionBackPen, rect.Right, rect.Top, rect.Right, rect.Bottom );
			e.Graphics.DrawLine( this.CaptionBackPen, rect.Right, rect.Bottom, rect.Left , rect.Bottom );
			e.Graphics.DrawLine( this.CaptionBackPen, rect.Left , rect.Bottom, rect.Left , rect.Top );
		}
		
		rect.Inflate( -4, -4 );
		e.Graphics.DrawLine( this.CaptionBackPen, rect.Left , rect.Top, rect.Right, rect.Top );
		e.Graphics.DrawLine( this.CaptionBackPen, rect.Right, rect.Top, rect.Right, rect.Bottom );
		e.Graphics.DrawLine( this.CaptionBackPen, rect.Right, rect.Bottom, rect.Left , rect.Bottom );
		e.Graphics.DrawLine( this.CaptionBackPen, rect.Left , rect.Bottom, rect.Left , rect.Top );
		
		// the X
		pen = this.CaptionForePen;
		// Shrinks the cross so that it fits the inner square. For a 20 by 20 button the inner
		// square is 11 wide, so dx is -1 and the cross spans 9 pixels. A square narrower than 10
		// gets a fixed one-pixel inset.
		int dx = 10 - rect.Width;
		if ( dx > 0 )
			dx = -1;
		
		int dy = 10 - rect.Height;
		if ( dy > 0 )
			dy = -1;
		
		rect.Inflate( dx, dy );
		e.Graphics.DrawLine( pen, rect.Left , rect.Top, rect.Right , rect.Bottom );
		e.Graphics.DrawLine( pen, rect.Left , rect.Bottom, rect.Right ,  rect.Top );
		
		int x = rect.X;
		--x;
		// Moving X left by one while keeping the width redraws the cross one pixel over, so its
		// strokes are two pixels wide.
		rect.X = x;
		e.Graphics.DrawLine( pen, rect.Left , rect.Top, rect.Right , rect.Bottom );
		e.Graphics.DrawLine( pen, rect.Left , rect.Bottom, rect.Right ,  rect.Top );
	}

	protected void CloseButton_Click( object sender, EventArgs e )
	{
		if ( this.CloseButtonClicked != null )
			this.raise_CloseButtonClicked( sender, e );
	}

	protected void TextBox_KeyUp( object sender, KeyEventArgs e )
	{
		if ( e.KeyCode == Keys.Enter )
		{
			// find
			Module.findStartedWithEnter = 1;
			this.StartFind();
		}
		else
		{
			if ( Module.findStartedWithEnter != 0 )
			{
				Module.findStartedWithEnter = 0;
				
				// A full bar means the last search ran to the end. It is cleared once the user
				// starts typing a new term.
				if ( m_progressBar.Value == m_progressBar.Maximum )
				{
					m_progressBar.Value = 0;
				}
			}
		}
	}

	protected void ListView_DoubleClick( object sender, EventArgs e )
	{
		// go to node
		if ( m_listView.SelectedItems.Count > 0 )
		{
			// jump to node
			ListViewItem item = m_listView.SelectedItems[0];
			if ( item != null  &&  item.Tag != null )
			{
				// Each result item's Tag holds the tree node it stands for.
				m_treeView.SelectedNode = item.Tag as TreeNode;
				m_treeView.SelectedNode.EnsureVisible();
			}
		}
	}
	protected void ListView_SelectedIndexChanged( object sender, EventArgs e )
	{
		m_toolTip.SetToolTip( this.m_listView, "Double click to jump to the type" );
	}
	protected void ListView_Enter( object sender, EventArgs e )
	{
		// A new ToolTip is created each time the list gets focus, and the selection handler uses
		// it.
		m_toolTip = new ToolTip();
	}

	
	//////////////////////////////
	// Member variables
	//////////////////////////////
	
	Label			m_label;
	Button			m_closeButton;
	Panel			m_panel;
	Panel			m_mainPanel;
	Panel			m_captionPanel;
	DotNetFindTextBox	m_textBox;
	ListView		m_listView;
	ProgressBar		m_progressBar;
	Pen			m_captionForePen;
	Pen			m_captionBackPen;
	bool			m_mouseOverClose;
	TreeView		m_treeView;
	/// <summary>
	/// Tree nodes searched by Find, exposed through Nodes.
	/// </summary>
	TreeNodeCollection	m_nodes;
	ToolTip			m_toolTip;
	int			m_totalNodes;
	bool			m_cancel;
	
	//////////////////////////////
	// Private member functions
	//////////////////////////////
	
	private Pen CaptionForePen
	{
		get
		{
			// Created on first use from the system's active caption colours, then cached for later
			// paints.
			if ( m_captionForePen == null )
			{
				Color color = Color.FromKnownColor( KnownColor.ActiveCaptionText );
				m_captionForePen = new Pen( color, 1 );
			}
			return m_captionForePen;
		}
	}

	private Pen CaptionBackPen
	{
		get
		{
			if ( m_captionBackPen == null )
			{
				Color color = Color.FromKnownColor( KnownColor.ActiveCaption );
				m_captionBackPen = new Pen( color, 1 );
			}
			return m_captionBackPen;
		}
	}

	//////////////////////////////
	// Event Glue
	//////////////////////////////
	
/// <summary>
/// @brief Add support for the event handler raise_CloseButtonClicked
/// </summary>
    public event EventHandler CloseButtonClicked;
    /// <summary>
    /// Synchronized locks on the instance, so raises of the event are serialised. The handler is
    /// copied to a local before the null test.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
    protected void raise_CloseButtonClicked
	(	Object      	i1			, 
		EventArgs   	i2			)
    {
        EventHandler hnd;
        hnd = (EventHandler) (this.CloseButtonClicked);
        if ( hnd != null )
        hnd(i1,i2);
    }
}
