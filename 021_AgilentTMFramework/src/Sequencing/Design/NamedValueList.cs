/*
 * Keeps an ordered list of NamedValue items and shows them to property-grid style consumers
 * through ICustomTypeDescriptor. GetProperties turns each item into a
 * NamedValueListPropertyDescriptor that holds only the list and the item's position, so each
 * descriptor reads name, description and value from the list when asked. Descriptors stay matched
 * to their items only while the list is not reordered or shortened, and must be rebuilt after such
 * a change.
 */
using System;
using System.ComponentModel;

namespace Agilent.TMFramework.Sequencing.Design
{
	[Serializable]
	public class NamedValueList : DefinitionCollectionBase, ICustomTypeDescriptor
	{
		public NamedValueList()
		{
		}

		public NamedValueList(NamedValueList value)
		{
			this.AddRange(value);
		}

		public NamedValueList(NamedValue[] value)
		{
			this.AddRange(value);
		}

		/// <summary>
		/// Reports only the size; a list of three items gives "Count = 3".
		/// </summary>
		public override string ToString()
		{
			return string.Format("Count = {0}", this.List.Count);
		}

		/// <summary>
		/// Gives the name used for an item; anything that is not a NamedValue yields an empty
		/// string rather than an exception.
		/// </summary>
		protected override string ItemName(object item)
		{
			if (item is NamedValue)
			{
				return ((NamedValue)item).Name;
			}
			return string.Empty;
		}

		public NamedValue this[int index]
		{
			get
			{
				return ((NamedValue)(this.List[index]));
			}
			set
			{
				this.List[index] = value;
			}
		}

		public int Add(NamedValue value)
		{
			return this.List.Add(value);
		}

		public void AddRange(NamedValue[] value)
		{
			for (int i = 0; (i < value.Length); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}
		
		public void AddRange(NamedValueList value)
		{
			for (int i = 0; (i < value.Count); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}

		public bool Contains(NamedValue value)
		{
			return this.List.Contains(value);
		}
		
		public void CopyTo(NamedValue[] array, int index)
		{
			this.List.CopyTo(array, index);
		}
		
		public int IndexOf(NamedValue value)
		{
			return this.List.IndexOf(value);
		}
		
		public void Insert(int index, NamedValue value)
		{
			this.List.Insert(index, value);
		}
		
		public new NamedValueEnumerator GetEnumerator()
		{
			return new NamedValueEnumerator(this);
		}
		
		public void Remove(NamedValue value)
		{
			this.List.Remove(value);
		}

		#region ICustomTypeDescriptor implementation

		/// <summary>
		/// Each TypeDescriptor call passes true so the default reflection-based description comes
		/// back instead of calling into this ICustomTypeDescriptor implementation again, which
		/// would recurse.
		/// </summary>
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
		/// Every descriptor reads from this list itself, so the list is the owner whichever
		/// descriptor is passed.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor propertyDescriptor)
		{
			return this;
		}
		/// <summary>
		/// The attribute filter is ignored; the same per-item set comes back as with no filter.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetProperties();
		}
		/// <summary>
		/// Builds a new collection on each call, one descriptor per item in list order; for items A
		/// and B this gives descriptors for positions 0 and 1, named after each item's Name. Each
		/// item is cast to NamedValue, so any other item type throws InvalidCastException.
		/// </summary>
		public PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection m_properties = new PropertyDescriptorCollection(null);

			for (int i=0; i<this.List.Count; i++)
			{
				NamedValue value = (NamedValue)this.List[i];
				NamedValueListPropertyDescriptor valueDescriptor = new NamedValueListPropertyDescriptor(this, i, value.Name);
				m_properties.Add(valueDescriptor);
			}

			return m_properties;
		}
		#endregion

		/// <summary>
		/// Presents one list entry as a property, found by its position in the list at the time of
		/// each call rather than by a stored item reference.
		/// </summary>
		public class NamedValueListPropertyDescriptor : PropertyDescriptor
		{
			#region NamedValueListPropertyDescriptor class implementation
			private NamedValueList m_propertyList = null;
			private int m_index = -1;

			public NamedValueListPropertyDescriptor(NamedValueList propertyList, int index, string name) : base(name, null)
			{
				m_propertyList = propertyList;
				m_index = index;
			}

			public override AttributeCollection Attributes
			{
				get
				{
					return new AttributeCollection(null);
				}
			}

			public override bool CanResetValue(object component)
			{
				return false;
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
				get
				{
					NamedValue namedValue = m_propertyList[m_index];
					return namedValue.Name;
				}
			}
			public override string Description
			{
				get
				{
					NamedValue namedValue = m_propertyList[m_index];
	
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append("Value = ");
					sb.Append(namedValue.Text);
					sb.Append("\r\nTypeId = '");
					sb.Append(namedValue.TypeId);
					sb.Append("'");

					return sb.ToString();
				}
			}
			/// <summary>
			/// Returns the whole NamedValue item, not its Text, and PropertyType matches this by
			/// giving the item's runtime type.
			/// </summary>
			public override object GetValue(object component)
			{
				return m_propertyList[m_index];
			}
			
			public override bool IsReadOnly
			{
				get
				{
					return false;
				}
			}
			public override string Name
			{
				get 
				{ 
					return m_propertyList[m_index].Name; 
				}
			}

			public override Type PropertyType
			{
				get
				{
					return m_propertyList[m_index].GetType();
				}
			}
			/// <summary>
			/// ResetValue and SetValue do nothing, so although IsReadOnly is false, assignments
			/// through this descriptor leave the list unchanged.
			/// </summary>
			public override void ResetValue(object component)
			{
			}

			public override bool ShouldSerializeValue(object component)
			{
				return true;
			}
			public override void SetValue(object component, object value)
			{
			}
			#endregion
		}


		public class NamedValueEnumerator: System.Collections.IEnumerator
		{
			#region NamedValueEnumerator class implementation
			private System.Collections.IEnumerator baseEnumerator;
			private System.Collections.IEnumerable temp;
			/// <summary>
			/// Casting to IEnumerable reaches the collection's own enumerator rather than the
			/// hiding GetEnumerator on NamedValueList, which would construct another
			/// NamedValueEnumerator and recurse.
			/// </summary>
			public NamedValueEnumerator(NamedValueList mappings)
			{
				this.temp = ((System.Collections.IEnumerable)(mappings));
				this.baseEnumerator = this.temp.GetEnumerator();
			}
			public NamedValue Current
			{
				get
				{
					return ((NamedValue)(this.baseEnumerator.Current));
				}
			}
			
			object System.Collections.IEnumerator.Current
			{
				get
				{
					return baseEnumerator.Current;
				}
			}
			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}
			bool System.Collections.IEnumerator.MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
			void System.Collections.IEnumerator.Reset()
			{
				this.baseEnumerator.Reset();
			}
			#endregion
		}

	}
}
