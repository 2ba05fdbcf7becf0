using System;

namespace Agilent.TMFramework.ResultsManagement
{
	/// <summary>
	/// Determines if a start record matches an instace of this class
	/// </summary>
    [Serializable()]
    public class ResultsTableStartRecordMatch : ICloneable
    {
        private string m_kind;
        private string m_name;

	    //Constructors
        public ResultsTableStartRecordMatch()
        {
			m_kind = string.Empty;
			m_name = string.Empty;
		}
        /// <summary>
        /// Both values go through the property checks, so a null kind or name throws. An empty
        /// string turns that criterion into a wildcard.
        /// </summary>
        public ResultsTableStartRecordMatch(string kind, string name)
        {
			Kind = kind;
			Name = name;
		}

        /// <summary>
        /// Creates a copy of this object
        /// </summary>
        /// <returns>A new ResultsTableStartRecordMatch object which is 
        /// a copy of this object.
        /// </returns>
        public virtual object Clone()
        {
            return new ResultsTableStartRecordMatch(m_kind, m_name);
        }

	    /// <summary>
	    /// The kind of the result record that should match these criteria.
	    /// </summary>
        public string Kind
        {
            get
            {
                return m_kind;
            }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("Kind");
                m_kind = value;
            }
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
	    /// Indicates if the specified start result record matches this criteria.
	    /// </summary>
	    /// <param name="startRecord">Most recent ResultsRecord which was published</param>
	    /// <returns>A boolean indicating if the result record matches this criteria.</returns>
        public virtual bool Matches(ResultsRecord startRecord)
        {
            // Each criterion applies only when it is non-empty, and both must hold. A field that
            // is missing or holds a non-string value fails the match rather than throwing.
            if(Kind.Length != 0)
            {
                string kind = null;
                ResultField resultField = startRecord["Kind"];
                if(resultField == null)
                    return false;
                kind = resultField.Value as string;
                if(kind == null)
                    return false;
                if(kind != Kind)
                    return false;
            }
            if(Name.Length != 0)
            {
                string name = null;
                ResultField resultField = startRecord["Name"];
                if(resultField == null)
                    return false;
                name = resultField.Value as string;
                if(name == null)
                    return false;
                // An ordinal, case-sensitive comparison.
                if(name != Name)
                    return false;
            }
		    return true;
	    }
	}
}
