using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Security;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// This class implements the trace shared memory to support the global environment variable and
	/// IVI_TRACE runtime options.
	/// </summary>
	public class SharedMem
	{
		#region Constant Fields declaration

		/// <summary>
		/// This class store all the constants for Win32API function calls.
		/// </summary>
		internal class ShareMemConst
		{
			/// <summary>
			/// Names and values here are shared with other processes and must match theirs exactly.
			/// </summary>
			public ShareMemConst(){}
			
			/// <summary>
			/// name of global shared memory in between all TM components.
			/// </summary>
			public const string GloballySharedName = "Agilent_Shared_Trace_Memory_{924EF5BF-0D81-4b68-8814-362239404D5C}";
		
			/// <summary>
			/// mutex to protect global shared memory access.
			/// </summary>
			public const string GloballySharedMutex = "Agilent_Shared_Trace_Mutex_{924EF5BF-0D81-4b68-8814-362239404D5C}";
			
			/// <summary>
			/// the version of shared memory.
			/// </summary>
			public const int AgilentTraceMemoryVersion = 20020226;
			/// <summary>
			/// The size of dynamic data
			/// </summary>
			public const int ShareMemSize = 412;
			/// <summary>
			/// th eerror code
			/// </summary>
			public const int InvalidHandleValue = -1;

			/// <summary>
			/// Define SharedMemory page option.
			/// </summary>
			public const uint PageReadOnly = 0x02;
			/// <summary>
			/// Define SharedMemory page option.
			/// </summary>
			public const uint PageReadWrite = 0x04;
			/// <summary>
			/// Define SharedMemory page option.
			/// </summary>
			public const uint PageWriteCopy = 0x08;

			/// <summary>
			/// Define SharedMemory file map option.
			/// </summary>
			public const uint FileMapCopy = 0x0001;
			/// <summary>
			/// Define SharedMemory file map option.
			/// </summary>
			public const uint FileMapWrite = 0x0002;
			/// <summary>
			/// Define SharedMemory file map option.
			/// </summary>
			public const uint FileMapRead = 0x0004;

			/// <summary>
			/// Define SharedMemory option.
			/// </summary>
			public const uint StandardRightsRequired = 0x000F0000;
			/// <summary>
			/// Define SharedMemory option.
			/// </summary>
			public const uint SectionMapExecute = 0x0008;
			/// <summary>
			/// Define SharedMemory option.
			/// </summary>
			public const uint SectionExtendSize = 0x0010;
			/// <summary>
			/// Define SharedMemory option.
			/// </summary>
			public const uint FileMapAllAccess = (StandardRightsRequired |
																FileMapRead |
																FileMapWrite |
																FileMapCopy |     
                                                                SectionMapExecute | 
                                                                SectionExtendSize   );

		}

		/// <summary>
		/// the data structure to describe the structure on the shared memory.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=0)]
		internal struct AgilentTraceDynamicData
			{
			/// <summary>
			/// The version number of the shared memory.
			/// </summary>
			public int nVersion;

			/// <summary>
			/// Global trace sate enablement.
			/// </summary>
			public byte globalEnable;
			
			/// <summary>
			/// layer enablement.
			/// </summary>
			public byte newTraceLayersEnabled;

			/// <summary>
			/// parameter data size.
			/// </summary>
			public int maxParamSize;
		}
		#endregion
		
		#region declare structure
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto, Pack=0)]
		internal struct SecurityAttribute
		{
			private UInt16 nLength;
			[MarshalAsAttribute(UnmanagedType.I4)]
			private int lpSecurityDescriptor; 
			private int bInheritHandle;
		}; 

		#endregion

		#region Win32API declaration

		internal sealed class WIN32API
		{
			private WIN32API()
			{}

			[DllImport("kernel32.dll",EntryPoint="CreateFileMapping",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr CreateFileMapping(IntPtr hFile, IntPtr pvoid, 
				uint flProtect, uint dwMaximumSizeHigh, uint dwMaximumSizeLow, string lpName);

			[DllImport("kernel32.dll",EntryPoint="OpenFileMapping",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern int OpenFileMapping(
				uint dwDesiredAccess, int bInheritHandle, string lpName);

			[DllImport("kernel32.dll",EntryPoint="MapViewOfFile",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, uint dwDesiredAccess, 
				                                   uint dwFileOffsetHigh, uint dwFileOffsetLow,
				                                   int dwNumberOfBytesToMap);

			[DllImport("kernel32.dll",EntryPoint="UnmapViewOfFile",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern int UnmapViewOfFile(IntPtr lpBaseAddress);

			[DllImport("kernel32.dll",EntryPoint="FlushViewOfFile",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern int FlushViewOfFile(int lpBaseAddress, 
				                                        int dwNumberOfBytesToFlush);

			[DllImport("kernel32.dll",EntryPoint="CreateMutex",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern int CreateMutex(int lpMutexAttributes, int bInitialOwner, string lpName);

			[DllImport("kernel32.dll",EntryPoint="WaitForSingleObject",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern int WaitForSingleObject(int hHandle, int dwMilliseconds);

			[DllImport("kernel32.dll",EntryPoint="ReleaseMutex",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern int ReleaseMutex(int hMutex);

			[DllImport("kernel32.dll",EntryPoint="OpenMutex",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern int OpenMutex(int dwDesiredAccess, int bInheritHandle, string lpName);

			[DllImport("kernel32.dll",EntryPoint="CopyMemory",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern void CopyMemory(int destination, object source, int length);	

			[DllImport("kernel32.dll",EntryPoint="CloseHandle",CharSet=CharSet.Ansi)]
            [SuppressUnmanagedCodeSecurity]
			internal static extern int CloseHandle(IntPtr hObject);
		}

		#endregion

		/// <summary>
		/// Memory handle.
		/// </summary>
		private static IntPtr m_memHandle = IntPtr.Zero;
		/// <summary>
		/// Memory pointer.
		/// </summary>
		private static IntPtr m_memPointer = IntPtr.Zero;
		/// <summary>
		/// global shared memory mutex.
		/// </summary>
		private static Mutex m_memLock = null;
		private static bool m_locked = false;

		/// <summary>
		/// Throws IOMonitorException when the mapping or its view cannot be obtained, including
		/// when the lock is not gained within four seconds.
		/// </summary>
		public SharedMem()
		{
            m_memLock = new Mutex(false, ShareMemConst.GloballySharedMutex);
			// Wait for ownership
			if (m_memLock != null)
			{
				// Creation runs under the global mutex so processes starting together map the same
				// section in one order.
				if (m_memLock.WaitOne(4000, true))
				{
					m_locked = true;

					// A mapping made by an earlier instance is reused; only its view is mapped
					// again.
					if(m_memHandle == IntPtr.Zero)
					{
						m_memHandle = SharedMem.WIN32API.CreateFileMapping(
							new IntPtr(ShareMemConst.InvalidHandleValue), 
							IntPtr.Zero, 
							ShareMemConst.PageReadWrite, 
							0,
							ShareMemConst.ShareMemSize, 
							ShareMemConst.GloballySharedName);
					}

					if (m_memHandle != IntPtr.Zero)
					{
						// Zero bytes to map means the whole section.
						m_memPointer = SharedMem.WIN32API.MapViewOfFile(m_memHandle, 
							ShareMemConst.FileMapWrite, 0, 0, 0);
					}
				}
			}

			if ( (m_memPointer == IntPtr.Zero) || (m_memHandle == IntPtr.Zero))
			{
				throw new IOMonitorException("Unable to create shared memory. Make sure your operating system is supported.");
			}

			// The lock is dropped after setup; each write takes it again.
			if (m_locked)
			{
				m_memLock.ReleaseMutex();
				m_locked = false;
			}
		}
		
		/// <summary>
		/// The view is unmapped before the handle is closed.
		/// </summary>
		~SharedMem()
		{
			if (m_memPointer != IntPtr.Zero)
			{
				SharedMem.WIN32API.UnmapViewOfFile(m_memPointer);
				m_memPointer = IntPtr.Zero;
			}

			if(m_memHandle != IntPtr.Zero)
			{
				SharedMem.WIN32API.CloseHandle(m_memHandle);
				m_memHandle = IntPtr.Zero;
			}
		}
		
		/// <summary>
		/// Writes the flags, the version and a 1000000 byte parameter limit into the shared header;
		/// readers poll these values. Skips silently if the lock is not gained within four seconds.
		/// </summary>
		public void GloballyEnableTrace(bool globallyenabled, bool newLayerEnabled)
		{
			if (m_memPointer != IntPtr.Zero) 
			{
				// Wait for ownership
				if (m_memLock.WaitOne(4000, true))
				{
					m_locked = true;

					unsafe
					{
						AgilentTraceDynamicData *lpMem = (AgilentTraceDynamicData *) m_memPointer;
					
						byte enabled = globallyenabled ? (byte)1 : (byte)0;
						byte layersenabled = newLayerEnabled ? (byte)1 : (byte)0;

						lpMem->globalEnable = enabled;
						lpMem->newTraceLayersEnabled = layersenabled;
						lpMem->nVersion = ShareMemConst.AgilentTraceMemoryVersion;
						lpMem->maxParamSize = 1000000;
					}
				}

				if (m_locked)
				{
					m_memLock.ReleaseMutex();
					m_locked = false;
				}
			}
		}

		/// <summary>
		/// Clears only the two flags, leaving the version and size limit as they were.
		/// </summary>
		public void GloballyDisableTrace()
		{
			if (m_memPointer != IntPtr.Zero) 
			{
				// Wait for ownership
				if (m_memLock.WaitOne(4000, true))
				{
					m_locked = true;

					unsafe
					{
						AgilentTraceDynamicData *lpMem = (AgilentTraceDynamicData *) m_memPointer;

						lpMem->globalEnable = (byte)0;
						lpMem->newTraceLayersEnabled = (byte)0;
					}
				}

				if (m_locked)
				{
					m_memLock.ReleaseMutex();
					m_locked = false;
				}
			}
		}


		public void EnableLayers(string[] supportedLayers, string[] enabledLayers)
		{

		}
	}
}
