/// <summary>
/// The C runtime start and stop the original mixed-mode module needed; a managed assembly has no
/// C runtime to start, so both succeed at once.
/// </summary>
internal static partial class Module
{
	// Set to 1 after a search started with Enter (see DotNetFindControl.TextBox_KeyUp).
	public static int findStartedWithEnter;

	public static void __crt_dll_initialize()
	{
	}

	public static void __crt_dll_terminate()
	{
	}
}
