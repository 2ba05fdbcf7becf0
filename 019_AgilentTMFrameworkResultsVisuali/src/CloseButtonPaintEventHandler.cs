/*
 * Declares the sender-plus-arguments handler signature for events carrying
 * CloseButtonPaintEventArgs.
 */
namespace Agilent.TMFramework.ResultsVisualization
{
	internal delegate void PaintCloseButtonEventHandler(object sender, CloseButtonPaintEventArgs e);
}
