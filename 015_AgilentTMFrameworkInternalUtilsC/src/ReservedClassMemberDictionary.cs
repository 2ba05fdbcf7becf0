using System;
using System.Collections.Specialized;
using System.Reflection;

namespace Agilent.TMFramework.InternalUtils.CodeGen
{
	/// <summary>
	/// A dictionary object containing the reserved keywords of a code branch class (currently only implmented
	/// for classes).
	/// </summary>
	/// <remarks>This class allows you to keep track of the names of type members of a branch so that you can ensure
	/// that generated members don't conflict with reserved names. If you have multiple code branches that have
	/// a common base type, you can use the constructor that takes a base type so as to include all of the reserved
	/// names of the base type in your reserved names. Since the code branches are in different files, the individual
	/// code branches may not see the other code branches, so you must do this manually at design time. If you 
	/// generate a class that is derived further down, your reserved member names dictionary will contain all
	/// of the names in the base dictionary. This keeps you from worrying about what names have been reserved for you.
	/// </remarks>
	public class ReservedClassMemberDictionary
	{
		/// <summary>
		/// Contains the corresponding code branch class name as well as all of the type members that are publically
		/// visible in the code branch class.
		/// </summary>
		private StringDictionary m_reservedClassMemberNames;

		/// <summary>
		/// Constructs a dictionary containing of the names of the reserved members of a class.
		/// </summary>
		/// <param name="derivedClassName">Name of the class that will eventually be generated. Note 
		/// that the C# identifier naming dictionary is not case sensitive.</param>
		/// <exception cref="ArgumentNullException"><c>derivedClassName</c> is <c>null</c>.</exception>
		public ReservedClassMemberDictionary(string derivedClassName) : this (derivedClassName, typeof(object))
		{
		}

		/// <summary>
		/// Constructs a dictionary containing of the names of the reserved members of a class. In
		/// addition to the name of the class passed in, all publics names in the base <c>type</c> are
		/// also added.
		/// </summary>
		/// <param name="derivedClassName">Name of the class that will eventually be generated. Note 
		/// that the C# identifier naming dictionary is not case sensitive.</param>
		/// <param name="baseType">Base type of the class the code branch will eventually be derived from.
		/// All of the public members of the <c>baseType</c> will also be added as reserved names.</param>
		/// <exception cref="ArgumentNullException"><c>derivedClassName</c> or <c>baseType</c>
		/// is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><c>baseType</c> is not a class.</exception>
		public ReservedClassMemberDictionary(string derivedClassName, Type baseType)
		{
			// StringDictionary stores keys in lower case, so every lookup here ignores case. For
			// example, "Name" and "name" count as the same reserved name.
			m_reservedClassMemberNames = new StringDictionary();
			// A null class name throws here, because StringDictionary rejects null keys. This runs
			// before the base type is read, so the class name is always the first entry.
			m_reservedClassMemberNames.Add(derivedClassName, null);
			AddReservedClassMemberNames(baseType);
		}

		/// <summary>
		/// The dictionary of reserved names.
		/// </summary>
		public StringDictionary ReservedClassMemberNames
		{
			get
			{
				return m_reservedClassMemberNames;
			}
		}

		/// <summary>
		/// Adds a name to this dictionary of reserved names.
		/// </summary>
		/// <param name="name">Name to be added to the reserved names.</param>
		/// <exception cref="ArgumentNullException"><c>name</c> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><c>name</c> is an empty string.</exception>
		public void AddReservedClassMemberName(string name)
		{
			if (name == null)
				throw new ArgumentNullException("name");

			if (name.Length == 0)
				throw new ArgumentException("Empty string not allowed", "name");

			// Unlike the array and Type overloads, this does not check for the name first. Adding
			// a name that is already reserved, in any case, throws ArgumentException.
			m_reservedClassMemberNames.Add(name, null);
		}

		/// <summary>
		/// Adds an array of names to this dictionary of reserved names.
		/// </summary>
		/// <param name="names">Array of names to be added to the reserved names.</param>
		/// <exception cref="ArgumentNullException"><c>names</c> is <c>null</c>.</exception>
		public void AddReservedClassMemberNames(string[] names)
		{
			if (names == null)
				throw new ArgumentNullException("names");

			foreach (string name in names)
			{
				// The check skips names already present, so repeats in the array are allowed. A
				// null element throws, because StringDictionary rejects null keys.
				if (!m_reservedClassMemberNames.ContainsKey(name))
				{
					m_reservedClassMemberNames.Add(name, null);
				}
			}
		}

		/// <summary>
		/// Adds the public and protected member names of a given type and its base types.
		/// </summary>
		public void AddReservedClassMemberNames(Type type)
		{
            if (type == null)
                throw new ArgumentNullException("type");

            if (!type.IsClass)
                throw new ArgumentException("Must be a class", "type");

			// DeclaredOnly is needed because the loop below visits each base type itself.
			// NonPublic is needed so that protected members are returned at all. Private and
			// internal-only members are then filtered out by the checks in each loop.
			BindingFlags memberAccess = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | 
				BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

            // The loop walks up to System.Object, whose BaseType is null, so object's members are
            // always reserved too.
            while (type != null)
			{
                if (!m_reservedClassMemberNames.ContainsKey(type.Name))
                {
                    m_reservedClassMemberNames.Add(type.Name, null);
                }

				FieldInfo[] fields = type.GetFields(memberAccess);
				foreach (FieldInfo field in fields)
				{
                    // IsFamily is protected and IsFamilyOrAssembly is protected internal. Both
                    // stay visible to a derived class in another assembly.
                    if (field.IsPublic || field.IsFamily || field.IsFamilyOrAssembly)
                    {
                        if (!m_reservedClassMemberNames.ContainsKey(field.Name))
                        {
                            m_reservedClassMemberNames.Add(field.Name, null);
                        }
                    }
				}

                PropertyInfo[] properties = type.GetProperties(memberAccess);
                foreach (PropertyInfo property in properties)
                {
                    // Check both accessors.
                    MethodInfo[] accessors = property.GetAccessors(true);
                    foreach (MethodInfo accessor in accessors)
                    {
                        if (accessor.IsPublic || accessor.IsFamily || accessor.IsFamilyOrAssembly)
                        {
                            if (!m_reservedClassMemberNames.ContainsKey(property.Name))
                            {
                                m_reservedClassMemberNames.Add(property.Name, null);
                            }
                        }
                    }
                }

                EventInfo[] events = type.GetEvents(memberAccess);
                foreach (EventInfo evt in events)
                {
                    // An event can lack an add or remove method, so each one is null-checked
                    // before its visibility is read.
                    MethodInfo accessor = evt.GetAddMethod(true);
                    if (accessor != null)
                    {
                        if (accessor.IsPublic || accessor.IsFamily || accessor.IsFamilyOrAssembly)
                        {
                            if (!m_reservedClassMemberNames.ContainsKey(evt.Name))
                            {
                                m_reservedClassMemberNames.Add(evt.Name, null);
                            }
                        }
                    }

                    accessor = evt.GetRemoveMethod(true);
                    if (accessor != null)
                    {
                        if (accessor.IsPublic || accessor.IsFamily || accessor.IsFamilyOrAssembly)
                        {
                            if (!m_reservedClassMemberNames.ContainsKey(evt.Name))
                            {
                                m_reservedClassMemberNames.Add(accessor.Name, null);
                            }
                        }
                    }
                }

			    MethodInfo[] methods = type.GetMethods(memberAccess);
				foreach (MethodInfo method in methods)
				{
                    if (method.IsPublic || method.IsFamily || method.IsFamilyOrAssembly)
                    {
                        if (!m_reservedClassMemberNames.ContainsKey(method.Name))
                        {
                            m_reservedClassMemberNames.Add(method.Name, null);
                        }
                    }
				}
				
                // Names from base types are added after those of derived types. When a name
                // appears at several levels, ContainsKey keeps only one entry.
                type = type.BaseType;
			}
		}

		/// <summary>
		/// Determines of a name is reserved.
		/// </summary>
		public virtual bool IsReservedClassMemberName(string memberName)
		{
			// The lookup is case-insensitive, so a generated name that differs only in case from a
			// reserved one is reported as reserved. A null name throws rather than returning
			// false.
			return m_reservedClassMemberNames.ContainsKey(memberName);
		}
	}
}
