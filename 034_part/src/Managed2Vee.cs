/*
 * Lets managed callers reach native host services: help shown by assembly, namespace, class and
 * member, help shown by topic string, and the firing of .NET events into host user functions. Each
 * method turns managed strings into ANSI buffers, hands raw pointers to Module functions, and
 * frees the buffers it allocated once the call returns. As a MarshalByRefObject it can be used
 * across application domains, and its lease override keeps a remoted instance from expiring.
 */
using System;
using Agilent.VEE.Utils;
using Microsoft.VisualC;

public class Managed2Vee : MarshalByRefObject
{
    uint m_threadId;
    
    public Managed2Vee(uint threadId)
    {
        m_threadId = threadId;
    }

    public Managed2Vee()
    {			
    }

    /// <summary>
    /// Returning null gives the remoting lease an infinite lifetime, so the remoted object is not
    /// released just because it sat idle.
    /// </summary>
    public override object InitializeLifetimeService()
    {
        return null;
    }

    public unsafe void ShowHelp(IntPtr intPtrHwnd, string pszAssemblyName, string pszNamespace, string pszClassName, string pszName)
    {            
        // Nothing is shown unless both the assembly and class names are present; namespace and
        // member name are optional and reach showDotNetHelp as null pointers when absent.
        if (pszAssemblyName != null && pszClassName != null)
        {
            sbyte* stringName = null;
            sbyte* stringNamespace = null;
            sbyte* stringClass = null;
            sbyte* stringAssembly = null;

            // Each buffer comes from the unmanaged heap through StringToHGlobalAnsi and must be
            // released with FreeHGlobal, which the code after the call does for each one that was
            // allocated.
            IntPtr intPtrAssemblyName = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(pszAssemblyName);
            stringAssembly = (sbyte *) intPtrAssemblyName.ToPointer();
            if (pszNamespace != null)
            {
                IntPtr intPtrNamespace = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(pszNamespace);
                stringNamespace = (sbyte *) intPtrNamespace.ToPointer();
            }
            IntPtr intPtrClassName = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(pszClassName);
            stringClass = (sbyte *) intPtrClassName.ToPointer();
            if (pszName != null)
            {
                IntPtr intPtrName = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(pszName);
                stringName = (sbyte *) intPtrName.ToPointer();
            }
            Module.showDotNetHelp(intPtrHwnd.ToPointer(), stringAssembly, stringNamespace, stringClass, stringName);
            IntPtr intPtrAssemblyNameFree = new IntPtr(stringAssembly);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtrAssemblyNameFree);

            // The optional buffers are freed only when they were allocated, matching the null
            // checks above.
            if (stringNamespace != null)
            {
                IntPtr intPtrNamespaceFree = new IntPtr(stringNamespace);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtrNamespaceFree);
            }
            
            IntPtr intPtrClassNameFree = new IntPtr(stringClass);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtrClassNameFree);

            if (stringName != null)
            {
                IntPtr intPtrNameFree = new IntPtr(stringName);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtrNameFree);
            }
        }
    }

    public unsafe void ShowHelp(string helpTopic)
    {
        sbyte* stringHelpTopic = null;
        IntPtr intPtrHelpTopic = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(helpTopic);
        stringHelpTopic = (sbyte *) intPtrHelpTopic.ToPointer();
        // StringToHGlobalAnsi returns IntPtr.Zero for a null string, so a null topic skips both
        // the help call and the free.
        if (stringHelpTopic != null)
        {
            Module.showHelp(stringHelpTopic);
            IntPtr intPtrDelete = new IntPtr(stringHelpTopic);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtrDelete);
        }
    }

    /// <summary>
    /// Called late-bound by 033's event bridges when a connected .NET event fires: runs the user
    /// function connected under idNPort with the event's arguments, each passed as a host data
    /// container made from its VARIANT. A user function that is still running is not re-entered.
    /// </summary>
    public unsafe void CallEventHandler(IntPtr idNPort, string userFunction, object[] args)
    {
        // The ANSI copy of the function name comes from the host's allocator and is released with
        // sc_free at the end, whether or not a handler was found.
        sbyte* name = Module.MarshalAndCopyStringToAnsi(userFunction);
        void* uf = Module.getDotNetEventHandlerUF(idNPort.ToPointer(), name);
        // No handler runs if the lookup fails or the function is already executing, so a nested
        // event is dropped rather than queued.
        if (uf != null && Module.isUserFunctionExecuting(uf) == 0)
        {
            int count = (args == null) ? 0 : args.Length;
            // count + 1 slots are requested, so the allocation is never zero-sized even when args
            // is null or empty.
            void** containers = (void**)Module.sc_calloc(count + 1, sizeof(void*));
            // A VARIANT is 16 bytes on a 32-bit host, 24 on a 64-bit one.
            byte* variant = stackalloc byte[24];
            for (int i = 0; i < count; i++)
            {
                // The same stack buffer serves every argument: VariantInit clears it, the object
                // is marshalled into it, the host builds its container from it, and VariantClear
                // releases any string or interface the VARIANT holds before the next pass.
                Module.VariantInit((tagVARIANT*)variant);
                System.Runtime.InteropServices.Marshal.GetNativeVariantForObject(args[i], new IntPtr(variant));
                containers[i] = Module.vdcFromVariant((tagVARIANT*)variant, 0);
                Module.VariantClear((tagVARIANT*)variant);
            }
            Module.callDotNetEventHandlerUF(uf, name, containers, count, 0);
            // Containers are freed only after callDotNetEventHandlerUF returns, so the handler can
            // use them throughout the call.
            for (int i = 0; i < count; i++)
            {
                Module.vdcFree(containers[i]);
            }
            Module.sc_free(containers);
        }
        Module.sc_free(name);
    }
}
