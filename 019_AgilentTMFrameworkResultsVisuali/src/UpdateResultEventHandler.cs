/*
 * Declares the public sender-plus-arguments handler signature for events carrying
 * UpdateResultEventArgs.
 */
namespace Agilent.TMFramework.ResultsVisualization
{
	public delegate void UpdateResultEventHandler(object sender, UpdateResultEventArgs e);
}
