using System;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Drawing;

namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// This is a type converter, and will handle the
	/// Markers' properties.
	/// 
	/// The string designer will have a + sign next to it, which can
	/// be expanded to show the subproperties.
	/// </summary>
	internal class MarkerConverter: TypeConverter
	{
		/// <summary>
		/// Overrides the CanConvertTo	/// </summary>
		/// <param name="context"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, 
			Type destinationType)
		{
			// InstanceDescriptor support lets the designer serialize a Marker as a constructor
			// call in generated code.
			if ((destinationType == typeof(string)) ||
				(destinationType == typeof(InstanceDescriptor)))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		
		/// <summary>
		/// Overrides the ConvertTo method of TypeConverter.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="culture"></param>
		/// <param name="value"></param>
		/// <param name="destinationType"></param>
		/// <returns></returns>
		public override object ConvertTo(ITypeDescriptorContext context, 
			CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(string))
			{
				Marker marker = (Marker)value;
				// Summary shown in the property grid, for example "Marker: shape type,size,color,
				// True".
				return String.Format("Marker: {0},{1},{2}, {3}", 
					marker.Shape.Type, marker.Shape.Size, marker.Shape.Color, marker.Visible);
			}
			else if(destinationType == typeof(InstanceDescriptor))
			{
				// The order must match a Marker constructor taking (Shape, Line, Line, bool, five
				// strings); if none exists, GetConstructor returns null.
				Type[] Types = {typeof(Shape), typeof(Line), typeof(Line), typeof(bool),
								 typeof(String), typeof(String), typeof(String), typeof(String), typeof(String)};
				ConstructorInfo CInfo = typeof(Marker).GetConstructor(Types);

				Marker marker = (Marker)value;
                // The argument order must match Types: the horizontal line comes before the
                // vertical line, and the display name comes last.
                return new InstanceDescriptor(CInfo, new object[9] { marker.Shape, marker.HorizontalLine, marker.VerticalLine, marker.Visible,
                marker.XFormat, marker.XUnits, marker.YFormat,
                marker.YUnits, marker.DisplayName});
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}


		/// <summary>	
		/// This method overrides GetPropertiesSupported
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		
		/// <summary>
		///  This method overrides GetProperties of TypeConverter
		///  
		///  Since this is a composite property, this method returns a collection of
		///  properties for the ExpandableObjectConverter to use when 
		///  displaying them.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="value"></param>
		/// <param name="attributes"></param>
		/// <returns></returns>
		public override PropertyDescriptorCollection GetProperties
			(ITypeDescriptorContext context, object value, Attribute[] 
			attributes)
		{
			// Exposes the marker's own properties so the grid entry can be expanded.
			return TypeDescriptor.GetProperties(value, attributes);
		}
	}
}
