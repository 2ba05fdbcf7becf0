/*
 * Declares two serializable exception types for failures to create or to instantiate a delegate
 * bridge, each with the usual message and inner-exception constructors. It also holds the state of
 * a generator that keeps its inputs and exposes its results. The constructor only stores its
 * arguments. CompiledAssembly and GenerateException return null until something assigns their
 * fields.
 */
using System;
using System.Collections;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Serializable so the exception can be marshalled across an application domain boundary.
/// </summary>
[Serializable]
public class CreateDelegateBridgeException : ApplicationException
{
	public CreateDelegateBridgeException(string message, Exception inner) : base(message, inner) {}
	public CreateDelegateBridgeException(string message) : base(message) {}
	public CreateDelegateBridgeException() {}
}

[Serializable]
public class InstantiateDelegateBridgeException : ApplicationException
{
	public InstantiateDelegateBridgeException(string message, Exception inner) : base(message, inner) {}
	public InstantiateDelegateBridgeException(string message) : base(message) {}
	public InstantiateDelegateBridgeException() {}
}

internal partial class DelegateBridgeAssemblyGenerator
{
	/// <summary>
	/// No argument is validated or copied. Both ArrayList arguments are kept by reference, so later
	/// changes made by the caller are seen here.
	/// </summary>
	public DelegateBridgeAssemblyGenerator(string veeRunAssemblyPath,
		string assemblyVersion,
		string delegateBridgeClassName,
		string sourceFileName,
		string compiledFileName,
		Assembly sourceTypeAssembly,
		ArrayList delegateTypes,
		ArrayList eventNames)
	{
		m_veeRunAssemblyPath = veeRunAssemblyPath;
		m_assemblyVersion = assemblyVersion;
		m_sourceTypeAssembly = sourceTypeAssembly;
		m_delegateTypes = delegateTypes;
		m_eventNames = eventNames;
		m_delegateBridgeClassName = delegateBridgeClassName;
		m_sourceFileName = sourceFileName;
		m_compiledFileName = compiledFileName;
	}

	public Exception GenerateException
	{
		get
		{
			return m_exception;
		}
	}

	public Assembly CompiledAssembly
	{
		get
		{
			return m_compiledAssembly;
		}
	}

	private Assembly m_compiledAssembly;
	private string m_veeRunAssemblyPath;
	private string m_assemblyVersion;
	private Assembly m_sourceTypeAssembly;
	private ArrayList m_delegateTypes;
	private ArrayList m_eventNames;
	private string m_delegateBridgeClassName;
	private string m_sourceFileName;
	private string m_compiledFileName;
	private Exception m_exception;
}
