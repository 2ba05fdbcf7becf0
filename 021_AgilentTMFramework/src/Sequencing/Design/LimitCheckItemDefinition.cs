/*
 * Describes a sequence item that compares a measured value against one or two limits, and ties the
 * definition to LimitCheckItemRuntime through its TypeId. Both ToString and Validate read the same
 * named properties: MeasuredValue, ComparisonType, and either LowerLimit with UpperLimit or a lone
 * Limit. Whether the item counts as single-sided is decided the same way in both: it is
 * single-sided when LowerLimit is absent, and Limit is then looked up in its place. ToString turns
 * these properties into a short readable expression, and Validate collects a problem for each
 * missing or null property.
 */
namespace Agilent.TMFramework.Sequencing.Design
{
	using System;
	using System.ComponentModel.Design;
	using System.Xml.Serialization;
	using Agilent.TMFramework.Configuration;
    using Agilent.TMFramework.InstrumentIO.Configuration;
    using Agilent.TMFramework.ComponentModel;
	using Agilent.TMFramework.ComponentModel.LimitCheckers;

	/// <summary>
	/// Definition of a sequence item that checks a measured value against limits.
	/// </summary>
	public class LimitCheckItemDefinition : SequenceItemDefinition
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LimitCheckItemDefinition"/> class.
		/// </summary>
		public LimitCheckItemDefinition()
		{
			// Undo is switched off while the runtime type id is assigned, then switched back on,
			// so later edits run with AllowUndo true.
			this.AllowUndo = false;

			// The stored id is the namespace-qualified name of the runtime class, not a Type
			// object.
			this.TypeId = typeof(LimitCheckItemRuntime).FullName;
			this.AllowUndo = true;
		}

		#region Overrides

        /// <summary>
        /// Returns a string representation of the LimitCheckItemDefinition.
        /// </summary>
        /// <returns>
        /// A string representation of the LimitCheckItemDefinition.
        /// </returns>
        public override String ToString()
        {
            // Any exception inside the try replaces the summary with "Invalid LimitCheck Item".
            // For example, a missing ComparisonType leaves comp null, and comp.GetValue() then
            // throws.
            string summary = String.Empty;
            try
            {
                NamedValue mv = this.Properties.Find("MeasuredValue") as NamedValue;
                // Missing properties are shown as placeholders ending in "???" rather than
                // failing, so a half-filled item still yields readable text.
                String measuredValue = "Value???";
                if (mv != null) measuredValue = mv.Text;

                NamedValue comp = this.Properties.Find("ComparisonType") as NamedValue;
                NamedValue minv = this.Properties.Find("LowerLimit") as NamedValue;
                // With no LowerLimit, Limit is used as the only bound and is printed through the
                // minimum variable.
                bool single = false;
                if (minv == null)
                {
                    minv = this.Properties.Find("Limit") as NamedValue;
                    single = true;
                }
                // A bound whose text is empty gets the same placeholder as a missing one.
                String minimum = "Limit???";
                if ((minv != null) && (minv.Text.Length > 0))
                {
                    minimum = (minv.Text);
                }

                NamedValue maxv = this.Properties.Find("UpperLimit") as NamedValue;
                String maximum = "Maximum???";
                if ((maxv != null) && (maxv.Text.Length > 0))
                {
                    maximum = (maxv.Text);
                }

                if (single)
                {
                    summary = measuredValue;

                    //Make sure to check for the alternate comparison types.
                    Object o = comp.GetValue();
                    // If the stored value is not a SingleSidedComparisonType, the item is treated
                    // as PublishOnly. A two-sided enum value on a single-sided item therefore
                    // prints as "Publish <value>".
                    SingleSidedComparisonType oscm = SingleSidedComparisonType.PublishOnly;
                    if (o is SingleSidedComparisonType) oscm = (SingleSidedComparisonType) o;

                    // Example: MeasuredValue "Vout", Limit "5" and GreaterThan produce "Vout > 5".
                    // For PublishOnly, the limit is left out entirely.
                    switch (oscm)
                    {
                        case SingleSidedComparisonType.PublishOnly:
                            summary = "Publish " + measuredValue;
                            break;
                        case SingleSidedComparisonType.Equal:
                            summary = summary + " = " + minimum;
                            break;
                        case SingleSidedComparisonType.NotEqual:
                            summary = summary + " != " + minimum;
                            break;
                        case SingleSidedComparisonType.GreaterThan:
                            summary = summary + " > " + minimum;
                            break;
                        case SingleSidedComparisonType.GreaterThanOrEqual:
                            summary = summary + " >= " + minimum;
                            break;
                        case SingleSidedComparisonType.LessThan:
                            summary = summary + " < " + minimum;
                            break;
                        case SingleSidedComparisonType.LessThanOrEqual:
                            summary = summary + " <= " + minimum;
                            break;
                        default:
                            summary = summary + " ??? " + minimum;
                            break;
                    }
                }
                else
                {
                    //Make sure to check for the alternate comparison types.
                    Object o = comp.GetValue();
                    // As in the single-sided branch, a value of another type falls back to
                    // PublishOnly.
                    TwoSidedComparisonType tscm = TwoSidedComparisonType.PublishOnly;
                    if (o is TwoSidedComparisonType) tscm = (TwoSidedComparisonType) o;
                    switch (tscm)
                    {
                        case TwoSidedComparisonType.PublishOnly:
                            summary = "Publish " + measuredValue;
                            break;
                        case TwoSidedComparisonType.MinMaxInclusive:
                            // Example: LowerLimit "1", UpperLimit "3" and MeasuredValue "V" give
                            // "1 <= V <= 3".
                            summary = minimum + " <= " + measuredValue + " <= " + maximum;
                            break;
                        case TwoSidedComparisonType.OutsideMinMaxExclusive:
                            // The Outside cases are written as two alternatives joined by "or".
                            // Each operator marks whether that bound itself counts as outside.
                            summary = minimum + " >= " + measuredValue + " or " + measuredValue + " >= " + maximum;
                            break;
                        case TwoSidedComparisonType.OutsideMinInclusiveMaxExclusive:
                            summary = minimum + " > " + measuredValue + " or " + measuredValue + " >= " + maximum;
                            break;
                        case TwoSidedComparisonType.OutsideMinExclusiveMaxInclusive:
                            summary = minimum + " >= " + measuredValue + " or " + measuredValue + " > " + maximum;
                            break;
                        case TwoSidedComparisonType.MinInclusiveMaxExclusive:
                            summary = minimum + " <= " + measuredValue + " < " + maximum;
                            break;
                        case TwoSidedComparisonType.MinExclusiveMaxInclusive:
                            summary = minimum + " < " + measuredValue + " <= " + maximum;
                            break;
                        case TwoSidedComparisonType.MinMaxExclusive:
                            summary = minimum + " < " + measuredValue + " < " + maximum;
                            break;
                        default:
                            // Any enum value not listed above prints with "???" in place of both
                            // operators.
                            summary = minimum + " ??? " + measuredValue + " ??? " + maximum;
                            break;
                    }
                }
            }
            catch {summary = "Invalid LimitCheck Item";}
            // Every result goes through TruncateSummary, including the publish and error texts.
            return TruncateSummary(summary);
        }

        /// <summary>
        /// Validates the LimitCheckItemDefinition.
        /// </summary>
        /// <returns>
        /// A ProblemList of any problems found during validation.
        /// </returns>
        public override ProblemList Validate()
        {
            // Problems are added to the base class's list. Problem.Add and ProblemList.Merge take
            // that list by ref, so they may replace the reference held in problems.
            ProblemList problems = base.Validate();
            bool single = false;

            //Verify that it's an acceptable message name and value.
            NamedValue mv = this.Properties.Find("MeasuredValue") as NamedValue;
            if (mv == null) Problem.Add(ref problems, new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("PropertyNotFound", "MeasuredValue"), ProblemSeverity.Error) { LocationHint = this.FullName + ".Properties" });
            else
            {
                // A non-reference MeasuredValue is an error only while AllowReferenceValidation is
                // true. In every other case, the value's own Validate results are merged under
                // "Properties".
                if ((mv.Kind != TextKind.Reference) && AllowReferenceValidation)
                {
                    Problem.Add(ref problems, new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("ResultNotReference", mv.Text), ProblemSeverity.Error) { LocationHint = this.FullName + ".Properties" });
                }
                else
                {
                    ProblemList.Merge(ref problems, mv.Validate(), "Properties");
                }
            }

            //Verify that it's an acceptable comparison type.
            NamedValue comp = this.Properties.Find("ComparisonType") as NamedValue;
            // A ComparisonType whose Kind is NullValue is reported with a fixed English message
            // rather than a resource string.
            if (comp == null) Problem.Add(ref problems, new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("PropertyNotFound", "ComparisonType"), ProblemSeverity.Error) { LocationHint = this.FullName + ".Properties" });
            else if (comp.Kind == TextKind.NullValue) Problem.Add(ref problems, new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), "Invalid comparison combination.", ProblemSeverity.Error) { LocationHint = this.FullName + ".Properties" });

            // A publish-only item returns here, so its limits are never checked. If comp is null,
            // validation goes on to the limits.
            if (comp != null)
            {
                Object o = comp.GetValue();
                if ((o is TwoSidedComparisonType) && ((TwoSidedComparisonType)o == TwoSidedComparisonType.PublishOnly)) return problems;
                if ((o is SingleSidedComparisonType) && ((SingleSidedComparisonType)o == SingleSidedComparisonType.PublishOnly)) return problems;
            }

            //Verify that it's an acceptable lower bounds (or limit value and type.
            NamedValue minv = this.Properties.Find("LowerLimit") as NamedValue;
            // The same LowerLimit-then-Limit fallback as in ToString. When both are absent, the
            // reported missing name is "LowerLimit".
            if (minv == null)
            {
                minv = this.Properties.Find("Limit") as NamedValue;
                single = true;
            }
            // A limit whose Kind is NullValue is reported as an invalid value "<nothing>" for its
            // TypeId. The limit's own Validate is merged only when it holds a value.
            if (minv == null) Problem.Add(ref problems, new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("PropertyNotFound", "LowerLimit"), ProblemSeverity.Error) { LocationHint = this.FullName + ".Properties" });
            else if (minv.Kind == TextKind.NullValue) Problem.Add(ref problems, new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("ValueInvalidForType", "<nothing>", "Minimum", minv.TypeId), ProblemSeverity.Error) { LocationHint = this.FullName + ".Properties" });
            else
            {
                ProblemList.Merge(ref problems, minv.Validate(), "Properties");
            }

            // UpperLimit is required only for two-sided items. A single-sided item never reports
            // it, even if it exists.
            if (!single)
            {
                //Verify that it's an acceptable upper bound value and type.
                NamedValue maxv = this.Properties.Find("UpperLimit") as NamedValue;
                if (maxv == null) Problem.Add(ref problems, new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("PropertyNotFound", "UpperLimit"), ProblemSeverity.Error) { LocationHint = this.FullName + ".Properties" });
                else if (maxv.Kind == TextKind.NullValue) Problem.Add(ref problems, new Problem(new ProblemLocation("Properties", ProblemIdKind.Property), SR.GetString("ValueInvalidForType", "<nothing>", "Maximum", maxv.TypeId), ProblemSeverity.Error) { LocationHint = this.FullName + ".Properties" });
                else
                {
                    ProblemList.Merge(ref problems, maxv.Validate(), "Properties");
                }
            }
            // The list holds the base problems plus every problem found above. It can be returned
            // with no entries when nothing failed, so callers should not treat a returned list as
            // a sign of errors.
            return problems;
        }

		#endregion
	}
}
