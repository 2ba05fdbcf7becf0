/*
 * Holds VxiDeviceInfo entries in the untyped list kept by CollectionBase and casts to and from it
 * for typed indexing, adding, searching and removal. Typed enumeration goes through a private
 * enumerator that wraps the base list's own enumerator. The lookup helpers scan the list in index
 * order, either to find a device by IdNum or to project each entry's Name or IdNum into an array.
 */
using System;
using System.Collections;

namespace Agilent.TMFramework.InstrumentIO.Discovery
{
	[Serializable]
	internal class VxiDeviceInfoCollection : CollectionBase
	{
		public VxiDeviceInfoCollection()
		{
		}

		public VxiDeviceInfoCollection(VxiDeviceInfoCollection value)
		{ 
			this.AddRange(value); 
		}
		
		public VxiDeviceInfoCollection(VxiDeviceInfo[] value)
		{
			this.AddRange(value); 
		}
		
		public VxiDeviceInfo this[int index]
		{
			get
			{
				return ((VxiDeviceInfo)(List[index]));
			}
			set
			{
				List[index] = value;
			}
		}
		
		public int Add(VxiDeviceInfo value)
		{
			return (List.Add(value));
		}
		
		public void AddRange(VxiDeviceInfo[] value)
		{
			for (int i = 0; (i < value.Length); i = (i + 1))
				this.Add(value[i]);
		}
		
		public void AddRange(VxiDeviceInfoCollection value)
		{
			for (int i = 0; (i < value.Count); i = (i + 1))
				this.Add(value[i]);
		}
		
		public bool Contains(VxiDeviceInfo value)
		{
			return (List.Contains(value));
		}
		
		public void CopyTo(VxiDeviceInfo[] array, int index)
		{
			List.CopyTo(array, index);
		}
		
		public int IndexOf(VxiDeviceInfo value)
		{
			return (List.IndexOf(value));
		}
		
		public void Insert(int index, VxiDeviceInfo value)
		{
			List.Insert(index, value);
		}
		
		/// <summary>
		/// This hides the base GetEnumerator rather than overriding it. A foreach over a variable
		/// of this type gets the typed enumerator, while code holding the collection as IEnumerable
		/// still gets the base one.
		/// </summary>
		public new IEnumerator GetEnumerator()
		{
			return (new VxiDeviceInfoEnumerator(this));
		}
		
		public void Remove(VxiDeviceInfo value)
		{
			List.Remove(value);
		}
		
		private class VxiDeviceInfoEnumerator : IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;
			
			public VxiDeviceInfoEnumerator(VxiDeviceInfoCollection mappings)
			{
				// Casting to IEnumerable dispatches to CollectionBase's interface implementation,
				// not to the hiding method above, so this does not build another wrapper
				// endlessly.
				this.temp = ((IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}
			
			public VxiDeviceInfo Current
			{
				get
				{
					return ((VxiDeviceInfo)(baseEnumerator.Current));
				}
			}
			
			object IEnumerator.Current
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
			
			bool IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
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
		
		/// <summary>
		/// Linear scan that returns the first entry whose IdNum equals id, or null if none does.
		/// Entries whose model id failed to parse have IdNum 0, so an id of 0 can match them.
		/// </summary>
		public VxiDeviceInfo GetDeviceInfo(int id)
		{
			VxiDeviceInfo device = null;
			foreach(VxiDeviceInfo vdi in List)
			{
				if (vdi.IdNum == id)
				{
					device = vdi;
					break;
				}
			}
			return device;
		}
		
		/// <summary>
		/// Names come back in index order, so position i here lines up with position i of
		/// GetModelIds.
		/// </summary>
		public string[] GetModelNames()
		{
			string[] retString = new string[this.Count];
			for(int i=0;i<this.Count;i++)
			{
				retString[i] = this[i].Name;
			}			
			return retString;
		}

		public int[] GetModelIds()
		{
			int[] retString = new int[this.Count];
			for(int i=0;i<this.Count;i++)
			{
				retString[i] = this[i].IdNum;
			}			
			return retString;
		}		
	}//end class VxiDeviceInfoCollection();
}
