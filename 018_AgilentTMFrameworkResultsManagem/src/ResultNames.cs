using System;
using System.Xml;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// Encapsulates the names of all the fields in a results datastore.
    /// </summary>
    /// <remarks>
    /// When creating a datastore, use your own <see cref="ResultNames"/> object.  
    /// Public access to a results datastore serializer's names is also provided
    /// via the <see cref="ResultsManager.Names"/> property.
    /// </remarks>
    public sealed class ResultNames
    {
        internal const string c_unknown = "<Unknown>";
        internal const string c_start = "Start";
        internal const string c_end = "End";

        internal const string c_name = "Name";
        internal const string c_id = "Id";
        internal const string c_status = "Status";
        internal const string c_kind = "Kind";

        internal const string c_testplan = "Testplan";
        internal const string c_sequence = "Sequence";
        internal const string c_test = "Test";
        internal const string c_measurement = "Measurement";

        internal const string c_reading = "Reading";
        internal const string c_uncertainty = "Uncertainty";
        internal const string c_degreesOfFreedom = "DegreesOfFreedom";

        internal const string c_location = "Location";
        internal const string c_line = "Line";
        internal const string c_file = "File";

        internal const string c_condition = "Condition";

        internal const string c_limits = "Limits";
        internal const string c_normalized = "Normalized";
        internal const string c_pattern = "Pattern";
        internal const string c_threshold = "Threshold";
        internal const string c_minimum = "Minimum";
        internal const string c_maximum = "Maximum";
        internal const string c_nominal = "Nominal";
        internal const string c_minusTolerance = "MinusTolerance";
        internal const string c_plusTolerance = "PlusTolerance";

        internal const string c_comparison = "Comparison";
        internal const string c_judgment = "Judgment";

        internal const string c_value = "Value";
        internal const string c_decade = "Decade";
        internal const string c_integerFormat = "IntegerFormat";
        internal const string c_prefix = "Prefix";
        internal const string c_scaled = "Scaled";
        internal const string c_significantDigits = "SignificantDigits";
        internal const string c_stringFormat = "StringFormat";
        internal const string c_units = "Units";
        internal const string c_unscaled = "Unscaled";

        internal const string c_hint = "Hint";

        internal const string c_defaultRoot = "/";
        internal const string c_defaultSeparator = "/";
        internal const string c_defaultBackup = "..";

        private static NameTable s_nameTable = null;
        private static object s_syncRoot = new object();

        private string m_root;
        private string m_separator;
        private string m_backup;

        /// <summary>
        /// Builds a names object whose Root, Separator and Backup are trimmed, interned and stored
        /// as the shared name table's atomized instances, so path parts compare by reference with
        /// other table strings. A null argument throws on Trim before anything is stored.
        /// </summary>
        internal ResultNames(string root, string separator, string backup)
        {
            // The table must exist before the three path strings are added to it below.
            InitializeTable();

            // before interning, clean extraneous white space out of our paths
            root = root.Trim();
            // Trimming first means " / " and "/" atomize to the same table entry, since the table
            // matches on exact characters.
            separator = separator.Trim();
            backup = backup.Trim();

            // intern these extra strings that are not our default paths already
            root = string.Intern(root);
            // Interning here lets the CLR intern pool and the name table hold the same instance
            // for strings beyond the built-in defaults.
            separator = string.Intern(separator);
            backup = string.Intern(backup);

            // NameTable.Add returns the stored instance, so an equal string already in the table
            // is reused rather than the argument.
            m_root = s_nameTable.Add(root);
            m_separator = s_nameTable.Add(separator);
            m_backup = s_nameTable.Add(backup);
        }

        /// <summary>
        /// Creates the process-wide name table once and seeds it with every field-name constant, so
        /// later Add and Get calls return those same instances.
        /// </summary>
        internal static void InitializeTable()
        {
            // Fast path with no lock once the table exists. The check is not repeated inside the
            // lock, so two threads arriving together can each build a table, and the later
            // assignment replaces the earlier one.
            if (s_nameTable != null)
            {
                return;
            }

            lock (s_syncRoot)
            {
                // The table is published before it is seeded, so a thread that passes the null
                // check at this point can see a table with only some names in it.
                s_nameTable = new NameTable();

                // This seeding also covers Name, Id, Status, Location, Line, File and Condition,
                // listed in a different order from the constants. A new constant has to be added
                // here too, or Get returns null for it until something calls Add.
                s_nameTable.Add(c_unknown);
                s_nameTable.Add(c_start);
                s_nameTable.Add(c_end);

                s_nameTable.Add(c_testplan);
                s_nameTable.Add(c_sequence);
                s_nameTable.Add(c_test);
                s_nameTable.Add(c_measurement);

                s_nameTable.Add(c_reading);
                s_nameTable.Add(c_uncertainty);
                s_nameTable.Add(c_degreesOfFreedom);

                s_nameTable.Add(c_limits);

                s_nameTable.Add(c_kind);
                s_nameTable.Add(c_name);
                s_nameTable.Add(c_location);
                s_nameTable.Add(c_line);
                s_nameTable.Add(c_file);
                s_nameTable.Add(c_id);
                s_nameTable.Add(c_condition);

                s_nameTable.Add(c_normalized);
                s_nameTable.Add(c_pattern);
                s_nameTable.Add(c_threshold);
                s_nameTable.Add(c_minimum);
                s_nameTable.Add(c_maximum);
                s_nameTable.Add(c_nominal);
                s_nameTable.Add(c_plusTolerance);
                s_nameTable.Add(c_minusTolerance);
                s_nameTable.Add(c_status);
                s_nameTable.Add(c_comparison);
                s_nameTable.Add(c_judgment);

                s_nameTable.Add(c_value);
                s_nameTable.Add(c_decade);
                s_nameTable.Add(c_integerFormat);
                s_nameTable.Add(c_prefix);
                s_nameTable.Add(c_scaled);
                s_nameTable.Add(c_significantDigits);
                s_nameTable.Add(c_stringFormat);
                s_nameTable.Add(c_units);
                s_nameTable.Add(c_unscaled);

                s_nameTable.Add(c_hint);
            }
        }

        /// <summary>
        /// Atomizes a name into the shared table and returns the stored instance. An equal name
        /// that is already present is returned instead of the argument, so duplicates collapse to
        /// one entry.
        /// </summary>
        internal static string Add(string name)
        {
            if (s_nameTable == null)
            {
                InitializeTable();
            }

            return s_nameTable.Add(name);
        }

        /// <summary>
        /// Same as Add(string), but atomizes the span buffer[start, start+length) without building
        /// a string first. Out-of-range start or length values are rejected by NameTable.
        /// </summary>
        internal static string Add(char[] buffer, int start, int length)
        {
            if (s_nameTable == null)
            {
                InitializeTable();
            }

            return s_nameTable.Add(buffer, start, length);
        }

        // this is the name to give Unknown fields to represent them unambiguously
        // in the place where we're missing a needed name
        public string Unknown
        {
            get
            {
                return c_unknown;
            }
        }

        // node name for the record that marks the beginning of a group of records
        // that logically belong together
        public string Start
        {
            get
            {
                return c_start;
            }
        }

        // node name for the record that marks the end of a group started by a start record
        public string End
        {
            get
            {
                return c_end;
            }
        }

        // this is the name for the record that contains a Limits section
        public string Limits
        {
            get
            {
                return c_limits;
            }
        }

        // attribute on a Start node indicates the kind of result, potentially used to define
        // the kinds of information in a certain group of records
        public string Kind
        {
            get
            {
                return c_kind;
            }
        }

        // attribute on a record indicates the specific, optional name of the record
        public string Name
        {
            get
            {
                return c_name;
            }
        }

        // node name for optional location information in a record
        public string Location
        {
            get
            {
                return c_location;
            }
        }

        // subnode containing full path of macro that generated the record
        public string File
        {
            get
            {
                return c_file;
            }
        }

        // subnode containing source code line on which record's generating macro call occurred
        public string Line
        {
            get
            {
                return c_line;
            }
        }

        // attribute indicates that in a group of nested Start-End records, the grouping operation
        // doesn't end until a later End record with the corresponding Id
        public string Id
        {
            get
            {
                return c_id;
            }
        }

        // node name for a condition (essentially, a measurement of an independent variable)
        // encountered in a measurement or sweep run
        public string Condition
        {
            get
            {
                return c_condition;
            }
        }

        // subnode that stores a measurement value normalized to SI representation
        public string Normalized
        {
            get
            {
                return c_normalized;
            }
        }

        // subnode that stores the regular expression pattern that was applied to a string,
        // and whether it passed or failed
        public string Pattern
        {
            get
            {
                return c_pattern;
            }
        }

        // subnode that stores a value that a measurement was compared to when comparing
        // a double/int64 measurement to a single cutoff value
        public string Threshold
        {
            get
            {
                return c_threshold;
            }
        }

        // subnode that stores a value that a measurement was compared to at the lower
        // end of a basic and/or/not comparison involving two numeric cutoff values
        public string Minimum
        {
            get
            {
                return c_minimum;
            }
        }

        // subnode that stores a value that a measurement was compared to at the upper
        // end of a basic and/or/not comparison involving two numeric cutoff values
        public string Maximum
        {
            get
            {
                return c_maximum;
            }
        }

        // subnode that stores a value that, together with a pair of tolerance values,
        // forms the basis of a numeric comparison to two related cutoff values
        public string Nominal
        {
            get
            {
                return c_nominal;
            }
        }

        // subnode that stores a value that is subtracted from a nominal value to
        // define a lower limit for a numeric comparison
        public string MinusTolerance
        {
            get
            {
                return c_minusTolerance;
            }
        }

        // subnode that stores a value that is added to a nominal value to
        // define an upper limit for a numeric comparison
        public string PlusTolerance
        {
            get
            {
                return c_plusTolerance;
            }
        }

        // subnode whose value indicates the test logic that was applied to one
        // or more cutoff values in a limit check
        public string Comparison
        {
            get
            {
                return c_comparison;
            }
        }

        // subnode indicating whether a limit test passed or failed mapping values
        // to strings yielding names such as Pass/Fail
        public string Judgment
        {
            get
            {
                return c_judgment;
            }
        }

        // attribute on a Measurement node indicating the execution status of the
        // measurement
        public string Status
        {
            get
            {
                return c_status;
            }
        }

        // attribute on a Testplan Start node indicating the name of the testplan
        public string Testplan
        {
            get
            {
                return c_testplan;
            }
        }

        // attribute on a Sequence Start node indicating the name of the sequence
        public string Sequence
        {
            get
            {
                return c_sequence;
            }
        }

        // attribute on a Test Start node indicating the name of the test
        public string Test
        {
            get
            {
                return c_test;
            }
        }

        // attribute on a Measurement Start node indicating the name of the measurement
        public string Measurement
        {
            get
            {
                return c_measurement;
            }
        }

        // node indicating a value was read from a test instrument
        public string Reading
        {
            get
            {
                return c_reading;
            }
        }

        // subnode indicating uncertainty of a reading
        public string Uncertainty
        {
            get
            {
                return c_uncertainty;
            }
        }

        // subnode indicating degrees of freedom associated with uncertainty of a reading
        public string DegreesOfFreedom
        {
            get
            {
                return c_degreesOfFreedom;
            }
        }

        /// <summary>
        /// Name of the Decade subnode. It is seeded into the table like the other constants.
        /// </summary>
        public string Decade
        {
            get
            {
                return c_decade;
            }
        }

        // subnode/child of SiValue containing indication of how the scaled or scaled and prefixed
        // integer represented numerically is meant to be rendered as text (e.g. Decimal, Hexadecimal
        // or Octal)
        public string IntegerFormat
        {
            get
            {
                return c_integerFormat;
            }
        }

        // subnode/child of SiValue containing the prefix (kilo, mega, etc.) that the unprefixed
        // form of measurement data's value is to be scaled by
        public string Prefix
        {
            get
            {
                return c_prefix;
            }
        }

        // subnode of SiValue containing the data as a scaled decimal
        public string Scaled
        {
            get
            {
                return c_scaled;
            }
        }

        // subnode of an ScaledExponential, indicating the maximum number of significant digits
        // to include when formatting a scaled and exponential value for display
        public string SignificantDigits
        {
            get
            {
                return c_significantDigits;
            }
        }

        // subnode of SiValue containing indication of how the string represented non-numerically in the
        // Value subnode is meant to be rendered as text (e.g. ASCII, Unicode, or UTF8)
        public string StringFormat
        {
            get
            {
                return c_stringFormat;
            }
        }

        // subnode of SiValue containing the units string (e.g. Volts, Amps, Ohms)
        public string Units
        {
            get
            {
                return c_units;
            }
        }

        public string Unscaled
        {
            get
            {
                return c_unscaled;
            }
        }

        public string Hint
        {
            get
            {
                return c_hint;
            }
        }

        public string Value
        {
            get
            {
                return c_value;
            }
        }

        // the root of our tree
        public string Root
        {
            get
            {
                return m_root;
            }
        }

        // the separator to use in composing and parsing fully qualified field paths
        public string Separator
        {
            get
            {
                return m_separator;
            }
        }

        // the backup symbol to use in composing and parsing relative field paths
        public string Backup
        {
            get
            {
                return m_backup;
            }
        }

        /// <summary>
        /// Retrieves the string managed by the ResultNames' internal NameTable instance
        /// that is a complete match for a specified string.
        /// </summary>
        /// <param name="name">The string to search for.</param>
        /// <returns>The string in the internal nametable that matches the name specified</returns>
        public string Get(string name)
        {
            if (s_nameTable == null)
            {
                InitializeTable();
            }

            return s_nameTable.Get(name);
        }
    }
}
