using System;
using System.ComponentModel;
using System.Globalization;

namespace Agilent.TMFramework.ResultsManagement
{
	/// <summary>
	/// This converter's purpose is to make sure that we only make it possible to
	/// convert the field to and from a string.  The reason is that we would like for the
	/// entire field to be viewable at design time, but, not allow the field to be edited
	/// from the data grid view.
	/// </summary>
	internal class FieldConverter : TypeConverter
	{
		#region interfaces

		/// <summary>
		/// Conversion from any type is refused, so a grid cannot edit a field.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return false;
		}


		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string);
		}


		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
		{
			// You cannot convert from a string to an instance of a result field... ignore this
			// type of conversion.
			return null;
		}

		public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Only convert to strings
			if (destinationType != typeof(string))
			{
				return null;
			}

			// A value that is not a ResultField shows as empty text rather than failing.
			ResultField field = value as ResultField;
			if (field == null)
			{
				return string.Empty;
			}

			return field.ToString();
		}

		#endregion //interfaces
	}
}
