/*
 * Remotable parser, with a lease that never expires, that keeps two Hashtable caches, one of XPath
 * documents and one of navigators. Query takes a GCHandle pointer to a MemberInfo and forwards the
 * member to the MemberInfo overload.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Collections;
using System.Reflection;

public partial class XMLDocParser : MarshalByRefObject
{
	private Hashtable m_XPathDocuments;
	private Hashtable m_XPathNavigators;

	public XMLDocParser()
	{
		if (m_XPathDocuments == null)
		{
			m_XPathDocuments = new Hashtable();
		}
		if (m_XPathNavigators == null)
		{
			m_XPathNavigators = new Hashtable();
		}
	}
	
	public override object InitializeLifetimeService()
	{
		return null;
	}

	public string Query(string xmlFileCodeBase, IntPtr pMemberInfo)
	{
		// The pointer must be a live, nonzero GCHandle whose target is a MemberInfo; the handle is
		// not freed here.
		System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) pMemberInfo;
		MemberInfo memberInfo = (MemberInfo) gcHandle.Target;

		return Query(xmlFileCodeBase, memberInfo);
	}
	
	private static bool firstParam = true;
}
