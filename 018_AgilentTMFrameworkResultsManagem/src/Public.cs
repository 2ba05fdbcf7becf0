namespace Agilent.TMFramework.ResultsManagement
{
	public enum IntegerFormats : short
	{
		None = 0,
		Hexadecimal = 1,
		Octal = 2,
		Binary = 3,

		// Names other parts use for the default decimal form.
		Automatic = None,
		IntegerDecimal = None
	}

	/// <summary>
	/// Several names share one value, so Inclusive, InsideInclusive and
	/// InsideMinInclusiveMaxInclusive all equal 1, and converting 1 back to a name may yield any of
	/// the three.
	/// </summary>
	public enum ResultsComparison : short
	{
		Inclusive = 1,
		InsideInclusive = 1,
		InsideMinInclusiveMaxInclusive = 1,

		/// <summary>
		/// Implicit values continue from 1, giving 2 and 3 here; InsideMinExclusiveMaxExclusive is
		/// then 4, matching the explicit InsideExclusive and Exclusive aliases.
		/// </summary>
		InsideMinInclusiveMaxExclusive,

		InsideMinExclusiveMaxInclusive,

		InsideMinExclusiveMaxExclusive,
		InsideExclusive = 4,
		Exclusive = 4,

		/// <summary>
		/// Outside modes follow 4, so they run 5 to 8; inserting a member above would shift these
		/// stored values.
		/// </summary>
		OutsideMinInclusiveMaxInclusive,

		OutsideMinInclusiveMaxExclusive,

		OutsideMinExclusiveMaxInclusive,

		OutsideMinExclusiveMaxExclusive,

		// Names other parts use for the same modes (External is Outside).
		InclusiveInclusive = InsideMinInclusiveMaxInclusive,
		InclusiveExclusive = InsideMinInclusiveMaxExclusive,
		ExclusiveInclusive = InsideMinExclusiveMaxInclusive,
		ExclusiveExclusive = InsideMinExclusiveMaxExclusive,
		ExternalInclusiveExclusive = OutsideMinInclusiveMaxExclusive,
		ExternalExclusiveInclusive = OutsideMinExclusiveMaxInclusive,
		ExternalExclusiveExclusive = OutsideMinExclusiveMaxExclusive
	}

	public enum ResultsExecutionStatus : short
	{
		Complete = 0,
		Abort = 1,
		Error = 2,
		Stopped = 3,
		Aborted = Abort
	}

	public enum ResultsJudgment : short
	{
		Fail = 0,
		ProbablyFail = 1,
		Indeterminate = 2,
		ProbablyPass = 3,
		Pass = 4,
		// No judgment was made (the check did not run).
		Unavailable = 5,
		None = Unavailable
	}

	public enum ResultsStringComparison : short
	{
		Equal,
		NotEqual,
		LessThan,
		LessThanOrEqual,
		GreaterThan,
		GreaterThanOrEqual,

		// Names other parts use for the same comparisons.
		InclusiveEquality = Equal,
		EqualityNot = NotEqual,
		EqualityLessThan = LessThan,
		EqualityLessThanOrEqual = LessThanOrEqual,
		EqualityGreaterThan = GreaterThan,
		EqualityGreaterThanOrEqual = GreaterThanOrEqual
	}

	/// <summary>
	/// Values run -3, -2, 0, 1, 2, 3; the implicit members depend on their neighbours, so
	/// reordering changes stored numbers.
	/// </summary>
	public enum ResultsThresholdComparison : short
	{
		LessThan = -3,
		LessThanOrEqual,
		NotEqual = 0,
		Equal,
		GreaterThanOrEqual,
		GreaterThan
	}

	/// <summary>
	/// Each value is the power-of-ten exponent of the prefix, so kilo = 3 scales by 10^3.
	/// </summary>
	public enum SiPrefix : short
	{
		yotta = 24,
		zetta = 21,
		exa = 18,
		peta = 15,
		tera = 12,
		giga = 9,
		mega = 6,
		kilo = 3,
		none = 0,
		milli = -3,
		micro = -6,
		nano = -9,
		pico = -12,
		femto = -15,
		atto = -18,
		zepto = -21,
		yocto = -24,

		// No prefix chosen by the caller.
		Automatic = none,
		// A marker for "no prefix given" that differs from none; it is no exponent.
		Unspecified = short.MinValue
	}

	/// <summary>
	/// Shares LessThan = -3, LessThanOrEqual = -2, GreaterThanOrEqual = 2 and GreaterThan = 3 with
	/// ResultsThresholdComparison, so a cast between the two keeps the meaning.
	/// </summary>
	internal enum SimpleComparison : short
	{
		LessThan = -3,
		LessThanOrEqual,
		GreaterThanOrEqual = 2,
		GreaterThan
	}

	/// <summary>
	/// None and Characters are both 0 and cannot be told apart once stored.
	/// </summary>
	public enum StringFormats : short
	{
		None = 0,
		Characters = 0,
		Escaped = 1,
		Numeric = 2,
		Hexadecimal = 3,
		Octal = 4,
		Binary = 5,

		// Names other parts use for the plain character form.
		Automatic = None,
		Identifier = None
	}
}
