/*
 * Generates, with CodeDom, a C# class that turns each event of a source type into a call to
 * Vee2NetEvent.FireEvent, and compiles it into an in-memory assembly. m_delegateTypes and
 * m_eventNames are read as parallel lists, entry i giving the delegate type and event name behind
 * one generated method. On success the assembly lands in m_compiledAssembly; any exception is
 * caught and kept in m_exception, so callers check those fields after the call.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;

internal partial class DelegateBridgeAssemblyGenerator
{
	/// <summary>
	/// Writes the delegate bridge class with CodeDom and compiles it in memory: a constructor
	/// (object managed2Vee, IntPtr idNPort, Vee2NetEvent vee2NetEvent) and, per event, a method
	/// DelegateFunc_&lt;event&gt; with the event's signature that hands its arguments to
	/// Vee2NetEvent.FireEvent. Failures are kept in GenerateException.
	/// </summary>
	public void GenerateAndCompileInMemory()
	{
		try
		{
			// The class is placed in a namespace with no name, so m_delegateBridgeClassName is
			// also its full name.
			CodeTypeDeclaration bridge = new CodeTypeDeclaration(m_delegateBridgeClassName);
			bridge.Attributes = MemberAttributes.Public;
			bridge.Members.Add(new CodeMemberField(typeof(object), "m_managed2Vee"));
			bridge.Members.Add(new CodeMemberField(typeof(IntPtr), "m_idNPort"));
			bridge.Members.Add(new CodeMemberField(typeof(Vee2NetEvent), "m_vee2NetEvent"));

			CodeConstructor ctor = new CodeConstructor();
			ctor.Attributes = MemberAttributes.Public;
			ctor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(object), "managed2Vee"));
			ctor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(IntPtr), "idNPort"));
			ctor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(Vee2NetEvent), "vee2NetEvent"));
			// Each argument is copied into the field named "m_" plus the argument, for example
			// idNPort into m_idNPort, so these names must match the fields declared above.
			foreach (string field in new string[] {"managed2Vee", "idNPort", "vee2NetEvent"})
			{
				ctor.Statements.Add(new CodeAssignStatement(
					new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "m_" + field),
					new CodeArgumentReferenceExpression(field)));
			}
			bridge.Members.Add(ctor);

			for (int i = 0; i < m_delegateTypes.Count; i++)
			{
				// The method's signature is copied from the delegate's Invoke so it can be bound
				// as that event's handler.
				MethodInfo invoke = ((Type)m_delegateTypes[i]).GetMethod("Invoke");
				CodeMemberMethod method = new CodeMemberMethod();
				method.Name = "DelegateFunc_" + (string)m_eventNames[i];
				method.Attributes = MemberAttributes.Public | MemberAttributes.Final;
				method.ReturnType = new CodeTypeReference(invoke.ReturnType);

				CodeArrayCreateExpression args = new CodeArrayCreateExpression(typeof(object));
				foreach (ParameterInfo pi in invoke.GetParameters())
				{
					// A by-ref parameter is declared with its element type plus a Ref or Out
					// direction, which makes the C# generator emit ref or out.
					Type pt = pi.ParameterType.IsByRef ? pi.ParameterType.GetElementType() : pi.ParameterType;
					CodeParameterDeclarationExpression param = new CodeParameterDeclarationExpression(pt, pi.Name);
					if (pi.ParameterType.IsByRef)
						param.Direction = pi.IsOut ? FieldDirection.Out : FieldDirection.Ref;
					method.Parameters.Add(param);
					// An out parameter is set to its default first; C# would reject both reading
					// it into the argument array and returning without assigning it.
					if (pi.IsOut)
						method.Statements.Add(new CodeAssignStatement(new CodeArgumentReferenceExpression(pi.Name), new CodeDefaultValueExpression(new CodeTypeReference(pt))));
					// Arguments go into an object array by value; nothing is copied back from the
					// array afterwards, so ref parameters keep the values they came in with.
					args.Initializers.Add(new CodeArgumentReferenceExpression(pi.Name));
				}
				method.Statements.Add(new CodeMethodInvokeExpression(
					new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "m_vee2NetEvent"), "FireEvent",
					new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "m_managed2Vee"),
					new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), "m_idNPort"),
					new CodePrimitiveExpression((string)m_eventNames[i]), args));
				// A non-void handler returns the default value of its return type; nothing
				// returned from FireEvent is used.
				if (!invoke.ReturnType.Equals(typeof(void)))
					method.Statements.Add(new CodeMethodReturnStatement(new CodeDefaultValueExpression(method.ReturnType)));
				bridge.Members.Add(method);
			}

			CodeNamespace ns = new CodeNamespace();
			ns.Types.Add(bridge);
			CodeCompileUnit unit = new CodeCompileUnit();
			unit.Namespaces.Add(ns);
			// The generated assembly takes its version from m_assemblyVersion.
			unit.AssemblyCustomAttributes.Add(new CodeAttributeDeclaration(new CodeTypeReference(typeof(AssemblyVersionAttribute)),
				new CodeAttributeArgument(new CodePrimitiveExpression(m_assemblyVersion))));

			CompilerParameters options = new CompilerParameters();
			options.GenerateInMemory = true;
			options.ReferencedAssemblies.Add("System.dll");
			// References cover System.dll, the assembly that defines Vee2NetEvent, the source
			// type's assembly, and each delegate type's assembly once.
			options.ReferencedAssemblies.Add(typeof(Vee2NetEvent).Assembly.Location);
			options.ReferencedAssemblies.Add(m_sourceTypeAssembly.Location);
			foreach (Type delegateType in m_delegateTypes)
			{
				if (!options.ReferencedAssemblies.Contains(delegateType.Assembly.Location))
					options.ReferencedAssemblies.Add(delegateType.Assembly.Location);
			}

			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromDom(options, unit);
			if (results.Errors.HasErrors)
			{
				// Only the first compiler error's text is carried into the exception.
				throw new CreateDelegateBridgeException(results.Errors[0].ToString());
			}
			m_compiledAssembly = results.CompiledAssembly;
		}
		catch (Exception e)
		{
			// A CreateDelegateBridgeException is kept as is; any other exception is wrapped, with
			// the original as its inner exception.
			m_exception = e as CreateDelegateBridgeException ?? new CreateDelegateBridgeException(e.Message, e);
		}
	}
}
