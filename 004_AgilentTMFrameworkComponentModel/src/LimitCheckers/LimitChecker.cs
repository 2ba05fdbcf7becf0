using System;
using System.ComponentModel;
using Agilent.TMFramework.ComponentModel.Exceptions;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ComponentModel.StateMachine;

namespace Agilent.TMFramework.ComponentModel.LimitCheckers
{
	/// <summary>
	/// Attribute holding one name/value string pair; both are stored as given, null included.
	/// </summary>
	public class NameValuePairAttribute : Attribute
	{
		private string m_name;
		private string m_value;

		public NameValuePairAttribute(string name,string value)
		{
			m_name = name;
			m_value = value;
		}

		public string Name
		{
			get
			{
				return m_name;
			}
		}

		public string Value
		{
			get
			{
				return m_value;
			}
		}
	}


	/// <summary>
	/// The state a limit checker rests in while and after it checks; it may check again, be
	/// assembled, set up, cleaned up, cleared, disposed or go to Error.
	/// </summary>
	public class CheckingState : State
	{
		public const int Value = (int)TmComponentState.Checking;
		public const string Name = "Checking";

		public CheckingState()
			: base()
		{
			m_value = Value;
			m_name = Name;
			AddDirectTransition(Value);
			AddDirectTransition(AssemblingState.Value);
			AddDirectTransition(SettingupState.Value);
			AddDirectTransition(CleaningupState.Value);
			AddDirectTransition(ClearingState.Value);
			AddDirectTransition(DisposingState.Value);
			AddDirectTransition(ErrorState.Value);
		}

		public override bool IsTransitionedState
		{
			get { return true; }
		}

		public override bool IsTransitioningState
		{
			get { return false; }
		}

		public override int TransitionedState
		{
			get { return Value; }
		}
	}

	/// <summary>
	/// Base for limit checkers: subclasses override UserCheck to set Outcome and UserPublishResults
	/// to write records; Check drives both.
	/// </summary>
	[TmComponentCategory("LimitChecker")]
	public class LimitChecker : TmComponent, ILimitCheck
	{
		private Outcome m_outcome = Outcome.None;
		protected object m_measuredValue;
		protected Decorations m_decorations = new Decorations();
		private Type m_compareType;
		protected bool m_isArray;
		/// <summary>
		/// Shared by every instance, so one publishing level setting governs all limit checkers.
		/// </summary>
		private static ResultsLevelPolicySwitch s_resultsLevelPolicySwitch = new ResultsLevelPolicySwitch("Sequencing", "Publishing Level");

        public LimitChecker(System.ComponentModel.IContainer container) : base(container)
		{
            Initialize();
        }

        public LimitChecker() {
            Initialize();
        }

        private void Initialize() {
        }

		/// <summary>
		/// Shared by every limit checker: the component states plus Checking.
		/// </summary>
		private static StateTable s_limitCheckerStates = null;

		public override StateTable ImplementedStates
		{
			get
			{
				if (s_limitCheckerStates == null)
				{
					CreateAndAddStates(ref s_limitCheckerStates);
				}
				return s_limitCheckerStates;
			}
		}

		/// <summary>
		/// Adds Checking, reached from UnAssembled and Assembled, to the component states.
		/// </summary>
		protected override void CreateAndAddStates(ref StateTable states)
		{
			base.CreateAndAddStates(ref states);
			states.Add(CheckingState.Value, new CheckingState());
			states[CheckingState.Value].SetEnumValue(typeof(TmComponentState), TmComponentState.Checking);
			states[UnAssembledState.Value].AddDirectTransition(CheckingState.Value);
			states[AssembledState.Value].AddDirectTransition(CheckingState.Value);
		}

        [Browsable(false)]
        public virtual Outcome Outcome
        {
            get { return m_outcome; }
        }

        public void ClearOutcome() {
            m_outcome = Outcome.None;
        }

        protected void SetOutcome(Outcome outcome) {
            m_outcome = outcome;
        }

        [Browsable(false)]
        public virtual object MeasuredValue
        {
            get
            {
                return m_measuredValue;
            }

            set
            {
                m_measuredValue = value;
                // Kept in step with the value so subclasses can branch on array versus scalar
                // without retesting.
                m_isArray = m_measuredValue is Array;
            }
        }

        [TypeConverterAttribute("Agilent.TMDeveloper.Design.TypeTypeConverter, Agilent.TMDeveloper.Design, Culture=neutral, PublicKeyToken=e1871925c773ea2e")]
        [DescriptionAttribute("Indicates the type of the value for the object")]
        [CategoryAttribute("Data"), BrowsableAttribute(true), RefreshProperties(RefreshProperties.All)]
        public virtual Type CompareType
        {
            get
            {
                return this.m_compareType;
            }
            set
            {
                this.m_compareType = value;
            }
        }


		protected static Agilent.TMFramework.Configuration.ResultsLevel PublishingLevel
		{
			get
			{
				return s_resultsLevelPolicySwitch.Level;
			}
		}
        #region Array Utilities

        /// <summary>
		/// This function takes an array specified in by the user and verifies that
        /// if follows the rule of the faithful acolyte.  This means that if the array has 
        /// more than one element in it it will have to be the same dimension as the 
        /// MeasuredValue array and the same size in each dimension.
		/// </summary>
		/// <param name="compareValues"></param>
		protected void ValidateComparisonArray(Array compareValues)
		{
			// A one-dimensional limit array must hold one element (applied to every measured
			// element) or exactly as many elements as the measured array. Assumes MeasuredValue is
			// already an array; otherwise the cast yields null and Length throws.
			if(compareValues.Rank == 1)
			{
				if(compareValues.Length != 1 && compareValues.Length != (m_measuredValue as Array).Length)
				{
					throw new ArgumentException(SR.GetString("InvalidArraySize", new object[]{"MeasuredValue","Limit"}));
				}
			}
			else
			{
				// A multi-dimensional limit must share the measured array's rank and total length,
				// unless it has one element. Only total length is compared, so a 2x3 limit passes
				// against a 3x2 measurement.
				if(compareValues.Rank != (m_measuredValue as Array).Rank || 
					(compareValues.Length != (m_measuredValue as Array).Length && compareValues.Length != 1))
				{
					throw new ArgumentException(SR.GetString("InvalidArraySize", new object[]{"MeasuredValue","Limit"}));
				}
			}
		}
		
		/// <summary>
		/// This function takes an array object and verifies that all the array
		/// elements are of the specified type, if not an exception is thrown.
		/// </summary>
		/// <param name="compareType">The Type you expect the elements to be. I.E.) typeof(double), typeof(string).</param>
		/// <param name="array">Array object you would like the verify.</param>
		protected void ValidateElementType(Type compareType, Array array, string arrayName)
		{
			// Check to see if we have an array that isn't null
			if( array == null || compareType == null)
			{
				return;
			}

			// Builds an all-zero index for any rank, so a 3-D array reads element [0,0,0]. An
			// empty array makes GetValue throw rather than pass.
			long[] indices = new long[array.Rank];
			// Initialize all the indices to be 0
			for(int i = 0;i<array.Rank;i++)
			{
				indices[i]=0;
			}
			//
			// Only check the zeroth element.  The 'Faithful Acolyte' rule dictates that
			// we only need to check the zeroth element
			//
			object obj = array.GetValue(indices);

			// A null first element, or one that cannot convert to compareType, rejects the whole
			// array.
			if( obj == null || ConvertObject(compareType, obj) == null)
			{
				throw new ArgumentException(SR.GetString("ExpectedArrayType",new object[]{compareType.FullName}), arrayName);
			}
		}
        #endregion

        #region Comparison Methods
		/// <summary>
		/// Returns null rather than throwing when the type is null or the conversion fails, so
		/// callers treat null as "not convertible".
		/// </summary>
		protected object ConvertObject(Type newType,object oldValue)
		{
			if (newType == null) {
				return null;
			}
			
			try
			{
				object retVal = Convert.ChangeType(oldValue,newType);
				// A conversion to a control character is treated as failure, so a value such as 7
				// is rejected as a char limit.
				if((newType == typeof(char)) && (char.IsControl((char)retVal)))
				{
					retVal = null;
				}
				return retVal;
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// An integer left side against a double or float right side makes both doubles, so the
		/// fraction is not rounded away by converting the right side to the integer type.
		/// </summary>
		private static void PromoteIntegerAgainstFraction(ref IComparable leftSideVariable, ref IComparable rightSideVariable)
		{
			if((leftSideVariable is long || leftSideVariable is int || leftSideVariable is short || leftSideVariable is byte) &&
				(rightSideVariable is double || rightSideVariable is float))
			{
				leftSideVariable = Convert.ToDouble(leftSideVariable);
				rightSideVariable = Convert.ToDouble(rightSideVariable);
			}
		}

		protected bool IsLessThan(IComparable leftSideVariable, IComparable rightSideVariable)
		{
			// A null on either side makes every ordering test false, so a missing limit fails an
			// inside-range check.
			if(leftSideVariable == null || rightSideVariable == null) 
			{
				return false;
			}
			IComparable rhsVariable;
			// The right side is converted to the left side's type, except that an integer against
			// a double or float is compared as doubles, so the int 5 against the double 5.7 stays
			// 5 against 5.7. If conversion fails, CompareTo receives null.
			PromoteIntegerAgainstFraction(ref leftSideVariable, ref rightSideVariable);
			if(!leftSideVariable.GetType().Equals(rightSideVariable.GetType()))
			{
				rhsVariable = ConvertObject(leftSideVariable.GetType(), rightSideVariable) as IComparable;
			}
			else
			{
				rhsVariable = rightSideVariable;
			}
			if(leftSideVariable.CompareTo(rhsVariable) < 0)
			{
				return true;
			}
			return false;
		}

		
		protected bool IsLessThanOrEqualTo(IComparable leftSideVariable, IComparable rightSideVariable)
		{
			if(leftSideVariable == null || rightSideVariable == null)
			{
				return false;
			}
			IComparable rhsVariable;
			PromoteIntegerAgainstFraction(ref leftSideVariable, ref rightSideVariable);
			if(!leftSideVariable.GetType().Equals(rightSideVariable.GetType()))
			{
				rhsVariable = ConvertObject(leftSideVariable.GetType(), rightSideVariable) as IComparable;
			}
			else
			{
				rhsVariable = rightSideVariable;
			}
			if(leftSideVariable.CompareTo(rhsVariable) <= 0)
			{
				return true;
			}
			return false;
		}

        protected bool IsGreaterThan(IComparable leftSideVariable, IComparable rightSideVariable) {
            if (leftSideVariable == null || rightSideVariable == null) {
                return false;
            }
            IComparable rhsVariable;
            PromoteIntegerAgainstFraction(ref leftSideVariable, ref rightSideVariable);
            if (!leftSideVariable.GetType().Equals(rightSideVariable.GetType())) {
                rhsVariable = ConvertObject(leftSideVariable.GetType(), rightSideVariable) as IComparable;
            } else {
                rhsVariable = rightSideVariable;
            }
            if (leftSideVariable.CompareTo(rhsVariable) > 0) {
                return true;
            }
            return false;
        }

        protected bool IsGreaterThanOrEqualTo(IComparable leftSideVariable, IComparable rightSideVariable) {
            if (leftSideVariable == null || rightSideVariable == null) {
                return false;
            }
            IComparable rhsVariable;
            PromoteIntegerAgainstFraction(ref leftSideVariable, ref rightSideVariable);
            if (!leftSideVariable.GetType().Equals(rightSideVariable.GetType())) {
                rhsVariable = ConvertObject(leftSideVariable.GetType(), rightSideVariable) as IComparable;
            } else {
                rhsVariable = rightSideVariable;
            }
            if (leftSideVariable.CompareTo(rhsVariable) >= 0) {
                return true;
            }
            return false;
        }

        protected bool IsEqualTo(IComparable leftSideVariable, IComparable rightSideVariable) {
            // Since null==null is TRUE
            if (leftSideVariable == rightSideVariable) {
                return true;
            }
            if (leftSideVariable == null || rightSideVariable == null) {
                return false;
            }
            IComparable rhsVariable;
            PromoteIntegerAgainstFraction(ref leftSideVariable, ref rightSideVariable);
            if (!leftSideVariable.GetType().Equals(rightSideVariable.GetType())) {
                rhsVariable = ConvertObject(leftSideVariable.GetType(), rightSideVariable) as IComparable;
            } else {
                rhsVariable = rightSideVariable;
            }
            if (leftSideVariable.CompareTo(rhsVariable) == 0) {
                return true;
            }
            return false;
        }

        protected override void InitializeProperties() {
			SetOutcome(Outcome.None);
			base.InitializeProperties();
		}


		/// <summary>
		/// perform the Min - Max comparison
		/// </summary>
		/// <param name="minMaxComparison">TwoSidedComparisonType enumeration</param>
		/// <param name="measuredValue">Value of the thing being tested</param>
		/// <param name="minObject">Object representing the lower limit</param>
		/// <param name="maxObject">Object representing the upper limit</param>
		/// <returns>Outcome.Pass if the comparison is true, else Outcome.Fail</returns>
		protected Outcome DoMinMaxComparison(TwoSidedComparisonType minMaxComparison, object measuredValue, object minObject, object maxObject) {
            // PublishOnly skips the comparison entirely and reports NotChecked, so null limits are
            // allowed here.
            if (minMaxComparison == TwoSidedComparisonType.PublishOnly) {
                return Outcome.NotChecked;
            }

			IComparable min = minObject as IComparable;
			IComparable max = maxObject as IComparable;
			IComparable measured = measuredValue as IComparable;

			switch (minMaxComparison)
			{
				case TwoSidedComparisonType.MinMaxExclusive :
					// Exclusive range: with min 1 and max 5, the values 1 and 5 fail and 3 passes.
					if (IsLessThan(min,measured) && IsLessThan(measured, max))
					{
						return Outcome.Passed;
					}
					else
					{
						return Outcome.Failed;
					}
				case TwoSidedComparisonType.MinMaxInclusive :
					if (IsLessThanOrEqualTo(min,measured) && IsLessThanOrEqualTo(measured, max))
					{
						return Outcome.Passed;
					}
					else
					{
						return Outcome.Failed;
					}
				case TwoSidedComparisonType.MinExclusiveMaxInclusive :
					if (IsLessThan(min,measured) && IsLessThanOrEqualTo(measured,max))
					{
						return Outcome.Passed;
					}
					else
					{
						return Outcome.Failed;
					}
				case TwoSidedComparisonType.MinInclusiveMaxExclusive :
					if (IsLessThanOrEqualTo(min,measured) && IsLessThan(measured,max))
					{
						return Outcome.Passed;
					}
					else
					{
						return Outcome.Failed;
					}
				case TwoSidedComparisonType.OutsideMinMaxExclusive :
					// Outside checks pass when the value lies beyond either limit; with min 1 and
					// max 5, the value 0 passes and 1 fails.
					if (IsLessThan(measured,min) || IsGreaterThan(measured,max))
					{
						return Outcome.Passed;
					}
					else
					{
						return Outcome.Failed;
					}
				case TwoSidedComparisonType.OutsideMinExclusiveMaxInclusive :
					if (IsLessThan(measured,min) || IsGreaterThanOrEqualTo(measured,max))
					{
						return Outcome.Passed;
					}
					else
					{
						return Outcome.Failed;
					}
				case TwoSidedComparisonType.OutsideMinInclusiveMaxExclusive :
					if (IsLessThanOrEqualTo(measured,min) || IsGreaterThan(measured,max))
					{
						return Outcome.Passed;
					}
					else
					{
						return Outcome.Failed;
					}
				// Unlisted comparison types behave as MinMaxInclusive.
				default:
					if (IsLessThanOrEqualTo(min,measured) && IsLessThanOrEqualTo(measured,max))
					{
						return Outcome.Passed;
					}
					else
					{
						return Outcome.Failed;
					}
			}
		}

		/// <summary>
		/// perform the comparison on a single value
		/// </summary>
		/// <param name="singleValueComparison">SingleSidedComparisonType enumeration</param>
		/// <param name="measuredValue">Value of the thing being tested</param>
		/// <param name="compareValueObject">Object representing the comparison value</param>
		/// <returns>Outcome.Pass if the comparison is true, else Outcome.Fail</returns>
		protected Outcome DoSingleValueComparison(SingleSidedComparisonType singleValueComparison, object measuredValue, object compareValueObject ) {

            if (singleValueComparison == SingleSidedComparisonType.PublishOnly) {
                return Outcome.NotChecked;
            }

            IComparable measured = measuredValue as IComparable;
            IComparable compareValue = compareValueObject as IComparable;
            Outcome currentPassFail = Outcome.Failed;


            switch (singleValueComparison) {
                case SingleSidedComparisonType.NotEqual:
                    if (!IsEqualTo(measured, compareValue)) {  
                        currentPassFail = Outcome.Passed;
                    }
                    break;
                case SingleSidedComparisonType.Equal:
                    // Argument order is swapped here, so the limit's type decides how the measured
                    // value is converted, unlike NotEqual.
                    if (IsEqualTo(compareValue, measured)) { 
                        currentPassFail = Outcome.Passed;
                    }
                    break;
                case SingleSidedComparisonType.LessThan:
                    if (IsLessThan(measured, compareValue)) { 
                        currentPassFail = Outcome.Passed;
                    }
                    break;
                case SingleSidedComparisonType.LessThanOrEqual:
                    if (IsLessThanOrEqualTo(measured, compareValue)) { 
                        currentPassFail = Outcome.Passed;
                    }
                    break;
                case SingleSidedComparisonType.GreaterThan:
                    if (IsGreaterThan(measured, compareValue)) { 
                        currentPassFail = Outcome.Passed;
                    }
                    break;
                case SingleSidedComparisonType.GreaterThanOrEqual:
                    if (IsGreaterThanOrEqualTo(measured, compareValue)) { 
                        currentPassFail = Outcome.Passed;
                    }
                    break;
                // Unlisted comparison types behave as Equal.
                default:
                    if (IsEqualTo(compareValue, measured)) { 
                        currentPassFail = Outcome.Passed;
                    }
                    break;
            }
            return currentPassFail;
        }
        #endregion
		[Browsable(false)]
		public override string Locator
		{
			get{ return base.Locator; }
			set{ base.Locator = value; }
		}

		/// <summary>
		/// A container holding decoration attributes for this value.
		/// </summary>
		[DescriptionAttribute("A container holding decoration attributes for a value.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Decorations Decorations
		{
			get { return this.m_decorations; }
			set
			{
				this.m_decorations = value;
			}
		}

		protected void AddScalarMeasurementTwoSidedCheckRecord(
			string name, 
			string location, 
			object min, 
			object max, 
			object measuredValue, 
			TwoSidedComparisonType comparison,
			Outcome outcome)
		{
			// Limits are only required when a check will be recorded; PublishOnly records the
			// measurement alone.
			if(measuredValue == null)
			{
				throw new ArgumentNullException("MeasuredValue");
			}
            if (comparison != TwoSidedComparisonType.PublishOnly) {
                if (min == null)
                {
                    throw new ArgumentNullException("LowerLimit");
                }
                if (max == null)
                {
                    throw new ArgumentNullException("UpperLimit");
                }
            }

			string units = string.Empty;
			// Units are read only from float decorations but are also passed in the catch-all
			// branch of the single-sided method.
			if(Decorations is FloatDecorations && ((FloatDecorations)Decorations).Units != null)
			{
				units = ((FloatDecorations)Decorations).Units;
			}

			// All integer kinds are widened to long for the record; limits are converted the same
			// way, so a non-integral limit throws from Convert.
			if (measuredValue is long || measuredValue is byte ||
				measuredValue is short || measuredValue is int)
			{
				IntegerDecorations temp =  Decorations as IntegerDecorations;
				IntegerFormats format = IntegerFormats.Automatic;
				if(temp != null)
				{
					format = temp.IntegerFormat;
				}

				Results.OpenMeasurementRecord(name, (long)Convert.ChangeType(measuredValue, typeof(long)),
                    format, 0);
                if (comparison != TwoSidedComparisonType.PublishOnly) {
                    Results.AddLimitsCheck((long)Convert.ChangeType(min, typeof(long)), 
                        (long)Convert.ChangeType(max, typeof(long)),
                        GetResultsComparisonFromTwoSidedComparison(comparison),
                        GetResultsJudgment(outcome));
                }
			}
			else if (measuredValue is double || measuredValue is float)
			{
				double convertedValue = (double)Convert.ChangeType(measuredValue, typeof(double));
				FloatDecorations temp =  Decorations as FloatDecorations;
				SiPrefix prefix = SiPrefix.Automatic;
				int digits = 0;
				if(temp != null)
				{
					prefix = temp.Prefix;
					digits = temp.SignificantDigits;
				}

				Results.OpenMeasurementRecord(name, convertedValue,
					prefix, units, digits);
                if (comparison != TwoSidedComparisonType.PublishOnly) {
                    double limit1 = (double)Convert.ChangeType(min, typeof(double));
                    double limit2 = (double)Convert.ChangeType(max, typeof(double));
                    Results.AddLimitsCheck(limit1, limit2,
                        GetResultsComparisonFromTwoSidedComparison(comparison),
                        GetResultsJudgment(outcome));
                }
			}
			else if(measuredValue is string)
			{
				StringDecorations temp =  Decorations as StringDecorations;
				StringFormats format = StringFormats.Automatic;
				if(temp != null)
				{
					format = temp.StringFormat;
				}

				Results.OpenMeasurementRecord(name, 
					(string)measuredValue,
					format);
                if (comparison != TwoSidedComparisonType.PublishOnly) {
                    // Strings record only the min as an equality limit; max is not written.
                    Results.AddLimitsCheck((string)min,
                        ResultsStringComparison.InclusiveEquality,
                        GetResultsJudgment(outcome));
                }
			}
			else
			{
				Results.OpenRecord(Results.Names.Measurement);
				Results.AddValue(Results.Names.Name, name);
				Results.AddValue(Results.Names.Value, measuredValue);

                if (comparison != TwoSidedComparisonType.PublishOnly) {
                    Results.AddLimitsCheck(string.Empty, GetResultsJudgment(outcome));
                }
			}

			// Location is appended last, after the measurement record and any limit check.
			Results.AddValue(Results.Names.Location, location, StringFormats.Automatic);
		}

		protected ResultsComparison GetResultsComparisonFromTwoSidedComparison(TwoSidedComparisonType comparison)
		{
			switch (comparison)
			{
				case TwoSidedComparisonType.MinMaxInclusive :
					return ResultsComparison.InclusiveInclusive;

				case TwoSidedComparisonType.MinMaxExclusive:
					return ResultsComparison.ExclusiveExclusive;

				case TwoSidedComparisonType.MinExclusiveMaxInclusive:
					return ResultsComparison.ExclusiveInclusive;

				case TwoSidedComparisonType.MinInclusiveMaxExclusive:
					return ResultsComparison.InclusiveExclusive;

				case TwoSidedComparisonType.OutsideMinExclusiveMaxInclusive:
					return ResultsComparison.ExternalExclusiveInclusive;
					
				case TwoSidedComparisonType.OutsideMinInclusiveMaxExclusive:
					return ResultsComparison.ExternalInclusiveExclusive;

				case TwoSidedComparisonType.OutsideMinMaxExclusive:
					return ResultsComparison.ExternalExclusiveExclusive;
	
				// PublishOnly, and any unlisted value, has no results mapping and throws; callers
				// must filter PublishOnly before calling.
				default:
					throw new ArgumentException(SR.GetString("ComparisonResultsMapError", new object[]{comparison.ToString()}));
			}
		}

		protected void AddScalarMeasurementSingleSidedCheckRecord(
			string name, 
			string location, 
			object limit, 
			object measuredValue, 
			SingleSidedComparisonType comparison,
			Outcome outcome)
		{
			if(measuredValue == null)
			{
				throw new ArgumentNullException("MeasuredValue");
			}
            if (comparison != SingleSidedComparisonType.PublishOnly && limit == null) {
                throw new ArgumentNullException("Limit");
            }

			string units = string.Empty;
			if(Decorations is FloatDecorations && ((FloatDecorations)Decorations).Units != null)
			{
				units = ((FloatDecorations)Decorations).Units;
			}

			// Unlike the two-sided method, only exact long and double values get typed records;
			// int or float fall into the generic branch. A long measurement's limit is unboxed
			// directly, so a limit of another boxed type throws InvalidCastException; a double
			// measurement's limit is converted, so an integer limit is recorded too.
			if (measuredValue is long)
			{
				IntegerDecorations temp =  Decorations as IntegerDecorations;
				IntegerFormats format = IntegerFormats.Automatic;
				if(temp != null)
				{
					format = temp.IntegerFormat;
				}
				Results.OpenMeasurementRecord(name, (long)measuredValue,
					format,0);
                if (comparison != SingleSidedComparisonType.PublishOnly) {
                    Results.AddLimitsCheck((long)limit, GetResultsThresholdComparisonFromSingleSidedComparison(comparison),
                        GetResultsJudgment(outcome));
                }
			}
			else if (measuredValue is double)
			{
				FloatDecorations temp =  Decorations as FloatDecorations;
				SiPrefix prefix = SiPrefix.Automatic;
				int digits = 0;
				if(temp != null)
				{
					prefix = temp.Prefix;
					digits = temp.SignificantDigits;
				}

				Results.OpenMeasurementRecord(name, (double)measuredValue,
					prefix, units, digits);
                if (comparison != SingleSidedComparisonType.PublishOnly) {
                    Results.AddLimitsCheck((double)Convert.ChangeType(limit, typeof(double)), GetResultsThresholdComparisonFromSingleSidedComparison(comparison),
                        GetResultsJudgment(outcome));
                }
			}
			else if(measuredValue is string)
			{
				StringDecorations temp =  Decorations as StringDecorations;
				StringFormats format = StringFormats.Automatic;
				if(temp != null)
				{
					format = temp.StringFormat;
				}

				Results.OpenMeasurementRecord(name, 
					(string)measuredValue,
					format);
                if (comparison != SingleSidedComparisonType.PublishOnly) {
                    Results.AddLimitsCheck((string)limit, GetResultsStringComparisonFromSingleSidedComparison(comparison),
                        GetResultsJudgment(outcome));
                }
			}
			else
			{
				Results.OpenRecord(Results.Names.Measurement);
				Results.AddValue(Results.Names.Name, name);
				Results.AddValue(Results.Names.Value, measuredValue, units);

                if (comparison != SingleSidedComparisonType.PublishOnly) {
                    Results.AddLimitsCheck(string.Empty, GetResultsJudgment(outcome));
                }
			}

			Results.AddValue(Results.Names.Location, location, StringFormats.Automatic);
		}

		protected ResultsThresholdComparison GetResultsThresholdComparisonFromSingleSidedComparison(SingleSidedComparisonType comparison)
		{
			switch (comparison)
			{
				case SingleSidedComparisonType.Equal:
					return ResultsThresholdComparison.Equal;

				case SingleSidedComparisonType.NotEqual:
					return ResultsThresholdComparison.NotEqual;

				case SingleSidedComparisonType.GreaterThan:
					return ResultsThresholdComparison.GreaterThan;

				case SingleSidedComparisonType.GreaterThanOrEqual:
					return ResultsThresholdComparison.GreaterThanOrEqual;

				case SingleSidedComparisonType.LessThan:
					return ResultsThresholdComparison.LessThan;

				case SingleSidedComparisonType.LessThanOrEqual:
					return ResultsThresholdComparison.LessThanOrEqual;
	
				default:
					throw new ArgumentException(SR.GetString("ComparisonResultsMapError", new object[]{comparison.ToString()}));
			}
		}

		protected ResultsStringComparison GetResultsStringComparisonFromSingleSidedComparison(SingleSidedComparisonType comparison)
		{
			switch (comparison)
			{
				case SingleSidedComparisonType.Equal:
					return ResultsStringComparison.InclusiveEquality;

				case SingleSidedComparisonType.NotEqual:
					return ResultsStringComparison.EqualityNot;

				case SingleSidedComparisonType.GreaterThan:
					return ResultsStringComparison.EqualityGreaterThan;

				case SingleSidedComparisonType.GreaterThanOrEqual:
					return ResultsStringComparison.EqualityGreaterThanOrEqual;

				case SingleSidedComparisonType.LessThan:
					return ResultsStringComparison.EqualityLessThan;

				case SingleSidedComparisonType.LessThanOrEqual:
					return ResultsStringComparison.EqualityLessThanOrEqual;
	
				default:
					throw new ArgumentException(SR.GetString("ComparisonResultsMapError", new object[]{comparison.ToString()}));
			}
		}


		/// <summary>
		/// HiFiltered counts as a pass and LoFiltered as a fail; every other outcome is recorded as
		/// Unavailable.
		/// </summary>
		public static ResultsJudgment GetResultsJudgment(Outcome outcome)
		{
			switch (outcome)
			{
				case Outcome.Passed:
				case Outcome.HiFiltered:
					return ResultsJudgment.Pass;

				case Outcome.Failed:
				case Outcome.LoFiltered:
					return ResultsJudgment.Fail;

				default:  // Not Checked
					return ResultsJudgment.Unavailable;
			}
		}

		/// <summary>
		/// This routine checks the measured value against the specified limits.
        /// </summary>
		protected virtual void UserCheck()
		{}

        /// <summary>
        /// This routine publishes results after the check operation has occurred. Test developers can override the publish routine by overriding UserPublishResults.
        /// This function is not called if the current results publishing level is none.
        /// </summary>
        protected virtual void UserPublishResults()
        {}

        /// <summary>
        /// This routine transitions the limit checker object to the checking state, performs the limit checking,
        /// and the records the results.
        /// </summary>
        public virtual void Check() {
            // HandleException decides whether an exception is rethrown or swallowed; a swallowed
            // one leaves Outcome as UserCheck left it.
            try {
				// Make sure it passes the Guard methods
				TransitionTo(TmComponentState.Checking);

                // Call virtual function implemented by test developers to check the data values             
                UserCheck();

                doPublish();
            }
            catch (Exception e) {
                if (HandleException(e)) {
                    throw;
                }
            }            
        }

        private void doPublish() {
            try {
                // At level None nothing is published, but the check itself has already run.
                if (PublishingLevel == Agilent.TMFramework.Configuration.ResultsLevel.None) {
                    // Do not publish the results of the action
                    return;
                }
                // Call virtual function implemented by test developers to publish data results
                UserPublishResults();
            }
            catch (Exception e) {
                // Publishing errors are handled here on their own, so when one is swallowed the
                // check outcome survives.
                if (HandleException(e)) {
                    throw;
                }
            }
        }

        /// <summary>
        /// This routine transitions the limit checker object to the checking state, sets the MeasuredValue variable, performs the limit checking, then records the results.
        /// </summary>
        /// <param name="measuredValue">This value is the value of the item about which the limit checker is deciding (i.e. measured Voltage).</param>
        public virtual void Check(object measuredValue) {
            try {
				// Make sure it passes the Guard methods
				TransitionTo(TmComponentState.Checking);

                // This is the simple case.  Primitives are so easy!
                m_isArray = measuredValue is System.Array;
                // The inner array test always succeeds here; only the first-element conversion can
                // reject. GetValue throws on empty arrays.
                if (m_isArray) {
                    if (!(measuredValue is System.Array)) {
                        throw new ArgumentException(SR.GetString("ExpectedArrayType", new object[]{m_compareType.FullName}), "Result");
                    }
                    // A null CompareType makes ConvertObject return null, so every value is
                    // rejected and the message build then throws on FullName.
                    if (ConvertObject(m_compareType, ((System.Array)measuredValue).GetValue(new long[((System.Array)measuredValue).Rank])) == null) {
                        throw new ArgumentException(SR.GetString("ExpectedArrayType", new object[]{m_compareType.FullName}), "Result");
                    }
                } else if (ConvertObject(m_compareType, measuredValue) == null) {
                    throw new InvalidOperationException(SR.GetString("ExpectedArrayType", new object[]{m_compareType.FullName}));
                }

                // Assigns the field directly, which skips the MeasuredValue setter; m_isArray was
                // already set above.
                m_measuredValue = measuredValue;
                UserCheck();

                doPublish();
            }
            catch (Exception e) {
                if (HandleException(e)) {
                    throw;
                }
            }
        }
	}
}
