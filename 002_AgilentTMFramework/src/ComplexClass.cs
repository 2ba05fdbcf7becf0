/*
 * Represents a complex number as a mutable value type holding a real and an imaginary double, with
 * rectangular arithmetic, exact equality, ordering, formatting and parsing. ToString reads a
 * compact format specifier to choose a rectangular or polar layout, a number format and a
 * precision, then builds a composite format string and formats through the supplied provider.
 * Parse walks its input with a single forward index and accepts the rectangular, polar and
 * bracketed forms that ToString emits. Polar values are converted to and from rectangular through
 * EngMath, and angle unit text and error messages come from ResMgr. Three IComparer classes give
 * other orderings by magnitude, phase or imaginary part, while CompareTo orders by real part
 * first.
 */
using System;
using System.Globalization;

namespace Agilent.TMFramework
{
	[Serializable()]
	public struct Complex : IFormattable, IConvertible, IComparable 
	{
		/// <summary>
		/// Real part. Together with m_ival it is the whole state, so a default-constructed value is
		/// 0 + 0i.
		/// </summary>
		double m_rval;
		double m_ival;

		/// <summary>
		/// Builds a purely real value, and the implicit conversion from double goes through here.
		/// </summary>
		public Complex(
			double realValue) : this(realValue, 0.0)
		{
		}

		public Complex(
			double realValue, 
			double imaginaryValue)
		{
			m_rval = realValue;
			m_ival = imaginaryValue;
		}

		/// <summary>
		/// The setters change this struct in place, so setting a part on a copy (for example one
		/// returned from a property or read out of a collection) does not reach the original.
		/// </summary>
		public double Real {
			set {m_rval = value;}
			get {return m_rval;}
		}

		public double Imaginary {
			set {m_ival = value;}
			get {return m_ival;}
		}

		/// <summary>
		/// Mirrors the value across the real axis: 3 + 4i gives 3 - 4i, and the instance itself is
		/// left unchanged.
		/// </summary>
		public Complex Conjugate {
			get {return new Complex(m_rval, -m_ival);}
		}

		/// <summary>
		/// Delegates to EngMath with the two parts; the comparers and the polar layout in ToString
		/// call the EngMath overloads that take a Complex instead.
		/// </summary>
		public double GetMagnitude()
		{
			return EngMath.Magnitude(m_rval, m_ival);
		}

		public double GetPhase()
		{
			return EngMath.Phase(m_rval, m_ival);
		}

		/// <summary>
		/// Counterpart of GetMagnitude and GetPhase: the rectangular parts come from EngMath.Real
		/// and EngMath.Imaginary of the same magnitude and phase, the same pair of calls Parse uses
		/// for polar text.
		/// </summary>
		public static Complex FromPolarComplex(
			double magnitude,
			double phase)
		{
			return new Complex(EngMath.Real(magnitude, phase), 
				EngMath.Imaginary(magnitude, phase));
		}

		/// <summary>
		/// True when either part is infinite, so a value whose other part is finite still counts.
		/// </summary>
		public static bool IsInfinity(Complex c)
		{
			return double.IsInfinity(c.Real) || double.IsInfinity(c.Imaginary);
		}

		/// <summary>
		/// Checks each part on its own, so a value with a +∞ real part and a -∞ imaginary part
		/// makes both this and IsNegativeInfinity true.
		/// </summary>
		public static bool IsPositiveInfinity(Complex c)
		{
			return double.IsPositiveInfinity(c.Real) || double.IsPositiveInfinity(c.Imaginary);
		}

		public static bool IsNegativeInfinity(Complex c)
		{
			return double.IsNegativeInfinity(c.Real) || double.IsNegativeInfinity(c.Imaginary);
		}

		/// <summary>
		/// A single NaN part is enough, and such a value is then unequal to itself under == and
		/// Equals.
		/// </summary>
		public static bool IsNaN(Complex c)
		{
			return double.IsNaN(c.Real) || double.IsNaN(c.Imaginary);
		}

		#region IConvertible
		/// <summary>
		/// Reporting Object tells Convert that no primitive conversion applies. Every To* member
		/// below except ToString throws InvalidCastException with a localized message that names
		/// the target type.
		/// </summary>
		TypeCode IConvertible.GetTypeCode()
		{
			return TypeCode.Object;
		}

		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","Boolean"));
		}

		byte IConvertible.ToByte(IFormatProvider provider) 
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","Byte"));
		}

		char IConvertible.ToChar(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","Char"));
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","DateTime"));
		}

		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","Decimal"));
		}

		double IConvertible.ToDouble(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","Double"));
		}

		short IConvertible.ToInt16(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","Int16"));
		}

		int IConvertible.ToInt32(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","Int32"));
		}

		long IConvertible.ToInt64(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","Int64"));
		}

		[CLSCompliant(false)]
		sbyte IConvertible.ToSByte(IFormatProvider provider) 
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","SByte"));
		}

		float IConvertible.ToSingle(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","Single"));
		}

		/// <summary>
		/// The only working conversion: it routes to the full formatter with no format string,
		/// which gives the default rectangular layout.
		/// </summary>
		string IConvertible.ToString(IFormatProvider provider)
		{
			return ToString(provider);
		}

		/// <summary>
		/// ToType refuses every target type, including Complex and string.
		/// </summary>
		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","Type"));
		}

		[CLSCompliant(false)]
		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","UInt16"));
		}

		[CLSCompliant(false)]
		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","UInt32"));
		}

		[CLSCompliant(false)]
		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			throw new InvalidCastException(string.Format(ResMgr.GetString("InvalidCast_FromTo"),"Complex","UInt64"));
		}
		#endregion

		#region ImaginaryComparer
		/// <summary>
		/// Each access allocates a new comparer instead of returning ImaginaryComparer.Default.
		/// Both order the same way because the comparers hold no fields.
		/// </summary>
		public static ImaginaryComparer ImaginaryComparer {
			get {
				return new ImaginaryComparer();
			}
		}

		#endregion

		#region MagnitudeComparer
		/// <summary>
		/// Same pattern as ImaginaryComparer above: a fresh instance on each read.
		/// </summary>
		public static MagnitudeComparer MagnitudeComparer {
			get {
				return new MagnitudeComparer();
			}
		}

		#endregion

		#region PhaseComparer
		public static PhaseComparer PhaseComparer {
			get {
				return new PhaseComparer();
			}
		}

		#endregion
		#region IComparable

		/// <summary>
		/// Orders lexicographically, real parts first and imaginary parts only to break a tie, so 1
		/// + 9i sorts before 2 + 0i. Null or any non-Complex argument throws ArgumentException,
		/// whereas the comparer classes sort null first.
		/// </summary>
		public int CompareTo(object obj)
		{
			if(obj is Complex)
			{
				Complex cOther = (Complex)obj;
				int ret = m_rval.CompareTo(cOther.Real);
				if (ret == 0) 
					ret = m_ival.CompareTo(cOther.Imaginary);
				return (ret);
			} 
			throw (new ArgumentException(ResMgr.GetString("Arg_ArgNotComplex"),"obj"));
		}

		#endregion

		#region Equals
		/// <summary>
		/// Boxed values of other types, and null, are simply unequal. Otherwise equality is the
		/// exact per-part test of operator ==, with no tolerance.
		/// </summary>
		public override bool Equals(object obj) 
		{
			if(!(obj is Complex)) return false;
			Complex cOther = (Complex)obj;
			if (cOther != this) 
				return(false);
			return(true);
		}

		public static bool Equals(Complex c1, Complex c2) 
		{
			return (c1==c2);
		}
		#endregion

		/// <summary>
		/// Sums the two part hashes and masks the sum with int.MaxValue (addition binds tighter
		/// than &amp;), so the result is never negative. An overflowing sum wraps in the default
		/// unchecked context.
		/// </summary>
		public override int GetHashCode()
		{
			return (m_rval.GetHashCode()+m_ival.GetHashCode() & int.MaxValue);
		}

		#region ToString
		/// <summary>
		/// Overrides the Object.ToString method
		/// Displays complex number in rectangular form in the current culture.
		/// </summary>
		public override string ToString() 
		{
			// A null format selects the rectangular layout with precision 4 and an automatic
			// choice between fixed and exponential. A null provider means the current thread
			// culture.
			return ToString(null, null);
		}

		/// <summary>
		/// Displays complex number in rectangular form in the given culture.
		/// </summary>
		/// <param name="provider"></param>
		public string ToString(IFormatProvider provider) 
		{
			return ToString(null, provider);
		}

		public string ToString(string format) 
		{
			return ToString(format, null);
		}

		/// <summary>
		/// Formats the complex number using the given format specifier and culture.
		/// </summary>
		/// <param name="format">format specifier</param>
		/// <param name="provider">If provider is a CultureInfo object, provider specifies a
		/// culture. Otherwise, if provider is NULL, CultureInfo.CurrentCulture is used.
		/// </param>
		public string ToString(string format, IFormatProvider provider)
		{
			// Each no...Specified flag records whether its option has already appeared, so any
			// option given twice throws FormatException. The defaults are rectangular display 'C',
			// the suffix i, and precision 4.
			char NumberType = '\0';
			char DisplayType = 'C';
			bool VectorDisplay = false;
			bool DegreeDisplay = false;
			bool JDisplay = false;
			string Precision = "4";
			bool noNumberFormatSpecified = true;
			bool noDisplayFormatSpecified = true;
			bool noVectorFormatSpecified = true;
			bool noDegreeFormatSpecified = true;
			bool noJFormatSpecified = true;
			bool noPrecisionSpecified = true;
			System.Globalization.NumberFormatInfo nfi;
			// Only a CultureInfo supplies the sign strings and list separator. Any other
			// IFormatProvider falls back to the current thread culture for these, while the
			// numbers themselves are still formatted with provider below.
			System.Globalization.CultureInfo ci = provider as System.Globalization.CultureInfo;
			string sep;
			if (ci != null)
			{
				nfi = ci.NumberFormat;
				sep = ci.TextInfo.ListSeparator;
			}
			else
			{
				System.Globalization.CultureInfo currentCulture
					= System.Threading.Thread.CurrentThread.CurrentCulture;
				nfi = currentCulture.NumberFormat;
				sep = currentCulture.TextInfo.ListSeparator;
			}

			if (format != null)
			{
				// Scans the specifier one character at a time. It accepts one number-type letter
				// (E F G M N R, in either case), one display letter (C/c or P/p), lowercase v for
				// the bracketed pair form, d for degrees, j to use j instead of i, and one run of
				// digits for the precision. Any other character, including a space, throws.
				for (int i = 0; i < format.Length; i++)
				{
					switch (format[i])
					{
						case 'E':
						case 'F':
						case 'G':
						case 'M':
						case 'N':
						case 'R':
						case 'e':
						case 'f':
						case 'g':
						case 'm':
						case 'n':
						case 'r':
							// The chosen letter is later placed straight after the colon of each
							// composite format item; for example, 'F' with precision 4 becomes
							// {0:F4}.
							if (noNumberFormatSpecified)
							{
								NumberType = format[i];
								noNumberFormatSpecified = false;
							}
							else
							{
								throw (new FormatException(ResMgr.GetString("CpxFormat_MultipleNumberFmt")));
							}
							break;
						case 'C':
						case 'c':
							// C conflicts with degrees, because angles exist only in polar output.
							if (!noDegreeFormatSpecified)
							{
								throw(new FormatException(ResMgr.GetString("CpxFormat_CWithD")));
							}
							if (noDisplayFormatSpecified)
							{
								DisplayType = format[i];
								noDisplayFormatSpecified = false;
							}
							else
							{
								throw (new FormatException(ResMgr.GetString("CpxFormat_MultipleDisplayFmt")));
							}
							break;
						case 'P':
						case 'p':
							// Polar output has no imaginary-unit suffix, so P after j is rejected.
							if (!noJFormatSpecified)
							{
								throw(new FormatException(ResMgr.GetString("CpxFormat_PWithJ")));
							}
							if (noDisplayFormatSpecified)
							{
								DisplayType = format[i];
								noDisplayFormatSpecified = false;
							}
							else
							{
								throw (new FormatException(ResMgr.GetString("CpxFormat_MultipleDisplayFmt")));
							}
							break;
						case 'v':
							// The bracketed pair form has no i or j suffix, so v cannot follow j;
							// the case for j rejects j that comes after v.
							if (!noJFormatSpecified)
							{
								throw(new FormatException(ResMgr.GetString("CpxFormat_VWithJ")));
							}
							if (noVectorFormatSpecified)
							{
								VectorDisplay = true;
								noVectorFormatSpecified = false;
							}
							else
							{
								throw (new FormatException(ResMgr.GetString("CpxFormat_MultipleVectorFmt")));
							}
							break;
						case 'd':
							// Because DisplayType starts as 'C', d is accepted only after P or p
							// has already appeared: "Pd" works, but "dP" throws.
							switch(DisplayType)
							{
								case 'C':
								case 'c':
									throw(new FormatException(ResMgr.GetString("CpxFormat_DWithCJ")));
								default:
									if (!noJFormatSpecified)
									{
										throw(new FormatException(ResMgr.GetString("CpxFormat_DWithCJ")));
									}
									else
									{
										if (noDegreeFormatSpecified)
										{
											DegreeDisplay = true;
											noDegreeFormatSpecified = false;
										}
										else
										{
											throw (new FormatException(ResMgr.GetString("CpxFormat_MultipleDegreeFmt")));
										}
									}
									break;
							}
							break;

						case 'j':
							// j is rejected with polar display, or after v or d. With the default
							// C or an explicit C it only switches the suffix letter.
							switch(DisplayType)
							{
								case 'P':
								case 'p':
									throw(new FormatException(ResMgr.GetString("CpxFormat_JWithPVD")));
								default:
									if (!noVectorFormatSpecified || !noDegreeFormatSpecified)
									{
										throw(new FormatException(ResMgr.GetString("CpxFormat_JWithPVD")));
									}
									else
									{
										if (noJFormatSpecified)
										{
											JDisplay = true;
											noJFormatSpecified = false;
										}
										else
										{
											throw (new FormatException(ResMgr.GetString("CpxFormat_MultipleJFmt")));
										}
									}
									break;
							}
							break;

						case '0':
						case '1':
						case '2':
						case '3':
						case '4':
						case '5':
						case '6':
						case '7':
						case '8':
						case '9':
							if (noPrecisionSpecified)
							{
								// Consumes the whole digit run that starts here, then steps i back
								// one so that the outer loop's increment lands on the first
								// non-digit. For "P12d", i enters at 1, collects "12" and stops at
								// 3; it is reset to 2, and the loop resumes at 'd'.
								Precision = "";
								for (;i < format.Length && Char.IsDigit(format[i]); i++)
								{
									Precision += format[i];
								}
								i--;
								// A value above 17 throws FormatException, and a run too long for
								// an int makes Int32.Parse throw OverflowException instead. The
								// digit text is kept exactly as written for the format string.
								int precision = Int32.Parse(Precision);
								if (precision > 17)
								{
									throw (new FormatException(ResMgr.GetString("CpxFormat_PrecisionOutOfRange")));
								}
								noPrecisionSpecified = false;
							}
							else
							{
								throw (new FormatException(ResMgr.GetString("CpxFormat_MultiplePrecisionFmt")));
							}
							break;

						default:
							throw (new FormatException(ResMgr.GetString("CpxFormat_InvalidCharacter")));
					}
				}
			}

			if (noNumberFormatSpecified)
			{
				// number format not specified, so automatically choose
				// exponential if numbers are small or really large, fixed-point otherwise
				if ((m_rval <= 0.001 && m_rval >= -0.001 && m_rval != 0.0) ||
					(m_rval >= 100.0 || m_rval <= -100.0) ||
					(m_ival <= 0.001 && m_ival >= -0.001 && m_ival != 0.0) ||
					(m_ival >= 100.0 || m_ival <= -100.0))
				{
					// The letter case follows the display letter, so a lowercase c or p gives e or
					// f. For example, 250 + 1i picks E (its real part is at least 100), 0.0005 +
					// 1i picks E, and 0.5 + 0.25i picks F. A part that is exactly zero never
					// forces exponential.
					NumberType = Char.IsUpper(DisplayType) ? 'E' : 'e';
				}
				else
				{
					NumberType = Char.IsUpper(DisplayType) ? 'F' : 'f';
				}
			}

			string output = String.Empty;
			string formatString;
			// With the defaults this is ":F4", and it is spliced into each placeholder below.
			string numberFormat = ":" + NumberType + Precision;

			switch(DisplayType)
			{
				case 'P':
				case 'p':
				{
					// The angle unit text comes from resources and is written after the angle;
					// Parse compares against the same two resource strings, so polar output can be
					// read back.
					string angleFormat = DegreeDisplay?ResMgr.GetString("Format_Degrees"):ResMgr.GetString("Format_Radians");
					if (VectorDisplay)
					{
						// Doubled braces survive string.Format as literal braces, so with ":F4"
						// and "," this builds ({0:F4}, @{1:F4} followed by the unit text and a
						// closing bracket.
						formatString = string.Format("({{0{0}}}{2} @{{1{0}}} {1})", numberFormat, angleFormat, sep);
					}
					else
					{
						formatString = string.Format("{{0{0}}} @ {{1{0}}} {1}", numberFormat, angleFormat);
					}

					// Magnitude and phase come from EngMath. The phase goes through
					// EngMath.ToDegrees only when d was given; otherwise it is printed exactly as
					// EngMath.Phase returns it.
					double magnitude = EngMath.Magnitude(this);
					double phase = EngMath.Phase(this);
					if (DegreeDisplay)
					{
						phase = EngMath.ToDegrees(phase);
					}
					output = System.String.Format(provider, 
					formatString, 
					magnitude, phase);
					break;
				}
				case 'C':
				case 'c':
				{
					if (VectorDisplay)
					{
						// Bracketed pair: both signed parts are printed as they are, so 1.5 - 2i
						// with ":F4" in a culture using "." and "," gives "(1.5000, -2.0000)".
						formatString = string.Format("({{0{0}}}{1} {{1{0}}})", numberFormat, sep);
						output = System.String.Format(provider, 
						formatString, 
						m_rval, m_ival);
					}
					else
					{
						// The sign is printed as a separate token and the imaginary part through
						// Math.Abs, so 1.5 - 2i with ":F4" gives "1.5000 - 2.0000i". The spaces
						// suit Parse, which ends the real part at whitespace and then expects a
						// sign.
						string sign = (m_ival<0?nfi.NegativeSign:nfi.PositiveSign);
						char J = (JDisplay?'j':'i');

						formatString = string.Format("{{0{0}}} {{1}} {{2{0}}}{{3}}", numberFormat);
						output = System.String.Format(provider, 
						formatString, 
						m_rval, sign, Math.Abs(m_ival), J);
					}
					break;
				}
			}
			return output;
		}
		#endregion

		#region Parse
		/// <summary>
		/// Parse a string and convert it to Complex.
		/// Some examples of valid strings (with "," as list separator) are:
		/// "2.0+3.5i"
		/// "2.0-3.5j"
		/// "3.1415@1.5708"
		/// "(2.0, 3.5)"
		/// "(1.1, @ 0.785)"
		/// A polar angle may be followed by the degree or radian unit text.
		/// </summary>
		/// <param name="s"></param>
		public static Complex Parse(string s)
		{
			// Accepts the usual floating-point syntax with surrounding spaces. A null provider
			// means the separators and the number parsing both use the current culture.
			NumberStyles style = NumberStyles.Float | 
								 NumberStyles.AllowTrailingWhite | 
								 NumberStyles.AllowLeadingWhite;
			return Parse(s, style, null);
		}

		/// <summary>
		/// Parse a string and convert it to Complex, using the given culture info
		/// to determine list separator, positive sign, negative sign, etc.
		/// See other Parse() method for sample string formats.
		/// </summary>
		/// <param name="s">string to parse</param>
		/// <param name="provider">an IFormatProvider or culture object.</param>
		public static Complex Parse(string s, IFormatProvider provider)
		{
			NumberStyles style = NumberStyles.Float | 
								 NumberStyles.AllowTrailingWhite | 
								 NumberStyles.AllowLeadingWhite;
			return Parse(s, style, provider);
		}

		/// <summary>
		/// Parse a string and convert it to Complex, using the given number styles.
		/// </summary>
		/// <param name="s">string to parse</param>
		/// <param name="style">styles allowed to be displayed in string.</param>
		public static Complex Parse(string s, NumberStyles style)
		{
			return Parse(s, style, null);
		}


		/// <summary>
		/// Parse a string and convert it to Complex, using the given number styles
		/// and culture info provider.
		/// </summary>
		/// <param name="s">string to parse.</param>
		/// <param name="style">styles allowed to be displayed in string.</param>
		/// <param name="provider">an IFormatProvider or culture object.</param>
		public static Complex Parse(string s, NumberStyles style, IFormatProvider provider)
		{
			// A single-pass scanner: index moves only forward, through the bracket, the first
			// number, the separator, an optional '@', the second number, the optional unit text
			// and the terminator. Any failure, or any leftover text, throws FormatException. In
			// polar input, c temporarily holds the magnitude in Real and the angle in Imaginary
			// until the conversion at the end.
			if (s == null)
			{
				throw (new ArgumentNullException("s"));
			}
			System.Globalization.NumberFormatInfo nfi;
			// As in ToString, only a CultureInfo supplies the signs and the list separator; other
			// providers still reach Double.Parse.
			System.Globalization.CultureInfo ci = provider as System.Globalization.CultureInfo;
			string sep;
			if (ci != null)
			{
				nfi = ci.NumberFormat;
				sep = ci.TextInfo.ListSeparator;
			}
			else
			{
				System.Globalization.CultureInfo currentCulture
					= System.Threading.Thread.CurrentThread.CurrentCulture;
				nfi = currentCulture.NumberFormat;
				sep = currentCulture.TextInfo.ListSeparator;
			}

			int j;
			string nstr;

			int index = 0;
			bool polarComplex = false;
			bool vector = false;
			// Records the sign that separates the two rectangular parts; the imaginary number is
			// parsed without it and negated afterwards.
			bool positiveRegularComplex = true;
			bool degrees = false;		// default for polar values

			Complex c = new Complex(0.0, 0.0);

			// read starting bracket
			while (index < s.Length && Char.IsWhiteSpace(s[index]))
			{
				index++;
			}
			if (index >= s.Length)
			{
				throw (new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
			}
			// A leading '(' selects the bracketed pair form for the rest of the scan.
			if (s[index] == '(')
			{
				vector = true;
				index++;
			}
			while (index < s.Length && Char.IsWhiteSpace(s[index]))
			{
				index++;
			}
			if (index >= s.Length)
			{
				throw (new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
			}

			// read real portion
			j = index;
			// The first character is taken unconditionally, so a leading sign on the real part is
			// not mistaken for the separator.
			index++;
			if (vector)
			{
				// In the bracketed form the real part ends at the list separator or at whitespace,
				// so signs inside it need no special handling.
				for (;index < s.Length && String.CompareOrdinal(s, index, sep, 0, sep.Length) != 0 && !Char.IsWhiteSpace(s[index]); index++)
				{
				}
			}
			else
			{
				bool exponent = false;
				// In the unbracketed form the real part ends at '@', at whitespace, or at a
				// character equal to the first character of a culture sign string, except directly
				// after e or E. For "1e-3+2i", the '-' after 'e' is kept and the scan stops at
				// '+', giving "1e-3".
				for (;index < s.Length && s[index] != '@' && !Char.IsWhiteSpace(s[index]); index++)
				{
					if (!exponent)
					{
						if (s[index] == nfi.PositiveSign[0] || s[index] == nfi.NegativeSign[0])
						{
							break;
						}
					}
					if (s[index] == 'e' || s[index] == 'E')
					{
						exponent = true;
					}
					else
					{
						exponent = false;
					}
				}
			}
			// Reaching the end here means there is no separator or second part, so "2.5" alone
			// throws; a purely real value must be written as "2.5+0i".
			if(index >= s.Length)
			{
				throw (new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
			}
			nstr = s.Substring(j, index - j);
			c.Real = Double.Parse(nstr, style, provider);

			while(index < s.Length && Char.IsWhiteSpace(s[index]))
			{
				index++;
			}
			if (index >= s.Length)
			{
				throw (new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
			}

			// read separator
			if(vector)
			{
				if(String.CompareOrdinal(s, index, sep, 0, sep.Length) != 0)
				{
					throw(new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
				}
				index += sep.Length;
			}
			else
			{
				// The negative sign is checked first, then the positive sign, then '@', which
				// switches to polar. In "2.0-3.5j" the '-' clears the flag and the second number
				// is read as 3.5.
				if(String.Compare(s, index, nfi.NegativeSign, 0, Math.Min(nfi.NegativeSign.Length, s.Length - index)) == 0)
				{
					positiveRegularComplex = false;
					index += nfi.NegativeSign.Length;
				}
				else if(String.Compare(s, index, nfi.PositiveSign, 0, Math.Min(nfi.PositiveSign.Length, s.Length - index)) == 0)
				{
					positiveRegularComplex = true;
					index += nfi.PositiveSign.Length;
				}
				else if(s[index] == '@')
				{
					polarComplex = true;
					index++;
				}
				else
				{
					throw(new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
				}
			}
			while (index < s.Length && Char.IsWhiteSpace(s[index]))
			{
				index++;
			}
			if(index >= s.Length)
			{
				throw(new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
			}
			// Bracketed polar values put '@' after the separator, matching ToString's bracketed
			// polar output, as in "(1.1, @ 0.785)".
			if(vector && s[index] == '@')
			{
				polarComplex = true;
				index++;
				//** ignore whitspace
				while (index < s.Length && Char.IsWhiteSpace(s[index]))
				{
					index++;
				}
				if (index >= s.Length)
				{
					throw(new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
				}
			}
			// read imaginary portion
			j = index;
			// As with the real part, the first character is always taken, which lets the second
			// part begin with its own sign.
			index++;
			if(polarComplex)
			{
				if (vector)
				{
					// A bracketed polar angle stops at ')', at whitespace, or at d or r in either
					// case. The unbracketed polar scan below stops only at a lowercase r or d and
					// may run to the end of the string.
					for(; index < s.Length
						  && s[index] != ')'
						  && Char.ToLower(s[index]) != 'd'
						  && Char.ToLower(s[index]) != 'r'
						  && !Char.IsWhiteSpace(s[index]);
						index++);
				}
				else
				{
					for(; index < s.Length
						  && s[index] != 'r'
						  && s[index] != 'd'
						  && !Char.IsWhiteSpace(s[index]);
						index++);
				}
			}
			else
			{
				if (vector)
				{
					for(; index < s.Length
						  && s[index] != ')'
						  && !Char.IsWhiteSpace(s[index]);
						index++);
				}
				else
				{
					// An unbracketed rectangular part ends at i, at j, or at whitespace before
					// them; "2.0+3.5i" yields "3.5" here.
					for(; index < s.Length
						  && s[index] != 'i'
						  && s[index] != 'j'
						  && !Char.IsWhiteSpace(s[index]);
						  index++);
				}
			}
			if(vector || !polarComplex)
			{
				//required for vectors (closing bracket) and rectangular numbers (i or j);
				//a regular polar number may end after its angle
				if(index >= s.Length)
				{
					throw(new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
				}
			}
			nstr = s.Substring(j, index - j);
			// In polar input this is the angle, still in whatever unit was written.
			c.Imaginary = Double.Parse(nstr, style, provider);
			// Applies the separator sign: the '-' in "2.0-3.5j" turns 3.5 into -3.5. Polar and
			// bracketed input keep the parsed sign, because the flag stays true for them.
			if(!positiveRegularComplex)
			{
				c.Imaginary = -c.Imaginary;
			}

			while (index < s.Length && Char.IsWhiteSpace(s[index]))
			{
				index++;
			}
			if(vector || !polarComplex)
			{
				//required for vectors (closing bracket) and rectangular numbers (i or j);
				//a regular polar number may end after its angle
				if(index >= s.Length)
				{
					throw(new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
				}
			}
			// see if optional angle specifier
			if (polarComplex)
			{
				// The unit text is matched exactly against the resource strings, degrees first. If
				// neither matches, nothing is consumed and the angle is treated as radians.
				string s2 = ResMgr.GetString("Format_Degrees");
				string  s3 = s.Substring(index,Math.Min(s2.Length,s.Length-index));
				if (s3 == s2)
				{
					degrees = true;
					index += s2.Length;
				}
				else
				{
					s2 = ResMgr.GetString("Format_Radians");
					s3 = s.Substring(index,Math.Min(s2.Length,s.Length-index));
					if(s3 == s2)
					{
						degrees = false;
						index += s2.Length;
					}
				}
				while (index < s.Length && Char.IsWhiteSpace(s[index]))
				{
					index++;
				}
				// Bracketed polar input still needs its closing bracket after any unit text.
				if(vector && index>=s.Length)
				{
					throw(new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
				}
			}

			// read closing bracket
			if(vector)
			{
				// Terminator check: ')' for the bracketed form, i or j for unbracketed rectangular
				// input, and nothing for unbracketed polar input.
				if(s[index] != ')')
				{
					throw(new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
				}
				index++;
			}
			else if(!polarComplex)
			{
				if(s[index] != 'i' && s[index] != 'j')
				{
					throw(new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
				}
				index++;
			}

			while (index < s.Length && Char.IsWhiteSpace(s[index]))
			{
				index++;
			}
			// Anything other than whitespace after the value is rejected, so "2+3i x" throws.
			if (index != s.Length)
			{
				throw (new FormatException(ResMgr.GetString("CpxFormat_BadComplexString")));
			}

			// Turns the held magnitude and angle (in radians after the optional conversion) into
			// rectangular parts through EngMath, using the same calls as FromPolarComplex.
			if (polarComplex)
			{
				if (degrees)
				{
					c.Imaginary = EngMath.ToRadians(c.Imaginary);
				}
				double rv = EngMath.Real(c.Real, c.Imaginary);
				double iv = EngMath.Imaginary(c.Real, c.Imaginary);
				c = new Complex(rv, iv);
			}
			return c;
		}
		#endregion

		#region Arithmetic operators
		public static Complex Add(Complex c1, Complex c2) 
		{
			return (new Complex(c1.Real + c2.Real, c1.Imaginary + c2.Imaginary));
		}
		
		public static Complex Subtract(Complex c1, Complex c2) 
		{
			return (new Complex(c1.Real - c2.Real, c1.Imaginary - c2.Imaginary));
		}
		
		public static Complex Negate(Complex c) 
		{
			return (new Complex(-c.Real, -c.Imaginary));
		}
		
		/// <summary>
		/// Uses (a+bi)(c+di) = (ac-bd) + (ad+bc)i; for example, (1+2i)(3+4i) gives -5 + 10i.
		/// </summary>
		public static Complex Multiply(Complex c1, Complex c2) 
		{
			return (new Complex(c1.Real * c2.Real - c1.Imaginary * c2.Imaginary, c1.Real * c2.Imaginary + c1.Imaginary * c2.Real));
		}
		
		/// <summary>
		/// Multiplies by the divisor's conjugate and divides by the sum of its squared parts. For
		/// (1+2i)/(3+4i) the denominator is 25, the real part is (3+8)/25 = 0.44 and the imaginary
		/// part is (6-4)/25 = 0.08. A zero divisor gives a zero denominator, so floating-point
		/// division yields infinities or NaN rather than an exception.
		/// </summary>
		public static Complex Divide(Complex c1, Complex c2) 
		{
			double denominator = c2.Real * c2.Real + c2.Imaginary * c2.Imaginary;
			double rpart = (c1.Real * c2.Real + c1.Imaginary * c2.Imaginary) / denominator;
			double ipart = (c1.Imaginary * c2.Real - c1.Real * c2.Imaginary) / denominator;
			return(new Complex(rpart, ipart));
		}

		public static Complex operator +(Complex c1, Complex c2) 
		{ 
			return (Add(c1,c2)); 
		}
		
		public static Complex operator -(Complex c1, Complex c2) 
		{ 
			return (Subtract(c1,c2)); 
		}
		
		public static Complex operator -(Complex c) 
		{
			return (Negate(c));
		}

		
		public static Complex operator *(Complex c1, Complex c2) 
		{ 
			return (Multiply(c1,c2)); 
		}
		
		public static Complex operator /(Complex c1, Complex c2) 
		{ 
			return (Divide(c1,c2)); 
		}

		/// <summary>
		/// Exact comparison of both doubles: 0.0 and -0.0 parts compare equal, and a NaN part makes
		/// the values unequal.
		/// </summary>
		public static bool operator == (Complex c1, Complex c2)
		{
			return c1.m_rval == c2.m_rval && c1.m_ival == c2.m_ival;
		}

		public static bool operator != (Complex c1, Complex c2)
		{
			// Written as the exact negation of ==, so a NaN imaginary part also reports the values
			// as unequal.
			return c1.m_rval != c2.m_rval || !(c1.m_ival == c2.m_ival);
		}

		/// <summary>
		/// Lets plain doubles flow into Complex arithmetic: c * 2.0 becomes c * (2 + 0i).
		/// </summary>
		public static implicit operator Complex (double d)
		{
			return new Complex(d);
		}
		#endregion
	}

	#region Comparers

	/// <summary>
	/// Orders boxed Complex values by magnitude, then by phase on ties. Nulls sort before every
	/// value and two nulls are equal, while any other non-Complex object throws ArgumentException.
	/// </summary>
	public class MagnitudeComparer : System.Collections.IComparer
	{
		#region IComparer

		public int Compare(object x, object y)
		{
			if (x == null)
			{
				if (y == null)
				{
					return (0);
				}
				else
				{
					return (-1);
				}
			}
			if (y == null)
			{
				return (1);
			}
			if (!(x is Complex))
			{
				throw (new ArgumentException(ResMgr.GetString("Arg_ArgNotComplex"),"x"));
			}
			Complex c1 = (Complex)x;
			if (!(y is Complex))
			{
				throw (new ArgumentException(ResMgr.GetString("Arg_ArgNotComplex"),"y"));
			}
			
			Complex c2 = (Complex)y;

			int ret = EngMath.Magnitude(c1).CompareTo(EngMath.Magnitude(c2));
			if (ret == 0)
			{
				ret = EngMath.Phase(c1).CompareTo(EngMath.Phase(c2));
			}
			return (ret);
		}

		#endregion

		/// <summary>
		/// Shared instance; the comparer holds no fields, so one instance can be reused freely.
		/// </summary>
		public static readonly MagnitudeComparer Default = new MagnitudeComparer();
	}

	/// <summary>
	/// Same null and type rules as MagnitudeComparer, but phase is the primary key and magnitude
	/// breaks ties, so the order follows whatever range EngMath.Phase returns.
	/// </summary>
	public class PhaseComparer : System.Collections.IComparer
	{
		#region IComparer

		public int Compare(object x, object y) 
		{
			if (x == null) 
			{
				if (y == null) 
				{
					return(0);
				} 
				else 
				{
					return(-1);
				}
			}
			if (y == null) 
			{
				return(1);
			}
			if (!(x is Complex)) 
			{
				throw (new ArgumentException(ResMgr.GetString("Arg_ArgNotComplex"),"x"));
			}
			Complex c1 = (Complex)x;
			if (!(y is Complex)) 
			{
				throw (new ArgumentException(ResMgr.GetString("Arg_ArgNotComplex"),"y"));
			}

			Complex c2 = (Complex)y;

			int ret = EngMath.Phase(c1).CompareTo(EngMath.Phase(c2));
			if (ret == 0)
			{
				ret = EngMath.Magnitude(c1).CompareTo(EngMath.Magnitude(c2));
			}
			return (ret);
		}

		#endregion

		public static readonly PhaseComparer Default = new PhaseComparer();
	}

	/// <summary>
	/// Orders by imaginary part first and real part second, the reverse of Complex.CompareTo; for
	/// example, 5 + 1i sorts before 0 + 2i.
	/// </summary>
	public class ImaginaryComparer : System.Collections.IComparer
	{
		#region IComparer

		public int Compare(object x, object y) 
		{
			if (x == null) 
			{
				if (y == null) 
				{
					return(0);
				} 
				else 
				{
					return(-1);
				}
			}
			if (y == null) 
			{
				return(1);
			}

			if (!(x is Complex)) 
			{
				throw (new ArgumentException(ResMgr.GetString("Arg_ArgNotComplex"),"x"));
			}
			Complex c1 = (Complex)x;
			if (!(y is Complex)) 
			{
				throw (new ArgumentException(ResMgr.GetString("Arg_ArgNotComplex"),"y"));
			}

			Complex c2 = (Complex)y;
			int ret = c1.Imaginary.CompareTo(c2.Imaginary);
			if (ret == 0)
			{
				ret = c1.Real.CompareTo(c2.Real);
			}
			return (ret);
		}

		#endregion

		public static readonly ImaginaryComparer Default = new ImaginaryComparer();
	}
	#endregion
}
