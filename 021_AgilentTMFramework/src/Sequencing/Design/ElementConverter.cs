using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Converter class to expose a model ElementValue to the PropertyGrid.
	/// </summary>
	public class ElementConverter : TypeConverter
	{
		public ElementConverter(Type elementType)
		{
			m_elementType = elementType;
		}

		/// <summary>
		/// Override of base method.  Tests whether this converter can convert from the
		/// specified format to the underlying element type in the specified context.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="sourceType"></param>
		/// <returns></returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string) && GetElementValue(context) != null)
				return true;
			return base.CanConvertFrom (context, sourceType);
		}

		/// <summary> 
		/// Override of base method.  Converts from the available format values to the
		/// underlying type in the specified context.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			ElementValue elem = GetElementValue(context);
			if (value is string && elem != null)
			{
				try
				{
					// The text setter is tried first; when it throws, the text is parsed as a
					// primitive literal, and only if that also fails is a FormatException raised
					// that keeps the second error as its inner exception.
					elem.Text = (string)value;
					return elem;
				}
				catch (Exception)
				{
					try 
					{
						// When SetValue succeeds, the element is returned.
						elem.SetValue(SequenceSerializer.ParsePrimitive((string)value));
						return elem;
					} 
					catch (Exception nestedException) 
					{
						string message = "ValueTextConversionError";
						object[] args = new object[]{ value };
						throw new FormatException(SR.GetString(message,args), nestedException);
					}
				}
			}
			// Non-string input, or a context without an ElementValue, gives null rather than a
			// call to the base converter.
			return null;
		}

		/// <summary>
		/// Override of base method. Tests whether this converter can convert from the underlying
		/// type to the specified format in the specified context.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is ElementValue)
				return ((ElementValue)value).Text;
			return base.ConvertTo (context, culture, value, destinationType);
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			ElementValue elem = GetElementValue(context);
			if (elem == null)
				return base.GetStandardValues (context);

			Type elemType = GetElementType(context);
			ArrayList list = new ArrayList();

			if (elemType != null)
			{
				// add bool as a special case
				if (elemType == typeof(bool))
				{
					list.Add("True");
					list.Add("False");
				}
				// add enum values
				else if (elemType == typeof(Enum) || elemType.IsSubclassOf(typeof(Enum)))
				{
					// use only Enum.GetNames() when available, so that duplicated values don't show up
					string[] names = Enum.GetNames(elemType);
					list.AddRange(names);
				}
			}

			// add explicit variables or referenced alternates
			if (elem is NamedValue)
			{
				NamedValue namedValue = elem as NamedValue;
				if (namedValue != null && namedValue.Builder != null)
				{
					ReferenceDirection direction = ReferenceDirection.In;
					// A by-ref element type allows both reading and writing the variable, so the
					// alternates are requested as InOut.
					if (elemType != null && elemType.IsByRef)
						direction = ReferenceDirection.InOut;
					// if "_Return" appears as a substring of the variable name, then
					// assume that the value is an output variable
					int foundReturn = namedValue.Name.IndexOf("_Return");
					// The name must end with "_Return" and must not be only that suffix; for
					// example "Read_Return" marks an output, while "_Return" alone or "A_ReturnX"
					// does not.
					if (foundReturn > 0 && (foundReturn+"_Return".Length == namedValue.Name.Length))
						direction = ReferenceDirection.Out;

					// in the case of an output variable, don't filter the variable list
					// based on type, just show the output variables
					if (direction == ReferenceDirection.Out)
						list.Clear();
					ICollection col = namedValue.Builder.Property.GetMergedReferenceAlternates(namedValue, true, direction);
					list.AddRange(col);
				}
			}

			return new StandardValuesCollection(list);
		}
		
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			ElementValue elem = GetElementValue(context);
			if (elem == null)
				return true;

			Type elemType = GetElementType(context);
			if (elemType == null)
				return true;

			// bool and Enum are always exclusive.  Otherwise, it's up
			// to the user if the value should be exclusive or not.
			if (elemType == typeof(bool) || elemType == typeof(Enum) || elemType.IsSubclassOf(typeof(Enum)))
				return true;
			return false;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			ElementValue elem = GetElementValue(context);
			if (elem == null)
				return false;

			// always supported if it's a NamedValue for which we can decipher variables.
			if (elem is NamedValue && elem.Builder != null)
				return true;

			Type elemType = GetElementType(context);
			if (elemType == null)
				return false;

			// limit the types of non-variable ElementValues to certain simple types
			if (elemType == typeof(bool) || elemType == typeof(Enum) || elemType.IsSubclassOf(typeof(Enum)))
				return true;
			return false;
		}

		public override bool IsValid(ITypeDescriptorContext context, object value)
		{
			// The Validate result must be null for the value to count as valid; non-ElementValue
			// input is never valid.
			return (value is ElementValue && value != null && ((ElementValue)value).Validate() == null);
		}

		private ElementValue GetElementValue(ITypeDescriptorContext context)
		{
			if (context == null)
				return null;
			if (context.PropertyDescriptor == null)
				return null;

			return context.PropertyDescriptor.GetValue(context.Instance) as ElementValue;
		}

		private Type GetElementType(ITypeDescriptorContext context)
		{
			ElementValue elem = GetElementValue(context);
			if (elem == null)
				return null;

			// look up built-in type
			Type elemType = SequenceDefinition.GetType(elem.TypeId);
			// look up custom type
			if (elemType == null && elem.Builder != null)
			{
				try
				{
					elemType = elem.Builder.GetType(elem.TypeId);
				}
				catch (Exception exception)
				{
					// ignore any error here -- it could simply be a type id
					// string in the wrong format
					if (exception != null)
						elemType = null;
				}
			}

			return elemType;
		}

		/// <summary>
		/// The type that context values map to.
		/// </summary>
		private Type m_elementType = null;
	}
}
