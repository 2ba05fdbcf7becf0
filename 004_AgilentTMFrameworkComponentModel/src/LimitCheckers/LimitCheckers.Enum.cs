using System;

namespace Agilent.TMFramework.ComponentModel.LimitCheckers
{ 
    #region Comparison Type Enums
    /// <summary>
    /// Provides possible comparison types for two sided limit checking.
    /// </summary>
    /// <remarks>
    /// Values in the enum are as follows:
    /// <ul>
    /// <li><see cref="MinMaxInclusive"/></li>
    /// <li><see cref="MinMaxExclusive"/></li>
    /// <li><see cref="MinInclusiveMaxExclusive"/></li>
    /// <li><see cref="MinExclusiveMaxInclusive"/></li>
    /// <li><see cref="OutsideMinMaxExclusive"/></li>
    /// <li><see cref="OutsideMinInclusiveMaxExclusive"/></li>
    /// <li><see cref="OutsideMinExclusiveMaxInclusive"/></li>
    /// <li><see cref="PublishOnly"/></li>
    /// </ul>
    /// </remarks>
    public enum TwoSidedComparisonType
    {
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen Min &lt;= MeasuredValue &lt;= Max"
        /// </summary>
        MinMaxInclusive,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen Min &lt; MeasuredValue &lt; Max"
        /// </summary>
        MinMaxExclusive,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen Min &lt;= MeasuredValue &lt; Max"
        /// </summary>
        MinInclusiveMaxExclusive,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen Min &lt; MeasuredValue &lt;= Max"
        /// </summary>
        MinExclusiveMaxInclusive,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen MeasuredValue &lt;= Min || MeasuredValue &gt;= Max"
        /// </summary>
        OutsideMinMaxExclusive,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen MeasuredValue &lt; Min || MeasuredValue &gt;= Max"
        /// </summary>
        OutsideMinInclusiveMaxExclusive,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen MeasuredValue &lt;= Min || MeasuredValue &gt; Max"
        /// </summary>
        OutsideMinExclusiveMaxInclusive,
        /// <summary>
        /// Indicates the <see cref="LimitChecker"/> will return the <see cref="Outcome"/>
        /// as <see cref="Outcome.NotApplicable"/>.
        /// </summary>
        PublishOnly
    }         
    /// <summary>
    /// Provides possible comparison types for single sided limit checking.
    /// </summary>
    /// <remarks>
    /// Values in the enum are as follows:
    /// <ul>
    /// <li><see cref="GreaterThanOrEqual"/></li>
    /// <li><see cref="LessThanOrEqual"/></li>
    /// <li><see cref="GreaterThan"/></li>
    /// <li><see cref="LessThan"/></li>
    /// <li><see cref="Equal"/></li>
    /// <li><see cref="NotEqual"/></li>
    /// <li><see cref="PublishOnly"/></li>
    /// </ul>
    /// </remarks>
    public enum SingleSidedComparisonType
    {
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen MeasuredValue &gt;= Limit"
        /// </summary>
        GreaterThanOrEqual,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen MeasuredValue &lt;= Limit"
        /// </summary>
        LessThanOrEqual,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen MeasuredValue &gt; Limit"
        /// </summary>
        GreaterThan,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen MeasuredValue &lt; Limit"
        /// </summary>
        LessThan,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen MeasuredValue = Limit"
        /// </summary>
        Equal,
        /// <summary>
        /// Indicates the measurement comparison will be
        /// "PassWhen MeasuredValue != Limit"
        /// </summary>
        NotEqual,
        /// <summary>
        /// Indicates the <see cref="LimitChecker"/> will return the <see cref="Outcome"/>
        /// as <see cref="Outcome.NotApplicable"/>.
        /// </summary>
        PublishOnly

    } 
    #endregion
}
