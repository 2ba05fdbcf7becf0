/*
 * Captures published records of one configured kind, with their enclosing Start records, in a
 * capped linked list and feeds them into DataTables handed out by GetDataTable. Publish appends a
 * record, then calls Refresh on every registered ActiveTable, which either walks the new records
 * synchronously on the caller's thread or wakes or starts that table's worker thread. Each table
 * filters by name patterns or by patterns over the enclosing Start records. It coordinates its
 * worker through a locked state machine and a version number that each clear raises. Clearing the
 * capture or changing the kind disposes all registered tables.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Threading;

namespace Agilent.TMFramework.ResultsManagement
{
    //------------------------------------------------------------------------
    // ResultsTableListener
    //------------------------------------------------------------------------
    public sealed class ResultsTableListener : ResultsListener
    {
        //--------------------------------------------------------------------
        // ActiveTable
        //--------------------------------------------------------------------
        private sealed class ActiveTable : IDisposable
        {
            //----------------------------------------------------------------
            // Constants
            //----------------------------------------------------------------
            private const int c_breatherInterval       = 500;
            /// <summary>
            /// Breather timing for background refreshes. Once more than 50 matched rows have been
            /// written and the elapsed check in CheckForBreather exceeds 500, the worker sleeps 75
            /// ms.
            /// </summary>
            private const int c_breatherSleepTime      = 75;
            /// <summary>
            /// Bounds for MiniSleep, which waits rowsAdded / 10 ms clamped to this range. For
            /// example, 1000 rows give 100, raised to 300; 5000 rows give 500; 20000 rows give
            /// 2000, capped at 1000. The maximum is also used as a new table's MinimumCapacity.
            /// </summary>
            private const int c_minimumLoadedSleepTime = 300;
			private const int c_maximumLoadedSleepTime = 1000;
            /// <summary>
            /// Length in ms of the idle sleep a background worker takes in Sleep, after its load
            /// batch is closed and there is nothing more to read.
            /// </summary>
            private const int c_unloadedMaximumSleepTime = 1000;

            //----------------------------------------------------------------
            // State
            //     o Disposed                    - Object has been disposed
            //     o Created                     - Object has be created
            //     o Cleared                     - Table is currently clear
            //     o Clearing                    - Table is being cleared
            //     o Content                     - Table has rows
            //     o Refreshing                  - Table is currently being updated
            //     o Aborting                    - Update worker thread is being aborted
            //     o Stopping                    - Worker thread is being informed that it should stop and exit
            //     o Sleeping                    - Worker thread is taking a breather
            //     o Interrupting                - Worker thread is being interrupted
            //     o LoadingData                 - Data rows are being loaded
            //     o LoadingSleeping             - Worker thread is taking a breather
            //     o InterruptingLoadingSleeping - Worker thread is being interrupted
            //     o LoadingBreathing            - Worker thread is taking a breather
            //----------------------------------------------------------------
            private enum State : short
            {
                /// <summary>
                /// The numeric values are compared, not just tested for equality. AddRow and Sleep
                /// need at least Refreshing (21), EndLoadResults at least LoadingData (40), and
                /// Refresh treats anything above Content (20) as a busy worker. When a worker
                /// exits, any state from Content upward goes back to Content. Unnumbered members
                /// take the next value, so Clearing is 11, Aborting 22, Stopping 23, Interrupting
                /// 31 and InterruptingLoadingSleeping 51.
                /// </summary>
                Disposed = 0,
                Created  = 1,

                Cleared  = 10,
                Clearing,

                Content = 20,
                Refreshing,
                Aborting,
                Stopping,

                Sleeping = 30,
                Interrupting,

                LoadingData = 40,

                LoadingSleeping = 50,
                InterruptingLoadingSleeping,
                
                LoadingBreathing = 60,
            }

            //----------------------------------------------------------------
            // Refreshing Breather Support
            //     A purely optional cpu speed optimization technique
            //     where the worker thread occasionally yields to 
            //     the other waiting processes.
            //----------------------------------------------------------------
            private static int s_breatherCount    = 0;
            /// <summary>
            /// These are static, so they are shared by every ActiveTable: the row count and the
            /// period start come from all background workers together. ResetBreather restarts both
            /// whenever a worker finishes an idle sleep.
            /// </summary>
            private static DateTime s_startPeriod = DateTime.Now;

            //----------------------------------------------------------------
            // instance variables
            //----------------------------------------------------------------
            private string m_separator;
            /// <summary>
            /// When true, refreshing runs on a dedicated worker thread that idles at the list end
            /// and waits for more records. When false, Refresh runs the walk on the caller's thread
            /// and returns when the list end is reached, and every sleep and breather step is
            /// skipped.
            /// </summary>
            private bool m_backgroundRefresh;

            private ResultsTableStartRecordMatch[] m_startRecordMatch;      // Pattern matching selection of reocrds to add to the table
            private ResultsTableRecordMatch[] m_recordMatch;                // Pattern matching selection of contexts to tag along with.

            /// <summary>
            /// AddTable and RemoveTable set this under the listener's m_syncRoot; the setter
            /// ignores new values once the table is disposed.
            /// </summary>
            private ResultsTableListener.ActiveTable m_next;                // Linked-list of active tables

            private Thread m_updateWorkerThread;                            // thread that does refreshing off main thread
            /// <summary>
            /// Set to each record as the worker visits it, matched or not. Refresh resumes from its
            /// Next, and ClearTable resets it to null so that the next Refresh starts again at the
            /// list head.
            /// </summary>
            private ResultsTableListener.CapturedRecord m_lastProcessedRecord;    // Last record processed
            /// <summary>
            /// Start point chosen by Refresh for the next walk; WorkerThread reads it once and then
            /// follows Next links.
            /// </summary>
            private ResultsTableListener.CapturedRecord m_currentRecord;          // Record being processed

            private ISynchronizeInvoke m_synchronizingObject;

            /// <summary>
            /// Incremented by every ClearTable and set to -1 by Dispose. A worker copies it at
            /// start and stops when the field no longer matches its copy. Each row is passed along
            /// with that copy, so AddRow drops rows from a walk that began before a clear.
            /// </summary>
            private int m_version;
            /// <summary>
            /// Delay in ms slept at the start of a background worker run. Refresh sets it only in
            /// background mode, and WorkerThread zeroes it after use.
            /// </summary>
            private int m_initialStartupDelay;
            /// <summary>
            /// Counts rows passed to the table since the last clear. It sets MiniSleep's delay and,
            /// through RowCount, feeds the ratio check in Publish.
            /// </summary>
            private int m_rowsAdded;

            private ResultsTable m_resultsTable;                            // ADO.NET table thats being filled

            private State m_state;
            /// <summary>
            /// Transitions that depend on the current state take this lock, either through
            /// ConditionalTransition or explicitly; the entry checks in several methods read
            /// m_state directly.
            /// </summary>
            private object m_stateSync;

            //================================================================
            // Constructor
            //----------------------------------------------------------------
            public ActiveTable(ResultsTableRecordMatch[] recordMatch,
                               ResultsTableStartRecordMatch[] startRecordMatch,
                               string separator,
                               bool   backgroundRefresh,
                               ISynchronizeInvoke synchronizingObject)
            {
                m_version               = 0;
                m_stateSync             = new object();
                m_state                 = State.Created;

                m_separator             = separator;
                      
                m_synchronizingObject   = synchronizingObject;

                m_resultsTable          = null;
                // This call needs m_separator and m_synchronizingObject already set, because it
                // builds the ResultsTable from them. Starting from Created, it goes through
                // AbortWorkerThread, where there is no thread yet. m_backgroundRefresh still holds
                // its default false at this point, so the wait loop there does not sleep. It then
                // raises m_version from 0 to 1 and ends in Cleared.
                ClearTable();
                //...............................
                m_startRecordMatch      = startRecordMatch;
                m_recordMatch           = recordMatch;

                m_next                  = null;

                m_lastProcessedRecord   = null;
                m_currentRecord         = null;

                m_updateWorkerThread    = null;
                m_backgroundRefresh     = backgroundRefresh;
                m_initialStartupDelay   = 0;
                m_rowsAdded             = 0;
            }
            //----------------------------------------------------------------
            // Destructor
            //----------------------------------------------------------------
            ~ActiveTable()
            {
                // The finalizer passes false, so the worker thread is not interrupted; the object
                // is still marked disposed and its version invalidated.
                Dispose(false);
            }
            //----------------------------------------------------------------
            // Dispose
            //----------------------------------------------------------------
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            //----------------------------------------------------------------
            // Dispose
            //----------------------------------------------------------------
            private void Dispose(bool disposing)
            {
                // A second call returns at once. Setting the state to Disposed and the version to
                // -1 makes every worker loop test and every AddRow call fail, so a running walk
                // stops at its next check even without an interrupt.
                if (m_state == State.Disposed)
                {
                    return;
                }
                m_state = State.Disposed;

                //...............................
                // Invalidate our version so that the 
                // worker thread (will) forces itself to exit
                //...............................
                m_version = -1;

                // Interrupt only wakes a worker blocked in a sleep or wait. Any exception it
                // raises is ignored; the version change already makes the worker's loop end.
                if (disposing && (m_updateWorkerThread != null) && m_updateWorkerThread.IsAlive)
                {
                    try
                    {
                        m_updateWorkerThread.Interrupt();
                    }
                    catch
                    {
                    }
                }

                // Nulling the reference makes the worker's m_resultsTable checks return. The
                // DataTable handed out earlier keeps whatever rows it already had.
                m_resultsTable          = null;

                m_recordMatch           = null;
                m_startRecordMatch      = null;
                m_next                  = null;

                m_lastProcessedRecord   = null;
                m_currentRecord         = null;

                m_updateWorkerThread    = null;
                
                m_synchronizingObject   = null;
            }
            //================================================================
            // Properties to retrieve internal objects for external management
            //----------------------------------------------------------------
            public DataTable  DataTable
            {
                get
                {
                    return m_resultsTable;

                }
            }
            public Agilent.TMFramework.ResultsManagement.ResultsTableListener.ActiveTable Next
            {
                get
                {
                    return m_next;
                }
                set
                {
                    if (m_state == State.Disposed)
                    {
                        return;
                    }
                    m_next = value;
                }
            }
            //================================================================
            // Clear
            //================================================================
            public void Clear()
            {
                // Public entry for emptying the table; the Disposed and Cleared tests match
                // ClearTable's own.
                if (m_state == State.Disposed)
                {
                    return;
                }

                if (m_state == State.Cleared)
                {
                    return;
                }
                ClearTable();
            }

            public int RowCount
            {
                get
                {
                    return m_rowsAdded;
                }
            }

            /// <summary>
            /// Only the stored field changes. The ResultsTable received its synchronizing object
            /// when ClearTable created it, and later clears reuse that table rather than recreating
            /// it.
            /// </summary>
            public ISynchronizeInvoke SynchronizingObject
            {
                get
                {
                    return m_synchronizingObject;
                }
                set
                {
                    if (m_state == State.Disposed)
                    {
                        return;
                    }
                    m_synchronizingObject = value;
                }
            }
            //================================================================
            // ClearTable
            //----------------------------------------------------------------
            private void ClearTable()
            {
                // These checks make a second clear, with no refresh in between, a no-op, and they
                // stop a disposed table from being rebuilt.
                if (m_state == State.Disposed)
                {
                    return;
                }
                if (m_state == State.Cleared)
                {
                    return;
                }

                //...............................
                // make sure our update thread is stopped and
                // start it up again the next clear
                //...............................
                AbortWorkerThread();
                //...............................


                lock (m_stateSync)
                {
                    // The worker has already been stopped by AbortWorkerThread, which leaves the
                    // state at Content. Raising the version here, under the lock, makes any code
                    // still holding the old version treat its work as stale.
                    m_state = State.Clearing;
                    m_version++;
                }

                if (m_resultsTable == null)
                {
                    // On the first clear, called from the constructor, the table is created with
                    // the new version. Later clears reuse the same object through SafeClear, so
                    // the DataTable that callers already hold stays the one being filled.
                    m_resultsTable = new ResultsTable(m_version, m_separator, m_synchronizingObject);
                    // MinimumCapacity is the DataTable setting for how many rows to preallocate;
                    // here it is 1000.
                    m_resultsTable.MinimumCapacity = c_maximumLoadedSleepTime;
                }
                else
                {
                    m_resultsTable.SafeClear(m_version);
                }

                lock(m_stateSync)
                {
                    // Forgetting the last processed record makes the next Refresh start again from
                    // the captured list's head and rebuild the rows.
                    m_lastProcessedRecord   = null;
                    m_rowsAdded             = 0;

                    m_state                 = State.Cleared;
                }
            }
            //================================================================
            // BeginLoadResults
            //================================================================
            private void BeginLoadResults(int version)
            {
                // Opens a load batch only once. Only the Refreshing state moves to LoadingData and
                // calls SafeBeginLoadResults, so the second call per row, made from AddRow while
                // already LoadingData, does nothing. The table call itself runs outside the lock.
                lock(m_stateSync)
                {
                    if (m_state != State.Refreshing)
                    {
                        return;
                    }

                    if (m_resultsTable == null)
                    {
                        return;
                    }

                    m_state = State.LoadingData;
                }
                m_resultsTable.SafeBeginLoadResults(version);
            }
            //================================================================
            // AddRow
            //================================================================
            private void AddRow(object[] row, int version)
            {
                // A row is dropped when the table is disposed, when its state is below Refreshing
                // (cleared, clearing or idle at Content), when the row comes from an older
                // version, or when there is no table. Otherwise AddRow makes sure a batch is open,
                // adds the row and counts it.
                if (m_state == State.Disposed)
                {
                    return;
                }
                if ((int) m_state < (int) State.Refreshing)
                {
                    return;
                }
                if (m_version != version)
                {
                    return;
                }
                if (m_resultsTable == null)
                {
                    return;
                }
                BeginLoadResults(version);
                m_resultsTable.SafeAddRow(row, version);
                m_rowsAdded++;
            }
            //================================================================
            // EndLoadResults
            //================================================================
            private void EndLoadResults(int version)
            {
                // Closes the batch only when the state is LoadingData or one of the higher loading
                // states; from Refreshing or below it does nothing. The finally block moves
                // LoadingData back to Refreshing even if SafeEndLoadResults throws.
                // LoadingSleeping and the other higher states are left for their own transitions.
                lock(m_stateSync)
                {
                    if ((int) m_state < (int) State.LoadingData)
                    {
                        return;
                    }

                    if (m_resultsTable == null)
                    {
                        return;
                    }
                }
                try
                {
                    m_resultsTable.SafeEndLoadResults(version);
                }
                finally
                {
                    ConditionalTransition(State.LoadingData, State.Refreshing);
                }
            }
            //================================================================
            // AddMissingNestedConditionColumns
            //================================================================
            private void AddMissingNestedConditionColumns(ContextItem context, int version)
            {
                // Starts the walk with no parent column.
                AddMissingNestedConditionColumns(context, null, version);
            }
            /// <summary>
            /// Walks the context chain from the innermost open Start record outward, recursing once
            /// per level. A field gets a condition column only when its name is the very same
            /// string object as the literal Condition, because the comparison is by reference, not
            /// by text. The same parent is passed on at every level.
            /// </summary>
            private void AddMissingNestedConditionColumns(ContextItem context, ResultsDataColumn parent, int version)
            {
                if (context == null)
                {
                    return;
                }
                if (m_resultsTable == null)
                {
                    return;
                }
                ResultsRecord record = context.Record;
                if (record != null)
                {
                    foreach(ResultField field in record.Fields)                    
                    {
                        if (object.ReferenceEquals(field.Name, "Condition"))
                        {
                            m_resultsTable.AddConditionColumn(field.Name,  parent, field.Subfields, version);
                        }
                    }
                }
                AddMissingNestedConditionColumns(context.Next, parent, version);
            }
            /// <summary>
            /// Does the same walk as the column pass, filling the row with the matching Condition
            /// field values. The worker calls it after AddMissingNestedConditionColumns on the same
            /// context and after NewRow has built the row.
            /// </summary>
            private void AddNestedConditionValues(ContextItem context, object[] row)
            {
                if (context == null)
                {
                    return;
                }
                if (m_resultsTable == null)
                {
                    return;
                }
                ResultsRecord record = context.Record;
                if (record != null)
                {
                    foreach(ResultField field in record.Fields)                    
                    {
                        if (object.ReferenceEquals(field.Name, "Condition"))
                        {
                            m_resultsTable.AddConditionValue(field.Name,  row, field.Subfields);
                        }
                    }
                }
                AddNestedConditionValues(context.Next, row);
            }
            //================================================================
            // WorkerThread
            //================================================================
            private void WorkerThread()
            {
                // Runs either on the background thread started by Refresh or directly on Refresh's
                // caller. It proceeds only if Refresh left the state at Refreshing.
                if (m_state == State.Disposed)
                {
                    return;
                }
                if (m_state != State.Refreshing)
                {
                    return;
                }

                // Background starts from GetDataTable pass 500 ms and starts from Publish pass 0.
                // An Interrupt during this wait just ends it early.
                if (m_initialStartupDelay > 0)
                {
                    try
                    {
                        Thread.Sleep(m_initialStartupDelay);
                    }
                    catch(ThreadInterruptedException)
                    {
                        // Well, that was a short sleep
                    }
                }
                m_initialStartupDelay = 0;

                // All later checks compare against this snapshot, so a ClearTable or Dispose
                // during the walk ends it.
                int version = m_version;
                // With no start record, a background worker first idles once, which a Refresh can
                // cut short, and then exits if there is still none.
                if ((m_currentRecord == null) && m_backgroundRefresh)
                {
                    Sleep(version);
                    ConditionalTransition(State.Interrupting, State.Refreshing);
                }
                if (m_currentRecord == null)
                {
                    return;
                }

                // There is a chance that this thread may have delayed so long 
                // that the table has already been cleared.

                CapturedRecord record = m_currentRecord;
                // The outer loop handles one captured record per pass, until the list ends or the
                // state or version says to stop. m_lastProcessedRecord is set before matching, so
                // the next Refresh also skips records that did not match.
                try
                {
                    while ((record != null) && (m_state != State.Disposed)
                                            && (m_state != State.Aborting)
                                            && (m_state != State.Stopping)
                                            && ( version == m_version ))
                    {
                        try
                        {
                            m_lastProcessedRecord = record;
                            // Rows are built only for matching records. Columns for the record's
                            // fields and for the Condition fields in its context are added first.
                            // Then a batch is opened, the row created, the nested Condition values
                            // filled in, and the row added.
                            if (record.Matches(m_recordMatch, m_startRecordMatch))
                            {
                                if (m_resultsTable == null)
                                {
                                    return;
                                }

                                ResultFieldList fields = record.Fields;
                                m_resultsTable.AddMissingColumns(fields, version);
                                AddMissingNestedConditionColumns(record.Context, version);

                                BeginLoadResults(version);
                                //...............................
                                object[] row = m_resultsTable.NewRow(record.Published, fields, version);
                                // NewRow may return null; no row is added then, but the record
                                // still counts as processed.
                                if (row != null)
                                {
                                    AddNestedConditionValues(record.Context, row);
                                    AddRow(row, version);
                                }
                                CheckForBreather();
                            }
                        }
                        catch(ThreadInterruptedException)
                        {
                            // Whatever
                        }
                        catch (Exception)
                        {
                        }

                        // Idle wait at the list end, in background mode only. The worker sleeps
                        // repeatedly until a newer record is linked, the table is stopped,
                        // disposed or cleared, or a Refresh switches the state to Interrupting or
                        // InterruptingLoadingSleeping. Without background refresh this loop is
                        // skipped, and the outer loop ends when Next is null.
                        while ((record.Next == null) && (m_state != State.Disposed)
                                                     && (m_state != State.Stopping)
                                                     && (m_state != State.Aborting)
                                                     && (m_state != State.Interrupting)
                                                     && (m_state != State.InterruptingLoadingSleeping)
                                                     && (m_backgroundRefresh)
                                                     && ( version == m_version ))
                        {
                            Sleep(version);
                            ResetBreather();
                        }
                        // Clears the interrupt markers set by Refresh so the walk continues in the
                        // right mode: Refreshing when it was idle, LoadingData when a batch was
                        // still open. Next is then read fresh, picking up the record Publish
                        // appended.
                        ConditionalTransition(State.Interrupting, State.Refreshing);
                        ConditionalTransition(State.InterruptingLoadingSleeping, State.LoadingData);
                        record = record.Next;
                    }
                }
                catch(Exception)
                {
                }
                finally
                {
                    // On every exit the open batch is closed, then any state from Content upward,
                    // Stopping included, returns to Content. AbortWorkerThread polls for that
                    // change to learn that the worker has finished. Disposed, Cleared and Clearing
                    // are left as they are.
                    EndLoadResults(version);
                    lock(m_stateSync)
                    {
                        if ((int) m_state >= (int) State.Content)
                        {
                            m_state = State.Content;
                        }
                    }
                }
            }
            //================================================================
            // ResetBreather
            //================================================================
            private void ResetBreather()
            {
                // Restarts the shared breather count and period; the worker calls it after each
                // idle sleep, so time spent waiting does not count toward the next breather.
                s_breatherCount = 0;
                s_startPeriod   = DateTime.Now;
            }
            //================================================================
            // CheckForBreather
            //================================================================
            private void CheckForBreather()
            {
                // Works only in background mode and is called after each matched record. After
                // more than 50 such records, it checks the elapsed time since the period start on
                // every call; past the threshold, it sleeps 75 ms and starts a new period. The
                // state moves to LoadingBreathing and back only when it is exactly Refreshing,
                // because ConditionalTransition does nothing from any other state.
                if (m_backgroundRefresh)
                {
	                s_breatherCount ++;
	                if (s_breatherCount > 50)
	                {
		                TimeSpan elapsed = DateTime.Now.Subtract(s_startPeriod);
		                if (elapsed.Milliseconds > c_breatherInterval)
		                {
                            try
                            {
			                    ConditionalTransition(State.Refreshing, State.LoadingBreathing);
                                Thread.Sleep(c_breatherSleepTime);
                            }
                            catch(ThreadInterruptedException)
                            {
                                // Whatever
                            }
                            finally
                            {
		                        s_breatherCount= 0;
		                        s_startPeriod = DateTime.Now;
			                    ConditionalTransition(State.LoadingBreathing, State.Refreshing);
                            }
		                }
	                }
                }
            }
            //================================================================
            // Sleep
            //================================================================
            private void Sleep(int version)
            {
                // Idle step for the background worker. It returns at once when not in background
                // mode, when stopping or aborting, when below Refreshing, or on a stale version.
                // If a batch is open, it first does a MiniSleep; an interrupt there returns with
                // the batch still open. Otherwise the batch is closed and, if the state is then
                // Refreshing, the worker sleeps 1000 ms in Sleeping, where Refresh can interrupt
                // it.
                if (!m_backgroundRefresh)
                {
                    return;
                }
                if (m_state == State.Aborting)
                {
                    return;
                }
                if (m_state == State.Stopping)
                {
                    return;
                }
                if ((int) m_state < (int) State.Refreshing)
                {
                    return;
                }
                if (version != m_version)
                {
                    return;
                }
                if (m_state == State.LoadingData)
                {
                    if (MiniSleep())
                    {
                        return;
                    }
                }

                EndLoadResults(version);

                lock(m_stateSync)
                {
                    if (m_state != State.Refreshing)
                    {
                        return;
                    }

                    m_state = State.Sleeping;
                }

                try
                {
                    // Whether woken by Interrupt or timed out, the worker moves Sleeping back to
                    // Refreshing. When Refresh has already switched the state to Interrupting, the
                    // transition does nothing and the worker loop handles it instead.
                    Thread.Sleep(c_unloadedMaximumSleepTime);
                }
                catch(ThreadInterruptedException)
                {
                    ConditionalTransition(State.Sleeping, State.Refreshing);
                    return;
                }
                ConditionalTransition(State.Sleeping, State.Refreshing);
            }
            //================================================================
            // MiniSleep
            //================================================================
            private bool MiniSleep()
            {
                // Short wait with the batch still open, in LoadingSleeping so that Refresh can
                // interrupt it. It returns true when interrupted, which makes Sleep return without
                // closing the batch, and false after a full wait. The delay grows with the rows
                // added: 4000 rows give 400 ms.
                ConditionalTransition(State.LoadingData, State.LoadingSleeping);
                try
                {
                    int delayTime = m_rowsAdded / 10;
                    if (delayTime < c_minimumLoadedSleepTime)
                    {
                        delayTime = c_minimumLoadedSleepTime;
                    }
                    if (delayTime > c_maximumLoadedSleepTime)
                    {
                        delayTime = c_maximumLoadedSleepTime;
                    }
                    Thread.Sleep(delayTime);
                }
                catch(ThreadInterruptedException)
                {
                    ConditionalTransition(State.LoadingSleeping, State.LoadingData);
                    return true;
                }
                ConditionalTransition(State.LoadingSleeping, State.LoadingData);
                return false;
            }
            //================================================================
            // ConditionalTransition
            //================================================================
            private void ConditionalTransition(State from, State to)
            {
                // Compare-and-set under m_stateSync. The state changes only if it still equals
                // from, so a transition never overwrites a state another thread set in the
                // meantime, such as Interrupting or Stopping.
                lock(m_stateSync)
                {
                    if (m_state == from)
                    {
                        m_state = to;
                    }
                }
            }
            //================================================================
            // AbortWorkerThread
            //================================================================
            public void AbortWorkerThread()
            {
                // Stops any running walk and leaves the state at Content. A worker that is
                // sleeping or breathing is interrupted; in every case the state becomes Stopping,
                // which the worker loops test.
                lock(m_stateSync)
                {
                    if (m_state == State.Sleeping || m_state == State.LoadingBreathing)
                    {
                        m_state = State.Stopping;

                        if ( m_backgroundRefresh && (m_updateWorkerThread != null) && m_updateWorkerThread.IsAlive)
                        {
                            m_updateWorkerThread.Interrupt();
                        }
                    }
                    m_state = State.Stopping;
                }
                // Sometimes Interrupt() isn't enough to kill the worker thread.  Give it a moment
                // if it didn't stop after an adjust, try a more agressive stop technique
                int counter = 1;
                // Polls until the worker's exit moves Stopping to Content. That is up to 99
                // checks, 50 ms apart in background mode, or about 5 seconds. In synchronous mode
                // the checks run back to back without waiting.
                while (m_state == State.Stopping && counter < 100)
                {
                    counter ++;
                    try
                    {
                        if (m_backgroundRefresh)
                        {
                            Thread.Sleep(50);
                        }
                    }
                    catch(ThreadInterruptedException)
                    {
                        // Whatever
                    }
                }

                lock(m_stateSync)
                {
                    // If the worker thread is still alive and the state is still Stopping after
                    // the wait, Thread.Abort is used.
                    if ((m_state == State.Stopping) && m_backgroundRefresh && (m_updateWorkerThread != null) && m_updateWorkerThread.IsAlive)
                    {
                        m_updateWorkerThread.Abort();
                    }
                }
                // Return to the appropriate suspended state
                ConditionalTransition(State.Stopping, State.Content);
                // Whether or not a worker ran, the table ends idle at Content, ready for a new
                // Refresh.
                ConditionalTransition(State.Refreshing, State.Content);
            }
            //================================================================
            // Refresh
            //================================================================
            public void Refresh(CapturedRecordList records, int delay)
            {
                // GetDataTable calls this with a 500 ms delay, and Publish calls it with 0 for
                // each new record. Disposed, Created and Clearing tables ignore it.
                if (m_state == State.Disposed)
                {
                    return;
                }
                if (m_state < State.Cleared)
                {
                    return;
                }
                if (m_state == State.Clearing)
                {
                    return;
                }

                lock(m_stateSync)
                {
                    // A worker that is taking a breather carries on down the list by itself.
                    if (m_state == State.LoadingBreathing)
                    {
                        return;
                    }

                    // A sleeping worker is woken instead of a new one being started, and the
                    // interrupt markers make its loop leave the idle wait and read the next
                    // record. These sleep states arise only in background mode, where
                    // m_updateWorkerThread has been set.
                    if (m_state == State.LoadingSleeping)
                    {
                        m_state = State.InterruptingLoadingSleeping;
    				    m_updateWorkerThread.Interrupt();
                        return;
                    }

                    if (m_state == State.Sleeping)
                    {
                        m_state = State.Interrupting;
    				    m_updateWorkerThread.Interrupt();
                        return;
                    }

                    // Any other busy state, such as Refreshing, Stopping or LoadingData, means a
                    // walk is running and will reach new records through Next links, so nothing
                    // new is started.
                    if ((int) m_state > (int) State.Content)
                    {
                        return;
                    }
                       
                    //...............................
                    m_currentRecord = null;
                    // Resume point: the head of the captured list for a fresh or cleared table,
                    // otherwise the record after the last one visited. For example, after a walk
                    // ended on record 7, a Publish of record 8 starts the next walk at 8. If
                    // nothing follows, Refresh returns and the state stays as it was.
                    if (m_lastProcessedRecord == null)
                    {
                        m_currentRecord = records.Head;
                    }
                    else
                    {
                        m_currentRecord = m_lastProcessedRecord.Next;
                    }

                    if (m_currentRecord == null)
                    {
                        return;
                    }
                    //...............................
                    if (m_backgroundRefresh)
                    {
                        //...............................
                        // Spawn off a background thread that will incrementally 
                        // update the results in the data table.
                        //...............................
                        m_initialStartupDelay = delay;

                        // A new thread is made for each walk; a finished worker is not reused. It
                        // runs below normal priority and as a background thread, so it does not
                        // keep the process alive.
                        m_updateWorkerThread = new Thread(new ThreadStart(WorkerThread));
                        m_updateWorkerThread.Name = "Result Table Listener";
                        m_updateWorkerThread.Priority =  ThreadPriority.BelowNormal;
                        m_updateWorkerThread.IsBackground = true;

                        try
                        {
                            // The state is set to Refreshing before Start so that the new thread's
                            // entry check passes. A ThreadStateException from Start is ignored.
                            m_state = State.Refreshing;
                        
                            m_updateWorkerThread.Start();
                        }
                        catch(ThreadStateException)
                        {
                            // Whatever
                        }
                        return;
                    }
                }
                // Synchronous mode: the whole walk runs on the caller's thread, outside
                // m_stateSync, and ends at the list end. The delay argument has no effect here.
                m_state = State.Refreshing;
                WorkerThread();
            }
        }
        //--------------------------------------------------------------------
        // CaptureRecord - A single record in a collection that keeps track of
        //                 How many records are choosen to be kept
        //--------------------------------------------------------------------
        private sealed class CapturedRecord
        {
            /// <summary>
            /// Pairs the captured record with the innermost context item that was on the listener's
            /// context stack at capture time; through that item's Next links, the node sees every
            /// enclosing Start record.
            /// </summary>
            private ResultsRecord m_record;
            private ContextItem m_context;

            /// <summary>
            /// Links of the doubly linked list kept by CapturedRecordList. Trimming clears only the
            /// new head's Prev, so an evicted node keeps its Next and a worker standing on it can
            /// still walk forward.
            /// </summary>
            private CapturedRecord m_next;
            private CapturedRecord m_prev;

            public CapturedRecord(ResultsRecord record, ContextItem context)
            {
                m_record        = record;
                m_context       = context;

                m_next          = null;
                m_prev          = null;
            }
            public CapturedRecord Next
            {
                get
                {
                    return m_next;
                }
                set
                {
                    m_next = value;
                }
            }
            public CapturedRecord Prev
            {
                get
                {
                    return m_prev;
                }
                set
                {
                    m_prev = value;
                }
            }
            /// <summary>
            /// Unlinks this node and every node after it, and clears each node's context chain.
            /// Context items can be shared by several records captured under the same Start;
            /// CapturedRecordList.Clear calls this on the head only after detaching the whole list.
            /// </summary>
            public void Clear()
            {
                CapturedRecord next = null;
                for (CapturedRecord child = this; child != null; child = next)
                {
                    next = child.m_next;
                    child.m_next = null;
                    child.m_prev = null;
                    if (child.m_context != null)
                    {
                        child.m_context.Clear();
                    }
                    child.m_context = null;
                }
            }
            /// <summary>
            /// With no patterns of either kind, everything matches. Otherwise a record matches when
            /// any name pattern matches the record itself, or any start pattern matches any context
            /// item from innermost to outermost. A non-null empty array counts as a pattern set
            /// that matches nothing, so two empty arrays reject every record.
            /// </summary>
            public bool Matches(ResultsTableRecordMatch[] recordMatch, ResultsTableStartRecordMatch[] startRecordMatch)
            {
                if ((recordMatch == null) && (startRecordMatch == null))
                {
                    return true;
                }
                if (recordMatch != null)
                {
                    foreach(ResultsTableRecordMatch select in recordMatch)
                    {
                        if (select.Matches(m_record))
                        {
                            return true;
                        }
                    }
                }
                if (startRecordMatch != null)
                {
                    foreach(ResultsTableStartRecordMatch select in startRecordMatch)
                    {
                        for(ContextItem item = m_context; item != null; item = item.Next)
                        {
                            if (item.Matches(select))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            public DateTime Published
            {
                get
                {
                    return m_record.Published;
                }
            }
            public ResultFieldList Fields
            {
                get
                {
                    return m_record.Fields;
                }
            }
            public ContextItem Context
            {
                get
                {
                    return m_context;
                }
            }
        }
        //--------------------------------------------------------------------
        // CapturedRecordList - A collection of records
        //--------------------------------------------------------------------
        private sealed class CapturedRecordList
        {
            /// <summary>
            /// Limit on cached records; zero or less turns trimming off, because both trim loops
            /// require it to be positive.
            /// </summary>
            private int m_maximumCache;
            private int m_count;

            private CapturedRecord m_head;
            private CapturedRecord m_tail;

            public CapturedRecordList(int maximum)
            {
                m_head          = null;
                m_tail          = null;

                m_count         = 0;
                m_maximumCache  = maximum;
            }
            public int Count
            {
                get
                {
                    return m_count;
                }
            }
            /// <summary>
            /// Lowering the limit drops the oldest records from the head at once. For example, with
            /// 10 records, setting the limit to 4 drops 6 and keeps the newest 4. Raising the limit
            /// drops nothing.
            /// </summary>
            public int MaximumCached
            {
                get
                {
                    return m_maximumCache;
                }
                set
                {
                    if (value == m_maximumCache)
                    {
                        return;
                    }
                    m_maximumCache = value;
                    while (m_count > m_maximumCache && m_maximumCache > 0)
                    {
                        if (m_head != null)
                        {
                            m_head = m_head.Next;
                            if (m_head != null)
                            {
                                m_head.Prev = null;
                            }
                        }
                        m_count--;
                    }
                    if (m_head == null)
                    {
                        m_tail = null;
                    }
                }
            }
            public CapturedRecord Head
            {
                get
                {
                    return m_head;
                }
            }
            public CapturedRecord Tail
            {
                get
                {
                    return m_tail;
                }
            }
            /// <summary>
            /// Detaches head, tail and count first, then unlinks the old nodes and their contexts.
            /// </summary>
            public void Clear()
            {
                if (m_head == null)
                {
                    return;
                }
                CapturedRecord child = m_head;
                m_head = null;
                m_tail = null;
                m_count = 0;
                child.Clear();
            }
            /// <summary>
            /// Appends at the tail, then trims from the head while over the limit. With a limit of
            /// 3, adding a fourth record moves the head to the second record and brings the count
            /// back to 3.
            /// </summary>
            public void Add(ResultsRecord record, ContextItem context)
            {
                CapturedRecord item = new CapturedRecord(record, context);
                item.Prev = m_tail;
                if (m_tail != null)
                {
                    m_tail.Next = item;
                }
                m_tail = item;
                if (m_head == null)
                {
                    m_head = m_tail;
                }
                m_count ++;
                while (m_count > m_maximumCache && m_maximumCache > 0)
                {
                    if (m_head != null)
                    {
                        m_head = m_head.Next;
                        if (m_head != null)
                        {
                            m_head.Prev = null;
                        }
                    }
                    m_count--;
                }
                if (m_head == null)
                {
                    m_tail = null;
                }
            }
        }


        //--------------------------------------------------------------------
        // ContextItem
        //--------------------------------------------------------------------
        private sealed class ContextItem
        {
            /// <summary>
            /// Node of the context stack holding one Start record; Next points to the enclosing,
            /// older item.
            /// </summary>
            private ResultsRecord m_record;            
            private ContextItem m_next;

            internal ContextItem(ResultsRecord record)
            {
                m_record    = record;
                m_next      = null;
            }
            //----------------------------------------------------------------
            // linked-list methods
            //----------------------------------------------------------------
            public ContextItem Next
            {
                get
                {
                    return m_next;
                }
                set
                {
                    m_next = value;
                }
            }
            /// <summary>
            /// Unlinks this item and every item below it.
            /// </summary>
            internal void Clear()
            {
                ContextItem next = null;
                for (ContextItem child = this; child != null; child = next)
                {
                    next = child.m_next;
                    child.m_next = null;
                }
            }

            public ResultsRecord Record
            {
                get
                {
                    return m_record;
                }
            }
            public bool Matches(ResultsTableStartRecordMatch selection)
            {
                // Asks the pattern about this item's Start record.
                return selection.Matches(m_record);
            }
        }
        //--------------------------------------------------------------------
        // ContextStack
        //--------------------------------------------------------------------
        private sealed class ContextStack
        {
            private int m_depth;
            private ContextItem m_top;

            internal ContextStack()
            {
                m_depth = 0;
                m_top   = null;
            }
            internal ContextItem Top
            {
                get
                {
                    return m_top;
                }
            }
            /// <summary>
            /// The new item links to the current top, so items already referenced by captured
            /// records keep their chain unchanged.
            /// </summary>
            internal void Push(ResultsRecord record)
            {
                ContextItem item = new ContextItem(record);
                //...............................
                // linked-list operations
                item.Next = m_top;
                m_top     = item;
                m_depth  ++;
            }
            /// <summary>
            /// Only moves the top down. The popped item keeps its Next, so records captured inside
            /// the closed Start still see their full context. An End with nothing open returns null
            /// and leaves the depth alone.
            /// </summary>
            internal ContextItem Pop()
            {
                if (m_top == null)
                {
                    return null;
                }
                ContextItem item = m_top;
                m_top = m_top.Next;
                //...............................
                m_depth  --;
                return item;
            }
            /// <summary>
            /// Unlinks the whole chain from the current top down.
            /// </summary>
            internal void Clear()
            {
                m_depth  = 0;
                if (m_top == null)
                {
                    return;
                }
                m_top.Clear();
                m_top    = null;
            }
        }

        //--------------------------------------------------------------------
        // instance variables
        //--------------------------------------------------------------------
        private object m_syncRoot;
        /// <summary>
        /// Head of the singly linked list of tables handed out by GetDataTable; new tables go in
        /// front.
        /// </summary>
        private ActiveTable m_activeTables;

        //--------------------------------------------------------------------
        // context management
        //--------------------------------------------------------------------
        private string m_separator;

        private string m_captureRecordKind;
        /// <summary>
        /// Captured records; every InternalClear replaces this with a new empty list. ActiveTables
        /// walk it from its head or from their last visited node.
        /// </summary>
        private CapturedRecordList m_records;
        /// <summary>
        /// Limit used for every newly created list; 100000 by default.
        /// </summary>
        private int m_maximumCache;

        /// <summary>
        /// Start records that are currently open; captured records take its Top as their context.
        /// </summary>
        private ContextStack m_context;

        //--------------------------------------------------------------------
        // Constructor
        //--------------------------------------------------------------------
        public ResultsTableListener() : base()
        {
            Name = "Table";
            Init();
        }
        //--------------------------------------------------------------------
        // Init
        //--------------------------------------------------------------------
        private void Init()
        {
            // Defaults: field separator '.', 100000 cached records and capture kind Measurement.
            m_separator = ".";

            m_syncRoot  = new object();
            m_maximumCache = 100000;
            m_captureRecordKind = "Measurement";
            m_context   = new ContextStack();
            m_records   = new CapturedRecordList(m_maximumCache);
            m_activeTables = null;
        }
        //--------------------------------------------------------------------
        // Clear - Clear out all collected contexts and results
        //--------------------------------------------------------------------
        public void ClearCapture()
        {
            // The event is raised after InternalClear has released its locks.
            InternalClear();
            OnCaptureCleared(new EventArgs());
        }
        private void InternalClear()
        {
            ActiveTable next = null;
            ContextStack    context;
            CapturedRecordList records;
            ActiveTable tables;

            // Takes m_syncRoot, the context stack and the record list in the same order as
            // Publish, so the two never wait on each other in reverse. Fresh containers are
            // installed before the old ones are torn down. The table list is detached, and each
            // table is cleared and disposed, so tables handed out earlier stop receiving records.
            // Any exception is swallowed.
            lock(m_syncRoot)
            {
                lock(m_context)
                {
                    lock(m_records)
                    {
                        try
                        {
                            tables      = m_activeTables;
                            context     = m_context;
                            records     = m_records;

                            m_context   = new ContextStack();
                            m_records   = new CapturedRecordList(m_maximumCache);

                            m_activeTables = null;
                            for(ActiveTable table = tables; table != null; table = next)
                            {
                                next = table.Next;
                                table.Clear();
                                table.Dispose();
                            }
                            if (records != null)
                            {
                                records.Clear();
                            }
                            if (context != null)
                            {
                                context.Clear();
                            }
                        }
                        catch(Exception)
                        {
                        }
                    }
                }
            }            
        }
        //--------------------------------------------------------------------
        // CaptureRecordKindChanged - Event
        //--------------------------------------------------------------------
        public event EventHandler CaptureRecordKindChanged;
        internal void OnCaptureRecordKindChanged(EventArgs e)
        {
            if (CaptureRecordKindChanged != null)
            {
                CaptureRecordKindChanged(this, e);
            }
        }
        //--------------------------------------------------------------------
        // CaptureCleared - Event
        //--------------------------------------------------------------------
        public event EventHandler CaptureCleared;
        private void OnCaptureCleared(EventArgs e)
        {
            if (CaptureCleared != null)
            {
                CaptureCleared(this, e);
            }
        }
        //--------------------------------------------------------------------
        // CaptureRecordKind - Option
        //--------------------------------------------------------------------
        public string CaptureRecordKind
        {
            get
            {
                return m_captureRecordKind;
            }
            set
            {
                // Null is rejected, and a value equal by text to the current one changes nothing.
                // The stored value is whatever ResultNames.Add returns, and Publish compares
                // record names to it by reference, so a record is captured only when its name is
                // that same string object. Every change clears the capture and disposes all
                // tables, then raises CaptureRecordKindChanged and CaptureCleared, in that order.
                if (value == null)
                {
                    throw new ArgumentNullException("CaptureRecordKind");
                }
                if ( m_captureRecordKind == value)
                {
                    return;
                }
                // The lock is taken on the sync root, the same lock Publish takes first, and the
                // field is then replaced inside the lock.
                lock(m_syncRoot)
                {
                    m_captureRecordKind = ResultNames.Add(value);
                    InternalClear();
                }
                OnCaptureRecordKindChanged(new EventArgs());
                OnCaptureCleared(new EventArgs());
            }
        }
        //--------------------------------------------------------------------
        // GetDataTable
        //--------------------------------------------------------------------
        public DataTable GetDataTable(string recordName)
        {
            // Shortcut with one name pattern, no start patterns, separator '.', synchronous
            // refresh and no synchronizing object. The returned table is filled on this thread
            // before the call returns.
            if (recordName == null)
            {
                throw new ArgumentNullException("recordName");
            }
            ResultsTableRecordMatch[] patterns = new ResultsTableRecordMatch[1];
            patterns[0] = new ResultsTableRecordMatch(recordName);
            return GetDataTable(patterns, null, m_separator, false, null);
        }
        public DataTable GetDataTable(ResultsTableRecordMatch[] recordMatch)
        {
            return GetDataTable(recordMatch, null, m_separator, false, null);
        }
        /// <summary>
        /// A null recordMatch together with null start patterns matches every captured record.
        /// </summary>
        public DataTable GetDataTable(ResultsTableRecordMatch[] recordMatch,
                                      ResultsTableStartRecordMatch[] startRecordMatch)
        {
            return GetDataTable(recordMatch, startRecordMatch, m_separator, false, null);
        }

        public DataTable GetDataTable(ResultsTableRecordMatch[] recordMatch,
                                      ResultsTableStartRecordMatch[] startRecordMatch,
                                      string    fieldSeparator,
                                      bool backgroundRefresh,
                                      ISynchronizeInvoke synchronizingObject)
        {
            // The separator is trimmed before use, so ' . ' becomes '.'; null, empty or
            // all-whitespace separators are rejected.
            if (fieldSeparator == null)
            {
                throw new ArgumentNullException("fieldSeparator");
            }
            string separator = fieldSeparator.Trim();
            if (separator.Length == 0)
            {
                throw new ArgumentException(ResMgr.ParsingStringArgumentIsEmpty, "fieldSeparator");
            }
            //...............................
            // Clone the parameters passed to this interface
            // to prevent some nut from tinkering with property values
            // after they've been passed in.
            //...............................
            ResultsTableRecordMatch[] recordMatchClone = null;
            if (recordMatch != null)
            {
                recordMatchClone = new ResultsTableRecordMatch[recordMatch.Length];
                int index = 0;
                foreach(ResultsTableRecordMatch entry in recordMatch)
                {
                    recordMatchClone[index++] = entry.Clone() as ResultsTableRecordMatch;
                }
            }

            //...............................
            // Clone the parameters passed to this interface
            // to prevent some nut from tinkering with property values
            // after they've been passed in.
            //...............................
            ResultsTableStartRecordMatch[] startRecordMatchClone = null;
            if (startRecordMatch != null)
            {
                startRecordMatchClone = new ResultsTableStartRecordMatch[startRecordMatch.Length];
                int index = 0;
                foreach(ResultsTableStartRecordMatch entry in startRecordMatch)
                {
                    startRecordMatchClone[index++] = entry.Clone() as ResultsTableStartRecordMatch;
                }
            }

            //...............................
            // create a new active table object, add it the linked-list of
            // tables so it'll (potentially) be the recipient of asynchronous update events
            // then grab out the table for external purposes
            //...............................
            ActiveTable activeTable = new ActiveTable(recordMatchClone, startRecordMatchClone, separator, backgroundRefresh, synchronizingObject);
            // Read before registration and seeding; this is the same object that the ActiveTable
            // keeps filling and clearing later.
            DataTable dataTable     = activeTable.DataTable;
            // Registered before seeding, so records published from here on also trigger its
            // Refresh.
            AddTable(activeTable);
            //...............................
            // Seed the active table with what ever we've got for captured data at
            // this time.  
            //...............................
            activeTable.Refresh(m_records, 500);
            //...............................
            return dataTable;
        }
        //--------------------------------------------------------------------
        // AddTable - Internal utility (locking) not externally visible function
        //     for adding a table to the linked-list of tables
        //--------------------------------------------------------------------
        private void AddTable(ActiveTable table)
        {
            // Prepends under m_syncRoot, so Publish refreshes the newest table first.
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            lock(m_syncRoot)
            {
                table.Next = m_activeTables;
                m_activeTables = table;
            }
        }
        //--------------------------------------------------------------------
        // RemoveTable
        //--------------------------------------------------------------------
        public DataTable RemoveTable(DataTable table)
        {
            // Finds the entry by reference to its DataTable, unlinks and disposes it, and returns
            // that DataTable, or null when it is not registered. The DataTable is read before
            // Dispose, which nulls the entry's reference. The removed table keeps its rows but
            // gets no further updates.
            ActiveTable prev = null;
            ActiveTable item = null;
            lock(m_syncRoot)
            {
                //...............................
                // Find the table in the linked-list with this primary key
                item = m_activeTables;
                while (item != null)
                {
                    if (object.ReferenceEquals(item.DataTable, table))
                    {
                        if (prev == null)
                        {
                            m_activeTables = item.Next;
                        }
                        else
                        {
                            prev.Next = item.Next;
                        }
                        //...............................
                        DataTable found = item.DataTable;
                        item.Dispose();
                        return found;
                    }
                    prev = item;
                    item = item.Next;
                }
                return null;
            }            
        }
        //--------------------------------------------------------------------
        // TableCount
        //--------------------------------------------------------------------
        public int TableCount
        {
            get
            {
                // Counted by walking the list under the lock, so each call costs time proportional
                // to the number of tables.
                int count = 0;
                lock(m_syncRoot)
                {
                    for (ActiveTable table = m_activeTables; table != null; table = table.Next)
                    {
                        count ++;
                    }
                    return count;
                }
            }
        }
        //--------------------------------------------------------------------
        // CapturedRecordCount
        //--------------------------------------------------------------------
        public int CapturedRecordCount
        {
            get
            {
                // Read without the listener lock; reflects whichever list is current, and
                // InternalClear replaces it.
                return m_records.Count;
            }
        }
        //--------------------------------------------------------------------
        // CapturedRecordMaximum
        //--------------------------------------------------------------------
        public int CapturedRecordMaximum
        {
            get
            {
                // The new limit applies to the current list at once, trimming its oldest records,
                // and to every list created by later clears. Zero or less turns trimming off.
                if (m_records == null)
                {
                    return m_maximumCache;
                }
                return m_records.MaximumCached;
            }
            set
            {
                m_maximumCache = value;
                if (m_records != null)
                {
                    m_records.MaximumCached = m_maximumCache;
                }
            }
        }
        //--------------------------------------------------------------------
        // Publish
        //--------------------------------------------------------------------
        public override void Publish(ResultsRecord record)
        {
            // Acts on three kinds of records, matched by reference against the stored names. A
            // record of the capture kind is appended with the current innermost context, a Start
            // record is pushed, and an End record pops the innermost Start. Any other record, or
            // an exception such as one from a null record, leaves the capture unchanged.
            if (m_captureRecordKind == null)
            {
                return;
            }
            //...............................
            CapturedRecordList records      = null;
            ActiveTable  tables             = null;

            bool newRecord                  = false;

            lock(m_syncRoot)
            {
                lock(m_context)
                {
                    lock(m_records)
                    {
                        lock(m_captureRecordKind)
                        {
                            try
                            {
                                string recordName = record.Name;
                                if (object.ReferenceEquals(recordName, m_captureRecordKind))
                                {
                                    // Records the listener keeps, captured ones and Start records,
                                    // get Reclaim set to false; End records are not kept and are
                                    // left unchanged.
                                    record.Reclaim = false;
                                    m_records.Add(record, m_context.Top);
                                    newRecord = true;
                                }
                                else if (object.ReferenceEquals(recordName, Names.Start))
                                {
                                    record.Reclaim = false;
                                    m_context.Push(record);
                                }
                                else if (object.ReferenceEquals(recordName, Names.End))
                                {
                                    ContextItem item = m_context.Pop();
                                }
                            }
                            catch(Exception)
                            {
                            }
                        }
                    }
                    // The list and the table head are copied while locked; the refreshes below run
                    // after every listener lock has been released.
                    records = m_records;
                    tables = m_activeTables;
                }
            }

            bool refreshAll = false;
            if (newRecord)
            {
                while( tables != null)
                {
                    // Flags when a table holds more rows than 1.25 times the captured records; for
                    // example, 130 rows against a trimmed list of 100, a limit of 125. Refresh
                    // still runs for every table, and afterwards CaptureCleared is raised once.
                    if (tables.RowCount > CapturedRecordCount * 1.25) 
                    {
                        refreshAll = true;
                    }
                    // Each table refreshes with no startup delay; a synchronous table walks the
                    // new record on this thread before the next table is visited.
                    tables.Refresh(records, 0);
                    tables = tables.Next;
                }
            }
            if (refreshAll)
            {
                OnCaptureCleared(new EventArgs());
            }
        }
    }
}
