using System;
using System.Data;
using System.Windows.Forms;

using Agilent.TMFramework.ResultsManagement;

//---------------------------------------------------------------------

namespace Agilent.TMFramework.ResultsVisualization
{
	/// <summary>
	/// Manages the display and manipulation of criteria to be used for sorting
	/// data within a result table.
	/// </summary>
	
	internal class ResultsTableColumnSorter
	{
		#region Internal Constants

		/// <summary>
		/// Column name used for results table 'Time'.
		/// </summary>

		private const string c_timeColumn = "Time";

		/// <summary>
		/// Sort criteria indicating to sort order '<b>ascending</b>', as required
		/// by a <see cref="System.Data.DataView"/> control.
		/// </summary>

		private const string c_ascending  = "ASC";

		/// <summary>
		/// Sort criteria indicating to sort order '<b>descending</b>', as required
		/// by a <see cref="System.Data.DataView"/> control.
		/// </summary>
	
		private const string c_descending = "DESC";

		#endregion

		private System.Data.DataView m_dataView = null;
		private ResultsGrid			 m_grid		= null;
		/// <summary>
		/// These one-slot defaults are replaced in the constructor by arrays of length maximum.
		/// </summary>
		private string[]			 m_sortOnColumns = new string[1];
		private bool[]				 m_ascending	 = new bool[] {true};

		/// <summary>
		/// Creates a new instance of a <see cref="ResultsTableColumnSorter"/>.
		/// </summary>
		/// <param name="grid">
		/// The results table grid to be manipulated.
		/// </param>
		/// <param name="dataView">
		/// The result table data view containing columns to be sorted.
		/// </param>
		/// <param name="maximum">
		/// The maximum number of columns that can be chosen for sorting.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="dataView"/> is '<c>null</c>'.
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="grid"/> is '<c>null</c>'.
		/// </exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The <paramref name="maximum"/> is less than <b>1</b> or greater than <b>10</b>.
		/// </exception>

		internal ResultsTableColumnSorter (ResultsGrid grid, System.Data.DataView dataView, int maximum)
		{
			if (dataView == null)
				throw new ArgumentNullException("dataView");
			if (grid == null)
				throw new ArgumentNullException("grid");
			if (maximum < 1 || maximum > 10)
				throw new ArgumentOutOfRangeException("maximum", ResMgr.MaximumSortOutOfRange);

			//////////////////////////////

			m_sortOnColumns = new string[maximum];
			m_ascending	    = new bool[maximum];
			
			// Slot 0 is always null after this loop, so Time always becomes the first sort column,
			// ascending.
			for (int i = 0; i < maximum; i++)
			{
				m_sortOnColumns[i] = null;
				m_ascending[i]	   = true;
			}

			//////////////////////////////

			if (m_sortOnColumns[0] == null)
				m_sortOnColumns[0] = c_timeColumn;
			
			//////////////////////////////
			
			m_dataView	= dataView;
			m_grid		= grid;
		}

		/// <summary>
		/// Gets the maximum sortable columns allowed for sorting.
		/// </summary>

		public int Maximum
		{
			get
			{
				// Fixed by the constructor's maximum, 1 to 10.
				return m_sortOnColumns.Length;
			}
		}

		/// <summary>
		/// Invokes <see cref="ResultsTableColumnSortDialog"/> owned by the results grid.
		/// </summary>
		/// <returns>
		/// Returns the modal return value from invoking the dialog.
		/// </returns>

		public DialogResult ShowDialog()
		{
			return ShowDialog(m_grid);
		}

		/// <summary>
		/// Invokes <see cref="ResultsTableColumnSortDialog"/>.
		/// </summary>
		/// <param name="parent">
		/// The parent window owning the dialog about to be shown.
		/// </param>
		/// <returns>
		/// Returns the modal return value from invoking the dialog.
		/// </returns>

		public DialogResult ShowDialog (IWin32Window parent)
		{
			// The names are stored by grid position, so the indexes sent to the dialog match
			// positions in columnNames.
			string[] columnNames = new string[m_grid.ColumnCount];

			int i;
			
			for (i=0; i<m_grid.ColumnCount; i++)
			{
				columnNames[i] = m_grid.GetColumnName(i);
			}

			// There is at most one picker per grid column. For example, Maximum 5 with 3 grid
			// columns gives 3 pickers.
			int selectionCount = m_sortOnColumns.Length;

			if (selectionCount > columnNames.Length)
				selectionCount = columnNames.Length;
			if (selectionCount < 0)
				selectionCount = 1;

			int[] selected = new int[selectionCount];

			int n;
			string s;

			for (n=0; n<selectionCount; n++)
			{
				s = m_sortOnColumns[n];

				// An empty criteria slot becomes -1, which the dialog treats as no column chosen.
				if (s == null)
					selected[n] = -1;
				else
					selected[n] = m_grid.FindColumnIndex(m_sortOnColumns[n]);
			}
			
			//////////////////////////////////
			// display dialog...
			
			ResultsTableColumnSortDialog dialog;

			// m_ascending is passed whole. The dialog only reads its first selectionCount entries.
			dialog = new ResultsTableColumnSortDialog(columnNames, selected, m_ascending);

			dialog.ShowDialog(parent);

			// On Cancel the criteria and the data view are left as they were.
			if (dialog.DialogResult == DialogResult.OK)
			{
				// Update writes into the full-length arrays. Slots beyond the picker count are
				// reset to null and ascending.
				dialog.Update(m_sortOnColumns, m_ascending);
				Apply();
			}

			return dialog.DialogResult;
		}

		/// <summary>
		/// Determines if the column at the indicated index is sortable in the direction
		/// indicated.
		/// </summary>
		/// <param name="index">
		/// The index of the column in question.
		/// </param>
		/// <param name="ascending">
		/// '<c>true</c>' if the sorting direction in question is up,
		/// '<c>false</c>' if that sorting direction is down.
		/// </param>
		/// <returns>
		/// Returns '<c>true</c>' if the user can currently sort on the column in
		/// the indicated direction, and '<c>false</c>' if they cannot or the
		/// <paramref name="index"/> is out of range.
		/// </returns>

		public bool CanSortColumn (int index, bool ascending)
		{
			if (index < 0 || index >= m_grid.ColumnCount)
				return false;

			string columnName = m_grid.GetColumnName(index);
			int position   = Find(columnName);

			// A column that is not in the criteria can be sorted either way.
			if (position == -1)
				return true;

			// The only refusal is when the column is already the primary sort in that direction. A
			// column at any other position can be moved to the front.
			if (position == 0 && m_ascending[0] == ascending)
				return false;

			return true;
		}
		
		/// <summary>
		/// Moves the indicated column index to the head of the sortable column list
		/// with the indicated sort direction.
		/// </summary>
		/// <param name="index">
		/// The index of the column to sort by, or '<b>-1</b>' meaning invoke the
		/// results table column sort dialog box,
		/// </param>
		/// <param name="ascending">
		/// '<c>true</c>' if the column should be sorted in the '<b>ascending</b>'
		/// order, '<c>false</c>' if the column should be sorted in the '<b>descending</b>'
		/// order.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The <paramref name="index"/> is greater than the number of columns in
		/// this grid, or is less than 0.
		/// </exception>

		public void Sort (int index, bool ascending)
		{
			//////////////////////////////
			
			if (index == -1)
			{
				// An index of -1 opens the dialog instead of throwing.
				ShowDialog(m_grid);
				return;
			}

			//////////////////////////////
			
			if (index < 0 || index >= m_grid.ColumnCount)
				throw new ArgumentOutOfRangeException("index", ResMgr.ColumnIndexOutOfRange);

			string columnName = m_grid.GetColumnName(index);
			int	   position   = Find(columnName);
			
			if (position != -1)			// column index found, so order being
			{							// changed or the column is moving up top.
				
				// The direction is set before the move, so the entry carries the new direction to
				// the front.
				m_ascending[position] = ascending;
				
				Select(position);
			}
			else						// new column - add to sort criteria or
			{							// move to the front...
				// Add runs only after Find found no match, so the same column is not added twice
				// this way.
				Add(columnName, ascending);
			}
			
			Apply();
		}

		/// <summary>
		/// Sets the sort criteria to the indicated column, followed by the
		/// '<b>Time</b>' column in ascending order.
		/// </summary>
		/// <param name="columnName">
		/// The name of the column to sort by, or '<c>null</c>'.
		/// </param>
		/// <param name="ascending">
		/// '<c>true</c>' if the column should be sorted in an '<b>ascending</b>'
		/// order, '<c>false</c>' if the column should be sorted in a '<b>descending</b>'
		/// order.
		/// </param>
		
		public void ColumnClickSort (string columnName, bool ascending)
		{
			//////////////////////////////
			
			if (m_sortOnColumns.Length >= 1)
			{
				// Only the criteria arrays change here. The data view's Sort is left untouched.
				m_sortOnColumns[0] = columnName;
				m_ascending[0]	   = ascending;
			}
			
			if (m_sortOnColumns.Length >= 2)
			{
				// With Maximum 1, Time is not added as a secondary sort.
				m_sortOnColumns[1] = c_timeColumn;
				m_ascending[1]	   = true;
			}

			for (int i = 2; i < m_sortOnColumns.Length; i++)
			{
				m_sortOnColumns[i] = null;
				m_ascending[i]     = true;
			}
		}

		/// <summary>
		/// Uses the record sort criteria to build a sorting clause and applies
		/// it to the data view.
		/// </summary>
		
		private void Apply()
		{
			string clause = "";
			
			for (int i=0; i<m_sortOnColumns.Length; i++)
			{
				// Null or empty slots are skipped, so gaps in the criteria produce no empty terms.
				if (m_sortOnColumns[i] != null && m_sortOnColumns[i].Length > 0)
				{
					string sortDir = c_descending;

					if (m_ascending[i])
						sortDir = c_ascending;

					// Every term starts with ", ". For example, [Time ASC, null, Value DESC]
					// builds ", Time ASC, Value DESC".
					clause += String.Format(", {0} {1}", m_sortOnColumns[i], sortDir);
				}
			}

			//////////////////////////////
			
			if (m_dataView != null && m_dataView.Count > 0)
			{
				// show the wait cursor since sorting is possibly a long process

		        Cursor saveCursor = Cursor.Current;
		        Cursor.Current = Cursors.WaitCursor;
		        
				// This is reached only when the view has rows. An empty view keeps its previous
				// Sort.
				if (clause.Length == 0)
				    m_dataView.Sort = "";
				else
					m_dataView.Sort = clause.Substring(1);	// remove leading ','
					
				// restore the cursor to its original state

		        Cursor.Current = saveCursor;
			}
		}

		/// <summary>
		/// Finds the indicated column name in the column sorting criteria array.
		/// </summary>
		/// <param name="name">
		/// The column name to search for.
		/// </param>
		/// <returns>
		/// Returns the index of the found column name, or '<c>-1</c>' if it
		/// is not found.
		/// </returns>
		
		private int Find (string name)
		{
			for (int i=0; i<m_sortOnColumns.Length; i++)
			{
				// String == compares values ordinally and case-sensitively, so "time" does not
				// match "Time".
				if (m_sortOnColumns[i] == name)
					return i;
			}

			//////////////////
			
			return -1;
		}

		/// <summary>
		/// Moves the item at the indicated index to the front of the sort
		/// criteria list.
		/// </summary>
		/// <param name="index">
		/// The sort criteria list index to be moved to the front.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The <paramref name="index"/> is less than '<b>0</b>' or greater than
		/// the maximum number of items in the sort criteria list.
		/// </exception>

		private void Select (int index)
		{
			if (index < 0 || index >= m_sortOnColumns.Length)
				throw new ArgumentOutOfRangeException("index");
			
			string temp   = m_sortOnColumns[index];
			bool   asc	  = m_ascending[index];
			
			// Entries before index shift down one, and entries after index stay put. For example,
			// [A,B,C,D] with Select(2) becomes [C,A,B,D].
			for (int i=index; i>=1; i--)
			{
				m_sortOnColumns[i] = m_sortOnColumns[i-1];
				m_ascending[i]	   = m_ascending[i-1];
			}
			
			m_sortOnColumns[0] = temp;
			m_ascending[0]	   = asc;
		}

		/// <summary>
		/// Adds the indicated item to the top of the sort criteria list.
		/// </summary>
		/// <param name="name">
		/// The name of the column to add top the sort criteria list top.
		/// </param>
		/// <param name="ascending">
		/// '<c>true</c>' if the column should be sorted in the '<b>ascending</b>'
		/// order, '<c>false</c>' if sorting should be performed in the
		/// '<b>descending</b>' order.
		/// </param>
		
		private void Add (string name, bool ascending)
		{
			// Everything shifts down one slot and the last entry is dropped. For example, with
			// Maximum 3, [A,B,C] plus D becomes [D,A,B].
			for (int i = (m_sortOnColumns.Length - 1); i >= 1; i--)
			{
				m_sortOnColumns[i] = m_sortOnColumns[i-1];
				m_ascending[i]     = m_ascending[i-1];
			}
			
			m_sortOnColumns[0] = name;
			m_ascending[0]	   = ascending;
		}
	}
}
