using System;
using System.Globalization;

namespace Agilent.TMFramework
{
	/// <summary>
	/// Formats numbers in engineering notation, where the exponent is a multiple of three. Pass
	/// it to String.Format, e.g. String.Format(EngineeringFormatter.Default, "{0:A4}Hz", 1234.5)
	/// gives "1.235kHz". The digit count n is the number of significant digits (1 to 17, 4 when
	/// left out):
	/// <list type="bullet">
	/// <item>A&lt;n&gt;: SI prefix (y z a f p n u m k M G T P E Z Y), trailing zeros dropped:
	/// 0.0015 gives "1.5m".</item>
	/// <item>S&lt;n&gt;: SI prefix with all n digits: 0.0015 gives "1.500m".</item>
	/// <item>M&lt;n&gt;, m&lt;n&gt;: exponent with 'E' or 'e' and all n digits: 1500 gives
	/// "1.500E+3".</item>
	/// <item>Mt&lt;n&gt;: exponent with trailing zeros dropped and no exponent for 1 to 999:
	/// 1500 gives "1.5E+3", -20 gives "-20".</item>
	/// </list>
	/// Values beyond the SI prefixes are written with an exponent. Any other format goes to the
	/// value's own ToString, so standard specifiers (F3, E4, G...) work as usual and a bad one
	/// throws FormatException.
	/// </summary>
	public class EngineeringFormatter : IFormatProvider, ICustomFormatter
	{
		/// <summary>
		/// A shared instance.
		/// </summary>
		public static readonly EngineeringFormatter Default = new EngineeringFormatter();

		const int DefaultDigits = 4;
		const string Prefixes = "yzafpnum kMGTPEZY";	// 10^-24 ... 10^24, ' ' for 10^0

		public EngineeringFormatter()
		{
		}

		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter))
				return this;
			return CultureInfo.CurrentCulture.GetFormat(formatType);
		}

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			if (format == null || format.Length == 0 || !IsNumber(arg) || "AMmS".IndexOf(format[0]) < 0)
			{
				IFormattable formattable = arg as IFormattable;
				if (formattable != null)
					return formattable.ToString(format, culture);
				return arg == null ? string.Empty : arg.ToString();
			}

			char kind = format[0];
			int pos = 1;
			bool trim = kind == 'A';
			if ((kind == 'M' || kind == 'm') && format.Length > 1 && format[1] == 't')
			{
				trim = true;
				pos = 2;
			}
			int digits = DefaultDigits;
			if (pos < format.Length)
			{
				string count = format.Substring(pos);
				foreach (char ch in count)
					if (ch < '0' || ch > '9')
						throw new FormatException(string.Format(ResMgr.GetString("Format_InvalidEngineeringFormat"), format));
				if (count.Length > 2 || (digits = int.Parse(count, CultureInfo.InvariantCulture)) < 1 || digits > 17)
					throw new FormatException(string.Format(ResMgr.GetString("Format_InvalidEngineeringFormat"), format));
			}

			double value = Convert.ToDouble(arg, CultureInfo.InvariantCulture);
			if (double.IsNaN(value) || double.IsInfinity(value))
				return value.ToString(culture);

			// The round-to-n-digits is left to the "E" format, which also carries a round-up
			// such as 999.96 -> "1.000E+003" into the exponent.
			NumberFormatInfo nfi = culture.NumberFormat;
			string sci = Math.Abs(value).ToString("E" + (digits - 1), CultureInfo.InvariantCulture);
			int ePos = sci.IndexOf('E');
			string mantissa = sci.Substring(0, ePos).Replace(".", "");
			int exponent = int.Parse(sci.Substring(ePos + 1), CultureInfo.InvariantCulture);
			int exponent3 = (int)Math.Floor(exponent / 3.0) * 3;
			int intDigits = exponent - exponent3 + 1;

			if (mantissa.Length < intDigits)
				mantissa = mantissa.PadRight(intDigits, '0');
			string intPart = mantissa.Substring(0, intDigits);
			string fraction = mantissa.Substring(intDigits);
			if (trim)
				fraction = fraction.TrimEnd('0');

			string number = (value < 0 ? nfi.NegativeSign : "") + intPart +
				(fraction.Length > 0 ? nfi.NumberDecimalSeparator + fraction : "");

			if ((kind == 'A' || kind == 'S') && exponent3 >= -24 && exponent3 <= 24)
				return number + Prefixes[exponent3 / 3 + 8].ToString().Trim();

			if (trim && exponent3 == 0)
				return number;

			return number + (kind == 'm' ? "e" : "E") +
				(exponent3 < 0 ? nfi.NegativeSign : nfi.PositiveSign) + Math.Abs(exponent3).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// True for the built-in numeric types, which the engineering specifiers apply to.
		/// </summary>
		static bool IsNumber(object arg)
		{
			IConvertible convertible = arg as IConvertible;
			if (convertible == null)
				return false;
			TypeCode code = convertible.GetTypeCode();
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}
	}
}
