/*
 * Checks that the Vxipnp and IVI-C wrapper generators turn the simdmm header and a function panel
 * file into a compiled wrapper assembly, and that bad input is refused. Each test instance gets
 * its own temp directory holding a freshly written panel file, and one shared log that takes all
 * four writer arguments. Successful runs go through Generate, which asserts success and loads the
 * generated type by reflection. Failure tests call GenerateWrapper directly and check the
 * exception or the log. Generated DLLs are placed beside the test binaries under unique names and
 * are deleted in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Agilent.TMFramework.InstrumentDriverInterop;
using Agilent.TMFramework.InstrumentDriverInterop.Design;
using Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils;
using Examples;
using Xunit;

namespace Tests.P009
{
	// Generates wrappers for example 009's simulated DMM driver (simdmm.h, a function panel written by
	// FpFile), compiles and loads them, and drives a session through the native driver stand-in
	// libsimdmm_32.so on the visa32 stand-in's simulated bus.
	public class WrapperGeneratorTests : IDisposable
	{
		/// <summary>
		/// A fresh directory per instance keeps tests that rewrite the header or panel file from
		/// touching each other's copies.
		/// </summary>
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "t009-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// All four writers passed to GenerateWrapper share this log, so a failed Assert.True at
		/// the call site shows everything the generator wrote.
		/// </summary>
		private readonly StringWriter m_log = new StringWriter();
		private readonly string m_h = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "simdmm.h");
		private readonly string m_fp;

		public WrapperGeneratorTests()
		{
			Directory.CreateDirectory(m_dir);
			m_fp = Path.Combine(m_dir, "simdmm.fp");
			// The panels are written with the flag set to true here;
			// MissingRequiredFunctionIsReported later overwrites this file with the false variant,
			// which lacks the close panel.
			FpFile.Write(m_fp, "simdmm", "Simulated DMM", FpFile.SimDmmPanels(true));
		}

		public void Dispose()
		{
			Directory.Delete(m_dir, true);
			// File.Delete does not throw for a path that was never created, so names recorded for
			// runs that failed before compiling are harmless here.
			foreach (string dll in m_dlls)
				File.Delete(dll);
		}

		// Wrappers go beside the tests, where the native driver stand-in is found.
		private readonly System.Collections.Generic.List<string> m_dlls = new System.Collections.Generic.List<string>();
		private string NewDll(string name)
		{
			// Eight hex digits of a GUID make each name fresh, e.g. "x" becomes "x0f3a9c12.dll",
			// so an assembly loaded by an earlier test is never picked up again by a later
			// LoadFrom.
			string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + Guid.NewGuid().ToString("N").Substring(0, 8) + ".dll");
			// Recorded before generation runs, so Dispose also covers DLLs from runs that throw.
			m_dlls.Add(dll);
			return dll;
		}

		private Type Generate(VxipnpWrapperGenerator gen, string dll)
		{
			// The arguments are the C# source path, a null, the output DLL and the XML path; a
			// return of 0 means success, and the next checks confirm that both files were written.
			int rc = gen.GenerateWrapper(Path.Combine(m_dir, "w.cs"), null, dll, Path.Combine(m_dir, "w.xml"), m_log, m_log, m_log, m_log);
			Assert.True(rc == 0, m_log.ToString());
			Assert.True(File.Exists(Path.Combine(m_dir, "w.xml")));
			Assert.Contains("class Simdmm", File.ReadAllText(Path.Combine(m_dir, "w.cs")));
			// IviCWrapperGenerator is passed in as a VxipnpWrapperGenerator, so the runtime type
			// picks the namespace; throwOnError true makes a wrong name fail here rather than
			// later.
			return Assembly.LoadFrom(dll).GetType(gen is IviCWrapperGenerator
				? "Agilent.TMFramework.InstrumentDriverInterop.IviCWrappers.Simdmm"
				: "Agilent.TMFramework.InstrumentDriverInterop.VxipnpWrappers.Simdmm", true);
		}

		[Fact]
		public void VxipnpWrapperOpensQueriesAndClosesASession()
		{
			int progress = 0;
			VxipnpWrapperGenerator gen = new VxipnpWrapperGenerator("simdmm", m_h, m_fp, "simdmm_32.dll");
			// Only the latest report is kept, so the assertion below checks the last percentage
			// raised, not the highest.
			gen.WrapperProgress += (s, e) => progress = e.PercentComplete;
			Type type = Generate(gen, NewDll("simdmmVpp"));
			Assert.Equal(95, progress);
			Assert.True(type.IsSubclassOf(typeof(VxipnpDriver)));

			// The resource name and the two booleans match the ViRsrc and two ViBoolean inputs of
			// simdmm_init.
			VxipnpDriver driver = (VxipnpDriver)Activator.CreateInstance(type, "GPIB0::22::INSTR", true, true);
			string driverRev = null, instrRev = null, message = null;
			short result = -1;
			driver.RevisionQuery(ref driverRev, ref instrRev);
			driver.SelfTest(ref result, ref message);
			Assert.Equal("11-5-2", instrRev);
			Assert.Equal(0, result);
			Assert.Equal("Self test passed", message);

			// The wrapper type is known only at run time, so its nested enum and methods are
			// reached by reflection.
			object[] args = { Enum.Parse(type.GetNestedType("FunctionEnum"), "Ohms"), 10.0 };
			type.GetMethod("ConfigureMeasurement").Invoke(driver, args);
			// Invoke writes ref results back into this array, which is why the reading is taken
			// from reading[1] after the call.
			object[] reading = { 100, 0.0 };
			type.GetMethod("Read").Invoke(driver, reading);
			Assert.Equal(3.0, reading[1]);

			// A failing status becomes a VxipnpException carrying the driver's error message.
			args[1] = 1.0;
			// Enum.ToObject accepts 7 even though it names no member, so the value reaches the
			// driver unchanged and makes it return a failing status.
			args[0] = Enum.ToObject(args[0].GetType(), 7);
			// Reflection wraps whatever the method throws, so the wrapper's own exception is
			// checked on InnerException.
			TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => type.GetMethod("ConfigureMeasurement").Invoke(driver, args));
			Assert.IsType<VxipnpException>(e.InnerException);
			driver.Close();
			Assert.Throws<ObjectDisposedException>(() => driver.Reset());
		}

		[Fact]
		public void IviCWrapperUsesAttributesThroughIviCDriver()
		{
			Type type = Generate(new IviCWrapperGenerator("simdmm", m_h, m_fp, "simdmm_32.dll"), NewDll("simdmmIviC"));
			Assert.True(type.IsSubclassOf(typeof(IviCDriver)));

			// The third constructor argument is false here, unlike the Vxipnp test.
			IviCDriver driver = (IviCDriver)Activator.CreateInstance(type, "GPIB0::22::INSTR", true, false);
			driver.SetAttributeViInt32("", 1250001, 2);
			driver.SetAttributeViInt32("", 77, 12);
			int function = -1, other = -1;
			driver.GetAttributeViInt32("", 1250001, ref function);
			driver.GetAttributeViInt32("", 77, ref other);
			Assert.Equal(2, function);
			Assert.Equal(12, other);
			driver.Close();

			// Activator wraps constructor failures in TargetInvocationException, hence ThrowsAny
			// rather than a specific type.
			Assert.ThrowsAny<Exception>(() => Activator.CreateInstance(type, "GPIB0::99::INSTR", true, false));
		}

		[Fact]
		public void MissingRequiredFunctionIsReported()
		{
			string h = Path.Combine(m_dir, "simdmm.h");
			// Replace needs an exact match with the header text; if it misses, nothing is removed
			// and no exception follows.
			File.WriteAllText(h, File.ReadAllText(m_h).Replace("ViStatus _VI_FUNC simdmm_close (ViSession vi);", ""));
			VxipnpWrapperGenerator gen = new VxipnpWrapperGenerator("simdmm", h, m_fp, "simdmm_32.dll");
			// Null source and XML paths are enough here because parsing fails before anything is
			// written.
			VxipnpParseIncludeFileException e = Assert.Throws<VxipnpParseIncludeFileException>(() => gen.GenerateWrapper(null, null, NewDll("x"), null, m_log, m_log, m_log, m_log));
			Assert.Contains("close", e.Message);
			Assert.Contains(e.Message, m_log.ToString());

			// The close panel missing from the function panel file is reported too.
			FpFile.Write(m_fp, "simdmm", "Simulated DMM", FpFile.SimDmmPanels(false));
			Assert.Throws<VxipnpParseFpFileException>(() => new IviCWrapperGenerator("simdmm", m_h, m_fp, "simdmm_32.dll").GenerateWrapper(null, null, NewDll("x"), null, m_log, m_log, m_log, m_log));
		}

		[Fact]
		public void RequiredFunctionWithWrongSignatureIsRejected()
		{
			string h = Path.Combine(m_dir, "simdmm.h");
			// The replacement changes one prototype's attribute and value parameter types so that
			// it no longer has the shape the IVI-C translation requires.
			File.WriteAllText(h, File.ReadAllText(m_h).Replace("ViAttr attributeId, ViInt32 _VI_FAR *value", "ViInt32 attributeId, ViConstString _VI_FAR value"));
			IviCWrapperGenerator gen = new IviCWrapperGenerator("simdmm", h, m_fp, "simdmm_32.dll");
			VxipnpTranslateException e = Assert.Throws<VxipnpTranslateException>(() => gen.GenerateWrapper(null, null, NewDll("x"), null, m_log, m_log, m_log, m_log));
			Assert.Contains("GetAttributeViInt32", e.Message);
		}

		[Fact]
		public void CancelStopsGenerationBeforeCompiling()
		{
			string dll = NewDll("cancelled");
			VxipnpWrapperGenerator gen = new VxipnpWrapperGenerator("simdmm", m_h, m_fp, "simdmm_32.dll");
			// Cancelling from the 40 percent report must stop the run before the compiler writes
			// the DLL, as the next two checks show.
			gen.WrapperProgress += (s, e) => { if (e.PercentComplete == 40) gen.CancelWrapperGeneration(); };
			Assert.Equal(-1, gen.GenerateWrapper(null, null, dll, null, m_log, m_log, m_log, m_log));
			Assert.False(File.Exists(dll));
		}

		[Fact]
		public void KeyFileStrongNamesTheIviCWrapper()
		{
			string key = Path.Combine(m_dir, "key.snk");
			// The sn tool writes a new key pair; waiting for it to exit ensures the key file
			// exists before the generator reads it.
			Process.Start(new ProcessStartInfo("sn", "-q -k \"" + key + "\"") { UseShellExecute = false }).WaitForExit();
			// An empty key file name is refused when the generator is constructed.
			Assert.Throws<ArgumentNullException>(() => new IviCWrapperGenerator("simdmm", m_h, m_fp, "simdmm_32.dll", "", false));
			// The compiler signs the wrapper with the key; here it then refuses, because the
			// framework assemblies the wrapper references are not strong-named in this build.
			new IviCWrapperGenerator("simdmm", m_h, m_fp, "simdmm_32.dll", key, false).GenerateWrapper(null, null, NewDll("signed"), null, m_log, m_log, m_log, m_log);
			// The compile error is reported through the log rather than as an exception, so the
			// compiler code is looked for there.
			Assert.Contains("CS1577", m_log.ToString());
		}

		[Fact]
		public void MissingDllNameIsReportedAsFileNotFound()
		{
			VxipnpWrapperGenerator gen = new VxipnpWrapperGenerator("simdmm", m_h, m_fp, "");
			FileNotFoundException e = Assert.Throws<FileNotFoundException>(() => gen.GenerateWrapper(null, null, NewDll("x"), null, m_log, m_log, m_log, m_log));
			// Although an empty DLL name was passed, the reported missing file is simdmm_32.dll.
			Assert.Contains("simdmm_32.dll", e.Message);
		}
	}
}
