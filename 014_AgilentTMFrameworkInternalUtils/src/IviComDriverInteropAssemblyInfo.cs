/*=============================================================================

	This file has an IviComDriverInteropAssemblyInfo class.  This class stores information needed to
	instantiate IVI-C and VISA COM drivers using .NET.

=============================================================================*/

using System;
using Microsoft.Win32;


namespace Agilent.TMFramework.InternalUtils
{
	/// <summary>
	/// This class stores information needed to
	/// instantiate IVI-C and VISA COM drivers using .NET.
	/// </summary>
	public sealed class IviComDriverInteropAssemblyInfo
	{
		public IviComDriverInteropAssemblyInfo()
		{
		}

		#region Public properties

		public string AssemblyName
		{
			set
			{
				if(value == null)
					m_assemblyName = String.Empty;
				else
					m_assemblyName = value;
			}
			get
			{
				return m_assemblyName;
			}
		}

		public string CoclassName
		{
			set
			{
				if(value == null)
					m_coclassName = String.Empty;
				else
					m_coclassName = value;
			}
			get
			{
				return m_coclassName;
			}
		}

		public string TypeName
		{
			set
			{
				if(value == null)
					m_typeName = String.Empty;
				else
					m_typeName = value;
			}
			get
			{
				return m_typeName;
			}
		}

		public string CodeBase
		{
			set
			{
				if(value == null)
					m_codeBase = String.Empty;
				else
					m_codeBase = value;
			}
			get
			{
				return m_codeBase;
			}
		}

		#endregion
		private string m_assemblyName = String.Empty;
		private string m_coclassName = String.Empty;
		private string m_typeName = String.Empty;

		private string m_codeBase = String.Empty;
	}
}
