using System;
using System.Linq;
using Agilent.TMFramework;
using Agilent.TMFramework.VeeInterop;
using AgilentCallableVEELib;

namespace Examples
{
    // A VeeLibrary subclass as generated wrapper code would be: it loads its program, looks up its
    // user functions (cached by name) and converts values to and from the host's data containers.
    public class ScalingLibrary : VeeLibrary
    {
        public ScalingLibrary(string programPath) : base(programPath) { }

        public UserFunction GetUserFunction(string name)
        {
            UserFunction function = (UserFunction)UserFunctionsHashtable[name];
            if (function == null)
            {
                function = ((UserFunctions)UserFunctions).Item(name);
                UserFunctionsHashtable[name] = function;
            }
            return function;
        }

        public string[] UserFunctionNames
        {
            get
            {
                UserFunctions functions = (UserFunctions)UserFunctions;
                return Enumerable.Range(0, functions.Count).Select(i => GetUserFunction(functions.Item(i).Name).Name).ToArray();
            }
        }

        public object ToVee(object value) { return ConvertToVeeType(value); }
        public object FromVee(object value) { return ConvertToClrType(value); }
    }

    // Loads Scaling.vee (or the program named; a relative name not found in the current folder is
    // looked for beside the program's assembly), lists its user functions and the call server's
    // settings, then converts a waveform and a spectrum to VEE containers and back.
    public static class P022
    {
        public static void Run(string[] args)
        {
            using (ScalingLibrary library = new ScalingLibrary(args.Length > 0 ? args[0] : "Scaling.vee"))
            {
                Console.WriteLine("program {0} at {1}", library.Name, library.Path);
                Console.WriteLine("user functions: {0}", string.Join(", ", library.UserFunctionNames));
                VeeCallServer server = library.VeeCallServer;
                server.Width = 1024;
                Console.WriteLine("call server: version {0}, path {1}, window {2}x{3} at ({4},{5}), debug {6}",
                    server.Version, server.Path, server.Width, server.Height, server.Left, server.Top, server.DebugEnabled);

                Waveform waveform = new Waveform(new double[] { 0, 0.5, 1, 0.5, 0 }, 0, 0.25);
                AgilentCallableVEELib.VeeDataContainer vdc = (AgilentCallableVEELib.VeeDataContainer)library.ToVee(waveform);
                Console.WriteLine("waveform to VEE: {0}, {1} points", vdc.DataType, vdc.NumElements);
                Waveform back = (Waveform)library.FromVee(vdc);
                Console.WriteLine("and back: start {0}, step {1}, data {2}", back.StartTime, back.TimeBetweenPoints, string.Join(" ", back.GetYData()));

                Spectrum spectrum = new Spectrum(new[] { new Complex(1, 1), new Complex(0, -2), new Complex(-3, 0) }, 10, 1000, MapType.Log);
                vdc = (AgilentCallableVEELib.VeeDataContainer)library.ToVee(spectrum);
                Console.WriteLine("spectrum to VEE: {0}, {1} points", vdc.DataType, vdc.NumElements);
                Spectrum backSpectrum = (Spectrum)library.FromVee(vdc);
                Console.WriteLine("and back: {0} to {1} Hz, {2}, data {3}", backSpectrum.StartFrequency, backSpectrum.StopFrequency,
                    backSpectrum.GetMapType, string.Join(" ", backSpectrum.GetYData().Select(c => string.Format("({0:0.###}, {1:0.###})", c.Real, c.Imaginary))));
            }
        }
    }
}
