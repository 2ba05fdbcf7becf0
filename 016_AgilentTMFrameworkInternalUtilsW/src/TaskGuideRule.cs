using System;
using System.Globalization;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
	/// <summary>
	/// One comma-separated piece of a link's selectWhen attribute, "name&lt;op&gt;value" with op one
	/// of = == != &lt;&gt; &lt; &lt;= &gt; &gt;=. A piece without an operator names the state item
	/// only and matches any of its values. Values that both read as numbers are compared as
	/// numbers, others as text ignoring case.
	/// </summary>
	internal class TaskGuideRule
	{
		const string c_operatorChars = "!<>=";

		string m_name;
		string m_value = String.Empty;
		ComparisonOperator m_operator = ComparisonOperator.NoOperation;

		internal TaskGuideRule(string rule)
		{
			int start = rule.IndexOfAny(c_operatorChars.ToCharArray());
			if (start < 0)
			{
				m_name = rule.Trim();
				return;
			}
			int end = start;
			while (end < rule.Length && c_operatorChars.IndexOf(rule[end]) >= 0)
			{
				end++;
			}
			m_name = rule.Substring(0, start).Trim();
			m_value = rule.Substring(end).Trim();
			switch (rule.Substring(start, end - start))
			{
				case "=": case "==": m_operator = ComparisonOperator.Equal; break;
				case "!=": case "<>": m_operator = ComparisonOperator.NotEqual; break;
				case "<": m_operator = ComparisonOperator.LessThan; break;
				case "<=": m_operator = ComparisonOperator.LessThanEqual; break;
				case ">": m_operator = ComparisonOperator.GreaterThan; break;
				case ">=": m_operator = ComparisonOperator.GreaterThanEqual; break;
				default: throw new FormatException(rule);
			}
		}

		internal string Name
		{
			get { return m_name; }
		}

		internal bool Matches(object value)
		{
			if (m_operator == ComparisonOperator.NoOperation)
			{
				return true;
			}
			string text = Convert.ToString(value, CultureInfo.InvariantCulture);
			if (text == null)
			{
				text = String.Empty;
			}
			double left, right;
			int comparison;
			if (Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out left) &&
				Double.TryParse(m_value, NumberStyles.Float, CultureInfo.InvariantCulture, out right))
			{
				comparison = left.CompareTo(right);
			}
			else
			{
				comparison = String.Compare(text, m_value, true, CultureInfo.InvariantCulture);
			}
			switch (m_operator)
			{
				case ComparisonOperator.NotEqual: return comparison != 0;
				case ComparisonOperator.LessThan: return comparison < 0;
				case ComparisonOperator.LessThanEqual: return comparison <= 0;
				case ComparisonOperator.GreaterThanEqual: return comparison >= 0;
				case ComparisonOperator.GreaterThan: return comparison > 0;
				default: return comparison == 0;
			}
		}
	}
}
