/*
 * Declares the sender-plus-arguments handler signature for events carrying
 * ExpandButtonPaintEventArgs.
 */
namespace Agilent.TMFramework.ResultsVisualization
{
	internal delegate void PaintExpandButtonEventHandler(object sender, ExpandButtonPaintEventArgs e);
}
