using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.XPath;

public partial class XMLDocParser
{
	/// <summary>
	/// The summary of a member from the XML documentation file beside its assembly (the code base
	/// with the extension .xml), whitespace collapsed; null when there is no file or no entry.
	/// Files are loaded once and kept.
	/// </summary>
	public string Query(string xmlFileCodeBase, MemberInfo memberInfo)
	{
		string xmlFile = Path.ChangeExtension(new Uri(xmlFileCodeBase).LocalPath, ".xml");
		XPathNavigator navigator = m_XPathNavigators[xmlFile] as XPathNavigator;
		if (navigator == null)
		{
			if (!File.Exists(xmlFile))
				return null;
			XPathDocument document = new XPathDocument(xmlFile);
			navigator = document.CreateNavigator();
			m_XPathDocuments[xmlFile] = document;
			m_XPathNavigators[xmlFile] = navigator;
		}

		XPathNavigator summary = navigator.SelectSingleNode("/doc/members/member[@name='" + MemberId(memberInfo) + "']/summary");
		if (summary == null)
			return null;
		return String.Join(" ", summary.Value.Split(new char[] {' ', '\t', '\r', '\n'}, StringSplitOptions.RemoveEmptyEntries));
	}

	// The documentation id: "T:Ns.Type", "M:Ns.Type.Name(System.Int32,System.String)",
	// "M:Ns.Type.#ctor", "P:", "F:" and "E:" likewise.
	private static string MemberId(MemberInfo mi)
	{
		Type type = mi as Type;
		if (type != null)
			return "T:" + type.FullName.Replace('+', '.');

		StringBuilder sb = new StringBuilder();
		ParameterInfo[] parameters = null;
		switch (mi.MemberType)
		{
			case MemberTypes.Constructor: sb.Append("M:"); parameters = ((MethodBase)mi).GetParameters(); break;
			case MemberTypes.Method: sb.Append("M:"); parameters = ((MethodBase)mi).GetParameters(); break;
			case MemberTypes.Property: sb.Append("P:"); parameters = ((PropertyInfo)mi).GetIndexParameters(); break;
			case MemberTypes.Field: sb.Append("F:"); break;
			default: sb.Append("E:"); break;
		}
		sb.Append(mi.DeclaringType.FullName.Replace('+', '.')).Append('.');
		sb.Append(mi.MemberType == MemberTypes.Constructor ? "#ctor" : mi.Name);
		if (parameters != null && parameters.Length > 0)
		{
			sb.Append('(');
			firstParam = true;
			foreach (ParameterInfo pi in parameters)
			{
				if (!firstParam)
					sb.Append(',');
				firstParam = false;
				Type pt = pi.ParameterType;
				sb.Append(pt.IsByRef ? pt.GetElementType().FullName.Replace('+', '.') + "@" : pt.FullName.Replace('+', '.'));
			}
			sb.Append(')');
		}
		return sb.ToString();
	}
}
