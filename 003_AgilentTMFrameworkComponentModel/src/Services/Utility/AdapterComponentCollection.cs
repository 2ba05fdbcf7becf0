using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Agilent.TMFramework.ComponentModel.Services.Utility
{
	internal class AdapterComponentCollection : ComponentCollection
	{
		private AdapterCollection host;

		/// <summary>
		/// Initial order follows the sites hashtable enumeration, not the order in which adapters
		/// were added.
		/// </summary>
		internal AdapterComponentCollection(AdapterCollection host) : base(new IComponent [0])
		{
			this.host = host;
			if( host.Sites != null )
			{
				foreach( ISite site in host.Sites.Values )
					InnerList.Add( site.Component );
			}
		}

		public override IComponent this[string name]
		{
			get
			{
				// A null or empty name returns null rather than throwing.
				if( name == null )
					return null;
				if (name.Length == 0) 
					return null;
				ISite site = (ISite)host.Sites[name];
				
				if (site != null)
					return site.Component;
				return null;
			}
		}
		
		internal void Add(ISite site)
		{
			InnerList.Add( site.Component );
		}
		
		internal void Dispose()
		{
			if (this.InnerList == null)
				return;

			int count = InnerList.Count;						
			// A snapshot is taken first, so disposing a component cannot change the list while it
			// is being walked.
			ArrayList comps = new ArrayList();
			
			for (int index = 0; index < count; index++)
			{
				comps.Add(this[index]);
			}
			
			foreach (IDisposable component in comps)
			{
				if (component != null)
					component.Dispose();
			}		
			
			comps.Clear();
			this.InnerList.Clear();				
		}
		
		internal void Remove(ISite site)
		{
			InnerList.Remove( site.Component );
		}

		/// <summary>
		/// Moves an adapter to a new position within the collection.
		/// </summary>
		/// <param name="oldIndex">Current position of the adapter within the collection.</param>
		/// <param name="newIndex">The index position to move the adapter to.</param>
		internal void MoveTo( int oldIndex, int newIndex)
		{
			if( oldIndex == newIndex)
				return;

			// Out-of-range indices, including -1 from IndexOf, are ignored silently.
			if(oldIndex < 0 || newIndex < 0 || 
				oldIndex >= Count || newIndex >= Count )
				return;

			// Save source component
			Object moved = InnerList[oldIndex];

			// Remove it from its current position
			InnerList.RemoveAt(oldIndex);

			// Insert it at the destination position
			InnerList.Insert(newIndex, moved);

			return;
		}
	}
}
