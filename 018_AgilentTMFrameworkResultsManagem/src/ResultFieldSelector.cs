using System;
using System.Collections;
using System.Text;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// The current field of a results manager: the chain of fields from below the root field to
    /// the selected field. Paths are absolute when they start with the root string, else relative
    /// to the current field; parts are split by the separator, and the backup part steps up one
    /// level.
    /// </summary>
    internal sealed class ResultFieldSelector
    {
        private string m_root;
        private string m_separator;
        private string m_backup;
        private ResultField m_rootField;
        // The selected fields, outermost first. Empty when the root is selected.
        private ArrayList m_path = new ArrayList();

        internal ResultFieldSelector(string root, string separator, string backup, ResultField rootField)
        {
            if (separator.IndexOf(backup) >= 0)
            {
                throw new ArgumentException(ResMgr.BackupIsInSeparatorString, "backup");
            }
            if (backup.IndexOf(separator) >= 0)
            {
                throw new ArgumentException(ResMgr.SeparatorIsInBackupString, "separator");
            }
            m_root = root;
            m_separator = separator;
            m_backup = backup;
            m_rootField = rootField;
        }

        internal int Count
        {
            get { return m_path.Count; }
        }

        internal ResultField this[int index]
        {
            get
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException("index", index, ResMgr.IndexLessThanZero);
                }
                if (index >= m_path.Count)
                {
                    throw new ArgumentOutOfRangeException("index", index, ResMgr.IndexExceedsCount);
                }
                return (ResultField)m_path[index];
            }
        }

        internal void SelectField(string fieldPath)
        {
            m_path = Resolve(fieldPath, true);
        }

        /// <summary>
        /// Selects a field. A field that belongs to no list is first added under the current
        /// field; any other field must lie under the root field.
        /// </summary>
        internal void SelectField(ResultField field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }
            if (field.m_owner == null)
            {
                Subfields(GetField()).Add(field);
            }
            ArrayList path = new ArrayList();
            ResultField f = field;
            for (; f != null && !object.ReferenceEquals(f, m_rootField); f = f.ParentField)
            {
                path.Insert(0, f);
            }
            if (f == null)
            {
                throw new ArgumentException(ResMgr.FieldNotFound, "field");
            }
            m_path = path;
        }

        internal ResultField GetField()
        {
            return Last(m_path, m_path.Count);
        }

        internal ResultField GetField(string fieldPath)
        {
            ResultField parent;
            return GetField(fieldPath, out parent);
        }

        /// <summary>
        /// Resolves a path, creating the fields that are missing. The parent of the root is null.
        /// </summary>
        internal ResultField GetField(string fieldPath, out ResultField parent)
        {
            ArrayList path = Resolve(fieldPath, true);
            parent = (path.Count == 0) ? null : Last(path, path.Count - 1);
            return Last(path, path.Count);
        }

        internal ResultField FindField(string fieldPath)
        {
            ResultField parent;
            return FindField(fieldPath, out parent);
        }

        /// <summary>
        /// Resolves a path without creating fields; null when a field on it is missing.
        /// </summary>
        internal ResultField FindField(string fieldPath, out ResultField parent)
        {
            parent = null;
            ArrayList path = Resolve(fieldPath, false);
            if (path == null)
            {
                return null;
            }
            parent = (path.Count == 0) ? null : Last(path, path.Count - 1);
            return Last(path, path.Count);
        }

        /// <summary>
        /// Drops a removed field, and everything selected below it, from the current path.
        /// </summary>
        internal void RemoveField(ResultField field)
        {
            int index = m_path.IndexOf(field);
            if (index >= 0)
            {
                m_path.RemoveRange(index, m_path.Count - index);
            }
        }

        internal void Clear()
        {
            m_path.Clear();
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder(m_root);
            for (int i = 0; i < m_path.Count; i++)
            {
                if (i > 0 || !m_root.EndsWith(m_separator))
                {
                    text.Append(m_separator);
                }
                text.Append(((ResultField)m_path[i]).m_name);
            }
            return text.ToString();
        }

        private ResultField Last(ArrayList path, int count)
        {
            return (count == 0) ? m_rootField : (ResultField)path[count - 1];
        }

        /// <summary>
        /// The list of subfields of a field; a field without one gets it, its value moving into a
        /// Value subfield.
        /// </summary>
        private static ModifiableResultFieldList Subfields(ResultField field)
        {
            ModifiableResultFieldList fields = field.m_value as ModifiableResultFieldList;
            if (fields == null)
            {
                fields = ModifiableResultFieldList.New();
                if (field.m_value != null)
                {
                    fields.Add(ResultField.RawPerformanceNew(ResultNames.c_value, field.m_value));
                }
                field.SetValue(fields);
            }
            return fields;
        }

        /// <summary>
        /// The chain of fields a path names. Where a name is held by several fields the last one
        /// is taken. Without create, null when a field is missing.
        /// </summary>
        private ArrayList Resolve(string fieldPath, bool create)
        {
            if (fieldPath == null)
            {
                throw new ArgumentNullException("fieldPath", ResMgr.FieldPathIsNull);
            }
            ArrayList path;
            string rest = fieldPath;
            if (rest.StartsWith(m_root) && (m_root.EndsWith(m_separator) || rest.Length == m_root.Length
                || rest.Substring(m_root.Length).StartsWith(m_separator)))
            {
                path = new ArrayList();
                rest = rest.Substring(m_root.Length);
                if (rest.StartsWith(m_separator))
                {
                    rest = rest.Substring(m_separator.Length);
                }
            }
            else
            {
                path = new ArrayList(m_path);
            }
            if (rest.Length == 0)
            {
                return path;
            }
            foreach (string name in rest.Split(new string[] {m_separator}, StringSplitOptions.None))
            {
                if (name.Length == 0)
                {
                    throw new ArgumentException(ResMgr.EmptyFieldInPath, "fieldPath");
                }
                if (name == m_backup)
                {
                    if (path.Count == 0)
                    {
                        throw new ArgumentException(ResMgr.PathBacksUpBeyondRoot, "fieldPath");
                    }
                    path.RemoveAt(path.Count - 1);
                    continue;
                }
                ResultField parent = Last(path, path.Count);
                ResultField field = null;
                ModifiableResultFieldList fields = parent.m_value as ModifiableResultFieldList;
                if (fields != null)
                {
                    for (ResultField f = fields.FirstField; f != null; f = f.m_next)
                    {
                        if (f.m_name == name)
                        {
                            field = f;
                        }
                    }
                }
                if (field == null)
                {
                    if (!create)
                    {
                        return null;
                    }
                    field = ResultField.RawPerformanceNew(ResultNames.Add(name), null);
                    Subfields(parent).Add(field);
                }
                path.Add(field);
            }
            return path;
        }
    }
}
