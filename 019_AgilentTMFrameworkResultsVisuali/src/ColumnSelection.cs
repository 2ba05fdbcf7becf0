/*
 * Holds a selection name, caption and column name that are fixed at construction and exposed
 * read-only.
 */
namespace Agilent.TMFramework.ResultsVisualization
{
	internal class ColumnSelection
	{
		public ColumnSelection(string selectionName, string caption, string columnName)
		{
			m_selectionName = selectionName;
			m_captionName = caption;
			m_columnName = columnName;
		}

		public string SelectionName{get{return m_selectionName;}}

		public string Caption{get{return m_captionName;}}

		public string ColumnName{get{return m_columnName;}}

		/// <summary>
		/// List and combo controls that display items through ToString show the selection name, not
		/// the caption.
		/// </summary>
		public override string ToString()
		{
			return SelectionName;
		}

		private string m_selectionName;
		private string m_captionName;
		private string m_columnName;
	}
}
