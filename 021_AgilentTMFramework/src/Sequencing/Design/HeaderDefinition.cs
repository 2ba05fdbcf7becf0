using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Text;
using System.Xml.Serialization;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.Configuration;
using Agilent.TMFramework.InstrumentIO.Configuration;
using Agilent.TMFramework.ResultsManagement;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Defines a header for a sequence showing a description, developers, and keywords
	/// </summary>
	public class HeaderDefinition : NamedDefinition, ISequenceSerializable
	{
		#region Static fields and methods.

		private const string s_headerDefinitionDefaultName = "Header";
		private const int s_headerDefinitionVersion = 1;

		private const string s_descriptionName = "Description";
		private const string s_creatorName = "Creator";
		private const string s_keywordsName = "Keywords";
		private const string s_keywordName = "Keyword";
		private const string s_documentUrlName = "DocumentURL";

		#endregion

		private string m_description;
		private string m_creator;
		private string[] m_keywords;
		private string m_documentUrl;

		/// <summary>
		/// Constructs a <see cref="HeaderDefinition"/>.
		/// </summary>
		public HeaderDefinition()
		{
			m_serializedName = s_headerDefinitionDefaultName;
		}

		/// <summary>
		/// Retrieves a string representation of this object.
		/// </summary>
		/// <returns>String representation of this object.</returns>
		public override string ToString()
		{
			// A null description or creator shows as empty text, so an unset header reads " by ".
			string summary = m_description + " by " + m_creator;
			return TruncateSummary(summary);
		}

		/// <summary>
		/// The serialized name of the definition.
		/// </summary>
		[Browsable(false)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		/// <summary>
		/// Usually used for the creators to take notes for the sequences.
		/// </summary>
		[Browsable(false)]
		public override string Comment
		{
			// Headers carry no comment. The getter always returns empty, and assignments are
			// ignored.
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		/// <summary>
		/// Provides a description for the sequence
		/// </summary>
		public string Description
		{
			get{return m_description;}
			set
			{
				if( m_description == value )
				{
					return;
				}
				if( this.AllowUndo )
				{
					RegisterUndoAction(new PropertyUndoAction(this, s_descriptionName));
				}
				m_description = value;
				RaiseDefinitionChangeEvent();
			}
		
		}

		/// <summary>
		/// Identifies the sequence's creator.
		/// </summary>
		public string Creator
		{
			get{return m_creator;}
			set
			{
				if( m_creator == value )
				{
					return;
				}
				if( this.AllowUndo )
				{
					RegisterUndoAction(new PropertyUndoAction(this, s_creatorName));
				}
				m_creator = value;
				RaiseDefinitionChangeEvent();
			}
		}

		/// <summary>
		/// Defines keywords to help categorize the sequence.
		/// </summary>
		[XmlArrayItem("Keyword",IsNullable=false)]
		public string[] Keywords
		{
			get{return m_keywords;}
			set
			{
				// The keywords array is compared by reference. Assigning a new array with the same
				// contents still registers an undo step, while changing elements in place raises
				// no change event.
				if( m_keywords == value )
				{
					return;
				}
				if( this.AllowUndo )
				{
					RegisterUndoAction(new PropertyUndoAction(this, s_keywordsName));
				}
				m_keywords = value;
				RaiseDefinitionChangeEvent();
			}
		}

		/// <summary>
		/// Defines a URL for the sequence.
		/// </summary>
		public string DocumentURL
		{
			get{return m_documentUrl;}
			set
			{
				if( m_documentUrl == value )
				{
					return;
				}
				if( this.AllowUndo )
				{
					RegisterUndoAction(new PropertyUndoAction(this, s_documentUrlName));
				}
				m_documentUrl = value;
				RaiseDefinitionChangeEvent();
			}
		}

		/// <summary>
		/// Called from the <see cref="Serialize"/> method so an object can readily serialize its
		/// own data.
		/// </summary>
		/// <param name="serializer">The <see cref="SequenceSerializer"/> that is to be used for serialization.</param>
		protected override void SerializeData(SequenceSerializer serializer)
		{
			serializer.SetDataVersion(typeof(HeaderDefinition).FullName, s_headerDefinitionVersion);
			base.SerializeData(serializer);
			serializer.AddValue(s_descriptionName, m_description, false);
			serializer.AddValue(s_creatorName, m_creator, false);
			// A null or empty keyword array writes no Keywords element at all.
			if (m_keywords != null && m_keywords.Length > 0)
			{
				serializer.StartAddValue(s_keywordsName);
				foreach(string keyword in m_keywords)
					serializer.AddValue(s_keywordName, keyword, false);
				serializer.StopAddValue(s_keywordsName);
			}
			serializer.AddValue(s_documentUrlName, m_documentUrl, false);
		}

		/// <summary>
		/// Called from the <see cref="Deserialize"/> method so an object can readily deserialize its
		/// own data.
		/// </summary>
		/// <param name="serializer">The <see cref="SequenceSerializer"/> that is to be used for deserialization.</param>
		protected override void DeserializeData(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_headerDefinitionVersion, typeof(HeaderDefinition).FullName);
			base.DeserializeData(serializer);
			m_description = serializer.GetString(s_descriptionName);
			m_creator = serializer.GetString(s_creatorName);
			// When the Keywords element is absent, the current m_keywords is left unchanged, so an
			// empty array comes back as null on a new header.
			if (serializer.Contains(s_keywordsName))
			{
				serializer.StartGetValue(s_keywordsName);
				ArrayList list = new ArrayList();
				// Reads Keyword entries until none remain. The order in which they were written is
				// preserved.
				while(serializer.Contains(s_keywordName))
					list.Add(serializer.GetString(s_keywordName));
				m_keywords = new string[list.Count];
				for (int i = 0; i < list.Count; i++)
					m_keywords[i] = (string)(list[i]);
				serializer.StopGetValue(s_keywordsName);
			}
			m_documentUrl = serializer.GetString(s_documentUrlName);
		}

		/// <summary>
		/// Called from the <see cref="Deserialize"/> method so an object can deserialize the
		/// attributes of the serialized form.  This allows an object to get and use any information
		/// that was attached to the serialized form without having to understand or access the
		/// serialized form itself.
		/// </summary>
		/// <param name="serializer">The <see cref="SequenceSerializer"/> that is to be used for deserialization.</param>
		protected override void DeserializeAttributes(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_headerDefinitionVersion, typeof(HeaderDefinition).FullName);
			base.DeserializeAttributes(serializer);
		}
	}
}
