using System;
using System.Data;
using System.Windows.Forms;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// Represents a column containing formatted data read from an XML results database.
    /// </summary>
    /// <remarks>
    /// This type is used by an <see cref="ResultsExtractor"/> implementor
    /// describing an XML results database, linking a conceptual type of data
    /// read from the physical database via XPath with specific formatting
    /// instructions.
    /// </remarks>
    public class ResultsDataColumn : DataColumn
    {
        private const string c_extendedPropertyWidth = "Width";
        private const string c_extendedPropertyAlignment = "Alignment";
        private const string c_extendedPropertyParent = "Parent";
        private const string c_extendedPropertyFormatString = "FormatString";
        private const string c_extendedPropertyFormatInfo = "FormatInfo";

        private ResultsDataColumn m_parent;
        private int m_width;
        private HorizontalAlignment m_alignment;
        private string m_formatString;
        private IFormatProvider m_formatInfo;

        /// <summary>
        /// Constructs a data column read-only data column with a name, caption and
        /// type.
        /// </summary>
        /// <param name="name">The data column name - used for referencing
        /// the column in code.</param>
        /// <param name="caption">How the column should be named when shown (say
        /// in a DataGrid).</param>
        /// <param name="dataType">The type of values contained within the column.</param>
        public ResultsDataColumn(string name, string caption, Type dataType)
            : base(name)
        {
            // Hidden mapping leaves these columns out of the DataSet's XML element and attribute
            // output.
            this.ColumnMapping = MappingType.Hidden;
            this.ReadOnly = true;

            this.Caption = caption;
            this.DataType = dataType;
            // Setting Parent, Width and Format through their properties, rather than the fields,
            // puts the initial values into ExtendedProperties as well.
            this.Parent = null;
            this.Width = 80;
            this.Format = string.Empty;
            // Null leaves the FormatInfo key out of ExtendedProperties.
            this.FormatInfo = null;
        }

        /// <summary>
        /// Constructs a data column read-only data column with a name, caption and
        /// type.
        /// </summary>
        /// <param name="name">The data column name - used for referencing
        /// the column in code.</param>
        /// <param name="caption">How the column should be named when shown (say
        /// in a DataGrid).</param>
        /// <param name="dataType">The type of values contained within the column.</param>
        /// <param name="format">The formatting specification used to stringify the column's values
        /// (e.g. "X" gives a hex string format)</param>
        /// <param name="formatInfo">A IFormat object that affects the value of the format string based
        /// on the thread's current culture (e.g. a French culture object may substitute commas for
        /// periods in a decimal string)</param>
        /// <exception cref="ArgumentNullException">Thrown if format is null.</exception>
        public ResultsDataColumn(string name, string caption, Type dataType, string format, IFormatProvider formatInfo)
            : base(name)
        {
            this.ColumnMapping = MappingType.Hidden;
            this.ReadOnly = true;

            this.Caption = caption;
            this.DataType = dataType;
            this.Parent = null;
            this.Width = 80;
            // Goes through the Format setter, so a null format throws ArgumentNullException.
            this.Format = format;
            this.FormatInfo = formatInfo;
        }

        /// <summary>
        /// Constructs a data column read-only data column with a name, caption,
        /// and a parent data column that provides read data to refer to when
        /// forming the contents of the rows of the parent data table of which
        /// the column is a part.
        /// </summary>
        /// <param name="name">The data column name - used for referencing
        /// the column in code.</param>
        /// <param name="caption">How the column should be named when shown (say
        /// in a DataGrid).</param>
        /// <param name="parent">The column used to seed data when forming the
        /// values of a particular child column.</param>
        public ResultsDataColumn(string name, string caption, ResultsDataColumn parent)
            : base(name)
        {
            this.ColumnMapping = MappingType.Hidden;
            this.Caption = caption;
            this.ReadOnly = true;
            // Child columns always hold ResultField values, whatever type the parent column holds.
            this.DataType = typeof(ResultField);
            this.Parent = parent;

            // Repeats the assignment on the previous line. The end state is the same.
            this.Parent = parent;
            this.Width = 80;
            this.Format = string.Empty;
            this.FormatInfo = null;
        }

        /// <summary>
        /// Gets or sets the parent column to this column.
        /// </summary>
        /// <remarks>
        /// Only a top level Column can have a null Parent: a value of
        /// null on any other column will cause problems.
        /// </remarks>
        public ResultsDataColumn Parent
        {
            get
            {
                return m_parent;
            }

            set
            {
                // A null parent is still stored in ExtendedProperties under its key, unlike a null
                // FormatInfo.
                m_parent = value;

                // Remove does nothing when the key is absent, so this also works on the first
                // assignment from the constructor.
                this.ExtendedProperties.Remove(c_extendedPropertyParent);
                this.ExtendedProperties.Add(c_extendedPropertyParent, m_parent);
            }
        }

        /// <summary>
        /// Gets or sets the desired width in columns of the 80x80 display.
        /// </summary>
        public int Width
        {
            get
            {
                return m_width;
            }

            set
            {
                // No range check is made. Every constructor starts the width at 80.
                m_width = value;

                this.ExtendedProperties.Remove(c_extendedPropertyWidth);
                this.ExtendedProperties.Add(c_extendedPropertyWidth, m_width);
            }
        }

        /// <summary>
        /// Gets or sets the alignment of text in the column.
        /// </summary>
        public HorizontalAlignment Alignment
        {
            // No constructor sets an alignment, so the ExtendedProperties key appears only after
            // the first assignment. Until then the getter returns the enum default.
            get
            {
                return m_alignment;
            }

            set
            {
                m_alignment = value;

                this.ExtendedProperties.Remove(c_extendedPropertyAlignment);
                this.ExtendedProperties.Add(c_extendedPropertyAlignment, m_alignment);
            }
        }

        /// <summary>
        /// Gets or sets the format string used create a display string from the
        /// DataType indicated by the Output class of this column.
        /// </summary>
        public string Format
        {
            get
            {
                return m_formatString;
            }

            set
            {
                // Null is rejected, so Format and its extended property are always a string. Use
                // string.Empty for no format.
                if (value == null)
                {
                    throw new ArgumentNullException("Format");
                }

                m_formatString = value;

                this.ExtendedProperties.Remove(c_extendedPropertyFormatString);
                this.ExtendedProperties.Add(c_extendedPropertyFormatString, m_formatString);
            }
        }

        /// <summary>
        /// Gets or sets the IFormatProvider object that selectively affects
        /// how format strings are interpreted based on the thread's
        /// current culture.
        /// </summary>
        public IFormatProvider FormatInfo
        {
            get
            {
                return m_formatInfo;
            }

            set
            {
                m_formatInfo = value;

                // Remove runs even when the new value is null, so clearing FormatInfo also deletes
                // its key. Readers must treat a missing key as no provider.
                this.ExtendedProperties.Remove(c_extendedPropertyFormatInfo);

                if (m_formatInfo != null)
                {
                    this.ExtendedProperties.Add(c_extendedPropertyFormatInfo, m_formatInfo);
                }
            }
        }
    }
}
