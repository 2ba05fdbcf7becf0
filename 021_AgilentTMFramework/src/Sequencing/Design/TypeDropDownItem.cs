/*
 * Wraps a type id string for a dropdown list. The constructor keeps the full id and derives a
 * short display name by cutting off the assembly part and then the namespace. ToString returns
 * that short name, so the list shows it. Both values are fixed once the item is built.
 */
using System;

namespace Agilent.TMFramework.Sequencing.Design
{
    internal class TypeDropDownItem
    {
        // Note: The structure and variable names are intentionally similar to
        // the method group dropdown list items.

        // ------------------------------------------------------------
        #region Private Fields
        // ------------------------------------------------------------
        private string m_typeId = string.Empty;
        private string m_shortName = string.Empty;
        #endregion

        // ------------------------------------------------------------
        #region Constructors
        // ------------------------------------------------------------

        internal TypeDropDownItem(string typeId)
        {
            // The full id is saved before the local copy is trimmed, so TypeId keeps the assembly
            // part.
            m_typeId = typeId;

            // With a ']' present, the id is cut after the last ']': "A.List`1[[B.C, X]], Y"
            // becomes "A.List`1[[B.C, X]]". Otherwise it is cut at the first comma: "A.B.Foo, X"
            // becomes "A.B.Foo".
            if (typeId.IndexOf(']') > 0)
            {
                // strip off assembly information
                typeId = typeId.Substring(0, typeId.LastIndexOf(']') + 1);
            }
            else if (typeId.IndexOf(',') > 0)
            {
                // strip off assembly information
                typeId = typeId.Substring(0, typeId.IndexOf(','));
            }

            // remove namespace information to
            // leave only type information
            int genericStart = typeId.IndexOf('[');
            // For generic ids the backward search starts at the first '[', so dots inside the type
            // arguments are skipped. "A.List`1[[B.C, X]]" gives "List`1[[B.C, X]]". With no dot,
            // LastIndexOf returns -1 and the whole string is kept.
            m_shortName = genericStart < 0
                ? typeId.Substring(typeId.LastIndexOf('.') + 1)
                : typeId.Substring(typeId.LastIndexOf('.', genericStart) + 1);
        }
        #endregion

        // ------------------------------------------------------------
        #region Internal Properties
        // ------------------------------------------------------------

        internal string TypeId
        {
            get { return m_typeId; }
        }

        internal string ShortName
        {
            get { return m_shortName; }
        }

        // ------------------------------------------------------------
        #endregion

        // ------------------------------------------------------------
        #region Public Methods
        // ------------------------------------------------------------

        public override string ToString()
        {
            return m_shortName;
        }
        #endregion
    }
}
