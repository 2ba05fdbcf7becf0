using System;
using System.Resources;
using System.Reflection;
using System.ComponentModel;

using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.Sequencing
{
    /// <summary>
    /// <para>A sequence property.</para>
    /// </summary>
    public class SequenceProperty
    {
        /// <summary>
        /// Initializes an instance of a sequence property object with the given type name.
        /// </summary>
        /// <param name="propertyTypeId">
        /// <para>The type id of the property created by this sequence property.</para>
        /// </param>
        public SequenceProperty(string propertyTypeId)
        {
            m_propertyTypeId = propertyTypeId;
        }

        /// <summary>
        /// <para>The type id of the property created by this sequence property.</para>
        /// </summary>
        public string PropertyTypeId
        {
            get { return m_propertyTypeId; }
        }


		/// <summary>
		/// Gets the value of this SequenceProperty.
		/// </summary>
		/// <param name="desiredType">
		/// <para>If not <see langword="null"/>, the type to which to convert the value.</para>
		/// </param>
		/// <returns>
		/// <para>The value of this SequenceProperty or <see langword="null"/>.</para>
		/// </returns>
		/// <remarks>
		/// <para>
		/// If a value has been assigned its value is returned, otherwise,
		/// <see langword="null"/> is returned.
		/// </para>
		/// <para>
		/// If not <see langword="null"/>, <paramref name="desiredType"/>
		/// is the type to which to convert the value.
		/// </para>
		/// </remarks>
        public object GetValue(Type desiredType)
        {
			// An unset value gives null whatever desiredType is.
			if (m_propertyValue == null)
                return null;

            if ((desiredType == null) || desiredType.IsAssignableFrom(m_propertyValue.GetType()))
			{
				// Either didn't require desired type or no need to convert
				return m_propertyValue;
            }

            // Conversion failures from Convert.ChangeType are swallowed so the default binder gets
            // a try. Failures from the binder itself reach the caller.
            try
            {
                return Convert.ChangeType(m_propertyValue, desiredType);
            }
            catch
            {}

			// Convert.ChangeType doesn't work for all types (e.g., string to Voltage),
			// so try .NET's default binder.
			return Type.DefaultBinder.ChangeType(m_propertyValue, desiredType, null);
		}


		// Convert value to type specified by m_propertyTypeId
		/// <summary>
		/// Sets the value of this SequenceProperty.
		/// </summary>
		/// <param name="value">
		/// <para>The value of this SequenceProperty.</para>
		/// </param>
		/// <remarks>
		/// <para>Sets the value of this sequence property.</para>
		/// <para>If the <see cref="PropertyTypeId"/> can be instantiated
		/// and if <paramref name="value"/>
		/// is not of the same type, attempts are made to convert
		/// <paramref name="value"/> to the type identified by 
		/// <see cref="PropertyTypeId"/>.
		/// </para>
		/// </remarks>
        public void SetValue(object value)
        {
			object convertedValue = null;
			Type propertyType = null;
            // The type of the current value takes precedence over the declared type id, so a value
            // stays in the type it was first stored as.
            if (m_propertyValue != null)
            {
                propertyType = m_propertyValue.GetType();
            }
            else
            {
                propertyType = SequenceDefinition.GetType(m_propertyTypeId);
            }


            if (propertyType != null)
            {
                if (value == null)
                {
                    convertedValue = value;
                }
                else
                {
                    try
                    {
                        convertedValue = Convert.ChangeType(value, propertyType);
                    }
                    catch
                    {
                        try
                        {
							// Convert.ChangeType doesn't work for all types (e.g., string to Voltage),
							// so try .NET's default binder.
                            convertedValue = Type.DefaultBinder.ChangeType(value, propertyType, null);
                        }
                        catch (NotSupportedException)
                        {
                            TypeConverter converter = TypeDescriptor.GetConverter(propertyType);
                            if (converter != null)
                            {
                                try
                                {
                                    convertedValue = converter.ConvertFrom(value);
                                }
                                catch
                                {
                                    Type valueType = value.GetType();

                                    // As a last resort the value is stored as is if it can be
                                    // assigned. Otherwise ArgumentException names both types.
                                    if (propertyType.IsAssignableFrom(valueType))
                                    {
                                        convertedValue = value;
                                    }
                                    else
                                    {
                                        throw new ArgumentException(
                                            SR.GetString("ElementValueNotAssignable", 
                                            valueType.FullName,
                                            propertyType.FullName));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // When the type id cannot be resolved, the value is stored unconverted and the
                // type id takes the value's actual type, so later sets convert to it.
                convertedValue = value;
                if(value != null)
				{
					// Use actual type not what is stored in type table
					m_propertyTypeId = value.GetType().FullName;
				}
			}

			m_propertyValue = convertedValue;
        }

		// Return type of value if set, type of class if not
		/// <summary>
		/// Gets the property data type of this SequenceProperty.
		/// </summary>
		/// <returns>
		/// <para>The property data type of this SequenceProperty.</para>
		/// </returns>
		/// <remarks>
		/// <para>
		/// If a value has been assigned its type is returned, otherwise,
		/// the type of the property associated with this
		/// instance of SequenceProperty is returned.  If the type cannot
		/// be instantiated <see langword="null"/> is returned.
		/// </para>
		/// </remarks>
        public Type GetPropertyType()
        {
			if (m_propertyValue != null)
			{
				return m_propertyValue.GetType();
			}
			else
			{
                return SequenceDefinition.GetType(m_propertyTypeId);
            }
		}

		/// <summary>
		/// <para>The type id of the property created by this sequence property.</para>
		/// </summary>
		private string m_propertyTypeId = string.Empty;

		/// <summary>
		/// <para>The actual property value assigned by the user.</para>
		/// </summary>
		private object m_propertyValue = null;

    }
}
