/*
 * Lets a property grid show and accept a point type as a name. ConvertFrom turns a name into a
 * number 0..17 by its position in a fixed list. ConvertTo turns a boxed int back into a name by
 * casting it to VeePointType. The two static methods hold the name tables that both conversions
 * use.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using Agilent.VEE.Utils;

	// --------------------------
	//  VeePointTypeConverter
	// --------------------------
	public class VeePointTypeConverter : TypeConverter
	{
	  public override bool CanConvertFrom(
		ITypeDescriptorContext context,
		Type sourceType)
	  {
	    if (sourceType == typeof(string))
	      return true;
	    return base.CanConvertFrom(context, sourceType);
	  }

	  public override bool CanConvertTo(
		ITypeDescriptorContext context,
		Type destinationType)
	  {
	    if (destinationType == typeof(string))
	      return true;
	    return base.CanConvertTo(context, destinationType);
	  }

	  public override object ConvertFrom(
		ITypeDescriptorContext context,
		CultureInfo culture,
		object value)
	  {
        if (value.GetType() == typeof(string))
        {
            // The parsed value is a plain int, not a VeePointType, which is the form ConvertTo
            // below expects.
            return PointTypeForString((string)value);
        }
        return base.ConvertFrom(context, culture, value);
	  }

	  public override object ConvertTo(
		ITypeDescriptorContext context,
		CultureInfo culture,
		object value,
		Type destinationType)
	  {
	  // Only a boxed int is named here; a boxed VeePointType is not an int and falls through to
	  // the base converter.
	  if ((destinationType == typeof(string)) && (value is int)) {
	    return StringForPointType((VeePointType)(int)value);
	  }
	    return base.ConvertTo(context, culture, value, destinationType);
	  }

	  /// <summary>
	  /// The name PointTypeForString reads back as the same type; a value outside 0..17 gives
	  /// "Point", as unknown names give 0.
	  /// </summary>
	  public static string StringForPointType(VeePointType pointType)
	  {
	    // The shown names differ from the enum member names; for example, Square shows as "Box".
	    // Keep this table and PointTypeForString in step when either one changes.
	    switch (pointType)
	    {
	      case VeePointType.Dot: return "Diamond";
	      case VeePointType.Square: return "Box";
	      case VeePointType.X: return "X";
	      case VeePointType.Plus: return "Plus";
	      case VeePointType.Hash: return "Spike";
	      case VeePointType.Equal: return "Fill";
	      case VeePointType.Triangle: return "Triangle";
	      case VeePointType.Diamond: return "Table";
	      case VeePointType.Bone: return "Star";
	      case VeePointType.Bowtie: return "Octagon";
	      case VeePointType.Up_Arrow: return "UpArrow";
	      case VeePointType.Down_Arrow: return "Splat";
	      case VeePointType.Right_Arrow: return "I";
	      case VeePointType.Left_Arrow: return "Y";
	      case VeePointType.Pentagon: return "Xbox";
	      case VeePointType.Hexagon: return "Z";
	      case VeePointType.Star_Sequences: return "Hourglass";
	    }
	    return "Point";
	  }

	  public static int PointTypeForString(string @string)
	  {
	    // Each test compares the whole string, ignoring case under the current culture, so "xbox"
	    // gives 15 and "X" never matches "Xbox".
	    if (string.Compare(@string, "Point", true) == 0) 
	      return 0;
	    if (string.Compare(@string, "Diamond", true) == 0) 
	      return 1;
	    if (string.Compare(@string, "Box", true) == 0) 
	      return 2;
	    if (string.Compare(@string, "X", true) == 0) 
	      return 3;
	    if (string.Compare(@string, "Plus", true) == 0) 
	      return 4;
	    if (string.Compare(@string, "Spike", true) == 0) 
	      return 5;
	    if (string.Compare(@string, "Fill", true) == 0) 
	      return 6;
	    if (string.Compare(@string, "Triangle", true) == 0) 
	      return 7;
	    if (string.Compare(@string, "Table", true) == 0) 
	      return 8;
	    if (string.Compare(@string, "Star", true) == 0) 
	      return 9;
	    if (string.Compare(@string, "Octagon", true) == 0) 
	      return 10;
	    if (string.Compare(@string, "UpArrow", true) == 0) 
	      return 11;
	    if (string.Compare(@string, "Splat", true) == 0) 
	      return 12;
	    if (string.Compare(@string, "I", true) == 0) 
	      return 13;
	    if (string.Compare(@string, "Y", true) == 0) 
	      return 14;
	    if (string.Compare(@string, "Xbox", true) == 0) 
	      return 15;
	    if (string.Compare(@string, "Z", true) == 0) 
	      return 16;
	    if (string.Compare(@string, "Hourglass", true) == 0) 
	      return 17;
	    // Unknown text is accepted as 0, the same result as "Point", rather than rejected.
	    return 0;
	  }
	}
