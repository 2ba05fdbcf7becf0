using System;
using System.Collections;
using System.Resources;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// A determination result record
    /// </summary>
    public class ResultsRecord : IEnumerable, IFormattable
    {
        ////////////////////////////////////////////////////////////////////////

        internal ResultsRecord (string atomizedName, ModifiableResultFieldList fields)
            : this(atomizedName, fields, DateTime.Now)
        {
        }

        ////////////////////////////////////////////////////////////////////////

        internal ResultsRecord (string atomizedName, ModifiableResultFieldList fields, DateTime publishedAt)
        {
            // All construction goes through Initialize, so new records and pooled records start
            // from the same state.
            Initialize(atomizedName, fields, publishedAt);
        }

        ////////////////////////////////////////////////////////////////////////

        internal void Initialize(string atomizedName, ModifiableResultFieldList fields, DateTime publishedAt)
        {
            // The name is stored as given. New passes it through ResultNames.Add first; the
            // RawPeformanceNew overloads expect the caller to have done so.
            m_name   = atomizedName;
            m_fields = fields;

            s_recordPool = null;
            // Every fresh or reused record starts out reclaimable; Reclaim can only be switched
            // off afterwards.
            m_reclaim      = true;

            m_publishedAt = publishedAt;
            // Clearing the context keeps a reused record from pointing at the original of its
            // previous use.
            m_context = null;
        }

        ////////////////////////////////////////////////////////////////////////

        internal static ResultsRecord New(string name, ModifiableResultFieldList fields)
        {
            // Stores the name that ResultNames.Add returns, then takes a record from the pool if
            // one is available.
            return RawPeformanceNew(ResultNames.Add(name), fields);
        }

        ////////////////////////////////////////////////////////////////////////

        internal static ResultsRecord RawPeformanceNew(string atomizedName, ModifiableResultFieldList fields)
        {
            // The pool is a stack linked through m_nextPool, with s_recordPool as its top. The top
            // record is taken if there is one; otherwise a new record is allocated.
            ResultsRecord newRecord = s_recordPool;
    
            if (s_recordPool == null)
            {
                return new ResultsRecord(atomizedName, fields);
            }

            // The top record is unlinked before it is reinitialized, so the same pooled record is
            // not handed out twice.
            s_recordPool = s_recordPool.m_nextPool;
            
            newRecord.Initialize(atomizedName, fields, DateTime.Now);
            return newRecord;
        }

        ////////////////////////////////////////////////////////////////////////

        internal static ResultsRecord RawPeformanceNew(string atomizedName, ModifiableResultFieldList fields, DateTime publishedAt)
        {
            // Same as the overload above, but keeps the caller's timestamp instead of the current
            // time.
            ResultsRecord newRecord = s_recordPool;
    
            if (s_recordPool == null)
            {
                return new ResultsRecord(atomizedName, fields, publishedAt);
            }

            s_recordPool = s_recordPool.m_nextPool;
            
            newRecord.Initialize(atomizedName, fields, publishedAt);
            return newRecord;
        }

        ////////////////////////////////////////////////////////////////////////

        private int Count
        {
            get
            {
                return m_fields.Count;
            }
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Should the record be reclaimed after use, for example after
        /// publishing?
        /// </summary>
        public bool Reclaim
        {
            get
            {
                return m_reclaim;
            }

            set
            {
                // Allow to change from true to false
                // but not from false to true, since that
                // would opponent the purpose of the attribute
                //
                if (!value)
                {
                    // Setting true is ignored here. Once this is false, ReclaimRecord leaves the
                    // record alone, so it is never returned to the pool.
                    m_reclaim = false;
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////

        internal static void ReclaimRecord(ResultsRecord record)
        {
            // A null record is ignored, so callers can pass whatever they hold.
            if (record == null)
            {
                return;
            }

            if (!record.Reclaim)
            {
                // This record is not restocked
                //
                return;
            }

            // The fields go back to their own pool, and the record drops its references to the
            // fields and the name. Until the record is reused, Name and Fields return null,
            // FirstField and LastField return null, Select returns null, and ToString returns
            // "<null>".
            ModifiableResultFieldList.ReclaimFields(record.m_fields);
            record.m_fields = null;
            record.m_name = null;

            // Pushes the record onto the top of the pool, so the most recently reclaimed record is
            // the next one handed out.
            record.m_nextPool = s_recordPool;
            s_recordPool = record;
        }

        ////////////////////////////////////////////////////////////////////////

        private static ResultsRecord s_recordPool = null;

        /// <summary>
        /// Link to the next record in the pool; it has meaning only while this record sits in the
        /// pool.
        /// </summary>
        internal ResultsRecord m_nextPool;

        protected bool m_reclaim;

        private string m_name;

        private ModifiableResultFieldList m_fields;

        private DateTime m_publishedAt;

        /// <summary>
        /// The original record when this one is a replay; null otherwise.
        /// </summary>
        private ResultsRecord m_context;

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Name of this record
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }

        ////////////////////////////////////////////////////////////////////////
        
        /// <summary>
        /// Timestamp of the results (all result fields in the list they were 
        /// published at the same time)
        /// </summary>
        public DateTime Published
        {
            get
            {
                return m_publishedAt;
            }
        }

        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// If this record is a replay of an earlier published result, 
        /// this property points to the original result
        /// </summary>
        public ResultsRecord Context
        {
            get
            {
                return m_context;
            }
        }

        /// <summary>
        /// Must be called after construction or reuse, because Initialize always clears the
        /// context.
        /// </summary>
        internal void SetContext (ResultsRecord context)
        {
            m_context = context;
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Collection of result fields in this record
        /// </summary>
        public ResultFieldList Fields
        {
            get
            {
                return m_fields;
            }
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// First result field in this record
        /// </summary>
        public ResultField FirstField
        {
            get
            {
                if (m_fields != null)
                {
                    return m_fields.FirstField;
                }
                else
                {
                    return null;
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Last result field in this record
        /// </summary>
        public ResultField LastField
        {
            get
            {
                if (m_fields != null)
                {
                    return m_fields.LastField;
                }
                else
                {
                    return null;
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Select the result fields that have the specified exact name
        /// </summary>
        /// <param name="name">
        /// Name of the result fields to match (case sensitive, no wildcards)
        /// </param>
        /// <returns>
        /// A list of result fields matching that name
        /// </returns>
        public ResultFieldList Select (string name)
        {
            // The name checks run before the field check, so a null or empty name throws even on a
            // reclaimed record.
            if (name == null)
            {
                throw new ArgumentNullException ("name", ResMgr.ResultFieldNameIsNull);
            }

            if (name.Length == 0)
            {
                throw new ArgumentException (ResMgr.ResultFieldNameIsEmpty, "name");
            }
            
            if (m_fields != null)
            {
                // Matches the name exactly and case-sensitively, without the wildcard handling of
                // the other overloads.
                return new IdenticalResultFieldList (m_fields, name);
            }
            else
            {
                // A reclaimed record has no fields, so callers get null rather than an empty list.
                return null;
            }
        }
        
        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Select the result fields that match specified name
        /// </summary>
        /// <param name="name">
        /// Name of the result fields to match (case sensitive,
        /// supports wildcards)
        /// </param>
        /// <param name="exclude">
        /// <see langword="false"/>, the default, to select those
        /// whose name matches <paramref name="name"/>,
        /// <see langword="true"/>, to select those whose name
        /// does not match <paramref name="name"/>
        /// </param>
        /// <returns>
        /// A list of the selected result fields.
        /// This list is read-only.
        /// </returns>
        public ResultFieldList Select (string name, bool exclude)
        {
            if (name == null)
            {
                throw new ArgumentNullException ("name", ResMgr.ResultFieldNameIsNull);
            }

            if (name.Length == 0)
            {
                throw new ArgumentException (ResMgr.ResultFieldNameIsEmpty, "name");
            }
            
            if (m_fields != null)
            {
                // Wraps the single name in an array so it shares the multi-name selection.
                return new SelectedResultFieldList (m_fields, new string[] {name}, exclude);
            }
            else
            {
                return null;
            }
        }
        
        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Select the result fields that match the set of specified
        /// names
        /// </summary>
        /// <param name="names">
        /// Names of the result fields to select.
        /// (case sensitive, supports wildcards)
        /// </param>
        /// <returns>
        /// A list of the selected result fields. 
        /// This list is read-only.
        /// </returns>
        public ResultFieldList Select (string[] names)
        {
            // Only the array itself is checked here; its entries go to SelectedResultFieldList
            // unchecked.
            if (names == null)
            {
                throw new ArgumentNullException ("names");
            }

            if (m_fields != null)
            {
                // Equivalent to Select(names, false).
                return new SelectedResultFieldList (m_fields, names, false);
            }
            else
            {
                return null;
            }
        }

        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Select the result fields that match specified set of names, 
        /// or do not match that set, as specified by 
        /// the exclude parameter.
        /// </summary>
        /// <param name="names">
        /// Names of the result fields to select.
        /// (case sensitive, supports wildcards).
        /// </param>
        /// <param name="exclude">
        /// <see langword="false"/>, the default, to select those
        /// whose name matches one the names in <paramref name="names"/>,
        /// <see langword="true"/>, to select those whose name
        /// does not match any in <paramref name="names"/>.
        /// </param>
        /// <returns>
        /// A list of the selected result fields. 
        /// This list is read-only.
        /// </returns>
        public ResultFieldList Select (string[] names, bool exclude)
        {
            if (names == null)
            {
                throw new ArgumentNullException ("names");
            }

            if (m_fields != null)
            {
                return new SelectedResultFieldList (m_fields, names, exclude);
            }
            else
            {
                return null;
            }
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Returns a particular result field from this record,
        /// based on the name of that field
        /// </summary>
        /// <param name="name">
        /// Name of the result field
        /// </param>
        /// <returns>
        /// The result field with that name, or <see langword="null"
        /// /> if none exists
        /// </returns>
        public ResultField this[string name]
        {
            get
            {
                // Returns null on a reclaimed record as well as for a name that is not present.
                if (m_fields != null)
                {
                    return m_fields[name];
                }
                else
                {
                    return null;
                }
            }
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Get an IEnumerator to iterate of the result fields in this record
        /// </summary>
        /// <returns>
        /// The enumerator interface
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator ()
        {
            return m_fields.GetEnumerator () as IEnumerator;
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Returns a quick stringified representation of the result fields in this record
        /// </summary>
        /// <returns>
        /// A string containing the result fields in this record
        /// </returns>
        public override string ToString ()
        {
            if (m_fields == null)
            {
                return "<null>";
            }
             
            return m_fields.ToString ();
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Returns a stringified representation of the result fields in this record
        /// </summary>
        /// <param name="verbose">
        /// If <see langword ="true"/>, result field namespaces will be included in its output
        /// </param>
        /// <returns>
        /// A string containing the result fields in this record
        /// </returns>
        public string ToString(bool verbose)
        {
            if (m_fields == null)
            {
                return "<null>";
            }

            return m_fields.ToString(verbose);
        }

        /// <summary>
        /// Returns the stringified representation of the result fields in this record
        /// </summary>
        /// <param name="format">
        /// The name of a formatting template (ResultFormatEntry) to use in the output. 
        /// If null (not specified), no formatting will be used.
        /// </param>
        /// <returns>
        /// A string containing the result fields in this record
        /// </returns>
        public string ToString(string format)
        {
            // A new CompoundFieldFormatter is passed on each call, so the custom formatter branch
            // of IFormattable.ToString always runs.
            return ((IFormattable)this).ToString(format, new CompoundFieldFormatter());
        }

        /// <summary>
        /// Returns the stringified representation of the result fields in this record
        /// </summary>
        /// <param name="format">
        /// The name of a formatting template (ResultFormatEntry) to use in the output. If null (not specified), no formatting will be used.
        /// </param>
        /// <param name="formatProvider">
        /// A custom formatting provider to format the result fields.
        /// If this parameter is not a custom formatter, the quick stringified representation is returned.
        /// </param>
        /// <returns>
        /// A string containing the result fields in this record
        /// </returns>
        string IFormattable.ToString(string format, IFormatProvider formatProvider)
        {
            // Only an ICustomFormatter receives the format name. Any other provider, including
            // null, gets the plain ToString output, and the format is ignored.
            ICustomFormatter formatter = formatProvider as ICustomFormatter;
            if (formatter != null)
            {
                return formatter.Format(format, this, formatProvider);
            }
            else
            {
                return ToString();
            }
        }
        ////////////////////////////////////////////////////////////////////////

    }
}
