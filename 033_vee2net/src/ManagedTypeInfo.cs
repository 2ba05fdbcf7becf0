/*
 * Carries reflection results across an application domain boundary. ManagedParameterInfo is
 * serializable and so travels as a copy. ManagedClassInfo, ManagedTypeInfo and ManagedAssemblyInfo
 * derive from MarshalByRefObject and are used through proxies whose lease never expires.
 * ManagedAssemblyInfo groups an assembly's descriptive strings, its flags and its lists of types
 * and namespaces. A ManagedTypeInfo holds a GCHandle pointer to its Type plus optional class
 * details in a ManagedClassInfo.
 */
using System;
using System.Collections;

/// <summary>
/// Plain data with no remoting base class, so each receiver gets its own copy.
/// </summary>
[Serializable]
public class	ManagedParameterInfo
{
	/* Construction */
	public ManagedParameterInfo()
	{
		m_name = null;
		m_isOut = 0;
	}

	private string m_name;
	public string Name
	{
		get
		{
			return m_name;
		}
		set
		{
			m_name = value;
		}
	}
	
	private int m_isOut;
	public int IsOut
	{
		get
		{
			return m_isOut;
		}
		set
		{
			m_isOut = value;
		}
	}
}

public class	ManagedClassInfo : MarshalByRefObject 
{

	public override object InitializeLifetimeService()
	{
		return null;
	}

	/// <summary>
	/// The array is stored as given, with no copy, and stays null until set.
	/// </summary>
	private string[] m_eventNames;
	public string[] EventNames
	{
		get
		{
			return m_eventNames;
		}
		set
		{
			m_eventNames = value;
		}

	}
	
	// Specialized information for controls
	private bool m_isControl;
	public bool IsControl
	{
		// U1 marshalling exposes the bool to native callers as a single byte instead of the
		// default four-byte form.
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		get
		{
			return m_isControl;
		}
		[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		set
		{
			m_isControl = value;
		}
	}
}

public class	ManagedTypeInfo : MarshalByRefObject 
{
	/* Construction */
	public ManagedTypeInfo(TypeKind kind)
	{
		// The kind is fixed at construction but can still be changed through the TypeKind setter.
		m_kind = kind;
	}

	public override object InitializeLifetimeService()
	{
		return null;
	}

	/* Public Properties */
	private string m_name;
	public string Name
	{
		get
		{
			return m_name;
		}
		set
		{
			m_name = value;
		}
	}

	private IntPtr m_type;
	public IntPtr Type
	{
		get
		{
			return m_type;
		}
		set
		{
			// Like ManagedBrowseInfo.MemberInfo, the setter frees the handle it replaces, so each
			// instance owns its stored handle; assign IntPtr.Zero to release it.
			IntPtr zero = new IntPtr(0);
			if (m_type != zero)
			{
				System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)m_type;
				handle.Free();
			}
			m_type = value;
		}
	}
	
	private TypeKind m_kind;
	public TypeKind TypeKind
	{
		get
		{
			return m_kind;
		}
		set
		{
			m_kind = value;
		}
	}

	// Extra information for classes
	private ManagedClassInfo m_classInfo;
	/// <summary>
	/// Stays null unless assigned, so callers must test it before use.
	/// </summary>
	public ManagedClassInfo ClassInfo
	{
		get
		{
			return m_classInfo;
		}
		set
		{
			m_classInfo = value;
		}
	}
}

public class 	ManagedAssemblyInfo : MarshalByRefObject
{
	/* Construction */
	public ManagedAssemblyInfo()
	{
		/* Initialization of primitive types */
		m_isPrimaryInterop = false;

		/* Initialization of lists */
		m_managedTypeInfos = new SortedList();
		m_topLevelNamespaces = new ArrayList();
		m_namespaces = new ArrayList();
	}

	public override object InitializeLifetimeService()
	{
		return null;
	}

	/* Public Properties */
	private string m_title;
	public string Title
	{
		get
		{
			return m_title;
		}
		set
		{
			m_title = value;
		}
	}
	
	private string m_description;
	public string Description
	{
		get
		{
			return m_description;
		}
		set
		{
			m_description = value;
		}
	}
	
	private string m_fileName;
	public string FileName
	{
		get
		{
			return m_fileName;
		}
		set
		{
			m_fileName = value;
		}
	}

	private string m_name;
	public string Name
	{
		get
		{
			return m_name;
		}
		set
		{
			m_name = value;
		}
	}
	
	private string m_displayName;
	public string DisplayName
	{
		get
		{
			return m_displayName;
		}
		set
		{
			m_displayName = value;
		}
	}
	
	private string m_guid;
	public string Guid
	{
		get
		{
			return m_guid;
		}
		set
		{
			m_guid = value;
		}
	}

	private bool m_isInGAC;
	public bool IsInGAC
	{
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		get
		{
			return m_isInGAC;
		}
		[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		set
		{
			m_isInGAC = value;
		}
	}
	
	private bool m_isPrimaryInterop;
	public bool IsPrimaryInterop
	{
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		get
		{
			return m_isPrimaryInterop;
		}
		[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		set
		{
			m_isPrimaryInterop = value;
		}
	}

	/// <summary>
	/// A SortedList enumerates in key order, not insertion order. The setter may replace the list,
	/// even with null.
	/// </summary>
	private SortedList m_managedTypeInfos;
	public SortedList ManagedTypeInfos
	{
		get
		{	
			return m_managedTypeInfos;
		}
		set
		{
			m_managedTypeInfos = value;
		}
	}
	
	private ArrayList m_topLevelNamespaces;
	public ArrayList TopLevelNamespaces
	{
		get
		{	
			return m_topLevelNamespaces;
		}
		set
		{
			m_topLevelNamespaces = value;
		}
	}
	
	private ArrayList m_namespaces;
	public ArrayList Namespaces
	{
		get
		{	
			return m_namespaces;
		}
		set
		{
			m_namespaces = value;
		}
	}

	private ArrayList m_generatedAssemblies;
}
