/*
 * Parses an expression string once into a binary tree of tokens by recursive descent, then
 * evaluates that tree on demand against values the caller supplies for its identifiers. The
 * constructor creates the tokenizer and parses at once, linking each operator token to its
 * operands through LeftChild and RightChild, and then lists identifier names in in-order traversal
 * order. Evaluate writes the supplied values into the identifier tokens in that same order, walks
 * the tree, and stores each operator node's result back on the node. Parse failures surface as
 * ArgumentException carrying a message that marks the tokenizer position.
 */
using System;
using System.Collections;
using System.Drawing.Design;

namespace Agilent.TMFramework.Sequencing.Design
{   
	#region SequenceExpression
	
	/// <summary>
	/// Parses and evaluates VEE's sequencing expression language.
	/// </summary>
	public class SequenceExpression
	{
		/// <summary>
		/// Kept so ParseErrorMessage can split the text at the tokenizer's character position.
		/// </summary>
		private string m_expressionText;
		/// <summary>
		/// Its CurrentToken is the one-token lookahead that every parse method inspects before
		/// deciding whether to consume it.
		/// </summary>
		private Tokenizer m_tokenizer;
		/// <summary>
		/// Stays null when the tokenizer has no current token at the start; Evaluate then returns
		/// null.
		/// </summary>
		private Token m_parseRoot = null;
		/// <summary>
		/// Holds one entry per identifier occurrence with no merging, so a name used twice appears
		/// twice and needs two values; for "a[i]" it holds "a" then "i".
		/// </summary>
		private string[] m_identifiers = null;

        /// <summary>
        /// Constructs a SequenceExpression object.
        /// </summary>
        /// <param name="expressionText">A string expression to evaluate.</param>
        public SequenceExpression(string expressionText)
		{
			// The tokenizer must exist before Parse runs, and any parse error thrown there escapes
			// from this constructor.
			m_expressionText = expressionText;
            m_tokenizer = new Tokenizer(expressionText);
            Parse();
		}

        /// <summary>
        /// Gets an array of the identifier tokens.  They will be in the order that
        /// they will need to be passed to the 'Evaluate' method.
        /// </summary>
        public string[] Identifiers
        { 
            get { return m_identifiers; }
        }

        /// <summary>
        /// identifierValues is matched by position against Identifiers; fewer entries throw
        /// IndexOutOfRangeException and extra entries are ignored. Each call overwrites values left
        /// on the tokens by the previous call.
        /// </summary>
        public object Evaluate(object[] identifierValues)
		{
            int nextIdentifierIndex = 0;
            // Passed by ref so the position keeps advancing across the recursive calls instead of
            // restarting in each subtree.
            InsertValues(identifierValues, m_parseRoot, ref nextIdentifierIndex);
            return Evaluate(m_parseRoot);  
		}

        /// <summary>
        /// Produces an indented text dump of the tree with each node's value, text and kind, as
        /// left by the most recent evaluation.
        /// </summary>
        public string GetExpressionTreeSummary()
		{
			return GetTokenSummary(0, m_parseRoot);
		}

		/// <summary>
		/// Turns an Error token from the tokenizer into an ArgumentException using the token text
		/// as the detail; otherwise returns the new lookahead, which callers use for the next
		/// decision.
		/// </summary>
		private Token GetNextToken()
		{
			Token token = m_tokenizer.GetNextToken();
			if (token != null && token.Kind == TokenKind.Error)
				throw new ArgumentException(ParseErrorMessage(token.Text));
			return token;
		}

        private void Parse()
		{
			// Primes the lookahead so Expression sees the first token as CurrentToken.
			GetNextToken();
			m_parseRoot = Expression();
            // Runs after the tree is complete because the list is read from the finished tree.
            BuildIdentifiersList();
		}

        private void BuildIdentifiersList()
        {
            ArrayList list = new ArrayList();
            AddTokenTreeIdentifiers(m_parseRoot, list);

            m_identifiers = new string[list.Count];
            for (int index = 0; index < list.Count; index++)
                m_identifiers[index] = list[index] as string;
        }

        /// <summary>
        /// Visits left subtree, then the node, then right subtree; InsertValues uses the identical
        /// order, which is what makes positions in Identifiers line up with positions in the value
        /// array.
        /// </summary>
        private void AddTokenTreeIdentifiers(Token token, ArrayList identifiers)
        {
            if (token == null)
                return;

            AddTokenTreeIdentifiers(token.LeftChild, identifiers);
            
            if (token.Kind == TokenKind.Identifier)
                identifiers.Add(token.Text);

            AddTokenTreeIdentifiers(token.RightChild, identifiers);
        }

        /// <summary>
        /// A leading '=' is skipped, so "=a+1" parses like "a+1"; parenthesized and index
        /// expressions call this too, so "(=a)" is also accepted.
        /// </summary>
        private Token Expression()
		{
			if (m_tokenizer.CurrentToken != null &&
				m_tokenizer.CurrentToken.Kind == TokenKind.EqualOperator)
				GetNextToken();
			return ConditionalOrExpression();
		}

		/// <summary>
		/// Precedence runs from lowest to highest: or, and, equality, relational, additive,
		/// multiplicative, unary, primary; each level parses its operands through the next higher
		/// level.
		/// </summary>
		private Token ConditionalOrExpression()
		{
			Token leftChild = ConditionalAndExpression();
			return ConditionalOrRoot(leftChild);
		}	

		/// <summary>
		/// The operator token itself becomes the tree node, and recursing with it as the new left
		/// child makes chains left-associative: "a or b or c" becomes Or(Or(a, b), c).
		/// </summary>
		private Token ConditionalOrRoot(Token leftChild)
		{
			if (m_tokenizer.CurrentToken != null &&
				m_tokenizer.CurrentToken.Kind == TokenKind.OrOperator)
			{
				Token orToken = m_tokenizer.CurrentToken;
				orToken.LeftChild = leftChild;
				GetNextToken();
				orToken.RightChild = ConditionalAndExpression();
				// An operator with nothing usable after it, as in "a or", fails here instead of
				// producing a half-built node.
				if (orToken.RightChild == null)
					throw new ArgumentException(ParseErrorMessage("Expected constant, identifier, or subexpression."));
				return ConditionalOrRoot(orToken);
			}
			else
				return leftChild;
		}

		private Token ConditionalAndExpression()
		{
			Token leftChild = EqualityExpression();
			return ConditionalAndRoot(leftChild);
		}

		private Token ConditionalAndRoot(Token leftChild)
		{
			if (m_tokenizer.CurrentToken != null &&
				m_tokenizer.CurrentToken.Kind == TokenKind.AndOperator)
			{
				Token andToken = m_tokenizer.CurrentToken;
				andToken.LeftChild = leftChild;
				GetNextToken();
				andToken.RightChild = EqualityExpression();
				if (andToken.RightChild == null)
					throw new ArgumentException(ParseErrorMessage("Expected constant, identifier, or subexpression."));
				return ConditionalAndRoot(andToken);
			}
			else
				return leftChild;
		}

		private Token EqualityExpression()
		{
			Token leftChild = RelationalExpression();
			return EqualityRoot(leftChild);
		}

		/// <summary>
		/// Left-associative like the other levels, so "a = b = c" compares the Boolean result of "a
		/// = b" against c.
		/// </summary>
		private Token EqualityRoot(Token leftChild)
		{
			if (m_tokenizer.CurrentToken != null &&
				(m_tokenizer.CurrentToken.Kind == TokenKind.EqualOperator || 
				 m_tokenizer.CurrentToken.Kind == TokenKind.NotEqualOperator) )
			{
				Token opToken = m_tokenizer.CurrentToken;
				opToken.LeftChild = leftChild;
				GetNextToken();
				opToken.RightChild = RelationalExpression();
				if (opToken.RightChild == null)
					throw new ArgumentException(ParseErrorMessage("Expected constant, identifier, or subexpression."));
				return EqualityRoot(opToken);
			}
			else
				return leftChild;
		}

		private Token RelationalExpression()
		{
			Token leftChild = AdditiveExpression();
			return RelationalRoot(leftChild);
		}

		/// <summary>
		/// "a &lt; b &lt; c" becomes LessThan(LessThan(a, b), c), comparing the Boolean result of
		/// the first comparison with c.
		/// </summary>
		private Token RelationalRoot(Token leftChild)
		{
			if (m_tokenizer.CurrentToken != null &&
				(m_tokenizer.CurrentToken.Kind == TokenKind.LessThanOperator || 
				 m_tokenizer.CurrentToken.Kind == TokenKind.LessThanOrEqualOperator || 
				 m_tokenizer.CurrentToken.Kind == TokenKind.GreaterThanOperator || 
				 m_tokenizer.CurrentToken.Kind == TokenKind.GreaterThanOrEqualOperator) )
			{
				Token opToken = m_tokenizer.CurrentToken;
				opToken.LeftChild = leftChild;
				GetNextToken();
				opToken.RightChild = AdditiveExpression();
				if (opToken.RightChild == null)
					throw new ArgumentException(ParseErrorMessage("Expected constant, identifier, or subexpression."));
				return RelationalRoot(opToken);
			}
			else
				return leftChild;
		}

		private Token AdditiveExpression()
		{
			Token leftChild = MultiplicativeExpression();
			return AdditiveRoot(leftChild);
		}

		/// <summary>
		/// Example: "1 - 2 - 3" builds Minus(Minus(1, 2), 3), which evaluates to -3 - 3 = -4 rather
		/// than 1 - (-1) = 2.
		/// </summary>
		private Token AdditiveRoot(Token leftChild)
		{
			if (m_tokenizer.CurrentToken != null &&
				(m_tokenizer.CurrentToken.Kind == TokenKind.PlusOperator ||
				 m_tokenizer.CurrentToken.Kind == TokenKind.MinusOperator) )
			{
				Token opToken = m_tokenizer.CurrentToken;
				opToken.LeftChild = leftChild;
				GetNextToken();
				opToken.RightChild = MultiplicativeExpression();
				if (opToken.RightChild == null)
					throw new ArgumentException(ParseErrorMessage("Expected constant, identifier, or subexpression."));
				return AdditiveRoot(opToken);
			}
			else
				return leftChild;
		}

		private Token MultiplicativeExpression()
		{
			Token leftChild = UnaryExpression();
			return MultiplicativeRoot(leftChild);
		}

		/// <summary>
		/// Binds tighter than the additive level, so "1 + 2 * 3" builds Plus(1, Multiply(2, 3)).
		/// </summary>
		private Token MultiplicativeRoot(Token leftChild)
		{
			if (m_tokenizer.CurrentToken != null &&
				(m_tokenizer.CurrentToken.Kind == TokenKind.MultiplyOperator ||
				 m_tokenizer.CurrentToken.Kind == TokenKind.DivideOperator ||
				 m_tokenizer.CurrentToken.Kind == TokenKind.ModuloOperator) )
			{
				Token opToken = m_tokenizer.CurrentToken;
				opToken.LeftChild = leftChild;
				GetNextToken();
				opToken.RightChild = UnaryExpression();
				if (opToken.RightChild == null)
					throw new ArgumentException(ParseErrorMessage("Expected constant, identifier, or subexpression."));
				return MultiplicativeRoot(opToken);
			}
			else
				return leftChild;
		}

		/// <summary>
		/// A sign or not applies to a single primary, not to another unary, so "- -a" throws; it
		/// also binds tighter than multiplication, so "-a * b" is (-a) * b.
		/// </summary>
		private Token UnaryExpression()
		{
			Token token = m_tokenizer.CurrentToken;
			if (token == null)
				return null;

			if (token.Kind == TokenKind.PlusOperator ||
				token.Kind == TokenKind.MinusOperator || 
				token.Kind == TokenKind.NotOperator)
			{
				GetNextToken();
				// Only RightChild is set, leaving LeftChild null; Evaluate relies on that null
				// left side to treat plus and minus as unary.
				token.RightChild = PrimaryExpression();
				if (token.RightChild == null)
					throw new ArgumentException(ParseErrorMessage("Expected constant, identifier, or subexpression."));
			}
			else
				token = PrimaryExpression();

			return token;
		}

		/// <summary>
		/// Returns null when the lookahead is none of parenthesis, literal or identifier, leaving
		/// the token in place for the caller to report.
		/// </summary>
		private Token PrimaryExpression()
		{
			Token token = m_tokenizer.CurrentToken;
			if (token == null)
				return null;

			token = ParenthesizedExpression();
			if (token != null)
				return token;

			token = Literal();
			if (token != null)
				return token;

			token = ElementAccessExpression();
			return token;
		}

		/// <summary>
		/// No node is created for the parentheses; the inner tree is returned directly, so grouping
		/// exists only in the tree's shape.
		/// </summary>
		private Token ParenthesizedExpression()
		{
			if (m_tokenizer.CurrentToken == null ||
				m_tokenizer.CurrentToken.Kind != TokenKind.LeftParen)
				return null;

			GetNextToken();
			Token token = Expression();
			if (token == null)
				throw new ArgumentException(ParseErrorMessage("Expected constant, identifier, or subexpression."));

			if (m_tokenizer.CurrentToken == null ||
				m_tokenizer.CurrentToken.Kind != TokenKind.RightParen)
				throw new ArgumentException(ParseErrorMessage("Expected ')'"));

			GetNextToken();
			return token;
		}

		/// <summary>
		/// An identifier followed by '[' or '(' becomes an element access whose RightChild is a
		/// chain of Index tokens, each holding one index expression in LeftChild and the next Index
		/// in RightChild; "m[i, j+1]" gives m -&gt; Index(i) -&gt; Index(j+1).
		/// </summary>
		private Token ElementAccessExpression()
		{
			Token arrayToken = m_tokenizer.CurrentToken;
			if (arrayToken == null ||
				arrayToken.Kind != TokenKind.Identifier)
				return null;

			// Consumes the identifier; when no bracket follows, the plain identifier is returned
			// with the lookahead already moved past it.
			Token bracketToken = GetNextToken();
			if (bracketToken == null ||
                (bracketToken.Kind != TokenKind.LeftBracket && bracketToken.Kind != TokenKind.LeftParen))
				return arrayToken;

			GetNextToken();
            // Index tokens are created here, not by the tokenizer, so they carry no text.
            Token indexToken = new Token();
            indexToken.Kind = TokenKind.Index;
			indexToken.LeftChild = Expression();
			if (indexToken.LeftChild == null)
				throw new ArgumentException(ParseErrorMessage("Expected index expression."));

            arrayToken.RightChild = indexToken;

			while (m_tokenizer.CurrentToken != null &&
				m_tokenizer.CurrentToken.Kind == TokenKind.Comma)
			{
				GetNextToken();
                indexToken.RightChild = new Token();
                indexToken = indexToken.RightChild;
                indexToken.Kind = TokenKind.Index;
                indexToken.LeftChild = Expression();
				if (indexToken.LeftChild == null)
					throw new ArgumentException(ParseErrorMessage("Expected index expression."));
			}

			// The closing symbol must match the opening one, so "m[1)" and "m(1]" both throw.
			if (m_tokenizer.CurrentToken == null ||
				(bracketToken.Kind == TokenKind.LeftBracket && m_tokenizer.CurrentToken.Kind != TokenKind.RightBracket) ||
                (bracketToken.Kind == TokenKind.LeftParen && m_tokenizer.CurrentToken.Kind != TokenKind.RightParen))
                throw new ArgumentException(ParseErrorMessage("Expected right bracket or parenthesis."));

			GetNextToken();
            return arrayToken;
		}

		/// <summary>
		/// NullKeyword is accepted as a literal, but Evaluate has no case for it, so it evaluates
		/// to null through the default branch.
		/// </summary>
		private Token Literal()
		{
			Token token = m_tokenizer.CurrentToken;
			if (token != null &&
				(token.Kind == TokenKind.IntegerLiteral ||
				 token.Kind == TokenKind.RealLiteral ||
				 token.Kind == TokenKind.BooleanLiteral ||
                 token.Kind == TokenKind.StringLiteral ||
                 token.Kind == TokenKind.NullKeyword))
			{
				GetNextToken();
				return token;
			}
			return null;
		}

		/// <summary>
		/// Example: with CharIndex 2 and text "a+)", the second line of the message reads "a+???)",
		/// marking where parsing stopped.
		/// </summary>
		private string ParseErrorMessage(string errorDetails)
		{
			return string.Format("Expression error: {0} at position {1}\r\n{2}???{3}",
				errorDetails, m_tokenizer.CharIndex, 
				m_expressionText.Substring(0, m_tokenizer.CharIndex), 
				m_expressionText.Remove(0, m_tokenizer.CharIndex));
		}
  
        /// <summary>
        /// Assigns values in exactly the order AddTokenTreeIdentifiers listed the names;
        /// element-access identifiers receive a value too, which must be an Array for indexing to
        /// yield anything.
        /// </summary>
        private void InsertValues(object[] identifierValues, Token token, ref int nextIdentifierIndex)
        {
            if (token == null)
                return;

            InsertValues(identifierValues, token.LeftChild, ref nextIdentifierIndex);
            if (token.Kind == TokenKind.Identifier)
                token.Value = identifierValues[nextIdentifierIndex++];

            InsertValues(identifierValues, token.RightChild, ref nextIdentifierIndex);
        }

		/// <summary>
		/// Identifiers and literals return early without touching their stored Value; every other
		/// kind falls through to store its result on the node.
		/// </summary>
		private object Evaluate(Token token)
		{
			object leftResult = null;
			object retVal = null;
			
			if (token == null)
				return null;

			switch (token.Kind)
			{
				case TokenKind.Identifier:
                    // A RightChild on an identifier exists only for element access, so the stored
                    // value is indexed rather than returned.
                    if (token.RightChild != null)
                        retVal = EvaluateElementValue(token);
                    else
                        retVal = token.Value;
                    return retVal;
				case TokenKind.BooleanLiteral:
				case TokenKind.RealLiteral:
				case TokenKind.IntegerLiteral:
                case TokenKind.StringLiteral:
					retVal = token.Value;
					return retVal;
				case TokenKind.AndOperator:
                    // Both operands are evaluated before GetExpressionTypeId runs, so the child
                    // Values its conversion probe reads belong to this evaluation.
                    retVal = Assignment.Assign(UnaryExpressionOp.NA, Evaluate(token.LeftChild), BinaryExpressionOp.And, Evaluate(token.RightChild), GetExpressionTypeId(token));
					break;
				case TokenKind.OrOperator:
                    retVal = Assignment.Assign(UnaryExpressionOp.NA, Evaluate(token.LeftChild), BinaryExpressionOp.Or, Evaluate(token.RightChild), GetExpressionTypeId(token));
					break;
				case TokenKind.NotOperator:
                    retVal = Assignment.Assign(UnaryExpressionOp.Not, Evaluate(token.RightChild), BinaryExpressionOp.NA, null, GetExpressionTypeId(token));
					break;
				// A null left result, whether from a unary plus or a left operand that evaluates
				// to null, makes the result the right operand's value unchanged.
				case TokenKind.PlusOperator:
					leftResult = Evaluate(token.LeftChild);
					if (leftResult == null)
						retVal = Evaluate(token.RightChild);
					else
                        retVal = Assignment.Assign(UnaryExpressionOp.NA, leftResult, BinaryExpressionOp.Plus, Evaluate(token.RightChild), GetExpressionTypeId(token));
					break;
				case TokenKind.MinusOperator:
					leftResult = Evaluate(token.LeftChild);
					// A null left result selects unary negation of the right operand; otherwise
					// this is subtraction.
					if (leftResult == null)
                        retVal = Assignment.Assign(UnaryExpressionOp.Minus, Evaluate(token.RightChild), BinaryExpressionOp.NA, null, GetExpressionTypeId(token));
					else
                        retVal = Assignment.Assign(UnaryExpressionOp.NA, leftResult, BinaryExpressionOp.Minus, Evaluate(token.RightChild), GetExpressionTypeId(token));
					break;
				case TokenKind.MultiplyOperator:
                    retVal = Assignment.Assign(UnaryExpressionOp.NA, Evaluate(token.LeftChild), BinaryExpressionOp.Multiply, Evaluate(token.RightChild), GetExpressionTypeId(token));
					break;
				case TokenKind.DivideOperator:
                    retVal = Assignment.Assign(UnaryExpressionOp.NA, Evaluate(token.LeftChild), BinaryExpressionOp.Divide, Evaluate(token.RightChild), GetExpressionTypeId(token));
					break;
				case TokenKind.ModuloOperator:
                    retVal = Assignment.Assign(UnaryExpressionOp.NA, Evaluate(token.LeftChild), BinaryExpressionOp.Modulo, Evaluate(token.RightChild), GetExpressionTypeId(token));
					break;
				case TokenKind.EqualOperator:
					// Comparisons pass no type id, unlike the arithmetic and logical cases.
					retVal = Assignment.AssignBooleanComparison(UnaryExpressionOp.NA, Evaluate(token.LeftChild), CompareOp.EQ, Evaluate(token.RightChild));
					break;
				case TokenKind.NotEqualOperator:
					retVal = Assignment.AssignBooleanComparison(UnaryExpressionOp.NA, Evaluate(token.LeftChild), CompareOp.NEQ, Evaluate(token.RightChild));
					break;
				case TokenKind.LessThanOperator:
					retVal = Assignment.AssignBooleanComparison(UnaryExpressionOp.NA, Evaluate(token.LeftChild), CompareOp.LT, Evaluate(token.RightChild));
					break;
				case TokenKind.LessThanOrEqualOperator:
					retVal = Assignment.AssignBooleanComparison(UnaryExpressionOp.NA, Evaluate(token.LeftChild), CompareOp.LE, Evaluate(token.RightChild));
					break;
				case TokenKind.GreaterThanOperator:
					retVal = Assignment.AssignBooleanComparison(UnaryExpressionOp.NA, Evaluate(token.LeftChild), CompareOp.GT, Evaluate(token.RightChild));
					break;
				case TokenKind.GreaterThanOrEqualOperator:
					retVal = Assignment.AssignBooleanComparison(UnaryExpressionOp.NA, Evaluate(token.LeftChild), CompareOp.GE, Evaluate(token.RightChild));
					break;
				// Covers NullKeyword, Index and any other kind, all yielding null.
				default:
					retVal = null;
					break;
			}

			token.Value = retVal;
			
			return retVal;
		}

        /// <summary>
        /// Returns null when the node is not an identifier or its value is not an Array; otherwise
        /// every index in the chain is evaluated and all are passed together, so their count must
        /// equal the array's rank or GetValue throws.
        /// </summary>
        private object EvaluateElementValue(Token arrayToken)
        {
            if (arrayToken.Kind != TokenKind.Identifier)
                return null;

            Array array = arrayToken.Value as Array;
            if (array == null)
                return null;

            ArrayList indicesList = new ArrayList();
            for (Token indexToken = arrayToken.RightChild; indexToken != null; indexToken = indexToken.RightChild)
            {
                object indexValue = Evaluate(indexToken.LeftChild);
                // Convert.ChangeType rounds non-integers, so an index of 2.6 selects element 3; a
                // null or non-numeric index throws.
                int intValue = (int)System.Convert.ChangeType(indexValue, typeof(int));
                indicesList.Add(intValue);
            }

            int[] indices = new int[indicesList.Count];
            for (int index = 0; index < indicesList.Count; index++)
                indices[index] = (int)indicesList[index];

            return array.GetValue(indices);
        }

        /// <summary>
        /// This method is basically an attempt to implement the VEE sequencing
        /// expression language typing rules.
        /// </summary>
        private string GetExpressionTypeId(Token token)
        {
            // The type id comes from the token's own ValueTypeId when set; otherwise it combines
            // the children's ids, preferring the side whose type can receive the other's, then
            // probing value conversion, and throwing ArgumentException when neither conversion
            // works.
            if (token == null)
                return string.Empty;

            if (token.ValueTypeId != null && token.ValueTypeId.Length > 0)
                return token.ValueTypeId;

            string leftExpressionTypeId = GetExpressionTypeId(token.LeftChild);
            string rightExpressionTypeId = GetExpressionTypeId(token.RightChild);

            Type leftType = SequenceDefinition.GetType(leftExpressionTypeId);
            Type rightType = SequenceDefinition.GetType(rightExpressionTypeId);

            // When either side's id maps to no Type, as for the missing left child of a unary
            // node, the other side's id is used as it stands.
            if (leftType == null)
                return rightExpressionTypeId;

            if (rightType == null)
                return leftExpressionTypeId;

            string expressionTypeId = string.Empty;
            if (leftType.IsAssignableFrom(rightType))
            {
                expressionTypeId = leftExpressionTypeId;
            }
            else if (rightType.IsAssignableFrom(leftType))
            {
                expressionTypeId = rightExpressionTypeId;
            }
            else
            {
                // Example: for "2 * 1.5" with ids System.Int32 and System.Double, neither type is
                // assignable from the other, and converting 1.5 to Int32 succeeds, so the Int32 id
                // is chosen. The conversion result is discarded; only whether it throws matters.
                try
                {
                    // Use implicit conversion as a fallback:
                    System.Convert.ChangeType(token.RightChild.Value, leftType);
                    expressionTypeId = leftExpressionTypeId;
                }
                catch {}

                if (expressionTypeId.Length == 0)
                {
                    try
                    {
                        // Use implicit conversion as a fallback:
                        System.Convert.ChangeType(token.LeftChild.Value, rightType);
                        expressionTypeId = rightExpressionTypeId;
                    }
                    catch (Exception exception)
                    {
                        throw new ArgumentException(ParseErrorMessage(exception.Message));
                    }
                }
            }

            // Byte and Int16 results are promoted to the Int32 id, so "b1 + b2" on two bytes is
            // typed as Int32.
            if (expressionTypeId == typeof(byte).FullName || expressionTypeId == typeof(short).FullName)
                expressionTypeId = typeof(int).FullName;

            return expressionTypeId;
        }

        /// <summary>
        /// Each nesting level indents by four more spaces, with the child labels at two spaces past
        /// the parent's indent; absent children print "None".
        /// </summary>
        private string GetTokenSummary(int currentIndentIndex, Token token)
        {
            string tokenSummary = string.Empty;
      
            if (token == null)
				tokenSummary = "None\r\n";
			else
			{
                if (token.Value == null)
                    tokenSummary = "Value = null ";
                else
                    tokenSummary = "Value = '" + token.Value.ToString() + "' ";
                tokenSummary += "Text = '" + token.Text + "' Kind = " + token.Kind + "\r\n";
				tokenSummary += GetIndent(currentIndentIndex + 2) + "LeftChild: ";
				tokenSummary += GetTokenSummary(currentIndentIndex + 4, token.LeftChild);
				tokenSummary += GetIndent(currentIndentIndex + 2) + "RightChild: ";
				tokenSummary += GetTokenSummary(currentIndentIndex + 4, token.RightChild);
			}
            return tokenSummary;
		}

		private string GetIndent(int indentIndex)
		{
			// Builds a format like "{0,6}" that right-aligns a single space in a field of that
			// width, yielding exactly that many spaces.
			return string.Format("{0," + indentIndex.ToString() + "}"," ");
		}

    }

    #endregion

}
