using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// The ResultsTable is a DataTable object that represents summarized results data from a test
    /// plan run.
    /// </summary>
    public class ResultsTable : DataTable
    {
        /// <summary>
        /// The name of the Use column, which determines if a row should be "used".
        /// </summary>
        private const string c_useField = "Use";

        /// <summary>
        /// The name of the Time column, to which the timestamp value is mapped.
        /// </summary>
        private const string c_timeField = "Time";

        /// <summary>
        /// The default format for the time column. Since we can use the client computer's default thread culture,
        /// we add the milliseconds as well.
        /// </summary>
        private const string c_defaultTimestampFormat = "hh:mm:ss.fff";

        /// <summary>
        /// The Max amount of Messages to pump into the queue at any given time.
        /// 
        /// This is a hack to allow fast rendering in the grid, by preventing
        /// the message queue from exceeding 50 queued messages.
        /// 
        /// The actual performance issue with DataViewGrid is still unknown.
        /// 10 messages / 1 sec was estimated, but this number could be increased.
        /// </summary>
        private const int c_messageMaxQueueDepth = 50;

        //The ISynchronizingInvoke.
        private ISynchronizeInvoke m_synchronizingObject;

        //The current version of the table.
        private int m_version;

        //Indicates if the client is accepting updates.
        private int m_pumpMessageQueue;

        /// <summary>
        /// Gets/SetsBoolean value indicating whether the ResultsTable is currently being loaded.
        /// </summary>
        /// <value>Boolean value indicating whether the ResultsTable is currently being loaded.</value>
        private bool m_loading;

        //Calling a Control.Invoke is about a 2.2 us.
        //Generally, the Safe Methods presented here invoke the client ISynchronizeInvoke, which causes the Culture to change to the
        //Client Culture. (Decimals get messed up on jpn-os for example).
        //The cache is used to test to see if the column exists before calling into the client. If the Column is found in the cache
        //then it already exists.
        //You cannot mutate this from within the delegates, since they might execute on their own thread.
        private Hashtable m_localThreadColumnCache;

        //The separator character.
        private string m_separator;

        //The delegates used for Invoking the client.
        private ClearTableDelegate m_clearTableDelegate;
        private AddColumnIfAbsentDelegate m_addColumnIfAbsentDelegate;
        private BeginLoadResultsDelegate m_beginLoadResultsDelegate;
        private AddRowDelegate m_addRowDelegate;
        private EndLoadResultsDelegate m_endLoadResultsDelegate;

        /// <summary>
        /// Creates a new instance of ResultsTable
        /// </summary>
        internal ResultsTable(int version, string separator, ISynchronizeInvoke synchronizingObject)
        {
            m_version = version;
            m_separator = separator;
            m_synchronizingObject = synchronizingObject;
            m_loading = false;
            m_localThreadColumnCache = new Hashtable(10);
            // The delegates are created once and reused for every marshalled call, instead of
            // being allocated on each Invoke.
            m_clearTableDelegate = new ClearTableDelegate(SafeClear);
            m_addColumnIfAbsentDelegate = new AddColumnIfAbsentDelegate(SafeAddColumnIfAbsent);
            m_beginLoadResultsDelegate = new BeginLoadResultsDelegate(SafeBeginLoadResults);
            m_addRowDelegate = new AddRowDelegate(SafeAddRow);
            m_endLoadResultsDelegate = new EndLoadResultsDelegate(SafeEndLoadResults);
        }

        /// <summary>
        /// Releases all resources used by the <see cref="ResultsTable"/> object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                // After disposal, the stored version no longer matches the version carried by
                // normal calls, so those calls are dropped.
                m_version = -1;
                m_localThreadColumnCache = null;
            }
        }

        /// <summary>
        /// The SafeClear is used by the ClientThreads to clear the Client Table instance.
        /// This method has on purpose been renamed so there is no confusion with other Clear methods.
        /// </summary>
        /// <param name="version">The version.</param>
        internal void SafeClear(int version)
        {
            if (m_synchronizingObject != null && m_synchronizingObject.InvokeRequired)
            {
                try
                {
                    // Clearing uses a blocking Invoke, so the caller does not continue with the
                    // new version until the table is empty.
                    m_synchronizingObject.Invoke(m_clearTableDelegate, new object[] { version });
                }
                catch (ThreadInterruptedException)
                {
                    //It is ok to eat this exception.
                }
            }
            else
            {
                // The version is set before clearing, so queued calls still carrying the previous
                // version are dropped when they reach the UI thread.
                m_version = version;

                Clear();
                // A queued row from an older version returns at the version check without lowering
                // the counter, so the counter is reset here. Without this reset, it would stay
                // high and every new row would take the blocking path.
                m_pumpMessageQueue = 0;
                m_loading = false;

                Clear();
            }
        }

        /// <summary>
        /// Occurs before load result processing.
        /// </summary>
        public event EventHandler BeginLoadResults;

        /// <summary>
        /// Raises the <see cref="BeginLoadResults"/> event.
        /// </summary>
        internal void OnBeginLoadResults(EventArgs e)
        {
            if (BeginLoadResults != null)
            {
                BeginLoadResults(this, e);
            }
        }

        /// <summary>
        /// The SafeBeginLoadResults is used by the ClientThreads to begin the load of results.
        /// This method has on purpose been renamed so there is no confusion with other Clear methods.
        /// </summary>
        /// <param name="version">The version.</param>
        internal void SafeBeginLoadResults(int version)
        {
            // A call for a run other than the current version is ignored. The same check runs
            // again on the UI thread, because the marshalled delegate re-enters this method.
            if (version != m_version)
            {
                return;
            }

            if (m_synchronizingObject != null && m_synchronizingObject.InvokeRequired)
            {
                // Begin-load is posted without waiting. The version is checked again when the
                // posted call runs.
                m_synchronizingObject.BeginInvoke(m_beginLoadResultsDelegate, new object[] { version });
            }
            else
            {
                // This guard makes repeated begin calls harmless, so BeginLoadData is never
                // entered twice for one load.
                if (m_loading)
                {
                    return;
                }

                // The event is raised before BeginLoadData, which is the reverse of the order used
                // when the load ends.
                OnBeginLoadResults(new EventArgs());
                m_loading = true;
                BeginLoadData();
            }
        }

        /// <summary>
        /// The SafeAddRow is used by the ClientThreads to add a row.
        /// This method has on purpose been renamed so there is no confusion with other Clear methods.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="version">The version.</param>
        internal void SafeAddRow(object[] row, int version)
        {
            // Rows from a run other than the current version are discarded. This applies both
            // before and after marshalling.
            if (m_version != version)
            {
                return;
            }

            if (m_synchronizingObject != null && m_synchronizingObject.InvokeRequired)
            {
                // This counter is raised on the calling thread and lowered on the UI thread when
                // the queued call runs, so it tracks how many posted rows are still waiting. Once
                // more than 50 are outstanding, the caller blocks in Invoke until the UI thread
                // catches up. For example, if 51 rows are pending, the 51st call waits instead of
                // posting.
                m_pumpMessageQueue++;
                if (m_pumpMessageQueue > c_messageMaxQueueDepth)
                {
                    try
                    {
                        m_synchronizingObject.Invoke(m_addRowDelegate, new object[] { row, version });
                    }
                    catch (ThreadInterruptedException)
                    {
                        //It is ok to eat this exception.
                    }
                }
                else
                {
                    m_synchronizingObject.BeginInvoke(m_addRowDelegate, new object[] { row, version });
                }
            }
            else
            {
                // This decrement matches the increment made on the calling thread before the call
                // was marshalled here.
                m_pumpMessageQueue--;

                try
                {
                    // With acceptChanges set to true, each row is committed as it loads. A failure
                    // is logged and the row dropped, so one bad row does not stop the batch.
                    LoadDataRow(row, true);
                }
                catch (Exception exception)
                {
                    //This is a compensating action in order to maintain versioning.
                    //If this exception is ever thrown, it indicates a serious bug that must be corrected.
                    Debug.WriteLine("Batch Load LoadDataRow Error: " + exception.Message);
                }
            }
        }

        /// <summary>
        /// Creates a new row with fields mapped as defined by the specified layout.
        /// </summary>
        /// <param name="published">The timestamp of the event.</param>
        /// <param name="fields">The list of fields containing the value data.</param>
        /// <param name="version">The version.</param>
        /// <returns>An object array containing the row data as specified by the layout.</returns>
        internal object[] NewRow(DateTime published, ResultFieldList fields, int version)
        {
            // A null return means the row belongs to an outdated run.
            if (version != m_version)
            {
                return null;
            }

            // The row is sized from the columns that exist now. Fields whose column has not been
            // added yet are simply left out.
            object[] row = new object[Columns.Count];
            // Use and Time are always created before the first named column, so ordinals 0 and 1
            // are theirs. A count above 2 means at least one field column exists.
            if (Columns.Count > 2)
            {
                //DataTable displays the Use column unsorted, so True and False values will be
                //scattered randomly in the grid display. We can change that in the viewers. 
                //(This column setup in this way intentionally for Event and Results Viewer controls).
                row[0] = true;  // Use column value
                row[1] = published; // Time column value
                // An empty prefix makes top-level fields map to their bare names.
                AddValues(string.Empty, row, fields);
            }

            return row;
        }

        /// <summary>
        /// Instead of using recursion, AddColumn and AddRow share the same iterative method.
        /// </summary>
        /// <param name="name">The name of the field.</param>
        /// <param name="row">The row in object-array form.</param>
        /// <param name="fields">The fields describing the row.</param>
        private void AddValues(string name, object[] row, ResultFieldList fields)
        {
            foreach (ResultField field in fields)
            {
                string fieldName = null;
                if (name.Length == 0)
                {
                    fieldName = field.Name;
                }
                else
                {
                    // Nested names are built by joining with the separator. For example, with
                    // separator "." the field "Limit" under "Result" maps to the column
                    // "Result.Limit".
                    fieldName = name + m_separator + field.Name;
                }

                bool skipTrace = false;
                if (string.Equals(field.Name, "Condition"))
                {
                    skipTrace = !AddConditionValue(fieldName, row, field.Subfields);
                }

                if (!skipTrace)
                {
                    if (Columns.Contains(fieldName))
                    {
                        ResultsDataColumn column = Columns[fieldName] as ResultsDataColumn;
                        Debug.Assert(column != null, "The column instance is null");

                        if (column != null)
                        {
                            // The cell holds the ResultField itself, not just its value.
                            row[column.Ordinal] = field;

                            if (field.HasSubfields)
                            {
                                AddValues(fieldName, row, field.Subfields);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Occurs after load result processing.
        /// </summary>
        public event EventHandler EndLoadResults;

        /// <summary>
        /// Raises the <see cref="EndLoadResults"/> event.
        /// </summary>
        internal void OnEndLoadResults(EventArgs e)
        {
            if (EndLoadResults != null)
            {
                EndLoadResults(this, e);
            }
        }

        /// <summary>
        /// The SafeEndLoadResults is used by the ClientThreads to end the load of results.
        /// This method has on purpose been renamed so there is no confusion with other Clear methods.
        /// </summary>
        /// <param name="version">The version.</param>
        internal void SafeEndLoadResults(int version)
        {
            if (m_version != version)
            {
                return;
            }

            if (m_synchronizingObject != null && m_synchronizingObject.InvokeRequired)
            {
                m_synchronizingObject.BeginInvoke(m_endLoadResultsDelegate, new object[] { version });
            }
            else
            {
                // An end without a matching begin is ignored, which keeps EndLoadData paired with
                // BeginLoadData.
                if (!m_loading)
                {
                    return;
                }

                //Notice that the load operations happen BEFORE the event is thrown in each case. 
                EndLoadData();
                m_loading = false;
                OnEndLoadResults(new EventArgs());
            }
        }

        /// <summary>
        /// The SafeAddColumnIfAbsent is used by the ClientThreads to add the specified column if it is absent.
        /// This method has on purpose been renamed so there is no confusion with other Clear methods.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="version">The version.</param>
        private ResultsDataColumn SafeAddColumnIfAbsent(string name, string caption, ResultsDataColumn parent, int version)
        {
            if (version != m_version)
            {
                return null;
            }

            //We go through an extra caching step to call SafeAddColumnIFAbsent lazily. We only invoke the client when necessary
            //thereby avoiding the expensive invoke operation for subsequent ResultFields\Trace definitions.
            if (m_localThreadColumnCache.Contains(name))
            {
                return (ResultsDataColumn)m_localThreadColumnCache[name];
            }

            if (m_synchronizingObject != null && m_synchronizingObject.InvokeRequired)
            {
                try
                {
                    return m_synchronizingObject.Invoke(m_addColumnIfAbsentDelegate, new object[] { name, caption, parent, version })
                        as ResultsDataColumn;
                }
                catch (ThreadInterruptedException)
                {
                    //It is ok to eat this exception.
                    return null;
                }
            }
            else
            {
                DataColumnCollection columns = Columns;

                // Columns cannot be added during a data load. The loading state is therefore
                // remembered, the load is ended, the column is added, and the load is then
                // resumed.
                bool load = m_loading;
                if (m_loading)
                {
                    // Not allowed to add columns during loading
                    SafeEndLoadResults(version);
                }

                // The Use and Time columns are created ahead of any named column so that they take
                // ordinals 0 and 1, which NewRow depends on.
                if (!columns.Contains(c_useField))
                {
                    ResultsDataColumn useColumn = new ResultsDataColumn(c_useField, c_useField, typeof(bool));
                    // DataGridView will set the ReadOnly attribute to the value not allow null values
                    // Do not permit null, default to false.
                    useColumn.AllowDBNull = false;
                    useColumn.ReadOnly = false;
                    useColumn.Width = 35;
                    columns.Add(useColumn);
                }
                if (!columns.Contains(c_timeField))
                {
                    ResultsDataColumn timeColumn = new ResultsDataColumn(c_timeField, c_timeField, typeof(DateTime),
                        c_defaultTimestampFormat, DateTimeFormatInfo.CurrentInfo);

                    timeColumn.Width = 60;
                    columns.Add(timeColumn);
                }

                //
                // Check for column within SynchronizedInvoke, because Clear()
                // might have been called after App code has called this method.
                //
                if (columns.Contains(name))
                {
                    ResultsDataColumn parentColumn2 = columns[name] as ResultsDataColumn;
                    Debug.Assert(parentColumn2 != null, "The parent column is not defined for the table.");
                    return parentColumn2;
                }

                ResultsDataColumn parentColumn = new ResultsDataColumn(name, caption, parent);
                // The column is cached before it is added to the table, so later calls from the
                // calling thread skip the Invoke.
                m_localThreadColumnCache.Add(name, parentColumn);
                columns.Add(parentColumn);

                // The load is resumed only if one was in progress when this call began.
                if (load)
                {
                    // Resume loading results
                    SafeBeginLoadResults(version);
                }

                return parentColumn;
            }
        }

        /// <summary>
        /// Adds the columns needed for the specified list of fields to the result table.
        /// </summary>
        /// <param name="fields">The list of fields.</param>
        /// <param name="version">The version.</param>
        internal void AddMissingColumns(ResultFieldList fields, int version)
        {
            // Top-level fields have no parent column and no name prefix.
            AddMissingColumns(string.Empty, null, fields, version);
        }

        /// <summary>
        /// Adds the missing columns.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="fields">The fields.</param>
        /// <param name="version">The version.</param>
        private void AddMissingColumns(string name, ResultsDataColumn parent, ResultFieldList fields,
            int version)
        {
            foreach (ResultField field in fields)
            {
                string fieldName = null;
                if (name.Length == 0)
                {
                    fieldName = field.Name;
                }
                else
                {
                    fieldName = name + m_separator + field.Name;
                }

                bool skipTrace = false;
                if (string.Equals(field.Name, "Condition"))
                {
                    // When the field is a well-formed condition, its columns are named after the
                    // condition. The generic column for the field is then skipped.
                    skipTrace = AddConditionColumn(fieldName, parent, field.Subfields, version);
                }

                if (!skipTrace)
                {
                    //Do SafeAddColumnIfAbsent for the string type field. 
                    ResultsDataColumn thisParent = SafeAddColumnIfAbsent(fieldName, field.Name, parent, version);
                    if (field.HasSubfields)
                    {
                        AddMissingColumns(fieldName, thisParent, field.Subfields, version);
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates if the object at the specified location name maps to a condition, and if so, tries to map
        /// the ConditionTextValue into the grid. If the ConditionTextValue contains subfields, those are added
        /// recursively.
        /// </summary>
        /// <param name="name">The object that maps to ConditionName in object-array form.</param>
        /// <param name="row">The row in object-array form.</param>
        /// <param name="fields">The fields describing the parent.</param>
        internal bool AddConditionValue(string name, object[] row, ResultFieldList fields)
        {
            // A condition needs a string Name and a Value subfield. If either is missing, false is
            // returned and the field is handled as an ordinary field.
            string conditionName = GetConditionName(fields);
            if (conditionName == null)
            {
                return false;
            }

            ResultField condition = GetConditionValue(fields);
            if (condition == null)
            {
                return false;
            }

            // Must be like:
            // Description
            // - Name
            // - Value (Leaf value only)
            Debug.Assert(fields.Count == 2);
            // A well-formed condition has exactly the two subfields Name and Value. Any other
            // shape is rejected in release builds as well.
            if (fields.Count != 2)
            {
                return false;
            }

            // The column name is formed as the field path, the separator, then the encoded
            // condition name. For example, "Result" + "." + "Limit" gives "Result.Limit".
            string strippedName = name + m_separator + conditionName;
            if (Columns.Contains(strippedName))
            {
                ResultsDataColumn column = Columns[strippedName] as ResultsDataColumn;
                Debug.Assert(column != null, "The column instance is null");

                if (column != null)
                {
                    row[column.Ordinal] = condition;
                    if (condition.HasSubfields)
                    {
                        AddValues(strippedName, row, condition.Subfields);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the columns needed for condition results data. A Condition result returns a text value containing
        /// an XML document that defines the data. There is a ResultField the attached to it that has both the value
        /// of the result and the subfields that define the structure.
        /// </summary>
        /// <param name="name">The name of the object that maps to Condition.</param>
        /// <param name="parent">The parent column for the object.</param>
        /// <param name="fields">The ResultField subfields of the Condition Result.</param>
        /// <param name="version">The version.</param>
        internal bool AddConditionColumn(string name, ResultsDataColumn parent, ResultFieldList fields, int version)
        {
            string conditionName = GetConditionName(fields);
            if (conditionName == null)
            {
                return false;
            }

            ResultField condition = GetConditionValue(fields);
            if (condition == null)
            {
                return false;
            }

            // Must be like:
            // Description
            // - Name
            // - Value (Leaf value only)
            Debug.Assert(fields.Count == 2);
            if (fields.Count != 2)
            {
                return false;
            }

            string strippedName = name + m_separator + conditionName;
            // The caption carries a leading "@", as in "@Limit", while the column name holds the
            // encoded condition name.
            ResultsDataColumn thisParent = SafeAddColumnIfAbsent(strippedName, "@" + conditionName, parent, version);
            if (condition.HasSubfields)
            {
                // The subfields of the condition value are added beneath the condition column,
                // using its name as the prefix.
                AddMissingColumns(strippedName, thisParent, condition.Subfields, version);
            }

            return true;
        }

        /// <summary>
        /// Gets the Condition Value ResultField/
        /// </summary>
        /// <param name="fields">The list of subfields.</param>
        /// <returns>The condition value result.</returns>
        private ResultField GetConditionValue(ResultFieldList fields)
        {
            try
            {
                // A missing key, or an indexer that throws, both yield null, which callers treat
                // as "not a condition".
                ResultField valueField = fields["Value"];
                if (valueField == null)
                {
                    return null;
                }

                return valueField;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the Condition Name as an encoded name. Also, clears it up as not being an Array Type Field.
        /// </summary>
        /// <param name="fields">The list of subfields.</param>
        /// <returns>The condition name as an encoded value.</returns>
        private string GetConditionName(ResultFieldList fields)
        {
            try
            {
                ResultField nameField = fields["Name"];
                if (nameField == null)
                {
                    return null;
                }

                if (nameField.Value is string)
                {
                    // XmlConvert.EncodeName escapes characters that are not valid in an XML name,
                    // so the result is safe to use in a column name. For example, "A B" becomes
                    // "A_x0020_B".
                    return XmlConvert.EncodeName((string)nameField.Value);
                }

                // A non-string Name is not treated as a condition name.
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The delegate signatures must match the Safe methods, because the arguments are passed
        /// positionally as object arrays to Invoke and BeginInvoke.
        /// </summary>
        private delegate ResultsDataColumn AddColumnIfAbsentDelegate(string name, string caption, ResultsDataColumn parent, int version);

        private delegate void AddRowDelegate(object[] row, int version);

        private delegate void BeginLoadResultsDelegate(int version);

        private delegate void ClearTableDelegate(int version);

        private delegate void DisposeTableDelegate();

        private delegate void EndLoadResultsDelegate(int version);
    }
}
