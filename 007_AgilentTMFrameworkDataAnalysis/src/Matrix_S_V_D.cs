/*
 * Computes A = U·S·V' for a copy of a matrix, entirely inside the nested type's constructor.
 * Householder reflections first reduce the copy to bidiagonal form, with the diagonal in s and the
 * superdiagonal in e, and park their vectors in U and V; these are then expanded into explicit
 * orthogonal columns. A loop then zeroes negligible entries and applies shifted QR sweeps of plane
 * rotations, which Rotate applies to columns of U and V. It runs until each singular value has
 * converged, been made nonnegative and been placed in descending order. Accessors return copies of
 * U and V and derive condition, norm and rank from s.
 */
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

			/** Golub-Kahan bidiagonalisation followed by implicit-shift QR steps, giving A = U*S*V'
			with the singular values in s in descending order (the m >= n form: U is m by min(m,n),
			V is n by n).
			*/
			public SingularValueDecomposition(Matrix Arg)
			{
				// Works on a clone because the reduction overwrites A; the caller's matrix stays
				// unchanged.
				double[,] A = Arg.Clone().InternalArray;
				m = A.GetLength(0);
				n = A.GetLength(1);
				int nu = Math.Min(m, n);
				// Sized Math.Min(m + 1, n) so that s[p - 1] exists for p = Math.Min(n, m + 1); for
				// a 3 by 2 input this is 2.
				s = new double[Math.Min(m + 1, n)];
				U = new Matrix(m, nu);
				V = new Matrix(n, n);
				double[,] u = U.InternalArray;
				double[,] v = V.InternalArray;
				// e holds the superdiagonal; work is scratch space for applying row reflections.
				double[] e = new double[n];
				double[] work = new double[m];

				// Reduce A to bidiagonal form, storing the diagonal in s and the super-diagonal in e.
				int nct = Math.Min(m - 1, n);
				// nct counts column reflections and nrt row reflections. For a 4 by 3 input, nct =
				// 3 and nrt = 1, so k runs 0..2 with a row step only at k = 0.
				int nrt = Math.Max(0, Math.Min(n - 2, m));
				for (int k = 0; k < Math.Max(nct, nrt); k++)
				{
					if (k < nct)
					{
						s[k] = 0;
						for (int i = k; i < m; i++)
						{
							// Builds the column norm with Hypotenuse so squaring cannot overflow
							// or underflow.
							s[k] = MathHelper.Hypotenuse(s[k], A[i,k]);
						}
						if (s[k] != 0.0)
						{
							// The norm takes the sign of A[k,k] so that adding 1.0 to the
							// normalised pivot cannot cancel.
							if (A[k,k] < 0.0)
							{
								s[k] = -s[k];
							}
							for (int i = k; i < m; i++)
							{
								A[i,k] /= s[k];
							}
							A[k,k] += 1.0;
						}
						s[k] = -s[k];
					}
					for (int j = k + 1; j < n; j++)
					{
						if (k < nct && s[k] != 0.0)
						{
							double t = 0;
							for (int i = k; i < m; i++)
							{
								t += A[i,k] * A[i,j];
							}
							t = -t / A[k,k];
							for (int i = k; i < m; i++)
							{
								A[i,j] += t * A[i,k];
							}
						}
						// Row k of the updated column j becomes the candidate superdiagonal for
						// the row reflection.
						e[j] = A[k,j];
					}
					if (k < nct)
					{
						for (int i = k; i < m; i++)
						{
							// The reflection vector stays in U until U is generated below.
							u[i,k] = A[i,k];
						}
					}
					if (k < nrt)
					{
						e[k] = 0;
						for (int i = k + 1; i < n; i++)
						{
							e[k] = MathHelper.Hypotenuse(e[k], e[i]);
						}
						if (e[k] != 0.0)
						{
							if (e[k + 1] < 0.0)
							{
								e[k] = -e[k];
							}
							for (int i = k + 1; i < n; i++)
							{
								e[i] /= e[k];
							}
							e[k + 1] += 1.0;
						}
						e[k] = -e[k];
						// work gathers the row combination once, and each column j is then updated
						// from it.
						if (k + 1 < m && e[k] != 0.0)
						{
							for (int i = k + 1; i < m; i++)
							{
								work[i] = 0.0;
							}
							for (int j = k + 1; j < n; j++)
							{
								for (int i = k + 1; i < m; i++)
								{
									work[i] += e[j] * A[i,j];
								}
							}
							for (int j = k + 1; j < n; j++)
							{
								double t = -e[j] / e[k + 1];
								for (int i = k + 1; i < m; i++)
								{
									A[i,j] += t * work[i];
								}
							}
						}
						for (int i = k + 1; i < n; i++)
						{
							v[i,k] = e[i];
						}
					}
				}

				// Set up the final bidiagonal matrix of order p.
				int p = Math.Min(n, m + 1);
				// p is the order of the final bidiagonal matrix. The diagonal and superdiagonal
				// values not set by reflections are copied from A, and e[p - 1] is zeroed.
				if (nct < n)
				{
					s[nct] = A[nct,nct];
				}
				if (m < p)
				{
					s[p - 1] = 0.0;
				}
				if (nrt + 1 < p)
				{
					e[nrt] = A[nrt,p - 1];
				}
				e[p - 1] = 0.0;

				// Generate U.
				for (int j = nct; j < nu; j++)
				{
					// Columns beyond the reflections start as identity columns.
					for (int i = 0; i < m; i++)
					{
						u[i,j] = 0.0;
					}
					u[j,j] = 1.0;
				}
				// Reflections are applied in reverse, so column k ends up as reflections k through
				// nct - 1 applied to a unit vector; a zero s[k] means no reflection and leaves a
				// plain unit column.
				for (int k = nct - 1; k >= 0; k--)
				{
					if (s[k] != 0.0)
					{
						for (int j = k + 1; j < nu; j++)
						{
							double t = 0;
							for (int i = k; i < m; i++)
							{
								t += u[i,k] * u[i,j];
							}
							t = -t / u[k,k];
							for (int i = k; i < m; i++)
							{
								u[i,j] += t * u[i,k];
							}
						}
						for (int i = k; i < m; i++)
						{
							u[i,k] = -u[i,k];
						}
						u[k,k] = 1.0 + u[k,k];
						for (int i = 0; i < k; i++)
						{
							u[i,k] = 0.0;
						}
					}
					else
					{
						for (int i = 0; i < m; i++)
						{
							u[i,k] = 0.0;
						}
						u[k,k] = 1.0;
					}
				}

				// Generate V.
				for (int k = n - 1; k >= 0; k--)
				{
					// Same reverse accumulation for V, using the row-reflection vectors stored
					// from row k + 1 down.
					if (k < nrt && e[k] != 0.0)
					{
						for (int j = k + 1; j < nu; j++)
						{
							double t = 0;
							for (int i = k + 1; i < n; i++)
							{
								t += v[i,k] * v[i,j];
							}
							t = -t / v[k + 1,k];
							for (int i = k + 1; i < n; i++)
							{
								v[i,j] += t * v[i,k];
							}
						}
					}
					for (int i = 0; i < n; i++)
					{
						v[i,k] = 0.0;
					}
					v[k,k] = 1.0;
				}

				// Main iteration loop for the singular values.
				int pp = p - 1;
				// eps is the spacing of doubles near 1; tiny is an absolute floor so that values
				// near zero also count as negligible in the tests below.
				double eps = Math.Pow(2.0, -52.0);
				double tiny = Math.Pow(2.0, -966.0);
				// Each pass classifies the trailing active block; only case 4 shrinks p, so the
				// loop ends once every singular value has converged.
				while (p > 0)
				{
					int k, kase;
					// kase 1: s[p-1] is negligible; 2: s[k] is negligible; 3: QR step; 4: converged.
					for (k = p - 2; k >= 0; k--)
					{
						// A negligible e[k] is set to zero, splitting the problem so only the
						// block after k is worked on.
						if (Math.Abs(e[k]) <= tiny + eps * (Math.Abs(s[k]) + Math.Abs(s[k + 1])))
						{
							e[k] = 0.0;
							break;
						}
					}
					// If e[p - 2] itself is negligible, s[p - 1] has converged.
					if (k == p - 2)
					{
						kase = 4;
					}
					else
					{
						int ks;
						for (ks = p - 1; ks > k; ks--)
						{
							double t = (ks != p ? Math.Abs(e[ks]) : 0.0) + (ks != k + 1 ? Math.Abs(e[ks - 1]) : 0.0);
							if (Math.Abs(s[ks]) <= tiny + eps * t)
							{
								s[ks] = 0.0;
								break;
							}
						}
						// No negligible s in the block means a QR step. A negligible last s means
						// chasing e[p - 2] away. Any other negligible s[ks] splits the block at
						// ks.
						if (ks == k)
						{
							kase = 3;
						}
						else if (ks == p - 1)
						{
							kase = 1;
						}
						else
						{
							kase = 2;
							k = ks;
						}
					}
					// k now marks the first index of the active block.
					k++;

					switch (kase)
					{
						case 1:
						{
							// Chases e[p - 2] upward with rotations applied to V, clearing the
							// last superdiagonal.
							double f = e[p - 2];
							e[p - 2] = 0.0;
							for (int j = p - 2; j >= k; j--)
							{
								double t = MathHelper.Hypotenuse(s[j], f);
								double cs = s[j] / t;
								double sn = f / t;
								s[j] = t;
								if (j != k)
								{
									f = -sn * e[j - 1];
									e[j - 1] = cs * e[j - 1];
								}
								Rotate(v, n, j, p - 1, cs, sn);
							}
						}
							break;
						case 2:
						{
							// Chases e[k - 1] along the block with rotations applied to U.
							double f = e[k - 1];
							e[k - 1] = 0.0;
							for (int j = k; j < p; j++)
							{
								double t = MathHelper.Hypotenuse(s[j], f);
								double cs = s[j] / t;
								double sn = f / t;
								s[j] = t;
								f = -sn * e[j];
								e[j] = cs * e[j];
								Rotate(u, m, j, k - 1, cs, sn);
							}
						}
							break;
						case 3:
						{
							// All values are divided by the largest of these five magnitudes so
							// the shift arithmetic cannot overflow; the shift itself comes from
							// the trailing 2 by 2 block.
							double scale = Math.Max(Math.Max(Math.Max(Math.Max(Math.Abs(s[p - 1]), Math.Abs(s[p - 2])), Math.Abs(e[p - 2])), Math.Abs(s[k])), Math.Abs(e[k]));
							double sp = s[p - 1] / scale;
							double spm1 = s[p - 2] / scale;
							double epm1 = e[p - 2] / scale;
							double sk = s[k] / scale;
							double ek = e[k] / scale;
							double b = ((spm1 + sp) * (spm1 - sp) + epm1 * epm1) / 2.0;
							double c = (sp * epm1) * (sp * epm1);
							double shift = 0.0;
							if (b != 0.0 || c != 0.0)
							{
								shift = Math.Sqrt(b * b + c);
								if (b < 0.0)
								{
									shift = -shift;
								}
								shift = c / (b + shift);
							}
							double f = (sk + sp) * (sk - sp) + shift;
							double g = sk * ek;
							// Each step applies a right rotation to V, then a left rotation to U,
							// pushing the bulge g one place down until it lands in e[p - 2].
							for (int j = k; j < p - 1; j++)
							{
								double t = MathHelper.Hypotenuse(f, g);
								double cs = f / t;
								double sn = g / t;
								if (j != k)
								{
									e[j - 1] = t;
								}
								f = cs * s[j] + sn * e[j];
								e[j] = cs * e[j] - sn * s[j];
								g = sn * s[j + 1];
								s[j + 1] = cs * s[j + 1];
								Rotate(v, n, j, j + 1, cs, sn);
								t = MathHelper.Hypotenuse(f, g);
								cs = f / t;
								sn = g / t;
								s[j] = t;
								f = cs * e[j] + sn * s[j + 1];
								s[j + 1] = -sn * e[j] + cs * s[j + 1];
								g = sn * e[j + 1];
								e[j + 1] = cs * e[j + 1];
								if (j < m - 1)
								{
									Rotate(u, m, j, j + 1, cs, sn);
								}
							}
							e[p - 2] = f;
						}
							break;
						case 4:
						{
							// Make the singular value positive, then move it into descending order.
							if (s[k] <= 0.0)
							{
								// A negative value becomes positive, and the matching V column is
								// negated so U·S·V' is unchanged; 0.0 and -0.0 both become 0.0.
								s[k] = (s[k] < 0.0 ? -s[k] : 0.0);
								for (int i = 0; i <= pp; i++)
								{
									v[i,k] = -v[i,k];
								}
							}
							// Moves the value toward higher indices while it is smaller than its
							// neighbour, swapping the matching U and V columns to keep the
							// factorization; s = {2, 5} becomes {5, 2}.
							while (k < pp && s[k] < s[k + 1])
							{
								double t = s[k];
								s[k] = s[k + 1];
								s[k + 1] = t;
								if (k < n - 1)
								{
									Swap(v, n, k, k + 1);
								}
								if (k < m - 1)
								{
									Swap(u, m, k, k + 1);
								}
								k++;
							}
							p--;
						}
							break;
					}
				}
			}

			// Plane rotation of columns j and k of x (rows 0..rows-1): x_j' = cs*x_j + sn*x_k,
			// x_k' = -sn*x_j + cs*x_k.
			private static void Rotate(double[,] x, int rows, int j, int k, double cs, double sn)
			{
				// The temporary keeps the old x[i,j] for the second formula; with cs = 0 and sn =
				// 1, column j takes x_k and column k takes -x_j.
				for (int i = 0; i < rows; i++)
				{
					double t = cs * x[i,j] + sn * x[i,k];
					x[i,k] = -sn * x[i,j] + cs * x[i,k];
					x[i,j] = t;
				}
			}

			private static void Swap(double[,] x, int rows, int j, int k)
			{
				for (int i = 0; i < rows; i++)
				{
					double t = x[i,j];
					x[i,j] = x[i,k];
					x[i,k] = t;
				}
			}

            public Matrix getU()
			{
                // Returns a clone, so callers cannot alter the stored factor; each call copies
                // again.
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
					// Largest over smallest of the first Math.Min(m, n) values, relying on
					// descending order. A zero smallest value gives infinity, and an all-zero
					// matrix gives NaN.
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
					// s is sorted in descending order, so s[0] is the largest.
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
					// The tolerance scales with size and the largest value: a 3 by 3 matrix with
					// s[0] = 10 gives about 30 × 2.2e-16 ≈ 6.7e-15, and every entry of s above it
					// counts toward the rank.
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
					// Returns the stored array itself, so writes to it change what Condition,
					// Norm2 and Rank report; Matrix.Svd hands this same array to its caller.
					return s;
				}
			}
		}		// end of S_V_D
	}
}
