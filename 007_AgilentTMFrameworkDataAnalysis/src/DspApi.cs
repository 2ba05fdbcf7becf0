/*
 * Declares static extern entry points in the native library named in each DllImport. Some take one
 * DspInput plus int or double arguments, one takes three DspInputs and a double[], and the rest
 * take a data DspInput and a result DspInput. Every DspInput goes by reference, so the native side
 * gets a pointer to the caller's struct and any changes it makes are visible after the call. Each
 * call returns an int. SuppressUnmanagedCodeSecurity on the class skips the per-call security
 * stack walk.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Agilent.TMFramework.DataAnalysis
{
	//
	// P/Invoke Wrappers for All Functions in the Agilent.TMFramework.DataAnalysis.Dsp.dll
	//
	[SuppressUnmanagedCodeSecurity]
	internal sealed class DspApi
	{
		/* * * * * * * * * *
		 * Data Allocation *
		 * * * * * * * * * */
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dsp_destroy(ref DspInput input);

		/* * * * * * * * * * * * * * * * *
		 * Simple Operations            *
		 * * * * * * * * * * * * * * * * */
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_window2(ref DspInput input, int window, int scaleType, double winLength);
		/// <summary>
		/// The int each call returns is passed straight back to the caller, who must interpret it;
		/// nothing here checks it.
		/// </summary>
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_swap_halves(ref DspInput input);
		/// <summary>
		/// With no EntryPoint given, the exported name is taken from the method name, so renaming a
		/// declaration breaks its binding at first call.
		/// </summary>
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_zpad(ref DspInput input, int length);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_rev(ref DspInput input);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_conj(ref DspInput input);

		/* * * * * * * * * * * * * * * *
		 * Computational Transformations *
		 * * * * * * * * * * * * * * * * */
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_fft(ref DspInput input, int dir);
		/// <summary>
		/// No CallingConvention is specified, so the platform default applies, which is StdCall on
		/// Windows.
		/// </summary>
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_rfft(ref DspInput input);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_irfft(ref DspInput input);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_dft(ref DspInput input, int dir);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_rdft(ref DspInput input);
		/// <summary>
		/// Scalar arguments such as this int travel by value, unlike the DspInput, which the native
		/// code can modify in place.
		/// </summary>
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_irdft(ref DspInput input, int odd);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_scale(ref DspInput input, double scale);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_besi0(ref DspInput input);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_besj0(ref DspInput input);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_besj1(ref DspInput input);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_besy0(ref DspInput input);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspi_besy1(ref DspInput input);

		/* * * * * * * * * * * * * * * *
		 * Digital Filtering            *
		 * * * * * * * * * * * * * * * * */
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dspd_fir(ref DspInput input1, ref DspInput result, ref DspInput input2, double[] temp);

		/* * * * * * * * * * * * *
		 * Statistics            *
		 * * * * * * * * * * * * */
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dsps_mean(ref DspInput data, ref DspInput result);
		/// <summary>
		/// Both structs go by reference, so the second one can be filled by the native code and
		/// read afterwards.
		/// </summary>
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dsps_median(ref DspInput data, ref DspInput result);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dsps_rms(ref DspInput data, ref DspInput result);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dsps_samp_stddev(ref DspInput data, ref DspInput result);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dsps_samp_var(ref DspInput data, ref DspInput result);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dsps_min(ref DspInput data, ref DspInput result);
		[DllImport("Agilent.TMFramework.DataAnalysis.Dsp.dll")]
		internal static extern int dsps_max(ref DspInput data, ref DspInput result);

		/// <summary>
		/// The private constructor blocks instances; the class is only a holder for static
		/// declarations.
		/// </summary>
		private DspApi()
		{
		}

	}  // end of DspApi
}
