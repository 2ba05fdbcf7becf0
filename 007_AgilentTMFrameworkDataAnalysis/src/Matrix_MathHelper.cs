/*
 * Holds a shared Random and an overflow-safe hypotenuse that the SVD uses for norms and rotations.
 */
using System;

namespace Agilent.TMFramework.DataAnalysis
{
	//
	// MathHelper
	//
	public sealed partial class Matrix : ICloneable 
	{
		private class MathHelper
		{
			private static Random random = new Random();
			public MathHelper(){}
			public static double Random()
			{
				return random.NextDouble();
			}

			// sqrt(a^2 + b^2) without under/overflow.
			public static double Hypotenuse(double a, double b)
			{
				// Divides by the larger magnitude first: a = 3, b = 4 gives r = 0.75 and 4 × 1.25
				// = 5; if both are zero, it returns 0.
				if (Math.Abs(a) > Math.Abs(b)) 
				{
					double r = b/a;
					return Math.Abs(a)*Math.Sqrt(1+r*r);
				}
				else if (b != 0) 
				{
					double r = a/b;
					return Math.Abs(b)*Math.Sqrt(1+r*r);
				}
				return 0.0;
			}
		}		// end of MathHelper
	}
}
