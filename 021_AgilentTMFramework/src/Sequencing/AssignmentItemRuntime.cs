/*
 * Declares an empty class with only a parameterless constructor that does nothing.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.CodeDom.Compiler;



namespace Agilent.TMFramework.Sequencing 
{
	public class AssignmentItemRuntime
	{
		public AssignmentItemRuntime()
		{
		}
	}
}
