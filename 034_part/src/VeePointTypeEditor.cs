/*
 * Provides the property-grid editor for point-type values, built on PointTypeControl. GetEditStyle
 * asks for a drop-down, EditValue opens the marker list at the current value and returns the
 * chosen row index, and PaintValue draws the value's marker in the grid's preview box with the
 * shared DrawPoint routine, using a window-text pen created on first use.
 */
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

    public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
        return UITypeEditorEditStyle.DropDown;
    }

    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
    {
        return true;
    }

    /// <summary>
    /// Drops down the marker list at the current type; a chosen row is the new type.
    /// </summary>
    public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
    {
        System.Windows.Forms.Design.IWindowsFormsEditorService editorService =
            (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
        // With no editor service from the provider, the value is returned unchanged.
        if (editorService != null)
        {
            // The value must unbox as an int, since it becomes the list's starting row.
            PointTypeControl pointTypeControl = new PointTypeControl((int)value);
            editorService.DropDownControl(pointTypeControl);
            // DropDownControl returns when the drop-down closes; an index of -1 means no row is
            // selected, so the old value is kept.
            if (pointTypeControl.SelectedIndex >= 0)
            {
                value = pointTypeControl.SelectedIndex;
            }
        }
        return value;
    }

    public override void PaintValue(PaintValueEventArgs e)
    {
        if (m_foreColorPen == null)
        {
            m_foreColorPen = new Pen(SystemColors.WindowText);
        }
        PointTypeControl.DrawPoint((int)e.Value, e.Graphics, m_foreColorPen, e.Bounds);
    }



	#endregion


}
