/*
 * Type converter the designer uses for Shape. It shows a Shape as a one-line text summary and
 * describes how to rebuild it through its seven-argument constructor in generated code. It also
 * exposes the Shape's properties so a property grid can expand it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace Agilent.TMFramework.DataVisualization
{
	internal class ShapeConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				return true;
			}
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				Shape shape = (Shape) value;
				// The summary shows type, size, color and visibility; line thickness and the
				// user-set flags are left out.
				return string.Format("Shape: {0},{1},{2}, {3}", shape.Type.ToString(), shape.Size.ToString(), shape.Color.ToString(), shape.Visible.ToString());
			}
			if (destinationType != typeof(InstanceDescriptor))
			{
				return base.ConvertTo(context, culture, value, destinationType);
			}	

			// These types must list the constructor's parameters in exact order; GetConstructor
			// returns null if no matching public constructor exists.
			Type[] types = {typeof(System.Drawing.Color), typeof(ShapeStyle), typeof(ShapeSize), typeof(Single), typeof(bool), typeof(bool), typeof(bool)};
			ConstructorInfo ctor = typeof(Shape).GetConstructor(types);
			Shape shape2 = (Shape) value;
			// The values follow the same order as the types array, so each argument lines up with
			// its parameter.
			object [] objects = {shape2.Color, shape2.Type, shape2.Size, shape2.LineThickness, shape2.Visible, shape2.ShapeSetByUser, shape2.ColorSetByUser};

			return new InstanceDescriptor(ctor, objects);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes)
		{
			// Returns the Shape instance's own properties, filtered by attributes, which lets the
			// grid show them as sub-items.
			return TypeDescriptor.GetProperties(value, attributes);
		}
	}
}
