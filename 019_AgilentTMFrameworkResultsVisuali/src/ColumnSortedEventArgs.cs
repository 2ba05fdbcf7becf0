/*
 * Event data for a column sort: the column's name and whether the order is ascending, both set
 * once in the constructor and exposed read-only.
 */
using System;

namespace Agilent.TMFramework.ResultsVisualization
{
    class ColumnSortedEventArgs : EventArgs
    {
        readonly string m_columnName;
        readonly bool m_ascending;

        public ColumnSortedEventArgs(string columnName, bool ascending)
        {
            m_columnName = columnName;
            m_ascending = ascending;
        }

        #region **Public Properties**
        public string ColumnName
        {
            get
            {
                return m_columnName;
            }
        }

        /// <summary>
        /// False means the sort is not ascending.
        /// </summary>
        public bool Ascending
        {
            get
            {
                return m_ascending;
            }
        }
        #endregion
    }
}
