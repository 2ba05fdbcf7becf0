namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// The editor of a sequence variable (<see cref="PropertyDefinition"/>): it shows the variable
	/// in the property grid of the <see cref="DefaultEditor"/>.
	/// </summary>
	public class PropertyEditor : DefaultEditor
	{
	}
}
