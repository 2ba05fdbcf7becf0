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
	}
