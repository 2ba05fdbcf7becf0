/*
 * Evaluates small typed expressions at run time and builds typed arrays. Assign resolves a type id
 * through SequenceDefinition.GetType and widens Byte and Int16 to Int32. It then checks both
 * operators against that type, converts both operands and hands them to a per-type helper, which
 * applies the binary operator first and the unary operator to its result. AssignBooleanComparison
 * first makes both values one type through ConvertToSameType, then compares them with IComparable.
 * CreateArray and the element get/set helpers work on arrays, and the class declares no fields.
 */
using System;
using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.Sequencing
{
	// This class constructs typed arrays dynamically at run time.
	// It also does literal/constant assignments dynamically at run time
	// based on the expression of the assignment (for example, value1 + value2).
	public class Assignment
	{
		/// <summary>
		/// NA is accepted for every type, so an expression with no binary operator passes for any
		/// type. Int32 and Int64 accept arithmetic and bitwise operators but not Modulo, double
		/// accepts Modulo but not bitwise operators, and any unlisted or null type accepts only NA.
		/// </summary>
		public static bool IsBinaryOperatorTypeCompatible(BinaryExpressionOp binaryOperator, Type expressionType)
		{
			if (expressionType == typeof(System.Int32) || expressionType == typeof(System.Int64))
			{
				return (
					binaryOperator == BinaryExpressionOp.Minus ||
					binaryOperator == BinaryExpressionOp.Plus ||
					binaryOperator == BinaryExpressionOp.Divide ||
					binaryOperator == BinaryExpressionOp.Multiply ||
					binaryOperator == BinaryExpressionOp.And ||
					binaryOperator == BinaryExpressionOp.Or ||
					binaryOperator == BinaryExpressionOp.Xor ||
					binaryOperator == BinaryExpressionOp.NA);
			}
			else if (expressionType == typeof(double))
			{
				return (
					binaryOperator == BinaryExpressionOp.Minus ||
					binaryOperator == BinaryExpressionOp.Plus ||
					binaryOperator == BinaryExpressionOp.Divide ||
					binaryOperator == BinaryExpressionOp.Multiply ||
					binaryOperator == BinaryExpressionOp.Modulo ||
					binaryOperator == BinaryExpressionOp.NA);
			}
			else if (expressionType == typeof(System.String))
			{
				return (
					binaryOperator == BinaryExpressionOp.Plus ||
					binaryOperator == BinaryExpressionOp.NA);
			}
			else if (expressionType == typeof(System.Boolean))
			{
				return (
					binaryOperator == BinaryExpressionOp.And ||
					binaryOperator == BinaryExpressionOp.Or ||
					binaryOperator == BinaryExpressionOp.Xor ||
					binaryOperator == BinaryExpressionOp.NA);
			}
			else
			{
				return (binaryOperator == BinaryExpressionOp.NA);
			}
		}

		/// <summary>
		/// Minus is allowed for the three numeric types, Not only for Boolean, and every other
		/// type, including null, accepts only NA.
		/// </summary>
		public static bool IsUnaryOperatorTypeCompatible(UnaryExpressionOp unaryOperator, Type expressionType)
		{
			if (expressionType == typeof(System.Int32) || expressionType == typeof(System.Int64) || expressionType == typeof(double))
			{
				return unaryOperator == UnaryExpressionOp.Minus || unaryOperator == UnaryExpressionOp.NA;
			}
			else if (expressionType == typeof(System.Boolean))
			{
				return unaryOperator == UnaryExpressionOp.Not || unaryOperator == UnaryExpressionOp.NA;
			}
			else
			{
				return unaryOperator == UnaryExpressionOp.NA;
			}
		}

		public static object Assign(UnaryExpressionOp operator1, object value1, BinaryExpressionOp operator2, object value2, string assignTypeId)
		{
			System.Type assignType = SequenceDefinition.GetType(assignTypeId);
			// Widening means the result is an Int32 rather than the declared type: an Int16 id
			// with 5 Plus 3 returns Int32 8.
			if (assignType == typeof(System.Byte) || assignType == typeof(System.Int16))
			{
				assignType = typeof(System.Int32);
			}

			// These checks run before the object shortcut below, so for an object or unresolved
			// type any operator other than NA throws here.
			if (!IsBinaryOperatorTypeCompatible(operator2, assignType))
			{
				throw new ArgumentException(String.Format("Operator '{0}' is not compatible with expression type '{1}'", operator2, assignTypeId));
			}
			if (!IsUnaryOperatorTypeCompatible(operator1, assignType))
			{
				throw new ArgumentException(String.Format("Operator '{0}' is not compatible with expression type '{1}'", operator1, assignTypeId));
			}

			// If assigning to "object", just return value1.
			if ((assignType == null) || (assignType == typeof(System.Object)))
			{
				return value1;
			}

			object finalValue1 = null;
			object finalValue2 = null;
			// A failed conversion returns the original value1 unconverted instead of propagating
			// the ArgumentException raised by ConvertType.
			try
			{
				finalValue1 = ConvertType(value1, assignType);
				finalValue2 = ConvertType(value2, assignType);
			}
			catch
			{
				return value1;
			}
			// A null left operand, or a null right operand with a real operator, returns
			// finalValue1 without applying either operator, including the unary one.
			if (finalValue1 == null || (finalValue2 == null && operator2 != BinaryExpressionOp.NA))
			{
				return finalValue1;
			}

			if (assignType == typeof(double))
			{
				// The placeholder only stops the unboxing cast from failing on null; under NA the
				// helper ignores value2, so Minus on 2.5 gives -2.5.
				if ((finalValue2 == null) && (operator2 == BinaryExpressionOp.NA))
				{
					finalValue2 = 0.0;
				}
				return AssignDouble(operator1, (double)finalValue1, operator2, (double)finalValue2);
			}
			else if (assignType == typeof(System.Int64))
			{
				if ((finalValue2 == null) && (operator2 == BinaryExpressionOp.NA))
				{
					finalValue2 = (Int64)0;
				}
				return AssignInt64(operator1, (Int64)finalValue1, operator2, (Int64)finalValue2);
			}
			else if (assignType == typeof(System.Int32))
			{
				if ((finalValue2 == null) && (operator2 == BinaryExpressionOp.NA))
				{
					finalValue2 = (Int32)0;
				}
				return AssignInt32(operator1, (Int32)finalValue1, operator2, (Int32)finalValue2);
			}
			else if (assignType == typeof(System.String))
			{
				// The unary operator is not passed for strings; the compatibility check has
				// already limited it to NA.
				return AssignString(finalValue1 as string, operator2, finalValue2 as string);
			}
			else if (assignType == typeof(System.Boolean))
			{
				if ((finalValue2 == null) && (operator2 == BinaryExpressionOp.NA))
				{
					// The placeholder is ignored under NA, so Not on false still gives true.
					finalValue2 = true;
				}
				return AssignBoolean(operator1, (bool)finalValue1, operator2, (bool)finalValue2);
			}
			else
			{
				// Types that pass the checks with NA only, such as DateTime, get the original
				// value1 back, not the converted value.
				return value1;
			}
		}

		/// <summary>
		/// Any operator not handled in the switch, such as NA or Modulo, leaves value1 unchanged.
		/// The unary step then runs on the binary result: 6 And 3 gives 2, and Not then gives ~2 =
		/// -3.
		/// </summary>
		public static Int64 AssignInt64(UnaryExpressionOp operator1, Int64 value1, BinaryExpressionOp operator2, Int64 value2)
		{
			Int64 assignValue = value1;

			switch (operator2)
			{
				case BinaryExpressionOp.Plus:
					assignValue = (value1 + value2);
					break;
				case BinaryExpressionOp.Minus:
					assignValue = (value1 - value2);
					break;
				case BinaryExpressionOp.Multiply:
					assignValue = (value1 * value2);
					break;
				case BinaryExpressionOp.Divide:
					// Integer division truncates toward zero, so -7 / 2 is -3. A zero divisor
					// throws DivideByZeroException, which Assign does not catch.
					assignValue = (value1 / value2);
					break;
				case BinaryExpressionOp.And:
					assignValue = (value1 & value2);
					break;
				case BinaryExpressionOp.Or:
					assignValue = (value1 | value2);
					break;
				case BinaryExpressionOp.Xor:
					assignValue = (value1 ^ value2);
					break;
			}

			switch (operator1)
			{
				case UnaryExpressionOp.Minus:
					assignValue = -assignValue;
					break;
				case UnaryExpressionOp.Not:
					assignValue = ~assignValue;
					break;
			}

			return assignValue;
		}

		/// <summary>
		/// Works the same way as AssignInt64 on 32-bit values. Not is a bitwise complement, so Not
		/// with NA on 0 gives -1, though Assign rejects Not for integers before reaching here.
		/// </summary>
		public static Int32 AssignInt32(UnaryExpressionOp operator1, Int32 value1, BinaryExpressionOp operator2, Int32 value2)
		{
			Int32 assignValue = value1;

			switch (operator2)
			{
				case BinaryExpressionOp.Plus:
					assignValue = (value1 + value2);
					break;
				case BinaryExpressionOp.Minus:
					assignValue = (value1 - value2);
					break;
				case BinaryExpressionOp.Multiply:
					assignValue = (value1 * value2);
					break;
				case BinaryExpressionOp.Divide:
					assignValue = (value1 / value2);
					break;
				case BinaryExpressionOp.And:
					assignValue = (value1 & value2);
					break;
				case BinaryExpressionOp.Or:
					assignValue = (value1 | value2);
					break;
				case BinaryExpressionOp.Xor:
					assignValue = (value1 ^ value2);
					break;
			}

			switch (operator1)
			{
				case UnaryExpressionOp.Minus:
					assignValue = -assignValue;
					break;
				case UnaryExpressionOp.Not:
					assignValue = ~assignValue;
					break;
			}

			return assignValue;
		}

		/// <summary>
		/// A zero divisor yields infinity or NaN rather than an exception. Modulo keeps the sign of
		/// the dividend, so -7.5 Modulo 2 gives -1.5, and Not is ignored.
		/// </summary>
		public static double AssignDouble(UnaryExpressionOp operator1, double value1, BinaryExpressionOp operator2, double value2)
		{
			double assignValue = value1;

			switch (operator2)
			{
				case BinaryExpressionOp.Plus:
					assignValue = (value1 + value2);
					break;
				case BinaryExpressionOp.Minus:
					assignValue = (value1 - value2);
					break;
				case BinaryExpressionOp.Multiply:
					assignValue = (value1 * value2);
					break;
				case BinaryExpressionOp.Divide:
					assignValue = (value1 / value2);
					break;
				case BinaryExpressionOp.Modulo:
					assignValue = (value1 % value2);
					break;
			}

			switch (operator1)
			{
				case UnaryExpressionOp.Minus:
					assignValue = -assignValue;
					break;
			}

			return assignValue;
		}

		/// <summary>
		/// Only Plus concatenates, and only when both strings are non-null; otherwise value1 comes
		/// back unchanged, so "a" with null gives "a".
		/// </summary>
		public static string AssignString(string value1, BinaryExpressionOp binaryOperator, string value2)
		{
			string assignValue = value1;

			if ((value1 != null) && (value2 != null))
			{
				// Otherwise leave as is (NA operator)
				switch (binaryOperator)
				{
					case BinaryExpressionOp.Plus:
						assignValue = value1 + value2;
						break;
				}
			}

			return assignValue;
		}

		/// <summary>
		/// The non-short-circuit &amp;, | and ^ operators always evaluate both operands. Not runs
		/// after the binary step, so true Xor true gives false, and Not then gives true.
		/// </summary>
		public static bool AssignBoolean(UnaryExpressionOp operator1, bool value1, BinaryExpressionOp operator2, bool value2)
		{
			bool assignValue = value1;

			switch (operator2)
			{
				case BinaryExpressionOp.And:
					assignValue = (value1 & value2);
					break;
				case BinaryExpressionOp.Or:
					assignValue = (value1 | value2);
					break;
				case BinaryExpressionOp.Xor:
					assignValue = (value1 ^ value2);
					break;
			}

			switch (operator1)
			{
				case UnaryExpressionOp.Not:
					assignValue = !assignValue;
					break;
			}

			return assignValue;
		}

		/// <summary>
		/// A null operand returns false before the unary step, so Not cannot turn that case into
		/// true.
		/// </summary>
		public static bool AssignBooleanComparison(UnaryExpressionOp operator1, object value1, CompareOp operator2, object value2)
		{
			if (value1 == null || value2 == null)
			{
				return false;
			}

			object objValue1 = value1;
			object objValue2 = value2;
			// If neither value converts to the other's type, the ArgumentException from
			// ConvertToSameType reaches the caller. A string "5" and an Int32 5 become two Int32
			// values and compare EQ.
			ConvertToSameType(ref objValue1, ref objValue2);

			if (!(objValue1 is IComparable))
			{
				return false;
			}

			bool assignValue = false;
			IComparable typedValue1 = objValue1 as IComparable;
			IComparable typedValue2 = objValue2 as IComparable;

			switch (operator2)
			{
				case CompareOp.EQ:
					assignValue = (typedValue1.CompareTo(typedValue2) == 0);
					break;
				case CompareOp.NEQ:
					assignValue = !(typedValue1.CompareTo(typedValue2) == 0);
					break;
				case CompareOp.GE:
					assignValue = (typedValue1.CompareTo(typedValue2) >= 0);
					break;
				case CompareOp.GT:
					assignValue = (typedValue1.CompareTo(typedValue2) > 0);
					break;
				case CompareOp.LE:
					assignValue = (typedValue1.CompareTo(typedValue2) <= 0);
					break;
				case CompareOp.LT:
					assignValue = (typedValue1.CompareTo(typedValue2) < 0);
					break;
				// An unrecognised CompareOp also returns false without applying Not.
				default:
					return false;
			}


			// Not inverts the comparison result, so NEQ with Not behaves like EQ.
			switch (operator1)
			{
				case UnaryExpressionOp.Not:
					assignValue = !assignValue;
					break;
			}

			return assignValue;
		}

		// elementTypeId: identifier of the element type
		// length0: length of the array (for array rank 0), or -1
		// length1: length of the array (for array rank 1), or -1
		// length2: length of the array (for array rank 2), or -1
		public static object CreateArray(string elementTypeId, int length0, int length1, int length2)
		{
			// Rank depends on which lengths are positive, and length2 counts only when length1 >
			// 0. A length0 of 0 gives an empty array, while a negative length0 or an unknown type
			// id gives null. For example, lengths (3, 0, 5) create a one-dimensional array of
			// length 3.
			System.Type elementType = SequenceDefinition.GetType(elementTypeId);
			object newArray = null;

			if ((elementType != null) && (length0>=0))
			{
				if (length1 > 0)
				{
					if (length2 > 0)
					{
						newArray = Array.CreateInstance(elementType, length0, length1, length2);
					}
					else
					{
						newArray = Array.CreateInstance(elementType, length0, length1);
					}
				}
				else
				{
					newArray = Array.CreateInstance(elementType, length0);
				}
			}

			return newArray;
		}

		/// <summary>
		/// An index outside the array throws IndexOutOfRangeException. GetInt32Element is an
		/// instance method, unlike the other getters, so it needs an Assignment instance.
		/// </summary>
		public static Int64 GetInt64Element(Int64[] array, int index)
		{
			return array[index];
		}
		public Int32 GetInt32Element(Int32[] array, int index)
		{
			return array[index];
		}
		public static double GetDoubleElement(double[] array, int index)
		{
			return array[index];
		}
		public static string GetStringElement(string[] array, int index)
		{
			return array[index];
		}
		public static bool GetBooleanElement(bool[] array, int index)
		{
			return array[index];
		}

		/// <summary>
		/// The setters write into the caller's array in place; a bad index throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static void SetInt64Element(Int64[] array, int index, Int64 value)
		{
			array[index] = value;
		}
		public static void SetInt32Element(Int32[] array, int index, Int32 value)
		{
			array[index] = value;
		}
		public static void SetDoubleElement(double[] array, int index, double value)
		{
			array[index] = value;
		}
		public static void SetBooleanElement(bool[] array, int index, bool value)
		{
			array[index] = value;
		}
		public static void SetStringElement(string[] array, int index, string value)
		{
			array[index] = value;
		}

		public static object ConvertType(object value, string convertToTypeId)
		{
			// An unknown type id or a null value returns null instead of throwing. Failed
			// conversions still throw ArgumentException from the overload below.
			System.Type convertToType = SequenceDefinition.GetType(convertToTypeId);
			if ((convertToType == null) || (value == null))
			{
				return null;
			}

			return ConvertType(value, convertToType);
		}

		private static object ConvertType(object value, Type convertToType)
		{
			if (value == null)
			{
				return null;
			}
			// Returning a value that already has the target type avoids Convert.ChangeType, which
			// requires IConvertible. For example, "12" becomes Int32 12, while "abc" raises a
			// FormatException that is wrapped below.
			if (convertToType == value.GetType())
			{
				return value;
			}

			try
			{
				return Convert.ChangeType(value, convertToType);
			}
			catch (Exception ex)
			{
				throw new ArgumentException(SR.GetString("TypeConversionError", value.GetType().FullName, convertToType.FullName), ex);
			}
		}

		/// <summary>
		/// The right operand is converted to the left operand's type first, so the left type wins
		/// whenever that works. Int32 3 and double 2.7 give 2.7 rounded to 3 by Convert, so the two
		/// compare equal.
		/// </summary>
		private static void ConvertToSameType(ref object value1, ref object value2)
		{
			if (value1 == null || value2 == null)
			{
				return;
			}

			Type type1 = value1.GetType();
			Type type2 = value2.GetType();

			if (type1 == type2)
			{
				return;
			}

			try
			{
				object newValue2 = ConvertType(value2, type1);
				value2 = newValue2;
			}
			catch
			{
				// The reverse direction is tried only when converting value2 fails, for example a
				// double value1 with a numeric string value2 that parses.
				try
				{
					object newValue1 = ConvertType(value1, type2);
					value1 = newValue1;
				}
				catch (Exception ex)
				{
					// When both directions fail, the message names the two original types, left
					// operand's type first.
					throw new ArgumentException(SR.GetString("TypeConversionError", type1.FullName, type2.FullName), ex);
				}
			}
		}
	}
}
