/*
 * Tests the single- and two-sided limit checkers: pass or fail judgments for scalars, arrays,
 * integers and strings, bound types, published measurement records, error cases, and the units and
 * format converters. Table adds a listener to the global Results.Listeners for the length of a
 * using block and collects each published record as a row. The Results collection keeps these
 * tests from running in parallel with others that share those listeners.
 */
using System;
using System.ComponentModel;
using System.Data;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.LimitCheckers;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.ResultsManagement;
using Xunit;

namespace Tests.P004
{
    // Catches the measurement records published while it is in Results.Listeners.
    class Table : IDisposable
    {
        readonly ResultsTableListener m_listener = new ResultsTableListener();
        public DataTable Rows;
        public Table()
        {
            m_listener.CaptureRecordKind = "Measurement";
            // The null is cast so the call binds to the overload taking a ResultsTableRecordMatch
            // array; the returned table gains rows as records arrive, and the tests read it after
            // their checks.
            Rows = m_listener.GetDataTable((ResultsTableRecordMatch[])null);
            Results.SetCurrentField("/");
            Results.Listeners.Add(m_listener);
        }
        /// <summary>
        /// Reads a cell as text; Convert.ToString turns a DBNull cell into an empty string.
        /// </summary>
        public string this[int row, string column] { get { return Convert.ToString(Rows.Rows[row][column]); } }
        /// <summary>
        /// Removing the listener keeps records from later tests out of this table.
        /// </summary>
        public void Dispose() { Results.Listeners.Remove(m_listener); }
    }

    [Collection("Results")]
    public class LimitCheckerTests
    {
        [Fact]
        public void SingleSidedJudgesScalarAndArrayAndPublishes()
        {
            using (Table t = new Table())
            {
                SingleSidedLimitChecker c = new SingleSidedLimitChecker();
                c.ReportingName = "Ripple";
                c.ComparisonType = SingleSidedComparisonType.LessThan;
                c.Limit = 0.05;
                c.Check(0.01);
                Assert.Equal(Outcome.Passed, c.Outcome);
                c.Check(0.07);
                Assert.Equal(Outcome.Failed, c.Outcome);

                // One limit element is shared by every measured element; one record per element.
                c.Limit = new double[] { 0.05 };
                c.Check(new double[] { 0.01, 0.02 });
                Assert.Equal(Outcome.Passed, c.Outcome);
                c.Check(new double[] { 0.09, 0.01 });
                Assert.Equal(Outcome.Failed, c.Outcome);

                // Six rows: two scalar checks, then two array checks of two elements each; row 1
                // is 0.07, and rows 4 and 5 are 0.09 and 0.01, the latter at index 1.
                Assert.Equal(6, t.Rows.Rows.Count);
                Assert.Equal("Ripple", t[0, "Name"]);
                Assert.Equal("0.07", t[1, "Value"]);
                Assert.Equal("LessThan", t[1, "Limits.Comparison"]);
                Assert.Equal("0.05", t[1, "Limits.Threshold"]);
                Assert.Equal("Fail", t[1, "Limits.Judgment"]);
                Assert.Equal("Fail", t[4, "Limits.Judgment"]);
                Assert.Equal("Pass", t[5, "Limits.Judgment"]);
                Assert.Equal("1", t[5, "Condition.Index"]);
            }
        }

        [Fact]
        public void TwoSidedJudgesScalarAndArrayAndPublishes()
        {
            using (Table t = new Table())
            {
                TwoSidedLimitChecker c = new TwoSidedLimitChecker();
                c.ReportingName = "Supply";
                c.ComparisonType = TwoSidedComparisonType.MinMaxInclusive;
                c.LowerLimit = 4.9;
                c.UpperLimit = 5.1;
                c.Check(5.0);
                Assert.Equal(Outcome.Passed, c.Outcome);
                c.Check(5.3);
                Assert.Equal(Outcome.Failed, c.Outcome);

                // Here each element has its own bounds: [2, 3] lies within [1, 3] and [2, 4], but
                // in the second check 5 exceeds 4.
                c.LowerLimit = new double[] { 1, 2 };
                c.UpperLimit = new double[] { 3, 4 };
                c.Check(new double[] { 2, 3 });
                Assert.Equal(Outcome.Passed, c.Outcome);
                c.Check(new double[] { 2, 5 });
                Assert.Equal(Outcome.Failed, c.Outcome);

                Assert.Equal(6, t.Rows.Rows.Count);
                Assert.Equal("5.3", t[1, "Value"]);
                Assert.Equal("4.9", t[1, "Limits.Minimum"]);
                Assert.Equal("5.1", t[1, "Limits.Maximum"]);
                Assert.Equal("Fail", t[1, "Limits.Judgment"]);
                // Row 5 is element 1 of the last check, so its maximum is 4.
                Assert.Equal("4", t[5, "Limits.Maximum"]);
                Assert.Equal("Fail", t[5, "Limits.Judgment"]);
            }
        }

        [Fact]
        public void AnyFailingElementFailsTheArray()
        {
            // The last element passing must not hide an earlier failure.
            SingleSidedLimitChecker s = new SingleSidedLimitChecker();
            s.ComparisonType = SingleSidedComparisonType.LessThan;
            s.Limit = new double[] { 5, 5 };
            s.Check(new double[] { 9, 1 });
            Assert.Equal(Outcome.Failed, s.Outcome);

            TwoSidedLimitChecker two = new TwoSidedLimitChecker();
            two.ComparisonType = TwoSidedComparisonType.MinMaxInclusive;
            two.LowerLimit = new double[] { 0 };
            two.UpperLimit = new double[] { 1 };
            // A single bound pair covers both elements, and 2 lies above the upper bound of 1.
            two.Check(new double[] { 2, 0.5 });
            Assert.Equal(Outcome.Failed, two.Outcome);
        }

        [Fact]
        public void BoundsFollowInclusiveExclusiveAndOutsideTypes()
        {
            TwoSidedLimitChecker c = new TwoSidedLimitChecker();
            c.LowerLimit = 1.0;
            c.UpperLimit = 5.0;
            c.ComparisonType = TwoSidedComparisonType.MinInclusiveMaxExclusive;
            // The bounds are [1, 5): 1 passes and 5 fails.
            c.Check(1.0);
            Assert.Equal(Outcome.Passed, c.Outcome);
            c.Check(5.0);
            Assert.Equal(Outcome.Failed, c.Outcome);
            c.ComparisonType = TwoSidedComparisonType.OutsideMinMaxExclusive;
            // Outside-exclusive passes 0 but fails 1, which lies on the lower bound rather than
            // beyond it.
            c.Check(0.0);
            Assert.Equal(Outcome.Passed, c.Outcome);
            c.Check(1.0);
            Assert.Equal(Outcome.Failed, c.Outcome);
        }

        [Fact]
        public void IntegerMeasurementKeepsTheFractionOfItsLimit()
        {
            TwoSidedLimitChecker c = new TwoSidedLimitChecker();
            c.ComparisonType = TwoSidedComparisonType.MinMaxInclusive;
            c.LowerLimit = 4.5;
            c.UpperLimit = 5.7;
            // 6 must fail against the upper bound of 5.7; had 5.7 been rounded to the integer 6,
            // it would pass.
            c.Check(6);
            Assert.Equal(Outcome.Failed, c.Outcome);

            SingleSidedLimitChecker s = new SingleSidedLimitChecker();
            s.ComparisonType = SingleSidedComparisonType.GreaterThan;
            s.Limit = 5.7;
            // Likewise 6 > 5.7 passes, where a limit rounded to 6 would fail.
            s.Check(6);
            Assert.Equal(Outcome.Passed, s.Outcome);
        }

        [Fact]
        public void FractionalMeasurementIsNotEqualToAnIntegerLimit()
        {
            SingleSidedLimitChecker s = new SingleSidedLimitChecker();
            s.ComparisonType = SingleSidedComparisonType.Equal;
            s.Limit = 5;
            // Were 5.3 converted to the limit's integer type, it would read 5 and pass.
            s.Check(5.3);
            Assert.Equal(Outcome.Failed, s.Outcome);
        }

        [Fact]
        public void PublishOnlyRecordsWithoutLimitsAndLevelNonePublishesNothing()
        {
            using (Table t = new Table())
            {
                SingleSidedLimitChecker c = new SingleSidedLimitChecker();
                c.ComparisonType = SingleSidedComparisonType.PublishOnly;
                c.Limit = null;
                // PublishOnly with no limit judges nothing: the outcome is NotApplicable, the
                // value is still published, and no Limits column appears.
                c.Check(3.5);
                Assert.Equal(Outcome.NotApplicable, c.Outcome);
                Assert.Equal("3.5", t[0, "Value"]);
                Assert.False(t.Rows.Columns.Contains("Limits"));

                // While the override is in place, the failed check below publishes no record, so
                // the row count stays at 1; Reset in finally restores the policy even if an
                // assertion throws.
                PolicyOverride quiet = new PolicyOverride("Error Recovery");
                try
                {
                    c.ComparisonType = SingleSidedComparisonType.GreaterThan;
                    c.Limit = 1.0;
                    c.Check(0.5);
                    Assert.Equal(Outcome.Failed, c.Outcome);
                }
                finally
                {
                    quiet.Reset();
                }
                Assert.Equal(1, t.Rows.Rows.Count);
            }
        }

        [Fact]
        public void StringsAreComparedAndPublishedAsStrings()
        {
            using (Table t = new Table())
            {
                SingleSidedLimitChecker c = new SingleSidedLimitChecker();
                // Setting CompareType to string keeps both sides as text instead of converting
                // them to double.
                c.CompareType = typeof(string);
                c.ComparisonType = SingleSidedComparisonType.Equal;
                c.Limit = "OK";
                c.Check("OK");
                Assert.Equal(Outcome.Passed, c.Outcome);
                c.Check("BAD");
                Assert.Equal(Outcome.Failed, c.Outcome);
                Assert.Equal("BAD", t[1, "Value"]);
                Assert.Equal("Fail", t[1, "Limits.Judgment"]);
            }
        }

        [Fact]
        public void ChecksRepeatAfterAssemble()
        {
            // A sequence assembles the checker before it checks, and checks it again and again.
            TwoSidedLimitChecker c = new TwoSidedLimitChecker();
            // After Assemble the checker reads MeasuredValue and stays in Checking between checks;
            // 2.0 fails because MinMaxExclusive excludes the upper bound.
            c.Assemble();
            c.ComparisonType = TwoSidedComparisonType.MinMaxExclusive;
            c.LowerLimit = 0.0;
            c.UpperLimit = 2.0;
            c.MeasuredValue = 1.0;
            c.Check();
            Assert.Equal(TmComponentState.Checking, c.State);
            c.MeasuredValue = 2.0;
            c.Check();
            Assert.Equal(Outcome.Failed, c.Outcome);
            c.Dispose();
        }

        [Fact]
        public void BadValuesThrowWithTheirMessageAndLeaveTheCheckerInError()
        {
            SingleSidedLimitChecker c = new SingleSidedLimitChecker();
            c.Limit = new double[] { 1, 2, 3 };
            // Three limits cannot pair with two measured elements, unlike the single shared limit
            // or the equal counts above; the message names Limit and the checker is left in Error.
            ArgumentException size = Assert.Throws<ArgumentException>(() => c.Check(new double[] { 1, 2 }));
            Assert.Contains("Limit", size.Message);
            Assert.Equal(TmComponentState.Error, c.State);

            TwoSidedLimitChecker two = new TwoSidedLimitChecker();
            // A string given to a checker left at its default compare type fails conversion, and
            // the message names System.Double.
            InvalidOperationException type = Assert.Throws<InvalidOperationException>(() => two.Check("abc"));
            Assert.Contains("System.Double", type.Message);

            TwoSidedLimitChecker noLimits = new TwoSidedLimitChecker();
            noLimits.ComparisonType = TwoSidedComparisonType.MinMaxInclusive;
            // With no limits set, a bounded comparison throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => noLimits.Check(1.0));
        }

        [Fact]
        public void UnitsAreOfferedAndPrefixesSplit()
        {
            UnitsConverter u = new UnitsConverter();
            TypeConverter.StandardValuesCollection offered = u.GetStandardValues(null);
            // Each unit is offered twice, abbreviated name then full name, in unit order, so unit
            // 1 sits at positions 2 and 3.
            Assert.Equal(Results.Units.Count() * 2, offered.Count);
            Assert.Equal(Results.Units.GetAbbreviated(1), offered[2]);
            Assert.Equal(Results.Units.GetFullName(1), offered[3]);

            SiPrefix prefix;
            string baseUnits;
            // A full prefix name followed by a hyphen splits off as kilo; a bare unit has no
            // prefix.
            Assert.True(u.ParseUnits(null, "kilo-Hz", out prefix, out baseUnits));
            Assert.Equal(SiPrefix.kilo, prefix);
            Assert.Equal("Hz", baseUnits);
            Assert.True(u.ParseUnits(null, "Hz", out prefix, out baseUnits));
            Assert.Equal(SiPrefix.none, prefix);
            // An unknown unit gives false and an empty base unit; the two flags in the longer
            // overload decide between throwing and accepting it.
            Assert.False(u.ParseUnits(null, "parsecs", out prefix, out baseUnits));
            Assert.Equal("", baseUnits);
            Assert.Throws<UnitConversionException>(() => u.ParseUnits(null, "parsecs", out prefix, out baseUnits, true, true));
            Assert.True(u.ParseUnits(null, "parsecs", out prefix, out baseUnits, false, false));
        }

        [Fact]
        public void FormatConverterPassesStringsOnly()
        {
            FormatConverter f = new FormatConverter();
            Assert.True(f.CanConvertFrom(typeof(string)));
            Assert.False(f.CanConvertFrom(typeof(int)));
            // Only string input is accepted, and it is returned unchanged.
            Assert.Equal("E3", f.ConvertFrom("E3"));
        }
    }
}
