using System.ComponentModel;
using Microsoft.VisualC;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
using Agilent.VEE.Utils;



public class VeePointTypeEditor : UITypeEditor
{
	#region Fields

	private Pen m_foreColorPen;

	#endregion

	

	#region Methods

    /// <summary>
    /// Editing happens in a drop-down rather than a modal dialog.
    /// </summary>
    public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
        return UITypeEditorEditStyle.DropDown;
    }

    /// <summary>
    /// Returning true makes the property grid call for a painted preview beside the value.
    /// </summary>
    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
    {
        return true;
    }



	#endregion


}
