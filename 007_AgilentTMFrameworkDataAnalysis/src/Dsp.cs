/*
 * Applies spectral windows, convolution, cross-correlation and forward or inverse Fourier
 * transforms to real arrays, complex arrays, and Waveform or Spectrum objects, handing pinned
 * buffers to native routines on DspApi. Most entry points validate their inputs and work on a copy
 * or on a freshly built array, so the caller's data is not touched. Each native call is described
 * by a DspInput holding the point count, a complex flag and, for windows, an allocation size, and
 * any negative native return code becomes a DspException. Waveform and Spectrum overloads pull out
 * the Y data, run the matching array overload, and build a new result object with derived timing
 * or frequency values. Convolution is built on this class's FFT and IFFT, while cross-correlation
 * uses native padding, reversal and filtering, and complex data always travels as interleaved real
 * and imaginary doubles.
 */
using System;
using System.Security.Permissions;

namespace Agilent.TMFramework.DataAnalysis
{
    /// <summary>
    /// Holds only static members, and the private constructor blocks instantiation, so every
    /// operation is called as Dsp.Method.
    /// </summary>
    public sealed class Dsp
    {
        /// <summary>
        /// Private so that no instance can ever be created.
        /// </summary>
        private Dsp()
        {
        }

        /// <summary>
        /// Forwards to Stub.CreateDependency and does nothing else; it takes no data and returns
        /// nothing.
        /// </summary>
        private static void LinkInDspDll()
        {
            Stub.CreateDependency();
        }

        #region Bartlett Window

        /// <summary>
        /// Applies a Bartlett window with fixed scaling across the whole array, since the window
        /// length defaults to the element count; a 256-point array gets a 256-point window. The
        /// null check is repeated here because array.Length is read before the full overload could
        /// check it.
        /// </summary>
        public static double[] Bartlett(double[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Bartlett(array, ScaleTypes.Fixed, (double)array.Length);
        }

        /// <summary>
        /// Same as the one-argument form, but the caller picks the scale type; the window length
        /// still defaults to array.Length.
        /// </summary>
        public static double[] Bartlett(double[] array, ScaleTypes scaleType)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Bartlett(array, scaleType, (double)array.Length);
        }

        /// <summary>
        /// Core real-valued Bartlett path: validate, clone the input, pin the clone, let the native
        /// code window it in place and then run dspi_swap_halves on it, and return the clone. The
        /// input array itself is never passed to native code.
        /// </summary>
        public unsafe static double[] Bartlett(double[] array, ScaleTypes scaleType, double windowLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            // Empty input is rejected here because the later &window[0] would throw
            // IndexOutOfRangeException on a zero-length array.
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }
            // Only strictly negative lengths are rejected, so zero passes, and any length that
            // differs from the array length is passed to the native routine unchanged.
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            // A fresh descriptor for each call, so no state carries over between calls; fields not
            // set below keep their default values.
            DspInput dspInput = new DspInput();

            // Perform this to prevent array from being changed by Window function.
            double[] window = (double[])array.Clone();

            // For real data the allocation and the point count are both the element count, one
            // double per point.
            dspInput.Alloc = array.Length;
            dspInput.Points = array.Length;
            int retVal = 0;
            int swapHalfRetVal = 0;

            // Pinning stops the garbage collector from moving the clone while native code holds a
            // raw pointer into it; the pointer is valid only inside this block, which is why both
            // native calls happen here.
            fixed (double* ptr = &window[0])
            {
                dspInput.Data = ptr;
                // The WindowType and ScaleTypes values are passed as their integer codes. The
                // clone is returned as the result, so whatever the native routine writes through
                // the pointer becomes the output.
                retVal = DspApi.dspi_window2(ref dspInput, (int)WindowType.Bartlett, (int)scaleType, windowLength);
                // Runs even if the windowing call failed; both return codes are checked together
                // only after the buffer is unpinned.
                swapHalfRetVal = DspApi.dspi_swap_halves(ref dspInput);
            }

            // A negative code from either call counts as failure, and the partly processed clone
            // is discarded.
            if (retVal < 0 || swapHalfRetVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                return window;
            }
        }

        /// <summary>
        /// Complex Bartlett with fixed scaling and a window as long as the array.
        /// </summary>
        public static Complex[] Bartlett(Complex[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Bartlett(array, ScaleTypes.Fixed, (double)array.Length);
        }

        /// <summary>
        /// Complex Bartlett with a chosen scale type; the window length is still the element count.
        /// </summary>
        public static Complex[] Bartlett(Complex[] array, ScaleTypes scaleType)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            return Bartlett(array, scaleType, (double)array.Length);
        }

        /// <summary>
        /// Complex Bartlett: same checks and call order as the real version. The descriptor is
        /// marked complex, and the pinned Complex buffer is passed as a run of doubles.
        /// </summary>
        public unsafe static Complex[] Bartlett(Complex[] array, ScaleTypes scaleType, double windowLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            DspInput dspInput = new DspInput();

            // Perform this to prevent array from being changed by Window function.
            Complex[] window = (Complex[])array.Clone();

            // Each Complex takes two doubles in the buffer, real then imaginary, so a 100-point
            // array needs an allocation of 200 doubles while Points stays 100.
            dspInput.Alloc = array.Length * 2;
            dspInput.Points = array.Length;
            // Flag value 1 marks the data as complex; the FFT and cross-correlation paths set the
            // same flag for Complex input.
            dspInput.Complex = 1;

            int retVal = 0;
            int swapHalfRetVal = 0;

            fixed (Complex* ptr = &window[0])
            {
                // The cast reads the pinned Complex array as interleaved doubles, which relies on
                // Complex being laid out as two consecutive doubles.
                dspInput.Data = (double*)ptr;
                retVal = DspApi.dspi_window2(ref dspInput, (int)WindowType.Bartlett, (int)scaleType, windowLength);
                swapHalfRetVal = DspApi.dspi_swap_halves(ref dspInput);
            }

            if (retVal < 0 || swapHalfRetVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                return window;
            }
        }

        /// <summary>
        /// Waveform Bartlett with fixed scaling; the window length is taken from waveform.Length.
        /// </summary>
        public static Waveform Bartlett(Waveform waveform)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }

            return Bartlett(waveform, ScaleTypes.Fixed, (double)waveform.Length);
        }

        /// <summary>
        /// Waveform Bartlett with a chosen scale type and a window as long as the waveform.
        /// </summary>
        public static Waveform Bartlett(Waveform waveform, ScaleTypes scaleType)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }
            return Bartlett(waveform, scaleType, (double)waveform.Length);
        }

        /// <summary>
        /// Windows a copy of the Y data through the real-array overload and returns a new Waveform
        /// with the original StartTime and TimeBetweenPoints, leaving the input waveform as it was.
        /// The checks are repeated so that errors name the waveform parameter.
        /// </summary>
        public static Waveform Bartlett(Waveform waveform, ScaleTypes scaleType, double windowLength)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }
            if (waveform.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "waveform");
                throw new ArgumentException(message);
            }
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            // The Y data is copied into a new array, and the real overload clones it again, so the
            // buffer returned by GetYData is never handed to native code.
            double[] dataArray = new double[waveform.Length];
            double[] waveformData = waveform.GetYData();
            waveformData.CopyTo(dataArray, 0);
            double[] window = Bartlett(dataArray, scaleType, windowLength);
            // Only the Y values change; the time axis of the result matches the input point for
            // point.
            Waveform newWindowedWaveform = new Waveform(window, waveform.StartTime, waveform.TimeBetweenPoints);
            return newWindowedWaveform;
        }

        #endregion Bartlett Window

        #region Blackman Window

        /// <summary>
        /// Blackman window with fixed scaling over the full array length.
        /// </summary>
        public static double[] Blackman(double[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Blackman(array, ScaleTypes.Fixed, (double)array.Length);
        }

        /// <summary>
        /// Blackman window with a chosen scale type; the window length defaults to array.Length.
        /// </summary>
        public static double[] Blackman(double[] array, ScaleTypes scaleType)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Blackman(array, scaleType, (double)array.Length);
        }

        /// <summary>
        /// Real-valued Blackman path, the same as Bartlett apart from the WindowType code: clone,
        /// pin, window in place, swap halves, and check both codes.
        /// </summary>
        public unsafe static double[] Blackman(double[] array, ScaleTypes scaleType, double windowLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            // Must come before pinning, since taking the address of element 0 fails on an empty
            // array.
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }
            // Zero is accepted, and only a negative length raises.
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            DspInput dspInput = new DspInput();

            // Perform this to prevent array from being changed by Window function.
            double[] window = (double[])array.Clone();

            // Real data: one double per point, so the allocation equals the point count.
            dspInput.Alloc = array.Length;
            dspInput.Points = array.Length;
            int retVal = 0;
            int swapHalfRetVal = 0;

            // The clone stays pinned only while the two native calls run on its address.
            fixed (double* ptr = &window[0])
            {
                dspInput.Data = ptr;
                // Blackman is passed by its WindowType code together with the caller's scale code
                // and length.
                retVal = DspApi.dspi_window2(ref dspInput, (int)WindowType.Blackman, (int)scaleType, windowLength);
                // The swap runs whatever the windowing result was; failures are only detected
                // after the block.
                swapHalfRetVal = DspApi.dspi_swap_halves(ref dspInput);
            }

            // Either negative code raises, and the windowed clone is not returned.
            if (retVal < 0 || swapHalfRetVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                return window;
            }
        }

        /// <summary>
        /// Complex Blackman with fixed scaling and the full array length.
        /// </summary>
        public static Complex[] Blackman(Complex[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Blackman(array, ScaleTypes.Fixed, (double)array.Length);
        }

        /// <summary>
        /// Complex Blackman with a chosen scale type and the default length.
        /// </summary>
        public static Complex[] Blackman(Complex[] array, ScaleTypes scaleType)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            return Blackman(array, scaleType, (double)array.Length);
        }

        /// <summary>
        /// Complex Blackman path: the same flow as the real version, with the complex flag set and
        /// a doubled allocation.
        /// </summary>
        public unsafe static Complex[] Blackman(Complex[] array, ScaleTypes scaleType, double windowLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            DspInput dspInput = new DspInput();

            // Perform this to prevent array from being changed by Window function.
            Complex[] window = (Complex[])array.Clone();

            // Two doubles per Complex: 50 points means Alloc 100 and Points 50.
            dspInput.Alloc = array.Length * 2;
            dspInput.Points = array.Length;
            dspInput.Complex = 1;

            int retVal = 0;
            int swapHalfRetVal = 0;

            fixed (Complex* ptr = &window[0])
            {
                // The pinned Complex storage is handed over as interleaved real and imaginary
                // doubles.
                dspInput.Data = (double*)ptr;
                retVal = DspApi.dspi_window2(ref dspInput, (int)WindowType.Blackman, (int)scaleType, windowLength);
                swapHalfRetVal = DspApi.dspi_swap_halves(ref dspInput);
            }

            if (retVal < 0 || swapHalfRetVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                return window;
            }
        }

        /// <summary>
        /// Waveform Blackman with fixed scaling and a window as long as the waveform.
        /// </summary>
        public static Waveform Blackman(Waveform waveform)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }

            return Blackman(waveform, ScaleTypes.Fixed, (double)waveform.Length);
        }

        /// <summary>
        /// Waveform Blackman with a chosen scale type and a window as long as the waveform.
        /// </summary>
        public static Waveform Blackman(Waveform waveform, ScaleTypes scaleType)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }
            return Blackman(waveform, scaleType, (double)waveform.Length);
        }

        /// <summary>
        /// Windows a copy of the waveform's Y data and wraps the result in a new Waveform on the
        /// same time axis.
        /// </summary>
        public static Waveform Blackman(Waveform waveform, ScaleTypes scaleType, double windowLength)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }
            if (waveform.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "waveform");
                throw new ArgumentException(message);
            }
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            // Copying first keeps the waveform's own data out of the native call.
            double[] dataArray = new double[waveform.Length];
            double[] waveformData = waveform.GetYData();
            waveformData.CopyTo(dataArray, 0);
            double[] window = Blackman(dataArray, scaleType, windowLength);
            // StartTime and TimeBetweenPoints are carried over unchanged.
            Waveform newWindowedWaveform = new Waveform(window, waveform.StartTime, waveform.TimeBetweenPoints);
            return newWindowedWaveform;
        }

        #endregion Blackman Window

        #region Hamming Window

        /// <summary>
        /// Hamming window with fixed scaling across the whole array.
        /// </summary>
        public static double[] Hamming(double[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Hamming(array, ScaleTypes.Fixed, (double)array.Length);
        }

        /// <summary>
        /// Hamming window with a chosen scale type; the length defaults to the element count.
        /// </summary>
        public static double[] Hamming(double[] array, ScaleTypes scaleType)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Hamming(array, scaleType, (double)array.Length);
        }

        /// <summary>
        /// Real-valued Hamming path, differing from the other tapered windows only in the
        /// WindowType code passed to dspi_window2.
        /// </summary>
        public unsafe static double[] Hamming(double[] array, ScaleTypes scaleType, double windowLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            // Guards the later &window[0], which would throw on a zero-length array.
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }
            // Only negative lengths fail, so zero reaches the native routine.
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            DspInput dspInput = new DspInput();

            // Perform this to prevent array from being changed by Window function.
            double[] window = (double[])array.Clone();

            // Real layout, so the allocation and the point count are the same value.
            dspInput.Alloc = array.Length;
            dspInput.Points = array.Length;
            int retVal = 0;
            int swapHalfRetVal = 0;

            // The clone must stay pinned while native code reads and writes through the pointer.
            fixed (double* ptr = &window[0])
            {
                dspInput.Data = ptr;
                // Hamming code, caller's scale code and requested length go to the native
                // windowing routine.
                retVal = DspApi.dspi_window2(ref dspInput, (int)WindowType.Hamming, (int)scaleType, windowLength);
                // The half swap is applied to the same buffer right after windowing, inside the
                // pinned block.
                swapHalfRetVal = DspApi.dspi_swap_halves(ref dspInput);
            }

            // Both codes are checked together after unpinning; a negative one raises DspException.
            if (retVal < 0 || swapHalfRetVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                return window;
            }
        }

        /// <summary>
        /// Complex Hamming with fixed scaling and a window as long as the array.
        /// </summary>
        public static Complex[] Hamming(Complex[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Hamming(array, ScaleTypes.Fixed, (double)array.Length);
        }

        /// <summary>
        /// Complex Hamming with a chosen scale type and the default window length.
        /// </summary>
        public static Complex[] Hamming(Complex[] array, ScaleTypes scaleType)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            return Hamming(array, scaleType, (double)array.Length);
        }

        /// <summary>
        /// Complex Hamming path: set the complex flag, double the allocation, pin, window, swap
        /// halves, and check both codes.
        /// </summary>
        public unsafe static Complex[] Hamming(Complex[] array, ScaleTypes scaleType, double windowLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            DspInput dspInput = new DspInput();

            // Perform this to prevent array from being changed by Window function.
            Complex[] window = (Complex[])array.Clone();

            // The allocation counts doubles, not points, hence the doubling.
            dspInput.Alloc = array.Length * 2;
            dspInput.Points = array.Length;
            dspInput.Complex = 1;

            int retVal = 0;
            int swapHalfRetVal = 0;

            fixed (Complex* ptr = &window[0])
            {
                // Passes the Complex buffer as a run of interleaved doubles.
                dspInput.Data = (double*)ptr;
                retVal = DspApi.dspi_window2(ref dspInput, (int)WindowType.Hamming, (int)scaleType, windowLength);
                swapHalfRetVal = DspApi.dspi_swap_halves(ref dspInput);
            }

            if (retVal < 0 || swapHalfRetVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                return window;
            }
        }

        /// <summary>
        /// Waveform Hamming with fixed scaling over the waveform's full length.
        /// </summary>
        public static Waveform Hamming(Waveform waveform)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }

            return Hamming(waveform, ScaleTypes.Fixed, (double)waveform.Length);
        }

        /// <summary>
        /// Waveform Hamming with a chosen scale type; the window length is waveform.Length.
        /// </summary>
        public static Waveform Hamming(Waveform waveform, ScaleTypes scaleType)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }
            return Hamming(waveform, scaleType, (double)waveform.Length);
        }

        /// <summary>
        /// Hamming-windows a copy of the Y data and returns it as a new Waveform with the input's
        /// timing.
        /// </summary>
        public static Waveform Hamming(Waveform waveform, ScaleTypes scaleType, double windowLength)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }
            if (waveform.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "waveform");
                throw new ArgumentException(message);
            }
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            // A separate copy, so the waveform's data never reaches native code.
            double[] dataArray = new double[waveform.Length];
            double[] waveformData = waveform.GetYData();
            waveformData.CopyTo(dataArray, 0);
            double[] window = Hamming(dataArray, scaleType, windowLength);
            // The new Waveform keeps the original start time and point spacing.
            Waveform newWindowedWaveform = new Waveform(window, waveform.StartTime, waveform.TimeBetweenPoints);
            return newWindowedWaveform;
        }

        #endregion Hamming Window

        #region Hanning Window

        /// <summary>
        /// Hanning window with fixed scaling across the whole array.
        /// </summary>
        public static double[] Hanning(double[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Hanning(array, ScaleTypes.Fixed, (double)array.Length);
        }

        /// <summary>
        /// Hanning window with a chosen scale type and the default length.
        /// </summary>
        public static double[] Hanning(double[] array, ScaleTypes scaleType)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Hanning(array, scaleType, (double)array.Length);
        }

        /// <summary>
        /// Real-valued Hanning path, with the same checks, cloning, pinning, windowing and half
        /// swap as the other tapered windows.
        /// </summary>
        public unsafe static double[] Hanning(double[] array, ScaleTypes scaleType, double windowLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            // Rejects empty input before &window[0] is evaluated.
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }
            // Zero passes; only negative lengths raise.
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            DspInput dspInput = new DspInput();

            // Perform this to prevent array from being changed by Window function.
            double[] window = (double[])array.Clone();

            // One double per point for real data.
            dspInput.Alloc = array.Length;
            dspInput.Points = array.Length;
            int retVal = 0;
            int swapHalfRetVal = 0;

            // The pointer into the clone is valid only inside this fixed block.
            fixed (double* ptr = &window[0])
            {
                dspInput.Data = ptr;
                // Hanning code, scale code and length go to the same native windowing entry point
                // used by every window here.
                retVal = DspApi.dspi_window2(ref dspInput, (int)WindowType.Hanning, (int)scaleType, windowLength);
                // The swap always runs; its result is judged with the windowing result below.
                swapHalfRetVal = DspApi.dspi_swap_halves(ref dspInput);
            }

            // A negative code from either native call makes the whole operation fail.
            if (retVal < 0 || swapHalfRetVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                return window;
            }
        }

        /// <summary>
        /// Complex Hanning with fixed scaling and a window as long as the array.
        /// </summary>
        public static Complex[] Hanning(Complex[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Hanning(array, ScaleTypes.Fixed, (double)array.Length);
        }

        /// <summary>
        /// Complex Hanning with a chosen scale type and the default window length.
        /// </summary>
        public static Complex[] Hanning(Complex[] array, ScaleTypes scaleType)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            return Hanning(array, scaleType, (double)array.Length);
        }

        /// <summary>
        /// Complex Hanning path, with the complex flag set and two doubles allocated per point.
        /// </summary>
        public unsafe static Complex[] Hanning(Complex[] array, ScaleTypes scaleType, double windowLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            DspInput dspInput = new DspInput();

            // Perform this to prevent array from being changed by Window function.
            Complex[] window = (Complex[])array.Clone();

            // For example, 64 complex points give Alloc 128 and Points 64.
            dspInput.Alloc = array.Length * 2;
            dspInput.Points = array.Length;
            dspInput.Complex = 1;

            int retVal = 0;
            int swapHalfRetVal = 0;

            fixed (Complex* ptr = &window[0])
            {
                // The Complex storage is passed as consecutive real and imaginary doubles.
                dspInput.Data = (double*)ptr;
                retVal = DspApi.dspi_window2(ref dspInput, (int)WindowType.Hanning, (int)scaleType, windowLength);
                swapHalfRetVal = DspApi.dspi_swap_halves(ref dspInput);
            }

            if (retVal < 0 || swapHalfRetVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                return window;
            }
        }

        /// <summary>
        /// Waveform Hanning with fixed scaling over the waveform's length.
        /// </summary>
        public static Waveform Hanning(Waveform waveform)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }

            return Hanning(waveform, ScaleTypes.Fixed, (double)waveform.Length);
        }

        /// <summary>
        /// Waveform Hanning with a chosen scale type; the window length is waveform.Length.
        /// </summary>
        public static Waveform Hanning(Waveform waveform, ScaleTypes scaleType)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }
            return Hanning(waveform, scaleType, (double)waveform.Length);
        }

        /// <summary>
        /// Hanning-windows a copy of the waveform's Y data and returns it on the original time
        /// axis.
        /// </summary>
        public static Waveform Hanning(Waveform waveform, ScaleTypes scaleType, double windowLength)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }
            if (waveform.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "waveform");
                throw new ArgumentException(message);
            }
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            // The copy keeps the waveform's own data out of the native path.
            double[] dataArray = new double[waveform.Length];
            double[] waveformData = waveform.GetYData();
            waveformData.CopyTo(dataArray, 0);
            double[] window = Hanning(dataArray, scaleType, windowLength);
            // Timing is copied from the input waveform unchanged.
            Waveform newWindowedWaveform = new Waveform(window, waveform.StartTime, waveform.TimeBetweenPoints);
            return newWindowedWaveform;
        }

        #endregion Hanning Window

        #region Rectangular Window

        /// <summary>
        /// Rectangular window with fixed scaling across the whole array.
        /// </summary>
        public static double[] Rectangular(double[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Rectangular(array, ScaleTypes.Fixed, (double)array.Length);
        }

        /// <summary>
        /// Rectangular window with a chosen scale type and the default length.
        /// </summary>
        public static double[] Rectangular(double[] array, ScaleTypes scaleType)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Rectangular(array, scaleType, (double)array.Length);
        }

        /// <summary>
        /// Real-valued Rectangular path. Unlike the other windows, it does not call
        /// dspi_swap_halves, so only the windowing return code is checked.
        /// </summary>
        public unsafe static double[] Rectangular(double[] array, ScaleTypes scaleType, double windowLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            // Prevents &window[0] from failing on an empty array.
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }
            // Only a negative length raises.
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            DspInput dspInput = new DspInput();

            // Perform this to prevent array from being changed by Window function.
            double[] window = (double[])array.Clone();

            // Real data: the allocation equals the point count.
            dspInput.Alloc = array.Length;
            dspInput.Points = array.Length;
            int retVal = 0;

            // Pins the clone for the single native call.
            fixed (double* ptr = &window[0])
            {
                dspInput.Data = ptr;
                // Rectangular is passed by its WindowType code, which it shares with Uniform.
                retVal = DspApi.dspi_window2(ref dspInput, (int)WindowType.Rectangular, (int)scaleType, windowLength);
            }

            // Only one native call ran, so only its code is checked.
            if (retVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                return window;
            }
        }

        /// <summary>
        /// Complex Rectangular with fixed scaling and a window as long as the array.
        /// </summary>
        public static Complex[] Rectangular(Complex[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            return Rectangular(array, ScaleTypes.Fixed, (double)array.Length);
        }

        /// <summary>
        /// Complex Rectangular with a chosen scale type and the default length.
        /// </summary>
        public static Complex[] Rectangular(Complex[] array, ScaleTypes scaleType)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            return Rectangular(array, scaleType, (double)array.Length);
        }

        /// <summary>
        /// Complex Rectangular path: complex flag, doubled allocation, one windowing call and no
        /// half swap.
        /// </summary>
        public unsafe static Complex[] Rectangular(Complex[] array, ScaleTypes scaleType, double windowLength)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            DspInput dspInput = new DspInput();

            // Perform this to prevent array from being changed by Window function.
            Complex[] window = (Complex[])array.Clone();

            // Two doubles per complex point.
            dspInput.Alloc = array.Length * 2;
            dspInput.Points = array.Length;
            dspInput.Complex = 1;

            int retVal = 0;

            fixed (Complex* ptr = &window[0])
            {
                // Passes the Complex storage to native code as interleaved doubles.
                dspInput.Data = (double*)ptr;
                retVal = DspApi.dspi_window2(ref dspInput, (int)WindowType.Rectangular, (int)scaleType, windowLength);
            }

            // A negative code from the single windowing call raises DspException.
            if (retVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                return window;
            }
        }

        /// <summary>
        /// Waveform Rectangular with fixed scaling over the waveform's length.
        /// </summary>
        public static Waveform Rectangular(Waveform waveform)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }

            return Rectangular(waveform, ScaleTypes.Fixed, (double)waveform.Length);
        }

        /// <summary>
        /// Waveform Rectangular with a chosen scale type; the window length is waveform.Length.
        /// </summary>
        public static Waveform Rectangular(Waveform waveform, ScaleTypes scaleType)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }
            return Rectangular(waveform, scaleType, (double)waveform.Length);
        }

        /// <summary>
        /// Applies the Rectangular window to a copy of the Y data and returns a new Waveform with
        /// the input's timing.
        /// </summary>
        public static Waveform Rectangular(Waveform waveform, ScaleTypes scaleType, double windowLength)
        {
            if (waveform == null)
            {
                throw new ArgumentNullException("waveform");
            }
            if (waveform.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "waveform");
                throw new ArgumentException(message);
            }
            if (windowLength < 0.0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_NegWindowLength"), "windowLength");
                throw new ArgumentOutOfRangeException(message);
            }

            // A copy keeps the waveform's data out of native code.
            double[] dataArray = new double[waveform.Length];
            double[] waveformData = waveform.GetYData();
            waveformData.CopyTo(dataArray, 0);
            double[] window = Rectangular(dataArray, scaleType, windowLength);
            // StartTime and TimeBetweenPoints carry over unchanged.
            Waveform newWindowedWaveform = new Waveform(window, waveform.StartTime, waveform.TimeBetweenPoints);
            return newWindowedWaveform;
        }

        #endregion Rectangular Window

        #region Convolution And Cross-Correlation

        /// <summary>
        /// Computes linear convolution in the frequency domain: both inputs are zero-padded to L1 +
        /// L2 - 1 points, transformed with FFT, multiplied point by point, transformed back with
        /// IFFT, and only the real parts are returned. With 3 and 4 input points, the result has 6
        /// points.
        /// </summary>
        public static double[] Convolve(double[] array1, double[] array2)
        {
            if (array1 == null)
            {
                throw new ArgumentNullException("array1");
            }
            // Each input is checked for null and for emptiness, naming the parameter that failed.
            if (array1.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array1");
                throw new ArgumentException(message);
            }
            if (array2 == null)
            {
                throw new ArgumentNullException("array2");
            }
            if (array2.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array2");
                throw new ArgumentException(message);
            }

            // Padding to this length makes the circular convolution done by the transforms match
            // the linear one with no wrap-around; 3 and 4 points give 6.
            int tempArrayLength = array1.Length + array2.Length - 1;

            double[] tempArray1 = new double[tempArrayLength];
            double[] tempArray2 = new double[tempArrayLength];
            array1.CopyTo(tempArray1, 0);
            array2.CopyTo(tempArray2, 0);

            // Pad the arrays with 0's.
            Array.Clear(tempArray1, array1.Length, tempArrayLength - array1.Length);
            Array.Clear(tempArray2, array2.Length, tempArrayLength - array2.Length);


            // Convert double arrays to Complex.
            Complex[] tempComplexArray1 = new Complex[tempArrayLength];
            // The array allocated just above is replaced by the one FFT returns. A length of 6 is
            // not a power of two, so FFT takes its DFT branch here.
            tempComplexArray1 = FFT(tempArray1);

            // Convert double arrays to Complex.
            Complex[] tempComplexArray2 = new Complex[tempArrayLength];
            // The second input is transformed the same way, to the same padded length.
            tempComplexArray2 = FFT(tempArray2);


            // Both transforms come from arrays of the same padded length, so this maximum and the
            // loop bound below both equal that length.
            int smallestLength = Math.Max(tempComplexArray1.Length, tempComplexArray2.Length);

            // Create array to for convolution result.
            Complex[] convolveArray = new Complex[smallestLength];

            // Multiply the two arrays
            for (int i = 0; i < smallestLength; i++)
            {
                // Multiplying the two spectra point by point is the frequency-domain form of
                // convolution.
                convolveArray[i] = Complex.Multiply(tempComplexArray1[i], tempComplexArray2[i]);
            }

            // Do an IFFT on the resulting array.
            Complex[] result = IFFT(convolveArray);
            // The output length follows the inverse transform's length, which is the padded
            // length.
            double[] doubleResult = new double[result.Length];

            // Convert back to doubles.
            for (int i = 0; i < result.Length; i++)
            {
                // Only real parts are kept; for real inputs the imaginary parts of the inverse
                // carry only rounding residue.
                doubleResult[i] = result[i].Real;
            }
            return doubleResult;
        }

        /// <summary>
        /// Complex convolution by the same pad, transform, multiply and inverse-transform sequence,
        /// returning the full complex result.
        /// </summary>
        public static Complex[] Convolve(Complex[] array1, Complex[] array2)
        {
            if (array1 == null)
            {
                throw new ArgumentNullException("array1");
            }
            if (array1.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array1");
                throw new ArgumentException(message);
            }
            if (array2 == null)
            {
                throw new ArgumentNullException("array2");
            }
            if (array2.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array2");
                throw new ArgumentException(message);
            }

            // The output length is L1 + L2 - 1 so the circular product has room for the full
            // linear result.
            int tempArrayLength = array1.Length + array2.Length - 1;
            int comparisonLength;

            // Create temp arrays and pad with 0s
            Complex[] tempComplexArray1 = new Complex[tempArrayLength];
            Complex[] tempComplexArray2 = new Complex[tempArrayLength];

            // Copies each input into the front of its padded array, so the caller's arrays are not
            // modified.
            array1.CopyTo(tempComplexArray1, 0);
            array2.CopyTo(tempComplexArray2, 0);

            // Pad the arrays with 0's.
            Array.Clear(tempComplexArray1, array1.Length, tempArrayLength - array1.Length);
            Array.Clear(tempComplexArray2, array2.Length, tempArrayLength - array2.Length);


            // FFT the two arrays.
            Complex[] fftArray1 = new Complex[tempArrayLength];
            // This FFT overload copies its input again before transforming, and the preallocated
            // array is replaced by its return value.
            fftArray1 = FFT(tempComplexArray1);

            // FFT the two arrays.
            Complex[] fftArray2 = new Complex[tempArrayLength];
            fftArray2 = FFT(tempComplexArray2);

            // Equal padded lengths make this maximum the common spectrum length.
            comparisonLength = Math.Max(fftArray1.Length, fftArray2.Length);

            // Create array to for convolution result.
            Complex[] convolveArray = new Complex[comparisonLength];

            // Multiply the two arrays
            for (int i = 0; i < convolveArray.Length; i++)
            {
                // The point-by-point product of the spectra, to be inverse-transformed.
                convolveArray[i] = Complex.Multiply(fftArray1[i], fftArray2[i]);
            }

            // Do an IFFT on the resulting array.
            Complex[] result = IFFT(convolveArray);

            // Returned complex as it is, with no real-part extraction.
            return result;
        }

        /// <summary>
        /// Convolves two waveforms' Y data with the real-array overload and builds a Waveform from
        /// the result, using the earlier start time and the finer point spacing of the two.
        /// </summary>
        public static Waveform Convolve(Waveform waveform1, Waveform waveform2)
        {
            if (waveform1 == null)
            {
                throw new ArgumentNullException("waveform1");
            }
            if (waveform1.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "waveform1");
                throw new ArgumentException(message);
            }
            if (waveform2 == null)
            {
                throw new ArgumentNullException("waveform2");
            }
            if (waveform2.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "waveform2");
                throw new ArgumentException(message);
            }

            // Copies of the Y data are convolved, so neither waveform's buffer is touched.
            double[] array1 = new double[waveform1.Length];
            double[] array2 = new double[waveform2.Length];

            double[] waveformData1 = waveform1.GetYData();
            double[] waveformData2 = waveform2.GetYData();

            waveformData1.CopyTo(array1, 0);
            waveformData2.CopyTo(array2, 0);

            double[] doubleResult = Convolve(array1, array2);

            // For example, starts of 0.0 and 0.5 with spacings of 0.001 and 0.002 give a result
            // starting at 0.0 with spacing 0.001.
            double startTime = Math.Min(waveform1.StartTime, waveform2.StartTime);
            double timeBetweenPoints = Math.Min(waveform1.TimeBetweenPoints, waveform2.TimeBetweenPoints);

            Waveform resultWaveform = new Waveform(doubleResult, startTime, timeBetweenPoints);
            return resultWaveform;
        }

        /// <summary>
        /// Real cross-correlation done natively: pad the first input to L1 + L2 - 1 points, reverse
        /// the second, and run the first through an FIR filter whose taps are the reversed second
        /// input, giving the correlation at every lag.
        /// </summary>
        public unsafe static double[] CrossCorrelate(double[] array1, double[] array2)
        {
            if (array1 == null)
            {
                throw new ArgumentNullException("array1");
            }
            if (array1.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array1");
                throw new ArgumentException(message);
            }
            if (array2 == null)
            {
                throw new ArgumentNullException("array2");
            }
            if (array2.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array2");
                throw new ArgumentException(message);
            }

            // Working copies, because padding and reversal act on the descriptors' data.
            double[] tempArray1 = new double[array1.Length];
            double[] tempArray2 = new double[array2.Length];
            array1.CopyTo(tempArray1, 0);
            array2.CopyTo(tempArray2, 0);

            DspInput dspInput1 = new DspInput();
            DspInput dspInput2 = new DspInput();
            DspInput dspInput3 = new DspInput();

            // Only point counts are set; Alloc and the complex flag keep their defaults, which
            // makes both inputs real.
            dspInput1.Points = tempArray1.Length;
            dspInput2.Points = tempArray2.Length;

            int retVal = 0;
            int retVal1 = 0;
            int retVal2 = 0;

            // The full correlation length; 5 and 3 points give 7 lags.
            int crossCorrelateLength = dspInput1.Points + dspInput2.Points - 1;

            // Both inputs are pinned at once because the FIR call needs both pointers together.
            fixed (double* ptr1 = &tempArray1[0])
            {
                fixed (double* ptr2 = &tempArray2[0])
                {
                    // Inside this block the order is pad input 1, reverse input 2, then filter,
                    // since filtering with the reversed sequence is what turns convolution into
                    // correlation. The third descriptor receives the output.
                    dspInput1.Data = ptr1;
                    dspInput2.Data = ptr2;

                    // Pad array1 with 0s
                    retVal = DspApi.dspi_zpad(ref dspInput1, crossCorrelateLength);

                    // Reverse array2
                    retVal1 = DspApi.dspi_rev(ref dspInput2);

                    // Cross Correlate array1 and reversed array2
                    retVal2 = DspApi.dspd_fir(ref dspInput1, ref dspInput3, ref dspInput2, null);
                }
            }

            // The input descriptors are released after unpinning and before the return codes are
            // checked.
            DspApi.dsp_destroy(ref dspInput1);
            DspApi.dsp_destroy(ref dspInput2);

            // Any negative code from padding, reversal or filtering raises DspException.
            if (retVal < 0 || retVal1 < 0 || retVal2 < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                // Convert DspData to doubles
                double[] result = new double[crossCorrelateLength];
                // The output holds one double per point for real data, and exactly L1 + L2 - 1
                // values are copied out.
                for (int i = 0; i < crossCorrelateLength; i++)
                {
                    result[i] = dspInput3.Data[i];
                }

                // The output descriptor is released only after its values have been copied into
                // the managed array.
                DspApi.dsp_destroy(ref dspInput3);
                return result;
            }
        }

        /// <summary>
        /// Complex cross-correlation: the same as the real version, except that the second input is
        /// also conjugated after reversal, so each lag sums the products of the first input with
        /// the conjugate of the second.
        /// </summary>
        public unsafe static Complex[] CrossCorrelate(Complex[] array1, Complex[] array2)
        {
            if (array1 == null)
            {
                throw new ArgumentNullException("array1");
            }
            if (array1.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array1");
                throw new ArgumentException(message);
            }
            if (array2 == null)
            {
                throw new ArgumentNullException("array2");
            }
            if (array2.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array2");
                throw new ArgumentException(message);
            }

            DspInput dspInput1 = new DspInput();
            DspInput dspInput2 = new DspInput();
            DspInput dspInput3 = new DspInput();

            // Copies keep the native padding, reversal and conjugation off the caller's arrays.
            Complex[] tempArray1 = new Complex[array1.Length];
            Complex[] tempArray2 = new Complex[array2.Length];
            array1.CopyTo(tempArray1, 0);
            array2.CopyTo(tempArray2, 0);

            dspInput1.Points = tempArray1.Length;
            // Both inputs are flagged complex so the native routines read interleaved pairs.
            dspInput1.Complex = 1;
            dspInput2.Points = tempArray2.Length;
            dspInput2.Complex = 1;

            int retVal = 0;
            int retVal1 = 0;
            int retVal2 = 0;
            int retVal3 = 0;

            // For example, 4 and 2 points give 5 lags.
            int crossCorrelateLength = dspInput1.Points + dspInput2.Points - 1;


            fixed (Complex* ptr1 = &tempArray1[0])
            {
                fixed (Complex* ptr2 = &tempArray2[0])
                {
                    // Both Complex buffers are passed as interleaved doubles while pinned.
                    dspInput1.Data = (double*)ptr1;
                    dspInput2.Data = (double*)ptr2;

                    // Pad array1 with 0s
                    retVal = DspApi.dspi_zpad(ref dspInput1, crossCorrelateLength);

                    // Reverse array2
                    retVal1 = DspApi.dspi_rev(ref dspInput2);

                    // Take conjugate of array2
                    retVal2 = DspApi.dspi_conj(ref dspInput2);

                    // Cross Correlate array1 and reversed, conjugated array2
                    retVal3 = DspApi.dspd_fir(ref dspInput1, ref dspInput3, ref dspInput2, null);
                }
            }

            // The input descriptors are released after unpinning, before the error check.
            DspApi.dsp_destroy(ref dspInput1);
            DspApi.dsp_destroy(ref dspInput2);

            // A negative code from any of the four native steps raises DspException.
            if (retVal < 0 || retVal1 < 0 || retVal2 < 0 || retVal3 < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }
            else
            {
                // Convert DspData to Complex
                Complex[] result = new Complex[crossCorrelateLength];
                // The output is interleaved, so point i is read from doubles 2i and 2i + 1.
                for (int i = 0; i < crossCorrelateLength; i++)
                {
                    result[i].Real = dspInput3.Data[i * 2];
                    result[i].Imaginary = dspInput3.Data[i * 2 + 1];
                }

                // The output descriptor is released only after copying.
                DspApi.dsp_destroy(ref dspInput3);
                return result;
            }
        }

        /// <summary>
        /// Cross-correlates two waveforms' Y data with the real-array overload and builds a
        /// Waveform using the earlier start time and the smaller point spacing.
        /// </summary>
        public static Waveform CrossCorrelate(Waveform waveform1, Waveform waveform2)
        {
            if (waveform1 == null)
            {
                throw new ArgumentNullException("waveform1");
            }
            if (waveform1.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "waveform1");
                throw new ArgumentException(message);
            }
            if (waveform2 == null)
            {
                throw new ArgumentNullException("waveform2");
            }
            if (waveform2.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "waveform2");
                throw new ArgumentException(message);
            }

            // Copies of the Y data go to the array overload, so the waveforms are unchanged.
            double[] array1 = new double[waveform1.Length];
            double[] array2 = new double[waveform2.Length];

            double[] waveformData1 = waveform1.GetYData();
            double[] waveformData2 = waveform2.GetYData();

            waveformData1.CopyTo(array1, 0);
            waveformData2.CopyTo(array2, 0);

            // The result has waveform1.Length + waveform2.Length - 1 points.
            double[] doubleResult1 = CrossCorrelate(array1, array2);

            double startTime = Math.Min(waveform1.StartTime, waveform2.StartTime);
            // Takes the smaller spacing, just as Convolve(Waveform, Waveform) does.
            double timeBetweenPoints = Math.Min(waveform1.TimeBetweenPoints, waveform2.TimeBetweenPoints);

            Waveform resultWaveform = new Waveform(doubleResult1, startTime, timeBetweenPoints);
            return resultWaveform;
        }

        #endregion Convolution And Cross-Correlation

        #region FFT Handling

        /// <summary>
        /// A list of valid transform directions
        /// </summary>
        internal enum FFTDirection
        {
            /// <summary>
            /// Forward will transfer a Time-domain signal to a Frequency-domain
            /// signal.
            /// </summary>
            Forward = 0,		// !!!! IMPORTANT; IS USED DIRECTLY BY CASTING!!!!

            /// <summary>
            /// Inverse will transfer a Frequency-domain signal to a Time-domain
            /// signal.
            /// </summary>
            Inverse = 1			// !!!! IMPORTANT; IS USED DIRECTLY BY CASTING!!!!
        };

        /// <summary>
        /// Window Types
        /// </summary>
        internal enum WindowType
        {
            /// <summary>
            /// Rectangular
            /// </summary>
            Rectangular = 0,

            /// <summary>
            /// Uniform
            /// </summary>
            Uniform = 0,

            /// <summary>
            /// Bartlett
            /// </summary>
            Bartlett = 1,

            /// <summary>
            /// Hanning
            /// </summary>
            Hanning = 2,

            /// <summary>
            /// Hamming
            /// </summary>
            Hamming = 3,

            /// <summary>
            /// Blackman
            /// </summary>
            Blackman = 4,

            /// <summary>
            /// FlatTop
            /// </summary>
            FlatTop = 9
        };

        /// <summary>
        /// Forward transform of real data with a unit interval of 1.0; the frequency range it
        /// produces is discarded.
        /// </summary>
        public static Complex[] FFT(double[] array)
        {
            double junk1;
            double junk2;

            //Values for startFrequency and stopFrequency are junk and will be ignored.
            return FFT(array, FFTDirection.Forward, 1.0, out junk1, out junk2);
        }

        /// <summary>
        /// Forward transform of real data that also reports the frequency span: the start is 0 and
        /// the stop is 1 / timeBetweenPoints, so 0.001 s between points gives a stop of 1000.
        /// </summary>
        public static Complex[] FFT(double[] array, double timeBetweenPoints, out double startFrequency, out double stopFrequency)
        {
            return FFT(array, FFTDirection.Forward, timeBetweenPoints, out startFrequency, out stopFrequency);
        }

        /// <summary>
        /// Forward transform of complex data with a unit interval of 1.0; copyArray is true so the
        /// caller's array is not overwritten.
        /// </summary>
        public static Complex[] FFT(Complex[] array)
        {
            double junk1;
            double junk2;

            return FFT(array, FFTDirection.Forward, 1.0, true, out junk1, out junk2);
        }

        /// <summary>
        /// Forward complex transform reporting a span of 0 to 1 / timeBetweenPoints, with the input
        /// copied first.
        /// </summary>
        public static Complex[] FFT(Complex[] array, double timeBetweenPoints, out double startFrequency, out double stopFrequency)
        {
            return FFT(array, FFTDirection.Forward, timeBetweenPoints, true, out startFrequency, out stopFrequency);
        }

        /// <summary>
        /// Turns real data into complex values with zero imaginary parts and passes them to the
        /// complex worker.
        /// </summary>
        private static Complex[] FFT(double[] array, FFTDirection direction, double unitInterval, out double startPoint, out double stopPoint)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            // The empty check must happen here, since the complex worker would otherwise receive a
            // zero-length array built from it.
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }

            int n = array.Length;
            Complex[] complexArray = new Complex[n];

            // Each sample becomes its real part, and the imaginary part is set to zero explicitly.
            for (int i = 0; i < n; i++)
            {
                complexArray[i].Real = array[i];
                complexArray[i].Imaginary = 0;
            }

            // copyArray is false because complexArray is already a private array built above, so a
            // second copy is not needed.
            return FFT(complexArray, direction, unitInterval, false, out startPoint, out stopPoint);
        }


        /// <summary>
        /// Shared worker for every forward and inverse transform here. It pins the data, runs a
        /// native FFT when the length is a power of two and a DFT otherwise, scales the result, and
        /// copies it out of the descriptor as Complex values.
        /// </summary>
        private unsafe static Complex[] FFT(Complex[] array, FFTDirection direction, double unitInterval, bool copyArray, out double startPoint, out double stopPoint)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (array.Length == 0)
            {
                string message = string.Format(ResMgr.GetString("ArgEx_EmptyArray"), "array");
                throw new ArgumentException(message);
            }

            Complex[] tempArray;
            int n = array.Length;

            // When copyArray is true, the transform runs on a private copy so the caller's array
            // stays intact.
            if (copyArray) 
            {
                tempArray = new Complex[n];
                array.CopyTo(tempArray, 0);
            }
            else 
            {
                // When copyArray is false, the caller's array is used directly and may be
                // overwritten; only internal callers that own the array pass false.
                tempArray = array;
            }

            // Delta holds the sample or frequency spacing given by the caller, and the data is
            // always marked complex.
            DspInput dspInput = new DspInput();
            dspInput.Delta = unitInterval;
            dspInput.Points = n;
            dspInput.Complex = 1;

            int retVal = 0;

            // Rounds log2 of the length up, so n = 6 gives 3.
            int index = (int)Math.Ceiling(Math.Log(n, 2));
            // The next power of two at or above n: 6 gives 8, and 8 gives 8.
            int tempVal = (int)Math.Pow(2, index);

            fixed (Complex* ptr = &tempArray[0])
            {
                dspInput.Data = (double*)ptr;

                // Only an exact power of two takes the FFT branch; 8 points use dspi_fft and 6
                // points use dspi_dft. A single point gives 2^0 = 1 and also takes the FFT branch.
                if (n == tempVal)
                {
                    // The direction enum is passed as its integer code, 0 for forward and 1 for
                    // inverse.
                    retVal = DspApi.dspi_fft(ref dspInput, (int)direction);
                }
                else
                {
                    retVal = DspApi.dspi_dft(ref dspInput, (int)direction);
                }
            }
            // A failed transform raises before any scaling is attempted.
            if (retVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }

            // Forward transforms are multiplied by the point count and inverse ones by its
            // reciprocal; with 4 points the factor is 4 forward and 0.25 inverse.
            double scalar = (direction == 0) ? (double)dspInput.Points : (1.0 / (double)dspInput.Points);
            // Scaling runs on the same descriptor after the transform.
            retVal = DspApi.dspi_scale(ref dspInput, scalar);

            if (retVal < 0)
            {
                throw new DspException(ResMgr.GetString("DspEX_InvalidArgument"));
            }

            // The span always starts at zero, whatever the direction.
            startPoint = 0.0;
            // The stop is the reciprocal of the spacing: a time step gives a frequency span, and a
            // frequency step gives a time span.
            stopPoint = 1.0 / unitInterval;

            // The output size is taken from the descriptor's point count as it stands after the
            // native calls.
            Complex[] result = new Complex[dspInput.Points];
            for (int i = 0; i < dspInput.Points; i++)
            {
                // The interleaved output is read in pairs: the real part at 2i and the imaginary
                // part at 2i + 1.
                result[i].Real = dspInput.Data[i * 2];
                result[i].Imaginary = dspInput.Data[i * 2 + 1];
            }

            // The descriptor is released once its values have been copied into managed Complex
            // values.
            DspApi.dsp_destroy(ref dspInput);

            return result;
        }

        /// <summary>
        /// Builds a Spectrum from a waveform: its Y data is transformed forward using
        /// TimeBetweenPoints as the interval, giving a frequency span from 0 to 1 /
        /// TimeBetweenPoints.
        /// </summary>
        public static Spectrum FFT(Waveform waveform)
        {

            double fftStartFrequency;
            double fftStopFrequency;

            // The private real overload only reads the array from GetYData and writes into a new
            // complex array, so the waveform's data is not changed.
            Complex[] result = FFT(waveform.GetYData(), FFTDirection.Forward, waveform.TimeBetweenPoints, out fftStartFrequency, out fftStopFrequency);

            // The Spectrum gets the complex values and the computed start and stop frequencies.
            Spectrum resultSpectrum = new Spectrum(result, fftStartFrequency, fftStopFrequency);

            return resultSpectrum;
        }

        /// <summary>
        /// Inverse transform of real values with a unit interval of 1.0; the time span it produces
        /// is discarded.
        /// </summary>
        public static Complex[] IFFT(double[] array)
        {
            double junk1;
            double junk2;

            //Values for startTime and stopTime are junk and will be ignored.
            return FFT(array, FFTDirection.Inverse, 1.0, out junk1, out junk2);
        }

        /// <summary>
        /// Inverse transform of real values, reporting a time span from 0 to 1 /
        /// bandwidthBetweenPoints; 10 Hz between points gives 0.1 s.
        /// </summary>
        public static Complex[] IFFT(double[] array, double bandwidthBetweenPoints, out double startTime, out double stopTime)
        {
            return FFT(array, FFTDirection.Inverse, bandwidthBetweenPoints, out startTime, out stopTime);
        }

        /// <summary>
        /// Inverse transform of complex data on a copy, so the caller's array is preserved.
        /// </summary>
        public static Complex[] IFFT(Complex[] array)
        {
            double junk1;
            double junk2;

            //Values for startTime and stopTime are junk and will be ignored.
            return FFT(array, FFTDirection.Inverse, 1.0, true, out junk1, out junk2);
        }

        /// <summary>
        /// Inverse complex transform reporting a span from 0 to 1 / bandwidthBetweenPoints.
        /// </summary>
        public static Complex[] IFFT(Complex[] array, double bandwidthBetweenPoints, out double startTime, out double stopTime)
        {
            return FFT(array, FFTDirection.Inverse, bandwidthBetweenPoints, true, out startTime, out stopTime);
        }

        /// <summary>
        /// Turns a Spectrum back into a Waveform: it inverse-transforms the spectrum's complex data
        /// using FrequencyBetweenPoints, keeps only the real parts, and spreads the resulting time
        /// span over the points.
        /// </summary>
        public static Waveform IFFT(Spectrum spectrum)
        {
            double trStart;
            double trStop;

            // The real result has one slot per spectrum point.
            double[] realResult = new double[spectrum.GetYData().Length];

            // The complex IFFT overload copies the spectrum data before transforming, so the
            // spectrum is left unchanged.
            Complex[] compResult = IFFT(spectrum.GetYData(), spectrum.FrequencyBetweenPoints, out trStart, out trStop);

            for (int i = 0; i < compResult.Length; ++i)
            {
                // Only the real part of each inverse value is kept for the waveform.
                realResult[i] = compResult[i].Real;
            }

            // The inverse spans trStart to trStop over its points, as FFT(Waveform) spans 0 to 1/dt.
            Waveform resultWaveform = new Waveform(realResult, trStart, (trStop - trStart) / (realResult.Length - 1));

            // For example, 5 points at 10 Hz give a span of 0 to 0.1 s and a spacing of 0.1 / 4 =
            // 0.025 s. With a single point, the divisor is zero and double division gives positive
            // infinity as the spacing.
            return resultWaveform;
        }

        #endregion FFT Handling
    }
}
