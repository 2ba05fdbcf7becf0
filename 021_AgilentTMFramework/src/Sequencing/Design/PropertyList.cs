using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using Agilent.TMFramework.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
    /// <summary>
    /// Defines properties for SequenceDefinition
    /// </summary>
    [Serializable]
    public class PropertyList : DefinitionCollectionBase, ICustomTypeDescriptor
    {
        #region Data
        private string m_viewFilter = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates an empty list with no view filter, so the grid shows only the global variables.
        /// </summary>
        public PropertyList()
        {
        }
        /// <summary>
        /// Copies the item references of another list into this one; the item objects are shared
        /// and not cloned.
        /// </summary>
        public PropertyList(PropertyList value)
        {
            this.AddRange(value);
        }
        public PropertyList(PropertyDefinition[] value)
        {
            this.AddRange(value);
        }
        #endregion

        #region Core
        /// <summary>
        /// Used as the grid caption, so the text names the group being shown, or "Global Variables"
        /// when no filter is set.
        /// </summary>
        public override string ToString()
        {
            if (ViewFilter != null && ViewFilter.Length > 0)
            {
                return ViewFilter + " Variables";
            }
            else
            {
                return "Global Variables";
            }
        }

        /// <summary>
        /// Non-definition items yield an empty name rather than throwing.
        /// </summary>
        protected override string ItemName(object item)
        {
            if (item is PropertyDefinition)
            {
                return ((PropertyDefinition)item).Name;
            }

            // Return "" if name is not valid
            return string.Empty;
        }
        #endregion

        #region External interface
        /// <summary>
        /// Gets or sets the view filter.
        /// </summary>
        public string ViewFilter
        {
            get
            {
                return m_viewFilter;
            }
            set
            {
                // Assigning the same value does nothing; nothing else reacts to a change here.
                if (m_viewFilter != value)
                {
                    m_viewFilter = value;
                }
            }
        }

        /// <summary>
        /// Provides access to shortened property name.
        /// </summary>
        /// <param name="property">Property whose shortened name is queried.</param>
        /// <returns>Name with the view filter removed.</returns>
        /// <remarks>Uses the ViewFilter.</remarks>
        public string FilteredRelativeName(PropertyDefinition property)
        {
            // With no filter, only globals are shown, each under its full name; every other
            // property gets an empty name and is hidden.
            if (m_viewFilter == null ||
                m_viewFilter.Length == 0)
            {
                if (property.IsGlobal())
                {
                    return property.Name;
                }
                else
                {
                    return string.Empty;
                }
            }
            // The name must be strictly longer than the filter and begin with it, so a property
            // named exactly as the filter is hidden.
            if (property.Name.Length > m_viewFilter.Length &&
                property.Name.StartsWith(m_viewFilter))
            {
                // The match must end on a group boundary, so "Dut" does not match "DutX.Volts".
                // Either the filter already ends with '.' or the next character of the name is
                // '.'.
                if (m_viewFilter.EndsWith(".") ||
                    property.Name[m_viewFilter.Length] == '.')
                {
                    // Removes the filter and the '.' after it. For filter "Dut" and name
                    // "Dut.Volts" this gives "Volts". When the filter already ends with '.', as in
                    // "Dut.", only the filter is removed, so
                    // "Dut.Volts" also gives "Volts".
                    return property.Name.Remove(0, m_viewFilter.EndsWith(".") ? m_viewFilter.Length : m_viewFilter.Length + 1);
                }
            }
            return string.Empty;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The i-th item of the collection.
        /// </summary>
        /// <value><c>PropertyDefinition</c> at the passed in <span class="parameter">index</span>.</value>
        public PropertyDefinition this[int index]
        {
            get
            {
                return (PropertyDefinition)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the specified value to the end of the mappings collection.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>The mappings index.</returns>
        public int Add(PropertyDefinition value)
        {
            return List.Add(value);
        }

        /// <summary>
        /// Adds the items of the array to the end of the mappings collection.
        /// </summary>
        /// <param name="value"></param>
        public void AddRange(PropertyDefinition[] value)
        {
            // A null array throws; items are appended one at a time through Add, in array order.
            for (int i = 0; i < value.Length; i++)
            {
                Add(value[i]);
            }
        }

        /// <summary>
        /// Adds the contents of another PropertyList to the end of the mappings collection.
        /// </summary>
        /// <param name="value"></param>
        public void AddRange(PropertyList value)
        {
            // Walks by index rather than with foreach. When the same list is passed as the
            // argument, Count grows on every Add, so the loop never ends.
            for (int i = 0; i < value.Count; i++)
            {
                Add(value[i]);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the mappings collection contains the specified value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>True if the value is in the collection.</returns>
        public bool Contains(PropertyDefinition value)
        {
            return List.Contains(value);
        }

        /// <summary>
        /// Copies the mappings collection values to a one-dimensional Array instance at the
        /// specified index.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        public void CopyTo(PropertyDefinition[] array, int index)
        {
            ((ICollection)List).CopyTo(array, index);
        }

        /// <summary>
        /// Returns the index of a <see cref="PropertyDefinition"/> in
        /// the PropertyList.
        /// </summary>
        /// <param name="value">The <see cref="PropertyDefinition"/> to locate.
        /// </param>
        /// <returns>
        /// The index of the <see cref="PropertyDefinition"/> of <paramref name="value"/> 
        /// in the PropertyList, if found; otherwise, -1.
        /// </returns>
        public int IndexOf(PropertyDefinition value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Inserts a <see cref="PropertyDefinition"/> into the PropertyList at the specified index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public void Insert(int index, PropertyDefinition value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// Returns an enumerator that can iterate through 
        /// a <see cref="PropertyDefinition"/>.
        /// </summary>
        /// <returns>An enumerator.</returns>
        public PropertyDefinitionEnumerator GetEnumerator()
        {
            // Returns the typed enumerator, so foreach over a PropertyList gets PropertyDefinition
            // items without a cast.
            return new PropertyDefinitionEnumerator(this);
        }

        /// <summary>
        /// Removes a specific <see cref="PropertyDefinition"/> from the 
        /// <see cref="PropertyList"/>.
        /// </summary>
        /// <param name="value">The <see cref="PropertyDefinition"/> object to remove from 
        /// <see cref="PropertyList"/>.</param>
        /// <exception cref="ArgumentException">
        /// The specified <see cref="PropertyDefinition"/> was not found in the 
        /// <see cref="PropertyList"/>.
        /// </exception>
        public void Remove(PropertyDefinition value)
        {
            List.Remove(value);
        }
        #endregion

        #region ICustomTypeDescriptor Members
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Every descriptor reads through this same list, so the list itself is the owner for all
        /// of them.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor propertyDescriptor)
        {
            return this;
        }

        /// <summary>
        /// Attribute filtering is ignored; the view filter alone decides which properties are
        /// listed.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        /// <summary>
        /// Builds one descriptor per visible variable; any definition whose filtered name is empty
        /// is left out of the grid.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            // Use this when I want to filter.
            PropertyDescriptorCollection propertyDescriptorCollection = new PropertyDescriptorCollection(null);
            for (int index = 0; index < ((ICollection)List).Count; index++)
            {
                PropertyDefinition item = (PropertyDefinition)List[index];
                string shortName = this.FilteredRelativeName(item);
                if (shortName.Length > 0)
                {
                    // The descriptor holds the index, not the definition. If the list changes
                    // afterwards, the index can point at a different item or past the end.
                    CollectionPropertyDescriptor newPropertyDescriptor = new CollectionPropertyDescriptor(this, index, shortName);
                    propertyDescriptorCollection.Add(newPropertyDescriptor);
                }
            }

            return propertyDescriptorCollection;
        }
        #endregion

        #region Custom Property Descriptor
        /// <summary>
        /// Read-only grid row bound to one slot of the list. Each member checks the index against
        /// Count to cope with items deleted after the grid was built.
        /// </summary>
        public class CollectionPropertyDescriptor : PropertyDescriptor
        {
            private PropertyList m_propertyList = null;
            private int m_index = -1;
            public CollectionPropertyDescriptor(PropertyList propertyList, int index, string name)
                :
                base(name, null)
            {
                m_propertyList = propertyList;
                m_index = index;
            }

            public override AttributeCollection Attributes
            {
                get
                {
                    // Returns an empty attribute set, so the row carries no category, editor or
                    // browsable settings of its own.
                    return new AttributeCollection(null);
                }
            }

            public override bool CanResetValue(object component)
            {
                return true;
            }

            public override Type ComponentType
            {
                get
                {
                    return m_propertyList.GetType();
                }
            }

            public override string DisplayName
            {
                get { return base.Name; }
            }

            public override string Description
            {
                get
                {
                    // A stale index past the end of the list shows "<Deleted>" instead of
                    // throwing. A negative index is not checked.
                    if (m_index >= m_propertyList.Count)
                    {
                        return "<Deleted>";
                    }

                    // Shows the current value, the default value and the type id in the grid's
                    // description pane.
                    PropertyDefinition target = m_propertyList[m_index];
                    StringBuilder sb = new StringBuilder();
                    sb.Append("CurrentValue = ");
                    // Throws if CurrentValue or DefaultValue is null.
                    sb.Append(target.CurrentValue.ToString());
                    sb.Append("\r\nDefaultValue = ");
                    sb.Append(target.DefaultValue.ToString());
                    sb.Append("\r\nTypeId = '");
                    sb.Append(target.TypeId);
                    sb.Append("'");
                    return sb.ToString();
                }
            }

            public override object GetValue(object component)
            {
                if (m_index >= m_propertyList.Count)
                {
                    return null;
                }
                
                // The value is the definition object itself, so the grid can expand it.
                return m_propertyList[m_index];
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }

            public override string Name
            {
                get { return base.Name; }
            }

            public override Type PropertyType
            {
                get
                {
                    if (m_index >= m_propertyList.Count)
                    {
                        return null;
                    }
                    // Reports the runtime type of the definition, so a subclass gets its own
                    // converter and editor.
                    return m_propertyList[m_index].GetType();
                }
            }

            /// <summary>
            /// Reset copies the default value into the current value, even though the row is
            /// read-only.
            /// </summary>
            public override void ResetValue(object component)
            {
                if (m_index >= m_propertyList.Count)
                {
                    return;
                }

                PropertyDefinition target = m_propertyList[m_index];
                // Copy order matters: the source is DefaultValue and the destination is
                // CurrentValue.
                target.DefaultValue.CopyTo(target.CurrentValue);
            }

            public override bool ShouldSerializeValue(object component)
            {
                return true;
            }

            /// <summary>
            /// Does nothing; changes to values go through ResetValue or through the definition
            /// itself.
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion

        #region PropertyDefinitionEnumerator helper class
        /// <summary>
        /// Enumerator for a <see cref="PropertyDefinition"/>.
        /// </summary>
        public class PropertyDefinitionEnumerator : IEnumerator
        {
            private IEnumerator	baseEnumerator;
            private IEnumerable	temp;

            /// <summary>Initialize a new instance of the 
            /// <see cref="PropertyDefinitionEnumerator"/> class.</summary>
            /// <param name="mappings">The <see cref="PropertyList"/> 
            /// containing the <see cref="PropertyDefinition"/> 
            /// objects to enumerate.</param>
            public PropertyDefinitionEnumerator(PropertyList mappings)
            {
                // Casting to the non-generic interface calls the base collection's enumerator, not
                // this class's typed GetEnumerator, which would recurse.
                temp				= (IEnumerable)(mappings);
                baseEnumerator		= temp.GetEnumerator();
            }

            /// <summary>Gets the current 
            /// <see cref="PropertyDefinition"/> in the 
            /// <see cref="PropertyList"/>.</summary>
            public PropertyDefinition Current
            {
                get
                {
                    return (PropertyDefinition)(baseEnumerator.Current);
                }
            }

            object IEnumerator.Current
            {
                get
                {
                    return baseEnumerator.Current;
                }
            }

            /// <summary>Advances to the next 
            /// <see cref="PropertyDefinition"/> in the 
            /// <see cref="PropertyList"/>.</summary>
            public bool MoveNext()
            {
                // Explicit and public members both forward to the same base enumerator, so they
                // always agree.
                return baseEnumerator.MoveNext();
            }

            bool IEnumerator.MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            /// <summary>Resets the enumerator to its start in the 
            /// <see cref="PropertyList"/>.</summary>
            public void Reset()
            {
                baseEnumerator.Reset();
            }

            void IEnumerator.Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion
    }
}
