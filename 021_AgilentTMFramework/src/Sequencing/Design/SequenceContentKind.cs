using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Collections.Generic;

using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.Configuration;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// Defines the kinds of content (such as sequence items/control flow constructs and sequence groups) available for an external sequence
	/// plug-in module. An instance of this class is returned from the methods <see cref="SequenceContentKindProviderAttribute.SequenceItemContentKinds"/>
	/// and <see cref="SequenceContentKindProviderAttribute.SequenceGroupContentKinds"/>.
	/// </summary>
	/// <remarks>
	///	<para>
	///	This class specifies the requirements for both designer content to be displayed in either a
	///	toolbox or a cascade menu, and the associated runtime content.
	///	</para>
	///	<para>To create content requires:</para>
	///	<list type="bullet">
	///		<item>an implementation of <see cref="SequenceItem"/> or <see cref="SequenceGroup"/> for the runtime content (<see cref="RuntimeTypeId"/>)</item>
	///		<item>
	///         an implementation of either <see cref="SequenceItemDefinition"/> or <see cref="SequenceGroupDefinition"/>
	///         to define the data model of the content to be edited by the design environment (<see cref="DefinitionTypeId"/>)
	///      </item>
	///		<item>
	///			an implementation of <see cref="SequenceItemEditor"/> to provide a UI for editing the
	///			definition object (<see cref="EditorTypeId"/>)
	///		</item>
	///		<item>
	///			an image to be displayed for this content (either in the designer's tool box or the cascade
	///			menu) (<see cref="ImageResourceName"/>)
	///		</item>
	/// 	<item>
	///			a XML type ID used to refer to this content when written to an XML file (<see cref="XmlTypeId"/>)
	///		</item>
	///	</list>
	///	<para>
	///	When implemented as C# code, the technique for defining these items is extremely simple. Create instances
	///	of this class and return them from either <see cref="SequenceContentKindProviderAttribute.SequenceItemContentKinds"/>
	///	or <see cref="SequenceContentKindProviderAttribute.SequenceGroupContentKinds"/> as appropriate.
	///	</para>
	/// <para>
	/// Note that:
	/// </para>
	/// <list type="bullet">
	///		<item>
	///		The type name specified for the <see cref="RuntimeTypeId"/> and <see cref="DefinitionTypeId"/> must be found in the same assembly
	///		as the type that returned this content kind from its <see cref="SequenceContentKindProviderAttribute.SequenceItemContentKinds"/> or
	///		<see cref="SequenceContentKindProviderAttribute.SequenceGroupContentKinds"/>  method.
	///		</item>
	///		<item>
	///		The type name specified for the <see cref="EditorTypeId"/> can be found in any assembly referenced by this assembly.
	///		</item>
	///	</list>
	/// </remarks>
	/// <seealso cref="SequenceContentKindProviderAttribute.SequenceItemContentKinds" />
	/// <seealso cref="SequenceContentKindProviderAttribute.SequenceGroupContentKinds" />
	/// <seealso cref="Agilent.TMFramework.Sequencing.Design.TypeAlternate" />
	[Serializable]
	public class SequenceContentKind
	{
		/// <summary>
		/// The field defaults are assigned directly rather than through the Label setter, so
		/// DisplayName and DefaultItemName stay empty until Label is assigned at least once.
		/// </summary>
		private string m_label = "Call";
		/// <summary>
		/// Name is independent of Label, so changing one never updates the other.
		/// </summary>
		private string m_name = "Call";
		private string m_displayName = string.Empty;
		private string m_defaultItemName = string.Empty;
		private string m_category = string.Empty;
		/// <summary>
		/// The three type ids default to the sequence item types, so a group kind must set all
		/// three to its group types.
		/// </summary>
		private string m_definitionTypeId = typeof(SequenceItemDefinition).FullName;
		private string m_editorTypeId = typeof(SequenceItemEditor).FullName;
		private string m_runtimeTypeId = typeof(SequenceItemRuntime).FullName;
		private string m_hostObjectTypeId = string.Empty;
		/// <summary>
		/// This default must also appear in the XmlTypeRef entries described below for files to be
		/// mapped back to a type.
		/// </summary>
		private string m_xmlTypeId = "tm:SequenceItem";
		private string m_imageResourceName = string.Empty;
		private string m_sectionName = string.Empty;

		/// <summary>
		/// Gets or sets the name for menu/toolbar items to be created for this sequence content kind. This should
		/// generally be a user-friendly string. Ampersands can appear in the <c>Label</c> to specify hotkeys.
		/// Initial value is <c>Call</c>, to specify method calls.
		/// </summary>
		public string Label
		{
			get {return m_label;}
			set 
			{
				m_label = value;

				// The default item name keeps only letters and digits from the label. For example,
				// "&Timed Delay..." gives "TimedDelay".
				System.Text.StringBuilder temp = new System.Text.StringBuilder(m_label);
				for (int i=0; i<temp.Length; i++)
				{
					if (!char.IsLetterOrDigit(temp.ToString(), i))
					{
						temp.Remove(i, 1);
						// Step back after a removal, because the next character has shifted into
						// position i and would otherwise be skipped.
						i--;
					}
				}
				m_defaultItemName = temp.ToString();
				// Ampersand hotkey markers and any "..." are stripped for display, so "&Timed
				// Delay..." shows as "Timed Delay". Other text, including spaces, is kept.
				m_displayName = m_label.Replace("&", string.Empty);
			    m_displayName = m_displayName.Replace("...", string.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the programmatic name for this content kind. Names must be unique within a content category.
		/// Defaults to <c>"Call"</c> to specify a content type that invokes method calls.
		/// </summary>
		public string Name
		{
			get {return m_name;}
			// No uniqueness check is made here, so keeping names unique within a category is up to
			// the caller.
			set {m_name = value;}
		}

		/// <summary>
		/// Gets the <c>DisplayName</c> that has been generated using the <see cref="Label"/>.
		/// </summary>
		public string DisplayName
		{
			get {return m_displayName;}
		}

		/// <summary>
		/// Gets the default item name to be used for preferred content of this kind if the user does not specify one.
		/// </summary>
		public string DefaultItemName 
		{
			get {return m_defaultItemName;}
		}

		/// <summary>
		/// Gets or sets the category name to be used when grouping <see cref="SequenceContentKind"/>s together in the various
		/// UI's showing lists of content kinds. Defaults to an empty string.
		/// </summary>
		public string Category
		{
			get {return m_category;}
			set {m_category = value;}
		}

		/// <summary>
		/// Gets or sets the class ID of a <see cref="SequenceItemDefinition"/> or <see cref="SequenceGroupDefinition"/> type that represents
		/// the data model for the content defined by this kind. This class type must exist in the same assembly as the
		/// <see cref="SequenceContentKindProviderAttribute"/> class that returned this instance of <c>SequenceContentKind</c>.
		/// </summary>
		public string DefinitionTypeId
		{
			get {return m_definitionTypeId;}
			set {m_definitionTypeId = value;}
		}

		/// <summary>
		/// Gets or sets the class ID of the <see cref="SequenceItemEditor"/> or <see cref="SequenceGroupEditor"/> type that is to be used to present sequence
		/// content of this kind to the user for editing. This class type can be defined in any assembly referenced by the
		/// <see cref="SequenceContentKindProviderAttribute"/> class that returned this instance of <c>SequenceContentKind</c>.
		/// </summary>
		public string EditorTypeId
		{
			get {return m_editorTypeId;}
			set {m_editorTypeId = value;}
		}

		/// <summary>
		/// Gets or sets the class ID of the type that will be instantiated at runtime to execute behavior for the defined sequence
		/// content kind. This must be the class ID of a type that derives from <see cref="SequenceItemRuntime"/> or <see cref="SequenceGroupRuntime"/>
		/// depending on whether you are defining a sequence item or sequence group. This class type must exist in the same assembly as the
		/// <see cref="SequenceContentKindProviderAttribute"/> class that returned this instance of <c>SequenceContentKind</c>.
		/// </summary>
		public string RuntimeTypeId
		{
			get {return m_runtimeTypeId;}
			set {m_runtimeTypeId = value;}
		}

		/// <summary>
		/// May be used to optionally specify a class ID for a .NET type that represents a host object to be passed to the runtime constructor. If
		/// you use a constructor of the form <c>MyRuntimeClass(string sProgramName, AppHost7.AppHost7Class oHost)</c>, then the value of the <see cref="HostObjectTypeId"/>
		/// property should be <c>"AppHost7.AppHost7Class"</c> (note <c>sProgramName</c> does not need to be specified). The actual object
		/// instance passed for this argument is the host object for a <see cref="VirtualInstrument"/>, which can be obtained via the
		/// <see cref="VirtualInstrument.GetHostObject"/> method.
		/// </summary>
		public string HostObjectTypeId
		{
			get {return m_hostObjectTypeId;}
			set {m_hostObjectTypeId = value;}
		}

		/// <summary>
		/// Gets or sets a XML type name/associated namespace URI indicator, which is the name per the
		/// XmlSchemaset's TargetNamespace that is written out to the test parameters file (.tmX) in &lt;SequenceItemDefinition&gt;
		/// nodes by TM Explorer (the law-level file writing logic is in SequenceItemDefinition.ToXml). These
		/// string values must also be present in Design.xml in the file's &lt;XmlTypesMaps&gt;'s
		/// &lt;XmlTypeRef&gt; tags.
		/// </summary>
		public string XmlTypeId
		{
			get {return m_xmlTypeId;}
			set {m_xmlTypeId = value;}
		}

		/// <summary>
		/// Gets or sets the name of the image that is used to represent this sequence content. The image must exist in the same
		/// assembly as the <see cref="SequenceContentKindProviderAttribute"/> class that returned this instance of <c>SequenceContentKind</c>.
		/// </summary>
		public string ImageResourceName
		{
			get {return m_imageResourceName;}
			set {m_imageResourceName = value;}
		}

		/// <summary>
		/// May be used to optionally specify a section grouping to be used for the defined sequence content (see <see cref="SequenceSection"/>).
		/// If the value has not been specified or cannot be resolved, the root section for the parent sequence will be used. Defaults to empty string.
		/// </summary>
		public string SectionName
		{
			// An empty value means the parent sequence's root section is used.
			get {return m_sectionName;}
			set {m_sectionName = value;}
		}
	}
}
