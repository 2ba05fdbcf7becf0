using System;

namespace Agilent.TMFramework.DataAnalysis
{
	//
	// S_V_D
	//
	public sealed partial class Matrix : ICloneable 
	{
		private partial class SingularValueDecomposition
		{
			/** Array for internal storage of U.
			@serial internal storage of U.
			*/
			private Matrix U;

			/** Array for internal storage of V.
			@serial internal storage of V.
			*/
			private Matrix V;

			/** Array for internal storage of singular values.
			@serial internal storage of singular values.
			*/
			private double[] s;

			/** Row dimension.
			@serial row dimension.
			*/
			private int m;

			/** Column dimension.
			@serial column dimension.
			*/
			private int n;       

            /// <summary>
            /// Returns copies so callers cannot alter the stored factors.
            /// </summary>
            public Matrix getU()
			{
                return U.Clone();
            }

            virtual public Matrix getV()
			{
                return V.Clone();
            }

            
			/** Matrix condition number.
			@return     max(S)/min(S)
			*/
			public double Condition
			{
				get 
				{
					// Treats s[0] as the largest value and s[min(m,n)-1] as the smallest. A zero
					// smallest value gives infinity.
					return s[0]/s[Math.Min(m, n)-1];
				}
			}

			/** Matrix 2-norm.
			@return     max(S)
			*/
			public double Norm2
			{
				get 
				{
					return s[0];

				}
			}

			/** Effective numerical matrix rank
			@return     Number of nonnegligible singular values.
			*/
			public int Rank 
			{
				get 
				{
					double eps = Math.Pow(2.0,-52.0);
					// Values at or below tol count as zero. For a 3 by 2 matrix with s[0] = 10,
					// tol = 3 * 10 * 2^-52, about 6.7e-15.
					double tol = Math.Max(m,n) * s[0] * eps;
					int r = 0;
					for (int i = 0; i < s.Length; i++) 
					{
						if (s[i] > tol) 
						{
							r++;
						}
					}
					return r;
				}
			}

			/** Return the one-dimensional array of singular values
			@return     diagonal of S.
			*/
			public double[] Diagonal
			{
				get 
				{
					// The stored array itself, not a copy.
					return s;
				}
			}
		}		// end of S_V_D
	}
}
