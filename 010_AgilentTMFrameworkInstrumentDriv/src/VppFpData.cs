namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
	/// <summary>
	/// This class contains the definition of the VisaPlug & Play data file format.  It has
	/// not been converted to C# style .NET objects, but is identical to the C declarations
	/// used in the IVI Compliance Package v1.6.
	/// </summary>
	#region constant definitions

	public sealed class VppFpData
	{
		private VppFpData(){}

		//  Constant Declarations
		public static readonly int FpFileMagicNumber = 1946026426;

		/// <summary>
		/// Revision pairs tell the two function tree formats apart; several length limits below
		/// differ between revision 4 and revision 5.
		/// </summary>
		public static readonly int FpFunctionTreeMajorRev5 = 5;
		public static readonly int FpFunctionTreeMinorRev5 = 1;

		public static readonly int FpFunctionTreeMajorRev4 = 4;
		public static readonly int FpFunctionTreeMinorRev4 = 1;

		public static readonly int MaxFunctionTreeLevel = 4;

		/// <summary>
		/// Each length limit counts characters only; any terminating zero is not counted.
		/// </summary>
		public static readonly int MaxInstrumentPrefixLength4 = 8;
		public static readonly int MaxInstrumentPrefixLength5 = 31;

		public static readonly int MaxFunctionTreeNameLength = 40;
		public static readonly int MaxNodeNameLength4 = 31;
		public static readonly int MaxNodeNameLength5 = 79;
		public static readonly int MaxFunctionNameLength4 = 31;
		public static readonly int MaxFunctionNameLength5 = 79;
		public static readonly int MaxControlLabelLength = 31;
		public static readonly int MaxQualifierLength = 55;
					
		
	}

	#endregion constant definitions

	#region abstract control classes

	/// <summary>
	/// Base of every panel control. ControlType tells which subclass applies, and ParameterPosition
	/// ties the control to a function parameter.
	/// </summary>
	public abstract class VppFpControl
	{
		public string HelpText;
		public short XPos;
		public short YPos;
		/// <summary>
		/// Zero-based or one-based position is not fixed here; callers that order parameters must
		/// agree on it.
		/// </summary>
		public short ParameterPosition;
		public VppParameterType DataType;
		public short ControlWidth;
		public string Label;
		public VppFpCtrlType ControlType;
	}

	// message control class
	public class VppFpMessageControl : VppFpControl
	{
		public string MessageText;
	}

	#endregion abstract control classes

	#region user panel input, output, & return controls

	public class VppFpInputControl : VppFpControl
	{

		public string DefaultTextEntry;
	}

	public class VppFpOutputControl : VppFpControl
	{
		public VppFpNumericDisplayFormat DisplayFormat;
		public string DefaultTextEntry;
	}

	/// <summary>
	/// A return control keeps the output control's fields because it also shows a value the
	/// function produced.
	/// </summary>
	public class VppFpReturnControl : VppFpOutputControl
	{
	}

	#endregion user panel input, output, & return controls

	#region user panel global and specialty controls

	public class VppFpGlobalControl : VppFpControl
	{
	}

	#endregion user panel global and specialty controls

	#region user panel binary, ring, and slide controls

	// binary control definition
	public class VppFpBinaryControl : VppFpControl
	{
		public byte DefaultValue;
		public string OnLabel;
		public string OffLabel;
		public string OnValue;
		public string OffValue;
	}

	// ring control class
	public class VppFpRingControl : VppFpControl
	{
		/// <summary>
		/// Index into Labels and Values, which are parallel arrays of NumPairs entries each.
		/// </summary>
		public int DefaultValueIndex;
		/// <summary>
		/// NumPairs is stored apart from the arrays, so it can disagree with Labels.Length; code
		/// that reads or writes pairs must keep the two equal.
		/// </summary>
		public int NumPairs;
		public string[] Labels;
		public string[] Values;
	}

	// slide control class
	public class VppFpSlideControl : VppFpControl
	{
		public int DefaultValueIndex;
		public int NumPairs;
		public string[] Labels;
		public string[] Values;
	}

	#endregion user panel binary, ring, and slide controls

	#region user panel value controls

	// integer value control definition
	public class VppFpIntegerValueControl : VppFpControl
	{
		public int Increment;
		public int MaxValue;
		public int MinValue;
		public int DefaultValue;
		public VppFpNumericDisplayFormat DisplayFormat;
	}

	// real value control definition
	public class VppFpRealValueControl : VppFpControl
	{
		public double Increment;
		public double MaxValue;
		public double MinValue;
		public double DefaultValue;
		public VppFpNumericDisplayFormat DisplayFormat;
		/// <summary>
		/// Number of digits shown after the decimal point, held in one byte so the range is 0 to
		/// 255.
		/// </summary>
		public byte Precision;
	}

	#endregion user panel value controls

	#region function tree header and function tree nodes

	// Function Tree header class definition
	public class VppFpFunctionTreeHeader
	{
		/// <summary>
		/// NumNodes is the count kept with the file; TreeNodes should have that many entries.
		/// </summary>
		public int NumNodes;
		public VppFpTreeNode[] TreeNodes;
		public string Prefix;
		public string Name;
		public string Qualifier;
	}

	#endregion function tree header and function tree nodes

	#region function tree nodes

	// function tree node definition
	public abstract class VppFpTreeNode
	{
		public VppFpNodeType NodeType;
		/// <summary>
		/// Depth of the node in the tree, bounded by VppFpData.MaxFunctionTreeLevel.
		/// </summary>
		public byte TreeLevel;
		public string NodeName;
	}

	// node class for individual functions
	public class VppFpTreeNodeRoot : VppFpTreeNode
	{
		public string HelpText;
	}

	// node class for individual functions
	public class VppFpTreeNodeClass : VppFpTreeNode
	{
		public string HelpText;
	}

	// node class for individual functions
	public class VppFpTreeNodePlaceHolder : VppFpTreeNode
	{
	}

	// node class for function panels
	public class VppFpTreeNodePanel : VppFpTreeNode
	{
		public string HelpText;
		/// <summary>
		/// Held as a short, matching the file's two-byte count, while Controls is a plain array;
		/// keep both in step.
		/// </summary>
		public short NumControls;
		public VppFpControl[] Controls;
		/// <summary>
		/// Panel geometry is int here but control positions are short.
		/// </summary>
		public int XPos;
		public int YPos;
		public int Height;
		public int Width;
		public bool Disabled;
		public bool HasScrollBars;
		public string FunctioName;  // This should actually be a VppFunction (object), but this is how this file is set up...
		public string Qualifier;
		public Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils.VppFunction VppFunction;

		// This is specific to VISA .NET -- not in original spec.
		public bool IncludeInTarget = true;
	}

	#endregion function tree nodes

	#region auto-load parameter list definition

	// Containter class for auto-load parameter list
	public class VppFpAutoLoadList
	{
		/// <summary>
		/// Count of entries in AutoLoadListNames, stored apart from the array.
		/// </summary>
		public int NumNames;
		public string[] AutoLoadListNames;
	}
	#endregion auto-4load parameter list definition
}
