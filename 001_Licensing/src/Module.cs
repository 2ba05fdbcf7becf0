/*
 * Declares cdecl entry points into Service.dll that LicenseUtil wraps. ValidateLicense returns
 * zero on success; otherwise GetErrorDetails fills the numbers and message for
 * TelvelorLicenseException. Initialize calls _DllMainCRTStartup first, and strings go in as
 * caller-owned ANSI pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

internal class Module
{
    // Functions declared by definition
    [DllImport("Service.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void Sleep(uint p0);
    [DllImport("Service.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int InterlockedExchange(int* p0, int p1);
    [DllImport("Service.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern uint GetCurrentThreadId();

    // Functions declared by declaration
    [DllImport("Service.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern void GetErrorDetails(int* p0, int* p1, int* p2, sbyte** p3);
    /// <summary>
    /// p4 must point to a writable buffer that LicenseUtil sizes at 256 bytes and pre-terminates,
    /// and p5 receives the registry-handled flag.
    /// </summary>
    [DllImport("Service.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int ValidateLicense(sbyte* p0, sbyte* p1, sbyte* p2, bool p3, sbyte* p4, bool* p5);
    [DllImport("Service.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int VerifyProductKey(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3);
    /// <summary>
    /// U1 marshals the result as one byte.
    /// </summary>
    [DllImport("Service.dll",
     CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public static extern Boolean OkToDisplay(sbyte* p0);
    /// <summary>
    /// Initialize passes this module's instance handle, reason code 1 and a null third pointer.
    /// </summary>
    [DllImport("Service.dll", CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    unsafe public static extern int _DllMainCRTStartup(void* p0, UInt32 p1, void* p2);
}
