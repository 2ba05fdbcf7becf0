/*
 * Converts a FillBar to a property-grid string and to an InstanceDescriptor naming its
 * seven-argument constructor. Designer serialization can then recreate the bar with the same
 * colour, width, border, visibility, base line, points per bar and user-colour flag. Properties
 * are listed through TypeDescriptor so the grid can expand the bar.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Reflection;
using System.Globalization;


namespace Agilent.TMFramework.DataVisualization {
	internal class FillBarConverter : TypeConverter {
		
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor)) {				
				return true;			
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(string)) {				
				FillBar fillBar = (FillBar) value;
				// Width and border are not shown; a default bar reads "FillBar: Color
				// [Yellow],0,False,1".
				return string.Format("FillBar: {0},{1},{2},{3}", fillBar.Color.ToString(), fillBar.YBaseLine, fillBar.Visible.ToString(), fillBar.DataPointsPerBar);
			}
			if (destinationType == typeof(InstanceDescriptor)) {				
				Type[] params_Renamed = new Type[]{typeof(Color), typeof(int), typeof(Line), typeof(bool), typeof(double), typeof(int), typeof(bool)};
				ConstructorInfo method_Renamed = typeof(FillBar).GetConstructor(params_Renamed);
				FillBar fillBar = (FillBar) value;
				// Passing ColorSetByUser keeps SetInitColor from replacing a user colour after the
				// bar is recreated.
				return new InstanceDescriptor(method_Renamed, new object[]{fillBar.Color, fillBar.Width, fillBar.Border, fillBar.Visible, fillBar.YBaseLine, fillBar.DataPointsPerBar, fillBar.ColorSetByUser});							
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context) {			
			return true;		
		}
		
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {		
			return TypeDescriptor.GetProperties(value, attributes);		
		}
	}

}
