/*
 * Calls the two Module routines that initialize and terminate the runtime. Each wrapper returns 0
 * on success and turns any exception into 1.
 */
using System;

public class ManagedWrapper
{
    public static int minitialize()
    {
        int result = 0;
        try
        {
            Module.__crt_dll_initialize();
        }
        catch(Exception)
        {
            result = 1;
        };

        return result;      // minitialize() returns 0 if successful
    }

    public static int mterminate()
    {
        int result = 0;
        try
        {
            Module.__crt_dll_terminate();
        }
        catch(Exception)
        {
            result = 1;
        };

        return result;      // mterminate() returns 0 if successful
    }
}

// end of file
