using System;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Represents a sequencing class with an alternate interface (if required).
	/// </summary>
	/// <remarks>
	/// <para>
	/// Most of the content kinds (item and group) defined below allow you to specify both a class ID and an interface ID. The
	/// interface ID is typically used only for writing to XML, and <see cref="TypeAlternate"/>s can be used in the mechanisms
	/// provided by <see cref="SequenceEngine"/> for XML to provide alternate types to be used instead of the classes specified
	/// in the XML.
	/// </para>
	///	<para>
	/// That is, the XML content can contain something like "<c>xsi:type="TimedDelayEx"</c>", and an alternate type can be
	/// defined that will be used instead of the class specified by that string. The <see cref="ClassId"/> property of a
	/// <see cref="TypeAlternate"/> specifies what is looked for in the XML (generally this would be the <see cref="Type.FullName"/>
	/// of the class to be replaced, but any string can be used); and the <see cref="InterfaceId"/> property gives the replacement
	/// string to be used.
	/// </para>
	/// <para>
	/// Generally, you will not need to worry about the topics covered in this documentation page. We recommend you look instead
	/// at the documentation for project and content kind wizards (see <see cref="TestProjectProviderAttribute.NewProjectWizard"/>
	/// and <see cref="SequenceContentKindProviderAttribute.NewContentKindWizard"/> and the topics listed under the See Also section below).
	/// </para>
	/// </remarks>
	/// <seealso cref="SequenceContentKind.InterfaceId" />
	public class TypeAlternate : System.MarshalByRefObject
	{
		/// <summary>
		/// Both ids start empty rather than null, so Label works before either is set; an empty
		/// InterfaceId means no substitution is shown.
		/// </summary>
		private string m_classId = string.Empty;
		private string	m_interfaceId = string.Empty;
		private bool m_labelUsesFullName = false;
    
		/// <summary>
		/// Returns null to indicate the object lifetime should last forever. Typically this method is overridden only for designer code that
		/// runs in the main IDE process, so only the TestRun designer has to worry about overriding it.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// A null lease means the remoting infrastructure never expires this object, so a proxy
			// held in another application domain stays valid for as long as that domain holds it.
			return null;
		}

		/// <summary>
		/// Returns a string suitable for displaying to the user (e.g. in a UI) indicating what will be shown the user.
		/// </summary>
		public string Label
		{
			get
			{
				string ret = m_classId;
				// With the flag off, only the class name is kept: "Ns.TimedDelay, Asm" becomes
				// "TimedDelay". For a generic name, the text up to the first ']' is kept before
				// the last dot is found.
				if (!m_labelUsesFullName) ret = SimpleName(ret);

				// Only the exact empty string hides the "as" part. For example, ClassId
				// "Ns.TimedDelay" with InterfaceId "Ns.TimedDelayEx" gives "TimedDelay as
				// TimedDelayEx".
				if (m_interfaceId == string.Empty) return ret;
				else return string.Format("{0} as {1}", ret, SimpleName(m_interfaceId));
			}
		}
		
		/// <summary>
		/// The .NET class to be looked for on parsed XML.
		/// </summary>
		public string ClassId
		{
			// No check is made, so any string may be used, not only a full type name.
			get {return m_classId;}
			set {m_classId = value;}
		}

		/// <summary>
		/// The .NET class to substitute for the specified ClassId.
		/// </summary>
		public string InterfaceId
		{
			get {return m_interfaceId;}
			set {m_interfaceId = value;}
		}

		/// <summary>
		/// Gets or sets the LabelUsesFullName flag.  Setting this to true causes the Label member to use the full
		/// namespace-qualified type name, otherwise it uses the class name portion only.  Defaults to false.
		/// </summary>
		public bool LabelUsesFullName
		{
			get {return m_labelUsesFullName;}
			set {m_labelUsesFullName = value;}
		}
		
		// Obtains the simple name of the specified typeid, which is the name not including namespace, assembly or version information.
		private string SimpleName(string TypeId)
		{
			// First remove namespace/version info so all you have is names (a little bit more complicated because this needs to work for
			// simple types or generic types).
			if (TypeId.IndexOf(']') > 0) TypeId = TypeId.Substring(0, TypeId.LastIndexOf(']')+1);
			else if (TypeId.IndexOf(',') > 0) TypeId = TypeId.Substring(0, TypeId.IndexOf(','));

			// Then return just the last part of the type name, not of its type arguments.
			int genericStart = TypeId.IndexOf('[');
			return TypeId.Substring((genericStart < 0 ? TypeId.LastIndexOf(".") : TypeId.LastIndexOf('.', genericStart))+1);
		}
	}
}
