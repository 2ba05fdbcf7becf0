/*
 * Loads managed assemblies into the current application domain and reports on them to a caller
 * that reaches this object through remoting. Assemblies arrive by file path or display name and
 * are summarized into ManagedAssemblyInfo objects by QueryBasicAssemblyInfo. Type and MemberInfo
 * objects are passed in as IntPtr values that are GCHandles. Each is turned back into its object
 * with an explicit GCHandle cast, and the caller releases it with FreeGCHandle. To learn which
 * dependencies fail to load, call InstallResolveEventHandler, then LoadAssembly, then read
 * UnresolvedAssemblies, and only after that call UninstallResolveEventHandler.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Ivi.SessionFactory.Interop;
using System.Drawing.Design;
using System.Xml.XPath;

public partial class	AssemblyReflector : MarshalByRefObject, ITypeLibImporterNotifySink 
{
	/* Construction */
	public AssemblyReflector()
	{
		/* Initialize collections */
		m_loadedAssemblies = new Hashtable();
		m_loadedAssembliesByName = new Hashtable();
		/* Create a new typelib converter instance */
		m_typeLibConverter = new TypeLibConverter();
	}

	/// <summary>
	/// A null lease means remoting never expires this object, so a client can hold its proxy
	/// indefinitely.
	/// </summary>
	public override object InitializeLifetimeService()
	{
		return null;
	}

	/* True visible properties */
	public ArrayList GeneratedAssemblyFiles
	{
		get
		{
			return m_generatedAssemblyFiles;
		}
	}
	
	/* This read-only property will be filled in with unresolved assembly names during
	InstallResolveEventHandler/UninstallResolveEventHandler calls via the event handler */
	public ArrayList UnresolvedAssemblies
	{
		// Null except between InstallResolveEventHandler and UninstallResolveEventHandler; each
		// install starts an empty list.
		get
		{
			return m_unresolvedAssemblies;
		}
	}

	public ManagedAssemblyInfo QueryBasicAssemblyInfoFromFile(string fileName)
	{
		ManagedAssemblyInfo result;
		Assembly loadedAssembly = null;
		
		/* This needs a try-catch block in case the assembly name cannot be loaded because, for example, it has dependencies
		which are not present in the machine. In that case, we must produce a METHOD ERROR but continue on */
		try
		{
			// Any load failure, such as a missing dependency, makes the method return null, so
			// callers must test for null rather than catch.
			loadedAssembly = Assembly.LoadFrom(fileName);
		}
		catch (System.Exception e)
		{
			return null;
		}
		
		if (loadedAssembly != null)
		{
			result = QueryBasicAssemblyInfo(loadedAssembly);
			result.FileName = fileName;
		
			return result;
		}
		return null;
	}
	
	public ManagedAssemblyInfo[] QueryBasicReferencedAssemblyInfos(string displayName, int isIVICOM)
	{
		ManagedAssemblyInfo[] referencedAssemblyInfos = null;

		try
		{
			Assembly loadedAssembly;
			AssemblyName[] referencedAssemblyNames;
			
			loadedAssembly = Assembly.Load (displayName);
			referencedAssemblyNames = loadedAssembly.GetReferencedAssemblies ();
			
			// A nonzero isIVICOM reserves one extra slot at the end for the IVI session factory
			// assembly. With three references the array has four entries: indices 0 to 2 for the
			// references and 3 for the factory.
			if (isIVICOM == 0)
			{
				referencedAssemblyInfos = new ManagedAssemblyInfo[referencedAssemblyNames.Length];
			}
			else
			{
				referencedAssemblyInfos = new ManagedAssemblyInfo[referencedAssemblyNames.Length + 1];
			}

			int	i;
			for (i = 0; i < referencedAssemblyNames.Length; ++i)
			{
				loadedAssembly = Assembly.Load (referencedAssemblyNames[i].FullName);
				referencedAssemblyInfos[i] = QueryBasicAssemblyInfo (loadedAssembly);
			}

			if (isIVICOM != 0)
			{
				// After the loop, i equals referencedAssemblyNames.Length, which is the reserved
				// last slot.
				referencedAssemblyInfos[i] = QueryBasicAssemblyInfo (m_iviSessionFactoryAssembly);
			}
		}
		catch (System.Exception e)
		{
			// If any single reference fails to load, the whole array is discarded and null is
			// returned.
			return null;
		}

		return referencedAssemblyInfos;
	}
	
	/* AssemblyResolveEventHandler event handler added to AppDomain.CurrentDomain in InstallResolveEventHandler,
	called during LoadAssembly and removed in UninstallResolveEventHandler */
	public Assembly AssemblyResolveEventHandler(Object sender, ResolveEventArgs args)
	{
		// Records each failed name once and never records the skipped name, using a case-sensitive
		// comparison. Returning null leaves the load failing as before, so the handler only
		// observes.
		if (m_unresolvedAssemblies.IndexOf(args.Name) < 0 && String.Compare(args.Name, m_skippedAssembly) != 0)
		{
			m_unresolvedAssemblies.Add(args.Name);
		}
		return null;
	}
	
	public void InstallResolveEventHandler(string skippedAssembly)
	{
		// A fresh list per install drops names gathered by an earlier install.
		m_unresolvedAssemblies = new ArrayList();
		m_skippedAssembly = skippedAssembly;
		// Must be installed before LoadAssembly is called, or that call's failures are not
		// recorded.
		AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(AssemblyResolveEventHandler);
	}
	
	public void UninstallResolveEventHandler()
	{
		m_unresolvedAssemblies = null;
		m_skippedAssembly = null;
		// Removing with a new delegate works because delegates with the same target and method
		// compare equal.
		AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(AssemblyResolveEventHandler);
	}

	public void LoadAssembly(string displayName, string assemblyFileName)
	{
		/* This needs a try-catch block in case the assembly name cannot
		be loaded because, for example, it has dependencies
		which are not present in the machine. In that case, we must 
		produce an VEEMETHOD ERROR but continue on */
		try
		{
			Assembly loadedAssembly;
			// The loaded Assembly is discarded; the call only leaves the assembly loaded in the
			// current domain, or throws.
			loadedAssembly = Assembly.Load (displayName);
		}
		catch (FileNotFoundException E)
		{
			try
			{
				Vee2NetUtils.CopyAssemblyToDirectory (AppDomain.CurrentDomain.BaseDirectory, assemblyFileName);
			}
			catch (System.Exception)
			{
			}

			// Any exception from this retry, including FileLoadException, reaches the caller.
			try
			{
				Assembly loadedAssembly;
				loadedAssembly = Assembly.Load (displayName);
			}
			catch (FileLoadException)
			{
				throw;
			}
		}
	}

	/* Retrieve detailed assembly information */
	public ArrayList QueryAssemblyBrowseInfo(IntPtr intPtrType)
	{
		// A zero pointer yields null instead of a failed handle conversion.
		if (intPtrType == IntPtr.Zero)
			return null;
		
		// The pointer must come from a live GCHandle whose target is a Type; the handle stays
		// allocated until FreeGCHandle is called.
		GCHandle gcHandle = (GCHandle)intPtrType;
		Type type = (Type) gcHandle.Target;
		
		return QueryAssemblyBrowseInfo(type, DetailLevel.Full, 0);
	}

	public string QueryMemberString(IntPtr pMemberInfo, int memberKind, int withTypes)
	{
		// Unlike QueryAssemblyBrowseInfo, this does not check for a zero pointer.
		GCHandle gcHandle = (GCHandle) pMemberInfo;
		MemberInfo memberInfo = (MemberInfo) gcHandle.Target;

		return QueryMemberString(memberInfo, memberKind, withTypes);
	}

	public string GetTypeNameFromTypeIntPtr(IntPtr intPtrType)
	{
		string assemblyQualifiedName;
		try
		{
			Type type = null;
			if (intPtrType != IntPtr.Zero)
			{
				GCHandle gcHandle = (GCHandle)intPtrType;
				type = (Type) gcHandle.Target;
			}
			// For a zero pointer, type stays null and this line throws. That exception, like any
			// other here, becomes a null result.
			assemblyQualifiedName = type.AssemblyQualifiedName;
		}
		catch (System.Exception)
		{
			assemblyQualifiedName = null;
		}
		return assemblyQualifiedName;
	}
	
	public string GetAssemblyQualifiedTypeName(string typeName, string assemblyDisplayName)
	{
		Assembly a = Assembly.Load(assemblyDisplayName);
		// Looks the type up case-insensitively and returns null when it is absent, but a failure
		// to load the assembly itself propagates.
		Type t = a.GetType(typeName, false, true);

		if (t != null)
		{
			return t.AssemblyQualifiedName;
		}

		return null;
	}
	
	/// <summary>
	/// Each handle must be freed exactly once; after this the pointer must not be used again.
	/// </summary>
	public void FreeGCHandle(IntPtr pGCHandle)
	{
		GCHandle gcHandle = (GCHandle)pGCHandle;
		gcHandle.Free();
	}
	
	// ITypeLibImporterNotifySink implementation
	public void ReportEvent(ImporterEventKind eventKind, int code, String msg)
	{
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public bool IsDataTypeSupportedByVEE(Type type)
	{
		// Only these seven exact types qualify. Type.Equals matches neither derived types nor
		// enums, so an enum or an Int64 returns false.
		if (!type.Equals(typeof(System.Boolean))
			&& !type.Equals(typeof(System.Byte))
			&& !type.Equals(typeof(System.Double))
			&& !type.Equals(typeof(System.Int16))
			&& !type.Equals(typeof(System.Int32))
			&& !type.Equals(typeof(System.Single))
			&& !type.Equals(typeof(System.String)))
		{
			return false;
		}

		return true;
	}
	
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public bool IsDataTypeOrElementTypeSupportedByVEE(Type type)
	{
		if (IsDataTypeSupportedByVEE(type))
		{
			return true;
		}

		// An array qualifies when its element type is one of the seven. For int[][] the element
		// type is int[], which is not, so jagged arrays return false.
		if (type.IsArray && IsDataTypeSupportedByVEE(type.GetElementType()))
		{
			return true;
		}
			
		return false;
	}

	/* Private helpers */	
	private Hashtable m_loadedAssemblies;
	private Hashtable m_loadedAssembliesByName;
	private TypeLibConverter m_typeLibConverter;
	private ArrayList m_generatedAssemblyFiles;
	
	/* Used by the resolve event handler */
	private ArrayList m_unresolvedAssemblies;
	private string m_skippedAssembly;

	/// <summary>
	/// These static fields are set once by the type constructor and shared by every instance.
	/// </summary>
	private static Assembly m_iviSessionFactoryAssembly;
	private static Type m_tControl;
	private static Type m_tForm;
	private static Type m_tUserControl;
	private static Type m_tMdiClient;
	
	static AssemblyReflector()
	{
		// An IviSessionFactoryClass instance is created only to find its assembly. If that fails,
		// the type initializer fails and the class cannot be used.
		m_iviSessionFactoryAssembly = new IviSessionFactoryClass().GetType().Assembly;
		m_tControl = typeof(Control);
		m_tForm = typeof(Form);
		m_tUserControl = typeof(UserControl);
		m_tMdiClient = typeof(MdiClient);
	}
}
