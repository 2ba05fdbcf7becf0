using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace Agilent.VEE.Utils
{
	/// <summary>
	/// Summary description for SchemaValidator.
	/// </summary>
	public class SchemaValidator
	{
		
		/// <summary>
		/// Static state is shared by every instance and by the static event handler, so validations
		/// must not run at the same time.
		/// </summary>
		internal static bool s_validationFailed;
		internal static StringCollection s_errorStringCollection;
		
		private XmlSchema m_schema;
		private string m_rootElementName;

		public SchemaValidator(string schemaName)
		{
			string resourceName;
			if (schemaName == "InstrSampleSnippet")
			{
				resourceName = "InstrSampleSnippet.xsd";
			}
			else
			{
				throw new ArgumentException("unrecognized value", "schemaName");
			}
			
			Assembly a = Assembly.GetExecutingAssembly();

			using (Stream schemaStream = a.GetManifestResourceStream(resourceName))
			{			
				ValidationEventHandler h = new ValidationEventHandler(ValidationEventHandler);
				m_schema = XmlSchema.Read(schemaStream, h);
			}

			// the element definition before any other in the schema document must be the root element
			foreach ( object o in m_schema.Items )
			{
				XmlSchemaElement e = o as XmlSchemaElement;
				if ( e != null )
				{
					m_rootElementName = e.Name;
					break;
				}
			}			
		}

		public string RootNamespaceName
		{
			get { return m_schema.TargetNamespace; }
		}

		/// <summary>
		/// Return true if the document did not validation.
		/// </summary>
		public bool ValidateFile(
			string path,
			out StringCollection errorStrings)
		{
			// A fresh collection per call, so the caller's list from an earlier call is not added
			// to again.
			s_errorStringCollection = new StringCollection();
			errorStrings = s_errorStringCollection;
			
			s_validationFailed = false;
			XmlTextReader tr = new XmlTextReader(path);
			// No DTD is read, so no external entity is fetched while reading. (Null resolvers
			// did this before, but on Mono they also hide the schema from the validator.)
			tr.DtdProcessing = DtdProcessing.Prohibit;
			XmlValidatingReader vr = new XmlValidatingReader(tr);
			vr.ValidationType = ValidationType.Schema;
			vr.ValidationEventHandler += new ValidationEventHandler(ValidationEventHandler);			

			try
			{				
				// Adding the schema can itself raise XmlSchemaException, which the catch below
				// reports as fatal. It goes in through a collection of its own: Mono's reader
				// ignores a schema added to its collection directly.
				XmlSchemaCollection schemas = new XmlSchemaCollection();
				schemas.Add(m_schema);
				vr.Schemas.Add(schemas);
	
				while (vr.Read())
				{
					// Only the first element is checked; declarations, comments and whitespace
					// before it are skipped.
					if (vr.NodeType == XmlNodeType.Element)
					{
						if (vr.Name != m_rootElementName)
						{
							throw new Exception("Root element must be <" + m_rootElementName + ">");
						}
						else if (vr.NamespaceURI == m_schema.TargetNamespace)
						{
							break;
						}
						else
						{
							throw new Exception("Root element namespace URI must be " + m_schema.TargetNamespace);
						}
					}
				}
			
				// this pump will pick up any parsing errors that happen after the root node
				// no changes to the root element name or namespace are allowed
				while (vr.Read()) {}
			}
			catch (XmlSchemaException e)
			{
				s_errorStringCollection.Add("FATAL SCHEMA ERROR: " + e.Message);
				s_validationFailed = true;
			}
			catch (XmlException e)
			{
				s_errorStringCollection.Add("FATAL XML ERROR: " + e.Message);
				s_validationFailed = true;
			}
			catch (Exception e)
			{
				s_errorStringCollection.Add("FATAL ERROR: " + e.Message);
				s_validationFailed = true;
			}
			finally
			{
				if (vr != null)
					vr.Close();
	
			}
			// True means failure: any error-severity event or any exception counts.
			return s_validationFailed;
		}

		private static void ValidationEventHandler(object sender, ValidationEventArgs e)
		{
			if ( e.Severity == XmlSeverityType.Error )
			{
				// Errors mark the file failed; warnings are recorded with the same prefix but do
				// not fail it.
				s_errorStringCollection.Add("VALIDATION " + e.Severity.ToString().ToUpper() + ": " + e.Message);
				s_validationFailed = true;
			}
			else
			{
				s_errorStringCollection.Add("VALIDATION " + e.Severity.ToString().ToUpper() + ": " + e.Message);
			}
		}
	}			

}
