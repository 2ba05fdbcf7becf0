/*
 * Declares the sender-plus-arguments handler signature for events carrying ColumnSortedEventArgs.
 */
namespace Agilent.TMFramework.ResultsVisualization
{
	internal delegate void ColumnSortedEventHandler(object sender, ColumnSortedEventArgs e);
}
