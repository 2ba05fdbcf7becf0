/*
 * An ArrayList whose indexer casts elements to SequenceNode; inherited Add still accepts any
 * object.
 */
using System.Collections;
using System.Windows.Forms;

namespace Agilent.TMFramework.Sequencing.Design
{
    public class SequenceNodes : ArrayList
    {
        public SequenceNodes()
        {
        }

        /// <summary>
        /// Reading an element that is not a SequenceNode throws InvalidCastException.
        /// </summary>
        public new SequenceNode this[int index]
        {
            get { return (SequenceNode)base[index]; }
            set { base[index] = value;}
        }
    }
}
