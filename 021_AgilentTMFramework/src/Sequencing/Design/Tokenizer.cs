/*
 * Splits an expression string into tokens one at a time, scanning from a single character index
 * that each matcher advances only when its pattern succeeds. GetNextToken skips whitespace, then
 * tries an identifier (which may turn out to be a keyword operator or true, false or null), then
 * the operator groups, then string and numeric literals, and stores the result as CurrentToken.
 * Every input pattern is anchored with \G, so it can match only at the current index. Conversion
 * failures come back as Error tokens carrying the exception message.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Agilent.TMFramework.Sequencing.Design
{
	internal class Tokenizer
	{
		/// <summary>
		/// \G anchors each pattern at the start index passed to Match, so a token can only begin
		/// exactly at m_charIndex and never further along the text.
		/// </summary>
		private Regex m_MathOperator = new Regex(@"\G[\+\-\*/%]", RegexOptions.Compiled);
		/// <summary>
		/// Longer forms come before their one-character prefixes in the alternation, so "&lt;=" and
		/// "&gt;=" are taken whole rather than as "&lt;" or "&gt;" followed by "=".
		/// </summary>
		private Regex m_RelationalOperator = new Regex(@"\G(==|=|!=|<>|<=|<|>=|>)", RegexOptions.Compiled);
		private Regex m_ConditionalOperator = new Regex(@"\G(&&|\|\||!)", RegexOptions.Compiled);
		private Regex m_GroupingOperator = new Regex(@"\G[\(|\)]", RegexOptions.Compiled);
		private Regex m_SelectionOperator = new Regex(@"\G[\[,\],\,]", RegexOptions.Compiled);

		private Regex m_IdentifierGroup = new Regex(@"\G(@?[a-zA-Z][a-zA-Z0-9_\.]*)", RegexOptions.Compiled);
		private Regex m_IntegerGroup = new Regex(@"\G([0-9]+)", RegexOptions.Compiled);
		private Regex m_WhiteSpaceGroup = new Regex(@"\G([ \t\n\r]*)", RegexOptions.Compiled);
		/// <summary>
		/// A decimal point needs digits on both sides, so "5." matches only "5" and ".5" does not
		/// match at all.
		/// </summary>
		private Regex m_RealGroup = new Regex(@"\G([0-9]+[\.][0-9]+|[0-9]+)", RegexOptions.Compiled);
		private Regex m_ExponentGroup = new Regex(@"\G([eE][0-9]+|[eE][\+\-][0-9]+)", RegexOptions.Compiled);
		/// <summary>
		/// Lazy match up to the first quote not preceded by a backslash. An empty body is tried
		/// first, so "" is an empty string and does not run on to a later quote.
		/// </summary>
		private Regex m_StringGroup = new Regex(@"\G""(|.*?[^\\\""])""", RegexOptions.Compiled);

		/// <summary>
		/// These keyword patterns are matched against an identifier's whole text, not the input, so
		/// only exact words such as "and" or "And" count; "AND" or "android" stay identifiers.
		/// </summary>
		private Regex m_AndGroup = new Regex(@"^[aA]nd$");
		private Regex m_OrGroup = new Regex(@"^[oO]r$");
		private Regex m_NotGroup = new Regex(@"^[nN]ot$");
		private Regex m_TrueGroup = new Regex(@"^[tT]rue$");
		private Regex m_FalseGroup = new Regex(@"^[fF]alse$");
		private Regex m_NullGroup = new Regex(@"^[nN]ull$");
		private string m_expressionText;
		/// <summary>
		/// Position of the next unread character; each matcher adds exactly the length it consumed.
		/// </summary>
		private int m_charIndex = 0;
		private Token m_currentToken = null;

		internal Tokenizer(string expressionText)
		{
			m_expressionText = expressionText;
		}

		internal int CharIndex
		{
			get { return m_charIndex; }
		}

		internal Token CurrentToken
		{
			get { return m_currentToken; }
		}

		/// <summary>
		/// Only the position goes back to zero; CurrentToken still holds the last token returned.
		/// </summary>
		internal void ResetCharIndex()
		{
			m_charIndex = 0;
		}

		/// <summary>
		/// Returns null when no pattern matches after the skipped whitespace, including at the end
		/// of the text; CurrentToken then becomes null as well. Identifiers are tried before
		/// literals, so words such as true and null become literal and keyword tokens here.
		/// </summary>
		internal Token GetNextToken()
		{
			//Skip any whitespace
			SkipWhiteSpace();

			//See if it's an identifier
			m_currentToken = Identifier();

			if (m_currentToken != null)
				return m_currentToken;

			//See if it's an operator
			m_currentToken = Operator();
			if (m_currentToken != null)
				return m_currentToken;

			//See if it's a Literal
			m_currentToken = Literal();
			return m_currentToken;
		}

		private void SkipWhiteSpace()
		{
			// The pattern can match zero characters, so it always succeeds and merely moves past
			// any spaces, tabs and line breaks.
			Match thisMatch = m_WhiteSpaceGroup.Match(m_expressionText, m_charIndex);
			if (thisMatch.Success)
			{
				m_charIndex += thisMatch.Length;
			}
		}

		private Token Identifier()
		{
			//Parse an identifier
			Match thisMatch = m_IdentifierGroup.Match(m_expressionText, m_charIndex);
			if (!thisMatch.Success)
				return null;

			m_charIndex += thisMatch.Length;
			Token aToken = new Token();
			aToken.Text = thisMatch.Value;
			// Identifier is the default kind; the checks below replace it only when the whole word
			// is a keyword.
			aToken.Kind = TokenKind.Identifier;

			//Check to see if it is a logical operator
			if (m_AndGroup.Match(thisMatch.Value).Success)
				aToken.Kind = TokenKind.AndOperator;
			else if (m_OrGroup.Match(thisMatch.Value).Success)
				aToken.Kind = TokenKind.OrOperator;
			else if (m_NotGroup.Match(thisMatch.Value).Success)
				aToken.Kind = TokenKind.NotOperator;
			else if (m_TrueGroup.Match(thisMatch.Value).Success)
			{
				// Setting Value here also sets ValueTypeId to System.Boolean.
				aToken.Kind = TokenKind.BooleanLiteral;
				aToken.Value = true;
			}
			else if (m_FalseGroup.Match(thisMatch.Value).Success)
			{
				aToken.Kind = TokenKind.BooleanLiteral;
				aToken.Value = false;
			}
			else if (m_NullGroup.Match(thisMatch.Value).Success)
			{
				// Value stays null, so ValueTypeId is left null on this fresh token.
				aToken.Kind = TokenKind.NullKeyword;
				aToken.Value = null;
			}

			return aToken;
		}

		/// <summary>
		/// Relational operators are tried before conditional ones so that "!=" becomes one
		/// NotEqualOperator instead of a NotOperator followed by an EqualOperator.
		/// </summary>
		private Token Operator()
		{
			Token aToken = null;
			aToken = MathOperator();
			if (aToken != null)
				return aToken;
			aToken = RelationalOperator();
			if (aToken != null)
				return aToken;
			aToken = ConditionalOperator();
			if (aToken != null)
				return aToken;
			aToken = GroupingOperator();
			if (aToken != null)
				return aToken;
			return SelectionOperator();
		}

		private Token MathOperator()
		{
			Match thisMatch = m_MathOperator.Match(m_expressionText, m_charIndex);
			if (!thisMatch.Success)
				return null;
			m_charIndex += thisMatch.Length;
			Token aToken = new Token();
			aToken.Text = thisMatch.Value;
			switch (thisMatch.Value)
			{
				case "*":
					aToken.Kind = TokenKind.MultiplyOperator;
					break;
				case "/":
					aToken.Kind = TokenKind.DivideOperator;
					break;
				case "%":
					aToken.Kind = TokenKind.ModuloOperator;
					break;
				case "+":
					aToken.Kind = TokenKind.PlusOperator;
					break;
				case "-":
					aToken.Kind = TokenKind.MinusOperator;
					break;
				default:
					aToken.Kind = TokenKind.Error;
					aToken.Text = "Illegal operator";
					break;
			}
			return aToken;
		}

		private Token RelationalOperator()
		{
			Match thisMatch = m_RelationalOperator.Match(m_expressionText, m_charIndex);
			if (!thisMatch.Success)
				return null;
			m_charIndex += thisMatch.Length;
			Token aToken = new Token();
			aToken.Text = thisMatch.Value;
			switch (thisMatch.Value)
			{
				// Both "=" and "==" mean equality, and "<>" is a second spelling of "!=".
				case "=":
				case "==":
					aToken.Kind = TokenKind.EqualOperator;
					break;
				case "!=":
				case "<>":
					aToken.Kind = TokenKind.NotEqualOperator;
					break;
				case "<":
					aToken.Kind = TokenKind.LessThanOperator;
					break;
				case "<=":
					aToken.Kind = TokenKind.LessThanOrEqualOperator;
					break;
				case ">":
					aToken.Kind = TokenKind.GreaterThanOperator;
					break;
				case ">=":
					aToken.Kind = TokenKind.GreaterThanOrEqualOperator;
					break;
				default:
					aToken.Kind = TokenKind.Error;
					aToken.Text = "Illegal operator";
					break;
			}
			return aToken;
		}

		private Token ConditionalOperator()
		{
			Match thisMatch = m_ConditionalOperator.Match(m_expressionText, m_charIndex);
			if (!thisMatch.Success)
				return null;
			m_charIndex += thisMatch.Length;
			Token aToken = new Token();
			aToken.Text = thisMatch.Value;
			switch (thisMatch.Value)
			{
				case "&&":
					aToken.Kind = TokenKind.AndOperator;
					break;
				case "||":
					aToken.Kind = TokenKind.OrOperator;
					break;
				case "!":
					aToken.Kind = TokenKind.NotOperator;
					break;
				default:
					aToken.Kind = TokenKind.Error;
					aToken.Text = "Illegal operator";
					break;
			}
			return aToken;
		}

		private Token GroupingOperator()
		{
			Match thisMatch = m_GroupingOperator.Match(m_expressionText, m_charIndex);
			if (!thisMatch.Success)
				return null;
			m_charIndex += thisMatch.Length;
			Token aToken = new Token();
			aToken.Text = thisMatch.Value;
			switch (thisMatch.Value)
			{
				case "(":
					aToken.Kind = TokenKind.LeftParen;
					break;
				case ")":
					aToken.Kind = TokenKind.RightParen;
					break;
				default:
					aToken.Kind = TokenKind.Error;
					aToken.Text = "Illegal operator";
					break;
			}
			return aToken;
		}

		private Token SelectionOperator()
		{
			Match thisMatch = m_SelectionOperator.Match(m_expressionText, m_charIndex);
			if (!thisMatch.Success)
				return null;
			m_charIndex += thisMatch.Length;
			Token aToken = new Token();
			aToken.Text = thisMatch.Value;
			switch (thisMatch.Value)
			{
				case "[":
					aToken.Kind = TokenKind.LeftBracket;
					break;
				case "]":
					aToken.Kind = TokenKind.RightBracket;
					break;
				case ",":
					aToken.Kind = TokenKind.Comma;
					break;
				default:
					aToken.Kind = TokenKind.Error;
					aToken.Text = "Illegal operator";
					break;
			}
			return aToken;
		}

		/// <summary>
		/// Returns null when neither a quoted string nor a digit starts at the current index.
		/// </summary>
		private Token Literal()
		{
			Token aToken = null;
			aToken = StringLiteral();
			if (aToken != null)
				return aToken;

			aToken = NumericLiteral();
			if (aToken != null)
				return aToken;

			return null;
		}

		/// <summary>
		/// Both integer and real matchers run from the same start and the longer match wins,
		/// leaving the index at that match's end. For "42" both read two characters and the integer
		/// token is kept; for "3.14" the real reads four against one; for "1e5" the real reads "1"
		/// plus exponent "e5" and wins with Value 100000.0.
		/// </summary>
		private Token NumericLiteral()
		{
			//See whether it is an integer or a real number
			int prevIndex = m_charIndex;
			Token aToken1 = IntegerLiteral();

			int endIntegerIndex = m_charIndex;
			// Rewinds so the real matcher scans the same characters the integer matcher just read.
			m_charIndex = prevIndex;
			Token aToken2 = RealLiteral();

			//Check to see which one has more digits
			if (aToken2 == null || (aToken1 != null && aToken2.Text.Length <= aToken1.Text.Length))
			{
				m_charIndex = endIntegerIndex;
				return aToken1;
			}

			return aToken2;
		}

		private Token RealLiteral()
		{
			Match thisMatch = m_RealGroup.Match(m_expressionText, m_charIndex);
			if (!thisMatch.Success)
				return null;
			m_charIndex += thisMatch.Length;
			Token aToken = new Token();
			aToken.Text = thisMatch.Value;
			aToken.Kind = TokenKind.RealLiteral;
			// Set before parsing so an Error token from a failed parse still carries the double
			// type name.
			aToken.ValueTypeId = typeof(double).FullName;

			//See if there is an exponential term
			thisMatch = m_ExponentGroup.Match(m_expressionText, m_charIndex);
			if (thisMatch.Success)
			{
				m_charIndex += thisMatch.Length;
				aToken.Text += thisMatch.Value;
			}

			try
			{
				// Parsing uses the invariant culture, so "1.5" reads the same under every culture.
				aToken.Value = double.Parse(aToken.Text, CultureInfo.InvariantCulture);
			}
			catch (Exception thisException)
			{
				// Any parse failure turns the token into an Error whose Text is the exception
				// message in place of the source text.
				aToken.Kind = TokenKind.Error;
				aToken.Text = thisException.Message;
			}
			return aToken;
		}

		private Token IntegerLiteral()
		{
			Match thisMatch = m_IntegerGroup.Match(m_expressionText, m_charIndex);
			if (!thisMatch.Success)
				return null;
			m_charIndex += thisMatch.Length;
			Token aToken = new Token();
			aToken.Text = thisMatch.Value;
			aToken.Kind = TokenKind.IntegerLiteral;

			try
			{
				// Digits only, so the value is never negative here; a value beyond the long range
				// makes Parse throw and yields an Error token. The bounds are strict: "7" gives a
				// byte, "0" and "255" give a short, "40000" gives an int, and "2147483647" gives a
				// long.
				long value = long.Parse(aToken.Text);
				if (value < 255 && value > 0)
					aToken.Value = (byte)value;
				else if (value < 32767 && value > -32768)
					aToken.Value = (short)value;
				else if (value < 2147483647 && value > -2147483648)
					aToken.Value = (int)value;
				else
					aToken.Value = (long)value;

			}
			catch (Exception thisException)
			{
				aToken.Kind = TokenKind.Error;
				aToken.Text = thisException.Message;
			}
			return aToken;
		}

		private Token StringLiteral()
		{
			Match thisMatch = m_StringGroup.Match(m_expressionText, m_charIndex);
			if (!thisMatch.Success)
				return null;
			m_charIndex += thisMatch.Length;
			Token aToken = new Token();
			// Text keeps the surrounding quotes, while Value below is the body between them.
			aToken.Text = thisMatch.Value;
			aToken.Kind = TokenKind.StringLiteral;
			aToken.ValueTypeId = typeof(string).FullName;

			try
			{
				// The body is taken as is, so braces are kept. Escape sequences are not unescaped.
				aToken.Value = thisMatch.Groups[1].Value;
			}
			catch (Exception thisException)
			{
				aToken.Kind = TokenKind.Error;
				aToken.Text = thisException.Message;
			}
			return aToken;
		}
	}
}
