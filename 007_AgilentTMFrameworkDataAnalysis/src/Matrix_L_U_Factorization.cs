using System;

namespace Agilent.TMFramework.DataAnalysis
{
	//
	// L_U_Factorization
	//
	public sealed partial class Matrix : ICloneable 
	{
		private partial class LUFactorization
		{
			/** Array for internal storage of decomposition.
			@serial internal array storage.
			*/
			private Matrix LU;
			/** Pivot sign.
			@serial pivot sign.
			*/
			private int pivotSign;
			/** Internal storage of pivot vector.
			@serial pivot vector.
			* 
			*/
			private int[] pivotVector;

			/** LU factorization with partial pivoting by rows, in the form ComplexMatrix uses:
			L (unit diagonal implied) below the diagonal, U on and above it.
			*/
			public LUFactorization(Matrix matrix)
			{
				LU = matrix.Clone();
				double[,] lu = LU.InternalArray;
				int m = matrix.NumRows;
				int n = matrix.NumColumns;
				pivotVector = new int[m];
				for (int i = 0; i < m; i++)
				{
					pivotVector[i] = i;
				}
				pivotSign = 1;

				double[] column = new double[m];
				for (int j = 0; j < n; j++)
				{
					for (int i = 0; i < m; i++)
					{
						column[i] = lu[i,j];
					}
					for (int i = 0; i < m; i++)
					{
						int kmax = Math.Min(i, j);
						double s = 0.0;
						for (int k = 0; k < kmax; k++)
						{
							s += lu[i,k] * column[k];
						}
						column[i] -= s;
						lu[i,j] = column[i];
					}

					int p = j;
					for (int i = j + 1; i < m; i++)
					{
						if (Math.Abs(column[i]) > Math.Abs(column[p]))
						{
							p = i;
						}
					}
					if (p != j)
					{
						for (int k = 0; k < n; k++)
						{
							double t = lu[p,k];
							lu[p,k] = lu[j,k];
							lu[j,k] = t;
						}
						int k2 = pivotVector[p];
						pivotVector[p] = pivotVector[j];
						pivotVector[j] = k2;
						pivotSign = -pivotSign;
					}

					if (j < m && lu[j,j] != 0.0)
					{
						for (int i = j + 1; i < m; i++)
						{
							lu[i,j] /= lu[j,j];
						}
					}
				}
			}

			/** LUFactor Returns Matrix
			*/
			public Matrix LUFactor()
			{
				// Returns the internal factor matrix itself, so changes to it alter this
				// factorization.
				return LU;
			}


			/** Is the matrix nonsingular?
			@return     true if U, and hence A, is nonsingular.
			*/

			public bool IsNonSingular
			{
				get
				{
					// Singular exactly when some diagonal entry of U is exactly zero.
					for (int j = 0; j < LU.NumColumns; j++) 
					{
						if (LU[j,j] == 0)
							return false;
					}
					
					return true;
				}
			}
  
			private bool IsAlmostSingular
			{
				get
				{
					for (int j = 0; j < LU.NumColumns; j++) 
					{
						// Tolerance that Inverse uses to reject near-singular factors.
						if (EngMath.AlmostEquals(LU[j,j], 0.0, 5.0e-13))
							return true;
					}
					
					return false;
				}
			}

			/** Determinant
			@return     det(A)
			@exception  ArgumentException  Matrix must be square
			*/

			public double Determinant()
			{
				if (!LU.IsSquare)
				{
					String message = String.Format(ResMgr.GetString("InvalidOperationEx_MatrixMustBeSquare"));						
					throw new ArgumentException(message);
				}

				// det(A) is the pivot sign times the product of U's diagonal. One row swap with
				// diagonal 2 and 3 gives -1 * 2 * 3 = -6.
				double d = pivotSign;

				for (int j = 0; j < LU.NumColumns; j++) 
				{
					d *= LU[j,j];
				}
				return d;
			}

		
			/** Solve A*X = B
			@param  B   A Matrix with as many rows as A and any number of columns.
			@return     X so that L*U*X = B(piv,:)
			@exception  ArgumentException  Matrix row dimensions must agree.
			@exception  InvalidOperationException  Matrix is singular.
			@exception  InvalidOperationException  Matrix is close to singular.
			*/

			public Matrix Inverse(Matrix matrix)
			{
				
				// Solves A*X = matrix; passing the identity yields the inverse.
				if (matrix.NumRows != LU.NumRows) 
				{
					String message = String.Format(ResMgr.GetString("ArgEx_MatrixDimensions"));						
					throw new ArgumentException(message);
				}

				// The exact-zero check runs first, so a truly singular matrix reports that message
				// rather than the near-singular one.
				if (!IsNonSingular) 
				{
					throw new InvalidOperationException(ResMgr.GetString("InvalidOperationEx_MatrixSingular"));
				}
				if (IsAlmostSingular) 
				{
					throw new InvalidOperationException(ResMgr.GetString("InvalidOperationEx_MatrixCloseToSingular"));
				}
				// Copy right hand side with pivoting
				int nx = matrix.NumColumns;
				// Right-hand-side rows are reordered by the pivot vector to match the row swaps of
				// the factorization.
				Matrix X = matrix.GetSubMatrix(pivotVector, 0, nx-1); 

				// Solve L*Y = B(piv,:)
				int numCols = LU.NumColumns;
				double[,] lu = LU.InternalArray;
				// L has an implied unit diagonal, so forward substitution never divides.
				for (int k = 0; k < numCols; k++) 
				{
					for (int i = k + 1; i < numCols; i++) 
					{
						for (int j = 0; j < nx; j++) 
						{
							X[i,j] = X[i,j] - X[k,j]*lu[i,k];
						}
					}
				}
				// Solve U*X = Y;
				for (int k = numCols - 1; k >= 0; k--) 
				{
					for (int j = 0; j < nx; j++) 
					{
						// Divides by U's diagonal, which the checks above keep away from zero.
						X[k,j] = X[k,j] / lu[k,k];
					}
					for (int i = 0; i < k; i++) 
					{
						for (int j = 0; j < nx; j++) 
						{
							X[i,j] = X[i,j] - X[k,j]*lu[i,k];
						}
					}
				}
				return X;
			
			}
		}			// end of L_U_Factorization
	}
}
