using System;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Vee2Net
{
    private const BindingFlags m_helpFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod;

    // IDispatch invoke flags as the host passes them in wFlags.
    private const short DISPATCH_METHOD = 1;
    private const short DISPATCH_PROPERTYGET = 2;
    private const short DISPATCH_PROPERTYPUT = 4;
    private const short DISPATCH_PROPERTYPUTREF = 8;

    /// <summary>
    /// Shows a help topic through the host's callback object (the runtime's Managed2Vee), called
    /// late-bound since this assembly cannot reference the runtime.
    /// </summary>
    public void ShowHelp(string helpTopic)
    {
	if (m_managed2Vee != null)
	{
	    m_managed2Vee.GetType().InvokeMember("ShowHelp", m_helpFlags, null, m_managed2Vee, new object[] {helpTopic});
	}
    }

    /// <summary>
    /// Shows the help of a .NET type or member (assembly, namespace, class, member name).
    /// </summary>
    public void ShowHelp(IntPtr hWnd, string assemblyName, string namespaceName, string className, string memberName)
    {
	if (m_managed2Vee != null)
	{
	    m_managed2Vee.GetType().InvokeMember("ShowHelp", m_helpFlags, null, m_managed2Vee,
		new object[] {hWnd, assemblyName, namespaceName, className, memberName});
	}
    }

    /// <summary>
    /// Calls a method, or gets or sets a property or field, of obj (null: a static member of t) with
    /// the host's VARIANT arguments, as IDispatch.Invoke would. By-ref arguments are written back
    /// to their VARIANTs when the host expects out arguments; the result goes to varReturnIntPtr and
    /// its type name to pReturnTypeName.
    /// </summary>
    private void HandleInvokeMember(Type t, Type runtimeType, Object obj, bool hasFineInterfaceInformation,
				ref short wFlags, String memberName, IntPtr[] args, int numInArgs, int numOutArgs,
				IntPtr varReturnIntPtr, ref String pReturnTypeName)
    {
	Object[] parameters = new Object[numInArgs];
	Type[] types = new Type[numInArgs];
	for (int i = 0; i < numInArgs; i++)
	{
	    parameters[i] = Marshal.GetObjectForNativeVariant(args[i]);
	    types[i] = parameters[i] == null ? typeof(Object) : parameters[i].GetType();
	}

	BindingFlags flags = (obj == null) ? m_staticBindingFlags : m_instanceBindingFlags;
	if ((wFlags & DISPATCH_METHOD) != 0)
	    flags |= BindingFlags.InvokeMethod;
	if ((wFlags & DISPATCH_PROPERTYGET) != 0)
	    flags |= BindingFlags.GetProperty | BindingFlags.GetField;
	if ((wFlags & (DISPATCH_PROPERTYPUT | DISPATCH_PROPERTYPUTREF)) != 0)
	    flags |= BindingFlags.SetProperty | BindingFlags.SetField;

	Type callType = t;

	Object retObj = null;
	Type returnType = null;
	try
	{
	    retObj = callType.InvokeMember(memberName, flags, null, obj, parameters);
	    MemberInfo[] mis = callType.GetMember(memberName, flags);
	    if (mis.Length == 1)
	    {
		if (mis[0] is MethodInfo)
		    returnType = ((MethodInfo)mis[0]).ReturnType;
		else if (mis[0] is PropertyInfo)
		    returnType = ((PropertyInfo)mis[0]).PropertyType;
		else if (mis[0] is FieldInfo)
		    returnType = ((FieldInfo)mis[0]).FieldType;
	    }
	}
	catch (MissingMethodException)
	{
	    // No overload took the arguments as they came: look for an exact match, by-ref included.
	    BindCustom(callType.GetMember(memberName, MemberTypes.Method, flags), obj, numInArgs, types, parameters, ref retObj, ref returnType);
	}
	catch (AmbiguousMatchException)
	{
	    BindCustom(callType.GetMember(memberName, MemberTypes.Method, flags), obj, numInArgs, types, parameters, ref retObj, ref returnType);
	}

	if (numOutArgs > 0)
	{
	    for (int i = 0; i < numInArgs; i++)
	    {
		Marshal.GetNativeVariantForObject(parameters[i], args[i]);
	    }
	}

	if (returnType == null || returnType.Equals(typeof(void)) || returnType.Equals(typeof(Object)))
	{
	    returnType = (retObj == null) ? returnType : retObj.GetType();
	}
	pReturnTypeName = (returnType == null || returnType.Equals(typeof(void))) ? null : returnType.AssemblyQualifiedName;

	if (varReturnIntPtr != IntPtr.Zero && retObj != null)
	{
	    Marshal.GetNativeVariantForObject(retObj, varReturnIntPtr);
	}
    }
}
