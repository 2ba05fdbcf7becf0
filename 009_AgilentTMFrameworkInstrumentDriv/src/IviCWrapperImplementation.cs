using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Reflection;
using Agilent.TMFramework.InstrumentDriverInterop.Design;
using Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils;
using Agilent.TMFramework.InternalUtils.CodeGen;
using Agilent.TMFramework.InternalUtils;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design
{
	/// <summary>
	/// Wrapper implementation for IVI-C Compliant instruments.
	/// </summary>
	internal class IviCWrapperImplementation : VxipnpWrapperImplementation
	{
		private const string m_wrapperNamespace = "Agilent.TMFramework.InstrumentDriverInterop.IviCWrappers";

		/// <summary>
		/// These names are compared against translated Pascal-case function names. A match makes
		/// the generated method body required. Init, InitWithOptions and Close are in the list but
		/// are skipped before the lookup.
		/// </summary>
		private string[] m_requiredFnNames = new string[] {"ClearError",
											  "Close",
											  "Disable",
											  "ErrorMessage",
											  "ErrorQuery",
											  "GetAttributeViInt32",
											  "GetAttributeViReal64",
											  "GetAttributeViBoolean",
											  "GetAttributeViSession",
											  "GetAttributeViString",
											  "GetError",
											  "Init",
											  "InitWithOptions",
											  "InvalidateAllAttributes",
											  "LockSession",
											  "Reset",
											  "ResetWithDefaults",
											  "RevisionQuery",
											  "SelfTest",
											  "SetAttributeViInt32",
											  "SetAttributeViReal64",
											  "SetAttributeViString",
											  "SetAttributeViBoolean",
											  "SetAttributeViSession",
											  "UnlockSession"};

		/// <summary>
		/// Creates and initializes an instance of an IviCWrapperImplementation 
		/// </summary>
		/// <param name="fileNamePrefix">file name prefix</param>
		internal IviCWrapperImplementation(string fileNamePrefix):
			base(fileNamePrefix, VppDriverType.IviC, typeof(IviCWrapperImplementation))
		{
			// The namespace is set after the base constructor, so it replaces any namespace the
			// base assigned.
			m_nameSpaceName = m_wrapperNamespace;
		}
        
		/// <summary>
		/// Creates and initializes an instance of an IviCWrapperImplementation 
		/// </summary>
		/// <param name="prefix">Function prefix of driver we are going to generae a wrapper for.</param>
		/// <param name="includeFileName">Include file for driver we are generating a wrapper for.</param>
		/// <param name="fpFileName">Front Panel file of driver we are generating a wrapper for.</param>
		/// <param name="dllFileName">DLL file of driver we are generating a wrapper for.</param>
		internal IviCWrapperImplementation(string prefix, string includeFileName, string fpFileName, string dllFileName):
			base(VppDriverType.IviC, typeof(IviCWrapperImplementation), prefix, includeFileName, fpFileName, dllFileName)
		{
			m_nameSpaceName = m_wrapperNamespace;
		}

		/// <summary>
		/// Creates and initializes an instance of an IviCWrapperImplementation 
		/// </summary>
		/// <param name="prefix">Function prefix of driver we are going to generae a wrapper for.</param>
		/// <param name="includeFileName">Include file for driver we are generating a wrapper for.</param>
		/// <param name="fpFileName">Front Panel file of driver we are generating a wrapper for.</param>
		/// <param name="dllFileName">DLL file of driver we are generating a wrapper for.</param>
		/// <param name="strongNameKeyFileName">Name of the file to use to sign the wrapper assembly.</param>
		/// <param name="delaySign">Value of AssemblyDelaySignAttribute to apply to the wrapper assembly.</param>
		internal IviCWrapperImplementation(string prefix, string includeFileName, string fpFileName, string dllFileName, string keyFile, bool delaySign):
			this(prefix, includeFileName, fpFileName, dllFileName)
		{
			// An empty key file name is rejected the same way as null, with ArgumentNullException.
			if((keyFile == null) || (keyFile == String.Empty))
			{
				throw(new ArgumentNullException("keyFile"));
			}
			m_keyFileName = keyFile;
			m_delaySign = delaySign;
			// This runs after the chained constructor, which has already set the wrapper
			// namespace.
			VppLibrary.DriverType = VppDriverType.IviC;
		}

		internal IviCWrapperImplementation(object vppLib):
			base(vppLib)
		{
			m_nameSpaceName	  = m_wrapperNamespace;
			// The driver type is forced to IviC whatever type the supplied library object had.
			VppLibrary.DriverType = Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils.VppDriverType.IviC;
			// Resources are looked up against this class, not the base class.
			m_rm				  = new System.Resources.ResourceManager(typeof(IviCWrapperImplementation));
		}


        /// <summary>
		/// Returns the appropriate Type of "IviCException" for the runtime of this 
		/// implementation.
		/// </summary>
		protected override Type RuntimeExceptionType
		{
			get
			{
				// The generated constructors throw this type when init fails.
				return typeof(Agilent.TMFramework.InstrumentDriverInterop.IviCException);
			}
		}

		/// <summary>
		/// Compile whatever the implementation has in-memory into an assembly
		/// on-disk for whatever representation of the class it has.
		/// </summary>
		/// <param name="parameters">Parameters for the compilation.</param>
		/// <returns>Compiler results.</returns>
		protected internal override CompilerResults CompileAssembly(CompilerParameters parameters)
		{
			CodeNamespace code = CreateCodeNamespace();
			CodeCompileUnit unit = new CodeCompileUnit();
			unit.Namespaces.Add(code);

			// Set up the file-level custom attributes.
			// Company name.
			string companyName = "Agilent Technologies, Inc.";
			CodeAttributeDeclaration attrAssemblyCompany = new CodeAttributeDeclaration(
				"System.Reflection.AssemblyCompanyAttribute",
				new CodeAttributeArgument(new CodePrimitiveExpression(companyName)));
			unit.AssemblyCustomAttributes.Add(attrAssemblyCompany);

			// Copyright.
			// Set up the file-level custom attributes.
			object[] objs = GetType().Assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute),true);
			string copyright = String.Empty;
			foreach(object o in objs)
			{
				AssemblyCopyrightAttribute a = o as AssemblyCopyrightAttribute;
				if(a != null)
				{
					copyright = a.Copyright;
					break;
				}
			}
			if(copyright != String.Empty)
			{
				CodeAttributeDeclaration attrAssemblyTitle = new CodeAttributeDeclaration(
					"System.Reflection.AssemblyCopyrightAttribute",
					new CodeAttributeArgument(new CodePrimitiveExpression(copyright)));
				unit.AssemblyCustomAttributes.Add(attrAssemblyTitle);
			}

			// Description.
			string driverName = GetType().Name;
			// GetType().Name is the runtime class of the generator, so a subclass changes this
			// description.
			string description = "IVI-C Driver Wrapper, generated by the Agilent T&M Framework " + driverName;
			CodeAttributeDeclaration attrAssemblyDesc = new CodeAttributeDeclaration(
				"System.Reflection.AssemblyDescriptionAttribute",
				new CodeAttributeArgument(new CodePrimitiveExpression(description)));
			unit.AssemblyCustomAttributes.Add(attrAssemblyDesc);

			// Product Version.
			string productVersion = "0.0.0.0";
			Version version = this.GetType().Module.Assembly.GetName().Version;
			if(version != null)
			{
				productVersion = String.Format("{0}.{1}.0.0", version.Major.ToString(), version.Minor.ToString());
			}

			CodeAttributeDeclaration attrAssemblyProdVersion = new CodeAttributeDeclaration(
				"System.Reflection.AssemblyVersionAttribute",
				new CodeAttributeArgument(new CodePrimitiveExpression(productVersion)));
			unit.AssemblyCustomAttributes.Add(attrAssemblyProdVersion);

			// Configuration.
			string driverClass		= ClassName;
			string driverNamespace	= NameSpace;
			// Class name and namespace are joined by one space, for example "Dmm Vendor.Drivers".
			string conf = driverClass + " " + driverNamespace;

			CodeAttributeDeclaration attrAssemblyConfig = new CodeAttributeDeclaration(
				"System.Reflection.AssemblyConfigurationAttribute",
				new CodeAttributeArgument(new CodePrimitiveExpression(conf)));
			unit.AssemblyCustomAttributes.Add(attrAssemblyConfig);

			// Strong naming.
			if(m_keyFileName != null)
			{
				CodeAttributeDeclaration attrAssemblyDelaySign = new CodeAttributeDeclaration(
					"System.Reflection.AssemblyDelaySignAttribute",
					new CodeAttributeArgument(new CodePrimitiveExpression(m_delaySign)));
				unit.AssemblyCustomAttributes.Add(attrAssemblyDelaySign);

				CodeAttributeDeclaration attrAssemblyKeyFile = new CodeAttributeDeclaration(
					"System.Reflection.AssemblyKeyFileAttribute",
					new CodeAttributeArgument(new CodePrimitiveExpression(m_keyFileName)));
				unit.AssemblyCustomAttributes.Add(attrAssemblyKeyFile);
			}

			ICodeCompiler icc = m_codeDomProvider.CreateCompiler();

			return(icc.CompileAssemblyFromDom(parameters, unit));
		}

		/// <summary>
		/// Returns the [unconfigured] constructor for this IVI compliant instrument.  Does
		/// not do idquery or reset, nor does it open a session to the instrument.
		/// </summary>
		/// <returns>CodeDom object for the constructor.</returns>
		protected internal override CodeConstructor CreateDefaultConstructor()
		{
			CodeConstructor constructor		  = new CodeConstructor();
			constructor.Name				  = m_vppLibrary.TranslatedPrefix;
			constructor.Attributes			  = MemberAttributes.Public;

			//--------------------------------------------------------------------
			// Parameters.
			//--------------------------------------------------------------------
			string parmName					  = "resourceName";
			CodeParameterDeclarationExpression	parmExpr = 
				new CodeParameterDeclarationExpression(typeof(string), parmName);
			constructor.Parameters.Add(parmExpr);

			//--------------------------------------------------------------------
			// Body.
			//--------------------------------------------------------------------
			CodeVariableReferenceExpression varRef = new CodeVariableReferenceExpression(parmName);
			// ChainedConstructorArgs emits this(resourceName, true, true), which forwards to the
			// three-argument constructor. That constructor does the init call, so this body gets
			// only a comment.
			constructor.ChainedConstructorArgs.Add(varRef);
			constructor.ChainedConstructorArgs.Add(new CodePrimitiveExpression(true));
			constructor.ChainedConstructorArgs.Add(new CodePrimitiveExpression(true));

			//--------------------------------------------------------------------
			// Comments.
			//--------------------------------------------------------------------
			string comments = null;
			if(m_generateXmlDocComments) 
			{
				comments = "Creates and initializes an instance of a .NET wrapper for the \nIVI-C driver &quot;" + 
						   m_vppLibrary.BestPrefix + "&quot;.  idQuery and reset are <see langword=\"true\" />.";
			}
			else
			{
				comments = "Creates and initializes an instance of a .NET wrapper for the \nIVI-C driver \"" + 
						   m_vppLibrary.BestPrefix + "\".  idQuery and reset are <see langword=\"true\" />.";
			}
			// The summary is escaped to match the doc mode, and the parameter comment below is
			// added with the same mode.
			CodeDomUtils.AddSummaryComments(comments, constructor.Comments, m_generateXmlDocComments);
			comments = "VISA-style address to the instrument.";
			CodeDomUtils.AddParamComments(parmName, comments, constructor.Comments, m_generateXmlDocComments);

			// Statements.
			constructor.Statements.Add(new CodeCommentStatement("Other constructor does all the work"));

			return(constructor);
		}
		
		/// <summary>
		/// Returns a CodeDom object for the constructor that initializes the instrument
		/// and optionally does query and reset.
		/// </summary>
		/// <param name="initFunc">Calls IVI-C init().</param>
		/// <returns>CodeDom object.</returns>
		protected internal override CodeConstructor CreateConstructor2(VppFunction initFunc)
		{
			CodeConstructor constructor		= new CodeConstructor();
			constructor.Name				= m_vppLibrary.TranslatedPrefix;
			constructor.Attributes			= MemberAttributes.Public;

			//--------------------------------------------------------------------
			// Parameters.
			//--------------------------------------------------------------------
			string parmName					= "resourceName";
			CodeParameterDeclarationExpression	parmExpr = 
				new CodeParameterDeclarationExpression(typeof(string), parmName);
			constructor.Parameters.Add(parmExpr);
			string parmName2				= "idQuery";
			parmExpr			= new CodeParameterDeclarationExpression(typeof(bool), parmName2);
			constructor.Parameters.Add(parmExpr);
			string parmName3				= "reset";
			parmExpr			= new CodeParameterDeclarationExpression(typeof(bool), parmName3);
			constructor.Parameters.Add(parmExpr);

			// Call the other constructor.
			CodeVariableReferenceExpression varRefParmName = new CodeVariableReferenceExpression(parmName);
			constructor.BaseConstructorArgs.Add(varRefParmName);
			varRefParmName = new CodeVariableReferenceExpression(parmName2);
			constructor.BaseConstructorArgs.Add(varRefParmName);
			varRefParmName = new CodeVariableReferenceExpression(parmName3);
			constructor.BaseConstructorArgs.Add(varRefParmName);

			//--------------------------------------------------------------------
			// Comments.
			//--------------------------------------------------------------------
			string comments = null;
			if(m_generateXmlDocComments) 
			{
				comments = "Creates and initializes an instance of a .NET wrapper for the \nIVI-C driver &quot;" + 
						   m_vppLibrary.BestPrefix + "&quot;.";
			}
			else
			{
				comments = "Creates and initializes an instance of a .NET wrapper for the \nIVI-C \"" + 
						   m_vppLibrary.BestPrefix + "\".";
			}
			CodeDomUtils.AddSummaryComments(comments, constructor.Comments, m_generateXmlDocComments);
			comments = "VISA-style address to the instrument.";
			CodeDomUtils.AddParamComments(parmName, comments, constructor.Comments, m_generateXmlDocComments);
			comments = "Perform In-System Verification - verify the identity of the \ninstrument.  If <see langword=\"true\" /> perform verification.";
			CodeDomUtils.AddParamComments(parmName2, comments, constructor.Comments, m_generateXmlDocComments);
			comments = "Perform Reset Operation - place the instrument in a pre-defined\nreset state, identical to the state resulting from the \nReset() method.  If <see langword=\"true\" /> perform reset.";
			CodeDomUtils.AddParamComments(parmName3, comments, constructor.Comments, m_generateXmlDocComments);

			// Mark us not-disposed.
			CodeFieldReferenceExpression fieldExpr			   = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "m_disposed");
			CodeAssignStatement assignStatement				   = new CodeAssignStatement(fieldExpr, new CodePrimitiveExpression(false));
			constructor.Statements.Add(assignStatement);

			CodePropertyReferenceExpression varExprNullRef	= new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("VisaConstants"),"Null");
			string varNameRef								= "viSessionHandle";
			// The handle starts as VisaConstants.Null and is passed by ref, so init must write it
			// for the session to be valid.
			CodeVariableDeclarationStatement varStmt		= new CodeVariableDeclarationStatement(typeof(int),varNameRef, varExprNullRef);
			constructor.Statements.Add(varStmt);
			

			// Statements.
			constructor.Statements.Add(new CodeCommentStatement("Call the driver's init() function."));
			string comments2 = "If the function is not in the DLL, it throws";
			string comments3 = "System.EntryPointNotFoundException.";
			constructor.Statements.Add(new CodeCommentStatement(comments2));
			constructor.Statements.Add(new CodeCommentStatement(comments3));
			CodeMethodInvokeExpression invokeExpr			= new CodeMethodInvokeExpression();
			invokeExpr.Method							   = new CodeMethodReferenceExpression(null, initFunc.OriginalFunctionName);
			// The call reads the ResourceName, IdQueryOnInit and ResetOnInit members, not the
			// constructor parameters, so the base constructor that receives those parameters must
			// set them first.
			invokeExpr.Parameters.Add(new CodeVariableReferenceExpression("ResourceName"));
			invokeExpr.Parameters.Add(new CodeCastExpression(typeof(bool), new CodeVariableReferenceExpression("IdQueryOnInit")));
			invokeExpr.Parameters.Add(new CodeCastExpression(typeof(bool), new CodeVariableReferenceExpression("ResetOnInit")));
			CodeDirectionExpression outParm				    = new CodeDirectionExpression(FieldDirection.Ref, new CodeVariableReferenceExpression(varNameRef));
			invokeExpr.Parameters.Add(outParm);

			varNameRef										= "status";
			CodeVariableDeclarationStatement varStmt2		= new CodeVariableDeclarationStatement(typeof(int), varNameRef, invokeExpr);
			constructor.Statements.Add(varStmt2);

			invokeExpr										= new CodeMethodInvokeExpression();
			// The handle is stored before the status is checked, so it is recorded even when init
			// fails and the exception is thrown.
			invokeExpr.Method							    = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "SetViSessionHandle");
			invokeExpr.Parameters.Add(new CodeVariableReferenceExpression("viSessionHandle"));
			constructor.Statements.Add(invokeExpr);

			invokeExpr										= new CodeMethodInvokeExpression();
			invokeExpr.Method							    = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "SetLastStatusCode");
			invokeExpr.Parameters.Add(new CodeVariableReferenceExpression(varNameRef));
			constructor.Statements.Add(invokeExpr);

			// The test reads base.LastStatusCode rather than the local status, so
			// SetLastStatusCode must run before this check.
			CodeConditionStatement ifStmt					= new CodeConditionStatement();
			constructor.Statements.Add(ifStmt);
			invokeExpr										= new CodeMethodInvokeExpression();
			invokeExpr.Method								= new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("VisaUtil"),"Failed");
			invokeExpr.Parameters.Add(new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "LastStatusCode"));
			ifStmt.Condition								= invokeExpr;

			varNameRef										= "formatted";
			varStmt											= new CodeVariableDeclarationStatement(typeof(string), varNameRef);
			ifStmt.TrueStatements.Add(varStmt);

			invokeExpr										= new CodeMethodInvokeExpression();
			invokeExpr.Method							    = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "GenerateErrorMessage");
			CodeAssignStatement assignStmt					= new CodeAssignStatement(new CodeVariableReferenceExpression(varNameRef), invokeExpr);
			ifStmt.TrueStatements.Add(assignStmt);

			// The runtime exception is built from the formatted message and LastStatusCode, so
			// RuntimeExceptionType must have a constructor taking those two arguments.
			CodeThrowExceptionStatement throwStmt			= new CodeThrowExceptionStatement();
			CodeObjectCreateExpression objCreateExpr		= new CodeObjectCreateExpression();
			objCreateExpr.CreateType						= new CodeTypeReference(RuntimeExceptionType);
			objCreateExpr.Parameters.Add(new CodeVariableReferenceExpression(varNameRef));
			objCreateExpr.Parameters.Add(new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "LastStatusCode"));
			throwStmt.ToThrow								= objCreateExpr;
			ifStmt.TrueStatements.Add(throwStmt);

			// Only failure codes throw; a warning status lets construction finish, and the caller
			// sees it only through LastStatusCode.
			constructor.Statements.Add(new CodeCommentStatement("Else it was a Warning.  Onus is on User to check"));
			constructor.Statements.Add(new CodeCommentStatement("LastStatusCode for warnings."));

			return(constructor);
		}

		/// <summary>
		/// Returns a CodeDom object for the constructor that initializes the instrument
		/// and optionally does query, reset, and accepts an option_string
		/// <param name="optionStr">See option_string in the IVI-C init_with_options spec</param>
		/// <param name="idQuery">See id_query in the IVI-C init_with_options spec</param>
		/// <param name="reset">See reset in the IVI-C init_with_options spec</param>
		/// </summary>
		/// <param name="initFunc">Calls IVI-C init_with_options().</param>
		/// <returns>CodeDom object.</returns>
		protected internal virtual CodeConstructor CreateConstructor3(VppFunction initFunc)
		{
			CodeConstructor constructor		= new CodeConstructor();
			constructor.Name				= m_vppLibrary.TranslatedPrefix;
			constructor.Attributes			= MemberAttributes.Public;

			//--------------------------------------------------------------------
			// Parameters.
			//--------------------------------------------------------------------
			string parmName					= "resourceName";
			CodeParameterDeclarationExpression	parmExpr = 
				new CodeParameterDeclarationExpression(typeof(string), parmName);
			constructor.Parameters.Add(parmExpr);
			string parmName2				= "idQuery";
			parmExpr			= new CodeParameterDeclarationExpression(typeof(bool), parmName2);
			constructor.Parameters.Add(parmExpr);
			string parmName3				= "reset";
			parmExpr			= new CodeParameterDeclarationExpression(typeof(bool), parmName3);
			constructor.Parameters.Add(parmExpr);
			string parmName4				= "optionString";
			parmExpr			= new CodeParameterDeclarationExpression(typeof(string), parmName4);
			constructor.Parameters.Add(parmExpr);

			// Call the other constructor.
			CodeVariableReferenceExpression varRefParmName = new CodeVariableReferenceExpression(parmName);
			constructor.BaseConstructorArgs.Add(varRefParmName);
			varRefParmName = new CodeVariableReferenceExpression(parmName2);
			constructor.BaseConstructorArgs.Add(varRefParmName);
			varRefParmName = new CodeVariableReferenceExpression(parmName3);
			constructor.BaseConstructorArgs.Add(varRefParmName);
			varRefParmName = new CodeVariableReferenceExpression(parmName4);
			constructor.BaseConstructorArgs.Add(varRefParmName);

			//--------------------------------------------------------------------
			// Comments.
			//--------------------------------------------------------------------
			string comments = null;
			if(m_generateXmlDocComments) 
			{
				comments = "Creates and initializes an instance of a .NET wrapper for the \nIVI-C driver &quot;" + 
						   m_vppLibrary.BestPrefix + "&quot;.";
			}
			else
			{
				comments = "Creates and initializes an instance of a .NET wrapper for the \nIVI-C \"" + 
						   m_vppLibrary.BestPrefix + "\".";
			}
			CodeDomUtils.AddSummaryComments(comments, constructor.Comments, m_generateXmlDocComments);
			comments = "VISA-style address to the instrument.";
			CodeDomUtils.AddParamComments(parmName, comments, constructor.Comments, m_generateXmlDocComments);
			comments = "Perform In-System Verification - verify the identity of the \ninstrument.  If <see langword=\"true\" /> perform verification.";
			CodeDomUtils.AddParamComments(parmName2, comments, constructor.Comments, m_generateXmlDocComments);
			comments = "Perform Reset Operation - place the instrument in a pre-defined\nreset state, identical to the state resulting from the \nReset() method.  If <see langword=\"true\" /> perform reset.";
			CodeDomUtils.AddParamComments(parmName3, comments, constructor.Comments, m_generateXmlDocComments);
			// The DriverSetup rule in this text is documentation only; the wrapper passes
			// OptionString to the driver unchanged.
			comments = "A string that allows the user to specify the initial\nvalue of certain attributes. The option string is composed of one or more \nsettings of the form name=value. The options that are settable in this string are: \nRangeCheck, QueryInstrStatus, Cache, Simulate, RecordCoercions, InterchangeCheck, and DriverSetup. \nThe DriverSetup options, if used, must be the last setting in the option string.";
			CodeDomUtils.AddParamComments(parmName4, comments, constructor.Comments, m_generateXmlDocComments);

			// Mark us not-disposed.
			CodeFieldReferenceExpression fieldExpr			   = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "m_disposed");
			CodeAssignStatement assignStatement				   = new CodeAssignStatement(fieldExpr, new CodePrimitiveExpression(false));
			constructor.Statements.Add(assignStatement);

			CodePropertyReferenceExpression varExprNullRef	= new CodePropertyReferenceExpression(new CodeVariableReferenceExpression("VisaConstants"),"Null");
			string varNameRef								= "viSessionHandle";
			CodeVariableDeclarationStatement varStmt		= new CodeVariableDeclarationStatement(typeof(int),varNameRef, varExprNullRef);
			constructor.Statements.Add(varStmt);

			// Statements.
			constructor.Statements.Add(new CodeCommentStatement("Call driver's InitWithOptions() function."));
			string comments2 = "If the function is not in the DLL, it throws";
			string comments3 = "System.EntryPointNotFoundException";
			constructor.Statements.Add(new CodeCommentStatement(comments2));
			constructor.Statements.Add(new CodeCommentStatement(comments3));
			CodeMethodInvokeExpression invokeExpr			= new CodeMethodInvokeExpression();
			invokeExpr.Method							   = new CodeMethodReferenceExpression(null, initFunc.OriginalFunctionName);
			// The same rules apply as in CreateConstructor2: the members come from the base
			// constructor, and the handle is stored before the status check. Here IdQueryOnInit
			// and ResetOnInit are passed without a cast.
			invokeExpr.Parameters.Add(new CodeVariableReferenceExpression("ResourceName"));
			invokeExpr.Parameters.Add(new CodeVariableReferenceExpression("IdQueryOnInit"));
			invokeExpr.Parameters.Add(new CodeVariableReferenceExpression("ResetOnInit"));
			invokeExpr.Parameters.Add(new CodeVariableReferenceExpression("OptionString"));
			CodeDirectionExpression outParm				    = new CodeDirectionExpression(FieldDirection.Ref, new CodeVariableReferenceExpression(varNameRef));
			invokeExpr.Parameters.Add(outParm);

			varNameRef										= "status";
			CodeVariableDeclarationStatement varStmt2		= new CodeVariableDeclarationStatement(typeof(int), varNameRef, invokeExpr);
			constructor.Statements.Add(varStmt2);

			invokeExpr										= new CodeMethodInvokeExpression();
			invokeExpr.Method							    = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "SetViSessionHandle");
			invokeExpr.Parameters.Add(new CodeVariableReferenceExpression("viSessionHandle"));
			constructor.Statements.Add(invokeExpr);

			invokeExpr										= new CodeMethodInvokeExpression();
			invokeExpr.Method							    = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "SetLastStatusCode");
			invokeExpr.Parameters.Add(new CodeVariableReferenceExpression(varNameRef));
			constructor.Statements.Add(invokeExpr);

			CodeConditionStatement ifStmt					= new CodeConditionStatement();
			constructor.Statements.Add(ifStmt);
			invokeExpr										= new CodeMethodInvokeExpression();
			invokeExpr.Method								= new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("VisaUtil"),"Failed");
			invokeExpr.Parameters.Add(new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "LastStatusCode"));
			ifStmt.Condition								= invokeExpr;

			varNameRef										= "formatted";
			varStmt											= new CodeVariableDeclarationStatement(typeof(string), varNameRef);
			ifStmt.TrueStatements.Add(varStmt);

			invokeExpr										= new CodeMethodInvokeExpression();
			invokeExpr.Method							    = new CodeMethodReferenceExpression(new CodeBaseReferenceExpression(), "GenerateErrorMessage");
			CodeAssignStatement assignStmt					= new CodeAssignStatement(new CodeVariableReferenceExpression(varNameRef), invokeExpr);
			ifStmt.TrueStatements.Add(assignStmt);

			CodeThrowExceptionStatement throwStmt			= new CodeThrowExceptionStatement();
			CodeObjectCreateExpression objCreateExpr		= new CodeObjectCreateExpression();
			objCreateExpr.CreateType						= new CodeTypeReference(RuntimeExceptionType);
			objCreateExpr.Parameters.Add(new CodeVariableReferenceExpression(varNameRef));
			objCreateExpr.Parameters.Add(new CodePropertyReferenceExpression(new CodeBaseReferenceExpression(), "LastStatusCode"));
			throwStmt.ToThrow								= objCreateExpr;
			ifStmt.TrueStatements.Add(throwStmt);

			constructor.Statements.Add(new CodeCommentStatement("Else it was a Warning.  Onus is on User to check"));
			constructor.Statements.Add(new CodeCommentStatement("LastStatusCode for warnings."));

			return(constructor);
		}
		
		/// <summary>
		/// Translate commonly used terminology to standard .NET usage.  Used internally
		/// by the wrapper code generator.
		/// </summary>
		/// <param name="resultsLog">The logging interface for the build.</param>
		/// <remarks>
		/// <br>This method performs two altering sets of translations as well as
		/// generating some information that is not part of the standard .NET.  The
		/// translations are as follows:</br>
		/// <list type="bullet">
		/// <item><description>Function names are translated from the original "CamelCase" to Pascal Case (defined by .NET).</description></item>
		/// <item><description>Parameter names are translated from the original "alllowercase" style to camelCase (defined by .NET).</description></item>
		/// </list>
		/// <br>The following information is also generated that is not standard:</br>
		/// <list type="bullet">
		/// <item><description>The prefix of the driver is stored as a TranslatedPrefix.</description></item>
		/// <item><description>The prefix of the driver is stored as a BestChoicePrefix.</description></item>
		/// <item><description>Function names are stored as a TranslatedName</description></item>
		/// <item><description>Parameter names are stored as a TranslatedName</description></item>
		/// </list>
		/// </remarks>
		protected internal override void TranslateVppFunctionParameterInfo(TextWriter resultsLog)
		{
			// Order matters: the prefix is translated first, the IVI-C requirements are checked
			// before names change, and conflicts are resolved only after both function and
			// parameter names are in .NET form. Exclusions are synchronised last.
			VppTranslator.TranslatePrefixToDotNet(VppLibrary, resultsLog);
			VppTranslator.VerifyIviCRequirements(m_vppLibrary, resultsLog, false);
			VppTranslator.TranslateFunctionNameToDotNet(m_vppLibrary, resultsLog);
			VppTranslator.TranslateParameterNamesToDotNet(m_vppLibrary, resultsLog);
			VppTranslator.ResolveIdentifierConflicts(m_vppLibrary, resultsLog);
			SynchronizeExclusions();
		}

		/// <summary>
		/// Verify all required functions have the correct parameters.
		/// </summary>
		/// <param name="transResultsLog">Results from the last function parameter translation.</param>
		/// <exception cref="Exception">One of the required functions is missing or has incorrect parameters. See inner exception for details.</exception>
		protected internal override void VerifyRequiredFunctionSignatures(TextWriter transResultsLog)
		{
			try
			{
				// Base checks run first; an exception from them propagates, and none of the
				// IVI-specific checks below run.
				base.VerifyRequiredFunctionSignatures(transResultsLog);
			}
			catch(Exception e)
			{
				throw(e);
			}

			// Each check below returns at once when the function is absent, so a missing inherent
			// function passes here and only a present one with the wrong parameter types is
			// reported.
			VppFunction vppFunc;
			vppFunc = m_vppLibrary.ClearErrorFunction;
			VerifyInherentIviFnClearError(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.ClearInterchangeWarningsFunction;
			VerifyInherentIviFnClearInterchangeWarnings(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.DisableFunction;
			VerifyInherentIviFnDisable(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.GetAttributeViBooleanFunction;
			VerifyInherentIviFnGetAttrViBoolean(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.GetAttributeViInt32Function;
			VerifyInherentIviFnGetAttrViInt32(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.GetAttributeViReal64Function;
			VerifyInherentIviFnGetAttrViReal64(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.GetAttributeViSessionFunction;
			VerifyInherentIviFnGetAttrViSession(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.GetAttributeViStringFunction;
			VerifyInherentIviFnGetAttrViString(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.GetErrorFunction;
			VerifyInherentIviFnGetError(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.GetNextCoercionRecordFunction;
			VerifyInherentIviFnGetNextCorecionRecord(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.GetNextInterchangeWarningFunction;
			VerifyInherentIviFnGetNextInterchangeWarning(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.GetSpecificDriverCHandleFunction;
			VerifyInherentIviFnGetSpecificDriverCHandle(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.GetSpecificDriverIUnknownPtrFunction;
			VerifyInherentIviFnGetSpecificDriverIUnknownPtr(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.InvalidateAllAttributesFunction;
			VerifyInherentIviFnInvalidateAllAttributes(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.LockSessionFunction;
			VerifyInherentIviFnLockSession(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.ResetInterchangeCheckFunction;
			VerifyInherentIviFnResetInterchangeCheck(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.ResetWithDefaultsFunction;
			VerifyInherentIviFnResetWithDefaults(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.SetAttributeViBooleanFunction;
			VerifyInherentIviFnSetAttrViBoolean(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.SetAttributeViInt32Function;
			VerifyInherentIviFnSetAttrViInt32(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.SetAttributeViReal64Function;
			VerifyInherentIviFnSetAttrViReal64(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.SetAttributeViSessionFunction;
			VerifyInherentIviFnSetAttrViSession(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.SetAttributeViStringFunction;
			VerifyInherentIviFnSetAttrViString(vppFunc, transResultsLog);
			vppFunc = m_vppLibrary.UnlockSessionFunction;
			VerifyInherentIviUnlockSession(vppFunc, transResultsLog);
		}

		/// <summary>
		/// Sets the names of the DLL and XML files that are generated.  Uses the name
		/// of the InstallDir to determine the name of the DLL and XML file names,
		/// based on the prefix of the driver. Path information will also be included.
		/// This is typically overridden by C# or VB.NET implementations.
		/// </summary>
		/// <remarks>
		/// <br>This method must be called after 
		/// TranslateVppFunctionParameterInfo().  The default naming convention up to
		/// and including version 1.0 was to name IVI-C wrappers with a "Native"
		/// suffix.  Starting with version 1.1 of T&M Tools, this has been disabled.
		/// The idea is that for instrument supporting IVI-C and IVI-COM or
		/// IVI-DOTNET, this will allow you to always write code against the
		/// IVI-C.NET wrapper in your SCPI instrument driver.  In this case T&M Tools
		/// will wrap the IVI-C.NET wrapper with an implementation layer that
		/// implements the IVI-COM or IVI-DOTNET interface.  This will allow you
		/// to more easily reuse code in the future if users decide to use or request
		/// a different communication interface.</br>
		/// </remarks>
		protected internal override void SetTargetFileNames()
		{
			string installDirPath   = IviCWrapperUtils.UserCreatedWrapperInstallDir;

			// Get the wrapper name suffix
			string wrapperNameSuffix = IviCWrapperUtils.WrapperNameSuffix;

			// Default the DLL to a certain name based on the install directory as the path.
			if(m_dllFileName == null)
			{
				string dllFileNameOnly = m_vppLibrary.FileNamePrefix + wrapperNameSuffix + ".dll";
				m_dllFileName = Path.Combine(installDirPath, dllFileNameOnly);
			}

			// An XML doc file name is set only when doc comments are generated, so m_docFileName
			// can stay null.
			if((m_docFileName == null) && (GenerateXmlDocComments == true))
			{
				string docFileNameOnly = m_vppLibrary.FileNamePrefix + wrapperNameSuffix + ".xml";
				m_docFileName = Path.Combine(installDirPath, docFileNameOnly);
			}
		}

		/// <summary>
		/// Adds namespace import statements for IVI-C drivers.  "InstrIoBFA" in this
		/// case is only true in the released version of T&M Tools anymore. A lot
		/// of code files had helpful private utility methods that were removed when this
		/// product was merged with InstrIoBFA.  Version 1.5 has now fixe InstrIo
		/// and added the helper code files to this product.  So we no longer need the
		/// InstrIo DLL.
		/// </summary>
		/// <param name="code">The code object to add namespaces to.</param>
		protected internal override void CodeGenAddNamespaceImports(ref CodeNamespace code)
		{
			// Add Imports.
			code.Imports.Add(new CodeNamespaceImport("System"));
			code.Imports.Add(new CodeNamespaceImport("System.Collections"));
			code.Imports.Add(new CodeNamespaceImport("System.Runtime.InteropServices"));
			code.Imports.Add(new CodeNamespaceImport("System.Text"));
			code.Imports.Add(new CodeNamespaceImport("Agilent.TMFramework.InstrumentDriverInterop"));
			code.Imports.Add(new CodeNamespaceImport("Agilent.TMFramework.InstrumentIO"));
		}

		/// <summary>
		/// Adds the header comments to the type being generated based on the help comment
		/// of the root node in the FPFile.
		/// </summary>
		/// <param name="type">The type to add comments at the top of.</param>
		protected internal override void CodeGenAddHeaderComments(ref CodeTypeDeclaration type)
		{
			string comments = null;
			// In XML doc mode the quotes are written as &quot; because the text is emitted inside
			// XML; otherwise plain quotes are used.
			if(m_generateXmlDocComments)
			{
				comments = "Microsoft.NET Wrapper generated for \nthe IVI-C driver &quot;" + m_vppLibrary.BestPrefix + "&quot;.";
			}
			else
			{
				comments = "Microsoft.NET Wrapper generated for \nthe IVI-C driver \"" + m_vppLibrary.BestPrefix + "\".";
			}
			
			VppFpTreeNode[] nodes = m_vppLibrary.FpFunctionTreeHeader.TreeNodes;
			// NumNodes, not the array length, decides whether a root node is read; with zero nodes
			// only the fixed sentence is written.
			int numNodes		  = m_vppLibrary.FpFunctionTreeHeader.NumNodes;
			if(numNodes > 0)
			{
				// The first node should be a root, but account for it anyway.
				VppFpTreeNodeRoot root = nodes[0] as VppFpTreeNodeRoot;
				if(root != null)
				{
					string help = root.HelpText;
					if(help != null)
					{
						// The help text is escaped for the chosen comment mode before splitting,
						// and each piece from the "VxipnpOutdent" split goes on its own line after
						// the fixed sentence.
						string fixedHelp = FixXmlSpecialChars(help, 
															  m_generateXmlDocComments);
						ArrayList helpStriped = SplitHelpString(fixedHelp, "VxipnpOutdent", m_generateXmlDocComments);
						foreach(string s in helpStriped)
						{
							comments = comments + "\n" + s;
						}
					}
				}
			}

			CodeDomUtils.AddSummaryComments(comments, type.Comments, m_generateXmlDocComments);
		}

		/// <summary>
		/// Creates generic functions that are required for all IVI wrappers.
		/// </summary>
		/// <param name="type">The type declaration to add functions to.</param>
		protected internal override void CodeGenCreateBoilerplateFunctions(ref CodeTypeDeclaration type)
		{
			// The generated constructors assign this.m_disposed, so the field must be declared or
			// the wrapper will not compile.
			CodeMemberField disposedVariable			 = new CodeMemberField(typeof(bool), "m_disposed");
			type.Members.Add(disposedVariable);	
			
			// Create init dll import and construction.
			type.Members.Add(CreateDllImportAttribute());
			VppFunction initFunc						 = m_vppLibrary.InitFunction;
			type.Members.Add(CreateStaticExtern(initFunc));

			// InitWithOptions is optional: with no such function there is neither an extern nor
			// the four-argument constructor. Init and Close are used without a null check, so they
			// must exist.
			VppFunction initWithOptionsFunc				 = m_vppLibrary.InitWithOptionsFunction;
			if(initWithOptionsFunc != null)
			{
				type.Members.Add(CreateDllImportAttribute());
				type.Members.Add(CreateStaticExtern(initWithOptionsFunc));
			}

			type.Members.Add(CreateDefaultConstructor());
			type.Members.Add(CreateConstructor2(initFunc));
			if(initWithOptionsFunc != null)
			{
				type.Members.Add(CreateConstructor3(initWithOptionsFunc));
			}

			// Create close dll import and dispose.
			type.Members.Add(CreateDllImportAttribute());
			VppFunction closeFunc						 = m_vppLibrary.CloseFunction;
			type.Members.Add(CreateStaticExtern(closeFunc));
			type.Members.Add(CreateDisposeMethodBody(closeFunc));
		}

		/// <summary>
		/// Creates a function to match each function in the VISA library.
		/// </summary>
		/// <param name="type">The type declaration to add functions to.</param>
		protected internal override void CodeGenAddMemberFunctions(ref CodeTypeDeclaration type)
		{
			ArrayList funcs							= m_vppLibrary.VppFunctions;
			ArrayList requireList					= new ArrayList(m_requiredFnNames);
			foreach(VppFunction func in funcs)
			{
				// Don't do anything for functions that don't get included
				// in the wrapper. Additionaly don't generate wrappers for
				// the construction and destruction functions, this is
				// because we generate their code differently.
				if(func.IncludeInTarget == true)
				{
					string cName = func.TranslatedFunctionName;

					// Skip Init, InitWithOptions and Close
					if(cName == "Init" || cName == "InitWithOptions" || cName == "Close")
					{
						continue;
					}

					bool isRequired						= false;
					// Verify that we have it in our list.
					if(requireList.Contains(cName))
					{
						isRequired						= true;
					}
					
					CodeSnippetTypeMember dllImportAt	= null;
					CodeSnippetTypeMember externDec		= null;
					CodeMemberMethod commonMethodBody   = null;
					CodeMemberMethod rawMethodBody      = null;
					int                        status     = 0;
					bool success						= true;
					try
					{
						dllImportAt						= CreateDllImportAttribute();
						externDec						= CreateStaticExtern(func);
						FillParmNameDictionary(func);
						commonMethodBody				= CreateMethodBodyForVppFunction(func, isRequired);
						rawMethodBody					= CreateRawMethodBodyForVppFunction(func, isRequired, out status);
					}
					catch
					{
						success							= false;
						func.IncludeInTarget			= false;
						if (null != func.FpPanel)
							func.FpPanel.IncludeInTarget	= false;
					}
					
					if(success == true)
					{
						// The four members are built before any is added, so a throw part-way
						// leaves the type untouched. The DLL import snippet must come directly
						// before its extern, because it is a snippet that attaches to whatever
						// member follows it.
						type.Members.Add(dllImportAt);
                        type.Members.Add(externDec);
                        type.Members.Add(commonMethodBody);
						type.Members.Add(rawMethodBody);
					}
				}
			}
		}

		/// <summary>
		/// Perform kludge for SelfTest.  Some drivers used completely wrong parameter
		/// data types for the functions
		/// </summary>
		/// <param name="method">Method to add nywhere.</param>
		/// <param name="doSelfTestInt32Kludge">True if we should add it.</param>
		/// <param name="selfTestKludgeParmName">Parm name of the kludge.</param>
		protected internal override void CodeGenKludgeSelfTest1(ref CodeMemberMethod method, 
																bool doSelfTestInt32Kludge, 
																string selfTestKludgeParmName)
		{
			if(doSelfTestInt32Kludge == true)
			{
				// Some instruments don't follow the IVI-C spec and
				// pass an Int32 when they should pass an Int16.  Since we cannot
				// directly modify the call, we will do our best to accomodate
				// that fact.

				// Add type decl of kludge variable.
				method.Statements.Add(new CodeCommentStatement("IVI-C driver takes an int, not a short as specified.")); 
				method.Statements.Add(new CodeCommentStatement("The driver is illegal, but so many drivers do this"));
				method.Statements.Add(new CodeCommentStatement("that we will attempt to handle it."));
				// The int temporary starts at 0 so the native call can write 32 bits.
				// CodeGenKludgeSelfTest2 later narrows it into the real short parameter, so both
				// must be called with the same flag and name.
				CodeVariableDeclarationStatement selfTestStmt = new CodeVariableDeclarationStatement(typeof(int), selfTestKludgeParmName, 
																						  			 new CodePrimitiveExpression(0));
				method.Statements.Add(selfTestStmt);
			}
		}

		/// <summary>
		/// Move kludge for SelfTest value into outparameter.
		/// </summary>
		/// <param name="method">method we are modifying.</param>
		/// <param name="doSelfTestInt32Kludge">whether to do it.</param>
		/// <param name="selfTestKludgeParmName">parm name of thing to do.</param>
		protected internal override void CodeGenKludgeSelfTest2(ref CodeMemberMethod method, 
																bool doSelfTestInt32Kludge, 
																string selfTestKludgeParmName, 
																VppFunction vppFunc)
		{
			if(doSelfTestInt32Kludge == true)
			{
				// Convert "int" to short in a checked way, throwing OverflowException
				// if it does not fit.
				method.Statements.Add(new CodeCommentStatement("Convert will throw System.OverflowException if the short"));
				method.Statements.Add(new CodeCommentStatement("value does not fit in a int."));
				ArrayList parms						= vppFunc.VppParameters;
				// Index 1 is taken to be the self-test result parameter, the one after the
				// session. A driver whose SelfTest has fewer than two parameters makes this throw.
				VppParameter p						= (VppParameter) parms[1];
				CodeMethodInvokeExpression invoke	= new CodeMethodInvokeExpression();
				// Convert.ToInt16 is checked. For example, 5 becomes 5, but 40000 is outside
				// -32768..32767 and throws OverflowException at runtime in the wrapper.
				invoke.Method						= new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("Convert"), "ToInt16");
				invoke.Parameters.Add(new CodeVariableReferenceExpression(selfTestKludgeParmName));
				CodeAssignStatement asStmt			= new CodeAssignStatement(new CodeVariableReferenceExpression(p.TranslatedName), invoke);
				method.Statements.Add(asStmt);
			}
		}

		/// <summary>
		/// Verify the ClearError() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnClearError(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "ClearError", 
						  "ClearError", 
						  transResultLog, 
						  VppParameterType.ViSession);
		}

		/// <summary>
		/// Verify the ClearInterchangeWarnings() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnClearInterchangeWarnings(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "ClearInterchangeWarnings", 
						  "ClearInterchangeWarnings", 
						  transResultLog, 
						  VppParameterType.ViSession);
		}

		/// <summary>
		/// Verify the Disable() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnDisable(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "Disable", 
						  "Disable", 
						  transResultLog, 
						  VppParameterType.ViSession);
		}

		/// <summary>
		/// Verify the GetAttributeViInt32() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnGetAttrViInt32(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "GetAttributeViInt32", 
						  "GetAttributeViInt32", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViConstString, 
						  VppParameterType.ViAttr, 
						  VppParameterType.ViPInt32);
		}

		/// <summary>
		/// Verify the GetAttributeViReal64() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnGetAttrViReal64(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "GetAttributeViReal64", 
						  "GetAttributeViReal64", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViConstString, 
						  VppParameterType.ViAttr, 
						  VppParameterType.ViPReal64);
		}

		/// <summary>
		/// Verify the GetAttributeViBoolean() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnGetAttrViBoolean(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "GetAttributeViBoolean", 
						  "GetAttributeViBoolean", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViConstString, 
						  VppParameterType.ViAttr, 
						  VppParameterType.ViPBoolean);
		}

		/// <summary>
		/// Verify the GetAttributeViSession() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnGetAttrViSession(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "GetAttributeViSession", 
						  "GetAttributeViSession", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViConstString, 
						  VppParameterType.ViAttr, 
						  VppParameterType.ViPSession);
		}

		/// <summary>
		/// Verify the GetAttributeViString() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnGetAttrViString(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "GetAttributeViString", 
						  "GetAttributeViString", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViConstString, 
						  VppParameterType.ViAttr, 
						  VppParameterType.ViInt32, 
						  VppParameterType.ViPString);
		}

		/// <summary>
		/// Verify the GetError() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnGetError(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "GetError", 
						  "GetError", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViPInt32, 
						  VppParameterType.ViInt32, 
						  VppParameterType.ViPString);
		}

		/// <summary>
		/// Verify the GetNextCoercionRecord() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnGetNextCorecionRecord(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "GetNextCoercionRecord", 
						  "GetNextCoercionRecord", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViInt32, 
						  VppParameterType.ViPString);
		}

		/// <summary>
		/// Verify the GetNextInterchangeWarning() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnGetNextInterchangeWarning(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "GetNextInterchangeWarning", 
						  "GetNextInterchangeWarning", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViInt32, 
						  VppParameterType.ViPString);
		}

		/// <summary>
		/// Verify the GetSpecificDriverCHandle() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnGetSpecificDriverCHandle(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "GetSpecificDriverCHandle", 
						  "GetSpecificDriverCHandle", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViPSession);
		}

		/// <summary>
		/// Verify the GetSpecificDriverIUnknownPtr() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnGetSpecificDriverIUnknownPtr(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "GetSpecificDriverIUnknownPtr", 
						  "GetSpecificDriverIUnknownPtr", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViPInt32);
		}

		/// <summary>
		/// Verify the InvalidateAllAttributes() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnInvalidateAllAttributes(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "InvalidateAllAttributes", 
						  "InvalidateAllAttributes", 
						  transResultLog, 
						  VppParameterType.ViSession);
		}

		/// <summary>
		/// Verify the LockSession() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnLockSession(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "LockSession", 
						  "LockSession", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViPBoolean);
		}

		/// <summary>
		/// Verify the ResetInterchangeCheck() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnResetInterchangeCheck(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "ResetInterchangeCheck", 
						  "ResetInterchangeCheck", 
						  transResultLog, 
						  VppParameterType.ViSession);
		}

		/// <summary>
		/// Verify the ResetWithDefaults() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnResetWithDefaults(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "ResetWithDefaults", 
						  "ResetWithDefaults", 
						  transResultLog, 
						  VppParameterType.ViSession);
		}

		/// <summary>
		/// Verify the SetAttributeViInt32() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnSetAttrViInt32(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "SetAttributeViInt32", 
						  "SetAttributeViInt32", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViConstString, 
						  VppParameterType.ViAttr, 
						  VppParameterType.ViInt32);
		}

		/// <summary>
		/// Verify the SetAttributeViReal64() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnSetAttrViReal64(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "SetAttributeViReal64", 
						  "SetAttributeViReal64", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViConstString, 
						  VppParameterType.ViAttr, 
						  VppParameterType.ViReal64);
		}

		/// <summary>
		/// Verify the SetAttributeViBoolean() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnSetAttrViBoolean(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "SetAttributeViBoolean", 
						  "SetAttributeViBoolean", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViConstString, 
						  VppParameterType.ViAttr, 
						  VppParameterType.ViBoolean);
		}

		/// <summary>
		/// Verify the SetAttributeViSession() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnSetAttrViSession(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "SetAttributeViSession", 
						  "SetAttributeViSession", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViConstString, 
						  VppParameterType.ViAttr, 
						  VppParameterType.ViSession);
		}

		/// <summary>
		/// Verify the SetAttributeViString() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviFnSetAttrViString(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "SetAttributeViString", 
						  "SetAttributeViString", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViConstString, 
						  VppParameterType.ViAttr, 
						  VppParameterType.ViConstString);
		}

		/// <summary>
		/// Verify the UnlockSession() function.
		/// </summary>
		/// <param name="func">The function to verify.</param>
		/// <param name="transResultLog">The stream log of previous translation results.</param>
		private void VerifyInherentIviUnlockSession(VppFunction func, TextWriter transResultLog)
		{
			if(func == null)
			{
				return;
			}
			VerifyVppFunc(func,
						  "UnlockSession", 
						  "UnlockSession", 
						  transResultLog, 
						  VppParameterType.ViSession, 
						  VppParameterType.ViPBoolean);
		}
	}
}
