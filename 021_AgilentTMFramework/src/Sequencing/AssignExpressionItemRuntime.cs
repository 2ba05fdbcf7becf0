using System;

using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Summary description for AssignExpressionItemRuntime.
	/// </summary>
	public class AssignExpressionItemRuntime:SequenceItemRuntime
	{
		SequenceExpression      m_expressionHandler = null;
		object[]                m_identifierValues = null;
		ReferenceValueAccessor[] m_identifierAccessors = null;
		object                  m_result = null;
		string                  m_expression = String.Empty;

		public AssignExpressionItemRuntime()
		{
		}

		public object Result
		{
			get 
            {
                return m_result; 
            }

            set 
            { 
                m_result = value; 
            }
		}
        
		public string Expression
		{
			get 
            { 
                return m_expression; 
            }

			set
			{
				// An empty expression clears the handler, so UserRun skips evaluation and Result
				// keeps the value copied in from its binding.
				if (value == null || value.Length == 0)
				{
					m_expressionHandler = null;
					m_expression = String.Empty;
				}
				else
				{
                    m_expressionHandler = new SequenceExpression(value);
					m_expression = value;
				}
			}
		}

        protected override bool UserAssemble()
        {
            if (base.UserAssemble() == false)
            {
                return false;
            }

			if ( MethodBinding != null )
			{
				// Properties are pushed in at assemble and again before each run, as the base item
				// does.
				MethodBinding.CopyInPropertyValues();
			}

			//Now get the accessors for each of the identifiers in the metadata so that we can
			//quickly get the data for evaluating the expression at run time.
			if ( m_expressionHandler != null)
			{
				string[] identifiers = m_expressionHandler.Identifiers;

				if ( identifiers != null && identifiers.Length > 0 )
				{
					m_identifierValues = new object[identifiers.Length];
					m_identifierAccessors = new ReferenceValueAccessor[identifiers.Length];
					for (int index = 0;index < identifiers.Length; index++)
					{
						// Identifiers resolve relative to this item's definition, in the order the
						// expression expects its values.
						m_identifierAccessors[index] = new ReferenceValueAccessor( RuntimeRoot, Definition, identifiers[index]);
					}
				}
				else
				{
					m_identifierAccessors = null;
					// An expression without identifiers still gets an empty value array so
					// Evaluate always receives a non-null argument.
					m_identifierValues = new object[0];
				}
			}
            return true;
		}//end UserAssemble


		protected override void UserRun()
		{
			if ( MethodBinding != null )
			{
				MethodBinding.CopyInPropertyValues();
			}

			if ( m_expressionHandler != null )
			{
				if (m_identifierAccessors != null)
				{
					for (int index = 0; index < m_identifierAccessors.Length; index++)
					{
						// Values are read fresh on every run so the expression sees current data.
						m_identifierValues[index] = m_identifierAccessors[index].GetReferenceValue();
					}
				}

				m_result = m_expressionHandler.Evaluate(m_identifierValues);
			}

			if ( MethodBinding != null )
			{
				MethodBinding.CopyOutPropertyValues();
			}
		}
	}
}
