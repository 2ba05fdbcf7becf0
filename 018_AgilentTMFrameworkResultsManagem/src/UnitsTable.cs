/*
 * Keeps a registry of measurement units, each with a full name and an abbreviation. Each added
 * unit goes into two hash tables, one keyed by full name and one by abbreviation, and both hold
 * the same Units object, so a lookup by either form finds it. Names that are not registered pass
 * through the lookups unchanged. Index-based access walks the full-name table in its enumeration
 * order.
 */
using System;
using System.Collections;

namespace Agilent.TMFramework.ResultsManagement
{
    public sealed class UnitsTable 
    {
        private Hashtable m_unitsFullNameDictionary;
        private Hashtable m_unitsAbbrevationDictionary;
		
        private object m_syncRoot = new Object();

        /// <summary>
        /// Pairs one full name with its abbreviation. The full name must be at least as long as the
        /// abbreviation, so ("volt", "V") is accepted and ("V", "volt") throws.
        /// </summary>
        class Units
        {
            private string m_abbreviated;
            private string m_fullName;
            public Units(string fullName,
                string abbreviated)
            {
                if(abbreviated == null)
                    throw new ArgumentNullException("abbreviated");
                if(fullName == null)
                    throw new ArgumentNullException("fullName");
                if(fullName.Length < abbreviated.Length)
                    throw new ArgumentException(ResMgr.UnitsWrongOrder, "fullName");
                m_abbreviated = abbreviated;
                m_fullName = fullName;
             }
            public string Abbreviation
            {
                get
                {
                    return m_abbreviated;
                }
            }
            public string FullName
            {
                get
                {
                    return m_fullName;
                }
            }
        }

        internal UnitsTable()
		{
			InitializeTable();
		}

        internal void InitializeTable()
        {
            // Returns early once the tables exist, so repeated calls keep all registered units.
            if(m_unitsFullNameDictionary!=null)
                return;
            lock(m_syncRoot)
            {
                m_unitsFullNameDictionary = new Hashtable(100);
                m_unitsAbbrevationDictionary = new Hashtable(100);
            }
        }

		public void AddUnits(string fullName, string abbreviated)
		{
			lock (m_syncRoot)
			{
                if (abbreviated == null)
                    throw new ArgumentNullException("abbreviated");
                if (fullName == null)
                    throw new ArgumentNullException("fullName");
                fullName = fullName.Trim();
                if (fullName.Length == 0)
                    throw new ArgumentException(ResMgr.UnitsNameIsEmpty, "fullName");
                abbreviated = abbreviated.Trim();
                if (abbreviated.Length == 0)
                    throw new ArgumentException(ResMgr.UnitsAbbreviatedNameIsEmpty, "abbreviated");
                // Both tables are checked before either is written, so a duplicate in either one
                // leaves both unchanged and keeps their counts equal. Keys compare
                // case-sensitively, so "Volt" and "volt" are different full names.
                if (m_unitsFullNameDictionary.Contains(fullName))
                    throw new ArgumentException(ResMgr.UnitsAlreadyExists(fullName));
                if (m_unitsAbbrevationDictionary.Contains(abbreviated))
                    throw new ArgumentException(ResMgr.UnitsAbbbreviationAlreadyExists(abbreviated));
                Units unit = new Units(fullName, abbreviated);
                m_unitsFullNameDictionary[fullName] = unit;
                m_unitsAbbrevationDictionary[abbreviated] = unit;
            }
        }

        /// <summary>
        /// An abbreviation passed in is returned as it is. For example, with ("volt", "V")
        /// registered, both "volt" and "V" return "V", and a null name returns null.
        /// </summary>
        public string GetAbbreviated(string name)
        {
            if(name == null)
                return name;
            if(m_unitsFullNameDictionary.Contains(name))
                return ((Units)m_unitsFullNameDictionary[name]).Abbreviation;
            if(m_unitsAbbrevationDictionary.Contains(name))
                return ((Units)m_unitsAbbrevationDictionary[name]).Abbreviation;

            return name; // assume it is arbitrary Units, such as "leap seconds"
        }

		/// <summary>
		/// This has no null check, and Hashtable.Contains throws ArgumentNullException for a null
		/// key.
		/// </summary>
		public string GetFullName(string name)
		{
            if(m_unitsAbbrevationDictionary.Contains(name))
                return ((Units)m_unitsAbbrevationDictionary[name]).FullName;
            if(m_unitsFullNameDictionary.Contains(name))
                return ((Units)m_unitsFullNameDictionary[name]).FullName;
            
            return name;
        }
        // added for handling viewer units
		public string GetAbbreviated(int index)
		{   if (index < 0 || index >= m_unitsFullNameDictionary.Count)  
		        throw new ArgumentOutOfRangeException("index");
            int i = 0;
            // Hashtable enumeration order is not the order in which units were added, so an index
            // names a unit only while the table is unchanged. Index 0 is the first entry
            // enumerated.
            foreach (DictionaryEntry entry in m_unitsFullNameDictionary)
            {
               if (index == i) return ((Units)entry.Value).Abbreviation;
               ++i;
            }
            return null;
        }

		public string GetFullName(int index)
		{   if (index < 0 || index >= m_unitsFullNameDictionary.Count)  
		        throw new ArgumentOutOfRangeException("index");
            int i = 0;
            // Walks the same table in the same order as GetAbbreviated(int), so while the table is
            // unchanged, one index gives the full name and the abbreviation of the same unit.
            foreach (DictionaryEntry entry in m_unitsFullNameDictionary)
            {
               if (index == i) return ((Units)entry.Value).FullName;
               ++i;
            }
            return null;
        }
        public int Count()
        {
            return m_unitsFullNameDictionary.Count;
        }
	}
}
