using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;
using Agilent.TMFramework.ComponentModel.Services.Utility;

namespace Agilent.TMFramework.ComponentModel.Services.Utility
{
	/// <summary>
	/// Code DOM serializer for service adapters that delegates to the component serializer
	/// and drops the generated field assignment.
	/// </summary>
	public class AdapterSerializer : CodeDomSerializer
	{
		/// <summary>
		/// Serializes the source object by using runtime information about the object.
		/// </summary>
		/// <param name="mgr">The serialization manager.</param>
		/// <param name="value">The object to serialize.</param>
		/// <returns>An expression to use to construct an instance of the object.</returns>
		public override object Serialize( IDesignerSerializationManager mgr, object value )
		{
			CodeDomSerializer codeDomSerializer = mgr.GetSerializer( typeof( Component ), 
				typeof( CodeDomSerializer ) ) as CodeDomSerializer;
		
			// A CodeTypeDeclaration is placed on the context stack for the component serializer's
			// use, and popped right after.
			object codeObject = new CodeTypeDeclaration();
            mgr.Context.Push( codeObject );
            
            CodeStatementCollection statements = 
                codeDomSerializer.Serialize( mgr, value ) as CodeStatementCollection;
            
			mgr.Context.Pop();
			
			// Clean up extraneous references to collections
			foreach(CodeStatement statement in statements)
			{
				// Only the first field assignment is removed. The break also stops iteration,
				// since the collection was just modified.
				if(statement is CodeAssignStatement)
				{
					if(((CodeAssignStatement)statement).Left is CodeFieldReferenceExpression)
					{
						// remove this things as we generate a new field inside
						// the object instantiation.
						statements.Remove(statement);
						break;
					}
				}
			}
			return statements;
		}

		/// <summary>
		/// Deserializes the provided serialized code object into an object.
		/// </summary>
		/// <param name="mgr">The serialization manager.</param>
		/// <param name="value">The serialized code object.</param>
		/// <returns>The deserialized object.</returns>
		public override object Deserialize( IDesignerSerializationManager mgr, object value )
		{
			CodeDomSerializer codeDomSerializer = mgr.GetSerializer( typeof( Component ),
				typeof( CodeDomSerializer ) ) as CodeDomSerializer;
			// Deserialization is left entirely to the component serializer.
			object result = codeDomSerializer.Deserialize(mgr, value);
			return result;
		}
	}
}
