using System;
using AgilentCallableVEELib;
using System.Runtime.InteropServices;

namespace Agilent.TMFramework.VeeInterop
{
	/// <summary>
	/// A class that represents a VEE data container. This class can take a VEE data
	/// container that is exposed from VEE in one of two ways:
	/// 
	/// 1) If a VeeDataContainer object is returned from VEE via the ResultsOut
	/// connection of, say, a callable VEE .dll, then the object will be returned to
	/// .NET as an Agilent.TMFramework.VeeInterop.VeeDataContainer object.
	/// 
	/// 2) If a VEE data container is passed as ByRef data to a method invoked
	/// from VEE, then the argument will be exposed to .NET as an 
	/// Agilent.TMFramework.VeeInterop.VeeDataContainer.
	/// </summary>
	public class VeeDataContainer : MarshalByRefObject, IDisposable, ICloneable
	{
		//----------------------------------------------------------------------
		#region Private data

		private VeeLibrary m_library;
		/// <summary>
		/// The COM data container this wrapper owns. It is null before construction finishes and
		/// after Dispose.
		/// </summary>
		private AgilentCallableVEELib.VeeDataContainer m_vdc = null;
		/// <summary>
		/// Once this is set, every public member throws ObjectDisposedException through
		/// VerifyNotDisposed.
		/// </summary>
		private bool m_disposed = false;
		private static System.Diagnostics.TraceSwitch s_traceSwitch =
			new System.Diagnostics.TraceSwitch("Agilent.TMFramework.VeeInterop.VeeDataContainer",
			"Instrumentix T&M Framework Class Library Tracing");

		#endregion // Private data

		//----------------------------------------------------------------------
		#region Constructors and misc. methods

		/// <summary>
		/// Special class instantiation that occurs from within VEE
		/// </summary>
		private VeeDataContainer()
		{
		}

		/// <summary>
		/// Creates a new instance of a VEE data container
		/// </summary>
		internal VeeDataContainer(VeeLibrary library)
			: this(library, null)
		{ 
		}

		/// <summary>
		/// Creates a new instance of a VEE data container on the basis
		/// of another VEE data container; for internal use only.
		/// </summary>
		internal VeeDataContainer(VeeLibrary library,
			AgilentCallableVEELib.VeeDataContainer vdc)
		{
			// Tracing runs only when the switch is set to Info or higher, so the thread lookup and
			// string formatting cost nothing otherwise.
			if (s_traceSwitch.TraceInfo)
			{
				System.Threading.Thread t =
					System.Threading.Thread.CurrentThread;
				System.Diagnostics.Trace.WriteLine(
					string.Format(
					"VeeDataContainer - creating hashcode:{0} on thread hashcode:{1} thread name:\"{2}\"",
					this.GetHashCode(),
					t.GetHashCode(),
					t.Name
					));
			}

			// This check runs before any field is set. A null library therefore fails without
			// creating a COM object.
			if (library == null)
			{
				throw new ArgumentNullException("library");
			}

			m_library = library;
			try
			{
				// With no container passed in, a new empty container is created on the call
				// server. A container that is passed in is adopted, and this wrapper releases it
				// on Dispose.
				if (vdc == null)
				{
					m_vdc = m_library.CallServer.CreateVeeDataContainer();
				}
				else
				{
					m_vdc = vdc;
				}
			}
			catch (COMException noInit)
			{
				// dispose...ignore any problems
				try
				{
					// Marks the half-built object disposed before the exception leaves the
					// constructor. Errors from this cleanup are swallowed so they cannot hide the
					// COM error.
					Dispose();
				}
				catch (Exception)
				{
				}

				// Converts the COM error through the library. A VeeException is thrown in its
				// place; any other result rethrows the original COMException with its stack trace
				// intact.
				Exception e = library.ConvertCOMExceptionToVeeException(noInit);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					// A bare throw keeps the original stack trace, unlike "throw e" above, which
					// starts a new one.
					throw;
				}
			}

			if (s_traceSwitch.TraceInfo)
			{
				System.Threading.Thread t =
					System.Threading.Thread.CurrentThread;
				System.Diagnostics.Trace.WriteLine(
					string.Format(
					"VeeDataContainer - created hashcode:{0} on thread hashcode:{1} thread name:\"{2}\"",
					this.GetHashCode(),
					t.GetHashCode(),
					t.Name
					));
			}
		}

		/// <summary>
		/// Releases the underlying COM object
		/// </summary>
		public virtual void Dispose()
		{
			// Calling Dispose a second time does nothing.
			if (!m_disposed)
			{
				if (s_traceSwitch.TraceInfo)
				{
					System.Threading.Thread t =
						System.Threading.Thread.CurrentThread;
					System.Diagnostics.Trace.WriteLine(
						string.Format(
						"VeeDataContainer hashcode:{0} - disposing on thread hashcode:{1} thread name:\"{2}\"",
						this.GetHashCode(),
						t.GetHashCode(),
						t.Name
						));
				}

				if (m_vdc != null)
				{
					// ReleaseComObject returns the remaining reference count of the runtime
					// wrapper, so this loop drops it to zero. Any other managed reference to the
					// same COM object, including one obtained through VDC, becomes unusable
					// afterwards.
					while (Marshal.IsComObject(m_vdc) && Marshal.ReleaseComObject(m_vdc) > 0)
					{
					}
					m_vdc = null;
				}

				// The library reference is cleared as well, so no member may reach error
				// conversion after disposal. VerifyNotDisposed guards this.
				m_library = null;
				m_disposed = true;

				if (s_traceSwitch.TraceInfo)
				{
					System.Threading.Thread t =
						System.Threading.Thread.CurrentThread;
					System.Diagnostics.Trace.WriteLine(
						string.Format(
						"VeeDataContainer hashcode:{0} - disposing on thread hashcode:{1} thread name:\"{2}\"",
						this.GetHashCode(),
						t.GetHashCode(),
						t.Name
						));
				}
			}
		}

		#endregion // Constructors

		//----------------------------------------------------------------------
		#region Reflectors: DataType, DataShape, NumDims, GetDimSize, 
		// SetDimSize, NumElements, NumCoordDims

		/// <summary>
		/// Gets the data type of the data container.
		/// </summary>
		public VeeDataType DataType
		{
			get
			{
				VerifyNotDisposed();

				try
				{
					// Unlike the other members, this one throws whatever the conversion returns,
					// even when it is not a VeeException.
					return (VeeDataType)m_vdc.DataType;
				}
				catch (COMException noDataType)
				{
					throw m_library.ConvertCOMExceptionToVeeException(noDataType);
				}
			}
		}

		/// <summary>
		/// Gets the shape of the data container.
		/// </summary>
		public VeeDataShape DataShape
		{
			get
			{
				VerifyNotDisposed();

				try
				{
					// Casts the COM enum value straight to the managed enum. The two enums must
					// keep the same numeric values.
					return (VeeDataShape)m_vdc.DataShape;
				}
				catch (COMException noDataShape)
				{
					Exception e = m_library.ConvertCOMExceptionToVeeException(noDataShape);
					if (e is VeeException)
					{
						throw e;
					}
					else
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Gets and sets the number of dimensions the 
		/// data container has. For example, a number
		/// would have 0 dimensions, while a matrix
		/// will have 2. 
		/// </summary>
		public short NumDims
		{
			get
			{
				VerifyNotDisposed();

				try
				{
					return m_vdc.NumDims;
				}
				catch (COMException noNumDims)
				{
					Exception e = m_library.ConvertCOMExceptionToVeeException(noNumDims);
					if (e is VeeException)
					{
						throw e;
					}
					else
					{
						throw;
					}
				}
			}
			set
			{
				VerifyNotDisposed();

				try
				{
					m_vdc.NumDims = value;
				}
				catch (COMException noNumDims)
				{
					Exception e = m_library.ConvertCOMExceptionToVeeException(noNumDims);
					if (e is VeeException)
					{
						throw e;
					}
					else
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Gets the total number of elements in the data object.
		/// </summary>
		public int NumElements
		{
			get
			{
				VerifyNotDisposed();

				try
				{
					return m_vdc.NumElements;
				}
				catch (COMException noNumElements)
				{
					Exception e = m_library.ConvertCOMExceptionToVeeException(noNumElements);
					if (e is VeeException)
					{
						throw e;
					}
					else
					{
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Gets the size of the specified dimension. 
		/// </summary>
		/// <param name="dimension">The dimension from 0 ... NumDims - 1 
		/// to retrieve the size of.</param>
		/// <returns>The size along the specified dimension. A scalar
		/// will return 0 for any dimension</returns>
		public int GetDimSize(int dimension)
		{
			VerifyNotDisposed();

			try
			{
				// Per the summary, a scalar reports 0 for any dimension. An out-of-range dimension
				// is reported by the COM server and surfaces here as a converted exception.
				return m_vdc.get_DimSize(dimension);
			}
			catch (COMException noDimSize)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noDimSize);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Sets the size of the specified dimension.
		/// </summary>
		/// <param name="dimension">The dimension from 0 ... NumDims - 1
		/// to set the size of.</param>
		/// <param name="size">The desired size of the dimension.</param>
		/// <remarks>This method should not be invoked on a scalar
		/// data container.</remarks>
		public void SetDimSize(int dimension, int size)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.set_DimSize(dimension, size);
			}
			catch (COMException noSetDimSize)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noSetDimSize);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets and sets the number of coord dims the 
		/// data container has. This number must be the 
		/// same as NumDims if the data container's DataType
		/// is Coord.
		/// </summary>
		public short NumCoordDims
		{
			get
			{
				VerifyNotDisposed();

				try
				{
					return m_vdc.NumCoordDims;
				}
				catch (COMException noNumCoordDims)
				{
					Exception e = m_library.ConvertCOMExceptionToVeeException(noNumCoordDims);
					if (e is VeeException)
					{
						throw e;
					}
					else
					{
						throw;
					}
				}
			}
			set
			{
				VerifyNotDisposed();

				try
				{
					m_vdc.NumCoordDims = value;
				}
				catch (COMException noNumCoordDims)
				{
					Exception e = m_library.ConvertCOMExceptionToVeeException(noNumCoordDims);
					if (e is VeeException)
					{
						throw e;
					}
					else
					{
						throw;
					}
				}
			}
		}
		#endregion // Reflectors

		//----------------------------------------------------------------------
		#region Creators and Accessors

		/// <summary>
		/// Fills the data container object with a real 1D array of waveform data.
		/// </summary>
		/// <param name="from">The starting value of the independent variable 
		/// (often this is time).</param>
		/// <param name="thru">The ending value of the independent variable.</param>
		/// <param name="mapType">VeeMapType.VectorMapLinear or VeeMapType.VectorMapLog.</param>
		/// <param name="data">Array of data elements.</param>
		public void CreateWaveform(double from, double thru, VeeMapType mapType, double[] data)
		{
			VerifyNotDisposed();

			try
			{
				// The map type is cast by value into the COM enum, so VeeMapType must mirror its
				// numbering.
				m_vdc.CreateWaveform(from, thru, (AgilentCallableVEELib.VeeMapType)mapType, data);
			}
			catch (COMException noCreateWaveform)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noCreateWaveform);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Returns a 1-D waveform variable with its associated spacing information.
		/// </summary>
		/// <param name="from">The starting value of the independent variable.</param>
		/// <param name="thru">The ending value of the independent variable.</param>
		/// <param name="mapType">VeeMapType.VectorMapLinear or VeeMapType.VectorMapLog.</param>
		/// <returns>Array of data elements.</returns>
		public double[] GetWaveform(ref double from, ref double thru, ref VeeMapType mapType)
		{
			VerifyNotDisposed();

			// The ref arguments are passed as boxed VARIANTs. These initial values are only
			// placeholders that the call replaces.
			object retrievedFrom = (double)0;
			object retrievedThru = (double)0;
			object retrievedMapType = (double)0;
			object data = new double[0];

			try
			{
				m_vdc.GetWaveform(ref retrievedFrom, ref retrievedThru, 
					                ref retrievedMapType, ref data);
			}
			catch (COMException noGetWaveform)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noGetWaveform);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			// Unboxing to double succeeds only if the COM call stored boxed doubles. A boxed value
			// of any other type throws InvalidCastException.
			from = (double)retrievedFrom;
			thru = (double)retrievedThru;
			// The map type arrives as a boxed value and is unboxed straight to VeeMapType. This
			// requires the stored type to match the enum's underlying type.
			mapType = (VeeMapType)retrievedMapType;

			return (double[])data;
		}

		/// <summary>
		/// Fills the data container object with a real 2D array of spectrum data.
		/// </summary>
		/// <param name="from">The starting value of the independent variable.</param>
		/// <param name="thru">The ending value of the independent variable.</param>
		/// <param name="mapType">VeeMapType.VectorMapLinear or VeeMapType.VectorMapLog.</param>
		/// <param name="data">2-D array of data elements.</param>
		public void CreateSpectrum(double from, double thru, VeeMapType mapType, double[,] data)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.CreateSpectrum(from, thru, (AgilentCallableVEELib.VeeMapType)mapType, data);
			}
			catch (COMException noCreateSpectrum)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noCreateSpectrum);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Fills the data container object with a complex array of spectrum data.
		/// </summary>
		/// <param name="from">The starting value of the independent variable.</param>
		/// <param name="thru">The ending value of the independent variable.</param>
		/// <param name="mapType">VeeMapType.VectorMapLinear or VeeMapType.VectorMapLog.</param>
		/// <param name="data">Complex array of data elements.</param>
		public void CreateSpectrum(double from, double thru, VeeMapType mapType, Complex[] data)
		{
			VerifyNotDisposed();

			// Null is checked here because GetLength would otherwise throw NullReferenceException
			// before any COM call.
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			int size = data.GetLength(0);
			// The COM side takes spectrum data as an N x 2 array. Column 0 holds the magnitude and
			// column 1 the phase, as in VeeLibrary.ConvertToVeeType. For example, 3 values give a 3 x 2 array.
			double[,] internalData = new double[size, 2];

			for (int i = 0; i < size; i++)
			{
				internalData[i, 0] = data[i].GetMagnitude();
				internalData[i, 1] = data[i].GetPhase();
			}

			try
			{
				m_vdc.CreateSpectrum(from, thru, (AgilentCallableVEELib.VeeMapType)mapType, internalData);
			}
			catch (COMException noCreateSpectrum)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noCreateSpectrum);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Returns a complex 1-D array variable with its associated 
		/// spacing information.
		/// </summary>
		/// <param name="from">The starting value of the independent variable.</param>
		/// <param name="thru">The ending value of the independent variable.</param>
		/// <param name="mapType">VeeMapType.VectorMapLinear or VeeMapType.VectorMapLog.</param>
		/// <returns>Complex array of data elements.</returns>
		public Complex[] GetSpectrum(ref double from, ref double thru, ref VeeMapType mapType)
		{
			VerifyNotDisposed();
			
			object retrievedFrom = (double)0;
			object retrievedThru = (double)0;
			object retrievedMapType = (double)0;
			object data = new double[0, 0];

			try
			{
				m_vdc.GetSpectrum(ref retrievedFrom, ref retrievedThru, ref retrievedMapType, ref data);
			}
			catch (COMException noGetSpectrum)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noGetSpectrum);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			double[,] internalData = (double[,])data;
			// The element count comes from the container, not from the returned array. The
			// returned array must have at least NumElements rows, or the loop throws
			// IndexOutOfRangeException.
			int size = this.NumElements;

			Complex[] returnData = new Complex[size];
			// Rebuilds the Complex values from the N x 2 layout. Row i holds magnitude and phase.
			for (int i = 0; i < size; i++)
			{
				returnData[i] = Complex.FromPolarComplex(internalData[i, 0], internalData[i, 1]);
			}

			from = (double)retrievedFrom;
			thru = (double)retrievedThru;
			mapType = (VeeMapType)retrievedMapType;

			return returnData;
		}

		/// <summary>
		/// Creates a complex scalar data container.
		/// </summary>
		/// <param name="real">The real component of the complex scalar</param>
		/// <param name="imaginary">The imaginary component of the complex scalar.</param>
		public void CreateComplexScalar(double real, double imaginary)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.CreateComplexScalar(real, imaginary);
			}
			catch (COMException notComplexScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(notComplexScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}
		
		/// <summary>
		/// Returns a complex scalar.
		/// </summary>
		/// <returns>Complex data.</returns>
		public Complex GetComplexScalar()
		{
			VerifyNotDisposed();

			// These start as boxed ints. The double unboxing below succeeds only because the COM
			// call is expected to replace them with boxed doubles.
			object real = 0;
			object imaginary = 0;

			try
			{
				m_vdc.GetComplexScalar(ref real, ref imaginary);
			}
			catch (COMException noComplexScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noComplexScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			return new Complex((double)real, (double)imaginary);
		}

		/// <summary>
		/// Sets a complex scalar.
		/// </summary>
		/// <param name="c">Complex scalar value to set (VEE data type must
		/// be Complex or some .NET exception will result).</param>
		public void SetComplexScalar(Complex c)
		{
			// Delegates to the two-double overload, so the disposal check and error conversion
			// happen there.
			SetComplexScalar(c.Real, c.Imaginary);
		}

		/// <summary>
		/// Sets a complex scalar.
		/// </summary>
		/// <param name="real">New real scalar value.</param>
		/// <param name="imaginary">New imaginary scalar value.</param>
		public void SetComplexScalar(double real, double imaginary)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.SetComplexScalar(real, imaginary);
			}
			catch (COMException notComplexScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(notComplexScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Creates a polar complex scalar data container object.
		/// </summary>
		/// <param name="magnitude">Magnitude component of the complex polar number.</param>
		/// <param name="phase">Phase component of the complex polar number.</param>
		public void CreatePolarComplexScalar(double magnitude, double phase)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.CreatePolarComplexScalar(magnitude, phase);
			}
			catch (COMException noPolarComplexScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noPolarComplexScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Returns a polar complex scalar variable.
		/// </summary>
		/// <param name="magnitude">Magnitude component of the complex polar number.</param>
		/// <param name="phase">Phase component of the complex polar number.</param>
		public void GetPolarComplexScalar(ref double magnitude, ref double phase)
		{
			VerifyNotDisposed();

			object outMagnitude = 0;
			object outPhase = 0;
			try
			{
				m_vdc.GetPolarComplexScalar(ref outMagnitude, ref outPhase);
			}
			catch (COMException noGetPolarComplexScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noGetPolarComplexScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			// The outputs are assigned only after the COM call succeeds. On an exception the
			// caller's ref values are left unchanged.
			magnitude = (double)outMagnitude;
			phase = (double)outPhase;
		}

		/// <summary>
		/// Sets a polar complex scalar.
		/// </summary>
		/// <param name="magnitude">Magnitude component of the complex polar number.</param>
		/// <param name="phase">Phase component of the complex polar number.</param>
		public void SetPolarComplexScalar(double magnitude, double phase)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.SetPolarComplexScalar(magnitude, phase);
			}
			catch (COMException noSetPolarComplexScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noSetPolarComplexScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Creates a 2D coord data container.
		/// </summary>
		/// <param name="xval">X-coordinate value.</param>
		/// <param name="yval">Y-coordinate value.</param>
		public void Create2DCoordScalar(double xval, double yval)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.Create2DCoordScalar(xval, yval);
			}
			catch (COMException noCreate2DCoordScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noCreate2DCoordScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets a 2D coord scalar from a data container.
		/// </summary>
		/// <param name="xval">X-coordinate value.</param>
		/// <param name="yval">Y-coordinate value.</param>
		public void Get2DCoordScalar(ref double xval, ref double yval)
		{
			VerifyNotDisposed();

			object outXval = 0;
			object outYval = 0;
			try
			{
				m_vdc.Get2DCoordScalar(ref outXval, ref outYval);
			}
			catch (COMException noGetCoordScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noGetCoordScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			xval = (double)outXval;
			yval = (double)outYval;
		}

		/// <summary>
		/// Sets a 2D coord scalar.
		/// </summary>
		/// <param name="xval">New X-coordinate value.</param>
		/// <param name="yval">New Y-coordinate value.</param>
		public void Set2DCoordScalar(double xval, double yval)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.Set2DCoordScalar(xval, yval);
			}
			catch (COMException noSetCoordScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noSetCoordScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Creates a 3D coord data container.
		/// </summary>
		/// <param name="xval">X-coordinate value.</param>
		/// <param name="yval">Y-coordinate value.</param>
		/// <param name="zval">Z-coordinate value.</param>
		public void Create3DCoordScalar(double xval, double yval, double zval)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.Create3DCoordScalar(xval, yval, zval);
			}
			catch (COMException noCreate3DCoordScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noCreate3DCoordScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets a 3D coord scalar from a data container.
		/// </summary>
		/// <param name="xval">X-coordinate value.</param>
		/// <param name="yval">Y-coordinate value.</param>
		/// <param name="zval">Z-coordinate value.</param>
		public void Get3DCoordScalar(ref double xval, ref double yval, ref double zval)
		{
			VerifyNotDisposed();

			object outXval = 0;
			object outYval = 0; 
			object outZval = 0;
			try
			{
				m_vdc.Get3DCoordScalar(ref outXval, ref outYval, ref outZval);
			}
			catch (COMException noGetCoordScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noGetCoordScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			// The outputs are written only after a successful call, so a failure never leaves the
			// caller with partial coordinates.
			xval = (double)outXval;
			yval = (double)outYval;
			zval = (double)outZval;
		}

		/// <summary>
		/// Sets a 3D coord scalar.
		/// </summary>
		/// <param name="xval">New X-coordinate value.</param>
		/// <param name="yval">New Y-coordinate value.</param>
		/// <param name="zval">New Z-coordinate value.</param>
		public void Set3DCoordScalar(double xval, double yval, double zval)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.Set3DCoordScalar(xval, yval, zval);
			}
			catch (COMException noSetCoordScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noSetCoordScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Creates nD coordinate scalar.
		/// </summary>
		/// <param name="values">Array of double, length must be at least as large
		/// as passed in values.</param>
		public void CreateCoordScalar(double[] values)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.CreateCoordScalar(values);
			}
			catch (COMException noCreateCoordScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noCreateCoordScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets nD coordinate scalar.
		/// </summary>
		/// <param name="values">Array of double, length must be at least as large
		/// as value returned from NumCoordDims</param>
		public void GetCoordScalar(ref double[] values)
		{
			VerifyNotDisposed();

			object outValues = new double[0];
			try
			{
				m_vdc.GetCoordScalar(ref outValues);
			}
			catch (COMException noGetCoordScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noGetCoordScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			// Replaces the caller's array reference with the one returned by COM. The length of
			// any array the caller passed in is not used.
			values = (double[])outValues;
		}

		/// <summary>
		/// Sets nD coordinate scalar.
		/// </summary>
		/// <param name="values">Array of double, length must be at least as large
		/// as the passed in data container's NumCoordDims</param>
		public void SetCoordScalar(double[] values)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.SetCoordScalar(values);
			}
			catch (COMException noSetCoordScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noSetCoordScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}
		
		/// <summary>
		/// Creates an enum scalar data container.
		/// </summary>
		/// <param name="numElements">The number of enumerated
		/// value/symbol pairs this data container can hold.</param>
		public void CreateEnumScalar(short numElements)
		{
			VerifyNotDisposed();

			try
			{
				// Only sets how many pairs the container can hold. Pairs are added afterwards with
				// AddEnumPair.
				m_vdc.CreateEnumScalar(numElements);
			}
			catch (COMException forEnumScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(forEnumScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Adds an enumerated pair value to the data container.
		/// </summary>
		/// <param name="name">Name of the enumerated pair (cannot already exist
		/// in the data container).</param>
		/// <param name="value">Value of the enumerated pair (cannot already exist
		/// in the data container).</param>
		public void AddEnumPair(string name, int value)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.AddEnumPair(name, value);
			}
			catch (COMException forAddEnumPair)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(forAddEnumPair);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Deletes an enumerated pair value from the data container.
		/// </summary>
		/// <param name="name">Name of the enumerated pair to delete.</param>
		public void DeleteEnumPair(string name)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.DeleteEnumPair(name);
			}
			catch (COMException forDeleteEnumPair)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(forDeleteEnumPair);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Deletes an enumerated pair value from the data container.
		/// </summary>
		/// <param name="value">Value of the enumerated pair to delete.</param>
		public void DeleteEnumPair(int value)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.DeleteEnumPair(value);
			}
			catch (COMException forDeleteEnumPair)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(forDeleteEnumPair);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Sets the internal state of the enum scalar
		/// data container.
		/// </summary>
		/// <param name="name">The symbol/name of the value within the enum
		/// to choose.</param>
		public void SetEnumScalar(string name)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.SetEnumScalar(name);
			}
			catch (COMException forSetEnumScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(forSetEnumScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Sets the internal state of the enum scalar
		/// data container.
		/// </summary>
		/// <param name="value">The value of the value within the 
		/// enum to set.</param>
		public void SetEnumScalar(int value)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.SetEnumScalar(value);
			}
			catch (COMException forSetEnumScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(forSetEnumScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets the enumerated symbol name and value of the
		/// internal state of the enum scalar data container.
		/// </summary>
		/// <param name="name">The name of the value within
		/// the enum state.</param>
		/// <param name="value">The value of the value within the enum state.</param>
		/// <remarks>An otherwise unset enum scalar data container
		/// will return the first value/symbol pair starting with index 0.
		/// </remarks>
		public void GetEnumScalar(ref string name, ref int value)
		{
			VerifyNotDisposed();

			// Placeholders for the ref VARIANTs. The string and int casts below require the COM
			// call to store those exact boxed types.
			object outName = (string)String.Empty;
			object outValue = (int)0; 
			try
			{
				m_vdc.GetEnumScalar(ref outName, ref outValue);
			}
			catch (COMException getEnumScalar)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(getEnumScalar);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			name = (string)outName;
			value = (int)outValue;
		}

		/// <summary>
		/// Creates a 1D array of complex numbers.
		/// </summary>
		/// <param name="array">Complex array.</param>
		public void CreateComplex1DArray(Complex[] array)
		{
			VerifyNotDisposed();

			// There is no null check here. A null array throws NullReferenceException at this
			// line, before any COM call.
			int size = array.Length;

			// This uses the same N x 2 real/imaginary layout as CreateSpectrum. For example, two
			// values become a 2 x 2 array.
			double[,] data = new double[size, 2];

			for (int i = 0; i < size; i++)
			{
				data[i, 0] = array[i].Real;
				data[i, 1] = array[i].Imaginary;
			}

			try
			{
				m_vdc.CreateComplex1DArray(data);
			}
			catch (COMException noCreateComplex1DArray)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noCreateComplex1DArray);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets a 1D array of complex numbers.
		/// </summary>
		/// <returns>Complex array.</returns>
		public Complex[] GetComplex1DArray()
		{
			VerifyNotDisposed();

			object data = new double[0, 0];

			try
			{
				m_vdc.GetComplex1DArray(ref data);
			}
			catch (COMException noGetComplex1DArray)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noGetComplex1DArray);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			double[,] internalData = (double[,])data;
			// The row count is taken from NumElements, which is a second COM call. The returned
			// array must have at least that many rows.
			int size = this.NumElements;

			Complex[] returnData = new Complex[size];
			for (int i = 0; i < size; i++)
			{
				returnData[i].Real = internalData[i, 0];
				returnData[i].Imaginary = internalData[i, 1];
			}

			return returnData;
		}

		/// <summary>
		/// Creates a matrix of polar complex numbers.
		/// </summary>
		/// <param name="data">2D complex polar array.</param>
		public void CreatePolarComplex1DArray(double[,] data)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.CreatePolarComplex1DArray(data);
			}
			catch (COMException forComplex1DArray)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(forComplex1DArray);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets a matrix of polar complex numbers.
		/// </summary>
		/// <returns>Complex polar array.</returns>
		public double[,] GetPolarComplex1DArray()
		{
			VerifyNotDisposed();

			object outValue = new double[0, 0];
			try
			{
				m_vdc.GetPolarComplex1DArray(ref outValue);
			}
			catch (COMException forPolarComplex1DArray)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(forPolarComplex1DArray);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			// The polar data is returned exactly as COM provides it, without conversion to
			// Complex, as a double[,].
			return (double[,])outValue;
		}

		/// <summary>
		/// Creates a matrix of 2D coordinate numbers.
		/// </summary>
		/// <param name="values">2D coordinate array.</param>
		public void Create2DCoord1DArray(double[,] values)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.Create2DCoord1DArray(values);
			}
			catch (COMException noCreate2DCoord1DArray)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noCreate2DCoord1DArray);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets a matrix of 2D coordinate numbers.
		/// </summary>
		/// <returns>2D coordinate array.</returns>
		public double[,] Get2DCoord1DArray()
		{
			VerifyNotDisposed();

			object data = new double[0, 0];

			try
			{
				m_vdc.Get2DCoord1DArray(ref data);
			}
			catch (COMException noGet2DCoord1DArray)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noGet2DCoord1DArray);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			return (double[,])data;
		}

		/// <summary>
		/// Creates a matrix of 3D coordinate numbers.
		/// </summary>
		/// <param name="values">3D coordinate array.</param>
		public void Create3DCoord1DArray(double[,] values)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.Create3DCoord1DArray(values);
			}
			catch (COMException noCreate3DCoord1DArray)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noCreate3DCoord1DArray);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets a matrix of 3D coordinate numbers.
		/// </summary>
		/// <returns>3D coordinate array.</returns>
		public double[,] Get3DCoord1DArray()
		{
			VerifyNotDisposed();

			object data = new double[0, 0];

			try
			{
				m_vdc.Get3DCoord1DArray(ref data);
			}
			catch (COMException noGet3DCoord1DArray)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noGet3DCoord1DArray);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			return (double[,])data;
		}

		/// <summary>
		/// Creates a matrix of nD Coordinate numbers.
		/// </summary>
		/// <param name="fieldCount">Number of values in each element of the matrix.</param>
		/// <param name="values">nD matrix of doubles.</param>
		public void CreateCoord1DArray(short fieldCount, double[] values)
		{
			VerifyNotDisposed();

			try
			{
				// The values are flattened: fieldCount doubles per element. For example,
				// fieldCount 3 with 6 values describes 2 coordinates.
				m_vdc.CreateCoord1DArray(fieldCount, values);
			}
			catch (COMException forCreateCoord1DArray)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(forCreateCoord1DArray);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets a matrix of nD Coordinate numbers.
		/// </summary>
		/// <param name="fieldCount">Number of values in each element of the matrix.</param>
		/// <param name="values">nD matrix of doubles.</param>
		public void GetCoord1DArray(ref short fieldCount, ref double[] values)
		{
			VerifyNotDisposed();

			object outFieldCount = 0;
			object outValues = new double[0];
			try
			{
				m_vdc.GetCoord1DArray(ref outFieldCount, ref outValues);
			}
			catch (COMException noGetCoord1DArray)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noGetCoord1DArray);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			// Unboxing to short requires COM to store a boxed short. The initial boxed int is only
			// a placeholder.
			fieldCount = (short)outFieldCount;
			values = (double[])outValues;
		}

		#endregion // Creators and accessors

		//----------------------------------------------------------------------
		#region Array methods: SetArrayLowerBound, 
		// SetArrayUpperBound, SetArrayBounds, 
		// SetArrayMapping, MakeMappingsSame, UnMap

		/// <summary>
		/// Sets the lower bound of the specified array dimension. Note that
		/// the VEE array is unmapped as a result of this method.
		/// </summary>
		/// <param name="dim">The dimension to set the lower bound of.</param>
		/// <param name="lowerBound">The desired lower bound.</param>
		public void SetArrayLowerBound(short dim, double lowerBound)
		{
			VerifyNotDisposed();

			try
			{
				// Per the summary, changing a bound unmaps the dimension. Call SetArrayMapping
				// again after setting bounds if mapping is needed.
				m_vdc.AtArrayDimPutLowerLimit(dim, lowerBound);
			}
			catch (COMException noSetLowerBound)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noSetLowerBound);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Sets the upper bound of the specified array dimension. Note that
		/// the VEE array is unmapped as a result of this method.
		/// </summary>
		/// <param name="dim">The dimension to set the upper bound of.</param>
		/// <param name="upperBound">The desired upper bound.</param>
		public void SetArrayUpperBound(short dim, double upperBound)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.AtArrayDimPutUpperLimit(dim, upperBound);
			}
			catch (COMException noSetUpperBound)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noSetUpperBound);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}
		
		/// <summary>
		/// Sets the bounds of the specified array dimension. Note that
		/// the VEE array is unmapped as a result of this method.
		/// </summary>
		/// <param name="dim">The dimension to set the range of.</param>
		/// <param name="lowerBound">The lower bound to set.</param>
		/// <param name="upperBound">The upper bound to set.</param>
		public void SetArrayBounds(short dim, double lowerBound, double upperBound)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.AtArrayDimPutRange(dim, lowerBound, upperBound);
			}
			catch (COMException noSetRange)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noSetRange);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		///(Un)maps an array dimension. Note that (unmapping) and mapping have 
		/// some restrictions -- see the VEE documentation. Generally, a vector 
		/// must have non-zero bounds before it can be mapped.
		/// </summary>
		/// <param name="dim">The dimension to set the mapping of.</param>
		/// <param name="mapType">The mapping to use. Pass in VeeMapType.VectorMapNone
		/// to unmap an already mapped dimension.</param>
		public void SetArrayMapping(short dim, VeeMapType mapType)
		{
			VerifyNotDisposed();

			try
			{
				// VectorMapNone unmaps. Per the summary, the dimension generally needs non-zero
				// bounds before it can be mapped.
				m_vdc.AtArrayDimPutMapping(dim, (AgilentCallableVEELib.VeeMapType)mapType);
			}
			catch (COMException noSetMapping)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noSetMapping);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Makes the mappings of this data container the same as the one passed
		/// in as an argument.
		/// </summary>
		/// <param name="sourceVeeDataContainer">The data container to copy 
		/// the mapping from. It must have the same data type and 
		/// dimensions as the data container being modified or the method
		/// will throw an exception.</param>
		public void MakeMappingsSame(VeeDataContainer sourceVeeDataContainer)
		{
			VerifyNotDisposed();

			try
			{
				// The source's VDC property throws ObjectDisposedException if the source was
				// disposed. A null source throws NullReferenceException, which is not converted.
				m_vdc.MakeMappingsSame(sourceVeeDataContainer.VDC);
			}
			catch (COMException noMakeMappingsSame)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noMakeMappingsSame);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Removes the mapping of an array.
		/// </summary>
		public void UnMap()
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.UnMap();
			}
			catch (COMException noUnMap)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noUnMap);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}
		#endregion // Array methods

		//----------------------------------------------------------------------
		#region String methods
		/// <summary>
		/// Gets the data container string.
		/// </summary>
		/// <returns>A .NET string representation of the VEE data container.</returns>
		public string WriteContainer()
		{
			VerifyNotDisposed();

			try
			{
				// The text form produced here can be fed back through ReadContainer to rebuild the
				// container.
				return m_vdc.WriteContainer();
			}
			catch (COMException noWriteContainer)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noWriteContainer);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Sets the data container string
		/// </summary>
		/// <param name="s">A .net string to be re-interpreted as a VEE data container
		/// string.</param>
		public void ReadContainer(string s)
		{
			VerifyNotDisposed();

			try
			{
				m_vdc.ReadContainer(s);
			}
			catch (COMException noReadContainer)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noReadContainer);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}
		}
		#endregion // String methods

		//----------------------------------------------------------------------
		#region ICloneable methods

		/// <summary>
		/// Makes a copy of the current data container.
		/// </summary>
		/// <returns>An object that is a copy of the current instance.</returns>
		public object Clone()
		{
			VerifyNotDisposed();

			AgilentCallableVEELib.VeeDataContainer newVDC = null;

			try
			{
				// If Copy fails, no wrapper is created and nothing needs releasing.
				newVDC = m_vdc.Copy();
			}
			catch (COMException noClone)
			{
				Exception e = m_library.ConvertCOMExceptionToVeeException(noClone);
				if (e is VeeException)
				{
					throw e;
				}
				else
				{
					throw;
				}
			}

			// The clone gets its own wrapper around the object returned by Copy. It shares the
			// library, and disposing it releases only its own COM object.
			return new VeeDataContainer(m_library, newVDC);
		}
		#endregion // ICloneable methods

		//----------------------------------------------------------------------
		#region Misc. methods

		/// <summary>
		/// Internal access to the VEE data container.
		/// </summary>
		internal AgilentCallableVEELib.VeeDataContainer VDC
		{
			get
			{
				VerifyNotDisposed();
				// Callers must not release this object or keep it beyond this wrapper's lifetime,
				// because Dispose drops every reference the runtime wrapper holds.
				return m_vdc;
			}
		}

		/// <summary>
		/// Called first in every public member so that a disposed instance never touches the null
		/// m_vdc or m_library.
		/// </summary>
		private void VerifyNotDisposed()
		{
			if (m_disposed)
			{
				throw new ObjectDisposedException(this.GetType().ToString());
			}
		}
		#endregion // Misc. methods
	}
}
