/*
 * Tests the parsing and translation pieces beneath the generators: IncludeFileParser filling a
 * VppLibrary from C header text, VppFpParser linking function panels to parsed functions, the
 * VppTranslator steps, and VppParameter's static type tables. Library is the common starting
 * point: it writes the given header into a per-instance temp directory, creates a Vxipnp library
 * whose panel file path there has not been written yet, and parses only the header. Tests that
 * need panels write that file with FpFile and run VppFpParser themselves. Parser diagnostics go to
 * m_log, which the tests search for expected names.
 */
using System;
using System.CodeDom;
using System.IO;
using Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils;
using Examples;
using Xunit;

namespace Tests.P010
{
	public class DriverModelTests : IDisposable
	{
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "t010-" + Guid.NewGuid().ToString("N"));
		private readonly StringWriter m_log = new StringWriter();

		public DriverModelTests() { Directory.CreateDirectory(m_dir); }
		public void Dispose() { Directory.Delete(m_dir, true); }

		/// <summary>
		/// This method's name hides System.IO.File inside the class, which is why the class is
		/// fully qualified wherever it is used here.
		/// </summary>
		private string File(string name, string text)
		{
			string path = Path.Combine(m_dir, name);
			System.IO.File.WriteAllText(path, text);
			return path;
		}

		private VppLibrary Library(string header)
		{
			// The panel file path is only reserved here; parser tests write it later through
			// lib.FpFileName.
			VppLibrary lib = new VppLibrary(VppDriverType.Vxipnp, "simdmm", File("simdmm.h", header), Path.Combine(m_dir, "simdmm.fp"), "simdmm_32.dll");
			IncludeFileParser.Parse(lib.IncludeFileName, lib, m_log, new System.Resources.ResourceManager(typeof(VppParameter)));
			return lib;
		}

		/// <summary>
		/// The shipped header is read again on each access, so tests that append to it never change
		/// a shared copy.
		/// </summary>
		private static string Header { get { return System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "simdmm.h")); } }

		[Fact]
		public void HeaderParserBuildsFunctionsAndDefines()
		{
			VppLibrary lib = Library(Header);
			VppFunction init = lib.InitFunction;
			// Parameter types are checked in declaration order; the session output pointer comes
			// back as ViPSession.
			Assert.Equal(new[] { VppParameterType.ViRsrc, VppParameterType.ViBoolean, VppParameterType.ViBoolean, VppParameterType.ViPSession },
				Array.ConvertAll(init.VppParameters.ToArray(), p => ((VppParameter)p).OriginalType));
			Assert.Equal(VppParameterType.ViAChar, ((VppParameter)lib.ErrorMessageFunction.VppParameters[2]).OriginalType);
			Assert.Equal(VppParameterType.ViAttr, ((VppParameter)lib.VppFunctionWithOriginalName("simdmm_SetAttributeViInt32").VppParameters[2]).OriginalType);
			// The shipped header declares 11 functions.
			Assert.Equal(11, lib.VppFunctions.Count);
			Assert.Equal(2d, lib.VppDefineFor("SIMDMM_VAL_OHMS").DoubleValue);
			// The header's vpptype.h include is mentioned in the log without stopping the parse.
			Assert.Contains("vpptype.h", m_log.ToString());
		}

		[Fact]
		public void HeaderParserFollowsIncludesOnceAndReportsBadDeclarations()
		{
			// a.h and b.h include each other, so the parser must follow each include only once or
			// it would never finish.
			File("a.h", "#include \"b.h\"\n#define A_VALUE 0x10\nViStatus _VI_FUNC simdmm_a (ViSession vi);\n");
			File("b.h", "#include \"a.h\"\nViStatus _VI_FUNC simdmm_b (ViSession vi, ViInt32 ** bad, void *p);\n");
			VppLibrary lib = Library("#include \"a.h\"\n/* #include \"missing.h\" */\nViStatus _VI_FUNC simdmm_init (ViRsrc r, ViBoolean i, ViBoolean re, ViSession *vi);\n");
			// Trace: main includes a.h, a.h includes b.h, b.h's include of a.h is skipped,
			// simdmm_b is declared, then a.h goes on to simdmm_a, and the main header's
			// simdmm_init comes last.
			Assert.Equal(new[] { "simdmm_b", "simdmm_a", "simdmm_init" }, Array.ConvertAll(lib.VppFunctions.ToArray(), f => ((VppFunction)f).OriginalFunctionName));
			// The hex literal 0x10 is stored as 16.
			Assert.Equal(16d, lib.VppDefineFor("A_VALUE").DoubleValue);
			// A parameter written as ViInt32 ** or void * marks the function as excluded rather
			// than failing the parse.
			Assert.False(lib.VppFunctionWithOriginalName("simdmm_b").IncludeInTarget);
			Assert.True(lib.InitFunction.IncludeInTarget);
			// An include inside a block comment is not followed.
			Assert.DoesNotContain("missing.h", m_log.ToString());

			// Redefining a VISA type name with #define is an error; with two blank lines first,
			// the reported line is 3, so counting starts at 1.
			VxipnpParseIncludeFileException e = Assert.Throws<VxipnpParseIncludeFileException>(() => Library("\n\n#define ViRsrc char *\n"));
			Assert.Equal(3, e.LineNumber);
		}

		[Fact]
		public void BadDeclarationIsReportedAtItsOwnLine()
		{
			VxipnpParseIncludeFileException e = Assert.Throws<VxipnpParseIncludeFileException>(() =>
				Library("#ifdef __cplusplus\nextern \"C\" {\n#endif\nViStatus _VI_FUNC simdmm_a (ViSession vi);\n}\n\nViStatus _VI_FUNC simdmm_x (ViSession vi, ViInt32 [] );\n"));
			Assert.Equal(7, e.LineNumber);
		}

		[Fact]
		public void DefineThatNamesAnotherDefineTakesItsValue()
		{
			// A define whose value is another define's name takes that define's number, while one
			// naming ViRsrc yields the string ViString.
			VppLibrary lib = Library("#define SIMDMM_VAL_FIRST 7\n#define SIMDMM_VAL_DEFAULT SIMDMM_VAL_FIRST\n#define SIMDMM_RSRC_TYPE ViRsrc\n");
			Assert.Equal(7d, lib.VppDefineFor("SIMDMM_VAL_DEFAULT").DoubleValue);
			Assert.Equal("ViString", lib.VppDefineFor("SIMDMM_RSRC_TYPE").StringValue);
		}

		[Fact]
		public void FpParserLinksPanelsAndExcludesUnmatchedFunctions()
		{
			// An extra prototype with no panel is appended to the shipped header.
			VppLibrary lib = Library(Header + "ViStatus _VI_FUNC simdmm_NoPanel (ViSession vi);\n");
			FpPanel[] panels = FpFile.SimDmmPanels(true);
			// The second panel is renamed to a function that does not exist, leaving one real
			// function without a panel and one panel without a function.
			panels[1] = new FpPanel("simdmm_Unknown", panels[1].Controls);
			FpFile.Write(lib.FpFileName, "simdmm", "Simulated DMM", panels);
			new VppFpParser(lib, lib.FpFileName).Parse(m_log, false);

			VppFpFunctionTreeHeader tree = lib.FpFunctionTreeHeader;
			// The tree holds one node more than there are panels.
			Assert.Equal(panels.Length + 1, tree.NumNodes);
			Assert.Equal("Simulated DMM", tree.Name);
			VppFpTreeNodePanel init = lib.InitFunction.FpPanel;
			Assert.Equal("Calls simdmm_init.", init.HelpText);
			Assert.Equal("Resource Name help.", init.Controls[0].HelpText);
			VppFpRingControl ring = (VppFpRingControl)lib.VppFunctionWithOriginalName("simdmm_ConfigureMeasurement").FpPanel.Controls[1];
			Assert.Equal(new[] { "DC Volts", "AC Volts", "Ohms" }, ring.Labels);
			// Functions left without a matching panel are excluded from the target instead of
			// raising an error.
			Assert.False(lib.CloseFunction.IncludeInTarget);
			Assert.False(lib.VppFunctionWithOriginalName("simdmm_NoPanel").IncludeInTarget);
			// The unmatched panel name is logged.
			Assert.Contains("simdmm_Unknown", m_log.ToString());
		}

		[Fact]
		public void FpParserRejectsWrongPrefixAndBadFiles()
		{
			VppLibrary lib = Library(Header);
			FpFile.Write(lib.FpFileName, "other", "Other", FpFile.SimDmmPanels(true));
			VxipnpParseFpFileException e = Assert.Throws<VxipnpParseFpFileException>(() => new VppFpParser(lib, lib.FpFileName).Parse(m_log, false));
			// A panel file whose prefix differs from the library's is rejected, and the message
			// quotes the prefix it found.
			Assert.Contains("'other'", e.Message);

			// A file of 64 zero bytes lacks a valid file signature, and the parser rejects it with
			// a message about its magic value.
			System.IO.File.WriteAllBytes(lib.FpFileName, new byte[64]);
			e = Assert.Throws<VxipnpParseFpFileException>(() => new VppFpParser(lib, lib.FpFileName).Parse(m_log, false));
			Assert.Contains("magic", e.Message);
			// A missing file raises FileNotFoundException rather than a parse exception.
			Assert.Throws<FileNotFoundException>(() => new VppFpParser(lib, Path.Combine(m_dir, "none.fp")).Parse(m_log, false));
		}

		[Fact]
		public void TranslatorNamesFiltersAndMakesEnumsFromDefines()
		{
			VppLibrary lib = Library(Header + "ViStatus _VI_FUNC simdmm_SetGain (ViSession vi, ViReal32 gain);\n");
			FpPanel[] panels = FpFile.SimDmmPanels(true);
			Array.Resize(ref panels, panels.Length + 1);
			panels[panels.Length - 1] = new FpPanel("simdmm_SetGain", new FpControl(1, 0, "Instrument Handle"), new FpControl(1, 1, "Gain"), new FpControl(6, -1, "Status"));
			FpFile.Write(lib.FpFileName, "simdmm", "Simulated DMM", panels);
			new VppFpParser(lib, lib.FpFileName).Parse(m_log, false);

			// The steps run in sequence on the same library, each using what the earlier ones set;
			// the assertions below check the combined result.
			VppTranslator.TranslatePrefixToDotNet(lib, m_log);
			VppTranslator.VerifyVppRequirements(lib, m_log, false);
			VppTranslator.TranslateFunctionNameToDotNet(lib, m_log);
			VppTranslator.TranslateParameterNamesToDotNet(lib, m_log);
			VppTranslator.ResolveIdentifierConflicts(lib, m_log);
			VppTranslator.TranslateIncludeDefinesToEnums(lib, m_log);

			Assert.Equal("Simdmm", lib.TranslatedPrefix);
			Assert.Equal("SelfTest", lib.SelfTestFunction.TranslatedFunctionName);
			// simdmm_SetGain is excluded even though it has a panel.
			Assert.False(lib.VppFunctionWithOriginalName("simdmm_SetGain").IncludeInTarget);
			Assert.True(lib.VppFunctionWithOriginalName("simdmm_close").HasViSessionAsFirstParameter);
			VppParameter function = (VppParameter)lib.VppFunctionWithOriginalName("simdmm_ConfigureMeasurement").VppParameters[1];
			Assert.True(function.IsEnum);
			// The enum values are the define values as strings, in order.
			Assert.Equal(new[] { "0", "1", "2" }, function.PublicEnum.Values);
			// The translated parameter name carries a suffix, as in function1.
			Assert.Contains("function1", function.TranslatedName);
		}

		[Fact]
		public void TypeModelMatchesTheDriverBaseClasses()
		{
			Assert.Equal(VppParameterType.ViRsrc, VppParameter.VppParmTypeFromString("ViRsrc"));
			Assert.Equal(VppParameterType.ViAttr, VppParameter.VppParmTypeFromString("ViAttr"));
			// The resource pointer type ViPRsrc is treated as ViPString.
			Assert.Equal(VppParameterType.ViPString, VppParameter.VppParmTypeFromString("ViPRsrc"));
			Assert.Equal(FieldDirection.In, VppParameter.FieldDirectionForVppParameterType(VppParameterType.ViRsrc));
			Assert.Equal(FieldDirection.Ref, VppParameter.FieldDirectionForVppParameterType(VppParameterType.ViPInt16));
			Assert.Equal(FieldDirection.Ref, VppParameter.FieldDirectionForVppParameterType(VppParameterType.ViString));
			Assert.Equal(FieldDirection.Ref, VppParameter.FieldDirectionForVppParameterType(VppParameterType.ViAChar));
			// Arrays of numbers are passed In, while pointers, strings and char arrays are passed
			// by Ref.
			Assert.Equal(FieldDirection.In, VppParameter.FieldDirectionForVppParameterType(VppParameterType.ViAReal64));
			Assert.Equal("System.Int32", VppParameter.CodeTypeReferenceForVppParameterType(VppParameterType.ViAttr).BaseType);

			string bad = null;
			// The arguments are the number of stars, the number of brackets and the base type; one
			// bracket on Char gives ViAChar, and one star on ViStatus gives ViPInt32.
			Assert.Equal(VppParameterType.ViAChar, VppParameter.TranslateTypeStarBracketToVppParameterType(0, 1, VppParameterType.Char, ref bad));
			Assert.Equal(VppParameterType.ViPInt32, VppParameter.TranslateTypeStarBracketToVppParameterType(1, 0, VppParameterType.ViStatus, ref bad));
			Assert.Null(bad);
			// A double pointer cannot be mapped; the call returns Uninitialized and sets bad to
			// text naming the base type.
			Assert.Equal(VppParameterType.Uninitialized, VppParameter.TranslateTypeStarBracketToVppParameterType(2, 0, VppParameterType.ViInt32, ref bad));
			Assert.Contains("ViInt32", bad);
			// A star on a type that is already a pointer is refused the same way.
			Assert.Equal(VppParameterType.Uninitialized, VppParameter.TranslateTypeStarBracketToVppParameterType(1, 0, VppParameterType.ViPInt32, ref bad));
		}

		[Fact]
		public void LibraryFindsInherentIviFunctionsByName()
		{
			VppLibrary lib = Library("ViStatus _VI_FUNC simdmm_reset (ViSession vi);\nViStatus _VI_FUNC simdmm_GetNextCoercionRecord (ViSession vi, ViInt32 size, ViChar record[]);\n");
			// Inherent functions are found by name after the prefix, and one the header lacks,
			// such as init, comes back null rather than throwing.
			Assert.NotNull(lib.GetNextCoercionRecordFunction);
			Assert.Null(lib.InitFunction);
		}
	}
}
