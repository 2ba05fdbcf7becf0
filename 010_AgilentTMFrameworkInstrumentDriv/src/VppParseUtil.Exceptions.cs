/*
 * Defines three serializable exception types for failures while parsing include files, parsing FP
 * files and translating types. The first carries a line number and file name, the second only a
 * file name, and the third only the message. Each extra field is written in GetObjectData and read
 * back in a private serialization constructor under the same key.
 */
using System;
using System.Runtime.Serialization;
using System.Resources;
using System.Text;
using System.CodeDom;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using Agilent.TMFramework.InternalUtils;
using Agilent.TMFramework.InstrumentDriverInterop.Design;


namespace Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils
{
	//--------------------------------------------------------------------
	// VxipnpParseIncludeFileException class
	//--------------------------------------------------------------------
	[Serializable]
	public sealed class VxipnpParseIncludeFileException : System.ApplicationException, ISerializable
	{
		// In the case where this exception is thrown out during parsing the vpp or fp files, we will also record the line number and file name to help the user debug the problem.
		private int    m_lineNumber = -1; 
		private string m_fileName = null;

		public VxipnpParseIncludeFileException()
		{}

		public VxipnpParseIncludeFileException(string message) : base(message)
		{}

		public VxipnpParseIncludeFileException(string message, Exception inner) : base(message, inner)
		{}

		/// <summary>
		/// This is the only constructor that records a location; every other one leaves the line
		/// number at -1 and the file name null.
		/// </summary>
		public VxipnpParseIncludeFileException(string message, int lineNum, String fileName) : base(message)
		{ m_lineNumber = lineNum; m_fileName = fileName; }

		/// <summary>
		/// Reads back the keys written by GetObjectData below, so renaming "LineNumber" or
		/// "FileName" on only one side breaks deserialization. The constructor can be private
		/// because the runtime finds it by reflection.
		/// </summary>
		private VxipnpParseIncludeFileException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_lineNumber = info.GetInt32("LineNumber");
			m_fileName = info.GetString("FileName");
		}
		
		public int LineNumber
		{	get {return m_lineNumber;}	}
		
		public string FileName
		{	get {return m_fileName;}	}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The base call comes first so that the message and inner exception are stored
			// alongside the added fields.
			base.GetObjectData(info, context);

			info.AddValue("LineNumber", m_lineNumber);
			info.AddValue("FileName", m_fileName);
		}
	}

	//--------------------------------------------------------------------
	// VxipnpParseFpFileException class
	//--------------------------------------------------------------------
	[Serializable]
	public sealed class VxipnpParseFpFileException : System.ApplicationException, ISerializable
	{
		//In the case where this exception is thrown out during parsing the FP file, we will also record the file name to help the user debug the problem.
		private string m_fileName = null;

		public VxipnpParseFpFileException()
		{}

		public VxipnpParseFpFileException(string message) : base(message)
		{}

		public VxipnpParseFpFileException(string message, Exception inner) : base(message, inner)
		{}

		/// <summary>
		/// Only this overload and the next one set the file name; otherwise it is null, and
		/// GetObjectData stores that null as it is.
		/// </summary>
		public VxipnpParseFpFileException(string message, String fileName) : base(message)
		{ m_fileName = fileName; }

		public VxipnpParseFpFileException(string message, String fileName, Exception inner) : base(message, inner)
		{ m_fileName = fileName; }

		/// <summary>
		/// The "FileName" key must match the one written in GetObjectData.
		/// </summary>
		private VxipnpParseFpFileException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_fileName = info.GetString("FileName");
		}

		public string FileName
		{	get {return m_fileName;}	}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("FileName", m_fileName);
		}
	}

	//--------------------------------------------------------------------
	// VxipnpTranslateException class
	//--------------------------------------------------------------------
	[Serializable]
	public sealed class VxipnpTranslateException : System.ApplicationException, ISerializable
	{
		public VxipnpTranslateException()
		{}

		/// <summary>
		/// VppParameter passes a resource key such as "NoGen_InternalError_Translate" as the
		/// message, not looked-up text.
		/// </summary>
		public VxipnpTranslateException(string message) : base(message)
		{}

		public VxipnpTranslateException(string message, Exception inner) : base(message, inner)
		{}

		/// <summary>
		/// The type has no fields of its own, so the base class restores all of its state.
		/// </summary>
		private VxipnpTranslateException(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
	}
}
