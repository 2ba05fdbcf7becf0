/*
 * Gives the designer and property grid two views of a waveform trace. One is a short display
 * string. The other is an InstanceDescriptor that names WaveformTrace's five-argument constructor
 * and supplies the trace's current line, fill bar, point shape, visibility and display name, so
 * generated code can rebuild the trace through that constructor. Properties are listed through
 * TypeDescriptor, so the trace can be expanded in a property grid.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Agilent.TMFramework.DataVisualization
{
    /// <summary>
    /// Attached to WaveformTrace through its TypeConverter attribute. ConvertTo casts value to
    /// WaveformTrace, so any other object fails the cast.
    /// </summary>
    internal class WaveformTraceConverter : TypeConverter
    {
        //This conversion code was derived from that in system.Drawing.FontConverter. 

        #region Methods
        public WaveformTraceConverter()
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || (destinationType == typeof(InstanceDescriptor)))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, 
            object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                WaveformTrace thisTrace = (WaveformTrace)value;
                // Trace index 0 shows a fixed label in place of its name; every other trace shows
                // its DisplayName after the prefix.
                if (thisTrace.TraceIndex == 0)
                {
                    return "WaveformTrace<Default>";
                }
                else
                {
                    return "DisplayName:" + thisTrace.DisplayName;
                }
            }
            else if (destinationType == typeof(InstanceDescriptor))
            {
                   //WaveformTrace(Line line, FillBar bar, Shape pntStyle, bool visible, string displayName)
                Type[] paramtypes = new Type[]{
                typeof(Line), 
                typeof(FillBar),
                typeof(Shape), 
                typeof(Boolean),
                typeof(String)};

                // The parameter types must match the constructor exactly, and the argument order
                // below must follow them, because the values are passed by position. Rebuilding
                // through that constructor also sets IsDefault and Points.IsPoints to true on the
                // new trace.
                ConstructorInfo ctorInfo = typeof(WaveformTrace).GetConstructor(paramtypes);
                WaveformTrace thisTrace = (WaveformTrace)value;

                return new InstanceDescriptor(ctorInfo, 
                    new object[]{thisTrace.Line, thisTrace.FillBars, thisTrace.Points, thisTrace.Visible, thisTrace.DisplayName});
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true lets the property grid ask GetProperties for child properties and
            // show the trace as expandable.
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(
           ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Returns the trace's own properties, filtered by the attributes the caller passes.
            return TypeDescriptor.GetProperties(value, attributes);
        }


        #endregion
    }
}
