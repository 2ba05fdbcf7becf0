using System;
using System.Text;

namespace Agilent.TMFramework.DataAnalysis
{
	/// <summary>
	/// This class contains members to create and modify instances of complex double matrices.
	/// </summary>
	public sealed class ComplexMatrix : ICloneable
	{
		#region constructors

		/// <summary>Initializes a new instance of <see cref="ComplexMatrix"/>.</summary>
		/// <param name="numRows"> The number of rows of the matrix.</param>
		/// <param name="numColumns"> The number of columns in the matrix.</param>
		/// <exception cref="ArgumentOutOfRangeException">The <see cref="ComplexMatrix.NumRows"/> or <see cref="ComplexMatrix.NumColumns"/> is less than 1. </exception>
		public ComplexMatrix(int numRows, int numColumns)
		{
			// Both dimensions must be at least one, so every matrix built this way holds at least
			// one element.
			if (numRows < 1)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgOutRangeEx_MatrixNumRows"), "numRows");
				throw new ArgumentOutOfRangeException(errMsg);
			}

			if (numColumns < 1)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgOutRangeEx_MatrixNumColumns"), "numColumns");
				throw new ArgumentOutOfRangeException(errMsg);
			}

			m_numRows = numRows;
			m_numColumns = numColumns;
			// A new Complex array starts with every element at zero.
			m_array = new Complex[numRows, numColumns];
		}


		/// <summary>Initializes a new instance of <see cref="ComplexMatrix"/>.</summary>
		/// <param name="array"> The complex two-dimensional array used to initialize this instance.</param>
		/// <exception cref="ArgumentException"> The <paramref name="array"/> is an empty array.</exception>
		/// <exception cref="ArgumentNullException"> The <paramref name="array"/> array is null.</exception>
		public ComplexMatrix(Complex[,] array)
		{
			if (array == null)
				throw new System.ArgumentNullException("array");

			if (array.Length == 0)
			{
				string msg = String.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
				throw new System.ArgumentException(msg);
			}

			// The caller's array is kept by reference rather than copied, so later writes to that
			// array show up in this matrix and the reverse.
			m_array = array;
			m_numRows = array.GetLength(0);
			m_numColumns = array.GetLength(1);
		}

		#endregion // constructors

		#region public properties

		/// <summary>
		/// Gets a two-dimensional complex array containing the complex numbers for the matrix.
		/// </summary>
		public Complex[,] Array
		{
			get
			{
				// A clone is returned so that callers cannot change the matrix through the array;
				// InternalArray gives the same storage without copying.
				return (Complex[,])m_array.Clone();
			}
		}

		internal Complex[,] InternalArray
		{
			get
			{
				return m_array;
			}
		}


		/// <summary>
		/// Gets the number of rows included in the matrix.
		/// </summary>
		public int NumRows
		{
			get { return m_numRows; }
		}


		/// <summary>
		/// Gets the number of columns included in the matrix.
		/// </summary>
		public int NumColumns
		{
			get { return m_numColumns; }
		}

		/// <summary>
		/// Gets or sets the double element at the specified row and column index.
		/// </summary>
		public Complex this[int rowIndex, int columnIndex]
		{
			get	{ return m_array[rowIndex, columnIndex];	}
			set	{ m_array[rowIndex, columnIndex] = value;	}
		}

		/// <summary>
		/// Gets whether the matrix is square.
		/// </summary>
		public bool IsSquare
		{
			get
			{
				return m_numRows == m_numColumns;
			}
		}

		/// <summary>
		/// Gets whether the matrix is symmetric.
		/// </summary>
		public bool IsSymmetric
		{
			get
			{
				if (IsSquare == false)
					return false;

				for (int i = 0; i < m_numRows; ++i)
				{
					// Only the lower triangle and the diagonal are visited, since each pair (i, j)
					// is compared with its mirror (j, i) once.
					for (int j = 0; j <= i; ++j)
					{
						if (m_array[i, j] != m_array[j, i])
							return false;
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Gets whether the matrix is diagonal.
		/// </summary>
		public bool IsDiagonal
		{
			get
			{
				if (IsSquare == false)
					return false;

				for (int i = 0; i < m_numRows; ++i)
				{
					for (int j = 0; j < m_numColumns; ++j)
					{
						if (i != j && m_array[i, j] != 0)
							return false;
					}
				}

				return true;
			}
		}

		#endregion // public properties

		#region public methods


		/// <summary>Returns a submatrix.</summary>
		/// <param name="startRow"> The starting index of a row.</param>
		/// <param name="endRow"> The ending index of a row.</param>
		/// <param name="startColumn"> The starting index of a column.</param>
		/// <param name="endColumn"> The ending index of a column.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting submatrix.</returns>
		/// <exception cref="ArgumentException">The <paramref name="endRow"/> is less than <paramref name="startRow"/>. -or- The <paramref name="endColumn"/> is less than <paramref name="startColumn"/>.</exception>
		/// <remarks> The index is based on zero.</remarks>
		public ComplexMatrix GetSubMatrix(int startRow, int endRow, int startColumn, int endColumn)
		{
			if (endRow < startRow)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgEx_SubMatrixRows"));
				throw new ArgumentException(errMsg);
			}

			if (endColumn < startColumn)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgEx_SubMatrixColumns"));
				throw new ArgumentException(errMsg);
			}

			// End indexes are inclusive. For example, rows 2 to 4 give 4 - 2 + 1 = 3 rows.
			int numSubRows = endRow - startRow + 1;
			int numSubColumns = endColumn - startColumn + 1;
			int[] row = new int[numSubRows];
			int[] column = new int[numSubColumns];

			int rowIdx = startRow;
			int colIdx = startColumn;

			for (int i = 0; i < numSubRows; ++i)
			{
				row[i] = rowIdx;
				++rowIdx;
			}

			for (int i = 0; i < numSubColumns; ++i)
			{
				column[i] = colIdx;
				++colIdx;
			}

			return GetSubMatrix(row, column);
		}


		/// <summary>Returns a submatrix.</summary>
		/// <param name="startRow"> The starting index of a row.</param>
		/// <param name="endRow"> The ending index of a row.</param>
		/// <param name="column"> An integer array containing the indexes of the columns to be copied.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting submatrix.</returns>
		/// <exception cref="ArgumentException">The <paramref name="endRow"/> is less than <paramref name="startRow"/>.</exception>
		/// <remarks> The index is based on zero.</remarks>
		public ComplexMatrix GetSubMatrix(int startRow, int endRow, int[] column)
		{
			if (endRow < startRow)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgEx_SubMatrixRows"));
				throw new ArgumentException(errMsg);
			}

			int numSubRows = endRow - startRow + 1;
			int[] row = new int[numSubRows];

			int rowIdx = startRow;

			for (int i = 0; i < numSubRows; ++i)
			{
				row[i] = rowIdx;
				++rowIdx;
			}

			return GetSubMatrix(row, column);
		}


		/// <summary>Returns a submatrix.</summary>
		/// <param name="row"> An integer array containing the indexes of the columns to be copied.</param>
		/// <param name="startColumn"> The starting index of a column.</param>
		/// <param name="endColumn"> The ending index of a column.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting submatrix.</returns>
		/// <exception cref="ArgumentException">The <paramref name="endColumn"/> is less than <paramref name="startColumn"/>.</exception>
		/// <remarks> The index is based on zero.</remarks>
		public ComplexMatrix GetSubMatrix(int[] row, int startColumn, int endColumn)
		{
			if (endColumn < startColumn)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgEx_SubMatrixColumns"));
				throw new ArgumentException(errMsg);
			}

			int numSubColumns = endColumn - startColumn + 1;
			int[] column = new int[numSubColumns];

			int colIdx = startColumn;

			for (int i = 0; i < numSubColumns; ++i)
			{
				column[i] = colIdx;
				++colIdx;
			}

			return GetSubMatrix(row, column);
		}


		/// <summary>Returns a submatrix.</summary>
		/// <param name="row"> An integer array containing the indexes of the columns to be copied.</param>
		/// <param name="column"> An integer array containing the indexes of the columns to be copied.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting submatrix.</returns>
		/// <exception cref="ArgumentException">The <paramref name="row"/> index is less than zero or more than the number of rows in the matrix or the <paramref name="column"/> index is less than zero or more than the number of columns in the matrix.</exception>
		/// <remarks> The index is based on zero.</remarks>
		public ComplexMatrix GetSubMatrix(int[] row, int[] column)
		{
			int numSubRows = row.Length;
			int numSubColumns = column.Length;

			// The messages are built once before the loops. They are only used if an index fails
			// the check.
			string rowErrMsg = String.Format(ResMgr.GetString("ArgOutRangeEx_InvalidRowNum"));
			string colErrMsg = String.Format(ResMgr.GetString("ArgOutRangeEx_InvalidColumnNum"));

			for (int i = 0; i < numSubRows; ++i)
			{
				if (row[i] < 0)
					throw new ArgumentOutOfRangeException(rowErrMsg);
				// An index equal to NumRows passes this check and only fails later, with
				// IndexOutOfRangeException, when the element is read.
				if (row[i] > NumRows)
					throw new ArgumentOutOfRangeException(rowErrMsg);
			}

			for (int i = 0; i < numSubColumns; ++i)
			{
				if (column[i] < 0)
					throw new ArgumentOutOfRangeException(colErrMsg);
				if (column[i] > NumColumns)
					throw new ArgumentOutOfRangeException(colErrMsg);
			}

			// Row and column index arrays may repeat or reorder entries. LUFactorization.Inverse
			// relies on this to apply its pivot permutation.
			ComplexMatrix subMatrix = new ComplexMatrix(row.Length, column.Length);
			Complex[,] array = subMatrix.m_array;

			for (int i = 0; i < row.Length; ++i)
			{
				for (int j = 0; j < column.Length; ++j)
				{
					array[i, j] = m_array[row[i], column[j]];
				}
			}

			return subMatrix;
		}


		/// <summary>Returns the trace of the current <see cref="ComplexMatrix"/>.</summary>
		/// <returns>The trace of the current <see cref="ComplexMatrix"/>.</returns>
		/// <exception cref="InvalidOperationException">The matrix must be square to calculate the trace of a matrix.</exception>
		/// <remarks>The trace of an n x n matrix is the sum of the n diagonal elements in the matrix.</remarks>
		public Complex Trace()
		{
			if (IsSquare == false)
			{
				string errMsg = String.Format(ResMgr.GetString("InvalidOperationEx_MatrixMustBeSquare"));
				throw new System.InvalidOperationException(errMsg);
			}

			Complex trace = 0;
			// IsSquare has already been checked above, so this minimum is simply the matrix
			// dimension.
			for (int i = 0; i < Math.Min(m_numRows, m_numColumns); ++i)
			{
				trace.Real += m_array[i, i].Real;
				trace.Imaginary += m_array[i, i].Imaginary;
			}

			return trace;
		}

		/// <summary>Returns the norm of the current <see cref="ComplexMatrix"/>.</summary>
		/// <returns>The norm of the current <see cref="ComplexMatrix"/>.</returns>
		/// <remarks>
		/// The norm is calculated as the maximum absolute column sum of the matrix.
		/// </remarks>
		public double Norm()
		{
			double norm = 0;
			for (int j = 0; j < m_numColumns; ++j)
			{
				double s = 0;
				for (int i = 0; i < m_numRows; ++i)
					s += EngMath.Abs(m_array[i, j]);
				norm = Math.Max(norm, s);
			}
			return norm;
		}

		/// <summary>Returns an identity matrix of the specified dimension.</summary>
		/// <param name="numRows">An integer value that specifies the number of rows in the identity matrix.</param>
		/// <returns> An identity matrix of the specified dimension.</returns>
		/// <exception cref="ArgumentOutOfRangeException">The <paramref name="numRows"/> is less than 1.</exception>
		/// <remarks>The identity matrix contains ones across the diagonal and zeros everywhere else.</remarks>
		static public ComplexMatrix Identity(int numRows)
		{
			if (numRows < 1)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgOutRangeEx_MatrixNumRows"), "numRows");
				throw new ArgumentOutOfRangeException(errMsg);
			}

			ComplexMatrix cm = new ComplexMatrix(numRows, numRows);
			for (int i = 0; i < numRows; ++i)
				cm.m_array[i, i] = 1;

			return cm;
		}

		/// <summary>
		/// Returns a diagonal matrix of the specified dimension.
		/// </summary>
		/// <param name="numRows">An integer that defines the number of rows in the diagonal matrix.</param>
		/// <param name="diagonalValue">A <see cref="Complex"/> that defines the non-zero diagonal value.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing a diagonal matrix.</returns>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="numRows"/> is less than 1.</exception>
		static public ComplexMatrix Diagonal(int numRows, Complex diagonalValue)
		{
			if (numRows < 1)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgOutRangeEx_MatrixNumRows"), "numRows");
				throw new ArgumentOutOfRangeException(errMsg);
			}

			ComplexMatrix cm = new ComplexMatrix(numRows, numRows);
			for (int i = 0; i < numRows; ++i)
				cm.m_array[i, i] = diagonalValue;

			return cm;
		}


		/// <summary>
		/// Returns the transpose of the current <see cref="ComplexMatrix"/>.
		/// </summary>
		/// <returns>A <see cref="ComplexMatrix"/> containing the transpose of this instance.</returns>
		public ComplexMatrix Transpose()
		{
			ComplexMatrix transpose = new ComplexMatrix(m_numColumns, m_numRows);
			Complex[,] t = transpose.m_array;
			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
				{
					t[j, i] = m_array[i, j];
				}
			}

			return transpose;
		}


		/// <summary>
		/// Calculates the Determinant of the Matrix using LU Factorization.
		/// </summary>
		/// <returns>The Determinant of the Matrix. Determinant is a metric used to measure how close the matrix is to being invertible.</returns>
		/// <exception cref="InvalidOperationException">The matrix must be square to calculate the determinant.</exception>
		/// <remarks>
		/// As determinant tends to zero, the instability of the matrix increases and the precision of the calculations become less. If determinant is zero, the matrix is not invertible.
		/// </remarks>
		public Complex Determinant()
		{
			// This wraps the same array rather than a copy. The factorization clones it, so this
			// matrix is not changed.
			ComplexMatrix temp = new ComplexMatrix(m_array);
			if (temp.IsSquare == false)
			{
				string errMsg = String.Format(ResMgr.GetString("InvalidOperationEx_MatrixMustBeSquare"));
				throw new System.InvalidOperationException(errMsg);
			}

			LUFactorization lu = new LUFactorization(temp);
			Complex determinant = lu.Determinant();

			return determinant;
		}


		/// <summary>
		/// Returns the inverse of the <see cref="ComplexMatrix"/> using LU Factorization.
		/// </summary>
		/// <returns>A <see cref="ComplexMatrix"/> containing the inverse of this instance.</returns>
		/// <exception cref="InvalidOperationException">The matrix must be square to calculate the inverse.</exception>
		public ComplexMatrix Inverse()
		{
			ComplexMatrix temp = new ComplexMatrix(m_array);
			if (temp.IsSquare != true)
			{
				string errMsg = String.Format(ResMgr.GetString("InvalidOperationEx_MatrixMustBeSquare"));
				throw new System.InvalidOperationException(errMsg);
			}

			ComplexMatrix identity = Diagonal(m_numRows, 1);
			LUFactorization lu = new LUFactorization(temp);
			ComplexMatrix inverse = lu.Inverse(identity);

			return inverse;
		}


		/// <summary>
		/// Returns an LU Factorization of the Matrix.
		/// </summary>
		/// <returns>A <see cref="ComplexMatrix"/> containing the LU Factorization.</returns>
		/// <remarks>
		/// Upper-Triangular factor is stored on diagonal and above.
		/// Lower-Triangular factor is stored below the diagonal, while ones on the diagonal are implicit.
		/// </remarks>
		public ComplexMatrix LU()
		{
			// There is no square check here. The factorization also runs on a rectangular matrix,
			// and pivoting then covers only its rows.
			ComplexMatrix temp = new ComplexMatrix(m_array);

			LUFactorization lu = new LUFactorization(temp);
			ComplexMatrix factorization = lu.LUFactor();

			return factorization;
		}

		#endregion // public methods

		#region ICloneable members

		object ICloneable.Clone()
		{
			return Clone();
		}


		/// <summary>
		/// Creates a copy of the <see cref="ComplexMatrix"/>.
		/// </summary>
		/// <returns>An object containing a <see cref="ComplexMatrix"/> copy of this instance.</returns>
		public object Clone()
		{
			ComplexMatrix clone = new ComplexMatrix(m_numRows, m_numColumns);
			Complex[,] temp = clone.m_array;

			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
					temp[i, j] = m_array[i, j];
			}

			return clone;
		}

		#endregion // ICloneable members

		#region System.Object overrides

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			for (int row = 0; row < m_numRows; ++row)
			{
				for (int col = 0; col < m_numColumns; ++col)
				{
					// Each element takes a 17-character right-aligned field with 6 significant
					// digits, so the columns line up.
					sb.AppendFormat("{0,17:G6}", m_array[row, col]);
				}

				sb.Append(Environment.NewLine);
			}

			return sb.ToString();
		}

		#endregion // System.Object overrides

		#region operator overloads

		#region Matrix methods
		/// <summary>
		/// Adds <paramref name="matrix"/> to <see cref="ComplexMatrix"/>.
		/// </summary>
		/// <param name="matrix">A <see cref="ComplexMatrix"/> to add.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting matrix.</returns>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="matrix"/> is null.
		/// </exception>
		/// <exception cref="ArgumentException"> The <paramref name="matrix"/> does not have the same dimensions as this matrix.</exception>
		public ComplexMatrix Add(ComplexMatrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");

			if (m_numRows != matrix.NumRows || m_numColumns != matrix.NumColumns)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgEx_MatrixDimensions"));
				throw new ArgumentException(errMsg);
			}

			ComplexMatrix cm = new ComplexMatrix(m_numRows, m_numColumns);
			Complex[,] temp = cm.m_array;

			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
					temp[i, j] = m_array[i, j] + matrix[i, j];
			}

			return cm;
		}

		/// <summary>
		/// Subtracts <paramref name="matrix"/> from <see cref="ComplexMatrix"/>.
		/// </summary>
		/// <param name="matrix">A <see cref="ComplexMatrix"/> to subtract.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting matrix.</returns>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="matrix"/> is null.
		/// </exception>
		/// <exception cref="ArgumentException">The <paramref name="matrix"/> does not have the same dimensions as this matrix.</exception>
		public ComplexMatrix Subtract(ComplexMatrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");

			if (m_numRows != matrix.NumRows || m_numColumns != matrix.NumColumns)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgEx_MatrixDimensions"));
				throw new ArgumentException(errMsg);
			}

			ComplexMatrix cm = new ComplexMatrix(m_numRows, m_numColumns);
			Complex[,] temp = cm.m_array;

			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
					temp[i, j] = m_array[i, j] - matrix[i, j];
			}

			return cm;
		}

		/// <summary>
		/// Multiplies <see cref="ComplexMatrix"/> by <paramref name="value"/>.
		/// </summary>
		/// <param name="value">A <see cref="System.Double"/> to use as a multiplier.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting matrix.</returns>
		public ComplexMatrix Multiply(double value)
		{
			ComplexMatrix cm = new ComplexMatrix(m_numRows, m_numColumns);
			Complex[,] temp = cm.m_array;

			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
					temp[i, j] = m_array[i, j] * value;
			}

			return cm;
		}

		/// <summary>
		/// Multiplies <see cref="ComplexMatrix"/> by <paramref name="value"/>.
		/// </summary>
		/// <param name="value">A <see cref="Complex"/> to use as a multiplier.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting matrix.</returns>
		public ComplexMatrix Multiply(Complex value)
		{
			ComplexMatrix cm = new ComplexMatrix(m_numRows, m_numColumns);
			Complex[,] temp = cm.m_array;

			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
					temp[i, j] = m_array[i, j] * value;
			}

			return cm;
		}

		/// <summary>
		/// Multiplies <see cref="ComplexMatrix"/> by <paramref name="matrix"/>.
		/// </summary>
		/// <param name="matrix">A matrix to use as a multiplier.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting matrix.</returns>
		/// <exception cref="ArgumentNullException">The <paramref name="matrix"/> is null.</exception>
		/// <exception cref="ArgumentException">The number of rows of the multiplier are not the same as the number of columns to the matrix.</exception>
		public ComplexMatrix Multiply(ComplexMatrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");

			if (m_numColumns != matrix.NumRows)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgEx_InnerMatrixDimensions"));
				throw new ArgumentException(errMsg);
			}

			// This holds the result's column count, taken from the multiplier's columns. For
			// example, 2x3 times 3x4 gives 2x4.
			int numRows = matrix.NumColumns;
			ComplexMatrix cm = new ComplexMatrix(m_numRows, numRows);
			Complex[,] temp = cm.m_array;

			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < numRows; ++j)
				{
					// The new matrix starts at zero, so each product can be added into its element
					// directly.
					for (int k = 0; k < m_numColumns; ++k)
						temp[i, j] += m_array[i, k] * matrix[k, j];
				}
			}

			return cm;
		}

		/// <summary>
		/// Divides <see cref="ComplexMatrix"/> by <paramref name="value"/>.
		/// </summary>
		/// <param name="value">A <see cref="System.Double"/> to use as the denominator.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting matrix.</returns>
		public ComplexMatrix Divide(double value)
		{
			ComplexMatrix cm = new ComplexMatrix(m_numRows, m_numColumns);
			Complex[,] temp = cm.m_array;

			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
					temp[i, j] = m_array[i, j] / value;
			}

			return cm;
		}

		/// <summary>
		/// Divides <see cref="ComplexMatrix"/> by <paramref name="value"/>.
		/// </summary>
		/// <param name="value">A <see cref="Complex"/> to use as the denominator.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting matrix.</returns>
		public ComplexMatrix Divide(Complex value)
		{
			ComplexMatrix cm = new ComplexMatrix(m_numRows, m_numColumns);
			Complex[,] temp = cm.m_array;

			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
					temp[i, j] = m_array[i, j] / value;
			}

			return cm;
		}

		/// <summary>
		/// Divides <see cref="ComplexMatrix"/> by <paramref name="matrix"/>.
		/// </summary>
		/// <param name="matrix">A <see cref="ComplexMatrix"/> to use as the denominator.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing the resulting matrix.</returns>
		/// <exception cref="ArgumentNullException">The <paramref name="matrix"/> is null.</exception>
		/// <exception cref="ArgumentException">The <paramref name="matrix"/> does not have the same dimensions as this <see cref="ComplexMatrix"/>.</exception>
		public ComplexMatrix Divide(ComplexMatrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");

			if (m_numRows != matrix.NumRows || m_numColumns != matrix.NumColumns)
			{
				string errMsg = String.Format(ResMgr.GetString("ArgEx_MatrixDimensions"));
				throw new ArgumentException(errMsg);
			}
			ComplexMatrix cm = new ComplexMatrix(m_numRows, m_numColumns);
			// A / B is computed as A * B⁻¹. Inverse throws if B is not square or is singular or
			// close to singular.
			cm = this * matrix.Inverse();

			return cm;
		}

		/// <summary>
		/// Negates Matrix
		/// </summary>
		/// <returns>A <see cref="ComplexMatrix"/> containing the negated resulting matrix.</returns>
		public ComplexMatrix Negate()
		{
			ComplexMatrix negatedMatrix = new ComplexMatrix(m_numRows, m_numColumns);
			Complex[,] array = negatedMatrix.m_array;
			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
				{
					array[i, j].Real = -m_array[i, j].Real;
					array[i, j].Imaginary = -m_array[i, j].Imaginary;
				}
			}
			return negatedMatrix;
		}

		#endregion // Matrix methods

		#region static methods

		/// <summary>
		/// Sums two specified matrices.
		/// </summary>
		/// <param name="matrixA">A <see cref="ComplexMatrix"/>.</param>
		/// <param name="matrixB">A <see cref="ComplexMatrix"/>.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing <paramref name="matrixA"/> + <paramref name="matrixB"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="matrixA"/> is null. -or- <paramref name="matrixB"/> is null.</exception>
		public static ComplexMatrix operator +(ComplexMatrix matrixA, ComplexMatrix matrixB)
		{
			if (matrixA == null)
				throw new ArgumentNullException("matrixA");
			if (matrixB == null)
				throw new ArgumentNullException("matrixB");
			return matrixA.Add(matrixB);
		}

		/// <summary>
		/// Subtracts two specified matrices.
		/// </summary>
		/// <param name="matrixA">A <see cref="ComplexMatrix"/>.</param>
		/// <param name="matrixB">A <see cref="ComplexMatrix"/>.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing <paramref name="matrixA"/> - <paramref name="matrixB"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="matrixA"/> is null. -or- <paramref name="matrixB"/> is null.</exception>
		public static ComplexMatrix operator -(ComplexMatrix matrixA, ComplexMatrix matrixB)
		{
			if (matrixA == null)
				throw new ArgumentNullException("matrixA");
			if (matrixB == null)
				throw new ArgumentNullException("matrixB");
			return matrixA.Subtract(matrixB);
		}

		/// <summary>
		/// Multiplies specified <paramref name="matrix"/> by <paramref name="value"/>.
		/// </summary>
		/// <param name="matrix">A <see cref="ComplexMatrix"/>.</param>
		/// <param name="value">A <see cref="System.Double"/> to use as a multiplier.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing <paramref name="matrix"/> * <paramref name="value"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="matrix"/> is null.</exception>
		public static ComplexMatrix operator *(ComplexMatrix matrix, double value)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");
			return matrix.Multiply(value);
		}

		/// <summary>
		/// Multiplies specified <paramref name="matrix"/> by <paramref name="value"/>.
		/// </summary>
		/// <param name="matrix">A <see cref="ComplexMatrix"/>.</param>
		/// <param name="value">A <see cref="Complex"/> to use as a multiplier.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing <paramref name="matrix"/> * <paramref name="value"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="matrix"/> is null.</exception>
		public static ComplexMatrix operator *(ComplexMatrix matrix, Complex value)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");
			return matrix.Multiply(value);
		}

		/// <summary>
		/// Multiplies specified <paramref name="matrixA"/> by <paramref name="matrixB"/>.
		/// </summary>
		/// <param name="matrixA">A <see cref="ComplexMatrix"/>.</param>
		/// <param name="matrixB">A <see cref="ComplexMatrix"/> to use as a multiplier.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing <paramref name="matrixA"/> * <paramref name="matrixB"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="matrixA"/> is null. -or- <paramref name="matrixB"/> is null.</exception>
		public static ComplexMatrix operator *(ComplexMatrix matrixA, ComplexMatrix matrixB)
		{
			if (matrixA == null)
				throw new ArgumentNullException("matrixA");
			if (matrixB == null)
				throw new ArgumentNullException("matrixB");
			return matrixA.Multiply(matrixB);
		}

		/// <summary>
		/// Divides specified <paramref name="matrix"/> by <paramref name="value"/>.
		/// </summary>
		/// <param name="matrix">A <see cref="ComplexMatrix"/>.</param>
		/// <param name="value">A <see cref="System.Double"/> to use as the denominator.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing <paramref name="matrix"/> / <paramref name="value"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="matrix"/> is null.</exception>
		public static ComplexMatrix operator /(ComplexMatrix matrix, double value)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");
			return matrix.Divide(value);
		}

		/// <summary>
		/// Divides specified <paramref name="matrix"/> by <paramref name="value"/>.
		/// </summary>
		/// <param name="matrix">A <see cref="ComplexMatrix"/>.</param>
		/// <param name="value">A <see cref="Complex"/> to use as the denominator.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing <paramref name="matrix"/> / <paramref name="value"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="matrix"/> is null.</exception>
		public static ComplexMatrix operator /(ComplexMatrix matrix, Complex value)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");
			return matrix.Divide(value);
		}

		/// <summary>
		/// Divides specified <paramref name="matrixA"/> by <paramref name="matrixB"/>.
		/// </summary>
		/// <param name="matrixA">A <see cref="ComplexMatrix"/> to use as the numerator.</param>
		/// <param name="matrixB">A <see cref="ComplexMatrix"/> to use as the denominator.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing <paramref name="matrixA"/> / <paramref name="matrixB"/>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="matrixA"/> is null. -or- <paramref name="matrixB"/> is null.</exception>
		public static ComplexMatrix operator /(ComplexMatrix matrixA, ComplexMatrix matrixB)
		{
			if (matrixA == null)
				throw new ArgumentNullException("matrixA");
			if (matrixB == null)
				throw new ArgumentNullException("matrixB");
			return matrixA.Divide(matrixB);
		}

		/// <summary>
		/// Negates specified <paramref name="matrix"/>.
		/// </summary>
		/// <param name="matrix">A <see cref="ComplexMatrix"/>.</param>
		/// <returns>A <see cref="ComplexMatrix"/> containing <paramref name="matrix"/>.Negate().</returns>
		/// <exception cref="ArgumentNullException"><paramref name="matrix"/> is null.</exception>
		public static ComplexMatrix operator -(ComplexMatrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");
			return matrix.Negate();
		}

		/// <summary>
		/// Determines whether the specified <see cref="ComplexMatrix"/> objects are equal.
		/// </summary>
		/// <param name="matrixA">A <see cref="ComplexMatrix"/> object.</param>
		/// <param name="matrixB">A <see cref="ComplexMatrix"/> object.</param>
		/// <returns><see langword="true"/> if <paramref name="matrixA"/> and <paramref name="matrixB"/> are equal; otherwise <see langword="false"/>.</returns>
		/// <remarks>
		/// Two matrices are equal if they are identical. That is, they have the same dimensions and each of their corresponding elements are exactly the same.
		/// This uses the static <see cref="ReferenceEquals"/> method. If ComplexMatrices A and B are both null references or they both refer to the same object, then this operator returns true. 
		/// </remarks>
		/// <exception cref="ArgumentNullException">This will never be thrown as <see cref="ReferenceEquals"/> is called.</exception>
		public static bool operator ==(ComplexMatrix matrixA, ComplexMatrix matrixB)
		{
			// ReferenceEquals is used instead of == so that these null checks do not call this
			// operator again.
			if (ReferenceEquals(matrixA, matrixB))
				return true;

			if (ReferenceEquals(matrixA, null) || ReferenceEquals(matrixB, null))
				return false;

			return (matrixA.Equals(matrixB));
		}

		/// <summary>
		/// Determines whether the specified <see cref="ComplexMatrix"/> objects are not equal.
		/// </summary>
		/// <param name="matrixA">A <see cref="ComplexMatrix"/> object.</param>
		/// <param name="matrixB">A <see cref="ComplexMatrix"/> object.</param>
		/// <returns><see langword="true"/> if <paramref name="matrixA"/> and <paramref name="matrixB"/> are not equal; otherwise <see langword="false"/>.</returns>
		/// <remarks>
		/// Two matrices are equal if they are not identical. That is, they do not have the same dimensions and their corresponding elements are not exactly the same.
		/// </remarks>
		public static bool operator !=(ComplexMatrix matrixA, ComplexMatrix matrixB)
		{
			return !(matrixA == matrixB);
		}

		#endregion // operator overloads

		#endregion // static methods

		#region Equals

		/// <summary>
		/// Determines whether the specified <see cref="ComplexMatrix"/> is equal to the current instance.
		/// </summary>
		/// <param name="matrix">The <see cref="ComplexMatrix"/> to compare with the current instance.</param>
		/// <returns><see langword="true"/> if the specified <see cref="ComplexMatrix"/> object is equal to the current instance; otherwise <see langword="false"/>.</returns>
		/// <remarks>
		/// Two matrices are equal if they are identical. That is, they have the same dimensions and each of their corresponding elements are exactly the same.
		/// </remarks>
		/// <exception cref="ArgumentNullException"><paramref name="matrix"/> is null.</exception>
		public bool Equals(ComplexMatrix matrix)
		{
			if (matrix == null)
				throw new ArgumentNullException("matrix");

			// Elements are compared exactly. Use AlmostEquals when the values come from
			// floating-point calculations.
			if (m_numRows != matrix.m_numRows || m_numColumns != matrix.m_numColumns)
				return false;

			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
				{
					if (m_array[i, j] != matrix.m_array[i, j])
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to the current instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with the current instance.</param>
		/// <returns><see langword="true"/> if the specified <see cref="System.Object"/> is equal to the current instance; otherwise <see langword="false"/>.</returns>
		public override bool Equals(object obj)
		{
			ComplexMatrix matrix = obj as ComplexMatrix;
			if (ReferenceEquals(matrix, null))
				return false;

			return Equals(matrix);
		}


		/// <summary>
		/// Determines whether the specified <see cref="ComplexMatrix"/> objects are almost equal.
		/// </summary>
		/// <param name="matrix1">A <see cref="ComplexMatrix"/> object.</param>
		/// <param name="matrix2">A <see cref="ComplexMatrix"/> object.</param>
		/// <returns><see langword="true"/> if <paramref name="matrix1"/> is equal to <paramref name="matrix2"/> +/- 1e-05 AND is imaginary part is equal to <paramref name="matrix2"/> + /- 1e-5, otherwise <see langword="false"/>.</returns>
		/// <remarks>
		/// Two matrices are equal if they are at identical. That is, they have the same dimensions and each of their corresponding elements are exactly the same.
		/// </remarks>
		/// <exception cref="ArgumentNullException"><paramref name="matrix1"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="matrix2"/> is null.</exception>
		static public bool AlmostEquals(ComplexMatrix matrix1, ComplexMatrix matrix2)
		{
			return AlmostEquals(matrix1, matrix2, 1e-05, 1e-05);
		}

		/// <summary>
		/// Determines whether the specified <see cref="ComplexMatrix"/> objects are almost equal.
		/// </summary>
		/// <param name="matrix1">A <see cref="ComplexMatrix"/> object.</param>
		/// <param name="matrix2">A <see cref="ComplexMatrix"/> object.</param>
		/// <param name="realEpsilon">the difference limit in which the real parts of the matrices are equal.</param>
		/// <param name="imaginaryEpsilon">the difference limit in which the imaginary parts of the matrices are equal.</param>
		/// <returns><see langword="true"/> if <paramref name="matrix1"/> is equal to <paramref name="matrix2"/> +/- <paramref name="realEpsilon"/> AND <paramref name="matrix1"/> is equal to <paramref name="matrix2"/> +/- <paramref name="imaginaryEpsilon"/>; otherwise <see langword="false"/>.</returns>
		/// <remarks>
		/// Two matrices are equal if they are at identical. That is, they have the same dimensions and each of their corresponding elements are exactly the same.
		/// </remarks>
		/// <exception cref="ArgumentNullException"><paramref name="matrix1"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="matrix2"/> is null.</exception>
		static public bool AlmostEquals(ComplexMatrix matrix1, ComplexMatrix matrix2, double realEpsilon, double imaginaryEpsilon)
		{
			if (matrix1 == null)
				throw new ArgumentNullException("matrix1");

			if (matrix2 == null)
				throw new ArgumentNullException("matrix2");

			if (matrix1.NumRows != matrix2.NumRows || matrix1.NumColumns != matrix2.NumColumns)
				return false;

			for (int i = 0; i < matrix1.NumRows; ++i)
			{
				for (int j = 0; j < matrix1.NumColumns; ++j)
				{
					// The real and imaginary parts are checked separately, each against its own
					// tolerance. Either part going out of tolerance makes the result false.
					if (!EngMath.AlmostEquals(matrix1[i, j].Real, matrix2[i, j].Real, realEpsilon))
						return false;
					if (!EngMath.AlmostEquals(matrix1[i, j].Imaginary, matrix2[i, j].Imaginary, imaginaryEpsilon))
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns the hash code for the current instance.
		/// </summary>
		/// <returns>A 32-bit signed integer that is the hash code for the current instance.</returns>
		public override int GetHashCode()
		{
			// The hash is taken from the contents, so matrices that are Equal hash alike.
			int hash = m_numRows.GetHashCode() ^ m_numColumns.GetHashCode();
			for (int i = 0; i < m_numRows; ++i)
			{
				for (int j = 0; j < m_numColumns; ++j)
					hash = unchecked(hash * 31 + m_array[i, j].GetHashCode());
			}
			return hash;
		}

		#endregion // Equals

		#region FIELDS

		private int m_numRows;
		private int m_numColumns;

		private Complex[,] m_array;

		#endregion // FIELDS

		#region LUFactorization private nested class

		/// <summary>
		/// This is a Crout-style LU factorization with partial pivoting by rows. L has an implicit
		/// unit diagonal and is stored below it, and U is stored on and above the diagonal.
		/// </summary>
		private class LUFactorization
		{
			#region constructor

			public LUFactorization(ComplexMatrix matrix)
			{
				// The factors are built in a clone, so the source matrix's array is never
				// overwritten.
				LU = (ComplexMatrix)matrix.Clone();

				Complex[,] temp = LU.InternalArray;
				int m = matrix.NumRows;
				int n = matrix.NumColumns;
				// pivotVector[i] is the original row now found in row i. pivotSign flips with
				// every row swap, so the sign of the determinant stays correct.
				pivotVector = new int[m];

				for (int i = 0; i < m; ++i)
					pivotVector[i] = i;
				pivotSign = 1;

				Complex[] column = new Complex[n];
				Complex[] temp2 = new Complex[m];
				int j;
				for (j = 0; j < n; j++)
				{
					for (int i = 0; i < m; i++)
					{
						// Column j is copied out first, so the dot products in this pass read it
						// from the copy while the matrix is updated in place.
						temp2[i] = temp[i, j];
					}
					for (int i = 0; i < m; i++)
					{
						for (int k = 0; k < n; k++)
						{
							column[k] = temp[i, k];
						}
						// The sum runs to min(i, j). Above the diagonal this gives U entries and
						// below it gives L entries, which are not yet scaled.
						int kmax = Math.Min(i, j);
						Complex s = 0;
						for (int k = 0; k < kmax; k++)
						{
							s += column[k] * temp2[k];
						}
						// The reduced value is written both into the column copy and into the
						// matrix, so rows processed later in this column see the updated entry.
						column[j] = temp2[i] -= s;
						temp[i, j] = column[j];
					}

					int p = j;
					// The row with the largest magnitude at or below the diagonal becomes the
					// pivot, which limits the growth of rounding errors.
					for (int i = j + 1; i < m; i++)
					{
						if (EngMath.Abs(temp2[i]) > EngMath.Abs(temp2[p]))
						{
							p = i;
						}
					}
					if (p != j)
					{
						for (int k = 0; k < n; k++)
						{
							Complex t = temp[p, k];
							temp[p, k] = temp[j, k];
							temp[j, k] = t;
						}
						int k2 = pivotVector[p];
						pivotVector[p] = pivotVector[j];
						pivotVector[j] = k2;
						pivotSign = -pivotSign;
					}

					// When the pivot is exactly zero, the entries below it are left unscaled
					// instead of being divided by zero. IsNonSingular then reports the matrix as
					// singular.
					if (j < m && temp[j, j] != 0)
					{
						for (int i = j + 1; i < m; i++)
						{
							temp[i, j] /= temp[j, j];
						}
					}
				}
			}

			#endregion // constructor

			#region public methods

			public ComplexMatrix LUFactor()
			{
				return LU;
			}
			#endregion // public methods

			#region read-only properties

			public bool IsNonSingular
			{
				get
				{
					for (int j = 0; j < LU.NumColumns; ++j)
					{
						if (LU[j, j] == 0)
							return false;
					}
					return true;
				}
			}

			private bool IsAlmostSingular
			{
				get
				{
					for (int j = 0; j < LU.NumColumns; ++j)
					{
						// The tolerance for near-singularity
						if (EngMath.AlmostEquals(LU[j, j], 0, 5e-13, 5e-13))
							return true;
					}

					return false;
				}
			}

			#endregion // read-only properties

			#region public methods

			public Complex Determinant()
			{
				if (LU.IsSquare != true)
				{
					string errMsg = String.Format(ResMgr.GetString("ArgEx_MatrixMustBeSquare"));
					throw new ArgumentException(errMsg);
				}

				// det(A) is pivotSign times the product of U's diagonal, because L's diagonal is
				// all ones.
				Complex determinant = pivotSign;
				for (int i = 0; i < LU.NumColumns; ++i)
					determinant *= LU[i, i];
				return determinant;
			}

			public ComplexMatrix Inverse(ComplexMatrix matrix)
			{
				if (matrix.NumRows != LU.NumRows)
				{
					string errMsg = String.Format(ResMgr.GetString("ArgEx_MatrixDimensions"));
					throw new ArgumentException(errMsg);
				}

				if (IsNonSingular == false)
					throw new System.InvalidOperationException(ResMgr.GetString("InvalidOperationEx_MatrixSingular"));

				// Near-singular matrices are rejected instead of inverted, because dividing by
				// such tiny pivots would give results swamped by rounding error.
				if (IsAlmostSingular == true)
					throw new System.InvalidOperationException(ResMgr.GetString("InvalidOperationEx_MatrixCloseToSingular"));

				int count = matrix.NumColumns;
				// Copy right hand side with pivoting

				ComplexMatrix temp = matrix.GetSubMatrix(pivotVector, 0, count - 1);
				// Solve L*Y = B(piv,:)

				int nn = LU.NumColumns;
				Complex[,] array = LU.m_array;

				for (int k = 0; k < nn; k++)
				{
					for (int i = k + 1; i < nn; i++)
					{
						for (int j = 0; j < count; j++)
						{
							// Forward substitution runs with L's unit diagonal, so no division is
							// needed here.
							temp[i, j] = temp[i, j] - temp[k, j] * array[i, k];
						}
					}
				}

				// Solve U*X = Y;
				for (int k = nn - 1; k >= 0; k--)
				{
					for (int j = 0; j < count; j++)
					{
						// Back substitution divides by U's diagonal. These entries are nonzero, as
						// the checks above have confirmed.
						temp[k, j] = temp[k, j] / array[k, k];
					}
					for (int i = 0; i < k; i++)
					{
						for (int j = 0; j < count; j++)
						{
							temp[i, j] = temp[i, j] - temp[k, j] * array[i, k];
						}
					}
				}
				return temp;
			}

			#endregion // public methods

			#region private fields

			private ComplexMatrix LU;
			private int pivotSign;
			private int[] pivotVector;

			#endregion // private fields

		} // end private class LUFactorization

		#endregion // private nested class
	}
}
