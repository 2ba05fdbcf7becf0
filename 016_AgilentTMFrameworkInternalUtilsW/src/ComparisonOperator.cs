using System.Windows.Forms;
using System.Xml.Serialization;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
    /// <summary>
    /// This class defines the operators to be used in the interactions with guide results
    /// </summary>
    enum ComparisonOperator
    {
        /// <summary>
        /// Initializes the value to no operator
        /// </summary>
        NoOperation,

        /// <summary>
        /// NotEqual
        /// </summary>
        NotEqual,

        /// <summary>
        /// Less Than
        /// </summary>
        LessThan,

        /// <summary>
        /// Less than or equal to
        /// </summary>
        LessThanEqual,

        /// <summary>
        /// Equal
        /// </summary>
        Equal,

        /// <summary>
        /// Greater than or equal to
        /// </summary>
        GreaterThanEqual,

        /// <summary>
        /// Greater than
        /// </summary>
        GreaterThan
    }
}
