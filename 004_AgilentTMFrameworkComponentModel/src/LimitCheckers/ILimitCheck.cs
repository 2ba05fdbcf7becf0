using System.ComponentModel.Design;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.ComponentModel.LimitCheckers
{
    /// <summary>
    /// Defines the interface for LimitCheckers
    /// </summary>
    public interface ILimitCheck : ITmComponent
    {
        /// <summary>
        /// Performs the limit check using the last result.
        /// </summary>
        void Check();

        /// <summary>
        /// Performs the limit check using the provided result.
        /// </summary>
        /// <param name="result">The result value to compare.</param>
        void Check(object result);

        /// <summary>
        /// Gets the outcome of the last comparison.
        /// </summary>
        Outcome Outcome { get; }
    }
}
