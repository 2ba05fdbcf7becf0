/*
 * Design-time converter for YTrace values. It gives a short display string and describes how to
 * rebuild a trace through its five-argument constructor for designer code generation. It also
 * exposes the trace's own properties so a property grid can expand it.
 */
namespace Agilent.TMFramework.DataVisualization
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;

    internal class YTraceConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if ((destinationType == typeof(string)) || (destinationType == typeof(InstanceDescriptor)))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                YTrace trace = (YTrace) value;
                // TraceIndex 0 is shown as the default trace, and any other trace is labelled by
                // its DisplayName, for example "DisplayName:Trace2".
                if (trace.TraceIndex == 0)
                {
                    return "YTrace<Default>";
                }
                return string.Format("DisplayName:{0}", trace.DisplayName);
            }
            if (destinationType == typeof(InstanceDescriptor))
            {
                // The constructor is looked up by this exact parameter type list. The argument
                // array below must keep the same order: line, fill bars, points shape, visibility,
                // display name.
                ConstructorInfo constructor = typeof(YTrace).GetConstructor(new Type[] { typeof(Line), typeof(FillBar), typeof(Shape), typeof(bool), typeof(string) });
                YTrace trace2 = (YTrace) value;
                return new InstanceDescriptor(constructor, new object[] { trace2.Line, trace2.FillBars, trace2.Points, trace2.Visible, trace2.DisplayName });
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Returns the value's properties filtered by the given attributes. With
            // GetPropertiesSupported returning true, this lets the grid show the trace as an
            // expandable node.
            return TypeDescriptor.GetProperties(value, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
