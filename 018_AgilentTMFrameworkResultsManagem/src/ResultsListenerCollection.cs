using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections;

namespace Agilent.TMFramework.ResultsManagement
{
    // NOTE: This class is thread-safe.
    // Although the IList Interface is being implemented explicitly, future code may use
    // this class to expose a public collection of Type.  Therefore we will implement this
    // class as a OC compliant Collection class.
    /// <summary>
    /// Provides collections of <see cref="ResultsListener"/>, such as the 
    /// <see cref="ResultsManager.Listeners"/> collection, and publishes the 
    /// <see cref="ResultsRecord"/> objects and other listener events.
    /// </summary>
    public class ResultsListenerCollection : IList
    {
        #region Fields

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="list", Justification="Better name")]        
        ArrayList m_listeners = null;

        /// <summary>
        /// Publish and Reset reuse this enumerator, and it walks the list that was current when it
        /// was created. Add, Insert, Remove, RemoveAt and Clear swap in a new list, so they null it
        /// through ResetCachedEnumerators. The next Publish then enumerates the current list
        /// instead of an old one.
        /// </summary>
        IEnumerator m_publishEnumerator = null;

        /// <summary>
        /// Holds the most recent "Start" record. Each record's Context links to the one before it,
        /// so this chain works as a stack of nested results. It is null at the top level.
        /// </summary>
        ResultsRecord m_context = null;

        #endregion Fields

        #region Initialization Methods

        // NOTE: Initializing any object afterwards will be reflected
        // in the ResultsManager and ResultsListenerCollection because
        // they both share a reference to this collection.
        internal ResultsListenerCollection()
        {
            m_listeners = new ArrayList(1);
        }

        // Any initialization of a ResultsListener must
        // go in this method.  Both IList.Add and 
        // IList.Insert should call this method.
        internal void InitializeListener(ResultsListener listener)
        {
            // nothing to do yet
        }

        #endregion Initialization Methods

        #region Public Methods

        /// <summary>
        /// Copies the listeners from the collection to a one-dimensional Array instance 
        /// beginning at the specified index.
        /// </summary>
        /// <param name="listeners"> The destination for the copy. </param>
        /// <param name="index">The index in array at which copying begins.</param>
        public void CopyTo(ResultsListener[] listeners, int index)
        {
            ((ICollection)this).CopyTo(listeners, index);

            // The copy swaps in a new list, so the cached enumerator is dropped.
            ResetCachedEnumerators();
        }

        /// <summary>
        /// Adds a listener to the collection.
        /// </summary>
        /// <param name="listener">The listener to add.</param>
        /// <returns>The index into the collection where the listener was added.</returns>
        public int Add(ResultsListener listener)
        {
            // The explicit IList.Add does not check for null, so the check is made here.
            if (listener == null)
            {
                throw new ArgumentNullException("listener");
            }

            ResetCachedEnumerators();

            // Initialization runs before the listener joins the list, so any setup is done before
            // it can receive a record.
            InitializeListener(listener);
            return ((IList)this).Add(listener);
        }

        /// <summary>
        /// Appends the specified listeners to the end of the collection.
        /// </summary>
        /// <param name="listeners">
        /// The listeners to add to the end of the collection.  The values
        /// can not be null.
        /// </param>
        public void AddRange(ResultsListener[] listeners)
        {
            if (listeners == null)
            {
                throw new ArgumentNullException("listeners");
            }

            // All entries are checked before any is added, so a null entry throws and leaves the
            // collection unchanged. A duplicate is only found inside Add, though. It throws
            // partway through, and the entries before it stay added.
            foreach (ResultsListener listener in listeners)
            {
                if (listener == null)
                {
                    throw new ArgumentNullException("listeners", ResMgr.ListenersCollectionContainsNullEntries);
                }
            }

            ResetCachedEnumerators();

            foreach (ResultsListener listener in listeners)
            {
                if (listener != null)
                {
                    this.Add(listener);
                }
            }
        }

        /// <summary>
        /// Appends the specified listeners to the end of the collection.
        /// </summary>
        /// <param name="listeners">
        /// The listeners to add to the end of the collection.  The values
        /// can not be null.
        /// </param>
        public void AddRange(ResultsListenerCollection listeners)
        {
            if (listeners == null)
            {
                throw new ArgumentNullException("listeners");
            }

            // Passing a non-empty collection to itself throws ArgumentException on the first
            // entry, because every entry is already present.
            foreach (ResultsListener listener in listeners)
            {
                if (listener == null)
                {
                    throw new ArgumentNullException("listeners", ResMgr.ListenersCollectionContainsNullEntries);
                }
            }

            ResetCachedEnumerators();

            foreach (ResultsListener listener in listeners)
            {
                if (listener != null)
                {
                    this.Add(listener);
                }
            }
        }

        /// <summary>
        /// Inserts the listener into the collection at the specified index.
        /// </summary>
        /// <param name="index">
        /// The zero-based index at which the listener should be inserted.
        /// </param>
        /// <param name="listener">
        /// The listener to insert.  The value cannot be null.
        /// </param>
        public void Insert(int index, ResultsListener listener)
        {
            // The index may equal Count, which appends the listener. Larger or negative values
            // throw before anything changes.
            if (listener == null)
            {
                throw new ArgumentNullException("listener");
            }

            ((IList)this).Insert(index, listener);
        }

        /// <summary>
        /// Gets the number of <see cref="ResultsListener"/> in the collection.
        /// </summary>
        public virtual int Count
        {
            get
            {
                return m_listeners.Count;
            }
        }

        /// <summary>
        /// Gets an enumerator to ennumerate the <see cref="ResultsListener"/> in the collection.
        /// </summary>
        /// <returns>An enumerator to ennumerate the collection.</returns>
        public virtual IEnumerator GetEnumerator()
        {
            // The enumerator covers the list that is current when it is made. Later adds and
            // removes swap in a new list, so this enumerator neither sees them nor is invalidated
            // by them.
            return m_listeners.GetEnumerator();
        }

        /// <summary>
        /// Determines if the specified listener is in the collection.
        /// </summary>
        /// <param name="listener">The listener to find in the collection.</param>
        /// <returns>true if the listener is found, otherwise, false.</returns>
        /// <remarks>You should use this over System.Collections.ArrayList.Contains
        /// because this doesn't take a reference to the real collection during
        /// the search.</remarks>
        public bool Contains(ResultsListener listener)
        {
            return ((IList)this).Contains(listener);
        }

        /// <summary>
        /// Retrieves the specified listener from the collection via index.
        /// </summary>
        /// <param name="index">The zero-based index of the listener to retrieve.</param>
        /// <returns>
        /// The <see cref="ResultsListener"/> at the specified index.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The index is less than zero  -or-  is greater than the current number of 
        /// listeners in the collection. 
        /// </exception>
        public ResultsListener this[int index]
        {
            get
            {
                // An index below 0 or at or above Count throws ArgumentOutOfRangeException.
                return (ResultsListener)((IList)this)[index];
            }
            set
            {
                InitializeListener(value);

                ResetCachedEnumerators();
                ((IList)this)[index] = value;

                // also change the backing collection to the new type
                // NOTE: it wouldn't be nice for the IList to allow this functionality
                //       so the other two implementations of this collection have write
                //       only access to this list.  The IList version is internal and
                //       only meant for methods of the Framework to access.
                m_listeners[index] = value;
            }
        }

        /// <summary>
        /// Gets the listener in the collection by name.
        /// </summary>
        /// <remarks>Potential Duplicate Names!  This will return the first
        /// instance of a <see cref="ResultsListener"/> with the specified name.</remarks>
        public ResultsListener this[string name]
        {
            get
            {
                ResultsListener foundListener = null;

                // This is a linear scan that compares names with ordinal, case-sensitive string
                // equality. It returns the first match, or null when none matches.
                foreach (ResultsListener currentListener in this)
                {
                    if (currentListener.Name == name)
                    {
                        foundListener = currentListener;
                        break;
                    }
                }

                return foundListener;
            }
        }

        /// <summary>
        /// Determines the index of a specific listener in the collection.
        /// </summary>
        /// <param name="listener">
        /// The <see cref="ResultsListener"/> to determine the index for.
        /// </param>
        /// <returns>
        /// The index of the <see cref="ResultsListener"/> or -1 if the
        /// listener is not in the collection.
        /// </returns>
        public int IndexOf(ResultsListener listener)
        {
            return ((IList)this).IndexOf(listener);
        }

        /// <summary>
        /// Removes the specified <see cref="ResultsListener"/>
        /// </summary>
        /// <param name="listener">
        /// The <see cref="ResultsListener"/> to remove.  The value cannot be null.
        /// </param>
        public void Remove(ResultsListener listener)
        {
            ResetCachedEnumerators();
            ((IList)this).Remove(listener);
        }

        /// <summary>
        /// Removes the specified <see cref="ResultsListener"/>.
        /// </summary>
        /// <param name="name">
        /// The <see cref="ResultsListener.Name"/> of the <see cref="ResultsListener"/> to remove.  
        /// The value cannot be a null.
        /// </param>
        /// <remarks>Potential Duplicate Names!  This will remove the first
        /// instance of a <see cref="ResultsListener"/> with the specified name.</remarks>
        public void Remove(string name)
        {
            ResetCachedEnumerators();

            // Only the first listener with this name is removed. If none matches, nothing is
            // removed.
            ResultsListener listener = this[name];
            if (listener != null)
            {
                ((IList)this).Remove(listener);
            }
        }

        /// <summary>
        /// Removes the <see cref="ResultsListener"/> at the specified index.
        /// </summary>
        /// <param name="index">
        /// The zero-based index of the listener to remove
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The index is less than zero -or-
        /// index is equal to or greater than the number of items in the collection.
        /// </exception>
        public virtual void RemoveAt(int index)
        {
            ResetCachedEnumerators();

            // An index outside 0 to Count - 1 throws from newListeners.RemoveAt before the swap,
            // so the collection is left unchanged.
            ArrayList newListeners = new ArrayList(m_listeners.Count);

            lock (this)
            {
                newListeners.AddRange(m_listeners);
                newListeners.RemoveAt(index);
                m_listeners = newListeners;
                ResetCachedEnumerators();
            }
        }

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        public virtual void Clear()
        {
            // A new empty list is swapped in rather than clearing in place, so enumerations over
            // the old list can finish.
            lock (this)
            {
                ResetCachedEnumerators();
                m_listeners = new ArrayList();
            }
        }

        /// <summary>
        /// Resets the collection, and resets all the ResultsListeners.
        /// </summary>
        public virtual void Reset()
        {
            ResultsListener listener = null;

            lock (this)
            {
                // Follows the Context links up to the top, so the next record starts with no
                // context. This also covers a Start whose End never arrived.
                while (m_context != null)
                {
                    // this deals with a bug if a test program has a failure
                    // on a return statement.  Then the listeners never receive
                    // the "END" record, so the context stays non-null.
                    m_context = m_context.Context;
                }

                if (m_publishEnumerator == null)
                {
                    m_publishEnumerator = this.m_listeners.GetEnumerator();
                }
                else
                {
                    m_publishEnumerator.Reset();
                }

                while (m_publishEnumerator.MoveNext())
                {
                    try
                    {
                        // The "as" cast skips entries that are not ResultsListener objects, such
                        // as null values stored through the indexer.
                        listener = m_publishEnumerator.Current as ResultsListener;
                        if (listener != null)
                        {
                            listener.Reset();
                        }
                    }
                    catch (Exception)
                    {
                        // hide bugs in the test code, or user code
                        string exceptionMessage = ResMgr.ListenerThrewAnExceptionOn(listener.Name, "Reset");
                    }
                }
            }
        }

        #endregion Public Methods

        #region Explicit IList Implementation

        // NOTE: We don't want the customers to call any of these methods
        // which is why they are implemented explicitly

        #region IList Copy To Method

        void ICollection.CopyTo(System.Array array, int index)
        {
            ResetCachedEnumerators();

            // The copy into the array happens before the swap. If the array is too small or the
            // index is bad, it throws and m_listeners stays as it was.
            ArrayList newListeners = new ArrayList(this.m_listeners.Count + array.Length);

            lock (this)
            {
                newListeners.AddRange(this.m_listeners);
                newListeners.CopyTo(array, index);
                this.m_listeners = newListeners;
            }
        }

        #endregion IList Copy To Method

        #region Synchronization Methods

        bool ICollection.IsSynchronized
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returning this means callers who lock SyncRoot take the same lock these methods use.
        /// </summary>
        object ICollection.SyncRoot
        {
            get
            {
                return this;
            }
        }

        #endregion Synchronization Methods

        #region IList Initialization

        bool IList.IsReadOnly
        {
            get
            {
                return false;
            }
        }

        bool IList.IsFixedSize
        {
            get
            {
                return false;
            }
        }

        #endregion IList Initialization

        #region IList Add Method

        int IList.Add(object listener)
        {
            ResetCachedEnumerators();

            int index;
            // Changes are copy-on-write. The new list is filled and the reference is swapped under
            // the lock, and the old list is never changed. Enumerators already running over the
            // old list therefore keep working. The capacity read before the lock is only a size
            // hint.
            ArrayList newListeners = new ArrayList(m_listeners.Count + 1);

            lock (this)
            {
                // Contains uses Equals, so a listener that is already present, or one that equals
                // it, throws an ArgumentException. Nothing changes in that case.
                if (m_listeners.Contains(listener))
                {
                    throw new ArgumentException(ResMgr.ListenerAlreadyExists, "listener");
                }

                newListeners.AddRange(m_listeners);
                index = newListeners.Add(listener);
                m_listeners = newListeners;
                ResetCachedEnumerators();
            }

            return index;
        }

        #endregion IList Add Method

        #region IList Insert Method

        void IList.Insert(int index, object listener)
        {
            ResetCachedEnumerators();

            ArrayList newListeners = new ArrayList(m_listeners.Count + 1);

            lock (this)
            {
                if (m_listeners.Contains(listener))
                {
                    throw new ArgumentException(ResMgr.ListenerAlreadyExists, "listener");
                }

                newListeners.AddRange(m_listeners);
                newListeners.Insert(index, listener);
                m_listeners = newListeners;
                ResetCachedEnumerators();
            }
        }

        #endregion IList Insert Method

        #region IList Contain Methods 

        bool IList.Contains(object value)
        {
            // No lock is taken here. The current list is read once, and swapped-in changes leave
            // that list as it was during the search.
            return m_listeners.Contains(value);
        }

        #endregion IList Contain Methods 

        #region IList This Items Implementation

        object IList.this[int index]
        {
            get
            {
                return m_listeners[index];
            }
            set
            {
                ResetCachedEnumerators();
                m_listeners[index] = value;
            }
        }

        #endregion IList This Items Implementation

        #region IList IndexOf Method

        int IList.IndexOf(object value)
        {
            return m_listeners.IndexOf(value);
        }

        #endregion IList IndexOf Method

        #region IList Remove Method

        void IList.Remove(object listener)
        {
            ResetCachedEnumerators();

            ArrayList newListeners = new ArrayList(m_listeners.Count);

            lock (this)
            {
                newListeners.AddRange(m_listeners);
                newListeners.Remove(listener);
                m_listeners = newListeners;
                ResetCachedEnumerators();
            }
        }

        #endregion IList Remove Method

        #endregion Explicit IList Implementation

        #region Publish Methods

        // resets the cached enumerator
        // If the cached enumerator is null this does nothing.
        void ResetCachedEnumerators()
        {
            // If nothing is cached there is nothing to drop, so the lock is skipped.
            if (m_publishEnumerator == null)
            {
                return;
            }

            lock (this)
            {
                // Dispose is called only when the enumerator implements IDisposable.
                IDisposable publishEnumeratorDisposable = m_publishEnumerator as IDisposable;
                if (publishEnumeratorDisposable != null)
                {
                    publishEnumeratorDisposable.Dispose();
                }

                // forces the publish enumerator to be refreshed on the next
                // publish call.
                m_publishEnumerator = null;
            }
        }

        // this will circulate around all those listeners.  
        // NOTE: this could raise exceptions, this is by design.
        // NOTE: we let the listeners deal with reentrancy issues.
        internal void Publish(ResultsRecord record)
        {
            ResultsListener listener = null;

            // One lock covers setting the record's context, the walk over the listeners and the
            // context change, so records published from several threads don't interleave. The
            // context changes only after every listener has the record: a "Start" record goes out
            // with its parent as context, and an "End" record goes out while its own Start is
            // still the context. Name is matched with ReferenceEquals, so only the same string
            // instance as the "Start" or "End" literal moves the context. An equal string built at
            // run time does not.
            lock (this)
            {
                record.SetContext(m_context);

                if (m_publishEnumerator == null)
                {
                    m_publishEnumerator = this.m_listeners.GetEnumerator();
                }
                else
                {
                    m_publishEnumerator.Reset();
                }

                while (m_publishEnumerator.MoveNext())
                {
                    // Each listener gets its own try, so an exception from one is dropped and the
                    // remaining listeners still receive the record.
                    try
                    {
                        listener = m_publishEnumerator.Current as ResultsListener;
                        if (listener != null)
                        {
                            listener.Publish(record);
                        }
                    }
                    catch (Exception) // deliberately catching all exceptions
                    {
                        // hide bugs in the test code, or user code
                        string e = ResMgr.ListenerThrewAnExceptionOn(listener.Name, "Publish");
                    }
                }

                // handle changing the context
                if (object.ReferenceEquals(record.Name, "Start"))
                {
                    // begin a new context, this will be the most recently accessed record
                    m_context = record;

                    // this for win32 memory management, should be safe to reclaim, but can't
                    record.Reclaim = false;
                }
                else if (object.ReferenceEquals(record.Name, "End") && m_context != null)
                {
                    // this protects us from null references.
                    // since the top-level result doesn't have an end token, m_context should
                    // be null when END EXECUTION gets here.

                    // leave the last context
                    m_context = m_context.Context;
                }
            }
        }

        #endregion Publish Methods
    }
}
