/*
 * Reflection queries that turn a loaded assembly and its types into plain records for the host.
 * QueryBasicAssemblyInfo gathers the assembly's names, attributes and exported types,
 * QueryAssemblyBrowseInfo lists a type's members for a detail level, and QueryMemberString renders
 * one member as text. Types and members reach the host as GCHandle values cast to IntPtr, which
 * callers turn back through GCHandle.Target; nothing here frees them. ResolveRef has the shape of
 * the type library converter's resolve callback and passes this as the sink in its own conversion,
 * so references nested inside a referenced library come back through it.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

public partial class AssemblyReflector
{
	/// <summary>
	/// Names, attributes and public types of a loaded assembly; each type carries a GCHandle that
	/// the host frees.
	/// </summary>
	public ManagedAssemblyInfo QueryBasicAssemblyInfo(Assembly assembly)
	{
		ManagedAssemblyInfo info = new ManagedAssemblyInfo();
		AssemblyName name = assembly.GetName();
		info.Name = name.Name;
		info.DisplayName = assembly.FullName;
		info.FileName = assembly.Location;
		info.IsInGAC = assembly.GlobalAssemblyCache;
		// With inherit set to false, only an attribute placed on the assembly itself counts.
		info.IsPrimaryInterop = assembly.IsDefined(typeof(PrimaryInteropAssemblyAttribute), false);

		// Each attribute lookup takes the first instance only; a missing attribute leaves that
		// field at its default.
		object[] attrs = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
		if (attrs.Length > 0)
			info.Title = ((AssemblyTitleAttribute)attrs[0]).Title;
		attrs = assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
		if (attrs.Length > 0)
			info.Description = ((AssemblyDescriptionAttribute)attrs[0]).Description;
		attrs = assembly.GetCustomAttributes(typeof(GuidAttribute), false);
		if (attrs.Length > 0)
			info.Guid = ((GuidAttribute)attrs[0]).Value;

		// GetExportedTypes includes public nested types, which is why IsNested is checked below.
		foreach (Type type in assembly.GetExportedTypes())
		{
			TypeKind kind;
			// The order of tests matters: an enum is also a value type, so IsEnum must come before
			// IsValueType; delegates and other reference types end up as classes.
			if (type.IsInterface)
				kind = TypeKind.IsInterface;
			else if (type.IsEnum)
				kind = TypeKind.IsEnum;
			else if (type.IsValueType)
				kind = TypeKind.IsStruct;
			else
				kind = TypeKind.IsClass;
			// The nested flag is OR'ed onto the base kind, so the class test below masks the bit
			// rather than comparing for equality.
			if (type.IsNested)
				kind |= TypeKind.IsNested;

			ManagedTypeInfo typeInfo = new ManagedTypeInfo(kind);
			typeInfo.Name = type.FullName;
			// The handle keeps the Type reachable while the host holds only the IntPtr; it stays
			// allocated until GCHandle.Free is called on it.
			typeInfo.Type = (IntPtr)GCHandle.Alloc(type);
			if ((kind & TypeKind.IsClass) != 0)
			{
				ManagedClassInfo classInfo = new ManagedClassInfo();
				EventInfo[] events = type.GetEvents();
				string[] eventNames = new string[events.Length];
				for (int i = 0; i < events.Length; i++)
					eventNames[i] = events[i].Name;
				classInfo.EventNames = eventNames;
				// A class counts as a control only when it is concrete, assignable to m_tControl,
				// and assignable to neither m_tForm nor m_tMdiClient.
				classInfo.IsControl = !type.IsAbstract && m_tControl.IsAssignableFrom(type)
					&& !m_tForm.IsAssignableFrom(type) && !m_tMdiClient.IsAssignableFrom(type);
				typeInfo.ClassInfo = classInfo;
			}
			// Keyed by FullName, which for a nested type joins outer and inner names with '+'.
			info.ManagedTypeInfos[type.FullName] = typeInfo;

			string ns = type.Namespace;
			// A type in the global namespace has a null Namespace and adds to neither list; the
			// Contains check means each namespace is split only the first time it is seen.
			if (ns != null && !info.Namespaces.Contains(ns))
			{
				info.Namespaces.Add(ns);
				int dot = ns.IndexOf('.');
				// For example "Agilent.Io.Visa" gives the top level "Agilent", while "System" with
				// no dot is its own top level.
				string topLevel = dot < 0 ? ns : ns.Substring(0, dot);
				if (!info.TopLevelNamespaces.Contains(topLevel))
					info.TopLevelNamespaces.Add(topLevel);
			}
		}
		return info;
	}

	/// <summary>
	/// The members of a type as ManagedBrowseInfos: constructors for CreateOnly, then the declared
	/// public members for Basic, or all public members for Full. A nonzero instanceOnly leaves
	/// constructors and static members out (members reached through a property or field).
	/// </summary>
	public ArrayList QueryAssemblyBrowseInfo(Type type, DetailLevel detailLevel, int instanceOnly)
	{
		ArrayList result = new ArrayList();
		// Constructors are listed only for concrete, non-interface types and only when
		// instanceOnly is zero; they carry kStatic because they are called without an instance.
		if (instanceOnly == 0 && !type.IsInterface && !type.IsAbstract)
		{
			foreach (ConstructorInfo ci in type.GetConstructors())
				AddBrowseInfo(result, ci, MemberKinds.kConstructor | MemberKinds.kStatic);
		}
		// With CreateOnly and a nonzero instanceOnly the list comes back empty.
		if (detailLevel == DetailLevel.CreateOnly)
			return result;

		// Worked flags: Basic with instanceOnly 0 gives Public|Instance|Static|DeclaredOnly; Full
		// with instanceOnly 0 gives Public|Instance|Static|FlattenHierarchy; Full with
		// instanceOnly 1 gives Public|Instance.
		BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
		if (instanceOnly == 0)
			flags |= BindingFlags.Static;
		if (detailLevel == DetailLevel.Basic)
			flags |= BindingFlags.DeclaredOnly;
		else if (instanceOnly == 0)
			flags |= BindingFlags.FlattenHierarchy;

		// GetMembers also returns instance constructors and nested types; they fall to the default
		// case and are skipped, so constructors appear once, from the loop above.
		foreach (MemberInfo mi in type.GetMembers(flags))
		{
			int kind = 0;
			bool isStatic = false;
			switch (mi.MemberType)
			{
				case MemberTypes.Method:
					MethodInfo method = (MethodInfo)mi;
					// Special-name methods (property and event accessors, operators) are dropped
					// so accessors show up only through their property or event.
					if (method.IsSpecialName)
						continue;
					kind = MemberKinds.kMethod;
					// kSub marks a member that yields no value: a void method here, a write-only
					// property below.
					if (method.ReturnType.Equals(typeof(void)))
						kind |= MemberKinds.kSub;
					isStatic = method.IsStatic;
					break;
				case MemberTypes.Property:
					PropertyInfo pi = (PropertyInfo)mi;
					kind = MemberKinds.kProperty;
					if (!pi.CanRead)
						kind |= MemberKinds.kSub;
					// A property's staticness comes from its getter, or from its setter when it
					// cannot be read; a null accessor counts as instance.
					MethodInfo accessor = pi.CanRead ? pi.GetGetMethod() : pi.GetSetMethod();
					isStatic = accessor != null && accessor.IsStatic;
					break;
				case MemberTypes.Field:
					FieldInfo fi = (FieldInfo)mi;
					// Every field of an enum type is tagged kEnum and every other field
					// kValueType, whatever the field's own type.
					kind = type.IsEnum ? MemberKinds.kEnum : MemberKinds.kValueType;
					isStatic = fi.IsStatic;
					break;
				case MemberTypes.Event:
					kind = MemberKinds.kEvent;
					MethodInfo add = ((EventInfo)mi).GetAddMethod();
					// An event's staticness comes from its add accessor.
					isStatic = add != null && add.IsStatic;
					break;
				default:
					continue;
			}
			if (isStatic)
				kind |= MemberKinds.kStatic;
			// Methods, properties, fields and events all reach this point with the kStatic bit
			// already merged into kind.
			AddBrowseInfo(result, mi, kind);
		}
		return result;
	}

	/// <summary>
	/// A member as text: "Name(a, b)" for methods and constructors (the type's name for a
	/// constructor), "Name[i]" for indexed properties, the plain name otherwise. A nonzero
	/// withTypes puts each parameter's type before its name and the value's type before the member.
	/// </summary>
	public string QueryMemberString(MemberInfo memberInfo, int memberKind, int withTypes)
	{
		StringBuilder sb = new StringBuilder();
		ParameterInfo[] parameters = null;
		Type valueType = null;
		string name = memberInfo.Name;

		if (memberInfo is ConstructorInfo)
		{
			// A constructor is shown under its type's short name; valueType stays null, so no type
			// is written before it.
			name = memberInfo.DeclaringType.Name;
			parameters = ((ConstructorInfo)memberInfo).GetParameters();
		}
		else if (memberInfo is MethodInfo)
		{
			parameters = ((MethodInfo)memberInfo).GetParameters();
			valueType = ((MethodInfo)memberInfo).ReturnType;
		}
		else if (memberInfo is PropertyInfo)
		{
			parameters = ((PropertyInfo)memberInfo).GetIndexParameters();
			valueType = ((PropertyInfo)memberInfo).PropertyType;
		}
		else if (memberInfo is FieldInfo)
		{
			valueType = ((FieldInfo)memberInfo).FieldType;
		}
		else if (memberInfo is EventInfo)
		{
			valueType = ((EventInfo)memberInfo).EventHandlerType;
		}

		// A void result is left out, so with types a void method reads like "Close(Int32 mode)"
		// and a field like "Int32 Count".
		if (withTypes != 0 && valueType != null && !valueType.Equals(typeof(void)))
			sb.Append(valueType.Name).Append(' ');
		sb.Append(name);

		bool isProperty = memberInfo is PropertyInfo;
		// Fields and events have no parameter list; a property gets brackets only when indexed,
		// while a method always gets parentheses, "Reset()" even with no parameters.
		if (parameters != null && (!isProperty || parameters.Length > 0))
		{
			sb.Append(isProperty ? '[' : '(');
			for (int i = 0; i < parameters.Length; i++)
			{
				if (i > 0)
					sb.Append(", ");
				Type pt = parameters[i].ParameterType;
				// A by-ref parameter is written with "out " or "ref " and its element type, so
				// "out int x" with types becomes "out Int32 x".
				if (pt.IsByRef)
				{
					sb.Append(parameters[i].IsOut ? "out " : "ref ");
					pt = pt.GetElementType();
				}
				if (withTypes != 0)
					sb.Append(pt.Name).Append(' ');
				sb.Append(parameters[i].Name);
			}
			sb.Append(isProperty ? ']' : ')');
		}
		return sb.ToString();
	}

	/// <summary>
	/// Called while a type library is converted: converts a type library it references into an
	/// interop assembly of its own (once per library) and saves it beside the others.
	/// </summary>
	public Assembly ResolveRef(object typeLib)
	{
		// The library's name keys the cache, so each referenced type library is converted at most
		// once per reflector.
		string name = Marshal.GetTypeLibName((System.Runtime.InteropServices.ComTypes.ITypeLib)typeLib);
		Assembly assembly = m_loadedAssembliesByName[name] as Assembly;
		if (assembly == null)
		{
			// A library named "Foo" is written as "Interop.Foo.dll".
			string fileName = "Interop." + name + ".dll";
			// Passing this as the sink makes the converter call ResolveRef again for libraries
			// this one references.
			AssemblyBuilder builder = m_typeLibConverter.ConvertTypeLibToAssembly(typeLib, fileName, TypeLibImporterFlags.None, this, null, null, null, null);
			builder.Save(fileName);
			// The list is created on first use and records every interop file written.
			if (m_generatedAssemblyFiles == null)
				m_generatedAssemblyFiles = new ArrayList();
			m_generatedAssemblyFiles.Add(fileName);
			// The builder is cached under the library name and returned as the resolved Assembly.
			m_loadedAssembliesByName[name] = builder;
			assembly = builder;
		}
		return assembly;
	}

	/// <summary>
	/// The entry's Name is the untyped member string; each call allocates a new GCHandle, so each
	/// listing of a type allocates a handle per member it adds.
	/// </summary>
	private void AddBrowseInfo(ArrayList list, MemberInfo mi, int kind)
	{
		ManagedBrowseInfo mbi = new ManagedBrowseInfo();
		mbi.Name = QueryMemberString(mi, kind, 0);
		mbi.MemberKind = kind;
		mbi.MemberInfo = (IntPtr)GCHandle.Alloc(mi);
		list.Add(mbi);
	}
}
