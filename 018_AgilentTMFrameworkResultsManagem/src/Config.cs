using System.Collections;
using System.Collections.Specialized;

namespace Agilent.TMFramework.ResultsManagement
{
  /// <summary>
  /// Provides the initial configuration settings of the results framework.
  /// </summary>
  internal sealed class Config
  {
    /// <summary>
    /// The initial configuration settings, keyed by section name.
    /// </summary>
    internal static IDictionary InitialConfigurationSettings
    {
      get
      {
        if (settings == null)
        {
          // A HybridDictionary constructed with true does case-insensitive key lookup, so
          // "Results" finds the same section.
          settings = new HybridDictionary(true);
          settings.Add("results", Results.InitialConfigurationSettings);
        }
        return settings;
      }
    }

    private static HybridDictionary settings = null;
  }
}
