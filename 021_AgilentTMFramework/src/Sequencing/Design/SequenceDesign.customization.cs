using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

namespace Agilent.TMFramework.Sequencing.Design
{
	public class PropertyDefinitionBuilder : MarshalByRefObject
	{
		private SequenceDefinition m_root;

		public PropertyDefinitionBuilder(SequenceDefinition root)
		{
			m_root = root;
		}
		
		// Since we are running in an appdomain, the lease timeout will expire and it'll be garbage collected!
		public override Object InitializeLifetimeService()  {return null;}

		public PropertyDefinition Find(string propertyName)
		{
			// Only a single leading '@' is stripped, so "@Count" and "Count" find the same
			// variable while "a@b" is looked up unchanged.
			if( propertyName.IndexOf("@") == 0 )
			{
				propertyName = propertyName.Substring(1);
			}
			
			if(m_root == null || m_root.Properties == null)
			{
				return null;
			}

			foreach( PropertyDefinition propertyDef in m_root.Properties )
			{
				if( propertyDef.Name == propertyName )
				{
					return propertyDef;
				}
			}
			
			return null;
		}

		public SequenceItemDefinition FindInitializeItem(string propertyName, string itemPrefix)
		{
			if(m_root == null)
			{
				return null;
			}
			// The initialize item list is taken as the first list of the second flow control; a
			// root with fewer flow controls or lists throws here.
			NamedItemList initItemList = m_root.FlowControls[1].ItemLists[0];

			foreach( SequenceItemDefinition itemDef in initItemList.Items )
			{
				// Prefix, suffix and total length must all match, so a name like prefix + "X" +
				// propertyName is not mistaken for this variable's item.
				if( itemDef.Name.StartsWith(itemPrefix) && itemDef.Name.EndsWith(propertyName) && itemDef.Name.Length == itemPrefix.Length + propertyName.Length )
				{
					return itemDef;
				}
			}
			return null;
		}

		public PropertyDefinition Create(string propertyName, string typeId, Access access)
		{
			PropertyDefinition newDef = new PropertyDefinition();
			newDef.AllowUndo = false;
			newDef.Name = propertyName;
			newDef.TypeId = typeId;
			newDef.DefaultValue = new ElementValue();
			newDef.DefaultValue.TypeId = typeId;
			newDef.DefaultValue.Parent = newDef;
			newDef.CurrentValue = new ElementValue();
			newDef.DefaultValue.CopyTo(newDef.CurrentValue);
			newDef.CurrentValue.Parent = newDef;
			newDef.UndoActionManager = m_root.UndoActionManager;
			newDef.AllowUndo = true;
			return newDef;
		}

		public void Add(PropertyDefinition propertyDefinition)
		{
			if(m_root == null || m_root.Properties == null || propertyDefinition == null)
			{
				return;
			}

			PropertyDefinition existPropDef = this.Find(propertyDefinition.Name);
			if( existPropDef != null )
			{
				if (existPropDef.TypeId == propertyDefinition.TypeId)
				{
					return;
				}
				else
				{
					throw new ArgumentException(SR.GetString("PropertyRedefinitionError", propertyDefinition.Name));
				}
			}

			m_root.Properties.Add(propertyDefinition);
		}

		public void Add(string propertyName, string typeId, Object defaultValue, Access access)
		{
			if(m_root == null || m_root.Properties == null)
			{
				return;
			}

			PropertyDefinition existPropDef = this.Find(propertyName);
			if( existPropDef != null )
			{
				if (existPropDef.TypeId == typeId)
				{
					return;
				}
				else
				{
					throw new ArgumentException(SR.GetString("PropertyRedefinitionError",propertyName));
				}
			}

			PropertyDefinition newDef = this.Create(propertyName, typeId, access);
			newDef.AllowUndo = false;
			if ( defaultValue != null )
			{
				newDef.DefaultValue.SetValue(defaultValue);
				newDef.CurrentValue.SetValue(defaultValue);
			}
			newDef.AllowUndo = true;
			m_root.Properties.Add(newDef);
		}

		public void Insert(int index, PropertyDefinition propertyDefinition)
		{
			if(m_root == null || m_root.Properties == null || propertyDefinition == null)
			{
				return;
			}

			PropertyDefinition existPropDef = this.Find(propertyDefinition.Name);
			if( existPropDef != null )
			{
				throw new ArgumentException(SR.GetString("PropertyRedefinitionError",propertyDefinition.Name));
			}

			m_root.Properties.Insert(index, propertyDefinition);
		}

		public void Delete(string propertyName)
		{
			Remove(propertyName);
		}

		public PropertyDefinition Remove(string propertyName)
		{
			if(m_root == null || m_root.Properties == null)
			{
				return null;
			}

			for( int i=0; i<m_root.Properties.Count; ++i )
			{
				PropertyDefinition propertyDef = m_root.Properties[i];
				if( propertyDef.Name == propertyName )
				{
					m_root.Properties.RemoveAt(i);
					return propertyDef;
				}
			}

			return null;
		}

		// Similar to SequencDefUtility.GetReferenceAlternates except it also returns X.Y. where X is the fully qualified
		// name of flow control items such that we can use a flowcontrol prefix.
		public ICollection GetMergedReferenceAlternates(NamedDefinition definition, bool filterType, ReferenceDirection referenceDirection)
		{
			if (definition == null || m_root == null)
			{
				return null;
			}

			SortedList namesList = new SortedList();

			// Checking for declared variables
			string startScope = string.Empty;
			if (definition.Parent != null)
			{
				startScope = definition.FullName;
			}

			Type expectedReferenceType = SequenceDefinition.GetType(definition.TypeId);

			// Walks outward one scope at a time: for "Main.Loop.Step" it checks "Main.Loop.Step",
			// then "Main.Loop", then "Main", so inner variables are listed before outer ones of
			// the same short name.
			while (startScope.Length > 0)
			{
				foreach (PropertyDefinition propertyDef in m_root.Properties)
				{
					if (!filterType || IsAssignmentCompatible(definition.Builder,expectedReferenceType, propertyDef.GetPropertyType(),referenceDirection))
					{
						// Together these two tests accept "Main.Loop.X" for scope "Main.Loop" but
						// reject "Main.Loop.Inner.X", which belongs to a deeper scope.
						if (propertyDef.Name.IndexOf(startScope) == 0 && //The startscope is found at the beginning of property name
							propertyDef.Name.LastIndexOf('.') == startScope.Length) //and there are no more .'s in the string after the startscope
						{
							string name = '@' + propertyDef.Name.Substring(propertyDef.Name.LastIndexOf('.') + 1); // only use last element of name.
							// The list is keyed on the short name, so the first (innermost) match
							// wins and later scopes cannot add a duplicate.
							if (namesList[name] == null)
							{
								namesList[name] = name;
							}
						}
					}
				}

				int index = startScope.LastIndexOf('.');
				if (index != -1)
				{
					startScope = startScope.Substring(0, index);
				}
				else
				{
					startScope = string.Empty;
				}
			}

			// Root variables have no '.' in their name and are visible from every scope, so they
			// are added after the scoped ones.
			foreach (PropertyDefinition propertyDef in m_root.Properties)
			{
				if (!filterType || IsAssignmentCompatible(definition.Builder, expectedReferenceType, propertyDef.GetPropertyType(), referenceDirection))
				{
					if (propertyDef.Name.IndexOf('.') == -1)
					{
						// No '.'s which means it in visible in the root, only need to add it if not currently in the list
						string name = '@' + propertyDef.Name;
						if (namesList[name] == null)
						{
							namesList[name] = name;
						}
					}
				}
			}

			// Checking for declared variables as overrides in flow controls 
			NamedDefinition stopScope;
			// Every flow control on the path up to the root contributes its default overrides,
			// since those act as variables declared by that block.
			for (stopScope = definition; stopScope != null; stopScope = stopScope.Parent)
			{
				if (stopScope is FlowControlDefinition)
				{
					NamedValueList defaultOverrides = m_root.Builder.SequenceItem.BuildDefaultOverrides(stopScope.TypeId);
					foreach (NamedValue nv in defaultOverrides)
					{
						Type scopedVarType = SequenceDefinition.GetType(nv.TypeId);
						if (!filterType || IsAssignmentCompatible(definition.Builder, expectedReferenceType, scopedVarType, referenceDirection))
						{
							// Add the declared variable 
							string name = '@' + nv.Name;
							if (namesList[name] == null)
							{
								namesList[name] = name;
							}
						}
					}
				}
			}
			return namesList.Values;
		}

		private bool IsAssignmentCompatible(SequenceDefinitionBuilder builder, Type expectedType, Type referenceType, ReferenceDirection referenceDirection)
		{
			if (expectedType == null || referenceType == null)
			{
				return false;
			}

			// Identical types need no builder, so this test still succeeds when the definition has
			// no builder.
			if (expectedType == referenceType)
			{
				return true;
			}

			if (builder == null)
			{
				return false;
			}

			return builder.IsAssignmentCompatible(expectedType, referenceType, referenceDirection);
		}

		public bool IsSerializedDefinitionDataPresent(string serializedSequenceDefinition)
		{
			SequenceDefinition newDef = m_root.Builder.DeserializeSequenceDefinition(serializedSequenceDefinition);
			if (newDef == null || newDef.Properties == null || (newDef.Properties.Count == 0))
			{
				return false;
			}

			return true;
		}

		private bool IsDataObjectDataPresent(IDataObject obj)
		{
			if (obj == null || m_root == null)
			{
				return false;
			}

			// The clipboard format name is the full type name; a non-string payload under that
			// name throws, which the caller turns into false.
			return this.IsSerializedDefinitionDataPresent((string) obj.GetData("Agilent.TMFramework.Sequencing.Design.SequenceDefinition"));
		}

		public bool IsClipboardDataPresent()
		{
			try
			{
				// Clipboard access can throw (for example when another process holds it or the
				// thread is not STA), so any failure reports no data.
				return this.IsDataObjectDataPresent(Clipboard.GetDataObject());
			}
			catch
			{
				return false;
			}
		}

		// index is the index before which to insert (use GetCount for appending)
		public void InsertProperties(int index, string serializedSequenceDefinition, string scopePrefix)
		{
			if (m_root == null)
			{
				return;
			}

			SequenceDefinition newDef = m_root.Builder.DeserializeSequenceDefinition(serializedSequenceDefinition);
			if (newDef == null || newDef.Properties == null)
			{
				return;
			}

			// First, build the mapping for names, so we can do the copy and fix the names in one pass
			m_root.Builder.DefinitionSubset.BuildPropertiesInsertNameMap(newDef, scopePrefix);

			// Now, do the copy
			foreach (PropertyDefinition propertyDef in newDef.Properties)
			{
				PropertyDefinition newPropertyDef = m_root.Builder.DefinitionSubset.CloneSerializableObject(propertyDef) as PropertyDefinition;
				newPropertyDef.Name = m_root.Builder.DefinitionSubset.MapName(newPropertyDef.Name);
				// The index is advanced after each insert so pasted variables keep their clipboard
				// order.
				m_root.Properties.Insert(index++, newPropertyDef);

				//Need to copy the init items too ...
				if (scopePrefix == null || scopePrefix.Length == 0)
				{
					//First copy "create" item for this variable
					SequenceItemDefinition initItem = newDef.Builder.Property.FindInitializeItem(propertyDef.Name, SequenceDefinition.CreationItemPrefix);
					if( initItem != null )
					{
						SequenceItemDefinition newInitItem = m_root.Builder.DefinitionSubset.CloneSerializableObject(initItem) as SequenceItemDefinition;
						m_root.Builder.DefinitionSubset.MapNames(newInitItem, "Initialize", "Items");
						// The name is rebuilt from the mapped variable name so the item stays
						// paired with the renamed variable for FindInitializeItem.
						newInitItem.Name = SequenceDefinition.CreationItemPrefix + newPropertyDef.Name;
						NamedItemList itemList = m_root.Builder.FlowControl.FindItemList("Initialize", "Items");
						if( itemList !=  null )
						{
							itemList.Items.Add(newInitItem);
						}
					}

					//Second copy "createTimeout" item for this variable
					initItem = newDef.Builder.Property.FindInitializeItem(propertyDef.Name, SequenceDefinition.CreateTimeoutPrefix);
					if( initItem != null )
					{
						SequenceItemDefinition newInitItem = m_root.Builder.DefinitionSubset.CloneSerializableObject(initItem) as SequenceItemDefinition;
						m_root.Builder.DefinitionSubset.MapNames(newInitItem, "Initialize", "Items");
						newInitItem.Name = SequenceDefinition.CreateTimeoutPrefix + newPropertyDef.Name;
						NamedItemList itemList = m_root.Builder.FlowControl.FindItemList("Initialize", "Items");
						if( itemList !=  null )
						{
							itemList.Items.Add(newInitItem);
						}
					}
				}
			}
		}
	}

	public class FlowControlDefinitionBuilder : MarshalByRefObject
	{
		private SequenceDefinition m_root;

		public FlowControlDefinitionBuilder(SequenceDefinition root)
		{
			m_root = root;
		}
		
		// Since we are running in an appdomain, the lease timeout will expire and it'll be garbage collected!
		public override Object InitializeLifetimeService()  {return null;}

		// Creates a flowcontrol, but does not insert it into the sequence definition
		// flowcontrolName - The [not-fully-qualified] name for the new flowcontrol (all items in a definition are FQ except for the top-level containing flowcontrol)
		// typeId - the type name for the flowcontrol
		public FlowControlDefinition Create(string flowcontrolName, string typeId, FlowControlUse use)
		{
			if(m_root == null)
			{
				return null;
			}

			Type itemType = SequenceDefinition.GetType(typeId);

			// An unknown type id yields null rather than a flow control with no item lists.
			if( flowcontrolName == null || flowcontrolName == string.Empty || itemType == null )
			{
				return null;
			}
					
			FlowControlDefinition newDef = new FlowControlDefinition();
			newDef.AllowUndo = false;
			newDef.Name = flowcontrolName;
			newDef.BuildItemLists(typeId);
			newDef.Use = use;
			newDef.AllowUndo = true;
			return newDef;
		}

		// Use this to add a flow control to the root sequence definition
		internal void Add(FlowControlDefinition flowcontrol)
		{
			if(m_root == null || flowcontrol == null)
			{
				return;
			}

			// Flow control names must be unique; a second definition with the same name is refused
			// rather than ignored.
			FlowControlDefinition existFlowcontrolDef = this.Find(flowcontrol.Name);
			if( existFlowcontrolDef != null )
			{
				throw new ArgumentException(SR.GetString("FlowControlRedefinitionError", flowcontrol.Name));
			}

			m_root.FlowControls.Add(flowcontrol);
		}

		// Adds a flow control that is scoped inline to the requesting item.
		public void AddInline(NamedDefinition requestor, FlowControlDefinition flowcontrol)
		{
			if(m_root == null || requestor == null || flowcontrol == null)
			{
				return;
			}

			flowcontrol.Use = FlowControlUse.Inline;
			// An inline flow control takes the requestor's full name, which ties it to that one
			// item and makes a second inline block for the same item fail in Add.
			flowcontrol.Name = requestor.FullName;
			if (requestor is SequenceItemDefinition)
			{
				// HostObject might allow subtypes of the expected value to be used, so reference validation is suspended

				m_root.Builder.AllowReferenceValidation = false;
				((SequenceItemDefinition)requestor).HostObject = requestor.Name;
				m_root.Builder.AllowReferenceValidation = true;
			}
			Add(flowcontrol);
		}

		public void AddShared(FlowControlDefinition flowcontrol)
		{
			if(m_root == null || flowcontrol == null || flowcontrol.Name == null || flowcontrol.Name.Length == 0 )
			{
				return;
			}

			flowcontrol.Use = FlowControlUse.Shared;

			// The prefix is added only when not already present, so calling this twice on the same
			// definition does not give "Shared.Shared.".
			if( flowcontrol.Name.IndexOf("Shared.") != 0 )
			{
				flowcontrol.Name = "Shared." + flowcontrol.Name;
			}
			Add(flowcontrol);
		}

		public void AddExternal(FlowControlDefinition flowcontrol)
		{
			if(m_root == null || flowcontrol == null || flowcontrol.Name == null || flowcontrol.Name.Length == 0 )
			{
				return;
			}

			flowcontrol.Use = FlowControlUse.External;

			if( flowcontrol.Name.IndexOf("External.") != 0 )
			{
				flowcontrol.Name = "External." + flowcontrol.Name;
			}
			Add(flowcontrol);
		}

		public FlowControlDefinition Remove(string flowcontrolName)
		{
			if(m_root == null || m_root.FlowControls == null)
			{
				return null;
			}

			FlowControlDefinition flowcontrol = null;
			for( int i=0; i<m_root.FlowControls.Count; ++i )
			{
				flowcontrol = m_root.FlowControls[i];
				if( flowcontrol.Name == flowcontrolName )
				{
					m_root.FlowControls.RemoveAt(i);
					return flowcontrol;
				}
			}
			return null;
		}

		public void Delete(string flowcontrolName)
		{
			if(m_root == null || m_root.FlowControls == null)
			{
				return;
			}

			FlowControlDefinition flowcontrol = null;
			for( int i=0; i<m_root.FlowControls.Count; ++i )
			{
				flowcontrol = m_root.FlowControls[i];
				if( flowcontrol.Name == flowcontrolName )
				{
					m_root.FlowControls.RemoveAt(i);
					return;
				}
			}
		}

		public FlowControlDefinition Find(string flowcontrolName)
		{
			if(m_root == null || m_root.FlowControls == null)
			{
				return null;
			}

			foreach( FlowControlDefinition flowcontrol in m_root.FlowControls )
			{
				if( flowcontrol.Name == flowcontrolName )
				{
					return flowcontrol;
				}
			}
			return null;
		}
		
		public NamedItemList FindItemList(string flowcontrolName, string itemListName)
		{
			if(m_root == null)
			{
				return null;
			}

			FlowControlDefinition flowcontrol = m_root.Builder.FlowControl.Find(flowcontrolName);
			if( flowcontrol == null )
			{
				return null;
			}

			NamedItemList itemList = null;
			foreach( NamedItemList item in flowcontrol.ItemLists )
			{
				if( item.Name == itemListName )
				{
					itemList = item;
					break;
				}
			}

			return itemList;
		}
	}

	public class SequenceItemDefinitionBuilder : MarshalByRefObject
	{
		private static Object m_synchLock = new Object();
		private SequenceDefinition m_root;

		public SequenceItemDefinitionBuilder(SequenceDefinition root)
		{
			m_root = root;
		}
		
		// Since we are running in an appdomain, the lease timeout will expire and it'll be garbage collected!
		public override Object InitializeLifetimeService()  {return null;}

		// The methodcall's value will be set from the ElementValues of the parameters in the method call
		public MethodCallDefinition CreateMethodCallDefinition(string interfaceId, MethodBase mInfo, Type returnType)
		{
			if(m_root == null)
			{
				return null;
			}

			if( interfaceId == null || interfaceId == string.Empty || mInfo == null )
			{
				return null;
			}

			MethodCallDefinition methodCallDef = new MethodCallDefinition();
			methodCallDef.InterfaceId = interfaceId;
			// Reflection reports constructors as ".ctor", which is not usable as an element name.
			if( mInfo.Name == ConstructorInfo.ConstructorName )
			{
				// This is a constructor!  Name it after the declaring type, or just call it "Constructor"
				methodCallDef.MethodName = mInfo.DeclaringType.Name;
				try
				{
					Validation.ValidateName(methodCallDef.MethodName);
					// Constructor names are not valid elements names
				}
				catch
				{
					methodCallDef.MethodName = "Constructor";
				}
			}
			else
			{
				methodCallDef.MethodName = mInfo.Name;
			}

			// Add parameters to method call
			ParameterInfo[] pInfos = mInfo.GetParameters();

			int iNumArgs = 0;
			// A non-void return type adds one Out parameter at position 0, ahead of the reflected
			// parameters; AddCreationItem relies on that slot.
			if( returnType != null && returnType != typeof(void) )
			{
				iNumArgs = 1;	//Need at least one output argument!
			}

			if( pInfos != null )
			{
				iNumArgs += pInfos.Length;
			}

			NamedValueList parameters = new NamedValueList();
			parameters.Parent = methodCallDef;

			NamedValue namedValue = null;
			if( returnType != null && returnType != typeof(void) )
			{
				namedValue = new NamedValue();
				namedValue.Name = methodCallDef.MethodName + "_Return";
				namedValue.TypeId = returnType.FullName;
				namedValue.Direction = ReferenceDirection.Out;
				parameters.Add(namedValue);
			}

			if( pInfos != null && pInfos.Length > 0)
			{
				for( int iParam = 0; iParam < pInfos.Length; ++iParam )
				{
					ParameterInfo pInfo = pInfos[iParam];
					namedValue = new NamedValue();

					string paramName = pInfo.Name;

					// Make sure that the name is a valid element name so we can safely use it
					if( paramName == null || paramName.Length == 0  )
					{
						// Unnamed parameters get positional names, for example the third one
						// becomes "Parameter2".
						paramName = "Parameter" + iParam.ToString();
					}

					if( pInfo.IsRetval )
					{
						namedValue.Name = paramName + "_Return";
					}
					else
					{
						namedValue.Name = paramName;
					}

					namedValue.TypeId = pInfo.ParameterType.FullName;
					// DBNull and Missing both mean no default was declared; only a real default is
					// copied.
					if (pInfo.DefaultValue != System.DBNull.Value && !(pInfo.DefaultValue is Missing))
					{
						try
						{
							// Invalid argument exception will be thrown if this parameter is a reference type and the object that is passed
							// in is the [DefaultParameterValue(null)] value.
							namedValue.SetValue(pInfo.DefaultValue);
						}
						catch (Exception)
						{
							// Default values that cannot be stored are left unset
						}
					}

					// ByRef is checked first because C# out parameters are also ByRef, so they are
					// reported as InOut, not Out.
					if( pInfo.ParameterType.IsByRef )
					{
						namedValue.Direction = ReferenceDirection.InOut;
					}
					else if( pInfo.IsOut )
					{
						namedValue.Direction = ReferenceDirection.Out;
					}

					parameters.Add(namedValue);
				}
			}

			// A call with no return value and no parameters keeps Parameters unset instead of
			// holding an empty list.
			if( iNumArgs > 0 )
			{
				methodCallDef.Parameters = parameters;
			}

			return methodCallDef;
		}

		//The NamedValueList returned from here, will have ElementValues containing the defaults for the items.
		//These values are to be stored only if they differ from the defaults (null value)
		public NamedValueList BuildDefaultOverrides(string typeId)
		{
			if( typeId == null || typeId.Length == 0 )
			{
				return null;
			}

			Type classType = SequenceDefinition.GetType(typeId);
			if( classType == null )
			{
				return null;
			}

			Object obj = null;
			try
			{
				// Defaults are read from a fresh instance, so the type needs a public
				// parameterless constructor; any failure gives null, not an empty list.
				obj = Activator.CreateInstance(classType);
			}
			catch
			{
				return null;
			}
			
			if( obj == null )
			{
				return null;
			}

			//Then get the default values (for overriding on the sequence item itself)
			PropertyInfo[] pInfos = classType.GetProperties(BindingFlags.Public|BindingFlags.Instance|BindingFlags.DeclaredOnly);
			NamedValueList defaultOverrides = new NamedValueList();
			foreach( PropertyInfo pInfo in pInfos )
			{
				object[] attrs = pInfo.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), true);
				bool isAttrBrw = true;
				// A property without a Browsable attribute counts as browsable; only
				// [Browsable(false)] hides it.
				if(attrs.Length > 0) 
				{
					foreach(object attr in attrs) 
					{
						if(attr is System.ComponentModel.BrowsableAttribute) 
						{
							isAttrBrw = ((System.ComponentModel.BrowsableAttribute)attr).Browsable;
							break;
						}
					}
				}
				
				if(isAttrBrw) 
				{
					object oValue = null;
					if (pInfo.CanRead) 
					{ 
						oValue = pInfo.GetValue(obj, null); 
					}
					NamedValue defaultOverride = new NamedValue();
					defaultOverride.Name = pInfo.Name;
					defaultOverride.TypeId = pInfo.PropertyType.FullName;
					// Values the serializer cannot store are left unset, but the override is still
					// listed with its name and type.
					if (SequenceSerializer.IsSerializable(oValue)) 
					{
						defaultOverride.SetValue(oValue);
					}

					if( pInfo.CanWrite  )
					{
						if( pInfo.CanRead )
						{
							defaultOverride.Direction = ReferenceDirection.InOut;
						}
						else
						{
							defaultOverride.Direction = ReferenceDirection.In;
						}
					}
					else 
					{
						if( pInfo.CanRead )
						{
							defaultOverride.Direction = ReferenceDirection.Out;
						}
						else
						{
							// A property that is neither readable nor writable is dropped.
							continue;
						}
					}

					defaultOverrides.Add(defaultOverride);
				}
			}
		
			return defaultOverrides;
		}

		public SequenceItemDefinition CreateSequenceItem(string name, string hostObject, MethodCallDefinition methodCall, NamedValueList overrides)
		{
			if(m_root == null)
			{
				return null;
			}

			SequenceItemDefinition newDef = new SequenceItemDefinition();
			newDef.Name = name;
			newDef.ReportingName = name;
			// HostObject might allow subtypes of the expected value to be used

			m_root.Builder.AllowReferenceValidation = false;
			newDef.HostObject = hostObject;
			newDef.MethodCall = methodCall;
			newDef.Properties = overrides;
			m_root.Builder.AllowReferenceValidation = true;
			return newDef;
		}

		// Use derived item types when you need to set some properties on the item
		// such as clockskew, measurement data name, etc.
		public SequenceItemDefinition CreateDerivedSequenceItem(Type derivedItemType, string name, string hostObject, MethodCallDefinition methodCall, NamedValueList overrides)
		{
			// Only SequenceItemDefinition or a subclass is accepted; other types give null instead
			// of a cast failure.
			if(m_root == null || derivedItemType == null || (derivedItemType != typeof(SequenceItemDefinition) && !derivedItemType.IsSubclassOf(typeof(SequenceItemDefinition))))
			{
				return null;
			}

			SequenceItemDefinition newDef = null;
			try
			{
				newDef = (SequenceItemDefinition) Activator.CreateInstance(derivedItemType);
			}
			catch(Exception)
			{
				return null;
			}

			newDef.Name = name;
			newDef.ReportingName = name;
			newDef.HostObject = hostObject;
			newDef.MethodCall = methodCall;
			newDef.Properties = overrides;
			return newDef;
		}

		public SequenceItemDefinition AddCreationItem(PropertyDefinition variable, string constructorTypeId)
		{
			string variableName = variable.Name;
			string variableTypeId = variable.TypeId;
			
			Type variableType = SequenceDefinition.GetType(variableTypeId);
			if( variableType == null )
			{
				return null;
			}

			Type constructorType = SequenceDefinition.GetType(constructorTypeId);
			if( constructorType == null )
			{
				// An unknown constructor type falls back to constructing the variable's own type.
				constructorTypeId = variableTypeId;
				constructorType = variableType;
			}
			
			// Can't create instances of these root types
			if( variableType.IsPrimitive )
			{
				return null;
			}

			// Strings get an empty default instead of a creation step, and only when the default
			// is unset.
			if( variableType.Equals(typeof(string)) )
			{
				//String variables don't need creation, but to keep things simple,
				//we give them blank strings
				if( variable.DefaultValue != null && variable.DefaultValue.GetValue() == null )
				{
					variable.DefaultValue.SetValue(string.Empty);
				}
				return null;
			}

			// If this has an existing default value, don't bother creating it
			if( variable.DefaultValue != null && variable.DefaultValue.GetValue() != null )
			{
				return null;
			}

			SequenceItemDefinition newItem = null;

			MethodBase constructorProvider = null;

			// Attempt to find an applicable public constructor on the type
			if( variableType == constructorType || constructorType.IsSubclassOf(variableType) || constructorType.GetInterface(variableTypeId) != null )
			{
				ConstructorInfo[] cInfos = constructorType.GetConstructors();
				foreach(ConstructorInfo cInfo in cInfos)
				{
					if( cInfo.GetParameters().Length == 0 )
					// Only do parameterless version for the moment
					{
						constructorProvider = cInfo;
						break;
					}
				}

				if( constructorProvider == null && cInfos.Length > 0)
				{
					// Without a parameterless constructor the first one is taken; its parameters
					// become item parameters to be filled in later.
					constructorProvider = cInfos[0];
				}
			}

			// If we still have no constructor, attempt to find an applicable public static member
			if( constructorProvider == null )
			{
				MethodInfo[] mInfos = constructorType.GetMethods(BindingFlags.Public|BindingFlags.Static);
				foreach(MethodInfo mInfo in mInfos)
				{
					Type retType = mInfo.ReturnType;
					// The first public static method whose return type fits the variable is used
					// as a factory.
					if( retType != null && (variableType == retType || retType.IsSubclassOf(variableType) || retType.GetInterface(variableTypeId) != null))
					{
						constructorProvider = mInfo;
						break;
					}
				}
			}

			if( constructorProvider == null )
			{
				return null;
			}

			MethodCallDefinition methodCall = this.CreateMethodCallDefinition(constructorTypeId, constructorProvider, variableType);

			//Hook up the Return value to the property value!
			methodCall.Parameters[0].SetReference(
				m_root,
				variableName,
				ReferenceDirection.Out);

			newItem = this.CreateSequenceItem(
				SequenceDefinition.CreationItemPrefix + variableName,
				string.Empty,
				methodCall,
				null);

			//Private and local variables are automated.  Variables in root scope of sequence are public and must be overridden when the sequence is called.
			if (variable.Access == Access.Public)
			{
				newItem.Enabled = false;
				newItem.Comment = "Enable this item to run the sequence standalone. " +
					"Leave it disabled if the sequence will be called from another sequence.";
			}

			// Same fixed position as FindInitializeItem: the first list of the second flow
			// control.
			NamedItemList listItem = m_root.FlowControls[1].ItemLists[0];
			listItem.Items.Add(newItem);
			return newItem;
		}


		public void AddSequenceItem(string flowcontrolName, string itemListName, SequenceItemDefinition item)
		{
			if(m_root == null)
			{
				return;
			}

			NamedItemList namedItemList = m_root.Builder.FlowControl.FindItemList(flowcontrolName, itemListName);
			if( namedItemList == null )
			{
				throw new ArgumentException(SR.GetString("ItemListNotFound", itemListName, flowcontrolName));
			}

			namedItemList.AddItem(item);
		}

		public void InsertSequenceItem(string flowcontrolName, string itemListName, int itemIndex, SequenceItemDefinition item)
		{
			if(m_root == null)
			{
				return;
			}

			NamedItemList namedItemList = m_root.Builder.FlowControl.FindItemList(flowcontrolName, itemListName);
			if( namedItemList == null )
			{
				throw new ArgumentException(SR.GetString("ItemListNotFound", itemListName, flowcontrolName));
			}

			namedItemList.InsertItem(item, itemIndex);
		}
		
		public void DeleteSequenceItem(string flowcontrolName, string itemListName, int itemIndex)
		{
			if(m_root == null)
			{
				return;
			}

			NamedItemList namedItemList = m_root.Builder.FlowControl.FindItemList(flowcontrolName, itemListName);
			if( namedItemList == null )
			{
				throw new ArgumentException(SR.GetString("ItemListNotFound",itemListName,flowcontrolName));
			}

			namedItemList.DeleteItem(itemIndex);
		}

		public SequenceItemDefinition RemoveSequenceItem(string flowcontrolName, string itemListName, int itemIndex)
		{
			if(m_root == null)
			{
				return null;
			}

			NamedItemList namedItemList = m_root.Builder.FlowControl.FindItemList(flowcontrolName, itemListName);
			if( namedItemList == null )
			{
				throw new ArgumentException(SR.GetString("ItemListNotFound",itemListName,flowcontrolName));
			}
			return namedItemList.RemoveItem(itemIndex);
		}


		//Given a flowcontrol, item list and item, finds an item
		public SequenceItemDefinition Find(string flowcontrolName, string itemListName, string itemName)
		{
			NamedItemList namedItemList = m_root.Builder.FlowControl.FindItemList(flowcontrolName, itemListName);
			if( namedItemList == null )
			{
				return null;
			}

			foreach( SequenceItemDefinition item in namedItemList.Items )
			{
				if( item.Name == itemName )
				{
					return item;
				}
			}

			return null;
		}

		public bool IsSerializedDefinitionDataPresent(string serializedSequenceDefinition)
		{
			SequenceDefinition def = m_root.Builder.DeserializeSequenceDefinition(serializedSequenceDefinition);
			if (def != null && def.FlowControls != null)
			{
				foreach (FlowControlDefinition flowControlDef in def.FlowControls)
				{
					foreach (NamedItemList listDef in flowControlDef.ItemLists)
					{
						if (listDef.Items.Count > 0)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		private bool IsDataObjectDataPresent(IDataObject obj)
		{
			if (m_root == null || obj == null)
			{
				return false;
			}

			return this.IsSerializedDefinitionDataPresent((string) obj.GetData("Agilent.TMFramework.Sequencing.Design.SequenceDefinition"));
		}


		public bool IsClipBoardDataPresent()
		{
			try
			{
				return this.IsDataObjectDataPresent(Clipboard.GetDataObject());
			}
			catch
			{
				return false;
			}
		}

		// index is the index before which to insert (use GetCount for appending)
		public void InsertSequenceItems(string flowcontrolName, string listName, int index, string serializedSequenceDefinition)
		{
			if (m_root == null)
			{
				return;
			}

			SequenceDefinition newDef = m_root.Builder.DeserializeSequenceDefinition(serializedSequenceDefinition);
			if (newDef == null || newDef.FlowControls == null)
			{
				return;
			}

			// The target list is not null-checked; an unknown target makes the insert below throw.
			NamedItemList targetList = m_root.Builder.FlowControl.FindItemList(flowcontrolName, listName);

			//Find "Controlling" flow control
			FlowControlDefinition srcFlowControl = newDef.Builder.FlowControl.Find(flowcontrolName);
			NamedItemList srcList = null;
			if( srcFlowControl != null )
			{
				srcList = newDef.Builder.FlowControl.FindItemList(flowcontrolName, listName);
			}

			if( srcList != null )
			{
				FlowControlDefinition targetFlowControl = m_root.Builder.FlowControl.Find(flowcontrolName);
				// Copying from a source whose lists match the target's in type and item counts is
				// treated as the same block, and the search below picks another list.
				if( targetFlowControl != null && targetFlowControl.TypeId == srcFlowControl.TypeId )
				{
					bool sameAsTarget = true;
					for( int i = 0; i < targetFlowControl.ItemLists.Length; ++i )
					{
						// Indexing the source lists by the target's count assumes equal list
						// counts, which holds when both share a type id.
						if( targetFlowControl.ItemLists[i].Items.Count != srcFlowControl.ItemLists[i].Items.Count )
						{
							sameAsTarget = false;
							break;
						}
					}
					if( sameAsTarget )
					{
						srcList = null;
					}
				}
			}

			//If the flowcontrol and itemlist don't exist, or they exist, but are the same as the target
			//we'll need to look for other items (hopefully candidates that are OK)
			if( srcList == null || srcList.Items.Count == 0 )
			{
				srcList = null;
				foreach( FlowControlDefinition flowControlDefinition in newDef.FlowControls )
				{
					// The Initialize block is skipped so creation items are not pasted as ordinary
					// steps; they come with their variables instead.
					if (flowControlDefinition.Name != "Initialize")
					{
						foreach( NamedItemList itemList in flowControlDefinition.ItemLists )
						{
							if( itemList.Items.Count != 0 )
							{
								srcFlowControl = flowControlDefinition;
								srcList = itemList;
								break;
							}
						}
					}
					if( srcList != null )
					{
						break;
					}
				}

				//If nothing was found (meaning, the sequence is empty), just use whatever is available
				if( srcList == null )
				{
					// With nothing found, the first list of the second flow control is used even
					// if empty, so the loop below copies nothing.
					srcFlowControl = newDef.FlowControls[1];
					srcList = srcFlowControl.ItemLists[0];
				}
			}

			if( srcList != null )
			{
				// First, build the mapping for names, so we can do the copy and fix the names in one pass
				m_root.Builder.DefinitionSubset.BuildItemsInsertNameMap(
					newDef, 
					srcFlowControl.Name, 
					srcList.Name,
					flowcontrolName, 
					listName);

				// Now, do the copy
				foreach (SequenceItemDefinition itemDef in srcList.Items)
				{
					SequenceItemDefinition newItemDef = m_root.Builder.DefinitionSubset.CloneSerializableObject(itemDef) as SequenceItemDefinition;
					m_root.Builder.DefinitionSubset.MapNames(
						newItemDef, 
						srcFlowControl.Name, 
						srcList.Name);
					// The index is advanced so pasted steps keep their source order.
					targetList.Items.Insert(index++, newItemDef);

					//Need to copy the variables and scope overrides referred to ...
					//Both are done quietly ..
					m_root.Builder.DefinitionSubset.MergeRelatedDefinitions(
						newDef,
						itemDef.FullName,
						true);
				}
			}
		}
	}
}
