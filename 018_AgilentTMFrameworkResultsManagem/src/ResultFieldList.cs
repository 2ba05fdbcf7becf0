/*
 * Holds named result fields as a singly linked chain and renders them as text. The field named
 * Value gets a format chosen from its type and from sibling settings such as Units, IntegerFormat,
 * StringFormat, SignificantDigits, Prefix, Decade, Scaled and Unscaled. ToString formats Value
 * first through FormatString, FormatEnum or FormatNumeric, and these helpers add each setting they
 * consume to a shared processedFields collection. The remaining fields are then appended as
 * Name=value pairs, so no setting is printed twice. For string and numeric values, settings come
 * from a decoration list when it holds a Value of the same kind, otherwise from this list.
 * Traversal goes through the virtual MoveNext, enumerators throw once the list's version stamp
 * changes, and CompareTo orders lists by their Value fields before falling back to rendered text.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// Abstract base for field collections. The chain runs from m_firstField through each field's
    /// m_next, and derived classes can change which fields are visited, and in what order, by
    /// overriding MoveNext.
    /// </summary>
    public abstract class ResultFieldList : IEnumerable, IComparable
    {
        /// <summary>
        /// Head and tail of the field chain; the constructor leaves both null, which is the empty
        /// list.
        /// </summary>
        protected internal ResultField m_firstField;
        protected internal ResultField m_lastField;
        internal ResultField m_parentField;
        /// <summary>
        /// Version stamp that each FieldEnumerator copies when it is created; any later difference
        /// makes that enumerator throw InvalidOperationException.
        /// </summary>
        internal int m_version;

        protected internal ResultFieldList()
        {
            // Versions start at 1, so a fresh enumerator's stamp matches until the list's version
            // is changed.
            m_version = 1;
            m_firstField = null;
            m_lastField = null;
            m_parentField = null;
        }

        /// <summary>
        /// Returns the richer IFieldEnumerator so callers can read the current field's Name and
        /// Value directly; the enumerator starts before the first field.
        /// </summary>
        public IFieldEnumerator GetEnumerator()
        {
            return new FieldEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The object is a FieldEnumerator, which implements IEnumerator, so this cast always
            // succeeds.
            return (IEnumerator) GetEnumerator();
        }

        /// <summary>
        /// Looks a field up by name and returns null when none matches; a null or empty name
        /// throws.
        /// </summary>
        public ResultField this[string name] {
            get {
                ResultField field = null;
                if (name == null) {
                    throw new ArgumentNullException("name", ResMgr.ResultFieldNameIsNull);
                }
                if (name.Length == 0) {
                    throw new ArgumentException(ResMgr.ResultFieldNameIsEmpty, "name");
                }
				// The name is replaced by the string ResultNames.Add returns and the loop compares
				// by reference, so a field is found only when its stored m_name is that same
				// instance. The walk follows m_next directly rather than the virtual MoveNext.
				name = ResultNames.Add(name);
				for (field = m_firstField; field != null; field = field.m_next) {
					if (ReferenceEquals(name, field.m_name)) {
						return field;
					}
                }
                return null;
            }        
        }

        /// <summary>
        /// Unlike the indexer, this compares names by value with String.Equals and throws only on
        /// null. It also walks m_next rather than MoveNext, so it sees every chained field,
        /// whatever a derived MoveNext skips.
        /// </summary>
        public virtual bool Contains(string name)
        {
            if (name == null) {
                throw new ArgumentNullException("name");
            }
            for (ResultField field = m_firstField; field != null; field = field.m_next) {
                if (name.Equals(field.m_name)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts by walking the chain with the virtual MoveNext, so each call is a full pass and
        /// reflects exactly the fields a derived MoveNext visits; FormatNumeric and CompareTo call
        /// it repeatedly.
        /// </summary>
        public int Count {
            get {
                int count = 0;
                for (ResultField field = FirstField; field != null; field = MoveNext(field)) {
                    count++;
                }
                return count;
            }
        }

        public ResultField ParentField {
            get { return m_parentField; }
        }

        internal ResultField FirstField {
            get { return m_firstField; }
        }

        internal virtual ResultField LastField {
            get { return m_lastField; }
        }

        /// <summary>
        /// Base step returns the field after current, or null at the end or when current is null.
        /// Count, the foreach in ToString and FieldEnumerator all advance through this override
        /// point.
        /// </summary>
        protected virtual ResultField MoveNext(ResultField current)
        {
            if (current == null) {
                return null;
            }
            return current.NextField;
        }

        /// <summary>
        /// Lets code outside the class hierarchy advance with the same virtual step the enumerator
        /// uses.
        /// </summary>
        internal ResultField EnumerationMoveNext(ResultField current)
        {
            return MoveNext(current);
        }

        public override string ToString()
        {
            // Verbose rendering with no decoration list, so every formatting setting comes from
            // this list.
            return ToString(null, true);
        }
 
        public string ToString(bool verbose)
        {
            return ToString(null, verbose);
        }

        /// <summary>
        /// decorationFields may be null. It only supplies settings when it holds its own Value of
        /// the same kind as this list's Value; otherwise this list's settings are used.
        /// </summary>
        public string ToString(ResultFieldList decorationFields, bool verbose)
        {
            // Perform any specialized formatting
            StringCollection processedFields = new StringCollection();
            StringBuilder text = new StringBuilder(); 
            ResultField valueField;    
            // Check for specialized formatting
            valueField = this["Value"];
            if (valueField != null) {
                // Strings use the decoration list's StringFormat and Units only when that list
                // also holds a string Value.
                if (valueField.Value is string) {
                    processedFields.Add(valueField.Name);
                    if (IsStringValuePresent(decorationFields)) {
                        FormatString(decorationFields, verbose, valueField, text, processedFields);
                    } else {
                        FormatString(this, verbose, valueField, text, processedFields);
                    }
                } else if (valueField.Value is bool) {
                    processedFields.Add(valueField.Name);
                    // Booleans are always formatted non-verbose, so they render as True or False
                    // without the numeric suffix that FormatEnum adds in verbose mode.
                    FormatEnum(this, false, valueField, text, processedFields);
                } else if (valueField.Value != null && valueField.Value.GetType().IsEnum) {
                    processedFields.Add(valueField.Name);
                    FormatEnum(this, verbose, valueField, text, processedFields);
                } else if (valueField.IsNumeric()) {
                    processedFields.Add(valueField.Name);
                    if (IsNumericValuePresent(decorationFields)) {
                        FormatNumeric(decorationFields, verbose, valueField, text, processedFields);
                    } else {
                        FormatNumeric(this, verbose, valueField, text, processedFields);                        
                    }
                }
            }

            // Add all the remaining fields to the text
            string semicolon = ";";
            semicolon += " "; 
            ResultFieldList subResultFields;
            // foreach uses FieldEnumerator, so changing the list's version while rendering makes
            // the enumerator throw.
            foreach (ResultField field in this) {
                // Don't show fields that were used in formatting value above
                if (!processedFields.Contains(field.Name)) {
                    // A brace opens the listing only when nothing has been written yet. When a
                    // formatter already wrote the value, it opened its own brace and Name= if more
                    // fields remained.
                    if (text.Length == 0) {
                        text.Append("{");
                    }
                    // The length test skips the separator right after a lone opening brace, and
                    // EndsWith keeps it from doubling. Example: Value=5 plus Foo=1 gives {Value=5
                    // from FormatNumeric, then ; Foo=1 here and the closing brace below, for
                    // {Value=5; Foo=1}.
                    if (text.Length > 1 && !text.ToString().EndsWith(semicolon)) {
                        text.Append(semicolon);
                    }
                    text.Append(field.Name);
                    text.Append("=");
                    if (field.Value != null) {
                        // Nested lists render recursively with the same verbosity but no
                        // decoration and no quotes; string values are wrapped in double quotes.
                        subResultFields = field.Value as ResultFieldList;
                        if (subResultFields != null) {
                            text.Append(subResultFields.ToString(verbose));
                        } else {
                            if (field.Value is string) {
                                text.Append("\"");
                            }
                            text.Append(field.Value.ToString());
                            if (field.Value is string) {
                                text.Append("\"");
                            }
                        }
                    } else {
                        // A null value is shown with the FormatNull resource text rather than
                        // being skipped.
                        text.Append(ResMgr.FormatNull);
                    }
                }
            }

            // Closes the brace only if the text opened with one, so a list holding nothing but a
            // formatted Value renders bare, for example 5 instead of {Value=5}.
            if (text.Length > 0 && text[0] == '{') {
                text.Append("}");
            }
            return text.ToString();
        }

        /// <summary>
        /// Writes the value's ToString and, in verbose mode, its integer in parentheses, so an enum
        /// member with underlying value 2 shows as its name followed by (2). A failed integer
        /// conversion is swallowed and leaves just the name. Units follow after a space.
        /// </summary>
        internal void FormatEnum(ResultFieldList decorationFields, bool verbose, ResultField valueField,
                             StringBuilder text, StringCollection processedFields)
        {
            // Get additional decoration fields
            ResultField fmtField = decorationFields["Units"];
            // Also marks this list's Units field as consumed; the units text is abbreviated when
            // not verbose.
            string unitsValue = UnitsField(decorationFields, processedFields, !verbose);
            // Build the value string
            StringBuilder valueText = new StringBuilder();
            object value = valueField.Value;
            valueText.Append(value.ToString());
            if (verbose) {
                try {
                    int numeric = Convert.ToInt32(value);
                    valueText.Append(" (");
                    valueText.Append(numeric.ToString());
                    valueText.Append(")");
                } catch {
                }
            }
            // When this list has fields beyond those consumed, the value is prefixed with {Name=
            // so the loop in ToString continues the braced listing; otherwise the value is written
            // bare.
            if (processedFields.Count < decorationFields.Count) {
                text.Append("{");
                text.Append(valueField.Name);
                text.Append("=");
            }
            text.Append(valueText);
            if (unitsValue.Length > 0) {
                text.Append(" ");
                text.Append(unitsValue);
            }
        }

        /// <summary>
        /// Renders a string Value according to StringFormat. Escaped applies Regex.Escape, the four
        /// radix formats list each character's code after a prefix, and None wraps the text in
        /// quotes. Units follow after a space.
        /// </summary>
        internal void FormatString(ResultFieldList decorationFields, bool verbose, ResultField valueField,
                             StringBuilder text, StringCollection processedFields)
        {
            // Get additional decoration fields
            ResultField fmtField = decorationFields["Units"];
            string unitsValue = UnitsField(decorationFields, processedFields, !verbose);
            // The format comes from decorationFields, while this list's own StringFormat field is
            // marked consumed.
            StringFormats stringFormat = FindStringFormatField(decorationFields, processedFields);
            // Build the value string
            StringBuilder valueText = new StringBuilder();
            switch (stringFormat) {
                case StringFormats.Escaped:
                    valueText.Append(Regex.Escape((string) valueField.Value));
                    break;
                case StringFormats.Hexadecimal:
                    ExpandString(valueField, valueText, 16, 0, ResMgr.FormatHexadecimalPrefix);
                    break;
                case StringFormats.Numeric:
                    ExpandString(valueField, valueText, 10, 0, ResMgr.FormatDecimalPrefix);
                    break;
                case StringFormats.Octal:
                    ExpandString(valueField, valueText, 8, 0, ResMgr.FormatOctalPrefix);
                    break;
                case StringFormats.Binary:
                    ExpandString(valueField, valueText, 2, 0, ResMgr.FormatBinaryPrefix);
                    break;
                // default shares the None branch, so any other StringFormats value is shown
                // quoted.
                default:
                case StringFormats.None:
                    valueText.Append("\"");
                    valueText.Append((string) valueField.Value);
                    valueText.Append("\"");
                    break;
            }
            if (processedFields.Count < decorationFields.Count) {
                text.Append("{");
                text.Append(valueField.Name);
                text.Append("=");
            }
            text.Append(valueText);
            if (unitsValue.Length > 0) {
                // UnitsField already converted the text using !verbose; it is passed again through
                // the full or abbreviated lookup chosen by verbose before being appended.
                unitsValue = verbose ? Results.Units.GetFullName(unitsValue) : Results.Units.GetAbbreviated(unitsValue);            
                text.Append(" ");
                text.Append(unitsValue);
            }
        }

        /// <summary>
        /// Writes each character's UTF-16 code in the given radix, each one after prefix and
        /// separated by single spaces; width 0 means no padding. With radix 16, AB becomes 41 and
        /// 42, each after the prefix. Codes are never negative, so a first digit that looks
        /// negative gains a leading 0, for example 0xFF shows as 0FF.
        /// </summary>
        internal void ExpandString(ResultField valueField, StringBuilder text, short radix, int width, string prefix)
        {
            string value = (string) valueField.Value;
            if (value.Length > 0) {
                int scalarValue;
                foreach (char ch in value) {
                    scalarValue = (int) ch;
                    text.Append(prefix);
                    text.Append(ConvertToRadix(scalarValue, radix, width));
                    text.Append(" ");
                }
                // Remove trailing whitespace.
                text.Remove(text.Length - 1, 1);                
            }
        }

        /// <summary>
        /// Converts a value so that its leading digit shows the sign. Decimal text is returned
        /// unchanged. Positive values gain a 0 if their first digit would read as negative, and
        /// negative values keep only as many leading all-ones digits as needed before being padded
        /// to width. Convert.ToString accepts only radix 2, 8, 10 and 16.
        /// </summary>
        private string ConvertToRadix(long value, short radix, int width)
        {
            StringBuilder valueText = new StringBuilder(16);
            // For radix 2, 8 and 16, Convert.ToString gives a negative number as its full 64-bit
            // two's complement, for example -256 in hex as fourteen F digits then 00. ToUpper lets
            // the tests below compare against upper-case F.
            valueText.Append(Convert.ToString(value, radix).ToUpper());
            if (radix == 10) {
                return valueText.ToString();
            }
            // Must be negative to show any leading ones.
            if (value == 0) {
                return valueText.ToString();
            }
            // For negative values, remove the leading display digits of all ones.
            // If they don't start with the all ones character, either reinsert one
            // and take the complement, or insert a 0.
            if (value < 0) {
                // This is the all-ones digit of the radix (F for 16, 7 for 8, 1 for 2), used below
                // to pad a negative value back out to width.
                char onesCharacter = Convert.ToString(radix - 1, radix).ToUpper()[0];
                int index = 0;
                int count = valueText.Length;
                // Strips leading all-ones digits while the next digit still carries the sign,
                // never leaving fewer than two digits or fewer than width. With width 0 the next
                // digit must itself be all ones, so -256 trims to F00 and -1 to FF. With width 4,
                // a next digit whose top bit is set is enough, so -256 gives FF00.
                for (int last = valueText.Length - 2;
                     index < last && LeadingNegative(valueText[index]) &&
                     StillNegative(valueText[index + 1], width == 0, radix) && count > width; index++, count--) {
                    // Intentionally blank
                }
                if (index > 0) {
                    valueText = valueText.Remove(0, index);
                }
                // Pad the leading ones
                if (valueText.Length < width) {
                    // Pads with the all-ones digit so that a short negative value still reads as
                    // negative at the requested width.
                    valueText.Insert(0, onesCharacter.ToString(), width - valueText.Length);
                }
            } else {
                // Example: 255 in hex is FF, and its F would read as negative, so it becomes 0FF.
                // Every positive binary number starts with 1 and so gains a leading 0, for example
                // 5 becomes 0101.
                if (IsNegative(valueText[0], radix)) {
                    valueText.Insert(0, '0');
                }
                // Pad the leading zeros
                if (valueText.Length < width) {
                    // Zero padding follows the sign digit, so 10 in hex with width 4 goes A, then
                    // 0A, then 000A.
                    valueText.Insert(0, "0", width - valueText.Length);
                }
            }

            return valueText.ToString();
        }

        /// <summary>
        /// Accepts 1, 7 and F, which are the all-ones digits of radix 2, 8 and 16, without checking
        /// which radix is in use.
        /// </summary>
        private bool LeadingNegative(char ch)
        {
            switch (ch) {
                case '1':
                case '3':
                case '7':
                case 'f':
                case 'F':
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the digit's top bit is set for its radix: 1 in binary, 4 to 7 in octal, and 8
        /// to F in hex, since the letters compare above 8. Any other radix gives false.
        /// </summary>
        private bool IsNegative(char ch, int radix)
        {
            switch (radix) {
                case 2:
                    if (ch >= '1') {
                        return true;
                    }
                    break;
                case 8:
                    if (ch >= '4') {
                        return true;
                    }
                    break;
                case 16:
                    if (ch >= '8') {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// True only for a digit with every bit set: 1 in binary, 7 in octal, or F (or any
        /// character above it) in hex. Any other radix gives false.
        /// </summary>
        private bool AllNegativeDigit(char ch, int radix)
        {
            switch (radix) {
                case 2:
                    if (ch >= '1') {
                        return true;
                    }
                    break;
                case 8:
                    if (ch >= '7') {
                        return true;
                    }
                    break;
                case 16:
                    if (ch >= 'F') {
                        return true;
                    }
                    break;
            }
            return false;            
        }
        
        /// <summary>
        /// With width 0 the next digit must have every bit set; otherwise a set top bit is enough.
        /// See the trimming loop in ConvertToRadix.
        /// </summary>
        private bool StillNegative(char ch, bool allNegative, int radix)
        {
            if (allNegative) {
                return AllNegativeDigit(ch, radix);
            }
            return IsNegative(ch, radix);            
        }

        /// <summary>
        /// Renders a numeric Value. Hexadecimal, Octal and Binary show the unscaled integer through
        /// ConvertToRadix, using SignificantDigits as the minimum width. Any other format shows the
        /// scaled double, divided by the SI prefix, rounded to SignificantDigits and followed by
        /// the prefix and units. Any exception leaves the error resource string in place of the
        /// value.
        /// </summary>
        internal void FormatNumeric(ResultFieldList decorationFields, bool verbose, ResultField valueField,
                             StringBuilder text, StringCollection processedFields)
        {
            // Get additional decoration fields
            IntegerFormats integerFormat = FindIntegerFormatField(decorationFields, processedFields);
            int significantDigits = SignificantDigitsField(decorationFields, processedFields);
            string unitsValue = UnitsField(decorationFields, processedFields, !verbose);
            // Build the value string
            string valueText;
            valueText = ResMgr.NumericFormatErrorDefaultString;
            switch (integerFormat) {
                case IntegerFormats.Hexadecimal:
                    try {
                        // UnscaledValue throws when the value cannot convert to a long; the catch
                        // shows the error string instead.
                        long unscaled = UnscaledValue(valueField, decorationFields, processedFields);
                        valueText = ResMgr.FormatHexadecimalPrefix + ConvertToRadix(unscaled, 16, significantDigits);
                    } catch {
                        valueText = ResMgr.NumericFormatErrorDefaultString;
                    }
                    break;
                case IntegerFormats.Octal:
                    valueText = ResMgr.NumericFormatErrorDefaultString;
                    try {
                        long unscaled = UnscaledValue(valueField, decorationFields, processedFields);
                        valueText = ResMgr.FormatOctalPrefix + ConvertToRadix(unscaled, 8, significantDigits);
                    } catch {
                        valueText = ResMgr.NumericFormatErrorDefaultString;
                    }
                    break;
                case IntegerFormats.Binary:
                    valueText = ResMgr.NumericFormatErrorDefaultString;
                    try {
                        long unscaled = UnscaledValue(valueField, decorationFields, processedFields);
                        valueText = ResMgr.FormatBinaryPrefix + ConvertToRadix(unscaled, 2, significantDigits);
                    } catch {
                        valueText = ResMgr.NumericFormatErrorDefaultString;
                    }
                    break;
                default:
                    valueText = ResMgr.NumericFormatErrorDefaultString;
                    try {
                        double scaled = ScaledValue(valueField, decorationFields, processedFields);
                        // Returns before appending anything. Value is already marked processed, so
                        // it does not appear in the listing either.
                        if (Double.IsNaN(scaled)) {
                            return;
                        }
                        SiPrefix prefix = SiPrefixField(decorationFields, processedFields);
                        // With no digit count and no prefix, the value uses default double
                        // formatting, plus a trailing space when units will follow.
                        if (significantDigits == 0 && (short) prefix == 0) {
                            valueText = String.Format("{0}", scaled);
                            if (unitsValue.Length > 0) {
                                valueText += " ";
                            }
                        } else {
                            valueText = ResMgr.NumericFormatErrorDefaultString;
                            bool useScientificNotation = false;
                            // A SignificantDigits of 0 with a prefix set means full double
                            // precision (15 digits) and turns on the trimming of trailing zeros
                            // below.
                            if (significantDigits <= 0) {
                                significantDigits = 15; // Double precision
                                useScientificNotation = true;
                            }
                            // Divides by 10 raised to the prefix's numeric value, so 12300 with a
                            // prefix of value 3 becomes 12.3.
                            double formatBase = scaled / Math.Pow(10.0, (short) prefix);
                            // Infinite or NaN results skip rounding and are printed with
                            // Double.ToString, followed by the prefix name when there is one.
                            if (Double.IsInfinity(formatBase) || Double.IsNaN(formatBase)) {
                                valueText = formatBase.ToString();
                                if ((short) prefix != 0) {
                                    valueText = valueText + " " + prefix;
                                } else if (unitsValue.Length > 0) {
                                    valueText += " ";
                                }
                            } else {
                                bool negativeCharacteristic = false;
                                int integerLength = 0;
                                // integerLength is the decimal exponent: the truncated log10 for
                                // magnitudes of 1 or more, and the absolute floor of log10 below
                                // 1. So 12345.678 gives 4, 0.00123 gives 3, and zero keeps 0.
                                if (formatBase != 0.0) {
                                    double log10 = Math.Log10(Math.Abs(formatBase));
                                    negativeCharacteristic = (log10 < 0.0);
                                    integerLength = (int) (negativeCharacteristic ? Math.Abs(Math.Floor(log10)) : log10);
                                }
                                double formatValue = formatBase;
                                string format = "{0:f0}"; // Integer no matter the characteristic.
                                if (negativeCharacteristic) {
                                    // Value has leading zeros: the decimals are the significant digits plus the
                                    // integerLength - 1 zeros after the point.
                                    try {
                                        // Example with 3 digits: 0.00123456 is shifted to 1.23456,
                                        // rounded to 1.23 and shifted back, then printed with 3 -
                                        // 1 + 3 = 5 decimals as 0.00123.
                                        formatValue *= Math.Pow(10.0, integerLength);
                                        // Math.Round accepts only 0 to 15 decimals and throws
                                        // outside that range, for example when SignificantDigits
                                        // is above 16; the catch then keeps the unrounded value.
                                        formatValue = Math.Round(formatValue, significantDigits - 1);
                                        formatValue /= Math.Pow(10.0, integerLength);
                                    } catch {
                                        // Invalid double produced, just continue with same value.
                                    }
                                    format = String.Format("{{0:f{0}}}", significantDigits - 1 + integerLength);
                                } else {
                                    // Value has no leading zero, just use significant digits.
                                    try {
                                        // Example with 4 digits: 12345.678 is shifted to
                                        // 1.2345678, rounded to 1.235 and shifted back to 12350.
                                        // decimalDigits is 4 - 5 = -1, so the f0 format prints
                                        // 12350. With 3 digits, 3.14159 becomes 3.14 through f2.
                                        formatValue = formatBase/Math.Pow(10.0, integerLength);
                                        formatValue = Math.Round(formatValue, significantDigits - 1);
                                        formatValue *= Math.Pow(10.0, integerLength);
                                    } catch {
                                        // Invalid double produced, just continue with same value.
                                    }
                                    int decimalDigits = significantDigits - (integerLength + 1);
                                    if (decimalDigits > 0) {
                                        format = string.Format("{{0:f{0}}}", decimalDigits);
                                    }
                                }
                                string valueString = String.Format(format, formatValue);
                                if (useScientificNotation) {
                                    // Need to trim the trailing zeros off if we are using scientific notation.
                                    NumberFormatInfo nfi = NumberFormatInfo.CurrentInfo;
                                    string decimalSeparator = nfi.NumberDecimalSeparator;
                                    // Trims trailing zeros after the current culture's decimal
                                    // separator and drops the separator if nothing follows it, so
                                    // 1.500 becomes 1.5 and 2.000 becomes 2. The lastDigit > 0
                                    // guard keeps at least the first character.
                                    int hasDecimal = valueString.IndexOf(decimalSeparator);
                                    if (hasDecimal != -1) {
                                        int lastDigit = valueString.Length - 1;
                                        while (valueString[lastDigit] == '0' && lastDigit > 0) {
                                            lastDigit--;
                                        }
                                        // Don't remove too many trailing zeros from 0.0
                                        if (!Char.IsDigit(valueString, lastDigit) && lastDigit < valueString.Length - 1) {
                                            lastDigit--;
                                        }
                                        valueString = valueString.Substring(0, lastDigit + 1);
                                    }
                                }
                                string prefixString = FormatSiPrefix(prefix, verbose);
                                // A space separates the number from a prefix, or from the units
                                // when there is no prefix; this is why the units step below adds a
                                // space only after a digit.
                                if (prefixString.Length == 0 && unitsValue.Length == 0) {
                                    valueString = String.Format("{0}", valueString);
                                } else {
                                    valueString = String.Format("{0} {1}", valueString, prefixString);
                                }
                                valueText = valueString;
                            }
                        }
                    } catch {
                        // Leave valueText equal to the error default string.
                    }
                    break;
            }
            // Compares with this list's Count rather than decorationFields, opening {Name= when
            // other fields of this list are still to be listed.
            if (processedFields.Count < Count) {
                text.Append("{");
                text.Append(valueField.Name);
                text.Append("=");                
            }
            text.Append(valueText);
            if (unitsValue.Length > 0) {
                // Adds a space only when the text ends in a digit. After a prefix symbol, the unit
                // is joined directly, and after the trailing space written above no second space
                // is added.
                if (text.Length > 0 && Char.IsDigit(text[text.Length - 1])) {
                    text.Append(" ");
                }
                unitsValue = verbose ? Results.Units.GetFullName(unitsValue) : Results.Units.GetAbbreviated(unitsValue);
                text.Append(unitsValue);
            }
        }

        /// <summary>
        /// Estimates a digit count by dividing the magnitude by 10 until it is no longer above 1,
        /// so 12345 gives 5. It stops and returns 15 once the count passes 14. Math.Abs throws
        /// OverflowException for long.MinValue.
        /// </summary>
        internal int DefaultSignificantDigits(long value)
        {
            int digits = 1;
            double cnt = Math.Abs(value);
            while ((cnt = cnt/10) > 1) {
                digits++;
                if (digits > 14) {
                    return digits;
                }
            }
            return digits;
        }

        /// <summary>
        /// A prefix of 0 gives an empty string. Otherwise verbose mode gives the SiPrefix member
        /// name, and compact mode gives the AbbreviatedSiPrefix member with the same numeric value,
        /// so 3 gives K and -6 gives u.
        /// </summary>
        private string FormatSiPrefix(SiPrefix prefix, bool verbose)
        {
            if ((short) prefix == 0) {
                return "";
            }
            if (verbose) {
                return prefix.ToString();
            } else {
                return ((AbbreviatedSiPrefix) prefix).ToString();
            }
        }

        /// <summary>
        /// Takes the format from decorationFields, defaulting to None when it is absent or not a
        /// StringFormats value. This list's own StringFormat of that type is marked consumed even
        /// when the decoration list's setting was used instead.
        /// </summary>
        private StringFormats FindStringFormatField(ResultFieldList decorationFields, StringCollection processedFields)
        {
            // Get StringFormat field
            ResultField field = decorationFields["StringFormat"];
            StringFormats stringFormat = StringFormats.None;
            if (field != null && field.Value is StringFormats) {
                stringFormat = (StringFormats) field.Value;
            }
            field = this["StringFormat"];
            if (field != null && field.Value is StringFormats) {
                processedFields.Add(field.Name);
            }
            return stringFormat;
        }

        /// <summary>
        /// Same pattern as FindStringFormatField, for IntegerFormat, defaulting to None.
        /// </summary>
        private IntegerFormats FindIntegerFormatField(ResultFieldList decorationFields, StringCollection processedFields)
        {
            // Get IntegerFormat field
            ResultField field = decorationFields["IntegerFormat"];
            IntegerFormats intfmt = IntegerFormats.None;
            if (field != null && field.Value is IntegerFormats) {
                intfmt = (IntegerFormats) field.Value;
            }
            field = this["IntegerFormat"];
            if (field != null && field.Value is IntegerFormats) {
                processedFields.Add(field.Name);
            }
            return intfmt;
        }

        /// <summary>
        /// Reads a string Units value from decorationFields, returning the empty string when
        /// absent, and converts it to the abbreviated or full unit name through Results.Units. This
        /// list's own string Units field is marked consumed.
        /// </summary>
        private string UnitsField(ResultFieldList decorationFields, StringCollection processedFields,
                                  bool abbreviated)
        {
            // Get Units field
            ResultField field = decorationFields ["Units"];
            String unitsValue = String.Empty;
            if (field != null && field.Value is string) {
                unitsValue = (string) field.Value;
            }
            field = this["Units"];
            if (field != null && field.Value is string) {
                processedFields.Add(field.Name);
            }
            if (unitsValue.Length != 0) {
                // Now the Units field string has to be one the predefined ones, or we will not
                // attempt to interpret it as such. Make sure they are fully spelled out.
                if (abbreviated) {
                    unitsValue = Results.Units.GetAbbreviated(unitsValue);
                } else {
                    unitsValue = Results.Units.GetFullName(unitsValue);
                }
            }
            return unitsValue;
        }

        /// <summary>
        /// Returns the decimal exponent from a Decade field given as SiPrefix, short or int, or
        /// Int32.MinValue when the field is missing or of another type; callers test for that
        /// sentinel. The field is marked consumed only when the value lies between -24 and 24, but
        /// an out-of-range value is still returned.
        /// </summary>
        private int DecadeField(ResultFieldList decorationFields, StringCollection processedFields)
        {
            // Get decade field
            int decade = Int32.MinValue;
            ResultField field = decorationFields["Decade"];
            if (field != null) {
                if (field.Value is SiPrefix) {
                    decade = (short) ((SiPrefix) field.Value);
                } else if (field.Value is short) {
                    decade = (short) field.Value;
                } else if (field.Value is int) {
                    decade = (int) field.Value;
                }
                if (decade > -25 && decade < 25) {
                    field = this["Decade"];
                    if (field != null) {
                        if (field.Value is SiPrefix || field.Value is short || field.Value is int) {
                            processedFields.Add(field.Name);
                        }
                    }
                }
            }
            return decade;
        }

        /// <summary>
        /// Chooses the integer for radix display. When decorationFields has an Unscaled field, the
        /// value comes from this list's Unscaled if present, else from the decoration one, using
        /// its Value subfield when the decoration field has subfields; otherwise Value itself is
        /// converted. Convert.ToInt64 rounds fractions to the nearest integer (ties to even) and
        /// throws on bad text or overflow.
        /// </summary>
        private long UnscaledValue(ResultField valueField, ResultFieldList decorationFields,
                                       StringCollection processedFields)
        {
            // Get unscaled field
            ResultField unscaledField = this["Unscaled"];
            if (unscaledField == null) {
                unscaledField = decorationFields["Unscaled"];
            }
            ResultField field = decorationFields["Unscaled"];
            long unscaledValue;
            if (field != null) {
                if (field.HasSubfields) {
                    unscaledValue = Convert.ToInt64(unscaledField.Subfields["Value"].Value);
                } else {
                    unscaledValue = Convert.ToInt64(unscaledField.Value);
                }
            } else {
                unscaledValue = Convert.ToInt64(valueField.Value);
            }
            // Unscaled and Scaled fields in this list are both consumed, so neither reappears as a
            // plain field beside a radix display.
            if (this["Unscaled"] != null) {
                processedFields.Add(unscaledField.Name);
            }
            if (this["Scaled"] != null) {
                processedFields.Add("Scaled");
            }
            return unscaledValue;            
        }

        /// <summary>
        /// Gets the double for decimal display, or NaN when Value does not convert. In order: a
        /// Decade in this list scales Value; else a Scaled field in this list replaces it; else an
        /// Unscaled field in this list is only consumed; else a Decade in decorationFields scales
        /// it.
        /// </summary>
        private double ScaledValue(ResultField valueField, ResultFieldList decorationFields,
                                        StringCollection processedFields)
        {
            double scaledValue = Double.NaN;
            // Check for not a numeric value, always return string.

            try {
                scaledValue = Convert.ToDouble(valueField.Value);
            } catch {
                return Double.NaN;
            }            

            // This list is passed as its own decoration list here, so DecadeField marks this
            // list's Decade field when it is in range.
            int decade = DecadeField(this, processedFields);
            if (decade > Int32.MinValue) {
                scaledValue = ScaleValue(scaledValue, decade, processedFields);                    
            } else {
                // Get scaled value if already scaled
                double scaledFieldValue = ScaledField(this, processedFields);
                if (!Double.IsNaN(scaledFieldValue)) {
                    scaledValue = scaledFieldValue;
                } else {
                    // Need to check unscaled and decade in decoration fields
                    // for the purpose of removing decoration fields used in
                    // computing value from unused decoration fields later.
                    ResultField  unscaledField = this["Unscaled"];
                    if (unscaledField != null) {
                        processedFields.Add("Unscaled");
                    } else {
                        decade = DecadeField(decorationFields, processedFields);
                        if (decade > Int32.MinValue) {
                            scaledValue = ScaleValue(scaledValue, decade, processedFields);
                            }
                    }
                }                
            }
            return scaledValue;
        }
        
        /// <summary>
        /// Multiplies by 10 to the power decade, so 1.5 with decade -3 gives 0.0015. It also marks
        /// this list's Scaled and Unscaled fields consumed so they are not listed beside a computed
        /// value. If the calculation throws, Decade is un-marked and the input is returned.
        /// </summary>
        private double ScaleValue(double unscaledValue, double decade, StringCollection processedFields)
        {
            double scaledValue = unscaledValue;
            try {
                scaledValue = (double) unscaledValue*Math.Pow(10.0, decade);
            } catch (Exception) {
                if (processedFields.Contains("Decade")) {
                    processedFields.Remove("Decade");
                }
                scaledValue = unscaledValue;
            }
            // Prevent scaled value from being used as a decoration field.
            if (this["Scaled"] != null) {
                processedFields.Add("Scaled");                   
            }
            // Prevent unscaled value from being used as a decoration field.
            if (this["Unscaled"] != null) {
                processedFields.Add("Unscaled");                   
            }
            return scaledValue;            
        }
        
        /// <summary>
        /// Reads the given list's Scaled field as a double, from its Value subfield when it has
        /// subfields, and returns NaN when the field is missing or fails to convert. Scaled, and
        /// this list's Unscaled, are marked consumed only after a successful conversion.
        /// </summary>
        private double ScaledField(ResultFieldList decorationFields, StringCollection processedFields)
        {
            // need the double value.
            ResultField field = decorationFields["Scaled"];
            if (field == null) {
                return Double.NaN;
            }
            double scaledValue = Double.NaN;
            // Check for not a numeric value, always return string.
            try {
                if (field.HasSubfields) {
                    scaledValue = Convert.ToDouble(field.Subfields["Value"].Value);
                } else {
                    scaledValue = Convert.ToDouble(field.Value);
                }
                processedFields.Add("Scaled");
                if (this["Unscaled"] != null) {
                    processedFields.Add("Unscaled");
                }
            } catch {
                return Double.NaN;
            }
            return scaledValue;            
        }
        
        /// <summary>
        /// Defaults to SiPrefix.none. A Prefix field of type SiPrefix in decorationFields overrides
        /// that, and this list's Prefix is consumed when it has that type.
        /// </summary>
        private SiPrefix SiPrefixField(ResultFieldList decorationFields, StringCollection processedFields)
        {
            // The prefix field is only an override
            SiPrefix siPrefix = SiPrefix.none;
            ResultField field = decorationFields["Prefix"];
            if (field != null && field.Value is SiPrefix) {
                siPrefix = (SiPrefix) field.Value;
            }
            field = this["Prefix"];
            if (field != null && field.Value is SiPrefix) {
                processedFields.Add("Prefix");
            }
            return siPrefix;
        }

        /// <summary>
        /// Returns 0, meaning no digit setting, when the decoration field is missing, negative, or
        /// neither short nor int; otherwise returns its value. The same number serves as the
        /// minimum width for radix display. This list's short or int SignificantDigits field is
        /// consumed.
        /// </summary>
        private int SignificantDigitsField(ResultFieldList decorationFields, StringCollection processedFields)
        {
            // Get significant digits field
            int significantDigits = 0;
            ResultField field = decorationFields["SignificantDigits"];
            if (field != null) {
                int significantDigitsValue = -1;
                if (field.Value is short) {
                    significantDigitsValue = (short) field.Value;
                }
                if (field.Value is int) {
                    significantDigitsValue = (int) field.Value;
                }
                if (significantDigitsValue >= 0) {
                    significantDigits = significantDigitsValue;
                } else {
                    significantDigits = 0;
                }
            }
            field = this["SignificantDigits"];
            if (field != null) {
                if (field.Value is short || field.Value is int) {
                    processedFields.Add(field.Name);
                }
            }
            return significantDigits;            
        }

        /// <summary>
        /// Null-safe test for a string Value; ToString uses it to decide whether the decoration
        /// list supplies the string settings.
        /// </summary>
        private bool IsStringValuePresent(ResultFieldList fields)
        {
            if (fields == null) {
                return false;
            }
            ResultField field = fields["Value"];
            if (field == null) {
                return false;
            }
            if (field.Value is string) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null-safe test for a numeric Value; ToString uses it to decide whether the decoration
        /// list supplies the numeric settings.
        /// </summary>
        private bool IsNumericValuePresent(ResultFieldList fields)
        {
            if (fields == null) {
                return false;
            }
            ResultField field = fields["Value"];
            if (field == null) {
                return false;
            }
            if (field.IsNumeric()) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Against null, returns -1. For two lists, an empty list sorts after a non-empty one, two
        /// empty lists are equal, and when both contain Value their Value fields are compared. Any
        /// other object is compared with this list's Value. Exceptions are swallowed, and
        /// unresolved cases fall back to String.CompareTo on the ToString texts, which is
        /// culture-sensitive.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) {
                return -1;
            }
            try {
                // Array comparison.
                if (obj is ResultFieldList) {
                    ResultFieldList other = (ResultFieldList) obj;
                    if (other.Count == 0) {
                        return (Count == 0 ? 0 : -1);
                    }
                    if (Count == 0) {
                        return (other.Count == 0 ? 0 : 1);
                    }
                    if (Contains("Value") && other.Contains("Value")) {
                        // Contains matches names by value but the indexer by reference, so field
                        // can be null here; that case falls through to the text comparison.
                        IComparable field = this["Value"];
                        if (field != null) {
                            return field.CompareTo(other["Value"]);
                        }
                    }
                // Single object comparison.
                } else {
                    if (Contains("Value")) {
                        IComparable field = this["Value"];
                        if (field != null) {
                            return field.CompareTo(obj);
                        }
                    }
                }
            } catch (Exception) {
            }
            return ToString().CompareTo(obj.ToString());
        }

        /// <summary>
        /// Enumerator view that exposes the current field together with its name and value, without
        /// a separate lookup.
        /// </summary>
        public interface IFieldEnumerator
        {
            ResultField Field { get; }
            string Name { get; }
            object Value { get; }
            ResultField Current { get; } // IEnumerator Current

            bool MoveNext();
            void Reset();
        }

        /// <summary>
        /// Walks the list through its virtual MoveNext, starting before the first field. It records
        /// m_version at creation, and each member throws InvalidOperationException once the list's
        /// version differs. Current, Field, Name and Value also throw before the first MoveNext and
        /// after the end.
        /// </summary>
        private class FieldEnumerator : IEnumerator, IFieldEnumerator
        {
            private ResultField m_current;
            private ResultFieldList m_fields;
            private bool m_start;
            private int m_version;

            public FieldEnumerator(ResultFieldList fields)
            {
                m_fields = fields;
                m_version = fields.m_version;
                m_start = true;
                m_current = null;
            }

            /// <summary>
            /// The first call jumps to FirstField and later calls delegate to the list's MoveNext.
            /// In the base class, that returns null at the end and for null input, so false keeps
            /// being returned after the last field.
            /// </summary>
            public virtual bool MoveNext()
            {
                if (m_version != m_fields.m_version) {
                    throw new InvalidOperationException(ResMgr.ResultFieldListEnumeratorFailedVersion);
                }
                if (m_start) {
                    m_current = m_fields.FirstField;
                    m_start = false;
                } else {
                    m_current = m_fields.MoveNext(m_current);
                }
                return (m_current != null);
            }

            /// <summary>
            /// Returns to the before-first state, but still throws if the list's version changed,
            /// so a new enumerator is needed after such a change.
            /// </summary>
            public virtual void Reset()
            {
                if (m_version != m_fields.m_version) {
                    throw new InvalidOperationException(ResMgr.ResultFieldListEnumeratorFailedVersion);
                }
                m_start = true;
                m_current = null;
            }

            public virtual ResultField Current {
                get {
                    if (m_version != m_fields.m_version) {
                        throw new InvalidOperationException(ResMgr.ResultFieldListEnumeratorFailedVersion);
                    }
                    if (m_current == null) {
                        throw new InvalidOperationException(ResMgr.ResultFieldListEnumerationCannotHappen);
                    }
                    return m_current;
                }
            }

            public ResultField Field {
                get { return Current; }
            }

            public virtual string Name {
                get {
                    if (m_version != m_fields.m_version) {
                        throw new InvalidOperationException(ResMgr.ResultFieldListEnumeratorFailedVersion);
                    }
                    if (m_current == null) {
                        throw new InvalidOperationException(ResMgr.ResultFieldListEnumerationCannotHappen);
                    }
                    return m_current.m_name;
                }
            }

            public virtual object Value {
                get {
                    if (m_version != m_fields.m_version) {
                        throw new InvalidOperationException(ResMgr.ResultFieldListEnumeratorFailedVersion);
                    }
                    if (m_current == null) {
                        throw new InvalidOperationException(ResMgr.ResultFieldListEnumerationCannotHappen);
                    }
                    return m_current.m_value;
                }
            }

            #region IEnumerator Members

            object IEnumerator.Current {
                get { return Current; }
            }

            #endregion
        }

        /// <summary>
        /// Symbols for decimal exponents in steps of three from -24 to 24. FormatSiPrefix casts an
        /// SiPrefix value to this type so that ToString yields the symbol for the same exponent.
        /// </summary>
        private enum AbbreviatedSiPrefix : short
        {
            Y = 24,
            Z = 21,
            E = 18,
            P = 15,
            T = 12,
            G = 9,
            M = 6,
            K = 3,
            none = 0,
            m = -3,
            u = -6,
            n = -9,
            p = -12,
            f = -15,
            a = -18,
            z = -21,
            y = -24
        }
    }
}
