using System;
using System.Collections;
using System.Text.RegularExpressions;
using Agilent.TMFramework.ComponentModel.Utility;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Parses an enhanced format string.
	/// </summary>
	public class FormatParser
	{
		/// <summary>
		/// Characters recognised when converting. A backslash directly before an opening brace
		/// stops that brace from starting a format item; the output gives that brace, and the first
		/// closing brace after it, doubled, so String.Format prints them as written.
		/// </summary>
		const string s_startBrace = "{";
		const string s_endBrace = "}";
		const string s_alignmentSeparator = ",";
		const string s_formatSeparator = ":";
		const char s_escapeChar = '\\';

		/// <summary>
		/// Only static members, so no instances are created.
		/// </summary>
		private FormatParser()
		{
		}

		/// <summary>
		/// Converts an enhanced format string to a format string appropriate for
		/// use with the <see cref="String.Format"/> family of methods.
		/// </summary>
		/// <param name="enhancedFormat">The enhanced format string to convert.</param>
		/// <param name="elementNames">Outputs the parsed out name parts of the format.</param>
		/// <returns>The converted format string.</returns>
		public static string ConvertEnhancedFormat(string enhancedFormat, out string[] elementNames)
		{
			// Each named item is replaced by its position. For example, "Value {volts,8:F2} V"
			// becomes "Value {0,8:F2} V" with names ["volts"], and "{a} and {b}" becomes "{0} and
			// {1}" with names ["a", "b"]. Null or empty input gives an empty string and an empty
			// name array.
			string convertedFormat = string.Empty;
			ArrayList nameList = new ArrayList();
			int startIndex = 0;
			int argCount = 0;
			if (enhancedFormat == null || enhancedFormat.Length == 0)
			{
				elementNames = new string[0];
				return string.Empty;
			}
			while (startIndex < enhancedFormat.Length)
			{
				int itemIndex = NextFormatItemIndex(enhancedFormat, startIndex);
				if (itemIndex >= 0)
				{
					// Copies the text up to and including the opening brace. The name itself is
					// then replaced by the argument index.
					convertedFormat += Unescape(enhancedFormat.Substring(startIndex, itemIndex - startIndex + 1));
					int endIndex = ElementEndIndex(enhancedFormat, itemIndex);
					if (endIndex > itemIndex)
					{
						string name = enhancedFormat.Substring(itemIndex + 1, endIndex - itemIndex - 1);
						nameList.Add(name);
						convertedFormat += argCount.ToString();
						// Resumes at the separator or closing brace, so any alignment and format
						// parts are copied unchanged by the next pass.
						startIndex = endIndex;
						argCount++;
					}
					else
					{
						// An opening brace with no closing brace after it throws. The message
						// shows the format string on the line below a marker line.
						string message = string.Format("Format item missing end brace\r\n{0," + (itemIndex-1).ToString() + "}V\r\n{1}", " ", enhancedFormat);
						throw new ArgumentException(message);
					}
				}
				else
				{
					convertedFormat += Unescape(enhancedFormat.Substring(startIndex));
					startIndex = enhancedFormat.Length;
				}
			}

			elementNames = new string[nameList.Count];
			for (int i = 0; i < nameList.Count; i++)
			{
				elementNames[i] = nameList[i] as string;
			}
			return convertedFormat;
		}

		private static int NextFormatItemIndex(string formatString, int startIndex)
		{
			if (formatString == null || formatString.Length == 0)
				return -1;
			int searchIndex = startIndex;
			while (searchIndex < formatString.Length)
			{
				searchIndex = formatString.IndexOf(s_startBrace, searchIndex);
				// -1 means no brace was found. 0 means a brace at the very start, which cannot
				// have an escape character before it.
				if (searchIndex <= 0)
					return searchIndex;
				if (formatString[searchIndex -1] == s_escapeChar)
					searchIndex++;
				else
					return searchIndex;
			}

			return -1;
		}

		private static string Unescape(string text)
		{
			return Regex.Replace(text, @"\\\{([^{}]*)(\}?)", "{{$1$2$2");
		}

		private static int ElementEndIndex(string formatString, int itemStartIndex)
		{
			int endIndex = formatString.IndexOf(s_endBrace, itemStartIndex);
			if (endIndex < 0)
				return endIndex;
			// The name ends at the first ',' before the closing brace. If there is none, it ends
			// at the first ':'. If there is neither, the closing brace ends it.
			int separatorIndex = formatString.IndexOf(s_alignmentSeparator, itemStartIndex, endIndex - itemStartIndex - 1);
			if (separatorIndex < 0)
				separatorIndex = formatString.IndexOf(s_formatSeparator, itemStartIndex, endIndex - itemStartIndex - 1);
			if (separatorIndex > 0)
				return separatorIndex;
			else
				return endIndex;
		}

	}
}
