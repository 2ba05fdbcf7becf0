/*
 * Shows just the fields of another list whose names match any wildcard name, or match none when
 * excluded. Each name is compiled once into an anchored regex; Match then scans the underlying
 * m_next chain from a given field to the first field that passes, and MoveNext resumes from the
 * successor, so no fields are copied.
 */
using System.Text.RegularExpressions;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// A read-only view of the fields of a list whose names match (or, when excluded, match
    /// none of) a set of names. A name may hold the wildcards * (any run) and ? (one character).
    /// </summary>
    internal sealed class SelectedResultFieldList : ResultFieldList
    {
        private Regex[] m_patterns;
        private bool m_excluded;

        internal SelectedResultFieldList(ResultFieldList fields, string[] names, bool excluded)
        {
            m_excluded = excluded;
            m_patterns = new Regex[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // Escape turns * and ? into \* and \?, which the replacements turn back into
                // wildcards while every other character stays literal; e.g. "Volt*" becomes
                // ^Volt.*$, matching "Voltage" but not "DC Volt".
                m_patterns[i] = new Regex("^" + Regex.Escape(names[i]).Replace("\\*", ".*").Replace("\\?", ".") + "$");
            }
            m_parentField = fields.m_parentField;
            m_firstField = Match(fields.m_firstField);
        }

        private ResultField Match(ResultField field)
        {
            for (; field != null; field = field.m_next)
            {
                bool matched = false;
                foreach (Regex pattern in m_patterns)
                {
                    if (pattern.IsMatch(field.m_name))
                    {
                        matched = true;
                        break;
                    }
                }
                // With excluded false a field passes if some pattern matched, with true if none
                // did; so with no names the view is empty, or, when excluded, keeps every field.
                if (matched != m_excluded)
                {
                    return field;
                }
            }
            return null;
        }

        protected override ResultField MoveNext(ResultField current)
        {
            return current == null ? null : Match(current.m_next);
        }

        internal override ResultField LastField
        {
            get
            {
                ResultField last = null;
                // Re-walks the filtered chain on every read, so the cost grows with the whole
                // underlying list.
                for (ResultField f = m_firstField; f != null; f = MoveNext(f))
                {
                    last = f;
                }
                return last;
            }
        }
    }
}
