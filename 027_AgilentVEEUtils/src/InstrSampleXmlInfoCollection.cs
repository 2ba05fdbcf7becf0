/*
 * InstrSampleXmlInfo holds the file names, supported ID strings, logical instrument name and
 * description for one instrument sample, and InstrSampleXmlInfoCollection is a typed list of them.
 * Each typed collection method passes straight to CollectionBase's inner List and casts what comes
 * back, so only InstrSampleXmlInfo values go in or out through this API. Enumeration goes through
 * a private enumerator that wraps the base list's enumerator.
 */
using System;

namespace Agilent.VEE.Utils
{
	/// <summary>
	/// Summary description for InstrSampleXmlInfo.
	/// </summary>
	public class InstrSampleXmlInfo
	{
		private string m_xmlFileName;
		/// <summary>
		/// Never set here, so IdnStringsSupported returns null until a caller assigns a collection.
		/// </summary>
		System.Collections.Specialized.StringCollection m_idnStringsSupported;
		private string m_sampleFileName;
		private string m_logicalInstrName;
		private string m_description;

		public string XmlFileName
		{
			get { return m_xmlFileName; }
			set { m_xmlFileName = value; }
		}

		public System.Collections.Specialized.StringCollection IdnStringsSupported
		{
			get { return m_idnStringsSupported; }
			set { m_idnStringsSupported = value; }
		}

		public string SampleFileName
		{
			get { return m_sampleFileName; }
			set { m_sampleFileName = value; }
		}

		public string LogicalInstrName
		{
			get { return m_logicalInstrName; }
			set { m_logicalInstrName = value; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}
	}

	[Serializable]
	public class InstrSampleXmlInfoCollection : System.Collections.CollectionBase
	{		
		public InstrSampleXmlInfoCollection()
		{
		}

		public InstrSampleXmlInfoCollection(
			InstrSampleXmlInfoCollection collection)
		{
			AddRange(collection);
		}

		public InstrSampleXmlInfoCollection(
			InstrSampleXmlInfo[] array)
		{
			AddRange(array);
		}

		public InstrSampleXmlInfo this[int index]
		{
			get
			{
				return ((InstrSampleXmlInfo) (List[index]));
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Returns the position the item was stored at, as List.Add reports it.
		/// </summary>
		public int Add(InstrSampleXmlInfo value)
		{
			return List.Add(value);
		}

		/// <summary>
		/// Adds items one at a time through Add, in array order; a null array throws on
		/// value.Length.
		/// </summary>
		public void AddRange(InstrSampleXmlInfo[] value)
		{
			for (int i = 0; i < value.Length; i++)
			{
				Add(value[i]);
			}
		}

		public void AddRange(InstrSampleXmlInfoCollection value)
		{
			for (int i = 0; i < value.Count; i++)
			{
				Add(value[i]);
			}
		}

		public bool Contains(InstrSampleXmlInfo value)
		{
			return List.Contains(value);
		}

		public void CopyTo(InstrSampleXmlInfo[] array, int index)
		{
			((System.Collections.ICollection) (List)).CopyTo(array, index);
		}

		public int IndexOf(InstrSampleXmlInfo value)
		{
			return List.IndexOf(value);
		}

		public void Insert(int index, InstrSampleXmlInfo value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Hides CollectionBase.GetEnumerator so callers of this type get the typed enumerator.
		/// </summary>
		public new System.Collections.IEnumerator GetEnumerator()
		{
			return new InstrSampleXmlInfoEnumerator(this);
		}
		
		public void Remove(InstrSampleXmlInfo value)
		{
			List.Remove(value);
		}

		private class InstrSampleXmlInfoEnumerator : System.Collections.IEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;
			private System.Collections.IEnumerable temp;

			public InstrSampleXmlInfoEnumerator(InstrSampleXmlInfoCollection mappings)
			{
				// The cast to IEnumerable reaches CollectionBase's own GetEnumerator, because this
				// class does not re-implement the interface, so the hiding method above is not
				// called again and cannot recurse.
				this.temp = ((System.Collections.IEnumerable) (mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}

			/// <summary>
			/// Typed Current, so callers holding this enumerator need no cast.
			/// </summary>
			public InstrSampleXmlInfo Current
			{
				get
				{
					return ((InstrSampleXmlInfo) (baseEnumerator.Current));
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return baseEnumerator.Current;
				}
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
			/// <summary>
			/// Both the public and the explicit interface forms move the same wrapped enumerator.
			/// </summary>
			bool System.Collections.IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
			
			public void Reset()
			{
				baseEnumerator.Reset();
			}
			
			void System.Collections.IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
