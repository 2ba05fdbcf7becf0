using System;
using System.Runtime.InteropServices;

// The rest of Module: the state and helpers that its entry points use. Node layouts are those of a
// 32-bit host (see Module.cs).
internal partial class Module
{
	// Raised by VeePropertyDescriptor.SetValue while the grid sets a value through the host.
	public static bool s_DebugInCallFromMSPropGrid;

	// Host buffer and values kept with the one Vee2NetWrapper; reset when it is built or destroyed.
	public static unsafe void* wrapperBuffer;
	public static int wrapperValueA;
	public static int wrapperValueC;
	public static int wrapperValueD;

	// WrapLines splits its input at each of these characters ('\n').
	public const uint lineSeparatorCount = 1;

	// One event router for every .NET event sink of the host; each sink holds a handle to it at +0.
	static Vee2NetEvent s_vee2NetEvent;

	/// <summary>Frees what an assembly node owns (type lists, names), leaving the node itself.</summary>
	public static unsafe void freeAssemblyInfoGuts(tagASSEMBLYINFO* pAssemblyInfo)
	{
		if (pAssemblyInfo == null)
		{
			return;
		}
		byte* node = (byte*)pAssemblyInfo;
		for (int offset = 4; offset <= 12; offset += 4)
		{
			tagASSEMTYPEINFO* typeInfo = *(tagASSEMTYPEINFO**)(node + offset);
			while (typeInfo != null)
			{
				tagASSEMTYPEINFO* next = *(tagASSEMTYPEINFO**)typeInfo;
				freeAssemblyTypeInfo(typeInfo);
				typeInfo = next;
			}
			*(void**)(node + offset) = null;
		}
		for (int offset = 40; offset <= 64; offset += 4)
		{
			if (*(void**)(node + offset) != null)
			{
				*(void**)(node + offset) = sc_free(*(void**)(node + offset));
			}
		}
	}

	/// <summary>Frees a GCHandle made by managed code; returns null for the caller to store.</summary>
	public static unsafe void* freeGCHandle(void* handle)
	{
		if (handle != null)
		{
			((GCHandle)new IntPtr(handle)).Free();
		}
		return null;
	}

	/// <summary>A type's class info is a GCHandle to 033's ManagedClassInfo.</summary>
	public static unsafe void freeAssemblyClassInfo(void* classInfo)
	{
		freeGCHandle(classInfo);
	}

	/// <summary>Frees one browse-info node: its name, its member info handle and the node.</summary>
	public static unsafe void freeAssemblyBrowseInfo(tagASSEMBROWSEINFO* pBrowseInfo)
	{
		if (pBrowseInfo == null)
		{
			return;
		}
		if (pBrowseInfo->name != null)
		{
			sc_free(pBrowseInfo->name);
		}
		freeGCHandle(pBrowseInfo->memberInfo);
		sc_free(pBrowseInfo);
	}

	public static unsafe void ReportGetVee2NetError(Exception ex)
	{
		IntPtr message = Marshal.StringToHGlobalAnsi(ex.Message);
		reportCaution((sbyte*)message.ToPointer());
		Marshal.FreeHGlobal(message);
	}

	/// <summary>Frees the wrapper's app base directory and its Vee2Net and reflector handles.</summary>
	public static unsafe void ReleaseVee2NetWrapper(Vee2NetWrapper* wrapper)
	{
		if (wrapper->appBaseDirectory != null)
		{
			wrapper->appBaseDirectory = sc_free(wrapper->appBaseDirectory);
		}
		wrapper->vee2Net = freeGCHandle(wrapper->vee2Net);
		wrapper->reflector = freeGCHandle(wrapper->reflector);
	}

	/// <summary>Sets the wrapper's app base directory to this assembly's folder and returns it.</summary>
	public static unsafe string GetAppBaseDirectory(Vee2NetWrapper* wrapper)
	{
		string directory = System.IO.Path.GetDirectoryName(typeof(Module).Assembly.Location);
		if (wrapper->appBaseDirectory != null)
		{
			sc_free(wrapper->appBaseDirectory);
		}
		wrapper->appBaseDirectory = MarshalAndCopyStringToAnsi(directory);
		return directory;
	}

	/// <summary>Disconnects the sink and frees its router and handler-name handles.</summary>
	public static unsafe void DestroyDotNetEvent(DotNetEvent* eventSink)
	{
		if (*(void**)eventSink != null)
		{
			DisconnectDotNetEvent(eventSink, null);
		}
		*(void**)eventSink = freeGCHandle(*(void**)eventSink);
		*(void**)((byte*)eventSink + 12) = freeGCHandle(*(void**)((byte*)eventSink + 12));
	}

	/// <summary>
	/// Connects the user functions named by AddDotNetEventHandlers to the events of the COM object's
	/// .NET source; the host's view id is the connection id the bridge hands back. 1 on success.
	/// </summary>
	public static unsafe int ConnectDotNetEvent(DotNetEvent* eventSink, void** pComObj)
	{
		void* namesHandle = *(void**)((byte*)eventSink + 12);
		if (namesHandle == null || pComObj == null || *pComObj == null)
		{
			return 0;
		}
		try
		{
			if (s_vee2NetEvent == null)
			{
				s_vee2NetEvent = new Vee2NetEvent(new Managed2Vee(), typeof(Module).Assembly.Location);
			}
			*(IUnknown**)((byte*)eventSink + 20) = (IUnknown*)*pComObj;
			string[] names = (string[])((GCHandle)new IntPtr(namesHandle)).Target;
			int result = s_vee2NetEvent.AddToEvent(new IntPtr(*pComObj), new IntPtr(*(void**)((byte*)eventSink + 8)), names);
			if (result != 0 && *(void**)eventSink == null)
			{
				*(void**)eventSink = ((IntPtr)GCHandle.Alloc(s_vee2NetEvent)).ToPointer();
			}
			return result;
		}
		catch (Exception ex)
		{
			ReportGetVee2NetError(ex);
			return 0;
		}
	}

	/// <summary>Keeps the user function names (prefix_EventName) that ConnectDotNetEvent connects.</summary>
	public static unsafe int AddDotNetEventHandlers(DotNetEvent* eventSink, sbyte* pszName, int nEventHandlers, sbyte** eventHandlerNames)
	{
		string[] names = new string[nEventHandlers];
		for (int i = 0; i < nEventHandlers; i++)
		{
			names[i] = new string(eventHandlerNames[i]);
		}
		freeGCHandle(*(void**)((byte*)eventSink + 12));
		*(void**)((byte*)eventSink + 12) = ((IntPtr)GCHandle.Alloc(names)).ToPointer();
		return 1;
	}
}
