using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.ComponentModel.LimitCheckers 
{
    /// <summary>
    /// Provides properties and methods for single sided limit checking.
    /// </summary>
    /// <remarks>
    /// The Limit may be a scalar value or an array.  The following combinations are valid:
    /// 
    /// Measured Value   Limit            Behavior
    /// scalar           scalar           Checks that the measured value is within Limit.
    /// array            array of size 1  Checks that each element of the array is within
    ///                                   the single value of Limit.
    /// array            array            Checks that each element of the array is within the 
    ///                                   corresponding element of Limit.
    /// </remarks>
    [Designer("Agilent.TMDeveloper.Design.SingleSidedLimitCheckerDesigner, Agilent.TMDeveloper.Design, Culture=neutral, PublicKeyToken=e1871925c773ea2e", typeof(IDesigner))]
    public class SingleSidedLimitChecker : LimitChecker
    {
        /// <summary>
        /// Stores the comparison type value.
        /// </summary>
        protected SingleSidedComparisonType m_comparisonType;

        /// <summary>
        /// Stores the limit value.
        /// </summary>
        private object m_limit = null;
        #region Public Interface
        /// <summary>
        /// Creates a new Instance of the <see cref="SingleSidedLimitChecker"/> class.
        /// </summary>
        public SingleSidedLimitChecker()
        {
        }
        /// <summary>
        /// Creates a new Instance of the <see cref="SingleSidedLimitChecker"/> class.
        /// </summary>
        /// <param name="container">The container that holds the component.</param>
        public SingleSidedLimitChecker(IContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Gets or sets the limit against which measurements are compared.
        /// </summary>
        [DefaultValue((double)0)]
        [Description("The value against which the comparison is performed.")]
        public object Limit
        {
            get { return m_limit; }
            set { m_limit = value; }
        }

        /// <summary>
        /// Gets or sets the comparison type.
        /// </summary>
        [DefaultValue(SingleSidedComparisonType.Equal)]
        [Description("Indicates the type of comparison to perform.")]
        public SingleSidedComparisonType ComparisonType
        {
            get { return m_comparisonType; }
            set { m_comparisonType = value; }
        }

        /// <summary>
        /// Gets or sets the MeasuredValue.
        /// </summary>
        [Browsable(false)]
        public override object MeasuredValue
        {
            get { return base.MeasuredValue; }
            set { base.MeasuredValue = value; }
        }

        /// <summary>
        /// Gets or sets the type of the <see cref="ITmComponent"/> as a string.
        /// </summary>            
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(true)]
            [Description("Indicates the type id of the value for the object")]
[Category("Data")]
        public new string CompareTypeId
        {
            get
            {
                return this.CompareType.FullName;
            }
            set
            {
                this.CompareType = Type.GetType(value);
            }
        }

        #endregion
        #region Overridden Implementaion
        /// <summary>
        /// Performs the check based on the values for <see cref="ComparisonType"/> and <see
        /// cref="Limit"/> with <see cref="MeasuredValue"/>..
        /// </summary>
        ///<exception cref="ArgumentNullException">The <see cref="MeasuredValue"/> 
        ///is null.</exception>
        ///<exception cref="ArgumentException">The <see cref="MeasuredValue"/> is of the
        ///wrong type.</exception>
        ///<exception cref="ArgumentException">The <see cref="Limit"/> is of the
        ///wrong type or is not an array of the expected length.</exception>
        protected override void UserCheck()
        {
            // Validation runs first so a null or wrongly typed measured value or limit throws
            // before any outcome is set, leaving the previous outcome untouched.
            Validation();

            // PublishOnly skips every comparison; Validation did not check the limit in this mode,
            // so the limit must not be read below this point.
            if (m_comparisonType == SingleSidedComparisonType.PublishOnly)
            {
                SetOutcome(Outcome.NotApplicable);
                return;
            }

            if( m_isArray )
            {
                // A multi-dimensional limit is never treated as a single shared value, even when
                // it holds one element.
                if( ((Array)m_limit).Rank == 1 )
                {
                    // A one-element limit array is applied to every measured element, so a
                    // measured array of 5 values is checked 5 times against limit[0].
                    if( ((Array)m_limit).Length == 1 )
                    {
                        EvaluateSingleComparison(((Array)m_limit).GetValue(0));
                    }
                    else
                    {
                        // Element-wise comparison pairs limit and measured values in enumeration
                        // order; a limit shorter than the measured array leaves its enumerator
                        // past the end after it runs out.
                        EvaluateMultipleComparisons();
                    }
                }
                else
                {
                    EvaluateMultipleComparisons();                    
                }
            }
            else
            {
                // Scalar path: the outcome is whatever the single comparison returns, including
                // Error.
                SetOutcome(DoSingleValueComparison(m_comparisonType, m_measuredValue, m_limit));
            }
        }
        /// <summary>
        /// Publishes the results of the outcome using <see cref="AddScalarMeasurementSingleSidedCheckRecord"/>
        /// for each element of the array.
        /// </summary>
        protected override void UserPublishResults()
        {
            if (m_isArray)
            {
                if (m_comparisonType != SingleSidedComparisonType.PublishOnly)
                {
                    // The limit enumerator advances in step with the measured array, so element i
                    // is reported against limit element i; a one-element limit stays for all.
                    IEnumerator lE = ((Array) m_limit).GetEnumerator();
                    int i = 0;
                    object limitValue = null;

                    // Each element publishes its own record and recomputes its comparison rather
                    // than reusing the aggregate outcome from UserCheck.
                    foreach (object measuredValue in ((Array) m_measuredValue))
                    {
                        if (lE.MoveNext())
                        {
                            limitValue = lE.Current;
                        }
                        AddScalarMeasurementSingleSidedCheckRecord(ReportingName, Locator, limitValue,
                                                                   measuredValue,
                                                                   m_comparisonType,
                                                                   DoSingleValueComparison(m_comparisonType, measuredValue,
                                                                                           limitValue));
                        // The Index condition tells apart the records of one array; it must be
                        // added after the record and before Publish so it attaches to that record.
                        Results.AddCondition("Index", i, IntegerFormats.IntegerDecimal, 0);
                        Results.Publish();
                        i++;
                    }    
                }
                else
                {
                    int i = 0;

                    foreach (object measuredValue in ((Array) m_measuredValue))
                    {
                        // PublishOnly publishes no limit and always marks each element
                        // NotApplicable.
                        AddScalarMeasurementSingleSidedCheckRecord(ReportingName, Locator, null,
                                                                   measuredValue,
                                                                   m_comparisonType, Outcome.NotApplicable);
                        Results.AddCondition("Index", i, IntegerFormats.IntegerDecimal, 0);
                        Results.Publish();
                        i++;
                    }
                }
            }
            else
            {
                // The scalar record reuses the Outcome stored by UserCheck, so UserCheck must have
                // run first.
                AddScalarMeasurementSingleSidedCheckRecord(ReportingName, Locator, m_limit, m_measuredValue, 
                                                           m_comparisonType, Outcome);
                Results.Publish();
            }
        }
        #endregion
        #region Internal Implementation
        /// <summary>
        /// Validates the state of the <see cref="MeasuredValue"/> and <see cref="Limit"/>.
        /// </summary>
        /// <exception cref="ArgumentNullException">The <see
        /// cref="MeasuredValue"/> is null.</exception>
        /// <exception cref="ArgumentException">The <see cref="MeasuredValue"/> is of the
        /// wrong type.</exception>
        /// <exception cref="ArgumentException">The <see cref="Limit"/> is of the
        /// wrong type or is not an array of the expected length.</exception>
        private void Validation()
        {
            //Validate that there is data
            if( m_measuredValue == null )
            {
                // Null is rejected even under PublishOnly, because every path reads the measured
                // value.
                throw new ArgumentNullException("MeasuredValue");
            }

            if (m_isArray)
            {
                //check the type of the Result
                if (!(m_measuredValue is Array))
                {
                    throw new ArgumentException(SR.GetString(SR.ExpectedArrayType, CompareType.FullName), "Result");
                }
                // Element type checking follows the Array test because ValidateElementType casts
                // to Array.
                ValidateElementType(CompareType, (Array)m_measuredValue, "MeasuredValue");

                // Limits are validated only when they will be compared; under PublishOnly the
                // limit may be null or of any type.
                if (m_comparisonType != SingleSidedComparisonType.PublishOnly)
                {
                    //Validate that limits
                    if (!(m_limit is Array))
                    {
                        throw new ArgumentException(SR.GetString(SR.ExpectedArrayType, CompareType.FullName), "Limit");
                    }
                    ValidateElementType(CompareType, (Array)m_limit, "Limit");
                    ValidateComparisonArray((Array)m_limit);
                }
            }
            else
            {
                // A scalar is accepted only if it converts to CompareType; a null conversion
                // result means it cannot be compared.
                if (ConvertObject(CompareType, m_measuredValue) == null)
                {
                    throw new ArgumentException(SR.GetString(SR.ExpectedArrayType, CompareType.FullName), "Limit");
                }
                if ((m_comparisonType != SingleSidedComparisonType.PublishOnly) && (ConvertObject(CompareType, m_limit) == null))
                {
                    throw new ArgumentException(SR.GetString(SR.ExpectedArrayType, CompareType.FullName), "Limit");
                }
            }
        }
        /// <summary>
        /// Evalutes each element of the array against each element limit
        /// of the array.
        /// </summary>
        private void EvaluateMultipleComparisons()
        {
            // Outcome starts as NotRun, so an empty measured array leaves the checker at NotRun
            // rather than Pass.
            Outcome results = Outcome.NotRun;
            Outcome outcome = Outcome.NotRun;

            IEnumerator limitIE = ((Array) m_limit).GetEnumerator();

            if (m_comparisonType == SingleSidedComparisonType.PublishOnly)
            {
                outcome = Outcome.NotApplicable;
            }
            else
            {
                foreach (object measuredValue in ((Array) m_measuredValue))
                {
                    limitIE.MoveNext();
                    object limitValue = limitIE.Current;

                    results = DoSingleValueComparison(m_comparisonType, measuredValue, limitValue);
                    // Once any element yields Error the aggregate stays Error; otherwise one
                    // failing element fails the whole array.
                    if ((results == Outcome.Error) || (outcome == Outcome.Error))
                    {
                        outcome = Outcome.Error;
                    }
                    else if (outcome != Outcome.Failed)
                    {
                        outcome = results;
                    }
                }
            }
            SetOutcome(outcome);
        }
        /// <summary>
        /// Evaluates the <see cref="MeasuredValue"/> against a single value
        /// for each element of the array.
        /// </summary>
        /// <param name="compareValue">The value that is compared with each element
        /// of the <see cref="MeasuredValue"/>.</param>
        protected void EvaluateSingleComparison(object compareValue)
        {
            // Same aggregation rule as the element-wise case: Error is sticky, otherwise any
            // failing element fails the array, and an empty array gives NotRun.
            Outcome results = Outcome.NotRun;
            Outcome outcome = Outcome.NotRun;

            if (m_comparisonType == SingleSidedComparisonType.PublishOnly)
            {
                outcome = Outcome.NotApplicable;
            }
            else
            {
                foreach (object measuredValue in ((Array) m_measuredValue))
                {
                    results = DoSingleValueComparison(m_comparisonType, measuredValue, compareValue);
                    if ((results == Outcome.Error) || (outcome == Outcome.Error))
                    {
                        outcome = Outcome.Error;
                    }
                    else if (outcome != Outcome.Failed)
                    {
                        outcome = results;
                    }
                }
            }
            SetOutcome(outcome);
        }

        /// <summary>
        /// Initializes <see cref="LimitChecker.MeasuredValue"/>, 
        /// <see cref="LimitChecker.CompareType"/>,
        /// <see cref="Limit"/> and
        /// <see cref="ComparisonType"/> with sensible default values.
        /// </summary>
        /// <remarks>
        /// Since this is a single sided checker, the <see cref="ComparisonType"/> defaults
        /// to <see cref="SingleSidedComparisonType"/>.Equal.
        /// </remarks>
        protected override void InitializeProperties()
        {
            // Defaults are set before the base call so that base initialization sees a consistent
            // double-typed checker with a zero limit.
            CompareType = typeof(double);
            Limit = (double) 0.0;
            MeasuredValue = (double) 0.0;
            m_comparisonType = SingleSidedComparisonType.Equal;
            base.InitializeProperties();
        }
        #endregion        
    }
}
