/*
 * Keeps ints boxed in a CollectionBase list; Item unboxes them again, and Remove quietly ignores
 * any index outside 0 to Count-1.
 */
using System.Collections;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	public class IntegerCollection : CollectionBase
	{
		public IntegerCollection()
		{
		}

		public void Add(int intValue)
		{
			this.List.Add(intValue);
		}

		public void Remove(int index)
		{
			if ((index <= Count - 1) && (index >= 0))
				List.RemoveAt(index);
		}
		
		public int Item(int index)
		{
			return ((int) this.List[index]);
		}
	}
}
