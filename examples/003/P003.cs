/*
 * Takes several TMFramework component-model pieces through their paces in turn and prints what
 * each does. A plain component is moved through its lifecycle states. A Counter executable is run
 * to completion on this thread, and a second, endless one is paused, resumed and stopped from this
 * thread while it runs on a worker. Configuration values are then read inside a separate AppDomain
 * whose configuration file is P003.config. After that a folder is crawled for .config files, and
 * finally an out-of-order Cleanup triggers an InvalidStateTransitionException.
 */
using System;
using System.IO;
using System.Threading;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.ComponentModel.Services.Utility;

namespace Examples
{
    // Part 003: a component through its lifecycle, an executable run to its outcome and one
    // paused, resumed and stopped from another thread, configuration data read from P003.config
    // (in a domain that uses it as its app.config), a crawl of a folder, and an invalid transition.
    // Run: mono Examples.exe 003 [folder to crawl]
    public static class P003
    {
        /// <summary>
        /// The executable's work is a loop that checks PauseService before each 20 ms step. It
        /// stops after five steps unless Endless is set.
        /// </summary>
        class Counter : TmExecutable
        {
            public int Steps;
            public bool Endless;
            protected override void UserRun()
            {
                // A do-while loop, so a fresh Counter with Steps at 0 makes exactly five passes (0
                // to 4).
                do
                {
                    PauseService.Check(this);
                    Steps++;
                    Thread.Sleep(20);
                } while (Endless || Steps < 5);
            }
        }

        public static void Run(string[] args)
        {
            TmComponent component = new TmComponent();
            component.StateChanged += (s, e) => Console.WriteLine("  component " + e.PreviousState + " -> " + e.State);
            Console.WriteLine("component lifecycle:");
            component.Assemble();
            component.Setup();
            component.Cleanup();
            component.Clear();
            component.Dispose();

            Counter counter = new Counter();
            counter.StateChanged += (s, e) => Console.WriteLine("  executable " + e.PreviousState + " -> " + e.State);
            Console.WriteLine("executable run:");
            counter.Run();
            Console.WriteLine("  steps " + counter.Steps + ", outcome " + counter.Outcome + ", state " + counter.State);

            Counter endless = new Counter { Endless = true };
            Thread worker = new Thread(endless.Run);
            worker.Start();
            while (endless.Steps < 3) Thread.Sleep(10);
            endless.Pause();
            while (endless.State != TmExecutableState.Paused) Thread.Sleep(10);
            int atPause = endless.Steps;
            Thread.Sleep(200);
            Console.WriteLine("paused from another thread: steps " + atPause + " -> " + endless.Steps + " after 200 ms");
            endless.Resume();
            Thread.Sleep(100);
            Console.WriteLine("resumed: state " + endless.State + ", steps " + endless.Steps);
            endless.Stop();
            // Join waits until Run returns on the worker, so the State and Outcome printed next
            // are final.
            worker.Join();
            Console.WriteLine("stopped: state " + endless.State + ", outcome " + endless.Outcome);

            // The new domain shares the base directory but uses P003.config as its configuration
            // file. ReadConfiguration runs inside it through DoCallBack, and the domain is
            // unloaded afterwards.
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "P003.config") };
            AppDomain domain = AppDomain.CreateDomain("P003 config", null, setup);
            domain.DoCallBack(ReadConfiguration);
            AppDomain.Unload(domain);

            string folder = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory;
            Console.WriteLine("crawl of " + folder + " for .config, newest first per folder:");
            new FileSystemCrawler().Crawl(new string[] { folder }, new string[] { ".config" },
                f => { Console.WriteLine("  " + f.FullName); return true; });

            try
            {
                // This component was never assembled or set up, so Cleanup is an out-of-order
                // transition that the catch below expects.
                new TmComponent().Cleanup();
            }
            catch (InvalidStateTransitionException e)
            {
                e.AddContext("Cleanup: ", "", "(example)");
                Console.WriteLine("invalid transition: " + e.GetType().Name + ": " + e.Message);
            }
        }

        static void ReadConfiguration()
        {
            Console.WriteLine("configuration data from P003.config:");
            // The third argument is a fallback value here and for Missing, but a target type
            // (typeof(int)) for Samples.
            Console.WriteLine("  appSettings/Station = " + ConfigurationData.GetData(null, "appSettings/Station", "?"));
            Console.WriteLine("  measurement/Samples = " + ConfigurationData.GetData(null, "measurement/Samples", typeof(int)));
            Console.WriteLine("  measurement/Missing = " + ConfigurationData.GetData(null, "measurement/Missing", "default"));
        }
    }
}
