namespace Agilent.TMFramework.VeeInterop
{
	using System;
	using System.Collections;
	using System.Runtime;
	using System.Runtime.InteropServices;
	using System.Diagnostics;
	using System.Text;
	using System.Threading;
	using Agilent.TMFramework;
	using System.Reflection;
    using System.IO;
	using AgilentCallableVEELib; // for COM interop
	
	/* Terminal Types used in Program Introspection */
	public enum VeeTerminalType
	{
		DataInput = 0,
		ControlInput = 1,
		DataOutput = 2,
		ErrorOutput = 3
	}

	/* VEE Data Info Types */
	public enum VeeDataType
	{
		Any = 0,
		UInt8 = 18,
		Int16 = 1,
		Int32 = 2,
		Real32 = 3,
		Real64 = 4,
		Complex = 5,
		PComplex = 6,
		Text = 7,
		Nil = 8,
		Coord = 10,
		Enum = 11,
		Record = 12,
		Waveform = 14,
		Spectrum = 15,
		Object = 16
	}

	/* VEE Data Shapes */
	public enum VeeDataShape
	{
		Scalar = 0,
		Array1D = 1, 
		Array2D = 2,
		Array3D = 3,
		Array = 4,
		Any = 5
	}

	/* VEE Data Map Types */
	public enum VeeMapType
	{
		None = 0,
		Linear = 1,
		Log = 2
	}

	/// <summary>
	/// Represents a base class for the interop with VEE data.  Encapsulates a COM API to use
	/// VEE in a DLL.
	/// </summary> 
	public abstract class VeeLibrary
			       : MarshalByRefObject, IDisposable
	{
		
		/* Private data members */
		private CallServer m_callServer;
		private Library m_library;
		private Libraries m_libraries;
		private UserFunctions m_userFunctions;
		private Hashtable m_userFunctionsHashtable;

		/// <summary>
		/// Constructor which takes the path of the .vee program associated with the VeeLibrary.
		/// </summary>
		/// <param name="veeProgramPath">path to the .vee program</param>
		public VeeLibrary(string veeProgramPath)
		{
          	if (s_traceSwitch.TraceInfo)
			{
				Thread currentThread = Thread.CurrentThread;
				Trace.WriteLine(string.Format("VeeLibrary - creating hashcode:{0} ({1}) on thread hashcode:{2} thread name:\"{3}\"",
					                          this.GetHashCode(), veeProgramPath, currentThread.GetHashCode(), currentThread.Name));
			}
			
			try 
			{
				// Every COM object obtained from here on is released by Dispose, in reverse order
				// of acquisition, including when construction fails part way.
				m_callServer = new CallServerClass();
				
				m_libraries = m_callServer.Libraries;

				try 
				{
                    // we can still get a path not found exception even with no path embedded because
                    // it looks at the current executing directory, not the directory where the dll is located (unlike Windows exe)
					m_library = m_libraries.Load(veeProgramPath);
				}
				catch (System.Runtime.InteropServices.COMException ex)
				{
                    // if full path is given, let's just throw the exception here.
                    if (System.IO.Path.IsPathRooted(veeProgramPath))
                    {
                        // A rooted path has nowhere else to be looked for, so the load error goes
                        // up unchanged.
                        throw;
                    }

                    // Only engine-facility errors come back as VeeException; any other HRESULT
                    // yields null here and is rethrown.
                    VeeException veeEx = this.ConvertCOMExceptionToVeeException(ex) as VeeException;

                    // platform error 700 is File Not Found.  we can just ignore that since we didn't find the VEE program in the wrong location
                    if (veeEx == null || veeEx.ErrorNumber != 700)
                    {
                        // Anything other than engine error 700 is a real failure, so only a
                        // missing file falls through to the retry below.
                        throw;
                    }

                    // if the vee program is not rooted, the executing directory will be the directory of the test program.
                    // instead, lets look for the file in the same directory we found the dll
				}

				// couldn't find directly.. let's try again assuming the program is local to the 
				// one where the dll assembly is located.
				if (m_library == null)
				{
                    // Retry against the folder holding this assembly, because a relative path in
                    // Load resolves against the host's working directory, not where the DLL lives.
                    Assembly assembly = this.GetType().Assembly;
                    string assemblyLocation = System.IO.Path.GetDirectoryName(assembly.Location);
                    string absoluteAssemblyPath = System.IO.Path.Combine(assemblyLocation, veeProgramPath);
                    m_library = m_libraries.Load(absoluteAssemblyPath);
				}

                // if the Load method failed, it should have already thrown an exception
				
				m_userFunctions = m_library.UserFunctions;
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				try 
				{
					// Dispose releases whatever was acquired before the failure; it tolerates
					// nulls, so a partly built object is fine.
					Dispose();
				} 
				catch (Exception) { } // eat the exception

				// Engine-facility errors become VeeException; other COM errors are rethrown with
				// their original stack.
				Exception convertedEx = ConvertCOMExceptionToVeeException(ex);
				if (convertedEx is VeeException)
					throw convertedEx;
				else
					throw;
			}
			

			// The cache is created only after a successful load, so the catch path never has
			// entries to release.
			m_userFunctionsHashtable = new Hashtable();

			if (s_traceSwitch.TraceInfo)
			{
				Thread currentThread = Thread.CurrentThread;
				Trace.WriteLine(string.Format("VeeLibrary - created hashcode:{0} on thread hashcode:{1} thread name:\"{2}\"",
					this.GetHashCode(), currentThread.GetHashCode(), currentThread.Name));
			}
		}

		/// <summary>
		/// Safe to call more than once; after the first call every guarded member throws
		/// ObjectDisposedException.
		/// </summary>
		public virtual void Dispose()
		{
			if (!m_disposed)
			{
				if (s_traceSwitch.TraceInfo)
				{
					Thread currentThread = Thread.CurrentThread;
					Trace.WriteLine(string.Format("VeeLibrary hashcode:{0} - disposing on thread hashcode:{1} thread name:\"{2}\"",
						                          this.GetHashCode(), currentThread.GetHashCode(), currentThread.Name));
				}

				if (m_userFunctionsHashtable != null)
				{
					// Cached user functions are released before the collection and library that
					// produced them.
					IDictionaryEnumerator enumerator = m_userFunctionsHashtable.GetEnumerator();
					while (enumerator.MoveNext())
					{
						UserFunction userFunction = (UserFunction)enumerator.Value;
						ReleaseComObjectHelper(userFunction);
					}

					m_userFunctionsHashtable.Clear();
					m_userFunctionsHashtable = null;
				}


				// Release runs child to parent: user functions, library, libraries, then the call
				// server.
				ReleaseComObjectHelper(m_userFunctions);
				ReleaseComObjectHelper(m_library);
				ReleaseComObjectHelper(m_libraries);
				ReleaseComObjectHelper(m_callServer);

				m_userFunctions = null;
				m_library = null;
				m_libraries = null;
				m_callServer = null;

				m_disposed = true;

				if (s_traceSwitch.TraceInfo)
				{
					Thread currentThread = Thread.CurrentThread;
					Trace.WriteLine(string.Format("VeeLibrary hashcode:{0} - disposed on thread hashcode:{1} thread name:\"{2}\"",
						this.GetHashCode(), currentThread.GetHashCode(), currentThread.Name));
				}
			}
		}
		/// <summary>
		/// Property which returns the callserver wrapper object. Associated with this callserver instance
		/// are methods to manipulate this instances vee runtime userinterface window -- examples being width
		/// and height.
		/// </summary>
		public VeeCallServer VeeCallServer
		{
          	get
			{ 
				VerifyNotDisposed();
				// A new wrapper on each call; it holds no COM state of its own and reads through
				// to this library's call server.
				return new VeeCallServer(this);
			}
		}

		/// <summary>
		/// Property which returns the path of the VEE library.
		/// </summary>		
		public string Path
		{
			get
			{
			  VerifyNotDisposed();
			  return m_library.Path;
			}
		}

		/// <summary>
		/// Property which returns the name of the VEE library.
		/// </summary>		
		public string Name
		{
			get
			{
          		VerifyNotDisposed();
		  		return m_library.Name;
			}
		}


		private void VerifyNotDisposed()
		{
			if (m_disposed)
			  throw new ObjectDisposedException(this.GetType().ToString());
		}
		
		private void ReleaseComObjectHelper(object obj)
		{
			// if obj is null, then Marshal.ReleaseComObject
			// would throw ArgumentNullException.  so handle that here.
			if (obj != null)
			{
				// Drops every runtime-callable-wrapper reference, so any other managed holder of
				// the same object loses it too.
				while (Marshal.IsComObject(obj) && Marshal.ReleaseComObject( obj ) > 0) { /* loop around til reaches 0 */ }
			}
		}
		/// <summary>
		/// Returns the underlying COM CallServer object.  The actual type
		/// is AgilentCallableVEELib.CallServer.
		/// </summary>
		internal CallServer CallServer
		{
			get 
			{ 
				VerifyNotDisposed();
				return m_callServer;
			}
		}

		/// <summary>
		/// Returns the underlying COM Library object.  The actual type
		/// is AgilentCallableVEELib.Library.
		/// </summary>
		protected object Library
		{
			get 
			{ 
				VerifyNotDisposed();
				return m_library;
			}
		}

		/// <summary>
		/// Returns the underlying COM UserFunctions object.  The actual type
		/// is AgilentCallableVEELib.UserFunctions.
		/// </summary>
		protected object UserFunctions
		{
			get 
			{ 
				VerifyNotDisposed();
				return m_userFunctions;
			}
		}

		/// <summary>
		/// Returns the underlying Hashtable object which caches the
		/// COM user functions.  The actual type of the user function
		/// objects is AgilentCallableVEELib.UserFunction.  The keys will
		/// be strings of the VEE user function name.
		/// </summary>
		protected Hashtable UserFunctionsHashtable
		{
			get 
			{ 
				VerifyNotDisposed();
				return m_userFunctionsHashtable;
			}
		}

		protected internal Exception ConvertCOMExceptionToVeeException(COMException ex)
		{
			// Bits 16 to 28 of the HRESULT hold the facility code; the engine's errors use
			// facility 4.
			int facility = (ex.ErrorCode & 0x1FFF0000) >> 16;
			// if it is not the Vee facility, don't convert the exception
			if (facility != 4)
			  return ex;

			// Base of the interface-defined range (0x80040200); subtracting it gives the engine's
			// own number, e.g. 0x800404BC gives 700.
			int interfaceBase = -2147220992;
			int errorNumber = ex.ErrorCode - interfaceBase;
			return new VeeException(errorNumber, ex.Message, ex);
		}				

		/// <summary>
		/// Converts the argument to it's underlying VEE native data type.  For most
		/// of the conversions, there is a one to one mapping.  However Complex arrays
		/// in CLR are passed to VEE as (N,2) arrays of real and imaginary parts.
		/// <para></para>
		/// Note the following mappings
		/// CLR data type ---> VEE data type
		/// ==============     =============
		/// Complex        --> Complex 
		/// Complex Array  --> Complex 1D Array built from (N,2) values
		/// Waveform       --> Waveform
		/// Spectrum       --> Spectrum
		/// </summary>
		/// <param name="arg">Value to convert to VDC type</param>
		/// <returns>Value post-conversion</returns>
		protected object ConvertToVeeType(object arg)
		{
			object veeArg = arg;

			// test for Complex arrays and convert them to VEE Complex arrays
			if (arg is System.Array) // Complex[] comes as object, test for System.Array
			{
				Array argArray = arg as Array;

				/* First test for Complex[] */
				if (argArray.GetType().GetElementType() == typeof(Complex) && 
					argArray.Rank == 1)
				{
					Complex [] values = (Complex[])argArray;
					AgilentCallableVEELib.VeeDataContainer veeVeeDataContainer = m_callServer.CreateVeeDataContainer();
					int numComplexElements = values.Length;
					// we special here by taking a 1d- Complex[] and converting it to a
					// 2D- Array of doubles of size numComplexElements by 2
					double[,] veeArray = new double[numComplexElements,2];
					for (int i = 0; i < numComplexElements; i++)
					{
						veeArray[i,0] = values[i].Real;
						veeArray[i,1] = values[i].Imaginary;
					}

					veeVeeDataContainer.CreateComplex1DArray(veeArray);
                    veeArg = veeVeeDataContainer;
				}
			}
			else if (arg is VeeDataContainer)
			{
				VeeDataContainer dataContainer = (VeeDataContainer)arg;
				// Caller-built containers are unwrapped to their engine object.
				veeArg = dataContainer.VDC;
			}
			else if (arg is Complex)
			{
				Complex val = (Complex)arg;
				AgilentCallableVEELib.VeeDataContainer container = m_callServer.CreateVeeDataContainer();
				container.CreateComplexScalar(val.Real, val.Imaginary);
				return container;
			}
			else if (arg is Waveform)
			{
				Waveform wfrm = (Waveform)arg;
                // The engine waveform is given only start and stop times, so a nonzero start is
                // rejected rather than sent.
                if (wfrm.StartTime != 0)
                {
                    throw new UnsupportedValueConversionException(SR.GetString("Ex_WaveformStartTimeMustBeZero"));
                }
                
                double [] yData = (double [])wfrm.GetYData();
				AgilentCallableVEELib.VeeDataContainer container = m_callServer.CreateVeeDataContainer();

                // The engine spreads the samples linearly between start and stop.
                container.CreateWaveform(wfrm.StartTime,
                                         wfrm.StopTime,
					                     AgilentCallableVEELib.VeeMapType.Linear,
                                         yData);
				return container;
			}
			else if (arg is Spectrum)
			{
				Spectrum spec = (Spectrum)arg;
				AgilentCallableVEELib.VeeDataContainer container = m_callServer.CreateVeeDataContainer();
                AgilentCallableVEELib.VeeMapType mapType = AgilentCallableVEELib.VeeMapType.Linear;

                // convert spectrum.map type to Vee map type
                if (spec.GetMapType == MapType.Log)
                {
                    mapType = AgilentCallableVEELib.VeeMapType.Log;
                }

                // convert spectrum data to magnitude,phase
			    Complex [] yData = (Complex [])spec.GetYData();
                double [,] spectrumData = new double[yData.Length,2];
                
                for (int i = 0; i < yData.Length; i++)
                {
                    // The engine expects each spectrum point as magnitude in column 0 and phase in
                    // column 1, not real and imaginary.
                    spectrumData[i,0] = yData[i].GetMagnitude();
                    spectrumData[i,1] = yData[i].GetPhase();
                }

				container.CreateSpectrum(spec.StartFrequency,
                                         spec.StopFrequency,
                                         mapType,
                                         spectrumData);
				return container;
			}

			return veeArg;
		}
		
		/// <summary>
		/// Converts the VEE native data type to the CLR equivalent. For most types
		/// there is one to one mapping.  However some Vee  data types have equivalents
		/// that are suited to being a CLR data type rather than the straight mapping.
		/// <para></para>
		/// Note the following mappings
		/// VEE data type ---------> CLR data type
		/// =============            ==============
		/// Complex 1D Array  -->    Complex[]
		/// Complex           -->    Complex
		/// Waveform          -->    Waveform
		/// Spectrum          -->    Spectrum
		/// Any other Vee data container is returned wrapped in a VeeDataContainer.
		/// </summary>
		/// <param name="arg">Value to convert to CLR type</param>
		/// <returns>Value post-conversion</returns>
		protected object ConvertToClrType(object arg)
		{
			// Values that are not engine containers, such as plain numbers and strings, are
			// returned as they are.
			if (!(arg is AgilentCallableVEELib.VeeDataContainer))
				return arg;

            AgilentCallableVEELib.VeeDataContainer veeDataContainer = (AgilentCallableVEELib.VeeDataContainer)arg;

			if (veeDataContainer.DataType == AgilentCallableVEELib.VeeDataType.Complex)
			{ 
			        if (veeDataContainer.DataShape == AgilentCallableVEELib.VeeDataShape.Scalar)
					{
						object realOut = 0.0;
						object imagOut = 0.0;
						veeDataContainer.GetComplexScalar(ref realOut, ref imagOut);
						return new Complex((double)realOut, (double)imagOut);
					} 
					else if (veeDataContainer.DataShape == AgilentCallableVEELib.VeeDataShape.Array1D) 
					{
						// only Complex 1D Arrays supported -- Generate a CLR  Complex[]
						object outVal = new double[0,0];
						veeDataContainer.GetComplex1DArray(ref outVal);
						double[,] veeArray = (double[,])outVal;
					
						// The element count comes from the container, and each row of the returned
						// (N,2) array is one value.
						int numComplexElements = veeDataContainer.NumElements;

						Complex[] returnArray = new Complex[numComplexElements];

						for (int i = 0; i < numComplexElements; i++)
						{
							returnArray[i].Real = veeArray[i,0];
							returnArray[i].Imaginary = veeArray[i,1];
						}

						return returnArray;
					} else
					  return new VeeDataContainer(this,veeDataContainer);
			} 
			else if (veeDataContainer.DataType == AgilentCallableVEELib.VeeDataType.Waveform)
			{
                // get TM Framework Waveform from Vee Framework waveform            
                object outputStart = 0.0;
                object outputStop = 0.0;
                object mapType = AgilentCallableVEELib.VeeMapType.None;
                object yData = new double[0];

                veeDataContainer.GetWaveform(ref outputStart, ref outputStop, ref mapType, ref yData);
                double [] yDataArray = (double [])yData;
                
                // At least two samples are needed, since the step divides by length minus one.
                if (yDataArray.Length < 2) 
                {
                    string argExceptionString = SR.GetString("Ex_WaveformLengthOneNotSupported");
                    throw new UnsupportedValueConversionException(argExceptionString);
                }
                else
                {
                    // Step between samples, e.g. start 0, stop 1 and 5 samples give 0.25.
                    double xInc = (((double)outputStop) - ((double)outputStart)) / (yDataArray.Length - 1);
                    return new Waveform(yDataArray,(double)outputStart, xInc);
                }
			}
			else if (veeDataContainer.DataType == AgilentCallableVEELib.VeeDataType.Spectrum)
			{
				// get TM Framework Spectrum from Vee Framework Spectrum
                object outputStart = 0.0;
                object outputStop = 0.0;
                object mapType = AgilentCallableVEELib.VeeMapType.None;
                object yData = new double[0,2];

                veeDataContainer.GetSpectrum(ref outputStart, ref outputStop, ref mapType, ref yData);
                double [,] spectrumData = (double [,])yData;
                
                // Spectra with fewer than two points are rejected, the same as waveforms.
                if (spectrumData.GetLength(0) < 2) 
                {
                    string aargExceptionString = SR.GetString("Ex_SpectrumLengthOneNotSupported");
                    throw new UnsupportedValueConversionException(aargExceptionString);
                }
                else
                {
                    Complex [] array = new Complex[spectrumData.GetLength(0)];
                    for (int i = 0; i < array.Length; i++)
                    {
                        // Each row is read back as magnitude and phase, matching the layout
                        // ConvertToVeeType writes.
                        array[i] = Complex.FromPolarComplex(spectrumData[i,0],spectrumData[i,1]);                      
                    }

                    MapType map = MapType.Linear;
                    // Any map type other than Log is treated as Linear.
                    if ((AgilentCallableVEELib.VeeMapType)mapType == AgilentCallableVEELib.VeeMapType.Log)
                    {
                        map = MapType.Log;
                    }

                    return new Spectrum(array,
                                        (double)outputStart,
                                        (double)outputStop,
                        map);
                }	 
			}
		
			// Other data types and shapes, including complex 2D and 3D arrays, stay wrapped so the
			// caller can inspect them.
			return new VeeDataContainer(this, veeDataContainer);
		}

		// fields
		private bool m_disposed = false;

		private static TraceSwitch s_traceSwitch =
			new TraceSwitch("Agilent.TMFramework.VeeInterop.VeeLibrary",
			"Agilent T&M Framework Class Library Tracing");

	}
}
