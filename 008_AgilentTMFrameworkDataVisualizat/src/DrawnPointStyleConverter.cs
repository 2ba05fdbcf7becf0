/*
 * Converts a DrawnPointStyle to a display string for the property grid, and to an
 * InstanceDescriptor that lets designer serialization rebuild it through its six-argument
 * constructor. Property expansion is passed to TypeDescriptor, so the grid lists the style's own
 * properties.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Reflection;
using System.Globalization;

namespace Agilent.TMFramework.DataVisualization {

	internal class DrawnPointStyleConverter : TypeConverter {
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor)) {				
				return true;			
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(string)) {				
				DrawnPointStyle point = (DrawnPointStyle) value;
				// For the default style this gives "DrawnPointStyle: Diamond,Medium,Color [Red],
				// 1"; line thickness and visibility are not shown.
				return string.Format("DrawnPointStyle: {0},{1},{2}, {3}", point.Type.ToString(), point.Size.ToString(), point.Color.ToString(),point.DataPointsPerDrawnPoint);
			}
			if (destinationType == typeof(InstanceDescriptor)) {				
				// This type list must match the constructor's parameter order exactly, or
				// GetConstructor returns null.
				Type[] params_Renamed = new Type[]{typeof(Color), typeof(ShapeStyle), typeof(ShapeSize), typeof(float), typeof(bool),typeof(int)};
				ConstructorInfo method_Renamed = typeof(DrawnPointStyle).GetConstructor(params_Renamed);
				
				DrawnPointStyle point = (DrawnPointStyle) value;
				//This constructor construct the DrawnPointStyle by following sequence color,shape,shapesize,linethickness,visible
				return new InstanceDescriptor(method_Renamed, new object[]{point.Color, point.Type,point.Size,point.LineThickness,point.Visible,point.DataPointsPerDrawnPoint});
            }
			return base.ConvertTo(context, culture, value, destinationType);
		}


	
	
		/// <summary>
		/// Returning true makes the property grid show the style as an expandable node.
		/// </summary>
		public override bool GetPropertiesSupported(ITypeDescriptorContext context) {			
			return true;		
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {		
			return TypeDescriptor.GetProperties(value, attributes);		
		}	
		
	}

}
