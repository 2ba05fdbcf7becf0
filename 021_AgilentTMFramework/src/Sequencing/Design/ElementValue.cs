using System;
using System.ComponentModel;
using System.Collections;
using System.IO;
using System.Text;

using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// This class represents a value in a sequence.
	/// </summary>
	[TypeConverter(typeof(ElementConverter))] // specifies the type converter to use when displaying definitions
	public class ElementValue : NamedDefinition
	{

		// value related fields
		private object m_value = null;
		/// <summary>
		/// Resolved from TypeId. GetValue resolves it again when the stored value's runtime type
		/// differs.
		/// </summary>
		private Type m_elementType = null;
		private TextKind m_kind = TextKind.NullValue;

		#region Accessor Functions

		/// <summary>
		/// Returns a display string representing this element value.
		/// </summary>
		public override string ToString()
		{
			string val = string.Empty;
			// Literals and references show their text. Null values show the type id instead.
			if (m_kind == TextKind.StringLiteral || m_kind == TextKind.Reference)
			{
				val = Text;
			}
			else
			{
				val = this.TypeId;
			}
			return this.TruncateSummary(val);
		}
		/// <summary>
		/// Copies the contents of this ElementValue object into the destination object.
		/// </summary>
		/// <param name="destination">The ElementValue object to fill with this object's information.</param>
		public void CopyTo(ElementValue destination)
		{
			if (destination == null)
			{
				return;
			}
			// Undo is off while the destination is filled, so the copy is not recorded as an edit.
			// The destination ends with this object's AllowUndo setting, not its own earlier one.
			destination.AllowUndo = false;
			Stream memoryStream = new MemoryStream();
			SequenceSerializer serializer = new SequenceSerializer(memoryStream);
			StreamingContext targetContext = new StreamingContext(StreamingContextStates.All);
			GetObjectData(serializer, targetContext);
			serializer.Flush();
			// Rewind so SetObjectData reads from the start of what GetObjectData wrote.
			memoryStream.Seek(0, SeekOrigin.Begin);
			string oldName = destination.SerializedName;
			// The destination takes this object's serialized name so it reads the data stored
			// under that name. Its own name is put back afterward.
			destination.SerializedName = this.SerializedName;
			destination.SetObjectData(serializer, targetContext);
			destination.SerializedName = oldName;
			serializer.Close();
			destination.AllowUndo = this.AllowUndo;
		}
		/// <summary>
		/// This method assigns a reference to this Element Value.
		/// </summary>
		/// <param name="seqDefinition">The SequenceDefinition object this reference exists in.</param>
		/// <param name="name">The name of the object to set the value to as a reference.</param>
		/// <param name="refDirection">The ReferenceDirection for the reference.</param> 
		public void SetReference(SequenceDefinition seqDefinition, string name, ReferenceDirection refDirection)
		{
			if (m_kind == TextKind.Reference)
			{
				// Setting the same reference name again returns early, with no undo entry and no
				// change event.
				if (m_value != null && m_value.ToString() == name)
				{
					return;
				}
			}
			// Validation runs before the undo entry and the state change, so a throw leaves the
			// value as it was.
			if (seqDefinition != null && AllowReferenceValidation)
			{
				seqDefinition.Builder.ValidateReference(
					this, name, SequenceDefinition.GetType(TypeId), refDirection);
			}
			if (this.AllowUndo)
			{
				this.RegisterUndoAction(
					new SerializedUndoAction(this, "value"));
			}
			m_kind = TextKind.Reference;
			m_value = name;
			// Make sure the type Id is set
			// unless an override is given. It is possible in the case of syntax errors
			// for the definition of the definition to be wrong.  In that event we will
			// just make do with no Typeid until the user fixes the definition.
			if (TypeId == null || TypeId.Length == 0)
			{
				if (this.Builder != null)
				{
					NamedDefinition definition = Builder.FindReferenceHostObjectDefinition(this, name);
					if (definition != null)
					{
						TypeId = definition.TypeId;
					}
				}
			}
			RaiseDefinitionChangeEvent();
		}
		
		#region Object Properties

		/// <summary>
		/// The class Id of the text value.
		/// </summary>
		[Browsable(true)]
		public override string TypeId
		{
			get
			{
				return base.TypeId;
			}
			set
			{
				// Assigning the same type id keeps the current value. Any other type id replaces
				// the value with a default for that type.
				if (value == base.TypeId)
				{
					return;
				}
				// under some circumstances we might have the XML wrong.  In this
				// case we want to let the system complete loading, so we
				// do validation in the Validate method rather than here.
				m_elementType = SequenceDefinition.GetType(value);
				// Primitive and string types get a default literal. A string gets the empty
				// string, and a value type gets its default from Activator, for example 0 for
				// Int32.
				if (m_elementType != null && (m_elementType.IsPrimitive || m_elementType == typeof(string)))
				{
					object newValue = null;
					if (m_elementType == typeof(string))
					{
						newValue = string.Empty;
					}
					else
					{
						newValue = Activator.CreateInstance(this.m_elementType);
					}
					if (newValue == null)
					{
						m_kind = TextKind.NullValue;
						m_value = null;
					}
					else
					{
						m_kind = TextKind.StringLiteral;
						m_value = newValue;
					}
				}
				else if (m_elementType != null && m_elementType.IsSubclassOf(typeof(Enum)))
				{
					// Enums default to the first value Enum.GetValues returns. An enum with no
					// members leaves the kind and value unchanged.
					Array values = Enum.GetValues(m_elementType);
					if (values != null && values.Length > 0)
					{
						m_value = values.GetValue(0);
						m_kind = TextKind.StringLiteral;
					}
				}
				else
				{
					// For an unresolvable type or any other type the value is cleared to
					// NullValue.
					m_kind = TextKind.NullValue;
					m_value = null;
				}
				base.TypeId = value;
			}
		}

		/// <summary>
		/// The name of the text value.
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
		/// The comment for the text value.
		/// </summary>
		[Browsable(false)]
		public override string Comment
		{
			get
			{
				// Comment always reads as empty, and assignments are discarded.
				return string.Empty;
			}
			set
			{
			}
		}
		private bool ConversionSupported(TypeConverter converter, Type conversionType)
		{
			if (converter == null || conversionType == null)
			{
				return false;
			}
			// Requires conversion both ways, so a literal can be shown and parsed back.
			return converter.CanConvertFrom(conversionType) && converter.CanConvertTo(conversionType);
		}
		/// <summary>
		/// The text representation of the text value.
		/// </summary>
		public string Text
		{
			get
			{
				if (m_kind == TextKind.Reference)
				{
					if (m_value is string)
					{
						// A reference shows with a leading '@'; for example, m_value "TestLimit"
						// gives "@TestLimit". This is the form SetValueFromText and
						// DeserializeData accept back.
						return String.Format("@{0}", (string) m_value);
					}
					else
					{
						// A reference whose value is null or not a string throws rather than
						// producing text.
						if (m_value == null)
						{
							throw new ArgumentException(SR.GetString("ReferenceNameMissing"));
						}
						else
						{
							throw new ArgumentException(SR.GetString("ValueTextExpected"));
						}
					}
				}
				if (m_kind == TextKind.StringLiteral && m_value != null)
				{
					TypeConverter converter = TypeDescriptor.GetConverter(m_value);
					if (ConversionSupported(converter, typeof(string)))
					{
						return converter.ConvertToString(null, m_value);
					}
					else
					{
						// A literal whose converter cannot go to and from string displays as
						// empty.
						return string.Empty;
					}
				}
				// NullValue and any kind other than Reference or StringLiteral display as empty.
				return string.Empty;
			}
			set
			{
				SetValueFromText(value, TypeId);
			}
		}

		/// <summary>
		/// Sends that information to make up an element of this value.
		/// </summary>
		/// <param name="text">
		/// The text to use to create the value.  This can be a string literal or a
		/// reference.  References must always be listed in the format '@name', string
		/// literals should match the format for the type specified in the Type ID property.
		/// 
		/// Examples:
		///    Reference to an object named TestLimit: '@TestLimit'
		///    String literal of the word Hello: 'Hello'
		///    Integer literal equal to 4: '4'
		///    Integer literal in hexidecimal format, equal to 16: '10 (hexidecimal format)'
		/// </param>
		/// <param name="hintTypeId">
		/// IN: Name of class type to convert the textRepresentation into.  If this value is not null, it is
		/// used for the type, and the value's type identifier is set to this value. If the hint type id
		/// is null, the type of the value is used.
		/// 
		/// Note that this parameter may be changed by this method.
		/// </param>
		public void SetValueFromText(string text, string hintTypeId)
		{
			// Null text is treated as empty, and surrounding white space is ignored. Example: "
			// @Limit " becomes a reference named "Limit".
			string checkText = string.Empty;
			if (text != null)
			{
				checkText = text.Trim();
			}
			if (IsReference(checkText))
			{
				// The name is stored without the '@'.
				checkText = checkText.Substring(1);
				if (m_kind == TextKind.Reference)
				{
					if (m_value != null && m_value.ToString() == checkText)
					{
						return;
					}
				}
				// ElementValue.ValidateReference always throws, so only subclasses that override
				// it, such as NamedValue, accept reference text here.
				ValidateReference(checkText);
				if (this.AllowUndo)
				{
					this.RegisterUndoAction(
						new SerializedUndoAction(this, "value"));
				}
				m_kind = TextKind.Reference;
				m_value = checkText;
			}
			else
			{
				if (m_kind == TextKind.StringLiteral && m_value != null)
				{
					// Compares with the current display text. Re-entering "4" over the literal 4
					// returns early with no undo entry or event.
					if (Text == checkText)
					{
						return;
					}
				}
				// The hint is used for the conversion only, and this method does not assign
				// TypeId.
				if (hintTypeId == null || hintTypeId.Length == 0)
				{
					hintTypeId = TypeId;
				}
				else
				{
					ValidateTypeId(hintTypeId);
				}
				// Conversion happens before the undo entry, so text that fails to parse throws
				// with the state unchanged.
				object literalValue = GetLiteralValue(checkText, hintTypeId, TextKind.StringLiteral);
				if (this.AllowUndo)
				{
					this.RegisterUndoAction(
						new SerializedUndoAction(this, "value"));
				}
				m_kind = TextKind.StringLiteral;
				m_value = literalValue;
			}
			RaiseDefinitionChangeEvent();
		}
		private object GetLiteralValue(string literalString, string typeId, TextKind kind)
		{
			// A type id that does not resolve throws for every kind, including Reference and
			// NullValue.
			Type type = SequenceDefinition.GetType(typeId);
			object result = null;
			if (type == null)
			{
				throw new ArgumentException(SR.GetString("TypeIdInvalid", typeId));
			}

			switch (kind)
			{
				case TextKind.StringLiteral:
					TypeConverter converter = TypeDescriptor.GetConverter(type);
					if (converter.CanConvertFrom(typeof(string)))
					{
						// The back-conversion result is discarded. A value that cannot be turned
						// back into text throws here rather than later when displayed.
						result = converter.ConvertFromString(null, literalString);
						// attempt back conversion
						converter.ConvertToString(null, result);
					}
					else
					{
						throw new ArgumentException(SR.GetString("ValueCannotBeLiteral"));
					}
					break;
				case TextKind.Reference:
					result = literalString;
					break;
				case TextKind.XMLSerial:
					// XMLSerial text is SOAP-formatted. Any deserialization failure is rethrown as
					// ArgumentException with the cause as inner exception.
					SoapFormatter formatter = new SoapFormatter();
					MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(literalString));
					try
					{
						result = formatter.Deserialize(memoryStream);
					}
					catch (Exception exception)
					{
						throw new ArgumentException(SR.GetString("ValueErrorInSoapText"), exception);
					}
					finally
					{
						memoryStream.Close();
					}
					break;
				case TextKind.NullValue:
					break;
				default:
					throw new ArgumentException(SR.GetString("ValueKindUnsupported", m_kind));
			}
			return result;
		}
		/// <summary>
		/// Returns true if the text given represents a reference.  False otherwise.  (References have the
		/// form &lt;ws&gt;@&lt;references name&gt;, where &lt;ws&gt; means "white space").
		/// </summary>
		/// <param name="text">Text to test as a reference.</param>
		/// <returns>True if this is a reference</returns>
		public static bool IsReference(string text)
		{
			if (text == null)
			{
				return false;
			}
			text = text.Trim();
			// Only the first non-blank character is checked, so "@" alone counts as a reference
			// with an empty name.
			return text.Length > 0 && text[0] == '@';
		}
		/// <summary>
		/// Returns the value of this scalar in the general format assuming its type.  If the value is null, returns null.
		/// If the kind is TextKind.Reference, the name of the object is returned, which can be used to look up the
		/// value of the user.
		/// </summary>
		/// <returns>The value of an object named this ScalarValue to be resolved externally; null, A scalar, or an ICollection.</returns>
		public object GetValue()
		{
			if (m_kind == TextKind.Reference)
			{
				// A reference returns the bare name, without the '@'.
				return m_value;
			}
			// Make sure that the object is of the expected element type.
			// By way of example, during deserialization, the element value
			// sets up a reference to the 'Type' class when the element
			// value is referenced in a construct.  When this is
			// later deserialized in a system that does not have access to
			// this value it will fail.  So we need to convert the type from the
			// class type we have "Type" to the actual System.Type class.
			if (m_value != null && m_value.GetType() != m_elementType)
			{
				// need to fix the type
				m_elementType = SequenceDefinition.GetType(TypeId);

				// Conversion failures are swallowed and the stored value is returned as it is. On
				// success m_value is replaced, so this getter can change state.
				try
				{
					TypeConverter converter = TypeDescriptor.GetConverter(m_elementType);
					if (converter != null)
					{
						m_value = converter.ConvertFrom(m_value);
					}
				}
				catch (Exception)
				{
					// nothing to do
				}
			}
			return m_value;
		}
		/// <summary>
		/// Sets the value of this element to the given object values.  Sets up the text
		/// of the element, the kind, the type, and the value appropriately.
		/// If the value is null, then the kind is set to NullValue. If the value is non-null
		/// then kind of StringLiteral is used, type Id is set to the class of the value.
		/// Use the SetReference object if you wish to connect a reference.
		/// </summary>
		/// <param name="value">The value to use for this scalar.</param>
		public void SetValue(object value)
		{
			// An identical object or an equal value returns early, with no undo entry and no
			// change event.
			if (m_value == value)
			{
				return;
			}
			if (value != null && value.Equals(m_value))
			{
				return;
			}
			if (value == null)
			{
				if (this.AllowUndo)
				{
					this.RegisterUndoAction(
						new SerializedUndoAction(this, "value"));
				}
				m_kind = TextKind.NullValue;
				m_value = null;
				this.RaiseDefinitionChangeEvent();
			}
			else
			{
				Type objectType = value.GetType();
				TextKind kind = TextKind.StringLiteral;

				// The check applies only when a type id is set and resolved. Example: with element
				// type Int64, an Int32 value throws because Int64 is not assignable from Int32.
				if (TypeId != null && TypeId.Length > 0 && m_elementType != null)
				{
					if (!m_elementType.IsAssignableFrom(objectType))
					{
						throw new ArgumentException(SR.GetString("ElementValueNotAssignable",
							objectType.FullName, m_elementType.FullName));
					}
				}
				if (this.AllowUndo)
				{
					this.RegisterUndoAction(
						new SerializedUndoAction(this, "value"));
				}
				m_kind = kind;
				m_value = value;
				if (TypeId == null || TypeId.Length == 0)
				{
					TypeId = value.GetType().FullName;
				}
				this.RaiseDefinitionChangeEvent();
			}
		}

		/// <summary>
		/// The kind of text that this text element is composed of.
		/// </summary>
		[DefaultValue(TextKind.NullValue), Browsable(false)]
		public TextKind Kind
		{
			get
			{
				return m_kind;
			}
			set
			{
				// This setter has no same-value check, so every assignment records undo and raises
				// the change event.
				if (this.AllowUndo)
				{
					this.RegisterUndoAction(
						new PropertyUndoAction(this, "Kind"));
				}
				m_kind = value;
				this.RaiseDefinitionChangeEvent();
			}
		}
		#endregion
		#endregion

		#region Serialization Support

		private const string s_TextKindName = "kind";
		private const string s_TypeIdName = "type";
		private const int s_elementValueSerializationVersion = 1;
		/// <summary>
		/// Serializes the object data.
		/// </summary>
		/// <param name="serializer">Serializer to serialize object data into.</param>
		protected override void SerializeData(SequenceSerializer serializer)
		{
			serializer.SetDataVersion(typeof(ElementValue).FullName, s_elementValueSerializationVersion);
			// Kind is written only for Reference and XMLSerial. On load, a missing kind becomes
			// NullValue, and DeserializeData promotes it to StringLiteral when a value is present.
			if (this.Kind != TextKind.StringLiteral && this.Kind != TextKind.NullValue)
			{
				serializer.AddValue(s_TextKindName, this.Kind, true);
			}
			base.SerializeData(serializer);
			if (this.Kind == TextKind.Reference)
			{
				// References are written with their '@' prefix through Text.
				serializer.AddValue(string.Empty, this.Text, false);
			}
			else
			{
				// use the actual class for serialization, rather than the intermediate values.
				// that way we improve readability.

				if (TypeId.Length > 0)
				{
					serializer.AddValue(string.Empty, GetValue(),
						false, SequenceDefinition.GetType(TypeId));
				}
				else
				{
					serializer.AddValue(string.Empty, GetValue(), false);
				}
			}
		}
		/// <summary>
		/// Deserializes the object.
		/// </summary>
		/// <param name="serializer">Serializer to deserialize object data from.</param>
		protected override void DeserializeData(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_elementValueSerializationVersion, typeof(ElementValue).FullName);
			base.DeserializeData(serializer);
			bool oldState = AllowUndo;
			// Undo is off while restoring, so loading is not recorded as an edit.
			AllowUndo = false;
			if (this.Kind == TextKind.Reference)
			{
				string refName = serializer.GetString(string.Empty);
				if (IsReference(refName))
				{
					// Data written by SerializeData carries the '@'. A name without it is accepted
					// as it stands.
					m_value = refName.Substring(1);	// it's safe to assume no white space before @.
				}
				else
				{
					m_value = refName;
				}
			}
			else
			{				
				// use the actual class for deserialization, rather than the intermediate values.
				// that way we improve readability.
				m_value = serializer.GetValue(string.Empty, SequenceDefinition.GetType(TypeId));
				// This pairs with SerializeData omitting the kind for literals. A stored value
				// with no kind is a string literal.
				if (m_value != null && this.Kind == TextKind.NullValue)
				{
					m_kind = TextKind.StringLiteral;
				}
				m_elementType = SequenceDefinition.GetType(TypeId);
			}
			AllowUndo = oldState;
		}
		/// <summary>
		/// Deserializes the attributes, including the name, TypeId, comment, tag, and value.
		/// </summary>
		/// <param name="serializer">serializer to use to read the attributes.</param>
		protected override void DeserializeAttributes(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_elementValueSerializationVersion, typeof(ElementValue).FullName);
			// Kind is omitted for StringLiteral and NullValue, so its absence means NullValue
			// until DeserializeData sees a value.
			if (serializer.Contains(s_TextKindName))
			{
				Kind = (TextKind)serializer.GetValue(s_TextKindName, typeof(TextKind));
			}
			else
			{
				Kind = TextKind.NullValue;
			}
			base.DeserializeAttributes(serializer);
		}
		#endregion

		#region IValidatable interface
		/// <summary>
		/// Checks this object for consistency in its data members.
		/// </summary>
		/// <returns>A ProblemList if any problems were found, or null.</returns>
		public override ProblemList Validate()
		{
			ProblemList problems = null;
			// Exceptions from the type id or reference checks become problem entries rather than
			// propagating. The result is null when nothing is found.
			try
			{
				ValidateTypeId(TypeId);
				switch (m_kind)
				{
					case TextKind.StringLiteral:
					case TextKind.XMLSerial:
						object val = GetValue();
						if (val == null)
						{
							Problem.Add(ref problems, new Problem(new ProblemLocation("Value", ProblemIdKind.Property),
								SR.GetString("ValueTextConversionError", Text), 
								ProblemSeverity.Error,
								string.Empty, this.FullName));
						}
						break;
					case TextKind.Reference:
						ValidateReference(Text.Substring(1));
						break;
					case TextKind.NullValue:
						break;
					default:
						Problem.Add(ref problems, new Problem(new ProblemLocation("Kind", ProblemIdKind.Property),
							SR.GetString("ValueKindUnsupported", m_kind),
							ProblemSeverity.Error,
							string.Empty, this.FullName + ".Kind"));
						break;
				}
			}
			catch (Exception exception)
			{
				Problem problem = new ProblemExceptionWrapper(null, exception);
				problem.LocationHint = this.FullName;
				Problem.Add(ref problems, problem);
			}
			return problems;
		}

		private void ValidateTypeId(string typeId)
		{
			// An empty type id is accepted.
			if (typeId == null || typeId.Length == 0)
			{
				return;
			}
			Type type = SequenceDefinition.GetType(typeId);
			if (type == null)
			{
				throw new ArgumentException(SR.GetString("TypeIdInvalid", typeId));
			}
		}

		/// <summary>
		/// Validate whether the name given is a valid reference name for this definition.
		/// </summary>
		/// <param name="referenceName">reference name in question.</param>
		protected virtual void ValidateReference(string referenceName)
		{
			// A plain ElementValue accepts no references, so every name is rejected.
			throw new ArgumentException(
				SR.GetString("ReferenceErrorAssigningToValue",
				referenceName, TypeId));
		}
		#endregion		
	}

	/// <summary>
	/// This class represents a named text element.
	/// </summary>
	[TypeConverter(typeof(ElementConverter))] // specifies the type converter to use when displaying definitions
	public class NamedValue : ElementValue
	{
		// value related fields
		private ReferenceDirection m_direction = ReferenceDirection.In;

		#region Accessor Functions
		#region Object Properties

		/// <summary>
		/// The name of the ElementValue object.
		/// </summary>
		[Browsable(true)]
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
		/// Specifies whether this element should be passed to the internal sequence, is returned
		/// from the internal sequence, or both.
		/// </summary>
		public virtual ReferenceDirection Direction
		{
			get
			{
				return m_direction;
			}
			set
			{
				// Assigning the current direction records no undo and raises no event.
				if (value == m_direction)
				{
					return;
				}
				if (this.AllowUndo)
				{
					this.RegisterUndoAction(
						new SerializedUndoAction(this, "value"));
				}
				m_direction = value;
				RaiseDefinitionChangeEvent();
			}
		}

		/// <summary>
		/// Overrides the base class RaiseDefinitionChangeEvent to suppress the event
		/// in the case where this is an out parameter whose value is a scalar.
		/// </summary>
		protected override void RaiseDefinitionChangeEvent()
		{
			// For an Out value holding a literal this also silences change events from SetValue,
			// Text and Direction.
			if (Direction == ReferenceDirection.Out && Kind == TextKind.StringLiteral)
			{
				return;
			}
			base.RaiseDefinitionChangeEvent();
		}

		#endregion
		#endregion

		#region Serialization Support

		private const string s_directionName = "direction";
		private const int s_namedValueSerializationVersion = 1;
		/// <summary>
		/// Serializes the object data.
		/// </summary>
		/// <param name="serializer">Serializer to serialize object data into.</param>
		protected override void SerializeData(SequenceSerializer serializer)
		{
			serializer.SetDataVersion(typeof(NamedValue).FullName, s_namedValueSerializationVersion);
			// In is the default and is not written. DeserializeAttributes keeps In when the
			// attribute is missing.
			if (m_direction != ReferenceDirection.In)
			{
				serializer.AddValue(s_directionName, m_direction, true);
			}
			base.SerializeData(serializer);

		}
		/// <summary>
		/// Deserializes the object.
		/// </summary>
		/// <param name="serializer">Serializer to deserialize object data from.</param>
		protected override void DeserializeData(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_namedValueSerializationVersion, typeof(NamedValue).FullName);
			base.DeserializeData(serializer);
		}
		/// <summary>
		/// Deserializes the attributes, including the name, TypeId, comment, tag, and value.
		/// </summary>
		/// <param name="serializer">serializer to use to read the attributes.</param>
		protected override void DeserializeAttributes(SequenceSerializer serializer)
		{
			CheckVersion(serializer, s_namedValueSerializationVersion, typeof(NamedValue).FullName);
			if (serializer.Contains(s_directionName))
			{
				m_direction = (ReferenceDirection) serializer.GetValue(
					s_directionName, typeof(ReferenceDirection));
			}
			base.DeserializeAttributes(serializer);
		}
		#endregion

		#region IValidatable interface
		/// <summary>
		/// Validate whether the name given is a valid reference name for this definition.
		/// </summary>
		/// <param name="referenceName">Reference name in question.</param>
		protected override void ValidateReference(string referenceName)
		{
			// implemented on parent only.
			// if the parent is null, the reference must be a circular reference
			// that we cannot detect until after a top level sequence is
			// completed.
			if (AllowReferenceValidation && Builder != null)
			{
				Builder.ValidateReference(Parent, referenceName, SequenceDefinition.GetType(TypeId),
					m_direction);
			}
		}
		#endregion
	}
}
