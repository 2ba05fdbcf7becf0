using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Security;
using System.Security.Permissions;
using Agilent.TMFramework.ResultsManagement;
using System.Runtime.Serialization;

namespace Agilent.TMFramework.ComponentModel.Utility 
{

    /// <summary>
    /// Provides a UnitsConverter that supports SI prefixed units.
    /// </summary>
    /// <remarks>
    /// Units of Hz can be specified as "GHz", "MHz", "kHz" or "Hz".  Since this class
    /// exchanges values as strings, the ConvertFrom method simply transfers the data.
    /// The data may be validated through the use of the
    /// <see cref="ParseUnits(System.IServiceProvider, string, out SiPrefix, out string, bool, bool)"/> method.
    /// </remarks>
    public class UnitsConverter : TypeConverter
    {
        /// <summary>
        /// An array of string representations of the SI prefixes.
        /// </summary>
        private static string[] m_siPrefixes = Enum.GetNames(typeof(SiPrefix));

        /// <summary>
        /// Built once on first use and shared by every converter instance through the static field.
        /// </summary>
        private static StandardValuesCollection m_standardValues;
        /// <summary>
        /// Lookup table of every known abbreviation and full name, keyed by itself, so a non-null
        /// lookup means the unit is known.
        /// </summary>
        private static NameValueCollection m_sortedStandardUnits = new NameValueCollection();

        /// <summary>
        /// Indicates whether the standard values are an exclusive list.
        /// </summary>
        /// <param name="context">The context object similar to the other TypeConverter classes.</param>
        /// <returns>Always false, so values outside the list are allowed.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // False lets the property grid accept units not in the list.
            return false;
        }

        /// <summary>
        /// Gets the standard set of values available to be selected from a list.
        /// </summary>
        /// <param name="context">The context object similar to the other TypeConverter classes.</param>
        /// <returns>A StandardValuesCollection containing the abbreviated and full
        /// names of the known units.</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (m_standardValues == null)
            {
                InitializeStandardValues();
            }
            return m_standardValues;
        }

        private void InitializeStandardValues()
        {
			// Two slots per unit: the abbreviation at an even index and the full name at the next
			// odd one.
			string[] unitValues = new string[Results.Units.Count() * 2];
			// The loop steps by two over the slots; the unit ordinal is half the slot index.
			for(int i=0; i< (Results.Units.Count()*2); i+=2)
			{
				// add the abbreviated version first 
				unitValues[i] = Results.Units.GetAbbreviated(i/2);
				m_sortedStandardUnits[unitValues[i]] = unitValues[i];
				//then the full name
				unitValues[i+1] = Results.Units.GetFullName(i/2);
				m_sortedStandardUnits[unitValues[i+1]] = unitValues[i+1];
			}
            // Assigned last, so the null check in callers skips rebuilding only after the lookup
            // table has been filled.
            m_standardValues = new StandardValuesCollection(unitValues);
        }

        /// <summary>
        /// Indicates the object supports a standard set of values that can be picked 
        /// from a list.
        /// </summary>
        /// <param name="context">The context object similar to the other TypeConverter classes.</param>
        /// <returns>True if values are returned.  False otherwise</returns>
        /// <remarks>This implementation always returns true.</remarks>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Indicates that the UnitsConverter can convert values from the given destination.
        /// </summary>
        /// <param name="context">The context object similar to the other TypeConverter classes.</param>
        /// <param name="destinationType">The type from which the value would be converted.</param>
        /// <returns>True if the value can be converted from a string.  False otherwise.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, destinationType);
        }

        /// <summary>
        /// Converts a string to the same string.
        /// </summary>
        /// <param name="context">The context object similar to the other TypeConverter classes.</param>
        /// <param name="culture">The system culture used to exchange numbers.</param>
        /// <param name="value">The value to convert. </param>
        /// <returns>The value if it is a string; otherwise null.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Strings pass through unchanged; validation is left to ParseUnits, and any other
            // value becomes null.
            if (value is string)
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// Test and validates the units by returning true if the data is okay or 
        /// returning false and an empty string if invalid.
        /// </summary>
        /// <param name="units">The units string to validate.</param>
        /// <param name="context">A service provider.  This parameter may be null.</param>
        /// <param name="scale">Receives the SI prefix found in the units.</param>
        /// <param name="baseUnits">Receives the units without the SI prefix.</param>
        /// <returns>True if the units are valid. False if invalid.</returns>
        public bool ParseUnits(IServiceProvider context, string units,
                               out SiPrefix scale, out string baseUnits)
        {
            // Defaults: return false instead of throwing, and accept only known base units.
            return ParseUnits(context, units, out scale, out baseUnits, false, true);
        }

        /// <summary>
        /// Test and validates the units by returning true if the data is okay or 
        /// returning false and an empty string if invalid.
        /// </summary>
        /// <param name="context">A service provider.  This parameter may be null.</param>
        /// <param name="units">The units string to validate.</param>
        /// <param name="scale">Receives the SI prefix found in the units.</param>
        /// <param name="baseUnits">Receives the units without the SI prefix.</param>
        /// <param name="throwException">True to throw a <see cref="UnitConversionException"/>
        /// instead of returning false.</param>
        /// <param name="limitToKnownBaseUnits">True to accept only the known standard units.</param>
        /// <returns>True if the units are valid. False if invalid.</returns>
        public bool ParseUnits(IServiceProvider context, string units,
                               out SiPrefix scale, out string baseUnits,
                               bool throwException, bool limitToKnownBaseUnits)
        {
            // Outputs are set first so every false return leaves an empty base unit and no prefix.
            baseUnits = string.Empty;
            scale = SiPrefix.none;

            if (m_standardValues == null)
            {
                InitializeStandardValues();
            }
            // Only reachable if initialization leaves the values null; known-unit checking is
            // impossible then, but free-form units can still pass.
            if ((m_standardValues == null) && limitToKnownBaseUnits)
            {
                if (throwException)
                {
                    throw new UnitConversionException(
                        string.Format("Could not obtain standard to perform conversion of units {0}.", units));
                }
                return false;
            }

            // Get the string value for SiPrefix.none
            string SiPrefixNone = Enum.GetName(typeof(SiPrefix), SiPrefix.none);

            //Get Prefix from units string
            for (int index = 0; index < m_siPrefixes.Length; index++)
            {
                string siPrefix = m_siPrefixes[index];

                // Ingore SiPrefix.none because it is not a real SiPrefix,
                // we'll get to it shortly
                if (siPrefix != SiPrefixNone &&
                    units.StartsWith(siPrefix))
                {
                    //Get base units
                    string suffix = GetSuffix(
                        units.Substring(siPrefix.Length), m_sortedStandardUnits);
                    // A prefix match with an unknown remainder falls through, so a unit that
                    // merely starts with a prefix name can still match whole below.
                    if (suffix != null)
                    {
                        baseUnits = suffix;
                        scale = (SiPrefix)Enum.Parse(typeof(SiPrefix), siPrefix, false);
                        return true;
                    }
                }
            }

            // No prefix found: the whole string is the base unit, accepted when unrestricted or
            // when it is itself a known unit.
            if (!limitToKnownBaseUnits || (m_sortedStandardUnits[units] != null))
            {
                baseUnits = units;
                scale = SiPrefix.none;
                return true;
            }

            else if (throwException)
            {
                throw new UnitConversionException(
                    string.Format("Could not convert units {0}.", units));
            }
            else
            {
                return false;
            }
        }

        private string GetSuffix(string suffix, NameValueCollection suffixes)
        {
            // An empty remainder means the string was only a prefix, which is not a unit.
            if (suffix == null || suffix == string.Empty)
            {
                return null;
            }
            string curSuffix;
            // One leading hyphen or space between prefix and unit is dropped, so a prefix name
            // followed by "-Hz" or " Hz" yields "Hz".
            if (suffix[0] == '-' || suffix[0] == ' ')
            {
                curSuffix = suffix.Substring(1);
            }
            else
                curSuffix = suffix;
            // With no lookup table any remainder is accepted.
            if (suffixes == null || suffixes[curSuffix] != null)
            {
                return curSuffix;
            }
            return null;
        }
    }


    /// <summary>
    /// This class represents an exception that occurs while a UnitsConverter attemps to
    /// parse SI units.
    /// </summary>
    [Serializable]
    public class UnitConversionException : TmException
    {
        #region Serialization Implementation
        /// <summary>
        /// Initializes a new <see cref="UnitConversionException"/> from the specified serialization info
        /// and streaming context.
        /// </summary>
        /// <param name="info">Specifies the System.Runtime.Serialization.SerializationInfo 
        /// that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">Specifies the System.Runtime.Serialization.StreamingContext 
        /// that contains contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">The info parameter is null.</exception>
        protected UnitConversionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="UnitConversionException"/> class.
        /// </summary>
        public UnitConversionException()
            : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UnitConversionException"/> class with a 
        /// specified error message.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public UnitConversionException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UnitConversionException"/> class with a 
        /// specified error message and a reference to the inner exception that is the cause of 
        /// this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception. If the 
        /// innerException parameter is not a null reference, the current exception is raised in 
        /// a catch block that handles the inner exception.</param>
        public UnitConversionException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
