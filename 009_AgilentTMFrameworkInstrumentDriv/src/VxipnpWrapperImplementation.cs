/*
 * Builds a .NET wrapper assembly for a VXIplug&play or IVI-C instrument driver. It parses the
 * driver's C include file and function panel (.fp) file into a VppLibrary, translates names and
 * types to .NET, and checks the init, close and other standard functions. It then builds a CodeDom
 * namespace holding one wrapper class and compiles it into a DLL, optionally with an XML doc file
 * and a .cs copy. GenerateWrapper runs these stages in a fixed order and raises WrapperProgress
 * before most of them; CancelWrapperGeneration sets a flag that is checked between stages, and the
 * run then returns -1. The code builders share per-run state in fields, and FillParmNameDictionary
 * must be refilled for each function before its bodies are built, so that MakeUniqueParmName
 * avoids clashes with that function's parameter names.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using Agilent.TMFramework.InstrumentDriverInterop;
using Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InternalUtils.CodeGen;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design
{
	/// <summary>
	/// Holds the generation pipeline and the CodeDom builders. Most steps are virtual or protected
	/// internal, so a subclass can replace a single stage without rewriting GenerateWrapper.
	/// </summary>
	internal class VxipnpWrapperImplementation
	{
		private const string m_YesNoEnumName = "YesNo";
		private const string m_OnOffEnumName = "OnOff";

		/// <summary>
		/// Resource lookup for progress text, warnings and exception messages. It is built from the
		/// rmType passed to a constructor, so a subclass can supply its own resource strings.
		/// </summary>
		protected ResourceManager m_rm;
		/// <summary>
		/// The parsed and translated driver model. The parse, translate, verify and code-generation
		/// steps all read and modify this one object, so they only work in the order
		/// GenerateWrapper calls them.
		/// </summary>
		protected VppLibrary m_vppLibrary;
		/// <summary>
		/// Set by the full GenerateWrapper overload. EmitSourceCode and CompileAssembly read it, so
		/// that overload must run before either of them.
		/// </summary>
		protected CodeDomProvider m_codeDomProvider;
		/// <summary>
		/// May be null; it is only handed to the code generator in EmitSourceCode.
		/// </summary>
		protected CodeGeneratorOptions m_codeGenOptions;
		/// <summary>
		/// Created anew by every CompileWrapper call and null before the first one.
		/// </summary>
		protected CompilerParameters m_compilerParameters;
		protected string m_libDirs;
		/// <summary>
		/// A null .cs path means no source file is written; null DLL and doc paths are filled in by
		/// SetTargetFileNames.
		/// </summary>
		protected string m_csFileName;
		protected string m_dllFileName;
		protected string m_docFileName;
		protected bool m_generateXmlDocComments;
		/// <summary>
		/// Set by CancelWrapperGeneration and polled between pipeline stages; each GenerateWrapper
		/// run resets it to false first.
		/// </summary>
		protected bool m_cancelWrapperGeneration;
		/// <summary>
		/// Null unless the signing constructor was used; when set, CompileAssembly adds key-file
		/// and delay-sign attributes to the generated assembly.
		/// </summary>
		protected string m_keyFileName;
		/// <summary>
		/// Results of the last compile. It stays null until CompileWrapper runs, and
		/// GenerateWrapper then returns -1 instead of a compiler return value.
		/// </summary>
		protected CompilerResults m_results;
		/// <summary>
		/// Translated parameter names of the function whose methods are being generated. It is used
		/// only as a set (every value is empty) by MakeUniqueParmName.
		/// </summary>
		protected StringDictionary m_parmNameDict;
		/// <summary>
		/// Default namespace of the generated code; a non-null nameSpaceName passed to
		/// GenerateWrapper replaces it for this and later runs.
		/// </summary>
		protected string m_nameSpaceName = "Agilent.TMFramework.InstrumentDriverInterop.VxipnpWrappers";
		protected bool m_delaySign = false;

		/// <summary>
		/// T&amp;M Framework Wrapper Progress Notifications
		/// </summary>
		public event ProgressUpdateEventHandler WrapperProgress;

		/// <summary>
		/// Constructor for implementation class
		/// </summary>
		/// <param name="fileNamePrefix">The supplied file name prefix</param>
		internal VxipnpWrapperImplementation(string fileNamePrefix) 
			: this(fileNamePrefix, VppDriverType.Vxipnp, typeof(VxipnpWrapperImplementation))
		{
		}


		/// <summary>
		/// Full constructor - Constructor 
		/// </summary>
		/// <param name="fileNamePrefix"></param>
		/// <param name="driverType"></param>
		/// <param name="rmType"></param>
		internal VxipnpWrapperImplementation(string fileNamePrefix, VppDriverType driverType, Type rmType) 
		{
			// Resource strings come from the assembly and base name of rmType.
			m_rm = new ResourceManager(rmType);

			// Only the prefix is passed here, unlike the constructor below that hands VppLibrary
			// explicit include, .fp and DLL file names.
			m_vppLibrary = new VppLibrary(driverType, fileNamePrefix);
		}


		/// <summary>
		/// Passes explicit include, .fp and DLL file names to VppLibrary; the signing constructor
		/// chains here with the VXIplug&amp;play driver type and this class's resources.
		/// </summary>
		internal VxipnpWrapperImplementation(VppDriverType driverType, Type rmType, string prefix, string includeFileName, string fpFileName, string dllFileName)
		{
			m_rm = new ResourceManager(rmType);

			m_vppLibrary = new VppLibrary(driverType, prefix, includeFileName, fpFileName, dllFileName);
		}

		/// <summary>
		/// Constructor - Constructor
		/// </summary>
		/// <param name="prefix"></param>
		/// <param name="includeFileName"></param>
		/// <param name="fpFileName"></param>
		/// <param name="dllFileName"></param>
		/// <param name="keyFile"></param>
		/// <param name="delaySign"></param>
		internal VxipnpWrapperImplementation(string prefix, string includeFileName, string fpFileName, string dllFileName, string keyFile, bool delaySign) : this(VppDriverType.Vxipnp, typeof(VxipnpWrapperImplementation), prefix, includeFileName, fpFileName, dllFileName)
		{
			// An empty key file name is rejected just like null. The other constructors leave
			// m_keyFileName null, and CompileAssembly then emits no signing attributes.
			if (null == keyFile || keyFile == String.Empty)
				throw new ArgumentNullException("keyFile");

			m_keyFileName = keyFile;
			m_delaySign = delaySign;
		}


		/// <summary>
		/// Constructor - Constructor
		/// </summary>
		/// <param name="vppLib"></param>
		internal VxipnpWrapperImplementation(object vppLib)
		{
			// Resources come from this class here, whatever the library's driver type.
			m_rm = new ResourceManager(typeof(VxipnpWrapperImplementation));

			// The argument is typed object but must be a VppLibrary; a non-null value of any other
			// type throws InvalidCastException at this cast.
			m_vppLibrary = (VppLibrary) vppLib;
		}

		/// <summary>
		/// Chooses between XML doc comments (escaped text plus an output /doc file) and plain
		/// comments in the generated code. The public eight-argument GenerateWrapper overload
		/// forces it to true.
		/// </summary>
		internal bool GenerateXmlDocComments
		{
			get
			{
				return m_generateXmlDocComments;
			}
			set
			{
				m_generateXmlDocComments = value;
			}
		}

		/// <summary>
		/// The default namespace, or the last non-null nameSpaceName given to GenerateWrapper.
		/// </summary>
		internal string NameSpace
		{
			get
			{
				return m_nameSpaceName;
			}
		}

		/// <summary>
		/// The generated class is named after the translated prefix, which exists only once
		/// TranslateVppFunctionParameterInfo has run.
		/// </summary>
		internal string ClassName
		{
			get
			{
				return m_vppLibrary.TranslatedPrefix;
			}
		}

		/// <summary>
		/// Null until CompileWrapper creates it; each compile replaces it.
		/// </summary>
		internal CompilerParameters CompilerParameters
		{
			get
			{
				return m_compilerParameters;
			}
		}

		/// <summary>
		/// When non-null, CompileWrapper appends it to the compiler options as a /lib: option.
		/// </summary>
		internal string LibDirs
		{
			get
			{
				return m_libDirs;
			}
			set 
			{
				m_libDirs = value;
			}
		}

		public VppLibrary VppLibrary
		{
			get
			{
				return m_vppLibrary;
			}
		}

		/// <summary>
		/// Exception type created by the generated code on a failed status. Its constructor is
		/// called with the formatted message and the status code as its two arguments.
		/// </summary>
		virtual protected Type RuntimeExceptionType
		{
			get
			{
				return typeof(VxipnpException);
			}
		}

		/// <summary>
		/// The base class of the generated wrapper. It is also the type whose static Rm property
		/// the generated code uses to read resource strings. Any driver type other than IviC or
		/// Vxipnp throws InvalidOperationException.
		/// </summary>
		private Type BaseClassType
		{
			get
			{
				// Reads the driver type from the library on each access, so the result follows
				// whatever library this instance holds.
				VppDriverType driverType = VppLibrary.DriverType;

				switch(driverType)
				{
					case VppDriverType.IviC:
						return typeof(IviCDriver);
					case VppDriverType.Vxipnp:							
						return typeof(VxipnpDriver);
					default:
						throw new InvalidOperationException("Unknown VppDriverType " + driverType.ToString());
				}
			}
		}

		/// <summary>
		/// Uses defaults for every output: no .cs file, the current namespace, and DLL and doc
		/// names chosen by SetTargetFileNames.
		/// </summary>
		virtual public int GenerateWrapper()
		{
			return GenerateWrapper(null, null, null, null);
		}

		/// <summary>
		/// All four logs go to TextWriter.Null, so parse, translation and compile messages are
		/// discarded and only the return value or a thrown exception reports problems.
		/// </summary>
		virtual public int GenerateWrapper(string csFileName, string nameSpaceName, string dllFileName, string docFileName)
		{
			// Just output the include compiler results to the Null stream (doesn't throw)
			// Driver implementors should use the "extended" GenerateWrapper call below.

			TextWriter nullWriter = TextWriter.Null;

			return GenerateWrapper(csFileName, nameSpaceName, dllFileName, docFileName, nullWriter, nullWriter, nullWriter, nullWriter);
		}

		virtual public int GenerateWrapper(string csFileName, string nameSpaceName, string dllFileName, string docFileName, TextWriter incResultsLog, TextWriter fpResultsLog, TextWriter transResultsLog, TextWriter compileResultsLog)
		{
			// Fixes the provider to C#; only the protected internal overload lets a caller pass
			// another CodeDomProvider.
			CodeDomProvider codeDomProvider = new Microsoft.CSharp.CSharpCodeProvider();
			
			// Needs to set the bracing style here (doesn't have default)
			CodeGeneratorOptions options = new CodeGeneratorOptions();
			// "C" style puts each opening brace on its own line.
			options.BracingStyle = "C";
			// Because of this, every public GenerateWrapper path emits XML doc comments, and
			// SetTargetFileNames picks an .xml doc file name when none is given.
			GenerateXmlDocComments = true;
			
			return GenerateWrapper(csFileName, nameSpaceName, dllFileName, docFileName, incResultsLog, fpResultsLog, transResultsLog, compileResultsLog, codeDomProvider, options);
		}
	
		/// <summary>
		/// Runs the whole pipeline. It returns -1 when cancelled or when no compile took place, and
		/// otherwise the compiler's native return value. Parse and verification failures are not
		/// returned as codes; they propagate as exceptions from the Throw helpers.
		/// </summary>
		virtual protected internal int GenerateWrapper(string csFileName, string nameSpaceName, string dllFileName, string docFileName, TextWriter incResultsLog, TextWriter fpResultsLog, TextWriter transResultsLog, TextWriter compileResultsLog, CodeDomProvider codeDomProvider, CodeGeneratorOptions codeGenOptions)
		{
			// Clears any cancel left over from a previous run, so a cancel requested before this
			// line has no effect on this run.
			m_cancelWrapperGeneration = false;

			if(null == codeDomProvider)
				throw new ArgumentNullException("codeDomProvider");

			// Kept for EmitSourceCode.
			m_codeGenOptions = codeGenOptions; 
			
			m_csFileName = csFileName;
			m_codeDomProvider = codeDomProvider;
			m_dllFileName = dllFileName;
			m_docFileName = docFileName;

			// A null namespace keeps the current value, which may come from an earlier run on the
			// same instance.
			if (null != nameSpaceName)
				m_nameSpaceName = nameSpaceName;

			// Parse .h file.
			ProgressUpdateEventArgs ea = new ProgressUpdateEventArgs(m_rm.GetString("Vpp_Progress_ParseInclude"), 5);
			// Progress runs 5, 20, 40, 60, 70, then 75 when a source file is written, then 85 and
			// 95 across the stages.
			OnWrapperProgress(ea);
			// Reads the include file into m_vppLibrary. It must come before the .fp parse, which
			// reports a missing init or close function against the include file.
			ParseIncludeFile(incResultsLog);
			if (m_cancelWrapperGeneration)
				return -1;

			// Parse .fp file.
			ea = new ProgressUpdateEventArgs(m_rm.GetString("Vpp_Progress_ParseFp"), 20);
			OnWrapperProgress(ea);
			// The include log is passed too, because ParseFpFile writes missing init or close
			// errors there.
			ParseFpFile(fpResultsLog, incResultsLog);
			if (m_cancelWrapperGeneration)
				return -1;

			// Now do some translations
			ea = new ProgressUpdateEventArgs(m_rm.GetString("Vpp_Progress_Translate"), 40);
			OnWrapperProgress(ea);
			// Name translation and conflict resolution must finish before enums are built from the
			// #defines and before any code is generated, because every generated identifier uses
			// the translated names.
			TranslateVppFunctionParameterInfo(transResultsLog);
			VppTranslator.TranslateIncludeDefinesToEnums(m_vppLibrary, transResultsLog);
			if (m_cancelWrapperGeneration)
				return -1;

			// Verify the .DLL "_32" naming convention.
			ea = new ProgressUpdateEventArgs(m_rm.GetString("Vpp_Progress_VerifyFunctionsInDll"), 60);
			OnWrapperProgress(ea);
			string libDllFileName = m_vppLibrary.DllFileName;
			// This is only a warning; generation continues with the given name. For prefix "ab"
			// and DLL file "ab.dll", the log gets "ab.dll" and the expected "ab_32.dll".
			if (null != libDllFileName && libDllFileName.IndexOf("_32.dll") < 0) // (-1 if not found); a missing name is reported by CreateDllImportAttribute
			{
				string name=Path.GetFileName(libDllFileName);
				string expected=m_vppLibrary.FileNamePrefix + "_32.dll";
				WriteWarningLog("Warning_DllName_Incorrect", name, expected, transResultsLog);
			}
			if (m_cancelWrapperGeneration)
				return -1;
			
			// Now, check that the functions are acceptable.
			ea = new ProgressUpdateEventArgs(m_rm.GetString("Vpp_Progress_VerifyRequiredVxipnpFunctionsExist"), 70);
			OnWrapperProgress(ea);
			// Throws when init or close is excluded or has the wrong signature; missing optional
			// standard functions only log warnings. This step also sets the SelfTest ViPInt32 flag
			// that CreateMethodBodyForVppFunction reads later.
			VerifyRequiredFunctionSignatures(transResultsLog);

			// Ok, let's generate the wrapper!
			SetTargetFileNames();
			// Writes the .cs file only when a name was given; the compile step builds its own
			// CodeDom tree again from the same library state.
			GenerateWrapperSourceFile();
			if (m_cancelWrapperGeneration)
				return -1;

			// Now, compile the .NET Wrapper.
			ea = new ProgressUpdateEventArgs(m_rm.GetString("Vpp_Progress_GenerateWrapper"), 85);
			OnWrapperProgress(ea);
			CompileWrapper(compileResultsLog);
			if (m_cancelWrapperGeneration)
				return -1;

			// CompileWrapper can return early on cancel before m_results is checked, but the null
			// test here covers the case where no compile took place.
			return m_results == null ? -1 : m_results.NativeCompilerReturnValue;
		}

		/// <summary>
		/// Write the driver source code to the given output parameter TextWriter.
		/// </summary>
		protected internal void EmitSourceCode(TextWriter output)
		{
			// Create the CodeDom code object
			CodeNamespace code = CreateCodeNamespace();
			
			// Generate the code file to the Stream
			TextWriter nestedWriter = null;
			// The namespace is written to the caller's output, which stays open for the caller to
			// flush and close. The StringWriter given to CreateGenerator is closed in finally even
			// when generation throws.
			try
			{
				nestedWriter = new StringWriter();
				ICodeGenerator codeGenerator = m_codeDomProvider.CreateGenerator(nestedWriter);
				codeGenerator.GenerateCodeFromNamespace(code, output, m_codeGenOptions);
			}
			finally
			{
				// We still throw even if we failed.
				if (null != nestedWriter)
					nestedWriter.Close();

				nestedWriter = null;
			}
		}

		/// <summary>
		/// Only sets a flag. The running pipeline notices it at its next check and returns -1; a
		/// stage already in progress runs to its end.
		/// </summary>
		internal void CancelWrapperGeneration()
		{
			m_cancelWrapperGeneration = true;
		}

		/// <summary>
		/// Raises the event synchronously on the calling thread, so a handler that calls
		/// CancelWrapperGeneration stops the run at the next check.
		/// </summary>
		protected internal void OnWrapperProgress(ProgressUpdateEventArgs e)
		{
			if(null != WrapperProgress)
			{
				WrapperProgress(this, e);
			}
		}

		/// <summary>
		/// Builds a compile unit from a new CodeDom tree plus assembly-level attributes and
		/// compiles it with the current provider. The parameters decide the output path, the
		/// references and the extra options.
		/// </summary>
		virtual protected internal CompilerResults CompileAssembly(CompilerParameters parameters)
		{
			CodeNamespace code = CreateCodeNamespace();
			CodeCompileUnit compileUnit = new CodeCompileUnit();
			compileUnit.Namespaces.Add(code);

			// Add further assembly level attributes in here to make it look pretty for .NET
			String companyAttributeArg = "Agilent Technologies, Inc.";
			// Attributes are given by full type name because they are written into the generated
			// source, not applied to any type here.
			String companyAttrName = "System.Reflection.AssemblyCompanyAttribute";
			CodeAttributeDeclaration companyAttrDec = new CodeAttributeDeclaration(companyAttrName, new CodeAttributeArgument(new CodePrimitiveExpression( companyAttributeArg)));
			compileUnit.AssemblyCustomAttributes.Add(companyAttrDec);

			// Copyright
			// See if driver has one...
			object[] copyAttrs = GetType().Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), true);
			string copyrightString = string.Empty;
			// The array is already filtered by type, so the first entry is taken.
			foreach (object o in copyAttrs)
			{
				if (o is System.Reflection.AssemblyCopyrightAttribute)
				{
					copyrightString = ((System.Reflection.AssemblyCopyrightAttribute) o).Copyright;
					break;
				}
			}
			if (copyrightString != string.Empty)
			{
				String copyrightAttrName = "System.Reflection.AssemblyCopyrightAttribute";
				CodeAttributeDeclaration copyrightAttrDec = new CodeAttributeDeclaration(copyrightAttrName, new CodeAttributeArgument(new CodePrimitiveExpression( copyrightString)));
				compileUnit.AssemblyCustomAttributes.Add(copyrightAttrDec);
			}								 

			// Description
			String driverName = GetType().Name;
			// GetType().Name is the generator's own class name, so a subclass puts its own name
			// into the description.
			String description = "VXIplug&play Driver Wrapper, generated by the Agilent T&M Framework " + driverName;
			String descrAttrName = "System.Reflection.AssemblyDescriptionAttribute";
			CodeAttributeDeclaration descrAttrDec = new CodeAttributeDeclaration(descrAttrName, new CodeAttributeArgument(new CodePrimitiveExpression( description )));
			compileUnit.AssemblyCustomAttributes.Add(descrAttrDec);

			// Version
			string version = "0.0.0.0";
			Version ver = GetType().Module.Assembly.GetName().Version;
			if (ver != null)
				version = ver.Major.ToString() + "." + ver.Minor.ToString() + ".0.0";
			string versionAttrName = "System.Reflection.AssemblyVersionAttribute";
			CodeAttributeDeclaration versionAttrDec = new CodeAttributeDeclaration(versionAttrName, new CodeAttributeArgument(new CodePrimitiveExpression( version )));
			compileUnit.AssemblyCustomAttributes.Add(versionAttrDec);
			
			// Configuration message
			string niceDriverName = ClassName;
			string ns = NameSpace;
			// For class Ab in namespace N this gives "Ab N".
			string driverConfig = niceDriverName + " " + ns;
			String configAttrName = "System.Reflection.AssemblyConfigurationAttribute";
			CodeAttributeDeclaration configAttrDec = new CodeAttributeDeclaration(configAttrName, new CodeAttributeArgument(new CodePrimitiveExpression( driverConfig)));
			compileUnit.AssemblyCustomAttributes.Add(configAttrDec);

			// Both signing attributes are written only when a key file was given; m_delaySign has
			// no effect otherwise.
			if (null != m_keyFileName)
			{
				string delaySignAttrName = "System.Reflection.AssemblyDelaySignAttribute";
				CodeAttributeDeclaration delaySignAttrDec = new CodeAttributeDeclaration(delaySignAttrName, new CodeAttributeArgument(new CodePrimitiveExpression (m_delaySign)));
				compileUnit.AssemblyCustomAttributes.Add(delaySignAttrDec);

				string keyFileAttrName = "System.Reflection.AssemblyKeyFileAttribute";
				CodeAttributeDeclaration keyFileAttrDec = new CodeAttributeDeclaration(keyFileAttrName, new CodeAttributeArgument(new CodePrimitiveExpression ( m_keyFileName)));
				compileUnit.AssemblyCustomAttributes.Add(keyFileAttrDec);
			}

			// The results carry the compiler output lines and errors that CompileWrapper logs.
			ICodeCompiler compiler = m_codeDomProvider.CreateCompiler();
			CompilerResults results = compiler.CompileAssemblyFromDom(
				parameters,compileUnit);	
			return results;
		}

		/// <summary>
		/// The build order fixes the order of the emitted class members: boilerplate first (the
		/// disposed flag, the init and close externs, the constructors and Dispose), then the
		/// enums, then the driver functions.
		/// </summary>
		virtual protected internal CodeNamespace CreateCodeNamespace()
		{			
			// Create a namespace
			CodeNamespace code = new CodeNamespace(m_nameSpaceName);

			// Add copyright...
			string copyrightMessage = (CodeDomUtils.GetAutoGeneratedHeaderComment());
			// The header goes onto the namespace as plain comments, not XML doc comments.
			CodeDomUtils.AddSummaryComments(copyrightMessage, code.Comments, false);

			// Imports are added before the class so they appear at the top of the namespace.
			CodeGenAddNamespaceImports(ref code);

			// Now the class...
			// Create a type declaration
			CodeTypeDeclaration wrapperClass = CodeGenCreateWrapperClass();

			// Add the class to the namespace.
			code.Types.Add(wrapperClass);
			// The class is already in the namespace, but later additions still land in it because
			// the namespace holds the same declaration object.
			CodeGenAddHeaderComments(ref wrapperClass);

			// Add in stuff we KNOW will be there...
			CodeGenCreateBoilerplateFunctions(ref wrapperClass);

			// Add enums
			CodeGenAddEnums(ref wrapperClass);

			// Finally, add the functions...
			CodeGenAddMemberFunctions(ref wrapperClass);

			// Return the generated class	
			return code;
		}

		/// <summary>
		/// The attribute is emitted as its own text snippet, and it applies only because the extern
		/// snippet is added right after it in the member list. Callers must keep the two adjacent.
		/// </summary>
		virtual protected internal CodeSnippetTypeMember CreateDllImportAttribute()
		{
			CodeSnippetTypeMember snipMem = new CodeSnippetTypeMember();

			string dllName = m_vppLibrary.DllFileName;
			// A null or empty DLL name stops generation with FileNotFoundException naming prefix
			// plus "_32.dll", which is "ab_32.dll" for prefix "ab".
			if (null == dllName || dllName == string.Empty)
			{
				string expected = m_vppLibrary.FileNamePrefix + "_32.dll";
				string msg = String.Format(m_rm.GetString("NoGen_FileDoesNotExist"), expected);
				throw new FileNotFoundException(msg, expected);
			}

			// Only the file name is embedded, so at run time the DLL is found by the normal DLL
			// search rather than by the path used during generation.
			string name = Path.GetFileName(dllName);
			snipMem.Text = "[DllImport(\"" + name + "\")]";

			return snipMem;
		}

		/// <summary>
		/// Builds the P/Invoke declaration as text, in the form "private static extern int &lt;C
		/// name&gt;(&lt;type&gt; &lt;name&gt;, ...);". It keeps the driver's original C function
		/// name, because DllImport binds to that entry point, while parameter names are the
		/// translated ones.
		/// </summary>
		virtual protected internal CodeSnippetTypeMember CreateStaticExtern(VppFunction vppFunc)
		{
			CodeSnippetTypeMember snipMem = new CodeSnippetTypeMember();

			snipMem.Text = "private static extern int ";
			
			string functionName = vppFunc.OriginalFunctionName;
			snipMem.Text += functionName + "(";

			// The session parameter is included here, unlike in the public method, because the C
			// function takes it.
			ArrayList parms =  vppFunc.VppParameters;
			int totalParms = parms.Count;

			bool firstItemEmitted = false;

			for(int i = 0; i < totalParms; i++)
			{
				VppParameter parm = (VppParameter) parms[i];

				string name = parm.TranslatedName;
				VppParameterType type = parm.TranslatedType;

				// BaseType holds only the element type, so array parameters get "[]" appended by
				// hand.
				CodeTypeReference cr = VppParameter.CodeTypeReferenceForVppParameterType(type);
				string typeName = cr.BaseType;
				if (cr.ArrayRank > 0)
					typeName += "[]";
				
				FieldDirection fd = VppParameter.FieldDirectionForVppParameterType(type); 

				// A "ref string" is written out as a .NET StringBuilder.
                if ((fd == FieldDirection.Ref) && (cr.BaseType == typeof(string).ToString()))
				{
					fd = FieldDirection.In;
					typeName = "StringBuilder";
				}

				// A comma goes before every parameter except the first.
				if (firstItemEmitted)
					snipMem.Text += ", ";

				// Ref and Out are lowercased into the C# keywords ref and out.
				if (fd != FieldDirection.In) // "In" is implicit in C#
				{
					string fdStr = fd.ToString();
					fdStr = fdStr.ToLower();
					snipMem.Text += fdStr + " ";
				}

				snipMem.Text += typeName + " " + name;
				firstItemEmitted = true;
			}
			snipMem.Text +=  ");\n";

			return snipMem;
		}

		/// <summary>
		/// Create the overload of the constructor which cannot init(), close()...
		/// </summary>
		/// <returns></returns>
		virtual protected internal CodeConstructor CreateDefaultConstructor()
		{
			// Generates the one-argument constructor. It chains to this(resourceName, true, true),
			// the constructor from CreateConstructor2, with identity query and reset both on.
			CodeConstructor ctor = new CodeConstructor();
			ctor.Name = m_vppLibrary.TranslatedPrefix;
			ctor.Attributes = MemberAttributes.Public | MemberAttributes.Final;

			// Add args...
			string resourceName = "resourceName";
			CodeParameterDeclarationExpression resourceStrDec = new CodeParameterDeclarationExpression(typeof(string), resourceName);
			ctor.Parameters.Add(resourceStrDec);

			// Call other constructor...
			CodeVariableReferenceExpression ref1 = new CodeVariableReferenceExpression(resourceName);
			ctor.ChainedConstructorArgs.Add(ref1);

			CodePrimitiveExpression ref2 = new CodePrimitiveExpression(true);
			ctor.ChainedConstructorArgs.Add(ref2);

			CodePrimitiveExpression ref3 = new CodePrimitiveExpression(true);
			ctor.ChainedConstructorArgs.Add(ref3);
			
			// Add comments
			string desc = null; 

			if (m_generateXmlDocComments)
			{
				// In XML mode the ampersand and quotes are written as entities, because the text
				// goes into an XML doc comment unchanged.
				desc = "Creates and initializes an instance of a .NET wrapper for the \nVXIplug&amp;play driver &quot;" + m_vppLibrary.BestPrefix + "&quot;.  idQuery and reset are <see langword=\"true\" />.";
			}
			else
			{
				desc = "Creates and initializes an instance of a .NET wrapper for the \nVXIplug&play driver \"" + m_vppLibrary.BestPrefix + "\".  idQuery and reset are <see langword=\"true\" />.";
			}
			string paramComment = "VISA-style address to the instrument.";

			CodeDomUtils.AddSummaryComments(desc, ctor.Comments, m_generateXmlDocComments);
			CodeDomUtils.AddParamComments(resourceName, paramComment, ctor.Comments, m_generateXmlDocComments);
			// no return comment - constructor.
			
			ctor.Statements.Add(new CodeCommentStatement("Other constructor does all the work", false));

			return ctor;
		}

		/// <summary>
		/// Generates the (resourceName, idQuery, reset) constructor. It passes the three arguments
		/// to the base constructor, calls the driver's init extern, and stores the session handle
		/// and status on the base class. A failed status throws RuntimeExceptionType; a warning
		/// status is left in LastStatusCode for the caller.
		/// </summary>
		virtual protected internal CodeConstructor CreateConstructor2(VppFunction initFunc)
		{
			// Add constructor 
			CodeConstructor ctor = new CodeConstructor();
			ctor.Name = m_vppLibrary.TranslatedPrefix;
			ctor.Attributes = MemberAttributes.Public | MemberAttributes.Final;

			// Add args...
			string resourceName = "resourceName";
			CodeParameterDeclarationExpression resourceStrDec = new CodeParameterDeclarationExpression(typeof(string), resourceName);
			ctor.Parameters.Add(resourceStrDec);

			string idQuery = "idQuery";
			CodeParameterDeclarationExpression idQueryDec = new CodeParameterDeclarationExpression(typeof(bool), idQuery);
			ctor.Parameters.Add(idQueryDec);

			string reset = "reset";
			CodeParameterDeclarationExpression resetDec = new CodeParameterDeclarationExpression(typeof(bool), reset);
			ctor.Parameters.Add(resetDec);

			// Call base class constructor...
			CodeVariableReferenceExpression ref1 = new CodeVariableReferenceExpression(resourceName);
			// The base constructor receives the arguments, while the generated init call below
			// reads ResourceName, IdQueryOnInit and ResetOnInit instead of the parameter names.
			ctor.BaseConstructorArgs.Add(ref1);

			ref1 = new CodeVariableReferenceExpression(idQuery);
			ctor.BaseConstructorArgs.Add(ref1);

			ref1 = new CodeVariableReferenceExpression(reset);
			ctor.BaseConstructorArgs.Add(ref1);
			
			// Add comments       
			string desc = null; 
			if (m_generateXmlDocComments)
			{
				desc = "Creates and initializes an instance of a .NET wrapper for the \nVXIplug&amp;play driver &quot;" + m_vppLibrary.BestPrefix + "&quot;.";
			}
			else
			{
				desc = "Creates and initializes an instance of a .NET wrapper for the \nVXIplug&play driver \"" + m_vppLibrary.BestPrefix + "\".";
			}
			string paramComment = "VISA-style address to the instrument.";
			string paramComment2 = "Perform In-System Verification - verify the identity of the \ninstrument.  If <see langword=\"true\" /> perform verification.";
			string paramComment3 = "Perform Reset Operation - place the instrument in a pre-defined\nreset state, identical to the state resulting from the \nReset() method.  If <see langword=\"true\" /> perform reset.";

			CodeDomUtils.AddSummaryComments(desc, ctor.Comments, m_generateXmlDocComments);
			CodeDomUtils.AddParamComments(resourceName, paramComment, ctor.Comments, m_generateXmlDocComments);
			CodeDomUtils.AddParamComments(idQuery, paramComment2, ctor.Comments, m_generateXmlDocComments);
			CodeDomUtils.AddParamComments(reset, paramComment3, ctor.Comments, m_generateXmlDocComments);
			// no return comment - constructor.

			CodeAssignStatement statement = new CodeAssignStatement(
				new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "m_disposed"), 
				new CodePrimitiveExpression(false));

			// m_disposed is the field added by CodeGenCreateBoilerplateFunctions; the generated
			// Dispose checks it so that repeated calls return early.
			ctor.Statements.Add(statement);

			// Create new int viSession...
			string newVarName1 = "viSessionHandle";
			// The handle starts at VisaConstants.Null, so if init never fills it the wrapper keeps
			// a null handle that Dispose can detect.
			CodePropertyReferenceExpression otherConsRef = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("VisaConstants"), "Null");
			CodeVariableDeclarationStatement newInt =
				new CodeVariableDeclarationStatement(typeof(int), newVarName1, otherConsRef);
			ctor.Statements.Add(newInt);

			// Set up comments
			ctor.Statements.Add(new CodeCommentStatement("Call driver's init() function.", false));
			ctor.Statements.Add(new CodeCommentStatement("If the function is not in the DLL, it throws", false));
			ctor.Statements.Add(new CodeCommentStatement("System.EntryPointNotFoundException", false));

			// Call init(ResourceName, IdQueryOnInit, ResetOnInit, out viSessionHandle)...
			CodeMethodInvokeExpression mInit = new CodeMethodInvokeExpression();
			// A null target gives an unqualified call, which resolves to the static extern named
			// with the driver's original C name.
			mInit.Method = new CodeMethodReferenceExpression((CodeExpression)null /* implicit this*/, initFunc.OriginalFunctionName);
			mInit.Parameters.Add(new CodeVariableReferenceExpression("ResourceName"));
			mInit.Parameters.Add(new CodeVariableReferenceExpression("IdQueryOnInit"));
			mInit.Parameters.Add(new CodeVariableReferenceExpression("ResetOnInit"));
			// The handle variable is passed by reference so init can return the new session
			// through it.
			mInit.Parameters.Add(new CodeDirectionExpression(FieldDirection.Ref, new CodeVariableReferenceExpression(newVarName1)));

			// Store it in a local variable
			string newVarName2 = "status";
			CodeVariableDeclarationStatement mInitLocalVarDec =
				new CodeVariableDeclarationStatement(typeof(int), newVarName2, mInit);
			ctor.Statements.Add(mInitLocalVarDec);

			// Set the session handle to the value of newVarName1
			CodeMethodInvokeExpression setSessionHndl = new CodeMethodInvokeExpression();
			// The handle is stored before the status is checked, so even on failure the base class
			// holds whatever init returned.
			setSessionHndl.Method = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "SetViSessionHandle");
			setSessionHndl.Parameters.Add(new CodeVariableReferenceExpression(newVarName1));
			ctor.Statements.Add(setSessionHndl);

			// Set the last status...
			setSessionHndl = new CodeMethodInvokeExpression();
			setSessionHndl.Method = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "SetLastStatusCode");
			setSessionHndl.Parameters.Add(new CodeVariableReferenceExpression(newVarName2));
			ctor.Statements.Add(setSessionHndl);

			// if (VisaUtil.Failed(LastStatusCode)) throw ...
			CodeConditionStatement ifStatement = new CodeConditionStatement();
			// The if statement is added to the body before its branches are filled; statements
			// added to TrueStatements later still show up in it.
			ctor.Statements.Add(ifStatement);

			CodeMethodInvokeExpression isFailure = new CodeMethodInvokeExpression();
			isFailure.Method = new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("VisaUtil"), "Failed");
			isFailure.Parameters.Add(new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "LastStatusCode"));

			ifStatement.Condition = isFailure;

			// Get error string into variable...
			string formattedVarName = "formatted";
			CodeVariableDeclarationStatement formattedDec = new CodeVariableDeclarationStatement(typeof(string), formattedVarName);
			ifStatement.TrueStatements.Add(formattedDec);

			CodeMethodInvokeExpression generateErrorMessage = new CodeMethodInvokeExpression();
			// The failure text comes from the base class's GenerateErrorMessage; the status
			// travels as the exception's second argument.
			generateErrorMessage.Method = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "GenerateErrorMessage");
			CodeAssignStatement assignFormatted = new CodeAssignStatement(new CodeVariableReferenceExpression(formattedVarName), generateErrorMessage);
			ifStatement.TrueStatements.Add(assignFormatted);

			// Throw
			CodeThrowExceptionStatement throwExc = new CodeThrowExceptionStatement();
			CodeObjectCreateExpression createExc = new CodeObjectCreateExpression();
			createExc.CreateType = new CodeTypeReference(RuntimeExceptionType);
			createExc.Parameters.Add(new CodeVariableReferenceExpression(formattedVarName));
			createExc.Parameters.Add(new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "LastStatusCode"));
			throwExc.ToThrow = createExc;
			ifStatement.TrueStatements.Add(throwExc);

			// Else it was a "warning" - user checks for conditions she cares about.
			ctor.Statements.Add(new CodeCommentStatement("Else it was a Warning.  Onus is on User to check", false));
			ctor.Statements.Add(new CodeCommentStatement("LastStatusCode for warnings.", false));

			return ctor;
		}

		/// <summary>
		/// Builds an if/else-if chain that compares statusVarName with ViErrorResourceNotFound,
		/// then ErrorParameter1 to 8, ErrorIdQueryFailed and ErrorInvalidResponse on the
		/// ConstantsName class, and assigns the matching resource text to extraInfoVarName. Each
		/// AddElseIf result is nested in the previous else branch, giving 11 tests in that order. A
		/// status that matches none leaves extraInfoVarName unchanged.
		/// </summary>
		protected CodeConditionStatement AddVppInitErrorHandling(string statusVarName, string extraInfoVarName, string ConstantsName)
		{
			CodeConditionStatement conditionStatement = new CodeConditionStatement();
			CodeBinaryOperatorExpression cond = new CodeBinaryOperatorExpression();
			cond.Left = new CodeVariableReferenceExpression(statusVarName);
			cond.Right = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(ConstantsName), "ViErrorResourceNotFound");
			cond.Operator = CodeBinaryOperatorType.IdentityEquality;
			conditionStatement.Condition = cond;

			// Make an InvokeExpression to call the "GetString"...
			CodeMethodInvokeExpression m1 = new CodeMethodInvokeExpression();
			// The generated code calls GetString on the static Rm of BaseClassType, so the
			// messages come from that type's resources, not from this generator's m_rm.
			CodePropertyReferenceExpression rm = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(this.BaseClassType.ToString()), "Rm");
			m1.Method = new CodeMethodReferenceExpression(rm, "GetString");

			// First parameter is the name of the message.
			m1.Parameters.Add(new CodePrimitiveExpression("Vxipnp_Error_ResourceNotFound"));

			// Now... finally make an assign statement object
			CodeAssignStatement statement = new CodeAssignStatement(new CodeVariableReferenceExpression(extraInfoVarName), m1);

			conditionStatement.TrueStatements.Add(statement);

			// Move onto the next one...
			CodeConditionStatement nextStep = this.AddElseIf(statusVarName, extraInfoVarName, ConstantsName, "ErrorParameter1", "Vxipnp_Error_Parameter1");
			conditionStatement.FalseStatements.Add(nextStep);

			CodeConditionStatement nextStep2 = this.AddElseIf(statusVarName, extraInfoVarName, ConstantsName, "ErrorParameter2", "Vxipnp_Error_Parameter2");
			nextStep.FalseStatements.Add(nextStep2);

			CodeConditionStatement nextStep3 = this.AddElseIf(statusVarName, extraInfoVarName, ConstantsName, "ErrorParameter3", "Vxipnp_Error_Parameter3");
			nextStep2.FalseStatements.Add(nextStep3);

			CodeConditionStatement nextStep4 = this.AddElseIf(statusVarName, extraInfoVarName, ConstantsName, "ErrorParameter4", "Vxipnp_Error_Parameter4");
			nextStep3.FalseStatements.Add(nextStep4);

			CodeConditionStatement nextStep5 = this.AddElseIf(statusVarName, extraInfoVarName, ConstantsName, "ErrorParameter5", "Vxipnp_Error_Parameter5");
			nextStep4.FalseStatements.Add(nextStep5);

			CodeConditionStatement nextStep6 = this.AddElseIf(statusVarName, extraInfoVarName, ConstantsName, "ErrorParameter6", "Vxipnp_Error_Parameter6");
			nextStep5.FalseStatements.Add(nextStep6);

			CodeConditionStatement nextStep7 = this.AddElseIf(statusVarName, extraInfoVarName, ConstantsName, "ErrorParameter7", "Vxipnp_Error_Parameter7");
			nextStep6.FalseStatements.Add(nextStep7);

			CodeConditionStatement nextStep8 = this.AddElseIf(statusVarName, extraInfoVarName, ConstantsName, "ErrorParameter8", "Vxipnp_Error_Parameter8");
			nextStep7.FalseStatements.Add(nextStep8);

			CodeConditionStatement nextStep9 = this.AddElseIf(statusVarName, extraInfoVarName, ConstantsName, "ErrorIdQueryFailed", "Vxipnp_Error_FailIdQuery");
			nextStep8.FalseStatements.Add(nextStep9);

			CodeConditionStatement nextStep10 = this.AddElseIf(statusVarName, extraInfoVarName, ConstantsName, "ErrorInvalidResponse", "Vxipnp_Error_InvResponse");
			nextStep9.FalseStatements.Add(nextStep10);

			return conditionStatement;
		}

		/// <summary>
		/// Returns a single if statement with an empty else branch, into which the caller nests the
		/// next test.
		/// </summary>
		private CodeConditionStatement AddElseIf(string statusVarName, string extraInfoVarName, string ConstantsName, string VxipnpConstantProperty, string resxErrorString)
		{
			CodeConditionStatement conditionStatement = new CodeConditionStatement();
			CodeBinaryOperatorExpression cond = new CodeBinaryOperatorExpression();
			cond.Left = new CodeVariableReferenceExpression(statusVarName);
			cond.Right = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(ConstantsName), VxipnpConstantProperty);
			cond.Operator = CodeBinaryOperatorType.IdentityEquality;
			conditionStatement.Condition = cond;

			// Make an InvokeExpression to call the "GetString"...
			CodeMethodInvokeExpression m1 = new CodeMethodInvokeExpression();
			CodePropertyReferenceExpression rm = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(this.BaseClassType.ToString()), "Rm");
			m1.Method = new CodeMethodReferenceExpression(rm, "GetString");

			// First parameter is the name of the message.
			m1.Parameters.Add(new CodePrimitiveExpression(resxErrorString));

			// Now... finally make an assign statement object
			CodeAssignStatement statement = new CodeAssignStatement(new CodeVariableReferenceExpression(extraInfoVarName), m1);

			conditionStatement.TrueStatements.Add(statement);

			return conditionStatement;
		}

		/// <summary>
		/// Generates the protected override Dispose(bool). In order, it returns if already
		/// disposed, or if called from a finalizer with no session; otherwise it checks object
		/// state, calls the close extern, stores the status, clears the handle, and throws on
		/// failure. Only on success or a warning does it set m_disposed and call base.Dispose.
		/// </summary>
		virtual protected internal CodeMemberMethod CreateDisposeMethodBody(VppFunction closeFunc)
		{
			// Add the Dispose method
			CodeMemberMethod disposeMethod = new CodeMemberMethod();
			disposeMethod.Name = "Dispose";
			disposeMethod.Attributes = MemberAttributes.Family | MemberAttributes.Override;

			// Dispose has an arg...
			string arg = "disposing";
			CodeParameterDeclarationExpression disposeParm = new CodeParameterDeclarationExpression(typeof(bool), arg);
			disposeMethod.Parameters.Add(disposeParm);

			// Comment
			string desc = "Standard .NET method of finalizing or closing an object.\nDo not override Close(), implement standard .NET Dispose() instead.\nBase class has Close() that calls me.";
			string paramComment = "If disposing equals <see langword=\"true\" /> , the method has been \ncalled directly or indirectly by a user's code and managed and\nunmanaged resources can be disposed. If disposing equals \n<see langword=\"false\" />, the method has been called by \nthe runtime from inside the finalizer and only unmanaged \nresources can be disposed.";
			CodeDomUtils.AddSummaryComments(desc, disposeMethod.Comments, m_generateXmlDocComments);
			CodeDomUtils.AddParamComments(arg, paramComment, disposeMethod.Comments, m_generateXmlDocComments);

			disposeMethod.Statements.Add(new CodeCommentStatement("Allow multiple calls without erroring", false));
			
			// if (m_disposed) return;
			CodeConditionStatement disposedCheck = new CodeConditionStatement();
			// Referring to the field through a property expression still renders as
			// this.m_disposed in C#.
			disposedCheck.Condition = new CodePropertyReferenceExpression(new CodeThisReferenceExpression(), "m_disposed");
			disposeMethod.Statements.Add(disposedCheck);
			disposedCheck.TrueStatements.Add(new CodeMethodReturnStatement());

			// if (disposing == false && ViSessionHandle == VisaConstants.Null) return;
			disposeMethod.Statements.Add(new CodeCommentStatement("If the constructor failed (init() errored), I have no handle.", false));
			disposeMethod.Statements.Add(new CodeCommentStatement("I can still get here through the GC trying to free me.", false));

			// The null-handle early return applies only when disposing is false. An explicit
			// Dispose on a wrapper that was never initialised goes on to VerifyObjectState.
			CodeConditionStatement nullViSessionCheck = new CodeConditionStatement();
			CodeBinaryOperatorExpression compound = new CodeBinaryOperatorExpression();
			CodeBinaryOperatorExpression disposeCheck = new CodeBinaryOperatorExpression();
			disposeCheck.Left = new CodeVariableReferenceExpression("disposing");
			disposeCheck.Operator = CodeBinaryOperatorType.IdentityEquality;
			disposeCheck.Right = new CodePrimitiveExpression(false);
			CodeBinaryOperatorExpression nullCheck = new CodeBinaryOperatorExpression();
			nullCheck.Left = new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "ViSessionHandle");
			nullCheck.Operator = CodeBinaryOperatorType.IdentityEquality;
			nullCheck.Right = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("VisaConstants"), "Null");
			compound.Left = disposeCheck;
			compound.Right = nullCheck;
			compound.Operator = CodeBinaryOperatorType.BooleanAnd;
			nullViSessionCheck.Condition = compound;
			disposeMethod.Statements.Add(nullViSessionCheck);
			nullViSessionCheck.TrueStatements.Add(new CodeMethodReturnStatement());

			// Verify the object state
			CodeMethodInvokeExpression verifyState = new CodeMethodInvokeExpression();
			verifyState.Method = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "VerifyObjectState");
			disposeMethod.Statements.Add(verifyState);

			// Now do the close
			// Don't use the public API version, use the raw version... capture returns status
			disposeMethod.Statements.Add(new CodeCommentStatement("Call raw non-exception-throwing method (returns status code).", false));
			disposeMethod.Statements.Add(new CodeCommentStatement("If the function is not in the DLL, it throws", false));
			disposeMethod.Statements.Add(new CodeCommentStatement("System.EntryPointNotFoundException, oh well.", false));
			CodeMethodInvokeExpression rawCloseFunc = new CodeMethodInvokeExpression();
			// Calls the close extern directly and captures its status, rather than going through a
			// public wrapper that would throw.
			rawCloseFunc.Method = new CodeMethodReferenceExpression((CodeExpression)null, closeFunc.OriginalFunctionName);
			rawCloseFunc.Parameters.Add(new CodePropertyReferenceExpression( new CodeBaseReferenceExpression(), "ViSessionHandle")); 

			// Store it in a local variable
			string newVarName = "status";
			CodeVariableDeclarationStatement initFuncLocalVarDec =
				new CodeVariableDeclarationStatement(typeof(int), newVarName, rawCloseFunc);
			disposeMethod.Statements.Add(initFuncLocalVarDec);

			// Set the last status...
			verifyState = new CodeMethodInvokeExpression();
			verifyState.Method = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "SetLastStatusCode");
			verifyState.Parameters.Add(new CodeVariableReferenceExpression(newVarName));
			disposeMethod.Statements.Add(verifyState);

			// Set the session handle to VisaConstants.Null
			disposeMethod.Statements.Add(new CodeCommentStatement("Calling any method after Close() is called should", false));
			disposeMethod.Statements.Add(new CodeCommentStatement("throw an Exception.", false));

			verifyState = new CodeMethodInvokeExpression();
			// The handle is cleared before the failure check, so it is null even when close
			// reports an error and the exception is thrown.
			verifyState.Method = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "SetViSessionHandle");
			verifyState.Parameters.Add(new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("VisaConstants"), "Null"));
			disposeMethod.Statements.Add(verifyState);

			CodeConditionStatement ifStatement = new CodeConditionStatement();
			disposeMethod.Statements.Add(ifStatement);

			verifyState = new CodeMethodInvokeExpression();
			verifyState.Method = new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("VisaUtil"), "Failed");
			verifyState.Parameters.Add(new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "LastStatusCode"));
			ifStatement.Condition = verifyState;

			// Do error string..
			ifStatement.TrueStatements.Add(new CodeCommentStatement("Can't call error_info() for more error on the status code", false));

			// Get error string into variable...
			verifyState = new CodeMethodInvokeExpression();
			CodePropertyReferenceExpression rm1 = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(this.BaseClassType.ToString()), "Rm");
			verifyState.Method = new CodeMethodReferenceExpression(rm1, "GetString");
			// Driver_ErrorReturned is formatted with the status, the driver type text and the
			// function name "Close" as arguments 0, 1 and 2.
			verifyState.Parameters.Add(new CodePrimitiveExpression("Driver_ErrorReturned"));
			string resxStringVarName = "resx";
			CodeVariableDeclarationStatement resxStrRef =
				new CodeVariableDeclarationStatement(typeof(string), resxStringVarName, verifyState);
			ifStatement.TrueStatements.Add(resxStrRef);

			verifyState = new CodeMethodInvokeExpression();
			verifyState.Method = new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("String"), "Format");
			verifyState.Parameters.Add(new CodeVariableReferenceExpression(resxStringVarName));
			verifyState.Parameters.Add(new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "LastStatusCode"));
			// The driver type text is fixed when the code is generated, for example "VXIplug&play"
			// for a Vxipnp library.
			string driverTypeStr = DriverTypeString(m_vppLibrary);
			verifyState.Parameters.Add(new CodePrimitiveExpression(driverTypeStr));
			verifyState.Parameters.Add(new CodePrimitiveExpression("Close"));
			string formattedString = "formatted";
			CodeVariableDeclarationStatement formattedStringDec =
				new CodeVariableDeclarationStatement(typeof(string), formattedString, verifyState);
			ifStatement.TrueStatements.Add(formattedStringDec); 

			CodeThrowExceptionStatement throwExc = new CodeThrowExceptionStatement();
			CodeObjectCreateExpression createExc = new CodeObjectCreateExpression();
			createExc.CreateType = new CodeTypeReference(RuntimeExceptionType);
			createExc.Parameters.Add(new CodeVariableReferenceExpression(formattedString));
			createExc.Parameters.Add(new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "LastStatusCode"));
			throwExc.ToThrow = createExc;
			ifStatement.TrueStatements.Add(throwExc);

			// Else it was a "warning" - user checks for conditions she cares about.
			disposeMethod.Statements.Add(new CodeCommentStatement("Else it was a Warning.  Onus is on User to check", false));
			disposeMethod.Statements.Add(new CodeCommentStatement("LastStatusCode for warnings.", false));

			// Set flag to dispose so that calling close multiple times won't be an error
			CodeAssignStatement statement2 = new CodeAssignStatement(
				new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "m_disposed"), 
				new CodePrimitiveExpression(true));
			// Reached only when the status is not a failure, because the failure branch throws
			// first.
			disposeMethod.Statements.Add(statement2);

			disposeMethod.Statements.Add(new CodeCommentStatement("Ensure next call to VerifyObjectState() will throw an Exception", false));
			verifyState = new CodeMethodInvokeExpression();
			// base.Dispose(disposing) runs last, only on the success or warning path.
			verifyState.Method = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "Dispose");
			verifyState.Parameters.Add(new CodeVariableReferenceExpression("disposing"));
			disposeMethod.Statements.Add(verifyState);

			return disposeMethod;
		}

		/// <summary>
		/// Generates the public method for one driver function. It declares the public parameters,
		/// verifies object state when there is a session, sets up the SelfTest and enum-mapping
		/// temporaries, calls Raw&lt;Name&gt;, and records the status. On failure it throws
		/// RuntimeExceptionType, adding error_message text when it can. FillParmNameDictionary must
		/// already have run for the same function so that local names do not collide.
		/// </summary>
		virtual protected internal CodeMemberMethod CreateMethodBodyForVppFunction(VppFunction vppFunc, bool isRequiredFunction)
		{
			CodeMemberMethod method = new CodeMemberMethod();
			// Required functions become overrides of base members, functions taking a session
			// become non-virtual instance methods, and all others become static methods that
			// cannot set LastStatusCode.
			method.Name = vppFunc.TranslatedFunctionName;

			// visibility of function based on required, with viSession, and without viSession
			if (isRequiredFunction)
				method.Attributes = MemberAttributes.Public | MemberAttributes.Override;
			else if (vppFunc.HasViSessionAsFirstParameter)
				method.Attributes = MemberAttributes.Public | MemberAttributes.Final;
			else
				method.Attributes = MemberAttributes.Public | MemberAttributes.Static;			
			
			// Doc comments are built from the .fp panel help before any parameter is added.
			CodeGenAddParameterComments(isRequiredFunction, ref method, vppFunc);
			
			// Public wrappers return void; results come back through out/ref parameters,
			// LastStatusCode and exceptions.
			method.ReturnType = new CodeTypeReference(typeof(void));

			// Small KLUDGE for SelfTest, of all things
			bool doSelfTestInt32Kludge = false;
			string funcName = vppFunc.TranslatedFunctionName;
			// Only a function translated to SelfTest can take the 32-bit path, and only when
			// VerifyVppFunc found a ViPInt32 second parameter.
			if (funcName == "SelfTest")
			{
				// Parameter 2 is supposed to be a ViPInt16 (out param), but
				// historically... we've had it wrong, and it's supposed to
				// be a signed int32.  Kludge if required.
				if (m_vppLibrary.SelfTestFunctionHasViPInt32)
				{
					doSelfTestInt32Kludge = true;
				} // else nothing to do
			}


			// First Add the Parameters
			ArrayList vppParms = vppFunc.VppParameters;
			int numParms = vppParms.Count;
			int i;
			VppParameter parm;
			// The session parameter at index 0 is left out of the public signature because the
			// wrapper supplies its own handle.
			for (i = 0; i < numParms; i++)
			{
				parm = (VppParameter) vppParms[i];

				// If function (i.e. SetAttribute) has it, we don't need ViSession - zero.
				if (!(vppFunc.HasViSessionAsFirstParameter && i == 0))
					CodeGenAddParameterToMethod(ref method, i, parm, isRequiredFunction, doSelfTestInt32Kludge);
			}

			// Next, we add a check for the session to verify open/close usage.
			if (vppFunc.HasViSessionAsFirstParameter)
				CodeGenAddDisposeCheck(ref method);

			CodeMethodInvokeExpression mRawFunctionCall = null;

			// VXIplug&play Driver has "Strict Arg" checking - use a temp int for the function call.
			string kludgeParmName = "intTestResult";
			// The name changes only if a driver parameter already has it; otherwise the temporary
			// is called intTestResult.
			kludgeParmName = MakeUniqueParmName(kludgeParmName);
			// Declares the temporary int only when the SelfTest path applies.
			CodeGenKludgeSelfTest1(ref method, doSelfTestInt32Kludge, kludgeParmName);

			// Before calling the wrapped function, we need to declare temporary variables
			// for translating public API enum values into the values required by the function.
			CodeGenAddEnumMapping(ref method, vppFunc);

			// Now call the function, and convert the resulting CodeExpression to a local var
			// First, add comments
			method.Statements.Add(new CodeCommentStatement("Call raw non-exception-throwing method (returns status code).", false));
			method.Statements.Add(new CodeCommentStatement("If the function is not in the DLL, it throws", false));
			method.Statements.Add(new CodeCommentStatement("System.EntryPointNotFoundException, oh well.", false));
			
			// Now... pick a variable name for status not conflicting with parm names...
			string statusVarName = "status";

			// With no parameters nothing can clash, so the dictionary lookup is skipped.
			if (numParms > 0)
			{
				statusVarName = MakeUniqueParmName(statusVarName);
			}
		
			mRawFunctionCall = new CodeMethodInvokeExpression();
			// The public method calls its private Raw counterpart, not the extern, so Raw owns the
			// StringBuilder handling for required functions.
			mRawFunctionCall.Method = new CodeMethodReferenceExpression((CodeExpression)null /* implicit this*/, "Raw" + vppFunc.TranslatedFunctionName);
			for (i = 0; i < numParms; i++)
			{
				parm = (VppParameter) vppParms[i];

				if (!(vppFunc.HasViSessionAsFirstParameter && i == 0))
				{
					// Under the SelfTest path the second driver parameter is replaced by the
					// temporary int, passed with the parameter's own direction; after the call the
					// value is copied back into the short.
					if (i == 1 && doSelfTestInt32Kludge != false)
					{
						FieldDirection typeFieldDir = parm.FieldDirection;
						string typeName = kludgeParmName;
						mRawFunctionCall.Parameters.Add(new CodeDirectionExpression(typeFieldDir, new CodeVariableReferenceExpression(typeName)));
					}
					else if (parm.IsEnum)
					{
                        // The public method argument (or its mapped value) cast to the driver's type
						string paramName;
						// Mapped enums pass the temporary parm<i> filled by CodeGenAddEnumMapping,
						// for example parm2 for the third driver parameter; unmapped enums pass
						// the public argument. Both are cast to the driver's parameter type.
						if (parm.MapEnumValues)
						{
							paramName = parm.RawParmName;
						}
						else
						{
							paramName = parm.TranslatedName;
						}
						VppParameterType typeType = parm.TranslatedType;
						CodeTypeReference ctRef = VppParameter.CodeTypeReferenceForVppParameterType(typeType);
						
						CodeArgumentReferenceExpression argRef2 = new CodeArgumentReferenceExpression(paramName);
						CodeCastExpression cast2 = new CodeCastExpression(ctRef, argRef2);
						mRawFunctionCall.Parameters.Add(cast2);
					}
					else
					{
						FieldDirection typeFieldDir = parm.FieldDirection;
						string typeName = parm.TranslatedName;
						VppParameterType typeType = parm.TranslatedType;
						CodeTypeReference ctRef = VppParameter.CodeTypeReferenceForVppParameterType(typeType);

						// ... except for "ref string" for required funcs....
                        if (!isRequiredFunction && (typeFieldDir == FieldDirection.Ref) && (ctRef.BaseType == typeof(string).ToString()))
						{
							typeFieldDir = FieldDirection.In;
						}

						mRawFunctionCall.Parameters.Add(new CodeDirectionExpression(typeFieldDir, new CodeVariableReferenceExpression(typeName)));
					}
				}
			}

			// statusVarName will hold the returned status code
			CodeVariableDeclarationStatement initFuncLocalVarDec =
				new CodeVariableDeclarationStatement(typeof(int), statusVarName, mRawFunctionCall);
			method.Statements.Add(initFuncLocalVarDec);

			// Set last status if it applies...
			if (vppFunc.HasViSessionAsFirstParameter)
			{
				// Static functions have no instance to hold LastStatusCode, so their status stays
				// only in the local variable.
				mRawFunctionCall = new CodeMethodInvokeExpression();
				mRawFunctionCall.Method = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "SetLastStatusCode");
				mRawFunctionCall.Parameters.Add(new CodeVariableReferenceExpression(statusVarName));
				method.Statements.Add(mRawFunctionCall);
			}

			// Copy the temporary int back into the short parameter
			CodeGenKludgeSelfTest2(ref method, doSelfTestInt32Kludge, kludgeParmName, vppFunc);

			// if (VisaUtil.Failed(status))... else...
			CodeConditionStatement ifStatement = new CodeConditionStatement();
			method.Statements.Add(ifStatement);

			CodeMethodInvokeExpression isFailure = new CodeMethodInvokeExpression();
			isFailure.Method = new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("VisaUtil"), "Failed");
			isFailure.Parameters.Add(new CodeVariableReferenceExpression(statusVarName));
			ifStatement.Condition = isFailure;

			// Call error_message() if the function has viSession as first parameter

			string extraInfoVarName = "extraInfo";

			if (numParms > 0)
			{
				extraInfoVarName = MakeUniqueParmName(extraInfoVarName);
			}
		
			// extraInfo starts null and is set only when the error_message call succeeds.
			CodeVariableDeclarationStatement extraInfoStrRef = 
				new CodeVariableDeclarationStatement(typeof(string), extraInfoVarName, new CodePrimitiveExpression(null));
			
			ifStatement.TrueStatements.Add(extraInfoStrRef);
			
			CodeMethodInvokeExpression resourceString1 = new CodeMethodInvokeExpression();
			CodePropertyReferenceExpression rm = new CodePropertyReferenceExpression(new CodeVariableReferenceExpression(this.BaseClassType.ToString()), "Rm");
			resourceString1.Method = new CodeMethodReferenceExpression(rm, "GetString");
			resourceString1.Parameters.Add(new CodePrimitiveExpression("Driver_ErrorReturned"));
			string resxStringVarName = "resx";

			if (numParms > 0)
			{
				resxStringVarName = MakeUniqueParmName(resxStringVarName);
			}
		
			CodeVariableDeclarationStatement resxStrRef = 
				new CodeVariableDeclarationStatement(typeof(string), resxStringVarName, resourceString1);
			ifStatement.TrueStatements.Add(resxStrRef);
	
			// The function translated as ErrorMessage and functions without a session skip the
			// extra lookup, so their exceptions carry only the formatted text.
			if (funcName == "ErrorMessage" || !vppFunc.HasViSessionAsFirstParameter)
			{
				ifStatement.TrueStatements.Add(new CodeCommentStatement("Cannot call error_info() for more error on the status code", false)); 
			}
			else
			{
				// Call error_message() for more error on the status code
				ifStatement.TrueStatements.Add(new CodeCommentStatement("Call error_message() for more error on the status code", false)); 

				// Try/Catch:
				CodeTryCatchFinallyStatement tryCatch = new CodeTryCatchFinallyStatement();
				ifStatement.TrueStatements.Add(tryCatch);

				// Try call
				resourceString1 = new CodeMethodInvokeExpression();
				// Calls this.RawErrorMessage, the Raw method generated for the function translated
				// as ErrorMessage, with the stored status and a ref string to fill.
				resourceString1.Method = new CodeMethodReferenceExpression(new CodeThisReferenceExpression(), "RawErrorMessage");
				resourceString1.Parameters.Add(new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "LastStatusCode"));
				resourceString1.Parameters.Add(new CodeDirectionExpression(FieldDirection.Ref, new CodeVariableReferenceExpression(extraInfoVarName)));	
				tryCatch.TryStatements.Add(resourceString1);

				// catch...
				CodeCatchClause catchMe = new CodeCatchClause();

				// Comment only...
				catchMe.Statements.Add(new CodeCommentStatement("Driver already errored, don't compound the problem.", false));
				catchMe.Statements.Add(new CodeCommentStatement("Do nothing.", false));

				// The catch clause has no type and no statements, so any exception from the lookup
				// is dropped and the original failure is reported.
				tryCatch.CatchClauses.Add(catchMe);
			}

			// The message is formatted with the status, the driver type text and the function's
			// translated name, for example "SelfTest".
			resourceString1 = new CodeMethodInvokeExpression();
			resourceString1.Method = new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("String"), "Format");
			resourceString1.Parameters.Add(new CodeVariableReferenceExpression(resxStringVarName));
			resourceString1.Parameters.Add(new CodeVariableReferenceExpression(statusVarName));
			string driverType = DriverTypeString(m_vppLibrary);
			resourceString1.Parameters.Add(new CodePrimitiveExpression(driverType));
			resourceString1.Parameters.Add(new CodePrimitiveExpression(funcName));
			string formattedStringVarName = "formatted";

			if (numParms > 0)
			{
				formattedStringVarName = MakeUniqueParmName(formattedStringVarName);
			}
		
			CodeVariableDeclarationStatement formattedStringDec = 
				new CodeVariableDeclarationStatement(typeof(string), formattedStringVarName, resourceString1);
			ifStatement.TrueStatements.Add(formattedStringDec); 

			// If extra info is not null... attach to message
			CodeConditionStatement ifMore = new CodeConditionStatement();
			ifStatement.TrueStatements.Add(ifMore);

			CodeBinaryOperatorExpression moreInfoCheck = new CodeBinaryOperatorExpression();
			moreInfoCheck.Left = new CodeVariableReferenceExpression(extraInfoVarName);
			moreInfoCheck.Right = new CodePrimitiveExpression(null);
			moreInfoCheck.Operator = CodeBinaryOperatorType.IdentityInequality;
			ifMore.Condition = moreInfoCheck;

			CodeAssignStatement moreInfoAdded = new CodeAssignStatement();
			moreInfoAdded.Left = new CodeVariableReferenceExpression(formattedStringVarName);
			
			CodeBinaryOperatorExpression moreInfoExpr = new CodeBinaryOperatorExpression();
			// With extra info the result is extraInfo + "\n" + formatted, so the driver's own text
			// comes first.
			moreInfoExpr.Left = new CodeBinaryOperatorExpression(new CodeVariableReferenceExpression(extraInfoVarName), CodeBinaryOperatorType.Add, new CodePrimitiveExpression("\n"));
			moreInfoExpr.Operator = CodeBinaryOperatorType.Add;
			moreInfoExpr.Right = new CodeVariableReferenceExpression(formattedStringVarName);
			moreInfoAdded.Right = moreInfoExpr;			
			ifMore.TrueStatements.Add(moreInfoAdded);

			CodeThrowExceptionStatement throwExc = new CodeThrowExceptionStatement();
			CodeObjectCreateExpression createExc = new CodeObjectCreateExpression();
			createExc.CreateType = new CodeTypeReference(RuntimeExceptionType);
			createExc.Parameters.Add(new CodeVariableReferenceExpression(formattedStringVarName));
			createExc.Parameters.Add(new CodeVariableReferenceExpression(statusVarName));
			throwExc.ToThrow = createExc;
			ifStatement.TrueStatements.Add(throwExc);

			// Else it was a "warning" - user checks for conditions she cares about.
			method.Statements.Add(new CodeCommentStatement("Else it was a Warning.  Onus is on User to check", false));
			method.Statements.Add(new CodeCommentStatement("LastStatusCode for warnings.", false));

			// Done
			return method;
		}

		/// <summary>
		/// Generates the private Raw&lt;Name&gt; method, which forwards to the extern under the
		/// driver's original name and returns its status unchanged. numRefStringParms counts the
		/// ref string parameters passed as StringBuilders, for non-required functions only.
		/// </summary>
		virtual protected internal CodeMemberMethod CreateRawMethodBodyForVppFunction(VppFunction vppFunc, bool isRequiredFunction, out int numRefStringParms)
		{
			CodeMemberMethod method = new CodeMemberMethod();
			method.Name = "Raw" + vppFunc.TranslatedFunctionName;
			
			if (vppFunc.HasViSessionAsFirstParameter)
				method.Attributes = MemberAttributes.Private;
			else
				method.Attributes = MemberAttributes.Private | MemberAttributes.Static;

			VppParameterType returnType = vppFunc.ReturnType;
			// The return type comes from the function's declared C return type.
			System.Type returnNetType = VppParameter.TypeForVppParameterType(returnType);

			method.ReturnType = new CodeTypeReference(returnNetType);

			// Add the driver parameters (if any)
			ArrayList vppParms = vppFunc.VppParameters;
			int numParms = vppParms.Count;
			int i;
			VppParameter parm;
			CodeParameterDeclarationExpression codeParm = null;
			// Collects the names of ref string parameters of required functions; each one gets a
			// local StringBuilder named <name>SB.
			ArrayList refStrList = new ArrayList();  // for VXIplug&play required functions - also use StringBuilder.

			for (i = 0; i < numParms; i++)
			{
				parm = (VppParameter) vppParms[i];

				// If function (i.e. SetAttribute) has it, calling method has handle...
				// So, we don't need ViSession as an explicit parameter in the Raw function either.
				if (!(vppFunc.HasViSessionAsFirstParameter && i == 0))
				{ 
					codeParm = new CodeParameterDeclarationExpression();
					codeParm.Name = parm.TranslatedName;

					VppParameterType typeType = parm.TranslatedType;
					CodeTypeReference ctRef = VppParameter.CodeTypeReferenceForVppParameterType(typeType);

					FieldDirection fieldDir = VppParameter.FieldDirectionForVppParameterType(typeType);

					// A ref string keeps its ref string signature in required functions, while in
					// other functions the parameter itself becomes a StringBuilder passed by
					// value.
					if (fieldDir == FieldDirection.Ref && ctRef.BaseType == typeof(string).ToString())
					{
						if (isRequiredFunction)
						{
							// For required functions, convert to StringBuilder.
							refStrList.Add(parm.TranslatedName);

							// view as a ref string parameter
							codeParm.Type = ctRef;
						}
						else
						{
							// String param passed in as a StringBuilder
							fieldDir = FieldDirection.In;

							// view as .net String builder reference
							codeParm.Type = new CodeTypeReference("StringBuilder");
						}
					}
					else
					{
						// Default
						codeParm.Type = ctRef;
					}

					codeParm.Direction = fieldDir;
					method.Parameters.Add(codeParm);
				}
			}

			// For required functions with "ref string" parameters,
			// create local StringBuilders of 256 chars and pass those to the driver.
			int numRefStrs = refStrList.Count;
			int j;
			if (isRequiredFunction && numRefStrs > 0)
			{
				for (j = 0; j < numRefStrs; j++)
				{
					string varName = (string) (refStrList[j]) + "SB";
					method.Statements.Add(new CodeCommentStatement("Create 256 long (VPP-3.2 specified max length) StringBuilder", false));
					CodeObjectCreateExpression create256SB = new CodeObjectCreateExpression();
					create256SB.CreateType = new CodeTypeReference(typeof(StringBuilder));
					// The StringBuilder is created with a capacity of 256 characters, and that
					// buffer is what the driver writes into.
					create256SB.Parameters.Add(new CodePrimitiveExpression(256));
					CodeVariableDeclarationStatement stringBuildStatement = new CodeVariableDeclarationStatement(new CodeTypeReference(typeof(StringBuilder)), varName, create256SB);
					method.Statements.Add(stringBuildStatement);
				}
			}

			method.Statements.Add(new CodeCommentStatement("Call VXIplug&play driver's function", false));
			string statusVarName = "status";
			// No numParms guard is needed here; the name changes only if a parameter already has
			// it.
			statusVarName = MakeUniqueParmName(statusVarName);

			CodeMethodInvokeExpression mRawFunctionCall = new CodeMethodInvokeExpression();
			mRawFunctionCall.Method = new CodeMethodReferenceExpression((CodeExpression)null /* implicit this*/, vppFunc.OriginalFunctionName);

			// Create the driver's function call statement...
			numRefStringParms = 0;
			for (i = 0; i < numParms; i++)
			{
				parm = (VppParameter) vppParms[i];

				// The Raw method passes its instance's ViSessionHandle as the first driver
				// argument.
				if (i == 0 && vppFunc.HasViSessionAsFirstParameter)
				{
					// First viSession parameter - no type to process...
					mRawFunctionCall.Parameters.Add(new CodeVariableReferenceExpression("ViSessionHandle"));
				}
				else
				{
					// Add Parameters...
					FieldDirection rawTypeFieldDir = parm.FieldDirection;
					string rawParmName = parm.TranslatedName;
					VppParameterType rawTypeType = parm.TranslatedType;

					CodeTypeReference ctRef = VppParameter.CodeTypeReferenceForVppParameterType(rawTypeType);

					// "ref string" parameters are passed as StringBuilders
					if (rawTypeFieldDir == FieldDirection.Ref && ctRef.BaseType == typeof(string).ToString())
					{
						rawTypeFieldDir = FieldDirection.In;
						if (!isRequiredFunction)
							numRefStringParms++;
					}

					// For required functions the local StringBuilder is passed in place of the ref
					// string parameter, so a parameter named message is sent as messageSB.
					if (isRequiredFunction && numRefStrs > 0 && refStrList.Contains(rawParmName))
						rawParmName += "SB";

					// Now create the direction expression
					mRawFunctionCall.Parameters.Add(new CodeDirectionExpression(rawTypeFieldDir, new CodeVariableReferenceExpression(rawParmName)));
				}
			}

			// statusVarName will hold the returned status code
			CodeVariableDeclarationStatement stNameValueDec =
				new CodeVariableDeclarationStatement(typeof(int), statusVarName, mRawFunctionCall);
			method.Statements.Add(stNameValueDec);

			// If we've converted required functions to have StringBuilders in place of "ref string" args, process...
			if (isRequiredFunction && numRefStrs > 0)
			{
				// After the call each ref string parameter is assigned from its StringBuilder, for
				// example message = messageSB.ToString(). This happens before the status is
				// returned, even when the status is a failure.
				for (j = 0; j < numRefStrs; j++)
				{
					string varName = (string) (refStrList[j]) + "SB";
					method.Statements.Add(new CodeCommentStatement("Copy string data from StringBuilder back into 'ref string'", false));
					CodeAssignStatement assignStatement = new CodeAssignStatement();
					CodeVariableReferenceExpression assignee = new CodeVariableReferenceExpression((string) refStrList[j]);
					CodeMethodInvokeExpression StringBuilderToString = new CodeMethodInvokeExpression();
					StringBuilderToString.Method = new CodeMethodReferenceExpression(new CodeVariableReferenceExpression(varName), "ToString");
					assignStatement.Left = assignee;
					assignStatement.Right = StringBuilderToString;
					method.Statements.Add(assignStatement);
				}
			}
	
			// Return the results...
			CodeMethodReturnStatement mReturnStatement = new CodeMethodReturnStatement(new CodeVariableReferenceExpression(statusVarName));
			method.Statements.Add(mReturnStatement);

			return method;
		}

		/// <summary>
		/// Appends doc comments for a function or an enum. These are a summary, cut near 300
		/// characters with the full text then in remarks, an optional note for static functions,
		/// and one param block per parameter. In plain mode the same text is emitted without tags.
		/// </summary>
		protected internal void AddFuncDescriptionToComments(VppFunction vppFunc, bool isRequiredFunction, string fpHelpString, string[] parmHelpStrings, string[] parmNames, CodeCommentStatementCollection commentCollection, bool docCommentAsXml)
		{
			string longFpHelpString;

			int maxCharsInHelpTags = 300;

			// If the panel help already holds a <summary> pair, it is copied as it is, without a
			// second wrapper.
			bool hasCommentSummary = false;  // Flag - check if entire help string is just "<summary>(help)</summary>"

			if (docCommentAsXml)
			{
				// Help text that already contains both summary tags is copied with no added
				// wrapper.
				if (null != fpHelpString && fpHelpString.Length > 0 
					&& (fpHelpString.IndexOf("<summary>") != -1) 
					&& (fpHelpString.IndexOf("</summary>") != -1))
				{
					hasCommentSummary = true;
				}

				if (!hasCommentSummary)
					commentCollection.Add(new CodeCommentStatement("<summary>", true));
			}


			// Static functions get a note that LastStatusCode is not set; enums pass a null
			// vppFunc and skip it.
			if (null != vppFunc && (!isRequiredFunction && !vppFunc.HasViSessionAsFirstParameter))
			{
				commentCollection.Add(new CodeCommentStatement(m_rm.GetString("Gen_StaticFunc_NoLastStatusCode"), m_generateXmlDocComments));
			}


			bool clipped = false;
			if (null == fpHelpString || fpHelpString.Length == 0)
			{
				commentCollection.Add(new CodeCommentStatement(m_rm.GetString("Gen_NoFunctionHelpAvailableInFp"), docCommentAsXml));
			}
			else
			{
				// Clipping happens only in XML mode; plain comments keep the whole help text.
				if ((fpHelpString.Length > maxCharsInHelpTags) && (true == docCommentAsXml))
				{
					// Truncate at the last sentence before maxCharsInHelpTags.
					clipped = true;
					// For example, a 450-character help text is cut back to its last sentence end
					// within the first 300 characters, and the full text follows in remarks.
					longFpHelpString = ClipXmlToMaxCharsAtEndOfSentence(fpHelpString, maxCharsInHelpTags);
				}
				else
				{
					longFpHelpString = fpHelpString;
				}

				string fixedUpWithXmlSpecialChars = FixXmlSpecialChars(longFpHelpString, docCommentAsXml);
				// "VxipnpOutdent" becomes the class of the pre block that wraps each help text in
				// XML mode.
				ArrayList helpStringLines = SplitHelpString(fixedUpWithXmlSpecialChars, "VxipnpOutdent", docCommentAsXml);
				CopyIntoCommentCollection(helpStringLines, commentCollection, docCommentAsXml);
			}

			if (docCommentAsXml)
			{
				if (!hasCommentSummary)
					commentCollection.Add(new CodeCommentStatement("</summary>", true));

				if (clipped)
				{
					commentCollection.Add(new CodeCommentStatement("<remarks>", true));
					string fixedUpWithXmlSpecialChars = FixXmlSpecialChars(fpHelpString, docCommentAsXml);
					ArrayList helpStringLines = SplitHelpString(fixedUpWithXmlSpecialChars, "VxipnpOutdent", docCommentAsXml);
					CopyIntoCommentCollection(helpStringLines, commentCollection, docCommentAsXml);
					commentCollection.Add(new CodeCommentStatement("</remarks>", true));
				}
			}

			// parmNames is indexed alongside parmHelpStrings, so both arrays must be the same
			// length. Enums pass two empty arrays, so vppFunc is never read for them in this loop.
			int parmHelpStringsLength = parmHelpStrings.Length;
			for (int i = 0; i < parmHelpStringsLength; i++)
			{
				// Skip the first (viSession is first param if it's the first param)
				if (i == 0 && vppFunc.HasViSessionAsFirstParameter)
					continue;

				string parmHelpStr = parmHelpStrings[i];
				string parmName = parmNames[i];

				hasCommentSummary = false;  // Flag - check if entire help string is already a param tag
            
				if (docCommentAsXml)
				{
					if (null != parmHelpStr && parmHelpStr.Length > 0 
						&& (parmHelpStr.IndexOf("<param name=>") != -1) 
						&& (parmHelpStr.IndexOf("</param>") != -1))
					{
						hasCommentSummary = true;
					}

					if (!hasCommentSummary)
					{
						// The param tag uses the translated name so it matches the generated
						// parameter.
						string paramCode="<param name=\"" + parmName + "\">";
						commentCollection.Add(new CodeCommentStatement(paramCode, true));
					}
				}

				if (null == parmHelpStr || parmHelpStr.Length == 0)
				{
					// Parameters with no panel help get a fixed resource text instead.
					commentCollection.Add(new CodeCommentStatement(m_rm.GetString("Gen_NoParameterHelpAvailableInFp"), docCommentAsXml));
				}
				else
				{
					string fixedUpWithXmlSpecialChars = FixXmlSpecialChars(parmHelpStr, docCommentAsXml);
					ArrayList helpStringLines = SplitHelpString(fixedUpWithXmlSpecialChars, "VxipnpOutdent", docCommentAsXml);
					CopyIntoCommentCollection(helpStringLines, commentCollection, docCommentAsXml);
				}

				if (docCommentAsXml)
				{
					if (!hasCommentSummary)
						commentCollection.Add(new CodeCommentStatement("</param>", true));
				}
			}
		}
			 

		/// <summary>
		/// Cuts the text to at most maxLength characters, then back to the last sentence end, and
		/// appends ".." after the kept period. With maxLength 20, "First one. Second sentence
		/// here." keeps "First one. Second se"; the last ". " is at index 9, so the result is
		/// "First one...".
		/// </summary>
		protected internal string ClipXmlToMaxCharsAtEndOfSentence(string helpString, int maxLength)
		{
			int stringLength = Math.Min(maxLength, helpString.Length);
			string longHelpString = helpString.Substring(0, stringLength);

			// Clip after last sentence break ". "
			int lastSentenceDotSpace = longHelpString.LastIndexOf(". ");

			// Clip after last sentence break ".\n"
			int lastSentenceDotCr = longHelpString.LastIndexOf(".\n");

			// Clip after last sentence break ".\r"
			int lastSentenceDotLfCr = longHelpString.LastIndexOf(".\r");

			// The latest of the three break kinds wins; a value of -1 means that kind was not
			// found.
			int lastSentenceBreak = Math.Max(Math.Max(lastSentenceDotCr, lastSentenceDotLfCr), lastSentenceDotSpace);

			string clippedString;

			// A break at index 0 counts as no break, since it would keep only a single period.
			if (lastSentenceBreak > 0)
			{
				// Clip at last sentence break
				clippedString = longHelpString.Substring(0, lastSentenceBreak + 1) + "..";
			}
			else
			{
				// No sentence break.
				int lastDot = longHelpString.LastIndexOf(".");

				// Otherwise it falls back to any period. With none, " ..." is appended to the kept
				// prefix, so "abc" with maxLength 2 becomes "ab ...".
				if (lastDot > 0)
				{
					// Clip at last char with a dot to show truncation.
					clippedString = longHelpString.Substring(0, lastDot + 1) + "..";
				}
				else
				{
					// No dot to show truncation.
					clippedString = longHelpString + " ...";
				}
			}

			return clippedString;
		}

		/// <summary>
		/// Escapes only in XML mode and only when at least one of &lt; &gt; &amp; ' " occurs;
		/// otherwise the same string comes back.
		/// </summary>
		protected internal string FixXmlSpecialChars(string orig, bool docCommentAsXml)
		{
			char[] xmlSpecialCharacters = new char[] {'<', '>', '&', '\'', '"'};

			if ((orig.IndexOfAny(xmlSpecialCharacters) != -1) && (docCommentAsXml == true))
			{
				string fixedUp = FixXmlString(orig);
				return fixedUp;
			}
			else
			{
				return orig;
			}
		}

		protected internal void CopyIntoCommentCollection(ArrayList results, CodeCommentStatementCollection commentCollection, bool docCommentAsXml)
		{
			// Stringified FP comment
			foreach(string str in results)
			{
				// Each line becomes its own comment statement, marked as a doc comment only in XML
				// mode.
				commentCollection.Add(new CodeCommentStatement(str, docCommentAsXml));
			}
		}
		/// <summary>
		/// Splits help text into comment lines. It breaks on \n, removes \r, and wraps lines longer
		/// than 65 characters at the last space within the first 65 positions. In XML mode with a
		/// non-null preClass, the lines are wrapped in an opening pre tag and a closing one.
		/// </summary>
		protected internal ArrayList SplitHelpString(string fpHelpString, string preClass, bool docCommentAsXml)
		{
			ArrayList results = new ArrayList();

			if (docCommentAsXml)
				if (null != preClass) // "Null" - no pre block
					results.Add("<pre class=\"" + preClass + "\">");

			// Splitting on \n alone works for both \n and \r\n text, since the \r is removed on
			// the next line.
			string[] helpStringLines = fpHelpString.Split('\n');
			foreach(string helpStringLine in helpStringLines)  // For each <pre> line...
			{
				// Remove carriage returns
				string noCr = helpStringLine.Replace("\r", "");

				if (noCr.Length > 65)
				{
					// We need to split it manually at 65 characters,
					// splitting the string at " "
					string dupString = noCr;

					while (dupString.Length > 65)
					{
						// Searches backward from index 64, so each piece emitted is at most 64
						// characters and the space is dropped. A 70-character line with spaces at
						// 30 and 60 becomes the first 60 characters and the last 9.
						int lastBlankSpace = dupString.LastIndexOf(' ', 64);
						// A line with no space, or only one at position 0, stops wrapping, and the
						// rest stays as one long line, such as a single 90-character word.
						if (lastBlankSpace <= 0)
							break; // can't split any more, exit loop	
						string subStr = dupString.Substring(0, lastBlankSpace);
						if (docCommentAsXml)
							results.Add(subStr);
						else
							results.Add(subStr);
						dupString = dupString.Substring(lastBlankSpace+1);
					}
					results.Add(dupString);
				}
				else
				{
					results.Add(noCr);
				}
			}

			if (docCommentAsXml)
				if (null != preClass)
					results.Add("</pre>");
			
			return results;
		}

		/// <summary>
		/// The ampersand must be replaced first; if it were done later, the ampersand in &amp;lt;
		/// would become &amp;amp;lt;.
		/// </summary>
		protected internal string FixXmlString(string fix)
		{
			// Order is important here when chaining together resultant Replaces...
			string amp1 = fix.Replace("&", "&amp;");
			string tag1 = amp1.Replace("<", "&lt;");
			string tag2 = tag1.Replace(">", "&gt;");
			string apos = tag2.Replace("'", "&apos;");
			string quotes2 = apos.Replace("\"", "&quot;");

			return quotes2;
		}

		/// <summary>
		/// The include parser gets the resource manager of VppParameter's type and assembly, not
		/// m_rm, so its messages come from that assembly.
		/// </summary>
		protected internal void ParseIncludeFile(TextWriter incResultsLog)
		{
			string includeFileName = m_vppLibrary.IncludeFileName;

			string rmName = typeof(VppParameter).FullName;
			Assembly settingsAssembly = typeof(VppParameter).Module.Assembly;

			ResourceManager rm = new ResourceManager(rmName, settingsAssembly);
			IncludeFileParser.Parse(includeFileName, m_vppLibrary, incResultsLog, rm);
		}

		/// <summary>
		/// Parses the .fp file in non-strict mode, then requires an init and a close function in
		/// the library and a function panel for each. Each missing piece is logged and then thrown.
		/// </summary>
		virtual protected internal void ParseFpFile(TextWriter fpResultsLog, TextWriter incResultsLog)
		{
			string fpFileName = m_vppLibrary.FpFileName;

			VppFpParser fp = new VppFpParser(m_vppLibrary, fpFileName);
			
			// NOT strict...
			fp.Parse(fpResultsLog, false); 

			VppFunction f1 = m_vppLibrary.InitFunction;
			if (null == f1)
			{
				string includeFileName = m_vppLibrary.IncludeFileName;
				// ThrowIncException always throws, so f1 is not null below.
				ThrowIncException("NoGen_NoInitFunctionInIncludeFile", includeFileName, incResultsLog);
			}

			VppFunction f2 = m_vppLibrary.CloseFunction;
			if (null == f2)
			{
				string includeFileName = m_vppLibrary.IncludeFileName;
				ThrowIncException("NoGen_NoCloseFunctionInIncludeFile", includeFileName, incResultsLog);
			}

			if (null == f1.FpPanel)
				ThrowFpException("NoGen_NoInitFunctionInFpFile", fpFileName, fpResultsLog);

			if (null == f2.FpPanel)
				ThrowFpException("NoGen_NoCloseFunctionInFpFile", fpFileName, fpResultsLog);
		}
		
		/// <summary>
		/// Formats the resource with two arguments and logs it without throwing; the pipeline
		/// carries on.
		/// </summary>
		protected internal void WriteWarningLog(string resxName, string parm1, string fileName, TextWriter resultsLog)
		{
			string exMsg = string.Format(m_rm.GetString(resxName), parm1, fileName);
			resultsLog.WriteLine(exMsg);
		}

		/// <summary>
		/// Each Throw helper writes the formatted message to its log before throwing, so the log
		/// holds the reason even when a caller catches the exception.
		/// </summary>
		protected internal void ThrowIncException(string resxName, string parm1, string fileName, TextWriter resultsLog)
		{
			string exMsg = string.Format(m_rm.GetString(resxName), parm1, fileName);
			resultsLog.WriteLine(exMsg);
			throw new VxipnpParseIncludeFileException(exMsg, -1, fileName);
		}

		protected internal void ThrowIncException(string resxName, string fileName, TextWriter resultsLog)
		{
			string exMsg = string.Format(m_rm.GetString(resxName), fileName);
			resultsLog.WriteLine(exMsg);
			throw new VxipnpParseIncludeFileException(exMsg, -1, fileName);
		}

		protected internal void ThrowIncException(string resxName, TextWriter resultsLog)
		{
			// String.Format with only a format string still parses braces, so the resource text
			// must have balanced braces.
			string exMsg = string.Format(m_rm.GetString(resxName));
			resultsLog.WriteLine(exMsg);
			throw new VxipnpParseIncludeFileException(exMsg);
		}

		protected internal void ThrowFpException(string resxName, string fileName, TextWriter resultsLog)
		{
			string exMsg = string.Format(m_rm.GetString(resxName), fileName);
			resultsLog.WriteLine(exMsg);
			throw new VxipnpParseFpFileException(exMsg, fileName);
		}

		protected internal void ThrowFpException(string resxName, TextWriter resultsLog)
		{
			string exMsg = string.Format(m_rm.GetString(resxName));
			resultsLog.WriteLine(exMsg);
			throw new VxipnpParseFpFileException(exMsg);
		}

		protected internal void ThrowTransException(string resxName, TextWriter resultsLog)
		{
			string exMsg = string.Format(m_rm.GetString(resxName));
			resultsLog.WriteLine(exMsg);
			throw new VxipnpTranslateException(exMsg);
		}

		protected internal void ThrowTransException(string resxName, string parm1, TextWriter resultsLog)
		{
			string exMsg = string.Format(m_rm.GetString(resxName), parm1);
			resultsLog.WriteLine(exMsg);
			throw new VxipnpTranslateException(exMsg);
		}

		protected internal void ThrowTransException(string resxName, string parm1, int parm2, int parm3, TextWriter resultsLog)
		{
			string exMsg = string.Format(m_rm.GetString(resxName), parm1, parm2, parm3);
			resultsLog.WriteLine(exMsg);
			throw new VxipnpTranslateException(exMsg);
		}

		protected internal void ThrowTransException(string resxName, string parm1, int parm2, string parm3, TextWriter resultsLog)
		{
			string exMsg = string.Format(m_rm.GetString(resxName), parm1, parm2, parm3);
			resultsLog.WriteLine(exMsg);
			throw new VxipnpTranslateException(exMsg);
		}

		/// <summary>
		/// Order matters: the prefix is translated first, then the requirements are checked, then
		/// function and parameter names are translated, and conflicts are resolved last, after all
		/// names exist.
		/// </summary>
		virtual protected internal void TranslateVppFunctionParameterInfo(TextWriter resultsLog)
		{
			VppTranslator.TranslatePrefixToDotNet(VppLibrary, resultsLog);
			VppTranslator.VerifyVppRequirements(m_vppLibrary, resultsLog, false);
			VppTranslator.TranslateFunctionNameToDotNet(m_vppLibrary, resultsLog);
			VppTranslator.TranslateParameterNamesToDotNet(m_vppLibrary, resultsLog);
			VppTranslator.ResolveIdentifierConflicts(m_vppLibrary, resultsLog);

			// Any adjustments from the TranslateConflicts code here...
			SynchronizeExclusions();
		}

		/// <summary>
		/// Makes a function and its panel agree: if either is excluded, both are. Functions without
		/// a panel are left as they are.
		/// </summary>
		protected void SynchronizeExclusions()
		{
			ArrayList funcs = m_vppLibrary.VppFunctions;

			foreach(VppFunction func in funcs)
			{
				if (null != func.FpPanel) // Last function may not have one...
				{
					if (!func.IncludeInTarget || !func.FpPanel.IncludeInTarget)
					{
						func.IncludeInTarget = false;
						func.FpPanel.IncludeInTarget = false;
					}
				}
			}
		}

		/// <summary>
		/// init and close must be included and match exact signatures, or this throws. reset,
		/// self_test, revision_query, error_query and error_message only produce warnings when
		/// absent, but are checked when present.
		/// </summary>
		virtual protected internal void VerifyRequiredFunctionSignatures(TextWriter transResultsLog)
		{
			VppFunction initFunc = m_vppLibrary.InitFunction;
			if (!initFunc.IncludeInTarget)
			{
				ThrowTransException("NoGen_RequiredFunctionInvalid", "init", transResultsLog);
			}

			VppFunction closeFunc = m_vppLibrary.CloseFunction;
			if (!closeFunc.IncludeInTarget)
			{
				ThrowTransException("NoGen_RequiredFunctionInvalid", "close", transResultsLog);
			}

			// Check "init" signature - the order of the parameters counts here.
			VerifyVppFunc(	initFunc, "init", "Init", transResultsLog,
				new VppParameterType[]
					{
						VppParameterType.ViRsrc,
						VppParameterType.ViBoolean,
						VppParameterType.ViBoolean,
						VppParameterType.ViPSession
					});

			// Check "close" signature
			VerifyVppFunc(closeFunc, "close", "Close", transResultsLog, new VppParameterType[] {VppParameterType.ViSession});

			// Reset.
			VppFunction resetFunc = m_vppLibrary.ResetFunction;
			// A missing reset only logs a warning, and the wrapper is generated without it.
			if (null == resetFunc)
			{
				string includeFileName = m_vppLibrary.IncludeFileName;
				WriteWarningLog("Warning_RequiredFunctionNotFoundInIncludeFile", "reset", includeFileName, transResultsLog);
			}
			else
			{
				VerifyVppFunc(resetFunc, "reset", "Reset", transResultsLog, new VppParameterType[] {VppParameterType.ViSession});
			}

			// SelfTest.
			VppFunction selfTestFunc = m_vppLibrary.SelfTestFunction;
			if (null == selfTestFunc)
			{
				string includeFileName = m_vppLibrary.IncludeFileName;
				WriteWarningLog("Warning_RequiredFunctionNotFoundInIncludeFile", "self_test", includeFileName, transResultsLog);
			}
			else
			{
				// Many drivers incorrectly define the second parm as ViPInt32 instead of ViPInt16.
				// We can adapt with a kludge.
				this.VerifyVppFunc(selfTestFunc, "self_test", "SelfTest", transResultsLog, 
					new VppParameterType[]
						{
							VppParameterType.ViSession,
							VppParameterType.ViPInt16,  // ViPInt32 is accepted here through the kludge
							VppParameterType.ViString
						}, true, m_vppLibrary);
			}

			// Revision Query.
			VppFunction revQueryFunc = m_vppLibrary.RevisionQueryFunction;
			if (null == revQueryFunc)
			{
				string includeFileName = m_vppLibrary.IncludeFileName;
				WriteWarningLog("Warning_RequiredFunctionNotFoundInIncludeFile", "revision_query", includeFileName, transResultsLog);
			}
			else
			{
				VerifyVppFunc(	revQueryFunc, "revision_query", "RevisionQuery", transResultsLog, 
					new VppParameterType[]
						{
							VppParameterType.ViSession,
							VppParameterType.ViString,
							VppParameterType.ViString
						});
			}

			// Error Query.
			VppFunction errQueryFunc = m_vppLibrary.ErrorQueryFunction;
			if (null == errQueryFunc)
			{
				string includeFileName = m_vppLibrary.IncludeFileName;
				WriteWarningLog("Warning_RequiredFunctionNotFoundInIncludeFile", "error_query", includeFileName, transResultsLog);
			}
			else
			{
				VerifyVppFunc(	errQueryFunc, "error_query", "ErrorQuery", transResultsLog, 
					new VppParameterType[]
						{
							VppParameterType.ViSession,
							VppParameterType.ViPInt32,
							VppParameterType.ViString
						});
			}

			// Error Message.
			VppFunction errMsgFunc = m_vppLibrary.ErrorMessageFunction;
			if (null == errMsgFunc)
			{
				string includeFileName = m_vppLibrary.IncludeFileName;
				WriteWarningLog("Warning_RequiredFunctionNotFoundInIncludeFile", "error_message", includeFileName, transResultsLog);
			}
			else
			{
				VerifyVppFunc(	errMsgFunc, "error_message", "ErrorMessage", transResultsLog, 
					new VppParameterType[]
						{
							VppParameterType.ViSession,
							VppParameterType.ViStatus,
							VppParameterType.ViString
						});
			}
		}

		/// <summary>
		/// The params overload is the plain case, with no SelfTest allowance.
		/// </summary>
		protected internal void VerifyVppFunc(VppFunction vppFunc, string origFuncName, string transFuncName, TextWriter transResultsLog, params VppParameterType[] origParmTypes)
		{
			VerifyVppFunc(vppFunc, origFuncName, transFuncName, transResultsLog, origParmTypes, false, null);
		}

		/// <summary>
		/// Functions excluded from the target are not checked. Parameters are compared in order by
		/// mapped .NET base type, array rank and direction, and the first mismatch throws with a
		/// 1-based position. For self_test, a ViPInt32 second parameter in place of ViPInt16 is
		/// accepted and recorded on libForKludge.
		/// </summary>
		virtual protected internal void VerifyVppFunc(VppFunction vppFunc, string origFuncName, string transFuncName, TextWriter transResultsLog, VppParameterType[] origParmTypes, bool selfTestParm2Int32Kludge, VppLibrary libForKludge)
		{
			if (!vppFunc.IncludeInTarget)
				return;

			// Verify parms
			ArrayList vppFuncParms = vppFunc.VppParameters;

			int numExpectedParms = origParmTypes.Length;
			// A count mismatch throws first; close declared with two parameters reports 1 expected
			// and 2 found.
			if (vppFuncParms.Count != numExpectedParms)
				ThrowTransException("NoGen_RequiredFunctionBadNumParms", origFuncName, numExpectedParms, vppFuncParms.Count, transResultsLog);

			for (int i = 0; i < numExpectedParms; i++)
			{
				VppParameter passedParm = (VppParameter)vppFuncParms[i];

				VppParameterType parmType = origParmTypes[i];
				VppParameterType passedParmType = passedParm.OriginalType;

				// Compare the translated .NET types.
				CodeTypeReference passedCTRef = VppParameter.CodeTypeReferenceForVppParameterType(parmType);
				CodeTypeReference expectedCTRef = VppParameter.CodeTypeReferenceForVppParameterType(passedParmType);

				if (passedCTRef.BaseType != expectedCTRef.BaseType)
				{
					if (selfTestParm2Int32Kludge)
					{
						// Only position 1, the second parameter, declared as ViPInt32 is
						// tolerated; any other type mismatch throws.
						if (i == 1 && passedParmType == VppParameterType.ViPInt32)
						{
							libForKludge.SelfTestFunctionHasViPInt32 = true;
						}
						else
						{
							ThrowTransException("NoGen_RequiredFunctionBadParmType", origFuncName, i+1, parmType.ToString(), transResultsLog);
						}
					} 
					else
					{
						ThrowTransException("NoGen_RequiredFunctionBadParmType", origFuncName, i+1, parmType.ToString(), transResultsLog);
					}
				
				}

				if (passedCTRef.ArrayRank != expectedCTRef.ArrayRank)
				{
					m_vppLibrary.SelfTestFunctionHasViPInt32 = true;
					ThrowTransException("NoGen_RequiredFunctionBadParmType", origFuncName, i+1, parmType.ToString(), transResultsLog);
				}

				FieldDirection parmDir = VppParameter.FieldDirectionForVppParameterType(parmType);
				FieldDirection passedParmDir = VppParameter.FieldDirectionForVppParameterType(passedParmType);

				// Direction is checked separately, so a pointer type in place of a value type
				// fails here even when the base types match.
				if (parmDir != passedParmDir)
					ThrowTransException("NoGen_RequiredFunctionBadParmType", origFuncName, i+1, parmType.ToString(), transResultsLog);
			}
		}

		/// <summary>
		/// Fills in only the names that are unset. The DLL defaults to the install directory plus
		/// prefix, suffix and ".dll", so prefix "ab" gives "ab&lt;suffix&gt;.dll" there. With doc
		/// comments on, the doc file gets the same name with ".xml".
		/// </summary>
		protected internal virtual void SetTargetFileNames()
		{
			string outputDir = VxipnpWrapperUtils.UserCreatedWrapperInstallDir;
			string suffix = VxipnpWrapperUtils.WrapperNameSuffix;

			if (null == m_dllFileName)
			{
				// Cook a Dll file name
				string dllFileName = m_vppLibrary.FileNamePrefix + suffix + ".dll";
				m_dllFileName = Path.Combine(outputDir, dllFileName);
			} 

			if (null == m_docFileName && GenerateXmlDocComments)
			{
				// Cook a doc file name
				string docFileName = m_vppLibrary.FileNamePrefix + suffix + ".xml";
				m_docFileName = Path.Combine(outputDir, docFileName);
			}
		}

		/// <summary>
		/// Writes the optional .cs file from a freshly built CodeDom tree; a cancel already
		/// requested returns before any file is created.
		/// </summary>
		virtual protected internal void GenerateWrapperSourceFile()
		{
			if (null != m_csFileName)
			{
				if (m_cancelWrapperGeneration)
					return;

				// Generate the code file to the FileStream
				ProgressUpdateEventArgs ea = new ProgressUpdateEventArgs(m_rm.GetString("Vpp_Progress_GeneratingOptionalSourceFile"), 75);
				OnWrapperProgress(ea);

				// FileMode.Create overwrites an existing file of the same name.
				FileStream outputStream = new FileStream(m_csFileName, FileMode.Create, FileAccess.Write);
				StreamWriter outputWriter = new StreamWriter(outputStream);
				EmitSourceCode(outputWriter);
				outputStream.Flush();
				// Closing the StreamWriter flushes its buffer and also closes outputStream.
				outputWriter.Close();
			}
		}

		/// <summary>
		/// Builds fresh compiler parameters for each run, with the DLL written to disk rather than
		/// kept in memory. It references the framework assemblies, adds /doc and /lib options,
		/// compiles, and logs compiler output and errors.
		/// </summary>
		virtual protected internal void CompileWrapper(TextWriter compileResultsLog)
		{
			m_compilerParameters = new CompilerParameters();

			m_compilerParameters.GenerateExecutable = false;
			m_compilerParameters.GenerateInMemory = false;
			m_compilerParameters.OutputAssembly = m_dllFileName;

			// Add assemblies - preferring ours...
			string tmRefAssemblyDir = InstallPaths.GetTMFrameworkAssembliesDir();
			
			// Prefers the installed copy in the framework assemblies directory; when that file is
			// absent, only the bare file name is passed for the compiler to resolve.
			string instrumentDriverInteropDllName = "Agilent.TMFramework.InstrumentDriverInterop.dll";
			string instrumentDriverInteropDllPathOnDisk = Path.Combine(tmRefAssemblyDir, instrumentDriverInteropDllName);
			if (!System.IO.File.Exists(instrumentDriverInteropDllPathOnDisk))
				instrumentDriverInteropDllPathOnDisk = instrumentDriverInteropDllName;
				
			if(!m_compilerParameters.ReferencedAssemblies.Contains(instrumentDriverInteropDllPathOnDisk))
				m_compilerParameters.ReferencedAssemblies.Add(instrumentDriverInteropDllPathOnDisk);
			
			string tmRefInstrumentIODllName = "Agilent.TMFramework.InstrumentIO.dll";
			string tmRefInstrumentIODllPathOnDisk = Path.Combine(tmRefAssemblyDir, tmRefInstrumentIODllName);
			if (!System.IO.File.Exists(tmRefInstrumentIODllPathOnDisk))
				tmRefInstrumentIODllPathOnDisk = tmRefInstrumentIODllName;
				
			if(!m_compilerParameters.ReferencedAssemblies.Contains(tmRefInstrumentIODllPathOnDisk))
				m_compilerParameters.ReferencedAssemblies.Add(tmRefInstrumentIODllPathOnDisk);

			// Temporary files go to the TEMP directory and are not kept.
			m_compilerParameters.TempFiles = new TempFileCollection(System.Environment.GetEnvironmentVariable("TEMP"),false);

			if (GenerateXmlDocComments)
			{
				// The doc path is quoted, so it may contain spaces; += on the initially null
				// option string yields just the added text.
				m_compilerParameters.CompilerOptions += " /doc:\"" + m_docFileName + "\"";
			}

			if (null != LibDirs)
			{
				m_compilerParameters.CompilerOptions += " /lib:" + LibDirs;
			}

			// Compile...
			m_results = CompileAssembly(m_compilerParameters);
			// A cancel during compilation returns before the results are logged, but m_results is
			// already set.
			if (m_cancelWrapperGeneration)
				return;

			ProgressUpdateEventArgs e = new ProgressUpdateEventArgs(m_rm.GetString("Vpp_Progress_CheckWrapperConsistency"), 95);
			OnWrapperProgress(e);

			// Errors are written to the log only when the compiler produced output lines.
			if (m_results.Output.Count > 0)
			{
				foreach (string text in m_results.Output)
					compileResultsLog.WriteLine(text);

				foreach (CompilerError text in m_results.Errors)
					compileResultsLog.WriteLine(text.ToString());
			}
		}

		/// <summary>
		/// These imports let the generated code use DllImport, StringBuilder and the framework
		/// types without qualification.
		/// </summary>
		virtual protected internal void CodeGenAddNamespaceImports(ref CodeNamespace code)
		{
			code.Imports.Add(new CodeNamespaceImport("System"));
			code.Imports.Add(new CodeNamespaceImport("System.Collections"));
			code.Imports.Add(new CodeNamespaceImport("System.Runtime.InteropServices"));
			code.Imports.Add(new CodeNamespaceImport("System.Text"));
			
			code.Imports.Add(new CodeNamespaceImport("Agilent.TMFramework.InstrumentDriverInterop"));
			code.Imports.Add(new CodeNamespaceImport("Agilent.TMFramework.InstrumentIO"));
		}

		protected internal CodeTypeDeclaration CodeGenCreateWrapperClass()
		{
			// Class name is prefix
			string className = m_vppLibrary.TranslatedPrefix;
			
			// Create the class
			CodeTypeDeclaration wrapperClass = CodeGenCreateClass(className, BaseClassType);
			
			return wrapperClass;
		}

		/// <summary>
		/// The class summary is the fixed wrapper text plus, when the .fp tree's first node is a
		/// root node with help text, that help split into lines.
		/// </summary>
		virtual protected internal void CodeGenAddHeaderComments(ref CodeTypeDeclaration type)
		{
			string desc = null;
			if (m_generateXmlDocComments)
			{
				desc = "Microsoft.NET Wrapper generated for \nthe VXIplug&amp;play driver &quot;" + m_vppLibrary.BestPrefix + "&quot;.";
			}
			else
			{
				desc = "Microsoft.NET Wrapper generated for \nthe VXIplug&play driver \"" + m_vppLibrary.BestPrefix + "\".";
			}

			VppFpTreeNode [] nodes = m_vppLibrary.FpFunctionTreeHeader.TreeNodes;
			// With no nodes the summary keeps only the fixed text.
			int numNodes = m_vppLibrary.FpFunctionTreeHeader.NumNodes;

			// Check if help has been added to the driver level:
			if (numNodes > 0)
			{
				// Driver Node
				VppFpTreeNodeRoot root = nodes[0] as VppFpTreeNodeRoot;

				if (null != root)
				{
					string driverSummary = root.HelpText;

					if (null != driverSummary)
					{
						// Fix up XML special characters
						string orig = driverSummary;
						string comSummary = FixXmlSpecialChars(orig, m_generateXmlDocComments);

						ArrayList lines = SplitHelpString(comSummary, "VxipnpOutdent", m_generateXmlDocComments);
						foreach(string newline in lines)
						{
							desc += "\n" + newline;
						}
					}
				}
			}

			CodeDomUtils.AddSummaryComments(desc, type.Comments, m_generateXmlDocComments);
		}

		/// <summary>
		/// Member order matters here, because each DllImport snippet must sit right before its
		/// extern snippet. The result is m_disposed, the init attribute and extern, both
		/// constructors, the close attribute and extern, then Dispose.
		/// </summary>
		virtual protected internal void CodeGenCreateBoilerplateFunctions(ref CodeTypeDeclaration type)
		{

			// Add m_disposed flag
			CodeMemberField dispFlag = new CodeMemberField(typeof(System.Boolean), "m_disposed");
			// CodeMemberField defaults to a private field.
			type.Members.Add(dispFlag);

			// Add the init function...
			type.Members.Add(CreateDllImportAttribute());
			VppFunction initFunc = m_vppLibrary.InitFunction;
			type.Members.Add(CreateStaticExtern(initFunc));

			type.Members.Add(CreateDefaultConstructor());
			type.Members.Add(CreateConstructor2(initFunc));

			type.Members.Add(CreateDllImportAttribute());
			VppFunction closeFunc = m_vppLibrary.CloseFunction;
			type.Members.Add(CreateStaticExtern(closeFunc));
			type.Members.Add(CreateDisposeMethodBody(closeFunc));

		}

		/// <summary>
		/// Adds four members for each included function except Init and Close, which the
		/// boilerplate already covers: the DllImport attribute, the extern, the public method and
		/// the Raw method.
		/// </summary>
		virtual protected internal void CodeGenAddMemberFunctions(ref CodeTypeDeclaration type)
		{
			// Add each function...
			ArrayList funcList = m_vppLibrary.VppFunctions;
			foreach(VppFunction func in funcList)
			{
				if (func.IncludeInTarget)
				{
					string fname = func.TranslatedFunctionName;
					if (fname != "Init" && fname != "Close")
					{
						bool isRequiredFunction = false;

						// These five names become overrides of base members and keep ref string
						// parameters rather than StringBuilders.
						if (fname == "ErrorQuery" 
							|| fname == "Reset"
							|| fname == "SelfTest"
							|| fname == "RevisionQuery"
							|| fname == "ErrorMessage")
						{
							isRequiredFunction = true;
						}

						// Add the external driver declaration.
						// It is a bug if any method calls require external stuff 
						// before this call or this class will throw EntryPointNotFoundException
						CodeSnippetTypeMember dllImport = null;
						CodeSnippetTypeMember staticExtern = null;
						CodeMemberMethod publicMethodBody = null;
						CodeMemberMethod rawMethodBody = null;

						// If anything in this block throws, the function is not
						// added at all - neither Public nor Raw.
						bool funcAdded = true;
						// All four members are built first and added only if none throws. A
						// function that fails is left out as a whole and marked out of target,
						// along with its panel.
						try
						{
							dllImport = CreateDllImportAttribute();
							staticExtern = CreateStaticExtern(func);

							// Must run before both body builders, which check their local names
							// against this function's parameter names.
							FillParmNameDictionary(func);
							publicMethodBody = CreateMethodBodyForVppFunction(func, isRequiredFunction);

							int numberOfRefStringParms;
							rawMethodBody = CreateRawMethodBodyForVppFunction(func, isRequiredFunction, out numberOfRefStringParms);
						} 
						catch 
						{
							funcAdded = false;
							func.IncludeInTarget = false;
							if (null != func.FpPanel)
								func.FpPanel.IncludeInTarget = false;
						}

						if(funcAdded)
						{
							type.Members.Add(dllImport);
							type.Members.Add(staticExtern);
							type.Members.Add(publicMethodBody);
							type.Members.Add(rawMethodBody);
						}
					}
				}
			}
		}

		/// <summary>
		/// Collects one help string per driver parameter from the panel control at position i+1,
		/// adds the StringBuilder note where it applies, and hands everything to
		/// AddFuncDescriptionToComments.
		/// </summary>
		virtual protected internal void CodeGenAddParameterComments(bool isRequiredFunction, ref CodeMemberMethod method, VppFunction vppFunc)
		{
			string fpFuncHelp = vppFunc.FpPanel.HelpText;

			ArrayList vppParms = vppFunc.VppParameters;
			int numParms = vppParms.Count;
			string[] helpStrings = new string[numParms];
			string[] parmNames = new string[numParms];

			for (int i = 0; i < numParms; i++)
			{
				// Panel controls are numbered from 1, so parameter i uses control i+1, including
				// the session parameter at index 0, which the comments later skip.
				VppFpControl control = VppFpParser.ControlForParameterNumber((i+1), vppFunc.FpPanel);
				string fpHelp = control.HelpText;
				helpStrings[i] = fpHelp;
				VppParameter curParm = (VppParameter) vppParms[i];
				parmNames[i] = curParm.TranslatedName;

				// Parameters that become StringBuilders get extra help text.
				bool translatesIntoStringBuilder = WillTranslateToStringBuilderType(isRequiredFunction, curParm);

				if (translatesIntoStringBuilder)
				{
					string belongsWithStrOrStrBuilderTypeHelpStr = m_rm.GetString("Parameter_ExtraInfo_StringBuilder");
					// The note is appended to the panel help; a null help text becomes just the
					// note.
					helpStrings[i] += belongsWithStrOrStrBuilderTypeHelpStr;
				}
			}

			AddFuncDescriptionToComments(vppFunc, isRequiredFunction, fpFuncHelp, helpStrings, parmNames, method.Comments, m_generateXmlDocComments);
		}

		/// <summary>
		/// True only for ref string parameters of non-required functions, which are the ones whose
		/// public and Raw signatures use StringBuilder.
		/// </summary>
		private bool WillTranslateToStringBuilderType(bool isRequiredFunction, VppParameter vppParm)
		{
			VppParameterType parmType = vppParm.TranslatedType;

			// Find out if the .NET type is a string
			CodeTypeReference ctRef = VppParameter.CodeTypeReferenceForVppParameterType(parmType);			

			// And if the field direction is in or out
			FieldDirection fieldDir = VppParameter.FieldDirectionForVppParameterType(parmType);						

			// Ref-strings of non-required functions are changed to StringBuilder
			if (!isRequiredFunction && fieldDir == FieldDirection.Ref && ctRef.BaseType == typeof(string).ToString())
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		virtual protected internal void CodeGenAddParameterToMethod(ref CodeMemberMethod method, int ndx, VppParameter vppParm, bool isRequiredFunction, bool doSelfTestInt32Kludge)
		{
			CodeParameterDeclarationExpression codeParm = null;
			codeParm = new CodeParameterDeclarationExpression();
			codeParm.Name = vppParm.TranslatedName;

			VppParameterType parmType = vppParm.TranslatedType;
			CodeTypeReference thePublicMethodCTRef = VppParameter.CodeTypeReferenceForVppParameterType(parmType);			
			FieldDirection parmFieldDir = VppParameter.FieldDirectionForVppParameterType(parmType);

			// Outstanding issue - SelfTest's "Integer *"
			if (ndx == 1 && doSelfTestInt32Kludge != false)
			{
				// Public parameter stays 16 bit; the raw function is called with a temporary int.
				codeParm.Type = VppParameter.CodeTypeReferenceForVppParameterType(VppParameterType.ViPInt16);
			}
			else if (WillTranslateToStringBuilderType(isRequiredFunction, vppParm))
			{
				// Replace string parameters with StringBuilders.
				parmFieldDir = FieldDirection.In;
				// The StringBuilder goes in by value; the driver writes into its buffer.
				codeParm.Type = new CodeTypeReference("StringBuilder");
			}
			else
			{
				// Enum names local to driver...
				if (vppParm.IsEnum)
				{
					// Use different .NET enum (mapped) type name
					string realEnumType = vppParm.PublicEnum.Name; 
					// Uses the public enum's name, which CodeGenAddEnums declares as a type nested
					// in the wrapper class.
					CodeTypeReference enumCtRef = new CodeTypeReference(realEnumType);
					codeParm.Type = enumCtRef;
				}
				else
				{
					// Default
					codeParm.Type = thePublicMethodCTRef;
				}
			}
			
			// The direction comes from the parameter type, except that StringBuilders are forced
			// to In.
			codeParm.Direction = parmFieldDir;
			method.Parameters.Add(codeParm);
		}

		virtual protected internal void CodeGenAddDisposeCheck(ref CodeMemberMethod method)
		{
			// First, we add a check for the session
			method.Statements.Add(new CodeCommentStatement("Verify I have not been Close()'d or Dispose()'d", false));

			CodeMethodInvokeExpression verifyState = new CodeMethodInvokeExpression();
			// Called only for functions that take a session, so static functions never check
			// object state.
			verifyState.Method = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "VerifyObjectState");
			method.Statements.Add(verifyState);
		}

		/// <summary>
		/// Rebuilt for each function. StringDictionary keys ignore case, so parameter names
		/// differing only in case count as duplicates, and Add then throws ArgumentException, which
		/// CodeGenAddMemberFunctions catches by leaving the function out.
		/// </summary>
		protected internal void FillParmNameDictionary(VppFunction vppFunc)
		{
			m_parmNameDict  = new StringDictionary();
			ArrayList vppParms = vppFunc.VppParameters;
			int numParms = vppParms.Count;
			for (int i = 0; i < numParms; i++)
			{
				VppParameter parm = (VppParameter) vppParms[i];
				string parmName = parm.TranslatedName;
				m_parmNameDict.Add(parmName, "");		// no value here
			}
		}

		/// <summary>
		/// Renames only when the dictionary already holds the name; with a null dictionary the name
		/// comes back unchanged.
		/// </summary>
		protected internal string MakeUniqueParmName(string parmName)
		{
			if (m_parmNameDict != null && m_parmNameDict.ContainsKey(parmName))
			{
				parmName = CodeDomUtils.CreateUniqueIdentifier(parmName, m_parmNameDict);
			}

			return parmName;
		}

		// Small KLUDGE for SelfTest, of all things
		virtual protected internal void CodeGenKludgeSelfTest1(ref CodeMemberMethod method, bool doSelfTestInt32Kludge, string selfTestKludgeParmName)
		{
			// Emits "int <name> = 0" before the raw call, to receive the driver's 32-bit self-test
			// result.
			if (doSelfTestInt32Kludge)
			{
				method.Statements.Add(new CodeCommentStatement("Vxipnp driver takes an int, not a short as specified.", false));
				method.Statements.Add(new CodeCommentStatement("The driver is illegal, but so many drivers do this", false));
				method.Statements.Add(new CodeCommentStatement("that we will attempt to handle it.", false));
				// Create temporary int for the driver's result...
				CodeVariableDeclarationStatement newInt =
					new CodeVariableDeclarationStatement(typeof(int), selfTestKludgeParmName, new CodePrimitiveExpression(0));
				method.Statements.Add(newInt);
			}
		}

		virtual protected internal void CodeGenKludgeSelfTest2(ref CodeMemberMethod method, bool doSelfTestInt32Kludge, string selfTestKludgeParmName, VppFunction vppFunc)
		{
			// After the call the int is copied into the public short parameter with
			// Convert.ToInt16, which throws OverflowException for values outside -32768 to 32767.
			if (doSelfTestInt32Kludge)
			{
				method.Statements.Add(new CodeCommentStatement("Convert will throw System.OverflowException if the short", false));
				method.Statements.Add(new CodeCommentStatement("value does not fit in a int.", false));

				ArrayList vppParms = vppFunc.VppParameters;
				// The second driver parameter is the self-test result; VerifyVppFunc's count check
				// ensures there are exactly three parameters.
				VppParameter parm2 = (VppParameter) vppParms[1];

				CodeMethodInvokeExpression convertInt16 = new CodeMethodInvokeExpression();
				convertInt16.Method = new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("Convert"), "ToInt16"); 
				convertInt16.Parameters.Add(new CodeVariableReferenceExpression(selfTestKludgeParmName));
				
				CodeAssignStatement assignToShort = new CodeAssignStatement(new CodeVariableReferenceExpression(parm2.TranslatedName), convertInt16);
				method.Statements.Add(assignToShort);
			}
		}

		/// <summary>
		/// Entries in VppEnums that are not VppEnum are skipped.
		/// </summary>
		virtual protected internal void CodeGenAddEnums(ref CodeTypeDeclaration wrapperClass)
		{
			// Create driver-specific enums first:
			foreach(object o in m_vppLibrary.VppEnums)  
			{
				if (o is VppEnum)
				{
					VppEnum vppEnum = (VppEnum) o;
					this.CodeGenCreateEnumeration(ref wrapperClass, vppEnum);
				}
			}
		}

		virtual protected internal void CodeGenCreateEnumeration(ref CodeTypeDeclaration wrapperClass, VppEnum enumeration)
		{
			// Stuff to write out...
			string[] labels = enumeration.Labels;
			string[] values = enumeration.Values;
			string name = enumeration.Name;
			string helpStr = enumeration.TypeHelp;
			string[] origLabels = enumeration.OriginalLabels;
			bool enumerationValuesMapped = enumeration.MapValues;

			// The MapValues flag decides whether public values are indexes or the driver's own
			// values.
			CodeGenEmitEnum(ref wrapperClass, name, labels, values, origLabels, helpStr, enumerationValuesMapped);
		}

		/// <summary>
		/// For mapped enumerations each member's value is its index (0, 1, 2 and so on); otherwise
		/// it is parsed from the driver's values, so values {"1", "0"} give On = 1 and Off = 0.
		/// int.Parse throws on a value that is not an integer.
		/// </summary>
		virtual protected internal void CodeGenEmitEnum(ref CodeTypeDeclaration wrapperClass, string enumName, string[] labels, 
			string[] values, string[] origLabels, string comment, bool isClassEnumeration)
		{
			// Make it public, structless, and int 
			CodeTypeDeclaration codeEnum = new CodeTypeDeclaration(enumName);
			codeEnum.TypeAttributes = TypeAttributes.Public;		
			codeEnum.IsEnum = true;

			// Comment...
			string[] nullStrings = new string[]{};
			// Enum summaries are always XML-style and carry no param blocks.
			AddFuncDescriptionToComments(null, false, comment, nullStrings, nullStrings, codeEnum.Comments, true);

			for (int i = 0; i < labels.Length; i++)
			{
				// Write out enum
				CodeMemberField newLabel = new CodeMemberField();
				newLabel.Name = labels[i];
				CodePrimitiveExpression code2 = new CodePrimitiveExpression();
				int value;
				if (isClassEnumeration)
					value = i;
				else
					value = int.Parse(values[i]);
				code2.Value = value;
				newLabel.InitExpression = code2;

				// Need XML checking because some manufacturers are sloppy with their .fp files
				string fixedUpWithXmlSpecialChars = FixXmlSpecialChars(origLabels[i], true);
				newLabel.Comments.Add(new CodeCommentStatement("<summary>" + fixedUpWithXmlSpecialChars+ "</summary>", true));

				codeEnum.Members.Add(newLabel);
			}

			wrapperClass.Members.Add(codeEnum);
		}

		virtual protected internal CodeTypeDeclaration CodeGenCreateClass(string className, System.Type baseType)
		{
			CodeTypeDeclaration type = CodeGenCreateClass(className, baseType.ToString());
			return type;
		}

		virtual protected internal CodeTypeDeclaration CodeGenCreateClass(string className, string baseName)
		{
			CodeTypeDeclaration type = new CodeTypeDeclaration(className);
			type.IsClass = true;
	
			// A null or empty base name gives a class with no base type.
			if (null != baseName && baseName.Length > 0)
				type.BaseTypes.Add(baseName);

			type.Attributes = MemberAttributes.Public | MemberAttributes.Final;

			return type;
		}

		/// <summary>
		/// For Enums...if the vpp driver specified values which differ from the
		/// public enum's values, this function emits code that maps them.
		/// </summary>
		/// <param name="cm"></param>
		/// <param name="func"></param>
		protected internal void CodeGenAddEnumMapping(ref CodeMemberMethod cm, VppFunction func)
		{
			// Runs before the raw call is built in CreateMethodBodyForVppFunction, which depends
			// on the RawParmName set here.
			ArrayList parms = func.VppParameters;
			
			for (int i  = 0; i < func.NumParameters; i++)
			{
				VppParameter parm = (VppParameter) parms[i];

				// For each mapped enum parameter i, it declares parm<i> of the driver type and
				// parm<i>Map holding the driver's values, then assigns parm<i> =
				// parm<i>Map[(int)publicArg]. With values {"1", "0"}, a public argument at index 1
				// yields parm<i> = 0.
				if (parm.IsEnum && parm.PublicEnum.MapValues)
				{
					// Values needing remapping: 
					VppParameterType enumType = parm.PublicEnum.EnumType;
					int numLabels = parm.PublicEnum.Labels.Length;
					string[] values = parm.PublicEnum.Values; 

					// For each value of the enum type, we need a cs function
					// which takes a .NET Type, driver enum parameter type, and
					// assigns the right value to the driver enum parameter type.
					CodeTypeReference ctRef = VppParameter.CodeTypeReferenceForVppParameterType(enumType);
					CodeTypeReference ctRefArray = new CodeTypeReference(ctRef, 1);
					string parmName = "parm" + i; // default
					// The raw name is stored on the parameter so the public method passes parm<i>
					// instead of the public argument.
					parm.RawParmName = parmName;

					// Dim parm0 as Short
					CodeVariableDeclarationStatement mapDecl = new CodeVariableDeclarationStatement(ctRef, parmName);
					cm.Statements.Add(new CodeCommentStatement ("Temporary variable declaration for translating enumeration " + parm.PublicEnum.Name));
					cm.Statements.Add(mapDecl);
					cm.Statements.Add(new CodeCommentStatement ("The actual values required by the driver function"));
					
					// Dim parm0Map () As Short = { VI_ON, VI_OFF};
					string newName = parmName + "Map"; 
					CodePrimitiveExpression[] valueList = new CodePrimitiveExpression[numLabels];
					for (int j = 0; j < numLabels; j++)
					{
						CodePrimitiveExpression newValue;

						// Literal types follow the enum's driver type: strings stay as text, 16-
						// and 32-bit integers are parsed as Int32, and reals as Double using the
						// current culture.
						switch(enumType)
						{
							case VppParameterType.ViRsrc:
							case VppParameterType.ViConstString:
								newValue = new CodePrimitiveExpression(values[j]);
								break;
							case VppParameterType.ViInt16:
							case VppParameterType.ViInt32:
								newValue = new CodePrimitiveExpression(Int32.Parse(values[j]));
								break;
							case VppParameterType.ViReal32:
							case VppParameterType.ViReal64:
								newValue = new CodePrimitiveExpression(Double.Parse(values[j]));
								break;
							default:
								newValue = new CodePrimitiveExpression(values[j]);
								break;
						}
						valueList[j] = newValue;
					}
					CodeVariableDeclarationStatement mapDeclInit = new CodeVariableDeclarationStatement(ctRefArray, newName);
					cm.Statements.Add(mapDeclInit);
					
					CodeArrayCreateExpression arrayCreate = new CodeArrayCreateExpression(ctRefArray, valueList);
					CodeAssignStatement assignValues = new CodeAssignStatement(new CodeVariableReferenceExpression(newName), arrayCreate);
					cm.Statements.Add(assignValues);

					// parm0 = parm0Map[(int) publicParm]
					cm.Statements.Add(new CodeCommentStatement ("Lookup the actual value"));
					CodeVariableReferenceExpression ve1 = new CodeVariableReferenceExpression(parmName);
					CodeVariableReferenceExpression ve2 = new CodeVariableReferenceExpression(newName);
					CodeExpression[] indices = new CodeExpression[1];

					// A public value outside 0 to numLabels-1 makes the generated lookup throw
					// IndexOutOfRangeException at run time.
					indices[0] = new CodeCastExpression(typeof(int), new CodeArgumentReferenceExpression(parm.TranslatedName));
					CodeAssignStatement assignMapped = new CodeAssignStatement(ve1, new CodeArrayIndexerExpression(ve2, indices));
					cm.Statements.Add(assignMapped);
					cm.Statements.Add(new CodeCommentStatement(""));
				}
			}
		}

		/// <summary>
		/// Text used in the generated error messages; an unknown driver type throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		static string DriverTypeString(VppLibrary aLibrary)
		{
			VppDriverType driverType = aLibrary.DriverType;

			switch(driverType)
			{
				case VppDriverType.IviC:
					return "IVI-C";
				case VppDriverType.Vxipnp:							
					return "VXIplug&play";
				default:
					throw new ArgumentOutOfRangeException("aLibrary", "Library DriverType unknown value");
			}
		}
	}
}
