using System;
using System.Collections;

namespace Agilent.TMFramework.Sequencing.Design
{
	/// <summary>
	/// The SequenceDefinitionSubsetBuilder allows you to create a new SequenceDefinition that references 
	/// properties and sequence items and flow controls of another SequenceDefintion. You can use this
	/// class to copy properties and/or sequence items into a new SequenceDefintion, with the goal of being
	/// able to merge them into the original parent SequenceDefinition at a later time.
	/// </summary>
	public class SequenceDefinitionSubsetBuilder : MarshalByRefObject
	{
		/// <summary>
		/// The definition that entries are copied from and removed from, and that subsets are
		/// merged back into.
		/// </summary>
		private SequenceDefinition m_root;
		private SequenceDefinition m_definition;
		/// <summary>
		/// Old property and flow-control names mapped to their unique names in the root; rebuilt
		/// from empty by each Build*NameMap call.
		/// </summary>
		SortedList m_nameMap = new SortedList();
		/// <summary>
		/// Keyed by the old full name of a sequence item, and holds only the item's new short name,
		/// not a full path.
		/// </summary>
		SortedList m_itemNameMap = new SortedList();

		/// <summary>
		/// Initializes the definition subset builder.
		/// </summary>
		/// <param name="root">The root definition to copy properties or sequence items out of.</param>
		public SequenceDefinitionSubsetBuilder(SequenceDefinition root)
		{
			if (root == null)
			{
				throw new System.ArgumentNullException ("root");
			}
			m_root = root;
			// The subset must exist before any Copy method runs, because each one begins by
			// looking in Definition for an entry already copied.
			InitializeSubsetDefinition();
		}
		/// <summary>
		/// Overridden method of MarshalByRefObject to avoid expiration of the object.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			// A null lease makes a remoted builder live as long as its owning domain does, so a
			// designer holding it across calls does not see it disconnected.
			return null;
		}

		/// <summary>
		/// Reintializes the subset definition. This will discard any changes made on-the-fly, but does not
		/// remove the builder from the parent definition.
		/// </summary>
		public void InitializeSubsetDefinition()
		{
			m_definition = new SequenceDefinition();
			// The subset holds items whose references point at entries that may never be copied,
			// so reference checks are turned off to let those items be added.
			m_definition.Builder.AllowReferenceValidation = false;
			// Work done while building the subset should not add steps to any undo history.
			m_definition.AllowUndo = false;
			m_definition.Header.Name = m_root.Header.Name + " Subset";
			m_definition.Header.Creator = this.GetType().Name;
		}

		/// <summary>
		/// Clones a definition using serialization.
		/// </summary>
		/// <param name="source">The source object to clone.</param>
		/// <returns>A serialized copy of the object.</returns>
		internal object CloneSerializableObject(NamedDefinition source)
		{
			// Returns null on null input, so callers that cast the result and use it at once will
			// fail on a null source.
			if (source == null || m_root == null)
			{
				return null;
			}

			// a quick and dirty way of cloning definitions associated with the root definition
			string serializedValue = m_root.Builder.GetSerializedDefinition (source);
			return m_root.Builder.GetDefinitionFromSerializedValue (serializedValue, source.GetType());
		}

		/// <summary>
		/// Gets the subset definition with all of the copied properties, flow controls, and sequence items.
		/// </summary>
		public SequenceDefinition Definition
		{
			get {return m_definition;}
		}

		/// <summary>
		/// Copy one property to the subset (and its related sequence items, if any)
		/// </summary>
		/// <param name="property">The property to copy</param>
		public void CopyProperty (PropertyDefinition property)
		{
			if (property == null)
			{
				return;
			}
			// Looking up by name makes the method idempotent, and it also stops the mutual
			// recursion with CopySequenceItem through CopyRelatedDefinitions.
			if (this.Definition.Builder.Property.Find (property.Name) != null)
			{
				// already added, no need to do anymore
				return;
			}
			PropertyDefinition clonedProperty = (PropertyDefinition) CloneSerializableObject (property);
			this.Definition.Builder.Property.Add (clonedProperty);

			// also clone the Initialize.Items.<NAME> Assign sequence item, if it exists, or any other sequence item
			// related to this property
			NamedItemList list = m_root.FlowControls [1].ItemLists [0];
			// A property named "Dut" gives the prefix "@Dut.", which matches Assign results such
			// as "@Dut.Value".
			string itemPropertyPrefix = string.Format ("@{0}.", property.Name);
			foreach (SequenceItemDefinition item in list.Items)
			{
				NamedValue parameter = null;
				// Copies any item whose first parameter is a reference to exactly the property's
				// name.
				if (item.MethodCall != null && item.MethodCall.Parameters != null && item.MethodCall.Parameters.Count > 0)
				{
					parameter = item.MethodCall.Parameters [0];
				}
				if (parameter != null)
				{
					if (parameter.Kind == TextKind.Reference)
					{
						if ((string) parameter.GetValue() == property.Name)
						{
							CopySequenceItem (item);
						}
					}
				}
				// This test is separate from the parameter test above, so one item can match both;
				// the duplicate check in CopySequenceItem keeps it to a single copy.
				if (item is AssignExpressionItemDefinition)
				{
					NamedValue result = (NamedValue) item.Properties.Find ("Result");
					if (result != null)
					{
						if (result.Text.StartsWith (itemPropertyPrefix))
						{
							CopySequenceItem (item);
						}
					}
				}
			}
		}

		/// <summary>
		/// Copy one sequnce item to the subset.
		/// </summary>
		/// <param name="item">The item to copy to the subset.</param>
		public void CopySequenceItem (SequenceItemDefinition item)
		{
			if (item == null)
			{
				return;
			}
			NamedItemList parentList = item.Parent as NamedItemList;
			FlowControlDefinition parentFlowControl = null;
			if (parentList != null)
			{
				parentFlowControl = parentList.Parent as FlowControlDefinition;
			}
			// Only an item that sits in an item list directly owned by a flow control can be
			// placed in the subset; any other item is skipped without an error.
			if (parentFlowControl == null)
			{
				return;
			}
			if (this.Definition.Builder.SequenceItem.Find (parentFlowControl.Name, parentList.Name, item.Name) != null)
			{
				// already added, no need to do anymore
				return;
			}
			// The subset gets an empty flow control with the same name, type and use, so the item
			// keeps its flow-control and list path. A later CopyFlowControl will then find it and
			// skip the full copy.
			FlowControlDefinition subsetFlowControl = this.Definition.Builder.FlowControl.Find (parentFlowControl.Name);
			if (subsetFlowControl == null)
			{
				subsetFlowControl = this.Definition.Builder.FlowControl.Create (parentFlowControl.Name, parentFlowControl.TypeId, parentFlowControl.Use);
				this.Definition.Builder.FlowControl.Add (subsetFlowControl);
			}
			SequenceItemDefinition clonedItem = (SequenceItemDefinition) CloneSerializableObject (item);
			this.Definition.Builder.SequenceItem.AddSequenceItem (parentFlowControl.Name, parentList.Name, clonedItem);

			// copy over any related definitions (properties or flow control) that may be needed by the item
			// this also has the benefit of evaluting each item's HostObject property and making sure that the item is 
			// valid for the definition subset's hierarchy
			CopyRelatedDefinitions (item.FullName);
		}

		/// <summary>
		/// Copy a flow control to the subset.
		/// </summary>
		/// <param name="flowcontrol">The flow control to copy to the subset.</param>
		public void CopyFlowControl (FlowControlDefinition flowcontrol)
		{
			if (m_root == null || flowcontrol == null)
			{
				return;
			}
			FlowControlDefinition subsetFlowControl = this.Definition.Builder.FlowControl.Find (flowcontrol.Name);
			if (subsetFlowControl != null)
			{
				// already added, no need to do anymore
				return;
			}
			subsetFlowControl = CloneSerializableObject (flowcontrol) as FlowControlDefinition;
			this.Definition.Builder.FlowControl.Add (subsetFlowControl);
			// Properties and nested flow controls named under this flow control, such as "Main.X",
			// are brought along with it.
			CopyRelatedDefinitions (flowcontrol.Name);
		}

		/// <summary>
		/// Copy all flow controls from the parent to the subset. The 'Initialize' flow control will not be copied.
		/// External and Shared flow controls will be copied, and Inline flow controls will be copied through their parent
		/// flow control.
		/// </summary>
		public void CopyAllFlowControls()
		{
			foreach (FlowControlDefinition flowControl in m_root.FlowControls)
			{
				// Inline flow controls are reached through CopyRelatedDefinitions of the flow
				// control that owns them, so they are not copied directly.
				if (flowControl.Use != FlowControlUse.Inline && flowControl.Use != FlowControlUse.Initialize)
				{
					CopyFlowControl (flowControl);
				}
			}
		}

		/// <summary>
		/// Copy all properties from the parent to the subset. This copies all properties, regardless
		/// of where they are from.
		/// </summary>
		public void CopyAllProperties()
		{
			foreach (PropertyDefinition prop in m_root.Properties)
			{
				CopyProperty (prop);
			}
		}

		// copy any properties and flow controls related to a certain base name
		internal static bool IsRelatedName (string baseName, string name)
		{
			if (baseName == null || baseName == string.Empty)
			{
				return false;
			}
			if (name == null || name == string.Empty)
			{
				return false;
			}
			// The dot is needed so that a sibling sharing a prefix, such as "Step10" for "Step1",
			// does not count as related.
			return (baseName == name || name.IndexOf (baseName + ".") == 0);
		}
		private void CopyRelatedDefinitions (string definitionFullName)
		{
			if (m_root == null || definitionFullName == null || definitionFullName.Length == 0)
			{
				return;
			}
			if (m_root.Properties != null)
			{
				foreach (PropertyDefinition prop in m_root.Properties)
				{
					if (IsRelatedName (definitionFullName, prop.Name))
					{
						CopyProperty (prop);
					}
				}
			}
			if (m_root.FlowControls != null)
			{
				foreach (FlowControlDefinition flowControl in m_root.FlowControls)
				{
					if (IsRelatedName (definitionFullName, flowControl.Name))
					{
						CopyFlowControl (flowControl);
					}
				}
			}
		}

		/// <summary>
		/// Removes all items that appear in the subset from the parent sequence definition
		/// </summary>
		public void RemoveSubsetFromParent()
		{
			// remove all properties that appear in the subset from the parent
			PropertyDefinition parentProperty;
			// Properties are removed by name, so a root property renamed after it was copied is
			// left in place.
			foreach (PropertyDefinition property in m_definition.Properties)
			{
				parentProperty = m_root.Builder.Property.Find (property.Name);
				if (parentProperty != null)
				{
					m_root.Properties.Remove (parentProperty);
				}
			}
			
			FlowControlDefinition parentFlowControl;
			foreach (FlowControlDefinition flowControl in m_definition.FlowControls)
			{
				parentFlowControl = m_root.Builder.FlowControl.Find (flowControl.Name);
				if (parentFlowControl != null)
				{
					bool removeFlowControl = true;
					switch (parentFlowControl.Use)
					{
						// The Initialize flow control is never removed; only the items it shares
						// with the subset are taken out.
						case FlowControlUse.Initialize:
							removeFlowControl = false;
							break;
						case FlowControlUse.Inline:
							// do not remove inline flow controls -- instead remove the sequence item associated with them
							removeFlowControl = false;
							string parentFC, itemList, itemName;
							// Splits "Parent.Item" into parent "Parent" and item "Item", using the
							// default item list. The code assumes the name contains a dot.
							parentFC = flowControl.Name.Substring (0, flowControl.Name.LastIndexOf ('.'));
							itemList = SequenceDefinition.ItemsName;
							itemName = flowControl.Name.Substring (flowControl.Name.LastIndexOf ('.') + 1);
							// the inline flow control might have an invalid parent name, so try to correct it
							FlowControlDefinition parentFCDef = m_definition.Builder.FlowControl.Find (parentFC);
							// For a name such as "Main.Setup.Step", if "Main.Setup" is not a flow
							// control in the subset, it is read as flow control "Main" with list
							// "Setup".
							if (parentFCDef == null && parentFC.LastIndexOf ('.') > 0)
							{
								itemList = parentFC.Substring (parentFC.LastIndexOf ('.')+1);
								parentFC = parentFC.Substring (0, parentFC.LastIndexOf ('.'));
								parentFCDef = m_definition.Builder.FlowControl.Find (parentFC);
							}
							if (parentFCDef != null)
							{
								SequenceItemDefinition parentItem = m_definition.Builder.SequenceItem.Find (parentFC, itemList, itemName);
								if (parentItem != null)
								{
									// The inline flow control is removed only when the subset also
									// holds the item that owns it; otherwise only its items are
									// taken out.
									removeFlowControl = true;
								}
							}
							break;
						default:
							// first check if there are any item lists that don't have all of the items that appear in the subset
							for (int i=0; i< parentFlowControl.ItemLists.Length; i++)
							{
								if (parentFlowControl.ItemLists[i].Items.Count != flowControl.ItemLists[i].Items.Count)
								{
									removeFlowControl = false;
									break;
								}
							}
							// then check each property associated with the subset flow control to see if the 
							// flow control can be removed from the parent
							string flowControlPrefix = flowControl.Name + ".";
							// A property named under the flow control that was not copied still
							// needs the flow control, so the flow control stays.
							foreach (PropertyDefinition prop in m_root.Properties)
							{
								if (prop.Name.StartsWith (flowControlPrefix))
								{
									PropertyDefinition subsetProperty = m_definition.Properties.Find (prop.Name) as PropertyDefinition;
									if (subsetProperty == null)
									{
										removeFlowControl = false;
										break;
									}
								}
							}
							break;
					}
					if (removeFlowControl)
					{
						m_root.FlowControls.Remove (parentFlowControl);
					}
					else
					{
						// If the flow control stays, only the items that were copied into the
						// subset are taken out of it.
						RemoveFlowControlSequenceItemsFromParent (flowControl);
					}
				}
			}
		}

		// removes the items that appear in the subset, from the parent's item lists
		private void RemoveFlowControlSequenceItemsFromParent (FlowControlDefinition flowcontrol)
		{
			if (flowcontrol == null)
			{
				return;
			}
			
			FlowControlDefinition parentFlowControl = m_root.Builder.FlowControl.Find (flowcontrol.Name);
			if (parentFlowControl == null)
			{
				return;
			}
			// merges in all of the item lists' items
			for (int i=0; i < flowcontrol.ItemLists.Length; i++)
			{
				ItemList subsetItemList = flowcontrol.ItemLists[i].Items;
				ItemList parentItemList = parentFlowControl.ItemLists[i].Items;
				// Equal counts are taken to mean the subset holds every item in the list.
				if (subsetItemList.Count == parentItemList.Count)
				{
					// this is clearer, and does the same as a set of individual removal calls using item.Name
					parentItemList.Clear();
				}
				else
				{
					SequenceItemDefinition parentItem;
					foreach (SequenceItemDefinition item in subsetItemList)
					{
						parentItem = parentItemList.Find (item.Name) as SequenceItemDefinition;
						if (parentItem != null)
						{
							parentItemList.Remove (parentItem);
						}
					}
				}
			}
		}

		/// <summary>
		/// Merges the subset into the parent definition.
		/// </summary>
		/// <param name="serializedSubsetDefinition">The subset definition data as serialized using SequenceDefinitionBuildeR.GetSerializedDefinition (xml)</param>
		public void MergeSubsetIntoParent (string serializedSubsetDefinition)
		{
			// The text is deserialized through the root's builder, so the subset's entries become
			// objects that the root's serializer can clone.
			SequenceDefinition subset = m_root.Builder.DeserializeSequenceDefinition (serializedSubsetDefinition);
			if (subset == null)
			{
				return;
			}
			// The map must be complete before anything is added to the root, because the unique
			// names are chosen against the root as it was before the merge.
			BuildMergeNameMap (subset);

			foreach (PropertyDefinition property in subset.Properties)
			{
				// A clone is added so the subset that was passed in stays unchanged.
				PropertyDefinition clonedProperty = (PropertyDefinition) CloneSerializableObject (property);
				clonedProperty.Name = MapName (clonedProperty.Name);
				m_root.Builder.Property.Add (clonedProperty);
				// sequence items associated with the property (ex. Initialize.Items.<NAME>) are copied in the subsquent flow control loop
			}

			foreach (FlowControlDefinition flowControl in subset.FlowControls)
			{
				FlowControlDefinition parentFlowControl = m_root.Builder.FlowControl.Find (flowControl.Name);
				if (flowControl.Use == FlowControlUse.Initialize)
				{
					// items need to all be cloned..
					parentFlowControl = m_root.Builder.FlowControl.Find (flowControl.Name);
					if (parentFlowControl == null)
					{
						// The flow control that is created here is never added to the root, so
						// items merged into it do not show up in the root.
						parentFlowControl = m_root.Builder.FlowControl.Create (flowControl.Name, flowControl.TypeId, flowControl.Use);
					}
					// merges in all of the item lists' items
					for (int i=0; i < flowControl.ItemLists.Length; i++)
					{
						NamedItemList itemList = flowControl.ItemLists[i];
						NamedItemList parentItemList = parentFlowControl.ItemLists[i];
						// merges in all of the items in the item list
						foreach (SequenceItemDefinition item in itemList.Items)
						{
							SequenceItemDefinition clonedItem = CloneSerializableObject (item) as SequenceItemDefinition;
							if (clonedItem != null)
							{
								// we may have to map a name
								MapNames (clonedItem, flowControl.FullName, itemList.Name);
								parentItemList.Items.Add (clonedItem);
							}
						}
					}
				}
				else
				{
					//other flow controls -- shared, external, or inline -- just get cloned and added.. but, they might just need a mapped name..
					FlowControlDefinition clonedFlowControl = CloneSerializableObject (flowControl) as FlowControlDefinition;
					if (clonedFlowControl != null)
					{
						// Renames the clone and rewrites the references in its items before it is
						// added.
						MapNames (clonedFlowControl, flowControl.FullName);
						m_root.Builder.FlowControl.Add (clonedFlowControl);
					}
					
				}
			}
		}

		// special method.. call it when you merge a property or sequence item in individually
		internal void MergeRelatedDefinitions (SequenceDefinition subsetDefinition, string oldFullName, bool namesMappedAlready)
		{
			if (m_root == null || subsetDefinition == null)
			{
				return;
			}
			// Pass true only when the maps were just built for this same subset; otherwise they
			// are rebuilt here, which discards any insert maps.
			if (! namesMappedAlready)
			{
				m_root.Builder.DefinitionSubset.BuildMergeNameMap (subsetDefinition);
			}

			// takes care of properties
			if (subsetDefinition.Properties != null)
			{
				foreach (PropertyDefinition property in subsetDefinition.Properties)
				{
					string clonedPropertyFullName = property.FullName;
					if (IsRelatedName (oldFullName, clonedPropertyFullName))
					{
						string newFullName = m_root.Builder.DefinitionSubset.MapName (property.Name);
						// Skipped when a property with the mapped name already exists, so calling
						// this twice adds nothing more.
						if (m_root.Builder.Property.Find (newFullName) == null)
						{
							PropertyDefinition clonedProp = m_root.Builder.DefinitionSubset.CloneSerializableObject (property) as PropertyDefinition;
							clonedProp.Name = newFullName;
							m_root.Builder.Property.Add (clonedProp);
							// also look for the specific property's Initialize.Items.* entries..
							SequenceItemDefinition item = subsetDefinition.Builder.Property.FindInitializeItem (property.Name, SequenceDefinition.CreationItemPrefix);
							if (item != null)
							{
								SequenceItemDefinition clonedItem = m_root.Builder.DefinitionSubset.CloneSerializableObject (item) as SequenceItemDefinition;
								m_root.Builder.DefinitionSubset.MapNames (clonedItem, SequenceDefinition.InitializeFlowControlName, SequenceDefinition.ItemsName);
								m_root.Builder.SequenceItem.AddSequenceItem (SequenceDefinition.InitializeFlowControlName, SequenceDefinition.ItemsName, clonedItem);
							}
						}
					}
				}
			}

			if (subsetDefinition.FlowControls != null)
			{
				foreach (FlowControlDefinition flowControl in subsetDefinition.FlowControls)
				{
					string clonedFlowControlFullName = flowControl.FullName;
					if (IsRelatedName (oldFullName, clonedFlowControlFullName))
					{
						string newFullName = m_root.Builder.DefinitionSubset.MapName (flowControl.Name);
						if (m_root.Builder.FlowControl.Find (newFullName) == null)
						{
							FlowControlDefinition clonedFC = m_root.Builder.DefinitionSubset.CloneSerializableObject (flowControl) as FlowControlDefinition;
							m_root.Builder.DefinitionSubset.MapNames (clonedFC, flowControl.Name);
							m_root.Builder.FlowControl.Add (clonedFC);
						}
					}
				}
			}
		}

		// build the begin and end maps
		internal void BuildMergeNameMap (SequenceDefinition sourceDefinition)
		{
			m_nameMap.Clear();
			m_itemNameMap.Clear();
			if (sourceDefinition == null)
			{
				return;
			}
			if (sourceDefinition.FlowControls != null)
			{
				foreach (FlowControlDefinition flowControl in sourceDefinition.FlowControls)
				{
					// Initialize items are merged into the existing list, so only item names that
					// clash are mapped.
					if (flowControl.Use == FlowControlUse.Initialize)
					{
						FlowControlDefinition destinationFlowControl = m_root.Builder.FlowControl.Find (flowControl.Name);
						if (destinationFlowControl != null)
						{
							for (int i=0; i < flowControl.ItemLists.Length; i++)
							{
								NamedItemList itemList = flowControl.ItemLists[i];
								NamedItemList destinationItemList = destinationFlowControl.ItemLists[i];
								foreach (SequenceItemDefinition item in itemList.Items)
								{
									string newItemName = m_root.Builder.FindUniqueName (destinationItemList.Items, item.Name);
									if (item.Name != newItemName)
									{
										AddItemMap (item.FullName, newItemName);
										// check if the sequence item is a flow control item referencing an inline flow control
										if (item is FlowControlItemDefinition)
										{
											// If a renamed item owns an inline flow control, that
											// flow control has to follow the item's new name, as
											// in "Initialize.Step2".
											FlowControlDefinition destinationReferenceFlowControl = sourceDefinition.Builder.FindReferenceDefinition (item, item.HostObject) as FlowControlDefinition;
											if (destinationReferenceFlowControl != null && destinationReferenceFlowControl.Use == FlowControlUse.Inline)
											{
												newItemName = string.Format ("{0}.{1}", flowControl.FullName, newItemName);
												AddMap (destinationReferenceFlowControl.FullName, newItemName);
											}
										}
									}
								}
							}
						}
					}
					else if (flowControl.Use == FlowControlUse.Shared || flowControl.Use == FlowControlUse.External)
					{
						// can check the destination the destination flowControl, instead of the root FC -- and its akin for properties and everything else.. 
						// but it may span different chassis'..
						string newFlowControlName = m_root.Builder.FindUniqueName (m_root.FlowControls, flowControl.Name);
						
						if (newFlowControlName != flowControl.Name)
						{
							AddMap (flowControl.Name, newFlowControlName);
						}
					}
					// else inline, do separately since inline flow controls are never listed in the root flow control subset
					else if (flowControl.Use == FlowControlUse.Inline)
					{
						// An inline name takes on any rename of its parent, such as "Main.Step"
						// becoming "Main2.Step".
						string newFullName = MapFullName (flowControl);
						if (newFullName != flowControl.Name)
						{
							AddMap (flowControl.Name, newFullName);
						}
					}
				}
				if (sourceDefinition.Properties != null && m_root.Properties != null)
				{
					foreach (PropertyDefinition prop in sourceDefinition.Properties)
					{
						// The parent mapping is applied first, and then the result is made unique
						// among the root's properties.
						string newFullName = MapFullName (prop);
						newFullName = m_root.Builder.FindUniqueName (m_root.Properties, newFullName);
						if (newFullName != prop.Name)
						{
							AddMap (prop.Name, newFullName);
						}
					}
				}

				// we do have to repeat this process multiple times.. 'cause the FindUnique function might 
				// return one of the old names...
				bool repeat = m_nameMap.Count > 0;
				while (repeat)
				{
					string newName = string.Empty;
					repeat = false;
					if (sourceDefinition.FlowControls != null)
					{
						foreach (FlowControlDefinition flowControl in sourceDefinition.FlowControls)
						{
							if (flowControl.Use != FlowControlUse.Initialize)
							{
								newName = MapFullName (flowControl);
								newName = m_root.Builder.FindUniqueName (m_root.FlowControls, newName);
								// Compared with the mapped name, not the raw one, so a name that
								// is already unique does not make the loop run again.
								if (newName != MapName (flowControl.Name))
								{
									repeat = true;
									AddMap (flowControl.Name, newName);
								}
							}
						}
					}
					if (sourceDefinition.Properties != null)
					{
						foreach (PropertyDefinition prop in sourceDefinition.Properties)
						{
							newName = MapFullName (prop);
							newName = m_root.Builder.FindUniqueName (m_root.Properties, newName);
							if (newName != MapName (prop.Name))
							{
								AddMap (prop.Name, newName);
							}
						}
					}
					// if repeat is true.. we're going to loop around and remap all of the items in the new maps.. 
					// need to catch the case of mapping everything to new names so that they don't overlap (swaps)
				}
			}
		}

		internal void BuildPropertiesInsertNameMap (SequenceDefinition sourceDefinition, string destinationFlowControlName)
		{
			m_nameMap.Clear();
			m_itemNameMap.Clear();
			if (m_root == null || sourceDefinition == null)
			{
				return;
			}
			// go through all of the properties..
			foreach (PropertyDefinition property in sourceDefinition.Properties)
			{
				// strip everything up to the last '.' if there is one
				string name = property.Name;
				// A leading dot, where the index is 0, is not stripped.
				if (name.IndexOf ('.') > 0)
				{
					name = name.Substring (name.LastIndexOf ('.') + 1);
				}
				// now prepend
				if (destinationFlowControlName != null && destinationFlowControlName.Length > 0)
				{
					name = string.Format ("{0}.{1}", destinationFlowControlName, name);
				}
				name = m_root.Builder.FindUniqueName (m_root.Properties, name);
				if (name != property.Name)
				{
					AddMap (property.Name, name);
					// also check if theres an Initalize.Items creator for this property..
					SequenceItemDefinition item = sourceDefinition.Builder.Property.FindInitializeItem(property.Name, SequenceDefinition.CreationItemPrefix);
					if (item != null)
					{
						// implies conflicting property names
						if (destinationFlowControlName != null && destinationFlowControlName.Length > 0)
						{
							// got to get the old name ready..
							name = name.Substring (destinationFlowControlName.Length + 1); // so we can reprepend SequenceDefinition.CreationItemPrefix later..
						}
						name = SequenceDefinition.CreationItemPrefix + name;
						if (name != item.Name)
						{
							AddItemMap (item.Name, name);
						}
					}
				}
			}
		}

		internal void BuildItemsInsertNameMap (SequenceDefinition sourceDefinition, string insertFlowControlName, string insertListName, string destinationFlowControlName, string destinationListName)
		{
			m_nameMap.Clear();
			m_itemNameMap.Clear();
			if (m_root == null || sourceDefinition == null)
			{
				return;
			}
			NamedItemList list = sourceDefinition.Builder.FlowControl.FindItemList (insertFlowControlName, insertListName);
			if (list == null || list.Items.Count == 0)
			{
				return;
			}

			NamedItemList destList = m_root.Builder.FlowControl.FindItemList (destinationFlowControlName, destinationListName);
			if (destList == null)
			{
				return;
			}
			
			foreach (SequenceItemDefinition item in list.Items)
			{
				// get the full name and set the default map for the flow control item
				string fullName = item.FullName;
				// The item's short name only has to be unique within the destination list.
				string uniqueItemName = m_root.Builder.FindUniqueName (destList.Items, item.Name);
				// now the final, fully qualified destination to be used for the related elements..
				string newFullName = string.Format ("{0}.{1}", destinationFlowControlName, uniqueItemName);
				// Items in the default list are addressed as "FC.Item"; items in any other list as
				// "FC.List.Item".
				if (destinationListName != SequenceDefinition.ItemsName)
				{
					newFullName = string.Format ("{0}.{1}.{2}", destinationFlowControlName, destinationListName, uniqueItemName);
				}

				// add the itemmap, if needed..
				if (uniqueItemName != item.Name)
				{
					AddItemMap (fullName, uniqueItemName);
				}

				// now we need to rename all of the related items..
				if (newFullName != fullName)
				{
					if (sourceDefinition.Properties != null)
					{
						foreach (PropertyDefinition property in sourceDefinition.Properties)
						{
							// if it's related to this item..
							if (IsRelatedName (fullName, property.Name))
							{
								string newMappedName = newFullName;
								// if it has subrecord accessor for it's value.. attach it..
								if (property.Name.Length > fullName.Length)
								{
									newMappedName = string.Format ("{0}.{1}", newFullName, property.Name.Substring (fullName.Length + 1));
								}
								// and run it through as a property name so it gets a unique name
								newMappedName = m_root.Builder.FindUniqueName (m_root.Properties, newMappedName);
								AddMap (property.Name, newMappedName);
							}
						}
					}
					if (sourceDefinition.FlowControls != null)
					{
						foreach (FlowControlDefinition flowControl in sourceDefinition.FlowControls)
						{
							if (IsRelatedName (fullName, flowControl.Name))
							{
								string newMappedName = newFullName;
								if (flowControl.Name.Length > fullName.Length)
								{
									newMappedName = string.Format ("{0}.{1}", newFullName, flowControl.Name.Substring (fullName.Length + 1));
								}
								newMappedName = m_root.Builder.FindUniqueName (m_root.FlowControls, newMappedName);
								AddMap (flowControl.Name, newMappedName);
							}
						}
					}
				}
			}
		}

		
		private void AddMap (string oldName, string newName)
		{
			if (oldName == null || newName == null)
			{
				return;
			}
			if (oldName == newName)
			{
				return;
			}
			// SortedList lookups return null for a key that is absent, so this replaces an
			// existing entry, whereas Add would throw on a duplicate key.
			if (m_nameMap [oldName] != null)
			{
				m_nameMap [oldName] = newName;
				return;
			}
			m_nameMap.Add (oldName, newName);
		}

		private void AddItemMap (string oldName, string newName)
		{
			if (oldName == null || newName == null)
			{
				return;
			}
			if (oldName == newName)
			{
				return;
			}
			if (m_itemNameMap [oldName] != null)
			{
				m_itemNameMap [oldName] = newName;
				return;
			}
			m_itemNameMap.Add (oldName, newName);
		}

		// remaps a name; returns the default name passed in, name mapped
		internal string MapName (string name)
		{
			if (name == null || name.Length == 0)
			{
				return string.Empty;
			}
			string result = (string) m_nameMap [name];
			if (result == null || result.Length == 0)
			{
				result = name;
			}
			return result;
		}

		// remaps a name; returns the default name passed in, name mapped
		internal string MapItemName (string oldFullName, string defaultName)
		{
			if (oldFullName == null || oldFullName.Length == 0)
			{
				return string.Empty;
			}
			string result = (string) m_itemNameMap [oldFullName];
			if (result == null || result.Length == 0)
			{
				result = defaultName;
			}

			return result;
		}

		// remaps a relative name
		internal string MapRelativeName (string name, string oldLocalItemListFullName)
		{
			string baseName = name;
			string accessors = name;
			// first check if it's a plain property name
			if (baseName.IndexOf ('.') > 0)
			{
				baseName = name.Substring (0, name.IndexOf ('.'));
			}

			// check it in the current flow control context
			string itemListName = string.Format ("{0}.{1}", oldLocalItemListFullName, baseName);
			string mapped = MapName (itemListName);
			if (mapped != itemListName)
			{
				// Keeps only the last segment of the mapped full name, so the reference stays
				// relative to its list.
				accessors = mapped.Substring (mapped.LastIndexOf ('.') + 1);
				if (baseName != name)
				{
					accessors += name.Substring (name.IndexOf ('.'));
				}
				return accessors;
			}
			// check for shared
			itemListName = string.Format ("{0}{1}", SequenceDefinition.SharedFlowControlPrefix, baseName);
			mapped = MapName (itemListName);
			if (mapped != itemListName)
			{
				accessors = mapped.Substring (SequenceDefinition.SharedFlowControlPrefix.Length);
				if (name.IndexOf ('.') >= 0)
				{
					accessors = accessors.Substring (accessors.IndexOf ('.') + 1);
				}

				if (baseName != name)
				{
					accessors += name.Substring (name.IndexOf ('.'));
				}
				return accessors;
			}
			// check if theres no prefix at all..
			accessors = MapName (baseName);
			if (accessors != baseName)
			{
				if (baseName != name)
				{
					accessors += name.Substring (name.IndexOf ('.'));
				}
				return accessors;
			}
			// else there's no mapping to remap.. return the normal name
			return name;
		}
		
		// returns a full name with all of the parent flow controls name mapped..
		internal string MapFullName (NamedDefinition def)
		{
			return MapFullName (def.Name);
		}

		// returns a full name with all of the parent flow controls name mapped..
		private string MapFullName (string oldFullName)
		{
			string oldMapping = MapName (oldFullName);
			if (oldMapping != oldFullName)
			{
				// top level, get out of the recursion - just return..
				return oldMapping;
			}
			else
			{
				if (oldFullName.IndexOf ('.') > 0)
				{
					string oldWithoutLastElement = oldFullName.Substring (0, oldFullName.LastIndexOf ('.'));
					string oldLastElement = oldFullName.Substring (oldFullName.LastIndexOf ('.') + 1);
					string mapped = MapFullName (oldWithoutLastElement);
					if (mapped != oldWithoutLastElement)
					{
						return string.Format ("{0}.{1}", mapped, oldLastElement);
					}
				}
			}
			// else there's nothing to remap...
			return oldFullName;
		}

		// maps all of the items in the flow control to the new names..
		internal void MapNames (FlowControlDefinition flowcontrol, string oldFullName)
		{
			if (flowcontrol == null)
			{
				return;
			}
			// The items below still use oldFullName, the name before mapping, because the map keys
			// use the old paths.
			flowcontrol.Name = MapName (flowcontrol.Name);
			foreach (NamedItemList itemList in flowcontrol.ItemLists)
			{
				foreach (SequenceItemDefinition item in itemList.Items)
				{
					MapNames (item, oldFullName, itemList.Name);
				}
			}
		}

		// maps th names in a sequence item..
		internal void MapNames (SequenceItemDefinition item, string oldLocalFlowControlFullName, string oldItemListName)
		{
			if (item == null)
			{
				return;
			}
			string oldLocalItemListFullName = oldLocalFlowControlFullName;
			if (oldItemListName != SequenceDefinition.ItemsName)
			{
				oldLocalItemListFullName = string.Format ("{0}.{1}", oldLocalFlowControlFullName, oldItemListName);
			}
			// map the name first..
			item.Name = MapItemName (string.Format ("{0}.{1}", oldLocalItemListFullName, item.Name), item.Name);
			
			// the host object
			item.HostObject = MapRelativeName (item.HostObject, oldLocalItemListFullName);

			// and the default
			MapNames (item.MethodCall, oldLocalItemListFullName);
			MapNames (item.Properties, oldLocalItemListFullName);
		}

		private void MapNames (MethodCallDefinition call, string oldLocalItemListFullName)
		{
			if (call == null)
			{
				return;
			}
			MapNames (call.Parameters, oldLocalItemListFullName);
		}

		private void MapNames (NamedValueList namedValues, string oldLocalItemListFullName)
		{
			if (namedValues == null)
			{
				return;
			}
			foreach (NamedValue namedValue in namedValues)
			{
				MapNames (namedValue, oldLocalItemListFullName);
			}
		}

		private void MapNames (ElementValue value, string oldLocalItemListFullName)
		{
			if (value == null)
			{
				return;
			}
			if (value.Kind == TextKind.Reference)
			{
				// Reference values are set again against the root, so the mapped names resolve
				// within the merged definition.
				value.SetReference (m_root, MapRelativeName ((string) value.GetValue(), oldLocalItemListFullName), ReferenceDirection.InOut);
			}
		}
	}
}
