/*
 * Catches the measurement records that two limit checkers publish, using a results table listener
 * that is attached only while the checks run. A two-sided checker is applied to two supply values
 * and a single-sided checker to a three-value ripple array, and each outcome is printed.
 * Afterwards the captured table is dumped column by column and row by row. Finally the
 * UnitsConverter lists its offered units and splits four unit strings into prefix and base.
 */
using System;
using System.ComponentModel;
using System.Data;
using Agilent.TMFramework.ComponentModel.LimitCheckers;
using Agilent.TMFramework.ComponentModel.Utility;
using Agilent.TMFramework.ResultsManagement;

namespace Examples
{
    // Checks a few values with a two-sided and a single-sided limit checker, prints each outcome,
    // then the measurement records the checkers published (caught by a table listener), and the
    // units the UnitsConverter offers and splits.
    public static class P004
    {
        public static void Run(string[] args)
        {
            ResultsTableListener table = new ResultsTableListener();
            table.CaptureRecordKind = "Measurement";
            // The DataTable is taken before the listener is registered. It is read only after
            // Remove, once the records between Add and Remove have been captured.
            DataTable data = table.GetDataTable((ResultsTableRecordMatch[])null);
            Results.Listeners.Add(table);

            TwoSidedLimitChecker supply = new TwoSidedLimitChecker();
            supply.ReportingName = "Supply";
            // With inclusive limits 4.9 and 5.1, 5.02 lies inside the range and 5.3 lies above the
            // upper limit.
            supply.ComparisonType = TwoSidedComparisonType.MinMaxInclusive;
            supply.LowerLimit = 4.9;
            supply.UpperLimit = 5.1;
            foreach (double v in new[] { 5.02, 5.3 })
            {
                supply.Check(v);
                Console.WriteLine("Supply {0} in [4.9, 5.1]: {1}", v, supply.Outcome);
            }

            SingleSidedLimitChecker ripple = new SingleSidedLimitChecker();
            ripple.ReportingName = "Ripple";
            ripple.ComparisonType = SingleSidedComparisonType.LessThan;
            ripple.Limit = new double[] { 0.05 };
            // One limit is applied to all three values, and 0.09 is the only value that is not
            // below 0.05.
            ripple.Check(new double[] { 0.01, 0.09, 0.02 });
            Console.WriteLine("Ripple [0.01, 0.09, 0.02] < 0.05: {0}", ripple.Outcome);
            Results.Listeners.Remove(table);

            Console.WriteLine("--- published records: " + data.Rows.Count);
            foreach (DataColumn c in data.Columns)
            {
                Console.Write(c.ColumnName + " | ");
            }
            Console.WriteLine();
            foreach (DataRow row in data.Rows)
            {
                // Convert.ToString turns each cell object, including DBNull, into a string, so
                // Join can take the ItemArray.
                Console.WriteLine(string.Join(" | ", Array.ConvertAll(row.ItemArray, o => Convert.ToString(o))));
            }

            UnitsConverter units = new UnitsConverter();
            TypeConverter.StandardValuesCollection offered = units.GetStandardValues(null);
            // Indexing offered[0] and offered[1] needs at least two standard values.
            Console.WriteLine("--- units offered: " + offered.Count + ", first: " + offered[0] + ", " + offered[1]);
            foreach (string u in new[] { "kilo-Hz", "milliV", "Hz", "parsecs" })
            {
                SiPrefix prefix;
                string baseUnits;
                // The result and both out values are printed whether or not ok is true.
                bool ok = units.ParseUnits(null, u, out prefix, out baseUnits);
                Console.WriteLine("{0}: {1} prefix={2} base={3}", u, ok, prefix, baseUnits);
            }
        }
    }
}
