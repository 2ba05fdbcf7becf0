using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using System.Windows.Forms.Design;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;

using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.Sequencing;
using Agilent.TMFramework.Sequencing.Design;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.Configuration;

namespace Agilent.TMFramework.Sequencing.Design {
	/// <summary>
	/// A definition for a test module filled with a <see cref="NamedDefinition"/> of type 
	/// <see cref="SequenceDefinition"/>.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class TmComponentDefinition : ISequenceSerializable
	{
		//
		// The version of TmComponentDefinition. If the serialization format changes, then
		// this constant must be increased.
		//
		private const string s_tmComponentDefinitionDefaultName = "tm:TMComponent";
		private const int s_tmComponentDefinitionVersion = 1;

		/// <summary>
		/// A common xml namespace prefix that shall be used to designate the Sequence Engine
		/// xml namespace.
		/// </summary>
		public const string SeqXmlNameSpacePrefix = "seq"; 
		
		/// <summary>
		/// The actual xml namespace that designates the Sequence Engine namespace.
		/// </summary>
		public const string SeqXmlNameSpace = "urn:Agilent.TMFramework.Sequencing:Sequence-1";
		
		/// <summary>
		/// A common xml namespace prefix that shall be used to designate the XML Schema
		/// instance namespace.
		/// </summary>
		public const string XsXmlNameSpacePrefix = "xs";
		
		/// <summary>
		/// The actual xml namespace that designates the XML Schema instance namespace.
		/// </summary>
		public const string XsXmlNameSpace = "http://www.w3.org/2001/XMLSchema-instance";
		public const string XsTypeIdName = "xs:type";
		
		/// <summary>
		/// A common xml namespace prefix that shall be used to designate the TMFramework namespace.
		/// </summary>
		public const string TmXmlNameSpacePrefix = "tm";
		
		/// <summary>
		/// The actual xml namespace that designates the TMFramework namespace.
		/// </summary>
		public const string TmXmlNameSpace = "urn:Agilent.TMFramework:TMComponentModel-1";

		private const string s_schemaLocationName = "xs:schemaLocation";
		private const string TmXmlNameSpaceLocation = "urn:Agilent.TMFramework:TMComponentModel-1 TMComponentModel.xsd";
		
		/// <summary>
		/// The default serialized name of the item inside this module.
		/// </summary>
		private const string s_sequenceDefinitionName = "Sequence";
		
		/// <summary>
		/// Default initialization for TmComponentDefinition.
		/// </summary>
		public TmComponentDefinition()
		{
			m_serializedName = s_tmComponentDefinitionDefaultName;
		}
		
		private NamedDefinition m_item;
	
		/// <summary>
		/// The item of this module.
		/// </summary>
		public NamedDefinition Item
		{
			get
			{
				return m_item;
			}
			set
			{
				m_item = value;
				// The type and element name are captured here so that DeserializeData later reads
				// the element back under the same name and as the same type; a null value throws
				// here before m_item changes.
				m_itemType = value.GetType();
				m_itemElementName = value.SerializedName;
			}
		}

		protected string m_serializedName;

		/// <summary>
		/// The serialized name of the root element of this module. Hidden from design-time usage.
		/// </summary>
		[Browsable(false)]
		public string SerializedName
		{
			get
			{
				return m_serializedName;
			}
			set
			{
				m_serializedName = value;
			}
		}

		/// <summary>
		/// Defaults used when Item was never set, so a freshly constructed module deserializes a
		/// SequenceDefinition from a "Sequence" element.
		/// </summary>
		private string m_itemElementName = s_sequenceDefinitionName;
		private System.Type m_itemType = typeof(SequenceDefinition);

		/// <summary>
		/// <see cref="Agilent.TMFramework.Sequencing.ISequenceSerializable.SerializeData" />
		/// </summary>
		protected virtual void SerializeData(SequenceSerializer serializer)
		{
			// Add the schema definition used by the system.
			serializer.AddValue(s_schemaLocationName, TmXmlNameSpaceLocation, true);

			// Raise s_tmComponentDefinitionVersion whenever the written layout changes; readers
			// accept only an exact match.
			serializer.SetDataVersion(typeof(TmComponentDefinition).FullName, s_tmComponentDefinitionVersion);

			// Add the item to the tree
			serializer.AddValue(m_itemElementName, m_item, false);
		}

		/// <summary>
		/// <see cref="Agilent.TMFramework.Sequencing.ISequenceSerializable.DeserializeData" />
		/// </summary>
		protected virtual void DeserializeData(SequenceSerializer serializer)
		{
			int dataVersion = serializer.GetDataVersion(typeof(TmComponentDefinition).FullName);

			if (dataVersion == s_tmComponentDefinitionVersion)
			{
				// The element name and type come from the last Item assignment or the defaults,
				// not from the incoming XML.
				m_item = (NamedDefinition)serializer.GetValue(m_itemElementName, m_itemType);
			}
			else
			{
				// Any version other than the current one is rejected; there is no upgrade path for
				// older or newer files.
				throw new SerializationException(SR.GetString("DataVersionUnrecognized", dataVersion, GetType().Name));
			}
		}

		/// <summary>
		/// Version checking and deserialization of information about the object (i.e. the root element
		/// of the sequence file that is being deserialized).
		/// </summary>
		protected virtual void DeserializeAttributes(SequenceSerializer serializer)
		{
			int dataVersion = serializer.GetDataVersion(typeof(TmComponentDefinition).FullName);

			// Checked before the root element is opened, so an unrecognized version fails before
			// any child data is read.
			if (dataVersion != s_tmComponentDefinitionVersion)
			{
				throw new SerializationException(SR.GetString("DataVersionUnrecognized", dataVersion, typeof(Definition).Name));
			}
		}

		/// <summary>
		/// <see cref="Agilent.TMFramework.Sequencing.ISequenceSerializable.GetObjectData" />
		/// </summary>
		public virtual void GetObjectData(SequenceSerializer serializer, StreamingContext context)
		{
			serializer.StartAddValue(m_serializedName);

			// Both namespaces must be declared on the root element before SerializeData writes the
			// schemaLocation attribute, which uses the xs prefix.
			serializer.AddNameSpace(TmXmlNameSpacePrefix, TmXmlNameSpace);
			serializer.AddNameSpace(XsXmlNameSpacePrefix, XsXmlNameSpace);

			// Everything SerializeData writes lands inside the root element opened above and
			// closed below.
			this.SerializeData(serializer);

			serializer.StopAddValue(m_serializedName);
		}

		/// <summary>
		/// <see cref="Agilent.TMFramework.Sequencing.ISequenceSerializable.SetObjectData" />
		/// </summary>
		public virtual void SetObjectData(SequenceSerializer serializer, StreamingContext context)
		{
			// Attribute-level version check runs first so a mismatch is reported before the root
			// element is entered.
			this.DeserializeAttributes(serializer);
			
			// The name must match the one used when writing; a module whose SerializedName was
			// changed reads only files written with that name.
			serializer.StartGetValue(m_serializedName);
			
			this.DeserializeData(serializer);
			
			serializer.StopGetValue(m_serializedName);
		}
	}
}
