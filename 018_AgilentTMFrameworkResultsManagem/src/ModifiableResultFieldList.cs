using System;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// The field list that the results framework builds and changes. Lists are pooled like
    /// fields: <see cref="New"/> takes one from the pool and <see cref="ReclaimFields"/> returns
    /// a list and every field in it.
    /// </summary>
    internal sealed class ModifiableResultFieldList : ResultFieldList
    {
        // The pool is a stack of lists chained through m_nextPool.
        private static ModifiableResultFieldList s_listPool = null;
        private static object s_listPoolSyncObject = new object();
        private ModifiableResultFieldList m_nextPool;

        private ModifiableResultFieldList()
        {
        }

        internal static ModifiableResultFieldList New()
        {
            lock (s_listPoolSyncObject)
            {
                ModifiableResultFieldList list = s_listPool;
                if (list == null)
                {
                    return new ModifiableResultFieldList();
                }
                s_listPool = list.m_nextPool;
                list.m_nextPool = null;
                return list;
            }
        }

        /// <summary>
        /// Returns the fields of the list (and their subfields) to the field pool, and the list
        /// to the list pool.
        /// </summary>
        internal static void ReclaimFields(ModifiableResultFieldList fields)
        {
            if (fields == null)
            {
                return;
            }
            ResultField first = fields.m_firstField;
            fields.m_firstField = null;
            fields.m_lastField = null;
            fields.m_parentField = null;
            fields.m_version++;
            ResultField.ReclaimField(first);
            lock (s_listPoolSyncObject)
            {
                fields.m_nextPool = s_listPool;
                s_listPool = fields;
            }
        }

        /// <summary>
        /// Appends a field. A field that already belongs to a list is rejected.
        /// </summary>
        internal void Add(ResultField field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }
            if (field.m_owner != null)
            {
                throw new ArgumentException(ResMgr.ResultFieldListAddingDuplicate, "field");
            }
            field.m_next = null;
            if (m_lastField == null)
            {
                m_firstField = field;
            }
            else
            {
                m_lastField.m_next = field;
            }
            m_lastField = field;
            field.SetOwner(this);
            m_version++;
        }

        internal void AddValue(string name, object value)
        {
            ResultField field = ResultField.New(name);
            field.Value = value;
            Add(field);
        }

        /// <summary>
        /// Removes every field; with reclaim the fields also go back to the pool.
        /// </summary>
        internal void Clear(bool reclaim)
        {
            ResultField first = m_firstField;
            m_firstField = null;
            m_lastField = null;
            m_version++;
            if (reclaim)
            {
                ResultField.ReclaimField(first);
                return;
            }
            while (first != null)
            {
                ResultField next = first.m_next;
                first.m_next = null;
                first.SetOwner(null);
                first = next;
            }
        }

        /// <summary>
        /// Unlinks a field of this list; a field that is not in the list is ignored.
        /// </summary>
        internal void RemoveField(ResultField field, bool reclaim)
        {
            ResultField previous = null;
            for (ResultField f = m_firstField; f != null; previous = f, f = f.m_next)
            {
                if (!object.ReferenceEquals(f, field))
                {
                    continue;
                }
                if (previous == null)
                {
                    m_firstField = f.m_next;
                }
                else
                {
                    previous.m_next = f.m_next;
                }
                if (object.ReferenceEquals(m_lastField, f))
                {
                    m_lastField = previous;
                }
                f.m_next = null;
                f.SetOwner(null);
                m_version++;
                if (reclaim)
                {
                    ResultField.ReclaimField(f);
                }
                return;
            }
        }
    }
}
