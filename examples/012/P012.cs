using System;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.InstrumentIO.Configuration;

namespace Examples
{
    // Opens the instrument behind a logical name of the configuration store (default "Dmm") and
    // asks who it is.
    public static class P012
    {
        public static void Run(string[] args)
        {
            string name = args.Length > 0 ? args[0] : "Dmm";
            using (DirectIO io = DirectIOSessionFactory.CreateDirectIO(name))
            {
                io.WriteLine("*IDN?");
                Console.WriteLine(name + ": " + io.Read(true) + " (timeout " + io.Timeout + " ms)");
            }
        }
    }
}
