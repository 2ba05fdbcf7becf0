using System;
using System.Reflection;
using System.ComponentModel;

using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.Sequencing
{
    /// <summary>
    /// Encapsulates the retrieval and assignment of a referenced value
    /// in a sequence.
    /// </summary>
    public class ReferenceValueAccessor
    {
        /// <summary>
        /// Create a new <see cref="ReferenceValueAccessor"/>given the runtime
        /// root of a sequence and the reference path to a sequence value.
        /// </summary>
        /// <param name="runtimeRoot">
        /// <para>The root object in the sequence runtime hierarchy.</para>
        /// </param>
        /// <param name="valueDefinition" type="Agilent.TMFramework.Sequencing.Design.NamedDefinition">
        /// <para>The named definition from which the reference name was selected.</para>
        /// </param>
        /// <param name="referenceName">
        /// <para>The path to the property or member to access.</para>
        /// <para>Examples: "Counter", "Seq.LoopCtrl1.Elems[Counter].Count", etc.</para>
        /// </param>
        public ReferenceValueAccessor(SequenceRuntime runtimeRoot, NamedDefinition valueDefinition, string referenceName)
        {
            m_runtimeRoot = runtimeRoot;
            // A leading '@' marks a substitution reference and is not part of the path. A null
            // name throws NullReferenceException here, before the empty-name check below runs.
            if (referenceName.IndexOf("@") == 0)
            {
                // remove leading @ sign (indicates substitution reference)
                referenceName = referenceName.Substring(1);
            }

			m_originalReferenceName = referenceName;

			// The path is split on the trimmed name. Segment 0 is skipped for property references
			// and is kept for flow control references according to nameStartIndex.
			string[] referenceNames = referenceName.Split(new char[] {'.'});

            m_referenceName = referenceName;
            if (referenceName == null || referenceName.Length == 0)
            {
                throw new ArgumentException(SR.GetString("ReferenceNameMissing"), "referenceName");
            }
            if (runtimeRoot == null)
            {
				throw new NullReferenceException(SR.GetString("RuntimeRootMissing", referenceName));
            }

			// Find definition object referenced by reference name (may be in a subcontainer)
            NamedDefinition referenceDefinition = runtimeRoot.Definition.Builder.FindReferenceHostObjectDefinition(valueDefinition, referenceName);
            if (referenceDefinition == null)
            {
                throw new ArgumentException(SR.GetString("ReferenceNotFound", m_referenceName));
            }

			object topParentObject = null;
            Type parentObjectType = null;
            bool isSequenceProperty = false;
            int nameStartIndex = 1;
            if (referenceDefinition is PropertyDefinition)
            {
                // It's a sequence property

                // Reference must match property; might be a member of the property itself
                m_referenceName = referenceDefinition.FullName;

                // Runtime properties are keyed by FullName, so the reference name is switched to
                // that key before the lookup.
                SequenceProperty property = (SequenceProperty)m_runtimeRoot.Properties[m_referenceName];
                if (property != null)
                {
                    m_sequenceProperty = property;
                    isSequenceProperty = true;

                    // A bare property name needs no member walk. m_memberInfos stays null, so
                    // RefreshObjectReference returns at once and Get/Set go through
                    // m_sequenceProperty.
                    if (referenceName.IndexOf('.') < 0)
                    {
                        // Reference is directly to the property
                        return;
                    }

					// Reference is to a member of the sequence property value
                    topParentObject = property.GetValue(null);
                    // When the property has no value yet, its declared type id is used so the
                    // member walk can still resolve members by type.
                    if (topParentObject != null)
                    {
                        parentObjectType = topParentObject.GetType();
                    }
                    else
                    {
                        parentObjectType = SequenceDefinition.GetType(property.PropertyTypeId);
                    }

					nameStartIndex = 1;
                }
                else
                {
                    throw new ArgumentException(SR.GetString("ReferenceNotFound", m_referenceName));
                }
            }
			else if (referenceDefinition is FlowControlDefinition)
            {
				// It's a flow control reference

				topParentObject = m_runtimeRoot.FlowControls[referenceDefinition.FullName];
				if (topParentObject != null)
				{
					parentObjectType = topParentObject.GetType();
				}
				else
				{
					parentObjectType = SequenceDefinition.GetType(referenceDefinition.TypeId);
				}

				string simpleName = referenceDefinition.Name.Substring(referenceDefinition.Name.LastIndexOf('.')+1);

				nameStartIndex = 0;
                // Reference must match fully qualified name; might be a member of the flow control itself
				if (referenceNames.Length == 1 || referenceNames[0] != simpleName)
                {
                    m_referenceName = string.Format("{0}.{1}", referenceDefinition.FullName, referenceName);
					nameStartIndex = 0;
				}
				else
				{
					nameStartIndex = 1;
					// When the path starts with the simple name, that segment is replaced by the
					// FullName so nested flow controls are named fully, and the walk starts at
					// segment 1.
					if (referenceDefinition.Parent != null)
					{
						m_referenceName = string.Format("{0}.{1}", referenceDefinition.FullName, referenceName.Remove(0,referenceNames[0].Length + 1));
					}
					else
					{
						m_referenceName = referenceName;
					}
				}
			}

            // A property reference may have a null value and still go on with its declared type. A
            // flow control reference must exist at runtime.
            if (topParentObject == null && ! isSequenceProperty)
            {
                throw new ArgumentException(SR.GetString("ReferenceNotFound", m_referenceName));
            }

            SetMemberOwner(nameStartIndex, referenceNames, topParentObject, parentObjectType, referenceName);
        }

        /// <summary>
        /// Create a new <see cref="ReferenceValueAccessor"/>given the item object
        /// that owns the reference and the reference path to a sequence value.
        /// </summary>
        /// <param name="itemRuntime">
        /// <para>The sequence item object in the sequence runtime hierarchy.</para>
        /// </param>
        /// <param name="referenceName">
        /// <para>The path to the property or member to access.</para>
        /// <para>Examples: "Counter", "Seq.LoopCtrl1.Elems[Counter].Count", etc.</para>
        /// </param>
        public ReferenceValueAccessor(SequenceItemRuntime itemRuntime, string referenceName)
        {
            if (itemRuntime == null)
            {
                throw new ArgumentNullException("itemRuntime");
            }

            m_runtimeRoot = itemRuntime.RuntimeRoot;

			string[] referenceNames;

            if (m_runtimeRoot == null)
            {
                throw new NullReferenceException(SR.GetString("RuntimeRootMissing", referenceName));
            }

            if (referenceName.IndexOf("@") == 0)
            {
                // remove leading @ sign (indicates substitution reference)
                referenceName = referenceName.Substring(1);
            }

            if (referenceName == null || referenceName.Length == 0)
            {
                throw new ArgumentException(SR.GetString("ReferenceNameMissing"), "referenceName");
            }
            m_originalReferenceName = referenceName;

            referenceNames = referenceName.Split(new char[] {'.'});

            m_referenceName = referenceName;

			SetMemberOwner(0, referenceNames, itemRuntime, referenceName);
        }

        /// <summary>
        /// <para>The name of the referenced sequence property or member.</para>
        /// </summary>
        public string ReferenceName
        {
            get { return m_referenceName; }
        }


        /// <summary>
        /// <para>The type id of the referenced sequence property or member.</para>
        /// </summary>
        public string ReferenceTypeId
        {
            get
            {
                // With no member chain, this is a direct sequence property, so its type id comes
                // from the runtime property.
                if (m_memberInfos == null && m_runtimeRoot != null && m_runtimeRoot.Properties != null)
                {
                    SequenceProperty sequenceProperty = (SequenceProperty)m_runtimeRoot.Properties[m_referenceName];
                    if (sequenceProperty != null)
                    {
                        return sequenceProperty.PropertyTypeId;
                    }
                    else
                    {
                        return string.Empty;
					}
				}
                else if (m_property != null)
                {
                    return m_property.PropertyType.FullName;
                }
				else if (m_propertyDescriptor != null)
				{
					return m_propertyDescriptor.PropertyType.FullName;
				}
                else if (m_field != null)
                {
                    return m_field.FieldType.FullName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// <para>Get the value of the referenced sequence property or member.</para>
        /// </summary>
        /// <returns><para>The value of the referenced sequence property or member.</para></returns>
        public object GetReferenceValue()
        {
            // Intermediate objects may have changed since the last access, so the owner is
            // resolved again on every get.
            RefreshObjectReference();
            if (m_property != null)
            {
                if (m_property.CanRead)
                {
                    return m_property.GetValue(m_memberOwner, null);
                }
                else
                {
                    return null;
                }
            }
			else if (m_propertyDescriptor != null)
			{
				return m_propertyDescriptor.GetValue(m_memberOwner);
			}
            else if (m_field != null)
            {
                return m_field.GetValue(m_memberOwner);
            }
            else if (m_sequenceProperty != null)
            {
                return m_sequenceProperty.GetValue(null);
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// <para>Set the vaule of the referenced sequence property or member.</para>
        /// </summary>
        public void SetReferenceValue(object value)
        {
            // Writes to read-only properties or descriptors are silently ignored.
            RefreshObjectReference();
            if (m_property != null)
            {
                if (m_property.CanWrite)
                {
                    m_property.SetValue(m_memberOwner, value, null);
                }
			}
			else if (m_propertyDescriptor != null)
			{
				if (! m_propertyDescriptor.IsReadOnly)
				{
					m_propertyDescriptor.SetValue(m_memberOwner, value);
				}
			}
            else if (m_field != null)
            {
                m_field.SetValue(m_memberOwner, value);
            }
            else if (m_sequenceProperty != null)
            {
                m_sequenceProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Initialize the referenced owner of the property or field to be accessed.
        /// </summary>
        private void SetMemberOwner(int startNameIndex, string[] names, object parentObject, string referenceName)
        {
            Type parentObjectType = null;
            if(parentObject != null)
            {
                parentObjectType = parentObject.GetType();
            }
            SetMemberOwner(startNameIndex, names, parentObject, parentObjectType, referenceName);
        }


        /// <summary>
        /// Initialize the referenced owner of the property or field to be accessed.
        /// </summary>
        private void SetMemberOwner(int startNameIndex, string[] names, object parentObject, Type parentObjectType, string referenceName)
        {
			object owner = parentObject;
			int nameIndex = startNameIndex;

            m_topParentObject = parentObject;
			// startNameIndex equal to names.Length is allowed and gives an empty member chain.
			if (startNameIndex > names.Length)
			{
				// should never happen, but just in case
				throw new ArgumentException(string.Format("Internal error: startNameIndex > reference name subnames for '{0}'", referenceName));
			}

            // There is one slot per walked segment. RefreshObjectReference replays these to find
            // the owner again on each access.
            m_memberInfos = new object[names.Length - startNameIndex];


            if (parentObjectType == null)
            {
                throw new ArgumentNullException("parentObjectType");
            }
            Type nextParentObjectType = parentObjectType;

            // Each segment is tried first as a public property, then as a TypeDescriptor property
            // when the owner is ICustomTypeDescriptor, then as a field. If none matches, it throws
            // ReferenceNotFound. Intermediate values are read now, so a null intermediate owner
            // can fail later lookups.
            for (; nameIndex < names.Length; nameIndex++)
            {
                PropertyInfo property = nextParentObjectType.GetProperty(names[nameIndex]);
				if (property != null)
                {
					m_memberInfos[nameIndex - startNameIndex] = property;
                    if (nameIndex == names.Length-1)
					{
						m_property = property;
						m_memberOwner = owner;
						break;
					}
					owner = property.GetValue(owner, null);
                    nextParentObjectType = property.PropertyType;
				}

                // Check TypeDescriptor for a dynamic property also
				PropertyDescriptor propertyDescriptor = null;
                // Dynamic properties are found only on the live owner instance, not on the static
                // type.
                if (property == null && owner is ICustomTypeDescriptor)
				{
					PropertyDescriptorCollection propertyDescriptors = TypeDescriptor.GetProperties(owner);
					if (propertyDescriptors != null)
					{
						propertyDescriptor = propertyDescriptors.Find(names[nameIndex], false);
						if (propertyDescriptor != null)
						{
                            m_memberInfos[nameIndex - startNameIndex] = propertyDescriptor;
                            if (nameIndex == names.Length-1)
							{
								m_propertyDescriptor = propertyDescriptor;
								m_memberOwner = owner;
								break;
							}
							owner = propertyDescriptor.GetValue(owner);
                            nextParentObjectType = propertyDescriptor.PropertyType;
                        }
					}
				}

                if (property == null && propertyDescriptor == null)
                {
                    FieldInfo field = nextParentObjectType.GetField(names[nameIndex]);
					if (field != null)
					{
						m_memberInfos[nameIndex - startNameIndex] = field;
						if (nameIndex == names.Length-1)
						{
							m_field = field;
							m_memberOwner = owner;
							break;
						}
						owner = field.GetValue(owner);
						nextParentObjectType = field.FieldType;
					}
					else
					{
						throw new ArgumentException(SR.GetString("ReferenceNotFound", referenceName));
					}
                }
            }
        }

        /// <summary>
        /// Refreshes the owner of the property or field to be accessed.
        /// </summary>
        private void RefreshObjectReference()
        {
            // An empty chain means a direct sequence property, or a path with nothing left to
            // walk, so the cached owner is kept.
            if (m_memberInfos == null || m_memberInfos.Length == 0)
            {
                return;
            }

            // The sequence property value may have been replaced since construction, so the chain
            // is re-rooted on the current value.
            if (m_sequenceProperty != null)
            {
                m_topParentObject = m_sequenceProperty.GetValue(null);
                if (m_memberInfos.Length == 1)
                {
                    m_memberOwner = m_topParentObject;
                    return;
				}
			}

            object owner = m_topParentObject;
            // The walk stops before the last member, because that member is the one read or
            // written on the resulting owner.
            for (int index = 0; index < m_memberInfos.Length-1; index++)
            {
                object memberInfo = m_memberInfos[index];

				// Don't need the last member in this list because we know what type is
				// needed to read/write the original property or field on exit.
				if (memberInfo is PropertyInfo)
                {
                    PropertyInfo propertyInfo = memberInfo as PropertyInfo;
                    owner = propertyInfo.GetValue(owner, null);
                }
				else if (memberInfo is PropertyDescriptor)
				{
                    PropertyDescriptor propertyDescriptor = memberInfo as PropertyDescriptor;
					owner = propertyDescriptor.GetValue(owner);
				}
                else if (memberInfo is FieldInfo)
                {
					FieldInfo fieldInfo = memberInfo as FieldInfo;
                    owner = fieldInfo.GetValue(owner);
                }
                else
                {
					// should never happen, but just in case
					throw new ArgumentException(string.Format("Internal error: Invalid reflected property for '{0}'", m_originalReferenceName));
                }
            }

            m_memberOwner = owner;
        }

		private SequenceRuntime m_runtimeRoot;
        private string m_originalReferenceName;
        private string m_referenceName;
        private object[] m_memberInfos;
        private SequenceProperty m_sequenceProperty;
        private object m_topParentObject;
        private FieldInfo m_field;
        private PropertyInfo m_property;
		private PropertyDescriptor m_propertyDescriptor;
        private object m_memberOwner;
    }
}
