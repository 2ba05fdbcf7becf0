using System;
using System.Collections;

namespace Agilent.TMFramework.InstrumentIO
{
	/// <summary>
	/// Orders resource name strings the way a reader expects: runs of digits compare as numbers, so
	/// GPIB0::5::INSTR comes before GPIB0::22::INSTR; other text compares without regard to case.
	/// </summary>
	public class VisaResourceNameComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			string a = x as string;
			string b = y as string;
			if ((x != null && a == null) || (y != null && b == null))
				throw new ArgumentException(SR.GetString(SR.VisaResComparerArgEx_TypeNotString));
			if (a == null || b == null)
				return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			int i = 0, j = 0;
			while (i < a.Length && j < b.Length)
			{
				int result;
				if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
				{
					int si = i, sj = j;
					while (i < a.Length && char.IsDigit(a[i])) i++;
					while (j < b.Length && char.IsDigit(b[j])) j++;
					string na = a.Substring(si, i - si).TrimStart('0');
					string nb = b.Substring(sj, j - sj).TrimStart('0');
					result = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
				}
				else
				{
					result = char.ToUpperInvariant(a[i]).CompareTo(char.ToUpperInvariant(b[j]));
					i++;
					j++;
				}
				if (result != 0)
					return result;
			}
			return (a.Length - i).CompareTo(b.Length - j);
		}
	}
}
