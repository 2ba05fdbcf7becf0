using System;
using System.IO;
using System.Reflection;
namespace Agilent.TMToolkit.AssemblyLoaderUtils
{
	/// <summary>
	/// Reads the class name and namespace stored in an assembly's configuration attribute.
	/// </summary>
	public class AssemblyLoader:MarshalByRefObject //inherit MarshalByRefObject type for remoting
	{
		// m_AssemblyPath used to store the path for loading assembly
		private string m_assemblyPath;

		/// <summary>
		/// constructor for AssemblyLoader Type
		/// </summary>
		/// <param name="assemblyPath">the path for hosting assembly resides</param>
		public AssemblyLoader(string assemblyPath)
		{
			m_assemblyPath = assemblyPath;
		}
		/// <summary>
		/// loads the assembly and reads "className nameSpace" from its AssemblyConfigurationAttribute
		/// </summary>
		public void GetNameSpaceClassName(ref string nameSpace, ref string className)
		{
			// Checking first gives a FileNotFoundException that carries the path before any load
			// is tried.
			if( !File.Exists(m_assemblyPath) )
			{
				throw new FileNotFoundException("File Not Found", m_assemblyPath);
			}
			// load assembly from the given path
			Assembly assembly=null;
			try
			{
				assembly = Assembly.LoadFrom(m_assemblyPath);
			}
			catch(Exception)
			{
				throw;
			}

			//use reflection to read the configuration attribute of loaded assembly
			object[] properties=
				assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute),true);
			// Only the first configuration attribute found is used; any others are ignored.
			string configuration=String.Empty;
			foreach(object property in properties)
			{
				AssemblyConfigurationAttribute configureProperty=property as AssemblyConfigurationAttribute;
				if(configureProperty!=null)
				{
					configuration=configureProperty.Configuration;
					break;
				}
			}

			// check if this property is empty
			if(configuration==string.Empty)
			{
				className=string.Empty;
				nameSpace=string.Empty;
				return;
			}
			else
			{
				// Only the first space splits the text, so "Foo My.Ns" gives class "Foo" and
				// namespace "My.Ns"; any later spaces stay in the namespace.
				int position=configuration.IndexOf(" ");
				// No space (-1), a leading space (0) or a trailing space leaves one part empty, so
				// both outputs are cleared instead.
				if(position < 1 || position==configuration.Length - 1)
				{
					className=string.Empty;
					nameSpace=string.Empty;
					return;
				}
				else
				{
					className=configuration.Substring(0,position);
					nameSpace=configuration.Substring(position+1);
				}
			}
		}//end for GetNameSpaceClassName method
	}//end for class AssemblyLoader
}//end for namespace
