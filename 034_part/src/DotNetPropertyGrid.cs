/*
 * Wraps a PropertyGrid for a native host view: it keeps the host view and parent pointers passed
 * to its constructor, turns on double buffering, and reports focus gain (with the view pointer),
 * focus loss (with null) and creation of its window handle to Module.
 */
using System;

using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel.Design;

using Agilent.VEE.Utils;

using Microsoft.VisualC;

public class DotNetPropertyGrid : PropertyGrid
{
    unsafe private void* m_parentVeeView;
    unsafe private void* m_parentHandle;

    public unsafe DotNetPropertyGrid(void* parentHandle, void* viewId)
    {
        m_parentVeeView = viewId;
        m_parentHandle = parentHandle;
        SetStyle(ControlStyles.DoubleBuffer, true);
    }

    unsafe protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        Module.notifyFocusSetTo(m_parentVeeView);
    }

    unsafe protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        Module.notifyFocusSetTo(null);
    }

    unsafe protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        // Handle is read only after base.OnHandleCreated, so the native window handle passed along
        // already exists.
        Module.WndHandleCreated(m_parentVeeView, this.Handle.ToPointer());
    }
}
