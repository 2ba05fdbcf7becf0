/*
 * Property bag that stores its values in a hashtable keyed by property name, reachable both
 * through the indexer and through the get and set value hooks.
 */
using System.Collections;

public class PropertyTable : PropertyBag 
{

	private System.Collections.Hashtable propValues;

	public PropertyTable() 
	{
		propValues = new Hashtable();
	}

	public object this[string key] 
	{
		get { return propValues[key]; }
		set { propValues[key] = value; }
	}

	public override void OnGetValue(PropertySpecEventArgs e) 
	{
		// An unknown name yields null, because Hashtable returns null for absent keys.
		e.Value = propValues[e.Property.Name];
		base.OnGetValue (e);
	}

	public override void OnSetValue(PropertySpecEventArgs e) 
	{
		// The value is stored before the base call, so a later get returns it.
		propValues[e.Property.Name] = e.Value;
		base.OnSetValue (e);
	}
}
