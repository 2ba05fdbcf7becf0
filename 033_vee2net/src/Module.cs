/*
 * DllMain returns 1, reporting success for every reason code, and does no other work.
 */
using System;

internal static partial class Module
{
	public static int DllMain(IntPtr hModule, uint dwReason, IntPtr lpvReserved)
	{
		return 1;
	}
}
