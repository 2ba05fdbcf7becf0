/*
 * Opens the host's picture dialog from the property grid's ellipsis button. It passes the current
 * file name and help link as ANSI strings in unmanaged memory, and it returns a new VeePicture
 * built from the chosen file and mode plus the old picture's other settings.
 */
using System.Text;				// StringBuilder
using System.Windows.Forms;		// MessageBox
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Design;	// UITypeEditor, and others

using Agilent.VEE.Utils;

	// ---------------------------
	//  VeePictureEditor
	// ---------------------------
	public class VeePictureEditor : UITypeEditor
	{
	  public override UITypeEditorEditStyle GetEditStyle(
	    ITypeDescriptorContext context)
	  {
	    return(UITypeEditorEditStyle.Modal);
	  }

	  /// <summary>
	  /// Shows the host's picture dialog; on OK a new picture with the chosen file and mode is
	  /// returned, on cancel the old one.
	  /// </summary>
	  unsafe public override object EditValue(
		ITypeDescriptorContext context,
		System.IServiceProvider provider,
		object value)
	  {
	    VeePicture picture = (VeePicture)value;
	    // The strings live in unmanaged memory only for the dialog call and are freed as soon as
	    // it returns.
	    System.IntPtr fileName = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(picture.FileName);
	    System.IntPtr helpLinkName = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(picture.HelpLinkName);
	    sbyte *newFileName = null;
	    sbyte newMode = picture.Mode;
	    bool bSuccess = Module.ShowOldVeePictureDialog((sbyte *)fileName.ToPointer(), picture.Mode, picture.AvailableModes,
										(sbyte *)helpLinkName.ToPointer(), picture.DisableFileEditing,
										&newFileName, &newMode, picture.ReadOnly);
	    System.Runtime.InteropServices.Marshal.FreeHGlobal(fileName);
	    System.Runtime.InteropServices.Marshal.FreeHGlobal(helpLinkName);
	    if (bSuccess) {
	      // A null newFileName keeps the old file name; otherwise the returned ANSI text is copied
	      // into a new string.
	      value = new VeePicture(newFileName == null ? picture.FileName : new string(newFileName), newMode,
			picture.AvailableModes, picture.HelpLinkName, picture.DisableFileEditing, picture.ReadOnly);
	    }
	    return(value);
	  }
	}
