using System;
using System.Text;
using System.Resources;
using System.CodeDom;
using System.Collections;
using Agilent.TMFramework.InstrumentDriverInterop.Design;

namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
	/// <summary>
	/// Holds one parameter of a driver function as read from the FP/VPP files: its original and
	/// translated names and types, and, once MakeEnum succeeds, its enumeration labels and values.
	/// </summary>
	public class VppParameter
	{
		//-----------------------------------
		// Constructors and initilizaiton
		//-----------------------------------

		public VppParameter(string name, VppParameterType type)
		{
			m_originalName  = name;
			m_originalType  = type;
			if (s_vppParmTypeFromString == null)
			{
				// The type-name table is static and shared by every instance, so it is built on
				// the first construction and reused afterwards.
				s_vppParmTypeFromString = CreateHashtableOfVppParameterTypeStringsValues();
			}
		}

		/// <summary>
		/// The name of the parameter -- the same as the name in 
		/// the VPP file.  Thus you may have to UnTranslateTheName
		///	to use it in C#.
		/// </summary>
		public string OriginalName
		{
			get {return m_originalName;}
			set {m_originalName = value;}
		}

		/// <summary>
		/// The name of the parameter -- with is translated from the
		/// VPP name to a name acceptable to CSharp (and various coding
		/// guidelines).  If you call this property before you have
		///	translated the name (currently such translation cannot fail)
		///	then the return value will be null.
		/// </summary>
		public string TranslatedName
		{
			get {return m_translatedName;}
			set {m_translatedName = value;}
		}

		public VppParameterType OriginalType
		{
			get {return m_originalType;}
			set {m_originalType = value;}
		}

		public VppParameterType TranslatedType
		{
			get {return m_translatedType;}
			set {m_translatedType = value;}
		}

		public System.CodeDom.FieldDirection FieldDirection
		{
			get
			{
				VppParameterType type;
				// A translated type takes precedence once one has been set; until then the
				// direction comes from the type read from the file.
				if (m_translatedType != VppParameterType.Uninitialized)
				{
					type = m_translatedType;
				}
				else
				{
					type = m_originalType;
				}
				return FieldDirectionForVppParameterType(type);
			}
		}

		public bool IsEnum
		{   get { return m_isEnum;}	}

		public int NumberOfEnumValues
		{
			get
			{
				// Before MakeEnum succeeds there are no labels, so this reports 0 rather than
				// failing on a null array.
				if (m_enumLabels == null)
					return 0;
				return m_enumLabels.Length;
			}
		}

		public bool MapEnumValues
		{  get {return m_mustMapEnumValues;}	}

		public string[] EnumLabels
		{  get {return m_enumLabels;}	}
	
		public string[] EnumValues
		{  get {return m_enumValues;}	}
	
		public string[] OriginalEnumLabels
		{ get {return m_origEnumLabels;}	}

		public string[] OriginalEnumValues
		{ get {return m_origEnumValues;}	}

		public string TypeHelp
		{ get { return m_typeHelp; } set { m_typeHelp = value; } }

		public VppEnum PublicEnum
		{ get { return m_publicEnum; } set { m_publicEnum = value; } }

		public int FpParameterIndex
		{ get { return m_fpIndex; } set { m_fpIndex = value; } }

		public string RawParmName
		{ get { return m_rawParmName; } set { m_rawParmName = value; } }
		

		/// <summary>
		/// Makes the parameter an enumeration.  Will fail if there are 0, 1, more than maxFields
		/// values. NOTE -- if the enumeration fails, then the parameter
		/// keeps its original type.  If the enumeration passes and
		/// the values are strings or are not all plain integers, then the
		/// parameter's mapEnumValues value will be set to true.
		///
		/// This routine also reaches into the VppLib and removes the defines
		/// which refer to constants by name when those constants are later used
		/// in the enumeration values.  Put another way, if a parameter is said to
		/// have the enum value:  "VI_QUAL",
		/// then there is a corresponding entry in the "#define" list which states that
		/// "#define VI_QUAL 0x3FFE01F1", then that definition will be REMOVED from
		/// the list of #defines (which are to be use in a ToplevelEnumeration); then
		/// the enumeration value for that parameter will become the value of that define.
		/// </summary>
		/// <returns>boolean value indicating that enum generation succeded</returns>
		public bool MakeEnum(int numberOfFields, string[] labels, string[] values, VppLibrary vppLibrary)
		{
			// Enumerations must have between 2 and maxFields (100) entries; the single-entry case
			// is rejected further down, after the length and type checks.
			if (numberOfFields <= 0 || numberOfFields > maxFields)
				return false;
			// Labels and values are paired by index, so both arrays must hold exactly
			// numberOfFields entries.
			if (labels.Length != numberOfFields || values.Length != numberOfFields)
				return false;
			if (m_originalType == VppParameterType.Uninitialized)
				return false;
			if (numberOfFields == 1)
				return false;

			/// for each use of a VXIPnP 'define' we have to know whether there
			///	(a) was a translation value found, or (b) whether we should use the orignal value
			m_valueFromDefine = new bool[numberOfFields];

			// This has to run before the type check below, because a define name such as VI_QUAL
			// only parses as a number after it is replaced by its defined value. It also fills
			// m_valueFromDefine, which CommittDefinesToEnum reads later.
			m_enumValues = TranslateDefinesInEnumValues(values, vppLibrary);
		
			// Test the types to make sure they match and then finally mark the data as an enum.	
			int i;
			for (i = 0; i < numberOfFields; i++)
			{	
				// An empty raw value ends the whole attempt, even if a define lookup would have
				// produced something. A failure here leaves m_isEnum false and the labels unset,
				// but m_enumValues already holds the translated values.
				if (values[i].Length == 0)
					return false;

				if (!EnumValueMatchesType(m_enumValues[i]))
					return false;
			}
			m_isEnum = true;
			m_origEnumLabels = labels;
			// Labels are built from the raw values, not the translated ones, so define names can
			// still serve as label text when the labels themselves cannot be sanitized.
			m_enumLabels = TranslateEnumLabels(labels, values, vppLibrary);
			m_origEnumValues = values;

			// We have a case where we need special processing.  Take the label strings and actually create
			// enum values using the names.  We know that we had a table of values with words that so
			// it's knosn that the value ASSOCIATED with the list of words (the values have to be some integer ones)
			// is the correct thing to use as the values for the enums.  Just force the type the enum derived
			// from to match the original value.
			if (OriginalType == VppParameterType.ViString || OriginalType == VppParameterType.ViConstString)
				m_mustMapEnumValues = true;
			else // any value that is not a plain integer forces mapping
			{
				// A value that came from a define of type double is formatted by Double.ToString,
				// so a define of 5 becomes "5" and parses here, while 0.5 does not and forces
				// mapping.
				for (i = 0; i < numberOfFields; i++)
				{
					try
					{
						int.Parse(m_enumValues[i]);
					}
					catch
					{
						m_mustMapEnumValues = true;
						break;
					}
				}
			}

			// This runs only after every check has passed, so a rejected enumeration never marks
			// any define as used.
			CommittDefinesToEnum(vppLibrary);

			return true;
		}


		private string[] TranslateDefinesInEnumValues(string[] origValues, VppLibrary vppLibrary)
		{
			string[] newValues = new string[origValues.Length];
			for(int i = 0; i < origValues.Length; i++)
			{
				// Each value that names a known define is replaced by that define's value. String
				// defines lose their embedded double quotes, so a define holding "\"ABC\"" yields
				// ABC.
				if(vppLibrary.HasVppDefineFor(origValues[i]))
				{
					VppDefineValue defVal = vppLibrary.VppDefineFor(origValues[i]);

					if(defVal.Type == VppDefineValueType.StringType)
						newValues[i] = defVal.StringValue.Replace("\"", "");
					else
						newValues[i] = defVal.DoubleValue.ToString();

					m_valueFromDefine[i] = true;
				}
				else
				{
					newValues[i] = origValues[i];
					m_valueFromDefine[i] = false;
				}
			}

			return newValues;
		}


		/// <summary>
		/// This routine translates all of the labels given in an array (which
		///	are the labels from that are part of an enumeration in a VPP file)
		///	to a format that is supported by C#.
		/// </summary>
		//--------------------------------------------------------------------
		// TranslateEnumLabels() method
		//--------------------------------------------------------------------
		/// <summary>
		/// Convert the labels of the VXIpnp enumerations into 'friendly' VISA.NET labels.
		/// </summary>
		/// <param name="origLabels">Label names originally found in the FP/VPP files.</param>
		/// <returns>Fixed up labels which are C#/VISA.NET friendly.</returns>
		private string[] TranslateEnumLabels(string[] origLabels, string[] origValues, VppLibrary vppLib)
		{
			int i;
			string[] newLabels = new string[origLabels.Length];

			// Determine if the labels or values are capable of being sanitized into valid enumeration symbols.
			bool useValuesStrings = true;
			bool useLabelsStrings = true;

			for (i = 0; i < origLabels.Length; i++)
			{
				if (useLabelsStrings == true && VppTranslator.IsSanitizableSymbol(origLabels[i]) == false) 
				{
					useLabelsStrings = false;
				}
			}

			for (i = 0; i < origValues.Length; i++)
			{
				if (useValuesStrings == true && VppTranslator.IsSanitizableSymbol(origValues[i]) == false)
				{
					useValuesStrings = false;
				}
			}

			// Do the conversion.
			for (i = 0; i < origLabels.Length; i++)
			{
				string origLabelString;		// Use this to hold the determined label basis.
				if (!useLabelsStrings && !useValuesStrings)
				{
					// With neither source usable, entry 2 becomes "Value2".
					origLabelString = "Value" + i.ToString();
				}
				else if (useLabelsStrings)
				{
					origLabelString = origLabels[i];
				}
				else
				{
					origLabelString = origValues[i];
				}

				// An empty source string also falls back to the index name, so no entry can end up
				// with an empty label.
				if (origLabelString.Length == 0)
				{
					origLabelString = "Value" + i.ToString();
				}

				// Check for defined prefixes, such as VI_QUAL_ and remove them,
				//	then strip any leading underscores.  This tests completely
				//	startsWith not startsWithEqual

				if (origLabelString.ToLower().StartsWith(vppLib.BestPrefix.ToLower()))
				{
					origLabelString = origLabelString.Substring(vppLib.BestPrefix.Length);
				}

				// All leading underscores are removed, both those left behind by prefix stripping
				// and any that were already there.
				while (origLabelString.StartsWith(numericEscape))
					origLabelString = origLabelString.Substring(numericEscape.Length);

				origLabelString = origLabelString.Trim();
			
				// That was only a subset of what needs to be done, so now
				//	convert the rest of the label to a proper .NET or VB.NET
				//	code label.
				string interimLabel = VppTranslator.TranslateNameToDotNet(origLabelString, true);
			
				//At here, try to sanitize the value of interimLabel so that we do not generate illegal index name
				interimLabel = SanitizeEnumerationLabel(interimLabel);
			
				// put it in the new label list
				newLabels[i] = interimLabel;
			}

			// Run through the label array, again, to find any duplicates
			//	that we just created and rename them with an index.
			for (i = 0; i < newLabels.Length - 1; i++)
			{
				for (int j = i + 1; j < newLabels.Length; j++)
				{
					if (newLabels[i] == newLabels[j])
					{
						newLabels[j] = newLabels[j] + j.ToString();
					}
				}
			}

			return newLabels;
		}

		private string SanitizeEnumerationLabel(string candidate)
		{
			// An empty string returns at once, since the first-character check below indexes
			// sBuilder[0].
			if (candidate.Length==0)
				return candidate;
			
			StringBuilder sBuilder = new StringBuilder(candidate);
			sBuilder = sBuilder.Replace(',', '_');
			sBuilder = sBuilder.Replace('.', '_');
			sBuilder = sBuilder.Replace('\'', '_');
			sBuilder = sBuilder.Replace('\"', '_');
			sBuilder = sBuilder.Replace('@', '_');
			sBuilder = sBuilder.Replace('#', '_');
			sBuilder = sBuilder.Replace('$', '_');
			sBuilder = sBuilder.Replace('%', '_');
			sBuilder = sBuilder.Replace('^', '_');
			sBuilder = sBuilder.Replace('&', '_');
			sBuilder = sBuilder.Replace(';', '_');
			sBuilder = sBuilder.Replace(':', '_');
			sBuilder = sBuilder.Replace('(', '_');
			sBuilder = sBuilder.Replace(')', '_');
			sBuilder = sBuilder.Replace('[', '_');
			sBuilder = sBuilder.Replace(']', '_');
			sBuilder = sBuilder.Replace('{', '_');
			sBuilder = sBuilder.Replace('}', '_');
			sBuilder = sBuilder.Replace('\n', '_');
			sBuilder = sBuilder.Replace('~', '_');
			sBuilder = sBuilder.Replace('!', '_');
			// '?' becomes 'Q' rather than '_', which keeps labels such as "Rdy?" distinct from
			// "Rdy_".
			sBuilder = sBuilder.Replace('?', 'Q');
			sBuilder = sBuilder.Replace('`', '_');
			sBuilder = sBuilder.Replace('|', '_');
			
			// if first letter is a number, prefix with an underscore
			switch (sBuilder[0]) 
			{
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					sBuilder.Insert(0, "_");
					break;
			}
			return sBuilder.ToString();
		}


		/// <summary>
		/// Runs through the list of enum values, and if they got their
		///	values from a VPP 'define', then it tells the VppLib to
		///	'self destruct' the defines.
		/// </summary>
		private void CommittDefinesToEnum(VppLibrary vppLib)
		{
			// We need to destroy any defines that we are about
			//	to use in the enums.
			//	NOTE -- this makes the assumption that the user
			//	is going to include the enumerations within the 
			//	class

			int defCount = 0;
			// This indexes m_valueFromDefine and m_origEnumValues by the label count. That is only
			// valid because MakeEnum has made all three arrays the same length before it calls
			// this method.
			for (int i = 0; i < NumberOfEnumValues; i++)
			{
				if (m_valueFromDefine[i])
				{
					// The lookup uses the raw value name, because m_enumValues now holds the
					// resolved value text instead of the define name.
					VppDefineValue defValue = vppLib.VppDefineFor(m_origEnumValues[i]);
					defValue.UseInClassEnum();
					defCount++;
				}
			}
		}

		public string GetEnumLabel(int index)
		{
			// Calling these accessors before MakeEnum has succeeded fails, because the arrays are
			// still null. An out-of-range index returns null instead of throwing.
			if (index >= 0 && index < m_enumLabels.Length)
				return m_enumLabels[index];
			return null;
		}

		public string GetOriginalEnumLabel(int index)
		{
			if (index >= 0 && index < m_origEnumLabels.Length)
				return m_origEnumLabels[index];
			return null;
		}
	
		public string GetEnumValue(int index)
		{
			if (index >= 0 && index < m_enumValues.Length)
				return m_enumValues[index];
			return null;
		}

		
		//--------------------------------------------------------------------
		// stringForVppParameterType() method
		//--------------------------------------------------------------------
		/// <summary>
		/// Translates a VppParameter to the VPP type.
		/// </summary>
		/// <param name="aType">VPP type as enumeration.  Must be one of the standard VPP types.</param>
		/// <returns>The VPP type as a string.</returns>
		/// <exception cref="System.Exception">When the type enumeration was not a valid VPP type.</exception>
		public static string StringForVppParameterType(VppParameterType aType)
		{
			// Each case returns the enum member name. ParameterTypeStringForError and
			// CreateHashtableOfVppParameterTypeStringsValues both depend on the names and the enum
			// matching.
			switch (aType)
			{
				case VppParameterType.Uninitialized:
					return "Uninitialized";
				case VppParameterType.Char:
					return "Char";
				case VppParameterType.ViBoolean:
					return "ViBoolean";
				case VppParameterType.ViInt16:
					return "ViInt16";
				case VppParameterType.ViInt32:
					return "ViInt32";
				case VppParameterType.ViReal32:
					return "ViReal32";
				case VppParameterType.ViReal64:
					return "ViReal64";
				case VppParameterType.ViString:
					return "ViString";
				case VppParameterType.ViSession:
					return "ViSession";
				case VppParameterType.ViStatus:
					return "ViStatus";
				case VppParameterType.ViConstString:
					return "ViConstString";
				case VppParameterType.ViPBoolean:
					return "ViPBoolean";
				case VppParameterType.ViPInt16:
					return "ViPInt16";
				case VppParameterType.ViPInt32:
					return "ViPInt32";
				case VppParameterType.ViPReal32:
					return "ViPReal32";
				case VppParameterType.ViPReal64:
					return "ViPReal64";
				case VppParameterType.ViPString:
					return "ViPString";
				case VppParameterType.ViPSession:
					return "ViPSession";
				case VppParameterType.ViABoolean:
					return "ViABoolean";
				case VppParameterType.ViAInt16:
					return "ViAInt16";
				case VppParameterType.ViAInt32:
					return "ViAInt32";
				case VppParameterType.ViAReal32:
					return "ViAReal32";
				case VppParameterType.ViAReal64:
					return "ViAReal64";
				case VppParameterType.ViAChar:
					return "ViAChar";
				case VppParameterType.ViASession:
					return "ViASession";
				case VppParameterType.ViEnum:
					return "ViEnum";
				case VppParameterType.ViRsrc:
					return "ViRsrc";
				case VppParameterType.ViAttr:
					return "ViAttr";
				default:
					throw new System.Exception("unknown value for VppParameter type");
			}
		}


		/// <summary>
		/// Determines if a particular VppParameter type is already a 
		/// pointer, or if a pointer is needed
		/// </summary>
		/// <param name="type">The parameter type to compare</param>
		/// <returns>True if the type is already a pointer, otherwise false</returns>
		public static bool IsVppTypeAlreadyPtr(VppParameterType type)
		{
			// ViConstString counts as a pointer type, so adding a star or brackets to it is
			// rejected. Array types are treated the same way.
			switch(type)
			{
				case VppParameterType.Char:
				case VppParameterType.ViBoolean:
				case VppParameterType.ViInt16:
				case VppParameterType.ViInt32:
				case VppParameterType.ViReal32:
				case VppParameterType.ViReal64:
				case VppParameterType.ViString:
				case VppParameterType.ViSession:
				case VppParameterType.ViStatus:
				case VppParameterType.ViEnum:
				case VppParameterType.ViRsrc:
				case VppParameterType.ViAttr:
					return false;
				
				case VppParameterType.ViPBoolean:
				case VppParameterType.ViPInt16:
				case VppParameterType.ViPInt32:
				case VppParameterType.ViPReal32:
				case VppParameterType.ViPReal64:
				case VppParameterType.ViPString:
				case VppParameterType.ViPSession:
				case VppParameterType.ViConstString:
					return true;
				
				case VppParameterType.ViABoolean:
				case VppParameterType.ViAInt16:
				case VppParameterType.ViAInt32:
				case VppParameterType.ViAReal32:
				case VppParameterType.ViAReal64:
				case VppParameterType.ViAChar:
				case VppParameterType.ViASession:
					return true;
				default:
					throw new System.Exception("Internal Error -- unknown data type????");
			}
		}

		public static FieldDirection FieldDirectionForVppParameterType(VppParameterType aType)
		{
			// Scalars, constant strings and arrays are passed in; pointer types and the writable
			// string buffers (ViString, ViAChar) are passed by reference, as in VxipnpDriver's and
			// IviCDriver's virtual methods. Char is not listed and throws.
			switch (aType)
			{
				case VppParameterType.ViBoolean:
				case VppParameterType.ViInt16:
				case VppParameterType.ViInt32:
				case VppParameterType.ViReal32:
				case VppParameterType.ViReal64:
				case VppParameterType.ViSession:
				case VppParameterType.ViStatus:
				case VppParameterType.ViConstString:
				case VppParameterType.ViEnum:
				case VppParameterType.ViRsrc:
				case VppParameterType.ViAttr:
					return FieldDirection.In;
				case VppParameterType.ViString:
				case VppParameterType.ViPBoolean:
				case VppParameterType.ViPInt16:
				case VppParameterType.ViPInt32:
				case VppParameterType.ViPReal32:
				case VppParameterType.ViPReal64:
				case VppParameterType.ViPString:
				case VppParameterType.ViPSession:
					return FieldDirection.Ref;
				case VppParameterType.ViABoolean:
				case VppParameterType.ViAInt16:
				case VppParameterType.ViAInt32:
				case VppParameterType.ViAReal32:
				case VppParameterType.ViAReal64:
					return FieldDirection.In;
				case VppParameterType.ViAChar:
					return FieldDirection.Ref;
				case VppParameterType.ViASession:
					return FieldDirection.In;
				default:
					throw new System.Exception("unknown value for VppParameter type");
			}
		}



		/// <summary>
		/// Converts a VppParameterTypeString to C# Runtime type that
		/// can be used.
		/// </summary>
		/// <param name="aType">aType must be one of the standard VPP Parameter types</param>
		/// <returns>Returns the Type representing that parameter</returns>
		/// <exception cref="VxipnpTranslateException">Throws VxipnpTranslateException if there is an 
		///  internal error.  The VPP parameter should never get to the state that it is
		///  Uninitialized, or just Char -- thus the user wouldn't be able to get the
		///  C# type for it, and thus would never see this.</exception>
		public static Type TypeForVppParameterType(VppParameterType aType)
		{
			// Pointer and array types are not accepted here and throw.
			// CodeTypeReferenceForVppParameterType covers them instead.
			switch (aType)
			{
				case VppParameterType.Uninitialized:
					throw new VxipnpTranslateException("NoGen_InternalError_Translate");
				case VppParameterType.Char:
					throw new VxipnpTranslateException("NoGen_InternalError_Translate");
				case VppParameterType.ViBoolean:
					return typeof(Boolean);
				case VppParameterType.ViInt16:
					return typeof(Int16);
				case VppParameterType.ViInt32:
					return typeof(Int32);
				case VppParameterType.ViEnum:
					return typeof(Int32);
				case VppParameterType.ViReal32:
					return typeof(Single);
				case VppParameterType.ViReal64:
					return typeof(Double);
				case VppParameterType.ViString:
					return typeof(String);
				case VppParameterType.ViSession:
					return typeof(Int32);
				case VppParameterType.ViStatus:
					return typeof(Int32);
				case VppParameterType.ViConstString:
				case VppParameterType.ViRsrc:
					return typeof(string);
				case VppParameterType.ViAttr:
					return typeof(Int32);
				default:
					throw new VxipnpTranslateException("NoGen_InternalError_Translate");
			}
		}


		public static CodeTypeReference CodeTypeReferenceForVppParameterType(VppParameterType aType)
		{
			switch (aType)
			{
				case VppParameterType.Uninitialized:
					throw new VxipnpTranslateException("NoGen_InternalError_Translate");
				case VppParameterType.Char:
					throw new VxipnpTranslateException("NoGen_InternalError_Translate");
				case VppParameterType.ViBoolean:
					return new CodeTypeReference(typeof(Boolean));
				case VppParameterType.ViInt16:
					return new CodeTypeReference(typeof(Int16));
				case VppParameterType.ViInt32:
					return new CodeTypeReference(typeof(Int32));
				case VppParameterType.ViEnum:
					return new CodeTypeReference(typeof(Int32));
				case VppParameterType.ViReal32:
					return new CodeTypeReference(typeof(Single));
				case VppParameterType.ViReal64:
					return new CodeTypeReference(typeof(Double));
				case VppParameterType.ViString:
					return new CodeTypeReference(typeof(String));
				case VppParameterType.ViSession:
					return new CodeTypeReference(typeof(Int32));
				case VppParameterType.ViStatus:
					return new CodeTypeReference(typeof(Int32));
				case VppParameterType.ViConstString:
				case VppParameterType.ViRsrc:
					return new CodeTypeReference(typeof(string));
				case VppParameterType.ViAttr:
					return new CodeTypeReference(typeof(Int32));
				// Pointer types map to their element type; the direction carries the by-reference
				// part, see FieldDirectionForVppParameterType.
				case VppParameterType.ViPBoolean:
					return new CodeTypeReference(typeof(Boolean));
				case VppParameterType.ViPInt16:
					return new CodeTypeReference(typeof(Int16));
				case VppParameterType.ViPInt32:
					return new CodeTypeReference(typeof(Int32));
				case VppParameterType.ViPReal32:
					return new CodeTypeReference(typeof(Single));
				case VppParameterType.ViPReal64:
					return new CodeTypeReference(typeof(Double));
				case VppParameterType.ViPString:
					return new CodeTypeReference(typeof(String));
				case VppParameterType.ViPSession:
					return new CodeTypeReference(typeof(Int32));
				case VppParameterType.ViABoolean:
					return new CodeTypeReference(new CodeTypeReference(typeof(Boolean)), 1);
				case VppParameterType.ViAInt16:
					return new CodeTypeReference(new CodeTypeReference(typeof(Int16)), 1);
				case VppParameterType.ViAInt32:
					return new CodeTypeReference(new CodeTypeReference(typeof(Int32)), 1);
				case VppParameterType.ViAReal32:
					return new CodeTypeReference(new CodeTypeReference(typeof(Single)), 1);
				case VppParameterType.ViAReal64:
					return new CodeTypeReference(new CodeTypeReference(typeof(Double)), 1);
				// A character array is written back into text, so it maps to a string rather than
				// to a char array.
				case VppParameterType.ViAChar:
					return new CodeTypeReference(typeof(string));
				case VppParameterType.ViASession:
					return new CodeTypeReference(new CodeTypeReference(typeof(Int32)), 1);
				default:
					throw new System.Exception("unknown value for VppParameter type");
			}
		}

		
		public static VppParameterType VppParmTypeFromString(string key)
		{
			// This builds the table lazily, as the constructor does, so static callers work even
			// before any instance has been created.
			if (s_vppParmTypeFromString == null)
			{
				s_vppParmTypeFromString = CreateHashtableOfVppParameterTypeStringsValues();
			}

			Hashtable vppTypeLib = s_vppParmTypeFromString;

			// Unknown type names map to Uninitialized rather than throwing, so callers must check
			// for that value.
			if (!vppTypeLib.ContainsKey(key))
				return VppParameterType.Uninitialized;

			return (VppParameterType)vppTypeLib[key];
		}




		//--------------------------------------------------------------------
		// throwException() method
		//--------------------------------------------------------------------
		/// <summary>
		/// Called locally by constructors and initialization routines
		/// to conditionally localize strings included in exceptions.
		/// </summary>
		/// <param name="resx">Resource name for the exception string</param>
		/// <exception cref="System.Exception">Always thrown, with the localized message.</exception>
		private static void ThrowException(string resx)
		{
			// The ResourceManager is created on first use and shared by both helpers, which look
			// up resources under this type's name.
			if (s_rm == null)
				s_rm = new ResourceManager(typeof(VppParameter));

			string exMessage = s_rm.GetString(resx);

			throw new System.Exception(exMessage);
		}

		/// <summary>
		/// From the resource (as opposed to ThrowException) get a somewhat
		/// localized string.
		/// </summary>
		/// <param name="resx">Resource for the string</param>
		/// <returns>The localized string</returns>
		private static string GetResManString(string resx)
		{
			if (s_rm == null)
				s_rm = new ResourceManager(typeof(VppParameter));

			string exMessage = s_rm.GetString(resx);
			
			return exMessage;
		}


		//--------------------------------------------------------------------
		// TranslateTypeStarBracketToVppParameterType() method
		//--------------------------------------------------------------------
		/// <summary>
		/// Tranforms a type from one data type to another data type.
		/// </summary>
		/// <param name="numStars">The number of stars (* in ViHello * foo)</param>
		/// <param name="numArrayBrackets">The number of array brackets</param>
		/// <param name="origType">The datatype to start with</param>
		/// <param name="badTypeStr">If there is a bad type, the reason is returned in this string</param>
		/// <returns>the VppParameterType that you end up with</returns>
		/// <exception cref="System.Exception">On an internal error.</exception>
		public static VppParameterType TranslateTypeStarBracketToVppParameterType(int numStars, int numArrayBrackets, VppParameterType origType, ref string badTypeStr)
		{
			// Argument errors in the call throw. A type the file itself gets wrong is reported
			// through badTypeStr with an Uninitialized return instead.
			if (origType == VppParameterType.Uninitialized)
				ThrowException("NoGen_InternalError_ParmTypeUninit");

			if (numArrayBrackets < 0 || numStars < 0)
				ThrowException("NoGen_InternalError_BadValuesStarBrackets");

			// Do we need to do anything
			if (numStars == 0 && numArrayBrackets == 0)
			{
				// A bare Char, with no pointer or array, has no usable .NET mapping, so it is
				// reported as a bad type.
				if (origType == VppParameterType.Char)
				{	
					badTypeStr = GetResManString("BadTypeStr_Char");
					return VppParameterType.Uninitialized;
				}
				else
					return origType;
			}

			// check Bad cases first (three ** errors, array and array, or array and pointer
			if (numStars > 1)
			{
				string s1 = VppParameter.StringForVppParameterType(origType);
				string badMsg = GetResManString("BadTypeStr_StarStar");
				badTypeStr = string.Format(badMsg, s1, s1);
				return VppParameterType.Uninitialized;
			}
			if (numArrayBrackets > 1)
			{
				string s1 = VppParameter.StringForVppParameterType(origType);
				string badMsg = GetResManString("BadTypeStr_BracketBracket");
				badTypeStr = string.Format(badMsg, s1, s1);
				return VppParameterType.Uninitialized;
			}
			if (numArrayBrackets == 1 && numStars == 1)
			{
				string s1 = VppParameter.StringForVppParameterType(origType);
				string badMsg = GetResManString("BadTypeStr_BracketAndStar");
				badTypeStr = string.Format(badMsg, s1, s1, s1);
				return VppParameterType.Uninitialized;
			}

			bool aIsABadType = IsVppTypeAlreadyPtr(origType);
			if (aIsABadType)
			{
				if (numStars == 1 || numArrayBrackets == 1)
				{
					string s1 = VppParameter.StringForVppParameterType(origType);
					string badMsg = GetResManString("BadTypeStr_BracketStar");
					badTypeStr = string.Format(badMsg, s1, s1, s1);
					return VppParameterType.Uninitialized;
				}
			}

			// beyond this point we need only return a valid VppParameterType
			if (origType == VppParameterType.ViString && numArrayBrackets == 1)
			{
				badTypeStr = GetResManString("BadTypeStr_ViStringArray");
				return VppParameterType.Uninitialized;
			}
			
			// otherwise not bad, and let's do a translation
			if (numStars == 1)
			{
				switch(origType)
				{
					case VppParameterType.ViBoolean:
						return VppParameterType.ViPBoolean;
					case VppParameterType.ViInt16:
						return VppParameterType.ViPInt16;
					case VppParameterType.ViInt32:
						return VppParameterType.ViPInt32;
					case VppParameterType.ViReal32:
						return VppParameterType.ViPReal32;
					case VppParameterType.ViReal64:
						return VppParameterType.ViPReal64;
					case VppParameterType.ViString:
						return VppParameterType.ViPString;
					case VppParameterType.ViSession:
						return VppParameterType.ViPSession;
					case VppParameterType.ViStatus:
						// ViStatus with a star or brackets widens to the Int32 forms, because
						// ViStatus has no pointer or array type of its own.
						return VppParameterType.ViPInt32;
					case VppParameterType.Char:
						return VppParameterType.ViAChar;
				}
			}
			else // one [] array
			{
				switch(origType)
				{
					case VppParameterType.ViBoolean:
						return VppParameterType.ViABoolean;
					case VppParameterType.ViInt16:
						return VppParameterType.ViAInt16;
					case VppParameterType.ViInt32:
						return VppParameterType.ViAInt32;
					case VppParameterType.ViReal32:
						return VppParameterType.ViAReal32;
					case VppParameterType.ViReal64:
						return VppParameterType.ViAReal64;
					case VppParameterType.ViSession:
						return VppParameterType.ViASession;
					case VppParameterType.ViStatus:
						return VppParameterType.ViAInt32;
					case VppParameterType.Char:
						return VppParameterType.ViAChar;
				}
			}

			// if we have gotten here we have a missed case -- we are asked how
			// to turn something like a ViBoolean into a ViBooleanArray -- when
			// the Vpp'ists forgot to say that can be done (the above switches cover
			// all cases permutations of stars and single bracket arrays.  

			ThrowException("NoGen_InternalError_UnknownParmType");

			return VppParameterType.Uninitialized;
		}

		/// <summary>
		/// Create map of easy translation from the strings of the .FP file (VPP
		/// spec) to the values of the VppParameterType enumeration.
		/// </summary>
		/// <returns>Hashtable of translations keyed by string with value VppParameterType</returns>
		private static Hashtable CreateHashtableOfVppParameterTypeStringsValues()
		{
			String[]	names    = Enum.GetNames(typeof(VppParameterType));
			Array		values   = Enum.GetValues(typeof(VppParameterType));
			int			iLength  = values.Length;
			// The capacity is only a sizing hint. It drops the two enum members that are skipped
			// and adds room for the alias entries below.
			int			iMapSize = iLength - 2 + 3 + 2 + 9 + 1; // ignore 2 weird cases and add 15
			Hashtable	result	 = new Hashtable(iMapSize);
			int			i;

			for (i = 0; i < iLength; i++)
			{
				string			name = (string)names[i];
				VppParameterType vppPrmType = (VppParameterType)values.GetValue(i);

				// Char and Uninitialized are left out, so their enum names cannot be looked up.
				// Char is still reachable through the ViChar alias.
				if (vppPrmType != VppParameterType.Char && vppPrmType != VppParameterType.Uninitialized)
				{
					result.Add(name, vppPrmType);
				}
			}

			// Add additional stuff -- weird little mutations (that are not even documented).
			result.Add("ViPRsrc", VppParameterType.ViPString);
			result.Add("ViChar", VppParameterType.Char);
			result.Add("ViChar255", VppParameterType.ViConstString);
			result.Add("ViPChar", VppParameterType.ViAChar);
			result.Add("ViPUInt16", VppParameterType.ViPInt16);
			result.Add("ViPUInt32", VppParameterType.ViPInt32);
			// Unsigned types widen to the next signed type that holds them. ViUInt32 maps to
			// Int32, so values above Int32.MaxValue do not fit.
			result.Add("ViPUInt8", VppParameterType.ViPInt16);
			result.Add("time_t", VppParameterType.ViInt32);
			result.Add("ViUInt8", VppParameterType.ViInt16);
			result.Add("ViInt8", VppParameterType.ViInt16);
			result.Add("ViUInt16", VppParameterType.ViInt16);
			result.Add("ViUInt32", VppParameterType.ViInt32);
			result.Add("IviConfigStoreHandle", VppParameterType.ViInt32);
			
			return result;
		}

		//--------------------------------------------------------------------
		// EnumValueMatchesType() method
		//--------------------------------------------------------------------
		/// <summary>
		/// Tries to parse the value as the the type of the field.
		/// </summary>
		/// <param name="trialValue">Value read out of the file.</param>
		/// <returns>True if the type matched.</returns>
		private bool EnumValueMatchesType(string trialValue)
		{
			// Do a special check for any of the REAL types which if they parse as DOUBLES without
			// error, then they pass.
			switch(OriginalType)
			{
				// String enumerations accept any value. Their values are always mapped, as decided
				// in MakeEnum.
				case VppParameterType.ViString: case VppParameterType.ViConstString: case VppParameterType.ViRsrc:
					return true;

				case VppParameterType.ViInt16: case VppParameterType.ViInt32: case VppParameterType.ViAttr:
					try
					{
						int.Parse(trialValue);
						return true;
					}
					catch
					{
						return false;
					}

				case VppParameterType.ViReal32: case VppParameterType.ViReal64:
					try
					{
						double.Parse(trialValue);
						return true;
					}
					catch
					{
						return false;
					}

				case VppParameterType.ViBoolean:
					// Unlike the other cases, this parse is not guarded, so a non-integer value
					// for a ViBoolean throws out of MakeEnum instead of returning false.
					int temp = int.Parse(trialValue);
					if (temp == 0 || temp == 1)
						return true;
					else
						return false;

				default:
					return false;
				
			}
		}


		// Create a hashtable of easy translations... beware that these
		// should reflect the enum of the "VppParameterType" type.
		private static Hashtable	s_vppParmTypeFromString = null;

		private static ResourceManager	s_rm			= null;

		private VppParameterType		m_originalType  = VppParameterType.Uninitialized;
		private VppParameterType		m_translatedType = VppParameterType.Uninitialized;
		private bool					m_isEnum		   = false;
		private bool					m_mustMapEnumValues = false;
		private string					m_originalName  = null;
		private string					m_translatedName= null;
		private string					m_typeHelp		= null;
		private string[]				m_enumLabels	= null;
		private string[]				m_enumValues	= null;
		private string[]				m_origEnumLabels  = null;
		private string[]				m_origEnumValues  = null;
		/// <summary>
		/// Indexed in parallel with the enum values and recreated on every MakeEnum call.
		/// </summary>
		private bool[]					m_valueFromDefine  = null; // holds 'T' if value came from a VXIpnp define
		/// <summary>
		/// Stays -1 until an index has been assigned.
		/// </summary>
		private int						m_fpIndex		= -1;
		private string					m_rawParmName	= null;
		private VppEnum					m_publicEnum	= null;

		private const int				maxFields = 100;
		private const string			numericEscape = "_";
	}





}
