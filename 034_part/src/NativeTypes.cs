using System;

// Types of the native VEE host that the runtime's managed half handles only by pointer, or reads
// at fixed offsets of a 32-bit host (see Module.cs). Their layout belongs to the host.

/// <summary>A property of a host object: name, display name, property bits and default.</summary>
public unsafe struct _property
{
	public sbyte* mName;
	public sbyte* mDisplayName;
	public int mPropBits;
	public int mDefault;
	public void* mDefaultValue;
}

/// <summary>A type library the host references (read at +24 … +44 on a 32-bit host).</summary>
public unsafe struct tagTYPELIBINFO
{
	public fixed byte data[48];
}

/// <summary>A browse-info list node of the host; +0 is the next node.</summary>
public unsafe struct tagASSEMBROWSEINFO
{
	public tagASSEMBROWSEINFO* next;
	public sbyte* name;
	public void* memberInfo;
	public int memberKind;
}

/// <summary>The host's holder of the bridge: three pointers (app base, Vee2Net, reflector).</summary>
public unsafe struct Vee2NetWrapper
{
	public void* appBaseDirectory;
	public void* vee2Net;
	public void* reflector;
}

/// <summary>A .NET event sink of the host (32-bit layout: +0 Vee2NetEvent handle … +28 argument types).</summary>
public unsafe struct DotNetEvent
{
	public fixed byte data[32];
}

public unsafe struct tagBmpStruct
{
	public byte* bits;
	public int size;
}

public struct tagVARIANT
{
	public ushort vt;
	public ushort wReserved1;
	public ushort wReserved2;
	public ushort wReserved3;
	public long value;
}

public struct tagGUID
{
	public uint Data1;
	public ushort Data2;
	public ushort Data3;
	public ulong Data4;
}

public struct tagPOINT
{
	public int x;
	public int y;
}

public struct tagRECT
{
	public int left;
	public int top;
	public int right;
	public int bottom;
}

public struct HWND__ { public int unused; }
public struct HKEY__ { public int unused; }
public struct HDC__ { public int unused; }
public struct ITypeLib { public IntPtr vtable; }
public struct IUnknown { public IntPtr vtable; }
public struct _EXCEPTION_RECORD { public uint ExceptionCode; public uint ExceptionFlags; }
public struct _EXCEPTION_POINTERS { public IntPtr ExceptionRecord; public IntPtr ContextRecord; }

/// <summary>Kinds of host property (_property.mPropBits); the values belong to the host.</summary>
public enum propType
{
	propASTRING,
	propBSTRING,
	propCSTRING,
	propAREAL64,
	propABOOLEAN,
	propAINT32,
	propAPROPENUM,
	propAPROPENUM_ITEMCHOICE,
	propALINETYPE,
	propAAREAFILLTYPE,
	propAFONT,
	propBFONT,
	propAVEE2INT32S,
	propAVEE2REAL64S,
	propAVEECOMPLEX,
	propAVEEPCOMPLEX,
	propAVEESIZE,
	propAVEEPOINT,
	propAVEEPROPLIST,
	propAVEEPROPLISTARRAY,
	propAPOINTTYPE,
	propAPICTURE,
	propANUMBERFORMAT,
	propANUMBERFORMATRECORD,
	propAVEEXYSCALES
}

/// <summary>Graph point markers, in PointTypeControl's order (the host's point type values).</summary>
public enum VeePointType
{
	Automatic,
	Dot,
	Square,
	X,
	Plus,
	Hash,
	Equal,
	Triangle,
	Diamond,
	Bone,
	Bowtie,
	Up_Arrow,
	Down_Arrow,
	Right_Arrow,
	Left_Arrow,
	Pentagon,
	Hexagon,
	Star_Sequences
}
