/*
 * Declares the internal contracts through which result records are built: opening start, end,
 * test, sequence and measurement records, choosing a current field, attaching values, conditions,
 * context, indexes, limit checks and uncertainty, and publishing. The interfaces hold no state and
 * impose no call order themselves. They share the formatting and judgment enums declared alongside
 * them, so a numeric value travels as a number plus an SiPrefix exponent, a unit string and a
 * significant-digit count.
 */
using System;

namespace Agilent.TMFramework.ResultsManagement
{
	internal interface IAddCondition
	{
		void AddCondition( string name, object value );
		void AddCondition( string name, double value, SiPrefix prefix, string units, int significantDigits );
		/// <summary>
		/// The long overload takes both an int decade and an SiPrefix. SiPrefix members are
		/// exponents of ten, for example kilo is 3 and micro is -6, while Unspecified is
		/// short.MinValue and is no exponent.
		/// </summary>
		void AddCondition( string name, long value, int decade, SiPrefix prefix, string units, int significantDigits );
		void AddCondition( string name, long value, IntegerFormats formatChoice, int significantDigits );
		void AddCondition( string name, string value, StringFormats formatChoice );
	}

	internal interface IAddContext 
	{
		void AddContext( string name, object value );
		void AddContext( string name, double value, SiPrefix prefix, string units, int significantDigits );
		/// <summary>
		/// Unlike the matching AddCondition and AddValue overloads, this long form takes no
		/// significant-digit count.
		/// </summary>
		void AddContext( string name, long value, int decade, SiPrefix prefix, string units );
		void AddContext( string name, long value, IntegerFormats formatChoice, int significantDigits );
		void AddContext( string name, string value, StringFormats formatChoice );
	}

	internal interface IAddIndex 
	{
		void AddIndex( int index );
		void AddIndex( int row, int column );
		void AddIndex( int plane, int row, int column );
		void AddIndex( string name, int value );
	}

	internal interface IAddLimitsCheck
	{
		/// <summary>
		/// ResultsThresholdComparison runs LessThan -3, LessThanOrEqual -2, NotEqual 0, Equal 1,
		/// GreaterThanOrEqual 2, GreaterThan 3, with no member at -1.
		/// </summary>
		void AddLimitsCheck( double threshold,
			ResultsThresholdComparison comparison,
			ResultsJudgment judgment );

		/// <summary>
		/// The range comparison is a ResultsComparison, whose four Inside modes are 1 to 4 and four
		/// Outside modes are 5 to 8. Aliases such as Inclusive or ExclusiveExclusive share those
		/// values rather than adding new ones.
		/// </summary>
		void AddLimitsCheck( double minimum,
			double maximum,
			ResultsComparison comparison,
			ResultsJudgment judgment );

		void AddLimitsCheck( double nominal,
			double minusTolerance,
			double plusTolerance,
			ResultsComparison comparison,
			ResultsJudgment judgment );

		void AddLimitsCheck( long threshold,
			ResultsThresholdComparison comparison,
			ResultsJudgment judgment );

		void AddLimitsCheck( long minimum,
			long maximum,
			ResultsComparison comparison,
			ResultsJudgment judgment );

		void AddLimitsCheck( long nominal,
			long minusTolerance,
			long plusTolerance,
			ResultsComparison comparison,
			ResultsJudgment judgment );

		/// <summary>
		/// ResultsStringComparison numbers its six comparisons 0 to 5, from Equal to
		/// GreaterThanOrEqual, and its Equality names alias these.
		/// </summary>
		void AddLimitsCheck( string pattern,
			ResultsStringComparison comparison,
			ResultsJudgment judgment );

		/// <summary>
		/// Takes only a name and a judgment, with no limit values to compare.
		/// </summary>
		void AddLimitsCheck( string name, ResultsJudgment judgment );
	}

	internal interface IAddUncertainty 
	{
		void AddUncertainty( double value );
		void AddUncertainty( double value, double degreesOfFreedom );
	}

	internal interface IAddValue
	{
		void AddValue( string fieldName, object value );
		void AddValue( string name, double value, SiPrefix prefix, string units, int significantDigits );
		void AddValue( string fieldName, long value, int decade, SiPrefix prefix, string units, int significantDigits );
		void AddValue( string fieldName, long value, IntegerFormats formatChoice, int significantDigits );
		void AddValue( string fieldName, string value, StringFormats formatChoice );
		void AddValue( string fieldName, DateTime value );
		void AddValue( string fieldName, object value, Decorations decoration );
	}

	internal interface IAlternateLimits
	{
		/// <summary>
		/// SimpleComparison keeps the same numbers as the matching ResultsThresholdComparison
		/// members: LessThan -3, LessThanOrEqual -2, GreaterThanOrEqual 2, GreaterThan 3. Casting
		/// one of these four between the two enums therefore lands on the member of the same name.
		/// </summary>
		void AddLimitsCheck( long minimum,
			SimpleComparison minComparison,
			long maximum,
			SimpleComparison maxComparison,
			ResultsJudgment judgment );

		void AddLimitsCheck( long nominal,
			long minusTolerance,
			SimpleComparison minComparison,
			long plusTolerance,
			SimpleComparison maxComparison,
			ResultsJudgment judgment );

		void AddLimitsCheck( byte [] mask,
			byte [] match,
			ResultsJudgment judgement );
	}

	internal interface ICurrentField
	{
		void SetCurrentField( string fieldPath );
		string GetCurrentField();

		/// <summary>
		/// The current field is exposed both through the SetCurrentField and GetCurrentField pair
		/// and through this property.
		/// </summary>
		string CurrentField { get; set; }
	}

	internal interface IFields 
	{
		bool Contains( string fieldName );
	}

	internal interface IOpenField 
	{
		void OpenField( string fieldPath );
	}

	internal interface IOpenRecord 
	{
		void OpenRecord( string recordKind );
		void OpenMeasurementsRecord( string reportingName,
			double measuredValue,
			SiPrefix prefix,
			string units,
			int significantDigits );

		/// <summary>
		/// The parameter named decade is typed SiPrefix here, not int as in the long overloads of
		/// AddValue and AddCondition.
		/// </summary>
		void OpenMeasurementRecord( string reportingName,
			long measuredValue,
			SiPrefix decade,
			string units );

		void OpenMeasurementRecord( string reportingName,
			string measuredValue,
			StringFormats formatChoice );

		/// <summary>
		/// The ResultsRecordId returned here has the type that the id-taking OpenEndRecord overload
		/// expects, while the other overload takes only kind and status.
		/// </summary>
		ResultsRecordId OpenStartRecord( string kind, string name );

		void OpenEndRecord( string kind, ResultsExecutionStatus status );

		void OpenEndRecord( string kind,
			ResultsRecordId id,
			ResultsExecutionStatus status );

		ResultsRecordId OpenStartTestRecord( string testName );

		/// <summary>
		/// ResultsExecutionStatus is Complete 0, Abort 1 (Aborted aliases it), Error 2 and Stopped
		/// 3. The judgment overloads take ResultsJudgment, ordered Fail 0 to Pass 4, with None
		/// aliasing Unavailable at 5.
		/// </summary>
		void OpenEndTestRecord( ResultsExecutionStatus status );

		void OpenEndTestRecord( ResultsExecutionStatus status,
			ResultsJudgment judgment );

		void OpenEndTestRecord( ResultsRecordId id,
			ResultsExecutionStatus status );

		void OpenEndTestRecord( ResultsRecordId id,
			ResultsExecutionStatus status,
			ResultsJudgment judgment );

		ResultsRecordId OpenStartSequenceRecord( string sequenceName );

		void OpenEndSequenceRecord( ResultsExecutionStatus status );

		void OpenEndSequenceRecord( ResultsRecordId id,
			ResultsExecutionStatus status );

		void OpenEndSequenceRecord( ResultsExecutionStatus status,
			ResultsJudgment judgment );

		void OpenEndSequenceRecord( ResultsRecordId id,
			ResultsExecutionStatus status,
			ResultsJudgment judgment );
	}

	internal interface IPublish
	{
		void Publish();
		void Publish( string recordName );
	}

	internal interface ISetValue 
	{
		void SetValue( double value, 
			SiPrefix prefix, 
			string units, 
			int significantDigits );

		void SetValue( long value, 
			int decade, 
			SiPrefix prefix, 
			string units, 
			int significantDigits );

		void SetValue( long value, 
			IntegerFormats format, 
			int significantDigits );

		void SetValue( string value,
			StringFormats formatChoice );

		void SetValue( DateTime value );

		void SetValue( object value,
			Decorations decoration );
	}
}
