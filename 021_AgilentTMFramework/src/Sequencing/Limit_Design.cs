namespace Agilent.TMFramework.Sequencing
{
using System;
using Agilent.TMFramework.ComponentModel.LimitCheckers;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.Sequencing.Design;

//---------------------------------------------------------------------------------------
//Limit Check Item
public class LimitCheckItemRuntime : SequenceItemRuntime
{
    public const string MinimumName = "LowerLimit";
    public const string MaximumName = "UpperLimit";
    public const string MeasuredValueName = "MeasuredValue";
    public const string ComparisonTypeName = "ComparisonType";
    public const string CompareTypeIdName = "CompareTypeId";
    public const string LimitName = "Limit";
    public const string ReportPrefixName = "ReportPrefix";
    public const string ReportUnitsName = "ReportUnits";
    public const string ReportDigitsName = "ReportDigits";

    private NamedValue m_minimum;
    private ReferenceValueAccessor m_minimumValueAccessor;
    private TwoSidedLimitChecker m_limitChecker = new TwoSidedLimitChecker();
    private SingleSidedLimitChecker m_equalityChecker = new SingleSidedLimitChecker();
    private bool m_equalityCheck = false;
    private NamedValue m_maximum;
    private ReferenceValueAccessor m_maximumValueAccessor;
    private NamedValue m_measuredValue;
    private ReferenceValueAccessor m_measuredValueAccessor;
    private NamedValue m_reportPrefix;
    private NamedValue m_reportUnits;
    private NamedValue m_reportDigits;

    public LimitCheckItemRuntime()
    {
    }

    protected override bool UserAssemble()
    {
        m_limitChecker = new TwoSidedLimitChecker();
        m_equalityChecker = new SingleSidedLimitChecker();

        // A definition without "LowerLimit" is treated as a single-sided check against "Limit". In
        // that case "UpperLimit" is never read.
        m_minimum = (NamedValue) Definition.Properties.Find(MinimumName);
        if (m_minimum == null)
        {
            m_minimum = (NamedValue)Definition.Properties.Find(LimitName);
            m_equalityCheck = true;
        }
        m_maximum = (NamedValue) Definition.Properties.Find(MaximumName);
        m_measuredValue = (NamedValue) Definition.Properties.Find(MeasuredValueName);
        NamedValue compareType = (NamedValue) Definition.Properties.Find(CompareTypeIdName);
        // The comparison type is resolved before anything else is built, so a bad identifier fails
        // assembly before any checker is configured.
        Type type = SequenceDefinition.GetType(compareType.Text);
        if (type == null)
        {
            throw new ArgumentException(SR.GetString("TypeIdInvalid", compareType.Text));
        }
        NamedValue comparisonType = (NamedValue) Definition.Properties.Find(ComparisonTypeName);

        m_reportPrefix = (NamedValue)Definition.Properties.Find(ReportPrefixName);
        m_reportUnits = (NamedValue)Definition.Properties.Find(ReportUnitsName);
        m_reportDigits = (NamedValue)Definition.Properties.Find(ReportDigitsName);

        Decorations decorations = this.BuildDecorations(type);

        // Reference-kind limits are read on every run through an accessor. Literal limits are
        // fixed once here.
        m_measuredValueAccessor = new ReferenceValueAccessor(RuntimeRoot, m_measuredValue, m_measuredValue.Text);

        if (m_minimum.Kind == TextKind.Reference)
        {
            m_minimumValueAccessor = new ReferenceValueAccessor(RuntimeRoot, m_minimum, m_minimum.Text);
        }
        else
        {
            if (m_equalityCheck)
            {
                m_equalityChecker.Limit = m_minimum.GetValue();
            }
            else
            {
                m_limitChecker.LowerLimit = m_minimum.GetValue();
            }
        }

        if (!m_equalityCheck)
        {
            if (m_maximum.Kind == TextKind.Reference)
            {
                m_maximumValueAccessor = new ReferenceValueAccessor(RuntimeRoot, m_maximum, m_maximum.Text);
            }
            else
            {
                m_limitChecker.UpperLimit = m_maximum.GetValue();
            }
        }
        if (m_equalityCheck)
        {
            m_equalityChecker.CompareType = type;
            if (m_equalityChecker.CompareType == null)
            {
                throw new ArgumentException(SR.GetString("TypeIdInvalid", compareType.Text));
            }
            m_equalityChecker.ComparisonType = (SingleSidedComparisonType) comparisonType.GetValue();
            m_equalityChecker.ReportingName = ReportingName;
            m_equalityChecker.Locator = Locator;
            m_equalityChecker.Decorations = decorations;
            // The checker is registered as the run object before Assemble, and UserRun reports its
            // Outcome as this item's outcome.
            SetRunObject(m_equalityChecker);
            m_equalityChecker.Assemble();
        }
        else
        {
            // This resolves the same identifier as type above, so the null test repeats the
            // earlier check.
            m_limitChecker.CompareType = SequenceDefinition.GetType(compareType.Text);
            if (m_limitChecker.CompareType == null)
            {
                throw new ArgumentException(SR.GetString("TypeIdInvalid", compareType.Text));
            }
            m_limitChecker.ComparisonType = (TwoSidedComparisonType) comparisonType.GetValue();
            m_limitChecker.ReportingName = ReportingName;
            m_limitChecker.Locator = Locator;
            m_limitChecker.Decorations = decorations;
            SetRunObject(m_limitChecker);
            m_limitChecker.Assemble();
        }
        return true;
    }

    protected override void UserRun()
    {
        if (m_equalityCheck)
        {
            // The measured value is always re-read. A limit is only refreshed when it came from a
            // reference, otherwise the value set at assembly is kept.
            m_equalityChecker.MeasuredValue = m_measuredValueAccessor.GetReferenceValue();
            if (m_minimumValueAccessor != null)
            {
                m_equalityChecker.Limit = m_minimumValueAccessor.GetReferenceValue();
            }
            m_equalityChecker.Check();
            ItemOutcome = m_equalityChecker.Outcome;
        } else {
            m_limitChecker.MeasuredValue = m_measuredValueAccessor.GetReferenceValue();
            if (null != m_minimumValueAccessor)
            {
                m_limitChecker.LowerLimit = m_minimumValueAccessor.GetReferenceValue();
            }
            if (null != m_maximumValueAccessor)
            {
                m_limitChecker.UpperLimit = m_maximumValueAccessor.GetReferenceValue();
            }

            m_limitChecker.Check();
            ItemOutcome = m_limitChecker.Outcome;
        }

    }
    //Assumes compareType is not null
    private Decorations BuildDecorations(Type compareType)
    {
        Decorations decorations = null;
        if (compareType == typeof(string))
        {
            StringDecorations specificDecoration = new StringDecorations();
            decorations = specificDecoration;
        }
        else if(compareType == typeof(double) || compareType == typeof(float))
        {
            FloatDecorations specificDecoration = new FloatDecorations();
            if(m_reportUnits != null)
            {
                specificDecoration.Units = m_reportUnits.Text;
            }
            if(m_reportPrefix != null)
            {
                specificDecoration.Prefix = (SiPrefix) m_reportPrefix.GetValue();
            }
            if(m_reportDigits != null)
            {
                // The stored value is cast straight to short, so the property must hold a boxed
                // short.
                specificDecoration.SignificantDigits = (short) m_reportDigits.GetValue();
            }
            decorations = specificDecoration;
        }
        else if(compareType == typeof(Int64) || compareType == typeof(byte) || compareType==typeof(Int16) || compareType == typeof(Int32))
        {
            IntegerDecorations specificDecoration = new IntegerDecorations();
            decorations = specificDecoration;
        }
        else
        {
            decorations = new Decorations();
        }
        return decorations;
    }
}
}

namespace Agilent.TMFramework.Sequencing.Design
{
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.LimitCheckers;
using Agilent.TMFramework.ResultsManagement;

//---------------------------------------------------------------------------------------
/// <summary>
/// Provides a way to invoke a method on an object during sequence execution.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
public class MethodCallDefinition : NamedDefinition, ISequenceSerializable
{
    private const string s_methodCallDefaultName = "Undefined";
    private const int s_methodCallVersion = 4;
    private const string s_interfaceIdName = "InterfaceId";
    private const string s_methodNameName = "Method";
    private const string s_parameterDefinitionName = "Parameter";

    private string m_interfaceId;
    private string m_methodName;
    private NamedValueList m_parameters;

    public MethodCallDefinition()
    {
        m_serializedName = s_methodCallDefaultName;
    }

    /// <summary>
    /// Returns a readable form of the method call.  This may be invoked under a
    /// partially specified or incorrectly specified ParameterList.  Because of
    /// this, exceptions are intentionally swallowed.
    /// </summary>
    public override string ToString()
    {
        string result = string.Empty;
        try
        {
            int parameterIndex = 0;
            if (Parameters == null || Parameters.Count == 0)
            {
                result = MethodName + "()";
            }
            else
            {
                // This is a looser test than HasReturnValue. Any name containing "_Return" after
                // its first character is shown as "x = ", whether or not it matches the method
                // name.
                if ((Parameters[0].Name.IndexOf("_Return") > 0))
                {
                    result = Parameters[0].Text + " = ";
                    parameterIndex++;
                }
                result = result + MethodName + "( ";
                string delimiter = "";
                for (; parameterIndex < Parameters.Count; parameterIndex++)
                {
                    NamedValue parameter = Parameters[parameterIndex];
                    result = result + delimiter + parameter.ToString();
                    delimiter = ", ";
                }
                result = result + ")";
            }
        }
        catch
        {
            result = "Invalid Method Call";
        }
        // Any failure while formatting a half-built definition shows as "Invalid Method Call" and
        // never escapes ToString.
        return TruncateSummary(result);
    }

    [Browsable(false)]
    public override string Name
    {
        get { return base.Name; }
        set { base.Name = value; }
    }

    /// <summary>
    /// Gets or sets an identifier for the object being called.  Must be the
    /// fully qualified name of the type of the object.  This may be empty, in
    /// which case the object is assumed to be an IAppEnvironment.
    /// </summary>
    [DefaultValue("")]
    public string InterfaceId
    {
        get { return m_interfaceId; }

        set
        {
            // The comparison runs before trimming, so a value that differs only by whitespace
            // still validates and registers an undo step.
            if (m_interfaceId == value)
            {
                return;
            }
            string id = string.Empty;
            if (value != null)
            {
                id = value.Trim();
            }
            Validation.ValidateTypeId(id);

            if (AllowUndo)
            {
                RegisterUndoAction(new PropertyUndoAction(this, s_interfaceIdName));
            }
            m_interfaceId = id;
            RaiseDefinitionChangeEvent();
        }
    }

    /// <summary>
    /// Gets or sets method name on the specified object that should be called.
    /// </summary>
    [DefaultValue("")]
    [XmlElement(s_methodNameName)]
    public string MethodName
    {
        get { return m_methodName; }
        set
        {
            if (m_methodName == value)
            {
                return;
            }

            string methodName = string.Empty;
            if (value != null)
            {
                methodName = value.Trim();
            }
            // Renaming revalidates against the existing parameters. A name that no longer matches
            // them is rejected before any state changes.
            ValidateMethodName(methodName);

            if (AllowUndo)
            {
                RegisterUndoAction(new PropertyUndoAction(this, "MethodName"));
            }
            m_methodName = methodName;
            RaiseDefinitionChangeEvent();
        }
    }

    /// <summary>
    /// Defines how the method's parameters, including the return value, are to be defined.
    ///</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [XmlElement(s_parameterDefinitionName)]
    [Description("Define what to do with the method's parameters, including the return value, if any.")]
    public NamedValueList Parameters
    {
        get { return m_parameters; }
        set
        {
            if (value == null && m_parameters == null)
            {
                return;
            }
            if (m_parameters != null && m_parameters.Equals(value))
            {
                return;
            }

            // This is checked against the current method name, so a parameter list that does not
            // match throws here and the old list is kept.
            ValidateMethodCall(m_methodName, value);


            if (AllowUndo)
            {
                RegisterUndoAction(new PropertyUndoAction(this, "Parameters"));
            }
            // The handler is moved from the old list to the new one, so changes to a replaced list
            // no longer raise events on this definition.
            if (m_parameters != null)
            {
                m_parameters.DefinitionChanged -= new DefinitionChangeEventHandler(OnChildChanged);
            }
            m_parameters = value;
            if (m_parameters != null)
            {
                m_parameters.DefinitionChanged += new DefinitionChangeEventHandler(OnChildChanged);
            }
            RaiseDefinitionChangeEvent();
        }
    }



    /// <summary>
    /// Serializes data from the serializer into the derived class properties.
    /// </summary>
    /// <param name="serializer">The serializer containing serialized data for this object.</param>
    protected override void SerializeData(SequenceSerializer serializer)
    {
        serializer.SetDataVersion(typeof(MethodCallDefinition).FullName, s_methodCallVersion);
        base.SerializeData(serializer);

        serializer.AddValue(s_interfaceIdName, m_interfaceId, false);
        serializer.AddValue(s_methodNameName, m_methodName, false);

        if (m_parameters != null) {
            foreach (NamedValue parameter in m_parameters) {
                serializer.AddValue(s_parameterDefinitionName, parameter, false);
            }
        }
    }

    /// <summary>
    /// Deserializes data into the serializer from the derived class properties.
    /// </summary>
    /// <param name="serializer">The serializer that holds the serialized data.</param>
    protected override void DeserializeData(SequenceSerializer serializer)
    {
        int dataVersion = CheckVersion(serializer, s_methodCallVersion, typeof(MethodCallDefinition).FullName);

        base.DeserializeData(serializer);

        m_interfaceId = serializer.GetString(s_interfaceIdName);

        // Files at data version 3 may still name the interface by the renamed namespace. The
        // prefix and the following dot are replaced, so
        // "Agilent.TMFramework.TMComponentModel.Design.IFoo" becomes
        // "Agilent.TMFramework.Sequencing.Design.IFoo". Versions 1, 2 and 4 are read unchanged.
        if (dataVersion == 3 && m_interfaceId != null)
        {
            string oldNamespace = "Agilent.TMFramework.TMComponentModel.Design";
            string newNamespace = "Agilent.TMFramework.Sequencing.Design";
            if (m_interfaceId.IndexOf(oldNamespace) == 0)
            {
                m_interfaceId = string.Format("{0}.{1}", newNamespace, m_interfaceId.Substring(oldNamespace.Length + 1));
            }
            else
            {
                oldNamespace = "Agilent.TMFramework.TMComponentModel.Sequencing";
                if (m_interfaceId.IndexOf(oldNamespace) == 0)
                {
                    m_interfaceId = string.Format("{0}.{1}", "Agilent.TMFramework.Sequencing", m_interfaceId.Substring(oldNamespace.Length + 1));
                }
            }
        }

        // Version 1 files stored the method name under the element "Routine". Every later version
        // uses "Method".
        if (dataVersion == 1)
        {
            m_methodName = serializer.GetString("Routine");
        }
        else
        {
            m_methodName = serializer.GetString(s_methodNameName);
        }

        // A fresh list is always built, even when no parameters exist. After loading, Parameters
        // is never null, and the change handler is attached once the whole list is filled.
        m_parameters = new NamedValueList();
        m_parameters.Parent = this;

        string parameterName = s_parameterDefinitionName;
        // Version 2 files wrote each parameter as "Argument". Every other version writes it as
        // "Parameter".
        if (dataVersion == 2)
        {
            parameterName = "Argument";
        }
        // Each GetValue consumes one matching element, so this loop reads every repeated parameter
        // in file order. That order matters because a return value, if present, must be the first
        // entry.
        while (serializer.Contains(parameterName))
        {
            NamedValue parameter = (NamedValue) serializer.GetValue(parameterName,
                                                                    typeof (NamedValue));
            m_parameters.Add(parameter);
        }
        m_parameters.DefinitionChanged += new DefinitionChangeEventHandler(OnChildChanged);
    }

    /// <summary>
    /// Deserializes attributes from the serializer into the derived class.
    /// </summary>
    /// <param name="serializer">The serializer that holds for this object.</param>
    protected override void DeserializeAttributes(SequenceSerializer serializer)
    {
        CheckVersion(serializer, s_methodCallVersion, typeof(MethodCallDefinition).FullName);
        base.DeserializeAttributes(serializer);
    }

    public override ProblemList Validate()
    {
        ProblemList problems = base.Validate();
        // Each check is caught on its own, so one definition can report both an interface problem
        // and a method-call problem.
        try
        {
            Validation.ValidateTypeId(m_interfaceId);
        }
        catch (Exception exception)
        {
            Problem problem = new ProblemExceptionWrapper(new ProblemLocation(s_interfaceIdName, ProblemIdKind.Property), exception);
            problem.LocationHint = FullName + ".InterfaceId";
            Problem.Add(ref problems, problem);
        }
        try
        {
            ValidateMethodCall(m_methodName, m_parameters);
        }
        catch (Exception exception)
        {
            Problem problem =
                new ProblemExceptionWrapper(new ProblemLocation("MethodCall", ProblemIdKind.Property), exception);
            problem.LocationHint = FullName + ".MethodCall";
            Problem.Add(ref problems, problem);
        }
        return problems;
    }

    private void ValidateMethodName(string name)
    {
        ValidateMethodCall(name, m_parameters);
    }

    private void ValidateMethodCall(string methodName, NamedValueList parameters)
    {
        // Don't validate empty lists.
        if (parameters == null || parameters.Count == 0)
        {
            return;
        }

        Type[] paramTypes = GetParameterTypes(methodName, parameters);

        string returnTypeId = string.Empty;
        if (HasReturnValue(methodName, parameters))
        {
            returnTypeId = parameters[0].TypeId;
        }
        // The target type comes from the interface identifier, which the InterfaceId setter and
        // Validate check separately.
        Type type = SequenceDefinition.GetType(m_interfaceId);

        MethodBase method = GetMethodBase(type, returnTypeId, methodName, paramTypes);

        // Once the method is resolved, the return slot and every out parameter must be references,
        // because a literal value cannot receive the result. Parameter slots are shifted by one
        // when the first entry holds the return value.
        if (method != null && Builder != null && Builder.AllowReferenceValidation)
        {
            int paramDelta = 0;
            if (returnTypeId != string.Empty)
            {
                paramDelta = 1;
                if (parameters[0].Kind != TextKind.Reference)
                {
                    throw new ArgumentException(SR.GetString("ParameterNotReference", parameters[0].Name));
                }
            }
            ParameterInfo[] methodParams = method.GetParameters();
            for (int i = 0; i < methodParams.Length; i++)
            {
                if (methodParams[i].IsOut)
                {
                    // This indexes the list by the method's parameter position plus the shift.
                    // GetParameterTypes has already checked that a found MethodInfo has the same
                    // count, so the index stays in range for methods.
                    if (parameters[i + paramDelta].Kind != TextKind.Reference)
                    {
                        throw new ArgumentException(SR.GetString("ParameterNotReference", parameters[i + paramDelta].Name));
                    }
                }
            }
        }
    }

    private static Type[] GetParameterTypes(string methodName, NamedValueList parameters)
    {
        int offset = 0;
        NamedValue parameter = null;

        // Look at the first parameter to see if the method has a return value.
        if (HasReturnValue(methodName, parameters))
        {
            offset = 1;

            // Verify that the first parameter has a known type.
            parameter = parameters[0];
            if (SequenceDefinition.GetType(parameter.TypeId) == null)
            {
                throw new ArgumentException(SR.GetString("TypeIdInvalid", parameter.TypeId));
            }
        }

        // Look at each parameter to find the parameter types.
        Type[] paramTypes = new Type[parameters.Count - offset];
        for (int i = offset; i < parameters.Count; i++)
        {
            parameter = parameters[i];
            if (parameter == null)
            {
                throw new ArgumentNullException("Parameters[" + i.ToString() + "]");
            }
            Type type = SequenceDefinition.GetType(parameter.TypeId);
            if (type == null)
            {
                throw new ArgumentException(SR.GetString("TypeIdInvalid", parameter.TypeId));
            }
            paramTypes[i - offset] = type;
        }
        return paramTypes;
    }

    /// <summary>
    /// Searches for a method on an object based on a method's parameter types and optionally return type.
    /// Returns a MethodInfo or ConstructorInfo, throws exception if not.
    /// </summary>
    private static MethodBase GetMethodBase(Type type, string returnTypeId, string methodName, Type[] parameterTypes)
    {
        // Find the correct method on the target object
        MethodInfo method = GetMethodInfo(type, methodName, parameterTypes);
        // If no method with this name exists, a constructor matching the parameter types is tried
        // instead. The declared return type, if any, must be able to hold an instance of the
        // target type.
        if (method == null)
        {
            // If this runtimeComponent does not have the target method look to see if there is a constructor.
            ConstructorInfo constructor = type.GetConstructor(parameterTypes);
            if (constructor == null)
            {
                throw new ArgumentException(SR.GetString("MethodNotFoundOnInterface", methodName, type.FullName));
            }
            else
            {
                Type returnType = SequenceDefinition.GetType(returnTypeId);
                // If constructor, ensure method returnType is object-type being constructed
                if (returnType != null && !returnType.IsAssignableFrom(type))
                {
                    // Return type of method and constructor do not match.
                    throw new ArgumentException(SR.GetString("MethodLookupError", methodName, type.FullName));
                }
                return constructor;
            }
        }
        else
        {
            return method;
        }
    }

    /// <summary>
    /// This checks a call against a given type without using InterfaceId or reference checks. It
    /// returns silently when the type or the call is missing, and otherwise throws when no match
    /// exists.
    /// </summary>
    internal static void ValidateMethodSignature(Type type, MethodCallDefinition methodCall)
    {
        if (type == null || methodCall == null)
        {
            return;
        }

        Type[] paramTypes = GetParameterTypes(methodCall.MethodName, methodCall.Parameters);

        string returnTypeId = string.Empty;
        if (HasReturnValue(methodCall))
        {
            returnTypeId = methodCall.Parameters[0].TypeId;
        }

        GetMethodBase(type, returnTypeId, methodCall.MethodName, paramTypes);
    }

    /// <summary>
    /// Method to search for appropriately-named method on provided type.
    /// Returns MethodInfo meeting criteria, or null if not found.
    /// </summary>
    /// <param name="type">Type on which to perform search for methodName.</param>
    /// <param name="methodName">Name of method to search for on provided type.</param>
    /// <param name="paramTypes">List of types corresponding to parameters of method being searched for.  May be null if method
    /// takes no parameters.</param>
    /// <returns>A MethodInfo corresponding to the appropriately named method on the type provided.</returns>
    internal static MethodInfo GetMethodInfo(Type type, string methodName, Type[] paramTypes)
    {
        Type typeAssigned = type;
        MethodInfo method = null;
        try
        {
            // For interfaces, the inherited interfaces are searched first, and the first one
            // declaring the name wins. After that, the search walks the BaseType chain of the type
            // itself.
            if (type.IsInterface)
            {
                // In this case, we have to find the base interface that actually
                // defines the method we are looking for.
                Type[] interfaces = type.GetInterfaces();
                foreach (Type i in interfaces)
                {
                    method = i.GetMethod(methodName);
                    if (method != null)
                    {
                        typeAssigned = i;
                        break;
                    }
                }
            }
            if (method == null)
            {
                typeAssigned = type;
                while (method == null && typeAssigned != null)
                {
                    // This one function can throw 2 different exceptions.
                    // If the method  is not there it returns null, in which case
                    // we cycle up the inheritance chain.
                    // If there is an ambiguity match then we throw the exception,    
                    // we can't have ambiguous matches without giving hints on the parameter types.
                    method = typeAssigned.GetMethod(methodName);
                    if (method == null)
                    {
                        typeAssigned = typeAssigned.BaseType;
                    }
                }
            }
            // Matching by name alone can return a method with the wrong signature. Here the count
            // must match, each supplied type must be assignable to its parameter, and for out
            // parameters the reverse must also hold.
            if (method != null && paramTypes != null)
            {
                // this is an important verification
                // we know the method has been found but gets a last chance to be thrown away
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length != paramTypes.Length)
                {
                    throw new ArgumentException(SR.GetString("ParameterCountMismatch", paramTypes.Length, methodName));
                }

                for (int i = 0; i < parameters.Length; i++)
                {
                    if (!parameters[i].ParameterType.IsAssignableFrom(paramTypes[i])
                        || (parameters[i].IsOut && !paramTypes[i].IsAssignableFrom(parameters[i].ParameterType)))
                    {
                        throw new
                            ArgumentException(SR.GetString("ParameterValueTypeMismatch", i.ToString(), parameters[i].ParameterType.FullName, paramTypes[i].FullName));
                    }
                }
            }
        }
        catch (AmbiguousMatchException)
        {
            // the exceptions thrown here are for a method lookup with paramtypes reaquest
            // the no paramtype reaquest should never fail
            if (paramTypes == null)
            {
                return null;
            }

            // to find out if the type provided has customized the getMethod overload to
            // allow for this reaquest we use the typeAssigned information.
            try
            {
                // The retry uses the type where the search stopped. Overloads declared only on a
                // type further up the chain may still not be found.
                method = typeAssigned.GetMethod(methodName, paramTypes);
            }
            catch (Exception z2)
            {
                throw new ArgumentException(SR.GetString("MethodLookupError", methodName, typeAssigned.FullName), z2);
            }
        }
        catch (Exception z)
        {
            // Unable to find method on assigned type
            throw new ArgumentException(SR.GetString("MethodLookupError", methodName, type.FullName), z);
        }
        return method;
    }
    /// <summary>
    /// Method to determine whether a methodCall has a return value.
    /// </summary>
    /// <param name="methodName">The method to be evaluated.</param>
    /// <param name="parameters">The NamedValueList of parameters to evaluate.</param>
    /// <returns>True if the method takes a return value as its first parameter.</returns>
    public static bool HasReturnValue(string methodName, NamedValueList parameters)
    {
        if (methodName == null || methodName.Length == 0 || parameters == null || parameters.Count == 0)
        {
            return false;
        }
        // A return value is recognised only by naming convention: the first parameter is called
        // "<MethodName>_Return". For example, for method "Read" the first entry must be named
        // "Read_Return".
        return parameters[0].Name == methodName + "_Return";
    }
    /// <summary>
    /// Method to determine whether a methodCall has a return value.
    /// </summary>
    /// <param name="methodCall">The MethodCallDefinition to evaluate.</param>
    /// <returns>True if the method takes a return value as its first parameter.</returns>
    public static bool HasReturnValue(MethodCallDefinition methodCall)
    {
        if (methodCall == null)
        {
            return false;
        }
        return HasReturnValue(methodCall.MethodName, methodCall.Parameters);
    }
}
//---------------------------------------------------------------------------------------
/// <summary>
/// Defines a list of sequence items.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
[XmlType(Namespace = "urn:Agilent.TMFramework.Sequencing:Sequence-1")]
public class NamedItemList : NamedDefinition, ISequenceSerializable
{
    private const string s_itemListDefinitionDefaultName = "ItemList";
    private const int s_itemListDefinitionVersion = 1;
    private const string s_itemDefinitionName = "Item";
    private const string s_xmlTypeIdName = "type";
    private const string s_reportingName = "ReportingName";

    private string m_reportingName;
    private ItemList m_items;

    public NamedItemList()
    {
        m_serializedName = s_itemListDefinitionDefaultName;
        m_items = new ItemList();
        m_items.Parent = this;
        m_items.DefinitionChanged += new DefinitionChangeEventHandler(OnChildChanged);
    }

    /// <summary>
    /// Defines the reporting name of the named item list.
    /// </summary>
    [DefaultValue("")]
    [Description("Define the unique name for reporting results.")]
    public string ReportingName
    {
        get { return m_reportingName; }

        set
        {
            if (m_reportingName == value)
            {
                return;
            }

            if (AllowUndo)
            {
                RegisterUndoAction(new PropertyUndoAction(this, s_reportingName));
            }
            m_reportingName = value;
            RaiseDefinitionChangeEvent();
        }
    }

    /// <summary>
    /// The sequence items contained in the new, named list of items.
    /// </summary>
    [XmlElement(s_itemDefinitionName)]
    [Browsable(false)]
    public ItemList Items
    {
        get { return m_items; }

        set
        {
            if (m_items == null && value == null)
            {
                return;
            }
            if (m_items != null && m_items.Equals(value))
            {
                return;
            }
            if (value != null)
            {
                // Can't set this property to an invalid value.
                ProblemList problems = null;
                for (int itemIndex = 0; itemIndex < value.Count; itemIndex++)
                {
                    SequenceItemDefinition item = value[itemIndex];
                    ProblemList.Merge(ref problems, item.Validate(), "Items", itemIndex);
                }
                if (null != problems)
                {
                    throw new ArgumentException(Validation.ProblemsDescription(problems));
                }
            }

            if (AllowUndo)
            {
                RegisterUndoAction(new PropertyUndoAction(this, "Items"));
            }
            if (m_items != null)
            {
                m_items.DefinitionChanged -= new DefinitionChangeEventHandler(OnChildChanged);
            }
            // Setting null installs an empty list, so Items is never null after construction.
            if (value == null)
            {
                m_items = new ItemList();
            }
            else
            {
                m_items = value;
            }
            m_items.Parent = this;
            m_items.DefinitionChanged += new DefinitionChangeEventHandler(OnChildChanged);
            RaiseDefinitionChangeEvent();
        }
    }

    public void AddItem(SequenceItemDefinition itemDefinition)
    {
        m_items.Add(itemDefinition);
    }

    public void InsertItem(SequenceItemDefinition itemDefinition, int itemIndex)
    {
        m_items.Insert(itemIndex, itemDefinition);
    }

    public SequenceItemDefinition RemoveItem(int itemIndex)
    {
        SequenceItemDefinition result = m_items[itemIndex];
        m_items.RemoveAt(itemIndex);
        return result;
    }

    public void DeleteItem(int itemIndex)
    {
        RemoveItem(itemIndex);
    }

    public void DeleteAllItems()
    {
        // Deleting from the end backwards keeps the remaining indices valid while the list
        // shrinks.
        for (int i = m_items.Count-1; i >=0; i--)
        {
            DeleteItem(i);
        }
    }

    /// <summary>
    /// Serializes data into the serializer from the derived class properties.
    /// </summary>
    /// <param name="serializer">The serializer that will hold the serialized data.</param>
    protected override void SerializeData(SequenceSerializer serializer)
    {
        serializer.SetDataVersion(typeof(NamedItemList).FullName, s_itemListDefinitionVersion);
        base.SerializeData(serializer);

        // An empty reporting name is left out of the file, and loading only sets it when the
        // element is present.
        if (m_reportingName != null && m_reportingName.Length > 0)
        {
            serializer.AddValue(s_reportingName, m_reportingName, false);
        }

        foreach (SequenceItemDefinition item in m_items)
        {
            serializer.AddValue(s_itemDefinitionName, item, false);
        }
    }

    /// <summary>
    /// Deserializes data from the serializer into the derived class properties.
    /// </summary>
    /// <param name="serializer">The serializer containing serialized data for this object.</param>
    protected override void DeserializeData(SequenceSerializer serializer)
    {
        CheckVersion(serializer, s_itemListDefinitionVersion, typeof(NamedItemList).FullName);

        base.DeserializeData(serializer);

        if (serializer.Contains(s_reportingName))
        {
            m_reportingName = serializer.GetString(s_reportingName);
        }

        // Undo is turned off while loading, so items read from a file are not recorded as user
        // edits. It is turned back on afterwards.
        m_items.AllowUndo = false;
        while (serializer.Contains(s_itemDefinitionName))
        {
            // Determine the item type based upon the item element's 'xs:type' attribute.
            string itemDefinitionType = typeof(SequenceItemDefinition).FullName;
            if (serializer.Contains("xs:type"))
            {
                string xmlTypeName = serializer.GetString("xs:type");
                itemDefinitionType = ConvertXmlTypeToDefinitionTypeId(serializer, xmlTypeName);
                if (itemDefinitionType.Length == 0)
                {
                    throw new System.Runtime.Serialization.SerializationException(SR.GetString("XmlElementReadError", "Item(" + serializer.GetString(s_nameOfName) + ")", serializer.ReaderLineNumber, serializer.ReaderLinePosition));
                }
            }

            AddItem((SequenceItemDefinition) serializer.GetValue(s_itemDefinitionName, SequenceDefinition.GetType(itemDefinitionType)));
        }
        m_items.AllowUndo = true;
    }

    private string ConvertXmlTypeToDefinitionTypeId(SequenceSerializer serializer, string xmlTypeName)
    {
        // This is a sequence file before sequence content type was created.
        if (xmlTypeName == "tm:FlowControlItem")
        {
            return typeof(FlowControlItemDefinition).FullName;
        }

        // Look up the sequence content type from the xml type.
        string contentTypeId = string.Empty;
        // This matches on a substring, so the first registered kind whose XmlTypeId appears
        // anywhere in the attribute wins. It returns empty when none match.
        string xmlType = serializer.GetString("xs:type");
        foreach (SequenceContentKind contentKind in SequenceHost.SequenceContentKinds)
        {
            if (xmlType.IndexOf(contentKind.XmlTypeId) >= 0)
            {
                contentTypeId = contentKind.DefinitionTypeId;
                break;
            }
        }
        return contentTypeId;
    }

    /// <summary>
    /// Deserializes attributes from the serializer into the derived class.
    /// </summary>
    /// <param name="serializer">The serializer that holds for this object.</param>
    protected override void DeserializeAttributes(SequenceSerializer serializer)
    {
        CheckVersion(serializer, s_itemListDefinitionVersion, typeof(NamedItemList).FullName);
        base.DeserializeAttributes(serializer);
    }

    /// <summary>
    /// See ISequenceDefinition.Validate
    /// </summary>
    public override ProblemList Validate()
    {
        ProblemList problems = base.Validate();
        for (int itemIndex = 0; itemIndex < Items.Count; itemIndex++)
        {
            SequenceItemDefinition item = Items[itemIndex];
            ProblemList.Merge(ref problems, item.Validate(), "Items", itemIndex);
        }
        return problems;
    }
}
}
