/*
 * Looks up localized strings and objects from an embedded resource set, using the key names that
 * the class declares as constants. One lazily created instance holds the ResourceManager. Every
 * static GetString and GetObject overload reaches that manager through GetLoader. The overloads
 * without a culture pass a null culture, which ResourceManager treats as the current UI culture.
 * The formatting overload first fetches the raw text and then runs String.Format only when
 * arguments are given.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Static-only façade over one resource manager. The private constructor means the only
	/// instance is the one GetLoader creates.
	/// </summary>
	internal sealed class SR
	{
		/// <summary>
		/// Bound to the "&lt;namespace&gt;.Res" resource set in this class's assembly. It is set
		/// once in the constructor and only read afterwards.
		/// </summary>
		private ResourceManager	m_rm;
		/// <summary>
		/// Shared instance, null until the first GetLoader call creates it.
		/// </summary>
		private static SR		s_loader;

		/// <summary>
		/// Each constant's value, not its name, is the key passed to the ResourceManager, so the
		/// value must match the entry in the resource file.
		/// </summary>
		internal const string ValueErrorAssigningToReference = "ValueErrorAssigningToReference";
		internal const string ReferenceErrorAssigningToValue = "ReferenceErrorAssigningToValue";
		internal const string ElementKindUnsupported = "ElementKindUnsupported";
		internal const string ValueTextConversionError = "ValueTextConversionError";
		internal const string ValueTextExpected = "ValueTextExpected";
		internal const string ValueCannotBeLiteral = "ValueCannotBeLiteral";
		internal const string ValueEmbeddedXmlExpected = "ValueEmbeddedXmlExpected";
		internal const string ValueErrorInSoapText = "ValueErrorInSoapText";
		internal const string ValueKindUnsupported = "ValueKindUnsupported";
		internal const string CannotSerialize = "CannotSerialize";
		internal const string DataVersionNewer = "DataVersionNewer";
		internal const string DataVersionUnrecognized = "DataVersionUnrecognized";
		internal const string DataSaveCancelled = "DataSaveCancelled";
		internal const string DataSavePossibleDataLoss = "DataSavePossibleDataLoss";
		internal const string FlowControlNotFound = "FlowControlNotFound";
		internal const string ItemListNotFound = "ItemListNotFound";
		internal const string PropertyRedefinitionError = "PropertyRedefinitionError";
		internal const string TypeNotFound = "TypeNotFound";
		internal const string FileLoadFailed = "FileLoadFailed";
		internal const string FileNotFound = "FileNotFound";
		internal const string FileSaveFailed = "FileSaveFailed";
		internal const string CannotResumeFromState = "CannotResumeFromState";
		/// <summary>
		/// The value here differs from the name: lookups use the key "AssignmentConversionError",
		/// so renaming the resource entry must follow the value.
		/// </summary>
		internal const string AssignmentTypeConversionError = "AssignmentConversionError";
		internal const string AssemblyNotFound = "AssemblyNotFound";
		internal const string HostObjectNotFound = "HostObjectNotFound";
		internal const string InterfaceIdTypeCreationError = "InterfaceIdTypeCreationError";
		internal const string MethodNotStatic = "MethodNotStatic";
		internal const string MethodNotFoundOnInterface = "MethodNotFoundOnInterface";
		internal const string InterfaceNotFoundOnObject = "InterfaceNotFoundOnObject";
		internal const string MethodNotFoundOnInterfaceOfObject = "MethodNotFoundOnInterfaceOfObject";
		internal const string MethodLookupError = "MethodLookupError";
		internal const string ValueInvalidForType = "ValueInvalidForType";
		internal const string ValueMustBeReference = "ValueMustBeReference";
		internal const string ReferenceInvalidValue = "ReferenceInvalidValue";
		internal const string ParameterValueInaccessible = "ParameterValueInaccessible";
		internal const string CallReturnParameterExpected = "CallReturnParameterExpected";
		internal const string CallParameterCountWrong = "CallParameterCountWrong";
		internal const string ReferenceNameMissing = "ReferenceNameMissing";
		internal const string RuntimeRootMissing = "RuntimeRootMissing";
		internal const string FlowControlDirectReferenceError = "FlowControlDirectReferenceError";
		internal const string ReferenceNotFound = "ReferenceNotFound";
		internal const string RuntimeNeedsReassemblyForSetup = "RuntimeNeedsReassemblyForSetup";
		internal const string RuntimeNeedsReassemblyForRun = "RuntimeNeedsReassemblyForRun";
		internal const string XmlTypeAttributeNotFound = "XmlTypeAttributeNotFound";
		internal const string XmlFileValidationError = "XmlFileValidationError";
		internal const string XmlValidationError = "XmlValidationError";
		internal const string XmlStopAddValueNameMismatch = "XmlStopAddValueNameMismatch";
		internal const string XmlElementUnexpected = "XmlElementUnexpected";
		internal const string ValueUnserializable = "ValueUnserializable";
		internal const string XmlNodeNotFound = "XmlNodeNotFound";
		internal const string XmlElementReadError = "XmlElementReadError";
		internal const string XmlSoapConvertError = "XmlSoapConvertError";
		internal const string XmlTypeConvertError = "XmlTypeConvertError";
		internal const string XmlSoapReadError = "XmlSoapReadError";
		internal const string XmlClearNameSpacePrefixMismatch = "XmlClearNameSpacePrefixMismatch";
		internal const string XmlTypeVersionMismatch = "XmlTypeVersionMismatch";
		internal const string TestItemExpected = "TestItemExpected";
		internal const string ResultNotReference = "ResultNotReference";
		internal const string ResultNotFound = "ResultNotFound";
		internal const string ComparisonNotSupported = "ComparisonNotSupported";
		internal const string ComparisonResultsMapError = "ComparisonResultsMapError";
		internal const string UndoActionNotFound = "UndoActionNotFound";
		internal const string NameInvalid = "NameInvalid";
		internal const string TypeIdInvalid = "TypeIdInvalid";
		internal const string DefinitionInvalid = "DefinitionInvalid";
		internal const string ReferenceTypeInvalid = "ReferenceTypeInvalid";
		internal const string ElementValueNotAssignable = "ElementValueNotAssignable";
		internal const string LimitCriteriaTypeMismatch = "LimitCriteriaTypeMismatch";
		internal const string ParameterCountMismatch = "ParameterCountMismatch";
		internal const string ParameterValueTypeMismatch = "ParameterValueTypeMismatch";
		internal const string ParameterNotReference = "ParameterNotReference";
		internal const string FlowControlRedefinitionError = "FlowControlRedefinitionError";
		internal const string DuplicateSequenceContentKindMatchFound = "DuplicateSequenceContentKindMatchFound";
		internal const string DefintionEquals = "DefintionEquals";
		internal const string RuntimeEquals = "RuntimeEquals";
		internal const string HostObjectEquals = "HostObjectEquals";
		internal const string LabelEquals = "LabelEquals";
		internal const string Create_ = "Create_";
		internal const string TypeConversionError = "TypeConversionError";
		internal const string PropertyNotFound = "PropertyNotFound";
		internal const string PropertiesMismatch = "PropertiesMismatch";
		internal const string MethodCallMismatch = "MethodCallMismatch";
		internal const string MethodCallError = "MethodCallError";
		internal const string RoutineCallMismatch = "RoutineCallMismatch";
		internal const string RoutineCallError = "RoutineCallError";
		internal const string ErrorValueTitle = "ErrorValueTitle";
		internal const string ValueErrorDialogMessage = "ValueErrorDialogMessage";
		internal const string SequencesDirectoryName = "SequencesDirectoryName";
		internal const string GlobalVariables = "GlobalVariables";
		internal const string LocalVariables = "LocalVariables";
		internal const string Routines = "Routines";
		internal const string Routine = "Routine";
		internal const string Problems = "Problems";
		internal const string Summary = "Summary";
		internal const string SummarySeparator = "SummarySeparator";
		internal const string Disabled = "Disabled";
		internal const string Comment = "Comment";
		internal const string AssignExpressionItemEditorDefaultComment = "AssignExpressionItemEditorDefaultComment";
		internal const string DirectIOItemEditorDefaultComment = "DirectIOItemEditorDefaultComment";
		internal const string ExternalSequenceEditorDefaultComment = "ExternalSequenceEditorDefaultComment";
		internal const string FlowControlCallEditorDefaultComment = "FlowControlCallEditorDefaultComment";
		internal const string FlowControlEditorDefaultComment = "FlowControlEditorDefaultComment";
		internal const string InitializeEditorDefaultComment = "InitializeEditorDefaultComment";
		internal const string MainEditorDefaultComment = "MainEditorDefaultComment";
		internal const string ForLoopEditorDefaultComment = "ForLoopEditorDefaultComment";
		internal const string IfThenEditorDefaultComment = "IfThenEditorDefaultComment";
		internal const string GroupEditorDefaultComment = "GroupEditorDefaultComment";
		internal const string LimitCheckItemEditorDefaultComment = "LimitCheckItemEditorDefaultComment";
		internal const string PropertyEditorDefaultComment = "PropertyEditorDefaultComment";
		internal const string SequenceItemEditorDefaultComment = "SequenceItemEditorDefaultComment";
		internal const string TryCatchItemEditorDefaultComment = "TryCatchItemEditorDefaultComment";

		/// <summary>
		/// Builds the base name from the runtime type's namespace, so for SR it is
		/// "Agilent.TMFramework.Sequencing.Design.Res". Moving the class to another namespace
		/// changes which resource set is loaded.
		/// </summary>
		private SR()
		{
			Type type = this.GetType();
			string name = type.Namespace + ".Res";
			// The manager searches this assembly for the neutral resources and probes satellite
			// assemblies for other cultures. Nothing is loaded until the first lookup.
			m_rm = new ResourceManager(name, type.Module.Assembly);
		}

		/// <summary>
		/// Double-checked creation. The outer test skips the lock once the instance exists. The
		/// inner test stops two threads that both saw null from each building a manager.
		/// </summary>
		private static SR GetLoader()
		{
			if(s_loader == null)
			{
				lock(typeof(SR))
				{
					if(s_loader == null)
						s_loader = new SR();
				}
			}
			return s_loader;
		}

		public static string GetString(string name)
		{
			// The cast picks the (CultureInfo, string) overload. An uncast null would be ambiguous
			// with the params overload.
			return GetString((CultureInfo)null, name);
		}

		public static string GetString(string name, params object[] args)
		{
			// A null culture here flows into both the lookup and String.Format, so the text and
			// number formatting follow the current thread cultures.
			return GetString((CultureInfo)null, name, args);
		}

		public static string GetString(CultureInfo culture, string name)
		{
			SR sys = GetLoader();
			if(sys == null)
				return null;
			// ResourceManager returns null for a key missing from the requested culture and all
			// its fallbacks. It throws MissingManifestResourceException if no resource set can be
			// found at all.
			return sys.m_rm.GetString(name, culture);
		}

		public static string GetString(CultureInfo culture, string name, params object[] args)
		{
			// Delegates the lookup so that caching and culture fallback match the plain GetString
			// path exactly.
			string text = GetString(culture, name);
			// A missing key yields null rather than an exception, and no formatting is attempted
			// on it.
			if(text == null)
				return null;
			// With no arguments the text is returned as stored, so any "{0}" placeholders stay
			// literal. For example, GetString(FileNotFound) with no args returns the raw template,
			// while adding one argument substitutes it. A template that references more arguments
			// than are supplied makes String.Format throw FormatException.
			if(args != null && args.Length > 0)
				text = String.Format(culture, text, args);
			return text;
		}

		/// <summary>
		/// Object form of the lookup, for non-string resources, using the current UI culture. The
		/// caller must cast the result to the expected type.
		/// </summary>
		public static object GetObject(string name)
		{
			return GetObject((CultureInfo)null, name);
		}

		/// <summary>
		/// Same loader path as GetString. A missing key returns null, so callers must check before
		/// casting.
		/// </summary>
		public static object GetObject(CultureInfo culture, string name)
		{
			SR sys = GetLoader();
			if(sys == null)
				return null;
			// ResourceManager.GetObject applies the same culture fallback as GetString but returns
			// the stored object without converting it to text.
			return sys.m_rm.GetObject(name, culture);
		}
	}
}
