/*
 * Supplies the message and label text used across this namespace by looking keys up in the
 * assembly's embedded resource table, whose base name is the namespace plus ".Res". One
 * ResourceManager is created lazily on first use and cached in a static field. Each lookup member
 * first creates it if it is still missing. Plain properties return the stored text as is. Members
 * that take arguments pass the stored text to string.Format as a composite format string, so those
 * resource entries need placeholders that match the arguments in order. No instance is ever
 * created.
 */
namespace Agilent.TMFramework.ResultsManagement
{
	using System;
	using System.Globalization;
	using System.Resources;

	internal sealed class ResMgr
	{
		/// <summary>
		/// Shared cache for every lookup; it is null until the first access and the shown code
		/// never replaces it once set.
		/// </summary>
		static ResourceManager s_rm;

		/// <summary>
		/// A private constructor with no other constructors means callers can only use the static
		/// members.
		/// </summary>
		private ResMgr() {}

		/// <summary>
		/// Hands out the cached manager, creating it first if needed, so callers can make lookups
		/// that have no dedicated member here.
		/// </summary>
		static internal ResourceManager ResourceManager
		{
			get
			{
				if (s_rm == null)
				{
					InitResourceManager();
				}
				return s_rm;
			}
		}

		/// <summary>
		/// The outer null check skips the lock once the manager exists. The inner check, made while
		/// holding the lock, ensures that two threads which both saw null create only one manager:
		/// the second thread to enter finds the field already set. The lock is taken on the ResMgr
		/// Type object.
		/// </summary>
		static private ResourceManager InitResourceManager()
		{
		    if (s_rm == null)
			{
				lock(typeof(ResMgr))
				{
					if (s_rm == null)
					{
						System.Type type = typeof(ResMgr);
						// For this namespace the base name becomes
						// "Agilent.TMFramework.ResultsManagement.Res". The embedded resource has
						// to carry exactly that name, or lookups will not find it.
						string resName = type.Namespace + ".Res";
						// Resources are loaded from the assembly that defines ResMgr, whichever
						// assembly is calling.
						s_rm = new ResourceManager(resName, type.Module.Assembly);
					}
				}
			}
			return s_rm;
		}

		/// <summary>
		/// Looks the key up for the current UI culture, falling back to the neutral resources. It
		/// returns null when the key is not found in any culture.
		/// </summary>
		static internal string GetString(string name)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetString(name);
		}

		/// <summary>
		/// Does the same as the overload above for an explicit culture; passing a null culture
		/// makes ResourceManager use the current UI culture.
		/// </summary>
		static internal string GetString(string name, System.Globalization.CultureInfo culture)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetString(name, culture);
		}

		/// <summary>
		/// Serves entries that need not be strings, such as images or other serialized objects, for
		/// the current UI culture.
		/// </summary>
		static internal object GetObject(string name)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetObject(name);
		}

		static internal object GetObject(string name, System.Globalization.CultureInfo culture)
		{
			if (s_rm == null)
			{
				InitResourceManager();
			}
			return s_rm.GetObject(name, culture);
		}

		/// <summary>
		/// Each property reads the resource again on every access and caches no text, so a change
		/// of UI culture shows up in the next read.
		/// </summary>
		static internal string ResultFieldNameIsEmpty
		{
			get { return GetString("ResultField_FieldNameIsEmpty"); }
		}

		static internal string ResultFieldNameIsNull
		{
			get { return GetString("ResultField_FieldNameIsNull"); }
		}

		static internal string ResultFieldListEnumeratorFailedVersion
		{
			get { return GetString("ResultFieldList_EnumeratorFailedVersion"); }
		}

		static internal string ResultFieldListEnumerationCannotHappen
		{
			get { return GetString("ResultFieldList_EnumerationCannotHappen"); }
		}

		static internal string ResultFieldListAddingDuplicate
		{
			get { return GetString("ResultFieldList_AddingDuplicate"); }
		}

		static internal string BackupIsInSeparatorString
		{
			get { return GetString("Selector_BackupIsInSeparatorString"); }
		}

		static internal string SeparatorIsInBackupString
		{
			get { return GetString("Selector_SeparatorIsInBackupString"); }
		}

		static internal string EmptyFieldInPath
		{
			get { return GetString("Selector_EmptyFieldInPath"); }
		}

		static internal string PathNotFound
		{
			get { return GetString("Selector_PathNotFound"); }
		}

		static internal string FieldNotFound
		{
			get { return GetString("Selector_FieldNotFound"); }
		}

		static internal string FieldPathIsNull
		{
			get { return GetString("Selector_FieldPathIsNull"); }
		}

		static internal string PathBacksUpBeyondRoot
		{
			get { return GetString("Selector_PathBacksUpBeyondRoot"); }
		}

		static internal string IndexLessThanZero
		{
			get { return GetString("Selector_IndexLessThanZero"); }
		}

		static internal string SignificantDigitsOutOfRange
		{
			get { return GetString("SignificantDigits_OutOfRange"); }
		}

		static internal string IndexExceedsCount
		{
			get { return GetString("Selector_IndexExceedsCount"); }
		}

		static internal string ParsingStringArgumentIsNull
		{
			get { return GetString("Selector_ParsingStringArgumentIsNull"); }
		}

		static internal string ParsingStringArgumentIsEmpty
		{
			get { return GetString("Selector_ParsingStringArgumentIsEmpty"); }
		}

		static internal string PatternIsNull
		{
			get { return GetString("Limits_PatternPathIsNull"); }
		}

		static internal string DecadeInvalidType
		{
			get { return GetString("SetValue_DecadeIsInvalidType"); }
		}

		static internal string DecadeIsOutOfRange
		{
			get { return GetString("SetValue_DecadeIsOutOfRange"); }
		}

		static internal string DecadeNotAllowed
		{
			get { return GetString("SetValue_DecadeNotAllowed"); }
		}

		static internal string ValueFieldIllegal
		{
			get { return GetString("SetValue_ValueFieldIllegal"); }
		}

		static internal string RecordKindIsNull
		{
			get { return GetString("ResultsRecord_RecordKindIsNull"); }
		}

		static internal string RecordKindIsEmpty
		{
			get { return GetString("ResultsRecord_RecordKindIsEmpty"); }
		}

		static internal string FileNameIsEmpty
		{
			get { return GetString("Listeners_FileNameIsEmpty"); }
		}

		static internal string XmlStreamIsOpen
		{
			get { return GetString("XmlBackstore_XmlStreamIsOpen"); }
		}

		/// <summary>
		/// If the key is missing, GetString returns null and string.Format throws
		/// ArgumentNullException. The arguments fill placeholders {0} to {3} in the order found,
		/// expected, line, position.
		/// </summary>
		static internal string ElementNotExpected(string found, string expected, int line, int position)
		{
			return string.Format(GetString("XmlBackstore_ElementNotExpected"), found, expected, line, position);
		}

		static internal string UnexpectedValue(string value, int line, int position)
		{
			return string.Format(GetString("XmlBackstore_UnexpectedValue"), value, line, position);
		}

		static internal string AttributeMissing(string attribute, int line, int position)
		{
			return string.Format(GetString("XmlBackstore_AttributeMissing"), attribute, line, position);
		}

		static internal string ValueTypeError(string field, int line, int position)
		{
			return string.Format(GetString("XmlBackstore_ValueTypeError"), field, line, position);
		}

		/// <summary>
		/// Like the other plain properties, this returns the stored text without formatting it, so
		/// any braces in the resource value reach the caller unchanged.
		/// </summary>
		static internal string UnitsWrongOrder
		{
			get { return GetString("Decoration_UnitsWrongOrder"); }
		}

		/// <summary>
		/// Fills placeholder {0} with the name of the required attribute.
		/// </summary>
		static internal string ConfigAttributeIsRequired(string field)
		{
			return string.Format(GetString("Config_AttributeIsRequired"), field);
		}

		static internal string ConfigCouldNotFindType(string type)
		{
			return string.Format(GetString("Config_CouldNotFindType"), type);
		}

		static internal string ConfigTypeIsNotResultsListener(string type)
		{
			return string.Format(GetString("Config_TypeIsNotResultsListener"), type);
		}

		static internal string ConfigCoundNotFindConstructor(string name)
		{
			return string.Format(GetString("Config_CoundNotFindConstructor"), name);
		}

		static internal string TextStreamIsOpen
		{
			get { return GetString("TextWriter_StreamIsOpen"); }
		}

		static internal string FileExists(string fileName)
		{
			return string.Format(GetString("TextWriter_FileExists"), fileName);
		}

		static internal string FormatMissingBrace
		{
			get { return GetString("CompoundFormatter_MissingBrace"); }
		}

		/// <summary>
		/// Shares one resource key with the string overload below; the char is formatted through
		/// its ToString.
		/// </summary>
		static internal string IllegalCharacterInString(char ch)
		{
			return string.Format(GetString("CompoundFormatter_IllegalCharacterInString"), ch);
		}

		static internal string IllegalCharacterInString(string chString)
		{
			return string.Format(GetString("CompoundFormatter_IllegalCharacterInString"), chString);
		}

		/// <summary>
		/// Placeholder {0} receives the listener name and {1} the name of the call that threw.
		/// </summary>
		static internal string ListenerThrewAnExceptionOn(string name, string function)
		{
			return string.Format(GetString("Listeners_ListenerThrewAnExceptionOn"), name, function);
		}

		static internal string StartAndEndRecordsDoNotMatch
		{
			get { return GetString("Listeners_StartAndEndRecordsDoNotMatch"); }
		}

		static internal string UnitsAlreadyExists(string name)
		{
			return string.Format(GetString("NameTable_UnitsAlreadyExists"), name);
		}

		static internal string UnitsAbbbreviationAlreadyExists(string abbreviation)
		{
			return string.Format(GetString("NameTable_UnitsAbbreviationAlreadyExists"), abbreviation);
		}

		static internal string UnitsNameIsEmpty
		{
			get { return GetString("NameTable_UnitsNameIsEmpty"); }
		}

		static internal string UnitsAbbreviatedNameIsEmpty
		{
			get { return GetString("NameTable_UnitsAbbreviatedNameIsEmpty"); }
		}

		/// <summary>
		/// Wraps the judgment text in the localized default-listener template.
		/// </summary>
		static internal string JudgmentText(string judgment)
		{
			return string.Format(GetString("DefaultListener_JudgmentText"), judgment);
		}

		/// <summary>
		/// Placeholder {0} receives the rejected value and {1} the enumeration name.
		/// </summary>
		static internal string EnummerationIsNotValid(string value, string enumeration)
		{
			return string.Format(GetString("EnummerationIsNotValid"), value, enumeration);
		}

		static internal string NumericFormatErrorDefaultString
		{
			get { return GetString("Format_NumericFormatErrorDefaultString"); }
		}

		/// <summary>
		/// Gives the localized text used for a null value, in place of any text produced by
		/// formatting the value.
		/// </summary>
		static internal string FormatNull
		{
			get { return GetString("Format_Null"); }
		}

		/// <summary>
		/// Together with the octal, decimal and binary entries below, this supplies the radix
		/// prefixes as localized strings, so each can be changed in the resources without touching
		/// code.
		/// </summary>
		static internal string FormatHexadecimalPrefix
		{
			get { return GetString("Format_HexadecimalPrefix"); }
		}

		static internal string FormatOctalPrefix
		{
			get { return GetString("Format_OctalPrefix"); }
		}

		static internal string FormatDecimalPrefix
		{
			get { return GetString("Format_DecimalPrefix"); }
		}

		static internal string FormatBinaryPrefix
		{
			get { return GetString("Format_BinaryPrefix"); }
		}

		/// <summary>
		/// Plain property; the text comes from the Listeners_CollectionContainsNullEntries entry.
		/// </summary>
		static internal string ListenersCollectionContainsNullEntries
		{
			get { return GetString("Listeners_CollectionContainsNullEntries"); }
		}

		static internal string ListenerAlreadyExists
		{
			get { return GetString("Listeners_CollectionAlreadyContainsListener"); }
		}

		static internal string RecordNameIsNull
		{
			get { return GetString("Record_NameIsNull"); }
		}

		static internal string LimitsNameIsNull
		{
			get { return GetString("Limits_NameIsNull"); }
		}

		static internal string MeasurementReportingNameIsNull
		{
			get { return GetString("Measurement_NameIsNull"); }
		}

		static internal string ConditionNameIsNull
		{
			get { return GetString("Condition_NameIsNull"); }
		}

		static internal string ValueNotValidNumber
		{
			get { return GetString("Value_NotValidNumber"); }
		}

		/// <summary>
		/// Picks the seconds-only template. For example, Progress(45) formats 45 into {0} of the
		/// ProgressDialog_ProgressSeconds entry. The number is formatted with the current culture,
		/// because no format provider is passed.
		/// </summary>
		static internal string Progress(int seconds)
		{
			return string.Format(GetString("ProgressDialog_ProgressSeconds"), seconds);
		}

		/// <summary>
		/// Picks the minutes-and-seconds template. For example, Progress(2, 5) puts 2 into {0} and
		/// 5 into {1}. The values are inserted as they are, so any carrying of seconds into minutes
		/// must be done by the caller.
		/// </summary>
		static internal string Progress(int minutes, int seconds)
		{
			return string.Format(GetString("ProgressDialog_ProgressMinutesSeconds"), minutes, seconds);
		}
	}
}
