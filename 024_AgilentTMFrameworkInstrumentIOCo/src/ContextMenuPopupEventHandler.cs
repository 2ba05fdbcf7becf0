namespace Agilent.TMFramework.InstrumentIO.Configuration
{
    /// <summary>
    /// Handles the popup of a context menu.
    /// </summary>
    public delegate void ContextMenuPopupEventHandler(object sender, ContextMenuPopupEventArgs e);
}
