/*
 * Keeps longs boxed in a CollectionBase list; Item unboxes them again, and Remove quietly ignores
 * any index outside 0 to Count-1.
 */
using System.Collections;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	public class LongCollection : CollectionBase
	{
		public LongCollection()
		{
		}

		public void Add(long longValue)
		{
			this.List.Add(longValue);
		}

		public void Remove(int index)
		{
			if ((index <= Count - 1) && (index >= 0))
				List.RemoveAt(index);
		}
		
		public long Item(int index)
		{
			return ((long) this.List[index]);
		}
	}
}
