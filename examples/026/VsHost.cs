// Stand-in for the Visual Studio host (not a part of this project): a plain DTE whose only
// working members are the ones the new-driver-session wizard calls: the solution with one C#
// project, that project's references (VSProject.References.Add, Reference.CopyLocal) and the
// active document's selection (TextSelection.Insert/SmartFormat). Every other member throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;

namespace Examples
{
	public class VsHost
	{
		/// <summary>
		/// Holds one entry per reference added, in the order they were added; setting CopyLocal to
		/// true appends a suffix to the entry.
		/// </summary>
		public readonly List<string> References = new List<string>();
		/// <summary>
		/// Collects the text of every Insert call on the selection, in order.
		/// </summary>
		public readonly StringBuilder Document = new StringBuilder();
		public readonly EnvDTE.DTE Dte;

		public VsHost(string devenvPath, string projectName)
		{
			object codeModel = Make(typeof(EnvDTE.CodeModel), ("get_Language", a => "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}")); // C#
			object references = Make(typeof(VSLangProj.References), ("Add", a => {
				References.Add((string)a[0]);
				// The index is captured so that CopyLocal on the returned reference edits this
				// entry; for example, the second Add gives i = 1.
				int i = References.Count - 1;
				return Make(typeof(VSLangProj.Reference), ("set_CopyLocal", b => { References[i] += (bool)b[0] ? " (copy local)" : ""; return null; }));
			}));
			object vsProject = Make(typeof(VSLangProj.VSProject), ("get_References", a => references));
			object project = Make(typeof(EnvDTE.Project), ("get_Name", a => projectName), ("get_CodeModel", a => codeModel), ("get_Object", a => vsProject));
			// Count is 1, and enumerating yields only the one project.
			object projects = Make(typeof(EnvDTE.Projects), ("get_Count", a => 1), ("GetEnumerator", a => new object[] { project }.GetEnumerator()));
			object solution = Make(typeof(EnvDTE.Solution), ("get_Projects", a => projects));
			object selection = Make(typeof(EnvDTE.TextSelection), ("Insert", a => { Document.Append((string)a[0]); return null; }), ("SmartFormat", a => null));
			object document = Make(typeof(EnvDTE.Document), ("get_Selection", a => selection));
			Dte = (EnvDTE.DTE)Make(typeof(EnvDTE.DTE), ("get_Version", a => "17.0"), ("get_FullName", a => devenvPath),
				("get_Solution", a => solution), ("get_ActiveSolutionProjects", a => new object[] { project }), ("get_ActiveDocument", a => document));
		}

		/// <summary>
		/// Later pairs with the same name replace earlier ones in the map.
		/// </summary>
		private static object Make(Type type, params (string, Func<object[], object>)[] members)
		{
			Dictionary<string, Func<object[], object>> map = new Dictionary<string, Func<object[], object>>();
			foreach (var m in members)
				map[m.Item1] = m.Item2;
			return new Member(type, map).GetTransparentProxy();
		}

		private class Member : RealProxy
		{
			private readonly Dictionary<string, Func<object[], object>> m_map;
			public Member(Type type, Dictionary<string, Func<object[], object>> map) : base(type) { m_map = map; }
			/// <summary>
			/// Calls are matched by method name alone, so overloads share one handler, and property
			/// getters arrive as get_ names.
			/// </summary>
			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				Func<object[], object> f;
				if (!m_map.TryGetValue(call.MethodName, out f))
					return new ReturnMessage(new NotImplementedException(call.MethodName), call);
				return new ReturnMessage(f(call.Args), null, 0, call.LogicalCallContext, call);
			}
		}
	}
}
