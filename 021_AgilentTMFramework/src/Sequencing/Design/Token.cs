/*
 * Holds one lexical token produced by the tokenizer: its kind, its source text, an optional parsed
 * value with that value's type name, and parent, left-child and right-child links that let tokens
 * be arranged as a binary tree.
 */
namespace Agilent.TMFramework.Sequencing.Design
{
    internal class Token
	{
		private Token m_parent;
		private Token m_leftChild;
		private Token m_rightChild;
		private TokenKind m_kind = TokenKind.None;
		private string m_text = string.Empty;
		private object m_value = null;
		private string m_valueTypeId = null;

		internal Token()
		{
		}

		internal Token Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}

		internal Token LeftChild
		{
			get
			{
				return m_leftChild;
			}
			set
			{
				m_leftChild = value;
			}
		}

		internal Token RightChild
		{
			get
			{
				return m_rightChild;
			}
			set
			{
				m_rightChild = value;
			}
		}

		internal TokenKind Kind
		{
			get
			{
				return m_kind;
			}
			set
			{
				m_kind = value;
			}
		}

		internal string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				m_text = value;
			}
		}

		internal object Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
				// A non-null value also records its runtime type's full name, so true gives
				// System.Boolean; assigning null leaves any earlier ValueTypeId in place.
				if (m_value != null)
				{
					m_valueTypeId = m_value.GetType().FullName;
				}
			}
		}

		internal string ValueTypeId
		{
			get
			{
				return m_valueTypeId;
			}
			set
			{
				m_valueTypeId = value;
			}
		}
	}
}
