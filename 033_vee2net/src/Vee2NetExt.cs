/*
 * PropertySpec describes one property by name, type name, description, default value, editor and
 * converter type names, direction and string value. PropertySpecDescriptor exposes a spec to a
 * PropertyGrid as a PropertyDescriptor but keeps no value itself. Every read and write builds a
 * PropertySpecEventArgs and hands it to the PropertyBag through OnGetValue or OnSetValue, and the
 * bag supplies or stores e.Value.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

// Implements "PropertySpec" class
public class PropertySpec 
{
	#region Fields
	private Attribute[] m_attributes;
	private object m_defaultValue;
	private string m_description;
	private string m_editor;
	private string m_name;
	private string m_type;
	private string m_dummyType;
	private string m_typeConverter;
	private Direction m_direction;
	private string m_stringValue;
	#endregion

	#region Constructors
	public PropertySpec( string name, string type, string description,
		object defaultValue, string editor, string typeConverter )
	{
		m_name = name;
		m_type = type;
		m_description = description;
		m_defaultValue = defaultValue;
		m_attributes = null;
		m_editor = editor;
		m_typeConverter = typeConverter;
	}

	/// <summary>
	/// This constructor leaves the editor and converter names null, while the first leaves the
	/// dummy type null and the direction at its default value.
	/// </summary>
	public PropertySpec(string name, string type, string dummyType, object defaultValue, 
			    string description, Direction dir)
	{
		m_name = name;
		m_type = type;
		m_dummyType = dummyType;
		m_description = description;
		m_defaultValue = defaultValue;
		m_attributes = null;
		m_direction = dir;
	}

	#endregion

	#region Properties
	public Attribute[] Attributes
	{
		get { return m_attributes; }
		set { m_attributes = value; }
	}

	// Converter type name
	public string ConverterTypeName
	{
		get{ return m_typeConverter; }

	}
	public string ConvertTypeName
	{
		set{ m_typeConverter = value; }
	}

	public object DefaultValue
	{
		get { return m_defaultValue; }
		set { m_defaultValue = value; }
	}

	public string Description
	{
		get { return m_description; }
		set { m_description = value; }
	}

	// Editor type name
	public string EditorTypeName
	{
		get{ return m_editor; }
		set { m_editor = value; }
	}

	public string Name
	{
		get { return m_name; }
		set { m_name = value; }
	}

	public string TypeName
	{
		get { return m_type; }
		set { m_type = value; }
	}

	public string DummyTypeName
	{
		// Falls back to TypeName on the first read and stores that value, so later TypeName
		// changes are not reflected once it has been read.
		get 
		{ 
		    if (m_dummyType == null)
		    {
			m_dummyType = m_type;
		    }
		    return m_dummyType; 
		}
		set { m_dummyType = value; }
	}

	public Direction Direction
	{
		get { return m_direction; }
	}

	public string StringValue
	{
	    get { return m_stringValue; }
	    set { m_stringValue = value; }
	}

	#endregion
} 

// Implements "PropertySpecEventArgs" class
public class PropertySpecEventArgs : EventArgs
{
	#region Fields
	private PropertySpec m_property;
	private object m_val;
	#endregion

	#region Constructors
	public PropertySpecEventArgs(PropertySpec property, object val)
	{
		m_property = property;
		m_val = val;
	}
	#endregion

	#region Properties
	public PropertySpec Property
	{
		get { return m_property; }
	}

	public object Value
	{
		get { return m_val; }
		set { m_val = value; }
	}
	#endregion
} 

// Implements "PropertySpecDescriptor" class
public class PropertySpecDescriptor : PropertyDescriptor 
{
	#region Fields
	private PropertyBag bag;
	private PropertySpec item;
	#endregion

	#region Constructors
	public PropertySpecDescriptor(PropertySpec item, PropertyBag bag, string name, Attribute[] attrs) : base(name, attrs)
	{
		this.bag = bag;
		this.item = item;
	}
	#endregion

	#region Properties
	public override Type ComponentType 
	{
		// Reports the PropertySpec class as the component type.
		get { return item.GetType(); }
	}

	public override bool IsReadOnly 
	{
		// The property is read-only only when its attributes include ReadOnlyAttribute.Yes.
		get { return Attributes.Matches(ReadOnlyAttribute.Yes); }
	}

	public override Type PropertyType 
	{
		// Resolves the dummy type name with Type.GetType, giving null when the name cannot be
		// resolved.
		get { return Type.GetType(item.DummyTypeName); }
	}

	public string StringValue
	{
		set { item.StringValue = value; }
		get { return item.StringValue; }
	}

	#endregion

	#region Methods
	public override bool CanResetValue(object component)
	{
		// A reset is offered only when a default exists and the current value differs from it.
		if (item.DefaultValue==null)
			return false;

		return ( !Object.Equals(this.GetValue(component), item.DefaultValue) );
	}

	public override object GetValue( object component )
	{
		// The value starts as null, so if the bag's handler sets nothing, null is returned.
		PropertySpecEventArgs e = new PropertySpecEventArgs( item, null );
		bag.OnGetValue(e);

		return e.Value;
	}

	public override void ResetValue(object component)
	{
		SetValue( component, item.DefaultValue );
	}

	public override void SetValue(object component, object value)
	{
		PropertySpecEventArgs e = new PropertySpecEventArgs(item, value);
		bag.OnSetValue(e);
	}

	public override bool ShouldSerializeValue(object component)
	{
		object val = this.GetValue(component);

		// Returns false when both the value and the default are null; otherwise it returns true
		// whenever the current value differs from the default.
		if (item.DefaultValue==null && val==null)
			return false;

		return (!Object.Equals(val, item.DefaultValue));
	}
	#endregion
} 
