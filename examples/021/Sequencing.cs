using System;
using System.IO;
using Agilent.TMFramework.Sequencing.Design;

namespace Examples
{
    // Plays the sequence host program's part: loads the shipped Measure.tsd into a SequenceHost,
    // asks it to run and prints what comes back. Without a licence the host refuses both.
    public static class P021
    {
        public static void Run(string[] args)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 0 ? args[0] : "Measure.tsd");
            using (SequenceHost host = new SequenceHost())
            {
                bool loaded = host.LoadDefinition(file);
                Console.WriteLine("LoadDefinition({0}): {1}", Path.GetFileName(file), loaded);
                Console.WriteLine("Licence: {0}", SequenceHost.ProductInfo);
                host.RunSequenceRuntime(null);
                if (host.Application == null)
                    Console.WriteLine("Running: {0}; no sequence runtime was created", host.IsSequenceRuntimeRunning());
                else
                    Console.WriteLine("Running: {0}, state {1}, outcome {2}",
                        host.IsSequenceRuntimeRunning(), host.SequenceRuntimeState, host.SequenceRuntimeOutcome);
            }
        }
    }
}
