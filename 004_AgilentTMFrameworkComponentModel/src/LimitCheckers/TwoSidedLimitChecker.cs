using System;
using System.Collections;
using System.ComponentModel;

using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ResultsManagement;
using System.ComponentModel.Design;

namespace Agilent.TMFramework.ComponentModel.LimitCheckers
{
    /// <summary>
    /// Provides properties and methods for two sided limit checking.
    /// </summary>
    [Designer("Agilent.TMDeveloper.Design.TwoSidedLimitCheckerDesigner, Agilent.TMDeveloper.Design, Culture=neutral, PublicKeyToken=e1871925c773ea2e", typeof(IDesigner))]
    public class TwoSidedLimitChecker : LimitChecker
    {
        #region Data Members
        /// <summary>
        /// Stores the low test limit.
        /// </summary>
        protected object m_lowerLimit;

        /// <summary>
        /// Stores the high test limit.
        /// </summary>
        protected object m_upperLimit;

        /// <summary>
        /// Stores the comparison type.
        /// </summary>
        protected TwoSidedComparisonType m_comparisonType;
        #endregion
        #region Public Interface
        /// <summary>
        /// Creates a new Instance of the <see cref="TwoSidedLimitChecker"/> class.
        /// </summary>
        public TwoSidedLimitChecker()
        {
        }
        /// <summary>
        /// Creates a new Instance of the <see cref="TwoSidedLimitChecker"/> class.
        /// </summary>
        /// <param name="container">The container that holds the component.</param>
        public TwoSidedLimitChecker(IContainer container) : base(container)
        {
        }
        /// <summary>
        /// Gets or sets the lower limit.
        /// </summary>
        [Description("The minimum allowable value that indicates a Pass outcome.")]
        public object LowerLimit
        {
            get { return m_lowerLimit; }
            set { m_lowerLimit = value; }
        }

        /// <summary>
        /// Gets or sets the upper limit
        /// </summary>
        [Description("The maximum allowable value that indicates a Pass outcome.")]
        public object UpperLimit
        {
            get { return m_upperLimit; }
            set { m_upperLimit = value; }
        }

        /// <summary>
        /// Gets or sets the comparison type for <see cref="TwoSidedLimitChecker"/>.
        /// </summary>
        /// <seealso cref="TwoSidedComparisonType"/>
        [DefaultValue(TwoSidedComparisonType.MinMaxInclusive)]
        [Description("Indicates the type of comparison to perform.")]
        public TwoSidedComparisonType ComparisonType
        {
            get { return m_comparisonType; }
            set { m_comparisonType = value; }
        }

        /// <summary>
        /// Gets or sets the measured value.
        /// </summary>
        public override object MeasuredValue
        {
            get { return base.MeasuredValue; }
            set { base.MeasuredValue = value; }
        }

        /// <summary>
        /// Gets or sets the type of the <see cref="ITmComponent"/> as a string.
        /// </summary>            
        [Category("Data")]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(true)]
        [Description("Indicates the type id of the value for the object")]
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
        #region Overridden Implementation
        /// <summary>
        /// Performs the check based on the values for <see cref="ComparisonType"/> 
        /// and <see cref="LowerLimit"/> and <see cref="UpperLimit"/> with <see cref="MeasuredValue"/>.
        /// </summary>
        ///<exception cref="ArgumentNullException">The <see cref="MeasuredValue"/> 
        ///is null.</exception>
        ///<exception cref="ArgumentException">The <see cref="MeasuredValue"/> is of the
        ///wrong type.</exception>
        ///<exception cref="ArgumentException">The <see cref="LowerLimit"/> or
        ///<see cref="UpperLimit"/> is of the wrong type or is not an array
        ///of the expected length.</exception>
        protected override void UserCheck()
        {
            Validation();
            if(m_comparisonType == TwoSidedComparisonType.PublishOnly)
            {
                SetOutcome(Outcome.NotApplicable);
                return;
            }
            if(m_isArray)
            {
                // The shared-limit path needs both limits one-dimensional with exactly one
                // element; otherwise the limits are paired element by element.
                if((((Array)m_lowerLimit).Rank == 1 ) && (((Array)m_upperLimit).Rank == 1) 
                    && ( (((Array)m_lowerLimit).Length) == 1 ) && ((((Array)m_upperLimit).Length) == 1) )
                {
                    EvaluateSingleComparison(((Array)m_lowerLimit).GetValue(0), ((Array)m_upperLimit).GetValue(0));
                }
                else
                {
                    EvaluateMultipleComparisons();
                }
            }
            else
            {
                // Scalar path: the outcome is whatever the single min/max comparison returns,
                // including Error.
                SetOutcome(DoMinMaxComparison(m_comparisonType, m_measuredValue, m_lowerLimit, m_upperLimit));
            }
        }
        /// <summary>
        /// Publishes the results of the outcome using <see cref="AddScalarMeasurementTwoSidedCheckRecord"/>
        /// for each element of the array.
        /// </summary>
        /// <remarks>
        /// This method will publish any data added with <see cref="Results.AddCondition"/> or 
        /// <see cref="Results.AddProperty"/>.
        /// </remarks>
        protected override void UserPublishResults()
        {
            //add extra data for the MeasuredValue and the Limits
            if(m_isArray)
            {
                if(m_comparisonType != TwoSidedComparisonType.PublishOnly)
                {
                    // Both limit enumerators advance with each measured element, so element i is
                    // checked against lower[i] and upper[i]; one-element limits stay for all.
                    IEnumerator lowerLimitIE = ((Array)m_lowerLimit).GetEnumerator();
                    IEnumerator upperLimitIE = ((Array)m_upperLimit).GetEnumerator();
                    int i = 0;
                    object result;
                    object lowerLimit = null, upperLimit = null;

                    foreach(object measuredValue in (Array)m_measuredValue)
                    {
                        if (lowerLimitIE.MoveNext() && upperLimitIE.MoveNext())
                        {
                            lowerLimit = lowerLimitIE.Current;
                            upperLimit = upperLimitIE.Current;
                        }
                        result = DoMinMaxComparison(m_comparisonType,
                            measuredValue,
                            lowerLimit,
                            upperLimit);
                        AddScalarMeasurementTwoSidedCheckRecord(ReportingName, Locator,
                            lowerLimit,
                            upperLimit,
                            measuredValue,
                            m_comparisonType, (Outcome)result);
                        // The Index condition goes after the record and before Publish so each
                        // element's record carries its position.
                        Results.AddCondition("Index", i, IntegerFormats.IntegerDecimal, 0);
                        Results.Publish();
                        i++;
                    }

                }
                else
                {
                    int i = 0;
					foreach(object measuredValue in (Array)m_measuredValue)
					{
						// PublishOnly publishes no limits and marks each element NotApplicable.
						AddScalarMeasurementTwoSidedCheckRecord(ReportingName, Locator,
							null, null, measuredValue,
							m_comparisonType, Outcome.NotApplicable);
						Results.AddCondition("Index", i, IntegerFormats.IntegerDecimal, 0);
						Results.Publish();
						i++;
					}
                }
            }
            else
            {
                // The scalar record reuses the Outcome set by UserCheck, so UserCheck must run
                // before publishing.
                AddScalarMeasurementTwoSidedCheckRecord(ReportingName, Locator,
                    m_lowerLimit, m_upperLimit, m_measuredValue, m_comparisonType, Outcome);
                Results.Publish();
            }
        }        
        #endregion
        #region Internal Implementation
        /// <summary>
        /// Validates the state of the <see cref="MeasuredValue"/>, <see cref="LowerLimit"/>,
        /// and <see cref="UpperLimit"/>.
        /// </summary>
        ///<exception cref="ArgumentNullException">The <see cref="MeasuredValue"/> 
        ///is null.</exception>
        ///<exception cref="ArgumentException">The <see cref="MeasuredValue"/> is of the
        ///wrong type.</exception>
        ///<exception cref="ArgumentException">The <see cref="LowerLimit"/> or
        ///<see cref="UpperLimit"/> is of the wrong type or is not an array
        ///of the expected length.</exception>
        private void Validation()
        {
            //Validate that there is data
            if(m_measuredValue == null)
            {
                throw new ArgumentNullException("MeasuredValue");
            }

            if(m_isArray)
            {
                //check the type of the Result
                if(!(m_measuredValue is Array))
                {
                    throw new ArgumentException(SR.GetString(SR.ExpectedArrayType, CompareType.FullName), "MeasuredValue");
                }
                ValidateElementType(CompareType,(Array) m_measuredValue, "MeasuredValue");
                if(m_comparisonType != TwoSidedComparisonType.PublishOnly)
                {
                    //Validate that limits exist
                    if(m_lowerLimit == null || m_upperLimit == null)
                    {
                        throw new ArgumentNullException("Limit");
                    }
                    if(!(m_lowerLimit is Array))
                    {
                        throw new ArgumentException(SR.GetString(SR.ExpectedArrayType, CompareType.FullName), "LowerLimit");
                    }
                    if(!(m_upperLimit is Array))
                    {
                        throw new ArgumentException(SR.GetString(SR.ExpectedArrayType, CompareType.FullName), "UpperLimit");
                    }
                    //Validate that upper and lower are the same size
                    if(((Array)m_lowerLimit).Rank != ((Array)m_upperLimit).Rank ||
                        ((Array)m_lowerLimit).Length != ((Array)m_upperLimit).Length)
                    {
                        throw new ArgumentException(SR.GetString(SR.InvalidArraySize, "LowerLimit", "UpperLimit", "MeasuredValue"));
                    }
                    ValidateElementType(CompareType,(Array) m_lowerLimit, "LowerLimit");
                    ValidateElementType(CompareType,(Array) m_upperLimit, "UpperLimit");
                    // Each limit array is checked for a usable shape in its own right after the
                    // pair is known to match.
                    ValidateComparisonArray((Array)m_lowerLimit);
                    ValidateComparisonArray((Array)m_upperLimit);
                }

            }
            else
            {
                // The scalar measured value must convert to CompareType even under PublishOnly,
                // because it is still published.
                if(ConvertObject(CompareType, m_measuredValue) == null)
                {
                    throw new ArgumentException(SR.GetString(SR.ExpectedArrayType, CompareType.FullName), "MeasuredValue");
                }
                if(m_comparisonType != TwoSidedComparisonType.PublishOnly)
                {
                    if(m_lowerLimit == null || m_upperLimit == null)
                    {
                        throw new ArgumentNullException("Limit");
                    }
                    if(ConvertObject(CompareType, m_lowerLimit) == null)
                    {
                        throw new ArgumentException(SR.GetString(SR.ExpectedArrayType, CompareType.FullName), "LowerLimit");
                    }
                    if(ConvertObject(CompareType, m_upperLimit) == null)
                    {
                        throw new ArgumentException(SR.GetString(SR.ExpectedArrayType, CompareType.FullName), "UpperLimit");
                    }
                }
            }
        }
        /// <summary>
        /// Evalutes each element of the array against each element limit
        /// of two arrays.
        /// </summary>
        private void EvaluateMultipleComparisons()
        {
            //the rank and size should already be validated to be the same as really only looping over
            //the data one time is all that is required
            int rank = ((Array)m_measuredValue).Rank;
            // These values are not used by the comparison loop below.
            int size = ((Array)m_measuredValue).Length;
            int count = (size / rank);
            Outcome results = Outcome.NotRun;
            // NotRun is kept for an empty measured array.
            Outcome outcome = Outcome.NotRun;
            if(m_comparisonType == TwoSidedComparisonType.PublishOnly)
            {
                outcome = Outcome.NotApplicable;
            }
            else
            {
                IEnumerator lowerLimitIE = ((Array)m_lowerLimit).GetEnumerator();
                IEnumerator upperLimitIE = ((Array)m_upperLimit).GetEnumerator();
                object lowerLimit, upperLimit;
                foreach(object measuredValue in (Array)m_measuredValue)
                {
                    lowerLimitIE.MoveNext();
                    upperLimitIE.MoveNext();
                    lowerLimit = lowerLimitIE.Current;
                    upperLimit = upperLimitIE.Current;
                    results = DoMinMaxComparison(m_comparisonType,
                        measuredValue,
                        lowerLimit,
                        upperLimit);
                    // Error is sticky across elements; otherwise any failing element fails
                    // the aggregate.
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
        /// Evaluates <see cref="MeasuredValue"/> against a single lower and upper limit
        /// for each element of an array
        /// </summary>
        /// <param name="min">The lower limit against which each element of the <see cref="MeasuredValue"/>
        /// is compared.</param>
        /// <param name="max">The upper limit against which each element of the <see cref="MeasuredValue"/>
        /// is compared.</param>
        protected void EvaluateSingleComparison(object min, object max)
        {
            // Same aggregation as the element-wise case with one min/max pair shared by all
            // elements; an empty array gives NotRun.
            Outcome outcome = Outcome.NotRun;
            Outcome results = Outcome.NotRun;
            if(m_comparisonType == TwoSidedComparisonType.PublishOnly)
            {
                outcome = Outcome.NotApplicable;
            }
            else
            {
                foreach(object measuredValue in (Array)m_measuredValue)
                {
                    results = DoMinMaxComparison(m_comparisonType,
                        measuredValue,
                        min,
                        max);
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
        /// <see cref="LimitChecker.CompareType"/>.
        /// </summary>
        /// <remarks>
        /// The <see cref="LowerLimit"/> and <see cref="UpperLimit"/> are null.
        /// </remarks>
        protected override void InitializeProperties()
        {
            CompareType = typeof(double);
            LowerLimit = null;
            UpperLimit = null;
            MeasuredValue = null;
            // Defaults to PublishOnly, so a newly initialized checker with null limits can be
            // checked and published without a limit error.
            m_comparisonType = TwoSidedComparisonType.PublishOnly;
            base.InitializeProperties();
        }
        #endregion
    }
}
