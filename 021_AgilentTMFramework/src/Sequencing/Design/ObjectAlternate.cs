using System;
using System.Collections;
using System.Reflection;

namespace Agilent.TMFramework.Sequencing.Design
{
	#region ObjectAlternate class
	/// <summary>
	/// Lists the callable members of the type named by TypeId. Each list is built on first request
	/// and cached until TypeId changes.
	/// </summary>
	public class ObjectAlternate : MarshalByRefObject
	{
		#region ObjectAlternate implementation

		public override object InitializeLifetimeService()
		{
			// returning null indicates an infinite lease
			return null;
		}

		public ObjectAlternate()
		{
		}

		private string m_name = string.Empty;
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

		private string m_typeId = string.Empty;
		public string TypeId
		{
			get
			{
				return m_typeId;
			}
			set
			{
				// Both cached lists depend on the type, so they are cleared here and rebuilt on
				// the next request. Setting Name leaves them as they are.
				m_typeId = value;
				m_methods = null;
				m_staticMethods = null;
			}
		}

		public string Label
		{
			get
			{
				// get the simple name of the TypeId
				if (m_typeId == string.Empty)
				{
					return Name;
				}
				
				if ((Name == null) || (Name.Length == 0))
				{
					return string.Format("Class: {0}", SimpleName(m_typeId));
				}

				return string.Format("@{0} as {1}", Name, SimpleName(m_typeId));
			}
		}

		/// <summary>
		/// Uses parameter type short names only. A constructor of Foo taking (int, string) gives
		/// "Foo(Int32, String)".
		/// </summary>
		public string MethodLabel(MethodBase methodInfo)
		{
			// return a short version of the MethodBase printout
			//		(see MethodBase.ToString in help)
			if (methodInfo == null)
			{
				return string.Empty;
			}

			// this is instance variable, get the parameters
			ParameterInfo[] parms = methodInfo.GetParameters();

			string label = methodInfo.Name;
			if (methodInfo.Name == ".ctor")
			{
				label = methodInfo.DeclaringType.Name;	// name of the constructor is same as type
			}
			label += "(";
			for (int p=0; p<parms.Length; p++)
			{
				if (p != 0)
				{
					// add a comma
					label += ", ";
				}
				
				label += parms[p].ParameterType.Name;
			}
			label += ")";

			// return the label
			return label;
		}

		/// <summary>
		/// Keys start with the method name, so the SortedList orders methods alphabetically with
		/// overloads grouped. GetMethodInfo indexes are positions in that order. A null list means
		/// not built yet, or the type could not be resolved.
		/// </summary>
		private SortedList m_methods;

		// Builds method list based on this object's typename
		private void BuildMethodList()
		{
			// first clear the list
			m_methods = null;

			// get the current type
			if (m_typeId == null || m_typeId == string.Empty)
			{
				// nothing else to do
				return;
			}

			// get the result type information
			Type resultType = SequenceDefinition.GetType(m_typeId);
			// The list stays null, so an unresolved type is looked up again on every later
			// request.
			if (resultType == null)
			{
				// unable to find type or couldn't info on null type
				return;
			}

			// make a list of all MethodInfo objects for this type
			m_methods = new SortedList();
			// Indexer accessors are special names, so ExcludeMethod drops them here. The loop
			// below adds them back without that filter.
			foreach (MethodInfo mInfo in resultType.GetMethods())
			{
				if (ExcludeMethod(mInfo))
				{
					continue;
				}
				
				// add the method to the sorted list using the ToString output as the key
				m_methods[mInfo.Name + " " + mInfo.ToString()] = mInfo;
			}

			// now get all indexers for this type
			PropertyInfo[] propertyInfos = resultType.GetProperties();
			MethodInfo mInfo2;
			foreach (PropertyInfo pInfo in propertyInfos)
			{
				// get the parameters of the indexer
				ParameterInfo[] pi = pInfo.GetIndexParameters();
				// Only indexers add accessors. Plain properties never enter the list.
				if (pi == null || pi.Length == 0)
				{
					// this is not an indexer
					continue;
				}

				// add the accessors for this indexer
				mInfo2 = null;
				if (pInfo.CanRead)
				{
					// indexer property getter
					mInfo2 = pInfo.GetGetMethod();
					if (mInfo2 != null)
					{
						m_methods[mInfo2.Name + " " + mInfo2.ToString()] = mInfo2;
					}
				}
				if (pInfo.CanWrite)
				{
					// indexer property setter
					mInfo2 = pInfo.GetSetMethod();
					if (mInfo2 != null)
					{
						m_methods[mInfo2.Name + " " + mInfo2.ToString()] = mInfo2;
					}
				}
			}
		}
		
		public int GetMethodCount()
		{
			if (m_methods == null)
			{
				// build the list
				BuildMethodList();
			}

			if (m_methods == null)
			{
				return 0;
			}
			return m_methods.Count;
		}
		
		public MethodInfo GetMethodInfo(int index)
		{
			if (m_methods == null)
			{
				// build the list
				BuildMethodList();
			}
			
			if (m_methods == null)
			{
				return null;
			}
			
			// An out-of-range index returns null rather than throwing.
			if ((index < 0) || (index >= m_methods.Count))
			{
				return null;
			}

			// return the requested MethodInfo object
			return ((MethodInfo)m_methods.GetByIndex(index));
		}

		public Type GetMethodReturnType(int index)
		{
			MethodInfo mInfo = GetMethodInfo(index);
			if (mInfo == null)
			{
				return null;
			}

			// return the return Type
			return mInfo.ReturnType;
		}

		public static bool HasMethods(Type objType)
		{
			if (objType == null)
			{
				return false;
			}

			foreach (MethodInfo mInfo in objType.GetMethods())
			{
				if (ExcludeMethod(mInfo))
				{
					continue;
				}

				// if one method was found, then get out
				return true;
			}
			
			// didn't find any valid methods
			return false;
		}
		#endregion

		#region static method related code

		/// <summary>
		/// Constructors are keyed by the type name, so they sort among the static methods as if
		/// named like the type.
		/// </summary>
		private SortedList m_staticMethods;

		// Builds static method list based on this object's typename
		//		NOTE: this need not be a static method, but it deals with static methods
		private void BuildStaticMethodList()
		{
			// first clear the list
			m_staticMethods = null;

			// get the current type
			if (m_typeId == null || m_typeId == string.Empty)
			{
				// nothing else to do
				return;
			}

			// get the result type information
			Type resultType = SequenceDefinition.GetType(m_typeId);
			if (resultType == null)
			{
				// unable to find type or couldn't info on null type
				return;
			}

			// prep flags to request public, static
			BindingFlags bFlags = BindingFlags.Static | BindingFlags.Public;
			
			// make a list of all MethodInfo objects for this type
			m_staticMethods = new SortedList();

			// Add all constructors
			foreach (ConstructorInfo cInfo in resultType.GetConstructors())
			{
				// add the method to the sorted list using the ToString output as the key
				m_staticMethods[resultType.Name + " " + cInfo.ToString()] = cInfo;
			}

			// now add all static methods
			foreach(MethodInfo mInfo in resultType.GetMethods(bFlags))
			{
				if (ExcludeMethod(mInfo))
				{
					continue;
				}

				// add the method to the sorted list using the ToString output as the key
				m_staticMethods[mInfo.Name + " " + mInfo.ToString()] = mInfo;
			}
			
			// now get all static properties of this type
			PropertyInfo[] propertyInfos = resultType.GetProperties(bFlags);
			MethodInfo mInfo2;
			foreach (PropertyInfo pInfo in propertyInfos)
			{
				// get the parameters of the property
				ParameterInfo[] pi = pInfo.GetIndexParameters();
				if (pi == null || pi.Length == 0)
				{
					// this is not an indexer
					continue;
				}

				// try to get the getter and/or setter property method
				mInfo2 = null;
				if (pInfo.CanRead)
				{
					// indexer property getter
					mInfo2 = pInfo.GetGetMethod();
					if (mInfo2 != null)
					{
						m_staticMethods[mInfo2.Name + " " + mInfo2.ToString()] = mInfo2;
					}
				}
				if (pInfo.CanWrite)
				{
					// indexer property setter
					mInfo2 = pInfo.GetSetMethod();
					if (mInfo2 != null)
					{
						m_staticMethods[mInfo2.Name + " " + mInfo2.ToString()] = mInfo2;
					}
				}
			}
		}
		
		public int GetStaticMethodCount()
		{
			if (m_staticMethods == null)
			{
				// build the list
				BuildStaticMethodList();
			}

			if (m_staticMethods == null)
			{
				return 0;
			}
			return m_staticMethods.Count;
		}
		
		public MethodBase GetStaticMethodInfo(int index)
		{
			if (m_staticMethods == null)
			{
				// build the list
				BuildStaticMethodList();
			}
			
			if (m_staticMethods == null)
			{
				return null;
			}
			
			if ((index < 0) || (index >= m_staticMethods.Count))
			{
				return null;
			}

			// return the requested MethodInfo object
			return ((MethodBase)m_staticMethods.GetByIndex(index));
		}
		
		public Type GetStaticMethodReturnType(int index)
		{
			MethodBase method = GetStaticMethodInfo(index);
			if (method == null)
			{
				return null;
			}

			// A constructor has no return type, so the type it creates stands in for it.
			if (method is ConstructorInfo)
			{
				return method.DeclaringType;
			}
			else if (method is MethodInfo)
			{
				return ((MethodInfo)method).ReturnType;
			}

			return null;
		}

		public static bool HasStaticMethods(Type objType)
		{
			if (objType == null)
			{
				return false;
			}

			// right away, if there are constructors, then we have static methods
			if (objType.GetConstructors().Length > 0)
			{
				return true;
			}

			// Next, we need to look for static methods
			// prep flags to request public, static
			BindingFlags bFlags = BindingFlags.Static | BindingFlags.Public;
			foreach (MethodInfo mInfo in objType.GetMethods(bFlags))
			{
				if (ExcludeMethod(mInfo))
				{
					continue;
				}

				// if one method was found, then get out
				return true;
			}
			
			// didn't find any valid methods
			return false;
		}
		#endregion

		#region private members
		/// <summary>
		/// Returns true to drop a method. The declaring type is tested before the return type, and
		/// varargs methods are always dropped.
		/// </summary>
		private static bool ExcludeMethod(MethodInfo mInfo)
		{
			// filter out special names such as set_Class, etc.
			// also filter out calls on primitives which are inlined
			// string is an exception, and there's a []indexed property
			// filter out object too, we don't allow other arbitrary types
			if (mInfo.IsSpecialName || 
				(mInfo.DeclaringType.IsPrimitive && 
				mInfo.DeclaringType != typeof(string)) || 
				mInfo.DeclaringType == typeof(object))
			{
				// exclude this method
				return true;
			}

			// allow public methods
			// allow non-public methods nested in a public type

			// mInfo.IsPublic does not work with nested non-public members, so logic is:
			// exclude non-public that are also not nested public
			if (mInfo.ReturnType.IsNotPublic && !mInfo.ReturnType.IsNestedPublic)
			{
				// exclude this method
				return true;
			}
			
			// allow all other methods to be called
			//		NOTE: we had a problem where returning our calling interfaces were
			//		being allowed through, but the return types were not recognized and
			//		could not be created by activator (e.g. MultimeterComponentAccessor)

			// exclude this method if it uses the variable argument calling convention
			if (mInfo.CallingConvention == CallingConventions.VarArgs)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// "System.Int32[]" gives "Int32[]". "System.String, mscorlib" gives "String". A name with
		/// no dot is returned whole.
		/// </summary>
		private string SimpleName(string fullName)
		{
			if (fullName.IndexOf(']') > 0)
			{
				fullName = fullName.Substring(0, fullName.LastIndexOf(']')+1);
			}
			else if (fullName.IndexOf(',') > 0)
			{
				// this must be the full TypeID with assembly info, in which 
				// case the comma follows the type name
				fullName = fullName.Substring(0, fullName.IndexOf(','));
			}
			// Return the type only, not the full namespace, nor that of type arguments
			int genericStart = fullName.IndexOf('[');
			return fullName.Substring((genericStart < 0 ? fullName.LastIndexOf(".") : fullName.LastIndexOf('.', genericStart))+1);
		}
		#endregion
	}
	#endregion
}
