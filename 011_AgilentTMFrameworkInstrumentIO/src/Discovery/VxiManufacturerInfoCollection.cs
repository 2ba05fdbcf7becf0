/*
 * Keeps VxiManufacturerInfo entries in a CollectionBase list with the same typed wrappers as the
 * device collection. It adds lookups that find a manufacturer by numeric id or by name and then
 * reach into its VxiDevices collection. Lookups by id go through GetManufacturerInfo(int), which
 * returns the first match or null. Its callers turn a miss into string.Empty, an empty device
 * collection or an empty array.
 */
using System;
using System.Collections;

namespace Agilent.TMFramework.InstrumentIO.Discovery
{
	[Serializable]
	internal class VxiManufacturerInfoCollection : CollectionBase
	{
		public VxiManufacturerInfoCollection()
		{
		}

		public VxiManufacturerInfoCollection(VxiManufacturerInfoCollection value)
		{ 
			this.AddRange(value); 
		}
		
		public VxiManufacturerInfoCollection(VxiManufacturerInfo[] value)
		{
			this.AddRange(value); 
		}
		
		public VxiManufacturerInfo this[int index]
		{
			get
			{
				return ((VxiManufacturerInfo)(List[index]));
			}
			set
			{
				List[index] = value;
			}
		}
		
		public int Add(VxiManufacturerInfo value)
		{
			return (List.Add(value));
		}
		
		public void AddRange(VxiManufacturerInfo[] value)
		{
			for (int i = 0; (i < value.Length); i = (i + 1))
				this.Add(value[i]);
		}
		
		public void AddRange(VxiManufacturerInfoCollection value)
		{
			for (int i = 0; (i < value.Count); i = (i + 1))
				this.Add(value[i]);
		}
		
		public bool Contains(VxiManufacturerInfo value)
		{
			return (List.Contains(value));
		}
		
		public void CopyTo(VxiManufacturerInfo[] array, int index)
		{
			List.CopyTo(array, index);
		}
		
		public int IndexOf(VxiManufacturerInfo value)
		{
			return (List.IndexOf(value));
		}
		
		public void Insert(int index, VxiManufacturerInfo value)
		{
			List.Insert(index, value);
		}
		
		public new IEnumerator GetEnumerator()
		{
			return (new VxiManufacturerInfoEnumerator(this));
		}
		
		public void Remove(VxiManufacturerInfo value)
		{
			List.Remove(value);
		}
		
		private class VxiManufacturerInfoEnumerator : IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;
			
			public VxiManufacturerInfoEnumerator(VxiManufacturerInfoCollection mappings)
			{
				this.temp = ((IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}
			
			public VxiManufacturerInfo Current
			{
				get
				{
					return ((VxiManufacturerInfo)(baseEnumerator.Current));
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
		/// On a miss this returns a fresh empty collection. On a hit it returns the manufacturer's
		/// own VxiDevices object, so adding to the result changes that manufacturer's device list.
		/// That property is null for a manufacturer made with the parameterless constructor, so the
		/// result can still be null.
		/// </summary>
		public VxiDeviceInfoCollection GetDevices(int id)
		{
			VxiManufacturerInfo vmi = this.GetManufacturerInfo(id);
			VxiDeviceInfoCollection vdc = new VxiDeviceInfoCollection();
			
			if (vmi != null)
			{
				vdc = vmi.VxiDevices;
			}
			
			return vdc;
		}
		
		public VxiManufacturerInfo GetManufacturerInfo(int id)
		{
			foreach(VxiManufacturerInfo vmi in List)
			{
				if (id == vmi.IdNum)
				{
					return vmi;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Matches case-insensitively when either lowercased name starts with the other, and
		/// returns the first such entry in list order. For example, a query "abc" matches a stored
		/// "ABC Corp", and so does a query "ABC Corp Ltd". A null name throws at ToLower.
		/// </summary>
		public VxiManufacturerInfo GetManufacturerInfo(string name)
		{
			string lname = name.ToLower();
			foreach(VxiManufacturerInfo vmi in List)
			{
				string mfgname = vmi.Name.ToLower();
				if (mfgname.IndexOf(lname) == 0 || lname.IndexOf(mfgname) == 0)
				{
					return vmi;
				}
			}
			return null;
		}
		
		public string GetManufacturerName(int manufacturerId)
		{
			string manufName = string.Empty;
			VxiManufacturerInfo vmi = this.GetManufacturerInfo(manufacturerId);
			if(vmi != null)
			{
				manufName = vmi.Name;
			}
			return manufName;
		}

		/// <summary>
		/// Uses the prefix matching above, so a partial or a longer name can still yield an
		/// abbreviation. No match yields string.Empty.
		/// </summary>
		public string GetManufacturerAbbreviation(string manufacturerName)
		{
			string manufAbbr = string.Empty;
			VxiManufacturerInfo vmi = this.GetManufacturerInfo(manufacturerName);
			if(vmi != null)
			{
				manufAbbr = vmi.Abbreviation;
			}
			return manufAbbr;
		}

		public string GetManufacturerAbbreviation(int manufacturerId)
		{
			string manufAbbr = string.Empty;
			VxiManufacturerInfo vmi = this.GetManufacturerInfo(manufacturerId);
			if(vmi != null)
			{
				manufAbbr = vmi.Abbreviation;
			}
			return manufAbbr;
		}

		/// <summary>
		/// Ids come back in index order, and a manufacturer whose id string did not parse
		/// contributes 0.
		/// </summary>
		public int[] GetManufacturerIds()
		{
			int[] retString = new int[this.Count];
			for(int i=0;i<this.Count;i++)
			{
				retString[i] = this[i].IdNum;
			}			
			return retString;
		}

		public string[] GetManufacturerNames()
		{
			string[] retString = new string[this.Count];
			for(int i=0;i<this.Count;i++)
			{
				retString[i] = this[i].Name;
			}			
			return retString;
		}

		public string[] GetModelNames(int id)
		{
			string[] retString = new string[0];
			VxiDeviceInfoCollection vdc = GetDevices(id);

			// Guards against the null that GetDevices returns for a manufacturer that has no
			// device collection.
			if (vdc != null)
			{
				retString = vdc.GetModelNames();
			}
			return retString;
		}

		public int[] GetModelIds(int id)
		{
			int[] retString = new int[0];
			VxiDeviceInfoCollection vdc = GetDevices(id);
			
			if (vdc != null)
			{
				retString = vdc.GetModelIds();
			}
			return retString;
		}		
	}//end class VxiManufacturerInfoCollection();
}
