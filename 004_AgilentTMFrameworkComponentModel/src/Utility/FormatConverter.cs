/*
 * A design-time type converter that accepts only strings. A string source is reported as
 * convertible and returned as it is, and anything else yields null. It builds a small fixed list
 * of standard values, but it reports standard values as unsupported and not exclusive, so a
 * property grid does not offer that list.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Agilent.TMFramework.ComponentModel.Utility
{
      public class FormatConverter : TypeConverter
      {
#region ctors
            public FormatConverter()
            {
            }
#endregion // ctors
#region Overrides
            // Overrides the CanConvertFrom method of TypeConverter.
            // The ITypeDescriptorContext interface provides the context for the
            // conversion. Typically, this interface is used at design time to 
            // provide information about the design-time 
            // container. 
            public override bool CanConvertFrom( ITypeDescriptorContext context, Type sourceType )
            {
                  if( sourceType == typeof( string ) )
                  {
                        return true;
                  }
                  return false;
            }

            public override object ConvertFrom( ITypeDescriptorContext context, CultureInfo culture, object value )
            {
                  if( value is string )
                  {
                        // No parsing or validation happens, so any string, even an empty one, is
                        // returned unchanged.
                        return value;
                  }
                  // Non-string input returns null here rather than going to base.ConvertFrom,
                  // which would throw.
                  return null;
            }

            public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
            {
                  return false;
            }

            public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
            {
                  return false;
            }

            public override StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
            {
                  string[] sa = new string[]{"D", "E", "MoreOnTheWay"};

                  return new StandardValuesCollection( sa );
            }

#endregion
      }
}
