using System.ComponentModel;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// Identifier for a results record
    /// </summary>
    [TypeConverter(typeof(ResultsRecordTypeConverter))]
    public class ResultsRecordId
    {
        ////////////////////////////////////////////////////////////////////////

        private long m_id = 0;

        ////////////////////////////////////////////////////////////////////////

        internal ResultsRecordId (long id)
        {
            // Only code in this assembly can create ids, and the value cannot change after
            // construction.
            m_id = id;
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// The id number
        /// </summary>
        public long Id
        {
            get
            {
                return m_id;
            }
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// The id number as a string
        /// </summary>
        /// <returns>
        /// The id number as a string
        /// </returns>
        public override string ToString ()
        {
            // Writes plain decimal digits, the same text the type converter writes and parses
            // back. For example, 42 gives "42".
            return m_id.ToString();
        }

        ////////////////////////////////////////////////////////////////////////

    }
}
