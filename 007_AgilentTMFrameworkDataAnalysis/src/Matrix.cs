/*
 * Dense real matrix stored as a row-by-column double[,], with its sizes cached in two fields. A
 * new matrix either gets a zero-filled array or wraps a caller's array. Reading the whole array
 * returns a copy, while the indexer and InternalArray reach the live one. Arithmetic methods each
 * allocate a fresh result, and the operators null-check and forward to them. Determinant, Inverse,
 * LU and the instance Svd wrap the same array in a new Matrix and hand it to the nested
 * LUFactorization or SingularValueDecomposition, which clone it before working, so this matrix is
 * left unchanged.
 */
using System;
using System.Text;

namespace Agilent.TMFramework.DataAnalysis
{
	[Serializable()]
	public sealed partial class Matrix: ICloneable 
	{
		#region private_members
		private int m_numRows;
		private int m_numColumns;
		/// <summary>
		/// Row index first, column second; nothing reassigns it after construction, so the two size
		/// fields always match its lengths.
		/// </summary>
		private double[,] m_array;
		#endregion
		#region constructors
		/// <summary>
		/// Both sizes must be at least 1, so a Matrix is never empty. The new array starts all
		/// zeros, which Identity, Diagonal and Multiply's accumulation rely on.
		/// </summary>
		public Matrix(int numRows, int numColumns)
		{
			String message;
			if(numRows < 1)
			{
				message = String.Format(ResMgr.GetString("ArgOutRangeEx_MatrixNumRows"), "numRows");						
				throw new ArgumentOutOfRangeException(message);
			}
			
			if(numColumns < 1)
			{
				message = String.Format(ResMgr.GetString("ArgOutRangeEx_MatrixNumColumns"), "numColumns");						
				throw new ArgumentOutOfRangeException(message);
			}
			
			m_numRows = numRows;
			m_numColumns = numColumns;
			m_array = new double[numRows, numColumns];
		}

		/// <summary>
		/// Keeps the caller's array itself, not a copy, so later writes through either reference
		/// show up in both. Length is zero when either dimension is zero, e.g. new double[0,3], and
		/// such arrays are rejected.
		/// </summary>
		public Matrix(double[,] array)
		{
			if(array == null)
			{
				throw new ArgumentNullException("array");
			}
			
			if(array.Length == 0)
			{
				string message = String.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");						
				throw new ArgumentException(message);
			}
			
			m_array = array;
			m_numRows = array.GetLength(0);
			m_numColumns = array.GetLength(1);
		}
		#endregion	
		#region public_members
		/// <summary>
		/// Returns a copy, so edits to the result never reach this matrix; write through the
		/// indexer instead.
		/// </summary>
		public double[,] Array
		{
			get
			{
				return (double[,])m_array.Clone();  	
			}
		}
		
		// internal property gives access to underlying array
		// without making a clone; used internally for performance
		internal double[,] InternalArray
		{
			get
			{
				return m_array;
			}
		}

		public int NumRows{ get { return m_numRows; }}
		public int NumColumns{ get { return m_numColumns; }}
		
		/// <summary>
		/// No range checks of its own; an index outside the array throws IndexOutOfRangeException
		/// from the array access.
		/// </summary>
		public double this[int rowIndex, int columnIndex]
		{
			get
			{
				return m_array[rowIndex, columnIndex];
			}
			set
			{
				m_array[rowIndex, columnIndex] = value;
			}
		}
		
		public bool IsSquare{	get{ return m_numRows == m_numColumns; }	}

		public bool IsSymmetric
		{
			get
			{
				if(!IsSquare)
				{
					return false;
				}
		
				// Only the lower triangle and diagonal are visited, each pair compared with exact
				// !=, so values that differ by rounding make this false; a NaN in that half also
				// gives false, since NaN != NaN.
				for(int row = 0; row < m_numRows; row++)
				{
					for(int col = 0; col <= row; col++)
					{
						if(m_array[row, col] != m_array[col, row])
						{
							return false;
						}
					}
				}
				return true;
			}
		}

		public bool IsDiagonal
		{
			get
			{
				if(!IsSquare)
				{
					return false;
				}
		
				for(int row = 0; row < m_numRows; row++)
				{
					for(int col = 0; col < m_numColumns; col++)
					{
						// Exact test: any off-diagonal value other than 0.0 or -0.0 gives false,
						// however small.
						if(row!=col && m_array[row,col] != 0.0)
						{
							return false;
						}
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Both ranges are inclusive: startRow 1, endRow 3 expands to rows {1, 2, 3}. Only the
		/// ordering is checked here; bounds are checked by the index-array overload this delegates
		/// to.
		/// </summary>
		public Matrix GetSubMatrix(int startRow, int endRow, int startColumn, int endColumn)
		{
			if(endRow < startRow)
			{
				string message;
				message = String.Format(ResMgr.GetString("ArgEx_SubMatrixRows"));
				throw new ArgumentException(message);
			}

			if(endColumn < startColumn)
			{
				string message;
				message = String.Format(ResMgr.GetString("ArgEx_SubMatrixColumns"));
				throw new ArgumentException(message);
			}
			
			int rowIndexCount = endRow - startRow + 1;
			int columnIndexCount = endColumn - startColumn + 1;
			int[] rowIndices = new int[rowIndexCount];
			int[] columnIndices = new int[columnIndexCount];
			
			int row = startRow;
			int col = startColumn;
			for(int i = 0; i < rowIndexCount; i++)
			{
				rowIndices[i] = row;
				row++;
			}

			for(int i = 0; i < columnIndexCount; i++)
			{
				columnIndices[i] = col;
				col++;
			}

			return GetSubMatrix(rowIndices, columnIndices);
		}

		/// <summary>
		/// Mixes an inclusive row range with an explicit column list; every index is validated by
		/// GetSubMatrix(int[], int[]).
		/// </summary>
		public Matrix GetSubMatrix(int startRow, int endRow, int[] column)
		{
			if(endRow < startRow)
			{
				string message;
				message = String.Format(ResMgr.GetString("ArgEx_SubMatrixRows"));
				throw new ArgumentException(message);
			}
			
			int rowIndexCount = endRow - startRow + 1;
			int[] rowIndices = new int[rowIndexCount];

			int row = startRow;
			for(int i = 0; i < rowIndexCount; i++)
			{
				rowIndices[i] = row;
				row++;
			}

			return GetSubMatrix(rowIndices, column);
		}

		/// <summary>
		/// LUFactorization.Inverse calls this with its pivot vector to reorder the rows of the
		/// right-hand side before solving.
		/// </summary>
		public Matrix GetSubMatrix(int[] row, int startColumn, int endColumn)
		{
			if(endColumn < startColumn)
			{
				string message;
				message = String.Format(ResMgr.GetString("ArgEx_SubMatrixColumns"));
				throw new ArgumentException(message);
			}
			
			int columnIndexCount = endColumn - startColumn + 1;
			int[] columnIndices = new int[columnIndexCount];
			
			int col = startColumn;

			for(int i = 0; i < columnIndexCount; i++)
			{
				columnIndices[i] = col;
				col++;
			}

			return GetSubMatrix(row, columnIndices);
		}

		/// <summary>
		/// Indices may repeat and come in any order, so this can reorder or duplicate rows and
		/// columns: result[i, j] = this[row[i], column[j]]. All indices are checked before anything
		/// is allocated. An empty index array asks for a zero-size matrix, which the constructor
		/// rejects.
		/// </summary>
		public Matrix GetSubMatrix(int[] row, int[] column)
		{
			int rowCount = row.Length;
			int columnCount = column.Length;

			string rowMsg = String.Format(ResMgr.GetString("ArgOutRangeEx_InvalidRowNum"));
			string colMsg = String.Format(ResMgr.GetString("ArgOutRangeEx_InvalidColumnNum"));

			for(int i = 0; i < rowCount; i++)
			{
				if(row[i] < 0)
					throw new ArgumentOutOfRangeException(rowMsg);
				
				if(row[i] >= NumRows)
					throw new ArgumentOutOfRangeException(rowMsg);
				
			}
			

			for(int j = 0; j < columnCount; j++)
			{
				if(column[j] < 0)
					throw new ArgumentOutOfRangeException(colMsg);
				
				if(column[j] >= NumColumns)
					throw new ArgumentOutOfRangeException(colMsg);

			}

			Matrix submatrix = new Matrix(rowCount, columnCount);
			double[,] X = submatrix.InternalArray;

			for(int i = 0;  i < rowCount; i++)
			{
				for(int j = 0;  j < columnCount; j++)
				{
					X[i, j]= m_array[row[i], column[j]];
				}
			}
			return submatrix;
		}

		public double Trace()
		{
			String message;
			if(!IsSquare)
			{
				message = String.Format(ResMgr.GetString("InvalidOperationEx_MatrixMustBeSquare"));						
				throw new InvalidOperationException(message);
			}
			
			double result = 0.0;

			// The square check above makes Math.Min equal to the row count.
			for(int i= 0; i < Math.Min(m_numRows, m_numColumns); i++)
			{
				result = result + m_array[i, i];
			}

			return result;

		}

		/// <summary>
		/// Maximum absolute column sum, the 1-norm: for [[1, -2], [3, 4]] the column sums are 4 and
		/// 6, so the result is 6.
		/// </summary>
		public double Norm()
		{
			double result = 0.0;
			for (int j=0; j<m_numColumns; j++)
			{
				double colSum = 0.0;
				for (int i=0; i<m_numRows; i++)
				{
					colSum = colSum + Math.Abs(m_array[i,j]);
				}
				result = Math.Max(result, colSum);
			}
			return result;
		}

		public static Matrix Identity(int numRows)
		{
			String message;
			if(numRows < 1)
			{
				message = String.Format(ResMgr.GetString("ArgOutRangeEx_MatrixNumRows"), "numRows");						
				throw new ArgumentOutOfRangeException(message);
			}

			// The constructor zero-fills, so only the diagonal needs setting.
			Matrix result = new Matrix(numRows, numRows);
			for(int i = 0; i < numRows; i++)
			{
				result.m_array[i,i] = 1.0;
			}

			return result;
		}

		/// <summary>
		/// Inverse uses this with 1.0 as the identity right-hand side.
		/// </summary>
		public static Matrix Diagonal(int numRows, double diagonalValue)
		{
			String message;
			if(numRows < 1)
			{
				message = String.Format(ResMgr.GetString("ArgOutRangeEx_MatrixNumRows"), "numRows");						
				throw new ArgumentOutOfRangeException(message);
			}

			Matrix result = new Matrix(numRows, numRows);
			for(int i = 0; i < numRows; i++)
			{
				result.m_array[i,i] = diagonalValue;
			}

			return result;
		}

		/// <summary>
		/// An m by n matrix gives an n by m result with X[j, i] = this[i, j].
		/// </summary>
		public Matrix Transpose()
		{
			Matrix vt = new Matrix(m_numColumns, m_numRows);
			double[,] X = vt.m_array;
			for (int i=0; i<m_numRows; i++)
			{
				for (int j=0; j<m_numColumns; j++)
				{
					X[j,i] = m_array[i,j];
				}
			}
			return vt;
		}

		public double Determinant()
		{
			Matrix matrix = new Matrix(m_array);
			String message;
			if(!matrix.IsSquare)
			{
				message = String.Format(ResMgr.GetString("InvalidOperationEx_MatrixMustBeSquare"));						
				throw new InvalidOperationException(message);
			}
			// The result is the pivot sign times the product of U's diagonal. For example, [[0,
			// 1], [1, 0]] needs one row swap, giving sign -1 and a U diagonal of 1, 1, so the
			// determinant is -1.
			LUFactorization lu = new LUFactorization(matrix);
			
			return lu.Determinant();
		}

		public Matrix Inverse()
		{
			Matrix matrix = new Matrix(m_array);
			String message;
			if(!matrix.IsSquare)
			{
				message = String.Format(ResMgr.GetString("InvalidOperationEx_MatrixMustBeSquare"));						
				throw new InvalidOperationException(message);
			}
			
			Matrix diag = Matrix.Diagonal(m_numRows, 1.0);
			LUFactorization lu = new LUFactorization(matrix);
			return lu.Inverse(diag);
		}

		/// <summary>
		/// Returns the packed factors: L below the diagonal with an implied unit diagonal, and U on
		/// and above it. Rows are in pivot order and that order is not returned, so L times U
		/// reproduces a row-permuted copy of this matrix.
		/// </summary>
		public Matrix LU()
		{
			Matrix matrix = new Matrix(m_array);			
			LUFactorization BLlu = new LUFactorization(matrix);
			Matrix lu = BLlu.LUFactor();
			return lu;
		}
		/// <summary>
		/// Singular values only, largest first; the array has Math.Min(NumRows + 1, NumColumns)
		/// entries.
		/// </summary>
		public double[] Svd()
		{			
			Matrix matrix = new Matrix(m_array);
			SingularValueDecomposition BLs = new SingularValueDecomposition(matrix);
			return BLs.Diagonal;
		}

		public static void Svd(Matrix matrix, out Matrix u, out Matrix v, out Matrix s)
		{
			if(matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}

			SingularValueDecomposition svd = new SingularValueDecomposition(matrix);
			u = svd.getU();
			v = svd.getV();
			double[] singularValues = svd.Diagonal;
			// S is min(m, n) by n with the singular values on its diagonal, so U times S times V's
			// transpose has the input's shape. For a 3 by 2 input, U is 3x2, S is 2x2 and V is
			// 2x2. getU and getV return fresh clones on every call.
			Matrix mtrx = new Matrix(svd.getU().NumColumns, svd.getV().NumRows);
			for (int i = 0; i < mtrx.NumRows; i++) 
			{
				mtrx[i,i] = singularValues[i];
			}
			s = mtrx;
		}
		#endregion
		#region object_overrides
		object ICloneable.Clone()
		{
			return this.Clone();
		}


		/// <summary>
		/// Copies element by element into a new array, so the clone and this matrix share no
		/// storage.
		/// </summary>
		public Matrix Clone()
		{
			Matrix result = new Matrix(m_numRows, m_numColumns);
            double[,] X = result.InternalArray;
			for(int i = 0; i < m_numRows; i++)
			{
				for(int j = 0; j < m_numColumns; j++)
				{
					X[i, j] = m_array[i, j];
				}
			}

			return result;
		}

		/// <summary>
		/// Each value is right-aligned in a 12-character field with up to 4 significant digits;
		/// every row, the last included, ends with Environment.NewLine.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < m_numRows; i++)
			{
				for(int j = 0; j < m_numColumns; j++)
				{					
					sb.AppendFormat("{0,12:G4}", m_array[i,j]);
				}
				
				sb.Append(Environment.NewLine);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Shapes must match exactly; the result is new and neither operand changes. Subtract
		/// follows the same rules.
		/// </summary>
		public Matrix Add(Matrix matrix)
		{
			if(matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}
			
			string message;
			if(m_numRows != matrix.NumRows || m_numColumns != matrix.NumColumns)
			{
				message = String.Format(ResMgr.GetString("ArgEx_MatrixDimensions"));						
				throw new ArgumentException(message);
			}

			Matrix result = new Matrix(m_numRows, m_numColumns);
			double[,] X = result.m_array;

			for(int i = 0; i < m_numRows; i++)
			{
				for(int j = 0; j < m_numColumns; j++)
				{
					X[i, j] = m_array[i, j] + matrix[i, j];
				}
			}

			return result;
		}

		public Matrix Subtract(Matrix matrix)
		{
			if(matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}
			
			string message;
			if(m_numRows != matrix.NumRows || m_numColumns != matrix.NumColumns)
			{
				message = String.Format(ResMgr.GetString("ArgEx_MatrixDimensions"));						
				throw new ArgumentException(message);
			}

			Matrix result = new Matrix(m_numRows, m_numColumns);
			double[,] X = result.m_array;

			for(int i = 0; i < m_numRows; i++)
			{
				for(int j = 0; j < m_numColumns; j++)
				{
					X[i, j] = m_array[i, j] - matrix[i, j];
				}
			}

			return result;
		}

		public Matrix Multiply(double value)
		{
			Matrix result = new Matrix(m_numRows, m_numColumns);
			double[,] X = result.m_array;

			for(int i = 0; i < m_numRows; i++)
			{
				for(int j = 0; j < m_numColumns; j++)
				{
					X[i, j] = m_array[i, j] * value;
				}
			}
			
			return result;
		}

		/// <summary>
		/// An (m by k) matrix times a (k by n) matrix gives m by n; for example, 2x3 times 3x4
		/// gives 2x4. The += sum relies on the new array starting at zero.
		/// </summary>
		public Matrix Multiply(Matrix matrix)
		{
			if(matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}

			string message;
			if(m_numColumns != matrix.NumRows)
			{
				message = String.Format(ResMgr.GetString("ArgEx_InnerMatrixDimensions"));
				throw new ArgumentException(message);
			}

			Matrix result = new Matrix(m_numRows, matrix.NumColumns);
			double[,] X = result.m_array;

			for(int i = 0; i < m_numRows; i++)
			{
				for(int j = 0; j < matrix.NumColumns; j++)
				{
					for(int k = 0; k < m_numColumns; k++)
					{
						X[i, j] += m_array[i, k] * matrix.m_array[k, j];
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Dividing by 0.0 yields infinities or NaN under IEEE rules rather than throwing.
		/// </summary>
		public Matrix Divide(double value)
		{
			Matrix result = new Matrix(m_numRows, m_numColumns);
			double[,] X = result.m_array;

			for(int i = 0; i < m_numRows; i++)
			{
				for(int j = 0; j < m_numColumns; j++)
				{
					X[i, j] = m_array[i, j] /value;
				}
			}
			return result;
		}

		/// <summary>
		/// Requires equal shapes, then multiplies this on the right by the divisor's inverse.
		/// Inverse also demands a square, nonsingular divisor, so in practice both operands must be
		/// square.
		/// </summary>
		public Matrix Divide(Matrix matrix)
		{
			if(matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}
			
			string message;
			if(m_numRows != matrix.NumRows || m_numColumns != matrix.NumColumns)
			{
				message = String.Format(ResMgr.GetString("ArgEx_MatrixDimensions"));						
				throw new ArgumentException(message);
			}
			
			Matrix result = new Matrix(m_numRows, m_numColumns);

			result= this * matrix.Inverse();
			return result;
		}

		public Matrix Negate()
		{
			Matrix result = new Matrix(m_numRows, m_numColumns);
			double[,] X = result.m_array;

			for(int i = 0; i < m_numRows; i++)
			{
				for(int j = 0; j < m_numColumns; j++)
				{
					X[i, j] = -m_array[i, j];
				}
			}

			return result;
		}

		/// <summary>
		/// Exact element comparison; unlike Equals(object), a null argument throws.
		/// </summary>
		public bool Equals(Matrix matrix)
		{
			if(matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}
			
			if(m_numRows != matrix.NumRows || m_numColumns != matrix.NumColumns)
			{
				return false;
			}
			
			for(int i = 0; i < m_numRows; i++)
			{
				for(int j = 0; j < m_numColumns; j++)
				{
					if(m_array[i,j] != matrix.m_array[i,j])
					{
						return false;
					}
				}
			}
			return true;
		}

		public override bool Equals(object obj)
		{
			// as yields null both for null and for a non-Matrix argument, so either case returns
			// false at the next test.
			Matrix m2 = obj as Matrix;
			
			// use object.ReferenceEquals to avoid recursive loop since we overloaded ==
			if(Object.ReferenceEquals(m2, null))
			{
				return false;
			}
			if(obj == null || !(obj is Matrix )) 
			{
					return false;
			}
			return Equals(m2);
		}
		
		/// <summary>
		/// Default tolerance of 1e-5 per element.
		/// </summary>
		public static bool AlmostEquals(Matrix matrix1, Matrix matrix2)
		{
			return AlmostEquals(matrix1, matrix2, 1e-5);
		}

		/// <summary>
		/// Shapes must match; each element pair is then compared by EngMath.AlmostEquals with the
		/// given epsilon.
		/// </summary>
		public static bool AlmostEquals(Matrix matrix1, Matrix matrix2, double epsilon)
		{
			
			if(matrix1 == null)
			{
				throw new ArgumentNullException("matrix1");
			}
			
			if(matrix2 == null)
			{
				throw new ArgumentNullException("matrix2");
			}
			
			if(matrix1.NumRows != matrix2.NumRows || matrix1.NumColumns != matrix2.NumColumns )
			{
				return false;
			}
			
			for(int i = 0; i < matrix1.NumRows; i++)
			{
				for(int j = 0; j < matrix1.NumColumns; j++)
				{
					if(!EngMath.AlmostEquals(matrix1[i,j], matrix2[i,j], epsilon))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Mixes both sizes with every element in row order, so matrices that are equal under
		/// Equals(Matrix) hash alike. unchecked lets the multiply wrap around instead of throwing
		/// in checked builds. The hash follows the contents, so changing an element changes it.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = m_numRows.GetHashCode() ^ m_numColumns.GetHashCode();
			for(int i = 0; i < m_numRows; i++)
			{
				for(int j = 0; j < m_numColumns; j++)
				{
					hash = unchecked(hash * 31 + m_array[i, j].GetHashCode());
				}
			}
			return hash;
		}
		#endregion
		/// <summary>
		/// Each operator rejects null operands, then forwards to the named method, which applies
		/// its own shape checks.
		/// </summary>
		public static Matrix operator+(Matrix matrixA, Matrix matrixB) 
		{
			if(matrixA == null)
			{
				throw new ArgumentNullException("matrixA");
			}
			if(matrixB == null)
			{
				throw new ArgumentNullException("matrixB");
			}
			return matrixA.Add(matrixB);
		}

		public static Matrix operator-(Matrix matrixA, Matrix matrixB) 
		{
			if(matrixA == null)
			{
				throw new ArgumentNullException("matrixA");
			}
			if(matrixB == null)
			{
				throw new ArgumentNullException("matrixB");
			}
			return matrixA.Subtract(matrixB);
		}

		public static Matrix operator*(Matrix matrix, double value) 
		{
			if(matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}
			return matrix.Multiply(value);
		}

		public static Matrix operator*(Matrix matrixA, Matrix matrixB) 
		{
			if(matrixA == null)
			{
				throw new ArgumentNullException("matrixA");
			}
			if(matrixB == null)
			{
				throw new ArgumentNullException("matrixB");
			}
			return matrixA.Multiply(matrixB);
		}

		public static Matrix operator/(Matrix matrix, double value) 
		{
			if(matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}
			return matrix.Divide(value);
		}

		public static Matrix operator/(Matrix matrixA, Matrix matrixB) 
		{
			if(matrixA == null)
			{
				throw new ArgumentNullException("matrixA");
			}
			if(matrixB == null)
			{
				throw new ArgumentNullException("matrixB");
			}
			return matrixA.Divide(matrixB);
		}

		public static Matrix operator-(Matrix matrix) 
		{
			if(matrix == null)
			{
				throw new ArgumentNullException("matrix");
			}
			return matrix.Negate();
		}

		/// <summary>
		/// ReferenceEquals avoids re-entering this operator. Two nulls are equal and one null is
		/// not; otherwise exact Equals(Matrix) decides.
		/// </summary>
		public static bool operator==(Matrix matrixA, Matrix matrixB)
		{
			if(Object.ReferenceEquals(matrixA, matrixB))
			{
				return true;
			}
			
			if(Object.ReferenceEquals(matrixA, null))
			{
				return false;
			}
			
			if(Object.ReferenceEquals(matrixB,null))
			{
				return false;
			}
			
			return matrixA.Equals(matrixB);
		}

		public static bool operator!=(Matrix matrixA, Matrix matrixB)
		{
			return !(matrixA == matrixB);
		}
	}
}
