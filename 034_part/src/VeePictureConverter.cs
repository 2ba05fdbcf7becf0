/*
 * Supplies the text a property grid shows for a VeePicture value: the file name without its
 * folder, or an empty string when no file is set.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

using Agilent.VEE.Utils;

	// --------------------------
	//  VeePictureConverter
	// --------------------------
	public class VeePictureConverter : TypeConverter
	{
	  public override bool CanConvertTo(
		ITypeDescriptorContext context,
		Type destinationType)
	  {
	    if (destinationType == typeof(string))
	      return true;
	    return base.CanConvertTo(context, destinationType);
	  }

	  public override object ConvertTo(
		ITypeDescriptorContext context,
		System.Globalization.CultureInfo culture,
		object value,
		Type destinationType)
	  {
	  // The grid shows the picture's file name without its folder.
	  if ((destinationType == typeof(string)) && (value is VeePicture)) {
	    // Example: a FileName of C:\pics\logo.bmp shows as logo.bmp. Any other value goes to the
	    // base converter.
	    string fileName = ((VeePicture)value).FileName;
	    return (fileName == null) ? string.Empty : System.IO.Path.GetFileName(fileName);
	  }
	    return base.ConvertTo(context, culture, value, destinationType);
	  }
	}
