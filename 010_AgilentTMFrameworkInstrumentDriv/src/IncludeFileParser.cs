using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
	/// <summary>
	/// Reads a driver's C header (.h) into a VppLibrary: follows #include through VppIncludeStack,
	/// stores each object-like #define with AddVppDefine, and turns each function prototype
	/// ("ViStatus _VI_FUNC name(type [*|[]] parm, ...);") into a VppFunction. Other conditional
	/// directives are not evaluated, and typedefs, structs and other declarations are skipped.
	/// A function with a parameter type that cannot be used is kept but excluded from the target,
	/// with the reason written to the log.
	/// </summary>
	public sealed class IncludeFileParser
	{
		private IncludeFileParser() {}

		private VppLibrary m_lib;
		private TextWriter m_log;
		private ResourceManager m_rm;
		private VppIncludeStack m_includeStack = new VppIncludeStack();

		private static readonly Regex s_include = new Regex(@"^#\s*include\s*[<""]([^>""]+)[>""]");
		private static readonly Regex s_define = new Regex(@"^#\s*define\s+(\w+)\b(?!\()\s*(.*)$");
		private static readonly Regex s_function = new Regex(@"^(?:extern\s+)?(\w+)\s+(?:(\w+)\s+)?(\w+)\s*\((.*)\)$", RegexOptions.Singleline);
		private static readonly Regex s_parameter = new Regex(@"^(?<type>\w+(?:\s+\w+)*?)(?<stars>[\s\*]+)(?<name>\w+)\s*(?<brackets>(?:\[[^\]]*\]\s*)*)$");

		public static void Parse(string hFile, VppLibrary lib, TextWriter log, ResourceManager rm)
		{
			if (hFile == null || !File.Exists(hFile))
			{
				string msg = string.Format(rm.GetString("NoGen_IncludeFileDoesNotExist"), hFile);
				log.WriteLine(msg);
				throw new VxipnpParseIncludeFileException(msg, -1, hFile);
			}
			IncludeFileParser parser = new IncludeFileParser();
			parser.m_lib = lib;
			parser.m_log = log;
			parser.m_rm = rm;
			parser.ParseFile(hFile);
		}

		private void ParseFile(string fileName)
		{
			string[] lines = StripComments(File.ReadAllText(fileName)).Split('\n');
			StringBuilder declarations = new StringBuilder();
			ArrayList declarationLines = new ArrayList();

			for (int i = 0; i < lines.Length; i++)
			{
				int lineNumber = i + 1;
				string line = lines[i].Trim();
				// Join continued lines; the line count keeps the first line's number.
				while (line.EndsWith("\\") && i + 1 < lines.Length)
					line = line.Substring(0, line.Length - 1) + " " + lines[++i].Trim();

				if (!line.StartsWith("#"))
				{
					declarations.Append(line).Append(' ');
					// Remember on which line each declaration text starts, for the messages.
					declarationLines.Add(new int[] {declarations.Length, lineNumber});
					continue;
				}

				Match m = s_include.Match(line);
				if (m.Success)
				{
					ParseDeclarations(declarations.ToString(), declarationLines, fileName);
					declarations.Length = 0;
					declarationLines.Clear();
					FollowInclude(m.Groups[1].Value, fileName, lineNumber);
					continue;
				}

				m = s_define.Match(line);
				if (m.Success)
					AddDefine(m.Groups[1].Value, m.Groups[2].Value.Trim(), fileName, lineNumber);
			}
			ParseDeclarations(declarations.ToString(), declarationLines, fileName);
		}

		private void FollowInclude(string name, string fromFile, int lineNumber)
		{
			string found = VppIncludeStack.LocateIncludeFile(name, fromFile);
			if (found == null)
			{
				WriteLog("Inc_IncludeFileNotFound", name, fromFile, lineNumber);
				return;
			}
			if (!m_includeStack.pushInclude(fromFile, found, lineNumber, 0))
				return;
			WriteLog("Inc_IncludeFileParsed", found, fromFile, lineNumber);
			ParseFile(found);
			m_includeStack.popInclude();
		}

		private void AddDefine(string key, string value, string fileName, int lineNumber)
		{
			// Include guards and empty markers carry no value.
			if (value.Length == 0)
				return;

			VppDefineValue defineValue;
			string number = value.Trim('(', ')', ' ').TrimEnd('L', 'l', 'U', 'u');
			int intValue;
			double doubleValue;
			if (number.StartsWith("0x") || number.StartsWith("0X"))
			{
				if (!int.TryParse(number.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out intValue))
					intValue = (int)uint.Parse(number.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				defineValue = new VppDefineValue(VppDefineValueType.Int32, intValue);
			}
			else if (int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
				defineValue = new VppDefineValue(VppDefineValueType.Int32, intValue);
			else if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
				defineValue = new VppDefineValue(VppDefineValueType.Double, doubleValue);
			else
				defineValue = new VppDefineValue(value);

			try
			{
				m_lib.AddVppDefine(key, defineValue);
			}
			catch (VxipnpParseIncludeFileException e)
			{
				m_log.WriteLine(e.Message);
				throw new VxipnpParseIncludeFileException(e.Message, lineNumber, fileName);
			}
		}

		private void ParseDeclarations(string text, ArrayList declarationLines, string fileName)
		{
			// Blank C++ linkage openings, so that offsets keep their lines; the braces of other blocks
			// split nothing that matters.
			text = Regex.Replace(text, @"extern\s+""C""\s*\{", m => new string(' ', m.Length));
			int start = 0;
			foreach (string statement in text.Split(';'))
			{
				int lineNumber = LineOf(start + statement.Length - statement.TrimStart(' ', '\t', '}').Length, declarationLines);
				start += statement.Length + 1;

				string decl = Regex.Replace(statement.Trim().TrimStart('}').Trim(), @"\s+", " ");
				if (decl.Length == 0 || decl.StartsWith("typedef") || decl.IndexOf('{') >= 0)
					continue;

				Match m = s_function.Match(decl);
				if (m.Success)
					AddFunction(m, fileName, lineNumber);
			}
		}

		private static int LineOf(int position, ArrayList declarationLines)
		{
			foreach (int[] entry in declarationLines)
				if (position < entry[0])
					return entry[1];
			return -1;
		}

		private void AddFunction(Match m, string fileName, int lineNumber)
		{
			VppFunction func = new VppFunction();
			func.OriginalFunctionName = m.Groups[3].Value;
			func.Library = m_lib;
			func.ReturnType = ResolveType(m.Groups[1].Value);
			func.CallingConvention = CallingConventionFor(m.Groups[2].Value);

			string parms = m.Groups[4].Value.Trim();
			if (parms.Length > 0 && parms != "void")
			{
				foreach (string parmText in parms.Split(','))
				{
					string parm = " " + parmText.Replace("*", " * ") + " ";
					// Qualifiers and far-pointer markers do not change the type.
					parm = Regex.Replace(parm, @"\s(const|_VI_FAR|_VI_PTR|far)(?=\s)", " ").Trim();
					Match pm = s_parameter.Match(parm);
					if (!pm.Success)
					{
						string msg = string.Format(m_rm.GetString("Inc_BadParameterSyntax"), func.OriginalFunctionName, parmText.Trim(), fileName, lineNumber);
						m_log.WriteLine(msg);
						throw new VxipnpParseIncludeFileException(msg, lineNumber, fileName);
					}
					string[] typeWords = pm.Groups["type"].Value.Split(' ');
					string typeName = typeWords[typeWords.Length - 1];
					int stars = pm.Groups["stars"].Value.Split('*').Length - 1;
					int brackets = pm.Groups["brackets"].Value.Split('[').Length - 1;

					VppParameterType type = ResolveType(typeName);
					string badTypeStr = null;
					if (type == VppParameterType.Uninitialized)
						badTypeStr = typeName;
					else
						type = VppParameter.TranslateTypeStarBracketToVppParameterType(stars, brackets, type, ref badTypeStr);

					if (type == VppParameterType.Uninitialized)
					{
						// The function stays known (so its panel finds it) but is not generated.
						func.IncludeInTarget = false;
						WriteLog("Inc_UnsupportedParameterType", func.OriginalFunctionName, pm.Groups["name"].Value, badTypeStr);
					}
					func.AddParameter(pm.Groups["name"].Value, type);
				}
			}
			m_lib.AddVppFunction(func);
		}

		/// <summary>
		/// A type name is looked up as a VPP type first, then through the defines (built-in type
		/// aliases and the header's own #defines) until a VPP type is reached.
		/// </summary>
		private VppParameterType ResolveType(string typeName)
		{
			VppParameterType type = VppParameter.VppParmTypeFromString(typeName);
			for (int depth = 0; type == VppParameterType.Uninitialized && depth < 16 && m_lib.HasVppDefineFor(typeName); depth++)
			{
				typeName = m_lib.VppDefineFor(typeName).StringValue;
				if (typeName == null)
					break;
				type = VppParameter.VppParmTypeFromString(typeName);
			}
			return type;
		}

		private CallingConvention CallingConventionFor(string macro)
		{
			string keyword = macro;
			if (macro.Length > 0 && m_lib.HasVppDefineFor(macro))
				keyword = m_lib.VppDefineFor(macro).StringValue;
			return keyword == "__cdecl" ? CallingConvention.Cdecl : CallingConvention.StdCall;
		}

		private void WriteLog(string resxName, object parm1, object parm2, object parm3)
		{
			m_log.WriteLine(string.Format(m_rm.GetString(resxName), parm1, parm2, parm3));
		}

		/// <summary>
		/// Removes /* */ and // comments, keeping the line breaks so line numbers stay right.
		/// Comment markers inside string literals are kept.
		/// </summary>
		private static string StripComments(string text)
		{
			StringBuilder result = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '"')
				{
					int end = i + 1;
					while (end < text.Length && text[end] != '"' && text[end] != '\n')
						end += text[end] == '\\' ? 2 : 1;
					end = Math.Min(end, text.Length - 1);
					result.Append(text, i, end - i + 1);
					i = end;
				}
				else if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
				{
					int end = text.IndexOf("*/", i + 2);
					if (end < 0)
						end = text.Length - 2;
					foreach (char skipped in text.Substring(i, end + 2 - i))
						if (skipped == '\n')
							result.Append('\n');
					result.Append(' ');
					i = end + 1;
				}
				else if (c == '/' && i + 1 < text.Length && text[i + 1] == '/')
				{
					while (i + 1 < text.Length && text[i + 1] != '\n')
						i++;
				}
				else if (c != '\r')
					result.Append(c);
			}
			return result.ToString();
		}
	}
}
