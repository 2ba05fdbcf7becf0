using System;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// Summary description for ResultsTableRecordMatch.
    /// </summary>
    [Serializable()]
    public class ResultsTableRecordMatch : ICloneable
    {
        private string m_name;

	    //Constructors
        public ResultsTableRecordMatch()
        {
		    m_name = string.Empty;
        }
        public ResultsTableRecordMatch(string name)
        {
            // Goes through the property so a null name throws. The default constructor uses an
            // empty name, which matches every record.
            Name = name;
        }

        /// <summary>
        /// Creates a copy of this object
        /// </summary>
        /// <returns>A new ResultsTableRecordMatch object which is 
        /// a copy of this object.
        /// </returns>
        public virtual object Clone()
        {
            return new ResultsTableRecordMatch(m_name);
        }

	    /// <summary>
	    /// The name of the result record that should match these criteria.
	    /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("Name");
                m_name = value;
            }
        }

	    /// <summary>
	    /// Indicates if the result record should be added to the current 
	    /// results table.
	    /// </summary>
	    /// <param name="record">Most recent ResultsRecord which was published</param>
	    /// <returns>A boolean indicating if the result record matches this criteria.</returns>
        public virtual bool Matches(ResultsRecord record)
        {
            // An empty Name acts as a wildcard. Otherwise the record's "Name" field must exist,
            // hold a string and equal Name by exact, case-sensitive comparison.
            if(Name.Length != 0)
            {
                string name = null;
                ResultField resultField = record["Name"];
                if(resultField == null)
                    return false;
                name = resultField.Value as string;
                if(name == null)
                    return false;
                if(name != Name)
                    return false;
            }
		    return true;
	    }
    }
}
