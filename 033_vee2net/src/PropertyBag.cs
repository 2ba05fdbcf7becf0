/*
 * Presents a changeable list of PropertySpec entries to property browsers as if they were real
 * properties. GetProperties turns each spec into a PropertySpecDescriptor tied to this bag,
 * carrying its description, editor, converter and extra attributes. All other descriptor queries
 * fall back to the class's own metadata. A default property is found by name among the built
 * descriptors.
 */
using System;
using System.Collections;
using System.ComponentModel;

/// <summary>
/// A component whose properties are the PropertySpecs in Properties, shown through
/// ICustomTypeDescriptor; values are read and written through OnGetValue and OnSetValue.
/// </summary>
public class PropertyBag : ICustomTypeDescriptor
{
	private ArrayList m_properties = new ArrayList();
	private string m_defaultProperty;

	public event PropertySpecEventHandler GetValue;
	public event PropertySpecEventHandler SetValue;

	/// <summary>
	/// This is the live list. Because descriptors are rebuilt on every GetProperties call, changes
	/// show on the next query.
	/// </summary>
	public ArrayList Properties
	{
		get { return m_properties; }
	}

	public string DefaultProperty
	{
		get { return m_defaultProperty; }
		set { m_defaultProperty = value; }
	}

	/// <summary>
	/// Being virtual, these let a subclass supply values without handlers. With no handler, the
	/// event arguments come back untouched.
	/// </summary>
	public virtual void OnGetValue(PropertySpecEventArgs e)
	{
		if (GetValue != null)
			GetValue(this, e);
	}

	public virtual void OnSetValue(PropertySpecEventArgs e)
	{
		if (SetValue != null)
			SetValue(this, e);
	}

	#region ICustomTypeDescriptor
	/// <summary>
	/// Passing true for noCustomTypeDesc makes TypeDescriptor describe the class itself instead of
	/// calling back into this descriptor.
	/// </summary>
	AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
	string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
	string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
	TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
	EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
	object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
	EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
	EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
	/// <summary>
	/// Returning the bag makes it the component that a property browser hands to each descriptor.
	/// </summary>
	object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

	PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
	{
		PropertyDescriptorCollection props = ((ICustomTypeDescriptor)this).GetProperties();
		// The result is null when no default is set or when no spec has that name, because the
		// collection's name indexer returns null on a miss.
		return m_defaultProperty == null ? null : props[m_defaultProperty];
	}

	PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
	{
		return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
	}

	PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
	{
		ArrayList props = new ArrayList();
		foreach (PropertySpec spec in m_properties)
		{
			ArrayList attrs = new ArrayList();
			if (spec.Description != null)
				attrs.Add(new DescriptionAttribute(spec.Description));
			if (spec.EditorTypeName != null)
				attrs.Add(new EditorAttribute(spec.EditorTypeName, typeof(System.Drawing.Design.UITypeEditor)));
			if (spec.ConverterTypeName != null)
				attrs.Add(new TypeConverterAttribute(spec.ConverterTypeName));
			if (spec.Attributes != null)
				attrs.AddRange(spec.Attributes);
			// Descriptors keep the order of the specs in Properties.
			props.Add(new PropertySpecDescriptor(spec, this, spec.Name, (Attribute[])attrs.ToArray(typeof(Attribute))));
		}
		return new PropertyDescriptorCollection((PropertyDescriptor[])props.ToArray(typeof(PropertyDescriptor)));
	}
	#endregion
}
