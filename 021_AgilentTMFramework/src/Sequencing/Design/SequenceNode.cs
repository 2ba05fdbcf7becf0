/*
 * Holds the data for one sequence node: an ID and a parent ID, a name, selection state, a
 * results-use setting, a summary, an image index, a problem description and an untyped SeqItem
 * payload. Every property reads and writes its field directly, with no validation or change
 * notification.
 */
namespace Agilent.TMFramework.Sequencing.Design
{
    public class SequenceNode
    {
        private int     m_ID;
        private int     m_parentID;
        /// <summary>
        /// Starts as an empty string, so Name is never null unless a caller assigns null.
        /// </summary>
        private string  m_Name = "";
        private bool    m_selected = false;
        private int     m_imageIndex;
        /// <summary>
        /// A new node reports ResultsUsed.Never until it is set.
        /// </summary>
        private ResultsUsed m_resultsUsed = ResultsUsed.Never;
        private string m_itemSummary = "";
        /// <summary>
        /// Typed as object, so callers must cast SeqItem back to its real type.
        /// </summary>
        private object  m_seqItem = null;
        private string m_problemDescription = string.Empty;

        public SequenceNode()
        {
        }

        public int ID
        {
            get {return m_ID;}
            set {m_ID = value;}
        }

        public int ParentID
        {
            get {return m_parentID;}
            set {m_parentID = value;}
        }

        public string Name
        {
            get {return m_Name;}
            set {m_Name = value;}
        }

        public bool Selected
        {
            get {return m_selected;}
            set {m_selected = value;}
        }

        public ResultsUsed ResultsUsed
        {
            get { return m_resultsUsed; }
            set { m_resultsUsed = value; }
        }

        public string ItemSummary
        {
            get { return m_itemSummary; }
            set { m_itemSummary = value; }
        }

        public object SeqItem
        {
            get { return m_seqItem; }
            set { m_seqItem = value; }
        }

        public int ImageIndex
        {
            get { return m_imageIndex; }
            set { m_imageIndex = value; }
        }

        public string ProblemDescription
        {
            get { return m_problemDescription; }
            set { m_problemDescription = value; }
        }
    }
}
