/*
 * Converts XYTrace objects for design-time use: to a short display string, or to an
 * InstanceDescriptor naming the five-argument constructor so designer code generation can recreate
 * a trace. It also reports property support, so a trace's own properties can be expanded in a
 * property grid.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.ComponentModel.Design.Serialization;


namespace Agilent.TMFramework.DataVisualization
{
	/// <summary>
	/// A converter class for XYTrace.
	/// </summary>
	internal class XYTraceConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context,  Type destinationType)
		{
			if (destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		
		
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				XYTrace trace = (XYTrace)value;
				// The trace at index 0 is labelled as the default; every other trace shows its
				// display name.
				if(trace.TraceIndex == 0)
				{
					return "XYTrace<Default>";
				}
				return string.Format("DisplayName:{0}" ,trace.DisplayName);
			}
			else if (destinationType == typeof(InstanceDescriptor))
			{
				// This type list must match the XYTrace constructor signature exactly, or
				// GetConstructor returns null.
				Type[] types = new Type[]{typeof(Line), typeof(FillBar), typeof(Shape), typeof(bool), typeof(string)};
				ConstructorInfo ctorInfo = typeof(XYTrace).GetConstructor(types);

				XYTrace xyTrace = (XYTrace)value;
				// Argument values must follow the same order as the types array above.
				return new InstanceDescriptor(ctorInfo, new object[]{xyTrace.Line, xyTrace.FillBars, xyTrace.Points, xyTrace.Visible, xyTrace.DisplayName});
			}
			
			return base.ConvertTo(context, culture, value, destinationType);
		}
		
		public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context) 
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) 
		{
			// Returns the trace's own properties, filtered by the given attributes.
			return TypeDescriptor.GetProperties(value, attributes);
		}	
	}
}
