/*
 * Filters the singly linked chain of a list's fields down to those whose name equals one given
 * name, compared exactly and with case. The constructor finds the first match once, and each
 * MoveNext skips ahead to the next match.
 */
namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// A read-only view of the fields of a list that have one exact name.
    /// </summary>
    internal sealed class IdenticalResultFieldList : ResultFieldList
    {
        private string m_name;

        internal IdenticalResultFieldList(ResultFieldList fields, string name)
        {
            m_name = name;
            m_parentField = fields.m_parentField;
            m_firstField = Match(fields.m_firstField);
        }

        private ResultField Match(ResultField field)
        {
            while (field != null && field.m_name != m_name)
            {
                field = field.m_next;
            }
            return field;
        }

        protected override ResultField MoveNext(ResultField current)
        {
            return current == null ? null : Match(current.m_next);
        }

        internal override ResultField LastField
        {
            get
            {
                // Walks the whole filtered chain, so the cost grows with the length of the
                // underlying list; null when no field has the name.
                ResultField last = null;
                for (ResultField f = m_firstField; f != null; f = MoveNext(f))
                {
                    last = f;
                }
                return last;
            }
        }
    }
}
