/*
 * Agilent.TMFramework.DataAnalysis.Dsp: the native DSP engine that DspApi.cs calls.
 * Built by Agilent.TMFramework.DataAnalysis.csproj into libAgilent.TMFramework.DataAnalysis.Dsp.so.
 *
 * Contract (from the callers in Dsp.cs, Bessel.cs and Statistics.cs):
 * - A DspInput holds Points values, real or (Complex = 1) interleaved re/im pairs, at Data.
 *   Alloc is the number of doubles the buffer holds.
 * - Element-wise routines (window2, swap_halves, scale, bessel) work in place.
 * - Routines that make a new sequence (zpad, rev, conj, fft, dft, fir, statistics) write into the
 *   buffer when Alloc holds the result, else into a buffer of their own, noted in Extra;
 *   dsp_destroy frees only such buffers.
 * - A negative return is a failure.
 * - Forward transforms are scaled by 1/N, inverse ones are plain sums, so that the callers'
 *   scaling by N and 1/N gives the usual DFT and an exact inverse.
 */
#define _DEFAULT_SOURCE
#include <math.h>
#include <stdlib.h>
#include <string.h>

typedef struct
{
	double Delta;
	double *Data;
	int Alloc;
	int Points;
	int Complex;
	void *Extra;
} DspInput;

#define FAIL (-1)
#define WIDTH(in) ((in)->Complex ? 2 : 1)

static int valid(const DspInput *in)
{
	return in != NULL && in->Data != NULL && in->Points > 0;
}

/* Gives in room for points values (complex or real), keeping the values it has (a real sequence
   turned complex gets zero imaginary parts) and zeroing the rest. */
static int reshape(DspInput *in, int points, int complex)
{
	int w = complex ? 2 : 1, need = points * w, keep, i;
	double *buf = in->Data;

	keep = in->Data == NULL ? 0 : (in->Points < points ? in->Points : points);
	if (in->Data == NULL || in->Alloc < need)
	{
		buf = (double *)calloc(need, sizeof(double));
		if (buf == NULL)
			return FAIL;
	}
	if (complex && !in->Complex)
	{
		for (i = keep - 1; i >= 0; i--)
		{
			double re = in->Data[i];
			buf[2 * i] = re;
			buf[2 * i + 1] = 0.0;
		}
	}
	else if (buf != in->Data && keep > 0)
	{
		memcpy(buf, in->Data, keep * w * sizeof(double));
	}
	for (i = keep * w; i < need; i++)
		buf[i] = 0.0;

	if (buf != in->Data)
	{
		if (in->Extra != NULL && in->Extra == in->Data)
			free(in->Data);
		in->Data = buf;
		in->Extra = buf;
		in->Alloc = need;
	}
	in->Points = points;
	in->Complex = complex;
	return 0;
}

int dsp_destroy(DspInput *in)
{
	if (in == NULL)
		return FAIL;
	if (in->Extra != NULL && in->Extra == in->Data)
	{
		free(in->Data);
		in->Data = NULL;
		in->Alloc = 0;
		in->Points = 0;
	}
	in->Extra = NULL;
	return 0;
}

/* ---- simple operations ---- */

/* Window value at offset j from the window's centre, for a window winLength samples wide. */
static double window_value(int window, double j, double winLength)
{
	double t = winLength > 0.0 ? fabs(j) / winLength : (j == 0.0 ? 0.0 : 1.0);
	if (t > 0.5)
		return 0.0;
	switch (window)
	{
	case 0: return 1.0;                                   /* rectangular */
	case 1: return 1.0 - 2.0 * t;                         /* Bartlett */
	case 2: return 0.5 + 0.5 * cos(2.0 * M_PI * t);       /* Hanning */
	case 3: return 0.54 + 0.46 * cos(2.0 * M_PI * t);     /* Hamming */
	case 4: return 0.42 + 0.5 * cos(2.0 * M_PI * t) + 0.08 * cos(4.0 * M_PI * t); /* Blackman */
	}
	return 0.0;
}

/* Multiplies the data by a window centred on point Points/2. The tapered windows leave the result
   in zero-phase order (the centre at index 0, the first half moved to the end), which
   dspi_swap_halves turns back; the rectangular window keeps the natural order. scaleType is
   accepted for the interface: the windows are not rescaled. */
int dspi_window2(DspInput *in, int window, int scaleType, double winLength)
{
	int n, h, w, i, k, c;
	double *tmp;

	if (!valid(in) || window < 0 || window > 4 || winLength < 0.0)
		return FAIL;
	n = in->Points;
	h = n / 2;
	w = WIDTH(in);
	if (window == 0)
	{
		for (i = 0; i < n; i++)
			for (c = 0; c < w; c++)
				in->Data[i * w + c] *= window_value(0, i - h, winLength);
		return 0;
	}
	tmp = (double *)malloc(n * w * sizeof(double));
	if (tmp == NULL)
		return FAIL;
	for (i = 0; i < n; i++)
	{
		k = (i - h + n) % n;
		for (c = 0; c < w; c++)
			tmp[k * w + c] = in->Data[i * w + c] * window_value(window, i - h, winLength);
	}
	memcpy(in->Data, tmp, n * w * sizeof(double));
	free(tmp);
	return 0;
}

/* Moves point 0 to point Points/2 (rotation by half the length). */
int dspi_swap_halves(DspInput *in)
{
	int n, h, w, i, c;
	double *tmp;

	if (!valid(in))
		return FAIL;
	n = in->Points;
	h = n / 2;
	w = WIDTH(in);
	tmp = (double *)malloc(n * w * sizeof(double));
	if (tmp == NULL)
		return FAIL;
	for (i = 0; i < n; i++)
		for (c = 0; c < w; c++)
			tmp[((i + h) % n) * w + c] = in->Data[i * w + c];
	memcpy(in->Data, tmp, n * w * sizeof(double));
	free(tmp);
	return 0;
}

/* Pads with zeros to length points. */
int dspi_zpad(DspInput *in, int length)
{
	if (!valid(in) || length < in->Points)
		return FAIL;
	return reshape(in, length, in->Complex);
}

int dspi_rev(DspInput *in)
{
	int n, w, i, c;

	if (!valid(in) || reshape(in, in->Points, in->Complex) < 0)
		return FAIL;
	n = in->Points;
	w = WIDTH(in);
	for (i = 0; i < n / 2; i++)
	{
		for (c = 0; c < w; c++)
		{
			double t = in->Data[i * w + c];
			in->Data[i * w + c] = in->Data[(n - 1 - i) * w + c];
			in->Data[(n - 1 - i) * w + c] = t;
		}
	}
	return 0;
}

int dspi_conj(DspInput *in)
{
	int i;

	if (!valid(in) || reshape(in, in->Points, in->Complex) < 0)
		return FAIL;
	if (in->Complex)
		for (i = 0; i < in->Points; i++)
			in->Data[2 * i + 1] = -in->Data[2 * i + 1];
	return 0;
}

int dspi_scale(DspInput *in, double scale)
{
	int i;

	if (!valid(in))
		return FAIL;
	for (i = 0; i < in->Points * WIDTH(in); i++)
		in->Data[i] *= scale;
	return 0;
}

/* ---- transforms (dir 0 forward, 1 inverse) ---- */

static void scale_forward(DspInput *in, int dir)
{
	if (dir == 0)
		dspi_scale(in, 1.0 / in->Points);
}

/* Radix-2 transform of a power-of-two length. */
int dspi_fft(DspInput *in, int dir)
{
	int n, i, j, len, k;
	double *x, sign;

	if (!valid(in) || (dir != 0 && dir != 1) || (in->Points & (in->Points - 1)) != 0)
		return FAIL;
	if (reshape(in, in->Points, 1) < 0)
		return FAIL;
	n = in->Points;
	x = in->Data;
	sign = dir == 0 ? -1.0 : 1.0;
	for (i = 1, j = 0; i < n; i++)
	{
		int bit = n >> 1;
		for (; j & bit; bit >>= 1)
			j ^= bit;
		j ^= bit;
		if (i < j)
		{
			double tr = x[2 * i], ti = x[2 * i + 1];
			x[2 * i] = x[2 * j];
			x[2 * i + 1] = x[2 * j + 1];
			x[2 * j] = tr;
			x[2 * j + 1] = ti;
		}
	}
	for (len = 2; len <= n; len <<= 1)
	{
		for (k = 0; k < len / 2; k++)
		{
			double a = sign * 2.0 * M_PI * k / len, wr = cos(a), wi = sin(a);
			for (i = k; i < n; i += len)
			{
				int p = i + len / 2;
				double vr = x[2 * p] * wr - x[2 * p + 1] * wi;
				double vi = x[2 * p] * wi + x[2 * p + 1] * wr;
				x[2 * p] = x[2 * i] - vr;
				x[2 * p + 1] = x[2 * i + 1] - vi;
				x[2 * i] += vr;
				x[2 * i + 1] += vi;
			}
		}
	}
	scale_forward(in, dir);
	return 0;
}

/* Direct transform of any length. */
int dspi_dft(DspInput *in, int dir)
{
	int n, k, m;
	double *x, *out, sign;

	if (!valid(in) || (dir != 0 && dir != 1) || reshape(in, in->Points, 1) < 0)
		return FAIL;
	n = in->Points;
	x = in->Data;
	out = (double *)malloc(2 * n * sizeof(double));
	if (out == NULL)
		return FAIL;
	sign = dir == 0 ? -1.0 : 1.0;
	for (k = 0; k < n; k++)
	{
		double re = 0.0, im = 0.0;
		for (m = 0; m < n; m++)
		{
			double a = sign * 2.0 * M_PI * (double)(((long long)k * m) % n) / n;
			re += x[2 * m] * cos(a) - x[2 * m + 1] * sin(a);
			im += x[2 * m] * sin(a) + x[2 * m + 1] * cos(a);
		}
		out[2 * k] = re;
		out[2 * k + 1] = im;
	}
	memcpy(x, out, 2 * n * sizeof(double));
	free(out);
	scale_forward(in, dir);
	return 0;
}

/* ---- Bessel functions of real data, in place ---- */

/* Modified Bessel function of the first kind, order 0, by its power series. */
static double besi0(double x)
{
	double q = x * x / 4.0, term = 1.0, sum = 1.0;
	int k;

	for (k = 1; term > sum * 1e-17; k++)
	{
		term *= q / ((double)k * k);
		sum += term;
	}
	return sum;
}

static int bessel(DspInput *in, double (*f)(double))
{
	int i;

	if (!valid(in) || in->Complex)
		return FAIL;
	for (i = 0; i < in->Points; i++)
		in->Data[i] = f(in->Data[i]);
	return 0;
}

int dspi_besi0(DspInput *in) { return bessel(in, besi0); }
int dspi_besj0(DspInput *in) { return bessel(in, j0); }
int dspi_besj1(DspInput *in) { return bessel(in, j1); }
int dspi_besy0(DspInput *in) { return bessel(in, y0); }
int dspi_besy1(DspInput *in) { return bessel(in, y1); }

/* ---- filtering ---- */

/* FIR filter: result[n] = sum over k of coef[k] * input[n - k], one output per input point.
   temp is not needed. */
int dspd_fir(DspInput *input, DspInput *result, DspInput *coef, double *temp)
{
	int n, m, cplx, i, k;

	if (!valid(input) || !valid(coef) || result == NULL)
		return FAIL;
	n = input->Points;
	m = coef->Points;
	cplx = input->Complex || coef->Complex;
	result->Points = 0;
	if (reshape(result, n, cplx) < 0)
		return FAIL;
	for (i = 0; i < n; i++)
	{
		double re = 0.0, im = 0.0;
		for (k = 0; k < m && k <= i; k++)
		{
			double ar = coef->Data[k * WIDTH(coef)], ai = coef->Complex ? coef->Data[2 * k + 1] : 0.0;
			double br = input->Data[(i - k) * WIDTH(input)];
			double bi = input->Complex ? input->Data[2 * (i - k) + 1] : 0.0;
			re += ar * br - ai * bi;
			im += ar * bi + ai * br;
		}
		result->Data[i * WIDTH(result)] = re;
		if (cplx)
			result->Data[2 * i + 1] = im;
	}
	return 0;
}

/* ---- statistics: one value (one complex value for complex mean/median/min/max) ---- */

static double re_at(const DspInput *in, int i) { return in->Data[i * WIDTH(in)]; }
static double im_at(const DspInput *in, int i) { return in->Complex ? in->Data[2 * i + 1] : 0.0; }

static int put(DspInput *result, int complex, double re, double im)
{
	result->Points = 0;
	if (reshape(result, 1, complex) < 0)
		return FAIL;
	result->Data[0] = re;
	if (complex)
		result->Data[1] = im;
	return 0;
}

int dsps_mean(DspInput *data, DspInput *result)
{
	double re = 0.0, im = 0.0;
	int i;

	if (!valid(data) || result == NULL)
		return FAIL;
	for (i = 0; i < data->Points; i++)
	{
		re += re_at(data, i);
		im += im_at(data, i);
	}
	return put(result, data->Complex, re / data->Points, im / data->Points);
}

int dsps_rms(DspInput *data, DspInput *result)
{
	double s = 0.0;
	int i;

	if (!valid(data) || result == NULL)
		return FAIL;
	for (i = 0; i < data->Points; i++)
		s += re_at(data, i) * re_at(data, i) + im_at(data, i) * im_at(data, i);
	return put(result, 0, sqrt(s / data->Points), 0.0);
}

int dsps_samp_var(DspInput *data, DspInput *result)
{
	double mr = 0.0, mi = 0.0, s = 0.0;
	int n, i;

	if (!valid(data) || result == NULL || data->Points < 2)
		return FAIL;
	n = data->Points;
	for (i = 0; i < n; i++)
	{
		mr += re_at(data, i) / n;
		mi += im_at(data, i) / n;
	}
	for (i = 0; i < n; i++)
	{
		double dr = re_at(data, i) - mr, di = im_at(data, i) - mi;
		s += dr * dr + di * di;
	}
	return put(result, 0, s / (n - 1), 0.0);
}

int dsps_samp_stddev(DspInput *data, DspInput *result)
{
	int sts = dsps_samp_var(data, result);
	if (sts >= 0)
		result->Data[0] = sqrt(result->Data[0]);
	return sts;
}

/* Complex values are ordered by magnitude, then phase; real values by value. */
typedef struct { double key, key2, re, im; } Item;

static Item item_at(const DspInput *in, int i)
{
	Item it;
	it.re = re_at(in, i);
	it.im = im_at(in, i);
	it.key = in->Complex ? hypot(it.re, it.im) : it.re;
	it.key2 = in->Complex ? atan2(it.im, it.re) : 0.0;
	return it;
}

static int compare(const void *a, const void *b)
{
	const Item *x = (const Item *)a, *y = (const Item *)b;
	if (x->key != y->key)
		return x->key < y->key ? -1 : 1;
	return x->key2 < y->key2 ? -1 : (x->key2 > y->key2 ? 1 : 0);
}

static int extreme(DspInput *data, DspInput *result, int sign)
{
	Item best, it;
	int i;

	if (!valid(data) || result == NULL)
		return FAIL;
	best = item_at(data, 0);
	for (i = 1; i < data->Points; i++)
	{
		it = item_at(data, i);
		if (compare(&it, &best) * sign > 0)
			best = it;
	}
	return put(result, data->Complex, best.re, best.im);
}

int dsps_min(DspInput *data, DspInput *result) { return extreme(data, result, -1); }
int dsps_max(DspInput *data, DspInput *result) { return extreme(data, result, 1); }

/* Middle value in order; for an even count, the mean of the two middle values. */
int dsps_median(DspInput *data, DspInput *result)
{
	int n, i, sts;
	Item *items;

	if (!valid(data) || result == NULL)
		return FAIL;
	n = data->Points;
	items = (Item *)malloc(n * sizeof(Item));
	if (items == NULL)
		return FAIL;
	for (i = 0; i < n; i++)
		items[i] = item_at(data, i);
	qsort(items, n, sizeof(Item), compare);
	sts = put(result, data->Complex, (items[(n - 1) / 2].re + items[n / 2].re) / 2.0,
		(items[(n - 1) / 2].im + items[n / 2].im) / 2.0);
	free(items);
	return sts;
}
