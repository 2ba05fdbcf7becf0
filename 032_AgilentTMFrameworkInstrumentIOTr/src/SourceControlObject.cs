/*
 * Switches a trace layer on and off through a named system mutex: holding the mutex named
 * globalEventName marks that layer's source as enabled. EnableEvent takes the mutex without
 * waiting or gives it back, and records ownership in m_sourceEnabled, so it only releases what it
 * acquired. EnableLayer and ReleaseLayer act only when the given name matches this object's layer.
 * SourceControlObjectCollection is a typed list of these objects with a typed enumerator.
 */
using System;
using System.Collections;
using System.Threading;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	public class SourceControlObject
	{
		private string m_layerName;
		private string m_globalEventName;
		private Mutex m_sourceControl;
		private bool m_sourceEnabled;
		private bool m_ownIt;

		public SourceControlObject(string layerName, string globalEventName)
		{
			this.m_layerName = layerName;
			this.m_globalEventName = globalEventName;
			// m_ownIt receives whether this call created the mutex; because initiallyOwned is
			// false, the object does not own it even then.
			this.m_sourceControl = new Mutex(false, globalEventName, out this.m_ownIt);
		}

		public void EnableEvent(bool enable)
		{
			if (enable)
			{
				// A zero timeout tries once and does not wait; the flag reads enabled only when
				// the mutex was acquired.
				if (!this.m_sourceEnabled)
				{
					this.m_sourceEnabled = this.m_sourceControl.WaitOne(0, false);
				}
			}
			else
			{
				// ReleaseMutex throws if the calling thread does not hold the mutex, so it is
				// called only after a successful acquire.
				if (this.m_sourceEnabled)
				{
					this.m_sourceControl.ReleaseMutex();
				}
				this.m_sourceEnabled = false;
			}
		}

		public void EnableLayer(bool enable, string layerName)
		{
			// The true argument makes the match ignore case, so "Gpib" matches "GPIB".
			if (string.Compare(this.m_layerName, layerName, true) == 0)
			{
				this.EnableEvent(enable);
			}
		}

		/// <summary>
		/// Call this only on the thread that holds the mutex; it does not clear m_sourceEnabled.
		/// </summary>
		public void Release()
		{
			this.m_sourceControl.ReleaseMutex();
		}

		public void ReleaseLayer(string layerName)
		{
			if (string.Compare(this.m_layerName, layerName, true) == 0)
			{
				this.m_sourceControl.ReleaseMutex();
			}
		}
	}

	[Serializable]
	public class SourceControlObjectCollection : CollectionBase
	{
		public SourceControlObjectCollection()
		{
		}

		/// <summary>
		/// The objects are added by reference, so both collections share the same
		/// SourceControlObject instances.
		/// </summary>
		public SourceControlObjectCollection(SourceControlObjectCollection value)
		{
			this.AddRange(value);
		}
		
		public SourceControlObjectCollection(SourceControlObject[] value)
		{
			this.AddRange(value);
		}

		public SourceControlObject this[int index]
		{
			get
			{
				return((SourceControlObject) List[index]);
			}
			set
			{
				List[index] = value;
			}
		}

		public int Add(SourceControlObject value)
		{
			return(List.Add(value));
		}
		
		public void AddRange(SourceControlObject[] value)
		{
			for (int i = 0; i < value.Length; i++)
			{
				this.Add(value[i]);
			}
		}

		public void AddRange(SourceControlObjectCollection value)
		{
			for (int i = 0; i < value.Count; i++)
			{
				this.Add(value[i]);
			}
		}
		
		public bool Contains(SourceControlObject value)
		{
			return(List.Contains(value));
		}		
		
		public void CopyTo(SourceControlObject[] array, int index)
		{
			List.CopyTo(array, index);
		}										

		public int IndexOf(SourceControlObject value)
		{
			return(List.IndexOf(value));
		}		
		
		public void Insert(int index, SourceControlObject value)
		{
			List.Insert(index, value);
		}
		
		/// <summary>
		/// This hides CollectionBase.GetEnumerator so that foreach yields typed items.
		/// </summary>
		public SourceControlObjectEnumerator GetEnumerator()
		{
			return new SourceControlObjectEnumerator(this);
		}

		public void Remove(SourceControlObject value)
		{
			List.Remove(value);
		}			

		public class SourceControlObjectEnumerator : IEnumerator
		{
			IEnumerator baseEnumerator;
			IEnumerable temp;

			public SourceControlObjectEnumerator(SourceControlObjectCollection mappings)
			{
				// Through the IEnumerable cast, GetEnumerator reaches CollectionBase's own
				// enumerator instead of the method above, so construction does not recurse.
				this.temp = (IEnumerable) (mappings);
				this.baseEnumerator = temp.GetEnumerator();
			}

			public SourceControlObject Current
			{
				get
				{
					return((SourceControlObject) baseEnumerator.Current);
				}
			}

			object IEnumerator.Current
			{
				get
				{
					return(baseEnumerator.Current);
				}
			}
			
			public bool MoveNext()
			{
				return(baseEnumerator.MoveNext());
			}			
		
			bool IEnumerator.MoveNext()
			{
				return(baseEnumerator.MoveNext());
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
			
			void IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}
 
	}

}
