using System;
using System.Collections;
using System.Collections.Specialized;
using System.CodeDom;
using System.CodeDom.Compiler;

using Microsoft.CSharp;
using Microsoft.VisualBasic;

namespace Agilent.TMFramework.InternalUtils.CodeGen
{
	/// <summary>
	/// Static utility class that provides helpful methods for generating code with CodeDOM.
	/// </summary>
	public class CodeDomUtils
	{
        //used for determining valid identifiers.
        static ICodeGenerator s_csCodeGenerator;
        static ICodeGenerator s_vbCodeGenerator;

		// Additional identifiers that are illegal for MC++.
		static Hashtable s_mCppKeywords;

		private CodeDomUtils()
		{ }

		static CodeDomUtils()
		{
            CodeDomProvider csProvider = new CSharpCodeProvider();;
		    s_csCodeGenerator = csProvider.CreateGenerator();

            CodeDomProvider vbProvider = new VBCodeProvider();
		    s_vbCodeGenerator = vbProvider.CreateGenerator();

            CreateMCppHashtable();
		}

		/// <summary>
		/// Determines if the iven string is a valid namespace identifier in C#, VB and C++.
		/// </summary>
		/// <param name="namespaceName">The name to check.</param>
		/// <returns><c>true</c> if the given string is a valid namespace identifier.</returns>
        /// <remarks>All components of the dotted namespace must be valid identifiers.</remarks>
		public static bool IsValidNamespaceIdentifier(string namespaceName)
		{
            string[] parts = namespaceName.Split('.');
            foreach (string namePart in parts)
            {
                if (!IsValidIdentifier(namePart))
                    return false;
            }
            return true;
		}

		/// <summary>
		/// Determines whether or not the given string is a valid identifier name
		/// in C#, VB and C++.
		/// </summary>
		/// <param name="identifier">String to check.</param>
		/// <remarks>Case-sensitive comparison. <see cref="IsValidIdentifier(string, bool)"/>
		/// </remarks>
		public static bool IsValidIdentifier(string identifier)
		{
			return IsValidIdentifier(identifier, false);
		}

		/// <summary>
		/// Same as <see cref="IsValidIdentifier(string)"/>, but allows you to control if the comparison is 
		/// case-sensitive or not.
		/// </summary>
		public static bool IsValidIdentifier(string identifier, bool ignoreCase)
		{
		    // Check for null first. Since this is a static method, this is the only chance to check for
            // it. IsValidLanguageIndependentIdentifier() doesn't check for null, and neither do the other
            // IsValid* methods below since they're used by the IsValidIdentifier() methods below.
            if (identifier == null || identifier.Length == 0)
                return false;
            
            if (ignoreCase)
                identifier = identifier.ToLower();

			// Does it meet the "language independent" rules
			if (!CodeGenerator.IsValidLanguageIndependentIdentifier(identifier))
				return false;

			// Does it meet the VB rules?
			if (!IsValidVBIdentifier(identifier))	
				return false;

			// Does it meet the C# rules?
			if (!IsValidCSharpIdentifier(identifier))
				return false;

			// Does it meet the MC++ rules?
			if (!IsValidMCppIdentifier(identifier))
				return false;

			// Must be ok
			return true;
		}

        public static bool IsValidCSharpIdentifier(string identifier)
        {
            switch (identifier)
            {
                case "params":
                case "stackalloc":
                    return false;
            }

            return s_csCodeGenerator.IsValidIdentifier(identifier);
        }

        public static bool IsValidVBIdentifier(string identifier)
        {
            switch (identifier.ToLower())
            {
                case "andalso":
                case "cchar":
                case "let":
                case "variant":
                    return false;
            }

            return s_vbCodeGenerator.IsValidIdentifier(identifier);
        }

		public static bool IsValidMCppIdentifier(string identifier)
        {
            return !s_mCppKeywords.ContainsKey(identifier);
        }

        #region Message
        // MC++ stuff added in for redistribution so that we don't copy the 
        // dev studio CodeDOM stuff.

        private static void CreateMCppHashtable()
        {
            s_mCppKeywords = new Hashtable();
            s_mCppKeywords.Add("bool", null);
            s_mCppKeywords.Add("break", null);
            s_mCppKeywords.Add("case", null);
            s_mCppKeywords.Add("catch", null);
            s_mCppKeywords.Add("char", null);
            s_mCppKeywords.Add("class", null);
            s_mCppKeywords.Add("const", null);
            s_mCppKeywords.Add("constcast", null);
            s_mCppKeywords.Add("const_cast", null);
            s_mCppKeywords.Add("continue", null);
            s_mCppKeywords.Add("default", null);
            s_mCppKeywords.Add("delete", null);
            s_mCppKeywords.Add("deprecated", null);
            s_mCppKeywords.Add("dllexport", null);
            s_mCppKeywords.Add("dllimport", null);
            s_mCppKeywords.Add("do", null);
            s_mCppKeywords.Add("double", null);
            s_mCppKeywords.Add("dynamiccast", null);
            s_mCppKeywords.Add("dynamic_cast", null);
            s_mCppKeywords.Add("else", null);
            s_mCppKeywords.Add("enum", null);
            s_mCppKeywords.Add("explicit", null);
            s_mCppKeywords.Add("extern", null);
            s_mCppKeywords.Add("false", null);
            s_mCppKeywords.Add("float", null);
            s_mCppKeywords.Add("for", null);
            s_mCppKeywords.Add("friend", null);
            s_mCppKeywords.Add("goto", null);
            s_mCppKeywords.Add("if", null);
            s_mCppKeywords.Add("inline", null);
            s_mCppKeywords.Add("int", null);
            s_mCppKeywords.Add("long", null);
            s_mCppKeywords.Add("mutable", null);
            s_mCppKeywords.Add("naked", null);
            s_mCppKeywords.Add("namespace", null);
            s_mCppKeywords.Add("new", null);
            s_mCppKeywords.Add("noinline", null);
            s_mCppKeywords.Add("noreturn", null);
            s_mCppKeywords.Add("nothrow", null);
            s_mCppKeywords.Add("novtable", null);
            s_mCppKeywords.Add("operator", null);
            s_mCppKeywords.Add("private", null);
            s_mCppKeywords.Add("property", null);
            s_mCppKeywords.Add("protected", null);
            s_mCppKeywords.Add("public", null);
            s_mCppKeywords.Add("register", null);
            s_mCppKeywords.Add("reinterpretcast", null);
            s_mCppKeywords.Add("reinterpret_cast", null);
            s_mCppKeywords.Add("return", null);
            s_mCppKeywords.Add("selectany", null);
            s_mCppKeywords.Add("short", null);
            s_mCppKeywords.Add("signed", null);
            s_mCppKeywords.Add("sizeof", null);
            s_mCppKeywords.Add("static", null);
            s_mCppKeywords.Add("staticcast", null);
            s_mCppKeywords.Add("static_cast", null);
            s_mCppKeywords.Add("struct", null);
            s_mCppKeywords.Add("switch", null);
            s_mCppKeywords.Add("template", null);
            s_mCppKeywords.Add("this", null);
            s_mCppKeywords.Add("thread", null);
            s_mCppKeywords.Add("throw", null);
            s_mCppKeywords.Add("true", null);
            s_mCppKeywords.Add("try", null);
            s_mCppKeywords.Add("typedef", null);
            s_mCppKeywords.Add("typeid", null);
            s_mCppKeywords.Add("typename", null);
            s_mCppKeywords.Add("union", null);
            s_mCppKeywords.Add("unsigned", null);
            s_mCppKeywords.Add("using", null);
            s_mCppKeywords.Add("uuid", null);
            s_mCppKeywords.Add("virtual", null);
            s_mCppKeywords.Add("void", null);
            s_mCppKeywords.Add("volatile", null);
            s_mCppKeywords.Add("while", null);
            s_mCppKeywords.Add("cdecl", null);
            s_mCppKeywords.Add("asm", null);
            s_mCppKeywords.Add("auto", null);
        }
        #endregion

        
        /// <summary>
		/// Creates an identifier that is guaranteed to be unique given the specified existing identifiers.
		/// </summary>
		/// <param name="originalIdentifier">The original identifier, which may or may not be unique.</param>
		/// <param name="existingIdentifiers">String dictionary containing the keys that are the existing identifiers.</param>
		/// <exception cref="ArgumentNullException">Either arguement is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><c>originalIdenitifier</c> is an empty string.</exception>
		public static string CreateUniqueIdentifier(string originalIdentifier, StringDictionary existingIdentifiers)
		{
			if (originalIdentifier == null)
				throw new ArgumentNullException("originalIdentifier");

			if (existingIdentifiers == null)
				throw new ArgumentNullException("existingIdentifiers");

			if (originalIdentifier.Length == 0)
				throw new ArgumentException("Empty string not allowed", "originalIdentifier");

			// See if the original identifier is already unique.
			string uniqueIdentifier = originalIdentifier;
			int dupCounter = 1;
			while (existingIdentifiers.ContainsKey(uniqueIdentifier))
			{
				// Append a number and see if it is unique now.
				uniqueIdentifier = originalIdentifier + dupCounter;

				// Update the counter in case we go around again
				dupCounter++;
			}
			return uniqueIdentifier;
		}

		/// <summary>
		/// Creates an identifier that is guaranteed to be unique given the specified existing identifiers.
		/// </summary>
		/// <param name="originalIdentifier">The original identifier, which may or may not be unique.</param>
		/// <param name="mustBeUniqueToo">An identifier that the "unique" versions of the original identifier 
		/// must also not be.</param>
		/// <param name="existingIdentifiers">String dictionary containing the keys that are the existing identifiers.</param>
		/// <exception cref="ArgumentNullException">Either arguement is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">Either <c>originalIdenitifier</c> or <c>mustBeUniqueToo</c> is an empty
		/// string, or the 2 parameters are the same.</exception>
		/// <example>Consider the following properties:
		/// <list type="bullet">
		/// <item><term>Property 1</term></item>
		/// <item><term>PropertyType1</term></item>
		/// </list>
		/// Perhaps you want to generate field names for each property. The field name for
		/// the property may or may not be unique, and the field name for the type of the property
		/// may or may not be unique, but becuase the property type could be same as a property
		/// name you still might get duplicate field names unless you call this method. Calling
		/// this method you could generate the following field names:
		/// <list type="bullet">
		/// <item><term>m_property1</term></item>
		/// <item><term>m_propertyType1</term></item>
		/// </list></example>
		public static string CreateUniqueIdentifiers(string originalIdentifier, string mustBeUniqueToo, 
			StringDictionary existingIdentifiers)
		{
			if (originalIdentifier == null)
				throw new ArgumentNullException("originalIdentifier");

			if (existingIdentifiers == null)
				throw new ArgumentNullException("existingIdentifiers");

			if (originalIdentifier == mustBeUniqueToo)
				throw new ArgumentException("parameter values must differ");

			if (originalIdentifier.Length == 0)
				throw new ArgumentException("Empty string not allowed", "originalIdentifier");

			if (mustBeUniqueToo.Length == 0)
				throw new ArgumentException("Empty string not allowed", "mustBeUniqueToo");

			string uniqueIdentifier1 = originalIdentifier;
			string uniqueIdentifier2 = mustBeUniqueToo;
			int dupCounter = 1;
			while (existingIdentifiers.ContainsKey(uniqueIdentifier1) || 
				existingIdentifiers.ContainsKey(uniqueIdentifier2))
			{
				// Append a number and see if both are unique now.
				uniqueIdentifier1 = originalIdentifier + dupCounter;
				uniqueIdentifier2 = mustBeUniqueToo + dupCounter;

				// Update the counter in case we go around again
				dupCounter++;
			}
			return uniqueIdentifier1;
		}

		/// <summary>
		/// Returns the standard auto-generated code file header comment.
		/// </summary>
		/// <remarks>This string contains no comment symbols and no trailing new line; each line
		/// is meant to be turned into a comment line of the target language.</remarks>
		public static string GetAutoGeneratedHeaderComment()
		{
			string comment =  "------------------------------------------------------------------------\n";
			comment +=        "<autogenerated>\n";
			comment +=        "    This code was generated by a tool on ";
			
			string utcTime = DateTime.UtcNow.ToString("r");
			comment += utcTime + "\n\n";

			comment +=      "    Changes to this file may cause incorrect behavior and will be lost\n";
			comment +=		"    if the code is regenerated.\n\n";
			comment +=		"    Copyright (C) 2002-2003 Agilent Technologies, Inc.\n";
			comment +=		"</autogenerated>\n";
			comment +=		"------------------------------------------------------------------------";
			return comment;
		}

		/// <summary>
		/// Adds a standard summary comment collection to the given collection, decorated appropriately
		/// according to the <c>docComment</c> parameter (the <c>comments</c> paramater can have
		/// multiple lines (separated by \n)).
		/// </summary>
		public static void AddSummaryComments(string comments, CodeCommentStatementCollection commentCollection, 
			bool docComment)
		{
			if (docComment)
			{
				commentCollection.Add(new CodeCommentStatement("<summary>", true));
			}

			foreach (string line in comments.Split('\n'))
			{
				commentCollection.Add(new CodeCommentStatement(line, docComment));
			}

			if (docComment)
			{
				commentCollection.Add(new CodeCommentStatement("</summary>", true));
			}
		}

		/// <summary>
		/// Adds a standard parameter comment collection to the given collection, decorated appropriately
		/// according to the <c>docComment</c> parameter (the <c>comments</c> paramater can have
		/// multiple lines (separated by \n)).
		/// </summary>
		public static void AddParamComments(string paramName, string comments, 
			CodeCommentStatementCollection commentCollection, 
			bool docComment)
		{
			string paramLine;

			if (docComment)
			{
				paramLine = string.Format("<param name=\"{0}\">", paramName);
				commentCollection.Add(new CodeCommentStatement(paramLine, true));
			}

			foreach (string line in comments.Split('\n'))
			{
				commentCollection.Add(new CodeCommentStatement(line, docComment));
			}

			if (docComment)
			{
				commentCollection.Add(new CodeCommentStatement("</param>", true));
			}
		}
    }
}
