using System;
using System.ComponentModel;
using System.Globalization;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// Converts to/from <see cref="ResultsRecordId"/> and other types
    /// </summary>
    internal class ResultsRecordTypeConverter : TypeConverter
    {
        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// State whether it is possible to convert to a specified type
        /// </summary>
        /// <param name="context">Context information (unused)</param>
        /// <param name="sourceType">Type to convert from</param>
        /// <returns>
        /// <see langword="true"/> if we can convert from <paramref name="sourceType"/>
        /// to <see cref="ResultsRecordId"/>, and <see langword="false"/>
        /// otherwise.
        /// </returns>
        public override bool CanConvertFrom (ITypeDescriptorContext context, Type sourceType)
        {
            // Strings are the only source type added here; every other source type follows the
            // base converter's rules.
            if (sourceType == typeof(string))
            {
                return true;
            }
            else
            {
                return base.CanConvertFrom (context, sourceType);
            }
        }

        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Converts a specified <see cref ="string"/> value to
        /// <see cref="ResultsRecordId"/>
        /// </summary>
        /// <param name="context">Context information (unused)</param>
        /// <param name="culture">Specifies the culture to use (unused)</param>
        /// <param name="value">Value to convert</param>
        /// <returns>
        /// Equivalent of <paramref name="value"/> as
        /// a <see cref ="ResultsRecordId"/>
        /// </returns>
        public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // long.Parse uses the current culture, not the culture argument. Text that is not
                // an integer throws FormatException, and a number outside the long range throws
                // OverflowException. A null value is not a string, so it falls through to the base
                // converter.
                return new ResultsRecordId (long.Parse ((string) value));
            }
            else
            {
                return base.ConvertFrom (context, culture, value);
            }
        }
        
        ////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Converts a specified <see cref="ResultsRecordId"/> to an instance
        /// of the specified type
        /// </summary>
        /// <param name="context">Context information (unused)</param>
        /// <param name="culture">Specifies the culture to use (unused)</param>
        /// <param name="value">Value to convert</param>
        /// <param name="destinationType">
        /// <see cref ="string"/> as the type to convert to
        /// </param>
        /// <returns>
        /// An instance of the type identified by <paramref name=" destinationType"
        /// />, whose value is equivalent to <paramref name="value"/>.
        /// </returns>
        public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The value must be a ResultsRecordId, otherwise the cast throws
                // InvalidCastException. The text produced here parses back through ConvertFrom to
                // an equal id number.
                return ((ResultsRecordId) value).Id.ToString ();
            }
            else
            {
                return base.ConvertTo (context, culture, value, destinationType);
            }
        }

        ////////////////////////////////////////////////////////////////////////

    }
}
