/*
 * Looks up the type Examples.P followed by the first argument, calls its public Run with the
 * remaining arguments, and returns 0 on success, 2 when no part is given or none matches, and 1
 * when Run throws, printing the inner message.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Examples
{
    // Runs the example of one part: Examples.exe NNN [args]
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Type example = args.Length == 0 ? null : Type.GetType("Examples.P" + args[0]);
            if (example == null)
            {
                Console.WriteLine("usage: Examples.exe NNN [args]   (NNN: a part number, e.g. 017)");
                return 2;
            }
            try
            {
                example.GetMethod("Run").Invoke(null, new object[] { args.Skip(1).ToArray() });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException.Message); // an error the part reports
                return 1;
            }
            return 0;
        }
    }
}
