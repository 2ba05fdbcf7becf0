using System;
using System.Linq;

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
            example.GetMethod("Run").Invoke(null, new object[] { args.Skip(1).ToArray() });
            return 0;
        }
    }
}
