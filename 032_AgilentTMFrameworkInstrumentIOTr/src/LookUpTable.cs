using System.Collections;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// LookUpTable is mainly used to keep track of the sorted parts shown in
	/// the listview and their corresponding event data information so that
	/// we can do a detailed analysis later. We must maintain a good
	/// listviewitem to data pairs. 
	/// </summary>
	public class LookUpTable : Hashtable
	{
		/// <summary>
		/// Keys are MainListViewItem, hashed by their time text and compared as objects.
		/// </summary>
		public LookUpTable():base()
		{
		}

		/// <summary>
		/// Add an item (value) with the specified key into the table.
		/// </summary>
		/// <param name="lvitem">A MainListViewItem object.</param>
		/// <param name="eventData">An IEventData object of the listview item.</param>
		public void AddItem(MainListViewItem lvitem, IEventData eventData)
		{
			int hcode = lvitem.GetHashCode();
			// Hashtable.Add throws ArgumentException when the item is already a key.
			this.Add(lvitem, eventData);
		}
		
		/// <summary>
		/// Return an IEventData based on the specified key, or null if no such item hashed in
		/// </summary>
		/// <param name="lvitem">a MainListViewItem object, which has its overriding GetHashcode()
		/// function.</param>
		/// <returns>The IEventData assocaited with the supplied following key, otherwise return 
		/// null.</returns>
		public IEventData LookUpItem(MainListViewItem lvitem)
		{
			// Returns null when the key is absent.
			return((IEventData) this[lvitem]);
		}


		public bool RemoveItem(MainListViewItem lvitem) 
		{
			bool result = this.ContainsKey(lvitem);
			
			if (result == true)
			{
				this.Remove(lvitem);
			}

			return(result);
		}

	}
}
