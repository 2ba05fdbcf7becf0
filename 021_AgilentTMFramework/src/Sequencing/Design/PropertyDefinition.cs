using System;
using System.ComponentModel;

using System.Xml.Serialization;

using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// The PropertyDefinition class provides the ability to model the state of an entire sequence.
	/// The state consists of a collection of PropertyDefinitions. 
	/// </summary>
	[XmlTypeAttribute(Namespace="urn:Agilent.TMFramework:TMComponentModel-1")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class PropertyDefinition : NamedDefinition, ISequenceSerializable
	{
		private const string s_propertyDefinitionDefaultName = "PropertyDefinition";

		private const int s_propertyDefinitionVersion = 1;

		private const string	s_nameName = "Name",
								s_typeIdName = "TypeName",
								s_defaultValueName = "DefaultValue",
								s_accessName = "Access",
								s_unitName = "Unit";

		private System.Type m_propertyType = null;
		private ElementValue m_defaultValue = null;
		private ElementValue m_currentValue = null;
		private Access m_access = Access.Private;
		private string m_unit = String.Empty;
		
		/// <summary>
		/// Construct an instance of a PropertyDefinition object.
		/// </summary>
		public PropertyDefinition() : base()
		{
			m_serializedName = s_propertyDefinitionDefaultName;
		}

		/// <summary>
		///	Retrieves a string representation of the PropertyDefinition.
		/// </summary>
		public override String ToString()
		{
			String summary = String.Empty;
			if (CurrentValue != null)
			{
				summary = CurrentValue.ToString();
			}
			else
			{
				summary = this.TypeId;
			}

			return TruncateSummary(summary);
		}

		#region Public interface
		/// <summary>
		/// A simple string name of the property. May not contain a period. (C#: string)
		/// </summary>
		public override String Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				if (base.Name != value)
				{
					// Both old names are captured before the change so the builder can rewrite
					// references that use either form.
					string oldFullName = this.FullName;
					string oldName = base.Name;
					base.Name = value;
					
					if (this.Builder != null)
					{
						// Update any references to this name (FullName) within the Definition.
						this.Builder.UpdateReferenceNames(this, oldFullName, oldName, value);
					}
				}
			}
		}

		/// <summary>
		/// A type identifier that uniquely identifies the data type for this property. (C#: string)
		/// </summary>
		[Browsable(true)]
		public override String TypeId
		{
			get
			{
				return base.TypeId;
			}
			set
			{
				if (base.TypeId != value)
				{
					base.TypeId = value;

					// The cached System.Type is recomputed here so GetPropertyType stays in step
					// with the new TypeId.
					m_propertyType = SequenceDefinition.GetType(value);
				
					// The values are retyped to follow the definition's type; CurrentValue is read
					// through its getter, so this may first build it from the default.
					if (DefaultValue != null)
					{
						DefaultValue.TypeId = this.TypeId;
					}

					if (CurrentValue != null)
					{
						CurrentValue.TypeId = this.TypeId;
					}
					
					RaiseDefinitionChangeEvent();
				}
			}
		}

		/// <summary>
		/// Returns the type of this property.
		/// </summary>
		public System.Type GetPropertyType()
		{
			if (m_propertyType == null)
			{
				m_propertyType = SequenceDefinition.GetType(this.TypeId);
			}

			return m_propertyType;
		}

		/// <summary>
		/// The default value for this property. (C#: <see cref="Agilent.TMFramework.Sequencing.Design.ElementValue" />)
		/// </summary>
		[Category("Value")]
		public ElementValue DefaultValue
		{
			get
			{
				return m_defaultValue;
			}
			set
			{
				if (m_defaultValue == null && value == null)
				{
					// Already null. Do nothing.
					return;
				}

				// Equal but distinct instances still fall through, so a new object with the same
				// content replaces the old one and takes over parenting and change monitoring.
				if (m_defaultValue != null && m_defaultValue.Equals(value))
				{
					if (m_defaultValue == value || value == null)
					{
						return;
					}
				}

				if (value != null)
				{
					// Any validation problem rejects the value before any state changes, so the
					// old default and its undo history stay intact.
					ProblemList problems = value.Validate();
					if (problems != null)
					{
						throw new ArgumentException(problems.ToString());
					}
				}

				// Undo is registered before the field changes, so the action can capture the old
				// value by name.
				if (AllowUndo)
				{
					this.RegisterUndoAction(new PropertyUndoAction(this, s_defaultValueName));
				}

				// The old default is unhooked first so its later edits no longer notify this
				// definition.
				if (m_defaultValue != null)
				{
					this.RemoveChangeMonitoredChild(m_defaultValue);
				}

				m_defaultValue = value;
				if (m_defaultValue != null)
				{
					m_defaultValue.Parent = this;
				}
				// An empty TypeId is treated as unset, and the value keeps its own type instead of
				// being blanked.
				if (TypeId.Length > 0 && m_defaultValue != null)
				{
					m_defaultValue.TypeId = this.TypeId;
				}
				
				if (m_defaultValue != null)
				{
					this.AddChangeMonitoredChild(m_defaultValue);
				}
			}
		}

		/// <summary>
		/// The current property value. This value is automatically generated from the default value
		/// when the property is being used to model the state of the system. (C#: <see cref="Agilent.TMFramework.Sequencing.Design.ElementValue" />)
		/// </summary>
		[Category("Value")]
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		public ElementValue CurrentValue
		{
			get
			{
				// The current value is built lazily as a copy of the default, so a null default
				// leaves it null. Once built it is kept, so a later change to DefaultValue does
				// not refresh it.
				if (m_currentValue == null && m_defaultValue != null)
				{
					m_currentValue = new ElementValue();
					m_currentValue.AllowUndo = false;
					m_defaultValue.CopyTo(m_currentValue);

					// Set again after CopyTo, in case the copy carries over the source's undo
					// setting; the current value must never register undo actions.
					m_currentValue.AllowUndo = false;
				}
			
				return m_currentValue;
			}
			set
			{
				m_currentValue = value;
				if (m_currentValue != null)
				{
					m_currentValue.AllowUndo = false;
				}
				if (TypeId.Length > 0 && m_currentValue != null)
				{
					m_currentValue.TypeId = this.TypeId;
				}
			}
		}

		/// <summary>
		/// Define what access other properties will have to this property. Private
		/// properties can only be referenced by other properties within the same
		/// sequence. Public properties can be referenced external to the sequence.
		/// </summary>
		[DefaultValue(Access.Private)]
		public Access Access
		{
			get
			{
				return m_access;
			}
			
			set
			{
				if (m_access == value)
				{
					return;
				}

				if (this.AllowUndo)
				{
					this.RegisterUndoAction(new PropertyUndoAction(this, s_accessName));
				}

				m_access = value;

				RaiseDefinitionChangeEvent();
			}
		}

		/// <summary>
		/// The units of the property. 
		/// </summary>
		[DefaultValue("")]
		public String Unit
		{
			get
			{
				return m_unit;
			}
			set
			{
				// Null and whitespace become empty, and trimming happens before the equality
				// check, so " V " after "V" records no change.
				String temp = String.Empty;

				if (value != null)
				{
					temp = value.Trim();
				}

				if (m_unit == temp)
				{
					return;
				}

				if (this.AllowUndo)
				{
					this.RegisterUndoAction(new PropertyUndoAction(this, s_unitName));
				}

				m_unit = temp;

				RaiseDefinitionChangeEvent();
			}
		}
		#endregion


		#region Public Methods
		/// <summary>
		/// Convenient method for determining if this PropertyDefinition is "global" (not
		/// in the scope of a specific node, but defined as a sequence wide property. (Note:
		/// This method is only accurate after the PropertyDefinition has been added to a
		/// SequenceDefinition or a NodeDefinition.
		/// </summary>
		public bool IsGlobal()
		{
			if (this.Name == null)
			{
				return false;
			}

			// A name with no period is global; for example "Limit" is global while "Node1.Limit"
			// is not.
			return this.Name.IndexOf('.') == -1;
		}
		#endregion


		#region Serialization/Deserialization

		/// <summary>
		/// Overrides method defined in NamedDefinition class.
		/// </summary>
		protected override void SerializeData(SequenceSerializer serializer)
		{
			serializer.SetDataVersion(typeof(PropertyDefinition).FullName, s_propertyDefinitionVersion);
			
			base.SerializeData(serializer);

			serializer.AddValue(s_defaultValueName, m_defaultValue, false);

			// Private is the declared default, so it is left out of the file and DeserializeData
			// keeps the field's initial Private when the entry is absent.
			if (m_access != Access.Private)
			{
				serializer.AddValue(s_accessName, m_access, false);
			}

			// The test is against "None", not the empty default, so an empty unit is still
			// written; a unit of exactly "None" is dropped and loads back as the unit already
			// held, empty for a new instance.
			if (m_unit != "None")
			{
				serializer.AddValue(s_unitName, m_unit, false);
			}
		}

		/// <summary>
		/// Overrides method defined in NamedDefinition class.
		/// </summary>
		protected override void DeserializeData(SequenceSerializer serializer)
		{
			// The version is checked before any data is read, so an unsupported file fails before
			// this object is partly loaded.
			CheckVersion(serializer, s_propertyDefinitionVersion, typeof(PropertyDefinition).FullName);

			base.DeserializeData(serializer);

			m_defaultValue = (ElementValue)serializer.GetValue(s_defaultValueName, typeof(ElementValue));
			// The stored default value may be null; SerializeData always writes this entry, even
			// when it is null.
			if (m_defaultValue != null)
			{
				m_defaultValue.Parent = this;
			}

			if (serializer.Contains(s_accessName))
			{
				m_access = (Access)serializer.GetValue(s_accessName, typeof(Access));
			}

			if (serializer.Contains(s_unitName))
			{
				m_unit = serializer.GetString(s_unitName);
			}
		}

		/// <summary>
		/// Backward Compatibility - prior to v1.1 when the serialization was updated to use
		/// XML, this information was stored in UNparseable file format as attributes on the
		/// definition not stored as Data.
		/// </summary>
		protected override void DeserializeAttributes(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_propertyDefinitionVersion, typeof(PropertyDefinition).FullName);

			base.DeserializeAttributes(serializer);
		}
		#endregion

		#region Validation
		/// <summary>
		/// Verifies that this PropertyDefinition is valid.
		/// </summary>
		/// <returns>
		/// A problem list describing any problems with this PropertyDefinition or null
		/// if there are no validation problems.
		/// </returns>
		public override ProblemList Validate()
		{
			ProblemList problems = base.Validate();	
			
			if (this.DefaultValue != null)
			{
				ProblemList.Merge(ref problems, this.DefaultValue.Validate(), s_defaultValueName);
			}
			
			return problems;
		}
		#endregion

	}	// class

}	// namespace
