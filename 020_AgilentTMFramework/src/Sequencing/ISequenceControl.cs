using System.Collections;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Utility;


namespace Agilent.TMFramework.Sequencing
{
    /// <summary>
    /// ISequenceControl<br/>
    /// This interface is implemented by all scripts that may be used to specify the control flow of execution of test items.<br/>
    /// <br/>
    /// The basic capability of a sequence control is to run a set of <i>test items</i> in some order. A data model enables management of a set of test items to run, including item selection.
    /// In addition, the execution of sequence control is itself a test item, which may be used by other sequence controls. For example, it is possible for the system to run a tree of sequences.<br/>
    /// </summary>
    public interface ISequenceControl : ITmExecutable
    {
        /// <summary>
        /// Item lists keyed by sequence name, each a collection of sequence items.
        /// </summary>
        SortedList Sequences
        {
            get;
        }

        string CurrentSequenceName
        {
            get;
        }

        SequenceItem CurrentSequenceItem
        {
            get;
        }

        // Selects all items of a sequence for execution
        void SelectAll(string sequenceName);

        // Selects all items for execution
        void SelectAll();

        // Unselects all items of a sequence from execution
        void UnselectAll(string sequenceName);

        // Unselects all items from execution
        void UnselectAll();

        /// <summary>
        /// Read and cleared by the item that runs this control, so a request lasts for one run.
        /// </summary>
        StepKind StepRequested
        {
            get;
            set;
        }

        /// <summary>
        /// This receives test item state change events for items of the sequences of the Flow.
        /// </summary>
        event TmExecutableChildStateChangeEventHandler ChildStateChanged;
    }
}
