using System;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
	/// <summary>
	/// Pointer (P) and array (A) members share a C form but are checked separately; only ViPSession
	/// is tied to init functions.
	/// </summary>
	public enum VppParameterType
	{
		/// Uninitialized value, to flag for structural problems
		Uninitialized = 0,

		//////// Basic C types (raw and pointers)
		/// "char" (e.g. ANSIString or "char *")
		Char,
		/// "short"
		ViBoolean,
		/// "short *"
		ViPBoolean,
		/// "short *"
		ViABoolean,
		/// "short"
		ViInt16,
		/// "short *"
		ViPInt16,
		/// "short *"
		ViAInt16,
		/// "long"
		ViInt32,
		/// "long *"
		ViPInt32,
		/// "long *"
		ViAInt32,
		/// "float"
		ViReal32,
		/// "float *"
		ViPReal32,
		/// "float *"
		ViAReal32,
		/// "double"
		ViReal64,
		/// "double *"
		ViPReal64,
		/// "double *"
		ViAReal64,
		/// "char *"
		ViString,
		/// "unsigned char *"
		ViPString,
		/// "unsigned char *"
		ViAChar,
		
		//////// National Instruments VXIplug&play signature-specific types
		ViSession,
		ViPSession,
		ViASession,
		ViStatus,
		ViConstString,
		ViEnum,
		/// "ViRsrc": a VISA resource name, passed in as a string
		ViRsrc,
		/// "ViAttr": an IVI attribute ID, an Int32
		ViAttr
	}

	public enum VppFpNodeType
	{
		FuntreeRoot = 0,
		FuntreeClass,
		FunctionPanelWindow,
		FuntreePlaceholder
	}

	/// <summary>
	/// Starts at 1, so default(VppFpCtrlType) is 0 and matches no member.
	/// </summary>
	public enum VppFpCtrlType
	{
		FpCtrlTypeInput = 1,
		FpCtrlTypeOutput,
		FpCtrlTypeRing,
		FpCtrlTypeBinary,
		FpCtrlTypeSlide,
		FpCtrlTypeReturnValue,
		FpCtrlTypeGlobal,
		FpCtrlTypeMessage,
		FpCtrlTypeIntegerVal,	// enumerated control with multiple integer values but not one of the categories above (e.g. resistance values)
		FpCtrlTypeRealVal
	}

	public enum VppFpNumericDisplayFormat
	{
		FpNumberFormatDecimal = 0,
		FpNumberFormatHex,
		FpNumberFormatOctal,
		FpNumberFormatAscii,
		FpNumberFormatScientific,
		FpNumberFormatFloating,
		FpNumberFormatNone
	}

	/// <summary>
	/// Uninitialized is 0, so a new value reads as unassigned until set.
	/// </summary>
	public enum VppDefineValueType 
	{
		/// Type has not yet been assigned
		Uninitialized = 0,
		/// Not a char *, but something not intelligible, like 
		/// "(ViConst ViActiveEvent *)0x0000ffff"
		StringType,
		/// e.g. "#define VI_TRUE 1.0"
		Double,
		/// e.g. "#define VI_TRUE 1.0"
		Float,
		/// e.g. "#define VI_TRUE 1"
		Int32,
		/// e.g. "#define VI_TRUE 1"
		Int16
	}

	/// <summary>
	/// Vxipnp is 0 and therefore the default; IviC adds extra reserved names in VppTranslator.
	/// </summary>
	public enum VppDriverType
	{
		Vxipnp,
		IviC
	}

}
