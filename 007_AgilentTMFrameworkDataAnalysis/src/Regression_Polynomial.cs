using System;

namespace Agilent.TMFramework.DataAnalysis
{
	public sealed partial class Regression
	{
		/// <summary>
		/// Least-squares fit of y = c0 + c1*x + ... + c[order]*x^order to the n×2 rows (x, y) of
		/// data. Gives order+1 coefficients (c0 first), goodness r² = 1 - SSres/SStot (1 when all y
		/// are equal, as in CommonRegression) and the n×2 fitted rows (x, fitted y).
		/// </summary>
		private static void CommonPolynomialRegression(double[,] data, int order, out double[] coeffValue, out double goodness, out double[,] fittedData)
		{
			int rows = data.GetLength(0);
			// As in CommonRegression, the fit needs more points than the polynomial's order.
			if (rows <= order)
			{
				throw new System.ArgumentException(ResMgr.GetString("ArgEx_NumDataPoints"));
			}

			Matrix vandermonde = new Matrix(rows, order + 1);
			Matrix y = new Matrix(rows, 1);
			for (int i = 0; i < rows; i++)
			{
				double power = 1.0;
				for (int j = 0; j <= order; j++)
				{
					vandermonde[i, j] = power;
					power *= data[i, 0];
				}
				y[i, 0] = data[i, 1];
			}

			Matrix coeff = new QRDecomposition(vandermonde).Solve(y);
			coeffValue = new double[order + 1];
			for (int j = 0; j <= order; j++)
			{
				coeffValue[j] = coeff[j, 0];
			}

			double mean = 0.0;
			for (int i = 0; i < rows; i++)
			{
				mean += data[i, 1] / rows;
			}
			double ssRes = 0.0;
			double ssTot = 0.0;
			fittedData = new double[rows, 2];
			for (int i = 0; i < rows; i++)
			{
				double fit = 0.0;
				for (int j = order; j >= 0; j--)
				{
					fit = fit * data[i, 0] + coeffValue[j];
				}
				fittedData[i, 0] = data[i, 0];
				fittedData[i, 1] = fit;
				ssRes += (data[i, 1] - fit) * (data[i, 1] - fit);
				ssTot += (data[i, 1] - mean) * (data[i, 1] - mean);
			}
			goodness = (ssTot == 0.0) ? 1.0 : 1.0 - ssRes / ssTot;
		}

		private partial class QRDecomposition
		{
			/// <summary>
			/// Householder QR of an m×n matrix (m >= n). QR keeps the Householder vectors on and
			/// below the diagonal and R above it; R's diagonal is in Rdiag.
			/// </summary>
			public QRDecomposition(Matrix A)
			{
				QR = A.Array;
				m = A.NumRows;
				n = A.NumColumns;
				Rdiag = new double[n];
				for (int k = 0; k < n; k++)
				{
					double nrm = 0.0;
					for (int i = k; i < m; i++)
					{
						nrm += QR[i, k] * QR[i, k];
					}
					nrm = Math.Sqrt(nrm);
					if (nrm != 0.0)
					{
						if (QR[k, k] < 0)
						{
							nrm = -nrm;
						}
						for (int i = k; i < m; i++)
						{
							QR[i, k] /= nrm;
						}
						QR[k, k] += 1.0;
						for (int j = k + 1; j < n; j++)
						{
							double s = 0.0;
							for (int i = k; i < m; i++)
							{
								s += QR[i, k] * QR[i, j];
							}
							s = -s / QR[k, k];
							for (int i = k; i < m; i++)
							{
								QR[i, j] += s * QR[i, k];
							}
						}
					}
					Rdiag[k] = -nrm;
				}
			}

			/// <summary>
			/// Least-squares solution X of A*X = B (X is n×B.NumColumns).
			/// </summary>
			public Matrix Solve(Matrix B)
			{
				if (B.NumRows != m)
				{
					throw new ArgumentException(ResMgr.GetString("ArgEx_MatrixDimensions"));
				}
				if (!FullRank)
				{
					throw new InvalidOperationException(ResMgr.GetString("InvalidOperationEx_MatrixSingular"));
				}

				int nx = B.NumColumns;
				double[,] X = B.Array;
				// Apply Q' to B.
				for (int k = 0; k < n; k++)
				{
					for (int j = 0; j < nx; j++)
					{
						double s = 0.0;
						for (int i = k; i < m; i++)
						{
							s += QR[i, k] * X[i, j];
						}
						s = -s / QR[k, k];
						for (int i = k; i < m; i++)
						{
							X[i, j] += s * QR[i, k];
						}
					}
				}
				// Solve R*X = Q'*B.
				for (int k = n - 1; k >= 0; k--)
				{
					for (int j = 0; j < nx; j++)
					{
						X[k, j] /= Rdiag[k];
					}
					for (int i = 0; i < k; i++)
					{
						for (int j = 0; j < nx; j++)
						{
							X[i, j] -= X[k, j] * QR[i, k];
						}
					}
				}
				return new Matrix(X).GetSubMatrix(0, n - 1, 0, nx - 1);
			}
		}
	}
}
