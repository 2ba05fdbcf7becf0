using System;
using System.IO;
using System.Reflection;
using Agilent.TMFramework.InstrumentDriverInterop;
using Agilent.TMFramework.InstrumentDriverInterop.Design;

namespace Examples
{
	// Parts 009/010: generates .NET wrappers for the small simulated DMM driver "simdmm" (its C header
	// simdmm.h ships beside this example; its function panel file is written here with FpFile), a
	// VXIplug&play one and an IVI-C one. Each is compiled, loaded, and used on the simulated bus: open
	// a session on GPIB0::22::INSTR, query revisions and self test, configure and read, close. The
	// wrappers P/Invoke simdmm_32.dll, the native driver stand-in libsimdmm_32.so (stubs/native).
	// Run (in bin): mono Examples.exe 009
	public static class P009
	{
		public static void Run(string[] args)
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			string work = Path.Combine(Path.GetTempPath(), "p009");
			Directory.CreateDirectory(work);
			string h = Path.Combine(dir, "simdmm.h");
			string fp = Path.Combine(work, "simdmm.fp");
			FpFile.Write(fp, "simdmm", "Simulated DMM", FpFile.SimDmmPanels(true));

			Generate(new VxipnpWrapperGenerator("simdmm", h, fp, "simdmm_32.dll"), Path.Combine(dir, "simdmmVpp.dll"), Path.Combine(work, "simdmmVpp.cs"));
			Generate(new IviCWrapperGenerator("simdmm", h, fp, "simdmm_32.dll"), Path.Combine(dir, "simdmmIviC.dll"), Path.Combine(work, "simdmmIviC.cs"));
		}

		private static void Generate(VxipnpWrapperGenerator gen, string dll, string cs)
		{
			Console.WriteLine("== {0}", gen.GetType().Name);
			gen.WrapperProgress += (s, e) => Console.WriteLine("  {0,3}% {1}", e.PercentComplete, e.Message);
			StringWriter log = new StringWriter();
			int rc = gen.GenerateWrapper(cs, null, dll, Path.ChangeExtension(dll, ".xml"), log, log, log, log);
			Console.Write(log);
			Console.WriteLine("compiler exit code {0}; source {1}", rc, cs);
			if (rc != 0)
				return;

			Type type = Array.Find(Assembly.LoadFrom(dll).GetTypes(), t => t.IsPublic && t.IsClass && !t.IsNested);
			Console.WriteLine("wrapper class {0} : {1}", type.FullName, type.BaseType.FullName);
			IDisposable driver = (IDisposable)Activator.CreateInstance(type, "GPIB0::22::INSTR", true, true);
			object[] rev = { null, null }, test = { (short)-1, null }, reading = { 1000, 0.0 };
			type.GetMethod("RevisionQuery").Invoke(driver, rev);
			type.GetMethod("SelfTest").Invoke(driver, test);
			Type function = type.GetNestedTypes()[0];
			type.GetMethod("ConfigureMeasurement").Invoke(driver, new object[] { Enum.Parse(function, "AcVolts"), 20.0 });
			type.GetMethod("Read").Invoke(driver, reading);
			Console.WriteLine("driver {0}, instrument firmware {1}; self test {2} \"{3}\"; {4} reading {5}",
				rev[0], rev[1], test[0], test[1], function.Name, reading[1]);
			driver.Dispose();
		}
	}
}
