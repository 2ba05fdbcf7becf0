using System;
using System.Collections;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// Provides simplified access to back-end data store serialization.  Most
    /// test modules should only need to use this class to record results.
    /// </summary>
    /// <remarks>
    /// To record more complicated results (e.g. problems with overlapping
    /// object lifetimes), use combinations of the <see cref="ResultsRecord"/>
    /// types provided with the framework.
    /// </remarks>
    public sealed class Results
    {
        /// <summary>
        /// Passed to the shared default manager as its reclaim flag. See the Publish remarks.
        /// </summary>
        private const bool c_reclaim = true;
        
        /// <summary>
        /// A single manager is shared by every caller in the process, so the current field and any
        /// open records are process-wide state.
        /// </summary>
        private static ResultsManager s_resultsManager = null;
        public Results()
        {
        }

        /// <summary>
        /// Creates the shared manager on first use with the default root "/", separator "/" and
        /// backup "..".
        /// </summary>
        private static ResultsManager Manager
        {
            get
            {
                // The null test happens outside the lock and is repeated inside it, so only the
                // first caller to take the lock constructs the shared manager.
                if (s_resultsManager == null)
                {
                    // Locking on typeof(Results) shares the lock with any other code that locks on
                    // the same public Type object.
                    lock (typeof(Results))
                    {
                        if (s_resultsManager == null)
                        {
                            s_resultsManager = new ResultsManager(ResultNames.c_defaultRoot, ResultNames.c_defaultSeparator, ResultNames.c_defaultBackup, c_reclaim);
                        }
                    }
                }

                return s_resultsManager;
            }
        }

        /// <summary>
        /// Passes through to the manager type's static settings, so reading it does not create the
        /// shared manager.
        /// </summary>
        internal static IDictionary InitialConfigurationSettings
        {
            get
            {
                return ResultsManager.InitialConfigurationSettings;
            }
        }

        /// <summary>
        /// Sets the current field (a hidden state in the results manager), which
        /// you can then augment with additional value, condition and reading information
        /// that will get attached onto that field's node.
        /// </summary>
        /// <param name="fieldPath">The field path to use as the current field.</param>
        public static void SetCurrentField(string fieldPath)
        {
            Manager.SetCurrentField(fieldPath);
        }

        /// <summary>
        /// Gets the path of the current field (a hidden state in the results manager)
        /// inside the record store.
        /// </summary>
        /// <returns>The full path to the current field inside the record store.</returns>
        public static string GetCurrentField()
        {
            return Manager.GetCurrentField();
        }

        /// <summary>
        /// Gets or sets the field path of the current field inside the record store.
        /// </summary>
        public static string CurrentField
        {
            get
            {
                return Manager.CurrentField;
            }

            set
            {
                Manager.CurrentField = value;
            }
        }

        /// <summary>
        /// Attaches a value of type double to the specified location in the record
        /// store.
        /// </summary>
        /// <param name="fieldPath">The full or partial path at which to attach the value.</param>
        /// <param name="value">The value to attach.</param>
        /// <param name="prefix">The SI Prefix (see ISO/IEC 80000:2009) to use in
        /// scaling the value.</param>
        /// <param name="units">The units string to use when attaching the value.</param>
        /// <param name="significantDigits">The number of digits after the decimal
        /// (after scaling) to use in the uncertainty field.</param>
        public static void AddValue(string fieldPath, double value, SiPrefix prefix, string units, int significantDigits)
        {
            Manager.AddValue(fieldPath, value, prefix, units, significantDigits);
        }

        /// <summary>
        /// Attaches a value of type long to the specified location in the record
        /// store, using the 0-th power of ten as the value's scale factor.
        /// </summary>
        /// <param name="fieldPath">The full or partial path at which to attach the value.</param>
        /// <param name="value">The value to attach.</param>
        /// <param name="formatChoice">The integer format to use in rendering 
        /// the value obtained by combining the value with its scale factor.</param>
        /// <param name="significantDigits">The number of digits after the decimal
        /// to show in the uncertainty field, after scaling the value obtained by
        /// combining the value with its scale factor.</param>
        public static void AddValue(string fieldPath, long value, IntegerFormats formatChoice, int significantDigits)
        {
            Manager.AddValue(fieldPath, value, formatChoice, significantDigits);
        }

        /// <summary>
        /// Attaches a value of type long to the specified location in the record
        /// store, using a specified power of ten as the value's scale factor.
        /// </summary>
        /// <param name="fieldPath">The full or partial path at which to attach the value.</param>
        /// <param name="value">The value to attach.</param>
        /// <param name="decade">The exponent of ten to attach to the value</param>
        /// <param name="prefix">The SI prefix (see ISO/IEC 80000:2009) to use in
        /// rendering the value obtained by combining the value with its scale factor.</param>
        /// <param name="units">The units string to use when attaching the value.</param>
        /// <param name="significantDigits">The number of digits after the decimal
        /// to show in the uncertainty field, after scaling the value obtained by
        /// combining the value with its scale factor.</param>
        internal static void AddValue(string fieldPath, long value, int decade, SiPrefix prefix, string units, int significantDigits)
        {
            Manager.AddValue(fieldPath, value, decade, prefix, units, significantDigits);
        }

        /// <summary>
        /// Attaches a value of type string to the specified location in the
        /// record store.
        /// </summary>
        /// <param name="fieldPath">The full or partial path at which to attach the value.</param>
        /// <param name="value">The value to attach.</param>
        /// <param name="formatChoice">The string format to use when
        /// attaching the value.</param>
        public static void AddValue(string fieldPath, string value, StringFormats formatChoice)
        {
            Manager.AddValue(fieldPath, value, formatChoice);
        }

        /// <summary>
        /// Attaches a value of type DateTime to the specified location in the record
        /// store.
        /// </summary>
        /// <param name="fieldPath">The full or partial path at which to attach the value.</param>
        /// <param name="value">The value to attach.</param>
        public static void AddValue(string fieldPath, DateTime value)
        {
            Manager.AddValue(fieldPath, value);
        }

        /// <summary>
        /// Attaches a value of any type to the specified location in the record
        /// store.
        /// </summary>
        /// <param name="fieldPath">The full or partial path at which to attach the value.</param>
        /// <param name="value">The value to show.  If the value is numeric, its units
        /// will appear in the units field by virtue of its type being int16, int32,
        /// etc.</param>
        /// <param name="decoration">The decoration to apply.  It takes precedence
        /// over the type of the value when determining what units to show, if any.</param>
        public static void AddValue(string fieldPath, object value, Decorations decoration)
        {
            Manager.AddValue(fieldPath, value, decoration);
        }

        /// <summary>
        /// Attaches a value of any type to the specified location in the record
        /// store.
        /// </summary>
        /// <param name="fieldPath">The full or partial path at which to attach the value.</param>
        /// <param name="value">The value to show.  If the value is numeric, its units
        /// will appear in the units field by virtue of its type being int16, int32,
        /// etc.</param>
        /// <param name="units">The units string to use when attaching the value.
        /// This parameter takes precedence over the type of the value when
        /// determining what units to show, if any.</param>
        public static void AddValue(string fieldPath, object value, string units)
        {
            Manager.AddValue(fieldPath, value, units);
        }

        /// <summary>
        /// Attaches a value of any type to the specified location in the record
        /// store.
        /// </summary>
        /// <param name="fieldPath">The full or partial path at which to attach the value.</param>
        /// <param name="value">The value to show.  If the value is numeric, its units
        /// will appear in the units field by virtue of its type being int16, int32,
        /// etc.</param>
        public static void AddValue(string fieldPath, object value)
        {
            Manager.AddValue(fieldPath, value);
        }

        /// <summary>
        /// Attaches the outcome of checking the current value against a threshold
        /// in a specified way to the record store.
        /// </summary>
        /// <param name="threshold">The threshold against which we compare a value.</param>
        /// <param name="comparison">The comparison operation to apply.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(double threshold, ResultsThresholdComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(threshold, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking the current value against a threshold
        /// in a specified way to the record store.
        /// </summary>
        /// <param name="name">The name of the limit test being recorded.</param>
        /// <param name="threshold">The threshold against which we compare a value.</param>
        /// <param name="comparison">The comparison operation to apply.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(string name, double threshold, ResultsThresholdComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(name, threshold, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking a current value against both a lower
        /// and an upper limit in a specified way to the record store, where the
        /// name of the limit test is a default name and unlikely to appear
        /// elsewhere (hence the name of this overload version not having to be
        /// overly unique).
        /// </summary>
        /// <param name="minimum">The limit at the lower end of the comparison.</param>
        /// <param name="maximum">The limit at the upper end of the comparison.</param>
        /// <param name="comparison">The comparison operation to perform.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(double minimum, double maximum, ResultsComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(minimum, maximum, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking a current value against both a lower
        /// and an upper limit in a specified way to the record store.
        /// </summary>
        /// <param name="name">The name of the limit test being recorded.</param>
        /// <param name="minimum">The limit at the lower end of the comparison.</param>
        /// <param name="maximum">The limit at the upper end of the comparison.</param>
        /// <param name="comparison">The comparison operation to perform.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(string name, double minimum, double maximum, ResultsComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(name, minimum, maximum, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking a current value against both a nominal
        /// value and possibly asymmetric bounds in a specified way to the record
        /// store, where the name of the limit test is a default name and unlikely
        /// to appear elsewhere (hence the name of this overload version not having
        /// to be overly unique).
        /// </summary>
        /// <param name="nominal">The value to subtract the minus tolerance from, and
        /// to add the plus tolerance to, in order to obtain the bounds or limits that
        /// the current value will be checked against.</param>
        /// <param name="minusTolerance">The value to subtract from nominal to obtain
        /// the lower limit.</param>
        /// <param name="plusTolerance">The value to add to nominal to obtain the
        /// upper limit.</param>
        /// <param name="comparison">The comparison operation to perform.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(double nominal, double minusTolerance, double plusTolerance, ResultsComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(nominal, minusTolerance, plusTolerance, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking a current value against both a nominal
        /// value and possibly asymmetric bounds in a specified way to the record
        /// store.
        /// </summary>
        /// <param name="name">The name of the limit test being recorded.</param>
        /// <param name="nominal">The value to subtract the minus tolerance from, and
        /// to add the plus tolerance to, in order to obtain the bounds or limits that
        /// the current value will be checked against.</param>
        /// <param name="minusTolerance">The value to subtract from nominal to obtain
        /// the lower limit.</param>
        /// <param name="plusTolerance">The value to add to nominal to obtain the
        /// upper limit.</param>
        /// <param name="comparison">The comparison operation to perform.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(string name, double nominal, double minusTolerance, double plusTolerance, ResultsComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(name, nominal, minusTolerance, plusTolerance, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking the current value against a threshold
        /// in a specified way to the record store.
        /// </summary>
        /// <param name="threshold">The threshold against which we compare a value.</param>
        /// <param name="comparison">The comparison operation to apply.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(long threshold, ResultsThresholdComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(threshold, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking the current value against a threshold
        /// in a specified way to the record store.
        /// </summary>
        /// <param name="name">The name of the limit test being recorded.</param>
        /// <param name="threshold">The threshold against which we compare a value.</param>
        /// <param name="comparison">The comparison operation to apply.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(string name, long threshold, ResultsThresholdComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(name, threshold, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking a current value against both a lower
        /// and an upper limit in a specified way to the record store, where the
        /// name of the limit test is a default name and unlikely to appear
        /// elsewhere (hence the name of this overload version not having to be
        /// overly unique).
        /// </summary>
        /// <param name="minimum">The limit at the lower end of the comparison.</param>
        /// <param name="maximum">The limit at the upper end of the comparison.</param>
        /// <param name="comparison">The comparison operation to perform.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(long minimum, long maximum, ResultsComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(minimum, maximum, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking a current value against both a lower
        /// and an upper limit in a specified way to the record store.
        /// </summary>
        /// <param name="name">The name of the limit test being recorded.</param>
        /// <param name="minimum">The limit at the lower end of the comparison.</param>
        /// <param name="maximum">The limit at the upper end of the comparison.</param>
        /// <param name="comparison">The comparison operation to perform.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(string name, long minimum, long maximum, ResultsComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(name, minimum, maximum, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking a current value against both a nominal
        /// value and possibly asymmetric bounds in a specified way to the record
        /// store, where the name of the limit test is a default name and unlikely
        /// to appear elsewhere (hence the name of this overload version not having
        /// to be overly unique).
        /// </summary>
        /// <param name="nominal">The value to subtract the minus tolerance from, and
        /// to add the plus tolerance to, in order to obtain the bounds or limits that
        /// the current value will be checked against.</param>
        /// <param name="minusTolerance">The value to subtract from nominal to obtain
        /// the lower limit.</param>
        /// <param name="plusTolerance">The value to add to nominal to obtain the
        /// upper limit.</param>
        /// <param name="comparison">The comparison operation to perform.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(long nominal, long minusTolerance, long plusTolerance, ResultsComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(nominal, minusTolerance, plusTolerance, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking a current value against both a nominal
        /// value and possibly asymmetric bounds in a specified way to the record
        /// store.
        /// </summary>
        /// <param name="name">The name of the limit test being recorded.</param>
        /// <param name="nominal">The value to subtract the minus tolerance from, and
        /// to add the plus tolerance to, in order to obtain the bounds or limits that
        /// the current value will be checked against.</param>
        /// <param name="minusTolerance">The value to subtract from nominal to obtain
        /// the lower limit.</param>
        /// <param name="plusTolerance">The value to add to nominal to obtain the
        /// upper limit.</param>
        /// <param name="comparison">The comparison operation to perform.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(string name, long nominal, long minusTolerance, long plusTolerance, ResultsComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(name, nominal, minusTolerance, plusTolerance, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking a current value against a pattern
        /// in a specified way to the record store, where the name of the limit
        /// test is a default name and unlikely to appear elsewhere (hence the
        /// name of this overload version not having to be overly unique).
        /// </summary>
        /// <param name="pattern">The regular expression to evaluate with respect
        /// to the current value.</param>
        /// <param name="comparison">The comparison semantics to apply.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(string pattern, ResultsStringComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(pattern, comparison, judgment);
        }

        /// <summary>
        /// Attaches the outcome of checking a current value against a pattern
        /// in a specified way to the record store.
        /// </summary>
        /// <param name="name">The name of the limit test being recorded.</param>
        /// <param name="pattern">The regular expression to evaluate with respect
        /// to the current value.</param>
        /// <param name="comparison">The comparison semantics to apply.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(string name, string pattern, ResultsStringComparison comparison, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(name, pattern, comparison, judgment);
        }

        /// <summary>
        /// Attaches a pass/fail judgment to the limit record of the field found at
        /// a specified path.
        /// </summary>
        /// <param name="fieldPath">The field path to use as the current field in attaching the judgment.</param>
        /// <param name="name">The name of the limit test being recorded.</param>
        /// <param name="judgment">The judgment to attach.</param>
        internal static void AddLimitsCheck(string fieldPath, string name, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(fieldPath, name, judgment);
        }

        /// <summary>
        /// Attaches a pass/fail judgment, where the name attribute given to the
        /// limit record attached to the current result is a default name and unlikely
        /// to appear elsewhere (hence the name of this overload version not having
        /// to be overly unique).
        /// </summary>
        /// <param name="name">The name to use in lookup of a Pass/Fail (and
        /// possibly Residual) result.</param>
        /// <param name="judgment">The judgment to attach.</param>
        public static void AddLimitsCheck(string name, ResultsJudgment judgment)
        {
            Manager.AddLimitsCheck(name, judgment);
        }

        /// <summary>
        /// Adds a named field of type object to a Condition record found at a specified
        /// path.  These values do not take SI prefixes attached, and are of less
        /// value than "Reading" records on which you have set measurement status.
        /// </summary>
        /// <param name="name">The name of the condition.</param>
        /// <param name="value">The value to attach.</param>
        public static void AddCondition(string name, object value)
        {
            Manager.AddCondition(name, value);
        }

        /// <summary>
        /// Adds a named field of type object to a Condition record found at the current field.
        /// These values do not take SI prefixes attached, and are of less value
        /// than "Reading" records on which you have set measurement status.
        /// </summary>
        /// <param name="fieldPath">The field path to use as the current field in attaching the condition field.</param>
        /// <param name="name">The name of the condition.</param>
        /// <param name="value">The value to attach.</param>
        internal static void AddCondition(string fieldPath, string name, object value)
        {
            Manager.AddCondition(fieldPath, name, value);
        }

        /// <summary>
        /// Adds a named field of type double to a Condition record found at the current field.
        /// Use this type of condition record when the current field you are
        /// attaching the condition to is NOT semantically a reading or measurement field with
        /// uncertainty, and more like a descriptive variable.
        /// </summary>
        /// <param name="name">The name of the condition.</param>
        /// <param name="value">The value to attach.</param>
        /// <param name="prefix">The SI prefix (see ISO/IEC 80000-2009) to apply when scaling the value.</param>
        /// <param name="units">The units of the unprefixed version of the value.</param>
        /// <param name="significantDigits">An indicator of the uncertainty of the value.</param>
        public static void AddCondition(string name, double value, SiPrefix prefix, string units, int significantDigits)
        {
            Manager.AddCondition(name, value, prefix, units, significantDigits);
        }

        /// <summary>
        /// Adds a named field of type double to a Condition record found at the specified path.
        /// Use this type of condition record when the field you are attaching
        /// the condition to is NOT semantically a reading or measurement field with
        /// uncertainty, and more like a descriptive variable.
        /// </summary>
        /// <param name="fieldPath">The field path to use as the current field in attaching the condition field.</param>
        /// <param name="name">The name of the condition.</param>
        /// <param name="value">The value to attach.</param>
        /// <param name="prefix">The SI prefix (see ISO/IEC 80000-2009) to apply when scaling the value.</param>
        /// <param name="units">The units of the unprefixed version of the value.</param>
        /// <param name="significantDigits">An indicator of the uncertainty of the value.</param>
        internal static void AddCondition(string fieldPath, string name, double value, SiPrefix prefix, string units, int significantDigits)
        {
            Manager.AddCondition(fieldPath, name, value, prefix, units, significantDigits);
        }

        /// <summary>
        /// Attaches a measurement condition of type int64 whose value and uncertainty are scaled
        /// by ten to the power of negative decade, using the units field of a condition node with
        /// a supplied name at the current field.
        /// Use this type of condition record when the current field you are attaching
        /// the condition to is NOT semantically a reading or measurement field with
        /// uncertainty, and more like a descriptive variable.
        /// </summary>
        /// <param name="name">The name of the condition.</param>
        /// <param name="value">The condition value to record.</param>
        /// <param name="decade">Defines ten to the power of negative decade as the scale
        /// factor of the value.</param>
        /// <param name="prefix">The SI prefix (see ISO/IEC 80000-2009) to apply
        /// when rendering the value scaled by ten to the power of negative decade.</param>
        /// <param name="units">The units of the unprefixed value.</param>
        /// <param name="significantDigits">An indicator of the uncertainty of the
        /// condition when scaled by 10^-decade.</param>
        public static void AddCondition(string name, long value, int decade, SiPrefix prefix, string units, int significantDigits)
        {
            Manager.AddCondition(name, value, decade, prefix, units, significantDigits);
        }

        /// <summary>
        /// Attaches a measurement condition of type int64 whose value and
        /// uncertainty are scaled by ten to the power of negative decade, using
        /// the units field of a condition node with a supplied name in a
        /// specified path.
        /// Use this type of condition record when the field you are attaching
        /// the condition to is NOT semantically a reading or measurement field with
        /// uncertainty, and more like a descriptive variable.
        /// </summary>
        /// <param name="fieldPath">The field path to use as the context in attaching the condition field.</param>
        /// <param name="name">The name of the condition.</param>
        /// <param name="value">The condition value to record.</param>
        /// <param name="decade">Defines ten to the power of negative decade as the scale
        /// factor of the value.</param>
        /// <param name="prefix">The SI prefix (see ISO/IEC 80000-2009) to apply
        /// when rendering the value scaled by ten to the power of negative decade.</param>
        /// <param name="units">The units of the unprefixed value.</param>
        /// <param name="significantDigits">An indicator of the uncertainty of the
        /// condition when scaled by 10^-decade.</param>
        internal static void AddCondition(string fieldPath, string name, long value, int decade, SiPrefix prefix, string units, int significantDigits)
        {
            Manager.AddCondition(fieldPath, name, value, decade, prefix, units, significantDigits);
        }

        /// <summary>
        /// Attaches a measurement condition of type int64 whose value and
        /// uncertainty are unscaled, using the units field of a condition node with a
        /// supplied name at the current field, in the specified level of detail.
        /// Use this type of condition record when the current field you are attaching
        /// the condition to is NOT semantically a reading or measurement field with
        /// uncertainty, and more like a descriptive variable.
        /// </summary>
        /// <param name="name">The name of the condition.</param>
        /// <param name="value">The condition value to record.</param>
        /// <param name="formatChoice">Specifies how the condition fields will be formatted
        /// (as a decimal, hexadecimal, or octal string) for display purposes.</param>
        /// <param name="significantDigits">An indicator of the uncertainty of the
        /// condition.</param>
        public static void AddCondition(string name, long value, IntegerFormats formatChoice, int significantDigits)
        {
            Manager.AddCondition(name, value, formatChoice, significantDigits);
        }

        /// <summary>
        /// Attaches a measurement condition of type int64 whose value and
        /// uncertainty are unscaled, using the units field of a condition node with a
        /// supplied name, in the specified level of detail and specified path.
        /// Use this type of condition record when the field you are attaching
        /// the condition to is NOT semantically a reading or measurement field with
        /// uncertainty, and more like a descriptive variable.
        /// </summary>
        /// <param name="fieldPath">The field path to use as the context in attaching the condition field.</param>
        /// <param name="name">The name of the condition.</param>
        /// <param name="value">The condition value to record.</param>
        /// <param name="formatChoice">Specifies how the condition fields will be formatted
        /// (as a decimal, hexadecimal, or octal string) for display purposes.</param>
        /// <param name="significantDigits">An indicator of the uncertainty of the
        /// condition.</param>
        internal static void AddCondition(string fieldPath, string name, long value, IntegerFormats formatChoice, int significantDigits)
        {
            Manager.AddCondition(fieldPath, name, value, formatChoice, significantDigits);
        }

        /// <summary>
        /// Attaches a condition of type string using a condition node with a supplied
        /// name, and forcing a particular format, at the current results field.
        /// Use this type of condition record when the current field you are attaching
        /// the condition to is NOT semantically a reading or measurement field with
        /// uncertainty, and more like a descriptive variable.
        /// </summary>
        /// <param name="name">The name of the condition.</param>
        /// <param name="value">The value to attach.</param>
        /// <param name="formatChoice">The desired format of the string contents when rendered.</param>
        public static void AddCondition(string name, string value, StringFormats formatChoice)
        {
            Manager.AddCondition(name, value, formatChoice);
        }

        /// <summary>
        /// Attaches a condition of type string using a condition node with a supplied
        /// name, and forcing a particular format, at the specified results fieldpath.
        /// Use this type of condition record when the field you are attaching
        /// the condition to is NOT semantically a reading or measurement field with
        /// uncertainty, and more like a descriptive variable.
        /// </summary>
        /// <param name="fieldPath">The field path to use as the context in attaching the condition field.</param>
        /// <param name="name">The name of the condition.</param>
        /// <param name="value">The value to attach.</param>
        /// <param name="formatChoice">The desired format of the string contents when rendered.</param>
        internal static void AddCondition(string fieldPath, string name, string value, StringFormats formatChoice)
        {
            Manager.AddCondition(fieldPath, name, value, formatChoice);
        }

        /// <summary>
        /// Opens a record of the specified kind.
        /// </summary>
        /// <param name="recordKind">The "kind" of record to activate.</param>
        public static void OpenRecord(string recordKind)
        {
            Manager.OpenRecord(recordKind);
        }

        /// <summary>
        /// Records a measurement, together with a record of its comparison against
        /// limits and a record of its execution status (ResultsRecordStatus).
        /// </summary>
        /// <param name="reportingName">The name of the measurement record.</param>
        /// <param name="measuredValue">The measured value.</param>
        /// <param name="prefix">The SI prefix (see ISO/IEC 80000:2009) to be used in scaling the value.</param>
        /// <param name="units">The units of the value.</param>
        /// <param name="significantDigits">The number of significant digits in the uncertainty of the value
        /// that you want to report.</param>
        public static void OpenMeasurementRecord(string reportingName, double measuredValue, SiPrefix prefix, string units, int significantDigits)
        {
            Manager.OpenMeasurementRecord(reportingName, measuredValue, prefix, units, significantDigits);
        }

        /// <summary>
        /// Records a measurement, together with a record of its comparison against
        /// limits and a record of its measurement status (ResultsExecutionStatus).
        /// </summary>
        /// <param name="reportingName">The name of the measurement record.</param>
        /// <param name="measuredValue">The measured value.</param>
        /// <param name="decade">The decade used to scale up or down the value
        /// and its uncertainty into its unprefixed form.</param>
        /// <param name="prefix">The SI prefix (see ISO/IEC 80000:2009) to
        /// apply when rendering the value.</param>
        /// <param name="units">The units of the unprefixed value.</param>
        /// <param name="significantDigits">The significant digits of the uncertainty
        /// when scaled by the prefix and decade.</param>
        public static void OpenMeasurementRecord(string reportingName, long measuredValue, int decade, SiPrefix prefix, string units, int significantDigits)
        {
            Manager.OpenMeasurementRecord(reportingName, measuredValue, decade, prefix, units, significantDigits);
        }

        /// <summary>
        /// Records a measurement, together with a meaningful format specifier, together with a record of its comparison against
        /// limits and a record of its measurement status (ResultsExecutionStatus).
        /// </summary>
        /// <param name="reportingName">The name of the measurement record.</param>
        /// <param name="measuredValue">The measured value.</param>
        /// <param name="formatChoice">The way to intepret the bit fields of a long in rendering it
        /// (i.e. Unsigned, Decimal, Binary, Octal, Hexadecimal).</param>
        /// <param name="significantDigits">The number of significant digits in the uncertainty of the value
        /// that you want to report.</param>
        public static void OpenMeasurementRecord(string reportingName, long measuredValue, IntegerFormats formatChoice, int significantDigits)
        {
            Manager.OpenMeasurementRecord(reportingName, measuredValue, formatChoice, significantDigits);
        }

        /// <summary>
        /// Records a measurement, together with a meaningful format specifier, together with a record of its comparison against
        /// limits and a record of its measurement status (ResultsExecutionStatus).
        /// </summary>
        /// <param name="reportingName">The name of the measurement record.</param>
        /// <param name="measuredValue">The measured value.</param>
        /// <param name="formatChoice">The way to interpret the string you supply in rendering it
        /// (i.e. ASCII, Unicode, or UTF8).</param>
        public static void OpenMeasurementRecord(string reportingName, string measuredValue, StringFormats formatChoice)
        {
            Manager.OpenMeasurementRecord(reportingName, measuredValue, formatChoice);
        }

        /// <summary>
        /// Records the opening of a grouping record of a specified kind and name.
        /// </summary>
        /// <param name="kind">The kind of grouping record being opened.</param>
        /// <param name="name">The name to attach to the unique instance of this record.</param>
        public static ResultsRecordId OpenStartRecord(string kind, string name)
        {
            return Manager.OpenStartRecord(kind, name);
        }

        /// <summary>
        /// Records the closing of a grouping record of a specified kind and status.
        /// </summary>
        /// <param name="kind">The kind of grouping record that is closing.</param>
        /// <param name="status">The execution status resulting from the grouping record's successful or unsuccessful operation.</param>
        public static void OpenEndRecord(string kind, ResultsExecutionStatus status)
        {
            Manager.OpenEndRecord(kind, status);
        }

        /// <summary>
        /// Records the closing of a grouping record of a specified kind, unique
        /// id, and status.
        /// </summary>
        /// <param name="kind">The kind of grouping record that is closing.</param>
        /// <param name="id">The unique id of the start-end grouping operation that is closing.</param>
        /// <param name="status">The execution status resulting from the grouping record's successful or unsuccessful operation.</param>
        public static void OpenEndRecord(string kind, ResultsRecordId id, ResultsExecutionStatus status)
        {
            Manager.OpenEndRecord(kind, id, status);
        }

        /// <summary>
        /// Opens a testplan record in a result store, and returns the unique record identifier.
        /// </summary>
        /// <param name="testName">The name of the test.</param>
        /// <returns>A unique record id that can be used to match the start test record with a subsequent end test call.</returns>
        public static ResultsRecordId OpenStartTestRecord(string testName)
        {
            return Manager.OpenStartTestRecord(testName);
        }

        /// <summary>
        /// Opens an end test record in a results store.
        /// </summary>
        /// <param name="status">The execution status of the test to which this record corresponds.</param>
        public static void OpenEndTestRecord(ResultsExecutionStatus status)
        {
            Manager.OpenEndTestRecord(status);
        }

        /// <summary>
        /// Opens an end test record in a results store.
        /// </summary>
        /// <param name="status">The execution status of the test to which this record corresponds.</param>
        /// <param name="judgment">The judgment assigned to the test after comparison against consolidated testplan limits.</param>
        public static void OpenEndTestRecord(ResultsExecutionStatus status, ResultsJudgment judgment)
        {
            Manager.OpenEndTestRecord(status, judgment);
        }

        /// <summary>
        /// Opens an end test record in a results store.
        /// </summary>
        /// <param name="id">The unique record identifier generated by the corresponding start record operation that started the test.</param>
        /// <param name="status">The execution status of the test to which this record corresponds.</param>
        public static void OpenEndTestRecord(ResultsRecordId id, ResultsExecutionStatus status)
        {
            Manager.OpenEndTestRecord(id, status);
        }

        /// <summary>
        /// Opens an end test record in a results store.
        /// </summary>
        /// <param name="id">The unique record identifier generated by the corresponding start record operation that started the test.</param>
        /// <param name="status">The execution status of the test to which this record corresponds.</param>
        /// <param name="judgment">The judgment assigned to the test after comparison against consolidated testplan limits.</param>
        public static void OpenEndTestRecord(ResultsRecordId id, ResultsExecutionStatus status, ResultsJudgment judgment)
        {
            Manager.OpenEndTestRecord(id, status, judgment);
        }

        /// <summary>
        /// Opens a sequence record in a results store.
        /// </summary>
        /// <param name="sequenceName">The name of the sequence operation.</param>
        /// <returns>A unique record id that can be used to match the start sequence record with a subsequence end sequence operation.</returns>
        public static ResultsRecordId OpenStartSequenceRecord(string sequenceName)
        {
            return Manager.OpenStartSequenceRecord(sequenceName);
        }

        /// <summary>
        /// Opens an end sequence record in a results store.
        /// </summary>
        /// <param name="status">The execution status of the sequence to which this record corresponds.</param>
        public static void OpenEndSequenceRecord(ResultsExecutionStatus status)
        {
            Manager.OpenEndSequenceRecord(status);
        }

        /// <summary>
        /// Opens an end sequence record in a results store.
        /// </summary>
        /// <param name="status">The execution status of the sequence to which this record corresponds.</param>
        /// <param name="judgment">The judgment assigned to the sequence after comparison against consolidated testplan limits.</param>
        public static void OpenEndSequenceRecord(ResultsExecutionStatus status, ResultsJudgment judgment)
        {
            Manager.OpenEndSequenceRecord(status, judgment);
        }

        /// <summary>
        /// Opens an end sequence record in a results store.
        /// </summary>
        /// <param name="id">The unique record identifier generated by the corresponding start record operation that started the sequence.</param>
        /// <param name="status">The execution status of the sequence to which this record corresponds.</param>
        public static void OpenEndSequenceRecord(ResultsRecordId id, ResultsExecutionStatus status)
        {
            Manager.OpenEndSequenceRecord(id, status);
        }

        /// <summary>
        /// Opens an end sequence record in a results store.
        /// </summary>
        /// <param name="id">The unique record identifier generated by the corresponding start record operation that started the sequence.</param>
        /// <param name="status">The execution status of the sequence to which this record corresponds.</param>
        /// <param name="judgment">The judgment assigned to the sequence after comparison against consolidated testplan limits.</param>
        public static void OpenEndSequenceRecord(ResultsRecordId id, ResultsExecutionStatus status, ResultsJudgment judgment)
        {
            Manager.OpenEndSequenceRecord(id, status, judgment);
        }

        /// <summary>
        /// Publishes the stored records to the underlying results database and
        /// resets the results manager to enable another sequence of recording operations.
        /// The system-wide default results manager published through this gets the
        /// equivalent of our Reclaim flag.
        /// </summary>
        public static void Publish()
        {
            Manager.Publish();
        }

        /// <summary>
        /// Publishes records using whatever schema and default namespace comes with
        /// the serializer you are configured with.  The default serializer just writes
        /// raw records, whereas new ones may do extra work.
        /// </summary>
        /// <param name="record">The record to publish</param>
        public static void Publish(string record)
        {
            Manager.Publish(record);
        }

        /// <summary>
        /// Publishes records using whatever schema and default namespace comes with
        /// the serializer you are configured with.  The default serializer just writes
        /// raw records, whereas new ones may do extra work.
        /// </summary>
        /// <param name="value">The record to publish</param>
        internal static void Publish(ResultsRecord value)
        {
            Manager.Publish(value);
        }

        /// <summary>
        /// Accesses the object that has a collection containing the list of objects
        /// to notify whenever the results manager's Publish methods are used.
        /// </summary>
        public static ResultsListenerCollection Listeners
        {
            get
            {
                return Manager.Listeners;
            }
        }

        /// <summary>
        /// Accesses the results manager's <see cref="ResultNames"/> object.
        /// </summary>
        public static ResultNames Names
        {
            get
            {
                return Manager.Names;
            }
        }

        /// <summary>
        /// Gets a <see cref="UnitsTable"/> instance you can use to expand unit
        /// string abbreviations inside result records.
        /// </summary>
        public static UnitsTable Units
        {
            get
            {
                return Manager.Units;
            }
        }
    }
}
