using System;

/// <summary>
/// Kind of a type in the host's assembly lists (tagASSEMTYPEINFO.asmTypeKind).
/// </summary>
public enum tagASSEMTYPEKIND
{
	ifKind = 0,
	classKind = 1,
	structKind = 2,
	enumKind = 3
}

/// <summary>
/// One type of an assembly, as the host lists it: a linked list node holding the type's full name
/// and a GCHandle to its Type. On a 32-bit host the fields sit at +0, +4, +8, +12 and +16.
/// </summary>
public unsafe struct tagASSEMTYPEINFO
{
	public tagASSEMTYPEINFO* next;
	public sbyte* name;
	public void* type;
	public tagASSEMTYPEKIND asmTypeKind;
	public void* classInfo;
}

/// <summary>
/// One assembly (or type library) referenced by a host program: a linked list node with its type
/// lists and names. On a 32-bit host it is 80 bytes, laid out as the runtime half reads it.
/// </summary>
public unsafe struct tagASSEMBLYINFO
{
	public tagASSEMBLYINFO* next;
	public tagASSEMTYPEINFO* classes;
	public tagASSEMTYPEINFO* interfaces;
	public tagASSEMTYPEINFO* valueTypes;
	public void* symbolTable;
	public int namespaceCount;
	public int reserved24;
	public int reserved28;
	public int reserved32;
	public int reserved36;
	public sbyte* description;
	public sbyte* name;
	public sbyte* displayName;
	public sbyte* typeLibGuid;
	public sbyte* typeLibPath;
	public sbyte* fileName;
	public sbyte* location;
	public byte isSelected;
	public byte isInGAC;
	public ushort majorVersion;
	public ushort minorVersion;
	public int lcid;
}

/// <summary>
/// Flags of ManagedBrowseInfo.MemberKind; a member carries one kind and may add kStatic and kSub
/// (a member without a value: a method returning void, a write-only property).
/// </summary>
public sealed class MemberKinds
{
	private MemberKinds() {}

	public const int kConstructor = 0x01;
	public const int kStatic = 0x02;
	public const int kMethod = 0x04;
	public const int kSub = 0x08;
	public const int kEvent = 0x10;
	public const int kEnum = 0x20;
	public const int kValueType = 0x40;
	public const int kProperty = 0x80;
}
