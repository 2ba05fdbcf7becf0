/*
 * Lazily builds one shared dictionary that nests the table viewer's and the control viewer's
 * initial settings under fixed keys, and returns that same instance on every later read.
 */
using Agilent.TMFramework;
using Agilent.TMFramework.DataVisualization;

namespace Agilent.TMFramework.ResultsVisualization
{
	internal sealed class Config 
	{
		#region Static data

		/// <summary>
		/// Stays null until the first read of InitialConfigurationSettings.
		/// </summary>
		static System.Collections.Specialized.HybridDictionary resultsVisualizationSettings = null;

		#endregion //Static data

        internal static System.Collections.IDictionary InitialConfigurationSettings
        {
            get
            {
                if(resultsVisualizationSettings == null)
                {
                    resultsVisualizationSettings = new System.Collections.Specialized.HybridDictionary();

                    // Each viewer's settings are read only once, when the dictionary is first
                    // built.
                    resultsVisualizationSettings.Add("resultsTableViewer", ResultsTableViewer.InitialConfigurationSettings );
                    resultsVisualizationSettings.Add("resultsControlViewer", ResultsControlViewer.InitialConfigurationSettings );
                }
                return resultsVisualizationSettings;
            }
        }
    }
}
