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
        // value must be non-null, because GetType on null throws.
        if (value.GetType() == typeof(string))
        {
            return PointTypeForString((string)value);
        }
        return base.ConvertFrom(context, culture, value);
	  }

	  /// <summary>
	  /// Matching ignores case and the whole string must match, so "X" does not catch "Xbox".
	  /// Unknown or null input gives 0, the same as "Point".
	  /// </summary>
	  public static int PointTypeForString(string @string)
	  {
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
	    return 0;
	  }
	}
