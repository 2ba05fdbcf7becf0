/*
 * VeeResolver loads two assemblies by file path when the runtime in the current AppDomain cannot
 * resolve them. It is a remotable object, and the path-taking constructor hooks its handler into
 * that domain.
 */
using System;
using System.IO;
using System.Reflection;

namespace Agilent.VEE.Utils
{
	public class VeeResolver : MarshalByRefObject
	{		
		private string m_veeRunAssemblyPath;
		private string m_veeRunNameWithoutExtension;
		private string m_vee2NetAssemblyPath;
		private string m_vee2NetWithoutExtension;
		public VeeResolver()
		{
		}
		public VeeResolver(string veeRunAssemblyPath, string veeRunNameWithoutExtension)
		{
			m_veeRunAssemblyPath = veeRunAssemblyPath;
			m_veeRunNameWithoutExtension = veeRunNameWithoutExtension;
			// vee2net.dll is expected in the same folder as the given assembly.
			m_vee2NetAssemblyPath = Path.Combine(Path.GetDirectoryName(m_veeRunAssemblyPath), "vee2net.dll");
			m_vee2NetWithoutExtension = "vee2net";
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolveHandler);
		}			
		/// <summary>
		/// A null lease keeps the remoted object alive for as long as its domain lives.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
		public Assembly AssemblyResolveHandler(object sender, ResolveEventArgs args)
		{			

			Assembly returnAssembly = null;
			
			// Both names are lowercased, so the match ignores case.
			string lowercaseAssemblyName = args.Name.ToLower();
			// The display name must start with the given name, so "VeeRun" matches "veerun,
			// version=…". Any other name returns null.
			if (lowercaseAssemblyName.IndexOf(m_veeRunNameWithoutExtension.ToLower()) == 0)
			{
				returnAssembly = Assembly.LoadFrom(m_veeRunAssemblyPath);
			}
			else if (lowercaseAssemblyName.IndexOf(m_vee2NetWithoutExtension) == 0)
			{
				returnAssembly = Assembly.LoadFrom(m_vee2NetAssemblyPath);
			}

			return returnAssembly;
		}		
	}
}
