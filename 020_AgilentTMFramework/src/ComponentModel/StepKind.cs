namespace Agilent.TMFramework.ComponentModel
{
    /// <summary>
    /// Kind of single step requested when stepping through a sequence.
    /// </summary>
    public enum StepKind
    {
        /// <summary>
        /// None means no step is pending; SequenceItem resets to it after each run.
        /// </summary>
        None = 0,
        Into = 1,
        Over = 2,
        OutOf = 3,
    }
}
