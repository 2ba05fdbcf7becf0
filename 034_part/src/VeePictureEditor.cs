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
	  /// <summary>
	  /// Modal means the property grid shows an ellipsis button and calls EditValue, which opens a
	  /// dialog.
	  /// </summary>
	  public override UITypeEditorEditStyle GetEditStyle(
	    ITypeDescriptorContext context)
	  {
	    return(UITypeEditorEditStyle.Modal);
	  }
	}
