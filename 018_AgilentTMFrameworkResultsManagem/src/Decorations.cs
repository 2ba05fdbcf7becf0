namespace Agilent.TMFramework.ResultsManagement
{
	/// <summary>Decorations controlling the default output formatter when the value the field has the indicated type.</summary>
  public class Decorations
	{
    ///<summary>
    ///Metadata indicating how a results field should be presented in a user interface.
    ///</summary>
		public string[] Hints;
	}

	/// <summary>Decorations controlling the default output formatter when the value the field has integer type.</summary>
	public class IntegerDecorations : Decorations
	{
    ///<summary>
    ///Indicates the format the value should be expressed in.
    ///</summary>
		public IntegerFormats IntegerFormat;

    ///<summary>
    ///Gets or sets the decimal point precision that should be used to display an integer result.
    ///</summary>
    ///<value>The default value is 0.</value>
		public int SignificantDigits;
	}

  /// <summary>Decorations controlling the default output formatter when the value the field has floating type.</summary>
  public class FloatDecorations : Decorations
  {
    ///<summary>
    ///Indicates the placement of the decimal point to be applied to the dimensions of the results value.
    ///</summary>
    public SiPrefix Prefix;

    ///<summary>
    ///Indicates the units the value is to be portrayed as being measured or expressed in.
    ///</summary>
    public string Units;
    
    ///<summary>
    ///Gets or sets the decimal point precision that should be used to display a floating point result.
    ///</summary>
    ///<value>The default value is 0.</value>
    public int SignificantDigits;
  }

	/// <summary>Decorations controlling the default output formatter when the value the field has string type.</summary>
	public class StringDecorations : Decorations
	{
    ///<summary>
    ///Indicates the format the string value should be expressed in.
    ///</summary>
		public StringFormats StringFormat;
	}
}
