using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Specialized;
using System.CodeDom.Compiler;
using System.IO;
using System.Resources;

using Agilent.TMFramework.InternalUtils.CodeGen;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
	/// <summary>
	/// Base class for VPP transaltion translating from VPP to
	/// a .NET Interop driver
	/// </summary>
	public abstract class VppTranslator
	{
		#region Data Members
		/// <summary>
		/// Shared by every static method here; stays null until TranslatePrefixToDotNet runs.
		/// </summary>
		private static ResourceManager s_rm = null;
		#endregion

		#region Construction
		/// <summary>
		/// Abstract class (static methods only)
		/// </summary>
		private VppTranslator()
		{
		}
		#endregion

		#region Utility Methods
		/// <summary>
		/// Writes the resource message to the log, then throws, so the calling pass stops at the
		/// first function that fails.
		/// </summary>
		private static void ThrowTransException (string resxName, TextWriter resultsLog)
		{
			string msg = string.Format(s_rm.GetString(resxName));
			resultsLog.WriteLine(msg);
			throw new VxipnpTranslateException(msg);
		}
		#endregion

		#region Public Methods - Translation
		/// <summary>
		/// Filter functions based on Interop requirements
		/// </summary>
		/// <param name="vppLibrary"></param>
		/// <param name="resultsLog"></param>
		/// <param name="allowReal32"></param>
		public static void VerifyVppRequirements(VppLibrary vppLibrary, TextWriter resultsLog, bool allowReal32)
		{
			// Per function, the return type is checked first, then each parameter. A bad parameter
			// excludes the function, but the loop keeps going, so one function can log several
			// reasons.
			ArrayList vppFunctions = vppLibrary.VppFunctions;
			foreach (VppFunction fn in vppFunctions)
			{
				try
				{
					// Ignore functions already excluded from target
					if (fn.IncludeInTarget == false)
						continue;

					// Check return type
					VppParameterType retType = fn.ReturnType;
					// ViInt16 and ViInt32 returns are rewritten to ViStatus in place. Any other
					// non-ViStatus return excludes the function and skips its parameter checks.
					if (retType != VppParameterType.ViStatus) 
					{
						if (retType == VppParameterType.ViInt32 || retType == VppParameterType.ViInt16) 
						{
							// Silently change these return types to ViStatus
							fn.ReturnType = VppParameterType.ViStatus;
						} 
						else 
						{
							// Exclude from target
							fn.IncludeInTarget = false;
							if (resultsLog != null) 
								resultsLog.WriteLine(s_rm.GetString("DisallowFunc_BadReturnType"), fn.OriginalFunctionName, VppParameter.StringForVppParameterType(retType));
							continue;
						}
					}

					// Check parameters
					ArrayList parms = fn.VppParameters;
					int numParms = parms.Count;
					// Reset on every pass so a rerun does not keep a stale true; only a ViSession
					// at index 0 sets it again.
					fn.HasViSessionAsFirstParameter = false;	// default as false
					for (int i = 0; i < numParms; i++) 
					{
						VppParameter parm = (VppParameter) parms[i];
						VppParameterType type = parm.OriginalType;

						// Check for data types that Interop doesn't allow
						if (allowReal32 == false) 
						{
							// break leaves only the switch, so the remaining parameters are still
							// checked and may add more log lines for the same function.
							switch (type) 
							{
								case VppParameterType.ViReal32:
								case VppParameterType.ViPReal32:
								case VppParameterType.ViAReal32:
									fn.IncludeInTarget = false;
									if (resultsLog != null) 
										resultsLog.WriteLine(s_rm.GetString("DisallowFunc_BadDataType"), fn.OriginalFunctionName, VppParameter.StringForVppParameterType(type), parm.OriginalName);
									break;
							}
						}

						// Monitor ViSession parms
						if (type == VppParameterType.ViSession) 
						{
							// Check the position of the ViSession
							if (i == 0) 
							{
								fn.HasViSessionAsFirstParameter = true;
							}
							else 
							{
								// In this driver flavor a ViSession anywhere but first excludes
								// the function.
								fn.IncludeInTarget = false;
								if (resultsLog != null) 
									resultsLog.WriteLine(s_rm.GetString("DisallowFunc_ViSessionNotFirstParm"), fn.OriginalFunctionName, parm.OriginalName);
							}
						}
                        
						// A ViPSession is only allowed as the fourth parameter of init
						if (type == VppParameterType.ViPSession)
						{
							// Check for correct position of the ViPSession
							if (i == 3) 
							{
								// Accepted only as the fourth parameter (index 3) of "init" or
								// "<BestPrefix>_init", compared case-insensitively. With prefix
								// "ab12", "AB12_INIT" passes.
								string fnName = fn.OriginalFunctionName;
								if (string.Compare(fnName, "init", true) == 0)
								{
									// continue skips the exclusion below for this parameter only.
									continue;
								}
								else 
								{
									string prefix = vppLibrary.BestPrefix;
									string testName = prefix + "_" + "init";
									if (string.Compare(fnName, testName, true) == 0)
									{
										continue;
									}
								}
							}
							fn.IncludeInTarget = false;
							if (resultsLog != null) 
								resultsLog.WriteLine(s_rm.GetString("DisallowFunc_ViPSessionNotInit"), fn.OriginalFunctionName, parm.OriginalName);
						}
						else if (type == VppParameterType.ViASession)
						{
							fn.IncludeInTarget = false;
							if (resultsLog != null) 
								resultsLog.WriteLine(s_rm.GetString("DisallowFunc_BadDataType"), fn.OriginalFunctionName, "ViASession", parm.OriginalName);
						}
					}
				}
				catch (Exception e)
				{
					string msg = e.Message;
					// Any exception excludes the function and ends the whole pass with
					// VxipnpTranslateException.
					fn.IncludeInTarget = false;
					ThrowTransException("NoGen_InternalError_Translate",resultsLog);
				}
			}
		}

		/// <summary>
		/// Filter functions based on IviCom requirements
		/// </summary>
		/// <param name="vppLibrary"></param>
		/// <param name="resultsLog"></param>
		/// <param name="allowReal32"></param>
		public static void VerifyIviCRequirements(VppLibrary vppLibrary, TextWriter resultsLog, bool allowReal32)
		{
			// Same as VerifyVppRequirements, except that a ViSession may sit at any position. A
			// ViPSession may sit at any position in the functions accepted by
			// IsViPSessionAllowedInIviCFunction.
			ArrayList vppFunctions = vppLibrary.VppFunctions;
			foreach (VppFunction fn in vppFunctions)
			{
				try
				{
					// Ignore functions already excluded from target
					if (fn.IncludeInTarget == false)
						continue;

					// Check return type
					VppParameterType retType = fn.ReturnType;
					if (retType != VppParameterType.ViStatus) 
					{
						if (retType == VppParameterType.ViInt32 || retType == VppParameterType.ViInt16) 
						{
							// Silently change these return types to ViStatus
							fn.ReturnType = VppParameterType.ViStatus;
						} 
						else 
						{
							// Exclude from target
							fn.IncludeInTarget = false;
							if (resultsLog != null) 
								resultsLog.WriteLine(s_rm.GetString("DisallowFunc_BadReturnType"), fn.OriginalFunctionName, VppParameter.StringForVppParameterType(retType));
							continue;
						}
					}

					// Check parameters
					ArrayList parms = fn.VppParameters;
					int numParms = parms.Count;
					fn.HasViSessionAsFirstParameter = false;	// default as false
					for (int i = 0; i < numParms; i++) 
					{
						VppParameter parm = (VppParameter) parms[i];
						VppParameterType type = parm.OriginalType;

						// Check for data types that Interop doesn't allow
						if (allowReal32 == false) 
						{
							switch (type) 
							{
								case VppParameterType.ViReal32:
								case VppParameterType.ViPReal32:
								case VppParameterType.ViAReal32:
									fn.IncludeInTarget = false;
									if (resultsLog != null) 
										resultsLog.WriteLine(s_rm.GetString("DisallowFunc_BadDataType"), fn.OriginalFunctionName, VppParameter.StringForVppParameterType(type), parm.OriginalName);
									break;
							}
						}

						// Monitor ViSession parms
						if (type == VppParameterType.ViSession) 
						{
							// Check the position of the ViSession
							if (i == 0) 
							{
								// A ViSession in a later position is allowed here and leaves the
								// flag false.
								fn.HasViSessionAsFirstParameter = true;
							}
						}
                        
						// Check for allowed ViPSession parms (init) 
						if (type == VppParameterType.ViPSession)
						{
							// Check for correct position of the ViPSession
							if  (IsViPSessionAllowedInIviCFunction(fn.OriginalFunctionName, vppLibrary.BestPrefix))
							{
								continue;
							}
							else 
							{
								fn.IncludeInTarget = false;
								if (resultsLog != null) 
									resultsLog.WriteLine(s_rm.GetString("DisallowFunc_ViPSessionNotInit"), fn.OriginalFunctionName, parm.OriginalName);
							}
						}
						else if (type == VppParameterType.ViASession)
						{
							fn.IncludeInTarget = false;
							if (resultsLog != null) 
								resultsLog.WriteLine(s_rm.GetString("DisallowFunc_BadDataType"), fn.OriginalFunctionName, "ViASession", parm.OriginalName);
						}
					}
				}
				catch (Exception e)
				{
					string msg = e.Message;
					fn.IncludeInTarget = false;
					ThrowTransException("NoGen_InternalError_Translate",resultsLog);
				}

			}
		}

		/// <summary>
		/// Exact, case-sensitive match through string equality, unlike the case-insensitive test in
		/// VerifyVppRequirements. With prefix "ab12", "ab12_InitWithOptions" passes but
		/// "AB12_initwithoptions" does not.
		/// </summary>
		private static bool IsViPSessionAllowedInIviCFunction(string fnName, string prefix)
		{
			// determine whether this function is an allowed usage of a ViPSession parameter
			string[] allowed = {"init", 
									prefix + "_init", 
									"InitWithOptions",
									prefix + "_InitWithOptions",
									"GetAttributeViSession",
									prefix + "_GetAttributeViSession"};
			ArrayList allowedFns = new ArrayList(allowed);
			if (allowedFns.Contains(fnName))
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// Create new translations for function names
		/// </summary>
		/// <param name="vppLibrary"></param>
		/// <param name="log"></param>
		public static void TranslateFunctionNameToDotNet(VppLibrary vppLibrary, TextWriter log)
		{
			ArrayList vppFunctions = vppLibrary.VppFunctions;
			// Strips "<BestPrefix>_" from the front. With prefix "ab12", "ab12_read_value" becomes
			// "read_value", then "ReadValue". Names without the prefix are translated whole.
			string bestPrefixUnderscore = vppLibrary.BestPrefix + "_";
			int skipChars = bestPrefixUnderscore.Length;

			foreach (VppFunction fn in vppFunctions) 
			{
				try
				{
					string originalName = fn.OriginalFunctionName;
					string importName = fn.TranslatedFunctionName;

					// Ignore functions already marked to be excluded from target
					if (!fn.IncludeInTarget)
						continue;

					// The prefix is apparently not visible in many function names that use IVI Foundation instruments
					string s = originalName;
					if (originalName.StartsWith(bestPrefixUnderscore))
					{
						s = s.Substring(skipChars);
						// A name that is only the prefix and underscore leaves nothing, and
						// TranslateNameToDotNet throws on an empty string, so a placeholder is
						// used.
						if (s == null || s == "")
							s = "Function";	// hopefully this is unique, because if it's copied, it'll collide
					}
					s = TranslateNameToDotNet(s, true);
					importName = s;
					fn.TranslatedFunctionName = importName;

					// Write log entry
					if ((log != null) && (importName != originalName)) 
						log.WriteLine(s_rm.GetString("Translated_FunctionName"), fn.OriginalFunctionName, fn.TranslatedFunctionName);
				}
				catch
				{
					// Unlike the other passes, a failure here only excludes the function and logs;
					// it does not throw.
					fn.IncludeInTarget = false;
					if (log != null)
					{
						log.WriteLine(s_rm.GetString("NoGen_InternalError_Translate"));
					}
				}
			}
		}

		/// <summary>
		/// Identify illegal C++ or C# identifiers
		/// </summary>
		/// <param name="vppLibrary"></param>
		/// <param name="resultsLog"></param>
		public static void TranslateParameterNamesToDotNet(VppLibrary vppLibrary, TextWriter resultsLog)
		{
			// Parameter names get camel casing, function names Pascal casing. Only spelling
			// changes here; keywords and clashes are handled in ResolveIdentifierConflicts.
			ArrayList vppFunctions = vppLibrary.VppFunctions;
			foreach (VppFunction fn in vppFunctions) 
			{
				if (!fn.IncludeInTarget) 
					continue;

				ArrayList parms = fn.VppParameters;
				foreach (VppParameter parm in parms) 
				{
					try
					{
						string origName = parm.OriginalName;
						string newName = parm.TranslatedName;
						string tempName = origName;

						tempName = TranslateNameToDotNet (tempName, false);

						newName = tempName;
						parm.TranslatedName = newName;

						// Write log entry
						if ((resultsLog != null) && (newName != origName)) 
						{
							resultsLog.WriteLine(s_rm.GetString("Translated_ParameterName"), fn.OriginalFunctionName, parm.OriginalName, parm.TranslatedName);
						}

					}
					catch
					{
						fn.IncludeInTarget = false;
						ThrowTransException("NoGen_InternalError_Translate",resultsLog);
					}
				}
			}
		}

		/// <summary>
		/// Identify illegal C++ or C# identifiers
		/// </summary>
		/// <param name="inputName"></param>
		/// <param name="pascalCasing"></param>
		public static string TranslateNameToDotNet (string inputName, bool pascalCasing)
		{
			// Steps run in this order: collapse capital runs, upper-case the letter after each
			// underscore, join space runs, drop leftover underscores, then set the first letter's
			// case. Example: "MEAS_DC VOLT" becomes "Meas_Dc Volt", then "MeasDc Volt", then
			// "MeasDcVolt". Null input throws in Regex.IsMatch; empty input, or input of only
			// underscores, throws at returnName[0].
			string returnName = inputName;

			// Handle Uppercase names ("ABC" should be "Abc")
			if (Regex.IsMatch(returnName, @"[A-Z][A-Z]+")) 
			{
				MatchEvaluator underscoreEvaluator = new MatchEvaluator(VppTranslateUpcasesEvaluator);
				returnName = Regex.Replace(returnName, @"[A-Z][A-Z]+", underscoreEvaluator);
			}
	
			// Handle names with underscores
			if (returnName.IndexOf("_") != -1) 
			{
				// Only letters match here, case-insensitively, so "_1" is left for the removal
				// step: "ch_1" becomes "ch1".
				Regex swap = new Regex("_[A-Z]", RegexOptions.IgnoreCase);
				MatchEvaluator matchEvaluator = new MatchEvaluator(VppTranslateUnderscoreEvaluator);
				returnName = swap.Replace(returnName, matchEvaluator);
			}

			// Handle names with spaces
			if (returnName.IndexOf(" ") != -1) 
			{
				// Digits and periods after spaces are joined too; other characters stay, so
				// "Apply? Yes" becomes "Apply?Yes".
				Regex swap = new Regex(" +[A-Z0-9\\.]", RegexOptions.IgnoreCase);
				MatchEvaluator matchEvaluator = new MatchEvaluator(VppTranslateSpaceEvaluator);
				returnName = swap.Replace(returnName, matchEvaluator);
			}

			// Handle names with underscore remaining
			if (returnName.IndexOf("_") != -1) 
			{
				returnName = Regex.Replace(returnName, "_", "");
			}

			// Change first letter to casing of choice
			char first = returnName[0];
			if (!pascalCasing && Char.IsUpper(first)) 
			{
				returnName = Char.ToLower(first) + returnName.Substring(1);
			}
			if (pascalCasing && Char.IsLower(first)) 
			{
				returnName = Char.ToUpper(first) + returnName.Substring(1);
			}
			
			return (returnName);
		}

		/// <summary>
		/// Return an Enum name given the parent name and the parameter (e.g. "Apply? Yes")
		/// </summary>
		/// <param name="methodName"></param>
		/// <param name="parmName"></param>
		/// <returns></returns>
		public static string FormEnumName(string methodName, string parmName) 
		{
			string tryEnumName;

			// Tidy up the parameter name
			string niceParmName = TranslateNameToDotNet(parmName, true);

			// Handle the blank-methodName case
			bool usingName = true;
			// A null or empty methodName gives just the Pascal-cased parameter name.
			if (methodName == null || methodName.Length == 0) 
				usingName = false;

			// The parameter name sometimes contains part of the function name ("ReadStatus : ReadStatusOperationCondition Register"),
			// sometimes not ("SingleCycle : Yes").
			if (usingName) 
			{
				// The test uses the raw parmName, so it is case- and space-sensitive. With method
				// "Configure", parm "trigger mode" gives "ConfigureTriggerMode", and parm
				// "Configure Trigger" gives "ConfigureTrigger".
				if (parmName.StartsWith(methodName)) 
				{
					tryEnumName = niceParmName;
				}
				else 
				{
					tryEnumName = methodName + niceParmName;
				}
			}
			else 
			{
				tryEnumName = niceParmName;
			}

			return (tryEnumName);
		}


		/// <summary>
		/// Checks the input string to see if it can easily be sanitized to a valid C#
		/// identifer by swapping spaces with underscores and removing period characters
		/// </summary>
		/// <remarks>Does not check whether the preceding method returns a valid
		/// C# identifier.</remarks>
		/// <param name="symbol"></param>
		public static bool IsSanitizableSymbol(string symbol)
		{
			if (symbol == null || symbol.Length == 0)
				return false;
			
			// Regex.Escape turns the space and period into "\ " and "\." and leaves the hyphens,
			// so the ranges still hold. Any character but a letter, digit, space, underscore or
			// period fails; a leading digit still passes, so "1 kHz" returns true.
			string illegalChars = Regex.Escape("A-Za-z0-9 _.");	// chars ok for unsanitized identifiers
			illegalChars = "[^" + illegalChars + "]";
			if (Regex.IsMatch(symbol, illegalChars))
				return false;

			return (true);	// string passes check for obvious non-letters
		}

		public static void TranslatePrefixToDotNet(VppLibrary vppLibrary, TextWriter log)
		{
			// Must run before the other passes: it creates s_rm, and AddKnownFunctionIdentifiers
			// reads the TranslatedPrefix set here.
			if (s_rm == null)
			{
				s_rm = new ResourceManager(typeof(VppTranslator));
			}

			string origPrefix = vppLibrary.BestPrefix;
			try
			{
				string xlPrefix = vppLibrary.TranslatedPrefix;

				string s = origPrefix;
				// An empty prefix gets a placeholder, since TranslateNameToDotNet throws on an
				// empty string.
				if (s == "") 
					s = "Prefix";
				s = TranslateNameToDotNet(s, true);
				s.ToLower();

				// Check for existing goodies
				StringDictionary reserved = new StringDictionary();
				AddKnownClassNameIdentifiers(reserved, vppLibrary);
				AddKnownBaseClassMethodIdentifiers(reserved, vppLibrary);
				AddRequiredMethodIdentifiers(reserved, vppLibrary);
				// A clash appends "1" once, without checking again, so "Constants" becomes
				// "Constants1". This keeps the prefix apart from the names
				// AddKnownFunctionIdentifiers adds right after it, where a duplicate key would
				// throw.
				if (reserved.ContainsKey(s)) 
					s += "1";

				xlPrefix = s;
				vppLibrary.TranslatedPrefix = xlPrefix;

				if ((log != null) && (xlPrefix != origPrefix)) 
				{
					log.WriteLine(s_rm.GetString("Translated_Prefix"), vppLibrary.BestPrefix, vppLibrary.TranslatedPrefix);
				}
			}
			catch
			{
				// A failure is only logged; TranslatedPrefix then keeps its earlier value.
				if (log != null)
				{
					string msg = s_rm.GetString("NoGen_InternalError_Translate");
					log.WriteLine(msg);
				}
			}
		}

		/// <summary>
		/// The match is "_x"; returns "X" without the underscore.
		/// </summary>
		public static string VppTranslateUnderscoreEvaluator( Match match ) 
		{
			string s = match.ToString();
			string s2 = s.Substring(1);
			s2 = s2.ToUpper();
			return (s2);
		}

		/// <summary>
		/// The match is one or more spaces plus one character; returns that character upper-cased.
		/// </summary>
		public static string VppTranslateSpaceEvaluator( Match match ) 
		{
			string s = match.ToString();
			string s2 = s.Replace(" ", "");
			s2 = s2.ToUpper();
			return (s2);
		}

		/// <summary>
		/// Keeps the first capital and lowers the rest of the run, so "VOLT" becomes "Volt". The
		/// pattern guarantees at least two characters.
		/// </summary>
		public static string VppTranslateUpcasesEvaluator (Match match) 
		{
			string s = match.ToString();
			string s2;
			int len = s.Length;
			s2 = s[0] + s.Substring(1).ToLower();
			return (s2);
		}

		/// <summary>
		/// Check for name collisions and C# keywords
		/// (probably only needed when prefix is translated to C# keyword)
		/// </summary>
		/// <remarks></remarks>
		/// <param name="vppLibrary"></param>
		/// <param name="resultsLog"></param>
		public static void ResolveIdentifierConflicts(VppLibrary vppLibrary, TextWriter resultsLog)
		{
			// funcDict spans all functions, parmDict below only one, so parameter names may repeat
			// across functions but function names may not.
			ArrayList vppFunctions = vppLibrary.VppFunctions;
			StringDictionary funcDict = new StringDictionary();
			AddKnownFunctionIdentifiers(funcDict, vppLibrary);
			foreach (VppFunction fn in vppFunctions) 
			{
				try 
				{
					// Ignore functions already marked to be excluded from target
					if (! fn.IncludeInTarget)
						continue;

					// Function names
					string fxName = fn.TranslatedFunctionName;
					// A name the CodeGenerator rejects becomes "Func"; a second such function then
					// clashes with the first and is renamed in the next step.
					if (!CodeGenerator.IsValidLanguageIndependentIdentifier(fxName))
					{
						fxName = "Func";

						if (resultsLog != null) 
							resultsLog.WriteLine(s_rm.GetString("Translated_FunctionName"), fn.OriginalFunctionName, fxName);
					}
					bool isValidIdentifier = CodeDomUtils.IsValidIdentifier(fxName, true);
					// An invalid name, such as a keyword, is entered as taken before renaming, so
					// funcDict already holds it when CreateUniqueIdentifiers is called.
					if (!isValidIdentifier && !funcDict.ContainsKey(fxName))
					{
						funcDict.Add(fxName, "");						
					}

					// Each function claims both its name and "Raw" plus its name,
					// case-insensitively. After "Read" is accepted, a function named "RawRead" is
					// renamed.
					string fxRawName = "Raw" + fxName;
				
					if (!isValidIdentifier || funcDict.ContainsKey(fxName) || funcDict.ContainsKey(fxRawName))
					{
						fxName = CodeDomUtils.CreateUniqueIdentifiers(fxName, fxRawName, funcDict);
						fxRawName = "Raw" + fxName;
							
						if (resultsLog != null) 
						{
							resultsLog.WriteLine(s_rm.GetString("Translated_FunctionNameConflictKeyword"), fn.OriginalFunctionName, fxName);
						}
					}
					fn.TranslatedFunctionName = fxName;

					// Add throws ArgumentException on a key already present, which ends the pass
					// through the outer catch.
					funcDict.Add(fn.TranslatedFunctionName, null);
					funcDict.Add(fxRawName, null);

					// Parameters
					ArrayList parms = fn.VppParameters;
					StringDictionary parmDict = new StringDictionary();
					foreach (VppParameter parm in parms) 
					{
						try
						{
							string parmName = parm.TranslatedName;
							if (!CodeGenerator.IsValidLanguageIndependentIdentifier(parmName))
							{
								parmName = "param";
						
								if (resultsLog != null) 
									resultsLog.WriteLine(s_rm.GetString("Translated_ParameterName"), fn.OriginalFunctionName, parm.OriginalName, parmName);
							}
							if (!CodeDomUtils.IsValidIdentifier(parmName, true) || parmDict.ContainsKey(parmName))
							{
								// Same pattern as for function names: an invalid name is marked as
								// taken before CreateUniqueIdentifier picks a replacement.
								if (!parmDict.ContainsKey(parmName))
									parmDict.Add(parmName, "");
								parmName = CodeDomUtils.CreateUniqueIdentifier(parmName, parmDict);
								if (resultsLog != null) 
									resultsLog.WriteLine(s_rm.GetString("Translated_ParameterNameConflictKeyword"), fn.OriginalFunctionName, parm.OriginalName, parmName);
							}

							// Put the new parm into the parameter and into the dictionary
							parm.TranslatedName = parmName;
							parmDict.Add(parm.TranslatedName, null);
						}
						catch 
						{
							fn.IncludeInTarget = false;
							ThrowTransException("NoGen_InternalError_Translate",resultsLog);
						}
					}
				}
				catch 
				{
					fn.IncludeInTarget = false;
					ThrowTransException("NoGen_InternalError_Translate",resultsLog);
				}
				finally 
				{
					// Flushed after every function, including skipped or failed ones, so the log
					// is current if a later function throws.
					if (resultsLog != null) 
						resultsLog.Flush();
				}
			}
		}

		/// <summary>
		/// Convert #define int and #define string (representing constants) to Enums.
		/// Must be run after TranslateFunctionNameToDotNet()
		/// </summary>
		/// <param name="vppLibrary"></param>
		/// <param name="resultsLog"></param>
		public static void TranslateIncludeDefinesToEnums(VppLibrary vppLibrary, TextWriter resultsLog)
		{
			ArrayList vppFunctions = vppLibrary.VppFunctions;

			// Seeded with the reserved names and every included function's translated name. Add
			// throws on a duplicate, ignoring case and outside any try. These names must already
			// be distinct and clear of the reserved set, as ResolveIdentifierConflicts leaves
			// them.
			StringDictionary funcDict = new StringDictionary();
			AddKnownFunctionIdentifiers(funcDict, vppLibrary);
			foreach (VppFunction fn in vppFunctions) 
			{
				if (fn.IncludeInTarget) 
				{
					string s = fn.TranslatedFunctionName;
					funcDict.Add(s, "");
				}
			}

			foreach (VppFunction fn in vppFunctions) 
			{
				// Ignore functions already marked to be excluded from target
				if (!fn.IncludeInTarget)
					continue;

				// Exclude certain functions
				bool excludeFn = true;
				// Excluded functions still have their parameter types reset below but never get
				// enums.
				excludeFn = EnumExclusionFunction(fn);
				
				VppFpTreeNodePanel panel = fn.FpPanel;
				ArrayList parms = fn.VppParameters;

				for (int i = 0; i < parms.Count; i++) 
				{
					try 
					{
						VppParameter parm = (VppParameter) parms[i];
						VppParameterType originalType = parm.OriginalType;

						// Set translated type with untranslated type as initial value
						VppParameterType oldTranslatedType = parm.TranslatedType;
						// Reset from OriginalType on every run, so a repeat pass starts from the
						// raw C type.
						parm.TranslatedType = originalType;

						// Skip non-Enum types
						if (parm.OriginalType == VppParameterType.ViBoolean)
						{
							// ViBoolean parameters keep their plain type even when a binary
							// control exists.
							continue;
						}

						// Skip Enum exclusions
						if (excludeFn)
						{
							continue;
						}

						// Find control corresponding to the current parameter
						VppFpControl ctrl = GetFpControlForParameter(i, parm, panel);
						if (ctrl == null)
							continue;
						// Help text is copied for any matched control. Only the three control
						// types below become enums, and they match by exact type, so subclasses do
						// not count.
						parm.TypeHelp = ctrl.HelpText;

						// convert FP controls to enums
						if (ctrl.GetType() == typeof(VppFpBinaryControl)) 
						{
							// The Off label and value form entry 0, On entry 1.
							VppFpBinaryControl ctrlTemp = (VppFpBinaryControl) ctrl;
							string[] labels = new string[2];
							string[] vals = new string[2];
							labels[0] = ctrlTemp.OffLabel;
							vals[0] =  ctrlTemp.OffValue;
							labels[1] = ctrlTemp.OnLabel;
							vals[1] =  ctrlTemp.OnValue;
							parm.MakeEnum (2, labels, vals, vppLibrary);
						}
						else if (ctrl.GetType() == typeof(VppFpRingControl)) 
						{
							VppFpRingControl ctrlTemp = (VppFpRingControl) ctrl;
							parm.MakeEnum (ctrlTemp.NumPairs, ctrlTemp.Labels, ctrlTemp.Values, vppLibrary);
						}
						else if (ctrl.GetType() == typeof(VppFpSlideControl)) 
						{
							VppFpSlideControl ctrlTemp = (VppFpSlideControl) ctrl;
							parm.MakeEnum (ctrlTemp.NumPairs, ctrlTemp.Labels, ctrlTemp.Values, vppLibrary);
						}

						// Enum it
						if (parm.IsEnum) 
						{
							// Require enums to be unique, while guessing at
							// a good name, but possibly renaming later
							VppEnum venum = vppLibrary.AddParameterEnum(parm);
							// Only an enum without a name is named here; one that already has a
							// name keeps it.
							parm.PublicEnum = venum;

							// If the enumerated type is a new, or newly enumerated type, name it
							if (venum.Name == null || venum.Name == "") 
							{
								// Bottom priority: name the Enum after the parameter name, have a backup
								string tryEnumName = FormEnumName (null, parm.OriginalName);
								// First choice is the parameter name plus "Enum": "trigger source"
								// gives "TriggerSourceEnum". If that is taken,
								// "TriggerSourceEnum1" through "TriggerSourceEnum199" are tried.
								tryEnumName +=  "Enum";

								// Check that it's OK I.e. no function names, class names, reserved words...
								bool isValidIdentifier = CodeDomUtils.IsValidIdentifier(tryEnumName, true);

								if (!isValidIdentifier || funcDict.ContainsKey(tryEnumName)) 
								{
									// The numbered search checks only funcDict. If the base name
									// was an invalid identifier, isValidIdentifier stays false and
									// the next choice runs anyway.
									for (int j = 1; j < 200; j++) 
									{
										string newName = tryEnumName + j.ToString();
										if (! funcDict.ContainsKey(newName)) 
										{
											tryEnumName = newName;
											break;
										}
									}
								}

								// Second choice has no "Enum" suffix: "Configure" and "trigger
								// source" give "ConfigureTriggerSource".
								if (!isValidIdentifier || funcDict.ContainsKey(tryEnumName)) 
								{
									// Next priority: name the Enum guessing based on Function name (plus the parm name)
									tryEnumName = FormEnumName(fn.TranslatedFunctionName, parm.OriginalName);
									isValidIdentifier = CodeDomUtils.IsValidIdentifier(tryEnumName, true);
								}
								if (!isValidIdentifier || funcDict.ContainsKey(tryEnumName)) 
								{
									// Last resort when both choices are invalid or taken.
									string finalName = CodeDomUtils.CreateUniqueIdentifier(tryEnumName, funcDict);
									tryEnumName = finalName;
								}

								venum.Name = tryEnumName;
								// Recording the name keeps later enums from reusing it.
								funcDict.Add(tryEnumName, "");
							}
						}
					}
					catch 
					{
						fn.IncludeInTarget = false;
						if (null != fn.FpPanel)
							fn.FpPanel.IncludeInTarget = false;
						ThrowTransException("NoGen_InternalError_Translate",resultsLog);
					}
				}	// end: for (each parm)
			}	// end: for (each function)
		}

		/// <summary>
		/// Suffix matches are case-sensitive: "ab12_init" and "ab12_InitWithOptions" are excluded,
		/// but "ab12_Init" is not. The IviC suffixes apply whatever the DriverType.
		/// </summary>
		private static bool EnumExclusionFunction(VppFunction func)
		{
			// These functions should not be Enum candidates
			bool excluded = false;
			string fnOrigName = func.OriginalFunctionName;
			if (fnOrigName.EndsWith("_init") || fnOrigName.EndsWith("_close"))
			{
				excluded = true;
			}
			else if (fnOrigName.EndsWith("_Reset"))
			{
				excluded = true;
			}
			else if (fnOrigName.EndsWith("_revision_query"))
			{
				excluded = true;
			}
			else if (fnOrigName.EndsWith("_self_test"))
			{
				excluded = true;
			}
			else if (fnOrigName.EndsWith("_error_message"))
			{
				excluded = true;
			}
			else if (fnOrigName.EndsWith("_error_query"))
			{
				excluded = true;
			}

			string[] iviCFnComSuffixes = RequiredIviCFunctionNames;
			string fnNameSuffix;
			foreach (string fnNameTemp in iviCFnComSuffixes) 
			{
				fnNameSuffix = "_" + fnNameTemp;
				if (fnOrigName.EndsWith(fnNameSuffix))
				{
					excluded = true;
					break;
				}
			}
			return excluded;
		}
		
		/// <summary>
		/// Add reserved names to list of known identifiers
		/// </summary>
		/// <param name="funcDic"></param>
		/// <param name="vppLibrary"></param>
		private static void AddKnownFunctionIdentifiers(StringDictionary funcDic, VppLibrary vppLibrary)
		{
			// TranslatedPrefix must already be set by TranslatePrefixToDotNet; a null key makes
			// StringDictionary.Add throw.
			string prefix = vppLibrary.TranslatedPrefix;
			funcDic.Add(prefix, "");
			
			// Add class, enum, interface names
			AddKnownClassNameIdentifiers(funcDic, vppLibrary);

			// Add base class member functions
			AddKnownBaseClassMethodIdentifiers(funcDic, vppLibrary);
		}

		/// <summary>
		/// Add required methods to list of known identifiers
		/// </summary>
		/// <param name="funcDic"></param>
		/// <param name="vppLibrary"></param>
		private static void AddRequiredMethodIdentifiers(StringDictionary funcDic, VppLibrary vppLibrary)
		{
			// Called only for the prefix check, so a function may still translate to "Init" or
			// "Reset".
			funcDic.Add("Init", "");
			funcDic.Add("Close", "");
			funcDic.Add("Reset", "");
			funcDic.Add("SelfTest", "");
			funcDic.Add("ErrorMessage", "");
			funcDic.Add("ErrorQuery", "");
			funcDic.Add("RevisionQuery", "");
			// if needed, add IviCom-specific functions
			if (vppLibrary.DriverType == VppDriverType.IviC)
			{
				string[] iviCNames = RequiredIviCFunctionNames;
				foreach (string name in iviCNames) 
				{
					funcDic.Add(name, "");
				}
			}
		}
		
		/// <summary>
		/// Add required class names to list of known identifiers
		/// </summary>
		/// <param name="funcDict"></param>
		/// <param name="vppLibrary"></param>
		private static void AddKnownClassNameIdentifiers(StringDictionary funcDict, VppLibrary vppLibrary)
		{
			// These and the base-class names are all added with Add, so they must stay distinct
			// ignoring case, or the call throws.
			funcDict.Add("Object", "");
			funcDict.Add("VxipnpDriver", "");
			funcDict.Add("IviCDriver", "");
			funcDict.Add("MarshalByRefObject", "");
			funcDict.Add("Constants", "");
			if(vppLibrary.DriverType == VppDriverType.Vxipnp)
			{
				funcDict.Add("VxipnpConstants", "");
			}
			else if (vppLibrary.DriverType == VppDriverType.IviC)
			{
				funcDict.Add("IviCConstants", "");
			}
		}

		/// <summary>
		/// Add required methods from the parent class to list of known identifiers
		/// </summary>
		/// <param name="funcDict"></param>
		/// <param name="vppLibrary"></param>
		private static void AddKnownBaseClassMethodIdentifiers(StringDictionary funcDict, VppLibrary vppLibrary)
		{
			// Object
			funcDict.Add("Equals", "");
			funcDict.Add("GetHashCode", "");
			funcDict.Add("GetType", "");
			funcDict.Add("ReferenceEquals", "");
			funcDict.Add("ToString", "");
			funcDict.Add("Finalize", "");
			funcDict.Add("MemberwiseClone", "");
			funcDict.Add("Dispose", "");
			funcDict.Add("CreateObjRef", "");
			funcDict.Add("GetLifetimeService", "");
			funcDict.Add("InitializeLifetimeService", "");

			funcDict.Add("ResourceName", "");
			funcDict.Add("IdQueryOnInit", "");
			funcDict.Add("ResetOnInit", "");
			funcDict.Add("ViSessionHandle", "");
			funcDict.Add("LastStatusCode", "");
			funcDict.Add("ResourceManager", "");
			funcDict.Add("SetViSessionHandle", "");
			funcDict.Add("SetLastStatusCode", "");
			funcDict.Add("VerifyObjectState", "");
            funcDict.Add("UnimplementedFunction", "");
			funcDict.Add("GenerateErrorMessage", "");
			// if needed, add IviCom-specific functions
			if (vppLibrary.DriverType == VppDriverType.IviC)
			{
				funcDict.Add("OptionString", "");
			}
		}

		#endregion

		#region UI Retrieval & Cleanup

		/// <summary>
		/// parmPos is the parameter's index in VppParameters. A negative FpParameterIndex means not
		/// yet looked up. The found index is cached on parm and later used without checking the
		/// panel again. Returns null when no control has that position.
		/// </summary>
		public static VppFpControl GetFpControlForParameter(int parmPos, VppParameter parm, VppFpTreeNodePanel panel)
		{
			bool foundIt = false;
			if (parm.FpParameterIndex < 0) 
			{
				// Need to search for correct control
				for (int i = 0; i < panel.Controls.Length; i ++) 
				{
					if (panel.Controls[i].ParameterPosition == parmPos) 
					{
						// Found it
						parm.FpParameterIndex = i;
						foundIt = true;
						break;
					}
				}
				if (! foundIt) 
					return (null);
			}
			return (panel.Controls[parm.FpParameterIndex]);
		}
		#endregion
				
		#region Data accessors
		/// <summary>
		/// Used two ways: with "_" prepended as suffixes that exclude a function from enum
		/// conversion, and as reserved method names for IviC drivers.
		/// </summary>
		public static readonly string[] RequiredIviCFunctionNames =
			{"ClearError",
			 "ClearInterchangeWarnings",
			 "Disable",
			 "GetAttributeViInt32",
			 "GetAttributeViReal64",
			 "GetAttributeViBoolean",
			 "GetAttributeViSession",
			 "GetAttributeViString",
			 "GetError",
			 "GetNextCoercionRecord",
			 "GetNextInterchangeWarning",
			 "GetSpecificDriverCHandle",
			 "InitWithOptions",
			 "InvalidateAllAttributes",
			 "GetSpecificDriverIUnknownPtr",
			 "LockSession", 
			 "ResetInterchangeCheck",
			 "UnlockSession",
			 "ResetWithDefaults",
			 "SetAttributeViInt32",
			 "SetAttributeViReal64",
			 "SetAttributeViBoolean",
			 "SetAttributeViSession",
			 "SetAttributeViString"
			};


		#endregion
	}
}
