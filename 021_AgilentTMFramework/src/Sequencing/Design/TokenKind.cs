using System;
using System.Xml.Serialization;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary> 
	/// The different types of tokens.  
	/// </summary>
	internal enum TokenKind
	{
		/// An error was encountered while tokenizing an input stream
		Error,
		/// An identifier was encountered while tokenizing an input stream
		Identifier,
		/// An index operator was encountered while tokenizing an input stream
		Index,

        /// A null literal was encountered while tokenizing an input stream
        NullKeyword,
		/// A boolean literal was encountered while tokenizing an input stream
		BooleanLiteral,
		/// A real literal was encountered while tokenizing an input stream
		RealLiteral,
		/// A integer literal was encountered while tokenizing an input stream
		IntegerLiteral,
		/// A string literal was encountered while tokenizing an input stream
		StringLiteral,

		/// The addition operator was encountered while tokenizing an input stream
		PlusOperator,
		/// The subtraction operator was encountered while tokenizing an input stream
		MinusOperator,
		/// The multiplication operator was encountered while tokenizing an input stream
		MultiplyOperator,
		/// The division operator was encountered while tokenizing an input stream
		DivideOperator,
		/// The modulo operator was encountered while tokenizing an input stream
		ModuloOperator,

		/// The equal operator was encountered while tokenizing an input stream
		EqualOperator,
		/// The not-equal operator was encountered while tokenizing an input stream
		NotEqualOperator,
		/// The less-than operator was encountered while tokenizing an input stream
		LessThanOperator,
		/// The less-than or equal operator was encountered while tokenizing an input stream
		LessThanOrEqualOperator,
		/// The greater-than operator was encountered while tokenizing an input stream
		GreaterThanOperator,
		/// The greater-than or equal operator was encountered while tokenizing an input stream
		GreaterThanOrEqualOperator,
		/// The and operator was encountered while tokenizing an input stream
		AndOperator,
		/// The or operator was encountered while tokenizing an input stream
		OrOperator,
		/// The not operator was encountered while tokenizing an input stream
		NotOperator,

		/// <summary>	The parenthesis operator was encountered while tokenizing an input stream. </summary>
		LeftParen,
		/// <summary>	The parenthesis operator was encountered while tokenizing an input stream. </summary>
		RightParen,
		/// <summary>	The bracket operator was encountered while tokenizing an input stream. </summary>
		LeftBracket,
		/// <summary>	The bracket operator was encountered while tokenizing an input stream. </summary>
		RightBracket,
		/// <summary>	The comma operator was encountered while tokenizing an input stream. </summary>
		Comma,

		/// <summary>
		/// None is the last member and lies outside the error and operator groups. Inserting
		/// members before it changes the numeric value of every later member, which matters
		/// wherever these values are stored or compared numerically.
		/// </summary>
		None
	}
}
